namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Only the command name is overridden; no fields are parsed here.
    /// </summary>
    public class ZPLCmdRQ : ZPLCmd
    {
        /// <summary>
        /// Gets the object's name
        /// </summary>
        public override ZPL Name { get { return ZPL.RQ;} }
    }
}
