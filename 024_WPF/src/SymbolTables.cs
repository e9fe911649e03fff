/// <summary>
/// Turns an input string into a bit string for one of three component types and sizes it against
/// fixed capacity tables; a second class builds the data string its AztecEncoder base draws. Encode
/// picks one of three header methods from the input's leading characters, writes header bits and
/// moves the rest into a payload string. It then walks that payload in three modes (numeric pairs,
/// alphanumeric, ISO 646), writing latch bits when it switches, and character 200 ('È') acts as a
/// field separator throughout. GetCapacity picks the smallest capacity that holds the bits, Encode
/// pads up to it, and for component type 3 it also picks columns, rows and error-correction count.
/// HibcAztecBarcode validates text in SetText, keeps it in a field, and in DrawModules rebuilds the
/// string handed to its base before drawing.
/// </summary>
internal sealed class SymbolTables {
    [System.ThreadStatic]
    private static string source = null;
    private static System.Text.StringBuilder scratch = new System.Text.StringBuilder();

    /// <summary>
    /// Returns the bits in SymbolSpec.Bits; Columns, Rows and EccCodewords are filled only for
    /// componentType 3 and stay 0 otherwise. Throws ArgumentOutOfRangeException when GetCapacity
    /// finds no size that holds the bits, or when a method-3 tail character is not a letter, digit
    /// or one of five symbols. For types 1 and 2 the columns argument selects a capacity table; for
    /// type 3 it is the starting column count.
    /// </summary>
    internal static SymbolTables.SymbolSpec Encode(string data, short componentType, short columns) {
        int pos;
        System.Text.StringBuilder bits;
        int i;
        string text;
        int consumed;
        short mode;
        System.Text.StringBuilder payload;
        int prefixLength;
        string tail;
        int fnc1Index, textLength;
        string field;
        int padded;
        // For type 3 these carry the size chosen by the first GetCapacity call into the final one
        // at the end.
        short cols = columns;
        short rows = 0;
        short eccCount = 0;
        // Kept in a per-thread static field, so two threads encoding at the same time keep their
        // own input.
        SymbolTables.source = data;
        bits = new System.Text.StringBuilder();
        consumed = 0;
        fnc1Index = -1;
        // Mode 1 writes numeric pairs, mode 2 alphanumeric characters and mode 3 ISO 646
        // characters; the payload encoder starts in mode 1.
        mode = 1;
        payload = new System.Text.StringBuilder();
        int method = 1;
        int tailMode = 0;
        int padBits;
        Capacity capacity;
        string head;
        Capacity fit;
        int lookAheadEnd, j;
        string date;
        int fieldLength;
        bool hasLetter;
        int upperCount, isoCount, digitCount, number, freeBits;
        bool firstTerminator = false;
        bool secondTerminator = false;
        // Method 2 needs one of two prefixes and at least 8 characters, the two prefix characters
        // plus the six digits parsed below; method 3 needs another prefix; anything else uses
        // method 1.
        if ((SymbolTables.source.StartsWith(StringTable.GetCachedString(-809533308)) || SymbolTables.source.StartsWith(StringTable.GetCachedString(-809533293))) && SymbolTables.source.Length >= 8) {
            method = 2;
        } else if (SymbolTables.source.StartsWith(StringTable.GetCachedString(-809533286))) {
            method = 3;
        }
        string letterSet;
        int capacityBits;
        bool noIsoAhead;
        int dateValue;
        if (method == 1) {
            // Method 1 writes a single '0' header bit and leaves the whole input, prefix included,
            // to the payload encoder.
            bits.Append('0');
            payload.Append(SymbolTables.source);
        } else if (method == 2) {
            bits.Append(StringTable.GetCachedString(-809519725));
            if (SymbolTables.source.StartsWith(StringTable.GetCachedString(-809533308)) || SymbolTables.source.StartsWith(StringTable.GetCachedString(-809533293))) {
                date = SymbolTables.source.Substring(2, 6);
                // Packs the three two-digit parts into one number below 65536. Example "991231":
                // 99*384 + 11*32 + 31 = 38399, written as 16 bits.
                dateValue = int.Parse(date.Substring(0, 2)) * 384 + (int.Parse(date.Substring(2, 2)) - 1) * 32 + int.Parse(date.Substring(4, 2));
                bits.Append(SymbolTables.ToBinary(dateValue, 16));
                // The input's second character picks one of two fixed bit strings.
                bits.Append(SymbolTables.source[1] == '1' ? StringTable.GetCachedString(-809520134) : StringTable.GetCachedString(-809524735));
                consumed = 8;
                // When the two characters after the date match a fixed string they are skipped;
                // otherwise a separator opens the payload so the remainder starts as its own
                // field.
                if (SymbolTables.source.Length - consumed >= 2 && SymbolTables.source.Substring(consumed, 2) == StringTable.GetCachedString(-809519725)) {
                    consumed += 2;
                } else {
                    payload.Append('È');
                }
            } else {
                bits.Append(StringTable.GetCachedString(-809533308));
                consumed = 2;
            }
            // The input from index consumed onward is handed to CodeSetWriter.AppendEncoded, which
            // adds it to the payload.
            CodeSetWriter.AppendEncoded(payload, SymbolTables.source, consumed);
        } else if (method == 3) {
            // Searching from index 2 skips the two method characters; the field runs from there to
            // the first separator, or to the end when there is none.
            fnc1Index = SymbolTables.source.IndexOf('È', 2);
            field = fnc1Index == -1 ? SymbolTables.source.Substring(2) : SymbolTables.source.Substring(2, fnc1Index - 2);
            fieldLength = field.Length;
            if (fieldLength > 0) {
                head = fieldLength >= 4 ? field.Substring(0, 4) : field;
                hasLetter = false;
                prefixLength = 0;
                // Reads a prefix of a nonzero digit and further digits that ends in an uppercase
                // letter, within four characters. Example field "12A34": '1', '2', then 'A' gives
                // prefixLength 3 and hasLetter true; "A34" gives prefixLength 1.
                for (i = 0; i < head.Length; i++) {
                    if (IsUpper(head[i])) {
                        hasLetter = true;
                        prefixLength++;
                        break;
                    }
                    if (i == 0 && IsNonZeroDigit(head[i]) || i > 0 && IsDigit(head[i])) {
                        prefixLength++;
                    } else {
                        hasLetter = false;
                        break;
                    }
                }
                // hasLetter is true only when the loop stopped on a letter; a leading '0', a
                // symbol or four digits without a letter send the input to the fallback below.
                if (hasLetter) {
                    bits.Append(StringTable.GetCachedString(-809533308));
                    consumed += 2;
                    tail = field.Substring(prefixLength);
                    upperCount = 0;
                    isoCount = 0;
                    digitCount = 0;
                    // Every tail character must be an uppercase letter, a digit or one of the five
                    // symbols; anything else throws.
                    for (i = 0; i < fieldLength - prefixLength; i++) {
                        if (IsUpper(tail[i])) {
                            upperCount++;
                        } else if (IsDigit(tail[i])) {
                            digitCount++;
                        } else if (IsAlphanumericSymbol(tail[i])) {
                            isoCount++;
                        } else {
                            throw new System.ArgumentOutOfRangeException(StringTable.GetCachedString(-809531551));
                        }
                    }
                    // Any symbol forces tail mode 1 (alphanumeric); more letters than digits gives
                    // mode 2, e.g. "AB1" (2 letters, 1 digit); otherwise mode 3 leaves the tail to
                    // the payload encoder.
                    if (isoCount > 0) {
                        bits.Append('0');
                        tailMode = 1;
                    } else if (upperCount > digitCount) {
                        bits.Append(StringTable.GetCachedString(-809533308));
                        tailMode = 2;
                    } else {
                        bits.Append(StringTable.GetCachedString(-809519725));
                        tailMode = 3;
                    }
                    // These two checks look at what follows the first separator. A match sets one
                    // of two flags, which later let that many characters be skipped in every tail
                    // mode.
                    if (fnc1Index > -1 && (SymbolTables.source.Substring(fnc1Index + 1).StartsWith(StringTable.GetCachedString(-809531531)) || SymbolTables.source.Substring(fnc1Index + 1).StartsWith(StringTable.GetCachedString(-809531524)))) {
                        if (SymbolTables.source.Substring(fnc1Index + 1).StartsWith(StringTable.GetCachedString(-809531531))) {
                            bits.Append(StringTable.GetCachedString(-809519725));
                            firstTerminator = true;
                        } else {
                            bits.Append(StringTable.GetCachedString(-809533308));
                            secondTerminator = true;
                        }
                    } else {
                        bits.Append('0');
                    }
                    // consumed is now 2 + prefixLength, the index where the tail begins.
                    consumed += prefixLength;
                    // number holds the digits before the letter, or 0 when the prefix is only the
                    // letter. The prefix has at most three digits, so number is at most 999 and
                    // fits the 10 bits used below.
                    number = prefixLength <= 1 ? 0 : int.Parse(field.Substring(0, prefixLength - 1));
                    letterSet = StringTable.GetCachedString(-809531575);
                    // Compact form when number is below 31 and the letter is in letterSet: 5 bits
                    // of number and a 4-bit index. Otherwise a fixed escape string, 10 bits of
                    // number and 5 bits for the letter's offset from 'A'.
                    if (number < 31 && letterSet.IndexOf(field[prefixLength - 1]) > -1) {
                        bits.Append(SymbolTables.ToBinary(number, 5));
                        bits.Append(SymbolTables.ToBinary(letterSet.IndexOf(field[prefixLength - 1]), 4));
                    } else {
                        bits.Append(StringTable.GetCachedString(-809531614));
                        bits.Append(SymbolTables.ToBinary(number, 10));
                        bits.Append(SymbolTables.ToBinary(field[prefixLength - 1] - 65, 5));
                    }
                    if (tailMode == 2) {
                        // Letters take 5 bits as their offset from 'A' ('A' 0, 'Z' 25). Symbols
                        // would have chosen tail mode 1, so the rest are digits, written in 6 bits
                        // as code + 4 ('0' 52, '9' 61).
                        for (i = 0; i < tail.Length; i++) {
                            if (IsUpper(tail[i])) {
                                bits.Append(SymbolTables.ToBinary(tail[i] - 65, 5));
                            } else {
                                bits.Append(SymbolTables.ToBinary(tail[i] + 4, 6));
                            }
                            consumed++;
                        }
                        // The separator is written as a fixed bit string and counted, so consumed
                        // equals fnc1Index + 1.
                        if (fnc1Index > -1) {
                            bits.Append(StringTable.GetCachedString(-809531614));
                            consumed++;
                        }
                        // The payload continues after the separator, skipping 2 or 4 more
                        // characters when a flag was set.
                        CodeSetWriter.AppendEncoded(payload, SymbolTables.source, consumed + (firstTerminator ? 2 : (secondTerminator ? 4 : 0)));
                    } else if (tailMode == 1) {
                        for (i = 0; i < tail.Length; i++) {
                            // The separator goes through EncodeAlphanumeric as character 200, the
                            // same as the tail characters.
                            bits.Append(EncodeAlphanumeric(tail[i]));
                            consumed++;
                        }
                        if (fnc1Index > -1) {
                            bits.Append(EncodeAlphanumeric('È'));
                            consumed++;
                        }
                        CodeSetWriter.AppendEncoded(payload, SymbolTables.source, consumed + (firstTerminator ? 2 : (secondTerminator ? 4 : 0)));
                    } else {
                        // Tail mode 3 copies the tail and separator into the payload, so the
                        // general mode loop below encodes them.
                        payload.Append(tail);
                        if (fnc1Index > -1) {
                            payload.Append('È');
                        }
                        if (firstTerminator) {
                            // The offset counts 2 method characters, the prefix, the tail, the
                            // separator and the 2 or 4 characters that set the flag.
                            CodeSetWriter.AppendEncoded(payload, SymbolTables.source, 2 + prefixLength + tail.Length + 1 + 2);
                        }
                        if (secondTerminator) {
                            CodeSetWriter.AppendEncoded(payload, SymbolTables.source, 2 + prefixLength + tail.Length + 1 + 4);
                        }
                        // With neither flag set, the payload continues right after the separator.
                        if (fnc1Index > -1 && !firstTerminator && !secondTerminator) {
                            CodeSetWriter.AppendEncoded(payload, SymbolTables.source, fnc1Index + 1);
                        }
                    }
                } else {
                    // Without a letter-ended prefix, a '0' bit is written and the whole input,
                    // method characters included, goes to the payload; an empty field does the
                    // same below.
                    bits.Append('0');
                    payload.Append(SymbolTables.source);
                }
            } else {
                bits.Append('0');
                payload.Append(SymbolTables.source);
            }
        }
        // The three mode blocks are separate if statements, so a latch written in one block lets
        // the next block handle the same position in the same pass.
        text = payload.ToString();
        textLength = text.Length;
        string lastDigitBits;
        if (textLength > 0) {
            pos = 0;
            while (pos < textLength) {
                if (mode == 1) {
                    // Two or more characters left that do not form a numeric pair: latch to mode 2
                    // without moving pos.
                    if (textLength - pos >= 2 && !IsNumericPair(text.Substring(pos, 2))) {
                        bits.Append(StringTable.GetCachedString(-809531602));
                        mode = 2;
                    } else if (textLength - pos == 1) {
                        if (IsDigit(text[pos])) {
                            // Capacity is queried here because how the final digit is written
                            // depends on how many bits remain free.
                            fit = SymbolTables.GetCapacity(componentType, cols, bits.Length, rows, eccCount);
                            if (componentType == 3) {
                                cols = fit.Columns;
                                rows = fit.Rows;
                                eccCount = fit.EccCodewords;
                            }
                            capacityBits = fit.DataBits;
                            if (capacityBits == -1) {
                                throw new System.ArgumentOutOfRangeException();
                            }
                            freeBits = capacityBits - bits.Length;
                            // With 4 to 6 free bits the digit is written as digit + 1 in 4 bits,
                            // zero-filled to freeBits. Example '7' with 6 free bits: 8 gives
                            // "1000", padded to "100000".
                            if (freeBits >= 4 && freeBits <= 6) {
                                lastDigitBits = SymbolTables.ToBinary(text[pos] - 48 + 1, 4);
                                bits.Append(lastDigitBits.PadRight(freeBits, '0'));
                                pos++;
                            } else {
                                // Otherwise the digit is paired with a separator counted as 10.
                                // Example '7': 11*7 + 10 + 8 = 95, written as 1011111.
                                bits.Append(EncodeNumericPair(text[pos], 'È'));
                                pos++;
                            }
                        } else {
                            bits.Append(StringTable.GetCachedString(-809531602));
                            mode = 2;
                        }
                    } else {
                        // Example "12": 11*1 + 2 + 8 = 21, written as 0010101.
                        bits.Append(EncodeNumericPair(text[pos], text[pos + 1]));
                        pos += 2;
                    }
                }
                if (mode == 2) {
                    // A separator in mode 2 is written and control returns to mode 1. The mode 3
                    // block is skipped this pass because mode is no longer 2.
                    if (text[pos] == 200) {
                        bits.Append(EncodeAlphanumeric(text[pos]));
                        pos++;
                        mode = 1;
                    } else if (IsIso646Only(text[pos])) {
                        bits.Append(StringTable.GetCachedString(-809531589));
                        mode = 3;
                    } else if (textLength - pos >= 6 && IsNumericPair(text.Substring(pos, 2)) && IsNumericPair(text.Substring(pos + 2, 2)) && IsNumericPair(text.Substring(pos + 4, 2))) {
                        bits.Append(StringTable.GetCachedString(-809522299));
                        mode = 1;
                    } else if (textLength - pos >= 4 && IsAllNumericPairs(text.Substring(pos))) {
                        bits.Append(StringTable.GetCachedString(-809522299));
                        mode = 1;
                    } else {
                        // Characters EncodeAlphanumeric does not handle produce an empty string,
                        // so pos still moves on but no bits are added.
                        bits.Append(EncodeAlphanumeric(text[pos]));
                        pos++;
                    }
                }
                if (mode == 3) {
                    // A separator in mode 3 is written and control returns to mode 1.
                    if (text[pos] == 200) {
                        bits.Append(EncodeIso646(text[pos]));
                        pos++;
                        mode = 1;
                    } else {
                        noIsoAhead = true;
                        // The look-ahead window is up to 10 characters from pos, clipped at the
                        // end. Example: pos 3 and textLength 20 give an end of 13; textLength 8
                        // gives 8.
                        lookAheadEnd = textLength - pos;
                        if (lookAheadEnd >= 10) {
                            lookAheadEnd = pos + 10;
                        } else {
                            lookAheadEnd = textLength;
                        }
                        for (j = pos; j < lookAheadEnd; j++) {
                            if (IsIso646Only(text[j])) {
                                noIsoAhead = false;
                                break;
                            }
                        }
                        // Mode 3 is kept while an ISO-only character lies within the window;
                        // otherwise the encoder leaves it.
                        if (noIsoAhead) {
                            if (pos + 4 <= textLength && IsNumericPair(text.Substring(pos, 4))) {
                                // No latch bits are written when the previous character is a
                                // separator, but mode still becomes 1.
                                if (pos <= 0 || text[pos - 1] != 200) {
                                    bits.Append(StringTable.GetCachedString(-809522299));
                                }
                                mode = 1;
                            } else if (pos + 5 <= textLength) {
                                bits.Append(StringTable.GetCachedString(-809531589));
                                mode = 2;
                            } else {
                                bits.Append(EncodeIso646(text[pos]));
                                pos++;
                            }
                        } else {
                            bits.Append(EncodeIso646(text[pos]));
                            pos++;
                        }
                    }
                }
            }
        }
        // Final sizing over the full bit length; for type 3 this can change columns, rows and ECC
        // count from the values chosen at the lone-digit check.
        capacity = SymbolTables.GetCapacity(componentType, cols, bits.Length, rows, eccCount);
        if (componentType == 3) {
            cols = capacity.Columns;
            rows = capacity.Rows;
            eccCount = capacity.EccCodewords;
        }
        if (capacity.DataBits == -1) {
            throw new System.ArgumentOutOfRangeException();
        }
        // Fills the gap with padding. In mode 1 a 4-bit latch comes first, then a 5-bit pattern
        // repeats and the last copy is cut short. Example: padBits 13 in mode 1 gives 4 + 5 + 4 =
        // 13.
        padBits = capacity.DataBits - bits.Length;
        padded = 0;
        while (padded < padBits) {
            if (mode == 1) {
                // Mode 1 is only seen here on the first pass, when padded is 0, so padBits is the
                // whole gap.
                if (padBits <= 4) {
                    bits.Append(StringTable.GetCachedString(-809520134).PadRight(padBits, '0'));
                    break;
                } else {
                    bits.Append(StringTable.GetCachedString(-809531602));
                    padded += 4;
                    mode = 2;
                }
            } else if (padBits - padded >= 5) {
                bits.Append(StringTable.GetCachedString(-809531589));
                padded += 5;
            } else {
                // This overload appends the first padBits - padded characters of the pattern, so
                // the total equals the capacity exactly.
                bits.Append(StringTable.GetCachedString(-809531589), 0, padBits - padded);
                break;
            }
        }
        SymbolTables.SymbolSpec result;
        result = default(SymbolTables.SymbolSpec);
        if (componentType == 3) {
            result.Columns = cols;
            result.Rows = rows;
            result.EccCodewords = eccCount;
        }
        result.Bits = bits.ToString();
        return result;
    }
    
