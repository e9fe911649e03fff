/*
 * Specializes Gs1128Barcode for a numeric value of 16 digits, or 16 plus a check digit. BuildBars
 * appends the check digit and a ResourceStrings prefix before the base class builds the bars. When
 * guards are shown, it then sets the label from a formatted split of the content.
 */
using System;

internal sealed class ValidatedNumericBarcode : Gs1128Barcode
{
    private static string csRegExp = ResourceStrings.GetString(-1988606576);

    public override bool IsValidInput(string sBarcodeValue)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(sBarcodeValue, csRegExp))
        {
            // For longer values, the character at index 16 must equal the GS1 digit of the first
            // 16. At that length index 15 is odd, so this digit equals the EAN digit that
            // BuildBars appends.
            if (sBarcodeValue.Length == 16)
                return this.GetInverted();
            else
                return BarcodeBase.CalculateGs1Checksum(sBarcodeValue.Substring(0, 16)).ToString() == sBarcodeValue.Substring(16, 1);
        }
        else
            return false;

    }

    protected override void BuildBars()
    {
        int iCheckDigit = 0;

        if (GetContent().Length == 16)
        {
            iCheckDigit = CalculateEanChecksum(GetContent());
            base.SetContent(GetContent() + iCheckDigit.ToString());
        }

        if (GetContent().Length == 17)
            base.SetContent(ResourceStrings.GetString(-1988593158) + GetContent());

        base.BuildBars();

        if (GetShowGuards())
        {
            // Removes every 'È' and then splits the content after its third character.
            string sTemp = base.GetContent().Replace("È", string.Empty);
            EncodedData = string.Format(ResourceStrings.GetString(-1988606548), ResourceStrings.GetString(-1988572763) + sTemp.Substring(0, 3) + ResourceStrings.GetString(-1988572755)
                , sTemp.Substring(3));

            SetLabel(EncodedData);
        }


    }
}
