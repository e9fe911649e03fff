using System.Collections.Generic;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Write Configuration' ZPL Command
	/// </summary>
	public class ZPLCmdWC : ZPLCmd
	{
		internal List<string> entries;

		/// <summary>
		/// Gets the ZPL command name parameter (WC)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.WC;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// This command always reports that it carries parameters.
		/// </summary>
		internal override bool _isCommandWithParams
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region ZPLCmd Members


		/// <summary>
		/// This command is recognized after a '~' prefix.
		/// </summary>
		public override char Prefix
		{
			get { return '~'; }
		}

		#endregion
	}
}
