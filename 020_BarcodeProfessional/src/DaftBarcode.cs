/*
 * Checks that the value is non-empty and matches a character pattern, resets the base bars, and
 * then turns each upper-cased character into one bar through AddStartStopBar.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class DaftBarcode : BarcodeSymbology {
	private static string validChars = ResourceStrings.GetString(-1988562828);

	internal override void ResetBarCollection() {
		if (GetValueText() == null || GetValueText().Length == 0) {
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeSymbology.IsMatchPattern(GetValueText(), validChars)) {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetBarCollection();
		EncodeText();
	}

	protected void EncodeText() {
		var message = GetValueText().ToUpperInvariant();
		for (var i = 0; i < message.Length; i++) {
			AddStartStopBar(message[i]);
		}
		// With the checksum shown, the caption is the value as entered, not the upper-cased form.
		if (GetShowChecksum()) {
			SetCustomText(GetValueText());
		}
	}
}
