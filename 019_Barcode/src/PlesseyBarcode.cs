// Plessey: part 001's AlphanumericEncoder (the class its engine builds for this symbology), ported onto this
// part's BarcodeBase under the name this part calls it by.
internal sealed partial class PlesseyBarcode : BarcodeBase {

    /// <summary>
    /// Created inverted, which other parts of the class read as a flag.
    /// </summary>
    public PlesseyBarcode() {

        this.SetIncludeChecksum(true);

    }

    private static string terminatorPattern = "UUUUMMM110";

    private static string validationPattern = @"^[\d]+$";

    private string[] charPatterns = new string[] {
            "UUU110",
            "UUM210",
            "UUM190",
            "UUM200",
            "UUL090",
            "UMU210",
            "UMU190",
            "UMU200",
            "UML180",
            "ULU110",
            "ULU090",
            "ULU100",
            "ULL080",
            "MUU210",
            "MUU190",
            "MUU200"};

    internal override void BuildGeometry() {

        if ((((this.GetData() == null) || 
                    (this.GetData().Length == 0)))) {

            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);

        }

        if (!BarcodeBase.MatchesPattern(this.GetData(), validationPattern)) {

            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(11000);

        }

        // Content is limited to 65 digits. Longer input is reported with the same error code as
        // empty content.
        if ((this.GetData().Length > 65)) {

            throw new Neodynamic.Web.MVC.Barcode.BarcodeException(10000);

        }

        base.BuildGeometry();

        this.EncodeBars();

    }

    /// <summary>
    /// The bar builder that BuildGeometry calls; it is in none of the copies of this encoder in
    /// the sources, so it is written from the Plessey standard: start 1101, each digit as four
    /// bits (least significant first, 0 a narrow bar and wide space, 1 a wide bar and narrow
    /// space), an eight-bit CRC (polynomial x^8+x^7+x^6+x^5+x^3+1) when a checksum is included,
    /// then the termination bar and stop pattern.
    /// </summary>
    private void EncodeBars() {
        System.Collections.Generic.List<int> bits = new System.Collections.Generic.List<int>();
        for (int i = 0; i < this.GetData().Length; i++) {
            int value = this.GetData()[i] - '0';
            for (int b = 0; b < 4; b++) {
                bits.Add((value >> b) & 1);
            }
        }
        System.Text.StringBuilder widths = new System.Text.StringBuilder("31311331");
        foreach (int bit in bits) {
            widths.Append(bit == 1 ? "31" : "13");
        }
        if (this.GetIncludeChecksum()) {
            int[] register = new int[bits.Count + 8];
            bits.CopyTo(register);
            int[] polynomial = { 1, 1, 1, 1, 0, 1, 0, 0, 1 };
            for (int i = 0; i < bits.Count; i++) {
                if (register[i] == 1) {
                    for (int j = 0; j < 9; j++) {
                        register[i + j] ^= polynomial[j];
                    }
                }
            }
            for (int i = 0; i < 8; i++) {
                widths.Append(register[bits.Count + i] == 1 ? "31" : "13");
            }
        }
        widths.Append("331311313");
        // Widths alternate bar and space, starting with a bar.
        System.Text.StringBuilder flags = new System.Text.StringBuilder();
        for (int i = 0; i < widths.Length; i++) {
            flags.Append(i % 2 == 0 ? 'b' : 's');
        }
        this.AddPattern(widths.ToString(), flags.ToString());
        if (this.GetIsValidated()) {
            this.SetEncodedText(this.GetData());
        }
    }
}
