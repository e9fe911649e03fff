/*
 * A property-free command whose name is ZPL.HD and whose Prefix returns '~'.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
  public class ZPLCmdHD : ZPLCmd
  {
    public override ZPL Name
    {
      get
      {
        return ZPL.HD;
      }
    }

    public override char Prefix
    {
      get
      {
        return '~';
      }
    }
  }
}
