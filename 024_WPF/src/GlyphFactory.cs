/*
 * Builds glyph outlines on a grid seven units wide and nine units high, returning each glyph as a
 * new list of closed contours. Every method takes an origin and a target size and derives a
 * horizontal unit (width / 7) and a vertical unit (height / 9). It keeps a fixed 1.248 for both
 * units when the size is non-positive or exactly matches that method's preset pair. It then
 * appends Arc and Line CommandInvocation entries to one SymbolList per contour, in drawing order,
 * and adds each finished SymbolList to the result. The methods share no state, so each call is
 * independent and the caller owns the returned list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Builds the outline paths of glyphs from line and arc drawing commands
/// </summary>
internal sealed class GlyphFactory
{
    /// <summary>
    /// Returns two contours. The first is a loop whose straight edges lie on x = 0, x = 7u, y = 0
    /// and y = 9u, joined by corner arcs of radius 2u. The second is the same loop inset by one
    /// unit on every straight edge, with corner arcs of radius u. Here u stands for the horizontal
    /// or the vertical unit, as each coordinate requires.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath01(double startX, double startY, double width, double height)
    {
        // A fresh list is built on every call, so callers may keep or modify the result without
        // affecting later calls.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit, and every x below is startX plus a multiple of it.
        // Seven of these units give 7 × 1.248 = 8.736, the preset width tested below.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, and every y below is startY plus a multiple of it.
        // Nine of these units give 9 × 1.248 = 11.232, the preset height tested below.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // A zero, negative or NaN width or height fails this test, because NaN compares false. The
        // defaults then stay in force and the code never divides into a zero or negative unit.
        if (width > 0 && height > 0)
        {
            // Rescaling is skipped only when both doubles match the literals exactly. If either
            // one differs, both units are recomputed. For example, width 8.736 with height 12
            // gives a horizontal unit of 1.248 and a vertical unit of about 1.333.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // Seven horizontal units span the grid. A width of 14 gives a unit of 2, so the x
                // = 7u edge lands at startX + 14.
                innerWidthMask = width / 7.0;
                // Nine vertical units span the grid, and this unit is independent of the
                // horizontal one, so the glyph stretches when the aspect ratio changes. A height
                // of 18 gives a unit of 2 and places the y = 9u edge at startY + 18.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the outer contour. Each Arc holds a point, a horizontal radius, a vertical
        // radius and a boxed short. Each Line holds its start and end points. In this contour,
        // every line starts one arc radius past the preceding arc's point in both axes, so the
        // entries must stay in this order.
        SymbolList p1 = new SymbolList();
        // The first arc's point (startX, startY + 2u) is where the final line of this contour
        // ends, which closes the loop. The explicit (short) cast boxes an Int16. An unadorned
        // literal would box an Int32, and unboxing that as short fails.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 2 * innerHeightMask, 2 * innerWidthMask, 2 * innerHeightMask, (short)0 }));
        // This edge runs along y = startY from 2u to 5u. At the default unit that is from startX +
        // 2.496 to startX + 6.24.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY, startX + 5 * innerWidthMask, startY }));
        // This arc sits at the end of the previous edge. The next edge begins at (7u, 2u), one 2u
        // radius further along both x and y.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY, 2 * innerWidthMask, 2 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and runs from 2u to 7u in y. At the default unit it lies at x =
        // startX + 8.736.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 2 * innerHeightMask, startX + 7 * innerWidthMask, startY + 7 * innerHeightMask }));
        // This corner arc sits at (7u, 7u), and the following edge starts at (5u, 9u), offset by
        // −2u in x and +2u in y.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 7 * innerHeightMask, 2 * innerWidthMask, 2 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 5u to 2u. That is the reverse of the y = 0
        // edge, so the outline is walked continuously around the loop.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 2 * innerWidthMask, startY + 9 * innerHeightMask }));
        // This is the last corner arc. The closing edge begins at (0, 7u), offset by −2u in both
        // axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 9 * innerHeightMask, 2 * innerWidthMask, 2 * innerHeightMask, (short)3 }));
        // This edge returns along x = 0 to (startX, startY + 2u), the first arc's point, which
        // closes the outer loop.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 7 * innerHeightMask, startX, startY + 2 * innerHeightMask }));
        // The outer loop is added first, so it is element 0 of the result.
        list.Add(p1);

        // This is the inner loop. Its straight edges sit on x = u, x = 6u, y = u and y = 8u, each
        // one unit inside the matching outer edge, so the band between the two loops is one unit
        // wide along every straight run.
        SymbolList p2 = new SymbolList();
        // This arc uses radius u rather than 2u. The next edge starts at (2u, u), one radius
        // further in both axes, just as in the outer loop.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 2 * innerHeightMask, innerWidthMask, innerHeightMask, (short)0 }));
        // This edge has the same x extent, 2u to 5u, as the outer y = 0 edge, but sits one unit
        // further in y.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + innerHeightMask, startX + 5 * innerWidthMask, startY + innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + innerHeightMask, innerWidthMask, innerHeightMask, (short)1 }));
        // This edge lies on x = 6u and covers y from 2u to 7u, the same range as the outer x = 7u
        // edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 2 * innerHeightMask, startX + 6 * innerWidthMask, startY + 7 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 7 * innerHeightMask, innerWidthMask, innerHeightMask, (short)2 }));
        // This edge lies on y = 8u and runs back from 5u to 2u, parallel to the outer y = 9u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 2 * innerWidthMask, startY + 8 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 8 * innerHeightMask, innerWidthMask, innerHeightMask, (short)3 }));
        // This edge lies on x = u and returns to (u, 2u), the inner loop's first arc point, which
        // closes the contour.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 7 * innerHeightMask, startX + innerWidthMask, startY + 2 * innerHeightMask }));
        list.Add(p2);

        // The result always has two elements, outer then inner. startX and startY are not checked,
        // so a NaN origin yields NaN coordinates throughout.
        return list;
    }

    /// <summary>
    /// Returns one contour whose straight runs lie between x = 3u and x = 7u and between y = 0 and
    /// y = 9u, with every arc using radius 0.5u. Because the preset width is smaller, the default
    /// and rescaled geometry differ sharply. At width 4.992 the unit stays 1.248, so the runs span
    /// startX + 3.744 to startX + 8.736. At width 7 the unit becomes 1, so they span startX + 3 to
    /// startX + 7.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath02(double startX, double startY, double width, double height)
    {
        // A new list is created per call, so results from different calls never share a list.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit for this method. It is kept only in the non-positive
        // or exact-preset cases tested below.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. The preset height 11.232 is nine of these units.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes skip rescaling and keep both units at 1.248.
        if (width > 0 && height > 0)
        {
            // This preset width is 4.992 = 4 × 1.248, not seven units, so the two branches can
            // produce very different units. Width 4.992 keeps 1.248, while width 5 gives 5 / 7 ≈
            // 0.714.
            if (width != 4.992 || height != 11.232000000000001)
            {
                // Outside the preset, x still divides the width into seven units, even though this
                // glyph's straight runs only cover x from 3u to 7u.
                innerWidthMask = width / 7.0;
                // The height divides into nine units, matching the y = 0 to y = 9u extent of the
                // runs.
                innerHeightMask = height / 9.0;
            }
        }

        // The contour alternates arcs and lines, except for two places where two arcs follow each
        // other directly.
        SymbolList p = new SymbolList();
        // The contour starts at (3u, 0.5u). The next line begins at (3.5u, 0), one 0.5u radius
        // further in x and 0.5u less in y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and covers only one unit, from 3.5u to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY, startX + 4.5 * innerWidthMask, startY }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 5u and runs from 0.5u to 4.5u. It and the x = 4u edge further on
        // bound a band one unit wide.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        // This arc sits at (5u, 4.5u) with the short 7. The next line starts at (5.5u, 5u), +0.5u
        // in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // This edge lies on y = 5u and steps outward from 5.5u to 6.5u, joining the band to the
        // wider part that reaches x = 7u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 5.5u to 8.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 6.5u to 3.5u, across the wider part.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 3.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 3u and runs from 8.5u back to 5.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 3 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        // Two arcs follow each other here. The second one's point (3.5u, 5u) is exactly one radius
        // away from this one, at +0.5u in x and −0.5u in y, so they join without a line.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = 4u and runs from 4.5u back to 2u, which is the edge facing x = 5u
        // across the one-unit band.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 4.5 * innerHeightMask, startX + 4 * innerWidthMask, startY + 2 * innerHeightMask }));
        // A second back-to-back pair follows. It goes from (4u, 2u) to (3.5u, 1.5u), −0.5u in both
        // axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 2 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 3u and ends at (3u, 0.5u), the first arc's point, which closes the
        // contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + innerHeightMask, startX + 3 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p);

        // The result always has a single element.
        return list;
    }

    /// <summary>
    /// Returns one contour between x = 3u and x = 7u and between y = 0 and y = 9u. Its horizontal
    /// runs come in pairs one unit apart, at y = 0 and u, y = 4u and 5u, and y = 8u and 9u. All
    /// arcs have radius 0.5u, and the preset width is the same 4.992 used by CreateGlyphPath02.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath03(double startX, double startY, double width, double height)
    {
        // A new list is created on each call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. Four of these units make up the preset width.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. Nine of these units make up the preset height.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Any non-positive or NaN dimension keeps the defaults.
        if (width > 0 && height > 0)
        {
            // An exact match of both values keeps the defaults. A width of 4.993 instead rescales
            // to about 0.713 per unit.
            if (width != 4.992 || height != 11.232000000000001)
            {
                // Beyond the preset, the seven-unit division places the x = 7u edge exactly at
                // startX + width.
                innerWidthMask = width / 7.0;
                // Likewise, the y = 9u edge lands at startY + height.
                innerHeightMask = height / 9.0;
            }
        }

        // The contour uses the arc shorts 8, 9 and 4 to 7, as well as 0 to 3.
        SymbolList p = new SymbolList();
        // This arc sits at (3.5u, u) with the short 8. The next line starts at (3.5u, 0): the same
        // x, one unit (two radii) less in y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)8 }));
        // This edge lies on y = 0 and runs from 3.5u to 6.5u, a three-unit span.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 0.5u to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 5u and runs back from 6.5u to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        // This arc at (4.5u, 5u) uses the short 4. The next line starts at (4u, 5.5u), −0.5u in x
        // and +0.5u in y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)4 }));
        // This edge lies on x = 4u and covers y from 5.5u to 7.5u. It is one unit inside the x =
        // 3u edge traced later.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 4 * innerWidthMask, startY + 7.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 7.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // This edge lies on y = 8u and runs from 4.5u to 6.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 8 * innerHeightMask }));
        // This arc at (6.5u, 8u) uses the short 9. The next line starts at (6.5u, 9u), the same x
        // and one unit further in y, which turns the outline back along y = 9u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 8 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)9 }));
        // This edge lies on y = 9u and runs from 6.5u back to 3.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 3.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 3u and runs from 8.5u back up to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 3 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 4u and runs from 3.5u to 5.5u. It parallels the y = 5u edge one
        // unit away.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = 6u and runs from 3.5u back to 1.5u. It is one unit inside the x =
        // 7u edge.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 3.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = u and runs from 5.5u back to 3.5u, ending at the first arc's point
        // (3.5u, u), which closes the loop.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + innerHeightMask, startX + 3.5 * innerWidthMask, startY + innerHeightMask }));
        list.Add(p);

        // The result always has one contour.
        return list;
    }

    /// <summary>
    /// Returns one contour whose straight runs lie between x = 2.5u and x = 7u and between y = 0
    /// and y = 9u. Its horizontal runs are paired at y = 0 and u, y = 4u and 5u, and y = 8u and 9u.
    /// The upper vertical edge is at x = 6u and the lower one at x = 7u. The preset width 6.24 = 5
    /// × 1.248 is shared with CreateGlyphPath06 and CreateGlyphPath08.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath04(double startX, double startY, double width, double height)
    {
        // Each call returns its own new list.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It is used as is at the preset width, rather than
        // 6.24 / 7 ≈ 0.891.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. At the preset height it equals 11.232 / 9.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes fall through to the defaults.
        if (width > 0 && height > 0)
        {
            // Only the exact pair (6.24, 11.232000000000001) keeps 1.248. Any other positive pair
            // divides by seven and nine.
            if (width != 6.24 || height != 11.232000000000001)
            {
                // The horizontal unit is width / 7. For example, width 7 gives 1.
                innerWidthMask = width / 7.0;
                // The vertical unit is height / 9. For example, height 9 gives 1.
                innerHeightMask = height / 9.0;
            }
        }

        // The arc with the short 8 appears three times in this contour, at y = u, y = 9u and y =
        // 5u.
        SymbolList p = new SymbolList();
        // The contour starts at (2.5u, u). The next line begins at (2.5u, 0), one unit less in y
        // at the same x.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)8 }));
        // This edge lies on y = 0 and covers 2.5u to 5.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY, startX + 5.5 * innerWidthMask, startY }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 6u and covers y from 0.5u to 4u. It is one unit short of the x =
        // 7u edge that follows lower down.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 4 * innerHeightMask }));
        // This arc and the next one run back to back: (6u, 4u) to (6.5u, 4.5u), each step 0.5u in
        // both axes. Together they move the edge from x = 6u out to x = 7u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // After this arc, the line starts at (7u, 5u), again 0.5u further in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 5u to 8.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 6.5u to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        // The short 8 again: from (2.5u, 9u) the next line starts at (2.5u, 8u), one unit less in
        // y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)8 }));
        // This edge lies on y = 8u and runs from 2.5u to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 8 * innerHeightMask }));
        // This arc uses the short 6. The next line starts at (5u, 7.5u), +0.5u in x and −0.5u in
        // y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 8 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = 5u and runs from 7.5u back to 5.5u. Its distance from x = 7u is
        // two units.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 7.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (4.5u, 5u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = 5u and runs from 4.5u back to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        // The third use of the short 8: from (2.5u, 5u) the outline turns to (2.5u, 4u).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)8 }));
        // This edge lies on y = 4u and runs from 2.5u to 4.5u, one unit from the y = 5u edge.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = 5u and runs from 3.5u back to 1.5u, one unit inside x = 6u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 3.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = u and ends at (2.5u, u), the first arc's point, which closes the
        // contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + innerHeightMask, startX + 2.5 * innerWidthMask, startY + innerHeightMask }));
        list.Add(p);

        // The result always has one contour.
        return list;
    }

    /// <summary>
    /// Returns one contour whose straight runs lie between x = u and x = 7u and between y = 0 and y
    /// = 9u. It has a two-unit-wide band from x = u to 3u that joins, at y = 5u to 7u, a part
    /// reaching x = 7u. The preset width is 7.4879999999999995, about 6 × 1.248.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath05(double startX, double startY, double width, double height)
    {
        // A fresh result list is made for every call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It spans six of the seven grid columns at the
        // preset width.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, applied at the preset height.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // NaN, zero or negative sizes leave the defaults in place.
        if (width > 0 && height > 0)
        {
            // The equality is exact on doubles. A width that merely prints as about 7.488 may
            // still differ in its last bits and take the rescaling branch, where it gives about
            // 1.07 per unit.
            if (width != 7.4879999999999995 || height != 11.232000000000001)
            {
                // With rescaling, x = 7u falls exactly at startX + width.
                innerWidthMask = width / 7.0;
                // With rescaling, y = 9u falls exactly at startY + height.
                innerHeightMask = height / 9.0;
            }
        }

        // This single contour includes one back-to-back arc pair, at (4.5u, 6u) and (5u, 5.5u).
        SymbolList p = new SymbolList();
        // The contour begins at (u, 0.5u), and the next line begins one 0.5u radius away at (1.5u,
        // 0).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and spans one unit, from 1.5u to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY, startX + 2.5 * innerWidthMask, startY }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 3u and covers y from 0.5u to 5.5u. It is two units from the x = u
        // edge that closes the contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 3 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        // This arc uses the short 7. The next line starts at (3.5u, 6u), +0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // This edge lies on y = 6u and runs from 3.5u to 4.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY + 6 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 6 * innerHeightMask }));
        // Back-to-back arcs: (4.5u, 6u) with the short 6, then (5u, 5.5u) with the short 0, each
        // step +0.5u in x and −0.5u in y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // After this arc, the line starts at (5.5u, 5u), another +0.5u, −0.5u step.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 5u and runs from 5.5u to 6.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 5.5u to 8.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back one unit, from 6.5u to 5.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 5u and runs from 8.5u back to 7.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 7.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (4.5u, 7u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 7.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = 7u and runs back from 4.5u to 1.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 7 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 7 * innerHeightMask }));
        // The arc at (1.5u, 7u) leads to (u, 6.5u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 7 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = u and returns to (u, 0.5u), the start point, which closes the
        // contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 6.5 * innerHeightMask, startX + innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p);

        // The result always has one contour.
        return list;
    }

    /// <summary>
    /// Returns one contour whose straight runs lie between x = 2u and x = 7u and between y = 0 and
    /// y = 9u. Its horizontal runs are paired at y = 0 and u, y = 4u and 5u, and y = 8u and 9u. The
    /// vertical runs are at x = 2u, 3u, 6u and 7u. Its preset width is 6.24, five default units.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath06(double startX, double startY, double width, double height)
    {
        // Each call allocates its own list.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit, used at the preset width 6.24 instead of 6.24 / 7 ≈
        // 0.891.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, used at the preset height 11.232000000000001.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes keep the defaults.
        if (width > 0 && height > 0)
        {
            // Both values must match exactly for the defaults to stay. Any other positive pair is
            // rescaled.
            if (width != 6.24 || height != 11.232000000000001)
            {
                // Rescaling spreads the width over seven units.
                innerWidthMask = width / 7.0;
                // Rescaling spreads the height over nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // The contour runs through the arc shorts 0, 9, 4, 7, 1, 2, 8, 6, 5 and 3, in that order.
        SymbolList p = new SymbolList();
        // The contour starts at (2u, 0.5u). The next line starts at (2.5u, 0), one radius away in
        // both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and runs from 2.5u to 6.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        // This arc uses the short 9. The next line starts at (6.5u, u), the same x and one unit
        // further in y, so the outline doubles back along y = u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)9 }));
        // This edge lies on y = u and runs back from 6.5u to 3.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + innerHeightMask, startX + 3.5 * innerWidthMask, startY + innerHeightMask }));
        // This arc uses the short 4. The next line starts at (3u, 1.5u), −0.5u in x and +0.5u in
        // y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)4 }));
        // This edge lies on x = 3u and covers y from 1.5u to 3.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 3 * innerWidthMask, startY + 3.5 * innerHeightMask }));
        // This arc uses the short 7. The next line starts at (3.5u, 4u), +0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 3.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // This edge lies on y = 4u and runs from 3.5u to 6.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 4.5u to 8.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 4.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 6.5u to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        // This arc uses the short 8. The next line starts at (2.5u, 8u), one unit less in y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)8 }));
        // This edge lies on y = 8u and runs from 2.5u to 5.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 8 * innerHeightMask }));
        // This arc uses the short 6. The next line starts at (6u, 7.5u), +0.5u in x and −0.5u in
        // y.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 8 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = 6u and runs from 7.5u back to 5.5u, one unit inside x = 7u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 7.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (5.5u, 5u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = 5u and runs back from 5.5u to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        // This arc uses the short 3. The next line starts at (2u, 4.5u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 2u and runs up to (2u, 0.5u), the first arc's point, which closes
        // the contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 4.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p);

        // The result always has one contour.
        return list;
    }

    /// <summary>
    /// Returns two contours. The first has straight runs between x = u and x = 7u and between y = 0
    /// and y = 9u. The second is a smaller loop with edges at x = 2u and 6u and at y = 6u and 8u,
    /// which lies between that first contour's y = 5u and y = 9u edges. The preset width is about 6
    /// × 1.248.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath07(double startX, double startY, double width, double height)
    {
        // A new list is created per call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It applies at the exact preset width.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. It applies at the exact preset height.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // A NaN, zero or negative dimension keeps both defaults.
        if (width > 0 && height > 0)
        {
            // Only the exact pair skips rescaling. Any deviation in either value changes both
            // units.
            if (width != 7.4879999999999995 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the first contour, which becomes element 0 of the result.
        SymbolList p1 = new SymbolList();
        // It starts at (u, 0.5u). The next line starts at (1.5u, 0), one radius away in both axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and runs from 1.5u to 4.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY, startX + 4.5 * innerWidthMask, startY }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 5u and covers y from 0.5u to 2u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 2 * innerHeightMask }));
        // This arc at (5u, 2u) uses the short 10. The next line starts at (4u, 2u): the same y,
        // one unit (two radii) less in x.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 2 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 4u and runs back from 2u to 1.5u, only half a unit long.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 2 * innerHeightMask, startX + 4 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (3.5u, u), −0.5u in both axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = u and runs back from 3.5u to 2.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY + innerHeightMask, startX + 2.5 * innerWidthMask, startY + innerHeightMask }));
        // This arc uses the short 4. The next line starts at (2u, 1.5u).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)4 }));
        // This edge lies on x = 2u and covers y from 1.5u to 4.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        // This arc uses the short 7. The next line starts at (2.5u, 5u), +0.5u in both axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // This edge lies on y = 5u and runs from 2.5u to 6.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 5.5u to 8.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 6.5u to 1.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = u and returns to (u, 0.5u), which closes the first contour.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 8.5 * innerHeightMask, startX + innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p1);

        // This is the second contour, a loop with 0.5u corner arcs. It sits inside the part of the
        // first contour where that contour spans x = u to 7u.
        SymbolList p2 = new SymbolList();
        // The loop starts at (2u, 6.5u). The next line begins one radius away at (2.5u, 6u).
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 6.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 6u, one unit past the first contour's y = 5u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 6 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 6 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 6u, one unit inside the first contour's x = 7u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 6.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 7.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 7.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 8u, one unit short of the first contour's y = 9u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 2u and returns to (2u, 6.5u), which closes the loop.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 7.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 6.5 * innerHeightMask }));
        // The loop becomes element 1 of the result.
        list.Add(p2);

        // The result always has two contours, the enclosing one first.
        return list;
    }

    /// <summary>
    /// Returns one contour whose straight runs lie between x = 2u and x = 7u and between y = 0 and
    /// y = 9u. It includes two slanted lines whose ends are offset by a 45-degree projection of a
    /// half unit. The arc shorts 12 to 15 appear only here. The preset width is 6.24.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath08(double startX, double startY, double width, double height)
    {
        // A new list is made for each call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It also feeds offsetX below.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. It also feeds offsetY below.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes leave the defaults.
        if (width > 0 && height > 0)
        {
            // An exact match with both presets keeps 1.248. Anything else rescales.
            if (width != 6.24 || height != 11.232000000000001)
            {
                // The horizontal unit is width / 7.
                innerWidthMask = width / 7.0;
                // The vertical unit is height / 9.
                innerHeightMask = height / 9.0;
            }
        }

        // Not every arc in this contour begins where the previous line ends, so the exact
        // coordinates must be kept as they are when editing.
        SymbolList p = new SymbolList();
        // The contour starts at (2u, 0.5u). The next line starts one radius away at (2.5u, 0).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and runs from 2.5u to 6.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and runs from 0.5u to 3.65u. That value is not a multiple of
        // 0.5, so its end at the default unit is startY + 4.5552.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 3.65 * innerHeightMask }));
        // π / 4 radians is 45 degrees, so the sine and cosine below are both about 0.7071.
        double angle = Math.PI / 4;
        // offsetY ≈ 0.7071 × 0.624 ≈ 0.441 at the default unit. The float cast rounds it to single
        // precision before it is added back into double coordinates.
        float offsetY = (float)(Math.Sin(angle) * (innerHeightMask / 2));
        // offsetX is computed from the horizontal unit. It equals offsetY only when the two units
        // are equal, for example at the defaults.
        float offsetX = (float)(Math.Cos(angle) * (innerWidthMask / 2));
        // This arc uses the short 12. The next line starts at (6.5u + offsetX, 3.65u + offsetY),
        // which at the default unit is offset from this arc's point by about (−0.183, +0.441)
        // rather than one radius in each axis.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 3.65 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)12 }));
        // This slanted line ends at (5.5u, 5u − offsetY). At the default unit it runs from about
        // (startX + 8.553, startY + 4.996) to (startX + 6.864, startY + 5.799).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask + offsetX, startY + 3.65 * innerHeightMask + offsetY, startX + 5.5 * innerWidthMask, startY + 4.5 * innerHeightMask + (0.5 * innerHeightMask - offsetY) }));
        // This arc uses the short 13 and sits exactly at the slanted line's end. The next line
        // starts at (5u, 5.15u).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 4.5 * innerHeightMask + (0.5 * innerHeightMask - offsetY), 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)13 }));
        // This edge lies on x = 5u and runs from 5.15u to 8.5u. 5.15u is 1.5u more than the 3.65u
        // used above.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 5.15 * innerHeightMask, startX + 5 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        // This arc uses the short 10. The next line starts at (4u, 8.5u): the same y, one unit
        // less in x.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 4u and runs from 8.5u back to 4.5u. It is one unit from the x = 5u
        // edge.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 4 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        // This arc uses the short 14. The next line starts at (4.5u − offsetX, 4.5u − offsetY),
        // about 0.183 right of and 0.441 before this arc's point at the default unit.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)14 }));
        // This second slanted line ends at (5.5u + offsetX, 3u + offsetY). At the default unit it
        // runs from about (startX + 5.175, startY + 5.175) to (startX + 7.305, startY + 4.185).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask + (0.5 * innerWidthMask - offsetX), startY + 4.5 * innerHeightMask - offsetY, startX + 5.5 * innerWidthMask + offsetX, startY + 3 * innerHeightMask + offsetY }));
        // This arc uses the short 15 at (5.5u, 3.5u), which differs from the slanted line's end by
        // (−offsetX, 0.5u − offsetY). At the default unit that is about (−0.441, +0.183).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 3.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)15 }));
        // The start is written as 3u − 0.5u, which is 2.5u. This edge lies on x = 6u and runs from
        // 2.5u to 1.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 3 * innerHeightMask - 0.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (5.5u, u), −0.5u in both axes.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = u and runs back from 5.5u to 3.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + innerHeightMask, startX + 3.5 * innerWidthMask, startY + innerHeightMask }));
        // This arc uses the short 4. The next line starts at (3u, 1.5u).
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)4 }));
        // This edge lies on x = 3u and covers y from 1.5u to 2.5u.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 3 * innerWidthMask, startY + 2.5 * innerHeightMask }));
        // This arc uses the short 10 again. From (3u, 2.5u) the outline turns to (2u, 2.5u), one
        // unit less in x at the same y, just as at the x = 5u edge above.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 2.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 2u and returns to (2u, 0.5u), which closes the contour.
        p.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 2.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p);

        // The result always has one contour.
        return list;
    }

    /// <summary>
    /// Returns three contours. The first has straight runs between x = 0 and x = 7u and between y =
    /// 0 and y = 9u. The second and third are loops with edges at x = 2u and 5u, one at y = u to 4u
    /// and the other at y = 5u to 8u. The preset width 8.736 is 7 × 1.248, so at the preset, width
    /// / 7 and the default agree.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath09(double startX, double startY, double width, double height)
    {
        // Each call allocates a new list.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It matches 8.736 / 7.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. It matches 11.232 / 9.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // NaN, zero or negative sizes keep 1.248.
        if (width > 0 && height > 0)
        {
            // Both values must match exactly to skip rescaling. Otherwise each unit is recomputed.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // The horizontal unit is width / 7. For example, width 14 gives 2.
                innerWidthMask = width / 7.0;
                // The vertical unit is height / 9. For example, height 18 gives 2.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the enclosing contour, which becomes element 0 of the result.
        SymbolList p1 = new SymbolList();
        // It starts at (u, 0.5u), and the first line starts at (1.5u, 0).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and runs from 1.5u to 5.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY, startX + 5.5 * innerWidthMask, startY }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 6u and covers y from 0.5u to 4u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 4 * innerHeightMask }));
        // Back-to-back arcs, (6u, 4u) then (6.5u, 4.5u), each step +0.5u in both axes. Together
        // they move the edge from x = 6u to x = 7u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)7 }));
        // After this arc, the line starts at (7u, 5u).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 5u to 8.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 6.5u to 0.5u, almost the full width.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 0.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 0.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 0 and runs from 8.5u back to 5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 8.5 * innerHeightMask, startX, startY + 5 * innerHeightMask }));
        // Another back-to-back pair, (0, 5u) then (0.5u, 4.5u), each step +0.5u in x and −0.5u in
        // y. It moves the edge from x = 0 to x = u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // After this arc, the line starts at (u, 4u).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 0.5 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)6 }));
        // This edge lies on x = u and returns to (u, 0.5u), which closes the enclosing contour.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 4 * innerHeightMask, startX + innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p1);

        // This loop lies where the enclosing contour spans x = u to 6u. Its edges are one unit
        // inside on each side, at x = 2u and 5u and at y = u and 4u.
        SymbolList p2 = new SymbolList();
        // The loop starts at (2u, 1.5u). The next line starts one radius away at (2.5u, u).
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + innerHeightMask, startX + 4.5 * innerWidthMask, startY + innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 5u, one unit inside the enclosing x = 6u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 3.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 3.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 4u, one unit short of the enclosing contour's step at y = 5u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 2u and returns to (2u, 1.5u), which closes the loop.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 3.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        list.Add(p2);

        // This loop has the same shape with every y increased by 4u. Its edges are at y = 5u and
        // 8u, where the enclosing contour spans x = 0 to 7u.
        SymbolList p3 = new SymbolList();
        // Its first arc is at (2u, 5.5u), 4u beyond the first arc of the loop above.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 5u and covers y from 5.5u to 7.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 7.5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 7.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 8u, one unit short of the enclosing y = 9u edge.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 8 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 8 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 2u and returns to (2u, 5.5u), which closes the loop.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 7.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        list.Add(p3);

        // The result always has three elements: the enclosing contour, then the loop at y = u to
        // 4u, then the loop at y = 5u to 8u.
        return list;
    }

    /// <summary>
    /// Returns two contours. The first has straight runs between x = u and x = 7u and between y = 0
    /// and y = 9u, with a two-unit-wide part from x = 5u to 7u reaching y = 9u. The second is a
    /// loop with edges at x = 2u and 6u and at y = u and 4u. The preset width is about 6 × 1.248.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath10(double startX, double startY, double width, double height)
    {
        // A fresh list is returned on every call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit, used at the exact preset width.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, used at the exact preset height.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // A non-positive or NaN dimension keeps the defaults.
        if (width > 0 && height > 0)
        {
            // Exact equality on both values is required to keep 1.248. A near miss rescales.
            if (width != 7.4879999999999995 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the enclosing contour, which becomes element 0 of the result.
        SymbolList p1 = new SymbolList();
        // It starts at (u, 0.5u). The next line starts at (1.5u, 0).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        // This edge lies on y = 0 and runs from 1.5u to 6.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers the whole height, from 0.5u to 8.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back one unit, from 6.5u to 5.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 5u and runs from 8.5u back to 5.5u, two units from x = 7u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask }));
        // This arc uses the short 5. The next line starts at (4.5u, 5u), −0.5u in both axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)5 }));
        // This edge lies on y = 5u and runs back from 4.5u to 1.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        // This arc uses the short 3. The next line starts at (u, 4.5u), −0.5u in both axes.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = u and returns to (u, 0.5u), which closes the enclosing contour.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 4.5 * innerHeightMask, startX + innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p1);

        // This loop sits inside the region where the enclosing contour spans x = u to 7u and y = 0
        // to 5u. Each of its edges is one unit in from that region's sides.
        SymbolList p2 = new SymbolList();
        // The loop starts at (2u, 1.5u). The next line starts one radius away at (2.5u, u).
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2.5 * innerWidthMask, startY + innerHeightMask, startX + 5.5 * innerWidthMask, startY + innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 6u, one unit inside x = 7u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 6 * innerWidthMask, startY + 3.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 3.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 4u, one unit short of the enclosing y = 5u edge.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 2.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 2u and returns to (2u, 1.5u), which closes the loop.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 3.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        list.Add(p2);

        // The result always has two elements, the enclosing contour first.
        return list;
    }

    /// <summary>
    /// Returns three contours whose bounding ranges do not overlap. The first spans x = 0 to 2u and
    /// y = 5u to 9u. The second spans x = 3u to 4u and y = 2.75u to 6.25u. The third spans x = 5u
    /// to 7u and y = 0 to 4u. The preset width 8.736 is 7 × 1.248.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath11(double startX, double startY, double width, double height)
    {
        // A new list is created per call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. It equals the preset width divided by seven.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. It equals the preset height divided by nine.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes keep the defaults.
        if (width > 0 && height > 0)
        {
            // Only the exact preset pair keeps 1.248. Any other positive pair rescales both units.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the first contour, a rounded rectangle with 0.5u corner arcs.
        SymbolList p1 = new SymbolList();
        // It starts at (0, 5.5u). The next line starts at (0.5u, 5u), one radius away.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 5.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 0.5 * innerWidthMask, startY + 5 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 2u and covers y from 5.5u to 8.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 5.5 * innerHeightMask, startX + 2 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u and runs back from 1.5u to 0.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 0.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 0.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 0 and returns to (0, 5.5u), which closes the contour.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 8.5 * innerHeightMask, startX, startY + 5.5 * innerHeightMask }));
        list.Add(p1);

        // The second contour has no horizontal lines. Two arcs, with the shorts 11 and 10, connect
        // its two vertical edges.
        SymbolList p2 = new SymbolList();
        // This arc at (3u, 2.75u) uses the short 11. The next line starts at (4u, 2.75u), the same
        // y and one unit (two radii) further in x.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 2.75 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)11 }));
        // This edge lies on x = 4u and covers y from 2.75u to 6.25u. These quarter-unit values
        // appear only in this contour.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 2.75 * innerHeightMask, startX + 4 * innerWidthMask, startY + 6.25 * innerHeightMask }));
        // This arc uses the short 10. From (4u, 6.25u) the next line starts at (3u, 6.25u), one
        // unit less in x.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 6.25 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 3u and returns to (3u, 2.75u), which closes the contour.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 6.25 * innerHeightMask, startX + 3 * innerWidthMask, startY + 2.75 * innerHeightMask }));
        list.Add(p2);

        // The third contour has the same 0.5u-radius shape as the first but spans x = 5u to 7u and
        // y = 0 to 4u.
        SymbolList p3 = new SymbolList();
        // It starts at (5u, 0.5u). The next line starts at (5.5u, 0).
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 0.5u to 3.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 3.5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 3.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 4u and runs back from 6.5u to 5.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 4 * innerHeightMask, startX + 5.5 * innerWidthMask, startY + 4 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5.5 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 5u and returns to (5u, 0.5u), which closes the contour.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 3.5 * innerHeightMask, startX + 5 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p3);

        // The result always has three contours, in the order built.
        return list;
    }

    /// <summary>
    /// Returns three contours. Two are bars whose vertical edges lie at x = 0 and u and at x = 2u
    /// and 3u, each from y = 2u to 7u, capped by arcs with the shorts 11 and 10. The third is a
    /// rounded rectangle spanning x = 4u to 7u and y = 0.5u to 4.5u. The preset width is 8.736.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath12(double startX, double startY, double width, double height)
    {
        // A new list is created per call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit, 8.736 / 7.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, 11.232 / 9.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes keep the defaults.
        if (width > 0 && height > 0)
        {
            // The defaults are kept only on an exact match with both presets.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the first bar. It has only two lines, and its two arcs do the turning.
        SymbolList p1 = new SymbolList();
        // This arc at (0, 2u) uses the short 11. The next line starts at (u, 2u), one unit further
        // in x at the same y.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 2 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)11 }));
        // This edge lies on x = u and covers y from 2u to 7u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + innerWidthMask, startY + 2 * innerHeightMask, startX + innerWidthMask, startY + 7 * innerHeightMask }));
        // This arc uses the short 10. From (u, 7u) the next line starts at (0, 7u).
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + innerWidthMask, startY + 7 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 0 and returns to (0, 2u), which closes the bar.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 7 * innerHeightMask, startX, startY + 2 * innerHeightMask }));
        list.Add(p1);

        // This bar is the first one shifted 2u along x. Every x is the first bar's plus 2u, and
        // every y is unchanged.
        SymbolList p2 = new SymbolList();
        // Its first arc is at (2u, 2u), with the same short 11 as the first bar.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 2 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)11 }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 2 * innerHeightMask, startX + 3 * innerWidthMask, startY + 7 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 7 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 2u and returns to (2u, 2u), which closes the second bar.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 7 * innerHeightMask, startX + 2 * innerWidthMask, startY + 2 * innerHeightMask }));
        list.Add(p2);

        // The rounded rectangle's y = 0.5u edge starts half a unit beyond the grid's y = 0 line.
        SymbolList p3 = new SymbolList();
        // It starts at (4u, u). The next line starts at (4.5u, 0.5u), one radius away.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from u to 4u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + innerHeightMask, startX + 7 * innerWidthMask, startY + 4 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 4 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 4.5u and runs back from 6.5u to 4.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 4.5 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 4.5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 4.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 4u and returns to (4u, u), which closes the rectangle.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 4 * innerHeightMask, startX + 4 * innerWidthMask, startY + innerHeightMask }));
        list.Add(p3);

        // The result always has three elements, in the order bar, bar, rectangle.
        return list;
    }

    /// <summary>
    /// Returns three rounded rectangles with 0.5u corner arcs. One spans x = 0 to 2u and y = 1.5u
    /// to 7.5u. The other two span x = 4u to 7u, one at y = 0 to 3u and the other at y = 6u to 9u.
    /// The preset width is 8.736.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath13(double startX, double startY, double width, double height)
    {
        // A fresh list is returned each call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit. At the preset width it equals width / 7.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit. At the preset height it equals height / 9.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // NaN, zero or negative sizes keep the defaults.
        if (width > 0 && height > 0)
        {
            // Rescaling is skipped only on an exact match of both values.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This rectangle spans x = 0 to 2u and y = 1.5u to 7.5u.
        SymbolList p1 = new SymbolList();
        // It starts at (0, 2u). The next line starts at (0.5u, 1.5u), one radius away.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 2 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 0.5 * innerWidthMask, startY + 1.5 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 1.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 1.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 2u and covers y from 2u to 7u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 2 * innerHeightMask, startX + 2 * innerWidthMask, startY + 7 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 7 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 7.5u and runs back from 1.5u to 0.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY + 7.5 * innerHeightMask, startX + 0.5 * innerWidthMask, startY + 7.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 0.5 * innerWidthMask, startY + 7.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 0 and returns to (0, 2u), which closes the rectangle.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 7 * innerHeightMask, startX, startY + 2 * innerHeightMask }));
        list.Add(p1);

        // This rectangle spans x = 4u to 7u and y = 0 to 3u.
        SymbolList p2 = new SymbolList();
        // It starts at (4u, 0.5u). The next line starts at (4.5u, 0).
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 0.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY, startX + 6.5 * innerWidthMask, startY }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 0.5u to 2.5u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 0.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 2.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 2.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 3u and runs back from 6.5u to 4.5u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 3 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 3 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 3 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 4u and returns to (4u, 0.5u), which closes the rectangle.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 2.5 * innerHeightMask, startX + 4 * innerWidthMask, startY + 0.5 * innerHeightMask }));
        list.Add(p2);

        // This rectangle repeats the previous one with every y increased by 6u, so it spans y = 6u
        // to 9u.
        SymbolList p3 = new SymbolList();
        // Its first arc is at (4u, 6.5u), exactly 6u beyond the previous rectangle's first arc.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4 * innerWidthMask, startY + 6.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 6 * innerHeightMask, startX + 6.5 * innerWidthMask, startY + 6 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6.5 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 7u and covers y from 6.5u to 8.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 6.5 * innerHeightMask, startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 8.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 9u, the bottom of the grid, and runs back from 6.5u to 4.5u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6.5 * innerWidthMask, startY + 9 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 9 * innerHeightMask }));
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 9 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 4u and returns to (4u, 6.5u), which closes the rectangle.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4 * innerWidthMask, startY + 8.5 * innerHeightMask, startX + 4 * innerWidthMask, startY + 6.5 * innerHeightMask }));
        list.Add(p3);

        // The result always has three contours.
        return list;
    }

    /// <summary>
    /// Returns three contours. Two are rounded rectangles spanning x = 0 to 2u and x = 3u to 5u,
    /// both from y = 2.5u to 6.5u. The third is a bar with vertical edges at x = 6u and 7u from y =
    /// 3u to 6u, capped by arcs with the shorts 11 and 10, as in CreateGlyphPath12. The preset
    /// width is 8.736.
    /// </summary>
    internal static List<SymbolList> CreateGlyphPath14(double startX, double startY, double width, double height)
    {
        // A new list is created per call.
        List<SymbolList> list = new List<SymbolList>();
        // This is the default horizontal unit, 8.736 / 7.
        double innerWidthMask = 1.248; 			//0.16 * 7.8 
        // This is the default vertical unit, 11.232 / 9.
        double innerHeightMask = 1.248; 			//0.16 * 7.8 
        // Non-positive or NaN sizes keep the defaults.
        if (width > 0 && height > 0)
        {
            // Only an exact match of both values keeps the defaults. Otherwise both units are
            // rescaled.
            if (width != 8.736 || height != 11.232000000000001)
            {
                // The width is divided into seven units.
                innerWidthMask = width / 7.0;
                // The height is divided into nine units.
                innerHeightMask = height / 9.0;
            }
        }

        // This is the first rounded rectangle, spanning x = 0 to 2u.
        SymbolList p1 = new SymbolList();
        // It starts at (0, 3u). The next line starts at (0.5u, 2.5u), one radius away.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX, startY + 3 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 0.5 * innerWidthMask, startY + 2.5 * innerHeightMask, startX + 1.5 * innerWidthMask, startY + 2.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 1.5 * innerWidthMask, startY + 2.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 2u and covers y from 3u to 6u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 2 * innerWidthMask, startY + 3 * innerHeightMask, startX + 2 * innerWidthMask, startY + 6 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 2 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 6.5u and runs back from 1.5u to 0.5u.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 1.5 * innerWidthMask, startY + 6.5 * innerHeightMask, startX + 0.5 * innerWidthMask, startY + 6.5 * innerHeightMask }));
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 0.5 * innerWidthMask, startY + 6.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 0 and returns to (0, 3u), which closes the rectangle.
        p1.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX, startY + 6 * innerHeightMask, startX, startY + 3 * innerHeightMask }));
        list.Add(p1);

        // This rectangle is the first one shifted 3u along x. Every x is the first rectangle's
        // plus 3u, with the same y values.
        SymbolList p2 = new SymbolList();
        // Its first arc is at (3u, 3u).
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3 * innerWidthMask, startY + 3 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)0 }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3.5 * innerWidthMask, startY + 2.5 * innerHeightMask, startX + 4.5 * innerWidthMask, startY + 2.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 4.5 * innerWidthMask, startY + 2.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)1 }));
        // This edge lies on x = 5u and covers y from 3u to 6u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 5 * innerWidthMask, startY + 3 * innerHeightMask, startX + 5 * innerWidthMask, startY + 6 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 5 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)2 }));
        // This edge lies on y = 6.5u and runs back from 4.5u to 3.5u.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 4.5 * innerWidthMask, startY + 6.5 * innerHeightMask, startX + 3.5 * innerWidthMask, startY + 6.5 * innerHeightMask }));
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 3.5 * innerWidthMask, startY + 6.5 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)3 }));
        // This edge lies on x = 3u and returns to (3u, 3u), which closes the rectangle.
        p2.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 3 * innerWidthMask, startY + 6 * innerHeightMask, startX + 3 * innerWidthMask, startY + 3 * innerHeightMask }));
        list.Add(p2);

        // This bar has two vertical lines and two arcs, and no horizontal lines.
        SymbolList p3 = new SymbolList();
        // This arc at (6u, 3u) uses the short 11. The next line starts at (7u, 3u), one unit
        // further in x.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 6 * innerWidthMask, startY + 3 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)11 }));
        // This edge lies on x = 7u and covers y from 3u to 6u.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 7 * innerWidthMask, startY + 3 * innerHeightMask, startX + 7 * innerWidthMask, startY + 6 * innerHeightMask }));
        // This arc uses the short 10. From (7u, 6u) the next line starts at (6u, 6u).
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Arc, new object[] { startX + 7 * innerWidthMask, startY + 6 * innerHeightMask, 0.5 * innerWidthMask, 0.5 * innerHeightMask, (short)10 }));
        // This edge lies on x = 6u and returns to (6u, 3u), which closes the bar.
        p3.GetSymbols().Add(new CommandInvocation(CommandInvocation.Command.Line, new object[] { startX + 6 * innerWidthMask, startY + 6 * innerHeightMask, startX + 6 * innerWidthMask, startY + 3 * innerHeightMask }));
        list.Add(p3);

        // The result always has three elements, in the order rectangle, rectangle, bar.
        return list;
    }
}
