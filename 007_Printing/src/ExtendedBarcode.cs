/*
 * Prepares application identifier data for a DataMatrixBarcode through AddOnCodeHelper before the
 * base class builds modules. With extendedMode2 set, the identifiers are validated first. A
 * formatted caption is set only when GetUseChecksum is true and no caption exists. Each 'È' in the
 * converted data becomes the resource string that is also prefixed.
 */
using System;

/// <summary>
/// Barcode whose data is encoded through the add-on code helper
/// </summary>
internal sealed class ExtendedBarcode : DataMatrixBarcode
{
	private bool extendedMode2;

	public bool GetExtendedMode2()
	{
		return extendedMode2;
	}

	public void SetExtendedMode2(bool value)
	{
		extendedMode2 = value;
	}

	override protected void BuildModules()
	{
		if (GetExtendedMode2())
			AddOnCodeHelper.ValidateApplicationIdentifiers(GetBarcodeData());

		if (GetUseChecksum() && string.IsNullOrEmpty(GetCaption()))
			SetCaption(AddOnCodeHelper.FormatAiString(GetBarcodeData()));

		SetExtendedMode(true);
		string encoded = AddOnCodeHelper.ConvertAiToData(GetBarcodeData());
		SetBarcodeData(ResourceStrings2.GetString(1460779396) + encoded.Replace('È'.ToString(), ResourceStrings2.GetString(1460779396)));
		base.BuildModules();
	}
}
