/*
 * Holds the warp settings for text: a WarpShape, four custom corner points, a side percentage, and
 * circle-text layout options. GetWarpPoints turns these into four target corners for a given size.
 * WordArtShapeConverter, attached by the TypeConverter attribute, maps an instance to and from a
 * seven-field comma-separated string in a fixed order, and to an InstanceDescriptor for designer
 * code. ToString, ToMarkup and ApplyMarkup all go through that converter. The property setters
 * check ranges, so parsing out-of-range markup throws.
 */
namespace Neodynamic.WebControls.ImageDraw {
    using Neodynamic.SDK.Web;
    using Neodynamic.WebControls.ImageDraw;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Globalization;

    [TypeConverter(typeof(WordArtShapeConverter))]
    public class WordArtShape {

        /// <summary>
        /// Default state: no warp and no points object yet. The percentage is 0, which
        /// GetWarpPoints reads as 0.5, or 0.25 for Cascade shapes. Circle text is justified,
        /// starting at 180 degrees over a range of 360.
        /// </summary>
        public WordArtShape()
            : this(WarpShape.None, null, 0, CircleTextLayout.Rotate, true, 180, 360) {
        }

        private WarpShape shape;
        private CircleTextLayout circleTextLayout;
        private bool circleTextJustify = true;
        private int circleTextStartingAngle = 180;
        private int circleTextRangeAngle = 360;
        /// <summary>
        /// Stays null until the QuadrilateralPoints getter first runs, which creates it.
        /// </summary>
        private QuadrilateralPoints points;
        private int shapePercentage;

