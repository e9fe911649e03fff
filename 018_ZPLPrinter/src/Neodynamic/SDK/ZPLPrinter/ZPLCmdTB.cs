using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Text Block' ZPL Command
	/// </summary>
	public class ZPLCmdTB : ZPLCmd
	{
		char _a;
		float _b = 1f;
		float _c = 1f;

		public ZPLCmdTB()
		{
		}

		/// <summary>
		/// Gets the ZPL command name parameter (TB)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.TB;
			}
		}

		/// <summary>
		/// Gets or sets the print orientation - R: Right (180°), N: Normal, B: Bottom up (270°), I: Invert
		/// </summary>
		public char Justification
		{
			get { return _a; }
			set
			{
				_a = value;
			}
		}

		/// <summary>
		/// Gets or sets the block width in dots (1 to 9,999 dots)
		/// </summary>
		public float Width
		{
			get { return _b; }
			set
			{
				_b = value;
			}
		}
		/// <summary>
		/// Gets or sets the block height in dots (1 to 9,999 dots)
		/// </summary>
		public float Height
		{
			get { return _c; }
			set
			{
				_c = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// Fields are justification, width and height. Blank fields keep their current values,
		/// which start at 1 for both sizes.
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			var args = paramsString.Replace(@"~", string.Empty).Split(new char[] { delimiter });
			if (args.Length > 0)
			{
				// Only the first character is kept, upper-cased, so "right" becomes 'R'.
				if (!string.IsNullOrWhiteSpace(args[0]))
					Justification = args[0].ToUpperInvariant()[0];
			}

			// Math.Abs makes a signed size positive, so -200 becomes 200. Height gets the same
			// treatment below.
			if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
				Width = Math.Abs(ChecksumHelper.ReadValueF(args[1], Width, true));

			if (args.Length > 2 && !string.IsNullOrWhiteSpace(args[2]))
				Height = Math.Abs(ChecksumHelper.ReadValueF(args[2], Height, true));
		}
		#endregion
	}
}
