/*
 * Turns the barcode text into Code 49 rows of bits and then into flagged rectangles. Validate
 * checks the text and calls Render, which first calls EncodeData. That call returns the bit string
 * and sets rowCount, which Render needs to split the string into rows. Render then places a top
 * bar, the rows with separators between them and a bottom bar, tracking the vertical position in
 * currentY.
 */
using System;

/// <summary>
/// Stacked multi-row symbol. EncodeData packs the text into base-49 words, 7 per row plus a row
/// check word, and adds X, Y and optional Z check pairs in the last row.
/// </summary>
// Code 49. Ported from part 015.
internal sealed class Code49Symbol : BarcodeBase3
{
	
	//private data
	private double currentY;
	/// <summary>
	/// Set only by EncodeData; Render divides the bit string by it, so it is meaningful only after
	/// EncodeData has run.
	/// </summary>
	private int rowCount;//the number of rows
	private double quietZone;
	/// <summary>
	/// The octal escapes \000 to \177 limit matches to characters 0 to 127; the empty string also
	/// matches, but Validate rejects it first.
	/// </summary>
	private static string validPattern;//Check reg expressions
	private double rowHeight;
	/// <summary>
	/// Indexed by character code 0 to 127; each entry is the symbol-character string that replaces
	/// that character before values are computed.
	/// </summary>
	String[] charEncodings;
	Byte[] weightsX;
	Byte[] weightsY;
	Byte[] weightsZ;
	/// <summary>
	/// One string per non-final row; an 'E' at position col selects evenPatterns for that pair, and
	/// any other character selects oddPatterns.
	/// </summary>
	String[] rowParity;
	uint[] evenPatterns;
	uint[] oddPatterns;
	
	static Code49Symbol()
	{
		validPattern = "^[\\000-\\177]*$";
	}
	
	public int GetRowCount()
	{
		return this.rowCount;
	}
	
	public double GetRowHeight()
	{
		return this.rowHeight;
	}
	
	public void SetRowHeight(double value)
	{
		this.rowHeight = value;
	}
	
	internal override void Validate()
	{
		if (this.GetCode() == null || this.GetCode().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!this.IsValidInput(this.GetCode()))
		{
			throw new BarcodeException(11000);
		}
		base.Validate();
		this.Render();
	}
	
