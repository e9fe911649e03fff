/*
 * Validates data against a resource pattern and appends a check digit when only 16 characters are
 * given. It then adds a resource prefix and passes the data to the base builder. With the checksum
 * flag set, it rebuilds the caption from the stored data.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class VicsBolBarcode : AddOnCodeHelper
{
    private static string dataPattern = ResourceStrings2.GetString(1460742738);

    public override bool Validate(string data)
    {
        if (Regex.IsMatch(data, dataPattern))
        {
            // Sixteen characters pass only when GetShowLabel is true. Longer data must have, at
            // index 16, the GTIN check digit of its first sixteen characters.
            if (data.Length == 16)
            {
                return GetShowLabel();
            }
            else
                return BarcodeSymbology2.CalculateGtinCheckDigit(data.Substring(0, 16)).ToString() == data.Substring(16, 1);
        }
        return false;
    }

    protected override void CreateBarcode()
    {
        if (GetBarcodeData().Length == 16)
        {
            //calculate check digit
            base.SetBarcodeData(GetBarcodeData() + BarcodeSymbology2.CalculateMod10CheckDigit(GetBarcodeData()).ToString());
        }

        // The prefix is added after the check digit, so it never enters that calculation.
        base.SetBarcodeData(ResourceStrings2.GetString(1460747241) + GetBarcodeData());

        base.CreateBarcode();
        if (GetUseChecksum())
        {
            //remove FNC1 char
            string codeText = base.GetBarcodeData().Replace('È'.ToString(), string.Empty);
            // The caption splits the text after its first three characters and wraps those three
            // in two resource strings.
            EncodedText = string.Format(
                ResourceStrings2.GetString(1460742710),
                ResourceStrings2.GetString(1460732683) + codeText.Substring(0, 3) + ResourceStrings2.GetString(1460785973),
                codeText.Substring(3));

            SetCaption(EncodedText);
        }
    }
}
