/// <summary>
/// FedEx Ground 96: GS1-128 over the digits; a 21-digit value gets an EAN check digit computed
/// over characters 7 onward, and the text groups the digits 7, 7 and the rest. Ported from the
/// twin in part 020 (SplitFormatEncoder); the group separator is the one SscCode128 uses.
/// </summary>
internal sealed class FedExGround96Barcode : GS1128Barcode
{
    protected override void Encode()
    {
        string original = Code();
        // The original value is restored after encoding, so the display text stays unchanged.
        if (Code().Length == 21)
        {
            base.Code(Code() + BarcodeEncoder2.ComputeCheckDigit(Code().Substring(7)).ToString());
        }
        base.Encode();
        base.Code(original);
        if (DisplayCode())
        {
            // The text splits into 7, 7 and the rest; this relies on the value having at least 14
            // characters.
            string separator = StringTable.abv(1554885308);
            this.encodedText = Code().Substring(0, 7) + separator + Code().Substring(7, 7) + separator + Code().Substring(14);
            SetDisplayText(this.encodedText);
        }
    }
}
