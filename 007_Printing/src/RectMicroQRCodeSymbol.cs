/*
 * Encodes parsed input into a rectangular Micro QR symbol and turns the resulting module grid into
 * layout elements. InitializeLayout checks for data, then MakingBarcode calls PreparingBitmatrix.
 * That method picks a version and builds two parallel lists of bit widths and values, through
 * RMQR_Manual (an optimal segment plan from SelectSegments) when EncodingMode is Auto, or
 * otherwise through RMQR_Automatic (greedy, honouring the forced mode). The lists become a bit
 * string, padded data codewords in Buffer, Reed-Solomon blocks interleaved into Modules, and
 * finally the Bits grid with function patterns, zigzag-placed data, one fixed mask and format
 * information. The methods share state through members such as Codes, Buffer, Modules, Bits,
 * Version, Mask and SegmentIndex, so the grid must be built before MakingBarcode's drawing loops
 * read it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Neodynamic.SDK.Printing;

/// <summary>
/// It represents a RectMicroQR Code Symbol.
/// </summary>
internal class RectMicroQRCodeSymbol : QrCodeEncoderBase
{
	/// <summary>
	/// Negative sentinels stored in Codes in place of characters, marking an ECI switch point and
	/// an FNC1 position. The ECI number for a marker is read from EciAssignments at the same index.
	/// </summary>
	const int EciMarker = -1002;
	const int Fnc1Marker = -1001;

	/// <summary>
	/// Internal mode numbers held in SegmentIndex. Their negatives serve as character-count
	/// placeholders in the width list. The 3-bit mode indicators written into the symbol are
	/// separate values: 1 numeric, 2 alphanumeric, 3 byte, 4 kanji, 7 ECI and 5 FNC1.
	/// </summary>
	const int ModeAlphanumeric = 1;
	const int ModeNumeric = 2;
	const int ModeByte = 3;
	const int ModeKanji = 4;

	//fields...

	static readonly int[] _dataCodeWordsOfRMQR = { 13, 21, 32, 44, 68, 21, 33, 49, 66, 99, 15, 31, 47, 67, 89, 132, 21, 41, 60, 85, 113, 166, 51, 74, 103, 136, 199, 61, 88, 122, 160, 232 };

	/// <summary>
	/// Data capacity in bits per version. Row 0 is for every level except H, and row 1 is for H.
	/// Column 0 is unused, so the version number indexes directly; for example, version 1 at level
	/// H gives 24 bits, which is three data codewords.
	/// </summary>
	static readonly int[,] _dataCapacityBits = {
		{0, 48, 96, 160, 224, 352, 96, 168, 248, 336, 504, 56, 152, 248, 344, 456, 672, 96, 216, 304, 424, 584, 848, 264, 384, 536, 704, 1016, 312, 448, 624, 800, 1216},
		{0, 24, 56, 80, 112, 192, 56, 88, 136, 176, 264, 40, 88, 120, 184, 232, 336, 56, 104, 160, 232, 280, 432, 120, 208, 248, 384, 552, 168, 224, 304, 448, 608}
	};

	/// <summary>
	/// Reed-Solomon block layout, one row per version and level at index (version - 1) * 2 + level,
	/// where level 1 means H. Each triple holds a block count, the data codewords per block and the
	/// error correction codewords per block. In every six-value row here, the second group's blocks
	/// hold one more data codeword than the first group's.
	/// </summary>
	static readonly int[][] _rsBlockConfiguration = {
		new int[]{ 1,  6,  7},
		new int[]{ 1,  3, 10},
		new int[]{ 1, 12,  9},
		new int[]{ 1,  7, 14},
		new int[]{ 1, 20, 12},
		new int[]{ 1, 10, 22},
		new int[]{ 1, 28, 16},
		new int[]{ 1, 14, 30},
		new int[]{ 1, 44, 24},
		new int[]{ 2, 12, 22},
		new int[]{ 1, 12,  9},
		new int[]{ 1,  7, 14},
		new int[]{ 1, 21, 12},
		new int[]{ 1, 11, 22},
		new int[]{ 1, 31, 18},
		new int[]{ 1,  8, 16, 1,  9, 16},
		new int[]{ 1, 42, 24},
		new int[]{ 2, 11, 22},
		new int[]{ 1, 31, 18, 1,  32, 18},
		new int[]{ 3, 11, 22},
		new int[]{ 1,  7,  8},
		new int[]{ 1,  5, 10},
		new int[]{ 1, 19, 12},
		new int[]{ 1, 11, 20},
		new int[]{ 1, 31, 16},
		new int[]{ 1,  7, 16,  1,  8, 16},
		new int[]{ 1, 43, 24},
		new int[]{ 1, 11, 22,  1, 12, 22},
		new int[]{ 1, 28, 16,  1, 29, 16},
		new int[]{ 1, 14, 30,  1, 15, 30},
		new int[]{ 2, 42, 24},
		new int[]{ 3, 14, 30},
		new int[]{ 1, 12,  9},
		new int[]{ 1,  7, 14},
		new int[]{ 1, 27, 14},
		new int[]{ 1, 13, 28},
		new int[]{ 1, 38, 22},
		new int[]{ 2, 10, 20},
		new int[]{ 1, 26, 16,  1, 27, 16},
		new int[]{ 1, 14, 28,  1, 15, 28},
		new int[]{ 1, 36, 20,  1, 37, 20},
		new int[]{ 1, 11, 26,  2, 12, 26},
		new int[]{ 2, 35, 20,  1, 36, 20},
		new int[]{ 2, 13, 28,  2, 14, 28},
		new int[]{ 1, 33, 18},
		new int[]{ 1,  7, 18,  1,  8, 18},
		new int[]{ 1, 48, 26},
		new int[]{ 2, 13, 24},
		new int[]{ 1, 33, 18,  1,  34, 18},
		new int[]{ 2, 10, 24,  1, 11, 24},
		new int[]{ 2, 44, 24},
		new int[]{ 4, 12, 22},
		new int[]{ 2, 42, 24,  1, 43, 24},
		new int[]{ 1, 13, 26,  4, 14, 26},
		new int[]{ 1, 39, 22},
		new int[]{ 1, 10, 20,  1, 11, 20},
		new int[]{ 2, 28, 16},
		new int[]{ 2, 14, 30},
		new int[]{ 2, 39, 22},
		new int[]{ 1, 12, 28,  2, 13, 28},
		new int[]{ 2, 33, 20,  1, 34, 20},
		new int[]{ 4, 14, 26},
		new int[]{ 4, 38, 20},
		new int[]{ 2, 12, 26,  4, 13, 26}
	};

	/// <summary>
	/// Row counts per version, copied into Mask; the next table gives column counts, copied into
	/// Version. Version 1 is therefore 7 rows by 43 columns.
	/// </summary>
	int[] _symbolWidthOfRMQR = { 7, 7, 7, 7, 7, 9, 9, 9, 9, 9, 11, 11, 11, 11, 11, 11, 13, 13, 13, 13, 13, 13, 15, 15, 15, 15, 15, 17, 17, 17, 17, 17 };
	int[] _symbolHeightOfRMQR = { 43, 59, 77, 99, 139, 43, 59, 77, 99, 139, 27, 43, 59, 77, 99, 139, 27, 43, 59, 77, 99, 139, 43, 59, 77, 99, 139, 43, 59, 77, 99, 139 };
	/// <summary>
	/// Eighteen-bit format words, indexed by version - 1, plus 32 at level H. This table feeds the
	/// area to the right of the top-left finder, and the next table feeds the area near the
	/// bottom-right corner.
	/// </summary>
	int[] _formatInformationWOfRMQR = { 129714, 124311, 121821, 115960, 112748, 108361, 104707, 99878, 98062, 90155, 89697, 82244, 81360, 74485, 72895, 66458, 61898, 61167, 53413, 53120, 45844, 44081, 37499, 36190, 29814, 27475, 21785, 19004, 13992, 10637, 6087, 2274, 258919, 257090, 250376, 249133, 242105, 241308, 233686, 233459, 227035, 223742, 219060, 215185, 209925, 207648, 202090, 199247, 194591, 190266, 186736, 181845, 178881, 173540, 170926, 165003, 163235, 156294, 154828, 148457, 147325, 139352, 138770, 131383 };
	int[] _versionInformationHOfRMQR = { 133755, 136542, 142100, 144433, 149669, 153472, 158154, 161519, 167879, 168162, 175784, 176525, 183577, 184892, 191606, 193363, 196867, 204326, 204908, 212809, 213981, 220408, 221874, 228759, 230591, 236442, 239056, 244469, 247393, 252228, 255758, 260139, 942, 7307, 8897, 15844, 16752, 24149, 24607, 32570, 34322, 39223, 42877, 47192, 50380, 56297, 58787, 64134, 67798, 71667, 76217, 79516, 84488, 87341, 93031, 95298, 101738, 102991, 109573, 111392, 118708, 118929, 126683, 127486 };
	/// <summary>
	/// Character count indicator widths per version, in this order: numeric, alphanumeric, byte,
	/// kanji (read through GetCharacterCountBits). Each table's smallest entry (4, 3, 3 and 2 bits)
	/// is the base width that RMQR_Automatic starts its estimate from.
	/// </summary>
	int[] _numErecCcorrForH8 = { 4, 5, 6, 7, 7, 5, 6, 7, 7, 8, 4, 6, 7, 7, 8, 8, 5, 6, 7, 7, 8, 8, 7, 7, 8, 8, 9, 7, 8, 8, 8, 9 };
	int[] _numErecCcorrForH7 = { 3, 5, 5, 6, 6, 5, 5, 6, 6, 7, 4, 5, 6, 6, 7, 7, 5, 6, 6, 7, 7, 8, 6, 7, 7, 7, 8, 6, 7, 7, 8, 8 };
	int[] _numErecCcorrForH6 = { 3, 4, 5, 5, 6, 4, 5, 5, 6, 6, 3, 5, 5, 6, 6, 7, 4, 5, 6, 6, 7, 7, 6, 6, 7, 7, 7, 6, 6, 7, 7, 8 };
	int[] _numErecCcorrForH5 = { 2, 3, 4, 5, 5, 3, 4, 5, 5, 6, 2, 4, 5, 5, 6, 6, 3, 5, 5, 6, 6, 7, 5, 5, 6, 6, 7, 5, 6, 6, 6, 7 };
	/// <summary>
	/// X positions of the vertical alignment columns, four slots per symbol width, for widths of
	/// 43, 59, 77, 99 and 139 columns in that order. Zero marks an unused slot; for example, a
	/// 59-column symbol gets columns 19 and 39.
	/// </summary>
	int[] _centerAlignmentPatternPosition = { 21, 0, 0, 0, 19, 39, 0, 0, 25, 51, 0, 0, 23, 49, 75, 0, 27, 55, 83, 111 };
	readonly byte[,] _numErecCcorr = {
		{0xff, 7, 9, 12, 16, 24, 9, 12, 18, 24, 18, 8, 12, 16, 24, 16, 24, 9, 14, 22, 16, 20, 20, 18, 26, 18, 24, 24, 22, 16, 22, 20, 20},
		{0xff, 10, 14, 22, 30, 22, 14, 22, 16, 22, 22, 10, 20, 16, 22, 30, 30, 14, 28, 20, 28, 26, 28, 18, 24, 24, 22, 26, 20, 30, 28, 26, 26}
	};
	readonly byte[,] _maxNumErroCcorr = {
		{0xff, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1, 1, 1, 1, 2, 2, 1, 1, 1, 2, 2, 3, 1, 1, 2, 2, 3, 1, 2, 2, 3, 4},
		{0xff, 1, 1, 1, 1, 2, 1, 1, 1, 2, 3, 1, 1, 1, 1, 1, 3, 1, 1, 2, 1, 1, 2, 1, 2, 2, 4, 1, 1, 2, 1, 4, 2}
	};

	/// <summary>
	/// Per-version values that SelectSegments uses only to order the candidate versions, smallest
	/// value first.
	/// </summary>
	int[] _qrMaxDataBitsOfRQR = 
	{
		104, 171, 261, 358, 545, 170, 267, 393, 532, 797, 122, 249, 376, 538, 719, 1062, 172, 329, 486, 684, 907, 1328, 409, 596, 830, 1095, 1594, 489, 706, 976, 1283, 1860
	};

	/// <summary>
	/// Requested version on entry to PreparingBitmatrix, replaced there by the version actually
	/// used.
	/// </summary>
	RectMicroQRCodeVersion _rect;

	/// <summary>
	/// Running height in MakingBarcode, advanced by one Margin per grid row.
	/// </summary>
	double _xx;

	/// <summary>
	/// Initializes a new instance of RectMicroQRCodeSymbol class.
	/// </summary>
	public RectMicroQRCodeSymbol() 
	{
	}

	/// <summary>
	/// Gets the Rectangular Micro QR Code version.
	/// </summary>
	public RectMicroQRCodeVersion GetVersion()
	{
		return _rect;
	}

	/// <summary>
	/// Sets the Rectangular Micro QR Code version.
	/// </summary>
	public void SetVersion(RectMicroQRCodeVersion value)
	{
		_rect = value;
	}

	//override base class

	internal override void InitializeLayout()
	{
		// Missing or empty input is rejected before any encoder state is touched.
		if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
			throw new BarcodeException(10000);

		// Base initialisation runs first so that the encoder members used by MakingBarcode are set
		// up.
		base.InitializeLayout();

		MakingBarcode();
	}

	/// <summary>
	/// Internal method for building the barcode
	/// </summary>
	protected virtual void MakingBarcode()
	{
		// Fills Bits with Version columns and Mask rows, stored row-major; the loops below walk it
		// row by row.
		PreparingBitmatrix();

		_xx = 0;			
		
		var xx = 0d;

        // yy keeps the starting offset for the whole drawing; only _xx advances, so it ends at
        // Mask * Margin.
        var yy = _xx;

        int w = 0;

		// Without trailing space, each marked cell becomes one Margin-sized spacer element at its
		// grid position.
		if(GetTrailingSpace() == 0)
		{
            for (int y = 0; y < Mask; y++)
            {

                for (int x = 0; x < Version; x++)
                {
                    w = Bits[y * Version + x];

                    if (IsSpecialMarker(w))
                    {
                        AddSpacerElement(xx + Margin * x, yy + Margin * y, Margin);
                    }
                }

                _xx += Margin;
            }
        }
		else
		{
			// yy is shifted by the trailing space. Boxes that reach upward subtract it again, so
			// their top edge lands on the unshifted row position.
			yy = yy + GetTrailingSpace();

			int t = 0, r = 0, b = 0;

			for (int y = 0; y < Mask; y++)
			{

				for (int x = 0; x < Version; x++)
				{
					w = Bits[y * Version + x];

                    if (IsSpecialMarker(w))
					{
						// Top, right and top-right neighbours of the cell; any position outside
						// the grid is read as 0.
						if(y > 0) t = Bits[(y - 1) * Version + x]; else t = 0;
						if(x < Version - 1) r = Bits[y * Version + x + 1]; else r = 0;
						if(y > 0 && x < Version - 1) b = Bits[(y - 1) * Version + x + 1]; else b = 0;

						// If neither the top nor the right neighbour is marked, the box is
						// extended by the trailing space both upward and to the right. If only the
						// top is unmarked, it is extended upward. If only the right is unmarked,
						// it is extended to the right.
						if(!IsSpecialMarker(t) && !IsSpecialMarker(r))
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x, yy + Margin * y - GetTrailingSpace(), Margin + GetTrailingSpace(), Margin + GetTrailingSpace()));
						else if(!IsSpecialMarker(t) && IsSpecialMarker(r))
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x, yy + Margin * y - GetTrailingSpace(), Margin, Margin + GetTrailingSpace()));
						else if(IsSpecialMarker(t) && !IsSpecialMarker(r))
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x, yy + Margin * y, Margin + GetTrailingSpace(), Margin));
						else if(!IsSpecialMarker(b))
						{
                            // Top and right are marked but the diagonal is not. The box is
                            // extended to the right, and a second box of width |trailing space| is
                            // added past that extension, reaching up by the trailing space.
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x, yy + Margin * y, Margin + GetTrailingSpace(), Margin));
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x + Margin + GetTrailingSpace(), yy + Margin * y - GetTrailingSpace(), Math.Abs(GetTrailingSpace()), Margin + GetTrailingSpace()));
						}
						else
                            layout.GetBars().Add(new BoundingBox(xx + Margin * x, yy + Margin * y, Margin, Margin));
					}
				}

				_xx += Margin;
			}
		}
	}

	/// <summary>
	/// Builds the segment stream greedily, one character at a time, keeping a forced EncodingMode
	/// where the characters allow it, then picks the version with the smallest capacity that fits.
	/// The outputs are parallel lists: stream holds bit widths and indexMode holds the values to
	/// write in them. A width of -mode with value -1 is a count placeholder, patched once its
	/// segment ends.
	/// </summary>
	private RectMicroQRCodeVersion RMQR_Automatic(out List<int> stream, out List<int> indexMode, out int bitStreamLen)
	{
		List<int> stream02 = new List<int>();
		List<int> indexMode02 = new List<int>();
		int newBitStreamLen = 0;
		int asgnt = 0;

		int inputStreamLen = this.Codes.Length;

		int i = 0;

		// A leading ECI marker writes mode indicator 7, then the assignment number in 8, 16 or 24
		// bits with prefix 0, 10 or 110. For example, assignment 26 gives widths 3, 1, 7 with
		// values 7, 0, 26.
		if (this.Codes[i] == EciMarker)
		{
			stream02.Add(3);
			indexMode02.Add(7);

			if (this.EciAssignments[i] <= 127) {
				stream02.Add(1);
				indexMode02.Add(0);
				stream02.Add(7);
				indexMode02.Add(this.EciAssignments[i]);
			} else if (this.EciAssignments[i] > 127 && this.EciAssignments[i] <= 16383) {
				stream02.Add(2);
				indexMode02.Add(2);
				stream02.Add(14);
				indexMode02.Add(this.EciAssignments[i]);
			} else {
				stream02.Add(3);
				indexMode02.Add(6);
				stream02.Add(21);
				indexMode02.Add(this.EciAssignments[i]);
			}
			i++;
		}
		// A leading FNC1 marker writes only indicator 5 and opens no segment.
		if (this.Codes[i] == Fnc1Marker) {
			stream02.Add(3);
			indexMode02.Add(5);
			i++;
		}
		
		//in case there's no encoding restriction specified we'll use Auto to determine the best encoding,
		//otherwise we'll force the transition between the encoding types
		if(this.EncodingMode == QRCodeEncoding.Auto)
		{
			// Under Auto, DeviveQRCodeMode picks the first mode from whatever SegmentIndex
			// currently holds.
			SegmentIndex = DeviveQRCodeMode(i);
		}
		else
		{
			// A forced mode is kept unless the first character cannot be encoded in it. In that
			// case the derived mode overwrites EncodingMode itself.
			bool switched = false;
			if(EncodingMode == QRCodeEncoding.Numeric) 
			{ 
				if(!IsAsciiDigit(this.Codes[i])) {
					SegmentIndex = DeviveQRCodeMode(i);
					switched = true;
				}
			} else if(EncodingMode == QRCodeEncoding.AlphaNumeric) {
				if(!IsAlphanumeric(this.Codes[i])) 
				{
					SegmentIndex = DeviveQRCodeMode(i);
					switched = true;
				}
			} else if(EncodingMode == QRCodeEncoding.Byte) {
				if(IsKanji(this.Codes[i])) 
				{
					SegmentIndex = DeviveQRCodeMode(i);
					switched = true;
				}
			} else if(EncodingMode == QRCodeEncoding.Kanji) {
				if(!IsKanji(this.Codes[i])) 
				{
					SegmentIndex = DeviveQRCodeMode(i);
					switched = true;
				}
			}
			if(switched)
			{
				if(SegmentIndex == ModeAlphanumeric) EncodingMode = QRCodeEncoding.AlphaNumeric;
				else if(SegmentIndex == ModeByte) EncodingMode = QRCodeEncoding.Byte;
				else if(SegmentIndex == ModeKanji) EncodingMode = QRCodeEncoding.Kanji;
				else if(SegmentIndex == ModeNumeric) EncodingMode = QRCodeEncoding.Numeric;
			}
		}
		
		// EncodingMode is tested before SegmentIndex, so a forced mode takes priority. Under Auto
		// none of the mode comparisons match and the derived SegmentIndex decides.
		if(this.EncodingMode == QRCodeEncoding.AlphaNumeric || SegmentIndex == ModeAlphanumeric) {
			SegmentIndex = ModeAlphanumeric;
			stream02.Add(3);
			indexMode02.Add(2);
		} else if(this.EncodingMode == QRCodeEncoding.Byte || SegmentIndex == ModeByte) {
			SegmentIndex = ModeByte;
			stream02.Add(3);
			indexMode02.Add(3);
		} else if(this.EncodingMode == QRCodeEncoding.Kanji || SegmentIndex == ModeKanji) {
			SegmentIndex = ModeKanji;
			stream02.Add(3);
			indexMode02.Add(4);
		} else if(this.EncodingMode == QRCodeEncoding.Numeric || SegmentIndex == ModeNumeric) {
			SegmentIndex = ModeNumeric;
			stream02.Add(3);
			indexMode02.Add(1);
		}
		// Count placeholder; asgnt records its index so the count can be written there when the
		// segment closes.
		stream02.Add(-SegmentIndex);
		indexMode02.Add(-1);

		asgnt = indexMode02.Count - 1;

		// The four mode blocks below are separate ifs, not else-ifs. When one block closes its
		// segment and switches mode, a later block can consume the next character in the same
		// pass.
		while (i < inputStreamLen)
		{
			// A mid-stream ECI marker closes the open segment by patching its count, writes the
			// designator, and opens a segment in the mode derived for the character after the
			// marker.
			if (this.Codes[i] == EciMarker)
			{
				stream02[asgnt] = -SegmentIndex;
				indexMode02[asgnt] = newBitStreamLen;
				newBitStreamLen = 0;

				stream02.Add(3);
				indexMode02.Add(7);

				if (this.EciAssignments[i] <= 127) {
					stream02.Add(1);
					indexMode02.Add(0);
					stream02.Add(7);
					indexMode02.Add(this.EciAssignments[i]);
				} else if (this.EciAssignments[i] > 127 && this.EciAssignments[i] <= 16383) {
					stream02.Add(2);
					indexMode02.Add(2);
					stream02.Add(14);
					indexMode02.Add(this.EciAssignments[i]);
				} else {
					stream02.Add(3);
					indexMode02.Add(6);
					stream02.Add(21);
					indexMode02.Add(this.EciAssignments[i]);
				}
				i++;
				SegmentIndex = DeviveQRCodeMode(i);

				if (SegmentIndex == ModeAlphanumeric) {
					stream02.Add(3);
					indexMode02.Add(2);
				} else if (SegmentIndex == ModeByte) {
					stream02.Add(3);
					indexMode02.Add(3);
				} else if (SegmentIndex == ModeKanji) {
					stream02.Add(3);
					indexMode02.Add(4);
				} else if (SegmentIndex == ModeNumeric) {
					stream02.Add(3);
					indexMode02.Add(1);
				}
				stream02.Add(-SegmentIndex);
				indexMode02.Add(-1);
				asgnt = indexMode02.Count-1;

			}

			// Numeric packs three digits into 10 bits, two into 7 and one into 4. For example,
			// "123" is written as 123 in 10 bits and adds 3 to the count.
			if (SegmentIndex == ModeNumeric) {
				if (this.IsAsciiDigit(this.Codes[i])) {
					if ((i + 1 < inputStreamLen) && this.IsAsciiDigit(this.Codes[i + 1])) {
						if ((i + 2 < inputStreamLen) && this.IsAsciiDigit(this.Codes[i + 2])) {
							stream02.Add(10);
							indexMode02.Add((this.Codes[i] - 0x30) * 100 + (this.Codes[i + 1] - 0x30) * 10 + (this.Codes[i + 2] - 0x30));
							newBitStreamLen += 3;
							i += 3;
						} else {
							stream02.Add(7);
							indexMode02.Add((this.Codes[i] - 0x30) * 10 + (this.Codes[i + 1] - 0x30));
							newBitStreamLen += 2;
							i += 2;
						}
					} else {
						stream02.Add(4);
						indexMode02.Add((this.Codes[i] - 0x30));
						newBitStreamLen += 1;
						i += 1;
					}
				} else {
					// A non-digit closes the numeric segment: the placeholder receives
					// -ModeNumeric and the digit count, and a header opens for the newly derived
					// mode.
					stream02[asgnt] = -ModeNumeric;
					indexMode02[asgnt] = newBitStreamLen;
					newBitStreamLen = 0;
					SegmentIndex = DeviveQRCodeMode(i);
					if (SegmentIndex == ModeAlphanumeric) {
						stream02.Add(3);
						indexMode02.Add(2);
					} else if (SegmentIndex == ModeByte) {
						stream02.Add(3);
						indexMode02.Add(3);
					} else if (SegmentIndex == ModeKanji) {
						stream02.Add(3);
						indexMode02.Add(4);
					} else if (SegmentIndex == ModeNumeric) {
						stream02.Add(3);
						indexMode02.Add(1);
					}
					stream02.Add(-SegmentIndex);

					indexMode02.Add(-1);
					asgnt = indexMode02.Count-1;
				}
			}
			// Under a forced alphanumeric mode, the mode is re-derived only for characters outside
			// the set. Otherwise every character is checked again, which allows a switch to
			// numeric on a long digit run.
			if (SegmentIndex == ModeAlphanumeric) {
				if(this.EncodingMode == QRCodeEncoding.AlphaNumeric) {
					if(!this.IsAlphanumeric(this.Codes[i])) {
						SegmentIndex = DeviveQRCodeMode(i);
					}
				} else {
					SegmentIndex = DeviveQRCodeMode(i);
				}
				if (SegmentIndex == ModeAlphanumeric) {
					// A pair is written in 11 bits as a * 45 + b, where a and b are the character
					// values (for example, 10 and 11 give 461). A lone final character takes 6
					// bits.
					if (((i + 1) < inputStreamLen) && this.IsAlphanumeric(this.Codes[i + 1])) {
						stream02.Add(11);
						indexMode02.Add(this.GetAlphanumericValue(this.Codes[i]) * 45 + this.GetAlphanumericValue(this.Codes[i + 1]));
						newBitStreamLen += 2;
						i += 2;
					} else {
						stream02.Add(6);
						indexMode02.Add(this.GetAlphanumericValue(this.Codes[i]));
						newBitStreamLen += 1;
						i += 1;
					}
				} else {
					// Closing the alphanumeric segment follows the same pattern as numeric: patch
					// the count, then open a header for the derived mode.
					stream02[asgnt] = -ModeAlphanumeric;
					indexMode02[asgnt] = newBitStreamLen;
					newBitStreamLen = 0;
					SegmentIndex = DeviveQRCodeMode(i);
					if (SegmentIndex == ModeAlphanumeric) {
						stream02.Add(3);
						indexMode02.Add(2);
					} else if (SegmentIndex == ModeByte) {
						stream02.Add(3);
						indexMode02.Add(3);
					} else if (SegmentIndex == ModeKanji) {
						stream02.Add(3);
						indexMode02.Add(4);
					} else if (SegmentIndex == ModeNumeric) {
						stream02.Add(3);
						indexMode02.Add(1);
					}
					stream02.Add(-SegmentIndex);
					indexMode02.Add(-1);
					asgnt = indexMode02.Count-1;
				}
			}
			// A forced byte mode is left only for a kanji character.
			if (SegmentIndex == ModeByte) {
				if(this.EncodingMode == QRCodeEncoding.Byte) {
					if(this.IsKanji(this.Codes[i])) {
						SegmentIndex = DeviveQRCodeMode(i);
					}
				} else {
					SegmentIndex = DeviveQRCodeMode(i);
				}
				if (SegmentIndex == ModeByte) {
					//the FNC1 marker is written as GS (29)
					stream02.Add(8);
					indexMode02.Add(this.Codes[i] == Fnc1Marker ? 0x1D : this.Codes[i]);
					newBitStreamLen += 1;
					i += 1;
				} else {
					// Closing a byte segment writes the byte count into its placeholder before the
					// new header is added.
					stream02[asgnt] = -ModeByte;
					indexMode02[asgnt] = newBitStreamLen;
					newBitStreamLen = 0;
					SegmentIndex = DeviveQRCodeMode(i);
					if (SegmentIndex == ModeAlphanumeric) {
						stream02.Add(3);
						indexMode02.Add(2);
					} else if (SegmentIndex == ModeByte) {
						stream02.Add(3);
						indexMode02.Add(3);
					} else if (SegmentIndex == ModeKanji) {
						stream02.Add(3);
						indexMode02.Add(4);
					} else if (SegmentIndex == ModeNumeric) {
						stream02.Add(3);
						indexMode02.Add(1);
					}
					stream02.Add(-SegmentIndex);
					indexMode02.Add(-1);
					asgnt = indexMode02.Count-1;
				}
			}
			// A forced kanji mode is left only for a non-kanji character.
			if (SegmentIndex == ModeKanji) {
				if(this.EncodingMode == QRCodeEncoding.Kanji) {
					if(!this.IsKanji(this.Codes[i])) {
						SegmentIndex = DeviveQRCodeMode(i);
					}
				} else {
					SegmentIndex = DeviveQRCodeMode(i);
				}
				if (SegmentIndex == ModeKanji) {
					// A kanji code from 0x8140 to 0x9FFC is rebased by 0x8140, any other by
					// 0xC140, then packed as upper * 0xC0 + lower in 13 bits. For example, 0x935F
					// becomes 0x121F, giving 18 * 192 + 31 = 3487.
					int revChar = this.Codes[i];
					if (revChar >= 0x8140 && revChar <= 0x9FFC)
						revChar -= 0x8140;
					else
						revChar -= 0xC140;

					int lowerByte = (revChar & 0x00FF);
					int upperByte = (revChar >> 8);

					stream02.Add(13);
					indexMode02.Add(upperByte * 0xC0 + lowerByte);
					newBitStreamLen += 1;
					i += 1;
				} else {
					stream02[asgnt] = -ModeKanji;
					indexMode02[asgnt] = newBitStreamLen;
					newBitStreamLen = 0;
					SegmentIndex = DeviveQRCodeMode(i);
					if (SegmentIndex == ModeAlphanumeric) {
						stream02.Add(3);
						indexMode02.Add(2);
					} else if (SegmentIndex == ModeByte) {
						stream02.Add(3);
						indexMode02.Add(3);
					} else if (SegmentIndex == ModeKanji) {
						stream02.Add(3);
						indexMode02.Add(4);
					} else if (SegmentIndex == ModeNumeric) {
						stream02.Add(3);
						indexMode02.Add(1);
					}
					stream02.Add(-SegmentIndex);

					indexMode02.Add(-1);
					asgnt = indexMode02.Count-1;
				}
			}
		}
		// Patches the count of the last segment, which no switch has closed.
		indexMode02[asgnt] = newBitStreamLen;

		int qrMaxDataBits;

		int stream02Len = stream02.Count;
		int tmpBitStreamLen02 = 0;
		int numericCount = 0, alphanumericCount = 0, byteCount = 0, kanjiCount = 0;

		// Sums the fixed widths. Each segment header is counted with the base count width for its
		// mode (4, 3, 3 or 2 bits), and the number of segments per mode is tallied.
		for (int x = 0; x < stream02Len; x++) {
			if (stream02[x] < 0) {
				if (stream02[x] == -ModeNumeric) {
					tmpBitStreamLen02 += 4;
					numericCount++;
				} else if (stream02[x] == -ModeAlphanumeric) {
					tmpBitStreamLen02 += 3;
					alphanumericCount++;
				} else if (stream02[x] == -ModeByte) {
					tmpBitStreamLen02 += 3;
					byteCount++;
				} else if (stream02[x] == -ModeKanji) {
					tmpBitStreamLen02 += 2;
					kanjiCount++;
				}
			} else {
				tmpBitStreamLen02 += stream02[x];
			}
		}

		RectMicroQRCodeVersion sw = RectMicroQRCodeVersion.Auto;

		// Level H reads row 1 of the capacity table; every other level reads row 0.
		int chkCapacity = this.ErrorCorrection == QRCodeErrorCorrectionLevel.H ? 1 : 0;
		qrMaxDataBits = 0;

		// Scans versions 32 down to 1, adding that version's extra count bits for each segment. It
		// keeps the fitting version with the smallest capacity; on a tie the higher version number
		// stays, because a later match replaces it only on a strictly smaller capacity. If nothing
		// fits, the result stays Auto with 0 bits.
		for (int qrMaxDataBits_cnt = 32; qrMaxDataBits_cnt >= 1; qrMaxDataBits_cnt--) {
			int additionalBits = numericCount * (_numErecCcorrForH8[qrMaxDataBits_cnt-1] - 4) +
								alphanumericCount * (_numErecCcorrForH7[qrMaxDataBits_cnt-1] - 3) +
								byteCount * (_numErecCcorrForH6[qrMaxDataBits_cnt-1] - 3) +
								kanjiCount * (_numErecCcorrForH5[qrMaxDataBits_cnt-1] - 2);
			if (_dataCapacityBits[chkCapacity, qrMaxDataBits_cnt] >= tmpBitStreamLen02 + additionalBits) {
				if (qrMaxDataBits == 0) {
					qrMaxDataBits = _dataCapacityBits[chkCapacity, qrMaxDataBits_cnt];
					sw = (RectMicroQRCodeVersion)qrMaxDataBits_cnt;
				} else if (_dataCapacityBits[chkCapacity, qrMaxDataBits_cnt] < qrMaxDataBits) {
					qrMaxDataBits = _dataCapacityBits[chkCapacity, qrMaxDataBits_cnt];
					sw = (RectMicroQRCodeVersion)qrMaxDataBits_cnt;
				}
			}
		}
		stream = stream02;
		indexMode = indexMode02;
		bitStreamLen = qrMaxDataBits;

		return sw;
	}

	/// <summary>
	/// Used when EncodingMode is Auto. SelectSegments chooses the version and an optimal segment
	/// plan, and this method converts the plan into the same width and value lists that
	/// RMQR_Automatic produces. Segment lengths are known in advance, so characters are not
	/// classified again; i walks Codes in step with the segments.
	/// </summary>
	private RectMicroQRCodeVersion RMQR_Manual(out List<int> stream, out List<int> indexMode, out int bitStreamLen)
	{
		List<int> stream02;
		List<int> indexMode02;

		int newBitStreamLen;
		int asgnt;
		int qrMaxIndex = -1;

		//get the smallest version that can contain the input data
		List<Segment> optList = SelectSegments(this.Codes, (int)this.ErrorCorrection, out qrMaxIndex);
		// The caller treats a returned Auto as failure to fit.
		if (qrMaxIndex == -1)
		{
			stream = new List<int>(); indexMode = new List<int>(); bitStreamLen = 0;

			return RectMicroQRCodeVersion.Auto;
		}

		RectMicroQRCodeVersion result = (RectMicroQRCodeVersion)qrMaxIndex;

		stream02 = new List<int>();
		indexMode02 = new List<int>();
		newBitStreamLen = 0;
		asgnt = 0;
		int i = 0;
		SegmentIndex = 0;

		foreach (Segment item in optList)
		{ 
			// ECI segment: any open count is patched first, then indicator 7 and the designator
			// are written as in RMQR_Automatic, using the assignment stored at the marker's index.
			if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode7))
			{
				if (SegmentIndex > 0 && newBitStreamLen > 0)
				{
					stream02[asgnt] = -SegmentIndex;
					indexMode02[asgnt] = newBitStreamLen;
					newBitStreamLen = 0;
				}
				stream02.Add(3);
				indexMode02.Add(7);

				if (this.EciAssignments[i] <= 127) {
					stream02.Add(1);
					indexMode02.Add(0);
					stream02.Add(7);
					indexMode02.Add(this.EciAssignments[i]);
				} else if (this.EciAssignments[i] > 127 && this.EciAssignments[i] <= 16383) {
					stream02.Add(2);
					indexMode02.Add(2);
					stream02.Add(14);
					indexMode02.Add(this.EciAssignments[i]);
				} else {
					stream02.Add(3);
					indexMode02.Add(6);
					stream02.Add(21);
					indexMode02.Add(this.EciAssignments[i]);
				}
				i++;
			}
			else if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode5))
			{
				// An FNC1 segment writes indicator 5 and consumes its marker.
				stream02.Add(3);
				indexMode02.Add(5);
				i++;
			}
			else
			{
				// Data segment: writes the mode indicator, then a count placeholder that is
				// patched after the character loop.
				if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode2)) { SegmentIndex = ModeAlphanumeric; stream02.Add(3); indexMode02.Add(2); }
				else if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode1)) { SegmentIndex = ModeNumeric; stream02.Add(3); indexMode02.Add(1); }
				else if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode3)) { SegmentIndex = ModeByte; stream02.Add(3); indexMode02.Add(3); }
				else if (ReferenceEquals(item.GetMode(), SymbolSpec.ExtMode4)) { SegmentIndex = ModeKanji; stream02.Add(3); indexMode02.Add(4); }
				stream02.Add(-SegmentIndex); indexMode02.Add(-1); asgnt = indexMode02.Count-1;

				int length = item.GetCount();
				for (int j = 0; j < length; j++) {

					// Digits are grouped by their position within the segment, not by testing
					// them, so a numeric segment must hold only digits. For example, 5 digits give
					// a group of 3 and then a group of 2.
					if (SegmentIndex == ModeNumeric) {
						if (j + 1 < length) {
							if (j + 2 < length) {
								stream02.Add(10);
								indexMode02.Add((this.Codes[i] - 0x30) * 100 + (this.Codes[i + 1] - 0x30) * 10 + (this.Codes[i + 2] - 0x30));
								newBitStreamLen += 3;
								i += 3;
								j += 2;
							} else {
								stream02.Add(7);
								indexMode02.Add((this.Codes[i] - 0x30) * 10 + (this.Codes[i + 1] - 0x30));
								newBitStreamLen += 2;
								i += 2;
								j++;
							}
						} else {
							stream02.Add(4);
							indexMode02.Add((this.Codes[i] - 0x30));
							newBitStreamLen += 1;
							i += 1;
						}
					} else if (SegmentIndex == ModeAlphanumeric) {
						if ((j + 1) < length) {
							stream02.Add(11);
							indexMode02.Add(this.GetAlphanumericValue(this.Codes[i]) * 45 + this.GetAlphanumericValue(this.Codes[i + 1]));
							newBitStreamLen += 2;
							i += 2;
							j++;
						} else {
							stream02.Add(6);
							indexMode02.Add(this.GetAlphanumericValue(this.Codes[i]));
							newBitStreamLen += 1;
							i += 1;
						}
					} else if (SegmentIndex == ModeByte) {
						//the FNC1 marker is written as GS (29)
						stream02.Add(8);
						indexMode02.Add(this.Codes[i] == Fnc1Marker ? 0x1D : this.Codes[i]);
						newBitStreamLen += 1;
						i += 1;
					} else if (SegmentIndex == ModeKanji) {
						int revChar = this.Codes[i];
						if (revChar >= 0x8140 && revChar <= 0x9FFC)
							revChar -= 0x8140;
						else
							revChar -= 0xC140;
						int lowerByte = (revChar & 0x00FF);
						int upperByte = (revChar >> 8);
						
						stream02.Add(13);
						indexMode02.Add(upperByte * 0xC0 + lowerByte);
						newBitStreamLen += 1;
						i += 1;
					}

				}
				// Closes the segment with the number of characters written.
				stream02[asgnt] = -SegmentIndex;
				indexMode02[asgnt] = newBitStreamLen;
				newBitStreamLen = 0;
			}
		}

		stream = stream02;
		indexMode = indexMode02;

		// bitStreamLen returns the capacity of the chosen version, not the length of the encoded
		// data.
		int chkCapacity = this.ErrorCorrection == QRCodeErrorCorrectionLevel.H ? 1 : 0;
		bitStreamLen = _dataCapacityBits[chkCapacity, (int)result];

        return result;
	}

	/// <summary>
	/// Turns Codes into the finished module grid. It picks the version, writes and pads the data
	/// codewords, adds and interleaves the Reed-Solomon codewords, draws the function patterns,
	/// places the data, applies the mask and writes the format information.
	/// </summary>
	private void PreparingBitmatrix()
	{
		// The requested version is kept in CurrentEci. A nonzero value forces that version, as
		// long as the data fits in it.
		CurrentEci = (int)this._rect;

		// ParseData fills Codes; a null result is reported as BarcodeException 10000.
		ParseData(GetBarcodeData());
		if (Codes == null)
			throw new BarcodeException(10000);

		List<int> stream = new List<int>();
		List<int> streamMode = new List<int>();
		int bitStreamLen = 0;
		int errorCorrectionIndex = this.ErrorCorrection == QRCodeErrorCorrectionLevel.H ? 1 : 0;

		// Auto encoding takes the optimal-plan path. Any exception raised there becomes
		// BarcodeException 15000.
		if (EncodingMode == QRCodeEncoding.Auto)
		{
			RectMicroQRCodeVersion sw = RectMicroQRCodeVersion.Auto;

			try { 
				sw = RMQR_Manual(out stream, out streamMode, out bitStreamLen);
			} catch(Exception) {
				throw new BarcodeException(15000);
			}

			if (sw == RectMicroQRCodeVersion.Auto)
				throw new BarcodeException(15000);

			// With no requested version, the smallest fitting version is used. Otherwise the
			// requested version must have at least the capacity of the computed one.
			if (CurrentEci == 0)
			{
				this._rect = sw;
			}
			else
			{
				if (_dataCapacityBits[errorCorrectionIndex, (int)sw] > _dataCapacityBits[errorCorrectionIndex, CurrentEci])
					throw new BarcodeException(15000);

				this._rect = (RectMicroQRCodeVersion)CurrentEci;
			}
		}
		else
		{
			// A forced encoding mode takes the greedy path. A requested version replaces its
			// result only when its capacity is not smaller.
			this._rect = RMQR_Automatic(out stream, out streamMode, out bitStreamLen);
			if (CurrentEci > 0)
			{
				if (this._rect != RectMicroQRCodeVersion.Auto && _dataCapacityBits[errorCorrectionIndex, CurrentEci] >= _dataCapacityBits[errorCorrectionIndex, (int)this._rect])
				{
					this._rect = (RectMicroQRCodeVersion)CurrentEci;
				}
				else
                    throw new BarcodeException(15000);
            }
			if (this._rect == RectMicroQRCodeVersion.Auto)
				throw new BarcodeException(15000);
		}

		// Capacity of the final version. This can exceed the capacity the stream was planned for
		// when a larger version was requested.
		bitStreamLen = _dataCapacityBits[errorCorrectionIndex, (int)this._rect];
		// Records the version in use among the barcode attributes, under a key read from
		// resources.
		GetAttributes().Add(ResourceStrings2.GetString(1460784693), this._rect);

		int versionIndex = (int)this._rect;

		//Character count indicator lengths depend on the version
		for (int i = 0; i < stream.Count; i++)
		{
			// Count placeholders become the count widths of the final version; for example,
			// numeric in version 1 takes 4 bits.
			if (stream[i] < 0)
			{
				if (stream[i] == -ModeNumeric)
					stream[i] = GetCharacterCountBits(versionIndex, ModeNumeric);
				else if (stream[i] == -ModeAlphanumeric)
					stream[i] = GetCharacterCountBits(versionIndex, ModeAlphanumeric);
				else if (stream[i] == -ModeByte)
					stream[i] = GetCharacterCountBits(versionIndex, ModeByte);
				else if (stream[i] == -ModeKanji)
					stream[i] = GetCharacterCountBits(versionIndex, ModeKanji);
			}
		}

		StringBuilder bits = new StringBuilder();
		for (int i = 0; i < stream.Count; i++)
		{
			// Each value is written at its width. For the digits 123, the entries (3,1), (4,3),
			// (10,123) produce 001, 0011 and 0001111011.
			bits.Append(ToBinaryPadded(streamMode[i], stream[i]));
		}

		//Terminator
		if (bitStreamLen > bits.Length)
		{
			// If room remains, one resource string is appended when at least 3 bits are free.
			// Otherwise a second resource string is left-padded with zeros to exactly the free
			// length.
			if (bitStreamLen - bits.Length >= 3)
				bits.Append(ResourceStrings2.GetString(1460771788));
			else
				bits.Append(ResourceStrings2.GetString(1460767125).PadLeft(bitStreamLen - bits.Length, '0'));
		}

		// Pads to a whole byte, then cuts the bit string into 8-bit codewords appended to Buffer.
		int remainder = bits.Length % 8;
		if (remainder > 0)
		{
			bits.Append(ResourceStrings2.GetString(1460767125).PadLeft(8 - remainder, '0'));
		}

		string bitString = bits.ToString();
		for (int i = 0; i < bitString.Length; i += 8)
		{
			Buffer.Add(Convert.ToInt32(bitString.Substring(i, 8), 2));
		}

		//Pad codewords
		int numDataCodeWords = bitStreamLen / 8;
		// Missing data codewords are filled with 236 and 17 alternately, starting with 236; for
		// example, three missing give 236, 17, 236.
		if (Buffer.Count < numDataCodeWords)
		{
			int padCount = numDataCodeWords - Buffer.Count;
			bool firstPad = true;
			for (int i = 0; i < padCount; i++)
			{
				if (firstPad)
					Buffer.Add(236);
				else
					Buffer.Add(17);
				firstPad = !firstPad;
			}
		}

		// Data plus error correction codewords for the version. This sizes Modules and sets how
		// many bits the zigzag places.
		int totalCodeWords = _dataCodeWordsOfRMQR[versionIndex - 1];

		ReedSolomonEncoder errorP = new ReedSolomonEncoder();
		// GF(256) arithmetic with polynomial 285, which is x^8 + x^4 + x^3 + x^2 + 1.
		errorP.InitializeTables(285); //Primitive polynomial

		int[] blockConfig = _rsBlockConfiguration[(versionIndex - 1) * 2 + errorCorrectionIndex];
		int groupCount = blockConfig.Length / 3;
		int[] dataCodeWords = Buffer.ToArray();

		// Rows are sized by the larger data count, blockConfig[4] when there are two groups. Every
		// cell starts at -1, so a shorter block leaves a gap that interleaving skips.
		int numRSBlocks = groupCount > 1 ? blockConfig[0] + blockConfig[3] : blockConfig[0];
		int[,] dataCodeArray = new int[numRSBlocks, groupCount > 1 ? blockConfig[4] : blockConfig[1]];
		int[,] errorCodeArray = new int[numRSBlocks, blockConfig[2]];

		for (int blk = 0; blk < numRSBlocks; blk++)
		{
			for (int k = 0; k < dataCodeArray.GetLength(1); k++) dataCodeArray[blk, k] = -1;
			for (int k = 0; k < errorCodeArray.GetLength(1); k++) errorCodeArray[blk, k] = -1;
		}

		int offset = 0;
		int blockIndex = 0;
		// Data codewords are taken from Buffer in order, block after block. Each block's parity is
		// computed over that block's data alone and stored after it.
		for (int group = 0; group < groupCount; group++)
		{
			int blocksInGroup = blockConfig[group * 3];
			for (int n = 0; n < blocksInGroup; n++)
			{
				int numDataCodes = blockConfig[group * 3 + 1];
				int numErroCorrCodewords = blockConfig[group * 3 + 2];
				int[] rsTextWolds = new int[numDataCodes + numErroCorrCodewords];
				Array.Copy(dataCodeWords, offset, rsTextWolds, 0, numDataCodes);
				offset += numDataCodes;

				errorP.BuildGenerator(numErroCorrCodewords, 0);
				errorP.ComputeParity(ref rsTextWolds, numDataCodes);

				for (int k = 0; k < numDataCodes; k++)
					dataCodeArray[blockIndex, k] = rsTextWolds[k];
				for (int k = 0; k < numErroCorrCodewords; k++)
					errorCodeArray[blockIndex, k] = rsTextWolds[numDataCodes + k];

				blockIndex++;
			}
		}

		//Interleaving of data and error correction codewords
		Modules = new int[totalCodeWords];
		offset = 0;
		// Interleaves position by position: the k-th data codeword of every block, then likewise
		// for the error codewords. For blocks of 8 and 9 data codewords, the data part ends d0[7],
		// d1[7], d1[8].
		for (int h = 0; h < dataCodeArray.GetLength(1); h++)
		{
			for (int blk = 0; blk < numRSBlocks; blk++)
			{
				if (dataCodeArray[blk, h] > -1)
				{
					Modules[offset] = dataCodeArray[blk, h];
					offset++;
				}
			}
		}
		for (int h = 0; h < errorCodeArray.GetLength(1); h++)
		{
			for (int blk = 0; blk < numRSBlocks; blk++)
			{
				if (errorCodeArray[blk, h] > -1)
				{
					Modules[offset] = errorCodeArray[blk, h];
					offset++;
				}
			}
		}

		// Version receives the column count and Mask the row count; width and height below are
		// their aliases.
		Version = _symbolHeightOfRMQR[versionIndex - 1];
		Mask = _symbolWidthOfRMQR[versionIndex - 1];

		int width = Version;
		int height = Mask;

		Bits = new int[Version * Mask];

		//Timing patterns on the outer rows and columns
		for (int drCnt = 0; drCnt < width; drCnt++)
		{
			// The top and bottom rows alternate 17 at even columns and 16 at odd ones; the next
			// loop does the same down the left and right columns. Function cells in this method
			// use values other than 0 and 1, so data placement and masking pass over them.
			if(drCnt % 2 != 0)
			{
				Bits[drCnt] = 16;
				Bits[(height - 1) * width + drCnt] = 16;
			}
			else
			{
				Bits[drCnt] = 17;
				Bits[(height - 1) * width + drCnt] = 17;
			}
		}
		for (int dcCnt = 0; dcCnt < height; dcCnt++)
		{
			if (dcCnt % 2 != 0)
			{
				Bits[dcCnt * width] = 16;
				Bits[dcCnt * width + (width - 1)] = 16;
			}
			else
			{
				Bits[dcCnt * width] = 17;
				Bits[dcCnt * width + (width - 1)] = 17;
			}
		}

        DrawFinderPattern(ref Bits, width, 0, 0);

		// A 5x5 pattern in the bottom-right corner: the outer ring and the centre are set to 3,
		// and the remaining cells to 2.
		byte[] fp = new byte[] { 0x1F, 0x11, 0x15, 0x11, 0x1F };

		for (int i = 0; i < 5; i++)
			for (int j = 0; j < 5; j++)
			{
				if ((fp[j] & (0x10 >> i)) != 0)
					Bits[(height - 5) * width + width * i + (width - 5) + j] = 3;
				else
					Bits[(height - 5) * width + width * i + (width - 5) + j] = 2;
			}

		//sub finder patterns

		Bits[(height - 2) * width] = 3;             // Low Left
		// Three-cell corner marks, bottom-left here and top-right below, using 3 and 2 like the
		// 5x5 pattern.
		Bits[(height - 2) * width + 1] = 2;
		Bits[(height - 1) * width + 1] = 3;

		Bits[width - 2] = 3;             // Upper right
		Bits[width * 2 - 2] = 2;
		Bits[width * 2 - 1] = 3;

		int tblNum = 0, centerAlignmentPatternPositionId = 0;

		// Alignment Pattern
		if(width > 27)
		{
			// Finds which of the widths 43, 59, 77, 99 or 139 this symbol has. Symbols with 27
			// columns skip alignment entirely.
			for(int igf = 0 ; igf < 5; igf ++)
			{
				if(width == _symbolHeightOfRMQR[igf])
					tblNum = igf;
			}
			for(int ccap = 0 ; ccap < 4; ccap ++)
			{
				// Each nonzero slot draws a full-height column alternating 4 at odd rows and 5 at
				// even rows. It also draws 5s on both sides of the column in rows 1 and 2 and in
				// the two rows above the bottom edge.
				centerAlignmentPatternPositionId = _centerAlignmentPatternPosition[tblNum * 4 + ccap];
				if(centerAlignmentPatternPositionId != 0)
				{
					for(int dcCnt = 0 ; dcCnt < height; dcCnt++)
					{
						if(dcCnt % 2 != 0)
						{
							Bits[dcCnt * width + centerAlignmentPatternPositionId] = 4;
						}
						else
						{
							Bits[dcCnt * width + centerAlignmentPatternPositionId] = 5;
						}
					}

					Bits[width + centerAlignmentPatternPositionId - 1] = 5;
					Bits[width * 2 + centerAlignmentPatternPositionId - 1] = 5;

					Bits[width + centerAlignmentPatternPositionId + 1] = 5;
					Bits[width * 2 + centerAlignmentPatternPositionId + 1] = 5;

					Bits[width * (height - 3) + centerAlignmentPatternPositionId - 1] = 5;
					Bits[width * (height - 2) + centerAlignmentPatternPositionId - 1] = 5;
					Bits[width * (height - 3) + centerAlignmentPatternPositionId + 1] = 5;
					Bits[width * (height - 2) + centerAlignmentPatternPositionId + 1] = 5;
				}
			}
		}

		//Separator around the finder pattern
		for (int i = 0; i < 7; i++)
        {
            // Separator cells (value 8) go down column 7 beside the top-left finder, and across
            // row 7 only when the symbol has more than 7 rows.
            Bits[i * width + (8 - 1)] = 8;
        }
		if(height > 7)
		{
            for (int i = 0; i < 8; i++) 
                Bits[(8 - 1) * width + i] = 8;
        }

		//Making format information area.
		for(int vCnt = 0 ; vCnt < 5 ; vCnt ++ )
		{
			for(int hCnt = 0 ; hCnt < 3 ; hCnt ++)
			{
				// Reserves both 18-cell format areas with 0x40 so the zigzag skips them. Each area
				// is a 5x3 block starting at column 8, or near the bottom-right for the second
				// area, plus three extra cells.
				Bits[width * (vCnt + 1) + hCnt + (8)] = 0x40;
				Bits[width * (height - 6) + width * vCnt + hCnt + (width - 8)] = 0x40;

			}
		}
		Bits[width + 11] = 0x40;
		Bits[width * 2 + 11] = 0x40;
		Bits[width * 3 + 11] = 0x40;
		Bits[width * (height - 6) + (width - 5)] = 0x40;
		Bits[width * (height - 6) + (width - 4)] = 0x40;
		Bits[width * (height - 6) + (width - 3)] = 0x40;


		// One character per bit of Modules; its length equals adjustTheEnd.
		String streamGotByString = toDecBin();

		// Zigzag placement starts in the bottom row at columns width-2 and width-3 and fills a
		// two-column strip upward, then the next strip to the left downward, and so on. Only cells
		// still 0 take a bit. z = 1 means the scan is moving up.
		int iu = 0, zx = width - 3, z = 1, id = 0, fs;

		int adjustTheEnd = _dataCodeWordsOfRMQR[versionIndex - 1] * 8;

		int vM = height - 1;
		while (iu < adjustTheEnd)
		{
			fs = zx - id * 2;
			if (fs < 6 && height == width)
				fs--;

			// The right cell of the pair is filled first, then the left one.
			if (Bits[vM * width + (fs + 1)] == 0)
			{
				Bits[vM * width + (fs + 1)] = BinaryCharToBit(streamGotByString[iu]);
				iu += 1;
			}

			if (iu < adjustTheEnd && Bits[vM * width + fs] == 0)
			{
				Bits[vM * width + fs] = BinaryCharToBit(streamGotByString[iu]);
				iu += 1;
			}

			// At the top or bottom edge the scan reverses direction and moves two columns left; id
			// counts the strips done.
			if (z != 0)
			{
				vM--;
				if (vM == -1)
				{
					id += 1;
					vM = 0;
					z = 0;
				}
			}
			else
			{
				vM++;
				if (vM == height)
				{
					id += 1;
					vM = height - 1;
					z = 1;
				}
			}
		}
	
		//Masking processing 
		for (int masck = 0; masck < height; masck++)
		{
			for (int masck1 = 0; masck1 < width; masck1++)
			{
				// Only data cells (0 or 1) are masked: a cell flips where row / 2 + column / 3 is
				// even. For example, row 0 column 0 flips, while row 2 column 0 and row 0 column 3
				// do not.
				if (Bits[masck * width + masck1] == 1 || Bits[masck * width + masck1] == 0)
				{

					if ((masck / 2 + masck1 / 3) % 2 == 0)
					{
						if (Bits[masck * width + masck1] == 1)
						{
							Bits[masck * width + masck1] = 0;
						}
						else
						{
							Bits[masck * width + masck1] = 1;
						}
					}
				}
			}
		}

		//Selecting format information of the error correction level
		int fivehalf = versionIndex;
		// Table index is the version for non-H levels and version + 32 for level H.
		if (errorCorrectionIndex == 1) fivehalf += 32;

		int whiNumer = _formatInformationWOfRMQR[fivehalf - 1];
		int whiNumer2 = _versionInformationHOfRMQR[fivehalf - 1];

		// Format bits are written after masking, because as 0 or 1 they would otherwise have been
		// flipped. In each 5x3 block, the cell at row r, column c takes bit c * 5 + r (row 2,
		// column 1 takes bit 7), and bits 15 to 17 go to the three extra cells.
		for (int insertFormatInfo = 0; insertFormatInfo < 5; insertFormatInfo++)
		{
			for (int insertFormatInfo0 = 0; insertFormatInfo0 < 3; insertFormatInfo0++)
			{
				Bits[width * (insertFormatInfo + 1) + insertFormatInfo0 + (8)] = ((whiNumer >> (insertFormatInfo0 * 5 + insertFormatInfo)) & 0x1);
				Bits[width * (height - 6) + width * insertFormatInfo + insertFormatInfo0 + (width - 8)] = ((whiNumer2 >> (insertFormatInfo0 * 5 + insertFormatInfo)) & 0x1);
			}
		}
		Bits[width + 11] = (whiNumer >> (3 * 5 + 0)) & 0x1;
		Bits[width * 2 + 11] = (whiNumer >> (3 * 5 + 1)) & 0x1;
		Bits[width * 3 + 11] = (whiNumer >> (3 * 5 + 2)) & 0x1;
		Bits[width * (height - 6) + (width - 5)] = (whiNumer2 >> (3 * 5 + 0)) & 0x1;
		Bits[width * (height - 6) + (width - 4)] = (whiNumer2 >> (3 * 5 + 1)) & 0x1;
		Bits[width * (height - 6) + (width - 3)] = (whiNumer2 >> (3 * 5 + 2)) & 0x1;
	}

	/// <summary>
	/// Concatenates every Modules codeword as an 8-character binary group, for the zigzag placement
	/// to read.
	/// </summary>
	String toDecBin()
	{
		StringBuilder strB1 = new StringBuilder();
		for (int i = 0; i < Modules.Length; i++)
		{
			strB1.Append(this.ToBinaryPadded(Modules[i], 8));
		}
		return strB1.ToString();            
	}

	/// <summary>
	/// Count width for a mode in a version. Any mode other than numeric, alphanumeric or byte gets
	/// the kanji width, and a version below 1 gives -1.
	/// </summary>
	private int GetCharacterCountBits(int version, int mode)
	{
		if (version < 1)
			return -1;
		if (mode == ModeNumeric)
			return _numErecCcorrForH8[version - 1];
		if (mode == ModeAlphanumeric)
			return _numErecCcorrForH7[version - 1];
		if (mode == ModeByte)
			return _numErecCcorrForH6[version - 1];
		return _numErecCcorrForH5[version - 1];
	}

	/// <summary>
	/// Chooses the mode for Codes[index] given the current SegmentIndex, where -1 means no segment
	/// yet. From byte, switching to alphanumeric needs 11 IsUpperAlphanumeric characters ahead, and
	/// switching to numeric needs 6 digits. From alphanumeric, switching to numeric needs 13
	/// digits. For example, five digits met inside byte data stay in byte.
	/// </summary>
	private int DeviveQRCodeMode(int index)
	{
		int c = Codes[index];

		if (SegmentIndex == -1)
		{
			if (IsSymbolChar(c)) return ModeByte;
			if (IsKanji(c)) return ModeKanji;
			if (IsUpperAlphanumeric(c)) return ModeAlphanumeric;
			return ModeNumeric;
		}
		if (SegmentIndex == ModeByte)
		{
			if (IsKanji(c)) return ModeKanji;
			if (IsAlphanumericRun(index)) return ModeAlphanumeric;
			if (IsNumericRunInByte(index)) return ModeNumeric;
			return ModeByte;
		}
		if (SegmentIndex == ModeAlphanumeric)
		{
			if (IsKanji(c)) return ModeKanji;
			if (IsSymbolChar(c)) return ModeByte;
			if (IsNumericRunInAlphanumeric(index)) return ModeNumeric;
			return ModeAlphanumeric;
		}
		// The kanji state, like the final default branch, decides per character, and both treat an
		// FNC1 marker as alphanumeric.
		if (SegmentIndex == ModeKanji)
		{
			if (IsKanji(c)) return ModeKanji;
			if (IsSymbolChar(c)) return ModeByte;
			if (IsUpperAlphanumeric(c) || c == Fnc1Marker) return ModeAlphanumeric;
			if (IsAsciiDigit(c)) return ModeNumeric;
			return ModeByte;
		}
		if (IsKanji(c)) return ModeKanji;
		if (IsSymbolChar(c)) return ModeByte;
		if (IsUpperAlphanumeric(c) || c == Fnc1Marker) return ModeAlphanumeric;
		return ModeNumeric;
	}

	/// <summary>
	/// True when at least 11 IsUpperAlphanumeric characters start at index. Counting stops at 11,
	/// and the end of Codes ends the run.
	/// </summary>
	private bool IsAlphanumericRun(int index)
	{
		int count = 0;
		for (int i = index; i < Codes.Length; i++)
		{
			if (count >= 11 || !IsUpperAlphanumeric(Codes[i]))
				break;
			count++;
		}
		return count >= 11;
	}

	private bool IsNumericRunInByte(int index)
	{
		return HasDigitRun(index, 6);
	}

	private bool IsNumericRunInAlphanumeric(int index)
	{
		return HasDigitRun(index, 13);
	}

	/// <summary>
	/// True when at least minLength digits start at index. Counting stops once it reaches minLength
	/// or hits the end of Codes.
	/// </summary>
	private bool HasDigitRun(int index, int minLength)
	{
		int count = 0;
		for (int i = index; i < Codes.Length; i++)
		{
			if (count >= minLength || !IsAsciiDigit(Codes[i]))
				break;
			count++;
		}
		return count >= minLength;
	}

	private int GetMaxDataBits(int version)
	{
		if (version < 1 || version > 32)
			throw new ArgumentOutOfRangeException(ResourceStrings2.GetString(1460736271));
		return _qrMaxDataBitsOfRQR[version - 1];
	}

	/// <summary>
	/// Option 1 selects row 0 of the tables; any other option selects row 1. The result is the
	/// usable data bytes of the version, from the data-capacity table that the Byte path uses.
	/// </summary>
	private int CalErroToCorrect(int version, int option)
	{
		int arrNow;
        if (option == 1)
			arrNow = 0;
		else
			arrNow = 1;
		return _dataCapacityBits[arrNow, version] / 8;
	}

	/// <summary>
	/// Width of an ECI designator for an assignment number: up to 127 takes 8 bits, up to 16383
	/// takes 16, and anything larger takes 24. For example, 900 gives 16.
	/// </summary>
	int CalRMQRSpan(int rmStreamLen)
	{
		int temp = rmStreamLen;
		if (temp <= 127) return 8;	//8 bit
		if (temp > 127 && temp <= 16383) return 16;	//16 bit
		return 24;	//24 bit
	}

	/// <summary>
	/// Tries versions in ascending order of their _qrMaxDataBitsOfRQR value, building an optimal
	/// mode plan for each, and returns the first plan whose total bits fit the data capacity for
	/// the level, setting version to match. If even version 32 does not fit, it throws with a
	/// message built from resource strings, including the needed and available bits when these are
	/// known.
	/// </summary>
	internal List<Segment> SelectSegments(int[] data, int errorCorrection, out int version)
	{
		version = -1;
		int maxVersion = 32;

		//versions ordered by their data capacity
		int[] order = (int[])_qrMaxDataBitsOfRQR.Clone();
		// Exchange sort of a copy, after which each sorted value is swapped back to the version it
		// came from. The values are distinct and 1860 is the largest, so version 32 is tried last.
		for (int i = 0; i < order.Length - 1; i++)
		{
			for (int j = i + 1; j < order.Length; j++)
			{
				if (order[i] > order[j])
				{
					int tmp = order[i];
					order[i] = order[j];
					order[j] = tmp;
				}
			}
		}
		for (int i = 0; i < order.Length; i++)
		{
			for (int j = 0; j < _qrMaxDataBitsOfRQR.Length; j++)
			{
				if (order[i] == _qrMaxDataBitsOfRQR[j])
				{
					order[i] = j + 1;
					break;
				}
			}
		}

		List<Segment> segments = null;
		for (int i = 0; i < order.Length; i++)
		{
			int candidate = order[i];
			SymbolSpec[] modes = ComputeOptimalModes(data, candidate);
			segments = BuildSegments(data, modes);
			int capacity = CalErroToCorrect(candidate, errorCorrection) * 8;
			// A total of -1 is treated as not fitting.
			int totalBits = Segment.CalculateTotalBits(segments, candidate);
			if (totalBits != -1 && totalBits <= capacity)
			{
				version = candidate;
				return segments;
			}
			if (candidate >= maxVersion)
			{
				string message = ResourceStrings2.GetString(1460736237);
				if (totalBits != -1)
				{
					message = ResourceStrings2.GetString(1460736196) + totalBits.ToString() + ResourceStrings2.GetString(1460739790) + capacity.ToString() + ResourceStrings2.GetString(1460736181);
				}
				throw new Exception(message);
			}
		}
		throw new Exception();
	}

	/// <summary>
	/// Dynamic programming over the input in sixths of a bit, so that fractional per-character
	/// costs become integers: byte 48, alphanumeric 33, numeric 20, kanji 78, ECI six times its
	/// designator width, and FNC1 at position 0 free. Returns, for each character, the mode that
	/// encodes it on the cheapest path.
	/// </summary>
	private SymbolSpec[] ComputeOptimalModes(int[] data, int version)
	{
		SymbolSpec[] modes = new SymbolSpec[] { SymbolSpec.ExtMode3, SymbolSpec.ExtMode2, SymbolSpec.ExtMode1, SymbolSpec.ExtMode4, SymbolSpec.ExtMode7, SymbolSpec.ExtMode5 };
		int modeCount = modes.Length;

		int[] headerCosts = new int[modeCount];
		for (int m = 0; m < modeCount; m++)
		{
			// Opening a segment costs a 3-bit indicator plus GetCodewordCount(version) bits,
			// scaled by 6.
			headerCosts[m] = (3 + modes[m].GetCodewordCount(version)) * 6;
		}

		// previousModes[i, m] is the mode that encodes character i on the best path ending in
		// state m; null marks state m as unreachable at i.
		SymbolSpec[,] previousModes = new SymbolSpec[data.Length, modeCount];
		int[] previousCosts = (int[])headerCosts.Clone();

		for (int i = 0; i < data.Length; i++)
		{
			int c = data[i];
			int[] costs = new int[modeCount];

			// Byte mode takes every symbol except the FNC1 and ECI markers and kanji (8 bits per
			// value), so at least one mode can always continue the path.
			if (c != Fnc1Marker && c != EciMarker && !IsKanji(c))
			{
				costs[0] = previousCosts[0] + 48;
				previousModes[i, 0] = modes[0];
			}
			// An FNC1 marker after position 0 can be carried by alphanumeric; at position 0 only
			// the FNC1 state takes it.
			if (IsAlphanumeric(c) || c == Fnc1Marker && i > 0)
			{
				costs[1] = previousCosts[1] + 33;
				previousModes[i, 1] = modes[1];
			}
			if (IsAsciiDigit(c))
			{
				costs[2] = previousCosts[2] + 20;
				previousModes[i, 2] = modes[2];
			}
			if (IsKanji(c))
			{
				costs[3] = previousCosts[3] + 78;
				previousModes[i, 3] = modes[3];
			}
			if (c == EciMarker)
			{
				costs[4] = previousCosts[4] + CalRMQRSpan(EciAssignments[i]) * 6;
				previousModes[i, 4] = modes[4];
			}
			if (c == Fnc1Marker && i == 0)
			{
				costs[5] = previousCosts[5];
				previousModes[i, 5] = modes[5];
			}

			// Switching into a mode finishes the other path rounded up to a whole bit ((cost + 5)
			// / 6 * 6, so 62 becomes 66) and adds the new header. This replaces a direct cost only
			// when cheaper, and it fills states that could not take this character.
			for (int to = 0; to < modeCount; to++)
			{
				for (int from = 0; from < modeCount; from++)
				{
					int switchCost = (costs[from] + 5) / 6 * 6 + headerCosts[to];
					if (previousModes[i, from] != null)
					{
						if (previousModes[i, to] == null || switchCost < costs[to])
						{
							costs[to] = switchCost;
							previousModes[i, to] = modes[from];
						}
					}
				}
			}
			previousCosts = costs;
		}

		// Cheapest final state; on equal cost the earlier mode in the list wins.
		SymbolSpec best = null;
		int bestCost = 0;
		for (int m = 0; m < modeCount; m++)
		{
			if (best == null || previousCosts[m] < bestCost)
			{
				bestCost = previousCosts[m];
				best = modes[m];
			}
		}

		SymbolSpec[] result = new SymbolSpec[data.Length];
		// Walks back from the last character: each step records the mode for character i, then
		// follows that mode's state at i - 1.
		for (int i = result.Length - 1; i >= 0; i--)
		{
			for (int m = 0; m < modeCount; m++)
			{
				if (ReferenceEquals(modes[m], best))
				{
					best = previousModes[i, m];
					result[i] = best;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Groups runs of equal modes into segments with their lengths. An ECI run takes the assignment
	/// at its first index, and an FNC1 run becomes an empty segment. Empty input throws, and the
	/// loop returns after closing the last run at i == data.Length.
	/// </summary>
	private List<Segment> BuildSegments(int[] data, SymbolSpec[] modes)
	{
		if (data.Length == 0)
			throw new ArgumentOutOfRangeException(ResourceStrings2.GetString(1460736140));

		List<Segment> segments = new List<Segment>();
		SymbolSpec current = modes[0];
		int start = 0;
		for (int i = 1; ; i++)
		{
			if (i >= data.Length || !ReferenceEquals(modes[i], current))
			{
				if (ReferenceEquals(current, SymbolSpec.ExtMode3))
					segments.Add(Segment.CreateByteSegment(i - start, true));
				else if (ReferenceEquals(current, SymbolSpec.ExtMode1))
					segments.Add(Segment.CreateNumericSegment(i - start, true));
				else if (ReferenceEquals(current, SymbolSpec.ExtMode2))
					segments.Add(Segment.CreateAlphanumericSegment(i - start, true));
				else if (ReferenceEquals(current, SymbolSpec.ExtMode4))
					segments.Add(Segment.CreateKanjiSegment(i - start, true));
				else if (ReferenceEquals(current, SymbolSpec.ExtMode7))
					segments.Add(Segment.CreateEciSegment(EciAssignments[start], true));
				else if (ReferenceEquals(current, SymbolSpec.ExtMode5))
					segments.Add(Segment.CreateEmptySegment(true));

				if (i >= data.Length)
					return segments;

				current = modes[i];
				start = i;
			}
		}
	}
}
