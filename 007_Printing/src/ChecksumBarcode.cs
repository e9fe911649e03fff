/*
 * Wraps a DataMatrixBarcode so that its data carries a check character computed by
 * Code39Utilities. SetBarcodeData inserts a check character into the new value. It passes the
 * result to the base class only if it matches one of four resource patterns, and throws
 * BarcodeException 11000 otherwise. BuildModules later rebuilds the data from a resource prefix,
 * the stored barcodeData and a freshly computed check character. It can wrap that data for
 * extended mode, lets the base class build the modules, and then sets the caption.
 */
using System.Text;
using Neodynamic.SDK.Printing;

/// <summary>
/// Barcode whose data carries a computed check character
/// </summary>
internal sealed class ChecksumBarcode : DataMatrixBarcode
{
	private bool showChecksum;
	private bool humanReadable = true;
	private string barcodeData = string.Empty;

	public ChecksumBarcode()
	{
	}

	public bool GetHumanReadable()
	{
		return humanReadable;
	}

	public void SetHumanReadable(bool value)
	{
		humanReadable = value;
	}

	public bool GetShowChecksum()
	{
		return showChecksum;
	}

	public void SetShowChecksum(bool value)
	{
		showChecksum = value;
	}

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string value)
	{
		// barcodeData is assigned before the pattern test, so it keeps the new value even when the
		// exception below is thrown.
		barcodeData = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460785981));
		if (BarcodeSymbology2.IsMatchPattern(barcodeData, ResourceStrings2.GetString(1460785922))
			|| BarcodeSymbology2.IsMatchPattern(barcodeData, ResourceStrings2.GetString(1460785850))
			|| BarcodeSymbology2.IsMatchPattern(barcodeData, ResourceStrings2.GetString(1460785745))
			|| BarcodeSymbology2.IsMatchPattern(barcodeData, ResourceStrings2.GetString(1460785653)))
		{
			base.SetBarcodeData(barcodeData);
			return;
		}
		throw new BarcodeException(11000);
	}

	override protected void BuildModules()
	{
		StringBuilder data = new StringBuilder(ResourceStrings2.GetString(1460785981));
		data.Append(barcodeData);
		// The check character is computed over the prefix plus the data, so it depends on the
		// prefix as well as on barcodeData.
		data.Append(Code39Utilities.ComputeCheckChar(data.ToString()));
		base.SetBarcodeData(data.ToString());

		// With show-checksum on, the data is wrapped in further resource strings around the
		// separator, and extended mode is switched on before the base class builds modules.
		if (GetShowChecksum())
		{
			string separator = ResourceStrings2.GetString(1460786042);
			string suffix = ResourceStrings2.GetString(1460786002);
			base.SetBarcodeData(ResourceStrings2.GetString(1460785958) + separator + ResourceStrings2.GetString(1460785964) + ResourceStrings2.GetString(1460785998) + base.GetBarcodeData() + separator + suffix);
			SetExtendedMode(true);
		}

		base.BuildModules();

		// The caption is set only when GetUseChecksum is true; humanReadable chooses
		// Code39Utilities.ToDisplayText over the raw wrapped data.
		if (GetUseChecksum())
		{
			base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
			if (humanReadable)
			{
				SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
				return;
			}
			SetCaption(base.GetBarcodeData());
		}
	}
}
