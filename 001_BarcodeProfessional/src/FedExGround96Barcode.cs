using System.Text.RegularExpressions;

/// <summary>
/// FedEx Ground 96 symbol, a GS1-128 symbol of 22 digits: 21 given digits get a check digit taken
/// from characters 7 to 20. Created by BarcodeSettings; written after the twin in the MVC library,
/// whose validation pattern and caption format (the digits 7, 7 and the rest) are hidden strings,
/// read here from ResourceStrings too.
/// </summary>
internal sealed class FedExGround96Barcode : Gs1128Barcode
{
    public override bool IsValidInput(string value)
    {
        return Regex.IsMatch(value, ResourceStrings.FedExGround96Pattern);
    }

    protected override void BuildBars()
    {
        string original = GetContent();
        if (GetContent().Length == 21)
        {
            SetContent(GetContent() + BarcodeBase.CalculateEanChecksum(GetContent().Substring(7)).ToString());
        }
        base.BuildBars();
        // Restores the given data so the readable text excludes the check digit.
        SetContent(original);
        if (GetShowGuards())
        {
            EncodedData = string.Format(ResourceStrings.FedExGround96CaptionFormat, GetContent().Substring(0, 7), GetContent().Substring(7, 7), GetContent().Substring(14));
            SetLabel(EncodedData);
        }
    }
}
