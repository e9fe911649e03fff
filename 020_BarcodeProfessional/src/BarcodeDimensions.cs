/*
 * Holds a width and a height and appends them, with the height also negated, to the base element's
 * text as three lines built from fixed resource fragments, followed by a closing fragment.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class BarcodeDimensions : BarcodeElement
{
    private double width;
    private double height;

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public double GetHeight()
    {
        return height;
    }

    public void SetHeight(double value)
    {
        height = value;
    }

    protected internal override string ReadText()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(base.ReadText());
        sb.Append(Environment.NewLine);
        sb.Append(ResourceStrings.GetString(2108222432));
        // InvariantCulture keeps the decimal separator a period whatever the thread culture, so
        // 1.5 is never written as "1,5".
        sb.Append(height.ToString(CultureInfo.InvariantCulture));
        sb.Append(ResourceStrings.GetString(2108222441));
        sb.Append(Environment.NewLine);
        sb.Append(width.ToString(CultureInfo.InvariantCulture));
        sb.Append(ResourceStrings.GetString(2108222456));
        sb.Append(Environment.NewLine);
        sb.Append(ResourceStrings.GetString(2108222432));
        // The height appears twice, once as is and once negated; for a height of 10 the third line
        // carries -10.
        sb.Append((-height).ToString(CultureInfo.InvariantCulture));
        sb.Append(ResourceStrings.GetString(2108222441));
        sb.Append(Environment.NewLine);
        sb.Append(ResourceStrings.GetString(2108222409));
        return sb.ToString();
    }
}
