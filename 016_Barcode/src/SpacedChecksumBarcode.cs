/*
 * Code 128 symbol whose text must be at least 28 characters long, start with a character coded 32
 * to 127 and match a pattern after it. The caption shows the text from its second character in
 * spaced groups, plus a check character that is not encoded in the bars.
 */
using System;
using System.Linq;
using System.Text;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

sealed class SpacedChecksumBarcode : Code128Encoder
{
	string _data = String.Empty;

	public SpacedChecksumBarcode()
	{
		SetShowText(true);
		SetCodeSet(Code128.Auto);
	}

	public override void SetText(string value)
	{

		if (value == null)
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}
		else if (value.Length < 28)
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}
		else if ((byte)value[0] < (byte)32 || (byte)value[0] > (byte)127)
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}
		else if (BarcodeBase.IsMatchPattern(value.Substring(1), ResourceStrings.bqj(-1709368977)))
		{
			_data = value;
			base.SetText(value);
		}
		else
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}

	}

	public override string GetText()
	{
		return base.GetText();
	}

	protected override void RenderBars()
	{
		base.RenderBars();

		if (GetDisplayCode())
		{

			int num2;

			// Start at 36; for each character add its position in chart, subtract 36 if above 36,
			// double, and subtract 37 if at least 37. Finally take 37 minus the result, mapping 36
			// to 0. Positions 5 then 20 give 10, then 23, so chart[14].
			double num = 36;
			double num3 = num;

			string chart = ResourceStrings.bqj(-1709369018);

			StringBuilder builder = new StringBuilder();

			for (num2 = 1; num2 < _data.Length; num2++)
			{

				builder.Append(_data[num2]);

				num3 += chart.IndexOf(_data[num2]);

				if (num3 > num)
				{
					num3 -= num;
				}

				num3 *= 2D;

				if (num3 >= num + 1D)
				{
					num3 -= num + 1D;
				}

				// Spaces split the shown characters into groups of 4, 3, 4, 4, 4, 2, 3 and 3,
				// followed by the rest.
				switch (num2)
				{
					case 4:
					case 7:
					case 11:
					case 15:
					case 19:
					case 21:
					case 24:
					case 27:
						builder.Append(' ');
						break;
				}

			}

			num3 = num + 1D - num3;

			if (num3 == num)
			{
				num3 = 0D;
			}

			builder.Append(chart[(int)num3]);

			SetResult(builder.ToString());

		}

	}
}
