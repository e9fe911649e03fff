/*
 * Rewrites GS1 application-identifier text into symbol data before the inherited text-barcode
 * build. In extended mode the identifiers are validated first, and with checksum on an empty
 * caption gets the formatted identifier string.
 */
#pragma warning disable
using System;

internal sealed class Gs1Barcode : TextBarcodeBase
{
    private bool _extendedMode;

    public bool IsExtendedMode()
    {
        return this._extendedMode;
    }

    public void SetExtendedMode(bool value)
    {
        this._extendedMode = value;
    }

    protected override void BuildSymbol()
    {
        if (IsExtendedMode())
            AddOnCodeHelper.ValidateApplicationIdentifiers(GetBarcodeData());

        if (GetUseChecksum() && string.IsNullOrEmpty(GetCaption()))
            SetCaption(AddOnCodeHelper.FormatAiString(GetBarcodeData()));

        SetProcessEscapes(true);

        string data = AddOnCodeHelper.ConvertAiToData(GetBarcodeData());
        // Prefixes a resource string, and each 'È' becomes the group separator U+001D.
        SetBarcodeData(ResourceStrings2.GetString(1460779396) + data.Replace('È', '\u001D'));

        base.BuildSymbol();
    }
}
#pragma warning restore
