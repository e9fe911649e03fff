/*
 * Collects the rectangles of a drawn barcode in one list and keeps seven position values that
 * encoders record while drawing, such as where guards and supplements start and end. Encoders add
 * to and clear the list directly through GetBars, and GetBounds merges whatever is in it into one
 * overall size. Each position value has a getter and a setter that share one method name.
 */
using Neodynamic.WinRT;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Imitates a RectangularClip-like structure
/// </summary>
internal sealed class BarLayout
{
    /// <summary>
    /// GetBars returns this list itself, so callers' adds, clears and replacements change this
    /// layout.
    /// </summary>
    private System.Collections.Generic.List<ElementBounds> omClips = new System.Collections.Generic.List<ElementBounds>();
    private double m_omLeft;
    private double m_omRight;
    private double m_omTop;
    private double m_omBottom;
    private double m_omBottomMost;
    private double m_omRightMost;
    private double m_omTotalXdims;

    public BarLayout()
    {
    }

    internal System.Collections.Generic.List<ElementBounds> GetBars()
    {
        return this.omClips;
    }

    internal BarcodeBounds GetBounds()
    {
        // With no elements there is nothing to merge, so the default BarcodeBounds is returned.
        if (this.omClips.Count == 0)
        {
            return default(BarcodeBounds);
        }

        ElementBounds clip = this.omClips[0];
        // Merges every element into one rectangle; the size is that rectangle's width and height.
        for (int i = 1, loopTo = this.omClips.Count; i < loopTo; i++)
            clip = ElementBounds.Union(clip, this.omClips[i]);
        return new BarcodeBounds(clip.Width(), clip.Height());
    }

    public double MinX()
    {
        return this.m_omLeft;
    }

    public void MinX(double value)
    {
        this.m_omLeft = value;
    }

    /// <summary>
    /// The MinY pair reads and writes m_omRight; each pair below likewise maps to a single field
    /// whose name differs from the method's.
    /// </summary>
    public double MinY()
    {
        return this.m_omRight;
    }

    public void MinY(double value)
    {
        this.m_omRight = value;
    }

    public double MaxX()
    {
        return this.m_omTop;
    }

    public void MaxX(double value)
    {
        this.m_omTop = value;
    }

    public double MaxY()
    {
        return this.m_omBottom;
    }

    public void MaxY(double value)
    {
        this.m_omBottom = value;
    }

    public double CenterX()
    {
        return this.m_omRightMost;
    }

    public void CenterX(double value)
    {
        this.m_omRightMost = value;
    }

    public double CenterY()
    {
        return this.m_omBottomMost;
    }

    public void CenterY(double value)
    {
        this.m_omBottomMost = value;
    }

    public double Offset()
    {
        return this.m_omTotalXdims;
    }

    public void Offset(double value)
    {
        this.m_omTotalXdims = value;
    }
}
