/*
 * Encodes numeric data as GS1 DataBar bars. BuildGeometry checks the data, then BuildOutput keeps
 * only its digits and passes the first 20 and the remainder to Gs1Compressor. It adds one guard
 * bar per returned character and, when validated, builds grouped human-readable text.
 */
using System.Text;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class Gs1DataBarEncoder : BarcodeBase
	{
		private static string validCharsPattern = EmbeddedResourceStrings.GetString(821065814);

		internal override void BuildGeometry()
		{
			if (GetData() == null || GetData().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!BarcodeBase.MatchesPattern(GetData(), validCharsPattern))
			{
				throw new BarcodeException(11000);
			}
			base.BuildGeometry();
			BuildOutput();
		}

		protected void BuildOutput()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Non-digit characters are dropped before encoding.
			for (int i = 0; i < GetData().Length; i++)
			{
				if (UnitHelpers.IsDigitChar(GetData()[i]))
				{
					stringBuilder.Append(GetData()[i]);
				}
			}
			string text = stringBuilder.ToString();
			// Requires at least 20 digits; fewer make Substring throw ArgumentOutOfRangeException.
			string firstPart = text.Substring(0, 20);
			string secondPart = text.Substring(20);
			string bars = Gs1Compressor.EncodeBarcode(firstPart, secondPart);
			if (bars != null)
			{
				for (int i = 0; i < bars.Length; i++)
				{
					AddGuardBar(bars[i]);
				}
			}
			if (GetIsValidated())
			{
				// Groups the raw data at positions 0–2, 2–5, 5–11 and 11–20. Lengths of 25, 29 and
				// 31 add groups of 5, then 4, then 2 characters. Any other length shows only the
				// first four groups.
				text = GetData().Substring(0, 2) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(2, 3) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(5, 6) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(11, 9);
				if (GetData().Length == 25)
				{
					text = text + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(20, 5);
				}
				else if (GetData().Length == 29)
				{
					text = text + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(20, 5) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(25, 4);
				}
				else if (GetData().Length == 31)
				{
					text = text + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(20, 5) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(25, 4) + EmbeddedResourceStrings.GetString(821040655) + GetData().Substring(29, 2);
				}
				SetEncodedText(text);
			}
		}
	}
}
