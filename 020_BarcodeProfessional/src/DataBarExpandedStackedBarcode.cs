/// <summary>
/// Lays out a DataBar Expanded symbol in several rows. BuildBars takes the module pattern built by
/// BuildCodeString and cuts it into rows of pairsPerRow 49-module blocks. It reverses or shifts
/// alternate rows and draws each row as rectangles. Between rows it draws three one-module lines:
/// one separator built by BuildSeparator, an alternating line, and another separator. When
/// composite data exists, the composite is drawn on top and the rows move down beneath it. The
/// reversedRows field carries each row's orientation from BuildBars to BuildSeparator.
/// </summary>
internal sealed class DataBarExpandedStackedBarcode : DataBarExpandedSymbol
{
    /// <summary>
    /// Records, per row, whether BuildBars reversed it; BuildSeparator reads this to undo the
    /// reversal and then redo it.
    /// </summary>
    private bool[] reversedRows;

    /// <summary>
    /// Segments per row, two per finder, so the default gives two finders in each row.
    /// </summary>
    private int segmentsPerRow = 4;

    public DataBarExpandedStackedBarcode()
    {
    }

    public int GetSegmentsPerRow()
    {
        return segmentsPerRow;
    }

    /// <summary>
    /// Accepts even values from 2 to 22; any other value throws ArgumentOutOfRangeException and
    /// keeps the old value.
    /// </summary>
    public void SetSegmentsPerRow(int value)
    {
        if (value >=2 && value <=22 && value %2 == 0)
        {
            segmentsPerRow = value;
            return ;
        }

        throw new System.ArgumentOutOfRangeException(ResourceStrings.GetString(-809525323), ResourceStrings.GetString(-809525368));
    }

