using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Recall Format' ZPL Command
	/// </summary>
	public class ZPLCmdXF : ZPLCmd
	{
		string _d = "E:";
		string _o = "";
		string _x = ".ZPL";

		public ZPLCmdXF()
		{
		}

		/// <summary>
		/// Gets the ZPL command name parameter (XF)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.XF;
			}
		}

		/// <summary>
		/// Gets or sets the device which can be R: R Drive, E: E Drive, B: B Drive
		/// </summary>
		public string Drive
		{
			get { return _d; }
			set
			{
				_d = value;
			}
		}

		/// <summary>
		/// Gets or sets the object. 24 alphabetic characters maximum.
		/// Can include device:object name.extension
		/// </summary>
		public string Path
		{
			get { return _o; }
			set
			{
				_o = value;
			}
		}

		/// <summary>
		/// Gets or sets the object extension. 3 alphabetic characters maximum (Always use '.ZPL').
		/// </summary>
		public string Extension
		{
			get { return _x; }
			set
			{
				_x = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// Tildes are stripped, and then the first field is split into drive, name and extension.
		/// Without a colon, the drive defaults to "E:".
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			int idx;
			int extensionPos;

			var args = paramsString.Replace(@"~", string.Empty).Split(new char[] { delimiter });
			if (args.Length > 0)
			{
				if (!string.IsNullOrWhiteSpace(args[0]))
				{
					idx = args[0].IndexOf(':');
					if (idx < 0)
					{
						args[0] = @"E:" + args[0];
						idx = args[0].IndexOf(':');
					}

					// LastIndexOf picks the final dot, so "A.B.ZPL" yields the extension ".ZPL".
					extensionPos = args[0].LastIndexOf('.');

					this.Drive = args[0].Substring(0, idx + 1).ToUpperInvariant();

					// A field holding only a drive, like "R:", keeps the previous Path.
					if (idx < args[0].Length - 1)
					{
						if (extensionPos > 2)
							this.Path = args[0].Substring(idx + 1, extensionPos - 2).ToUpperInvariant();
						else
							this.Path = args[0].Substring(idx + 1).ToUpperInvariant();
					}

					// The extension keeps its dot. With no dot, or a trailing dot, the ".ZPL"
					// default stays.
					if (extensionPos > 0 && extensionPos < args[0].Length - 1)
						this.Extension = args[0].Substring(extensionPos).ToUpperInvariant();
				}
			}
		}
		#endregion
	}
}
