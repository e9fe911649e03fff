/*
 * Validates a six-, seven-, eight-, eleven- or twelve-digit code, optionally followed by '|' and
 * add-on data, and draws it as a six-digit compressed symbol. ResetElements splits and checks the
 * text, resets the base layout, then calls RenderUpcE. RenderUpcE derives the twelve-digit full
 * form, picks a parity string from its check digit, and draws each compressed digit from the even
 * or odd table between start and end patterns. ExpandUpcE and CompressUpcA convert between the two
 * forms, and an optional add-on is laid out with the symbol offset past its bounds.
 */
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

internal sealed class UpcEBarcode : SupplementRenderer
{
	/// <summary>
	/// Ten parity strings indexed by the check digit. Per compressed digit, an 'E' selects the even
	/// table and anything else the odd one; systemOneParity serves every format other than System0.
	/// </summary>
	private string[] systemZeroParity;
	private string[] systemOneParity;
	/// <summary>
	/// Keyed by the chars '0' to '9', not by int, so lookups must use characters.
	/// </summary>
	private Hashtable evenPatterns;
	private Hashtable oddPatterns;
	/// <summary>
	/// The six digits drawn as the symbol body, set in RenderUpcE.
	/// </summary>
	private string compressedData;
	private UpcE format;
	/// <summary>
	/// 0 means no add-on; 1 tries Pdf417Encoder2 and, on any exception, sets 2, which uses
	/// MicroPdf417Encoder. The fallback value stays set for later renders.
	/// </summary>
	internal short addOnMode;
	/// <summary>
	/// Text after the first '|', refreshed on each ResetElements.
	/// </summary>
	private string addOnData = string.Empty;

	private static string digitsPattern = StringTable.GetCachedString(-809532967);

	public UpcEBarcode()
	{
		InitializeTables();
		format = UpcE.System0;
	}

	public UpcE GetFormat()
	{
		return format;
	}

	public void SetFormat(UpcE value)
	{
		format = value;
	}

	internal override void ResetElements()
	{
		if (GetText() == null || GetText().Length == 0)
		{
			throw new BarcodeException(10000);
		}

		// Only the first two '|'-separated parts are used. The text is overwritten with the first
		// part, so a later call without a new SetText finds no add-on.
		string[] parts = GetText().Split(new char[] { '|' });
		base.SetText(parts[0]);
		addOnData = parts.Length > 1 ? parts[1] : string.Empty;

		if (BarcodeSymbology.MatchesPattern(GetText(), digitsPattern))
		{
			// Accepted lengths are 6 to 8 (ExpandUpcE checks an eighth digit), 11 and 12.
			if (GetText().Length < 6 || GetText().Length > 8)
			{
				if (GetText().Length < 11 || GetText().Length > 12)
				{
					throw new BarcodeException(11000);
				}
			}

			// Eleven digits carry no check digit, so inverted mode is set and RenderUpcE computes
			// one; twelve digits must already carry a matching one.
			if (GetText().Length == 11)
			{
				SetInverted(true);
			}
			else if (GetText().Length == 12 && !HasValidCheckDigit(GetText()))
			{
				throw new BarcodeException(11000);
			}
		}
		else
		{
			throw new BarcodeException(11000);
		}

		// Empty add-on data forces addOnMode to 0; non-empty data keeps whatever mode was set.
		if (addOnData.Length > 0)
		{
			if (Inverted())
			{
				Gs1Barcode128.ValidateApplicationIdentifiers(addOnData);
			}
			else if (!Gs1Barcode128.IsValidCharacters(addOnData))
			{
				throw new BarcodeException(11001);
			}
		}
		else
		{
			addOnMode = 0;
		}

		base.ResetElements();
		RenderUpcE();
	}

