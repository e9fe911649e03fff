/*
 * Builds a validated width and height pair from inches or centimeters, scaling both inputs by the
 * same factors.
 */
using System;

internal sealed class PaperSize
{
    public static PaperSize FromInches(double width, double height)
    {
        if (width <= 0.0)
        {
            throw new Exception(StringResolver.GetString(207419389));
        }
        if (height <= 0.0)
        {
            throw new Exception(StringResolver.GetString(207419300));
        }
        // Each dimension is multiplied by 72, so 8.5 by 11 becomes 612 by 792.
        return new PaperSize(width * 72.0, height * 72.0);
    }

    public static PaperSize FromCentimeters(double width, double height)
    {
        if (width <= 0.0)
        {
            throw new Exception(StringResolver.GetString(207419389));
        }
        if (height <= 0.0)
        {
            throw new Exception(StringResolver.GetString(207419300));
        }
        // Dividing by 2.54 first converts to inches, so 2.54 by 5.08 gives 72 by 144, as
        // FromInches(1, 2) does.
        return new PaperSize(width * 72.0 / 2.54, height * 72.0 / 2.54);
    }

    internal PaperSize(double width, double height)
    {
        Height = height;
        Width = width;
    }

    internal double Height;

    internal double Width;
}
