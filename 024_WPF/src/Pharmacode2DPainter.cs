/// <summary>
/// Adds trigger bars and colour fields around the base symbol's modules. RenderModules lets the
/// base class lay out the modules and measures them. It then builds a new element list: up to three
/// trigger bars on the chosen side, up to eight colour rectangles whose colours come from
/// ColorIndexes, and every module rectangle shifted by offsetX and offsetY so the marks and fields
/// fit to its left and above it. Module size and bar gap come from the base class, and the three
/// public fields are read only inside RenderModules.
/// </summary>
internal sealed class Pharmacode2DPainter : DataMatrixBarcode2
{
    /// <summary>
    /// Side of the symbol that gets the three trigger bars, or None for no bars. Left and Top also
    /// push the modules right or down by the bar block plus a three-module gap.
    /// </summary>
    public Neodynamic.WPF.Pharmacode2DTriggerMark TriggerMark = Neodynamic.WPF.Pharmacode2DTriggerMark.Left;
    /// <summary>
    /// Chooses the colour fields. Standard gives four horizontal fields. ExtraColorsVariantA gives
    /// those four plus two or four vertical strips. ExtraColorsVariantB gives eight fields whose
    /// orientation depends on whether the symbol is square.
    /// </summary>
    public Neodynamic.WPF.Pharmacode2DColorFields ColorFields = Neodynamic.WPF.Pharmacode2DColorFields.Standard;
    /// <summary>
    /// Colour index for each field, passed as the last Rect2 argument. Standard reads entries 0–3,
    /// VariantA reads 0–5 on non-square symbols and 0–7 on square ones, and VariantB reads all
    /// eight. Unset entries stay 0.
    /// </summary>
    public int[] ColorIndexes = new int[8];
    public Pharmacode2DPainter()
    {
    }
    /// <summary>
    /// Must run after the base has produced its module rectangles, because both the bounds and the
    /// copy loop at the end read them.
    /// </summary>
    protected override void RenderModules()
    {
        // Fills the element list that ComputeBounds and the final copy loop read.
        base.RenderModules();
        // offsetX is the horizontal room reserved left of the modules. For example, with module
        // size m = 0.02, no trigger and VariantB on a non-square symbol, it is 17 × 0.02 = 0.34.
        // That is exactly where the outermost left strip, at offsetX − 17m, starts: x = 0.
        double offsetX = 0d;
        if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Left)
        {
            // The bars below start at ToInch arguments 0, 0.059… and 0.118…, and the last one is
            // 0.0196… wide. The block therefore ends at argument 0.1377…, and adding three modules
            // gives the gap before the symbol.
            offsetX += UnitConverter.ToInch(0.13779528439044952) + this.GetModuleSize() * 3d;
        }
        // Only VariantA and non-square VariantB put vertical strips on the left. VariantA's single
        // strip sits at offsetX − 5m (2m wide plus a 3m gap), and non-square VariantB's outermost
        // strip sits at offsetX − 17m. Standard and square VariantB keep all fields above and
        // below, so they add no horizontal room.
        if (this.ColorFields != Neodynamic.WPF.Pharmacode2DColorFields.None && this.ColorFields != Neodynamic.WPF.Pharmacode2DColorFields.Standard)
        {
            if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                offsetX += this.GetModuleSize() * 5d;
            }
            else if (this.SymbolWidth != this.SymbolHeight)
            {
                offsetX += this.GetModuleSize() * 17d;
            }
        }
        // offsetY is the vertical room reserved above the modules, built the same way: the trigger
        // block for Top, then space for the colour rows.
        double offsetY = 0d;
        if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Top)
        {
            offsetY += UnitConverter.ToInch(0.13779528439044952) + this.GetModuleSize() * 3d;
        }
        // Standard and VariantA have one row above, 2m high at offsetY − 5m, which leaves a 3m
        // gap. Square VariantB stacks a second row at offsetY − 9m, hence 9m. Non-square VariantB
        // adds nothing because its fields are vertical.
        if (this.ColorFields != Neodynamic.WPF.Pharmacode2DColorFields.None)
        {
            if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.Standard || this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                offsetY += this.GetModuleSize() * 5d;
            }
            else if (this.SymbolWidth == this.SymbolHeight)
            {
                offsetY += this.GetModuleSize() * 9d;
            }
        }
        // The X and Y of these bounds are used throughout as the module area's width W and height
        // H.
        Point2D bounds = this.EnsureElements().ComputeBounds();
        // Marks and fields are added in final coordinates. The modules are copied in at the end,
        // already shifted.
        BarcodeLayout layout = new BarcodeLayout();
        if (this.TriggerMark != Neodynamic.WPF.Pharmacode2DTriggerMark.None)
        {
            if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Left)
            {
                // Left bars are vertical and H tall, starting at offsetY so they line up with the
                // shifted modules: one wide bar at 0, then two narrow ones. Every rectangle here
                // and below loses GetBarGap from its width and height.
                layout.GetItems().Add(new Rect2(0d, offsetY, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                layout.GetItems().Add(new Rect2(UnitConverter.ToInch(0.05905511811023623), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                layout.GetItems().Add(new Rect2(UnitConverter.ToInch(0.11811023622047245), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
            }
            else if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Top)
            {
                // Top bars use the same pattern turned horizontal. They are W wide and start at
                // offsetX so they sit over the modules.
                layout.GetItems().Add(new Rect2(offsetX, 0d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                layout.GetItems().Add(new Rect2(offsetX, UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                layout.GetItems().Add(new Rect2(offsetX, UnitConverter.ToInch(0.11811023622047245), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
            }
            else if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Right)
            {
                // Right bars are mirrored, with the narrow bars nearest the symbol and the wide
                // bar outermost at argument 0.098…. They start 3m past whatever element is
                // rightmost, which is why the module count differs per colour layout.
                if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.None)
                {
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.0984251968503937), 0d, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.05905511811023623), 0d, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d, 0d, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.Standard)
                {
                    // y is offsetY so the bars line up with the modules below the top colour row.
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.0984251968503937), offsetY, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.05905511811023623), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantA)
                {
                    // The right VariantA strip starts at offsetX + W + 3m = W + 8m and ends at W +
                    // 10m. Starting at W + 13m keeps the 3m gap.
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 13d + UnitConverter.ToInch(0.0984251968503937), offsetY, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 13d + UnitConverter.ToInch(0.05905511811023623), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 13d, offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantB)
                {
                    // Square VariantB has no side strips and offsetX is 0, so the bars sit 3m from
                    // the modules, as with Standard.
                    if (this.SymbolWidth == this.SymbolHeight)
                    {
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.0984251968503937), offsetY, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.05905511811023623), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    }
                    else
                    {
                        // The outermost right strip starts at offsetX + W + 15m = W + 32m and ends
                        // at W + 34m, so the bars begin 3m later, at W + 37m.
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 37d + UnitConverter.ToInch(0.0984251968503937), offsetY, UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 37d + UnitConverter.ToInch(0.05905511811023623), offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(bounds.GetCoordX() + this.GetModuleSize() * 37d, offsetY, UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap()));
                    }
                }
            }
            else if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Bottom)
            {
                // Bottom bars are horizontal and W wide, mirrored like Right with the narrow bar
                // first. With no fields, offsetY is 0, so they start 3m below the modules.
                if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.None)
                {
                    layout.GetItems().Add(new Rect2(0d, bounds.GetCoordY() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.0984251968503937), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(0d, bounds.GetCoordY() + this.GetModuleSize() * 3d + UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(0d, bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.Standard)
                {
                    // The bottom field row ends at offsetY + H + 5m, and 8m adds the 3m gap. x is
                    // 0 because offsetX is 0 for Standard when the trigger is Bottom.
                    layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.0984251968503937), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantA)
                {
                    // VariantA starts at offsetX (5m) so the bars stay under the modules rather
                    // than under the left strip.
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.0984251968503937), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 8d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                }
                else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantB)
                {
                    if (this.SymbolWidth == this.SymbolHeight)
                    {
                        // Square VariantB has two bottom rows ending at offsetY + H + 9m, so 12m
                        // keeps the 3m gap.
                        layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 12d + UnitConverter.ToInch(0.0984251968503937), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 12d + UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(0d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 12d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                    }
                    else
                    {
                        // Here offsetY is 0 and there are no bottom rows, so the bars start at H +
                        // 8m. x is offsetX (17m), which keeps them under the modules.
                        layout.GetItems().Add(new Rect2(offsetX, bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.0984251968503937), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.03937007874015748) - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(offsetX, bounds.GetCoordY() + this.GetModuleSize() * 8d + UnitConverter.ToInch(0.05905511811023623), bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                        layout.GetItems().Add(new Rect2(offsetX, bounds.GetCoordY() + this.GetModuleSize() * 8d, bounds.GetCoordX() - this.GetBarGap(), UnitConverter.ToInch(0.01968503937007874) - this.GetBarGap()));
                    }
                }
            }
        }
        // Each field is 2m thick minus the bar gap and spans a whole side of the module area or
        // half of one. Halves split W or H at the midpoint.
        if (this.ColorFields != Neodynamic.WPF.Pharmacode2DColorFields.None)
        {
            if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.Standard)
            {
                // Without a Top trigger, offsetY is exactly 5m, so y = 0 equals offsetY − 5m. The
                // bottom row starts 3m below the modules. For example, with m = 0.02 and H = 0.4,
                // the top row spans 0–0.04, the modules 0.10–0.50 and the bottom row 0.56–0.60.
                if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.None || this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Left || this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Right)
                {
                    layout.GetItems().Add(new Rect2(offsetX, 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[0]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[1]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[2]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[3]));
                }
                else if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Top)
                {
                    // Under a Top trigger, offsetY also holds the bar block, so the top row is
                    // placed relative to offsetY instead of at 0.
                    layout.GetItems().Add(new Rect2(offsetX, offsetY - this.GetModuleSize() * 5d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[0]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY - this.GetModuleSize() * 5d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[1]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[2]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[3]));
                }
                else if (this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Bottom)
                {
                    // These are the same rectangles as in the None/Left/Right branch. The bottom
                    // bars were already placed 3m below this row.
                    layout.GetItems().Add(new Rect2(offsetX, 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[0]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[1]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[2]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[3]));
                }
            }
            else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                // The conditional y follows the Standard branches: offsetY − 5m under a Top
                // trigger, otherwise 0, which equals offsetY − 5m in that case too.
                layout.GetItems().Add(new Rect2(offsetX, this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Top ? offsetY - this.GetModuleSize() * 5d : 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[0]));
                layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, this.TriggerMark == Neodynamic.WPF.Pharmacode2DTriggerMark.Top ? offsetY - this.GetModuleSize() * 5d : 0d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[1]));
                layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[2]));
                layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[3]));
                // Square symbols get four half-height side strips. Indexes 4 and 5 cover the half
                // starting at offsetY + H/2, and indexes 6 and 7 cover the half starting at
                // offsetY.
                if (this.SymbolWidth == this.SymbolHeight)
                {
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 5d, offsetY + bounds.GetCoordY() / 2d, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() / 2d - this.GetBarGap(), this.ColorIndexes[4]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY + bounds.GetCoordY() / 2d, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() / 2d - this.GetBarGap(), this.ColorIndexes[5]));
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 5d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() / 2d - this.GetBarGap(), this.ColorIndexes[6]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() / 2d - this.GetBarGap(), this.ColorIndexes[7]));
                }
                else
                {
                    // Non-square symbols get one full-height strip per side, so ColorIndexes[6]
                    // and [7] are not read.
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 5d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[4]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[5]));
                }
            }
            else if (this.ColorFields == Neodynamic.WPF.Pharmacode2DColorFields.ExtraColorsVariantB)
            {
                // Square VariantB stacks two horizontal rows above and two below, 4m apart:
                // indexes 0–1 at offsetY − 5m, 4–5 at offsetY − 9m, 2–3 at offsetY + H + 3m and
                // 6–7 at offsetY + H + 7m.
                if (this.SymbolWidth == this.SymbolHeight)
                {
                    layout.GetItems().Add(new Rect2(offsetX, offsetY - this.GetModuleSize() * 5d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[0]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY - this.GetModuleSize() * 5d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[1]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[2]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 3d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[3]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY - this.GetModuleSize() * 9d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[4]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY - this.GetModuleSize() * 9d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[5]));
                    layout.GetItems().Add(new Rect2(offsetX, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 7d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[6]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() / 2d, offsetY + bounds.GetCoordY() + this.GetModuleSize() * 7d, bounds.GetCoordX() / 2d - this.GetBarGap(), this.GetModuleSize() * 2d - this.GetBarGap(), this.ColorIndexes[7]));
                }
                else
                {
                    // Non-square VariantB uses eight full-height strips alternating left and right
                    // and stepping outward every 4m. The left strips sit at offsetX − 5, 9, 13 and
                    // 17m, and the right strips at offsetX + W + 3, 7, 11 and 15m. With m = 0.02
                    // and offsetX = 0.34, the left strips start at 0.24, 0.16, 0.08 and 0.
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 5d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[0]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 3d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[1]));
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 9d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[2]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 7d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[3]));
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 13d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[4]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 11d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[5]));
                    layout.GetItems().Add(new Rect2(offsetX - this.GetModuleSize() * 17d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[6]));
                    layout.GetItems().Add(new Rect2(offsetX + bounds.GetCoordX() + this.GetModuleSize() * 15d, offsetY, this.GetModuleSize() * 2d - this.GetBarGap(), bounds.GetCoordY() - this.GetBarGap(), this.ColorIndexes[7]));
                }
            }
        }
        // Copies each module rectangle into the new list, keeping its flag and size and shifting
        // it by the reserved offsets. The marks and fields above were placed with the same
        // offsets, so everything stays aligned.
        foreach (Rect2 item in this.elements.GetItems())
        {
            Rect2 moved;
            moved = default(Rect2);
            moved.SetFlag(item.GetFlag());
            moved.SetHeight(item.GetHeight());
            moved.SetWidth(item.GetWidth());
            moved.SetY(item.GetY() + offsetY);
            moved.SetX(item.GetX() + offsetX);
            layout.GetItems().Add(moved);
        }
        // Replaces the element list with the combined one, so later drawing sees the marks, fields
        // and shifted modules together.
        this.SetElements(layout);
    }
}
