using System;

internal static class MathExtensions
{
    internal static int RoundToPositiveInt(this double a)
    {
        // Midpoint values round away from zero, e.g. 2.5 gives 3 and 0.4 gives 0, which is then
        // raised to 1.
        int x = (int)Math.Round(a, 0, MidpointRounding.AwayFromZero);

        return x < 1 ? 1 : x;
    }


    //decimalPlaces from 0 to 15 only, in other words 1E-15 to 1E-0
    internal static double RoundToDigits(this double a, int decimalPlaces)
    {
        // Outside 0 to 15 the value is returned unchanged instead of letting Math.Round throw.
        return decimalPlaces < 0 || decimalPlaces > 15 ?
            a :
            Math.Round(a, decimalPlaces, MidpointRounding.AwayFromZero);
    }
}
