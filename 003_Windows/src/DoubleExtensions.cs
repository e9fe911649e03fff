/*
 * Rounds a double to 0–15 decimals, halves away from zero; other digit counts return the value
 * unchanged.
 */
using System;
using System.Windows.Ink;

internal static class DoubleExtensions
{
    internal static double RoundToDecimals(this double d, int roundDecimalsDigits)
	{
        if (roundDecimalsDigits < 0 || roundDecimalsDigits > 15)
            return d;

		return Math.Round(d, roundDecimalsDigits, MidpointRounding.AwayFromZero); 
	}
}
