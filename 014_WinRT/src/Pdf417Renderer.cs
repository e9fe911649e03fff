/*
 * Holds a compact stacked encoder and a stacked linear renderer. MicroPdf417Encoder turns the
 * content into byte codewords and picks the first VersionTable row with its column count and
 * enough capacity. It then pads and adds error correction. Pdf417Renderer splits the pattern from
 * BuildRowPattern into rows of barCount / 2 pairs, reverses and frames alternate rows, and draws
 * each row with three separator lines between neighbours. If a composite is requested, it builds
 * one and places it above the linear bars, which move down by the composite height plus one narrow
 * width.
 */
using System;
using Neodynamic.WinRT;

internal sealed class MicroPdf417Encoder : MicroPdf417Base
{
    /// <summary>
    /// Used both to encode and to choose a VersionTable row. Pdf417Renderer sets it to CodeVersion
    /// before building a composite.
    /// </summary>
    internal short Columns = 2;

    public MicroPdf417Encoder()
    {
    }

    /// <summary>
    /// Returns false for null or empty content. Throws when no table row has this column count and
    /// enough capacity. Otherwise it fills Codewords, ColumnCount, RowCount and the version.
    /// </summary>
    protected override bool EncodeCodewords()
    {
        if (Content() != null && Content().Length > 0)
        {
            Codewords = new System.Collections.Generic.List<int>();
            Codewords.Add(920);
            int version;
            int index, position, padIndex;
            string bits = BarcodeEncoder.Encode(Code128Barcode.Caption(Content()), 2, this.Columns).Data;
            int byteCount = bits.Length / 8;
            byte[] bytes = new byte[byteCount];
            for (position = 0; position < byteCount; position++)
            {
                bytes[position] = System.Convert.ToByte(System.Convert.ToInt32(bits.Substring(position * 8, 8), 2));
            }
            Codewords.AddRange(EncodeBinary(bytes));
            int count = Codewords.Count;
            version = -1;
            // Rows are scanned in order and the first match wins. Column 0 holds the column count
            // and column 4 the capacity, which is compared with the codeword count including the
            // leading 920. Columns 1, 3 and 5 supply the row count, the error-correction count and
            // the last argument of ComputeErrorCorrection.
            for (index = 0; index < 34; index++)
            {
                if (MicroPdf417Base.VersionTable[index][0] == this.Columns & MicroPdf417Base.VersionTable[index][4] >= count)
                {
                    version = index;
                    break;
                }
            }
            if (version == -1)
            {
                throw new System.Exception();
            }
            ColumnCount = MicroPdf417Base.VersionTable[version][0];
            RowCount = MicroPdf417Base.VersionTable[version][1];
            int padCount = MicroPdf417Base.VersionTable[version][4] - count;
            if (padCount > 0)
            {
                for (padIndex = 0; padIndex < padCount; padIndex++)
                {
                    Codewords.Add(900);
                }
            }
            int errorCount = MicroPdf417Base.VersionTable[version][3];
            int[] codewords = Codewords.ToArray();
            Codewords.AddRange(ComputeErrorCorrection(codewords, MicroPdf417Base.ClusterTables, errorCount, MicroPdf417Base.VersionTable[version][5]));
            // Versions are one-based, so table row 0 becomes version 1.
            SetVersion((MicroPdf417Version)(version + 1));
            return true;
        }
        return false;
    }
}

internal sealed class Pdf417Renderer : BarcodeSymbology
{
    /// <summary>
    /// One flag per row, set in BuildSymbol when that row's pattern was reversed. BuildSeparator
    /// uses it to undo the reversal and then redo it.
    /// </summary>
    private bool[] reversedRows;

    /// <summary>
    /// Elements per row. SetBarCount accepts only even values from 2 to 22, and half of the value
    /// is the number of pairs per row.
    /// </summary>
    private int barCount = 4;

    public Pdf417Renderer()
    {
    }

    public int GetBarCount()
    {
        return barCount;
    }

    public void SetBarCount(int value)
    {
        if ((value >= 2) && (value <= 22) && (value % 2 == 0))
        {
            barCount = value;
        }
        else
        {
            throw new System.ArgumentOutOfRangeException();
        }
    }

