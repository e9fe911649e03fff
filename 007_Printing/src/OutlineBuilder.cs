sealed class OutlineBuilder : TextBarcodeBase {
	/// <summary>
	/// Adds a one-module frame with a four-module gap around the symbol. Each existing box moves
	/// right and down by five modules (frame plus gap). Four frame boxes are then inserted at index
	/// 0, so they come before every symbol box.
	/// </summary>
	override internal void Relayout() {
		base.Relayout();
		int i;
		double offset;
		int count;
		BarBounds bounds = GetGeometry().GetBounds();
		offset = GetModuleSize() * 5d;
		for (count = GetGeometry().GetBoxes().Count, i = 0; i < count; i++) {
			BoundingBox box = GetGeometry().GetBoxes()[i];
			GetGeometry().GetBoxes()[i] = new BoundingBox(box.GetLeft() + offset, box.GetTop() + offset, box.GetWidth(), box.GetHeight(), box.GetIsVisible());
		}
		// Bottom bar sits at height + 9 modules and spans width + 10. With module 2 and a 100x40
		// symbol, it lies at y=98 and is 120 wide.
		GetGeometry().GetBoxes().Insert(0, new BoundingBox(0d, bounds.GetHeight() + GetModuleSize() * 9d, bounds.GetWidth() + GetModuleSize() * 10d, GetModuleSize()));
		// The side bars start one module down and are height + 8 tall, so they fit between the top
		// and bottom bars without overlap.
		GetGeometry().GetBoxes().Insert(0, new BoundingBox(bounds.GetWidth() + GetModuleSize() * 9d, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8d));
		GetGeometry().GetBoxes().Insert(0, new BoundingBox(0d, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8d));
		GetGeometry().GetBoxes().Insert(0, new BoundingBox(0d, 0d, bounds.GetWidth() + GetModuleSize() * 10d, GetModuleSize()));
	}
}
