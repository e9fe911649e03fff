/*
 * Holds a point or a list of points and renders them as text lines of invariant-culture numbers
 * separated by a space, each followed by a resource suffix. CoordinateList overrides the rendering
 * to walk its own point array and ignores the inherited x and y.
 */
using System;
using System.Text;
using System.Globalization;

internal abstract class Coordinate : TextHolder
{
    private double x;
    private double y;

    public double GetX()
    {
        return x;
    }

    public void SetX(double value)
    {
        x = value;
    }

    public double GetY()
    {
        return y;
    }

    public void SetY(double value)
    {
        y = value;
    }

    protected internal override string GetDisplayText()
    {
        StringBuilder text = new StringBuilder();
        // Invariant culture keeps '.' as the decimal separator whatever the current locale, so 1.5
        // never becomes 1,5.
        text.Append(x.ToString(CultureInfo.InvariantCulture));
        text.Append(' ');
        text.Append(y.ToString(CultureInfo.InvariantCulture));
        text.Append(ResourceStrings.GetString(-1988572304));
        return text.ToString();
    }
}

internal sealed class CoordinateList : Coordinate
{
    private PointD2[] points;

    public PointD2[] GetPoints()
    {
        return points;
    }

    public void SetPoints(PointD2[] value)
    {
        points = value;
    }

    protected internal override string GetDisplayText()
    {
        // Null, empty or single-point arrays render as an empty string. Otherwise the first point
        // gets a different suffix from the later ones, each point takes its own line, and a
        // closing resource string ends the text.
        if (points != null && points.Length > 1)
        {
            StringBuilder text = new StringBuilder();
            text.Append(GetPoints()[0].GetX().ToString(CultureInfo.InvariantCulture));
            text.Append(' ');
            text.Append(GetPoints()[0].GetY().ToString(CultureInfo.InvariantCulture));
            text.Append(ResourceStrings.GetString(-1988572304));
            text.Append(Environment.NewLine);

            int count = GetPoints().Length;
            for (int i = 1; i < count; i++)
            {
                text.Append(GetPoints()[i].GetX().ToString(CultureInfo.InvariantCulture));
                text.Append(' ');
                text.Append(GetPoints()[i].GetY().ToString(CultureInfo.InvariantCulture));
                text.Append(ResourceStrings.GetString(-1988606952));
                text.Append(Environment.NewLine);
            }

            text.Append(ResourceStrings.GetString(-1988572373));
            return text.ToString();
        }
        return string.Empty;
    }
}
