/// <summary>
/// Code39 encoder preset to non-inverted output, wide ratio 3 and bar height 0.2. SetText accepts
/// only text that matches a cached pattern and stores it with a cached separator removed. When
/// right alignment is on, WriteSymbol rebuilds the caption by putting that separator back between
/// groups.
/// </summary>
internal sealed class GroupedNumberBarcode : Code39Encoder
{
    public GroupedNumberBarcode()
    {
        this.SetInverted(false);
        this.SetWideRatio(3d);
        this.SetBarHeight(0.2);
    }
    public override string GetText()
    {
        return base.GetText();
    }
    public override void SetText(string value)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(value, StringTable.GetCachedString(-809500707)))
        {
            string digits = value.Replace(StringTable.GetCachedString(-809518142), string.Empty);
            base.SetText(digits);
            return;
        }
        throw new Neodynamic.WPF.BarcodeException(11000);
    }
    protected override void WriteSymbol()
    {
        base.WriteSymbol();
        if (this.GetRightAligned())
        {
            // The groups are characters 0–4, 5–10, 11–16 and 17–18, so the stored text needs at
            // least 19 characters.
            this.SetCaption(StringTable.GetCachedString(-809500792) + this.GetText().Substring(0, 5) + StringTable.GetCachedString(-809518142) + this.GetText().Substring(5, 6) + StringTable.GetCachedString(-809518142) + this.GetText().Substring(11, 6) + StringTable.GetCachedString(-809518142) + this.GetText().Substring(17, 2));
        }
    }
}
