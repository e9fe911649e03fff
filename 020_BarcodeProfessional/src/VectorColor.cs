using System.Globalization;
using System.Text;

/// <summary>Whether an EPS colour is written as RGB (three values) or CMYK (four).</summary>
internal enum ColorMode
{
    Rgb,
    Cmyk
}

/// <summary>
/// An EPS colour command: red, green, blue (or cyan, magenta, yellow, black) as fractions 0..1,
/// then the colour operator of its mode.
/// </summary>
internal sealed class VectorColor : TextBuffer
{
    private double redOrCyan;
    private double greenOrMagenta;
    private double blueOrYellow;
    private double black;
    private ColorMode colorMode;

    public void SetRedOrCyan(double value)
    {
        redOrCyan = value;
    }

    public void SetGreenOrMagenta(double value)
    {
        greenOrMagenta = value;
    }

    public void SetBlueOrYellow(double value)
    {
        blueOrYellow = value;
    }

    public void SetBlack(double value)
    {
        black = value;
    }

    internal ColorMode GetColorMode()
    {
        return colorMode;
    }

    internal void SetColorMode(ColorMode value)
    {
        colorMode = value;
    }

    /// <summary>
    /// Black is written only in CMYK mode. Invariant culture keeps '.' as the decimal mark.
    /// </summary>
    protected internal override string ReadText()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(redOrCyan.ToString(CultureInfo.InvariantCulture));
        sb.Append(' ');
        sb.Append(greenOrMagenta.ToString(CultureInfo.InvariantCulture));
        sb.Append(' ');
        sb.Append(blueOrYellow.ToString(CultureInfo.InvariantCulture));
        if (colorMode == ColorMode.Cmyk)
        {
            sb.Append(' ');
            sb.Append(black.ToString(CultureInfo.InvariantCulture));
            sb.Append(' ');
            sb.Append(ResourceStrings.GetString(-1988606709));
        }
        else
        {
            sb.Append(' ');
            sb.Append(ResourceStrings.GetString(-1988606690));
        }
        return sb.ToString();
    }

    public static bool operator ==(VectorColor a, VectorColor b)
    {
        // Every field is compared with exact double equality, so values that differ only by
        // rounding are unequal.
        return a.colorMode == b.colorMode && a.redOrCyan == b.redOrCyan && a.greenOrMagenta == b.greenOrMagenta
            && a.blueOrYellow == b.blueOrYellow && a.black == b.black;
    }

    public static bool operator !=(VectorColor a, VectorColor b)
    {
        return !(a == b);
    }
}
