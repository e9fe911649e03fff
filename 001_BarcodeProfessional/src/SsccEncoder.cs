/*
 * Builds an SSCC-style label on top of the GS1-128 barcode. Input is accepted by a regex, and the
 * content is prefixed with a resource string before the base builds the bars. With guards shown,
 * the label is formatted from the content with the separator marker removed, split after its fifth
 * character.
 */
using System;



using System.Text;



using System.Text.RegularExpressions;






internal sealed class SsccEncoder : Gs1128Barcode {

    /// <summary>
    /// VICS SCAC PRO: ten digits, an optional space, four digits and four letters, or twelve
    /// digits.
    /// </summary>
    private static string validationPattern = @"^[0-9]{10}[ ]?[0-9]{4}[A-Za-z]{4}$|^[0-9]{12}$";

    public override bool IsValidInput(string value) {

        return Regex.IsMatch(value, validationPattern);

    }

    protected override void BuildBars() {

        base.SetContent((ResourceStrings.GetString(-1988606636) + this.GetContent()));

        base.BuildBars();

        if (this.GetShowGuards()) {

            string content = base.GetContent();

            // (char)200 is 'È', the marker stripped before splitting. The remaining data needs at
            // least five characters, or Substring throws.
            char separator = ((char)(200));

            string data = content.Replace(separator.ToString(), String.Empty);

            this.EncodedData = String.Format(ResourceStrings.GetString(-1988606548), (ResourceStrings.GetString(-1988572763) + (data.Substring(0, 5) + ResourceStrings.GetString(-1988572755))), data.Substring(5));

            this.SetLabel(this.EncodedData);

        }

    }

}