    /// <summary>
    /// Returns the smallest data capacity not below bitLength from the table chosen by
    /// componentType and columns, or DataBits -1 when bitLength exceeds the largest entry or no
    /// table applies. For type 3 it computes the size instead; the incoming rows and eccCount are
    /// overwritten before use there and unused for other types.
    /// </summary>
    private static Capacity GetCapacity(short componentType, short columns, int bitLength, short rows, short eccCount) {
        int dataBits, dataCodewords, codewords, level;
        int[] limits;
        Capacity result;
        result = default(Capacity);
        dataBits = -1;
        // Each table is a cascade of ifs from largest to smallest, so the last match wins. Example
        // type 1, columns 2, bitLength 100: 167, 138, 118 and 108 match in turn, 88 does not,
        // giving 108.
        if (componentType == 1) {
            if (columns == 2) {
                if (bitLength > 167) {
                    dataBits = -1;
                }
                if (bitLength <= 167) {
                    dataBits = 167;
                }
                if (bitLength <= 138) {
                    dataBits = 138;
                }
                if (bitLength <= 118) {
                    dataBits = 118;
                }
                if (bitLength <= 108) {
                    dataBits = 108;
                }
                if (bitLength <= 88) {
                    dataBits = 88;
                }
                if (bitLength <= 78) {
                    dataBits = 78;
                }
                if (bitLength <= 59) {
                    dataBits = 59;
                }
            } else if (columns == 3) {
                if (bitLength > 167) {
                    dataBits = -1;
                }
                if (bitLength <= 167) {
                    dataBits = 167;
                }
                if (bitLength <= 138) {
                    dataBits = 138;
                }
                if (bitLength <= 118) {
                    dataBits = 118;
                }
                if (bitLength <= 98) {
                    dataBits = 98;
                }
                if (bitLength <= 78) {
                    dataBits = 78;
                }
            } else {
                if (bitLength > 197) {
                    dataBits = -1;
                }
                if (bitLength <= 197) {
                    dataBits = 197;
                }
                if (bitLength <= 167) {
                    dataBits = 167;
                }
                if (bitLength <= 138) {
                    dataBits = 138;
                }
                if (bitLength <= 108) {
                    dataBits = 108;
                }
                if (bitLength <= 78) {
                    dataBits = 78;
                }
            }
        } else if (componentType == 2) {
            // For type 2, column counts other than 2, 3 or 4 match no table and leave DataBits at
            // -1.
            if (columns == 2) {
                if (bitLength > 336) {
                    dataBits = -1;
                }
                if (bitLength <= 336) {
                    dataBits = 336;
                }
                if (bitLength <= 296) {
                    dataBits = 296;
                }
                if (bitLength <= 256) {
                    dataBits = 256;
                }
                if (bitLength <= 208) {
                    dataBits = 208;
                }
                if (bitLength <= 160) {
                    dataBits = 160;
                }
                if (bitLength <= 104) {
                    dataBits = 104;
                }
                if (bitLength <= 56) {
                    dataBits = 56;
                }
            } else if (columns == 3) {
                if (bitLength > 768) {
                    dataBits = -1;
                }
                if (bitLength <= 768) {
                    dataBits = 768;
                }
                if (bitLength <= 648) {
                    dataBits = 648;
                }
                if (bitLength <= 536) {
                    dataBits = 536;
                }
                if (bitLength <= 416) {
                    dataBits = 416;
                }
                if (bitLength <= 304) {
                    dataBits = 304;
                }
                if (bitLength <= 208) {
                    dataBits = 208;
                }
                if (bitLength <= 152) {
                    dataBits = 152;
                }
                if (bitLength <= 112) {
                    dataBits = 112;
                }
                if (bitLength <= 72) {
                    dataBits = 72;
                }
                if (bitLength <= 32) {
                    dataBits = 32;
                }
            } else if (columns == 4) {
                if (bitLength > 1184) {
                    dataBits = -1;
                }
                if (bitLength <= 1184) {
                    dataBits = 1184;
                }
                if (bitLength <= 1016) {
                    dataBits = 1016;
                }
                if (bitLength <= 840) {
                    dataBits = 840;
                }
                if (bitLength <= 672) {
                    dataBits = 672;
                }
                if (bitLength <= 496) {
                    dataBits = 496;
                }
                if (bitLength <= 352) {
                    dataBits = 352;
                }
                if (bitLength <= 264) {
                    dataBits = 264;
                }
                if (bitLength <= 208) {
                    dataBits = 208;
                }
                if (bitLength <= 152) {
                    dataBits = 152;
                }
                if (bitLength <= 96) {
                    dataBits = 96;
                }
                if (bitLength <= 56) {
                    dataBits = 56;
                }
            }
        } else if (componentType == 3) {
            limits = new int[]{48, 176, 352, 927, 0};
            // Bytes are rounded up and every full group of 6 bytes counts as 5 codewords, each
            // leftover byte as one. Example bitLength 100: 13 bytes give 2*5 + 1 = 11 data
            // codewords.
            codewords = (bitLength + 7) / 8;
            dataCodewords = codewords / 6 * 5 + codewords % 6;
            level = 0;
            eccCount = 8;
            // ECC count tries 8, 16, 32 and 64 against the limits 48, 176, 352 and 927. Example:
            // 11 + 8 = 19 fits 48, so ECC is 8. If 64 fails, eccCount becomes 128 and the check
            // below throws.
            for (; eccCount <= 64; eccCount *= 2) {
                if (dataCodewords + eccCount <= limits[level]) {
                    break;
                }
                level++;
            }
            if (eccCount > 64) {
                throw new System.ArgumentOutOfRangeException();
            } else {
                // The increment cancels the first decrement, so the first pass tests the given
                // column count.
                columns++;
                do {
                    columns--;
                    // Rows are the ceiling of (data + ECC + 3) over columns, at least 3, and above
                    // 90 throws. Example: 11 + 8 + 3 = 22 over 4 columns gives 6 rows.
                    rows = (short)System.Math.Max(3, (3 + dataCodewords + eccCount + columns - 1) / columns);
                    if (rows > 90) {
                        throw new System.ArgumentOutOfRangeException();
                    }
                } while (columns + 4 > rows * 4);
                // With only 3 rows, columns are recomputed from the codeword total split over 3
                // rows, at least 4.
                if (rows == 3) {
                    columns = (short)System.Math.Max(4, (3 + dataCodewords + eccCount + 2) / 3);
                }
                // Capacity is the whole grid minus 3 codewords and ECC, converted back 5 to 6.
                // Example: 4*6 - 3 - 8 = 13 gives 2*6 + 3 = 15 bytes, or 120 bits, which holds the
                // 100.
                dataCodewords = columns * rows - 1 - 2 - eccCount;
                codewords = dataCodewords / 5 * 6 + dataCodewords % 5;
                dataBits = codewords * 8;
                result.Columns = columns;
                result.Rows = rows;
                result.EccCodewords = eccCount;
            }
        }
        result.DataBits = dataBits;
        return result;
    }
    
