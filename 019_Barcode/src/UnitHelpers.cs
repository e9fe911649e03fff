using System;
using System.Drawing;
using Neodynamic.Web.MVC.Barcode;

/// <summary>
/// Represents misc internal utility functions
/// </summary>
internal sealed class UnitHelpers
{
	/// <summary>
	/// Shared across calls so colors drawn in quick succession do not repeat from identical
	/// time-based seeds.
	/// </summary>
	private static readonly Random random = new Random();
	/// <summary>
	/// Converts value from a barcode unit to inch 
	/// </summary>
	/// <param name="unit">BarcodeUnit</param>
	/// <param name="value">value to be converted</param>
	/// <returns>value in inches from BarcodeUnit</returns>
	internal static double ToInches(BarcodeUnit unit, double value)
	{
		double result=0;
		
		// A unit not listed here yields 0.
		switch (unit)
		{
			case BarcodeUnit.Inch:
				result = value;
				break;
			
			case BarcodeUnit.Mils:
				result=value/1000;
				break;
			
			case BarcodeUnit.Centimeter:
				result = value/2.54;
				break;

			case BarcodeUnit.Millimeter:
				result = value/25.4;
				break;
		}
 
		return result;

	}


	/// <summary>
	/// Converts value from a barcode unit to another barcode unit 
	/// </summary>
	/// <param name="srcUnit">BarcodeUnit</param>
	/// <param name="value">value to be converted</param>
	/// <param name="destUnit">BarcodeUnit object that specifies the target barcode unit</param>
	/// <returns>value in the target barcode unit</returns>
	internal static double ConvertUnit(BarcodeUnit srcUnit, double value, BarcodeUnit destUnit)
	{
		double result=0;
		
		// Any unit pair not listed yields 0. Centimeter and millimeter factors to inches are
		// 1/2.54 and 1/25.4 rounded.
		switch (srcUnit)
		{
			case BarcodeUnit.Inch:
				switch (destUnit)
				{
					case BarcodeUnit.Inch:
						result = value;
						break;
			
					case BarcodeUnit.Mils:
						result = value*1000;
						break;
			
					case BarcodeUnit.Centimeter:
						result = value*2.54;
						break;

					case BarcodeUnit.Millimeter:
						result = value*25.4;
						break;
				}
				break;
			
			case BarcodeUnit.Mils:
				switch (destUnit)
				{
					case BarcodeUnit.Inch:
						result = value*0.001;
						break;
			
					case BarcodeUnit.Mils:
						result = value;
						break;
			
					case BarcodeUnit.Centimeter:
						result = value*0.00254;
						break;

					case BarcodeUnit.Millimeter:
						result = value*0.0254;
						break;
				}
				break;

			case BarcodeUnit.Centimeter:
				switch (destUnit)
				{
					case BarcodeUnit.Inch:
						result = value*0.393700787;
						break;
			
					case BarcodeUnit.Mils:
						result = value*393.700787;
						break;
			
					case BarcodeUnit.Centimeter:
						result = value;
						break;

					case BarcodeUnit.Millimeter:
						result = value*10;
						break;
				}
				break;

			case BarcodeUnit.Millimeter:
				switch (destUnit)
				{
					case BarcodeUnit.Inch:
						result = value*0.0393700787;
						break;
			
					case BarcodeUnit.Mils:
						result = value*39.3700787;
						break;
			
					case BarcodeUnit.Centimeter:
						result = value*0.1;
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
	/// Converts a double value to int 
	/// </summary>
	/// <param name="value">value to be converted</param>
	/// <param name="mult">multiplier used before converting to int</param>
	/// <returns>converted int value </returns>
	internal static int ToRoundedPixels(double value, double mult)
	{
		double result = value;
		int intValue=0;

		//Multiply it by requested multiplier
		intValue = (int)Math.Round(result*mult, 0, MidpointRounding.AwayFromZero);

		return intValue;
	}

	/// <summary>
	/// Gets a reversed string value from the given string value
	/// </summary>
	/// <param name="value">string to reverse</param>
	/// <returns>reversed string value</returns>
	internal static string ReverseText(string value)
	{
		char[] textReversed= value.ToCharArray(); 
		System.Array.Reverse(textReversed);
		return new string(textReversed);
	}

	/// <summary>
	/// Tests if the given character is 0-9
	/// </summary>
	/// <param name="c">character to be tested</param>
	/// <returns>true if the given character is 0-9; otherwise, false</returns>
	internal static bool IsDigitChar(char c)
	{
		return (c >= '0' && c <= '9');
	}

	/// <summary>
	/// Tests if the given character is A-Z
	/// </summary>
	/// <param name="c">character to be tested</param>
	/// <returns>true if the given character is A-Z; otherwise, false</returns>
	internal static bool IsUpperLetterChar(char c)
	{
		return (c >= 'A' && c <= 'Z');
	}

	/// <summary>
	/// Tests if the given character is a-z
	/// </summary>
	/// <param name="c">character to be tested</param>
	/// <returns>true if the given character is a-z; otherwise, false</returns>
	internal static bool IsLowerLetterChar(char c)
	{
		return (c >= 'a' && c <= 'z');
	}

	/// <summary>
	/// Returns a copy of values as a one-dimensional array
	/// </summary>
	/// <param name="values">values to be copied</param>
	/// <returns>Returns a copy of values in int[]</returns>
	internal static int[] CopyBytes(byte[] values)
	{
		// Null input returns null instead of throwing.
		if (values == null)
			return null;

		// Create a new array to perform the conversion.
		int[] intValues = new int[values.Length];

		// Copy the array, converting each element.
		System.Array.Copy(values, intValues, values.Length);

		return intValues;
	}

	/// <summary>
	/// Generates a random System.Drawing.Color object
	/// </summary>
	/// <returns>random System.Drawing.Color</returns>
	internal static Color RandomColor()
	{
		int C1, C2, C3;
		// The upper bound of Next is exclusive, so each channel lies in 0..254.
		C1= random.Next(0, 255);
		C2= random.Next(0, 255);
		C3= random.Next(0, 255);

		// Alpha 96 makes the color partly transparent.
		return Color.FromArgb(96, C1, C2, C3);
	}


	/// <summary>
	/// Gets the rounded value (for one or two decimals) of the physical (in pixels) module width given the expected module width in proper units (inch, mils, mm, etc) 
	/// </summary>
	/// <param name="expectedModuleSize">expected dot size in proper units</param>
	/// <param name="unit">the barcode unit for the expected module width</param>
	/// <param name="unitWidth">pixel width</param>
	/// <returns>physical module width in pixels, rounded value</returns>
	internal static double RoundToModule(double expectedModuleSize, BarcodeUnit unit, double unitWidth)
	{
		// One pixel in inches at unitWidth pixels per inch; 96 gives about 0.0104 inch.
		double increment=1d/unitWidth;
		// Module size in whole pixels; 0.01 inch at 96 gives 0.96, rounded to 1 pixel.
		int mod=(int)Math.Round(ToInches(unit, expectedModuleSize)/increment, 0, MidpointRounding.AwayFromZero);
		
		//check expectedModuleSize > 0
		if (mod==0)
		{
			// A positive size that rounds to zero pixels still gets one pixel, so bars never
			// vanish; zero or negative stays 0.
			if (expectedModuleSize > 0)
				mod=1;
		}

		return ConvertUnit(BarcodeUnit.Inch, mod*increment, unit);
	}

}
