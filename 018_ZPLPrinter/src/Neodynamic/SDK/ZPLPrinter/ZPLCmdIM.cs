using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdIM : ZPLCmd
	{
		string _D = "0:";
		string _O = ".NRF";
		string _X = ".GRF";

		/// <summary>
		/// Creates a new instance of ZPLCmdIM object
		/// </summary>
		public ZPLCmdIM() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.IM;} }

		internal override bool RequiresStoredImage()
		{
			return true;
		}
				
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
		/// Splits the first field into drive, name and extension; anything after it is ignored.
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
                        // A bare name gets the 0: drive prepended, e.g. "LOGO.GRF" becomes
                        // "0:LOGO.GRF".
                        data[0] = "0:" + data[0];
						idxDevice = data[0].IndexOf(':');
					}

					// A dot that is the last character leaves Extension at its default.
					int idxExt = data[0].LastIndexOf('.');

					this.Drive = data[0].Substring(0, idxDevice + 1).ToUpperInvariant();

					//set file name
					if (idxDevice < data[0].Length - 1)
					{
						// "R:LOGO.GRF" gives FileName "LOGO"; a name with no dot is taken whole
						// after the colon.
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
		}
	}
}
