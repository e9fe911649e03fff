/*
 * Draws a GS1 DataBar Stacked Omnidirectional symbol from digit data. BuildBars turns the padded
 * data into element widths and splits them into two halves, drawn as a top row and a bottom row.
 * Between those rows it draws two separator rows and an alternating middle row, then sets the
 * caption with a GTIN check digit. When CompositeLevel is positive, it builds a composite
 * component with a second encoder, puts it above the main symbol and draws a separator row between
 * them. That separator comes from separatorPattern, which is collected while the top row is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


// GS1 DataBar Stacked Omnidirectional. Ported from part 007.
internal sealed class DataBarStackedOmniSymbol : DataBarSymbol {
    /// <summary>
    /// This value is also handed to the composite encoder, as Options at level 1 and as Density at
    /// level 2.
    /// </summary>
    protected override short WeightCount
	{
		get { return 2; }
	}

    /// <summary>
    /// Rows are stacked with AddModule(dark, width, height, y). The top row is at y 0 with height
    /// GetBarWidthRatio(). Two separator rows and the middle row follow, each one module high, and
    /// the bottom row starts at GetBarWidthRatio() plus three module heights.
    /// </summary>
    protected override void BuildBars() {
        // Composite mode is any positive CompositeLevel. In that case a fixed prefix is prepended
        // to the 13-digit padded data, making fullData 14 characters, which is why the caption
        // later skips its first character.
        isComposite = CompositeLevel > 0;
        BarcodeBase3 compositeSymbol;
        bool isBar;
        double rowHeight;
        int count, i, bottomIndex;
        System.Text.StringBuilder separatorPattern;
        string widths;
        int topIndex, leftIndex;
        BarGroup mainLayout;
        double posX;
        int compositeIndex, mainIndex;
        string fullData;
        if (isComposite) {
            fullData = string.Concat(ResourceStrings2.GetString(1460770816), GetCode().PadLeft(13, '0'));
        }
        else {
            fullData = GetCode().PadLeft(13, '0');
        }
        GetAttributes()[ResourceStrings2.GetString(1460773040)] = GetCode().PadLeft(13, '0');
        string topEncoded, topSeparator;
        System.Text.StringBuilder middlePattern;
        string bottomSeparator;
        int middleIndex, rightIndex;
        double compositeHeight;
        Bar bar;
        string leftWidths, rightWidths, bottomEncoded;
        int startIndex;
        string gtin;
        // long.Parse throws FormatException when the code holds anything but digits, so the data
        // must be numeric before any bars are added.
        long value = long.Parse(fullData);
        widths = Encode(value);
        count = widths.Length / 2;
        // The two halves are each padded by the same resource string, on the opposite side of each
        // half, so that each row encodes as a complete row.
        leftWidths = string.Concat(widths.Substring(0, count), ResourceStrings2.GetString(1460774686));
        rightWidths = string.Concat(ResourceStrings2.GetString(1460774686), widths.Substring(count));
        topEncoded = EncodeDigits(string.Concat(widths.Substring(0, count), ResourceStrings2.GetString(1460774686)), false);
        bottomEncoded = EncodeDigits(string.Concat(ResourceStrings2.GetString(1460774686), widths.Substring(count)), true);
        count = topEncoded.Length;
        // Separator and middle rows are one module high, so their height equals the module width.
        rowHeight = GetModuleWidth();
        separatorPattern = new System.Text.StringBuilder();
        isBar = true;
        // Drawing starts one module in and skips element 0 of leftWidths. The same loop records
        // each element as a run of '1' (bar) or '0' (space) padded to that element's width, for
        // the composite separator.
        SetX(GetModuleWidth());
        for (leftIndex = 1; leftIndex < leftWidths.Length; leftIndex++) {
            AddModule(isBar, GetModuleWidth() * (leftWidths[leftIndex] - '0'), GetBarWidthRatio(), 0d);
            separatorPattern.Append(isBar ? ResourceStrings2.GetString(1460770816).PadRight(widths[leftIndex] - '0', '1') : ResourceStrings2.GetString(1460767125).PadRight(widths[leftIndex] - '0', '0'));
            isBar = !isBar;
        }
        // The top separator is built from the encoded top row, and it lies directly beneath that
        // row.
        topSeparator = BuildSeparatorRow(true, topEncoded);
        SetX(0d);
        for (topIndex = 0; topIndex < count; topIndex++) {
            // With no scale, each separator module is drawn through AddModule. With a scale, only
            // the dark modules become Bars, raised by the scale and made taller by it. They are
            // widened by the scale only where the next module is light, so adjacent dark modules
            // do not overlap.
            if (GetScale() == 0d) {
                AddModule(topSeparator[topIndex] == '1', GetModuleWidth(), rowHeight, GetBarWidthRatio());
            }
            else {
                if (topSeparator[topIndex] == '1') {
                    if (topIndex < count - 1 && topSeparator[topIndex + 1] == '1') {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() - GetScale(), GetModuleWidth(), GetModuleWidth() + GetScale()));
                    }
                    else {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() - GetScale(), GetModuleWidth() + GetScale(), GetModuleWidth() + GetScale()));
                    }
                }
                SetX(GetX() + GetModuleWidth());
            }
        }
        // The middle row leaves four light modules at each end and alternates single modules,
        // starting light. With scale 0, 12 modules are drawn for count 20, from index 4 to 15.
        SetX(GetModuleWidth() * 4d);
        isBar = false;
        middlePattern = new System.Text.StringBuilder(ResourceStrings2.GetString(1460770924));
        for (middleIndex = 4; middleIndex < count - 4; middleIndex++) {
            if (GetScale() == 0d) {
                AddModule(isBar, GetModuleWidth(), rowHeight, GetBarWidthRatio() + rowHeight);
            }
            else {
                if (isBar) {
                    // A dark middle module under a dark top-separator module keeps its position
                    // and height and only widens. Otherwise it is shifted and grown like a
                    // separator module.
                    if (topSeparator[middleIndex] == '1') {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight, GetModuleWidth() + GetScale(), GetModuleWidth()));
                    }
                    else {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight - GetScale(), GetModuleWidth() + GetScale(), GetModuleWidth() + GetScale()));
                    }
                }
                SetX(GetX() + GetModuleWidth());
            }
            isBar = !isBar;
            // middlePattern records the toggled state, so it runs one module ahead of the module
            // just drawn. The bottom separator reads it at the same index to decide how far each
            // Bar extends.
            middlePattern.Append(isBar ? ResourceStrings2.GetString(1460770816) : ResourceStrings2.GetString(1460767125));
        }
        middlePattern.Append(ResourceStrings2.GetString(1460774584));
        // The bottom separator is derived from the bottom row, so it depends on the row below it
        // rather than on the top row.
        bottomSeparator = BuildSeparatorRow(false, bottomEncoded);
        SetX(0d);
        for (bottomIndex = 0; bottomIndex < count; bottomIndex++) {
            if (GetScale() == 0d) {
                AddModule(bottomSeparator[bottomIndex] == '1', GetModuleWidth(), rowHeight, GetBarWidthRatio() + rowHeight * 2d);
            }
            else {
                if (bottomSeparator[bottomIndex] == '1') {
                    // Where the middle row is dark above a dark separator module, no vertical
                    // growth is added, and a thin filler Bar covers the step to a light middle
                    // module next to it.
                    if (middlePattern[bottomIndex] == '1') {
                        if (bottomIndex < count - 1 && bottomSeparator[bottomIndex + 1] == '1') {
                            if (middlePattern[bottomIndex + 1] == '1') {
                                layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight * 2d, GetModuleWidth(), GetModuleWidth()));
                            }
                            else {
                                layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight * 2d, GetModuleWidth() + GetScale(), GetModuleWidth()));
                                layout.GetBars().Add(new Bar(GetX() + GetModuleWidth() + GetScale(), GetBarWidthRatio() + rowHeight * 2d - GetScale(), System.Math.Abs(GetScale()), GetModuleWidth() + GetScale()));
                            }
                        }
                        else {
                            layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight * 2d, GetModuleWidth() + GetScale(), GetModuleWidth()));
                        }
                    }
                    else if (bottomIndex < count - 1 && bottomSeparator[bottomIndex + 1] == '1') {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight * 2d - GetScale(), GetModuleWidth(), GetModuleWidth() + GetScale()));
                    }
                    else {
                        layout.GetBars().Add(new Bar(GetX(), GetBarWidthRatio() + rowHeight * 2d - GetScale(), GetModuleWidth() + GetScale(), GetModuleWidth() + GetScale()));
                    }
                }
                SetX(GetX() + GetModuleWidth());
            }
        }
        // The bottom row starts at x 0 and includes the padding element at index 0 of rightWidths,
        // unlike the top row.
        SetX(0d);
        isBar = true;
        for (rightIndex = 0; rightIndex < rightWidths.Length; rightIndex++) {
            AddModule(isBar, GetModuleWidth() * (rightWidths[rightIndex] - '0'), GetBarWidthRatio(), rowHeight * 3d + GetBarWidthRatio());
            isBar = !isBar;
        }
        if (GetShowCaption()) {
            startIndex = 0;
            if (fullData.Length == 14) {
                startIndex = 1;
            }
            gtin = fullData.Substring(startIndex, 13);
            SetHumanReadableText(string.Concat(ResourceStrings2.GetString(1460773009), gtin, BarcodeBase3.CalculateGtinCheckDigit(gtin).ToString()));
        }
        double offsetX;
        // Only levels 1 and 2 create a composite encoder.
        if (CompositeLevel > 0) {
            compositeSymbol = null;
            if (CompositeLevel == 1) {
                // If the PDF417 composite cannot be built for any reason, it falls back to mode 2
                // below. That change is written into CompositeLevel and stays in effect for later
                // builds.
                try {
                    compositeSymbol = new FullPageLayout();
                    ((FullPageLayout)compositeSymbol).Options = WeightCount;
                    compositeSymbol.SetValue(secondaryData);
                    compositeSymbol.SetModuleWidth(GetModuleWidth());
                    compositeSymbol.SetMagnification(GetMagnification());
                    compositeSymbol.Validate();
                    // The attribute copy sits inside the try, so a failure while copying also
                    // switches CompositeLevel to 2.
                    if (compositeSymbol.GetAttributes().Count > 0) {
                        foreach (object attributeKey in compositeSymbol.GetAttributes().Keys) {
                            GetAttributes().Add(attributeKey, compositeSymbol.GetAttributes()[attributeKey]);
                        }
                    }
                }
                catch {
                    CompositeLevel = 2;
                }
            }
            if (CompositeLevel == 2) {
                compositeSymbol = new BlockEncoder();
                ((BlockEncoder)compositeSymbol).Density = WeightCount;
                compositeSymbol.SetValue(secondaryData);
                compositeSymbol.SetModuleWidth(GetModuleWidth());
                compositeSymbol.SetMagnification(GetMagnification());
                compositeSymbol.Validate();
                if (compositeSymbol.GetAttributes().Count > 0) {
                    foreach (object attributeKey in compositeSymbol.GetAttributes().Keys) {
                        GetAttributes().Add(attributeKey, compositeSymbol.GetAttributes()[attributeKey]);
                    }
                }
            }
            // When the composite produced no bars, the main symbol is left as drawn, without an
            // offset or a separator.
            if (compositeSymbol.GetCanvas().GetBars().Count > 0) {
                // The main bars are moved aside so that the composite bars can be added to the
                // canvas before them.
                mainLayout = new BarGroup();
                mainLayout.GetBars().AddRange(GetCanvas().GetBars());
                GetCanvas().GetBars().Clear();
                BarMetrics compositeBounds = compositeSymbol.GetCanvas().GetSize();
                mainLayout.GetSize();
                // The composite is shifted one module right, and the main symbol is pushed down by
                // the composite height plus one module for the separator row.
                offsetX = GetModuleWidth();
                compositeHeight = compositeBounds.GetHeight();
                for (compositeIndex = 0; compositeIndex < compositeSymbol.GetCanvas().GetBars().Count; compositeIndex++) {
                    bar = compositeSymbol.GetCanvas().GetBars()[compositeIndex];
                    // Bar is a value type, so each modified copy must be written back to
                    // the list.
                    bar.SetX(bar.GetX() + offsetX);
                    compositeSymbol.GetCanvas().GetBars()[compositeIndex] = bar;
                }
                GetCanvas().GetBars().AddRange(compositeSymbol.GetCanvas().GetBars());
                for (mainIndex = 0; mainIndex < mainLayout.GetBars().Count; mainIndex++) {
                    bar = mainLayout.GetBars()[mainIndex];
                    bar.SetY(bar.GetY() + (compositeHeight + GetModuleWidth()));
                    mainLayout.GetBars()[mainIndex] = bar;
                }
                GetCanvas().GetBars().AddRange(mainLayout.GetBars());
                // Module i is drawn at x = (i + 1) modules, matching the one-module composite
                // shift. For example, i = 4 gives posX = 5 modules.
                posX = 5d * GetModuleWidth();
                // Light modules of the top row become dark separator modules. Between indexes 18
                // and 32, a light run that follows a bar alternates dark, light, dark. For
                // example, "1000" across 17..20 yields dark modules at 18 and 20.
                for (i = 4; i < separatorPattern.Length - 4; i++) {
                    if (i <= 17 && separatorPattern[i] == '0') {
                        GetCanvas().GetBars().Add(new Bar(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    else if (i > 17 && i <= 32) {
                        if (separatorPattern[i] == '0' && separatorPattern[i - 1] == '1') {
                            isBar = true;
                        }
                        if (separatorPattern[i] == '0' && isBar) {
                            GetCanvas().GetBars().Add(new Bar(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }
                        if (separatorPattern[i] == '0') {
                            isBar = !isBar;
                        }
                    }
                    else if (i > 32 && separatorPattern[i] == '0') {
                        GetCanvas().GetBars().Add(new Bar(posX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    posX += GetModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Builds one stacked separator row from an encoded row. Outside the window it inverts each
    /// module. Inside the window, a dark module gives a light one, and a run of light modules
    /// alternates dark, light, starting dark after each dark module. For example, "1000" inside the
    /// window becomes "0101".
    /// </summary>
    private string BuildSeparatorRow(bool isTop, string encoded) {
        int i;
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        int edge;
        bool fill;
        int length = encoded.Length;
        // The window spans positions 18..30 for the top separator and 19..31 for the bottom one.
        int start = isTop ? 18 : 19;
        int end = isTop ? 30 : 31;
        fill = true;
        for (i = 0; i < length; i++) {
            if (i < start || i > end) {
                result.Append(encoded[i] == '1' ? '0' : '1');
            }
            else if (encoded[i] == '1') {
                result.Append('0');
                fill = true;
            }
            else {
                result.Append(fill ? '1' : '0');
                fill = !fill;
            }
        }
        // The first four and last four modules are forced light. The encoded row must therefore be
        // at least four modules long, or the indexing throws.
        for (edge = 0; edge < 4; edge++) {
            result[edge] = '0';
            result[length - (edge + 1)] = '0';
        }
        return result.ToString();
    }
}
