/// <summary>
/// Holds four decimal edge values with get and set pairs, and converts to and from Rect2 by
/// position only; the double-to-decimal casts throw OverflowException for NaN, infinity or
/// out-of-range doubles.
/// </summary>
internal struct DecimalMargins
{
    private decimal left;
    private decimal top;
    private decimal right;
    private decimal bottom;
    public DecimalMargins(decimal left, decimal top, decimal right, decimal bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }
    public decimal GetLeft()
    {
        return this.left;
    }
    public void SetLeft(decimal value)
    {
        this.left = value;
    }
    public decimal GetTop()
    {
        return this.top;
    }
    public void SetTop(decimal value)
    {
        this.top = value;
    }
    public decimal GetRight()
    {
        return this.right;
    }
    public void SetRight(decimal value)
    {
        this.right = value;
    }
    public decimal GetBottom()
    {
        return this.bottom;
    }
    public void SetBottom(decimal value)
    {
        this.bottom = value;
    }


    /// <summary>
    /// X, Y, Width and Height go straight into left, top, right and bottom, so Rect2(10, 20, 100,
    /// 50) gives right 100 and bottom 50, not 110 and 70.
    /// </summary>
    public static DecimalMargins FromDoubleMargins(Rect2 r)
    {
        return new DecimalMargins((decimal)r.GetX(), (decimal)r.GetY(), (decimal)r.GetWidth(), (decimal)r.GetHeight());
    }

    public static Rect2 ToDoubleMargins(DecimalMargins m)
    {
        return new Rect2((double)m.GetLeft(), (double)m.GetTop(), (double)m.GetRight(), (double)m.GetBottom());
    }
}
