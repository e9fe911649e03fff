/*
 * Lays out a stacked linear symbol from the content, optionally with a two-dimensional component
 * above it. EncodeBars encodes the content into one module string and cuts it into rows of
 * columnCount / 2 segments. It reverses or shifts some rows, adds edge guards, and draws each row
 * from run lengths. Between rows it draws three separator lines, two of them built by
 * BuildSeparator from the neighbouring rows. BuildSeparator reads reversedRows, so it runs only
 * after the first row loop has filled that array.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class DataBarExpandedStackedBarcode: ExpandedStackedBarcode {
    /// <summary>
    /// Holds one flag per row, set when that row's modules were reversed; BuildSeparator uses it to
    /// undo the reversal and then redo it.
    /// </summary>
    private bool[] reversedRows;
    private int columnCount = 4;

    public DataBarExpandedStackedBarcode() {}
    public int GetColumnCount() {
        return columnCount;
    }

    /// <summary>
    /// Accepts only even values from 2 to 22. Values such as 3 or 24 throw
    /// ArgumentOutOfRangeException and leave the old value in place.
    /// </summary>
    public void SetColumnCount(int value) {
        if (value >= 2 && value <= 22 && value % 2 == 0) {
            this.columnCount = value;
        }
        else {
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1988567242), ResourceStrings.GetString(-1988567349));
        }
    }
    protected override void EncodeBars () {
        inputData = Gs1128Barcode.ExpandAiString(GetContent());
        rowModulus = columnCount;
        string symbols = EncodeSymbols();
        string bits = EncodeDigits(symbols, false);
        bits = bits.Substring(2, bits.Length - 4);
        // For an extended symbol, a column count of 2 is replaced by 4 in the field itself.
        // GetColumnCount then reports 4, and later layouts use 4.
        if (isExtended) {
            if (columnCount == 2) {
                columnCount = 4;
            }
        }
        int segmentsPerRow = columnCount / 2;
        // Rounds up: 7 segments with columnCount 4 give 2 segments per row and 4 rows, the last of
        // which holds one segment.
        int rowCount = rowSides.Length / segmentsPerRow;
        if (rowSides.Length % segmentsPerRow > 0) {
            rowCount++;
        }
        GetProperties().Add(ResourceStrings.GetString(-1988567424), rowCount);
        reversedRows = new bool[rowCount];
        string[] rows = new string[rowCount];
        bool shiftedLastRow = false;
        int segmentCount = rowSides.Length;
        // Each segment takes 49 modules (15 + 2 × 17), the same step BuildSeparator uses between
        // windows; two segments per row give 98.
        int rowWidth = (segmentsPerRow * 15) + ((segmentsPerRow * 2) * 0x11);
        int row = 0;
        while (row < rowCount) {
            string rowBits;
            bool isLast;
            if (((row * rowWidth) + rowWidth) < bits.Length) {
                rowBits = bits.Substring(row * rowWidth, rowWidth);
                isLast = false;
            }
            else {
                rowBits = bits.Substring(row * rowWidth);
                isLast = true;
            }
            // Reversal happens only when a row holds an even number of segments (columnCount 4, 8,
            // …). In that case every second row is reversed, except that a last row holding an odd
            // number of segments is shifted instead. With 7 segments and 2 per row, row 3 holds
            // one segment and is shifted.
            if ((segmentsPerRow % 2) == 0) {
                if ((row + 1) % 2 == 0) {
                    if (row == (rowCount - 1)) {
                        if (isLast && (((segmentCount - (row * segmentsPerRow)) % 2) != 0)) {
                            shiftedLastRow = true;
                        }
                        else {
                            rowBits = BarcodeHelpers.Reverse(rowBits);
                            reversedRows[row] = true;
                        }
                    }
                    else {
                        rowBits = BarcodeHelpers.Reverse(rowBits);
                        reversedRows[row] = true;
                    }
                }
            }
            // The leading guard depends on row parity. A shifted last row gets the second kind of
            // guard, plus one more prefix in front of it.
            if (((row + 1) % 2 == 0) && !shiftedLastRow) {
                rowBits = ResourceStrings.GetString(-1988561325) + rowBits;
            }
            else {
                rowBits = ResourceStrings.GetString(-1988567399) + rowBits;
            }
            if (rowBits.EndsWith(ResourceStrings.GetString(-1988559624)) != false) {
                rowBits = rowBits + ResourceStrings.GetString(-1988561325);
            }
            else {
                rowBits = rowBits + ResourceStrings.GetString(-1988567399);
            }
            if (shiftedLastRow) {
                rowBits = ResourceStrings.GetString(-1988559624) + rowBits;
            }
            rows[row] = rowBits;
            row++;
        }
        double top = 0.0;
        double separatorHeight = GetModuleWidth();
        double quietZone = GetQuietZone();
        row = 0;
        while (row < rowCount) {
            int rowLength = rows[row].Length;
            string runs = ToRunLengths(rows[row]);
            // Drawing starts one module left of zero. Each run digit becomes one rectangle widened
            // by quietZone, and each '0' moves the cursor one module right.
            SetCursorX(-GetModuleWidth());
            int i = 0;
            while (i < runs.Length) {
                if (runs[i] > '0') {
                    // (byte)runs[i] - 0x30 turns the digit character back into the run length, so
                    // '3' gives a bar three modules wide.
                    Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top, GetModuleWidth() * (((byte)runs[i]) - 0x30) + quietZone, GetBarHeight()));
                    SetCursorX(GetCursorX() + (GetModuleWidth() * (((byte)runs[i]) - 0x30)));
                }
                else {
                    SetCursorX(GetCursorX() + GetModuleWidth());
                }
                i++;
            }
            top += GetBarHeight();
            // Every row except the last is followed by three separator lines, each one module
            // high. The first is derived from this row, the second alternates, and the third is
            // derived from the next row.
            if (row < (rowCount - 1)) {
                string separator = BuildSeparator(true, rows[row], row, false);
                SetCursorX(-GetModuleWidth());
                i = 0;
                while (i < rowLength) {
                    // When quietZone is zero, each module is drawn as a light or dark unit through
                    // AddBar. Otherwise only dark modules get rectangles; each is raised by
                    // quietZone and widened by it only where the next module is light.
                    if (quietZone == 0.0) {
                        AddBar(separator[i] == '1', GetModuleWidth(), separatorHeight, top);
                    }
                    else {
                        if (separator[i] == '1') {
                            if ((i < (rowLength - 1)) && (separator[i + 1] == '1')) {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top - GetQuietZone(), GetModuleWidth(), GetModuleWidth() + quietZone));
                            }
                            else {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top - GetQuietZone(), GetModuleWidth() + quietZone, GetModuleWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetModuleWidth());
                    }
                    i++;
                }
                top += separatorHeight;
                // The alternating line starts at module 4 and stops four modules before the end,
                // and its first drawn module is light.
                SetCursorX((GetModuleWidth() * 4.0) - GetModuleWidth());
                bool dark = false;
                StringBuilder middle = new StringBuilder(ResourceStrings.GetString(-1988564092));
                i = 4;
                while (i < (rowLength - 4)) {
                    if (quietZone == 0.0) {
                        AddBar(dark, GetModuleWidth(), separatorHeight, top);
                    }
                    else {
                        if (dark) {
                            if (separator[i] == '1') {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top, GetModuleWidth() + quietZone, GetModuleWidth()));
                            }
                            else {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top - quietZone, GetModuleWidth() + quietZone, GetModuleWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetModuleWidth());
                    }
                    dark = !dark;
                    middle.Append(dark ? ResourceStrings.GetString(-1988564128) : ResourceStrings.GetString(-1988559624));
                    i++;
                }
                middle.Append(ResourceStrings.GetString(-1988573271));
                top += separatorHeight;
                // The next row's line is built with shifted set only when that row is the shifted
                // last row, which moves its windows one module.
                string nextSeparator = BuildSeparator(false, rows[row + 1], row + 1, (row + 1) == (rowCount - 1)
                && shiftedLastRow);
                SetCursorX(-GetModuleWidth());
                i = 0;
                while (i < nextSeparator.Length) {
                    if (quietZone == 0.0) {
                        AddBar(nextSeparator[i] == '1', GetModuleWidth(), separatorHeight, top);
                    }
                    else {
                        if (nextSeparator[i] == '1') {
                            // A module's rectangle depends on its neighbours. A dark module under
                            // a dark middle position is not raised. A module followed by a light
                            // one is widened by quietZone.
                            if ((middle[i] == '1') && ((i < (nextSeparator.Length - 1)) && (nextSeparator[i + 1] == '1'))) {
                                if (middle[i + 1] == '1') {
                                    Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top, GetModuleWidth(), GetModuleWidth()));
                                }
                                else {
                                    Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top, GetModuleWidth() + quietZone, GetModuleWidth()));
                                    Shapes.GetBars().Add(new BarRectangle2(GetCursorX() + GetModuleWidth()
                                        + quietZone, top - quietZone, Math.Abs(quietZone), GetModuleWidth() + quietZone));
                                }
                            }
                            else if (middle[i] == '1') {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top, GetModuleWidth() + quietZone, GetModuleWidth()));
                            }
                            else if ((i < (nextSeparator.Length - 1))
                                && (nextSeparator[i + 1] == '1')) {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top - quietZone, GetModuleWidth(), GetModuleWidth() + quietZone));
                            }
                            else {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), top - quietZone, GetModuleWidth() + quietZone, GetModuleWidth() + quietZone));
                            }
                        }
                        SetCursorX(GetCursorX() + GetModuleWidth());
                    }
                    i++;
                }
                top += separatorHeight;
            }
            row++;
        }
        if (GetShowGuards()) {
            // The label form depends on whether the content matches a resource pattern; in the
            // first case every 'È' is removed before ToFnc1Format.
            if (Regex.IsMatch(GetContent(), ResourceStrings.GetString(-1988575121))) {
                SetLabel(Gs1128Barcode.ToFnc1Format(GetContent().Replace('È'.ToString(), string.Empty)));
            }
            else {
                SetLabel(Gs1128Barcode.ToParenthesizedAi(GetContent()));
            }
        }
        // An encoderKind of 1 tries Pdf417Encoder. On any exception it sets the field to 2, which
        // makes the MicroPdf417Encoder block below run, and that value stays in the field for
        // later layouts. In both cases the component's properties are copied into this symbol's
        // properties.
        if (encoderKind > 0) {
            BarcodeBase composite = null;
            if (encoderKind == 1) {
                try {
                    composite = new Pdf417Encoder();
                    ((Pdf417Encoder)composite).ErrorLevel = GetFormatVariant();
                    composite.SetContent(supplementData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.ResetShapes();
                    if (composite.GetProperties().Count > 0) {
                        foreach (object key in composite.GetProperties().Keys) {
                            GetProperties().Add(key, composite.GetProperties()[key]);
                        }
                    }
                }
                catch {
                    encoderKind = 2;
                }
            }
            if (encoderKind == 2) {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).version = GetFormatVariant();
                composite.SetContent(supplementData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.ResetShapes();
                if (composite.GetProperties().Count > 0) {
                    foreach (object key in composite.GetProperties().Keys) {
                        GetProperties().Add(key, composite.GetProperties()[key]);
                    }
                }
            }
            // The linear bars are set aside, and the component is shifted one module right and
            // added first. The linear bars are then moved down by the component's bottom edge plus
            // one module.
            if (composite.GetShapes().GetBars().Count > 0) {
                string firstRow = rows[0];
                bool inSpace = false;
                BarLayer linear = new BarLayer();
                linear.GetBars().AddRange(GetShapes().GetBars());
                GetShapes().GetBars().Clear();
                PointD bounds = composite.GetShapes().GetBounds();
                linear.GetBounds();
                double offsetX = GetModuleWidth();
                double compositeHeight = bounds.GetY();
                int index = 0;
                while (index < composite.GetShapes().GetBars().Count) {
                    BarRectangle2 bar = composite.GetShapes().GetBars()[index];
                    bar.SetLeft(bar.GetLeft() + offsetX);
                    composite.GetShapes().GetBars()[index] = bar;
                    index++;
                }
                GetShapes().GetBars().AddRange(composite.GetShapes().GetBars());
                index = 0;
                while (index < linear.GetBars().Count) {
                    BarRectangle2 bar = linear.GetBars()[index];
                    bar.SetTop(bar.GetTop() + (compositeHeight + GetModuleWidth()));
                    linear.GetBars()[index] = bar;
                    index++;
                }
                GetShapes().GetBars().AddRange(linear.GetBars());
                // The line between the component and the linear part is drawn at y =
                // compositeHeight from firstRow, starting three modules in at index 4. Each light
                // module of firstRow becomes a dark square, except inside the 16 modules from each
                // segment start (index 19, 68, 117, …). There, light modules are drawn only in
                // alternation, restarting after each dark-to-light change.
                double x = 3.0 * GetModuleWidth();
                int segmentStart = -1;
                index = 4;
                while (index < (firstRow.Length - 4)) {
                    if (((index - 0x13) % 0x31) == 0) {
                        segmentStart = index;
                    }
                    if (index > 0x12 && (index - segmentStart) <= 15) {
                        if (firstRow[index] == '0' && firstRow[index - 1] == '1') {
                            inSpace = true;
                        }
                        if (firstRow[index] == '0' && inSpace) {
                            GetShapes().GetBars().Add(new BarRectangle2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                        if (firstRow[index] == '0') {
                            inSpace = !inSpace;
                        }
                    }
                    else if (firstRow[index] == '0') {
                        GetShapes().GetBars().Add(new BarRectangle2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    x += GetModuleWidth();
                    index++;
                }
            }
        }
    }
    /// <summary>
    /// Derives a separator line from a row. Outside each window every module is inverted. Inside a
    /// window, dark modules become light and light ones alternate starting dark, restarting after
    /// each dark module. The first and last four modules are forced light. The row is un-reversed
    /// first and the result reversed back, so windows are found in unreversed order while the
    /// output lines up with the drawn row.
    /// </summary>
    private string BuildSeparator (bool isTop, string rowBits, int row, bool shifted) {
        int i;
        int k;
        int segment;
        StringBuilder builder = new StringBuilder();
        int segmentsPerRow = columnCount / 2;
        segment = row * segmentsPerRow;
        bool reversed = reversedRows[row];
        string bits = !reversed ? rowBits : BarcodeHelpers.Reverse(rowBits);
        bool toggle = true;
        // The first window starts at 19 or 21, depending on rowSides for this row's first segment,
        // plus 1 when shifted. Each window spans 13 modules, and later windows follow every 49
        // modules.
        int finderStart = ((rowSides[segment] == 1) ? 19 : 0x15) + (shifted ? 1 : 0);
        int finderEnd = finderStart + 12;
        int length = bits.Length;
        i = 0;
        while (i < length) {
            if ((i < finderStart) || (i > finderEnd)) {
                builder.Append((bits[i] == '1') ? '0' : '1');
                // Past the last segment finderEnd no longer moves, so every remaining module is
                // simply inverted.
                if (i > finderEnd) {
                    finderStart += 0x31;
                    segment++;
                    if (segment < rowSides.Length) {
                        finderEnd = finderStart + 12;
                    }
                }
            }
            else if (bits[i] == '1') {
                builder.Append('0');
                toggle = true;
            }
            else {
                builder.Append(toggle ? '1' : '0');
                toggle = !toggle;
            }
            i++;
        }
        for (k = 0; k < 4; k++) {
            builder[k] = '0';
            builder[(length - (k + 1))] = '0';
        }
        if (reversed) {
            return BarcodeHelpers.Reverse(builder.ToString());
        }
        return builder.ToString();
    }

    /// <summary>
    /// Turns a row into drawing steps: each '0' stays '0' and each run of '1's becomes its length,
    /// so "0110111" gives "0203".
    /// </summary>
    private string ToRunLengths (string str) {
        StringBuilder builder = new StringBuilder();
        int run = 0;
        for (int i = 0; i < str.Length; i++) {
            if (str[i] == '0') {
                if (run > 0) {
                    builder.Append(run.ToString());
                    run = 0;
                }
                builder.Append('0');
            }
            else {
                run++;
            }
        }
        if (run > 0) {
            builder.Append(run.ToString());
        }
        return builder.ToString();
    }
}
