using System.Text;

/// <summary>
/// HIBC LIC in Codablock F: the HIBC PAS twin of this part (UpcABarcode) with the LIC data: the
/// '+' flag, the data and the modulo 43 check character, validated as its Code 128 twin
/// (CompositeSymbology) validates LIC data.
/// </summary>
internal sealed class HibcLicCodablockFBarcode : Code128Barcode
{
    bool _addChecksumInText = true;
    string _data = string.Empty;

    public bool GetAddChecksum()
    {
        return _addChecksumInText;
    }

    public void SetAddChecksum(bool value)
    {
        _addChecksumInText = value;
    }

    public override void SetText(string value)
    {
        _data = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809519162));
        if (BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527396)) || BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(_data, StringTable.GetCachedString(-809527636)))
            base.SetText(_data);
        else
            throw new BarcodeException(11000);
    }

    protected override void RenderRows()
    {
        StringBuilder sData = new StringBuilder("+");
        sData.Append(_data);
        sData.Append(Code39Helper.ComputeCheckChar(sData.ToString()));

        base.SetText(sData.ToString());
        base.RenderRows();

        if (GetRightAligned())
        {
            if (_addChecksumInText)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());
        }
    }
}
