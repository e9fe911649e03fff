/*
 * Holds width, height, thickness and a color letter for a drawn shape, read from up to four
 * positional parts. Blank parts keep their prior values, and numbers pass through Math.Abs so they
 * are never negative.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdGE : ZPLCmd
	{
		private float width;

		private float height;

		private float thickness;

		/// <summary>
		/// Starts as 'B'. A fourth part replaces it with that part's uppercased first character.
		/// </summary>
		private char color = 'B';

		public override ZPL Name
		{
			get
			{
				return ZPL.GE;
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

		public ZPLCmdGE()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			// Parts beyond the fourth are split off but ignored.
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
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
				this.Color = parts[3].ToUpperInvariant()[0];
			}
		}
	}
}
