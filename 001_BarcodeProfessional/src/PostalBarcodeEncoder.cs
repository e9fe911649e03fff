using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// USPS Intelligent Mail (OneCode 4-CB): a 20-digit tracking code followed by a routing code of
/// 0, 5, 9 or 11 digits, which IntelligentMailEncoder turns into 65 four-state bars. Created by
/// BarcodeSettings; ported from the report item's twin.
/// </summary>
internal sealed class PostalBarcodeEncoder : BarcodeBase
{
	private static string validPattern;

	static PostalBarcodeEncoder()
	{
		// Accepts only 20, 25, 29 or 31 digits, with the second digit limited to 0-4.
		validPattern = "(^\\d{1}[0-4]\\d{18}$)|(^\\d{1}[0-4]\\d{23}$)|(^\\d{1}[0-4]\\d{27}$)|(^\\d{1}[0-4]\\d{29}$)";
	}

	internal override void ResetShapes()
	{
		if (GetContent() == null || GetContent().Length == 0)
		{
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeBase.IsMatchPattern(GetContent(), validPattern))
		{
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		FormatGroupedDigits();
	}

	protected void FormatGroupedDigits()
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < GetContent().Length; i++)
		{
			if (BarcodeHelpers.IsDigit(GetContent()[i]))
			{
				stringBuilder.Append(GetContent()[i]);
			}
		}
		string digits = stringBuilder.ToString();
		// The first 20 digits are the barcode data and the rest becomes the customer information;
		// ResetShapes guarantees at least 20 digits before this runs.
		string barCodeData = digits.Substring(0, 20);
		string key = digits.Substring(20);
		string encoded = IntelligentMailEncoder.Encode(barCodeData, key);
		if (encoded != null)
		{
			for (int j = 0; j < encoded.Length; j++)
			{
				AddCodabarChar(encoded[j]);
			}
		}
		if (GetShowGuards())
		{
			digits = GetContent().Substring(0, 2) + " " + GetContent().Substring(2, 3) + " " + GetContent().Substring(5, 6) + " " + GetContent().Substring(11, 9);
			if (GetContent().Length == 25)
			{
				digits = digits + " " + GetContent().Substring(20, 5);
			}
			else if (GetContent().Length == 29)
			{
				digits = digits + " " + GetContent().Substring(20, 5) + " " + GetContent().Substring(25, 4);
			}
			else if (GetContent().Length == 31)
			{
				digits = digits + " " + GetContent().Substring(20, 5) + " " + GetContent().Substring(25, 4) + " " + GetContent().Substring(29, 2);
			}
			SetLabel(digits);
		}
	}
}
