/// <summary>
/// After the base layout, shifts every element five module sizes right and down, then inserts four
/// one-module-thick bars at the front of the list to frame the symbol. The top and bottom bars span
/// the original width plus ten modules, and the side bars span the original height plus eight,
/// using bounds measured before the shift.
/// </summary>
internal sealed class GuardBarsLayout : DataMatrixBarcode2
{
	internal override void ResetElements()
	{
		base.ResetElements();

		Point2D bounds = EnsureElements().ComputeBounds();
		double offset = GetModuleSize() * 5d;
		int count = EnsureElements().GetItems().Count;

		for (int i = 0; i < count; i++)
		{
			Rect2 item = EnsureElements().GetItems()[i];
			EnsureElements().GetItems()[i] = new Rect2(item.GetX() + offset, item.GetY() + offset, item.GetWidth(), item.GetHeight(), item.GetHasIndex());
		}

		EnsureElements().GetItems().Insert(0, new Rect2(0d, bounds.GetCoordY() + GetModuleSize() * 9d, bounds.GetCoordX() + GetModuleSize() * 10d, GetModuleSize()));
		EnsureElements().GetItems().Insert(0, new Rect2(bounds.GetCoordX() + GetModuleSize() * 9d, GetModuleSize(), GetModuleSize(), bounds.GetCoordY() + GetModuleSize() * 8d));
		EnsureElements().GetItems().Insert(0, new Rect2(0d, GetModuleSize(), GetModuleSize(), bounds.GetCoordY() + GetModuleSize() * 8d));
		EnsureElements().GetItems().Insert(0, new Rect2(0d, 0d, bounds.GetCoordX() + GetModuleSize() * 10d, GetModuleSize()));
	}
}
