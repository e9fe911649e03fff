/*
 * Static helpers for barcode layout: conversions among inch, mils, centimeter and millimeter,
 * snapping sizes to a printer's dot grid, string reversal, ASCII character tests, byte-to-int
 * array widening and random translucent colors.
 */
using System;
using System.Drawing;
using Neodynamic.ReportingServices;

internal sealed class UnitConversion
{
	private static readonly Random random = new Random();

	/// <summary>
	/// Units outside the four handled cases give 0.
	/// </summary>
	internal static double ToInches(BarcodeUnit unit, double value)
	{
		double inches = 0;
		switch (unit)
		{
		case BarcodeUnit.Inch:
			inches = value;
			break;
		case BarcodeUnit.Mils:
			inches = value / 1000.0;
			break;
		case BarcodeUnit.Centimeter:
			inches = value / 2.54;
			break;
		case BarcodeUnit.Millimeter:
			inches = value / 25.4;
			break;
		}
		return inches;
	}
	/// <summary>
	/// Uses a direct factor for each of the 16 source/target pairs, and any other unit gives 0.
	/// Example: 2 cm to mils is 2 * 393.700787 = 787.4.
	/// </summary>
	internal static double ConvertUnit(BarcodeUnit unit, double value, BarcodeUnit targetUnit)
	{
		double result = 0;
		switch (unit)
		{
		case BarcodeUnit.Inch:
			switch (targetUnit)
			{
			case BarcodeUnit.Inch:
				result = value;
				break;
			case BarcodeUnit.Mils:
				result = value * 1000;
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
			switch (targetUnit)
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
			switch (targetUnit)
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
				result = value * 10;
				break;
			}
			break;
		case BarcodeUnit.Millimeter:
			switch (targetUnit)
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
	/// <summary>
	/// Rounds the product up: 2.5 and 3 give 8.
	/// </summary>
	internal static int CeilingProduct(double first, double second)
	{
		double a = first;
		double b = second;
		return (int)(Math.Ceiling(a * b));
	}
	internal static string Reverse(string value)
	{
		char[] chars = value.ToCharArray();
		Array.Reverse(chars);
		return new string(chars);
	}
	internal static bool IsDigit(char value)
	{
		if (value >= '0')
		{
			return value <= '9';
		}
		return false;
	}
	internal static bool IsUpperAsciiLetter(char value)
	{
		if (value >= 'A')
		{
			return value <= 'Z';
		}
		return false;
	}
	internal static bool IsLowerAsciiLetter(char value)
	{
		if (value >= 'a')
		{
			return value <= 'z';
		}
		return false;
	}
	/// <summary>
	/// Widens each byte to an int; null input gives null.
	/// </summary>
	internal static int[] ToIntArray(byte[] value)
	{
		if (value == null)
		{
			return null;
		}
		int[] result = new int[value.Length];
		Array.Copy(value, result, value.Length);
		return result;
	}
	/// <summary>
	/// Channels come from Random.Next(0, 255), whose upper bound is exclusive. Alpha is fixed at
	/// 96, so the color is partly transparent.
	/// </summary>
	internal static Color RandomColor()
	{
		int red = random.Next(0, 255);
		int green = random.Next(0, 255);
		int blue = random.Next(0, 255);
		return Color.FromArgb(96, red, green, blue);
	}
	/// <summary>
	/// Rounds a length to a whole number of dots at the given dpi and returns it in the same unit.
	/// Example: 0.5 mm at 203 dpi is 0.019685 in, or 3.996 dots, rounded to 4 dots, giving 4/203
	/// in, about 0.5005 mm.
	/// </summary>
	internal static double RoundToGrid(double value, BarcodeUnit unit, double dpi)
	{
		double dot = 1 / dpi;
		double dots = (ToInches(unit, value) / dot);
		int rounded = (int)(Math.Round(dots, 0, MidpointRounding.AwayFromZero));
		// A positive length that would round to zero dots is kept at one dot so it does not
		// vanish.
		if (rounded == 0)
		{
			if (value > 0)
			{
				rounded = 1;
			}
		}
		return ConvertUnit(BarcodeUnit.Inch, rounded * dot, unit);
	}
}
