/*
 * Builds the bar patterns for a digit-only value. ResetBarCollection rejects an empty or
 * non-matching value, calls the base reset, and then calls BuildChecksummedText. That method adds
 * a start pattern, one pattern per digit, any check digits chosen by checksumMode, and then a stop
 * pattern. Check digits come from the mod-10 and mod-11 helpers and are computed only when the
 * drawn flag is set. They are kept in Tag and go into the custom text only when checksum display,
 * drawing and auto size are all on.
 */
using System;
using System.Globalization;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class MsiBarcode : BarcodeSymbology
{
    /// <summary>
    /// Maps each char '0'–'9' to its pattern string. A lookup for any other char returns null.
    /// </summary>
    private System.Collections.Hashtable digitPatterns;
    private MsiChecksum checksumMode;
    public MsiBarcode()
    {
        InitDigitPatterns();
    }

    private static string barTag = ResourceStrings.GetString(2108214195);
    private static string validPattern = ResourceStrings.GetString(2108221944); //regular expression

    public MsiChecksum GetChecksumMode()
    {
        MsiBarcode barcode = this;
        return barcode.checksumMode;
    }

    public void SetChecksumMode(MsiChecksum value)
    {
        checksumMode = value;
    }

    internal override void ResetBarCollection()
    {
        if (GetValueText() == null || GetValueText().Length == 0)
        {
            // Code 10000 means an empty value and 11000 means a pattern mismatch. The checksum
            // helpers also throw 10000 on empty input.
            throw new BarcodeException(10000);
        }
        if (BarcodeSymbology.IsMatchPattern(GetValueText(), validPattern) == false)
        {
            throw new BarcodeException(11000);
        }
        base.ResetBarCollection();
        // This runs after the base reset, so the patterns it adds come after whatever the base
        // leaves in place.
        BuildChecksummedText();
    }

    /// <summary>
    /// Walking from the right, digits in odd positions are joined into a number that is doubled.
    /// The decimal digits of that product are added to the sum of the even-position digits. Example
    /// "1234": 24 × 2 = 48 gives 4 + 8 = 12, plus 3 + 1, for 16. The check digit is 10 − 6 = 4.
    /// </summary>
    public int ComputeMod10Checksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            string doubledDigits = string.Empty;
            int sum;
            int index;
            bool isOddPosition = true;
            sum = 0;
            for (index = data.Length - 1; index >= 0; index--)
            {
                if (isOddPosition == false)
                {
                    sum += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }
                if (isOddPosition)
                {
                    doubledDigits = data[index].ToString(CultureInfo.InvariantCulture) + doubledDigits;
                }
                isOddPosition = !isOddPosition;
            }
            // With more than 18 odd-position digits, long.Parse can overflow and throw.
            // BuildChecksummedText reports that as code 13000.
            doubledDigits = (long.Parse(doubledDigits, CultureInfo.InvariantCulture)*2L).ToString(CultureInfo.InvariantCulture);
            for (int i = doubledDigits.Length - 1; i >= 0; i--)
            {
                sum += int.Parse(doubledDigits[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            int check;
            check = sum%10;
            if (check != 0)
            {
                check = 10 - check;
            }
            return check;
        }
        throw new BarcodeException(10000);
    }

    /// <summary>
    /// Weights cycle 2 to 7 starting at the rightmost digit. Example "1234": 4×2 + 3×3 + 2×4 + 1×5
    /// = 30, and 30 % 11 = 8.
    /// </summary>
    public int ComputeMod11Checksum(string data)
    {
        if (data != null && data.Length > 0)
        {
            int weight = 2;
            int sum = 0;
            for (int index = data.Length - 1; index >= 0; index--)
            {
                sum += int.Parse(data[index].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)*weight;
                weight++;
                if (weight > 7)
                {
                    weight = 2;
                }
            }
            int remainder;
            remainder = sum%11;
            // A remainder of 10 cannot be a single digit, so it is signalled as -1.
            if (remainder == 10)
            {
                return -1;
            }
            return remainder;
        }
        throw new BarcodeException(10000);
    }

    protected void BuildChecksummedText()
    {
        AddPattern(ResourceStrings.GetString(2108200868), ResourceStrings.GetString(2108200877));

        int checksum;
        for (int i = 0; i < GetValueText().Length; i++)
        {
            // A char with no entry adds a null pattern. The earlier pattern check is what limits
            // the value to mapped digits.
            AddPattern((string)digitPatterns[GetValueText()[i]], barTag);
            continue;
        }
        if (GetIsDrawn())
        {
            try
            {
                string checksumText = string.Empty;
                checksum = -1;
                if (GetChecksumMode() == MsiChecksum.OneMod10)
                {
                    checksum = ComputeMod10Checksum(GetValueText());
                    checksumText = checksum.ToString();
                }
                else if (GetChecksumMode() == MsiChecksum.TwoMod10)
                {
                    checksumText = ComputeMod10Checksum(GetValueText()).ToString();
                    // The second digit covers the data plus the first check digit. For "1234" the
                    // first digit is 4. "12344" gives 134 × 2 = 268, so 2 + 6 + 8 + 4 + 2 = 22,
                    // and the check text becomes "48".
                    checksum = ComputeMod10Checksum(GetValueText() + checksumText);
                    checksumText += checksum.ToString();
                }
                else if (GetChecksumMode() == MsiChecksum.Mod11AndMod10)
                {
                    checksum = ComputeMod11Checksum(GetValueText());
                    // When mod 11 gives -1, no digit is added for it. Mod 10 then runs over the
                    // data alone, so the check text has only one digit.
                    if (checksum > -1)
                    {
                        checksumText = checksum.ToString();
                    }
                    checksum = ComputeMod10Checksum(GetValueText() + checksumText);
                    checksumText += checksum.ToString();
                }
                for (int j = 0; j < checksumText.Length; j++)
                {
                    AddPattern((string) digitPatterns[checksumText[j]], barTag);
                }
                // Tag is read back below as the check-digit text. It is set only on this drawn
                // path, and it is also read only when the value is drawn.
                SetTag(checksumText);
            }
            catch (Exception)
            {
                // Any failure inside the check computation, such as a parse error or overflow,
                // surfaces as code 13000.
                throw new BarcodeException(13000);
            }
        }
        AddPattern(ResourceStrings.GetString(2108200886), ResourceStrings.GetString(2108223386));
        if (GetShowChecksum())
        {
            // Check digits appear in the custom text only when the value is drawn and auto-sized.
            // Otherwise only the plain value text is shown.
            if (GetIsDrawn() && GetAutoSize())
            {
                SetCustomText((GetValueText() + GetTag().ToString()));
                return;
            }
            SetCustomText(GetValueText());
        }
    }

    /// <summary>
    /// The constructor calls this once, so each instance has its own digit table.
    /// </summary>
    private void InitDigitPatterns()
    {
        digitPatterns = new System.Collections.Hashtable();
        digitPatterns.Add('0', ResourceStrings.GetString(2108200832));
        digitPatterns.Add('1', ResourceStrings.GetString(2108200847));
        digitPatterns.Add('2', ResourceStrings.GetString(2108200862));
        digitPatterns.Add('3', ResourceStrings.GetString(2108200941));
        digitPatterns.Add('4', ResourceStrings.GetString(2108200956));
        digitPatterns.Add('5', ResourceStrings.GetString(2108200907));
        digitPatterns.Add('6', ResourceStrings.GetString(2108200922));
        digitPatterns.Add('7', ResourceStrings.GetString(2108200489));
        digitPatterns.Add('8', ResourceStrings.GetString(2108200504));
        digitPatterns.Add('9', ResourceStrings.GetString(2108200455));
    }
}
