/*
 * Defines three image effects, each an Action subclass: tinting a focal region, softening a focal
 * region, and a Gaussian blur. Each holds its settings in range-checked properties and hands them
 * to ImageEffects in ApplyEffect. The two focal effects share the same shape, sizing and placement
 * settings. Before drawing, they scale lengths and the path-point list with ImageLoader and the
 * action's Dpi, while counts, percentages and flags pass as stored. Each effect can be copied with
 * Clone, saved to view state as tagged Pairs that leave out default values, and written to or read
 * from one XML element. The view-state and XML loaders assign through the same setters, so an
 * out-of-range stored value raises ArgumentOutOfRangeException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Xml;
using System.Collections;
using System.Web;
using System.Web.UI;



namespace Neodynamic.WebControls.ImageDraw
{
    #region FocalTint

    /// <summary>
    /// Focal Tint is an advanced state-of-the-art tinting effect that lets you tint certain parts of the image 
    /// in an arbitrary way selecting different shapes, you can also select any fill to be used 
    /// (solid, gradients, textures) for the shape and you can also combine shapes to create even more 
    /// advanced fill.
    /// </summary>
    public sealed class FocalTint : Action
    {
        /// <summary>
        /// Integer keys stored as the First of each view-state Pair. Saved state refers to these
        /// numbers, so renumbering or reusing one makes LoadViewState hand an old value to the
        /// wrong property. A number not handled in the switch is skipped on load.
        /// </summary>
        private enum DSerializableTags
        {
            Shape = 1,
            ShapeFill = 2,
            Sizing = 3,
            Width = 4,
            Height = 5,
            PathPoints = 6,
            StarPoints = 7,
            PolygonSides = 8,
            StarInnerRadiusPercentage = 9,
            Roundness = 10,
            Location = 11,
            X = 12,
            Y = 13,
            ReverseEffect = 14,
            /// <summary>
            /// Tag 15 means Color only in this class, because FocalSoften uses 15 for Softness.
            /// State must be loaded into the same class that saved it, or the cast for tag 15
            /// fails.
            /// </summary>
            Color = 15
        }

        /// <summary>
        /// These constants feed the field initializers, the DefaultValue attributes and the
        /// comparisons in SaveViewState. Changing one changes which values are left out of view
        /// state, and an omitted value then loads as the new default.
        /// </summary>
        private const FocalShape DefaultShape = FocalShape.Oval;
        private const FocalSizing DefaultSizing = FocalSizing.Fit;
        private const FocalLocation DefaultLocation = FocalLocation.Center;
        private const int DefaultWidth = 100;
        private const int DefaultHeight = 100;
        private const string DefaultPathPoints = "";
        private const int DefaultStarPoints = 5;
        private const int DefaultPolygonSides = 5;
        private const int DefaultRoundness = 0;
        /// <summary>
        /// The default of 50 sits inside the 1 to 100 range that the StarInnerRadiusPercentage
        /// setter allows.
        /// </summary>
        private const int DefaultStarInnerRadiusPercentage = 50;

        /// <summary>
        /// Clone uses this parameterless constructor. Oval equals DefaultShape, so a new instance
        /// starts with every property at its default.
        /// </summary>
        public FocalTint()
            :
            this(FocalShape.Oval)
        { }

        public FocalTint(FocalShape shape)
        {
            // The field initializers have already run when this body executes, so only the shape
            // can differ from the defaults. Writing the field directly bypasses no check, because
            // the Shape setter has none.
            m_shape = shape;
        }

        /// <summary>
        /// Gets or sets the color used for tinting.
        /// </summary>
        [Description("Gets or sets the color used for tinting.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(typeof(Color), "Blue")]
        public Color Color
        {
            // The backing field starts as Color.Blue. That colour also appears in the DefaultValue
            // attribute and in the Color.Blue test in SaveViewState, and the three must change
            // together.
            get { return m_colour; }
            set { m_colour = value; }
        }

        /// <summary>
        /// Gets or sets the area/region's shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the area/region's shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalShape), "Oval")]
        public FocalShape Shape
        {
            get { return m_shape; }
            set { m_shape = value; }
        }

        /// <summary>
        /// Gets or sets the area/region's size type used for creating the focal point. If it is 
        /// Fit, then the area/region's size will automatically fit to the target Element's size; 
        /// otherwise, the area/region's size must be specified by Width and Height properties.
        /// </summary>
        [Description("Gets or sets the area/region's size type used for creating the focal point. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalSizing), "Fit")]
        public FocalSizing Sizing
        {
            get { return m_sizing; }
            set { m_sizing = value; }
        }

        /// <summary>
        /// Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it 
        /// is Center, then the area/region will be centered on the target Element; otherwise, the area/region's 
        /// location must be specified by X and Y properties.
        /// </summary>
        [Description("Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalLocation), "Center")]
        public FocalLocation Location
        {
            // Location is stored as given. ApplyEffect passes it to the drawing routine along with
            // X and Y, which are always sent whatever the mode.
            get { return m_location; }
            set { m_location = value; }
        }

        /// <summary>
        /// Gets the shape's fill used for creating the focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the shape's fill used for creating the focal point.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DefaultValue(typeof(Fill), null)]
        public Fill ShapeFill
        {
            // Creates the Fill on first read and keeps it, so the property never returns null and
            // callers edit the fill in place. There is no setter, so Clone, LoadViewState and
            // FromXml copy a fill in through its string form with AssignFromString.
            get
            {
                if (m_fill == null)
                    m_fill = new Fill();

                return m_fill;
            }
        }

        /// <summary>
        /// Gets or sets the width of the focal shape area/region
        /// </summary>
        [Description("Gets or sets the width of the focal shape area/region")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(DefaultWidth)]
        public int Width
        {
            get { return m_width; }
            set 
            {
                // Rejects zero and negative values, so Width is at least 1. LoadViewState and
                // FromXml assign through this setter, so stored data with a width of 0 throws
                // there too, and the old width is kept.
                if (value < 1)
                throw new ArgumentOutOfRangeException(ErrorsMsgs.WidthMustBeOver0NPixels, "Width");

                m_width = value; 
            }
        }

        /// <summary>
        /// Gets or sets the height of the focal shape area/region
        /// </summary>
        [Description("Gets or sets the height of the focal shape area/region")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(DefaultHeight)]
        public int Height
        {
            get { return m_height; }
            set 
            {
                // Height has the same floor of 1 as Width. The check runs before the field is
                // written, so a rejected value leaves the previous height unchanged.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.HeightMustBeOver0NPixels, "Height");
                
                m_height = value; 
            }
        }

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path for creating the focal point. Use 
        /// it for performing Path or RoundedPath focal shapes.
        /// </summary>
        [Description("Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue("")]
        public string PathPoints
        {
            // Any string is accepted here, including null. Its contents are read only later, when
            // ApplyEffect passes it to ImageLoader.MultiplyCsvInts together with Dpi.
            get { return m_pathPoints; }
            set { m_pathPoints = value; }
        }

        /// <summary>
        /// Gets or sets the number of points of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of points of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultStarPoints)]
        public int StarPoints
        {
            get { return m_starPoints; }
            set 
            {
                // A star needs at least three points. Values below 3 throw and keep the previous
                // count.
                if (value < 3)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.StarPointsMustBe3OrGreater, "StarPoints");
                    
                m_starPoints = value; 
            }
        }

        /// <summary>
        /// Gets or sets the number of sides of the polygon shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of sides of the polygon shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultPolygonSides)]
        public int PolygonSides
        {
            get { return m_polygonSides; }
            set 
            {
                // A polygon needs at least three sides. The lower bound of 3 matches StarPoints,
                // and the default of 5 is well inside it.
                if (value < 3)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.PolygonSidesMustBe3OrGreater, "PolygonSides");
               
                m_polygonSides = value; 
            }
        }

        /// <summary>
        /// Gets or sets the shape roundness used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the shape roundness used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultRoundness)]
        public int Roundness
        {
            get { return m_roundness; }
            set 
            { 
                // Zero is allowed and is the default, so the floor here is 0, unlike the floor of
                // 1 for Width and Height. The value is scaled like a length in ApplyEffect.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.RoundnessMustBe0OrGreater, "Roundness");
                
                m_roundness = value; 
            }
        }

        /// <summary>
        /// Gets or sets the inner radius percentage of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the inner radius percentage of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultStarInnerRadiusPercentage)]
        public int StarInnerRadiusPercentage
        {
            get { return m_starInnerRadiusPercentage; }
            set 
            {
                // Accepts 1 through 100 inclusive, so both 0 and 101 throw. ApplyEffect passes the
                // value unscaled, as a percentage.
                if (value < 1 || value > 100)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.StarInnerRadiusPercentageIsOutOfRange, "StarInnerRadiusPercentage");
                
                m_starInnerRadiusPercentage = value; 
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the x-coordinate of the left side of the focal shape area/region.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(0)]
        public int X
        {
            // X and Y have no checks, so negative offsets are allowed. Both are scaled with Dpi in
            // ApplyEffect like the other lengths.
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the y-coordinate of the top side of the focal shape area/region.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(0)]
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Gets or sets whether focal tint effect should be reversed.
        /// </summary>
        [Description("Gets or sets whether focal tint effect should be reversed.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(false)]
        public bool ReverseEffect
        {
            // Defaults to false. Only true is written to view state, and the XML form stores the
            // flag as text through BooleanConverter.
            get { return m_reverseEffect; }
            set { m_reverseEffect = value; }
        }


        override internal Bitmap ApplyEffect(Bitmap image)
        {
            // X, Y, Width, Height and Roundness each go through ImageLoader.DpiToPixels, and the
            // path points through MultiplyCsvInts, all with this action's Dpi. StarPoints,
            // PolygonSides, StarInnerRadiusPercentage, ReverseEffect and Color pass as stored,
            // because they are counts, a percentage, a flag and a colour rather than lengths. The
            // argument order must match ApplyFocalFadeTinted's parameters: several neighbouring
            // arguments are ints, so swapping two would still compile.
            ImageEffects.ApplyFocalFadeTinted(image, Color, Shape, Sizing, Location, ImageLoader.DpiToPixels(X, Dpi)
                , ImageLoader.DpiToPixels(Y, Dpi), ShapeFill, ImageLoader.DpiToPixels(Width, Dpi), ImageLoader.DpiToPixels(Height, Dpi)
                , ImageLoader.MultiplyCsvInts(PathPoints, Dpi), StarPoints, PolygonSides, ImageLoader.DpiToPixels(Roundness, Dpi)
                , StarInnerRadiusPercentage, ReverseEffect );
            // Returns the same Bitmap reference it received. The effect reaches the caller only
            // through what ApplyFocalFadeTinted does to that image.
            return image;
        }

        public override Action Clone()
        {
            // Starts from a default instance and copies each property through its setter. Every
            // value already passed the same checks on this instance, so none of these assignments
            // throws.
            FocalTint tint = new FocalTint();
            // ShapeFill has no setter, so the fill is copied by turning it into a string and
            // parsing that into the clone's own Fill. As a result, the original and the clone
            // never share one Fill object.
            tint.ShapeFill.AssignFromString(ShapeFill.ToString());
            tint.Height = Height;
            tint.PathPoints = PathPoints;
            tint.PolygonSides = PolygonSides;
            tint.Roundness = Roundness;
            tint.Shape = Shape;
            tint.Sizing = Sizing;
            tint.StarInnerRadiusPercentage = StarInnerRadiusPercentage;
            tint.StarPoints = StarPoints;
            tint.Width = Width;
            tint.Location = Location;
            tint.X = X;
            tint.Y = Y;
            tint.ReverseEffect = ReverseEffect;
            tint.Color = Color;
            return tint;
        }

        #region SaveViewSate

        internal override object SaveViewState()
        {
            // Builds a list of (tag, value) Pairs. ShapeFill is always written; every other
            // property is written only when it differs from its default. Example: with Shape =
            // Star, Width = 200 and all else at default, the list is [Pair(2, fill), Pair(1,
            // Star), Pair(4, 200)]. The order follows the checks below, not the tag numbers.
            ArrayList viewState = new ArrayList();
            // Reading ShapeFill here creates the Fill if it did not exist yet. The invariant
            // string form is what LoadViewState later passes to AssignFromString.
            viewState.Add(new Pair((int)DSerializableTags.ShapeFill, ShapeFill.ToInvariantString()));

            if (Height != DefaultHeight)
                viewState.Add(new Pair((int)DSerializableTags.Height, Height));

            // The test is against String.Empty, not DefaultPathPoints; both are the empty string.
            // A null PathPoints differs from it and is stored as a Pair.
            if (PathPoints != String.Empty)
                viewState.Add(new Pair((int)DSerializableTags.PathPoints, PathPoints));

            if (PolygonSides != DefaultPolygonSides)
                viewState.Add(new Pair((int)DSerializableTags.PolygonSides, PolygonSides));

            if (Roundness != DefaultRoundness)
                viewState.Add(new Pair((int)DSerializableTags.Roundness, Roundness));

            // The enum is boxed as FocalShape, which the (FocalShape) unboxing cast in
            // LoadViewState expects. A boxed plain int would also unbox, since the cast goes
            // through the enum's underlying type.
            if (Shape != DefaultShape)
                viewState.Add(new Pair((int)DSerializableTags.Shape, Shape));

            if (Sizing != DefaultSizing)
                viewState.Add(new Pair((int)DSerializableTags.Sizing, Sizing));

            if (StarInnerRadiusPercentage != DefaultStarInnerRadiusPercentage)
                viewState.Add(new Pair((int)DSerializableTags.StarInnerRadiusPercentage, StarInnerRadiusPercentage));

            if (StarPoints != DefaultStarPoints)
                viewState.Add(new Pair((int)DSerializableTags.StarPoints, StarPoints));

            if (Width != DefaultWidth)
                viewState.Add(new Pair((int)DSerializableTags.Width, Width));

            if (Location != DefaultLocation)
                viewState.Add(new Pair((int)DSerializableTags.Location, Location));
            
            // The X and Y default of 0 is written as a literal here, in the field initializers and
            // in the DefaultValue attributes, not as a shared constant.
            if (X != 0)
                viewState.Add(new Pair((int)DSerializableTags.X, X));
            
            if (Y != 0)
                viewState.Add(new Pair((int)DSerializableTags.Y, Y));
            
            // Only true is stored, since false is the default that a freshly built instance
            // already has.
            if (ReverseEffect)
                viewState.Add(new Pair((int)DSerializableTags.ReverseEffect, ReverseEffect));
            
            // Any colour other than the field's initial Color.Blue is stored as a boxed Color and
            // read back with a (Color) cast.
            if (Color != Color.Blue)
                viewState.Add(new Pair((int)DSerializableTags.Color, Color));

            return viewState;
        }

        /// <summary>
        /// Applies each Pair through the matching setter, in list order. It silently skips a null
        /// state, a state that is not an ArrayList, entries that are not Pairs, and unknown tags. A
        /// property with no Pair keeps its current value, which equals the default only on a fresh
        /// instance. A value of the wrong type fails its cast, and an out-of-range value throws
        /// from the setter; either way, Pairs earlier in the list stay applied.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                ArrayList viewState = state as ArrayList;
                if (viewState != null)
                {
                    Pair p;
                    for (int i = 0; i < viewState.Count; i++)
                    {
                        p = viewState[i] as Pair;
                        if (p != null)
                        {
                            // Unboxing p.First to int needs a boxed int. Any other type throws
                            // InvalidCastException instead of being skipped like an unknown tag.
                            switch ((int)p.First)
                            {
                                // Tag 2 carries the string that ShapeFill.ToInvariantString
                                // produced in SaveViewState.
                                case (int)DSerializableTags.ShapeFill: ShapeFill.AssignFromString((string)p.Second); break;
                                case (int)DSerializableTags.Height: Height = (int)p.Second; break;
                                case (int)DSerializableTags.PathPoints: PathPoints = (string)p.Second; break;
                                case (int)DSerializableTags.PolygonSides: PolygonSides = (int)p.Second; break;
                                case (int)DSerializableTags.Roundness: Roundness = (int)p.Second; break;
                                case (int)DSerializableTags.Shape: Shape = (FocalShape)p.Second; break;
                                case (int)DSerializableTags.Sizing: Sizing = (FocalSizing)p.Second; break;
                                case (int)DSerializableTags.StarInnerRadiusPercentage: StarInnerRadiusPercentage = (int)p.Second; break;
                                case (int)DSerializableTags.StarPoints: StarPoints = (int)p.Second; break;
                                case (int)DSerializableTags.Width: Width = (int)p.Second; break;
                                case (int)DSerializableTags.Location: Location = (FocalLocation)p.Second; break;
                                case (int)DSerializableTags.X: X = (int)p.Second; break;
                                case (int)DSerializableTags.Y: Y = (int)p.Second; break;
                                case (int)DSerializableTags.ReverseEffect: ReverseEffect = (bool)p.Second; break;
                                case (int)DSerializableTags.Color: Color = (Color)p.Second; break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Writes every property as a string attribute, defaults included, unlike SaveViewState.
        /// The element belongs to the new XmlDocument created here, so a caller adding it to
        /// another document must import it first, for example with XmlDocument.ImportNode.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("FocalTint");

            // The colour is stored as its signed 32-bit ARGB value in decimal. For example, opaque
            // blue 0xFF0000FF is written as -16776961, and FromXml turns it back into a Color with
            // Color.FromArgb.
            node.SetAttribute("colour", Color.ToArgb().ToString());
            // Enum values are written by name, and FromXml parses them back with Enum.Parse, so
            // renaming an enum member stops older XML from loading.
            node.SetAttribute("shape", Shape.ToString());

            // This uses ShapeFill.ToString, whereas SaveViewState uses ToInvariantString. FromXml
            // passes this same text back to AssignFromString.
            node.SetAttribute("shapeFill", ShapeFill.ToString());
            
            node.SetAttribute("sizing", Sizing.ToString());
            node.SetAttribute("width", Width.ToString());
            node.SetAttribute("height", Height.ToString());

            // PathPoints is written unchanged, so its list of numbers survives the round trip as
            // the same text.
            node.SetAttribute("pathPoints", PathPoints.ToString());

            node.SetAttribute("polygonSides", PolygonSides.ToString());
            node.SetAttribute("starPoints", StarPoints.ToString());
            node.SetAttribute("starInnerRadiusPercentage", StarInnerRadiusPercentage.ToString());
            node.SetAttribute("roundness", Roundness.ToString());

            // The default BooleanConverter for bool writes "True" or "False", and FromXml reads
            // the attribute back with the same kind of converter.
            TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
            node.SetAttribute("reverseEffect", conv.ConvertToString(ReverseEffect));

            node.SetAttribute("location", Location.ToString());
            node.SetAttribute("x", X.ToString());
            node.SetAttribute("y", Y.ToString());

            return node;
        }

        /// <summary>
        /// Reads back the attributes written by ToXml and needs all of them. A missing attribute
        /// makes node.Attributes[...] null, so the Value access throws NullReferenceException. The
        /// setters run in the order below, so a bad value part way through throws after earlier
        /// properties have already changed.
        /// </summary>
        internal override void FromXml(XmlNode node)
        {
            try
            {

                // The element name is the only type check. Any other name throws a plain Exception
                // carrying ActionSerializationError.
                if (node.Name == "FocalTint")
                {
                    // FromArgb(int) rebuilds the alpha, red, green and blue channels from the
                    // single integer that ToXml wrote.
                    Color = Color.FromArgb(int.Parse(node.Attributes["colour"].Value));
                    // This Enum.Parse overload is case-sensitive, and it also accepts a numeric
                    // string such as "0" as the underlying value.
                    Shape = (FocalShape)Enum.Parse(typeof(FocalShape), node.Attributes["shape"].Value);

                    Sizing = (FocalSizing)Enum.Parse(typeof(FocalSizing), node.Attributes["sizing"].Value);
                    ShapeFill.AssignFromString(node.Attributes["shapeFill"].Value);
                    // The ints go through the same setters as view state, so a stored height of 0
                    // throws ArgumentOutOfRangeException here. A non-numeric one throws
                    // FormatException from int.Parse.
                    Height = int.Parse(node.Attributes["height"].Value);

                    PathPoints = node.Attributes["pathPoints"].Value;

                    PolygonSides = int.Parse(node.Attributes["polygonSides"].Value);
                    Roundness = int.Parse(node.Attributes["roundness"].Value);
                    StarInnerRadiusPercentage = int.Parse(node.Attributes["starInnerRadiusPercentage"].Value);
                    StarPoints = int.Parse(node.Attributes["starPoints"].Value);
                    Width = int.Parse(node.Attributes["width"].Value);

                    Location = (FocalLocation)Enum.Parse(typeof(FocalLocation), node.Attributes["location"].Value);
                    X = int.Parse(node.Attributes["x"].Value);
                    Y = int.Parse(node.Attributes["y"].Value);

                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
                    // Parsing happens last, so a bad reverseEffect value throws only after every
                    // other property has been assigned.
                    ReverseEffect = (bool)conv.ConvertFromString(node.Attributes["reverseEffect"].Value);
                }
                else
                    throw new Exception(ErrorsMsgs.ActionSerializationError);

            }
            catch (Exception error)
            {
                // Every exception from the try block, including the one for a wrong element name,
                // reaches the caller.
                throw error;
            }
        }

        #region fields

        /// <summary>
        /// The initial values mirror the Default constants, plus Color.Blue, 0 and false for the
        /// rest. SaveViewState depends on this when it leaves unchanged values out.
        /// </summary>
        Color m_colour = Color.Blue;
        FocalShape m_shape = DefaultShape;

        private FocalSizing m_sizing = DefaultSizing;
        private FocalLocation m_location = DefaultLocation;
        /// <summary>
        /// Stays null until ShapeFill is first read; from then on that getter returns this same
        /// object.
        /// </summary>
        Fill m_fill = null;
        int m_width = DefaultWidth;
        int m_height = DefaultHeight;
        string m_pathPoints = DefaultPathPoints;
        int m_starPoints = DefaultStarPoints;
        int m_polygonSides = DefaultPolygonSides;
        int m_roundness = DefaultRoundness;
        int m_starInnerRadiusPercentage = DefaultStarInnerRadiusPercentage;
        int m_x = 0;
        int m_y = 0;
        bool m_reverseEffect = false;
        #endregion
    }
    #endregion

    #region FocalSoften

    /// <summary>
    /// Focal Soften is an advanced state-of-the-art soften effect that lets you soften 
    /// certain parts of the image in an arbitrary way selecting different shapes.
    /// </summary>
    public sealed class FocalSoften : Action
    {
        /// <summary>
        /// Tags 1 to 14 mean the same as in FocalTint, but 15 here is Softness rather than Color.
        /// State saved by one class fails its casts if loaded into the other.
        /// </summary>
        private enum DSerializableTags
        {
            Shape = 1,
            ShapeFill = 2,
            Sizing = 3,
            Width = 4,
            Height = 5,
            PathPoints = 6,
            StarPoints = 7,
            PolygonSides = 8,
            StarInnerRadiusPercentage = 9,
            Roundness = 10,
            Location = 11,
            X = 12,
            Y = 13,
            ReverseEffect = 14,
            Softness = 15
        }

        private const FocalShape DefaultShape = FocalShape.Oval;
        private const FocalSizing DefaultSizing = FocalSizing.Fit;
        private const FocalLocation DefaultLocation = FocalLocation.Center;
        /// <summary>
        /// The default of 5 lies inside the 1 to 50 range the Softness setter accepts, so the field
        /// initializer never needs the check.
        /// </summary>
        private const int DefaultSoftness = 5;
        private const int DefaultWidth = 100;
        private const int DefaultHeight = 100;
        private const string DefaultPathPoints = "";
        private const int DefaultStarPoints = 5;
        private const int DefaultPolygonSides = 5;
        private const int DefaultRoundness = 0;
        private const int DefaultStarInnerRadiusPercentage = 50;

        /// <summary>
        /// Chains with Oval, which equals DefaultShape, so Clone starts from an instance with every
        /// property at its default.
        /// </summary>
        public FocalSoften()
            :
            this(FocalShape.Oval)
        { }

        public FocalSoften(FocalShape shape)
        {
            // Runs after the field initializers, so only the shape can differ from the defaults.
            m_shape = shape;
        }

        /// <summary>
        /// Gets or sets the softness.
        /// </summary>
        [Description("Gets or sets the softness.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultSoftness)]
        public int Softness
        {
            get { return m_softness; }
            set 
            {
                // Accepts 1 through 50 inclusive. ApplyEffect scales the stored value with
                // DpiToPixels, so the range applies before scaling: at a scale factor of 2, a
                // softness of 50 reaches the drawing routine as about 100 pixels.
                if (value < 1 || value > 50)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.ArgumentInvalidValue, "Softness");
                
                m_softness = value; 
            }
        }

        /// <summary>
        /// Gets or sets the area/region's shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the area/region's shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalShape), "Oval")]
        public FocalShape Shape
        {
            get { return m_shape; }
            set { m_shape = value; }
        }

        /// <summary>
        /// Gets or sets the area/region's size type used for creating the focal point. If it is 
        /// Fit, then the area/region's size will automatically fit to the target Element's size; 
        /// otherwise, the area/region's size must be specified by Width and Height properties.
        /// </summary>
        [Description("Gets or sets the area/region's size type used for creating the focal point. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalSizing), "Fit")]
        public FocalSizing Sizing
        {
            get { return m_sizing; }
            set { m_sizing = value; }
        }

        /// <summary>
        /// Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it 
        /// is Center, then the area/region will be centered on the target Element; otherwise, the area/region's 
        /// location must be specified by X and Y properties.
        /// </summary>
        [Description("Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(typeof(FocalLocation), "Center")]
        public FocalLocation Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        /// <summary>
        /// Gets the shape's fill used for creating the focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the shape's fill used for creating the focal point.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [ImageDrawProperty]
        [DefaultValue(typeof(Fill), null)]
        public Fill ShapeFill
        {
            // Creates the Fill on first read and keeps it, so the getter never returns null.
            // Loaders and Clone fill it through AssignFromString because there is no setter.
            get
            {
                if (m_fill == null)
                    m_fill = new Fill();

                return m_fill;
            }
        }

        /// <summary>
        /// Gets or sets the width of the focal shape area/region
        /// </summary>
        [Description("Gets or sets the width of the focal shape area/region")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(DefaultWidth)]
        public int Width
        {
            get { return m_width; }
            set 
            {
                // Width must be at least 1; the check runs before the field is written.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.WidthMustBeOver0NPixels, "Width");
                
                m_width = value; 
            }
        }

        /// <summary>
        /// Gets or sets the height of the focal shape area/region
        /// </summary>
        [Description("Gets or sets the height of the focal shape area/region")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(DefaultHeight)]
        public int Height
        {
            get { return m_height; }
            set 
            {
                // Height must be at least 1, as for Width. Stored data with 0 is rejected by both
                // loaders.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.HeightMustBeOver0NPixels, "Height");
                
                m_height = value; 
            }
        }

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path for creating the focal point. Use 
        /// it for performing Path or RoundedPath focal shapes.
        /// </summary>
        [Description("Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue("")]
        public string PathPoints
        {
            // No check is made on the text. Its list of numbers is scaled with Dpi only when
            // ApplyEffect runs.
            get { return m_pathPoints; }
            set { m_pathPoints = value; }
        }

        /// <summary>
        /// Gets or sets the number of points of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of points of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultStarPoints)]
        public int StarPoints
        {
            get { return m_starPoints; }
            set 
            {
                // A star needs at least three points.
                if (value < 3)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.StarPointsMustBe3OrGreater, "StarPoints");
                    
                m_starPoints = value; 
            }
        }

        /// <summary>
        /// Gets or sets the number of sides of the polygon shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of sides of the polygon shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultPolygonSides)]
        public int PolygonSides
        {
            get { return m_polygonSides; }
            set 
            {
                // A polygon needs at least three sides.
                if (value < 3)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.PolygonSidesMustBe3OrGreater, "PolygonSides");
                
                m_polygonSides = value; 
            }
        }

        /// <summary>
        /// Gets or sets the shape roundness used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the shape roundness used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultRoundness)]
        public int Roundness
        {
            get { return m_roundness; }
            set 
            {
                // Zero is valid and is the default.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.RoundnessMustBe0OrGreater, "Roundness");
                 
                m_roundness = value; 
            }
        }

        /// <summary>
        /// Gets or sets the inner radius percentage of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the inner radius percentage of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(DefaultStarInnerRadiusPercentage)]
        public int StarInnerRadiusPercentage
        {
            get { return m_starInnerRadiusPercentage; }
            set 
            { 
                // 1 through 100 inclusive.
                if (value < 1 || value > 100)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.StarInnerRadiusPercentageIsOutOfRange, "StarInnerRadiusPercentage");
                 
                m_starInnerRadiusPercentage = value; 
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the x-coordinate of the left side of the focal shape area/region.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(0)]
        public int X
        {
            // No check, so negative offsets are allowed. X and Y are scaled with Dpi in
            // ApplyEffect.
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the y-coordinate of the top side of the focal shape area/region.")]
        [Category("Layout")]
        [ImageDrawProperty]
        [DefaultValue(0)]
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Gets or sets whether focal soften effect should be reversed.
        /// </summary>
        [Description("Gets or sets whether focal soften effect should be reversed.")]
        [Category("Appearance")]
        [ImageDrawProperty]
        [DefaultValue(false)]
        public bool ReverseEffect
        {
            get { return m_reverseEffect; }
            set { m_reverseEffect = value; }
        }


        override internal Bitmap ApplyEffect(Bitmap image)
        {
            // The conversions and argument order match FocalTint.ApplyEffect, except that the
            // first value is Softness, which is also scaled by DpiToPixels, and no colour is
            // passed.
            ImageEffects.ApplyFocalFadeAnchored(image, ImageLoader.DpiToPixels(Softness, Dpi), Shape, Sizing, Location, ImageLoader.DpiToPixels(X, Dpi)
                , ImageLoader.DpiToPixels(Y, Dpi), ShapeFill, ImageLoader.DpiToPixels(Width, Dpi), ImageLoader.DpiToPixels(Height, Dpi)
                , ImageLoader.MultiplyCsvInts(PathPoints, Dpi), StarPoints, PolygonSides, ImageLoader.DpiToPixels(Roundness, Dpi)
                , StarInnerRadiusPercentage, ReverseEffect);

            // Returns the same Bitmap reference it received. The result reaches the caller only
            // through changes ApplyFocalFadeAnchored makes to that image.
            return image;
        }

        public override Action Clone()
        {
            // Copies each property into a default instance through its setter, in the same order
            // as FocalTint.Clone. Softness is copied last.
            FocalSoften soft = new FocalSoften();
            // The fill is copied through its string form, so the clone gets its own Fill object.
            soft.ShapeFill.AssignFromString(ShapeFill.ToString());
            soft.Height = Height;
            soft.PathPoints = PathPoints;
            soft.PolygonSides = PolygonSides;
            soft.Roundness = Roundness;
            soft.Shape = Shape;
            soft.Sizing = Sizing;
            soft.StarInnerRadiusPercentage = StarInnerRadiusPercentage;
            soft.StarPoints = StarPoints;
            soft.Width = Width;
            soft.Location = Location;
            soft.X = X;
            soft.Y = Y;
            soft.ReverseEffect = ReverseEffect;
            soft.Softness = Softness;
            return soft;
        }

        #region SaveViewState

        internal override object SaveViewState()
        {
            // Follows the same scheme as FocalTint: ShapeFill is always written first, then each
            // property only when it is not at its default, with Softness checked last.
            ArrayList viewState = new ArrayList();
            viewState.Add(new Pair((int)DSerializableTags.ShapeFill, ShapeFill.ToInvariantString()));

            if (Height != DefaultHeight)
                viewState.Add(new Pair((int)DSerializableTags.Height, Height));

            if (PathPoints != String.Empty)
                viewState.Add(new Pair((int)DSerializableTags.PathPoints, PathPoints));

            if (PolygonSides != DefaultPolygonSides)
                viewState.Add(new Pair((int)DSerializableTags.PolygonSides, PolygonSides));

            if (Roundness != DefaultRoundness)
                viewState.Add(new Pair((int)DSerializableTags.Roundness, Roundness));

            if (Shape != DefaultShape)
                viewState.Add(new Pair((int)DSerializableTags.Shape, Shape));

            if (Sizing != DefaultSizing)
                viewState.Add(new Pair((int)DSerializableTags.Sizing, Sizing));

            if (StarInnerRadiusPercentage != DefaultStarInnerRadiusPercentage)
                viewState.Add(new Pair((int)DSerializableTags.StarInnerRadiusPercentage, StarInnerRadiusPercentage));

            if (StarPoints != DefaultStarPoints)
                viewState.Add(new Pair((int)DSerializableTags.StarPoints, StarPoints));

            if (Width != DefaultWidth)
                viewState.Add(new Pair((int)DSerializableTags.Width, Width));

            if (Location != DefaultLocation)
                viewState.Add(new Pair((int)DSerializableTags.Location, Location));

            if (X != 0)
                viewState.Add(new Pair((int)DSerializableTags.X, X));

            if (Y != 0)
                viewState.Add(new Pair((int)DSerializableTags.Y, Y));

            if (ReverseEffect)
                viewState.Add(new Pair((int)DSerializableTags.ReverseEffect, ReverseEffect));

            // Softness is stored only when it is not 5. For example, Softness = 12 adds Pair(15,
            // 12).
            if (Softness != DefaultSoftness)
                viewState.Add(new Pair((int)DSerializableTags.Softness, Softness));

            return viewState;
        }

        /// <summary>
        /// Applies Pairs in list order through the setters, skipping non-Pairs and unknown tags.
        /// Omitted properties keep the instance's current values, and a bad cast or an out-of-range
        /// value throws after earlier Pairs are applied.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                ArrayList viewState = state as ArrayList;
                if (viewState != null)
                {
                    Pair p;
                    for (int i = 0; i < viewState.Count; i++)
                    {
                        p = viewState[i] as Pair;
                        if (p != null)
                        {
                            // Unboxing needs a boxed int as the tag. Anything else throws rather
                            // than being skipped.
                            switch ((int)p.First)
                            {
                                case (int)DSerializableTags.ShapeFill: ShapeFill.AssignFromString((string)p.Second); break;
                                case (int)DSerializableTags.Height: Height = (int)p.Second; break;
                                case (int)DSerializableTags.PathPoints: PathPoints = (string)p.Second; break;
                                case (int)DSerializableTags.PolygonSides: PolygonSides = (int)p.Second; break;
                                case (int)DSerializableTags.Roundness: Roundness = (int)p.Second; break;
                                case (int)DSerializableTags.Shape: Shape = (FocalShape)p.Second; break;
                                case (int)DSerializableTags.Sizing: Sizing = (FocalSizing)p.Second; break;
                                case (int)DSerializableTags.StarInnerRadiusPercentage: StarInnerRadiusPercentage = (int)p.Second; break;
                                case (int)DSerializableTags.StarPoints: StarPoints = (int)p.Second; break;
                                case (int)DSerializableTags.Width: Width = (int)p.Second; break;
                                case (int)DSerializableTags.Location: Location = (FocalLocation)p.Second; break;
                                case (int)DSerializableTags.X: X = (int)p.Second; break;
                                case (int)DSerializableTags.Y: Y = (int)p.Second; break;
                                case (int)DSerializableTags.ReverseEffect: ReverseEffect = (bool)p.Second; break;
                                case (int)DSerializableTags.Softness: Softness = (int)p.Second; break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Writes every setting, defaults included, into an element owned by a new XmlDocument.
        /// There is a softness attribute and no colour attribute, and the remaining attributes use
        /// the same names as FocalTint's.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("FocalSoften");

            node.SetAttribute("softness", Softness.ToString());
            node.SetAttribute("shape", Shape.ToString());
            
            node.SetAttribute("shapeFill", ShapeFill.ToString());
            node.SetAttribute("sizing", Sizing.ToString());
            node.SetAttribute("width", Width.ToString());
            node.SetAttribute("height", Height.ToString());
           
            node.SetAttribute("pathPoints", PathPoints.ToString());
            
            node.SetAttribute("polygonSides", PolygonSides.ToString());
            node.SetAttribute("starPoints", StarPoints.ToString());
            node.SetAttribute("starInnerRadiusPercentage", StarInnerRadiusPercentage.ToString());
            node.SetAttribute("roundness", Roundness.ToString());
            
            TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
            node.SetAttribute("reverseEffect", conv.ConvertToString(ReverseEffect));

            node.SetAttribute("location", Location.ToString());
            node.SetAttribute("x", X.ToString());
            node.SetAttribute("y", Y.ToString());
            
            return node;
        }

        /// <summary>
        /// Needs an element named FocalSoften with every attribute that ToXml writes. A missing
        /// attribute throws NullReferenceException, and properties assigned before the failure stay
        /// changed.
        /// </summary>
        internal override void FromXml(XmlNode node)
        {
            try
            {

                if (node.Name == "FocalSoften")
                {
                    // Softness is parsed first, so an out-of-range value throws before any other
                    // property changes.
                    Softness = int.Parse(node.Attributes["softness"].Value);
                    Shape = (FocalShape)Enum.Parse(typeof(FocalShape), node.Attributes["shape"].Value);
                    
                    Sizing = (FocalSizing)Enum.Parse(typeof(FocalSizing), node.Attributes["sizing"].Value);

                    ShapeFill.AssignFromString(node.Attributes["shapeFill"].Value);
                   
                    Height = int.Parse(node.Attributes["height"].Value);
                    PathPoints = node.Attributes["pathPoints"].Value;
                    PolygonSides = int.Parse(node.Attributes["polygonSides"].Value);
                    Roundness = int.Parse(node.Attributes["roundness"].Value);
                    StarInnerRadiusPercentage = int.Parse(node.Attributes["starInnerRadiusPercentage"].Value);
                    StarPoints = int.Parse(node.Attributes["starPoints"].Value);
                    Width = int.Parse(node.Attributes["width"].Value);

                    Location = (FocalLocation)Enum.Parse(typeof(FocalLocation), node.Attributes["location"].Value);
                    X = int.Parse(node.Attributes["x"].Value);
                    Y = int.Parse(node.Attributes["y"].Value);

                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(bool));
                    ReverseEffect = (bool)conv.ConvertFromString(node.Attributes["reverseEffect"].Value);
                }
                else
                    throw new Exception(ErrorsMsgs.ActionSerializationError);

            }
            catch (Exception error)
            {
                // Any exception from the try block, including the one for a wrong element name,
                // reaches the caller.
                throw error;
            }
        }

        #region fields

        /// <summary>
        /// The initial values mirror the Default constants, with 0 and false for X, Y and
        /// ReverseEffect. SaveViewState compares against these same values to leave out unchanged
        /// settings.
        /// </summary>
        int m_softness = DefaultSoftness;
        FocalShape m_shape = DefaultShape;
        
        private FocalSizing m_sizing = DefaultSizing;
        private FocalLocation m_location = DefaultLocation;
        Fill m_fill = null;
        int m_width = DefaultWidth;
        int m_height = DefaultHeight;
        string m_pathPoints = DefaultPathPoints;
        int m_starPoints = DefaultStarPoints;
        int m_polygonSides = DefaultPolygonSides;
        int m_roundness = DefaultRoundness;
        int m_starInnerRadiusPercentage = DefaultStarInnerRadiusPercentage;
        int m_x = 0;
        int m_y = 0;
        bool m_reverseEffect = false;

        #endregion
    }

    #endregion

    #region GaussianBlur

    /// <summary>
    /// The Gaussian Blur effect uses the Gaussian function to create a blurring effect in your target Element.
    /// </summary>
    public class GaussianBlur : Action
    {
        /// <summary>
        /// The DefaultValue attribute, the field initializer and SaveViewState all use this
        /// constant. The parameterless constructor passes the literal 1, which must stay equal to
        /// it.
        /// </summary>
        private const int DefaultRadius = 1;

        /// <summary>
        /// Ctor that creates a Gaussian Blur effect with radius = 1.
        /// </summary>
        public GaussianBlur()
            :
            this(1)
        { }

        /// <summary>
        /// Ctor that creates a Gaussian Blur effect with a given radius.
        /// </summary>
        /// <param name="radius">Strength of the effect.</param>
        public GaussianBlur(int radius)
        {
            // Assigns through the property, so a radius outside 1 to 50 throws from the
            // constructor. Clone relies on this same path.
            Radius = radius;
        }

        /// <summary>
        /// Gets or sets the strength of the blur effect.
        /// </summary>
        [Category("Gaussian Blur")]
        [Description("Gets or sets the strength of the blur effect.")]
        [ImageDrawProperty]
        [DefaultValue(DefaultRadius)]
        public int Radius
        {
            get { return m_radius; }
            set
            {
                // Accepts 1 through 50 inclusive. Unlike the focal effects, Radius is not scaled
                // with Dpi before use.
                if (value < 1 || value > 50)
                    throw new ArgumentOutOfRangeException(ErrorsMsgs.ArgumentInvalidValue, "Radius");

                m_radius = value;
            }
        }
        
        override internal Bitmap ApplyEffect(Bitmap image)
        {
            // Passes Radius as stored and returns the bitmap that CreateShadowCopy gives back.
            // That bitmap need not be the same object as image, so callers must use the return
            // value.
            return ImageEffects.CreateShadowCopy(image, Radius);
        }


        public override Action Clone()
        {
            // Radius is the only setting this class holds, so passing it to the constructor is a
            // full copy.
            return new GaussianBlur(this.Radius);
        }
        

        #region SaveViewState

        /// <summary>
        /// The state is the boxed Radius alone, or null when Radius is at its default of 1. For
        /// example, Radius = 7 gives the boxed int 7.
        /// </summary>
        internal override object SaveViewState()
        {

            if (Radius != DefaultRadius)
                return Radius;
            
            return null;
        }

        /// <summary>
        /// Null means the default was in effect and leaves Radius unchanged. Any other state must
        /// be a boxed int, and the range-checked setter rejects 0 or 51.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
                Radius = (int)state;
        }

        #endregion

        /// <summary>
        /// The element carries a single radius attribute and belongs to the new XmlDocument created
        /// here, so it must be imported before being added to another document.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("GaussianBlur");

            node.SetAttribute("radius", Radius.ToString());
            return node;
        }

        /// <summary>
        /// Needs an element named GaussianBlur with a radius attribute. A missing attribute throws
        /// NullReferenceException, non-numeric text throws FormatException from int.Parse, and 0 or
        /// 51 throws ArgumentOutOfRangeException from the setter.
        /// </summary>
        internal override void FromXml(XmlNode node)
        {
            try
            {
                if (node.Name == "GaussianBlur")
                    Radius = int.Parse(node.Attributes["radius"].Value);
                else
                    throw new Exception(ErrorsMsgs.ActionSerializationError);
            
            }
            catch (Exception error)
            {
                throw error;
            }

        }

        /// <summary>
        /// Starts at DefaultRadius, so a fresh instance and one loaded from null view state both
        /// have a radius of 1.
        /// </summary>
        int m_radius = DefaultRadius;
    } 
    #endregion

}
