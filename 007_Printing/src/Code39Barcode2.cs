/*
 * Builds a barcode from text that carries a mod-43 check character. SetBarcodeData replaces any
 * parenthesised part with its check character and rejects input that matches none of four
 * patterns. BuildSymbol later frames the stored text, appends a check character, optionally wraps
 * it for escape processing, and sets the caption.
 */
using Neodynamic.SDK.Printing;
using System.Text;

internal sealed class Code39Barcode2 : TextBarcodeBase
{
	private bool strictInput;

	private bool showText = true;

	private string data = string.Empty;

	public bool GetShowText()
	{
		return showText;
	}

	public void SetShowText(bool value)
	{
		showText = value;
	}

	public bool GetStrictInput()
	{
		return strictInput;
	}

	public void SetStrictInput(bool value)
	{
		strictInput = value;
	}

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string s)
	{
		// The same prefix string is passed here and prepended in BuildSymbol, so the check
		// character for the parenthesised part is computed over the same leading text.
		data = Code39Utilities.InsertCheckChar(s, ResourceStrings2.GetString(1460785981));
		if (!BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460785922)) && !BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460785850)) && !BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460785745)) && !BarcodeSymbology2.IsMatchPattern(data, ResourceStrings2.GetString(1460785653)))
		{
			throw new BarcodeException(11000);
		}
		base.SetBarcodeData(data);
	}

	protected override void BuildSymbol()
	{
		// Reads the field stored by SetBarcodeData, so SetBarcodeData must run first. The appended
		// check character covers the prefix as well as the data.
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings2.GetString(1460785981));
		stringBuilder.Append(data);
		stringBuilder.Append(Code39Utilities.ComputeCheckChar(stringBuilder.ToString()));
		base.SetBarcodeData(stringBuilder.ToString());
		if (GetStrictInput())
		{
			string marker = ResourceStrings2.GetString(1460786042);
			string terminator = ResourceStrings2.GetString(1460786002);
			base.SetBarcodeData(ResourceStrings2.GetString(1460785958) + marker + ResourceStrings2.GetString(1460785964) + ResourceStrings2.GetString(1460785998) + base.GetBarcodeData() + marker + terminator);
			SetProcessEscapes(true);
		}
		base.BuildSymbol();
		if (GetUseChecksum())
		{
			base.SetBarcodeData(ResourceStrings2.GetString(1460777883) + base.GetBarcodeData() + ResourceStrings2.GetString(1460777883));
			if (showText)
			{
				SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
				return;
			}
			SetCaption(base.GetBarcodeData());
		}
	}
}
