/// <summary>
/// Stacked variant of the expanded barcode. The encoded pattern is cut into rows of columnCount / 2
/// segments, every second row may be mirrored, and three one-module lines are drawn between
/// adjacent rows.
/// Ported from part 007; SetSegments takes the column count Options passes.
/// </summary>
internal sealed class GS1DataBarExpandedStackedBarcode : GS1DataBarExpandedBarcode
{
    /// <summary>
    /// Per row, whether BuildSymbol mirrored that row's bits; BuildSeparator reads it to undo the
    /// mirror before locating the finders, then mirrors its result back.
    /// </summary>
    private bool[] reversedRows;
    /// <summary>
    /// Segments per stacked row, always even; half of it is the number of finder pairs placed in a
    /// row.
    /// </summary>
    private int columnCount = 4;

    public GS1DataBarExpandedStackedBarcode()
    {
    }

    public int GetColumnCount()
    {
        return columnCount;
    }

    /// <summary>
    /// Only even counts from 2 to 22 are accepted. For example, 6 gives three pairs per row, and 5
    /// or 24 throws.
    /// </summary>
    public void SetSegments(int value)
    {
        if (value >= 2 && value <= 22 && value % 2 == 0)
        {
            columnCount = value;
            return;
        }

        throw new System.ArgumentOutOfRangeException(ResourceStrings2.GetString(1460776422), ResourceStrings2.GetString(1460776435));
    }

    protected override void BuildSymbol()
    {
        normalizedData = GS1128Barcode.Expand(Code());
        // Setting this before EncodeSegments lets GetCompositeSecurityLevel use the row width
        // (clamped to 2..4) instead of the single-row value of 4.
        stackedColumns = columnCount;
        string encoded = EncodeSegments();
        // The module string starts light because ToBitPattern makes even-indexed elements light.
        // Dropping two modules at each end removes the one-module guard elements "11" that
        // EncodeElements puts on both sides. What is left begins with the check character.
        string pattern = ToBitPattern(encoded, false);
        pattern = pattern.Substring(2, pattern.Length - 4);
        // This runs after EncodeSegments, so it changes only the row split below. The raised count
        // stays in the field, so GetColumnCount and later builds see 4.
        if (hasLinkage)
        {
            if (columnCount == 2)
            {
                columnCount = 4;
            }
        }

        int segmentsPerRow = columnCount / 2;
        // The row count is the ceiling of pairs / pairs per row. For example, 5 pairs at 2 per row
        // gives 3 rows.
        int rowCount = finderValues.Length / segmentsPerRow;
        if (finderValues.Length % segmentsPerRow > 0)
        {
            rowCount++;
        }

        reversedRows = new bool[rowCount];
        string[] rows = new string[rowCount];
        bool shiftedLast = false;
        int totalSegments = finderValues.Length;
        // Each pair takes 49 modules: a 15-module finder and two 17-module characters. With 4
        // columns a row is 98 modules.
        int rowLength = segmentsPerRow * 15 + segmentsPerRow * 2 * 17;
        for (int row = 0; row < rowCount; row++)
        {
            string rowBits;
            bool isLastChunk;
            // A row that ends at or past the pattern's end takes the remainder and is marked as
            // the last chunk. This also applies when the pattern ends exactly on a row boundary.
            if (row * rowLength + rowLength < pattern.Length)
            {
                rowBits = pattern.Substring(row * rowLength, rowLength);
                isLastChunk = false;
            }
            else
            {
                rowBits = pattern.Substring(row * rowLength);
                isLastChunk = true;
            }

            // Mirroring applies only when a row holds an even number of pairs, and only to the
            // second, fourth and later rows. A last row holding an odd number of remaining pairs
            // is left unmirrored and flagged as shifted.
            if (segmentsPerRow % 2 == 0 && (row + 1) % 2 == 0)
            {
                if (row == rowCount - 1)
                {
                    if (isLastChunk && (totalSegments - row * segmentsPerRow) % 2 != 0)
                    {
                        shiftedLast = true;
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

            // The leading bits depend on row parity, so unmirrored rows and mirrored rows begin
            // differently. A shifted last row gets the same prefix as an odd row.
            if ((row + 1) % 2 == 0 && !shiftedLast)
            {
                rowBits = ResourceStrings2.GetString(1460777820) + rowBits;
            }
            else
            {
                rowBits = ResourceStrings2.GetString(1460776321) + rowBits;
            }

            // The trailing bits are chosen from how the row's data ends, not from row parity.
            if (rowBits.EndsWith(ResourceStrings2.GetString(1460767125)))
            {
                rowBits += ResourceStrings2.GetString(1460777820);
            }
            else
            {
                rowBits += ResourceStrings2.GetString(1460776321);
            }

            // A shifted last row gets one more leading string. BuildSeparator receives the shifted
            // flag for this row and moves its finder window one module right to match.
            if (shiftedLast)
            {
                rowBits = ResourceStrings2.GetString(1460767125) + rowBits;
            }

            rows[row] = rowBits;
        }

        double top = 0d;
        // Each of the three lines between rows is one module high.
        double separatorHeight = ModuleWidth();
        double trailingSpace = BarWidthAdjustment();
        for (int row = 0; row < rowCount; row++)
        {
            int rowWidth = rows[row].Length;
            // Each '0' in runs stands for one light module and each digit for a dark run of that
            // many modules. Only dark runs become rectangles.
            string runs = ToRunLengths(rows[row]);
            // Every row and every separator starts from the same x, so their modules line up
            // column for column.
            CurrentX(-ModuleWidth());
            for (int barIndex = 0; barIndex < runs.Length; barIndex++)
            {
                if (runs[barIndex] >= '1')
                {
                    // The bar is widened by BarWidthAdjustment, but x advances only by the run's
                    // nominal width.
                    Layout().Bars().Add(new BoundingRect(CurrentX(), top, ModuleWidth() * (runs[barIndex] - '0') + trailingSpace, BarHeight()));
                    CurrentX(CurrentX() + ModuleWidth() * (runs[barIndex] - '0'));
                }
                else
                {
                    CurrentX(CurrentX() + ModuleWidth());
                }
            }

            top += BarHeight();
            if (row < rowCount - 1)
            {
                // The upper separator is derived from the row just drawn. It sits directly under
                // that row.
                string upperSeparator = BuildSeparator(true, rows[row], row, false);
                CurrentX(-ModuleWidth());
                for (int i = 0; i < rowWidth; i++)
                {
                    // With no width adjustment, each module is drawn as a plain one-module cell.
                    // Otherwise only dark modules are drawn: each is raised by BarWidthAdjustment
                    // and made taller by it, and only the last module of a dark run is widened.
                    if (trailingSpace == 0d)
                    {
                        AddBar(upperSeparator[i] == '1', ModuleWidth(), separatorHeight, top);
                    }
                    else
                    {
                        if (upperSeparator[i] == '1')
                        {
                            if (i < rowWidth - 1 && upperSeparator[i + 1] == '1')
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top - BarWidthAdjustment(), ModuleWidth(), ModuleWidth() + trailingSpace));
                            }
                            else
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top - BarWidthAdjustment(), ModuleWidth() + trailingSpace, ModuleWidth() + trailingSpace));
                            }
                        }

                        CurrentX(CurrentX() + ModuleWidth());
                    }
                }