        /// <summary>
        /// Assigns the fields directly, bypassing the setters' range checks, so a percentage or
        /// angle passed here is stored as given.
        /// </summary>
        internal WordArtShape(WarpShape shape,
                            QuadrilateralPoints points,
                            int shapePercentage,
                            CircleTextLayout circleTextLayout,
                            bool circleTextJustify,
                            int circleTextStartingAngle,
                            int circleTextRangeAngle) {

            this.shape = shape;
            this.points = points;
            this.shapePercentage = shapePercentage;
            this.circleTextJustify = circleTextJustify;
            this.circleTextLayout = circleTextLayout;
            this.circleTextRangeAngle = circleTextRangeAngle;
            this.circleTextStartingAngle = circleTextStartingAngle;
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(typeof(WarpShape), "None"),
        Description("Gets or sets the shape used for warping.")
        ]
        public WarpShape Shape {
            get {
                return this.shape;
            }
            set {
                this.shape = value;
            }
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(typeof(QuadrilateralPoints), "0|0|0|0|0|0|0|0"),
        Description("Gets the four points for the custom quadrilateral."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public QuadrilateralPoints QuadrilateralPoints {
            get {
                // There is no setter, so callers change the points in place; ApplyMarkup and
                // ConvertFrom do this with ParseFromString.
                if (this.points == null) {
                    this.points = new QuadrilateralPoints();
                }

                return this.points;
            }
        }

        [
        Category("Appearance"),
        ImageDrawProperty,
        DefaultValue(0),
        Description("Gets or sets the side percentage of the target element that will be warped. It is used for some quadrilateral shapes like Fade, Slant and Cascade. Values range from 0 to 100.")
        ]
        public int ShapePercentage {
            get {
                return this.shapePercentage;
            }
            set {
                // The range is 0 to 100 inclusive. 0 is stored as is, but GetWarpPoints treats it
                // as "use the shape's default" rather than as zero.
                if (value < 0 || value > 100) {
                    throw new ArgumentOutOfRangeException("value", Rep.ValueForShapePercentageShouldBeBetweenAndInclusive);
                }
                else {
                    this.shapePercentage = value;
                }
            }
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(typeof(CircleTextLayout), "Rotate"),
        Description("Gets or sets how the text is layout when using Circle-based paths for warping.")
        ]
        public CircleTextLayout CircleTextLayout {
            get {
                return this.circleTextLayout;
            }
            set {
                this.circleTextLayout = value;
            }
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(true),
        Description("Gets or sets whether the text is fully justified in the circle path.")
        ]
        public bool CircleTextJustify {
            get {
                return this.circleTextJustify;
            }
            set {
                this.circleTextJustify = value;
            }
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(180),
        Description("Gets or sets the starting angle for the text in the circle path. It is measured counterclockwise from the x-axis.")
        ]
        public int CircleTextStartingAngle {
            get {
                return this.circleTextStartingAngle;
            }
            set {
                // Both angle properties accept 0 to 360 inclusive and throw outside that range.
                if (value < 0 || value > 360) {
                    throw new ArgumentOutOfRangeException("value", Rep.ValueShouldBeBetweenAndInclusive);
                }
                else {
                    this.circleTextStartingAngle = value;
                }
            }
        }

        [
        Category("Appearance"),
        NotifyParentProperty(true),
        ImageDrawProperty,
        DefaultValue(360),
        Description("Gets or sets the range angle, starting at CircleTextStartingAngle property, for the text in the circle path. It is measured counterclockwise from the x-axis.")
        ]
        public int CircleTextRangeAngle {
            get {
                return this.circleTextRangeAngle;
            }
            set {
                if (value < 0 || value > 360) {
                    throw new ArgumentOutOfRangeException("value", Rep.ValueShouldBeBetweenAndInclusive);
                }
                else {
                    this.circleTextRangeAngle = value;
                }
            }
        }

        public override string ToString() {
            // Formats with the current culture, while ToMarkup uses the invariant culture.
            return this.ToString(CultureInfo.CurrentCulture);
        }

        public string ToString(CultureInfo culture) {
            // TypeDescriptor finds WordArtShapeConverter through the TypeConverter attribute on
            // the class.
            return TypeDescriptor.GetConverter(typeof(WordArtShape)).ConvertToString(null, culture, this);
        }

        internal void ApplyMarkup(string value) {
            // An empty string leaves every setting unchanged. The value must not be null, because
            // its Length is read first.
            if (value.Length != 0) {
                // Parsing into a separate instance first means a malformed string throws inside
                // the converter before any field of this instance changes.
                WordArtShape wsh = (WordArtShape)TypeDescriptor.GetConverter(typeof(WordArtShape)).ConvertFromInvariantString(null, value);
                this.Shape = wsh.Shape;
                // The points are copied by a string round trip into the existing object, so
                // references to this instance's QuadrilateralPoints stay valid.
                this.QuadrilateralPoints.ParseFromString(wsh.QuadrilateralPoints.ToString());
                this.ShapePercentage = wsh.ShapePercentage;
                this.CircleTextJustify = wsh.CircleTextJustify;
                this.CircleTextLayout = wsh.CircleTextLayout;
                this.CircleTextRangeAngle = wsh.CircleTextRangeAngle;
                this.CircleTextStartingAngle = wsh.CircleTextStartingAngle;
            }
        }

        internal string ToMarkup() {
            // Uses the invariant culture, which ApplyMarkup's ConvertFromInvariantString matches.
            return TypeDescriptor.GetConverter(typeof(WordArtShape)).ConvertToInvariantString(this);
        }


        /// <summary>
        /// Returns corners in the order top-left, top-right, bottom-left, bottom-right, as the
        /// Rectangle case shows with (0,0), (W,0), (0,H), (W,H). Shapes with no case below, such as
        /// None, Plain and the SemicirclePath members, return four (0,0) points.
        /// </summary>
        internal PointF[] GetWarpPoints(Size sz) {
            PointF[] wpf = new PointF[4];
            float shapePercentage = 0;

            // A percentage of 0 selects a default fraction of 0.5, or 0.25 for shapes named
            // Cascade. Any other value is divided by 100, so 30 gives 0.3.
            if (this.ShapePercentage == 0) {
                shapePercentage = 0.5f;
                // The Cascade test goes by the enum name's prefix, so it covers CascadeUp and
                // CascadeDown.
                if (this.Shape.ToString().StartsWith("Cascade")) {
                    shapePercentage = 0.25f;
                }
            }
            else {
                shapePercentage = (float)this.ShapePercentage / 100;
            }

            switch (this.Shape) {
                case WarpShape.CustomQuadrilateral:
                    // The size and the percentage are ignored, and the array is replaced by the
                    // stored points.
                    wpf = this.QuadrilateralPoints.GetPoints();
                    break;
                case WarpShape.Rectangle:
                    wpf[0] = new PointF(0, 0);
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
                case WarpShape.SlantUp:
                    // Example with W=200, H=100 and a fraction of 0.3: the corners are (0,70),
                    // (200,0), (0,100) and (200,30). The left edge shortens at the top and the
                    // right edge at the bottom.
                    wpf[0] = new PointF(0, sz.Height * (1 - shapePercentage));
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height * shapePercentage);
                    break;
                case WarpShape.SlantDown:
                    wpf[0] = new PointF(0, 0);
                    wpf[1] = new PointF(sz.Width, sz.Height * (1 - shapePercentage));
                    wpf[2] = new PointF(0, sz.Height * shapePercentage);
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
                case WarpShape.SlantLeft:
                    wpf[0] = new PointF(0, 0);
                    wpf[1] = new PointF(sz.Width * (1 - shapePercentage), 0);
                    wpf[2] = new PointF(sz.Width * shapePercentage, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
                case WarpShape.SlantRight:
                    wpf[0] = new PointF(sz.Width * shapePercentage, 0);
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width * (1 - shapePercentage), sz.Height);
                    break;
                case WarpShape.FadeRight:
                    // At the default fraction of 0.5, both right corners land at (W, H/2), so the
                    // right edge shrinks to a point. At 0.2 with H=100, the right edge runs from
                    // y=20 to y=80.
                    wpf[0] = new PointF(0, 0);
                    wpf[1] = new PointF(sz.Width, sz.Height * shapePercentage);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height * (1 - shapePercentage));
                    break;
                case WarpShape.FadeLeft:
                    wpf[0] = new PointF(0, sz.Height * shapePercentage);
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(0, sz.Height * (1 - shapePercentage));
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
                case WarpShape.FadeUp:
                    // Example with W=200 and a fraction of 0.25: the top edge runs from x=50 to
                    // x=150 while the bottom keeps its full width.
                    wpf[0] = new PointF(sz.Width * shapePercentage, 0);
                    wpf[1] = new PointF(sz.Width * (1 - shapePercentage), 0);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
                case WarpShape.FadeDown:
                    wpf[0] = new PointF(0, 0);
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(sz.Width * shapePercentage, sz.Height);
                    wpf[3] = new PointF(sz.Width * (1 - shapePercentage), sz.Height);
                    break;
                case WarpShape.CascadeUp:
                    // Cascade uses the fraction worked out above, so a percentage of 0 gives the
                    // Cascade default of 0.25. At 40, the left corner sits at
                    // y = 15 and the right corner at 0.4 times the height.
                    wpf[0] = new PointF(0,getCascadeValue(shapePercentage * 100));
                    wpf[1] = new PointF(sz.Width, 0);
                    wpf[2] = new PointF(0, sz.Height);
                    wpf[3] = new PointF(sz.Width, sz.Height * shapePercentage);
                    break;
                case WarpShape.CascadeDown:
                    wpf[0] = new PointF(0, 0);
                    // At the Cascade default of 0.25, the top-right corner sits at y = 18.75 and
                    // the bottom-left corner at 0.25 times the height.
                    wpf[1] = new PointF(sz.Width, getCascadeValue(shapePercentage * 100));
                    wpf[2] = new PointF(0, sz.Height * shapePercentage);
                    wpf[3] = new PointF(sz.Width, sz.Height);
                    break;
            }

            return wpf;
        }

