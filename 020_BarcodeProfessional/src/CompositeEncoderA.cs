/// <summary>
/// Packs the value text into base-928 codewords and draws them as stacked rows. BuildCodewords
/// expands the text, has DataEncoder produce a bit string, and converts it with EncodeBitString. It
/// then picks the first symbolTable row for ColumnCount with enough capacity and appends error
/// correction codewords. RenderRows calls BuildCodewords itself, then draws each row as a left
/// indicator, codewords from the row's cluster, an optional center indicator, a right indicator and
/// a closing pattern. symbolIndex, Columns and Rows carry the chosen size from BuildCodewords into
/// RenderRows.
/// </summary>
internal sealed class CompositeEncoderA : MicroPdf417Encoder2
{
    private int[][] eccTables;

    /// <summary>
    /// Each row is read as follows: [0] columns, [1] rows, [3] error correction count, [4] data
    /// capacity, and [5] a value passed on to ComputeErrorCorrection.
    /// </summary>
    private int[][] symbolTable;

    /// <summary>
    /// Four rows are read per symbol index: the starting left, center and right indicator pattern
    /// indices, and a value whose third gives the starting cluster.
    /// </summary>
    private int[][] rowIndicatorTable;

    /// <summary>
    /// powerTable[n] holds 2^n as seven base-928 digits, most significant first, for n from 0 to
    /// 68.
    /// </summary>
    private static int[][] powerTable;

    /// <summary>
    /// Required column count; only symbolTable rows with exactly this many columns are candidates.
    /// </summary>
    internal short ColumnCount;

    /// <summary>
    /// The symbolTable row chosen by the last BuildCodewords call; RenderRows reads it to find the
    /// indicator starting points.
    /// </summary>
    private int symbolIndex;

    static CompositeEncoderA()
    {
        powerTable = new int[69][];
        int i = 0;
        for (; i<powerTable.Length; i ++)
        {
            powerTable[i] = new int[7];
        }

        int row, carry;
        int[] value = new int[7];
        value[6] = 1;
        i = 0;
        for (; i<7; i ++)
        {
            powerTable[0][i] = value[i];
        }

        for (row = 1; row<69; row ++)
        {
            carry = 0;
            i = 6;
            for (; i >= 1; i --)
            {
                // Doubles the previous power digit by digit from the least significant end,
                // carrying carry / 928 into the next digit. 2^68 is below 928^7, so digit 0 never
                // needs reducing.
                carry = 2 * value[i] + carry / 928;
                powerTable[row][i] = value[i] = carry % 928;
            }

            powerTable[row][0] = value[0] = 2 * value[0] + carry / 928;
        }
    }

    /// <summary>
    /// Each chunk of up to 69 bits becomes chunk / 10 + 1 base-928 digits, stored from offset in
    /// steps of 7. For 197 bits, chunks of 69, 69 and 59 give 7 + 7 + 6 = 20 digits, which fills
    /// the 20-entry result.
    /// </summary>
    private static int[] ConvertBitsToBase928(int[] words, int bitCount)
    {
        int bitIndex = 0;
        int[] result = new int[20];
        int digit;
        int offset = 0;
        while (bitIndex < bitCount)
        {
            int k;
            int chunk = bitCount - bitIndex<69 ? bitCount - bitIndex : 69;
            int digits = chunk / 10 + 1;
            digit = 0;
            for (; digit < chunk; digit ++)
            {
                // The last bit of the chunk has weight 2^0. Each set bit adds the lowest digits of
                // its power, aligned right, and the digit sums stay unreduced until the carry pass
                // below.
                if (GetBit(words, bitIndex + chunk - digit - 1) == 1)
                {
                    for (k = 0; k<digits; k ++)
                    {
                        result[offset + k] += powerTable[digit][k + 7 - digits];
                    }
                }
            }

            // Carries from the least significant digit upward, so every digit ends in the range 0
            // to 927.
            digit = digits - 1;
            for (; digit >0; digit --)
            {
                result[offset + digit - 1] += result[offset + digit] / 928;
                result[offset + digit] %= 928;
            }

            bitIndex += 69;
            offset += 7;
        }

        return result;
    }

    private static int GetBit(int[] words, int index)
    {
        // Bit 0 is the most significant bit of words[0]. Because % binds before >>, the mask is
        // 32768 shifted right by index % 16.
        if ((words[index / 16] & 32768 >> index % 16) == 0)
        {
            return 0;
        }

        return 1;
    }

