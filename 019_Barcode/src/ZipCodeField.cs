using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

// VICS SCAC PRO: part 001's SsccEncoder (the class its engine builds for this symbology),
// ported onto this part's classes under the name this part calls it by.
internal sealed class ZipCodeField : Gs1CompositeBarcode {

    /// <summary>
    /// Allows digits, the lowercase letters a to d, and the hyphen.
    /// </summary>
    private static string validationPattern = @"^[\dabcd-]+$";

    public override bool IsValidInput(string value) {

        return Regex.IsMatch(value, validationPattern);

    }

    protected override void EncodeBars() {

        // A prefix is prepended on each build, so the stored content keeps growing if this runs
        // repeatedly.
        base.SetData((ResourceStrings.GetString(-1988606636) + this.GetData()));

        base.EncodeBars();

        if (this.GetIsValidated()) {

            string content = base.GetData();

            char separator = ((char)(200));

            // Character 200 is removed from the label text only. The first five characters are
            // formatted separately from the rest.
            string data = content.Replace(separator.ToString(), String.Empty);

            this.encodedData = String.Format(ResourceStrings.GetString(-1988606548), (ResourceStrings.GetString(-1988572763) + (data.Substring(0, 5) + ResourceStrings.GetString(-1988572755))), data.Substring(5));

            this.SetEncodedText(this.encodedData);

        }

    }

}
