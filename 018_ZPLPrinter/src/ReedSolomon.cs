/*
 * Turns a text string into a bit string sized to a chosen capacity and, for compaction 3, works
 * out the columns, rows and parity count that capacity implies. Compute first detects one of three
 * input forms from leading resource-string prefixes and writes header bits. For one form it may
 * pack a leading field directly. The remaining text runs through a three-mode state machine built
 * on bin_numpair, bin_numchar and bin_ccchar, with resource strings written as latches between
 * modes. CalculateCapacity picks a capacity for the final bit length, Compute pads up to it, and
 * the input is held in the per-thread field data during each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

// CC-C layout of the composite component: columns, error correction codewords and the
// bits of the data. Ported from part 007.
/// <summary>
/// Packs text into a bit string for a stacked symbol and, for compaction 3, also chooses columns,
/// rows and error-correction codeword count.
/// </summary>
internal sealed class ReedSolomon
{
    /// <summary>
    /// Marks the end of a variable-length field in the text; bin_numpair gives it the value 10
    /// within a pair, and the mode handlers return to mode 1 on it.
    /// </summary>
    private const char GS1_TERMINATOR_CHAR = 'È';

    /// <summary>
    /// Per thread, so concurrent calls to Compute do not overwrite each other's input.
    /// </summary>
    [ThreadStatic]
    private static string data = null;
    private static StringBuilder humanSeparatorLine = new StringBuilder();

    /// <summary>
    /// Result of CalculateCapacity: Capacity is in bits and is -1 when nothing fits; Columns, Rows
    /// and EccCount are set for compaction 3 only.
    /// </summary>
    private struct LayoutInfo
    {
        internal int Capacity;
        internal short Columns;
        internal short Rows;
        internal short EccCount;
    }

    internal struct Layout
    {
        internal string Bits;
        internal int Rows;
        internal int Columns;
        internal int EccCount;
    }

    /// <summary>
    /// Returns the bit string; Columns, Rows and EccCount are filled only when compaction is 3
    /// and stay zero otherwise.
    /// </summary>
    internal static Layout Compute(string src, short compaction, short columns)
    {
        int dp;
        int pos;
        StringBuilder binary;
        string encoded;
        int ai_end;
        int mode;
        StringBuilder encoded_data;
        string encString;
        short rows = 0;
        short ecc = 0;
        int input_mode = 1;
        int cc_mode = 0;
        bool ai_eci = false;
        bool ai_fnc1_eci = false;
        LayoutInfo layout;

        // Stored in the thread-static field before any parsing; every later read of the input in
        // this call goes through data.
        data = src;

        binary = new StringBuilder();
        dp = 0;
        ai_end = -1;
        mode = 1;
        encoded_data = new StringBuilder();

        // Two prefixes on text of at least eight characters select input_mode 2, and a third
        // prefix selects 3. Anything else stays 1: a single '0' header bit, then the whole text.
        if ((data.StartsWith(ResourceStrings2.GetString(1460774686)) || data.StartsWith(ResourceStrings2.GetString(1460774631))) && data.Length >= 8)
        {
            input_mode = 2;
        }
        else if (data.StartsWith(ResourceStrings2.GetString(1460774636)))
        {
            input_mode = 3;
        }

        if (input_mode == 1)
        {
            binary.Append('0');
            encoded_data.Append(data);
        }
        else if (input_mode == 2)
        {
            binary.Append(ResourceStrings2.GetString(1460777820));
            if (data.StartsWith(ResourceStrings2.GetString(1460774686)) || data.StartsWith(ResourceStrings2.GetString(1460774631)))
            {
                // The six characters after the two-character prefix are read as two-digit numbers
                // p, q and r, combined as p * 384 + (q - 1) * 32 + r and written as 16 bits;
                // int.Parse throws on non-digits. Digits 011231 give 384 + 352 + 31 = 767.
                encString = data.Substring(2, 6);
                int eciValue = int.Parse(encString.Substring(0, 2)) * 384
                    + (int.Parse(encString.Substring(2, 2)) - 1) * 32
                    + int.Parse(encString.Substring(4, 2));
                binary.Append(DecToBin(eciValue, 16));
                // The second character of the input picks which of two resource strings follows.
                binary.Append(data[1] == '1' ? ResourceStrings2.GetString(1460767125) : ResourceStrings2.GetString(1460770816));
                dp = 8;
                // If the next two characters equal a given resource string they are skipped;
                // otherwise a terminator is placed ahead of the remaining text.
                if (data.Length - dp >= 2 && data.Substring(dp, 2) == ResourceStrings2.GetString(1460777820))
                {
                    dp += 2;
                }
                else
                {
                    encoded_data.Append(GS1_TERMINATOR_CHAR);
                }
            }
            else
            {
                binary.Append(ResourceStrings2.GetString(1460774686));
                dp = 2;
            }

            // Everything from dp on goes to the state machine below.
            SubstringAppender.AppendSubstring(encoded_data, data, dp);
        }
        else if (input_mode == 3)
        {
            // The leading field runs from index 2 to the first terminator, or to the end when
            // there is none.
            ai_end = data.IndexOf(GS1_TERMINATOR_CHAR, 2);
            encString = ai_end == -1 ? data.Substring(2) : data.Substring(2, ai_end - 2);

            int encSize = encString.Length;

            if (encSize > 0)
            {
                string ai = encSize >= 4 ? encString.Substring(0, 4) : encString;
                bool ai_found = false;
                int ai_str_len = 0;

                // Scans at most four characters, taking a first digit 1 to 9 and then digits 0 to
                // 9 until a capital letter, which is counted and ends the scan. The field is
                // packed here only when such a letter is found. "12A3" gives ai_str_len 3 and
                // leaves "3" as the rest.
                for (int i = 0; i < ai.Length; i++)
                {
                    if (is_ai_alpha(ai[i]))
                    {
                        ai_found = true;
                        ai_str_len++;
                        break;
                    }

                    if ((i == 0 && is_ai_num(ai[i])) || (i > 0 && is_dig4(ai[i])))
                    {
                        ai_str_len++;
                    }
                    else
                    {
                        ai_found = false;
                        break;
                    }
                }

                if (ai_found)
                {
                    binary.Append(ResourceStrings2.GetString(1460774686));
                    dp += 2;
                    string encString2 = encString.Substring(ai_str_len);
                    int altari = 0;
                    int altcc = 0;
                    int altrc = 0;

                    // Classifies the rest of the field; any character that is not a capital, a
                    // digit or one of * , - . / throws.
                    for (int i = 0; i < encSize - ai_str_len; i++)
                    {
                        if (is_ai_alpha(encString2[i]))
                        {
                            altari++;
                        }
                        else if (is_dig4(encString2[i]))
                        {
                            altrc++;
                        }
                        else if (is_ai_randc(encString2[i]))
                        {
                            altcc++;
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(ResourceStrings2.GetString(1460774645));
                        }
                    }

                    // Sub-mode choice, recorded in the header bits: any of the five punctuation
                    // marks picks cc_mode 1, more capitals than digits picks 2, and otherwise 3.
                    if (altcc > 0)
                    {
                        binary.Append('0');
                        cc_mode = 1;
                    }
                    else if (altari > altrc)
                    {
                        binary.Append(ResourceStrings2.GetString(1460774686));
                        cc_mode = 2;
                    }
                    else
                    {
                        binary.Append(ResourceStrings2.GetString(1460777820));
                        cc_mode = 3;
                    }

                    // When a terminator exists and the text after it begins with one of two
                    // resource strings, a flag is set and the header bits record which. The flags
                    // later push the copy start 2 or 4 characters further.
                    if (ai_end > -1
                        && (data.Substring(ai_end + 1).StartsWith(ResourceStrings2.GetString(1460774593))
                            || data.Substring(ai_end + 1).StartsWith(ResourceStrings2.GetString(1460774614))))
                    {
                        if (data.Substring(ai_end + 1).StartsWith(ResourceStrings2.GetString(1460774593)))
                        {
                            binary.Append(ResourceStrings2.GetString(1460777820));
                            ai_eci = true;
                        }
                        else
                        {
                            binary.Append(ResourceStrings2.GetString(1460774686));
                            ai_fnc1_eci = true;
                        }
                    }
                    else
                    {
                        binary.Append('0');
                    }

                    dp += ai_str_len;
                    // ai_2 is the number before the letter, or 0 when the letter stands alone.
                    // Numbers below 31 with a letter found in a resource-string set take 5 + 4
                    // bits. Other cases take a resource string, ai_2 in 10 bits and the letter
                    // minus 'A' in 5 bits. For "12A", ai_2 is 12.
                    int ai_2 = ai_str_len <= 1 ? 0 : int.Parse(encString.Substring(0, ai_str_len - 1));
                    string ai_str = ResourceStrings2.GetString(1460774621);

                    if (ai_2 < 31 && ai_str.IndexOf(encString[ai_str_len - 1]) > -1)
                    {
                        binary.Append(DecToBin(ai_2, 5));
                        binary.Append(DecToBin(ai_str.IndexOf(encString[ai_str_len - 1]), 4));
                    }
                    else
                    {
                        binary.Append(ResourceStrings2.GetString(1460774580));
                        binary.Append(DecToBin(ai_2, 10));
                        binary.Append(DecToBin((byte)encString[ai_str_len - 1] - 65, 5));
                    }

                    if (cc_mode == 2)
                    {
                        // Capitals take 5 bits counted from 'A' as 0; digits take 6 bits as their
                        // code plus 4, so '0' becomes 52. Punctuation cannot reach here, since it
                        // selects cc_mode 1.
                        for (int i = 0; i < encString2.Length; i++)
                        {
                            if (is_ai_alpha(encString2[i]))
                            {
                                binary.Append(DecToBin((byte)encString2[i] - 65, 5));
                            }
                            else
                            {
                                binary.Append(DecToBin((byte)encString2[i] + 4, 6));
                            }

                            dp++;
                        }

                        // A terminator ending the field is written as a resource string and
                        // skipped in dp.
                        if (ai_end > -1)
                        {
                            binary.Append(ResourceStrings2.GetString(1460774580));
                            dp++;
                        }

                        // Text after the field, moved past the flagged string when one was found,
                        // goes to the state machine.
                        SubstringAppender.AppendSubstring(encoded_data, data, dp + (ai_eci ? 2 : (ai_fnc1_eci ? 4 : 0)));
                    }
                    else if (cc_mode == 1)
                    {
                        // Each character of the rest goes through bin_numchar, and so does a
                        // closing terminator.
                        for (int i = 0; i < encString2.Length; i++)
                        {
                            binary.Append(bin_numchar(encString2[i]));
                            dp++;
                        }

                        if (ai_end > -1)
                        {
                            binary.Append(bin_numchar(GS1_TERMINATOR_CHAR));
                            dp++;
                        }

                        SubstringAppender.AppendSubstring(encoded_data, data, dp + (ai_eci ? 2 : (ai_fnc1_eci ? 4 : 0)));
                    }
                    else
                    {
                        // cc_mode 3 packs nothing here: the rest of the field, its terminator and
                        // the text after it go to the state machine in that order.
                        encoded_data.Append(encString2);
                        if (ai_end > -1)
                            encoded_data.Append(GS1_TERMINATOR_CHAR);

                        if (ai_eci)
                            SubstringAppender.AppendSubstring(encoded_data, data, 2 + ai_str_len + encString2.Length + 1 + 2);

                        if (ai_fnc1_eci)
                            SubstringAppender.AppendSubstring(encoded_data, data, 2 + ai_str_len + encString2.Length + 1 + 4);

                        if (ai_end > -1 && !ai_eci && !ai_fnc1_eci)
                            SubstringAppender.AppendSubstring(encoded_data, data, ai_end + 1);
                    }
                }
                else
                {
                    // With no letter found, a single '0' bit is written and the whole input,
                    // prefix included, goes to the state machine.
                    binary.Append('0');
                    encoded_data.Append(data);
                }
            }
            else
            {
                binary.Append('0');
                encoded_data.Append(data);
            }
        }

        encoded = encoded_data.ToString();
        int data_length = encoded.Length;

        // The mode blocks below are separate ifs, so a latch that changes mode without consuming a
        // character lets the new mode handle the same position in the same pass.
        if (data_length > 0)
        {
            pos = 0;
            while (pos < data_length)
            {
                if (mode == 1)
                {
                    // Mode 1 takes two characters at a time; a pair that is neither two digits nor
                    // a digit beside a terminator latches to mode 2.
                    if (data_length - pos >= 2 && !is_dig4(encoded.Substring(pos, 2)))
                    {
                        binary.Append(ResourceStrings2.GetString(1460774584));
                        mode = 2;
                    }
                    else if (data_length - pos == 1)
                    {
                        if (is_dig4(encoded[pos]))
                        {
                            // A lone final digit needs the capacity at once, so CalculateCapacity
                            // runs early; for compaction 3 its columns, rows and ecc replace the
                            // values passed in.
                            layout = CalculateCapacity(compaction, columns, binary.Length, rows, ecc);
                            if (compaction == 3)
                            {
                                columns = layout.Columns;
                                rows = layout.Rows;
                                ecc = layout.EccCount;
                            }

                            int capacity = layout.Capacity;
                            if (capacity == -1)
                                throw new ArgumentOutOfRangeException();

                            int remainingBits = capacity - binary.Length;
                            if (remainingBits >= 4 && remainingBits <= 6)
                            {
                                // Encodes digit+1 in 4 bits and zero-fills the rest of the symbol;
                                // so '5' gives 6.
                                string bin = DecToBin(encoded[pos] - '0' + 1, 4);
                                binary.Append(bin.PadRight(remainingBits, '0'));
                                pos++;
                            }
                            else
                            {
                                // Otherwise the digit is paired with a terminator: '5' gives 11 *
                                // 5 + 10 + 8 = 73 in 7 bits.
                                binary.Append(bin_numpair(encoded[pos], GS1_TERMINATOR_CHAR));
                                pos++;
                            }
                        }
                        else
                        {
                            binary.Append(ResourceStrings2.GetString(1460774584));
                            mode = 2;
                        }
                    }
                    else
                    {
                        // "12" gives 11 * 1 + 2 + 8 = 21, written as 0010101.
                        binary.Append(bin_numpair(encoded[pos], encoded[pos + 1]));
                        pos += 2;
                    }
                }

                if (mode == 2)
                {
                    // In mode 2 a terminator is encoded and returns to mode 1, and a character
                    // only mode 3 encodes latches to mode 3. Three numeric pairs ahead, or an
                    // even-length numeric tail of four or more, latch back to mode 1.
                    if (encoded[pos] == GS1_TERMINATOR_CHAR)
                    {
                        binary.Append(bin_numchar(encoded[pos]));
                        pos++;
                        mode = 1;
                    }
                    else if (is_ai_cc(encoded[pos]))
                    {
                        binary.Append(ResourceStrings2.GetString(1460774543));
                        mode = 3;
                    }
                    else if (data_length - pos >= 6 && is_dig4(encoded.Substring(pos, 2))
                                && is_dig4(encoded.Substring(pos + 2, 2))
                                && is_dig4(encoded.Substring(pos + 4, 2)))
                    {
                        binary.Append(ResourceStrings2.GetString(1460771788));
                        mode = 1;
                    }
                    else if (data_length - pos >= 4 && is_ascii_numeric(encoded.Substring(pos)))
                    {
                        binary.Append(ResourceStrings2.GetString(1460771788));
                        mode = 1;
                    }
                    else
                    {
                        binary.Append(bin_numchar(encoded[pos]));
                        pos++;
                    }
                }

                if (mode == 3)
                {
                    if (encoded[pos] == GS1_TERMINATOR_CHAR)
                    {
                        binary.Append(bin_ccchar(encoded[pos]));
                        pos++;
                        // The terminator returns the reader to numeric mode.
                        mode = 1;
                    }
                    else
                    {
                        // Mode 3 looks ahead up to ten characters and leaves only if none of them
                        // needs mode 3. Four digits latch to mode 1, with no latch bits right
                        // after a terminator. At least five remaining characters latch to mode 2,
                        // and a shorter tail stays in mode 3.
                        bool c40p = true;
                        int ddd;
                        if (data_length - pos >= 10)
                        {
                            ddd = pos + 10;
                        }
                        else
                        {
                            ddd = data_length;
                        }

                        for (int iii = pos; iii < ddd; iii++)
                        {
                            if (is_ai_cc(encoded[iii]))
                            {
                                c40p = false;
                                break;
                            }
                        }

                        if (c40p)
                        {
                            if (pos + 4 <= data_length && is_dig4(encoded.Substring(pos, 4)))
                            {
                                if (pos <= 0 || encoded[pos - 1] != GS1_TERMINATOR_CHAR)
                                {
                                    binary.Append(ResourceStrings2.GetString(1460771788));
                                }

                                mode = 1;
                            }
                            else if (pos + 5 <= data_length)
                            {
                                binary.Append(ResourceStrings2.GetString(1460774543));
                                mode = 2;
                            }
                            else
                            {
                                binary.Append(bin_ccchar(encoded[pos]));
                                pos++;
                            }
                        }
                        else
                        {
                            binary.Append(bin_ccchar(encoded[pos]));
                            pos++;
                        }
                    }
                }
            }
        }

        // Final sizing on the full bit length; -1 means no listed capacity holds it.
        layout = CalculateCapacity(compaction, columns, binary.Length, rows, ecc);
        if (compaction == 3)
        {
            columns = layout.Columns;
            rows = layout.Rows;
            ecc = layout.EccCount;
        }

        if (layout.Capacity == -1)
            throw new ArgumentOutOfRangeException();

        // Padding depends on the final mode. In mode 1, four or fewer bits are filled with a
        // resource string zero-padded to that length; otherwise a latch counted as four bits moves
        // to mode 2. Modes 2 and 3 fill with repeated copies of one resource string counted as
        // five bits each, and the last copy is cut to the bits left.
        int padBits = layout.Capacity - binary.Length;
        int added = 0;
        while (added < padBits)
        {
            if (mode == 1)
            {
                if (padBits <= 4)
                {
                    binary.Append(ResourceStrings2.GetString(1460767125).PadRight(padBits, '0'));
                    break;
                }

                binary.Append(ResourceStrings2.GetString(1460774584));
                added += 4;
                mode = 2;
            }
            else if (padBits - added >= 5)
            {
                binary.Append(ResourceStrings2.GetString(1460774543));
                added += 5;
            }
            else
            {
                binary.Append(ResourceStrings2.GetString(1460774543), 0, padBits - added);
                break;
            }
        }

        Layout result = default(Layout);
        if (compaction == 3)
        {
            result.Rows = columns;
            result.Columns = rows;
            result.EccCount = ecc;
        }

        result.Bits = binary.ToString();
        return result;
    }

    private static LayoutInfo CalculateCapacity(short compaction, short columns, int bitLength, short rows, short ecc)
    {
        LayoutInfo result = default(LayoutInfo);
        int capacity = -1;

        // Compactions 1 and 2 pick the smallest fixed bit capacity for the column count;
        // compaction 1 with 2 columns and 80 bits gives 88. Compaction 1 uses its last list for
        // any column count but 2 or 3. Compaction 2 with columns outside 2 to 4, or any other
        // compaction value, leaves -1.
        if (compaction == 1)
        {
            if (columns == 2)
                capacity = SmallestFit(bitLength, 59, 78, 88, 108, 118, 138, 167);
            else if (columns == 3)
                capacity = SmallestFit(bitLength, 78, 98, 118, 138, 167);
            else
                capacity = SmallestFit(bitLength, 78, 108, 138, 167, 197);
        }
        else if (compaction == 2)
        {
            if (columns == 2)
                capacity = SmallestFit(bitLength, 56, 104, 160, 208, 256, 296, 336);
            else if (columns == 3)
                capacity = SmallestFit(bitLength, 32, 72, 112, 152, 208, 304, 416, 536, 648, 768);
            else if (columns == 4)
                capacity = SmallestFit(bitLength, 56, 96, 152, 208, 264, 352, 496, 672, 840, 1016, 1184);
        }
        else if (compaction == 3)
        {
            int[] maxCodewords = { 48, 176, 352, 927, 0 };
            // Bits round up to bytes, and every six bytes count as five codewords: 100 bits are 13
            // bytes, or 2 * 5 + 1 = 11 codewords.
            int bytes = (bitLength + 7) / 8;
            int codewords = bytes / 6 * 5 + bytes % 6;
            int level = 0;

            // The parity count overwrites the ecc argument, doubling from 8 to 64 until codewords
            // plus parity fit the matching limit of 48, 176, 352 or 927; 11 codewords take 8. Past
            // 64 the loop exits with 128 and throws.
            for (ecc = 8; ecc <= 64; ecc *= 2)
            {
                if (codewords + ecc <= maxCodewords[level])
                    break;

                level++;
            }

            if (ecc > 64)
                throw new ArgumentOutOfRangeException();

            // The increment cancels the first decrement, so the first pass tries the given column
            // count. Rows are (3 + codewords + ecc) divided by columns and rounded up, with a
            // minimum of 3, and more than 90 throws. Columns shrink while columns + 4 exceeds four
            // times the rows. With 4 columns, 11 codewords and ecc 8, rows = 25 / 4 = 6 and 8 > 24
            // fails, so the loop stops.
            columns++;
            do
            {
                columns--;
                rows = (short)Math.Max(3, (3 + codewords + ecc + columns - 1) / columns);
                if (rows > 90)
                    throw new ArgumentOutOfRangeException();
            } while (columns + 4 > rows * 4);

            // With only three rows, columns widen until three rows hold everything, with a minimum
            // of 4.
            if (rows == 3)
                columns = (short)Math.Max(4, (3 + codewords + ecc + 2) / 3);

            // Usable data codewords after 3 overhead codewords and the parity, turned back into
            // bytes and bits: 4 * 6 - 3 - 8 = 13 codewords, 13 / 5 * 6 + 3 = 15 bytes, 120 bits.
            codewords = columns * rows - 1 - 2 - ecc;
            bytes = codewords / 5 * 6 + codewords % 5;
            capacity = bytes * 8;

            result.Columns = columns;
            result.Rows = rows;
            result.EccCount = ecc;
        }

        result.Capacity = capacity;
        return result;
    }

    private static int SmallestFit(int length, params int[] sizes)
    {
        // Returns the first size not below length, which is the smallest because every list passed
        // in is ascending; returns -1 when none fits.
        foreach (int size in sizes)
        {
            if (length <= size)
                return size;
        }

        return -1;
    }

    private static string DecToBin(int a)
    {
        return DecToBin(a, 0);
    }

    private static string DecToBin(int a, int intpos)
    {
        // Pads on the left to intpos digits but never truncates: DecToBin(5, 4) is "0101" and
        // DecToBin(20, 4) is "10100".
        string x = Convert.ToString(a, 2);
        return x.PadLeft(intpos, '0');
    }

    private static int BinToDec(string a)
    {
        // Convert.ToInt32 with base 2 throws FormatException on any character other than 0 and 1.
        return Convert.ToInt32(a, 2);
    }

    private static byte BinToByte(string a)
    {
        return Convert.ToByte(a, 2);
    }

    private static bool is_ai_alpha(char arg)
    {
        return (arg >= 'A' && arg <= 'Z');
    }

    private static bool is_ai_num(char arg)
    {
        // Excludes '0', so the leading field scan rejects a field that starts with zero.
        return (arg >= '1' && arg <= '9');
    }

    private static bool is_dig4(char arg)
    {
        return (arg >= '0' && arg <= '9');
    }

    private static bool is_ai_randc(char arg)
    {
        // The five punctuation marks that force cc_mode 1 and throw nowhere in the field scan.
        return (arg == '*' || arg == ',' || arg == '-' || arg == '.' || arg == '/');
    }

    private static string bin_numchar(char arg)
    {
        // Digits take 5 bits starting at 5 ('0' is 48 - 43), and capitals take 6 bits starting at
        // 32 ('A' is 65 - 33). The terminator and the five punctuation marks use resource strings,
        // and any other character yields an empty string.
        if (is_dig4(arg)) {
            return DecToBin((byte)arg - 43, 5);
        } else if (is_ai_alpha(arg)) {
            return DecToBin((byte)arg - 33, 6);
        } else if (arg == GS1_TERMINATOR_CHAR) {
            return ResourceStrings2.GetString(1460774547);
        } else if (arg == '*') {
            return ResourceStrings2.GetString(1460774503);
        } else if (arg == ',') {
            return ResourceStrings2.GetString(1460774504);
        } else if (arg == '-') {
            return ResourceStrings2.GetString(1460774525);
        } else if (arg == '.') {
            return ResourceStrings2.GetString(1460774478);
        } else if (arg == '/') {
            return ResourceStrings2.GetString(1460774483);
        } else {
            return String.Empty;
        }
    }

    private static bool is_dig4(string arg)
    {
        // True for two digits, or a digit beside a terminator on either side; it reads only the
        // first two characters.
        return (is_dig4(arg[0]) && is_dig4(arg[1]))
            || (is_dig4(arg[0]) && arg[1] == GS1_TERMINATOR_CHAR)
            || (arg[0] == GS1_TERMINATOR_CHAR && is_dig4(arg[1]));
    }

    private static string bin_numpair(char first, char second)
    {
        // Pair value is 11 * high + low + 8 in 7 bits, with the terminator counted as 10; "12"
        // gives 21.
        int high = first == GS1_TERMINATOR_CHAR ? 10 : first - 48;
        int low = second == GS1_TERMINATOR_CHAR ? 10 : second - 48;
        return DecToBin(11 * high + low + 8, 7);
    }

    private static bool is_ai_cc(char arg)
    {
        // Exactly the characters bin_ccchar encodes and bin_numchar does not: lower-case letters
        // and sixteen punctuation marks, including space.
        return (arg >= 'a' && arg <= 'z') || (arg == '!' || arg == '"' || arg == '%' || arg == '&' || arg == '\'' || arg == '(' || arg == ')'
                || arg == '+' || arg == ':' || arg == ';' || arg == '<' || arg == '=' || arg == '>' || arg == '?' || arg == '_' || arg == ' ');
    }

    private static string bin_ccchar(char arg)
    {
        // Digits take 5 bits as in bin_numchar, capitals 7 bits starting at 64, and lower case 7
        // bits starting at 90 ('a' is 97 - 7). Punctuation takes 8 bits from 232 to 252, and other
        // characters yield an empty string.
        if (is_dig4(arg)) {
            return DecToBin((byte)arg - 43, 5);
        } else if (is_ai_alpha(arg)) {
            return DecToBin((byte)arg - 1, 7);
        } else if (arg == GS1_TERMINATOR_CHAR) {
            return ResourceStrings2.GetString(1460774547);
        } else if (arg >= 'a' && arg <= 'z') {
            return DecToBin((byte)arg - 7, 7);
        } else if (arg == '!') {
            return DecToBin(232, 8);
        } else if (arg == '"') {
            return DecToBin(233, 8);
        } else if (arg == '%') {
            return DecToBin(234, 8);
        } else if (arg == '&') {
            return DecToBin(235, 8);
        } else if (arg == '\'') {
            return DecToBin(236, 8);
        } else if (arg == '(') {
            return DecToBin(237, 8);
        } else if (arg == ')') {
            return DecToBin(238, 8);
        } else if (arg == '*') {
            return DecToBin(239, 8);
        } else if (arg == '+') {
            return DecToBin(240, 8);
        } else if (arg == ',') {
            return DecToBin(241, 8);
        } else if (arg == '-') {
            return DecToBin(242, 8);
        } else if (arg == '.') {
            return DecToBin(243, 8);
        } else if (arg == '/') {
            return DecToBin(244, 8);
        } else if (arg == ':') {
            return DecToBin(245, 8);
        } else if (arg == ';') {
            return DecToBin(246, 8);
        } else if (arg == '<') {
            return DecToBin(247, 8);
        } else if (arg == '=') {
            return DecToBin(248, 8);
        } else if (arg == '>') {
            return DecToBin(249, 8);
        } else if (arg == '?') {
            return DecToBin(250, 8);
        } else if (arg == '_') {
            return DecToBin(251, 8);
        } else if (arg == ' ') {
            return DecToBin(252, 8);
        } else {
            return String.Empty;
        }
    }

    private static bool is_ascii_numeric(string str)
    {
        bool ret = true;
        // True only for even length with every pair passing is_dig4: "1234" is true, and "123" is
        // false by length alone.
        if (str.Length % 2 != 0)
            return false;

        for (int i = 0; i < str.Length; i += 2)
        {
            if (!is_dig4(str.Substring(i, 2)))
            {
                ret = false;
                break;
            }
        }

        return ret;
    }
}
