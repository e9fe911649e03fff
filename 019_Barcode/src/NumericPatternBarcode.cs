/// <summary>
/// Draws one of six supplement patterns selected by a numeric value. SetData checks the value
/// against a resource pattern, throwing 11000 on a mismatch, and keeps it in its own field.
/// BuildGeometry then turns that value into the pattern index.
/// </summary>
internal sealed class NumericPatternBarcode : BarcodeBase {
    private string[] supplementPatterns = new string[]{EmbeddedResourceStrings.GetString(821052656), EmbeddedResourceStrings.GetString(821052418), EmbeddedResourceStrings.GetString(821052436), EmbeddedResourceStrings.GetString(821052454), EmbeddedResourceStrings.GetString(821052456), EmbeddedResourceStrings.GetString(821052474)};
    private string data = string.Empty;
    public NumericPatternBarcode() {
    }
    protected static string supplementStyle = EmbeddedResourceStrings.GetString(821039475);
    internal static string validationPattern = EmbeddedResourceStrings.GetString(821052492);
    public override string GetData() {
        return base.GetData();
    }
    public override void SetData(string value) {
        data = value;
        if (!BarcodeBase.MatchesPattern(data, validationPattern)) {
            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);
        }
    }
    internal override void BuildGeometry() {
        base.BuildGeometry();
        // Values 1 to 6 select entries 0 to 5. Any other number is outside the array.
        int index = int.Parse(data) - 1;
        AddPattern(supplementPatterns[index], supplementStyle);
    }
}
