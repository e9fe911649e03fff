namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Erase download graphics (~EG): deletes every stored graphic, as ^IDR:*.GRF does.
    /// </summary>
    public class ZPLCmdEG : ZPLCmd
    {
        string _D = "R:";
        string _O = "*";
        string _X = ".GRF";

        public override ZPL Name { get { return ZPL.EG; } }

        public override char Prefix { get { return '~'; } }

        /// <summary>
        /// Gets or sets the drive
        /// </summary>
        public string D { get { return _D; } set { _D = value; } }

        /// <summary>
        /// Gets or sets the object name pattern
        /// </summary>
        public string O { get { return _O; } set { _O = value; } }

        /// <summary>
        /// Gets or sets the extension
        /// </summary>
        public string X { get { return _X; } set { _X = value; } }
    }
}
