/*
 * Compacts composite text into a bit string. Compact chooses one of three encodation methods from
 * how the text begins and writes their header bits; the third method may also encode a short
 * leading field directly. The rest of the text goes through a state machine with numeric,
 * alphanumeric and ISO 646 modes. GetSymbolSizing turns the bit count into a capacity for the
 * given barcodeMode and columns, and the stream is padded up to it. In barcodeMode 3 the sizing
 * also works out columns, rows and error-correction count, which carry over between sizing calls
 * and come back in CompactionResult.
 */
using System;
using System.Text;

internal sealed class Pdf417Compaction
{
    public Pdf417Compaction()
    {
    }

    /// <summary>
    /// Only Compact uses it: set once at the start of each call and read throughout.
    /// </summary>
    [ThreadStatic]
    private static string _TextToEncode = null;

    /// <summary>
    /// barcodeMode selects a fixed capacity table (1 or 2) or a computed layout (3). columns picks
    /// the table, or in mode 3 the widest column count to try. mode starts at 1, the numeric state,
    /// and is shared by the compaction loop and the padding step.
    /// </summary>
    internal static Pdf417Compaction.CompactionResult Compact(string inputText, short barcodeMode, short columns)
    {
        int index;
        StringBuilder stream;
        int k;
        string textDataSubset;
        int curindex;
        short mode;
        StringBuilder byteModeBuffer;
        int prefixLength;
        string remainder;
        int fnc1Index, textLength;
        string firstField;
        int padCount;
        short rows = 0;
        short eccCount = 0;
        // Every later read goes through this per-thread static field, so two calls running at once
        // keep their own text.
        _TextToEncode = inputText;
        stream = new StringBuilder();
        curindex = 0;
        fnc1Index = -1;
        mode = 1;
        byteModeBuffer = new StringBuilder();
        int encodationType = 1;
        int headerLatch = 0;
        int padBits;
        string sLookAhead;
        int scanEnd, scanIndex;
        string sMacroOne;
        int firstFieldLength;
        bool isOK;
        int alphaCount, symbolCount, digitCount, prefixNumber, bitsLeft;
        bool internalMacroBarcodeVal = false;
        bool internalMacroBarcodeOK = false;

        // Method 2 needs one of two prefixes and a length of at least 8, because characters 2 to 7
        // are read as numbers below. Method 3 needs a third prefix. Everything else is method 1.
        if ((_TextToEncode.StartsWith(StringTable.abv(1554878109)) || _TextToEncode.StartsWith(StringTable.abv(1554878118))) && _TextToEncode.Length >= 8)
        {
            encodationType = 2;
        }
        else if (_TextToEncode.StartsWith(StringTable.abv(1554878127)))
        {
            encodationType = 3;
        }

        string macro3Encoding;
        int iMacroOne;
        if (encodationType == 1)
        {
            // Method 1: a single header bit, with the whole text left to the mode loop.
            stream.Append('0');
            byteModeBuffer.Append(_TextToEncode);
        }
        else if (encodationType == 2)
        {
            stream.Append(StringTable.abv(1554878128));
            if (_TextToEncode.StartsWith(StringTable.abv(1554878109)) || _TextToEncode.StartsWith(StringTable.abv(1554878118)))
            {
                // The six characters after position 1 are read as three two-digit numbers a, b and
                // c, and a*384 + (b-1)*32 + c is written in 16 bits. Example: "123456" gives
                // 12*384 + 33*32 + 56 = 5720. A non-digit makes int.Parse throw.
                sMacroOne = _TextToEncode.Substring(2, 6);
                iMacroOne = int.Parse(sMacroOne.Substring(0, 2)) * 384 + (int.Parse(sMacroOne.Substring(2, 2)) - 1) * 32 + int.Parse(sMacroOne.Substring(4, 2));
                stream.Append(ToBinary(iMacroOne, 16));
                // One of two bit strings, chosen by whether the second character is '1'.
                stream.Append((_TextToEncode[1] == '1') ? StringTable.abv(1554889394) : StringTable.abv(1554885568));
                curindex = 8;
                // If the next two characters match the entry written as this method's header, they
                // are skipped. Otherwise the buffer starts with an 'È' separator.
                if (_TextToEncode.Length - curindex >= 2 && _TextToEncode.Substring(curindex, 2) == StringTable.abv(1554878128))
                {
                    curindex += 2;
                }
                else
                {
                    byteModeBuffer.Append('È');
                }
            }
            else
            {
                stream.Append(StringTable.abv(1554878109));
                curindex = 2;
            }
            byteModeBuffer.Append(_TextToEncode.Substring(curindex));
        }
        else if (encodationType == 3)
        {
            // Method 3: the first field runs from position 2 to the first 'È' at or after it, or
            // to the end of the text.
            fnc1Index = _TextToEncode.IndexOf('È', 2);
            firstField = (fnc1Index == -1) ? _TextToEncode.Substring(2) : _TextToEncode.Substring(2, fnc1Index - 2);
            firstFieldLength = firstField.Length;
            if (firstFieldLength > 0)
            {
                // The prefix is up to three digits, the first of them non-zero, followed by an
                // upper-case letter, all within the first four characters. "12A5" gives
                // prefixLength 3 and "A5" gives 1. "0A", "1234" and "12" leave isOK false.
                sLookAhead = (firstFieldLength >= 4) ? firstField.Substring(0, 4) : firstField;
                isOK = false;
                prefixLength = 0;
                for (k = 0; k < sLookAhead.Length; k++)
                {
                    if (IsUpperCaseLetter(sLookAhead[k]))
                    {
                        isOK = true;
                        prefixLength++;
                        break;
                    }
                    if (((k == 0) && IsNonZeroDigit(sLookAhead[k])) || ((k > 0) && IsDigit(sLookAhead[k])))
                    {
                        prefixLength++;
                    }
                    else
                    {
                        isOK = false;
                        break;
                    }
                }
                if (isOK)
                {
                    stream.Append(StringTable.abv(1554878109));
                    curindex += 2;
                    // Every character after the prefix must be an upper-case letter, a digit or
                    // one of * , - . /; anything else throws.
                    remainder = firstField.Substring(prefixLength);

                    alphaCount = 0;
                    symbolCount = 0;
                    digitCount = 0;
                    for (k = 0; k < firstFieldLength - prefixLength; k++)
                    {
                        if (IsUpperCaseLetter(remainder[k]))
                        {
                            alphaCount++;
                        }
                        else if (IsDigit(remainder[k]))
                        {
                            digitCount++;
                        }
                        else if (IsAlphanumericSymbol(remainder[k]))
                        {
                            symbolCount++;
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(StringTable.abv(1554878137));
                        }
                    }

                    // Chooses how the remainder is written. Any symbol selects latch 1 with
                    // alphanumeric codes. More letters than digits selects latch 2 with 5- and
                    // 6-bit codes. Otherwise latch 3 leaves the remainder to the mode loop.
                    if (symbolCount > 0)
                    {
                        stream.Append('0');
                        headerLatch = 1;
                    }
                    else if (alphaCount > digitCount)
                    {
                        stream.Append(StringTable.abv(1554878109));
                        headerLatch = 2;
                    }
                    else
                    {
                        stream.Append(StringTable.abv(1554878128));
                        headerLatch = 3;
                    }

                    // When the text after the separator starts with one of two entries, a header
                    // bit records which one, and 2 or 4 characters after the separator are skipped
                    // when the rest is copied to the buffer.
                    if (fnc1Index > -1 && (_TextToEncode.Substring(fnc1Index + 1).StartsWith(StringTable.abv(1554878165)) || _TextToEncode.Substring(fnc1Index + 1).StartsWith(StringTable.abv(1554878174))))
                    {
                        if (_TextToEncode.Substring(fnc1Index + 1).StartsWith(StringTable.abv(1554878165)))
                        {
                            stream.Append(StringTable.abv(1554878128));
                            internalMacroBarcodeVal = true;
                        }
                        else
                        {
                            stream.Append(StringTable.abv(1554878109));
                            internalMacroBarcodeOK = true;
                        }
                    }
                    else
                    {
                        stream.Append('0');
                    }

                    // prefixNumber is the number formed by the digits before the letter, and 0
                    // when the prefix is the letter alone.
                    curindex += prefixLength;
                    prefixNumber = (prefixLength <= 1) ? 0 : int.Parse(firstField.Substring(0, prefixLength - 1));
                    macro3Encoding = StringTable.abv(1554878177);
                    // Short form when the number is below 31 and the letter appears in the lookup
                    // entry: 5 bits of number plus the letter's 4-bit index there, so 12 gives
                    // 01100. Otherwise an escape entry, the number in 10 bits and the letter's
                    // offset from 'A' in 5 bits ('C' gives 00010).
                    if (prefixNumber < 31 && macro3Encoding.IndexOf(firstField[prefixLength - 1]) > -1)
                    {
                        stream.Append(ToBinary(prefixNumber, 5));
                        stream.Append(ToBinary(macro3Encoding.IndexOf(firstField[prefixLength - 1]), 4));
                    }
                    else
                    {
                        stream.Append(StringTable.abv(1554878200));
                        stream.Append(ToBinary(prefixNumber, 10));
                        stream.Append(ToBinary((byte)firstField[prefixLength - 1] - 65, 5));
                    }

                    if (headerLatch == 2)
                    {
                        // Letters take 5 bits with 'A' as 0. Digits take 6 bits, the character
                        // code plus 4, so '0' becomes 52, which is 110100.
                        for (k = 0; k < remainder.Length; k++)
                        {
                            if (IsUpperCaseLetter(remainder[k]))
                            {
                                stream.Append(ToBinary((byte)remainder[k] - 65, 5));
                            }
                            else
                            {
                                stream.Append(ToBinary((byte)remainder[k] + 4, 6));
                            }
                            // curindex moves past each written character, so the buffer below
                            // starts after the field and its separator.
                            curindex++;
                        }

                        if (fnc1Index > -1)
                        {
                            stream.Append(StringTable.abv(1554878200));
                            curindex++;
                        }

                        byteModeBuffer.Append(_TextToEncode.Substring(curindex + (internalMacroBarcodeVal ? 2 : (internalMacroBarcodeOK ? 4 : 0))));
                    }
                    else if (headerLatch == 1)
                    {
                        for (k = 0; k < remainder.Length; k++)
                        {
                            stream.Append(EncodeAlphanumeric(remainder[k]));
                            curindex++;
                        }

                        if (fnc1Index > -1)
                        {
                            stream.Append(EncodeAlphanumeric('È'));
                            curindex++;
                        }

                        byteModeBuffer.Append(_TextToEncode.Substring(curindex + (internalMacroBarcodeVal ? 2 : (internalMacroBarcodeOK ? 4 : 0))));
                    }
                    else
                    {
                        // Latch 3: the remainder goes to the mode loop, followed by the separator
                        // and the text after it, less any 2 or 4 characters flagged above.
                        byteModeBuffer.Append(remainder);
                        if (fnc1Index > -1)
                        {
                            byteModeBuffer.Append('È');
                        }
                        if (internalMacroBarcodeVal)
                        {
                            // Skips the prefix, remainder and separator, plus the two or four
                            // characters matched above.
                            byteModeBuffer.Append(_TextToEncode.Substring(2 + prefixLength + remainder.Length + 1 + 2));
                        }
                        else if (internalMacroBarcodeOK)
                        {
                            byteModeBuffer.Append(_TextToEncode.Substring(2 + prefixLength + remainder.Length + 1 + 4));
                        }
                        else if (fnc1Index > -1)
                        {
                            byteModeBuffer.Append(_TextToEncode.Substring(fnc1Index + 1));
                        }
                    }
                }
                else
                {
                    // No valid prefix: one header bit, and the whole text, prefix included, goes
                    // to the mode loop.
                    stream.Append('0');
                    byteModeBuffer.Append(_TextToEncode);
                }
            }
            else
            {
                stream.Append('0');
                byteModeBuffer.Append(_TextToEncode);
            }
        }

        textDataSubset = byteModeBuffer.ToString();
        textLength = textDataSubset.Length;
        string lastDigitBits;
        int capacity;
        bool isoCharFound;
        Pdf417Compaction.SymbolSizing sizing;
        if (textLength > 0)
        {
            index = 0;
            // Mode 1 writes digit pairs, mode 2 alphanumeric codes and mode 3 ISO 646 codes. The
            // three blocks run in order within one pass, so a latch set in one block is acted on
            // by the next block in the same pass.
            while (index < textLength)
            {
                if (mode == 1)
                {
                    // Two or more characters that do not form a digit pair: a 4-bit latch to
                    // alphanumeric mode.
                    if (textLength - index >= 2 && !IsDigitPair(textDataSubset.Substring(index, 2)))
                    {
                        stream.Append(StringTable.abv(1554877964));
                        mode = 2;
                    }
                    else if (textLength - index == 1)
                    {
                        // A lone final digit is written as digit+1 in 4 bits, zero-padded to fill
                        // the space, if the symbol would then have 4 to 6 bits left. For example,
                        // '7' with 5 bits left gives 1000, then 10000. Otherwise it is paired with
                        // 'È' as a 7-bit pair.
                        if (IsDigit(textDataSubset[index]))
                        {
                            sizing = GetSymbolSizing(barcodeMode, columns, stream.Length, rows, eccCount);
                            // In barcodeMode 3, the sizing's columns, rows and error-correction
                            // count replace the local values, so later sizing calls start from
                            // them.
                            if (barcodeMode == 3)
                            {
                                columns = sizing.Columns;
                                rows = sizing.Rows;
                                eccCount = sizing.EccCodewords;
                            }
                            capacity = sizing.Capacity;
                            if (capacity == -1)
                            {
                                throw new ArgumentOutOfRangeException();
                            }
                            bitsLeft = capacity - stream.Length;
                            if (bitsLeft >= 4 && bitsLeft <= 6)
                            {
                                lastDigitBits = ToBinary(textDataSubset[index] - '0' + 1, 4);
                                stream.Append(lastDigitBits.PadRight(bitsLeft, '0'));
                                index++;
                            }
                            else
                            {
                                stream.Append(EncodeDigitPair(textDataSubset[index], 'È'));
                                index++;
                            }
                        }
                        else
                        {
                            stream.Append(StringTable.abv(1554877964));
                            mode = 2;
                        }
                    }
                    else
                    {
                        // A pair is written as 11*first + second + 8 in 7 bits, with 'È' counting
                        // as 10. "12" gives 21, which is 0010101, and "5È" gives 73.
                        stream.Append(EncodeDigitPair(textDataSubset[index], textDataSubset[index + 1]));
                        index += 2;
                    }
                }
                if (mode == 2)
                {
                    // 'È' is written with its alphanumeric code and returns the loop to numeric
                    // mode.
                    if (textDataSubset[index] == 'È')
                    {
                        stream.Append(EncodeAlphanumeric(textDataSubset[index]));
                        index++;
                        mode = 1;
                    }
                    else if (IsIsoOnly(textDataSubset[index]))
                    {
                        // A character only ISO 646 mode can write latches to mode 3 without being
                        // consumed.
                        stream.Append(StringTable.abv(1554877975));
                        mode = 3;
                    }
                    else if (textLength - index >= 6 && IsDigitPair(textDataSubset.Substring(index, 2)) && IsDigitPair(textDataSubset.Substring(index + 2, 2)) && IsDigitPair(textDataSubset.Substring(index + 4, 2)))
                    {
                        // Six characters forming three digit pairs, or a rest of at least four
                        // characters made only of digit pairs, latch back to numeric mode.
                        stream.Append(StringTable.abv(1554886557));
                        mode = 1;
                    }
                    else if (textLength - index >= 4 && IsDigitPairs(textDataSubset.Substring(index)))
                    {
                        stream.Append(StringTable.abv(1554886557));
                        mode = 1;
                    }
                    else
                    {
                        stream.Append(EncodeAlphanumeric(textDataSubset[index]));
                        index++;
                    }
                }
                if (mode == 3)
                {
                    // 'È' ends ISO mode and returns the loop to numeric mode.
                    if (textDataSubset[index] == 'È')
                    {
                        stream.Append(EncodeIso646(textDataSubset[index]));
                        index++;
                        mode = 1;
                    }
                    else
                    {
                        isoCharFound = false;
                        // Looks ahead at most ten characters from index; an ISO-only character
                        // among them keeps the loop in ISO mode.
                        scanEnd = textLength - index;
                        if (scanEnd >= 10)
                        {
                            scanEnd = index + 10;
                        }
                        else
                        {
                            scanEnd = textLength;
                        }
                        for (scanIndex = index; scanIndex < scanEnd; scanIndex++)
                        {
                            if (IsIsoOnly(textDataSubset[scanIndex]))
                            {
                                isoCharFound = true;
                                break;
                            }
                        }
                        if (!isoCharFound)
                        {
                            // IsDigitPair reads only the first two of the four characters taken
                            // here. No numeric latch is written directly after an 'È'.
                            if (index + 4 <= textLength && IsDigitPair(textDataSubset.Substring(index, 4)))
                            {
                                if (index <= 0 || textDataSubset[index - 1] != 'È')
                                {
                                    stream.Append(StringTable.abv(1554886557));
                                }
                                mode = 1;
                            }
                            else if (index + 5 <= textLength)
                            {
                                // With five or more characters left, the latch bits used at 717
                                // move the loop to alphanumeric mode; with fewer, the characters
                                // are written in ISO mode.
                                stream.Append(StringTable.abv(1554877975));
                                mode = 2;
                            }
                            else
                            {
                                stream.Append(EncodeIso646(textDataSubset[index]));
                                index++;
                            }
                        }
                        else
                        {
                            stream.Append(EncodeIso646(textDataSubset[index]));
                            index++;
                        }
                    }
                }
            }
        }

        // Sizes the finished stream; a capacity of -1 means no size fits, and it throws.
        Pdf417Compaction.SymbolSizing finalSizing = GetSymbolSizing(barcodeMode, columns, stream.Length, rows, eccCount);
        if (barcodeMode == 3)
        {
            columns = finalSizing.Columns;
            rows = finalSizing.Rows;
            eccCount = finalSizing.EccCodewords;
        }
        capacity = finalSizing.Capacity;
        if (capacity == -1)
        {
            throw new ArgumentOutOfRangeException();
        }
        // From numeric mode, 4 or fewer bits are filled with one zero-padded entry. Otherwise a
        // 4-bit latch moves to alphanumeric mode, followed by 5-bit pad entries, the last cut to
        // fit. Example: mode 1 with 10 bits to fill gives the latch (4), one pad (5) and 1 bit of
        // a pad.
        padBits = capacity - stream.Length;
        padCount = 0;
        while (padCount < padBits)
        {
            if (mode == 1)
            {
                if (padBits <= 4)
                {
                    stream.Append(StringTable.abv(1554889394).PadRight(padBits, '0'));
                    break;
                }
                stream.Append(StringTable.abv(1554877964));
                padCount += 4;
                mode = 2;
            }
            else if (padBits - padCount >= 5)
            {
                stream.Append(StringTable.abv(1554877975));
                padCount += 5;
            }
            else
            {
                stream.Append(StringTable.abv(1554877975).Substring(0, padBits - padCount));
                break;
            }
        }

        Pdf417Compaction.CompactionResult result = new Pdf417Compaction.CompactionResult();
        // Layout values are returned only for barcodeMode 3; in other modes they stay 0.
        if (barcodeMode == 3)
        {
            result.Columns = columns;
            result.Rows = rows;
            result.EccCodewords = eccCount;
        }
        result.Bits = stream.ToString();
        return result;
    }

