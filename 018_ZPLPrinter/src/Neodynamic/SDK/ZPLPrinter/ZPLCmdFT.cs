/*
 * Holds a field position as X and Y coordinates plus a justification code, filled from a
 * separator-delimited argument string. ParseArguments removes a StringTable.buo string from the
 * text, splits it, and reads up to three positional parts. A part that is missing or blank leaves
 * its property unchanged.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdFT : ZPLCmd
	{
		/// <summary>
		/// All three fields start at -1. Parsed values can't be negative, so a -1 left after
		/// parsing means no value was given for that field.
		/// </summary>
		private float positionX = -1f;

		private float positionY = -1f;

		private int justification = -1;

		public override ZPL Name
		{
			get
			{
				return ZPL.FT;
			}
		}

		public float PositionX
		{
			get
			{
				return this.positionX;
			}
			set
			{
				this.positionX = value;
			}
		}

		public float PositionY
		{
			get
			{
				return this.positionY;
			}
			set
			{
				this.positionY = value;
			}
		}

		public int Justification
		{
			get
			{
				return this.justification;
			}
			set
			{
				this.justification = value;
			}
		}

		public ZPLCmdFT()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					// A leading minus is cut off before reading and Math.Abs is applied
					// afterwards, so '-50' reaches ReadValueF as '50'.
					if (parts[0][0] == '-')
					{
						parts[0] = parts[0].Substring(1);
					}

                    this.PositionX = Math.Abs(ChecksumHelper.ReadValueF(parts[0], this.PositionX, true));
				}
			}
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				if (parts[1][0] == '-')
				{
					parts[1] = parts[1].Substring(1);
				}

                this.PositionY = Math.Abs(ChecksumHelper.ReadValueF(parts[1], this.PositionY, true));
			}
			if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
			{
				// Only the first character of the trimmed part counts, so ' 1x' sets 1. A part
				// starting with anything but 0, 1 or 2 keeps the prior justification.
				string value = parts[2].Trim();
				if (value[0] == '0')
				{
					this.Justification = 0;
					return;
				}
				if (value[0] == '1')
				{
					this.Justification = 1;
					return;
				}
				if (value[0] == '2')
				{
					this.Justification = 2;
				}
			}
		}
	}
}
