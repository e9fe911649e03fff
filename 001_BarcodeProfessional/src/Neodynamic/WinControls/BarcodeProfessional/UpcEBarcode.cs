/*
 * Encodes a UPC-E-style symbol from digit content that may carry supplementary data after a '|'.
 * ResetShapes validates the main digits and the supplement, then calls EncodeBars. EncodeBars
 * derives a long form of the number, computing, expanding or checking its check digit, and from it
 * the six encoded digits and the label. Each of the six digits comes from the even or odd table
 * according to a parity string chosen by the check digit and the number system. When
 * supplementMode is set, a PDF417 or MicroPDF417 symbol is built from the supplement, and the
 * linear bars are moved below it with small separator rectangles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Globalization;
using System.Windows.Forms;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	internal sealed class UpcEBarcode : EanBarcodeBase
	{
		/// <summary>
		/// Ten parity strings for number system 0, indexed by the check digit. An 'E' at position i
		/// draws digit i from evenEncodings; any other letter draws it from oddEncodings.
		/// </summary>
		private string[] parityPatterns0;
		/// <summary>
		/// Same layout as parityPatterns0, used for every number system other than System0.
		/// </summary>
		private string[] parityPatterns1;
		/// <summary>
		/// Bar patterns keyed by the digit as a char ('0'–'9'), not by its numeric value.
		/// </summary>
		private Hashtable evenEncodings;
		private Hashtable oddEncodings;
		/// <summary>
		/// The six digits actually drawn; each EncodeBars call sets them again.
		/// </summary>
		private string sixDigits;
		/// <summary>
		/// Text after the first '|' of the content, or empty when there is none.
		/// </summary>
		private string supplementData = string.Empty;
		private UpcE numberSystem;

		/// <summary>
		/// 0 means no two-dimensional supplement, 1 tries PDF417 and falls back to 2, and 2 builds
		/// MicroPDF417. ResetShapes sets it to 0 when the supplement is empty.
		/// </summary>
		internal short supplementMode;

		private static string digitsPattern = ResourceStrings.GetString(-1988572902);

		public UpcEBarcode()
		{
			// The tables must exist before any encoding, because EncodeBars reads them without
			// checks.
			InitializeEncodings();
			numberSystem = UpcE.System0;
		}

		public UpcE NumberSystem()
		{
			return numberSystem;
		}

		public void SetNumberSystem(UpcE value)
		{
			numberSystem = value;
		}

		/// <summary>
		/// Validates the content and rebuilds all shapes. It throws BarcodeException for null or
		/// empty content, non-matching characters, a disallowed length, a wrong 12-digit check
		/// digit or an unacceptable supplement.
		/// </summary>
		internal override void ResetShapes()
		{
			if (GetContent() == null || GetContent().Length == 0)
				throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
			// Example: "0123456|data" stores "0123456" as the content and "data" as the
			// supplement; any further '|' sections are ignored.
			string[] strArray = GetContent().Split('|');
			base.SetContent(strArray[0]);
			supplementData = strArray.Length > 1 ? strArray[1] : string.Empty;
			if (!BarcodeBase.IsMatchPattern(GetContent(), UpcEBarcode.digitsPattern))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			// Allowed lengths are 6, 7, 8, 11 and 12. ExpandToTwelve takes the 7 and 8 digit forms.
			if (GetContent().Length < 6 || (GetContent().Length > 8 && GetContent().Length < 11) || GetContent().Length > 12)
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			// 11 digits get a computed check digit at encode time, and 12 digits must carry a
			// correct one. Six to eight digits are not checked here.
			if (GetContent().Length == 11)
				SetInverted(true);
			else if (GetContent().Length == 12 && !HasValidCheckDigit(GetContent()))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			if (supplementData.Length > 0)
			{
				// Add-on-only symbols need a valid AI sequence in the supplement; otherwise only
				// its character set is checked.
				if (GetIsAddOnOnly())
					Gs1128Barcode.ValidateAiSequence(supplementData);
				else if (!Gs1128Barcode.IsValidCharset(supplementData))
					throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
			}
			else
				supplementMode = 0;
			// The base reset runs first, and EncodeBars then adds the new bars.
			base.ResetShapes();
			EncodeBars();
		}

		/// <summary>
		/// Accepts only 12-character values; any other length throws instead of returning false.
		/// </summary>
		public bool HasValidCheckDigit(string value)
		{
			// Recomputes the check digit from the first 11 characters and compares it, as a
			// character, with the twelfth.
			if (value.Length == 12)
				return char.Parse(EanBarcodeBase.CalculateCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == value[11];
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}

		/// <summary>
		/// Expects ResetShapes to have validated the content already; its branches cover only 6–8,
		/// 11 and 12 digits.
		/// </summary>
		protected void EncodeBars()
		{
			// One thirteenth of the module width, used to nudge each digit's quiet zone in
			// inverted mode.
			double num1 = GetModuleWidth() / 13.0;
			// The original quiet zone, restored after every digit.
			var tmpScale = GetQuietZone();
			string str1 = null;
			int index1 = 0;
			// index1 ends up as the check digit in every branch and later selects the parity
			// string.
			if (GetContent().Length == 11)
			{
				index1 = EanBarcodeBase.CalculateCheckDigit(GetContent());
				str1 = GetContent() + index1.ToString(CultureInfo.InvariantCulture);
			}
			else if (GetContent().Length >= 6 && GetContent().Length <= 8)
			{
				// The 6, 7 and 8 digit forms are expanded, and the expansion also verifies the
				// trailing check digit of an 8-digit form.
				str1 = UpcEBarcode.ExpandToTwelve(GetContent());
				// A six-digit value with a number system other than System0 gets '1' as its first
				// character and a check digit recomputed over that new prefix, so the parity
				// choice follows the changed number.
				if (GetContent().Length == 6 && numberSystem != UpcE.System0)
					str1 = "1" + str1.Substring(1, 10) + EanBarcodeBase.CalculateCheckDigit("1" + str1.Substring(1, 10)).ToString(CultureInfo.InvariantCulture);
				index1 = int.Parse(str1[11].ToString());
			}
			else
			{
				str1 = GetContent();
				index1 = int.Parse(str1[11].ToString());
			}
			// The 7 and 8 digit forms drop their leading character, and the 8-digit form also
			// drops its trailing check digit. The 11 and 12 digit forms are compressed and throw
			// if they cannot be.
			if (GetContent().Length == 6)
				sixDigits = GetContent();
			else if (GetContent().Length == 7 || GetContent().Length == 8)
				sixDigits = GetContent().Substring(1, 6);
			else
				sixDigits = UpcEBarcode.CompressToSix(str1);
			// The label is str1's first character, then the six digits, then str1's twelfth
			// character: '0', "123455" and '8' give "01234558".
			SetLabel(str1[0].ToString() + this.sixDigits + str1[11].ToString());
			// With the value shown, the start pattern uses the alternate height, and the cursor
			// position after it is stored through SetQuietZone on the shape layer.
			if (GetShowValue())
			{
				SetAltHeight(true);
				AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
				SetAltHeight(false);
				GetShapes().SetQuietZone(GetCursorX());
			}
			else
				AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
			string text = string.Empty;
			// Example: check digit 8 with System0 selects parityPatterns0[8].
			string str2 = numberSystem == UpcE.System0 ? this.parityPatterns0[index1] : this.parityPatterns1[index1];
			var lastIndex = sixDigits.Length - 1;
			int index2 = 0;
			while (index2 <= lastIndex)
			{
				// In inverted mode an 'E' position raises the quiet zone by num1 for odd-parity
				// digits and lowers it for even-parity ones; other positions do the opposite.
				if (str2[index2] == 'E')
				{
					if (EanBarcodeBase.IsOddParityDigit(sixDigits[index2]) && GetIsInverted())
						SetQuietZone(tmpScale + num1);
					else if (EanBarcodeBase.IsEvenParityDigit(sixDigits[index2]) && GetIsInverted())
						SetQuietZone(tmpScale - num1);
					text = (string) evenEncodings[sixDigits[index2]];
				}
				else
				{
					if (EanBarcodeBase.IsOddParityDigit(sixDigits[index2]) && GetIsInverted())
						SetQuietZone(tmpScale - num1);
					else if (EanBarcodeBase.IsEvenParityDigit(sixDigits[index2]) && GetIsInverted())
						SetQuietZone(tmpScale + num1);
					text = (string) oddEncodings[sixDigits[index2]];
				}
				AddPattern(text, ResourceStrings.GetString(-1988566340));
				// Restored after each digit, so the nudges never add up across the six digits.
				SetQuietZone(tmpScale);
				++index2;
			}

			if (GetShowValue())
			{
				// Mirrors the start: the cursor position before the end pattern is stored through
				// SetMagnification, and the end pattern uses the alternate height.
				GetShapes().SetMagnification(GetCursorX());
				SetAltHeight(true);
				AddPattern(ResourceStrings.GetString(-1988605324), ResourceStrings.GetString(-1988566349));
				SetAltHeight(false);
			}
			else
			{
				AddPattern(ResourceStrings.GetString(-1988605324), ResourceStrings.GetString(-1988566349));
			}
			// The cursor X after the end pattern is stored through SetRowHeight; the supplement
			// layout below subtracts it when placing the bars.
			GetShapes().SetRowHeight(GetCursorX());
			if (GetSupplementType() != Supplement.None)
				EncodeSupplement(GetSupplementValue());
			// Without a two-dimensional supplement the linear bars stay where they are.
			if (supplementMode <= 0)
				return;
			BarcodeBase supplementBarcode = null;
			if (supplementMode == 1)
			{
				// Any exception while building PDF417 switches to mode 2, so MicroPDF417 is tried
				// with the same data. Mode 2 has no such fallback, and its exceptions propagate.
				try
				{
					supplementBarcode = new Pdf417Encoder();
					((Pdf417Encoder) supplementBarcode).ErrorLevel = 2;
					supplementBarcode.SetContent(supplementData);
					supplementBarcode.SetModuleWidth(GetModuleWidth());
					supplementBarcode.SetWideRatio(GetWideRatio());
					supplementBarcode.ResetShapes();
					if (supplementBarcode.GetProperties().Count > 0)
					{
						// Copies each property of the supplement symbol into this symbol's
						// properties.
						foreach (object key in supplementBarcode.GetProperties().Keys)
						{
							GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
						}
					}
				}
				catch
				{
					supplementMode = 2;
				}
			}
			if (supplementMode == 2)
			{
				supplementBarcode = new MicroPdf417Encoder();
				((MicroPdf417Encoder) supplementBarcode).version = 2;
				supplementBarcode.SetContent(supplementData);
				supplementBarcode.SetModuleWidth(GetModuleWidth());
				supplementBarcode.SetWideRatio(GetWideRatio());
				supplementBarcode.ResetShapes();
				if (supplementBarcode.GetProperties().Count > 0)
				{
					foreach (object key in supplementBarcode.GetProperties().Keys)
					{
						GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
					}
				}
			}
			// A supplement with no bars leaves the linear bars in place.
			if (supplementBarcode.GetShapes().GetBars().Count <= 0)
				return;
			// Sets the linear bars aside while the layer is refilled, so the supplement's bars
			// come first in the list.
			BarLayer mainLayer = new BarLayer();
			mainLayer.GetBars().AddRange(GetShapes().GetBars());
			GetShapes().GetBars().Clear();
			PointD bounds = supplementBarcode.GetShapes().GetBounds();
			// x5 is the supplement's left edge, minus the end position stored in the row height,
			// minus one module. Example: bounds X 60, row height 50 and module 1 give x5 = 9.
			double x5 = bounds.GetX() - GetShapes().GetRowHeight() - GetModuleWidth();
			double y1 = bounds.GetY();
			GetShapes().GetBars().AddRange(supplementBarcode.GetShapes().GetBars());
			// Adds three rows of two rectangles, each 1 × 2 modules, at y1, y1 + 2m and y1 + 4m.
			// With the numbers above the rows sit at x (9, 58), (8, 59) and (9, 58), so the middle
			// row is one module wider on each side.
			GetShapes().GetBars().Add(new BarRectangle2(x5, y1, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth() * 2.0, y1, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			double y2 = y1 + GetModuleWidth() * 2.0;
			GetShapes().GetBars().Add(new BarRectangle2(x5 - GetModuleWidth(), y2, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth(), y2, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			double y3 = y2 + GetModuleWidth() * 2.0;
			GetShapes().GetBars().Add(new BarRectangle2(x5, y3, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetShapes().GetBars().Add(new BarRectangle2(bounds.GetX() - GetModuleWidth() * 2.0, y3, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			// y4 is y1 plus six modules, directly below the third row.
			double y4 = y3 + GetModuleWidth() * 2.0;
			// Every linear bar is offset by (x5, y4), which is (9, y1 + 6) in the example.
			for (int index3 = 0; index3 < mainLayer.GetBars().Count; ++index3)
			{
				BarRectangle2 bar = mainLayer.GetBars()[index3];
				bar.SetLeft(bar.GetLeft() + x5);
				bar.SetTop(bar.GetTop() + y4);
				// Writing the bar back keeps the change whether BarRectangle2 is a class or a
				// struct.
				mainLayer.GetBars()[index3] = bar;
			}
			GetShapes().GetBars().AddRange(mainLayer.GetBars());
			// All seven recorded positions on the layer shift by the same x5, so they stay aligned
			// with the moved bars.
			BarLayer layer1 = GetShapes();
			layer1.SetFontSize(layer1.GetFontSize() + x5);
			BarLayer layer2 = GetShapes();
			layer2.SetRowSpacing(layer2.GetRowSpacing() + x5);
			BarLayer layer3 = GetShapes();
			layer3.SetQuietZone(layer3.GetQuietZone() + x5);
			BarLayer layer4 = GetShapes();
			layer4.SetRowHeight(layer4.GetRowHeight() + x5);
			BarLayer layer5 = GetShapes();
			layer5.SetMagnification(layer5.GetMagnification() + x5);
			BarLayer layer6 = GetShapes();
			layer6.SetBarHeight(layer6.GetBarHeight() + x5);
			BarLayer layer7 = GetShapes();
			layer7.SetModuleWidth(layer7.GetModuleWidth() + x5);
		}

		/// <summary>
		/// Called from the constructor, before any EncodeBars call needs the tables.
		/// </summary>
		private void InitializeEncodings()
		{
			parityPatterns0 = new string[] {
				ResourceStrings.GetString(-1988605439),
				ResourceStrings.GetString(-1988605422),
				ResourceStrings.GetString(-1988605409),
				ResourceStrings.GetString(-1988605400),
				ResourceStrings.GetString(-1988605387),
				ResourceStrings.GetString(-1988605498),
				ResourceStrings.GetString(-1988605485),
				ResourceStrings.GetString(-1988605476),
				ResourceStrings.GetString(-1988605463),
				ResourceStrings.GetString(-1988605446)
			};

			parityPatterns1 = new string[] {
				ResourceStrings.GetString(-1988605561),
				ResourceStrings.GetString(-1988605552),
				ResourceStrings.GetString(-1988605539),
				ResourceStrings.GetString(-1988605522),
				ResourceStrings.GetString(-1988605509),
				ResourceStrings.GetString(-1988605628),
				ResourceStrings.GetString(-1988605615),
				ResourceStrings.GetString(-1988605598),
				ResourceStrings.GetString(-1988605585),
				ResourceStrings.GetString(-1988605576)
			};

			evenEncodings = new Hashtable();
			evenEncodings.Add('0', ResourceStrings.GetString(-1988573099));
			evenEncodings.Add('1', ResourceStrings.GetString(-1988573088));
			evenEncodings.Add('2', ResourceStrings.GetString(-1988573073));
			evenEncodings.Add('3', ResourceStrings.GetString(-1988573062));
			evenEncodings.Add('4', ResourceStrings.GetString(-1988573183));
			evenEncodings.Add('5', ResourceStrings.GetString(-1988573172));
			evenEncodings.Add('6', ResourceStrings.GetString(-1988573157));
			evenEncodings.Add('7', ResourceStrings.GetString(-1988573146));
			evenEncodings.Add('8', ResourceStrings.GetString(-1988573139));
			evenEncodings.Add('9', ResourceStrings.GetString(-1988573128));
			oddEncodings = new Hashtable();
			oddEncodings.Add('0', ResourceStrings.GetString(-1988566582));
			oddEncodings.Add('1', ResourceStrings.GetString(-1988566575));
			oddEncodings.Add('2', ResourceStrings.GetString(-1988566564));
			oddEncodings.Add('3', ResourceStrings.GetString(-1988566549));
			oddEncodings.Add('4', ResourceStrings.GetString(-1988566538));
			oddEncodings.Add('5', ResourceStrings.GetString(-1988566531));
			oddEncodings.Add('6', ResourceStrings.GetString(-1988566648));
			oddEncodings.Add('7', ResourceStrings.GetString(-1988573117));
			oddEncodings.Add('8', ResourceStrings.GetString(-1988573106));
			oddEncodings.Add('9', ResourceStrings.GetString(-1988566633));
		}

		/// <summary>
		/// Returns the long form of a 6, 7 or 8 digit value. It is built from a prefix resource
		/// string, the first five digits split and padded according to the sixth, and a computed
		/// check digit.
		/// </summary>
		internal static string ExpandToTwelve(string value)
		{
			string str1 = null;
			// A null value, a non-matching value or any other length leaves str1 null and throws
			// below.
			if (value != null && Regex.IsMatch(value, UpcEBarcode.digitsPattern))
			{
				if (value.Length == 6)
					str1 = value;
				else if (value.Length == 7)
				{
					// The 7 and 8 digit forms must start with '0', and the next six digits are
					// used. For 7 digits that is everything after the '0'; for 8 digits the last
					// one is left for the check at the end.
					if (value[0] != '0')
						throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
					str1 = value.Substring(1, 6);
				}
				else if (value.Length == 8)
				{
					if (value[0] != '0')
						throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
					str1 = value.Substring(1, 6);
				}
			}
			if (str1 == null)
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			char ch1 = str1[0];
			char ch2 = str1[1];
			char ch3 = str1[2];
			char ch4 = str1[3];
			char ch5 = str1[4];
			char ch6 = str1[5];
			string str2 = ResourceStrings.GetString(-1988559624);
			string str3;
			// The sixth digit picks the layout. For 0–2 a filler goes after the first two digits,
			// for 3 after three, for 4 after four, and for 5–9 after all five. The digits 0, 3 and
			// 4 share one filler string.
			if (ch6 == '0')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ResourceStrings.GetString(-1988564092) + ch3.ToString() + ch4.ToString() + ch5.ToString();
			else if (ch6 == '1')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ResourceStrings.GetString(-1988605691) + ch3.ToString() + ch4.ToString() + ch5.ToString();
			else if (ch6 == '2')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ResourceStrings.GetString(-1988605679) + ch3.ToString() + ch4.ToString() + ch5.ToString();
			else if (ch6 == '3')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ResourceStrings.GetString(-1988564092) + ch4.ToString() + ch5.ToString();
			else if (ch6 == '4')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ResourceStrings.GetString(-1988564092) + ch5.ToString();
			else if (ch6 == '5')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ResourceStrings.GetString(-1988605667);
			else if (ch6 == '6')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ResourceStrings.GetString(-1988605655);
			else if (ch6 == '7')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ResourceStrings.GetString(-1988605643);
			else if (ch6 == '8')
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ResourceStrings.GetString(-1988605759);
			else
				str3 = str2 + ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ResourceStrings.GetString(-1988605747);
			// The check digit is computed over the whole assembled string, prefix included.
			string str4 = EanBarcodeBase.CalculateCheckDigit(str3).ToString();
			// An 8-digit input whose last digit differs from the computed check digit throws with
			// code 11000.
			if (value.Length == 8 && str4[0] != value[7])
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988605735));
			else
				return str3 + str4;
		}

		/// <summary>
		/// Reverses the expansion. It reads positions 1–10 of the long form, ignoring positions 0
		/// and 11, and tests four zero layouts in order, so the first match wins.
		/// </summary>
		internal static string CompressToSix(string value)
		{
			if (value != null && Regex.IsMatch(value, ResourceStrings.GetString(-1988605701)))
			{
				char ch1 = value[1];
				char ch2 = value[2];
				char ch3 = value[3];
				char ch4 = value[4];
				char ch5 = value[5];
				char ch6 = value[6];
				char ch7 = value[7];
				char ch8 = value[8];
				char ch9 = value[9];
				char ch10 = value[10];
				// Positions 6–9 zero, position 5 non-zero and position 10 in 5–9 return positions
				// 1–5 plus position 10. Example: 012345000058, if it passes the pattern, gives
				// 123455.
				if ((ch10 == '5' || ch10 == '6' || (ch10 == '7' || ch10 == '8') || ch10 == '9') && (ch6 == '0' && ch7 == '0' && (ch8 == '0' && ch9 == '0') && ch5 != '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ch10.ToString();
				// Positions 5–9 zero with position 4 non-zero return positions 1–4, position 10
				// and a resource suffix.
				if (ch5 == '0' && ch6 == '0' && (ch7 == '0' && ch8 == '0') && (ch9 == '0' && ch4 != '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch10.ToString() + ResourceStrings.GetString(-1988559736);
				// Position 3 in 0–2 with positions 4–7 zero returns positions 1, 2, 8, 9 and 10,
				// then position 3.
				if ((ch3 == '0' || ch3 == '1' || ch3 == '2') && (ch4 == '0' && ch5 == '0' && ch6 == '0' && ch7 == '0'))
					return ch1.ToString() + ch2.ToString() + ch8.ToString() + ch9.ToString() + ch10.ToString() + ch3.ToString();
				// Position 3 in 3–9 with positions 4–8 zero returns positions 1–3, 9 and 10, then
				// a resource suffix.
				if (((ch3 == '3' || ch3 == '4') || (ch3 == '5' || ch3 == '6' || (ch3 == '7' || ch3 == '8')) || ch3 == '9') && (ch4 == '0' && ch5 == '0' && (ch6 == '0' && ch7 == '0') && ch8 == '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch9.ToString() + ch10.ToString() + ResourceStrings.GetString(-1988563901);
				// A long form that fits none of the layouts cannot be compressed and throws with
				// code 11000.
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988605813));
			}
			else
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}

		/// <summary>
		/// Reports only whether a two-dimensional supplement is requested, not whether the digits
		/// are valid.
		/// </summary>
		public override bool IsDataValid()
		{
			return supplementMode > 0;
		}
	}
}
