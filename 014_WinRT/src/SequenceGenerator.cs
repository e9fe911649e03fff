/*
 * Turns the content into a bit string, converts it to base-928 data codewords, picks the smallest
 * RSS_W size whose column count equals CurrentStage and whose capacity fits, appends
 * error-correction codewords, then draws the symbol row by row. EncodeCodewords must succeed
 * before BuildLayout draws anything, because it fills Codewords and records the chosen size in
 * _rssVerIndex, which indexes the E table. The static power-of-two table is shared by all
 * instances and read only by ToBase928.
 */
using System;
using System.Collections.Generic;

internal sealed class SequenceGenerator : MicroPdf417Base
{
    /// <summary>
    /// Row k holds 2^k as seven base-928 digits, most significant first; 69 rows cover every bit
    /// position of a 69-bit chunk.
    /// </summary>
    private static int[][] MODULES_IN_EVEN_WIDTH_SUBSETS;
    static SequenceGenerator()
    {
        MODULES_IN_EVEN_WIDTH_SUBSETS = new int[69][];
        for (int i = 0; i < 69; i++)
        {
            MODULES_IN_EVEN_WIDTH_SUBSETS[i] = new int[7];
        }

        int[] odd = new int[7];
        odd[6] = 1;
        int j;
        for (int i = 0; i < 7; i++)
            MODULES_IN_EVEN_WIDTH_SUBSETS[0][i] = odd[i];

        // Each row doubles the previous one digit by digit from the least significant end,
        // carrying jsum / 928 leftward; e.g. row 10 ends in 1, 96 because 1024 = 928 + 96.
        for (int i = 1; i < 69; i++)
        {
            int jsum = 0;
            for (j = 6; j >= 1; j--)
            {
                jsum = 2 * odd[j] + jsum / 928;
                MODULES_IN_EVEN_WIDTH_SUBSETS[i][j] = odd[j] = jsum % 928;
            }

            jsum = 2 * odd[0] + jsum / 928;
            MODULES_IN_EVEN_WIDTH_SUBSETS[i][0] = odd[0] = jsum;
        }
    }

    /// <summary>
    /// Column count of the symbol: it selects RSS_W rows and is also passed to the bit encoder.
    /// RSS_W only holds 2, 3 and 4.
    /// </summary>
    internal short CurrentStage = 2;

    private int _rssVerIndex = -1;

    /// <summary>
    /// Weight rows of lengths 4 to 8; RSS_W column 5 picks the row whose length equals the
    /// error-correction count in column 3.
    /// </summary>
    int[][] weight = new int[][] {
        new int[] { 522, 568, 723, 809 },
        new int[] { 427, 919, 460, 155, 566 },
        new int[] { 861, 285, 19, 803, 17, 766 },
        new int[] { 76, 925, 537, 597, 784, 691, 437 },
        new int[] { 237, 308, 436, 284, 646, 653, 428, 379 }
    };

    /// <summary>
    /// Per size: column count, row count, total codewords, error-correction count, data capacity,
    /// weight row index. Columns 3 and 4 add up to column 2, e.g. 4 + 6 = 10 for 2 × 5.
    /// </summary>
    int[][] RSS_W = new int[][] {
        new int[] {2, 5, 10, 4, 6, 0 },                
        new int[] { 2, 6, 12, 4, 8, 0 },                
        new int[] { 2, 7, 14, 5, 9, 1 },
        new int[] { 2, 8, 16, 5, 11, 1 },
        new int[] { 2, 9, 18, 6, 12, 2 },
        new int[] { 2, 10, 20, 6, 14, 2 },
        new int[] { 2, 12, 24, 7, 17, 3 },
        new int[] { 3, 4, 12, 4, 8, 0 },
        new int[] { 3, 5, 15, 5, 10, 1 },
        new int[] { 3, 6, 18, 6, 12, 2 },
        new int[] { 3, 7, 21, 7, 14, 3 },
        new int[] { 3, 8, 24, 7, 17, 3 },
        new int[] { 4, 3, 12, 4, 8, 0 },
        new int[] { 4, 4, 16, 5, 11, 1 },
        new int[] { 4, 5, 20, 6, 14, 2 },
        new int[] { 4, 6, 24, 7, 17, 3 },
        new int[] { 4, 7, 28, 8, 20, 4 }
    };

