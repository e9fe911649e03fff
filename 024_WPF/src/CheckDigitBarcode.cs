/*
 * Validates the text against a pattern and passes it to TrackingCodeEncoder, which returns the
 * code characters and the check digits. The characters are added one at a time. The caption is
 * rebuilt with separators, and the tag holds the check digits.
 */
using System;
using Neodynamic.WPF;

internal sealed class CheckDigitBarcode : BarcodeSymbology
{
	private String strCode = String.Empty;
	internal String CheckDigits = String.Empty;

	public CheckDigitBarcode()
	{
	}

	private static string codePattern = StringTable.GetCachedString(-809522951);
	internal override void ResetElements()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
		{
			throw (new BarcodeException(10000));
		}

		if (!BarcodeSymbology.MatchesPattern(this.GetText(), codePattern))
		{
			throw (new BarcodeException(11000));
		}

		base.ResetElements();

		EncodeSegments();
	}

	protected void EncodeSegments()
	{
		// Encode fills CheckDigits through its out argument; a null result adds no characters, but
		// the caption is still built.
		String strC = TrackingCodeEncoder.Encode(this.GetText(), out this.CheckDigits);
		
		if (strC != null)
		{
			for (int i = 0; i < strC.Length; i++)
			{
				this.AddCodeChar(strC[i]);
			}
		}


		// The caption groups 2, then 8, then any remaining characters, so at least 10 characters
		// are needed; 13 characters give groups of 2, 8 and 3.
		if (GetText().Length > 10)
		{
			this.strCode = GetText().Substring(0, 2) + StringTable.GetCachedString(-809522966) + GetText().Substring(2, 8) + StringTable.GetCachedString(-809522966) + GetText().Substring(10);
		}
		else
		{
			this.strCode = GetText().Substring(0, 2) + StringTable.GetCachedString(-809522966) + GetText().Substring(2, 8);
		}

		// The tag is the separator followed by the check digits from Encode.
		SetTag(StringTable.GetCachedString(-809522966) + CheckDigits);

		this.SetCaption(this.strCode);
	}

}
