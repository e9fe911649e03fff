using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class ChecksumBarcodeEncoder : Code39Barcode2
{
    string validChars = "0123456789";

    public ChecksumBarcodeEncoder()
    {
        base.QuietZone = false;
    }

    internal override void Validate()
    {
        // Empty and null Data are rejected before the digit check.
        if (this.Data == null || this.Data.Length == 0)
        {
            throw new BarcodeException(BarcodeException.ExceptionType.NullOrEmptyData);
        }
        else if (!BarcodeBase.CharsExists(this.Data, validChars))
        {
            throw new BarcodeException(BarcodeException.ExceptionType.InvalidBarcodeData);
        }
        else
        {
            base.Validate();

            // Data is overwritten with check char and "+", so a second Validate call on the same
            // instance would fail the digit check because of the appended "+".
            string d = this.Data + this.ComputeCheckChar().ToString() + "+";
            this.Data = d;
            this.Encode();
        }
    }
}
