/*
 * Encodes digits as Interleaved 2 of 5 after appending a mod-11 check digit, wrapping the digit
 * pairs between an opening and a closing pattern.
 */
using System;
using System.Globalization;

namespace Neodynamic.Web.MVC.Barcode
{
	/// <summary>
	/// Interleaved 2 of 5 symbology with a mod-11 check digit.
	/// </summary>
	internal sealed class Interleaved2of5Barcode : InterleavedTwoOfFiveBarcode{
		public override string GetData()
		{
			return base.GetData();
		}
		public override void SetData(string value)
		{
			if (System.Text.RegularExpressions.Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821046583)))
			{
				base.SetData(value);
			}
			else 
				throw new BarcodeException(11000);
		}
		protected override void Encode()
		{
			int checkDigit;
			string dataToEncode = GetData();

			try
			{
				checkDigit = CalculateMod11SumCheckDigit(dataToEncode);
				dataToEncode = dataToEncode + checkDigit.ToString();
			}
			catch( Exception e )
			{
				throw e;
			}

			AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));

			// Steps two digits at a time, so data plus check digit must have even length; e.g. 11
			// digits plus one check digit give six pairs.
			for(int A=0; A<dataToEncode.Length; A+=2)
			{
				string strPattern, strPattern1;
				strPattern = (string)PatternTable[dataToEncode[A]];
				strPattern1 = (string)PatternTable[dataToEncode[A+1]];

				// Pattern elements of the pair alternate, first digit then second, each tagged
				// with its own resource string.
				for(int P=0; P<5; P++)
				{
					char cset = strPattern[P];
					AddPattern(cset.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));

					cset = strPattern1[P];
					AddPattern(cset.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821048622));
				}
			}

			AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));

			if (GetIsValidated())
				SetEncodedText(dataToEncode.Substring(0, 11) + EmbeddedResourceStrings.GetString(821042791) + dataToEncode.Substring(11));
		}
	}
}
