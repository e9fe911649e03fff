/*
 * Draws a two-row linear symbol with three one-module separator rows between the rows, and
 * optionally a PDF417 or MicroPDF417 composite above it. EncodeBars pads Code() to 13 digits,
 * parses it as a number, and splits the widths from EncodeValue into a top row and a bottom row.
 * The outer separators come from BuildSeparator and the middle one alternates; a non-zero
 * BarWidthAdjustment widens and raises the separator rectangles. When mode is above zero, the
 * composite is built from ExtraOptions and shifted one module right, and the linear part moves
 * below it. A composite separator row then fills the one-module gap between them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

internal sealed class FourStateBarcode : PostalEncoder
{
    #region Constructors (1) 

    public FourStateBarcode()
        : base()
    {
    }

    #endregion Constructors 


    #region Overrides (3) 

    /// <summary>
    /// Passed as SecurityLevel to the PDF417 composite and as compactionMode to the MicroPDF417
    /// one.
    /// </summary>
    protected override short CompositeLevel
    {
        get { return 2; }
    }

    protected override void EncodeBars()
    {
        // Any positive mode means a composite is wanted; the extended data then carries a
        // string-table prefix ahead of the 13 padded digits.
        isExtendedMode = (mode > 0);

        string data;

        if (isExtendedMode)
        {
            data = StringTable.Get(1554885568) + Code().PadLeft(13, '0');
        }
        else
        {
            data = Code().PadLeft(13, '0');
        }

        // long.Parse throws on any non-digit character, so Code() must hold digits only.
        long number = long.Parse(data);
        // half uses integer division, so an odd count puts the extra width in the bottom row: 9
        // widths give 4 on top and 5 below. A string-table piece is appended to the top row and
        // prepended to the bottom row before ToBars turns each row into a module string.
        string widths = EncodeValue(number);
        int half = widths.Length / 2;

        string topRow = widths.Substring(0, half) + StringTable.Get(1554878109);
        string bottomRow = StringTable.Get(1554878109) + widths.Substring(half);

        string topBars = ToBars(topRow, false);
        string bottomBars = ToBars(bottomRow, true);

        // Both separator rows are walked with this top-row module count, so bottomBars and
        // bottomSeparator must be at least this long.
        int length = topBars.Length;

        // Separator rows are one module high, so the top row spans y 0 to BarHeight and the three
        // separator rows follow below it. The bottom row starts at BarHeight plus three modules;
        // with BarHeight 30 and a module of 1, it starts at y 33.
        double separatorHeight = ModuleWidth();
        StringBuilder separatorPattern = new StringBuilder();
        bool isBar = true;

        //top row
        CurrentX(ModuleWidth());
        // Starts at 1 and at CurrentX() = ModuleWidth(), so the first width digit is only stood in
        // for by a one-module gap.
        for (int i = 1; i < topRow.Length; i++)
        {
            // Subtracting 48 turns an ASCII digit into its width in modules, so '3' with a module
            // width of 2 gives an element 6 wide; each next element is of the other colour.
            AddBar(isBar, ModuleWidth() * ((byte)topRow[i] - 48), BarHeight(), 0d);
            // separatorPattern records the top row's elements as runs of characters and is read
            // later only for the composite separator.
            separatorPattern.Append(isBar ? StringTable.Get(1554885568).PadRight((byte)topRow[i] - 48, '1') : StringTable.Get(1554889394).PadRight((byte)topRow[i] - 48, '0'));
            isBar = !isBar;
        }

        //first separator
        string topSeparator = BuildSeparator(true, topBars);
        // The first separator row sits directly below the top row at y BarHeight, with one entry
        // of topSeparator per module.
        CurrentX(0d);
        for (int i = 0; i < length; i++)
        {
            // With no BarWidthAdjustment() each module is drawn through AddBar; otherwise adjacent
            // dark modules are widened and raised by it so that neighbours overlap.
            if (BarWidthAdjustment() == 0d)
            {
                AddBar(topSeparator[i] == '1', ModuleWidth(), separatorHeight, BarHeight());
            }
            else
            {
                if (topSeparator[i] == '1')
                {
                    // A '1' followed by another '1' keeps its plain width, while the last '1' of a
                    // run is widened by BarWidthAdjustment; both rise by BarWidthAdjustment into
                    // the top row.
                    if (i < length - 1 && topSeparator[i + 1] == '1')
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() - BarWidthAdjustment(), ModuleWidth(), ModuleWidth() + BarWidthAdjustment()));
                    }
                    else
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() - BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment()));
                    }
                }
                // In this branch, modules that are not '1' add no rectangle but still move
                // CurrentX on.
                CurrentX(CurrentX() + ModuleWidth());
            }
        }

        //middle separator
        CurrentX(ModuleWidth() * 4d);
        // The middle row starts four modules in with a light module, alternates, and stops four
        // modules before the end, at y BarHeight plus one module.
        isBar = false;
        // When BarWidthAdjustment is not zero, the second separator reads middlePattern[i] and
        // middlePattern[i + 1] for every module, so middlePattern must end up at least length
        // characters long.
        StringBuilder middlePattern = new StringBuilder(StringTable.Get(1554885528));
        for (int i = 4; i < length - 4; i++)
        {
            if (BarWidthAdjustment() == 0d)
            {
                AddBar(isBar, ModuleWidth(), separatorHeight, BarHeight() + separatorHeight);
            }
            else
            {
                if (isBar)
                {
                    // Under a '1' of the first separator the middle rectangle stays in its own
                    // row; otherwise it also rises by BarWidthAdjustment.
                    if (topSeparator[i] == '1')
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight, ModuleWidth() + BarWidthAdjustment(), ModuleWidth()));
                    }
                    else
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight - BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment()));
                    }
                }
                CurrentX(CurrentX() + ModuleWidth());
            }
            isBar = !isBar;
            middlePattern.Append(isBar ? StringTable.Get(1554885568) : StringTable.Get(1554889394));
        }
        middlePattern.Append(StringTable.Get(1554877964));

        //second separator
        string bottomSeparator = BuildSeparator(false, bottomBars);
        CurrentX(0d);
        for (int i = 0; i < length; i++)
        {
            if (BarWidthAdjustment() == 0d)
            {
                AddBar(bottomSeparator[i] == '1', ModuleWidth(), separatorHeight, BarHeight() + separatorHeight * 2d);
            }
            else
            {
                if (bottomSeparator[i] == '1')
                {
                    // Where middlePattern[i] is '1' the rectangle does not rise; elsewhere it
                    // rises by BarWidthAdjustment. Its right edge stays plain when the next module
                    // is also '1' and is widened otherwise, apart from the split case below.
                    if (middlePattern[i] == '1')
                    {
                        if (i < length - 1 && bottomSeparator[i + 1] == '1')
                        {
                            if (middlePattern[i + 1] == '1')
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight * 2d, ModuleWidth(), ModuleWidth()));
                            }
                            else
                            {
                                Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight * 2d, ModuleWidth() + BarWidthAdjustment(), ModuleWidth()));
                                // When the next module is '1' but middlePattern is not '1' above
                                // it, a raised strip |BarWidthAdjustment| wide is added, starting
                                // at the widened right edge.
                                Layout().Bars().Add(new BoundingRect(CurrentX() + ModuleWidth() + BarWidthAdjustment(), BarHeight() + separatorHeight * 2d - BarWidthAdjustment(), Math.Abs(BarWidthAdjustment()), ModuleWidth() + BarWidthAdjustment()));
                            }
                        }
                        else
                        {
                            Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight * 2d, ModuleWidth() + BarWidthAdjustment(), ModuleWidth()));
                        }
                    }
                    else if (i < length - 1 && bottomSeparator[i + 1] == '1')
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight * 2d - BarWidthAdjustment(), ModuleWidth(), ModuleWidth() + BarWidthAdjustment()));
                    }
                    else
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), BarHeight() + separatorHeight * 2d - BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment(), ModuleWidth() + BarWidthAdjustment()));
                    }
                }
                CurrentX(CurrentX() + ModuleWidth());
            }
        }

        //bottom row
        CurrentX(0d);
        // Unlike the top row, the bottom row is drawn from x 0 and from its first width digit,
        // starting with a dark element.
        isBar = true;
        for (int i = 0; i < bottomRow.Length; i++)
        {
            AddBar(isBar, ModuleWidth() * ((byte)bottomRow[i] - 48), BarHeight(), separatorHeight * 3d + BarHeight());
            isBar = !isBar;
        }

        // For 14 characters of data the first one is dropped. The 13 characters kept are shown
        // after a string-table prefix and followed by their GS1 check digit.
        if (DisplayCode())
        {
            int start = 0;
            if (data.Length == 14)
            {
                start = 1;
            }
            string gtin = data.Substring(start, 13);
            SetDisplayText(StringTable.Get(1554877544) + gtin + BarcodeBase.Gs1CheckDigit(gtin).ToString());
        }

        if (mode > 0)
        {
            BarcodeBase composite = null;

            if (mode == 1)
            {
                // If building the PDF417 composite throws, mode is set to 2 so that MicroPDF417 is
                // tried with the same data.
                try
                {
                    composite = new Pdf417Barcode2();
                    ((Pdf417Barcode2)composite).SecurityLevel = CompositeLevel;
                    composite.Code(ExtraOptions);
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
                ((MicroPdf417Encoder)composite).compactionMode = CompositeLevel;
                composite.Code(ExtraOptions);
                composite.ModuleWidth(ModuleWidth());
                composite.WideRatio(WideRatio());
                composite.BuildBarcode();
            }

            // If the composite produced no bars, the layout keeps only the linear symbol.
            if (composite.Layout().Bars().Count > 0)
            {
                BarLayout linearBars = new BarLayout();
                // The linear bars are copied out first because Layout() is rebuilt with the
                // composite on top.
                linearBars.Bars().AddRange(Layout().Bars());
                Layout().Bars().Clear();

                SizeD compositeSize = composite.Layout().ComputeBounds();
                // The composite moves one module right, and the linear part moves down by the
                // composite's height plus one module. For example, a 20-high composite with a
                // module of 1 puts the linear top row at y 21 and leaves y 20 for the composite
                // separator.
                double offsetX = ModuleWidth();
                double compositeHeight = compositeSize.GetHeight();

                BoundingRect rect;

                //move the composite part to the right
                for (int i = 0; i < composite.Layout().Bars().Count; i++)
                {
                    rect = composite.Layout().Bars()[i];
                    rect.SetLeft(rect.GetLeft() + offsetX);
                    composite.Layout().Bars()[i] = rect;
                }
                // Composite bars go into Layout() first and the shifted linear bars after them.
                Layout().Bars().AddRange(composite.Layout().Bars());

                //move the linear part below the composite part
                for (int i = 0; i < linearBars.Bars().Count; i++)
                {
                    rect = linearBars.Bars()[i];
                    rect.SetTop(rect.GetTop() + (compositeHeight + ModuleWidth()));
                    linearBars.Bars()[i] = rect;
                }
                Layout().Bars().AddRange(linearBars.Bars());

                //composite separator
                double x = 5d * ModuleWidth();
                // The composite separator row starts five modules in, at y compositeHeight, and
                // skips four entries of separatorPattern at each end. Entries equal to '0' become
                // rectangles up to index 17 and past index 32. Between those, only every other '0'
                // in a run is drawn, starting with the one right after a '1'.
                for (int i = 4; i < separatorPattern.Length - 4; i++)
                {
                    if (i <= 17 && separatorPattern[i] == '0')
                    {
                        Layout().Bars().Add(new BoundingRect(x, compositeHeight, ModuleWidth(), ModuleWidth(), true));
                    }
                    else if (i > 17 && i <= 32)
                    {
                        if (separatorPattern[i] == '0' && separatorPattern[i - 1] == '1')
                        {
                            isBar = true;
                        }
                        if (separatorPattern[i] == '0')
                        {
                            if (isBar)
                            {
                                Layout().Bars().Add(new BoundingRect(x, compositeHeight, ModuleWidth(), ModuleWidth(), true));
                            }
                        }
                        if (separatorPattern[i] == '0')
                        {
                            isBar = !isBar;
                        }
                    }
                    else if (i > 32 && separatorPattern[i] == '0')
                    {
                        Layout().Bars().Add(new BoundingRect(x, compositeHeight, ModuleWidth(), ModuleWidth(), true));
                    }
                    x += ModuleWidth();
                }
            }
        }
    }

    /// <summary>
    /// Returns one character per module. Outside columns first..last (18 to 30 on top, 19 to 31
    /// below) it inverts bars. Inside, a '1' becomes '0' and the other modules alternate '1' and
    /// '0', restarting with '1' after each '1', so "1000" gives "0101". The first and last four
    /// entries are then set to '0', so bars needs at least four modules.
    /// </summary>
    private string BuildSeparator(bool isTop, string bars)
    {
        StringBuilder separator = new StringBuilder();
        int i, len, first, last;
        bool isSpace;

        len = bars.Length;
        first = isTop ? 18 : 19;
        last = isTop ? 30 : 31;

        isSpace = true;
        for (i = 0; i < len; i++)
        {
            if (i < first || i > last)
            {
                separator.Append(bars[i] == '1' ? '0' : '1');
            }
            else if (bars[i] == '1')
            {
                separator.Append('0');
                isSpace = true;
            }
            else
            {
                separator.Append(isSpace ? '1' : '0');
                isSpace = !isSpace;
            }
        }

        for (i = 0; i < 4; i++)
        {
            separator[i] = '0';
            separator[len - (i + 1)] = '0';
        }

        return separator.ToString();
    }

    #endregion Overrides 
}