	/// <summary>
	/// Recomputes the check digit over the first eleven characters and compares it with the
	/// twelfth; any other length throws BarcodeException(11000).
	/// </summary>
	public bool HasValidCheckDigit(string value)
	{
		if (value.Length == 12)
		{
			return char.Parse(ComputeCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == value[11];
		}
		throw new BarcodeException(11000);
	}

	protected void RenderUpcE()
	{
		// Digits flagged by IsParityA or IsParityB get their gap nudged by a thirteenth of the
		// module width. E.g. module width 1.3 gives 0.1, so with a gap of 2 an even digit flagged
		// by IsParityA is drawn with a gap of 2.1.
		double parityAdjust = GetModuleWidth() / 13d;
		double barGap = GetBarGap();
		string upcA = null;
		int checkDigit = 0;

		if (GetText().Length == 11)
		{
			checkDigit = ComputeCheckDigit(GetText());
			upcA = GetText() + checkDigit.ToString(CultureInfo.InvariantCulture);
		}
		else if (GetText().Length >= 6 && GetText().Length <= 8)
		{
			upcA = ExpandUpcE(GetText());
			// Only six-digit input follows a non-System0 format. Its leading character becomes 1,
			// Substring(1, 10) drops the old check digit, and a new one is computed.
			if (GetText().Length == 6 && format != UpcE.System0)
			{
				upcA = "1" + upcA.Substring(1, 10);
				upcA += ComputeCheckDigit(upcA).ToString(CultureInfo.InvariantCulture);
			}
			checkDigit = int.Parse(upcA[11].ToString());
		}
		else
		{
			upcA = GetText();
			checkDigit = int.Parse(upcA[11].ToString());
		}

		// Seven- and eight-digit input drops its first character. Eleven and twelve digits are
		// recompressed from the full form, which throws if no rule fits.
		if (GetText().Length == 6)
		{
			compressedData = GetText();
		}
		else if (GetText().Length == 7 || GetText().Length == 8)
		{
			compressedData = GetText().Substring(1, 6);
		}
		else
		{
			compressedData = CompressUpcA(upcA);
		}

		// The caption is the full form's first and last characters around the six compressed
		// digits.
		SetCaption(string.Concat(upcA[0].ToString(), compressedData, upcA[11].ToString()));

		// With a border, the start pattern uses the alternate height and its end x becomes the
		// right margin. The end pattern mirrors this, recording GuardRight before it is drawn.
		if (GetShowBorder())
		{
			SetUseAltHeight(true);
			AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
			SetUseAltHeight(false);
			EnsureElements().SetRightMargin(GetXPosition());
		}
		else
		{
			AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
		}

		string parity = string.Empty;
		if (format == UpcE.System0)
		{
			// The check digit chooses the parity string, so it decides which digits are drawn from
			// the even table.
			parity = systemZeroParity[checkDigit];
		}
		else
		{
			parity = systemOneParity[checkDigit];
		}

		string pattern = string.Empty;
		for (int i = 0; i < compressedData.Length; i++)
		{
			if (parity[i] == 'E')
			{
				if (IsParityA(compressedData[i]) && UseAlternateParity())
				{
					SetBarGap(barGap + parityAdjust);
				}
				else if (IsParityB(compressedData[i]) && UseAlternateParity())
				{
					SetBarGap(barGap - parityAdjust);
				}
				pattern = (string)evenPatterns[compressedData[i]];
			}
			else
			{
				if (IsParityA(compressedData[i]) && UseAlternateParity())
				{
					SetBarGap(barGap - parityAdjust);
				}
				else if (IsParityB(compressedData[i]) && UseAlternateParity())
				{
					SetBarGap(barGap + parityAdjust);
				}
				pattern = (string)oddPatterns[compressedData[i]];
			}
			AddPattern(pattern, StringTable.GetCachedString(-809518658));
			// The gap is restored after every digit so adjustments never accumulate.
			SetBarGap(barGap);
		}

		if (GetShowBorder())
		{
			EnsureElements().SetGuardRight(GetXPosition());
			SetUseAltHeight(true);
			AddPattern(StringTable.GetCachedString(-809563579), StringTable.GetCachedString(-809518669));
			SetUseAltHeight(false);
		}
		else
		{
			AddPattern(StringTable.GetCachedString(-809563579), StringTable.GetCachedString(-809518669));
		}

		// GuardTop holds the x position after the end pattern; the add-on layout uses it as the
		// symbol's width.
		EnsureElements().SetGuardTop(GetXPosition());

		if (SupplementType() != Supplement.None)
		{
			Render(Value());
		}

		if (addOnMode > 0)
		{
			BarcodeSymbology addOn = null;

			if (addOnMode == 1)
			{
				try
				{
					Pdf417Encoder2 pdfEncoder = new Pdf417Encoder2();
					addOn = pdfEncoder;
					pdfEncoder.columnCount = 2;
					addOn.SetText(addOnData);
					addOn.SetModuleWidth(GetModuleWidth());
					addOn.SetWideRatio(GetWideRatio());
					addOn.ResetElements();
					if (addOn.GetProperties().Count > 0)
					{
						foreach (object key in addOn.GetProperties().Keys)
						{
							GetProperties().Add(key, addOn.GetProperties()[key]);
						}
					}
				}
				catch
				{
					// Any exception from the first encoder, including during property copying,
					// switches to the second; exceptions from the second are not caught.
					addOnMode = 2;
				}
			}

			if (addOnMode == 2)
			{
				MicroPdf417Encoder microEncoder = new MicroPdf417Encoder();
				addOn = microEncoder;
				microEncoder.columnCount = 2;
				addOn.SetText(addOnData);
				addOn.SetModuleWidth(GetModuleWidth());
				addOn.SetWideRatio(GetWideRatio());
				addOn.ResetElements();
				if (addOn.GetProperties().Count > 0)
				{
					foreach (object key in addOn.GetProperties().Keys)
					{
						GetProperties().Add(key, addOn.GetProperties()[key]);
					}
				}
			}

			if (addOn.EnsureElements().GetItems().Count > 0)
			{
				BarcodeLayout saved = new BarcodeLayout();
				saved.GetItems().AddRange(EnsureElements().GetItems());
				EnsureElements().GetItems().Clear();

				Rect2 item;
				Point2D addOnBounds = addOn.EnsureElements().ComputeBounds();
				// left makes the shifted symbol end one module short of the add-on's right extent:
				// an item at GuardTop moves to that extent minus one module width.
				double left = addOnBounds.GetCoordX() - EnsureElements().GetGuardTop() - GetModuleWidth();
				double top = addOnBounds.GetCoordY();

				EnsureElements().GetItems().AddRange(addOn.EnsureElements().GetItems());
				// Six marks, each one module wide and two tall, sit in three rows between add-on
				// and symbol; the middle row is one module further out on each side.
				EnsureElements().GetItems().Add(new Rect2(left, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				EnsureElements().GetItems().Add(new Rect2(addOnBounds.GetCoordX() - GetModuleWidth() * 2d, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				top += GetModuleWidth() * 2d;
				EnsureElements().GetItems().Add(new Rect2(left - GetModuleWidth(), top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				EnsureElements().GetItems().Add(new Rect2(addOnBounds.GetCoordX() - GetModuleWidth(), top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				top += GetModuleWidth() * 2d;
				EnsureElements().GetItems().Add(new Rect2(left, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				EnsureElements().GetItems().Add(new Rect2(addOnBounds.GetCoordX() - GetModuleWidth() * 2d, top, GetModuleWidth(), 2d * GetModuleWidth(), true));
				// top is now the add-on's bounds plus six module widths; the saved symbol items
				// are offset by left and top.
				top += GetModuleWidth() * 2d;

				for (int i = 0; i < saved.GetItems().Count; i++)
				{
					item = saved.GetItems()[i];
					item.SetX(item.GetX() + left);
					item.SetY(item.GetY() + top);
					saved.GetItems()[i] = item;
				}

				EnsureElements().GetItems().AddRange(saved.GetItems());

				BarcodeLayout layout = EnsureElements();
				layout.SetGuardLeft(layout.GetGuardLeft() + left);
				layout.SetBottomMargin(layout.GetBottomMargin() + left);
				layout.SetRightMargin(layout.GetRightMargin() + left);
				layout.SetGuardTop(layout.GetGuardTop() + left);
				layout.SetGuardRight(layout.GetGuardRight() + left);
				layout.SetTopMargin(layout.GetTopMargin() + left);
				layout.SetLeftMargin(layout.GetLeftMargin() + left);
			}
		}
	}

	/// <summary>
	/// Fills both ten-entry parity arrays and both ten-key pattern tables from cached strings;
	/// called once, from the constructor.
	/// </summary>
	private void InitializeTables()
	{
		systemZeroParity = new string[]
		{
			StringTable.GetCachedString(-809563568), StringTable.GetCachedString(-809563613), StringTable.GetCachedString(-809563602), StringTable.GetCachedString(-809563591), StringTable.GetCachedString(-809563644),
			StringTable.GetCachedString(-809563625), StringTable.GetCachedString(-809563422), StringTable.GetCachedString(-809563411), StringTable.GetCachedString(-809563400), StringTable.GetCachedString(-809563445)
		};
		systemOneParity = new string[]
		{
			StringTable.GetCachedString(-809563434), StringTable.GetCachedString(-809563487), StringTable.GetCachedString(-809563476), StringTable.GetCachedString(-809563457), StringTable.GetCachedString(-809563510),
			StringTable.GetCachedString(-809563499), StringTable.GetCachedString(-809563808), StringTable.GetCachedString(-809563789), StringTable.GetCachedString(-809563778), StringTable.GetCachedString(-809563831)
		};

		evenPatterns = new Hashtable();
		evenPatterns.Add('0', StringTable.GetCachedString(-809533414));
		evenPatterns.Add('1', StringTable.GetCachedString(-809533209));
		evenPatterns.Add('2', StringTable.GetCachedString(-809533204));
		evenPatterns.Add('3', StringTable.GetCachedString(-809533191));
		evenPatterns.Add('4', StringTable.GetCachedString(-809533242));
		evenPatterns.Add('5', StringTable.GetCachedString(-809533229));
		evenPatterns.Add('6', StringTable.GetCachedString(-809533224));
		evenPatterns.Add('7', StringTable.GetCachedString(-809533275));
		evenPatterns.Add('8', StringTable.GetCachedString(-809533262));
		evenPatterns.Add('9', StringTable.GetCachedString(-809533249));

		oddPatterns = new Hashtable();
		oddPatterns.Add('0', StringTable.GetCachedString(-809519100));
		oddPatterns.Add('1', StringTable.GetCachedString(-809519087));
		oddPatterns.Add('2', StringTable.GetCachedString(-809519074));
		oddPatterns.Add('3', StringTable.GetCachedString(-809518869));
		oddPatterns.Add('4', StringTable.GetCachedString(-809518864));
		oddPatterns.Add('5', StringTable.GetCachedString(-809518851));
		oddPatterns.Add('6', StringTable.GetCachedString(-809518902));
		oddPatterns.Add('7', StringTable.GetCachedString(-809533440));
		oddPatterns.Add('8', StringTable.GetCachedString(-809533427));
		oddPatterns.Add('9', StringTable.GetCachedString(-809518889));
	}

	/// <summary>
	/// Seven- and eight-digit input must start with '0' and contributes characters 1 to 6. Null,
	/// non-matching or other lengths throw BarcodeException(11000).
	/// </summary>
	internal static string ExpandUpcE(string value)
	{
		string digits = null;

		if (value != null)
		{
			if (Regex.IsMatch(value, digitsPattern))
			{
				if (value.Length == 6)
				{
					digits = value;
				}
				else if (value.Length == 7)
				{
					if (value[0] != '0')
					{
						throw new BarcodeException(11000);
					}
					digits = value.Substring(1, 6);
				}
				else if (value.Length == 8)
				{
					if (value[0] != '0')
					{
						throw new BarcodeException(11000);
					}
					digits = value.Substring(1, 6);
				}
			}
		}

		if (digits == null)
		{
			throw new BarcodeException(11000);
		}

		char d1 = digits[0];
		char d2 = digits[1];
		char d3 = digits[2];
		char d4 = digits[3];
		char d5 = digits[4];
		char d6 = digits[5];

		string result = StringTable.GetCachedString(-809520134);

		// The sixth digit picks the layout. 0 to 2 put a cached insert, different for each, after
		// the first two digits; 3 puts one after three digits, 4 after four, and 5 to 9 append a
		// digit-specific insert after all five.
		if (d6 == '0')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), StringTable.GetCachedString(-809521371), d3.ToString(), d4.ToString(), d5.ToString());
		}
		else if (d6 == '1')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), StringTable.GetCachedString(-809563820), d3.ToString(), d4.ToString(), d5.ToString());
		}
		else if (d6 == '2')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), StringTable.GetCachedString(-809563872), d3.ToString(), d4.ToString(), d5.ToString());
		}
		else if (d6 == '3')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), StringTable.GetCachedString(-809521371), d4.ToString(), d5.ToString());
		}
		else if (d6 == '4')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), StringTable.GetCachedString(-809521371), d5.ToString());
		}
		else if (d6 == '5')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), StringTable.GetCachedString(-809563860));
		}
		else if (d6 == '6')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), StringTable.GetCachedString(-809563848));
		}
		else if (d6 == '7')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), StringTable.GetCachedString(-809563900));
		}
		else if (d6 == '8')
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), StringTable.GetCachedString(-809563888));
		}
		else
		{
			result = string.Concat(result, d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), StringTable.GetCachedString(-809563876));
		}

		// For eight-digit input, the first character of the computed check digit must equal the
		// last input digit, else BarcodeException(11000) with a message is thrown.
		string checkText = ComputeCheckDigit(result).ToString();
		if (value.Length == 8 && checkText[0] != value[7])
		{
			throw new BarcodeException(11000, StringTable.GetCachedString(-809563672));
		}

		return result + checkText;
	}

	/// <summary>
	/// Tries four rules in order over characters 1 to 10 and returns the first match; e.g.
	/// 012345000058 (d10 is 5, d6 to d9 zero, d5 is 5) gives 123455.
	/// </summary>
	internal static string CompressUpcA(string value)
	{
		if (value != null && Regex.IsMatch(value, StringTable.GetCachedString(-809563702)))
		{
			char d1 = value[1];
			char d2 = value[2];
			char d3 = value[3];
			char d4 = value[4];
			char d5 = value[5];
			char d6 = value[6];
			char d7 = value[7];
			char d8 = value[8];
			char d9 = value[9];
			char d10 = value[10];

			if (d10 == '5' || (d10 == '6' || d10 == '7' || d10 == '8' || d10 == '9'))
			{
				if (d6 == '0' && d7 == '0' && d8 == '0' && d9 == '0' && d5 != '0')
				{
					return string.Concat(d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d5.ToString(), d10.ToString());
				}
			}

			if (d5 == '0' && d6 == '0' && d7 == '0' && d8 == '0' && d9 == '0' && d4 != '0')
			{
				return string.Concat(d1.ToString(), d2.ToString(), d3.ToString(), d4.ToString(), d10.ToString(), StringTable.GetCachedString(-809520182));
			}

			// e.g. 012000003455 gives 123450: d1, d2, then d8 to d10, then d3.
			if (d3 == '0' || d3 == '1' || d3 == '2')
			{
				if (d4 == '0' && d5 == '0' && d6 == '0' && d7 == '0')
				{
					return string.Concat(d1.ToString(), d2.ToString(), d8.ToString(), d9.ToString(), d10.ToString(), d3.ToString());
				}
			}

			if (d3 == '3' || d3 == '4' || d3 == '5' || d3 == '6' || d3 == '7' || d3 == '8' || d3 == '9')
			{
				if (d4 == '0' && d5 == '0' && d6 == '0' && d7 == '0' && d8 == '0')
				{
					return string.Concat(d1.ToString(), d2.ToString(), d3.ToString(), d9.ToString(), d10.ToString(), StringTable.GetCachedString(-809522974));
				}
			}

			// When no rule fits, BarcodeException(11000) carries a message; a value failing the
			// pattern throws without one.
			throw new BarcodeException(11000, StringTable.GetCachedString(-809563686));
		}
		throw new BarcodeException(11000);
	}

	/// <summary>
	/// True for either add-on mode, 1 or 2.
	/// </summary>
	public override bool IsExtended()
	{
		return addOnMode > 0;
	}
}
