/*
 * Builds a Code 49 style stacked symbol. `ResetShapes` validates the content, then `DrawSymbol`
 * asks `EncodeData` for one bit string holding every row and turns each '1' into a filled module.
 * `EncodeData` turns the text into codewords from 0 to 48 and lays them out seven per row in a
 * grid. It then adds a row check per row and a last row of weighted check pairs, and emits 16-bit
 * patterns per pair. `EncodeData` also stores the row count, which `DrawSymbol` needs to split the
 * bit string into rows.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;
internal sealed class Code49Barcode : BarcodeBase {
	/// <summary>
	/// Order matters: content must be non-empty and match the validation pattern before the base
	/// shapes are reset and the symbol is drawn.
	/// </summary>
	internal override void ResetShapes() {
		if (this.GetContent() == null || this.GetContent().Length == 0) {
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!this.IsValidInput(this.GetContent())) {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		this.DrawSymbol();
	}
	public bool IsValidInput(string value) {
		return Regex.IsMatch(value, Code49Barcode.ValidationPattern);
	}
	/// <summary>
	/// Lays out from the top: a full-width bar, each row of modules at bar height, a separator bar
	/// between rows, and a closing bar. Separators are one module thick, set through
	/// `SetBarHeight2`.
	/// </summary>
	protected void DrawSymbol() {
		string bits = this.EncodeData(this.GetContent(), false);
		// `EncodeData` has just set `rowCount`, so this division gives the modules per row.
		int columns = bits.Length / this.rowCount;
		// The quiet zone is ten modules, so the rows start ten modules to the right.
		this.quietZone = 10.0 * this.GetModuleWidth();
		this.SetBarHeight2(this.GetModuleWidth());
		this.SetCursorX(0.0);
		this.currentY = 0.0;
		// The top and bottom bars span the quiet zone, every column and one extra module.
		this.AddRectangleFilled(this.GetCursorX(), this.currentY, this.GetModuleWidth() * columns + this.quietZone + this.GetModuleWidth(), this.GetBarHeight2(), true);
		this.currentY += this.GetBarHeight2();
		for (int row = 0; row < this.rowCount; row++) {
			this.SetCursorX(this.quietZone);
			for (int column = 0; column < columns; column++) {
				if (bits[row * columns + column] == '1') {
					this.AddRectangleFilled(this.GetCursorX(), this.currentY, this.GetModuleWidth(), this.GetBarHeight(), true);
				}
				this.SetCursorX(this.GetCursorX() + this.GetModuleWidth());
			}
			this.currentY += this.GetBarHeight();
			if (row < this.rowCount - 1) {
				this.SetCursorX(this.quietZone);
				this.AddRectangleFilled(this.GetCursorX(), this.currentY, this.GetModuleWidth() * columns, this.GetBarHeight2(), true);
				this.currentY += this.GetBarHeight2();
			}
		}
		this.SetCursorX(0.0);
		this.AddRectangleFilled(this.GetCursorX(), this.currentY, this.GetModuleWidth() * columns + this.quietZone + this.GetModuleWidth(), this.GetBarHeight2(), true);
		this.currentY += this.GetBarHeight2();
		// Records the row count chosen by the encoder in the symbol's properties.
		this.GetProperties().Add(ResourceStrings.GetString(-1988561279), this.rowCount);
	}
	/// <summary>
	/// Returns one string of '0'/'1' for every row and sets `rowCount` as a side effect. Input over
	/// 81 characters, or any character above 127, throws. Each character is first expanded through
	/// `asciiMap` into one or more characters. When `useFunctionChars` is set, a resource string is
	/// put at the start and replaces each '['.
	/// </summary>
	public string EncodeData(string data, bool useFunctionChars) {
		int length = data.Length;
		string expanded = string.Empty;
		// Holds the codewords, each from 0 to 48, built from the expanded text.
		int[] codewords = new int[170];
		// The grid has seven data columns plus a row check column, with up to eight rows.
		int[,] grid = new int[8, 8];
		int[,] pairs = new int[8, 4];
		int padCount = 0;
		string bits = string.Empty;
		if (length > 81) {
			throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
		}
		if (useFunctionChars) {
			expanded += ResourceStrings.GetString(-1988561258);
		}
		for (int i = 0; i < length; i++) {
			if (data[i] > '\u007f') {
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
			if (useFunctionChars && data[i] == '[') {
				expanded += ResourceStrings.GetString(-1988561258);
			} else {
				expanded += this.asciiMap[data[i]];
			}
		}
		int count = 0;
		int pos = 0;
		int expandedLength = expanded.Length;
		// A run of five or more digits switches to numeric packing behind codeword 48. Every other
		// character becomes its position in the resource character set.
		do {
			if (expanded[pos] >= '0' && expanded[pos] <= '9') {
				int run;
				for (run = 0; pos + run < expandedLength && expanded[pos + run] >= '0' && expanded[pos + run] <= '9'; run++) {
				}
				if (run >= 5) {
					codewords[count] = 48;
					count++;
					// Each group of five digits, up to 99999, becomes three base-48 codewords,
					// since 2304 is 48 squared. For example, 12345 gives 5 (5×2304=11520), then
					// 825/48=17, then 9.
					int groups = run / 5;
					int remainder = run % 5;
					int value;
					for (int group = 0; group < groups; group++) {
						// When two digits would be left over, the last group of five plus those
						// two (seven digits) are packed as four digits offset by 100000, then
						// three digits. For example, 1234567 gives 101234 → 43,45,2, then 567 →
						// 11,39.
						if (group == groups - 1 && remainder == 2) {
							value = 100000 + this.DigitValue(expanded[pos]) * 1000 + this.DigitValue(expanded[pos + 1]) * 100 + this.DigitValue(expanded[pos + 2]) * 10 + this.DigitValue(expanded[pos + 3]);
							codewords[count] = value / 2304;
							value -= 2304 * codewords[count];
							count++;
							codewords[count] = value / 48;
							value -= 48 * codewords[count];
							count++;
							codewords[count] = value;
							count++;
							pos += 4;
							value = this.DigitValue(expanded[pos]) * 100 + this.DigitValue(expanded[pos + 1]) * 10 + this.DigitValue(expanded[pos + 2]);
							codewords[count] = value / 48;
							value -= 48 * codewords[count];
							count++;
							codewords[count] = value;
							count++;
							pos += 3;
						} else {
							value = this.DigitValue(expanded[pos]) * 10000 + this.DigitValue(expanded[pos + 1]) * 1000 + this.DigitValue(expanded[pos + 2]) * 100 + this.DigitValue(expanded[pos + 3]) * 10 + this.DigitValue(expanded[pos + 4]);
							codewords[count] = value / 2304;
							value -= 2304 * codewords[count];
							count++;
							codewords[count] = value / 48;
							value -= 48 * codewords[count];
							count++;
							codewords[count] = value;
							count++;
							pos += 5;
						}
					}
					// One leftover digit goes out as a plain character. Three digits become two
					// codewords. Four digits become three codewords, offset by 100000 as above.
					switch (remainder) {
					case 1:
						codewords[count] = ResourceStrings.GetString(-1988561250).IndexOf(expanded[pos]);
						count++;
						pos++;
						break;
					case 3:
						value = this.DigitValue(expanded[pos]) * 100 + this.DigitValue(expanded[pos + 1]) * 10 + this.DigitValue(expanded[pos + 2]);
						codewords[count] = value / 48;
						value -= 48 * codewords[count];
						count++;
						codewords[count] = value;
						count++;
						pos += 3;
						break;
					case 4:
						value = 100000 + this.DigitValue(expanded[pos]) * 1000 + this.DigitValue(expanded[pos + 1]) * 100 + this.DigitValue(expanded[pos + 2]) * 10 + this.DigitValue(expanded[pos + 3]);
						codewords[count] = value / 2304;
						value -= 2304 * codewords[count];
						count++;
						codewords[count] = value / 48;
						value -= 48 * codewords[count];
						count++;
						codewords[count] = value;
						count++;
						pos += 4;
						break;
					}
					// If text follows the numeric run, another codeword 48 is written to close it.
					if (pos < expandedLength) {
						codewords[count] = 48;
						count++;
					}
				} else {
					codewords[count] = ResourceStrings.GetString(-1988561250).IndexOf(expanded[pos]);
					count++;
					pos++;
				}
			} else {
				codewords[count] = ResourceStrings.GetString(-1988561250).IndexOf(expanded[pos]);
				count++;
				pos++;
			}
		}
		while (pos < expandedLength);
		int mode;
		// A first codeword of 43 or 44 gives mode 4 or 5, and 48 gives mode 2. For any nonzero
		// mode that codeword is removed, and the mode is carried by the row indicator instead.
		switch (codewords[0]) {
		case 43:
			mode = 4;
			break;
		case 44:
			mode = 5;
			break;
		default:
			mode = (codewords[0] == 48) ? 2 : 0;
			break;
		}
		if (mode != 0) {
			count--;
			for (int i = 0; i < count; i++) {
				codewords[i] = codewords[i + 1];
			}
		}
		if (count > 49) {
			throw new BarcodeException(BarcodeException.DATA_OVERFLOW);
		}
		int rows = 0;
		// Fills rows seven codewords at a time and pads the last row with 48. `padCount` counts
		// those pads.
		do {
			for (int i = 0; i < 7; i++) {
				if (rows * 7 + i < count) {
					grid[rows, i] = codewords[rows * 7 + i];
				} else {
					grid[rows, i] = 48;
					padCount++;
				}
			}
			rows++;
		}
		while (rows * 7 < count);
		// An extra all-pad row is added when the symbol has one row, more than six rows, or fewer
		// than five pads. Example: 10 codewords fill two rows with 4 pads, so a third row is
		// added.
		if ((rows <= 6 && padCount < 5) || (rows > 6 || rows == 1)) {
			for (int i = 0; i < 7; i++) {
				grid[rows, i] = 48;
			}
			rows++;
		}
		// The last row's column 6 holds the row indicator 7×(rows−2)+mode. Example: three rows in
		// mode 0 give 7.
		grid[rows - 1, 6] = 7 * (rows - 2) + mode;
		for (int row = 0; row < rows - 1; row++) {
			int rowSum = 0;
			for (int i = 0; i < 7; i++) {
				rowSum += grid[row, i];
			}
			// Column 7 of each data row is the sum of its seven codewords mod 49.
			grid[row, 7] = rowSum % 49;
		}
		int weightIndex = 0;
		// The weighted checks start from the indicator times 20, 16 and 38. Each data-row pair,
		// valued as first×49+second (0..2400), then adds its weight from each table.
		int checkX = grid[rows - 1, 6] * 20;
		int checkY = grid[rows - 1, 6] * 16;
		int checkZ = grid[rows - 1, 6] * 38;
		int pair;
		for (int row = 0; row < rows - 1; row++) {
			for (int p = 0; p < 4; p++) {
				pair = grid[row, 2 * p] * 49 + grid[row, 2 * p + 1];
				checkX += this.weightsX[weightIndex] * pair;
				checkY += this.weightsY[weightIndex] * pair;
				checkZ += this.weightsZ[weightIndex] * pair;
				weightIndex++;
			}
		}
		// With more than six rows, the Z check fills columns 0–1 of the last row. It must be
		// placed before Y is summed, because Y includes that pair.
		if (rows > 6) {
			grid[rows - 1, 0] = checkZ % 2401 / 49;
			grid[rows - 1, 1] = checkZ % 2401 % 49;
		}
		// Y covers the columns 0–1 pair, and X then covers both that pair and the Y pair. So this
		// order of Z, then Y, then X must be kept.
		pair = grid[rows - 1, 0] * 49 + grid[rows - 1, 1];
		checkX += this.weightsX[weightIndex] * pair;
		checkY += this.weightsY[weightIndex] * pair;
		weightIndex++;
		grid[rows - 1, 2] = checkY % 2401 / 49;
		grid[rows - 1, 3] = checkY % 2401 % 49;
		pair = grid[rows - 1, 2] * 49 + grid[rows - 1, 3];
		checkX += this.weightsX[weightIndex] * pair;
		grid[rows - 1, 4] = checkX % 2401 / 49;
		grid[rows - 1, 5] = checkX % 2401 % 49;
		int lastRowSum = 0;
		for (int i = 0; i < 7; i++) {
			lastRowSum += grid[rows - 1, i];
		}
		grid[rows - 1, 7] = lastRowSum % 49;
		// Collapses each row into four pair values that index the pattern tables.
		for (int row = 0; row < rows; row++) {
			for (int p = 0; p < 4; p++) {
				pairs[row, p] = grid[row, 2 * p] * 49 + grid[row, 2 * p + 1];
			}
		}
		this.rowCount = rows;
		// Each row gets a start string, four 16-bit patterns and a stop string. Data rows pick
		// even or odd tables per pair from `rowParity`, and the last row always uses the even
		// table.
		for (int row = 0; row < rows; row++) {
			bits += ResourceStrings.GetString(-1988561325);
			for (int p = 0; p < 4; p++) {
				if (row != rows - 1) {
					if (this.rowParity[row][p] == 'E') {
						bits += Convert.ToString(this.evenPatterns[pairs[row, p]], 2).PadLeft(16, '0');
					} else {
						bits += Convert.ToString(this.oddPatterns[pairs[row, p]], 2).PadLeft(16, '0');
					}
				} else {
					bits += Convert.ToString(this.evenPatterns[pairs[row, p]], 2).PadLeft(16, '0');
				}
			}
			bits += ResourceStrings.GetString(-1988564221);
		}
		return bits;
	}
	/// <summary>
	/// Maps 0–9, A–F and a–f to 0–15 and anything else to −1. Only digits reach it from
	/// `EncodeData`.
	/// </summary>
	private int DigitValue(char c) {
		if (c >= '0' && c <= '9') {
			return c - '0';
		}
		if (c >= 'A' && c <= 'F') {
			return c - 'A' + 10;
		}
		if (c >= 'a' && c <= 'f') {
			return c - 'a' + 10;
		}
		return -1;
	}
	/// <summary>
	/// Always reports valid, because the real checks run in `ResetShapes` and `EncodeData`.
	/// </summary>
	[SpecialName]
	public override bool IsDataValid() {
		return true;
	}
	private double currentY;
	private int rowCount;
	private double quietZone;
	private double barHeight2;
	private string[] asciiMap;
	private byte[] weightsX;
	private byte[] weightsY;
	private byte[] weightsZ;
	private string[] rowParity;
	private uint[] evenPatterns;
	private uint[] oddPatterns;
	private static string ValidationPattern = ResourceStrings.GetString(-1988566700);
	public int GetRowCount() {
		return this.rowCount;
	}
	public double GetBarHeight2() {
		return this.barHeight2;
	}
	public void SetBarHeight2(double value) {
		this.barHeight2 = value;
	}
}
