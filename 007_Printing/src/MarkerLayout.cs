/// <summary>
/// After the base layout, walks 2n − 1 module slots for marker width n and adds a box on every
/// other slot. The default 10 gives 10 boxes at 0, 2, … 18 module widths. SetMarkerWidth rejects
/// widths ≤ 0.
/// </summary>
internal sealed class MarkerLayout : BarcodeSymbology2
{
    int markerWidth = 10;

    public int GetMarkerWidth() =>
        this.markerWidth;
    public void SetMarkerWidth(int value)
    {
        if (value > 0)
            this.markerWidth = value;
        else
            throw new System.ArgumentException("Value > 0!");
    }

    internal override void InitializeLayout()
    {
        base.InitializeLayout();

        int count = (2 * this.GetMarkerWidth()) - 1;
        bool draw = true;

        for (int i = 0; i < count; i++)
        {
            if (draw)
                this.GetLayoutOrCreate().GetBars().Add(new BoundingBox(0, i * this.GetModuleWidth(), this.GetBarHeight(), this.GetModuleWidth()));

            draw = !draw;
        }
    }
}
