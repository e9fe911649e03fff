/*
 * String helpers for number checks, truthy-word checks and reversal by character or by word.
 */
using System.Globalization;

internal static class StringExtensions
{
    internal static bool TryParseNumber(this string cvString, NumberStyles style, CultureInfo provider)
    {
        if (provider == null)
            provider = CultureInfo.InvariantCulture;

        // Succeeds only when double.TryParse accepts the text under the given style and culture
        // (invariant when null) and the text is not blank; the parsed number is discarded.
        return double.TryParse(cvString, style, provider, out _) && !string.IsNullOrWhiteSpace(cvString);
    }

    internal static bool IsTruthy(this string s)
    {
        if (s == StringTable.buo(-1373904669))
            return true;
        if (s == StringTable.buo(-1373904658))
            return true;
        if (s == StringTable.buo(-1373904747))
            return true;
        // Exact, case-sensitive matches against four fixed strings; anything else is false.
        return s == StringTable.buo(-1373904767);
    }

    /// <summary>
    /// Reverses UTF-16 code units, so "abc" becomes "cba", but a surrogate pair ends up with its
    /// halves swapped.
    /// </summary>
    internal static string Reverse(this string cvString)
    {
        char[] charArray = new char[cvString.Length];
        int len = cvString.Length - 1;
        int i = 0;
        while (len >= 0)
        {
            charArray[i++] = cvString[len];
            len--;
        }
        return new string(charArray);
    }

    internal static string ReverseWords(this string cvString)
    {
        string[] cvStringArray = cvString.Split(' ');

        System.Array.Reverse(cvStringArray);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // Eliminates trailing space(s)
        for (int i = 0; i < cvStringArray.Length; i++)
        {
            // Splitting on single spaces keeps empty entries, so "a  b" becomes "b  a" with both
            // spaces kept, while "one two" becomes "two one".
            sb.Append(cvStringArray[i]);
            if (i < (cvStringArray.Length - 1))
                sb.Append(' ');
        }
        return sb.ToString();
    }
}
