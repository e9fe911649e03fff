/*
 * Turns a string into a bit string sized to a symbol's capacity, and for symbol type 3 also
 * reports the columns, rows and error-correction word count it settled on. EncodeData first picks
 * a header format from the value's leading characters, writes its header bits and copies whatever
 * the header did not consume into a buffer. A three-state loop then encodes that buffer as digit
 * pairs, as an upper-case-and-digit set or as a wider set with lower case and punctuation,
 * emitting switch codes between states. GetSymbolData supplies the capacity, and filler bits pad
 * the result up to it. Character 200 serves as the field separator in every stage.
 */
using System;
using System.Text;

internal sealed class Code128Encoder
{
    /// <summary>
    /// Columns, Rows and ErrorCorrection are filled only for symbol type 3 and stay zero for the
    /// other types.
    /// </summary>
    internal struct EncodeResult
    {
        internal string Bits;
        internal int Columns;
        internal int Rows;
        internal int ErrorCorrection;
    }

    /// <summary>
    /// DataBitCapacity is -1 when no size holds the bits; the other fields are set only for symbol
    /// type 3.
    /// </summary>
    private struct SymbolLayout
    {
        internal int DataBitCapacity;
        internal short Columns;
        internal short Rows;
        internal short ErrorCorrection;
    }

    /// <summary>
    /// Holds the value of the running EncodeData call; as a thread-static field each thread sees
    /// its own copy, and it is read only within EncodeData.
    /// </summary>
    [ThreadStatic]
    private static string m_value = null;
    private static StringBuilder m_encode = new StringBuilder();

