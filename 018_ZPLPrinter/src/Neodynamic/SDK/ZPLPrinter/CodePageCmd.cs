using System;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{     
    /// <summary>
    /// Represents the ZPL ^CI command used to set the encoding used for the data sent over the print connection. 
    /// </summary>
    public class CodePageCmd : ZPLCmd
    {        
        int charSet;
        string param = string.Empty;

        /// <summary>
        /// Initializes a new instance of the CodePageCmd class.
        /// </summary>
        public CodePageCmd() : base() {}

        /// <summary>
        /// Gets the ZPL format command type.
        /// </summary>
        public override ZPL Name
        {
            get { return ZPL.CI; }
        }

        /// <summary>
        /// Gets the internationals character set used.
        /// </summary>
        public int CodePage
        {
            get { return charSet; }
            set { charSet = value; }
        }

        /// <summary>
        /// Gets the additional parameters of the command.
        /// </summary>
        public string Params
        {
            get { return param; }
            set { param = value; }
        }
         
        internal override void ParseArguments(string Value, char ParamDelimiter)
        {
            // Unlike most commands here, the prefix character is not stripped before splitting.
            string[] par = Value.Split(ParamDelimiter);

            if (par.Length > 0)
            {
                // The code page is stored as an absolute integer. A blank first position keeps the
                // previous value, which starts at zero.
                if (!string.IsNullOrWhiteSpace(par[0]))
                    this.CodePage = Math.Abs(ChecksumHelper.ReadValueI(par[0], this.CodePage, true));
            }
           
            // Only the second position is kept as Params. Anything after a further delimiter is
            // dropped.
            if (par.Length > 1 && !string.IsNullOrWhiteSpace(par[1]))
                this.Params = par[1];
        }
    }
}
