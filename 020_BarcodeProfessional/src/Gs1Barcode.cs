/*
 * Validates the value text, keeps only its digits, and passes the first 20 digits and the
 * remainder to ChecksumCalculator.Encode, whose result string is added one character at a time as
 * bars. When the checksum text is shown, the raw value is split into groups of 2, 3, 6 and 9
 * characters. Lengths 25, 29 and 31 add groups of 5, 5-4 or 5-4-2.
 */
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;


internal sealed class Gs1Barcode : BarcodeSymbology {

  /// <summary>
  /// Loaded once when the class is first used; ResetBarCollection rejects values that do not match
  /// it with error 11000.
  /// </summary>
  private static string validPattern = ResourceStrings.GetString(2108207521);


  internal override void ResetBarCollection() {
    if (GetValueText() == null || GetValueText().Length == 0)
      throw new BarcodeException(10000);

    if (!IsMatchPattern(GetValueText(), validPattern))
      throw new BarcodeException(11000);

    base.ResetBarCollection();
    EncodeData();
  }//ResetBarCollection


  protected void EncodeData() {
    StringBuilder digits = new StringBuilder();

    for (int i = 0; i < GetValueText().Length; i++) {
      if (BarcodeHelpers.IsDigit(GetValueText()[i])) {
        digits.Append(GetValueText()[i]);
      }
    }

    string text = digits.ToString();
    // Needs at least 20 digits once non-digits are dropped; secondPart may be empty.
    string firstPart = text.Substring(0, 20);
    string secondPart = text.Substring(20);

    string bars = ChecksumCalculator.Encode(firstPart, secondPart);

    // A null result adds no bars and is not reported.
    if (bars != null) {
      for (int i = 0; i < bars.Length; i++) {
        AddStartStopBar(bars[i]);
      }
    }

    if (GetShowChecksum()) {
      string separator = ResourceStrings.GetString(2108214441);
      string value = GetValueText();

      // The display groups come from the raw value, not the digit-only text. For 31 characters the
      // groups are 2-3-6-9-5-4-2, ending at 31; other lengths show only the first four groups.
      text = value.Substring(0, 2) + separator + value.Substring(2, 3) + separator + value.Substring(5, 6) + separator + value.Substring(11, 9);

      if (value.Length == 25) {
        text = text + separator + value.Substring(20, 5);
      }else if (value.Length == 29) {
        text = text + separator + value.Substring(20, 5) + separator + value.Substring(25, 4);
      }else if (value.Length == 31) {
        text = text + separator + value.Substring(20, 5) + separator + value.Substring(25, 4) + separator + value.Substring(29, 2);
      }

      SetCustomText(text);
    }
  }//EncodeData

}//Gs1Barcode
