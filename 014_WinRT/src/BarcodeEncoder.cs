/*
 * Turns a text string into a string of '0' and '1' characters sized to fit a chosen symbol
 * capacity, and for mode 3 also reports the grid it picked. Encode first checks how the input
 * starts and sorts it into one of three data types, writes header bits for that type and moves the
 * rest into a pending buffer. A three-state loop then encodes the pending text: digit pairs in
 * state 1, EncodeByteChar in state 2 and EncodeAlphaChar in state 3, appending latch bit strings
 * whenever it switches state. GetLayout then picks the smallest capacity that holds the bits, and
 * the tail is filled with latch and filler bits up to that size. currentData is set at the start
 * of each call and read only within that call on the same thread.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class BarcodeEncoder
{
    public BarcodeEncoder() { }

    /// <summary>
    /// Per-thread static field, so concurrent calls to Encode do not overwrite each other's input.
    /// </summary>
    [ThreadStatic]
    static String currentData = null;

    /// <summary>
    /// Returns the bit string in Data; ModeState, ModeCount and ModeParam are filled only when mode
    /// is 3 and stay 0 otherwise. Throws ArgumentOutOfRangeException when the bits outgrow every
    /// capacity for the mode, or when a compressed header holds a character outside A-Z, 0-9 and
    /// the five listed symbols. int.Parse throws FormatException if the characters taken as date
    /// fields are not digits.
    /// </summary>
    internal static EncodeResult Encode(string data, short mode, short columns)
    {
        StringBuilder bits;
        int pos, i, consumed;
        String remaining;
        // Encoding always starts in state 1, the digit-pair state; the padding step later reads
        // whatever state the loop ends in.
        short state = 1;

        int prefixLength;
        String tail;
        int separatorIndex = -1, remainingLength;
        String header;
        int padCount;

        // cols, rows and wordSize are working copies, because in mode 3 each GetLayout call hands
        // back a new grid that is written into them.
        short cols = columns;
        short rows = 0;
        short wordSize = 0;

        currentData = data;

        bits = new StringBuilder();

        consumed = 0;
        StringBuilder pending = new StringBuilder();

        int dataType = 1;

        int headerMode = 0;
        int padding;
        String lead;
        int lookEnd, k;
        String dateCode;
        int headerLength;
        bool hasLetter;
        int letters, symbols, digits, number, remainingBits;
        bool dropStandardShift = false;
        bool dropAlphaShift = false;

        // Type 2 needs one of two prefixes plus at least 8 characters. A shorter input with one of
        // those prefixes is only tested against the third prefix, and otherwise falls to type 1.
        if (((currentData.StartsWith(ResourceStrings.GetString(1721527150)) || currentData.StartsWith(ResourceStrings.GetString(1721527065))) && (currentData.Length >= 8)))
            dataType = 2;
        else if (currentData.StartsWith(ResourceStrings.GetString(1721527056)))
            dataType = 3;

        // Type 1 writes a single '0' flag bit and leaves the whole input, unchanged, for the
        // general loop.
        if (dataType == 1)
        {
            bits.Append('0');
            pending.Append(currentData);
        }
        else if (dataType == 2)
        {
            bits.Append(ResourceStrings.GetString(1721527051));
            if (currentData.StartsWith(ResourceStrings.GetString(1721527150)) || currentData.StartsWith(ResourceStrings.GetString(1721527065)))
            {
                // Characters 2 to 7 are read as three two-digit fields. Example: "210315" gives
                // 21*384 + (3-1)*32 + 15 = 8143, which is written as a 16-bit field.
                dateCode = currentData.Substring(2, 6);
                int dayCode = ((int.Parse(dateCode.Substring(0, 2)) * 384) + ((int.Parse(dateCode.Substring(2, 2)) - 1) * 32) + (int.Parse(dateCode.Substring(4, 2)))); //calculate the daycode
                bits.Append(ToBinary(dayCode, 16));
                // The character at index 1 chooses which of two bit strings follows the 16-bit
                // field.
                bits.Append(((currentData[1] == '1') ? ResourceStrings.GetString(1721524079) : ResourceStrings.GetString(1721519645)));
                consumed = 8;
                // If the next two characters equal the string that was appended as header bits
                // above, they are consumed. Otherwise a U+00C8 marker is put at the front of the
                // pending text before the remainder.
                if ((currentData.Length - consumed >= 2) && (currentData.Substring(consumed, 2) == ResourceStrings.GetString(1721527051)))
                {
                    consumed += 2;
                }
                else
                {
                    pending.Append('\u00C8');
                }
            }
            else
            {
                bits.Append(ResourceStrings.GetString(1721527150));
                consumed = 2;
            }
            // Everything after the consumed characters is encoded later by the general loop.
            pending.Append(currentData.Substring(consumed));
        }
        else if (dataType == 3)
        {
            // The header runs from index 2 up to the first U+00C8 at or after index 2, or to the
            // end. The search starts at 2, so separatorIndex is either -1 or at least 2, and the
            // Substring length is never negative.
            separatorIndex = currentData.IndexOf('\u00C8', 2);
            header = (separatorIndex == -1) ? currentData.Substring(2) : currentData.Substring(2, (separatorIndex - 2));
            headerLength = header.Length;
            if (headerLength > 0)
            {
                // Only the first four header characters are scanned for the prefix, so the prefix
                // is at most three digits followed by one letter.
                lead = (headerLength >= 4) ? header.Substring(0, 4) : header;
                hasLetter = false;
                prefixLength = 0;
                // Counts a run in which the first character is 1-9, later characters are 0-9, and
                // the run ends with the first A-Z letter, which is included. Example: "12A" gives
                // prefixLength 3 with hasLetter true. "0A" stops at once with 0, and "1234" has no
                // letter, so hasLetter stays false.
                for (i = 0; i < lead.Length; i++)
                {
                    if (IsLetter(lead[i]))
                    {
                        hasLetter = true;
                        prefixLength++;
                        break;
                    }
                    else if (((i == 0) && (IsNonZeroDigit(lead[i]))) || ((i > 0) && IsDigit(lead[i])))
                        prefixLength++;
                    else
                        break;
                }

                // The header is compressed only when a letter ends the prefix. Otherwise the input
                // is treated like type 1: a '0' bit and the full text pending.
                if (hasLetter)
                {
                    bits.Append(ResourceStrings.GetString(1721527150));

                    // Accounts for the two lead characters that come before the header, so that
                    // consumed becomes an index into currentData.
                    consumed += 2;

                    tail = header.Substring(prefixLength);
                    letters = 0;
                    symbols = 0;
                    digits = 0;
                    // Classifies every tail character. Anything outside A-Z, 0-9 and * , - . /
                    // aborts the whole encode.
                    for (i = 0; i < (headerLength - prefixLength); i++)
                    {
                        if (IsLetter(tail[i])) letters++;
                        else if (IsDigit(tail[i])) digits++;
                        else if (IsSymbol(tail[i])) symbols++;
                        else
                        {
                            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1721527042));
                        }
                    }
                    // Any symbol selects headerMode 1 (byte encoding); more letters than digits
                    // selects 2 (letter/digit packing); otherwise 3, which hands the tail to the
                    // general loop. Example: "A-1" selects 1, "AB1" selects 2, and "A12" selects
                    // 3.
                    if (symbols > 0)
                    {
                        bits.Append('0');
                        headerMode = 1;
                    }
                    else if (letters > digits)
                    {
                        bits.Append(ResourceStrings.GetString(1721527150));
                        headerMode = 2;
                    }
                    else
                    {
                        bits.Append(ResourceStrings.GetString(1721527051));
                        headerMode = 3;
                    }


                    // One bit records whether the text after the separator starts with either of
                    // two codes. A match also sets a drop flag, so that 2 or 4 further characters
                    // are skipped when the rest is copied to pending.
                    if (separatorIndex > -1)
                    {
                        if ((currentData.Substring(separatorIndex + 1).StartsWith(ResourceStrings.GetString(1721527094)))
                            || (currentData.Substring(separatorIndex + 1).StartsWith(ResourceStrings.GetString(1721527073))))
                        {
                            if (currentData.Substring(separatorIndex + 1).StartsWith(ResourceStrings.GetString(1721527094)))
                            {
                                bits.Append(ResourceStrings.GetString(1721527051));
                                dropStandardShift = true;
                            }
                            else
                            {
                                bits.Append(ResourceStrings.GetString(1721527150));
                                dropAlphaShift = true;
                            }
                        }
                        else
                            bits.Append('0');
                    }
                    else
                        bits.Append('0');

                    consumed += prefixLength;
                    // The prefix holds digits followed by one letter, so the number is every
                    // character except the last. A prefix of only a letter yields zero
                    // here.
                    number = (prefixLength <= 1) ? 0 : (int.Parse(header.Substring(0, prefixLength - 1)));
                    // A short form is used when the number is below 31 and the prefix letter is
                    // found in the table: 5 bits of number and 4 bits of table index, e.g. 12
                    // gives "01100". Otherwise an escape string is followed by a 10-bit number and
                    // the letter's offset from 'A' in 5 bits. Example: 250 with 'C' gives
                    // "0011111010" and "00010".
                    String table = ResourceStrings.GetString(1721527258);
                    if (number < 31 && (table.IndexOf(header[prefixLength - 1]) > -1))
                    {
                        bits.Append(ToBinary(number, 5));
                        bits.Append(ToBinary(table.IndexOf(header[prefixLength - 1]), 4));
                    }
                    else
                    {
                        bits.Append(ResourceStrings.GetString(1721527235));
                        bits.Append(ToBinary(number, 10));
                        bits.Append(ToBinary((byte)header[prefixLength - 1] - 65, 5));
                    }
                    // Letters are written as their offset from 'A' in 5 bits ('A' is 00000, 'Z' is
                    // 11001). The only other characters possible here are digits, written as their
                    // code plus 4 in 6 bits ('0' gives 52, 110100). Each one advances consumed so
                    // that it stays an index into currentData.
                    if (headerMode == 2)
                    {
                        for (i = 0; i < tail.Length; i++)
                        {
                            if (IsLetter(tail[i]))
                                bits.Append(ToBinary((byte)tail[i] - 65, 5));
                            else
                                bits.Append(ToBinary((byte)tail[i] + 4, 6));
                            consumed++;
                        }
                        // The separator is written as the escape string and counted in consumed so
                        // that the copy below starts after it.
                        if (separatorIndex > -1)
                        {
                            bits.Append(ResourceStrings.GetString(1721527235));
                            consumed++;
                        }

                        // consumed now equals 2 + prefix + tail (+1 for the separator). When a
                        // drop flag is set, the 2- or 4-character code it signals is skipped as
                        // well.
                        pending.Append(currentData.Substring(consumed + (dropStandardShift ? 2 : (dropAlphaShift ? 4 : 0))));
                    }
                    else if (headerMode == 1)
                    {
                        for (i = 0; i < tail.Length; i++)
                        {
                            // EncodeByteChar covers every character the tail can hold here
                            // (digits, capitals and the five symbols), so each one produces bits.
                            bits.Append(EncodeByteChar(tail[i]));
                            consumed++;
                        }
                        if (separatorIndex > -1)
                        {
                            bits.Append(EncodeByteChar('\u00C8'));
                            consumed++;
                        }
                        pending.Append(currentData.Substring(consumed + (dropStandardShift ? 2 : (dropAlphaShift ? 4 : 0))));
                    }
                    else
                    {
                        pending.Append(tail);
                        if (separatorIndex > -1)
                            pending.Append('\u00C8');

                        // These skips assume the separator is followed by a two- or four-character
                        // code already signalled by the shift bit; the offset is 2 (lead) + prefix +
                        // tail + 1 (separator) + the code length.
                        if (dropStandardShift)
                            pending.Append(currentData.Substring(2 + prefixLength + tail.Length + 1 + 2));
                        if (dropAlphaShift)
                            pending.Append(currentData.Substring(2 + prefixLength + tail.Length + 1 + 4));
                        // With a separator but no drop flag, the text after the separator is
                        // passed on unchanged.
                        if ((separatorIndex > -1) && !dropStandardShift && !dropAlphaShift)
                            pending.Append(currentData.Substring(separatorIndex + 1));
                    }
                }
                else
                {
                    // A header that has no letter in its prefix, or an empty header, is not
                    // compressed: a '0' bit is written and the whole input goes through the
                    // general loop, lead characters included.
                    bits.Append('0');
                    pending.Append(currentData);
                }
            }
            else
            {
                bits.Append('0');
                pending.Append(currentData);
            }
        }

        // The general loop. Every branch either consumes characters or appends a latch and changes
        // state, and a latched state runs in the same pass, so pos always moves forward.
        remaining = pending.ToString();

        remainingLength = remaining.Length;
        if (remainingLength > 0)
        {
            pos = 0;
            while (pos < remainingLength)
            {
                if (state == 1)
                {
                    // Two or more characters left that are not a digit pair: latch to state 2
                    // without consuming. The next state block then handles them in the same
                    // iteration.
                    if ((remainingLength - pos >= 2) && (!IsDigitPair(remaining.Substring(pos, 2))))
                    {
                        bits.Append(ResourceStrings.GetString(1721527295));
                        state = 2;
                    }
                    else if (remainingLength - pos == 1)
                    {
                        if (IsDigit(remaining[pos]))
                        {
                            // Only a lone trailing digit needs to know how much room is left, so
                            // the layout is computed here before the bits are complete. In mode 3
                            // the new column count becomes the starting point of the final layout
                            // search.
                            var layout = GetLayout(mode, cols, bits.Length, rows, wordSize);
                            if (mode == 3)
                            {
                                cols = layout.Columns;
                                rows = layout.Rows;
                                wordSize = layout.WordSize;
                            }
                            var capacity = layout.Capacity;
                            if (capacity == -1)
                                throw new ArgumentOutOfRangeException();
                            remainingBits = capacity - bits.Length;
                            // If only 4 to 6 bits remain, the digit is written in 4 bits as its
                            // digit value plus one, zero-padded to fill the symbol exactly;
                            // otherwise it is paired with U+00C8 in a 7-bit pair.
                            if ((remainingBits >= 4) && (remainingBits <= 6))
                            {
                                // Example: digit '7' with 5 bits left gives ToBinary(8, 4) =
                                // "1000", padded to "10000".
                                var shortBits = ToBinary((remaining[pos] - '0' + 1), 4);
                                bits.Append(shortBits.PadRight(remainingBits, '0'));
                                pos++;
                            }
                            else
                            {
                                // Example: '7' paired with U+00C8 gives 11*7 + 10 + 8 = 95, which
                                // is "1011111".
                                bits.Append(EncodeDigitPair(remaining[pos], '\u00C8'));
                                pos++;
                            }
                        }
                        else
                        {
                            bits.Append(ResourceStrings.GetString(1721527295));
                            state = 2;
                        }
                    }
                    else
                    {
                        // Example: "12" gives 11*1 + 2 + 8 = 21, which is "0010101". Valid pairs
                        // span 8 to 127, so the result always fits 7 bits.
                        bits.Append(EncodeDigitPair(remaining[pos], remaining[pos + 1]));
                        pos += 2;
                    }
                }

                if (state == 2)
                {
                    // In state 2 a U+00C8 is written with its own code and returns the loop to
                    // state 1 without a latch.
                    if (0xC8 == remaining[pos])
                    {
                        bits.Append(EncodeByteChar(remaining[pos]));
                        pos++;
                        state = 1;
                    }
                    else if (IsLowerOrPunct(remaining[pos]))
                    {
                        bits.Append(ResourceStrings.GetString(1721527272));
                        state = 3;
                    }
                    else if (((remainingLength - pos) >= 6)
                        && (IsDigitPair(remaining.Substring(pos, 2)) && IsDigitPair(remaining.Substring(pos + 2, 2)) && (IsDigitPair(remaining.Substring(pos + 4, 2)))))
                    {
                        bits.Append(ResourceStrings.GetString(1721518656));
                        state = 1;
                    }
                    else if ((remainingLength - pos) >= 4 && IsDigitPairs(remaining.Substring(pos)))
                    {
                        bits.Append(ResourceStrings.GetString(1721518656));
                        state = 1;
                    }
                    else
                    {
                        bits.Append(EncodeByteChar(remaining[pos]));
                        pos++;
                    }
                }

                if (state == 3)
                {
                    // As in state 2, a U+00C8 is encoded directly and returns the loop to state 1.
                    if (0xC8 == remaining[pos])
                    {
                        bits.Append(EncodeAlphaChar(remaining[pos]));
                        pos++;
                        state = 1;
                    }
                    else
                    {
                        bool flag = true;
                        // lookEnd becomes an absolute end index covering at most 10 characters
                        // from pos. Example: with pos 3 and length 20 it is 13, and with pos 3 and
                        // length 8 it is 8.
                        lookEnd = remainingLength - pos;
                        if (lookEnd >= 10)
                            lookEnd = pos + 10;
                        else
                            lookEnd = remainingLength;

                        for (k = pos; k < lookEnd; k++)
                            if (IsLowerOrPunct(remaining[k])) { flag = false; break; }

                        // Only when the lookahead holds no lowercase letter or listed punctuation
                        // does the loop leave state 3. It goes to state 1 if four characters
                        // remain and begin with a digit pair, to state 2 if at least five remain,
                        // and otherwise encodes the character here.
                        if (flag)
                        {
                            if ((pos + 4) <= remainingLength && IsDigitPair(remaining.Substring(pos, 4)))
                            {
                                bits.Append(ResourceStrings.GetString(1721518656));
                                state = 1;
                            }
                            else if ((pos + 5) <= remainingLength)
                            {
                                bits.Append(ResourceStrings.GetString(1721527272));
                                state = 2;
                            }
                            else
                            {
                                bits.Append(EncodeAlphaChar(remaining[pos]));
                                pos++;
                            }
                        }
                        else
                        {
                            bits.Append(EncodeAlphaChar(remaining[pos]));
                            pos++;
                        }
                    }

                }
            }
        }

        // The final layout sizes the symbol for the finished bit count. In mode 3 the resulting
        // grid is kept for the result fields.
        var finalLayout = GetLayout(mode, cols, bits.Length, rows, wordSize);
        if (mode == 3)
        {
            cols = finalLayout.Columns;
            rows = finalLayout.Rows;
            wordSize = finalLayout.WordSize;
        }
        var totalCapacity = finalLayout.Capacity;
        if (totalCapacity == -1)
            throw new ArgumentOutOfRangeException();
        // Filler example: with 12 bits free in state 1, the loop writes a latch counted as 4 bits,
        // then one 5-bit filler, then the first 3 filler bits. When the loop ends in state 2 or 3,
        // only filler is used, with the last one cut to fit; 0 free bits adds nothing.
        padding = totalCapacity - bits.Length;
        padCount = 0;
        while (padCount < padding)
        {
            if (state == 1)
            {
                // With 4 or fewer bits free in state 1, a single string padded with zeros fills
                // the space and ends padding.
                if (padding <= 4)
                {
                    bits.Append(ResourceStrings.GetString(1721524079).PadRight(padding, '0'));
                    break;
                }
                else
                {
                    bits.Append(ResourceStrings.GetString(1721527295));
                    padCount += 4;
                    state = 2;
                }

            }
            else
            {
                if ((padding - padCount) >= 5)
                {
                    bits.Append(ResourceStrings.GetString(1721527272));
                    padCount += 5;
                }
                else
                {
                    bits.Append(ResourceStrings.GetString(1721527272).Substring(0, padding - padCount));
                    break;
                }
            }

        }

        // In modes 1 and 2 the three grid fields of the result stay 0.
        EncodeResult result = new EncodeResult();
        if (mode == 3)
        {
            result.ModeState = cols;
            result.ModeCount = rows;
            result.ModeParam = wordSize;
        }
        result.Data = bits.ToString();
        return result;
    }

    /// <summary>
    /// Modes 1 and 2 return the smallest listed capacity that is at least length. The checks run
    /// from largest to smallest and each match overwrites the one before, so the last match wins.
    /// Example: mode 1, columns 2, length 100 gives 108. Capacity stays -1 when length exceeds the
    /// largest entry, for mode 2 with columns other than 2, 3 or 4, and for modes outside 1-3.
    /// </summary>
    private static SymbolLayout GetLayout(short mode, short columns, int length, short rows, short wordSize)
    {
        var layout = new SymbolLayout();
        var capacity = -1;
        if (mode == 1)
        {
            if (columns == 2)
            {
                if (length > 167)
                    capacity = -1;
                if (length <= 167)
                    capacity = 167;
                if (length <= 138)
                    capacity = 138;
                if (length <= 118)
                    capacity = 118;
                if (length <= 108)
                    capacity = 108;
                if (length <= 88)
                    capacity = 88;
                if (length <= 78)
                    capacity = 78;
                if (length <= 59)
                    capacity = 59;
            }
            else if (columns == 3)
            {
                if (length > 167)
                    capacity = -1;
                if (length <= 167)
                    capacity = 167;
                if (length <= 138)
                    capacity = 138;
                if (length <= 118)
                    capacity = 118;
                if (length <= 98)
                    capacity = 98;
                if (length <= 78)
                    capacity = 78;
            }
            else
            {
                if (length > 197)
                    capacity = -1;
                if (length <= 197)
                    capacity = 197;
                if (length <= 167)
                    capacity = 167;
                if (length <= 138)
                    capacity = 138;
                if (length <= 108)
                    capacity = 108;
                if (length <= 78)
                    capacity = 78;
            }
        }
        else if (mode == 2)
        {
            if (columns == 2)
            {
                if (length > 336)
                    capacity = -1;
                if (length <= 336)
                    capacity = 336;
                if (length <= 296)
                    capacity = 296;
                if (length <= 256)
                    capacity = 256;
                if (length <= 208)
                    capacity = 208;
                if (length <= 160)
                    capacity = 160;
                if (length <= 104)
                    capacity = 104;
                if (length <= 56)
                    capacity = 56;
            }
            else if (columns == 3)
            {
                if (length > 768)
                    capacity = -1;
                if (length <= 768)
                    capacity = 768;
                if (length <= 648)
                    capacity = 648;
                if (length <= 536)
                    capacity = 536;
                if (length <= 416)
                    capacity = 416;
                if (length <= 304)
                    capacity = 304;
                if (length <= 208)
                    capacity = 208;
                if (length <= 152)
                    capacity = 152;
                if (length <= 112)
                    capacity = 112;
                if (length <= 72)
                    capacity = 72;
                if (length <= 32)
                    capacity = 32;
            }
            else if (columns == 4)
            {
                if (length > 1184)
                    capacity = -1;
                if (length <= 1184)
                    capacity = 1184;
                if (length <= 1016)
                    capacity = 1016;
                if (length <= 840)
                    capacity = 840;
                if (length <= 672)
                    capacity = 672;
                if (length <= 496)
                    capacity = 496;
                if (length <= 352)
                    capacity = 352;
                if (length <= 264)
                    capacity = 264;
                if (length <= 208)
                    capacity = 208;
                if (length <= 152)
                    capacity = 152;
                if (length <= 96)
                    capacity = 96;
                if (length <= 56)
                    capacity = 56;
            }
        }
        else if (mode == 3)
        {
            var limits = new int[] { 48, 176, 352, 927, 0 };
            // Bytes are rounded up from bits, and every full 6 bytes count as 5 words. Example:
            // length 100 gives 13 bytes and 2*5 + 1 = 11 words.
            int bytes = ((length + 7) / 8);
            int words = (bytes / 6 * 5 + bytes % 6);
            int step = 0;
            // wordSize doubles from 8 through 16 and 32 to 64 until words + wordSize fits that
            // step's limit. Example: 11 + 8 = 19 is at most 48, so it stays 8. If even 64 does not
            // fit, the method throws, so the trailing 0 in limits is never read.
            wordSize = 8;
            while (wordSize <= 64)
            {
                if ((words + wordSize) <= limits[step])
                    break;
                step++;
                wordSize *= 2;
            }
            if (wordSize > 64)
                throw new ArgumentOutOfRangeException();
            // The search starts at the given column count. The +1 is undone by the first
            // decrement. Rows are the ceiling of (3 + words + wordSize) over columns, at least 3,
            // and columns shrink until columns + 4 is at most rows*4. Example: columns 4, 11
            // words, wordSize 8 give rows 25/4 = 6, and 8 <= 24 stops at once. More than 90 rows
            // throws.
            columns += 1;
            do
            {
                columns = (short)(columns - 1);
                rows = (short)Math.Max(3, (3 + words + wordSize + columns - 1) / columns);
                if (rows > 90)
                    throw new ArgumentOutOfRangeException();
            } while ((columns + 4) > (rows * 4));
            // When only the 3-row minimum is needed, columns are recomputed as the ceiling of the
            // total over 3, at least 4.
            if (rows == 3)
                columns = (short)Math.Max(4, (3 + words + wordSize + 2) / 3);

            // Converts the grid back into bits by reversing the 6-bytes-to-5-words packing.
            // Example: 4 columns by 6 rows with wordSize 8 leave 24 - 3 - 8 = 13 words, which give
            // 2*6 + 3 = 15 bytes and 120 bits, enough for the 100-bit example.
            words = columns * rows - 1 - 2 - wordSize;
            int codewords = ((words / 5) * 6 + (words % 5));
            capacity = codewords * 8;
            layout.Columns = columns;
            layout.Rows = rows;
            layout.WordSize = wordSize;
        }
        layout.Capacity = capacity;
        return layout;
    }

    private static string ToBinary(int value, int length) // Generates a binary string padded to the given length
    {
        // PadLeft never shortens the string, so a value that needs more bits than length returns a
        // longer string. A negative value gives Convert.ToString's 32-bit two's-complement form.
        var text = Convert.ToString(value, 2);
        return text.PadLeft(length, '0');
    }

    /// <summary>
    /// Only ASCII capital letters count; lowercase is handled separately by IsLowerOrPunct.
    /// </summary>
    private static bool IsLetter(char value) { return ((value >= 'A') && (value <= 'Z')); }
    private static bool IsNonZeroDigit(char value) { return ((value >= '1') && (value <= '9')); }
    private static bool IsDigit(char value) { return ((value >= '0') && (value <= '9')); }
    private static bool IsSymbol(char value)
    {
        return ((value == '*') || (value == ',') || (value == '-') || (value == '.') || (value == '/'));
    }

    /// <summary>
    /// Digits become their code minus 43 in 5 bits ('0' gives 00101, '9' gives 01110). Capitals
    /// become their code minus 33 in 6 bits ('A' gives 100000, 'Z' gives 111001). U+00C8 and the
    /// five symbols have fixed strings, and any other character returns an empty string.
    /// </summary>
    private static string EncodeByteChar(char value)
    {

        if (IsDigit(value)) return ToBinary((byte)value - ('+'), 5);
        if (IsLetter(value)) return ToBinary((byte)value - 33, 6);
        if (value == '\u00c8') return ResourceStrings.GetString(1721527268);
        if (value == '*') return ResourceStrings.GetString(1721527184);
        if (value == ',') return ResourceStrings.GetString(1721527183);
        if (value == '-') return ResourceStrings.GetString(1721527226);
        if (value == '.') return ResourceStrings.GetString(1721527209);
        if (value == '/') return ResourceStrings.GetString(1721527204);
        return String.Empty;
    }

    private static bool IsDigitPair(string value)
    {
        int index = 0;
        if (!(IsDigit(value[index]) && (IsDigit(value[index + 1]))))
            if (!(IsDigit(value[index]) && (0xC8 == value[index + 1])))
                return (0xC8 == value[index] && IsDigit(value[index + 1]));
        return true;
    }

    /// <summary>
    /// U+00C8 counts as 10 on either side. Example: "00" gives 8 (0001000), "99" gives 116, and
    /// U+00C8 followed by '9' gives 127 (1111111). The rule in IsDigitPair keeps out the
    /// double-separator value 128, which would need 8 bits.
    /// </summary>
    private static String EncodeDigitPair(char first, char second)
    {
        int high = (first == 0xC8) ? 10 : (first - '0');
        int low = (second == 0xC8) ? 10 : (second - '0');
        string bits = ToBinary((11 * high) + low + 8, 7);
        return bits;
    }

    /// <summary>
    /// These are the characters EncodeByteChar has no code for. Meeting one makes state 2 latch to
    /// state 3, and having one in the lookahead keeps state 3 from leaving.
    /// </summary>
    private static bool IsLowerOrPunct(char value)
    {
        return (((value >= 'a') && (value <= 'z')) || (value == '!') || (value == '"') ||
            (value == '%') || (value == '&') || (value == '\'') || (value == '(') ||
            (value == ')') || (value == '+') || (value == ':') || (value == ';') ||
            (value == '<') || (value == '=') || (value == '>') || (value == '?') || (value == '_') || (value == ' '));
    }

    /// <summary>
    /// Digits use the same 5-bit codes as EncodeByteChar. Capitals become their code minus 1 in 7
    /// bits ('A' gives 1000000). Lowercase becomes its code minus 7 ('a' gives 90, 'z' gives 115).
    /// The punctuation marks and space get fixed 8-bit values from 0xE8 to 0xFC, and any other
    /// character returns an empty string.
    /// </summary>
    private static string EncodeAlphaChar(char value)
    {
        if (IsDigit(value)) return ToBinary((byte)value - ('+'), 5);
        if (IsLetter(value)) return ToBinary((byte)value - 1, 7);
        if (value == '\u00c8') return ResourceStrings.GetString(1721527268);
        if (value >= 'a' && value <= 'z') return ToBinary((byte)value - 7, 7);
        if (value == '!') return ToBinary(0xe8, 8);
        if (value == '"') return ToBinary(0xe9, 8);
        if (value == '%') return ToBinary(0xea, 8);
        if (value == '&') return ToBinary(0xeb, 8);
        if (value == '\'') return ToBinary(0xec, 8);
        if (value == '(') return ToBinary(0xed, 8);
        if (value == ')') return ToBinary(0xee, 8);
        if (value == '*') return ToBinary(0xef, 8);
        if (value == '+') return ToBinary(0xf0, 8);
        if (value == ',') return ToBinary(0xf1, 8);
        if (value == '-') return ToBinary(0xf2, 8);
        if (value == '.') return ToBinary(0xf3, 8);
        if (value == '/') return ToBinary(0xf4, 8);
        if (value == ':') return ToBinary(0xf5, 8);
        if (value == ';') return ToBinary(0xf6, 8);
        if (value == '<') return ToBinary(0xf7, 8);
        if (value == '=') return ToBinary(0xf8, 8);
        if (value == '>') return ToBinary(0xf9, 8);
        if (value == '?') return ToBinary(0xfa, 8);
        if (value == '_') return ToBinary(0xfb, 8);
        if (value == ' ') return ToBinary(0xfc, 8);
        return String.Empty;
    }
    private static bool IsDigitPairs(string value)
    {
        bool result = true;
        if (value.Length % 2 != 0)
            return false;

        for (int index = 0; index < value.Length; index += 2)
        {
            if (!IsDigitPair(value.Substring(index, 2)))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Capacity -1 marks a bit count that no size can hold. The grid fields are filled only for
    /// mode 3.
    /// </summary>
    private struct SymbolLayout
    {
        internal int Capacity;
        internal short Columns;
        internal short Rows;
        internal short WordSize;
    }
    internal struct EncodeResult
    {
        internal string Data;
        internal int ModeState;
        internal int ModeCount;
        internal int ModeParam;
    }
}