    /// <summary>
    /// symbolType picks the capacity rule in GetSymbolData, and columnsHint is the column count
    /// passed to it. Throws ArgumentOutOfRangeException when no capacity fits, when a format-3
    /// field holds a character other than a digit, a capital or one of the five symbols, and from
    /// GetSymbolData's own limits. The padding fills Bits up to the capacity returned for its final
    /// length.
    /// </summary>
    internal static EncodeResult EncodeData(string value, short symbolType, short columnsHint)
    {
        short columns = columnsHint;

        short rows = 0;

        short eccWords = 0;

        m_value = value;

        StringBuilder bits = new StringBuilder();

        // Header format: 1 is plain, 2 is a value of at least eight characters starting with 11 or
        // 17, and 3 is a value starting with 90; no value meets both of the last two tests.
        int m_eFormat = 1;

        int dataLength = 0;

        // Encoder state shared by the main loop and the padding: 1 encodes digit pairs, 2 the
        // EncodeCSet set and 3 the EncodeLower set; every value starts in state 1.
        short eCounter = 1;
        int eMode = 0;
        // Characters still to be encoded by the main loop once the header bits are written;
        // separators inside it stay as character 200.
        StringBuilder MakeItSo = new StringBuilder();

        // Position of the first separator at or after index 2, or -1 when there is none.
        int elementStringPos = -1;
        // Set when the text right after that separator begins with 21 or 8004; the header flags
        // it, and the buffer skips those two or four characters.
        bool foundFourDigitSai2 = false;
        bool foundSixDigitSai2 = false;

        int eVSize = -1;
        int e1Size = -1;
        int e2Size = -1;
        int i;
        SymbolLayout layout;

        if ((m_value.StartsWith("11") || m_value.StartsWith("17")) && (m_value.Length >= 8))
            m_eFormat = 2;

        if (m_value.StartsWith("90"))
            m_eFormat = 3;

        if (m_eFormat == 1)
        {
            //no formatting
            bits.Append('0');
            MakeItSo.Append(m_value);
        }
        else if (m_eFormat == 2)
        {
            // Header 10 marks format 2; it is followed by the six digits after the first two,
            // packed into 16 bits, and then one bit telling 11 (0) from 17 (1).
            bits.Append("10");

            if (m_value.StartsWith("11") || m_value.StartsWith("17"))
            {
                string tmpStr = m_value.Substring(2, 6);
                // The three two-digit fields are packed as first*384 + (second-1)*32 + third, so
                // fields 01, 02 and 03 give 384 + 32 + 3 = 419, written as 0000000110100011.
                int tmpValue = (int.Parse(tmpStr.Substring(0, 2))) * 16 * 24 + (int.Parse(tmpStr.Substring(2, 2)) - 1) * 32 + int.Parse(tmpStr.Substring(4, 2));
                bits.Append(IntToBinaryString(tmpValue, 16));
                bits.Append((m_value[1] == '1') ? "0" : "1");
                dataLength = 8;
                // A 10 right after the eight header characters is consumed without emitting bits,
                // moving the offset to 10; any other continuation gets a separator placed in front
                // of it in the buffer, so the main loop starts a new field.
                if ((m_value.Length - dataLength >= 2) && (m_value.Substring(dataLength, 2) == "10"))
                    dataLength += 2;
                else
                    MakeItSo.Append((char)200);
            }
            else
            {
                bits.Append("11");
                dataLength = 2;
            }
            // dataLength is the offset of the first character the header did not cover, and it is
            // passed to AppendFrom.
            BuilderHelper.AppendFrom(MakeItSo, m_value, dataLength);

        }
        else if (m_eFormat == 3)
        {
            // The part between the leading 90 and the first separator, or the end, is tested for a
            // short number followed by a capital letter.
            elementStringPos = m_value.IndexOf((char)200, 2);
            string tmpStr1 = (elementStringPos == -1) ? m_value.Substring(2) : m_value.Substring(2, elementStringPos - 2);
            int appIndicatorLen = tmpStr1.Length;

            if (appIndicatorLen > 0)
            {
                string tmpStr2 = (appIndicatorLen >= 4) ? tmpStr1.Substring(0, 4) : tmpStr1;

                int ai2Len = 0;
                bool isDouble = false;
                // Accepts up to three digits, the first nonzero, ending in a capital within the
                // first four characters; for 12AXY the count goes 1, 2 and stops on A with ai2Len
                // 3 and isDouble set. A capital in first place gives ai2Len 1, while a leading 0,
                // a fourth digit or any other character leaves isDouble false.
                for (int j = 0; j < tmpStr2.Length; j++)
                {
                    if (IsUpperCase(tmpStr2[j]))
                    {
                        isDouble = true;
                        ai2Len++;
                        break;
                    }
                    else if ((j == 0 && IsDigit(tmpStr2[j])) || (j > 0 && IsDoubleDigit(tmpStr2[j])))
                        ai2Len++;
                    else
                    {
                        isDouble = false;
                        break;
                    }
                }
                if (isDouble)
                {
                    // Header 11 marks the number-and-letter form; dataLength now covers the
                    // leading 90.
                    bits.Append("11");
                    dataLength += 2;
                    string tmpStr3 = tmpStr1.Substring(ai2Len);
                    int eCIndicator2 = 0;
                    int eCIndicator3 = 0;
                    int eCIndicator4 = 0;
                    // Classifies every character after the letter, up to the separator; anything
                    // other than a capital, a digit or one of the five symbols throws.
                    for (i = 0; i < appIndicatorLen - ai2Len; i++)
                    {
                        if (IsUpperCase(tmpStr3[i]))
                            eCIndicator3++;
                        else if (IsDoubleDigit(tmpStr3[i]))
                            eCIndicator4++;
                        else if (IsSymbol(tmpStr3[i]))
                            eCIndicator2++;
                        else
                            throw new System.ArgumentOutOfRangeException("Invalid char!");
                    }
                    // Any symbol forces mode 1 (bit 0, EncodeCSet). Otherwise more capitals than
                    // digits gives mode 2 (11, packed here), and a tie or more digits gives mode 3
                    // (10, left to the main loop). For XY1, two capitals against one digit selects
                    // mode 2.
                    if (eCIndicator2 > 0)
                    {
                        bits.Append('0');
                        eMode = 1;
                    }
                    else if (eCIndicator3 > eCIndicator4)
                    {
                        bits.Append("11");
                        eMode = 2;
                    }
                    else
                    {
                        bits.Append("10");
                        eMode = 3;
                    }
                    // Flags what follows the separator: 10 for 21, 11 for 8004, and 0 when there
                    // is no separator or neither prefix.
                    if (elementStringPos > -1)
                    {
                        if (m_value.Substring(elementStringPos + 1).StartsWith("21") ||
                             m_value.Substring(elementStringPos + 1).StartsWith("8004"))
                        {
                            if (m_value.Substring(elementStringPos + 1).StartsWith("21"))
                            {
                                bits.Append("10");
                                foundFourDigitSai2 = true;
                            }
                            else
                            {
                                bits.Append("11");
                                foundSixDigitSai2 = true;
                            }
                        }
                        else
                            bits.Append('0');
                    }
                    else
                        bits.Append('0');

                    dataLength += ai2Len;
                    // eVSize is reused here as the number before the letter, and is 0 when the
                    // letter stands alone.
                    eVSize = (ai2Len <= 1) ? 0 : int.Parse(tmpStr1.Substring(0, ai2Len - 1));
                    string paltteString = "BDHIJKLNPQRSTVWZ";

                    // A number below 31 with a letter from the 16-letter list takes 9 bits: 5 for
                    // the number and 4 for the letter's place in the list. Otherwise 11111 escapes
                    // to 10 bits of number and 5 bits of letter, with A as 0. So 12B gives 01100
                    // 0000, while 12A gives 11111 0000001100 00000.
                    if ((eVSize < 31) && (paltteString.IndexOf(tmpStr1[ai2Len - 1]) > -1))
                    {
                        bits.Append(IntToBinaryString(eVSize, 5));
                        bits.Append(IntToBinaryString(paltteString.IndexOf(tmpStr1[ai2Len - 1]), 4));
                    }
                    else
                    {
                        bits.Append("11111");
                        bits.Append(IntToBinaryString(eVSize, 10));
                        bits.Append(IntToBinaryString(((byte)(tmpStr1[ai2Len - 1]) - 65), 5));
                    }

                    if (eMode == 2)
                    {
                        // Capitals take 5 bits (A is 0), and digits take 6 bits (character code
                        // plus 4, so 0 is 110100); dataLength counts each one.
                        for (i = 0; i < tmpStr3.Length; i++)
                        {
                            if (IsUpperCase(tmpStr3[i]))
                                bits.Append(IntToBinaryString(((byte)(tmpStr3[i]) - 65), 5));
                            else
                                bits.Append(IntToBinaryString(((byte)(tmpStr3[i]) + 4), 6));
                            dataLength++;
                        }

                        // A separator becomes 11111 and is counted, so the offset below points
                        // past it.
                        if (elementStringPos > -1)
                        {
                            bits.Append("11111");
                            dataLength++;
                        }
                        // The offset skips the header, the packed characters, the separator and
                        // any flagged prefix. For 9012AXY, a separator, then 21Q, it is 2 + 3 + 2
                        // + 1 + 2 = 10, which points at Q.
                        BuilderHelper.AppendFrom(MakeItSo, m_value, dataLength + (foundFourDigitSai2 ? 2 : (foundSixDigitSai2 ? 4 : 0)));
                    }
                    else if (eMode == 1)
                    {
                        // Mode 1 packs every character with EncodeCSet, the separator included,
                        // and builds the offset the same way as mode 2.
                        for (i = 0; i < tmpStr3.Length; i++)
                        {
                            bits.Append(EncodeCSet(tmpStr3[i]));
                            dataLength++;
                        }

                        if (elementStringPos > -1)
                        {
                            bits.Append(EncodeCSet((char)200));
                            dataLength++;
                        }
                        BuilderHelper.AppendFrom(MakeItSo, m_value, dataLength + (foundFourDigitSai2 ? 2 : (foundSixDigitSai2 ? 4 : 0)));
                    }
                    else
                    {
                        // Mode 3 leaves the characters after the letter, and the separator, to the
                        // main loop; the offsets add 1 for the separator and 2 or 4 for a flagged
                        // prefix.
                        MakeItSo.Append(tmpStr3);
                        if (elementStringPos > -1)
                            MakeItSo.Append((char)200);
                        if (foundFourDigitSai2)
                            BuilderHelper.AppendFrom(MakeItSo, m_value, 2 + ai2Len + tmpStr3.Length + 1 + 2);
                        if (foundSixDigitSai2)
                            BuilderHelper.AppendFrom(MakeItSo, m_value, 2 + ai2Len + tmpStr3.Length + 1 + 4);
                        if ((elementStringPos > -1) && !foundFourDigitSai2 && !foundSixDigitSai2)
                            BuilderHelper.AppendFrom(MakeItSo, m_value, elementStringPos + 1);
                    }
                }
                else
                {
                    // Not the number-letter form: one 0 header bit, and the whole value, 90
                    // included, goes to the main loop.
                    bits.Append('0');
                    MakeItSo.Append(m_value);
                }
            }
            else
            {
                // Nothing lies between the 90 and the separator or the end, so the value is
                // treated as unformatted.
                bits.Append('0');
                MakeItSo.Append(m_value);
            }
        }

        string mValue = MakeItSo.ToString();
        int mValueLength = mValue.Length;
        if (mValueLength > 0)
        {
            i = 0;
            // A state change that consumes no character lets the next state's block handle that
            // character in the same pass.
            while (i < mValueLength)
            {
                if (eCounter == 1)
                {
                    // State 1 leaves for state 2 with 0000 when the next two characters are not a
                    // digit pair (two digits, or a digit and a separator in either order).
                    if ((mValueLength - i >= 2) && (!IsDigitPair(mValue.Substring(i, 2))))
                    {
                        bits.Append("0000");
                        eCounter = 2;
                    }
                    else if (mValueLength - i == 1)
                    {
                        // A lone last digit is packed against the room left in the symbol. With 4
                        // to 6 bits remaining it takes four bits, zero-padded to fill them;
                        // otherwise it is paired with a separator in 7 bits. Example: with 5 bits
                        // left, digit 7 gives 1000 padded to 10000.
                        if (IsDoubleDigit(mValue[i]))
                        {
                            // For type 3 this also stores columns, so the final sizing starts its
                            // column search from the columns chosen here.
                            layout = GetSymbolData(symbolType, columns, bits.Length, rows, eccWords);
                            if (symbolType == 3)
                            {
                                columns = layout.Columns;
                                rows = layout.Rows;
                                eccWords = layout.ErrorCorrection;
                            }
                            eVSize = layout.DataBitCapacity;
                            // -1 means no capacity holds the bits so far.
                            if (eVSize == -1)
                                throw new System.ArgumentOutOfRangeException();
                            e1Size = eVSize - bits.Length;
                            if ((e1Size >= 4) && (e1Size <= 6))
                            {
                                // Adding 1 keeps the 4-bit value nonzero; the digit value plus one
                                // is written in four bits.
                                string tmpString = IntToBinaryString(mValue[i] - '0' + 1, 4);
                                bits.Append(tmpString.PadRight(e1Size, '0'));
                                i++;
                            }
                            else
                            {
                                bits.Append(EncodeBasicAscii(mValue[i], (char)200));
                                i++;
                            }
                        }
                        else
                        {
                            bits.Append("0000");
                            eCounter = 2;
                        }
                    }
                    else // >= 2 remaining chars
                    {
                        // Two digits become one 7-bit value, 11*first + second + 8.
                        bits.Append(EncodeBasicAscii(mValue[i], mValue[i + 1]));
                        i += 2;
                    }
                }
                if (eCounter == 2)
                {
                    // In state 2 a separator is written as 01111 and returns to state 1.
                    if (mValue[i] == (char)200)
                    {
                        bits.Append(EncodeCSet(mValue[i]));
                        i++;
                        eCounter = 1;
                    }
                    else if (IsLowerCase(mValue[i]))
                    {
                        // A lower-case-set character switches to state 3 with 00100, without
                        // consuming it.
                        bits.Append("00100");
                        eCounter = 3;
                    }
                    else if ((mValueLength - i >= 6) && (IsDigitPair(mValue.Substring(i, 2))) &&
                            (IsDigitPair(mValue.Substring(i + 2, 2))) && (IsDigitPair(mValue.Substring(i + 4, 2))))
                    {
                        // Three digit pairs ahead, or (in the next branch) a remainder of at least
                        // four characters made only of digit pairs, return to state 1 with 000.
                        bits.Append("000");
                        eCounter = 1;
                    }
                    else if ((mValueLength - i >= 4) && (IsAllDigitPairs(mValue.Substring(i))))
                    {
                        bits.Append("000");
                        eCounter = 1;
                    }
                    else
                    {
                        bits.Append(EncodeCSet(mValue[i]));
                        i++;
                    }
                }
                if (eCounter == 3)
                {
                    // State 3 also ends a field on a separator and returns to state 1.
                    if (mValue[i] == (char)200)
                    {
                        bits.Append(EncodeLower(mValue[i]));
                        i++;
                        eCounter = 1;
                    }
                    else
                    {
                        // Looks ahead over at most ten characters from i; eCond stays true when
                        // none is in the lower-case set. With 25 characters left at i = 3, the
                        // window is indices 3 to 12.
                        bool eCond = true;
                        int eMax = mValueLength - i;
                        if (eMax >= 10)
                            eMax = i + 10;
                        else
                            eMax = mValueLength;
                        for (int j = i; j < eMax; j++)
                        {
                            if (IsLowerCase(mValue[j]))
                            {
                                eCond = false;
                                break;
                            }
                        }
                        if (eCond)
                        {
                            // With no lower-case character in view, at least four characters left
                            // and a digit pair at i, the loop drops to state 1; the 000 is left
                            // out after a separator. IsDigitPair checks only the first two of the
                            // four characters.
                            if ((i + 4 <= mValueLength) && (IsDigitPair(mValue.Substring(i, 4))))
                            {
                                if ((i <= 0) || (mValue[i - 1] != (char)200))
                                    bits.Append("000");
                                eCounter = 1;
                            }
                            else if ((i + 5) <= mValueLength)
                            {
                                // Otherwise, with five or more characters left, the loop drops to
                                // state 2 with 00100; with fewer, it stays and writes the
                                // character.
                                bits.Append("00100");
                                eCounter = 2;
                            }
                            else
                            {
                                bits.Append(EncodeLower(mValue[i]));
                                i++;
                            }
                        }
                        else
                        {
                            bits.Append(EncodeLower(mValue[i]));
                            i++;
                        }
                    }
                }
            }
        }

        // Add padding
        layout = GetSymbolData(symbolType, columns, bits.Length, rows, eccWords);
        // Final sizing for the complete bit string; for type 3 this fixes the reported layout.
        if (symbolType == 3)
        {
            columns = layout.Columns;
            rows = layout.Rows;
            eccWords = layout.ErrorCorrection;

        }
        e2Size = layout.DataBitCapacity;
        if (e2Size == -1)
            throw new System.ArgumentOutOfRangeException();
        // e3Size is the number of filler bits, and the loop below writes exactly that many.
        int e3Size = e2Size - bits.Length;
        int eFTemp = 0;
        while (eFTemp < e3Size)
        {
            // In state 1, a fill of four bits or fewer is all zeros; a longer fill starts with
            // 0000 to enter state 2 and then repeats 00100, cutting the last copy short. For 12
            // bits this gives 0000, 00100, 001.
            if (eCounter == 1)
            {
                if (e3Size <= 4)
                {
                    bits.Append("".PadRight(e3Size, '0'));
                    break;
                }
                bits.Append("0000");
                eFTemp += 4;
                eCounter = 2;
            }
            else if ((e3Size - eFTemp) >= 5)
            {
                bits.Append("00100");
                eFTemp += 5;
            }
            else
            {
                // Append(string, start, count) writes only the first count characters of 00100.
                bits.Append("00100", 0, e3Size - eFTemp);
                break;
            }
        }

        // Return data
        EncodeResult topEncoding;
        topEncoding = new EncodeResult();

        if (symbolType == 3)
        {
            topEncoding.Columns = columns;
            topEncoding.Rows = rows;
            topEncoding.ErrorCorrection = eccWords;

        }
        topEncoding.Bits = bits.ToString();
        return topEncoding;
    }

