/*
 * Lays out a stacked barcode row by row. Initialize checks the text against the current mode's
 * pattern, then EncodeRows draws each row's start pattern, five symbol patterns and stop pattern
 * while keeping two weighted mod-107 checksums. AdvanceRow closes one row and opens the next,
 * sharing rowY and the cursor with EncodeRows. The row indicator is drawn last into a slot left
 * blank at the start of row one, and the row count is stored and cached.
 */
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

sealed partial class Code16kBarcode : BarcodeEncoder
{
	string[]             patterns;             
	int[]                modeAValues;             
	int[]                modeBValues;             
	int[]                modeCValues;             
	string[]             startPatterns;             
	string[]             stopPatterns;             
	Code16k              mode;
	/// <summary>
	/// Vertical offset of the row being drawn; EncodeRows and AdvanceRow move it down by the bar
	/// width and the separator height.
	/// </summary>
	double               rowY;
	double separatorHeight = 10.0 / 960.0;
	int rowCount = 0;
	/// <summary>
	/// Mode0 and Mode1 accept only characters within their octal ranges; Mode2 accepts only an even
	/// number of digits.
	/// </summary>
	static string modeAPattern = @"^[\000-\137]*$";
	static string modeBPattern = @"^[\040-\177]*$";
	static string modeCPattern = @"^([0-9]{2})*$";
	
	public Code16kBarcode ()
	{
		InitTables ();
		mode = Code16k.Mode0;
		rowY = 0.0;
		SetBarWidth (0.15);
		SetCursorX (0.1);
	}
	
	public Code16k GetMode () { return mode; }
	public void SetMode (Code16k value) { mode = value; }
	public int GetRowCount () { return rowCount; }
	public double GetSeparatorHeight () { return separatorHeight; }
	public void SetSeparatorHeight (double value) { separatorHeight = value; }
	/// <summary>
	/// Empty text throws error 10000 and text the mode's pattern rejects throws 11000, both before
	/// base.Initialize and any drawing.
	/// </summary>
	internal override void Initialize ()
	{
		if (GetText () == null || GetText ().Length == 0) throw new BarcodeException (10000);
		if (!IsValidData (GetText ())) throw new BarcodeException (11000);
		base.Initialize ();
		
		EncodeRows ();
	}
	
	public bool IsValidData (string data)
	{
		string pattern = "";
		switch (mode) {
			case Code16k.Mode0:
				pattern = modeAPattern;
			break;
			
			case Code16k.Mode1:
				pattern = modeBPattern;
			break;
			
			case Code16k.Mode2:
				pattern = modeCPattern;
			break;
			
		}
		return Regex.IsMatch (data, pattern);
	}

