using System;
using System.Globalization;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Serial Number' ZPL Command
	/// </summary>
	public class ZPLCmdSN : ZPLCmd
	{
		internal int pendingCount;
		string _ssv = "N";
		string _sss = "1";
		char _ss = 'N';
		public ZPLCmdSN()
		{
		}

		/// <summary>
		/// Gets the ZPL command name parameter (SN)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.SN;
			}
		}

		/// <summary>
		/// Gets or sets the initail serial nuber (ssv Data param)
		/// </summary>
		public string StartValue
		{
			get { return _ssv; }
			set
			{
				_ssv = value;
			}
		}
		/// <summary>
		/// Gets or sets the serial number increment by (sss Data param)
		/// It could be a positive or negative value
		/// </summary>
		public string Increment
		{
			get { return _sss; }
			set
			{
				_sss = value;
			}
		}
		/// <summary>
		/// Gets or sets whether or not to zero pad serial numbers (ss Data param)
		/// </summary>
		public char LeadingZeros
		{
			get { return _ss; }
			set
			{
				_ss = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// Fields are positional: start value, increment, then the zero-padding flag. A missing
		/// increment keeps its default of "1", the zero-padding flag its default of "N".
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			var args = paramsString.Split(new char[] { delimiter });

			if (args.Length > 0)
				StartValue = args[0];
			// An increment that is blank or does not parse as a number is stored as "1", so
			// Increment always holds numeric text.
			if (args.Length > 1)
				Increment = StringExtensions.TryParseNumber(args[1], NumberStyles.Number, null) ? args[1] : "1";
			// Only the first character of the padding flag is kept, upper-cased. An empty third
			// field leaves the default.
			if (args.Length > 2 && args[2].Length > 0)
				LeadingZeros = args[2].ToUpperInvariant()[0];
		}
		#endregion
	}
}
