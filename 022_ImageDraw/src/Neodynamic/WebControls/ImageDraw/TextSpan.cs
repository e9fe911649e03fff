/*
 * Describes one run of styled text and turns it into a GDI+ Font. It covers face, size and unit,
 * the four style flags, an optional font file and family index, colours, baseline offset, kerning
 * and the text itself. CreatePrivateFontCollection returns a collection only when a font file is
 * named. CreateFont(pfc) then tries that file through FontFileLoader and falls back to the system
 * family in FontName when the file cannot be used. ToString writes the settings as a small
 * TextSpan XML fragment, and LoadFromString reads such a fragment back, applying only the elements
 * present.
 */
namespace Neodynamic.WebControls.ImageDraw {
    using Neodynamic.SDK.Web;
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Xml;

    public class TextSpan : ICloneable {

        /// <summary>
        /// Defaults: 8-point Arial, black text on a transparent background, and no custom font
        /// file.
        /// </summary>
        private string fontName = "Arial";
        private GraphicsUnit fontUnit = GraphicsUnit.Point;
        private float fontSize = 8;
        private bool fontBold;
        private bool fontItalic;
        private bool fontUnderline;
        private bool fontStrikeout;
        private string fontFile = string.Empty;
        private int fontFileFamilyIndex;
        private Color foreColor = Color.Black;
        private Color backColor = Color.Transparent;
        private float baselineOffset;
        private float kerning;
        private string text = string.Empty;

        /// <summary>
        /// These are set outside this class. Neither Clone nor ToXml carries them, so a clone
        /// starts with them at 0 or false.
        /// </summary>
        internal int StartX;
        internal int StartY;
        internal int Width;
        internal int Height;
        internal bool IsVisible;
        internal float Scale;

        public TextSpan() {
        }

        public string FontName {
            get {
                return this.fontName;
            }
            set {
                this.fontName = value;
            }
        }

        public GraphicsUnit FontUnit {
            get {
                return this.fontUnit;
            }
            set {
                this.fontUnit = value;
            }
        }

        public float FontSize {
            get {
                return this.fontSize;
            }
            set {
                // Zero and negative sizes throw, and the previous size stays in place. The field
                // therefore never holds a size at or below 0.
                if (value <= 0) {
                    throw new ArgumentOutOfRangeException("value", Rep.FontSizeShouldBeMoreThanZero);
                }
                else {
                    this.fontSize = value;
                }
            }
        }

        public bool FontBold {
            get {
                return this.fontBold;
            }
            set {
                this.fontBold = value;
            }
        }

        public bool FontItalic {
            get {
                return this.fontItalic;
            }
            set {
                this.fontItalic = value;
            }
        }

        public bool FontUnderline {
            get {
                return this.fontUnderline;
            }
            set {
                this.fontUnderline = value;
            }
        }

        public bool FontStrikeout {
            get {
                return this.fontStrikeout;
            }
            set {
                this.fontStrikeout = value;
            }
        }

        public string CustomFontFile {
            get {
                return this.fontFile;
            }
            set {
                this.fontFile = value;
            }
        }

        public int CustomFontFileFamilyIndex {
            get {
                return this.fontFileFamilyIndex;
            }
            set {
                // Negative values are clamped rather than rejected. For example, -2 stores 0 and 3
                // stores 3.
                int index = 0;
                //Validate that index is positve, default is 0
                if (value > 0) {
                    index = value;
                }
                this.fontFileFamilyIndex = index;
            }
        }

        public Color ForeColor {
            get {
                return this.foreColor;
            }
            set {
                this.foreColor = value;
            }
        }

        public Color BackColor {
            get {
                return this.backColor;
            }
            set {
                this.backColor = value;
            }
        }

        public float BaselineOffset {
            get {
                return this.baselineOffset;
            }
            set {
                this.baselineOffset = value;
            }
        }

        public float Kerning {
            get {
                return this.kerning;
            }
            set {
                this.kerning = value;
            }
        }

        public string Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }

        internal System.Drawing.Font CreateFont() {
            // Uses only the system family name and ignores CustomFontFile. CreateFont(pfc) also
            // ends here whenever the custom file cannot be used.
            return new System.Drawing.Font(this.FontName, (float)this.FontSize, FontStyle(), this.FontUnit);
        }

        internal PrivateFontCollection CreatePrivateFontCollection() {
            // Returns null when no file name is set, which makes CreateFont(pfc) go straight to
            // the system font. A collection returned here is IDisposable and is not disposed in
            // this class.
            PrivateFontCollection pfc1 = null;
            if (this.CustomFontFile != null && this.CustomFontFile.Length > 0) {
                pfc1 = new PrivateFontCollection();
            }
            return pfc1;
        }

