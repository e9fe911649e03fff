/*
 * Encodes the control's value text as a square two-dimensional matrix symbol and turns its dark
 * modules into rectangles. ResetBarCollection checks the text and calls DrawModules, which first
 * runs BuildMatrix. In BuildMatrix, ConvertInputToCodes fills InputCodes and EncodeDataBits groups
 * them into modes and returns a byte-aligned bit string. BuildMatrix then picks a version, adds
 * Reed-Solomon check words, interleaves, lays out fixed patterns, places and masks the data bits
 * and writes the function information. Modules is the shared row-major grid of integer states that
 * BuildMatrix writes, ApplyBestMask masks and DrawModules renders; bitLengths and bitValues are
 * buffers shared by the encoding helpers.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
namespace Neodynamic.WebControls.BarcodeProfessional
{
internal sealed class HanXinCodeBarcode : BarcodeSymbology
{
	/// <summary>
	/// Indexed by version number. BuildMatrix compares entries from index 1 upward with the byte
	/// length of the encoded data, then pads the data codewords with zeros up to the chosen
	/// version's entry.
	/// </summary>
	private static readonly int[] DataCapacities;
	/// <summary>
	/// Row (version - 1) * 4 + error correction level holds groups of three numbers: block count,
	/// data codewords per block and check codewords per block. BuildMatrix walks the groups in
	/// order, cutting the padded data into blocks from the front.
	/// </summary>
	private static readonly int[][] ErrorCorrectionBlocks;
	/// <summary>
	/// Three entries per version from version 4 on, read at (version - 4) * 3: the first segment
	/// length, the repeating spacing and the number of inner lines used to draw alignment modules.
	/// </summary>
	private static readonly int[] AlignmentPatternTable;

	/// <summary>
	/// Data and check codewords after the 13-row interleave; GetCodewordBits turns them into the
	/// bit string placed into the grid.
	/// </summary>
	protected List<int> InterleavedCodewords = null;
	protected int ColumnCount = 0, RowCount = 0;
	/// <summary>
	/// Row-major grid of RowCount * ColumnCount states. 0 and 1 are light and dark data, 2 and 3
	/// light and dark finder modules, 4 and 5 light and dark alignment modules, and 64 and 65 light
	/// and dark function information. Placement fills only cells still 0, masking flips only cells
	/// at 0 or 1, and IsBlackModule decides what is drawn.
	/// </summary>
	protected int[] Modules;
	/// <summary>
	/// Byte values 0 to 255 taken from the text. An ECI designator is stored as -(number + 1), so
	/// any negative entry is told apart from data.
	/// </summary>
	protected int[] InputCodes;
	protected int ReservedCount = 0;

	/// <summary>
	/// Sum of ModuleSize over the drawn rows; DrawModules resets it before drawing.
	/// </summary>
	private double drawnHeight = 0.0;
	private int[] unusedModules = null;
	/// <summary>
	/// Auto lets EncodeDataBits choose a mode per code. Any other value forces one mode, and a code
	/// that does not fit it throws 11000.
	/// </summary>
	private Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding encodingMode = Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding.Auto;
	/// <summary>
	/// Cast to int into VersionIndex; a zero value lets BuildMatrix pick the smallest version that
	/// fits.
	/// </summary>
	private Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion symbolVersion = Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion.Auto;

	/// <summary>
	/// When set, ConvertInputToCodes reads tilde escape sequences; otherwise the text is converted
	/// to bytes in one call.
	/// </summary>
	protected bool EscapeEnabled = false;

	protected int PreviousMode = -1; //carrier previous mode
	/// <summary>
	/// Set from symbolVersion at the start of BuildMatrix and replaced by the computed minimum when
	/// zero. It is 1-based, matching DataCapacities and the block table rows.
	/// </summary>
	protected int VersionIndex = -1; //Version

	protected List<int> DataCodewords = new List<int>();

	/// <summary>
	/// Converts the text to bytes in ConvertInputToCodes; SetText replaces it, falling back to
	/// UTF-8.
	/// </summary>
	protected System.Text.Encoding TextEncoding = System.Text.Encoding.GetEncoding("utf-8");

	/// <summary>
	/// Holds the value last passed to SetText, read as the name or code page of TextEncoding, and
	/// is what GetText returns.
	/// </summary>
	protected string SourceText = "utf-8";

	/// <summary>
	/// Side length of one square module in drawing units; each x, y and height in DrawModules is
	/// built from multiples of it plus the bar spacing.
	/// </summary>
	protected double ModuleSize = 0.02;

	protected Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel ErrorCorrectionLevel = Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel.L2;

	/// <summary>
	/// modeHistory and modeRunLengths are parallel: AddModeRun keeps one entry per change of mode,
	/// and SelectMode reads the last run length.
	/// </summary>
	private List<int> modeHistory = new List<int>();
	private List<int> modeRunLengths = new List<int>();
	/// <summary>
	/// bitLengths and bitValues are parallel. Entry i is a field of bitLengths[i] bits holding
	/// bitValues[i], written most significant bit first when EncodeDataBits joins them.
	/// </summary>
	private List<int> bitLengths = new List<int>();
	private List<int> bitValues = new List<int>();
	public HanXinCodeBarcode ()
	{
	}
	#region Properties
	public string GetText ()
	{
		string result = default(string);
		result = SourceText;
		return result;
	}
	/// <summary>
	/// Tries value as an encoding name, then as a numeric code page, and falls back to UTF-8. A
	/// value that fails both is still kept in SourceText while UTF-8 is used.
	/// </summary>
	public void SetText (string value)
	{
		SourceText = value;
		try {
			TextEncoding = System.Text.Encoding.GetEncoding(value);
		}
		catch {
			try {
				TextEncoding = System.Text.Encoding.GetEncoding(int.Parse(value));
			} catch {
				TextEncoding = System.Text.Encoding.GetEncoding("utf-8");
			}
		}
	}
	public double GetModuleSize ()
	{
		double result = default(double);
		result = ModuleSize;
		return result;
	}
	public void SetModuleSize (double value)
	{
		ModuleSize = value;
	}
	public Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding GetEncodingMode ()
	{
		Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding result = default(Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding);
		result = encodingMode;
		return result;
	}
	public void SetEncodingMode (Neodynamic.WebControls.BarcodeProfessional.HanXinCodeEncoding value)
	{
		encodingMode = value;
	}
	public Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion GetVersion ()
	{
		Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion result = default(Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion);
		result = symbolVersion;
		return result;
	}
	public void SetVersion (Neodynamic.WebControls.BarcodeProfessional.HanXinCodeVersion value)
	{
		symbolVersion = value;
	}
	public Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel GetErrorCorrectionLevel ()
	{
		Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel result = default(Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel);
		result = ErrorCorrectionLevel;
		return result;
	}
	public void SetErrorCorrectionLevel (Neodynamic.WebControls.BarcodeProfessional.HanXinCodeErrorCorrectionLevel value)
	{
		ErrorCorrectionLevel = value;
	}
	public bool GetEscapeEnabled ()
	{
		bool result = default(bool);
		result = EscapeEnabled;
		return result;
	}
	public void SetEscapeEnabled (bool value)
	{
		EscapeEnabled = value;
	}
	#endregion
	/// <summary>
	/// Always reports valid; bad input is rejected later by the BarcodeException throws in
	/// ConvertInputToCodes, EncodeDataBits and BuildMatrix.
	/// </summary>
	public override bool IsValid()
	{
		return true;
	}
	/// <summary>
	/// With escapes on, the text is read one character at a time: ~d plus three digits gives one
	/// byte, ~h plus two hex digits gives one byte, and ~~ gives one tilde. ~e plus six digits
	/// gives an ECI designator, and any other character is encoded alone through TextEncoding. Null
	/// or empty text returns early and leaves InputCodes as it was, which BuildMatrix checks for
	/// null.
	/// </summary>
	protected void ConvertInputToCodes (string text)
	{
		int hexValue = 0, eciValue;
		if ((string.IsNullOrEmpty(text))) {
            return;
		}
		int index;
		List<int> codes = null;
		int length;
		if ((GetEscapeEnabled())) {
			codes = new List<int>();
			
			for (length = text.Length, index = 0; index < length; index++) {
				if ((EscapeEnabled && text[index] == '~')) {
					//Escape Sequences for Extended Mode
					if ((index+1 < length)) {
						if ((text[index + 1] == 'd' || text[index + 1] == 'D')) {
							//3 digits after ~d
							if ((index+4 < length) && (IsDigit(text[index+2]) && IsDigit(text[index+3]) && IsDigit(text[index+4]))) {
								try {
									// byte.Parse rejects values over 255, so ~d300 lands in the
									// catch and throws 14002, the same error as too few digits.
									codes.Add((int)byte.Parse(text.Substring(index+2, 3)));
									// Moves onto the last digit; the loop's own increment then
									// steps past it.
									index+=4;
                                    continue;                                    
								} catch {
									throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14002, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14002]);	
								}
							} else {
								throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14002, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14002]);
							}
						} else if ((text[index + 1] == 'h' || text[index + 1] == 'H')) {
							//2 Hex. digits after ~h
							if ((index+3 < length)) {
								try {
									// Parses exactly two characters as hexadecimal. ~h41 yields
									// 65, while ~hG1 raises a FormatException that the catch turns
									// into 14003.
									hexValue = Convert.ToInt32(text.Substring(index+2, 2), 16);									
									if ((hexValue > 255)) {
										throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
									}									
									codes.Add(hexValue);
									index+=3;
                                    continue;									
								} catch {
									throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
								}
							} else {
								throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14003, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14003]);
							}
						} else if ((text[index + 1] == '~')) {
							//tilde
							codes.Add((int)(byte)text[index+1]);
							// Moving onto the second tilde lets the loop increment skip it, so ~~
							// yields a single tilde byte.
							index+=1;
						} else if ((text[index+1] == 'e' || text[index+1] == 'E')) {
							//ECI Designators
							//6 digits after ~e
							if ((index+7 < length) && IsDigit(text[index+2]) && IsDigit(text[index+3]) && IsDigit(text[index+4]) && IsDigit(text[index+5]) && IsDigit(text[index+6]) && IsDigit(text[index+7])) {
								try {
									// Six digits give 0 to 999999, and range limits are applied
									// later in EncodeDataBits. The stored form of ~e000026 is -27;
									// the +1 keeps ECI 0 negative as well.
									int parsedValue = int.Parse(text.Substring(index+2, 6));									
									eciValue = parsedValue;									
									//negative to indicate its an ECI Designation
									codes.Add(-((int)(eciValue + 1)));
									index+=7;
                                    continue;
								} catch {
									throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14001, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14001]);
								}
							} else {
								throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14001, Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14000] + " " + Neodynamic.WebControls.BarcodeProfessional.BarcodeException.Errors[14001]);
							}
						} else {
							//any other char - no special meaning
							codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(index, 1))));		
						}
					} else {
						// A tilde as the last character is encoded as a plain character.
						codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(index, 1))));
					}
				} else {
					codes.AddRange(BarcodeHelpers.ToIntArray(TextEncoding.GetBytes(text.Substring(index, 1))));
				}
			
			}
			InputCodes = codes.ToArray();
			return;
		}
		int position;
		int count;
		byte[] bytes;
		// Without escapes the whole text is converted in one call, and each resulting byte becomes
		// one code in order.
		bytes = TextEncoding.GetBytes(text);
			
		
		InputCodes = new int[bytes.Length];
		

		for (position = 0, count = bytes.Length; position < count; position++) {
			InputCodes[position] = bytes[position];
		}
		
	}
	/// <summary>
	/// Tests only the first character; null or empty text gives false.
	/// </summary>
	private bool IsDigit (string text)
	{
		if ((string.IsNullOrEmpty(text))) {
			return false;
		}
		if ((IsDigit(text[0]))) {
			return true;
		}
		return false;
	}
	private bool IsDigit (char c)
	{
		bool result = default(bool);
		result = IsDigit((byte)c);
		return result;
	}
	private bool IsDigit (byte value)
	{
		bool result = default(bool);
		if ((value < '0')) {
			return false;
		}
		result = value <= '9';
		return result;
	}
	/// <summary>
	/// Digit test on a code value, 48 to 57.
	/// </summary>
	private bool IsDigitCode (int code)
	{
		bool result = default(bool);
		if ((code < '0')) {
			return false;
		}
		result = code <= '9';
		return result;
	}
	/// <summary>
	/// Accepts three byte-pair ranges: lead 0xB0 to 0xD7 or lead 0xA1 to 0xA3, both with trail 0xA1
	/// to 0xFE, and lead 0xA8 with trail 0xA1 to 0xC0. EncodeDataBits gives each range its own span
	/// of 12-bit values.
	/// </summary>
	private bool IsChineseRegion1 (int first, int second)
	{
		/// load regions of valid 2-byte combinations of GB2312
		if ((first >= 0xB0 && first <= 0xD7 && second >= 0xA1 && second <= 0xFE) || (first >= 0xA1 && first <= 0xA3 && second >= 0xA1 && second <= 0xFE) || (first == 0xA8 && second >= 0xA1 && second <= 0xC0)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Accepts lead 0xD8 to 0xF7 with trail 0xA1 to 0xFE; these pairs are encoded in mode 5
	/// starting from value 0.
	/// </summary>
	private bool IsChineseRegion2 (int first, int second)
	{
		if ((first >= 0xD8 && first <= 0xF7 && second >= 0xA1 && second <= 0xFE)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Lead 0x81 to 0xFE with trail 0x40 to 0x7E or 0x80 to 0xFE. Trail 0x7F is excluded, which is
	/// why EncodeDataBits subtracts 0x41 rather than 0x40 above it.
	/// </summary>
	private bool IsGb18030TwoByte (int first, int second)
	{
		///load region of GB18030 2-byte parts
		if ((first >= 0x81 && first <= 0xFE)) {
			if ((second >= 0x40 && second <= 0x7E) || (second >= 0x80 && second <= 0xFE)) {
				return true;
			}
			return false;
		}
		return false;
	}
	/// <summary>
	/// Byte ranges alternate: first and third 0x81 to 0xFE, second and fourth 0x30 to 0x39.
	/// </summary>
	private bool IsGb18030FourByte (int first, int second, int third, int fourth)
	{
		///load region of GB18030 4-byte parts
		if ((first >= 0x81 && first <= 0xFE && second >= 0x30 && second <= 0x39 && third >= 0x81 && third <= 0xFE && fourth >= 0x30 && fourth <= 0x39)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Integer overload used by SelectMode. The code is printed as at least four hex digits and the
	/// first two pairs are read as lead and trail, so 0xB0A1 gives lead 0xB0 and trail 0xA1 and
	/// returns true, while 0x41 reads as lead 0x00.
	/// </summary>
	private bool IsChineseRegion1 (int code)
	{
		int first = default(int);
		string hex = code.ToString("X4");
		int high = Convert.ToInt32(hex.Substring(0, 2), 16);
		int low = Convert.ToInt32(hex.Substring(2, 2), 16);
		first = high;
		int second = low;
		if (first >= 0xB0 && first <= 0xD7 && second >= 0xA1 && second <= 0xFE || first >= 0xA1 && first <= 0xA3 && second >= 0xA1 && second <= 0xFE || first == 0xA8 && second >= 0xA1 && second <= 0xC0) {
			return true;
		}
		return false;
	}
	private bool IsChineseRegion2 (int code)
	{
		int first = default(int);
		string hex = code.ToString("X4").PadLeft(4, '0');
		int high = Convert.ToInt32(hex.Substring(0, 2), 16);
		int low = Convert.ToInt32(hex.Substring(2, 2), 16);
		first = high;
		int second = low;
		if (first >= 0xD8 && first <= 0xF7 && second >= 0xA1 && second <= 0xFE) {
			return true;
		}
		return false;
	}
	private bool IsGb18030TwoByte (int code)
	{
		int first = default(int);
		string hex = code.ToString("X4").PadLeft(4, '0');
		int high = Convert.ToInt32(hex.Substring(0, 2), 16);
		int low = Convert.ToInt32(hex.Substring(2, 2), 16);
		first = high;
		int second = low;
		if (first >= 0x81 && first <= 0xFE) {
			if (second >= 0x40 && second <= 0x7E || second >= 0x80 && second <= 0xFE) {
				return true;
			}
			return false;
		}
		return false;
	}
	private bool IsGb18030FourByte (int code)
	{
		int first = default(int);
		int second = default(int);
		int third = default(int);
		// Eight hex digits are split into four bytes from most to least significant, so 0x81308130
		// gives 0x81, 0x30, 0x81, 0x30.
		string hex = code.ToString("X8").PadLeft(8, '0');
		int byte1 = Convert.ToInt32(hex.Substring(0, 2), 16);
		int byte2 = Convert.ToInt32(hex.Substring(2, 2), 16);
		int byte3 = Convert.ToInt32(hex.Substring(4, 2), 16);
		int fourth = Convert.ToInt32(hex.Substring(6, 2), 16);
		first = byte1;
		second = byte2;
		third = byte3;
		if (first >= 0x81 && first <= 0xFE && second >= 0x30 && second <= 0x39 && third >= 0x81 && third <= 0xFE && fourth >= 0x30 && fourth <= 0x39) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Accepts 0 to 9, A to Z and a to z; each early false relies on the ranges being checked in
	/// ascending order.
	/// </summary>
	private bool IsAlphanumeric (int code)
	{
		bool result = default(bool);
		if ((code < '0')) {
			return false;
		}
		result = code <= '9';
		if ((result)) {
			return true;
		}
		if ((code < 'A')) {
			return false;
		}
		result = code <= 'Z';
		if ((result)) {
			return true;
		}
		if ((code < 'a')) {
			return false;
		}
		result = code <= 'z';
		return result;
	}
	/// <summary>
	/// Accepts 0 to 27, 32 to 47, 58 to 64, 91 to 96 and 123 to 127. Together with IsAlphanumeric
	/// this covers 0 to 127 except 28 to 31, matching the mapping table in the text cases of
	/// EncodeDataBits.
	/// </summary>
	private bool IsTextSymbol (int code)
	{
		bool result = default(bool);
		if ((code < 0)) {
			return false;
		}
		result = code <= 27;
		if ((result)) {
			return true;
		}
		if ((code < ' ')) {
			return false;
		}
		result = code <= '/';
		if ((result)) {
			return true;
		}
		if ((code < ':')) {
			return false;
		}
		result = code <= '@';
		if ((result)) {
			return true;
		}
		if ((code < '[')) {
			return false;
		}
		result = code <= '`';
		if ((result)) {
			return true;
		}
		if ((code < '{')) {
			return false;
		}
		result = code <= 127;
		return result;
	}
	private bool IsByte (int code)
	{
		bool result = default(bool);
		if ((code < 0)) {
			return false;
		}
		result = code <= 255;
		return result;
	}
	/// <summary>
	/// Negative codes are ECI designators, matching the -(number + 1) storage in
	/// ConvertInputToCodes.
	/// </summary>
	private bool IsEciDesignator (int code)
	{
		bool result = default(bool);
		result = code < 0;
		return result;
	}
    /// <summary>
    /// Throws 10000 for an empty value before any encoding. The base reset runs before DrawModules
    /// adds rectangles, and DrawModules rebuilds the whole grid on each call.
    /// </summary>
    internal override void ResetBarCollection()
    {
        if (GetValueText() == null || GetValueText().Length == 0)
            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);

        //call super
        base.ResetBarCollection();

        //run the barcode encoding and build the matrix to draw
        DrawModules();
    }
	
	/// <summary>
	/// Calls BuildMatrix, then emits shapes for dark modules. With zero bar spacing each dark
	/// module is one ModuleSize square at column and row times ModuleSize. Otherwise each rectangle
	/// is stretched by the spacing toward its upper and right neighbours, depending on which of
	/// them, and the upper-right one, are light.
	/// </summary>
	protected void DrawModules ()
	{
		
		BuildMatrix();
		//draw
		double x = 0.0, y;
		y = 0.0;

		drawnHeight = 0.0;				
		
		if (GetBarSpacing() == 0)
		{
			//simple square matrix
			for (int row = 0; row < RowCount; row++)
			{
				for (int column = 0; column < ColumnCount; column++)
				{
					int module = Modules[row * ColumnCount + column];
					if (IsBlackModule(module))
					{
						AddRectangle(x + ModuleSize * column, y + ModuleSize * row, ModuleSize);
					}
				}
				// Counts rows, so drawnHeight ends at RowCount * ModuleSize.
				drawnHeight += ModuleSize;
			}
			return;
		}
		
		// Moves the origin by the spacing so that rectangles raised by the spacing on row 0 start
		// at y = 0. With spacing 0.01 and ModuleSize 0.02, a row-0 module with a light cell above
		// starts at 0.01 + 0 - 0.01 = 0.
		y = y + GetBarSpacing();
		int above = 0, right = 0;
		int aboveRight = 0;

		for (int row = 0; row < RowCount; row++)
		{
			for (int column = 0; column < ColumnCount; column++)
			{
				int module = Modules[row * ColumnCount + column];
				if ((IsBlackModule(module)))
				{

					// Cells outside the grid count as light (0), so the top row and right column
					// are treated as bordering light modules.
					if (row > 0)
					{
						above = Modules[(row - 1) * ColumnCount + column];
					}
					else
					{
						above = 0;
					}
					if (column < ColumnCount - 1)
					{
						right = Modules[row * ColumnCount + column + 1];
					}
					else
					{
						right = 0;
					}

					if (row > 0 && column < ColumnCount - 1)
					{
						aboveRight = Modules[(row - 1) * ColumnCount + column + 1];
					}
					else
					{
						aboveRight = 0;
					}

					// Both neighbours light: the rectangle grows upward and rightward by the
					// spacing.
					if (!(IsBlackModule(above)) && !(IsBlackModule(right)))
					{
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column, y + ModuleSize * row - GetBarSpacing(), ModuleSize + GetBarSpacing(), ModuleSize + GetBarSpacing()));
					}
					else if (!(IsBlackModule(above)) && IsBlackModule(right))
					{
						// Light above and dark right: the rectangle grows only upward by the
						// spacing.
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column, y + ModuleSize * row - GetBarSpacing(), ModuleSize, ModuleSize + GetBarSpacing()));
					}
					else if (IsBlackModule(above) && !(IsBlackModule(right)))
					{
						// Dark above and light right: the rectangle grows only rightward by the
						// spacing.
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column, y + ModuleSize * row, ModuleSize + GetBarSpacing(), ModuleSize));
					}
					else if (!(IsBlackModule(aboveRight)))
					{
						// Both neighbours dark but upper-right light: the rectangle widens
						// rightward, and a strip of width |spacing| is added past the right edge,
						// reaching spacing above the row.
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column, y + ModuleSize * row, ModuleSize + GetBarSpacing(), ModuleSize));
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column + ModuleSize + GetBarSpacing(), y + ModuleSize * row - GetBarSpacing(), Math.Abs(GetBarSpacing()), ModuleSize + GetBarSpacing()));
					}
					else
					{
						// Above, right and upper-right all dark: a plain square.
						barCollection.GetRectangles().Add(new ModuleRectangle(x + ModuleSize * column, y + ModuleSize * row, ModuleSize, ModuleSize));
					}
				}
			}
			drawnHeight += ModuleSize;
		}

		
		
	}
	/// <summary>
	/// Builds the data bit string in three passes over InputCodes: give each code a mode number,
	/// merge short runs into a neighbouring mode, then write each run as fields into bitLengths and
	/// bitValues. Mode numbers here are 1 numeric, 3 byte, 4 and 5 the two GB2312 regions, 6
	/// two-byte, 7 four-byte, 8 ECI, and 17 and 18 the two text submodes. The result is padded with
	/// zeros to whole bytes.
	/// </summary>
	private string EncodeDataBits ()
	{
		int position, index;
		int[] modes;
		int length = InputCodes.Length;
		bitLengths.Clear();
		bitValues.Clear();
		modes = new int[length];
		position = 0;
		
		for (; position < length; position++)
		{
			// Order matters. Digits are tested before letters so they get mode 1, and the text
			// tests cover 0 to 127 except 28 to 31, so only those codes and bytes from 128 reach
			// the multi-byte tests. A matched pair or quad marks all its codes and skips them, so
			// B0 A1 becomes 4, 4.
			if (encodingMode == HanXinCodeEncoding.Auto)
			{
				if (IsEciDesignator(InputCodes[position]))
				{
					modes[position] = 8;
				}
				else if (IsDigitCode(InputCodes[position]))
				{
					modes[position] = 1;
				}
				else if (IsAlphanumeric(InputCodes[position]))
				{
					modes[position] = 17;
				}
				else if (IsTextSymbol(InputCodes[position]))
				{
					modes[position] = 18;
				}
				else if (position + 1 < length && IsChineseRegion1(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 4;
					modes[position + 1] = 4;
					position++;
				}
				else if (position + 1 < length && IsChineseRegion2(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 5;
					modes[position + 1] = 5;
					position++;
				}
				else if (position + 1 < length && IsGb18030TwoByte(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 6;
					modes[position + 1] = 6;
					position++;
				}
				else if (position + 3 < length && IsGb18030FourByte(InputCodes[position], InputCodes[position + 1], InputCodes[position + 2], InputCodes[position+3]))
				{
					modes[position] = 7;
					modes[position + 1] = 7;
					modes[position + 2] = 7;
					modes[position + 3] = 7;
					position = position + 3;
				}
				else
				{
					// Anything unmatched, such as a lone 0x1C or an unpaired high byte, is written
					// in byte mode.
					modes[position] = 3;
				}
			}
			else if (encodingMode == HanXinCodeEncoding.Numeric)
			{
				if (IsDigitCode(InputCodes[position]))
				{
					modes[position] = 1;
				}
				else
				{
					// Forced modes throw 11000 at the first code the mode cannot take.
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.Text)
			{
				if (IsAlphanumeric(InputCodes[position]))
				{
					modes[position] = 17;
				}
				else if (IsTextSymbol(InputCodes[position]))
				{
					modes[position] = 18;
				}
				else
				{
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.ChineseReg1)
			{
				if (position + 1 < length && IsChineseRegion1(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 4;
					modes[position + 1] = 4;
					position++;
				}
				else
				{
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.ChineseReg2)
			{
				if (position + 1 < length && IsChineseRegion2(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 5;
					modes[position + 1] = 5;
					position++;
				}
				else
				{
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.GB18030Bytes2)
			{
				if (position + 1 < length && IsGb18030TwoByte(InputCodes[position], InputCodes[position + 1]))
				{
					modes[position] = 6;
					modes[position + 1] = 6;
					position++;
				}
				else
				{
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.GB18030Bytes4)
			{
				if (position + 3 < length && IsGb18030FourByte(InputCodes[position], InputCodes[position + 1], InputCodes[position + 2], InputCodes[position+3]))
				{
					modes[position] = 7;
					modes[position + 1] = 7;
					modes[position + 2] = 7;
					modes[position + 3] = 7;
					position = position + 3;
				}
				else
				{
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
				}
			}
			else if (encodingMode == HanXinCodeEncoding.BinaryByte)
			{
				// ECI designators keep mode 8 even in forced byte mode; every other code is a
				// byte.
				if (IsEciDesignator(InputCodes[position]))
				{
					modes[position] = 8;
				}
				else
				{
					modes[position] = 3;
				}
			}
		}
		
		// Merges short runs. Digits directly after text submode 1 become text when the run is at
		// most 11 long, and after submode 2 when it is at most 8. Region 1 or 2 pairs directly
		// after two-byte mode become mode 6 when the run is at most 22 codes. In "AB123" the run
		// 123 follows mode 17 and, being 3 long, becomes 17.
		position = 0;
		int runLength;
		for (; position < length; position++)
		{
			if (modes[position] == 1 || modes[position] == 4 || modes[position] == 5)
			{
				if (modes[position] == 1)
				{
					if (position > 0 && modes[position - 1] == 17)
					{
						runLength = 0;
						while (position + runLength < length && modes[position + runLength] == 1)
						{
							runLength++;
						}
						if (runLength <= 11)
						{
							for (index = 0; index < runLength; index++)
							{
								modes[position + index] = 17;
							}
						}
					}
					else if (position > 0 && modes[position - 1] == 18)
					{
						runLength = 0;
						while (position + runLength < length && modes[position + runLength] == 1)
						{
							runLength++;
						}
						if (runLength <= 8)
						{
							for (index = 0; index < runLength; index++)
							{
								modes[position + index] = 17;
							}
						}
					}
				}
				else if (modes[position] == 4)
				{
					if (position > 0 && modes[position - 1] == 6)
					{
						runLength = 0;
						while (position + runLength < length && modes[position + runLength] == 4)
						{
							runLength++;
						}
						if (runLength <= 22)
						{
							for (index = 0; index < runLength; index++)
							{
								modes[position + index] = 6;
							}
						}
					}
				}
				else
				{
					if (position > 0 && modes[position - 1] == 6)
					{
						runLength = 0;
						while (position + runLength < length && modes[position + runLength] == 5)
						{
							runLength++;
						}
						if (runLength <= 22)
						{
							for (index = 0; index < runLength; index++)
							{
								modes[position + index] = 6;
							}
						}
					}
				}
			}
		}
		
		//build the bit string
		
		string eciBits;
		StringBuilder bits;
		int eciValue, groupSize, leadByte, trailByte, padding;
		
		// Each case writes one run starting at position and advances past it; case 8 handles a
		// single designator.
		position = 0;
		while (position < length)
		{
			eciValue = 0;
			groupSize = 0;
			runLength = 0;
			switch (modes[position])
			{
				case 8: //ECI designator
					// Undoes the -(number + 1) storage: -27 becomes 26.
					eciValue = InputCodes[position];
					eciValue *= -1;
					eciValue -= 1;
					AppendModeIndicator(8);
					// Designators up to 127 take one byte. Values 128 to 16383 take two bytes
					// prefixed 10, so 200 becomes 10000000 11001000, and 16387 to 811799 take
					// three bytes prefixed 110. Any other value, including 16384 to 16386, throws
					// 14001.
					if (eciValue >= 0 && eciValue <= 127)
					{
						bitLengths.Add(8); bitValues.Add(eciValue);
					}
					else if (eciValue >= 128 && eciValue <= 16383)
					{
						eciBits = "10" + Convert.ToString(eciValue, 2).PadLeft(14, '0');
						bitLengths.Add(8); bitValues.Add(Convert.ToInt32(eciBits.Substring(0, 8), 2));
						bitLengths.Add(8); bitValues.Add(Convert.ToInt32(eciBits.Substring(8, 8), 2));
					}
					else if (eciValue >= 16387 && eciValue <= 811799)
					{
						eciBits = "110" + Convert.ToString(eciValue, 2).PadLeft(21, '0');
						bitLengths.Add(8); bitValues.Add(Convert.ToInt32(eciBits.Substring(0, 8), 2));
						bitLengths.Add(8); bitValues.Add(Convert.ToInt32(eciBits.Substring(8, 8), 2));
						bitLengths.Add(8); bitValues.Add(Convert.ToInt32(eciBits.Substring(16, 8), 2));
					}
					else
					{
						throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(14001);
					}
					position++;
					break;
				case 1: //Numeric mode: 0-9
					while (position + runLength < length && modes[position + runLength] == 1)
					{
						runLength++;
					}
					AppendModeIndicator(1);
					// Digits go in groups of three as one 10-bit value, the last group possibly
					// shorter. The terminator 1021, 1022 or 1023 then records whether that last
					// group held 1, 2 or 3 digits, so "12345" yields 123, 45, 1022.
					for (index = position; index < position + runLength; index += 3)
					{
						if (index + 2 < position + runLength)
						{
							groupSize = 3;
							bitLengths.Add(10);
							bitValues.Add((InputCodes[index] - 48) * 100 + (InputCodes[index+1] - 48) * 10 + (InputCodes[index+2] - 48));
						}
						else if (index + 1 < position + runLength)
						{
							groupSize = 2;
							bitLengths.Add(10);
							bitValues.Add((InputCodes[index] - 48) * 10 + (InputCodes[index+1] - 48));
						}
						else
						{
							groupSize = 1;
							bitLengths.Add(10);
							bitValues.Add(InputCodes[index] - 48);
						}
					}
					if (groupSize == 1)
					{
						bitLengths.Add(10);
						bitValues.Add(1021);
					}
					else if (groupSize == 2)
					{
						bitLengths.Add(10);
						bitValues.Add(1022);
					}
					else if (groupSize == 3)
					{
						bitLengths.Add(10);
						bitValues.Add(1023);
					}
					position += runLength;
					break;
				case 3: //Basic mode: ISO/IEC 8859-1
					while (position + runLength < length && modes[position + runLength] == 3)
					{
						runLength++;
					}
					AppendModeIndicator(3);
					// A 13-bit count precedes the bytes; a run of three bytes writes 3, then three
					// 8-bit values.
					bitLengths.Add(13);
					bitValues.Add(runLength);
					for (index = position; index < position + runLength; index++)
					{
						bitLengths.Add(8); bitValues.Add(InputCodes[index]);
					}
					position += runLength;
					break;
				case 4: //2-byte chinese part 1
					while (position + runLength < length && modes[position + runLength] == 4)
					{
						runLength++;
					}
					// No mode indicator when this run directly follows a region 2 run, since that
					// run ended with the 0xFFE switch value.
					if (position == 0 || modes[position - 1] != 5)
					{
						AppendModeIndicator(4);
					}
					for (index = position; index < position + runLength; index += 2)
					{
						leadByte = InputCodes[index];
						trailByte = InputCodes[index + 1];
						// The three ranges map to separate 12-bit spans: 0xB0A1 gives 0, 0xA1A1
						// gives 0xEB0 (3760) and 0xA8A1 gives 0xFCA (4042).
						if (leadByte >= 0xB0 && leadByte <= 0xD7 && trailByte >= 0xA1 && trailByte <= 0xFE)
						{
							bitLengths.Add(12);
							bitValues.Add((leadByte - 0xB0) * 94 + (trailByte - 0xA1));
						}
						else if (leadByte >= 0xA1 && leadByte <= 0xA3 && trailByte >= 0xA1 && trailByte <= 0xFE)
						{
							bitLengths.Add(12);
							bitValues.Add((leadByte - 0xA1) * 94 + (trailByte - 0xA1) + 0xEB0);
						}
						else if (leadByte == 0xA8 && trailByte >= 0xA1 && trailByte <= 0xC0)
						{
							bitLengths.Add(12);
							bitValues.Add((trailByte - 0xA1) + 0xFCA);
						}
					}
					// 0xFFF ends the region, while 0xFFE switches straight into a following region
					// 2 run.
					if (position + runLength >= length || modes[position + runLength] != 5)
					{
						bitLengths.Add(12);
						bitValues.Add(0xfff);
					}
					else
					{
						bitLengths.Add(12);
						bitValues.Add(0xffe);
					}
					position += runLength;
					break;
				case 5: //2-byte chinese part 2
					while (position + runLength < length && modes[position + runLength] == 5)
					{
						runLength++;
					}
					// Mirrors the region 1 case: no indicator after a region 1 run, and values
					// from (lead - 0xD8) * 94 + (trail - 0xA1), so 0xD8A1 gives 0.
					if (position == 0 || modes[position - 1] != 4)
					{
						AppendModeIndicator(5);
					}
					for (index = position; index < position + runLength; index += 2)
					{
						leadByte = InputCodes[index];
						trailByte = InputCodes[index + 1];
						if (leadByte >= 0xD8 && leadByte <= 0xF7 && trailByte >= 0xA1 && trailByte <= 0xFE)
						{
							bitLengths.Add(12);
							bitValues.Add((leadByte - 0xD8) * 94 + (trailByte - 0xA1));
						}
					}
					if (position + runLength >= length || modes[position + runLength] != 4)
					{
						bitLengths.Add(12);
						bitValues.Add(0xfff);
					}
					else
					{
						bitLengths.Add(12);
						bitValues.Add(0xffe);
					}
					position += runLength;
					break;
				case 6: //2-byte
					while (position + runLength < length && modes[position + runLength] == 6)
					{
						runLength++;
					}

					AppendModeIndicator(6);
					for (index = position; index < position + runLength; index += 2)
					{
						leadByte = InputCodes[index];
						trailByte = InputCodes[index + 1];
						// Each pair becomes (lead - 0x81) * 190 plus the trail offset, and trails
						// above 0x7F subtract 0x41 to close the gap at 0x7F. So 81 7E gives 62 and
						// 81 80 gives 63.
						if (trailByte >= 0x40 && trailByte <= 0x7E)
						{
							bitLengths.Add(15); 
							bitValues.Add(((leadByte - 0x81) * 190) + (trailByte - 0x40));
						}
						else if (trailByte >= 0x80 && trailByte <= 0xFE)
						{
							bitLengths.Add(15); 
							bitValues.Add(((leadByte - 0x81) * 190) + (trailByte - 0x41));
						}
					}
					// 0x7FFF closes the two-byte run.
					bitLengths.Add(15);
					bitValues.Add(0x7fff);
					position += runLength;
					break;
				case 7: //4-bytes
					while (position + runLength < length && modes[position + runLength] == 7)
					{
						runLength++;
					}
					// Each four-byte character gets its own mode indicator and one 21-bit value,
					// with no terminator: (b1 - 0x81) * 12600 + (b2 - 0x30) * 1260 + (b3 - 0x81) *
					// 10 + (b4 - 0x30). So 81 31 81 32 gives 1262.
					for (index = position; index < position + runLength; index += 4)
					{
						AppendModeIndicator(7);
						leadByte = InputCodes[index];
						trailByte = InputCodes[index + 1];
						int thirdByte = InputCodes[index + 2];
						int fourthByte = InputCodes[index + 3];
						bitLengths.Add(21); bitValues.Add(((leadByte - 0x81) * 12600) + ((trailByte - 0x30) * 1260) + ((thirdByte - 0x81) * 10 + (fourthByte - 0x30)));
					}
					position += runLength;
					break;
				case 17: //Text mode, submode 1
					while (position + runLength < length && modes[position + runLength] == 17)
					{
						runLength++;
					}
					// Submode 1 writes the text indicator unless it directly follows a submode 2
					// run, which already ended with the switch value 62.
					if (position == 0 || modes[position - 1] != 18)
					{
						AppendModeIndicator(17);
					}
					for (index = position; index < position + runLength; index++)
					{
						leadByte = InputCodes[index];
						bitLengths.Add(6);
						// Both submodes use this 6-bit table: digits 0 to 9, A to Z 10 to 35, a to
						// z 36 to 61, and codes 0 to 27 unchanged. Codes 32 to 47 map to 28 to 43,
						// 58 to 64 to 44 to 50, 91 to 96 to 51 to 56 and 123 to 127 to 57 to 61,
						// so 'A' is 10 and a space is 28.
						if (leadByte >= 48 && leadByte <= 57)
						{
							bitValues.Add(leadByte - 48);
						}
						else if (leadByte >= 65 && leadByte <= 90)
						{
							bitValues.Add(leadByte - 55);
						}
						else if (leadByte >= 97 && leadByte <= 122)
						{
							bitValues.Add(leadByte - 61);
						}
						else if (leadByte >= 0 && leadByte <= 27)
						{
							bitValues.Add(leadByte);
						}
						else if (leadByte >= 32 && leadByte <= 47)
						{
							bitValues.Add(leadByte - 4);
						}
						else if (leadByte >= 58 && leadByte <= 64)
						{
							bitValues.Add(leadByte - 14);
						}
						else if (leadByte >= 91 && leadByte <= 96)
						{
							bitValues.Add(leadByte - 40);
						}
						else if (leadByte >= 123 && leadByte <= 127)
						{
							bitValues.Add(leadByte - 66);
						}
						else
						{
							// Reached for codes 28 to 31; the message carries the
							// accepted-character pattern.
							throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(16000, "[a-zA-Z0-9 !\"#$%&'()/*+,\\-\\.:;<=>?@\\[\\\\\\]^_`\\{|\\}~]");
						}
					}
					// 63 ends the text run, and 62 switches directly into submode 2.
					if (position + runLength >= length || modes[position + runLength] != 18)
					{
						bitLengths.Add(6); bitValues.Add(63);
					}
					else
					{
						bitLengths.Add(6); bitValues.Add(62);
					}
					position += runLength;
					break;
				case 18: //Text mode, submode 2
					while (position + runLength < length && modes[position + runLength] == 18)
					{
						runLength++;
					}
					// Starting text in submode 2 needs the text indicator followed by 62; after a
					// submode 1 run that 62 was already written.
					if (position == 0 || modes[position - 1] != 17)
					{
						AppendModeIndicator(17);
						bitLengths.Add(6); bitValues.Add(62);
					}
					for (index = position; index < position + runLength; index++)
					{
						leadByte = InputCodes[index];
						bitLengths.Add(6);
						if (leadByte >= 48 && leadByte <= 57)
						{
							bitValues.Add(leadByte - 48);
						}
						else if (leadByte >= 65 && leadByte <= 90)
						{
							bitValues.Add(leadByte - 55);
						}
						else if (leadByte >= 97 && leadByte <= 122)
						{
							bitValues.Add(leadByte - 61);
						}
						else if (leadByte >= 0 && leadByte <= 27)
						{
							bitValues.Add(leadByte);
						}
						else if (leadByte >= 32 && leadByte <= 47)
						{
							bitValues.Add(leadByte - 4);
						}
						else if (leadByte >= 58 && leadByte <= 64)
						{
							bitValues.Add(leadByte - 14);
						}
						else if (leadByte >= 91 && leadByte <= 96)
						{
							bitValues.Add(leadByte - 40);
						}
						else if (leadByte >= 123 && leadByte <= 127)
						{
							bitValues.Add(leadByte - 66);
						}
						else
						{
							throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(16000, "[a-zA-Z0-9 !\"#$%&'()/*+,\\-\\.:;<=>?@\\[\\\\\\]^_`\\{|\\}~]");
						}
					}
					// 63 ends the text run, and 62 switches back to submode 1.
					if (position + runLength >= length || modes[position + runLength] != 17)
					{
						bitLengths.Add(6); bitValues.Add(63);
					}
					else
					{
						bitLengths.Add(6); bitValues.Add(62);
					}
					position += runLength;
					break;
			}
		}

		bits = new StringBuilder();

		// Each field is written in binary, left-padded to its width, and a wider value is not cut.
		// Zeros then pad to a whole byte, so 27 bits get 5 zeros to make 32.
		length = bitLengths.Count;
		for (position = 0; position < length; position++)
		{
			bits.Append(Convert.ToString(bitValues[position], 2).PadLeft(bitLengths[position], '0'));
		}
		padding = bits.Length % 8;
		if (padding > 0)
		{
			bits.Append(string.Empty.PadLeft(8 - padding, '0'));
		}

		return bits.ToString();
	}
	/// <summary>
	/// Steps run in a fixed order: codes and bit string, version and codewords, fixed patterns,
	/// data placement, masking, and function information last, because the mask number is part of
	/// it. Each call recreates Modules and refills DataCodewords.
	/// </summary>
	private void BuildMatrix ()
	{
		//version
		VersionIndex = (int)symbolVersion;
		ConvertInputToCodes(GetValueText());
		if ((InputCodes == null))
		{
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(10000);
		}

		int index;
		string dataBits = EncodeDataBits();
		// Picks the first version from 1 whose capacity is at least dataLength bytes. If none is
		// large enough, the loop ends at the last index and the capacity check below throws 15000.
		int dataLength = dataBits.Length / 8;
		int minimumVersion = 1;
		for (index = 1; index < DataCapacities.Length; index++)
		{
			minimumVersion = index;
			if (DataCapacities[index] >= dataLength)
			{
				break;
			}
		}
		// A zero version takes the computed minimum; an explicit version below it throws 15000.
		if (VersionIndex == 0)
		{
			VersionIndex = minimumVersion;
		}
		else if (VersionIndex < minimumVersion)
		{
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
		}
		if (DataCapacities[VersionIndex] < dataLength)
		{
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
		}
		
		// Adds the chosen version to the properties under the key "version".
		GetProperties().Add("version", (HanXinCodeVersion)VersionIndex);
		
		int capacity = DataCapacities[VersionIndex];
		DataCodewords.Clear();
		// Cuts the byte-aligned bit string into 8-bit codewords, then pads with zero codewords up
		// to the version capacity.
		for (index = 0; index < dataBits.Length; index += 8)
		{
			DataCodewords.Add(Convert.ToInt32(dataBits.Substring(index, 8), 2));
		}
		for (index = 0; index < capacity - dataLength; index++)
		{
			DataCodewords.Add(0);
		}
		
		ReedSolomonEncoder encoder = new ReedSolomonEncoder();
		// Data blocks use an encoder with primitive polynomial 355; the function information below
		// uses a separate encoder with 19.
		encoder.SetPrimitivePolynomial(355);
		
		int errorLevel = (int)ErrorCorrectionLevel;
		int[] blockTable = ErrorCorrectionBlocks[(VersionIndex - 1) * 4 + errorLevel];
		int groupCount = blockTable.Length / 3;
		int blockCount, blockDataLength, blockEccLength;
		int[] block;
		int offset = 0;
		int[] codewords = DataCodewords.ToArray();
		List<int> blocks = new List<int>();
		for (int group = 0; group < groupCount; group++)
		{
			blockCount = blockTable[group * 3];
			for (int blockIndex = 0; blockIndex < blockCount; blockIndex++)
			{
				// Group g's entries sit at g * 3, g * 3 + 1 and g * 3 + 2, so group 1 reads count,
				// data length and check length from entries 3, 4 and 5.
				blockDataLength = blockTable[group + 1 + group * 2];
				blockEccLength = blockTable[group + 2 + group * 2];
				block = new int[blockDataLength + blockEccLength];
				// Blocks take consecutive data codewords, and offset carries over across groups.
				Array.Copy(codewords, offset, block, 0, blockDataLength);
				offset += blockDataLength;
				encoder.BuildGenerator(blockEccLength, 1);
				// The generator is rebuilt for each block's check length, then the whole block,
				// data followed by its check part, is appended to blocks.
				encoder.Encode(ref block, blockDataLength);
				blocks.AddRange(block);
			}
		}

		InterleavedCodewords = new List<int>();
		// Interleaves over 13 rows: columns is the ceiling of total / 13, and codeword k lands in
		// row k % 13, with rows read in order. With 30 codewords, row 0 takes 0, 13, 26 and row 4
		// takes 4, 17, since index 30 is past the end.
		int columns = blocks.Count / 13;
		if ((blocks.Count % 13 != 0))
		{
			columns++;
		}
		int total = blocks.Count;
		for (int interleaveRow = 0; interleaveRow < 13; interleaveRow++)
		{
			for (int interleaveColumn = 0; interleaveColumn < columns; interleaveColumn++)
			{
				index = interleaveRow + 13 * interleaveColumn;
				if (index < total)
				{
					InterleavedCodewords.Add(blocks[index]);
				}
			}
		}
		
		// Side length is 23 + 2 * (version - 1): 23 for version 1 and 29 for version 4.
		int size = GetMatrixSize(VersionIndex);
		RowCount = size;
		ColumnCount = size;

		Modules = new int[size * size];
		
		int[] pattern;
		// Each 8 by 8 table is drawn into one corner: top-left, top-right, bottom-left, then
		// bottom-right. DrawFinderPattern stores 3 and 2, so placement and masking leave these
		// cells alone.
		pattern = new int[]{ 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
		DrawFinderPattern(pattern, size, 0, 0);
		
		pattern = new int[]{ 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0};
		DrawFinderPattern(pattern, size, size - 8, 0);
		
		pattern = new int[]{ 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0};
		DrawFinderPattern(pattern, size, 0, size - 8);

		pattern = new int[]{ 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1};
		DrawFinderPattern(pattern, size, size - 8, size - 8);

		//function information regions
		int[] infoPositions1 = new int[34];
		// infoPositions1 and infoPositions2 each list 34 module indexes. The four nine-step fills
		// make 36 writes, so slots 8 and 25 are written twice and keep the later value.
		int[] infoPositions2 = new int[34];
		for (index = 0; index < 9; index++)
		{
			infoPositions1[index] = size * 8 + index;
			infoPositions1[index + 8] = 8 + (8 - index) * size;
			infoPositions1[index + 17] = size - 9 + size * index;
			infoPositions1[index + 25] = size * 8 + (size - 9) + index;
			infoPositions2[index] = size * (size - 8) - index - 1;
			infoPositions2[index + 8] = size * (size - 8) - 9 + size * index;
			infoPositions2[index + 17] = size * (size - index - 1) + 8;
			infoPositions2[index + 25] = size * (size - 9) + (8 - index);
		}
		// Marking these 64 reserves them so data placement skips them; their final values are
		// written after masking.
		for (index = 0; index < 34; index++)
		{
			Modules[infoPositions1[index]] = 64;
			Modules[infoPositions2[index]] = 64;
		}

		//alignment patterns
		if (VersionIndex >= 4)
		{
			int firstSpacing = AlignmentPatternTable[(VersionIndex - 4) * 3];
			int spacing = AlignmentPatternTable[(VersionIndex - 4) * 3 + 1];
			int patternCount = AlignmentPatternTable[(VersionIndex - 4) * 3 + 2];
			// Versions 4 to 10 use one layout built from spacing alone. Dark modules (5) run along
			// parts of the left and bottom edges, and a dark row at row spacing and a dark column
			// at size - spacing - 1 each have a light (4) line beside them. Further dark and light
			// marks sit at the top and right edges.
			if (VersionIndex >= 4 && VersionIndex <= 10)
			{
				for (index = 9; index <= spacing; index++)
				{
					Modules[size * index] = 5;
					if (index <= spacing - 1)
					{
						Modules[size * size - 1 - 9 - (index - 9)] = 5;
					}
				}
				for (index = 1; index < size - spacing; index++)
				{
					Modules[size * spacing + index] = 5;
					Modules[size * (spacing + 1) + index - 1] = 4;
					Modules[size * (spacing + index) + (size - spacing - 1)] = 5;
					Modules[size * (spacing + index) + (size - spacing - 2)] = 4;
				}
				Modules[spacing] = 5;
				Modules[spacing - 1] = Modules[spacing + 1] = Modules[size + spacing - 1] = Modules[size + spacing] = Modules[size + spacing + 1] = 4;
				Modules[size * spacing + size - 1] = 5;
				Modules[size * spacing + size - 2] = Modules[size * (spacing - 1) + size - 1] = Modules[size * (spacing - 1) + size - 2] = Modules[size * (spacing + 1) + size - 1] = Modules[size * (spacing + 1) + size - 2] = 4;
			}
			else
			{
				bool dark;
				int start, end, mirror, count, segment;
				// Larger versions draw patternCount + 2 lines. Each line draws a row, with start
				// walking right, together with a column, with mirror walking up; the last line
				// uses the bottom row and left column. Segments alternate light and dark, the
				// first firstSpacing long and the rest spacing long.
				for (int line = 0; line < patternCount + 2; line++)
				{
					// The starting shade depends on patternCount + line, so neighbouring lines
					// begin with opposite shading.
					dark = ((patternCount + line) & 1) == 0;
					start = line == patternCount + 1 ? size * (size - 1) : size * spacing * line;
					end = start + size;
					mirror = line == patternCount + 1 ? size * (size - 1) : size * size - spacing * line - 1;
					count = 0;
					segment = firstSpacing;
					while (start < end)
					{
						if (count == segment)
						{
							segment = spacing;
							count = 0;
							dark = !dark;
							// On each switch to dark, a dark module is written just before the
							// segment start with light modules around it.
							if (dark && line > 0 && line < patternCount + 1)
							{
								Modules[start - 1] = 5;
								Modules[start - 2] = Modules[start - 2 + size] = Modules[start - 1 + size] = 4;
							}
							if (dark && line == 0)
							{
								Modules[start - 1] = 5;
								Modules[start - 2] = Modules[start] = Modules[start - 2 + size] = Modules[start - 1 + size] = Modules[start + size] = 4;
								Modules[mirror + size] = 5;
								Modules[mirror] = Modules[mirror - 1] = Modules[mirror + size - 1] = Modules[mirror + 2 * size] = Modules[mirror + 2 * size - 1] = 4;
							}
						}
						// Dark cells are set only where the grid is still 0, each with a light
						// companion, so finder and information cells keep their values.
						if (dark && Modules[start] == 0)
						{
							if (line == 0)
							{
								if (start < size - spacing)
								{
									Modules[start] = 5;
									Modules[mirror] = 5;
									if (count < segment - 1)
									{
										Modules[start + size] = 4;
										Modules[mirror - 1] = 4;
									}
								}
							}
							else
							{
								Modules[start] = 5;
								Modules[mirror] = 5;
								if (line < patternCount + 1 && count < segment - 1)
								{
									Modules[start + size] = 4;
									Modules[mirror - 1] = 4;
								}
							}
						}
						count++;
						start++;
						mirror -= size;
					}
				}
				// Every spacing rows, adds a dark mark on the left column and a mirrored one on
				// the bottom row, only where column 1 is still empty.
				int edgeRow = spacing;
				while (edgeRow < size - firstSpacing)
				{
					if (Modules[edgeRow * size + 1] == 0)
					{
						Modules[edgeRow * size] = 5;
						Modules[edgeRow * size + 1] = Modules[(edgeRow - 1) * size] = Modules[(edgeRow - 1) * size + 1] = Modules[(edgeRow + 1) * size] = Modules[(edgeRow + 1) * size + 1] = 4;
						Modules[size * size - edgeRow - 1] = 5;
						Modules[size * (size - 1) - edgeRow] = Modules[size * (size - 1) - edgeRow - 1] = Modules[size * (size - 1) - edgeRow - 2] = Modules[size * size - edgeRow - 2] = Modules[size * size - edgeRow] = 4;
					}
					edgeRow += spacing;
				}
			}
		}

		//place the codeword bits
		string codewordBits = GetCodewordBits();
		int moduleCount = size * size;
		int bitIndex = 0;
		int bitCount = codewordBits.Length;
		for (index = 0; index < moduleCount; index++)
		{
			if (Modules[index] == 0)
			{
				if (bitIndex >= bitCount)
				{
					break;
				}
				Modules[index] = ParseModuleBit(codewordBits[bitIndex]);
				bitIndex++;
			}
		}

		// Masks the data modules in place and returns the mask number, 0 to 3, that goes into the
		// function information.
		int mask = ApplyBestMask(ref Modules, size);

		//function information
		string functionInfo = ToBinaryPadded(VersionIndex + 20, 8) + ToBinaryPadded(errorLevel, 2) + ToBinaryPadded(mask, 2);
		int[] infoWords = new int[3];
		for (index = 0; index < 12; index += 4)
		{
			infoWords[index / 4] = Convert.ToInt32(functionInfo.Substring(index, 4), 2);
		}
		
		encoder = new ReedSolomonEncoder();
		// The three 4-bit words get four check words from a second encoder with primitive
		// polynomial 19, and each check word is appended as at least 4 bits.
		encoder.SetPrimitivePolynomial(19);
		
		blockDataLength = 3;
		blockEccLength = 4;
		block = new int[blockDataLength + blockEccLength];
		Array.Copy(infoWords, 0, block, 0, blockDataLength);
		encoder.BuildGenerator(blockEccLength, 1);
		encoder.Encode(ref block, blockDataLength);
		
		for (index = 3; index < block.Length; index++)
		{
			functionInfo += ToBinaryPadded(block[index], 4);
		}
		
		// Both position lists get the same bits, 65 for 1 and 64 for 0. With 4-bit check words
		// that is 28 bits, so slots 28 to 33 keep their reserved light value 64.
		for (index = 0; index < functionInfo.Length; index++)
		{
			int infoModule = functionInfo[index] == '1' ? 65 : 64;
			Modules[infoPositions2[index]] = infoModule;
			Modules[infoPositions1[index]] = infoModule;
		}
	}
	
	/// <summary>
	/// A new mode opens an entry with run length 1, while the same mode again adds count to the
	/// last entry. So calls with (1, 1) then (1, 2) leave a last run of 3.
	/// </summary>
	private void AddModeRun (int mode, int count)
	{
		int lastMode = (modeHistory.Count == 0) ? -1 : modeHistory[modeHistory.Count - 1];
		if ((mode != lastMode))
		{
			modeHistory.Add(mode);
			modeRunLengths.Add(1);
			return;
		}
		modeRunLengths[modeRunLengths.Count-1] = modeRunLengths[modeRunLengths.Count-1] + count;
	}
	/// <summary>
	/// Writes a 4-bit indicator equal to the mode number, except that both text submodes write 2;
	/// any other number writes nothing.
	/// </summary>
	private void AppendModeIndicator (int mode)
	{
		if ((mode == 1))
		{
			bitLengths.Add(4);
			bitValues.Add(1);
		}
		else if ((mode == 17 || mode == 18))
		{
			bitLengths.Add(4);
			bitValues.Add(2);
		}
		else if ((mode == 3))
		{
			bitLengths.Add(4);
			bitValues.Add(3);
		}
		else if ((mode == 4))
		{
			bitLengths.Add(4);
			bitValues.Add(4);
		}
		else if ((mode == 5))
		{
			bitLengths.Add(4);
			bitValues.Add(5);
		}
		else if ((mode == 6))
		{
			bitLengths.Add(4);
			bitValues.Add(6);
		}
		else if ((mode == 7))
		{
			bitLengths.Add(4);
			bitValues.Add(7);
		}
		else if ((mode == 8))
		{
			bitLengths.Add(4);
			bitValues.Add(8);
		}
	}
	/// <summary>
	/// Chooses the 4-bit indicator from PreviousMode, not from mode, using SelectMode's numbering.
	/// 3 writes 1, 1 or 2 write 2, and 4 to 9 write 3 to 8; -1 writes nothing.
	/// </summary>
	private void AppendPreviousModeIndicator (int mode)
	{
		if ((PreviousMode == 3))
		{
			bitLengths.Add(4);
			bitValues.Add(1);
		}
		else if ((PreviousMode == 1 || PreviousMode == 2))
		{
			bitLengths.Add(4);
			bitValues.Add(2);
		}
		else if ((PreviousMode == 4))
		{
			bitLengths.Add(4);
			bitValues.Add(3);
		}
		else if ((PreviousMode == 5))
		{
			bitLengths.Add(4);
			bitValues.Add(4);
		}
		else if ((PreviousMode == 6))
		{
			bitLengths.Add(4);
			bitValues.Add(5);
		}
		else if ((PreviousMode == 7))
		{
			bitLengths.Add(4);
			bitValues.Add(6);
		}
		else if ((PreviousMode == 8))
		{
			bitLengths.Add(4);
			bitValues.Add(7);
		}
		else if ((PreviousMode == 9))
		{
			bitLengths.Add(4);
			bitValues.Add(8);
		}
	}
	/// <summary>
	/// Returns 9 for an ECI designator, 1 for text characters and 4 for any byte 0 to 255. A digit
	/// returns 3 unless the previous mode is 1 or 2 with a last run of at most 11 or 8, which keeps
	/// that mode. Since bytes return first, the region tests (5 or 6, or 7 after a short mode 7
	/// run) and the GB18030 tests (7, 8) apply only to combined codes above 255, such as 0xB0A1.
	/// </summary>
	private int SelectMode (int position)
	{
		int code = InputCodes[position];
		int runLength = modeRunLengths.Count > 0 ? modeRunLengths[modeRunLengths.Count - 1] : 0;
		if ((code < 0))
		{
			return 9;
		}
		else if ((IsDigitCode(code)))
		{
			if ((PreviousMode == -1 || (PreviousMode != 1 && PreviousMode != 2)))
			{
				return 3;
			}
			else if ((PreviousMode == 1))
			{
				if ((runLength <= 11))
				{
					return 1;
				}
				return 3;
			}
			else
			{
				if ((runLength <= 8))
				{
					return 2;
				}
				return 3;
			}
		}
		else if ((IsAlphanumeric(code) || IsTextSymbol(code)))
		{
			return 1;
		}
		else if ((IsByte(code)))
		{
			return 4;
		}
		else if ((IsChineseRegion1(code)))
		{
			if ((PreviousMode == 7))
			{
				if ((runLength <= 11))
				{
					return 7;
				}
				return 5;
			}
			return 5;
		}
		else if ((IsChineseRegion2(code)))
		{
			if ((PreviousMode == 7))
			{
				if ((runLength <= 11))
				{
					return 7;
				}
				return 6;
			}
			return 6;
		}
		else if ((IsGb18030TwoByte(code)))
		{
			return 7;
		}
		else if ((IsGb18030FourByte(code)))
		{
			return 8;
		}
		else
		{
			throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);
		}
	}
	protected int GetMatrixSize (int version)
	{
		int baseSize = 23;
		int step = 2;
		int result;
		result = baseSize + step * (version - 1);

		return result;
	}
    /// <summary>
    /// Copies an 8 by 8 row-major table, indexed pattern[column + 8 * row], to the grid at left and
    /// top; 1 becomes 3 and anything else becomes 2.
    /// </summary>
    protected void DrawFinderPattern(int[] pattern, int size, int left, int top)
    {
        int column, row;
        for (column = 0; column < 8; column++)
        {
            for (row = 0; row < 8; row++)
            {
                if (pattern[column + 8 * row] == 1)
                {
                    Modules[(row + top) * size + (column + left)] = 3;
                }
                else
                {
                    Modules[(row + top) * size + (column + left)] = 2;
                }
            }
        }
    }
	/// <summary>
	/// Dark states are 1 data, 3 finder, 5 alignment and 65 function information, plus 17 and 33;
	/// all others, including cells DrawModules treats as outside the grid, are light.
	/// </summary>
	protected bool IsBlackModule (int module)
	{
		bool result = default(bool);
		result = (module == 3 || module == 17 || module == 1 || module == 65 || module == 5 || module == 33);
		return result;
	}
	protected int ParseModuleBit (char bit)
	{
		int result = default(int);
		result = (bit == '1') ? 1 : 0;
		return result;
	}
	/// <summary>
	/// Each codeword becomes 8 bits, most significant first, in interleaved order.
	/// </summary>
	private string GetCodewordBits ()
	{
		StringBuilder bits = new StringBuilder();
		int count = InterleavedCodewords.Count;
		for (int index = 0; index < count; index++)
		{
			bits.Append(ToBinaryPadded(InterleavedCodewords[index], 8));
		}
		return bits.ToString();
	}
	protected string ToBinary (int value)
	{
		string result = default(string);
		result = ToBinaryPadded(value, 0);
		return result;
	}
	/// <summary>
	/// Width 0 means no padding; PadLeft never shortens, so a value wider than width keeps all its
	/// bits.
	/// </summary>
	protected string ToBinaryPadded (int value, int width)
	{
		string result = default(string);
		result = Convert.ToString(value, 2).PadLeft(width, '0');
		return result;
	}
	/// <summary>
	/// Scores three mask patterns plus no mask with EvaluateMaskPenalty and applies the lowest;
	/// ties keep the lower mask number, since only a strictly smaller penalty wins. For each data
	/// cell, maskBits holds bit 2, 4 or 8 when pattern 1, 2 or 3 covers it, using 1-based row and
	/// column; fixed cells get 129.
	/// </summary>
	private int ApplyBestMask (ref int[] matrix, int size)
	{
		int[] penalties = new int[4];
		int[] maskBits;
		int column, row, mask;
		maskBits = new int[size*size];

		int[] work = new int[size * size];
		column = 0;
		for (; column < size; column++)
		{
			row = 0;
			for (; row < size; row++)
			{
				if (matrix[row * size + column] <= 1)
				{
					// Pattern 1 covers cells where the 1-based row plus column is even. Cell (0,0)
					// gets +2 here and +8 from pattern 3 below, so its maskBits is 10.
					if (((row + 1 + (column + 1)) % 2) == 0)
					{
						maskBits[row * size + column] += 2;
					}
					if ((((row + 1 + (column + 1)) % 3 + (column + 1) % 3) % 2) == 0)
					{
						maskBits[row * size + column] += 4;
					}
					if ((((row + 1) % (column + 1) + (column + 1) % (row + 1) + (row + 1) % 3 + (column + 1) % 3) % 2) == 0)
					{
						maskBits[row * size + column] += 8;
					}
				}
				else
				{
					maskBits[row * size + column] = 129;
				}
			}
		}

		column = 0;
		int bestMask;
		bool flip;
		for (; column < size; column++)
		{
			row = 0;
			for (; row < size; row++)
			{
				int intAddValue;
				if (matrix[row * size + column] != 129)
				{
					if (matrix[row * size + column] == 1)
					{
						intAddValue = 255;
					}
					else
					{
						intAddValue = 0;
					}
					// XOR with 255 for a dark cell makes each mask bit equal the cell's value
					// after that mask, so bit k is set when the masked cell would be dark. Fixed
					// cells, holding 129 in maskBits and a value above 1, stay 129.
					work[row * size + column] = maskBits[row * size + column] ^ intAddValue;
				}
				else
				{
					work[row * size + column] = maskBits[row * size + column];
				}
			}
		}
		// Patterns 1 to 3 are scored on this combined array.
		mask = 1;
		for (; mask < 4; mask++)
		{
			penalties[mask] = EvaluateMaskPenalty(ref work, size, mask);
		}
		column = 0;
		for (; column < size; column++)
		{
			row = 0;
			for (; row < size; row++)
			{
				// For the no-mask score, the unmasked data values are used.
				if (matrix[row * size + column] != 129)
				{
					if (matrix[row * size + column] <= 1)
					{
						work[row * size + column] = matrix[row * size + column];
					}
					else
					{
						work[row * size + column] = 0;
					}
				}
				else
				{
					work[row * size + column] = maskBits[row * size + column];
				}
			}
		}
		penalties[0] = EvaluateMaskPenalty(ref work, size, 0);
		bestMask = 0;
		int lowestPenalty = penalties[0];
		mask = 1;
		for (; mask < 4; mask++)
		{
			if (penalties[mask] < lowestPenalty)
			{
				bestMask = mask;
				lowestPenalty = penalties[mask];
			}
		}

		// Flips only data cells, 0 or 1, that the chosen pattern covers; mask 0 leaves the grid
		// unchanged.
		if (bestMask > 0)
		{
			column = 0;
			for (; column < size; column++)
			{
				row = 0;
				for (; row < size; row++)
				{
					flip = false;
					switch (bestMask)
					{
						case 1:
							if ((maskBits[row * size + column] & 2) != 0)
							{
								flip = true;
							}
							break;
						case 2:
							if ((maskBits[row * size + column] & 4) != 0)
							{
								flip = true;
							}
							break;
						case 3:
							if ((maskBits[row * size + column] & 8) != 0)
							{
								flip = true;
							}
							break;
					}
					if (flip && matrix[row * size + column] <= 1)
					{
						if (matrix[row * size + column] == 1)
						{
							matrix[row * size + column] = 0;
						}
						else
						{
							matrix[row * size + column] = 1;
						}
					}
				}
			}
		}
		return bestMask;
	}

	/// <summary>
	/// Builds a 0/1 grid for the given mask from bit 2, 4 or 8 of each cell, keeping 129 for fixed
	/// cells. It then adds 50 for each vertical or horizontal seven-cell window matching 1010111 or
	/// 1110101. Each run of three or more equal cells in a column or row adds (3 + run) * 4.
	/// </summary>
	private int EvaluateMaskPenalty (ref int[] matrix, int size, int mask)
	{
		int penalty = 0, column, row;
		byte[] cells;
		int window;
		cells = new byte[size*size];

		column = 0;
		int weight, cell, runLength;
		for (; column < size; column++)
		{
			row = 0;
			for (; row < size; row++)
			{
				cell = row * size + column;
				if (matrix[cell] != 129)
				{
					switch (mask)
					{
						case 1:
							if ((matrix[cell] & 2) == 0)
							{
								continue;
							}
							cells[cell] = 1;
							break;
						case 2:
							if ((matrix[cell] & 4) == 0)
							{
								continue;
							}
							cells[cell] = 1;
							break;
						case 3:
							if ((matrix[cell] & 8) == 0)
							{
								continue;
							}
							cells[cell] = 1;
							break;
						default:
							break;
					}
				}
				else
				{
					cells[cell] = (byte)matrix[cell];
				}
			}
		}
		// Windows start at rows 0 to size - 8, and the first cell is bit 64, so 87 is 1010111 and
		// 117 is 1110101.
		column = 0;
		for (; column < size; column++)
		{
			row = 0;
			for (; row < size - 7; row++)
			{
				window = 0;
				if (cells[row * size + column] == 1)
				{
					window |= 64;
				}
				if (cells[(row + 1) * size + column] == 1)
				{
					window |= 32;
				}
				if (cells[(row + 2) * size + column] == 1)
				{
					window |= 16;
				}
				if (cells[(row + 3) * size + column] == 1)
				{
					window |= 8;
				}
				if (cells[(row + 4) * size + column] == 1)
				{
					window |= 4;
				}
				if (cells[(row + 5) * size + column] == 1)
				{
					window |= 2;
				}
				if (cells[(row + 6) * size + column] == 1)
				{
					window |= 1;
				}

				if (window == 87 || window == 117)
				{
					penalty += 50;
				}
			}
		}
		row = 0;
		for (; row < size; row++)
		{
			column = 0;
			for (; column < size - 7; column++)
			{
				window = 0;
				if (cells[row * size + column] == 1)
				{
					window |= 64;
				}
				if (cells[row * size + column + 1] == 1)
				{
					window |= 32;
				}
				if (cells[row * size + column + 2] == 1)
				{
					window |= 16;
				}
				if (cells[row * size + column + 3] == 1)
				{
					window |= 8;
				}
				if (cells[row * size + column + 4] == 1)
				{
					window |= 4;
				}
				if (cells[row * size + column + 5] == 1)
				{
					window |= 2;
				}
				if (cells[row * size + column + 6] == 1)
				{
					window |= 1;
				}
				if (window == 87 || window == 117)
				{
					penalty += 50;
				}
			}
		}
		// Scores runs of equal values down each column, and a 129 cell ends the current run. A run
		// that ends at length 3 adds (3 + 3) * 4 = 24.
		weight = 0;
		column = 0;
		byte current;
		for (; column < size; column++)
		{
			current = cells[column];
			runLength = 1;
			weight = 0;
			row = 0;
			for (; row < size; row++)
			{
				if (cells[row * size + column] != 129)
				{
					if (cells[row * size + column] == current)
					{
						runLength++;
						weight += (3 + row) * 4;
					}
					else
					{
						if (runLength >= 3)
						{
							penalty += (3 + runLength) * 4;
						}
						runLength = 1;
						weight = (3 + row) * 4;
						current = cells[row * size + column];
					}
				}
				else
				{
					if (runLength >= 3)
					{
						penalty += (3 + runLength) * 4;
					}
					runLength = 1;
					weight = (3 + row) * 4;
					current = cells[row * size + column];
				}
			}
			if (runLength >= 3)
			{
				penalty += (3 + runLength) * 4;
			}
		}
		// Scores runs across each row the same way.
		row = 0;
		for (; row < size; row++)
		{
			current = cells[row * size];
			runLength = 1;
			weight = 0;
			column = 0;
			for (; column < size; column++)
			{
				if (cells[row * size + column] != 129)
				{
					if (cells[row * size + column] == current)
					{
						runLength++;
						weight += (3 + column) * 4;
					}
					else
					{
						if (runLength >= 3)
						{
							penalty += (3 + runLength) * 4;
						}
						runLength = 1;
						weight = (3 + column) * 4;
						current = cells[row * size + column];
					}
				}
				else
				{
					if (runLength >= 3)
					{
						penalty += (3 + runLength) * 4;
					}
					runLength = 1;
					weight = (3 + column) * 4;
					current = cells[row * size + column];
				}
			}
			if (runLength >= 3)
			{
				penalty += (3 + runLength) * 4;
			}
		}

		return penalty;
	}
}
}
