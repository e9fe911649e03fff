/*
 * Accepts text that matches a pattern and appends an EAN checksum when it has 19 characters. The
 * result is encoded with the code set C fixed in the constructor, and the caption shows it in
 * blocks of four.
 */
namespace Neodynamic.WPF
{
	using System;

internal sealed class UspsPicCode128Barcode : Code128Encoder
	{
		private String fullText = String.Empty;
		public UspsPicCode128Barcode()
		{
			SetInverted(true);
			SetCodeSet(Neodynamic.WPF.Code128.C);
		}

		override public String GetText()
		{
			return base.GetText();
		}

		override public void SetText(String value)
		{
			if (BarcodeSymbology.MatchesPattern(value, StringTable.GetCachedString(-809564146)))
			{
				// A 19-character value becomes 20 characters. Any other matching length is used as
				// given.
				if (value.Length == 19)
					fullText = value + BarcodeSymbology.ComputeEanChecksum(value).ToString();
				else
					fullText = value;
				base.SetText(fullText);
				return ;
			}
			throw new BarcodeException(11000);
		}

		override protected void BuildSymbol()
		{
			base.BuildSymbol();
			if (GetRightAligned())
			{
				// The caption has blocks at offsets 0, 4, 8 and 12 plus the rest from 16, joined
				// by a fixed separator. fullText needs at least 16 characters.
				SetCaption(fullText.Substring(0, 4) + StringTable.GetCachedString(-809522966) + fullText.Substring(4, 4) + StringTable.GetCachedString(-809522966) + fullText.Substring(8, 4) + StringTable.GetCachedString(-809522966) + fullText.Substring(12, 4) + StringTable.GetCachedString(-809522966) + fullText.Substring(16));
			}
		}

	}
}
