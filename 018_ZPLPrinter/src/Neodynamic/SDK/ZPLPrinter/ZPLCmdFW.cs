/*
 * Holds a default orientation letter and a justification code parsed from a two-part argument
 * string. The orientation is checked against a list from StringTable.buo, and justification
 * accepts only the codes 0, 1 and 2.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter

{
	public class ZPLCmdFW : ZPLCmd
	{
		private int justification;

		private char orientation = 'N';

		public override ZPL Name
		{
			get
			{
				return ZPL.FW;
			}
		}

		public char Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				this.orientation = value;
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

		public ZPLCmdFW()
		{
            
		}

		internal override void ParseArguments(string arguments, char separator)
		{
			string validOrientations = StringTable.buo(-1374001970);
			string[] parts = arguments.Replace(StringTable.buo(-1373929785), string.Empty).Split(new char[] { separator });
			if (parts.Length != 0 && !string.IsNullOrWhiteSpace(parts[0]))
			{
				// The first character of part one is uppercased, so 'r' becomes 'R'. A letter
				// absent from the allowed list reverts to 'N'.
				this.Orientation = parts[0].ToUpperInvariant()[0];
				if (validOrientations.IndexOf(this.Orientation) == -1)
				{
					this.Orientation = 'N';
				}
			}
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				// Only the leading character of the trimmed part is read. Any other leading
				// character keeps the prior value, which is zero by default.
				string value = parts[1].Trim();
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