    /// <summary>
    /// Width 0 means no padding, so the result has only as many digits as the value needs.
    /// </summary>
    private static string ToBinary(int value) {
        return SymbolTables.ToBinary(value, 0);
    }
    
    /// <summary>
    /// PadLeft only widens: a value wider than width keeps all its digits, and a negative int gives
    /// its 32-digit two's complement.
    /// </summary>
    private static string ToBinary(int value, int width) {
        return System.Convert.ToString(value, 2).PadLeft(width, '0');
    }
    
    /// <summary>
    /// System.Convert throws FormatException on characters other than 0 and 1.
    /// </summary>
    private static int BinaryToInt(string value) {
        return System.Convert.ToInt32(value, 2);
    }
    
    /// <summary>
    /// Besides FormatException, values above 255 throw OverflowException.
    /// </summary>
    private static byte BinaryToByte(string value) {
        return System.Convert.ToByte(value, 2);
    }
    
    /// <summary>
    /// Only ASCII 'A' to 'Z', unlike char.IsUpper.
    /// </summary>
    private static bool IsUpper(char c) {
        return c >= 'A' && c <= 'Z';
    }
    
    private static bool IsNonZeroDigit(char c) {
        return c >= '1' && c <= '9';
    }
    
    private static bool IsDigit(char c) {
        return c >= '0' && c <= '9';
    }

