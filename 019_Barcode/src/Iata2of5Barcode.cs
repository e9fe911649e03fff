/*
 * Lays out a start pattern, then the data characters, an optional check character, and a stop
 * pattern. Each data character is looked up in PatternTable as a string of width codes. Every
 * width code becomes one element, followed by a fixed element from the second AddPattern call.
 */
using System;
using System.Text;
using Neodynamic.Web.MVC.Barcode;
using System.Globalization;

sealed class Iata2of5Barcode : CheckDigitBarcode {
	protected override void Encode() {
		AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));

		for (int i = 0; i < GetData().Length; i++) {
			// Every data character must be a key of PatternTable; any other character yields null
			// from the Hashtable, and pc.Length then throws.
			string pc = (string)PatternTable[GetData()[i]];

			for (int j = 0; j < pc.Length; j++) {
				AddPattern(pc[j].ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
				AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
			}
		}

		if (GetIncludeChecksum()) {
			try {
				// char.Parse needs the check value to format as one character, so
				// CalculateCheckDigit must return 0 to 9. The character is kept as the tag value
				// for the readable text.
				char csc = char.Parse(CalculateCheckDigit().ToString(CultureInfo.InvariantCulture));
				string pcStr = (string)PatternTable[csc];

				for (int j = 0; j < pcStr.Length; j++) {
					AddPattern(pcStr[j].ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
					AddPattern(EmbeddedResourceStrings.GetString(821039467), EmbeddedResourceStrings.GetString(821048622));
				}

				SetTagValue(csc);
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));

		if (GetIsValidated()) {
			// The check character is added to the text only when it is both included and required;
			// otherwise the text is the data alone.
			if (GetIncludeChecksum() && GetIsChecksumRequired()) {
				SetEncodedText(GetData() + GetTagValue().ToString());
			}
			else {
				SetEncodedText(GetData());
			}
		}
	}
}
