using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdSL : ZPLCmd
	{
		string _A = "ARIAL.TTF";
		int _B = 1;

		/// <summary>
		/// Creates a new instance of ZPLCmdSL object
		/// </summary>
		public ZPLCmdSL() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.SL;} }
				
		/// <summary>
		/// Gets or sets the language value
		/// </summary>
		public string Language { get { return _A; } set { _A = value; } }

		/// <summary>
		/// Gets or sets the level value (1 to 18)
		/// </summary>
		public int Level { get { return _B; } set { _B = value; } }


		internal override void ParseArguments(string rawData, char separator)
		{
            int ff;
			string[] data = rawData.Split(separator);

			if (data.Length > 0)
			{
				// A blank first field keeps the default language.
				if (!string.IsNullOrWhiteSpace(data[0]))
					this.Language = data[0];
			}
						
			if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
			{
				try
				{
					// A level outside 1 to 18 maps to 1; a non-number throws and is swallowed,
					// leaving Level unchanged.
					var tmp = int.Parse(data[1]); 				
                    ff = (tmp <= 0 || tmp >= 19) ? 1 : tmp;
					this.Level = ff;
				} catch { }
			}
		}
	}
}
