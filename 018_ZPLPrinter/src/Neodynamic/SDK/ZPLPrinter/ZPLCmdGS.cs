/*
 * Holds a symbol character with a height and a width, parsed from up to three positional parts of
 * the arguments. The symbol keeps only its uppercased first character and starts as the null
 * character. Height and width are made non-negative with Math.Abs, and blank parts leave values
 * unchanged.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdGS : ZPLCmd
	{
		private char symbol;

		private float height;

		private float width;

		public override ZPL Name
		{
			get
			{
				return ZPL.GS;
			}
		}

		public char Symbol
		{
			get
			{
				return this.symbol;
			}
			set
			{
				this.symbol = value;
			}
		}

		public float Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		public float Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					this.Symbol = parts[0].ToUpperInvariant()[0];
				}
			}
			// Height comes from the second part and width from the third, the reverse of the
			// property order.
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				this.Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], this.Height, true));
			}
			if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
			{
				this.Width = Math.Abs(ChecksumHelper.ReadValueF(parts[2], this.Width, true));
			}
		}
	}
}
