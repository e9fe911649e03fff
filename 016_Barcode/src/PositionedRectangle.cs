/*
 * BuildMarkup derives a centre and radius from the stored sizes and overwrites Width and Height
 * with the centre before the base markup is built. It then appends the centre and radius on a new
 * line, with numbers written in invariant culture.
 */
using System;
using System.Globalization;
using System.Text;
namespace Neodynamic.SDK.Barcode;

internal sealed class PositionedRectangle : DimensionedBarcode
{
    private double _Height2;
    private double _Width2;

    public double GetHeight2()
    {
        return this._Height2;
    }

    public void SetHeight2(double value)
    {
        this._Height2 = value;
    }

    public double GetWidth2()
    {
        return this._Width2;
    }

    public void SetWidth2(double value)
    {
        this._Width2 = value;
    }

    protected internal override string BuildMarkup()
    {
        // With Width 10 and Height2 4, centerX is 12 and the radius is 2. Because Width is then
        // set to 12, a second call gives a centerX of 14.
        double centerY = GetHeight() + GetWidth2() / 2d;
        double centerX = GetWidth() + GetHeight2() / 2d;
        double radius = GetHeight2() / 2d;
        StringBuilder markup = new StringBuilder();

        SetWidth(centerX);
        SetHeight(centerY);

        markup.Append(base.BuildMarkup());
        markup.Append(Environment.NewLine);
        markup.Append(centerX.ToString(CultureInfo.InvariantCulture));
        markup.Append(' ');
        markup.Append(centerY.ToString(CultureInfo.InvariantCulture));
        markup.Append(' ');
        markup.Append(radius.ToString(CultureInfo.InvariantCulture));
        markup.Append(ResourceStrings.bqj(-1709337338));

        return markup.ToString();
    }
}
