namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Real Time Clock' ZPL Command
	/// </summary>
	public class ZPLCmdWT : ZPLCmd
	{
		/// <summary>
		/// Gets the ZPL command name parameter (WT)
		/// </summary>
		public override ZPL Name
		{
			// Only the command name is overridden. Argument parsing is inherited from ZPLCmd.
			get
			{
				return ZPL.WT;
			}
		}
	}
}
