/*
 * Code 128 symbol fixed to code set C whose value is checked against a resource pattern. A
 * 19-character value gets an EAN check digit appended. When the checksum text is shown, the value
 * is displayed in groups of four characters.
 */
using Neodynamic.WebControls.BarcodeProfessional;


internal sealed class GroupedCode128Barcode : Code128Barcode {

  /// <summary>
  /// Value as passed to the base, including the check digit if one was added; DrawBars builds the
  /// display text from it.
  /// </summary>
  private string valueWithCheckDigit = string.Empty;


  public GroupedCode128Barcode() {
    SetIsDrawn(true);
    SetCodeSet(Code128.C);
  }


  public override string GetValueText() {
    return base.GetValueText();
  }


  public override void SetValueText(string value) {
    if (IsMatchPattern(value, ResourceStrings.GetString(2108194247))) {
      // Only a 19-character value gets a computed digit appended, making 20 characters; other
      // lengths that pass the pattern are stored unchanged.
      if (value.Length == 19) {
        valueWithCheckDigit = value + ComputeEanCheckDigit(value).ToString();
      }else {
        valueWithCheckDigit = value;
      }

      base.SetValueText(valueWithCheckDigit);
      return;
    }

    throw new BarcodeException(11000);
  }//SetValueText


  protected override void DrawBars() {
    base.DrawBars();

    if (GetShowChecksum()) {
      string separator = ResourceStrings.GetString(2108214441);
      // Groups of 4 are joined by the resource separator, and the last group takes everything from
      // index 16, so the value needs at least 16 characters. For example, 20 characters give five
      // groups of four.
      SetCustomText(valueWithCheckDigit.Substring(0, 4) + separator + valueWithCheckDigit.Substring(4, 4) + separator + valueWithCheckDigit.Substring(8, 4) + separator + valueWithCheckDigit.Substring(12, 4) + separator + valueWithCheckDigit.Substring(16));
    }
  }//DrawBars

}//GroupedCode128Barcode
