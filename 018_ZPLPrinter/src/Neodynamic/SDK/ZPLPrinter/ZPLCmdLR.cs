using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdLR : ZPLCmd
	{
		char _A = 'N';

		/// <summary>
		/// Creates a new instance of ZPLCmdLR object
		/// </summary>
		public ZPLCmdLR() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.LR;} }
				
		/// <summary>
		/// Gets or sets the label reverse printing (Y or N)
		/// </summary>
		public char ReversePrint { get { return _A; } set { _A = value; } }
				

		internal override void ParseArguments(string rawData, char separator)
		{
			// Only the uppercased first character is kept, so "yes" becomes 'Y'; empty input keeps
			// the default 'N'.
			if (!string.IsNullOrWhiteSpace(rawData))
				this.ReversePrint = rawData.ToUpperInvariant()[0];
		}
	}
}
