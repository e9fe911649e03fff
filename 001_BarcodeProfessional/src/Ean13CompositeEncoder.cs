/*
 * Draws a two-row stacked linear symbol from numeric content and can stack a PDF417 or MicroPDF417
 * composite above it. EncodeBars pads the content to 13 digits and parses it as a long. It turns
 * that number into a width string, splits it into top and bottom halves, and draws five horizontal
 * bands. From top to bottom these are the top row, an upper separator, a middle separator, a lower
 * separator and the bottom row; each separator is one module tall. BuildSeparator derives each
 * outer separator from the adjacent row's module pattern. When encoderKind is above zero, the
 * composite is built, placed above, and the linear bars are moved down below it.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class Ean13CompositeEncoder : FourStateBarcodeBase {

    protected override short GetFormatVariant() {
        return 2;
    }

    /// <summary>
    /// Builds the bars of the stacked symbol and of its optional composite part
    /// </summary>
    protected override void EncodeBars() {
        // encoderKind is read here and may be changed further down if the PDF417 attempt fails.
        isExtended = encoderKind > 0;

        string data;
        if(isExtended) {
            data = ResourceStrings.GetString(-1988564128) + GetContent().PadLeft(13, '0');
        } else {
            data = GetContent().PadLeft(13, '0');
        }

        // long.Parse throws on content that is not all digits; PadLeft never shortens content
        // longer than 13.
        long value = long.Parse(data);
        string widths = BuildFourStateString(value);
        // The width string is split in half, and each half gets a fixed resource string at its
        // open end before becoming a row.
        int half = widths.Length / 2;
        string leftWidths = widths.Substring(0, half) + ResourceStrings.GetString(-1988573241);
        string rightWidths = ResourceStrings.GetString(-1988573241) + widths.Substring(half);
        string topRow = EncodeDigits(leftWidths, false);
        string bottomRow = EncodeDigits(rightWidths, true);
        // count is the module length of the top row and is used as the module count of all three
        // separators.
        int count = topRow.Length;

        // Separators are one module tall. With a module width of 1 and a bar height of 10, the
        // bands start at y 0, 10, 11, 12 and 13.
        double separatorHeight = GetModuleWidth();
        StringBuilder topPattern = new StringBuilder();
        bool isBar = true;

        // TOP ROW
        SetCursorX(GetModuleWidth());
        // Drawing starts one module in and skips the first width digit of the left half; AddBar
        // takes each digit as a count of modules.
        for(int i = 1; i < leftWidths.Length; i++) {
            AddBar(isBar, GetModuleWidth() * (leftWidths[i] - '0'), GetBarHeight(), 0d);
            // topPattern records the top row as '1' and '0' module runs; only the composite
            // separator further down reads it.
            topPattern.Append(isBar
                ? ResourceStrings.GetString(-1988564128).PadRight(widths[i] - '0', '1')
                : ResourceStrings.GetString(-1988559624).PadRight(widths[i] - '0', '0'));
            isBar = !isBar;
        }

        // UPPER SEPARATOR
        string topSeparator = BuildSeparator(true, topRow);
        // With zero quiet zone each separator module goes through AddBar; otherwise only '1'
        // modules become rectangles and the cursor is moved by hand.
        SetCursorX(0d);
        for(int i = 0; i < count; i++) {
            if(GetQuietZone() == 0d) {
                AddBar(topSeparator[i] == '1', GetModuleWidth(), separatorHeight, GetBarHeight());
            } else {
                if(topSeparator[i] == '1') {
                    // A '1' followed by another '1' keeps a one-module width, and only the last
                    // module of a run is widened by GetQuietZone().
                    if(i < count - 1 && topSeparator[i + 1] == '1') {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() - GetQuietZone(), GetModuleWidth(), GetModuleWidth() + GetQuietZone()));
                    } else {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() - GetQuietZone(), GetModuleWidth() + GetQuietZone(), GetModuleWidth() + GetQuietZone()));
                    }
                }
                SetCursorX(GetCursorX() + GetModuleWidth());
            }
        }

        // MIDDLE SEPARATOR
        SetCursorX(GetModuleWidth() * 4d);
        // The middle band leaves four modules clear at each end and alternates space and bar,
        // starting with a space.
        isBar = false;
        // middlePattern is indexed from 0 to count - 1 in the lower separator, so its prefix, body
        // and suffix must add up to at least count chars.
        StringBuilder middlePattern = new StringBuilder(ResourceStrings.GetString(-1988564092));
        for(int i = 4; i < count - 4; i++) {
            if(GetQuietZone() == 0d) {
                AddBar(isBar, GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight);
            } else {
                if(isBar) {
                    // Where the upper separator is '1' just above, the rectangle stays one module
                    // tall; otherwise it is lifted and grown by GetQuietZone().
                    if(topSeparator[i] == '1') {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight, GetModuleWidth() + GetQuietZone(), GetModuleWidth()));
                    } else {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight - GetQuietZone(), GetModuleWidth() + GetQuietZone(), GetModuleWidth() + GetQuietZone()));
                    }
                }
                SetCursorX(GetCursorX() + GetModuleWidth());
            }
            isBar = !isBar;
            middlePattern.Append(isBar ? ResourceStrings.GetString(-1988564128) : ResourceStrings.GetString(-1988559624));
        }
        middlePattern.Append(ResourceStrings.GetString(-1988573271));

        // LOWER SEPARATOR
        string bottomSeparator = BuildSeparator(false, bottomRow);
        SetCursorX(0d);
        for(int i = 0; i < count; i++) {
            if(GetQuietZone() == 0d) {
                AddBar(bottomSeparator[i] == '1', GetModuleWidth(), separatorHeight, GetBarHeight() + separatorHeight * 2d);
            } else {
                if(bottomSeparator[i] == '1') {
                    // Where the middle band is a bar above, the rectangle does not reach upward,
                    // and a gap after it is closed by an extra rectangle.
                    if(middlePattern[i] == '1') {
                        if(i < count - 1 && bottomSeparator[i + 1] == '1') {
                            if(middlePattern[i + 1] == '1') {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetModuleWidth(), GetModuleWidth()));
                            } else {
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetModuleWidth() + GetQuietZone(), GetModuleWidth()));
                                Shapes.GetBars().Add(new BarRectangle2(GetCursorX() + GetModuleWidth() + GetQuietZone(), GetBarHeight() + separatorHeight * 2d - GetQuietZone(), Math.Abs(GetQuietZone()), GetModuleWidth() + GetQuietZone()));
                            }
                        } else {
                            Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight * 2d, GetModuleWidth() + GetQuietZone(), GetModuleWidth()));
                        }
                    } else if(i < count - 1 && bottomSeparator[i + 1] == '1') {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight * 2d - GetQuietZone(), GetModuleWidth(), GetModuleWidth() + GetQuietZone()));
                    } else {
                        Shapes.GetBars().Add(new BarRectangle2(GetCursorX(), GetBarHeight() + separatorHeight * 2d - GetQuietZone(), GetModuleWidth() + GetQuietZone(), GetModuleWidth() + GetQuietZone()));
                    }
                }
                SetCursorX(GetCursorX() + GetModuleWidth());
            }
        }

        // BOTTOM ROW
        SetCursorX(0d);
        isBar = true;
        for(int i = 0; i < rightWidths.Length; i++) {
            // The bottom row starts at x 0 with a bar and uses every digit of the right half,
            // placed below three separator bands.
            AddBar(isBar, GetModuleWidth() * (rightWidths[i] - '0'), GetBarHeight(), separatorHeight * 3d + GetBarHeight());
            isBar = !isBar;
        }

        if(GetShowGuards()) {
            int start = 0;
            // A 14-char data string has its first char dropped, so gtin is always the 13 chars
            // that a GS1 check digit is computed over.
            if(data.Length == 14) {
                start = 1;
            }
            string gtin = data.Substring(start, 13);
            SetLabel(ResourceStrings.GetString(-1988574807) + gtin + BarcodeBase.CalculateGs1Checksum(gtin).ToString());
        }

        // COMPOSITE PART
        if(encoderKind > 0) {
            BarcodeBase composite = null;

            if(encoderKind == 1) {
                // PDF417 is tried first with ErrorLevel from GetFormatVariant(). Any exception,
                // including one from ResetShapes, switches encoderKind to 2 so MicroPDF417 is used
                // instead.
                try {
                    Pdf417Encoder pdf417 = new Pdf417Encoder();
                    pdf417.ErrorLevel = GetFormatVariant();
                    composite = pdf417;
                    composite.SetContent(supplementData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.ResetShapes();
                    // Properties of the composite encoder are merged into this encoder's
                    // properties.
                    if(composite.GetProperties().Count > 0) {
                        foreach(object key in composite.GetProperties().Keys) {
                            GetProperties().Add(key, composite.GetProperties()[key]);
                        }
                    }
                } catch {
                    encoderKind = 2;
                }
            }

            if(encoderKind == 2) {
                MicroPdf417Encoder microPdf417 = new MicroPdf417Encoder();
                microPdf417.version = GetFormatVariant();
                composite = microPdf417;
                composite.SetContent(supplementData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.ResetShapes();
                if(composite.GetProperties().Count > 0) {
                    foreach(object key in composite.GetProperties().Keys) {
                        GetProperties().Add(key, composite.GetProperties()[key]);
                    }
                }
            }

            // The composite is placed only if it produced bars; otherwise the linear bars stay
            // where they are.
            if(composite.GetShapes().GetBars().Count > 0) {
                BarLayer linearBars = new BarLayer();
                linearBars.GetBars().AddRange(GetShapes().GetBars());
                GetShapes().GetBars().Clear();

                PointD compositeSize = composite.GetShapes().GetBounds();
                // Composite bars move right by one module, and linear bars move down by the
                // composite height plus one module, which leaves a one-module row for the
                // separator.
                double offsetX = GetModuleWidth();
                double compositeHeight = compositeSize.GetY();

                for(int i = 0; i < composite.GetShapes().GetBars().Count; i++) {
                    BarRectangle2 bar = composite.GetShapes().GetBars()[i];
                    bar.SetLeft(bar.GetLeft() + offsetX);
                    composite.GetShapes().GetBars()[i] = bar;
                }
                GetShapes().GetBars().AddRange(composite.GetShapes().GetBars());

                for(int i = 0; i < linearBars.GetBars().Count; i++) {
                    BarRectangle2 bar = linearBars.GetBars()[i];
                    bar.SetTop(bar.GetTop() + (compositeHeight + GetModuleWidth()));
                    linearBars.GetBars()[i] = bar;
                }
                GetShapes().GetBars().AddRange(linearBars.GetBars());

                // SEPARATOR BETWEEN COMPOSITE AND LINEAR PART
                double x = 5d * GetModuleWidth();
                // The separator is drawn at y = compositeHeight, from x five modules in, over
                // topPattern positions 4 to its length minus 5.
                for(int i = 4; i < topPattern.Length - 4; i++) {
                    // Up to position 17 and above 32, every space module of the top row gets a
                    // separator module.
                    if(i <= 17 && topPattern[i] == '0') {
                        GetShapes().GetBars().Add(new BarRectangle2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    } else if(i > 17 && i <= 32) {
                        if(topPattern[i] == '0' && topPattern[i - 1] == '1') {
                            isBar = true;
                        }
                        if(topPattern[i] == '0' & isBar) {
                            GetShapes().GetBars().Add(new BarRectangle2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                        if(topPattern[i] == '0') {
                            isBar = !isBar;
                        }
                    } else if(i > 32 && topPattern[i] == '0') {
                        GetShapes().GetBars().Add(new BarRectangle2(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    x += GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Builds the separator pattern that lies next to a row
    /// </summary>
    private string BuildSeparator(bool isTop, string row) {
        StringBuilder result = new StringBuilder();
        int length = row.Length;
        // Inside positions 18-30 (top) or 19-31 (bottom) the separator is not a plain complement;
        // outside them each module is the inverse of the row.
        int first = isTop ? 18 : 19;
        int last = isTop ? 30 : 31;
        bool fill = true;

        for(int i = 0; i < length; i++) {
            if(i < first || i > last) {
                result.Append(row[i] == '1' ? '0' : '1');
            } else if(row[i] == '1') {
                result.Append('0');
                fill = true;
            } else {
                result.Append(fill ? '1' : '0');
                fill = !fill;
            }
        }

        // The first and last four modules are always cleared; the row must be at least four
        // modules long.
        for(int i = 0; i < 4; i++) {
            result[i] = '0';
            result[length - (i + 1)] = '0';
        }

        return result.ToString();
    }
}
