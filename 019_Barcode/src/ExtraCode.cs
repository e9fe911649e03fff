/*
 * Two barcode symbols are built on existing base classes. DanishPostal39Barcode checks its data
 * against an embedded character pattern and lets the Code 39 base build it. It then appends its
 * own check character and a fixed suffix and encodes again. UpcBarcode takes 6 to 8, 11 or 12
 * digits, optionally followed by '|' and supplement text. BuildGeometry validates the value,
 * RenderBars turns it into a 12 digit form and a six digit body, and draws guards and digits with
 * a parity layout chosen by number system and check digit. An add-on symbol can then be stacked
 * above the main bars.
 */
using System.Collections.Generic;
using System.Text;
using System;
using Neodynamic.Web.MVC.Barcode;

#region DanishPostal39Barcode
internal sealed class DanishPostal39Barcode : Code39Barcode
{
	/// <summary>
	/// Pattern that the whole data string must match before anything is built.
	/// </summary>
	private string validCharacters = EmbeddedResourceStrings.GetString (821048807);

	/// <summary>
	/// Default constructor
	/// </summary>
	public DanishPostal39Barcode ()
	{
		// The base checksum flag is turned off because BuildGeometry appends its own check
		// character.
		SetIncludeChecksum (false);
	}

	internal override void BuildGeometry ()
	{
		if (GetData () == null || GetData ().Length == 0)
			throw new BarcodeException (BarcodeException.CODE_NULL_OR_EMPTY);

		// Validation comes before base.BuildGeometry so that rejected data never reaches the Code
		// 39 encoder.
		if (!BarcodeBase.MatchesPattern (GetData (), validCharacters))
			throw new BarcodeException (BarcodeException.CODE_NOT_VALID);

		base.BuildGeometry ();
		// The data is read back after the base build, so any change the base made to it is kept.
		string valueWithCS = base.GetData ();

		// The check character must be computed before SetData replaces the data with the extended
		// value.
		char checkSum = ComputeChecksum ();

		string valueWithCSNCS = valueWithCS + checkSum.ToString () + EmbeddedResourceStrings.GetString (821048591);

		base.SetData (valueWithCSNCS);

		// Encode runs again so that the geometry reflects the value with the check character and
		// suffix, not the one the base build used.
		Encode ();
	}
}
#endregion
#region UpcBarcode
internal sealed class UpcBarcode : EanBarcode
{
	/// <summary>
	/// Ten parity layout strings, indexed by check digit, used when the number system is System0.
	/// In each layout an 'E' at position i sends digit i of the body to widthPatternLC, and any
	/// other character sends it to widthPatternRC.
	/// </summary>
	private string[] oddParity;
	/// <summary>
	/// Same layout as oddParity, used for every number system other than System0.
	/// </summary>
	private string[] evenParity;
	/// <summary>
	/// Maps each digit character '0' to '9' to its width pattern; filled by initTables.
	/// </summary>
	private System.Collections.Hashtable widthPatternLC;
	private System.Collections.Hashtable widthPatternRC;
	/// <summary>
	/// Six digit body drawn between the guards; set on every RenderBars call.
	/// </summary>
	private string valueCompressedLeft7;
	private UpcE numSystem;
	/// <summary>
	/// Zero means no add-on. RenderBars reads 1 as "try AddOn2Barcode" and 2 as "use
	/// MicroPdf417Encoder2". BuildGeometry resets it to 0 when there is no supplement text.
	/// </summary>
	internal short addOnMode;
	/// <summary>
	/// Text after the '|' separator in the data; empty when there is none.
	/// </summary>
	private string extValue = string.Empty;

	/// <summary>
	/// Default constructor.
	/// </summary>
	public UpcBarcode ()
		: base ()
	{
		// The tables must be filled before RenderBars runs, since it indexes them by check digit
		// and digit.
		initTables ();

		//by default is Number System 0
		numSystem = UpcE.System0;
	}

