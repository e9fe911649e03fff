/*
 * Draws an interleaved two-of-five style bar code with a check digit. `SetContent` accepts only
 * text matching a resource pattern. `DrawBars` appends the check digit, then writes a start
 * pattern, then each character pair interleaved element by element, then a stop pattern. With
 * guards shown, it builds a grouped human-readable label.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;
internal sealed class HmarkBarcode : BarcodeRenderer {
	[SpecialName]
	public override string GetContent() {
		return base.GetContent();
	}

	[SpecialName]
	public override void SetContent(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569342))) {
			base.SetContent(value);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	public ItfHmark GetStartHmark() {
		return this.startHmark;
	}

	public void SetStartHmark(ItfHmark value) {
		this.startHmark = value;
	}

	public ItfHmark GetStopHmark() {
		return this.stopHmark;
	}

	public void SetStopHmark(ItfHmark value) {
		this.stopHmark = value;
	}

	protected override void DrawBars() {
		string text;
		try {
			int num = this.ComputeCheckDigit();
			// `char.Parse` needs a one-character string, so this works only for check digits 0–9.
			char c = char.Parse(num.ToString(CultureInfo.InvariantCulture));
			text = base.GetContent() + c.ToString();
		} catch (Exception ex) {
			throw ex;
		}
		this.AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		// Characters are taken in pairs, so the text with its check digit must have even length.
		for (int i = 0; i < text.Length; i += 2) {
			string text2 = (string)this.CharPatterns[text[i]];
			string text3 = (string)this.CharPatterns[text[i + 1]];
			// The first character's five elements take one resource attribute and the second's
			// take another, alternating element by element.
			for (int j = 0; j < 5; j++) {
				char c = text2[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				c = text3[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}
		this.AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (this.GetShowGuards()) {
			// The label splits the text into groups of 1, 2, 5, 5 and the rest, so it needs at
			// least 13 characters.
			this.SetLabel(text[0].ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988563893) + text.Substring(1, 2) + ResourceStrings.GetString(-1988563893) + text.Substring(3, 5) + ResourceStrings.GetString(-1988563893) + text.Substring(8, 5) + ResourceStrings.GetString(-1988563893) + text.Substring(13));
		}
	}

	private ItfHmark startHmark;
	private ItfHmark stopHmark;
}
