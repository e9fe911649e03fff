using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Number parsing and unit helpers shared by the ZPL commands and the renderer.
/// </summary>
internal static class ChecksumHelper
{
    /// <summary>
    /// The character every command strips from its arguments before splitting them. It is the
    /// same hidden string the other commands read through StringTable.buo(-1373929785), so it
    /// throws like that lookup.
    /// </summary>
    internal static char ReSegment
    {
        get { return StringTable.buo(-1373929785)[0]; }
    }

    /// <summary>
    /// Reads a number. With lenient set, the leading number of the text is read ("30X" gives 30);
    /// text that holds none gives the default.
    /// </summary>
    internal static float ReadValueF(string text, float defaultValue, bool lenient)
    {
        float value;
        string number = lenient ? LeadingNumber(text) : (text ?? string.Empty).Trim();
        if (float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            return value;
        return defaultValue;
    }

    internal static int ReadValueI(string text, int defaultValue, bool lenient)
    {
        float value = ReadValueF(text, float.NaN, lenient);
        if (float.IsNaN(value) || value > int.MaxValue || value < int.MinValue)
            return defaultValue;
        return (int)value;
    }

    private static string LeadingNumber(string text)
    {
        text = (text ?? string.Empty).Trim();
        int end = 0;
        bool dot = false;
        if (end < text.Length && (text[end] == '-' || text[end] == '+'))
            end++;
        while (end < text.Length && (char.IsDigit(text[end]) || (text[end] == '.' && !dot)))
        {
            dot |= text[end] == '.';
            end++;
        }
        return text.Substring(0, end);
    }

    /// <summary>
    /// Converts a value in the ^MU unit (D dots, I inches, M millimetres) to dots at the given
    /// resolution.
    /// </summary>
    internal static float ToDots(char unit, float dpi, float value)
    {
        switch (char.ToUpperInvariant(unit))
        {
            case 'I':
                return value * dpi;
            case 'M':
                return value * dpi / 25.4f;
            default:
                return value;
        }
    }

    /// <summary>
    /// The CRC of a :B64:/:Z64: data block: CRC-16 (polynomial 0x1021, start 0) of its ASCII
    /// text, as four lower-case hex digits.
    /// </summary>
    internal static string Crc16(string data)
    {
        int crc = 0;
        foreach (byte b in Encoding.ASCII.GetBytes(data))
        {
            crc ^= b << 8;
            for (int i = 0; i < 8; i++)
                crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
        }
        return crc.ToString("x4");
    }

    /// <summary>
    /// "A5" gives "10100101": four bits for each hex digit. Characters that are not hex digits
    /// are skipped.
    /// </summary>
    internal static string ConvertHexStringToBinaryString(string hex)
    {
        StringBuilder bits = new StringBuilder(hex.Length * 4);
        foreach (char c in hex)
        {
            int value;
            if (int.TryParse(c.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                bits.Append(Convert.ToString(value, 2).PadLeft(4, '0'));
        }
        return bits.ToString();
    }
}
