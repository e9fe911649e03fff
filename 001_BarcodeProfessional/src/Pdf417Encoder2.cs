/*
 * Turns the content string into a PDF417 symbol. The content is converted to bytes with a
 * configurable text encoding, then compacted into codewords by text, numeric or byte compaction,
 * or by a mixed encoding that Auto compares against each single mode. BuildCodewords then fixes
 * the row and column grid and puts a length descriptor in front. It adds 900 padding, an optional
 * macro block and error-correction codewords computed modulo 929. ResetShapes is the entry point:
 * it validates the content, resets the base shapes and calls LayoutRows, which calls
 * BuildCodewords and draws each row through the base class. The static tables and patterns must be
 * filled before any symbol is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;

internal class Pdf417Encoder2:BarcodeBase
{
	/// <summary>
	/// Indexed by error-correction level, then by term; ComputeErrorCorrection reads terms 0 to
	/// 2^(level+1)-1 of the chosen row.
	/// </summary>
	protected static int[][] ErrorCorrectionCoefficients;
	/// <summary>
	/// Three lookup tables, one per row cluster (0–2), each indexed by codeword value;
	/// GetClusterValue turns the entry into the string passed to AddPattern.
	/// </summary>
	protected static int[][] ClusterTables;
	/// <summary>
	/// Zero means "compute it". BuildCodewords writes back the sizes it chose, so a later build
	/// starts from the previous result rather than from 0.
	/// </summary>
	protected int Rows;
	protected int Columns;
	protected Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType Compaction;
	private Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection errorCorrection;
	/// <summary>
	/// Vertical position of the row being drawn; LayoutRows resets it to 0 and adds one bar height
	/// per row.
	/// </summary>
	protected double RowOffset;
	private bool truncated;
	/// <summary>
	/// Grid slots left after error correction, including the length descriptor that BuildCodewords
	/// inserts at index 0.
	/// </summary>
	private int dataCodewordCount;
	/// <summary>
	/// Boxed ints. After BuildCodewords it holds, in order, the descriptor, the compacted data, the
	/// 900 padding, any macro block and the error-correction codewords.
	/// </summary>
	protected System.Collections.ArrayList Codewords;
	/// <summary>
	/// Used twice: by IsCompactionValid, and by the Auto branch of BuildCodewords to decide whether
	/// text or numeric compaction may be tried.
	/// </summary>
	protected static string TextCompactionPattern;
	protected static string NumericCompactionPattern;
	internal static string InputValidationPattern;
	protected int MacroSegmentIndex;
	protected int MacroSegmentCount;
	protected System.Text.Encoding TextEncoding;
	/// <summary>
	/// Read as consecutive three-character groups, each parsed to one codeword by
	/// GetMacroOptionalCodewords.
	/// </summary>
	protected string MacroOptionalData=string.Empty;
	/// <summary>
	/// Feeds CalculateColumns. When it is 0 at build time, it becomes 0.5 for the column estimate,
	/// and the build may also widen the symbol to get under 90 rows.
	/// </summary>
	private double aspectRatio=0.5;
	protected string encodingName=ResourceStrings.GetString(-1988564014);
	/// <summary>
	/// Sub-mode left by the last EncodeText call (1 upper, 2 lower, 3 mixed, 4 punctuation);
	/// EncodeMixed resets it and passes it into consecutive text segments.
	/// </summary>
	private int textSubMode=1;
	public Pdf417Encoder2()
	{
		TextEncoding=System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
		RowOffset=0.0;
		Rows=0;
		Columns=0;
		Compaction=Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Auto;
		errorCorrection=Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection.Level2;
		truncated=false;
	}
	public string GetEncodingName()
	{
		return encodingName;
	}
	/// <summary>
	/// Tries the value as an encoding name, then as a numeric code page, then falls back to the
	/// default encoding. encodingName keeps the value passed in even when the fallback is used.
	/// </summary>
	public void SetEncodingName(string name)
	{
		encodingName=name;
		try
		{
			TextEncoding=System.Text.Encoding.GetEncoding(name);
		}
		catch
		{
			try
			{
				TextEncoding=System.Text.Encoding.GetEncoding(int.Parse(name));
			}
			catch
			{
				TextEncoding=System.Text.Encoding.GetEncoding(ResourceStrings.GetString(-1988564014));
			}
		}
	}
	public int GetRows()
	{
		return Rows;
	}
	public void SetRows(int rows)
	{
		Rows=rows;
	}
	public int GetColumns()
	{
		return Columns;
	}
	public void SetColumns(int columns)
	{
		Columns=columns;
	}
	public Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection GetErrorCorrection()
	{
		return errorCorrection;
	}
	public void SetErrorCorrection(Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection level)
	{
		errorCorrection=level;
	}
	public Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType GetCompaction()
	{
		return Compaction;
	}
	public void SetCompaction(Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType compaction)
	{
		Compaction=compaction;
	}
	public bool IsTruncated()
	{
		return truncated;
	}
	public void SetTruncated(bool value)
	{
		truncated=value;
	}
	public int GetRowCount()
	{
		return Rows;
	}
	public double GetAspectRatio()
	{
		return aspectRatio;
	}
	public void SetAspectRatio(double ratio)
	{
		aspectRatio=ratio;
	}
	public int GetMacroSegmentIndex()
	{
		return MacroSegmentIndex;
	}
	/// <summary>
	/// An out-of-range index is stored as 0 rather than rejected; 0–99998 fits the five digits that
	/// GetMacroSegmentCodewords pads to.
	/// </summary>
	public void SetMacroSegmentIndex(int index)
	{
		if(index<0||index>99998)
		{
			MacroSegmentIndex=0;
			return ;
		}
		MacroSegmentIndex=index;
	}
	public int GetMacroSegmentCount()
	{
		return MacroSegmentCount;
	}
	/// <summary>
	/// A count above 99999 becomes 0. BuildCodewords emits a macro block only when the count is
	/// above 0, so this turns the macro block off.
	/// </summary>
	public void SetMacroSegmentCount(int count)
	{
		if(count>99999)
		{
			MacroSegmentCount=0;
			return ;
		}
		MacroSegmentCount=count;
	}
	public string GetMacroOptionalData()
	{
		return MacroOptionalData;
	}
	/// <summary>
	/// Input that fails InputValidationPattern is replaced by a default value from the resources,
	/// not rejected.
	/// </summary>
	public void SetMacroOptionalData(string data)
	{
		if(System.Text.RegularExpressions.Regex.IsMatch(data,InputValidationPattern))
		{
			MacroOptionalData=data;
			return ;
		}
		MacroOptionalData=ResourceStrings.GetString(-1988563164);
	}
	/// <summary>
	/// Validation runs before base.ResetShapes, so an invalid value throws before any existing
	/// shapes are cleared.
	/// </summary>
	internal override void ResetShapes()
	{
		if(GetContent()==null||GetContent().Length==0)
		{
			throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if(!IsCompactionValid(GetContent()))
		{
			throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		LayoutRows();
	}
	/// <summary>
	/// Auto and Binary accept any content. If the compaction is not listed in the switch, the empty
	/// pattern is used, and it matches any input.
	/// </summary>
	public bool IsCompactionValid(string data)
	{
		if(Compaction==Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Auto||Compaction==Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Binary)
		{
			return true;
		}
		var pattern=string.Empty;
		switch(Compaction)
		{
			case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Text:
				pattern=TextCompactionPattern;
				break;
			case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Numeric:
				pattern=NumericCompactionPattern;
				break;
		}
		return System.Text.RegularExpressions.Regex.IsMatch(data,pattern);
	}
	/// <summary>
	/// Bar height is module width times wide ratio, the same for every row. Codewords are read in
	/// sequence, so with 5 columns the codewords at indices 5–9 fill row 2. BuildCodewords must run
	/// first, because it fixes Rows and Columns.
	/// </summary>
	protected virtual void LayoutRows()
	{
		RowOffset=0;
		SetBarHeight(GetModuleWidth()*GetWideRatio());
		if(!BuildCodewords())
		{
			throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_GEN_FAILED);
		}
		var index=0;
		// Rows are 1-based because GetCluster and both row indicators work with row-1.
		for(int row=1;row<=Rows;row++)
		{
			SetCursorX(0.0);
			AddPattern(ResourceStrings.GetString(-1988576145),ResourceStrings.GetString(-1988564143),GetBarHeight(),RowOffset);
			AddPattern(GetClusterValue(row,GetLeftRowIndicator(row)),ResourceStrings.GetString(-1988564143),GetBarHeight(),RowOffset);
			for(var column=0;column<Columns;column++)
			{
				AddPattern(GetClusterValue(row,(int)Codewords[index]),ResourceStrings.GetString(-1988564143),GetBarHeight(),RowOffset);
				index++;
			}
			// A truncated symbol drops the right row indicator and draws one different end pattern
			// instead of the normal stop pattern.
			if(!IsTruncated())
			{
				AddPattern(GetClusterValue(row,GetRightRowIndicator(row)),ResourceStrings.GetString(-1988564143),GetBarHeight(),RowOffset);
				AddPattern(ResourceStrings.GetString(-1988576130),ResourceStrings.GetString(-1988566614),GetBarHeight(),RowOffset);
			}
			else
			{
				AddPattern(ResourceStrings.GetString(-1988573241),ResourceStrings.GetString(-1988575354),GetBarHeight(),RowOffset);
			}
			RowOffset+=GetBarHeight();
		}
	}
	/// <summary>
	/// Returns false only for empty content. Every sizing or capacity problem throws a
	/// BarcodeException instead.
	/// </summary>
	protected virtual bool BuildCodewords()
	{
		if(GetContent()!=null&&GetContent().Length>0)
		{
			Codewords=new System.Collections.ArrayList();
			switch(Compaction)
			{
				case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Text:
					Codewords.AddRange(EncodeText(GetContent(),1));
					break;
				case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Numeric:
					// 902 is the latch into numeric compaction. EncodeNumeric does not emit a
					// latch itself, so the caller adds one.
					Codewords.Add(902);
					Codewords.AddRange(EncodeNumeric(GetContent(),false));
					break;
				case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Binary:
					Codewords.AddRange(EncodeBinary(GetContent()));
					break;
				default:
					Codewords.AddRange(EncodeMixed(GetContent(),1));
					System.Collections.ArrayList best;
					best=new System.Collections.ArrayList();
					best.AddRange(Codewords);
					// Auto keeps the mixed encoding unless a single mode is strictly shorter, so a
					// tie keeps the earlier result. The winner applies to this call only; Compaction
					// stays Auto.
					foreach(Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType candidate in System.Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType)))
					{
						Codewords.Clear();
						switch(candidate)
						{
							case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Text:
								// Text and Numeric are tried only when the whole content matches
								// their pattern; Binary is tried for any content.
								if(!System.Text.RegularExpressions.Regex.IsMatch(GetContent(),TextCompactionPattern))
									continue;
								Codewords.AddRange(EncodeText(GetContent(),1));
								break;
							case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Numeric:
								if(!System.Text.RegularExpressions.Regex.IsMatch(GetContent(),NumericCompactionPattern))
									continue;
								Codewords.Add(902);
								Codewords.AddRange(EncodeNumeric(GetContent(),false));
								break;
							case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Binary:
								Codewords.AddRange(EncodeBinary(GetContent()));
								break;
							case Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType.Auto:
								continue;
						}
						if(Codewords.Count<best.Count)
						{
							best.Clear();
							best.AddRange(Codewords);
						}
					}
					Codewords.Clear();
					Codewords.AddRange(best);
					break;
			}
			// This limit applies to the compacted data alone, before macro, descriptor, padding
			// and error correction are added; the 928 check below covers the full grid.
			if(Codewords.Count>925)
			{
				throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
			}
			var dataCount=Codewords.Count;
			var eccCount=GetErrorCorrectionCodewordCount(errorCorrection);
			// The reserved count matches what is appended later. For example, 3 covers the 928
			// marker plus the two codewords of the five-digit segment index, then one per three
			// optional-data characters, plus one for the 922 terminator on the last segment.
			if(MacroSegmentCount>0)
			{
				var macroCount=0;
				macroCount=3+MacroOptionalData.Length/3;
				if(MacroSegmentCount==MacroSegmentIndex+1)
				{
					macroCount++;
				}
				dataCount+=macroCount;
			}
			// Captured before aspectRatio may be replaced by 0.5, so the column-widening fallback
			// stays tied to what the caller set.
			var ratioIsZero=aspectRatio==0;
			// Out-of-range sizes are treated as unset: columns must be 1–30 and rows 3–90.
			Columns=Columns<1||Columns>30?0:Columns;
			Rows=Rows<3||Rows>90?0:Rows;
			if(Columns==0&&Rows==0)
			{
				if(Columns<1||Columns>30)
				{
					if(aspectRatio==0)
					{
						aspectRatio=0.5;
					}
					Columns=CalculateColumns(dataCount,eccCount,GetModuleWidth(),GetBarHeight());
				}
				// The extra 1 is the length descriptor. For example, 20 data and 8 error codewords
				// give total 29; with 4 columns that is 29/4 = 7 remainder 1, so 8 rows.
				var total=1+dataCount+eccCount;
				var rowCount=total/Columns;
				if(total%Columns!=0)
					rowCount++;
				if(rowCount<3)
					rowCount=3;
				if(rowCount>90)
				{
					if(ratioIsZero)
					{
						// Adds one column at a time, up to 30, until the row count drops to 90 or
						// fewer; reaching 30 without fitting is an overflow.
						for(var columnCount=Columns+1;columnCount<=30;columnCount++)
						{
							rowCount=total/columnCount;
							if(total%columnCount!=0)
								rowCount++;
							if(rowCount<=90)
							{
								Columns=columnCount;
								break;
							}
							if(columnCount==30)
							{
								throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
							}
						}
					}
					else
					{
						throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(15000,ResourceStrings.GetString(-1988576242));
					}
				}
				// Both sizes were 0 on entry to this branch, so Rows takes rowCount.
				if(rowCount>Rows)
				{
					Rows=rowCount;
				}
			}
			else if(GetColumns()!=0&&GetRowCount()==0)
			{
				SetRows(System.Math.Max(3,(int)System.Math.Ceiling((dataCount+eccCount+1)/(double)Columns)));
				if(Rows>90)
				{
					throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
				}
			}
			else if(GetColumns()==0&&GetRowCount()!=0)
			{
				SetColumns((int)System.Math.Ceiling((dataCount+eccCount+1)/(double)Rows));
				if(Columns>30)
				{
					throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
				}
			}
			else if((int)System.Math.Ceiling((dataCount+eccCount+1)/(double)Columns)>Rows)
			{
				throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(15000,ResourceStrings.GetString(-1988576287));
			}
			if(Rows*Columns>928)
			{
				throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW);
			}
			GetProperties().Add(ResourceStrings.GetString(-1988564061),Columns);
			GetProperties().Add(ResourceStrings.GetString(-1988564041),Rows);
			GetProperties().Add(ResourceStrings.GetString(-1988576349),aspectRatio);
			// For example, 5 columns by 6 rows with 8 error codewords leaves 22 slots for the
			// descriptor, data, padding and macro block.
			dataCodewordCount=Columns*Rows-eccCount;
			Codewords.Insert(0,dataCodewordCount);
			// Continuing the example, 22 - 20 - 1 = 1, so one 900 pad codeword is added. Padding
			// comes before the macro block because macro codewords were already counted in
			// dataCount.
			var padding=dataCodewordCount-dataCount-1;
			if(padding>0)
			{
				for(var i=0;i<padding;i++)
				{
					Codewords.Add(900);
				}
			}
			if(MacroSegmentCount>0)
			{
				Codewords.Add(928);
				Codewords.AddRange(GetMacroSegmentCodewords());
				var optionalCodewords=GetMacroOptionalCodewords();
				if(optionalCodewords!=null)
				{
					Codewords.AddRange(optionalCodewords);
				}
				if(MacroSegmentCount==MacroSegmentIndex+1)
				{
					Codewords.Add(922);
				}
			}
			// Error correction covers every codeword so far, including the length descriptor and
			// the macro block.
			var data=(int[])Codewords.ToArray(typeof(int));
			Codewords.AddRange(ComputeErrorCorrection(data,ErrorCorrectionCoefficients,GetErrorCorrectionCodewordCount(errorCorrection),(int)errorCorrection));
			return true;
		}
		return false;
	}
	/// <summary>
	/// Takes the positive root of 17r·c² + (73r−4)·c − N·h/w = 0 for the column count c, where r is
	/// the aspect ratio and N = data + error + 1. A root at or below 0.5 becomes 1; otherwise the
	/// root is rounded.
	/// </summary>
	private int CalculateColumns(int dataCount,int eccCount,double moduleWidth,double barHeight)
	{
		var ratio=aspectRatio;
		var columns=(-(73.0*ratio-4)+System.Math.Pow(System.Math.Pow(73.0*ratio-4,2.0)+68.0*ratio*((dataCount+1+eccCount)*barHeight/moduleWidth),0.5))/(34.0*ratio);
		return columns<=0.5?1:(int)System.Math.Round(columns,0);
	}
	/// <summary>
	/// The row picks one of the three cluster tables and the codeword indexes into it, so the same
	/// value draws differently on rows 1, 2 and 3.
	/// </summary>
	protected string GetClusterValue(int row,int codeword)
	{
		var value=ClusterTables[GetCluster(row)][codeword];
		return value.ToString();
	}
	/// <summary>
	/// Cycles 0, 1, 2 down the symbol: rows 1 and 4 use cluster 0, and row 2 uses cluster 1.
	/// </summary>
	private int GetCluster(int row)
	{
		return (row-1)%3;
	}
	/// <summary>
	/// Each group of three rows adds 30. Within a group, the value carries (Rows-1)/3, or the level
	/// times 3 plus (Rows-1)%3, or Columns-1. For example, with Rows=6, Columns=5 and level value
	/// 2, rows 1–4 give 1, 8, 4 and 31.
	/// </summary>
	private int GetLeftRowIndicator(int row)
	{
		var cluster=GetCluster(row);
		if(cluster==0)
		{
			return 30*((row-1)/3)+(Rows-1)/3;
		}
		else if(cluster==1)
		{
			return 30*((row-1)/3)+(int)errorCorrection*3+(Rows-1)%3;
		}
		else if(cluster==2)
		{
			return 30*((row-1)/3)+(Columns-1);
		}
		return 0;
	}
	/// <summary>
	/// Carries the same three quantities as the left indicator, rotated by one cluster: Columns-1
	/// is on cluster 0 here instead of cluster 2.
	/// </summary>
	private int GetRightRowIndicator(int row)
	{
		var cluster=GetCluster(row);
		if(cluster==0)
		{
			return 30*((row-1)/3)+(Columns-1);
		}
		else if(cluster==1)
		{
			return 30*((row-1)/3)+(Rows-1)/3;
		}
		else if(cluster==2)
		{
			return 30*((row-1)/3)+(int)errorCorrection*3+(Rows-1)%3;
		}
		return 0;
	}
	/// <summary>
	/// 2^(level+1) codewords; a level whose value is 2 gives 8.
	/// </summary>
	private int GetErrorCorrectionCodewordCount(Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection level)
	{
		return(int)System.Math.Pow(2.0,(int)level+1);
	}
	/// <summary>
	/// Printable ASCII 32–126 plus tab, line feed and carriage return: the bytes that text
	/// compaction is offered.
	/// </summary>
	private bool IsTextByte(byte value)
	{
		return value>=32&&value<=126||value==9||value==10||value==13;
	}
	private bool IsDigit(byte value)
	{
		return !(value<48||value>57);
	}
	/// <summary>
	/// Packs two sub-mode values (0–29) into one codeword in base 30; for example, 1 and 2 give 32.
	/// </summary>
	private int CombineTextValues(int high,int low)
	{
		return high*30+low;
	}
	protected int[] EncodeText(string text,int subMode)
	{
		return EncodeText(GetBytes(text),subMode);
	}
	/// <summary>
	/// Emits sub-mode values, adding latch or shift values whenever a byte is not in the current
	/// sub-mode, then pairs the values into codewords. The starting sub-mode comes from the caller,
	/// and the final one is stored in textSubMode.
	/// </summary>
	protected int[] EncodeText(byte[] data,int subMode)
	{
		System.Collections.ArrayList values=new System.Collections.ArrayList();
		var mode=subMode;
		var targetMode=-1;
		int index;
		for(index=0;index<data.Length;index++)
		{
			var current=data[index];
			var value=GetSubModeValue(current,mode);
			if(value>=0)
			{
				values.Add(value);
			}
			else
			{
				targetMode=GetSubMode(current);
				// A byte found in both mixed and punctuation, followed by a byte that fits the
				// current upper or lower sub-mode, is sent with a one-character punctuation shift
				// instead of a latch to mixed.
				if(targetMode==3)
				{
					if(IsPunctuation(current)&&index+1<data.Length)
					{
						switch(mode)
						{
							case 1:
								if(IsUpper(data[index+1]))
								{
									targetMode=4;
								}
								break;
							case 2:
								if(IsLower(data[index+1]))
								{
									targetMode=4;
								}
								break;
							default:
								break;
						}
					}
				}
				if(targetMode!=-1)
				{
					value=GetSubModeValue(current,targetMode);
					// Values 27–29 change meaning with the current sub-mode. 27 from lower and 29
					// to punctuation from upper or lower shift one character without changing
					// mode; all the others latch.
					switch(mode)
					{
						case 1:
							switch(targetMode)
							{
								case 2:
									values.Add(27);
									mode=targetMode;
									break;
								case 3:
									values.Add(28);
									mode=targetMode;
									break;
								case 4:
									values.Add(29);
									break;
							}
							break;
						case 2:
							switch(targetMode)
							{
								case 1:
									values.Add(27);
									break;
								case 3:
									values.Add(28);
									mode=targetMode;
									break;
								case 4:
									values.Add(29);
									break;
							}
							break;
						case 3:
							switch(targetMode)
							{
								case 1:
									values.Add(28);
									mode=targetMode;
									break;
								case 2:
									values.Add(27);
									mode=targetMode;
									break;
								case 4:
									// From mixed, 29 shifts one punctuation character, but if the
									// next byte also belongs to punctuation, 25 latches into
									// punctuation instead.
									var shift=29;
									if(index+1<data.Length&&GetSubMode(data[index+1])==targetMode)
									{
										shift=25;
										mode=targetMode;
									}
									values.Add(shift);
									break;
							}
							break;
						case 4:
							switch(targetMode)
							{
								// From punctuation, 29 returns to upper; reaching lower or mixed
								// takes a second value after it.
								case 1:
									values.Add(29);
									mode=targetMode;
									break;
								case 2:
									values.Add(29);
									values.Add(27);
									mode=2;
									break;
								case 3:
									values.Add(29);
									values.Add(28);
									mode=3;
									break;
								default:
									break;
							}
							break;
					}
					values.Add(value);
				}
			}
		}
		// An odd number of values gets a trailing 29 so the last pair is complete; for example,
		// "A" gives 0 and 29, which becomes codeword 29.
		if(values.Count%2!=0)
		{
			values.Add(29);
		}
		var result=new int[values.Count/2];
		index=0;
		for(var pair=0;pair<values.Count;pair+=2)
		{
			result[index]=CombineTextValues((int)values[pair],(int)values[pair+1]);
			index++;
		}
		textSubMode=mode;
		return result;
	}
	private byte[] GetBytes(string text)
	{
		return TextEncoding.GetBytes(text);
	}
	/// <summary>
	/// Keeps only the ASCII bytes '0'–'9', in order.
	/// </summary>
	private byte[] ExtractDigits(byte[] data)
	{
		System.Collections.ArrayList digits=new System.Collections.ArrayList();
		byte value=0;
		for(int i=0;i<data.Length;i++)
		{
			value=data[i];
			if(value>=48&&value<=57)
			{
				digits.Add(value);
			}
		}
		return(byte[])digits.ToArray(typeof(byte));
	}
	/// <summary>
	/// Returns -1 when the byte has no value in the requested sub-mode, which is how EncodeText
	/// detects that it must switch.
	/// </summary>
	private int GetSubModeValue(byte value,int subMode)
	{
		int result=-1;
		switch(subMode)
		{
			case 1:
				if(IsUpper(value))
				{
					result=GetUpperValue(value);
				}
				break;
			case 2:
				if(IsLower(value))
				{
					result=GetLowerValue(value);
				}
				break;
			case 3:
				if(IsMixed(value))
				{
					result=GetMixedValue(value);
				}
				break;
			case 4:
				if(IsPunctuation(value))
				{
					result=GetPunctuationValue(value);
				}
				break;
		}
		return result;
	}
	/// <summary>
	/// Checked in order upper, lower, mixed, punctuation. Space belongs to the first three, so it
	/// reports 1.
	/// </summary>
	private int GetSubMode(byte value)
	{
		if(IsUpper(value))
		{
			return 1;
		}
		if(IsLower(value))
		{
			return 2;
		}
		if(IsMixed(value))
		{
			return 3;
		}
		if(IsPunctuation(value))
		{
			return 4;
		}
		return-1;
	}
	private bool IsUpper(byte value)
	{
		return value>=65&&value<=90||value==32;
	}
	private bool IsLower(byte value)
	{
		return value>=97&&value<=122||value==32;
	}
	private bool IsMixed(byte value)
	{
		var character=(char)value;
		return ResourceStrings.GetString(-1988576325).IndexOf(character)>-1||value==32;
	}
	private bool IsPunctuation(byte value)
	{
		var character=(char)value;
		return ResourceStrings.GetString(-1988576421).IndexOf(character)>-1;
	}
	/// <summary>
	/// 'A'–'Z' map to 0–25; anything else accepted here (space) maps to 26.
	/// </summary>
	private int GetUpperValue(byte value)
	{
		return value>=65&&value<=90?value-65:26;
	}
	private int GetLowerValue(byte value)
	{
		return value>=97&&value<=122?value-97:26;
	}
	/// <summary>
	/// Digits map to 0–9, the listed symbols to 10–24, and anything else (space) to 26.
	/// </summary>
	private int GetMixedValue(byte value)
	{
		int digit;
		digit=value>=48&&value<=57?value-48:-1;
		if(digit>-1)
		{
			return digit;
		}
		switch(value)
		{
			case 38:
				return 10;
			case 13:
				return 11;
			case 9:
				return 12;
			case 44:
				return 13;
			case 58:
				return 14;
			case 35:
				return 15;
			case 45:
				return 16;
			case 46:
				return 17;
			case 36:
				return 18;
			case 47:
				return 19;
			case 43:
				return 20;
			case 37:
				return 21;
			case 42:
				return 22;
			case 61:
				return 23;
			case 94:
				return 24;
			default:
				return 26;
		}
	}
	private int GetPunctuationValue(byte value)
	{
		switch(value)
		{
			case 59:
				return 0;
			case 60:
				return 1;
			case 62:
				return 2;
			case 64:
				return 3;
			case 91:
				return 4;
			case 92:
				return 5;
			case 93:
				return 6;
			case 95:
				return 7;
			case 96:
				return 8;
			case 126:
				return 9;
			case 33:
				return 10;
			case 13:
				return 11;
			case 9:
				return 12;
			case 44:
				return 13;
			case 58:
				return 14;
			case 10:
				return 15;
			case 45:
				return 16;
			case 46:
				return 17;
			case 36:
				return 18;
			case 47:
				return 19;
			case 34:
				return 20;
			case 124:
				return 21;
			case 42:
				return 22;
			case 40:
				return 23;
			case 41:
				return 24;
			case 63:
				return 25;
			case 123:
				return 26;
			case 125:
				return 27;
			default:
				return 28;
		}
	}
	/// <summary>
	/// Reads six bytes as one base-256 number and writes it as five base-900 digits, most
	/// significant first. For example, bytes 0,0,0,0,0,1 give 0,0,0,0,1. The largest value,
	/// 256^6−1, is below 2^53, so the double arithmetic stays exact.
	/// </summary>
	private int[] EncodeBinaryGroup(byte[] group)
	{
		int[] result=new int[5];
		long number=(long)(group[0]*System.Math.Pow(256.0,5.0)+group[1]*System.Math.Pow(256.0,4.0)+group[2]*System.Math.Pow(256.0,3.0)+group[3]*System.Math.Pow(256.0,2.0)+group[4]*256+group[5]);
		for(int i=0;i<5;i++)
		{
			result[i]=(int)(number%900);
			number=number/900;
		}
		System.Array.Reverse(result);
		return result;
	}
	protected int[] EncodeBinary(string text)
	{
		return EncodeBinary(GetBytes(text));
	}
	/// <summary>
	/// The latch is 924 when the length is a multiple of 6 and 901 otherwise. Each full group of
	/// six bytes becomes five codewords, and leftover bytes become one codeword each, so 8 bytes
	/// give 901, five codewords and two raw bytes.
	/// </summary>
	protected int[] EncodeBinary(byte[] data)
	{
		System.Collections.ArrayList codewords=new System.Collections.ArrayList();
		int index;
		var encoded=0;
		if(data.Length%6==0)
		{
			codewords.Add(924);
		}
		else
		{
			codewords.Add(901);
		}
		int rest;
		if(data.Length>=6)
		{
			System.Collections.ArrayList group=new System.Collections.ArrayList();
			for(index=0;index<data.Length;index++)
			{
				group.Add(data[index]);
				if((index+1)%6==0)
				{
					codewords.AddRange(EncodeBinaryGroup((byte[])group.ToArray(typeof(byte))));
					group.Clear();
					encoded+=6;
				}
			}
		}
		if(data.Length-encoded>0)
		{
			for(rest=encoded;rest<data.Length;rest++)
			{
				codewords.Add((int)data[rest]);
			}
		}
		return(int[])codewords.ToArray(typeof(int));
	}
	protected int[] EncodeNumeric(string text,bool digitsOnly)
	{
		return EncodeNumeric(GetBytes(text),digitsOnly);
	}
	/// <summary>
	/// Digits are taken in chunks of up to 44, each encoded on its own; for example, 50 digits
	/// become a 44-digit chunk and a 6-digit chunk. Bytes are assumed to be ASCII digits, and no
	/// latch is added here.
	/// </summary>
	protected int[] EncodeNumeric(byte[] data,bool digitsOnly)
	{
		int offset;
		byte[] digits;
		if(digitsOnly)
		{
			digits=ExtractDigits(data);
		}
		else
		{
			digits=data;
		}
		if(digits.Length==0)
		{
			return null;
		}
		System.Collections.ArrayList codewords=new System.Collections.ArrayList();
		int length=digits.Length;
		int groupLength=0;
		for(offset=0;offset<length;offset+=44)
		{
			groupLength=length-offset<44?length-offset:44;
			var group=new byte[groupLength];
			System.Array.Copy(digits,offset,group,0,groupLength);
			codewords.AddRange(EncodeNumericGroup(group,false));
		}
		return(int[])codewords.ToArray(typeof(int));
	}
	/// <summary>
	/// Treats a leading 1 followed by the digits as one decimal number and converts it to base 900,
	/// most significant first, in floor(n/3)+1 codewords. For example, "123" builds 1123, which
	/// gives 1 and 223. The multiply and carry loops keep every cell below 900 after each digit.
	/// </summary>
	private int[] EncodeNumericGroup(byte[] data,bool digitsOnly)
	{
		int position;
		int[] result;
		byte[] digits;
		if(digitsOnly)
		{
			digits=ExtractDigits(data);
		}
		else
		{
			digits=data;
		}
		if(digits.Length==0)
		{
			return null;
		}
		result=new int[(int)System.Math.Floor((double)digits.Length/3)+1];
		var start=0;
		var last=digits.Length/3;
		result[start+last]=1;
		for(var i=0;i<digits.Length;i++)
		{
			position=last;
			for(;position>=0;position--)
			{
				result[start+position]*=10;
			}
			result[start+last]+=digits[i]-48;
			position=last;
			for(;position>0;position--)
			{
				result[start+position-1]+=result[start+position]/900;
				result[start+position]%=900;
			}
		}
		return result;
	}
	protected int[] EncodeMixed(string text,int subMode)
	{
		return EncodeMixed(GetBytes(text),subMode);
	}
	/// <summary>
	/// Greedy split. A run of 13 or more digits gets the numeric latch. A run of 5 or more text
	/// bytes uses text compaction, adding 900 unless already in text. Anything else is bytes: a
	/// single byte while in text uses shift 913, otherwise byte compaction is used. Here mode 1 is
	/// text, 2 bytes and 3 numeric; starting at 1 means no leading 900 is written.
	/// </summary>
	protected int[] EncodeMixed(byte[] data,int subMode)
	{
		int position;
		byte[] segment;
		System.Collections.ArrayList codewords=new System.Collections.ArrayList();
		var mode=subMode;
		textSubMode=1;
		int digitCount,textCount,binaryCount;
		int length=data.Length;
		segment=null;
		digitCount=0;
		textCount=0;
		binaryCount=0;
		for(position=0;position<length;)
		{
			digitCount=CountDigits(ref data,position);
			if(digitCount>=13)
			{
				codewords.Add(902);
				mode=3;
				textSubMode=1;
				segment=new byte[digitCount];
				System.Array.Copy(data,position,segment,0,digitCount);
				codewords.AddRange(EncodeNumeric(segment,false));
				position+=digitCount;
			}
			else
			{
				textCount=CountTextBytes(ref data,position);
				if(textCount>=5)
				{
					if(mode!=1)
					{
						codewords.Add(900);
						mode=1;
						textSubMode=1;
					}
					segment=new byte[textCount];
					System.Array.Copy(data,position,segment,0,textCount);
					// textSubMode carries over between text segments that are not interrupted, so
					// a second segment continues in the sub-mode the first one ended in.
					codewords.AddRange(EncodeText(segment,textSubMode));
					position+=textCount;
				}
				else
				{
					binaryCount=CountBinaryBytes(ref data,position);
					if(binaryCount==1&&mode==1)
					{
						codewords.Add(913);
						codewords.Add((int)data[position]);
					}
					else
					{
						mode=2;
						textSubMode=1;
						segment=new byte[binaryCount];
						System.Array.Copy(data,position,segment,0,binaryCount);
						codewords.AddRange(EncodeBinary(segment));
					}
					position+=binaryCount;
				}
			}
		}
		return(int[])codewords.ToArray(typeof(int));
	}
	/// <summary>
	/// Length of the run of ASCII digits starting at start; 0 when the first byte is not a digit.
	/// </summary>
	private int CountDigits(ref byte[] data,int start)
	{
		var length=data.Length;
		var count=0;
		for(int i=start;i<length;i++)
		{
			if(!IsDigit(data[i]))
			{
				break;
			}
			count++;
		}
		return count;
	}
	/// <summary>
	/// Counts consecutive text bytes but stops before a run of 13 digits, leaving it for numeric
	/// compaction; "AB" followed by 13 digits returns 2.
	/// </summary>
	private int CountTextBytes(ref byte[] data,int start)
	{
		var length=data.Length;
		var count=0;
		int digits=0;
		for(int i=start;i<length;i++)
		{
			if(!IsTextByte(data[i]))
			{
				break;
			}
			if(IsDigit(data[i]))
			{
				digits++;
			}
			else
			{
				digits=0;
			}
			count++;
			if(digits==13)
			{
				count-=13;
				break;
			}
		}
		return count;
	}
	/// <summary>
	/// Extends the byte run until 5 consecutive text bytes end in a non-digit, or 13 digits appear,
	/// and then backs off those bytes. For example, one byte 0x80 followed by "HELLO" returns 1.
	/// </summary>
	private int CountBinaryBytes(ref byte[] data,int start)
	{
		int count,digits,textBytes,i;
		var length=data.Length;
		count=0;
		textBytes=0;
		digits=0;
		for(i=start;i<length;i++)
		{
			count++;
			if(IsTextByte(data[i]))
			{
				textBytes++;
				if(IsDigit(data[i]))
				{
					digits++;
				}
				else
				{
					digits=0;
				}
			}
			else
			{
				textBytes=0;
				digits=0;
			}
			if(textBytes>=5&&digits==0)
			{
				count-=textBytes;
				break;
			}
			if(digits==13)
			{
				count-=13;
				break;
			}
		}
		return count;
	}
	/// <summary>
	/// Divides the data polynomial by the generator coefficients of the chosen level modulo 929,
	/// using result as the shift register. The remainder is then negated modulo 929 and reversed so
	/// the highest-degree codeword comes first. eccCount must not exceed the length of that
	/// coefficient row.
	/// </summary>
	public int[] ComputeErrorCorrection(int[] data,int[][] coefficients,int eccCount,int level)
	{
		int[] result;
		int term,i,count,index,complement,feedback,product;
		int row=level;
		count=eccCount;
		result=new int[count];
		feedback=0;
		product=0;
		complement=0;
		for(index=0;index<data.Length;index++)
		{
			feedback=(data[index]+result[count-1])%929;
			for(term=count-1;term>=0;term--)
			{
				product=feedback*coefficients[row][term]%929;
				complement=929-product;
				if(term==0)
				{
					result[term]=complement%929;
				}
				else
				{
					result[term]=(result[term-1]+complement)%929;
				}
			}
		}
		// Negation modulo 929: a nonzero x becomes 929 − x, and 0 stays 0.
		for(i=0;i<count;i++)
		{
			if(result[i]!=0)
			{
				result[i]=929-result[i];
			}
		}
		System.Array.Reverse(result);
		return result;
	}
	/// <summary>
	/// Each three-character group is parsed as one integer codeword; "001002" gives 1 and 2.
	/// Returns null for empty data, which BuildCodewords skips.
	/// </summary>
	protected int[] GetMacroOptionalCodewords()
	{
		if(MacroOptionalData!=null&&MacroOptionalData.Length>0)
		{
			var codewords=new int[MacroOptionalData.Length/3];
			var index=0;
			for(var position=0;position<MacroOptionalData.Length;position+=3)
			{
				codewords[index]=int.Parse(MacroOptionalData.Substring(position,3));
				index++;
			}
			return codewords;
		}
		return null;
	}
	/// <summary>
	/// The index is padded to five digits and numeric-compacted; for example, 7 becomes "00007",
	/// read as 100007, which gives 111 and 107.
	/// </summary>
	protected int[] GetMacroSegmentCodewords()
	{
		string segment=MacroSegmentIndex.ToString().PadLeft(5,'0');
		return EncodeNumeric(segment,false);
	}
	/// <summary>
	/// Returns true for any content; the real checks happen in ResetShapes through
	/// IsCompactionValid and in BuildCodewords.
	/// </summary>
	public override bool IsDataValid()
	{
		return true;
	}
}
