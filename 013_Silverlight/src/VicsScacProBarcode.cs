/*
 * A GS1-128 code that accepts pattern-matching values and puts a fixed string in front of them
 * before the base encoding. Its display text sets the first five characters between two fixed
 * strings, followed by the rest.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class VicsScacProBarcode : GS1128Barcode
{
	public VicsScacProBarcode()
	{
	}

	private static string validPattern = StringTable.abv(1554899268);

	public override bool IsValidInput(string value)
	{
		return Regex.IsMatch(value, VicsScacProBarcode.validPattern);
	}

	protected override void Encode()
	{
		base.Code(StringTable.abv(1554899294) + this.Code());
		base.Encode();
		if (this.DisplayCode())
		{
			// 'È' characters are removed first, so the five-character split counts only data
			// characters.
			string text2 = base.Code().Replace('È'.ToString(), string.Empty);
			this.encodedText = string.Format(StringTable.abv(1554881997), new object[]
			{
				StringTable.abv(1554899477) + text2.Substring(0, 5) + StringTable.abv(1554899485),
				text2.Substring(5)
			});
			this.SetDisplayText(this.encodedText);
		}
	}
}
