/*
 * Builds the shape items: lines, rectangles, ellipses and circles. ShapeItem holds the size,
 * stroke and fill shared by all of them. It serialises an element as item attributes, then shape
 * attributes, then the attributes a subclass adds through its Extra hooks. Cloning and UpdateFrom
 * copy the shared fields with CopyShapeTo and the subclass fields with CopyExtraFrom. For ZPL and
 * EPL, lines and qualifying rectangles emit the printer's own box command through BoxOrGraphic;
 * everything else falls back to the base item's rendered output.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Base of the shape items (line, rectangle, ellipse, table): size, stroke and fill.
    /// </summary>
    public abstract class ShapeItem : Item
    {
        /// <summary>
        /// These defaults match the values WriteShapeAttributesToXml leaves out, so an attribute
        /// that is absent on read keeps the same value.
        /// </summary>
        protected double _width = 1;
        protected double _height = 1;
        protected Color _fillColor = Color.White;
        protected Color _strokeColor = Color.Black;
        protected double _strokeThickness = 0.03125;
        protected StrokeStyle _strokeStyle = StrokeStyle.Solid;
        protected string _strokeStylePattern = "";
        protected string _fillColorHex = "";
        protected string _strokeColorHex = "";

        /// <summary>
        /// A negative size is stored as 0, but the change test compares the raw value, so setting
        /// -1 on a zero width still raises the event.
        /// </summary>
        [Category("Layout"), Expressionable] public double Width { get { return _width; } set { if (_width != value) { _width = value < 0 ? 0 : value; OnPropertyChanged(this, "Width"); } } }
        [Category("Layout"), Expressionable] public double Height { get { return _height; } set { if (_height != value) { _height = value < 0 ? 0 : value; OnPropertyChanged(this, "Height"); } } }
        [Category("Appearance")] public Color FillColor { get { return _fillColor; } set { if (_fillColor != value) { _fillColor = value; OnPropertyChanged(this, "FillColor"); } } }
        [Category("Appearance")] public Color StrokeColor { get { return _strokeColor; } set { if (_strokeColor != value) { _strokeColor = value; OnPropertyChanged(this, "StrokeColor"); } } }
        [Category("Appearance"), Expressionable] public double StrokeThickness { get { return _strokeThickness; } set { if (_strokeThickness != value) { _strokeThickness = value < 0 ? 0 : value; OnPropertyChanged(this, "StrokeThickness"); } } }
        [Category("Appearance")] public StrokeStyle StrokeStyle { get { return _strokeStyle; } set { if (_strokeStyle != value) { _strokeStyle = value; OnPropertyChanged(this, "StrokeStyle"); } } }
        /// <summary>Dash pattern as comma separated lengths (in stroke thicknesses); empty means the style's default.</summary>
        [Category("Appearance")] public string StrokeStylePattern { get { return _strokeStylePattern; } set { if (_strokeStylePattern != value) { _strokeStylePattern = value ?? ""; OnPropertyChanged(this, "StrokeStylePattern"); } } }
        /// <summary>
        /// Null is stored as "", so the hex properties are never null and the "" tests used during
        /// serialisation hold.
        /// </summary>
        [Category("Appearance")] public string FillColorHex { get { return _fillColorHex; } set { if (_fillColorHex != value) { _fillColorHex = value ?? ""; OnPropertyChanged(this, "FillColorHex"); } } }
        [Category("Appearance")] public string StrokeColorHex { get { return _strokeColorHex; } set { if (_strokeColorHex != value) { _strokeColorHex = value ?? ""; OnPropertyChanged(this, "StrokeColorHex"); } } }

        internal bool UseAntiAlias { get { return ImageAntiAlias; } }

        /// <summary>Dash intervals in pixels for the current style: the user pattern, else a default per style.</summary>
        public float[] GetStrokeStylePattern()
        {
            // The pixel thickness is floored at 1, so a very thin stroke still produces non-zero
            // dash lengths.
            float t = Math.Max(1f, (float)UnitConversion.UnitToPixel(StrokeThickness, UnitType));
            if (!string.IsNullOrWhiteSpace(StrokeStylePattern))
            {
                string[] parts = StrokeStylePattern.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // An odd count of entries is repeated to make it even. For example, "2,1,1" with
                // t=3 becomes 6,3,3,6,3,3. A non-numeric entry makes float.Parse throw.
                float[] r = new float[parts.Length % 2 == 0 ? parts.Length : parts.Length * 2];
                for (int i = 0; i < r.Length; i++)
                    r[i] = float.Parse(parts[i % parts.Length], CultureInfo.InvariantCulture) * t;
                return r;
            }
            // Only Dot gets equal on/off lengths; every other style, Solid included, returns 3t on
            // and t off.
            if (StrokeStyle == StrokeStyle.Dot) return new float[] { t, t };
            return new float[] { 3 * t, t };
        }

        /// <summary>The shared item attributes followed by the size, stroke and fill of the shape.</summary>
        internal override void WriteBaseItemAttributesToXml(XmlWriter writer)
        {
            // The shape attributes follow the shared ones, and ReadBaseItemAttributesFromXml reads
            // them in the same order.
            base.WriteBaseItemAttributesToXml(writer);
            WriteShapeAttributesToXml(writer);
        }

        internal override void ReadBaseItemAttributesFromXml(XmlReader reader)
        {
            base.ReadBaseItemAttributesFromXml(reader);
            ReadShapeAttributesFromXml(reader);
        }

        internal void WriteShapeAttributesToXml(XmlWriter writer)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            writer.WriteAttributeString("Width", Width.ToString(ci));
            writer.WriteAttributeString("Height", Height.ToString(ci));
            // Color and style attributes appear only when they differ from the field defaults;
            // width, height and thickness are always written.
            if (FillColor != Color.White) writer.WriteAttributeString("FillColor", FillColor.ToString());
            if (StrokeColor != Color.Black) writer.WriteAttributeString("StrokeColor", StrokeColor.ToString());
            writer.WriteAttributeString("StrokeThickness", StrokeThickness.ToString(ci));
            if (StrokeStyle != StrokeStyle.Solid) writer.WriteAttributeString("StrokeStyle", StrokeStyle.ToString());
            if (StrokeStylePattern != "") writer.WriteAttributeString("StrokeStylePattern", StrokeStylePattern);
            if (FillColorHex != "") writer.WriteAttributeString("FillColorHex", FillColorHex);
            if (StrokeColorHex != "") writer.WriteAttributeString("StrokeColorHex", StrokeColorHex);
        }

        internal void ReadShapeAttributesFromXml(XmlReader reader)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (reader.MoveToAttribute("Width")) Width = double.Parse(reader.Value, ci);
            if (reader.MoveToAttribute("Height")) Height = double.Parse(reader.Value, ci);
            // A missing attribute leaves the current value untouched. An unknown enum name makes
            // Enum.Parse throw.
            if (reader.MoveToAttribute("FillColor")) FillColor = (Color)Enum.Parse(typeof(Color), reader.Value);
            if (reader.MoveToAttribute("StrokeColor")) StrokeColor = (Color)Enum.Parse(typeof(Color), reader.Value);
            if (reader.MoveToAttribute("StrokeThickness")) StrokeThickness = double.Parse(reader.Value, ci);
            if (reader.MoveToAttribute("StrokeStyle")) StrokeStyle = (StrokeStyle)Enum.Parse(typeof(StrokeStyle), reader.Value);
            if (reader.MoveToAttribute("StrokeStylePattern")) StrokeStylePattern = reader.Value;
            if (reader.MoveToAttribute("FillColorHex")) FillColorHex = reader.Value;
            if (reader.MoveToAttribute("StrokeColorHex")) StrokeColorHex = reader.Value;
            // This returns the reader from the last attribute to the element, so the next reader
            // of attributes or the caller starts from the element.
            reader.MoveToElement();
        }

        /// <summary>
        /// Fields are assigned directly, bypassing the setters, so the target raises no
        /// PropertyChanged events and no clamping is applied.
        /// </summary>
        protected void CopyShapeTo(ShapeItem i)
        {
            CopyBaseTo(i);
            i._width = _width; i._height = _height; i._fillColor = _fillColor; i._strokeColor = _strokeColor;
            i._strokeThickness = _strokeThickness; i._strokeStyle = _strokeStyle; i._strokeStylePattern = _strokeStylePattern;
            i._fillColorHex = _fillColorHex; i._strokeColorHex = _strokeColorHex;
        }

        /// <summary>
        /// Each length is converted from the current UnitType before the base call runs, then
        /// rounded to the requested digits.
        /// </summary>
        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            Width = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Width, unit, Dpi), numOfFractionalDigits);
            Height = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Height, unit, Dpi), numOfFractionalDigits);
            StrokeThickness = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, StrokeThickness, unit, Dpi), numOfFractionalDigits);
            base.ConvertToUnit(unit, numOfFractionalDigits);
        }

        internal override void WriteToXml(XmlWriter writer)
        {
            // The element name comes from the subclass, and the subclass attributes are written
            // after the shared ones.
            writer.WriteStartElement(XmlElementName());
            WriteBaseItemAttributesToXml(writer);
            WriteExtraAttributesToXml(writer);
            writer.WriteEndElement();
        }

        internal override void ReadFromXml(XmlReader reader)
        {
            // Reading fails fast when the reader sits on another item's element.
            if (reader.Name != XmlElementName())
                throw new Exception(ThermalLabel.I18N.GetResourceString("XmlInvalidData") + ":\n" + reader.Name + " - " + XmlElementName());
            ReadBaseItemAttributesFromXml(reader);
            ReadExtraAttributesFromXml(reader);
            reader.MoveToElement();
        }

        internal virtual void WriteExtraAttributesToXml(XmlWriter writer) { }

        internal virtual void ReadExtraAttributesFromXml(XmlReader reader) { }

        public override void UpdateFrom(Item item)
        {
            // The types must match exactly, so an EllipseShapeItem cannot update a CircleShapeItem
            // and a CircleShapeItem cannot update an EllipseShapeItem.
            if (item == null || item.GetType() != GetType())
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("SameItemTypeAssigmentError") + XmlElementName());
            ((ShapeItem)item.Clone()).CopyShapeTo(this);
            // The shared fields come from a clone of the source, while the subclass fields are
            // read directly from the source item.
            CopyExtraFrom(item);
        }

        internal virtual void CopyExtraFrom(Item item) { }

        /// <summary>
        /// These three languages always take the generic graphic path; only GetCommandBytes
        /// overrides use the box shortcut.
        /// </summary>
        internal override byte[] GetZplCommands() { return ItemCommands.GraphicZpl(this); }

        internal override byte[] GetEplCommands() { return ItemCommands.GraphicEpl(this); }

        internal override byte[] FingerPrintCommandBytes() { return ItemCommands.GraphicFingerprint(this); }

        /// <summary>A solid, unrotated black box drawn with the printer's own box command, else the rendered graphic.</summary>
        protected byte[] BoxOrGraphic(ProgrammingLanguage pl, bool isBox)
        {
            // Every value is converted to printer dots, and the thickness is at least 1 dot.
            int x = ItemCommands.Dots(this, X), y = ItemCommands.Dots(this, Y), w = ItemCommands.Dots(this, Width), h = ItemCommands.Dots(this, Height), t = Math.Max(1, ItemCommands.Dots(this, StrokeThickness));
            // The native box needs a solid black stroke with no hex colour override; any other
            // stroke falls through to the graphic.
            if (isBox && StrokeStyle == StrokeStyle.Solid && StrokeColor == Color.Black && string.IsNullOrEmpty(StrokeColorHex))
            {
                if (pl == ProgrammingLanguage.ZPL) return System.Text.Encoding.ASCII.GetBytes("^FO" + x + "," + y + "^GB" + Math.Max(w, t) + "," + Math.Max(h, t) + "," + t + ",B,0^FS\n");
                // A thin shape becomes an LO filled bar, while a real rectangle becomes an X box
                // with corner coordinates. Examples: 200x4 with t=4 gives LO x,y,200,4; 100x50 at
                // 10,20 with t=2 gives X10,20,2,110,70.
                if (pl == ProgrammingLanguage.EPL) return System.Text.Encoding.ASCII.GetBytes((w <= t || h <= t ? "LO" + x + "," + y + "," + Math.Max(w, t) + "," + Math.Max(h, t) : "X" + x + "," + y + "," + t + "," + (x + w) + "," + (y + h)) + "\n");
            }
            // Languages other than ZPL and EPL, and shapes that do not qualify, fall back to the
            // base item's command bytes.
            return base.GetCommandBytes(pl);
        }
    }

    /// <summary>Shapes with an inside (rectangle, ellipse, table).</summary>
    public abstract class ClosedShapeItem : ShapeItem
    {
        /// <summary>
        /// A white fill with no hex override counts as no fill, except when rendering to an image.
        /// </summary>
        internal bool IsTransparent { get { return FillColor == Color.White && string.IsNullOrEmpty(FillColorHex) && !RenderingToImage; } }
        internal bool IsAntialiasing { get { return ImageAntiAlias; } }
    }

    public class LineShapeItem : ShapeItem
    {
        private LineOrientation _orientation = LineOrientation.Horizontal;

        public LineShapeItem() { }

        public LineShapeItem(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }

        [Category("Appearance")] public LineOrientation Orientation { get { return _orientation; } set { if (_orientation != value) { _orientation = value; OnPropertyChanged(this, "Orientation"); } } }

        internal override void WriteExtraAttributesToXml(XmlWriter writer) { if (Orientation != LineOrientation.Horizontal) writer.WriteAttributeString("Orientation", Orientation.ToString()); }

        internal override void ReadExtraAttributesFromXml(XmlReader reader) { if (reader.MoveToAttribute("Orientation")) Orientation = (LineOrientation)Enum.Parse(typeof(LineOrientation), reader.Value); }

        /// <summary>
        /// Only the orientation is subclass state; UpdateFrom has already copied the shared fields.
        /// </summary>
        internal override void CopyExtraFrom(Item item) { _orientation = ((LineShapeItem)item).Orientation; }

        /// <summary>
        /// Horizontal and vertical lines can use the printer's box command; any other orientation
        /// is drawn as a graphic.
        /// </summary>
        internal override byte[] GetCommandBytes(ProgrammingLanguage pl) { return BoxOrGraphic(pl, Orientation == LineOrientation.Horizontal || Orientation == LineOrientation.Vertical); }

        public override Item Clone() { var i = new LineShapeItem(); CopyShapeTo(i); i._orientation = _orientation; return i; }

        internal override SKBitmap RenderBitmap() { return Visible ? LineShapeRenderer.RenderLineShape(this, null) : null; }

        internal override void DrawTo(SKCanvas canvas) { if (canvas != null && Visible) LineShapeRenderer.RenderLineShape(this, canvas); }
    }

    public class RectangleShapeItem : ClosedShapeItem
    {
        private RectangleCornerRadius _cornerRadius = new RectangleCornerRadius(0d);
        private int _rotationAngle;

        public RectangleShapeItem() { }

        public RectangleShapeItem(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }

        /// <summary>
        /// The setter stores a new instance built from the given radii, so later changes to the
        /// caller's object do not reach this item. It raises the event even when the value is
        /// unchanged.
        /// </summary>
        [Category("Appearance")] public RectangleCornerRadius CornerRadius { get { return _cornerRadius; } set { _cornerRadius = new RectangleCornerRadius(value.TopLeft, value.TopRight, value.BottomRight, value.BottomLeft); OnPropertyChanged(this, "CornerRadius"); } }

        /// <summary>
        /// The angle is normalised before the change test, so values that normalise to the current
        /// angle raise no event.
        /// </summary>
        [Category("Appearance"), Expressionable] public override int RotationAngle { get { return _rotationAngle; } set { int v = (int)UnitConversion.NormalizeAngle(value); if (_rotationAngle != v) { _rotationAngle = v; OnPropertyChanged(this, "RotationAngle"); } } }

        internal override void WriteExtraAttributesToXml(XmlWriter writer)
        {
            if (RotationAngle != 0) writer.WriteAttributeString("RotationAngle", RotationAngle.ToString(CultureInfo.InvariantCulture));
            if (!CornerRadius.IsEmpty()) writer.WriteAttributeString("CornerRadius", CornerRadius.GetAsString());
        }

        internal override void ReadExtraAttributesFromXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("RotationAngle")) RotationAngle = int.Parse(reader.Value, CultureInfo.InvariantCulture);
            // Assign updates the existing radius in place, bypassing the setter, so reading XML
            // raises no CornerRadius event.
            if (reader.MoveToAttribute("CornerRadius")) _cornerRadius.Assign(reader.Value);
        }

        internal override void CopyExtraFrom(Item item) { var r = (RectangleShapeItem)item; CornerRadius = r.CornerRadius; _rotationAngle = r.RotationAngle; }

        /// <summary>
        /// Only a rectangle that is a multiple of 90 degrees, has square corners and a white fill,
        /// and is neither cached nor forced to print as a graphic can use the native box.
        /// </summary>
        internal override byte[] GetCommandBytes(ProgrammingLanguage pl) { return BoxOrGraphic(pl, RotationAngle % 90 == 0 && CornerRadius.IsZero() && FillColor == Color.White && !UseCache && !PrintAsGraphic); }

        /// <summary>Shade (percent) of a filled box in the Fingerprint/Direct Protocol commands of the trial marks.</summary>
        internal int gxe { get; set; }

        // the box in each language, as the trial-mark builder (SymbolShapeBuilder) asks for it
        internal byte[] __n89dbb15f25b52e890a07ca7c() { return GetCommandBytes(ProgrammingLanguage.ZPL); }
        /// <summary>
        /// Like the ZPL method above it, this goes through GetCommandBytes, so it yields the native
        /// box only when the rectangle qualifies and the rendered graphic otherwise.
        /// </summary>
        internal byte[] __n63d64784361006e1cc48837b() { return GetCommandBytes(ProgrammingLanguage.EPL); }
        /// <summary>
        /// This method and the next return the same Fingerprint bytes from BoxFingerprint.
        /// </summary>
        internal byte[] __n3df45c27c3a9d8dd3ed0aced() { return BoxFingerprint(); }
        internal byte[] __n41b27b1bacb3a6fe4872d6fe() { return BoxFingerprint(); }

        /// <summary>
        /// Emits a PP position and then PX with height before width and a thickness of at least 1
        /// dot. gxe is appended as a fourth value only when it is above 0.
        /// </summary>
        private byte[] BoxFingerprint()
        {
            return System.Text.Encoding.ASCII.GetBytes("PP" + ItemCommands.Dots(this, X) + "," + ItemCommands.Dots(this, Y) + "\nPX" + ItemCommands.Dots(this, Height) + "," + ItemCommands.Dots(this, Width) + "," + Math.Max(1, ItemCommands.Dots(this, StrokeThickness)) + (gxe > 0 ? "," + gxe : "") + "\n");
        }

        /// <summary>
        /// The rectangle fields are copied through CopyExtraFrom, so the clone's CornerRadius is a
        /// separate instance.
        /// </summary>
        public override Item Clone() { var i = new RectangleShapeItem(); CopyShapeTo(i); i.CopyExtraFrom(this); return i; }

        internal override SKBitmap RenderBitmap() { return Visible ? RectangleRenderer.RenderRectangle(this, null) : null; }

        internal override void DrawTo(SKCanvas canvas) { if (canvas != null && Visible) RectangleRenderer.RenderRectangle(this, canvas); }
    }

    /// <summary>An ellipse whose width and height are kept equal.</summary>
    public class CircleShapeItem : EllipseShapeItem
    {
        public CircleShapeItem() { }

        /// <summary>
        /// Only this constructor sets width and height to the same diameter; the inherited setters
        /// can still change them independently.
        /// </summary>
        public CircleShapeItem(double x, double y, double diameter) : base(x, y, diameter, diameter) { }

        /// <summary>
        /// Overriding Clone keeps the runtime type CircleShapeItem, which UpdateFrom's exact type
        /// check between items depends on.
        /// </summary>
        public override Item Clone() { var i = new CircleShapeItem(); CopyShapeTo(i); i.CopyExtraFrom(this); return i; }
    }

    public class EllipseShapeItem : ClosedShapeItem
    {
        private int _rotationAngle;

        public EllipseShapeItem() { }

        public EllipseShapeItem(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }

        [Category("Appearance"), Expressionable] public override int RotationAngle { get { return _rotationAngle; } set { int v = (int)UnitConversion.NormalizeAngle(value); if (_rotationAngle != v) { _rotationAngle = v; OnPropertyChanged(this, "RotationAngle"); } } }

        /// <summary>
        /// Exact double equality, so sizes that differ only by rounding do not count as a circle.
        /// </summary>
        internal bool IsCircle { get { return Width == Height; } }

        internal override void WriteExtraAttributesToXml(XmlWriter writer) { if (RotationAngle != 0) writer.WriteAttributeString("RotationAngle", RotationAngle.ToString(CultureInfo.InvariantCulture)); }

        internal override void ReadExtraAttributesFromXml(XmlReader reader) { if (reader.MoveToAttribute("RotationAngle")) RotationAngle = int.Parse(reader.Value, CultureInfo.InvariantCulture); }

        internal override void CopyExtraFrom(Item item) { _rotationAngle = ((EllipseShapeItem)item).RotationAngle; }

        /// <summary>
        /// The rotation is copied into the private field, so the clone raises no RotationAngle
        /// event.
        /// </summary>
        public override Item Clone() { var i = new EllipseShapeItem(); CopyShapeTo(i); i._rotationAngle = _rotationAngle; return i; }

        /// <summary>
        /// RenderBitmap passes no canvas and returns the renderer's bitmap, or null when hidden;
        /// DrawTo renders onto the given canvas and discards the return value.
        /// </summary>
        internal override SKBitmap RenderBitmap() { return Visible ? EllipseRenderer.RenderEllipse(this, null) : null; }

        internal override void DrawTo(SKCanvas canvas) { if (canvas != null && Visible) EllipseRenderer.RenderEllipse(this, canvas); }
    }
}
