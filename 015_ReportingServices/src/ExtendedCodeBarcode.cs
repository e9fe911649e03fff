/*
 * Encodes 21- or 22-digit strings beginning with 96 through the GS1 base encoder, adding a check
 * digit when one is missing and formatting the human-readable text in three groups.
 */
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

internal sealed class ExtendedCodeBarcode:Gs1BarcodeEncoder
{
	private static string validPattern;
	static ExtendedCodeBarcode()
	{
		string pattern;
		pattern = "^(96(\\d{19}|\\d{20}))$";
		validPattern = pattern;
	}
	public override bool IsValid(string value)
	{
		return Regex.IsMatch(value, validPattern);
	}
	protected override void BuildModules()
	{
		string original;
		original = GetText();
		// A 21-digit input gets a GS1 check digit computed over its last 14 digits (from index 7),
		// giving 22 digits. The original text is restored after encoding, so the readable text
		// then omits that digit.
		if (GetText().Length == 21)
		{
			string text;
			text = GetText();
			int checksum;
			checksum = BarcodeEncoder.CalcGs1Checksum(GetText().Substring(7));
			string withChecksum;
			withChecksum = text+checksum.ToString();
			SetText(withChecksum);
		}
		else
		{
			SetText(GetText());
		}
		base.BuildModules();
		SetText(original);
		if (GetShowCheck())
		{
			HumanReadableText = string.Format("({0}) {1} {2}", GetText().Substring(0, 7), GetText().Substring(7, 7), GetText().Substring(14));
			SetResult(HumanReadableText);
		}
	}
}
