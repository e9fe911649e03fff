/*
 * Validates the content, then turns it into bars by passing it through MaxiCodeEncoder.Encode and
 * calling AddCodabarChar once for each character returned. The label is the content split into
 * groups joined by a resource string. The tag is that same string followed by the readable text
 * the encoder reports.
 */
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class AustraliaPostBarcode: BarcodeBase {
    private string labelText = string.Empty;
    internal string readableText = string.Empty;
    private static string validPattern = ResourceStrings.GetString(-1988563880);

    public AustraliaPostBarcode() {}
    internal override void ResetShapes() {
        // Both checks run before base.ResetShapes and BuildLayout, so null, empty or non-matching
        // content throws before any bar is added here.
        if (this.GetContent() == null || this.GetContent().Length == 0) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!IsMatchPattern(this.GetContent(), validPattern)) {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        BuildLayout();
    }
    protected void BuildLayout() {
        string s = MaxiCodeEncoder.Encode(GetContent(), out readableText);
        if (s != null) {
            for (int i = 0; i < s.Length; i++) {
                AddCodabarChar(s[i]);
            }
        }
        // For content 12345678901 the label is 12, separator, 34567890, separator, 1. Substring(2,
        // 8) needs at least ten characters, and shorter content throws ArgumentOutOfRangeException
        // here.
        if (GetContent().Length > 10) {
            labelText = GetContent().Substring(0, 2) +
                ResourceStrings.GetString(-1988563893) + GetContent().Substring(2, 8) + ResourceStrings.GetString(-1988563893) + GetContent().Substring(10);
        }
        else {
            labelText = GetContent().Substring(0, 2) + ResourceStrings.GetString(-1988563893) + GetContent().Substring(2, 8);
        }
        SetTag(ResourceStrings.GetString(-1988563893) + readableText);
        SetLabel(labelText);
    }
}
