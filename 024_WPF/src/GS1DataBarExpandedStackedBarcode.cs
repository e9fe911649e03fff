/// <summary>
/// Encodes GS1 data into DataBar Expanded Stacked symbols with optional two-dimensional composite
/// parts, plus related PDF417, DataMatrix and Code 39 variants. Pdf417Encoder2 turns expanded GS1
/// text into a bit string and packs it into base-928 codewords using a precomputed power-of-two
/// table. It then picks a symbol size from its tables and draws rows whose row-address and cluster
/// indices cycle. GS1DataBarExpandedStackedBarcode cuts the linear module pattern into rows of
/// 49-module pair segments, reverses alternate rows and draws three separator lines between rows.
/// For composites it stacks a Pdf417Encoder2 block above the linear part, switching to
/// MicroPdf417Encoder when that block throws. EncodedTextBarcode and FrenchPostal39ARBarcode
/// rewrite their text through SetText before rendering, TruncatedPdf417 sizes a byte-compacted
/// PDF417 block from a row count, and Code39Helper computes mod 43 check characters.
/// </summary>
internal sealed class Pdf417Encoder2 : MicroPdf417Barcode2
{
    /// <summary>
    /// Coefficient tables handed to ComputeErrorCorrection together with the per-size parameter
    /// held in column 5 of the chosen symbolTable entry.
    /// </summary>
    private int[][] eccTables;

    /// <summary>
    /// Size table scanned over its first 17 entries: column 0 is the column count, 1 the row count,
    /// 3 the error correction codeword count, 4 the data capacity and 5 the extra parameter for
    /// ComputeErrorCorrection.
    /// </summary>
    private int[][] symbolTable;

    /// <summary>
    /// Four rows indexed by the chosen size: starting row addresses for the left, center and right
    /// indicators, and a value whose third gives the starting cluster.
    /// </summary>
    private int[][] rowIndicatorTable;

    /// <summary>
    /// Row r holds 2 to the power r as seven base-928 digits, most significant first; 69 rows cover
    /// every bit position of a 69-bit chunk.
    /// </summary>
    private static int[][] powerTable;

    /// <summary>
    /// Set by the caller before encoding; EncodeCodewords only accepts a size whose column count
    /// equals this value.
    /// </summary>
    internal short columnCount;

    /// <summary>
    /// Index of the size chosen by EncodeCodewords; RenderRows reads it to find the starting row
    /// indicators, so encoding must run first.
    /// </summary>
    private int symbolIndex;

