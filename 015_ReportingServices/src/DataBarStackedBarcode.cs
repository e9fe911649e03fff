/*
 * Lays out a stacked variant of the DataBar symbol. The encoded segment pattern is cut into rows
 * of segmentsPerRow/2 pairs at 49 modules per pair, and some rows are reversed or shifted. Each
 * pair of adjacent rows is separated by three one-module sub-rows derived from the rows above and
 * below. BuildSymbol drives the process, using BuildSeparatorPattern for separator rows and
 * ToRunLengths to turn rows into bar widths. reversedRows, filled while rows are cut, is read
 * later by BuildSeparatorPattern. An optional 2D composite component is stacked above the linear
 * rows with its own separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

internal sealed class DataBarStackedBarcode:DataBarBase
{
	/// <summary>
	/// Set per row in BuildSymbol; true where that row's modules were written right to left.
	/// </summary>
	private bool[] reversedRows;
	private int segmentsPerRow = 4;
	public int GetSegmentsPerRow()
	{
		return segmentsPerRow;
	}
	public void SetSegmentsPerRow(int value)
	{
		// Accepts only even values from 2 to 22; for example, 6 gives three pairs per row.
		if (value >= 2 && value <= 22 && value % 2 == 0)
		{
			segmentsPerRow = value;
			return;
		}
		throw new ArgumentOutOfRangeException("SegmentsPerRow", "It must be an even number ranging from 2 up to 22.");
	}
	protected override void BuildSymbol()
	{
		int i;
		normalizedData = Gs1BarcodeEncoder.NormalizeAiData(GetText());
		// stackedColumns is set before EncodeSegments so that encoding sees the row width.
		stackedColumns = segmentsPerRow;
		string source = EncodeSegments();
		string pattern = ToBitPattern(source, false);
		// Drops two modules from each end of the full pattern; each row gets its own two-module
		// ends further down.
		pattern = pattern.Substring(2, (pattern.Length-4));
		// This adjustment happens after encoding and changes the field itself, so later calls also
		// use 4.
		if ((hasLinkage == true) && ((segmentsPerRow == 2)))
		{
			segmentsPerRow = 4;
		}
		int pairsPerRow;
		pairsPerRow = segmentsPerRow/2;
		int rowCount;
		// The row count is the pair count divided by pairs per row, rounded up: 5 pairs at 2 pairs
		// per row gives 3 rows.
		rowCount = finderValues.Length/pairsPerRow;
		if ((((finderValues.Length%pairsPerRow)>0)))
		{
			rowCount+=1;
		}
		GetCache().Add("DataBarStackedRows", rowCount);
		reversedRows = new bool[rowCount];
		string[] rows;
		rows = new string[rowCount];
		bool shiftLastRow = false;
		// Each pair spans 15 finder modules plus two 17-module characters, 49 in all, so 4
		// segments per row means 98 modules per row.
		int rowLength = pairsPerRow*15+pairsPerRow*2*17;
		for (i = 0; i<rowCount; i++)
		{
			string row;
			bool isLast;
			// The last slice takes whatever modules remain; a row is also treated as last when the
			// remaining modules exactly fill it.
			if ((i*rowLength+rowLength)<pattern.Length)
			{
				row = pattern.Substring(i*rowLength, rowLength);
				isLast = false;
			}
			else
			{
				row = pattern.Substring(i*rowLength);
				isLast = true;
			}
			// With an even number of pairs per row, every second row is written reversed. A final
			// row holding an odd number of pairs is instead left forward and shifted one module
			// right by a leading light module.
			if ((pairsPerRow%2)==0&&(i+1)%2==0)
			{
				if (i == (rowCount-1))
				{
					if ((isLast&&((finderValues.Length-i*pairsPerRow)%2!=0)))
					{
						shiftLastRow = true;
					}
					else
					{
						row = UnitConversion.Reverse(row);
						reversedRows[i] = true;
					}
				}
				else
				{
					row = UnitConversion.Reverse(row);
					reversedRows[i] = true;
				}
			}
			// Even-numbered rows (counting from 1) start with 10 unless shifted, and other rows
			// start with 01; the end pair chosen below always begins with the opposite of the
			// row's last module.
			if (((i+1)%2 == 0)&&!shiftLastRow)
			{
				row = "10" + row;
			}
			else
			{
				row = "01" + row;
			}
			if (row.EndsWith("0"))
			{
				row+="10";
			}
			else
			{
				row+="01";
			}
			if (shiftLastRow)
			{
				row = "0" + row;
			}
			rows[i] = row;
		}
		double y = 0.0;
		// When the gap is nonzero it is added to box sizes and offsets, and the cases below decide
		// per module which edges to extend.
		double separatorHeight = GetModuleWidth();
		double gap = GetTrailingGap();
		for (i = 0; i<rowCount; i++)
		{
			int rowWidth;
			rowWidth = rows[i].Length;
			string runs = ToRunLengths(rows[i]);
			// The x cursor starts one module left of zero. Each digit in the run string is the
			// width of a dark run, and each '0' is one light module.
			SetCursorX(-GetModuleWidth());
			int k;
			for (k = 0; k<runs.Length; k++)
			{
				if (runs[k] >= '1')
				{
					bars.GetElements().Add(new BoundingBox(GetCursorX(), y, (GetModuleWidth()*((byte)runs[k]-48))+gap, GetBarWidth()));
					SetCursorX(GetCursorX()+(GetModuleWidth()*((byte)runs[k]-48)));
				}
				else
				{
					SetCursorX(GetCursorX()+GetModuleWidth());
				}
			}
			y+=GetBarWidth();
			if (i<(rowCount-1))
			{
				// Between rows, three one-module sub-rows are drawn: a top separator derived from
				// this row, a middle row alternating light and dark from column 4 to width-4, and
				// a bottom separator derived from the next row.
				string top = BuildSeparatorPattern(true, rows[i], i, false);
				SetCursorX(-GetModuleWidth());
				int m;
				for (m = 0; m<rowWidth; m++)
				{
					if (gap == 0.0)
					{
						AddModuleStyled(top[m] == '1', GetModuleWidth(), separatorHeight, y);
					}
					else
					{
						if (top[m] == '1')
						{
							// With a gap, a dark module followed by another dark one is not
							// widened, so only the last module of each run is extended.
							if (((m<(rowWidth-1))&&(top[m+1] == '1')))
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y-GetTrailingGap(), GetModuleWidth(), GetModuleWidth()+gap));
							}
							else
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y-GetTrailingGap(), GetModuleWidth()+gap, GetModuleWidth()+gap));
							}
						}
						SetCursorX(GetCursorX()+GetModuleWidth());
					}
				}
				y+=separatorHeight;
				// Starting three modules after the -1 origin puts the first middle module in
				// column 4.
				SetCursorX((4.0*GetModuleWidth())-GetModuleWidth());
				bool dark = false;
				// middle records the middle sub-row, with indices aligned to drawn columns, so the
				// bottom pass can tell which modules above it are dark.
				StringBuilder middle = new StringBuilder("00000");
				int n;
				for (n = 4; n<(rowWidth-4); n++)
				{
					if (gap == 0.0)
					{
						AddModuleStyled(dark, GetModuleWidth(), separatorHeight, y);
					}
					else
					{
						if (dark)
						{
							if (top[n] == '1')
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y, GetModuleWidth()+gap, GetModuleWidth()));
							}
							else
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y-gap, GetModuleWidth()+gap, GetModuleWidth()+gap));
							}
						}
						SetCursorX(GetCursorX()+GetModuleWidth());
					}
					dark = !dark;
					middle.Append(dark ? "1" : "0");
				}
				middle.Append("0000");
				y+=separatorHeight;
				// The shift flag is passed for the next row only when that row is the last one.
				string bottom = BuildSeparatorPattern(false, rows[i+1], i+1, (i+1) == (rowCount-1) ? shiftLastRow : false);
				SetCursorX(-GetModuleWidth());
				int q;
				for (q = 0; q<bottom.Length; q++)
				{
					if (gap == 0.0)
					{
						AddModuleStyled(bottom[q] == '1', GetModuleWidth(), separatorHeight, y);
					}
					else
					{
						if (bottom[q] == '1')
						{
							// These cases use the middle module above and the next bottom module
							// to decide whether each box is extended right, up, or both by the
							// gap.
							if (middle[q] == '1')
							{
								if (((q<(bottom.Length-1))&&(bottom[q+1] == '1')))
								{
									if (middle[q+1] == '1')
									{
										bars.GetElements().Add(new BoundingBox(GetCursorX(), y, GetModuleWidth(), GetModuleWidth()));
									}
									else
									{
										bars.GetElements().Add(new BoundingBox(GetCursorX(), y, GetModuleWidth()+gap, GetModuleWidth()));
										bars.GetElements().Add(new BoundingBox(GetCursorX()+GetModuleWidth()+gap, y-gap, Math.Abs(gap), GetModuleWidth()+gap));
									}
								}
								else
								{
									bars.GetElements().Add(new BoundingBox(GetCursorX(), y, GetModuleWidth()+gap, GetModuleWidth()));
								}
							}
							else if (((q<(bottom.Length-1))&&(bottom[q+1] == '1')))
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y-gap, GetModuleWidth(), GetModuleWidth()+gap));
							}
							else
							{
								bars.GetElements().Add(new BoundingBox(GetCursorX(), y-gap, GetModuleWidth()+gap, GetModuleWidth()+gap));
							}
						}
						SetCursorX(GetCursorX()+GetModuleWidth());
					}
				}
				y+=separatorHeight;
			}
		}
		if (GetShowCheck())
		{
			if (System.Text.RegularExpressions.Regex.IsMatch(GetText(), "[Ê-Í]"))
			{
				SetResult(Gs1BarcodeEncoder.RestoreParentheses(GetText().Replace("È", "")));
			}
			else
			{
				SetResult(Gs1BarcodeEncoder.FormatAiString(GetText()));
			}
		}
		if ((CompositeMode>0))
		{
			BarcodeEncoder composite = null;
			// Mode 1 tries a PDF417 component; any exception from it switches to mode 2, and a
			// BinaryMicroPdf417Encoder is built instead.
			if ((CompositeMode == 1))
			{
				try
				{
					composite = new Pdf417Encoder { SecurityLevel = GetCompositeSecurityLevel() };
					composite.SetText(compositeData);
					composite.SetModuleWidth(GetModuleWidth());
					composite.SetWideRatio(GetWideRatio());
					composite.Initialize();
					if ((composite.GetCache().Count>0))
					{
						// The composite's cache entries are copied into this encoder's cache.
						foreach (object key in composite.GetCache().Keys)
						{
							GetCache().Add(key, composite.GetCache()[key]);
						}
					}
				}
				catch
				{
					CompositeMode = 2;
				}
			}
			if (CompositeMode == 2)
			{
				composite = new BinaryMicroPdf417Encoder { encodingMode = GetCompositeSecurityLevel() };
				composite.SetText(compositeData);
				composite.SetModuleWidth(GetModuleWidth());
				composite.SetWideRatio(GetWideRatio());
				composite.Initialize();
				if ((composite.GetCache().Count>0))
				{
					foreach (object key in composite.GetCache().Keys)
					{
						GetCache().Add(key, composite.GetCache()[key]);
					}
				}
			}
			if (((composite.GetOrCreateBars().GetElements().Count>0)))
			{
				string firstRow = rows[0];
				bool inFinder = false;
				ElementLayout linear = new ElementLayout();
				// Linear bars are moved aside, the composite is shifted one module right, and the
				// linear bars are placed below it. This leaves a one-module band at y =
				// compositeHeight for the separator drawn next.
				linear.GetElements().AddRange(GetOrCreateBars().GetElements());
				GetOrCreateBars().GetElements().Clear();
				Point2D compositeSize = composite.GetOrCreateBars().ComputeBounds();
				linear.ComputeBounds();
				double moduleWidth;
				moduleWidth = GetModuleWidth();
				double compositeHeight;
				compositeHeight = compositeSize.GetY();
				for (i = 0; i<composite.GetOrCreateBars().GetElements().Count; i++)
				{
					BoundingBox box = composite.GetOrCreateBars().GetElements()[i];
					box.set_X(box.get_X()+moduleWidth);
					composite.GetOrCreateBars().GetElements()[i] = box;
				}
				GetOrCreateBars().GetElements().AddRange(composite.GetOrCreateBars().GetElements());
				for (i = 0; i<linear.GetElements().Count; i++)
				{
					BoundingBox box = linear.GetElements()[i];
					box.set_Y(box.get_Y()+(compositeHeight+moduleWidth));
					linear.GetElements()[i] = box;
				}
				GetOrCreateBars().GetElements().AddRange(linear.GetElements());
				double x;
				x = 3.0*moduleWidth;
				int finderStart;
				finderStart = -1;
				// The composite separator is derived from the first row between columns 4 and
				// width-4, and light modules become dark boxes. The exception is the 15 modules
				// after each finder start (column 19, then every 49), where only the first, third
				// and following alternate modules of each light run are filled.
				for (i = 4; i<(firstRow.Length-4); i++)
				{
					if ((((i-19)%49)==0))
					{
						finderStart = i;
					}
					if (i>18&&(i-finderStart)<=15)
					{
						if ((firstRow[i] == '0')&&(firstRow[i-1] == '1'))
						{
							inFinder = true;
						}
						if (firstRow[i] == '0')
						{
							if (inFinder)
							{
								GetOrCreateBars().GetElements().Add(new BoundingBox(x, compositeHeight, moduleWidth, moduleWidth, true));
							}
						}
						if (firstRow[i] == '0')
						{
							inFinder = !inFinder;
						}
					}
					else if (firstRow[i] == '0')
					{
						GetOrCreateBars().GetElements().Add(new BoundingBox(x, compositeHeight, moduleWidth, moduleWidth, true));
					}
					x+=moduleWidth;
				}
			}
		}
	}
	/// <summary>
	/// Returns the separator for one row as a 0/1 string of the same length, working on the row in
	/// forward order. Modules outside finder ranges are complemented. Inside a 13-module finder
	/// range, dark modules become light, and light modules alternate dark and light, restarting
	/// with dark after each dark module. Finally the first and last four modules are forced light,
	/// and the result is reversed back if the row was reversed.
	/// </summary>
	private string BuildSeparatorPattern(bool isTop, string row, int rowIndex, bool shifted)
	{
		int i;
		StringBuilder result;
		int finderStart;
		int k;
		int pairIndex;
		string source;
		bool reversed;
		pairIndex = (rowIndex)*(segmentsPerRow/2);
		reversed = reversedRows[rowIndex];
		if (reversed)
		{
			source = UnitConversion.Reverse(row);
		}
		else
		{
			source = row;
		}
		result = new StringBuilder();
		int length;
		length = source.Length;
		// Only the first pair's finder value picks the start: 19 if it is 1, otherwise 21, plus 1
		// for a shifted row. Later finders are taken as 49 modules apart.
		finderStart = ((finderValues[pairIndex] == 1 ? 19 : 21)+(shifted ? 1 : 0));
		int finderEnd;
		finderEnd = finderStart+12;
		bool alternate;
		alternate = true;
		for (i = 0; i<length; i++)
		{
			if ((i<finderStart)||(i>finderEnd))
			{
				result.Append(source[i] == '1' ? '0' : '1');
				// Passing a finder moves the next range 49 modules on. Once the pairs run out the
				// end stays fixed, so every later module is simply complemented.
				if (i>finderEnd)
				{
					finderStart+=49;
					pairIndex+=1;
					if (pairIndex<finderValues.Length)
					{
						finderEnd = finderStart+12;
					}
				}
			}
			else if (source[i] == '1')
			{
				result.Append('0');
				alternate = true;
			}
			else
			{
				if (alternate)
				{
					result.Append('1');
				}
				else
				{
					result.Append('0');
				}
				alternate = !alternate;
			}
		}
		for (k = 0; k<4; k++)
		{
			result[k] = '0';
			result[(length-(k+1))] = '0';
		}
		if (reversed)
		{
			return UnitConversion.Reverse(result.ToString());
		}
		return result.ToString();
	}
	/// <summary>
	/// Encodes a 0/1 row as a string in which each dark run becomes its length in digits and each
	/// light module becomes '0'; for example, "110100" gives "20100". BuildSymbol reads one
	/// character per run, so runs are expected to be shorter than 10.
	/// </summary>
	private string ToRunLengths(string row)
	{
		StringBuilder builder;
		int count;
		int i;
		builder = new StringBuilder();
		count = 0;
		for (i = 0; i<row.Length; i++)
		{
			if (row[i] == '0')
			{
				if (count > 0)
				{
					builder.Append(count.ToString());
					count = 0;
				}
				builder.Append('0');
			}
			else
			{
				count+=1;
			}
		}
		if (count > 0)
		{
			builder.Append(count.ToString());
		}
		return builder.ToString();
	}
}
