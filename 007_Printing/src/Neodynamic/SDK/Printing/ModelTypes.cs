/*
 * Defines the settings, measure and font types that label items share, plus small internal helpers
 * for JSON, barcode boxes and expression building. FrameThickness, RectangleCornerRadius and Font
 * each round-trip through an invariant-culture string form. RectangleCornerRadius reuses
 * FrameThickness.ParseSides, so both accept either one value or four comma-separated values. The
 * JSON classes share one JavaScriptSerializer: a JsonSerializer uses the instance held by its
 * JsonParser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Neodynamic.SDK.Printing
{
    /// <summary>Marks a property or function that label expressions may set or call.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class ExpressionableAttribute : Attribute { }

    public enum RFIDLockValue { None, Unlock, Lock, PermaUnlock, PermaLock }

    /// <summary>How an RFID tag's DataToEncode is written: hexadecimal or ASCII text.</summary>
    public enum RFIDTagDataFormat { Hexadecimal, ASCII }

    public enum RFIDTagType { }

    /// <summary>
    /// Values are set explicitly, so a stored number keeps mapping to the same method even if
    /// members are reordered.
    /// </summary>
    public enum DitherMethod { Threshold = 0, PatternDiffusion = 1, FloydSteinberg = 2 }

    /// <summary>How an image item is turned to black and white.</summary>
    public class MonochromeSettings
    {
        /// <summary>
        /// New settings dither with Floyd-Steinberg by default, with a threshold of 50 and no
        /// reversal.
        /// </summary>
        public DitherMethod DitherMethod { get; set; } = DitherMethod.FloydSteinberg;
        public int Threshold { get; set; } = 50;
        public bool ReverseEffect { get; set; }
    }

    /// <summary>String form "Apply,StartingSection,NumberOfSections" for property grids.</summary>
    public class RFIDPermaLockMemorySectionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Strings are accepted so a property grid can edit the section as text; other source types
        /// go to the expandable converter's base.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A fresh section parses the text itself, so the text format is decided by
            // RFIDPermaLockMemorySection.Deserialize, not here.
            if (value is string)
            {
                RFIDPermaLockMemorySection s = new RFIDPermaLockMemorySection();
                s.Deserialize((string)value);
                return s;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only section-to-string goes through Serialize; every other conversion is left to the
            // base converter.
            if (destinationType == typeof(string) && value is RFIDPermaLockMemorySection)
                return ((RFIDPermaLockMemorySection)value).Serialize();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>Four side lengths (padding, border, quiet zone) in the item's unit.</summary>
    [TypeConverter(typeof(FrameThicknessConverter))]
    public class FrameThickness
    {
        public FrameThickness() { }
        /// <summary>
        /// One value fills all four sides, so new FrameThickness(2) equals "2,2,2,2".
        /// </summary>
        public FrameThickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public FrameThickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        /// <summary>
        /// Comparisons are exact, so any nonzero side, however small, makes the frame non-zero;
        /// IsEmpty runs the same test.
        /// </summary>
        public bool IsZero() { return Left == 0 && Top == 0 && Right == 0 && Bottom == 0; }
        public bool IsEmpty() { return IsZero(); }

        /// <summary>
        /// True when all four sides are equal, including the all-zero frame.
        /// </summary>
        public bool IsUniform() { return Left == Top && Top == Right && Right == Bottom; }

        /// <summary>"left,top,right,bottom" with the invariant culture; ImportFromString reads it back.</summary>
        public string ToSerializedString()
        {
            // The invariant culture keeps the decimal separator a period, so commas only separate
            // sides; under a comma-decimal culture 1.5 would be written 1,5 and would split into
            // two fields.
            CultureInfo ci = CultureInfo.InvariantCulture;
            return string.Join(",", new[] { Left.ToString(ci), Top.ToString(ci), Right.ToString(ci), Bottom.ToString(ci) });
        }

        public void ImportFromString(string value)
        {
            // Accepts one value for every side, or four in left, top, right, bottom order; on a
            // parse error no side is changed.
            double[] v = ParseSides(value);
            Left = v[0]; Top = v[1]; Right = v[2]; Bottom = v[3];
        }

        internal static double[] ParseSides(string value)
        {
            // A null value is read as an empty string, which double.Parse rejects with a
            // FormatException. A single field is a uniform value: "2" gives 2, 2, 2, 2.
            string[] p = (value ?? "").Split(',');
            if (p.Length == 1) { double u = double.Parse(p[0], CultureInfo.InvariantCulture); return new[] { u, u, u, u }; }
            // Two, three, five or more fields are rejected, with the whole text as the exception
            // message.
            if (p.Length != 4) throw new FormatException(value);
            // Each field is parsed with the invariant culture; the default number style also
            // allows spaces around each value, as in "1, 2, 3, 4".
            return p.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        public override string ToString() { return ToSerializedString(); }
    }

    /// <summary>Corner radii of a rectangle (top-left, top-right, bottom-right, bottom-left).</summary>
    [TypeConverter(typeof(RectangleCornerRadiusConverter))]
    public class RectangleCornerRadius : INotifyPropertyChanged
    {
        /// <summary>
        /// Radii live in fields so that Set can compare old and new values before raising
        /// PropertyChanged.
        /// </summary>
        private double _topLeft, _topRight, _bottomRight, _bottomLeft;

        public event PropertyChangedEventHandler PropertyChanged;

        public RectangleCornerRadius() { }
        public RectangleCornerRadius(double uniform) : this(uniform, uniform, uniform, uniform) { }
        /// <summary>
        /// The constructors write the fields directly, so building an instance raises no change
        /// events.
        /// </summary>
        public RectangleCornerRadius(double topLeft, double topRight, double bottomRight, double bottomLeft)
        {
            _topLeft = topLeft; _topRight = topRight; _bottomRight = bottomRight; _bottomLeft = bottomLeft;
        }

        /// <summary>
        /// PropertyChanged fires only when the value actually changes, so assigning the same radius
        /// again notifies no listener.
        /// </summary>
        private void Set(ref double field, double value, string name)
        {
            if (field == value) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public double TopLeft { get { return _topLeft; } set { Set(ref _topLeft, value, "TopLeft"); } }
        public double TopRight { get { return _topRight; } set { Set(ref _topRight, value, "TopRight"); } }
        public double BottomRight { get { return _bottomRight; } set { Set(ref _bottomRight, value, "BottomRight"); } }
        public double BottomLeft { get { return _bottomLeft; } set { Set(ref _bottomLeft, value, "BottomLeft"); } }

        public bool IsZero() { return _topLeft == 0 && _topRight == 0 && _bottomRight == 0 && _bottomLeft == 0; }
        public bool IsEmpty() { return IsZero(); }
        /// <summary>
        /// True when all four corners are equal, including the all-zero case.
        /// </summary>
        public bool IsUniform() { return _topLeft == _topRight && _topRight == _bottomRight && _bottomRight == _bottomLeft; }

        public string ToSerializedString()
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Written in top-left, top-right, bottom-right, bottom-left order, which Assign reads
            // back in the same order.
            return string.Join(",", new[] { _topLeft.ToString(ci), _topRight.ToString(ci), _bottomRight.ToString(ci), _bottomLeft.ToString(ci) });
        }

        public string GetAsString() { return ToSerializedString(); }

        /// <summary>Sets the four radii from "tl,tr,br,bl" (or one value for all), raising change events.</summary>
        public void Assign(string value)
        {
            // Uses the frame parser, so "3" sets every corner to 3. Each corner goes through its
            // setter, raising one event per corner that changed. A parse error leaves all four
            // corners unchanged.
            double[] v = FrameThickness.ParseSides(value);
            TopLeft = v[0]; TopRight = v[1]; BottomRight = v[2]; BottomLeft = v[3];
        }

        public void ImportFromString(string value) { Assign(value); }

        public override string ToString() { return ToSerializedString(); }
    }

    /// <summary>
    /// The font of text and barcode items: a family name (or a printer resident font name), size and
    /// unit, and styles. ToCssString/ImportFromString is the form stored in XML templates.
    /// </summary>
    public class Font
    {
        public Font() { }

        public Font(string name, double size) { Name = name; Size = size; }

        /// <summary>
        /// The default is a resident printer font name, so a new Font counts as both native and
        /// bitmap.
        /// </summary>
        public string Name { get; set; } = "NativePrinterFontA";
        public double Size { get; set; } = 10;
        public FontUnit Unit { get; set; } = FontUnit.Point;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }
        public CodePage CodePage { get; set; } = CodePage.UTF8;
        public string CustomFontFile { get; set; } = "";
        public string CustomFontFileFamilyName { get; set; } = "";
        public double CharHeight { get; set; }
        public double CharWidth { get; set; }
        public double Threshold { get; set; }

        /// <summary>Printer resident fonts are named NativePrinterFont* (their glyphs come from the printer).</summary>
        public bool IsNativePrinterFont { get { return Name != null && Name.StartsWith("NativePrinterFont", StringComparison.OrdinalIgnoreCase); } }

        /// <summary>Resident bitmap fonts (the lettered ones, not the scalable "0"/"S" font).</summary>
        public bool IsBitmapFont { get { return isBitmapFont ?? (IsNativePrinterFont && !Name.EndsWith("0") && !Name.EndsWith("S", StringComparison.OrdinalIgnoreCase)); } set { isBitmapFont = value; } }
        /// <summary>
        /// Null until IsBitmapFont is assigned. While null, the getter derives the answer from the
        /// name: resident names ending in "0" or "S" count as scalable, and other resident names
        /// count as bitmap.
        /// </summary>
        private bool? isBitmapFont;

        /// <summary>Name of the font as stored in the printer's memory.</summary>
        public string NameAtPrinterStorage { get; set; } = "";

        /// <summary>
        /// Shallow copy. Every member is a string, number, bool, enum or nullable bool, so the copy
        /// holds no mutable object shared with the original.
        /// </summary>
        public Font Clone() { return (Font)MemberwiseClone(); }

        /// <summary>
        /// Copies every setting except NameAtPrinterStorage and the IsBitmapFont override, which
        /// keep this instance's values.
        /// </summary>
        public void UpdateFrom(Font f)
        {
            Name = f.Name; Size = f.Size; Unit = f.Unit; Bold = f.Bold; Italic = f.Italic; Underline = f.Underline; Strikeout = f.Strikeout;
            CodePage = f.CodePage; CustomFontFile = f.CustomFontFile; CustomFontFileFamilyName = f.CustomFontFileFamilyName;
            CharHeight = f.CharHeight; CharWidth = f.CharWidth; Threshold = f.Threshold;
        }

        /// <summary>CSS-like "name:value;" pairs; ImportFromString reads them back.</summary>
        public string ToCssString()
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Names and paths are percent-escaped so a ';' or ':' inside them cannot break the
            // pair syntax; enums are written by member name, and both decorations combine into
            // "underline line-through".
            var p = new List<string>
            {
                "font-family:" + Uri.EscapeDataString(Name ?? ""),
                "font-size:" + Size.ToString(ci),
                "font-unit:" + Unit,
                "font-weight:" + (Bold ? "bold" : "normal"),
                "font-style:" + (Italic ? "italic" : "normal"),
                "text-decoration:" + (Underline && Strikeout ? "underline line-through" : Underline ? "underline" : Strikeout ? "line-through" : "none"),
                "code-page:" + CodePage
            };
            // Optional entries are omitted when empty or zero. ImportFromString leaves a field
            // untouched when its key is absent. So importing into a reused Font keeps that Font's
            // earlier values for these fields.
            if (!string.IsNullOrEmpty(CustomFontFile)) p.Add("custom-font-file:" + Uri.EscapeDataString(CustomFontFile));
            if (!string.IsNullOrEmpty(CustomFontFileFamilyName)) p.Add("custom-font-family:" + Uri.EscapeDataString(CustomFontFileFamilyName));
            if (CharHeight != 0) p.Add("char-height:" + CharHeight.ToString(ci));
            if (CharWidth != 0) p.Add("char-width:" + CharWidth.ToString(ci));
            if (Threshold != 0) p.Add("threshold:" + Threshold.ToString(ci));
            return string.Join(";", p) + ";";
        }

        public void ImportFromString(string css)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Empty segments are dropped, so the trailing ';' and doubled separators are harmless.
            foreach (string pair in (css ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = pair.IndexOf(':');
                // A segment without ':' is skipped instead of rejected.
                if (i < 0) continue;
                // Splits at the first ':' only, so a value may itself contain colons.
                string k = pair.Substring(0, i).Trim(), v = pair.Substring(i + 1).Trim();
                // Unknown keys are ignored. A bad number or enum name throws from Parse, and the
                // keys read before it stay applied.
                switch (k)
                {
                    case "font-family": Name = Uri.UnescapeDataString(v); break;
                    case "font-size": Size = double.Parse(v, ci); break;
                    // Enum.Parse here is case-sensitive and also accepts a numeric string such as
                    // "0".
                    case "font-unit": Unit = (FontUnit)Enum.Parse(typeof(FontUnit), v); break;
                    // Any weight other than exactly "bold", such as "700" or "Bold", clears Bold.
                    case "font-weight": Bold = v == "bold"; break;
                    case "font-style": Italic = v == "italic"; break;
                    // Substring tests, so "underline line-through" sets both flags and "none"
                    // clears both.
                    case "text-decoration": Underline = v.Contains("underline"); Strikeout = v.Contains("line-through"); break;
                    case "code-page": CodePage = (CodePage)Enum.Parse(typeof(CodePage), v); break;
                    case "custom-font-file": CustomFontFile = Uri.UnescapeDataString(v); break;
                    case "custom-font-family": CustomFontFileFamilyName = Uri.UnescapeDataString(v); break;
                    case "char-height": CharHeight = double.Parse(v, ci); break;
                    case "char-width": CharWidth = double.Parse(v, ci); break;
                    case "threshold": Threshold = double.Parse(v, ci); break;
                }
            }
        }
    }
}

/// <summary>
/// JSON reader/writer settings object the library passes around; parsing and writing are done by
/// the framework's JavaScriptSerializer (System.Web.Extensions).
/// </summary>
internal class JsonParser
{
    /// <summary>
    /// MaxJsonLength is raised to int.MaxValue so large payloads are not rejected by the
    /// serializer's default length limit.
    /// </summary>
    internal readonly System.Web.Script.Serialization.JavaScriptSerializer Serializer =
        new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue };

    /// <summary>Parses JSON text into dictionaries (objects), object[] (arrays) and primitives.</summary>
    internal object Parse(string json) { return Serializer.DeserializeObject(json); }
}

internal sealed class JsonSerializer
{
    private readonly JsonParser parser;

    /// <summary>
    /// A null parser is replaced by a new one, so every instance has a serializer to use.
    /// </summary>
    internal JsonSerializer(JsonParser parser) { this.parser = parser ?? new JsonParser(); }

    internal void Serialize(object value, System.Text.StringBuilder output) { parser.Serializer.Serialize(value, output); }

    /// <summary>
    /// Serializes to a string first, then writes it to the writer in one call.
    /// </summary>
    internal void Serialize(object value, System.IO.TextWriter writer) { writer.Write(parser.Serializer.Serialize(value)); }

    /// <summary>Writes the object's public readable properties, skipping those marked JsonIgnore.</summary>
    internal void WriteObject(object value, System.Text.StringBuilder output)
    {
        var d = new Dictionary<string, object>();
        // Indexers are skipped because they need arguments. Only the top-level object is filtered
        // by JsonIgnore; nested values are written by JavaScriptSerializer's own rules, which do
        // not know this attribute.
        foreach (var p in value.GetType().GetProperties())
            if (p.CanRead && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(JsonIgnoreAttribute), true))
                d[p.Name] = p.GetValue(value, null);
        parser.Serializer.Serialize(d, output);
    }

    /// <summary>
    /// Reads the reader to its end and parses the text into dictionaries, object arrays and
    /// primitives.
    /// </summary>
    internal object Deserialize(System.IO.TextReader reader) { return parser.Parse(reader.ReadToEnd()); }
}

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
internal sealed class JsonIgnoreAttribute : Attribute { }

internal struct GlyphData { }

internal struct SpacingEntry { }

internal struct BarEntry { }

internal enum CharCategory { Unknown, NonSpacingMark, EnclosingMark, Format }

internal enum CharClass { Standard, Numeric, Extended, Special, NonJoining, RightJoining, LeftJoining, DualJoining, JoinCausing, Transparent }

internal enum CodeSet { A, B, C }

/// <summary>Joining position of an Arabic letter; the value goes into the presentation-form key.</summary>
internal enum PresentationPosition { Isolated = 0, Final = 1, Initial = 2, Medial = 3 }

/// <summary>A bar or module rectangle: left, top, width, height in the encoder's units, and whether it is drawn.</summary>
internal sealed class BoundingBox
{
    /// <summary>
    /// Values start at zero and visible starts true, so only the five-argument constructor or
    /// SetIsVisible hides a box.
    /// </summary>
    private double left, top, width, height;
    private bool visible = true;

    internal BoundingBox() { }
    internal BoundingBox(double left, double top, double width, double height) { this.left = left; this.top = top; this.width = width; this.height = height; }
    internal BoundingBox(double left, double top, double width, double height, bool visible) : this(left, top, width, height) { this.visible = visible; }

    internal double GetLeft() { return left; }
    internal void SetLeft(double value) { left = value; }
    internal double GetTop() { return top; }
    internal void SetTop(double value) { top = value; }
    internal double GetWidth() { return width; }
    internal void SetWidth(double value) { width = value; }
    internal double GetHeight() { return height; }
    internal void SetHeight(double value) { height = value; }
    internal bool GetIsVisible() { return visible; }
    internal void SetIsVisible(bool value) { visible = value; }
}

/// <summary>Two values taken together (the expression compiler pairs parameters with arguments).</summary>
internal sealed class Pair2<T1, T2>
{
    /// <summary>
    /// Both values are readonly, so a pair never changes after construction.
    /// </summary>
    private readonly T1 first;
    private readonly T2 second;
    internal Pair2(T1 first, T2 second) { this.first = first; this.second = second; }
    internal T1 GetFirst() { return first; }
    internal T2 GetSecond() { return second; }
}

/// <summary>
/// Default combines Constants, PrimitiveTypes and UtilityTypes (2 | 4 | 8 = 14) and leaves
/// IgnoreCase off.
/// </summary>
[Flags]
internal enum BuilderOptions { None = 0, IgnoreCase = 1, Constants = 2, PrimitiveTypes = 4, UtilityTypes = 8, Default = Constants | PrimitiveTypes | UtilityTypes }

internal enum ResolutionMode { Null, Default }

/// <summary>Target slot of a cached value record (ValueRecord.cs); it carries no members of its own.</summary>
internal sealed class ValueRecordTarget { }
