/*
 * Mutable pair of doubles for a horizontal and a vertical position. As a struct it is copied on
 * assignment, so calling the setters on a copy leaves the original unchanged.
 */
namespace Neodynamic.SDK.Barcode;
internal struct Coordinate
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    double _X;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    double _Y;

    public Coordinate(double x, double y)
    {
        this._X = x;
        this._Y = y;
    }

    public double GetHorizontal()
    {
        return this._X;
    }

    public void SetHorizontal(double value)
    {
        this._X = value;
    }

    public double GetVertical()
    {
        return this._Y;
    }

    public void SetVertical(double value)
    {
        this._Y = value;
    }
}
