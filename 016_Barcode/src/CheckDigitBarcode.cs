using System;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class CheckDigitBarcode : BarcodeBase
{
	/// <summary>
	/// Each digit maps to its element widths in modules, bar and space in turn from a bar,
	/// indexed by the digit's value; a 0 is an element of no width.
	/// </summary>
	string[] AIs = { "1313150613", "0713131313", "0417131313", "1506131313", "0413171313", "17171313", "1315061313", "0413131713", "17131713", "13171713" };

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
			// A '0' element has no width and is stored as an empty space; the colour still
			// alternates, so the elements on either side of it join.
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
