using System.Text;

/// <summary>
/// Pharmacode (Laetus), ported from part 001's twin: a number from 3 to 131070 written as narrow
/// and wide bars with a fixed space between them. The values that part 001 also refuses are listed
/// there in its hidden string table, which no part of this product holds.
/// </summary>
internal sealed class PharmacodeBarcode : BarcodeSymbology
{
    private double narrowBarWidth = 0.02;
    private double wideBarWidth = 0.06;
    private double spaceWidth = 0.04;

    public void SetNarrowBarWidth(double value)
    {
        narrowBarWidth = value;
    }

    public void SetWideBarWidth(double value)
    {
        wideBarWidth = value;
    }

    public void SetSpaceWidth(double value)
    {
        spaceWidth = value;
    }

    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        int number;
        if (!int.TryParse(GetText(), out number) || number < 3 || number > 131070)
            throw new BarcodeException(11000);

        base.ResetElements();

        // Even values take a wide bar and subtract 2, odd values a narrow bar and subtract 1, then
        // halve; the bars come out from the right, so they are drawn in reverse order.
        StringBuilder bars = new StringBuilder();
        while (number > 0)
        {
            if (number % 2 == 0)
            {
                bars.Append('2');
                number = (number - 2) / 2;
            }
            else
            {
                bars.Append('1');
                number = (number - 1) / 2;
            }
        }

        for (int i = bars.Length - 1; i >= 0; i--)
        {
            AddBar(true, bars[i] == '2' ? wideBarWidth : narrowBarWidth);
            if (i > 0)
                AddBar(false, spaceWidth);
        }

        if (GetRightAligned())
            SetCaption(GetText());
    }
}
