/*
 * Turns digits and a few punctuation marks into vector outlines. Each static method picks its grid
 * unit, then appends Line and Arc packs in drawing order to one or more GlyphOutline chains and
 * returns them. Every chain opens with an Arc, and its last Line ends at that arc's point, so each
 * outline closes. In BuildDigitZero, BuildDigitSix, BuildDigitFour and BuildDigitOne the later
 * chains lie inside the first one, while in BuildColon, BuildDot, BuildUnderscore and BuildDash
 * the three chains stand apart. The methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Builds glyph outlines on a grid 7 units across and 9 units down, placed at (x, y). Each unit is
/// dx = width / 7 and dy = height / 9. Every method returns a new list, since nothing is cached, so
/// a caller may change it freely. Each GlyphOutline in the list holds one closed outline as an
/// ordered chain of ArgumentPack entries. A Line holds its two end points. An Arc holds a point,
/// two extents and a short code.
/// </summary>
internal sealed class GlyphFactory
{
    /// <summary>
    /// Returns two chains. The first is a rounded rectangle over all seven columns and nine rows,
    /// with corner extents of two units. The second is inset one unit on every side, with corner
    /// extents of one unit, so along the straight sides the two lie one unit apart.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitZero(double x, double y, double width, double height)
    {
        // 0.013 stays as the unit when width or height is zero or negative, or when they equal
        // 0.091 and 0.117 exactly. Since 0.091 = 7 × 0.013 and 0.117 = 9 × 0.013, that pair would
        // divide to 0.013 anyway.
        double dx = 0.013;
        double dy = 0.013;
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            // Width 0.14 and height 0.18 give dx = dy = 0.02, so the right edge lands at x + 0.14
            // and the bottom at y + 0.18. A single non-positive size keeps both defaults, even if
            // the other size is valid.
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // Each arc sits where the previous segment ends, and the next line starts two units away
        // on both axes. The chain opens at (x, y + 2dy), which is also where the last line ends.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x, y + 2 * dy, 2 * dx, 2 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y, x + 5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y, 2 * dx, 2 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 2 * dy, x + 7 * dx, y + 7 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 7 * dy, 2 * dx, 2 * dy, (short)2 }));
        // The bottom edge runs from larger x to smaller, keeping one direction round the outline:
        // the top edge goes forward in x, the right edge forward in y, the bottom back in x and
        // the left edge back in y.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 9 * dy, x + 2 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 9 * dy, 2 * dx, 2 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x, y + 7 * dy, x, y + 2 * dy }));
        cs.Add(c);

        // The second chain uses the same order and arc codes, with every point one unit further in
        // and extents cut to one unit. Its top edge runs at y + dy from x + 2dx to x + 5dx.
        GlyphOutline f = new GlyphOutline();
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1 * dx, y + 2 * dy, 1 * dx, 1 * dy, (short)0 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 1 * dy, x + 5 * dx, y + 1 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 1 * dy, 1 * dx, 1 * dy, (short)1 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 2 * dy, x + 6 * dx, y + 7 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 7 * dy, 1 * dx, 1 * dy, (short)2 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 8 * dy, x + 2 * dx, y + 8 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 8 * dy, 1 * dx, 1 * dy, (short)3 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 7 * dy, x + 1 * dx, y + 2 * dy }));

        cs.Add(f);

        return cs;
    }

    /// <summary>
    /// Returns one chain of 18 elements with half-unit arc extents. Its points stay within x +
    /// 3dx..x + 7dx, leaving the first three columns empty, and within y..y + 9dy.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitNine(double x, double y, double width, double height)
    {
        List<GlyphOutline> cs= new List<GlyphOutline>();

        // 0.052 is 4 × 0.013. At width 0.052 and height 0.117 exactly, dx stays 0.013, so the
        // covered span x + 3dx..x + 7dx measures 0.052. Any other positive width is divided by 7,
        // so 0.07 gives dx = 0.01 and a 0.04 span.
        double dx = 0.013;
        double dy = 0.013;

        if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, the lower part, y + 5dy..y + 9dy, spans x + 3dx..x + 7dx. Above
        // it, the outline narrows to the one-unit strip x + 4dx..x + 5dx and widens back to x +
        // 3dx only close to y.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y, x + 4.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 0.5 * dy, x + 5 * dx, y + 4.5 * dy }));
        // From (x + 5dx, y + 4.5dy), the path steps out along y + 5dy to reach x + 7dx, which is
        // where the outline widens.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 5 * dy, x + 6.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 5.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 3.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 8.5 * dy, x + 3 * dx, y + 5.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        // Two arcs come in a row here. The second sits half a unit away from the first on both
        // axes, so the path turns without a straight piece between them.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 4.5 * dy, x + 4 * dx, y + 2 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 2 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        // This line ends at (x + 3dx, y + 0.5dy), the point of the first arc, closing the chain.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + dy, x + 3 * dx, y + 0.5 * dy })); 
        cs.Add(c);

        return cs;
    }

    /// <summary>
    /// Returns one chain of 20 elements with half-unit arc extents, all points within x + 3dx..x +
    /// 7dx and y..y + 9dy. Its width check 0.052 = 4 × 0.013 matches those four columns, as in
    /// BuildDigitNine.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitThree(double x, double y, double width, double height)
    {
        List<GlyphOutline> cs = new List<GlyphOutline>();

        double dx = 0.013;
        double dy = 0.013;

        // Width 0.028 gives dx = 0.004, so the outline runs from x + 0.012 to x + 0.028.
        if (width > 0 && height > 0 && (width != 0.052 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        GlyphOutline c = new GlyphOutline();
        // A code-8 arc is followed here by a line at the same x with y one unit smaller, from (x +
        // 3.5dx, y + dy) to (x + 3.5dx, y). The code-9 arc further down is the reverse: its next
        // line is one unit larger in y.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)8 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y, x + 6.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 0.5 * dy, x + 7 * dx, y + 4.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        // Traced from the points, full-width rows lie at y..y + dy, y + 4dy..y + 5dy and y +
        // 8dy..y + 9dy. Between them, a one-unit strip runs against x + 7dx from y + dy to y +
        // 4dy, and another against x + 3dx from y + 5dy to y + 8dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 5 * dy, x + 4.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)4 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 5.5 * dy, x + 4 * dx, y + 7.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 7.5 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 8 * dy, x + 6.5 * dx, y + 8 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 8 * dy, 0.5 * dx, 0.5 * dy, (short)9 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 3.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 8.5 * dy, x + 3 * dx, y + 4.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y + 4 * dy, x + 5.5 * dx, y + 4 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 3.5 * dy, x + 6 * dx, y + 1.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        // The chain closes at (x + 3.5dx, y + dy), the point of its first arc.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 1 * dy, x + 3.5 * dx, y + 1 * dy }));
        cs.Add(c);

        return cs;
    }

    /// <summary>
    /// Returns one chain of 21 elements with half-unit arc extents and the width check 0.065 = 5 ×
    /// 0.013. Its points run from x + 2.5dx to x + 7dx.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitEight(double x, double y, double width, double height)
    {
        List<GlyphOutline> cs = new List<GlyphOutline>();

        double dx = 0.013;
        double dy = 0.013;

        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, there are three rows, y..y + dy, y + 4dy..y + 5dy and y + 8dy..y
        // + 9dy, each starting at x + 2.5dx. They are joined on the right by a strip x + 5dx..x +
        // 6dx in the upper part and x + 5dx..x + 7dx in the lower part.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)8 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y, x + 5.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 0.5 * dy, x + 6 * dx, y + 4 * dy }));
        // Two arcs with no line between them carry the right edge from x + 6dx out to x + 7dx
        // around y + 4.5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 2.5 * dx, y + 9 * dy }));
        // The code-8 arcs at x + 2.5dx, here and at y + 5dy and y + dy, are each followed by a
        // line one unit smaller in y, closing the left end of a row.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)8 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 8 * dy, x + 4.5 * dx, y + 8 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 8 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 7.5 * dy, x + 5 * dx, y + 5.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 5 * dy, x + 2.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)8 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 4 * dy, x + 4.5 * dx, y + 4 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 3.5 * dy, x + 5 * dx, y + 1.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 1 * dy, x + 2.5 * dx, y + 1 * dy }));
        cs.Add(c);

        return cs;
    }

    /// <summary>
    /// Returns one chain of 19 elements with half-unit arc extents. Its points run from x + dx to x
    /// + 7dx, the six columns that the width check 0.078 = 6 × 0.013 counts.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitSeven(double x, double y, double width, double height)
    {
        List<GlyphOutline> cs = new List<GlyphOutline>();

        double dx = 0.013;
        double dy = 0.013;

        // Width 0.084 and height 0.108 give dx = 0.012 and dy = 0.012, which puts the rightmost
        // points at x + 0.084.
        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, there is a column x + dx..x + 3dx from y to about y + 7dy, and a
        // one-unit row y + 6dy..y + 7dy reaching over to x + 5dx. There is also a block x + 5dx..x
        // + 7dx from y + 5dy to y + 9dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y, x + 2.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 0.5 * dy, x + 3 * dx, y + 5.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y + 6 * dy, x + 4.5 * dx, y + 6 * dy }));
        // Two arcs, at (x + 4.5dx, y + 6dy) and (x + 5dx, y + 5.5dy), take the path from the row's
        // edge onto the block's edge at y + 5dy with no line between them.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 5 * dy, x + 6.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 5.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 5.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 8.5 * dy, x + 5 * dx, y + 7.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 7.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 7 * dy, x + 1.5 * dx, y + 7 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 7 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        // The chain closes at (x + dx, y + 0.5dy), the point of its first arc.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 6.5 * dy, x + 1 * dx, y + 0.5 * dy }));
        cs.Add(c);

        return cs;
    }

    /// <summary>
    /// Returns one outline whose check literal is 0.065 = 5 × 0.013. Its points reach x + 7dx, the
    /// nominal 7-unit width.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitFive(double x, double y, double width, double height)
    {
        List<GlyphOutline> cs = new List<GlyphOutline>();

        double dx = 0.013;
        double dy = 0.013;

        // Any other positive pair is divided, so width 0.07 and height 0.09 give dx = 0.01 and dy
        // = 0.01, and the points run from x + 0.02 to x + 0.07.
        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, rows y..y + dy, y + 4dy..y + 5dy and y + 8dy..y + 9dy span x +
        // 2dx..x + 7dx. A one-unit strip against x + 2dx joins the first two rows, and one against
        // x + 7dx joins the last two.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y, x + 6.5 * dx, y }));
        // The code-9 arc is followed by a line at the same x one unit larger in y. The code-8 arc
        // at (x + 2.5dx, y + 9dy) is followed by one that is one unit smaller.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)9 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 1 * dy, x + 3.5 * dx, y + 1 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)4 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 1.5 * dy, x + 3 * dx, y + 3.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 3.5 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y + 4 * dy, x + 6.5 * dx, y + 4 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 4.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 2.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)8 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 8 * dy, x + 5.5 * dx, y + 8 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 8 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 7.5 * dy, x + 6 * dx, y + 5.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 5 * dy, x + 2.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        // The chain closes at (x + 2dx, y + 0.5dy), the point of its first arc.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 4.5 * dy, x + 2 * dx, y + 0.5 * dy }));
        cs.Add(c);

        return cs;
    }

    /// <summary>
    /// Returns two chains with half-unit arc extents and the width check 0.078 = 6 × 0.013,
    /// matching the points' span x + dx..x + 7dx. The second chain lies inside the lower part of
    /// the first.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitSix(double x, double y, double width, double height)
    {
        
        double dx = 0.013;
        double dy = 0.013;
        // A zero height keeps dx and dy at 0.013 whatever the width, since both sizes must be
        // positive for the division.
        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, the first chain has a row y..y + dy from x + dx to x + 5dx,
        // whose right end drops to y + 2dy between x + 4dx and x + 5dx. It also has a column x +
        // dx..x + 2dx down to y + 5dy and a block x + dx..x + 7dx from y + 5dy to y + 9dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y, x + 4.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 0.5 * dy, x + 5 * dx, y + 2 * dy }));
        // The code-10 arc is followed by a line starting one unit smaller in x at the same y, (x +
        // 4dx, y + 2dy). The same pairing appears in BuildDigitTwo, BuildColon, BuildDot and
        // BuildDash.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 2 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 2 * dy, x + 4 * dx, y + 1.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y + 1 * dy, x + 2.5 * dx, y + 1 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)4 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 1.5 * dy, x + 2 * dx, y + 4.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 5 * dy, x + 6.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 5.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 1.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 8.5 * dy, x + 1 * dx, y + 0.5 * dy }));
        cs.Add(c);

        // The inner chain spans x + 2dx..x + 6dx and y + 6dy..y + 8dy, one unit inside the block
        // on every side.
        GlyphOutline d = new GlyphOutline();
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 6.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 6 * dy, x + 5.5 * dx, y + 6 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 6.5 * dy, x + 6 * dx, y + 7.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 7.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 8 * dy, x + 2.5 * dx, y + 8 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 8 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 7.5 * dy, x + 2 * dx, y + 6.5 * dy }));
        cs.Add(d);

        return cs;
    }

    /// <summary>
    /// Returns one chain with half-unit arc extents, whose points span x + 2dx..x + 7dx, the five
    /// columns of the 0.065 = 5 × 0.013 check. Besides grid points, it uses the fractional rows
    /// 3.65 and 5.15 and two diagonal lines at 45 degrees.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitTwo(double x, double y, double width, double height)
    {
        
        double dx = 0.013;
        double dy = 0.013;
        if (width > 0 && height > 0 && (width != 0.065 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y, x + 6.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 0.5 * dy, x + 7 * dx, y + 3.65 * dy}));
        // xl and yl are the x and y parts of a half-unit step at 45 degrees: cos and sin of pi / 4
        // times dx / 2 and dy / 2. With dx = dy = 0.013, each is about 0.0046. They are cast to
        // float, so they carry single precision while the other coordinates are double.
        var angle = Math.PI / 4.0;
        
        float yl = (float)(Math.Sin(angle) * (dy / 2));
        float xl = (float)(Math.Cos(angle) * (dx / 2));

        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 3.65 * dy, 0.5 * dx, 0.5 * dy, (short)12 }));
        // The first diagonal runs from (x + 6.5dx + xl, y + 3.65dy + yl) to (x + 5.5dx, y + 5dy -
        // yl), since 4.5dy + (0.5dy - yl) is 5dy - yl.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx + xl, y + 3.65 * dy + yl, x + 5.5 * dx, y + 4.5 * dy + (0.5 * dy - yl) }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 4.5 * dy + (0.5 * dy - yl), 0.5 * dx, 0.5 * dy, (short)13 }));
        // This line runs along x + 5dx from y + 5.15dy to y + 8.5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + (5 + 0.15) * dy, x + 5 * dx, y + (5 + 3.5) * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        // After the code-10 arc, the path comes back one unit smaller in x, since x + 5dx - 1dx is
        // x + 4dx, and runs along it from y + 8.5dy to y + 4.5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx -1* dx, y + 8.5 * dy, x + 4 * dx, y + (5 -1) * dy + (dy / 2)}));

        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + (5 - 1) * dy + (dy / 2), 0.5 * dx, 0.5 * dy, (short)14 }));
        // The second diagonal runs from (x + 4.5dx - xl, y + 4.5dy - yl) to (x + 5.5dx + xl, y +
        // 3dy + yl).
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx + (0.5*dx-xl), y + (5 - 1) * dy + (dy / 2) - yl, x + 5.5 * dx + xl, y + 3 * dy + yl}));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx , y + 3.5 * dy, 0.5 * dx, 0.5 * dy, (short)15 }));
        // y + 3dy - 0.5dy is y + 2.5dy, so this line runs along x + 6dx from y + 2.5dy to y +
        // 1.5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx , y + 3 * dy - 0.5 * dy, x + 6 * dx, y + 1.5 * dy}));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx , y + (0.5 + 1) * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 1 * dy, x + 3.5 * dx, y + 1 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)4 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 1.5 * dy, x + 3 * dx, y + 2.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 2.5 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 2.5 * dy, x + 2 * dx, y + 0.5 * dy }));
        // The chain closes on the left at (x + 2dx, y + 0.5dy), after a short notch x + 2dx..x +
        // 3dx that reaches y + 2.5dy.
        cs.Add(c);
        return cs;
    }
    /// <summary>
    /// Returns three chains: an outer one and two inner rounded rectangles, x + 2dx..x + 5dx by y +
    /// dy..y + 4dy and by y + 5dy..y + 8dy, one in each half of it. All arc extents are half a
    /// unit, and the 0.091 check equals the seven columns the outer chain covers.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitFour(double x, double y, double width, double height)
    {
        double dx = 0.013;
        double dy = 0.013;

        // At the check pair, the division would give 0.013 as well, since 0.091 / 7 = 0.013 and
        // 0.117 / 9 = 0.013.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, the outer chain covers x + dx..x + 6dx from y to y + 4.5dy and
        // x..x + 7dx from y + 4.5dy to y + 9dy. Each widening is made by two arcs in a row, on the
        // right near y + 4.5dy and on the left near y + 5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x +1 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y, x + 5.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 0.5 * dy, x + 6 * dx, y + 4 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)7 }));

        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx , y + 4.5 * dy , 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7* dx, y + 5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 0.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x, y + 8.5 * dy, x, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.5 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)6 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 4 * dy, x + 1 * dx, y + 0.5 * dy }));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 1 * dy, x + 4.5 * dx, y + 1 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 1.5 * dy, x + 5 * dx, y + 3.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 3.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 4 * dy, x + 2.5 * dx, y + 4 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 3.5 * dy, x + 2 * dx, y + 1.5 * dy }));
        cs.Add(d);

        GlyphOutline f = new GlyphOutline();
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 5 * dy, x + 4.5 * dx, y + 5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 5.5 * dy, x + 5 * dx, y + 7.5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 7.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 8 * dy, x + 2.5 * dx, y + 8 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 8 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 7.5 * dy, x + 2 * dx, y + 5.5 * dy }));
        cs.Add(f);

        return cs;
    }

    /// <summary>
    /// Returns two chains with half-unit arc extents. The points span x + dx..x + 7dx, six columns,
    /// as the 0.078 = 6 × 0.013 check counts.
    /// </summary>
    internal static List<GlyphOutline> BuildDigitOne(double x, double y, double width, double height)
    {
        double dx = 0.013;
        double dy = 0.013;

        if (width > 0 && height > 0 && (width != 0.078 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // Traced from the points, the outer chain covers x + dx..x + 7dx from y to y + 5dy, then
        // only x + 5dx..x + 7dx from y + 5dy down to y + 9dy. Its right edge runs straight from y
        // + 0.5dy to y + 8.5dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y, x + 6.5 * dx, y }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 0.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 5.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 8.5 * dy, x + 5 * dx, y + 5.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)5 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 5 * dy, x + 1.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 4.5 * dy, x + 1 * dx, y + 0.5 * dy }));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        // The inner chain, x + 2dx..x + 6dx by y + dy..y + 4dy, lies one unit inside the upper
        // part of the outer chain.
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.5 * dx, y + 1 * dy, x + 5.5 * dx, y + 1 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 1.5 * dy, x + 6 * dx, y + 3.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 3.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 4 * dy, x + 2.5 * dx, y + 4 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 3.5 * dy, x + 2 * dx, y + 1.5 * dy }));
        cs.Add(d);

        return cs;
    }

    /// <summary>
    /// Returns three separate chains with half-unit arc extents across all seven columns: a rounded
    /// rectangle x..x + 2dx by y + 5dy..y + 9dy, a one-unit strip x + 3dx..x + 4dx from y + 2.75dy
    /// to y + 6.25dy, and a rounded rectangle x + 5dx..x + 7dx by y..y + 4dy.
    /// </summary>
    internal static List<GlyphOutline> BuildColon(double x, double y, double width, double height)
    {
        double dx = 0.013;
        double dy = 0.013;

        // The width check is 0.091 = 7 × 0.013, so at the exact pair the unit is 0.013 either way.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x, y + 5.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.5 * dx, y + 5 * dy, x + 1.5 * dx, y + 5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 5.5 * dy, x + 2 * dx, y + 8.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y+9 * dy, x + 0.5 * dx, y + 9 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x, y + 8.5 * dy, x, y + 5.5 * dy }));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        // A code-11 arc is followed by a line one unit larger in x at the same y, and the code-10
        // arc at the other end by one unit smaller. This gives the strip its two ends with no
        // horizontal lines.
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 2.75 * dy, 0.5 * dx, 0.5 * dy, (short)11 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 2.75 * dy, x + 4 * dx, y + 6.25 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 6.25 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 6.25 * dy, x + 3 * dx, y + 2.75 * dy }));
        cs.Add(d);

        GlyphOutline f = new GlyphOutline();
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5.5 * dx, y + 0.0 * dy, x +6.5 * dx, y + 0.0 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 0.0 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 0.5 * dy, x + 7 * dx, y + 3.5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 3.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 4 * dy, x + 5.5 * dx, y + 4 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5.5 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 3.5 * dy, x + 5 * dx, y + 0.5 * dy }));
        cs.Add(f);

        return cs;
    }
    /// <summary>
    /// Returns three separate chains with half-unit arc extents: two one-unit strips, x..x + dx and
    /// x + 2dx..x + 3dx, from y + 2dy to y + 7dy, and a rounded rectangle x + 4dx..x + 7dx by y +
    /// 0.5dy..y + 4.5dy.
    /// </summary>
    internal static List<GlyphOutline> BuildDot(double x, double y, double width, double height)
    {
        double dy = 0.013;
        double dx = 0.013;

        // Width 0.21 and height 0.27 give dx = dy = 0.03, so the strips sit at x..x + 0.03 and x +
        // 0.06..x + 0.09.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // As with the strip in BuildColon, each strip is bounded by a code-11 arc at its start and
        // a code-10 arc at its far end.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.0*dx, y + 2 * dy, 0.5 * dx, 0.5 * dy, (short)11 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1 * dx, y + 2 * dy, x + 1 * dx, y + 7 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1 * dx, y + 7 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.0 * dx, y + 7 * dy, x + 0.0 * dx, y + 2 * dy}));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 2 * dy, 0.5 * dx, 0.5 * dy, (short)11 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 2 * dy, x + 3 * dx, y + 7 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 7 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 7 * dy, x + 2 * dx, y + 2 * dy }));
        cs.Add(d);

        GlyphOutline f = new GlyphOutline();
        // The third chain's top edge runs at y + 0.5dy, half a unit past y, and its right edge
        // runs at x + 7dx from y + dy to y + 4dy.
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 1 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 0.5 * dy, x + 6.5 * dx, y + 0.5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + dy, x + 7 * dx, y + 4 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 4 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 4.5 * dy, x + 4.5 * dx, y + 4.5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 4.5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 4 * dy, x + 4 * dx, y + 1 * dy }));
        cs.Add(f);

        return cs;
    }
    /// <summary>
    /// Returns three separate chains with half-unit arc extents: x..x + 2dx by y + 1.5dy..y +
    /// 7.5dy, then two rounded rectangles x + 4dx..x + 7dx, one by y..y + 3dy and one by y + 6dy..y
    /// + 9dy.
    /// </summary>
    internal static List<GlyphOutline> BuildUnderscore(double x, double y, double width, double height)
    {
        double dx = 0.013;
        double dy = 0.013;

        // Any positive size pair other than 0.091 by 0.117 is divided. A zero or negative height
        // keeps 0.013 for both units.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        // The first chain's edges run at y + 1.5dy and y + 7.5dy, so it ends 1.5 units short of
        // the grid's bottom at y + 9dy.
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x, y + 2 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.5 * dx, y + 1.5 * dy, x + 1.5 * dx, y + 1.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 1.5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2.0 * dx, y + 2 * dy, x + 2 * dx, y + 7 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 7 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y + 7.5 * dy, x + 0.5 * dx, y + 7.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.5 * dx, y + 7.5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.0 * dx, y + 7 * dy, x + 0.0 * dx, y + 2 * dy }));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        // The second and third chains share x + 4dx..x + 7dx and differ only by 6dy in y: their
        // edges are at y and y + 3dy here, and at y + 6dy and y + 9dy below.
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 0.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 0 * dy, x + 6.5 * dx, y + 0 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 0 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 0.5 * dy, x + 7 * dx, y + 2.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 2.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 3 * dy, x + 4.5 * dx, y + 3 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 3 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 2.5 * dy, x + 4 * dx, y + 0.5 * dy }));
        cs.Add(d);

        GlyphOutline f = new GlyphOutline();
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4 * dx, y + 6.5 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 6 * dy, x + 6.5 * dx, y + 6 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6.5 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 6.5 * dy, x + 7 * dx, y + 8.5 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 8.5 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6.5 * dx, y + 9 * dy, x + 4.5 * dx, y + 9 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 9 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4 * dx, y + 8.5 * dy, x + 4 * dx, y + 6.5 * dy }));
        cs.Add(f);

        return cs;
    }
    /// <summary>
    /// Returns three separate chains with half-unit arc extents: rounded rectangles x..x + 2dx and
    /// x + 3dx..x + 5dx, both by y + 2.5dy..y + 6.5dy, and a one-unit strip x + 6dx..x + 7dx from y
    /// + 3dy to y + 6dy.
    /// </summary>
    internal static List<GlyphOutline> BuildDash(double x, double y, double width, double height)
    {
        double dy = 0.013;
        double dx = 0.013;

        // Width 0.07 and height 0.09 give dx = dy = 0.01, which places the strip at x + 0.06..x +
        // 0.07.
        if (width > 0 && height > 0 && (width != 0.091 || height != 0.117))
        {
            dx = width / 7.0;
            dy = height / 9.0;
        }

        var cs = new List<GlyphOutline>();

        GlyphOutline c = new GlyphOutline();
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.0 * dx, y + 3 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.5 * dx, y + 2.5 * dy, x + 1.5 * dx, y + 2.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 1.5 * dx, y + 2.5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 2 * dx, y + 3 * dy, x + 2 * dx, y + 6 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 2 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 1.5 * dx, y + 6.5 * dy, x + 0.5 * dx, y + 6.5 * dy }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 0.5 * dx, y + 6.5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        c.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 0.0 * dx, y + 6 * dy, x + 0.0 * dx, y + 3 * dy }));
        cs.Add(c);

        GlyphOutline d = new GlyphOutline();
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3 * dx, y + 3 * dy, 0.5 * dx, 0.5 * dy, (short)0 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3.5 * dx, y + 2.5 * dy, x + 4.5 * dx, y + 2.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 4.5 * dx, y + 2.5 * dy, 0.5 * dx, 0.5 * dy, (short)1 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 5 * dx, y + 3 * dy, x + 5 * dx, y + 6 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 5 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)2 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 4.5 * dx, y + 6.5 * dy, x + 3.5 * dx, y + 6.5 * dy }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 3.5 * dx, y + 6.5 * dy, 0.5 * dx, 0.5 * dy, (short)3 }));
        d.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 3 * dx, y + 6 * dy, x + 3 * dx, y + 3 * dy }));
        cs.Add(d);

        GlyphOutline f = new GlyphOutline();
        // The strip is bounded like those in BuildColon and BuildDot: a code-11 arc followed by a
        // line one unit larger in x, then a code-10 arc followed by one unit smaller.
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 6 * dx, y + 3 * dy, 0.5 * dx, 0.5 * dy, (short)11 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 7 * dx, y + 3 * dy, x + 7 * dx, y + 6 * dy }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Arc, new object[] { x + 7 * dx, y + 6 * dy, 0.5 * dx, 0.5 * dy, (short)10 }));
        f.GetElements().Add(new ArgumentPack(ArgumentPack.ArgumentInfo.Line, new object[] { x + 6 * dx, y + 6 * dy, x + 6 * dx, y + 3 * dy }));
        cs.Add(f);

        return cs;
    }
}
