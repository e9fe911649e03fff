/// <summary>
/// Accepts only value text matching a resource-string pattern, keeps a copy of it and encodes it
/// with code set C. After drawing, with ShowChecksum on, the display text is that copy split into
/// groups of 2, 2, 6 and the rest, joined by a separator string.
/// </summary>
internal sealed class SwissPostParcelBarcode : Code128Barcode {
    private string valueText = string.Empty;
    public SwissPostParcelBarcode() {
        SetIsDrawn(true);
        SetCodeSet(Neodynamic.WebControls.BarcodeProfessional.Code128.C);
    }
    public override string GetValueText() {
        return base.GetValueText();
    }
    public override void SetValueText(string value) {
        if (BarcodeSymbology.IsMatchPattern(value, ResourceStrings.GetString(2108197322))) {
            valueText = value;
            base.SetValueText(value);
        }
        else {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
    }
    protected override void DrawBars() {
        base.DrawBars();
        if (GetShowChecksum()) {
            // Needs at least 10 characters; "1234567890123" splits into 12, 34, 567890 and 123,
            // and exactly 10 characters leave an empty last group.
            SetCustomText(valueText.Substring(0, 2) + ResourceStrings.GetString(2108218377) + valueText.Substring(2, 2) + ResourceStrings.GetString(2108218377) + valueText.Substring(4, 6) + ResourceStrings.GetString(2108218377) + valueText.Substring(10));
        }
    }
}
