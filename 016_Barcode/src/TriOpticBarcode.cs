// Tri-Optic: part 001's DollarFramedBarcode (the class its engine builds for this symbology), ported onto
// this part's Code39Barcode under the name RenderOptions.Build calls it by.
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// TriOptic: Code 39 framed by '$' start and stop characters, without check character or text,
/// in the extended character table. Created by BarcodeSettings; ported from the report item's twin.
/// </summary>
internal sealed class TriOpticBarcode : Code39Barcode
{
	protected sealed override char GetStartChar()
	{
		return '$';
	}

	protected sealed override char GetStopChar()
	{
		return '$';
	}

	internal sealed override void Validate()
	{
		SetShowText(false);
		SetDisplayStartStopChar(false);
		SetFullAsciiMode(true);
		base.Validate();
	}
}
