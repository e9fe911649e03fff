using System;



using System.Text;









/// <summary>
/// Korea Post encoder for six digits, three digits, a hyphen and three digits, or one to six
/// digits.
/// </summary>
internal sealed class MsiEncoder : BarcodeBase {

    public MsiEncoder() {

    }

    private static string validationPattern = @"^(([0-9]{6})|([0-9]{3}\-[0-9]{3})|([0-9]{1,6}))$";

    // Each digit's element widths in modules, bar and space in turn from a bar; a 0 is an
    // element of no width.
    private string[] digitPatterns = new string[] {
            "1313150613",
            "0713131313",
            "0417131313",
            "1506131313",
            "0413171313",
            "17171313",
            "1315061313",
            "0413131713",
            "17131713",
            "13171713"};

    internal override void ResetShapes() {

        if ((((this.GetContent() == null) || 
                    (this.GetContent().Length == 0)))) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        if (!BarcodeBase.IsMatchPattern(this.GetContent(), validationPattern)) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

        base.ResetShapes();

        this.EncodeBars();

    }

    protected void EncodeBars() {

        int index;

        StringBuilder widths = new StringBuilder();

        // The hyphen is removed and the result is right-padded to 6 digits.
        string digits = this.GetContent().Replace("-", String.Empty).PadRight(6, '0');

        int sum = 0;

        index = 0;

        for (; (index < 6); index = (index + 1)) {

            sum = (sum 
                        + (((byte)(digits[index])) - 48));

        }

        // Plain mod-10 sum complement. For example, 1+2+3+4+5+6 = 21, so the check digit is 10 - 1
        // = 9. A sum ending in 0 gives 0.
        int checkDigit = (10 - (sum % 10));

        if ((checkDigit == 10)) {

            checkDigit = 0;

        }

        digits = (digits + checkDigit.ToString());

        index = 5;

        // The six data digits are emitted in reverse order, and the check digit comes last.
        for (; (index >= 0); index = (index - 1)) {

            widths.Append(this.digitPatterns[(((byte)(digits[index])) - 48)]);

        }

        widths.Append(this.digitPatterns[(((byte)(digits[6])) - 48)]);

        bool isBar = true;

        index = 0;

        for (; (index < widths.Length); index = (index + 1)) {

            // A '0' width always draws a space, whatever the bar or space alternation says at that
            // point.
            if ((widths[index] == '0')) {

                this.AddBar(false, (this.GetModuleWidth() * (((byte)(widths[index])) - 48)));

            } else {

                this.AddBar(isBar, (this.GetModuleWidth() * (((byte)(widths[index])) - 48)));

            }

            // The alternation still flips after a '0', so later elements keep their bar or space
            // position.
            isBar = !isBar;

        }

        if (this.GetShowGuards()) {

            this.SetLabel(this.GetContent());

        }

    }

}
