using System;



using System.Text;


using System.Globalization;

using System.Text.RegularExpressions;






/// <summary>
/// Interleaved 2 of 5. Digits are paired so that the first of each pair sets the bar widths and the
/// second sets the space widths.
/// </summary>
internal sealed class Interleaved2Of5Encoder : BarcodeRenderer {

    public override string GetContent() {

        return base.GetContent();

    }

    public override void SetContent(string value) {

        // Only digit strings are accepted. Other values throw error 11000 and leave the current
        // content unchanged.
        if (Regex.IsMatch(value, @"^[\d]+$")) {

            base.SetContent(value);

            return;

        } else {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

    }

    protected override void DrawBars() {

        int checksum = default(int);

        string data = this.GetContent();

        // The appended check digit makes the length grow by one, and pairing needs an even
        // total, so data of even length gets a leading zero.
        if (((data.Length % 2) == 0)) {

            data = ("0" + data);

        }

        try {

            checksum = BarcodeBase.CalculateWeightedMod10Checksum(data);

            data = (data + checksum.ToString());

        } catch (Exception ex) {

            throw ex;

        }

        this.AddPattern("nnnn", "bwbw");

        for (int position = 0; (position < data.Length); position = (position + 2)) {

            int element;

            string firstPattern = ((string)(this.CharPatterns[data[position]]));

            string secondPattern = ((string)(this.CharPatterns[data[(position + 1)]]));

            for (element = 0; (element < 5); element = (element + 1)) {

                char width = firstPattern[element];

                this.AddPattern(width.ToString(System.Globalization.CultureInfo.InvariantCulture), "b");

                width = secondPattern[element];

                this.AddPattern(width.ToString(System.Globalization.CultureInfo.InvariantCulture), "w");

            }

        }

        this.AddPattern("wnn", "bwb");

        if (this.GetShowGuards()) {

            // Splits the label after the eleventh character, before the check digit of 11-digit
            // data; shorter data is split before its check digit.
            int labelSplit = Math.Min(11, data.Length - 1);
            this.SetLabel(((data.Substring(0, labelSplit) 
                            + (ResourceStrings.GetString(-1988565981) 
                            + data.Substring(labelSplit)))));

        }

    }

}