        internal System.Drawing.Font CreateFont(PrivateFontCollection pfc) {

            // The custom-file path runs only when a collection was passed and a file name is set.
            if (pfc != null && this.CustomFontFile != null && this.CustomFontFile.Length > 0) {
                // Any exception from resolving or loading the file is swallowed by the empty
                // catch. Such a file therefore yields the font from FontName, just as an
                // unresolved path does.
                try {
                    //Use the custom font!
                    string filepath = string.Empty;
                    filepath = FontFileLoader.ResolveFilePath(this.CustomFontFile);
                    // An empty result from ResolveFilePath skips the custom font and falls through
                    // to the system font.
                    if (filepath != string.Empty) {
                        return FontFileLoader.CreateCustomFont(pfc,
                                                       this.CustomFontFileFamilyIndex,
                                                       filepath,
                                                       this.FontSize,
                                                       FontStyle(),
                                                       this.FontUnit);
                    }
                }
                catch {}
            }

            return CreateFont();
        }

        private FontStyle FontStyle() {
            // Regular is 0, so Bold replaces it and the other flags are OR-ed in. Bold plus Italic
            // gives Bold | Italic, and no flags gives Regular.
            FontStyle fs = System.Drawing.FontStyle.Regular;
            if (this.FontBold) {
                fs = System.Drawing.FontStyle.Bold;
            }
            if (this.FontItalic) {
                fs |= System.Drawing.FontStyle.Italic;
            }
            if (this.FontUnderline) {
                fs |= System.Drawing.FontStyle.Underline;
            }
            if (this.FontStrikeout) {
                fs |= System.Drawing.FontStyle.Strikeout;
            }
            return fs;
        }

        #region ICloneable Members

        /// <summary>
        /// Every public setting is copied through its setter. FontSize passes its check again,
        /// since the source can only hold a size above 0. CustomFontFileFamilyIndex is clamped
        /// again, which leaves it unchanged.
        /// </summary>
        public object Clone() {
            TextSpan ts = new TextSpan();

            ts.BackColor = this.BackColor;
            ts.BaselineOffset = this.BaselineOffset;
            ts.CustomFontFile = this.CustomFontFile;
            ts.CustomFontFileFamilyIndex = this.CustomFontFileFamilyIndex;
            ts.FontBold = this.FontBold;
            ts.FontItalic = this.FontItalic;
            ts.FontName = this.FontName;
            ts.FontSize = this.FontSize;
            ts.FontStrikeout = this.FontStrikeout;
            ts.FontUnderline = this.FontUnderline;
            ts.FontUnit = this.FontUnit;
            ts.ForeColor = this.ForeColor;
            ts.Kerning = this.Kerning;
            ts.Text = this.Text;

            return ts;
        }

        #endregion

        public override string ToString() {
            // Returns the XML fragment that LoadFromString reads, not a display string.
            return ToXml();
        }

        private string ToXml() {
            // The size is split across two oddly named elements. FontSize holds the unit name (for
            // example "Point") and FontScale holds the number (for example "8"). LoadFromXml reads
            // them the same way, so the two methods must change together.
            StringBuilder sb = new StringBuilder("<TextSpan>");
            sb.Append("<FontName>");
            sb.Append(this.FontName);
            sb.Append("</FontName>");
            sb.Append("<FontSize>");
            sb.Append(this.FontUnit.ToString());
            sb.Append("</FontSize><FontScale>");
            // Numbers and booleans use the invariant culture, so 8.5 is written with a dot
            // whatever the server's culture; LoadFromXml parses with the same culture.
            sb.Append(this.FontSize.ToString(CultureInfo.InvariantCulture));
            sb.Append("</FontScale><FontBold>");
            sb.Append(this.FontBold.ToString(CultureInfo.InvariantCulture));
            sb.Append("</FontBold><FontItalic>");
            sb.Append(this.FontItalic.ToString(CultureInfo.InvariantCulture));
            sb.Append("</FontItalic><FontUnderline>");
            sb.Append(this.FontUnderline.ToString(CultureInfo.InvariantCulture));
            sb.Append("</FontUnderline><FontStrikeout>");
            sb.Append(this.FontStrikeout.ToString(CultureInfo.InvariantCulture));
            sb.Append("</FontStrikeout><CustomFontFile>");
            sb.Append(this.CustomFontFile);
            sb.Append("</CustomFontFile><CustomFontFileFamilyIndex>");
            sb.Append(this.CustomFontFileFamilyIndex.ToString(CultureInfo.InvariantCulture));
            sb.Append("</CustomFontFileFamilyIndex><ForeColor>");
            // ColorTranslator.ToHtml writes a known colour by name (such as Black or Transparent)
            // and other colours as #RRGGBB. FromHtml in LoadFromXml reads both forms.
            sb.Append(ColorTranslator.ToHtml(this.ForeColor));
            sb.Append("</ForeColor><BackColor>");
            sb.Append(ColorTranslator.ToHtml(this.BackColor));
            sb.Append("</BackColor><BaselineOffset>");
            sb.Append(this.BaselineOffset.ToString(CultureInfo.InvariantCulture));
            sb.Append("</BaselineOffset><Kerning>");
            sb.Append(this.Kerning.ToString(CultureInfo.InvariantCulture));
            sb.Append("</Kerning><Text>");
            // The text is HTML-encoded so that characters like < and & stay text inside the
            // fragment; LoadFromXml applies HtmlDecode to reverse it.
            sb.Append(HttpUtility.HtmlEncode(this.Text));
            sb.Append("</Text></TextSpan>");

            return sb.ToString();
        }

