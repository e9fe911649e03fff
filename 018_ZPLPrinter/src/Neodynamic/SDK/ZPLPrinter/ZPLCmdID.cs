/*
 * Holds a drive, a file name and an extension parsed from the first argument part, each
 * uppercased, with defaults drawn from StringTable.buo. ParseArguments finds the colon and the
 * last dot and cuts the text into the three pieces at those points.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdID : ZPLCmd
	{
		private string drive = StringTable.buo(-1374001931);

		private string fileName = StringTable.buo(-1374002026);

		private string extension = StringTable.buo(-1374001990);

		public override ZPL Name
		{
			get
			{
				return ZPL.ID;
			}
		}

		public string Drive
		{
			get
			{
				return this.drive;
			}
			set
			{
				this.drive = value;
			}
		}

		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}

		public string Extension
		{
			get
			{
				return this.extension;
			}
			set
			{
				this.extension = value;
			}
		}

		public ZPLCmdID()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					int colonIndex = parts[0].IndexOf(':');
					// With no colon, the default drive string is prefixed and the colon position
					// is found again in the longer text.
					if (colonIndex < 0)
					{
						parts[0] = StringTable.buo(-1374001931) + parts[0];
						colonIndex = parts[0].IndexOf(':');
					}
					int dotIndex = parts[0].LastIndexOf('.');
					this.Drive = parts[0].Substring(0, colonIndex + 1).ToUpperInvariant();
					if (colonIndex < parts[0].Length - 1)
					{
						// When no dot lies past index 2, all text after the colon is the name, so
						// 'R:LOGO' gives 'LOGO'.
						if (dotIndex <= 2)
						{
							this.FileName = parts[0].Substring(colonIndex + 1).ToUpperInvariant();
						}
						else
						{
							// The length dotIndex - 2 spans from index 2 to the dot, which is the
							// name when the drive is one letter and a colon: 'R:LOGO.GRF' gives
							// 'LOGO'.
							this.FileName = parts[0].Substring(colonIndex + 1, dotIndex - 2).ToUpperInvariant();
						}
					}
					// The extension includes the dot, so that example gives '.GRF'. A dot at the
					// very end leaves the default.
					if (dotIndex > 0 && dotIndex < parts[0].Length - 1)
					{
						this.Extension = parts[0].Substring(dotIndex).ToUpperInvariant();
					}

				}
			}
		}
	}
}
