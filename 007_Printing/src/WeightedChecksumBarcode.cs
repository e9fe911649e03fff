/*
 * Encodes barcode data made of digits and uppercase letters into a sequence of pattern codes,
 * optionally followed by a computed check character. The constructor fills a lookup table from
 * each such character to a pattern string. InitializeLayout validates the data, runs the base
 * layout and then GenerateBarcodePattern, which passes each table entry's characters to
 * AddPatternCode in order. CalculateCheckCharacter derives one extra character from the data, and
 * GenerateBarcodePattern stores it with SetTag and may append it to the caption.
 */
using System;
using Neodynamic.SDK.Printing;

sealed class WeightedChecksumBarcode : BarcodeSymbology2
{
    /// <summary>
    /// Keyed by char, holding a pattern string for each of 0-9 and A-Z; both loops that read it
    /// first filter the data to digits and uppercase letters.
    /// </summary>
    private System.Collections.Hashtable patternTable;



    /// <summary>
    /// When true, GenerateBarcodePattern brackets the data codes with an 'A' code before and an 'F'
    /// code after.
    /// </summary>
    private bool checksumEnabled = true;

    public WeightedChecksumBarcode()
    {
        // The table must exist before InitializeLayout runs, because pattern generation reads it.
        this.InitializePatternTable();
    }
    private static string validCharsPattern = ResourceStrings2.GetString(1460790510);
    public bool GetChecksumEnabled()
    {
        return checksumEnabled;
    }
    public void SetChecksumEnabled(bool a)
    {
        checksumEnabled = a;
    }
    internal override void InitializeLayout()
    {
        // Null or empty data is rejected with code 10000, the same code CalculateCheckCharacter
        // throws for that case.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!IsMatchPattern(GetBarcodeData(), validCharsPattern))
        {
            throw new BarcodeException(11000);
        }
        // Validation comes first so invalid data fails before any layout work, and pattern codes
        // are generated only after the base layout has run.
        base.InitializeLayout();
        GenerateBarcodePattern();
    }
    public char CalculateCheckCharacter()
    {
        if (GetBarcodeData() != null && GetBarcodeData().Length > 0)
        {
            int n1 = 0;
            int mod1 = 0, mod2 = 0, val = 0;
            for (int i = 0; i < GetBarcodeData().Length; i++)
            {
                if (BarcodeMath.IsDigitChar(GetBarcodeData()[i]) || BarcodeMath.IsUpperAsciiLetter((GetBarcodeData()[i])))
                {
                    // The character's position in the lookup string is read as a cell in rows of
                    // six: the position divided by six is the row, and the remainder (computed
                    // below) is the column; indexes 0-4 weigh 1-5 and index 5 weighs 0.
                    n1 = ResourceStrings2.GetString(1460780172).IndexOf(GetBarcodeData()[i]) / 6;
                    if (n1 >= 5)
                        val = 0;
                    else
                        val = n1 + 1;

                    mod1 += val;

                    n1 = ResourceStrings2.GetString(1460780172).IndexOf(GetBarcodeData()[i]) - n1 * 6;
                    if (n1 >= 5)
                        val = 0;
                    else
                        val = n1 + 1;
                    mod2 += val;
                }
            }
            // Each sum is reduced mod 6 with 0 mapped to 6, so both end in 1..6; for example, a
            // row sum of 7 and a column sum of 12 give mod1 = 1 and mod2 = 6, so val = 0*6 + 5 =
            // 5.
            mod1 = mod1 % 6;
            if (mod1 == 0)
                mod1 = 6;
            mod2 = mod2 % 6;
            if (mod2 == 0)
                mod2 = 6;
            val = ((mod1 - 1) * 6) + (mod2 - 1);

            char checksum;
            // val lies in 0..35; values 0-9 map to '0'-'9', and 10-35 map to 'A'-'Z' because '7'
            // is 55, so the result is always a key in patternTable.
            if (val < 10)
                checksum = (char)(val + ('0'));
            else
                checksum = (char)(val + '7');

            return checksum;
        }
        else
        {
            throw new BarcodeException(10000);
        }
    }
    protected void GenerateBarcodePattern()
    {
        //Add Start character
        if (GetChecksumEnabled())
        {
            // Emitted only when checksumEnabled is true, and paired with the 'F' code appended
            // after the data.
            AddPatternCode('A');
        }

        int i;
        string encoded = string.Empty;
        for (i = 0; i < GetBarcodeData().Length; i++)
        {
            if (BarcodeMath.IsDigitChar(GetBarcodeData()[i]) || BarcodeMath.IsUpperAsciiLetter(GetBarcodeData()[i]))
            {
                // After the loop, encoded holds the last data character's pattern, and its length
                // bounds the check-character loop below.
                encoded = (string)patternTable[GetBarcodeData()[i]];
                for (int j = 0; j < encoded.Length; j++)
                {
                    AddPatternCode((encoded[j]));
                }
            }
        }

        //Append check character
        if (GetShowLabel())
        {
            // Any failure while computing or adding the check character surfaces as
            // BarcodeException 13000, replacing the original exception.
            try
            {
                char checksum = CalculateCheckCharacter();
                string val = (string)patternTable[checksum];
                for (i = 0; i < encoded.Length; i++)
                {
                    AddPatternCode((val[i]));
                }
                // The check character is stored as the tag so the caption step can append it.
                SetTag(checksum);
            }
            catch
            {
                throw new BarcodeException(13000);
            }
        }

        //Add Stop character
        if (GetChecksumEnabled())
        {
            AddPatternCode('F');
        }

        //Barcode generated raw text
        if (GetUseChecksum())
        {
            // The caption is set only when GetUseChecksum is true; the check character is appended
            // only if the label is shown and the barcode is enabled, otherwise the raw data is
            // used.
            if (GetShowLabel() && GetEnabled())
            {
                SetCaption(GetBarcodeData() + GetTag().ToString());
            }
            else
            {
                SetCaption(GetBarcodeData());
            }
        }
    }
    private void InitializePatternTable()
    {
        // A new table is created on each call, so the Adds below never hit duplicate keys.
        patternTable = new System.Collections.Hashtable();
        patternTable.Add('0', ResourceStrings2.GetString(1460736122));
        patternTable.Add('1', ResourceStrings2.GetString(1460736065));
        patternTable.Add('2', ResourceStrings2.GetString(1460736084));
        patternTable.Add('3', ResourceStrings2.GetString(1460736091));
        patternTable.Add('4', ResourceStrings2.GetString(1460736046));
        patternTable.Add('5', ResourceStrings2.GetString(1460736053));
        patternTable.Add('6', ResourceStrings2.GetString(1460736056));
        patternTable.Add('7', ResourceStrings2.GetString(1460736015));
        patternTable.Add('8', ResourceStrings2.GetString(1460736018));
        patternTable.Add('9', ResourceStrings2.GetString(1460736025));
        patternTable.Add('A', ResourceStrings2.GetString(1460740076));
        patternTable.Add('B', ResourceStrings2.GetString(1460740083));
        patternTable.Add('C', ResourceStrings2.GetString(1460740038));
        patternTable.Add('D', ResourceStrings2.GetString(1460740045));
        patternTable.Add('E', ResourceStrings2.GetString(1460740048));
        patternTable.Add('F', ResourceStrings2.GetString(1460740007));
        patternTable.Add('G', ResourceStrings2.GetString(1460740010));
        patternTable.Add('H', ResourceStrings2.GetString(1460740017));
        patternTable.Add('I', ResourceStrings2.GetString(1460739972));
        patternTable.Add('J', ResourceStrings2.GetString(1460739979));
        patternTable.Add('K', ResourceStrings2.GetString(1460739998));
        patternTable.Add('L', ResourceStrings2.GetString(1460739941));
        patternTable.Add('M', ResourceStrings2.GetString(1460739944));
        patternTable.Add('N', ResourceStrings2.GetString(1460739967));
        patternTable.Add('O', ResourceStrings2.GetString(1460739906));
        patternTable.Add('P', ResourceStrings2.GetString(1460739913));
        patternTable.Add('Q', ResourceStrings2.GetString(1460739932));
        patternTable.Add('R', ResourceStrings2.GetString(1460739875));
        patternTable.Add('S', ResourceStrings2.GetString(1460739894));
        patternTable.Add('T', ResourceStrings2.GetString(1460739901));
        patternTable.Add('U', ResourceStrings2.GetString(1460739840));
        patternTable.Add('V', ResourceStrings2.GetString(1460739863));
        patternTable.Add('W', ResourceStrings2.GetString(1460739866));
        patternTable.Add('X', ResourceStrings2.GetString(1460739809));
        patternTable.Add('Y', ResourceStrings2.GetString(1460739828));
        patternTable.Add('Z', ResourceStrings2.GetString(1460739835));
    }
}
