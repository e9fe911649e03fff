using System;

/// <summary>
/// GS1 QR Code: GS1 application identifier data is checked when asked, formatted for display and
/// written after an FNC1 ("~1") with each 'È' group separator turned into GS before drawing.
/// Ported from part 007's Gs1Barcode, in the form of EscapedTextBarcode (GS1 Aztec) here.
/// </summary>
internal sealed class PrefixedTextField : BarcodeLayoutBase
{
	bool enabled;
	public bool GetEnabled() { return enabled; }
	public void SetEnabled(bool value) { enabled = value; }

	protected override void DrawModules()
	{
		if (GetEnabled()) Gs1BarcodeEncoder.ParseAiData(GetText());
		if (GetShowCheck() && string.IsNullOrEmpty(GetResult())) SetResult(Gs1BarcodeEncoder.FormatAiString(GetText()));

		SetEscapeSequences(true);
		string normalized = Gs1BarcodeEncoder.NormalizeAiData(GetText());
		SetText("~1" + normalized.Replace('È', '\u001D'));
		base.DrawModules();
	}
}

/// <summary>
/// GS1 rectangular Micro QR Code, as PrefixedTextField is for QR Code (ported from part 007's
/// GS1RectMicroQrCodeBarcode).
/// </summary>
internal sealed class Gs1128Barcode : RectMicroQrCodeBarcode
{
	bool linkEnabled;
	public bool GetLinkEnabled() { return linkEnabled; }
	public void SetLinkEnabled(bool value) { linkEnabled = value; }

	protected override void BuildRectangles()
	{
		if (GetLinkEnabled()) Gs1BarcodeEncoder.ParseAiData(GetText());
		if (GetShowCheck() && string.IsNullOrEmpty(GetResult())) SetResult(Gs1BarcodeEncoder.FormatAiString(GetText()));

		SetEscapeSequences(true);
		string normalized = Gs1BarcodeEncoder.NormalizeAiData(GetText());
		SetText("~1" + normalized.Replace('È', '\u001D'));
		base.BuildRectangles();
	}
}
