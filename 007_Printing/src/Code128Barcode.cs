/*
 * Code 128 barcode, shown with its label, that rejects data not matching a stored pattern and
 * keeps the accepted code for its caption.
 */
using Neodynamic.SDK.Printing;

internal sealed class Code128Barcode : BarcodeBase
{
	private string code = string.Empty;

	public Code128Barcode()
	{
		SetShowLabel(true);
		SetCode128Options(Code128.C);
	}

	public override string GetBarcodeData()
	{
			return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string value)
	{
			if (BarcodeSymbology2.IsMatchPattern(value, ResourceStrings2.GetString(1460743321)))
			{
				// A 19-character value gets its computed GTIN check digit appended, making 20
				// characters; other accepted lengths are kept as given.
				if (value.Length == 19)
				{
					Code128Barcode barcode = this;
					string data = value;
					int num = BarcodeSymbology2.CalculateGtinCheckDigit(value);
					string text = data + num;
					barcode.code = text;
				}
				else
				{
					code = value;
				}
				base.SetBarcodeData(code);
				return;
			}
			throw new BarcodeException(11000);
	}

	protected override void BuildSymbol()
	{
		base.BuildSymbol();
		if (GetUseChecksum())
		{
			// With 20 characters, the caption is five groups of four, joined by one stored
			// separator.
			SetCaption(code.Substring(0, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(4, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(8, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(12, 4) + ResourceStrings2.GetString(1460771115) + code.Substring(16));
		}
	}
}
