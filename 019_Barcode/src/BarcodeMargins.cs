/*
 * Holds four decimal edge values for a barcode and converts them to and from the double-based
 * BoundingBox. FromBounds puts the box's width and height in the right and bottom slots. ToBounds
 * passes right and bottom back as the box's third and fourth constructor arguments, so a round
 * trip keeps both values in the same positions.
 */
using Neodynamic.Web.MVC.Barcode;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// As a struct it is copied on assignment and return, so calling a setter on a copy leaves the
/// original unchanged.
/// </summary>
internal struct BarcodeMargins
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal top;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal right;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal bottom;
    public BarcodeMargins(decimal left, decimal top, decimal right, decimal bottom)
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

    public static BarcodeMargins FromBounds(BoundingBox bounds)
    {
        // The explicit double-to-decimal casts throw OverflowException for NaN, infinity or values
        // beyond decimal's range.
        return new BarcodeMargins((decimal) bounds.Left(), (decimal) bounds.Top(), (decimal) bounds.Width(), (decimal) bounds.Height());
    }

    public static BoundingBox ToBounds(BarcodeMargins margins)
    {
        // Decimal-to-double casts may round values that need more precision than double holds.
        return new BoundingBox((double) margins.GetLeft(), (double) margins.GetTop(), (double) margins.GetRight(), (double) margins.GetBottom());
    }
}
