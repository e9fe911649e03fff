/// <summary>
/// DIN Spec 91406 Data Matrix: the symbol moved five modules right and down inside a one-module
/// frame with a four-module gap. Created by BarcodeSettings; ported from the report item's twin.
/// </summary>
internal sealed class RowOffsetLayout : DataMatrixBarcode
{
    protected override void BuildElements()
    {
        base.BuildElements();

        // The size is read before the modules are moved, so the frame uses the symbol's own size.
        PointD size = this.GetShapes().GetBounds();
        double module = this.GetModuleSize();
        double offset = module * 5d;

        for (int i = 0; i < this.GetShapes().GetBars().Count; i++)
        {
            BarRectangle2 bar = this.GetShapes().GetBars()[i];
            bar.SetLeft(bar.GetLeft() + offset);
            bar.SetTop(bar.GetTop() + offset);
            this.GetShapes().GetBars()[i] = bar;
        }

        // Each Insert at 0 pushes the earlier ones back: top, left, right, bottom, then the modules.
        this.GetShapes().GetBars().Insert(0, new BarRectangle2(0d, size.GetY() + module * 9d, size.GetX() + module * 10d, module));
        this.GetShapes().GetBars().Insert(0, new BarRectangle2(size.GetX() + module * 9d, module, module, size.GetY() + module * 8d));
        this.GetShapes().GetBars().Insert(0, new BarRectangle2(0d, module, module, size.GetY() + module * 8d));
        this.GetShapes().GetBars().Insert(0, new BarRectangle2(0d, 0d, size.GetX() + module * 10d, module));
    }
}
