/*
 * Builds a Code 11 barcode. ResetElements validates the text and calls Encode, which adds a start
 * pattern, one pattern per character and a stop pattern. When GetInverted is true, Encode first
 * appends check digits obtained through GetCheckedText, which calls ComputeCheckDigits and records
 * the result with SetTag. The encodeData table, built once in the constructor, maps each digit and
 * '-' to its pattern.
 */
using System.Collections;
using System.Globalization;
using Neodynamic.WPF;

internal sealed class Code11Barcode : BarcodeSymbology
{
    private Hashtable encodeData;
    /// <summary>
    /// Read only by GetCheckedText, where it decides whether the text is temporarily extended with
    /// the first check result.
    /// </summary>
    public bool ShowCheckDigit;

    public Code11Barcode()
    {
        InitEncodeData();
    }

    private static string barPattern = StringTable.GetCachedString(-809524699);
    private static string dataPattern = StringTable.GetCachedString(-809518093);

    /// <summary>
    /// Null or empty text throws 10000 and a mismatch with dataPattern throws 11000, both before
    /// base.ResetElements and Encode run.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology.MatchesPattern(GetText(), dataPattern))
            throw new BarcodeException(11000);

        base.ResetElements();
        Encode();
    }

    /// <summary>
    /// Resets the tag and then fills it from ComputeCheckDigits. When ShowCheckDigit is true, the
    /// second ComputeCheckDigits call runs on the text with the first result appended. The text
    /// read on entry is restored before the tag's string is returned.
    /// </summary>
    public string GetCheckedText()
    {
        string originalText = GetText();
        SetTag(string.Empty);
        if (ShowCheckDigit)
        {
            SetTag(ComputeCheckDigits());
            base.SetText(base.GetText() + ComputeCheckDigits());
        }
        SetTag(GetTag()?.ToString() + ComputeCheckDigits());
        base.SetText(originalText);
        return GetTag().ToString();
    }

    /// <summary>
    /// Weights the characters from the right, with '-' counting as 10. The C digit uses weights 1
    /// to 10 repeating; for example, "12" gives 2*1 + 1*2 = 4, so the C digit is "4". A result of
    /// 10 is replaced by a table string. Null or empty text throws 13000.
    /// </summary>
    public string ComputeCheckDigits()
    {
        if (GetText() != null && GetText().Length > 0)
        {
            int weight = 1;
            int sum = 0;
            for (int i = GetText().Length - 1; i >= 0; i--)
            {
                int digit = GetText()[i] == '-' ? 10 : int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                sum += digit * weight;
                if ((weight = weight + 1) == 11)
                    weight = 1;
            }
            int checkC = sum % 11;
            string checkDigitC = checkC == 10 ? StringTable.GetCachedString(-809518142) : checkC.ToString(CultureInfo.InvariantCulture);
            // Texts of at most ten characters get only the C digit.
            if (GetText().Length <= 10)
                return checkDigitC;

            // The K sum starts from the C value, and its weights run 2 to 9 and then restart at 1
            // on the same characters.
            sum = checkC;
            weight = 2;
            for (int i = GetText().Length - 1; i >= 0; i--)
            {
                int digit = GetText()[i] == '-' ? 10 : int.Parse(GetText()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                sum += digit * weight;
                if ((weight = weight + 1) == 10)
                    weight = 1;
            }
            int checkK = sum % 11;
            string checkDigitK = checkK == 10 ? StringTable.GetCachedString(-809518142) : checkK.ToString(CultureInfo.InvariantCulture);
            return checkDigitC + checkDigitK;
        }
        throw new BarcodeException(13000);
    }

    /// <summary>
    /// The start pattern is added before any text so that the character patterns follow it in
    /// order.
    /// </summary>
    protected void Encode()
    {
        AddPattern(StringTable.GetCachedString(-809518134), barPattern);
        string text = GetText();
        if (GetInverted())
        {
            // With GetInverted true, the check digits from GetCheckedText are stored as the tag
            // and encoded after the text characters.
            string checkedText = GetCheckedText();
            SetTag(checkedText);
            text += GetTag().ToString();
        }
        for (int i = 0; i < text.Length; i++)
        {
            // Each character pattern gets a trailing "0" as the gap before the next one.
            string charBin = string.Concat((string)encodeData[text[i]], "0");
            AddPattern(charBin, barPattern);
        }
        AddPattern(StringTable.GetCachedString(-809518123), StringTable.GetCachedString(-809518175));
        // The caption is the text, followed by the tag only when GetInverted and GetShowGuards are
        // both true.
        if (GetRightAligned())
        {
            if (GetInverted() && GetShowGuards())
            {
                SetCaption(string.Concat(GetText(), GetTag().ToString()));
                return;
            }
            SetCaption(GetText());
        }
    }

    private void InitEncodeData()
    {
        encodeData = new Hashtable();
        encodeData.Add('0', StringTable.GetCachedString(-809518163));
        encodeData.Add('1', StringTable.GetCachedString(-809518151));
        encodeData.Add('2', StringTable.GetCachedString(-809518203));
        encodeData.Add('3', StringTable.GetCachedString(-809518191));
        encodeData.Add('4', StringTable.GetCachedString(-809518179));
        encodeData.Add('5', StringTable.GetCachedString(-809518487));
        encodeData.Add('6', StringTable.GetCachedString(-809518475));
        encodeData.Add('7', StringTable.GetCachedString(-809518527));
        encodeData.Add('8', StringTable.GetCachedString(-809518515));
        encodeData.Add('9', StringTable.GetCachedString(-809518503));
        encodeData.Add('-', StringTable.GetCachedString(-809518555));
    }
}
