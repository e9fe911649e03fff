/// <summary>
/// After the DataMatrix base renders, rebuilds the layout. It adds two full-height bars at x = 0
/// and x = two module sizes, then shifts every original bar right. The shift is five module sizes,
/// or five times the module size minus the gap when a trailing gap is set.
/// </summary>
internal sealed class ScaledLayout : DataMatrixBarcode
{
    protected override void RenderModules()
    {
        base.RenderModules();

        double offset = this.ModuleSize() * 5d;
        if (this.GetTrailingGap() != 0d)
            offset = (this.ModuleSize() - this.GetTrailingGap()) * 5d;

        Point2D size = this.GetOrCreateBars().ComputeBounds();

        ElementLayout layout = new ElementLayout();
        layout.GetElements().Add(new BoundingBox(0d, 0d, this.ModuleSize() - this.GetTrailingGap(), size.GetY()));
        layout.GetElements().Add(new BoundingBox(this.ModuleSize() * 2d, 0d, this.ModuleSize() - this.GetTrailingGap(), size.GetY()));

        foreach (BoundingBox bar in this.bars.GetElements())
        {
            // Each bar is copied field by field with only X moved, and the copy is added to the
            // new layout.
            BoundingBox moved = default(BoundingBox);
            moved.Flag = bar.Flag;
            moved.Height = bar.Height;
            moved.Width = bar.Width;
            moved.Y = bar.Y;
            moved.X = bar.X + offset;
            layout.GetElements().Add(moved);
        }

        this.SetBars(layout);
    }
}
