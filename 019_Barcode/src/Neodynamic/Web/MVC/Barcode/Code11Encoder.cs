/*
 * Builds the bars for data made of digits and hyphens. BuildGeometry checks the data against a
 * character pattern, then EncodeBars draws a start pattern, one looked-up pattern per character
 * and a closing pattern. When the checksum option is on, EncodeBars first calls BuildEncodedText
 * for the check characters. That method briefly extends the data to compute them and puts it back
 * afterwards. The per-character patterns are built in the constructor and belong to each instance.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class Code11Encoder : BarcodeBase
	{
		/// <summary>
		/// Holds 11 entries: the ten digits and '-', keyed by char, each mapped to its pattern
		/// string; EncodeBars looks patterns up by the data's characters.
		/// </summary>
		private Hashtable patterns;

		private static string barPattern = EmbeddedResourceStrings.GetString(821039360);

		private static string validCharsPattern = EmbeddedResourceStrings.GetString(821042774);

		/// <summary>
		/// When true, BuildEncodedText adds a second round of check characters, computed over the
		/// data extended by the first round.
		/// </summary>
		public bool addCheckDigit;

		public Code11Encoder()
		{
			InitPatterns();
		}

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
			EncodeBars();
		}

		/// <summary>
		/// Uses the tag value as scratch space and returns the check characters for the current
		/// data.
		/// </summary>
		public string BuildEncodedText()
		{
			string originalData = GetData();
			SetTagValue(string.Empty);
			if (addCheckDigit)
			{
				SetTagValue(CalculateCheckDigits());
				base.SetData(base.GetData() + CalculateCheckDigits());
			}
			SetTagValue(GetTagValue()?.ToString() + CalculateCheckDigits());
			// Restoring matters because EncodeBars reads GetData again after this call returns, to
			// set the encoded text.
			base.SetData(originalData);
			return GetTagValue().ToString();
		}

		/// <summary>
		/// Weights characters from the right with 1, 2, … 10, then back to 1; '-' counts as 10 and
		/// the sum is taken mod 11, so the data "12" gives 2*1 + 1*2 = 4, i.e. "4". A result of 10
		/// becomes a resource string. Data longer than ten characters gets a second check
		/// character. Null or empty data throws BarcodeException(13000). Any character other than a
		/// digit or '-' makes int.Parse throw.
		/// </summary>
		public string CalculateCheckDigits()
		{
			if (GetData() != null && GetData().Length > 0)
			{
				int weight = 1;
				int sum = 0;
				for (int i = GetData().Length - 1; i >= 0; i--)
				{
					int value = (GetData()[i] == '-') ? 10 : int.Parse(GetData()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					sum += value * weight;
					if (++weight == 11)
					{
						weight = 1;
					}
				}
				int firstCheck = sum % 11;
				string firstDigit = (firstCheck == 10) ? EmbeddedResourceStrings.GetString(821042791) : firstCheck.ToString(CultureInfo.InvariantCulture);
				if (GetData().Length > 10)
				{
					// The second pass starts its sum from the first check value and uses weights 2
					// through 9, then restarts at 1.
					sum = firstCheck;
					weight = 2;
					for (int i = GetData().Length - 1; i >= 0; i--)
					{
						int value = (GetData()[i] == '-') ? 10 : int.Parse(GetData()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
						sum += value * weight;
						if (++weight == 10)
						{
							weight = 1;
						}
					}
					int secondCheck = sum % 11;
					string secondDigit = (secondCheck == 10) ? EmbeddedResourceStrings.GetString(821042791) : secondCheck.ToString(CultureInfo.InvariantCulture);
					return firstDigit + secondDigit;
				}
				return firstDigit;
			}
			throw new BarcodeException(13000);
		}

		protected void EncodeBars()
		{
			AddPattern(EmbeddedResourceStrings.GetString(821042799), barPattern);
			string text = GetData();
			if (GetIncludeChecksum())
			{
				try
				{
					SetTagValue(BuildEncodedText());
					text += GetTagValue().ToString();
				}
				catch (Exception)
				{
					throw;
				}
			}
			for (int i = 0; i < text.Length; i++)
			{
				// Each character's pattern gets a fixed resource suffix before it is drawn.
				string pattern = ((string)patterns[text[i]]) + EmbeddedResourceStrings.GetString(821039467);
				AddPattern(pattern, barPattern);
			}
			AddPattern(EmbeddedResourceStrings.GetString(821042800), EmbeddedResourceStrings.GetString(821041540));
			if (GetIsValidated())
			{
				// The check characters appear in the human-readable text only when both the
				// include and required flags are set.
				if (GetIncludeChecksum() && GetIsChecksumRequired())
				{
					SetEncodedText(GetData() + GetTagValue().ToString());
					return;
				}
				SetEncodedText(GetData());
			}
		}

		private void InitPatterns()
		{
			patterns = new Hashtable();
			patterns.Add('0', EmbeddedResourceStrings.GetString(821041544));
			patterns.Add('1', EmbeddedResourceStrings.GetString(821041564));
			patterns.Add('2', EmbeddedResourceStrings.GetString(821041568));
			patterns.Add('3', EmbeddedResourceStrings.GetString(821041588));
			patterns.Add('4', EmbeddedResourceStrings.GetString(821041592));
			patterns.Add('5', EmbeddedResourceStrings.GetString(821041612));
			patterns.Add('6', EmbeddedResourceStrings.GetString(821041616));
			patterns.Add('7', EmbeddedResourceStrings.GetString(821041636));
			patterns.Add('8', EmbeddedResourceStrings.GetString(821041640));
			patterns.Add('9', EmbeddedResourceStrings.GetString(821041660));
			patterns.Add('-', EmbeddedResourceStrings.GetString(821041408));
		}
	}
}
