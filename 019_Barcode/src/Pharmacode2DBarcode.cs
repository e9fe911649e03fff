// Pharmacode 2D: part 001's Pharmacode2DTriggerRenderer (the class its engine builds for this symbology), ported onto this
// part's BarcodeBase under the name this part calls it by.
using System.Drawing.Drawing2D;


/// <summary>
/// Lays out a Pharmacode 2D symbol as a flat list of boxes: it takes the matrix that the base class
/// builds, shifts it right and down to make room for an optional trigger mark and colour strips,
/// and adds those as extra boxes. The three public fields below pick the layout. No other member is
/// declared here, so all of the work happens in BuildSymbols.
/// </summary>
internal sealed class Pharmacode2DBarcode : ChecksumBase
{
	#region Private/Protected/Internal members

	#region Properties backing fields

	/// <summary>
	/// Picks the side that gets the three trigger bars, or None for no bars. Only Left and Top add
	/// to the margins that shift the matrix. Right and Bottom bars are placed beyond the matrix's
	/// far edge, so they need no shift.
	/// </summary>
	public Pharmacode2DTriggerMark triggerMark = Pharmacode2DTriggerMark.Left;
	/// <summary>
	/// Picks the colour-strip layout. None draws no strips. Standard draws four strips, two above
	/// and two below the matrix. ExtraColorsVariantA adds side strips. ExtraColorsVariantB adds a
	/// second ring of strips, stacked above and below when ModuleColumns equals ModuleRows and
	/// beside the matrix otherwise.
	/// </summary>
	public Pharmacode2DColorFields colorFields = Pharmacode2DColorFields.Standard;
	/// <summary>
	/// Colour values passed as the fifth BoundingBox argument, indexed by strip. Standard reads
	/// entries 0 to 3. VariantA reads 0 to 5 on a non-square matrix and 0 to 7 on a square one.
	/// VariantB reads all eight. A shorter array therefore throws IndexOutOfRangeException in those
	/// branches.
	/// </summary>
	public int[] colors = new int[8];

	#endregion

	#region Methods

	/// <summary>
	/// Works in four steps. It computes the x and y margins. It reads the unshifted matrix size
	/// into s. It adds trigger bars and colour strips to a new collection, then appends copies of
	/// the matrix boxes shifted by the margins. Finally it replaces the geometry with that
	/// collection, so the trigger and strip boxes come before the matrix boxes in the list.
	/// </summary>
	protected override void BuildSymbols() 
	{
		// The bounds read into s and the boxes copied at the end both come from the geometry this
		// call builds, so it has to run before anything below.
		base.BuildSymbols(); //check base first

        // Horizontal offset for every matrix box, and the left edge of the horizontal colour
        // strips. For example, with a module size m of 0.02, a Left trigger gives
        // 0.13779528439044952 + 0.06 = 0.19779528439044952. Adding VariantB on a non-square matrix
        // adds 17m = 0.34, for a total of about 0.5378.
        double trigger_x_margin = 0;
        if (this.triggerMark == Pharmacode2DTriggerMark.Left)
        {
            // The constant equals the right edge of the third Left trigger bar
            // (0.11811023622047245 + 0.01968503937007874). The matrix therefore starts three
            // modules to the right of the last bar.
            trigger_x_margin += 0.13779528439044952 + GetModuleSize() * 3;
        }
        // Standard is excluded because its strips only sit above and below the matrix, so they
        // need no horizontal room. VariantB on a square matrix also stacks its strips vertically,
        // so it falls through both tests and adds nothing here.
        if (this.colorFields != Pharmacode2DColorFields.None
            && this.colorFields != Pharmacode2DColorFields.Standard)
        {
            if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                // VariantA side strips start 5m left of the matrix and are 2m wide. This margin
                // keeps them at x = 0 or to the right of it, with a 3m gap before the matrix.
                trigger_x_margin += GetModuleSize() * 5;
            }
            else if (this.ModuleColumns != this.ModuleRows)
            {
                // The outermost of the four left columns starts 17m left of the matrix (see the
                // non-square VariantB strips). This margin moves it to the matrix's own starting
                // x, which is x = 0 when there is no Left trigger.
                trigger_x_margin += GetModuleSize() * 17;
            }
        }

