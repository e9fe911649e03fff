namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Flash Text ' ZPL Command
	/// </summary>
	public class ZPLCmdWF : ZPLCmd
	{
		/// <summary>
		/// Gets the ZPL command name parameter (WF)
		/// </summary>
		public override ZPL Name
		{
			// Only the command name is overridden. Argument parsing is inherited from ZPLCmd.
			get
			{
				return ZPL.WF;
			}
		}
	}
}
