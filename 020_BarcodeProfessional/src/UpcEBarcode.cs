/*
 * Validates a value of 6, 7, 8, 11 or 12 digits, optionally followed by '|' and add-on data, and
 * draws six digits between start and end patterns. EncodeBars first builds a 12-digit form and
 * derives the six drawn digits from the input or through CompressToSix. The last digit of the
 * 12-digit form picks a parity string, and each 'E' in it selects the even table for that
 * position, any other character the odd table. The number-system setting chooses between the two
 * parity tables and can rewrite the leading digit. A positive CompositeType stacks a two-column 2D
 * symbol above the linear bars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Globalization;
using System.Windows.Forms;

namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal sealed class UpcEBarcode : EanUpcBarcode
	{
		/// <summary>
		/// Ten parity strings each, indexed by the final digit 0-9. parityPatterns0 serves System0
		/// and parityPatterns1 every other number system, and each string is read at six positions,
		/// one per drawn digit.
		/// </summary>
		private string[] parityPatterns0;
		private string[] parityPatterns1;
		private Hashtable evenEncodings;
		private Hashtable oddEncodings;
		/// <summary>
		/// The six digits actually drawn, set in EncodeBars.
		/// </summary>
		private string sixDigits;
		private string supplementData = string.Empty;
		private UpcE numberSystem;

		/// <summary>
		/// 1 tries the two-column CompositeEncoderA with MicroPdf417Encoder3 as fallback, and 2
		/// uses MicroPdf417Encoder3 directly.
		/// </summary>
		internal short CompositeType;

		private static string digitsPattern = ResourceStrings.GetString(-1988572902);

		public UpcEBarcode()
		{
			InitializeEncodings();
			numberSystem = UpcE.System0;
		}

		public UpcE NumberSystem()
		{
			return numberSystem;
		}

		/// <summary>
		/// Read only in EncodeBars, so a change takes effect on the next ResetBarCollection.
		/// </summary>
		public void SetUpcESystem(UpcE value)
		{
			numberSystem = value;
		}

		internal override void ResetBarCollection()
		{
			if (GetValueText() == null || GetValueText().Length == 0)
				throw new BarcodeException(10000);
			// Only the first two '|'-separated parts are used: the first replaces the value text
			// and the second becomes the add-on data.
			string[] strArray = GetValueText().Split('|');
			base.SetValueText(strArray[0]);
			supplementData = strArray.Length > 1 ? strArray[1] : string.Empty;
			if (!BarcodeSymbology.IsMatchPattern(GetValueText(), UpcEBarcode.digitsPattern))
				throw new BarcodeException(11000);
			// Allowed lengths are 6, 7, 8, 11 and 12. ExpandToTwelve takes the 7 and 8 digit forms.
			if (GetValueText().Length < 6 || (GetValueText().Length > 8 && GetValueText().Length < 11) || GetValueText().Length > 12)
				throw new BarcodeException(11000);
			// 11 digits get a computed check digit at encode time, and 12 digits must carry a
			// correct one. Six to eight digits are not checked here.
			if (GetValueText().Length == 11)
				SetIsDrawn(true);
			else if (GetValueText().Length == 12 && !HasValidCheckDigit(GetValueText()))
				throw new BarcodeException(11000);
			// With ForceCheck the add-on data goes through Code128Barcode2.ValidateEncodedData;
			// otherwise only its charset is tested, and a failure throws 11001.
			if (supplementData.Length > 0)
			{
				if (GetForceCheck())
					Code128Barcode2.ValidateEncodedData(supplementData);
				else if (!Code128Barcode2.IsValidCharset(supplementData))
					throw new BarcodeException(11001);
			}
			else
				CompositeType = 0;
			// base.ResetBarCollection runs before EncodeBars so that the bars are drawn on freshly reset
			// shapes.
			base.ResetBarCollection();
			EncodeBars();
		}

		/// <summary>
		/// The twelfth character must equal the digit computed from the first 11, and other lengths
		/// throw 11000.
		/// </summary>
		public bool HasValidCheckDigit(string value)
		{
			if (value.Length == 12)
				return char.Parse(EanUpcBarcode.ComputeCheckDigit(value.Substring(0, 11)).ToString((IFormatProvider) CultureInfo.InvariantCulture)) == value[11];
			throw new BarcodeException(11000);
		}

		protected void EncodeBars()
		{
			// Correction step of one thirteenth of the module width. It is added to or taken from
			// the spacing per digit, and the spacing is reset to tmpScale after each digit.
			double num1 = GetModuleWidth() / 13.0;
			var tmpScale = GetBarSpacing();
			string str1 = null;
			int index1 = 0;
			// For 11 digits the computed check digit is appended and also serves as the parity
			// index.
			if (GetValueText().Length == 11)
			{
				index1 = EanUpcBarcode.ComputeCheckDigit(GetValueText());
				str1 = GetValueText() + index1.ToString((IFormatProvider) CultureInfo.InvariantCulture);
			}
			else if (GetValueText().Length >= 6 && GetValueText().Length <= 8)
			{
				str1 = UpcEBarcode.ExpandToTwelve(GetValueText());
				// A six-digit value under a number system other than System0 has its leading digit
				// replaced by '1', and its check digit is recomputed over the new first 11 digits.
				if (GetValueText().Length == 6 && numberSystem != UpcE.System0)
					str1 = "1" + str1.Substring(1, 10) + EanUpcBarcode.ComputeCheckDigit("1" + str1.Substring(1, 10)).ToString((IFormatProvider) CultureInfo.InvariantCulture);
				// index1 is the final digit of the 12-digit form and chooses the parity string.
				index1 = int.Parse(str1[11].ToString());
			}
			else
			{
				str1 = GetValueText();
				index1 = int.Parse(str1[11].ToString());
			}
			// Six-digit input is drawn as it is. Seven and eight digits drop the leading digit,
			// which ExpandToTwelve has required to be '0', and any trailing eighth digit. Eleven
			// and twelve digits are compressed from the 12-digit form.
			if (GetValueText().Length == 6)
				sixDigits = GetValueText();
			else if (GetValueText().Length == 7 || GetValueText().Length == 8)
				sixDigits = GetValueText().Substring(1, 6);
			else
				sixDigits = UpcEBarcode.CompressToSix(str1);
			// The shown text is the leading digit, the six drawn digits and the check digit, so
			// input "01234500005" shows as "0" + "123455" + its check digit.
			SetCustomText(str1[0].ToString() + this.sixDigits + str1[11].ToString());
			// Under FitToWidth only the start pattern is tall, and LeftDigitsStart is recorded
			// right after it.
			if (GetFitToWidth())
			{
				SetUseTallBars(true);
				AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
				SetUseTallBars(false);
				GetBarCollection().SetLeftDigitsStart(GetXPosition());
			}
			else
				AddPattern(ResourceStrings.GetString(-1988572891), ResourceStrings.GetString(-1988571272));
			string text = string.Empty;
			string str2 = numberSystem == UpcE.System0 ? this.parityPatterns0[index1] : this.parityPatterns1[index1];
			var lastIndex = sixDigits.Length - 1;
			int index2 = 0;
			while (index2 <= lastIndex)
			{
				// 'E' positions use the even table, widening group-one digits by num1 and
				// narrowing group-two digits. Other positions use the odd table with the opposite
				// correction, and both apply only when AllowCorrection is on.
				if (str2[index2] == 'E')
				{
					if (EanUpcBarcode.IsGroupOneChar(sixDigits[index2]) && GetAllowCorrection())
						SetBarSpacing(tmpScale + num1);
					else if (EanUpcBarcode.IsGroupTwoChar(sixDigits[index2]) && GetAllowCorrection())
						SetBarSpacing(tmpScale - num1);
					text = (string) evenEncodings[(object) sixDigits[index2]];
				}
				else
				{
					if (EanUpcBarcode.IsGroupOneChar(sixDigits[index2]) && GetAllowCorrection())
						SetBarSpacing(tmpScale - num1);
					else if (EanUpcBarcode.IsGroupTwoChar(sixDigits[index2]) && GetAllowCorrection())
						SetBarSpacing(tmpScale + num1);
					text = (string) oddEncodings[(object) sixDigits[index2]];
				}
				AddPattern(text, ResourceStrings.GetString(-1988566340));
				SetBarSpacing(tmpScale);
				++index2;
			}

			// RightDigitsEnd is recorded before the tall end pattern; this method does not set
			// LeftDigitsEnd or RightDigitsStart.
			if (GetFitToWidth())
			{
				GetBarCollection().SetRightDigitsEnd(GetXPosition());
				SetUseTallBars(true);
				AddPattern(ResourceStrings.GetString(-1988605324), ResourceStrings.GetString(-1988566349));
				SetUseTallBars(false);
			}
			else
			{
				AddPattern(ResourceStrings.GetString(-1988605324), ResourceStrings.GetString(-1988566349));
			}
			GetBarCollection().SetSymbolEnd(GetXPosition());
			if (GetSupplement() != Supplement.None)
				RenderDigits(GetText());
			// CompositeType is cleared only when there is no add-on; otherwise its incoming value
			// picks the stacked symbol.
			if (CompositeType <= 0)
				return;
			BarcodeSymbology supplementBarcode = null;
			if (CompositeType == 1)
			{
				// Any exception from CompositeEncoderA switches to CompositeType 2, so
				// MicroPdf417Encoder3 is tried next.
				try
				{
					supplementBarcode = new CompositeEncoderA();
					((CompositeEncoderA) supplementBarcode).ColumnCount = 2;
					supplementBarcode.SetValueText(supplementData);
					supplementBarcode.SetModuleWidth(GetModuleWidth());
					supplementBarcode.SetWideRatio(GetWideRatio());
					supplementBarcode.ResetBarCollection();
					if (supplementBarcode.GetProperties().Count > 0)
					{
						foreach (object key in supplementBarcode.GetProperties().Keys)
						{
							GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
						}
					}
				}
				catch
				{
					CompositeType = 2;
				}
			}
			if (CompositeType == 2)
			{
				supplementBarcode = new MicroPdf417Encoder3();
				((MicroPdf417Encoder3) supplementBarcode).ColumnCount = 2;
				supplementBarcode.SetValueText(supplementData);
				supplementBarcode.SetModuleWidth(GetModuleWidth());
				supplementBarcode.SetWideRatio(GetWideRatio());
				supplementBarcode.ResetBarCollection();
				if (supplementBarcode.GetProperties().Count > 0)
				{
					foreach (object key in supplementBarcode.GetProperties().Keys)
					{
						GetProperties().Add(key, supplementBarcode.GetProperties()[key]);
					}
				}
			}
			// An empty composite symbol leaves the linear bars where they are.
			if (supplementBarcode.GetBarCollection().GetRectangles().Count <= 0)
				return;
			// The linear rectangles are saved and the collection is cleared, so the composite's
			// rectangles are added first.
			BarCollection mainLayer = new BarCollection();
			mainLayer.GetRectangles().AddRange(GetBarCollection().GetRectangles());
			GetBarCollection().GetRectangles().Clear();
			SymbolMetrics bounds = supplementBarcode.GetBarCollection().GetSize();
			// This horizontal shift ends the linear symbol one module before the composite's right
			// edge. With module width 1, composite width 30 and SymbolEnd 20, x5 = 9.
			double x5 = bounds.GetWidth() - GetBarCollection().GetSymbolEnd() - GetModuleWidth();
			double y1 = bounds.GetHeight();
			GetBarCollection().GetRectangles().AddRange(supplementBarcode.GetBarCollection().GetRectangles());
			// Three rows of paired separator modules follow, each module one module wide and two
			// tall, starting at the composite's height. On the middle row the left module steps
			// one module left and the right module one module right. The linear bars then move
			// down by the composite height plus six modules.
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(x5, y1, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth() * 2.0, y1, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			double y2 = y1 + GetModuleWidth() * 2.0;
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(x5 - GetModuleWidth(), y2, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth(), y2, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			double y3 = y2 + GetModuleWidth() * 2.0;
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(x5, y3, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(bounds.GetWidth() - GetModuleWidth() * 2.0, y3, GetModuleWidth(), 2.0 * GetModuleWidth(), true));
			double y4 = y3 + GetModuleWidth() * 2.0;
			for (int index3 = 0; index3 < mainLayer.GetRectangles().Count; ++index3)
			{
				ModuleRectangle bar = mainLayer.GetRectangles()[index3];
				bar.SetLeft(bar.GetLeft() + x5);
				bar.SetTop(bar.GetTop() + y4);
				mainLayer.GetRectangles()[index3] = bar;
			}
			GetBarCollection().GetRectangles().AddRange(mainLayer.GetRectangles());
			// All seven layout markers get the same horizontal shift, so digit and text positions
			// follow the moved bars.
			BarCollection layer1 = GetBarCollection();
			layer1.SetRightDigitsStart(layer1.GetRightDigitsStart() + x5);
			BarCollection layer2 = GetBarCollection();
			layer2.SetLeftDigitsEnd(layer2.GetLeftDigitsEnd() + x5);
			BarCollection layer3 = GetBarCollection();
			layer3.SetLeftDigitsStart(layer3.GetLeftDigitsStart() + x5);
			BarCollection layer4 = GetBarCollection();
			layer4.SetSymbolEnd(layer4.GetSymbolEnd() + x5);
			BarCollection layer5 = GetBarCollection();
			layer5.SetRightDigitsEnd(layer5.GetRightDigitsEnd() + x5);
			BarCollection layer6 = GetBarCollection();
			layer6.SetEndPosition(layer6.GetEndPosition() + x5);
			BarCollection layer7 = GetBarCollection();
			layer7.SetStartPosition(layer7.GetStartPosition() + x5);
		}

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
			evenEncodings.Add((object) '0', (object) ResourceStrings.GetString(-1988573099));
			evenEncodings.Add((object) '1', (object) ResourceStrings.GetString(-1988573088));
			evenEncodings.Add((object) '2', (object) ResourceStrings.GetString(-1988573073));
			evenEncodings.Add((object) '3', (object) ResourceStrings.GetString(-1988573062));
			evenEncodings.Add((object) '4', (object) ResourceStrings.GetString(-1988573183));
			evenEncodings.Add((object) '5', (object) ResourceStrings.GetString(-1988573172));
			evenEncodings.Add((object) '6', (object) ResourceStrings.GetString(-1988573157));
			evenEncodings.Add((object) '7', (object) ResourceStrings.GetString(-1988573146));
			evenEncodings.Add((object) '8', (object) ResourceStrings.GetString(-1988573139));
			evenEncodings.Add((object) '9', (object) ResourceStrings.GetString(-1988573128));
			oddEncodings = new Hashtable();
			oddEncodings.Add((object) '0', (object) ResourceStrings.GetString(-1988566582));
			oddEncodings.Add((object) '1', (object) ResourceStrings.GetString(-1988566575));
			oddEncodings.Add((object) '2', (object) ResourceStrings.GetString(-1988566564));
			oddEncodings.Add((object) '3', (object) ResourceStrings.GetString(-1988566549));
			oddEncodings.Add((object) '4', (object) ResourceStrings.GetString(-1988566538));
			oddEncodings.Add((object) '5', (object) ResourceStrings.GetString(-1988566531));
			oddEncodings.Add((object) '6', (object) ResourceStrings.GetString(-1988566648));
			oddEncodings.Add((object) '7', (object) ResourceStrings.GetString(-1988573117));
			oddEncodings.Add((object) '8', (object) ResourceStrings.GetString(-1988573106));
			oddEncodings.Add((object) '9', (object) ResourceStrings.GetString(-1988566633));
		}

		/// <summary>
		/// Accepts 6 digits, or 7 or 8 digits starting with '0' whose next six are used; null, any
		/// other length or a different first digit throws 11000. The sixth of those six digits
		/// decides where a resource-supplied filler string goes among the other five. The result
		/// always starts with the prefix str2 and ends with a computed check digit.
		/// </summary>
		internal static string ExpandToTwelve(string value)
		{
			string str1 = null;
			if (value != null && Regex.IsMatch(value, UpcEBarcode.digitsPattern))
			{
				if (value.Length == 6)
					str1 = value;
				else if (value.Length == 7)
				{
					if (value[0] != '0')
						throw new BarcodeException(11000);
					str1 = value.Substring(1, 6);
				}
				else if (value.Length == 8)
				{
					if (value[0] != '0')
						throw new BarcodeException(11000);
					str1 = value.Substring(1, 6);
				}
			}
			if (str1 == null)
				throw new BarcodeException(11000);
			char ch1 = str1[0];
			char ch2 = str1[1];
			char ch3 = str1[2];
			char ch4 = str1[3];
			char ch5 = str1[4];
			char ch6 = str1[5];
			string str2 = ResourceStrings.GetString(-1988559624);
			string str3;
			// A sixth digit of 0 to 2 puts filler after the first two digits, 3 after three and 4
			// after four. Any other value gets its own suffix string after all five digits.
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
			string str4 = EanUpcBarcode.ComputeCheckDigit(str3).ToString();
			// For 8-digit input the eighth character must equal the computed check digit, or 11000
			// is thrown with a message.
			if (value.Length == 8 && str4[0] != value[7])
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988605735));
			else
				return str3 + str4;
		}

		/// <summary>
		/// Reads characters 1 to 10 of a value matching a resource regular expression and tries
		/// four zero-run rules in order, returning the first that fits; if none fits, it throws
		/// 11000. Characters 0 and 11 are not used.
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
				// Rule 1 needs character 10 in 5-9, characters 6-9 zero and character 5 nonzero,
				// and gives 1-5 then 10, so "01234500005" gives "123455".
				if ((ch10 == '5' || ch10 == '6' || (ch10 == '7' || ch10 == '8') || ch10 == '9') && (ch6 == '0' && ch7 == '0' && (ch8 == '0' && ch9 == '0') && ch5 != '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch5.ToString() + ch10.ToString();
				// Rule 2 needs characters 5-9 zero and character 4 nonzero, and gives 1-4, then
				// 10, then a fixed suffix.
				if (ch5 == '0' && ch6 == '0' && (ch7 == '0' && ch8 == '0') && (ch9 == '0' && ch4 != '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch4.ToString() + ch10.ToString() + ResourceStrings.GetString(-1988559736);
				// Rule 3 needs character 3 in 0-2 and characters 4-7 zero, and gives 1, 2, 8, 9,
				// 10, 3, so "01200000345" gives "123450".
				if ((ch3 == '0' || ch3 == '1' || ch3 == '2') && (ch4 == '0' && ch5 == '0' && ch6 == '0' && ch7 == '0'))
					return ch1.ToString() + ch2.ToString() + ch8.ToString() + ch9.ToString() + ch10.ToString() + ch3.ToString();
				// Rule 4 needs character 3 in 3-9 and characters 4-8 zero, and gives 1, 2, 3, 9,
				// 10 and a fixed suffix.
				if (((ch3 == '3' || ch3 == '4') || (ch3 == '5' || ch3 == '6' || (ch3 == '7' || ch3 == '8')) || ch3 == '9') && (ch4 == '0' && ch5 == '0' && (ch6 == '0' && ch7 == '0') && ch8 == '0'))
					return ch1.ToString() + ch2.ToString() + ch3.ToString() + ch9.ToString() + ch10.ToString() + ResourceStrings.GetString(-1988563901);
				throw new BarcodeException(11000, ResourceStrings.GetString(-1988605813));
			}
			else
				throw new BarcodeException(11000);
		}

		/// <summary>
		/// True only when CompositeType is positive.
		/// </summary>
		public override bool IsValid()
		{
			return CompositeType > 0;
		}
	}
}
