/// <summary>
/// FedEx Ground 96: 21 or 22 digits on the GS1-128 encoder; 21-digit data gets a check digit over
/// characters 7 to 20. Ported from part 019's CodeFormatter onto this part's Code128Barcode (no
/// copy in this part; the engine names it); its lookups read part 019's table.
/// </summary>
internal sealed class FedExGround96Barcode : Code128Barcode
{
    static string validationPattern = EmbeddedResourceStrings.GetString(821049374);

    public override bool IsEncodable(string dataToEncode)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(dataToEncode, validationPattern);
    }

    protected override void BuildSymbol()
    {
        string tmp = Content();
        if (Content().Length == 21)
        {
            // Only 21-character data gets a check digit, taken from characters 7 to 20, making 22
            // characters to encode.
            Content(Content() + BarcodeBase.Gs1CheckDigit(Content().Substring(7)).ToString());
        }

        base.BuildSymbol();

        // Restores the unextended data so the readable text excludes the check digit.
        Content(tmp);

        if (ShowGuard())
        {
            // Groups 7, 7 and the remaining characters, so data under 14 characters would throw.
            ((BarcodeBase)this).Caption(string.Format(EmbeddedResourceStrings.GetString(821049394), Content().Substring(0, 7), Content().Substring(7, 7), Content().Substring(14)));
        }
    }
}
