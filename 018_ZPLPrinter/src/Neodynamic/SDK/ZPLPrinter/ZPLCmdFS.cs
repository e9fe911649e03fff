namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field separator (^FS): ends a field.
    /// </summary>
    public class ZPLCmdFS : ZPLCmd
    {
        public override ZPL Name { get { return ZPL.FS; } }
    }
}
