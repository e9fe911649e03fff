/*
 * Checks the barcode data, turns it into pattern codes, and sets a caption and a tag built from
 * the data and its returned checksum.
 */
using Neodynamic.SDK.Printing;

internal sealed class BarcodeEncoder : BarcodeSymbology2
{
	private string caption = string.Empty;

	internal string checksum = string.Empty;

	public BarcodeEncoder()
	{
	}

	private static string validPattern = ResourceStrings2.GetString(1460771128);

	internal override void InitializeLayout()
	{
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validPattern))
		{
			throw new BarcodeException(11000);
		}
		base.InitializeLayout();
		// Encoding runs only after both checks pass and the base layout is set up.
		EncodeData();
	}

	protected void EncodeData()
	{
		string text = MaxiCodeEncoder.Encode(GetBarcodeData(), out checksum);
		if (text != null)
		{
			for (int i = 0; i < text.Length; i++)
			{
				AddPatternCode(text[i]);
			}
		}
		if (GetBarcodeData().Length > 10)
		{
			// Longer data is split after its second and tenth characters: twelve characters give
			// 2, separator, 8, separator, 2.
			caption = GetBarcodeData().Substring(0, 2) + ResourceStrings2.GetString(1460771115) + GetBarcodeData().Substring(2, 8) + ResourceStrings2.GetString(1460771115) + GetBarcodeData().Substring(10);
		}
		else
		{
			caption = GetBarcodeData().Substring(0, 2) + ResourceStrings2.GetString(1460771115) + GetBarcodeData().Substring(2, 8);
		}
		// The tag is the separator followed by the checksum from Encode.
		SetTag(ResourceStrings2.GetString(1460771115) + checksum);
		SetCaption(caption);
	}
}
