/*
 * SetData checks an uppercase copy of the value against the allowed characters and keeps that
 * copy. BuildSymbols then forces the checksum on and selects the automatic code set. It rebuilds
 * the base data with a separator character before the data and another after position 11, plus a
 * function character after position 8, and then runs the base encoder. ConvertToNumber maps a 23-
 * or 15-character code to digits and returns an EAN check digit.
 */
using System;
using System.Linq;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Gs1128Barcode : Code128Symbol
{
	private string upperData = string.Empty;
	public Gs1128Barcode() : base()
	{
	}
	internal static string AllowedCharacters = EmbeddedResourceStrings.GetString(821040715);
	public override string GetData()
	{
		return base.GetData();
	}
	public override void SetData(string value)
	{
		// Only upperData feeds BuildSymbols; the base class receives the value in its original
		// case.
		upperData = value.ToUpperInvariant();
		if (!BarcodeBase.MatchesPattern(upperData, AllowedCharacters))
		{
			throw new BarcodeException(11000);
		}
		base.SetData(value);
	}
	protected override void BuildSymbols()
	{
		SetIncludeChecksum(true);
		char functionChar = 'É';
		char separator = 'Ë';
		CodeSet(Code128.Auto);
		// Needs at least 11 characters in upperData: 0-7, then 8-10, then the rest, with Substring
		// throwing on shorter data.
		base.SetData(separator.ToString() + upperData.Substring(0, 8) + functionChar.ToString() + upperData.Substring(8, 3) + separator.ToString() + upperData.Substring(11));
		base.BuildSymbols();
		if (GetIsValidated())
		{
			// Reads 16 characters from position 8, so upperData must be at least 24 characters
			// long here.
			SetEncodedText(EmbeddedResourceStrings.GetString(821040764) + upperData.Substring(8, 16));
		}
	}
	internal static int ConvertToNumber(string value)
	{
		string code;
		// A 23-character value loses its first 8 characters; only lengths 23 and 15 are accepted.
		if (value.Length == 23)
		{
			code = value.Substring(8);
		}
		else {
			if (value.Length == 15)
			{
				code = value;
			}
			else {
				throw new BarcodeException(13000);
			}
		}
		StringBuilder digits = new StringBuilder();
		for (int i = 0; i < code.Length; i ++)
		{
			if (code[i] >= '0' && code[i] <= '9')
			{
				digits.Append(code[i]);
			}
			else {
				if (code[i] >= 'A' && code[i] <= 'E')
				{
					// 'A' (65) - 60 gives 5, up to 'E', which gives 9. The next two ranges map
					// 'F'-'O' and 'P'-'Y' each onto 0-9, and 'Z' gives 0, so every character adds
					// one digit.
					digits.Append(((byte) code[i]) - 60);
				}
				else {
					if (code[i] >= 'F' && code[i] <= 'O')
					{
						digits.Append(((byte) code[i]) - 70);
					}
					else {
						if (code[i] >= 'P' && code[i] <= 'Y')
						{
							digits.Append(((byte) code[i]) - 80);
						}
						else {
							if (code[i] == 'Z')
							{
								digits.Append('0');
							}
							else {
								throw new BarcodeException(13000);
							}
						}
					}
				}
			}
		}
		return BarcodeBase.CalculateEanCheckDigit(digits.ToString());
	}
}
