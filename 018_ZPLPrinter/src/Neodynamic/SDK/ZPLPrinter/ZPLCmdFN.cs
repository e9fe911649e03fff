namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field number (^FN#) of a stored format's variable field. FieldAllocate comes from a ^FA
    /// that follows it.
    /// </summary>
    public class ZPLCmdFN : ZPLCmd
    {
        int _N;
        int _A;

        public override ZPL Name { get { return ZPL.FN; } }

        /// <summary>
        /// Gets or sets the field number
        /// </summary>
        public int N { get { return _N; } set { _N = value; } }

        /// <summary>
        /// Gets or sets the number of characters allocated to the field (0 = no limit)
        /// </summary>
        public int FieldAllocate { get { return _A; } set { _A = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            // A prompt may follow the number in quotes ("^FN1"Name""); only the number is kept.
            string number = rawData.Split(separator)[0];
            int quote = number.IndexOf('"');
            if (quote > -1)
                number = number.Substring(0, quote);
            if (!string.IsNullOrWhiteSpace(number))
                this.N = System.Math.Abs(ChecksumHelper.ReadValueI(number, this.N, true));
        }
    }
}
