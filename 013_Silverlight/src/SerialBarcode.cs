/*
 * Rejects an empty or non-matching code, then lets the base class build. It keeps only the digits
 * of the code, passes the first 20 and the rest to PostalBarcodeEncoder, and appends each returned
 * character as a symbol. When the code is shown, the display text is the original characters in
 * fixed-width groups joined by one fixed separator, with extra groups for 25-, 29- and
 * 31-character codes.
 */
using System;

internal sealed class SerialBarcode : BarcodeBase
{
	public SerialBarcode()
	{
	}

	private static string validPattern = StringTable.abv(1554880338);

	internal override void BuildBarcode()
	{
		// A null or empty code, or one failing the pattern, throws ArgumentException before any
		// bars are added.
		if (this.Code() == null || this.Code().Length == 0)
		{
			throw new ArgumentException(StringTable.abv(1554885917));
		}
		if (!BarcodeBase.IsMatch(this.Code(), SerialBarcode.validPattern))
		{
			throw new ArgumentException(StringTable.abv(1554886000));
		}
		base.BuildBarcode();
		this.EncodeBars();
	}

	protected void EncodeBars()
	{
		string text = string.Empty;
		int i = 0;
		while (i < this.Code().Length)
		{
			if (Utilities.IsDigit(this.Code()[i]))
			{
				text += this.Code()[i].ToString();
			}
			i++;
		}
		// Substring(0, 20) needs at least 20 digits; the second part is everything after them and
		// may be empty.
		string text4 = text.Substring(0, 20);
		string text5 = text.Substring(20);
		string bars;
		// A null result adds no symbols, but the display text is still set below.
		if ((bars = PostalBarcodeEncoder.Encode(text4, text5)) != null)
		{
			for (int j = 0; j < bars.Length; j++)
			{
				this.AppendSymbol(bars[j]);
			}
		}
		if (this.DisplayCode())
		{
			// The groups are 2, 3, 6 and 9 characters, taken from the code itself rather than the
			// digit-only string. For example, a 25-character code adds a fifth group of 5.
			text = this.Code().Substring(0, 2) + StringTable.abv(1554885308) + this.Code().Substring(2, 3) + StringTable.abv(1554885308) + this.Code().Substring(5, 6) + StringTable.abv(1554885308) + this.Code().Substring(11, 9);
			if (this.Code().Length == 25)
			{
				text = text + StringTable.abv(1554885308) + this.Code().Substring(20, 5);
			}
			else if (this.Code().Length == 29)
			{
				text = string.Concat(new string[]
				{
					text,
					StringTable.abv(1554885308),
					this.Code().Substring(20, 5),
					StringTable.abv(1554885308),
					this.Code().Substring(25, 4)
				});
			}
			else if (this.Code().Length == 31)
			{
				text = string.Concat(new string[]
				{
					text,
					StringTable.abv(1554885308),
					this.Code().Substring(20, 5),
					StringTable.abv(1554885308),
					this.Code().Substring(25, 4),
					StringTable.abv(1554885308),
					this.Code().Substring(29, 2)
				});
			}
			this.SetDisplayText(text);
		}
	}
}
