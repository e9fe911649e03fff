/*
 * Holds a symbol's laid-out bars as a mutable list of boxes, together with x positions recorded
 * while the bars are drawn (guard, center and text markers) and an origin. Renderers fill the list
 * through GetBars and read its overall extent through GetBounds.
 */
using System.Collections.Generic;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class BarLayout
{
    private double originX;

    private double originY;

    private double guardStartX;

    private double guardEndX;

    private double centerStartX;

    private double centerEndX;

    private double textBaseline;

    /// <summary>
    /// GetBars hands out this list itself, not a copy, so callers add, clear or replace bars
    /// directly in the layout.
    /// </summary>
    private List<BoundingBox> bars = new List<BoundingBox>();

    internal List<BoundingBox> GetBars()
    {
        return bars;
    }

    /// <summary>
    /// Scans every bar for the largest right edge (left + width) and the largest bottom edge (top +
    /// height). Left and top minima are not tracked, so the result is the extent measured from
    /// zero. Example: bars at (0,0) sized 2x10 and at (5,3) sized 1x10 give right 6 and bottom 13.
    /// </summary>
    internal BarBounds GetBounds()
    {
        //empty, return empty bounds
        if (bars.Count == 0) return default(BarBounds);

        // Both maxima start from the first bar, so the loop can begin at index 1.
        BoundingBox first = bars[0];
        double right = first.GetLeft() + first.GetWidth();
        double bottom = first.GetTop() + first.GetHeight();
        int count = bars.Count;

        for (int i = 1; i < count; i++)
        {
            if (bars[i].GetLeft() + bars[i].GetWidth() > right)
                right = bars[i].GetLeft() + bars[i].GetWidth();

            if (bars[i].GetTop() + bars[i].GetHeight() > bottom)
                bottom = bars[i].GetTop() + bars[i].GetHeight();
        }

        return new BarBounds(right, bottom);
    }

    public double GetOriginX()
    {
        return originX;
    }

    public void SetOriginX(double value)
    {
        originX = value;
    }

    public double GetOriginY()
    {
        return originY;
    }

    public void SetOriginY(double value)
    {
        originY = value;
    }

    public double GetGuardStartX()
    {
        return guardStartX;
    }

    public void SetGuardStartX(double value)
    {
        guardStartX = value;
    }

    public double GetGuardEndX()
    {
        return guardEndX;
    }

    public void SetGuardEndX(double value)
    {
        guardEndX = value;
    }

    public double GetCenterStartX()
    {
        return centerStartX;
    }

    public void SetCenterStartX(double value)
    {
        centerStartX = value;
    }

    public double GetCenterEndX()
    {
        return centerEndX;
    }

    public void SetCenterEndX(double value)
    {
        centerEndX = value;
    }

    public double GetTextBaseline()
    {
        return textBaseline;
    }

    public void SetTextBaseline(double value)
    {
        textBaseline = value;
    }

    public BarLayout()
    {
    }
}
