/*
 * Draws one character as a filled vector outline. DrawShape checks the character against a set of
 * characters held in a resource string. It then asks GlyphFactory for a list of GlyphOutline
 * figures placed at (x, y) and sized charWidth by charHeight. Each figure's ArgumentPack elements
 * go to AddLineSegment or AddArcSegment, which append segments to one shared GraphicsPath. A new
 * figure is started between outlines, and the finished path is filled once with the even-odd rule,
 * so nested contours leave holes.
 */
using System;
using System.Collections.Generic; 
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Text;


#region
// Part 001's ShapeRenderer (with GlyphFactory and ArgumentPack), copied under the name this
// part calls it by; the glyph list is GlyphOutline here (part 001 calls it GlyphOutline).
/// <summary>
/// Draws one human-readable character as a filled vector path built from glyph line and arc
/// segments.
/// </summary>
internal sealed class MicrGlyphRenderer
{

    internal static void DrawShape(Graphics graph, Brush brush, char c, float x, float y, float charWidth, float charHeight)
    {
        // A character outside the resource set draws nothing. So does a character in the set that
        // matches none of the branches below, because lstChars then stays null.
        if (ResourceStrings.GetString(-1988607084).IndexOf(c) > -1)
        {
            List<GlyphOutline> lstChars = null;
            if (c == '0')
                lstChars = GlyphFactory.BuildDigitZero(x, y, charWidth, charHeight);
            else if (c == '1')
                lstChars = GlyphFactory.BuildDigitNine(x, y, charWidth, charHeight);
            else if (c == '2')
                lstChars = GlyphFactory.BuildDigitThree(x, y, charWidth, charHeight);
            else if (c == '3')
                lstChars = GlyphFactory.BuildDigitEight(x, y, charWidth, charHeight);
            else if (c == '4')
                lstChars = GlyphFactory.BuildDigitSeven(x, y, charWidth, charHeight);
            else if (c == '5')
                lstChars = GlyphFactory.BuildDigitFive(x, y, charWidth, charHeight);
            else if (c == '6')
                lstChars = GlyphFactory.BuildDigitSix(x, y, charWidth, charHeight);
            else if (c == '7')
                lstChars = GlyphFactory.BuildDigitTwo(x, y, charWidth, charHeight);
            else if (c == '8')
                lstChars = GlyphFactory.BuildDigitFour(x, y, charWidth, charHeight);
            else if (c == '9')
                lstChars = GlyphFactory.BuildDigitOne(x, y, charWidth, charHeight);

            else if (c == 'B' || c == '#' || c == '$')
                lstChars = GlyphFactory.BuildColon(x, y, charWidth, charHeight);
            else if (c == 'C' || c == '@')
                lstChars = GlyphFactory.BuildDot(x, y, charWidth, charHeight);
            else if (c == 'A' || c == '[' || c == ']')
                lstChars = GlyphFactory.BuildUnderscore(x, y, charWidth, charHeight);
            else if (c == 'D' || c == '-')
                lstChars = GlyphFactory.BuildDash(x, y, charWidth, charHeight);


            if (lstChars != null)
            {
                int i;
                ArgumentPack currentLine = null;
                int lenLines = 0;
                int countNumChars = lstChars.Count;

                // The using block disposes the path only after FillPath has drawn it, so every
                // segment from every outline reaches the fill.
                using (GraphicsPath dGraphPath = new GraphicsPath())
                {
                    for (i = 0; i < countNumChars; i++)
                    {
                        // GetElements is read again for each element below; only the count is
                        // taken once per outline.
                        lenLines = lstChars[i].GetElements().Count;
                        for (int j = 0; j < lenLines; j++)
                        {
                            currentLine = lstChars[i].GetElements()[j];

                            //Arc line
                            if (currentLine.GetInfo() == ArgumentPack.ArgumentInfo.Arc)
                                AddArcSegment(dGraphPath, currentLine);
                            else if (currentLine.GetInfo() == ArgumentPack.ArgumentInfo.Line)
                                AddLineSegment(dGraphPath, currentLine);
                        }
                        // A figure is started between outlines but not after the last one. Without
                        // it, GraphicsPath would join the previous outline's end to the next
                        // outline's first point with a stray line.
                        if (i < countNumChars - 1)
                            dGraphPath.StartFigure();
                    }

                    // Alternate (even-odd) filling leaves unfilled any area enclosed by an even
                    // number of contours, such as an inner figure lying inside an outer one.
                    dGraphPath.FillMode = FillMode.Alternate;
                    graph.FillPath(brush, dGraphPath);
                }
            }
        }
    }




