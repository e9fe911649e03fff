/*
 * Handles a Code 128 variant for one fixed-format value. IsEncodable accepts strings that match a
 * stored pattern and are either 16 characters long or 17 with a correct check digit at the end.
 * BuildSymbol adds a check digit to a 16-character content, prefixes a fixed string to the
 * 17-character result, and lets the base class build the symbol. It then optionally sets a caption
 * built from the encoded content with its U+00C8 markers removed.
 */
using System;
using System.Text;

internal sealed class CheckedCodeBarcode : Code128Barcode
{
	public CheckedCodeBarcode(){ }

	private static string pattern = ResourceStrings.GetString(1721528826);
	public override bool IsEncodable(string value)
	{
		if (System.Text.RegularExpressions.Regex.IsMatch(value, pattern))
		{
			if (value.Length == 16)
			{
				return this.Inverted();
			}
			else
			{
				// The 17th character must equal the check digit computed over the first 16.
				return (BarcodeBase.Gs1CheckDigit(value.Substring(0,16)).ToString() == value.Substring(16,1));
			}
		}
		return false;
	}

	protected override void BuildSymbol()
	{
		int length = Content().Length;
		if (length == 16)
		{
			//calculate the check digit
			base.Content(Content() + BarcodeBase.Ean13CheckDigit(Content()).ToString());
		}

		// A 16-character content has just become 17 characters long, so it gets the prefix too.
		if (Content().Length == 17)
			base.Content(ResourceStrings.GetString(1721500709) + Content());

		base.BuildSymbol();
		if (ShowGuard())
		{
			String encoded = base.Content();
			char marker = '\u00C8';
			String text = encoded.Replace(marker.ToString(), String.Empty);
			// The first three characters of the marker-free text are wrapped between two fixed
			// strings, and the rest is passed as the second format argument.
			DisplayText = string.Format(ResourceStrings.GetString(1721530430), ResourceStrings.GetString(1721501454) + text.Substring(0,3) + ResourceStrings.GetString(1721501446), text.Substring(3));
			((BarcodeBase)this).Caption(DisplayText);
		}
	}
}
