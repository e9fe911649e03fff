/*
 * Turns the barcode text into a QR Code symbol and then into rectangles.
 * PreCalculateBarcodeDimensions drives the pipeline: it splits the parsed codes into mode segments
 * and packs them into a bit stream with mode headers and count fields. It then pads the stream,
 * splits it into Reed-Solomon blocks and interleaves them, and fills the square module matrix
 * ErrorCodewordCounts with fixed patterns, data bits, a mask and format bits. Auto encoding gets
 * its segments from the cost search in FindBestSegments through GetQrVersionMixMode, while a set
 * encoding uses the greedy walk in GetQrVersion; both return the same pair of parallel lists.
 * ResetElements is the entry point and calls DrawModules, which builds the matrix first and then
 * reads it back. Matrix cells hold integer codes: PlaceMask treats 0 and 1 as data and leaves the
 * higher codes (8, 16, 17, 32, 33, 64, 65, 129 and whatever the pattern helpers write) untouched.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Neodynamic.WPF;

internal partial class QrCodeBarcode : BarcodeDataParser
{
	/// <summary>
	/// Set to 0 at the start of DrawModules and increased by Ratio once per matrix row, so after
	/// drawing it equals SymbolSize * Ratio.
	/// </summary>
	private double oneModuleYCoord;

	/// <summary>
	/// Indexed by version; gives the total of data plus error correction codewords, which sets the
	/// length of BlockSizes.
	/// </summary>
	private static readonly int[] iMaxCodeWords;
	/// <summary>
	/// Indexed [error correction level, version]; gives the number of data bits a symbol holds,
	/// used for version choice, terminator, padding and the codeword limit.
	/// </summary>
	private static readonly int[,] rAvailableDataStreamBitCapacity;
	/// <summary>
	/// One row per version and level at index (version - 1) * 4 + level, each row made of triples:
	/// block count, data codewords per block, error correction codewords per block.
	/// </summary>
	private static readonly int[][] rQrCodeECCTable;
	/// <summary>
	/// Alignment pattern centre coordinates, seven slots per version, starting with version 2 at
	/// offset 0.
	/// </summary>
	private static readonly int[] rPattern;
	/// <summary>
	/// Indexed by version - 1; tells how many of the seven rPattern slots are used on each axis.
	/// </summary>
	private static readonly int[] rPatternCount;
	/// <summary>
	/// Fifteen-character bit strings indexed by level * 8 + mask index, written by AddFormatBits.
	/// </summary>
	private static readonly string[] rFormatInformation;
	/// <summary>
	/// With rFormatBitRow, the column and row of each of the 15 format bits in the first copy.
	/// </summary>
	private static readonly byte[] rFormatBitColumn;
	private static readonly byte[] rFormatBitRow;

	/// <summary>
	/// Auto asks for the smallest fitting version. PreCalculateBarcodeDimensions overwrites this
	/// field with the version it resolves, so GetVersion then reports the real version and a later
	/// render treats it as a set version.
	/// </summary>
	private QRCodeVersion qrVersion;
	/// <summary>
	/// Auto makes PlaceMask score all eight masks; any other value forces that single mask.
	/// </summary>
	private QRCodeMask qrMask;

	/// <summary>
	/// Indexed [level, version]; multiplied by rEccBlockCount to get the error correction codewords
	/// subtracted in GetDataCodeWordCount.
	/// </summary>
	private readonly byte[,] rEccCodeWordsPerBlock;
	private readonly byte[,] rEccBlockCount;


	public QRCodeVersion GetVersion()
	{
		return qrVersion;
	}


	public void SetVersion(QRCodeVersion version)
	{
		qrVersion = version;
	}


	public QRCodeMask GetMask()
	{
		return qrMask;
	}


	public void SetMask(QRCodeMask mask)
	{
		qrMask = mask;
	}


	/// <summary>
	/// The text check runs before base.ResetElements, so a null or empty text throws
	/// BarcodeException 10000 without the base reset being called.
	/// </summary>
	internal override void ResetElements()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
			throw new BarcodeException(10000);
		
		base.ResetElements ();

		DrawModules();
	}


	/// <summary>
	/// PreCalculateBarcodeDimensions must run first: it fills ErrorCodewordCounts and sets Version
	/// and SymbolSize to the side length, and the cell for row i and column j sits at i * Version +
	/// j.
	/// </summary>
	protected virtual void DrawModules() 
	{
		PreCalculateBarcodeDimensions ();

		oneModuleYCoord = 0;

		double myA = 0, myX = 0;

		myA = oneModuleYCoord;						

		// With no gap, each module that passes IsSupportedMode becomes one square of side Ratio at
		// (Ratio * j, Ratio * i).
		if (this.GetBarGap() == 0) 
		{
			for (int i = 0; i < this.SymbolSize; i++) 
			{
				for (int j = 0; j < this.Version; j++) 
				{
					int thisIsBar = ErrorCodewordCounts[i * this.Version + j];

					if (IsSupportedMode(thisIsBar))
					{
						AddRect(myX + this.Ratio * j,
						        myA + this.Ratio * i,
						        this.Ratio);
					}

				}

				oneModuleYCoord += this.Ratio;
			}

			return;
		}

		// With a gap g, every row is shifted by g, and the rectangle shape depends on the
		// neighbours above and to the right.
		myA += this.GetBarGap();

		int above, right, upperRight;

		int thatIsBar;

		for (int i = 0; i < this.SymbolSize; i++) 
		{
			for (int j = 0; j < this.Version; j++) 
			{
				thatIsBar = ErrorCodewordCounts[i * this.Version + j];

				if (IsSupportedMode(thatIsBar))
				{
					// Neighbours outside the matrix count as 0, which is then passed to
					// IsSupportedMode like any other cell value.
					above = (i > 0) ? ErrorCodewordCounts[(i-1) * this.Version + j] : 0;

					right = (j < this.Version-1) ? ErrorCodewordCounts[i * this.Version + j + 1] : 0;

					upperRight = (i > 0 && j < this.Version - 1) ? ErrorCodewordCounts[(i-1) * this.Version + j + 1] : 0 ;


					// With Ratio 10, g 2 and row 1, a plain square spans y 12 to 22. When the
					// module above fails IsSupportedMode, the rectangle starts at y 10 with height
					// 12, so it ends at the same bottom edge. When the module to the right fails,
					// the width grows by g. When both neighbours pass but the upper-right one
					// fails, the code adds a width-extended rectangle plus the corner strip drawn
					// below.
					if (!IsSupportedMode(above) && !IsSupportedMode(right))
					{
						//draw one square for above and right

						elements.GetItems().Add(new Rect2(myX + this.Ratio * j,	//x
						                            myA + this.Ratio * i - this.GetBarGap(), 	//y
						                            this.Ratio + this.GetBarGap(),	//width
						                            this.Ratio + this.GetBarGap() 	//height
						                            ));

					}
					else if(!IsSupportedMode(above) && IsSupportedMode(right))
					{
						//draw one square for above				

						elements.GetItems().Add(new Rect2(myX + this.Ratio * j, //x
						                            myA + this.Ratio * i - this.GetBarGap(), //y
						                            this.Ratio, //width
						                            this.Ratio + this.GetBarGap() //height
						                            ));

					}
					else if(IsSupportedMode(above) && !IsSupportedMode(right))
					{
						//draw one square for right			

						elements.GetItems().Add(new Rect2(myX + this.Ratio * j, 				//x
						                            myA + this.Ratio * i, 				//y
						                            this.Ratio + this.GetBarGap(), 	//width
						                            this.Ratio  											//height
						                            ));

					}
					else if(!IsSupportedMode(upperRight))
					{
						//draw two squares for right and upper right corner at once
						
						elements.GetItems().Add(new Rect2(myX + this.Ratio * j, 												//x
						                            myA + this.Ratio * i, 												//y
						                            this.Ratio + this.GetBarGap(), 	//width
						                            this.Ratio									//height
						                            ));

						// The corner strip sits just right of the widened rectangle, at x + Ratio
						// + g, raised by g like the cases with an empty cell above. Its width is
						// the absolute gap and its height is Ratio + g.
						elements.GetItems().Add(new Rect2(myX + this.Ratio * j + 
						                            this.Ratio + this.GetBarGap(), 	//x
						                            myA + this.Ratio * i - this.GetBarGap(), 	//y	
						                            Math.Abs(this.GetBarGap()), 													//width
						                            this.Ratio + this.GetBarGap()									//height
						                            ));
					}
					else
					{
						//draw normal square
						elements.GetItems().Add(new Rect2(myX + this.Ratio * j, 				//x
						                            myA + this.Ratio * i, 					//y
						                            this.Ratio, 											//width
						                            this.Ratio												//height
						                            ));
					}

				}

			}

			oneModuleYCoord = oneModuleYCoord + this.Ratio;

		}

	}


	/// <summary>
	/// Greedily walks ParsedCodes from the start, choosing a mode per run with GetEncodingID. It
	/// fills two parallel lists: bit widths and the values written with those widths. It returns
	/// the smallest version whose data capacity covers the stream, or the set version if that is
	/// larger, and puts that version's data bit capacity in eccBits.
	/// </summary>
	private QRCodeVersion GetQrVersion(out List<int> dataStreamModeIndicator, out List<int> dataStreamWordBitLen, out int eccBits)
	{
		int i;

		// A negative width is a placeholder for a segment's character count field, holding minus
		// the mode id (1 alphanumeric, 2 numeric, 3 byte, 4 kanji). Its partner entry holds the
		// count once the segment closes.
		List<int> rDataStreamModeIndicator = new List<int>();
		List<int> rDataStreamWordBitLen = new List<int>();

		int iWordTypeLength = 0;
		int idx0 = 0;
		int iDataLength = ParsedCodes.Length;
		int rSum = 0;
		int rLeastSignByte = 0;
		int rMostSignByte = 0;

		i = 0;

		// An ECI marker at the start writes the 4-bit mode value 7 (0111), then the designator.
		// Values up to 127 take a 1-bit 0 plus 7 bits, values up to 16383 take bits 10 plus 14
		// bits, and larger ones take 110 plus 21 bits. For example, 9 gives 0111, 0, 0001001.
		if (ParsedCodes[i] == -1002)
		{
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(7);

			if (EmbeddedNumbers[i] <= 127) 
			{
				rDataStreamModeIndicator.Add(1);
				rDataStreamWordBitLen.Add(0);
				rDataStreamModeIndicator.Add(7);
				rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
			}
			else if(EmbeddedNumbers[i] > 127 && EmbeddedNumbers[i] <= 16383) 
			{									
				rDataStreamModeIndicator.Add(2);
				rDataStreamWordBitLen.Add(2);
				rDataStreamModeIndicator.Add(14);
				rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
			}
			else
			{								
				rDataStreamModeIndicator.Add(3);
				rDataStreamWordBitLen.Add(6);
				rDataStreamModeIndicator.Add(21);
				rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
			}

			i++;
		}
		
		// A leading -1001 writes the 4-bit mode value 5 (0101) and is consumed here, so it is not
		// encoded as data.
		if (ParsedCodes[i] == -1001) 
		{
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(5);
			i++;
		}

		//choose encoding
		if (this.EncodingMode == QRCodeEncoding.Auto)
		{
			// GetEncodingID decides from the code at i and from whatever EmbeddedIndex holds on
			// entry.
			EmbeddedIndex = GetEncodingID(i);
		}
		else 
		{
			//User manually specifies encoding
			bool overrideEcnoding = false;

			// When the set mode cannot encode the first code, GetEncodingID picks one, and the
			// lines below write that choice back into EncodingMode. Later steps and later calls
			// therefore see the changed mode.
			if (this.EncodingMode == QRCodeEncoding.Numeric) 
			{
				//if not numeral
				if (!IsDecimalDigit(ParsedCodes[i])) 
				{
					EmbeddedIndex = GetEncodingID(i);
					overrideEcnoding = true;
				}
			}
			else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric) 
			{
				//if not AlphaNumeric encoding fails
				if (!IsCode39Char(ParsedCodes[i])) 
				{
					EmbeddedIndex = GetEncodingID(i);
					overrideEcnoding = true;
				}
			}
			else if (this.EncodingMode == QRCodeEncoding.Byte) 
			{						
				// Byte mode is overridden only when the first code is a Shift JIS value.
				if (IsShiftJisChar(ParsedCodes[i]))	
				{
					EmbeddedIndex = GetEncodingID(i);
					overrideEcnoding = true;
				}						
			}
			else if (this.EncodingMode == QRCodeEncoding.Kanji && !IsShiftJisChar(ParsedCodes[i])) 
			{
				EmbeddedIndex = GetEncodingID(i);
				overrideEcnoding = true;
			}

			//overrideEcnoding will be true if Text and TextEncoding do not match
			if (overrideEcnoding) 
			{
				if (EmbeddedIndex == 1) 
				{
					this.EncodingMode = QRCodeEncoding.AlphaNumeric;
				}
				else if (EmbeddedIndex == 3) 
				{
					this.EncodingMode = QRCodeEncoding.Byte;
				}
				else if (EmbeddedIndex == 4) 
				{
					this.EncodingMode = QRCodeEncoding.Kanji;
				}
				else if (EmbeddedIndex == 2) 
				{
					this.EncodingMode = QRCodeEncoding.Numeric;
				}
			}
		}

		// Checked in the order alphanumeric, byte, kanji, numeric; the first whose set mode or id
		// matches wins. It writes the 4-bit mode indicator (0010, 0100, 1000, 0001) and opens a
		// count placeholder.
		if (this.EncodingMode == QRCodeEncoding.AlphaNumeric || EmbeddedIndex == 1) 
		{
			EmbeddedIndex = 1;
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(2);
		}
		else if (this.EncodingMode == QRCodeEncoding.Byte || EmbeddedIndex == 3) 
		{
			EmbeddedIndex = 3;
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(4);
		}
		else if (this.EncodingMode == QRCodeEncoding.Kanji || EmbeddedIndex == 4) 
		{
			EmbeddedIndex = 4;
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(8);
		}
		else if (this.EncodingMode == QRCodeEncoding.Numeric || EmbeddedIndex == 2) 
		{
			EmbeddedIndex = 2;
			rDataStreamModeIndicator.Add(4);
			rDataStreamWordBitLen.Add(1);
		}

		rDataStreamModeIndicator.Add(-EmbeddedIndex);
		rDataStreamWordBitLen.Add(-1);

		// idx0 marks the placeholder of the open segment, which receives its count whenever the
		// mode changes.
		idx0 = rDataStreamWordBitLen.Count - 1;


		// The four mode blocks below are separate ifs. A code that ends one segment is handled in
		// the same pass only when the new id comes later in the order numeric, alphanumeric, byte,
		// kanji; otherwise it is handled on the next turn.
		while (i < iDataLength) 
		{
			// An ECI marker inside the stream closes the open segment, writes its own header and
			// opens a segment for the code that follows it.
			if (ParsedCodes[i] == -1002) 
			{
				rDataStreamModeIndicator[idx0] = -EmbeddedIndex;
				rDataStreamWordBitLen[idx0] = iWordTypeLength;
				iWordTypeLength = 0;

				rDataStreamModeIndicator.Add(4);
				rDataStreamWordBitLen.Add(7);

				if(EmbeddedNumbers[i] <= 127) 
				{									
					rDataStreamModeIndicator.Add(1);
					rDataStreamWordBitLen.Add(0);
					rDataStreamModeIndicator.Add(7);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
				}
				else if(EmbeddedNumbers[i] > 127 && EmbeddedNumbers[i] <= 16383) 
				{									
					rDataStreamModeIndicator.Add(2);
					rDataStreamWordBitLen.Add(2);
					rDataStreamModeIndicator.Add(14);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
				}
				else 
				{							
					rDataStreamModeIndicator.Add(3);
					rDataStreamWordBitLen.Add(6);
					rDataStreamModeIndicator.Add(21);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[i]);
				}

				i++;

				EmbeddedIndex = GetEncodingID(i);
				
				if (EmbeddedIndex == 1) 
				{
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(2);
				}
				else if (EmbeddedIndex == 3) 
				{
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(4);
				}
				else if (EmbeddedIndex == 4) 
				{
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(8);
				}
				else if (EmbeddedIndex == 2) 
				{
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(1);
				}

				rDataStreamModeIndicator.Add(-EmbeddedIndex);
				rDataStreamWordBitLen.Add(-1);

				idx0 = rDataStreamWordBitLen.Count - 1;
			}

			// Digits are packed three per 10 bits, two per 7 bits or one per 4 bits. For example,
			// 12345 becomes 123 in 10 bits, then 45 in 7 bits.
			if (EmbeddedIndex == 2) 
			{
				if (IsDecimalDigit(ParsedCodes[i])) 
				{
					if (i + 1 < iDataLength && IsDecimalDigit(ParsedCodes[i + 1])) 
					{
						if (i + 2 < iDataLength && IsDecimalDigit(ParsedCodes[i + 2])) 
						{
							//Numeric Triplet
							rDataStreamModeIndicator.Add(10);
							// Codes are character values, so subtracting 48 (the code of '0')
							// gives the digit.
							rDataStreamWordBitLen.Add((ParsedCodes[i] - 48) * 100 + (ParsedCodes[i + 1] - 48) * 10 + (ParsedCodes[i + 2] - 48));
							iWordTypeLength += 3;
							i += 3;
						}
						else
						{
							//Numeric Doublet
							rDataStreamModeIndicator.Add(7);
							rDataStreamWordBitLen.Add((ParsedCodes[i] - 48) * 10 + (ParsedCodes[i + 1] - 48));
							iWordTypeLength += 2;
							i += 2;
						}
					}
					else
					{
						//Numeric Singlet
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(ParsedCodes[i] - 48);
						iWordTypeLength++;
						i++;
					}
					
				}
				else 
				{
					// A non-digit closes the numeric segment with id -2 and its digit count, then
					// opens the mode GetEncodingID picks.
					rDataStreamModeIndicator[idx0] = -2;
					rDataStreamWordBitLen[idx0] = iWordTypeLength;
					iWordTypeLength = 0;

					EmbeddedIndex = GetEncodingID(i);
					
					if (EmbeddedIndex == 1) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(2);
					}
					else if (EmbeddedIndex == 3) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(4);
					}
					else if (EmbeddedIndex == 4) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(8);
					}
					else if (EmbeddedIndex == 2) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(1);
					}

					rDataStreamModeIndicator.Add(-EmbeddedIndex);
					rDataStreamWordBitLen.Add(-1);

					idx0 = rDataStreamWordBitLen.Count - 1;
				}
			}
			
			if (EmbeddedIndex == 1) 
			{
				// Under a set AlphaNumeric mode the segment continues while IsCode39Char holds.
				// Otherwise GetEncodingID may leave it, for instance for a long digit run.
				if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
				{
					//if not AlphaNumeric encoding fails
					if (!IsCode39Char(ParsedCodes[i])) 
					{
						EmbeddedIndex = GetEncodingID(i);
					}
				}
				else
				{
					EmbeddedIndex = GetEncodingID(i);
				}

				if (EmbeddedIndex == 1) 
				{
					if (i + 1 < iDataLength && IsCode39Char(ParsedCodes[i + 1])) 
					{
						rDataStreamModeIndicator.Add(11);
						// A pair is first index * 45 + second index in 11 bits; indexes 10 and 12
						// give 462. A lone trailing character takes 6 bits.
						rDataStreamWordBitLen.Add(GetCode39Index(ParsedCodes[i]) * 45 + GetCode39Index(ParsedCodes[i + 1]));
						iWordTypeLength += 2;
						i += 2;
					}
					else
					{
						rDataStreamModeIndicator.Add(6);
						rDataStreamWordBitLen.Add(GetCode39Index(ParsedCodes[i]));
						iWordTypeLength++;
						i++;
					}						
				}
				else 
				{							
					rDataStreamModeIndicator[idx0] = -1;
					rDataStreamWordBitLen[idx0] = iWordTypeLength;							
					iWordTypeLength = 0;
					
					EmbeddedIndex = GetEncodingID(i);
					
					if (EmbeddedIndex == 1) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(2);
					}
					else if (EmbeddedIndex == 3) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(4);
					}
					else if (EmbeddedIndex == 4) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(8);
					}
					else if (EmbeddedIndex == 2) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(1);
					}

					rDataStreamModeIndicator.Add(-EmbeddedIndex);
					rDataStreamWordBitLen.Add(-1);

					idx0 = rDataStreamWordBitLen.Count - 1;
				}
			}
			
			if (EmbeddedIndex == 3) 
			{						
				// Under a set Byte mode only a Shift JIS code leaves the segment. Each code takes
				// 8 bits, and -1001 is written as the value 29.
				if (this.EncodingMode == QRCodeEncoding.Byte)
				{
					if (IsShiftJisChar(ParsedCodes[i]))	
					{
						EmbeddedIndex = GetEncodingID(i);
					}
				}
				else
				{
					EmbeddedIndex = GetEncodingID(i);
				}

				if (EmbeddedIndex == 3) 
				{									
					rDataStreamModeIndicator.Add(8);
					rDataStreamWordBitLen.Add(ParsedCodes[i] == -1001 ? 29 : ParsedCodes[i]);
					iWordTypeLength++;
					i++;
				}
				else 
				{							
					rDataStreamModeIndicator[idx0] = -3;
					rDataStreamWordBitLen[idx0] = iWordTypeLength;							
					iWordTypeLength=0;
					
					EmbeddedIndex = GetEncodingID(i);
					
					if (EmbeddedIndex == 1) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(2);
					}
					else if (EmbeddedIndex == 3) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(4);
					}
					else if (EmbeddedIndex == 4) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(8);
					}
					else if (EmbeddedIndex == 2) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(1);
					}

					rDataStreamModeIndicator.Add(-EmbeddedIndex);
					rDataStreamWordBitLen.Add(-1);

					idx0 = rDataStreamWordBitLen.Count - 1;
				}
			}
			
			if (EmbeddedIndex == 4) 
			{
				if (this.EncodingMode == QRCodeEncoding.Kanji)
				{
					if (!IsShiftJisChar(ParsedCodes[i]))
					{
						EmbeddedIndex = GetEncodingID(i);
					}
				}
				else
				{
					EmbeddedIndex = GetEncodingID(i);
				}

				if (EmbeddedIndex == 4) 
				{
					rSum = ParsedCodes[i];

					// A Kanji value becomes 13 bits. Subtract 0x8140 for codes 0x8140 to 0x9FFC,
					// or 0xC140 otherwise, then compute high byte * 0xC0 + low byte. For example,
					// 0x935F becomes 0x121F, and 0x12 * 192 + 0x1F gives 3487.
					if (rSum >= 0x8140 && rSum <= 0x9ffc) 
					{
						//subtract 0x8140
						rSum = rSum - 0x8140;
					}
					else 
					{
						//subtract 0xC140
						rSum = rSum - 0xC140;
					}

					rLeastSignByte = rSum & 0x00ff;
					rMostSignByte = rSum >> 8;

					//multiply the most significant byte of result by 0xC0
					rDataStreamModeIndicator.Add(13);
					rDataStreamWordBitLen.Add(rMostSignByte * 192 + rLeastSignByte);

					iWordTypeLength++;
					i++;
				}
				else 
				{
					rDataStreamModeIndicator[idx0] = -4;
					rDataStreamWordBitLen[idx0] = iWordTypeLength;							
					iWordTypeLength=0;
					
					EmbeddedIndex = GetEncodingID(i);
					
					if (EmbeddedIndex == 1) 
					{								
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(2);
					}
					else if (EmbeddedIndex == 3) 
					{	
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(4);
					}
					else if (EmbeddedIndex == 4) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(8);
					}
					else if (EmbeddedIndex == 2) 
					{
						rDataStreamModeIndicator.Add(4);
						rDataStreamWordBitLen.Add(1);
					}

					rDataStreamModeIndicator.Add(-EmbeddedIndex);
					rDataStreamWordBitLen.Add(-1);

					idx0 = rDataStreamWordBitLen.Count - 1;
				}
			}
		}
		
		// Closes the last open segment with its count; its id was written when the segment was
		// opened.
		rDataStreamWordBitLen[idx0]=iWordTypeLength;

		int iNeededCapacity = 0;
		int iNumericCount = 0;
		int iAlphaNumericCount = 0;
		int iByteCount = 0;
		int iKanjiCount = 0;

		//compute data capacity
		for (i=0;i<rDataStreamModeIndicator.Count;i++) 
		{
			if (rDataStreamModeIndicator[i]<0) 
			{
				if (rDataStreamModeIndicator[i] == -2) 
				{
					iNeededCapacity += 10;
					iNumericCount++;
				}
				else if (rDataStreamModeIndicator[i] == -1) 
				{
					iNeededCapacity += 9;
					iAlphaNumericCount++;
				}
				else if (rDataStreamModeIndicator[i] == -3) 
				{
					iNeededCapacity += 8;
					iByteCount++;
				}
				else if (rDataStreamModeIndicator[i] == -4) 
				{
					iNeededCapacity += 8;
					iKanjiCount++;
				}

			}
			else
				iNeededCapacity += rDataStreamModeIndicator[i];
		}

		QRCodeVersion rVersion = QRCodeVersion.Auto;
		int eccType = (int)this.ErrorCorrectionLevel;
		int rVersionCapacity = 0;
		int iRQrCodeECCBytes = 0;
		
		// Versions 10 to 26 and 27 to 40 need longer count fields, so the extra bits per segment
		// are added for those ranges. For example, one numeric and one byte segment add 2 + 8 bits
		// at version 12. For versions 1 to 9 the extra stays 0.
		for (int z = 1; z <= 40; z++) 
		{
			if (z>=10 && z<=26) 
			{
				rVersionCapacity = iNumericCount * 2 + iAlphaNumericCount * 2 + iByteCount * 8 + iKanjiCount * 2;
			}
			else if (z>=27) 
			{
				rVersionCapacity = iNumericCount * 4 + iAlphaNumericCount * 4 + iByteCount * 8 + iKanjiCount * 4;
			}

			if (rAvailableDataStreamBitCapacity[eccType, z] >= iNeededCapacity + rVersionCapacity) 
			{
				iRQrCodeECCBytes = rAvailableDataStreamBitCapacity[eccType, z];
				rVersion = (QRCodeVersion)z;
				break;
			}
		}
		
		// No version up to 40 can hold the stream.
		if (rVersion == QRCodeVersion.Auto) 
		{
			throw new BarcodeException(15000);
		}

		// A set version smaller than the needed one fails; a larger set version is kept and its
		// capacity is used.
		if (qrVersion != QRCodeVersion.Auto && qrVersion < rVersion) 
		{
			throw new BarcodeException(15000);
		}

		if (rVersion <= qrVersion) 
		{
			rVersion = qrVersion;
		}
		
		qrVersion = rVersion;
		
		iRQrCodeECCBytes = rAvailableDataStreamBitCapacity[eccType, (int)qrVersion];

		dataStreamModeIndicator = rDataStreamModeIndicator;
		dataStreamWordBitLen = rDataStreamWordBitLen;
		eccBits = iRQrCodeECCBytes;

		return qrVersion;
	}
	
	
	/// <summary>
	/// Builds the same parallel lists as GetQrVersion from the segments chosen by FindBestSegments,
	/// consuming ParsedCodes in order through rCurChar. Returns Auto with empty lists when no
	/// version is reported.
	/// </summary>
	private QRCodeVersion GetQrVersionMixMode(out List<int> dataStreamModeIndicator, out List<int> dataStreamWordBitLen, out int eccBits)
	{
		int rCurChar;

		List<int> rDataStreamWordBitLen;
		List<int> rDataStreamModeIndicator;

		int rWordTypeLength;
		int rRawDataIdx;
		int rSum;
		int idx0;
		int rRawDataLength;
		int iVersion = -1;
		QRCodeVersion rVersion;
		int rLeastSignByte, rMostSignByte;

		// FindBestSegments throws when nothing fits up to version 40;
		// PreCalculateBarcodeDimensions turns that into BarcodeException 15000.
		List<SymbolInfo> rMixModeStreamElements = FindBestSegments(ParsedCodes, (int)this.ErrorCorrectionLevel, out iVersion);

		if (iVersion == -1)
		{
			dataStreamModeIndicator = new List<int>();
			dataStreamWordBitLen = new List<int>();
			eccBits = 0;
			return QRCodeVersion.Auto;
		}

		rVersion = (QRCodeVersion)iVersion;

		rDataStreamModeIndicator = new List<int>();
		rDataStreamWordBitLen = new List<int>();
		rWordTypeLength = 0;
		idx0 = 0;
		rCurChar = 0;
		rSum = 0;
		rLeastSignByte = 0;
		rMostSignByte = 0;
		// Reset so the ids below come only from the segments and not from earlier state.
		EmbeddedIndex = 0;

		foreach (SymbolInfo elem in rMixModeStreamElements)
		{
			// An ECI segment writes the same header and designator as in GetQrVersion, taking the
			// value stored for the current code position.
			if (elem.GetSymbology() == FieldVariant.ShortVariantE)
			{
				if (EmbeddedIndex > 0 && rWordTypeLength > 0)
				{
					rDataStreamModeIndicator[idx0] = -EmbeddedIndex;
					rDataStreamWordBitLen[idx0] = rWordTypeLength;
					rWordTypeLength = 0;
				}
				rDataStreamModeIndicator.Add(4);
				rDataStreamWordBitLen.Add(7);

				if (EmbeddedNumbers[rCurChar] <= 127)
				{
					rDataStreamModeIndicator.Add(1);
					rDataStreamWordBitLen.Add(0);
					rDataStreamModeIndicator.Add(7);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[rCurChar]);
				}
				else if (EmbeddedNumbers[rCurChar] > 127 && EmbeddedNumbers[rCurChar] <= 16383)
				{
					rDataStreamModeIndicator.Add(2);
					rDataStreamWordBitLen.Add(2);
					rDataStreamModeIndicator.Add(14);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[rCurChar]);
				}
				else
				{
					rDataStreamModeIndicator.Add(3);
					rDataStreamWordBitLen.Add(6);
					rDataStreamModeIndicator.Add(21);
					rDataStreamWordBitLen.Add(EmbeddedNumbers[rCurChar]);
				}
				rCurChar++;
			}
			else if (elem.GetSymbology() == FieldVariant.ShortVariantF)
			{
				// An FNC1-style segment writes the 4-bit value 5 and consumes its -1001 code.
				rDataStreamModeIndicator.Add(4);
				rDataStreamWordBitLen.Add(5);
				rCurChar++;
			}
			else
			{
				if (elem.GetSymbology() == FieldVariant.ShortVariantB)
				{
					// Segment kinds map to ids: ShortVariantB is alphanumeric, ShortVariantA
					// numeric, ShortVariantC byte and ShortVariantD kanji, each with its 4-bit
					// mode value.
					EmbeddedIndex = 1;
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(2);
				}
				else if (elem.GetSymbology() == FieldVariant.ShortVariantA)
				{
					EmbeddedIndex = 2;
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(1);
				}
				else if (elem.GetSymbology() == FieldVariant.ShortVariantC)
				{
					EmbeddedIndex = 3;
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(4);
				}
				else if (elem.GetSymbology() == FieldVariant.ShortVariantD)
				{
					EmbeddedIndex = 4;
					rDataStreamModeIndicator.Add(4);
					rDataStreamWordBitLen.Add(8);
				}

				rDataStreamModeIndicator.Add(-EmbeddedIndex);
				rDataStreamWordBitLen.Add(-1);
				idx0 = rDataStreamWordBitLen.Count - 1;

				// rRawDataIdx counts within the segment while rCurChar indexes ParsedCodes.
				// Grouping depends only on how many codes remain, so a 5-digit numeric segment
				// gives a triplet, then a doublet. No digit checks are needed because
				// ComputeSegmentModes puts only digits in numeric mode.
				for (rRawDataLength = elem.GetDataCount(), rRawDataIdx = 0; rRawDataIdx < rRawDataLength; rRawDataIdx++)
				{
					if (EmbeddedIndex == 2)
					{
						if (rRawDataIdx + 1 < rRawDataLength)
						{
							if (rRawDataIdx + 2 < rRawDataLength)
							{
								//Numeric Triplet
								rDataStreamModeIndicator.Add(10);
								rDataStreamWordBitLen.Add((ParsedCodes[rCurChar] - 48) * 100 + (ParsedCodes[rCurChar + 1] - 48) * 10 + (ParsedCodes[rCurChar + 2] - 48));
								rWordTypeLength += 3;
								rCurChar += 3;
								rRawDataIdx += 2;
							}
							else
							{
								//Numeric Doublet
								rDataStreamModeIndicator.Add(7);
								rDataStreamWordBitLen.Add((ParsedCodes[rCurChar] - 48) * 10 + (ParsedCodes[rCurChar + 1] - 48));
								rWordTypeLength += 2;
								rCurChar += 2;
								rRawDataIdx++;
							}
						}
						else
						{
							//Numeric Singlet
							rDataStreamModeIndicator.Add(4);
							rDataStreamWordBitLen.Add(ParsedCodes[rCurChar] - 48);
							rWordTypeLength++;
							rCurChar++;
						}
					}
					else if (EmbeddedIndex == 1)
					{
						if (rRawDataIdx + 1 < rRawDataLength)
						{
							rDataStreamModeIndicator.Add(11);
							rDataStreamWordBitLen.Add(GetCode39Index(ParsedCodes[rCurChar]) * 45 + GetCode39Index(ParsedCodes[rCurChar + 1]));
							rWordTypeLength += 2;
							rCurChar += 2;
							rRawDataIdx++;
						}
						else
						{
							rDataStreamModeIndicator.Add(6);
							rDataStreamWordBitLen.Add(GetCode39Index(ParsedCodes[rCurChar]));
							rWordTypeLength++;
							rCurChar++;
						}
					}
					else if (EmbeddedIndex == 3)
					{
						//Byte
						rDataStreamModeIndicator.Add(8);
						rDataStreamWordBitLen.Add(ParsedCodes[rCurChar] == -1001 ? 29 : ParsedCodes[rCurChar]);
						rWordTypeLength++;
						rCurChar++;
					}
					else if (EmbeddedIndex == 4)
					{
						rSum = ParsedCodes[rCurChar];

						if (rSum >= 0x8140 && rSum <= 0x9ffc)
						{
							//subtract 0x8140
							rSum = rSum - 0x8140;
						}
						else
						{
							//subtract 0xC140
							rSum = rSum - 0xC140;
						}

						rLeastSignByte = rSum & 0x00ff;
						rMostSignByte = rSum >> 8;

						//Kanji
						rDataStreamModeIndicator.Add(13);
						rDataStreamWordBitLen.Add(rMostSignByte * 192 + rLeastSignByte);
						rWordTypeLength++;
						rCurChar++;
					}

				}

				// After the segment's codes, its placeholder gets the mode id and count, and the
				// counter is cleared for the next segment.
				rDataStreamModeIndicator[idx0] = -EmbeddedIndex;
				rDataStreamWordBitLen[idx0] = rWordTypeLength;

				rWordTypeLength = 0;
			}
		}

		dataStreamModeIndicator = rDataStreamModeIndicator;
		dataStreamWordBitLen = rDataStreamWordBitLen;
		// Capacity is read for the version FindBestSegments chose; a larger set version is handled
		// by the caller.
		eccBits = rAvailableDataStreamBitCapacity[(int)this.ErrorCorrectionLevel, (int)rVersion];

		return rVersion;
	}

	
	private void PreCalculateBarcodeDimensions()
	{
		// PendingIndex gets the requested version before ParseData fills ParsedCodes.
		this.PendingIndex = (int)qrVersion;

		ParseData (this.GetText());

		if(this.ParsedCodes == null)
			throw new BarcodeException(10000);

		int i, j, moduleDim, iVersion, iWordTypeLength;				
		List<int> rDataStreamModeIndicator = new List<int>();					
		List<int> rDataStreamWordBitLen = new List<int>();

		int o1 = 0;
		int rQrCodeECCBytes = 0;
		int eccLevel = (int)this.ErrorCorrectionLevel;
		int iWordCapacityLimit = 0;

		// In Auto encoding, any exception from the segment search becomes BarcodeException 15000.
		// A set version must be at least the found one, and its own larger capacity then replaces
		// the found one.
		if (this.EncodingMode == QRCodeEncoding.Auto)
		{
			QRCodeVersion rVersion = QRCodeVersion.Auto;

			try
			{
				rVersion = GetQrVersionMixMode(out rDataStreamModeIndicator, out rDataStreamWordBitLen, out rQrCodeECCBytes);
			}
			catch (Exception)
			{
				throw new BarcodeException(15000);
			}

			if (rVersion == QRCodeVersion.Auto)
			{
				throw new BarcodeException(15000);
			}

			if (qrVersion == QRCodeVersion.Auto)
			{
				qrVersion = rVersion;
			}
			else
			{
				if (rVersion > qrVersion)
				{
					throw new BarcodeException(15000);
				}

				rQrCodeECCBytes = rAvailableDataStreamBitCapacity[eccLevel, (int)qrVersion];
			}
		}
		else 
		{
			// A set encoding uses the greedy walk, which applies the version checks itself.
			qrVersion = GetQrVersion(out rDataStreamModeIndicator, out rDataStreamWordBitLen, out rQrCodeECCBytes);
		}
		
		// Records the resolved version under a cached property key.
		GetProperties().Add(StringTable.GetCachedString(-809514136), qrVersion);

		iVersion = (int)qrVersion;
		
		//replace each mode marker by the length of its character count indicator
		for (i=0; i<rDataStreamModeIndicator.Count; i++) 
		{
			// This relies on placeholders being the only negative widths. For example, a numeric
			// count at version 12 becomes 12 bits.
			if (rDataStreamModeIndicator[i] < 0) 
			{
				if (rDataStreamModeIndicator[i] == -2) 
				{
					rDataStreamModeIndicator[i] = GetCountIndicatorLength(iVersion, 2);
				}
				else if (rDataStreamModeIndicator[i] == -1) 
				{
					rDataStreamModeIndicator[i] = GetCountIndicatorLength(iVersion, 1);
				}
				else if (rDataStreamModeIndicator[i] == -3) 
				{
					rDataStreamModeIndicator[i] = GetCountIndicatorLength(iVersion, 3);
				}
				else if (rDataStreamModeIndicator[i] == -4) 
				{
					rDataStreamModeIndicator[i] = GetCountIndicatorLength(iVersion, 4);
				}
			}
		}
		
		// Each pair becomes value written in width bits, in list order: mode headers, counts and
		// data.
		StringBuilder sbLineBits = new StringBuilder();

		//join all the code words
		for (i=0; i<rDataStreamModeIndicator.Count; i++) 
		{
			sbLineBits.Append(ToBinaryString(rDataStreamWordBitLen[i], rDataStreamModeIndicator[i]));
		}
		
		//add terminate
		if (rQrCodeECCBytes > sbLineBits.Length) 
		{
			// With at least 4 free bits a cached terminator string is appended; with fewer, a
			// cached string is left-padded with zeros to the free bit count.
			if ((rQrCodeECCBytes - sbLineBits.Length) >= 4) 
			{
				sbLineBits.Append(StringTable.GetCachedString(-809531602));
			}
			else if ((rQrCodeECCBytes - sbLineBits.Length) < 4) 
			{
				sbLineBits.Append(StringTable.GetCachedString(-809520134).PadLeft((rQrCodeECCBytes - sbLineBits.Length), '0'));
			}
		}
		
		
		//insert filling bits if needed
		iWordTypeLength = sbLineBits.Length % 8;
		
		// Fills to a byte boundary; for example, 83 bits leave 83 % 8 = 3, so 5 more bits are
		// added.
		if (iWordTypeLength > 0) 
		{
			sbLineBits.Append(StringTable.GetCachedString(-809520134).PadLeft(8 - iWordTypeLength, '0'));
		}
		//end of insert: the 8bits alignment is done
		
		
		string sLineBits = sbLineBits.ToString();
		
		//separate every 8bits into a code word
		for (i=0; i<sLineBits.Length; i+=8) 
		{
			// Every 8 characters become one data codeword.
			ExtendedCodes.Add(Convert.ToInt32(sLineBits.Substring(i, 8), 2));
		}
		
		// rQrCodeECCBytes holds bits, so dividing by 8 gives the data codeword limit.
		iWordCapacityLimit = rQrCodeECCBytes / 8;
		
		if (ExtendedCodes.Count < iWordCapacityLimit) 
		{
			
			// Missing codewords alternate 236 and 17, starting with 236; three missing give 236,
			// 17, 236.
			byte block1Padding = 236;
			byte block2Padding = 17;
			
			int paddingLength = iWordCapacityLimit - ExtendedCodes.Count;				
			bool switchBlockPadding = true;

			for (i = 0; i < paddingLength; i++) 
			{
				if (switchBlockPadding) 
				{
					ExtendedCodes.Add(block1Padding); 
				}
				else 
				{
					ExtendedCodes.Add(block2Padding);
				}
					
				switchBlockPadding = !switchBlockPadding; 
			}
		}
		
		// Total codeword count for the version; it is the length of the interleaved stream.
		int rMaxCodeWords = iMaxCodeWords[iVersion];
		
		ReedSolomonEncoder rEcc = new ReedSolomonEncoder();
		// 0x011d sets bits 8, 4, 3, 2 and 0, so the field polynomial is x^8 + x^4 + x^3 + x^2 + 1.
		rEcc.InitTables(0x011d);
		
		//get the block arrangement for the version and the ECC level
		int[] szTable = rQrCodeECCTable[(iVersion - 1) * 4 + eccLevel];

		//every block group takes three entries
		int iTableLength = (szTable.Length / 3);	
		
		int o0 = 0;
		int o2 = 0;
		int blockCount = 0;

		int[] t = null;
		int iSource = 0;
		int[] rDataCodeWords = ExtendedCodes.ToArray();

		// Rows are blocks. Columns take the data width of the second group when there are two
		// groups, else of the only group. For example, triples {2, 11, 22, 2, 12, 22} give 4 rows,
		// 12 data columns and 22 error correction columns.
		int mxRows = (iTableLength > 1) ? szTable[0] + szTable[3] : szTable[0];
		
		int[,] rCodeWords = new int[mxRows, (iTableLength > 1) ? szTable[4] : szTable[1]];
		int[,] qrReedSolomon = new int[mxRows, szTable[2]];
		
		// Cells left at -1 mark positions a shorter block does not have, and the interleave skips
		// them.
		for (i = 0; i < mxRows; i++) 
		{
			for (j = 0; j < rCodeWords.GetLength(1); j++) 
			{
				rCodeWords[i, j] = -1;
			}

			for (j = 0; j < qrReedSolomon.GetLength(1); j++) 
			{
				qrReedSolomon[i, j] = -1;
			}
		}


		int iRow = 0;
		for (o0 = 0; o0 < iTableLength; o0++) 
		{
			// Block groups sit at offsets o0 * 3; the next two lines read offsets o0 * 3 + 1 and
			// o0 * 3 + 2.
			blockCount = szTable[o0 * 3];

			for (int idx = 0; idx < blockCount; idx++) 
			{
				o1 = szTable[o0  + 1 + (o0 * 2)];
				o2 = szTable[o0 + 2 + (o0 * 2)];
				t = new int[o1 + o2];

				// Data codewords are taken in stream order, one block after another, so iSource
				// ends at the total data count.
				Array.Copy(rDataCodeWords, iSource, t, 0, o1);
				iSource += o1;

				// The generator is rebuilt for each block's error correction length. Encode
				// receives the data length, and its parity is read from t[o1] onward.
				rEcc.BuildGenerator(o2, 0);
				rEcc.Encode(ref t, o1);

				for (int y = 0; y < o1; y++) 
				{
					rCodeWords[iRow, y] = t[y];
				}

				for (int y = 0; y < o2; y++) 
				{
					qrReedSolomon[iRow, y] = t[o1 + y];
				}

				iRow++;
			}
		}
		
		
		//interleave the data and the error correction code words
		BlockSizes = new int[rMaxCodeWords];
		// Interleaving reads column by column across all blocks. In the 11/11/12/12 example, the
		// last data column comes only from the two longer blocks.
		o1 = 0;

		for (i = 0; i < rCodeWords.GetLength(1); i++) 
		{
			for (j = 0; j < mxRows; j++) 
			{
				if(rCodeWords[j, i] > -1) 
				{
					//New Code Words Stream
					BlockSizes[o1] = rCodeWords[j, i];
					o1++;
				}
			}
		}

		// All error correction codewords follow all data codewords, interleaved the same way.
		for (i = 0; i < qrReedSolomon.GetLength(1); i++) 
		{
			for (j = 0; j < mxRows; j++) 
			{
				if (qrReedSolomon[j, i] > -1) 
				{
					//New Code Words Stream
					BlockSizes[o1] = qrReedSolomon[j, i];
					o1++;
				}
			}
		}
		

		moduleDim = GetLengthBitCount(iVersion);

		// DrawModules uses both fields as the matrix side.
		this.Version = this.SymbolSize = moduleDim;

		// A fresh matrix is all 0, meaning free cells that the data placement may fill.
		ErrorCodewordCounts = new int[moduleDim * moduleDim];

		bool qrTimingSwitch = true;

		for (i = 0; i < moduleDim; i++) 
		{
			// Row 6 and column 6 alternate 17 and 16, with 17 at even positions.
			ErrorCodewordCounts[(6*moduleDim)+i] = qrTimingSwitch?17:16;

			ErrorCodewordCounts[i * moduleDim + 6] = qrTimingSwitch?17:16;

			qrTimingSwitch = !qrTimingSwitch;
		}

		// Finder patterns go at three corners: offsets (0, 0), (0, dim - 7) and (dim - 7, 0).
		FillFinderPattern(ref ErrorCodewordCounts, moduleDim, 0, 0);
		FillFinderPattern(ref ErrorCodewordCounts, moduleDim, 0, moduleDim - 7);
		FillFinderPattern(ref ErrorCodewordCounts, moduleDim, moduleDim - 7, 0);

		if (iVersion > 1)
		{
			// Every pair of the version's coordinates gets an alignment pattern, except the three
			// that land on finders. If version 2 lists 6 and 18 with side 25, only (18, 18) is
			// placed.
			int iC = rPatternCount[iVersion - 1];

			for (i = 0; i < iC; i++)
			{
				for (j = 0; j < iC; j++) 
				{
					int pX = rPattern[((iVersion - 2) * 7) + i];
					int pY = rPattern[((iVersion - 2) * 7) + j];
					if (pX == 6 && pY == 6) continue;
					if (pX == 6 && pY == moduleDim - 7) continue;
					if (pX == moduleDim - 7 && pY == 6) continue;

					PlaceAlignmentPattern(ref ErrorCodewordCounts, moduleDim, pX, pY); // Apply the Alignment Pattern
				}
			}
		}

		for (i = 0; i < 7; i++) 
		{
			// Separator cells (code 8) border each finder along row 7 and column 7, seven cells
			// each; the three lines after the loop add the corner cells.
			ErrorCodewordCounts[7 * moduleDim + i] = 8;
			ErrorCodewordCounts[i * moduleDim + 7] = 8;
			ErrorCodewordCounts[7 * moduleDim + (moduleDim - 1 - i)] = 8;
			ErrorCodewordCounts[i * moduleDim + (moduleDim - 8)] = 8;
			ErrorCodewordCounts[(moduleDim - 8) * moduleDim + i] = 8;
			ErrorCodewordCounts[(moduleDim - 1 - i) * moduleDim + 7] = 8;
		}

		ErrorCodewordCounts[7 * moduleDim + 7] = 8;
		ErrorCodewordCounts[7 * moduleDim + (moduleDim - 8)] = 8;
		ErrorCodewordCounts[(moduleDim - 8) * moduleDim + 7] = 8;


		for (i = 0; i < 8; i++) 
		{
			// Format areas (code 64) are reserved on row 8 and column 8 beside the top-left
			// finder, skipping index 6 where timing runs. The last 8 cells of row 8 and of column
			// 8 are reserved too.
			if (i != 6) 
			{
				ErrorCodewordCounts[8 * moduleDim + i] = 64;
				ErrorCodewordCounts[i * moduleDim + 8] = 64;
			}
			ErrorCodewordCounts[8 * moduleDim + (moduleDim - 1 - i)] = 64;
			ErrorCodewordCounts[(moduleDim - 1 - i) * moduleDim + 8] = 64;
		}

		ErrorCodewordCounts[8 * moduleDim + 8] = 64;
		// Row dim - 8, column 8 was set to 64 by the loop at i = 7 and is replaced with 129, which
		// PlaceMask leaves alone.
		ErrorCodewordCounts[(moduleDim - 1 - 7) * moduleDim + 8] = 129;

		if (iVersion >= 7)
		{
			// For version 7 and up, version bits fill two 6 by 3 blocks near the bottom-left and
			// top-right finders. Step i uses characters 17 - 3i, 16 - 3i and 15 - 3i, so i = 0
			// reads 17, 16, 15 and i = 5 reads 2, 1, 0.
			string vinfo = QRCodeVersionInfo(iVersion);

			int rRemainderBitTotal = 17;

			for (i = 0; i < 6; i++)
			{
				ErrorCodewordCounts[(moduleDim - 11) * moduleDim + i] = cVinfo2ColorCode(vinfo[rRemainderBitTotal]);
				ErrorCodewordCounts[(moduleDim - 10) * moduleDim + i] = cVinfo2ColorCode(vinfo[rRemainderBitTotal - 1]);
				ErrorCodewordCounts[(moduleDim - 9) * moduleDim + i] = cVinfo2ColorCode(vinfo[rRemainderBitTotal - 2]);
				ErrorCodewordCounts[i * moduleDim + (moduleDim - 11)] = cVinfo2ColorCode(vinfo[rRemainderBitTotal]);
				ErrorCodewordCounts[i * moduleDim + (moduleDim - 10)] = cVinfo2ColorCode(vinfo[rRemainderBitTotal - 1]);
				ErrorCodewordCounts[i * moduleDim + (moduleDim - 9)] = cVinfo2ColorCode(vinfo[rRemainderBitTotal - 2]);

				rRemainderBitTotal -= 3;
			}
		}				
			
		
		//convert the code words into bits
		string str = QRCodeModuleBits();
		
		//place the data bits in two-module columns, moving up and down
		o1 = 0;
		// bSwitch true means moving up; ySwitch is the current row; bSpecial keeps the inner loop
		// on one column pair.
		bool bSwitch = true;
		int ySwitch = moduleDim - 1;
		bool bSpecial = true;

		// Column pairs run from the right. Column 6 is skipped by stepping to 5, so side 21 gives
		// pairs 20/19 through 8/7, then 5/4, 3/2 and 1/0.
		for (i = moduleDim - 1; i >= 0; i -= 2) 
		{
			if (i==6) 
			{
				//skip the vertical timing pattern
				i--;
			}
			
			while (bSpecial) 
			{
				if (ySwitch >= 0) 
				{
					// Only free cells (0) take bits, right column before left. o1 also counts free
					// cells past the end of the string, so those cells stay 0.
					if (ErrorCodewordCounts[i + ySwitch * moduleDim] == 0) 
					{
						if (o1 < str.Length) 
						{
							ErrorCodewordCounts[i + ySwitch * moduleDim] = GetBitValue(str[o1]);
						}
						o1++;
					}
					
					if (i - 1 >= 0 && ErrorCodewordCounts[i - 1 + ySwitch * moduleDim] == 0) 
					{
						if (o1 < str.Length) 
						{
							ErrorCodewordCounts[i - 1 + ySwitch * moduleDim] = GetBitValue(str[o1]);
						}
						
						o1++;
					}
				}
				
				if (bSwitch) 
				{
					ySwitch = ySwitch - 1;
				}
				else
				{
					ySwitch = ySwitch + 1;
				}

				// Passing the top or bottom edge flips direction, and the next pair starts at the
				// opposite edge.
				if (ySwitch < 0) 
				{
					bSwitch = false;
					bSpecial = false;
				}

				if (ySwitch >= moduleDim) 
				{
					bSwitch = true;
					bSpecial = false;
				}
			}

			if (bSwitch) 
			{
				ySwitch = moduleDim - 1;
			}
			else
			{
				ySwitch = 0;
			}
			
			if(!bSpecial) 
			{
				bSpecial = true;
			}
		}

		//Mask modules
		int maskedv = PlaceMask(ref ErrorCodewordCounts, moduleDim, qrMask);
		// Needs the mask index PlaceMask returns; level 2 with mask 5 selects entry 21.
		int formatPos = eccLevel * 8 + maskedv;
		string rFormatBits = rFormatInformation[formatPos];
		
		AddFormatBits(ref ErrorCodewordCounts, moduleDim, rFormatBits);
	}


	/// <summary>
	/// Builds, for each data cell, a bit set of which of the eight mask conditions hold (bit k for
	/// mask k). It picks the mask with the lowest Meep penalty, or the set one, then flips data
	/// cells covered by that mask and returns its index.
	/// </summary>
	private int PlaceMask(ref int[] matrix, int qrConent_dimension, QRCodeMask qqrMask)
	{
		int i;
		int j;
		int []num1 = new int[8];
		int []numArray1 = new int[qrConent_dimension * qrConent_dimension];
		int [] numArray2 = new int[qrConent_dimension * qrConent_dimension];
		int num7;
		int num8;
		
		for (i = 0; i < qrConent_dimension; i++) 
		{
			for (j = 0; j < qrConent_dimension; j++) 
			{
				// Index j * dim + i is row j, column i. Only data cells (0 or 1) are marked, and
				// under a set mask only that mask's bit is added.
				if (matrix[j * qrConent_dimension + i] <= 1) 
				{
					if ((j + i) % 2 == 0)
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask0) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 1;
						}
					}
					
					if (j % 2 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask1) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 2;
						}
					}
					
					if (i % 3 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask2) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 4;
						}
					}

					if ((j + i) % 3 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask3) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 8;
						}


					}
					
					if ((j / 2 + i / 3) % 2 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask4) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 16;
						}
					}
					
					if (j * i % 2 + j * i % 3 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask5) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 32;
						}
					}
					
					if ((j * i % 2 + j * i % 3) % 2 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask6) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 64;
						}
					}
					
					if (((j + i) % 2 + j * i % 3) % 2 == 0) 
					{
						if (qqrMask == QRCodeMask.Auto || qqrMask == QRCodeMask.Mask7) 
						{
							numArray1[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] + 128;
						}
					}
				}
			}
		}
		
		if (qqrMask == QRCodeMask.Auto) 
		{
			// Bit k of numArray2 is the cell's colour after mask k. Non-data cells have no mask
			// bits and a value other than 1, so they score as light.
			for (i = 0; i < qrConent_dimension; i++) 
			{
				for (j = 0; j < qrConent_dimension; j++) 
				{
					if (matrix[j * qrConent_dimension + i] == 1) 
					{
							num8 = 255;

					}
					else 
					{
							num8 = 0;
					}
					
					numArray2[j * qrConent_dimension + i] = numArray1[j * qrConent_dimension + i] ^ num8;
				}
			}
			
			for (i = 0; i < 8; i++) 
			{
				num1[i] = Meep(ref numArray2, qrConent_dimension, i);
			}
			
			num7 = 0;
			num8 = num1[0];
			
			// The lowest penalty wins, and ties keep the lower mask index.
			for (i = 1; i < 8; i++) 
			{
				if (num1[i] < num8) 
				{
					num7 = i;
					num8 = num1[i];
				}
			}
		}
		else 
		{
			// A set mask uses its enum integer value minus one as the index.
			num7 = (int)qqrMask - 1;
		}
		
		for (i = 0; i < qrConent_dimension; i++) 
		{
			for (j = 0; j < qrConent_dimension; j++) 
			{
				bool flag1 = false;
				switch (num7) 
				{
					case 0:
						if ((numArray1[j * qrConent_dimension + i] & 1) != 0) 
						{
							flag1 = true;
						}

						break;

					case 1:
						if ((numArray1[j * qrConent_dimension + i] & 2) != 0) 
						{
							flag1 = true;
						}

						break;

					case 2:
						if ((numArray1[j * qrConent_dimension + i] & 4) != 0) 
						{
							flag1 = true;
						}

						break;

					case 3:
						if ((numArray1[j * qrConent_dimension + i] & 8) != 0) 
						{
							flag1 = true;
						}

						break;

					case 4:
						if ((numArray1[j * qrConent_dimension + i] & 16) != 0) 
						{
							flag1 = true;
						}

						break;

					case 5:
						if ((numArray1[j * qrConent_dimension + i] & 32) != 0) 
						{
							flag1 = true;
						}

						break;

					case 6:
						if ((numArray1[j * qrConent_dimension + i] & 64) != 0) 
						{
							flag1 = true;
						}

						break;

					case 7:
						if ((numArray1[j * qrConent_dimension + i] & 128) != 0) 
						{
							flag1 = true;
						}

						break;
				}
				
				// Flips only data cells; function patterns, format and version cells keep their
				// codes.
				if (flag1 && matrix[j * qrConent_dimension + i] <= 1) 
				{
					if (matrix[j * qrConent_dimension + i] == 1) 
					{
						matrix[j * qrConent_dimension + i] = 0;
					}
					else 
					{
						matrix[j * qrConent_dimension + i] = 1;
					}
				}
			}
		}

		return num7;
	}
	
	
	/// <summary>
	/// Scores one candidate mask: s holds 1 where bit k of the cell is set. The penalty adds long
	/// runs in columns and rows, finder-like 7-cell windows, and the distance of the dark share
	/// from half.
	/// </summary>
	private int Meep(ref int[] matrix, int qrConent_dimension, int QRCodeMask)
	{
		byte []s = new byte[qrConent_dimension * qrConent_dimension];

		for (int i = 0; i < qrConent_dimension; i++) 
		{
			for (int j = 0; j < qrConent_dimension; j++) 
			{
				int idx = j * qrConent_dimension + i;
				switch (QRCodeMask) 
				{
					// A mask index outside 0 to 7 leaves s all 0; case 7 reaches the shared test
					// after the switch.
					default:
						continue;

					case 0:

						if ((matrix[idx] & 1) == 0) continue;
						s[idx] = 1;
						continue;

					case 1:
						if ((matrix[idx] & 2) == 0) continue;
						s[idx] = 1;
						continue;

					case 2:
						if ((matrix[idx] & 4) == 0) continue;
						s[idx] = 1;
						continue;

					case 3:
						if ((matrix[idx] & 8) == 0) continue;
						s[idx] = 1;
						continue;

					case 4:
						if ((matrix[idx] & 16) == 0) continue;
						s[idx] = 1;
						continue;

					case 5:
						if ((matrix[idx] & 32) == 0) continue;
						s[idx] = 1;
						continue;

					case 6:
						if ((matrix[idx] & 64) == 0) continue;
						s[idx] = 1;
						continue;
					case 7:
						break;
				}
				if ((matrix[idx] & 128) == 0) continue; 
				s[idx] = 1;
			}
		}
        
        int i1 = 0;

		int i2;

		byte b1;

		int num4;

		int num5;

		int num6 = 0;

		// Walks each column top to bottom. A run longer than 5 adds 3 plus its length, so a run of
		// 7 adds 10; a run reaching the bottom edge is added after the inner loop.
		for (i1 = 0; i1 < qrConent_dimension; i1++)
		{
			b1 = s[i1];
			num4 = 0;

			for (i2 = 0; i2 < qrConent_dimension; i2++)
			{
				if (s[i2 * qrConent_dimension + i1] == b1)
				{
					num4++;
				}
				else
				{
					if (num4 > 5)
					{
						num6 = num6 + (3 + num4);
					}

					num4 = 0;
					b1 = s[i2 * qrConent_dimension + i1];
				}
			}
			
			if (num4 > 5) 
			{
				num6 = num6 + (3 + num4);
			}
		}

		// Rows are scored the same way, left to right.
		for (i2 = 0; i2 < qrConent_dimension; i2++) 
		{
			b1 = s[i2 * qrConent_dimension];
			num4 = 0;
			
			for (i1 = 0; i1 < qrConent_dimension; i1++) 
			{
				if (s[i2 * qrConent_dimension + i1] == b1) 
				{
					num4++;
				}
				else 
				{
					if (num4 > 5) 
					{
						num6 = num6 + (3 + num4);
					}
					
					num4 = 0;
					b1 = s[i2 * qrConent_dimension + i1];
				}
			}
			
			if (num4 > 5) 
			{
				num6 = num6 + (3 + num4);
			}
		}
		
		// Weights 64 down to 1 turn a vertical 7-cell window into a number; 93 means dark, light,
		// dark, dark, dark, light, dark, and adds 40. Windows start before dim - 7.
		for (i1 = 0; i1 < qrConent_dimension; i1++) 
		{
			for (i2 = 0; i2 < qrConent_dimension - 7; i2++) 
			{
				num5 = 0;
				
				if (s[i2 * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 64;
				}
				
				if (s[(i2 + 1) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 32;
				}
				
				if (s[(i2 + 2) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 16;
				}
				
				if (s[(i2 + 3) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 8;
				}
				
				if (s[(i2 + 4) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 4;
				}
				
				if (s[(i2 + 5) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 2;
				}
				
				if (s[(i2 + 6) * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 1;
				}
				
				if (num5 == 93) 
				{
					num6 += 40;
				}
			}
		}
		
		// Horizontal windows are scored the same way.
		for (i2 = 0; i2 < qrConent_dimension; i2++) 
		{
			for (i1 = 0; i1 < qrConent_dimension - 7; i1++) 
			{
				num5 = 0;
				
				if (s[i2 * qrConent_dimension + i1] == 1) 
				{
					num5 = num5 + 64;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 1] == 1) 
				{
					num5 = num5 + 32;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 2] == 1) 
				{
					num5 = num5 + 16;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 3] == 1) 
				{
					num5 = num5 + 8;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 4] == 1) 
				{
					num5 = num5 + 4;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 5] == 1) 
				{
					num5 = num5 + 2;
				}
				
				if (s[i2 * qrConent_dimension + i1 + 6] == 1) 
				{
					num5 = num5 + 1;
				}
				
				if (num5 == 93) 
				{
					num6 += 40;
				}
			}
		}
		
		int num7 = 0;
		
		for (i1 = 0; i1 < qrConent_dimension; i1++) 
		{
			for (i2 = 0; i2 < qrConent_dimension; i2++) 
			{
				if (s[i2 * qrConent_dimension + i1] == 1) 
				{
					num7++;
				}
			}
		}
		
		// Integer percentage of dark cells; 270 dark of 441 gives 61.
		int num8 = 100 * num7 / (qrConent_dimension * qrConent_dimension);
		
		int num9;

		// Both branches give the distance from 50 in whole 5% steps. For 61 that is 11 / 5 = 2, so
		// 20 is added.
		if (num8 <= 50) 
		{
			num9 = (100 - num8 - 50) / 5;
		}
		else 
		{
			num9 = (num8 - 50) / 5;
		}
		
		num6 += 10 * num9;
		return num6;
	}
	
	
	/// <summary>
	/// Writes each of the 15 format bits twice: once at the table position and once along row 8 or
	/// column 8. Bit i takes string character 14 - i, so i = 0 reads the last character; 1 becomes
	/// 65 and 0 becomes 64.
	/// </summary>
	private void AddFormatBits(ref int[] matrix, int dim, string mask)
	{
		for (int i = 0; i < 15; i++) 
		{
			int num;

			int num2;

			num = rFormatBitColumn[i] + rFormatBitRow[i] * dim;
			
			// Bits 0 to 7 go on row 8 from column dim - 1 leftward. Bits 8 to 14 go on column 8
			// from row dim - 7 downward; side 21 puts bit 8 on row 14.
			if (i <= 7) 
			{
				num2 = dim - 1 - i + 8 * dim;
			}
			else 
			{
				num2 = dim * (dim - (15 - i)) + 8;
			}
			
			if (mask[14 - i] == '1') 
			{
				matrix[num] = (matrix[num2] = 65);
			}
			else 
			{
				matrix[num] = (matrix[num2] = 64);
			}
		}
	}


	/// <summary>
	/// Writes each interleaved codeword in 8 bits, so the string length is 8 *
	/// iMaxCodeWords[version].
	/// </summary>
	private string QRCodeModuleBits()
	{
		StringBuilder sb = new StringBuilder();

		for (int i = BlockSizes.Length, j = 0; j < i; j++) 
		{
			sb.Append(ToBinaryString(BlockSizes[j], 8));
		}

		return sb.ToString();
	}
	
	
	/// <summary>
	/// Character '1' gives code 33; '0' and any other character give 32.
	/// </summary>
	private int cVinfo2ColorCode(char p1)
	{
		char numArray1 = p1;
		
		switch(numArray1)
		{
			case '0':
				break;
			
			case '1':
				return 33;
		}

		return 32;
	}


	/// <summary>
	/// Count field widths by version range and mode id (2 numeric, 1 alphanumeric, 3 byte, other
	/// kanji). Versions outside 1 to 40 give -1.
	/// </summary>
	private int GetCountIndicatorLength(int version, int mode)
	{
		if (version >= 1 && version <= 9) 
		{
			if (mode == 2) 
			{
				return 10;
			}

			if (mode == 1) 
			{
				return 9;
			}

			return 8;
		}

		if (version >= 10 && version <= 26) 
		{
			if (mode == 2) 
			{
				return 12;
			}
		
			if (mode == 1) 
			{
				return 11;
			}

			if (mode == 3)
			{
				return 16;
			}

			return 10;
		}

		if (version >= 27 && version <= 40) 
		{
			if (mode == 2) 
			{
				return 14;
			}
		
			if (mode == 1) 
			{
				return 13;
			}
		
			if (mode == 3) 
			{
				return 16;
			}
		
			return 12;
		}
		
		return -1;
	}


	/// <summary>
	/// Picks the mode id for the code at startPos. The choice depends on the current EmbeddedIndex:
	/// -1 means no segment yet, 3 byte, 1 alphanumeric, 4 kanji, and anything else takes the last
	/// block.
	/// </summary>
	private int GetEncodingID(int startPos)
	{
		int rCode = this.ParsedCodes[startPos];
		
		if (this.EmbeddedIndex == -1)
		{
			if (this.IsNonAlphanumericByte(rCode)) 
			{
				return 3;
			}
			
			if (this.IsShiftJisChar(rCode)) 
			{
				return 4;
			}
			
			if (this.IsCode39Symbol(rCode)) 
			{
				return 1;
			}
			
			return 2;
		}


		// From byte mode, alphanumeric needs 11 alphanumeric codes ahead and numeric needs 6
		// digits; shorter runs stay in byte mode.
		if (this.EmbeddedIndex == 3) 
		{
			if (this.IsShiftJisChar(rCode)) 
			{
				return 4;
			}
			
			if (this.HasAlphaNumericRun(startPos)) 
			{
				return 1;
			}
			
			if (this.HasNumericRunAfterByte(startPos)) 
			{
				return 2;
			}
			
			return 3;
		}


		// From alphanumeric, numeric needs a run of 13 digits, starting with the code at startPos.
		if (this.EmbeddedIndex == 1) 
		{
			if (this.IsShiftJisChar(rCode)) 
			{
				return 4;
			}

			if (this.IsNonAlphanumericByte(rCode)) 
			{
				return 3;
			}
			
			if (this.HasNumericRunAfterAlphaNumeric(startPos)) 
			{
				return 2;
			}
			
			return 1;
		}


		if (this.EmbeddedIndex == 4) 
		{
			if (this.IsShiftJisChar(rCode))
			{
				return 4;
			}
			if (this.IsNonAlphanumericByte(rCode))
			{
				return 3;
			}

			// From kanji or numeric, -1001 goes to alphanumeric.
			if (this.IsCode39Symbol(rCode) || rCode == -1001) 
			{
				return 1;
			}

			if (this.IsDecimalDigit(rCode))
			{
				return 2;
			}

			return 3;
		}


		if (this.IsShiftJisChar(rCode)) 
		{
			return 4;
		}
		
		if (this.IsNonAlphanumericByte(rCode)) 
		{
			return 3;
		}

		if (this.IsCode39Symbol(rCode) || rCode == -1001)
		{
			return 1;
		}
		
		return 2;
	}


	/// <summary>
	/// Counts consecutive IsCode39Symbol codes from startPos, stops at 11, and is true only when 11
	/// are found.
	/// </summary>
	private bool HasAlphaNumericRun(int startPos)
	{
		int count = 0;

		for (int length = ParsedCodes.Length, i = startPos; i < length; i++)
		{
			if (count >= 11 || !IsCode39Symbol(ParsedCodes[i]))
			{
				break;
			}

			count++;
		}

		return count >= 11;
	}


	private bool HasNumericRunAfterByte(int startPos)
	{
		return HasNumericRun(startPos, 6);
	}


	private bool HasNumericRunAfterAlphaNumeric(int startPos)
	{
		return HasNumericRun(startPos, 13);
	}


	/// <summary>
	/// Same scan with digits and a caller-given length, capped at that length.
	/// </summary>
	private bool HasNumericRun(int startPos, int minLength)
	{
		int count = 0;

		for (int length = ParsedCodes.Length, i = startPos; i < length; i++)
		{
			if (count >= minLength || !IsDecimalDigit(ParsedCodes[i]))
			{
				break;
			}

			count++;
		}

		return count >= minLength;
	}


	/// <summary>
	/// Counts the cells left for data and error correction bits; version 1 gives 441 - 192 - 31 -
	/// 10 = 208 and version 2 gives 359.
	/// </summary>
	private int GetDataModuleCount(int version)
	{
		if (version < 1 || version > 40)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetCachedString(-809515260));
		}

		int size = version * 4 + 17;
		int modules = size * size;

		// 192 is three 8 by 8 finder and separator areas; 31 is 15 format bits twice plus the
		// single code 129 cell.
		modules -= 192;
		modules -= 31;
		// Timing row and column minus the parts inside finder areas: 2 * (size - 16).
		modules -= (size - 16) * 2;

		if (version < 2)
		{
			return modules;
		}

		// With n = version / 7 + 2 coordinates per axis, (n - 1)^2 patterns lose 25 cells each.
		// The 2(n - 2) patterns on the timing lines lose 20 each, as 5 of their cells were counted
		// with timing. Version 7 loses 100 + 40, plus 36 version cells.
		int alignmentCount = version / 7 + 2;

		modules -= (alignmentCount - 1) * (alignmentCount - 1) * 25;
		modules -= (alignmentCount - 2) * 2 * 20;

		if (version >= 7)
		{
			modules -= 36;
		}

		return modules;
	}


	private int GetDataCodeWordCount(int version, int eccLevel)
	{
		// Total codewords minus error correction codewords; if the tables gave 7 and 1 for version
		// 1, that would be 26 - 7 = 19.
		return GetDataModuleCount(version) / 8 - rEccCodeWordsPerBlock[eccLevel, version] * rEccBlockCount[eccLevel, version];
	}


	/// <summary>
	/// Total ECI designator bits, matching the 1 + 7, 2 + 14 and 3 + 21 splits written in
	/// GetQrVersion.
	/// </summary>
	private int GetEciBitLength(int value)
	{
		if (value <= 127)
		{
			return 8;
		}

		if (value <= 16383)
		{
			return 16;
		}

		return 24;
	}


	/// <summary>
	/// Tries versions 1 to 40 and returns the segments for the first whose data codewords hold the
	/// stream. Modes are recomputed only at versions 1, 10 and 27, where count widths change. A
	/// total of -1 is treated as not fitting, and after version 40 a plain Exception with a size
	/// message is thrown.
	/// </summary>
	internal List<SymbolInfo> FindBestSegments(int[] codes, int eccLevel, out int version)
	{
		version = -1;

		int iVersion;
		List<SymbolInfo> segments;
		int usedBits;
		int firstVersion = 1;
		string message;
		int lastVersion = 40;

		segments = null;
		iVersion = firstVersion;

		while (true)
		{
			int capacityBits;

			if (iVersion == firstVersion || iVersion == 10 || iVersion == 27)
			{
				FieldVariant[] modes = ComputeSegmentModes(codes, iVersion);
				segments = BuildSegments(codes, modes);
			}

			capacityBits = GetDataCodeWordCount(iVersion, eccLevel) * 8;
			usedBits = SymbolInfo.ComputeTotalBits(segments, iVersion);

			if (usedBits != -1 && usedBits <= capacityBits)
			{
				version = iVersion;
				return segments;
			}

			if (iVersion >= lastVersion)
			{
				message = StringTable.GetCachedString(-809515030);

				if (usedBits != -1)
				{
					message = StringTable.GetCachedString(-809515069) + usedBits.ToString() + StringTable.GetCachedString(-809515050) + capacityBits.ToString() + StringTable.GetCachedString(-809515086);
				}

				throw new Exception(message);
			}

			iVersion++;
		}
	}


	/// <summary>
	/// Finds the cheapest mode per code by dynamic programming in sixths of a bit. Byte costs 48 (8
	/// bits), alphanumeric 33 (5.5 bits), numeric 20 (10/3 bits) and kanji 78 (13 bits). Each mode
	/// header costs (4 + count width) * 6.
	/// </summary>
	private FieldVariant[] ComputeSegmentModes(int[] codes, int version)
	{
		FieldVariant[] modeTypes = new FieldVariant[] { FieldVariant.ShortVariantC, FieldVariant.ShortVariantB, FieldVariant.ShortVariantA, FieldVariant.ShortVariantD, FieldVariant.ShortVariantE, FieldVariant.ShortVariantF };
		int modeCount = modeTypes.Length;
		int[] headerCosts = new int[modeCount];

		for (int k = 0; k < modeCount; k++)
		{
			headerCosts[k] = (4 + modeTypes[k].GetTableValue(version)) * 6;
		}

		FieldVariant[,] previous = new FieldVariant[codes.Length, modeCount];
		// Every mode starts with its header cost; previous remembers, per position and mode, the
		// mode the code came from.
		int[] costs = (int[])headerCosts.Clone();

		for (int pos = 0; pos < codes.Length; pos++)
		{
			int code = codes[pos];
			int[] next = new int[modeCount];

			// Any ordinary code can be sent as a byte; the markers -1001 and -1002 cannot, nor can
			// a Kanji value, which does not fit in 8 bits.
			if (code != -1001 && code != -1002 && !IsShiftJisChar(code))
			{
				next[0] = costs[0] + 48;
				previous[pos, 0] = modeTypes[0];
			}

			// -1001 may be alphanumeric only after the first position; at position 0 only the FNC1
			// mode takes it.
			if (IsCode39Char(code) || (code == -1001 && pos > 0))
			{
				next[1] = costs[1] + 33;
				previous[pos, 1] = modeTypes[1];
			}

			if (IsDecimalDigit(code))
			{
				next[2] = costs[2] + 20;
				previous[pos, 2] = modeTypes[2];
			}

			if (IsShiftJisChar(code))
			{
				next[3] = costs[3] + 78;
				previous[pos, 3] = modeTypes[3];
			}

			if (code == -1002)
			{
				next[4] = costs[4] + GetEciBitLength(EmbeddedNumbers[pos]) * 6;
				previous[pos, 4] = modeTypes[4];
			}

			if (code == -1001 && pos == 0)
			{
				next[5] = costs[5];
				previous[pos, 5] = modeTypes[5];
			}

			for (int to = 0; to < modeCount; to++)
			{
				for (int from = 0; from < modeCount; from++)
				{
					// Switching rounds the cost up to whole bits before adding the new header: 33
					// becomes (33 + 5) / 6 * 6 = 36.
					int switchedCost = (next[from] + 5) / 6 * 6 + headerCosts[to];

					if (previous[pos, from] != null)
					{
						if (previous[pos, to] == null || switchedCost < next[to])
						{
							next[to] = switchedCost;
							previous[pos, to] = modeTypes[from];
						}
					}
				}
			}

			costs = next;
		}

		FieldVariant best = null;
		int bestCost = 0;

		// The cheapest final mode wins, and ties keep the earlier entry of modeTypes.
		for (int k = 0; k < modeCount; k++)
		{
			if (best == null || costs[k] < bestCost)
			{
				bestCost = costs[k];
				best = modeTypes[k];
			}
		}

		FieldVariant[] result = new FieldVariant[codes.Length];

		// Walks back from the end; result[pos] is the mode the code at pos was stored under.
		for (int pos = result.Length - 1; pos >= 0; pos--)
		{
			for (int k = 0; k < modeCount; k++)
			{
				if (modeTypes[k] == best)
				{
					best = previous[pos, k];
					result[pos] = best;
					break;
				}
			}
		}

		return result;
	}


	/// <summary>
	/// Groups runs of equal modes into segments carrying their length; modes A, A, A, C give a
	/// 3-code numeric segment and a 1-code byte segment. An ECI segment takes the value at its
	/// first position, and an empty input throws.
	/// </summary>
	private List<SymbolInfo> BuildSegments(int[] codes, FieldVariant[] modes)
	{
		if (codes.Length == 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetCachedString(-809515074), StringTable.GetCachedString(-809515125));
		}

		List<SymbolInfo> segments = new List<SymbolInfo>();
		FieldVariant current = modes[0];
		int start = 0;
		int pos = 1;

		while (true)
		{
			if (pos >= codes.Length || modes[pos] != current)
			{
				if (current == FieldVariant.ShortVariantC)
				{
					segments.Add(SymbolInfo.CreateVariantA(pos - start, false));
				}
				else if (current == FieldVariant.ShortVariantA)
				{
					segments.Add(SymbolInfo.CreateSquareSymbol(pos - start, false));
				}
				else if (current == FieldVariant.ShortVariantB)
				{
					segments.Add(SymbolInfo.CreateRectangularSymbol(pos - start, false));
				}
				else if (current == FieldVariant.ShortVariantD)
				{
					segments.Add(SymbolInfo.CreateVariantB(pos - start, false));
				}
				else if (current == FieldVariant.ShortVariantE)
				{
					segments.Add(SymbolInfo.CreateNumericSymbol(EmbeddedNumbers[start], false));
				}
				else if (current == FieldVariant.ShortVariantF)
				{
					segments.Add(SymbolInfo.CreateCompactSymbol(false));
				}

				if (pos >= codes.Length)
				{
					return segments;
				}

				current = modes[pos];
				start = pos;
			}

			pos++;
		}
	}
}
