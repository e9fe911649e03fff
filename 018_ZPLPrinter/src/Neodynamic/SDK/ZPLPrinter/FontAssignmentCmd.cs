using System;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CW command used to change fonts assigned to a letter or alphabet. 
    /// </summary>
    public class FontAssignmentCmd : ZPLCmd
    {
        char fontID;
        string drive = "E:";
        string font = "ARIAL.TTF";
        string fileName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the FontAssignmentCmd class.
        /// </summary>
        public FontAssignmentCmd() : base() { }

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CW; }
        }

        /// <summary>
        /// Gets the letter used to assign the font. 
        /// </summary>
        public char FontChar
        {
            get { return fontID; }
            set { fontID = value; }
        }

        /// <summary>
        /// Gets the drive where font resides.
        /// </summary>
        public string Drive
        {
            get { return drive; }
            set { drive = value; }
        }

        /// <summary>
        /// Gets the file name of a font to be assigned.
        /// </summary>
        public string FontName
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// Gets the font extensions required.
        /// </summary>
        public string Extension
        {
            get { return fileName; }
            set { fileName = value; }
        }

        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // Position 0 gives the font letter, taken as-is without upper-casing. Position 1 gives
            // the font file reference.
            string[] par = Value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(ParamDelimiter);

            if (par.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(par[0]))
                    this.FontChar = par[0][0];
            }

            if (par.Length > 1)
            {
                // Any reference containing ".FNT", in any case, is mapped to the fixed
                // R:ZEBRA.FNT. The rest of the text is ignored.
                if (par[1].ToUpperInvariant().Contains(".FNT"))
                {
                    this.Drive = "R:";
                    this.FontName = "ZEBRA.FNT";
                    this.Extension = ".FNT";
                }
                else
                {
                    int p1 = par[1].IndexOf(':');

                    // A reference with no drive gets "E:" in front. "ARIAL.TTF" becomes
                    // "E:ARIAL.TTF", so p1 = 1 and Drive = "E:".
                    if (p1 < 0)
                    {
                        par[1] = "E:" + par[1];
                        p1 = par[1].IndexOf(':');
                    }                        
                    
                    int p2 = par[1].LastIndexOf('.');

                    this.Drive = par[1].Substring(0, p1 + 1).ToUpperInvariant();

                    // The name is only replaced when something follows the colon. "B:" on its own
                    // sets Drive and keeps the previous FontName.
                    if (p1 < par[1].Length - 1)
                    {
                        if(p2 > 2)
                            this.FontName = par[1].Substring(p1 + 1, p2 - 2).ToUpperInvariant();
                        else
                            this.FontName = par[1].Substring(p1 + 1).ToUpperInvariant();
                    }                        

                    // The extension includes its dot and needs at least one character after it.
                    // "E:ARIAL.TTF" gives ".TTF".
                    if(p2 > 0 && p2 < par[1].Length - 1)
                        this.Extension = par[1].Substring(p2).ToUpperInvariant();
                }

            }
        }

    }
}
