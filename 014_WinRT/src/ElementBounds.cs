/// <summary>
/// Mutable rectangle value with a visibility flag, read and written through paired getter and
/// setter methods; the four-argument constructor sets the flag to true. Union returns the smallest
/// rectangle covering both inputs: it takes the minimum of the left and top edges and the maximum
/// of the right and bottom edges. The right and bottom sums are converted to float before Max, so
/// those edges carry float precision. For example, (0,0,2,3) and (1,1,4,1) give right 5 and bottom
/// 3, so width 5 and height 3. The result is always visible, whatever the inputs' flags. Because
/// this is a struct, a copy changed through a setter must be stored back to affect a list element.
/// </summary>
internal struct ElementBounds
{
    private double left;
    private double top;
    private double width;
    private double height;
    private bool visible;

    public ElementBounds(double x, double y, double width, double height)
        : this(x, y, width, height, true)
    {
    }

    public ElementBounds(double x, double y, double width, double height, bool drawBars)
    {
        left = x;
        top = y;
        this.width = width;
        this.height = height;
        visible = drawBars;
    }

    public double Left()
    {
        return left;
    }

    public void Left(double value)
    {
        left = value;
    }

    public double Top()
    {
        return top;
    }

    public void Top(double value)
    {
        top = value;
    }

    public double Width()
    {
        return width;
    }

    public void Width(double value)
    {
        width = value;
    }

    public double Height()
    {
        return height;
    }

    public void Height(double value)
    {
        height = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void IsVisible(bool value)
    {
        visible = value;
    }


    public static ElementBounds Union(ElementBounds rcBounds1, ElementBounds rcBounds2)
    {
        double ccsx = System.Math.Min(rcBounds1.Left(), rcBounds2.Left());
        double ccex = System.Math.Max((float)(rcBounds1.Left() + rcBounds1.Width()), (float)(rcBounds2.Left() + rcBounds2.Width()));
        double ccsy = System.Math.Min(rcBounds1.Top(), rcBounds2.Top());
        double ccey = System.Math.Max((float)(rcBounds1.Top() + rcBounds1.Height()), (float)(rcBounds2.Top() + rcBounds2.Height()));
        return new ElementBounds(ccsx, ccsy, ccex - ccsx, ccey - ccsy);
    }

}
