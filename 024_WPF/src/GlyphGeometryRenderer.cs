using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// Draws the MICR E-13B glyphs of GlyphFactory into a geometry: the digits 0 to 9 are its paths
/// 01 to 10 and the symbols A (transit), B (amount), C (on-us) and D (dash) its paths 11 to 14.
/// Each SymbolList is one closed figure of lines and arcs. An arc starts at its point and ends
/// where its kind takes it, in steps of its two radii (read from the figures GlyphFactory builds):
/// kinds 0 to 3 turn a quarter clockwise, 4 to 7 a quarter counter-clockwise, 8 to 11 half a turn,
/// 12 to 15 the eighth and quarter turns of the slanted strokes.
/// </summary>
internal static class GlyphGeometryRenderer
{
    private static readonly double[,] arcEnds =
    {
        { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 },
        { -1, 1 }, { -1, -1 }, { 1, -1 }, { 1, 1 },
        { 0, -2 }, { 0, 2 }, { -2, 0 }, { 2, 0 },
        { -0.29289321881345248, 0.70710678118654757 }, { -1, 1 }, { 0.29289321881345248, -0.70710678118654757 }, { 1, -2 }
    };

    private static readonly bool[] arcClockwise =
    {
        true, true, true, true,
        false, false, false, false,
        true, true, true, true,
        true, false, true, false
    };

    internal static void DrawSymbolGlyph(StreamGeometryContext ctx, char symbol, Rect bounds)
    {
        List<SymbolList> figures = CreateGlyph(symbol, bounds);
        if (figures == null)
            return;

        foreach (SymbolList figure in figures)
        {
            bool started = false;
            Point current = new Point();
            foreach (CommandInvocation command in figure.GetSymbols())
            {
                object[] args = command.GetArguments();
                Point start = new Point(Convert.ToDouble(args[0]), Convert.ToDouble(args[1]));
                if (!started)
                {
                    ctx.BeginFigure(start, true, true);
                    started = true;
                }
                else if (start != current)
                {
                    ctx.LineTo(start, true, false);
                }

                if (command.GetCommand() == CommandInvocation.Command.Line)
                {
                    current = new Point(Convert.ToDouble(args[2]), Convert.ToDouble(args[3]));
                    ctx.LineTo(current, true, false);
                }
                else
                {
                    double radiusX = Convert.ToDouble(args[2]);
                    double radiusY = Convert.ToDouble(args[3]);
                    int kind = Convert.ToInt32(args[4]);
                    current = new Point(start.X + arcEnds[kind, 0] * radiusX, start.Y + arcEnds[kind, 1] * radiusY);
                    ctx.ArcTo(current, new Size(radiusX, radiusY), 0, false, arcClockwise[kind] ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true, false);
                }
            }
        }
    }

    private static List<SymbolList> CreateGlyph(char symbol, Rect b)
    {
        switch (symbol)
        {
            case '0': return GlyphFactory.CreateGlyphPath01(b.X, b.Y, b.Width, b.Height);
            case '1': return GlyphFactory.CreateGlyphPath02(b.X, b.Y, b.Width, b.Height);
            case '2': return GlyphFactory.CreateGlyphPath03(b.X, b.Y, b.Width, b.Height);
            case '3': return GlyphFactory.CreateGlyphPath04(b.X, b.Y, b.Width, b.Height);
            case '4': return GlyphFactory.CreateGlyphPath05(b.X, b.Y, b.Width, b.Height);
            case '5': return GlyphFactory.CreateGlyphPath06(b.X, b.Y, b.Width, b.Height);
            case '6': return GlyphFactory.CreateGlyphPath07(b.X, b.Y, b.Width, b.Height);
            case '7': return GlyphFactory.CreateGlyphPath08(b.X, b.Y, b.Width, b.Height);
            case '8': return GlyphFactory.CreateGlyphPath09(b.X, b.Y, b.Width, b.Height);
            case '9': return GlyphFactory.CreateGlyphPath10(b.X, b.Y, b.Width, b.Height);
            case 'A': return GlyphFactory.CreateGlyphPath11(b.X, b.Y, b.Width, b.Height);
            case 'B': return GlyphFactory.CreateGlyphPath12(b.X, b.Y, b.Width, b.Height);
            case 'C': return GlyphFactory.CreateGlyphPath13(b.X, b.Y, b.Width, b.Height);
            case 'D': return GlyphFactory.CreateGlyphPath14(b.X, b.Y, b.Width, b.Height);
        }

        return null;
    }
}
