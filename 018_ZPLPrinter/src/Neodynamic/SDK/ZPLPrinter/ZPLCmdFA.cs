namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field allocate (^FAn): the number of characters allocated to the preceding ^FN field.
    /// </summary>
    public class ZPLCmdFA : ZPLCmd
    {
        int _N;

        public override ZPL Name { get { return ZPL.FA; } }

        /// <summary>
        /// Gets or sets the number of characters
        /// </summary>
        public int N { get { return _N; } set { _N = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && !string.IsNullOrWhiteSpace(data[0]))
                this.N = System.Math.Abs(ChecksumHelper.ReadValueI(data[0], this.N, true));
        }
    }
}
