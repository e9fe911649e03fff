using System;

/// <summary>
/// Unit conversions for the EPS output: inches to PostScript points and colour bytes to the 0..1
/// fractions that setrgbcolor takes.
/// </summary>
internal sealed class MathHelper {
	/// <summary>
	/// 255 maps to exactly 1.0; otherwise value/256 is rounded to 2 places, e.g. 128 becomes 0.5.
	/// </summary>
	public static double ToColorFraction(byte value) {
		if (value == 255) {
			return 1.0;
		}
		return Math.Round(value / 256.0, 2);
	}
	public static double ToPoints(double inches) {
		return inches * 72.0;
	}
}
