/*
 * Restricts Code39Barcode to one data format. SetData checks the input against a pattern, removes
 * a separator string and stores the rest. Encode runs the base encoding and then rebuilds the
 * readable text with the separators put back.
 */
using System;
using System.Text.RegularExpressions;

using Neodynamic.Web.MVC.Barcode;

sealed class NumlyNumberBarcode : Code39Barcode
{

    /// <summary>
    /// Sets fixed options: no check character, wide elements three modules wide, and bar height
    /// 0.2.
    /// </summary>
    public NumlyNumberBarcode() {
        SetIncludeChecksum(false);
        SetWideRatio(3d);
        SetBarHeight(0.2);
    }

    public override string GetData() {
        return base.GetData();
    }

    public override void SetData(string value) {
        // Input that fails the pattern is rejected before anything is stored.
        if (Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821054485))) {
            string s = value.Replace(EmbeddedResourceStrings.GetString(821042791), string.Empty);
            base.SetData(s);
        }
        else
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }


    protected override void Encode() {
        base.Encode();

        if (GetIsValidated()) {
            // Regroups the stored characters as 5, 6, 6 and 2 after a prefix, joined by the same
            // string SetData removed, so the data must hold at least 19 characters or Substring
            // throws.
            SetEncodedText(EmbeddedResourceStrings.GetString(821054534) +
                            GetData().Substring(0, 5) + EmbeddedResourceStrings.GetString(821042791) +
                            GetData().Substring(5, 6) + EmbeddedResourceStrings.GetString(821042791) +
                            GetData().Substring(11, 6) + EmbeddedResourceStrings.GetString(821042791) +
                            GetData().Substring(17, 2));
        }
    }
}
