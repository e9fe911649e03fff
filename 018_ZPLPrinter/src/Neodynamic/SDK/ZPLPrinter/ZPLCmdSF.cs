using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdSF : ZPLCmd
    {
        internal int extraCount;

        string _A = string.Empty;
        string _B = string.Empty;

		/// <summary>
		/// Creates a new instance of ZPLCmdSF object
		/// </summary>
		public ZPLCmdSF() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.SF;} }
				
		/// <summary>
		/// Gets or sets the mask string
		/// </summary>
		public string Mask { get { return _A; } set { _A = value; } }
				
		/// <summary>
		/// Gets or sets the fallback string
		/// </summary>
		public string Fallback { get { return _B; } set { _B = value; } }


		/// <summary>
		/// Unlike the other parsers, empty fields are not skipped: ",X" sets Mask to an empty
		/// string.
		/// </summary>
		internal override void ParseArguments(string rawData, char separator)
		{
			string[] data = rawData.Split(separator);
						
			// Split always returns at least one element, so Mask is always replaced.
			if (data.Length > 0)
                this.Mask = data[0];

            if (data.Length > 1)
                this.Fallback = data[1];
		}
	}
}
