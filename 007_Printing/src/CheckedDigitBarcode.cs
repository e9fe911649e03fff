using System;
using System.Diagnostics.CodeAnalysis;
using Neodynamic.SDK.Printing;

internal sealed class CheckedDigitBarcode : BarcodeSymbology2
{
	public CheckedDigitBarcode()
	{
		digitPatterns = new string[10] { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
	}

	private string[] digitPatterns;

	private static string digitsPattern = "^(([0-9]{6})|([0-9]{3} [0-9]{3})|([0-9]{1,6}))$";

	internal override void InitializeLayout()
	{
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
		{
			throw new BarcodeException(10000);
		}

		// Takes six digits, three digits, a space and three digits, or one to six digits: BuildBars
		// converts each character to a pattern index by subtracting '0' and encodes six digits.
		if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), digitsPattern))
		{
			throw new BarcodeException(11000);
		}

		base.InitializeLayout();
		BuildBars();
	}

	protected void BuildBars()
	{
		int index;
		System.Text.StringBuilder bars = new System.Text.StringBuilder();

		// Short input is padded with zeros to six digits, and only the first six digits are
		// encoded.
		string barCode = GetBarcodeData().Replace(" ", string.Empty).PadRight(6, '0');

		int sum = 0;
		for (index = 0; index < 6; index++)
		{
			sum += barCode[index] - 48;
		}

		// The check digit makes the digit sum a multiple of ten: 123456 sums to 21, so the check
		// digit is 9; a sum of 20 gives 0.
		int checkDigit = 10 - (sum % 10) == 10 ? 0 : 10 - (sum % 10);
		barCode = barCode.Substring(0, 6) + checkDigit.ToString();

		// The six data digits are emitted last-to-first, followed by the check digit.
		for (index = 5; index >= 0; index--)
		{
			bars.Append(digitPatterns[barCode[index] - 48]);
		}

		bars.Append(digitPatterns[barCode[6] - 48]);

		// draw the bar code
		for (index = 0; index < bars.Length; index++)
		{
			if (bars[index] == '0')
			{
				AddBar(false, GetModuleWidth());
			}
			else
			{
				AddBar(true, GetModuleWidth());
			}
		}

		if (GetUseChecksum())
		{
			SetCaption(GetBarcodeData());
		}
	}

}
