/// <summary>
/// Draws one guard bar for each character of the data after converting it to upper case. Validation
/// for empty or non-matching data happens in BuildGeometry before Encode runs.
/// </summary>
internal sealed class UpperCaseBarcode : BarcodeBase {
    private static string validationPattern = EmbeddedResourceStrings.GetString(821037616);
    internal override void BuildGeometry() {
        if (GetData() == null || GetData().Length == 0) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);
        }
        if (!BarcodeBase.MatchesPattern(GetData(), validationPattern)) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);
        }
        base.BuildGeometry();
        Encode();
    }
    protected void Encode() {
        string data = GetData().ToUpperInvariant();
        int index = 0;
        while (index < data.Length) {
            AddGuardBar(data[index]);
            index++;
        }
        if (GetIsValidated()) {
            // The encoded text keeps the original casing, not the upper-cased form that was drawn.
            SetEncodedText(GetData());
        }
    }
}
