/*
 * Builds a Micro QR symbol, version M1 to M4, from the object's text and turns its dark modules
 * into drawing shapes. Validate checks the text and calls DrawModules, which runs Encode first.
 * Encode splits the encoded symbols into mode segments and stores each field as a bit width and a
 * value. It then picks or checks the version and error correction level, packs the bits into
 * codewords, pads them and adds Reed-Solomon codewords. Next it lays the fixed patterns into the
 * inherited DataCodewords grid, places payload bits through a per-version module map, picks a mask
 * and writes the format bits. DrawModules then reads that grid row by row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;


/// <summary>
/// State lives mostly in inherited members. EncodedData and CharacterCount feed Encode, and
/// PendingEci holds the current mode between SelectMode calls. Segments collects 8-bit data
/// codewords, ErrorCodewords holds the final codeword order, and DataCodewords holds the module
/// grid. Version and MaskPattern give the grid's column and row counts. Encode must have run before
/// anything reads the grid.
/// </summary>
internal sealed class MicroQrRenderer : QRCodeDataBase
{
    /// <summary>
    /// Mode codes are kept in PendingEci and used to build the negative markers in
    /// codewordsLengths. SelectMode gives MODE_NONE the same treatment as any value that has no
    /// branch of its own.
    /// </summary>
    private const int MODE_NONE = -1;
    private const int MODE_ALPHANUMERIC = 1;
    private const int MODE_NUMERIC = 2;
    private const int MODE_BYTE = 3;
    private const int MODE_KANJI = 4;
    /// <summary>
    /// Tells a mode-indicator marker from a count marker. A segment header is stored as
    /// -MODE_INDICATOR * mode (-10, -20, -30, -40) followed by -mode (-1 to -4). These eight
    /// markers never equal each other or any positive bit width.
    /// </summary>
    private const int MODE_INDICATOR = 10;
    /// <summary>
    /// Placeholder in cciInfo for header entries whose value is known only once the segment closes
    /// or the version is chosen.
    /// </summary>
    private const int TO_BE_COMPUTED_LATER = -1;
    /// <summary>
    /// A value in EncodedData that byte mode writes out as 29 instead of its own value.
    /// </summary>
    private const int GS_MARKER = -1001;

    /// <summary>
    /// Grid cell codes used alongside 0 and 1, which mark light and dark data modules.
    /// ApplyBestMask only touches cells valued 0 or 1, so these larger codes keep timing, separator
    /// and format cells out of masking.
    /// </summary>
    private const int TIMING_BLACK = 17;
    private const int TIMING_WHITE = 16;
    private const int SEPARATOR = 8;
    private const int FORMAT_WHITE = 64;
    private const int FORMAT_BLACK = 65;

    /// <summary>
    /// Per-version maps indexed by grid cell. A positive entry is the index of the payload bit
    /// placed in that cell, and other entries leave the cell unchanged. The last cell is written
    /// with bit 0 separately in Encode.
    /// </summary>
    private int[] MODULE_MAP_M1;
	private int[] MODULE_MAP_M2;
	private int[] MODULE_MAP_M3;
	private int[] MODULE_MAP_M4;
	/// <summary>
	/// Indexed by a 5-bit number made of the 3-bit symbol number followed by the 2-bit mask. The
	/// entry found there is written out as 15 format bits.
	/// </summary>
	private int[] FORMAT_INFO_MICRO;

	/// <summary>
	/// Rows are indexed by (versionNumber - 1) * 4 + (int)level. Each row holds the block count,
	/// the data codewords per block and the error correction codewords per block.
	/// </summary>
	private static readonly int[][] RS_MICRO_BLOCKS;

    /// <summary>
    /// Requested version; Auto lets Encode choose. Encode replaces Auto with the version it chose,
    /// so a later Encode on the same object checks the text against that version instead of
    /// choosing again.
    /// </summary>
    private MicroQRCodeVersion quietVersion;
    /// <summary>
    /// Running vertical offset. DrawModules resets it to 0 and adds ModuleWidth per grid row, so it
    /// ends at rows * ModuleWidth.
    /// </summary>
    private double yQuiet;

    /// <summary>
    /// Returns the stored version. After an encode that started from Auto, this is the concrete
    /// version Encode picked.
    /// </summary>
    public MicroQRCodeVersion GetMicroVersion()
    {
        return this.quietVersion;
    }
    /// <summary>
    /// Setting Auto lets the next Encode pick M1 to M4. Setting a fixed version makes Encode throw
    /// when the text or the level does not fit that version.
    /// </summary>
    public void SetMicroVersion(MicroQRCodeVersion value)
    {
        this.quietVersion = value;
    }
    
	/// <summary>
	/// Verify barcode data
	/// </summary>
	internal override void Validate()
	{
        // Null or empty text stops here with BarcodeException(10000), before the base checks run.
        if (this.GetText() == null || this.GetText().Length == 0) throw new BarcodeException(10000);

		base.Validate();

        // Validation builds the whole symbol: DrawModules runs Encode and adds shapes, so every
        // size, mode or level error from Encode is raised from Validate.
        this.DrawModules();
	}
	

	/// <summary>
	/// Render bars (components)
	/// </summary>
	protected void DrawModules()
	{
        // Encode must come first. It fills DataCodewords and sets Version and MaskPattern to the
        // symbol side, and both drawing loops below read these.
        this.Encode();

        // yQuiet restarts at 0 on each draw so that repeated drawing does not add up heights.
        this.yQuiet = 0;

        // h stays 0 and serves as the left offset of every shape.
        double quietSize, h = 0;

        double y = this.yQuiet;

        // With no quiet zone, each drawn cell becomes one square of side ModuleWidth at (col *
        // ModuleWidth, row * ModuleWidth). Squares of neighbouring cells just touch.
        if (this.GetQuietZone() == 0)
        {
            #region No quiet zones, square components
            int currBar;

            for (int i = 0; i < MaskPattern; i++)
            {
                for (int j = 0; j < Version; j++)
                {
                    // The grid is row-major: cell (row i, column j) is at index i * Version + j,
                    // with Version as the row length.
                    currBar = DataCodewords[i * Version + j];

                    // Only cells for which IsSpecialMode returns true are drawn; all others are
                    // left as background.
                    if (IsSpecialMode(currBar))
                    {
                        AddSquare(h + ModuleWidth * j, y + ModuleWidth * i, ModuleWidth);
                    }
                }
                this.yQuiet += this.ModuleWidth;
            }
            #endregion

            return;
        }
        else
        {
            #region Quiet zone specified

            // Position rule for the neighbours: topRight is read from the cell above, left from
            // the cell to the right, and topLeft from the cell above and to the right. Any
            // neighbour outside the grid counts as 0.
            int bar, topLeft, left, topRight;
            // A non-zero value shifts the whole grid down by quietSize. It is also the amount by
            // which a drawn cell's rectangle reaches towards its neighbours above and to the
            // right.
            quietSize = this.GetQuietZone();

            y += quietSize;

            topLeft = topRight = left = 0;

            for (int row = 0; row < this.MaskPattern; row++)
            {
                for (int col = 0; col < this.Version; col++)
                {
                    bar = DataCodewords[row * this.Version + col];

                    if (IsSpecialMode(bar))
                    {
                        #region detect neighborhoods
                        if (row > 0)
                        {
                            topRight = DataCodewords[(row - 1) * this.Version + col];
                        }
                        else
                        {
                            topRight = 0;
                        }

                        if (col < this.Version - 1)
                        {
                            left = DataCodewords[row * this.Version + col + 1];
                        }
                        else
                        {
                            left = 0;
                        }

                        if (row > 0 && col < this.Version - 1)
                        {
                            topLeft = DataCodewords[(row - 1) * this.Version + col + 1];
                        }
                        else
                        {
                            topLeft = 0;
                        }
                        #endregion

                        #region create shape

                        // The four cases set how far the rectangle reaches. Example with
                        // ModuleWidth 10, quietSize 2 and the cell at row 1, column 0: y is 2, so
                        // the cell's own top is at 12. With neither neighbour drawn, the rectangle
                        // starts at (0, 10) and is 12 by 12, reaching 2 above the cell and 2 past
                        // its right edge.
                        if (!IsSpecialMode(topRight) && !IsSpecialMode(left))
                        {
                            //no T and left
                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col, y + ModuleWidth * row - quietSize, ModuleWidth + quietSize, ModuleWidth + quietSize));
                        }
                        else if (!IsSpecialMode(topRight) && IsSpecialMode(left))
                        {
                            //no T and yes left
                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col, y + ModuleWidth * row - quietSize, ModuleWidth, ModuleWidth + quietSize));
                        }
                        else if (IsSpecialMode(topRight) && !IsSpecialMode(left))
                        {
                            //yes T and no left
                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col, y + ModuleWidth * row, ModuleWidth + quietSize, ModuleWidth));

                        }
                        else if (!IsSpecialMode(topLeft))
                        {
                            //yes T and yes left and no TL

                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col, y + ModuleWidth * row, ModuleWidth + quietSize, ModuleWidth));
                            // Applies when the cells above and to the right are drawn but the cell
                            // above-right is not. A second strip |quietSize| wide is added at x =
                            // col * ModuleWidth + ModuleWidth + quietSize. It runs from quietSize
                            // above the cell's top down to the cell's bottom.
                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col + ModuleWidth + quietSize, y + ModuleWidth * row - quietSize, Math.Abs(quietSize), ModuleWidth + quietSize));
                        }
                        else
                        {
                            //all T, L and TL
                            RenderContext.GetShapes().Add(new BarRect(h + ModuleWidth * col, y + ModuleWidth * row, ModuleWidth, ModuleWidth));
                        }

                        #endregion

                    }
                }
                // Each finished row adds one module to yQuiet, so after the loop yQuiet holds the
                // grid height without the quiet offset.
                this.yQuiet += this.ModuleWidth;
            }

            #endregion
        }
	}

	/// <summary>
	/// Runs the whole encoding and leaves its results in inherited members: Segments,
	/// ErrorCodewords, DataCodewords, Version and MaskPattern, plus quietVersion and two info
	/// entries. It throws BarcodeException(15000) when the text fits no allowed version and level,
	/// and BarcodeException(16000) when EncodeSegments leaves EncodedData null.
	/// </summary>
	private void Encode() 
	{
		// Level H is refused before any work, since every later branch accepts only L, M or Q.
		if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.H)
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1709345090), ResourceStrings.GetString(-1709345121));
        
        this.IsRawMode = true;

        // ActiveMode is given the requested version cast to int before EncodeSegments runs.
        this.ActiveMode = (int)this.quietVersion;

        EncodeSegments(GetText());

		if (EncodedData == null)
			throw new BarcodeException(16000);
		
		// codewordsLengths and cciInfo are parallel lists: entry k is later written as cciInfo[k]
		// in codewordsLengths[k] bits. Header entries start as negative markers and become real
		// widths once the version is known.
		List<int> codewordsLengths, cciInfo;
		QRCodeErrorCorrectionLevel finalErrorCorrectionLevel;
		codewordsLengths = new List<int>(); //to store codewords lengths
        cciInfo = new List<int>(); //to store codewords values

		// Scanning of EncodedData starts at index CharacterCount, not at 0.
		int tmpDataCodewordsIndex = CharacterCount;
		int dataLength = EncodedData.Length;
		int previousEncoding = 0;

		// Character counts per mode, summed over all segments. Version selection compares them
		// with per-version limits.
		int numericCodewordsLength = 0;
		int alphanumericCodewordsLength = 0;
		int byteCodewordsLength = 0;
		int kanjiCodewordsLength = 0;

		// In Auto mode, SelectMode picks the first segment's mode from the first symbol and the
		// current PendingEci.
		if (this.EncodingMode == QRCodeEncoding.Auto)
		{
			PendingEci = SelectMode(tmpDataCodewordsIndex);
		}
		else
		{
			// A forced mode is kept only if the first symbol suits it. Otherwise SelectMode picks
			// a mode and EncodingMode is switched to match, so the later checks in the loop follow
			// the new mode.
			bool modeChanged = false;

			if (this.EncodingMode == QRCodeEncoding.Numeric)
			{
				if (!IsDigit(EncodedData[tmpDataCodewordsIndex]))
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					modeChanged = true;
				}
			}
			else if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
			{
				if (!IsAlphanumeric(EncodedData[tmpDataCodewordsIndex]))
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					modeChanged = true;
				}
			}
			else if (this.EncodingMode == QRCodeEncoding.Byte)
			{
				if (IsShiftJisChar(EncodedData[tmpDataCodewordsIndex]))
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					modeChanged = true;
				}
			}
			else if (this.EncodingMode == QRCodeEncoding.Kanji && !IsShiftJisChar(EncodedData[tmpDataCodewordsIndex]))
			{
				PendingEci = SelectMode(tmpDataCodewordsIndex);
				modeChanged = true;
			}

			if (modeChanged)
			{
				if (PendingEci == MODE_ALPHANUMERIC)
				{
					this.EncodingMode = QRCodeEncoding.AlphaNumeric;
				}
				else if (PendingEci == MODE_BYTE)
				{
					this.EncodingMode = QRCodeEncoding.Byte;
				}
				else if (PendingEci == MODE_KANJI)
				{
					this.EncodingMode = QRCodeEncoding.Kanji;
				}
				else if (PendingEci == MODE_NUMERIC)
				{
					this.EncodingMode = QRCodeEncoding.Numeric;
				}
			}
		}
		
		// Turns EncodingMode or the current PendingEci into a mode code. The checks run
		// alphanumeric, byte, kanji, numeric, so the first one that matches either value wins.
		if (this.EncodingMode == QRCodeEncoding.AlphaNumeric ||
			PendingEci == MODE_ALPHANUMERIC)
		{
			PendingEci = MODE_ALPHANUMERIC;
		}
		else if (this.EncodingMode == QRCodeEncoding.Byte ||
			PendingEci == MODE_BYTE)
		{
			PendingEci = MODE_BYTE;
		}
		else if (this.EncodingMode == QRCodeEncoding.Kanji ||
			PendingEci == MODE_KANJI)
		{
			PendingEci = MODE_KANJI;
		}
		else if (this.EncodingMode == QRCodeEncoding.Numeric ||
			PendingEci == MODE_NUMERIC)
		{
			PendingEci = MODE_NUMERIC;
		}
		// Each segment opens with two header entries, both valued later: the mode indicator
		// (marker -10 * mode) and the character count (marker -mode).
		codewordsLengths.Add(-MODE_INDICATOR * PendingEci);			cciInfo.Add(TO_BE_COMPUTED_LATER);
		codewordsLengths.Add(-PendingEci);							cciInfo.Add(TO_BE_COMPUTED_LATER);
		
		// currentCCIIndex points at the open segment's count entry so its value can be filled in
		// when the segment closes.
		int currentCCIIndex = cciInfo.Count - 1;

		// Each pass either takes one to three symbols in the current mode or closes the segment
		// and opens a new one. A single pass can run several mode blocks in a row, because each
		// block rechecks PendingEci after an earlier block changed it.
		while (tmpDataCodewordsIndex < dataLength)
		{
			//numeric
			if (PendingEci == MODE_NUMERIC)
			{
				// Digits go in groups of three as 10 bits, a trailing pair as 7 bits and a lone
				// digit as 4 bits. For "12345" that gives 123 in 10 bits and 45 in 7 bits.
				if (IsDigit(EncodedData[tmpDataCodewordsIndex]))
				{
					if ((tmpDataCodewordsIndex + 1 < dataLength) && IsDigit(EncodedData[tmpDataCodewordsIndex + 1]))
					{
						if ((tmpDataCodewordsIndex + 2 < dataLength) && IsDigit(EncodedData[tmpDataCodewordsIndex + 2]))
						{
							codewordsLengths.Add(10);
                            // Three digit characters form one decimal number; for example '4',
                            // '0', '7' gives 407.
                            cciInfo.Add((EncodedData[tmpDataCodewordsIndex] - '0') * 100 + (EncodedData[tmpDataCodewordsIndex + 1] - '0') * 10 + (EncodedData[tmpDataCodewordsIndex + 2] - '0'));

							previousEncoding += 3;
							tmpDataCodewordsIndex += 3;
							numericCodewordsLength += 3;
						}
						else
						{
							codewordsLengths.Add(7);
                            cciInfo.Add((EncodedData[tmpDataCodewordsIndex] - '0') * 10 + (EncodedData[tmpDataCodewordsIndex + 1] - '0'));
                            
							previousEncoding += 2;
							tmpDataCodewordsIndex += 2;
							numericCodewordsLength += 2;
						}
					}
					else
					{
						codewordsLengths.Add(4);
						cciInfo.Add(EncodedData[tmpDataCodewordsIndex] - '0');

						previousEncoding++;
						tmpDataCodewordsIndex++;
						numericCodewordsLength++;
					}
				}
				else
				{
					// A non-digit closes the segment. Its count entry gets the number of digits
					// taken (previousEncoding), the next mode's header pair is appended and
					// currentCCIIndex moves to it. The index does not advance, so the same symbol
					// is read again under the new mode.
					codewordsLengths[currentCCIIndex] = -MODE_NUMERIC;
					cciInfo[currentCCIIndex] = previousEncoding;
					previousEncoding = 0;
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					codewordsLengths.Add(-MODE_INDICATOR * PendingEci);			cciInfo.Add(TO_BE_COMPUTED_LATER);
					codewordsLengths.Add(-PendingEci);							cciInfo.Add(TO_BE_COMPUTED_LATER);
					currentCCIIndex = cciInfo.Count - 1;
				}
			}

			//alphanumeric
			if (PendingEci == MODE_ALPHANUMERIC)
			{
				// With alphanumeric forced, a mode check happens only on a non-alphanumeric
				// symbol. Otherwise SelectMode is asked at every step, so a run of six or more
				// digits can switch the mode to numeric.
				if (this.EncodingMode == QRCodeEncoding.AlphaNumeric)
				{
					if (!IsAlphanumeric(EncodedData[tmpDataCodewordsIndex]))
					{
						PendingEci = SelectMode(tmpDataCodewordsIndex);
					}
				}
				else
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
				}
				
				if (PendingEci == MODE_ALPHANUMERIC)
				{
					// Two alphanumeric symbols pack as first * 45 + second in 11 bits, and a
					// single one takes 6 bits; values 10 and 11 give 461. The second symbol is
					// tested only with IsAlphanumeric, so a digit can be paired here.
					if ((tmpDataCodewordsIndex + 1 < dataLength) && IsAlphanumeric(EncodedData[tmpDataCodewordsIndex + 1]))
					{
						codewordsLengths.Add(11);
						cciInfo.Add(GetAlphanumericValue(EncodedData[tmpDataCodewordsIndex]) * 45 + GetAlphanumericValue(EncodedData[tmpDataCodewordsIndex + 1]));
						
						previousEncoding += 2;
						tmpDataCodewordsIndex += 2;
						alphanumericCodewordsLength += 2;
					}
					else
					{
						codewordsLengths.Add(6);
						cciInfo.Add(GetAlphanumericValue(EncodedData[tmpDataCodewordsIndex]));

						previousEncoding++;
						tmpDataCodewordsIndex++;
						alphanumericCodewordsLength++;
					}
				}
				else
				{
					// Closing an alphanumeric segment works as for numeric: the count is filled, a
					// new header pair is appended and the symbol is left for the new mode.
					codewordsLengths[currentCCIIndex] = -MODE_ALPHANUMERIC;
					cciInfo[currentCCIIndex] = previousEncoding;
					previousEncoding = 0;
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					codewordsLengths.Add(-MODE_INDICATOR * PendingEci);			cciInfo.Add(TO_BE_COMPUTED_LATER);
					codewordsLengths.Add(-PendingEci);							cciInfo.Add(TO_BE_COMPUTED_LATER);
					currentCCIIndex = cciInfo.Count - 1;
				}
			}

			//byte
			if (PendingEci == MODE_BYTE)
			{
				// With byte forced, only a Shift JIS symbol leads to a mode check. Otherwise
				// SelectMode may move to kanji, or to numeric when a run of three or more digits
				// starts.
				if (this.EncodingMode == QRCodeEncoding.Byte)
				{
					if (IsShiftJisChar(EncodedData[tmpDataCodewordsIndex]))
					{
						PendingEci = SelectMode(tmpDataCodewordsIndex);
					}
				}
				else
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
				}
				
				if (PendingEci == MODE_BYTE)
				{
					// Each byte takes 8 bits. The GS_MARKER value is written as 29 and any other
					// value is written as it stands.
					codewordsLengths.Add(8);
					cciInfo.Add(EncodedData[tmpDataCodewordsIndex] == GS_MARKER ? 29 : EncodedData[tmpDataCodewordsIndex]);

					previousEncoding++;
					tmpDataCodewordsIndex++;
					byteCodewordsLength++;
				}
				else
				{
					// Closing a byte segment stores its byte count and opens the next segment's
					// header pair.
					codewordsLengths[currentCCIIndex] = -MODE_BYTE;
					cciInfo[currentCCIIndex] = previousEncoding;
					previousEncoding = 0;
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					codewordsLengths.Add(-MODE_INDICATOR * PendingEci);			cciInfo.Add(TO_BE_COMPUTED_LATER);
					codewordsLengths.Add(-PendingEci);							cciInfo.Add(TO_BE_COMPUTED_LATER);
					currentCCIIndex = cciInfo.Count - 1;
				}
			}

			//kanji
			if (PendingEci == MODE_KANJI)
			{
				// With kanji forced, only a non-Shift JIS symbol leads to a mode check; otherwise
				// SelectMode is asked at every step.
				if (this.EncodingMode == QRCodeEncoding.Kanji)
				{
					if (!IsShiftJisChar(EncodedData[tmpDataCodewordsIndex]))
					{
						PendingEci = SelectMode(tmpDataCodewordsIndex);
					}
				}
				else
				{
					PendingEci = SelectMode(tmpDataCodewordsIndex);
				}
				
				if (PendingEci == MODE_KANJI)
				{
					int currByte = EncodedData[tmpDataCodewordsIndex];

					// Codes from 0x8140 to 0x9FFC have 0x8140 subtracted, and all others have
					// 0xC140 subtracted. The high byte of the result times 0xC0 plus the low byte
					// gives a 13-bit value. Example: 0x935F - 0x8140 = 0x121F, then 0x12 * 0xC0 +
					// 0x1F = 3456 + 31 = 3487.
					if (currByte >= 0x8140 && currByte <= 0x9FFC) currByte -= 0x8140;
					else currByte -= 0xC140;

					int msByte = (currByte & 0xff);
					int lsByte = (currByte >> 8);

					codewordsLengths.Add(13);
					cciInfo.Add(lsByte * 0xC0 + msByte);

					previousEncoding++;
					tmpDataCodewordsIndex++;
					kanjiCodewordsLength++;
				}
				else
				{
					// Closing a kanji segment stores its character count and opens the next
					// segment's header pair.
					codewordsLengths[currentCCIIndex] = -MODE_KANJI;
					cciInfo[currentCCIIndex] = previousEncoding;
					previousEncoding = 0;
					PendingEci = SelectMode(tmpDataCodewordsIndex);
					codewordsLengths.Add(-MODE_INDICATOR * PendingEci);			cciInfo.Add(TO_BE_COMPUTED_LATER);
					codewordsLengths.Add(-PendingEci);							cciInfo.Add(TO_BE_COMPUTED_LATER);
					currentCCIIndex = cciInfo.Count - 1;
				}
			}
		}

		// The last segment never meets a closing symbol, so its count is filled in here from
		// previousEncoding.
		cciInfo[currentCCIIndex] = previousEncoding;

		// finalVersion stays Auto until a version's tests pass. finalErrorCorrectionLevel starts
		// at H, a level refused on entry, and is changed only in branches that accept a level.
		MicroQRCodeVersion finalVersion = MicroQRCodeVersion.Auto;
		finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.H; //Initially invalid value

		#region Compute required size for current CCI Text
		// Positive entries are payload bits. The header markers are collected in order so that
		// each version test can price them with its own field widths.
		List<int> negativeCodewordsLengths = new List<int>();
		int computedDataCodewordsSum = 0;
		for (int i = 0; i < codewordsLengths.Count; i++)
		{
			if (codewordsLengths[i] > 0)
				computedDataCodewordsSum += codewordsLengths[i];
			else
				negativeCodewordsLengths.Add(codewordsLengths[i]);
		}
		#endregion

        #region Determine Version (If value was set to Auto)

        // M1 takes numeric data only, at most five digits.
        if ((numericCodewordsLength <= 5) && (alphanumericCodewordsLength == 0) && (byteCodewordsLength == 0) && (kanjiCodewordsLength == 0))
        {
            finalVersion = MicroQRCodeVersion.M1;
        }

        // M2 allows numeric and alphanumeric data only. Each mode indicator costs 1 bit and each
        // count 4 or 3 bits. Data plus headers up to 32 bits allows L or M, up to 40 allows only
        // L, and anything else resets to Auto so M3 is tried next. Example: "12345678" is 27 data
        // bits plus 5 header bits, 32 in all.
        if (finalVersion == MicroQRCodeVersion.Auto &&
            (numericCodewordsLength <= 10) &&
            (alphanumericCodewordsLength <= 6) && (byteCodewordsLength == 0) && (kanjiCodewordsLength == 0))
        {
            finalVersion = MicroQRCodeVersion.M2;

            int cciSize = 0;
            for (int i = 0; i < negativeCodewordsLengths.Count; i++)
            {
                if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                {
                    cciSize += 4;
                }
                else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                {
                    cciSize += 3;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                {
                    cciSize += 1;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                {
                    cciSize += 1;
                }
            }
            if ((computedDataCodewordsSum + cciSize) <= 32)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if ((computedDataCodewordsSum + cciSize) <= 40)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                finalVersion = MicroQRCodeVersion.Auto;
            }
        }

        // M3 prices each mode indicator at 2 bits and each count at 5, 4, 4 or 3 bits for numeric,
        // alphanumeric, byte and kanji. Up to 68 bits allows L or M, and up to 84 allows only L.
        if (finalVersion == MicroQRCodeVersion.Auto &&
            numericCodewordsLength <= 23 &&
            alphanumericCodewordsLength <= 14 && byteCodewordsLength <= 9 && kanjiCodewordsLength <= 6)
        {
            finalVersion = MicroQRCodeVersion.M3;

            int cciSize = 0;
            for (int i = 0; i < negativeCodewordsLengths.Count; i++)
            {
                if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                {
                    cciSize += 5;
                }
                else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                {
                    cciSize += 4;
                }
                else if (negativeCodewordsLengths[i] == -MODE_BYTE)
                {
                    cciSize += 4;
                }
                else if (negativeCodewordsLengths[i] == -MODE_KANJI)
                {
                    cciSize += 3;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                {
                    cciSize += 2;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                {
                    cciSize += 2;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                {
                    cciSize += 2;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                {
                    cciSize += 2;
                }
            }
            if ((computedDataCodewordsSum + cciSize) <= 68)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if ((computedDataCodewordsSum + cciSize) <= 84)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                finalVersion = MicroQRCodeVersion.Auto;
            }
        }

        // M4 prices each mode indicator at 3 bits and each count at 6, 5, 5 or 4 bits. Up to 80
        // bits allows L, M or Q, up to 112 allows L or M, and up to 128 allows only L. A level
        // that is not allowed leaves finalVersion at Auto, which leads to the exception below.
        if (finalVersion == MicroQRCodeVersion.Auto &&
            numericCodewordsLength <= 35 &&
            alphanumericCodewordsLength <= 21 && byteCodewordsLength <= 15 && kanjiCodewordsLength <= 9)
        {
            finalVersion = MicroQRCodeVersion.M4;

            int cciSize = 0;
            for (int i = 0; i < negativeCodewordsLengths.Count; i++)
            {
                if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                {
                    cciSize += 6;
                }
                else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                {
                    cciSize += 5;
                }
                else if (negativeCodewordsLengths[i] == -MODE_BYTE)
                {
                    cciSize += 5;
                }
                else if (negativeCodewordsLengths[i] == -MODE_KANJI)
                {
                    cciSize += 4;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                {
                    cciSize += 3;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                {
                    cciSize += 3;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                {
                    cciSize += 3;
                }
                else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                {
                    cciSize += 3;
                }
            }
            if ((computedDataCodewordsSum + cciSize) <= 80)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                }
                else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.Q)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.Q;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if ((computedDataCodewordsSum + cciSize) <= 112)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else if ((computedDataCodewordsSum + cciSize) <= 128)
            {
                if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                {
                    finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                }
                else
                {
                    finalVersion = MicroQRCodeVersion.Auto;
                }
            }
            else
            {
                finalVersion = MicroQRCodeVersion.Auto;
            }
        }
        #endregion

        // codewordsSize becomes the data bit capacity of the chosen version and level.
        int codewordsSize = 0;
        if (finalVersion == MicroQRCodeVersion.Auto)
        {
            throw new BarcodeException(15000);
        }
        else
        {
            // When Auto was requested, the chosen version is kept. For a fixed version the same
            // limits are run again for that version only, and a misfit throws instead of moving on
            // to a larger version.
            if (this.quietVersion == MicroQRCodeVersion.Auto)
            {
                this.quietVersion = finalVersion;
            }
            else
            {
                #region Parameters Validation
                // M1 is accepted only for five digits or fewer and nothing else; no level is set
                // in this branch.
                if (this.quietVersion == MicroQRCodeVersion.M1)
                {
                    if ((numericCodewordsLength > 5) || (alphanumericCodewordsLength != 0) || (byteCodewordsLength != 0) || (kanjiCodewordsLength != 0))
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (this.quietVersion == MicroQRCodeVersion.M2)
                {
                    // For a fixed M2, finalErrorCorrectionLevel is set again from that version's
                    // own limits, replacing any level the automatic pass found.
                    if ((numericCodewordsLength <= 10) && (alphanumericCodewordsLength <= 6) && (byteCodewordsLength == 0) && (kanjiCodewordsLength == 0))
                    {
                        int cciSize = 0;
                        for (int i = 0; i < negativeCodewordsLengths.Count; i++)
                        {
                            if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                            {
                                cciSize += 4;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                            {
                                cciSize += 3;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                            {
                                cciSize += 1;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                            {
                                cciSize += 1;
                            }
                        }
                        if ((computedDataCodewordsSum + cciSize) <= 32)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else if ((computedDataCodewordsSum + cciSize) <= 40)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (this.quietVersion == MicroQRCodeVersion.M3)
                {
                    if (numericCodewordsLength <= 23 &&
                        alphanumericCodewordsLength <= 14 && byteCodewordsLength <= 9 && kanjiCodewordsLength <= 6)
                    {
                        int cciSize = 0;
                        for (int i = 0; i < negativeCodewordsLengths.Count; i++)
                        {
                            if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                            {
                                cciSize += 5;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                            {
                                cciSize += 4;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_BYTE)
                            {
                                cciSize += 4;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_KANJI)
                            {
                                cciSize += 3;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                            {
                                cciSize += 2;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                            {
                                cciSize += 2;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                            {
                                cciSize += 2;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                            {
                                cciSize += 2;
                            }
                        }
                        if ((computedDataCodewordsSum + cciSize) <= 68)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else if ((computedDataCodewordsSum + cciSize) <= 84)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else
                            {
                                // For a fixed M3 with 69 to 84 bits and a level other than L, this
                                // branch throws ArgumentOutOfRangeException rather than
                                // BarcodeException.
                                throw new ArgumentOutOfRangeException();
                            }
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }
                else if (this.quietVersion == MicroQRCodeVersion.M4)
                {
                    if (numericCodewordsLength <= 35 &&
                        alphanumericCodewordsLength <= 21 && byteCodewordsLength <= 15 && kanjiCodewordsLength <= 9)
                    {
                        int cciSize = 0;
                        for (int i = 0; i < negativeCodewordsLengths.Count; i++)
                        {
                            if (negativeCodewordsLengths[i] == -MODE_NUMERIC)
                            {
                                cciSize += 6;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_ALPHANUMERIC)
                            {
                                cciSize += 5;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_BYTE)
                            {
                                cciSize += 5;
                            }
                            else if (negativeCodewordsLengths[i] == -MODE_KANJI)
                            {
                                cciSize += 4;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                            {
                                cciSize += 3;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                            {
                                cciSize += 3;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                            {
                                cciSize += 3;
                            }
                            else if (negativeCodewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                            {
                                cciSize += 3;
                            }
                        }
                        if ((computedDataCodewordsSum + cciSize) <= 80)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                            }
                            else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.Q)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.Q;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else if ((computedDataCodewordsSum + cciSize) <= 112)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.M)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else if ((computedDataCodewordsSum + cciSize) <= 128)
                        {
                            if (this.ErrorCorrection == QRCodeErrorCorrectionLevel.L)
                            {
                                finalErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
                            }
                            else
                            {
                                throw new BarcodeException(15000);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(15000);
                        }
                    }
                    else
                    {
                        throw new BarcodeException(15000);
                    }
                }


                #endregion

                finalVersion = this.quietVersion;
            }
            // Capacities in bits: M1 20; M2 40 with L or 32 with M; M3 84 with L or 68 with M; M4
            // 128 with L, 112 with M, otherwise 80.
            if (this.quietVersion == MicroQRCodeVersion.M1)
            {
                codewordsSize = 20;
            }
            else if (this.quietVersion == MicroQRCodeVersion.M2)
            {
                codewordsSize = finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L ? 40 : 32;
            }
            else if (this.quietVersion == MicroQRCodeVersion.M3)
            {
                codewordsSize = (finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L ? 84 : 68);
            }
            else if (this.quietVersion == MicroQRCodeVersion.M4)
            {
                if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    codewordsSize = 128;
                else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    codewordsSize = 112;
                else
                    codewordsSize = 80;
            }
		}

        // Header markers become real widths and mode indicator values for the chosen version. M1
        // data is all digits in one segment, so its count entry at index 1 gets 3 bits and its
        // mode indicator entry at index 0 is removed from both lists.
        if (finalVersion == MicroQRCodeVersion.M1)
        {
            codewordsLengths[1] = 3;
            codewordsLengths.RemoveAt(0);
            cciInfo.RemoveAt(0);
        }
        else if (finalVersion == MicroQRCodeVersion.M2)
        {
            // M2 mode indicators are 1 bit, valued 0 for numeric and 1 for alphanumeric; counts
            // take 4 or 3 bits.
            for (int i = 0; i < codewordsLengths.Count; i++)
            {
                if (codewordsLengths[i] < 0)
                {
                    if (codewordsLengths[i] == -MODE_NUMERIC)
                    {
                        codewordsLengths[i] = 4;
                    }
                    else if (codewordsLengths[i] == -MODE_ALPHANUMERIC)
                    {
                        codewordsLengths[i] = 3;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                    {
                        codewordsLengths[i] = 1;
                        cciInfo[i] = 0;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                    {
                        codewordsLengths[i] = 1;
                        cciInfo[i] = 1;
                    }
                }
            }
        }
        else if (finalVersion == MicroQRCodeVersion.M3)
        {
            // M3 mode indicators are 2 bits, valued 0 to 3 for numeric, alphanumeric, byte and
            // kanji.
            for (int i = 0; i < codewordsLengths.Count; i++)
            {
                if (codewordsLengths[i] < 0)
                {
                    if (codewordsLengths[i] == -MODE_NUMERIC)
                    {
                        codewordsLengths[i] = 5;
                    }
                    else if (codewordsLengths[i] == -MODE_ALPHANUMERIC)
                    {
                        codewordsLengths[i] = 4;
                    }
                    else if (codewordsLengths[i] == -MODE_BYTE)
                    {
                        codewordsLengths[i] = 4;
                    }
                    else if (codewordsLengths[i] == -MODE_KANJI)
                    {
                        codewordsLengths[i] = 3;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                    {
                        codewordsLengths[i] = 2;
                        cciInfo[i] = 0;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                    {
                        codewordsLengths[i] = 2;
                        cciInfo[i] = 1;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                    {
                        codewordsLengths[i] = 2;
                        cciInfo[i] = 2;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                    {
                        codewordsLengths[i] = 2;
                        cciInfo[i] = 3;
                    }
                }
            }
        }
        else if (finalVersion == MicroQRCodeVersion.M4)
        {
            // M4 mode indicators are 3 bits, with the same values 0 to 3.
            for (int i = 0; i < codewordsLengths.Count; i++)
            {
                if (codewordsLengths[i] < 0)
                {
                    if (codewordsLengths[i] == -MODE_NUMERIC)
                    {
                        codewordsLengths[i] = 6;
                    }
                    else if (codewordsLengths[i] == -MODE_ALPHANUMERIC)
                    {
                        codewordsLengths[i] = 5;
                    }
                    else if (codewordsLengths[i] == -MODE_BYTE)
                    {
                        codewordsLengths[i] = 5;
                    }
                    else if (codewordsLengths[i] == -MODE_KANJI)
                    {
                        codewordsLengths[i] = 4;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_NUMERIC))
                    {
                        codewordsLengths[i] = 3;
                        cciInfo[i] = 0;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_ALPHANUMERIC))
                    {
                        codewordsLengths[i] = 3;
                        cciInfo[i] = 1;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_BYTE))
                    {
                        codewordsLengths[i] = 3;
                        cciInfo[i] = 2;
                    }
                    else if (codewordsLengths[i] == -(MODE_INDICATOR * MODE_KANJI))
                    {
                        codewordsLengths[i] = 3;
                        cciInfo[i] = 3;
                    }
                }
            }
        }

        #region Validate encoded text is not too big 


        // With the headers now positive widths, this sum is the full bit length before the
        // terminator and padding. A sum above capacity throws.
        int tmpDataCodewordsSum = 0;
		for (int i = 0; i < codewordsLengths.Count; i++)
		{
			if (codewordsLengths[i] > 0)
				tmpDataCodewordsSum += codewordsLengths[i];
		}

        if (tmpDataCodewordsSum > codewordsSize)
		{
			throw new BarcodeException(15000);
		}
		#endregion
		
        // versionNumber is compared with 1 to 4 below to pick per-version sizes for M1 to M4.
        int versionNumber = (int)this.quietVersion;

        // Records the version and level used, under keys taken from the resource table.
        GetInfoData().Add(ResourceStrings.GetString(-1709348541), this.quietVersion);
        GetInfoData().Add(ResourceStrings.GetString(-1709345090), finalErrorCorrectionLevel);


        StringBuilder codewordsLengthString = new StringBuilder();

		// Concatenates every field in its own width; for example, value 407 in a 10-bit field is
		// 0110010111.
		for (int i = 0; i < codewordsLengths.Count; i++)
		{
            codewordsLengthString.Append(ToBinary(cciInfo[i], codewordsLengths[i]));
		}

        // If room is left, a terminator is appended. It is the resource string left-padded with
        // '0' to 2 * versionNumber + 1 characters (3, 5, 7 or 9), or only up to the remaining room
        // when less is left.
        if (codewordsSize > codewordsLengthString.Length)
        {
            if ((codewordsSize - codewordsLengthString.Length) >= (2 * versionNumber + 1))
            {
                codewordsLengthString.Append(ResourceStrings.GetString(-1709364662).PadLeft(2 * versionNumber + 1, '0'));
            }
            else if ((codewordsSize - codewordsLengthString.Length) < (2 * versionNumber + 1))
            {
                codewordsLengthString.Append(ResourceStrings.GetString(-1709364662).PadLeft(codewordsSize - codewordsLengthString.Length, '0'));
            }
        }

        // tmp_lsb keeps the 4-bit final data codeword of M1 or M3 when the bits fill capacity
        // exactly; -1 means there is none.
        int tmp_lsb = -1;
        // The M1 and M3 capacities (20, 84 and 68 bits) are not multiples of 8, so a bit string
        // that fills them ends in a half codeword.
        if (versionNumber == 3 || versionNumber == 1)
        {
            if (codewordsSize == codewordsLengthString.Length)
            {
                string quickBuffer = codewordsLengthString.ToString();
                // For 20 bits, i takes 0 and 8 to give two bytes. Bits 16 to 19 become the last
                // codeword, kept as a plain number in tmp_lsb and added to Segments with four zero
                // bits after it.
                for (int i = 0; i < quickBuffer.Length - 4; i += 8)
                {
                    Segments.Add(Convert.ToInt32(quickBuffer.Substring(i, 8), 2));
                }
                tmp_lsb = Convert.ToInt32(quickBuffer.Substring(quickBuffer.Length - 4, 4), 2);
                Segments.Add(Convert.ToInt32(quickBuffer.Substring(quickBuffer.Length - 4, 4).PadRight(8, '0'), 2));
            }
            else
            {
                #region PadByteCodeword
                // Otherwise the bits are padded up to a whole byte with the resource string
                // left-padded with '0' to 8 - modByte characters; for example, 27 bits get 5 more.
                int modByte = codewordsLengthString.Length % 8;

                if (modByte > 0)
                {

                    codewordsLengthString.Append(ResourceStrings.GetString(-1709364662).PadLeft(8 - modByte, '0'));
                }
                #endregion


                //normal
                string quickBuffer = codewordsLengthString.ToString();

                for (int i = 0; i < quickBuffer.Length; i += 8)
                {
                    Segments.Add(Convert.ToInt32(quickBuffer.Substring(i, 8), 2));
                }
            }
        }
        else
        {
            #region PadByteCodeword
            // M2 and M4 always pad to a whole byte, since their capacities are multiples of 8.
            int modByte = codewordsLengthString.Length % 8;

            if (modByte > 0)
            {

                codewordsLengthString.Append(ResourceStrings.GetString(-1709364662).PadLeft(8 - modByte, '0'));
            }
            #endregion

            //normal
            string quickBuffer = codewordsLengthString.ToString();

            for (int i = 0; i < quickBuffer.Length; i += 8)
            {
                Segments.Add(Convert.ToInt32(quickBuffer.Substring(i, 8), 2));
            }
        }

		#region Pad Data Codewords

		// Data codeword count per version and level. The M1 and M3 counts include the final half
		// codeword.
		int numDataCodes = 3;
        if (versionNumber == 2)
        {
            numDataCodes = finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L ? 5 : 4;
        }
        else if (versionNumber == 3)
        {
            numDataCodes = finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L ? 11 : 9;
        }
        else if (versionNumber == 4)
        {
            if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                numDataCodes = 16;
            else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                numDataCodes = 14;
            else
                numDataCodes = 10;
        }

		
		// Missing data codewords are filled with 236 and 17 in turn, starting with 236. M1 and M3
		// keep one slot back for a final 0, which stands in the half codeword's place. Example: M2
		// with L and three codewords gets 236 and 17.
		if (Segments.Count < numDataCodes)
		{
            int numPadBytes = numDataCodes - Segments.Count;

            if (versionNumber == 1 || versionNumber == 3)
            {
                --numPadBytes;
            }


            byte PAD0 = 236;
			byte PAD1 = 17;
			
			bool flipFlopPad = true;
			
			//lets add padding
			for (int index = 0; index < numPadBytes; index++)
			{
				if (flipFlopPad)
					Segments.Add(PAD0);
				else
					Segments.Add(PAD1);
					
				flipFlopPad = !flipFlopPad;				
			}

            if (versionNumber == 1 || versionNumber == 3)
            {
                Segments.Add(0);
            }
		}

		#endregion

		#region Compute error correction codewords

		// Total codewords per version, data plus error correction: 5, 10, 17 and 24.
		int totalCodewords = 5;
        if (versionNumber == 2)
            totalCodewords = 10;
        else if (versionNumber == 3)
            totalCodewords = 17;
        else if (versionNumber == 4)
            totalCodewords = 24;

		// The level's int value selects one of four rows per version in RS_MICRO_BLOCKS.
		int eccIndex = (int)finalErrorCorrectionLevel;
		ReedSolomonEncoder _reedSolomon = new ReedSolomonEncoder();
		// Sets up the generator with field polynomial 0x11D, which is x^8 + x^4 + x^3 + x^2 + 1.
		_reedSolomon.Init_Micro_GenPoly(0x11D);

		int[] blockInfo = RS_MICRO_BLOCKS[(versionNumber - 1) * 4 + eccIndex];

		int currentCodewordsCounter = 0;
		int[] finalDataBlocks = Segments.ToArray();
		int numBlocks = blockInfo[0];
		// Both block tables start at -1 so the merge can skip cells a block does not use.
		int[,] dataBlocks = new int[numBlocks, blockInfo[1]];
		int[,] ECBlocks = new int[numBlocks, blockInfo[2]];

		for (int j = 0; j < numBlocks; j++)
		{
			for (int k = 0; k < dataBlocks.GetLength(1); k++)
				dataBlocks[j, k] = -1;
			for (int k = 0; k < ECBlocks.GetLength(1); k++)
				ECBlocks[j, k] = -1;
		}

		int accumTotalNumCodesWords = 0;
		// Each block takes the next blockInfo[1] data codewords in order. After the encoder calls,
		// the block's error correction codewords are read from the array positions that follow its
		// data.
		for (int h = 0; h < numBlocks; ++h)
		{
			int tmpNumDataCodewords = blockInfo[1];
			int tmpNumECCodewords = blockInfo[2];

			int[] tmpDataBlocks = new int[tmpNumDataCodewords + tmpNumECCodewords];
			Array.Copy(finalDataBlocks, currentCodewordsCounter, tmpDataBlocks, 0, tmpNumDataCodewords);
			currentCodewordsCounter += tmpNumDataCodewords;
							
			_reedSolomon.jApply_Encode(tmpNumECCodewords, 0);
			_reedSolomon.jApply_ECE_Encode(ref tmpDataBlocks, tmpNumDataCodewords);

			for (int indexECB = 0; indexECB < tmpNumDataCodewords; indexECB++)
				dataBlocks[accumTotalNumCodesWords, indexECB] = tmpDataBlocks[indexECB];
			
			for (int indexECB = 0; indexECB < tmpNumECCodewords; indexECB++)
				ECBlocks[accumTotalNumCodesWords, indexECB] = tmpDataBlocks[tmpNumDataCodewords + indexECB];

			accumTotalNumCodesWords++;
		}
		#endregion
		
		#region merge blocks
		// ErrorCodewords receives the final order: data codewords column by column across blocks,
		// then error correction codewords the same way. Its size is the version's total codeword
		// count.
		ErrorCodewords = new int[totalCodewords];
		int indexColumnsECC = 0;

		for (int indexRows = 0; indexRows < dataBlocks.GetLength(1); indexRows++)
		{
			for (int indexColumns = 0; indexColumns < numBlocks; indexColumns++)
			{
				if (dataBlocks[indexColumns, indexRows] > -1)
				{
					ErrorCodewords[indexColumnsECC] = dataBlocks[indexColumns, indexRows];
					indexColumnsECC++;
				}
			}
		}
		// For a half final data codeword, the 4-bit value replaces the padded byte at index
		// blockInfo[1] - 1, so PreparePayload can write just 4 bits for it.
		if (tmp_lsb > -1)
		{
			ErrorCodewords[dataBlocks.GetLength(1) - 1] = tmp_lsb;
		}

		for (int indexMicroEC_C = 0; indexMicroEC_C < ECBlocks.GetLength(1); indexMicroEC_C++)
		{
			for (int indexColumnsDC = 0; indexColumnsDC < numBlocks; indexColumnsDC++)
			{
				if (ECBlocks[indexColumnsDC, indexMicroEC_C] > -1)
				{
					ErrorCodewords[indexColumnsECC] = ECBlocks[indexColumnsDC, indexMicroEC_C];
					indexColumnsECC++;
				}
			}
		}
		
		#endregion
		
		// The grid is square. Version and MaskPattern both get the side length, because
		// DrawModules uses them as column and row counts.
		int rsNumMatrixPixelsPerSide = GetSymbolSize(versionNumber);
		
		Version = MaskPattern = rsNumMatrixPixelsPerSide;
		DataCodewords = new int[rsNumMatrixPixelsPerSide * rsNumMatrixPixelsPerSide];
		bool RSblack=true;
		// Row 0 and column 0 get alternating timing codes, starting with TIMING_BLACK at the
		// corner: even positions are black and odd ones white.
		for (int i = 0; i < rsNumMatrixPixelsPerSide; i++)
		{
			DataCodewords[i] = RSblack ? TIMING_BLACK : TIMING_WHITE;
			DataCodewords[i * rsNumMatrixPixelsPerSide] = RSblack ? TIMING_BLACK : TIMING_WHITE;

			RSblack = !RSblack;
		}
		// FillBlock writes at the top-left corner after the timing lines, so where they overlap
		// its values win.
		FillBlock(ref DataCodewords, rsNumMatrixPixelsPerSide, 0, 0); 
		// Separator codes fill row 7 and column 7 from index 0 to 7. This overwrites the timing
		// cells at (7,0) and (0,7).
		for (int j = 0; j < 7; j++) 
		{			
			DataCodewords[7 * rsNumMatrixPixelsPerSide + j] = SEPARATOR; 
			DataCodewords[j * rsNumMatrixPixelsPerSide + 7] = SEPARATOR;
		}		

		DataCodewords[7 * rsNumMatrixPixelsPerSide + 7] = SEPARATOR;

		// Format cells in row 8 and column 8, indexes 1 to 8, start as FORMAT_WHITE, which keeps
		// them out of data placement and masking. WriteMicroFormatInformation later writes their
		// final colours.
		for (int j = 1; j < 8; j++) 
		{			
			DataCodewords[8 * rsNumMatrixPixelsPerSide + j] = FORMAT_WHITE; 
			DataCodewords[j * rsNumMatrixPixelsPerSide + 8] = FORMAT_WHITE;
		}
		
		//format_info
		DataCodewords[8 * rsNumMatrixPixelsPerSide + 8] = FORMAT_WHITE;


		// PreparePayload turns ErrorCodewords into one bit string, which the module maps index
		// into.
		string stringfinalDataCodewordsBits = PreparePayload(versionNumber);

		int[] moduleMap;
		if (versionNumber == 1)
		{
			moduleMap = MODULE_MAP_M1;
		}
		else if (versionNumber == 2)
		{
			moduleMap = MODULE_MAP_M2;
		}
		else if (versionNumber == 3)
		{
			moduleMap = MODULE_MAP_M3;
		}
		else
		{
			moduleMap = MODULE_MAP_M4;
		}

		// Each cell with a positive map entry takes that payload bit as 0 or 1; all other cells
		// keep their codes. Because the loop skips zero entries, bit 0 is written to the last cell
		// separately.
		for (int i = 0; i < moduleMap.Length - 1; i++)
		{
			if (moduleMap[i] > 0)
			{
				DataCodewords[i] = BitValue(stringfinalDataCodewordsBits[moduleMap[i]]);
			}
		}
		DataCodewords[moduleMap.Length - 1] = BitValue(stringfinalDataCodewordsBits[0]);

		// Flips data cells in place and returns the chosen mask number, 0 to 3.
		int _mask = ApplyBestMask(ref DataCodewords, rsNumMatrixPixelsPerSide);

        // Symbol number for the format bits: 0 for M1, 1 and 2 for M2 with L or M, 3 and 4 for M3
        // with L or M, 5 to 7 for M4 with L, M or Q.
        int finalMicroBlocks_NumVersion = 0;
        switch(versionNumber)
        {
            case 1:
                finalMicroBlocks_NumVersion = 0;
                break;
            case 2:
                if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    finalMicroBlocks_NumVersion = 1;
                else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    finalMicroBlocks_NumVersion = 2;
                break;
            case 3:
                if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    finalMicroBlocks_NumVersion = 3;
                else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    finalMicroBlocks_NumVersion = 4;
                break;
            case 4:
                if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.L)
                    finalMicroBlocks_NumVersion = 5;
                else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.M)
                    finalMicroBlocks_NumVersion = 6;
                else if(finalErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q)
                    finalMicroBlocks_NumVersion = 7;
                break;
        }

		// The 3-bit symbol number and the 2-bit mask form a 5-bit table index. For example, M3
		// with M (4, binary 100) and mask 2 (binary 10) gives 10010, which is 18. The table entry
		// is written out as 15 bits.
		string formatInformation = ToBinary(FORMAT_INFO_MICRO[ParseBinary(string.Concat(ToBinary(finalMicroBlocks_NumVersion, 3), ToBinary(_mask, 2)))], 15);
        WriteMicroFormatInformation(ref DataCodewords, rsNumMatrixPixelsPerSide, formatInformation);
	}

    /// <summary>
    /// Picks the mode for the symbol at dataIndex, given the current PendingEci. Numeric takes over
    /// from byte or kanji only for a digit run of three or more, and from alphanumeric only for six
    /// or more. From MODE_NONE, MODE_NUMERIC or any other value without a branch, the symbol alone
    /// decides: kanji, then byte-only, then alphanumeric non-digit, otherwise numeric.
    /// </summary>
    private int SelectMode(int dataIndex)
	{
		int currByte = EncodedData[dataIndex];
			
		if (PendingEci == MODE_NONE) 
		{
			if (IsShiftJisChar(currByte)) return MODE_KANJI;
			else if (IsByteModeOnly(currByte)) return MODE_BYTE;
			else if (IsAlphanumericNonDigit(currByte)) return MODE_ALPHANUMERIC;
			else return MODE_NUMERIC;
		} 
		else if (PendingEci == MODE_BYTE)
		{
			// From byte mode, a digit starts numeric only when it begins a run of three or more;
			// for example, "12X" stays in byte mode.
			if (IsShiftJisChar(currByte)) return MODE_KANJI;
			else if (IsDigitCode(currByte) && CountDigits(dataIndex) >= 3) return MODE_NUMERIC;
			else return MODE_BYTE;
		}
		else if (PendingEci == MODE_ALPHANUMERIC)
		{
			// From alphanumeric mode, alphanumeric non-digits keep the mode, Shift JIS and
			// byte-only symbols switch, and digits need a run of six or more to switch.
			if (IsAlphanumericNonDigit(currByte)) return MODE_ALPHANUMERIC;
			else if (IsShiftJisChar(currByte)) return MODE_KANJI;
            else if (IsByteModeOnly(currByte)) return MODE_BYTE;
			else if (IsDigitCode(currByte) && CountDigits(dataIndex) >= 6) return MODE_NUMERIC;
			else return MODE_ALPHANUMERIC;
		}
		else if (PendingEci == MODE_KANJI)
		{
			// From kanji mode, a symbol that is not kanji, byte-only or alphanumeric goes to
			// numeric only as a run of three or more digits, and to byte otherwise.
			if (IsShiftJisChar(currByte)) return MODE_KANJI;
			else if (IsByteModeOnly(currByte)) return MODE_BYTE;
			else if (IsAlphanumericNonDigit(currByte)) return MODE_ALPHANUMERIC;
			else if (IsDigitCode(currByte) && CountDigits(dataIndex) >= 3) return MODE_NUMERIC;
			else return MODE_BYTE;
		}    
        else
        {
            if (IsShiftJisChar(currByte)) return MODE_KANJI;
            else if (IsByteModeOnly(currByte)) return MODE_BYTE;
            else if (IsAlphanumericNonDigit(currByte)) return MODE_ALPHANUMERIC;
            else return MODE_NUMERIC;
        }  
	}

    /// <summary>
    /// Counts consecutive digits from dataIndex, that symbol included. "12A" from index 0 gives 2,
    /// and a non-digit at dataIndex gives 0.
    /// </summary>
    private int CountDigits(int dataIndex)
    {
        int count = 0;
        for (int length = EncodedData.Length, i = dataIndex; i < length; i++)
        {
            if (!IsDigit(EncodedData[i]))
            {
                break;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Writes each codeword of ErrorCodewords as 8 bits, except the half data codeword, which gets
    /// 4 bits: index 2 for M1, index 10 for M3 with ErrorCorrection L, and index 8 for M3 with M.
    /// For M1 the five codewords give 8 + 8 + 4 + 8 + 8 = 36 bits.
    /// </summary>
    private string PreparePayload(int version)
    {
        StringBuilder tmpSBuilder = new StringBuilder();
        int dataBlockLength = ErrorCodewords.Length;
        int bpByteBlockLength = 8;
        for (int indexBlock = 0; indexBlock < dataBlockLength; indexBlock++)
        {
            if (version == 1 && indexBlock == 2)
            {
                bpByteBlockLength = 4;
            }
            else if (version == 3 && ErrorCorrection == QRCodeErrorCorrectionLevel.L && indexBlock == 10)
            {
                bpByteBlockLength = 4;
            }
            else if (version == 3 && ErrorCorrection == QRCodeErrorCorrectionLevel.M && indexBlock == 8)
            {
                bpByteBlockLength = 4;
            }
            else
            {
                bpByteBlockLength = 8;
            }

            tmpSBuilder.Append(ToBinary(ErrorCodewords[indexBlock], bpByteBlockLength));
        }

        return tmpSBuilder.ToString();
    }

    /// <summary>
    /// Tries four masks on data cells only, meaning cells valued 0 or 1. Each cell gets a 4-bit
    /// set. Bit 0 is set when row is even, and bit 1 when (row/2 + col/3) is even. Bit 2 is set
    /// when ((row*col)%2 + (row*col)%3) is even, and bit 3 when ((row+col)%2 + (row*col)%3) is
    /// even.
    /// </summary>
    private int ApplyBestMask(ref int[] matrix, int size)
    {
        int[] scores = new int[8];
        int[] maskFlags = new int[size * size];
        int[] maskedModules = new int[size * size];

        for (int col = 0; col < size; col++)
        {
            for (int row = 0; row < size; row++)
            {
                if (matrix[row * size + col] <= 1)
                {
                    if (row % 2 == 0)
                    {
                        maskFlags[row * size + col]++;
                    }
                    if ((row / 2 + col / 3) % 2 == 0)
                    {
                        maskFlags[row * size + col] += 2;
                    }
                    if ((row * col % 2 + row * col % 3) % 2 == 0)
                    {
                        maskFlags[row * size + col] += 4;
                    }
                    if (((row + col) % 2 + row * col % 3) % 2 == 0)
                    {
                        maskFlags[row * size + col] += 8;
                    }
                }
            }
        }

        for (int col = 0; col < size; col++)
        {
            for (int row = 0; row < size; row++)
            {
                // XOR with 255 for a dark cell makes bit k of maskedModules the cell's colour
                // after mask k. For example, flags 0101 on a dark cell give 11111010: the cell is
                // dark under masks 1 and 3.
                int darkBits = matrix[row * size + col] == 1 ? 255 : 0;
                maskedModules[row * size + col] = maskFlags[row * size + col] ^ darkBits;
            }
        }

        // Each mask is scored on the same masked grid by reading its own bit; only bits 0 to 3 are
        // used.
        for (int mask = 0; mask < 4; mask++)
        {
            scores[mask] = EvaluateMask(ref maskedModules, size, mask);
        }

        int bestMask = 0;
        int bestScore = scores[0];
        // The highest score wins. On a tie the lower mask number is kept, because the comparison
        // is strict.
        for (int mask = 1; mask < 4; mask++)
        {
            if (scores[mask] > bestScore)
            {
                bestMask = mask;
                bestScore = scores[mask];
            }
        }

        // Only cells valued 0 or 1 whose flag set has the chosen mask's bit are flipped; all other
        // codes stay.
        for (int col = 0; col < size; col++)
        {
            for (int row = 0; row < size; row++)
            {
                bool flip = (maskFlags[row * size + col] & (1 << bestMask)) != 0;
                if (flip && matrix[row * size + col] <= 1)
                {
                    matrix[row * size + col] = matrix[row * size + col] == 1 ? 0 : 1;
                }
            }
        }

        return bestMask;
    }

    /// <summary>
    /// Scores a mask by counting its dark modules on the right column and the bottom row, skipping
    /// index 0 of each. The score is the smaller count * 16 plus the larger; right 3 and bottom 5
    /// give 53, so the smaller edge count weighs most. A mask outside 0 to 3 makes no cell dark and
    /// scores 0.
    /// </summary>
    private int EvaluateMask(ref int[] maskedModules, int size, int mask)
    {
        byte[] darkModules = new byte[size * size];
        int maskBit = (mask >= 0 && mask <= 3) ? (1 << mask) : 0;

        for (int col = 0; col < size; col++)
        {
            for (int row = 0; row < size; row++)
            {
                int index = row * size + col;
                if ((maskedModules[index] & maskBit) != 0)
                {
                    darkModules[index] = 1;
                }
            }
        }

        int rightEdgeCount = 0;
        int bottomEdgeCount = 0;
        for (int i = 1; i < size; i++)
        {
            if (darkModules[i * size + (size - 1)] == 1)
            {
                rightEdgeCount++;
            }
            if (darkModules[size * (size - 1) + i] == 1)
            {
                bottomEdgeCount++;
            }
        }

        if (rightEdgeCount <= bottomEdgeCount)
        {
            return rightEdgeCount * 16 + bottomEdgeCount;
        }
        return bottomEdgeCount * 16 + rightEdgeCount;
    }

    /// <summary>
    /// Writes the 15 format bits starting from the end of the string. Characters 14 down to 7 go to
    /// column 8, rows 1 to 8. Characters 6 down to 0 go to row 8, columns 7 down to 1. A '1'
    /// becomes FORMAT_BLACK and anything else FORMAT_WHITE.
    /// </summary>
    private void WriteMicroFormatInformation(ref int[] matrix, int size, string formatInfo)
    {
        for (int i = 0; i < 15; i++)
        {
            if (i <= 7)
            {
                matrix[size * (i + 1) + 8] = formatInfo[14 - i] == '1' ? FORMAT_BLACK : FORMAT_WHITE;
            }
            else
            {
                matrix[size * 8 + (7 - (i - 8))] = formatInfo[14 - i] == '1' ? FORMAT_BLACK : FORMAT_WHITE;
            }
        }
    }
}
