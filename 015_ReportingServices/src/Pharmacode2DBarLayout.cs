/*
 * Adds pharmacode trigger marks and colour fields around a Data Matrix symbol. RenderModules first
 * lets the base class build the symbol's bars, then works out how far the symbol must shift right
 * and down so that marks and fields placed left of or above it start at zero. It measures the
 * unshifted symbol and builds a new layout. Marks go in first, then colour boxes coloured from
 * ColorIndexes, then every symbol bar moved by that shift. SetBars then replaces the base layout
 * with it.
 */
using System;
using System.Web;
using Neodynamic.ReportingServices;

/// <summary>
/// The Pharmacode2DBarLayout 
/// </summary>
internal sealed class Pharmacode2DBarLayout : DataMatrixBarcode
{
    /// <summary>
    /// The constants are related: timSecondOffset equals timThickWidth plus timPathWidth,
    /// timThirdOffset is twice timSecondOffset, and timPath equals timThirdOffset plus
    /// timPathWidth, so timPath is the full depth of the three-bar trigger mark.
    /// </summary>
    private const double timPath = 0.1377952776600286;
    private const double timThickWidth = 0.03937007874015748;
    private const double timPathWidth = 0.01968503937007874;
    /// <summary>
    /// Start of the second bar, which leaves a gap the size of timPathWidth after the thick bar.
    /// </summary>
    private const double timSecondOffset = 0.05905511811023623;
    private const double timThirdOffset = 0.11811023622047245;
    /// <summary>
    /// Equals timThirdOffset minus timPathWidth, so in a right mark the thick bar sits outermost
    /// while the thin bars sit at 0 and timSecondOffset.
    /// </summary>
    private const double timReverseOffset = 0.0984251968503937;
    
	/// <summary>
	/// With these defaults the symbol gets a left trigger mark and Standard colour fields.
	/// </summary>
	public Pharmacode2DTriggerMark TriggerMark  = Pharmacode2DTriggerMark.Left;
	public Pharmacode2DColorFields ColorFields  = Pharmacode2DColorFields.Standard;
	/// <summary>
	/// Fixed at eight entries, which all start at zero. Standard fields read indexes 0 to 3,
	/// ExtraColorsVariantA reads 0 to 5 (non-square) or 0 to 7 (square), and ExtraColorsVariantB
	/// reads 0 to 7, so an array shorter than the mode needs throws IndexOutOfRangeException.
	/// </summary>
	public System.Int32[] ColorIndexes = new System.Int32[8];
    
    /// <summary>
    /// Initializes a new instance of the Pharmacode2DBarLayout class.
    /// </summary>
    public Pharmacode2DBarLayout() : base()
    {
    }

