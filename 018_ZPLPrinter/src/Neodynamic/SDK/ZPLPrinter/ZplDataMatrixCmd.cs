/*
 * Holds the settings of the BX Data Matrix command and fills them from its argument text.
 * ParseArguments removes every occurrence of ChecksumHelper.ReSegment, splits on the given
 * separator and maps up to eight positional fields. In order these are orientation, cell size,
 * quality, columns, rows, format ID, escape character and content mode. Numeric fields are read
 * through ChecksumHelper and passed through Math.Abs. Character fields keep only their first
 * character, uppercased. Missing or whitespace fields leave the property at its default or at an
 * earlier value, and no range checks are applied.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// Creates a graphical representation of Data Matrix, a two-dimensional matrix symbology made up of square modules arranged within a perimeter finder pattern
    /// </summary>
    public class ZplDataMatrixCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplDataMatrixCmd() { }

        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BX; } }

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
        /// Starts at 0 and changes only through field 1 or a caller; the parser never substitutes a
        /// default cell size.
        /// </summary>
        private float _height;
        ///<summary>Size of each data cell in the Data Matrix bar code, in dots</summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        private int _quality = 0;
        ///<summary>Quality level of the symbol</summary>
        public int QualityLevel
        {
            get { return _quality; }
            set { _quality = value; }
        }

        private int _columns = 0;
        ///<summary>Number of columns in the symbol</summary>
        public int Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        private int _rows = 0;
        ///<summary>Number of rows in the symbol</summary>
        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        private int _format = 0;
        ///<summary>Format ID</summary>
        public int FormatId
        {
            get { return _format; }
            set { _format = value; }
        }

        private char _escapeChar;
        ///<summary>Escape control character in the field data</summary>
        public char EscapeCharacter
        {
            get { return _escapeChar; }
            set { _escapeChar = value; }
        }

        /// <summary>
        /// The default is the character '1', not the number 1; a parsed field 7 replaces it with
        /// its uppercased first character.
        /// </summary>
        private char _contentMode = '1';
        ///<summary>Content mode</summary>
        public char ContentMode
        {
            get { return _contentMode; }
            set { _contentMode = value; }
        }

        /// <summary>
        /// Example: the fields "N,10,200,,,6,_" give Orientation 'N', readings for Height,
        /// QualityLevel and FormatId, and EscapeCharacter '_'. Columns and Rows keep 0 because
        /// their fields are empty, and ContentMode keeps '1' because field 7 is absent.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if (!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];

            // The current Height is passed to the reader as its second argument, and the result is
            // made non-negative.
            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                Height = Math.Abs(ChecksumHelper.ReadValueF(svals[1], Height, true));

            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
                QualityLevel = Math.Abs(ChecksumHelper.ReadValueI(svals[2], QualityLevel, true));

            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                Columns = Math.Abs(ChecksumHelper.ReadValueI(svals[3], Columns, true));

            if ((svals.Length > 4) && (!String.IsNullOrWhiteSpace(svals[4])))
                Rows = Math.Abs(ChecksumHelper.ReadValueI(svals[4], Rows, true));

            if ((svals.Length > 5) && (!String.IsNullOrWhiteSpace(svals[5])))
                FormatId = Math.Abs(ChecksumHelper.ReadValueI(svals[5], FormatId, true));

            // The uppercasing applies here too, so a letter such as 'x' is stored as 'X', while a
            // symbol like '_' passes through unchanged.
            if ((svals.Length > 6) && (!String.IsNullOrWhiteSpace(svals[6])))
                EscapeCharacter = svals[6].ToUpperInvariant()[0];

            if ((svals.Length > 7) && (!String.IsNullOrWhiteSpace(svals[7])))
                ContentMode = svals[7].ToUpperInvariant()[0];
        }

    
    }
}
