/*
 * Converts lengths among inches, micrometers, centimeters and millimeters, using inches as the
 * common base, and rounds them to whole printer dots. It also carries small helpers for strings,
 * ASCII character classes, byte widening and random translucent colours. RoundToStep ties the
 * conversions together: it converts to inches, snaps to the dot grid and converts back.
 */
using System;
using SkiaSharp;

internal sealed class UnitConverter
{
    private readonly static Random _globalRand = new Random();

    /// <summary>
    /// Divides by the unit's count per inch as used here: 1000 for Micrometer, 2.54 for Centimeter
    /// and 25.4 for Millimeter; a unit without a case yields 0.
    /// </summary>
    internal static double ToBaseValue(LengthUnit srcMeasureUnit, double srcValue)
    {
        double valInInches = 0;
        switch (srcMeasureUnit)
        {
            case LengthUnit.Inch:
                valInInches = srcValue;
                break;

            case LengthUnit.Micrometer:
                valInInches = srcValue / 1000;
                break;

            case LengthUnit.Centimeter:
                valInInches = srcValue / 2.54;
                break;

            case LengthUnit.Millimeter:
                valInInches = srcValue / 25.4;
                break;
        }

        return valInInches;
    }

    /// <summary>
    /// Each source/destination pair has its own factor, matching ToBaseValue's per-inch counts, so
    /// 2 cm × 0.393700787 ≈ 0.7874 in; a pair without a case yields 0.
    /// </summary>
    internal static double ConvertValue(LengthUnit srcMeasureUnit, double srcValue, LengthUnit destMeasureUnit)
    {
        double valDest = 0;
        switch (srcMeasureUnit)
        {
            case LengthUnit.Inch:
                switch (destMeasureUnit)
                {
                    case LengthUnit.Inch:
                        valDest = srcValue;
                        break;

                    case LengthUnit.Micrometer:
                        valDest = srcValue * 1000;
                        break;

                    case LengthUnit.Centimeter:
                        valDest = srcValue * 2.54;
                        break;

                    case LengthUnit.Millimeter:
                        valDest = srcValue * 25.4;
                        break;
                }
                break;

            case LengthUnit.Micrometer:
                switch (destMeasureUnit)
                {
                    case LengthUnit.Inch:
                        valDest = srcValue * 0.001;
                        break;

                    case LengthUnit.Micrometer:
                        valDest = srcValue;
                        break;

                    case LengthUnit.Centimeter:
                        valDest = srcValue * 0.00254;
                        break;

                    case LengthUnit.Millimeter:
                        valDest = srcValue * 0.0254;
                        break;
                }
                break;

            case LengthUnit.Centimeter:
                switch (destMeasureUnit)
                {
                    case LengthUnit.Inch:
                        valDest = srcValue * 0.393700787;
                        break;

                    case LengthUnit.Micrometer:
                        valDest = srcValue * 393.700787;
                        break;

                    case LengthUnit.Centimeter:
                        valDest = srcValue;
                        break;

                    case LengthUnit.Millimeter:
                        valDest = srcValue * 10;
                        break;
                }
                break;

            case LengthUnit.Millimeter:
                switch (destMeasureUnit)
                {
                    case LengthUnit.Inch:
                        valDest = srcValue * 0.0393700787;
                        break;

                    case LengthUnit.Micrometer:
                        valDest = srcValue * 39.3700787;
                        break;

                    case LengthUnit.Centimeter:
                        valDest = srcValue * 0.1;
                        break;

                    case LengthUnit.Millimeter:
                        valDest = srcValue;
                        break;
                }
                break;
        }

        return valDest;
    }


    /// <summary>
    /// Takes a length in inches and a dots-per-inch value. Halves round away from zero, so 0.5 in
    /// at 203 dpi is 101.5 and gives 102, and −101.5 gives −102.
    /// </summary>
    internal static int RoundToInt(double value, double dpi)
    {
        double srcValue = value;
        int outValue = 0;

        outValue = (int)Math.Round(srcValue * dpi, 0, MidpointRounding.AwayFromZero);

        return outValue;
    }


    /// <summary>
    /// Reverses UTF-16 code units, so surrogate pairs are split; null input throws at ToCharArray.
    /// </summary>
    internal static string ReverseString(string to_rev)
    {
        char[] charArray = to_rev.ToCharArray();

        // To reverse array
        Array.Reverse(charArray);

        // String from reversed char array
        string result = new string(charArray);

        return result;
    }

    /// <summary>
    /// These checks cover ASCII ranges only, so other Unicode digits and letters return false.
    /// </summary>
    internal static bool IsDigitChar(char value)
    {
        return value >= '0' && value <= '9';
    }

    internal static bool IsUpperChar(char value)
    {
        return value >= 'A' && value <= 'Z';
    }

    internal static bool IsLowerChar(char value)
    {
        return value >= 'a' && value <= 'z';
    }

    /// <summary>
    /// Widens each byte to an int of the same value; null passes through as null.
    /// </summary>
    internal static int[] CopyToInts(byte[] value)
    {
        if (value == null)
            return null;

        int[] res = new int[value.Length];
        Array.Copy(value, 0, res, 0, value.Length);
        return res;
    }



    /// <summary>
    /// Channels span 0 to 254 because the upper bound is exclusive. Alpha is fixed at 96 of 255,
    /// unlike the opaque colour in PlaceholderImage.
    /// </summary>
    internal static SKColor RandomColor()
    {
        var rndRed = (byte)UnitConverter._globalRand.Next(0, 255);
        var rndGreen = (byte)UnitConverter._globalRand.Next(0, 255);
        var rndBlue = (byte)UnitConverter._globalRand.Next(0, 255);

        return new SKColor(rndRed, rndGreen, rndBlue, 96);
    }

    /// <summary>
    /// Snaps a length to the nearest whole dot at viewResolution dots per inch and keeps positive
    /// values at least one dot wide. Example at 203 dpi: 0.1 mm is 0.003937 in, about 0.8 dot, so
    /// it becomes 1 dot of 0.004926 in, returned as about 0.125 mm. 0.05 mm rounds to 0 dots and is
    /// raised to 1.
    /// </summary>
    internal static double RoundToStep(double value, LengthUnit measureUnit, double viewResolution)
    {
        var singleDotInInch = (double)(1 / viewResolution);
        var dots = (int)Math.Round(ToBaseValue(measureUnit, value) / singleDotInInch, 0, MidpointRounding.AwayFromZero);

        if (dots == 0 && value > 0)
        {
            dots = 1;
        }

        return ConvertValue(LengthUnit.Inch, dots * singleDotInInch, measureUnit);
    }
}
