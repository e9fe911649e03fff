internal sealed partial class LimitedLengthBarcode : BarcodeSymbology {
    /// <summary>
    /// Sixteen strings read from resources; as an instance field, each new instance fetches them
    /// again.
    /// </summary>
    private string[] encodingTable = new string[]{ResourceStrings.GetString(2108199336), ResourceStrings.GetString(2108199351), ResourceStrings.GetString(2108199302), ResourceStrings.GetString(2108199317), ResourceStrings.GetString(2108199396), ResourceStrings.GetString(2108199411), ResourceStrings.GetString(2108199362), ResourceStrings.GetString(2108199377), ResourceStrings.GetString(2108198944), ResourceStrings.GetString(2108198959), ResourceStrings.GetString(2108198974), ResourceStrings.GetString(2108198925), ResourceStrings.GetString(2108198940), ResourceStrings.GetString(2108199019), ResourceStrings.GetString(2108199034), ResourceStrings.GetString(2108198985)};
    public LimitedLengthBarcode() {
        SetIsDrawn(true);
    }
    /// <summary>
    /// Both patterns are static, so every instance shares them and they are read from resources
    /// once, when the class is first initialized.
    /// </summary>
    private static string encodingPattern = ResourceStrings.GetString(2108214195);
    private static string validationPattern = ResourceStrings.GetString(2108199000);
    internal override void ResetBarCollection() {
        // Null and empty text throw code 10000, the same code used for text that is too long, so
        // the code alone does not tell those two cases apart.
        if (GetValueText() == null || GetValueText().Length == 0) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
        // The pattern test runs before the length test, so text that both fails the pattern and
        // exceeds the limit raises 11000, not 10000.
        if (!BarcodeSymbology.IsMatchPattern(GetValueText(), validationPattern)) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
        }
        // Up to 65 characters pass; a 66-character value throws.
        if (GetValueText().Length > 65) {
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
        }
        // All checks must pass before the base collection is reset and BuildBars() builds the bars.
        base.ResetBarCollection();
        BuildBars();
    }
}
