/*
 * Checks input against a stored pattern and keeps it in the data field. At build time,
 * 12-character data gets a modulus-11 check digit. The 13 characters then go to the Code 128 base,
 * split 2-8-3 with separator strings between the parts. SetData must run before BuildSymbols,
 * which needs exactly 12 or at least 13 characters.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

// Deutsche Post BZL (Code 128): part 001's Code128Barcode3 (the class its engine builds for this symbology),
// ported onto this part's classes under the name this part calls it by.
internal sealed class DeutschePostBzlBarcode : Code128Symbol
{
	private string data = string.Empty;

	public DeutschePostBzlBarcode()
	{
		SetIncludeChecksum(true);
		CodeSet(Code128.Auto);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetData()
	{
		return base.GetData();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetData(string value)
	{
		// Input that fails the pattern throws 11000 and leaves the data field unchanged.
		if (BarcodeBase.MatchesPattern(value, ResourceStrings.GetString(-1988562919)))
		{
			data = value;
			base.SetData(value);
			return;
		}
		throw new BarcodeException(11000);
	}

	protected override void BuildSymbols()
	{
		if (data.Length == 12)
		{
			// The digit is computed over characters 2–9 and placed at index 10, before the last
			// two characters. The field keeps the 13-character result, so a later build skips this
			// step.
			int num = BarcodeBase.CalculateModulus11CheckDigit(data.Substring(2, 8));
			data = data.Substring(0, 10) + num.ToString() + data.Substring(10, 2);
		}
		base.SetData(ResourceStrings.GetString(-1988571187) + data.Substring(0, 2) + ResourceStrings.GetString(-1988571179) + data.Substring(2, 8) + ResourceStrings.GetString(-1988571187) + data.Substring(10, 3));
		base.BuildSymbols();
		if (GetIsValidated())
		{
			SetEncodedText(data.Substring(0, 2) + ResourceStrings.GetString(-1988563893) + data.Substring(2, 2) + ResourceStrings.GetString(-1988563893) + data.Substring(4, 3) + ResourceStrings.GetString(-1988563893) + data.Substring(7, 3) + ResourceStrings.GetString(-1988563893) + data.Substring(10, 3));
		}
	}
}
