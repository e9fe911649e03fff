/*
 * Converts barcode measurements between inches, mils, centimetres and millimetres, rounds them,
 * and snaps them to a grid of 1/deltaX inch, alongside small string, character, array and colour
 * helpers. SnapToResolution chains ToInches and ConvertUnits: it goes to inches, rounds to a whole
 * number of grid steps, and converts back to the caller's unit.
 */
using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class BarcodeUtils2
{
	static readonly Random Random = new Random();

	internal static double ToInches(BarcodeUnit unit, double measure)
	{
		// Any unit without a case below leaves the result at 0.
		double val = 0.0;
		switch (unit)
		{
			case BarcodeUnit.Inch:
				val = measure;
				break;
			case BarcodeUnit.Mils:
				val = measure / 1000.0;
				break;
			case BarcodeUnit.Centimeter:
				val = measure / 2.54;
				break;
			case BarcodeUnit.Millimeter:
				val = measure / 25.4;
				break;
		}
		return val;
	}

	internal static double ConvertUnits(BarcodeUnit unit, double measure, BarcodeUnit target)
	{
		// A source or target unit that no case handles leaves the result at 0; equal units return
		// the measure unchanged.
		double result = 0d;

		switch (unit)
		{
			case BarcodeUnit.Inch:
				switch (target)
				{
					case BarcodeUnit.Inch:
						result = measure;
						break;
					case BarcodeUnit.Mils:
						result = measure * 1000.0;
						break;
					case BarcodeUnit.Centimeter:
						result = measure * 2.54;
						break;
					case BarcodeUnit.Millimeter:
						result = measure * 25.4;
						break;
				}
				break;
			case BarcodeUnit.Mils:
				switch (target)
				{
					case BarcodeUnit.Inch:
						result = measure * 0.001;
						break;
					case BarcodeUnit.Mils:
						result = measure;
						break;
					case BarcodeUnit.Centimeter:
						result = measure * 0.00254;
						break;
					case BarcodeUnit.Millimeter:
						result = measure * 0.0254;
						break;
				}
				break;
			case BarcodeUnit.Centimeter:
				switch (target)
				{
					case BarcodeUnit.Inch:
						result = measure * 0.393700787;
						break;
					case BarcodeUnit.Mils:
						result = measure * 393.700787;
						break;
					case BarcodeUnit.Centimeter:
						result = measure;
						break;
					case BarcodeUnit.Millimeter:
						result = measure * 10.0;
						break;
				}
				break;
			case BarcodeUnit.Millimeter:
				switch (target)
				{
					case BarcodeUnit.Inch:
						result = measure * 0.0393700787;
						break;
					case BarcodeUnit.Mils:
						result = measure * 39.3700787;
						break;
					case BarcodeUnit.Centimeter:
						result = measure * 0.1;
						break;
					case BarcodeUnit.Millimeter:
						result = measure;
						break;
				}
				break;
		}
		return result;
	}

	internal static int MultiplyRounded(double measure, double res)
	{
		// Midpoints round away from zero, so 2.5 gives 3 and -2.5 gives -3 rather than the
		// banker's 2 and -2.
		return (int)Math.Round(measure * res, 0, MidpointRounding.AwayFromZero);
	}

	internal static string ReverseString(string input)
	{
		char[] offsetsInChars = input.ToCharArray();
		// Both names refer to the same array, so reversing it in place also reverses
		// offsetsInChars, which is what gets returned; "abc" becomes "cba".
		char[] offsetsInReverse = offsetsInChars;
		Array.Reverse(offsetsInReverse);
		return new string(offsetsInChars);
	}

	internal static bool IsDigit(char c)
	{
		return (c >= '0' && c <= '9');
	}

	internal static bool IsUpperLetter(char c)
	{
		return (c >= 'A' && c <= 'Z');
	}

	internal static bool IsLowerLetter(char c)
	{
		return (c >= 'a' && c <= 'z');
	}

	/// <summary>
	/// Make a copy of the specified array collection.
	/// </summary>
	internal static int[] ToIntArray(byte[] arrayBytes)
	{
		if (arrayBytes == null)
		{
			return null;
		}

		int[] bars = new int[arrayBytes.Length];
		// Array.Copy widens each byte to an int, so every value stays in 0 to 255.
		Array.Copy(arrayBytes, bars, arrayBytes.Length);

		return bars;
	}

	/// <summary>
	/// Creates a random color.
	/// </summary>
	internal static System.Drawing.Color RandomColor()
	{
		// The upper bound of Next is exclusive, so each channel falls in 0 to 254; alpha 96 keeps
		// the colour partly see-through.
		int red = Random.Next(0, 255);
		int green = Random.Next(0, 255);
		int blue = Random.Next(0, 255);

		int alpha = 96;
		return System.Drawing.Color.FromArgb(alpha, red, green, blue);
	}

	internal static double SnapToResolution(double actualVal, BarcodeUnit unit, double deltaX)
	{
		// oneMil is one grid step in inches; with deltaX 300 it is 1/300 inch.
		double oneMil = 1.0 / deltaX;

		// Counts whole steps: 1 mm with deltaX 300 is 0.03937 in, or 11.81 steps, which rounds to
		// 12; the return then turns that into 12/300 = 0.04 in, or 1.016 mm.
		int actualValInMils = (int)Math.Round(ToInches(unit, actualVal) / oneMil, 0, MidpointRounding.AwayFromZero);
		// A positive value too small to reach half a step is kept at one step rather than
		// vanishing; zero and negative values keep their rounded count.
		if (actualValInMils == 0)
		{
			if (actualVal > 0)
			{
				actualValInMils = 1;
			}
		}
		return ConvertUnits(BarcodeUnit.Inch, actualValInMils * oneMil, unit);
	}
}
