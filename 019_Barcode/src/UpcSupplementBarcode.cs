/*
 * Lets the EanBarcode base build its geometry first, then appends a 2- or 5-digit supplement after
 * it. The supplement digits are normalised and a parity string is picked from their value. Each
 * digit is then drawn from oddPatterns or evenPatterns, with a fixed start pattern before the
 * digits and separator patterns between them. In extended mode the bar spacing is nudged for each
 * digit and restored right after it.
 */
using System;
using System.Globalization;
using Neodynamic.Web.MVC.Barcode;

sealed class UpcSupplementBarcode : EanBarcode 
{
	int _supplementLength = 2;

	/// <summary>
	/// Any length other than 2 or 5 becomes 2.
	/// </summary>
	public UpcSupplementBarcode(int supplementLength) {
		if (supplementLength != 2 && supplementLength != 5)
			_supplementLength = 2;
		else
			_supplementLength = supplementLength;
	}

	internal override void BuildGeometry() {

		if (GetData() == null || GetData().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

		int supplementNumber;
		string supplement;
		// Spacing nudge for extended mode, one thirteenth of a module; a module of 0.013 gives
		// 0.001.
		double parityOffset = GetModuleWidth() / 13d;

		// Saved before base.BuildGeometry so each digit can be reset to the caller's spacing.
		double oldSpace = GetBarSpacing();

		base.BuildGeometry();

		// Pads on the left with zeros and then keeps the first characters, so with length 2 "7"
		// becomes "07" and "123" becomes "12".
		supplement = GetData().PadLeft(_supplementLength, '0').Substring(0, _supplementLength);

		if (_supplementLength == 2)
			SetSupplement(Supplement.Digits2);
		else
			SetSupplement(Supplement.Digits5);

		string supplementParityChar = String.Empty;

		if (GetSupplement() == Supplement.Digits2) {
			try {
				// A non-numeric two-character supplement is reported as BarcodeException rather
				// than FormatException.
				supplementNumber = Int32.Parse(supplement, CultureInfo.InvariantCulture);
			}
			catch (Exception) {
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT);
			}

			string pInfo = EmbeddedResourceStrings.GetString(821050697);

			// The value mod 4 picks a two-letter parity string, and 0 keeps the default. For "34",
			// 34 % 4 = 2 selects the third string.
			switch (supplementNumber % 4) {
				case 1:
					pInfo = EmbeddedResourceStrings.GetString(821050718);
					break;
				case 2:
					pInfo = EmbeddedResourceStrings.GetString(821050727);
					break;
				case 3:
					pInfo = EmbeddedResourceStrings.GetString(821050732);
					break;
				default:
					break;
			}

			AddPattern(EmbeddedResourceStrings.GetString(821040196), EmbeddedResourceStrings.GetString(821048636));

			//char 1
			if (pInfo[0] == 'E') {
				if (IsOddParity(supplement[0]) && IsExtendedMode())
					SetBarSpacing(oldSpace + parityOffset);
				else if (IsEvenParity(supplement[0]) && IsExtendedMode())
					SetBarSpacing(oldSpace - parityOffset);

				supplementParityChar = (string)oddPatterns[supplement[0]];
			}
			else {
				if (IsOddParity(supplement[0]) && IsExtendedMode())
					SetBarSpacing(oldSpace - parityOffset);
				else if (IsEvenParity(supplement[0]) && IsExtendedMode())
					SetBarSpacing(oldSpace + parityOffset);

				supplementParityChar = (string)evenPatterns[supplement[0]];
			}

			AddPattern(supplementParityChar, EmbeddedResourceStrings.GetString(821041400));
			// Restored before the separator, so the nudge affects only this one digit.
			SetBarSpacing(oldSpace); //***reset***//

			AddPattern(EmbeddedResourceStrings.GetString(821050755), EmbeddedResourceStrings.GetString(821050741));

			//char 2
			if (pInfo[1] == 'E') {
				if (IsOddParity(supplement[1]) && IsExtendedMode())
					SetBarSpacing(oldSpace + parityOffset);
				else if (IsEvenParity(supplement[1]) && IsExtendedMode())
					SetBarSpacing(oldSpace - parityOffset);

				supplementParityChar = (string)oddPatterns[supplement[1]];
			}
			else {
				if (IsOddParity(supplement[1]) && IsExtendedMode())
					SetBarSpacing(oldSpace - parityOffset);
				else if (IsEvenParity(supplement[1]) && IsExtendedMode())
					SetBarSpacing(oldSpace + parityOffset);

				supplementParityChar = (string)evenPatterns[supplement[1]];
			}

			AddPattern(supplementParityChar, EmbeddedResourceStrings.GetString(821041400));
			SetBarSpacing(oldSpace); //***reset***//
		}
		else {
			// Weights digits from the right: the rightmost digit and every second one to its left
			// count 3, the others 9. For "12345": (5+3+1)*3 + (4+2)*9 = 27 + 54 = 81, and its last
			// digit 1 indexes parityTable. A non-digit here makes Int32.Parse throw
			// FormatException.
			int l, sumEven = 0, sumOdd = 0;
			bool isEven = true;

			for (l = supplement.Length - 1; l >= 0; l--) {
				if (isEven)
					sumEven += Int32.Parse(supplement[l].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				else
					sumOdd += Int32.Parse(supplement[l].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

				isEven = !isEven;
			}

			string checkSumSupp5 = ((sumEven * 3) + (sumOdd * 9)).ToString(CultureInfo.InvariantCulture);
			string pInfo = parityTable[Int32.Parse(checkSumSupp5.Substring(checkSumSupp5.Length - 1, 1), CultureInfo.InvariantCulture)];

			AddPattern(EmbeddedResourceStrings.GetString(821040196), EmbeddedResourceStrings.GetString(821048636));
			// Draws each digit the same way as the two-digit branch, with a separator pattern
			// after every digit except the fifth.
			for (l = 0; l < 5; l++) {
				if (pInfo[l] == 'E') {
					if (IsOddParity(supplement[l]) && IsExtendedMode())
						SetBarSpacing(oldSpace + parityOffset);
					else if (IsEvenParity(supplement[l]) && IsExtendedMode())
						SetBarSpacing(oldSpace - parityOffset);

					supplementParityChar = (string)oddPatterns[supplement[l]];
				}
				else {
					if (IsOddParity(supplement[l]) && IsExtendedMode())
						SetBarSpacing(oldSpace - parityOffset);
					else if (IsEvenParity(supplement[l]) && IsExtendedMode())
						SetBarSpacing(oldSpace + parityOffset);

					supplementParityChar = (string)evenPatterns[supplement[l]];
				}

				AddPattern(supplementParityChar, EmbeddedResourceStrings.GetString(821041400));
				SetBarSpacing(oldSpace); //***reset***//

				if (l < 4)
					AddPattern(EmbeddedResourceStrings.GetString(821050755), EmbeddedResourceStrings.GetString(821050741));
			}
		}

		if (GetIsValidated()) {
			// The text is the padded or truncated supplement, not the raw data.
			SetEncodedText(supplement);
		}
	}
}
