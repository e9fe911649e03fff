/*
 * Draws a stack of horizontal bars separated by equal gaps. SetBarCount rejects zero or negative
 * counts, and ResetBarCollection lays out the bars.
 */
using System.Text;

internal sealed class HorizontalBarsBarcode : BarcodeSymbology
{
    private int barWidth = 10;

    public HorizontalBarsBarcode()
    {
    }

    public int GetBarCount()
    {
        return barWidth;
    }

    public void SetBarCount(int value)
    {
        if (value > 0)
        {
            barWidth = value;
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(-1988605884));
        }
    }

    internal override void ResetBarCollection()
    {
        base.ResetBarCollection();
        // Slots alternate bar and gap, so 3 bars give 5 slots. The bars sit at slots 0, 2 and 4,
        // each at y = slot × module width.
        int count = 2 * GetBarCount() - 1;
        bool isBar = true;
        for (int i = 0; i < count; i++)
        {
            if (isBar)
            {
                GetBarCollection().GetRectangles().Add(new ModuleRectangle(0, i * GetModuleWidth(), GetNarrowBar(), GetModuleWidth()));
            }

            isBar = !isBar;
        }
    }
}
