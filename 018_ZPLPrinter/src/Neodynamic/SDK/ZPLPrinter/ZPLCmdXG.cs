using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Recall Graphic' ZPL Command
	/// </summary>
	public class ZPLCmdXG : ZPLCmd
	{
		string _d = "E:";
		string _o = "";
		string _x = ".GRF";
		/// <summary>
		/// Both factors stay at 1 when the magnification fields are omitted or blank.
		/// </summary>
		int _magnificationX = 1;
		int _magnificationY = 1;

		public ZPLCmdXG()
		{
		}

		/// <summary>
		/// Gets the ZPL command name parameter (XG)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.XG;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// This command always reports that it carries parameters.
		/// </summary>
		internal override bool _isCommandWithParams
		{
			get
			{
				return true;
			}
		}

		#endregion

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
		/// Gets or sets the object extension. 3 alphabetic characters maximum (Always use '.GRF').
		/// </summary>
		public string Extension
		{
			get { return _x; }
			set
			{
				_x = value;
			}
		}


		/// <summary>
		/// Gets or sets the horizontal magnification factor 1 to 10.
		/// Use this parameter only when both U.S and Metric sizes are enabled.
		/// </summary>
		public int MagnificationX
		{
			get { return _magnificationX; }
			set
			{
				_magnificationX = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical magnification factor 1 to 10.
		/// Use this parameterr only when both U.S and Metric sizes are enabled.
		/// </summary>
		public int MagnificationY
		{
			get { return _magnificationY; }
			set
			{
				_magnificationY = value;
			}
		}


		#region ZPLCmd Members

		/// <summary>
		/// Field 0 is drive:name.extension, with the drive defaulting to "E:". Fields 1 and 2 are
		/// the horizontal and vertical magnification.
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

					// The final dot marks the extension, which keeps its dot: "e:logo.grf" gives
					// ".GRF". With no usable dot, the ".GRF" default stays.
					extensionPos = args[0].LastIndexOf('.');

					this.Drive = args[0].Substring(0, idx + 1).ToUpperInvariant();

					if (idx < args[0].Length - 1)
					{
						if (extensionPos > 2)
							this.Path = args[0].Substring(idx + 1, extensionPos - 2).ToUpperInvariant();
						else
							this.Path = args[0].Substring(idx + 1).ToUpperInvariant();
					}

					if (extensionPos > 0 && extensionPos < args[0].Length - 1)
						this.Extension = args[0].Substring(extensionPos).ToUpperInvariant();
				}
			}

			// Math.Abs turns a negative factor positive, so -2 gives 2. No upper clamp is applied
			// here, so 15 stays 15. MagnificationY gets the same handling.
			if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
				MagnificationX = Math.Abs(ChecksumHelper.ReadValueI(args[1], MagnificationX, true));

			if (args.Length > 2 && !string.IsNullOrWhiteSpace(args[2]))
				MagnificationY = Math.Abs(ChecksumHelper.ReadValueI(args[2], MagnificationY, true));
		}
		#endregion
	}
}
