/// <summary>
/// A value type holding a width and a height as doubles, read and changed through get and set
/// methods with no checks.
/// </summary>
internal struct SizeD
{
	public SizeD(double width, double height)
	{
		this.width = width;
		this.height = height;
	}

	public double GetWidth()
	{
		return this.width;
	}

	public void SetWidth(double value)
	{
		this.width = value;
	}

	public double GetHeight()
	{
		return this.height;
	}

	public void SetHeight(double value)
	{
		this.height = value;
	}

	private double width;

	private double height;
}