    protected override void BuildBars()
    {
        // rowModulus must be set before BuildCodeString runs, because its padding adds a block
        // when the character count is one more than a multiple of segmentsPerRow.
        rawInput = Code128Barcode2.ExpandAiData(GetValueText());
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
        BarCollection layout;
        int rowLength;
        bool dark, shiftedLastRow;
        string widths, separator;
        System.Text.StringBuilder middle;
        int n;
        bool flip;
        double x;
        int rowWidth;
        double compositeHeight;
        ModuleRectangle rect;
        bool isLast;
        int finderStart;
        string code = BuildCodeString();
        pattern = EncodeBinaryPattern(code, false);
        // Trims two characters from each end of the pattern; each row then gets its own leading
        // and trailing strings below.
        pattern = pattern.Substring(2, pattern.Length-4);
        // With a composite, two segments per row become four, and segmentsPerRow keeps that value
        // afterwards.
        if (IsComposite)
        {
            if (segmentsPerRow == 2)
            {
                segmentsPerRow = 4;
            }
        }

        pairsPerRow = segmentsPerRow / 2;
        // Rows hold pairsPerRow finders each, rounded up: 7 finders at 2 per row give 3 rows plus
        // 1 for the remainder, so 4 rows.
        rowCount = patternTypes.Length / pairsPerRow;
        if (patternTypes.Length % pairsPerRow >0)
        {
            rowCount ++;
        }

        GetProperties().Add(ResourceStrings.GetString(-809532716), rowCount);
        reversedRows = new bool[rowCount];
        rows = new string[rowCount];
        shiftedLastRow = false;
        int pairs = pairsPerRow;
        int symbolCount = patternTypes.Length;
        // Each pair is one 15-module finder and two 17-module characters, 49 modules in all, so
        // two pairs make 98; BuildSeparator steps by the same 49.
        rowLength = pairsPerRow * 15 + pairsPerRow * 2 * 17;
        row = 0;
        for (; row <rowCount; row ++)
        {
            // A row that would reach or pass the end of the pattern takes everything that is left
            // and is marked as the last row.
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

            // With an even pairsPerRow, every second row is reversed. The last row is shifted
            // instead when it ends the pattern and holds an odd number of finders. For example,
            // with 7 finders at 2 per row, row 3 holds 7 - 6 = 1.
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
                        rowBits = BarcodeHelpers.Reverse(rowBits);
                        reversedRows[row] = true;
                    }
                }
                else
                {
                    rowBits = BarcodeHelpers.Reverse(rowBits);
                    reversedRows[row] = true;
                }
            }

            // Second, fourth and later even-numbered rows that are not shifted get a different
            // leading string from the other rows.
            if ((row + 1) % 2 == 0 && !shiftedLastRow)
            {
                rowBits = ResourceStrings.GetString(-809519725) + rowBits;
            }
            else
            {
                rowBits = ResourceStrings.GetString(-809525689) + rowBits;
            }

            // The trailing string depends on how the row's bits end.
            if (rowBits.EndsWith(ResourceStrings.GetString(-809520134)))
            {
                rowBits = rowBits + ResourceStrings.GetString(-809519725);
            }
            else
            {
                rowBits = rowBits + ResourceStrings.GetString(-809525689);
            }

            // A shifted row gets one more leading string, which moves all its modules right by
            // that string's length.
            if (shiftedLastRow)
            {
                rowBits = ResourceStrings.GetString(-809520134) + rowBits;
            }

            rows[row] = rowBits;
        }
        // RENDER FIRST ROW
        y = 0.0;
        // Separator lines are one module tall.
        separatorHeight = GetModuleWidth();
        gap = GetBarSpacing();
        row = 0;
        for (; row <rowCount; row ++)
        {
            rowWidth = rows[row].Length;
            widths = ToWidths(rows[row]);
            // Each row is drawn from one module left of zero, the same origin the single-row form
            // uses.
            SetXPosition(-GetModuleWidth());
            for (w = 0; w < widths.Length; w ++)
            {
                // ToWidths gives a '0' for each light module and a digit for each dark run. Each
                // run becomes one rectangle that is GetNarrowBar tall and is widened by the bar
                // spacing.
                if (widths[w] >= '1')
                {
                    barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y, GetModuleWidth() * ((byte)widths[w] -48) + gap, GetNarrowBar()));
                    SetXPosition(GetXPosition() + GetModuleWidth() * ((byte)widths[w] - 48));
                }
                else
                {
                    SetXPosition(GetXPosition() + GetModuleWidth());
                }
            }

            y += GetNarrowBar();
            // Between rows come three lines: the separator for this row, an alternating line, and
            // the separator for the next row.
            if (row <rowCount - 1)
            {
                // RENDER SECOND ROW
                separator = BuildSeparator(true, rows[row], row, false);
                SetXPosition(-GetModuleWidth());
                for (m = 0; m < rowWidth; m ++)
                {
                    // Without bar spacing, AddBar handles every module. With spacing, dark modules
                    // are moved up by it and made one spacing taller, and they are widened only at
                    // the end of a dark run.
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
                                barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + gap));
                            }
                            else
                            {
                                barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y - GetBarSpacing(), GetModuleWidth() + gap, GetModuleWidth() + gap));
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }
                }

                y += separatorHeight;
                // RENDER THIRD ROW
                SetXPosition(GetModuleWidth() * 4.0-GetModuleWidth());
                dark = false;
                // middle records the alternating line so the next separator can be compared
                // against it. In gap mode only its dark modules are drawn, reaching up by the gap
                // where the separator above is light.
                middle = new System.Text.StringBuilder(ResourceStrings.GetString(-809521371));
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
                                barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                            }
                            else
                            {
                                barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y - gap, GetModuleWidth() + gap, GetModuleWidth() + gap));
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }

                    dark = !dark;
                    middle.Append(dark ? ResourceStrings.GetString(-809524735) : ResourceStrings.GetString(-809520134));
                }

                middle.Append(ResourceStrings.GetString(-809531602));
                // RENDER FOURTH ROW
                y += separatorHeight;
                // The next row's separator gets the shifted flag only when that row is the last
                // one and was shifted.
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
                        if (nextSeparator[k] == '1')
                        {
                            // In gap mode, each dark module of the lower separator is sized by the
                            // alternating line above it. Where that line is light, the rectangle
                            // reaches up by the gap. Where it is dark, the rectangle stays in its
                            // line and is widened at a run's end. A |gap|-wide piece reaching up
                            // is added when the next alternating module is light.
                            if (middle[k] == '1')
                            {
                                if (k < nextSeparator.Length - 1 && nextSeparator[k + 1] == '1')
                                {
                                    if (middle[k + 1] == '1')
                                    {
                                        barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y, GetModuleWidth(), GetModuleWidth()));
                                    }
                                    else
                                    {
                                        barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                                        barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition() + GetModuleWidth() + gap, y - gap, System.Math.Abs(gap), GetModuleWidth() + gap));
                                    }
                                }
                                else
                                {
                                    barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y, GetModuleWidth() + gap, GetModuleWidth()));
                                }
                            }
                            else
                            {
                                if (k < nextSeparator.Length - 1 && nextSeparator[k + 1] == '1')
                                {
                                    barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y - gap, GetModuleWidth(), GetModuleWidth() + gap));
                                }
                                else
                                {
                                    barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), y - gap, GetModuleWidth() + gap, GetModuleWidth() + gap));
                                }
                            }
                        }

                        SetXPosition(GetXPosition() + GetModuleWidth());
                    }
                }

                y += separatorHeight;
            }
        }

        // Uses the same caption rule as the single-row form.
        if (GetShowChecksum())
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(GetValueText(), ResourceStrings.GetString(-809527060)))
            {
                SetCustomText(Code128Barcode2.ConvertFnc1Markers(GetValueText().Replace('È'.ToString(), string.Empty)));
            }
            else
            {
                SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));
            }
        }

        double offsetX;
        if (CompositeType >0)
        {
            composite = null;
            // CompositeEncoderA is tried first; any exception from it switches CompositeType to 2,
            // and MicroPdf417Encoder3 is used instead.
            if (CompositeType == 1)
            {
                try
                {
                    composite = new CompositeEncoderA();
                    ((CompositeEncoderA)composite).ColumnCount = GetEncodingId();
                    composite.SetValueText(CompositeData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.ResetBarCollection();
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
                    CompositeType = 2;
                }
            }

            if (CompositeType == 2)
            {
                composite = new MicroPdf417Encoder3();
                ((MicroPdf417Encoder3)composite).ColumnCount = GetEncodingId();
                composite.SetValueText(CompositeData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.ResetBarCollection();
                if (composite.GetProperties().Count >0)
                {
                    foreach (object key in composite.GetProperties().Keys)
                    {
                        GetProperties().Add(key, composite.GetProperties()[key]);
                    }
                }
            }

            // The composite goes on top, shifted right by one module. The rows move down by its
            // height plus one module, and the one-module line between them is filled from the
            // first row.
            if (composite.GetBarCollection().GetRectangles().Count >0)
            {
                firstRow = rows[0];
                flip = false;
                layout = new BarCollection();
                layout.GetRectangles().AddRange(GetBarCollection().GetRectangles());
                GetBarCollection().GetRectangles().Clear();
                SymbolMetrics bounds = composite.GetBarCollection().GetSize();
                layout.GetSize();
                offsetX = GetModuleWidth();
                compositeHeight = bounds.GetHeight();
                row = 0;
                for (; row < composite.GetBarCollection().GetRectangles().Count; row ++)
                {
                    rect = composite.GetBarCollection().GetRectangles()[row];
                    rect.SetLeft(rect.GetLeft() + offsetX);
                    composite.GetBarCollection().GetRectangles()[row] = rect;
                }

                GetBarCollection().GetRectangles().AddRange(composite.GetBarCollection().GetRectangles());
                row = 0;
                for (; row < layout.GetRectangles().Count; row ++)
                {
                    rect = layout.GetRectangles()[row];
                    rect.SetTop(rect.GetTop() + (compositeHeight + GetModuleWidth()));
                    layout.GetRectangles()[row] = rect;
                }

                GetBarCollection().GetRectangles().AddRange(layout.GetRectangles());
                // Starts at 3 modules because the first row is drawn from -1 module, which puts
                // its position 4 at 3 modules.
                x = 3.0 * GetModuleWidth();
                finderStart = -1;
                row = 4;
                // Outside finder spans, each light module of the first row becomes a dark
                // separator module. From each finder start (19, 68 and so on), the next 16
                // positions fill their light runs alternately, starting dark after a bar.
                for (; row < firstRow.Length - 4; row ++)
                {
                    if ((row - 19) %49 == 0)
                    {
                        finderStart = row;
                    }

                    if (row >18 && row - finderStart <=15)
                    {
                        if (firstRow[row] == '0' && firstRow[row - 1] == '1')
                        {
                            flip = true;
                        }

                        if (firstRow[row] == '0' & flip)
                        {
                            GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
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
                            GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                    }

                    x = x + GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Builds the one-module line next to a row: each dark module becomes light and each light
    /// module becomes dark. Inside each 13-module finder window the rule differs: dark modules
    /// become light, and runs of light modules alternate. The work is done in encoding order, so a
    /// reversed row is turned back first and the result is reversed again.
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
        // Index in patternTypes of the row's first finder.
        symbol = row * pairs;
        reversed = reversedRows[row];
        if (reversed)
        {
            bits = BarcodeHelpers.Reverse(rowBits);
        }
        else
        {
            bits = rowBits;
        }

        result = new System.Text.StringBuilder();
        length = bits.Length;
        // The first window starts at 19 for a type 1 finder or 21 for type 2, one module later in
        // a shifted row, and spans 13 modules.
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
                    // After a window ends, the next one starts 49 modules on. After the last
                    // finder only finderStart moves, so no further window is entered.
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
                // Inside a window, a dark module gives light and resets the alternation; light
                // modules then give dark, light, dark and so on, so 000100 becomes 101010.
                if (bits[i] == '1')
                {
                    result.Append('0');
                    light = true;
                }
                else
                {
                    result.Append(light ? '1' : '0');
                    light = !light;
                }
            }
        }

        // Forces the first and last four modules of the line to light.
        for (j = 0; j <4; j ++)
        {
            result[j] = '0';
            result[length - (j + 1)] = '0';
        }

        if (reversed)
        {
            return BarcodeHelpers.Reverse(result.ToString());
        }
        else
        {
            return result.ToString();
        }
    }

    /// <summary>
    /// Converts a row to run-length form: each '0' is copied and each run of '1's becomes its
    /// length, so 0110111 gives 0203.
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
