namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'End Format' ZPL Command
	/// </summary>
	public class ZPLCmdXZ : ZPLCmd
	{
		/// <summary>
		/// Gets the ZPL command name parameter (XZ)
		/// </summary>
		public override ZPL Name
		{
			// Only the command name is overridden. Argument parsing is inherited from ZPLCmd.
			get
			{
				return ZPL.XZ;
			}
		}
	}
}
