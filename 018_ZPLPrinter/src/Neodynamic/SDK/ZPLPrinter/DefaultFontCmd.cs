using System;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CF command used to set the global font to be used. 
    /// </summary>
    public class DefaultFontCmd : ZPLCmd
    {
        char font = 'A';
        float height;
        float width;

        /// <summary>
        /// Initializes a new instance of the DefaultFontCmd class.
        /// </summary>
        public DefaultFontCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CF; }
        }
    
        /// <summary>
        /// Gets or sets the default font value for this command.
        /// </summary>
        public char FontChar
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// Gets or sets the default height value in dots.
        /// </summary>
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Gets or sets the default width value in dots.
        /// </summary>
        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // The prefix is stripped before splitting. A blank font position keeps 'A', and the
            // first character is taken as-is, with no upper-casing.
            string[] par = Value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(ParamDelimiter);

            if (par.Length > 0)
            {
                if (!string.IsNullOrWhiteSpace(par[0]))                    
                    this.FontChar = par[0][0];
            }

            // Height and width are stored as absolute values, so -30 is stored as 30. A missing or
            // blank position keeps the previous value, which starts at zero.
            if (par.Length > 1 && !string.IsNullOrWhiteSpace(par[1]))
                this.Height = Math.Abs(ChecksumHelper.ReadValueF(par[1], this.Height, true));

            if (par.Length > 2 && !string.IsNullOrWhiteSpace(par[2]))
                this.Width = Math.Abs(ChecksumHelper.ReadValueF(par[2], this.Width, true));

        }
    }
}