	/// <summary>
	/// Pattern that a whole value must match; used both by BuildGeometry and ExpandUpcE.
	/// </summary>
	private static readonly string strFilter = EmbeddedResourceStrings.GetString (821048158);

	/// <summary>
	/// Gets how the 1st. digit of UPC-E is encoded.
	/// </summary>
	public UpcE GetUpcEType ()
	{
		return numSystem;
	}

	/// <summary>
	/// Sets how the 1st. digit of UPC-E is encoded.
	/// </summary>
	public void SetUpcEType (UpcE value)
	{
		numSystem = value;
	}

	/// <summary>
	/// Generate the UPC-E symbol data.
	/// </summary>
	internal override void BuildGeometry ()
	{
		if (GetData () == null || GetData ().Length == 0)
			throw new BarcodeException (BarcodeException.CODE_NULL_OR_EMPTY);

		// "012345|AB" gives main data "012345" and extValue "AB". Any text after a second '|' is
		// dropped.
		string[] chunks = GetData ().Split (new char[] { '|' });
		// The data is overwritten with the main part so that every later GetData call sees the
		// digits only.
		base.SetData (chunks[0]);
		extValue = chunks.Length > 1 ? chunks[1] : string.Empty;

		//check quantity of digits
		if (BarcodeBase.MatchesPattern (GetData (), strFilter)) {
			// Lengths 6 to 8 (ExpandUpcE checks an eighth digit), 11 and 12 get past this check.
			if ((GetData ().Length < 6 || GetData ().Length > 8) &&
				(GetData ().Length < 11 || GetData ().Length > 12))
				throw new BarcodeException (BarcodeException.CODE_NOT_VALID);

			// Eleven digits get a computed check digit. Twelve digits must already carry a correct
			// one. Six to eight digits are taken as they are.
			if (GetData ().Length == 11)
				//add CheckSum
				SetIncludeChecksum (true);
			else
				if (!(GetData ().Length != 12 || HasValidCheckDigit (GetData ())))
				throw new BarcodeException (BarcodeException.CODE_NOT_VALID);

		} else
			throw new BarcodeException (BarcodeException.CODE_NOT_VALID);

		//Check the Supplement Value
		if (extValue.Length > 0) {
			// In compact mode the supplement goes to EncodeAiSequence instead of the character
			// check below.
			if (GetCompact ()) {
				Gs1CompositeBarcode.EncodeAiSequence (extValue);
			} else if (!Gs1CompositeBarcode.HasValidCharacters (extValue))
				throw new BarcodeException (BarcodeException.CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT);
		} else {
			// Clearing the mode makes RenderBars skip the add-on block.
			addOnMode = 0;
		}

		// Base geometry is built first and RenderBars adds the bars after it.
		base.BuildGeometry ();

		RenderBars ();
	}


