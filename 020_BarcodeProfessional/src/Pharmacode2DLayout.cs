/// <summary>
/// Lays out a two-dimensional symbol with optional trigger bars and colour calibration cells around
/// it. Encode first computes the symbol's offset so there is room for whatever is drawn left of or
/// above it, then adds the trigger bars, then the cells, and finally copies the symbol's own
/// modules shifted by that offset into a new collection. The file also holds a small cursor that
/// yields a fixed series of seven integers, two of them mixed with a seed. Last comes a barcode
/// built on Code128Barcode. It accepts only values of a checked shape and can replace its shown
/// text with spaced groups plus a computed check character.
/// </summary>
internal sealed class Pharmacode2DLayout : BarcodeBase {
    /// <summary>
    /// Selects the side that gets the three trigger bars, or None, and defaults to Left. Encode
    /// reads it twice: once to reserve space through offsetX and offsetY, and once to place the
    /// bars.
    /// </summary>
    public Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark TriggerMark = Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Left;

    /// <summary>
    /// Selects the calibration cell layout, and None draws no cells and reserves no space. Together
    /// with whether ModuleColumns equals ModuleRows, it decides how many cells appear and on which
    /// sides.
    /// </summary>
    public Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields ColorFields = Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard;

    /// <summary>
    /// This holds one colour index per calibration cell, and at least 8 entries are required.
    /// Standard uses 0-3. ExtraColorsVariantA uses 0-7 when ModuleColumns equals ModuleRows and 0-5 otherwise.
    /// ExtraColorsVariantB always uses all 8.
    /// </summary>
    public int[] CellColorIndexes = new int[8];