        /// <summary>
        /// Falls linearly from 25 at x=0 to 0 at x=100, in absolute units independent of the size
        /// passed to GetWarpPoints. For example, x=50 gives 12.5.
        /// </summary>
        private float getCascadeValue(float x) {
            return ((float)25 - (x * 25 / 100));
        }
    }

    /// <summary>
    /// Deriving from ExpandableObjectConverter lets a property grid show the sub-properties under
    /// the single string value.
    /// </summary>
    public class WordArtShapeConverter : ExpandableObjectConverter {

        public WordArtShapeConverter() {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if ((destinationType == typeof(string)) || (destinationType == typeof(InstanceDescriptor))) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // A null or empty value gives a new default instance rather than throwing.
            if (value == null) {
                return new WordArtShape();
            }

            if (value is string) {
                string source = (string)value;
                if (source.Length == 0) {
                    return new WordArtShape();
                }

                // A string must split into exactly seven fields, for example
                // "SlantUp,0|0|0|0|0|0|0|0,30,Rotate,True,180,360". The points field therefore
                // must contain no comma; its DefaultValue shows it as eight pipe-separated
                // numbers.
                string[] parts = source.Split(',');

                if (parts.Length != 7) {
                    throw new ArgumentException(Rep.WordArtShapeWrongFormat, "value");
                }

                TypeConverter int32Converter = TypeDescriptor.GetConverter(typeof(int));
                TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));

