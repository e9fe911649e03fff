using System;

// String helper of the encoders ported from part 007.
internal static class BarcodeMath
{
    internal static string ReverseString(string value)
    {
        //Creates a reverse of the 'string' simalar to VB StrReverse function.
        char[] chars = value.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    internal static bool IsUpperAsciiLetter(char value)
    {
        return value >= 'A' && value <= 'Z';
    }

    internal static int[] ToIntArray(byte[] bytes)
    {
        // A null array maps to null rather than throwing.
        if (bytes == null)
            return null;

        int[] result = new int[bytes.Length];
        Array.Copy(bytes, result, bytes.Length);
        return result;
    }
}
