/*
 * Converts values: a byte to a fraction from 0 to 1, and inches to points.
 */
using System;
internal sealed class UnitConverter {
	public static double ByteToFraction(byte value) {
		// 255 maps to exactly 1.0. Other bytes are divided by 256 and rounded to two places, so
		// 128 gives 0.5 and 254 gives 0.99.
		if (value == 255) {
			return 1.0;
		}
		return Math.Round(value / 256.0, 2);
	}
	/// <summary>
	/// Uses 72 points per inch, so 1.5 inches gives 108.
	/// </summary>
	public static double InchesToPoints(double inches) {
		return inches * 72.0;
	}
}
