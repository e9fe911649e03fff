/*
 * Checks input against two fixed layouts and renders it as GS1-128 bars. When right-aligned, it
 * then rebuilds the caption with the first five data characters set apart from the rest.
 */
using System;
using System.Text.RegularExpressions;

/// <summary>
/// A GS1-128 based barcode whose caption shows the encoded data in groups.
/// </summary>
internal sealed class GroupedBarcode : Gs1Barcode128 {

	private static string ontPattern = "^[0-9]{10}[ ]?[0-9]{4}[A-Za-z]{4}$|^[0-9]{12}$";

	//custom methods
	public override bool ValidateData(string value) {
		return Regex.IsMatch(value, ontPattern);
	}

	protected override void RenderBars() {
		base.SetText(StringTable.GetCachedString(-809562779) + GetText());
		base.RenderBars();
		if (GetRightAligned()) {
			string displayD = base.GetText();
			int dFactor = 200;
			// Characters with code 200 are removed first, so the five-character split counts only
			// the remaining characters.
			string strData = displayD.Replace(((char)dFactor).ToString(), String.Empty);
			EncodedText = String.Format("{0} {1}", StringTable.GetCachedString(-809512682) + strData.Substring(0, 5) + "  ", strData.Substring(5));
			SetCaption(EncodedText);
		}
	}
}
