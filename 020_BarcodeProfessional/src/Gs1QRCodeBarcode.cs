/// <summary>
/// GS1 data drawn through the QR encoder, with the AI data expanded and a prefix added.
/// </summary>
internal sealed class Gs1QRCodeBarcode : QRCodeEncoder {
    private bool strictValidation;
    public bool GetStrictValidation() {
        return strictValidation;
    }
    public void SetStrictValidation(bool value) {
        strictValidation = value;
    }
    protected override void BuildRectangles() {
        if (GetStrictValidation()) {
            // Strict validation runs only when the second flag is set.
            Code128Barcode2.ValidateEncodedData(GetValueText());
        }
        // Custom text that is already set is kept. The normalized value is used only when no
        // custom text exists.
        if (GetShowChecksum() && string.IsNullOrEmpty(GetCustomText())) {
            SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));
        }
        // Escape processing is turned on before encoding so that the prefix takes effect.
        SetProcessEscapes(true);
        string data = Code128Barcode2.ExpandAiData(GetValueText());
        SetValueText(ResourceStrings.GetString(2108222478) + data.Replace('\u00c8', '\u001D'));
        base.BuildRectangles();
    }
}
