/*
 * Collects the rectangles that make up one symbol, and holds guard and supplement x positions that
 * it stores but never reads itself. Encoders add to, replace or clear the list that Bars() returns
 * in place. ComputeBounds then reports the size of the union of every rectangle.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the list of rectangles for a symbol and the guard and supplement x positions that the
/// EAN/UPC encoders record for the renderer.
/// </summary>
internal sealed class BarLayout
{
    #region Fields (8) 

    /// <summary>
    /// Bars() hands out this list itself, so callers that add, replace or clear entries change the
    /// layout directly.
    /// </summary>
    private List<BoundingRect> bars = new List<BoundingRect>();

    private double supplementEnd;

    private double supplementStart;

    private double leftGuardEnd;

    private double middleGuardStart;

    private double middleGuardEnd;

    private double rightGuardStart;

    private double rightGuardEnd;

    #endregion Fields 

    #region Constructors (1) 

    public BarLayout()
    {
    }

    #endregion Constructors 

    #region Methods (9) 

    internal List<BoundingRect> Bars()
    {
        return bars;
    }

    /// <summary>
    /// Unions the rectangles one by one, starting from the first, and returns only the union's
    /// width and height, not its position. For example, rectangles spanning x 2..4 and 6..10 give a
    /// width of 8. An empty list gives a default SizeD.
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

        return new SizeD(crBounds.GetWidth(), crBounds.GetHeight());
    }

    public double GetSupplementEnd()
    {
        return supplementEnd;
    }

    public void SetSupplementEnd(double value)
    {
        supplementEnd = value;
    }

    public double GetSupplementStart()
    {
        return supplementStart;
    }

    public void SetSupplementStart(double value)
    {
        supplementStart = value;
    }

    public double GetLeftGuardEnd()
    {
        return leftGuardEnd;
    }

    public void SetLeftGuardEnd(double value)
    {
        leftGuardEnd = value;
    }

    public double GetMiddleGuardStart()
    {
        return middleGuardStart;
    }

    public void SetMiddleGuardStart(double value)
    {
        middleGuardStart = value;
    }

    public double GetMiddleGuardEnd()
    {
        return middleGuardEnd;
    }

    public void SetMiddleGuardEnd(double value)
    {
        middleGuardEnd = value;
    }

    public double GetRightGuardStart()
    {
        return rightGuardStart;
    }

    public void SetRightGuardStart(double value)
    {
        rightGuardStart = value;
    }

    public double GetRightGuardEnd()
    {
        return rightGuardEnd;
    }

    public void SetRightGuardEnd(double value)
    {
        rightGuardEnd = value;
    }

    #endregion Methods 
}