    /// <summary>
    /// Starting values per size, indexed by _rssVerIndex: left row-start index, row-indicator
    /// index, right row-start index, and three times the first codeword cluster. Row-indicator
    /// entries are zero for the two-column sizes, which never draw that pattern.
    /// </summary>
    int[][] E = new int[][] {
        new int[] { 39, 1, 32, 8, 14, 43, 20, 11, 1, 5, 15, 21, 40, 43, 46, 34, 29 },
        new int[] { 0, 0, 0, 0, 0, 0, 0, 43, 33, 37, 47, 1, 20, 23, 2, 14, 9 },
        new int[] { 19, 33, 12, 40, 4, 23, 52, 23, 13, 17, 27, 33, 52, 3, 6, 46, 41 },
        new int[] { 6, 0, 3, 3, 3, 0, 3, 3, 0, 3, 6, 6, 0, 0, 0, 0, 3 }
    };

    /// <summary>
    /// Works in 69-bit chunks, each giving chunk / 10 + 1 digits at a stride of 7. A 197-bit input
    /// splits into 69, 69 and 59 bits, giving 7 + 7 + 6 = 20 digits, which fill the whole result.
    /// </summary>
    private static int[] ToBase928(int[] bitWords, int bitCount)
    {
        int[] result = new int[20];
        int bitPos = 0;
        int outPos = 0;
        while (bitPos < bitCount)
        {
            int chunk = bitCount - bitPos < 69 ? bitCount - bitPos : 69;
            int digits = chunk / 10 + 1;
            for (int k = 0; k < chunk; k++)
            {
                // k counts from the least significant end of the chunk, so each set bit adds the
                // low digits of 2^k.
                if (GetBit(bitWords, bitPos + chunk - k - 1) == 1)
                {
                    for (int m = 0; m < digits; m++)
                    {
                        result[outPos + m] += MODULES_IN_EVEN_WIDTH_SUBSETS[k][m + 7 - digits];
                    }
                }
            }

            // Carries move from the last digit toward the first. The first digit needs none,
            // because for every chunk length the value fits in that many base-928 digits.
            for (int k = digits - 1; k > 0; k--)
            {
                result[outPos + k - 1] += result[outPos + k] / 928;
                result[outPos + k] %= 928;
            }

            bitPos += 69;
            outPos += 7;
        }

        return result;
    }

    /// <summary>
    /// Bits are read most significant first in 16-bit words: index 0 is bit 15 of words[0], and
    /// index 17 is bit 14 of words[1].
    /// </summary>
    private static int GetBit(int[] words, int index)
    {
        if ((words[index / 16] & (32768 >> (index % 16))) != 0)
            return 1;
        return 0;
    }

    private static int[] Generate_RSS14_DataChars(string bits)
    {
        int bitCount = bits.Length;
        // 208 bits fill exactly 13 sixteen-bit words. Convert.ToInt32 with base 2 throws a
        // FormatException on any character other than 0 or 1.
        string padded = bits.PadRight(208, '0');
        int[] words = new int[13];
        for (int k = 0; k < 13; k++)
        {
            words[k] = Convert.ToInt32(padded.Substring(k * 16, 16), 2);
        }

        int[] values = ToBase928(words, bitCount);

        int length;
        // Each count equals the digits ToBase928 produces, e.g. 78 = 69 + 9 bits gives 7 + 1 = 8.
        // Unlisted lengths give an empty array.
        switch (bitCount)
        {
            case 59: length = 6; break;
            case 78: length = 8; break;
            case 88: length = 9; break;
            case 98: length = 10; break;
            case 108: length = 11; break;
            case 118: length = 12; break;
            case 138: length = 14; break;
            case 167: length = 17; break;
            case 197: length = 20; break;
            default: length = 0; break;
        }

        int[] result = new int[length];
        Array.Copy(values, result, length);
        return result;
    }

