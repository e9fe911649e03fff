/*
 * Encodes a value as Code 128 after accepting only digits, lowercase a to d and hyphens, with a
 * resource prefix put in front.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class VicsScacProBarcode : Code128Barcode2 {

    private static string validationPattern = @"^[\dabcd-]+$";

    public override bool ValidateInput(string value) {

        return Regex.IsMatch(value, validationPattern);

    }

    protected override void BuildEncoding() {

        base.SetValueText((ResourceStrings.GetString(-1988606636) + this.GetValueText()));

        base.BuildEncoding();

        if (this.GetShowChecksum()) {

            string content = base.GetValueText();

            char separator = ((char)(200));

            // With character 200 removed, the first 5 characters fill the first format slot,
            // wrapped in two resource strings, and the rest the second.
            string data = content.Replace(separator.ToString(), String.Empty);

            this.encodedData = String.Format(ResourceStrings.GetString(-1988606548), (ResourceStrings.GetString(-1988572763) + (data.Substring(0, 5) + ResourceStrings.GetString(-1988572755))), data.Substring(5));

            this.SetCustomText(this.encodedData);

        }

    }

}
