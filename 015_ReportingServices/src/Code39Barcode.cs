/// <summary>
/// Builds bar layouts for several symbologies on top of BarcodeEncoder. Each encoder checks its
/// text in Initialize, calls base.Initialize, then appends patterns through AddPattern and
/// AddModule, and may set a human-readable string with SetResult. Code39Barcode turns each
/// character into a nine-element pattern between start and stop characters; in extended mode it
/// first expands the character into one or two characters. CompositeBarcode and UpcABarcode create
/// other encoders, run their Initialize, then copy and shift those encoders' elements into their
/// own ElementLayout. ElevenDigitBarcode appends a checksum and interleaves digit pairs, and
/// SingleDigitBarcode draws one digit from 1 to 6.
/// </summary>
internal class Code39Barcode : BarcodeEncoder
	{
		/// <summary>
		/// Keyed by char; each value has nine characters, used one-to-one with the nine letters of
		/// ModuleColors. The constructor fills it, so it is ready before any build.
		/// </summary>
		protected System.Collections.Hashtable PatternTable;
		/// <summary>
		/// Holds 128 strings, indexed by GetLatinByte of an input character. Every entry uses only
		/// characters that are keys of PatternTable, so AddChar finds a pattern for each one.
		/// </summary>
		private string[] fullAsciiMap;
		/// <summary>
		/// The constructor sets this to true. It selects both the validation regex and whether
		/// BuildBars and ComputeCheckChar expand characters through fullAsciiMap, so it should not
		/// change between validation and building.
		/// </summary>
		private bool extendedMode;
		protected static string ModuleColors;
		private static string StandardCharsPattern;
		private static string FullAsciiPattern;

		public Code39Barcode()
		{
			extendedMode = true;
			InitPatternTable();
			InitFullAsciiMap();
		}

		static Code39Barcode()
		{
			// Five 'b' and four 'w' entries, starting and ending with 'b'. Every pattern from
			// PatternTable is paired with this string.
			ModuleColors = "bwbwbwbwb";
			// Standard mode accepts digits, uppercase letters, the symbols - . $ / + % *, and
			// whitespace.
			StandardCharsPattern = "^[0-9A-Z\\-.$/\\+%\\*\\s]*$";
			// The octal escapes \000 to \177 accept only code points 0 to 127, which matches the
			// 128-entry size of fullAsciiMap.
			FullAsciiPattern = "^[\\000-\\177]*$";
        }

		public bool GetExtendedMode()
		{
			return extendedMode;
		}

		public void SetExtendedMode(bool value)
		{
			extendedMode = value;
		}

		protected virtual char StartChar() => '*';

        protected virtual char StopChar() => '*';

        internal override void Initialize()
		{
			// Validation happens before base.Initialize, so a null, empty or rejected text throws
			// before any bars are built.
			if (GetText() == null || GetText().Length == 0)
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
			}
			if (!IsValidData(GetText()))
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			}
			base.Initialize();
			BuildBars();
		}

		protected virtual void BuildBars()
		{
			// The start character comes first. After every character pattern, AddModule adds one
			// module width that separates it from the next pattern.
			AddPattern((string)PatternTable[StartChar()], ModuleColors);
			AddModule(false, GetModuleWidth());
			for (int i = 0; i < GetText().Length; i++)
			{
				if (extendedMode)
				{
					// One input character can become two symbol characters. A two-character map
					// entry emits two full patterns, each followed by its own gap.
					string text = fullAsciiMap[GetLatinByte(GetText()[i])];
					for (int j = 0; j < text.Length; j++)
					{
						AddChar(text[j]);
					}
				}
				else
				{
					AddChar(GetText()[i]);
				}
			}
			// The check character is appended only when GetIsReversed() is true. SetTag stores it
			// so the result text can show it later.
			if (GetIsReversed())
			{
				try
				{
					char value = ComputeCheckChar();
					AddPattern((string)PatternTable[value], ModuleColors);
					AddModule(false, GetModuleWidth());
					SetTag(value);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			AddPattern((string)PatternTable[StopChar()], ModuleColors);
			if (GetShowCheck())
			{
				// Worked example: text "AB" with the reversed flag and ShowFull gives "ABL"; with
				// ShowDigits added, the result becomes "*ABL*".
				string text2 = GetText();
				if (GetIsReversed() && GetShowFull())
				{
					text2 += GetTag().ToString();
				}
				if (GetShowDigits())
				{
					text2 = StartChar() + text2 + StopChar();
				}
				SetResult(text2);
			}
		}

		private void AddChar(char aChar)
		{
			AddPattern((string)PatternTable[aChar], ModuleColors);
			AddModule(false, GetModuleWidth());
		}

		public virtual bool IsValidData(string aData)
		{
			if (extendedMode)
			{
				return System.Text.RegularExpressions.Regex.IsMatch(aData, FullAsciiPattern);
			}
			return System.Text.RegularExpressions.Regex.IsMatch(aData, StandardCharsPattern);
		}

		protected internal virtual char ComputeCheckChar()
		{
			// Adds up each character's position in the 43-character alphabet, skipping '*', and
			// takes the sum mod 43. For example, "AB" gives 10 + 11 = 21, which is 'L'. In
			// extended mode the sum runs over the expanded characters instead of the input.
			if (GetText() != null && GetText().Length > 0)
			{
				int num = 0;
				string text;
				for (int i = 0; i < GetText().Length; i++)
				{
					if (extendedMode)
					{
						text = fullAsciiMap[GetLatinByte(GetText()[i])];
						for (int j = 0; j < text.Length; j++)
						{
							if (text[j] != '*')
							{
								num += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%".IndexOf(text[j]);
							}
						}
					}
					else
					{
						if (GetText()[i] != '*')
						{
							num += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%".IndexOf(GetText()[i]);
						}
					}
				}
				int num2 = num % 43;
				try
				{
					if (num2 > 42)
					{
						return '0';
					}
					return "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%"[num2];
				}
				catch
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
				}
			}
			// Null or empty text cannot produce a check character, so it throws
			// CHECKSUM_GEN_FAILED.
			throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CHECKSUM_GEN_FAILED);
		}

		private void InitPatternTable()
		{
			PatternTable = new System.Collections.Hashtable();
			// There are 44 entries: ten digits, 26 letters, seven symbols and '*'. The '*' entry
			// serves StartChar and StopChar.
			PatternTable.Add('0', "nnnwwnwnn");
			PatternTable.Add('1', "wnnwnnnnw");
			PatternTable.Add('2', "nnwwnnnnw");
			PatternTable.Add('3', "wnwwnnnnn");
			PatternTable.Add('4', "nnnwwnnnw");
			PatternTable.Add('5', "wnnwwnnnn");
			PatternTable.Add('6', "nnwwwnnnn");
			PatternTable.Add('7', "nnnwnnwnw");
			PatternTable.Add('8', "wnnwnnwnn");
			PatternTable.Add('9', "nnwwnnwnn");
			PatternTable.Add('A', "wnnnnwnnw");
			PatternTable.Add('B', "nnwnnwnnw");
			PatternTable.Add('C', "wnwnnwnnn");
			PatternTable.Add('D', "nnnnwwnnw");
			PatternTable.Add('E', "wnnnwwnnn");
			PatternTable.Add('F', "nnwnwwnnn");
			PatternTable.Add('G', "nnnnnwwnw");
			PatternTable.Add('H', "wnnnnwwnn");
			PatternTable.Add('I', "nnwnnwwnn");
			PatternTable.Add('J', "nnnnwwwnn");
			PatternTable.Add('K', "wnnnnnnww");
			PatternTable.Add('L', "nnwnnnnww");
			PatternTable.Add('M', "wnwnnnnwn");
			PatternTable.Add('N', "nnnnwnnww");
			PatternTable.Add('O', "wnnnwnnwn");
			PatternTable.Add('P', "nnwnwnnwn");
			PatternTable.Add('Q', "nnnnnnwww");
			PatternTable.Add('R', "wnnnnnwwn");
			PatternTable.Add('S', "nnwnnnwwn");
			PatternTable.Add('T', "nnnnwnwwn");
			PatternTable.Add('U', "wwnnnnnnw");
			PatternTable.Add('V', "nwwnnnnnw");
			PatternTable.Add('W', "wwwnnnnnn");
			PatternTable.Add('X', "nwnnwnnnw");
			PatternTable.Add('Y', "wwnnwnnnn");
			PatternTable.Add('Z', "nwwnwnnnn");
			PatternTable.Add('-', "nwnnnnwnw");
			PatternTable.Add('.', "wwnnnnwnn");
			PatternTable.Add(' ', "nwwnnnwnn");
			PatternTable.Add('$', "nwnwnwnnn");
			PatternTable.Add('/', "nwnwnnnwn");
			PatternTable.Add('+', "nwnnnwnwn");
			PatternTable.Add('%', "nnnwnwnwn");
			PatternTable.Add('*', "nwnnwnwnn");
		}

		private void InitFullAsciiMap()
		{
			// Position k holds the expansion used for the character whose GetLatinByte value is k.
			// The entries are one or two characters long.
			fullAsciiMap = new string[128]
			{
				"%U", "$A", "$B", "$C", "$D", "$E", "$F", "$G", "$H", "$I",
				"$J", "$K", "$L", "$M", "$N", "$O", "$P", "$Q", "$R", "$S",
				"$T", "$U", "$V", "$W", "$X", "$Y", "$Z", "%A", "%B", "%C",
				"%D", "%E", " ", "/A", "/B", "/C", "/D", "/E", "/F", "/G",
				"/H", "/I", "/J", "/K", "/L", "-", ".", "/O", "0", "1",
				"2", "3", "4", "5", "6", "7", "8", "9", "/Z", "%F",
				"%G", "%H", "%I", "%J", "%V", "A", "B", "C", "D", "E",
				"F", "G", "H", "I", "J", "K", "L", "M", "N", "O",
				"P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y",
				"Z", "%K", "%L", "%M", "%N", "%O", "%W", "+A", "+B", "+C",
				"+D", "+E", "+F", "+G", "+H", "+I", "+J", "+K", "+L", "+M",
				"+N", "+O", "+P", "+Q", "+R", "+S", "+T", "+U", "+V", "+W",
				"+X", "+Y", "+Z", "%P", "%Q", "%R", "%S", "%T"
			};
		}
	}
	/// <summary>
	/// Draws a single digit from 1 to 6 as a seven-element pattern.
	/// </summary>
	internal sealed class SingleDigitBarcode : BarcodeEncoder
	{
		private string[] patterns;
		protected static string BarColors;
		internal static string DigitPattern;
		private string digit;

		static SingleDigitBarcode()
		{
			BarColors = "bwbwbwb";
			// Matches exactly one character in the range 1 to 6.
			DigitPattern = "^[1-6]{1}$";
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string GetText() =>base.GetText();

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetText(string value)
		{
			// The digit is kept in its own field, and Initialize parses it later. Anything that
			// does not match DigitPattern throws before reaching base.SetText.
			digit = value;
			if (!BarcodeEncoder.IsMatchPattern(digit, DigitPattern))
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			}
			base.SetText(value);
		}

		internal override void Initialize()
		{
			base.Initialize();
			// Turns a digit from 1 to 6 into an index from 0 to 5. For example, "3" selects
			// patterns[2], drawn with the seven BarColors.
			int num = int.Parse(digit) - 1;
			AddPattern(patterns[num], BarColors);
		}
	}
	internal sealed class ElevenDigitBarcode : Interleaved2Of5Barcode
	{
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetText() => base.GetText();

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetText(string value)
		{
			// Only exactly eleven digits are accepted. Anything else throws CODE_NOT_VALID and
			// leaves the base text unchanged.
			if (System.Text.RegularExpressions.Regex.IsMatch(value, "^\\d{11}$"))
			{
				base.SetText(value);
				return;
			}
			throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
		}

		protected override void RenderBars()
		{
			string text = GetText();
			try
			{
				// Appends the weighted checksum as digits. With a one-digit checksum the text has
				// 12 characters, so the loop below takes six pairs.
				int num = BarcodeEncoder.CalcWeighted11Checksum(text);
				text += num.ToString();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			// A fixed start pattern of four narrow elements, alternating bar and space.
			AddPattern("nnnn", "bwbw");
			for (int i = 0; i < text.Length; i += 2)
			{
				string text2 = (string)BarPatterns[text[i]];
				string text3 = (string)BarPatterns[text[i + 1]];
				// Interleaves the two digits: each of the five pattern characters of the first
				// digit becomes a bar, and the matching character of the second digit becomes the
				// following space.
				for (int j = 0; j < 5; j++)
				{
					AddPattern(text2[j].ToString(System.Globalization.CultureInfo.InvariantCulture), "b");
					AddPattern(text3[j].ToString(System.Globalization.CultureInfo.InvariantCulture), "w");
				}
			}
			// The stop pattern is wide bar, narrow space, narrow bar.
			AddPattern("wnn", "bwb");
			if (GetShowCheck())
			{
				// Separates the checksum from the eleven data digits. For example, a checksum of 7
				// gives "12345678901-7".
				SetResult(text.Substring(0, 11) + "-" + text.Substring(11));
			}
		}
    }
    /// <summary>
    /// Stacks an optional MicroPdf417 part above a Code 39 rendering of a six-digit primary, then
    /// adds a five-element marker taken from a re-encoded "T".
    /// </summary>
    internal sealed class CompositeBarcode : BarcodeEncoder
	{
		private static string PrimaryDataPattern;
		private static string CompositeDataPattern;
		/// <summary>
		/// Sets the module width for the MicroPdf417 part only. Together with rowHeight it sets
		/// that part's row height.
		/// </summary>
		private double moduleWidth3;
		private double rowHeight;

		static CompositeBarcode()
		{
			PrimaryDataPattern = "^\\d{6}$";
			CompositeDataPattern = "^[0-9A-Za-z\\-.,$/\\+%\\*\\s]*$";
        }

		public double GetModuleWidth3()
		{
			return moduleWidth3;
		}

		public void SetModuleWidth3(double value)
		{
			moduleWidth3 = value;
		}

		public double GetRowHeight()
		{
			return rowHeight;
		}

		public void SetRowHeight(double value)
		{
			rowHeight = value;
		}

		internal override void Initialize()
		{
			string text;
			if (GetText() == null || GetText().Length == 0)
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
			}
			// Text before the first '|' is the primary data, and text after it is the composite
			// data. A missing '|' leaves the composite empty, which skips the MicroPdf417 part.
			string[] array = GetText().Split('|');
			string text2 = array[0];
			text = ((array.Length > 1) ? array[1] : "");
			if (!BarcodeEncoder.IsMatchPattern(text2, PrimaryDataPattern))
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			}
			if (text.Length > 0 && !BarcodeEncoder.IsMatchPattern(text, CompositeDataPattern))
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			}
			base.Initialize();
			double num = 0.0;
			if (text.Length > 0)
			{
				// Each comma becomes the ASCII group separator, U+001D, before the text is handed
				// to the MicroPdf417 encoder.
				text = text.Replace(',', '\u001d');
				MicroPdf417Barcode pdf = new MicroPdf417Barcode();
				pdf.SetText(text);
				pdf.SetModuleWidth(GetModuleWidth3());
				// The ratio rowHeight / moduleWidth3 makes module width times wide ratio equal
				// rowHeight.
				pdf.SetWideRatio(GetRowHeight() / GetModuleWidth3());
				pdf.Initialize();
				int count = pdf.GetOrCreateBars().GetElements().Count;
				for (int i = 0; i < count; i++)
				{
					// Moves each composite element right by one module width of this encoder,
					// keeping Y, size and flag.
					pdf.GetOrCreateBars().GetElements()[i] = new BoundingBox(pdf.GetOrCreateBars().GetElements()[i].get_X() + GetModuleWidth(), pdf.GetOrCreateBars().GetElements()[i].get_Y(), pdf.GetOrCreateBars().GetElements()[i].get_Width(), pdf.GetOrCreateBars().GetElements()[i].get_Height(), pdf.GetOrCreateBars().GetElements()[i].get_Flag());
				}
				GetOrCreateBars().GetElements().AddRange(pdf.GetOrCreateBars().GetElements());
				// Reads the row count that the MicroPdf417 encoder left in its cache. The Code 39
				// part starts this far down: rows times row height, plus one module. For example,
				// 10 rows of height 2 with module width 1 gives 21.
				int num2 = (int)pdf.GetCache()["Pdf417Rows"];
				num = (double)pdf.GetModuleWidth() * (double)pdf.GetWideRatio() * num2 + GetModuleWidth();
			}
			Code39Barcode code39 = new Code39Barcode();
			code39.SetText(text2);
			code39.SetModuleWidth(GetModuleWidth());
			code39.SetWideRatio(GetWideRatio());
			code39.SetBarWidth(GetBarWidth());
			// Turns off the reversed flag so that Code39Barcode adds no check character to the
			// primary.
			code39.SetIsReversed(false);
			code39.Initialize();
			if (num > 0.0)
			{
				int count = code39.GetOrCreateBars().GetElements().Count;
				for (int j = 0; j < count; j++)
				{
					code39.GetOrCreateBars().GetElements()[j] = new BoundingBox(code39.GetOrCreateBars().GetElements()[j].get_X(), code39.GetOrCreateBars().GetElements()[j].get_Y() + num, code39.GetOrCreateBars().GetElements()[j].get_Width(), code39.GetOrCreateBars().GetElements()[j].get_Height(), code39.GetOrCreateBars().GetElements()[j].get_Flag());
				}
			}
			GetOrCreateBars().GetElements().AddRange(code39.GetOrCreateBars().GetElements());
			// Records where the primary's bars start horizontally; the marker below is placed
			// relative to this X.
			double num3 = code39.GetOrCreateBars().ComputeBounds().GetX();
			code39.SetCursorX(0.0);
			// Reuses the same encoder with text "T" and a bar width 25% larger, resetting the
			// cursor first.
			code39.SetText("T");
			double num4 = 0.25;
			code39.SetBarWidth(code39.GetBarWidth() * (1.0 + num4));
			code39.Initialize();
			// The marker starts ten module widths to the right of the primary's left edge.
			double num5 = 10.0 * (double)GetModuleWidth();
			for (int j = 5; j < 10; j++)
			{
				// Copies elements 5 to 9 of the rebuilt symbol, keeping their spacing relative to
				// element 5. They are moved up by half the added bar width, for example 40 × 0.25
				// / 2 = 5, so the longer bars overhang equally above and below.
				GetOrCreateBars().GetElements().Add(new BoundingBox(num3 + num5 + code39.GetOrCreateBars().GetElements()[j].get_X() - code39.GetOrCreateBars().GetElements()[5].get_X(), code39.GetOrCreateBars().GetElements()[j].get_Y() + num - (double)GetBarWidth() * num4 / 2.0, code39.GetOrCreateBars().GetElements()[j].get_Width(), code39.GetOrCreateBars().GetElements()[j].get_Height(), code39.GetOrCreateBars().GetElements()[j].get_Flag()));
			}
			BuildLayout();
		}

		protected void BuildLayout()
		{
		}

        [System.Runtime.CompilerServices.SpecialName]
        public override bool HasValidInput() => true;
    }
	/// <summary>
	/// Encodes UPC-A from 6, 11 or 12 digits. It can optionally place a PDF417 or MicroPDF417
	/// composite above the linear bars.
	/// </summary>
	internal sealed class UpcABarcode : UpcEanBarcode
	{
		private System.Collections.Hashtable leftPatterns;
		private System.Collections.Hashtable rightPatterns;
		private static string NumericPattern;
		/// <summary>
		/// Selects the composite: 1 tries Pdf417Encoder first and falls back to 2,
		/// BinaryMicroPdf417Encoder. Initialize resets it to 0 only when there is no composite
		/// data; otherwise it keeps its current value.
		/// </summary>
		internal short supplementType;
		private string compositeData;

		static UpcABarcode()
		{
			NumericPattern = "^\\d{1,}$";
		}

		public UpcABarcode()
		{
			InitPatterns();
		}

		internal override void Initialize()
		{
			if (GetText() == null || GetText().Length == 0)
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
			}
			// Text after '|' is treated as GS1 composite data. Only the part before '|' is stored
			// as the barcode text.
			string[] array = GetText().Split('|');
			base.SetText(array[0]);
			compositeData = ((array.Length > 1) ? array[1] : "");
			if (BarcodeEncoder.IsMatchPattern(GetText(), NumericPattern))
			{
				// Allowed lengths are 6, 11 or 12 digits. Six digits are expanded to UPC-A in
				// BuildBars.
				if (GetText().Length != 6)
				{
					if (GetText().Length < 11 || GetText().Length > 12)
					{
						throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
					}
				}
				// Eleven digits get their check digit computed in BuildBars. Twelve digits must
				// already carry a correct check digit.
				if (GetText().Length == 11)
				{
					SetIsReversed(true);
				}
				else if (GetText().Length != 6 && !IsCheckDigitValid(GetText()))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
				}
			}
			else
			{
				throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
			}
			if (compositeData.Length > 0)
			{
				// With ShowCheck on, the data only goes through ParseAiData. Otherwise
				// IsValidGs1Data must accept it, or CODE_NOT_VALID_IN_CC is thrown.
				if (get_ShowCheck())
				{
					Gs1BarcodeEncoder.ParseAiData(compositeData);
				}
				else if (!Gs1BarcodeEncoder.IsValidGs1Data(compositeData))
				{
					throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID_IN_CC);
				}
			}
			else
			{
				supplementType = 0;
			}
			base.Initialize();
			BuildBars();
		}

		public bool IsCheckDigitValid(string value)
		{
			// Recomputes the check digit from the first eleven digits and compares it with the
			// twelfth. Any length other than 12 throws instead of returning false.
			if (value.Length == 12)
			{
				char c = char.Parse(UpcEanBarcode.ComputeCheckDigit(value.Substring(0, 11)).ToString(System.Globalization.CultureInfo.InvariantCulture));
				return c == value[11];
			}
			throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
		}

		protected void BuildBars()
		{
			// One thirteenth of a module. When AddCheck is on, each digit's trailing gap is
			// shifted by this amount, and SetTrailingGap(num2) restores the base gap after every
			// digit.
			double num = GetModuleWidth() / 13.0;
			double num2 = GetTrailingGap();
			if (GetText().Length == 11)
			{
				int num3 = UpcEanBarcode.ComputeCheckDigit(GetText());
				SetText(GetText() + num3.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			else if (GetText().Length == 6)
			{
				SetText(UpcEBarcode.ExpandToUpcA(GetText()));
			}
			// With ShowLabel on, the guard bars use the alternate width. The recorded positions
			// (OriginX, OriginY, Spacing, Margin, QuietZone) mark where each digit block and guard
			// begins or ends.
			if (GetShowLabel())
			{
				SetUseAltWidth(true);
				AddPattern("nnn", "bwb");
			}
			else
			{
				AddPattern("nnn", "bwb");
			}
			string text = "";
			for (int i = 0; i < 12; i++)
			{
				if (i <= 5)
				{
					// Left-half digits use the "wbwb" colours. Group-one digits narrow the gap,
					// and group-two digits widen it; the right half reverses both.
					if (UpcEanBarcode.IsGroupOneDigit(GetText()[i]) && get_AddCheck())
					{
						SetTrailingGap(num2 - num);
					}
					else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[i]) && get_AddCheck())
					{
						SetTrailingGap(num2 + num);
					}
					text = (string)leftPatterns[GetText()[i]];
					AddPattern(text, "wbwb");
					if (i == 0 && GetShowLabel())
					{
						SetUseAltWidth(false);
						GetOrCreateBars().SetOriginX(GetCursorX());
					}
				}
				else
				{
					if (UpcEanBarcode.IsGroupOneDigit(GetText()[i]) && get_AddCheck())
					{
						SetTrailingGap(num2 + num);
					}
					else if (UpcEanBarcode.IsGroupTwoDigit(GetText()[i]) && get_AddCheck())
					{
						SetTrailingGap(num2 - num);
					}
					text = (string)rightPatterns[GetText()[i]];
					if (i == 11 && GetShowLabel())
					{
						GetOrCreateBars().SetMargin(GetCursorX());
						SetUseAltWidth(true);
					}
					AddPattern(text, "bwbw");
				}
				SetTrailingGap(num2);
				// The center guard follows the sixth digit, so six digits lie on each side of it.
				if (i == 5)
				{
					if (GetShowLabel())
					{
						GetOrCreateBars().SetOriginY(GetCursorX());
						SetUseAltWidth(true);
						AddPattern("nnnnn", "wbwbw");
						SetUseAltWidth(false);
						GetOrCreateBars().SetSpacing(GetCursorX());
					}
					else
					{
						AddPattern("nnnnn", "wbwbw");
					}
				}
			}
			if (GetShowLabel())
			{
				AddPattern("nnn", "bwb");
				SetUseAltWidth(false);
			}
			else
			{
				AddPattern("nnn", "bwb");
			}
			// Records the cursor position after the end guard. The composite layout later uses it
			// to find the left edge of the linear bars.
			GetOrCreateBars().SetQuietZone(GetCursorX());
			if (get_Supplement() != 0)
			{
				DrawSupplement(get_Text());
			}
			if (GetShowCheck())
			{
				// Adds the tag to the result only when the reversed flag and ShowFull are both set
				// and a tag exists.
				if (GetIsReversed() && GetShowFull())
				{
					SetResult((GetTag() != null) ? (GetText() + GetTag().ToString()) : GetText());
				}
				else
				{
					SetResult(GetText());
				}
			}
			if (supplementType > 0)
			{
				BarcodeEncoder composite = null;
				if (supplementType == 1)
				{
					try
					{
						composite = new Pdf417Encoder();
						((Pdf417Encoder)composite).SecurityLevel = 4;
						composite.SetText(compositeData);
						composite.SetModuleWidth(GetModuleWidth());
						composite.SetWideRatio(GetWideRatio());
						composite.Initialize();
						// Copies the composite encoder's cache entries, such as row data, into
						// this encoder's cache. Hashtable.Add throws if a key already exists.
						if (composite.GetCache().Count > 0)
						{
							foreach (object key in composite.GetCache().Keys)
							{
								GetCache().Add(key, composite.GetCache()[key]);
							}
						}
					}
					catch
					{
						// Any failure while building the PDF417 composite switches to the
						// MicroPDF417 encoder below.
						supplementType = 2;
					}
				}
				if (supplementType == 2)
				{
					composite = new BinaryMicroPdf417Encoder();
					((BinaryMicroPdf417Encoder)composite).encodingMode = 4;
					composite.SetText(compositeData);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.Initialize();
					if (composite.GetCache().Count > 0)
					{
						foreach (object key2 in composite.GetCache().Keys)
						{
							GetCache().Add(key2, composite.GetCache()[key2]);
						}
					}
				}
				if (composite.GetOrCreateBars().GetElements().Count > 0)
				{
					// Moves the linear bars aside so the composite elements come first in the
					// element list.
					ElementLayout mainLayout = new ElementLayout();
					mainLayout.GetElements().AddRange(GetOrCreateBars().GetElements());
					GetOrCreateBars().GetElements().Clear();
					Point2D origin = composite.GetOrCreateBars().ComputeBounds();
					// Measures the horizontal offset from the composite's bounds. For example,
					// bounds X of 20, quiet zone of 95 and module width of 1 give 20 − 95 − 1 =
					// −76.
					double num3 = origin.GetX() - GetOrCreateBars().GetQuietZone() - GetModuleWidth();
					double num4 = origin.GetY();
					GetOrCreateBars().GetElements().AddRange(composite.GetOrCreateBars().GetElements());
					// Adds six boxes, each one module wide and two modules high, in three rows;
					// the middle row sits one module further left. num4 ends six modules below the
					// composite's Y, where the linear bars begin.
					GetOrCreateBars().GetElements().Add(new BoundingBox(num3, num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					GetOrCreateBars().GetElements().Add(new BoundingBox(origin.GetX() - (double)GetModuleWidth() * 2.0, num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					num4 += (double)(GetModuleWidth() * 2);
					GetOrCreateBars().GetElements().Add(new BoundingBox(num3 - (double)GetModuleWidth(), num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					GetOrCreateBars().GetElements().Add(new BoundingBox(origin.GetX() - (double)GetModuleWidth(), num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					num4 += (double)(GetModuleWidth() * 2);
					GetOrCreateBars().GetElements().Add(new BoundingBox(num3, num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					GetOrCreateBars().GetElements().Add(new BoundingBox(origin.GetX() - (double)GetModuleWidth() * 2.0, num4, GetModuleWidth(), (double)(2 * GetModuleWidth()), true));
					num4 += (double)(GetModuleWidth() * 2);
					// Shifts each stored linear element by num3 horizontally and below the boxes
					// vertically, then appends them after the composite.
					for (int j = 0; j < mainLayout.GetElements().Count; j++)
					{
						BoundingBox value = mainLayout.GetElements()[j];
						value.set_X(value.get_X() + num3);
						value.set_Y(value.get_Y() + num4);
						mainLayout.GetElements()[j] = value;
					}
					GetOrCreateBars().GetElements().AddRange(mainLayout.GetElements());
					// Shifts every recorded layout measure, including height and width, by the
					// same horizontal offset num3.
					ElementLayout bars = GetOrCreateBars();
					bars.SetSpacing(bars.GetSpacing() + num3);
					ElementLayout bars2 = GetOrCreateBars();
					bars2.SetOriginY(bars2.GetOriginY() + num3);
					ElementLayout bars3 = GetOrCreateBars();
					bars3.SetOriginX(bars3.GetOriginX() + num3);
					ElementLayout bars4 = GetOrCreateBars();
					bars4.SetQuietZone(bars4.GetQuietZone() + num3);
					ElementLayout bars5 = GetOrCreateBars();
					bars5.SetMargin(bars5.GetMargin() + num3);
					ElementLayout bars6 = GetOrCreateBars();
					bars6.SetHeight(bars6.GetHeight() + num3);
					ElementLayout bars7 = GetOrCreateBars();
					bars7.SetWidth(bars7.GetWidth() + num3);
				}
			}
		}

		/// <summary>
		/// Both tables map each digit to a four-character string. The left half pairs these strings
		/// with "wbwb" and the right half with "bwbw".
		/// </summary>
		private void InitPatterns()
		{
			leftPatterns = new System.Collections.Hashtable();
			leftPatterns.Add('0', "3211");
			leftPatterns.Add('1', "2221");
			leftPatterns.Add('2', "2122");
			leftPatterns.Add('3', "1411");
			leftPatterns.Add('4', "1132");
			leftPatterns.Add('5', "1231");
			leftPatterns.Add('6', "1114");
			leftPatterns.Add('7', "1312");
			leftPatterns.Add('8', "1213");
			leftPatterns.Add('9', "3112");
			rightPatterns = new System.Collections.Hashtable();
			rightPatterns.Add('0', "3211");
			rightPatterns.Add('1', "2221");
			rightPatterns.Add('2', "2122");
			rightPatterns.Add('3', "1411");
			rightPatterns.Add('4', "1132");
			rightPatterns.Add('5', "1231");
			rightPatterns.Add('6', "1114");
			rightPatterns.Add('7', "1312");
			rightPatterns.Add('8', "1213");
			rightPatterns.Add('9', "3112");
		}

        [System.Runtime.CompilerServices.SpecialName]
        public override bool HasValidInput() => supplementType > 0;
    }
