/*
 * Handles a Code 128 variant whose value only has to match a stored pattern. Each BuildSymbol call
 * prefixes a fixed string to the current content before the base class builds the symbol. When the
 * guard is shown, it then sets a caption from the encoded content with U+00C8 markers removed,
 * wrapping the first five characters between two fixed strings and passing the rest as the second
 * format argument.
 */
using System;
using System.Text;

internal sealed class ValidatedCodeBarcode : Code128Barcode
{
	public ValidatedCodeBarcode(){ }

	private static string pattern = ResourceStrings.GetString(1721500895);
	public override bool IsEncodable(string value)
	{
		if (System.Text.RegularExpressions.Regex.IsMatch(value, ValidatedCodeBarcode.pattern))
		{
			return true;
		}
		return false;
	}

	protected override void BuildSymbol()
	{
		base.Content(ResourceStrings.GetString(1721500921) + Content());

        base.BuildSymbol();
		if (ShowGuard())
		{
			String encoded = base.Content();
			char marker = '\u00C8';
			String text = encoded.Replace(marker.ToString(), String.Empty);
			DisplayText = string.Format(ResourceStrings.GetString(1721530430), ResourceStrings.GetString(1721501454) + text.Substring(0,5) + ResourceStrings.GetString(1721501446), text.Substring(5));
			((BarcodeBase)this).Caption(DisplayText);
		}
	}
}
