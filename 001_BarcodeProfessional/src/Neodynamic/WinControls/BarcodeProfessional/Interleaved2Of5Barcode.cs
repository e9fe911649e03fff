/*
 * Validates content against a resource pattern and draws an interleaved bar sequence. It emits a
 * start pattern, then takes the characters two at a time and alternates their five pattern
 * elements, then emits a stop pattern. In inverted mode a checksum is appended before drawing, and
 * when guards are shown the label is regrouped.
 */
using System;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Neodynamic.WinControls.BarcodeProfessional {
	internal sealed class Interleaved2Of5Barcode : BarcodeRenderer {
		public override string GetContent() {
			return base.GetContent();
		}

		public override void SetContent(string value) {
			// A rejected value throws and leaves the stored content unchanged.
			if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569229))) {
				base.SetContent(value);
			} else {
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}

		protected override void DrawBars() {
			int num1 = 0;
			// Removes every occurrence of a separator resource string first, so only the remaining
			// characters are paired.
			string barcode = GetContent().Replace(ResourceStrings.GetString(-1988559637), string.Empty);
			if (GetInverted()) {
				try {
					// Appended before pairing, so the checksum digits take part in the
					// interleaving and in the label.
					int num2 = BarcodeBase.CalculateWeightedChecksum94(barcode);
					num1 = num2;
					string str = barcode + num1.ToString();
					barcode = str;
				} catch (Exception ex) {
					throw ex;
				}
			}

			AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
			// Steps by two and reads barcode[index1 + 1], so the stripped content must have an
			// even length. Each CharPatterns entry must have at least five characters.
			for (int index1 = 0; index1 < barcode.Length; index1 += 2) {
				string str1 = (string) CharPatterns[barcode[index1]];
				string str2 = (string) CharPatterns[barcode[index1 + 1]];
				// Element k of the first character goes to the first AddPattern call and element k
				// of the second to the next call, so the two characters' elements alternate.
				for (int index2 = 0; index2 < 5; ++index2) {
					char ch = str1[index2];
					AddPattern(ch.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
					ch = str2[index2];
					AddPattern(ch.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
				}
			}

			AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
			if (GetShowGuards()) {
				// The fixed Substring positions need at least 11 characters; the label groups them
				// as 2, 3, 3, 3 and the rest.
				SetLabel(barcode.Substring(0, 2) + ResourceStrings.GetString(-1988559637) + barcode.Substring(2, 3) + ResourceStrings.GetString(-1988563893) + barcode.Substring(5, 3) + ResourceStrings.GetString(-1988559637) + barcode.Substring(8, 3) + ResourceStrings.GetString(-1988563893) + barcode.Substring(11));
			}
		}
	}
}
