using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class CheckDigitBarcode : BarcodeBase
{
	/// <summary>
	/// Each digit maps to five widths, where 1 is wide and 0 is narrow, indexed by the digit's
	/// value.
	/// </summary>
	string[] AIs = { "00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010" };

	public CheckDigitBarcode()
	{ }


	static string patternKoreaPost = "^(([0-9]{6})|([0-9]{3}\\-[0-9]{3})|([0-9]{1,6}))$";

	internal override void Validate()
	{
		if (this.GetCodeToEncode() == null || this.GetCodeToEncode().Length == 0)
		{
			throw new BarcodeException(CodeValidationError.CodeToEncodeCannotBeEmpty);
		}

		if (!ValidateCodeWithRegExp(this.GetCodeToEncode(), patternKoreaPost))
		{
			throw new BarcodeException(CodeValidationError.ActualCodeDoesNotMatchSymbology);
		}

		base.Validate();

		EncodeBars();
	}

	protected void EncodeBars()
	{
		int i;

		System.Text.StringBuilder s;

		//remove the optional hyphen
		string code = this.GetCodeToEncode().Replace("-", string.Empty).PadRight(6, '0');

		int sum = 0;
		for (i = 0; i < 6; i++)
		{
			sum = sum + (code[i] - 0x30);
		}

		s = new System.Text.StringBuilder();
		// The check digit is 10 minus the sum of the digits mod 10, with 10 folded to 0. Example:
		// a sum of 23 gives 7.
		int checkdigit = 10 - (sum % 10);
		if (checkdigit == 10)
		{
			checkdigit = 0;
		}
		code = code + checkdigit.ToString();

		// The six digits are written in reverse order, followed by the check digit.
		for (i = 5; i >= 0; i--)
		{
			s.Append(AIs[code[i] - 0x30]);
		}
		s.Append(AIs[code[6] - 0x30]);			  //checkdigit

		//Start with black pattern
		bool doingBlackPattern = true;

		for (i = 0; i < s.Length; i++)
		{
			// A '0' width times deltaX is zero, so only '1' elements store a visible width, yet
			// the colour alternates for every element.
			if (s[i] == '0')
			{
				base.StoreBarThin(false, this.GetBarDeltaX() * (s[i] - 0x30));
			}
			else
			{
				base.StoreBarThin(doingBlackPattern, this.GetBarDeltaX() * (s[i] - 0x30));
			}
			doingBlackPattern = !doingBlackPattern;
		}

		if (this.GetShowText())
		{
			AddCodeInTextLabel(this.GetCodeToEncode());
		}
	}
}
