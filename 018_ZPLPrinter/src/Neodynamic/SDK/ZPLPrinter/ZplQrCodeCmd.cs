/*
 * Holds the settings of the BQ QR Code command and fills them from its argument text.
 * ParseArguments removes every occurrence of ChecksumHelper.ReSegment, splits on the given
 * separator and maps fields by position to orientation, model, magnification, error correction and
 * mask. Character fields keep their uppercased first character. Magnification and mask are the
 * only values range-checked, and only while parsing.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;


    /// <summary>
    /// QR Code bar code command.
    /// </summary>
    public class ZplQrCodeCmd : ZPLCmd
    {

        ///<summary>Constructor</summary>
        public ZplQrCodeCmd(){}


        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BQ;}}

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

        private char _model = '2';
        ///<summary>Model of the bar code</summary>
        public char Model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// The 1-10 range is enforced only inside ParseArguments; this setter stores any value a
        /// caller assigns.
        /// </summary>
        private int _magnification = 2;
        ///<summary>Magnification factor between 1-10. Values below 1 are set to 2 and values above 10 are set to 10.</summary>
        public int Magnification
        {
            get { return _magnification; }
            set { _magnification = value; }
        }

        private char _errorCorrection = 'M';
        ///<summary>Error correction level</summary>
        public char ErrorCorrection
        {
            get { return _errorCorrection; }
            set { _errorCorrection = value; }
        }

        private int _maskValue = 7;
        ///<summary>Mask value between 0-7. Out of range values are set to 7.</summary>
        public int MaskValue
        {
            get { return _maskValue; }
            set { _maskValue = value;}
        }

        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if (!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];
            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                Model = svals[1].ToUpperInvariant()[0];
            // The clamp runs whenever a third field exists, even an empty one, so it also checks
            // the value already held. A reading of 0, or a held value below 1, becomes 2, and a
            // reading of 15 becomes 10.
            if (svals.Length > 2)
            {
                if (!String.IsNullOrWhiteSpace(svals[2]))
                    Magnification = Math.Abs(ChecksumHelper.ReadValueI(svals[2], Magnification, false));

                if (Magnification < 1)
                    Magnification = 2;
                if (Magnification > 10)
                    Magnification = 10;

            }
            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                ErrorCorrection = svals[3].ToUpperInvariant()[0];
            // Math.Abs turns a reading of -3 into 3, which is kept, while a reading of 9 becomes
            // 7. An empty fifth field still rechecks the held value.
            if (svals.Length > 4)
            {
                if (!String.IsNullOrWhiteSpace(svals[4]))
                    MaskValue = Math.Abs(ChecksumHelper.ReadValueI(svals[4], MaskValue, false));

                if (MaskValue < 0 || MaskValue > 7)
                    MaskValue = 7;
                    
            }


        }
 

    }
}
