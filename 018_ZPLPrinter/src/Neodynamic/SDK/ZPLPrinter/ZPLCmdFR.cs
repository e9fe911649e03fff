namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Field reverse print (^FR): the next field is drawn white on black.
    /// </summary>
    public class ZPLCmdFR : ZPLCmd
    {
        public override ZPL Name { get { return ZPL.FR; } }
    }
}
