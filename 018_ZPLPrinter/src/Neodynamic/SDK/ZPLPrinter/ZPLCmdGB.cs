/*
 * Holds a shape's width, height, line thickness, color letter and corner rounding, parsed from up
 * to five separator-delimited parts. Numeric parts go through the ChecksumHelper readers with the
 * current value passed in, then through Math.Abs, so parsed sizes are never negative. Parts left
 * blank keep their earlier values.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdGB : ZPLCmd
	{
		private float width;

		private float height;

		private float thickness;

		/// <summary>
		/// Color starts as 'B' and changes only when a fourth part is supplied.
		/// </summary>
		private char color = 'B';

		private int cornerRounding;

		public override ZPL Name
		{
			get
			{
				return ZPL.GB;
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

		public int CornerRounding
		{
			get
			{
				return this.cornerRounding;
			}
			set
			{
				this.cornerRounding = value;
			}
		}

		public ZPLCmdGB()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			// Splitting '100,,3' on a comma yields an empty second part, so Height keeps its value
			// while Width and Thickness are read.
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
				// Only the uppercased first character is kept, so 'w' becomes 'W'. No check limits
				// which letters are accepted.
				this.Color = parts[3].ToUpperInvariant()[0];
			}
			if (parts.Length > 4 && !string.IsNullOrWhiteSpace(parts[4]))
			{
				this.CornerRounding = Math.Abs(ChecksumHelper.ReadValueI(parts[4], this.CornerRounding, true));
			}
		}
	}
}
