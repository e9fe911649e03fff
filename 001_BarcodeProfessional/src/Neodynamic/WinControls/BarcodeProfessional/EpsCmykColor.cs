/*
 * Stores one CMYK colour as four doubles meant to lie in 0 to 1, each set through Clamp. FromRGB
 * turns 0 to 255 channels into this form: black is 1 minus the largest normalised channel, and
 * each other channel is its remaining darkness divided by 1 minus black.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using System;
	using System.Diagnostics;

	public struct EpsCmykColor
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double black;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double cyan;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double magenta;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double yellow;

		public double Black
		{
			get
			{
				return this.black;
			}
			set
			{
				this.black = this.Clamp(value);
			}
		}

		public double Cyan
		{
			get
			{
				return this.cyan;
			}
			set
			{
				this.cyan = this.Clamp(value);
			}
		}

		public double Magenta
		{
			get
			{
				return this.magenta;
			}
			set
			{
				this.magenta = this.Clamp(value);
			}
		}

		public double Yellow
		{
			get
			{
				return this.yellow;
			}
			set
			{
				this.yellow = this.Clamp(value);
			}
		}

		public static EpsCmykColor FromRGB(byte red, byte green, byte blue)
		{
			double num = red / 255.0;
			double num2 = green / 255.0;
			double num3 = blue / 255.0;
			double num4 = 1.0 - Math.Max(Math.Max(num, num2), num3);
			// Only (0, 0, 0) reaches black 1, where the divisor 1 - black would be zero.
			if (num4 >= 1.0)
			{
				return EpsCmykColor.FromCmyk(0.0, 0.0, 0.0, 1.0);
			}
			// (255, 0, 0) gives black 0, cyan 0, magenta 1 and yellow 1.
			double b = (1.0 - num - num4) / (1.0 - num4);
			double b2 = (1.0 - num2 - num4) / (1.0 - num4);
			double b3 = (1.0 - num3 - num4) / (1.0 - num4);
			return EpsCmykColor.FromCmyk(b, b2, b3, num4);
		}

		private double Clamp(double value)
		{
			// Any value below 0 or above 1 is stored as 1, so -0.2 and 1.5 both become 1.0; NaN
			// fails both tests and is kept.
			if (value < 0.0 || value > 1.0)
			{
				return 1.0;
			}
			return value;
		}

		internal static EpsCmykColor FromCmyk(double cyan, double magenta, double yellow, double black)
		{
			return new EpsCmykColor
			{
				Black = black,
				Cyan = cyan,
				Magenta = magenta,
				Yellow = yellow
			};
		}
	}
}
