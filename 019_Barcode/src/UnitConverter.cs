#pragma warning disable 1591

using System;

#region PRIVATE SECTION (NOT FOR EXTERNAL USE)

internal sealed class UnitConverter
{
	/// <summary>
	/// Converts from 256ths to decimal
	/// </summary>
	public static double ByteToScale(byte b)
	{
		// 255 maps to exactly 1 because 255/256 would round to 1.00 anyway; for example, 128 gives
		// 0.5.
		if (b == 255)
		{
			return 1;
		}
		return Math.Round(((double)b) / 256, 2);
	}

	/// <summary>
	/// Converts inches to points.
	/// </summary>
	public static double InchesToPoints(double value)
	{
		double retVal;
		// 72 points per inch; for example, 1.5 inches gives 108.
		retVal = value * 72;
		return retVal;
	}
}

#endregion

#pragma warning restore 1591
