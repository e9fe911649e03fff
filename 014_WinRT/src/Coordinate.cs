/// <summary>
/// A plain mutable pair of integer X and Y values, both set by the constructor.
/// </summary>
internal struct Coordinate
{
    public int X;
    public int Y;

    public Coordinate(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }
}