    /// <summary>
    /// In modes 1 and 2, each if-chain ends on the smallest listed capacity at least bitCount, or
    /// -1 above the largest; mode 2 with 3 columns and 200 bits gives 208. Mode 2 with a column
    /// count other than 2, 3 or 4, and any barcodeMode outside 1 to 3, give -1.
    /// </summary>
    private static Pdf417Compaction.SymbolSizing GetSymbolSizing(short barcodeMode, short columns, int bitCount, short rows, short eccCount)
    {
        int capacity, dataCodewords, byteCount, eccIndex;
        int[] eccThresholds;
        Pdf417Compaction.SymbolSizing sizing = new Pdf417Compaction.SymbolSizing();
        capacity = -1;
        if (barcodeMode == 1)
        {
            if (columns == 2)
            {
                if (bitCount > 167) capacity = -1;
                if (bitCount <= 167) capacity = 167;
                if (bitCount <= 138) capacity = 138;
                if (bitCount <= 118) capacity = 118;
                if (bitCount <= 108) capacity = 108;
                if (bitCount <= 88) capacity = 88;
                if (bitCount <= 78) capacity = 78;
                if (bitCount <= 59) capacity = 59;
            }
            else if (columns == 3)
            {
                if (bitCount > 167) capacity = -1;
                if (bitCount <= 167) capacity = 167;
                if (bitCount <= 138) capacity = 138;
                if (bitCount <= 118) capacity = 118;
                if (bitCount <= 98) capacity = 98;
                if (bitCount <= 78) capacity = 78;
            }
            else
            {
                if (bitCount > 197) capacity = -1;
                if (bitCount <= 197) capacity = 197;
                if (bitCount <= 167) capacity = 167;
                if (bitCount <= 138) capacity = 138;
                if (bitCount <= 108) capacity = 108;
                if (bitCount <= 78) capacity = 78;
            }
        }
        else if (barcodeMode == 2)
        {
            if (columns == 2)
            {
                if (bitCount > 336) capacity = -1;
                if (bitCount <= 336) capacity = 336;
                if (bitCount <= 296) capacity = 296;
                if (bitCount <= 256) capacity = 256;
                if (bitCount <= 208) capacity = 208;
                if (bitCount <= 160) capacity = 160;
                if (bitCount <= 104) capacity = 104;
                if (bitCount <= 56) capacity = 56;
            }
            else if (columns == 3)
            {
                if (bitCount > 768) capacity = -1;
                if (bitCount <= 768) capacity = 768;
                if (bitCount <= 648) capacity = 648;
                if (bitCount <= 536) capacity = 536;
                if (bitCount <= 416) capacity = 416;
                if (bitCount <= 304) capacity = 304;
                if (bitCount <= 208) capacity = 208;
                if (bitCount <= 152) capacity = 152;
                if (bitCount <= 112) capacity = 112;
                if (bitCount <= 72) capacity = 72;
                if (bitCount <= 32) capacity = 32;
            }
            else if (columns == 4)
            {
                if (bitCount > 1184) capacity = -1;
                if (bitCount <= 1184) capacity = 1184;
                if (bitCount <= 1016) capacity = 1016;
                if (bitCount <= 840) capacity = 840;
                if (bitCount <= 672) capacity = 672;
                if (bitCount <= 496) capacity = 496;
                if (bitCount <= 352) capacity = 352;
                if (bitCount <= 264) capacity = 264;
                if (bitCount <= 208) capacity = 208;
                if (bitCount <= 152) capacity = 152;
                if (bitCount <= 96) capacity = 96;
                if (bitCount <= 56) capacity = 56;
            }
        }
        else if (barcodeMode == 3)
        {
            // Bits round up to bytes, and each 6 bytes count as 5 codewords, with leftover bytes
            // one codeword each. Error-correction codewords double from 8 to 64 until data plus
            // correction fits the matching threshold; past 64 it throws. The eccCount argument is
            // replaced.
            eccThresholds = new int[] { 48, 176, 352, 927, 0 };
            byteCount = (bitCount + 7) / 8;
            dataCodewords = byteCount / 6 * 5 + byteCount % 6;
            eccIndex = 0;
            for (eccCount = 8; eccCount <= 64; eccCount *= 2)
            {
                if (dataCodewords + eccCount <= eccThresholds[eccIndex])
                {
                    break;
                }
                eccIndex++;
            }
            if (eccCount > 64)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Starts at the given column count and drops one column at a time until 4*rows is at
            // least columns+4. rows is the ceiling of (3 + data + correction) / columns, at least
            // 3, and above 90 throws. Example: 150 bits make 19 bytes, 16 data codewords and 8
            // correction. 10 columns gives 3 rows (14 > 12), 9 gives 3, and 8 gives 4 rows and
            // stops.
            columns++;
            do
            {
                columns--;
                rows = (short)Math.Max(3, (3 + dataCodewords + eccCount + columns - 1) / columns);
                if (rows > 90)
                {
                    throw new ArgumentOutOfRangeException();
                }
            } while (columns + 4 > rows * 4);
            if (rows == 3)
            {
                // With three rows, the column count is recomputed to hold all codewords in those
                // rows, with at least 4 columns.
                columns = (short)Math.Max(4, (3 + dataCodewords + eccCount + 2) / 3);
            }
            // Capacity is worked back from the layout: columns times rows, minus 3, minus
            // correction, then 5 codewords to 6 bytes. Example: 8*4 - 3 - 8 = 21 codewords, giving
            // 25 bytes, or 200 bits.
            dataCodewords = columns * rows - 1 - 2 - eccCount;
            byteCount = dataCodewords / 5 * 6 + dataCodewords % 5;
            capacity = byteCount * 8;
            sizing.Columns = columns;
            sizing.Rows = rows;
            sizing.EccCodewords = eccCount;
        }
        sizing.Capacity = capacity;
        return sizing;
    }

