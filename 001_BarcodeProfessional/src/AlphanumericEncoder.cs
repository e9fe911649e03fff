internal sealed partial class AlphanumericEncoder : BarcodeBase {

    /// <summary>
    /// The constructor calls SetInverted(true), so every new instance starts with that flag on
    /// before any content is checked or drawn.
    /// </summary>
    public AlphanumericEncoder() {

        this.SetInverted(true);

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

    /// <summary>
    /// Validation runs before base.ResetShapes and EncodeBars. Invalid content therefore throws
    /// before either call runs.
    /// </summary>
    internal override void ResetShapes() {

        if ((((this.GetContent() == null) || 
                    (this.GetContent().Length == 0)))) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        // The pattern ^[\d]+$ accepts only runs of one or more digits. Letters, spaces and signs
        // fail here.
        if (!BarcodeBase.IsMatchPattern(this.GetContent(), validationPattern)) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

        // Content longer than 65 characters is rejected with the same exception code as empty
        // content. Sixty-five digits passes; sixty-six throws.
        if ((this.GetContent().Length > 65)) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        base.ResetShapes();

        this.EncodeBars();

    }

}
