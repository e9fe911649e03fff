/*
 * Defines a command with no properties of its own, reporting ZPL.HB and a '~' prefix.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
  public class ZPLCmdHB : ZPLCmd
  {
    public override ZPL Name
    {
      get
      {
        return ZPL.HB;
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
