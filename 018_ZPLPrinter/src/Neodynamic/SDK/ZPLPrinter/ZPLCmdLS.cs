namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdLS : ZPLCmd
	{
		float _A;
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.LS;} }
				
		/// <summary>
		/// Gets or sets the suggested left shift
		/// </summary>
		public float LeftMargin { get { return _A; } set { _A = value; } }
				

		internal override void ParseArguments(string rawData, char separator)
		{
			// Unlike label home and length, the sign is kept: a negative shift stays negative.
			if (!string.IsNullOrWhiteSpace(rawData))
                this.LeftMargin = ChecksumHelper.ReadValueF(rawData, this.LeftMargin, true);
		}
	}
}
