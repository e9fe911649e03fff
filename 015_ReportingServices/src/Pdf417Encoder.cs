/// <summary>
/// Encodes GS1 data as a stacked symbol with row address patterns.
/// </summary>
internal sealed class Pdf417Encoder : MicroPdf417Encoder
{
    #region Private attributes

    private int[][] errorCorrectionFactors;
    private int[][] symbolSizes;
    private int[][] rowIndicatorStarts;
    /// <summary>
    /// Entry k holds 2^k as seven base-928 digits with the most significant digit first, for k from
    /// 0 to 68.
    /// </summary>
    private static int[][] powersOfTwo;
    
    /// <summary>
    /// Error correction level
    /// </summary>
    internal short SecurityLevel = 0;
    /// <summary>
    /// Index of the size row that BuildCodewords chose. DrawRows reads it to find the row indicator
    /// start values.
    /// </summary>
    private int sizeIndex;
    #endregion //Private attributes


    #region Constructors and Destructors

    static Pdf417Encoder()
    {
        powersOfTwo = new int[0x45][];
        int i = 0;
        while (i < powersOfTwo.Length)
        {
            powersOfTwo[i] = new int[7];
            i++;
        }

        int[] power = new int[7];
        power[6] = 1;
        for (i = 0; i < 7; ++i)
        {
            powersOfTwo[0][i] = power[i];
        }
        
        // Each step doubles the previous value, starting at the least significant digit and
        // carrying upward. For example, 2^10 = 1024 is stored with its last two digits as 1 and
        // 96.
        for (int exponent = 1; exponent < 0x45; ++exponent)
        {
            int carry = 0;
            i = 6;
            while (i >= 1)
            {
                // carry still holds the previous digit's doubled value, so carry / 928 is the
                // amount carried into this digit.
                carry = 2 * power[i] + carry / 0x3A0;

                powersOfTwo[exponent][i] = (power[i] = carry % 0x3A0);
                --i;
            }
            powersOfTwo[exponent][0] = (power[0] = 2 * power[0] + carry / 0x3A0);
        }

    }
    #endregion //Constructors and Destructors




    #region Private methods

    /// <summary>
    /// Converts the bits in 69-bit chunks. Each chunk yields chunkBits/10+1 digits, written at a
    /// stride of 7. Bits are read from the end of the chunk, so i is the bit's power of two.
    /// </summary>
    private static int[] ConvertToBase928(int[] bitWords, int bitCount)
    {
        int bitOffset = 0;
        int outputOffset = 0;
        // Twenty slots cover the longest listed stream: 197 bits split into 69+69+59 bits and fill
        // 7+7+6 digits.
        int[] result = new int[20];
        while (bitOffset < bitCount)
        {
            int remaining = bitCount - bitOffset;
            int chunkBits = (remaining < 0x45) ? remaining : 69;
            int digitCount = chunkBits / 10 + 1;
            for (int i = 0; i < chunkBits; ++i)
            {
                if (GetBit(bitWords, bitOffset + chunkBits - i - 1) != 1)
                {
                    continue;
                }
                for (int j = 0; j < digitCount; ++j)
                {
                    result[outputOffset + j] += powersOfTwo[i][j + 7 - digitCount];
                }
            }
            // Reduces the digits from right to left, moving each carry into the next digit; the
            // chunk's first digit is not reduced.
            for (int i = digitCount - 1; i > 0; --i)
            {
                result[outputOffset + i - 1] += result[outputOffset + i] / 0x3A0;

                result[outputOffset + i] = result[outputOffset + i] % 0x3A0;
            }
            bitOffset += 69;
            outputOffset += 7;
        }
        return result;
    }

    /// <summary>
    /// Bits are packed 16 to a word, most significant first; for example, position 17 reads word 1
    /// with mask 0x4000. % binds tighter than &gt;&gt;, and &gt;&gt; binds tighter than &amp;.
    /// </summary>
    private static int GetBit(int[] bitWords, int position)
    {
        int[] words = bitWords;

        int index = position;
        int mask = 0x8000;
        switch ((words[index / 0x10] & mask >> index % 0x10))
        {
            case 0: return 0;
            default: return 1;
        }
    }

    private static int[] ConvertBitString(string bits)
    {
        int i;
        int length = bits.Length;

        // Pads to 208 bits so all 13 words can be parsed. The real length is still passed on, so
        // the padding bits are not converted.
        string paddedBits = bits.PadRight(208, '0');

        int[] words = new int[0xD];
        for (i = 0; i < 0xD; i++)
        {
            words[i] = System.Convert.ToInt32(paddedBits.Substring(i * 0x10, 16), 2);
        }

        int[] converted = ConvertToBase928(words, length);

         i = 0;
        // Keeps only the digits that the bit length produces; for example, 138 bits make two full
        // chunks, giving 14 digits. Any length not listed leaves i at 0 and returns an empty
        // array.
        switch (length)
        {
            case 59:
                i = 6;
                break;

            case 0x4E:
                i = 8;
                break;

            case 0x58:
                i = 9;
                break;

            case 0x62:
                i = 10;
                break;

            case 0x6C:
                i = 11;
                break;

            case 0x76:
                i = 12;
                break;

            case 0x8A:
                i = 14;
                break;

            case 0xA7:
                i = 17;
                break;

            case 0xC5:
                i = 20;
                break;

        }

        int[] codewords = new int[i];
        System.Array.Copy(converted, codewords, i);
        
        return codewords;
    }

