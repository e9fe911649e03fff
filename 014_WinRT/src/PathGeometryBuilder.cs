/*
 * Converts one character into XAML path figures that draw it inside a given rectangle.
 * BuildFigures asks ShapeFactory for a list of shapes for the characters it handles. The first
 * entry of each shape starts a new closed, filled PathFigure at that entry's first two values.
 * Every entry then adds an ArcSegment through AddArc or a LineSegment through AddLine. Each
 * finished figure is appended to the caller's collection, so repeated calls add to the same
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.Foundation;
using Windows.UI.Xaml.Media;

internal sealed class PathGeometryBuilder
{
	public PathGeometryBuilder()
	{
	}

    /// <summary>
    /// The entry values are x, y, the two radii and a code 0 to 15 that chooses a quarter, half or
    /// eighth of an ellipse. ArcSegment stores only the end point and the radii; the arc starts at
    /// the figure's current point. The end point comes from the ellipse inscribed in the shifted
    /// rectangle, at start angle plus sweep.
    /// </summary>
    private static void AddArc(PathFigure figure, BarcodeEntry entry)
    {
        float x = Convert.ToSingle(entry.GetValues()[0]);
        float y = Convert.ToSingle(entry.GetValues()[1]);
        float radiusX = Convert.ToSingle(entry.GetValues()[2]);
        float radiusY = Convert.ToSingle(entry.GetValues()[3]);
        short s = (short)(entry.GetValues()[4]);
        float startAngle;
        float sweepAngle = 90;
        startAngle = 0;

        // Codes 12 to 15 draw eighths (45 degrees) and 8 to 11 draw halves (180 degrees). Negative
        // sweeps become counterclockwise arcs. No code exceeds 180 degrees, so IsLargeArc stays
        // false. A code outside 0 to 15 keeps x, y, start 0 and sweep 90.
        if (s == 12 | s == 13 | s == 14 | s == 15)
        {
            sweepAngle = 45;
        }

        // For every code except 13 and 15, the shift puts the given (x, y) on the ellipse at the
        // start angle. Example, code 0 with x 10, y 20 and radii 5: rect (10, 15, 10, 10), centre
        // (15, 20). The start at 180 degrees is (10, 20), and the end at 270 degrees is (15, 15).
        switch (s)
        {
            case 0:
                {
                    y = y - radiusY;
                    startAngle = 180;
                    break;
                }

            case 1:
                {
                    x = x - radiusX;
                    startAngle = 270;
                    break;
                }

            case 2:
                {
                    x = x - 2 * radiusX;
                    y = y - radiusY;
                    startAngle = 0;
                    break;
                }

            case 3:
                {
                    x = x - radiusX;
                    y = y - 2 * radiusY;
                    startAngle = 90;
                    break;
                }

            case 4:
                {
                    x = x - radiusX;
                    startAngle = 270;
                    sweepAngle *= -1;
                    break;
                }

            case 5:
                {
                    x = x - 2 * radiusX;
                    y = y - radiusY;
                    startAngle = 0;
                    sweepAngle *= -1;
                    break;
                }

            case 6:
                {
                    x = x - radiusX;
                    y = y - 2 * radiusY;
                    startAngle = 90;
                    sweepAngle *= -1;
                    break;
                }

            case 7:
                {
                    y = y - radiusY;
                    startAngle = 180;
                    sweepAngle *= -1;
                    break;
                }

            case 8:
                {
                    x = x - radiusX;
                    y = y - 2 * radiusY;
                    startAngle = 90;
                    sweepAngle *= 2;
                    break;
                }

            case 9:
                {
                    x = x - radiusX;
                    startAngle = 270;
                    sweepAngle *= 2;
                    break;
                }

            case 10:
                {
                    x = x - 2 * radiusX;
                    y = y - radiusY;
                    startAngle = 0;
                    sweepAngle *= 2;
                    break;
                }

            case 11:
                {
                    y = y - radiusY;
                    startAngle = 180;
                    sweepAngle *= 2;
                    break;
                }

            case 12:
                {
                    x = x - 2 * radiusX;
                    y = y - radiusY;
                    startAngle = 0;
                    break;
                }

            case 13:
                {
                    x = x - radiusX;
                    startAngle = 225;
                    sweepAngle *= -1;

                    break;
                }

            case 14:
                {
                    y = y - radiusY;
                    startAngle = 180;
                    break;
                }

            case 15:
                {
                    x = x - radiusX;
                    y = y - 2 * radiusY;
                    startAngle = 45;
                    sweepAngle *= -1;
                    break;
                }
        }

        Rect rect = new Rect(x, y, radiusX * 2f, radiusY * 2f);
        SweepDirection sweepDirection = sweepAngle < 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
        bool isLargeArc = Math.Abs(sweepAngle) > 180;
        double radianStartAngle = UnitConverter.DegreesToRadians(startAngle);
        double radianSweepAngle = UnitConverter.DegreesToRadians(sweepAngle);

        double x_ArcEnd = rect.X + radiusX + Math.Cos(radianStartAngle + radianSweepAngle) * radiusX;
        double y_ArcEnd = rect.Y + radiusY + Math.Sin(radianStartAngle + radianSweepAngle) * radiusY;

        ArcSegment arc = new ArcSegment();
        arc.IsLargeArc = isLargeArc;
        arc.SweepDirection = sweepDirection;
        arc.Point = new Point(x_ArcEnd, y_ArcEnd);
        arc.Size = new Size(radiusX, radiusY);

        figure.Segments.Add(arc);
    }

    /// <summary>
    /// Only the third and fourth values are used, as the end point. The line starts wherever the
    /// figure currently ends, so an entry's first two values matter only when it opens a figure.
    /// </summary>
    private static void AddLine(PathFigure figure, BarcodeEntry entry)
    {
        float endX = Convert.ToSingle(entry.GetValues()[2]);
        float endY = Convert.ToSingle(entry.GetValues()[3]);
        LineSegment seg = new LineSegment() { Point = new Point(endX, endY) };
        figure.Segments.Add(seg);
    }

    internal static void BuildFigures(ref PathFigureCollection figures, char symbol, Windows.Foundation.Rect bounds)
    {
        // Characters outside this set produce no figures. A character in the set that has no case
        // below leaves shapes null and also adds nothing.
        string shapeChars = ResourceStrings.GetString(1721506665);
        if (shapeChars.IndexOf(symbol) > -1)
        {
            List<EntryList> shapes = null;
            double x = bounds.X;
            double y = bounds.Y;
            double w = bounds.Width;
            double h = bounds.Height;

            // Several characters share one builder; for example 'B', '#' and '$' all use
            // BuildColon.
            switch (symbol)
            {
                case '0':
                    {
                        shapes = ShapeFactory.BuildDigitZero(x, y, w, h);
                        break;
                    }

                case '1':
                    {
                        shapes = ShapeFactory.BuildDigitNine(x, y, w, h);
                        break;
                    }

                case '2':
                    {
                        shapes = ShapeFactory.BuildDigitThree(x, y, w, h);
                        break;
                    }

                case '3':
                    {
                        shapes = ShapeFactory.BuildDigitEight(x, y, w, h);
                        break;
                    }

                case '4':
                    {
                        shapes = ShapeFactory.BuildDigitSeven(x, y, w, h);
                        break;
                    }

                case '5':
                    {
                        shapes = ShapeFactory.BuildDigitFive(x, y, w, h);
                        break;
                    }

                case '6':
                    {
                        shapes = ShapeFactory.BuildDigitSix(x, y, w, h);
                        break;
                    }

                case '7':
                    {
                        shapes = ShapeFactory.BuildDigitTwo(x, y, w, h);
                        break;
                    }

                case '8':
                    {
                        shapes = ShapeFactory.BuildDigitFour(x, y, w, h);
                        break;
                    }

                case '9':
                    {
                        shapes = ShapeFactory.BuildDigitOne(x, y, w, h);
                        break;
                    }

                case 'B':
                case '#':
                case '$':
                    {
                        shapes = ShapeFactory.BuildColon(x, y, w, h);
                        break;
                    }

                case 'C':
                case '@':
                    {
                        shapes = ShapeFactory.BuildDot(x, y, w, h);
                        break;
                    }

                case 'A':
                case '[':
                case ']':
                    {
                        shapes = ShapeFactory.BuildUnderscore(x, y, w, h);
                        break;
                    }

                case 'D':
                case '-':
                    {
                        shapes = ShapeFactory.BuildDash(x, y, w, h);
                        break;
                    }
            }

            // The `is object` test is a null check, reached only when a case above assigned a
            // shape list.
            if (shapes is object)
            {
                BarcodeEntry ds;
                int v;

                int fv = shapes.Count;

                PathFigure path = null;

                // Each EntryList becomes one figure. The path is created only at entry index 0 and
                // is then extended by every later entry of the same list.
                for (int i = 0; i < fv; i++)
                {
                    v = shapes[i].GetEntries().Count;

                    for (int j = 0; j < v; j++)
                    {
                        ds = shapes[i].GetEntries()[j];

                        if (j == 0)
                        {
                            path = new PathFigure();
                            path.IsFilled = true;
                            path.IsClosed = true;

                            path.StartPoint = new Windows.Foundation.Point(Convert.ToSingle(ds.GetValues()[0]), Convert.ToSingle(ds.GetValues()[1]));
                        }

                        // Entries of any other type add no segment, though they still count toward
                        // the figure's first entry.
                        if (ds.GetEntryType() == BarcodeEntry.EntryType.Arc)
                        {
                            AddArc(path, ds);
                        }
                        else if (ds.GetEntryType() == BarcodeEntry.EntryType.Line)
                        {
                            AddLine(path, ds);
                        }
                    }

                    figures.Add(path);
                }
            }
        }
    }
}