    /// <summary>
    /// Builds the output in three passes into a fresh collection: trigger bars, then calibration
    /// cells, then the symbol's modules shifted by (offsetX, offsetY). The offsets come first
    /// because marks and cells are placed relative to them. Example with GetModuleSize() = 0.01,
    /// Left marks and Standard cells: offsetX = 0.13779 + 0.03 = 0.16779 and offsetY = 0.05. The
    /// symbol then starts at (0.16779, 0.05), the upper cells sit at y 0 and the lower cells at
    /// 0.05 + height + 0.03.
    /// </summary>
    protected override void Encode()
    {
        // This must run first because it fills the symbol's own bar collection, and both the size
        // and the rectangles read below come from it.
        base.Encode();
        // offsetX becomes the left edge of the symbol in the output. Every mark or cell on the
        // left is placed at a negative distance from it, so anything drawn left of the symbol must
        // be added here first.
        double offsetX = 0.0;
        if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Left)
        {
            // The three left bars span 0.11811... + 0.01968... = 0.13779..., which is 3.5 times
            // 0.03937.... A gap of 3*GetModuleSize() separates them from the symbol.
            offsetX += 0.13779528439044952 + GetModuleSize() * 3.0;
        }
        // Standard cells lie only above and below, so they add no x shift. VariantA adds one
        // 2*GetModuleSize() column plus a 3*GetModuleSize() gap. VariantB with ModuleColumns != ModuleRows uses four columns per side,
        // the outermost starting 17*GetModuleSize() left of the symbol.
        if (ColorFields != Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.None && ColorFields != Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard)
        {
            if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                offsetX += GetModuleSize() * 5.0;
            }
            else
            {
                if (ModuleColumns != ModuleRows)
                {
                    offsetX += GetModuleSize() * 17.0;
                }
            }
        }
        // offsetY is the top edge of the symbol, built the same way as offsetX for anything drawn
        // above it. Right and Bottom marks add nothing to either offset because they are placed
        // after the symbol.
        double offsetY = 0.0;
        if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Top)
        {
            // Top marks take the same 0.13779... band and 3*GetModuleSize() gap as Left marks,
            // turned to run along the vertical axis.
            offsetY += 0.13779528439044952 + GetModuleSize() * 3.0;
        }
        // Standard and VariantA reserve 5*GetModuleSize() (a 2*GetModuleSize() cell row plus a 3*GetModuleSize() gap). VariantB
        // with ModuleColumns == ModuleRows reserves 9*GetModuleSize() for two rows at -5 and -9.
        if (ColorFields != Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.None)
        {
            if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard || ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                offsetY += GetModuleSize() * 5.0;
            }
            else
            {
                if (ModuleColumns == ModuleRows)
                {
                    offsetY += GetModuleSize() * 9.0;
                }
            }
        }
        // metrics gives the width and height of the symbol alone, before any offset. The
        // full-length bars and the half-width cells are sized from it.
        SymbolMetrics metrics = GetBarCollection().GetSize();
        // A new collection is filled and swapped in at the end, so the final loop still reads the
        // symbol's original, unshifted rectangles.
        BarCollection bars = new BarCollection();
        if (TriggerMark != Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.None)
        {
            if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Left)
            {
                // Left bars start at y offsetY and run for the symbol's height, so they line up
                // with the symbol and not with any cells above or below it. The thick bar
                // (0.03937..., twice the thin 0.01968...) is outermost at x 0, and the thin bars
                // start at 0.05905... and 0.11811.... Each extent is shortened by GetBarSpacing()
                // while its start stays put, so the spacing falls on the far edge.
                bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                bars.GetRectangles().Add(new ModuleRectangle(0.05905511811023623, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                bars.GetRectangles().Add(new ModuleRectangle(0.11811023622047245, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
            }
            else
            {
                if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Top)
                {
                    // Top bars mirror the left ones on the y axis. They start at offsetX and span
                    // the symbol's width, so any side columns reserved in offsetX are not covered.
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, 0.0, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, 0.11811023622047245, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                }
                else
                {
                    if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Right)
                    {
                        // Here offsetY is 0, because Right marks and no cells add nothing to it,
                        // so y 0 lines the bars up with the symbol.
                        if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.None)
                        {
                            // These mirror the left marks: a thin bar next to the symbol after a
                            // 3*GetModuleSize() gap, and the thick bar outermost at +0.09842..., ending at
                            // +0.13779....
                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.0984251968503937, 0.0, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.05905511811023623, 0.0, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0, 0.0, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                        }
                        else
                        {
                            if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard)
                            {
                                // Standard cells add no x space, so the bars follow the symbol
                                // after the 3*GetModuleSize() gap. Their y uses offsetY to skip
                                // the upper cell row.
                                bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.0984251968503937, offsetY, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.05905511811023623, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                            }
                            else
                            {
                                if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantA)
                                {
                                    // The right side cells end at offsetX + dtw + 5*GetModuleSize(). Since
                                    // offsetX is 5*GetModuleSize() here, that is dtw + 10*GetModuleSize(), and adding
                                    // the 3*GetModuleSize() gap gives 13.
                                    bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 13.0 + 0.0984251968503937, offsetY, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                    bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 13.0 + 0.05905511811023623, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                    bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 13.0, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                }
                                else
                                {
                                    if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantB)
                                    {
                                        if (ModuleColumns == ModuleRows)
                                        {
                                            // In the ModuleColumns == ModuleRows case, VariantB
                                            // places cells only above and below. offsetX is
                                            // therefore 0, and the bars sit 3*GetModuleSize()
                                            // right of the symbol, as with Standard.
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.0984251968503937, offsetY, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0 + 0.05905511811023623, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 3.0, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                        }
                                        else
                                        {
                                            // The outermost right column ends at offsetX + dtw +
                                            // 17*GetModuleSize() = dtw + 34*GetModuleSize(); adding the 3*GetModuleSize() gap
                                            // gives 37.
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 37.0 + 0.0984251968503937, offsetY, 0.03937007874015748 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 37.0 + 0.05905511811023623, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                            bars.GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() + GetModuleSize() * 37.0, offsetY, 0.01968503937007874 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Bottom)
                        {
                            if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.None)
                            {
                                // With no cells, offsetY is 0 and the bars begin 3*GetModuleSize()
                                // below the symbol. The thin bars sit at +0 and +0.05905..., and
                                // the thick bar is outermost at +0.09842....
                                bars.GetRectangles().Add(new ModuleRectangle(0.0, metrics.GetHeight() + GetModuleSize() * 3.0 + 0.0984251968503937, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                                bars.GetRectangles().Add(new ModuleRectangle(0.0, metrics.GetHeight() + GetModuleSize() * 3.0 + 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                bars.GetRectangles().Add(new ModuleRectangle(0.0, metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                            }
                            else
                            {
                                if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard)
                                {
                                    // The lower cells end at offsetY + dty + 5*GetModuleSize(), so 8*GetModuleSize()
                                    // leaves a 3*GetModuleSize() gap. Bar order is mirrored, with thin bars
                                    // nearest the symbol.
                                    bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0 + 0.0984251968503937, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                                    bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0 + 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                    bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                }
                                else
                                {
                                    if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantA)
                                    {
                                        // VariantA side columns move the symbol right, so these
                                        // bars start at offsetX and stay under the symbol. The
                                        // 8*GetModuleSize() skips the lower cell row and its gap,
                                        // as it does for Standard.
                                        bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0 + 0.0984251968503937, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                                        bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0 + 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                        bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 8.0, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                    }
                                    else
                                    {
                                        if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantB)
                                        {
                                            if (ModuleColumns == ModuleRows)
                                            {
                                                // The two lower rows reach offsetY + dty + 9*GetModuleSize(),
                                                // and the 3*GetModuleSize() gap gives 12.
                                                bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 12.0 + 0.0984251968503937, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                                                bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 12.0 + 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                                bars.GetRectangles().Add(new ModuleRectangle(0.0, offsetY + metrics.GetHeight() + GetModuleSize() * 12.0, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                            }
                                            else
                                            {
                                                // offsetY is 0 in this case (Bottom marks and
                                                // VariantB with ModuleColumns != ModuleRows add nothing to it), so
                                                // leaving it out matches the other branches.
                                                bars.GetRectangles().Add(new ModuleRectangle(offsetX, metrics.GetHeight() + GetModuleSize() * 8.0 + 0.0984251968503937, metrics.GetWidth() - GetBarSpacing(), 0.03937007874015748 - GetBarSpacing()));
                                                bars.GetRectangles().Add(new ModuleRectangle(offsetX, metrics.GetHeight() + GetModuleSize() * 8.0 + 0.05905511811023623, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                                bars.GetRectangles().Add(new ModuleRectangle(offsetX, metrics.GetHeight() + GetModuleSize() * 8.0, metrics.GetWidth() - GetBarSpacing(), 0.01968503937007874 - GetBarSpacing()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Cells are added after the marks. Each one is 2*GetModuleSize() thick minus
        // GetBarSpacing(). Each takes its colour from a fixed slot of CellColorIndexes, passed as
        // the last ModuleRectangle argument.
        if (ColorFields != Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.None)
        {
            if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.Standard)
            {
                // Without top marks, the upper cells sit at y 0, inside the 5*GetModuleSize() reserved by
                // offsetY. The lower cells go 3*GetModuleSize() below the symbol. Each row splits dtw() into
                // two halves.
                if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.None || TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Left || TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Right)
                {
                    // Each row is split at metrics.GetWidth()/2, and the second cell starts at the
                    // midpoint. With a width of 0.4, slot 0 covers offsetX to +0.2 and slot 1
                    // covers +0.2 to +0.4, each shortened by GetBarSpacing().
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[0]));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[1]));
                    // The lower row starts at offsetY + height, which is the bottom of the symbol,
                    // plus a 3*GetModuleSize() gap. Slots 2 and 3 take the left and right halves.
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[2]));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[3]));
                }
                else
                {
                    if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Top)
                    {
                        // offsetY already includes the top marks, so the upper cells go 5*GetModuleSize()
                        // above the symbol instead of at 0.
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY - GetModuleSize() * 5.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[0]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY - GetModuleSize() * 5.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[1]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[2]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[3]));
                    }
                    else
                    {
                        if (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Bottom)
                        {
                            // Bottom marks are placed below the cells, so the cell positions here
                            // are exactly those of the None, Left and Right case.
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[0]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[1]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[2]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[3]));
                        }
                    }
                }
            }
            else
            {
                if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantA)
                {
                    // The upper row follows the Standard rule, written inline. It sits
                    // 5*GetModuleSize() above the symbol when top marks occupy y 0, and at y 0
                    // otherwise. Slots 0 to 3 match Standard, and the side cells below are added
                    // on top of them.
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Top) ? (offsetY - GetModuleSize() * 5.0) : 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[0]));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, (TriggerMark == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DTriggerMark.Top) ? (offsetY - GetModuleSize() * 5.0) : 0.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[1]));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[2]));
                    bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[3]));
                    // When ModuleColumns == ModuleRows, each side is split into two half-height cells, with 6/7 on
                    // top and 4/5 below. Otherwise each side gets a single full-height cell.
                    if (ModuleColumns == ModuleRows)
                    {
                        // Side cells start 5*GetModuleSize() left of the symbol (2 wide plus a 3
                        // gap) and 3*GetModuleSize() right of it. The lower halves start at
                        // offsetY + height/2. With a height of 0.4, the halves span offsetY to
                        // +0.2 and +0.2 to +0.4.
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 5.0, offsetY + metrics.GetHeight() / 2.0, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() / 2.0 - GetBarSpacing(), CellColorIndexes[4]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 3.0, offsetY + metrics.GetHeight() / 2.0, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() / 2.0 - GetBarSpacing(), CellColorIndexes[5]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 5.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() / 2.0 - GetBarSpacing(), CellColorIndexes[6]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 3.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() / 2.0 - GetBarSpacing(), CellColorIndexes[7]));
                    }
                    else
                    {
                        // In the other case there is one full-height cell per side, slot 4 on the
                        // left and slot 5 on the right, and slots 6 and 7 are not read.
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 5.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[4]));
                        bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 3.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[5]));
                    }
                }
                else
                {
                    if (ColorFields == Neodynamic.WebControls.BarcodeProfessional.Pharmacode2DColorFields.ExtraColorsVariantB)
                    {
                        if (ModuleColumns == ModuleRows)
                        {
                            // For VariantB with ModuleColumns == ModuleRows there are two
                            // half-split rows above the symbol and two below. The inner rows
                            // (slots 0 to 3) sit at -5 and +3, like Standard. offsetY holds
                            // 9*GetModuleSize() plus any top marks, which leaves room for both
                            // upper rows.
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY - GetModuleSize() * 5.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[0]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY - GetModuleSize() * 5.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[1]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[2]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 3.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[3]));
                            // The outer upper row sits 9*GetModuleSize() above the symbol. With no
                            // top marks, offsetY is exactly 9*GetModuleSize(), so this row lands
                            // at y 0.
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY - GetModuleSize() * 9.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[4]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY - GetModuleSize() * 9.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[5]));
                            // The outer lower row starts at +7. The inner row ends at +5, which
                            // leaves a 2*GetModuleSize() gap, and this row ends at +9; the Bottom
                            // marks' factor of 12 adds their 3 gap to that.
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX, offsetY + metrics.GetHeight() + GetModuleSize() * 7.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[6]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() / 2.0, offsetY + metrics.GetHeight() + GetModuleSize() * 7.0, metrics.GetWidth() / 2.0 - GetBarSpacing(), GetModuleSize() * 2.0 - GetBarSpacing(), CellColorIndexes[7]));
                        }
                        else
                        {
                            // In the other case there are eight full-height columns, four per
                            // side, with slots alternating left and right from the inside out.
                            // Left columns start at -5, -9, -13 and -17 times GetModuleSize(), and
                            // right ones at +3, +7, +11 and +15 past the symbol, each 2 wide with
                            // 2 between. Example with module 0.01 and no marks: offsetX = 0.17, so
                            // the left columns start at x 0.12, 0.08, 0.04 and 0.
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 5.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[0]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 3.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[1]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 9.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[2]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 7.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[3]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 13.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[4]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 11.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[5]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX - GetModuleSize() * 17.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[6]));
                            bars.GetRectangles().Add(new ModuleRectangle(offsetX + metrics.GetWidth() + GetModuleSize() * 15.0, offsetY, GetModuleSize() * 2.0 - GetBarSpacing(), metrics.GetHeight() - GetBarSpacing(), CellColorIndexes[7]));
                        }
                    }
                }
            }
        }
        // Each module of the symbol is copied into the new collection, shifted by (offsetX,
        // offsetY). Only the bool value, size and position are set on the copy, and no colour
        // index is given, unlike the cells.
        foreach (ModuleRectangle source in barCollection.GetRectangles())
        {
            // A new rectangle is filled field by field, so the shifted values are what the new
            // collection holds.
            ModuleRectangle rect = default(ModuleRectangle);
            rect.SetBoolValue(source.GetBoolValue());
            rect.SetHeight(source.GetHeight());
            rect.SetWidth(source.GetWidth());
            rect.SetTop(source.GetTop() + offsetY);
            rect.SetLeft(source.GetLeft() + offsetX);
            bars.GetRectangles().Add(rect);
        }
        // The combined collection of marks, cells and the shifted symbol replaces the one that
        // base.Encode filled.
        SetBarCollection(bars);
    }
}
/// <summary>
/// Holds a nested cursor type that produces a fixed series of integers that depends on a seed.
/// </summary>
internal static class SequenceFactory
{
    /// <summary>
    /// A step-by-step cursor in which states 0 to 6 each yield one value and advance, and state 7
    /// ends the series. State -1 marks a step in progress or a finished cursor, and -2 marks an
    /// instance that may hand itself out from GetEnumerator. Each pass started in state 0 yields
    /// seven values in the same order, and the second and sixth are XOR-ed with the seed.
    /// </summary>
    internal sealed class IntSequenceIterator : ICursorCollection<int>, ICursorSource, IGenericCursor<int>, IReleasable, IItemCursor
    {
        /// <summary>
        /// GetEnumerator copies this seed into the cursor it returns. Changing it later does not
        /// affect a cursor already handed out, because the int is copied.
        /// </summary>
        public int InitialSeed;

