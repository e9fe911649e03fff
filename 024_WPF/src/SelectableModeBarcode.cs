/// <summary>
/// Draws one of six cached patterns chosen by a one-based number. SetText stores the text, then
/// throws BarcodeException 11000 when MatchesPattern fails against ValidPrefix. ResetElements later
/// parses that stored text and adds the matching pattern with DefaultMode.
/// </summary>
internal sealed class SelectableModeBarcode : BarcodeSymbology
{
    private string[] modePatterns = new string[] { StringTable.GetCachedString(-809506878), StringTable.GetCachedString(-809506868), StringTable.GetCachedString(-809506850), StringTable.GetCachedString(-809506904), StringTable.GetCachedString(-809506886), StringTable.GetCachedString(-809506940) };
    private string modeText = string.Empty;
    public SelectableModeBarcode()
    {
    }
    protected static string DefaultMode = StringTable.GetCachedString(-809524522);
    internal static string ValidPrefix = StringTable.GetCachedString(-809506922);
    public override string GetText()
    {
        return base.GetText();
    }
    public override void SetText(string value)
    {
        modeText = value;
        if (!BarcodeSymbology.MatchesPattern(modeText, ValidPrefix))
        {
            throw new Neodynamic.WPF.BarcodeException(11000);
        }
    }
    internal override void ResetElements()
    {
        base.ResetElements();
        // Text "1" selects modePatterns[0] and "6" selects modePatterns[5]. int.Parse throws on
        // non-numeric text.
        int index = int.Parse(modeText) - 1;
        AddPattern(modePatterns[index], DefaultMode);
    }
}
