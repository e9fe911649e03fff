/*
 * Static helpers for shape geometry: converting angles, parsing point lists from text, and
 * measuring closed curves.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GeometryHelper {
    public GeometryHelper() {
    }
    /// <summary>
    /// Reverses the direction and converts to radians, so 90 degrees becomes 270 degrees, or 3π/2.
    /// </summary>
    public static double ConvertAngle(double degrees) {
        return (360 - degrees) * System.Math.PI / 180;
    }
    /// <summary>
    /// Reads comma-separated x,y pairs. An odd trailing value is dropped and a value that is not an
    /// integer becomes 0: "1,2,a" gives (1,2), and "1,b" gives (1,0).
    /// </summary>
    public static Point[] ParsePoints(string text) {
        int index;
        string[] parts;
        Point[] points;
        int i, count;
        char[] separators = new char[1];
        separators[0] = ',';
        parts = text.Split(separators);
        count = parts.Length % 2 == 0 ? parts.Length : parts.Length - 1;
        points = new Point[count / 2];
        index = 0;
        for (i = 0; i < count; i += 2) {
            try {
                points[index].X = int.Parse(parts[i]);
            } catch {
                points[index].X = 0;
            }
            try {
                points[index].Y = int.Parse(parts[i + 1]);
            } catch {
                points[index].Y = 0;
            }
            index++;
        }
        return points;
    }
    /// <summary>
    /// Measures the curve through a temporary path, which is disposed even if adding the curve
    /// throws.
    /// </summary>
    public static RectangleF GetCurveBounds(PointF[] points, float tension) {
        GraphicsPath path = new GraphicsPath();
        try {
            path.AddClosedCurve(points, tension);
            return path.GetBounds();
        } finally {
            ((System.IDisposable)path).Dispose();
        }
    }
}
