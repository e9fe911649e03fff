/// <summary>
/// Moves every bar of the base layout five modules right and down, then places four one-module
/// frame bars around it, leaving a four-module gap on each side.
/// </summary>
internal sealed class FrameElementsBuilder : DataMatrixBarcode
{
    internal override void InitializeLayout()
    {
        base.InitializeLayout();
        int index;
        double offset;
        int count;
        // Read before the shift, so the frame sizes below use the unmoved symbol bounds.
        BarBounds bounds = GetLayoutOrCreate().GetBounds();
        offset = GetModuleSize() * 5.0D;
        for (count = GetLayoutOrCreate().GetBars().Count, index = 0; index < count; index++)
        {
            BoundingBox box = GetLayoutOrCreate().GetBars()[index];
            GetLayoutOrCreate().GetBars()[index] = new BoundingBox(box.GetLeft() + offset, box.GetTop() + offset, box.GetWidth(), box.GetHeight(), box.GetIsVisible());
        }
        // Each insert at zero goes ahead of earlier ones, so the list starts top, left, right,
        // bottom; for width 10 and module 1 the frame is 20 wide.
        GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0.0D, bounds.GetHeight() + GetModuleSize() * 9.0D, bounds.GetWidth() + GetModuleSize() * 10.0D, GetModuleSize()));
        GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(bounds.GetWidth() + GetModuleSize() * 9.0D, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8.0D));
        GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0.0D, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8.0D));
        GetLayoutOrCreate().GetBars().Insert(0, new BoundingBox(0.0D, 0.0D, bounds.GetWidth() + GetModuleSize() * 10.0D, GetModuleSize()));
    }
}
