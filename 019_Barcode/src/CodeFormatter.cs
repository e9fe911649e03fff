/*
 * Temporarily appends a check digit for bar encoding, then restores the caller's data and builds
 * display text from it.
 */
using System.Text.RegularExpressions;

internal sealed class CodeFormatter : Gs1CompositeBarcode
{

    static string validationPattern = EmbeddedResourceStrings.GetString(821049374);

    public override bool IsValidInput(string dataToEncode)
    {
        return Regex.IsMatch(dataToEncode, validationPattern);
    }


    protected override void EncodeBars()
    {
        string tmp = GetData();
        if (GetData().Length == 21)
        {
            // A 21-character value gets an EAN check digit computed over its last 14 characters,
            // giving 22 characters.
            SetData(GetData() + BarcodeBase.CalculateEanCheckDigit(GetData().Substring(7)).ToString());
        }
        else
        {
            SetData(GetData());
        }

        base.EncodeBars();

        // Restores the data without the appended digit, so the display text below omits the check
        // digit.
        SetData(tmp);

        if (GetIsValidated())
        {
            encodedData = string.Format(EmbeddedResourceStrings.GetString(821049394), GetData().Substring(0, 7), GetData().Substring(7, 7), GetData().Substring(14));

            SetEncodedText(encodedData);
        }
    }
}
