/*
 * Builds glyph outlines as lists of drawing requests. Each BuildGlyphSetNN method takes an anchor
 * point and a box size. It turns the box into a horizontal unit (width / 7) and a vertical unit
 * (height / 9), then lays out one or more ElementContainer paths on that 7-by-9 grid, offset by x
 * and y. A path is an ordered list of EncodingRequest entries of kind Line (four values read as
 * two points) or Arc (a point, two size values and a short code); in most paths each element
 * begins where the previous one ends, so list order is drawing order. The methods share no state
 * and never call one another; each call creates new containers and returns them in the order they
 * were built.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The class has no fields, so nothing carries over between calls. The fourteen builders repeat one
/// pattern: pick the units, fill containers, return the list. They differ in their fallback width
/// literal and in their path coordinates, and BuildGlyphSet08 also computes a diagonal offset.
/// </summary>
internal sealed class GlyphFactory
{
    /// <summary>
    /// Produces two closed loops on the full grid, columns 0 to 7 and rows 0 to 9. The outer loop
    /// has two-unit corner arcs. The inner loop repeats the same walk inset by one unit on every
    /// side, with one-unit corner arcs, so the two loops stay one unit apart all the way round.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet01(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        // Fallback grid units. Seven units of 0.013 make 0.091 and nine make 0.117, which is the
        // literal pair the check below compares against.
        double xMil = 0.013;
        double yMil = 0.013;
        // The units are recomputed only when both sizes are positive and the pair differs from
        // this method's own literal pair. Worked: width 0.091 and height 0.117 keep 0.013 for both
        // units; width 0.182 and height 0.117 give xMil 0.026 and yMil 0.013; width 0 keeps both
        // fallbacks whatever the height is. The match uses exact double equality, so a computed
        // width that is not bit-for-bit 0.091 takes the division path.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            // Each axis is divided independently, so a box that is not 7:9 stretches the glyph.
            // For example, width 0.14 and height 0.09 give xMil 0.02 and yMil 0.01.
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outer = new ElementContainer();
        List<EncodingRequest> elements = outer.GetElements();
        // The path starts with a corner arc at grid point (0, 2). Its size values are two units in
        // each axis, and the following line starts at (2, 0), exactly those two units away on both
        // axes. The (short) cast makes the boxed code a short; without it the literal would box as
        // an int, and a reader that unboxes it as short would fail.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 2*yMil, 2*xMil, 2*yMil, (short) 0 }));
        // The top edge runs along row 0 from column 2 to column 5, leaving two units at each end
        // for the corner arcs.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y, x + 5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y, 2*xMil, 2*yMil, (short) 1 }));
        // The right edge runs down column 7 from row 2 to row 7. The corner arcs before and after
        // it take the remaining two rows at each end.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 2*yMil, x + 7*xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 7*yMil, 2*xMil, 2*yMil, (short) 2 }));
        // The bottom edge runs along row 9 from column 5 back to column 2, reversing the direction
        // of the top edge so the loop keeps going the same way round.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 9*yMil, x + 2*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 9*yMil, 2*xMil, 2*yMil, (short) 3 }));
        // The last line ends at (0, 2), the point of the first arc, which closes the outer loop.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 7*yMil, x, y + 2*yMil }));
        glyphs.Add(outer);

        // The elements variable is pointed at the new container's list. Every Add after this goes
        // to the inner path, and the outer path receives no more entries.
        ElementContainer inner = new ElementContainer();
        elements = inner.GetElements();
        // The inner loop starts at (1, 2), one unit in from the outer start. Its size values are
        // one unit, so the following line begins at (2, 1).
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 2*yMil, xMil, yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + yMil, x + 5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + yMil, xMil, yMil, (short) 1 }));
        // The inner right edge sits on column 6, one unit inside the outer edge on column 7, over
        // the same rows 2 to 7.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 2*yMil, x + 6*xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 7*yMil, xMil, yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 8*yMil, x + 2*xMil, y + 8*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 8*yMil, xMil, yMil, (short) 3 }));
        // The inner loop closes back at (1, 2), where its first arc was listed.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 7*yMil, x + xMil, y + 2*yMil }));
        glyphs.Add(inner);

        // The list holds the outer loop at index 0 and the inner loop at index 1.
        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline whose listed points stay within columns 3 to 7. It has a narrow
    /// upper part between columns 3/4 and 5 and a wider lower part between columns 3 and 7. The
    /// fallback width 0.052 is four units of 0.013, the span of those columns.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet02(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        // With exactly 0.052 by 0.117 the units stay 0.013, so the outline covers x + 0.039 to x +
        // 0.091 and is 0.052 wide. With any other positive width the division by 7 still applies.
        // For example, width 0.07 gives xMil 0.01, and the outline then covers x + 0.03 to x +
        // 0.07, 0.04 wide, not the full box.
        if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        // The outline starts at (3, 0.5) with half-unit size values, and the top edge begins half
        // a unit later at (3.5, 0). All arcs in this method use half-unit sizes.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y, x + 4.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The right side of the upper part runs down column 5 from row 0.5 to row 4.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 0.5*yMil, x + 5*xMil, y + 4.5*yMil }));
        // This arc leads from (5, 4.5) to the line starting at (5.5, 5), half a unit further along
        // both axes. It is where the outline steps out toward column 7.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + 5*yMil, x + 6.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The lower part's right edge runs down column 7 from row 5.5 to row 8.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 5.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        // The base runs along row 9 from column 6.5 back to column 3.5. It is the widest
        // horizontal stretch of the outline.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 3.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 8.5*yMil, x + 3*xMil, y + 5.5*yMil }));
        // Two arcs follow each other with no line between them. The first goes from (3, 5.5) to
        // (3.5, 5), and the second from (3.5, 5) to (4, 4.5). Together they move the left side in
        // from column 3 to column 4.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        // The left side of the upper part runs up column 4 from row 4.5 to row 2.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 4.5*yMil, x + 4*xMil, y + 2*yMil }));
        // Codes 5 then 3 bring the outline back to column 3 at row 1, above its starting arc.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 2*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The final line ends at (3, 0.5), the first arc's point, so the outline is closed.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + yMil, x + 3*xMil, y + 0.5*yMil }));
        glyphs.Add(outline);

        // The list holds a single container.
        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline within columns 3 to 7 that turns twice. It runs along the top,
    /// down the right side to row 5, in along row 5 to column 4, down to row 8, and out to column
    /// 7. The inner boundary comes back through rows 4 and 1. The fallback width 0.052 again equals
    /// four units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet03(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        // The first arc is listed at (3.5, 1) and the top line starts at (3.5, 0), the same column
        // one unit away. This arc spans the full height of a one-unit band rather than a corner.
        // The last line in this method ends at (3.5, 1), closing the loop.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 8 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y, x + 6.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 0.5*yMil, x + 7*xMil, y + 4.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        // Row 5 runs inward from column 6.5 to column 4.5, the underside of the upper block.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 5*yMil, x + 4.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 4 }));
        // Column 4 runs from row 5.5 to row 7.5, the narrow link between the upper block and the
        // bottom bar.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 5.5*yMil, x + 4*xMil, y + 7.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 7.5*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 8*yMil, x + 6.5*xMil, y + 8*yMil }));
        // This arc goes from (6.5, 8) to (6.5, 9), the same column one unit apart. It rounds the
        // right end of the bottom bar, which spans rows 8 to 9.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 8*yMil, 0.5*xMil, 0.5*yMil, (short) 9 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 3.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The left side runs up column 3 from row 8.5 to row 4.5, the outermost left edge of the
        // outline.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 8.5*yMil, x + 3*xMil, y + 4.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        // Row 4 runs outward to column 5.5, one row above row 5 on the outside. That leaves the
        // link one unit thick.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y + 4*yMil, x + 5.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        // Column 6 runs from row 3.5 up to row 1.5, one column inside the outer right edge on
        // column 7.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 3.5*yMil, x + 6*xMil, y + 1.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 1 runs back to column 3.5, ending where the first arc was listed.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + yMil, x + 3.5*xMil, y + yMil }));
        glyphs.Add(outline);

        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline whose points reach from column 2.5 to column 7. It has three
    /// horizontal bands at rows 0–1, 4–5 and 8–9, joined on the right. The fallback width 0.065 is
    /// five units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet04(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        // The outline starts at (2.5, 1) and the top edge begins at (2.5, 0), the same column one
        // unit away. This gives the top band a rounded left end one unit tall.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 8 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y, x + 5.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 0.5*yMil, x + 6*xMil, y + 4*yMil }));
        // Two arcs back to back go from (6, 4) to (6.5, 4.5) and then to (7, 5). They move the
        // right edge out from column 6 to column 7 without a line between them.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        // The bottom edge runs along row 9 from column 6.5 back to column 2.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 2.5*xMil, y + 9*yMil }));
        // Like the first arc, this one joins two points one unit apart in the same column, here
        // (2.5, 9) and (2.5, 8). It rounds the left end of the bottom band.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 8 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 8*yMil, x + 4.5*xMil, y + 8*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 8*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 7.5*yMil, x + 5*xMil, y + 5.5*yMil }));
        // The arc at (5, 5.5) leads to row 5, and the line after it heads back left to column 2.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 5*yMil, x + 2.5*xMil, y + 5*yMil }));
        // A third same-column arc joins (2.5, 5) to (2.5, 4). It rounds the left end of the middle
        // band, which spans rows 4 to 5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 8 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 4*yMil, x + 4.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        // Column 5 runs from row 3.5 up to row 1.5. This is the inner right side between the top
        // and middle bands, one column in from column 6.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 3.5*yMil, x + 5*xMil, y + 1.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 1 runs back to column 2.5 and ends at the first arc's point, (2.5, 1).
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + yMil, x + 2.5*xMil, y + yMil }));
        glyphs.Add(outline);

        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline within columns 1 to 7. It is a tall stem on columns 1–3, joined at
    /// rows 5–7 to a block on columns 5–7 that reaches down to row 9. The fallback width 0.078 is
    /// six units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet05(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        // The outline starts at (1, 0.5), and the top of the stem runs only from column 1.5 to
        // column 2.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y, x + 2.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The stem's right side runs down column 3 from row 0.5 to row 5.5, the longest straight
        // stretch in this path.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 0.5*yMil, x + 3*xMil, y + 5.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y + 6*yMil, x + 4.5*xMil, y + 6*yMil }));
        // Two arcs in a row go from (4.5, 6) to (5, 5.5) and then to (5.5, 5). Without a line
        // between them, they lift the path from row 6 to the top of the right block at row 5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + 5*yMil, x + 6.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The right block's outer edge runs down column 7 from row 5.5 to row 8.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 5.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 5.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // Column 5 runs from row 8.5 up to row 7.5, the inner side of the right block below the
        // join.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 8.5*yMil, x + 5*xMil, y + 7.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 7.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 7 runs from column 4.5 back to column 1.5, the underside of the join between stem
        // and block.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 7*yMil, x + 1.5*xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 7*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The stem's left side runs up column 1 from row 6.5 to row 0.5, closing at the first
        // arc's point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 6.5*yMil, x + xMil, y + 0.5*yMil }));
        glyphs.Add(outline);

        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline within columns 2 to 7. It has a top bar on rows 0–1, a left stem
    /// down to row 5, and a lower block on rows 4–9 whose inside is carved out by row 5 and column
    /// 6. The fallback width 0.065 is five units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet06(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y, x + 6.5*xMil, y }));
        // This arc goes from (6.5, 0) to (6.5, 1), the same column one unit apart. It rounds the
        // right end of the top bar, making the bar one unit thick.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 9 }));
        // Row 1 runs back from column 6.5 to column 3.5, the underside of the top bar.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + yMil, x + 3.5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 4 }));
        // Column 3 runs from row 1.5 to row 3.5, one column inside the stem's outer edge on column
        // 2.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 1.5*yMil, x + 3*xMil, y + 3.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 3.5*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        // Row 4 runs outward to column 6.5, the top of the lower block.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y + 4*yMil, x + 6.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 4.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 2.5*xMil, y + 9*yMil }));
        // A same-column arc joins (2.5, 9) to (2.5, 8), rounding the left end of the bottom bar on
        // rows 8 to 9.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 8 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 8*yMil, x + 5.5*xMil, y + 8*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 8*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        // Column 6 runs from row 7.5 up to row 5.5, the inner right side one column inside the
        // outer edge on column 7.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 7.5*yMil, x + 6*xMil, y + 5.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 5 runs back to column 2.5. The next arc brings the path to column 2 at row 4.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + 5*yMil, x + 2.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // Column 2 runs up from row 4.5 to row 0.5, ending where the first arc was listed.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 4.5*yMil, x + 2*xMil, y + 0.5*yMil }));
        glyphs.Add(outline);

        return glyphs;
    }

    /// <summary>
    /// Builds an outer outline on columns 1 to 7 and a separate inner loop. The outer outline has a
    /// hooked top on rows 0–2 and a lower block on rows 5–9. The inner loop sits inside that block,
    /// one unit from its edges on every side. The fallback width 0.078 is six units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet07(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outer = new ElementContainer();
        List<EncodingRequest> elements = outer.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y, x + 4.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 0.5*yMil, x + 5*xMil, y + 2*yMil }));
        // This arc joins (5, 2) to (4, 2), the same row one unit apart, which rounds the end of
        // the hook.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 2*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        // The short line on column 4 goes from row 2 back to row 1.5, half a unit, and leads into
        // the hook's inner corner.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 2*yMil, x + 4*xMil, y + 1.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y + yMil, x + 2.5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 4 }));
        // Column 2 runs from row 1.5 to row 4.5, one column inside the outer left edge on column
        // 1.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 1.5*yMil, x + 2*xMil, y + 4.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        // Row 5 runs out to column 6.5, the top of the lower block.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 5*yMil, x + 6.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 5.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 1.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The left edge runs up column 1 from row 8.5 to row 0.5, closing the outer outline at its
        // first arc's point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 8.5*yMil, x + xMil, y + 0.5*yMil }));
        glyphs.Add(outer);

        // The inner loop's points span columns 2 to 6 and rows 6 to 8. The outer block spans
        // columns 1 to 7 and rows 5 to 9, so there is a one-unit gap on each side.
        ElementContainer inner = new ElementContainer();
        elements = inner.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 6.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 6*yMil, x + 5.5*xMil, y + 6*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 6.5*yMil, x + 6*xMil, y + 7.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 7.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + 8*yMil, x + 2.5*xMil, y + 8*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 8*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The inner loop closes at (2, 6.5), its first arc's point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 7.5*yMil, x + 2*xMil, y + 6.5*yMil }));
        glyphs.Add(inner);

        // The outer outline is at index 0 and the inner loop at index 1.
        return glyphs;
    }

    /// <summary>
    /// Builds one closed outline within columns 2 to 7. Besides straight lines and half-unit arcs,
    /// it has two slanted lines whose end points are shifted by dx and dy, offsets taken at 45
    /// degrees around a half-unit arc size. The fallback width 0.065 is five units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet08(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outline = new ElementContainer();
        List<EncodingRequest> elements = outline.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y, x + 6.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The right edge runs down column 7 only to row 3.65. The slanted part starts from this
        // fractional row.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 0.5*yMil, x + 7*xMil, y + 3.65*yMil }));

        // dx and dy are the cosine and sine of π/4 times half a unit, about 0.354 units each. With
        // the fallback units this is 0.0065 × 0.7071 ≈ 0.0046. Because dx uses xMil and dy uses
        // yMil, the offsets follow the grid's stretch when the units differ. Both are cast to
        // float, so they carry float precision when added to the double coordinates.
        double angle = Math.PI / 4;
        float dy = (float) (Math.Sin(angle) * (yMil / 2));
        float dx = (float) (Math.Cos(angle) * (xMil / 2));

        // The arc is listed at (7, 3.65). The slanted line after it starts at column 6.5 plus dx
        // and row 3.65 plus dy, about (6.854, 4.004) in grid units.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 3.65*yMil, 0.5*xMil, 0.5*yMil, (short) 12 }));
        // The slanted line ends at column 5.5 and row 4.5 + (0.5 units − dy), about row 4.646 with
        // the fallback units. The next arc is listed at that same point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil + dx, y + 3.65*yMil + dy, x + 5.5*xMil, y + 4.5*yMil + (0.5*yMil - dy) }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 4.5*yMil + (0.5*yMil - dy), 0.5*xMil, 0.5*yMil, (short) 13 }));
        // Column 5 runs from row 5.15 down to row 8.5. Row 5.15 sits about half a unit past the
        // ≈4.646 point of the preceding arc.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 5.15*yMil, x + 5*xMil, y + 8.5*yMil }));
        // This arc joins (5, 8.5) to (4, 8.5), the same row one unit apart, which rounds the
        // bottom of the column 4–5 stem.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 8.5*yMil, x + 4*xMil, y + 4.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 14 }));
        // The second slant runs from about (4.146, 4.146) to about (5.854, 3.354) in grid units,
        // roughly parallel to the first. Its ends are built from half a unit minus dx, minus dy,
        // and plus dx and dy.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil + (0.5*xMil - dx), y + 4.5*yMil - dy, x + 5.5*xMil + dx, y + 3*yMil + dy }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 3.5*yMil, 0.5*xMil, 0.5*yMil, (short) 15 }));
        // The start row is written as 3 units minus half a unit, which is row 2.5. The line runs
        // up column 6 to row 1.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 3*yMil - 0.5*yMil, x + 6*xMil, y + 1.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 1 runs back from column 5.5 to column 3.5, inside the top edge on row 0.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + yMil, x + 3.5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 4 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 1.5*yMil, x + 3*xMil, y + 2.5*yMil }));
        // A same-row arc joins (3, 2.5) to (2, 2.5). The last line then runs up column 2 to row
        // 0.5, closing at the first arc's point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 2.5*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 2.5*yMil, x + 2*xMil, y + 0.5*yMil }));
        glyphs.Add(outline);

        return glyphs;
    }

    /// <summary>
    /// Builds an outer outline over the full grid and two separate inner loops. The outer outline
    /// is narrower on top (columns 1 to 6) and wider below (columns 0 to 7). The upper loop spans
    /// columns 2–5 and rows 1–4, and the lower loop spans columns 2–5 and rows 5–8. The fallback
    /// width 0.091 is seven units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet09(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outer = new ElementContainer();
        List<EncodingRequest> elements = outer.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y, x + 5.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 0.5*yMil, x + 6*xMil, y + 4*yMil }));
        // Two arcs back to back go from (6, 4) through (6.5, 4.5) to (7, 5). They widen the right
        // side from column 6 to column 7 at the waist.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 7 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        // The base runs along row 9 from column 6.5 to column 0.5, the full width of the lower
        // part.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 0.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 0.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 8.5*yMil, x, y + 5*yMil }));
        // Two arcs without a line between them go from (0, 5) through (0.5, 4.5) to (1, 4). They
        // step the left side back in to column 1, mirroring the pair on the right.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 0.5*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 6 }));
        // The left edge of the upper part runs up column 1 to row 0.5, closing the outer outline.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 4*yMil, x + xMil, y + 0.5*yMil }));
        glyphs.Add(outer);

        // The upper loop is one unit in from the upper part's columns 1 and 6 and from its top row
        // 0.
        ElementContainer upper = new ElementContainer();
        elements = upper.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + yMil, x + 4.5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 1.5*yMil, x + 5*xMil, y + 3.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 3.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 4*yMil, x + 2.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 3.5*yMil, x + 2*xMil, y + 1.5*yMil }));
        glyphs.Add(upper);

        // The lower loop keeps the same width as the upper one, so it sits two units in from the
        // lower part's columns 0 and 7.
        ElementContainer lower = new ElementContainer();
        elements = lower.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + 5*yMil, x + 4.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 5.5*yMil, x + 5*xMil, y + 7.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 7.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 8*yMil, x + 2.5*xMil, y + 8*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 8*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 7.5*yMil, x + 2*xMil, y + 5.5*yMil }));
        glyphs.Add(lower);

        // The list holds the outer outline, then the upper loop, then the lower loop.
        return glyphs;
    }

    /// <summary>
    /// Builds an outer outline on columns 1 to 7 with a full-height right side and a lower-left
    /// cut, plus one inner loop inside its upper part. The fallback width 0.078 is six units of
    /// 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet10(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer outer = new ElementContainer();
        List<EncodingRequest> elements = outer.GetElements();
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y, x + 6.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        // The right edge runs the whole height, from row 0.5 to row 8.5, on column 7.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 0.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        // The bottom runs along row 9 only from column 6.5 to column 5.5. The outline then turns
        // up column 5 and back along row 5, which leaves the lower left open.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 5.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 8.5*yMil, x + 5*xMil, y + 5.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 5 }));
        // Row 5 runs from column 4.5 back to column 1.5, the underside of the upper part.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 5*yMil, x + 1.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        // The left edge runs up column 1 from row 4.5 to row 0.5, closing at the first arc's
        // point.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 4.5*yMil, x + xMil, y + 0.5*yMil }));
        glyphs.Add(outer);

        ElementContainer inner = new ElementContainer();
        elements = inner.GetElements();
        // The inner loop spans columns 2 to 6 and rows 1 to 4. The upper part spans columns 1 to 7
        // and rows 0 to 5, so the loop sits one unit in from each side.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2.5*xMil, y + yMil, x + 5.5*xMil, y + yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 1.5*yMil, x + 6*xMil, y + 3.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 3.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y + 4*yMil, x + 2.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 3.5*yMil, x + 2*xMil, y + 1.5*yMil }));
        glyphs.Add(inner);

        // The outer outline is at index 0 and the inner loop at index 1.
        return glyphs;
    }

    /// <summary>
    /// Builds three separate loops. There is a small ring on columns 0–2 and rows 5–9, an upright
    /// stroke on columns 3–4 and rows 2.75–6.25, and a small ring on columns 5–7 and rows 0–4. The
    /// fallback width 0.091 is seven units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet11(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer lowerRing = new ElementContainer();
        List<EncodingRequest> elements = lowerRing.GetElements();
        // The lower ring starts at (0, 5.5) and closes back there after its left edge on column 0.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 5.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 0.5*xMil, y + 5*yMil, x + 1.5*xMil, y + 5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 5.5*yMil, x + 2*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y + 9*yMil, x + 0.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 0.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 8.5*yMil, x, y + 5.5*yMil }));
        glyphs.Add(lowerRing);

        ElementContainer stroke = new ElementContainer();
        elements = stroke.GetElements();
        // This arc joins (3, 2.75) to (4, 2.75), the same row one unit apart. It rounds the top of
        // the one-unit-wide stroke.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 2.75*yMil, 0.5*xMil, 0.5*yMil, (short) 11 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 2.75*yMil, x + 4*xMil, y + 6.25*yMil }));
        // The matching arc at the other end joins (4, 6.25) to (3, 6.25). The left side then runs
        // back up column 3 to close the stroke.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 6.25*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 6.25*yMil, x + 3*xMil, y + 2.75*yMil }));
        glyphs.Add(stroke);

        ElementContainer upperRing = new ElementContainer();
        elements = upperRing.GetElements();
        // The upper ring repeats the lower ring's shape moved five columns right and up to rows
        // 0–4, so the two rings and the stroke do not overlap.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5.5*xMil, y, x + 6.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 0.5*yMil, x + 7*xMil, y + 3.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 3.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 4*yMil, x + 5.5*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5.5*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 3.5*yMil, x + 5*xMil, y + 0.5*yMil }));
        glyphs.Add(upperRing);

        // The list holds the lower ring, the stroke and the upper ring, in that order.
        return glyphs;
    }

    /// <summary>
    /// Builds two upright bars and one ring. The bars cover columns 0–1 and 2–3 on rows 2–7, and
    /// the ring covers columns 4–7 on rows 0.5–4.5. The fallback width 0.091 is seven units of
    /// 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet12(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer firstBar = new ElementContainer();
        List<EncodingRequest> elements = firstBar.GetElements();
        // Each bar is closed with a same-row arc at each end. This one joins (0, 2) to (1, 2), and
        // the arc at row 7 goes back from column 1 to column 0.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 2*yMil, 0.5*xMil, 0.5*yMil, (short) 11 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + xMil, y + 2*yMil, x + xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + xMil, y + 7*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 7*yMil, x, y + 2*yMil }));
        glyphs.Add(firstBar);

        ElementContainer secondBar = new ElementContainer();
        elements = secondBar.GetElements();
        // The second bar is the first one moved two columns right, leaving a one-unit gap between
        // column 1 and column 2.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 2*yMil, 0.5*xMil, 0.5*yMil, (short) 11 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 2*yMil, x + 3*xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 7*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 7*yMil, x + 2*xMil, y + 2*yMil }));
        glyphs.Add(secondBar);

        ElementContainer ring = new ElementContainer();
        elements = ring.GetElements();
        // The ring starts at (4, 1), with its top on row 0.5 and its bottom on row 4.5. It is
        // three units wide and four rows tall.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 0.5*yMil, x + 6.5*xMil, y + 0.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + yMil, x + 7*xMil, y + 4*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 4*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 4.5*yMil, x + 4.5*xMil, y + 4.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 4.5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 4*yMil, x + 4*xMil, y + yMil }));
        glyphs.Add(ring);

        // The two bars come first, then the ring.
        return glyphs;
    }

    /// <summary>
    /// Builds three separate rings. A tall ring sits on columns 0–2 and rows 1.5–7.5, and two rings
    /// share columns 4–7, one on rows 0–3 and one on rows 6–9. The fallback width 0.091 is seven
    /// units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet13(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer tallRing = new ElementContainer();
        List<EncodingRequest> elements = tallRing.GetElements();
        // The tall ring's straight sides run from row 2 to row 7. Its top and bottom edges are on
        // rows 1.5 and 7.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 2*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 0.5*xMil, y + 1.5*yMil, x + 1.5*xMil, y + 1.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 1.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 2*yMil, x + 2*xMil, y + 7*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 7*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y + 7.5*yMil, x + 0.5*xMil, y + 7.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 0.5*xMil, y + 7.5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 7*yMil, x, y + 2*yMil }));
        glyphs.Add(tallRing);

        ElementContainer upperRing = new ElementContainer();
        elements = upperRing.GetElements();
        // The upper ring's sides run from row 0.5 to row 2.5, so the ring spans three rows.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 0.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y, x + 6.5*xMil, y }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 0.5*yMil, x + 7*xMil, y + 2.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 2.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 3*yMil, x + 4.5*xMil, y + 3*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 3*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 2.5*yMil, x + 4*xMil, y + 0.5*yMil }));
        glyphs.Add(upperRing);

        ElementContainer lowerRing = new ElementContainer();
        elements = lowerRing.GetElements();
        // The lower ring is the upper one moved down six rows, which leaves rows 3 to 6 between
        // them.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4*xMil, y + 6.5*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 6*yMil, x + 6.5*xMil, y + 6*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6.5*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 6.5*yMil, x + 7*xMil, y + 8.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 8.5*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6.5*xMil, y + 9*yMil, x + 4.5*xMil, y + 9*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 9*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4*xMil, y + 8.5*yMil, x + 4*xMil, y + 6.5*yMil }));
        glyphs.Add(lowerRing);

        // The tall ring comes first, then the upper and lower rings.
        return glyphs;
    }

    /// <summary>
    /// Builds two equal rings and one bar, all on rows 2.5 to 6.5. The rings occupy columns 0–2 and
    /// 3–5, and the bar occupies columns 6–7. The fallback width 0.091 is seven units of 0.013.
    /// </summary>
    internal static List<ElementContainer> BuildGlyphSet14(double x, double y, double width, double height)
    {
        List<ElementContainer> glyphs = new List<ElementContainer>();
        double xMil = 0.013;
        double yMil = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            xMil = width / 7;
            yMil = height / 9;
        }

        ElementContainer firstRing = new ElementContainer();
        List<EncodingRequest> elements = firstRing.GetElements();
        // The first ring's sides run down columns 0 and 2 from row 3 to row 6. Its top edge is on
        // row 2.5 and its bottom edge on row 6.5.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x, y + 3*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 0.5*xMil, y + 2.5*yMil, x + 1.5*xMil, y + 2.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 1.5*xMil, y + 2.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 2*xMil, y + 3*yMil, x + 2*xMil, y + 6*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 2*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 1.5*xMil, y + 6.5*yMil, x + 0.5*xMil, y + 6.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 0.5*xMil, y + 6.5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x, y + 6*yMil, x, y + 3*yMil }));
        glyphs.Add(firstRing);

        ElementContainer secondRing = new ElementContainer();
        elements = secondRing.GetElements();
        // The second ring is the first moved three columns right, leaving one unit between the
        // rings.
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3*xMil, y + 3*yMil, 0.5*xMil, 0.5*yMil, (short) 0 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3.5*xMil, y + 2.5*yMil, x + 4.5*xMil, y + 2.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 4.5*xMil, y + 2.5*yMil, 0.5*xMil, 0.5*yMil, (short) 1 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 5*xMil, y + 3*yMil, x + 5*xMil, y + 6*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 5*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 2 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 4.5*xMil, y + 6.5*yMil, x + 3.5*xMil, y + 6.5*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 3.5*xMil, y + 6.5*yMil, 0.5*xMil, 0.5*yMil, (short) 3 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 3*xMil, y + 6*yMil, x + 3*xMil, y + 3*yMil }));
        glyphs.Add(secondRing);

        ElementContainer bar = new ElementContainer();
        elements = bar.GetElements();
        // The bar uses same-row arcs at rows 3 and 6, like the bars elsewhere in this class. This
        // one joins (6, 3) to (7, 3).
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 6*xMil, y + 3*yMil, 0.5*xMil, 0.5*yMil, (short) 11 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 7*xMil, y + 3*yMil, x + 7*xMil, y + 6*yMil }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Arc, new object[] { x + 7*xMil, y + 6*yMil, 0.5*xMil, 0.5*yMil, (short) 10 }));
        elements.Add(new EncodingRequest(EncodingRequest.BarcodeKind.Line, new object[] { x + 6*xMil, y + 6*yMil, x + 6*xMil, y + 3*yMil }));
        glyphs.Add(bar);

        // The two rings come first, then the bar.
        return glyphs;
    }
}
