using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

// OPC (Optical Product Code): part 001's ChecksumBarcode3 (the class its engine builds for this symbology),
// ported onto this part's classes under the name this part calls it by.
internal sealed class OpcBarcode: InterleavedTwoOfFiveBarcode {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetData()  {
        return base.GetData();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetData(string value) {
        if (Regex.IsMatch(value, ResourceStrings.GetString(-1988575787))) {
            base.SetData(value);
        }
        else {
            throw new BarcodeException(11000);
        }
    }
    protected override void Encode () {
        try {
            // The Luhn check digit is appended to the content before encoding, so the label
            // includes it.
            int checksum = BarcodeBase.CalculateLuhnCheckDigit(GetData());
            // This call runs through the format check in SetData again, so the content
            // including the check digit must still match that format.
            this.SetData(this.GetData() + checksum.ToString());
        }
        catch (Exception exception) {
            throw exception;
        }
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        // Digits are interleaved in pairs: the first of each pair sets the bar widths and the
        // second sets the space widths. The length with the check digit must therefore be even, or
        // index + 1 runs past the end.
        for (int index = 0; index < GetData().Length; index += 2) {
            string barDigits = (string)PatternTable[GetData()[index]];
            string spaceDigits = (string)PatternTable[GetData()[index + 1]];
            for (int i = 0; i < 5; i++) {
                char c = barDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                c = spaceDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
            }
        }
        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (GetIsValidated()) {
            SetEncodedText(GetData());
        }
    }
}
