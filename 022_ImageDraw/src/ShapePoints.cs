using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// The vertices of a regular shape around a center. Angles are in degrees, counterclockwise from
/// the positive x-axis with y pointing up, so 90 is straight up.
/// </summary>
internal abstract class ShapePoints
{
    protected PointF[] points;
    float tension;

    protected static PointF PointAt(Point center, float radius, double degrees)
    {
        double a = degrees * Math.PI / 180.0;
        return new PointF((float)(center.X + radius * Math.Cos(a)), (float)(center.Y - radius * Math.Sin(a)));
    }

    internal PointF[] GetPoints()
    {
        return points;
    }

    /// <summary>The tension the shape is drawn with as a closed curve (0 gives straight sides).</summary>
    internal void SetTension(float value)
    {
        tension = value;
    }

    internal RectangleF GetBounds()
    {
        using (GraphicsPath path = new GraphicsPath())
        {
            path.AddClosedCurve(points, tension);
            return path.GetBounds();
        }
    }
}

internal sealed class PolygonPoints : ShapePoints
{
    internal PolygonPoints(Point center, int radius, int sides, float startAngle)
    {
        points = new PointF[sides];
        for (int i = 0; i < sides; i++)
            points[i] = PointAt(center, radius, startAngle + i * 360.0 / sides);
    }
}

/// <summary>Outer and inner vertices alternate, starting with an outer one at the start angle.</summary>
internal sealed class StarPoints : ShapePoints
{
    internal StarPoints(Point center, int outerRadius, int innerRadius, int count, float startAngle)
    {
        points = new PointF[count * 2];
        for (int i = 0; i < count * 2; i++)
            points[i] = PointAt(center, (i % 2 == 0) ? outerRadius : innerRadius, startAngle + i * 180.0 / count);
    }
}

/// <summary>
/// Draws the star and polygon shapes: a star of count points, or a polygon of count sides when
/// innerRadiusPercentage is negative, fitted into a width x height bitmap, filled, outlined with
/// the pen (when given) and rounded by roundness (a percentage used as the curve tension). The
/// start angle turns the shape from its first vertex pointing up.
/// </summary>
internal static class PolygonRenderer
{
    internal static Bitmap Draw(int width, int height, int count, int innerRadiusPercentage, int roundness, float startAngle, Pen pen, Neodynamic.WebControls.ImageDraw.Fill fill, bool antialias)
    {
        int radius = Math.Max(Math.Min(width, height), 2) / 2;
        ShapePoints shape;
        if (innerRadiusPercentage < 0)
            shape = new PolygonPoints(Point.Empty, radius, count, 90f + startAngle);
        else
            shape = new StarPoints(Point.Empty, radius, radius * innerRadiusPercentage / 100, count, 90f + startAngle);

        float tension = roundness / 100f;
        shape.SetTension(tension);
        RectangleF bounds = shape.GetBounds();
        float margin = (pen == null) ? 0f : pen.Width;

        // The points are scaled and moved so that the shape, outline included, fills the bitmap.
        PointF[] pts = (PointF[])shape.GetPoints().Clone();
        float scaleX = (width - margin - 1) / Math.Max(bounds.Width, 1f);
        float scaleY = (height - margin - 1) / Math.Max(bounds.Height, 1f);
        for (int i = 0; i < pts.Length; i++)
            pts[i] = new PointF((pts[i].X - bounds.X) * scaleX + margin / 2, (pts[i].Y - bounds.Y) * scaleY + margin / 2);

        Bitmap bmp = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
        using (Graphics g = Graphics.FromImage(bmp))
        using (GraphicsPath path = new GraphicsPath())
        {
            g.Clear(Color.Transparent);
            g.SmoothingMode = antialias ? SmoothingMode.AntiAlias : SmoothingMode.None;
            path.AddClosedCurve(pts, tension);
            using (Brush brush = fill.CreateBrush(new Rectangle(0, 0, bmp.Width, bmp.Height), pts, tension, false))
                g.FillPath(brush, path);
            if (pen != null)
                g.DrawPath(pen, path);
        }
        return bmp;
    }
}
