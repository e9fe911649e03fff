using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdIS : ZPLCmd
	{
		string _D = "0:";
		string _O = ".NRF";
		string _X = ".GRF";
		char _Y = 'Y';

		/// <summary>
		/// Creates a new instance of ZPLCmdIS object
		/// </summary>
		public ZPLCmdIS() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.IS;} }
				
		/// <summary>
		/// Gets or sets the memory device where a file is stored (R: | E: | B: | A:)
		/// </summary>
		public string Drive { get { return _D; } set { _D = value; } }

		/// <summary>
		/// Gets or sets the object's file name
		/// </summary>
		public string FileName { get { return _O; } set { _O = value; } }

		/// <summary>
		/// Gets or sets the object's file extension
		/// </summary>
		public string Extension { get { return _X; } set { _X = value; } }

		/// <summary>
		/// Gets or sets a flag (Y or N)
		/// </summary>
		public char Flag { get { return _Y; } set { _Y = value; } }



		/// <summary>
		/// Same drive, name and extension split as the image load command, plus a second field for
		/// Flag.
		/// </summary>
		internal override void ParseArguments(string rawData, char separator)
		{
			string[] data = rawData.Replace("\r\n", string.Empty).Split(separator);
			if (data.Length > 0)
			{
				if (!string.IsNullOrWhiteSpace(data[0]))
				{
					int idxDevice =  data[0].IndexOf(':');
					if (idxDevice < 0)
					{
                        // With no colon the drive 0: is assumed before the name is cut.
                        data[0] = "0:" + data[0];
						idxDevice = data[0].IndexOf(':');
					}

					int idxExt = data[0].LastIndexOf('.');

					this.Drive = data[0].Substring(0, idxDevice + 1).ToUpperInvariant();

					//set file name
					if (idxDevice < data[0].Length - 1)
					{
						// "E:PIC.GRF" yields Drive "E:", FileName "PIC" and Extension ".GRF".
						if (idxExt > 2)
							this.FileName = data[0].Substring(idxDevice + 1, idxExt - 2).ToUpperInvariant();
						else
							this.FileName = data[0].Substring(idxDevice + 1).ToUpperInvariant();
					}

					//set extension
					if (idxExt > 0 && idxExt < data[0].Length - 1)
						this.Extension = data[0].Substring(idxExt).ToUpperInvariant();
				}
			}
            // Flag takes the first character of the second field as given, not uppercased; blank
            // keeps 'Y'.
            if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
                Flag = data[1][0];
		}
	}
}
