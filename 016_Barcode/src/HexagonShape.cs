/*
 * Emits path text for one hexagon, placed from the inherited width and height values plus margins
 * and the Y offset. Cell size comes from fixed inch values converted to points. When the options
 * request structured append, the cells are smaller and small margins are added. Every number is
 * formatted with the invariant culture, so the decimal separator is a period whatever the thread
 * culture.
 */
using System;
namespace Neodynamic.SDK.Barcode;

internal sealed class HexagonShape : DimensionedBarcode
{
	private RenderOptions options;

	private double offsetX;

	private double offsetY;

	public HexagonShape(RenderOptions options)
	{
		this.options = options;
	}

	public double GetOffsetX()
	{
		return this.offsetX;
	}

	public void SetOffsetX(double offsetX)
	{
		this.offsetX = offsetX;
	}

	public double GetOffsetY()
	{
		return this.offsetY;
	}

	public void SetOffsetY(double offsetY)
	{
		this.offsetY = offsetY;
	}

	protected internal override string BuildMarkup()
	{
		double hexWidth = UnitConverter.InchesToPoints(0.0346456693);
		double hexHeight = UnitConverter.InchesToPoints(0.0401574803);
		double marginX = 0.0;
		double marginY = 0.0;
		if (this.options.GetMaxiCodeStructuredAppend())
		{
			hexWidth = UnitConverter.InchesToPoints(0.029515748843550682);
			hexHeight = UnitConverter.InchesToPoints(0.03280840069055557);
			marginX = UnitConverter.InchesToPoints(0.003279527649283409);
			marginY = UnitConverter.InchesToPoints(0.0032808398827910423);
		}
		// 0.5235987755982988 is π/6, so the sine is 0.5 and slantHeight is hexWidth / 4.
		// sideHeight is what remains of hexHeight for the two upright sides: hexWidth 2 gives a
		// slant of 0.5, and hexHeight 2.4 then leaves a sideHeight of 1.4.
		double slantHeight = hexWidth / 2.0 * Math.Sin(0.5235987755982988);
		double sideHeight = hexHeight - 2.0 * slantHeight;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// GetWidth() and GetHeight() serve here as the cell's position rather than a size; the
		// path starts half a cell to the right of it.
		double value = this.GetWidth() + marginX + hexWidth / 2.0;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = this.GetHeight() + marginY + this.GetOffsetY();
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367870));
		stringBuilder.Append(Environment.NewLine);
		// The following pairs step through the outline with y steps of -slantHeight, -sideHeight,
		// -slantHeight, +slantHeight and +sideHeight. The three slanted pairs have x steps of
		// +hexWidth/2, then -hexWidth/2 twice, and each pair ends with the same resource text and
		// a newline.
		value = hexWidth / 2.0;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = -slantHeight;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367879));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709367888));
		value = -sideHeight;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367879));
		stringBuilder.Append(Environment.NewLine);
		value = -hexWidth / 2.0;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		value = -slantHeight;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367879));
		stringBuilder.Append(Environment.NewLine);
		value = -hexWidth / 2.0;
		stringBuilder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		stringBuilder.Append(slantHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367879));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709367888));
		stringBuilder.Append(sideHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(-1709367879));
		stringBuilder.Append(Environment.NewLine);
		stringBuilder.Append(ResourceStrings.GetString(-1709367911));
		return stringBuilder.ToString();
	}
}
