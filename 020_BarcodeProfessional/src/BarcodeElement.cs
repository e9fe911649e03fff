using System;
using System.Text;
using System.Globalization;

/// <summary>
/// An EPS document element placed at a point; its text is "x y" plus the element's operator.
/// </summary>
internal abstract class BarcodeElement : TextBuffer
{
    private double x;
    private double y;

    public double GetX()
    {
        return x;
    }

    public void SetX(double value)
    {
        x = value;
    }

    public double GetY()
    {
        return y;
    }

    public void SetY(double value)
    {
        y = value;
    }

    protected internal override string ReadText()
    {
        StringBuilder text = new StringBuilder();
        text.Append(x.ToString(CultureInfo.InvariantCulture));
        text.Append(' ');
        text.Append(y.ToString(CultureInfo.InvariantCulture));
        // Every coordinate is written with invariant-culture numbers and a space between X and Y,
        // so the output does not depend on the local decimal separator.
        text.Append(ResourceStrings.GetString(-1988572304));
        return text.ToString();
    }
}
