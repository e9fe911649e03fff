/*
 * Builds a four-state symbol from a value: after validation, BuildSymbol maps the text to 20 codes
 * and adds a check code. It then emits the start, data, check and stop characters one by one as
 * bars. Letters take two codes each, so values with letters fit fewer characters.
 */
using System;
using System.Text;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class FourStateCode : BarcodeSymbology {
		private string[] barPatterns = new string[] {
			ResourceStrings.GetString(2108195067),
			ResourceStrings.GetString(2108195013),
			ResourceStrings.GetString(2108195023),
			ResourceStrings.GetString(2108195033),
			ResourceStrings.GetString(2108202787),
			ResourceStrings.GetString(2108202797),
			ResourceStrings.GetString(2108202807),
			ResourceStrings.GetString(2108202753),
			ResourceStrings.GetString(2108202763),
			ResourceStrings.GetString(2108202773),
			ResourceStrings.GetString(2108202783),
			ResourceStrings.GetString(2108202857),
			ResourceStrings.GetString(2108202867),
			ResourceStrings.GetString(2108202877),
			ResourceStrings.GetString(2108202823),
			ResourceStrings.GetString(2108202833),
			ResourceStrings.GetString(2108202843),
			ResourceStrings.GetString(2108202917),
			ResourceStrings.GetString(2108202927)
		};
		private static string validPattern = ResourceStrings.GetString(2108202937);
		internal override void ResetBarCollection() {
			if (GetValueText() == null || GetValueText().Length == 0) {
				throw new BarcodeException(10000);
			}
			if (!BarcodeSymbology.IsMatchPattern(GetValueText(), validPattern)) {
				throw new BarcodeException(11000);
			}
			base.ResetBarCollection();
			this.BuildSymbol();
		}

		protected void BuildSymbol() {
			int i;
			string data;
			int count;
			char[] codes;
			int checkValue;
			StringBuilder bars = new StringBuilder();
			char checkChar = '0';
			codes = new char[23];
			data = GetValueText().ToUpperInvariant();
			// Removes a hyphen at position 3 and then one at position 7 of the shortened text; at
			// that point the text must have at least 8 characters.
			if (data[3] == '-') {
				data = data.Remove(3, 1);
			}
			if (data[7] == '-') {
				data = data.Remove(7, 1);
			}
			// Positions the value does not fill keep the filler code 'd'.
			for (i = 0; i < 20; i++) {
				codes[i] = 'd';
			}
			i = 0;
			count = 0;
			do {
				// Digits and '-' are copied. A–J become 'a' plus digits 0–9, K–T become 'b' plus
				// 0–9, and U–Z become 'c' plus 0–5, so "K" yields 'b','0'. A letter arriving at
				// code 19 writes a 21st code, which the 23-slot array holds and the later loops
				// ignore.
				if (data[i] >= '0' && data[i] <= '9' || data[i] == '-') {
					codes[count] = data[i];
					count++;
				} else {
					if (data[i] >= 'A' && data[i] <= 'J') {
						codes[count] = 'a';
						codes[count + 1] = ((char)(data[i] - 65 + 48));
						count += 2;
					}
					if (data[i] >= 'K' && data[i] <= 'T') {
						codes[count] = 'b';
						codes[count + 1] = ((char)(data[i] - 75 + 48));
						count += 2;
					}
					if (data[i] >= 'U' && data[i] <= 'Z') {
						codes[count] = 'c';
						codes[count + 1] = ((char)(data[i] - 85 + 48));
						count += 2;
					}
				}
				i++;
			} while (i < data.Length && count < 20);
			bars.Append(ResourceStrings.GetString(2108202995));
			int sum = 0;
			for (i = 0; i < 20; i++) {
				bars.Append(this.barPatterns[ResourceStrings.GetString(2108203004).IndexOf(codes[i])]);
				sum += ResourceStrings.GetString(2108202966).IndexOf(codes[i]);
			}
			// The check value is 19 minus the sum mod 19, with 19 folded to 0. For example a sum
			// of 40 gives 40 % 19 = 2 and a check of 17, which becomes 'g'.
			checkValue = 19 - sum % 19;
			if (checkValue == 19) {
				checkValue = 0;
			}
			// Check values 0–9 become digits, 10 becomes '-', and 11–18 become 'a' to 'h'.
			if (checkValue <= 9) {
				checkChar = ((char)(checkValue + 48));
			}
			if (checkValue == 10) {
				checkChar = '-';
			}
			if (checkValue >= 11) {
				checkChar = ((char)(checkValue - 11 + 97));
			}
			bars.Append(this.barPatterns[ResourceStrings.GetString(2108203004).IndexOf(checkChar)]);
			bars.Append(ResourceStrings.GetString(2108202544));
			for (i = 0; i < bars.Length; i++) {
				base.AddStartStopBar(bars[i]);
			}
			if (base.GetShowChecksum()) {
				// Shows the value as entered, hyphens included.
				base.SetCustomText(this.GetValueText());
			}
		}
	}
}
