// Part 001's MaxiCodeEncoder (the Australia Post customer-data and Reed-Solomon encoder its Australia
// Post encoder calls), copied; part 019 calls it but holds no copy.
using System;
using System.Text;

/// <summary>
/// Encodes data to codewords with their check words
/// </summary>
internal sealed class MaxiCodeEncoder
{
    #region Members

    /// <summary>
    /// These tables are static and shared by every call; each Encode call keeps its own codewords.
    /// </summary>
    private static int[,] GaloisField = new int[64, 64];
    private static int[] Generator = new int[5];
    private static string BinaryTable = ResourceStrings.GetString(-1988563002);
    private static string TextTable = ResourceStrings.GetString(-1988562979);
    private static string[] SymbolTable = new string[] {
            ResourceStrings.GetString(-1988563164), ResourceStrings.GetString(-1988563150), ResourceStrings.GetString(-1988563144), ResourceStrings.GetString(-1988563258),
            ResourceStrings.GetString(-1988563252), ResourceStrings.GetString(-1988563238), ResourceStrings.GetString(-1988563232), ResourceStrings.GetString(-1988563218),
            ResourceStrings.GetString(-1988563212), ResourceStrings.GetString(-1988563326), ResourceStrings.GetString(-1988563320), ResourceStrings.GetString(-1988563306),
            ResourceStrings.GetString(-1988563300), ResourceStrings.GetString(-1988563286), ResourceStrings.GetString(-1988563280), ResourceStrings.GetString(-1988563266),
            ResourceStrings.GetString(-1988563388), ResourceStrings.GetString(-1988563374), ResourceStrings.GetString(-1988563368), ResourceStrings.GetString(-1988563354),
            ResourceStrings.GetString(-1988563348), ResourceStrings.GetString(-1988563334), ResourceStrings.GetString(-1988563456), ResourceStrings.GetString(-1988563442),
            ResourceStrings.GetString(-1988563436), ResourceStrings.GetString(-1988563422), ResourceStrings.GetString(-1988563416), ResourceStrings.GetString(-1988563402),
            ResourceStrings.GetString(-1988563396), ResourceStrings.GetString(-1988563510), ResourceStrings.GetString(-1988563504), ResourceStrings.GetString(-1988563490),
            ResourceStrings.GetString(-1988563484), ResourceStrings.GetString(-1988563470), ResourceStrings.GetString(-1988563464), ResourceStrings.GetString(-1988563578),
            ResourceStrings.GetString(-1988563572), ResourceStrings.GetString(-1988563558), ResourceStrings.GetString(-1988563552), ResourceStrings.GetString(-1988563538),
            ResourceStrings.GetString(-1988563532), ResourceStrings.GetString(-1988563646), ResourceStrings.GetString(-1988563640), ResourceStrings.GetString(-1988563626),
            ResourceStrings.GetString(-1988563620), ResourceStrings.GetString(-1988563606), ResourceStrings.GetString(-1988563600), ResourceStrings.GetString(-1988563586),
            ResourceStrings.GetString(-1988563708), ResourceStrings.GetString(-1988563694), ResourceStrings.GetString(-1988563688), ResourceStrings.GetString(-1988563674),
            ResourceStrings.GetString(-1988563668), ResourceStrings.GetString(-1988563654), ResourceStrings.GetString(-1988563776), ResourceStrings.GetString(-1988563762),
            ResourceStrings.GetString(-1988563756), ResourceStrings.GetString(-1988563742), ResourceStrings.GetString(-1988563736), ResourceStrings.GetString(-1988563722),
            ResourceStrings.GetString(-1988563716), ResourceStrings.GetString(-1988563830), ResourceStrings.GetString(-1988563824), ResourceStrings.GetString(-1988563810)};
    private static bool IsCheckSumTableComputed = false;
    #endregion

    #region Static Methods

