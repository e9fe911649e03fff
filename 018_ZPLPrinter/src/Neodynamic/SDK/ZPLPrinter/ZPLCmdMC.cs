using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdMC : ZPLCmd
	{
		internal static string defaultValue = "WARNING_INSTANCE_REPLACE_SHAREDDRIVE_KEY";

		char _A = 'Y';

		/// <summary>
		/// Creates a new instance of ZPLCmdMC object
		/// </summary>
		public ZPLCmdMC() : base() 
		{
		}
                				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.MC;} }
				
		/// <summary>
		/// Gets or sets a value that specifies if the option is enabled (Y | N)
		/// </summary>
		public char Enabled { get { return _A; } set { _A = value; } }
				

		internal override void ParseArguments(string rawData, char separator)
		{
			// Only the uppercased first character is kept, so "no" gives 'N'; blank input keeps
			// 'Y'.
			if (!string.IsNullOrWhiteSpace(rawData))
				this.Enabled = rawData.ToUpperInvariant()[0];
		}
	}
}
