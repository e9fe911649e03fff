/// <summary>
/// Before base formatting it checks segments when locked, fills an empty caption from the
/// contracted bracket code, marks the symbol linked, and sets the value to the expanded code
/// prefixed by a table string that also replaces each 'È'.
/// </summary>
internal sealed class GS1DataMatrixSymbol : DataMatrixSymbol
{
    private bool isLocked;

    public bool IsLocked()
    {
        return isLocked;
    }

    public void SetLocked(bool value)
    {
        isLocked = value;
    }

    protected override void ApplyFormat()
    {
        if (IsLocked())
            Code128Encoder.ValidateSegments(GetCode());

        if (GetShowCaption() && string.IsNullOrEmpty(GetEncodedOutput()))
            SetHumanReadableText(Code128Encoder.ContractBracketCodes(GetCode()));

        SetIsLinked(true);
        string expanded = Code128Encoder.ExpandBracketCodes(GetCode());
        SetValue(StringTable.Get(-1373938614) + expanded.Replace('È'.ToString(), StringTable.Get(-1373938614)));
        base.ApplyFormat();
    }
}
