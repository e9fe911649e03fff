internal struct DecimalQuaternion
{
    private decimal w;
    private decimal x;
    private decimal y;
    private decimal z;

    public DecimalQuaternion(decimal d1, decimal d2, decimal d3, decimal d4)
    {
        this.w = d1;
        this.x = d2;
        this.y = d3;
        this.z = d4;
    }

    public decimal GetW()
    {
        return this.w;
    }

    public void SetW(decimal d)
    {
        this.w = d;
    }

    public decimal GetX()
    {
        return this.x;
    }

    public void SetX(decimal d)
    {
        this.x = d;
    }

    public decimal GetY()
    {
        return this.y;
    }

    public void SetY(decimal d)
    {
        this.y = d;
    }

    public decimal GetZ()
    {
        return this.z;
    }

    public void SetZ(decimal d)
    {
        this.z = d;
    }

    public static DecimalQuaternion FromDoubleBox(BoundingBox rectangleF)
    {
        // Each casting of double to decimal throws OverflowException for NaN, infinity, or values
        // beyond the decimal range.
        return new DecimalQuaternion((decimal)rectangleF.GetLeft(), (decimal)rectangleF.GetTop(), (decimal)rectangleF.GetWidth(), (decimal)rectangleF.GetHeight());
    }

    public static BoundingBox ToDoubleBox(DecimalQuaternion rectangleF)
    {
        // The fields go back in the same order they were taken in, so a round trip keeps left,
        // top, width and height in place.
        return new BoundingBox((double)rectangleF.GetW(), (double)rectangleF.GetX(), (double)rectangleF.GetY(), (double)rectangleF.GetZ());
    }
}
