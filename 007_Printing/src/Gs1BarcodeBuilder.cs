/*
 * Before drawing an Aztec symbol, it optionally validates the stored data. If checksums are in use
 * and no caption is set, it fills the caption from that data. It then converts the data and hands
 * it to the base draw.
 */
using Neodynamic.SDK.Printing;

internal sealed class Gs1BarcodeBuilder : AztecBarcode {
	private bool enabled;

	public bool IsEnabled() {
		return enabled;
	}

	public void SetEnabled3(bool value) {
		enabled = value;
	}

	protected override void DrawSymbol() {
		if (IsEnabled()) {
			AddOnCodeHelper.ValidateApplicationIdentifiers(base.GetBarcodeData());
		}

		if (GetUseChecksum() && string.IsNullOrEmpty(GetCaption())) {
			SetCaption(AddOnCodeHelper.FormatAiString(base.GetBarcodeData()));
		}

		SetEscapeSequencesEnabled(true);
		string encoded = AddOnCodeHelper.ConvertAiToData(base.GetBarcodeData());
		// One resource string serves as the leading prefix and also replaces every 'È' in the
		// converted data.
		base.SetBarcodeData(ResourceStrings2.GetString(1460779396) + encoded.Replace('È'.ToString(), ResourceStrings2.GetString(1460779396)));
		base.DrawSymbol();
	}
}
