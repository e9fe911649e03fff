namespace Neodynamic.SDK.Barcode;

/// <summary>
/// The extent of an encoded symbol (the right and bottom edges of its bars, in inches), as
/// BarCollection.GetSize gives it.
/// </summary>
internal struct SymbolSize
{
	private double width;
	private double height;

	public SymbolSize(double width, double height)
	{
		this.width = width;
		this.height = height;
	}

	public double GetWidth() { return width; }
	public void SetWidth(double value) { width = value; }
	public double GetHeight() { return height; }
	public void SetHeight(double value) { height = value; }

	// the names the sizing code of BarcodeProfessional and the EAN/UPC encoders use
	public double GetX() { return width; }
	public double GetY() { return height; }
	public void SetY(double value) { height = value; }
}