        /// <summary>
        /// Holds the current step, with values as described for the class.
        /// </summary>
        private int state;

        /// <summary>
        /// Holds the last value yielded, which is 0 until the first successful MoveNext.
        /// </summary>
        private int current;

        /// <summary>
        /// Records the thread that created the instance, because GetEnumerator hands out this same
        /// object only on that thread.
        /// </summary>
        private int ownerThreadId;

        /// <summary>
        /// Holds the copy of InitialSeed taken by GetEnumerator, which MoveNext reads at steps 1
        /// and 5.
        /// </summary>
        private int seed;

        [global::System.Diagnostics.DebuggerHidden]
        public IntSequenceIterator(int initialState)
        {
            state = initialState;
            ownerThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        [global::System.Diagnostics.DebuggerHidden]
        void IReleasable.Release()
        {
        }

        /// <summary>
        /// Each call sets state to -1 while it works, stores the value in current and moves to the
        /// next step. The seventh value comes from step 6. The call after that returns false and
        /// leaves state at -1, so every later call also returns false through default.
        /// </summary>
        bool IItemCursor.MoveNext()
        {
            switch (state)
            {
                default:
                    return false;
                case 0:
                    state = -1;
                    current = 1902793891;
                    state = 1;
                    return true;
                case 1:
                    state = -1;
                    // This value depends on the seed, which is XOR-ed with a fixed constant. A
                    // different seed changes this value and the one at step 5, while the other
                    // five values stay the same.
                    current = (seed ^ 0xB13C88B);
                    state = 2;
                    return true;
                case 2:
                    state = -1;
                    current = 1362716211;
                    state = 3;
                    return true;
                case 3:
                    state = -1;
                    current = 896703871;
                    state = 4;
                    return true;
                case 4:
                    state = -1;
                    current = 982201612;
                    state = 5;
                    return true;
                case 5:
                    state = -1;
                    current = (seed ^ -2019536667);
                    state = 6;
                    return true;
                case 6:
                    state = -1;
                    current = -45931558;
                    state = 7;
                    return true;
                // Returns false once all seven values have been read.
                case 7:
                    state = -1;
                    return false;
            }
        }

        [global::System.Diagnostics.DebuggerHidden]
        int IGenericCursor<int>.Current()
        {
            return current;
        }

        [global::System.Diagnostics.DebuggerHidden]
        void IItemCursor.Reset()
        {
            throw new global::System.NotSupportedException();
        }

        [global::System.Diagnostics.DebuggerHidden]
        object IItemCursor.Current()
        {
            return current;
        }

        [global::System.Diagnostics.DebuggerHidden]
        IGenericCursor<int> ICursorCollection<int>.GetEnumerator()
        {
            IntSequenceIterator iterator;
            if (state == -2 && ownerThreadId == global::System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                iterator = this;
            }
            else
            {
                // The new cursor starts at 0 and is ready for MoveNext.
                iterator = new IntSequenceIterator(0);
            }
            // The seed is set on whichever cursor is returned, so both a reused and a new instance
            // read the current InitialSeed.
            iterator.seed = InitialSeed;
            return iterator;
        }

        [global::System.Diagnostics.DebuggerHidden]
        IItemCursor ICursorSource.OpenCursor()
        {
            // The non-generic entry point goes through the generic GetEnumerator, so both follow
            // the same reuse rule.
            return ((ICursorCollection<int>)this).GetEnumerator();
        }
    }
}
internal sealed class DpdCodeBarcode : Code128Barcode
{
    /// <summary>
    /// Holds the last accepted value, first character included, and DrawBars reads it to build the
    /// shown text. It stays empty until SetValueText succeeds.
    /// </summary>
    private string rawValue = string.Empty;

