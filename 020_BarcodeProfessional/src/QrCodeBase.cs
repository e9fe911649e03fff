/// <summary>
/// Turns text into bar patterns for several barcode symbologies. The two Code 128 variants check
/// and store the text in SetValueText. Their DrawBars then builds the string that is actually
/// encoded, draws it through the Code128Barcode base, and sets the printed text when ShowChecksum
/// is on. The Code 11 symbology checks its text in ResetBarCollection and then emits start,
/// per-character and stop patterns, adding modulo-11 check digits only while the barcode is being
/// drawn. QrCodeBase holds the encoding settings shared by derived QR classes, converts input text
/// into an integer code list (inputCodes plus eciPositions) with optional tilde escapes, and
/// supplies character-class, bit-string and finder-pattern helpers.
/// </summary>
internal sealed class CheckedTextBarcode : Code128Barcode {
	/// <summary>
	/// Only changes the human-readable text: when true, DrawBars passes the encoded value through
	/// FormatReadable before using it as custom text.
	/// </summary>
	private bool addCheckDigit = true;

	/// <summary>
	/// Holds the caller's text with the prefix stripped. DrawBars rebuilds the encoded string from
	/// this field on every call, so decorations written to the base value text never build up.
	/// </summary>
	private string valueText = string.Empty;

	public CheckedTextBarcode () {
	}

	public bool GetAddCheckDigit ()
	{
		return this.addCheckDigit;
	}

