/*
 * A Code 128 barcode fixed to subset C with the checksum on. It accepts only pattern-matching
 * values, completes a 19-character value with a GS1 check digit, and shows the result in groups of
 * four.
 */
using System;
using Neodynamic.Silverlight;

internal sealed class SscCode128 : ChecksumBarcodeBase
{
	public SscCode128()
	{
		// The checksum and subset C are set in the constructor, before any code is assigned.
		this.AddChecksum(true);
		this.SetSubset(Code128.C);
	}

	public override string Code()
	{
		return base.Code();
	}

	public override void Code(string value)
	{
		if (BarcodeBase.IsMatch(value, StringTable.abv(1554880715)))
		{
			if (value.Length == 19)
			{
				// The completed value, 20 characters long, is kept in fullText for Compose; other
				// accepted lengths are stored as given.
				this.fullText = value + BarcodeBase.Gs1CheckDigit(value).ToString();
			}
			else
			{
				this.fullText = value;
			}
			base.Code(this.fullText);
			return;
		}
		// A value failing the pattern throws instead of being stored.
		throw new Exception(StringTable.abv(1554899009));
	}

	protected override void Compose()
	{
		base.Compose();
		if (this.DisplayCode())
		{
			// Splits fullText into four groups of four plus the tail, so it needs at least 16
			// characters.
			this.SetDisplayText(string.Concat(new string[]
			{
				this.fullText.Substring(0, 4),
				StringTable.abv(1554885308),
				this.fullText.Substring(4, 4),
				StringTable.abv(1554885308),
				this.fullText.Substring(8, 4),
				StringTable.abv(1554885308),
				this.fullText.Substring(12, 4),
				StringTable.abv(1554885308),
				this.fullText.Substring(16)
			}));
		}
	}

	private string fullText = string.Empty;
}
