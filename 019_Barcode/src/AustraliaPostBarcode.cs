// Australia Post 4-state: part 001's Gs1Barcode5 (the class its engine builds for this symbology), ported onto this
// part's BarcodeBase under the name this part calls it by.

internal sealed class AustraliaPostBarcode: BarcodeBase {
    /// <summary>
    /// labelText holds the display form built in BuildLayout and handed to SetEncodedText.
    /// </summary>
    private string labelText = string.Empty;
    internal string readableText = string.Empty;
    private static string validPattern = ResourceStrings.GetString(-1988563880);

    public AustraliaPostBarcode() {}
    internal override void BuildGeometry() {
        // Null or empty data fails with 10000 and data not matching validPattern fails with 11000,
        // both before base.BuildGeometry runs.
        if (this.GetData() == null || this.GetData().Length == 0) {
            throw new BarcodeException(10000);
        }
        if (!MatchesPattern(this.GetData(), validPattern)) {
            throw new BarcodeException(11000);
        }
        base.BuildGeometry();
        BuildLayout();
    }
    protected void BuildLayout() {
        // Each character of the encoder's output becomes one bar through AddGuardBar, and the out
        // parameter fills readableText for the tag value.
        string s = MaxiCodeEncoder.Encode(GetData(), out readableText);
        if (s != null) {
            for (int i = 0; i < s.Length; i++) {
                AddGuardBar(s[i]);
            }
        }
        // The label splits the data after 2 and after 10 characters with one separator, so twelve
        // characters "112345678901" give "11", separator, "23456789", separator, "01".
        if (GetData().Length > 10) {
            labelText = GetData().Substring(0, 2) +
                ResourceStrings.GetString(-1988563893) + GetData().Substring(2, 8) + ResourceStrings.GetString(-1988563893) + GetData().Substring(10);
        }
        else {
            labelText = GetData().Substring(0, 2) + ResourceStrings.GetString(-1988563893) + GetData().Substring(2, 8);
        }
        SetTagValue(ResourceStrings.GetString(-1988563893) + readableText);
        SetEncodedText(labelText);
    }
}
