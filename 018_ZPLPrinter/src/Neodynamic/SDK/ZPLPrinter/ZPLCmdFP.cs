namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field parameter (^FPd,g): the direction of the field's characters (H horizontal, V
    /// vertical, R reverse) and the extra gap between them, in dots.
    /// </summary>
    public class ZPLCmdFP : ZPLCmd
    {
        char _D = 'H';
        float _G;

        public override ZPL Name { get { return ZPL.FP; } }

        /// <summary>
        /// Gets or sets the direction (H, V or R)
        /// </summary>
        public char D { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the additional inter-character gap, in dots
        /// </summary>
        public float G { get { return _G; } set { _G = value; } }

        internal override void ParseArguments(string rawData, char separator)
        {
            string[] data = rawData.Split(separator);
            if (data.Length > 0 && !string.IsNullOrWhiteSpace(data[0]))
                this.D = data[0].Trim().ToUpperInvariant()[0];
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                this.G = System.Math.Abs(ChecksumHelper.ReadValueF(data[1], this.G, true));
        }
    }
}
