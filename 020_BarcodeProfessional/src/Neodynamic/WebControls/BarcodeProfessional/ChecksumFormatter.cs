/*
 * Prepares the value for the base encoder: it optionally validates the value and sets display text
 * from the normalized original. It then expands the value, prefixes a resource string and replaces
 * every 'È' with that same string.
 */
using System;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class ChecksumFormatter : BarcodeBase {
		private bool enabled;
		public bool IsEnabled() {
			return enabled;
		}

		public void SetEnabled(bool value) {
			enabled = value;
		}

		protected override void Encode() {
			if (IsEnabled()) {
				Code128Barcode2.ValidateEncodedData(GetValueText());
			}
			if (GetShowChecksum() && string.IsNullOrEmpty(GetCustomText())) {
				SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));
			}
			SetProcessTilde(true);
			string expanded = Code128Barcode2.ExpandAiData(GetValueText());
			SetValueText(ResourceStrings.GetString(2108222478) + expanded.Replace('È'.ToString(), ResourceStrings.GetString(2108222478)));
			base.Encode();
		}
	}
}
