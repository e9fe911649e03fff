/*
 * Static helpers for the editor. They compare byte arrays element by element and check that a
 * string is nonempty ASCII letters and digits. They also convert a ruler value to a unit by
 * dividing it by the graduations per inch and multiplying by that unit's per-inch factor.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Text.RegularExpressions;

internal sealed class UnitHelper
{
    /// <summary>
    /// Return value indicting whether byte array a is equal to b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    internal static bool BytesEqual(byte[] a, byte[] b)
    {
        // Arrays of different length differ at once; two empty arrays compare equal.
        if (a.Length != b.Length)
            return false;

        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
                return false;
        }

        return true;
    }

    internal static bool MatchesConfiguredPattern(String txt)
    {
        // Only ASCII letters and digits match, and an empty string fails because the pattern needs
        // at least one character.
        return Regex.IsMatch(txt, "^[a-zA-Z0-9]+$");
    }

    internal static double ConvertUnits(double value, UnitType unit, double parRulerGraduations)
    {
        double convertedValue = value;

        switch (unit)
        {
            case UnitType.Inch:
                // value / parRulerGraduations is taken as inches, so 192 with 96 graduations gives
                // 2 inches, 50.8 mm or 144 points.
                convertedValue = value / parRulerGraduations;
                break;
            case UnitType.Mm:
                convertedValue = (value / parRulerGraduations) * 25.4;
                break;
            case UnitType.Cm:
                convertedValue = (value / parRulerGraduations) * 2.54;
                break;
            case UnitType.Point:
                convertedValue = (value / parRulerGraduations) * 72;
                break;
            case UnitType.Pica:
                convertedValue = (value / parRulerGraduations) * 6;
                break;
            case UnitType.Mil:
                convertedValue = (value / parRulerGraduations) * 1000;
                break;
            case UnitType.Twip:
                convertedValue = (value / parRulerGraduations) * 1440;
                break;
            // Units not listed, such as Dot, return the value unchanged.
            default:
                break;
        }

        return convertedValue;
    }
}