	public bool IsValidInput(String value)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(value, Code49Symbol.validPattern);
	}
	
	protected void Render()
	{
		
		string encoded = this.EncodeData(this.GetCode(), false);
		
		// Bits per row: "10", four 16-bit patterns and "1111" give 70 when every pattern fits in
		// 16 bits.
		int num = encoded.Length / this.rowCount;
		this.quietZone = 10.0 * this.GetModuleWidth();
		this.SetRowHeight(this.GetModuleWidth());
		this.SetX(0.0);
		this.currentY = 0.0;
		
		// Top bar from x = 0, spanning the quiet zone, the row and one more module, one row height
		// tall.
		this.AddFlaggedElement(this.GetX(), this.currentY, this.GetModuleWidth() * num + this.quietZone + this.GetModuleWidth(), this.GetRowHeight(), true);
		
		this.currentY += this.GetRowHeight();
		
		
		for (int i = 0; i < this.rowCount; i++)
		{
			// Each row starts after the quiet zone; a '1' bit draws a module-wide rectangle
			// GetBarWidthRatio() tall, and a '0' bit only advances X.
			this.SetX(this.quietZone);
			
			for (int j = 0; j < num; j++)
			{
				if (encoded[i * num + j] == '1')
				{
					this.AddFlaggedElement(this.GetX(), this.currentY, this.GetModuleWidth(), this.GetBarWidthRatio(), true);
				}
				
				this.SetX(this.GetX() + this.GetModuleWidth());
				
			}
			
			this.currentY += this.GetBarWidthRatio();
			
			// Separators go only between rows, and they cover just the row's modules, not the
			// quiet zone.
			if (i < this.rowCount - 1)
			{
				this.SetX(this.quietZone);
				
				this.AddFlaggedElement(this.GetX(), this.currentY, this.GetModuleWidth() * num, this.GetRowHeight(), true);
				
				this.currentY += this.GetRowHeight();
			}
		}
		
		this.SetX(0.0);
		this.AddFlaggedElement(this.GetX(), this.currentY, this.GetModuleWidth() * num + this.quietZone + this.GetModuleWidth(), this.GetRowHeight(), true);
		
		this.currentY += this.GetRowHeight();
		
		this.GetAttributes().Add("Code49Rows", this.rowCount);
	}
	
	public string EncodeData(string setData, bool generateModeJump)
	{
		
		int i = setData.Length;
		string result = "";
		
		int[] array = new int[170];
		int[,] array2 = new int[8, 8];
		int[,] array3 = new int[8, 4];
		string inputstring = "";
		
		
		// More than 81 input characters fails with 15000; the limit of 49 values is checked
		// separately after encoding.
		if (i > 81)
		{
			throw new BarcodeException(15000);
		}
		
		// With mode jump on, the string starts with '*' and each '[' becomes '*' instead of its
		// charEncodings entry.
		if (generateModeJump)
		{
			result = "*";
		}
		
		int k;
		
		for (k = 0; k < i; k++)
		{
			if (setData[k] > '\u007f')
			{
				throw new BarcodeException(11000);
			}
			
			if (generateModeJump && setData[k] == '[')
			{
				result = string.Concat(result , "*");
			}
			else
			{
				result = string.Concat(result , this.charEncodings[setData[k]]);
			}
			
		}
		
		int j = 0;
		k = 0;
		
		int length3 = result.Length;
		
		do
		{
			int l;
			// Digit runs of five or more are packed numerically; shorter runs and all other
			// characters take their position (0 to 45) in the set string.
			if (result[k] >= '0' && result[k] <= '9')
			{
				int m;
				for (m = 0; k + m < length3 && result[k + m] >= '0' && result[k + m] <= '9'; m++)
				{
				}
				
				if (m >= 5)
				{
					// Value 48 opens numeric packing; another 48 is added after the run only if
					// more characters follow.
					array[j] = 48;
					j++;
					
					// m / 5 full groups and m % 5 leftover digits; for example, a 12-digit run
					// gives two groups with 2 left over, and the last group then takes 4 + 3
					// digits.
					int num4 = m / 5;
					int num5 = m % 5;
					
					for (int i2 = 0; i2 < num4; i2++)
					{
						if (i2 == num4 - 1 && num5 == 2)
						{
							l = 100000;
							l += this.GetDigitValue(result[k]) * 1000;
							l += this.GetDigitValue(result[k + 1]) * 100;
							l += this.GetDigitValue(result[k + 2]) * 10;
							l += this.GetDigitValue(result[k + 3]);
							array[j] = l / 2304;
							l -= 2304 * array[j];
							j++;
							array[j] = l / 48;
							l -= 48 * array[j];
							j++;
							array[j] = l;
							j++;
							k += 4;
							l = this.GetDigitValue(result[k]) * 100;
							l += this.GetDigitValue(result[k + 1]) * 10;
							l += this.GetDigitValue(result[k + 2]);
							array[j] = l / 48;
							l -= 48 * array[j];
							j++;
							array[j] = l;
							j++;
							k += 3;
						}
						else
						{
							// Five digits become three base-48 values; for example, "12345" =
							// 5*2304 + 17*48 + 9 gives 5, 17, 9.
							l = this.GetDigitValue(result[k]) * 10000;
							l += this.GetDigitValue(result[k + 1]) * 1000;
							l += this.GetDigitValue(result[k + 2]) * 100;
							l += this.GetDigitValue(result[k + 3]) * 10;
							l += this.GetDigitValue(result[k + 4]);
							array[j] = l / 2304;
							l -= 2304 * array[j];
							j++;
							array[j] = l / 48;
							l -= 48 * array[j];
							j++;
							array[j] = l;
							j++;
							k += 5;
						}
					}
					
					
					if (num5 == 1)
					{
						array[j] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%!&*" .IndexOf(result[k]);
						j++;
						k++;
					}
					else
					{
						if (num5 == 3)
						{
							
							l = this.GetDigitValue(result[k]) * 100;
							l += this.GetDigitValue(result[k+1]) * 10;
							l += this.GetDigitValue(result[k+2]);
							array[j] = l / 48;
							l -= 48 * array[j];
							j++;
							array[j] = l;
							j++;
							k += 3;
						}
						else
						{
							if (num5 == 4)
							{
								// Four leftover digits get a 100000 offset before the split; for
								// example, "1234" gives 101234 = 43*2304 + 45*48 + 2, so 43, 45,
								// 2.
								l = 100000;
								l += this.GetDigitValue(result[k]) * 1000;
								l += this.GetDigitValue(result[k+1]) * 100;
								l += this.GetDigitValue(result[k+2]) * 10;
								l += this.GetDigitValue(result[k+3]);
								array[j] = l / 2304;
								l -= 2304 * array[j];
								++j;
								array[j] = l / 48;
								l -= 48 * array[j];
								++j;
								array[j] = l;
								++j;
								k += 4;
							}
						}
					}
					
					if (k < length3)
					{
						array[j] = 48;
						j++;
					}
				}
				else
				{
					array[j] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%!&*".IndexOf(result[k]);
					j++;
					k++;
				}
			}
			else
			{
				array[j] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%!&*".IndexOf(result[k]); 
				j++;
				k++;
			}
		}
		while (k < length3);
		
		// The first value sets the mode number: 48 gives 2, 43 ('!' in the set string) gives 4, 44
		// ('&') gives 5, and anything else gives 0.
		int num6 = array[0];
		int num7;
		
		if (num6 == 48)
		{
			num7 = 2;
		}
		else
		{
			if (num6 != 43)
			{
				if (num6 != 44)
				{
					num7 = 0;
				}
				else
				{
					num7 = 5;
				}
			}
			else
			{
				num7 = 4;
			}
		}
		
		// A nonzero mode is carried in the row info instead, so the first value is dropped by
		// shifting the rest left.
		if (num7 != 0)
		{
			j--;
			for (int n2 = 0; n2 < j; n2++)
			{
				array[n2] = array[n2 + 1];
			}
		}
		
		if (j > 49)
		{
			throw new BarcodeException(15000);
		}
		int row = 0;
		int padCount = 0;
		int num8;
		
		
		do
		{
			for (int num2 = 0; num2 < 7; num2++)
			{
				if (row * 7 + num2 < j)
				{
					array2[row, num2] = array[row * 7 + num2];
				}
				else
				{
					array2[row, num2] = 48;
					padCount++;
				}
			}
			row++;
		}
		while (row * 7 < j);
		
		// An all-48 row is appended unless there are 2 to 6 rows and the last one has at least
		// five pads. For example, 9 values give 2 rows with 5 pads, so positions 2 to 6 of row two
		// take the checks and row info while positions 0 and 1 keep data.
		if ((row <= 6 && padCount < 5) || row > 6 || row == 1)
		{
			for (int num2 = 0; num2 < 7; num2++)
			{
				array2[row, num2] = 48;
			}
			row++;
		}
		
		// Row info is 7 * (rows - 2) + mode; for example, 3 rows in numeric mode give 7 + 2 = 9.
		array2[row - 1, 6] = 7 * (row - 2) + num7;
		
		// Each row except the last gets a row check equal to the sum of its seven values mod 49.
		for (int row2 = 0; row2 < row - 1; row2++)
		{
			int num9 = 0;
			for (int col = 0; col < 7; col++)
			{
				num9 += array2[row2, col];
			}
			array2[row2, 7] = num9 % 49;
		}
		
		
		int num10 = 0;
		int num11 = array2[row - 1, 6] * 20;
		int num12 = array2[row - 1, 6] * 16;
		int num13 = array2[row - 1, 6] * 38;
		
		for (int row3 = 0; row3 < row - 1; row3++)
		{
			for (int num14 = 0; num14 < 4; num14++)
			{
				// Each pair forms a * 49 + b (0 to 2400), weighted by its running position num10
				// across all rows; the sums are seeded with the row info times 20, 16 and 38.
				int num20 = array2[row3, 2 * num14] * 49 + array2[row3, 2 * num14 + 1];
				num11 += weightsX[num10] * num20;
				num12 += weightsY[num10] * num20;
				num13 += weightsZ[num10] * num20;
				num10++;
			}
		}
		
		// Order matters: Z (only beyond 6 rows) is written first and then counted in X and Y, and
		// Y is counted in X, so X is computed last.
		if (row > 6)
		{
			// A sum becomes a pair by taking it mod 2401 and splitting the result by 49 into
			// quotient and remainder.
			array2[row - 1, 0] = num13 % 2401 / 49;
			array2[row - 1, 1] = num13 % 2401 % 49;
		}
		
		int num16 = array2[row - 1, 0] * 49 + array2[row - 1, 1];
		num11 += weightsX[num10] * num16;
		num12 += weightsY[num10] * num16;
		num10++;
		
		array2[row - 1, 2] = num12 % 2401 / 49;
		array2[row - 1, 3] = num12 % 2401 % 49;
		
		int num17 = array2[row - 1, 2] * 49 + array2[row - 1, 3];
		num11 += weightsX[num10] * num17;
		
		array2[row - 1, 4] = num11 % 2401 / 49;
		array2[row - 1, 5] = num11 % 2401 % 49;
		
		num8 = 0;
		for (int num18 = 0; num18 < 7; num18++)
		{
			num8 += array2[row - 1, num18];
		}
		array2[row - 1, 7] = num8 % 49;
		for (int row4 = 0; row4 < row; row4++)
		{
			for (int col2 = 0; col2 < 4; col2++)
			{
				array3[row4, col2] = array2[row4, 2 * col2] * 49 + array2[row4, 2 * col2 + 1];
			}
		}
		
		this.rowCount = row;
		
		for (int row5 = 0; row5 < row; row5++)
		{
			inputstring += "10";
			
			for (int col3 = 0; col3 < 4; col3++)
			{
				
				if (row5 != row - 1)
				{
					if (rowParity[row5][col3] == 'E')
					{
						inputstring = string.Concat(inputstring, Convert.ToString(evenPatterns[array3[row5, col3]], 2).PadLeft(16, '0'));
					} else
					{
						inputstring = string.Concat(inputstring, Convert.ToString(oddPatterns[array3[row5, col3]], 2).PadLeft(16, '0'));
					}
				} else
				{
					// The last row always uses evenPatterns, whatever rowParity holds.
					inputstring += Convert.ToString(evenPatterns[array3[row5, col3]], 2).PadLeft(16, '0');
				}
			}
			inputstring += "1111";
		}
		return inputstring;
	}
	
	private int GetDigitValue(char c)
	{
		
		// Returns 0 to 9 for digits and 10 to 15 for hex letters of either case ('\n' is 10), and
		// -1 otherwise; EncodeData passes only digits.
		if (c >= '0' && c <= '9')
		{
			return (char) (c - '0');
		}
		
		if (c >= 'A' && c <= 'F')
		{
			return c - 'A' + '\n';
		}
		
		if (c >= 'a' && c <= 'f')
		{
			return c - 'a' + '\n';
		}
		return -1;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSupported()
	{
		return true;
	}
}
