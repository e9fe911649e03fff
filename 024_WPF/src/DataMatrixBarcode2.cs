/*
 * Builds a Data Matrix symbol from the barcode text and turns it into rectangles for drawing.
 * ResetElements checks the text and calls RenderModules, which first runs formatCodeString.
 * formatCodeString uses encodeAllParts to turn the text into byte values and markers, then
 * determinar_Codewords to pack them through the ASCII, C40, Text, X12, EDIFACT and Base256 modes.
 * It then picks a size from symbolInfo, pads, appends interleaved Reed-Solomon codewords, places
 * the bits with ColocarBits and AplicarMascara, and fills bitMatrix. The steps pass their work
 * through instance fields such as list_cw, dataCodewords, total_data_cw, places and bits_idx, so
 * they must run in that order.
 */
using System;
using System.Collections.Generic;
using Neodynamic.WPF;

internal class DataMatrixBarcode2 : BarcodeSymbology
{
	/// <summary>
	/// Per-size table. As read here, column 0 is symbol height, 1 width, 2 and 3 the data rows and
	/// columns of one region, 4 a value that turns on inner patterns when above 1, 5 and 6 the
	/// mapping grid rows and columns, 7 data capacity, 8 total error codewords, 9 and 10 data and
	/// error codewords per block, 11 the block count.
	/// </summary>
	private static readonly short[,] symbolInfo;

	/// <summary>
	/// Requested compaction mode. Auto lets codewordChoice switch modes as it goes; any other value
	/// latches once at the start and stays. determinar_Codewords forces Ascii when ~7 values are
	/// present.
	/// </summary>
	private DataMatrixEncoding encoding;

	/// <summary>
	/// When true, encodeAllParts reads '~' as the start of an escape sequence instead of a literal
	/// character.
	/// </summary>
	private bool fnc1;

	/// <summary>
	/// Final stream: the data codewords from list_cw followed by the interleaved error codewords,
	/// one byte value per entry.
	/// </summary>
	internal int[] Codewords;

	/// <summary>
	/// Column count of the mapping grid, which excludes the finder and alignment patterns; read
	/// from symbolInfo column 6.
	/// </summary>
	private int NC;

	/// <summary>
	/// Row count of the mapping grid, read from symbolInfo column 5; module wraps coordinates
	/// against it.
	/// </summary>
	private int R;

	protected int SymbolWidth;

	protected int SymbolHeight;

	/// <summary>
	/// R*NC mapping grid filled by ColocarBits. 0 means unset, 1 means a fixed dark module, and
	/// 10*codeword+bit names the bit placed there, so 23 is bit 3 of codeword 2.
	/// </summary>
	private int[] places;

	/// <summary>
	/// Whole symbol indexed [row, column], 1 for dark, including the finder and alignment patterns.
	/// </summary>
	private int[,] bitMatrix;

	/// <summary>
	/// Output of encodeAllParts: bytes from textEncoding plus the markers 1001 (from ~1) and 1002
	/// (from ~7, with its number kept in extendedData).
	/// </summary>
	private int[] dataCodewords;

	/// <summary>
	/// Count of leading dataCodewords already written by the header code in formatCodeString;
	/// determinar_Codewords starts reading at this index.
	/// </summary>
	private int total_data_cw;

	private double actual_x;

	private double actual_y;

	/// <summary>
	/// Side length of one module, used for every rectangle; the constructor sets it to 1/48.
	/// </summary>
	private double barcode_size;

	/// <summary>
	/// Pattern the whole text must match in ResetElements.
	/// </summary>
	private static string ENCODING_MODES;

	/// <summary>
	/// Current compaction mode: 1 ASCII, 2 C40, 3 Text, 4 Base256, 5 X12, 6 EDIFACT. codewordChoice
	/// bases its starting costs on it.
	/// </summary>
	private int curr_Mode = 1;

	/// <summary>
	/// Maps the index of each 1002 marker in dataCodewords to the six-digit number read after ~7.
	/// </summary>
	private Dictionary<int, long> extendedData = new Dictionary<int, long>();

	/// <summary>
	/// -1 for Auto, -2 for AutoDMRE, otherwise a symbolInfo row. formatCodeString replaces the auto
	/// values with the row it picks.
	/// </summary>
	private int format = -1;

	/// <summary>
	/// Written by SetAppendIndex. When the header is emitted, its value minus one fills the high
	/// nibble of the second header codeword.
	/// </summary>
	private int structured_total_partition = -1;

	/// <summary>
	/// Written by SetAppendTotal. Above 1 it makes formatCodeString emit the 233 header, with 17
	/// minus this value in the low nibble. ~3, ~5 and ~6 are accepted only while it is at most 1.
	/// </summary>
	private int structured_append_position = -1;

	/// <summary>
	/// Numeric id, left-padded with zeros to six digits and split into two three-digit values, each
	/// of which must be 1 to 254.
	/// </summary>
	private string structured_append_file_id = StringTable.GetCachedString(-809530048);

	/// <summary>
	/// Codeword stream under construction: the header, then the packed data, then padding.
	/// </summary>
	private List<int> list_cw = new List<int>();

	/// <summary>
	/// Maps the same 10*codeword+bit keys that places holds to whether that bit is set; filled by
	/// AplicarMascara.
	/// </summary>
	private Dictionary<int, bool> bits_idx = new Dictionary<int, bool>();

	private System.Text.Encoding textEncoding = System.Text.Encoding.GetEncoding(StringTable.GetCachedString(-809521293));

	private string textEncodingName = StringTable.GetCachedString(-809521293);

	/// <summary>
	/// When true, ObtenerIndiceMatriz2 also accepts sizes whose height differs from their width.
	/// </summary>
	public bool UseDmre;

	public DataMatrixBarcode2()
	{
		barcode_size = 0.020833333333333332;
		actual_x = 0.0;
	}

	public double GetModuleSize()
	{
		return barcode_size;
	}

	public void SetModuleSize(double value)
	{
		barcode_size = value;
	}

	public DataMatrixFormat GetFormat()
	{
		if (format == -1)
		{
			return DataMatrixFormat.Auto;
		}
		if (format == -2)
		{
			return DataMatrixFormat.AutoDMRE;
		}
		// Inverse of SetFormat: a stored row is two below the enum value, so stored row 3 returns
		// enum value 5.
		return (DataMatrixFormat)(format + 2);
	}

	public void SetFormat(DataMatrixFormat value)
	{
		if (value == DataMatrixFormat.Auto)
		{
			format = -1;
		}
		else if (value == DataMatrixFormat.AutoDMRE)
		{
			format = -2;
		}
		else
		{
			format = (int)value - 2;
		}
	}

	public DataMatrixEncoding GetEncodingMode()
	{
		return encoding;
	}

	public void SetEncodingMode(DataMatrixEncoding value)
	{
		encoding = value;
	}

	public bool GetExtendedMode()
	{
		return fnc1;
	}

	public void SetExtendedMode(bool value)
	{
		fnc1 = value;
	}

	public int GetAppendIndex()
	{
		return structured_total_partition;
	}

	public void SetAppendIndex(int value)
	{
		structured_total_partition = value;
	}

	public int GetAppendTotal()
	{
		return structured_append_position;
	}

	public void SetAppendTotal(int value)
	{
		structured_append_position = value;
	}

	public string GetFileId()
	{
		return structured_append_file_id;
	}

	public void SetFileId(string value)
	{
		structured_append_file_id = value;
	}

	public string GetEncodingName()
	{
		return textEncodingName;
	}

	/// <summary>
	/// Tries the value as an encoding name, then as a numeric code page, then falls back to the
	/// default. textEncodingName keeps the value as given even when the fallback is used.
	/// </summary>
	public void SetEncodingName(string value)
	{
		textEncodingName = value;
		try
		{
			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(value);
			textEncoding = encoding;
		}
		catch
		{
			try
			{
				System.Text.Encoding encoding2 = System.Text.Encoding.GetEncoding(int.Parse(value));
				textEncoding = encoding2;
			}
			catch
			{
				textEncoding = System.Text.Encoding.GetEncoding(StringTable.GetCachedString(-809521293));
			}
		}
	}

