/*
 * Adds input checks and readable text on top of Gs1CompositeBarcode. Input of 16 characters gets a
 * check digit appended, a fixed prefix is placed in front, and the base class draws the bars.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

using Neodynamic.Web.MVC.Barcode;

class SsccBarcode : Gs1CompositeBarcode {
    private static string _pattern = EmbeddedResourceStrings.GetString(821080333);
    /// <summary>
    /// Check if the string is of a valid format
    /// </summary>
    public override bool IsValidInput(string q) {
        // A 16-character match is accepted only when the check digit will be added later. Any
        // other match must carry at index 16 the check digit of its first 16 characters, so it
        // must be at least 17 long.
        if (Regex.IsMatch(q, _pattern)) {
            if (q.Length == 16)
                return GetIncludeChecksum();
            else
                return CalculateEanCheckDigit(q.Substring(0, 16)).ToString() ==
                    q.Substring(16, 1);
        }
        else
            return false;
    }

    protected override void EncodeBars() {
        if (GetData().Length == 16) {
            string ln = GetData();
            // For 16 digits the left-to-right weights put 3 on the last digit, which gives the
            // same value IsValidInput compares against.
            int w = CalculateEanCheckDigitFromLeft(GetData());

            base.SetData(ln + w.ToString());
        }

        // The prefix goes in on every call, after any check digit, so the base encoder gets the
        // prefix plus 17 characters when 16 were given.
        base.SetData(EmbeddedResourceStrings.GetString(821069303) + GetData());

        base.EncodeBars();

        if (GetIsValidated()) {
            // The readable text drops every 'È' marker, then wraps the first three characters in
            // two fixed strings and formats them together with the rest.
            String s = base.GetData().Replace('È'.ToString(), String.Empty);
            encodedData = String.Format(EmbeddedResourceStrings.GetString(821080353),
                                        new object[] {
                                            EmbeddedResourceStrings.GetString(821048289) + s.Substring(0, 3) + EmbeddedResourceStrings.GetString(821048297),
                                            s.Substring(3) });
            SetEncodedText(encodedData);
        }
    }
}
