/*
 * Validates values against a regex loaded from resources and builds barcodes by prefixing the
 * data; with checksums on, it splits the stored data after five characters to form the caption.
 */
using System.Text.RegularExpressions;

internal sealed class CodeFormatter : AddOnCodeHelper {
  private static string validPattern = ResourceStrings2.GetString(1460742712);

  public override bool Validate(string value) {
    string x = value;
    return Regex.IsMatch(x, validPattern);
  }

  protected override void CreateBarcode() {
    char x = '\u00C8';
    // The prefix is set before base.CreateBarcode is called, so it is already in place for that
    // call.
    SetBarcodeData(ResourceStrings2.GetString(1460742686) + GetBarcodeData());
    base.CreateBarcode();
    if (GetUseChecksum()) {
      string y = GetBarcodeData();
      string a = y.Replace(x.ToString(), string.Empty);
      EncodedText = string.Format(ResourceStrings2.GetString(1460742710), ResourceStrings2.GetString(1460732683) + a.Substring(0, 5) + ResourceStrings2.GetString(1460785973),
          a.Substring(5));
      SetCaption(EncodedText);
    }
  }
}