    /// <summary>
    /// Renders the modules together with the trigger marks and the color fields.
    /// </summary>
    protected override void RenderModules()
    {
        // Must run first: it produces the symbol bars that ComputeBounds measures and the final
        // loop copies.
        base.RenderModules();
                     
        // timX and timY become the symbol's top-left corner in the new layout, holding the space
        // taken by marks and fields on its left and top.
        double timX = 0;
        double timY = 0;
        
        
		//Trigger marks
		if (TriggerMark == Pharmacode2DTriggerMark.Left)
		{
			// A left mark takes its full depth plus a three-module gap; with a module size of 0.02
			// this gives 0.1378 + 0.06 = 0.1978.
			timX += timPath + (ModuleSize() * 3);
		}
		
		// Only the extra-colour modes put fields beside the symbol. Each side field is two modules
		// wide after a three-module gap, so VariantA needs 5 modules. Non-square VariantB stacks
		// four fields at 5, 9, 13 and 17 modules out, so it needs 17. Square VariantB places its
		// fields above and below instead.
		if (ColorFields != Pharmacode2DColorFields.None && ColorFields != Pharmacode2DColorFields.Standard)
		{			
			if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
				timX += ModuleSize() * 5;
			else // Pharmacode2DColorFields.ExtraColorsVariantB
			{
				if (ModuleCols != ModuleRows)
					timX += ModuleSize() * 17;
			}
		}
		
		// A top mark pushes the symbol down by the same amount a left mark pushes it right.
		if (TriggerMark == Pharmacode2DTriggerMark.Top)
		{
			timY += timPath + (ModuleSize() * 3);
		}
		
		// Standard and VariantA put one row of two-module fields above, needing 5 modules. Square
		// VariantB puts two rows, at 5 and 9 modules above the symbol, so it needs 9. Non-square
		// VariantB has no fields above.
		if (ColorFields != Pharmacode2DColorFields.None) //not None
		{
			if (ColorFields == Pharmacode2DColorFields.Standard || ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
				timY += ModuleSize() * 5;
			else // Pharmacode2DColorFields.ExtraColorsVariantB
			{
				if (ModuleCols == ModuleRows)
					timY += ModuleSize() * 9;
			}				
		}
		
		// Bounds of the unshifted symbol. X gives the width used for top, bottom and colour-field
		// lengths, and Y gives the height used for side marks.
		Point2D markSize = GetOrCreateBars().ComputeBounds();
		
		// Collects marks, fields and shifted modules; it becomes the rendered layout at the end.
		ElementLayout dummyG = new ElementLayout();
		
		// Every mark is three parallel bars: a thick one and two thin ones. Each width or height
		// is reduced by GetTrailingGap() while positions are not, so the reduction comes off the
		// far edge of each box.
		if (TriggerMark != Pharmacode2DTriggerMark.None) //not None
		{
			// A left mark starts at x = 0, since timX already moved the symbol right. It starts at
			// timY and runs the symbol's height, so it lines up with the shifted symbol.
			if (TriggerMark == Pharmacode2DTriggerMark.Left)
			{
				//left mark path				
				dummyG.GetElements().Add(new BoundingBox(0, timY, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
				dummyG.GetElements().Add(new BoundingBox(timSecondOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
				dummyG.GetElements().Add(new BoundingBox(timThirdOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
			}
			else if (TriggerMark == Pharmacode2DTriggerMark.Top)
			{
				//top mark path
				dummyG.GetElements().Add(new BoundingBox(timX, 0, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
				// A top mark starts at timX, so it spans the symbol's width even when side fields
				// shift it right.
				dummyG.GetElements().Add(new BoundingBox(timX, timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
				dummyG.GetElements().Add(new BoundingBox(timX, timThirdOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));

			}
			else if (TriggerMark == Pharmacode2DTriggerMark.Right)
			{
				//right mark path
				if (ColorFields == Pharmacode2DColorFields.None)
				{
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timReverseOffset, 0, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timSecondOffset, 0, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3, 0, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
				}
				else if (ColorFields == Pharmacode2DColorFields.Standard)
				{
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timReverseOffset, timY, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timSecondOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
				}
				else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
				{
					// With VariantA, timX is 5 modules and the right field ends at 5 + X + 5
					// modules. A three-module gap then gives X + 13 modules.
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 13 + timReverseOffset, timY, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 13 + timSecondOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 13, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
				}
				else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
				{
					if (ModuleCols == ModuleRows)
					{
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timReverseOffset, timY, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3 + timSecondOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 3, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					}
					else
					{
						// With non-square VariantB, timX is 17 modules and the outermost right
						// field ends at 17 + X + 17 modules. A three-module gap then gives X + 37
						// modules.
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 37 + timReverseOffset, timY, (timThickWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 37 + timSecondOffset, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
						dummyG.GetElements().Add(new BoundingBox(markSize.GetX() + ModuleSize() * 37, timY, (timPathWidth - GetTrailingGap()), markSize.GetY() - GetTrailingGap()));
					}
				}					
			}
			else if (TriggerMark == Pharmacode2DTriggerMark.Bottom)
			{
				//bottom mark path
				if (ColorFields == Pharmacode2DColorFields.None)
				{
					// With no colour fields, a bottom mark starts three modules below the symbol.
					// The thin bars come first and the thick bar is farthest down.
					dummyG.GetElements().Add(new BoundingBox(0, markSize.GetY() + ModuleSize() * 3 + timReverseOffset, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(0, markSize.GetY() + ModuleSize() * 3 + timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(0, markSize.GetY() + ModuleSize() * 3, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
				}
				else if (ColorFields == Pharmacode2DColorFields.Standard)
				{
					// The bottom fields start at timY + Y + 3 modules and are two modules tall.
					// Another three-module gap puts the mark at timY + Y + 8 modules.
					dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 8 + timReverseOffset, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 8 + timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 8, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
				}
				else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
				{
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 8 + timReverseOffset, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 8 + timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 8, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
				}
				else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
				{
					if (ModuleCols == ModuleRows)
					{
						// Square VariantB has a second bottom row at +7 modules that ends at +9,
						// so the mark moves to +12 modules.
						dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 12 + timReverseOffset, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
						dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 12 + timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
						dummyG.GetElements().Add(new BoundingBox(0, timY + markSize.GetY() + ModuleSize() * 12, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
					}
					else
					{
						// Here timY is zero, because non-square VariantB adds no height. The mark
						// starts at timX to match the symbol's shifted left edge.
						dummyG.GetElements().Add(new BoundingBox(timX, markSize.GetY() + ModuleSize() * 8 + timReverseOffset, markSize.GetX() - GetTrailingGap(), (timThickWidth - GetTrailingGap())));
						dummyG.GetElements().Add(new BoundingBox(timX, markSize.GetY() + ModuleSize() * 8 + timSecondOffset, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
						dummyG.GetElements().Add(new BoundingBox(timX, markSize.GetY() + ModuleSize() * 8, markSize.GetX() - GetTrailingGap(), (timPathWidth - GetTrailingGap())));
					}
				}
			}
		}
		
		if (ColorFields != Pharmacode2DColorFields.None) //not None
		{
			// Each Standard field box is half the symbol wide, with index 0 and 1 on top left and
			// right and 2 and 3 on the bottom. In every branch the top row sits five modules above
			// timY.
			if (ColorFields == Pharmacode2DColorFields.Standard)
			{
				if (TriggerMark == Pharmacode2DTriggerMark.None || TriggerMark == Pharmacode2DTriggerMark.Left || TriggerMark == Pharmacode2DTriggerMark.Right)
				{
					// With no mark, or a left or right mark, timY is exactly 5 modules, so y = 0
					// is the same as timY - 5 modules.
					dummyG.GetElements().Add(new BoundingBox(timX, 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[0]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[1]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[2]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[3]));
				}
				else if (TriggerMark == Pharmacode2DTriggerMark.Top)
				{
					// With a top mark, timY also includes the mark depth, so the top fields are
					// placed relative to timY and sit between the mark and the symbol.
					dummyG.GetElements().Add(new BoundingBox(timX, (timY - ModuleSize() * 5), markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[0]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, (timY - ModuleSize() * 5), markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[1]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[2]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[3]));
				}
				else if (TriggerMark == Pharmacode2DTriggerMark.Bottom)
				{
					dummyG.GetElements().Add(new BoundingBox(timX, 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[0]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[1]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[2]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[3]));
				}
			}
			else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
			{
				// VariantA keeps the Standard top and bottom pairs. The top row is only lowered
				// below y = 0 when there is a top mark, because timY then includes the mark depth.
				dummyG.GetElements().Add(new BoundingBox(timX, (TriggerMark == Pharmacode2DTriggerMark.Top) ? (timY - ModuleSize() * 5) : 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[0]));
				dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, (TriggerMark == Pharmacode2DTriggerMark.Top) ? (timY - ModuleSize() * 5) : 0, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[1]));
				dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[2]));
				dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[3]));
				
				// On a square symbol each side gets two half-height fields: indexes 6 and 7 fill
				// the upper half, and 4 and 5 fill the lower half starting at timY + Y/2.
				if (ModuleCols == ModuleRows)
				{
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 5, timY + markSize.GetY()/2, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY()/2 - GetTrailingGap(), ColorIndexes[4]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 3, timY + markSize.GetY()/2, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY()/2 - GetTrailingGap(), ColorIndexes[5]));
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 5, timY + 0, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY()/2 - GetTrailingGap(), ColorIndexes[6]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 3, timY + 0, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY()/2 - GetTrailingGap(), ColorIndexes[7]));
				}
				else
				{
					// On a non-square symbol each side gets a single full-height field, so indexes
					// 6 and 7 are not read.
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 5, timY + 0, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[4]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 3, timY + 0, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[5]));
				}
			}
			else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
			{
				// Square VariantB uses two rows above the symbol (at 5 and 9 modules up) and two
				// rows below (at 3 and 7 modules down), with each row split into halves.
				if (ModuleCols == ModuleRows)
				{
					dummyG.GetElements().Add(new BoundingBox(timX, (timY - ModuleSize() * 5), markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[0]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, (timY - ModuleSize() * 5), markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[1]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[2]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 3, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[3]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY - ModuleSize() * 9, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[4]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY - ModuleSize() * 9, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[5]));
					dummyG.GetElements().Add(new BoundingBox(timX, timY + markSize.GetY() + ModuleSize() * 7, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[6]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX()/2, timY + markSize.GetY() + ModuleSize() * 7, markSize.GetX()/2 - GetTrailingGap(), ModuleSize() * 2 - GetTrailingGap(), ColorIndexes[7]));
				}
				else
				{
					// Non-square VariantB puts four full-height columns on each side, four modules
					// apart. On the left they are 5, 9, 13 and 17 modules out from timX; on the
					// right they are 3, 7, 11 and 15 modules past the symbol's edge. The indexes
					// alternate left and right.
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 5, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[0]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 3, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[1]));
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 9, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[2]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 7, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[3]));
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 13, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[4]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 11, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[5]));
					dummyG.GetElements().Add(new BoundingBox(timX - ModuleSize() * 17, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[6]));
					dummyG.GetElements().Add(new BoundingBox(timX + markSize.GetX() + ModuleSize() * 15, timY, ModuleSize() * 2 - GetTrailingGap(), markSize.GetY() - GetTrailingGap(), ColorIndexes[7]));
				}
			}
		}
		
		// Copies each symbol bar into the new layout, moved by (timX, timY). Only Flag, Height,
		// Width, X and Y are carried over to the new box.
		foreach (BoundingBox g1 in bars.GetElements())
		{
			// g2 starts from the type's default value and then receives each copied member.
			BoundingBox g2 = default(BoundingBox);
			
			g2.Flag = g1.Flag;
			g2.Height = g1.Height;
			g2.Width = g1.Width;
			g2.Y = (g1.Y + timY);
			g2.X = (g1.X + timX);
			
			//ADD Data
			dummyG.GetElements().Add(g2);
		}
		
		// The symbol modules were added after the marks and fields, so they come last in the
		// replacement layout.
		SetBars(dummyG);
	}
}


/// <summary>
/// Holds an integer X and Y pair.
/// </summary>
internal struct Offset
{
    public int X;
    public int Y;
    /// <summary>
    /// Stores both coordinates unchanged.
    /// </summary>
    public Offset(int x, int y)
    {
        X = x;
        Y = y;
    }
}