	internal override void ResetElements()
	{
		// Empty text fails with 10000 and text that does not match ENCODING_MODES fails with
		// 11000, both before any encoding work.
		if (GetText() == null || GetText().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeSymbology.MatchesPattern(GetText(), ENCODING_MODES))
		{
			throw new BarcodeException(11000);
		}
		base.ResetElements();
		RenderModules();
	}

	/// <summary>
	/// Calls formatCodeString to build bitMatrix, then emits one rectangle per dark module, placed
	/// at column and row times barcode_size.
	/// </summary>
	protected virtual void RenderModules()
	{
		formatCodeString();
		double num = 0.0;
		double num2 = actual_y;
		// With no bar gap, each dark module is a plain square drawn through AddRect.
		if (GetBarGap() == 0.0)
		{
			for (int i = 0; i < SymbolHeight; i++)
			{
				for (int j = 0; j < SymbolWidth; j++)
				{
					if (bitMatrix[i, j] != 0)
					{
						AddRect(num + barcode_size * (double)j, num2 + barcode_size * (double)i, barcode_size);
						actual_x = num + barcode_size * (double)j;
					}
				}
				actual_y += barcode_size;
			}
		}
		else
		{
			// With a gap, each dark module's rectangle grows by the gap upward and to the right,
			// depending on whether its neighbours above (num3), to the right (num4) and up-right
			// (num5) are dark. The start row is shifted by the gap first, and the upward-grown
			// rectangles subtract it again.
			num2 += GetBarGap();
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			for (int k = 0; k < SymbolHeight; k++)
			{
				for (int l = 0; l < SymbolWidth; l++)
				{
					if (bitMatrix[k, l] == 0)
					{
						continue;
					}
					if (k > 0)
					{
						num3 = bitMatrix[k - 1, l];
					}
					else
					{
						num3 = 0;
					}
					if (l < SymbolWidth - 1)
					{
						num4 = bitMatrix[k, l + 1];
					}
					else
					{
						num4 = 0;
					}
					if (k > 0 && l < SymbolWidth - 1)
					{
						num5 = bitMatrix[k - 1, l + 1];
					}
					else
					{
						num5 = 0;
					}
					// No dark neighbour above or to the right: grow in both directions.
					if (num3 == 0 && num4 == 0)
					{
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l, num2 + barcode_size * (double)k - GetBarGap(), barcode_size + GetBarGap(), barcode_size + GetBarGap()));
					}
					else if (num3 == 0 && num4 != 0)
					{
						// Dark to the right only: grow upward.
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l, num2 + barcode_size * (double)k - GetBarGap(), barcode_size, barcode_size + GetBarGap()));
					}
					else if (num3 != 0 && num4 == 0)
					{
						// Dark above only: grow to the right.
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l, num2 + barcode_size * (double)k, barcode_size + GetBarGap(), barcode_size));
					}
					else if (num5 == 0)
					{
						// Dark above and to the right but not up-right: grow right and add a strip
						// |gap| wide at the upper right corner.
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l, num2 + barcode_size * (double)k, barcode_size + GetBarGap(), barcode_size));
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l + barcode_size + GetBarGap(), num2 + barcode_size * (double)k - GetBarGap(), Math.Abs(GetBarGap()), barcode_size + GetBarGap()));
					}
					else
					{
						// All three neighbours dark: a plain square.
						elements.GetItems().Add(new Rect2(num + barcode_size * (double)l, num2 + barcode_size * (double)k, barcode_size, barcode_size));
					}
					actual_x = num + barcode_size * (double)l;
				}
				actual_y += barcode_size;
			}
		}
	}

	private void encodeAllParts(string codeString)
	{
		int num = 0;
		// Empty text is rejected with 10000 before any escape handling.
		if (string.IsNullOrEmpty(codeString))
		{
			throw new BarcodeException(10000);
		}
		List<int> list = new List<int>();
		int count = codeString.Length;
		for (int i = 0; i < count; i++)
		{
			if (fnc1 && codeString[i] == '~')
			{
				if (i + 1 < count)
				{
					if (codeString[i + 1] == '1')
					{
						// ~1 becomes the marker 1001. It is later written as 232 in ASCII or as
						// the pair 1, 27 in C40 and Text.
						list.Add(1001);
						i++;
						continue;
					}
					if (codeString[i + 1] == 'd')
					{
						if (i + 4 < count && isNum(codeString[i + 2]) && isNum(codeString[i + 3]) && isNum(codeString[i + 4]))
						{
							try
							{
								// ~d plus three digits adds that byte value. byte.Parse throws
								// above 255, so ~d300 ends in 14002. The loop's own increment
								// steps past the last digit.
								list.Add(byte.Parse(codeString.Substring(i + 2, 3)));
								i += 4;
							}
							catch
							{
								throw new BarcodeException(14002, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14002]);
							}
						}
						else
						{
							throw new BarcodeException(14002, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14002]);
						}
					}
					else if (codeString[i + 1] == 'h')
					{
						if (i + 3 < count)
						{
							try
							{
								// ~h plus two hex digits adds their value; for example ~h4A adds
								// 74. Bad hex or too few characters gives 14003.
								int num2 = Convert.ToInt32(codeString.Substring(i + 2, 2), 16);
								num = num2;
								if (num <= 255)
								{
									list.Add(num);
									i += 3;
									continue;
								}
							}
							catch
							{
							}
							throw new BarcodeException(14003, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14003]);
						}
						else
						{
							throw new BarcodeException(14003, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14003]);
						}
					}
					else if (codeString[i + 1] == '3')
					{
						// ~3 is accepted only as the very first value and without a
						// structured-append header; it becomes 234.
						if (list.Count == 0 && structured_append_position <= 1)
						{
							list.Add(234);
							i++;
						}
						else
						{
							throw new BarcodeException(14004, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14004]);
						}
					}
					else if (codeString[i + 1] == '5' || codeString[i + 1] == '6')
					{
						// ~5 and ~6 become 236 and 237 under the same first-position rule.
						if (list.Count == 0 && structured_append_position <= 1)
						{
							list.Add((codeString[i + 1] == '5') ? 236 : 237);
							i++;
						}
						else
						{
							throw new BarcodeException(14005, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14005]);
						}
					}
					else if (codeString[i + 1] == '~')
					{
						// ~~ adds a single literal '~' (126).
						list.Add(codeString[i + 1]);
						i++;
					}
					else
					{
						// For any other following character, the '~' is encoded on its own and the
						// next iteration handles that character.
						if (codeString[i + 1] != '7')
						{
							list.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(codeString.Substring(i, 1))));
							continue;
						}
						// ~7 plus six digits adds the 1002 marker. The number is stored in
						// extendedData under the marker's list index, which is also its index in
						// dataCodewords; for example ~7000003 stores 3.
						if (i + 7 < count && isNum(codeString[i + 2]) && isNum(codeString[i + 3]) && isNum(codeString[i + 4]) && isNum(codeString[i + 5]) && isNum(codeString[i + 6]) && isNum(codeString[i + 7]))
						{
							try
							{
								long num3 = long.Parse(codeString.Substring(i + 2, 6));
								list.Add(1002);
								extendedData.Add(list.Count - 1, num3);
								i += 7;
							}
							catch
							{
								throw new BarcodeException(14001, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14001]);
							}
						}
						else
						{
							throw new BarcodeException(14001, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14001]);
						}
					}
				}
				else
				{
					// A '~' as the last character is encoded literally.
					list.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(codeString.Substring(i, 1))));
				}
			}
			else
			{
				// Characters are converted one at a time, so a character that textEncoding turns
				// into several bytes adds several values.
				list.AddRange(Utilities.ToIntArray(textEncoding.GetBytes(codeString.Substring(i, 1))));
			}
		}
		dataCodewords = list.ToArray();
	}

	private void formatCodeString()
	{
		if (GetFormat() == DataMatrixFormat.AutoDMRE)
		{
			UseDmre = true;
		}
		encodeAllParts(GetText());
		if (dataCodewords == null)
		{
			throw new BarcodeException(10000);
		}
		int num3;
		int num = default(int);
		if (structured_append_position > 1)
		{
			// Structured-append header. For example, partition 2 with position 3 gives nibbles
			// 0001 and 1110, so the second codeword is 30. File id "1002" pads to "001002" and
			// gives 1 and 2.
			list_cw.Add(233);
			string binary = IntToBin(structured_total_partition - 1, 4, pad: true);
			string binary2 = IntToBin(17 - structured_append_position, 4, pad: true);
			list_cw.Add(Convert.ToInt32(binary + binary2, 2));
			string text = structured_append_file_id.PadLeft(6, '0');
			int num2 = int.Parse(text.Substring(0, 3));
			num3 = int.Parse(text.Substring(3, 3));
			num = num2;
			if (num >= 1 && num <= 254 && num3 >= 1 && num3 <= 254)
			{
				list_cw.Add(num);
				list_cw.Add(num3);
			}
			else
			{
				throw new BarcodeException(20000);
			}
		}
		// A leading 236, 237 or 234 is copied straight into list_cw when the text also starts with
		// the StringTable string paired with it. Raising total_data_cw then makes the encoder skip
		// it.
		if ((dataCodewords[0] == 236 && GetText().StartsWith(StringTable.GetCachedString(-809530029))) || (dataCodewords[0] == 237 && GetText().StartsWith(StringTable.GetCachedString(-809530022))) || (dataCodewords[0] == 234 && GetText().StartsWith(StringTable.GetCachedString(-809530079))))
		{
			if (dataCodewords[0] == 236)
			{
				list_cw.Add(236);
			}
			else if (dataCodewords[0] == 237)
			{
				list_cw.Add(237);
			}
			else
			{
				list_cw.Add(234);
			}
			total_data_cw++;
		}
		// FNC1 as the first item after any header escape is emitted here as 232 and skipped by the
		// encoder.
		if (dataCodewords.Length > total_data_cw && dataCodewords[total_data_cw] == 1001)
		{
			list_cw.Add(232);
			total_data_cw++;
		}
		// Appends the packed data codewords after any header already in list_cw.
		determinar_Codewords();
		if (list_cw.Count == 0)
		{
			throw new BarcodeException(15000);
		}
		// Auto formats pick the first row that fits. A fixed size that is too small becomes -1 and
		// raises 15000.
		if (format == -1 || format == -2)
		{
			format = ObtenerIndiceMatriz2(list_cw.Count);
		}
		else if (list_cw.Count > symbolInfo[format, 7])
		{
			format = -1;
		}
		if (format == -1)
		{
			throw new BarcodeException(15000);
		}
		GetProperties().Add(StringTable.GetCachedString(-809530072), (DataMatrixFormat)(format + 2));
		int num4 = symbolInfo[format, 7];
		// Unused capacity gets one plain 129, then 129 scrambled by Randomizar253 with the 1-based
		// position. For example, capacity 12 with 9 codewords adds 129 at position 10, then
		// Randomizar253(129, 11) and Randomizar253(129, 12).
		if (num4 > list_cw.Count)
		{
			list_cw.Add(129);
			if (num4 > list_cw.Count)
			{
				for (int i = list_cw.Count + 1; i <= num4; i++)
				{
					list_cw.Add(Randomizar253(129, i));
				}
			}
		}
		int num5 = symbolInfo[format, 8];
		Codewords = new int[num4 + num5];
		// 301 is passed to InitTables as the field polynomial for the Reed-Solomon arithmetic.
		num = 301;
		if (num5 > 0)
		{
			ReedSolomonEncoder reedSolomon = new ReedSolomonEncoder();
			reedSolomon.InitTables(num);
			int num6 = symbolInfo[format, 11];
			int num7 = symbolInfo[format, 9];
			int num8 = symbolInfo[format, 10];
			int[] array = new int[num5];
			// Block j takes every num6-th data codeword starting at j (HacerSecuencia) and gets
			// num8 error codewords. Those are written back at positions j, j+num6, and so on
			// within the error area.
			for (int j = 0; j < num6; j++)
			{
				// In the ten-block layout, the last two blocks take 155 data codewords instead of
				// the table value.
				if (num6 == 10 && j >= 8)
				{
					num7 = 155;
				}
				int[] array2 = new int[num7 + num8 + 1];
				int[] src = HacerSecuencia(j, num6);
				Array.Copy(src, array2, num7);
				reedSolomon.BuildGenerator(num8, 1);
				reedSolomon.Encode(ref array2, num7);
				// The block's error codewords are read from array2 starting right after its data,
				// at index src.Length.
				int num9 = src.Length;
				int num10 = j;
				// With ten blocks the error positions are rotated: blocks 0 to 7 start at offsets
				// 2 to 9, blocks 8 and 9 at offsets 0 and 1.
				if (num6 == 10)
				{
					if (j <= 7)
					{
						num10 = j + 2;
					}
					else
					{
						num10 = j - 8;
					}
				}
				for (int k = num10; k < num5; k += num6)
				{
					array[k] = array2[num9];
					num9++;
				}
			}
			Array.Copy(list_cw.ToArray(), Codewords, list_cw.Count);
			Array.Copy(array, 0, Codewords, list_cw.Count, array.Length);
		}
		// The grid size must be set before ColocarBits fills places, and Codewords must be
		// complete before AplicarMascara reads it.
		R = symbolInfo[format, 5];
		NC = symbolInfo[format, 6];
		places = new int[R * NC];
		ColocarBits();
		AplicarMascara();
		SymbolHeight = symbolInfo[format, 0];
		SymbolWidth = symbolInfo[format, 1];
		bitMatrix = new int[SymbolHeight, SymbolWidth];
		int num11 = symbolInfo[format, 2] + 2;
		num3 = symbolInfo[format, 3] + 2;
		int num12 = symbolInfo[format, 4];
		// Draws the fixed patterns: column 0 and the bottom row are solid, the top row is dark on
		// even columns, and the right column is dark on odd rows. When column 4 is above 1, the
		// inner lines between regions are added as well.
		for (int l = 0; l < SymbolHeight; l++)
		{
			for (int m = 0; m < SymbolWidth; m++)
			{
				if ((m % 2 == 0 && l % num3 == 0) || (m == SymbolWidth - 1 && l % 2 != 0) || m == 0)
				{
					bitMatrix[l, m] = 1;
				}
				if (num12 > 1)
				{
					if (m % 2 == 0 && m % num3 == 0)
					{
						bitMatrix[l, m] = 1;
					}
					if (l > 0 && l < SymbolHeight - 2 && l % num11 == 0)
					{
						bitMatrix[l - 1, m] = 1;
					}
					if (m > 0 && m % num3 == 0 && l % 2 != 0)
					{
						bitMatrix[l, m - 1] = 1;
					}
				}
				if (l == SymbolHeight - 1)
				{
					bitMatrix[l, m] = 1;
				}
			}
		}
		// Copies the mapping grid into bitMatrix from (1,1), inside the finder pattern. After each
		// region's data columns or rows, the target jumps by 3 to skip the two pattern lines; with
		// regions 14 wide, the column after 14 is 17. Cells holding 0 stay light and 1 is dark;
		// other cells take their bit from bits_idx.
		num11 -= 2;
		num3 -= 2;
		int num13 = 1;
		int num14 = 1;
		for (int n = 0; n < R; n++)
		{
			for (int num15 = 0; num15 < NC; num15++)
			{
				int num16 = places[n * NC + num15];
				if (num16 == 0)
				{
					bitMatrix[num13, num14] = 0;
				}
				else if (num16 == 1)
				{
					bitMatrix[num13, num14] = 1;
				}
				else if (bits_idx.ContainsKey(num16))
				{
					if (bits_idx[num16])
					{
						bitMatrix[num13, num14] = 1;
					}
					else
					{
						bitMatrix[num13, num14] = 0;
					}
				}
				if (num15 > 0 && (num15 + 1) % num3 == 0)
				{
					num14 += 3;
				}
				else
				{
					num14++;
				}
			}
			num14 = 1;
			if (n > 0 && (n + 1) % num11 == 0)
			{
				num13 += 3;
			}
			else
			{
				num13++;
			}
		}
	}

	/// <summary>
	/// Returns the first row whose capacity (column 7) is at least total_cw, or -1. Auto searches
	/// rows 0 to 29, AutoDMRE starts at row 30, and a fixed format searches the whole table. Rows
	/// with height different from width are skipped unless UseDmre is set.
	/// </summary>
	private int ObtenerIndiceMatriz2(int total_cw)
	{
		int result = -1;
		int num = symbolInfo.GetLength(0);
		int num2 = 0;
		if (format == -1)
		{
			num = 30;
		}
		else if (format == -2)
		{
			num2 = 30;
		}
		for (int i = num2; i < num; i++)
		{
			if (symbolInfo[i, 7] >= total_cw && (UseDmre || symbolInfo[i, 0] == symbolInfo[i, 1]))
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Packs dataCodewords from total_data_cw into list_cw, latching between modes as chosen. It
	/// then adds Base256 length fields and scrambling, and finally closes any C40, Text, X12 or
	/// EDIFACT buffer against the capacity of the size that would be chosen.
	/// </summary>
	private void determinar_Codewords()
	{
		int num = dataCodewords.Length;
		int[] array = new int[8];
		int[] array2 = new int[8];
		int[] array4 = new int[8];
		int[] array5 = new int[8];
		int[] array6 = null;
		bool flag2 = false;
		// One flag per list_cw entry, true for Base256 bytes. It starts with one false per header
		// codeword and must grow with every list_cw entry, because the Base256 pass uses the same
		// indices.
		List<bool> list = new List<bool>(new bool[list_cw.Count]);
		int i = total_data_cw;
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		if (extendedData.Count > 0)
		{
			encoding = DataMatrixEncoding.Ascii;
		}
		if (encoding == DataMatrixEncoding.C40)
		{
			curr_Mode = 2;
			list_cw.Add(230);
			list.Add(item: false);
		}
		else if (encoding == DataMatrixEncoding.Text)
		{
			curr_Mode = 3;
			list_cw.Add(239);
			list.Add(item: false);
		}
		else if (encoding == DataMatrixEncoding.Base256)
		{
			curr_Mode = 4;
			list_cw.Add(231);
			list.Add(item: false);
		}
		else if (encoding == DataMatrixEncoding.AnsiX12)
		{
			curr_Mode = 5;
			list_cw.Add(238);
			list.Add(item: false);
		}
		else if (encoding == DataMatrixEncoding.EDIFACT)
		{
			curr_Mode = 6;
			list_cw.Add(240);
			list.Add(item: false);
		}
		else
		{
			curr_Mode = 1;
		}
		// num6 holds the target mode. It is -1 for a fixed encoding, so no switch is ever chosen;
		// in Auto it holds the latest codewordChoice result.
		int num6 = ((encoding != DataMatrixEncoding.Auto) ? (-1) : 1);
		bool flag = false;
		// The mode blocks below are separate ifs, so a latch made in one block lets the later
		// block for the new mode consume input in the same pass.
		while (i < num)
		{
			if (curr_Mode == 1)
			{
				if (dataCodewords[i] == 1002)
				{
					// A 1002 marker is replaced by the codewords from long_to_twenty_one for its
					// stored number.
					int[] array7 = long_to_twenty_one(extendedData[i]);
					list_cw.AddRange(array7);
					i++;
					for (int j = 0; j < array7.Length; j++)
					{
						list.Add(item: false);
					}
				}
				else if (isNum((byte)dataCodewords[i]) && i + 1 < num && isNum((byte)dataCodewords[i + 1]))
				{
					// Two digits share one codeword worth 130 plus their value, so "47" gives 177.
					// This test comes before codewordChoice, so a digit pair always stays in
					// ASCII.
					list_cw.Add(130 + ((dataCodewords[i] - 48) * 10 + (dataCodewords[i + 1] - 48)));
					i += 2;
					list.Add(item: false);
				}
				else
				{
					if (encoding == DataMatrixEncoding.Auto)
					{
						num6 = codewordChoice(i);
					}
					if (num6 > -1 && num6 != 1)
					{
						switch (num6)
						{
						case 2:
							list_cw.Add(230);
							list.Add(item: false);
							break;
						case 3:
							list_cw.Add(239);
							list.Add(item: false);
							break;
						case 4:
							list_cw.Add(231);
							list.Add(item: false);
							break;
						case 5:
							list_cw.Add(238);
							list.Add(item: false);
							break;
						case 6:
							list_cw.Add(240);
							list.Add(item: false);
							break;
						}
						curr_Mode = num6;
					}
					else
					{
						// FNC1 gives 232. Values above 127 take 235 followed by the value minus
						// 127, so 200 gives 235 then 73. Others are value plus 1, so 'A' (65)
						// gives 66.
						if (dataCodewords[i] == 1001)
						{
							list_cw.Add(232);
							list.Add(item: false);
						}
						else if (dataCodewords[i] > 127)
						{
							list_cw.Add(235);
							list_cw.Add(dataCodewords[i] - 128 + 1);
							list.Add(item: false);
							list.Add(item: false);
						}
						else
						{
							list_cw.Add(dataCodewords[i] + 1);
							list.Add(item: false);
						}
						i++;
					}
				}
			}
			if (curr_Mode == 2)
			{
				// C40 asks for a new mode only when no values are buffered, so a switch never
				// splits a triple.
				if (num2 == 0 && encoding == DataMatrixEncoding.Auto && !flag)
				{
					num6 = codewordChoice(i);
				}
				if (num6 > -1 && num6 != 2)
				{
					list_cw.Add(254);
					num6 = 1;
					curr_Mode = num6;
					list.Add(item: false);
				}
				else
				{
					// A value the table lacks (above 127) is written as 1, 30 and then the code of
					// the value minus 128.
					array6 = lookup_c40(dataCodewords[i]);
					if (array6 == null)
					{
						array[num2] = 1;
						num2++;
						array[num2] = 30;
						num2++;
						array6 = lookup_c40(dataCodewords[i] - 128);
						array[num2] = array6[0];
						num2++;
					}
					else
					{
						array[num2] = array6[0];
						num2++;
					}
					if (array6.Length > 1)
					{
						array[num2] = array6[1];
						num2++;
					}
					// Every three buffered values pack into two codewords as 1600a+40b+c+1. For
					// example, "ABC" (14, 15, 16) gives 23017, written as 89 and 233. Eight slots
					// hold the extra values from multi-value characters.
					while (num2 >= 3)
					{
						int item = 1600 * array[0] + 40 * array[1] + array[2] + 1;
						list_cw.Add(item / 256);
						list_cw.Add(item % 256);
						list.Add(item: false);
						list.Add(item: false);
						array[0] = array[3];
						array[1] = array[4];
						array[2] = array[5];
						array[3] = array[6];
						array[4] = array[7];
						array[5] = 0;
						array[6] = 0;
						array[7] = 0;
						num2 -= 3;
						flag = false;
					}
					if (i + 1 == num && num2 >= 3)
					{
						int item2 = 1600 * array[0] + 40 * array[1] + array[2] + 1;
						list_cw.Add(item2 / 256);
						list_cw.Add(item2 % 256);
						list.Add(item: false);
						list.Add(item: false);
						array[0] = array[3];
						array[1] = array[4];
						array[2] = array[5];
						array[3] = array[6];
						array[4] = array[7];
						array[5] = 0;
						array[6] = 0;
						array[7] = 0;
						num2 -= 3;
						flag = false;
					}
					i++;
				}
			}
			if (curr_Mode == 3)
			{
				if (num3 == 0 && encoding == DataMatrixEncoding.Auto && !flag)
				{
					num6 = codewordChoice(i);
				}
				// In Text mode a 1002 marker forces a return to ASCII, where its codewords are
				// written.
				if (dataCodewords[i] == 1002)
				{
					num6 = 1;
				}
				if (num6 > -1 && num6 != 3)
				{
					list_cw.Add(254);
					num6 = 1;
					curr_Mode = num6;
					list.Add(item: false);
				}
				else
				{
					// Same buffering and packing as C40, but lookup_text has lowercase letters in
					// its basic set.
					array6 = lookup_text(dataCodewords[i]);
					if (array6 == null)
					{
						array2[num3] = 1;
						num3++;
						array2[num3] = 30;
						num3++;
						array6 = lookup_text(dataCodewords[i] - 128);
						array2[num3] = array6[0];
						num3++;
					}
					else
					{
						array2[num3] = array6[0];
						num3++;
					}
					if (array6.Length > 1)
					{
						array2[num3] = array6[1];
						num3++;
					}
					while (num3 >= 3)
					{
						int item3 = 1600 * array2[0] + 40 * array2[1] + array2[2] + 1;
						list_cw.Add(item3 / 256);
						list_cw.Add(item3 % 256);
						list.Add(item: false);
						list.Add(item: false);
						array2[0] = array2[3];
						array2[1] = array2[4];
						array2[2] = array2[5];
						array2[3] = array2[6];
						array2[4] = array2[7];
						array2[5] = 0;
						array2[6] = 0;
						array2[7] = 0;
						num3 -= 3;
						flag = false;
					}
					if (i + 1 == num && num3 >= 3)
					{
						int item4 = 1600 * array2[0] + 40 * array2[1] + array2[2] + 1;
						list_cw.Add(item4 / 256);
						list_cw.Add(item4 % 256);
						list.Add(item: false);
						list.Add(item: false);
						array2[0] = array2[3];
						array2[1] = array2[4];
						array2[2] = array2[5];
						array2[3] = array2[6];
						array2[4] = array2[7];
						array2[5] = 0;
						array2[6] = 0;
						array2[7] = 0;
						num3 -= 3;
						flag = false;
					}
					i++;
				}
			}
			if (curr_Mode == 5)
			{
				int num7 = 0;
				if (num4 == 0 && encoding == DataMatrixEncoding.Auto && !flag)
				{
					num6 = codewordChoice(i);
				}
				if (num6 > -1 && num6 != 5)
				{
					list_cw.Add(254);
					num6 = 1;
					curr_Mode = num6;
					list.Add(item: false);
				}
				else
				{
					// X12 maps CR, '*', '>' and space to 0 to 3, digits to 4 to 13 and uppercase
					// letters to 14 to 39, then packs triples as in C40.
					if (dataCodewords[i] == 13)
					{
						num7 = 0;
					}
					else if (dataCodewords[i] == 42)
					{
						num7 = 1;
					}
					else if (dataCodewords[i] == 62)
					{
						num7 = 2;
					}
					else if (dataCodewords[i] == 32)
					{
						num7 = 3;
					}
					else if (dataCodewords[i] >= 48 && dataCodewords[i] <= 57)
					{
						num7 = dataCodewords[i] - 48 + 4;
					}
					else if (dataCodewords[i] >= 65 && dataCodewords[i] <= 90)
					{
						num7 = dataCodewords[i] - 65 + 14;
					}
					array4[num4] = num7;
					num4++;
					if (num4 >= 3)
					{
						int item5 = 1600 * array4[0] + 40 * array4[1] + array4[2] + 1;
						list_cw.Add(item5 / 256);
						list_cw.Add(item5 % 256);
						list.Add(item: false);
						list.Add(item: false);
						array4[0] = array4[3];
						array4[1] = array4[4];
						array4[2] = array4[5];
						array4[3] = array4[6];
						array4[4] = array4[7];
						array4[5] = 0;
						array4[6] = 0;
						array4[7] = 0;
						num4 -= 3;
						flag = false;
					}
					if (i + 1 == num && num4 >= 3)
					{
						int item6 = 1600 * array4[0] + 40 * array4[1] + array4[2] + 1;
						list_cw.Add(item6 / 256);
						list_cw.Add(item6 % 256);
						list.Add(item: false);
						list.Add(item: false);
						array4[0] = array4[3];
						array4[1] = array4[4];
						array4[2] = array4[5];
						array4[3] = array4[6];
						array4[4] = array4[7];
						array4[5] = 0;
						array4[6] = 0;
						array4[7] = 0;
						num4 -= 3;
						flag = false;
					}
					i++;
				}
			}
			if (curr_Mode == 6)
			{
				int num8 = 0;
				// EDIFACT asks for a new mode only when three values are buffered, so the value 31
				// used to leave the mode becomes the fourth value of a group.
				if (num5 == 3 && encoding == DataMatrixEncoding.Auto && !flag)
				{
					num6 = codewordChoice(i);
				}
				if (num6 > -1 && num6 != 6)
				{
					// Leaving EDIFACT adds the value 31 to the buffer instead of writing a 254
					// codeword.
					array5[num5] = 31;
					num5++;
					num6 = 1;
					curr_Mode = num6;
				}
				else
				{
					// Values 64 to 94 map to 0 to 30; values 32 to 63 keep their value.
					if (dataCodewords[i] >= 64 && dataCodewords[i] <= 94)
					{
						num8 = dataCodewords[i] - 64;
					}
					else if (dataCodewords[i] >= 32 && dataCodewords[i] <= 63)
					{
						num8 = dataCodewords[i];
					}
					array5[num5] = num8;
					num5++;
					i++;
				}
				// Four 6-bit values fill three bytes. For example, "ABCD" (1, 2, 3, 4) gives 4, 32
				// and 196.
				if (num5 >= 4)
				{
					list_cw.Add((byte)((array5[0] << 2) + ((array5[1] & 0x30) >> 4)));
					list_cw.Add((byte)(((array5[1] & 0xF) << 4) + ((array5[2] & 0x3C) >> 2)));
					list_cw.Add((byte)(((array5[2] & 0x3) << 6) + array5[3]));
					list.Add(item: false);
					list.Add(item: false);
					list.Add(item: false);
					array5[0] = array5[4];
					array5[1] = array5[5];
					array5[2] = array5[6];
					array5[3] = array5[7];
					array5[4] = 0;
					array5[5] = 0;
					array5[6] = 0;
					array5[7] = 0;
					num5 -= 4;
					flag = false;
				}
				if (i + 1 == num && num5 >= 4)
				{
					list_cw.Add((byte)((array5[0] << 2) + ((array5[1] & 0x30) >> 4)));
					list_cw.Add((byte)(((array5[1] & 0xF) << 4) + ((array5[2] & 0x3C) >> 2)));
					list_cw.Add((byte)(((array5[2] & 0x3) << 6) + array5[3]));
					list.Add(item: false);
					list.Add(item: false);
					list.Add(item: false);
					array5[0] = array5[4];
					array5[1] = array5[5];
					array5[2] = array5[6];
					array5[3] = array5[7];
					array5[4] = 0;
					array5[5] = 0;
					array5[6] = 0;
					array5[7] = 0;
					num5 -= 4;
					flag = false;
				}
			}
			if (curr_Mode == 4)
			{
				if (encoding == DataMatrixEncoding.Auto && !flag)
				{
					num6 = codewordChoice(i);
				}
				// Base256 copies bytes unchanged and flags them for the length and scrambling
				// pass; a fixed Base256 encoding never leaves this mode.
				if ((num6 > -1 && num6 == 4) || encoding == DataMatrixEncoding.Base256)
				{
					flag2 = true;
					list_cw.Add(dataCodewords[i]);
					i++;
					list.Add(item: true);
				}
				else
				{
					num6 = 1;
					curr_Mode = num6;
					flag = false;
				}
			}
			// Stops with 15000 once more than 1558 codewords exist.
			if (list.Count > 1558)
			{
				throw new BarcodeException(15000);
			}
		}
		if (flag2)
		{
			// Before each run of flagged bytes a length is inserted: one byte up to 249, otherwise
			// two bytes, so a run of 300 gets 250 and 50. The inserted entries are flagged too,
			// which keeps the scan from starting a new run at them.
			int count = list.Count;
			for (int k = 0; k < count; k++)
			{
				if (list[k] && (k == 0 || (k != 0 && !list[k - 1])))
				{
					int num9 = 0;
					while (num9 + k < count && list[num9 + k])
					{
						num9++;
					}
					if (num9 <= 249)
					{
						list_cw.Insert(k, num9);
						list.Insert(k, item: true);
						count++;
					}
					else
					{
						list_cw.Insert(k, num9 / 250 + 249);
						list_cw.Insert(k + 1, num9 % 250);
						list.Insert(k, item: true);
						list.Insert(k + 1, item: true);
						count += 2;
					}
				}
			}
			// Every Base256 byte, length fields included, is scrambled by Randomizar255 with its
			// 1-based position in list_cw.
			for (int num10 = 0; num10 < count; num10++)
			{
				if (list[num10])
				{
					list_cw[num10] = Randomizar255(list_cw[num10], num10 + 1);
				}
			}
		}
		// num11 is the count of values still buffered in the final mode. ASCII and Base256 leave
		// nothing to close.
		int num11 = -1;
		if (curr_Mode == 2)
		{
			num11 = num2;
		}
		else if (curr_Mode == 3)
		{
			num11 = num3;
		}
		else if (curr_Mode == 5)
		{
			num11 = num4;
		}
		else if (curr_Mode == 6)
		{
			num11 = num5;
		}
		if (curr_Mode != 2 && curr_Mode != 3 && curr_Mode != 5 && curr_Mode != 6)
		{
			return;
		}
		int num12 = 0;
		// Finds the size that would be chosen, adding room for the leftovers, so the closing
		// codewords can be fitted to the space that remains.
		int num13 = format;
		if (num13 == -1 || num13 == -2)
		{
			num13 = ObtenerIndiceMatriz2(list_cw.Count);
			if (num13 > -1 && num11 >= 1)
			{
				num13 = ObtenerIndiceMatriz2(list_cw.Count + num11);
			}
		}
		else if (list_cw.Count > symbolInfo[num13, 7])
		{
			num13 = ObtenerIndiceMatriz2(list_cw.Count);
			if (num13 > -1 && num11 >= 1)
			{
				num13 = ObtenerIndiceMatriz2(list_cw.Count + num11);
			}
		}
		if (num13 == -1)
		{
			throw new BarcodeException(15000);
		}
		num12 = symbolInfo[num13, 7];
		int num14 = num12 - list_cw.Count;
		// C40 and Text: a full symbol with nothing buffered needs nothing more. Two leftovers are
		// packed with a zero third value, and 254 follows when room remains. One leftover is
		// written as the last character in ASCII, after 254 when at least two codewords are free.
		// In any other case only 254 is added.
		if (curr_Mode == 2 || curr_Mode == 3)
		{
			if (num12 - list_cw.Count == 0 && num11 == 0)
			{
				return;
			}
			if (num12 - list_cw.Count >= 2 && num11 == 2)
			{
				int item7 = 1600 * array[0] + 40 * array[1] + 1;
				if (curr_Mode == 3)
				{
					item7 = 1600 * array2[0] + 40 * array2[1] + 1;
				}
				list_cw.Add(item7 / 256);
				list_cw.Add(item7 % 256);
				if (num12 - list_cw.Count > 0)
				{
					list_cw.Add(254);
				}
			}
			else
			{
				if (num12 - list_cw.Count >= 2 && num11 == 1)
				{
					list_cw.Add(254);
					list_cw.Add(dataCodewords[num - 1] + 1);
					return;
				}
				if (num12 - list_cw.Count == 1 && num11 == 1)
				{
					list_cw.Add(dataCodewords[num - 1] + 1);
					return;
				}
				list_cw.Add(254);
				return;
			}
		}
		else if (curr_Mode == 5)
		{
			// X12: when the room equals the leftovers, they are written as ASCII directly. With
			// more room, 254 comes first. With less room, nothing is added.
			if (num14 == num11)
			{
				if (num11 == 1)
				{
					list_cw.Add((byte)(dataCodewords[num - 1] + 1));
				}
				if (num11 == 2)
				{
					list_cw.Add((byte)(dataCodewords[num - 2] + 1));
					list_cw.Add((byte)(dataCodewords[num - 1] + 1));
				}
			}
			if (num14 <= num11)
			{
				return;
			}
			list_cw.Add(254);
			if (num11 == 1)
			{
				list_cw.Add((byte)(dataCodewords[num - 1] + 1));
			}
			if (num11 == 2)
			{
				list_cw.Add((byte)(dataCodewords[num - 2] + 1));
				list_cw.Add((byte)(dataCodewords[num - 1] + 1));
			}
		}
		else if (curr_Mode == 6)
		{
			// EDIFACT: with at most two codewords free, the leftovers are written as ASCII.
			// Otherwise they are packed together with the value 31. That gives 124 (31<<2), the 1
			// and 240 in the one-value case (31>>4 and (31&15)<<4), and the 7 and 192 in the
			// two-value case (31>>2 and (31&3)<<6).
			if (num14 <= 2)
			{
				if (num11 == 1)
				{
					list_cw.Add((byte)(dataCodewords[num - 1] + 1));
				}
				if (num11 == 2)
				{
					list_cw.Add((byte)(dataCodewords[num - 2] + 1));
					list_cw.Add((byte)(dataCodewords[num - 1] + 1));
				}
				return;
			}
			if (num11 == 0)
			{
				list_cw.Add(124);
			}
			if (num11 == 1)
			{
				list_cw.Add((byte)((array5[0] << 2) + 1));
				list_cw.Add(240);
			}
			if (num11 == 2)
			{
				list_cw.Add((byte)((array5[0] << 2) + ((array5[1] & 0x30) >> 4)));
				list_cw.Add((byte)(((array5[1] & 0xF) << 4) + 7));
				list_cw.Add(192);
			}
			if (num11 == 3)
			{
				list_cw.Add((byte)((array5[0] << 2) + ((array5[1] & 0x30) >> 4)));
				list_cw.Add((byte)(((array5[1] & 0xF) << 4) + ((array5[2] & 0x3C) >> 2)));
				list_cw.Add((byte)(((array5[2] & 0x3) << 6) + 31));
			}
		}
	}

	/// <summary>
	/// Scrambles a pad codeword by position. For example, 129 at position 10 adds 149*10 % 253 + 1
	/// = 226, giving 355; since that is above 254, the result is 101.
	/// </summary>
	private int Randomizar253(int cw, int pos)
	{
		int num = 149 * pos % 253 + 1;
		int num2 = cw + num;
		if (num2 <= 254)
		{
			return num2;
		}
		return num2 - 254;
	}

	/// <summary>
	/// Base256 scrambling, with the same form modulo 255. For example, 5 at position 1 adds 150,
	/// giving 155; sums above 255 wrap by subtracting 256.
	/// </summary>
	private int Randomizar255(int cw, int pos)
	{
		int num = 149 * pos % 255 + 1;
		int num2 = cw + num;
		if (num2 <= 255)
		{
			return num2;
		}
		return num2 - 256;
	}

	private bool isNum(char n)
	{
		return isNum((byte)n);
	}

	/// <summary>
	/// True only for the ASCII digits '0' to '9' (48 to 57).
	/// </summary>
	private bool isNum(byte n)
	{
		if (n >= 48)
		{
			return n <= 57;
		}
		return false;
	}

	/// <summary>
	/// True for CR, space, '*', '&gt;', digits and uppercase letters, the characters X12 can hold.
	/// </summary>
	private bool isc40(int c)
	{
		if (c != 13 && c != 32 && c != 42 && c != 62)
		{
			if (c >= 48 && c <= 57)
			{
				return true;
			}
			if (c >= 65 && c <= 90)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Binary text of num, left-padded to bits when pad is set; longer results are not cut. For
	/// example, (5, 4, true) gives "0101".
	/// </summary>
	private string IntToBin(int num, int bits, bool pad)
	{
		if (pad)
		{
			return Convert.ToString(num, 2).PadLeft(bits, '0');
		}
		return Convert.ToString(num, 2);
	}

	/// <summary>
	/// Writes 241 followed by one, two or three codewords depending on size. 3 gives 241, 4, and
	/// 1000 gives 241, 131, 112, because 873 = 3*254 + 111.
	/// </summary>
	private int[] long_to_twenty_one(long val)
	{
		if (val >= 0 && val <= 126)
		{
			return new int[2] { 241, (int)(val + 1) };
		}
		if (val >= 127 && val <= 16382)
		{
			return new int[3]
			{
				241,
				(int)(val - 127) / 254 + 128,
				(int)(val - 127) % 254 + 1
			};
		}
		return new int[4]
		{
			241,
			(int)(val - 16383) / 64516 + 192,
			(int)(val - 16383) / 254 % 254 + 1,
			(int)(val - 16383) % 254 + 1
		};
	}

	/// <summary>
	/// Stores codeword p's bit number at a grid cell. Negative rows or columns wrap to the far side
	/// with an extra shift that depends on R or NC, and rows at or past R wrap back to the top.
	/// </summary>
	private void module(int row, int col, int p, int bit)
	{
		if (row < 0)
		{
			row += R;
			col += 4 - (R + 4) % 8;
		}
		if (col < 0)
		{
			col += NC;
			row += 4 - (NC + 4) % 8;
		}
		if (row >= R)
		{
			row -= R;
		}
		places[row * NC + col] = 10 * p + bit;
	}

	/// <summary>
	/// Places the eight bits of codeword p in a block covering rows r-2 to r and columns c-2 to c:
	/// bit 1 at (r-2, c-2) and bit 8 at (r, c). Out-of-range cells wrap through module.
	/// </summary>
	private void ext_utah(int r, int c, int p)
	{
		module(r - 2, c - 2, p, 1);
		module(r - 2, c - 1, p, 2);
		module(r - 1, c - 2, p, 3);
		module(r - 1, c - 1, p, 4);
		module(r - 1, c, p, 5);
		module(r, c - 2, p, 6);
		module(r, c - 1, p, 7);
		module(r, c, p, 8);
	}

	/// <summary>
	/// Corner layout used by ColocarBits when the sweep reaches row R at column 0.
	/// </summary>
	private void s126p0(int p)
	{
		module(R - 1, 0, p, 1);
		module(R - 1, 1, p, 2);
		module(R - 1, 2, p, 3);
		module(0, NC - 2, p, 4);
		module(0, NC - 1, p, 5);
		module(1, NC - 1, p, 6);
		module(2, NC - 1, p, 7);
		module(3, NC - 1, p, 8);
	}

	/// <summary>
	/// Corner layout used at row R-2, column 0, when NC is not a multiple of 4.
	/// </summary>
	private void s12146p0(int p)
	{
		module(R - 3, 0, p, 1);
		module(R - 2, 0, p, 2);
		module(R - 1, 0, p, 3);
		module(0, NC - 4, p, 4);
		module(0, NC - 3, p, 5);
		module(0, NC - 2, p, 6);
		module(0, NC - 1, p, 7);
		module(1, NC - 1, p, 8);
	}

	/// <summary>
	/// Corner layout used at row R-2, column 0, when NC % 8 is 4.
	/// </summary>
	private void s13146p0(int p)
	{
		module(R - 3, 0, p, 1);
		module(R - 2, 0, p, 2);
		module(R - 1, 0, p, 3);
		module(0, NC - 2, p, 4);
		module(0, NC - 1, p, 5);
		module(1, NC - 1, p, 6);
		module(2, NC - 1, p, 7);
		module(3, NC - 1, p, 8);
	}

	/// <summary>
	/// Corner layout used at row R+4, column 2, when NC is a multiple of 8.
	/// </summary>
	private void s14146p0(int p)
	{
		module(R - 1, 0, p, 1);
		module(R - 1, NC - 1, p, 2);
		module(0, NC - 3, p, 3);
		module(0, NC - 2, p, 4);
		module(0, NC - 1, p, 5);
		module(1, NC - 3, p, 6);
		module(1, NC - 2, p, 7);
		module(1, NC - 1, p, 8);
	}

	/// <summary>
	/// Fills places by sweeping diagonals, alternately up-right and down-left, placing a codeword
	/// block at each free cell in order from codeword 1. The corner checks run before each sweep.
	/// If the bottom-right cell is still unset at the end, it and the cell diagonally above-left
	/// are made dark.
	/// </summary>
	private void ColocarBits()
	{
		int num = 1;
		int num2 = 4;
		int num3 = 0;
		do
		{
			if (num2 == R && num3 == 0)
			{
				int p = num;
				num = num + 1;
				s126p0(p);
			}
			if (num2 == R - 2 && num3 == 0 && NC % 4 != 0)
			{
				int p2 = num;
				num = num + 1;
				s12146p0(p2);
			}
			if (num2 == R - 2 && num3 == 0 && NC % 8 == 4)
			{
				s13146p0(num++);
			}
			if (num2 == R + 4 && num3 == 2 && NC % 8 == 0)
			{
				s14146p0(num++);
			}
			do
			{
				if (num2 < R && num3 >= 0 && places[num2 * NC + num3] == 0)
				{
					ext_utah(num2, num3, num++);
				}
				num2 -= 2;
				num3 += 2;
			}
			while (num2 >= 0 && num3 < NC);
			num2++;
			num3 += 3;
			do
			{
				if (num2 >= 0 && num3 < NC && places[num2 * NC + num3] == 0)
				{
					ext_utah(num2, num3, num++);
				}
				num2 += 2;
				num3 -= 2;
			}
			while (num2 < R && num3 >= 0);
			num2 += 3;
			num3++;
		}
		while (num2 < R || num3 < NC);
		if (places[R * NC - 1] == 0)
		{
			places[R * NC - 1] = (places[R * NC - NC - 2] = 1);
		}
	}

	/// <summary>
	/// Turns Codewords into bit lookups, most significant bit first. For example, codeword 2 with
	/// value 129 sets keys 21 and 28 to true and keys 22 to 27 to false.
	/// </summary>
	private void AplicarMascara()
	{
		int num = Codewords.Length;
		for (int i = 0; i < num; i++)
		{
			string binary = IntToBin(Codewords[i], 8, pad: true);
			for (int j = 0; j < 8; j++)
			{
				int key = (i + 1) * 10 + (j + 1);
				bits_idx.Add(key, binary[j] == '1');
			}
		}
	}

	/// <summary>
	/// Returns list_cw entries pr, pr+npr, pr+2*npr and so on, which form one interleaved block.
	/// </summary>
	private int[] HacerSecuencia(int pr, int npr)
	{
		List<int> list = new List<int>();
		for (int i = pr; i < list_cw.Count; i += npr)
		{
			list.Add(list_cw[i]);
		}
		return list.ToArray();
	}

	/// <summary>
	/// C40 values for one byte: a single value for space, digits and uppercase letters, and a set
	/// number plus a value for other characters. For example, 'a' gives 2, 1 and FNC1 gives 1, 27.
	/// Values above 127 return null.
	/// </summary>
	private int[] lookup_c40(int c)
	{
		int[] array = new int[1];
		if (c == 1001)
		{
			array = new int[2] { 1, 27 };
		}
		else if (c >= 48 && c <= 57)
		{
			array[0] = 4 + (c - 48);
		}
		else if (c >= 0 && c <= 31)
		{
			array = new int[2];
			array[0] = 0;
			array[1] = c;
		}
		else if (c >= 33 && c <= 47)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = c - 33;
		}
		else if (c >= 58 && c <= 64)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = 15 + (c - 58);
		}
		else if (c >= 91 && c <= 95)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = 22 + (c - 91);
		}
		else if (c == 96)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 0;
		}
		else if (c == 32)
		{
			array[0] = 3;
		}
		else if (c >= 65 && c <= 90)
		{
			array[0] = 14 + (c - 65);
		}
		else if (c >= 97 && c <= 122)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 1 + (c - 97);
		}
		else if (c >= 123 && c <= 127)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 27 + (c - 123);
		}
		else
		{
			array = null;
		}
		return array;
	}

	/// <summary>
	/// Same as lookup_c40 except that lowercase letters take single values and uppercase letters
	/// need set 2.
	/// </summary>
	private int[] lookup_text(int c)
	{
		int[] array = new int[1];
		if (c == 1001)
		{
			array = new int[2] { 1, 27 };
		}
		else if (c >= 48 && c <= 57)
		{
			array[0] = 4 + (c - 48);
		}
		else if (c >= 0 && c <= 31)
		{
			array = new int[2];
			array[0] = 0;
			array[1] = c;
		}
		else if (c >= 33 && c <= 47)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = c - 33;
		}
		else if (c >= 58 && c <= 64)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = 15 + (c - 58);
		}
		else if (c >= 91 && c <= 95)
		{
			array = new int[2];
			array[0] = 1;
			array[1] = 22 + (c - 91);
		}
		else if (c == 96)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 0;
		}
		else if (c == 32)
		{
			array[0] = 3;
		}
		else if (c >= 97 && c <= 122)
		{
			array[0] = 14 + (c - 97);
		}
		else if (c >= 65 && c <= 90)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 1 + (c - 65);
		}
		else if (c >= 123 && c <= 127)
		{
			array = new int[2];
			array[0] = 2;
			array[1] = 27 + (c - 123);
		}
		else
		{
			array = null;
		}
		return array;
	}

	/// <summary>
	/// Estimates the cost of encoding the rest of the data in each mode from pos onward. The
	/// current mode starts at 0 and the others carry a latch cost; each value adds its per-mode
	/// cost. After more than four values, a mode wins once its cost plus 1 beats every other. At
	/// the end of the data all costs are rounded up and the cheapest wins, with ASCII taking ties.
	/// </summary>
	private int codewordChoice(int pos)
	{
		int result = 0;
		float num = 1f / 24f;
		float num5;
		float num2;
		float num3;
		float num4;
		float num6;
		float num7;
		if (curr_Mode == 1)
		{
			num5 = 0f;
			num3 = 1f;
			num4 = 1f;
			num2 = 1f;
			num6 = 1f;
			num7 = 1.25f;
		}
		else
		{
			num5 = 1f;
			num3 = 2f;
			num4 = 2f;
			num2 = 2f;
			num6 = 2f;
			num7 = 2.25f;
		}
		switch (curr_Mode)
		{
		case 2:
			num3 = 0f;
			break;
		case 3:
			num4 = 0f;
			break;
		case 5:
			num2 = 0f;
			break;
		case 6:
			num6 = 0f;
			break;
		case 4:
			num7 = 0f;
			break;
		}
		int num8 = pos;
		int num9 = dataCodewords.Length;
		do
		{
			// For example, from ASCII with "AB" left, the rounded costs are ASCII 2, C40 3, Text
			// 4, X12 3, EDIFACT 3 and Base256 4. ASCII is at most 3 plus 1/24, so the result is 1.
			if (num8 == num9)
			{
				num5 = (float)Math.Ceiling(num5);
				num7 = (float)Math.Ceiling(num7);
				num6 = (float)Math.Ceiling(num6);
				num4 = (float)Math.Ceiling(num4);
				num2 = (float)Math.Ceiling(num2);
				num3 = (float)Math.Ceiling(num3);
				float num10 = num3;
				result = 2;
				if (num2 < num10 - num)
				{
					num10 = num2;
					result = 5;
				}
				if (num4 < num10 - num)
				{
					num10 = num4;
					result = 3;
				}
				if (num6 < num10 - num)
				{
					num10 = num6;
					result = 6;
				}
				if (num7 < num10 - num)
				{
					num10 = num7;
					result = 4;
				}
				if (num5 <= num10 + num)
				{
					result = 1;
				}
			}
			else
			{
				if (isNum((byte)dataCodewords[num8]))
				{
					num5 += 0.5f;
				}
				else if (dataCodewords[num8] > 127)
				{
					num5 = (float)Math.Ceiling(num5) + 2f;
				}
				else
				{
					num5 = (float)Math.Ceiling(num5) + 1f;
				}
				if (dataCodewords[num8] == 32 || isNum((byte)dataCodewords[num8]) || (dataCodewords[num8] >= 65 && dataCodewords[num8] <= 90))
				{
					num3 += 2f / 3f;
				}
				else if (dataCodewords[num8] > 127)
				{
					num3 += 8f / 3f;
				}
				else
				{
					num3 += 4f / 3f;
				}
				if (dataCodewords[num8] == 32 || isNum((byte)dataCodewords[num8]) || (dataCodewords[num8] >= 97 && dataCodewords[num8] <= 122))
				{
					num4 += 2f / 3f;
				}
				else if (dataCodewords[num8] > 127)
				{
					num4 += 8f / 3f;
				}
				else
				{
					num4 += 4f / 3f;
				}
				if (isc40(dataCodewords[num8]))
				{
					num2 += 2f / 3f;
				}
				else if (dataCodewords[num8] > 127)
				{
					num2 += 26f / 6f;
				}
				else
				{
					num2 += 20f / 6f;
				}
				if (dataCodewords[num8] >= 32 && dataCodewords[num8] <= 94)
				{
					num6 += 0.75f;
				}
				else if (dataCodewords[num8] > 127)
				{
					num6 += 17f;
				}
				else
				{
					num6 += 13f;
				}
				if (dataCodewords[num8] == 1001)
				{
					num6 += 13f;
				}
				if (dataCodewords[num8] == 1001 || dataCodewords[num8] == 1002)
				{
					num7 += 4f;
				}
				else
				{
					num7 += 1f;
				}
			}
			if (num8 > pos + 3)
			{
				if (num3 + 1f < num5 - num && num3 + 1f < num7 - num && num3 + 1f < num6 - num && num3 + 1f < num4 - num)
				{
					if (num3 < num2 - num)
					{
						result = 2;
					}
					// When C40 and X12 cost about the same, isExtendido decides between them.
					if (num3 >= num2 - num && num3 <= num2 + num)
					{
						if (isExtendido(num8))
						{
							result = 5;
						}
						else
						{
							result = 2;
						}
					}
				}
				if (num2 + 1f < num5 - num && num2 + 1f < num7 - num && num2 + 1f < num6 - num && num2 + 1f < num4 - num && num2 + 1f < num3 - num)
				{
					result = 5;
				}
				if (num4 + 1f < num5 - num && num4 + 1f < num7 - num && num4 + 1f < num6 - num && num4 + 1f < num2 - num && num4 + 1f < num3 - num)
				{
					result = 3;
				}
				if (num6 + 1f < num5 - num && num6 + 1f < num7 - num && num6 + 1f < num4 - num && num6 + 1f < num2 - num && num6 + 1f < num3 - num)
				{
					result = 6;
				}
				if (num7 + 1f <= num5 + num || (num7 + 1f < num6 - num && num7 + 1f < num4 - num && num7 + 1f < num2 - num && num7 + 1f < num3 - num))
				{
					result = 4;
				}
				if (num5 + 1f <= num7 + num && num5 + 1f <= num6 + num && num5 + 1f <= num4 + num && num5 + 1f <= num2 + num && num5 + 1f <= num3 + num)
				{
					result = 1;
				}
			}
			num8++;
		}
		while (result == 0);
		return result;
	}

	/// <summary>
	/// True when a CR, '*' or '&gt;' from p onward comes before the first character outside the X12
	/// set.
	/// </summary>
	private bool isExtendido(int p)
	{
		int num = 0;
		int num2 = 0;
		bool result = false;
		int num3 = dataCodewords.Length;
		for (int i = p; i < num3; i++)
		{
			if (num == 0 && !isc40(dataCodewords[i]))
			{
				num = i;
			}
			if (num2 == 0 && (dataCodewords[i] == 13 || dataCodewords[i] == 42 || dataCodewords[i] == 62))
			{
				num2 = i;
			}
		}
		if (num != 0 && num2 != 0 && num2 < num)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Reads two three-digit numbers from the first six characters, each of which must be 1 to 254.
	/// Any parse or length failure returns false.
	/// </summary>
	internal static bool IsValidDimensionPair(string dims)
	{
		bool result;
		try
		{
			int num = int.Parse(dims.Substring(0, 3));
			int num2 = int.Parse(dims.Substring(3, 3));
			result = num >= 1 && num <= 254 && num2 >= 1 && num2 <= 254;
		}
		catch
		{
			result = false;
		}
		return result;
	}

	public override bool IsExtended()
	{
		return true;
	}
}
