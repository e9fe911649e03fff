using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

// Deutsche Post Leitcode: part 001's CheckedBarEncoder (the class its engine builds for this symbology),
// ported onto this part's classes under the name this part calls it by.
internal sealed class DeutschePostLeitcodeBarcode : InterleavedTwoOfFiveBarcode {
	public override string GetData() {
		return base.GetData();
	}

	public override void SetData(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569342))) {
			base.SetData(value);
		} else {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}

	protected override void Encode() {
		var message = GetData().Replace(ResourceStrings.GetString(-1988559637), string.Empty);
		// When inverted, a check digit from CalculateWeightedCheckDigit94 is appended before the
		// pairs are encoded.
		if (GetIncludeChecksum()) {
			try {
				var checksum = BarcodeBase.CalculateWeightedCheckDigit94(message);
				message += checksum.ToString();
			} catch (Exception ex) {
				throw ex;
			}
		}

		AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		// Characters are taken in pairs, the first giving five bar widths and the second five
		// space widths, so the message needs an even length.
		for (var i = 0; i < message.Length; i += 2) {
			string bars = (string)PatternTable[message[i]];
			string spaces = (string)PatternTable[message[i + 1]];
			for (var j = 0; j < 5; j++) {
				char number = bars[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				number = spaces[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}
		AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (GetIsValidated()) {
			// The label is cut at fixed positions 5, 8, 11 and 13, so the message must be at least
			// 13 characters long or Substring throws.
			SetEncodedText(message.Substring(0, 5) + ResourceStrings.GetString(-1988559637) + message.Substring(5, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(8, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(11, 2) + ResourceStrings.GetString(-1988563893) + message.Substring(13));
		}
	}
}
