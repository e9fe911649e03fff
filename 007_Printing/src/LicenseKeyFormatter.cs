/// <summary>
/// Checks input against a regex loaded from resources and renders a barcode. For 21-character data,
/// a GTIN check digit is appended only while rendering, after which the data is restored. When
/// checksum use is on, the caption shows the data in three groups.
/// </summary>
internal sealed class LicenseKeyFormatter : AddOnCodeHelper
{
    private static string keyPattern = ResourceStrings2.GetString(1460773229);

    public override bool Validate(string value)
    {
        bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(value, keyPattern);
        return isMatch;
    }

    protected override void CreateBarcode()
    {
        string originalData = GetBarcodeData();

        // The digit is computed over the last 14 characters (index 7 onward), so the rendered
        // symbol carries 22 characters.
        if (GetBarcodeData().Length == 21)
        {
            string data = GetBarcodeData();
            int checkDigit = BarcodeSymbology2.CalculateGtinCheckDigit(GetBarcodeData().Substring(7));
            string dataWithCheckDigit = data + checkDigit.ToString();
            base.SetBarcodeData(dataWithCheckDigit);
        }
        else
        base.SetBarcodeData(GetBarcodeData());
        base.CreateBarcode();
        // Because the unmodified data is restored, the caption below is split from the stored
        // data, without the appended digit.
        base.SetBarcodeData(originalData);

        if (GetUseChecksum())
        {
            // The groups are characters 0–6, 7–13 and 14 onward, so data shorter than 14
            // characters makes Substring throw.
            string caption = string.Format(ResourceStrings2.GetString(1460773185), new object[]
            {
                base.GetBarcodeData().Substring(0, 7),
                base.GetBarcodeData().Substring(7, 7),
                base.GetBarcodeData().Substring(14)
            });

            SetCaption(caption);
        }
    }
}
