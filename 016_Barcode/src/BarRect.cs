namespace Neodynamic.SDK.Barcode;

/// <summary>
/// One rectangle (a bar or a module) of an encoded symbol, in inches from the symbol's top-left
/// corner. The flag marks a dark (or, for the dot shapes, a round) module; a colour is given as an
/// ARGB value by the colour symbologies (Pharmacode 2D), and then the flag is false. A value type,
/// as the sibling product's bar rectangle (part 001): a copy taken from a list is changed and
/// stored back.
/// </summary>
internal struct BarRect
{
	private double left;
	private double top;
	private double width;
	private double height;
	private bool dark;
	private int color;

	public BarRect(double left, double top, double width, double height)
		: this(left, top, width, height, true)
	{
	}

	public BarRect(double left, double top, double width, double height, bool dark)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		this.dark = dark;
		this.color = 0;
	}

	public BarRect(double left, double top, double width, double height, int color)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		this.dark = false;
		this.color = color;
	}

	public double GetX() { return left; }
	public void SetX(double value) { left = value; }
	public double GetY() { return top; }
	public void SetY(double value) { top = value; }
	public double GetWidth() { return width; }
	public void SetWidth(double value) { width = value; }
	public double GetHeight() { return height; }
	public void SetHeight(double value) { height = value; }
	public bool IsDark() { return dark; }
	public int GetColor() { return color; }
	public int GetColorIndex() { return color; }
	public void SetColorIndex(int value) { color = value; }
}
