/*
 * Holds a bar's position, size and kind, and turns them into one space-separated line of text.
 * Describe returns that line by calling FormatValues. The equality operators compare the kind and
 * all four coordinates exactly.
 */
using System.Globalization;
using System.Text;

internal sealed class BarSymbol : ElementBase
{
    /// <summary>
    /// Position and size stay zero until their setters are called.
    /// </summary>
    private double x = 0;
    private double y = 0;
    private double width = 0;
    private double height = 0;
    private BarKind kind;

    public double GetX()
    {
        return x;
    }

    public void SetX(double @value)
    {
        x = @value;
    }

    public double GetY()
    {
        return y;
    }

    public void SetY(double @value)
    {
        y = @value;
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double @value)
    {
        width = @value;
    }

    public double GetHeight()
    {
        return height;
    }

    public void SetHeight(double @value)
    {
        height = @value;
    }

    internal BarKind GetKind()
    {
        return kind;
    }

    internal void SetKind(BarKind @value)
    {
        kind = @value;
    }

    /// <summary>
    /// Numbers are written with the invariant culture, so the decimal separator is always a dot
    /// whatever the thread culture; for example x=1.5, y=2, width=0.5 gives "1.5 2 0.5" before the
    /// kind-dependent tail.
    /// </summary>
    protected internal string FormatValues()
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append(x.ToString(CultureInfo.InvariantCulture));
        strBuilder.Append(' ');
        strBuilder.Append(y.ToString(CultureInfo.InvariantCulture));
        strBuilder.Append(' ');
        strBuilder.Append(width.ToString(CultureInfo.InvariantCulture));

        // Only the Cmyk kind writes the height, followed by its own resource suffix; every other
        // kind leaves out the height and ends with a different suffix.
        if (GetKind() == BarKind.Cmyk)
        {
            strBuilder.Append(' ');
            strBuilder.Append(height.ToString(CultureInfo.InvariantCulture));
            strBuilder.Append(' ');
            strBuilder.Append(EmbeddedResourceStrings.GetString(821080196));
        }
        else
        {
            strBuilder.Append(' ');
            strBuilder.Append(EmbeddedResourceStrings.GetString(821080211));
        }

        return strBuilder.ToString();
    }

    protected internal override string Describe()
    {
        return FormatValues();
    }

    public static bool operator ==(BarSymbol @valuea, BarSymbol @valueb)
    {
        // Doubles are compared with exact ==, so values that differ only by rounding count as
        // unequal.
        return @valuea.GetKind() == @valueb.GetKind()
          && @valuea.GetX() == @valueb.GetX()
          && @valuea.GetY() == @valueb.GetY()
          && @valuea.GetWidth() == @valueb.GetWidth()
          && @valuea.GetHeight() == @valueb.GetHeight();
    }

    public static bool operator !=(BarSymbol @valuea, BarSymbol @valueb)
    {
        return !(@valuea == @valueb);
    }
}
