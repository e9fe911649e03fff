/*
 * Base of every label item: shared placement, data binding, printer-cache and editing settings
 * live in protected fields behind properties that raise PropertyChanged only on a real change.
 * Subclasses fill in XML writing and reading, Clone and UpdateFrom. They reuse the default drawing
 * and command paths or override them. DrawTo places the item's RenderBitmap at X and Y converted
 * to pixels. GetCommandBytes picks a per-language builder, and the builders here emit only the
 * position for subclasses to extend. Shared attributes go to XML only when they differ from their
 * defaults and are read back leaving absent ones alone. CopyBaseTo lets Clone copy fields directly
 * without raising events.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Base class of every label item. Written from the members its subclasses and callers use.
    /// Each render/command virtual exists once; the subclasses override these names.
    /// </summary>
    public abstract class Item : INotifyPropertyChanged
    {
        /// <summary>
        /// The fields are protected so subclasses and CopyBaseTo can assign them without raising
        /// PropertyChanged.
        /// </summary>
        protected string _name = "";
        protected double _x;
        protected double _y;
        protected UnitType _unitType = UnitType.Inch;
        /// <summary>
        /// 96 must match the check in WriteBaseItemAttributesToXml, which omits Dpi when it is 96.
        /// Changing one without the other would make saved items read back with a different Dpi.
        /// </summary>
        protected double _dpi = 96;
        protected string _dataField = "";
        protected string _dataFieldFormatString = "";
        protected bool _useCache;
        protected string _cacheItemId = "";
        protected bool _printAsGraphic;
        protected string _comments = "";
        protected string _tag = "";
        protected string _expression = "";
        protected bool _locked;
        /// <summary>
        /// Editable, Visible and Resizable start true and are written to XML only when false;
        /// ReadOnly and Locked start false and are written only when true.
        /// </summary>
        protected bool _editable = true;
        protected bool _visible = true;
        protected string _groupName = "";
        protected bool _resizable = true;
        protected bool _readonly;

        /// <summary>Anti-alias flag the image renderer sets on every item before drawing (LabelRenderer).</summary>
        internal bool ImageAntiAlias;
        /// <summary>Set by the image renderer: the item is drawn for an image export, not for a printer.</summary>
        internal bool RenderingToImage;

        /// <summary>Size used for an item whose width/height is 0 when its placement is computed.</summary>
        protected const double DefaultWidth = 1;
        protected const double DefaultHeight = 1;
        /// <summary>Prefix of the names of graphics stored in the printer's memory for cached items.</summary>
        internal const string CachedGraphicIdPrefix = "TLI";

        /// <summary>Rotation of the whole label on the printer (set by the print job from its orientation).</summary>
        internal RotationType Rotation { get; set; }
        /// <summary>Label size in the item's unit, used to place items when the label is rotated.</summary>
        internal double LabelWidth { get; set; }
        internal double LabelHeight { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged is read once through the null-conditional, so firing with no subscribers
        /// does nothing.
        /// </summary>
        protected void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each setter compares first, so assigning the current value raises no event. The event
        /// carries the property's own name as a string, which must match if a property is renamed.
        /// </summary>
        [Category("Misc")] public string Name { get { return _name; } set { if (_name != value) { _name = value; OnPropertyChanged(this, "Name"); } } }
        /// <summary>
        /// X, Y and Visible carry Expressionable, so ExpressionEngine.SetLabelItems publishes them
        /// as Name.X, Name.Y and Name.Visible for named items.
        /// </summary>
        [Category("Layout"), Expressionable] public double X { get { return _x; } set { if (_x != value) { _x = value; OnPropertyChanged(this, "X"); } } }
        [Category("Layout"), Expressionable] public double Y { get { return _y; } set { if (_y != value) { _y = value; OnPropertyChanged(this, "Y"); } } }
        [Browsable(false)] public UnitType UnitType { get { return _unitType; } set { if (_unitType != value) { _unitType = value; OnPropertyChanged(this, "UnitType"); } } }
        /// <summary>
        /// Dpi is the resolution ConvertToUnit passes to UnitConversion.
        /// </summary>
        [Browsable(false)] public double Dpi { get { return _dpi; } set { if (_dpi != value) { _dpi = value; OnPropertyChanged(this, "Dpi"); } } }
        [Category("Data")] public string DataField { get { return _dataField; } set { if (_dataField != value) { _dataField = value; OnPropertyChanged(this, "DataField"); } } }
        [Category("Data")] public string DataFieldFormatString { get { return _dataFieldFormatString; } set { if (_dataFieldFormatString != value) { _dataFieldFormatString = value; OnPropertyChanged(this, "DataFieldFormatString"); } } }
        [Category("Misc")] public bool UseCache { get { return _useCache; } set { if (_useCache != value) { _useCache = value; OnPropertyChanged(this, "UseCache"); } } }
        [Category("Misc")] public string CacheItemId { get { return _cacheItemId; } set { if (_cacheItemId != value) { _cacheItemId = value; OnPropertyChanged(this, "CacheItemId"); } } }
        [Category("Misc")] public bool PrintAsGraphic { get { return _printAsGraphic; } set { if (_printAsGraphic != value) { _printAsGraphic = value; OnPropertyChanged(this, "PrintAsGraphic"); } } }
        [Category("Misc")] public string Comments { get { return _comments; } set { if (_comments != value) { _comments = value; OnPropertyChanged(this, "Comments"); } } }
        [Category("Misc")] public string Tag { get { return _tag; } set { if (_tag != value) { _tag = value; OnPropertyChanged(this, "Tag"); } } }
        [Category("Data")] public string Expression { get { return _expression; } set { if (_expression != value) { _expression = value; OnPropertyChanged(this, "Expression"); } } }
        [Category("Behavior")] public bool Locked { get { return _locked; } set { if (_locked != value) { _locked = value; OnPropertyChanged(this, "Locked"); } } }
        [Category("Behavior")] public bool Editable { get { return _editable; } set { if (_editable != value) { _editable = value; OnPropertyChanged(this, "Editable"); } } }
        [Category("Appearance"), Expressionable] public bool Visible { get { return _visible; } set { if (_visible != value) { _visible = value; OnPropertyChanged(this, "Visible"); } } }
        [Category("Behavior")] public string GroupName { get { return _groupName; } set { if (_groupName != value) { _groupName = value; OnPropertyChanged(this, "GroupName"); } } }
        [Category("Behavior")] public bool Resizable { get { return _resizable; } set { if (_resizable != value) { _resizable = value; OnPropertyChanged(this, "Resizable"); } } }
        [Category("Behavior")] public bool ReadOnly { get { return _readonly; } set { if (_readonly != value) { _readonly = value; OnPropertyChanged(this, "ReadOnly"); } } }

        /// <summary>Set by the editors while designing (placeholder texts are shown).</summary>
        public bool IsDesignTime { get; set; }

        /// <summary>Rotation of the item in degrees (items that cannot rotate keep 0).</summary>
        [Category("Appearance")] public virtual int RotationAngle { get; set; }

        /// <summary>Size (in the item's unit) of the graphic last sent to a printer's cache.</summary>
        [Browsable(false)] public string LastCachedGraphicRenderSize { get; set; } = "";
        /// <summary>
        /// Copied by CopyBaseTo along with LastCachedGraphicRenderSize.
        /// </summary>
        [Browsable(false)] public double LastCachedGraphicRenderDpi { get; set; }

        /// <summary>
        /// The runtime class name, for example MultipleSelectionItem; UpdateFrom's error message
        /// appends it.
        /// </summary>
        internal virtual string XmlElementName() { return GetType().Name; }

        internal abstract void WriteToXml(XmlWriter writer);

        internal abstract void ReadFromXml(XmlReader reader);

        public abstract Item Clone();

        public abstract void UpdateFrom(Item item);

        /// <summary>
        /// Null means the item draws nothing; DrawTo skips it and ItemRenderer.GetImage turns it
        /// into an empty string.
        /// </summary>
        internal virtual SKBitmap RenderBitmap() { return null; }

        internal virtual void DrawTo(SKCanvas canvas)
        {
            // A hidden item or a missing canvas ends drawing before any bitmap is rendered.
            if (canvas == null || !Visible) return;
            // The bitmap is created for this one draw and disposed straight after.
            using (SKBitmap bmp = RenderBitmap())
            {
                // Only the top-left corner is converted from the item's unit to pixels; the bitmap
                // is drawn at its own pixel size.
                if (bmp != null)
                    canvas.DrawBitmap(bmp, (float)UnitConversion.UnitToPixel(X, UnitType), (float)UnitConversion.UnitToPixel(Y, UnitType));
            }
        }

        /// <summary>ZPL field origin of the item (^FOx,y in dots); items add their field after it.</summary>
        internal virtual byte[] GetZplCommands() { return System.Text.Encoding.ASCII.GetBytes("^FO" + ItemCommands.Dots(this, X) + "," + ItemCommands.Dots(this, Y)); }

        /// <summary>EPL origin of the item ("x,y" in dots) that a command letter precedes.</summary>
        internal virtual byte[] GetEplCommands() { return System.Text.Encoding.ASCII.GetBytes(ItemCommands.Dots(this, X) + "," + ItemCommands.Dots(this, Y)); }

        /// <summary>Fingerprint position of the item (PP x,y).</summary>
        internal virtual byte[] FingerPrintCommandBytes() { return System.Text.Encoding.ASCII.GetBytes("PP" + ItemCommands.Dots(this, X) + "," + ItemCommands.Dots(this, Y) + "\n"); }

        /// <summary>The item's whole command in the language (what a label body is made of).</summary>
        internal virtual byte[] GetCommandBytes(ProgrammingLanguage pl)
        {
            if (pl == ProgrammingLanguage.ZPL) return GetZplCommands();
            if (pl == ProgrammingLanguage.EPL) return GetEplCommands();
            // DirectProtocol reuses the Fingerprint position command.
            if (pl == ProgrammingLanguage.Fingerprint || pl == ProgrammingLanguage.DirectProtocol) return FingerPrintCommandBytes();
            // ESCP, EPLOld, CPCL and Perl reach this call; in the base class it returns null.
            return BuiltinRasterCommandBytes();
        }

        internal virtual byte[] BuiltinRasterCommandBytes() { return null; }

        /// <summary>
        /// X and Y are each converted from the current UnitType to the target using Dpi and then
        /// rounded. Each assignment may raise its own PropertyChanged.
        /// </summary>
        public virtual void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            X = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, X, unit, Dpi), numOfFractionalDigits);
            Y = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Y, unit, Dpi), numOfFractionalDigits);
        }

        /// <summary>Writes the attributes every item shares; only values that differ from the defaults.</summary>
        internal virtual void WriteBaseItemAttributesToXml(XmlWriter writer)
        {
            // Invariant culture keeps the decimal point fixed whatever the machine's locale, so
            // 1.5 is saved as "1.5" and parsed back the same way.
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (!string.IsNullOrEmpty(Name)) writer.WriteAttributeString("Name", Name);
            // X, Y and UnitType are always written, even when X and Y are 0.
            writer.WriteAttributeString("X", X.ToString(ci));
            writer.WriteAttributeString("Y", Y.ToString(ci));
            writer.WriteAttributeString("UnitType", UnitType.ToString());
            if (Dpi != 96) writer.WriteAttributeString("Dpi", Dpi.ToString(ci));
            if (!string.IsNullOrEmpty(DataField)) writer.WriteAttributeString("DataField", DataField);
            if (!string.IsNullOrEmpty(DataFieldFormatString)) writer.WriteAttributeString("DataFieldFormatString", DataFieldFormatString);
            // bool.ToString writes "True" or "False", which bool.Parse accepts when reading.
            if (UseCache) writer.WriteAttributeString("UseCache", UseCache.ToString());
            if (!string.IsNullOrEmpty(CacheItemId)) writer.WriteAttributeString("CacheItemId", CacheItemId);
            if (PrintAsGraphic) writer.WriteAttributeString("PrintAsGraphic", PrintAsGraphic.ToString());
            if (!string.IsNullOrEmpty(Comments)) writer.WriteAttributeString("Comments", Comments);
            if (!string.IsNullOrEmpty(Tag)) writer.WriteAttributeString("Tag", Tag);
            if (!string.IsNullOrEmpty(Expression)) writer.WriteAttributeString("Expression", Expression);
            if (Locked) writer.WriteAttributeString("Locked", Locked.ToString());
            if (!Editable) writer.WriteAttributeString("Editable", Editable.ToString());
            if (!Visible) writer.WriteAttributeString("Visible", Visible.ToString());
            if (!string.IsNullOrEmpty(GroupName)) writer.WriteAttributeString("GroupName", GroupName);
            if (!Resizable) writer.WriteAttributeString("Resizable", Resizable.ToString());
            if (ReadOnly) writer.WriteAttributeString("ReadOnly", ReadOnly.ToString());
        }

        /// <summary>Reads the shared attributes; a missing attribute leaves the current value.</summary>
        internal virtual void ReadBaseItemAttributesFromXml(XmlReader reader)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Each setter runs, so reading raises PropertyChanged for each value that changes.
            if (reader.MoveToAttribute("Name")) Name = reader.Value;
            // A malformed number throws FormatException and stops reading the remaining
            // attributes.
            if (reader.MoveToAttribute("X")) X = double.Parse(reader.Value, ci);
            if (reader.MoveToAttribute("Y")) Y = double.Parse(reader.Value, ci);
            // Enum.Parse is case-sensitive here. An unknown name throws ArgumentException, and
            // alias names such as Mil parse to the same value.
            if (reader.MoveToAttribute("UnitType")) UnitType = (UnitType)Enum.Parse(typeof(UnitType), reader.Value);
            if (reader.MoveToAttribute("Dpi")) Dpi = double.Parse(reader.Value, ci);
            if (reader.MoveToAttribute("DataField")) DataField = reader.Value;
            if (reader.MoveToAttribute("DataFieldFormatString")) DataFieldFormatString = reader.Value;
            if (reader.MoveToAttribute("UseCache")) UseCache = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("CacheItemId")) CacheItemId = reader.Value;
            if (reader.MoveToAttribute("PrintAsGraphic")) PrintAsGraphic = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("Comments")) Comments = reader.Value;
            if (reader.MoveToAttribute("Tag")) Tag = reader.Value;
            if (reader.MoveToAttribute("Expression")) Expression = reader.Value;
            if (reader.MoveToAttribute("Locked")) Locked = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("Editable")) Editable = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("Visible")) Visible = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("GroupName")) GroupName = reader.Value;
            if (reader.MoveToAttribute("Resizable")) Resizable = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("ReadOnly")) ReadOnly = bool.Parse(reader.Value);
            // MoveToAttribute leaves the reader on an attribute; this returns it to the element so
            // the subclass can go on reading its content.
            reader.MoveToElement();
        }

        /// <summary>Copies the shared properties onto another item (used by the subclasses' Clone).</summary>
        protected void CopyBaseTo(Item i)
        {
            // Fields are copied directly, so the target raises no PropertyChanged. RotationAngle,
            // Rotation, LabelWidth, LabelHeight, IsDesignTime and the two render flags keep the
            // target's own values.
            i._name = _name; i._x = _x; i._y = _y; i._unitType = _unitType; i._dpi = _dpi;
            i._dataField = _dataField; i._dataFieldFormatString = _dataFieldFormatString; i._useCache = _useCache;
            i._cacheItemId = _cacheItemId; i._printAsGraphic = _printAsGraphic; i._comments = _comments; i._tag = _tag;
            i._expression = _expression; i._locked = _locked; i._editable = _editable; i._visible = _visible;
            i._groupName = _groupName; i._resizable = _resizable; i._readonly = _readonly;
            i.LastCachedGraphicRenderSize = LastCachedGraphicRenderSize; i.LastCachedGraphicRenderDpi = LastCachedGraphicRenderDpi;
        }
    }
}
