/*
 * Holds the settings of the BR DataBar command and fills them from its argument text.
 * ParseArguments removes every occurrence of ChecksumHelper.ReSegment and splits on the given
 * separator. It then maps fields by position to orientation, narrow bar width, column count, row
 * height, height and row count. Numeric fields go through the ChecksumHelper readers and then
 * Math.Abs, so a negative reading is stored as its magnitude. A field that is absent or only
 * whitespace leaves its property as it was.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// DataBar bar code command.
    /// </summary>
    public class ZplDataBarCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplDataBarCmd(){}


        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BR;}}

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

        /// <summary>
        /// Default of 1 holds until field 1 of the argument list carries a value or a caller
        /// assigns one.
        /// </summary>
        private int _narrowBarWidth = 1;
        ///<summary>Narrow bar width</summary>
        public int NarrowBarWidth
        {
            get { return _narrowBarWidth; }
            set { _narrowBarWidth = value; }
        }

        private int _columnCount;
        ///<summary>Column count</summary>
        public int ColumnCount
        {
            get { return _columnCount; }
            set { _columnCount = value; }
        }

        private float _rowHeight = 1;
        ///<summary>Row height</summary>
        public float RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = value; }
        }

        private float _height = 25;
        ///<summary>Bar code height</summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        private int _rowCount;
        ///<summary>Row count</summary>
        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }

        /// <summary>
        /// Example: the fields "R,,,,40" set Orientation to 'R' and pass "40" to the float reader
        /// for Height. The three empty middle fields leave NarrowBarWidth, ColumnCount and
        /// RowHeight unchanged, and RowCount keeps its value because there is no sixth field.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            // Split always returns at least one element, so this test always passes; an empty
            // argument string gives one empty field, which the whitespace check skips.
            if (svals.Length > 0)
                if (!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];
            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                NarrowBarWidth = Math.Abs(ChecksumHelper.ReadValueI(svals[1], NarrowBarWidth, true));
            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
                ColumnCount = Math.Abs(ChecksumHelper.ReadValueI(svals[2], ColumnCount, true));
            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                RowHeight = Math.Abs(ChecksumHelper.ReadValueF(svals[3], RowHeight, true));
            if ((svals.Length > 4) && (!String.IsNullOrWhiteSpace(svals[4])))
                Height = Math.Abs(ChecksumHelper.ReadValueF(svals[4], Height, true));
            if ((svals.Length > 5) && (!String.IsNullOrWhiteSpace(svals[5])))
                RowCount = Math.Abs(ChecksumHelper.ReadValueI(svals[5], RowCount, true));


        }
 
    }
}