                top += separatorHeight;
                // The middle line starts at module 4, at the same offset as the loop index. It
                // alternates light and dark, starting light.
                CurrentX(ModuleWidth() * 4d - ModuleWidth());
                bool alternate = false;
                // The mask records which positions of the middle line are dark. It is indexed by
                // the same module position as lowerSeparator so the lower line can tell where it
                // touches a dark middle module.
                System.Text.StringBuilder middleMask = new System.Text.StringBuilder(ResourceStrings2.GetString(1460770924));
                for (int i = 4; i < rowWidth - 4; i++)
                {
                    if (trailingSpace == 0d)
                    {
                        AddBar(alternate, ModuleWidth(), separatorHeight, top);
                    }
                    else
                    {
                        if (alternate)
                        {
                            if (upperSeparator[i] == '1')
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top, ModuleWidth() + trailingSpace, ModuleWidth()));
                            }
                            else
                            {
                                // When the upper separator is light above this module, the dark
                                // middle module is raised by trailingSpace to close the gap.
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top - trailingSpace, ModuleWidth() + trailingSpace, ModuleWidth() + trailingSpace));
                            }
                        }

                        CurrentX(CurrentX() + ModuleWidth());
                    }

                    alternate = !alternate;
                    middleMask.Append(alternate ? ResourceStrings2.GetString(1460770816) : ResourceStrings2.GetString(1460767125));
                }

                middleMask.Append(ResourceStrings2.GetString(1460774584));
                top += separatorHeight;
                // The lower separator comes from the next row. The shifted flag is passed only
                // when that row is the shifted last row.
                string lowerSeparator = BuildSeparator(false, rows[row + 1], row + 1, row + 1 == rowCount - 1 & shiftedLast);
                CurrentX(-ModuleWidth());
                for (int i = 0; i < lowerSeparator.Length; i++)
                {
                    if (trailingSpace == 0d)
                    {
                        AddBar(lowerSeparator[i] == '1', ModuleWidth(), separatorHeight, top);
                    }
                    else
                    {
                        // A dark lower module under a dark middle module keeps its top and grows
                        // only rightwards. Other dark lower modules are raised by trailingSpace to
                        // meet the middle line.
                        if (lowerSeparator[i] == '1')
                        {
                            if (middleMask[i] == '1')
                            {
                                if (i < lowerSeparator.Length - 1 && lowerSeparator[i + 1] == '1')
                                {
                                    if (middleMask[i + 1] == '1')
                                    {
                                        Layout().Bars().Add(new BoundingRect(CurrentX(), top, ModuleWidth(), ModuleWidth()));
                                    }
                                    else
                                    {
                                        Layout().Bars().Add(new BoundingRect(CurrentX(), top, ModuleWidth() + trailingSpace, ModuleWidth()));
                                        // Here a dark run continues into a position where the
                                        // middle line is light. The extra strip, |trailingSpace|
                                        // wide, fills the corner between them.
                                        Layout().Bars().Add(new BoundingRect(CurrentX() + ModuleWidth() + trailingSpace, top - trailingSpace, System.Math.Abs(trailingSpace), ModuleWidth() + trailingSpace));
                                    }
                                }
                                else
                                {
                                    Layout().Bars().Add(new BoundingRect(CurrentX(), top, ModuleWidth() + trailingSpace, ModuleWidth()));
                                }
                            }
                            else if (i < lowerSeparator.Length - 1 && lowerSeparator[i + 1] == '1')
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top - trailingSpace, ModuleWidth(), ModuleWidth() + trailingSpace));
                            }
                            else
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), top - trailingSpace, ModuleWidth() + trailingSpace, ModuleWidth() + trailingSpace));
                            }
                        }

                        CurrentX(CurrentX() + ModuleWidth());
                    }
                }

                top += separatorHeight;
            }
        }

        if (DisplayCode())
        {
            // "È" is (char)200, the character EncodeBits treats as FNC1. It is removed before the
            // markers are converted.
            if (System.Text.RegularExpressions.Regex.IsMatch(Code(), ResourceStrings2.GetString(1460776799)))
            {
                SetDisplayText(GS1128Barcode.ConvertMarkers(Code().Replace("È", string.Empty)));
            }
            else
            {
                SetDisplayText(GS1128Barcode.GroupTokens(Code()));
            }
        }

        // A Pdf417Barcode2 is tried first. Any exception sets mode to 2 for good, so later
        // builds go straight to MicroPdf417Encoder.
        if (mode > 0)
        {
            BarcodeBase composite = null;
            if (mode == 1)
            {
                try
                {
                    composite = new Pdf417Barcode2();
                    ((Pdf417Barcode2)composite).SecurityLevel = GetCompositeSecurityLevel();
                    composite.Code(compositeData);
                    composite.ModuleWidth(ModuleWidth());
                    composite.WideRatio(WideRatio());
                    composite.BuildBarcode();
                }
                catch
                {
                    mode = 2;
                }
            }

            if (mode == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).compactionMode = GetCompositeSecurityLevel();
                composite.Code(compositeData);
                composite.ModuleWidth(ModuleWidth());
                composite.WideRatio(WideRatio());
                composite.BuildBarcode();
            }

            // Merging happens only when the composite produced bars. The composite is placed on
            // top, shifted right by one module. The linear rows are moved down by the composite's
            // height plus one module, and that one-module gap takes the separator row built below.
            if (composite.Layout().Bars().Count > 0)
            {
                string firstRow = rows[0];
                bool toggle = false;
                BarLayout savedLayout = new BarLayout();
                savedLayout.Bars().AddRange(Layout().Bars());
                Layout().Bars().Clear();
                SizeD compositeBounds = composite.Layout().ComputeBounds();
                savedLayout.ComputeBounds();
                double offsetX = ModuleWidth();
                double compositeBottom = compositeBounds.GetHeight();
                BoundingRect box;
                for (int i = 0; i < composite.Layout().Bars().Count; i++)
                {
                    box = composite.Layout().Bars()[i];
                    box.SetLeft(box.GetLeft() + offsetX);
                    composite.Layout().Bars()[i] = box;
                }

                Layout().Bars().AddRange(composite.Layout().Bars());
                for (int i = 0; i < savedLayout.Bars().Count; i++)
                {
                    box = savedLayout.Bars()[i];
                    box.SetTop(box.GetTop() + (compositeBottom + ModuleWidth()));
                    savedLayout.Bars()[i] = box;
                }

                Layout().Bars().AddRange(savedLayout.Bars());
                // The separator row follows the first linear row from module 4 to four modules
                // before the end, at the same start offset as the middle separator.
                double compositeX = 3d * ModuleWidth();
                int finderStart = -1;
                for (int i = 4; i < firstRow.Length - 4; i++)
                {
                    // This marks i = 19, 68, 117 and so on, one finder start per 49-module pair.
                    // Before 19 the window test is false, because finderStart is still -1.
                    if ((i - 19) % 49 == 0)
                    {
                        finderStart = i;
                    }

                    // Inside a finder window, light modules of the first row alternate between
                    // dark and light, restarting as dark after each dark-to-light edge. For
                    // example, "1000" gives dark, light, dark under the three light modules.
                    if (i > 18 && i - finderStart <= 15)
                    {
                        if (firstRow[i] == '0' && firstRow[i - 1] == '1')
                        {
                            toggle = true;
                        }

                        if (firstRow[i] == '0' & toggle)
                        {
                            Layout().Bars().Add(new BoundingRect(compositeX, compositeBottom, ModuleWidth(), ModuleWidth(), true));
                        }

                        if (firstRow[i] == '0')
                        {
                            toggle = !toggle;
                        }
                    }
                    else if (firstRow[i] == '0')
                    {
                        // Outside finder windows, each light module of the first row gets a dark
                        // separator module. This inverts the row.
                        Layout().Bars().Add(new BoundingRect(compositeX, compositeBottom, ModuleWidth(), ModuleWidth(), true));
                    }

                    compositeX += ModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Finder positions are counted on the unmirrored bits. The result is mirrored back so it lines
    /// up with the drawn row.
    /// </summary>
    private string BuildSeparator(bool upper, string bits, int rowIndex, bool shifted)
    {
        int segmentsPerRow = columnCount / 2;
        int finderIndex = rowIndex * segmentsPerRow;
        bool reversed = reversedRows[rowIndex];
        string source;
        if (reversed)
        {
            source = Utilities.Reverse(bits);
        }
        else
        {
            source = bits;
        }

        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int length = source.Length;
        // Only row 0 can start with finder value 1, because every finder sequence has 1 only in
        // first place. That row's finder window starts at module 19, every other row's at 21, and
        // one more when the row is shifted. Each window covers 13 modules.
        int finderStart = (finderValues[finderIndex] == 1 ? 19 : 21) + (shifted ? 1 : 0);
        int finderEnd = finderStart + 12;
        bool toggle = true;
        for (int i = 0; i < length; i++)
        {
            if (i < finderStart || i > finderEnd)
            {
                result.Append(source[i] == '1' ? '0' : '1');
                // After leaving a window, the next one starts 49 modules later. Once the last
                // finder is passed, finderEnd stays put and the rest of the row is simply
                // inverted.
                if (i > finderEnd)
                {
                    finderStart += 49;
                    finderIndex++;
                    if (finderIndex < finderValues.Length)
                    {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else
            {
                // Within the window, dark modules become light and reset the alternation, so the
                // next light module maps to dark.
                if (source[i] == '1')
                {
                    result.Append('0');
                    toggle = true;
                }
                else
                {
                    result.Append(toggle ? '1' : '0');
                    toggle = !toggle;
                }
            }
        }

        // The first and last four modules are always light, whatever the row's bits.
        for (int j = 0; j < 4; j++)
        {
            result[j] = '0';
            result[length - (j + 1)] = '0';
        }

        if (reversed)
        {
            return Utilities.Reverse(result.ToString());
        }

        return result.ToString();
    }

    /// <summary>
    /// Runs of '1' collapse to their count, and each '0' stays as its own '0'. For example,
    /// "0110111" gives "0203".
    /// </summary>
    private string ToRunLengths(string bits)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int run = 0;
        for (int i = 0; i < bits.Length; i++)
        {
            if (bits[i] == '0')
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