        // Vertical offset for every matrix box, built the same way as the x margin. The trigger
        // and strip boxes that sit beside the matrix also start at this y.
        double trigger_y_margin = 0;
        if (this.triggerMark == Pharmacode2DTriggerMark.Top)
        {
            // Same value as the Left case. With a Top trigger the matrix starts three modules
            // below the bottom edge of the third bar.
            trigger_y_margin += 0.13779528439044952 + GetModuleSize() * 3;
        }
        if (this.colorFields != Pharmacode2DColorFields.None)
        {
            // Standard and VariantA both put a 2m-high strip row 5m above the matrix, leaving a 3m
            // gap. Without a Top trigger that row lands at y = 0.
            if (this.colorFields == Pharmacode2DColorFields.Standard
                || this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                trigger_y_margin += GetModuleSize() * 5;
            }
            else if (this.ModuleColumns == this.ModuleRows)
            {
                // A square VariantB matrix has two strip rows above it, the outer one at 9m above
                // the matrix. A non-square VariantB matrix has its strips at the sides, so it adds
                // no vertical margin.
                trigger_y_margin += GetModuleSize() * 9;
            }
        }

        //calc rendering size info...
        Point2D s = this.GetGeometry().GetBounds();

        //create rendering info bars & spaces list
        ElementCollection barsSpaces = new ElementCollection();

