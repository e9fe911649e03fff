using System.Text;

/// <summary>
/// Japan Post four-state customer barcode (ported from the printing library's twin, part 007):
/// 20 symbol characters (digits, '-', and letters written as a control character CC1..CC3 plus a
/// digit, padded with CC4), a modulo 19 check character, and the start and stop bars. Each
/// character is three bars: 1 full, 2 ascender, 3 descender, 4 tracker.
/// </summary>
internal sealed class Code19Barcode : BarcodeSymbology
{
    // Bars of "1234567890-" and the control characters CC1..CC8 (written a..h).
    private const string Characters = "1234567890-abcdefgh";
    private const string CheckValues = "0123456789-abcdefgh";
    private static readonly string[] Bars = {
        "114", "132", "312", "123", "141", "321", "213", "231", "411", "144",
        "414", "324", "342", "234", "432", "243", "423", "441", "111"
    };

    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        string symbols = GetSymbolCharacters(GetText());
        base.ResetElements();
        string bars = "13";
        foreach (char c in symbols)
            bars += Bars[Characters.IndexOf(c)];
        bars += "31";
        foreach (char bar in bars)
        {
            // AddCodeChar's codes: F full, A ascender, D descender, T tracker.
            AddCodeChar("FADT"[bar - '1']);
        }

        if (GetRightAligned())
            SetCaption(GetText());
    }

    /// <summary>
    /// The 20 data characters followed by the check character, whose value is 19 minus the sum
    /// of the values modulo 19 (digits 0..9, '-' 10, CC1..CC8 11..18).
    /// </summary>
    internal static string GetSymbolCharacters(string data)
    {
        StringBuilder symbols = new StringBuilder();
        foreach (char c in data.ToUpperInvariant())
        {
            if ((c >= '0' && c <= '9') || c == '-')
            {
                symbols.Append(c);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                int index = c - 'A';
                symbols.Append((char)('a' + index / 10)).Append((char)('0' + index % 10));
            }
            else
            {
                throw new BarcodeException(11000);
            }
        }
        if (symbols.Length > 20)
            throw new BarcodeException(11000);
        symbols.Append('d', 20 - symbols.Length);
        int sum = 0;
        foreach (char c in symbols.ToString())
            sum += CheckValues.IndexOf(c);
        int check = 19 - sum % 19;
        return symbols.Append(CheckValues[check == 19 ? 0 : check]).ToString();
    }
}
