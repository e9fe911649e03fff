/*
 * Holds the settings of the BU UPC-A command and fills them from its argument text. ParseArguments
 * removes every occurrence of ChecksumHelper.ReSegment and splits on the given separator. It maps
 * fields by position to orientation, height, interpretation line, line above and check digit.
 * Height is read as a float made non-negative with Math.Abs, and the flag fields keep their
 * uppercased first character. Missing or whitespace fields leave the defaults or earlier values in
 * place.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// UPC-A bar code command with height, check digit and 
    /// human-readable interpretation line settings.
    /// </summary>
    public class ZplUpcABarcodeCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplUpcABarcodeCmd() { }

        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BU; } }

        /// <summary>
        /// Returns true for every instance, whatever arguments were parsed.
        /// </summary>
        internal override bool IsCompound()
        {
            return true;
        }

        private char _orientation;
        ///<summary>Orientation</summary>
        public char Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Starts at 0; the parser never substitutes a default height.
        /// </summary>
        private float _height;
        ///<summary>Bar code height, in dots</summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }


        private char _printInterpretationLine = 'Y';
        ///<summary>Print interpretation line</summary>
        public char InterpretationLine
        {
            get { return _printInterpretationLine; }
            set { _printInterpretationLine = value; }
        }


        private char _printInterpretationLineAboveCode = 'N';
        ///<summary>Print interpretation line above code</summary>
        public char InterpretationLineAbove
        {
            get { return _printInterpretationLineAboveCode; }
            set { _printInterpretationLineAboveCode = value; }
        }


        /// <summary>
        /// Defaults to 'Y', so the check digit flag is on unless field 4 or a caller changes it.
        /// </summary>
        private char _ucc_EAN_ModeCheckDigit = 'Y';
        /// <summary>
        /// Print check digit
        /// </summary>
        public char CheckDigit
        {
            get { return _ucc_EAN_ModeCheckDigit; }
            set { _ucc_EAN_ModeCheckDigit = value; }
        }


        /// <summary>
        /// Example: the fields "N,100,n" give Orientation 'N', a Height reading and
        /// InterpretationLine 'N' after uppercasing. InterpretationLineAbove keeps 'N' and
        /// CheckDigit keeps 'Y' because fields 3 and 4 are absent.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if(!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];

            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                Height = Math.Abs(ChecksumHelper.ReadValueF(svals[1], Height, true));

            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
                InterpretationLine = svals[2].ToUpperInvariant()[0];
                
            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                InterpretationLineAbove = svals[3].ToUpperInvariant()[0];

            // The check digit comes last, at field 4, so any shorter argument list keeps its
            // current value.
            if ((svals.Length > 4) && (!String.IsNullOrWhiteSpace(svals[4])))
                CheckDigit = svals[4].ToUpperInvariant()[0];

		}


    }
}
