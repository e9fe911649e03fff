using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Set Time' ZPL Command
	/// </summary>
	public class ZPLCmdST : ZPLCmd
	{
		int _hh;
		int _nn;
		int _mm;
		int _dd;
		int _yyyy;
		int _mo;

		/// <summary>
		/// Gets the ZPL command name parameter (ST)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.ST;
			}
		}

		/// <summary>
		/// Gets or sets a month value beginning with 01.
		/// </summary>
		public int Month
		{
			get { return _hh; }
			set
			{
				_hh = value;
			}
		}
		/// <summary>
		/// Gets or sets a day value beginning with 01.  
		/// The range for the day value is determined by the month and year values.
		/// </summary>
		public int Day
		{
			get { return _nn; }
			set
			{
				_nn = value;
			}
		}
		/// <summary>
		/// Gets or sets a four-digit year value ranging from 0000 to 9999.
		/// </summary>
		public int Year
		{
			get { return _mm; }
			set
			{
				_mm = value;
			}
		}
		/// <summary>
		/// Gets or sets an hour value in the range of 0 to 23. 
		/// </summary>
		public int Hour
		{
			get { return _dd; }
			set
			{
				_dd = value;
			}
		}
		/// <summary>
		/// Gets or sets a minute value in the range of 0 to 59.
		/// </summary>
		public int Minute
		{
			get { return _yyyy; }
			set
			{
				_yyyy = value;
			}
		}
		/// <summary>
		/// Gets or sets a second value in the range of 0 to 59.
		/// </summary>
		public int Second
		{
			get { return _mo; }
			set
			{
				_mo = value;
			}
		}

		char _m;
		/// <summary>
		/// Gets or sets the Meridiem indicator value which can be A = AM or P = PM
		/// </summary>
		public char Suffix
		{
			get { return _m; }
			set
			{
				_m = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// Tildes are removed before the text is split on the delimiter.
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			int m;
			var args = paramsString.Replace(@"~", string.Empty).Split(new char[] { delimiter });

			if (args.Length > 0)
			{
				// A blank first field leaves Month unchanged.
				if (!string.IsNullOrWhiteSpace(args[0]))
				{
					try
					{
						// Non-numeric text throws here and is caught, so Month keeps its previous
						// value.
						m = int.Parse(args[0]);
						// A month outside 1 to 12 is replaced by the current local month instead
						// of being rejected. For example, 13 becomes DateTime.Now.Month.
						Month = (m >= 1 && m <= 12) ? m : DateTime.Now.Month;
					}
					catch { }
				}
			}
		}
		#endregion
	}
}