	/// <summary>
	/// Validate the check digit calc.
	/// </summary>
	/// <param name="data">String where is to be checked.</param>
	/// <returns></returns>
	public bool HasValidCheckDigit (string data)
	{
		if (data.Length == 12) {
			// The check digit of the first eleven digits is formatted with invariant culture and
			// compared as a character with the twelfth. Any length other than 12 throws instead of
			// returning false.
			char calc = char.Parse (EanBarcode.ComputeCheckDigit (data.Substring (0, 11)).ToString (System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
			return calc == data[11];
		} else
			throw new BarcodeException (BarcodeException.CODE_NOT_VALID);
	}


	//Builder of barcode.
	protected void RenderBars ()
	{
		// One thirteenth of a module is the amount by which bar spacing is nudged per digit in
		// extended mode.
		double mw = GetModuleWidth () / 13d;
		double barSpacing = GetBarSpacing ();
		string codeStr = null;
		int numCodeIdx = 0;

		if (GetData ().Length == 11) {
			// With eleven digits the computed check digit is appended, giving a 12 digit codeStr.
			// The same digit selects the parity layout.
			numCodeIdx = EanBarcode.ComputeCheckDigit (GetData ());
			codeStr = GetData () + numCodeIdx.ToString (System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		} else if (GetData ().Length >= 6 && GetData ().Length <= 8) {
			codeStr = ExpandUpcE (GetData ());
			if (GetData ().Length == 6 && numSystem != UpcE.System0) {
				// For six digits with a number system other than System0, the first digit becomes
				// "1". Positions 1 to 10 are kept, the old check digit at position 11 is dropped,
				// and a new one is computed over the 11 digits.
				codeStr = "1" + codeStr.Substring (1, 10);
				codeStr += EanBarcode.ComputeCheckDigit (codeStr).ToString (System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			// Position 11 of the expanded value is its check digit, which picks the row in the
			// parity table.
			numCodeIdx = int.Parse (codeStr[11].ToString ());
		} else {
			codeStr = GetData ();
			// Twelve digit input is used as given; BuildGeometry already checked its check digit.
			numCodeIdx = int.Parse (codeStr[11].ToString ());
		}

		//Calc the value for valueCompressedLeft7 with codeStr
		if (GetData ().Length == 6)
			valueCompressedLeft7 = GetData ();
		else if (GetData ().Length == 7 || GetData ().Length == 8)
			valueCompressedLeft7 = GetData ().Substring (1, 6);
		else
			valueCompressedLeft7 = CompressUpcE (codeStr);

		// The human readable text has eight characters: the first digit, the six digit body and
		// the check digit.
		SetEncodedText (codeStr[0].ToString () + valueCompressedLeft7 + codeStr[11].ToString ());

		//Add Start
		if (GetShowText ()) {
			// With text shown, the guard is drawn at the alternate bar height and the right margin
			// is set to where the cursor ends.
			SetUseAltBarHeight (true);
			AddPattern (EmbeddedResourceStrings.GetString (821048161), EmbeddedResourceStrings.GetString (821048636));
			SetUseAltBarHeight (false);
			GetGeometry ().SetMarginRight (GetCursorX ());
		} else {
			AddPattern (EmbeddedResourceStrings.GetString (821048161), EmbeddedResourceStrings.GetString (821048636));
		}

		//Set Tables to use
		string selFormat = string.Empty;
		// The number system picks the table and the check digit picks the layout. For example,
		// check digit 3 under System0 uses oddParity[3].
		if (numSystem == UpcE.System0)
			selFormat = oddParity[numCodeIdx];
		else
			selFormat = evenParity[numCodeIdx];

		string startParity = string.Empty;
		// Each of the six body digits is drawn from the L or R table as its layout character says.
		// In extended mode the spacing is widened or narrowed by mw according to the digit's
		// parity.
		for (int i = 0; i < valueCompressedLeft7.Length; i++) {
			//Parity
			if (selFormat[i] == 'E') {
				if (EanBarcode.IsOddParity (valueCompressedLeft7[i]) && IsExtendedMode ())
					SetBarSpacing (barSpacing + mw);
				else if (EanBarcode.IsEvenParity (valueCompressedLeft7[i]) && IsExtendedMode ())
					SetBarSpacing (barSpacing - mw);
				startParity = (string)widthPatternLC[valueCompressedLeft7[i]];
			} else {
				if (EanBarcode.IsOddParity (valueCompressedLeft7[i]) && IsExtendedMode ())
					SetBarSpacing (barSpacing - mw);
				else if (EanBarcode.IsEvenParity (valueCompressedLeft7[i]) && IsExtendedMode ())
					SetBarSpacing (barSpacing + mw);
				startParity = (string)widthPatternRC[valueCompressedLeft7[i]];
			}

			AddPattern (startParity, EmbeddedResourceStrings.GetString (821041400));

			// Spacing is restored after every digit, so each nudge affects only one digit.
			SetBarSpacing (barSpacing);
		}

		//Add end
		if (GetShowText ()) {
			GetGeometry ().SetBarHeight (GetCursorX ());
			SetUseAltBarHeight (true);
			AddPattern (EmbeddedResourceStrings.GetString (821070441), EmbeddedResourceStrings.GetString (821041399));
			SetUseAltBarHeight (false);
		} else {
			AddPattern (EmbeddedResourceStrings.GetString (821070441), EmbeddedResourceStrings.GetString (821041399));
		}

		// The cursor position after the end guard becomes the gap and later feeds the add-on
		// offset.
		GetGeometry ().SetGap (GetCursorX ());

		if (GetSupplement () != 0) {
			EncodeEanData (GetData2 ());
		}

		//check for add-on symbols
		if (addOnMode > 0) {
			BarcodeBase addOn = null;

			// AddOn2Barcode is tried first. Any exception during its build or table merge switches
			// the mode to 2, so the MicroPdf417Encoder2 path below runs instead.
			if (addOnMode == 1) {
				try {
					addOn = new AddOn2Barcode ();
					((AddOn2Barcode)addOn).dataColumns = 2;
					addOn.SetData (extValue);
					addOn.SetModuleWidth (GetModuleWidth ());
					addOn.SetWideRatio (GetWideRatio ());
					addOn.BuildGeometry ();

					if (addOn.GetLookupTable ().Count > 0) {
						foreach (object k in addOn.GetLookupTable ().Keys) {
							// Hashtable.Add throws when a key already exists in this symbol's
							// lookup table.
							GetLookupTable ().Add (k, addOn.GetLookupTable ()[k]);
						}
					}
				} catch {
					addOnMode = 2;
				}
			}

			if (addOnMode == 2) {
				addOn = new MicroPdf417Encoder2 ();
				((MicroPdf417Encoder2)addOn).dataColumns = 2;
				addOn.SetData (extValue);
				addOn.SetModuleWidth (GetModuleWidth ());
				addOn.SetWideRatio (GetWideRatio ());
				addOn.BuildGeometry ();

				if (addOn.GetLookupTable ().Count > 0) {
					foreach (object k in addOn.GetLookupTable ().Keys) {
						GetLookupTable ().Add (k, addOn.GetLookupTable ()[k]);
					}
				}
			}

			// When the add-on drew anything, the main elements are set aside, the add-on goes in
			// first, and the main bars are moved below it.
			if (addOn.GetGeometry ().GetElements ().Count > 0) {
				ElementCollection mainElements = new ElementCollection ();
				mainElements.GetElements ().AddRange (GetGeometry ().GetElements ());
				GetGeometry ().GetElements ().Clear ();

				BoundingBox element;
				Point2D addOnBounds = addOn.GetGeometry ().GetBounds ();
				// Example: with a module width of 1, an add-on bounds X of 40 and a gap of 30,
				// offsetX is 9.
				double offsetX = addOnBounds.GetX () - GetGeometry ().GetGap () - GetModuleWidth ();
				double offsetY = addOnBounds.GetY ();

				GetGeometry ().GetElements ().AddRange (addOn.GetGeometry ().GetElements ());

				// Six boxes, one module wide and two high, are placed in three rows at two x
				// positions. Each row moves offsetY down by two modules, six modules in all.
				GetGeometry ().GetElements ().Add (new BoundingBox (offsetX, offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				GetGeometry ().GetElements ().Add (new BoundingBox (addOnBounds.GetX () - GetModuleWidth () * 2d, offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				offsetY += GetModuleWidth () * 2d;
				GetGeometry ().GetElements ().Add (new BoundingBox (offsetX - GetModuleWidth (), offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				GetGeometry ().GetElements ().Add (new BoundingBox (addOnBounds.GetX () - GetModuleWidth (), offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				offsetY += GetModuleWidth () * 2d;
				GetGeometry ().GetElements ().Add (new BoundingBox (offsetX, offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				GetGeometry ().GetElements ().Add (new BoundingBox (addOnBounds.GetX () - GetModuleWidth () * 2d, offsetY, GetModuleWidth (), 2d * GetModuleWidth (), true));
				offsetY += GetModuleWidth () * 2d;

				// Every main element is shifted by offsetX and by the final offsetY, so it sits
				// under the add-on and the boxes.
				for (int i = 0; i < mainElements.GetElements ().Count; i++) {
					element = mainElements.GetElements ()[i];
					element.Left(element.Left() + offsetX);
					element.Top(element.Top() + offsetY);
					mainElements.GetElements ()[i] = element;
				}

				GetGeometry ().GetElements ().AddRange (mainElements.GetElements ());

				ElementCollection geometryBarWidth = GetGeometry ();
				// Each of the seven geometry measurements below is increased by the same offsetX.
				geometryBarWidth.SetBarWidth (geometryBarWidth.GetBarWidth () + offsetX);
				ElementCollection geometryMarginBottom = GetGeometry ();
				geometryMarginBottom.SetMarginBottom (geometryMarginBottom.GetMarginBottom () + offsetX);
				ElementCollection geometryMarginRight = GetGeometry ();
				geometryMarginRight.SetMarginRight (geometryMarginRight.GetMarginRight () + offsetX);
				ElementCollection geometryGap = GetGeometry ();
				geometryGap.SetGap (geometryGap.GetGap () + offsetX);
				ElementCollection geometryBarHeight = GetGeometry ();
				geometryBarHeight.SetBarHeight (geometryBarHeight.GetBarHeight () + offsetX);
				ElementCollection geometryMarginTop = GetGeometry ();
				geometryMarginTop.SetMarginTop (geometryMarginTop.GetMarginTop () + offsetX);
				ElementCollection geometryMarginLeft = GetGeometry ();
				geometryMarginLeft.SetMarginLeft (geometryMarginLeft.GetMarginLeft () + offsetX);
			}
		}
	}

	//Init parity tables and bar width patterns
	private void initTables ()
	{
		// Ten entries per table; the index is the check digit that RenderBars uses to pick a
		// layout.
		string[] opFormat = { EmbeddedResourceStrings.GetString (821070458), EmbeddedResourceStrings.GetString (821081487), EmbeddedResourceStrings.GetString (821081488), EmbeddedResourceStrings.GetString (821081509), EmbeddedResourceStrings.GetString (821081526), EmbeddedResourceStrings.GetString (821081531), EmbeddedResourceStrings.GetString (821081548), EmbeddedResourceStrings.GetString (821081553), EmbeddedResourceStrings.GetString (821081570), EmbeddedResourceStrings.GetString (821081591) };
		oddParity = opFormat;
		string[] epFormat = { EmbeddedResourceStrings.GetString (821081592), EmbeddedResourceStrings.GetString (821081357), EmbeddedResourceStrings.GetString (821081374), EmbeddedResourceStrings.GetString (821081379), EmbeddedResourceStrings.GetString (821081396), EmbeddedResourceStrings.GetString (821081401), EmbeddedResourceStrings.GetString (821081418), EmbeddedResourceStrings.GetString (821081439), EmbeddedResourceStrings.GetString (821081440), EmbeddedResourceStrings.GetString (821081461) };
		evenParity = epFormat;
		//L
		widthPatternLC = new System.Collections.Hashtable ();
		widthPatternLC.Add ('0', EmbeddedResourceStrings.GetString (821047825));
		widthPatternLC.Add ('1', EmbeddedResourceStrings.GetString (821047844));
		widthPatternLC.Add ('2', EmbeddedResourceStrings.GetString (821047851));
		widthPatternLC.Add ('3', EmbeddedResourceStrings.GetString (821047870));
		widthPatternLC.Add ('4', EmbeddedResourceStrings.GetString (821047877));
		widthPatternLC.Add ('5', EmbeddedResourceStrings.GetString (821047880));
		widthPatternLC.Add ('6', EmbeddedResourceStrings.GetString (821047903));
		widthPatternLC.Add ('7', EmbeddedResourceStrings.GetString (821047906));
		widthPatternLC.Add ('8', EmbeddedResourceStrings.GetString (821047913));
		widthPatternLC.Add ('9', EmbeddedResourceStrings.GetString (821047932));

		//R
		widthPatternRC = new System.Collections.Hashtable ();
		widthPatternRC.Add ('0', EmbeddedResourceStrings.GetString (821042062));
		widthPatternRC.Add ('1', EmbeddedResourceStrings.GetString (821042069));
		widthPatternRC.Add ('2', EmbeddedResourceStrings.GetString (821042072));
		widthPatternRC.Add ('3', EmbeddedResourceStrings.GetString (821042095));
		widthPatternRC.Add ('4', EmbeddedResourceStrings.GetString (821042098));
		widthPatternRC.Add ('5', EmbeddedResourceStrings.GetString (821042105));
		widthPatternRC.Add ('6', EmbeddedResourceStrings.GetString (821042124));
		widthPatternRC.Add ('7', EmbeddedResourceStrings.GetString (821047815));
		widthPatternRC.Add ('8', EmbeddedResourceStrings.GetString (821047818));
		widthPatternRC.Add ('9', EmbeddedResourceStrings.GetString (821042131));
	}


	/// <summary>
	/// Expands a UPC-E value of 6, 7 or 8 digits to its 12 digit form.
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	static internal string ExpandUpcE(string value)
	{
		// Null input, input that fails strFilter, or any length other than 6, 7 or 8 leaves no
		// value to expand and throws.
		if (value != null)
		{
			string valueToCompress = null;
			string rest = null;
			string restV = null;
			if (System.Text.RegularExpressions.Regex.IsMatch(value, UpcBarcode.strFilter))
			{
				if (value.Length == 6)
				{
					valueToCompress = value;
				}
				else if (value.Length == 7)
				{
					//Must begin with '0'
					if (value[0] != '0')
						throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
					//UPCE with 7 Numbers
					valueToCompress = value.Substring(1, 6);

				}
				else if (value.Length == 8)
				{
					//Must begin with '0'
					if (value[0] != '0')
						throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
					//UPCE with 8 Numbers
					valueToCompress = value.Substring(1, 6);
				}
			}

			if (valueToCompress == null)
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

			// The six body digits are named by their place; the last one, cd12, decides where
			// filler goes.
			char cd7 = valueToCompress[0];
			char cd8 = valueToCompress[1];
			char cd9 = valueToCompress[2];
			char cd10 = valueToCompress[3];
			char cd11 = valueToCompress[4];
			char cd12 = valueToCompress[5];

			// Every result begins with this embedded prefix, so the expanded value has the leading
			// digit that RenderBars replaces for other number systems.
			restV = EmbeddedResourceStrings.GetString(821036732);

			// The last digit chooses where filler is inserted. For 0, 1 and 2 it follows the first
			// two digits, each with its own filler string. For 3 it follows the first three digits
			// and for 4 the first four. For 5 to 9 it follows all five digits, again with a
			// different string for each.
			if (cd12 == '0')
				restV += cd7.ToString() + cd8.ToString() + EmbeddedResourceStrings.GetString(821039552) + cd9.ToString() + cd10.ToString() + cd11.ToString();
			else if (cd12 == '1')
				restV += cd7.ToString() + cd8.ToString() + EmbeddedResourceStrings.GetString(821081222) + cd9.ToString() + cd10.ToString() + cd11.ToString();
			else if (cd12 == '2')
				restV += cd7.ToString() + cd8.ToString() + EmbeddedResourceStrings.GetString(821081226) + cd9.ToString() + cd10.ToString() + cd11.ToString();
			else if (cd12 == '3')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + EmbeddedResourceStrings.GetString(821039552) + cd10.ToString() + cd11.ToString();
			else if (cd12 == '4')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + EmbeddedResourceStrings.GetString(821039552) + cd11.ToString();
			else if (cd12 == '5')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + cd11.ToString() + EmbeddedResourceStrings.GetString(821081246);
			else if (cd12 == '6')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + cd11.ToString() + EmbeddedResourceStrings.GetString(821081250);
			else if (cd12 == '7')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + cd11.ToString() + EmbeddedResourceStrings.GetString(821081270);
			else if (cd12 == '8')
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + cd11.ToString() + EmbeddedResourceStrings.GetString(821081274);
			else
				restV += cd7.ToString() + cd8.ToString() + cd9.ToString() + cd10.ToString() + cd11.ToString() + EmbeddedResourceStrings.GetString(821081294);
			//8 digit values carry their own check digit
			rest = EanBarcode.ComputeCheckDigit(restV).ToString();
			// An eight digit value must end with the check digit computed over the expansion, or
			// it is rejected with a message.
			if (value.Length == 8 && rest[0] != value[7])
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID, EmbeddedResourceStrings.GetString(821081298));

			// The result is the expanded digits followed by their check digit.
			return restV + rest;
		}
		else
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}


	/// <summary>
	/// Compress a 12 digit UPC value to its 6 digit UPC-E form.
	/// </summary>
	static internal string CompressUpcE (string value)
	{
		// Only positions 1 to 10 are read; the leading digit and the check digit are ignored. The
		// four cases are tried in order and the first that fits wins; if none fits, it throws.
		if (value != null && System.Text.RegularExpressions.Regex.IsMatch (value, EmbeddedResourceStrings.GetString (821081332)))
		{
			//Get original data
			char cd01 = value[1], cd02 = value[2], cd03 = value[3], cd04 = value[4], cd05 = value[5], cd06 = value[6], cd07 = value[7], cd08 = value[8], cd09 = value[9], cd10 = value[10];

			// Example: for a value that passes the pattern check, "012345000057" has cd01 to cd05
			// "12345", cd06 to cd09 zero and cd10 '5', giving "123455".
			if ((cd10 == '5' || cd10 == '6' || cd10 == '7' || cd10 == '8' || cd10 == '9') 
				&& cd06 == '0' && cd07 == '0' && cd08 == '0' && cd09 == '0' && cd05 != '0')
			{
				return cd01.ToString() + cd02.ToString() + cd03.ToString() + cd04.ToString() + cd05.ToString() + cd10.ToString();
			}
			else if ((cd05 == '0' && cd06 == '0' && cd07 == '0' && cd08 == '0' && cd09 == '0' && cd04 != '0'))
				return cd01.ToString() + cd02.ToString() + cd03.ToString() + cd04.ToString() + cd10.ToString() + EmbeddedResourceStrings.GetString(821036748);
			else if ((cd03 == '0' || cd03 == '1' || cd03 == '2') 
				&& cd04 == '0' && cd05 == '0' && cd06 == '0' && cd07 == '0')
			{
				// Example: "012000003456" fails the first two cases. With cd03 '0' and cd04 to
				// cd07 zero it gives "12" + "345" + "0" = "123450".
				return cd01.ToString() + cd02.ToString() + cd08.ToString() + cd09.ToString() + cd10.ToString() + cd03.ToString();
			}
			else if ((cd03 == '3' || cd03 == '4' || cd03 == '5' || cd03 == '6' || cd03 == '7' || cd03 == '8' || cd03 == '9') && cd04 == '0' && cd05 == '0' && cd06 == '0' && cd07 == '0' && cd08 == '0')
				return cd01.ToString() + cd02.ToString() + cd03.ToString() + cd09.ToString() + cd10.ToString() + EmbeddedResourceStrings.GetString(821040647);
			else
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID, EmbeddedResourceStrings.GetString(821081092));
		}
		else
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	/// <summary>
	/// Has the barcode an add-on symbol?
	/// </summary>
	public override bool SupportsSupplement() {
		// True only after a mode of 1 or 2 is set. BuildGeometry resets the mode to 0 when the
		// data has no supplement.
		return addOnMode > 0;
	}
}
#endregion
