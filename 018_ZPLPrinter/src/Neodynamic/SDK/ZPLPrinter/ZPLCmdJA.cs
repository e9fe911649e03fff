namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Tilde command: only the name and the '~' prefix are overridden here.
    /// </summary>
    public class ZPLCmdJA : ZPLCmd
    {
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.JA;} }

        /// <summary>
        /// Gets the prefix character in the actual form 
        /// </summary>
        public override char Prefix { get { return '~';} }

    }
}
