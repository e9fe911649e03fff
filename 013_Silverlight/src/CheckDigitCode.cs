/*
 * Checks a value against a pattern and a check character, then completes it before the GS1-128
 * base encoding. A 16-character code gets a computed digit appended, and a 17-character code gets
 * a fixed prefix.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class CheckDigitCode : GS1128Barcode
{
	public CheckDigitCode()
	{
	}

	private static string validPattern = StringTable.abv(1554879489);

	public override bool IsValidInput(string value)
	{
		if (Regex.IsMatch(value, CheckDigitCode.validPattern))
		{
			if (value.Length == 16)
			{
				// A 16-character value is accepted only when the flag from AddChecksum() allows it.
				return this.AddChecksum();
			}
			// For any other length, the character at position 16 must equal the GS1 check digit
			// computed over the first 16 characters.
			return BarcodeBase.Gs1CheckDigit(value.Substring(0, 16)).ToString() == value.Substring(16, 1);
		}
		else
		{
			return false;
		}
	}

	protected override void Encode()
	{
		int length = this.Code().Length;
		// Appending the digit brings a 16-character code to 17, so it also takes the prefix in the
		// next step.
		if (length == 16)
		{
			base.Code(this.Code() + BarcodeBase.Ean13CheckDigit(this.Code()).ToString());
		}
		if (this.Code().Length == 17)
		{
			base.Code(StringTable.abv(1554899250) + this.Code());
		}
		base.Encode();
		if (this.DisplayCode())
		{
			// The display text drops 'È' characters and sets the first three characters between
			// two fixed strings, ahead of the rest.
			string text = base.Code().Replace('È'.ToString(), string.Empty);
			this.encodedText = string.Format(StringTable.abv(1554881997), new object[]
			{
				StringTable.abv(1554899477) + text.Substring(0, 3) + StringTable.abv(1554899485),
				text.Substring(3)
			});
			this.SetDisplayText(this.encodedText);
		}
	}
}