                WordArtShape wsh;
                wsh = new WordArtShape();
                // ignoreCase is true, so "slantup" also parses. Enum.Parse accepts a number too.
                wsh.Shape = (WarpShape)Enum.Parse(typeof(WarpShape), parts[0], true);
                wsh.QuadrilateralPoints.ParseFromString(parts[1]);
                // Values go through the setters, so a percentage of 150 or an angle of 400 throws
                // ArgumentOutOfRangeException.
                wsh.ShapePercentage = (int)int32Converter.ConvertFromString(context, culture, parts[2]);
                wsh.CircleTextLayout = (CircleTextLayout)Enum.Parse(typeof(CircleTextLayout), parts[3], true);
                wsh.CircleTextJustify = (bool)boolConverter.ConvertFromString(context, culture, parts[4]);
                wsh.CircleTextStartingAngle = (int)int32Converter.ConvertFromString(context, culture, parts[5]);
                wsh.CircleTextRangeAngle = (int)int32Converter.ConvertFromString(context, culture, parts[6]);

                return wsh;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // The type check runs before the destination is considered, so a wrong value type
            // throws for every destination.
            if (value != null && !(value is WordArtShape)) {
                throw new ArgumentException(Rep.MustBeTypeOf("WordArtShape"), "value");
            }

            if (destinationType == typeof(string)) {
                // A null value becomes an empty string, which ConvertFrom turns back into a
                // default instance.
                if (value == null) {
                    return string.Empty;
                }

                TypeConverter int32Converter = TypeDescriptor.GetConverter(typeof(int));
                TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));
                WordArtShape wsh = ((WordArtShape)value);
                string[] parts = new string[7];
                parts[0] = wsh.Shape.ToString();
                parts[1] = wsh.QuadrilateralPoints.ToString();
                parts[2] = int32Converter.ConvertToString(context, culture, wsh.ShapePercentage);
                parts[3] = wsh.CircleTextLayout.ToString();
                parts[4] = boolConverter.ConvertToString(context, culture, wsh.CircleTextJustify);
                parts[5] = int32Converter.ConvertToString(context, culture, wsh.CircleTextStartingAngle);
                parts[6] = int32Converter.ConvertToString(context, culture, wsh.CircleTextRangeAngle);

                // The field order must match the part indexes that ConvertFrom reads.
                return string.Join(",", parts);
            }

            if (destinationType == typeof(InstanceDescriptor)) {
                if (value == null) {
                    return null;
                }

                Type typeInt32 = typeof(int);
                Type typeBool = typeof(bool);
                Type typeColor = typeof(Enum);
                Type typeQPoints = typeof(QuadrilateralPoints);
                WordArtShape wsh = (WordArtShape)value;

                Type typeWordArtStyle = typeof(WordArtShape);
                Type[] paramsApi = new Type[] { typeColor, typeQPoints, typeInt32, typeColor, typeBool, typeInt32, typeInt32 };
                // GetConstructor with a type array looks for a public constructor whose parameter
                // types match this list exactly. When none matches, the result is null.
                System.Reflection.MemberInfo mi = typeWordArtStyle.GetConstructor(paramsApi);
                if (mi != null) {
                    return new InstanceDescriptor(mi, new object[] { wsh.Shape, wsh.QuadrilateralPoints, wsh.ShapePercentage, 
														wsh.CircleTextLayout, wsh.CircleTextJustify, wsh.CircleTextStartingAngle, wsh.CircleTextRangeAngle });
                }
                return null;
            }

            // Any other destination type is passed to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
