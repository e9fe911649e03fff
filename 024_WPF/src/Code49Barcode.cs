/*
 * Builds a stacked Code 49 symbol. BuildCodewordPattern turns the text into codeword values,
 * spreads them over rows of 7 values plus a row check, and fills the last row with S, T and Z
 * check values. It then converts each row to a 70-bit string and sets the rows field. Encode must
 * call it first because it divides the bit string by rows. Encode then draws horizontal separator
 * bars and one bar per '1' bit, moving the offPage vertical cursor down row by row. Validation in
 * ResetElements runs before any drawing.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

internal sealed class Code49Barcode : BarcodeSymbology
{
    /// <summary>
    /// Vertical drawing position; Encode resets it to 0 and grows it by each bar or separator
    /// height it draws.
    /// </summary>
    double offPage;
    /// <summary>
    /// Row count, set only by BuildCodewordPattern and reported through RowCount and the "Rows"
    /// property.
    /// </summary>
    int rows;
    /// <summary>
    /// Left offset of each data row, equal to 10 module widths.
    /// </summary>
    double minChar;
    double separatorHeight;

    string[] INPUT_DATA_SET;
    byte[] H1_IND_SET;
    byte[] H2_IND_SET;
    byte[] H3_IND_SET;
    string[] PATTERN;
    uint[] ENCODE_DATA_0;
    uint[] ENCODE_DATA_1;

    private static string dataPattern = StringTable.GetCachedString(-809518954);

    public int RowCount()
    {
        return rows;
    }

    public double SeparatorHeight()
    {
        return separatorHeight;
    }

    public void SeparatorHeight(double value)
    {
        separatorHeight = value;
    }

    /// <summary>
    /// Null or empty text throws 10000 and text failing IsValidText throws 11000;
    /// base.ResetElements and Encode run only after both checks pass.
    /// </summary>
    internal override void ResetElements()
    {

        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!IsValidText(GetText()))
            throw new BarcodeException(11000);

        base.ResetElements();

        Encode();
    }


    public bool IsValidText(string value)
    {
        return Regex.IsMatch(value, dataPattern);
    }

    protected void Encode()
    {
        string bitString = BuildCodewordPattern(GetText(), false);
        // Each row is "10" plus four 16-bit patterns plus "1111", so numBarElements is 70 and a
        // 3-row symbol has 210 bits.
        int numBarElements = bitString.Length / rows;

        minChar = 10 * GetModuleWidth();
        // This overwrites any separator height set earlier through the public setter with one
        // module width.
        SeparatorHeight(GetModuleWidth());
        SetXPosition(0);

        offPage = 0;
        // The top and bottom bars start at x 0 and span the left offset, the 70 modules and one
        // extra module; the bars between rows span only the 70 data modules.
        AddStyledBar(GetXPosition(), offPage, GetModuleWidth() * numBarElements + minChar + GetModuleWidth(), SeparatorHeight(), true);
        offPage += SeparatorHeight();


        for (int i = 0; i < rows; i++)
        {
            SetXPosition(minChar);
            //add data character
            for (int j = 0; j < numBarElements; j++)
            {
                // Only '1' bits draw a bar, while every bit advances X by one module, so '0' bits
                // leave gaps.
                if (bitString[i * numBarElements + j] == '1')
                    AddStyledBar(GetXPosition(), offPage, GetModuleWidth(), GetBarHeight(), true);

                SetXPosition(GetXPosition() + GetModuleWidth());
            }

            offPage += GetBarHeight();
            // Separators go only between rows; the closing bar after the loop covers the bottom
            // edge.
            if (i < rows - 1)
            {
                //add separator-guard pattern
                SetXPosition(minChar);
                AddStyledBar(GetXPosition(), offPage, GetModuleWidth() * numBarElements, SeparatorHeight(), true);
                offPage += SeparatorHeight();
            }
        }

        SetXPosition(0);

        AddStyledBar(GetXPosition(), offPage, GetModuleWidth() * numBarElements + minChar + GetModuleWidth(), SeparatorHeight(), true);
        offPage += SeparatorHeight();


        GetProperties().Add("Rows", rows);
    }

    /// <summary>
    /// Maps each ASCII character through INPUT_DATA_SET and compresses digit runs of five or more
    /// into base-48 values. It then builds rows of 8 values with row checks and a final check row,
    /// and returns the bit string. More than 81 input characters, or more than 49 values, throws
    /// 15000; a character above 127 throws 11000.
    /// </summary>
    public string BuildCodewordPattern(string input, bool escapeBrackets)
    {
        int i, j, k, weight, of, subsetlength, subsetno,iTemp;
        string encodedstring;

        uint[] val = new uint[170];
        int[,] VS = new int[8, 8];
        int[,] data_group = new int[8, 4];
        int n = input.Length;
        encodedstring = string.Empty;
        int padcount = 0;
        string cwString = string.Empty;

        if (n > 81)
            throw new BarcodeException(15000);

        // With escapeBrackets, a fixed table string is written first and also replaces every '['
        // in the input.
        if (escapeBrackets)
            cwString += StringTable.GetCachedString(-809519664);

        for (i = 0; i < n; i++)
        {
            if (input[i] > 127)
                throw new BarcodeException(11000);

            if (escapeBrackets && input[i] == '[')
                cwString += StringTable.GetCachedString(-809519664);
            else
                cwString += INPUT_DATA_SET[(int)input[i]];
        }

        i = 0;
        j = 0;
        k = cwString.Length;
        while (i < k)
        {
            if (cwString[i] >= '0' && cwString[i] <= '9')
            {
                int n_run = 0;
                while ((i + n_run < k) && cwString[i + n_run] >= '0' && cwString[i + n_run] <= '9')
                    n_run++;

                // Shorter digit runs are encoded one character at a time through the lookup string
                // like any other character.
                if (n_run >= 5)
                {
                    // The value 48 is written before a compressed digit run and again after it
                    // when more data follows.
                    val[j] = 48;
                    j++;
                    // A run is taken as rep_val groups of five digits plus int_val leftover
                    // digits; for example, 12 digits give 2 groups and 2 left over.
                    int rep_val = n_run / 5;
                    int int_val = n_run % 5;
                    for (int a = 0; a < rep_val; a++)
                    {
                        // With two digits left over, the last group of five plus those two is
                        // encoded as four digits (offset by 100000) and then three digits, so the
                        // values end on whole groups.
                        if (a == rep_val - 1 && int_val == 2)
                        {
                            iTemp = 100000;
                            iTemp += FChar(cwString[i]) * 1000;
                            iTemp += FChar(cwString[i + 1]) * 100;
                            iTemp += FChar(cwString[i + 2]) * 10;
                            iTemp += FChar(cwString[i + 3]);
                            // Five digits are split in base 48 using 2304 = 48*48; for example,
                            // 12345 gives 12345 / 2304 = 5, remainder 825, then 825 / 48 = 17,
                            // remainder 9, so the values are 5, 17 and 9.
                            val[j] = (uint)iTemp / 2304;
                            iTemp -= (int)(2304 * val[j]);
                            j++;
                            val[j] = (uint)iTemp / 48;
                            iTemp -= (int)(48 * val[j]);
                            j++;
                            val[j] = (uint)iTemp;
                            j++;
                            i = i + 4;
                            iTemp = FChar(cwString[i]) * 100;
                            iTemp += FChar(cwString[i + 1]) * 10;
                            iTemp += FChar(cwString[i + 2]);
                            val[j] = (uint)iTemp / 48;
                            iTemp -= (int)(48 * val[j]);
                            j++;
                            val[j] = (uint)iTemp;
                            j++;
                            i = i + 3;
                        }
                        else
                        {
                            iTemp = FChar(cwString[i]) * 10000;
                            iTemp += FChar(cwString[i + 1]) * 1000;
                            iTemp += FChar(cwString[i + 2]) * 100;
                            iTemp += FChar(cwString[i + 3]) * 10;
                            iTemp += FChar(cwString[i + 4]);
                            val[j] = (uint)iTemp / 2304;
                            iTemp -= (int)(2304 * val[j]);
                            j++;
                            val[j] = (uint)iTemp / 48;
                            iTemp -= (int)(48 * val[j]);
                            j++;
                            val[j] = (uint)iTemp;
                            j++;
                            i = i + 5;
                        }
                    }

                    // Leftovers of 1, 3 or 4 digits are handled here; 2 was already handled in the
                    // loop and 0 needs nothing.
                    switch (int_val)
                    {
                        case 1:
                            val[j] = (uint)StringTable.GetCachedString(-809519656).IndexOf(cwString[i]);
                            j++;
                            i++;
                            break;
                        case 3:
                            iTemp = FChar(cwString[i]) * 100;
                            iTemp += FChar(cwString[i + 1]) * 10;
                            iTemp += FChar(cwString[i + 2]);
                            val[j] = (uint)iTemp / 48;
                            iTemp -= (int)(48 * val[j]);
                            j++;
                            val[j] = (uint)iTemp;
                            j++;
                            i = i + 3;
                            break;
                        case 4:
                            iTemp = 100000;
                            iTemp += FChar(cwString[i]) * 1000;
                            iTemp += FChar(cwString[i + 1]) * 100;
                            iTemp += FChar(cwString[i + 2]) * 10;
                            iTemp += FChar(cwString[i + 3]);
                            val[j] = (uint)iTemp / 2304;
                            iTemp -= (int)(2304 * val[j]);
                            j++;
                            val[j] = (uint)iTemp / 48;
                            iTemp -= (int)(48 * val[j]);
                            j++;
                            val[j] = (uint)iTemp;
                            j++;
                            i = i + 4;
                            break;
                    }
                    if (i < k)
                    {
                        val[j] = 48;
                        j++;
                    }
                }
                else
                {
                    val[j] = (uint)StringTable.GetCachedString(-809519656).IndexOf(cwString[i]);
                    j++;
                    i++;
                }
            }
            else
            {
                val[j] = (uint)StringTable.GetCachedString(-809519656).IndexOf(cwString[i]);
                j++;
                i++;
            }
        }

        // A leading 43, 44 or 48 is turned into the mode number of (4, 5 or 2) and removed from
        // the values by shifting everything left one place.
        int dtype = (int)val[0];
        switch (dtype)
        {
            case 43: of = 4; break;
            case 44: of = 5; break;
            default:
                if (dtype == 48)
                    of = 2;
                else
                    of = 0;
                break;
        }

        if (of != 0)
        {
            j--;
            i = 0;
            while (i < j)
            {
                val[i] = val[i + 1];
                i++;
            }
        }

        // 49 values fill seven rows of 7.
        if (j > 49)
            throw new BarcodeException(15000); //too big

        subsetno = 0;
        // Fills rows of 7 values and pads the last one with 48, counting the pads. For example, 10
        // values give row 0 with values 0 to 6 and row 1 with three values and four pads.
        do
        {
            for (i = 0; i < 7; i++)
            {
                if (subsetno * 7 + i < j)
                {
                    VS[subsetno, i] = (int)val[subsetno * 7 + i];
                }
                else
                {
                    VS[subsetno, i] = 48;
                    padcount++;
                }
            }
            subsetno++;
        } while (subsetno * 7 < j);

        // The check row needs slots 2 to 6 free, or slots 0 to 6 with more than six rows, so a
        // fully padded row is added unless there are 2 to 6 rows and the last one already has at
        // least five pads. A single data row always gets the extra row, and 49 values give 8 rows,
        // the most VS holds.
        if ((subsetno <= 6 && padcount < 5) || (subsetno > 6 || subsetno == 1))
        {
            for (i = 0; i < 7; i++) VS[subsetno, i] = 48;

            subsetno++;
        }

        // Slot 6 of the last row holds the row count and the mode; for example, 3 rows in mode 2
        // give 7*1 + 2 = 9.
        VS[subsetno - 1, 6] = 7 * (subsetno - 2) + of;

        for (i = 0; i < subsetno - 1; i++)
        {
            k = 0;
            for (j = 0; j < 7; j++)
            {
                k += VS[i, j];
            }
            // Slot 7 of every row except the last is the sum of its seven values modulo 49.
            VS[i, 7] = k % 49;
        }

        subsetlength = subsetno;

        weight = 0;
        // The S, T and Z sums start from slot 6 of the last row and then add each pair of values
        // from earlier rows, read as 49*a + b. Each pair is weighted by its own entry in the H
        // tables, four entries per row.
        int checkS = VS[subsetlength - 1, 6] * 20;
        int checkT = VS[subsetlength - 1, 6] * 16;
        int checkZ = VS[subsetlength - 1, 6] * 38;
        for (i = 0; i < subsetlength - 1; i++)
        {
            for (j = 0; j < 4; j++)
            {
                int mult = (VS[i, 2 * j] * 49) + VS[i, 2 * j + 1];
                checkS += H1_IND_SET[weight] * mult;
                checkT += H2_IND_SET[weight] * mult;
                checkZ += H3_IND_SET[weight] * mult;
                weight++;
            }
        }

        // Only symbols with more than six rows get Z check values in slots 0 and 1; otherwise
        // those slots keep their data or pad values.
        if (subsetlength > 6)
        {
            VS[subsetlength - 1, 0] = (checkZ % 2401) / 49;
            VS[subsetlength - 1, 1] = (checkZ % 2401) % 49;
        }

        // The order matters: T includes slots 0 and 1 before its result goes into slots 2 and 3,
        // and S then includes slots 0 to 3 before filling slots 4 and 5.
        int t = (VS[subsetlength - 1, 0] * 49) + VS[subsetlength - 1, 1];
        checkS += H1_IND_SET[weight] * t;
        checkT += H2_IND_SET[weight] * t;
        weight++;
        VS[subsetlength - 1, 2] = (checkT % 2401) / 49;
        VS[subsetlength - 1, 3] = (checkT % 2401) % 49;

        t = (VS[subsetlength - 1, 2] * 49) + VS[subsetlength - 1, 3];
        checkS += H1_IND_SET[weight] * t;
        VS[subsetlength - 1, 4] = (checkS % 2401) / 49;
        VS[subsetlength - 1, 5] = (checkS % 2401) % 49;

        k = 0;
        for (j = 0; j < 7; j++)
        {
            k += VS[subsetlength - 1, j];
        }
        // The last row's slot 7 is computed only after all its check values are in place.
        VS[subsetlength - 1, 7] = k % 49;


        for (i = 0; i < subsetlength; i++)
            for (j = 0; j < 4; j++)
                data_group[i, j] = (VS[i, 2 * j] * 49) + VS[i, 2 * j + 1];

        rows = subsetlength;

        // Each row is wrapped in start and stop patterns; the last row always uses the first table,
        // other rows choose by PATTERN.
        for (i = 0; i < subsetlength; i++)
        {
            encodedstring += "10";
            for (j = 0; j < 4; j++)
            {
                if (i != subsetlength - 1)
                {
                    if (PATTERN[i][j] == 'E')
                        encodedstring += Convert.ToString(ENCODE_DATA_0[data_group[i, j]], 2).PadLeft(16, '0');
                    else
                        encodedstring += Convert.ToString(ENCODE_DATA_1[data_group[i, j]], 2).PadLeft(16, '0');
                }
                else
                    encodedstring += Convert.ToString(ENCODE_DATA_0[data_group[i, j]], 2).PadLeft(16, '0');
            }
            encodedstring += "1111";
        }

        return encodedstring;
    }

    /// <summary>
    /// Returns the value of a hexadecimal digit in either case, or -1 for any other character.
    /// </summary>
    private int FChar(char c)
    {
        if (c >= '0' && c <= '9')
            return c - '0';

        if (c >= 'A' && c <= 'F')
            return c - 'A' + 10;

        if (c >= 'a' && c <= 'f')
            return c - 'a' + 10;

        return -1;
    }

    public override bool IsExtended()
    {
        return true;
    }
}
