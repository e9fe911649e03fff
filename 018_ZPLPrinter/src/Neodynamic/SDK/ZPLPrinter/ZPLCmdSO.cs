/*
 * Parses the Set Offset ZPL command's parameter string, split on the delimiter, into seven integer
 * properties taken in order: Mode, Direction, Count, Width, Height, Spacing and Offset. Each field
 * that is missing, blank or rejected by int.Parse leaves its property unchanged, which is 0 for a
 * new instance.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Set Offset' ZPL Command
	/// </summary>
	public class ZPLCmdSO : ZPLCmd
	{
		int _a;
		int _b;
		int _c;
		int _d;
		int _e;
		int _f;
		int _g;

		/// <summary>
		/// Gets the ZPL command name parameter (SO)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.SO;
			}
		}

		public int Mode
		{
			get { return _a; }
			set
			{
				_a = value;
			}
		}
		public int Direction
		{
			get { return _b; }
			set
			{
				_b = value;
			}
		}
		public int Count
		{
			get { return _c; }
			set
			{
				_c = value;
			}
		}
		public int Width
		{
			get { return _d; }
			set
			{
				_d = value;
			}
		}
		public int Height
		{
			get { return _e; }
			set
			{
				_e = value;
			}
		}
		public int Spacing
		{
			get { return _f; }
			set
			{
				_f = value;
			}
		}
		public int Offset
		{
			get { return _g; }
			set
			{
				_g = value;
			}
		}


		#region ZPLCmd Members

		internal override void ParseArguments(string paramsString, char delimiter)
		{
			int idx;
			// Tildes are removed from the whole string before splitting, so none reach int.Parse.
			var args = paramsString.Replace(@"~", string.Empty).Split(new char[] { delimiter });

			if (args.Length > 0)
			{
				if (!string.IsNullOrWhiteSpace(args[0]))
				{
					try
					{
						// Only the first character is read: "3X" yields Mode 3, while "5" yields
						// Mode 0; a non-digit first character throws, is swallowed, and leaves
						// Mode unchanged.
						idx = int.Parse(args[0].Substring(0, 1));
						Mode = (idx == 2 || idx == 3) ? idx : 0;
					}
					catch { }
				}
			}

			// The remaining fields follow one pattern: blank or non-integer text, such as "1.5",
			// keeps the current value.
			if (args.Length > 1 && !string.IsNullOrWhiteSpace(args[1]))
			{
				try
				{
					Direction = int.Parse(args[1]);
				}
				catch { }
			}

			if (args.Length > 2 && !string.IsNullOrWhiteSpace(args[2]))
			{
				try
				{
					Count = int.Parse(args[2]);
				}
				catch { }
			}

			if (args.Length > 3 && !string.IsNullOrWhiteSpace(args[3]))
			{
				try
				{
					Width = int.Parse(args[3]);
				}
				catch { }
			}

			if (args.Length > 4 && !string.IsNullOrWhiteSpace(args[4]))
			{
				try
				{
					Height = int.Parse(args[4]);
				}
				catch { }
			}

			if (args.Length > 5 && !string.IsNullOrWhiteSpace(args[5]))
			{
				try
				{
					Spacing = int.Parse(args[5]);
				}
				catch { }
			}

			if (args.Length > 6 && !string.IsNullOrWhiteSpace(args[6]))
			{
				try
				{
					Offset = int.Parse(args[6]);
				}
				catch { }
			}
		}
		#endregion
	}
}
