/*
 * Checks barcode text against a digit set, runs the base Code 39 validation, then appends a
 * computed check character and a plus sign and encodes the extended text.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class ChecksumBarcodeEncoder : Code39Barcode
{
    string validChars = "0123456789";

    public ChecksumBarcodeEncoder()
    {
        base.SetShowText(false);
    }

    internal override void Validate()
    {
        // Null and empty text are rejected before the digit-set check.
        if (this.GetText() == null || this.GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeExceptionType.UndefinedTextToEncode);
        }
        else if (!BarcodeBase.CharsExists(this.GetText(), validChars))
        {
            throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
        }
        else
        {
            base.Validate();

            // The check character is computed from the text before the suffix is added.
            string d = this.GetText() + this.ComputeCheckChar().ToString() + "+";
            this.SetText(d);
            this.Encode();
        }
    }
}
