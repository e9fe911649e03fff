/// <summary>
/// Surrounds the base barcode layout with a four-bar rectangular frame, one margin thick, after
/// shifting every existing bar right and down by five margins.
/// </summary>
sealed class OutlineBuilder : TextBarcodeBase {
	override internal void InitializeLayout() {
		base.InitializeLayout();
		int i;
		double offset;
		int count;
		BarBounds bounds = GetLayoutOrCreate().GetBounds();
		offset = GetMargin() * 5d;
		for (count = GetLayoutOrCreate().GetBars().Count, i = 0; i < count; i++) {
			BoundingBox box = GetLayoutOrCreate().GetBars()[i];
			GetLayoutOrCreate().GetBars()[i] = new BoundingBox(box.GetLeft() + offset, box.GetTop() + offset, box.GetWidth(), box.GetHeight(), box.GetIsVisible());
		}
		// Each insert goes to index 0, so the list ends ordered top, left, right, bottom before
		// the shifted bars; margin 2 with bounds 100 by 50 gives a frame spanning 120 by 70.
		GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0d, bounds.GetHeight() + GetMargin() * 9d, bounds.GetWidth() + GetMargin() * 10d, GetMargin()));
		GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(bounds.GetWidth() + GetMargin() * 9d, GetMargin(), GetMargin(), bounds.GetHeight() + GetMargin() * 8d));
		GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0d, GetMargin(), GetMargin(), bounds.GetHeight() + GetMargin() * 8d));
		GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0d, 0d, bounds.GetWidth() + GetMargin() * 10d, GetMargin()));
	}
}
