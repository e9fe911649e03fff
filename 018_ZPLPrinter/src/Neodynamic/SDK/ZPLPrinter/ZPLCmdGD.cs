/*
 * Holds width, height, thickness and two color letters for a drawn shape, parsed from up to five
 * separator-delimited parts after a StringTable.buo string is removed. Each numeric part is read
 * through ChecksumHelper.ReadValueF and passed through Math.Abs. Blank or missing parts leave
 * values unchanged.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter

{
	public class ZPLCmdGD : ZPLCmd
	{
		private float width;

		private float height;

		private float thickness;

		/// <summary>
		/// Color defaults to 'B' and BackgroundColor to 'R'. Neither is validated when parsed.
		/// </summary>
		private char color = 'B';

		private char backgroundColor = 'R';

		public override ZPL Name
		{
			get
			{
				return ZPL.GD;
			}
		}

		internal override bool IsFieldContent()
		{
			return true;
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

		public float Thickness
		{
			get
			{
				return this.thickness;
			}
			set
			{
				this.thickness = value;
			}
		}

		public char Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		public char BackgroundColor
		{
			get
			{
				return this.backgroundColor;
			}
			set
			{
				this.backgroundColor = value;
			}
		}

		public ZPLCmdGD()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			// An argument string with no separator yields a single part, so only Width can change.
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					this.Width = Math.Abs(ChecksumHelper.ReadValueF(parts[0], this.Width, true));
				}
			}
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				this.Height = Math.Abs(ChecksumHelper.ReadValueF(parts[1], this.Height, true));
			}
			if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
			{
				this.Thickness = Math.Abs(ChecksumHelper.ReadValueF(parts[2], this.Thickness, true));
			}
			if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
			{
				// Each color keeps only the uppercased first character of its part, so 'black'
				// stores 'B'.
				this.Color = parts[3].ToUpperInvariant()[0];
			}
			if (parts.Length > 4 && !string.IsNullOrWhiteSpace(parts[4]))
			{
				this.BackgroundColor = parts[4].ToUpperInvariant()[0];
			}
		}
	}
}
