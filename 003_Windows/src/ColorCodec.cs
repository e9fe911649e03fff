/*
 * Converts ARGB byte components to and from hex color strings. TryParseColor also accepts
 * six-digit RGB with alpha 255, ignores surrounding whitespace and one leading '#', and returns
 * false instead of throwing.
 */
using System;

internal static class ColorCodec
{
    public static String FormatColor(byte theA, byte theR, byte theG, byte theB)
    {
        // Each component becomes two uppercase hex digits, so (255, 255, 0, 0) gives "#FFFF0000".
        return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", theA, theR, theG, theB);
    }

    public static Boolean TryParseColor(String value, out byte theA, out byte theR, out byte theG, out byte theB)
    {
        const byte zeroByte = (Byte)0;

        // Outputs start at zero, so null, blank or wrongly sized input returns false with all four
        // components zero.
        theB = theG = theR = theA = zeroByte;
        if (String.IsNullOrWhiteSpace(value))
        {
            return false;
        }
        //Eliminate leading white space:
        value = value.Trim();

        //Eliminate leading # sign (in case it is there).
        if (value.StartsWith("#"))
        {
            value = value.Substring(1);
        }

        // Convert.ToByte throws on non-hex pairs such as "GG"; the catch turns that into a false
        // return.
        try
        {
            //Only if 8 characters
            if (value.Length == 8)
            {
                theA = Convert.ToByte(value.Substring(0, 2), 16);
                theR = Convert.ToByte(value.Substring(2, 2), 16);
                theG = Convert.ToByte(value.Substring(4, 2), 16);
                theB = Convert.ToByte(value.Substring(6, 2), 16);
                return true;
            }
            else if (value.Length == 6)
            {
                // With only six digits the color is fully opaque.
                theA = (Byte)255;
                theR = Convert.ToByte(value.Substring(0, 2), 16);
                theG = Convert.ToByte(value.Substring(2, 2), 16);
                theB = Convert.ToByte(value.Substring(4, 2), 16);
                return true;
            }
        }
        catch { /*ignore error */ }

        return false;
    }
}
