using System;

/// <summary>
/// One module or bar of a symbol: its rectangle in the encoder's units, whether it is drawn
/// (Flag) and, for coloured symbols, its ARGB colour (Spacing). Ported from part 019's
/// BoundingBox, with the member names the encoders here use.
/// </summary>
internal struct BoundingBox
{
	public double X;
	public double Y;
	public double Width;
	public double Height;
	public bool Flag;
	public int Spacing;

	public BoundingBox(double x, double y, double width, double height)
		: this(x, y, width, height, false)
	{
	}

	public BoundingBox(double x, double y, double width, double height, bool flag)
	{
		X = x;
		Y = y;
		Width = width;
		Height = height;
		Flag = flag;
		Spacing = 0;
	}

	/// <summary>
	/// The int form carries a colour (ARGB) or a colour index instead of the flag.
	/// </summary>
	public BoundingBox(double x, double y, double width, double height, int spacing)
		: this(x, y, width, height, false)
	{
		Spacing = spacing;
	}

	public double get_X() { return X; }
	public void set_X(double value) { X = value; }
	public double get_Y() { return Y; }
	public void set_Y(double value) { Y = value; }
	public double get_Width() { return Width; }
	public double get_Height() { return Height; }
	public bool get_Flag() { return Flag; }
}
