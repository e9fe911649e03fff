/*
 * A Code 128 variant: input must match a regex, the value gets a resource-string prefix before
 * encoding, and checksum display sets custom readable text.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class CodeFormatter : Code128Barcode2
{
	private static string validationPattern = ResourceStrings.GetString(2108193350);

	public override bool ValidateInput(string value)
	{
		return Regex.IsMatch(value, validationPattern);
	}

	protected override void BuildEncoding()
	{
		base.SetValueText(ResourceStrings.GetString(2108193440) + GetValueText());
		base.BuildEncoding();
		if (GetShowChecksum())
		{
			string code = base.GetValueText();
			// Remove the function characters before formatting the readable text
			string digits = code.Replace(((char)200).ToString(), string.Empty);
			// Splits at five characters. For example, 1234567 gives 12345 wrapped by two resource
			// strings, and 67 after it. Fewer than five characters makes Substring throw.
			encodedData = string.Format(ResourceStrings.GetString(2108193400), new object[] { ResourceStrings.GetString(2108221767) + digits.Substring(0, 5) + ResourceStrings.GetString(2108221775), digits.Substring(5) });
			SetCustomText(encodedData);
		}
	}
}
