namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// Bar code command with orientation, height, check digit and interpretation line settings.
    /// </summary>
    public class ZplSerialBarcodeCmd : ZPLCmd
    {
        ///<summary>Constructor</summary>
        public ZplSerialBarcodeCmd(){}


        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BP;}}

        /// <summary>
        /// Always reports true, as every barcode command in this group does.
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
        ///<summary>Bar code height</summary>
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

        private char _printInterpretationLineAbove = 'N';
        ///<summary>Print interpretation line above the code</summary>
        public char InterpretationLineAbove
        {
            get { return _printInterpretationLineAbove; }
            set { _printInterpretationLineAbove = value; }
        }


        private char _checkDigit = 'N';
        ///<summary>Check digit</summary>
        public char CheckDigit
        {
            get { return _checkDigit; }
            set { _checkDigit = value; }
        }

        /// <summary>
        /// Fields are positional, in the order orientation, check digit, height, interpretation
        /// line, line above (^BPo,e,h,f,g). A field that is missing or only whitespace leaves its
        /// property unchanged.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            // The command prefix is stripped everywhere in the text, not only at the start, before
            // splitting on the separator.
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            if (svals.Length > 0)
                if(!String.IsNullOrWhiteSpace(svals[0]))
                    Orientation = svals[0].ToUpperInvariant()[0];
                    
            if ((svals.Length > 1) && (!String.IsNullOrWhiteSpace(svals[1])))
                CheckDigit = svals[1].ToUpperInvariant()[0];

            if ((svals.Length > 2) && (!String.IsNullOrWhiteSpace(svals[2])))
                    Height = Math.Abs(ChecksumHelper.ReadValueF(svals[2], Height, true));

            if ((svals.Length > 3) && (!String.IsNullOrWhiteSpace(svals[3])))
                InterpretationLine = svals[3].ToUpperInvariant()[0];

            if ((svals.Length > 4) && (!String.IsNullOrWhiteSpace(svals[4])))
                InterpretationLineAbove = svals[4].ToUpperInvariant()[0];


        }


    }
}
