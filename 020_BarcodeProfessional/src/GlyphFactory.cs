/*
 * Builds vector outlines for fourteen fixed shapes, each returned as a list of closed paths made
 * of arc and line steps on a grid seven units wide and nine tall. Each builder is a static method
 * that takes an origin and a target size. It derives a horizontal unit from width / 7 and a
 * vertical unit from height / 9, or keeps a default of 0.013 for both. It then emits RenderContext
 * entries whose coordinates are the origin plus multiples of those units. In the comments below,
 * column n means x + n·unitX, row n means y + n·unitY, and "u" stands for the matching unit on
 * each axis. Nothing is shared between calls, and every SegmentGroup closes on itself: its last
 * line ends at the point given to its first arc.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Declares no fields. Each member is a static builder that reads only its four arguments and local
/// values, so builders can be called in any order with no setup call first.
/// </summary>
internal sealed class GlyphFactory
{
	/// <summary>
	/// Builds two closed paths on the full 7 × 9 grid. The outer path has four straight sides
	/// joined by arcs two units in size. The inner path is inset one unit on every side and uses
	/// one-unit arcs. No other builder here uses arcs larger than half a unit.
	/// </summary>
	internal static List<SegmentGroup> BuildFirstGlyph(double x, double y, double width, double height)
	{
		// Each call allocates a new list and new groups, so each caller receives its own elements
		// and nothing is cached.
		List<SegmentGroup> groups = new List<SegmentGroup>();
		// The default is 0.013 per grid step; over 7 columns and 9 rows that gives 0.091 by 0.117,
		// the same pair the test below exempts.
		double unitX = 0.013;
		double unitY = 0.013;

		// Rescaling happens only when both sizes are positive and the pair is not exactly 0.091 by
		// 0.117. Zero, negative or NaN sizes keep the default, because any comparison with NaN is
		// false. The equality test is exact, so 0.0910001 rescales. For this glyph the exempt pair
		// gives the same units anyway, since 0.091 / 7 and 0.117 / 9 both come to 0.013 up to
		// rounding.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			// Width maps to seven columns and height to nine rows independently. For example, 0.14
			// by 0.09 gives unitX 0.02 and unitY 0.01, and every arc below then gets unequal x and
			// y sizes.
			unitX = width / 7.0;
			unitY = height / 9.0;
		}

		// The outer path starts with an arc at the left edge, two rows in. Each arc receives the
		// point where the previous side ends, and the next side begins two units away in both x
		// and y. The first arc's point, (x, y + 2u), is where the closing left side ends.
		SegmentGroup outline = new SegmentGroup();
		// Each payload is an object array. Coordinates are boxed as double, and the final selector
		// is cast to short so it is boxed as Int16 rather than Int32; a reader that unboxes it as
		// short needs that exact boxed type.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { x, y + (2.0 * unitY), (2.0 * unitX), (2.0 * unitY), (short)0 }));
		// The top side lies along row 0 from column 2 to column 5, leaving two columns at each end
		// to the two-unit arcs.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), y, (x + (5.0 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), y, (2.0 * unitX), (2.0 * unitY), (short)1 }));

		// The right side lies on column 7 from row 2 to row 7. It begins two units in x and y from
		// the preceding arc's point (x + 5u, y).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (2.0 * unitY)), (x + (7.0 * unitX)), (y + (7.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (7.0 * unitY)), (2.0 * unitX), (2.0 * unitY), (short)2 }));

		// The bottom side on row 9 runs from column 5 back to column 2, so the path keeps one
		// direction of travel around the shape instead of drawing each side the same way.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (9.0 * unitY)), (x + (2.0 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (9.0 * unitY)), (2.0 * unitX), (2.0 * unitY), (short)3 }));

		// The left side runs from row 7 back to row 2 and ends at (x, y + 2u), the first arc's
		// point, which closes the outer path.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { x, (y + (7.0 * unitY)), x, (y + (2.0 * unitY)) }));
		groups.Add(outline);

		// The inner path uses the same arc/line order and the same selector sequence 0, 1, 2, 3.
		// It covers columns 1 to 6 and rows 1 to 8 with one-unit arc sizes, so each side starts
		// one unit from the preceding arc's point on both axes.
		SegmentGroup inner = new SegmentGroup();
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + unitX), (y + (2.0 * unitY)), unitX, unitY, (short)0 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + unitY), (x + (5.0 * unitX)), (y + unitY) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + unitY), unitX, unitY, (short)1 }));

		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (2.0 * unitY)), (x + (6.0 * unitX)), (y + (7.0 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (7.0 * unitY)), unitX, unitY, (short)2 }));

		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (8.0 * unitY)), (x + (2.0 * unitX)), (y + (8.0 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (8.0 * unitY)), unitX, unitY, (short)3 }));

		// Closes at (x + u, y + 2u), the inner path's first arc point.
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + unitX), (y + (7.0 * unitY)), (x + unitX), (y + (2.0 * unitY)) }));
		groups.Add(inner);

		// List order is outer path first, inner path second.
		return groups;
	}

	/// <summary>
	/// Builds one closed path whose straight segments lie only between columns 3 and 7, so columns
	/// 0 to 3 of the grid stay empty. Every arc here is half a unit on each axis, and there are two
	/// places where two arcs follow each other with no line between.
	/// </summary>
	internal static List<SegmentGroup> BuildSecondGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair here is 0.052 by 0.117, which is 4 × 0.013 by 9 × 0.013 and matches the
		// four columns the path spans. With exactly that input the unit stays 0.013, and the path
		// covers x + 0.039 to x + 0.091, past x + width. Any other positive width is still divided
		// by 7: for example, 0.07 gives unitX 0.01 and a span of x + 0.03 to x + 0.07.
		if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
		{
			// Dividing by 7 rather than by the four columns in use places a rescaled path in the
			// right four sevenths of the given width.
			unitX = width / 7.0;
			unitY = height / 9.0;
		}

		SegmentGroup outline = new SegmentGroup();
		// The path starts at (3u, 0.5u). After every arc in this path, including the back-to-back
		// pairs, the next element begins half a unit from the arc's point in both x and y.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// The top edge on row 0 runs from column 3.5 to 4.5, one unit long.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), y, (x + (4.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 5 from row 0.5 to 4.5 forms the right side of the narrow first part.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (0.5 * unitY)), (x + (5.0 * unitX)), (y + (4.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));
		// Row 5 from column 5.5 to 6.5 widens the path out to column 7 for the part between rows 5
		// and 9.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (5.0 * unitY)), (x + (6.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 from row 5.5 to 8.5 is the grid's last column.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (5.5 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		// Row 9, the last grid row, is traversed from column 6.5 back to 3.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (3.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Column 3 runs from row 8.5 back to 5.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (8.5 * unitY)), (x + (3.0 * unitX)), (y + (5.5 * unitY)) }));
		// This arc and the next follow each other with no line between, moving the path from
		// column 3 at row 5.5 through (3.5u, 5u) to column 4 at row 4.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		// Column 4 from row 4.5 to row 2 is the inner side of the narrow part; with column 5
		// opposite, that part is one unit wide.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX)), (y + (4.5 * unitY)), (x + (4.0 * unitX)), (y + (2.0 * unitY)) }));
		// The second back-to-back arc pair steps from column 4 at row 2, through (3.5u, 1.5u), to
		// column 3 at row 1.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.0 * unitX)), (y + (2.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Column 3 from row 1 to row 0.5 ends at the first arc's point and closes the path.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (unitY)), (x + (3.0 * unitX)), (y + (0.5 * unitY)) }));
		groups.Add(outline);

		// The list holds exactly one group.
		return groups;
	}

	/// <summary>
	/// Builds one closed path in columns 3 to 7 that turns back on itself. It passes rows 0, 5, 8,
	/// 9, 4 and 1 in that order, switching between columns 7, 4, 3 and 6 in between.
	/// </summary>
	internal static List<SegmentGroup> BuildThirdGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.052 by 0.117, as in the second builder. That equals 4 × 0.013 for
		// the four columns between 3 and 7, so exactly that input keeps unitX at 0.013 instead of
		// about 0.00743.
		if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		// After the selector 8 arc at (3.5u, u), the next line starts at (3.5u, 0), one full unit
		// away in y with x unchanged. After each of the other arcs in this path except the
		// selector 9 arc, the next line starts half a unit away in both axes.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)8 }));
		// The top edge on row 0 runs from column 3.5 to 6.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), y, (x + (6.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 0.5 to 4.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (0.5 * unitY)), (x + (7.0 * unitX)), (y + (4.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		// Row 5 runs from column 6.5 back to 4.5, then column 4 from row 5.5 to 7.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (5.0 * unitY)), (x + (4.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)4 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX)), (y + (5.5 * unitY)), (x + (4.0 * unitX)), (y + (7.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.0 * unitX)), (y + (7.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));
		// Row 8 runs from column 4.5 to 6.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (8.0 * unitY)), (x + (6.5 * unitX)), (y + (8.0 * unitY)) }));
		// After the selector 9 arc at (6.5u, 8u), the next line starts at (6.5u, 9u): the same
		// one-unit y step with unchanged x as the selector 8 arc at the start.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (8.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)9 }));
		// Row 9 runs from column 6.5 back to 3.5, then column 3 from row 8.5 to 4.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (3.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (8.5 * unitY)), (x + (3.0 * unitX)), (y + (4.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 4 runs from column 3.5 to 5.5, then column 6 from row 3.5 to 1.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), (y + (4.0 * unitY)), (x + (5.5 * unitX)), (y + (4.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (3.5 * unitY)), (x + (6.0 * unitX)), (y + (1.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 1 from column 5.5 to 3.5 ends at (3.5u, u), the first arc's point, and closes the
		// path.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (unitY)), (x + (3.5 * unitX)), (y + (unitY)) }));
		groups.Add(outline);

		return groups;

	}

	/// <summary>
	/// Builds one closed path whose straight segments span columns 2.5 to 7. Three selector 8 arcs
	/// each bridge a one-unit step in y at column 2.5, from row 1 to row 0, from row 9 to row 8 and
	/// from row 5 to row 4.
	/// </summary>
	internal static List<SegmentGroup> BuildFourthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.065 by 0.117, that is 5 × 0.013 by 9 × 0.013. With exactly that
		// input the unit stays 0.013; otherwise it is width / 7, so a width of 0.065 would give
		// about 0.00929.
		if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)8 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), y, (x + (5.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 6 runs from row 0.5 to row 4.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (0.5 * unitY)), (x + (6.0 * unitX)), (y + (4.0 * unitY)) }));
		// Back-to-back arcs at (6u, 4u) and (6.5u, 4.5u) move the path from column 6 to column 7,
		// where the next line starts at row 5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 5 to 8.5, then row 9 from column 6.5 back to 2.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (5.0 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (2.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)8 }));
		// Row 8 runs from column 2.5 to 4.5, one unit in from row 9, then column 5 from row 7.5 to
		// 5.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (8.0 * unitY)), (x + (4.5 * unitX)), (y + (8.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (8.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (7.5 * unitY)), (x + (5.0 * unitX)), (y + (5.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 5 runs from column 4.5 back to 2.5, ending at the second selector 8 arc's point.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (5.0 * unitY)), (x + (2.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)8 }));
		// Row 4 runs from column 2.5 to 4.5, one unit from row 5, then column 5 from row 3.5 to
		// 1.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (4.0 * unitY)), (x + (4.5 * unitX)), (y + (4.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (3.5 * unitY)), (x + (5.0 * unitX)), (y + (1.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 1 from column 4.5 to 2.5 ends at (2.5u, u), the first arc's point.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (unitY)), (x + (2.5 * unitX)), (y + (unitY)) }));
		groups.Add(outline);

		return groups;

	}

	/// <summary>
	/// Builds one closed path in columns 1 to 7. One part lies between columns 1 and 3 from row 0
	/// to row 7, another between columns 5 and 7 from row 5 to row 9, and rows 6 and 7 join the
	/// two.
	/// </summary>
	internal static List<SegmentGroup> BuildFifthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.078 by 0.117, that is 6 × 0.013 by 9 × 0.013, matching the six
		// columns from 1 to 7.
		if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		// The path starts at (u, 0.5u), at the first row end of the left part's column 1 side.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), y, (x + (2.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 3 from row 0.5 to 5.5 is the inner edge of the left part.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (0.5 * unitY)), (x + (3.0 * unitX)), (y + (5.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));

		// Row 6 runs from column 3.5 to 4.5. Then two consecutive arcs at (4.5u, 6u) and (5u,
		// 5.5u) bring the path to row 5 at column 5.5, each moving half a unit on both axes.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), (y + (6.0 * unitY)), (x + (4.5 * unitX)), (y + (6.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (6.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (5.0 * unitY)), (x + (6.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 5.5 to 8.5, then row 9 from column 6.5 to 5.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (5.5 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (5.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Column 5 runs from row 8.5 to 7.5, which keeps the right part two columns wide, from 5
		// to 7.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (8.5 * unitY)), (x + (5.0 * unitX)), (y + (7.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (7.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 7 from column 4.5 to 1.5 is the far edge of the left part.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (7.0 * unitY)), (x + (1.5 * unitX)), (y + (7.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (7.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Column 1 from row 6.5 to 0.5 ends at the first arc's point, (u, 0.5u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (unitX)), (y + (6.5 * unitY)), (x + (unitX)), (y + (0.5 * unitY)) }));

		groups.Add(outline);

		return groups;

	}

	/// <summary>
	/// Builds one closed path in columns 2 to 7. A selector 9 arc and a selector 8 arc each bridge
	/// a one-unit step in y with x unchanged: at (6.5u, 0) into row 1 and at (2.5u, 9u) into row 8.
	/// </summary>
	internal static List<SegmentGroup> BuildSixthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.065 by 0.117, that is 5 × 0.013 for the five columns from 2 to 7.
		if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}

		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 0 runs from column 2.5 to 6.5; the selector 9 arc then turns the path back along row
		// 1.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), y, (x + (6.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)9 }));
		// Row 1 runs from column 6.5 back to 3.5, one row in from row 0.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (unitY)), (x + (3.5 * unitX)), (y + (unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)4 }));
		// Column 3 runs from row 1.5 to 3.5, then row 4 from column 3.5 to 6.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (1.5 * unitY)), (x + (3.0 * unitX)), (y + (3.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (3.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));

		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), (y + (4.0 * unitY)), (x + (6.5 * unitX)), (y + (4.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 4.5 to 8.5, then row 9 from column 6.5 back to 2.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (4.5 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (2.5 * unitX)), (y + (9.0 * unitY)) }));
		// The selector 8 arc at (2.5u, 9u) leads into row 8, which runs from column 2.5 to 5.5,
		// then column 6 from row 7.5 to 5.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)8 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (8.0 * unitY)), (x + (5.5 * unitX)), (y + (8.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (8.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (7.5 * unitY)), (x + (6.0 * unitX)), (y + (5.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 5 runs from column 5.5 back to 2.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (5.0 * unitY)), (x + (2.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Multiplying the int 2 by the double unitX gives double, the same as 2.0. This column 2
		// line from row 4.5 to 0.5 ends at the first arc's point.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2 * unitX)), (y + (4.5 * unitY)), (x + (2 * unitX)), (y + (0.5 * unitY)) }));

		groups.Add(outline);

		return groups;

	}

	/// <summary>
	/// Builds two closed paths: an outline in columns 1 to 7, and a smaller path in columns 2 to 6,
	/// rows 6 to 8, that lies within the outline's part between rows 5 and 9. After the selector 10
	/// arc at (5u, 2u), the next line starts at (4u, 2u), one unit away in x with y unchanged.
	/// </summary>
	internal static List<SegmentGroup> BuildSeventhGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.078 by 0.117, that is 6 × 0.013 for columns 1 to 7.
		if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 0 runs from column 1.5 to 4.5, then column 5 from row 0.5 to 2.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), y, (x + (4.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (0.5 * unitY)), (x + (5.0 * unitX)), (y + (2.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (2.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));

		// Column 4 runs from row 2 back to 1.5, a half-unit line.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX)), (y + (2.0 * unitY)), (x + (4.0 * unitX)), (y + (1.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		// Row 1 runs from column 3.5 to 2.5. After the selector 4 arc, column 2 runs from row 1.5
		// to 4.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), (y + (unitY)), (x + (2.5 * unitX)), (y + (unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)4 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (1.5 * unitY)), (x + (2.0 * unitX)), (y + (4.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));
		// Row 5 runs from column 2.5 to 6.5 across the width of the lower part.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (5.0 * unitY)), (x + (6.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 5.5 to 8.5, row 9 from column 6.5 to 1.5, and column 1 from row
		// 8.5 to 0.5, closing at (u, 0.5u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (5.5 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (1.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (unitX)), (y + (8.5 * unitY)), (x + (unitX)), (y + (0.5 * unitY)) }));
		groups.Add(outline);

		// The inner path covers rows 6 to 8 and columns 2 to 6, using half-unit arcs with
		// selectors 0 to 3 in order. It closes at (2u, 6.5u) and is added after the outline.
		SegmentGroup inner = new SegmentGroup();
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (6.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (6.0 * unitY)), (x + (5.5 * unitX)), (y + (6.0 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (6.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (6.5 * unitY)), (x + (6.0 * unitX)), (y + (7.5 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (7.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (8.0 * unitY)), (x + (2.5 * unitX)), (y + (8.0 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (8.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2 * unitX)), (y + (7.5 * unitY)), (x + (2 * unitX)), (y + (6.5 * unitY)) }));
		groups.Add(inner);

		return groups;

	}

	/// <summary>
	/// Builds one closed path in columns 2 to 7 that contains two diagonal lines. Their ends are
	/// offset from grid points by dx and dy, the x and y components of a 45-degree step of half a
	/// unit. Selectors 12 to 15 appear only here.
	/// </summary>
	internal static List<SegmentGroup> BuildEighthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.065 by 0.117, that is 5 × 0.013 for columns 2 to 7.
		if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 0 runs from column 2.5 to 6.5, then the selector 1 arc leads to column 7.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), y, (x + (6.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 0.5 to 3.65. Row 3.65 is not on the quarter-unit positions used
		// in the other builders.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (0.5 * unitY)), (x + (7.0 * unitX)), (y + (3.65 * unitY)) }));
		// dx and dy are computed in double and narrowed to float. When added to the double
		// coordinates they widen back, keeping only about seven significant digits of the offset.
		const double pi = Math.PI;
		// dy = sin 45° × unitY / 2; with the default unitY of 0.013 that is 0.70711 × 0.0065 ≈
		// 0.0045962.
		float dy = (float)(Math.Sin(pi / 4) * (unitY / 2));

		// dx uses cos 45° and unitX; since cos 45° equals sin 45° up to rounding, dx and dy differ
		// only when unitX and unitY do.
		float dx = (float)(Math.Cos(pi / 4) * (unitX / 2));
		// The selector 12 arc sits at (7u, 3.65u). The next line starts at (6.5u + dx, 3.65u +
		// dy), a 45-degree point half a unit from (6.5u, 3.65u) on each axis, not at a half-unit
		// step.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (3.65 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)12 }));

		// The first diagonal runs from (6.5u + dx, 3.65u + dy) to (5.5u, 5u − dy). With the
		// default unit that is about (0.0891, 0.0520) to (0.0715, 0.0604), relative to (x, y).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX) + dx), (y + (3.65 * unitY) + dy), (x + (5.5 * unitX)), (y + (4.5 * unitY) + ((0.5 * unitY) - dy)) }));
		// The selector 13 arc sits at the first diagonal's end point; the line after it begins at
		// (5u, 5.15u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (4.5 * unitY) + ((0.5 * unitY) - dy)), (0.5 * unitX), (0.5 * unitY), (short)13 }));

		// Column 5 runs from row 5.15 to 8.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (5.15 * unitY)), (x + (5.0 * unitX)), (y + (8.5 * unitY)) }));
		// After the selector 10 arc at (5u, 8.5u), the next line starts on column 4 at the same
		// row, one unit across in x, as in the seventh builder.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		// Column 4 runs from row 8.5 back to 4.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX)), (y + (8.5 * unitY)), (x + (4.0 * unitX)), (y + (4.5 * unitY)) }));
		// The selector 14 arc sits at (4u, 4.5u); the second diagonal starts at (4.5u − dx, 4.5u −
		// dy).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.0 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)14 }));

		// The second diagonal runs from (4.5u − dx, 4.5u − dy) to (5.5u + dx, 3u + dy). With the
		// default unit that is about (0.0539, 0.0539) to (0.0761, 0.0436), relative to (x, y).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX) + (0.5 * unitX - dx)), (y + (4.5 * unitY) - dy), (x + (5.5 * unitX) + dx), (y + (3 * unitY) + dy) }));
		// The selector 15 arc sits at (5.5u, 3.5u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (3.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)15 }));

		// Column 6 runs from row 2.5, written as 3u − 0.5u, to row 1.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (3 * unitY) - (0.5 * unitY)), (x + (6.0 * unitX)), (y + (1.5 * unitY)) }));
		// The selector 5 arc is followed by row 1 from column 5.5 to 3.5, the selector 4 arc, and
		// column 3 from row 1.5 to 2.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (unitY)), (x + (3.5 * unitX)), (y + (unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)4 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (1.5 * unitY)), (x + (3.0 * unitX)), (y + (2.5 * unitY)) }));
		// The selector 10 arc at (3u, 2.5u) steps one unit in x to column 2. Column 2 then runs
		// from row 2.5 to 0.5 and closes the path at the first arc's point.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (2.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (2.5 * unitY)), (x + (2.0 * unitX)), (y + (0.5 * unitY)) }));

		groups.Add(outline);

		return groups;

	}

	/// <summary>
	/// Builds three closed paths: an outline across all seven columns, and two smaller paths of
	/// equal size in columns 2 to 5, one in rows 1 to 4 and one in rows 5 to 8, both within the
	/// outline.
	/// </summary>
	internal static List<SegmentGroup> BuildNinthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.091 by 0.117, the full seven columns, so as in the first builder
		// the exempt and computed units agree up to rounding.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 0 runs from column 1.5 to 5.5, then column 6 from row 0.5 to 4.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), y, (x + (5.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (0.5 * unitY)), (x + (6.0 * unitX)), (y + (4.0 * unitY)) }));
		// Consecutive arcs at (6u, 4u) and (6.5u, 4.5u) widen the path from column 6 to column 7
		// for the part between rows 5 and 9.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)7 }));

		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		// Column 7 runs from row 5 to 8.5, and row 9 from column 6.5 to 0.5, the widest edge in
		// this path.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (5.0 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (0.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (0.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		// Column 0 runs from row 8.5 to row 5. The arcs at (0, 5u) and (0.5u, 4.5u) then step the
		// path in to column 1, half a unit per arc on each axis.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x), (y + (8.5 * unitY)), (x), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (0.5 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)6 }));
		// Column 1 from row 4 to 0.5 ends at the first arc's point, (u, 0.5u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (unitX)), (y + (4.0 * unitY)), (x + (unitX)), (y + (0.5 * unitY)) }));
		groups.Add(outline);

		// The first inner path covers columns 2 to 5 and rows 1 to 4, with selectors 0 to 3 in
		// order, closing at (2u, 1.5u).
		SegmentGroup upperInner = new SegmentGroup();
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (unitY)), (x + (4.5 * unitX)), (y + (unitY)) }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (1.5 * unitY)), (x + (5.0 * unitX)), (y + (3.5 * unitY)) }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (3.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));

		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (4.0 * unitY)), (x + (2.5 * unitX)), (y + (4.0 * unitY)) }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		upperInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (3.5 * unitY)), (x + (2.0 * unitX)), (y + (1.5 * unitY)) }));

		groups.Add(upperInner);

		// The second inner path is the first shifted four rows, covering columns 2 to 5 and rows 5
		// to 8, and closes at (2u, 5.5u).
		SegmentGroup lowerInner = new SegmentGroup();
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (5.0 * unitY)), (x + (4.5 * unitX)), (y + (5.0 * unitY)) }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (5.5 * unitY)), (x + (5.0 * unitX)), (y + (7.5 * unitY)) }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (7.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (8.0 * unitY)), (x + (2.5 * unitX)), (y + (8.0 * unitY)) }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (8.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		lowerInner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (7.5 * unitY)), (x + (2.0 * unitX)), (y + (5.5 * unitY)) }));

		groups.Add(lowerInner);


		// List order is outline, then the rows 1 to 4 path, then the rows 5 to 8 path.
		return groups;

	}

	/// <summary>
	/// Builds two closed paths: an outline in columns 1 to 7 whose column 7 side runs the full
	/// height, and a smaller path lying one unit inside the outline's part between rows 0 and 5 on
	/// every side.
	/// </summary>
	internal static List<SegmentGroup> BuildTenthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.078 by 0.117, that is 6 × 0.013 for columns 1 to 7.
		if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		SegmentGroup outline = new SegmentGroup();
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		// Row 0 runs from column 1.5 to 6.5, then column 7 from row 0.5 all the way to 8.5.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), y, (x + (6.5 * unitX)), y }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (0.5 * unitY)), (x + (7.0 * unitX)), (y + (8.5 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		// Row 9 runs from column 6.5 to 5.5, and column 5 from row 8.5 back to 5.5, leaving the
		// part between rows 5 and 9 two columns wide.
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9.0 * unitY)), (x + (5.5 * unitX)), (y + (9.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (8.5 * unitY)), (x + (5.0 * unitX)), (y + (5.5 * unitY)) }));

		// Row 5 runs from column 4.5 to 1.5, then column 1 from row 4.5 to 0.5, closing the
		// outline at (u, 0.5u).
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)5 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (5.0 * unitY)), (x + (1.5 * unitX)), (y + (5.0 * unitY)) }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		outline.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (unitX)), (y + (4.5 * unitY)), (x + (unitX)), (y + (0.5 * unitY)) }));
		groups.Add(outline);

		// The inner path covers columns 2 to 6 and rows 1 to 4 and closes at (2u, 1.5u).
		SegmentGroup inner = new SegmentGroup();
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.5 * unitX)), (y + (unitY)), (x + (5.5 * unitX)), (y + (unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.0 * unitX)), (y + (1.5 * unitY)), (x + (6.0 * unitX)), (y + (3.5 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.0 * unitX)), (y + (3.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		// The int literal 4 multiplied by the double unitY gives double, the same value as 4.0.
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y + (4 * unitY)), (x + (2.5 * unitX)), (y + (4 * unitY)) }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.5 * unitX)), (y + (4 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		inner.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (3.5 * unitY)), (x + (2.0 * unitX)), (y + (1.5 * unitY)) }));

		groups.Add(inner);

		return groups;

	}

	/// <summary>
	/// Builds three separate closed paths side by side: columns 0 to 2 in rows 5 to 9, columns 3 to
	/// 4 in rows 2.75 to 6.25, and columns 5 to 7 in rows 0 to 4.
	/// </summary>
	internal static List<SegmentGroup> BuildEleventhGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.091 by 0.117, the full seven columns, so both branches give 0.013
		// up to rounding.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		// The first path is two units wide and four rows tall, with half-unit arcs and selectors 0
		// to 3, and closes at (0, 5.5u).
		SegmentGroup first = new SegmentGroup();
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x), (y + (5.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (0.5 * unitX)), (y + (5.0 * unitY)), (x + (1.5 * unitX)), (y + (5.0 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (5.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2.0 * unitX)), (y + (5.5 * unitY)), (x + (2.0 * unitX)), (y + (8.5 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2.0 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), (y + (9.0 * unitY)), (x + (0.5 * unitX)), (y + (9.0 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (0.5 * unitX)), (y + (9.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x), (y + (8.5 * unitY)), (x), (y + (5.5 * unitY)) }));
		groups.Add(first);

		// The second path is one unit wide and has only two lines. After the selector 11 arc at
		// (3u, 2.75u), the next line starts one unit across at (4u, 2.75u). After the selector 10
		// arc at (4u, 6.25u), the next line starts at (3u, 6.25u).
		SegmentGroup second = new SegmentGroup();
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.0 * unitX)), (y + (2.75 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)11 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.0 * unitX)), (y + (2.75 * unitY)), (x + (4.0 * unitX)), (y + (6.25 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.0 * unitX)), (y + (6.25 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.0 * unitX)), (y + (6.25 * unitY)), (x + (3.0 * unitX)), (y + (2.75 * unitY)) }));
		groups.Add(second);

		// The third path covers columns 5 to 7 and rows 0 to 4, with selectors 0 to 3, and closes
		// at (5u, 0.5u).
		SegmentGroup third = new SegmentGroup();
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.0 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.5 * unitX)), (y), (x + (6.5 * unitX)), y }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7.0 * unitX)), (y + (0.5 * unitY)), (x + (7.0 * unitX)), (y + (3.5 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7.0 * unitX)), (y + (3.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (4.0 * unitY)), (x + (5.5 * unitX)), (y + (4.0 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5.5 * unitX)), (y + (4.0 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5.0 * unitX)), (y + (3.5 * unitY)), (x + (5.0 * unitX)), (y + (0.5 * unitY)) }));

		groups.Add(third);

		// Groups come in order of increasing column: first, second, third.
		return groups;

	}

	/// <summary>
	/// Builds three closed paths: two one-unit-wide paths at columns 0 to 1 and 2 to 3, both
	/// spanning rows 2 to 7, and a larger path at columns 4 to 7 spanning rows 0.5 to 4.5.
	/// </summary>
	internal static List<SegmentGroup> BuildTwelfthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		// unitY is declared before unitX here; both take the same default, so the order has no
		// effect.
		double unitY = 0.013;
		double unitX = 0.013;

		// The exempt pair is 0.091 by 0.117, the full seven columns.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		// The first path uses the selector 11 and 10 pair seen in the eleventh builder. The arc at
		// (0, 2u) leads to column 1, the arc at (u, 7u) leads back to column 0, and the path
		// closes at (0, 2u).
		SegmentGroup first = new SegmentGroup();
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x), (y + (2 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)11 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (unitX)), (y + (2 * unitY)), (x + (unitX)), (y + (7 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (unitX)), (y + (7 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x), (y + (7 * unitY)), (x), (y + (2 * unitY)) }));
		groups.Add(first);

		// The second path is the first shifted two columns and closes at (2u, 2u).
		SegmentGroup second = new SegmentGroup();
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2 * unitX)), (y + (2 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)11 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3 * unitX)), (y + (2 * unitY)), (x + (3 * unitX)), (y + (7 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3 * unitX)), (y + (7 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2 * unitX)), (y + (7 * unitY)), (x + (2 * unitX)), (y + (2 * unitY)) }));
		groups.Add(second);

		// The third path starts at (4u, u). Its edges lie on rows 0.5 and 4.5 and columns 4 and 7,
		// and it closes at (4u, u).
		SegmentGroup third = new SegmentGroup();
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4 * unitX)), (y + (unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (0.5 * unitY)), (x + (6.5 * unitX)), (y + (0.5 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7 * unitX)), (y + (unitY)), (x + (7 * unitX)), (y + (4 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7 * unitX)), (y + (4 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (4.5 * unitY)), (x + (4.5 * unitX)), (y + (4.5 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (4.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4 * unitX)), (y + (4 * unitY)), (x + (4 * unitX)), (y + (unitY)) }));
		groups.Add(third);
		// Groups come in order of increasing column.
		return groups;
	}

	/// <summary>
	/// Builds three closed paths: one in columns 0 to 2 spanning rows 1.5 to 7.5, and two equal
	/// ones in columns 4 to 7, the first in rows 0 to 3 and the second in rows 6 to 9.
	/// </summary>
	internal static List<SegmentGroup> BuildThirteenthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		double unitX = 0.013;
		double unitY = 0.013;

		// The exempt pair is 0.091 by 0.117, the full seven columns.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		// The first path uses selectors 0 to 3 with half-unit steps after each arc and closes at
		// (0, 2u).
		SegmentGroup first = new SegmentGroup();
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x), (y + (2 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (0.5 * unitX)), (y + (1.5 * unitY)), (x + (1.5 * unitX)), (y + (1.5 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (1.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2 * unitX)), (y + (2 * unitY)), (x + (2 * unitX)), (y + (7 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2 * unitX)), (y + (7 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), (y + (7.5 * unitY)), (x + (0.5 * unitX)), (y + (7.5 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (0.5 * unitX)), (y + (7.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x), (y + (7 * unitY)), (x), (y + (2 * unitY)) }));
		groups.Add(first);

		// The path in rows 0 to 3 closes at (4u, 0.5u).
		SegmentGroup second = new SegmentGroup();
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4 * unitX)), (y + (0.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y), (x + (6.5 * unitX)), y }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), y, (0.5 * unitX), (0.5 * unitY), (short)1 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7 * unitX)), (y + (0.5 * unitY)), (x + (7 * unitX)), (y + (2.5 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7 * unitX)), (y + (2.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (3 * unitY)), (x + (4.5 * unitX)), (y + (3 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (3 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4 * unitX)), (y + (2.5 * unitY)), (x + (4 * unitX)), (y + (0.5 * unitY)) }));
		groups.Add(second);

		// This path has the same size as the previous one, shifted six rows, and closes at (4u,
		// 6.5u).
		SegmentGroup third = new SegmentGroup();
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4 * unitX)), (y + (6.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (6 * unitY)), (x + (6.5 * unitX)), (y + (6 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6.5 * unitX)), (y + (6 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7 * unitX)), (y + (6.5 * unitY)), (x + (7 * unitX)), (y + (8.5 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7 * unitX)), (y + (8.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6.5 * unitX)), (y + (9 * unitY)), (x + (4.5 * unitX)), (y + (9 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (9 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4 * unitX)), (y + (8.5 * unitY)), (x + (4 * unitX)), (y + (6.5 * unitY)) }));
		groups.Add(third);
		return groups;
	}

	/// <summary>
	/// Builds three closed paths: two three-unit by four-unit paths in columns 0 to 2 and 3 to 5,
	/// spanning rows 2.5 to 6.5, and a one-unit-wide path in columns 6 to 7 spanning rows 3 to 6.
	/// </summary>
	internal static List<SegmentGroup> BuildFourteenthGlyph(double x, double y, double width, double height)
	{
		List<SegmentGroup> groups = new List<SegmentGroup>();
		// unitY is declared before unitX, as in the twelfth builder; the order has no effect.
		double unitY = 0.013;
		double unitX = 0.013;

		// The exempt pair is 0.091 by 0.117, the full seven columns.
		if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
		{
			unitX = width / 7.0;
			unitY = height / 9.0;
		}
		// The first path covers columns 0 to 2 and rows 2.5 to 6.5 and closes at (0, 3u).
		SegmentGroup first = new SegmentGroup();
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x), (y + (3 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (0.5 * unitX)), (y + (2.5 * unitY)), (x + (1.5 * unitX)), (y + (2.5 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (1.5 * unitX)), (y + (2.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (2 * unitX)), (y + (3 * unitY)), (x + (2 * unitX)), (y + (6 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (2 * unitX)), (y + (6 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (1.5 * unitX)), (y + (6.5 * unitY)), (x + (0.5 * unitX)), (y + (6.5 * unitY)) }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (0.5 * unitX)), (y + (6.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		first.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x), (y + (6 * unitY)), (x), (y + (3 * unitY)) }));
		groups.Add(first);

		// The second path is the first shifted three columns and closes at (3u, 3u).
		SegmentGroup second = new SegmentGroup();
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3 * unitX)), (y + (3 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)0 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3.5 * unitX)), (y + (2.5 * unitY)), (x + (4.5 * unitX)), (y + (2.5 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (4.5 * unitX)), (y + (2.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)1 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (5 * unitX)), (y + (3 * unitY)), (x + (5 * unitX)), (y + (6 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (5 * unitX)), (y + (6 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)2 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (4.5 * unitX)), (y + (6.5 * unitY)), (x + (3.5 * unitX)), (y + (6.5 * unitY)) }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (3.5 * unitX)), (y + (6.5 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)3 }));
		second.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (3 * unitX)), (y + (6 * unitY)), (x + (3 * unitX)), (y + (3 * unitY)) }));
		groups.Add(second);

		// The third path is one unit wide between columns 6 and 7. Its selector 11 and 10 arcs
		// bridge that width at rows 3 and 6, and it closes at (6u, 3u).
		SegmentGroup third = new SegmentGroup();
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (6 * unitX)), (y + (3 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)11 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (7 * unitX)), (y + (3 * unitY)), (x + (7 * unitX)), (y + (6 * unitY)) }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Arc, new object[] { (x + (7 * unitX)), (y + (6 * unitY)), (0.5 * unitX), (0.5 * unitY), (short)10 }));
		third.GetElements().Add(new RenderContext(RenderContext.RenderStage.Line, new object[] { (x + (6 * unitX)), (y + (6 * unitY)), (x + (6 * unitX)), (y + (3 * unitY)) }));
		groups.Add(third);
		// Groups come in order of increasing column.
		return groups;
	}


}
