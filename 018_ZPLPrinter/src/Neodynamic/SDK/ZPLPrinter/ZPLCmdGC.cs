/*
 * Holds a diameter, a line thickness and a color letter, read from up to three positional parts of
 * the argument string. Blank parts keep their earlier values, and numeric parts are made
 * non-negative with Math.Abs.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdGC : ZPLCmd
	{
		private float diameter;

		private float thickness;

		/// <summary>
		/// Defaults to 'B' until a third part is parsed.
		/// </summary>
		private char color = 'B';

		public override ZPL Name
		{
			get
			{
				return ZPL.GC;
			}
		}

		internal override bool IsFieldContent()
		{
			return true;
		}

		public float Diameter
		{
			get
			{
				return this.diameter;
			}
			set
			{
				this.diameter = value;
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

		public ZPLCmdGC()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					this.Diameter = Math.Abs(ChecksumHelper.ReadValueF(parts[0], this.Diameter, true));
				}
			}
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				this.Thickness = Math.Abs(ChecksumHelper.ReadValueF(parts[1], this.Thickness, true));
			}
			if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
			{
				// Any letter is accepted; only its uppercased first character is stored.
				this.Color = parts[2].ToUpperInvariant()[0];
			}
		}
	}
}
