using System;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class GroupedDigitsBarcode : Code39Barcode2
{

    public GroupedDigitsBarcode()
    {
        CreateCheckDigit = false;
        TextMargin = 3;
        QuietZoneWidth = 0.2;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        //check input format, ignore hyphen
        if (Regex.IsMatch(value, UPC_REG))
        {
            //remove hypens
            string s = value.Replace(HYPEN_SEP, string.Empty);
            base.SetText(s);
            return;
        }

        throw new BarcodeException(BarcodeExceptionMessages.USPS_Base_InvalidInputData);
    }

    protected override void Encode()
    {
        base.Encode();

        if (UseCheckDigit)
        {
            // Splits the 19 stored digits as 5-6-6-2, for example 12345-678901-234567-89.
            this.BarcodeText = TEXT_PREFIX + this.GetDigits().Substring(0, 5) + HYPEN_SEP + this.GetDigits().Substring(5, 6) + HYPEN_SEP + this.GetDigits().Substring(11, 6) + HYPEN_SEP + this.GetDigits().Substring(17, 2);
        }
    }
}