    /// <summary>
    /// Builds powerTable by repeated doubling in base 928. Row 1 is all zeros with 2 in the last
    /// slot; row 10 is 1024 = 1*928 + 96, so its last two digits are 1 and 96.
    /// </summary>
    static Pdf417Encoder2()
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
                // Doubles the digit and adds the carry, which is the previous (less significant)
                // doubled digit divided by 928.
                carry = 2 * value[i] + carry / 928;
                powerTable[row][i] = value[i] = carry % 928;
            }

            // The top digit is not reduced mod 928; it stays below 928 for all rows because 2^68
            // is less than 928^7.
            powerTable[row][0] = value[0] = 2 * value[0] + carry / 928;
        }
    }

    /// <summary>
    /// Packs a bit string, held MSB-first in 16-bit words, into base-928 digits. It works in chunks
    /// of up to 69 bits, and each chunk gets its own 7-slot block of result.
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
            // The last chunk may be shorter than 69 bits; for 167 bits the chunks are 69, 69 and
            // 29.
            int chunk = bitCount - bitIndex<69 ? bitCount - bitIndex : 69;
            // Digits needed for the chunk: 69 bits give 7, 59 give 6, 29 give 3; 2^29 is below
            // 928^3, so 3 digits suffice.
            int digits = chunk / 10 + 1;
            digit = 0;
            for (; digit < chunk; digit ++)
            {
                // digit counts from the chunk's last bit, so digit 0 is the least significant bit
                // and selects powerTable row 0.
                if (GetBit(words, bitIndex + chunk - digit - 1) == 1)
                {
                    for (k = 0; k<digits; k ++)
                    {
                        // Adds the low digits entries of 2^digit, right-aligned in this chunk's
                        // block; sums may exceed 927 until the carry pass below.
                        result[offset + k] += powerTable[digit][k + 7 - digits];
                    }
                }
            }

            // Carries from the least significant digit upward so each slot except the first of the
            // block ends below 928.
            digit = digits - 1;
            for (; digit >0; digit --)
            {
                result[offset + digit - 1] += result[offset + digit] / 928;
                result[offset + digit] %= 928;
            }

            // A short chunk still advances offset by 7, so its digits sit at the start of a 7-slot
            // block; 20 slots hold 197 bits as 7 + 7 + 6.
            bitIndex += 69;
            offset += 7;
        }

        return result;
    }

    /// <summary>
    /// Reads bit index from 16-bit words, most significant bit first: index 17 is mask 16384 of
    /// words[1].
    /// </summary>
    private static int GetBit(int[] words, int index)
    {
        if ((words[index / 16] & 32768 >> index % 16) == 0)
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Turns a '0'/'1' string into base-928 codewords. It right-pads to 208 characters, 13 words of
    /// 16 bits, and keeps only as many digits as the bit length needs.
    /// </summary>
    private static int[] EncodeBitString(string bits)
    {
        int count;
        int bitCount = bits.Length;
        int i;
        int[] words, codewords;
        string padded = bits.PadRight(208, '0');
        words = new int[13];
        for (i = 0; i <13; i ++)
        {
            words[i] = System.Convert.ToInt32(padded.Substring(i * 16, 16), 2);
        }

        int[] converted = ConvertBitsToBase928(words, bitCount);
        // Codeword counts follow the chunking: 118 bits split into 69 + 49, giving 7 + 5 = 12. Any
        // length not listed leaves count at 0 and returns an empty array.
        count = 0;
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

    /// <summary>
    /// Fills Codewords with data codewords followed by error correction codewords and fixes
    /// Columns, Rows and symbolIndex. Returns false on empty text, and throws when no size in
    /// symbolTable fits.
    /// </summary>
    protected override bool EncodeCodewords()
    {
        if (GetText() != null && GetText().Length>0)
        {
            Codewords = new System.Collections.ArrayList();
            int selected, i;
            // Mode 1 with the fixed columnCount produces the bit string that EncodeBitString
            // packs.
            string bits = SymbolTables.Encode(Gs1Barcode128.ExpandAiCodes(GetText()), 1, columnCount).Bits;
            Codewords.AddRange(EncodeBitString(bits));
            int dataCount = Codewords.Count;
            selected = -1;
            // Takes the first entry, in table order, with the requested column count and at least
            // dataCount data slots.
            for (i = 0; i <17; i ++)
            {
                if (symbolTable[i][0] == columnCount && symbolTable[i][4] >= dataCount)
                {
                    selected = i;
                    break;
                }
            }

            // GS1DataBarExpandedStackedBarcode catches this and falls back to a MicroPdf417Encoder block.
            if (selected == -1)
            {
                throw new System.Exception();
            }

            // Columns and Rows come from the table, and RenderRows draws exactly Rows times
            // Columns codewords from the list.
            Columns = symbolTable[selected][0];
            Rows = symbolTable[selected][1];
            GetProperties().Add(StringTable.GetCachedString(-809524670), Columns);
            GetProperties().Add(StringTable.GetCachedString(-809524650), Rows);
            int eccCount = symbolTable[selected][3];
            int[] data = (int[])Codewords.ToArray(typeof(int));
            // Error correction codewords are appended after the data, so the list is read in order
            // by RenderRows as one stream.
            Codewords.AddRange(ComputeErrorCorrection(data, eccTables, eccCount, symbolTable[selected][5]));
            symbolIndex = selected;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Draws the symbol row by row after encoding; nothing is drawn when EncodeCodewords returns
    /// false.
    /// </summary>
    protected override void RenderRows()
    {
        VerticalOffset = 0.0;
        // Row height is the module width times the wide ratio.
        SetBarHeight(GetModuleWidth() * GetWideRatio());
        if (!EncodeCodewords())
        {
            return;
        }

        int leftRow, centerRow, rightRow, cluster, column;
        int index = symbolIndex;
        leftRow = rowIndicatorTable[0][index];
        centerRow = rowIndicatorTable[1][index];
        rightRow = rowIndicatorTable[2][index];
        // The stored value divided by 3 gives the starting cluster, 0 to 2.
        cluster = rowIndicatorTable[3][index] / 3;
        int codewordIndex = 0;
        int row;
        int pattern = 0;
        for (row = 1; row <= Rows; row ++)
        {
            SetXPosition(0.0);
            // With 3 columns the left indicator is left out and each row starts with the first
            // codeword.
            pattern = MicroPdf417Barcode2.rowStartPatterns[leftRow];
            if (Columns != 3)
            {
                AddPattern(pattern.ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);
            }

            for (column = 0; column <Columns; column ++)
            {
                // The cluster for this row chooses which codeword table turns the codeword into a
                // bar pattern.
                AddPattern(Pdf417Encoder.CodewordTables[cluster][(int)Codewords[codewordIndex]].ToString(), StringTable.GetCachedString(-809524688), GetBarHeight(), VerticalOffset);
                codewordIndex ++;
                // The center pattern comes after the first codeword in 3-column symbols and after
                // the second in 4-column symbols; other widths get none.
                if (Columns == 3 && column == 0 || Columns == 4 && column == 1)
                {
                    AddPattern(MicroPdf417Barcode2.rowStopPatterns[centerRow].ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);
                }
            }

            pattern = MicroPdf417Barcode2.rowStartPatterns[rightRow];
            AddPattern(pattern.ToString(), StringTable.GetCachedString(-809524699), GetBarHeight(), VerticalOffset);
            // A fixed trailing pattern closes every row.
            AddPattern(StringTable.GetCachedString(-809524735), StringTable.GetCachedString(-809524727), GetBarHeight(), VerticalOffset);
            VerticalOffset += GetBarHeight();
            // Each indicator steps once per row and wraps from 53 back to 1, so addresses run 1 to
            // 52; a left address of 52 becomes 1 on the next row.
            leftRow ++;
            centerRow ++;
            rightRow ++;
            // Clusters cycle 0, 1, 2, 0 row by row.
            cluster ++;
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

/// <summary>
/// DataMatrix variant that reshapes GS1 text before the base renderer encodes it.
/// </summary>
internal sealed class EncodedTextBarcode : DataMatrixBarcode2
{
    /// <summary>
    /// When set, RenderModules checks the application identifiers first.
    /// </summary>
    private bool enabled;

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Validates when enabled and fills an empty caption with readable text when right-aligned. It
    /// then replaces Text with the expanded form and renders, so the text read after this call is
    /// the rewritten one.
    /// </summary>
    protected override void RenderModules()
    {
        if (IsEnabled())
        {
            Gs1Barcode128.ValidateApplicationIdentifiers(GetText());
        }

        if (GetRightAligned() && string.IsNullOrEmpty(GetCaption()))
        {
            SetCaption(Gs1Barcode128.ToHumanReadable(GetText()));
        }

        SetExtendedMode(true);
        string expanded = Gs1Barcode128.ExpandAiCodes(GetText());
        // The cached prefix is put at the start, and each 'È' left by ExpandAiCodes is replaced
        // with that same string.
        SetText(StringTable.GetCachedString(-809532434) + expanded.Replace('È'.ToString(), StringTable.GetCachedString(-809532434)));
        base.RenderModules();
    }
}

/// <summary>
/// PDF417 variant whose column count follows from rowCount; it encodes GS1 data as byte-compacted
/// codewords with padding and error correction.
/// </summary>
internal sealed class TruncatedPdf417 : Pdf417Encoder
{
    /// <summary>
    /// Read by EncodeCodewords to derive the column count; values below 7 give fewer than one
    /// column and throw.
    /// </summary>
    internal int rowCount;

    protected override bool EncodeCodewords()
    {
        int eccLevel;
        SymbolTables.SymbolSpec spec;
        int i;
        // Integer arithmetic: rowCount 20 gives (220 + 16) / 17 - 4 = 13 - 4 = 9 columns, and
        // rowCount 7 gives 5 - 4 = 1.
        int columns = (rowCount * 11 + 22 - 1 - 5) / 17 - 4;
        if (columns <1)
        {
            throw new System.ArgumentException();
        }

        // Mode 3 returns the row count, the error correction count and the bit string for this
        // column count.
        spec = SymbolTables.Encode(Gs1Barcode128.ExpandAiCodes(GetText()), 3, (short)columns);
        int j;
        // Data slots left after error correction, including the length codeword added next.
        int dataCapacity = columns * spec.Rows - spec.EccCodewords;
        Codewords = new System.Collections.ArrayList();
        Codewords.Add(dataCapacity);
        // 920 follows the length codeword, ahead of the byte-compacted data.
        Codewords.Add(920);
        string bits = spec.Bits;
        // Bits past the last full byte are dropped.
        int byteCount = bits.Length / 8;
        byte[] bytes = new byte[byteCount];
        for (i = 0; i <byteCount; i ++)
        {
            bytes[i] = (byte)System.Convert.ToInt32(bits.Substring(i * 8, 8), 2);
        }

        Codewords.AddRange(EncodeBinary(bytes));
        int eccCount, padCount;
        int used = Codewords.Count;
        eccCount = spec.EccCodewords;
        // Finds eccLevel with 2^(eccLevel+1) equal to eccCount, so 8 codewords give level 2; with
        // no match the loop leaves eccLevel at 9.
        eccLevel = 0;
        for (; eccLevel <= 8; eccLevel ++)
        {
            if ((int)System.Math.Pow(2.0, eccLevel + 1) == eccCount)
            {
                break;
            }
        }

        SetErrorLevel((Neodynamic.WPF.Pdf417ErrorCorrection)eccLevel);
        Columns = columns;
        Rows = spec.Rows;
        // Columns and Rows are recorded in the properties before the size check below, so they are
        // set even when this returns false.
        GetProperties().Add(StringTable.GetCachedString(-809524670), Columns);
        GetProperties().Add(StringTable.GetCachedString(-809524650), Rows);
        // More than 928 codewords in the grid makes the encode fail.
        if (Rows * Columns >928)
        {
            return false;
        }

        // used counts the length codeword, so padding with 900 brings the data part to exactly
        // dataCapacity and the whole grid to Columns times Rows.
        padCount = dataCapacity - used;
        if (padCount >0)
        {
            for (j = 0; j <padCount; j ++)
            {
                Codewords.Add(900);
            }
        }

        int[] data = (int[])Codewords.ToArray(typeof(int));
        Codewords.AddRange(ComputeErrorCorrection(data, Pdf417Encoder.EccCoefficients, eccCount, eccLevel));
        return true;
    }
}

/// <summary>
/// DataBar Expanded Stacked symbol. It splits the linear pattern into rows, fills the space between
/// rows with separator patterns, and can add a composite block above.
/// </summary>
internal sealed class GS1DataBarExpandedStackedBarcode : DataBarEncoder
{
    /// <summary>
    /// Per row, whether its modules were reversed; BuildSeparator undoes and redoes this so
    /// separators line up with the drawn row.
    /// </summary>
    private bool[] reversedRows;

    /// <summary>
    /// Segments per row, default 4; two segments make one 49-module pair.
    /// </summary>
    private int segmentsPerRow = 4;

    public GS1DataBarExpandedStackedBarcode()
    {
    }

    public int GetDataColumns()
    {
        return segmentsPerRow;
    }

    /// <summary>
    /// Accepts only even values from 2 to 22, for example 6 but not 5 or 24; anything else throws.
    /// </summary>
    public void SetDataColumns(int value)
    {
        if (value >=2 && value <=22 && value %2 == 0)
        {
            segmentsPerRow = value;
            return ;
        }

        throw new System.ArgumentOutOfRangeException(StringTable.GetCachedString(-809525323), StringTable.GetCachedString(-809525368));
    }

    /// <summary>
    /// Builds the rows, draws each with three one-module separator lines under it except after the
    /// last row, sets the caption when right-aligned, and places a composite block on top when
    /// CompositeType is positive.
    /// </summary>
    protected override void BuildBars()
    {
        rawInput = Gs1Barcode128.ExpandAiCodes(GetText());
        rowModulus = segmentsPerRow;
        int row;
        BarcodeSymbology composite;
        double y, gap;
        string rowBits;
        int k, rowCount;
        string nextSeparator;
        int m;
        string pattern;
        int pairsPerRow;
        string[] rows;
        double separatorHeight;
        int w;
        string firstRow;
        BarcodeLayout layout;
        int rowLength;
        bool dark, shiftedLastRow;
        string widths, separator;
        System.Text.StringBuilder middle;
        int n;
        bool flip;
        double x;
        int rowWidth;
        double compositeHeight;
        Rect2 rect;
        bool isLast;
        int finderStart;
        string code = BuildCodeString();
        pattern = EncodeBinaryPattern(code, false);
        // Drops two characters at each end of the encoded pattern before slicing into rows.
        pattern = pattern.Substring(2, pattern.Length-4);
        if (IsComposite)
        {
            // A composite raises 2 segments to 4; the field keeps the new value after this call.
            if (segmentsPerRow == 2)
            {
                segmentsPerRow = 4;
            }
        }

        pairsPerRow = segmentsPerRow / 2;
        // Row count is the pair count rounded up: 7 pairs at 2 per row give 4 rows.
        rowCount = patternTypes.Length / pairsPerRow;
        if (patternTypes.Length % pairsPerRow >0)
        {
            rowCount ++;
        }

        GetProperties().Add(StringTable.GetCachedString(-809532716), rowCount);
        reversedRows = new bool[rowCount];
        rows = new string[rowCount];
        shiftedLastRow = false;
        int pairs = pairsPerRow;
        int symbolCount = patternTypes.Length;
        // Each pair is 15 + 2 * 17 = 49 modules, so 4 segments give 98-module rows.
        rowLength = pairsPerRow * 15 + pairsPerRow * 2 * 17;
        row = 0;
        for (; row <rowCount; row ++)
        {
            // Full slices while more pattern remains; the final row takes whatever is left and is
            // marked isLast.
            if (row * rowLength + rowLength <pattern.Length)
            {
                rowBits = pattern.Substring(row * rowLength, rowLength);
                isLast = false;
            }
            else
            {
                rowBits = pattern.Substring(row * rowLength);
                isLast = true;
            }

            // When each row holds an even number of pairs, every second row (1-based) is reversed.
            // The last such row is shifted instead when it holds an odd number of remaining pairs.
            if (pairsPerRow %2 == 0 && (row + 1) % 2 == 0)
            {
                if (row == rowCount - 1)
                {
                    if (isLast && (symbolCount - row * pairs) %2 != 0)
                    {
                        shiftedLastRow = true;
                    }
                    else
                    {
                        rowBits = Utilities.Reverse(rowBits);
                        reversedRows[row] = true;
                    }
                }
                else
                {
                    rowBits = Utilities.Reverse(rowBits);
                    reversedRows[row] = true;
                }
            }

            // Even rows that are not shifted take one prefix and all other rows take another; the
            // suffix then depends on how the row ends.
            if ((row + 1) % 2 == 0 && !shiftedLastRow)
            {
                rowBits = StringTable.GetCachedString(-809519725) + rowBits;
            }
            else
            {
                rowBits = StringTable.GetCachedString(-809525689) + rowBits;
            }

            if (rowBits.EndsWith(StringTable.GetCachedString(-809520134)))
            {
                rowBits = rowBits + StringTable.GetCachedString(-809519725);
            }
            else
            {
                rowBits = rowBits + StringTable.GetCachedString(-809525689);
            }

            // A shifted last row gets one more leading module ahead of its prefix.
            if (shiftedLastRow)
            {
                rowBits = StringTable.GetCachedString(-809520134) + rowBits;
            }

            rows[row] = rowBits;
        }
        // RENDER FIRST ROW
        y = 0.0;
        // Each separator line is one module high.
        separatorHeight = GetModuleWidth();
        gap = GetBarGap();
        row = 0;
        for (; row <rowCount; row ++)
        {
            rowWidth = rows[row].Length;
            widths = ToWidths(rows[row]);
            // x starts one module left so that rows and separators share the same origin.
            SetXPosition(-GetModuleWidth());
            for (w = 0; w < widths.Length; w ++)
            {
                // Digits '1' to '9' are dark runs drawn as one rectangle; '0' is a single light
                // module.
                if (widths[w] >= '1')
                {
                    // Widening by gap lets adjoining shapes overlap.
                    elements.GetItems().Add(new Rect2(GetXPosition(), y, GetModuleWidth() * ((byte)widths[w] -48) + gap, GetBarHeight()));
                    SetXPosition(GetXPosition() + GetModuleWidth() * ((byte)widths[w] - 48));
                }
                else
                {
                    SetXPosition(GetXPosition() + GetModuleWidth());
                }
            }

            y += GetBarHeight();
            if (row <rowCount - 1)
            {
                // RENDER SECOND ROW
                separator = BuildSeparator(true, rows[row], row, false);
                SetXPosition(-GetModuleWidth());
                for (m = 0; m < rowWidth; m ++)
                {
                    // Without a gap, each module goes through AddBar. With a gap, dark modules
                    // become rectangles raised by the gap, widened only when the next module is
                    // light.
                    if (gap == 0.0)
                    {
                        AddBar(separator[m] == '1', GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        if (separator[m] == '1')
                        {
                            if (m < rowWidth - 1 && separator[m + 1] == '1')
                            {
                                elements.GetItems().Add(new Rect2(GetXPosition(), y - GetBarGap(), GetModuleWidth(), GetModuleWidth() + gap));
                            }
                            else
                            {
                                elements.GetItems().Add(new Rect2(GetXPosition(), y - GetBarGap(), GetModuleWidth() + gap, GetModuleWidth() + gap));
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }
                }

                y += separatorHeight;
                // RENDER THIRD ROW
                SetXPosition(GetModuleWidth() * 4.0-GetModuleWidth());
                dark = false;
                // middle mirrors the middle line as text, so the fourth line can check it position
                // by position.
                middle = new System.Text.StringBuilder(StringTable.GetCachedString(-809521371));
                for (n = 4; n < rowWidth - 4; n ++)
                {
                    if (gap == 0.0)
                    {
                        AddBar(dark, GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        if (dark)
                        {
                            if (separator[n] == '1')
                            {
                                elements.GetItems().Add(new Rect2(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                            }
                            else
                            {
                                elements.GetItems().Add(new Rect2(GetXPosition(), y - gap, GetModuleWidth() + gap, GetModuleWidth() + gap));
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }

                    // Modules alternate light and dark, beginning with light at module 4.
                    dark = !dark;
                    middle.Append(dark ? StringTable.GetCachedString(-809524735) : StringTable.GetCachedString(-809520134));
                }

                middle.Append(StringTable.GetCachedString(-809531602));
                // RENDER FOURTH ROW
                y += separatorHeight;
                // The next row's separator; its shifted flag is true only when that row is the
                // last and was shifted.
                nextSeparator = BuildSeparator(false, rows[row + 1], row + 1, row + 1 == rowCount - 1 & shiftedLastRow);
                SetXPosition(-GetModuleWidth());
                for (k = 0; k < nextSeparator.Length; k ++)
                {
                    if (gap == 0.0)
                    {
                        AddBar(nextSeparator[k] == '1', GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        // In gap mode, the shape of each dark module depends on whether the middle
                        // line and the next module are dark, so that touching shapes join without
                        // gaps.
                        if (nextSeparator[k] == '1')
                        {
                            if (middle[k] == '1')
                            {
                                if (k < nextSeparator.Length - 1 && nextSeparator[k + 1] == '1')
                                {
                                    if (middle[k + 1] == '1')
                                    {
                                        elements.GetItems().Add(new Rect2(GetXPosition(), y, GetModuleWidth(), GetModuleWidth()));
                                    }
                                    else
                                    {
                                        elements.GetItems().Add(new Rect2(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                                        elements.GetItems().Add(new Rect2(GetXPosition() + GetModuleWidth() + gap, y - gap, System.Math.Abs(gap), GetModuleWidth() + gap));
                                    }
                                }
                                else
                                {
                                    elements.GetItems().Add(new Rect2(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                                }
                            }
                            else
                            {
                                if (k < nextSeparator.Length - 1 && nextSeparator[k + 1] == '1')
                                {
                                    elements.GetItems().Add(new Rect2(GetXPosition(), y - gap, GetModuleWidth(), GetModuleWidth() + gap));
                                }
                                else
                                {
                                    elements.GetItems().Add(new Rect2(GetXPosition(), y - gap, GetModuleWidth() + gap, GetModuleWidth() + gap));
                                }
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }
                }

                y += separatorHeight;
            }
        }

        if (GetRightAligned())
        {
            // Text matching the cached pattern gets its function characters converted with 'È'
            // removed; other text gets the readable form.
            if (System.Text.RegularExpressions.Regex.IsMatch(GetText(), StringTable.GetCachedString(-809527060)))
            {
                SetCaption(Gs1Barcode128.ConvertFunctionChars(GetText().Replace('È'.ToString(), string.Empty)));
            }
            else
            {
                SetCaption(Gs1Barcode128.ToHumanReadable(GetText()));
            }
        }

        double offsetX;
        if (CompositeType >0)
        {
            composite = null;
            if (CompositeType == 1)
            {
                try
                {
                    composite = new Pdf417Encoder2();
                    ((Pdf417Encoder2)composite).columnCount = EncodingVariant();
                    composite.SetText(CompositeData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.ResetElements();
                    if (composite.GetProperties().Count >0)
                    {
                        foreach (object key in composite.GetProperties().Keys)
                        {
                            GetProperties().Add(key, composite.GetProperties()[key]);
                        }
                    }
                }
                catch
                {
                    // Any exception from the PDF417 block switches to MicroPdf417; CompositeType
                    // keeps the value 2 after this call.
                    CompositeType = 2;
                }
            }

            if (CompositeType == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).columnCount = EncodingVariant();
                composite.SetText(CompositeData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.ResetElements();
                // The composite's Columns and Rows properties are copied into this symbol's
                // properties.
                if (composite.GetProperties().Count >0)
                {
                    foreach (object key in composite.GetProperties().Keys)
                    {
                        GetProperties().Add(key, composite.GetProperties()[key]);
                    }
                }
            }

            if (composite.EnsureElements().GetItems().Count >0)
            {
                firstRow = rows[0];
                flip = false;
                layout = new BarcodeLayout();
                // The linear elements move into layout so that the composite can go first in the
                // element list.
                layout.GetItems().AddRange(EnsureElements().GetItems());
                EnsureElements().GetItems().Clear();
                Point2D bounds = composite.EnsureElements().ComputeBounds();
                layout.ComputeBounds();
                offsetX = GetModuleWidth();
                // The composite's bounds give its height, and the linear part is moved down by
                // that height plus one module.
                compositeHeight = bounds.GetCoordY();
                row = 0;
                for (; row < composite.EnsureElements().GetItems().Count; row ++)
                {
                    rect = composite.EnsureElements().GetItems()[row];
                    // The composite shifts right by one module; the changed rect is written back
                    // to the list.
                    rect.SetX(rect.GetX() + offsetX);
                    composite.EnsureElements().GetItems()[row] = rect;
                }

                EnsureElements().GetItems().AddRange(composite.EnsureElements().GetItems());
                row = 0;
                for (; row < layout.GetItems().Count; row ++)
                {
                    rect = layout.GetItems()[row];
                    rect.SetY(rect.GetY() + (compositeHeight + GetModuleWidth()));
                    layout.GetItems()[row] = rect;
                }

                EnsureElements().GetItems().AddRange(layout.GetItems());
                // The separator between composite and linear part starts at x = 3 modules,
                // matching module 4 of the first row.
                x = 3.0 * GetModuleWidth();
                finderStart = -1;
                row = 4;
                for (; row < firstRow.Length - 4; row ++)
                {
                    // Finder regions start at module 19 and then every 49 modules: 19, 68, 117.
                    if ((row - 19) %49 == 0)
                    {
                        finderStart = row;
                    }

                    // Inside a finder region (module 19 to 34 for the first one), light modules
                    // take turns being drawn, and the turns begin again after a dark module.
                    // Outside, every light module in the first row is drawn dark.
                    if (row >18 && row - finderStart <=15)
                    {
                        if (firstRow[row] == '0' && firstRow[row - 1] == '1')
                        {
                            flip = true;
                        }

                        if (firstRow[row] == '0' & flip)
                        {
                            EnsureElements().GetItems().Add(new Rect2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }

                        if (firstRow[row] == '0')
                        {
                            flip = !flip;
                        }
                    }
                    else
                    {
                        if (firstRow[row] == '0')
                        {
                            EnsureElements().GetItems().Add(new Rect2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                    }

                    x = x + GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Builds one separator line for a row. Outside finder regions it is the row's complement;
    /// inside, dark modules stay light and light runs alternate starting dark. The first and last
    /// four modules are always light.
    /// </summary>
    private string BuildSeparator(bool upper, string rowBits, int row, bool shifted)
    {
        int i;
        System.Text.StringBuilder result;
        int finderStart, j, symbol;
        string bits;
        bool light;
        int finderEnd;
        bool reversed;
        int length;
        int pairs = segmentsPerRow / 2;
        symbol = row * pairs;
        // A reversed row is flipped back so finder positions count from the encoding start, and
        // the result is flipped again at the end.
        reversed = reversedRows[row];
        if (reversed)
        {
            bits = Utilities.Reverse(rowBits);
        }
        else
        {
            bits = rowBits;
        }

        result = new System.Text.StringBuilder();
        length = bits.Length;
        // The first finder starts at 19 or 21 depending on its pattern type, one more when
        // shifted, and spans 13 modules.
        finderStart = (patternTypes[symbol] == 1 ? 19 : 21) + (shifted ? 1 : 0);
        finderEnd = finderStart + 12;
        light = true;
        for (i = 0; i <length; i ++)
        {
            if (i <finderStart || i >finderEnd)
            {
                result.Append(bits[i] == '1' ? '0' : '1');
                if (i >finderEnd)
                {
                    // After passing a finder, the next one is 49 modules on; once the symbols run
                    // out, finderEnd stays put and the rest of the line is the complement.
                    finderStart = finderStart + 49;
                    symbol ++;
                    if (symbol < patternTypes.Length)
                    {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else
            {
                if (bits[i] == '1')
                {
                    result.Append('0');
                    light = true;
                }
                else
                {
                    // A light run of 3 inside a finder becomes "101".
                    result.Append(light ? '1' : '0');
                    light = !light;
                }
            }
        }

        // The four modules at each end are forced light.
        for (j = 0; j <4; j ++)
        {
            result[j] = '0';
            result[length - (j + 1)] = '0';
        }

        if (reversed)
        {
            return Utilities.Reverse(result.ToString());
        }
        else
        {
            return result.ToString();
        }
    }

    /// <summary>
    /// Turns a bit string into widths: each dark run becomes its length and each light module '0',
    /// so "0110111" becomes "0203".
    /// </summary>
    private string ToWidths(string bits)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int run = 0;
        for (int i = 0; i < bits.Length; i ++)
        {
            if (bits[i] == '0')
            {
                if (run >0)
                {
                    result.Append(run.ToString());
                    run = 0;
                }

                result.Append('0');
            }
            else
            {
                run ++;
            }
        }

        if (run >0)
        {
            result.Append(run.ToString());
        }

        return result.ToString();
    }
}

/// <summary>
/// Code 39 helpers: mod 43 check characters, text substitutions and inserting a check character in
/// place of a bracketed part.
/// </summary>
internal sealed class Code39Helper
{
    private static string charset = StringTable.GetCachedString(-809517207);

    /// <summary>
    /// Adds the charset positions of the characters, skipping any not found, and returns the
    /// character at sum mod 43. Positions 10 and 11 give charset[21]; a sum of 43 gives charset[0].
    /// </summary>
    internal static char ComputeCheckChar(string text)
    {
        int sum = 0;
        int value = 0;
        int remainder;
        for (int i = 0; i < text.Length; i ++)
        {
            value = IndexOfChar(text[i]);
            if (value > -1)
            {
                sum += value;
            }
        }

        remainder = sum % 43;
        return charset[remainder];
    }

    private static int IndexOfChar(char value)
    {
        return charset.IndexOf(value);
    }

    /// <summary>
    /// The two replacements run in this order, so text produced by the first is also subject to the
    /// second, which inserts 'Ø'.
    /// </summary>
    internal static string NormalizeInput(string text)
    {
        string replacement = StringTable.GetCachedString(-809527301);
        string marker = 'Ø'.ToString();
        return text.Replace(StringTable.GetCachedString(-809522966), replacement).Replace(StringTable.GetCachedString(-809520134), marker);
    }

    /// <summary>
    /// Replaces the first '(' to the first ')' with the check character of prefix plus the text
    /// between them. With prefix "P", "12(345)6" becomes "12" + check of "P345" + "6".
    /// </summary>
    internal static string ApplyCheckDigit(string text, string prefix)
    {
        int open = text.IndexOf('(');
        int close = text.IndexOf(')');
        string result;
        if (open != -1)
        {
            // The text is left unchanged when ')' is missing, comes before '(', or encloses
            // nothing.
            if (close != -1 && close > open + 1)
            {
                try
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    if (open > 0)
                    {
                        builder.Append(text, 0, open);
                    }

                    string digits = text.Substring(open + 1, close - open - 1);
                    char check = ComputeCheckChar(prefix + digits);
                    builder.Append(check);
                    if (close < text.Length - 1)
                    {
                        builder.Append(text, close + 1, text.Length - close - 1);
                    }

                    result = builder.ToString();
                }
                catch
                {
                    // On any exception the input text is returned unchanged.
                    result = text;
                }

                return result;
            }
        }

        return text;
    }
}

/// <summary>
/// Code 39 variant that checks its text against a cached pattern and then writes the text with a
/// checksum and a fixed suffix appended.
/// </summary>
internal sealed class FrenchPostal39ARBarcode : Code39Encoder
{
    private string allowedPattern = StringTable.GetCachedString(-809526583);

    public FrenchPostal39ARBarcode()
    {
        SetInverted(false);
    }

    /// <summary>
    /// Empty text throws code 10000 and text not matching the pattern throws 11000. After the base
    /// reset, Text is replaced with text, checksum and suffix, and the symbol is written, so the
    /// text read later includes these additions.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new Neodynamic.WPF.BarcodeException(10000);
        }

        if (!BarcodeSymbology.MatchesPattern(GetText(), allowedPattern))
        {
            throw new Neodynamic.WPF.BarcodeException(11000);
        }

        base.ResetElements();
        string text = base.GetText();
        char check = ComputeChecksum();
        string full = text + check + StringTable.GetCachedString(-809526564);
        base.SetText(full);
        WriteSymbol();
    }
}
