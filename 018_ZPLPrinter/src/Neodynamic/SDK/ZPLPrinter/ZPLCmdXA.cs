namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Start Format' ZPL Command
	/// </summary>
	public class ZPLCmdXA : ZPLCmd
	{
		/// <summary>
		/// Gets the ZPL command name parameter (XA)
		/// </summary>
		public override ZPL Name
		{
			// Only the command name is overridden. Argument parsing is inherited from ZPLCmd.
			get
			{
				return ZPL.XA;
			}
		}
	}
}
