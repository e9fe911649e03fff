/*
 * Validates values with a stored regular expression and uses the first character of the mod-7
 * check's text as the check character.
 */
using System.Text.RegularExpressions;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class AlphanumericEncoder : DelimitedBarcodeBase {
		public override bool IsValid(string value) {
			return Regex.IsMatch(value, ResourceStrings.GetString(2108215533));
		}
		protected internal override char CheckCharacter() {
			return BarcodeSymbology.ComputeMod7Check(GetValueText()).ToString()[0];
		}
	}
}
