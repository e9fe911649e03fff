/*
 * A property-free command reporting ZPL.HS and a '~' prefix.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
  public class ZPLCmdHS : ZPLCmd
  {
    public override ZPL Name
    {
      get
      {
        return ZPL.HS;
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
