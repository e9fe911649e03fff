/*
 * Static helpers for unit conversion, ASCII character tests, array widening, random translucent
 * colours, angle conversion and a check on the current Application. Lengths become pixels by way
 * of inches at 96 pixels per inch, so each unit-specific pixel converter scales its value to
 * inches and then calls InchesToPixels. One static Random instance supplies all random colours.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using Neodynamic.Silverlight;

sealed class Utilities 
{

    /// <summary>
    /// Shared by every CreateRandomColor call, so the colours come from one continuing sequence
    /// instead of a new generator each time.
    /// </summary>
    static readonly Random random = new Random();

    /// <summary>
    /// 1/96 inch per pixel, the same 96-per-inch ratio that InchesToPixels uses.
    /// </summary>
    internal static double InchesPerPixel()
    {
        return (double)(1 / 96d);
    }

    /// <summary>
    /// Dividing by 1/96 multiplies by 96, so 2 inches become 192 pixels.
    /// </summary>
    internal static double InchesToPixels(double value)
    {
        return (value / (1 / 96d));

    }
    /// <summary>
    /// Example: 10 mm is 0.3937 inches, about 37.8 pixels.
    /// </summary>
    internal static double MillimetersToPixels(double value)
    {
        return InchesToPixels(value * 0.0393700787);

    }
    internal static double CentimetersToPixels(double value)
    {
        return InchesToPixels((value * 0.393700787));
    }
    /// <summary>
    /// 72 points per inch, so 12 points become 16 pixels.
    /// </summary>
    internal static double PointsToPixels(double value)
    {
        return InchesToPixels((value / 72d));
    }

    /// <summary>
    /// A mil is a thousandth of an inch, so 1000 mils become 96 pixels.
    /// </summary>
    internal static double MilsToPixels(double value)
    {
        return InchesToPixels((value * 0.001));
    }
 

    /// <summary>
    /// Pixel values pass through unchanged; a unit not matched by any case returns 0.
    /// </summary>
    internal static double ConvertFontUnit(FontUnit unit, double value)
    {
        double val = 0;
        switch (unit)
        {
            case FontUnit.Inch:
                val = InchesToPixels(value);
                break;
            case FontUnit.Millimeter:
                val = MillimetersToPixels(value);
                break;
            case FontUnit.Pixel:
                val = value;
                break;
            case FontUnit.Point:
                val = PointsToPixels(value);
                break;

        }

        return val;
    }


    /// <summary>
    /// There is no pixel case here, and an unmatched unit returns 0. Example: 0.5 cm is 0.19685
    /// inches, about 18.9 pixels.
    /// </summary>
    internal static double ConvertBarcodeUnit(BarcodeUnit unit, double value)
    {
        double val = 0;
        switch (unit)
        {
            case BarcodeUnit.Inch:
                val = InchesToPixels(value);
                break;
            case BarcodeUnit.Millimeter:
                val = MillimetersToPixels(value);
                break;
            case BarcodeUnit.Centimeter:
                val = CentimetersToPixels(value);
                break;
            case BarcodeUnit.Mils:
                val = MilsToPixels(value);
                break;
        }

        return val;
    }


    /// <summary>
    /// Width and height are converted independently, using the same unit.
    /// </summary>
    internal static Size ConvertSize(BarcodeUnit unit, Size size)
    {
        return new Size(ConvertBarcodeUnit(unit, size.Width), ConvertBarcodeUnit(unit, size.Height));
    }


    /// <summary>
    /// Converts directly between the four physical units without going through pixels; a pair not
    /// matched by any case returns 0. Example: 2 inches to centimeters gives 5.08.
    /// </summary>
    internal static double ConvertUnit(BarcodeUnit fromUnit, double value, BarcodeUnit toUnit)
    {
        double val = 0;
        switch (fromUnit)
        {
            case BarcodeUnit.Inch:
                switch (toUnit)
                {
                    case BarcodeUnit.Inch:
                        val = value;
                        break;
                    case BarcodeUnit.Mils:
                        val = (value * 1000);
                        break;
                    case BarcodeUnit.Centimeter:
                        val = (value * 2.54);
                        break;
                    case BarcodeUnit.Millimeter:
                        val = (value * 25.4);
                        break;
                }
                break;

            case BarcodeUnit.Mils:
                switch (toUnit)
                {
                    case BarcodeUnit.Inch:
                        val = (value * 0.001);
                        break;
                    case BarcodeUnit.Mils:
                        val = value;
                        break;
                    case BarcodeUnit.Centimeter:
                        val = (value * 0.00254);
                        break;
                    case BarcodeUnit.Millimeter:
                        val = (value * 0.0254);
                        break;
                }
                break;

            case BarcodeUnit.Centimeter:
                switch (toUnit)
                {
                    case BarcodeUnit.Inch:
                        val = (value * 0.393700787);
                        break;
                    case BarcodeUnit.Mils:
                        val = (value * 393.700787);
                        break;
                    case BarcodeUnit.Centimeter:
                        val = value;
                        break;
                    case BarcodeUnit.Millimeter:
                        val = (value * 10);
                        break;
                }
                break;

            case BarcodeUnit.Millimeter:
                switch (toUnit)
                {
                    case BarcodeUnit.Inch:
                        val = (value * 0.0393700787);
                        break;
                    case BarcodeUnit.Mils:
                        val = (value * 39.3700787);
                        break;
                    case BarcodeUnit.Centimeter:
                        val = (value * 0.1);
                        break;
                    case BarcodeUnit.Millimeter:
                        val = value;
                        break;
                }
                break;

        }

        return val;

    }

    /// <summary>
    /// Builds a new string with the UTF-16 code units of value in reverse order.
    /// </summary>
    internal static string Reverse(string value)
    {
        char[] charArray = value.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);

    }

    /// <summary>
    /// Only ASCII '0' to '9' count, unlike char.IsDigit, which also accepts other Unicode decimal
    /// digits.
    /// </summary>
    internal static bool IsDigit(char c)
    {
        return ((c >= '0') && (c <= '9'));
    }
    internal static bool IsUpperAsciiLetter(char c)
    {
        return ((c >= 'A') && (c <= 'Z'));
    }
    internal static bool IsLowerAsciiLetter(char c)
    {
        return ((c >= 'a') && (c <= 'z'));
    }


    /// <summary>
    /// Array.Copy widens each byte to an int of the same value. A null array gives null, and an
    /// empty array gives an empty result.
    /// </summary>
    internal static int[] ToIntArray(byte[] value)
    {

        if ((value == null))
            return null;

        int[] result = new int[value.Length];
        Array.Copy(value, result, value.Length);
        return result;

    }

    /// <summary>
    /// Random.Next excludes its upper bound, so each component lies between 0 and 254; an alpha of
    /// 96 out of 255 makes the colour partly transparent.
    /// </summary>
    internal static Color CreateRandomColor()
    {
        byte red = (byte)random.Next(0, 255);
        byte green = (byte)random.Next(0, 255);
        byte blue = (byte)random.Next(0, 255);

        //transparent

        return Color.FromArgb(96, red, green, blue);
    }

    /// <summary>
    /// Example: 180 degrees gives π.
    /// </summary>
    internal static double DegreesToRadians(double degrees)
    {
        return (degrees * Math.PI / 180);
    }

    /// <summary>
    /// True when there is no current Application, or when it is exactly the base Application type
    /// rather than a derived one; any exception while reading Application.Current yields false.
    /// </summary>
    internal static bool IsStandaloneApplication()
    {
        try
        {
            return ((Application.Current == null) || (Application.Current.GetType() == typeof(Application)));
        }
        catch
        {
            return false;
        }
    }

}
