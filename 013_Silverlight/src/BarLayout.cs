using System;
using System.Collections.Generic;

/// <summary>
/// Holds the list of rectangles for a symbol and the bar settings the encoders read.
/// </summary>
internal sealed class BarLayout
{
    #region Fields (8) 

    private List<BoundingRect> bars = new List<BoundingRect>();

    private double barWidth;

    private double barSpacing;

    private double fullBarHeight;

    private double halfBarHeight;

    private double trackHeight;

    private double trackOffset;

    private double pitch;

    #endregion Fields 

    #region Constructors (1) 

    public BarLayout()
    {
    }

    #endregion Constructors 

    #region Methods (9) 

    /// <summary>
    /// Returns the list itself, not a copy; callers add, replace and clear items in place.
    /// </summary>
    internal List<BoundingRect> Bars()
    {
        return bars;
    }

    /// <summary>
    /// An empty layout gives a default SizeD.
    /// </summary>
    internal SizeD ComputeBounds()
    {
        if (bars.Count == 0)
        {
            return new SizeD();
        }

        BoundingRect crBounds = bars[0];

        //fast way to calculate the Union of the all the rectangles...
        for (int count = bars.Count, idx = 1; idx < count; idx++)
        {
            crBounds = BoundingRect.Union(crBounds, bars[idx]);
        }

        // The union's width and height fields are read as its right and bottom edges, so
        // subtracting the left and top gives the size.
        return new SizeD(crBounds.GetWidth() - crBounds.GetLeft(), crBounds.GetHeight() - crBounds.GetTop());
    }

    public double BarWidth
    {
        get
        { return barWidth; }
        set
        { barWidth = value; }
    }

    public double BarSpacing
    {
        get
        { return barSpacing; }
        set
        { barSpacing = value; }
    }

    public double FullBarHeight
    {
        get
        { return fullBarHeight; }
        set
        { fullBarHeight = value; }
    }

    public double HalfBarHeight
    {
        get
        { return halfBarHeight; }
        set
        { halfBarHeight = value; }
    }
    public double TrackHeight
    {
        get
        { return trackHeight; }
        set
        { trackHeight = value; }
    }

    public double TrackOffset
    {
        get
        { return trackOffset; }
        set
        { trackOffset = value; }
    }

    public double Pitch
    {
        get
        { return pitch; }
        set
        { pitch = value; }
    }

    #endregion Methods 
}
