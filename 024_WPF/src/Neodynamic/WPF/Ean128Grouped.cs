/*
 * Validates text by regular expression. For rendering, it briefly swaps a check-digit-completed
 * text into the base class and restores the original afterwards.
 */
namespace Neodynamic.WPF
{
	using System;

internal sealed class Ean128Grouped : Gs1Barcode128
	{
		private static String validPattern = StringTable.GetCachedString(-809526759);
		public override bool ValidateData(String value)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(value, validPattern);
		}

		override protected void RenderBars()
		{
			String original = GetText();
			String text;
			// A 21-character text gets the EAN checksum of its last 14 characters appended, which
			// gives 22 characters.
			if (GetText().Length == 21)
			{
				String current = GetText();
				int check = BarcodeSymbology.ComputeEanChecksum(GetText().Substring(7));
				text = current + check.ToString();
			}
			else
			{
				text = GetText();
			}
			base.SetText(text);
			base.RenderBars();
			base.SetText(original);
			if (GetRightAligned())
			{
				// The caption is built from the restored text, split at offsets 7 and 14.
				EncodedText = String.Format(StringTable.GetCachedString(-809526539), base.GetText().Substring(0, 7), base.GetText().Substring(7, 7), base.GetText().Substring(14));
				SetCaption(EncodedText);
			}
		}
	}
}
