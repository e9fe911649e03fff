using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Class wrapper for Code11 command = ^B1
    /// </summary>
    public class ZPLCmdB1 : ZPLCmd
    {
        public override ZPL Name { get { return ZPL.B1; } }


        internal override bool IsCompound() { return true; }

        char _o;
        /// <summary>
        /// Height 0 means no height was given.
        /// </summary>
        float _h = 0;

        char _p = 'N';
        char _d = 'Y';
        char _e = 'N';
 

        /// <summary>
        /// Gets or sets the tilt orientation of the barcode.
        /// </summary>
        public char Orientation
        {
            get { return _o; }
            set { _o = value; }
        }

        /// <summary>
        /// Gets or sets the height of the bar code, in dots.
        /// </summary>
        public float Height
        {
            get { return _h; }
            set { _h = value; }
        }

        /// <summary>
        /// Gets or sets whether the barcode will have interpretation line.
        /// </summary>
        public char PrintInterpretation
        {
            get { return _d; }
            set { _d = value; }
        }

        /// <summary>
        /// Gets or sets whether the interp line will be printed above the barcode.
        /// </summary>
        public char InterpretationAbove
        {
            get { return _p; }
            set { _p = value; }
        }

        /// <summary>
        /// Gets or sets the check digit setting of the barcode.
        /// </summary>
        public char CheckDigit
        {
            get { return _e; }
            set { _e = value; }
        }

        /// <summary>
        /// The parameter order o,e,h,f,g maps to the fields _o, _e (check digit), _h, _d
        /// (interpretation line) and _p (above).
        /// </summary>
        internal override void ParseArguments(string cmdAsText, char separator)
        {
            //^B1o,e,h,f,g      //all on the same line

            string[] cmdParams =
                cmdAsText.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
            
            if (cmdParams.Length > 0)
                if (!String.IsNullOrWhiteSpace(cmdParams[0]))
                    _o = Char.ToUpperInvariant(cmdParams[0][0]);
            
            if (cmdParams.Length > 1)
                if (!String.IsNullOrWhiteSpace(cmdParams[1]))
                    _e = Char.ToUpperInvariant(cmdParams[1][0]);
            
            // Abs stores negative heights as positive values.
            if (cmdParams.Length > 2)
                if (!String.IsNullOrWhiteSpace(cmdParams[2]))
                    _h = Math.Abs(ChecksumHelper.ReadValueF(cmdParams[2], _h, true));
            
            // Like the other flags, only the first character of the parameter is kept, in upper
            // case.
            if (cmdParams.Length > 3)
                if (!String.IsNullOrWhiteSpace(cmdParams[3]))
                    _d = Char.ToUpperInvariant(cmdParams[3][0]);
            
            if (cmdParams.Length > 4)
                if (!String.IsNullOrWhiteSpace(cmdParams[4]))
                    _p = Char.ToUpperInvariant(cmdParams[4][0]);
        }
    }
}
