namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdLT : ZPLCmd
	{
		float _X;
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.LT;} }
				
		/// <summary>
		/// Gets or sets the label top offset value
		/// </summary>
		public float LabelTop { get { return _X; } set { _X = value; } }


		internal override void ParseArguments(string rawData, char separator)
		{
			// The sign is kept, so -20 stays -20; blank input leaves LabelTop unchanged.
			if (!string.IsNullOrWhiteSpace(rawData))
                this.LabelTop = ChecksumHelper.ReadValueF(rawData, this.LabelTop, true);
		}
	}
}
