/*
 * Draws a 2- or 5-digit add-on after the base EAN symbol. The constructor accepts only 2 or 5 and
 * falls back to 2 for any other count. Build fits the content to that many digits, picks an
 * odd/even parity for each digit from a checksum, then appends a start pattern followed by each
 * digit's odd or even pattern with separators in between. For digits flagged by AppendControl or
 * IsLowered, Margin is shifted by NarrowWidth/13 while that digit is drawn and restored
 * afterwards.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class UpcEanRenderer : Ean13Encoder
{
	private int digitCount = 2;

	public UpcEanRenderer(int digits)
	{
		switch (digits)
		{
			case 2:
			case 5:
					this.digitCount = digits;
					break;
			default:
					this.digitCount = 2;
					break;
		}
	}

	internal override void Build()
	{
		if (Content() == null && Content().Length == 0)
			throw new System.ArgumentException(ResourceStrings.GetString(1721518272));

		// The margin is saved before base.Build runs, so every shifted digit is offset from the
		// same value and then restored to it.
		double shift = NarrowWidth() / 13.0;
		double margin = Margin();
		base.Build();

		String text;
		// Pads on the left with zeros, then keeps the first digitCount characters. Example: with 5
		// digits, "42" becomes "00042" and "1234567" becomes "12345".
		text = Content().PadLeft(this.digitCount, '0').Substring(0, this.digitCount);

		if (this.digitCount == 2)
		{
			SupplementMode(Neodynamic.WinRT.Supplement.Digits2);
		}
		else
		{
		    SupplementMode(Neodynamic.WinRT.Supplement.Digits5);
		}
		int i;
		String pattern = string.Empty;

        if (Caption() == Neodynamic.WinRT.Supplement.Digits2)
		{
		    int value;
			try
			{
				// Text that does not parse counts as 0, which selects the default parity.
				value = Int32.Parse(text, CultureInfo.InvariantCulture);
			}
			catch
			{
				value = 0;
			}

			string parity = ResourceStrings.GetString(1721526867);
			// Example: "37" gives 37 % 4 = 1, which picks the second parity string.
			if ((value % 4) == 1)
				parity = ResourceStrings.GetString(1721526858);

			if ((value % 4) == 2)
				parity = ResourceStrings.GetString(1721526853);

			if ((value % 4) == 3)
				parity = ResourceStrings.GetString(1721526908);

			AppendPattern(ResourceStrings.GetString(1721518764), ResourceStrings.GetString(1721521537));
			// 'E' selects EvenPatterns. Even digits move the margin up for AppendControl and down
			// for IsLowered, and odd digits move it the other way.
			if (parity[0] == 'E' )
			{
			    if (Ean13Encoder.AppendControl(text[0]))
			    {
			        Margin(margin + shift);
			    }
				else if (Ean13Encoder.IsLowered(text[0]))
				{
				    Margin(margin - shift);
				}
			    pattern = EvenPatterns[text[0]];
			}
			else
			{
				if (Ean13Encoder.AppendControl(text[0]))
				{
					Margin(margin - shift);
				}
				else if (Ean13Encoder.IsLowered(text[0]))
				{
					Margin(margin + shift);
				}
			    pattern = OddPatterns[text[0]];
			}
			AppendPattern(pattern, ResourceStrings.GetString(1721517533));
			// The margin is restored before the separator, so the shift applies only to the digit
			// pattern.
			Margin(margin);
			AppendPattern(ResourceStrings.GetString(1721527150), ResourceStrings.GetString(1721526903));
			if (parity[1] == 'E' )
			{
				if (Ean13Encoder.AppendControl(text[1]))
				{
					Margin(margin + shift);
				}
				else if (Ean13Encoder.IsLowered(text[1]))
				{
					Margin(margin - shift);
				}
				pattern = EvenPatterns[text[1]];
			}
			else
			{
				if (Ean13Encoder.AppendControl(text[1]))
				{
					Margin(margin - shift);
				}
				else if (Ean13Encoder.IsLowered(text[1]))
				{
					Margin(margin + shift);
				}
			    pattern = OddPatterns[text[1]];
			}
			AppendPattern(pattern, ResourceStrings.GetString(1721517533));
			Margin(margin);

		}
		else
		{
			bool odd = true;
			int oddSum = 0;
			int evenSum = 0;
			// Walks from the rightmost digit, which counts as odd, alternating leftward.
			for (int k = (text.Length) - 1; k >= 0; k--)
			{
			    if (odd)
			    {
			        oddSum += Int32.Parse(text[k].ToString(), CultureInfo.InvariantCulture);
			    }
			    else
			    {
			        evenSum += Int32.Parse(text[k].ToString(), CultureInfo.InvariantCulture);
			    }
			    odd = !odd;
			}
			// Example: "12345" gives odd 5+3+1 = 9 and even 4+2 = 6, so 27 + 54 = 81, and its last
			// digit 1 indexes FirstDigitParities.
			int weighted = (oddSum * 3) + (evenSum * 9);

			string weightedText;
			weightedText = weighted.ToString();
			string parities;
			parities = FirstDigitParities[Int32.Parse(weightedText.Substring(weightedText.Length-1, 1), CultureInfo.InvariantCulture)];

			AppendPattern(ResourceStrings.GetString(1721518764), ResourceStrings.GetString(1721521537));

			for (i = 0; i < 5; i++)
			{
				if (parities[i] == 'E' )
				{
					if (Ean13Encoder.AppendControl(text[i]))
					{
						Margin(margin + shift);
					}
					else if (Ean13Encoder.IsLowered(text[i]))
					{
						Margin(margin - shift);
					}
					pattern = EvenPatterns[text[i]];
				}
				else
				{
					if (Ean13Encoder.AppendControl(text[i]))
					{
						Margin(margin - shift);
					}
					else if (Ean13Encoder.IsLowered(text[i]))
					{
						Margin(margin + shift);
					}
				    pattern = OddPatterns[text[i]];
				}
				AppendPattern(pattern, ResourceStrings.GetString(1721517533));
				Margin(margin);
				// A separator goes between digits but not after the fifth.
				if (i < 4)
				{
					AppendPattern(ResourceStrings.GetString(1721527150), ResourceStrings.GetString(1721526903));
				}
			}
		}

		if (ShowGuard())
		{
			((BarcodeBase)this).Caption(text);
		}
	}
}
