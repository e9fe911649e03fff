using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class ImContainerBarcode : Code128Barcode2
{
	private string rawContent = string.Empty;
	internal static string ContentPattern = ResourceStrings.GetString(-1988605947);

	public override string GetValueText()
	{
		return base.GetValueText();
	}

	/// <summary>
	/// rawContent is stored only after validation, so a rejected value leaves it unchanged.
	/// </summary>
	public override void SetValueText(string value)
	{
		if (!BarcodeSymbology.IsMatchPattern(value, ImContainerBarcode.ContentPattern))
			throw new BarcodeException(11000);
		rawContent = value;
		base.SetValueText(value);
	}

	/// <summary>
	/// A leading 'Ó' character is put before the raw content only at build time, while the
	/// label shows the content without it.
	/// </summary>
	protected override void BuildEncoding()
	{
		SetIsDrawn(true);
		char ch = 'Ó';
		// This calls the base SetValueText directly, which skips this class's pattern check on
		// the prefixed string.
		base.SetValueText(ch.ToString() + rawContent);
		base.BuildEncoding();
		base.SetValueText(rawContent);
		if (GetShowChecksum())
			SetCustomText(rawContent);
	}
}
