/*
 * Holds the settings of the BS UPC/EAN extension command and fills them from its argument text.
 * ParseArguments removes every occurrence of ChecksumHelper.ReSegment, splits on the given
 * separator and maps up to four fields by position. These are orientation, height, interpretation
 * line and line above. Height becomes a non-negative float, and the other fields keep their
 * uppercased first character. Absent or whitespace fields leave values untouched.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;


    /// <summary>
    /// UPC/EAN extension bar code command with height and 
    /// human-readable interpretation line settings.
    /// </summary>
    public class ZplUpcEanExtensionCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplUpcEanExtensionCmd(){}


        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BS;}}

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
            get{ return _orientation;}
            set{ _orientation = value;}
        }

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

        /// <summary>
        /// Starts as 'Y', unlike the UPC-A command, where the same flag defaults to 'N'.
        /// </summary>
        private char _printInterpretationLineAboveCode = 'Y';
        ///<summary>Print interpretation line above the code</summary>
        public char InterpretationLineAbove
        {
            get { return _printInterpretationLineAboveCode; }
            set { _printInterpretationLineAboveCode = value; }
        }

        /// <summary>
        /// Example: the fields "N,20,,n" give Orientation 'N', a Height reading and
        /// InterpretationLineAbove 'N'. The empty third field leaves InterpretationLine at 'Y'.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if (!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];
            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                Height = Math.Abs(ChecksumHelper.ReadValueF( svals[1], Height, true));
            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
                InterpretationLine = svals[2].ToUpperInvariant()[0];
            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                InterpretationLineAbove = svals[3].ToUpperInvariant()[0];

        }

    
    }
}
