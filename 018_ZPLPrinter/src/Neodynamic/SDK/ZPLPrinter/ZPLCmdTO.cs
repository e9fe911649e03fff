using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Transfer Object' ZPL Command
	/// </summary>
	public class ZPLCmdTO : ZPLCmd
	{
		string _so = "";
		string _sx = "";
		string _sd = "E:";
		string _do = string.Empty;
		string _dx = string.Empty;
		string _dd = "E:";

		public ZPLCmdTO()
		{
		}

		/// <summary>
		/// Gets the ZPL command name parameter (TO)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.TO;
			}
		}

		/// <summary>
		/// Gets or sets the source device which can be R: R Drive, E: E Drive, B: B Drive
		/// </summary>
		public string SourceDrive
		{
			get { return _sd; }
			set
			{
				_sd = value;
			}
		}

		/// <summary>
		/// Gets or sets the source object. 24 alphabetic characters maximum.
		/// Can include device:object name.extension
		/// </summary>
		public string SourcePath
		{
			get { return _so; }
			set
			{
				_so = value;
			}
		}

		/// <summary>
		/// Gets or sets the source object extension. 3 alphabetic characters maximum.
		/// </summary>
		public string SourceExtension
		{
			get { return _sx; }
			set
			{
				_sx = value;
			}
		}


		/// <summary>
		/// Gets or sets the destination device which can be R: R Drive, E: E Drive, B: B Drive 
		/// </summary>
		public string DestinationDrive
		{
			get { return _dd; }
			set
			{
				_dd = value;
			}
		}

		/// <summary>
		/// Gets or sets the destination object. 24 alphabetic characters maximum.
		/// Can include device:object name.extension.
		/// </summary>
		public string DestinationPath
		{
			get { return _do; }
			set
			{
				_do = value;
			}
		}

		/// <summary>
		/// Gets or sets the destination object extension. 3 alphabetic characters maximum.
		/// </summary>
		public string DestinationExtension
		{
			get { return _dx; }
			set
			{
				_dx = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// A source without a colon gets drive "R:", and a destination without one gets "E:". A
		/// blank field leaves that side's previous values.
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			int idx;
			int extensionPos;

			var args = paramsString.Split(new char[] { delimiter });
			if (args.Length > 0)
			{
				if (!string.IsNullOrWhiteSpace(args[0]))
				{
					// The drive is everything up to and including the first colon, upper-cased.
					// For example, "e:logo.grf" gives "E:".
					idx = args[0].IndexOf(':');
					if (idx < 0)
					{
						// With the prefix added, every name is drive-qualified, so the colon is
						// always found on the second search.
						args[0] = @"R:" + args[0];
						idx = args[0].IndexOf(':');
					}

					extensionPos = args[0].LastIndexOf('.');

					this.SourceDrive = args[0].Substring(0, idx +1).ToUpperInvariant();
					
					// A field that is only a drive, such as "R:", leaves SourcePath unchanged.
					if (idx < args[0].Length - 1)
					{
						if (extensionPos > 2)
							this.SourcePath = args[0].Substring(idx+1, extensionPos - 2).ToUpperInvariant();
						else
							this.SourcePath = args[0].Substring(idx + 1).ToUpperInvariant();
					}

					// The extension keeps its leading dot, e.g. ".GRF". A name with no dot, or
					// with nothing after its last dot, keeps the previous extension.
					if (extensionPos > 0 && extensionPos < args[0].Length - 1)
						this.SourceExtension = args[0].Substring(extensionPos).ToUpperInvariant();
				}
			}

			if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
			{
				idx = args[1].IndexOf(':');
				if (idx < 0)
				{
					// A destination with no drive lands on "E:", unlike the source, which assumes
					// "R:".
					args[1] = @"E:" + args[1];
					idx = args[1].IndexOf(':');
				}

				extensionPos = args[1].LastIndexOf('.');

				this.DestinationDrive = args[1].Substring(0, idx + 1).ToUpperInvariant();

				if (idx < args[1].Length - 1)
				{
					if (extensionPos > 2)
						this.DestinationPath = args[1].Substring(idx + 1, extensionPos - 2).ToUpperInvariant();
					else
						this.DestinationPath = args[1].Substring(idx + 1).ToUpperInvariant();
				}

				if (extensionPos > 0 && extensionPos < args[1].Length - 1)
					this.DestinationExtension = args[1].Substring(extensionPos).ToUpperInvariant();
			}


		}
		#endregion
	}
}
