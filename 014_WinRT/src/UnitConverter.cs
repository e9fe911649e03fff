/*
 * Static helpers for unit conversion and small utilities. Lengths in inches, millimeters,
 * centimeters, points and mils become pixels by way of inches at 1/96 inch per pixel, and
 * ConvertBarcodeUnits converts between barcode units directly. The remaining methods reverse
 * strings, test ASCII characters, copy arrays, make random translucent colors, convert angles and
 * detect design mode. A unit value with no case in a switch yields 0.
 */
using System;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Neodynamic.WinRT;

internal sealed class UnitConverter
{
    public UnitConverter()
    {
    }

    private static readonly Random random = new Random();

    internal static double InchesPerPixel()
    {
        // 1/96 inch per pixel, so one inch is 96 pixels.
        return 0.010416666666666666;
    }

    internal static double InchesToPixels(double a)
    {
        return a / UnitConverter.InchesPerPixel();
    }

    internal static double MillimetersToPixels(double a)
    {
        // 0.0393700787 inch per millimeter, e.g. 25.4 mm becomes one inch, or 96 pixels.
        return UnitConverter.InchesToPixels(a * 0.0393700787);
    }

    internal static double CentimetersToPixels(double a)
    {
        return UnitConverter.InchesToPixels(a * 0.393700787);
    }

    internal static double PointsToPixels(double a)
    {
        // 72 points per inch, so 12 points becomes 1/6 inch, or 16 pixels.
        return UnitConverter.InchesToPixels(a / 72d);
    }

    internal static double MilsToPixels(double a)
    {
        // One mil is a thousandth of an inch, so 10 mils becomes 0.96 pixels.
        return UnitConverter.InchesToPixels(a * 0.001);
    }

    internal static double FontUnitToPixels(FontUnit a, double b)
    {
        double result = 0d;
        // Only Inch, Millimeter, Pixel and Point are handled; Pixel passes the value through and
        // any other unit gives 0.
        switch (a)
        {
            case FontUnit.Inch:
                result = UnitConverter.InchesToPixels(b);
                break;
            case FontUnit.Millimeter:
                result = UnitConverter.MillimetersToPixels(b);
                break;
            case FontUnit.Pixel:
                result = b;
                break;
            case FontUnit.Point:
                result = UnitConverter.PointsToPixels(b);
                break;
        }
        return result;
    }

    internal static double BarcodeUnitToPixels(BarcodeUnit a, double b)
    {
        double result = 0d;
        // Handles Inch, Millimeter, Centimeter and Mils; any other unit returns 0.
        switch (a)
        {
            case BarcodeUnit.Inch:
                result = UnitConverter.InchesToPixels(b);
                break;
            case BarcodeUnit.Millimeter:
                result = UnitConverter.MillimetersToPixels(b);
                break;
            case BarcodeUnit.Centimeter:
                result = UnitConverter.CentimetersToPixels(b);
                break;
            case BarcodeUnit.Mils:
                result = UnitConverter.MilsToPixels(b);
                break;
        }
        return result;
    }

    internal static Size BarcodeSizeToPixels(BarcodeUnit a, Size b)
    {
        return new Size(UnitConverter.BarcodeUnitToPixels(a, b.Width), UnitConverter.BarcodeUnitToPixels(a, b.Height));
    }

    /// <summary>
    /// a is the source unit and c the target, e.g. 2 inches to Millimeter gives 50.8; a pair
    /// without a case returns 0.
    /// </summary>
    internal static double ConvertBarcodeUnits(BarcodeUnit a, double b, BarcodeUnit c)
    {
        double result = 0d;
        switch (a)
        {
            case BarcodeUnit.Inch:
                switch (c)
                {
                    case BarcodeUnit.Inch:
                        result = b;
                        break;
                    case BarcodeUnit.Mils:
                        result = b * 1000d;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = b * 2.54;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = b * 25.4;
                        break;
                }
                break;
            case BarcodeUnit.Mils:
                switch (c)
                {
                    case BarcodeUnit.Inch:
                        result = b * 0.001;
                        break;
                    case BarcodeUnit.Mils:
                        result = b;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = b * 0.00254;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = b * 0.0254;
                        break;
                }
                break;
            case BarcodeUnit.Centimeter:
                switch (c)
                {
                    case BarcodeUnit.Inch:
                        result = b * 0.393700787;
                        break;
                    case BarcodeUnit.Mils:
                        result = b * 393.700787;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = b;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = b * 10d;
                        break;
                }
                break;
            case BarcodeUnit.Millimeter:
                switch (c)
                {
                    case BarcodeUnit.Inch:
                        result = b * 0.0393700787;
                        break;
                    case BarcodeUnit.Mils:
                        result = b * 39.3700787;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = b * 0.1;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = b;
                        break;
                }
                break;
        }
        return result;
    }

    internal static string ReverseString(string a)
    {
        char[] chars = a.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    internal static bool IsDigitCharacter(char a)
    {
        // ASCII digits only; other Unicode digits return false.
        return a >= '0' && !(a > '9');
    }

    internal static bool IsUpperLetter(char a)
    {
        return a >= 'A' && !(a > 'Z');
    }

    internal static bool IsLowerLetter(char a)
    {
        return a >= 'a' && !(a > 'z');
    }

    internal static int[] CopyToIntArray(byte[] a)
    {
        // Null input gives null, not an empty array.
        if (a == null)
        {
            return null;
        }
        int[] result = new int[a.Length];
        // Array.Copy widens each byte to int.
        Array.Copy(a, result, a.Length);
        return result;
    }

    internal static Color RandomColor()
    {
        // Random.Next's upper bound is exclusive, so each channel falls in 0–254; alpha is fixed
        // at 96, making the color translucent.
        byte r = (byte)random.Next(0, 255);
        byte g = (byte)random.Next(0, 255);
        byte b = (byte)random.Next(0, 255);
        return Color.FromArgb((byte)96, r, g, b);
    }

    internal static double DegreesToRadians(double a)
    {
        // E.g. 180 degrees gives pi.
        return a * 3.141592653589793 / 180d;
    }

    internal static bool IsDesignMode()
    {
        try
        {
            // True when no application object exists, or when it is the plain Application type
            // rather than an app subclass; any exception counts as not design mode.
            return Application.Current == null || Application.Current.GetType() == typeof(Application);
        }
        catch
        {
            return false;
        }
    }
}
