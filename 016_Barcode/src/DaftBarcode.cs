/*
 * Two barcode types check their text against a regular expression and throw BarcodeException when
 * the check fails. The first accepts printable ASCII, uppercases it and adds one four-state bar
 * per character. The second takes exactly eighteen digits in Code 128 set C and sets a dotted
 * caption after rendering.
 */
using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

#region DaftBarcode
internal sealed class DaftBarcode : BarcodeBase
{
    /// <summary>
    /// Matches one or more characters from space to tilde, the printable ASCII range, so tabs,
    /// newlines and non-ASCII letters fail.
    /// </summary>
    private static string RegularExpression = "^[ -~]+$";

    //
    // Summary:
    //     Overwrite the inherited Validate function
    internal override void Validate()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeExceptionEnums.DataToEncodeValueCannotBeEmpty);
        else
        {
            if (!BarcodeBase.ValidateDataToEncode(GetText(), RegularExpression))
                throw new BarcodeException(BarcodeExceptionEnums.InvalidDataToEncodeValueToGenerateThisBarcode);
        }

        //call the inherited function
        base.Validate();

        // Encode runs only after both checks and base.Validate pass, so it sees non-empty
        // printable text.
        Encode();
    }

    protected void Encode()
    {
        // Uppercasing makes "ab" and "AB" yield the same bars, while the caption keeps the case
        // returned by GetText.
        string dataToEncode = GetText().ToUpperInvariant();

        for (int i = 0; i < dataToEncode.Length; i++)
            AddFourStateBar(dataToEncode[i]);

        if (GetDisplayCode())
            SetHumanReadableText(GetText());
    }
}
#endregion

internal sealed class Code128FormattedBarcode : Code128Encoder
{
    string appIdDataToEncode = string.Empty;

    public Code128FormattedBarcode()
        : base()
    {
        SetShowText(true);
        SetCodeSet(Code128.C);
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (BarcodeBase.ValidateDataToEncode(value, "^[0-9]{18}$"))
        {
            // The value is stored only after the eighteen-digit check passes, so RenderBars can
            // slice it into its 2, 2, 6 and 8 digit groups. A rejected value leaves the previous
            // one in place.
            appIdDataToEncode = value;
            base.SetText(value);
        }
        else
        {
            throw new BarcodeException(BarcodeExceptionEnums.InvalidDataToEncodeValueToGenerateThisBarcode);
        }
    }

    protected override void RenderBars()
    {
        base.RenderBars();
        // The caption groups the 18 digits 2, 2, 6 and 8 with dots. For example,
        // "984012345612345678" becomes "98.40.123456.12345678".
        if (GetDisplayCode())
            SetHumanReadableText(appIdDataToEncode.Substring(0, 2) + "." + appIdDataToEncode.Substring(2, 2) + "." + appIdDataToEncode.Substring(4, 6) + "." + appIdDataToEncode.Substring(10));
    }
}
