using System.Diagnostics;

/// <summary>
/// A width and height in inches (a symbol's extent). Being a struct, it is copied on assignment,
/// so setters on a copy do not change the original.
/// </summary>
internal struct SymbolMetrics
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double width;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double height;

	public SymbolMetrics(double width, double height)
	{
		this.width = width;
		this.height = height;
	}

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
}
