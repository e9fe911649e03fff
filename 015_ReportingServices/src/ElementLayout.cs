/*
 * Holds layout measurements and a list of element boxes, and computes the far corner those boxes
 * reach. Callers fill the list through GetElements, which returns the live list, so ComputeBounds
 * reads its current contents. The scalar settings are stored as given, with no range checks, and
 * ComputeBounds does not use them.
 */
#region Imports

using System.Collections.Generic;

#endregion //Imports

internal sealed class ElementLayout
{

    #region Fields

    private double _width;
    private double _height;
    private double _originX;
    private double _originY;
    private double _spacing;
    private double _margin;
    private double _quietZone;
    private List<BoundingBox> _elements = new List<BoundingBox>();
    #endregion //Fields

    #region Constructors
    public ElementLayout()
    {
    }
    #endregion //Constructors

    #region Methods

    internal List<BoundingBox> GetElements()
    {
        return _elements;
    }

    internal Point2D ComputeBounds()
    {
        // With no boxes the result is default(Point2D).
        if (_elements.Count == 0)
        {
            return default(Point2D);
        }

        // The maxima start from the first box's right and bottom edges rather than from zero, so
        // the result is the largest X+Width and Y+Height over all boxes, even when every edge is
        // negative. Example: boxes (X 0, Y 0, W 10, H 5) and (8, 2, 4, 6) give (12, 8).
        BoundingBox first = _elements[0];
        double maxX = first.X + first.Width;
        double maxY = first.Y + first.Height;
        int count = _elements.Count;
        for (int i = 1; i < count; i++)
        {
            BoundingBox box = _elements[i];
            if (box.X + box.Width > maxX)
            {
                maxX = box.X + box.Width;
            }
            if (box.Y + box.Height > maxY)
            {
                maxY = box.Y + box.Height;
            }
        }
        return new Point2D(maxX, maxY);
    }

    public double GetWidth()
    {
        return _width;
    }

    public void SetWidth(double value)
    {
        _width = value;
    }

    public double GetHeight()
    {
        return _height;
    }

    public void SetHeight(double value)
    {
        _height = value;
    }

    public double GetOriginX()
    {
        return _originX;
    }

    public void SetOriginX(double value)
    {
        _originX = value;
    }

    public double GetOriginY()
    {
        return _originY;
    }

    public void SetOriginY(double value)
    {
        _originY = value;
    }

    public double GetSpacing()
    {
        return _spacing;
    }

    public void SetSpacing(double value)
    {
        _spacing = value;
    }

    public double GetMargin()
    {
        return _margin;
    }

    public void SetMargin(double value)
    {
        _margin = value;
    }

    public double GetQuietZone()
    {
        return _quietZone;
    }

    public void SetQuietZone(double value)
    {
        _quietZone = value;
    }

    #endregion //Methods
}
