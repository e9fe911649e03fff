/*
 * Encodes a digit string as start pattern, one looked-up pattern per digit, optional check digits,
 * then stop pattern. The data must be non-empty and match a validation expression before the base
 * layout runs. Check digits are added only when the label is shown. Which scheme is used depends
 * on the checksum setting: one Mod10, two chained Mod10 digits, or Mod11 followed by Mod10. The
 * check string is kept as the tag and can be appended to the caption.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using Neodynamic.SDK.Printing;

internal sealed class MsiBarcode : BarcodeSymbology2
{
    public MsiBarcode()
    {
        // patternMap must be filled before Encode, which looks up every data and check digit in
        // it.
        InitializePatterns();
    }

    private Hashtable patternMap;
    /// <summary>
    /// This same bar pattern is passed with every digit's pattern.
    /// </summary>
    private static string digitBarPattern = ResourceStrings2.GetString(1460770865);
    private static string validationPattern = ResourceStrings2.GetString(1460779053);
    /// <summary>
    /// If the setting matches none of the three schemes Encode tests, no check digit is added and
    /// the tag becomes an empty string.
    /// </summary>
    private MsiChecksum checksum;


    public MsiChecksum GetChecksum()
    {
        return checksum;
    }

    public void SetChecksum(MsiChecksum checksum__smpar)
    {
        checksum = checksum__smpar;
    }

    internal override void InitializeLayout()
    {
        // Validation comes before base.InitializeLayout: empty data throws 10000 and a pattern
        // mismatch throws 11000.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!IsMatchPattern(GetBarcodeData(), validationPattern))
            throw new BarcodeException(11000);

        base.InitializeLayout();
        Encode();
    }

    /// <summary>
    /// Going right to left, the 1st, 3rd, 5th… digits are joined into a number that is doubled and
    /// digit-summed; the others are summed directly. Example "1234": top "24" doubled is 48, so 4+8
    /// = 12; bottom is 3+1 = 4; the total is 16 and the result is 10 - 6 = 4. A non-digit throws
    /// FormatException, and the top number must fit in a long.
    /// </summary>
    public int ComputeMod10(string s)
    {
        if (s != null && s.Length > 0)
        {

            string topDigits = String.Empty;
            int sumBot = 0;
            bool isBottomCalculation = true;

            //get top and bottom, alternating order with each loop;  start at the end
            for (int pos = s.Length - 1; pos >= 0; pos--)
            {
                if (!isBottomCalculation)
                    sumBot += int.Parse(s[pos].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture); //add bottom half

                if (isBottomCalculation)
                    topDigits = s[pos].ToString(CultureInfo.InvariantCulture) + topDigits; //prepend to the beginning of the top half

                isBottomCalculation = !isBottomCalculation;
            }
            //Multiply all the components in the “top” block by 2
            topDigits = (long.Parse(topDigits, CultureInfo.InvariantCulture) * 2).ToString(CultureInfo.InvariantCulture);

            int sumTop = 0;

            //Sum the two blocks together and Calculate the checksum being the number that will take the sum to the next highest multiple of 10
            for (int pos = topDigits.Length - 1; pos >= 0; pos--)
            {
                sumTop += int.Parse(topDigits[pos].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            int m = (sumBot + sumTop) % 10;
            if (m != 0)
                m = 10 - m;

            return m;

        }
        else//no more input
            throw new BarcodeException(10000);

    }
    /// <summary>
    /// Digits are weighted 2 to 7 from the right, repeating, and the sum modulo 11 is returned. For
    /// "1234": 4·2 + 3·3 + 2·4 + 1·5 = 30, and 30 % 11 = 8. A remainder of 10 returns -1.
    /// </summary>
    public int ComputeMod11(string s)
    {
        if (s != null && s.Length > 0)
        {
            int y = 2;
            int m = 0;
            for (int pos = s.Length - 1; pos >= 0; pos--)
            {
                m += int.Parse(s[pos].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * y;
                y++;
                if (y > 7)
                {
                    y = 2;
                }

            }
            int remainder = (m % 11);

            if (remainder == 10)
                return -1;

            return remainder;

        }
        else //no more input
            throw new BarcodeException(10000);

    }

    protected void Encode()
    {
        AddPattern(ResourceStrings2.GetString(1460789867), ResourceStrings2.GetString(1460789872)); //start
        for (int x = 0; x < GetBarcodeData().Length; x++)
        {
            AddPattern((string)patternMap[GetBarcodeData()[x]], digitBarPattern);
        }

        //if required add check
        if (GetShowLabel())
        {
            // Any failure while computing or encoding check digits is rethrown as BarcodeException
            // 13000.
            try
            {
                string checkDigit = string.Empty;
                int y = -1;

                if (GetChecksum() == MsiChecksum.Mod10)
                {
                    y = ComputeMod10(GetBarcodeData());
                    checkDigit = y.ToString();
                }
                else if (GetChecksum() == MsiChecksum.TwoMod10)
                {
                    checkDigit = ComputeMod10(GetBarcodeData()).ToString();
                    // The second Mod10 digit is computed over the data with the first check digit
                    // appended.
                    y = ComputeMod10(GetBarcodeData() + checkDigit);
                    checkDigit += y.ToString();
                }
                else if (GetChecksum() == MsiChecksum.Mod11AndMod10)
                {
                    y = ComputeMod11(GetBarcodeData());
                    // When Mod11 gives -1 no Mod11 digit is added, and Mod10 then runs over the
                    // bare data.
                    if (y > -1)
                        checkDigit = y.ToString();

                    y = ComputeMod10(GetBarcodeData() + checkDigit);
                    checkDigit += y.ToString();

                }

                //encode checkDigit
                for (int i = 0; i < checkDigit.Length; i++)
                {
                    AddPattern((string)patternMap[checkDigit[i]], digitBarPattern);
                }

                //set checksum used
                SetTag(checkDigit);

            }
            catch (System.Exception)
            {
                throw new BarcodeException(13000);
            }
        }

        //stop bar
        AddPattern(ResourceStrings2.GetString(1460789881), ResourceStrings2.GetString(1460780040));

        if (GetUseChecksum())
        {
            // The check string is shown in the caption only when the label is shown and the symbol
            // is enabled.
            if (GetShowLabel() && GetEnabled())
                SetCaption(GetBarcodeData() + GetTag().ToString());
            else
                SetCaption(GetBarcodeData());
        }
    }
    void InitializePatterns()
    {
        patternMap = new Hashtable();
        patternMap.Add('0', ResourceStrings2.GetString(1460789839));
        patternMap.Add('1', ResourceStrings2.GetString(1460789854));
        patternMap.Add('2', ResourceStrings2.GetString(1460789793));
        patternMap.Add('3', ResourceStrings2.GetString(1460789808));
        patternMap.Add('4', ResourceStrings2.GetString(1460789763));
        patternMap.Add('5', ResourceStrings2.GetString(1460789778));
        patternMap.Add('6', ResourceStrings2.GetString(1460789733));
        patternMap.Add('7', ResourceStrings2.GetString(1460789748));
        patternMap.Add('8', ResourceStrings2.GetString(1460789703));
        patternMap.Add('9', ResourceStrings2.GetString(1460789718));
    }
    #region Symbology class implementation

    #endregion

}
