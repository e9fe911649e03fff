/*
 * Static helpers that scale a byte into the 0–1 range and convert inches to points at 72 points
 * per inch.
 */
using System;
namespace Neodynamic.SDK.Barcode;

internal sealed class UnitConverter
{
    public static double NormalizeByte(byte value)
    {
        if (value == 255)
            return 1.0f;

        return Math.Round(((double)value / 256.0), 2);
    }

    public static double InchesToPoints(double units)
    {
        return units * 72.0;
    }

}
