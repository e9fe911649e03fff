using System.Collections.Generic;



using SkiaSharp;

/// <summary>
/// Holds bar boxes plus guard, center and text positions for one symbol; the Ean13Barcode composite
/// path shifts all of these together.
/// </summary>
internal sealed class BarGroup
{
    private double originX;

    private double originY;

    private double guardStartX;

    private double guardEndX;

    private double centerStartX;

    private double centerEndX;

    private double textBaseline;

    private List<Bar> bars = new List<Bar>();

    internal List<Bar> GetBars()
    {
        return bars;
    }

    /// <summary>
    /// Returns only the right and bottom extents; the left and top of the first bar are not part of
    /// the result.
    /// </summary>
    internal BarMetrics GetSize()
    {
        //empty, return empty bounds
        if (bars.Count == 0) return default(BarMetrics);

        Bar first = bars[0];
        // Seeds the maxima from the first bar, so the loop starts at index 1.
        double right = first.GetX() + first.GetWidth();
        double bottom = first.GetY() + first.GetHeight();
        int count = bars.Count;

        for (int i = 1; i < count; i++)
        {
            if (bars[i].GetX() + bars[i].GetWidth() > right)
                right = bars[i].GetX() + bars[i].GetWidth();

            if (bars[i].GetY() + bars[i].GetHeight() > bottom)
                bottom = bars[i].GetY() + bars[i].GetHeight();
        }

        return new BarMetrics(right, bottom);
    }

    public double GetSupplementStart()
    {
        return originX;
    }

    public void SetSupplementStart(double value)
    {
        originX = value;
    }

    public double GetSupplementEnd()
    {
        return originY;
    }

    public void SetSupplementEnd(double value)
    {
        originY = value;
    }

    public double GetLeftGroupStart()
    {
        return guardStartX;
    }

    public void SetLeftGroupStart(double value)
    {
        guardStartX = value;
    }

    public double GetLeftGroupEnd()
    {
        return guardEndX;
    }

    public void SetLeftGroupEnd(double value)
    {
        guardEndX = value;
    }

    public double GetRightGroupStart()
    {
        return centerStartX;
    }

    public void SetRightGroupStart(double value)
    {
        centerStartX = value;
    }

    public double GetRightGroupEnd()
    {
        return centerEndX;
    }

    public void SetRightGroupEnd(double value)
    {
        centerEndX = value;
    }

    public double GetSymbolEnd()
    {
        return textBaseline;
    }

    public void SetSymbolEnd(double value)
    {
        textBaseline = value;
    }

    public BarGroup()
    {
    }
}

/// <summary>
/// The right and bottom extent of a symbol's bars.
/// </summary>
internal struct BarMetrics
{
    private double width;
    private double height;

    public BarMetrics(double width, double height)
    {
        this.width = width;
        this.height = height;
    }

    public double GetWidth() { return this.width; }
    public void SetWidth(double value) { this.width = value; }
    public double GetHeight() { return this.height; }
    public void SetHeight(double value) { this.height = value; }
}

/// <summary>
/// One bar or module of a symbol: its box, whether it is drawn (filled), and the colour of a
/// coloured cell (0 for the bar colour).
/// </summary>
internal sealed class Bar
{
    private double x, y, width, height;
    private bool filled = true;
    private uint color;

    internal Bar(double x, double y, double width, double height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    internal Bar(double x, double y, double width, double height, bool filled) : this(x, y, width, height) { this.filled = filled; }
    internal Bar(double x, double y, double width, double height, uint color) : this(x, y, width, height) { this.color = color; }

    internal double GetX() { return x; }
    internal void SetX(double value) { x = value; }
    internal double GetY() { return y; }
    internal void SetY(double value) { y = value; }
    internal double GetWidth() { return width; }
    internal void SetWidth(double value) { width = value; }
    internal double GetHeight() { return height; }
    internal void SetHeight(double value) { height = value; }
    internal bool IsFilled() { return filled; }
    internal uint GetColor() { return color; }
}
