namespace Neodynamic.SDK.ZPLPrinter
{
    using System;

    /// <summary>
    /// This command is used to change the bar code defaults for module width, 
    /// wide to narrow bar ratio and bar code height.
    /// </summary>
    public class ZplBarcodeDefaultsCmd : ZPLCmd
    {

        ///<summary>Constructor</summary>
        public ZplBarcodeDefaultsCmd(){}


        ///<summary>Comamnd Name</summary>
        public override ZPL Name { get { return ZPL.BY;}}

        private float _moduleWeigth = 2;
        ///<summary>Module width. Values that are not positive are set to 2.</summary>
        public float ModuleWidth
        {
            get { return _moduleWeigth; }
            set { _moduleWeigth = value; }
        }

        private float _wide2narrow = 3;
        ///<summary>Wide bar to narrow bar width ratio. Acceptable values are 2.0 to 3.0; 
        ///         other values are set to 3.0.</summary>
        public float WideBarRatio
        {
            get { return _wide2narrow; }
            set { _wide2narrow = value; }
        }

        private float _height = 10;
        ///<summary>
        ///         Height of the bar code, in dots.
        ///         Negative values are set to 10.
        ///</summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }


        /// <summary>
        /// All three values are first set to -1, so every call resets them instead of carrying over
        /// earlier values.
        /// </summary>
        internal override void ParseArguments(string value, char sep)
        {
            string[] svals = value.Replace(ChecksumHelper.ReSegment.ToString(), string.Empty).Split(sep);

            // The -1 marker reaches the range checks below when a field is blank, so those checks
            // apply the documented defaults.
            this.ModuleWidth = -1;
            this.WideBarRatio = -1;
            this.Height = -1;

            if (svals.Length > 0)
            {
                // String.Split always returns at least one element, so this block always runs and
                // the module width always ends up positive.
                if (!String.IsNullOrWhiteSpace(svals[0]))
                    ModuleWidth = Math.Abs(ChecksumHelper.ReadValueF(svals[0], ModuleWidth, false));

                // A blank or zero width becomes 2. After Math.Abs, "-4" gives 4, not 2.
                if (ModuleWidth <= 0)
                    ModuleWidth = 2;
            }
           
            if(svals.Length > 1)
            {
                if (!String.IsNullOrWhiteSpace(svals[1]))
                    WideBarRatio = Math.Abs(ChecksumHelper.ReadValueF(svals[1], WideBarRatio, false));

                // A blank field (-1) or a value such as 3.5 becomes 3. The value 2.5 is kept.
                if (WideBarRatio < 2 || WideBarRatio > 3)
                    WideBarRatio = 3;
            }

            // If only two fields are given, this block is skipped and Height stays at -1.
            if (svals.Length > 2)
            {
                if (!String.IsNullOrWhiteSpace(svals[2]))
                    Height = Math.Abs(ChecksumHelper.ReadValueF(svals[2], Height, false));

                // After Math.Abs only the -1 marker from a blank field can be negative, so a blank
                // height becomes 10.
                if (Height < 0)
                    Height = 10;

            }

        }
    }
}
