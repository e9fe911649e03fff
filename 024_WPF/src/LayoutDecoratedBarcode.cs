	/// <summary>
	/// After the base rendering, rebuilds the element list: two full-height bars at x = 0 and x = 2
	/// modules, each one module minus the bar gap wide, then every rendered module copied and moved
	/// right by five modules, or by five times (module - gap) when a gap is set. With a module of 1
	/// and no gap the symbol starts at x = 5.
	/// </summary>
	internal sealed class LayoutDecoratedBarcode : DataMatrixBarcode2
	{
        protected override void RenderModules()
        {
            base.RenderModules();

            double offset = this.GetModuleSize() * 5d;
            if (this.GetBarGap() != 0d)
                offset = (this.GetModuleSize() - this.GetBarGap()) * 5d;

            Point2D bounds = this.EnsureElements().ComputeBounds();

            BarcodeLayout layout = new BarcodeLayout();

            //the two leading bars
            layout.GetItems().Add(new Rect2(0d, 0d, this.GetModuleSize() - this.GetBarGap(), bounds.GetCoordY()));
            layout.GetItems().Add(new Rect2(this.GetModuleSize() * 2d, 0d, this.GetModuleSize() - this.GetBarGap(), bounds.GetCoordY()));

            //shift the symbol modules to the right
            foreach (Rect2 item in this.elements.GetItems())
            {
                Rect2 shifted = default(Rect2);
                shifted.SetFlag(item.GetFlag());
                shifted.SetHeight(item.GetHeight());
                shifted.SetWidth(item.GetWidth());
                shifted.SetY(item.GetY());
                shifted.SetX(item.GetX() + offset);
                layout.GetItems().Add(shifted);
            }

            this.SetElements(layout);
        }
	}
