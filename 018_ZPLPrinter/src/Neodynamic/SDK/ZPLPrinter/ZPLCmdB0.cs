using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Class wrapper for Aztec barcode command = ^B0
    /// </summary>
    public class ZPLCmdB0 : ZPLCmd
    {
        public override ZPL Name { get { return ZPL.B0; } }

        /// <summary>
        /// Marks this command as compound.
        /// </summary>
        internal override bool IsCompound() { return true; }

        
        char _orientation;

        int _magnification = 1;

        char _extendedChannel = 'N';

        int _errorControl;

        char _menuSymbol = 'N';

        int _numberOfSymbols = 1;

        string _identification = string.Empty;


        /// <summary>
        /// Gets or sets the orientation of the barcode.
        /// </summary>
        public char Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Gets or sets the magnification factor of the barcode.
        /// </summary>
        public int Magnification
        {
            get { return _magnification; }
            set { _magnification = value; }
        }

        /// <summary>
        /// Gets or sets the extended channel interpretation code indicator.
        /// </summary>
        public char ExtendedChannel
        {
            get { return _extendedChannel; }
            set { _extendedChannel = value; }
        }

        /// <summary>
        /// Gets or sets the error control and symbol size/type indicator.
        /// </summary>
        public int ErrorControl
        {
            get { return _errorControl; }
            set { _errorControl = value; }
        }

        /// <summary>
        /// Gets or sets the menu symbol indicator.
        /// </summary>
        public char MenuSymbol
        {
            get { return _menuSymbol; }
            set { _menuSymbol = value; }
        }

        /// <summary>
        /// Gets or sets the number of symbols for structured append.
        /// </summary>
        public int NumberOfSymbols
        {
            get { return _numberOfSymbols; }
            set { _numberOfSymbols = value; }
        }

        /// <summary>
        /// Gets or sets the ID field for structured append.
        /// </summary>
        public string Identification
        {
            get { return _identification; }
            set { _identification = value; }
        }

        /// <summary>
        /// Parameters are read by position. Blank or missing parameters keep their defaults.
        /// </summary>
        internal override void ParseArguments(string cmdAsText, char separator)
        {
            //^B0a,b,c,d,e,f,g          //all on the same line

            //a = orientation
            //b = magnification factor (1 to 10)
            //c = extended channel interpretation code indicator
            //d = error control and symbol size/type indicator
            //e = menu symbol indicator
            //f = number of symbols for structured append
            //g = ID field for structured append

            string[] cmdParams =
                cmdAsText.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);

            if (cmdParams.Length > 0)
                if (!string.IsNullOrWhiteSpace(cmdParams[0]))
                    _orientation = Char.ToUpperInvariant(cmdParams[0][0]);

            // The clamp runs whenever a second parameter exists, even a blank one, so the stored
            // magnification always ends in the range 1 to 10.
            if (cmdParams.Length > 1)
            {
                if (!String.IsNullOrWhiteSpace(cmdParams[1]))
                    _magnification = Math.Abs(ChecksumHelper.ReadValueI(cmdParams[1], _magnification, true));

                // Because of Abs, only 0 reaches this branch, and it becomes 2 rather than 1.
                if (_magnification < 1)
                    _magnification = 2;
                // Values above 10 are capped, so 15 becomes 10.
                if (_magnification > 10)
                    _magnification = 10;

            }

            if (cmdParams.Length > 2)
                if (!String.IsNullOrWhiteSpace(cmdParams[2]))
                    _extendedChannel = Char.ToUpperInvariant(cmdParams[2][0]);

            if (cmdParams.Length > 3)
                if (!String.IsNullOrWhiteSpace(cmdParams[3]))
                    _errorControl = Math.Abs(ChecksumHelper.ReadValueI(cmdParams[3], _errorControl, true));

            if (cmdParams.Length > 4)
                if (!String.IsNullOrWhiteSpace(cmdParams[4]))
                    _menuSymbol = Char.ToUpperInvariant(cmdParams[4][0]);

            if (cmdParams.Length > 5)
                if (!String.IsNullOrWhiteSpace(cmdParams[5]))
                    _numberOfSymbols = Math.Abs(ChecksumHelper.ReadValueI(cmdParams[5], _numberOfSymbols, true));

            // The ID is stored as given, with no change of case.
            if (cmdParams.Length > 6)
                if (!String.IsNullOrWhiteSpace(cmdParams[6]))
                    _identification = cmdParams[6];
        }
    }
}
