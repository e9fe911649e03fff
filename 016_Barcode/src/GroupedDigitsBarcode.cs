/*
 * Accepts digits with optional hyphens and strips the hyphens before passing the text to the Code
 * 39 encoder. When the caption is enabled, it is rebuilt with hyphens after encoding.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class GroupedDigitsBarcode : Code39Barcode
{
    // 19 digits, which the caller may group with hyphens; the caption shows them grouped
    private const string UPC_REG = "^[0-9-]+$";
    private const string HYPEN_SEP = "-";
    private const string TEXT_PREFIX = "";
    private int TextMargin;
    private double QuietZoneWidth;

    public GroupedDigitsBarcode()
    {
        SetShowText(false);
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
            // The stored text holds only digits, so the caption offsets in Encode count digits and
            // ignore any hyphens the caller typed.
            base.SetText(s);
            return;
        }

        throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
    }

    protected override void Encode()
    {
        base.Encode();

        if (GetShowText())
        {
            // Example: 1234567890123456789 becomes 12345-678901-234567-89, taking characters 0–4,
            // 5–10, 11–16 and 17–18.
            SetResult(TEXT_PREFIX + this.GetText().Substring(0, 5) + HYPEN_SEP + this.GetText().Substring(5, 6) + HYPEN_SEP + this.GetText().Substring(11, 6) + HYPEN_SEP + this.GetText().Substring(17, 2));
        }
    }
}