    /// <summary>
    /// These five symbols are the only non-letter, non-digit characters EncodeAlphanumeric handles
    /// besides the separator.
    /// </summary>
    private static bool IsAlphanumericSymbol(char c) {
        return c == '*' || c == ',' || c == '-' || c == '.' || c == '/';
    }
    
    /// <summary>
    /// Digits take 5 bits as code - 43 ('0' 5, '9' 14), and uppercase letters 6 bits as code - 33
    /// ('A' 32, 'Z' 57). The separator and the five symbols map to fixed strings; any other
    /// character gives an empty string.
    /// </summary>
    private static string EncodeAlphanumeric(char c) {
        if (IsDigit(c)) {
            return SymbolTables.ToBinary(c - 43, 5);
        }
        if (IsUpper(c)) {
            return SymbolTables.ToBinary(c - 33, 6);
        }
        if (c == 200) {
            return StringTable.GetCachedString(-809531641);
        }
        if (c == '*') {
            return StringTable.GetCachedString(-809531629);
        }
        if (c == ',') {
            return StringTable.GetCachedString(-809531618);
        }
        if (c == '-') {
            return StringTable.GetCachedString(-809531415);
        }
        if (c == '.') {
            return StringTable.GetCachedString(-809531404);
        }
        if (c == '/') {
            return StringTable.GetCachedString(-809531449);
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Reads only the first two characters and throws when given fewer. Two digits, or one digit
    /// with a separator in either place, count as a pair; two separators do not.
    /// </summary>
    private static bool IsNumericPair(string pair) {
        if (IsDigit(pair[0]) && IsDigit(pair[1])) {
            return true;
        }
        if (IsDigit(pair[0]) && pair[1] == 200) {
            return true;
        }
        if (pair[0] == 200) {
            return IsDigit(pair[1]);
        }
        return false;
    }
    
    /// <summary>
    /// A separator counts as 10, so a pair is a base-11 number offset by 8. Because a pair holds at
    /// least one digit, values run from 8 ("00") to 127 and fit 7 bits.
    /// </summary>
    private static string EncodeNumericPair(char first, char second) {
        int firstValue = first == 200 ? 10 : first - 48;
        int secondValue = second == 200 ? 10 : second - 48;
        return SymbolTables.ToBinary(11 * firstValue + secondValue + 8, 7);
    }
    
    /// <summary>
    /// Lowercase letters, space and these punctuation marks are exactly what EncodeIso646 handles
    /// beyond EncodeAlphanumeric's set, so they force mode 3.
    /// </summary>
    private static bool IsIso646Only(char c) {
        if (c >= 'a' && c <= 'z') {
            return true;
        }
        switch (c) {
        case '!':
        case '"':
        case '%':
        case '&':
        case '\'':
        case '(':
        case ')':
        case '+':
        case ':':
        case ';':
        case '<':
        case '=':
        case '>':
        case '?':
        case '_':
        case ' ':
            return true;
        default:
            return false;
        }
    }
    
    /// <summary>
    /// Digits match EncodeAlphanumeric's 5 bits. Uppercase letters take 7 bits as code - 1 ('A'
    /// 64), lowercase 7 bits as code - 7 ('a' 90, 'z' 115), and punctuation 8 bits from 232 to 252.
    /// Any other character gives an empty string.
    /// </summary>
    private static string EncodeIso646(char c) {
        if (IsDigit(c)) {
            return SymbolTables.ToBinary(c - 43, 5);
        }
        if (IsUpper(c)) {
            return SymbolTables.ToBinary(c - 1, 7);
        }
        if (c == 200) {
            return StringTable.GetCachedString(-809531641);
        }
        if (c >= 'a' && c <= 'z') {
            return SymbolTables.ToBinary(c - 7, 7);
        }
        if (c == '!') {
            return SymbolTables.ToBinary(232, 8);
        }
        if (c == '"') {
            return SymbolTables.ToBinary(233, 8);
        }
        if (c == '%') {
            return SymbolTables.ToBinary(234, 8);
        }
        if (c == '&') {
            return SymbolTables.ToBinary(235, 8);
        }
        if (c == '\'') {
            return SymbolTables.ToBinary(236, 8);
        }
        if (c == '(') {
            return SymbolTables.ToBinary(237, 8);
        }
        if (c == ')') {
            return SymbolTables.ToBinary(238, 8);
        }
        if (c == '*') {
            return SymbolTables.ToBinary(239, 8);
        }
        if (c == '+') {
            return SymbolTables.ToBinary(240, 8);
        }
        if (c == ',') {
            return SymbolTables.ToBinary(241, 8);
        }
        if (c == '-') {
            return SymbolTables.ToBinary(242, 8);
        }
        if (c == '.') {
            return SymbolTables.ToBinary(243, 8);
        }
        if (c == '/') {
            return SymbolTables.ToBinary(244, 8);
        }
        if (c == ':') {
            return SymbolTables.ToBinary(245, 8);
        }
        if (c == ';') {
            return SymbolTables.ToBinary(246, 8);
        }
        if (c == '<') {
            return SymbolTables.ToBinary(247, 8);
        }
        if (c == '=') {
            return SymbolTables.ToBinary(248, 8);
        }
        if (c == '>') {
            return SymbolTables.ToBinary(249, 8);
        }
        if (c == '?') {
            return SymbolTables.ToBinary(250, 8);
        }
        if (c == '_') {
            return SymbolTables.ToBinary(251, 8);
        }
        if (c == ' ') {
            return SymbolTables.ToBinary(252, 8);
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Odd lengths fail at once; an empty string returns true because the loop never runs.
    /// </summary>
    private static bool IsAllNumericPairs(string value) {
        bool result = true;
        if (value.Length % 2 != 0) {
            return false;
        }
        for (int i = 0; i < value.Length; i += 2) {
            if (!IsNumericPair(value.Substring(i, 2))) {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// DataBits -1 means nothing fits; the size fields are set only for component type 3.
    /// </summary>
    private struct Capacity {
        internal int DataBits;
        internal short Columns;
        internal short Rows;
        internal short EccCodewords;
    }
    /// <summary>
    /// Bits holds the padded bit string; the other fields stay 0 unless the component type was 3.
    /// </summary>
    internal struct SymbolSpec {
        internal string Bits;
        internal int Columns;
        internal int Rows;
        internal int EccCodewords;
    }
}
/// <summary>
/// Keeps the validated text in code because DrawModules overwrites the base text with a built
/// string. Rebuilding from code on every call keeps repeated draws from compounding that change.
/// </summary>
internal sealed class HibcAztecBarcode : AztecEncoder {
    /// <summary>
    /// Selects which patterns SetText checks and which build path DrawModules takes.
    /// </summary>
    private bool isoFormat;
    /// <summary>
    /// When true, DrawModules passes the caption through Code39Helper.NormalizeInput; when false,
    /// it uses the base text unchanged.
    /// </summary>
    private bool formatCaption = true;
    private string code = string.Empty;
    public HibcAztecBarcode() {
    }
    public bool GetFormatCaption() {
        return formatCaption;
    }
    public void SetFormatCaption(bool value) {
        formatCaption = value;
    }
    public bool IsIsoFormat() {
        return isoFormat;
    }
    public void SetIsoFormat(bool value) {
        isoFormat = value;
    }
    /// <summary>
    /// Returns the base text, which DrawModules replaces with the built string, so after drawing it
    /// can differ from what SetText was given.
    /// </summary>
    public override string GetText() {
        return base.GetText();
    }
    /// <summary>
    /// Rejects text that matches no allowed pattern with BarcodeException 11000 before storing it
    /// in code.
    /// </summary>
    public override void SetText(string value) {
        if (IsIsoFormat()) {
            if (BarcodeSymbology.MatchesPattern(value, StringTable.GetCachedString(-809527858))) {
                code = value;
                base.SetText(value);
            } else {
                throw new Neodynamic.WPF.BarcodeException(11000);
            }
        } else {
            // The value returned by Code39Helper.ApplyCheckDigit is what is stored and checked
            // against the three patterns, not the raw input.
            code = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809519162));
            if (BarcodeSymbology.MatchesPattern(code, StringTable.GetCachedString(-809527396)) || (BarcodeSymbology.MatchesPattern(code, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(code, StringTable.GetCachedString(-809527636)))) {
                base.SetText(code);
            } else {
                throw new Neodynamic.WPF.BarcodeException(11000);
            }
        }
    }
    /// <summary>
    /// Builds the string for the base class from code on every call, draws it, then for right
    /// alignment resets the base text and caption.
    /// </summary>
    protected override void DrawModules() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        string dateField;
        int i;
        string firstField;
        string[] segments;
        int plusIndex;
        string[] fields;
        string secondField, prefix, separator, secondary, suffix;
        if (IsIsoFormat()) {
            prefix = StringTable.GetCachedString(-809527892);
            separator = StringTable.GetCachedString(-809527880);
            string trailer = StringTable.GetCachedString(-809527932);
            SetFnc1Enabled(true);
            builder.Append(StringTable.GetCachedString(-809527920) + prefix + StringTable.GetCachedString(-809527906) + separator);
            // Splitting on '(' gives an empty first segment when code starts with '('; empty
            // segments are skipped and separators go only between segments.
            segments = code.Split(new char[]{'('});
            for (i = 0; i < segments.Length; i++) {
                if (segments[i].Length > 0) {
                    builder.Append(segments[i].Replace(StringTable.GetCachedString(-809528219), string.Empty));
                    if (i < segments.Length - 1) {
                        builder.Append(separator);
                    }
                }
            }
            builder.Append(prefix + trailer);
        } else {
            // The non-ISO string always starts with '+', so the check character below covers it
            // too.
            builder.Append('+');
            if (code.Contains(StringTable.GetCachedString(-809527824))) {
                // When the marker is missing or is the last character, all of code is parsed;
                // otherwise everything up to and including it is copied as-is and only the rest is
                // parsed.
                plusIndex = code.IndexOf(StringTable.GetCachedString(-809519147));
                if (plusIndex == -1 || plusIndex == code.Length - 1) {
                    secondary = code;
                } else {
                    secondary = code.Substring(plusIndex + 1);
                    builder.Append(code, 0, plusIndex + 1);
                }
                // The parsed part is split on '#'; the first three fields are read below.
                fields = secondary.Split(new char[]{'#'});
                firstField = fields[0];
                if (firstField != StringTable.GetCachedString(-809520134)) {
                    builder.Append(StringTable.GetCachedString(-809527816));
                    // A fixed string and a length digit come before the first field, 8 for a
                    // two-character field and 9 otherwise.
                    builder.Append(firstField.Length == 2 ? 8 : 9);
                    builder.Append(firstField);
                }
                secondField = fields[1];
                if (secondField != StringTable.GetCachedString(-809520134)) {
                    if (firstField == StringTable.GetCachedString(-809520134) && !fields[2].StartsWith(StringTable.GetCachedString(-809518142))) {
                        builder.Append(StringTable.GetCachedString(-809527816));
                    }
                    builder.Append(secondField);
                }
                dateField = fields[2];
                suffix = string.Empty;
                // A '/' after the first character moves it and everything after it into suffix,
                // which is appended last; a leading '/' stays in dateField.
                if (dateField.IndexOf('/') > 0) {
                    suffix = dateField.Substring(dateField.IndexOf('/'));
                    dateField = dateField.Substring(0, dateField.IndexOf('/'));
                }
                if (dateField.StartsWith(StringTable.GetCachedString(-809518142))) {
                    // For this marker only a two-character field adds anything, its second
                    // character.
                    if (dateField.Length == 2) {
                        builder.Append(dateField[1]);
                    }
                } else {
                    // When both earlier fields equal the fixed value, '$' is written, plus '+'
                    // when the date field has the second marker.
                    if (firstField == StringTable.GetCachedString(-809520134) && secondField == StringTable.GetCachedString(-809520134)) {
                        builder.Append('$');
                        if (dateField.StartsWith(StringTable.GetCachedString(-809527865))) {
                            builder.Append('+');
                        }
                    } else if (dateField.StartsWith(StringTable.GetCachedString(-809527865))) {
                        // Otherwise a fixed string is inserted just after the last occurrence of
                        // another fixed string in what has been built so far.
                        builder.Insert(builder.ToString().LastIndexOf(StringTable.GetCachedString(-809519349)) + 1, StringTable.GetCachedString(-809519162));
                    }
                    if (dateField.StartsWith(StringTable.GetCachedString(-809527865))) {
                        // Marked date fields skip their first two characters and go through
                        // CodeSetWriter.AppendEncoded; others are copied whole.
                        CodeSetWriter.AppendEncoded(builder, dateField, 2);
                    } else {
                        builder.Append(dateField);
                    }
                }
                builder.Append(suffix);
            } else {
                builder.Append(code);
            }
            // The check character is computed over everything built so far, including the leading
            // '+' and any copied part.
            builder.Append(Code39Helper.ComputeCheckChar(builder.ToString()));
        }
        // base.SetText is called directly, so the built string is not validated again by this
        // class's override.
        base.SetText(builder.ToString());
        base.DrawModules();
        // When GetRightAligned() is true the base text is replaced after drawing: wrapped in a
        // fixed string for the non-ISO form, or reset to the stored code for the ISO form.
        if (GetRightAligned()) {
            if (!IsIsoFormat()) {
                base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));
            } else {
                base.SetText(code);
            }
            if (formatCaption) {
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            } else {
                SetCaption(base.GetText());
            }
        }
    }
}
