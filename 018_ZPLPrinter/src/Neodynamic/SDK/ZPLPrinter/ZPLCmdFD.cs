namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field data (^FD). The data is kept as written, spaces included. IsFV, IsSN and IsSF mark
    /// data that came from ^FV, ^SN or ^SF.
    /// </summary>
    public class ZPLCmdFD : ZPLCmd
    {
        string _A = string.Empty;

        public override ZPL Name { get { return ZPL.FD; } }

        internal override bool IsFieldContent() { return true; }

        /// <summary>
        /// Gets or sets the field data
        /// </summary>
        public string A { get { return _A; } set { _A = value; } }

        internal bool IsFV;
        internal bool IsSN;
        internal bool IsSF;

        internal override void ParseArguments(string rawData, char separator)
        {
            this.A = rawData;
        }
    }
}