    /// <summary>
    /// Computes the check sum table.
    /// </summary>
    private static void ComputeCheckSumTable()
    {
        // The field and generator are built once per process and reused by every call after that.
        if (!IsCheckSumTableComputed)
        {
            int i, j, k;


            int pwr = 0;
            // 67 is binary 1000011, that is x^6 + x + 1, which keeps every product inside the 64
            // elements.
            int prime = 67; //Feedback mask for the 64 elements field
            int len = 64; //Field length = 64

            //Initialize the base array
            for (i = 0; i < len; i++)
            {
                GaloisField[0, i] = 0;
                // Row a holds the products of a with every element; rows 0 and 1 are the trivial
                // cases.
                GaloisField[1, i] = i;
            }
            pwr = 1;
            for (i = 0; i < len; i++)
            {
                // Each power of 2 gets its row by doubling the previous row, reduced whenever it
                // reaches 64.
                j = pwr * 2; //multiplies by the base element, in this case is 2
                if (j >= len)
                {
                    j = j ^ prime;
                }
                for (k = 0; k < len; k++)
                {
                    GaloisField[j, k] = GaloisField[pwr, k] * 2;
                    if (GaloisField[j, k] >= len)
                        GaloisField[j, k] = GaloisField[j, k] ^ prime;
                }
                pwr = j;
            }

            // The generator coefficients from the constant term up; the leading 1 gives four check
            // words.
            Generator[0] = 48;
            Generator[1] = 17;
            Generator[2] = 29;
            Generator[3] = 30;
            Generator[4] = 1;

            IsCheckSumTableComputed = true;
        }
    }


