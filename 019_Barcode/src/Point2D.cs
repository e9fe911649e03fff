using System.Diagnostics;


/// <summary>
/// This class represents a two dimensional vector.
/// </summary>
internal struct Point2D
{
    /// <summary>
    /// The X-value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double x;
    /// <summary>
    /// The Y-value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    double y;


    /// <summary>
    /// Value type, so assigning or passing a Point2D copies both coordinates and setters on a copy
    /// leave the original unchanged.
    /// </summary>
    public Point2D(double x, double y)
    {
        // Both fields must be assigned here because a struct constructor cannot return before
        // every field is set.
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Gets the X-value.
    /// </summary>
    public double GetX()
    {
        return x;
    }

    /// <summary>
    /// Sets the X-value.
    /// </summary>
    public void SetX(double value)
    {
        x = value;
    }
    /// <summary>
    /// Gets the Y-value.
    /// </summary>
    public double GetY()
    {
        return y;
    }

    /// <summary>
    /// Sets the Y-value.
    /// </summary>
    public void SetY(double value)
    {
        y = value;
    }

}
