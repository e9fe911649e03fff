/// <summary>
/// Uses '$' as both start and stop delimiter. Before the base rebuild, it clears the drawn flag,
/// hides the label and enables extended mode.
/// </summary>
internal sealed class DelimitedBarcode : DelimitedBarcodeBase
{
    protected override char GetStartDelimiter()
    {
        return '$';
    }

    protected override char GetStopDelimiter()
    {
        return '$';
    }

    internal override void ResetBarCollection()
    {
        SetIsDrawn(false);
        SetShowLabel(false);
        SetExtendedMode(true);
        base.ResetBarCollection();
    }
}
