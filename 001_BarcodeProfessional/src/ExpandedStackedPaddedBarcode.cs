/// <summary>
/// Deutsche Post Response Plus PostMatrix: a Data Matrix symbol moved five modules to the right,
/// with two guard bars of full symbol height on its left. Created by BarcodeSettings; ported from
/// the report item's twin.
/// </summary>
internal sealed class ExpandedStackedPaddedBarcode : DataMatrixBarcode
{
    protected override void BuildElements()
    {
        base.BuildElements();

        // A nonzero quiet zone shrinks each step to the module size less that amount.
        double offset = this.GetModuleSize() * 5d;
        if (this.GetQuietZone() != 0d)
            offset = (this.GetModuleSize() - this.GetQuietZone()) * 5d;

        PointD size = this.GetShapes().GetBounds();

        BarLayer layer = new BarLayer();
        // Two guard bars of full symbol height at x 0 and two modules, each one module wide.
        layer.GetBars().Add(new BarRectangle2(0d, 0d, this.GetModuleSize() - this.GetQuietZone(), size.GetY()));
        layer.GetBars().Add(new BarRectangle2(this.GetModuleSize() * 2d, 0d, this.GetModuleSize() - this.GetQuietZone(), size.GetY()));

        foreach (BarRectangle2 bar in this.GetShapes().GetBars())
        {
            BarRectangle2 moved = bar;
            moved.SetLeft(bar.GetLeft() + offset);
            layer.GetBars().Add(moved);
        }

        this.SetShapes(layer);
    }
}
