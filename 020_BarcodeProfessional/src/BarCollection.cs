using System.Collections.Generic;

/// <summary>
/// The modules an encoder produces, plus the x positions that the text layout of EAN/UPC symbols
/// reads: where the left and right digit groups start and end, where the symbol ends, and where
/// an add-on starts and ends.
/// </summary>
internal sealed class BarCollection
{
	private List<ModuleRectangle> rectangles = new List<ModuleRectangle>();
	private double startPosition;
	private double endPosition;
	private double leftDigitsStart;
	private double leftDigitsEnd;
	private double rightDigitsStart;
	private double rightDigitsEnd;
	private double symbolEnd;

	internal List<ModuleRectangle> GetRectangles()
	{
		return rectangles;
	}

	/// <summary>
	/// Returns the lower-right extent (right, bottom) of all modules. An empty collection returns
	/// a zero size.
	/// </summary>
	internal SymbolMetrics GetSize()
	{
		if (rectangles.Count == 0)
		{
			return new SymbolMetrics();
		}
		ModuleRectangle module = rectangles[0];
		double right = module.GetLeft() + module.GetWidth();
		double bottom = module.GetTop() + module.GetHeight();
		for (int i = 1; i < rectangles.Count; i++)
		{
			module = rectangles[i];
			if (module.GetLeft() + module.GetWidth() > right)
			{
				right = module.GetLeft() + module.GetWidth();
			}
			if (module.GetTop() + module.GetHeight() > bottom)
			{
				bottom = module.GetTop() + module.GetHeight();
			}
		}
		return new SymbolMetrics(right, bottom);
	}

	public double GetStartPosition()
	{
		return startPosition;
	}

	public void SetStartPosition(double value)
	{
		startPosition = value;
	}

	public double GetEndPosition()
	{
		return endPosition;
	}

	public void SetEndPosition(double value)
	{
		endPosition = value;
	}

	public double GetLeftDigitsStart()
	{
		return leftDigitsStart;
	}

	public void SetLeftDigitsStart(double value)
	{
		leftDigitsStart = value;
	}

	public double GetLeftDigitsEnd()
	{
		return leftDigitsEnd;
	}

	public void SetLeftDigitsEnd(double value)
	{
		leftDigitsEnd = value;
	}

	public double GetRightDigitsStart()
	{
		return rightDigitsStart;
	}

	public void SetRightDigitsStart(double value)
	{
		rightDigitsStart = value;
	}

	public double GetRightDigitsEnd()
	{
		return rightDigitsEnd;
	}

	public void SetRightDigitsEnd(double value)
	{
		rightDigitsEnd = value;
	}

	public double GetSymbolEnd()
	{
		return symbolEnd;
	}

	public void SetSymbolEnd(double value)
	{
		symbolEnd = value;
	}
}
