/*
 * Holds stateless unit and character helpers for barcode sizing. Physical lengths convert between
 * inch, mils, centimetre and millimetre, and web Units convert by their type, with pixels taken at
 * 96 per inch. Any unit or type pair the code does not handle yields 0.0. RoundToIncrement snaps a
 * length to a whole number of device steps. Convert does the final conversion back to the caller's
 * unit. The only shared state is one Random used for colours.
 */
using System;
using System.Web.UI.WebControls;
using System.Drawing;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class BarcodeHelpers
{
    /// <summary>
    /// A single shared instance means repeated colour calls draw from one sequence. Separate Random
    /// objects created in quick succession could repeat values.
    /// </summary>
    private static readonly Random random = new Random();

    /// <summary>
    /// The method divides by the unit's size in inches, so 2.54 cm gives 1.0. A unit value not
    /// listed in the switch returns 0.0.
    /// </summary>
    internal static double ToInches(BarcodeUnit unit, double value)
    {
        double inches = 0.0;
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

    internal static double Convert(BarcodeUnit source, double value, BarcodeUnit target)
    {
        return Convert(source, value, target, -1);
    }

    /// <summary>
    /// The method picks a fixed factor from the source and target pair. Example: 5 mm to mils is 5
    /// × 39.3700787 = 196.8503935, and with decimals 2 it rounds to 196.85. Any decimals of -1 or
    /// lower skips rounding.
    /// </summary>
    internal static double Convert(BarcodeUnit source, double value, BarcodeUnit target, int decimals)
    {
        double result = 0.0;
        switch (source)
        {
            case BarcodeUnit.Inch:
                switch (target)
                {
                    case BarcodeUnit.Inch:
                        result = value;
                        break;
                    case BarcodeUnit.Mils:
                        result = value * 1000.0;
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
                switch (target)
                {
                    case BarcodeUnit.Inch:
                        result = value * 1E-03;
                        break;
                    case BarcodeUnit.Mils:
                        result = value;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = value * 2.54E-03;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = value * 2.54E-02;
                        break;
                }
                break;
            case BarcodeUnit.Centimeter:
                switch (target)
                {
                    case BarcodeUnit.Inch:
                        // This factor is a truncated reciprocal of 2.54. Convert and ToInches,
                        // which divides by 2.54, can therefore differ in the last digits.
                        result = value * 0.393700787;
                        break;
                    case BarcodeUnit.Mils:
                        result = value * 393.700787;
                        break;
                    case BarcodeUnit.Centimeter:
                        result = value;
                        break;
                    case BarcodeUnit.Millimeter:
                        result = value * 10.0;
                        break;
                }
                break;
            case BarcodeUnit.Millimeter:
                switch (target)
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
        if (decimals > - 1)
        {
            return Math.Round(result, decimals);
        }
        return result;
    }

    /// <summary>
    /// The result rounds up before the int cast, so 1.2 × 96 = 115.2 gives 116.
    /// </summary>
    internal static int CeilingMultiply(double value, double factor)
    {
        return (int) Math.Ceiling(value * factor);
    }

    internal static string Reverse(string text)
    {
        // The reversal works on UTF-16 code units, not on whole characters.
        char[] chars = text.ToCharArray();
        Array.Reverse(chars);
        
        string reversed = new string(chars);
        
        return reversed;
    }

    /// <summary>
    /// Only Cm, Mm, Inch and Pixel are handled. Pixels become inches at 96 per inch, so 192 px
    /// gives 2 inches. Point, Em, Percentage and other types return 0.0.
    /// </summary>
    internal static double ConvertWebUnit(Unit unit, BarcodeUnit target)
    {
        if (unit.Type == UnitType.Cm)
        {
            return Convert(BarcodeUnit.Centimeter, unit.Value, target);
        }
        if (unit.Type == UnitType.Mm)
        {
            return Convert(BarcodeUnit.Millimeter, unit.Value, target);
        }
        if (unit.Type == UnitType.Inch)
        {
            return Convert(BarcodeUnit.Inch, unit.Value, target);
        }
        if (unit.Type == UnitType.Pixel)
        {
            return Convert(BarcodeUnit.Inch, unit.Value / 96.0, target);
        }
        return 0.0;
    }

    /// <summary>
    /// Only the unit type is mapped, not the value. Mils has no web counterpart, so it falls
    /// through to Pixel, as does any other value.
    /// </summary>
    internal static UnitType ToUnitType(BarcodeUnit unit)
    {
        if (unit == BarcodeUnit.Centimeter)
        {
            return UnitType.Cm;
        }
        if (unit == BarcodeUnit.Inch)
        {
            return UnitType.Inch;
        }
        if (unit == BarcodeUnit.Millimeter)
        {
            return UnitType.Mm;
        }
        return UnitType.Pixel;
    }

    /// <summary>
    /// These checks use plain ASCII ranges ('0'–'9', 'A'–'Z', 'a'–'z'). Unlike char.IsDigit or
    /// char.IsLetter, they reject every other Unicode digit or letter.
    /// </summary>
    internal static bool IsDigit(char c)
    {
        bool result = ((int) c >= 48) && ((int) c <= 57);
        return result;
    }

    internal static bool IsUpperLetter(char c)
    {
        bool result = ((int) c >= 65) && ((int) c <= 90);
        return result;
    }

    internal static bool IsLowerLetter(char c)
    {
        bool result = ((int) c >= 97) && ((int) c <= 122);
        return result;
    }

    /// <summary>
    /// A null array passes through as null. Array.Copy widens each byte to an int, so values stay
    /// 0–255.
    /// </summary>
    internal static int[] ToIntArray(byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }
        int[] values = new int[bytes.Length];
        Array.Copy(bytes, values, bytes.Length);
        return values;
    }

    /**
 * Generate a random-ish colour
 * 
 * @return returns a new color
 */
    internal static Color RandomColor()
    {
        // An alpha of 96 out of 255 makes the colour semi-transparent. Random.Next excludes its
        // upper bound, so each channel falls in 0–254.
        int alpha = 96;
        int red = random.Next(0, 255);
        int green = random.Next(0, 255);
        int blue = random.Next(0, 255);
        Color color = Color.FromArgb(alpha, red, green, blue);
        return color;
    }

    /// <summary>
    /// resolution is a number of steps per inch. Example: 0.3 mm at 96 is 0.011811 in, which is
    /// 1.1339 steps, rounded to 1. That gives 1/96 in, returned as about 0.2646 mm.
    /// </summary>
    internal static double RoundToIncrement(double value, BarcodeUnit unit, double resolution)
    {
        double step = 1.0 / resolution;
        int steps = (int) Math.Round(ToInches(unit, value) / step, 0, MidpointRounding.AwayFromZero);
        // A positive length that rounds to zero steps is raised to one step so it does not vanish.
        // Zero and negative values keep the rounded count.
        if (steps == 0)
        {
            if (value > 0.0)
            {
                steps = 1;
            }
        }
        return Convert(BarcodeUnit.Inch, (steps * step), unit);
    }
}