    private static string ToBinary(int value, int width)
    {
        // Binary digits left-padded with zeros to width; a value that needs more bits keeps them
        // all, since PadLeft does not truncate.
        return Convert.ToString(value, 2).PadLeft(width, '0');
    }

    private static bool IsUpperCaseLetter(char c)
    {
        return c >= 'A' && c <= 'Z';
    }

    private static bool IsNonZeroDigit(char c)
    {
        return c >= '1' && c <= '9';
    }

    private static bool IsDigit(char c)
    {
        return c >= '0' && c <= '9';
    }

    private static bool IsAlphanumericSymbol(char c)
    {
        return c == '*' || c == ',' || c == '-' || c == '.' || c == '/';
    }

    /// <summary>
    /// Digits take 5 bits ('0' gives 5) and upper-case letters 6 bits ('A' gives 32). 'È' and the
    /// five symbols use fixed entries. Any other character returns an empty string and adds no
    /// bits.
    /// </summary>
    private static string EncodeAlphanumeric(char c)
    {
        if (IsDigit(c))
        {
            return ToBinary((byte)c - 43, 5);
        }
        if (IsUpperCaseLetter(c))
        {
            return ToBinary((byte)c - 33, 6);
        }
        if (c == 'È')
        {
            return StringTable.abv(1554877979);
        }
        if (c == '*')
        {
            return StringTable.abv(1554877999);
        }
        if (c == ',')
        {
            return StringTable.abv(1554878012);
        }
        if (c == '-')
        {
            return StringTable.abv(1554878017);
        }
        if (c == '.')
        {
            return StringTable.abv(1554878038);
        }
        if (c == '/')
        {
            return StringTable.abv(1554878043);
        }
        return string.Empty;
    }

