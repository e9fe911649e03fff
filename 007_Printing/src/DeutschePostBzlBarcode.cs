/*
 * Validates a code against a pattern. BuildSymbol completes a 12-character code with a weighted
 * mod-11 check digit, frames its 2-, 8- and 3-character parts with resource strings for the base
 * symbol, and captions the code in groups of 2, 2, 3, 3 and 3 characters.
 */
using Neodynamic.SDK.Printing;

internal sealed class DeutschePostBzlBarcode : BarcodeBase
{
	private string code = string.Empty;

	public override string GetBarcodeData()
	{
		return base.GetBarcodeData();
	}

	public override void SetBarcodeData(string s)
	{
		if (BarcodeSymbology2.IsMatchPattern(s, ResourceStrings2.GetString(1460780265)))
		{
			code = s;
			base.SetBarcodeData(s);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void BuildSymbol()
	{
		if (code.Length == 12)
		{
			int checkDigit = BarcodeSymbology2.CalculateWeightedMod11Check(code.Substring(2, 8));
			// The check digit goes after the tenth character, making 13 characters. Because code
			// itself is overwritten, a later build does not insert the digit twice. A code of any
			// other length under 13 makes Substring(10, 3) throw.
			code = code.Substring(0, 10) + checkDigit.ToString() + code.Substring(10, 2);
		}
		base.SetBarcodeData(ResourceStrings2.GetString(1460780197) + code.Substring(0, 2) + ResourceStrings2.GetString(1460780205) + code.Substring(2, 8) + ResourceStrings2.GetString(1460780197) + code.Substring(10, 3));
		base.BuildSymbol();
		if (GetUseChecksum())
		{
			SetCaption(string.Concat(new string[]
			{
				code.Substring(0, 2),
				ResourceStrings2.GetString(1460771115),
				code.Substring(2, 2),
				ResourceStrings2.GetString(1460771115),
				code.Substring(4, 3),
				ResourceStrings2.GetString(1460771115),
				code.Substring(7, 3),
				ResourceStrings2.GetString(1460771115),
				code.Substring(10, 3)
			}));
		}
	}

	public DeutschePostBzlBarcode()
	{
		SetShowLabel(true);
		SetCode128Options(Code128.Auto);
	}
}
