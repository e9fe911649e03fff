using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// What an encoder produces: its bars, and for EAN/UPC the positions (inches) where the human-
/// readable digits start and end on either side of the centre guard and where the symbol ends,
/// which BarcodeRenderer uses to place the digits. Ported from the sibling product's bar layer
/// (part 001's BarLayer); the encoders call the members by the second set of names.
/// </summary>
internal sealed class BarCollection
{
	private List<BarRect> bars = new List<BarRect>();
	private double firstStart;
	private double firstEnd;
	private double leftDataStart;
	private double leftDataEnd;
	private double rightDataStart;
	private double rightDataEnd;
	private double symbolEnd;

	public BarCollection()
	{
	}

	internal List<BarRect> GetBars()
	{
		return bars;
	}

	/// <summary>
	/// The right and bottom edges of all bars; an empty collection gives a zero size.
	/// </summary>
	internal SymbolSize GetSize()
	{
		if (bars.Count == 0)
		{
			return new SymbolSize();
		}
		double right = bars[0].GetX() + bars[0].GetWidth();
		double bottom = bars[0].GetY() + bars[0].GetHeight();
		for (int i = 1; i < bars.Count; i++)
		{
			if (bars[i].GetX() + bars[i].GetWidth() > right)
			{
				right = bars[i].GetX() + bars[i].GetWidth();
			}
			if (bars[i].GetY() + bars[i].GetHeight() > bottom)
			{
				bottom = bars[i].GetY() + bars[i].GetHeight();
			}
		}
		return new SymbolSize(right, bottom);
	}

	public double GetLeftDataStart() { return leftDataStart; }
	public double GetLeftDataEnd() { return leftDataEnd; }
	public double GetRightDataStart() { return rightDataStart; }
	public double GetRightDataEnd() { return rightDataEnd; }
	public double GetSymbolEnd() { return symbolEnd; }

	internal List<BarRect> GetItems() { return bars; }
	internal List<BarRect> GetShapes() { return bars; }
	internal SymbolSize GetSymbolSize() { return GetSize(); }
	public double GetFirstStart() { return firstStart; }
	public void SetFirstStart(double value) { firstStart = value; }
	public double GetFirstEnd() { return firstEnd; }
	public void SetFirstEnd(double value) { firstEnd = value; }
	public void SetLeftDataStart(double value) { leftDataStart = value; }
	public void SetLeftDataEnd(double value) { leftDataEnd = value; }
	public void SetRightDataStart(double value) { rightDataStart = value; }
	public void SetRightDataEnd(double value) { rightDataEnd = value; }
	public void SetSymbolEnd(double value) { symbolEnd = value; }
}
