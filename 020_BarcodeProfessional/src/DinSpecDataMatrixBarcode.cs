/// <summary>
/// Builds the base symbol, then moves every module five module sizes right and down. It then
/// inserts four one-module-thick bars at the front of the list: top and bottom rows the symbol
/// width plus ten modules wide, and left and right columns between them. This frames the symbol
/// with a four-module gap on each side.
/// </summary>
internal sealed class DinSpecDataMatrixBarcode : BarcodeBase
{
	internal override void ResetBarCollection()
	{
		base.ResetBarCollection();

		SymbolMetrics bounds = GetBarCollection().GetSize();
		double offset = GetModuleSize() * 5d;
		int count = GetBarCollection().GetRectangles().Count;

		for (int i = 0; i < count; i++)
		{
			ModuleRectangle item = GetBarCollection().GetRectangles()[i];
			GetBarCollection().GetRectangles()[i] = new ModuleRectangle(item.GetLeft() + offset, item.GetTop() + offset, item.GetWidth(), item.GetHeight(), item.GetBoolValue());
		}

		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0d, bounds.GetHeight() + GetModuleSize() * 9d, bounds.GetWidth() + GetModuleSize() * 10d, GetModuleSize()));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(bounds.GetWidth() + GetModuleSize() * 9d, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8d));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0d, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8d));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0d, 0d, bounds.GetWidth() + GetModuleSize() * 10d, GetModuleSize()));
	}
}
