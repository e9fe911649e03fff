/*
 * Checks upper-cased input against a stored pattern. When the symbol is built, it splits that
 * input into three segments, puts the code points 203, 201 and 203 before them, and passes the
 * result to the base symbol in automatic Code 128 mode. SetBarcodeData must run before
 * BuildSymbol, because BuildSymbol reads the normalizedData it keeps. ConvertToNumeric separately
 * turns a 15- or 23-character value into a digit string for a check digit.
 */
namespace Neodynamic.SDK.Printing
{
	using System.Text;

	internal sealed class AustraliaPostDomesticBarcode : BarcodeBase
	{
		internal static string DefaultPrefix = ResourceStrings2.GetString(1460771063);

		/// <summary>
		/// Upper-cased copy of the last accepted input. BuildSymbol always rebuilds from it, so a
		/// second build never wraps an already wrapped string.
		/// </summary>
		private string normalizedData = string.Empty;

		public AustraliaPostDomesticBarcode()
		{
		}

		public override string GetBarcodeData()
		{
			return base.GetBarcodeData();
		}

		public override void SetBarcodeData(string value)
		{
			this.normalizedData = value.ToUpperInvariant();

			if (!BarcodeSymbology2.IsMatchPattern(this.normalizedData, AustraliaPostDomesticBarcode.DefaultPrefix))
			{
				throw new BarcodeException(11000);
			}

			// The base keeps the caller's original casing here. BuildSymbol later replaces it with
			// the rebuilt string through the base setter, which skips this override's pattern
			// check.
			base.SetBarcodeData(value);
		}

		protected override void BuildSymbol()
		{
			SetShowLabel(true);
			char fieldSeparator = (char)201;
			char groupSeparator = (char)203;

			SetCode128Options(Code128.Auto);
			// Needs at least 11 characters: 203, characters 0–7, 201, characters 8–10, 203, then
			// the rest.
			base.SetBarcodeData(groupSeparator + normalizedData.Substring(0, 8) + fieldSeparator + normalizedData.Substring(8, 3) + groupSeparator + normalizedData.Substring(11));

			base.BuildSymbol();

			if (GetUseChecksum())
			{
				// Reads up to 16 characters from position 8.
				SetCaption(ResourceStrings2.GetString(1460771032) + normalizedData.Substring(8, System.Math.Min(16, normalizedData.Length - 8)));
			}
		}

		internal static int ConvertToNumeric(string value)
		{
			string source;
			if (value.Length == 23)
			{
				// A 23-character value drops its first 8 characters, leaving 15 just as a short
				// value does.
				source = value.Substring(8);
			}
			else if (value.Length == 15)
			{
				source = value;
			}
			else
			{
				throw new BarcodeException(13000);
			}

			StringBuilder digits = new StringBuilder();
			for (int i = 0; i < source.Length; i++)
			{
				if (source[i] >= '0' && source[i] <= '9')
				{
					digits.Append(source[i]);
				}
				else if (source[i] >= 'A' && source[i] <= 'E')
				{
					digits.Append((byte)(source[i]) - 60);
				}
				else if (source[i] >= 'F' && source[i] <= 'O')
				{
					digits.Append((byte)(source[i]) - 70);
				}
				else if (source[i] >= 'P' && source[i] <= 'Y')
				{
					digits.Append((byte)(source[i]) - 80);
				}
				else if (source[i] == 'Z')
				{
					digits.Append('0');
				}
				else
				{
					throw new BarcodeException(13000);
				}
			}

			// The digit string goes to BarcodeSymbology2.CalculateGtinCheckDigit, and its result
			// is returned.
			return BarcodeSymbology2.CalculateGtinCheckDigit(digits.ToString());
		}
	}
}