    /// <summary>
    /// Selects the data bit capacity, and for the third symbol type also the layout, for the given pattern length
    /// </summary>
    private static SymbolLayout GetSymbolData(short symbolType, short columns, int patternLength, short rows, short eccWords)
    {
        SymbolLayout layout = new SymbolLayout();
        int symbolSize = -1;
        int[] capacities = null;

        // Types 1 and 2 take the smallest listed capacity, in bits, that is at least
        // patternLength; the list depends on columns. A column count other than 2, 3 or 4 under
        // type 2 leaves no list and gives -1.
        if (symbolType == 1)
        {
            if (columns == 2)
                capacities = new int[] { 59, 78, 88, 108, 118, 138, 167 };
            else if (columns == 3)
                capacities = new int[] { 78, 98, 118, 138, 167 };
            else
                capacities = new int[] { 78, 108, 138, 167, 197 };
        }
        else if (symbolType == 2)
        {
            if (columns == 2)
                capacities = new int[] { 56, 104, 160, 208, 256, 296, 336 };
            else if (columns == 3)
                capacities = new int[] { 32, 72, 112, 152, 208, 304, 416, 536, 648, 768 };
            else if (columns == 4)
                capacities = new int[] { 56, 96, 152, 208, 264, 352, 496, 672, 840, 1016, 1184 };
        }
        else if (symbolType == 3)
        {
            int[] maxCodewords = new int[] { 48, 176, 352, 927, 0 };
            // Type 3 works in codewords: every six bytes count as five data words. So 100 bits are
            // 13 bytes, and 13/6*5 + 13%6 = 11 words.
            int codewords = (patternLength + 7) / 8;
            int dataWords = codewords / 6 * 5 + codewords % 6;
            int tableIndex = 0;
            // The error-correction count doubles from 8 to 64 until data plus correction fits the
            // limit at the same step (48, 176, 352, 927); 11 words fit with 8. Past 64 it throws.
            // The passed eccWords and rows are overwritten.
            for (eccWords = 8; eccWords <= 64; eccWords *= 2)
            {
                if (dataWords + eccWords <= maxCodewords[tableIndex])
                    break;
                tableIndex++;
            }
            if (eccWords > 64)
                throw new System.ArgumentOutOfRangeException();

            // Columns drop one at a time from the passed count. rows is the larger of 3 and the
            // rounded-up number of (3 + data + correction) words per column, and the loop stops
            // once rows*4 reaches columns+4. More than 90 rows throws. With 4 columns, 11 data
            // words and 8 correction words: rows = 25/4 = 6, and 8 <= 24 ends the loop.
            columns++;
            do
            {
                columns--;
                rows = (short)System.Math.Max(3, (3 + dataWords + eccWords + columns - 1) / columns);
                if (rows > 90)
                    throw new System.ArgumentOutOfRangeException();

            } while (columns + 4 > rows * 4);
            // At three rows, columns widen so that three rows hold all the words, with a minimum
            // of 4.
            if (rows == 3)
                columns = (short)System.Math.Max(4, (3 + dataWords + eccWords + 2) / 3);

            // Capacity is what the final grid holds: columns*rows minus 3 and the correction
            // words, turned back into bytes (five words to six bytes) and then into bits. In the
            // example, 24 - 3 - 8 = 13 words, and 13/5*6 + 13%5 = 15 bytes, or 120 bits.
            dataWords = columns * rows - 1 - 2 - eccWords;
            codewords = dataWords / 5 * 6 + dataWords % 5;
            symbolSize = codewords * 8;
            layout.Columns = columns;
            layout.Rows = rows;
            layout.ErrorCorrection = eccWords;
        }

        if (capacities != null)
        {
            foreach (int capacity in capacities)
            {
                if (patternLength <= capacity)
                {
                    symbolSize = capacity;
                    break;
                }
            }
        }

        layout.DataBitCapacity = symbolSize;

        return layout;
    }


