using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// OPC (Optical Product Code): interleaved 2 of 5 with a mod-10 (Luhn-style) check digit appended
/// to 9-digit content. Ported from part 013's PostalBarcode onto this part's PostalBarcode (no
/// copy in this part; the engine names it); its lookups read part 013's table.
/// </summary>
internal sealed class OpcBarcode : PostalBarcode
{
    public OpcBarcode()
    {
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        if (Regex.IsMatch(value, StringTable.Get(1554880914)))
        {
            base.Content(value);
            return;
        }
        throw new Exception(StringTable.Get(1554879577));
    }

    protected override void EncodeDigitPairs()
    {
        int i, j;
        string firstPattern, secondPattern;
        // Only 9-character content gets a mod-10 check digit appended. Other lengths are encoded as
        // given, and the pairing loop needs an even count.
        if (Content().Length == 9)
        {
            int checkDigit = BarcodeBase.LuhnCheckDigit(Content());
            base.Content(base.Content() + checkDigit.ToString());
        }
        // A fixed start pattern goes before the digit pairs and a stop pattern after them.
        AppendPattern(StringTable.Get(1554877585), StringTable.Get(1554886720));
        // Digits are taken in pairs. The five elements of the two patterns are interleaved, each
        // written with its own fixed mask. An odd length would read past the end at i + 1.
        for (i = 0; i < Content().Length; i += 2)
        {
            firstPattern = digitPatterns[Content()[i]];
            secondPattern = digitPatterns[Content()[i + 1]];
            for (j = 0; j < 5; j++)
            {
                AppendPattern(firstPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.Get(1554885576));
                AppendPattern(secondPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.Get(1554877604));
            }
        }
        AppendPattern(StringTable.Get(1554877612), StringTable.Get(1554886718));
        if (ShowGuard())
        {
            Caption(Content());
        }
    }
}
