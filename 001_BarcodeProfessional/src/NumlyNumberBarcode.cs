/*
 * A Code 39 variant whose setter accepts only values matching a fixed regex and stores them with
 * one resource string removed; after bars are built, the label puts that string back between four
 * fixed-width groups.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes GS1 data in a Code 39 based barcode.
/// </summary>
internal sealed class NumlyNumberBarcode : Code39Barcode
{
	public NumlyNumberBarcode()
	{
		SetInverted(false);
		SetWideRatio(3d);
		SetBarHeight(0.2);
	}

	public override string GetContent()
	{
		return base.GetContent();
	}

	public override void SetContent(string value)
	{
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988575441)))
		{
			string digits = value.Replace(ResourceStrings.GetString(-1988565981), string.Empty);
			base.SetContent(digits);
			return;
		}

		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	protected override void BuildBars()
	{
		base.BuildBars();

		// The label slices characters 0–4, 5–10, 11–16 and 17–18, so stored content shorter than
		// 19 characters throws ArgumentOutOfRangeException.
		if (GetShowGuards())
			SetLabel(ResourceStrings.GetString(-1988575528) + GetContent().Substring(0, 5) + ResourceStrings.GetString(-1988565981) + GetContent().Substring(5, 6) + ResourceStrings.GetString(-1988565981) + GetContent().Substring(11, 6) + ResourceStrings.GetString(-1988565981) + GetContent().Substring(17, 2));
	}
}
