/*
 * Draws a digits-only barcode. ResetShapes rejects empty content or content not matching _charset,
 * then EncodeDigits draws a start pattern, a pattern from _c200table for each digit, optional
 * check digits and a termination bar. When inverted, check digits are computed by CalculateMod10
 * and CalculateMod11 as the checksum type selects. They are drawn with the same digit patterns and
 * stored as the tag for the label.
 */
using System;
using System.Collections;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class MsiChecksumBarcode : BarcodeBase
{
    /// <summary>
    /// Maps the chars '0'–'9' to bar patterns; filled in the constructor and used for data and
    /// check digits alike.
    /// </summary>
    private Hashtable _c200table;
    private MsiChecksum _checksumType;

    public MsiChecksumBarcode()
    {
        _InitC200Table();
    }

    /// <summary>
    /// Passed as the second AddPattern argument for every data and check digit.
    /// </summary>
    static string _charPattern = ResourceStrings.GetString(-1988564143);
    //Regular expression used to check the data
    static string _charset = ResourceStrings.GetString(-1988572902);
    public MsiChecksum GetChecksumType()
    {
        return this._checksumType;
    }

    public void SetChecksumType(MsiChecksum value)
    {
        this._checksumType = value;
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
        {
            //Exception message: 'Data To Encode' can not be empty
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!IsMatchPattern(GetContent(), _charset))
        {
            //Exception message: Invalid data to encode for the selected encoding mode.
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetShapes(); //Check for data encoded
        EncodeDigits(); //Encode

    }

    /// <summary>
    /// From the rightmost digit, every other digit is joined in original order; that number is
    /// doubled and its digits summed. The other digits are summed directly, and the result is (10 −
    /// total mod 10) mod 10. E.g. "1234": "24" × 2 = 48 → 12, plus 3 + 1, total 16 → 4.
    /// </summary>
    public int CalculateMod10(string entry)
    {
        if (entry != null && entry.Length > 0)
        {
            string stringToCheck = string.Empty;
            int odd = 0;
            bool isOdd = true;

            //Sum digits at odd places, starting from right side
            for (int i = entry.Length - 1; i >= 0; i--)
            {
                // odd collects the digits left out of stringToCheck: the second, fourth and so on
                // from the right.
                if (!isOdd)
                    odd += System.Int32.Parse(entry[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

                if (isOdd)
                    stringToCheck = entry[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + stringToCheck;

                isOdd = !isOdd;
            }

            //Multiply the sum by two
            stringToCheck = (System.Int64.Parse(stringToCheck, System.Globalization.CultureInfo.InvariantCulture) * 2).ToString(System.Globalization.CultureInfo.InvariantCulture);

            //Sum the digits in the product
            int even = 0;
            // The collected digits must fit in an Int64 for the Parse above, or it throws
            // OverflowException; any non-digit character makes the Int32.Parse calls throw
            // FormatException.
            for (int i = stringToCheck.Length - 1; i >= 0; i--)
                even += System.Int32.Parse(stringToCheck[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);

            //Sum the two sums
            int sum = even + odd;

            //Divide the sum by 10 and find the remainder
            int r = sum % 10;

            //If remainder is non-zero, subtract it from 10
            if (r != 0)
                r = 10 - r;

            return r;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
    }

    /// <summary>
    /// Weights run 2, 3, …, 7 from the rightmost digit and then repeat from 2. The result is the
    /// weighted sum mod 11, or −1 when that remainder is 10. E.g. "1234": 4·2 + 3·3 + 2·4 + 1·5 =
    /// 30 → 8.
    /// </summary>
    public int CalculateMod11(string entry)
    {
        if (entry != null && entry.Length > 0)
        {
            int mult = 2, sum = 0;

            for (int i = entry.Length - 1; i >= 0; i--)
            {
                sum += System.Int32.Parse(entry[i].ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * mult;
                mult += 1;

                if (mult > 7)
                    mult = 2;
            }

            int r = sum % 11;
            if (r == 10)
                return -1;
            else
                return r;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
    }

    protected void EncodeDigits()
    {
        //Start Character
        AddPattern(ResourceStrings.GetString(-1988575239), ResourceStrings.GetString(-1988575354));

        //Add data
        for (int idx = 0; idx < GetContent().Length; idx++)
        {
            AddPattern((string)_c200table[GetContent()[idx]], _charPattern);
        }

        //Checksum(s)
        if (GetInverted())
        {
            // Any exception in this block, including the BarcodeException the checksum methods
            // throw on empty input, surfaces as CHECKSUM_GEN_FAILED.
            try
            {
                // Stays empty for any checksum type not listed below, so no check patterns are
                // drawn and the tag is an empty string.
                string checksum = string.Empty;

                //get first checksum
                if (GetChecksumType() == MsiChecksum.Mod10)
                {
                    checksum = CalculateMod10(GetContent()).ToString();
                }
                else if (GetChecksumType() == MsiChecksum.TwoMod10)
                {
                    checksum = CalculateMod10(GetContent()).ToString();
                    // The second digit is computed over the data with the first appended, e.g.
                    // "1234" → 4, then "12344" → 8, giving "48".
                    int mod = CalculateMod10(GetContent() + checksum);
                    checksum += mod.ToString();
                }
                else if (GetChecksumType() == MsiChecksum.Mod11AndMod10)
                {
                    int mod = CalculateMod11(GetContent());
                    // A mod 11 result of −1 adds no digit, so only the mod 10 digit follows. E.g.
                    // "1234" gives 8, then mod 10 of "12348" gives 9, so the checksum is "89".
                    if (mod > -1)
                        checksum = mod.ToString();

                    mod = CalculateMod10(GetContent() + checksum);
                    checksum += mod.ToString();
                }

                //append checksum
                for (int i = 0; i < checksum.Length; i++)
                    AddPattern((string)_c200table[checksum[i]], _charPattern);

                //Add checksum value to ShowValue
                SetTag(checksum);
            }
            catch(System.Exception)
            {
                //Failed while trying to compute the Checksum(s)
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }

        //Termination Bar (final bar)
        AddPattern(ResourceStrings.GetString(-1988575345), ResourceStrings.GetString(-1988571272));

        if (GetShowGuards())
        {
            // The label shows the check digits only when they were computed and ShowChecksum is
            // set.
            if (GetInverted() && GetShowChecksum())
                SetLabel(GetContent() + GetTag().ToString());
            else
                SetLabel(GetContent());
        }
    }

    /// <summary>
    /// Keys are char values, so lookups must use a char such as GetContent()[idx], not a string or
    /// an int.
    /// </summary>
    private void _InitC200Table()
    {
        _c200table = new Hashtable();

        #region Table
        this._c200table.Add('0', ResourceStrings.GetString(-1988575339));
        this._c200table.Add('1', ResourceStrings.GetString(-1988575324));
        this._c200table.Add('2', ResourceStrings.GetString(-1988575305));
        this._c200table.Add('3', ResourceStrings.GetString(-1988575418));
        this._c200table.Add('4', ResourceStrings.GetString(-1988575407));
        this._c200table.Add('5', ResourceStrings.GetString(-1988575392));
        this._c200table.Add('6', ResourceStrings.GetString(-1988575373));
        this._c200table.Add('7', ResourceStrings.GetString(-1988575486));
        this._c200table.Add('8', ResourceStrings.GetString(-1988575475));
        this._c200table.Add('9', ResourceStrings.GetString(-1988575460));
        #endregion //Table
    }
}
