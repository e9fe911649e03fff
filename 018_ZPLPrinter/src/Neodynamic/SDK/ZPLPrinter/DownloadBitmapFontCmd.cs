using System;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ~DB command used to download a bitmap font.
    /// </summary>
    public class DownloadBitmapFontCmd : ZPLCmd
    {
        string drive = "E:";
        string fontName = "TEST.TTF";
        string extension = ".TTF";
        string orientation = string.Empty;
        string copyright = string.Empty;

        int b_f;
        int w_i;
        int base_line;
        int spacing;
        int num_of_chars;
        internal RenderContext bitmapFont;

        /// <summary>
        /// Initializes a new instance of the DownloadBitmapFontCmd class.
        /// </summary>
        public DownloadBitmapFontCmd() : base() {}
        
        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.DB; }
        }

        /// <summary>
        /// Gets the ZPL format command prefix character.
        /// NOTE: This command uses '~' instead of '^' as prefix.
        /// </summary>
        public override char Prefix
        {
            get { return '~'; }
        }

        /// <summary>
        /// Gets the drive the font info to be downloaded.
        /// </summary>
        public string Drive
        {
            get { return drive; }
            set { drive = value; }
        }

        /// <summary>
        /// Gets the font name.
        /// </summary>
        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        /// <summary>
        /// Gets the extensions required.
        /// </summary>
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        /// <summary>
        /// Gets the font orientation.
        /// </summary>
        public string Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        /// <summary>
        /// Gets the font height in dots.
        /// </summary>
        public int Height
        {
            get { return b_f; }
            set { b_f = value; }
        }

        /// <summary>
        /// Gets the font width in dots.
        /// </summary>
        public int Width
        {
            get { return w_i; }
            set { w_i = value; }
        }

        /// <summary>
        /// Gets the base line for font alignment.
        /// </summary>
        public int Base
        {
            get { return base_line; }
            set { base_line = value; }
        }

        /// <summary>
        /// Gets the letter spacing in dots.
        /// </summary>
        public int Space
        {
            get { return spacing; }
            set { spacing = value; }
        }

        /// <summary>
        /// Gets the number of characters downloaded.
        /// </summary>
        public int NumOfChars
        {
            get { return num_of_chars; }
            set { num_of_chars = value; }
        }

        /// <summary>
        /// Gets any copyright informatin for the font.
        /// </summary>
        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // The prefix is not stripped here. Positions 0–7 are header fields, and position 8
            // carries the glyph data.
            string[] par = Value.Split(ParamDelimiter);

            if (par.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(par[0]))
                {
                    int p1 = par[0].IndexOf(':');

                    // A name with no drive defaults to "E:". The drive is the text up to and
                    // including the first colon, upper-cased.
                    if (p1 < 0)
                    {
                        par[0] = "E:" + par[0];
                        p1 = par[0].IndexOf(':');
                    }
                    this.Drive = par[0].Substring(0, p1 + 1).ToUpperInvariant();

                    // A lone drive such as "R:" keeps the previous font name.
                    if (p1 < par[0].Length - 1)
                        this.FontName = par[0].Substring(p1 + 1).ToUpperInvariant();

                    // A trailing ".TTF" is removed from the stored name, so "R:MYFONT.TTF" gives
                    // Drive "R:" and FontName "MYFONT". This runs even when the name was not
                    // replaced, so the default "TEST.TTF" becomes "TEST".
                    if (FontName.EndsWith(".TTF"))
                        FontName = FontName.Replace(".TTF", string.Empty);
                }
            }
           
            if (par.Length > 1 && !string.IsNullOrWhiteSpace(par[1]))
                this.Orientation = par[1].ToUpperInvariant();

            // Height, width, base, spacing and character count are stored as absolute integers. A
            // missing or blank position keeps the previous value.
            if (par.Length > 2 && !string.IsNullOrWhiteSpace(par[2]))
                this.Height = Math.Abs(ChecksumHelper.ReadValueI(par[2], this.Height, true));

            if (par.Length > 3 && !string.IsNullOrWhiteSpace(par[3]))
                this.Width = Math.Abs(ChecksumHelper.ReadValueI(par[3], this.Width, true));

            if (par.Length > 4 && !string.IsNullOrWhiteSpace(par[4]))
                this.Base = Math.Abs(ChecksumHelper.ReadValueI(par[4], this.Base, true));

            if (par.Length > 5 && !string.IsNullOrWhiteSpace(par[5]))
                this.Space = Math.Abs(ChecksumHelper.ReadValueI(par[5], this.Space, true));

            if (par.Length > 6 && !string.IsNullOrWhiteSpace(par[6]))
                this.NumOfChars = Math.Abs(ChecksumHelper.ReadValueI(par[6], this.NumOfChars, true));

            if (par.Length > 7 && !string.IsNullOrWhiteSpace(par[7]))
                this.Copyright = par[7];

            // The render context is built only after every header field is parsed, so it carries
            // the parsed values. Each call replaces the previous context.
            RenderContext font = new RenderContext();
            font.SetBaseline(this.Base);
            font.SetHeight(this.Height);
            font.SetName(this.FontName);
            font.SetSpacing(this.Space);
            font.SetWidth(this.Width);
            font.SetCharCount(this.NumOfChars);
            this.bitmapFont = font;

            if (par.Length > 8)
            {
                // Glyphs are separated by '#'. Text before the first '#' is not a glyph, which is
                // why the count is one less than the number of pieces. "#A#B" gives pieces "", "A"
                // and "B", so two glyphs are parsed.
                string[] chars = par[8].Split('#');
                int count = chars.Length - 1;
                for (int i = 0; i < count; i++)
                {
                    BitmapRecipe recipe = BitmapRecipe.Parse(chars[i + 1]);
                    // Each glyph is stored under the key returned by its own GetKind.
                    this.bitmapFont.Glyphs.Add(recipe.GetKind(), recipe);
                }
            }
        }


    }
}
