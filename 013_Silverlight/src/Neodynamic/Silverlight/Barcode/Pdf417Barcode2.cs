/*
 * Builds a small multi-row PDF417-family symbol from the code. TryBuildCodewords expands and
 * compacts the code into a bit string and converts it to base 928 data codewords. It picks the
 * first symbol size whose column count equals SecurityLevel and whose data capacity fits, then
 * appends error correction codewords. RenderRows calls TryBuildCodewords and draws each row as
 * row-address patterns around that row's codewords, advancing the row-pattern and cluster indices
 * row by row. The static constructor precomputes the powers of two in base 928 that ToBase928 sums
 * bit by bit. symbolIndex carries the chosen size from TryBuildCodewords to RenderRows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Neodynamic.Silverlight.Barcode
{
    /// <summary>
    /// Micro PDF417 barcode
    /// </summary>
    internal sealed class Pdf417Barcode2 : MicroPdf417Barcode
    {
        /// <summary>
        /// Powers of two written as base 928 digits
        /// </summary>
        private static int[][] powersOfTwo;

        /// <summary>
        /// Row b holds 2^b as seven base 928 digits, most significant at index 0. Each step doubles
        /// every digit from index 6 down, carrying carry/928 into the next digit, and index 0 takes
        /// the last carry without reduction. For example, 2^10 = 1024 = 1*928 + 96, so row 10 ends
        /// with 1, 96.
        /// </summary>
        static Pdf417Barcode2()
        {
            // 69 rows for bit weights 2^0 to 2^68, matching the 69-bit blocks ToBase928 reads.
            powersOfTwo = new int[69][];
            int i;
            for (i = 0; i < powersOfTwo.Length; i++)
            {
                powersOfTwo[i] = new int[7];
            }

            int bit;
            int carry;
            int[] current = new int[7];
            current[6] = 1;
            for (i = 0; i < 7; i++)
            {
                powersOfTwo[0][i] = current[i];
            }

            for (bit = 1; bit < 69; bit++)
            {
                carry = 0;
                for (i = 6; i >= 1; i--)
                {
                    carry = 2 * current[i] + carry / 928;
                    current[i] = carry % 928;
                    powersOfTwo[bit][i] = current[i];
                }

                current[0] = 2 * current[0] + carry / 928;
                powersOfTwo[bit][0] = current[0];
            }
        }

        /// <summary>
        /// Error correction coefficient rows, chosen by the last column of symbolSizes. Row n has
        /// n+4 entries, which matches the error correction codeword count (4 to 8) in every
        /// symbolSizes row that points at it.
        /// </summary>
        private int[][] coefficients = {
            new int[]{522, 568, 723, 809},
            new int[]{427, 919, 460, 155, 566},
            new int[]{861, 285, 19, 803, 17, 766},
            new int[]{76, 925, 537, 597, 784, 691, 437},
            new int[]{237, 308, 436, 284, 646, 653, 428, 379},
        };

        /// <summary>
        /// Matrix containing { # of Columns, # of Rows, # of Codewords, # of EC Cw, # of Data Cw, Coefficient Index } for each available symbol
        /// </summary>
        private int[][] symbolSizes = {
            new int[]{2, 5, 10, 4, 6, 0}, //1
			new int[]{2, 6, 12, 4, 8, 0}, //2
			new int[]{2, 7, 14, 5, 9, 1}, //3
			new int[]{2, 8, 16, 5, 11, 1}, //4
			new int[]{2, 9, 18, 6, 12, 2}, //5
			new int[]{2, 10, 20, 6, 14, 2}, //6
			new int[]{2, 12, 24, 7, 17, 3}, //7
			new int[]{3, 4, 12, 4, 8, 0}, //8
			new int[]{3, 5, 15, 5, 10, 1}, //9
			new int[]{3, 6, 18, 6, 12, 2}, //10
			new int[]{3, 7, 21, 7, 14, 3}, //11
			new int[]{3, 8, 24, 7, 17, 3}, //12
			new int[]{4, 3, 12, 4, 8, 0}, //13
			new int[]{4, 4, 16, 5, 11, 1}, //14
			new int[]{4, 5, 20, 6, 14, 2}, //15
			new int[]{4, 6, 24, 7, 17, 3}, //16
			new int[]{4, 7, 28, 8, 20, 4}, //17
		};

        /// <summary>
        /// Matrix containing the codeword values related to start and stop patters for each row
        /// </summary>
        private int[][] rowPatterns = {
			new int[]{39,1,32,8,14,43,20,11,1,5,15,21,40,43,46,34,29},
            new int[]{0,0,0,0,0,0,0,43,33,37,47,1,20,23,2,14,9},
			new int[]{19,33,12,40,4,23,52,23,13,17,27,33,52,3,6,46,41},
            new int[]{6,0,3,3,3,0,3,3,0,3,6,6,0,0,0,0,3}
        };

        /// <summary>
        /// Used as the required column count when choosing a size, so only 2, 3 or 4 match a row of
        /// symbolSizes; any other value makes TryBuildCodewords throw. It is also passed to
        /// Compact.
        /// </summary>
        internal short SecurityLevel = 2;
        /// <summary>
        /// Index into symbolSizes and into the rowPatterns columns; TryBuildCodewords sets it, and
        /// it stays -1 until a build succeeds.
        /// </summary>
        private int symbolIndex = -1;

        public Pdf417Barcode2()
        {
        }

        /// <summary>
        /// Converts the bits of a word array into base 928 digits
        /// </summary>
        private static int[] ToBase928(int[] data, int len)
        {
            int hi;
            int j;
            int add;
            int i = 0;
            int j1 = 0;
            // Digits are collected in groups of seven slots, one group per 69-bit block.
            int[] low = new int[20];

            while ((i < len))
            {
                {
                    // Bits are taken in blocks of at most 69, the range powersOfTwo covers. add is
                    // the number of low base 928 digits used per power; for example, a 59-bit
                    // block gives add 6.
                    hi = len - i < 69 ? len - i : 69;
                    add = hi / 10 + 1;
                    for (j = 0; (j < hi); j++)
                    {
                        // j counts back from the block's last bit, so the final bit has weight 2^0
                        // and the block is read as a big-endian number. Each set bit adds the low
                        // add digits of 2^j digit by digit, with no carry yet.
                        if ((GetBit(data, ((i + hi) - j - 1)) == 1))
                        {
                            for (int k = 0; (k < add); k++)
                            {
                                low[j1 + k] = low[j1 + k] + powersOfTwo[j][k + 7 - add];
                            }
                        }
                    }

                    // Normalises right to left, moving each digit's overflow past 0x3a0 (928) into
                    // the next more significant digit.
                    for (j = add - 1; (j > 0); j--)
                    {
                        low[j1 + j - 1] = low[j1 + j - 1] + (low[j1 + j] / 0x3a0);
                        low[j1 + j] = low[j1 + j] % 0x3a0;
                    }

                    // The next block starts 69 bits later and writes into the next seven-slot
                    // group.
                    i = i + 69;
                    j1 = j1 + 7;
                }
            }

            return low;
        }

        /// <summary>
        /// Return 1 if bit is set, 0 if bit is not set
        /// </summary>
        private static int GetBit(int[] data, int bit)
        {
            // Bits are numbered from the most significant bit of each 16-bit word: bit 0 tests
            // 0x8000 of data[0], and bit 17 tests 0x4000 of data[1].
            if ((data[bit / 0x10] & (0x8000 >> (bit % 0x10))) != 0)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Convert binary string to integer array
        /// </summary>
        private static int[] ToCodewords(string input)
        {
            int w = input.Length;
            int i;
            // Pads to 208 bits, which is exactly 13 words of 16 bits, so a shorter input reads as
            // trailing zero bits.
            string tmps = input.PadRight(208, '0');
            int[] cws = new int[13];
            for ( i = 0; (i < 13); i++)
            {
                cws[i] = Convert.ToInt32((tmps.Substring((i * 16), 16)), 2);
            }

            // Only the first w bits are converted, using the unpadded length.
            int[] decCws = ToBase928(cws, w);
            int len = 0;
            // The codeword count depends on the exact bit length; for example, 59 bits give 6
            // codewords. Any other length leaves len at 0 and returns an empty array.
            if ((w == 59))
            {
                len = 6;
            }
            else if ((w == 78))
            {
                len = 8;
            }
            else if ((w == 88))
            {
                len = 9;
            }
            else if ((w == 98))
            {
                len = 10;
            }
            else if ((w == 108))
            {
                len = 11;
            }
            else if ((w == 118))
            {
                len = 12;
            }
            else if ((w == 138))
            {
                len = 14;
            }
            else if ((w == 167))
            {
                len = 17;
            }
            else if ((w == 197))
            {
                len = 20;
            }

            int[] tmpDecCws = new int[len];
            Array.Copy(decCws, tmpDecCws, len);
            return tmpDecCws;
        }

        protected override bool TryBuildCodewords()
        {
            // A null or empty code returns false without touching Codewords.
            if ((this.Code() != null) && (this.Code().Length > 0))
            {
                Codewords = new System.Collections.Generic.List<int>();
                // Compact is given the expanded code, 1 and SecurityLevel; only its Bits are used
                // here.
                string binStr = Pdf417Compaction.Compact(GS1128Barcode.Expand(this.Code()), 1, this.SecurityLevel).Bits;
                
                Codewords.AddRange(Pdf417Barcode2.ToCodewords(binStr));
                int dataCount = this.Codewords.Count;
                int symIndex = -1;
                int i;
                // The first match wins, and within each column count the rows rise in data
                // capacity, so the smallest fitting size is chosen. For example, SecurityLevel 3
                // with 9 data codewords skips the row marked 8 (capacity 8) and takes the row
                // marked 9: 3 columns by 5 rows.
                for ( i = 0; (i < 17); i++)
                {
                    if (((this.symbolSizes[i][0] == this.SecurityLevel) && (this.symbolSizes[i][4] >= dataCount)))
                    {
                        symIndex = i;
                        break;
                    }
                }

                if ((symIndex == -1))
                {
                    // Reached when no row has this column count with enough data capacity.
                    throw new System.Exception();
                }
                else
                {
                    this.Columns = this.symbolSizes[symIndex][0];
                    this.Rows = this.symbolSizes[symIndex][1];
                }

                int[] dataCws = this.Codewords.ToArray();
                // Column 3 gives the error correction codeword count and column 5 the row in
                // coefficients; the data array is copied first because Codewords grows during the call.
                this.Codewords.AddRange(ComputeErrorCorrection(dataCws, this.coefficients, symbolSizes[symIndex][3], this.symbolSizes[symIndex][5]));
                // Stored for RenderRows, which reads rowPatterns at this index.
                this.symbolIndex = symIndex;
                return true;
            }

            return false;
        }

        protected override void RenderRows()
        {
            // Row placement restarts at the top, and bar height is set to ModuleWidth times
            // WideRatio before the codewords are built.
            base.RowOffset = 0d;
            this.BarHeight(this.ModuleWidth() * this.WideRatio());
            // Nothing is drawn when there is no code.
            if (!this.TryBuildCodewords())
            {
                return;
            }

            int symIndex = this.symbolIndex;
            // Starting values for the first row: rowPatterns rows 0 to 2 index the row-address
            // tables, and row 3 divided by 3 gives the starting cluster, 0, 1 or 2.
            int rapInit = rowPatterns[0][symIndex];
            int staPattern = rowPatterns[1][symIndex];
            int stoPattern = rowPatterns[2][symIndex];
            int codeIndex = rowPatterns[3][symIndex] / 3;
            int k;
            int cwCount = 0;
            int j;
            int j1 = 0;
            // Each row draws, in order: a RowPatternsA pattern (skipped for 3 columns), Columns
            // codewords from the current cluster table, a RowPatternsB pattern after the first
            // codeword with 3 columns or after the second with 4, then another RowPatternsA
            // pattern and a fixed closing pattern. cwCount runs across rows, so the codewords are
            // used in list order.
            for (k = 1; (k <= Rows); k++)
            {
                {
                    this.CurrentX(0d);
                    j1 = MicroPdf417Barcode.RowPatternsA[rapInit];
                    if ((Columns != 3))
                    {
                        AddPattern(j1.ToString(), StringTable.abv(1554885548), this.BarHeight(), RowOffset);
                    }

                    for (j =0; (j < Columns); j++)
                    {
                        this.AddPattern(Pdf417Barcode.ClusterTables[codeIndex][this.Codewords[cwCount]].ToString(), StringTable.abv(1554885553), this.BarHeight(), RowOffset);
                        cwCount++;
                        if ((((Columns == 3) && (j == 0)) || ((Columns == 4) && (j == 1))))
                        {
                            this.AddPattern(MicroPdf417Barcode.RowPatternsB[staPattern].ToString(), StringTable.abv(1554885548), this.BarHeight(), RowOffset);
                        }
                    }

                    j1 = MicroPdf417Barcode.RowPatternsA[stoPattern];
                    this.AddPattern(j1.ToString(), StringTable.abv(1554885548), this.BarHeight(), RowOffset);
                    this.AddPattern("111111101", StringTable.abv(1554885576), this.BarHeight(), base.RowOffset);
                    // The next row sits one bar height lower.
                    base.RowOffset = this.RowOffset + this.BarHeight();
                    staPattern++;
                    stoPattern++;
                    codeIndex++;
                    rapInit++;
                    // The row indices wrap from 53 back to 1, not 0, and the cluster cycles 0, 1,
                    // 2. For example, a stop index of 52 becomes 53 and then wraps to 1 for the
                    // next row.
                    if ((staPattern == 53))
                    {
                        staPattern = 1;
                    }

                    if ((stoPattern == 53))
                    {
                        stoPattern = 1;
                    }

                    if ((rapInit == 53))
                    {
                        rapInit = 1;
                    }

                    if ((codeIndex == 3))
                    {
                        codeIndex = 0;
                    }
                }
            }
        }
    }
}
