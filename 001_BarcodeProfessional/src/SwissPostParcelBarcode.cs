/*
 * A Code 128 subset C encoder whose setter accepts content only if it matches a fixed pattern and
 * keeps the raw value; after rendering, the label splits that value into groups of 2, 2, 6 and the
 * rest, joined by one resource string.
 */
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes a Code 128 (subset C) barcode.
/// </summary>
internal sealed class SwissPostParcelBarcode : Code128Encoder
{
	/// <summary>
	/// Holds the value last accepted by SetContent; the label is built from it.
	/// </summary>
	private string Code128ext = string.Empty;

	public SwissPostParcelBarcode()
	{
		SetInverted(true);
		Subset(Code128.C);
	}

	/// <summary>
	/// The text to encode.
	/// </summary>
	public override string GetContent()
	{
		return base.GetContent();
	}

	public override void SetContent(string value)
	{
		if (BarcodeBase.IsMatchPattern(value, ResourceStrings.GetString(-1988570781)))
		{
			//store original value
			Code128ext = value;
			base.SetContent(value);
			return;
		}

		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void RenderBars()
	{
		base.RenderBars();

		// Substring(10) needs at least 10 characters, otherwise it throws
		// ArgumentOutOfRangeException.
		if (GetShowGuards())
			SetLabel(Code128ext.Substring(0, 2) + ResourceStrings.GetString(-1988559637) + Code128ext.Substring(2, 2) + ResourceStrings.GetString(-1988559637) + Code128ext.Substring(4, 6) + ResourceStrings.GetString(-1988559637) + Code128ext.Substring(10));
	}
}