	protected void EncodeRows ()
	{
		int value = 0;
		int checkSum1 = 0;
		int checkSum2 = 0;
		// Symbol weights start at 2 for the second checksum and 3 for the first and rise by 1 per
		// symbol; the indicator gets weights 1 and 2 at the end.
		int weight = 2;
		bool shifted = false;
		int rows = 1;
		// Column 0 of row one holds the row indicator, so data there starts at column 1; every row
		// has columns 0 to 4.
		int column = 1;
		rowY = GetSeparatorHeight ();
		AddPatternStyled (startPatterns[0], "bwbwb", GetBarWidth (), rowY);
		double indicatorX = GetCursorX ();
		double indicatorY = rowY;
		// Reserves the indicator slot: every width here is white, 11 modules like a data pattern,
		// and the indicator is drawn over it once the row count is known.
		AddPatternStyled ("404030", "wbwbwb", GetBarWidth (), rowY);
		for (int i = 0; i < GetText ().Length; i++) {		
			if (column == 5) {			
				rows = AdvanceRow (rows);
				column = 0;
			}
			if (mode == Code16k.Mode2) {	
				char first = GetText ()[i];
				string digits = first.ToString ();
				// Mode2 consumes digits in pairs, so i moves past the second digit here.
				i++;		
				if (shifted) {		
					shifted = false;
					int shiftedValue = int.Parse (digits) + 16;
					AddPatternStyled (patterns[shiftedValue], "wbwbwb", GetBarWidth (), rowY);
					checkSum2 += shiftedValue * weight;		
					checkSum1 += shiftedValue * (weight + 1);
				} else {	
					if (i < GetText ().Length) {	
						digits += GetText ()[i].ToString ();
						value = BarcodeEncoder.IndexOf4 (modeCValues, int.Parse (digits));
						AddPatternStyled (patterns[value], "wbwbwb", GetBarWidth (), rowY);
						checkSum2 += value * weight;		
						checkSum1 += value * (weight + 1);
					} else {		
						value = 100;	
						checkSum2 += value * weight;
						checkSum1 += value * (weight + 1);
						weight += 1;	
						AddPatternStyled (patterns[100], "wbwbwb", GetBarWidth (), rowY);
						shifted = true;
						i -= 2;
					}
				}
				
			} else {	
				switch (mode) {
											
					case Code16k.Mode0:
						value = BarcodeEncoder.IndexOf4 (modeAValues, GetText ()[i]);
						break;
					
					case Code16k.Mode1:
						value = BarcodeEncoder.IndexOf4 (modeBValues, GetText ()[i]);
						break;
				}				
				AddPatternStyled (patterns[value], "wbwbwb", GetBarWidth (), rowY);
				checkSum2 += value * weight;		
				checkSum1 += value * (weight + 1);
			}
			weight += 1;
			column += 1;
		}	
		
		// Padding with value 103 fills row one, so the loop below always opens a second row and at
		// least two rows result.
		if (rows == 1) { 
			for (int pad = column; pad < 5; pad++) {
				AddPatternStyled ("211412", "wbwbwb", GetBarWidth (), rowY);
				column += 1;
				checkSum2 += 103 * weight;		
				checkSum1 += 103 * (weight + 1);
				weight += 1;
			}
		}
		// Padding stops at column 3, which leaves columns 3 and 4 of the last row for the two
		// check symbols.
		while (column != 3) { 
			if (column == 5) {	
				rows = AdvanceRow (rows);
				column = 0;
			}
			AddPatternStyled ("211412", "wbwbwb", GetBarWidth (), rowY);
			column += 1;		
			checkSum2 += 103 * weight;		
			checkSum1 += 103 * (weight + 1);
			weight += 1;	
		}
		double endX = GetCursorX ();
		double endY = rowY;	
		// The cursor and rowY go back to the reserved slot for the indicator and are then restored
		// to the end position.
		SetCursorX (indicatorX);
		rowY = indicatorY;
		int indicator = 0;
		switch (mode) {
			case Code16k.Mode0:
				// The indicator is 7 for each row beyond two, plus the mode number; three rows in
				// Mode1 give 7 + 1 = 8.
				indicator = (rows - 2) * 7;
				break;
			case Code16k.Mode1:
				indicator = (rows - 2) * 7 + 1;
				break;
			case Code16k.Mode2:
				indicator = (rows - 2) * 7 + 2;
				break;
		}
		AddPatternStyled (patterns[indicator], "wbwbwb", GetBarWidth (), rowY);
		SetCursorX (endX);
		rowY = endY;
		checkSum2 += indicator;
		checkSum1 += indicator * 2;
		int check1 = checkSum1 % 107;
		AddPatternStyled (patterns[check1], "wbwbwb", GetBarWidth (), rowY);
		// check1 is weighted into the second checksum at the next weight before check2 is taken.
		checkSum2 += check1 * weight;		
		int check2 = checkSum2 % 107;
		AddPatternStyled (patterns[check2], "wbwbwb", GetBarWidth (), rowY);
		AddPatternStyled (stopPatterns[rows - 1], "wbwb", GetBarWidth (), rowY);
		// Thin separator bars of height separatorHeight run above the first row and below the last
		// one.
		GetOrCreateBars ().GetElements ().Add (new BoundingBox (0, 0, GetCursorX (), GetSeparatorHeight ()));			
		GetOrCreateBars ().GetElements ().Add (new BoundingBox (0, rowY + GetBarWidth (), GetCursorX (), GetSeparatorHeight ()));
		
		rowCount = rows;
		GetCache ().Add ("Code16kRows", rowCount);
	}
	
	/// <summary>
	/// Ends the current row with its stop pattern, moves down one bar width and adds a separator
	/// from x 0.1 to 0.1 short of the row's end. It then moves down the separator height and starts
	/// the next row at x 0.1, returning the new 1-based row number.
	/// </summary>
	public int AdvanceRow (int row)
	{
		AddPatternStyled (stopPatterns[row - 1], "wbwb", GetBarWidth (), rowY);
		rowY += GetBarWidth ();
		row++;
		GetOrCreateBars ().GetElements ().Add (new BoundingBox (0.1, rowY, GetCursorX () - 0.1, GetSeparatorHeight ()));
		rowY += GetSeparatorHeight ();
		SetCursorX (0.1);
		AddPatternStyled (startPatterns[row - 1], "bwbwb", GetBarWidth (), rowY);
		return row;
	}
	
	/// <summary>
	/// Always true; the text is checked in Initialize instead.
	/// </summary>
	public override bool HasValidInput ()
		{
			return  true;
		}
}
