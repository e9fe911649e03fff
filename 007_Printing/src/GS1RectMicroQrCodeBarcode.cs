/// <summary>
/// Prepares GS1 data for a rectangular Micro QR symbol: optional AI validation, a formatted
/// caption, and AI conversion with a resource prefix and U+001D in place of 'È', before the base
/// build.
/// </summary>
internal sealed class GS1RectMicroQrCodeBarcode : RectMicroQRCodeSymbol
{
    private bool includeChecksum;

    public bool GetIncludeChecksum()
    {
        return includeChecksum;
    }

    public void SetIncludeChecksum(bool value)
    {
        includeChecksum = value;
    }

    protected override void MakingBarcode()
    {
        if (GetIncludeChecksum())
        {
            AddOnCodeHelper.ValidateApplicationIdentifiers(GetBarcodeData());
        }

        if (GetUseChecksum() && string.IsNullOrEmpty(GetCaption()))
        {
            SetCaption(AddOnCodeHelper.FormatAiString(GetBarcodeData()));
        }

        SetProcessEscapes(true);
        string data = AddOnCodeHelper.ConvertAiToData(GetBarcodeData());
        // The stored data is replaced, so GetBarcodeData then returns the converted string.
        SetBarcodeData(ResourceStrings2.GetString(1460779396) + data.Replace('È', '\u001D'));
        base.MakingBarcode();
    }
}
