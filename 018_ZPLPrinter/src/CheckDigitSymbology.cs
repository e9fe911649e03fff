/*
 * Checks a code for content and allowed characters, then encodes it as bar patterns: a left guard,
 * one table pattern per character, optional check digits, a right guard and the caption. Check
 * digits come from a Luhn-style sum and a weighted mod-11 sum, combined according to the mode set
 * through SetCheckMode, which must be called before Validate.
 */
using System;
using System.Collections;
using System.Globalization;

internal sealed class CheckDigitSymbology : BarcodeBase3
{
    private static string _barKind;
    private static string _validChars;

    public CheckDigitSymbology()
    {
        InitDigitsTable();
    }

    private CharsetKind _checkMode;

    public CharsetKind GetCheckMode()
    {
        return _checkMode;
    }

    public void SetCheckMode(CharsetKind checkMode)
    {
        _checkMode = checkMode;
    }

    /// <summary>
    /// Keys are digit characters; a character without an entry looks up null.
    /// </summary>
    private Hashtable _digitsTable;

    /// <summary>
    /// An empty code fails with 10000 and a pattern mismatch fails with 11000, both before base
    /// validation and encoding run.
    /// </summary>
    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeBase3.MatchesPattern(GetCode(), _validChars))
            throw new BarcodeException(11000);

        base.Validate();

        Encode();
    }

    /// <summary>
    /// Starting at the rightmost digit, that digit and every second one leftward are joined into
    /// one number, which is doubled as a whole, while the other digits are summed. The doubled
    /// number's digits are then added, and the gap to the next multiple of ten is returned.
    /// Example: 12 collects 2 and sums 1; 2 × 2 = 4, total 5, check 5.
    /// </summary>
    public int CalculateLuhnCheck(string codeNumber)
    {
        if (codeNumber != null && codeNumber.Length > 0)
        {
            var mTemp = string.Empty;
            var iResSum = 0;
            var iTempSum = 0;
            var bOdd = true;
            iResSum = 0;
            for (int i = codeNumber.Length - 1; i >= 0; i--)
            {
                if (!bOdd)
                {
                    iResSum += int.Parse(codeNumber[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                }

                if (bOdd)
                {
                    mTemp = codeNumber[i].ToString(CultureInfo.InvariantCulture) + mTemp;
                }

                bOdd = !bOdd;
            }

            // Collected digits beyond the range of long, or a non-digit, make this throw.
            mTemp = (long.Parse(mTemp, CultureInfo.InvariantCulture) * 2).ToString(CultureInfo.InvariantCulture);

            for (int i = mTemp.Length - 1; i >= 0; i--)
            {
                iResSum += int.Parse(mTemp[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            iTempSum = iResSum % 10;

            if (iTempSum != 0)
            {
                iTempSum = 10 - iTempSum;
            }

            return iTempSum;
        }
        else
            throw new BarcodeException(10000);
    }

    /// <summary>
    /// Weights cycle from 2 to 7 starting at the rightmost digit; the remainder mod 11 is returned,
    /// or -1 when it is 10. Example: 12 gives 2×2 + 1×3 = 7, so 7; 5 gives 10, so -1.
    /// </summary>
    public int CalculateMod11Check(string codeNumber)
    {
        if (codeNumber != null && codeNumber.Length > 0)
        {
            var liWeightedSum = 2;
            var iTempSum = 0;

            for (int i = codeNumber.Length - 1; i >= 0; i--)
            {
                iTempSum += int.Parse(codeNumber[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * liWeightedSum;
                liWeightedSum++;

                if (liWeightedSum > 7)
                {
                    liWeightedSum = 2;
                }
            }

            int mRemainder = iTempSum % 11;
            if (mRemainder == 10)
            {
                return -1;
            }
            else
            {
                return mRemainder;
            }
        }
        else
            throw new BarcodeException(10000);
    }


    protected void Encode()
    {
        string maux = default;
        AddPattern("value", "left");

        for (var i = 0; i < GetCode().Length; i++)
        {
            AddPattern((string)_digitsTable[GetCode()[i]], _barKind);
        }

        // Check digits are added only when the border flag is set; a mode outside the three below
        // leaves them empty, so the checksum becomes an empty string.
        if (GetShowBorder())
        {
            try
            {
                var check = string.Empty;
                maux = check;
                if (GetCheckMode() == CharsetKind.AUTO_CALCULATE)
                {
                    var iCheckDigit = -1;

                    iCheckDigit = CalculateLuhnCheck(GetCode());
                    maux = iCheckDigit.ToString();
                }
                else if (GetCheckMode() == CharsetKind.USE_AS_LAST_DIGIT)
                {

                    // Two digits: the Luhn digit of the code, then the Luhn digit of the code with
                    // that digit appended. Example: 12 gives 5, then 125 gives 5, so 55.
                    maux = CalculateLuhnCheck(GetCode()).ToString();
                    check = CalculateLuhnCheck(GetCode() + maux).ToString();
                    maux += check;
                }
                else if (GetCheckMode() == CharsetKind.INCLUDE_CHECK_DIGIT_IN_TEXT)
                {

                    // When mod 11 yields -1 the first digit is dropped and the Luhn digit is taken
                    // over the code alone.
                    var chk = CalculateMod11Check(GetCode());
                    if (chk > -1)
                        maux = chk.ToString();
                    check = CalculateLuhnCheck(GetCode() + maux).ToString();
                    maux += check;
                }



                for (int i = 0; i < maux.Length; i++)
                {
                    AddPattern((string)_digitsTable[maux[i]], _barKind);
                }

                SetChecksum(maux);
            }
            catch (Exception)
            {
                throw new BarcodeException(13000);
            }
        }
        AddPattern("value", "right");

        if (GetShowCaption())
        {
            // The checksum joins the caption only when both the border and inverted flags are set.
            if (GetShowBorder() && GetInverted())
            {
                SetHumanReadableText(GetCode() + GetChecksum().ToString());
            }
            else
            {
                SetHumanReadableText(GetCode());
            }
        }
    }

    private void InitDigitsTable()
    {
        _digitsTable = new Hashtable();

        _digitsTable.Add('0', "0001101");
        _digitsTable.Add('1', "0011001");
        _digitsTable.Add('2', "0010011");
        _digitsTable.Add('3', "0111101");
        _digitsTable.Add('4', "0100011");
        _digitsTable.Add('5', "0110001");
        _digitsTable.Add('6', "0101111");
        _digitsTable.Add('7', "0111011");
        _digitsTable.Add('8', "0110111");
        _digitsTable.Add('9', "0001011");
    }

}
