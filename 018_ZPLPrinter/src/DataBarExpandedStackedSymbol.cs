/*
 * Draws a stacked expanded DataBar symbol. The base class's bit pattern is cut into rows of
 * pairsPerRow groups of 49 modules. Each row is framed with leading and trailing strings, some
 * rows are reversed, and the rows are drawn as bars with three one-module separator rows between
 * neighbours. BuildSeparator derives the top and bottom separators from the adjacent rows, while
 * the middle separator alternates. With a composite level set, another encoder renders a component
 * above the rows, joined to the first row by one more separator line.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class DataBarExpandedStackedSymbol : DataBarExpandedSymbol
{
    private bool[] rowReversed;
    /// <summary>
    /// SetBarWidth keeps this an even value from 2 to 22; Render halves it to get pairsPerRow, and
    /// each pair covers 49 modules.
    /// </summary>
    private int segmentsPerRow = 4;

    public DataBarExpandedStackedSymbol()
    {
    }

    public int GetBarWidth()
    {
        return segmentsPerRow;
    }

    /// <summary>
    /// Only even values from 2 to 22 are accepted; for example, 6 is stored, while 5 or 24 throws.
    /// </summary>
    public void SetBarWidth(int value)
    {
        if (value >= 2 && value <= 22 && value % 2 == 0)
        {
            segmentsPerRow = value;
            return;
        }
        throw new ArgumentOutOfRangeException(StringTable.Get(-1373938819), StringTable.Get(-1373938922));
    }

    protected override void Render()
    {
        encodedText = Code128Encoder.ExpandBracketCodes(Content);
        rowSegments = segmentsPerRow;

        int i;
        double y;
        string rowPattern;
        bool lastRowShifted = false;

        string encodedData = GetEncodedData();
        string pattern = GetBinaryPattern(encodedData, false);
        // Drops the first two and last two characters of the full pattern; each row gets its own
        // leading and trailing strings below.
        pattern = pattern.Substring(2, pattern.Length - 4);
        // With a composite component, a width of 2 becomes 4, and the field keeps that value,
        // which BuildSeparator also reads.
        if (hasCompositeComponent)
        {
            if (segmentsPerRow == 2)
            {
                segmentsPerRow = 4;
            }
        }
        int pairsPerRow = segmentsPerRow / 2;
        // The row count is segments.Length / pairsPerRow, rounded up; with pairsPerRow 2 and 5
        // entries in segments, that gives 3 rows.
        int rowCount = segments.Length / pairsPerRow;
        if (segments.Length % pairsPerRow > 0)
        {
            rowCount++;
        }
        GetAttributes().Add(StringTable.Get(-1373938897), rowCount);
        rowReversed = new bool[rowCount];
        string[] rows = new string[rowCount];
        // 15 + 2 × 17 = 49 modules per pair, so pairsPerRow 2 gives 98 pattern characters per row.
        int rowWidth = pairsPerRow * 15 + pairsPerRow * 2 * 17;
        for (i = 0; i < rowCount; i++)
        {
            bool isLastChunk;
            // Every row but the last takes exactly rowWidth characters; the last takes the
            // remainder, which may be shorter.
            if (i * rowWidth + rowWidth < pattern.Length)
            {
                rowPattern = pattern.Substring(i * rowWidth, rowWidth);
                isLastChunk = false;
            }
            else
            {
                rowPattern = pattern.Substring(i * rowWidth);
                isLastChunk = true;
            }
            // When pairsPerRow is even, every second row (counting from 1) is reversed, and
            // rowReversed lets BuildSeparator undo this. A final short row with an odd number of
            // remaining segments entries stays forward and sets lastRowShifted instead. For
            // example, with pairsPerRow 2 and 3 segments, row 1 has 3 - 2 = 1 left and is shifted.
            if (pairsPerRow % 2 == 0 && (i + 1) % 2 == 0)
            {
                if (i == rowCount - 1)
                {
                    if (isLastChunk && (segments.Length - i * pairsPerRow) % 2 != 0)
                    {
                        lastRowShifted = true;
                    }
                    else
                    {
                        rowPattern = UnitConverter.ReverseString(rowPattern);
                        rowReversed[i] = true;
                    }
                }
                else
                {
                    rowPattern = UnitConverter.ReverseString(rowPattern);
                    rowReversed[i] = true;
                }
            }
            if ((i + 1) % 2 == 0 && !lastRowShifted)
            {
                rowPattern = StringTable.Get(-1373934969) + rowPattern;
            }
            else
            {
                rowPattern = StringTable.Get(-1373939516) + rowPattern;
            }
            if (rowPattern.EndsWith(StringTable.Get(-1373932764)))
            {
                rowPattern += StringTable.Get(-1373934969);
            }
            else
            {
                rowPattern += StringTable.Get(-1373939516);
            }
            // A shifted last row gets one more leading string, and the same flag makes
            // BuildSeparator move its window start by one.
            if (lastRowShifted)
            {
                rowPattern = StringTable.Get(-1373932764) + rowPattern;
            }
            rows[i] = rowPattern;
        }

        y = 0d;
        // Separator rows are one module tall. GetScale is added to bar widths and heights as an
        // adjustment, and a zero value selects plain per-module drawing.
        double separatorHeight = GetModuleWidth();
        double widthReduction = GetScale();
        for (i = 0; i < rowCount; i++)
        {
            int rowLength = rows[i].Length;
            // Drawing starts one module left of zero so each character lands on its own module.
            string runLengths = ToRunLengths(rows[i]);
            SetX(-GetModuleWidth());
            for (int k = 0; k < runLengths.Length; k++)
            {
                // A digit n is a dark run n modules wide, drawn GetBarWidthRatio high and widened
                // by widthReduction; a '0' only advances x by one module.
                if (runLengths[k] >= '1')
                {
                    GetCanvas().GetBars().Add(new Bar(GetX(), y, GetModuleWidth() * (runLengths[k] - '0') + widthReduction, GetBarWidthRatio()));
                    SetX(GetX() + GetModuleWidth() * (runLengths[k] - '0'));
                }
                else
                {
                    SetX(GetX() + GetModuleWidth());
                }
            }
            y += GetBarWidthRatio();
            // Separators go only between rows: top from this row, middle alternating, bottom from
            // the next row, each adding separatorHeight to y.
            if (i < rowCount - 1)
            {
                string topSeparator = BuildSeparator(true, rows[i], i, false);
                SetX(-GetModuleWidth());
                for (int k = 0; k < rowLength; k++)
                {
                    if (widthReduction == 0d)
                    {
                        AddModule(topSeparator[k] == '1', GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        // With a nonzero adjustment, each dark module is its own bar raised by
                        // GetScale, widened only when the next module is light.
                        if (topSeparator[k] == '1')
                        {
                            if (k < rowLength - 1 && topSeparator[k + 1] == '1')
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y - GetScale(), GetModuleWidth(), GetModuleWidth() + widthReduction));
                            }
                            else
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y - GetScale(), GetModuleWidth() + widthReduction, GetModuleWidth() + widthReduction));
                            }
                        }
                        SetX(GetX() + GetModuleWidth());
                    }
                }
                y += separatorHeight;

                // The middle separator covers modules 4 through rowLength - 5 and starts light.
                // middleSeparator holds the same sequence after a fixed leading string, so the
                // bottom pass can index it by module position.
                SetX(GetModuleWidth() * 4d - GetModuleWidth());
                bool dark = false;
                StringBuilder middleSeparator = new StringBuilder(StringTable.Get(-1373929840));
                for (int k = 4; k < rowLength - 4; k++)
                {
                    if (widthReduction == 0d)
                    {
                        AddModule(dark, GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        if (dark)
                        {
                            if (topSeparator[k] == '1')
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y, GetModuleWidth() + widthReduction, GetModuleWidth()));
                            }
                            else
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y - widthReduction, GetModuleWidth() + widthReduction, GetModuleWidth() + widthReduction));
                            }
                        }
                        SetX(GetX() + GetModuleWidth());
                    }
                    dark = !dark;
                    middleSeparator.Append(dark ? StringTable.Get(-1373929908) : StringTable.Get(-1373932764));
                }
                middleSeparator.Append(StringTable.Get(-1373936763));
                y += separatorHeight;

                // The shifted flag applies only when the next row is the last one and was marked
                // lastRowShifted.
                string bottomSeparator = BuildSeparator(false, rows[i + 1], i + 1, i + 1 == rowCount - 1 & lastRowShifted);
                SetX(-GetModuleWidth());
                for (int k = 0; k < bottomSeparator.Length; k++)
                {
                    if (widthReduction == 0d)
                    {
                        AddModule(bottomSeparator[k] == '1', GetModuleWidth(), separatorHeight, y);
                    }
                    else
                    {
                        // With a nonzero adjustment, the bar shape follows the middle separator
                        // above. A dark module under a dark middle module keeps its height. Where
                        // the middle row turns light while the bottom stays dark, a filler bar
                        // |widthReduction| wide is added.
                        if (bottomSeparator[k] == '1')
                        {
                            if (middleSeparator[k] == '1')
                            {
                                if (k < bottomSeparator.Length - 1 && bottomSeparator[k + 1] == '1')
                                {
                                    if (middleSeparator[k + 1] == '1')
                                    {
                                        GetCanvas().GetBars().Add(new Bar(GetX(), y, GetModuleWidth(), GetModuleWidth()));
                                    }
                                    else
                                    {
                                        GetCanvas().GetBars().Add(new Bar(GetX(), y, GetModuleWidth() + widthReduction, GetModuleWidth()));
                                        GetCanvas().GetBars().Add(new Bar(GetX() + GetModuleWidth() + widthReduction, y - widthReduction, Math.Abs(widthReduction), GetModuleWidth() + widthReduction));
                                    }
                                }
                                else
                                {
                                    GetCanvas().GetBars().Add(new Bar(GetX(), y, GetModuleWidth() + widthReduction, GetModuleWidth()));
                                }
                            }
                            else if (k < bottomSeparator.Length - 1 && bottomSeparator[k + 1] == '1')
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y - widthReduction, GetModuleWidth(), GetModuleWidth() + widthReduction));
                            }
                            else
                            {
                                GetCanvas().GetBars().Add(new Bar(GetX(), y - widthReduction, GetModuleWidth() + widthReduction, GetModuleWidth() + widthReduction));
                            }
                        }
                        SetX(GetX() + GetModuleWidth());
                    }
                }
                y += separatorHeight;
            }
        }

        // Content matching the caption pattern has its 'È' characters removed and function markers
        // expanded; other content has bracket codes contracted.
        if (GetShowCaption())
        {
            if (Regex.IsMatch(Content, StringTable.Get(-1373939014)))
            {
                SetHumanReadableText(Code128Encoder.ExpandFunctionMarkers(Content.Replace('È'.ToString(), string.Empty)));
            }
            else
            {
                SetHumanReadableText(Code128Encoder.ContractBracketCodes(Content));
            }
        }

        // Level 1 tries FullPageLayout and falls back to level 2 (BlockEncoder) when configuring
        // or validating it throws. Either way, the composite's attributes are copied into this
        // symbol's attributes.
        if (CompositeLevel > 0)
        {
            BarcodeBase3 composite = null;
            if (CompositeLevel == 1)
            {
                try
                {
                    composite = new FullPageLayout();
                    ((FullPageLayout)composite).Options = GetCompositeOptions();
                    composite.Content = compositeData;
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetMagnification(GetMagnification());
                    composite.Validate();
                    if (composite.GetAttributes().Count > 0)
                    {
                        foreach (object key in composite.GetAttributes().Keys)
                        {
                            GetAttributes().Add(key, composite.GetAttributes()[key]);
                        }
                    }
                }
                catch
                {
                    CompositeLevel = 2;
                }
            }
            if (CompositeLevel == 2)
            {
                composite = new BlockEncoder();
                ((BlockEncoder)composite).Density = GetCompositeOptions();
                composite.Content = compositeData;
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetMagnification(GetMagnification());
                composite.Validate();
                if (composite.GetAttributes().Count > 0)
                {
                    foreach (object key in composite.GetAttributes().Keys)
                    {
                        GetAttributes().Add(key, composite.GetAttributes()[key]);
                    }
                }
            }
            // The composite is moved one module right. The linear rows are moved down by the
            // composite height plus one module, leaving a one-module band for the separator drawn
            // next.
            if (composite.GetCanvas().GetBars().Count > 0)
            {
                string firstRow = rows[0];
                bool inSpace = false;
                BarGroup linearBars = new BarGroup();
                linearBars.GetBars().AddRange(GetCanvas().GetBars());
                GetCanvas().GetBars().Clear();
                BarMetrics compositeMetrics = composite.GetCanvas().GetSize();
                linearBars.GetSize();
                double moduleWidth = GetModuleWidth();
                double compositeHeight = compositeMetrics.GetHeight();
                Bar bar;
                for (i = 0; i < composite.GetCanvas().GetBars().Count; i++)
                {
                    bar = composite.GetCanvas().GetBars()[i];
                    bar.SetX(bar.GetX() + moduleWidth);
                    composite.GetCanvas().GetBars()[i] = bar;
                }
                GetCanvas().GetBars().AddRange(composite.GetCanvas().GetBars());
                for (i = 0; i < linearBars.GetBars().Count; i++)
                {
                    bar = linearBars.GetBars()[i];
                    bar.SetY(bar.GetY() + (compositeHeight + GetModuleWidth()));
                    linearBars.GetBars()[i] = bar;
                }
                GetCanvas().GetBars().AddRange(linearBars.GetBars());
                // This separator spans first-row modules 4 to length - 5 at y = compositeHeight,
                // starting at x = 3 modules. Windows start at 19, 68, 117 and so on, and cover 16
                // modules each. Inside a window, light modules alternate drawn and skipped,
                // restarting as drawn after each dark module. Outside a window, every light module
                // is drawn.
                double x = 3d * GetModuleWidth();
                int finderStart = -1;
                for (i = 4; i < firstRow.Length - 4; i++)
                {
                    if ((i - 19) % 49 == 0)
                    {
                        finderStart = i;
                    }
                    if (i > 18 && i - finderStart <= 15)
                    {
                        if (firstRow[i] == '0' && firstRow[i - 1] == '1')
                        {
                            inSpace = true;
                        }
                        if (firstRow[i] == '0' & inSpace)
                        {
                            GetCanvas().GetBars().Add(new Bar(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                        if (firstRow[i] == '0')
                        {
                            inSpace = !inSpace;
                        }
                    }
                    else if (firstRow[i] == '0')
                    {
                        GetCanvas().GetBars().Add(new Bar(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    x += GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Works on the row in forward orientation: a reversed row is reversed first, and the result is
    /// reversed back. Outside each 13-module window every module is inverted. Inside a window, dark
    /// modules become light, and light ones alternate, starting dark after each dark module.
    /// </summary>
    private string BuildSeparator(bool isTop, string row, int rowIndex, bool shifted)
    {
        int pairsPerRow = segmentsPerRow / 2;
        int segmentIndex = rowIndex * pairsPerRow;
        bool reversed = rowReversed[rowIndex];
        string source;
        if (reversed)
        {
            source = UnitConverter.ReverseString(row);
        }
        else
        {
            source = row;
        }
        StringBuilder separator = new StringBuilder();
        int length = source.Length;
        // The first window starts at 19, or at 21 when segments[segmentIndex] is not 1, plus 1 for
        // a shifted row; for example, 19 gives windows 19..31, then 68..80. Once segments run out,
        // finderEnd stops moving, so the rest of the row is simply inverted.
        int finderStart = (segments[segmentIndex] == 1 ? 19 : 21) + (shifted ? 1 : 0);
        int finderEnd = finderStart + 12;
        bool light = true;
        for (int k = 0; k < length; k++)
        {
            if (k < finderStart || k > finderEnd)
            {
                separator.Append(source[k] == '1' ? '0' : '1');
                if (k > finderEnd)
                {
                    finderStart += 49;
                    segmentIndex++;
                    if (segmentIndex < segments.Length)
                    {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else if (source[k] == '1')
            {
                separator.Append('0');
                light = true;
            }
            else
            {
                separator.Append(light ? '1' : '0');
                light = !light;
            }
        }
        // The four outermost modules at each end are always light.
        for (int k = 0; k < 4; k++)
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
    /// Each '0' stays '0' and each run of '1's becomes its length; for example, 0110001 becomes
    /// 020001.
    /// </summary>
    private string ToRunLengths(string pattern)
    {
        StringBuilder result = new StringBuilder();
        int run = 0;
        for (int k = 0; k < pattern.Length; k++)
        {
            if (pattern[k] == '0')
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
                run++;
            }
        }
        if (run > 0)
        {
            result.Append(run.ToString());
        }
        return result.ToString();
    }
}
