/*
 * Holds the settings of the BT TLC39 command and fills them from its argument text. ParseArguments
 * removes every occurrence of ChecksumHelper.ReSegment and splits on the given separator. It then
 * reads an orientation character followed by five float fields for two elements' widths, ratio and
 * heights. Every float goes through ChecksumHelper.ReadValueF and Math.Abs, with no further range
 * check. A missing or whitespace field keeps the default or earlier value.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// TLC39 bar code command.
    /// </summary>
    public class ZplTlc39BarcodeCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplTlc39BarcodeCmd() { }

        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BT; } }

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


        private float _width1 = 2;
        /// <summary>Bar Width of Element 1</summary>
        public float FirstWidth
        {
            get { return _width1; }
            set { _width1 = value; }
        }

        private float _ratio1 = 2;
        /// <summary>Ratio of Element 1</summary>
        public float FirstRatio
        {
            get { return _ratio1; }
            set { _ratio1 = value; }
        }


        private float _height = 40;
        /// <summary>Height of Element 1</summary>
        public float FirstHeight
        {
            get { return _height; }
            set { _height = value; }
        }


        private float _height2 = 4;
        /// <summary>Height of Element 2</summary>
        public float SecondHeight
        {
            get { return _height2; }
            set { _height2 = value; }
        }


        private float _wide2 = 2;
        /// <summary>Bar Width of Element 2</summary>
        public float SecondWidth
        {
            get { return _wide2; }
            set { _wide2 = value; }
        }


        /// <summary>
        /// Example: the fields "N,3,2.5,50" set Orientation to 'N' and take readings for
        /// FirstWidth, FirstRatio and FirstHeight. SecondHeight keeps 4 and SecondWidth keeps 2
        /// because fields 4 and 5 are absent.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if(!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];

            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                FirstWidth = Math.Abs(ChecksumHelper.ReadValueF(svals[1], FirstWidth, true));

            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
               FirstRatio = Math.Abs(ChecksumHelper.ReadValueF(svals[2], FirstRatio, true));

            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
               FirstHeight = Math.Abs(ChecksumHelper.ReadValueF(svals[3], FirstHeight, true));

            // Field 4 is the second element's height and field 5 its width. This is the reverse of
            // the first element's order, which has width in field 1 and height in field 3.
            if ((svals.Length > 4) && (!String.IsNullOrWhiteSpace(svals[4])))
               SecondHeight = Math.Abs(ChecksumHelper.ReadValueF(svals[4], SecondHeight, true));

            if ((svals.Length > 5) && (!String.IsNullOrWhiteSpace(svals[5])))
               SecondWidth = Math.Abs(ChecksumHelper.ReadValueF(svals[5], SecondWidth, true));

        }


    }
}