    /// <summary>
    /// Encodes the text.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    private static string EncodeText(string data)
    {
        StringBuilder sb = new StringBuilder();
        byte bt;
        int j = 0;
        for (int i = 0; i < data.Length; i++)
        {
            bt = (byte)data[i];
            // Upper case letters, lower case letters and digits each take a block of three
            // character entries in TextTable; space and '#' use the last two blocks.
            if (bt > 64 && bt < 91)
                j = (bt - 65) * 3;
            else
                if (bt > 96 && bt < 123)
                    j = (bt - 97) * 3 + 78;
                else
                    if (bt > 47 && bt < 58)
                        j = (bt - 48) * 3 + 156;
                    else if (bt == 32)
                        j = TextTable.Length - 6;
                    else if (bt == 35)
                        j = TextTable.Length - 3;
                    else j = TextTable.Length - 6;
            sb.Append(TextTable, j, 3);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Gets the text value from array.
    /// </summary>
    /// <param name="charAz">The char az.</param>
    /// <returns></returns>
    private static string GetTextValueFromArray(int[] charAz)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 4; i++)
        {
            // Exactly four values are read, one per check word, each in 0 to 63.
            sb.Append(SymbolTable[charAz[i]]);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Gets the text array.
    /// </summary>
    /// <param name="values1">The values1.</param>
    /// <param name="values2">The values2.</param>
    private static void GetTextArray(string values1, ref int[] values2)
    {
        int count = values1.Length / 3;

        for (int i = 1; i <= count; i++)
        {
            string cad = values1.Substring((i - 1) * 3, 3);

            for (int j = 0; j < 64; j++)
            {
                // A triple with no match leaves the earlier slot value in place, which may hold
                // data from a former call.
                if (SymbolTable[j] == cad)
                {
                    values2[i - 1] = j;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Encodes the text to bin.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    private static string EncodeTextToBin(string data)
    {
        StringBuilder sb = new StringBuilder();
        int idx;
        for (int i = 0; i < data.Length; ++i)
        {
            // Each input character must be a digit; any other character makes int.Parse throw, and
            // Encode reports it as error 12000.
            idx = (int.Parse(data[i].ToString())) * 2;
            sb.Append(BinaryTable,
                             idx, 2);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Asign the correct encoding code for every char in the input string
    /// </summary>
    /// <param name="input"></param>
    /// <param name="layers"></param>
    /// <returns></returns>
    public static string Encode(string input, out string layers)
    {

        try
        {
            string check1;
            string check2;
            string check3;
            string textCheck;
            int layout;

            ComputeCheckSumTable();

            // The first two characters choose the layout; inputs shorter than ten characters throw
            // here.
            string all = input.Substring(0, 2);
            check1 = all;
            string check2_8 = input.Substring(2, 8);
            check2 = check2_8;


            check3 = string.Empty;
            if (check1 == ResourceStrings.GetString(-1988563804))
            {


                layout = 59;
                try
                {
                    // Substring throws when fewer characters remain, so the catch takes whatever
                    // is left instead.
                    check3 = input.Substring(10, 5);
                }
                catch
                {
                    check3 = input.Substring(10);
                }

            }
            else if (check1 == ResourceStrings.GetString(-1988563795) || check1 == ResourceStrings.GetString(-1988563782))
            {

                layout = 62;
                try
                {
                    check3 = input.Substring(10, 10);
                }
                catch
                {
                    check3 = input.Substring(10);
                }
            }
            else
            {

                // With any other prefix there is no third part and row3 stays empty.
                layout = 11;
            }

            string d2;
            string d1;
            string row3;
            int length;
            string allCheck;
            int[] pwrArray;

            d1 = EncodeTextToBin(check1);
            d2 = EncodeTextToBin(check2);
            row3 = string.Empty;
            if (check3 != null && check3.Length > 0)

                row3 = EncodeText(check3);

            length = row3.Length;
            if (layout == 59)
            {
                // Row three is padded to 16 characters for layout 59 and to 30 for layout 62.
                while (length < 16)
                {
                    length++;
                    row3 = row3 + ResourceStrings.GetString(-1988563901);
                }
            }
            else if (layout == 62)
            {
                while (length < 30)
                {
                    length++;
                    row3 = row3 + ResourceStrings.GetString(-1988563901);
                }
            }
            allCheck = d1 + d2 + row3;

            // The string is padded to a multiple of three, as each codeword is read from three
            // characters.
            while (allCheck.Length % 3 != 0)
            {
                allCheck = allCheck + ResourceStrings.GetString(-1988563901);

            }

            //. to get the right number of symbols
            int codewordCount = allCheck.Length / 3;
            int[] codewords = new int[100];
            //Convert to words string of 3 long, and save to tab

            GetTextArray(allCheck, ref codewords);

            //Get of CheckWords
            pwrArray = new int[4];
            // Four check words are computed over the data codewords in the 64 element field.
            gilberModule_RSE(codewordCount, ref codewords, ref pwrArray);

            layers = (pwrArray[0]).ToString() + ResourceStrings.GetString(-1988563893) + (pwrArray[1]).ToString() + ResourceStrings.GetString(-1988563893) +
                     (pwrArray[2]).ToString() + ResourceStrings.GetString(-1988563893) + (pwrArray[3]).ToString();
            //Compares with the tab with codes
            textCheck = GetTextValueFromArray(pwrArray);

            return ResourceStrings.GetString(-1988563885) + allCheck + textCheck + ResourceStrings.GetString(-1988563885);
        }
        catch (Exception err)
        {
            throw new BarcodeException(12000,
                BarcodeException.Errors[12000] + ResourceStrings.GetString(-1988563893) + err.Message);
        }
    }

    #endregion
    /// <summary>
    /// Gives the check words for the serie of Galois Field introduces.
    /// </summary>
    /// <param name="dataWords"></param>
    /// <param name="dataArray"></param>
    /// <param name="pwrArray"></param>
    private static void gilberModule_RSE(int dataWords, ref int[] dataArray, ref int[] pwrArray)
    {

        int pwrWords, i, j, i2;
        int[] rmd = new int[31]; //Work field. Here effectuates all calculations and give as result the codewords

        // The work array holds 31 entries, so more than 27 data words would overflow it.
        pwrWords = dataWords + 4; //To calculate the checkwords

        //Here it blank out all fields indicate for the checkwords

        rmd[0] = 0;
        rmd[1] = 0;
        rmd[2] = 0;
        rmd[3] = 0;

        //Puts the data introduced in reverse order
        for (i = 4; i <= pwrWords - 1; i++)
        {
            // Data goes in reverse, highest degree first, above the four check word slots.
            rmd[i] = dataArray[pwrWords - 1 - i];
        }

        for (i = dataWords - 1; i >= 0; i--)
        {
            for (i2 = 0; i2 <= 4; i2++)
            {
                // Each step folds out the top term, using the generator times that term, from the
                // multiply table.
                rmd[i + i2] = rmd[i + i2] ^ GaloisField[Generator[i2], rmd[i + 4]];
            }
        }

        //Puts in the out codeword the results attained
        for (j = 0; j <= 3; j++)
        {
            // The check words come out in reverse order, highest degree first.
            pwrArray[j] = rmd[3 - j];
        }
    }

}//EOC