    private static int[] EncodeBitString(string bits)
    {
        int count;
        int bitCount = bits.Length;
        int i;
        int[] words, codewords;
        // Pads to 208 bits so that all 13 16-bit words can be read; only the first bitCount bits
        // are converted.
        string padded = bits.PadRight(208, '0');
        words = new int[13];
        for (i = 0; i <13; i ++)
        {
            words[i] = System.Convert.ToInt32(padded.Substring(i * 16, 16), 2);
        }

        int[] converted = ConvertBitsToBase928(words, bitCount);
        count = 0;
        // Codeword counts match the digit totals from ConvertBitsToBase928; for example, 78 bits
        // gives chunks of 69 and 9, so 7 + 1 = 8. Any other length leaves count at 0 and returns
        // an empty array.
        if (bitCount == 59)
        {
            count = 6;
        }
        else
        {
            if (bitCount == 78)
            {
                count = 8;
            }
            else
            {
                if (bitCount == 88)
                {
                    count = 9;
                }
                else
                {
                    if (bitCount == 98)
                    {
                        count = 10;
                    }
                    else
                    {
                        if (bitCount == 108)
                        {
                            count = 11;
                        }
                        else
                        {
                            if (bitCount == 118)
                            {
                                count = 12;
                            }
                            else
                            {
                                if (bitCount == 138)
                                {
                                    count = 14;
                                }
                                else
                                {
                                    if (bitCount == 167)
                                    {
                                        count = 17;
                                    }
                                    else
                                    {
                                        if (bitCount == 197)
                                        {
                                            count = 20;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        codewords = new int[count];
        System.Array.Copy(converted, codewords, count);
        return codewords;
    }

    protected override bool BuildCodewords()
    {
        if (GetValueText() != null && GetValueText().Length>0)
        {
            Codewords = new System.Collections.ArrayList();
            int selected, i;
            // The bits come from the AI-expanded text encoded with ColumnCount, and their length
            // must be one that EncodeBitString recognizes.
            string bits = DataEncoder.Encode(Code128Barcode2.ExpandAiData(GetValueText()), 1, ColumnCount).Bits;
            Codewords.AddRange(EncodeBitString(bits));
            int dataCount = Codewords.Count;
            selected = -1;
            // Takes the first of the 17 rows that matches ColumnCount and holds at least dataCount
            // codewords, so table order decides between sizes. With no match, a plain Exception is
            // thrown.
            for (i = 0; i <17; i ++)
            {
                if (symbolTable[i][0] == ColumnCount && symbolTable[i][4] >= dataCount)
                {
                    selected = i;
                    break;
                }
            }

            if (selected == -1)
            {
                throw new System.Exception();
            }

            Columns = symbolTable[selected][0];
            Rows = symbolTable[selected][1];
            GetProperties().Add(ResourceStrings.GetString(-809524670), Columns);
            GetProperties().Add(ResourceStrings.GetString(-809524650), Rows);
            int eccCount = symbolTable[selected][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            // Error correction is computed over the data codewords only, copied before the list
            // grows, and the results are appended after them.
            Codewords.AddRange(ComputeErrorCorrection(data, eccTables, eccCount, symbolTable[selected][5]));
            symbolIndex = selected;
            return true;
        }

        return false;
    }

    protected override void RenderRows()
    {
        VerticalOffset = 0.0;
        // The narrow bar width is set before BuildCodewords, and the rows below use it both as the
        // bar unit and as the row height.
        SetNarrowBar(GetModuleWidth() * GetWideRatio());
        if (!BuildCodewords())
        {
            return;
        }

        int leftRow, centerRow, rightRow, cluster, column;
        int index = symbolIndex;
        leftRow = rowIndicatorTable[0][index];
        centerRow = rowIndicatorTable[1][index];
        rightRow = rowIndicatorTable[2][index];
        // The starting cluster is the fourth indicator value divided by 3; it then cycles 0, 1, 2
        // from row to row.
        cluster = rowIndicatorTable[3][index] / 3;
        int codewordIndex = 0;
        int row;
        int pattern = 0;
        for (row = 1; row <= Rows; row ++)
        {
            SetXPosition(0.0);
            pattern = MicroPdf417Encoder2.RowPatternsA[leftRow];
            // Three-column symbols get no left indicator. The center indicator follows the first
            // codeword for three columns and the second for four columns; other column counts get
            // none.
            if (Columns != 3)
            {
                AddPattern(pattern.ToString(), ResourceStrings.GetString(-809524699), GetNarrowBar(), VerticalOffset);
            }

            for (column = 0; column <Columns; column ++)
            {
                // Codewords are consumed row after row across the whole symbol, so the list must
                // hold Rows * Columns entries.
                AddPattern(Pdf417Encoder.ClusterTables[cluster][(int)Codewords[codewordIndex]].ToString(), ResourceStrings.GetString(-809524688), GetNarrowBar(), VerticalOffset);
                codewordIndex ++;
                if (Columns == 3 && column == 0 || Columns == 4 && column == 1)
                {
                    AddPattern(MicroPdf417Encoder2.RowPatternsB[centerRow].ToString(), ResourceStrings.GetString(-809524699), GetNarrowBar(), VerticalOffset);
                }
            }

            pattern = MicroPdf417Encoder2.RowPatternsA[rightRow];
            AddPattern(pattern.ToString(), ResourceStrings.GetString(-809524699), GetNarrowBar(), VerticalOffset);
            AddPattern(ResourceStrings.GetString(-809524735), ResourceStrings.GetString(-809524727), GetNarrowBar(), VerticalOffset);
            VerticalOffset += GetNarrowBar();
            leftRow ++;
            centerRow ++;
            rightRow ++;
            cluster ++;
            // Indicator pattern indices run from 1 to 52 and wrap back to 1 after 52.
            if (leftRow == 53)
            {
                leftRow = 1;
            }

            if (centerRow == 53)
            {
                centerRow = 1;
            }

            if (rightRow == 53)
            {
                rightRow = 1;
            }

            if (cluster == 3)
            {
                cluster = 0;
            }
        }
    }
}