    private static string IntToBinaryString(int c)
    {
        return IntToBinaryString(c, 0);
    }

    /// <summary>
    /// Writes c in base 2, left-padded with zeros to k digits; a value needing more than k digits
    /// is not cut.
    /// </summary>
    private static string IntToBinaryString(int c, int k)
    {
        string s = Convert.ToString(c, 2);
        return s.PadLeft(k, '0');
    }

    private static int BinaryStringToInt(string b)
    {
        return Convert.ToInt32(b, 2);
    }

    private static byte BinaryStringToByte(string b)
    {
        return Convert.ToByte(b, 2);
    }


    /* Character data processing */

    //Check if character is an uppercase letter
    private static bool IsUpperCase(char c)
    {
        if (c < 'A') return false;
        return (c <= 'Z');
    }

    //Check if character is a non-zero digit
    private static bool IsDigit(char c)
    {
        if (c < '1') return false;
        return (c <= '9');
    }

    //Check if character is a digit
    private static bool IsDoubleDigit(char c)
    {
        if (c < '0') return false;
        return (c <= '9');
    }

    //Check if character is one of the allowable symbols
    private static bool IsSymbol(char c)
    {
        if (c == 42) return true; // *
        if (c == 44) return true; // ,
        if (c == 45) return true; // -
        if (c == 46) return true; // .
        return (c == 47);  // /
    }

