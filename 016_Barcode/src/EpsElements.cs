using System;
using System.Globalization;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The colour model of an EPS document: RGB, or CMYK when EpsCmykBarcodeColors are given.
/// </summary>
internal enum ColorModel
{
	Rgb,
	Cmyk
}

/// <summary>
/// One piece of PostScript in an EPS document that SymbolLayout writes, one element after another:
/// the plain element carries its text as it is (a fill, a rotation, a translation); the shapes
/// override BuildMarkup. The PostScript operators are read from the hidden string table, as the
/// shapes of this part do.
/// </summary>
internal class LayoutElement
{
	private string content = string.Empty;

	public string GetContent()
	{
		return content;
	}

	public void SetContent(string value)
	{
		content = value;
	}

	protected internal virtual string BuildMarkup()
	{
		return content;
	}

	protected static string Format(double value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}
}

/// <summary>
/// A rectangle path (points, y up) that the next element fills: a move to the lower-left corner,
/// then the four edges as relative lines, as HexagonShape draws its cells.
/// </summary>
internal sealed class EpsRectangle : LayoutElement
{
	private double x;
	private double y;
	private double width;
	private double height;

	public void SetX(double value) { x = value; }
	public void SetY(double value) { y = value; }
	public void SetWidth(double value) { width = value; }
	public void SetHeight(double value) { height = value; }

	protected internal override string BuildMarkup()
	{
		StringBuilder markup = new StringBuilder();
		markup.Append(Format(x)).Append(' ').Append(Format(y)).Append(ResourceStrings.GetString(-1709367870)).Append(Environment.NewLine);
		markup.Append(Format(width)).Append(' ').Append(Format(0d)).Append(ResourceStrings.GetString(-1709367879)).Append(Environment.NewLine);
		markup.Append(Format(0d)).Append(' ').Append(Format(height)).Append(ResourceStrings.GetString(-1709367879)).Append(Environment.NewLine);
		markup.Append(Format(-width)).Append(' ').Append(Format(0d)).Append(ResourceStrings.GetString(-1709367879)).Append(Environment.NewLine);
		markup.Append(ResourceStrings.GetString(-1709367911));
		return markup.ToString();
	}
}

/// <summary>
/// A closed polygon path (points, y up) that the next element fills: the DIN SPEC corner mark.
/// </summary>
internal sealed class EpsPath : LayoutElement
{
	private Coordinate[] points = new Coordinate[0];

	public void SetPoints(Coordinate[] value)
	{
		points = value;
	}

	protected internal override string BuildMarkup()
	{
		StringBuilder markup = new StringBuilder();
		for (int i = 0; i < points.Length; i++)
		{
			if (i == 0)
			{
				markup.Append(Format(points[0].GetHorizontal())).Append(' ').Append(Format(points[0].GetVertical())).Append(ResourceStrings.GetString(-1709367870));
			}
			else
			{
				markup.Append(Format(points[i].GetHorizontal() - points[i - 1].GetHorizontal())).Append(' ').Append(Format(points[i].GetVertical() - points[i - 1].GetVertical())).Append(ResourceStrings.GetString(-1709367879));
			}
			markup.Append(Environment.NewLine);
		}
		markup.Append(ResourceStrings.GetString(-1709367911));
		return markup.ToString();
	}
}

/// <summary>
/// The MaxiCode finder: three dark rings about the symbol's centre (14.5 cell widths across, 8.5
/// rows and 8 side heights down from the top-left corner given here, y up), with the outer
/// diameters and ring width the bitmap renderer draws (BarcodeRenderer.DrawMaxiCodeBullseye).
/// Each ring is a circle path (the circle operator of PositionedRectangle) stroked at the ring
/// width.
/// </summary>
internal sealed class EpsBullseye : LayoutElement
{
	private double x;
	private double y;

	public void SetX(double value) { x = value; }
	public void SetY(double value) { y = value; }

	protected internal override string BuildMarkup()
	{
		double hexagonWidth = 0.03464567;
		double rowHeight = 0.040157482;
		double slant = hexagonWidth / 2.0 * Math.Sin(0.5235987755982988);
		double sideHeight = rowHeight - 2.0 * slant;
		double centerX = x + UnitConverter.InchesToPoints(14.5 * hexagonWidth);
		double centerY = y - UnitConverter.InchesToPoints(8.5 * rowHeight + 8.0 * sideHeight);
		double ringWidth = UnitConverter.InchesToPoints(0.026377954);
		double[] outerDiameters = { 0.3047244, 0.1992126, 0.09291339 };
		StringBuilder markup = new StringBuilder();
		markup.Append(Format(ringWidth)).Append(ResourceStrings.EpsOperators);
		foreach (double diameter in outerDiameters)
		{
			double radius = UnitConverter.InchesToPoints(diameter) / 2.0 - ringWidth / 2.0;
			markup.Append(Environment.NewLine);
			markup.Append(Format(centerX + radius)).Append(' ').Append(Format(centerY)).Append(ResourceStrings.GetString(-1709367870)).Append(Environment.NewLine);
			markup.Append(Format(centerX)).Append(' ').Append(Format(centerY)).Append(' ').Append(Format(radius)).Append(ResourceStrings.GetString(-1709337338)).Append(Environment.NewLine);
			markup.Append(ResourceStrings.EpsOperators);
		}
		return markup.ToString();
	}
}

/// <summary>
/// Sets the colour of what follows: red, green and blue (0 to 1) in the RGB model, or cyan,
/// magenta, yellow and black in the CMYK one.
/// </summary>
internal sealed class EpsColorOperator : LayoutElement
{
	private ColorModel colorModel;
	private double redCyan;
	private double greenMagenta;
	private double blueYellow;
	private double black;

	public void SetColorModel(ColorModel value) { colorModel = value; }
	public void SetRedCyan(double value) { redCyan = value; }
	public void SetGreenMagenta(double value) { greenMagenta = value; }
	public void SetBlueYellow(double value) { blueYellow = value; }
	public void SetBlack(double value) { black = value; }

	protected internal override string BuildMarkup()
	{
		StringBuilder markup = new StringBuilder();
		markup.Append(Format(redCyan)).Append(' ').Append(Format(greenMagenta)).Append(' ').Append(Format(blueYellow));
		if (colorModel == ColorModel.Cmyk)
		{
			markup.Append(' ').Append(Format(black));
		}
		markup.Append(ResourceStrings.EpsOperators);
		return markup.ToString();
	}
}
