/*
 * String helpers for parsing: a numeric check, a match against four literals stored in resources,
 * and an exact round-trip date parse with a non-throwing wrapper.
 */
using System;
using System.Globalization;

internal static class StringParsingExtensions
{
    internal static bool TryParseNumber(this string labelText, NumberStyles noStyle, CultureInfo provider)
    {
        if (provider == null)
            provider = CultureInfo.InvariantCulture;

        double d;
        // Null text already fails inside double.TryParse, so only non-null text reaches the
        // whitespace check; the parsed number is discarded.
        return double.TryParse(labelText, noStyle, provider, out d) && !string.IsNullOrWhiteSpace(labelText);
    }

    internal static bool IsTrueLiteral(this string text)
    {
        // String == is ordinal and case-sensitive, so only an exact match with one of the four
        // resource strings counts.
        if (text == StringResources.GetString(-2121954201) || text == StringResources.GetString(-2121955390) || text == StringResources.GetString(-2121954196))
        {
            return true;
        }
        return text == StringResources.GetString(-2121955337);
    }

    internal static bool TryParseRoundTripDate(this string text, out DateTime dateTime)
    {
        dateTime = DateTime.MinValue;

        bool r = true;
        try
        {
            // Any exception from the exact parse, such as null text or a format mismatch, becomes
            // false, leaving dateTime at DateTime.MinValue.
            dateTime = ParseRoundTripDate(text, MidpointRounding.ToEven, false, false);
        }
        catch
        {
            r = false;
        }
        return r;
    }

    internal static DateTime ParseRoundTripDate(string text, MidpointRounding round, bool forceShortDateFormatEnglishCulture, bool truncateTime)
    {
        // RoundtripKind keeps the UTC or local kind the text indicates rather than converting to
        // local time.
        return DateTime.ParseExact(text, StringResources.GetString(-2121954288), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

}
