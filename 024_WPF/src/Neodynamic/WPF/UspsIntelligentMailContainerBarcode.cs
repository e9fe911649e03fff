/*
 * Validates text against a pattern and keeps it. When rendering, it calls SetInverted(true), hands
 * the base class the kept text prefixed with the character of code 211, and uses the kept text as
 * the caption.
 */
namespace Neodynamic.WPF
{
	using System;

internal sealed class UspsIntelligentMailContainerBarcode : Gs1Barcode128
	{
		private String rawText = String.Empty;
		public UspsIntelligentMailContainerBarcode()
		{
		}

		internal static String prefixPattern = StringTable.GetCachedString(-809564076);

		override public String GetText()
		{
			return base.GetText();
		}

		override public void SetText(String value)
		{
			if (!BarcodeSymbology.MatchesPattern(value, prefixPattern))
			{
				throw new BarcodeException(11000);
			}
			rawText = value;
			base.SetText(value);
		}
		
		override protected void RenderBars()
		{
			SetInverted(true);
			char startChar = (char)211;
			// The prefixed text is built from rawText rather than the base text, so rendering
			// again still adds only one prefix.
			base.SetText(startChar.ToString() + rawText);
			base.RenderBars();
			if (GetRightAligned())
			{
				SetCaption(rawText);
			}
		}

	}
}