    private static bool IsDigitPair(string pair)
    {
        // True for two digits, or a digit next to 'È' on either side; false for two 'È's. It reads
        // only the first two characters and throws on a shorter string.
        return (IsDigit(pair[0]) && IsDigit(pair[1]))
            || (IsDigit(pair[0]) && pair[1] == 'È')
            || (pair[0] == 'È' && IsDigit(pair[1]));
    }

    private static string EncodeDigitPair(char first, char second)
    {
        int firstValue = (first == 'È') ? 10 : first - 48;
        int secondValue = (second == 'È') ? 10 : second - 48;
        return ToBinary(11 * firstValue + secondValue + 8, 7);
    }

    private static bool IsIsoOnly(char c)
    {
        // Characters that alphanumeric mode cannot write: lower-case letters, space and the
        // punctuation listed.
        return (c >= 'a' && c <= 'z')
            || c == '!' || c == '"' || c == '%' || c == '&' || c == '\''
            || c == '(' || c == ')' || c == '+' || c == ':' || c == ';'
            || c == '<' || c == '=' || c == '>' || c == '?' || c == '_'
            || c == ' ';
    }

    private static string EncodeIso646(char c)
    {
        // Digits take 5 bits as in alphanumeric mode. Upper-case letters take 7 bits ('A' gives
        // 64) and lower-case 7 bits ('a' gives 90). The punctuation takes 8 bits, from 232 to 252.
        // Other characters return an empty string.
        if (IsDigit(c))
        {
            return ToBinary((byte)c - 43, 5);
        }
        if (IsUpperCaseLetter(c))
        {
            return ToBinary((byte)c - 1, 7);
        }
        if (c == 'È')
        {
            return StringTable.abv(1554877979);
        }
        if (c >= 'a' && c <= 'z')
        {
            return ToBinary((byte)c - 7, 7);
        }
        if (c == '!') return ToBinary(232, 8);
        if (c == '"') return ToBinary(233, 8);
        if (c == '%') return ToBinary(234, 8);
        if (c == '&') return ToBinary(235, 8);
        if (c == '\'') return ToBinary(236, 8);
        if (c == '(') return ToBinary(237, 8);
        if (c == ')') return ToBinary(238, 8);
        if (c == '*') return ToBinary(239, 8);
        if (c == '+') return ToBinary(240, 8);
        if (c == ',') return ToBinary(241, 8);
        if (c == '-') return ToBinary(242, 8);
        if (c == '.') return ToBinary(243, 8);
        if (c == '/') return ToBinary(244, 8);
        if (c == ':') return ToBinary(245, 8);
        if (c == ';') return ToBinary(246, 8);
        if (c == '<') return ToBinary(247, 8);
        if (c == '=') return ToBinary(248, 8);
        if (c == '>') return ToBinary(249, 8);
        if (c == '?') return ToBinary(250, 8);
        if (c == '_') return ToBinary(251, 8);
        if (c == ' ') return ToBinary(252, 8);
        return string.Empty;
    }

    private static bool IsDigitPairs(string text)
    {
        bool result = true;
        // The whole string must split into digit pairs; an odd length gives false, and an empty
        // string gives true.
        if (text.Length % 2 != 0)
        {
            return false;
        }
        for (int i = 0; i < text.Length; i += 2)
        {
            if (!IsDigitPair(text.Substring(i, 2)))
            {
                result = false;
                break;
            }
        }
        return result;
    }

    private struct SymbolSizing
    {
        /// <summary>
        /// Capacity in bits, or -1 when nothing fits; the layout fields are set only in barcodeMode
        /// 3.
        /// </summary>
        internal int Capacity;
        internal short Columns;
        internal short Rows;
        internal short EccCodewords;
    }

    internal struct CompactionResult
    {
        /// <summary>
        /// Bits holds the padded string of '0' and '1' characters; the layout fields are filled
        /// only in barcodeMode 3.
        /// </summary>
        internal string Bits;
        internal int Columns;
        internal int Rows;
        internal int EccCodewords;
    }
}
