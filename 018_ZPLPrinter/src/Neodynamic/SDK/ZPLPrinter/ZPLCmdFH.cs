namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field hexadecimal indicator (^FHa): in the next field data, the indicator followed by two
    /// hex digits stands for that byte.
    /// </summary>
    public class ZPLCmdFH : ZPLCmd
    {
        char _A = '_';

        public override ZPL Name { get { return ZPL.FH; } }

        /// <summary>
        /// Gets or sets the hexadecimal indicator
        /// </summary>
        public char A { get { return _A; } set { _A = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            if (!string.IsNullOrEmpty(rawData))
                this.A = rawData[0];
        }
    }
}
