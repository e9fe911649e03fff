/*
 * Turns a content string into a stacked barcode symbol. The content is expanded and bit-encoded,
 * packed into base-928 codewords, fitted to the smallest matching size row, extended with
 * error-correction codewords and drawn row by row as patterns. LayoutRows calls BuildCodewords
 * itself and then relies on the sizeIndex, Columns, Rows and Codewords it leaves behind. A static
 * table of powers of two in base 928, built once, drives the conversion from bits to codewords.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Two-dimensional composite component (the larger form stacked above GS1 DataBar, EAN/UPC and
/// GS1-128 symbols); ported from the printing library's twin. Bits from DataEncoder become base-928 codewords, a size
/// row is chosen by column count and capacity, error correction is appended and the rows are drawn.
/// </summary>
internal sealed class Pdf417Encoder : MicroPdf417Symbol
{
    /// <summary>
    /// Five coefficient sets of 4 to 8 entries. The set at index k has k+4 entries, and column 5 of
    /// SymbolSizes picks the set whose length equals column 3.
    /// </summary>
    private int[][] ErrorCorrectionCoefficients = new int[5][]
    {
        new int[4] { 522, 568, 723, 809 },
        new int[5] { 427, 919, 460, 155, 566 },
        new int[6] { 861, 285, 19, 803, 17, 766 },
        new int[7] { 76, 925, 537, 597, 784, 691, 437 },
        new int[8] { 237, 308, 436, 284, 646, 653, 428, 379 }
    };

    /// <summary>
    /// Each row: columns, rows, total codewords, error-correction set index, data capacity and one
    /// more value passed to ComputeErrorCorrection. Rows run in ascending capacity within each column count, so the
    /// first fit is the smallest.
    /// </summary>
    private int[][] SymbolSizes = new int[17][]
    {
        new int[6] { 2, 5, 10, 4, 6, 0 },
        new int[6] { 2, 6, 12, 4, 8, 0 },
        new int[6] { 2, 7, 14, 5, 9, 1 },
        new int[6] { 2, 8, 16, 5, 11, 1 },
        new int[6] { 2, 9, 18, 6, 12, 2 },
        new int[6] { 2, 10, 20, 6, 14, 2 },
        new int[6] { 2, 12, 24, 7, 17, 3 },
        new int[6] { 3, 4, 12, 4, 8, 0 },
        new int[6] { 3, 5, 15, 5, 10, 1 },
        new int[6] { 3, 6, 18, 6, 12, 2 },
        new int[6] { 3, 7, 21, 7, 14, 3 },
        new int[6] { 3, 8, 24, 7, 17, 3 },
        new int[6] { 4, 3, 12, 4, 8, 0 },
        new int[6] { 4, 4, 16, 5, 11, 1 },
        new int[6] { 4, 5, 20, 6, 14, 2 },
        new int[6] { 4, 6, 24, 7, 17, 3 },
        new int[6] { 4, 7, 28, 8, 20, 4 }
    };

    /// <summary>
    /// Four rows of 17 starts, one per SymbolSizes row. They give the starting indices for the left
    /// indicator, the center pattern and the right indicator, plus a cluster start stored as 0, 3
    /// or 6 that LayoutRows divides by 3.
    /// </summary>
    private int[][] RowAddressStarts = new int[4][]
    {
        new int[17]
        {
            39, 1, 32, 8, 14, 43, 20, 11, 1, 5,
            15, 21, 40, 43, 46, 34, 29
        },
        new int[17]
        {
            0, 0, 0, 0, 0, 0, 0, 43, 33, 37,
            47, 1, 20, 23, 2, 14, 9
        },
        new int[17]
        {
            19, 33, 12, 40, 4, 23, 52, 23, 13, 17,
            27, 33, 52, 3, 6, 46, 41
        },
        new int[17] { 6, 0, 3, 3, 3, 0, 3, 3, 0, 3, 6, 6, 0, 0, 0, 0, 3 }
    };

    /// <summary>
    /// When a size is picked, this is compared with the column count in SymbolSizes; it is also
    /// passed to DataEncoder.Encode.
    /// </summary>
    internal short ErrorLevel = 2;

    /// <summary>
    /// Index of the chosen SymbolSizes row. BuildCodewords sets it and LayoutRows reads it; it
    /// stays -1 until a build succeeds.
    /// </summary>
    private int sizeIndex = -1;

    /// <summary>
    /// Row j holds 2^j as seven base-928 digits, most significant first, for j from 0 to 68.
    /// </summary>
    private static int[][] Base928Powers;

    static Pdf417Encoder()
    {
        Base928Powers = new int[69][];
        for (int i = 0; i < Base928Powers.Length; i++)
        {
            Base928Powers[i] = new int[7];
        }

        int num2;
        // Starts at 1 (2^0) in the lowest digit.
        int[] array = new int[7] { 0, 0, 0, 0, 0, 0, 1 };
        for (int i = 0; i < 7; i++)
        {
            Base928Powers[0][i] = array[i];
        }

        for (int j = 1; j < 69; j++)
        {
            int num = 0;
            // Doubles each digit from the least significant up, carrying the quotient by 928 into
            // the next digit. The top digit takes the last carry unreduced, since 2^68 is below
            // 928^7.
            for (num2 = 6; num2 >= 1; num2--)
            {
                num = 2 * array[num2] + num / 928;
                Base928Powers[j][num2] = (array[num2] = num % 928);
            }

            Base928Powers[j][0] = (array[0] = 2 * array[0] + num / 928);
        }
    }

    /// <summary>
    /// Converts the first bitCount bits, most significant first, in chunks of up to 69 bits. Each
    /// chunk of n bits becomes n/10+1 digits in its own seven-slot block. For 197 bits, chunks of
    /// 69, 69 and 59 bits give 7, 7 and 6 digits in slots 0–6, 7–13 and 14–19.
    /// </summary>
    private static int[] ToBase928(int[] words, int bitCount)
    {
        int num = 0;
        int[] array = new int[20];
        int num3 = 0;
        while (num < bitCount)
        {
            int num4 = ((bitCount - num < 69) ? (bitCount - num) : 69);
            int num5 = num4 / 10 + 1;
            for (int i = 0; i < num4; i++)
            {
                // Bit i counts from the chunk's least significant end, so a set bit adds the low
                // num5 digits of 2^i.
                if (GetBit(words, num + num4 - i - 1) == 1)
                {
                    for (int j = 0; j < num5; j++)
                    {
                        array[num3 + j] += Base928Powers[i][j + 7 - num5];
                    }
                }
            }

            // Carries are normalized only after all sums are in; each slot receives at most 69
            // additions of values below 928.
            for (int k = num5 - 1; k > 0; k--)
            {
                array[num3 + k - 1] += array[num3 + k] / 928;
                array[num3 + k] %= 928;
            }

            num += 69;
            num3 += 7;
        }

        return (array);
    }

    /// <summary>
    /// Bits are numbered from the high bit of words[0], 16 per word.
    /// </summary>
    private static int GetBit(int[] words, int index)
    {
        if ((words[index / 16] & (32768 >> index % 16)) != 0)
        {
            return (1);
        }

        return ((0));
    }

    private static int[] BitsToCodewords(string bits)
    {
        int num;
        int num2 = bits.Length;
        int num3;
        int[] array;
        int[] array2;
        // Padding to 208 bits lets exactly thirteen 16-bit words be parsed. Bits past the real
        // length are ignored by ToBase928.
        string text = bits.PadRight(208, '0');
        array = new int[13];
        for (num3 = 0; num3 < 13; num3++)
        {
            array[num3] = Convert.ToInt32(text.Substring(num3 * 16, 16), 2);
        }

        int[] array3 = ToBase928(array, num2);
        // The codeword count follows the per-chunk rule of ToBase928; for example, 108 bits split
        // into 69 + 39, giving 7 + 4 = 11. Any other length keeps 0 and returns an empty array.
        num = 0;
        if (num2 == 59)
        {
            num = 6;
        }
        else if (num2 == 78)
        {
            num = 8;
        }
        else if (num2 == 88)
        {
            num = 9;
        }
        else if (num2 == 98)
        {
            num = 10;
        }
        else if (num2 == 108)
        {
            num = 11;
        }
        else if (num2 == 118)
        {
            num = 12;
        }
        else if (num2 == 138)
        {
            num = 14;
        }
        else if (num2 == 167)
        {
            num = 17;
        }
        else if (num2 == 197)
        {
            num = 20;
        }

        array2 = new int[num];
        Array.Copy(array3, array2, num);
        return (array2);
    }

    protected override bool BuildCodewords()
    {
        // Null or empty content builds nothing and returns false.
        if (GetContent() != null && GetContent().Length > 0)
        {
            Codewords = new ArrayList();
            string text = DataEncoder.Encode(Gs1128Barcode.ExpandAiString(GetContent()), 1, ErrorLevel).Bits;
            (Codewords).AddRange(BitsToCodewords(text));
            int count = Codewords.Count;
            int num = -1;
            // The first fit is the smallest. With ErrorLevel 2 and 11 codewords, capacities 6, 8
            // and 9 fail, so row 3 (2 columns, 8 rows) is chosen.
            for (int i = 0; i < 17; i++)
            {
                if (SymbolSizes[i][0] == ErrorLevel && SymbolSizes[i][4] >= count)
                {
                    num = i;
                    break;
                }
            }

            // No row with that column count can hold the data.
            if (num == -1)
            {
                throw new Exception();
            }

            Columns = SymbolSizes[num][0];
            Rows = SymbolSizes[num][1];
            GetProperties().Add(ResourceStrings.GetString(-1988564061), Columns);
            GetProperties().Add(ResourceStrings.GetString(-1988564041), Rows);
            // Column 3 equals total minus capacity (e.g. 16 − 11 = 5), which is the number of
            // error-correction codewords.
            int ecLevel = SymbolSizes[num][3];
            int[] array = (int[])Codewords.ToArray(typeof(int));
            (Codewords).AddRange(ComputeErrorCorrection(array, ErrorCorrectionCoefficients, ecLevel, SymbolSizes[num][5]));
            sizeIndex = num;
            return true;
        }

        return (false);
    }

    protected override void LayoutRows()
    {
        RowOffset = 0.0;
        // The bar height is set before the build, so it applies even when nothing is drawn.
        SetBarHeight(GetModuleWidth() * GetWideRatio());
        if (!BuildCodewords())
        {
            return;
        }

        int num3;
        int num5 = RowAddressStarts[0][sizeIndex];
        int num6 = RowAddressStarts[1][sizeIndex];
        int num7 = RowAddressStarts[2][sizeIndex];
        // The cluster index cycles through 0–2, advancing one step per row.
        int num8 = RowAddressStarts[3][sizeIndex] / 3;
        int num9 = 0;
        int num11;
        int num10 = 0;
        // Each row is drawn left to right: left indicator (omitted for three columns), then data
        // codewords, with a center pattern after the first of three or the second of four. The
        // right indicator and the closing pattern end the row.
        for (num11 = 1; num11 <= Rows; num11++)
        {
            SetCursorX(0.0);
            num10 = RowIndicators[num5];
            if (Columns != 3)
            {
                AddPattern(num10.ToString(), ResourceStrings.GetString(-1988564156), GetBarHeight(), RowOffset);
            }

            for (num3 = 0; num3 < Columns; num3++)
            {
                // num9 walks Codewords across the rows in order, so the data codewords fill the
                // grid first, followed by the error-correction codewords.
                AddPattern(ClusterTables[num8][(int)Codewords[num9]].ToString(), ResourceStrings.GetString(-1988564143), GetBarHeight(), RowOffset);
                num9++;
                if ((Columns == 3 && num3 == 0) || (Columns == 4 && num3 == 1))
                {
                    AddPattern(CenterValues[num6].ToString(), ResourceStrings.GetString(-1988564156), GetBarHeight(), RowOffset);
                }
            }

            num10 = RowIndicators[num7];
            AddPattern(num10.ToString(), ResourceStrings.GetString(-1988564156), GetBarHeight(), RowOffset);
            AddPattern(ResourceStrings.GetString(-1988564128), ResourceStrings.GetString(-1988564120), GetBarHeight(), RowOffset);
            RowOffset += GetBarHeight();
            num5++;
            num6++;
            num7++;
            num8++;
            // Indicator and center indices run from 1 to 52 and restart at 1 after 52; for
            // example, a right start of 52 gives 52 and then 1.
            if (num5 == 53)
            {
                num5 = 1;
            }

            if (num6 == 53)
            {
                num6 = 1;
            }

            if (num7 == 53)
            {
                num7 = 1;
            }

            if (num8 == 3)
            {
                num8 = 0;
            }
        }
    }
}
