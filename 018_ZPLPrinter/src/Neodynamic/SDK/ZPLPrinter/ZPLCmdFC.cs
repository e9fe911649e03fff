namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field clock (^FCa,b,c): the characters that introduce the primary, secondary and third
    /// real-time-clock fields of the next field data.
    /// </summary>
    public class ZPLCmdFC : ZPLCmd
    {
        string _A = "%";
        string _B = string.Empty;
        string _C = string.Empty;

        public override ZPL Name { get { return ZPL.FC; } }

        /// <summary>
        /// Gets or sets the primary clock indicator
        /// </summary>
        public string A { get { return _A; } set { _A = value; } }

        /// <summary>
        /// Gets or sets the secondary clock indicator
        /// </summary>
        public string B { get { return _B; } set { _B = value; } }

        /// <summary>
        /// Gets or sets the third clock indicator
        /// </summary>
        public string C { get { return _C; } set { _C = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && data[0].Length > 0)
                this.A = data[0].Substring(0, 1);
            if (data.Length > 1 && data[1].Length > 0)
                this.B = data[1].Substring(0, 1);
            if (data.Length > 2 && data[2].Length > 0)
                this.C = data[2].Substring(0, 1);
        }
    }
}