    #endregion //Private methods


    #region Base class overrides


    /// <summary>
    /// Builds the data and error correction codewords and picks the symbol size; returns false when there is no data.
    /// </summary>
    protected override bool BuildCodewords()
    {

        int l;
        int i;
        int curString;

        if ((this.GetText() != null) && (this.GetText().Length > 0))
        {
            this.Codewords = new System.Collections.ArrayList();

            string text = Code128Encoder.EncodeData(Gs1BarcodeEncoder.NormalizeAiData(this.GetText()), 1, this.SecurityLevel).Bits;
            this.Codewords.AddRange(ConvertBitString(text));

            l = this.Codewords.Count;
            int index = -1;
            // Takes the first of the 17 size rows whose entry 0 equals SecurityLevel and whose
            // entry 4 is at least the data codeword count. Entry 0 also becomes ColumnCount, so
            // SecurityLevel in effect picks the column count.
            for (i = 0; i <= 0x10; ++i)
            {
                if ((this.symbolSizes[i][0] == this.SecurityLevel) & (this.symbolSizes[i][4] >= l))
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                throw new System.Exception();
            }
            
            this.ColumnCount = this.symbolSizes[index][0];
            this.RowCount = this.symbolSizes[index][1];
            
            this.GetCache().Add("Pdf417Columns", this.ColumnCount);
            this.GetCache().Add("Pdf417Rows", this.RowCount);


            curString = this.symbolSizes[index][3];
            int[] dataCodewords = (int[])(this.Codewords.ToArray(typeof(int)));
            // Error correction codewords are computed from the data codewords with the row's
            // entries 3 and 5, then appended to the same list.
            this.Codewords.AddRange(this.ComputeErrorCorrection(dataCodewords, this.errorCorrectionFactors, curString, this.symbolSizes[index][5]));
            this.sizeIndex = index;
            return (true);
        }
        return (false);



    }


    protected override void DrawRows()
    {

        int n;
        int j;

        this.CurrentY = 0;
        this.SetBarWidth(this.GetModuleWidth() * this.GetWideRatio());

        // Empty text draws nothing. BuildCodewords also sets sizeIndex, ColumnCount and RowCount,
        // which the code below uses.
        if (!this.BuildCodewords())
            return;

        int k = this.sizeIndex;
        int leftIndicator = this.rowIndicatorStarts[0][k];
        int centerIndicator = this.rowIndicatorStarts[1][k];
        int rightIndicator = this.rowIndicatorStarts[2][k];
        // Entry 3 divided by 3 gives the starting cluster index.
        int cluster = this.rowIndicatorStarts[3][k] / 3;

        int codewordIndex = 0;
        int startCode = 0;
        for (n = 1; n <= this.RowCount; ++n)
        {

            this.SetCursorX(0d);

            startCode = clusterStartCodes[leftIndicator];

            // Three-column symbols get no left pattern.
            if (this.ColumnCount != 3)
            {
                AddPatternStyled(startCode.ToString(), "bwbwbw", this.GetBarWidth(), this.CurrentY);
            }
            for (j = 0; j < this.ColumnCount; ++j)
            {
                
                // Codewords are used in order across the rows, so the list must hold at least
                // ColumnCount times RowCount entries.
                this.AddPatternStyled(Pdf417Barcode.CodewordClusters[cluster][(int)(this.Codewords[codewordIndex])].ToString(), "bwbwbwbw", this.GetBarWidth(), this.CurrentY);
                codewordIndex++;
                // A center pattern comes after the first column in three-column symbols, or after
                // the second in four-column symbols.
                if (((this.ColumnCount == 3) && (j == 0)) || ((this.ColumnCount == 4) && (j == 1)))
                {
                    AddPatternStyled(clusterStopCodes[centerIndicator].ToString(), "bwbwbw", this.GetBarWidth(), this.CurrentY);
                }
            }
            
            startCode = clusterStartCodes[rightIndicator];
            AddPatternStyled(startCode.ToString(), "bwbwbw", this.GetBarWidth(), this.CurrentY);
            // A single closing bar ends each row, and each row is one bar width tall.
            AddPatternStyled("1", "b", this.GetBarWidth(), this.CurrentY);
            this.CurrentY += this.GetBarWidth();

            leftIndicator++;
            centerIndicator++;
            rightIndicator++;
            cluster++;

            // The indicators cycle through 1-52 and the cluster through 0-2; for example, 52 steps
            // to 53 and wraps to 1.
            if (leftIndicator == 53) leftIndicator = 1;
            if (centerIndicator == 53) centerIndicator = 1;
            if (rightIndicator == 53) rightIndicator = 1;
            if (cluster == 3) cluster = 0;
        }


    }



    #endregion //Base class overrides

}