    //Translate C set characters
    private static string EncodeCSet(char c)
    {
        // The codes are prefix-free: digits map to 5..14 and the separator to 15 in 5 bits
        // starting with 0, while capitals (A is 32) and the five symbols (58 to 62) take 6 bits
        // starting with 1.
        if (IsDoubleDigit(c))
            return IntToBinaryString(c - 43, 5);
        if (IsUpperCase(c))
            return IntToBinaryString(c - 33, 6);
        switch (c)
        {
            case (char)200: return "01111";
            case (char)42: return "111010";
            case (char)44: return "111011";
            case (char)45: return "111100";
            case (char)46: return "111101";
            case (char)47: return "111110";
        }
        return "";
    }

    //Check if the first two characters form a digit pair
    private static bool IsDigitPair(string value)
    {
        // Only the first two characters count; a separator next to a digit, in either order,
        // passes, but two separators do not. The string needs at least two characters.
        if (IsDoubleDigit(value[0]) && IsDoubleDigit(value[1])) return true;
        if (IsDoubleDigit(value[0]) && value[1] == (char)200) return true;
        if (value[0] == (char)200) return IsDoubleDigit(value[1]);
        return false;
    }

    //Translate Ascii starting set characters
    private static string EncodeBasicAscii(char c1, char c2)
    {
        int int1;
        int int2;

        if (c1 == (char)200)
            int1 = 10;
        else
            int1 = c1 - 48;
        if (c2 == (char)200)
            int2 = 10;
        else
            int2 = c2 - 48;
        // A separator counts as 10, so values run from 8 (for 00) to 127 (a separator, then 9).
        // For example, 12 gives 11 + 2 + 8 = 21, written 0010101.
        return IntToBinaryString(11 * int1 + int2 + 8, 7);
    }