        public void LoadFromString(string textSpanMarkup) {
            // Malformed XML or a value that fails to parse throws from XmlDocument or the Parse
            // calls. Properties assigned before the failing element keep their new values.
            LoadFromXml(textSpanMarkup);
        }

        /// <summary>
        /// Only the first TextSpan node is read, and each value is taken from the child element of
        /// that name, as ToXml writes it. Any value that is absent keeps the current setting, so
        /// loading changes only what the markup lists.
        /// </summary>
        private void LoadFromXml(string textSpanMarkup) {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or external entities referenced by the markup are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(textSpanMarkup);

            // GetElementsByTagName searches the whole document, so the TextSpan element need not
            // be the root. Markup without one changes nothing.
            XmlNodeList nl = doc.GetElementsByTagName("TextSpan");
            if (nl != null && nl.Count > 0) {
                XmlNode n = nl[0];

                if (n["BackColor"] != null) {
                    this.BackColor = ColorTranslator.FromHtml(n["BackColor"].InnerText);
                }

                if (n["BaselineOffset"] != null) {
                    this.BaselineOffset = float.Parse(n["BaselineOffset"].InnerText, CultureInfo.InvariantCulture);
                }

                if (n["CustomFontFile"] != null) {
                    this.CustomFontFile = n["CustomFontFile"].InnerText;
                }

                if (n["CustomFontFileFamilyIndex"] != null) {
                    // A negative index in the markup is clamped to 0 by the setter.
                    this.CustomFontFileFamilyIndex = int.Parse(n["CustomFontFileFamilyIndex"].InnerText, CultureInfo.InvariantCulture);
                }

                if (n["FontBold"] != null) {
                    // bool.Parse accepts True or False in any letter case, which covers what ToXml
                    // writes.
                    this.FontBold = bool.Parse(n["FontBold"].InnerText);
                }

                if (n["FontItalic"] != null) {
                    this.FontItalic = bool.Parse(n["FontItalic"].InnerText);
                }

                if (n["FontStrikeout"] != null) {
                    this.FontStrikeout = bool.Parse(n["FontStrikeout"].InnerText);
                }

                if (n["FontUnderline"] != null) {
                    this.FontUnderline = bool.Parse(n["FontUnderline"].InnerText);
                }

                if (n["FontScale"] != null) {
                    // Goes through the FontSize setter, so a FontScale of 0 or below throws
                    // ArgumentOutOfRangeException.
                    this.FontSize = float.Parse(n["FontScale"].InnerText, CultureInfo.InvariantCulture);
                }

                if (n["FontSize"] != null) {
                    // GraphicsUnit.Parse is the static Enum.Parse reached through the enum type.
                    // It accepts a case-sensitive member name such as Point, or a number.
                    this.FontUnit = (GraphicsUnit)GraphicsUnit.Parse(typeof(GraphicsUnit), n["FontSize"].InnerText);
                }

                if (n["ForeColor"] != null) {
                    this.ForeColor = ColorTranslator.FromHtml(n["ForeColor"].InnerText);
                }

                if (n["FontName"] != null) {
                    this.FontName = n["FontName"].InnerText;
                }

                if (n["Kerning"] != null) {
                    this.Kerning = float.Parse(n["Kerning"].InnerText, CultureInfo.InvariantCulture);
                }

                if (n["Text"] != null) {
                    this.Text = HttpUtility.HtmlDecode(n["Text"].InnerText);
                }
            }
        }
    }
}
