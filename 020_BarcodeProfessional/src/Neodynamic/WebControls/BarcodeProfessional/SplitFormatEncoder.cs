/*
 * Validates values with a stored pattern; when encoding, it appends a computed check digit to
 * 21-character values and then restores the original value.
 */
using System.Text.RegularExpressions;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class SplitFormatEncoder : Code128Barcode2 {
		private static string validPattern = ResourceStrings.GetString(2108220088);
		public override bool ValidateInput(string value) {
			return Regex.IsMatch(value, validPattern);
		}
		protected override void BuildEncoding() {
			string original = GetValueText();
			// The check digit covers the last 14 characters; other lengths are encoded as given.
			if (GetValueText().Length == 21) {
				base.SetValueText(GetValueText() + BarcodeSymbology.ComputeEanCheckDigit(GetValueText().Substring(7)).ToString());
			} else {
				base.SetValueText(GetValueText());
			}
			base.BuildEncoding();
			base.SetValueText(original);
			if (base.GetShowChecksum()) {
				// The display text is cut from the restored value at positions 7 and 14, so the
				// added check digit is not shown, and the value needs at least 14 characters.
				this.encodedData = string.Format(ResourceStrings.GetString(2108220052), base.GetValueText().Substring(0, 7), base.GetValueText().Substring(7, 7), base.GetValueText().Substring(14));
				this.SetCustomText(this.encodedData);
			}
		}
	}
}
