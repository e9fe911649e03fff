/*
 * Stores a positive segment count, 10 by default, and on Validate adds bars for it to the render
 * state after the base validation runs.
 */
namespace Neodynamic.SDK.Barcode;
internal sealed class SegmentLayout : BarcodeBase
{
    private int segmentCount = 10;

    public int GetSegmentCount()
    {
        return segmentCount;
    }

    public void SetSegmentCount(int value)
    {
        if (value > 0)
        {
            segmentCount = value;
            return;
        }
        // Zero or a negative value throws and keeps the old count.
        throw new System.ArgumentException(ResourceStrings.bqj(-1709335040));
    }

    internal override void Validate()
    {
        base.Validate();
        // Slots alternate between bar and gap: 10 segments give num 19, and bars go at even slots
        // 0 to 18, each offset by idx times the bar width.
        int num = 2 * GetSegmentCount() - 1;
        bool flag = true;
        for (int idx = 0; idx < num; idx++)
        {
            if (flag)
                GetRenderState().GetBars().Add(new BarRect(0.0, idx * GetBarWidth(), GetBarHeight(), GetBarWidth()));
            flag = !flag;
        }
    }
}