    #region Private area

    static void AddLineSegment(GraphicsPath path, ArgumentPack p)
    {
        // Values are read in the order start x, start y, end x, end y.
        float x0 = Convert.ToSingle(p.GetValues()[0]);
        float y0 = Convert.ToSingle(p.GetValues()[1]);
        float x1 = Convert.ToSingle(p.GetValues()[2]);
        float y1 = Convert.ToSingle(p.GetValues()[3]);

        path.AddLine(x0, y0, x1, y1);

    }

    /// <summary>
    /// Turns an arc element into a GraphicsPath arc. Values are a reference point, the two radii
    /// and a code i from 0 to 15. The code decides how far the ellipse's bounding box is shifted
    /// from the point, the start angle and the sweep. The sweep is 90 degrees by default, negated
    /// for the other direction, doubled to 180, or 45 for codes 12 to 15. Any other code keeps
    /// start 0 and sweep 90 with the box corner at the point.
    /// </summary>
    static void AddArcSegment(GraphicsPath path, ArgumentPack p)
    {
        float x0 = Convert.ToSingle(p.GetValues()[0]);
        float y0 = Convert.ToSingle(p.GetValues()[1]);
        float rxAxis = Convert.ToSingle(p.GetValues()[2]);
        float ryAxis = Convert.ToSingle(p.GetValues()[3]);
        short i = (short)p.GetValues()[4];
        float angleStart = 0;
        float angleSweep = 90;

        if (i == 12 || i == 13 || i == 14 || i == 15)
            angleSweep = 45;

        if (i == 0)
        {
            // Example for code 0 with point (10, 20) and radii 4 and 4: the box starts at (10, 16)
            // and is 8 by 8. Angle 180 is its left middle, (10, 20), so the arc starts at the
            // given point and sweeps 90 degrees to the top, (14, 16).
            y0 = y0 - ryAxis;
            angleStart = 180;
        }
        else if (i == 1)
        {
            x0 = x0 - rxAxis;
            angleStart = 270;
        }
        else if (i == 2)
        {
            x0 = x0 - (2 * rxAxis);
            y0 = y0 - ryAxis;
            angleStart = 0;
        }
        else if (i == 3)
        {
            x0 = x0 - rxAxis;
            y0 = y0 - (2 * ryAxis);
            angleStart = 90;
        }
        else if (i == 4)
        {
            x0 = x0 - rxAxis;
            angleStart = 270;
            angleSweep *= -1;
        }
        else if (i == 5)
        {
            x0 = x0 - (2 * rxAxis);
            y0 = y0 - ryAxis;
            angleStart = 0;
            angleSweep *= -1;
        }
        else if (i == 6)
        {
            x0 = x0 - rxAxis;
            y0 = y0 - (2 * ryAxis);
            angleStart = 90;
            angleSweep *= -1;
        }
        else if (i == 7)
        {
            y0 = y0 - ryAxis;
            angleStart = 180;
            angleSweep *= -1;
        }
        else if (i == 8)
        {
            x0 = x0 - rxAxis;
            y0 = y0 - (2 * ryAxis);
            angleStart = 90;
            angleSweep *= 2;
        }
        else if (i == 9)
        {
            x0 = x0 - rxAxis;
            angleStart = 270;
            angleSweep *= 2;
        }
        else if (i == 10)
        {
            x0 = x0 - (2 * rxAxis);
            y0 = y0 - ryAxis;
            angleStart = 0;
            angleSweep *= 2;
        }
        else if (i == 11)
        {
            y0 = y0 - ryAxis;
            angleStart = 180;
            angleSweep *= 2;
        }
        else if (i == 12)
        {
            x0 = x0 - (2 * rxAxis);
            y0 = y0 - ryAxis;
            angleStart = 0;
        }
        else if (i == 13)
        {
            x0 = x0 - rxAxis;
            angleStart = 225;
            angleSweep *= -1;
        }
        else if (i == 14)
        {
            y0 = y0 - ryAxis;
            angleStart = 180;
        }
        else if (i == 15)
        {
            x0 = x0 - rxAxis;
            y0 = y0 - (2 * ryAxis);
            angleStart = 45;
            angleSweep *= -1;
        }

        // The ellipse box is twice each radius. For every code except 13 and 15, the shifts above
        // put the start angle's point exactly on the reference point.
        path.AddArc(x0, y0, rxAxis * 2, ryAxis * 2, angleStart, angleSweep);

    }
    #endregion

}
#endregion
