/*
 * Defines four label item types (formatted text, images, RFID tag encoding and literal printer
 * commands) and the reflection helper ItemXml that all four use to save to XML, load from XML,
 * Clone and UpdateFrom. ItemXml only handles the properties each concrete class declares itself.
 * Inherited Item members go through Item's own base attribute methods, which Write and Read call
 * first. Write leaves out any value equal to a freshly constructed instance's, so a missing
 * attribute on load means the value was the default. Each item turns into a bitmap or canvas
 * drawing through its renderer or image resolver, and into ZPL, EPL or Fingerprint bytes through
 * ItemCommands or its own string building.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Writes and reads the declared public properties of the simple items (text, image, RFID,
    /// literal) as XML attributes, leaving out values equal to a new instance's. The get-only
    /// settings objects go too: the RFID locks in their own string form, the monochrome settings
    /// by their members.
    /// </summary>
    internal static class ItemXml
    {
        /// <summary>
        /// These types are written as one invariant-culture string and read back with
        /// Convert.ChangeType, or with Enum.Parse for enums. Decimal is listed because it is not a
        /// primitive type.
        /// </summary>
        private static bool IsSimple(Type t) { return t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(double) || t == typeof(decimal); }

        private static IEnumerable<PropertyInfo> Props(Item item)
        {
            // DeclaredOnly keeps only the properties the concrete class declares, including
            // overrides such as RotationAngle. Indexers and get-only or set-only properties are
            // dropped. Internal members such as RuntimeText or the Cached image properties are
            // never saved or copied here.
            return item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);
        }

        private static IEnumerable<PropertyInfo> Settings(Item item)
        {
            // These settings objects are get-only and cannot be replaced, so Write, Read and Copy
            // all work on the instance the item already owns.
            return item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => !p.CanWrite && (p.PropertyType == typeof(MonochromeSettings) || p.PropertyType == typeof(RFIDLockMemoryBank) || p.PropertyType == typeof(RFIDPermaLockMemorySection)));
        }

        /// <summary>The string form of an RFID lock setting; null for the monochrome settings.</summary>
        private static string Serialize(object v)
        {
            if (v is RFIDLockMemoryBank) return ((RFIDLockMemoryBank)v).Serialize();
            if (v is RFIDPermaLockMemorySection) return ((RFIDPermaLockMemorySection)v).Serialize();
            return null;
        }

        private static void Deserialize(object v, string s)
        {
            // This is only reached after Serialize gave a non-null string, so any value that is
            // not a lock memory bank is a perma-lock section here.
            if (v is RFIDLockMemoryBank) ((RFIDLockMemoryBank)v).Deserialize(s);
            else ((RFIDPermaLockMemorySection)v).Deserialize(s);
        }

        internal static void Write(Item item, XmlWriter w)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // A new instance of the same concrete type supplies every property's default, and
            // matching values are not written. Each item class therefore needs a public
            // parameterless constructor.
            Item defaults = (Item)Activator.CreateInstance(item.GetType());
            w.WriteStartElement(item.XmlElementName());
            // Everything written below is an attribute of this same element, so the element never
            // gets child content.
            item.WriteBaseItemAttributesToXml(w);
            foreach (PropertyInfo p in Props(item))
            {
                object v = p.GetValue(item, null), d = p.GetValue(defaults, null);
                // For non-simple types, a frame thickness or font is written only when its
                // serialized form differs from the default's. A corner radius is written whenever
                // it is not zero, and a non-null byte array is always written as base64. A
                // property of any other type matches no branch and is not written.
                if (IsSimple(p.PropertyType))
                {
                    // Example: a TextItem with Width 1 writes no Width attribute, while Width 2.5
                    // writes Width="2.5" in the invariant culture. Enums are written by name.
                    if (Equals(v, d) || v == null) continue;
                    w.WriteAttributeString(p.Name, Convert.ToString(v, ci));
                }
                else if (v is FrameThickness && ((FrameThickness)v).ToSerializedString() != ((FrameThickness)d).ToSerializedString())
                    w.WriteAttributeString(p.Name, ((FrameThickness)v).ToSerializedString());
                else if (v is RectangleCornerRadius && !((RectangleCornerRadius)v).IsZero())
                    w.WriteAttributeString(p.Name, ((RectangleCornerRadius)v).ToSerializedString());
                else if (v is Font && ((Font)v).ToCssString() != ((Font)d).ToCssString())
                    w.WriteAttributeString(p.Name, ((Font)v).ToCssString());
                else if (v is byte[])
                    w.WriteAttributeString(p.Name, Convert.ToBase64String((byte[])v));
            }
            foreach (PropertyInfo p in Settings(item))
            {
                object v = p.GetValue(item, null), d = p.GetValue(defaults, null);
                string s = Serialize(v);
                // A null string means monochrome settings. Their public members are written one by
                // one under their bare names, with no prefix, so they share the element's
                // attribute names with the item's own properties.
                if (s != null)
                {
                    if (s != Serialize(d)) w.WriteAttributeString(p.Name, s);
                }
                else foreach (PropertyInfo m in p.PropertyType.GetProperties())
                {
                    object mv = m.GetValue(v, null);
                    if (!Equals(mv, m.GetValue(d, null))) w.WriteAttributeString(m.Name, Convert.ToString(mv, ci));
                }
            }
            w.WriteEndElement();
        }

        internal static void Read(Item item, XmlReader r)
        {
            // The reader must sit on this item's element. Any other element name throws, and both
            // names go into the message.
            if (r.Name != item.XmlElementName())
                throw new Exception(ThermalLabel.I18N.GetResourceString("XmlInvalidData") + ":\n" + r.Name + " - " + item.XmlElementName());
            CultureInfo ci = CultureInfo.InvariantCulture;
            item.ReadBaseItemAttributesFromXml(r);
            foreach (PropertyInfo p in Props(item))
            {
                // An absent attribute leaves the property as it is, so an item that is read into
                // again keeps its earlier values for attributes the XML omits.
                if (!r.MoveToAttribute(p.Name)) continue;
                string s = r.Value;
                Type t = p.PropertyType;
                // Enums are tested before IsSimple because Convert.ChangeType cannot turn a string
                // into an enum. Enum.Parse is case-sensitive here and throws on an unknown name.
                // FrameThickness, RectangleCornerRadius and Font values are imported into the
                // instances the item already holds, not replaced.
                if (t.IsEnum) p.SetValue(item, Enum.Parse(t, s), null);
                else if (IsSimple(t)) p.SetValue(item, Convert.ChangeType(s, t, ci), null);
                else if (t == typeof(FrameThickness)) ((FrameThickness)p.GetValue(item, null)).ImportFromString(s);
                else if (t == typeof(RectangleCornerRadius)) ((RectangleCornerRadius)p.GetValue(item, null)).Assign(s);
                else if (t == typeof(Font)) ((Font)p.GetValue(item, null)).ImportFromString(s);
                else if (t == typeof(byte[])) p.SetValue(item, Convert.FromBase64String(s), null);
            }
            // RFID lock settings are restored from a single attribute each. Monochrome members are
            // read from the attributes that match their names.
            foreach (PropertyInfo p in Settings(item))
            {
                object v = p.GetValue(item, null);
                if (Serialize(v) != null)
                {
                    if (r.MoveToAttribute(p.Name)) Deserialize(v, r.Value);
                }
                else foreach (PropertyInfo m in p.PropertyType.GetProperties())
                {
                    if (r.MoveToAttribute(m.Name))
                        m.SetValue(v, m.PropertyType.IsEnum ? Enum.Parse(m.PropertyType, r.Value) : Convert.ChangeType(r.Value, m.PropertyType, ci), null);
                }
            }
            // Moves the reader from its last attribute back to the element node, so the caller
            // continues from the element itself.
            r.MoveToElement();
        }

        /// <summary>Copies the shared and declared properties (deep for the reference types).</summary>
        internal static void Copy(Item from, Item to)
        {
            // Copying between different concrete types throws, so UpdateFrom with another kind of
            // item fails before anything changes.
            if (from.GetType() != to.GetType())
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("SameItemTypeAssigmentError") + to.XmlElementName());
            // The writable public properties of Item are assigned as they are, with no deep copy.
            foreach (PropertyInfo p in typeof(Item).GetProperties().Where(p => p.CanWrite))
                p.SetValue(to, p.GetValue(from, null), null);
            foreach (PropertyInfo p in Props(from))
            {
                // Mutable values get new instances so that later edits to one item do not reach
                // the other. Strings, numbers and enums are assigned directly, and a null byte
                // array matches no branch and stays null.
                object v = p.GetValue(from, null);
                if (v is FrameThickness) v = new FrameThickness(((FrameThickness)v).Left, ((FrameThickness)v).Top, ((FrameThickness)v).Right, ((FrameThickness)v).Bottom);
                else if (v is RectangleCornerRadius) { var c = (RectangleCornerRadius)v; v = new RectangleCornerRadius(c.TopLeft, c.TopRight, c.BottomRight, c.BottomLeft); }
                else if (v is Font) v = ((Font)v).Clone();
                else if (v is byte[]) v = ((byte[])v).Clone();
                p.SetValue(to, v, null);
            }
            foreach (PropertyInfo p in Settings(from))
            {
                // t is the target's own settings object. RFID locks are copied through their
                // string form, and monochrome settings member by member.
                object v = p.GetValue(from, null), t = p.GetValue(to, null);
                string s = Serialize(v);
                if (s != null) Deserialize(t, s);
                else foreach (PropertyInfo m in p.PropertyType.GetProperties()) m.SetValue(t, m.GetValue(v, null), null);
            }
        }
    }

    /// <summary>A text item: plain, RTF or HTML-like text with font, alignment, sizing and masks.</summary>
    public class TextItem : Item
    {
        /// <summary>
        /// Backing store of Text. The setter keeps it from ever being null.
        /// </summary>
        internal string __text = "";
        /// <summary>Runtime text an expression gives the item in place of Text (empty when unused).</summary>
        internal string RuntimeText = "";

        public TextItem() { }

        public TextItem(double x, double y, double width, double height, string text)
        {
            X = x; Y = y; Width = width; Height = height; Text = text;
        }

        /// <summary>
        /// Assigning an equal string raises no PropertyChanged, and null is stored as the empty
        /// string.
        /// </summary>
        [Category("Data"), Expressionable] public string Text { get { return __text; } set { if (__text != value) { __text = value ?? ""; OnPropertyChanged(this, "Text"); } } }
        /// <summary>
        /// These initial values are what Write compares against. Changing them changes which
        /// attributes saved XML contains and what an absent attribute means on load.
        /// </summary>
        [Category("Layout"), Expressionable] public double Width { get; set; } = 1;
        [Category("Layout"), Expressionable] public double Height { get; set; } = 0.5;
        [Category("Appearance")] public Font Font { get; set; } = new Font();
        [Category("Appearance")] public Color ForeColor { get; set; } = Color.Black;
        [Category("Appearance")] public Color BackColor { get; set; } = Color.White;
        [Category("Appearance")] public string ForeColorHex { get; set; } = "";
        [Category("Appearance")] public string BackColorHex { get; set; } = "";
        [Category("Appearance")] public Color BorderColor { get; set; } = Color.Black;
        [Category("Appearance")] public string BorderColorHex { get; set; } = "";
        [Category("Appearance")] public FrameThickness BorderThickness { get; set; } = new FrameThickness();
        [Category("Appearance")] public RectangleCornerRadius CornerRadius { get; set; } = new RectangleCornerRadius();
        [Category("Appearance")] public FrameThickness TextPadding { get; set; } = new FrameThickness();
        [Category("Appearance")] public string StrokeColorHex { get; set; } = "";
        [Category("Appearance")] public double StrokeThickness { get; set; }
        [Category("Appearance"), Expressionable] public override int RotationAngle { get; set; }
        [Category("Appearance")] public TextAlignment TextAlignment { get; set; } = TextAlignment.Left;
        [Category("Appearance")] public TextVerticalAlignment TextVerticalAlignment { get; set; } = TextVerticalAlignment.Top;
        [Category("Appearance")] public TextSizing Sizing { get; set; } = TextSizing.None;
        [Category("Appearance")] public double CharSpacing { get; set; }
        [Category("Appearance")] public double LineSpacing { get; set; }
        [Category("Appearance")] public double ScaleX { get; set; } = 100;
        [Category("Appearance")] public double ScaleY { get; set; } = 100;
        [Category("Appearance")] public double MinFontSize { get; set; }
        [Category("Appearance")] public bool Multiline { get; set; }
        [Category("Appearance")] public bool RightToLeft { get; set; }
        [Category("Appearance")] public bool Antialiasing { get; set; } = true;
        [Category("Appearance")] public bool TransparentBackground { get; set; } = true;
        [Category("Appearance")] public bool UseSlashedZero { get; set; }
        [Category("Appearance")] public string SlashedZeroChar { get; set; } = "";
        [Category("Behavior")] public bool HideIfEmpty { get; set; }
        [Category("Behavior")] public int MaxLength { get; set; }
        [Category("Behavior")] public string ValidationRegEx { get; set; } = "";
        [Category("Behavior")] public string ValidationErrorMessage { get; set; } = "";
        [Category("Data")] public string Mask { get; set; } = "";
        [Category("Data")] public string MaskIncrement { get; set; } = "";
        [Category("Data")] public int CounterStep { get; set; }
        [Category("Data")] public bool CounterUseLeadingZeros { get; set; }
        [Category("Data")] public string CultureName { get; set; } = "";

        /// <summary>The text that is drawn: the expression's value when set, else Text.</summary>
        internal string ResolvedText { get { return string.IsNullOrEmpty(RuntimeText) ? __text : RuntimeText; } }

        [Category("Behavior")] public string InputMaskPattern { get; set; } = "";
        [Category("Behavior")] public char InputMaskPromptChar { get; set; } = '_';

        /// <summary>
        /// Width and height the text needs (in the item's unit) when wrapped at maxWidth (0 = no
        /// wrapping); with applyToItem the item takes that size.
        /// </summary>
        public Tuple<double, double> GetAutoSize(double maxWidth, bool applyToItem)
        {
            int lines;
            // lines receives the wrapped line count, which this method does not pass on.
            Tuple<double, double> size = TextItemRenderer.MeasureTextItem(this, maxWidth, out lines);
            // Item1 is the width and Item2 the height.
            if (applyToItem) { Width = size.Item1; Height = size.Item2; }
            return size;
        }

        /// <summary>True when the item is not drawn: it hides when empty and has no text.</summary>
        internal bool IsHiddenAsEmpty() { return HideIfEmpty && string.IsNullOrEmpty(ResolvedText); }

        internal override void WriteToXml(XmlWriter writer) { ItemXml.Write(this, writer); }

        internal override void ReadFromXml(XmlReader reader) { ItemXml.Read(this, reader); }

        /// <summary>
        /// RuntimeText is a field, not a property, so Copy misses it and Clone copies it
        /// separately. UpdateFrom leaves this item's RuntimeText as it was.
        /// </summary>
        public override Item Clone() { var t = new TextItem(); ItemXml.Copy(this, t); t.RuntimeText = RuntimeText; return t; }

        public override void UpdateFrom(Item item) { ItemXml.Copy(item, this); }

        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            // c converts a length from the item's current UnitType at its Dpi, then rounds it.
            // Because c reads UnitType on every call, all lengths here are converted before
            // base.ConvertToUnit runs.
            Func<double, double> c = v => MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, v, unit, Dpi), numOfFractionalDigits);
            Width = c(Width); Height = c(Height); StrokeThickness = c(StrokeThickness); CharSpacing = c(CharSpacing); LineSpacing = c(LineSpacing);
            // Thickness, padding and corner radius are replaced with new converted instances
            // instead of being changed in place.
            BorderThickness = new FrameThickness(c(BorderThickness.Left), c(BorderThickness.Top), c(BorderThickness.Right), c(BorderThickness.Bottom));
            TextPadding = new FrameThickness(c(TextPadding.Left), c(TextPadding.Top), c(TextPadding.Right), c(TextPadding.Bottom));
            CornerRadius = new RectangleCornerRadius(c(CornerRadius.TopLeft), c(CornerRadius.TopRight), c(CornerRadius.BottomRight), c(CornerRadius.BottomLeft));
            base.ConvertToUnit(unit, numOfFractionalDigits);
        }

        /// <summary>
        /// A hidden item yields no bitmap. Passing a null canvas asks the renderer for a bitmap,
        /// while DrawTo hands it a real canvas.
        /// </summary>
        internal override SKBitmap RenderBitmap() { return Visible ? TextItemRenderer.RenderTextItem(this, null) : null; }

        internal override void DrawTo(SKCanvas canvas) { if (canvas != null && Visible) TextItemRenderer.RenderTextItem(this, canvas); }

        /// <summary>
        /// A native printer font uses the printer's text command. Any other font is rasterized and
        /// sent as a graphic, and the Fingerprint output below always takes the graphic path.
        /// </summary>
        internal override byte[] GetZplCommands() { return Font.IsNativePrinterFont ? ItemCommands.TextZpl(this) : ItemCommands.GraphicZpl(this); }

        internal override byte[] GetEplCommands() { return Font.IsNativePrinterFont ? ItemCommands.TextEpl(this) : ItemCommands.GraphicEpl(this); }

        internal override byte[] FingerPrintCommandBytes() { return ItemCommands.GraphicFingerprint(this); }
    }

    /// <summary>An image from a file, base64 text or bytes, resized to the item's size.</summary>
    public class ImageItem : Item
    {
        /// <summary>
        /// SourceBinary and RuntimeImageBytes share __imgByteArray. Only the public SourceBinary
        /// setter raises PropertyChanged.
        /// </summary>
        internal string __imgPath = "";
        internal string __imgBase64Str = "";
        internal byte[] __imgByteArray;

        public ImageItem() { }

        public ImageItem(double x, double y) { X = x; Y = y; }

        /// <summary>
        /// Setting null stores the empty string, and every assignment raises PropertyChanged even
        /// when the value is unchanged.
        /// </summary>
        [Category("Data")] public string SourceFile { get { return __imgPath; } set { __imgPath = value ?? ""; OnPropertyChanged(this, "SourceFile"); } }
        [Category("Data")] public string SourceBase64 { get { return __imgBase64Str; } set { __imgBase64Str = value ?? ""; OnPropertyChanged(this, "SourceBase64"); } }
        [Category("Data")] public byte[] SourceBinary { get { return __imgByteArray; } set { __imgByteArray = value; OnPropertyChanged(this, "SourceBinary"); } }
        [Category("Data")] public double SourceDpi { get; set; } = 96;
        [Category("Layout"), Expressionable] public double Width { get; set; }
        [Category("Layout"), Expressionable] public double Height { get; set; }
        [Category("Appearance")] public LockAspectRatio LockAspectRatio { get; set; } = LockAspectRatio.None;
        [Category("Appearance"), Expressionable] public override int RotationAngle { get; set; }
        [Category("Appearance")] public Flip Flip { get; set; } = Flip.None;
        /// <summary>
        /// This is get-only, so ItemXml saves and loads it member by member through the settings
        /// pass.
        /// </summary>
        [Category("Appearance")] public MonochromeSettings MonochromeSettings { get; } = new MonochromeSettings();
        [Category("Appearance")] public bool IsGrayscaleOrBlackWhite { get; set; }
        [Category("Behavior")] public bool ConvertToMonochrome { get; set; } = true;
        [Category("Behavior")] public bool HideIfNotFound { get; set; }
        [Category("Misc")] public string NameAtPrinterStorage { get; set; } = "";
        [Category("Misc")] public string ImageSourceType { get; set; } = "";

        /// <summary>Printer-cache copies of the image (file path / base64 text) the cache manager fills.</summary>
        internal string CachedSourceFile { get; set; } = "";
        /// <summary>
        /// Like CachedSourceFile, these are internal, so the cached copies are neither written to
        /// XML nor carried over by Clone or UpdateFrom.
        /// </summary>
        internal string CachedSourceBase64 { get; set; } = "";
        internal byte[] CachedSourceBinary { get; set; }
        /// <summary>Runtime image bytes from a data row (the SourceBinary field).</summary>
        internal byte[] RuntimeImageBytes { get { return __imgByteArray; } set { __imgByteArray = value; } }

        internal override void WriteToXml(XmlWriter writer) { ItemXml.Write(this, writer); }

        internal override void ReadFromXml(XmlReader reader) { ItemXml.Read(this, reader); }

        public override Item Clone() { var t = new ImageItem(); ItemXml.Copy(this, t); return t; }

        public override void UpdateFrom(Item item) { ItemXml.Copy(item, this); }

        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            // Only the size is converted. SourceDpi keeps its value.
            Width = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Width, unit, Dpi), numOfFractionalDigits);
            Height = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, Height, unit, Dpi), numOfFractionalDigits);
            base.ConvertToUnit(unit, numOfFractionalDigits);
        }

        internal override SKBitmap RenderBitmap()
        {
            if (!Visible) return null;
            // LoadBitmap reports failure by returning null and setting ErrorMessage.
            SKBitmap b = ImageSourceResolver.LoadBitmap(this);
            // The error is thrown only when the item may not hide and a message exists. Otherwise
            // the null result is returned.
            if (b == null && !HideIfNotFound && !string.IsNullOrEmpty(ImageSourceResolver.ErrorMessage))
                throw new Exception(ImageSourceResolver.ErrorMessage);
            return b;
        }

        internal override byte[] GetZplCommands() { return ItemCommands.GraphicZpl(this); }

        internal override byte[] GetEplCommands() { return ItemCommands.GraphicEpl(this); }

        internal override byte[] FingerPrintCommandBytes() { return ItemCommands.GraphicFingerprint(this); }
    }

    /// <summary>RFID tag data written by the printer's encoder (no visible output).</summary>
    public class RFIDTagItem : Item
    {
        /// <summary>
        /// Shared backing store of RuntimeData and DataToEncode. Only the DataToEncode setter
        /// raises PropertyChanged.
        /// </summary>
        internal string __data = "";

        internal string RuntimeData { get { return __data; } set { __data = value ?? ""; } }

        [Category("Data")] public string DataToEncode { get { return __data; } set { __data = value ?? ""; OnPropertyChanged(this, "DataToEncode"); } }
        [Category("Data")] public RFIDTagDataFormat DataFormat { get; set; }
        /// <summary>
        /// Compared case-sensitively in GetZplCommands: "User" maps to bank 3, "TID" to 2, and
        /// every other value, including this default, to 1.
        /// </summary>
        [Category("Data")] public string MemoryBank { get; set; } = "EPC";
        [Category("Data")] public int StartingBlock { get; set; }
        [Category("Data")] public string AccessPassword { get; set; } = "";
        [Category("Data")] public string EPCDataStructure { get; set; } = "";
        [Category("Data")] public int RetriesCount { get; set; }
        [Category("Data")] public RFIDTagType TagType { get; set; }
        [Category("Data")] public int NumberOfBytes { get; set; }
        [Category("Data")] public string KillPassword { get; set; } = "";
        /// <summary>
        /// Both lock settings are get-only and are saved as one attribute each, in their own string
        /// form.
        /// </summary>
        [Category("Data")] public RFIDLockMemoryBank LockMemoryBank { get; } = new RFIDLockMemoryBank();
        [Category("Data")] public RFIDPermaLockMemorySection PermaLockMemorySection { get; } = new RFIDPermaLockMemorySection();

        internal override void WriteToXml(XmlWriter writer) { ItemXml.Write(this, writer); }

        internal override void ReadFromXml(XmlReader reader) { ItemXml.Read(this, reader); }

        public override Item Clone() { var t = new RFIDTagItem(); ItemXml.Copy(this, t); return t; }

        public override void UpdateFrom(Item item) { ItemXml.Copy(item, this); }

        /// <summary>ZPL RFID write: ^RFW with the data format letter (H hex, A ASCII) and the memory bank start.</summary>
        internal override byte[] GetZplCommands()
        {
            // Example: ASCII format, StartingBlock 2, MemoryBank "User" and data "ABC" give
            // "^RFW,A,2,,3^FDABC^FS" followed by a newline. Any format other than ASCII writes H.
            string fmt = DataFormat == RFIDTagDataFormat.ASCII ? "A" : "H";
            return Encoding.ASCII.GetBytes("^RFW," + fmt + "," + StartingBlock + ",," + (MemoryBank == "User" ? "3" : MemoryBank == "TID" ? "2" : "1") + "^FD" + DataToEncode + "^FS\n");
        }

        /// <summary>
        /// No EPL or Fingerprint commands are produced for RFID, so callers receive null from both.
        /// </summary>
        internal override byte[] GetEplCommands() { return null; }

        internal override byte[] FingerPrintCommandBytes() { return null; }
    }

    /// <summary>Printer commands written literally into the label output (ConfigurationData), optionally data bound.</summary>
    public class LiteralItem : Item
    {
        /// <summary>
        /// Shared backing store of RuntimeConfigurationData and ConfigurationData. Only the public
        /// setter raises PropertyChanged.
        /// </summary>
        internal string __confData = "";

        internal string RuntimeConfigurationData { get { return __confData; } set { __confData = value ?? ""; } }

        [Category("Data")] public string ConfigurationData { get { return __confData; } set { __confData = value ?? ""; OnPropertyChanged(this, "ConfigurationData"); } }

        internal override void WriteToXml(XmlWriter writer) { ItemXml.Write(this, writer); }

        internal override void ReadFromXml(XmlReader reader) { ItemXml.Read(this, reader); }

        public override Item Clone() { var t = new LiteralItem(); ItemXml.Copy(this, t); return t; }

        public override void UpdateFrom(Item item) { ItemXml.Copy(item, this); }

        /// <summary>
        /// The text goes out as UTF-8 bytes without any escaping, so it must already be valid in
        /// the target printer language. The same bytes are sent for ZPL, EPL and Fingerprint.
        /// </summary>
        internal override byte[] GetZplCommands() { return Encoding.UTF8.GetBytes(ConfigurationData); }

        internal override byte[] GetEplCommands() { return Encoding.UTF8.GetBytes(ConfigurationData); }

        internal override byte[] FingerPrintCommandBytes() { return Encoding.UTF8.GetBytes(ConfigurationData); }
    }
}
