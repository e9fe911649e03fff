/*
 * Builds the element sequence: a start pattern, then for each data character every symbol of its
 * patternTable entry followed by a fixed element, then a stop pattern. When the label is shown, a
 * computed check digit is encoded the same way before the stop pattern and stored as the tag.
 */
namespace Neodynamic.SDK.Printing
{
	using System.Globalization;

	internal sealed class Iata2of5Barcode : EncodedBarcodeBase
	{
		protected override void BuildBars()
		{
			AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

			// Each data character needs a patternTable entry, because its string is read without a
			// check.
			for (int i = 0; i < this.GetBarcodeData().Length; i++)
			{
				string pattern = (string)this.patternTable[this.GetBarcodeData()[i]];
				for (int j = 0; j < pattern.Length; j++)
				{
					AddPattern(pattern[j].ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
					AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
				}
			}

			if (GetShowLabel())
			{
				try
				{
					// The check digit's invariant text must be exactly one character for
					// char.Parse to accept it.
					char checkDigit = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
					string checkPattern = (string)this.patternTable[checkDigit];

					for (int k = 0; k < checkPattern.Length; k++)
					{
						AddPattern(checkPattern[k].ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
						AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
					}

					SetTag(checkDigit);

				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}

			AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

			// The tag appears in the caption only when the check digit was encoded above and the
			// symbol is enabled.
			if (GetUseChecksum())
			{
				if (GetShowLabel() && GetEnabled())
				{
					SetCaption(GetBarcodeData() + GetTag().ToString());
				}
				else
				{
					SetCaption(GetBarcodeData());
				}
			}
		}
	}
}
