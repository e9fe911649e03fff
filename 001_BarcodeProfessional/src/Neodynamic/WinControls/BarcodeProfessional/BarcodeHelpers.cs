/*
 * Static helpers used by the barcode renderers. They convert lengths between inches, mils,
 * centimeters and millimeters, round lengths to whole printer dots, test ASCII characters, and
 * provide small utilities for colors, byte arrays and design-time detection. RoundToGrid chains
 * ToInches, the dot size 1/dpi and Convert, so all three must handle the same unit values.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	internal sealed class BarcodeHelpers
	{
		/// <summary>
		/// One shared generator, so RandomColor draws successive values from a single sequence
		/// instead of creating a new generator per call.
		/// </summary>
		private static readonly Random random = new Random();

		/// <summary>
		/// Unit values not listed in the switch fall through and return 0. Example: 50 mils gives
		/// 0.05 inches.
		/// </summary>
		internal static double ToInches(BarcodeUnit unit, double value)
		{
			var result = 0.0;
			switch (unit)
			{
				case BarcodeUnit.Inch:
					result = value;
					break;

				case BarcodeUnit.Mils:
					result = value / 1000.0;
					break;

				case BarcodeUnit.Centimeter:
					result = value / 2.54;
					break;

				case BarcodeUnit.Millimeter:
					result = value / 25.4;
					break;
			}
			return result;
		}

		/// <summary>
		/// Holds a direct factor for each of the sixteen pairs of the four units; any other unit
		/// value returns 0. Example: 2 cm to mils is 2 × 393.700787 ≈ 787.4.
		/// </summary>
		internal static double Convert(BarcodeUnit fromUnit, double value, BarcodeUnit toUnit)
		{
			double result = 0.0;
			switch (fromUnit)
			{
				case BarcodeUnit.Inch:
					switch (toUnit)
					{
						case BarcodeUnit.Inch:
							result = value;
							break;

						case BarcodeUnit.Mils:
							result = value * 1000.0;
							break;

						case BarcodeUnit.Centimeter:
							result = value * 2.54;
							break;

						case BarcodeUnit.Millimeter:
							result = value * 25.4;
							break;
					}
					break;

				case BarcodeUnit.Mils:
					switch (toUnit)
					{
						case BarcodeUnit.Inch:
							result = value * 0.001;
							break;

						case BarcodeUnit.Mils:
							result = value;
							break;

						case BarcodeUnit.Centimeter:
							result = value * 0.00254;
							break;

						case BarcodeUnit.Millimeter:
							result = value * 0.0254;
							break;
					}
					break;

				case BarcodeUnit.Centimeter:
					switch (toUnit)
					{
						case BarcodeUnit.Inch:
							result = value * 0.393700787;
							break;

						case BarcodeUnit.Mils:
							result = value * 393.700787;
							break;

						case BarcodeUnit.Centimeter:
							result = value;
							break;

						case BarcodeUnit.Millimeter:
							result = value * 10.0;
							break;
					}
					break;

				case BarcodeUnit.Millimeter:
					switch (toUnit)
					{
						case BarcodeUnit.Inch:
							result = value * 0.0393700787;
							break;

						case BarcodeUnit.Mils:
							result = value * 39.3700787;
							break;

						case BarcodeUnit.Centimeter:
							result = value * 0.1;
							break;

						case BarcodeUnit.Millimeter:
							result = value;
							break;
					}
					break;
			}
			return result;
		}

		internal static int ToDots(double value, double dpi)
		{
			// Midpoints round away from zero: 0.5 inch at 203 dpi is 101.5 dots and becomes 102.
			return (int)Math.Round(value * dpi, 0, MidpointRounding.AwayFromZero);
		}

		internal static string Reverse(string text)
		{
			// A null text throws on ToCharArray.
			char[] charArray = text.ToCharArray();
			Array.Reverse(charArray);
			return new string(charArray);
		}

		internal static bool IsDigit(char c)
		{
			// Only ASCII '0'–'9' count, unlike char.IsDigit, which also accepts other Unicode
			// decimal digits.
			if (c >= '0')
				return c <= '9';
			else
				return false;
		}

		internal static bool IsUpperAlpha(char c)
		{
			if (c >= 'A')
				return c <= 'Z';
			else
				return false;
		}

		internal static bool IsLowerAlpha(char c)
		{
			if (c >= 'a')
				return c <= 'z';
			else
				return false;
		}

		internal static int[] ToIntArray(byte[] bytes)
		{
			if (bytes == null) {
				return null;
			}

			int[] destinationArray = new int[bytes.Length];
			// Array.Copy widens each byte to an int, so every element stays in 0–255.
			Array.Copy(bytes, destinationArray, bytes.Length);
			return destinationArray;
		}

		internal static Color RandomColor()
		{
			int alpha = 96;
			// The upper bound of Random.Next is exclusive, so each component is 0–254, while alpha
			// is fixed at 96.
			int red = random.Next(0, byte.MaxValue);
			int green = random.Next(0, byte.MaxValue);
			int blue = random.Next(0, byte.MaxValue);
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static double RoundToGrid(double value, BarcodeUnit unit, double dpi)
		{
			// Example: 0.1 mm at 300 dpi is 0.003937 in, or 1.18 dots. That rounds to 1 dot and
			// returns 0.0847 mm.
			double num1 = 1.0 / dpi;
			int num2 = (int) Math.Round(ToInches(unit, value) / num1, 0, MidpointRounding.AwayFromZero);
			// A positive value too small for one dot is forced up to one dot so it never vanishes;
			// zero and negative values are not bumped.
			if (num2 == 0 && value > 0.0) {
				num2 = 1;
			}
			return Convert(BarcodeUnit.Inch, num2 * num1, unit);
		}

		internal static bool IsInDesignMode(Control control)
		{
			// Walks the parent chain because the site that reports design mode may belong to an
			// ancestor rather than to the control itself.
			for (Control current = control; current != null; current = current.Parent) {
				if (current.Site != null && current.Site.DesignMode)
					return true;
			}
			// When no site reports design mode, falls back to comparing the current process name
			// with a resource string.
			return Process.GetCurrentProcess().ProcessName == ResourceStrings.GetString(-1988607430);
		}
	}
}
