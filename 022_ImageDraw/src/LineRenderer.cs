/*
 * Draws one straight line from the origin to a given end point into a new transparent bitmap sized
 * to hold the line and its end caps. Each cap style becomes a GraphicsPath built from polygon,
 * star or ellipse outlines around the origin, which is attached to the pen as a custom cap. The
 * bitmap bounds are the union of the line and a square area around each end. The fill's brush is
 * created for those bounds, and every temporary GDI+ object except the returned bitmap is
 * disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Neodynamic.WebControls.ImageDraw;

internal sealed class LineRenderer {
    public LineRenderer() {
    }
    /// <summary>
    /// endPoint is relative to the line's start at (0,0). The cap sizes are multiplied by pen width
    /// when the bitmap size is worked out. The caller's pen is changed: its start cap, end cap and
    /// brush are replaced.
    /// </summary>
    internal static Bitmap RenderLine(Point endPoint, Pen pen, Fill fill, LineCapStyle startCapStyle, LineCapStyle endCapStyle, int startCapSize, int endCapSize, bool antiAlias) {
        // Both paths exist from here on; a style with no matching branch below leaves its path
        // empty.
        GraphicsPath startCapPath = new GraphicsPath();
        GraphicsPath endCapPath = new GraphicsPath();
        // These are separate ifs, but a style equals only one value, so at most one figure lands
        // in each path. Figures are centred on the origin, where GDI+ anchors a custom cap on the
        // line's end. A tension of 0 keeps the edges straight.
        if (startCapStyle == LineCapStyle.Arrow) {
            startCapPath.AddClosedCurve(GetArrowPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Arrow) {
            endCapPath.AddClosedCurve(GetArrowPoints(endCapSize), 0F);
        }
        // Bursts are stars with many short points; see GetBurstPoints.
        if (startCapStyle == LineCapStyle.Burst12Points) {
            startCapPath.AddClosedCurve(GetBurst12Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Burst12Points) {
            endCapPath.AddClosedCurve(GetBurst12Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Burst16Points) {
            startCapPath.AddClosedCurve(GetBurst16Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Burst16Points) {
            endCapPath.AddClosedCurve(GetBurst16Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Burst20Points) {
            startCapPath.AddClosedCurve(GetBurst20Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Burst20Points) {
            endCapPath.AddClosedCurve(GetBurst20Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Burst24Points) {
            startCapPath.AddClosedCurve(GetBurst24Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Burst24Points) {
            endCapPath.AddClosedCurve(GetBurst24Points(endCapSize), 0F);
        }
        // The circle is the only cap added as an ellipse rather than a point list.
        if (startCapStyle == LineCapStyle.Circle) {
            startCapPath.AddEllipse(GetCircleBounds(startCapSize));
        }
        if (endCapStyle == LineCapStyle.Circle) {
            endCapPath.AddEllipse(GetCircleBounds(endCapSize));
        }
        if (startCapStyle == LineCapStyle.Diamond) {
            startCapPath.AddClosedCurve(GetDiamondPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Diamond) {
            endCapPath.AddClosedCurve(GetDiamondPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Hexagon) {
            startCapPath.AddClosedCurve(GetHexagonPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Hexagon) {
            endCapPath.AddClosedCurve(GetHexagonPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Octagon) {
            startCapPath.AddClosedCurve(GetOctagonPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Octagon) {
            endCapPath.AddClosedCurve(GetOctagonPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Pentagon) {
            startCapPath.AddClosedCurve(GetPentagonPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Pentagon) {
            endCapPath.AddClosedCurve(GetPentagonPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Square) {
            startCapPath.AddClosedCurve(GetSquarePoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Square) {
            endCapPath.AddClosedCurve(GetSquarePoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star3Points) {
            startCapPath.AddClosedCurve(GetStar3Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star3Points) {
            endCapPath.AddClosedCurve(GetStar3Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star3PointsHeavy) {
            startCapPath.AddClosedCurve(GetStar3HeavyPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star3PointsHeavy) {
            endCapPath.AddClosedCurve(GetStar3HeavyPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star4Points) {
            startCapPath.AddClosedCurve(GetStar4Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star4Points) {
            endCapPath.AddClosedCurve(GetStar4Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star4PointsHeavy) {
            startCapPath.AddClosedCurve(GetStar4HeavyPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star4PointsHeavy) {
            endCapPath.AddClosedCurve(GetStar4HeavyPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star5Points) {
            startCapPath.AddClosedCurve(GetStar5Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star5Points) {
            endCapPath.AddClosedCurve(GetStar5Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star5PointsHeavy) {
            startCapPath.AddClosedCurve(GetStar5HeavyPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star5PointsHeavy) {
            endCapPath.AddClosedCurve(GetStar5HeavyPoints(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star6Points) {
            startCapPath.AddClosedCurve(GetStar6Points(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star6Points) {
            endCapPath.AddClosedCurve(GetStar6Points(endCapSize), 0F);
        }
        if (startCapStyle == LineCapStyle.Star6PointsHeavy) {
            startCapPath.AddClosedCurve(GetStar6HeavyPoints(startCapSize), 0F);
        }
        if (endCapStyle == LineCapStyle.Star6PointsHeavy) {
            endCapPath.AddClosedCurve(GetStar6HeavyPoints(endCapSize), 0F);
        }
        // The rounded variants reuse the same vertex sets with a tension of 0.5. AddClosedCurve
        // then bends the edges into a smooth curve through those vertices instead of straight
        // segments.
        if (startCapStyle == LineCapStyle.RoundedArrow) {
            startCapPath.AddClosedCurve(GetArrowPoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedArrow) {
            endCapPath.AddClosedCurve(GetArrowPoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedDiamond) {
            startCapPath.AddClosedCurve(GetDiamondPoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedDiamond) {
            endCapPath.AddClosedCurve(GetDiamondPoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedHexagon) {
            startCapPath.AddClosedCurve(GetHexagonPoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedHexagon) {
            endCapPath.AddClosedCurve(GetHexagonPoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedOctagon) {
            startCapPath.AddClosedCurve(GetOctagonPoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedOctagon) {
            endCapPath.AddClosedCurve(GetOctagonPoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedPentagon) {
            startCapPath.AddClosedCurve(GetPentagonPoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedPentagon) {
            endCapPath.AddClosedCurve(GetPentagonPoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedSquare) {
            startCapPath.AddClosedCurve(GetSquarePoints(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedSquare) {
            endCapPath.AddClosedCurve(GetSquarePoints(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedStar3Points) {
            startCapPath.AddClosedCurve(GetStar3Points(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedStar3Points) {
            endCapPath.AddClosedCurve(GetStar3Points(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedStar4Points) {
            startCapPath.AddClosedCurve(GetStar4Points(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedStar4Points) {
            endCapPath.AddClosedCurve(GetStar4Points(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedStar5Points) {
            startCapPath.AddClosedCurve(GetStar5Points(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedStar5Points) {
            endCapPath.AddClosedCurve(GetStar5Points(endCapSize), 0.5F);
        }
        if (startCapStyle == LineCapStyle.RoundedStar6Points) {
            startCapPath.AddClosedCurve(GetStar6Points(startCapSize), 0.5F);
        }
        if (endCapStyle == LineCapStyle.RoundedStar6Points) {
            endCapPath.AddClosedCurve(GetStar6Points(endCapSize), 0.5F);
        }
        float capSize, penWidth;
        Graphics graphics;
        GraphicsPath boundsPath;
        RectangleF bounds;
        PointF[] startSquare;
        // The simple cap is a unit square centred on the end. GDI+ scales custom caps by pen
        // width, so this square is about as wide as the line.
        if (startCapStyle == LineCapStyle.Simple) {
            GraphicsPath simpleStartPath = startCapPath;
            startSquare = new PointF[4];
            startSquare[0] = new PointF(0.5F, -0.5F);
            startSquare[1] = new PointF(0.5F, 0.5F);
            startSquare[2] = new PointF(-0.5F, 0.5F);
            startSquare[3] = new PointF(-0.5F, -0.5F);
            simpleStartPath.AddClosedCurve(startSquare, 0F);
        }
        PointF[] endSquare;
        if (endCapStyle == LineCapStyle.Simple) {
            GraphicsPath simpleEndPath = endCapPath;
            endSquare = new PointF[4];
            endSquare[0] = new PointF(0.5F, -0.5F);
            endSquare[1] = new PointF(0.5F, 0.5F);
            endSquare[2] = new PointF(-0.5F, 0.5F);
            endSquare[3] = new PointF(-0.5F, -0.5F);
            simpleEndPath.AddClosedCurve(endSquare, 0F);
        }
        // The rounded cap is a unit circle, which is likewise about one pen width across after
        // scaling.
        if (startCapStyle == LineCapStyle.Rounded) {
            startCapPath.AddEllipse(-0.5F, -0.5F, 1, 1);
        }
        if (endCapStyle == LineCapStyle.Rounded) {
            endCapPath.AddEllipse(-0.5F, -0.5F, 1, 1);
        }
        CustomLineCap customStartCap = null;
        CustomLineCap customEndCap = null;
        // Both paths were created above, so each end receives a custom cap, which is empty when
        // its style added no figure.
        if (startCapPath != null) {
            customStartCap = new CustomLineCap(startCapPath, null);
            pen.StartCap = LineCap.Custom;
            pen.CustomStartCap = customStartCap;
        }
        if (endCapPath != null) {
            customEndCap = new CustomLineCap(endCapPath, null);
            pen.EndCap = LineCap.Custom;
            pen.CustomEndCap = customEndCap;
        }
        Bitmap bitmap;
        Brush brush;
        Point origin = Point.Empty;
        Point lineEnd = endPoint;
        boundsPath = new GraphicsPath();
        bounds = RectangleF.Empty;
        RectangleF startBounds = RectangleF.Empty;
        RectangleF endBounds = RectangleF.Empty;
        penWidth = 0;
        capSize = 0;
        // A pen width of 1 is treated as 2 when sizing. For example, pen width 3 and cap size 4
        // give a 12-unit square around the origin, which Inflate grows by one unit on each side to
        // 14.
        if (startCapPath != null) {
            penWidth = pen.Width;
            if (penWidth == 1) {
                penWidth = 2;
            }
            capSize = penWidth * startCapSize;
            startBounds = new RectangleF(-capSize / 2, -capSize / 2, capSize, capSize);
            startBounds.Inflate(1, 1);
            bounds = startBounds;
        }
        // The start square is added now, before the end square overwrites bounds, so both reach
        // the path.
        boundsPath.AddRectangle(bounds);
        if (endCapPath != null) {
            penWidth = pen.Width;
            if (penWidth == 1) {
                penWidth = 2;
            }
            capSize = penWidth * endCapSize;
            // The end square is centred on the line's end point rather than the origin.
            endBounds = new RectangleF(lineEnd.X - capSize / 2, lineEnd.Y - capSize / 2, capSize, capSize);
            endBounds.Inflate(1, 1);
            bounds = endBounds;
        }
        boundsPath.AddRectangle(bounds);
        // Adding the line makes a line longer than its caps fit too. GetBounds returns the union
        // of the squares and the line, and its X or Y is negative when a cap or the line extends
        // left of or above the origin.
        boundsPath.AddLine(origin, lineEnd);
        bounds = boundsPath.GetBounds();
        boundsPath.Dispose();
        // Rounds up so a partial pixel is not cut off; a width of 20.3 gives 21.
        int bitmapWidth = Convert.ToInt32(System.Math.Ceiling(bounds.Width));
        int bitmapHeight = Convert.ToInt32(System.Math.Ceiling(bounds.Height));
        bitmap = new Bitmap(bitmapWidth, bitmapHeight);
        graphics = Graphics.FromImage(bitmap);
        try {
            // Clearing to transparent leaves only the line opaque in the result.
            graphics.Clear(Color.Transparent);
            if (antiAlias) {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
            }
            // Shifts drawing so the bounds' top-left lands on pixel (0,0); a bounds X of -7 moves
            // everything 7 pixels right.
            graphics.TranslateTransform(-bounds.X, -bounds.Y);
            // The brush covers the whole drawing area in line coordinates, so a gradient or
            // pattern spans the line and its caps. The bounds' X and Y are truncated to whole
            // numbers.
            brush = fill.CreateBrush(new Rectangle((int)bounds.X, (int)bounds.Y, bitmap.Width, bitmap.Height));
            try {
                pen.Brush = brush;
                graphics.DrawLine(pen, origin, lineEnd);
            } finally {
                if (brush != null) {
                    ((System.IDisposable)brush).Dispose();
                }
            }
        } finally {
            if (graphics != null) {
                ((System.IDisposable)graphics).Dispose();
            }
        }
        // These objects are released only after DrawLine, since the pen uses the caps while
        // drawing.
        if (startCapPath != null) {
            startCapPath.Dispose();
        }
        if (endCapPath != null) {
            endCapPath.Dispose();
        }
        if (customStartCap != null) {
            customStartCap.Dispose();
        }
        if (customEndCap != null) {
            customEndCap.Dispose();
        }
        return bitmap;
    }
    private static PointF[] GetArrowPoints(int size) {
        // A three-sided PolygonPoints figure at the origin built from size/2 with integer
        // division, so size 7 gives 3.
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 3, 30F);
        return polygon.GetPoints();
    }
    private static PointF[] GetDiamondPoints(int size) {
        // Uses the same four-sided figure as GetSquarePoints, differing only in the last argument:
        // 0 here and 45 there.
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 4, 0F);
        return polygon.GetPoints();
    }
    private static PointF[] GetSquarePoints(int size) {
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 4, 45F);
        return polygon.GetPoints();
    }
    private static PointF[] GetPentagonPoints(int size) {
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 5, 90F);
        return polygon.GetPoints();
    }
    private static PointF[] GetHexagonPoints(int size) {
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 6, 0F);
        return polygon.GetPoints();
    }
    private static PointF[] GetOctagonPoints(int size) {
        PolygonPoints polygon = new PolygonPoints(Point.Empty, size / 2, 8, 0F);
        return polygon.GetPoints();
    }
    /// <summary>
    /// Unlike the polygon helpers, the full size is used as a float diameter, so odd sizes are not
    /// rounded down.
    /// </summary>
    private static RectangleF GetCircleBounds(int size) {
        float diameter = size;
        return new RectangleF(-diameter / 2, -diameter / 2, diameter, diameter);
    }
    private static PointF[] GetStar3Points(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        // The inner radius is a fraction of the outer radius rounded up; size 10 gives an outer
        // radius of 5 and an inner radius of ceil(0.5) = 1.
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.1));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 3, 30F);
        return star.GetPoints();
    }
    private static PointF[] GetStar3HeavyPoints(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        // The heavy variant uses a larger fraction; size 10 gives an inner radius of ceil(1.5) =
        // 2, for thicker arms.
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.3));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 3, 30F);
        return star.GetPoints();
    }
    private static PointF[] GetStar4Points(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.2));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 4, 45F);
        return star.GetPoints();
    }
    private static PointF[] GetStar4HeavyPoints(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.4));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 4, 45F);
        return star.GetPoints();
    }
    private static PointF[] GetStar5Points(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.2));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 5, 54F);
        return star.GetPoints();
    }
    private static PointF[] GetStar5HeavyPoints(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.4));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 5, 54F);
        return star.GetPoints();
    }
    private static PointF[] GetStar6Points(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.2));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 6, 0F);
        return star.GetPoints();
    }
    private static PointF[] GetStar6HeavyPoints(int size) {
        int innerRadius, outerRadius;
        outerRadius = size / 2;
        innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.4));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, 6, 0F);
        return star.GetPoints();
    }
    private static PointF[] GetBurst12Points(int size) {
        return GetBurstPoints(size, 12);
    }
    private static PointF[] GetBurst16Points(int size) {
        return GetBurstPoints(size, 16);
    }
    private static PointF[] GetBurst20Points(int size) {
        return GetBurstPoints(size, 20);
    }
    private static PointF[] GetBurst24Points(int size) {
        return GetBurstPoints(size, 24);
    }
    /// <summary>
    /// The inner radius is half the outer radius, rounded up; size 10 gives 5 and ceil(2.5) = 3, so
    /// the points are short and numerous.
    /// </summary>
    private static PointF[] GetBurstPoints(int size, int pointCount) {
        int outerRadius = size / 2;
        int innerRadius = Convert.ToInt32(System.Math.Ceiling(outerRadius * 0.5));
        StarPoints star = new StarPoints(Point.Empty, outerRadius, innerRadius, pointCount, 0F);
        return star.GetPoints();
    }
}