    /// <summary>
    /// Marks the symbol as drawn and sets the Code128 code set to Auto.
    /// </summary>
    public DpdCodeBarcode()
    {
        SetIsDrawn(true);
        SetCodeSet(Neodynamic.WebControls.BarcodeProfessional.Code128.Auto);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetValueText()
    {
        return base.GetValueText();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValueText(string value)
    {
        if (value == null)
        {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        if (value.Length < 28)
        {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        // The first character is checked on its own because the pattern test starts at index 1.
        // Cast to byte, it must fall within 32 to 127.
        if ((byte)value[0] < 32 || (byte)value[0] > 127)
        {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        // The pattern text comes from ResourceStrings, so the accepted shape of characters 1
        // onward is defined there and not in this method.
        if (BarcodeSymbology.IsMatchPattern(value.Substring(1), ResourceStrings.GetString(2108223295)))
        {
            // The full value, first character included, goes to the base for encoding, and
            // rawValue keeps it for the check text.
            rawValue = value;
            base.SetValueText(value);
            return;
        }
        throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
    }

    /// <summary>
    /// After the base draws, this can replace the shown text with grouped characters and a check
    /// character. The first character of rawValue is neither shown nor counted.
    /// </summary>
    protected override void DrawBars()
    {
        base.DrawBars();
        // Without ShowChecksum, the text left by the base is kept.
        if (GetShowChecksum())
        {
            // For characters found in the charset, the running check stays within 1 to 36. It
            // starts at 36, and each step adds the index, folds once by 36, doubles, and folds
            // once by 37.
            int modulus = 36;
            int check = modulus;
            string charset = ResourceStrings.GetString(2108223254);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // The loop starts at 1, matching the pattern test in SetValueText, which also skips
            // the first character.
            for (int i = 1; i < rawValue.Length; i++)
            {
                stringBuilder.Append(rawValue[i]);
                // Worked example with indexes 5 then 30: 36+5 = 41 folds to 5 and doubles to 10;
                // then 10+30 = 40 folds to 4 and doubles to 8.
                check += charset.IndexOf(rawValue[i]);
                if (check > modulus)
                {
                    check -= modulus;
                }
                // After doubling the value lies in 2 to 72, and one subtraction of 37 brings it
                // back into 1 to 36.
                check *= 2;
                if (check >= modulus + 1)
                {
                    check -= (modulus + 1);
                }
                // Listed positions get a space after them, while default continues the loop and
                // skips the space. With a 28-character value the groups are 1-4, 5-7, 8-11, 12-15,
                // 16-19, 20-21, 22-24 and 25-27, and the check character follows the last space.
                // Characters past 27 would be added without spaces.
                switch (i)
                {
                    default:
                        continue;
                    case 4:
                        break;
                    case 7:
                        break;
                    case 11:
                        break;
                    case 15:
                        break;
                    case 19:
                        break;
                    case 21:
                        break;
                    case 24:
                        break;
                    case 27:
                        break;
                }
                stringBuilder.Append(' ');
            }
            // Turns the running value into the check: 37 - check gives 1 to 36, and 36 maps to 0,
            // so the index ends in 0 to 35. Continuing the example, a check of 8 gives 29.
            check = modulus + 1 - check;
            if (check == modulus)
            {
                check = 0;
            }
            // The check character is looked up in the same charset whose indexes were summed.
            stringBuilder.Append(charset[check]);
            // The grouped characters and the check character become the symbol's custom text.
            SetCustomText(stringBuilder.ToString());
        }
    }
}
