/*
 * Encodes data with a check character appended as a QR-based symbol. `SetContent` adds a check
 * character, accepts the result only if it matches one of four resource patterns, and keeps it in
 * `data`. `DrawModules` rebuilds the content with a prefix and a computed check character and
 * optionally wraps it for an add-on. After the base draws, it sets the label from the content when
 * guards are shown.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;
internal sealed class CompositeBarcode : QRCodeSymbol {
	public CompositeBarcode() {
	}

	public bool GetShowHumanText() {
		return this.showHumanText;
	}
	public void SetShowHumanText(bool value) {
		this.showHumanText = value;
	}
	public bool GetHasAddOn() {
		return this.hasAddOn;
	}
	public void SetHasAddOn(bool value) {
		this.hasAddOn = value;
	}
	[SpecialName]
	public override string GetContent() {
		return base.GetContent();
	}

	[SpecialName]
	public override void SetContent(string value) {
		// `data` is assigned before validation, so it keeps the rejected value when this throws.
		this.data = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988569857));
		if (BarcodeBase.IsMatchPattern(this.data, ResourceStrings.GetString(-1988569980)) || BarcodeBase.IsMatchPattern(this.data, ResourceStrings.GetString(-1988569988)) || BarcodeBase.IsMatchPattern(this.data, ResourceStrings.GetString(-1988570149)) || BarcodeBase.IsMatchPattern(this.data, ResourceStrings.GetString(-1988570185))) {
			base.SetContent(this.data);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void DrawModules() {
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(-1988569857));
		stringBuilder.Append(this.data);
		// The computed check character covers the prefix plus the stored data.
		stringBuilder.Append(CheckCharCalculator.ComputeCheckChar(stringBuilder.ToString()));
		base.SetContent(stringBuilder.ToString());
		if (this.GetHasAddOn()) {
			string text = ResourceStrings.GetString(-1988569916);
			string text2 = ResourceStrings.GetString(-1988569892);
			// For add-ons the content is wrapped in fixed resource strings, and escape handling is
			// turned on so the base draws the wrapped form.
			base.SetContent(ResourceStrings.GetString(-1988569880) + text + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904) + base.GetContent() + text + text2);
			this.SetEscapeEnabled(true);
		}
		base.DrawModules();
		if (this.GetShowGuards()) {
			// The label content is surrounded by a resource string. With `showHumanText` set,
			// `CheckCharCalculator.StripMarkers` removes markers before the label is shown.
			base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
			if (this.showHumanText) {
				this.SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
				return;
			}
			this.SetLabel(base.GetContent());
		}
	}

	private bool showHumanText = true;
	private bool hasAddOn;
	private string data = string.Empty;
}
