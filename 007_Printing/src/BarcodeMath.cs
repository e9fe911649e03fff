/*
 * Static helpers for barcode layout: converting lengths to inches, rounding, reversing strings,
 * testing ASCII characters, widening bytes to ints, making translucent random colours and snapping
 * a length to the printer's dot grid. The helpers don't depend on each other; RandomColor is the
 * only one that keeps state, a single shared Random.
 */
using System;
using SkiaSharp;
using Neodynamic.SDK.Printing;

internal static class BarcodeMath
{
    /// <summary>
    /// One instance shared by every RandomColor call, so successive colours come from one random
    /// sequence.
    /// </summary>
    static readonly Random random = new();

    internal static double ConvertToInches(UnitType unit, double value)
    {
        // A unit that no case below matches leaves the result at 0.0.
        double result = 0.0;

        switch (unit)
        {
            //from units to inches

            case UnitType.Inch:
                result = value;
                break;

            case UnitType.Mils:
                result = value / 1000.0;
                break;

            case UnitType.Cm:
                result = value / 2.54;
                break;

            case UnitType.Mm:
                result = value / 25.4;
                break;

            case UnitType.Point:
                result = value / 72.0;
                break;

            case UnitType.Pica:
                // A pica is 12 points, so 2 picas give 24 / 72 = 0.333 in.
                result = value * 12 / 72.0;
                break;

            case UnitType.DotsPerInch:
                // Treated as 96 units per inch, so 192 gives 2.0 in.
                result = value / 96.0;
                break;

            case UnitType.Twip:
                result = value / 1440.0;
                break;
        }

        return result;
    }

    internal static int ScaleAndRound(double v, double f)
    {
        // Halves round away from zero: 2.5 × 1 gives 3 and −2.5 × 1 gives −3.
        return (int)Math.Round(v * f, 0, MidpointRounding.AwayFromZero);
    }

    internal static string ReverseString(string value)
    {
        //Creates a reverse of the 'string' simalar to VB StrReverse function.
        char[] chars = value.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    internal static bool IsDigitChar(char value)
    {
        return value >= '0' && value <= '9';
    }

    internal static bool IsUpperAsciiLetter(char value)
    {
        return (value >= 'A' && value <= 'Z');
    }

    internal static bool IsLowerAsciiLetter(char value)
    {
        return (value >= 'a' && value <= 'z');
    }

    internal static int[] ToIntArray(byte[] bytes)
    {
        if (bytes == null)
            return null;

        int[] result = new int[bytes.Length];
        Array.Copy(bytes, result, bytes.Length);
        return result;
    }

    internal static SKColor RandomColor()
    {
        // Alpha is fixed at 96 of 255, so every colour is translucent; Next's upper bound is
        // exclusive, so each channel falls in 0 to 254.
        var colorA = (byte)96;
        var colorR = (byte)random.Next(0, 255);
        var colorG = (byte)random.Next(0, 255);
        var colorB = (byte)random.Next(0, 255);

        return new SKColor(colorR, colorG, colorB, colorA);
    }

    internal static double SnapToGrid(double value, UnitType units, double dotsPerInch)
    {
        var minUnit = 1 / dotsPerInch;
        // Counts whole dots: 0.26 in at 203 dpi is 52.78 dots, which rounds to 53, and 53 / 203
        // gives 0.2611 in back.
        var factor = (int)Math.Round(UnitConversion.ConvertUnits(units, value, UnitType.Inch, dotsPerInch) / minUnit, 0,
            MidpointRounding.AwayFromZero);

        // A positive length under half a dot would round to zero dots and is kept at one dot;
        // negative or zero input stays at zero.
        if (factor == 0)
            if (value > 0)
                factor = 1;

        return UnitConversion.ConvertUnits(UnitType.Inch, factor * minUnit, units, dotsPerInch);
    }
}