        // Each trigger mark is one wide bar and two narrow ones. In every position the wide bar is
        // the one farthest from the matrix. Every width and height subtracts GetBarSpacing, which
        // leaves that much gap between neighbouring boxes.
        if (this.triggerMark != Pharmacode2DTriggerMark.None)
        {
            if (this.triggerMark == Pharmacode2DTriggerMark.Left)
            {
                // Left bars run from x = 0 outward toward the matrix. Their height is the full
                // matrix height, starting at the matrix's top.
                barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                barsSpaces.GetElements().Add(new BoundingBox(0.05905511811023623, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                barsSpaces.GetElements().Add(new BoundingBox(0.11811023622047245, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
            }
            else if (this.triggerMark == Pharmacode2DTriggerMark.Top)
            {
                // Top bars mirror the Left case on the y axis. They start at the matrix's left
                // edge and span its full width.
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, 0, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, 0.11811023622047245, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
            }
            else if (this.triggerMark == Pharmacode2DTriggerMark.Right)
            {
                // Right bars are measured from s.GetX(), the unshifted matrix width. Their
                // distance from that edge depends on how far the matrix and right-side strips have
                // been pushed right.
                if (this.colorFields == Pharmacode2DColorFields.None)
                {
                    // With no strips, the nearest bar sits 3m past the matrix, and the wide bar is
                    // outermost at an extra 0.0984251968503937.
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.0984251968503937, 0, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.05905511811023623, 0, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3, 0, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.Standard)
                {
                    // Standard adds no x margin and draws no side strips, so the offset is the
                    // same 3m as with no strips. Only the top is lowered to the matrix's y margin.
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.0984251968503937, trigger_y_margin, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.05905511811023623, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
                {
                    // The matrix ends at 5m + X, and the right strip ends at 5m + X + 3m + 2m = X
                    // + 10m. Starting the bars at X + 13m keeps the same 3m gap.
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 13 + 0.0984251968503937, trigger_y_margin, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 13 + 0.05905511811023623, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 13, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
                {
                    if (this.ModuleColumns == this.ModuleRows)
                    {
                        // Square VariantB has no side strips and no x margin, so the bars sit 3m
                        // past the matrix.
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.0984251968503937, trigger_y_margin, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3 + 0.05905511811023623, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 3, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    }
                    else
                    {
                        // The outermost right column ends at 17m + X + 15m + 2m = X + 34m.
                        // Starting at X + 37m leaves a 3m gap.
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 37 + 0.0984251968503937, trigger_y_margin, 0.03937007874015748 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 37 + 0.05905511811023623, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(s.GetX() + GetModuleSize() * 37, trigger_y_margin, 0.01968503937007874 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing()));
                    }

                }
            }
            else if (this.triggerMark == Pharmacode2DTriggerMark.Bottom)
            {
                // Bottom bars mirror the Right cases on the y axis, measured from s.GetY(), the
                // unshifted matrix height.
                if (this.colorFields == Pharmacode2DColorFields.None)
                {
                    barsSpaces.GetElements().Add(new BoundingBox(0, s.GetY() + GetModuleSize() * 3 + 0.0984251968503937, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(0, s.GetY() + GetModuleSize() * 3 + 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(0, s.GetY() + GetModuleSize() * 3, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.Standard)
                {
                    // For Standard, the lower strip row ends at trigger_y_margin + Y + 3m + 2m.
                    // Adding 8m puts the nearest bar 3m below it.
                    barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 8 + 0.0984251968503937, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 8 + 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 8, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
                {
                    // VariantA uses the same vertical offset as Standard. Unlike Standard, it
                    // starts the bars at the x margin, which includes the 5m for its side strips.
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 8 + 0.0984251968503937, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 8 + 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 8, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                }
                else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
                {
                    if (this.ModuleColumns == this.ModuleRows)
                    {
                        // Square VariantB has two lower strip rows, the outer one ending at
                        // trigger_y_margin + Y + 9m, so the bars start at +12m.
                        barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 12 + 0.0984251968503937, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 12 + 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(0, trigger_y_margin + s.GetY() + GetModuleSize() * 12, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                    }
                    else
                    {
                        // Non-square VariantB adds no y margin, so the bars are measured from Y
                        // alone. They start at the x margin that includes the left columns.
                        barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, s.GetY() + GetModuleSize() * 8 + 0.0984251968503937, s.GetX() - this.GetBarSpacing(), 0.03937007874015748 - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, s.GetY() + GetModuleSize() * 8 + 0.05905511811023623, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                        barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, s.GetY() + GetModuleSize() * 8, s.GetX() - this.GetBarSpacing(), 0.01968503937007874 - this.GetBarSpacing()));
                    }
                }
            }
        }

        // Colour strips are 2m thick, leave a 3m gap from the matrix, and are spaced 4m apart from
        // one another. Each horizontal row is split into a left half and a right half of the
        // matrix width.
        if (this.colorFields != Pharmacode2DColorFields.None)
        {
            if (this.colorFields == Pharmacode2DColorFields.Standard)
            {
                // For Standard, a Bottom trigger takes the same placement as None, Left and Right.
                // Only Top moves the upper row, which goes from y = 0 to just below the trigger
                // bars.
                if (this.triggerMark == Pharmacode2DTriggerMark.None
                    || this.triggerMark == Pharmacode2DTriggerMark.Left
                    || this.triggerMark == Pharmacode2DTriggerMark.Right)
                {
                    // For example, with m = 0.02, no trigger and matrix height Y, the y margin is
                    // 0.1. The upper strips sit at y = 0 with height 0.04 minus spacing, the
                    // matrix starts at 0.1, and the lower strips start at 0.1 + Y + 0.06.
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[0]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[1]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[2]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[3]));
                }
                else if (this.triggerMark == Pharmacode2DTriggerMark.Top)
                {
                    // trigger_y_margin - 5m equals the trigger constant plus 3m, so this row sits
                    // three modules below the last Top bar.
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin - GetModuleSize() * 5, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[0]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin - GetModuleSize() * 5, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[1]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[2]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[3]));
                }
                else if (this.triggerMark == Pharmacode2DTriggerMark.Bottom)
                {
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[0]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[1]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[2]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[3]));
                }
            }
            else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                // The upper and lower rows match Standard. The conditional applies the Top case
                // inline instead of through separate branches.
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, this.triggerMark == Pharmacode2DTriggerMark.Top ? trigger_y_margin - GetModuleSize() * 5 : 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[0]));
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, this.triggerMark == Pharmacode2DTriggerMark.Top ? trigger_y_margin - GetModuleSize() * 5 : 0, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[1]));
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[2]));
                barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[3]));

                // On a square matrix each side gets two half-height strips, with colours 4 and 5
                // for the lower halves and 6 and 7 for the upper halves. Otherwise each side gets
                // one full-height strip using colours 4 and 5 only.
                if (this.ModuleColumns == this.ModuleRows)
                {
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 5, trigger_y_margin + s.GetY() / 2.0, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() / 2.0 - this.GetBarSpacing(), colors[4]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 3, trigger_y_margin + s.GetY() / 2.0, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() / 2.0 - this.GetBarSpacing(), colors[5]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 5, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() / 2.0 - this.GetBarSpacing(), colors[6]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 3, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() / 2.0 - this.GetBarSpacing(), colors[7]));
                }
                else
                {
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 5, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[4]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 3, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[5]));
                }
            }
            else if (this.colorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
            {
                // Square VariantB stacks an inner pair of rows (colours 0 to 3, at -5m and +3m)
                // and an outer pair (colours 4 to 7, at -9m and +7m).
                if (this.ModuleColumns == this.ModuleRows)
                {
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin - GetModuleSize() * 5, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[0]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin - GetModuleSize() * 5, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[1]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[2]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 3, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[3]));

                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin - GetModuleSize() * 9, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[4]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin - GetModuleSize() * 9, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[5]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin, trigger_y_margin + s.GetY() + GetModuleSize() * 7, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[6]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() / 2.0, trigger_y_margin + s.GetY() + GetModuleSize() * 7, s.GetX() / 2.0 - this.GetBarSpacing(), GetModuleSize() * 2 - this.GetBarSpacing(), colors[7]));
                }
                else
                {
                    // Non-square VariantB places four full-height columns on each side instead.
                    // Left columns start at -5m, -9m, -13m and -17m and take the even colours.
                    // Right columns start at X + 3m, +7m, +11m and +15m and take the odd colours.
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 5, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[0]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 3, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[1]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 9, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[2]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 7, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[3]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 13, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[4]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 11, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[5]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin - GetModuleSize() * 17, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[6]));
                    barsSpaces.GetElements().Add(new BoundingBox(trigger_x_margin + s.GetX() + GetModuleSize() * 15, trigger_y_margin, GetModuleSize() * 2 - this.GetBarSpacing(), s.GetY() - this.GetBarSpacing(), colors[7]));
                }
            }
        }

        // Each matrix box is copied into a new BoundingBox with the margins added to its Top and
        // Left. Only the five properties set here carry over, and anything else keeps what the
        // parameterless constructor gives. The margins are added here rather than earlier because
        // s had to hold the unshifted size for the placements above.
        foreach (BoundingBox bar_space in this.geometry.GetElements())
        {
            BoundingBox bs = new BoundingBox();
            bs.IsFilled(bar_space.IsFilled());
            bs.Height(bar_space.Height());
            bs.Width(bar_space.Width());
            bs.Top(bar_space.Top() + trigger_y_margin);
            bs.Left(bar_space.Left() + trigger_x_margin);
            barsSpaces.GetElements().Add(bs);
        }

        // Replaces the geometry with the combined list. From here on, GetGeometry() returns the
        // shifted matrix plus the trigger and strip boxes, not the base's output.
        this.SetGeometry(barsSpaces);
	}

	#endregion

	#endregion
}
