/*
 * Turns GS1 input into an Aztec value. Validation is optional. When the checksum is shown and no
 * display text is set, the normalized input is kept for display. The AI data is then expanded and
 * rewritten before the base encoder runs.
 */
using System;
using Neodynamic.WebControls.BarcodeProfessional;

/// <summary>
/// Encodes GS1 data in an Aztec Code barcode.
/// </summary>
internal sealed class Gs1AztecCodeBarcode : AztecCodeEncoder
{
	private bool preprocessEnabled;

	public bool IsPreprocessEnabled()
	{
		return preprocessEnabled;
	}

	public void SetProcessGs1(bool value)
	{
		preprocessEnabled = value;
	}

	protected override void BuildModules()
	{
		if (IsPreprocessEnabled())
			Code128Barcode2.ValidateEncodedData(GetValueText());

		if (GetShowChecksum() && string.IsNullOrEmpty(GetCustomText()))
			SetCustomText(Code128Barcode2.NormalizeDataString(GetValueText()));

		SetProcessTilde(true);

		string wBary = Code128Barcode2.ExpandAiData(GetValueText());

		// The resource string goes in front of the data and also replaces each 'È'.
		SetValueText(ResourceStrings.GetString(-1988571924) + wBary.Replace('È'.ToString(), ResourceStrings.GetString(-1988571924)));

		base.BuildModules();
	}
}
