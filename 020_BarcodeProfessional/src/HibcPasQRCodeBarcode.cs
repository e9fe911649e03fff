/*
 * Validates text against four patterns after removing a leading prefix, then builds a QR symbol
 * from that prefix, the data and a computed check character. SetValueText keeps the stripped text
 * in data, and BuildRectangles rebuilds the encoded text from data on every call, so repeated
 * builds do not stack the prefix or the check character. When GetStructured() is true, the encoded
 * text is wrapped in extra fields and escape processing is switched on before the base draws it.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class HibcPasQRCodeBarcode : QRCodeEncoder {
	public HibcPasQRCodeBarcode() {
	}

	public bool GetAddCheckChar() {
		return this.showHumanText;
	}
	public void SetAddCheckChar(bool value) {
		this.showHumanText = value;
	}
	public bool GetStructured() {
		return this.hasAddOn;
	}
	public void SetStructured(bool value) {
		this.hasAddOn = value;
	}
	[SpecialName]
	public override string GetValueText() {
		return base.GetValueText();
	}

	[SpecialName]
	public override void SetValueText(string value) {
		this.data = TextHelper.StripPrefix(value, ResourceStrings.GetString(-1988569857));
		if (BarcodeSymbology.IsMatchPattern(this.data, ResourceStrings.GetString(-1988569980)) || BarcodeSymbology.IsMatchPattern(this.data, ResourceStrings.GetString(-1988569988)) || BarcodeSymbology.IsMatchPattern(this.data, ResourceStrings.GetString(-1988570149)) || BarcodeSymbology.IsMatchPattern(this.data, ResourceStrings.GetString(-1988570185))) {
			base.SetValueText(this.data);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void BuildRectangles() {
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(-1988569857));
		stringBuilder.Append(this.data);
		// The check character is computed over the prefix plus the data, so the prefix counts
		// toward it.
		stringBuilder.Append(TextHelper.ComputeCheckCharacter(stringBuilder.ToString()));
		base.SetValueText(stringBuilder.ToString());
		if (this.GetStructured()) {
			string text = ResourceStrings.GetString(-1988569916);
			string text2 = ResourceStrings.GetString(-1988569892);
			base.SetValueText(ResourceStrings.GetString(-1988569880) + text + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904) + base.GetValueText() + text + text2);
			this.SetProcessEscapes(true);
		}
		base.BuildRectangles();
		if (this.GetShowChecksum()) {
			// This runs after base.BuildRectangles, so it changes only the label text, not the drawn
			// symbol.
			base.SetValueText(ResourceStrings.GetString(-1988561258) + base.GetValueText() + ResourceStrings.GetString(-1988561258));
			// showHumanText, which SetAddCheckChar writes, chooses the TextHelper.FormatReadable
			// label over the raw text.
			if (this.showHumanText) {
				this.SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
				return;
			}
			this.SetCustomText(base.GetValueText());
		}
	}

	private bool showHumanText = true;
	private bool hasAddOn;
	private string data = string.Empty;
}