    protected override bool EncodeCodewords()
    {
        if (Content() != null && Content().Length > 0)
        {
            Codewords = new List<int>();

            //Generating data-carriers from data string
            string tmpstrBit = BarcodeEncoder.Encode(Code128Barcode.Caption(Content()), 1, CurrentStage).Data;
            Codewords.AddRange(Generate_RSS14_DataChars(tmpstrBit));

            int count = Codewords.Count;

            //Finding the appropriate symbol variation
            int pos = -1;
            // Rows are grouped by column count in order of rising capacity, so the first match is
            // the smallest fitting size. For example, 10 data codewords at stage 2 select row 3 (2
            // × 8, capacity 11).
            for (int i = 0; i < 17; i++)
            {
                if (RSS_W[i][0] == CurrentStage && RSS_W[i][4] >= count)
                {
                    pos = i;
                    break;
                }
            }

            if (pos == -1)
            {
                // Reached when no size with this column count holds the data, e.g. 20 data
                // codewords with two columns.
                throw new Exception();
            }
            else
            {
                ColumnCount = RSS_W[pos][0];
                RowCount = RSS_W[pos][1];

                int vn = RSS_W[pos][3];
                int[] tmpTotals = Codewords.ToArray();
                // Error correction is computed over the data codewords alone and appended after
                // them.
                Codewords.AddRange(ComputeErrorCorrection(tmpTotals, weight, vn, RSS_W[pos][5]));

                _rssVerIndex = pos;
                return true;
            }
        }

        return false;
    }

    protected override void BuildLayout()
    {
        CurrentPosition = 0;
        Height(NarrowWidth() * WideRatio());

        if (!EncodeCodewords())
            return;

        int E1, E2, E3, E4, yy;

        int rssIndex = _rssVerIndex;

        E1 = E[0][rssIndex];
        E2 = E[1][rssIndex];
        E3 = E[2][rssIndex];
        // E values 0, 3 and 6 become clusters 0, 1 and 2 of CodewordTable.
        E4 = E[3][rssIndex] / 3;

        int count = 0;

        // count walks Codewords row by row, ColumnCount entries per row.
        for (int rowCount = 1; rowCount <= RowCount; rowCount++)
        {
            Cursor(0d);
            yy = RowStartCodewords[E1];
            if (ColumnCount != 3)
            {
                AppendPattern(yy.ToString(), ResourceStrings.GetString(1721519729), Height(), CurrentPosition);
            }

            for (int e = 0; e < ColumnCount; e++)
            {
                AppendPattern(FrameTables.CodewordTable[E4][Codewords[count]].ToString(), ResourceStrings.GetString(1721519724), Height(), CurrentPosition);
                count++;
                // The row indicator follows the first column in three-column symbols and the
                // second column in four-column ones.
                if ((ColumnCount == 3 && e == 0) || (ColumnCount == 4 && e == 1))
                {
                    AppendPattern(RowIndicatorCodewords[E2].ToString(), ResourceStrings.GetString(1721519729), Height(), CurrentPosition);
                }
            }

            yy = RowStartCodewords[E3];
            AppendPattern(yy.ToString(), ResourceStrings.GetString(1721519729), Height(), CurrentPosition);

            AppendPattern(ResourceStrings.GetString(1721519645), ResourceStrings.GetString(1721519637), Height(), CurrentPosition);
            CurrentPosition += Height();
            E1++;
            E2++;
            E3++;
            E4++;
            // Row indices cycle through 1 to 52 and the cluster through 0 to 2, so 52 is followed
            // by 1 on the next row.
            if (E1 == 53)
                E1 = 1;
            if (E2 == 53)
                E2 = 1;
            if (E3 == 53)
                E3 = 1;
            if (E4 == 3)
                E4 = 0;
        }
    }
}
