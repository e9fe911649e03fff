/*
 * Builds a bar sequence from a code. Validate rejects an empty or pattern-failing code, runs the
 * base checks, then calls Encode. Encode frames the per-character patterns from CharMap with the
 * same table pattern at both ends and can append a check character. CharMap must be filled by
 * InitializeCharMap before encoding.
 */
using System.Collections;
using System.Globalization;

internal class PostnetSymbol : BarcodeBase3
{
    internal Hashtable CharMap;
    private static string ValidChars = StringTable.Get(-1373936205);

    public override string GetCode()
    {
        // Every occurrence of a table string is removed, so validation, the check digit and the
        // caption all see the stripped code.
        return base.GetCode().Replace(StringTable.Get(-1373931247), string.Empty);
    }

    public override void SetValue(string value)
    {
        base.SetValue(value);
    }

    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
            throw new BarcodeException(10000);
        if (!BarcodeBase3.MatchesPattern(GetCode(), ValidChars))
            throw new BarcodeException(11000);
        base.Validate();
        Encode();
    }

    public int ComputeCheckDigit()
    {
        if (GetCode() != null && GetCode().Length > 0)
        {
            int sum = 0;
            for (int i = 0; i < GetCode().Length; i++)
            {
                char digit = GetCode()[i];
                sum += int.Parse(digit.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            // The digit sum is taken up to the next multiple of ten. Code 12345 sums to 15, giving
            // 10 - 5 = 5; a sum of 20 gives 0.
            int checkDigit = sum % 10;
            if (checkDigit != 0)
                checkDigit = 10 - checkDigit;
            return checkDigit;
        }
        throw new BarcodeException(10000);
    }

    protected virtual void Encode()
    {
        AddDigitBars(StringTable.Get(-1373929908));
        for (int i = 0; i < GetCode().Length; i++)
        {
            string pattern = (string)CharMap[GetCode()[i]];
            AddDigitBars(pattern);
        }

        if (GetShowBorder())
        {
            // Any failure in computing or looking up the check character, such as a character that
            // int.Parse rejects, is rethrown as BarcodeException 13000.
            try
            {
                char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string checkPattern = (string)CharMap[checkChar];
                AddDigitBars(checkPattern);
                SetChecksum(checkChar);
            }
            catch
            {
                throw new BarcodeException(13000);
            }
        }

        AddDigitBars(StringTable.Get(-1373929908));

        if (GetShowCaption())
        {
            // The caption carries the check digit only when it was appended above and the symbol
            // is inverted.
            if (GetShowBorder() && GetInverted())
            {
                SetHumanReadableText(GetCode() + GetChecksum().ToString());
                return;
            }
            SetHumanReadableText(GetCode());
        }
    }

    internal virtual void InitializeCharMap()
    {
        CharMap = new Hashtable();
        CharMap.Add('0', StringTable.Get(-1373943323));
        CharMap.Add('1', StringTable.Get(-1373943407));
        CharMap.Add('2', StringTable.Get(-1373943395));
        CharMap.Add('3', StringTable.Get(-1373943415));
        CharMap.Add('4', StringTable.Get(-1373943371));
        CharMap.Add('5', StringTable.Get(-1373943391));
        CharMap.Add('6', StringTable.Get(-1373938302));
        CharMap.Add('7', StringTable.Get(-1373943379));
        CharMap.Add('8', StringTable.Get(-1373943463));
        CharMap.Add('9', StringTable.Get(-1373943483));
    }
}