    protected override void BuildSymbol()
    {
        rawInput = Code128Barcode.Caption(Content());
        rowModulus = barCount;
        int row;
        double top;
        double margin;
        BarcodeBase composite;
        string segment;
        int m, rowCount, n;
        string lowerSeparator;
        string pattern;
        int pairsPerRow;
        string[] rows;
        double separatorHeight;
        int index;
        string firstRow;
        BarLayout linearLayout;
        int rowLength;
        bool toggle, shifted;
        string widths;
        string upperSeparator;
        System.Text.StringBuilder middleSeparator;
        int position;
        bool alternate;
        double left;
        int rowLen;
        double compositeHeight;
        ElementBounds bar;
        bool isLast;
        int segmentIndex, segmentStart;
        double offsetX;
        BarcodeBounds compositeBounds;
        string caption = BuildCodeString();
        pattern = BuildRowPattern(caption, false);
        // Drops two characters from each end of the full pattern, leaving only the pair data that
        // is split into rows below.
        pattern = pattern.Substring(2, pattern.Length - 4);
        // A composite needs at least two pairs per row, so a width of 2 is raised to 4. This
        // changes the stored field for later calls.
        if (hasComposite && this.barCount == 2)
        {
            this.barCount = 4;
        }
        pairsPerRow = this.barCount / 2;
        // Ceiling division: 5 pairs with 2 per row give 3 rows.
        rowCount = selectedSequence.Length / pairsPerRow;
        if (selectedSequence.Length % pairsPerRow > 0)
        {
            rowCount++;
        }
        reversedRows = new bool[rowCount];
        rows = new string[rowCount];
        row = 0;
        shifted = false;
        int perRow = pairsPerRow;
        int total = selectedSequence.Length;
        // Each pair takes 15 + 2 × 17 = 49 modules, the same step BuildSeparator uses between
        // finder windows. Two pairs per row give 98 characters.
        rowLength = pairsPerRow * 15 + pairsPerRow * 2 * 17;
        for (row = 0; row < rowCount; row++)
        {
            // Every row except the last takes exactly rowLength characters. The last row takes
            // whatever remains and can be shorter.
            if (row * rowLength + rowLength < pattern.Length)
            {
                segment = pattern.Substring(row * rowLength, rowLength);
                isLast = false;
            }
            else
            {
                segment = pattern.Substring(row * rowLength);
                isLast = true;
            }
            // When rows hold an even number of pairs, every second row is reversed. If the last
            // row is one of those and holds an odd number of pairs, it is marked shifted instead
            // of reversed.
            if (pairsPerRow % 2 == 0 & (row + 1) % 2 == 0)
            {
                if (row == rowCount - 1)
                {
                    if (isLast && (total - row * perRow) % 2 != 0)
                    {
                        shifted = true;
                    }
                    else
                    {
                        segment = UnitConverter.ReverseString(segment);
                        reversedRows[row] = true;
                    }
                }
                else
                {
                    segment = UnitConverter.ReverseString(segment);
                    reversedRows[row] = true;
                }
            }
            // The prefix depends on whether the row index is odd and the row is not shifted; the
            // suffix depends on the row's last character. A shifted row also gets one extra
            // leading character.
            if ((row + 1) % 2 == 0 & !shifted)
            {
                segment = ResourceStrings.GetString(1721527051) + segment;
            }
            else
            {
                segment = ResourceStrings.GetString(1721528010) + segment;
            }
            if (segment.EndsWith(ResourceStrings.GetString(1721524079)))
            {
                segment = segment + ResourceStrings.GetString(1721527051);
            }
            else
            {
                segment = segment + ResourceStrings.GetString(1721528010);
            }
            if (shifted)
            {
                segment = ResourceStrings.GetString(1721524079) + segment;
            }
            rows[row] = segment;
        }
        top = 0;
        // Separator lines are one narrow width tall. With a non-zero margin, that margin is added
        // to the width or height of drawn modules. With zero margin, AppendBar draws every module
        // directly.
        separatorHeight = NarrowWidth();
        margin = Margin();
        for (row = 0; row < rowCount; row++)
        {
            rowLen = rows[row].Length;
            // In the widths string each '0' advances one narrow width, and each digit draws a bar
            // that many narrow widths wide (character minus 48).
            widths = ToWidths(rows[row]);
            // Each row and each separator line starts one narrow width left of the origin.
            Cursor(-NarrowWidth());
            for (index = 0; index < widths.Length; index++)
            {
                if (widths[index] >= '1')
                {
                    bars.GetBars().Add(new ElementBounds(Cursor(), top, NarrowWidth() * (widths[index] - 48) + margin, Height()));
                    Cursor(Cursor() + NarrowWidth() * (widths[index] - 48));
                }
                else
                {
                    Cursor(Cursor() + NarrowWidth());
                }
            }
            top = top + Height();
            // Three separator lines are drawn between each pair of neighbouring rows: one derived
            // from the row above, one alternating middle line, and one derived from the row below.
            if (row < rowCount - 1)
            {
                upperSeparator = BuildSeparator(true, rows[row], row, false);
                Cursor(-NarrowWidth());
                for (n = 0; n < rowLen; n++)
                {
                    if (margin == 0)
                    {
                        AppendBar(upperSeparator[n] == '1', NarrowWidth(), separatorHeight, top);
                    }
                    else
                    {
                        if (upperSeparator[n] == '1')
                        {
                            // With a margin, every dark module extends up by the margin. Inside a
                            // run of dark modules the width stays normal, and only the last module
                            // of the run is widened by the margin.
                            if (n < rowLen - 1 && upperSeparator[n + 1] == '1')
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top - Margin(), NarrowWidth(), NarrowWidth() + margin));
                            }
                            else
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top - Margin(), NarrowWidth() + margin, NarrowWidth() + margin));
                            }
                        }
                        Cursor(Cursor() + NarrowWidth());
                    }
                }
                top = top + separatorHeight;
                // The middle line starts at module 4 and leaves four modules free at each end,
                // alternating from light. middleSeparator records the same alternation as text, so
                // the lower line can check which middle modules are dark.
                Cursor(NarrowWidth() * 4 - NarrowWidth());
                toggle = false;
                middleSeparator = new System.Text.StringBuilder(ResourceStrings.GetString(1721519685));
                for (position = 4; position < rowLen - 4; position++)
                {
                    if (margin == 0)
                    {
                        AppendBar(toggle, NarrowWidth(), separatorHeight, top);
                    }
                    else
                    {
                        if (toggle)
                        {
                            if (upperSeparator[position] == '1')
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top, NarrowWidth() + margin, NarrowWidth()));
                            }
                            else
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top - margin, NarrowWidth() + margin, NarrowWidth() + margin));
                            }
                        }
                        Cursor(Cursor() + NarrowWidth());
                    }
                    toggle = !toggle;
                    middleSeparator.Append(toggle ? ResourceStrings.GetString(1721519645) : ResourceStrings.GetString(1721524079));
                }
                middleSeparator.Append(ResourceStrings.GetString(1721527295));
                top = top + separatorHeight;
                // The lower line is built from the next row. The shifted flag applies only when
                // that next row is the last one.
                lowerSeparator = BuildSeparator(false, rows[row + 1], row + 1, row + 1 != rowCount - 1 ? false : shifted);
                Cursor(-NarrowWidth());
                for (m = 0; m < lowerSeparator.Length; m++)
                {
                    if (margin == 0)
                    {
                        AppendBar(lowerSeparator[m] == '1', NarrowWidth(), separatorHeight, top);
                    }
                    else
                    {
                        // Where the middle line is also dark, the lower line's module keeps its
                        // own top; otherwise it extends up by the margin. Its width grows by the
                        // margin only at the end of a dark run or where the next middle module is
                        // light.
                        if (lowerSeparator[m] == '1')
                        {
                            if (middleSeparator[m] == '1')
                            {
                                if (m < lowerSeparator.Length - 1 && lowerSeparator[m + 1] == '1')
                                {
                                    if (middleSeparator[m + 1] == '1')
                                    {
                                        bars.GetBars().Add(new ElementBounds(Cursor(), top, NarrowWidth(), NarrowWidth()));
                                    }
                                    else
                                    {
                                        bars.GetBars().Add(new ElementBounds(Cursor(), top, NarrowWidth() + margin, NarrowWidth()));
                                        bars.GetBars().Add(new ElementBounds(Cursor() + NarrowWidth() + margin, top - margin, System.Math.Abs(margin), NarrowWidth() + margin));
                                    }
                                }
                                else
                                {
                                    bars.GetBars().Add(new ElementBounds(Cursor(), top, NarrowWidth() + margin, NarrowWidth()));
                                }
                            }
                            else if (m < lowerSeparator.Length - 1 && lowerSeparator[m + 1] == '1')
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top - margin, NarrowWidth(), NarrowWidth() + margin));
                            }
                            else
                            {
                                bars.GetBars().Add(new ElementBounds(Cursor(), top - margin, NarrowWidth() + margin, NarrowWidth() + margin));
                            }
                        }
                        Cursor(Cursor() + NarrowWidth());
                    }
                }
                top = top + separatorHeight;
            }
        }
        if (ShowGuard())
        {
            // Content that matches this pattern is captioned through Ean13CheckDigit after every
            // 'È' is removed; all other content goes through AppendDigits.
            if (System.Text.RegularExpressions.Regex.IsMatch(Content(), ResourceStrings.GetString(1721528085)))
            {
                Caption(Code128Barcode.Ean13CheckDigit(Content().Replace('È'.ToString(), string.Empty)));
            }
            else
            {
                Caption(Code128Barcode.AppendDigits(Content()));
            }
        }
        // compositeType selects the add-on kind: 1 tries the other composite generator first, and any failure
        // there falls back to the compact stacked block (compositeType becomes 2).
        if (compositeType > 0)
        {
            composite = null;
            if (compositeType == 1)
            {
                try
                {
                    // CurrentStage here, and Columns in the fallback, both take CodeVersion, so
                    // the subclass's version value also sets up the composite.
                    composite = new SequenceGenerator();
                    ((SequenceGenerator)composite).CurrentStage = CodeVersion;
                    composite.Content(compositeData);
                    composite.NarrowWidth(NarrowWidth());
                    composite.WideRatio(WideRatio());
                    composite.Build();
                }
                catch
                {
                    compositeType = 2;
                }
            }
            if (compositeType == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).Columns = CodeVersion;
                composite.Content(compositeData);
                composite.NarrowWidth(NarrowWidth());
                composite.WideRatio(WideRatio());
                composite.Build();
            }
            // Nothing is stacked if the composite produced no bars. Otherwise the linear bars are
            // set aside, the composite bars shift right by one narrow width, and the linear bars
            // move down below the composite.
            if (composite.GetBars().GetBars().Count > 0)
            {
                firstRow = rows[0];
                alternate = false;
                linearLayout = new BarLayout();
                linearLayout.GetBars().AddRange(GetBars().GetBars());
                GetBars().GetBars().Clear();
                compositeBounds = composite.GetBars().GetBounds();
                linearLayout.GetBounds();
                offsetX = NarrowWidth();
                compositeHeight = compositeBounds.Height();
                for (row = 0; row < composite.GetBars().GetBars().Count; row++)
                {
                    bar = composite.GetBars().GetBars()[row];
                    bar.Left(bar.Left() + offsetX);
                    composite.GetBars().GetBars()[row] = bar;
                }
                GetBars().GetBars().AddRange(composite.GetBars().GetBars());
                for (row = 0; row < linearLayout.GetBars().Count; row++)
                {
                    bar = linearLayout.GetBars()[row];
                    bar.Top(bar.Top() + (compositeHeight + NarrowWidth()));
                    linearLayout.GetBars()[row] = bar;
                }
                GetBars().GetBars().AddRange(linearLayout.GetBars());
                // A separator between the composite and the linear part is drawn at height
                // compositeHeight. It follows the first row, starts three narrow widths in, skips
                // four modules at each end, and places dark squares under light modules.
                left = 3 * NarrowWidth();
                segmentIndex = -1;
                segmentStart = -1;
                for (row = 4; row < firstRow.Length - 4; row++)
                {
                    // A finder window opens every 49 modules, starting at module 19. Over its 16
                    // modules, the first light module after a dark one gets a square, then every
                    // other light module. Outside the windows every light module gets a square.
                    if ((row - 19) % 49 == 0)
                    {
                        segmentIndex++;
                        segmentStart = row;
                    }
                    if (row > 18 && row - segmentStart <= 15)
                    {
                        if (firstRow[row] == '0' & firstRow[row - 1] == '1')
                        {
                            alternate = true;
                        }
                        if (firstRow[row] == '0')
                        {
                            if (alternate)
                            {
                                GetBars().GetBars().Add(new ElementBounds(left, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                            }
                        }
                        if (firstRow[row] == '0')
                        {
                            alternate = !alternate;
                        }
                    }
                    else if (firstRow[row] == '0')
                    {
                        GetBars().GetBars().Add(new ElementBounds(left, compositeHeight, NarrowWidth(), NarrowWidth(), true));
                    }
                    left = left + NarrowWidth();
                }
            }
        }
    }

    /// <summary>
    /// Derives a separator line from one row. Outside the finder windows each module is the inverse
    /// of the row's module. A reversed row is first restored and the result is reversed back, so
    /// windows are counted from the row's logical start.
    /// </summary>
    private string BuildSeparator(bool upper, string row, int rowIndex, bool shifted)
    {
        int i;
        System.Text.StringBuilder separator;
        int finderStart, k, pairIndex;
        string source;
        bool dark;
        int finderEnd;
        bool reversed;
        int length;
        int pairs = this.barCount / 2;
        pairIndex = rowIndex * pairs;
        reversed = reversedRows[rowIndex];
        if (reversed)
        {
            source = UnitConverter.ReverseString(row);
        }
        else
        {
            source = row;
        }
        separator = new System.Text.StringBuilder();
        length = source.Length;
        // The window is 13 modules long and starts at 19 or 21, depending on the sequence value of
        // the row's first pair, plus 1 when shifted. Later windows follow every 49 modules.
        // Example: value 1, not shifted gives windows at 19 to 31 and 68 to 80.
        finderStart = ((selectedSequence[pairIndex] == 1) ? 19 : 21) + (shifted ? 1 : 0);
        finderEnd = finderStart + 12;
        dark = true;
        for (i = 0; i < length; i++)
        {
            if (i < finderStart || i > finderEnd)
            {
                separator.Append(source[i] == '1' ? '0' : '1');
                if (i > finderEnd)
                {
                    finderStart = finderStart + 49;
                    pairIndex = pairIndex + 1;
                    if (pairIndex < selectedSequence.Length)
                    {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else 
            {
                // Inside a window, dark row modules become light, and light modules alternate dark
                // and light, starting dark again after each dark module.
                if (source[i] == '1')
                {
                    separator.Append('0');
                    dark = true;
                }
                else
                {
                    separator.Append(dark ? '1' : '0');
                    dark = !dark;
                }
            }
        }
        // The first and last four modules are always forced light, which requires a row at least
        // four characters long.
        for (k = 0; k < 4; k++)
        {
            separator[k] = '0';
            separator[length - (k + 1)] = '0';
        }
        if (reversed)
        {
            return UnitConverter.ReverseString(separator.ToString());
        }
        return separator.ToString();
    }

    /// <summary>
    /// Collapses each run of '1' into its length while keeping every '0'. Example: "0110111"
    /// becomes "0203".
    /// </summary>
    private string ToWidths(string pattern)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int run = 0;
        for (int i = 0; i < pattern.Length; i++)
        {
            if (pattern[i] == '0')
            {
                if (run > 0)
                {
                    result.Append(run.ToString());
                    run = 0;
                }
                result.Append('0');
            }
            else 
            {
                run = run + 1;
            }
        }
        if (run > 0)
        {
            result.Append(run.ToString());
        }
        return result.ToString();
    }
}
