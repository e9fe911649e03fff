/// <summary>
/// TriOptic: Code 39 framed by '$' start and stop characters, without check character or text,
/// in the extended character table. Created by BarcodeSettings; ported from the report item's twin.
/// </summary>
internal sealed class DollarFramedBarcode : Code39Barcode
{
	protected sealed override char StartCharacter()
	{
		return '$';
	}

	protected sealed override char StopCharacter()
	{
		return '$';
	}

	internal sealed override void ResetShapes()
	{
		SetInverted(false);
		SetShowText(false);
		SetUseTable(true);
		base.ResetShapes();
	}
}
