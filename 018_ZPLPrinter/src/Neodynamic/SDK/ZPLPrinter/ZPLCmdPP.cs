namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Only the command name is overridden; it keeps no fields.
    /// </summary>
    public class ZPLCmdPP : ZPLCmd
    {
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.PP;} }

    }
}