	public void SetAddCheckDigit (bool value)
	{
		this.addCheckDigit = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetValueText ()
	{
		return base.GetValueText ();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValueText (string value)
	{
		// The prefix is removed here and put back in DrawBars, so input with or without it ends up
		// encoded the same way.
		this.valueText = TextHelper.StripPrefix (value, ResourceStrings.GetString (2108198054));
		// Four patterns are tried in order and the first match accepts the value. valueText is
		// assigned before this check, so a rejected value still replaces it while the base text
		// keeps its earlier value.
		bool flag = BarcodeSymbology.IsMatchPattern (this.valueText, ResourceStrings.GetString (2108198063));
		if (!flag) {
			flag = BarcodeSymbology.IsMatchPattern (this.valueText, ResourceStrings.GetString (2108197671));
		}
		if (!flag) {
			flag = BarcodeSymbology.IsMatchPattern (this.valueText, ResourceStrings.GetString (2108197698));
		}
		if (!flag) {
			flag = BarcodeSymbology.IsMatchPattern (this.valueText, ResourceStrings.GetString (2108197790));
		}
		if (flag) {
			base.SetValueText (this.valueText);
		} else {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (11000);
		}
	}

	protected override void DrawBars ()
	{
		this.SetIsDrawn (true);
		// The encoded string is the prefix plus the stored value plus one check character computed
		// over both, so the check always covers the prefix.
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder (ResourceStrings.GetString (2108198054));
		stringBuilder.Append (this.valueText);
		stringBuilder.Append (TextHelper.ComputeCheckCharacter (stringBuilder.ToString ()));
		// After this call, GetValueText returns the full encoded string, because the override only
		// delegates to the base.
		base.SetValueText (stringBuilder.ToString ());
		base.DrawBars ();
		bool showChecksum = this.GetShowChecksum ();
		if (showChecksum) {
			// Wraps the encoded string in the same resource text on both sides. The base value is
			// overwritten again, and the next DrawBars restores it from valueText.
			base.SetValueText (ResourceStrings.GetString (2108216948) + base.GetValueText () + ResourceStrings.GetString (2108216948));
			bool flag = this.addCheckDigit;
			if (flag) {
				this.SetCustomText (TextHelper.FormatReadable (base.GetValueText ()));
			} else {
				this.SetCustomText (base.GetValueText ());
			}
		}
	}
}
internal sealed class Gs1Code128Barcode : Code128Barcode {
	/// <summary>
	/// Matched against the upper-cased input, so lower-case letters pass validation.
	/// </summary>
	internal static string ValidCharacters = ResourceStrings.GetString (2108214509);

	private string rawValue = string.Empty;

	public Gs1Code128Barcode ()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetValueText ()
	{
		return base.GetValueText ();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValueText (string value)
	{
		// rawValue is kept upper-case for drawing, but the base receives the value exactly as
		// given.
		this.rawValue = value.ToUpperInvariant ();
		bool flag = !BarcodeSymbology.IsMatchPattern (this.rawValue, Gs1Code128Barcode.ValidCharacters);
		if (flag) {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (11000);
		}
		base.SetValueText (value);
	}

	protected override void DrawBars ()
	{
		this.SetIsDrawn (true);
		char cS = 'É';
		char cT = 'Ë';
		// Auto code set lets the base choose code sets around the two inserted control characters.
		this.SetCodeSet (Neodynamic.WebControls.BarcodeProfessional.Code128.Auto);
		// Encodes cT, characters 0–7, cS, characters 8–10, cT, then the remainder. For
		// "ABCDEFGHIJKLMNOPQRSTUVWX" the pieces are "ABCDEFGH", "IJK" and "LMNOPQRSTUVWX". A value
		// shorter than 11 characters makes Substring throw.
		base.SetValueText (string.Concat (new string[] {
						cT.ToString (),
						this.rawValue.Substring (0, 8),
						cS.ToString (),
						this.rawValue.Substring (8, 3),
						cT.ToString (),
						this.rawValue.Substring (11)
						}));
		base.DrawBars ();
		bool showChecksum = this.GetShowChecksum ();
		if (showChecksum) {
			// Shows characters 8 through 23 after a resource prefix, so this line needs at least
			// 24 characters in rawValue.
			this.SetCustomText (ResourceStrings.GetString (2108214490) + this.rawValue.Substring (8, 16));
		}
	}

	/// <summary>
	/// Accepts 23 or 15 characters; for 23 it drops the first 8. Each character becomes exactly one
	/// digit: digits stay as they are; A–E give 5–9 (A is 65, and 65−60 = 5); F–O and P–Y each give
	/// 0–9; Z gives 0. For example "AFPZ" becomes "5000". The 15-digit result goes to
	/// ComputeEanCheckDigit, and any other character throws 13000.
	/// </summary>
	internal static int DecodeAlphaNumeric (string value)
	{
		string code;
		if (value.Length == 23) {
			code = value.Substring (8);
		} else if (value.Length == 15) {
			code = value;
		} else {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (13000);
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
		for (int i = 0; i < code.Length; i++) {
			bool flag = code[i] >= '0' && code[i] <= '9';
			if (flag) {
				stringBuilder.Append (code[i]);
			} else {
				flag = (code[i] >= 'A' && code[i] <= 'E');
				if (flag) {
					// A byte minus an int is an int, so this appends its decimal digits, not a
					// char.
					stringBuilder.Append ((byte)code[i] - 60);
				} else {
					flag = (code[i] >= 'F' && code[i] <= 'O');
					if (flag) {
						stringBuilder.Append ((byte)code[i] - 70);
					} else {
						flag = (code[i] >= 'P' && code[i] <= 'Y');
						if (flag) {
							stringBuilder.Append ((byte)code[i] - 80);
						} else {
							flag = (code[i] == 'Z');
							if (flag) {
								stringBuilder.Append ('0');
							} else {
								throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (13000);
							}
						}
					}
				}
			}
		}
		return BarcodeSymbology.ComputeEanCheckDigit (stringBuilder.ToString ());
	}
}
internal sealed class Code11Barcode : BarcodeSymbology {
	/// <summary>
	/// Shared bar type for the start pattern and every data character; the stop pattern uses a
	/// different one.
	/// </summary>
	private static string barTypeCode = ResourceStrings.GetString (2108214182);

	private static string validCharacters = ResourceStrings.GetString (2108212464);

	/// <summary>
	/// Maps each valid character ('0'–'9' and '-') to its bar sequence; filled once by the
	/// constructor.
	/// </summary>
	private System.Collections.Hashtable patternTable;

	public bool AddCheckDigits;

	public Code11Barcode ()
	{
		this.InitPatternTable ();
	}

	internal override void ResetBarCollection ()
	{
		// Empty or null text throws 10000 and characters outside the valid set throw 11000. Both
		// checks run before the base reset and RenderBars.
		bool flag = this.GetValueText () == null || this.GetValueText ().Length == 0;
		if (flag) {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (10000);
		}
		flag = !BarcodeSymbology.IsMatchPattern (this.GetValueText (), Code11Barcode.validCharacters);
		if (flag) {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (11000);
		}
		base.ResetBarCollection ();
		this.RenderBars ();
	}

	/// <summary>
	/// Returns the check digits without changing the value text. With AddCheckDigits, for value
	/// "12": the first check is 4, the value is temporarily "124", its check is 0, so the result is
	/// "40". Without AddCheckDigits, only "4" is returned.
	/// </summary>
	public string BuildWithCheckDigits ()
	{
		string text = this.GetValueText ();
		this.SetTag (string.Empty);
		bool flag = this.AddCheckDigits;
		if (flag) {
			this.SetTag (this.ComputeCheckDigits ());
			// The temporary append lets the second ComputeCheckDigits call weight the first check
			// digit as part of the data.
			base.SetValueText (base.GetValueText () + this.ComputeCheckDigits ());
		}
		this.SetTag (this.GetTag ()?.ToString () + this.ComputeCheckDigits ());
		// Restores the caller's text so the appended digits never stay in the value.
		base.SetValueText (text);
		return this.GetTag ().ToString ();
	}

	public string ComputeCheckDigits ()
	{
		bool flag = this.GetValueText () != null && this.GetValueText ().Length > 0;
		string result;
		if (flag) {
			int weight = 1;
			int sum = 0;
			// Weights run 1, 2, 3… from the rightmost character and wrap back to 1 after 10. '-'
			// counts as 10. For "12" the sum is 2·1 + 1·2 = 4.
			for (int i = this.GetValueText ().Length - 1; i >= 0; i--) {
				// Any character other than a digit or '-' makes int.Parse throw FormatException.
				int digit = (this.GetValueText ()[i] == '-') ? 10 : int.Parse (this.GetValueText ()[i].ToString (System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
				sum += digit * weight;
				weight++;
				bool wrap = weight == 11;
				if (wrap) {
					weight = 1;
				}
			}
			int firstCheck = sum % 11;
			// A remainder of 10 is shown with a resource string rather than two digits.
			string firstDigit = (firstCheck == 10) ? ResourceStrings.GetString (2108212417) : firstCheck.ToString (System.Globalization.CultureInfo.InvariantCulture);
			// Texts of up to 10 characters get one check digit; longer texts get a second one.
			flag = (this.GetValueText ().Length <= 10);
			if (flag) {
				result = firstDigit;
			} else {
				// The second pass starts its sum from the first remainder, uses weights starting
				// at 2, and wraps after 9 back to 1.
				sum = firstCheck;
				weight = 2;
				for (int j = this.GetValueText ().Length - 1; j >= 0; j--) {
					int digit2 = (this.GetValueText ()[j] == '-') ? 10 : int.Parse (this.GetValueText ()[j].ToString (System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
					sum += digit2 * weight;
					weight++;
					bool wrap2 = weight == 10;
					if (wrap2) {
						weight = 1;
					}
				}
				int secondCheck = sum % 11;
				string secondDigit = (secondCheck == 10) ? ResourceStrings.GetString (2108212417) : secondCheck.ToString (System.Globalization.CultureInfo.InvariantCulture);
				result = firstDigit + secondDigit;
			}
		} else {
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (13000);
		}
		return result;
	}

	protected void RenderBars ()
	{
		this.AddPattern (ResourceStrings.GetString (2108212425), Code11Barcode.barTypeCode);
		string text = this.GetValueText ();
		bool isDrawn = this.GetIsDrawn ();
		if (isDrawn) {
			try {
				// Check digits are added only while drawing. The Tag ends up holding the same
				// digits that BuildWithCheckDigits returns.
				this.SetTag (this.BuildWithCheckDigits ());
				text += this.GetTag ();
			} catch (System.Exception ex) {
				throw ex;
			}
		}
		for (int i = 0; i < text.Length; i++) {
			// A suffix resource string follows each character's pattern.
			string sequence = (string)this.patternTable[text[i]] + ResourceStrings.GetString (2108214221);
			this.AddPattern (sequence, Code11Barcode.barTypeCode);
		}
		this.AddPattern (ResourceStrings.GetString (2108212438), ResourceStrings.GetString (2108212002));
		bool showChecksum = this.GetShowChecksum ();
		if (showChecksum) {
			// The printed text includes the check digits only when drawing with AutoSize on;
			// otherwise only the bare value is shown.
			bool flag = this.GetIsDrawn () && this.GetAutoSize ();
			if (flag) {
				this.SetCustomText (this.GetValueText () + this.GetTag ());
			} else {
				this.SetCustomText (this.GetValueText ());
			}
		}
	}

	private void InitPatternTable ()
	{
		this.patternTable = new System.Collections.Hashtable ();
		this.patternTable.Add ('0', ResourceStrings.GetString (2108212014));
		this.patternTable.Add ('1', ResourceStrings.GetString (2108212026));
		this.patternTable.Add ('2', ResourceStrings.GetString (2108211974));
		this.patternTable.Add ('3', ResourceStrings.GetString (2108211986));
		this.patternTable.Add ('4', ResourceStrings.GetString (2108211998));
		this.patternTable.Add ('5', ResourceStrings.GetString (2108212074));
		this.patternTable.Add ('6', ResourceStrings.GetString (2108212086));
		this.patternTable.Add ('7', ResourceStrings.GetString (2108212034));
		this.patternTable.Add ('8', ResourceStrings.GetString (2108212046));
		this.patternTable.Add ('9', ResourceStrings.GetString (2108212058));
		this.patternTable.Add ('-', ResourceStrings.GetString (2108212134));
	}
}
internal abstract class QrCodeBase : BarcodeSymbology {
	/// <summary>
	/// Block and codeword fields are only declared here; derived classes fill and use them.
	/// </summary>
	protected int[] ecBlockSizes;

	protected int ecBlockCount;

	protected int dataBlockCount;

	protected int[] blockLengths;

	protected int[] inputCodes;

	protected int maskPattern;

	/// <summary>
	/// When true, escape parsing drops the -1001 and -1002 markers and GetCharCountBits uses its
	/// smaller formula.
	/// </summary>
	protected bool stripEci;

	protected System.Text.Encoding defaultEncoding;

	/// <summary>
	/// Used by ParseEscapes to turn each unescaped character into byte codes; set by the
	/// constructor and SetEncodingName.
	/// </summary>
	protected System.Text.Encoding encoding;

	protected Neodynamic.WebControls.BarcodeProfessional.QRCodeEncoding encodingMode;

	protected bool processEscapes;

	protected int version = -1;

	/// <summary>
	/// Maps the index in inputCodes of each -1002 marker to the six-digit number that followed ~7.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int, int> eciPositions = new System.Collections.Generic.Dictionary<int, int> ();

	protected int eccLevelIndex = -1;

	protected System.Collections.Generic.List<int> codewordList = new System.Collections.Generic.List<int> ();

	protected string encodingName = ResourceStrings.GetString (2108214064);

	/// <summary>
	/// Size of one module in inches (BarcodeSettings sets it from QRCodeModuleSize).
	/// </summary>
	protected double moduleSize = 0.02;

	protected Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel errorCorrectionLevel = Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel.M;

	public QrCodeBase ()
	{
		// Two different resource names give the default encoding and the working encoding.
		this.defaultEncoding = System.Text.Encoding.GetEncoding (ResourceStrings.GetString (2108208044));
		this.encoding = System.Text.Encoding.GetEncoding (ResourceStrings.GetString (2108214064));
	}

	public string GetEncodingName ()
	{
		return this.encodingName;
	}

	/// <summary>
	/// encodingName keeps the given string even when the lookup falls back. A string not accepted
	/// as an encoding name is retried as an integer code page. If that also fails, the
	/// constructor's encoding is used again.
	/// </summary>
	public void SetEncodingName (string value)
	{
		this.encodingName = value;
		try {
			this.encoding = System.Text.Encoding.GetEncoding (value);
		} catch {
			try {
				this.encoding = System.Text.Encoding.GetEncoding (int.Parse (value));
			} catch {
				this.encoding = System.Text.Encoding.GetEncoding (ResourceStrings.GetString (2108214064));
			}
		}
	}

	public double GetModuleSize ()
	{
		return this.moduleSize;
	}

	public void SetModuleSize (double value)
	{
		this.moduleSize = value;
	}

	public Neodynamic.WebControls.BarcodeProfessional.QRCodeEncoding GetEncodingMode ()
	{
		return this.encodingMode;
	}

	public void SetEncodingMode (Neodynamic.WebControls.BarcodeProfessional.QRCodeEncoding value)
	{
		this.encodingMode = value;
	}

	public Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel GetErrorCorrectionLevel ()
	{
		return this.errorCorrectionLevel;
	}

	public void SetErrorCorrectionLevel (Neodynamic.WebControls.BarcodeProfessional.QRCodeErrorCorrectionLevel value)
	{
		this.errorCorrectionLevel = value;
	}

	public bool GetProcessEscapes ()
	{
		return this.processEscapes;
	}

	public void SetProcessEscapes (bool value)
	{
		this.processEscapes = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsValid ()
	{
		return true;
	}

	/// <summary>
	/// Fills inputCodes with one integer per output unit. Escapes apply only with processEscapes:
	/// ~1 gives -1001; ~dNNN gives a decimal byte; ~hHH gives a hex byte; ~kHHHH or ~KHHHH gives a
	/// Kanji code; ~~ gives '~'; ~7NNNNNN gives -1002 plus an eciPositions entry. With an
	/// ASCII-compatible encoding, "A~d065~h41" yields 65, 65, 65.
	/// </summary>
	protected void ParseEscapes (string value)
	{
		int hexValue = 0;
		bool flag = string.IsNullOrEmpty (value);
		if (flag) {
			// Empty or null input returns before inputCodes is assigned, so the previous array
			// stays.
			return;
		}
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int> ();
		int length = value.Length;
		for (int i = 0; i < length; i++) {
			flag = (this.processEscapes && value[i] == '~');
			if (flag) {
				bool hasNext = i + 1 < length;
				if (hasNext) {
					flag = (value[i + 1] == '1');
					if (flag) {
						flag = !this.stripEci;
						if (flag) {
							list.Add (-1001);
						}
						// The '1' is consumed even when stripEci drops the marker.
						i++;
					} else {
						flag = (value[i + 1] == 'd');
						if (flag) {
							// i + 4 < length guarantees that three digits exist at i+2 through
							// i+4.
							flag = (i + 4 < length && this.IsDigit (value[i + 2]) && this.IsDigit (value[i + 3]) && this.IsDigit (value[i + 4]));
							if (flag) {
								try {
									// byte.Parse rejects 256–999, for example "~d300", and the
									// catch turns that into error 14002.
									list.Add ((int)byte.Parse (value.Substring (i + 2, 3)));
									i += 4;
								} catch {
									throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14002, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14002]);
								}
							} else {
								throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14002, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14002]);
							}
						} else {
							flag = (value[i + 1] == 'h');
							if (flag) {
								flag = (i + 3 < length);
								if (flag) {
									try {
										// Two hex digits can't exceed 255. A non-hex digit makes
										// Convert throw, and the catch reports 14003.
										hexValue = System.Convert.ToInt32 (value.Substring (i + 2, 2), 16);
										flag = (hexValue > 255);
										if (flag) {
											throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
										}
										list.Add (hexValue);
										i += 3;
									} catch {
										throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
									}
								} else {
									throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
								}
							} else {
								hasNext = (value[i + 1] == 'k' || value[i + 1] == 'K');
								if (hasNext) {
									flag = (i + 5 < length);
									if (flag) {
										try {
											int kanjiCode = System.Convert.ToInt32 (value.Substring (i + 2, 4), 16);
											// IsKanji accepts only 0x8140–0x9FFC and
											// 0xE040–0xEBBF, the Shift JIS double-byte ranges used
											// by QR Kanji mode. A well-formed code outside them
											// still throws 14006.
											bool notKanji = !this.IsKanji (kanjiCode);
											if (notKanji) {
												throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14006, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14006]);
											}
											list.Add (kanjiCode);
											i += 5;
										} catch {
											throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14006, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14006]);
										}
									} else {
										throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14006, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14006]);
									}
								} else {
									hasNext = (value[i + 1] == '~');
									if (hasNext) {
										// Adds the char code of '~' (126) directly, without
										// passing it through the encoding.
										list.Add (value[i + 1]);
										i++;
									} else {
										hasNext = (value[i + 1] == '7');
										if (hasNext) {
											flag = (i + 7 < length && this.IsDigit (value[i + 2]) && this.IsDigit (value[i + 3]) && this.IsDigit (value[i + 4]) && this.IsDigit (value[i + 5]) && this.IsDigit (value[i + 6]) && this.IsDigit (value[i + 7]));
											if (flag) {
												try {
													hasNext = !this.stripEci;
													if (hasNext) {
														int eciValue = int.Parse (value.Substring (i + 2, 6));
														list.Add (-1002);
														// The key is the marker's own index, so later code
														// can find the ECI value at that position.
														this.eciPositions.Add (list.Count - 1, eciValue);
													}
													// All eight characters of the escape are consumed
													// even when stripEci drops the marker.
													i += 7;
												} catch {
													throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14001, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14001]);
												}
											} else {
												throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException (14001, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + ResourceStrings.GetString (2108214441) + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14001]);
											}
										} else {
											// An unrecognised escape encodes only the tilde; the
											// next character is handled on the following pass of
											// the loop.
											list.AddRange (BarcodeHelpers.ToIntArray (this.encoding.GetBytes (value.Substring (i, 1))));
										}
									}
								}
							}
						}
					}
				} else {
					list.AddRange (BarcodeHelpers.ToIntArray (this.encoding.GetBytes (value.Substring (i, 1))));
				}
			} else {
				// Each UTF-16 char is encoded separately, so a multi-byte encoding can add several
				// codes for one char.
				list.AddRange (BarcodeHelpers.ToIntArray (this.encoding.GetBytes (value.Substring (i, 1))));
			}
		}
		this.inputCodes = list.ToArray ();
	}

	protected bool IsDigit (string value)
	{
		if (value == null || value.Length == 0) {
			return false;
		}
		return this.IsDigit (value[0]);
	}

	protected bool IsDigit (char c)
	{
		// Compares the low byte of the char against '0'–'9'.
		return this.IsDigit ((byte)c);
	}

	protected bool IsDigit (byte value)
	{
		return value >= 48 && value <= 57;
	}

	protected bool IsKanji (int code)
	{
		// 33088–40956 is 0x8140–0x9FFC and 57408–60351 is 0xE040–0xEBBF.
		if (code >= 33088 && code <= 40956) {
			return true;
		}
		return code >= 57408 && code <= 60351;
	}

	protected bool IsNumeric (char c)
	{
		return this.IsNumeric ((int)c);
	}

	protected bool IsNumeric (int code)
	{
		return code >= 48 && code <= 57;
	}

	protected bool IsAlphanumeric (char c)
	{
		return this.IsAlphanumeric ((int)c);
	}

	/// <summary>
	/// Covers the 45-character QR alphanumeric set (0–9, A–Z, space $ % * + - . / :) plus the -1001
	/// marker.
	/// </summary>
	protected bool IsAlphanumeric (int code)
	{
		if (code >= 48 && code <= 57) {
			return true;
		}
		if (code >= 65 && code <= 90) {
			return true;
		}
		switch (code) {
		case 32:
		case 36:
		case 37:
		case 42:
		case 43:
		case 45:
		case 46:
		case 47:
		case 58:
			return true;
		default:
			return code == -1001;
		}
	}

	protected int GetAlphanumericValue (char c)
	{
		return this.GetAlphanumericValue ((int)c);
	}

	/// <summary>
	/// Returns 0–44: '0'–'9' give 0–9, 'A'–'Z' give 10–35 ('C' is 67 − 55 = 12), then space, $, %,
	/// *, +, -, ., /, : give 36–44. -1001 shares value 38 with '%'. Any other code gives -1.
	/// </summary>
	protected int GetAlphanumericValue (int code)
	{
		if (code >= 48 && code <= 57) {
			return code - 48;
		}
		if (code >= 65 && code <= 90) {
			return code - 55;
		}
		if (code == 32) {
			return 36;
		}
		if (code == 36) {
			return 37;
		}
		if (code == 37 || code == -1001) {
			return 38;
		}
		if (code == 42) {
			return 39;
		}
		if (code == 43) {
			return 40;
		}
		if (code == 45) {
			return 41;
		}
		if (code == 46) {
			return 42;
		}
		if (code == 47) {
			return 43;
		}
		if (code == 58) {
			return 44;
		}
		return -1;
	}

	protected bool IsDecimalDigit (int code)
	{
		return code >= 48 && code <= 57;
	}

	/// <summary>
	/// True for A–Z and the nine symbols of the alphanumeric set, but false for digits and for the
	/// -1001 marker.
	/// </summary>
	protected bool IsAlphanumericSymbol (int code)
	{
		if (code == 32 || code == 36 || code == 37) {
			return true;
		}
		if (code != 42 && code != 43) {
			if (code < 45 || code > 47) {
				if (code != 58) {
					return code >= 65 && code <= 90;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// True for 0–255 except digits, A–Z and the nine alphanumeric symbols: 0–31, 33–35, 38–41, 44,
	/// 59–64 and 91–255. Negative markers return false.
	/// </summary>
	protected bool IsBinaryOnly (int code)
	{
		if (code >= 0 && code <= 31) {
			return true;
		}
		if (code >= 33 && code <= 35) {
			return true;
		}
		if (code < 38 || code > 41) {
			if (code != 44) {
				if (code < 59 || code > 64) {
					return code >= 91 && code <= 255;
				}
			}
		}
		return true;
	}

	protected string ToBinary (int value)
	{
		return this.ToBinary (value, 0);
	}

	/// <summary>
	/// PadLeft only widens, so a value needing more bits keeps them all: ToBinary(5, 4) is "0101",
	/// but ToBinary(20, 4) is "10100".
	/// </summary>
	protected string ToBinary (int value, int bits)
	{
		return System.Convert.ToString (value, 2).PadLeft (bits, '0');
	}

	protected int ParseBinaryInt (string bits)
	{
		return System.Convert.ToInt32 (bits, 2);
	}

	protected byte ParseBinaryByte (string bits)
	{
		// Convert.ToByte throws OverflowException for bit strings worth more than 255.
		return System.Convert.ToByte (bits, 2);
	}

	/// <summary>
	/// Writes a 7x7 finder pattern with its top-left corner at column x0, row y0: dark modules as 3
	/// and light ones as 2, overwriting what the image held (IsControlMode counts 3 as dark).
	/// </summary>
	protected void AddFinderPattern (ref int[] image, int xsize, int x0, int y0)
	{
		int[] patterns = new int[] {
			1, 1, 1, 1, 1, 1, 1,
			1, 0, 0, 0, 0, 0, 1,
			1, 0, 1, 1, 1, 0, 1,
			1, 0, 1, 1, 1, 0, 1,
			1, 0, 1, 1, 1, 0, 1,
			1, 0, 0, 0, 0, 0, 1,
			1, 1, 1, 1, 1, 1, 1
		};
		for (int yp = 0; yp < 7; yp++) {
			for (int xp = 0; xp < 7; xp++) {
				// Row-major index: for x0 = y0 = 0 and xsize = 21, module xp = 6, yp = 1 lands at
				// 1·21 + 6 = 27. There is no bounds check, so the 7×7 block must fit inside the
				// image.
				image [((yp + y0) * xsize) + (xp + x0)] = patterns [xp + (7 * yp)] == 1 ? 3 : 2;
			}
		}
	}

	protected int BinaryCharToBit (char c)
	{
		// Any character other than '1', including '0' and stray text, yields 0.
		if (c == '1') {
			return 1;
		}
		return 0;
	}

	protected bool IsControlMode (int mode)
	{
		// Accepts 1 alone, or 1 plus exactly one of 2, 4, 16, 32, 64 or 128. Values such as 9 (1 +
		// 8) or 7 (1 + 2 + 4) return false.
		if (mode == 3 || mode == 17 || mode == 1) {
			return true;
		}
		if (mode != 129 && mode != 65 && mode != 5) {
			return mode == 33;
		}
		return true;
	}

	protected int GetCharCountBits (int width)
	{
		// For width 1 this gives 11, or 21 without stripEci; for width 3 it gives 15, or 29.
		if (this.stripEci) {
			return 11 + 2 * (width - 1);
		}
		return 21 + 4 * (width - 1);
	}
}