    //Check if character belongs to the lower-case set
    private static bool IsLowerCase(char c)
    {
        if (c >= 'a' && c <= 'z') return true;
        if (c == 33) return true;   // '!'
        if (c == 34) return true;   // '"'
        if (c == 37) return true;   // '%'
        if (c == 38) return true;   // '&'
        if (c == 39) return true;   // '''
        if (c == 40) return true;   // '('
        if (c == 41) return true;   // ')'
        if (c == 43) return true;   // '+'
        if (c == 58) return true;   // ':'
        if (c == 59) return true;   // ';'
        if (c == 60) return true;   // '<'
        if (c == 61) return true;   // '='
        if (c == 62) return true;   // '>'
        if (c == 63) return true;   // '?'
        if (c == 95) return true;   // '_'
        return (c == 32);        // space
    }

    //Translate lower starting set characters
    private static string EncodeLower(char c)
    {
        // Digits and the separator take 5 bits starting with 0. Capitals (64 to 89) and lower-case
        // letters (90 to 115) take 7 bits, and the punctuation codes 232 to 252 take 8 bits
        // starting with 11101 or 1111, so no code is a prefix of another.
        if (IsDoubleDigit(c))
            return IntToBinaryString(c - 43, 5);
        if (IsUpperCase(c))
            return IntToBinaryString(c - 1, 7);
        if (c == 200) return "01111";
        if (c >= 'a' && c <= 'z')
            return IntToBinaryString(c - 7, 7);
        if (c == 33) return IntToBinaryString(232, 8);
        if (c == 34) return IntToBinaryString(233, 8);
        if (c == 37) return IntToBinaryString(234, 8);
        if (c == 38) return IntToBinaryString(235, 8);
        if (c == 39) return IntToBinaryString(236, 8);
        if (c == 40) return IntToBinaryString(237, 8);
        if (c == 41) return IntToBinaryString(238, 8);
        if (c == 42) return IntToBinaryString(239, 8);
        if (c == 43) return IntToBinaryString(240, 8);
        if (c == 44) return IntToBinaryString(241, 8);
        if (c == 45) return IntToBinaryString(242, 8);
        if (c == 46) return IntToBinaryString(243, 8);
        if (c == 47) return IntToBinaryString(244, 8);
        if (c == 58) return IntToBinaryString(245, 8);
        if (c == 59) return IntToBinaryString(246, 8);
        if (c == 60) return IntToBinaryString(247, 8);
        if (c == 61) return IntToBinaryString(248, 8);
        if (c == 62) return IntToBinaryString(249, 8);
        if (c == 63) return IntToBinaryString(250, 8);
        if (c == 95) return IntToBinaryString(251, 8);
        if (c == 32) return IntToBinaryString(252, 8);
        return "";
    }

    //Check if the data consists only of digit pairs
    private static bool IsAllDigitPairs(String d)
    {
        int n = d.Length;
        bool Cond = true;
        // An odd length fails at once; an empty string passes.
        if (n % 2 != 0) return false;
        for (int i = 0; i < n; i += 2)
        {
            if (!IsDigitPair(d.Substring(i, 2)))
            {
                Cond = false;
                break;
            }
        }
        return Cond;
    }

}
