/// <summary>
/// Stores a rectangle's left, top, width and height as decimals and converts to and from
/// BarRectangle2, which holds doubles. As a struct it is copied on assignment, so calling a setter
/// on a copy leaves the original unchanged. FromBarElement casts each double to decimal, which
/// throws OverflowException for NaN, infinities or magnitudes outside decimal's range. ToBarElement
/// casts back, which can round decimals carrying more digits than a double keeps.
/// </summary>
internal struct DecimalRectangle
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    decimal _x;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    decimal _y;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    decimal _width;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    decimal _height;

    public DecimalRectangle(decimal x, decimal y, decimal width, decimal height)
    {
        _x = x;
        _y = y;
        _width = width;
        _height = height;
    }

    public decimal GetLeft()
    {
        return _x;
    }

    public void SetLeft(decimal value)
    {
        _x = value;
    }

    public decimal GetTop()
    {
        return _y;
    }

    public void SetTop(decimal value)
    {
        _y = value;
    }

    public decimal GetWidth()
    {
        return _width;
    }

    public void SetWidth(decimal value)
    {
        _width = value;
    }

    public decimal GetHeight()
    {
        return _height;
    }

    public void SetHeight(decimal value)
    {
        _height = value;
    }

    //conversions
    public static DecimalRectangle FromBarElement(BarRectangle2 rect)
    {
        return new DecimalRectangle((decimal)rect.GetLeft(), (decimal)rect.GetTop(), (decimal)rect.GetWidth(), (decimal)rect.GetHeight());
    }

    public static BarRectangle2 ToBarElement(DecimalRectangle rects)
    {
        return new BarRectangle2((double)rects.GetLeft(), (double)rects.GetTop(), (double)rects.GetWidth(), (double)rects.GetHeight());
    }
}
