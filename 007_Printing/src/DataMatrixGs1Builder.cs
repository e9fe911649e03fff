/*
 * Validates input for a Data Matrix symbol and stores it in an assembled form. SetBarcodeData
 * sends every value through ParseBarcodeData, which accepts either one bare value or '#'-separated
 * key/value pairs. It checks each value against a pattern, and it either appends a two-digit check
 * value or verifies one already present. The base class's stored data serves as the accumulator
 * while the pairs are assembled. BuildModules encodes that data with a prefix added for the
 * duration of the build only, then rejects format values 18 to 31.
 */
using Neodynamic.SDK.Printing;
using System.Text.RegularExpressions;

internal sealed class DataMatrixGs1Builder : DataMatrixBarcode {
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetBarcodeData() {
		return base.GetBarcodeData();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetBarcodeData(string value) {
		ParseBarcodeData(value);
	}

	private void ParseBarcodeData(string value) {
		int checkDigit;
		string item, key;
		// For example, "A#1#B#2" splits into four parts, read as the pairs (A,1) and (B,2); input
		// without '#' gives a single part and takes the bare-value path.
		string[] parts = value.Split(new char[] { '#' });
		int i;
		string single;
		if (parts.Length == 1) {
			single = parts[0];
			if (Regex.IsMatch(single, ResourceStrings2.GetString(1460789431))) {
				// An eight-character value gets its check value computed over a fixed string plus
				// the value, and is stored with a prefix; PadLeft turns a check of 7 into "07".
				if (single.Length == 8) {
					string prefix = ResourceStrings2.GetString(1460789406);
					checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(ResourceStrings2.GetString(1460774686) + single);
					base.SetBarcodeData(prefix + single + checkDigit.ToString().PadLeft(2, '0'));
					return;
				}
				else if (single.Length == 10) {
					string prefix = ResourceStrings2.GetString(1460789349);
					checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(single);
					base.SetBarcodeData(prefix + single + checkDigit.ToString().PadLeft(2, '0'));
					return;
				}
				else {
					// Any other accepted length is read as ten characters followed by a check
					// value, which must equal the recomputed two digits.
					checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(single.Substring(0, 10));
					if (checkDigit.ToString().PadLeft(2, '0') == single.Substring(10)) {
						base.SetBarcodeData(ResourceStrings2.GetString(1460789349) + single);
						return;
					}
					else {
						throw new BarcodeException(11000);
					}
				}
			}
			else {
				throw new BarcodeException(11000);
			}
		}

		// An odd count leaves a key with no value; a count of one was already handled above.
		if (parts.Length % 2 != 0) {
			throw new BarcodeException(11000);
		}

		string separator;
		bool hasProductNumber;
		bool hasKey6;
		bool hasKey2;
		bool hasKey3;
		bool hasKey4;
		bool hasKey5;
		hasProductNumber = false;
		hasKey2 = false;
		hasKey3 = false;
		hasKey4 = false;
		hasKey5 = false;
		hasKey6 = false;
		separator = ResourceStrings2.GetString(1460785998);
		// The loop appends to the stored data, so it is cleared first; if a later pair is
		// rejected, the pairs appended before it stay stored.
		base.SetBarcodeData(string.Empty);
		for (i = 0; i < parts.Length; i += 2) {
			key = parts[i];
			item = parts[i + 1];
			if (key == ResourceStrings2.GetString(1460789349)) {
				// Each key may appear at most once; a repeated key is rejected through its flag.
				if (hasProductNumber) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460789431))) {
					if (item.Length == 8) {
						string current = base.GetBarcodeData();
						string infix = ResourceStrings2.GetString(1460774686);
						checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(ResourceStrings2.GetString(1460774686) + item);
						base.SetBarcodeData(current + key + infix + item + checkDigit.ToString().PadLeft(2, '0'));
					}
					else if (item.Length == 10) {
						string current = base.GetBarcodeData();
						checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(item);
						base.SetBarcodeData(current + key + item + checkDigit.ToString().PadLeft(2, '0'));
					}
					else {
						checkDigit = BarcodeSymbology2.CalculateMod97CheckDigit(item.Substring(0, 10));
						if (checkDigit.ToString().PadLeft(2, '0') == item.Substring(10)) {
							base.SetBarcodeData(base.GetBarcodeData() + key + item);
						}
						else {
							throw new BarcodeException(11000);
						}
					}

					// The separator goes only between pairs: with four parts it follows the pair
					// at i=0 but not the one at i=2, the last.
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasProductNumber = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else if (key == ResourceStrings2.GetString(1460789354)) {
				if (hasKey2) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460789363))) {
					// This value is stored in upper case, as are the values for the fourth and
					// sixth keys.
					base.SetBarcodeData(base.GetBarcodeData() + key + item.ToUpper());
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasKey2 = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else if (key == ResourceStrings2.GetString(1460766948)) {
				if (hasKey3) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460789333))) {
					base.SetBarcodeData(base.GetBarcodeData() + key + item);
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasKey3 = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else if (key == ResourceStrings2.GetString(1460766868)) {
				if (hasKey4) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460789259))) {
					base.SetBarcodeData(base.GetBarcodeData() + key + item.ToUpper());
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasKey4 = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else if (key == ResourceStrings2.GetString(1460793326)) {
				if (hasKey5) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460793332))) {
					base.SetBarcodeData(base.GetBarcodeData() + key + item);
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasKey5 = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else if (key == ResourceStrings2.GetString(1460793258)) {
				if (hasKey6) {
					throw new BarcodeException(11000);
				}

				if (Regex.IsMatch(item, ResourceStrings2.GetString(1460793267))) {
					base.SetBarcodeData(base.GetBarcodeData() + key + item.ToUpper());
					if (i < parts.Length - 2) {
						base.SetBarcodeData(base.GetBarcodeData() + separator);
					}

					hasKey6 = true;
				}
				else {
					throw new BarcodeException(11000);
				}
			}
			else {
				throw new BarcodeException(11000);
			}
		}

		// At least one of the first or sixth keys must be present for the data to be accepted.
		if (!hasProductNumber && !hasKey6) {
			throw new BarcodeException(11000);
		}
	}

	protected override void BuildModules() {
		SetExtendedMode(true);
		// The prefix is added here, at encode time, and taken off again after it, so the stored
		// data stays free of it and parsing never sees it.
		string data = base.GetBarcodeData();
		base.SetBarcodeData(ResourceStrings2.GetString(1460780008) + data);
		// The finally block puts back the unprefixed data even when the base build throws.
		try {
			base.BuildModules();
		}
		finally {
			base.SetBarcodeData(data);
		}
		DataMatrixFormat format = (DataMatrixFormat) GetAttributes()[ResourceStrings2.GetString(1460779974)];
		// The check runs after the build: format values 18 through 31 inclusive are rejected, so
		// 18 and 31 fail while 17 and 32 pass.
		if ((int) format >= 18) {
			if ((int) format <= 31) {
				throw new BarcodeException(15000);
			}
		}
	}
}
