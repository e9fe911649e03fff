/// <summary>
/// Lays out a QR code through the base class, then moves every item 5 ratio units right and down
/// and puts a one-unit frame around it. The four frame lines are inserted at the front of the item
/// list.
/// </summary>
internal sealed class FramedBarcode : QrCodeBarcode
{
	internal override void ResetElements()
	{
		base.ResetElements();

		// Bounds are taken before the shift, so the frame sizes come from the unshifted symbol.
		Point2D size = this.EnsureElements().ComputeBounds();

		int i;
		double ofX = GetRatio() * 5d;
		int iCount = this.EnsureElements().GetItems().Count;

		for (i = 0; i < iCount; i++)
		{
			Rect2 t = this.EnsureElements().GetItems()[i];

			this.EnsureElements().GetItems()[i] = new Rect2(t.GetX() + ofX, t.GetY() + ofX, t.GetWidth(), t.GetHeight(), t.GetHasIndex());
		}

		Rect2 newLine;
		// Example with ratio 2 and bounds 50 by 50: the items move by 10, the top and bottom lines
		// are 70 wide at y 0 and y 68, and the side lines at x 0 and x 68 run from y 2 with height
		// 66.
		newLine = new Rect2(0d, size.GetCoordY() + (GetRatio() * 9d), size.GetCoordX() + (GetRatio() * 10d), GetRatio());
		this.EnsureElements().GetItems().Insert(0, newLine);

		newLine = new Rect2(size.GetCoordX() + (GetRatio() * 9d), GetRatio(), GetRatio(), size.GetCoordY() + (GetRatio() * 8d));
		this.EnsureElements().GetItems().Insert(0, newLine);

		newLine = new Rect2(0d, GetRatio(), GetRatio(), size.GetCoordY() + (GetRatio() * 8d));
		this.EnsureElements().GetItems().Insert(0, newLine);

		newLine = new Rect2(0d, 0d, size.GetCoordX() + (GetRatio() * 10d), GetRatio());
		this.EnsureElements().GetItems().Insert(0, newLine);
	}
}
