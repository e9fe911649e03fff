/*
 * Builds two interleaved 2 of 5 symbologies and an LZ-style byte codec. The two barcode classes
 * override BuildBars in the same way: they append a check digit to the stored data and emit a
 * start pattern. They then emit the interleaved element patterns of each character pair and a stop
 * pattern, and set a grouped caption when checksum use is on. Both accept new data in
 * SetBarcodeData only when it matches a pattern from the resource table. LzCodec.Compress writes a
 * header, then 32-bit control words, each followed by up to 31 literal or match tokens. Decompress
 * reads the header to return either the stored copy or the decoded token stream; in mode 1 it
 * rebuilds the encoder's hash table from its own output, because mode-1 tokens carry a hash slot
 * rather than a distance.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Printing;

/// <summary>
/// The check digit is derived each time the bars are built and is only held in a local, so
/// GetBarcodeData returns the data without it.
/// </summary>
internal sealed class Itf14Barcode : Interleaved2Of5Barcode2
{
    private ItfHmark startMark;

    private ItfHmark stopMark;

    protected override void
    BuildBars()
    {
        string s = null;
        char c = '\0';
        int i = 0;
        try
        {
            // char.Parse needs a one-character string, so a check digit outside 0–9 throws
            // FormatException, which the catch passes on unchanged.
            i = ComputeCheckDigit();
            c = char.Parse(i.ToString(CultureInfo.InvariantCulture));
            // s must have an even length because the loop below reads characters in pairs; for
            // example, 13 data digits plus the check digit give 14 characters, or 7 pairs.
            s = base.GetBarcodeData() + c.ToString();
        }
        catch (Exception)
        {
            throw;
        }
        // The start pattern goes before the first pair and the stop pattern after the last.
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));
        for (int i2 = 0; i2 < s.Length; i2 += 2)
        {
            string text = (string)patternTable[s[i2]];
            string text2 = (string)patternTable[s[i2 + 1]];
            // The two characters' five-element patterns alternate, each tagged with its own
            // resource string: for the pair '1','2' the order is 1[0], 2[0], 1[1], 2[1] … 1[4],
            // 2[4].
            for (int j = 0; j < 5; j++)
            {
                char c2 = text[j];
                AddPattern(c2.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
                c2 = text2[j];
                AddPattern(c2.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
            }
        }
        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));
        if (GetUseChecksum())
        {
            // The caption groups s as 1, 2, 5 and 5 characters and then the rest, with the same
            // separator between them. For example, "12345678901231" gives 1, 23, 45678, 90123 and
            // 1. s needs at least 13 characters, or Substring throws.
            SetCaption(s[0] + ResourceStrings2.GetString(1460771115) + s.Substring(1, 2) + ResourceStrings2.GetString(1460771115) + s.Substring(3, 5) + ResourceStrings2.GetString(1460771115) + s.Substring(8, 5) + ResourceStrings2.GetString(1460771115) + s.Substring(13));
        }
    }

    public
    override string
    GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public
    override void
    SetBarcodeData(string value)
    {
        // The value is stored only when Regex.IsMatch accepts it against the resource pattern.
        // Otherwise BarcodeException 11000 is thrown and the previous data stays. A null value
        // makes Regex.IsMatch throw ArgumentNullException.
        if (Regex.IsMatch(value, ResourceStrings2.GetString(1460786730)))
        {
            base.SetBarcodeData(value);
            return;
        }
        throw new BarcodeException(11000);
    }

    public ItfHmark GetStartMark()
    {
        return startMark;
    }

    public void SetStartMark(ItfHmark value)
    {
        startMark = value;
    }

    public ItfHmark GetStopMark()
    {
        return stopMark;
    }

    public void SetStopMark(ItfHmark value)
    {
        stopMark = value;
    }
}

/// <summary>
/// Uses the same bar-building steps as the class above, with three differences: a separator string
/// is stripped from the data first, the check digit comes from
/// BarcodeSymbology2.CalculateWeight9CheckDigit, and it is appended only while GetShowLabel is
/// true.
/// </summary>
internal sealed class DeutschePostLeitcodeBarcode : Interleaved2Of5Barcode2
{
    protected override void
    BuildBars()
    {
        int checkDigit = 0;
        // Stripping every occurrence of this separator lets data arrive in the grouped form the
        // caption below rebuilds; only the bare characters are encoded.
        string s = GetBarcodeData().Replace(ResourceStrings2.GetString(1460767108), string.Empty);
        // With GetShowLabel false no check digit is added, so the stripped data alone must have an
        // even length for the pair loop.
        if (GetShowLabel())
        {
            try
            {
                checkDigit = BarcodeSymbology2.CalculateWeight9CheckDigit(s);
                s += checkDigit.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));
        for (int i = 0; i < s.Length; i += 2)
        {
            string codeset = (string)patternTable[s[i]];
            string codeset2 = (string)patternTable[s[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                char c = codeset[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
                c = codeset2[j];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
            }
        }
        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));
        if (GetUseChecksum())
        {
            // The caption joins groups of 5, 3, 3 and 2 characters with the separator that was
            // stripped above, then adds the other separator and the rest. With 14 characters the
            // last group has 1 character. Fewer than 13 characters make Substring throw.
            SetCaption(s.Substring(0, 5) + ResourceStrings2.GetString(1460767108) + s.Substring(5, 3) + ResourceStrings2.GetString(1460767108) + s.Substring(8, 3) + ResourceStrings2.GetString(1460767108) + s.Substring(11, 2) + ResourceStrings2.GetString(1460771115) + s.Substring(13));
        }
    }

    public
    override string
    GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public
    override void
    SetBarcodeData(string value)
    {
        if (Regex.IsMatch(value, ResourceStrings2.GetString(1460786730)))
        {
            base.SetBarcodeData(value);
            return;
        }
        throw new BarcodeException(11000);
    }
}

/// <summary>
/// In the header, byte 0 carries flags: bit 0 marks compressed data, bit 1 a 9-byte header, and
/// bits 2–3 the mode. A 9-byte header then holds two little-endian 32-bit lengths, compressed first
/// and uncompressed second; a 3-byte header holds one byte for each length.
/// </summary>
internal static class LzCodec
{
    /// <summary>
    /// Bit 1 of the first byte selects the 9-byte header. Compress always sets it, so the 3-byte
    /// form only arises in input from elsewhere.
    /// </summary>
    private static int GetHeaderSize(byte[] array)
    {
        if ((array[0] & 2) == 2)
        {
            return 9;
        }
        return 3;
    }

    public static int ReadUncompressedLength(byte[] array)
    {
        if (GetHeaderSize(array) == 9)
        {
            // The uncompressed length is read little-endian; bytes 05 01 00 00 give 261.
            return array[5] | (array[6] << 8) | (array[7] << 16) | (array[8] << 24);
        }
        // In the short header each length is a single byte, so lengths stop at 255.
        return array[2];
    }

    public static int ReadCompressedLength(byte[] array)
    {
        if (GetHeaderSize(array) == 9)
        {
            return array[1] | (array[2] << 8) | (array[3] << 16) | (array[4] << 24);
        }
        return array[1];
    }

    private static void WriteHeader(byte[] bytes, int mode, bool compressed, int length, int compressedLength)
    {
        // Byte 0 combines the long-header bit, the compressed flag, the mode in bits 2–3 and bit
        // 6, which is always set; compressed mode 3 gives 2|1|12|64 = 79.
        bytes[0] = (byte)(2 | (compressed ? 1 : 0));
        bytes[0] |= (byte)(mode << 2);
        bytes[0] |= 64;
        // compressedLength counts the whole output, header bytes included.
        WriteBytes(bytes, 1, compressedLength, 4);
        WriteBytes(bytes, 5, length, 4);
    }

    /// <summary>
    /// Only modes 1 and 3 are accepted; any other mode throws ArgumentException. Empty input
    /// returns an empty array with no header at all. Otherwise the output is the 9-byte header
    /// followed by control words and tokens, or a stored copy when compression does not pay.
    /// </summary>
    public static byte[] Compress(byte[] data, int mode)
    {
        int source = 0;
        // Output starts at 13: 9 header bytes, plus 4 bytes reserved at 9 for the first control
        // word, which is written once its 31 flags are known.
        int destinationIndex = 13;
        // Only the top bit starts set, as a sentinel. Each token shifts the word right and a match
        // also sets the new top bit, so after 31 tokens the sentinel reaches bit 0, which marks
        // the word as full.
        uint controlWord = 2147483648u;
        // This is a scratch buffer; only the first destinationIndex bytes are copied out at the
        // end.
        byte[] destination = new byte[data.Length + 400];
        // In mode 1 this holds, per hash slot, the last 3-byte value seen there, so a hit is
        // confirmed by comparing values instead of rereading data.
        int[] cacheTable = new int[4096];
        // This counts insertions per hash slot. Zero marks a slot never filled, which position 0
        // alone could not show; mode 3 also uses the count modulo 16 as its ring index.
        byte[] hashCounter = new byte[4096];
        int fetch = 0;
        // Matches are searched only up to 11 bytes before the end, so the 3- and 4-byte reads
        // ahead of source stay inside data; 100 input bytes allow match starts up to 89.
        // Decompress derives the same bound from the uncompressed length.
        int lastMatchStart = data.Length - 6 - 4 - 1;
        // This counts literals since the last match; mode 1 accepts a distance-1 match only after
        // at least 3 of them.
        int literals = 0;
        int controlWordPosition = 9;
        int[,] hashTable;

        switch (mode)
        {
            case 1:
            case 3:
                {
                    // Mode 1 keeps one position per hash slot, while mode 3 keeps a ring of 16
                    // positions per slot.
                    if (mode == 1)
                    {
                        hashTable = new int[4096, 1];
                    }
                    else
                    {
                        hashTable = new int[4096, 16];
                    }

                    if (data.Length == 0)
                    {
                        return new byte[0];
                    }

                    // fetch is preloaded with bytes 0–2, little-endian, only when the input is
                    // long enough for the match loop.
                    if (source <= lastMatchStart)
                    {
                        fetch = data[source] | (data[source + 1] << 8) | (data[source + 2] << 16);
                    }

                    while (source <= lastMatchStart)
                    {
                        // When a control word is full, the encoder first decides whether to give
                        // up. Past half the input, if the output is not below source minus
                        // source/32, the input is stored raw instead: at source 1000 the output
                        // may be at most 969 bytes.
                        if ((controlWord & 1u) == 1u)
                        {
                            if (source > data.Length >> 1 && destinationIndex > source - (source >> 5))
                            {
                                // The stored form is a 9-byte header with the compressed flag
                                // clear, both lengths describing the raw copy, and the input bytes
                                // after it.
                                byte[] uncompressed = new byte[data.Length + 9];
                                WriteHeader(uncompressed, mode, false, data.Length, data.Length + 9);
                                Array.Copy(data, 0, uncompressed, 9, data.Length);
                                return uncompressed;
                            }

                            // The flags are written shifted down with the top bit set again, so
                            // Decompress finds the word equal to 1 after 31 tokens. Then 4 bytes
                            // are reserved for the next word.
                            WriteBytes(destination, controlWordPosition, (int)(controlWord >> 1) | int.MinValue, 4);
                            controlWordPosition = destinationIndex;
                            destinationIndex += 4;
                            controlWord = 2147483648u;
                        }

                        if (mode == 1)
                        {
                            // This is a 12-bit hash of the 3 bytes at source; fetch 0x636261 gives
                            // (0x636 ^ 0x636261) & 0xFFF = 0x457.
                            int hash = ((fetch >> 12) ^ fetch) & 0xFFF;
                            int offset = hashTable[hash, 0];
                            // cached is zero only when the slot last held the same 3 bytes.
                            // Together with a nonzero hashCounter, the stored position is then a
                            // real earlier occurrence of them.
                            int cached = cacheTable[hash] ^ fetch;
                            cacheTable[hash] = fetch;
                            hashTable[hash, 0] = source;
                            if (cached == 0 && hashCounter[hash] != 0)
                            {
                                // A match is taken when it lies at least 3 bytes back. A distance
                                // of exactly 1 is taken only inside a run: at least 3 literals
                                // since the last match, and the 3 bytes before source and the 2
                                // after it all equal data[source].
                                if (source - offset > 2 || (source == offset + 1 && literals >= 3 && source > 3 && data[source] == data[source - 3] && data[source] == data[source - 2] && data[source] == data[source - 1] && data[source] == data[source + 1] && data[source] == data[source + 2]))
                                {
                                    controlWord = (controlWord >> 1) | 2147483648u;
                                    // If the 4th byte differs, the match is exactly 3 bytes long
                                    // and becomes a 2-byte token 1|(hash<<4). The decoder reads
                                    // the length as nibble 1 + 2 = 3 and takes the position from
                                    // its own table under that hash.
                                    if (data[offset + 3] != data[source + 3])
                                    {
                                        int shortMatch = 1 | (hash << 4);
                                        destination[destinationIndex] = (byte)shortMatch;
                                        destination[destinationIndex + 1] = (byte)(shortMatch >> 8);
                                        source += 3;
                                        destinationIndex += 2;
                                    }
                                    else
                                    {
                                        int matchStart = source;
                                        // The match length is capped at 255, or at the bytes left
                                        // before the last 4, whichever is smaller.
                                        int remaining = data.Length - 4 - source + 1 - 1 > 255 ? 255 : data.Length - 4 - source + 1 - 1;
                                        source += 4;
                                        if (data[offset + source - matchStart] == data[source])
                                        {
                                            source++;
                                            if (data[offset + source - matchStart] == data[source])
                                            {
                                                source++;
                                                // The match is extended while bytes agree, up to the
                                                // cap, comparing against the same distance back from
                                                // source.
                                                while (data[offset + (source - matchStart)] == data[source] && source - matchStart < remaining)
                                                {
                                                    source++;
                                                }
                                            }
                                        }

                                        int matchLength = source - matchStart;
                                        // The hash goes in bits 4–15. Lengths 4–17 put length−2 in
                                        // the low nibble (10 gives nibble 8). Longer matches write
                                        // nibble 0 and carry the length in a third byte.
                                        hash <<= 4;
                                        if (matchLength < 18)
                                        {
                                            int token = hash | (matchLength - 2);
                                            destination[destinationIndex] = (byte)token;
                                            destination[destinationIndex + 1] = (byte)(token >> 8);
                                            destinationIndex += 2;
                                        }
                                        else
                                        {
                                            WriteBytes(destination, destinationIndex, hash | (matchLength << 16), 3);
                                            destinationIndex += 3;
                                        }
                                    }

                                    // fetch is reloaded at the new source. Positions inside the
                                    // match are never hashed here, and Decompress skips them the
                                    // same way to stay in step.
                                    fetch = data[source] | (data[source + 1] << 8) | (data[source + 2] << 16);
                                    literals = 0;
                                    continue;
                                }
                            }

                            // A literal marks the slot as filled and leaves its flag bit 0.
                            literals++;
                            hashCounter[hash] = 1;
                            destination[destinationIndex] = data[source];
                            controlWord >>= 1;
                            source++;
                            destinationIndex++;
                            // fetch is rolled by one byte so it again holds
                            // data[source..source+2].
                            fetch = ((fetch >> 8) & 0xFFFF) | (data[source + 2] << 16);
                        }
                        else
                        {
                            // Mode 3 rereads the 3 bytes at source on every step rather than
                            // rolling fetch.
                            fetch = data[source] | (data[source + 1] << 8) | (data[source + 2] << 16);
                            int remaining = data.Length - 4 - source + 1 - 1 > 255 ? 255 : data.Length - 4 - source + 1 - 1;
                            int hash = ((fetch >> 12) ^ fetch) & 0xFFF;
                            byte counter = hashCounter[hash];
                            int bestLength = 0;
                            int bestOffset = 0;
                            // Only filled ring entries are scanned, up to 16. A candidate needs
                            // the same 3 bytes and a distance of at least 3.
                            for (int k = 0; k < 16 && counter > k; k++)
                            {
                                int candidate = hashTable[hash, k];
                                if ((byte)fetch == data[candidate] && (byte)(fetch >> 8) == data[candidate + 1] && (byte)(fetch >> 16) == data[candidate + 2] && candidate < source - 2)
                                {
                                    int length = 3;
                                    while (data[candidate + length] == data[source + length] && length < remaining)
                                    {
                                        length++;
                                    }

                                    // The longest match wins. On a tie the later candidate wins,
                                    // giving a smaller distance and possibly a shorter token.
                                    if (length > bestLength || (length == bestLength && candidate > bestOffset))
                                    {
                                        bestOffset = candidate;
                                        bestLength = length;
                                    }
                                }
                            }

                            int matchOffset = bestOffset;
                            // source goes into the ring at counter mod 16, overwriting the oldest
                            // entry once 16 are held. The byte counter wraps from 255 to 0, which
                            // continues the mod-16 slot sequence.
                            hashTable[hash, counter & 0xF] = source;
                            counter++;
                            hashCounter[hash] = counter;
                            // Distances of 131071 or more are sent as literals, since the widest
                            // token has 17 distance bits.
                            if (bestLength >= 3 && source - matchOffset < 131071)
                            {
                                int distance = source - matchOffset;
                                // Every position inside the match is hashed so later data can
                                // match into it. Decompress keeps no table in this mode because
                                // each token carries its distance.
                                for (int k = 1; k < bestLength; k++)
                                {
                                    fetch = data[source + k] | (data[source + k + 1] << 8) | (data[source + k + 2] << 16);
                                    hash = ((fetch >> 12) ^ fetch) & 0xFFF;
                                    counter = hashCounter[hash]++;
                                    hashTable[hash, counter & 0xF] = source + k;
                                }

                                source += bestLength;
                                controlWord = (controlWord >> 1) | 2147483648u;
                                // Token forms are chosen by their low bits. Tag 00 is one byte for
                                // length 3 with the distance in bits 2–7 (distance 10 gives byte
                                // 40); it is picked first as the shortest.
                                if (bestLength == 3 && distance <= 63)
                                {
                                    WriteBytes(destination, destinationIndex, distance << 2, 1);
                                    destinationIndex++;
                                }
                                else if (bestLength == 3 && distance <= 16383)
                                {
                                    // Tag 01 is two bytes for length 3 with the distance in bits
                                    // 2–15.
                                    WriteBytes(destination, destinationIndex, (distance << 2) | 1, 2);
                                    destinationIndex += 2;
                                }
                                else if (bestLength <= 18 && distance <= 1023)
                                {
                                    // Tag 10 is two bytes: length−3 in bits 2–5 covers lengths
                                    // 3–18, and the distance sits in bits 6–15.
                                    WriteBytes(destination, destinationIndex, ((bestLength - 3) << 2) | (distance << 6) | 2, 2);
                                    destinationIndex += 2;
                                }
                                else if (bestLength <= 33)
                                {
                                    // Tag 11 is three bytes: length−2 in bits 2–6, which is never
                                    // 0 for lengths of 3 or more, and the distance in bits 7–23.
                                    WriteBytes(destination, destinationIndex, ((bestLength - 2) << 2) | (distance << 7) | 3, 3);
                                    destinationIndex += 3;
                                }
                                else
                                {
                                    // Tag 11 with bits 2–6 all zero marks the 4-byte form:
                                    // length−3 in bits 7–14 and the distance in bits 15–31.
                                    WriteBytes(destination, destinationIndex, ((bestLength - 3) << 7) | (distance << 15) | 3, 4);
                                    destinationIndex += 4;
                                }

                                literals = 0;
                            }
                            else
                            {
                                // A literal is copied as is and its flag bit stays 0.
                                destination[destinationIndex] = data[source];
                                controlWord >>= 1;
                                source++;
                                destinationIndex++;
                            }
                        }
                    }

                    // In the tail, every byte after the match region is a literal, and control
                    // words are still flushed as they fill. Decompress copies this region without
                    // reading those flags.
                    while (source <= data.Length - 1)
                    {
                        if ((controlWord & 1u) == 1u)
                        {
                            WriteBytes(destination, controlWordPosition, (int)(controlWord >> 1) | int.MinValue, 4);
                            controlWordPosition = destinationIndex;
                            destinationIndex += 4;
                            controlWord = 2147483648u;
                        }

                        destination[destinationIndex] = data[source];
                        source++;
                        destinationIndex++;
                        controlWord >>= 1;
                    }

                    // The partly filled last word is shifted until its sentinel reaches bit 0, so
                    // its flags sit where a full word keeps them. The unused high flags read as
                    // literals, but decoding stops at the uncompressed length.
                    while ((controlWord & 1u) != 1u)
                    {
                        controlWord >>= 1;
                    }

                    WriteBytes(destination, controlWordPosition, (int)(controlWord >> 1) | int.MinValue, 4);
                    // The header is written last, once the total output length is known.
                    WriteHeader(destination, mode, true, data.Length, destinationIndex);
                    byte[] result = new byte[destinationIndex];
                    Array.Copy(destination, result, destinationIndex);
                    return result;
                }
            default:
                throw new ArgumentException(ResourceStrings2.GetString(1461135107));
        }
    }

    /// <summary>
    /// Writes the low length bytes of value, least significant first; 0x01020304 with length 3
    /// gives 04 03 02.
    /// </summary>
    private static void WriteBytes(byte[] a, int offset, int value, int length)
    {
        for (int i = 0; i < length; i++)
        {
            a[offset + i] = (byte)(value >> i * 8);
        }
    }

    /// <summary>
    /// The mode must be 1 or 3, and the size of the result comes from the header's uncompressed
    /// length. A stored copy comes back unchanged; otherwise tokens are decoded in step with
    /// Compress.
    /// </summary>
    public static byte[] Decompress(byte[] sourceData)
    {
        int size = ReadUncompressedLength(sourceData);
        int source = GetHeaderSize(sourceData);
        int destinationIndex = 0;
        // Starting at 1 makes the first pass read a control word.
        uint controlWord = 1u;
        byte[] destination = new byte[size];
        int[] hashTable = new int[4096];
        byte[] hashCounter = new byte[4096];
        // This uses the same bound as Compress; past it only literals follow.
        int lastMatchStart = size - 6 - 4 - 1;
        // This is the last output position entered into the mode-1 hash table, with −1 meaning
        // none yet.
        int lastHashed = -1;
        uint fetch = 0u;
        // The mode is taken from bits 2–3 of the flag byte.
        int level = (sourceData[0] >> 2) & 3;
        switch (level)
        {
            case 1:
            case 3:
                {
                    // With the compressed flag clear, the bytes after the header are the data
                    // itself.
                    if ((sourceData[0] & 1) != 1)
                    {
                        byte[] copy = new byte[size];
                        Array.Copy(sourceData, GetHeaderSize(sourceData), copy, 0, size);
                        return copy;
                    }

                    while (true)
                    {
                        if (controlWord == 1u)
                        {
                            controlWord = sourceData[source] | ((uint)sourceData[source + 1] << 8) | ((uint)sourceData[source + 2] << 16) | ((uint)sourceData[source + 3] << 24);
                            source += 4;
                            // The next token is preloaded: 3 bytes cover every mode-1 token and 4
                            // bytes every mode-3 token. This is skipped near the end, where only
                            // literals follow.
                            if (destinationIndex <= lastMatchStart)
                            {
                                if (level == 1)
                                {
                                    fetch = sourceData[source] | ((uint)sourceData[source + 1] << 8) | ((uint)sourceData[source + 2] << 16);
                                }
                                else
                                {
                                    fetch = sourceData[source] | ((uint)sourceData[source + 1] << 8) | ((uint)sourceData[source + 2] << 16) | ((uint)sourceData[source + 3] << 24);
                                }
                            }
                        }

                        if ((controlWord & 1u) == 1u)
                        {
                            uint matchStart;
                            uint matchLength;
                            int hash;
                            controlWord >>= 1;
                            if (level == 1)
                            {
                                // The match position comes from the table rebuilt from the output,
                                // where Compress found it under the same hash. A zero length
                                // nibble means the length is in the token's third byte.
                                hash = (int)(fetch >> 4) & 0xFFF;
                                matchStart = (uint)hashTable[hash];
                                if ((fetch & 0xFu) != 0u)
                                {
                                    matchLength = (fetch & 0xFu) + 2u;
                                    source += 2;
                                }
                                else
                                {
                                    matchLength = sourceData[source + 2];
                                    source += 3;
                                }
                            }
                            else
                            {
                                uint offset;
                                // The low bits select the token form, mirroring Compress: 00 is
                                // one byte, 01 and 10 are two bytes, 11 is three bytes unless bits
                                // 2–6 are zero, in which case it is four.
                                if ((fetch & 3u) == 0u)
                                {
                                    offset = (fetch & 0xFFu) >> 2;
                                    matchLength = 3u;
                                    source++;
                                }
                                else if ((fetch & 2u) == 0u)
                                {
                                    offset = (fetch & 0xFFFFu) >> 2;
                                    matchLength = 3u;
                                    source += 2;
                                }
                                else if ((fetch & 1u) == 0u)
                                {
                                    offset = (fetch & 0xFFFFu) >> 6;
                                    matchLength = ((fetch >> 2) & 0xFu) + 3u;
                                    source += 2;
                                }
                                else if ((fetch & 0x7Fu) != 3u)
                                {
                                    offset = (fetch >> 7) & 0x1FFFFu;
                                    matchLength = ((fetch >> 2) & 0x1Fu) + 2u;
                                    source += 3;
                                }
                                else
                                {
                                    offset = fetch >> 15;
                                    matchLength = ((fetch >> 7) & 0xFFu) + 3u;
                                    source += 4;
                                }

                                // In mode 3 the token carries the distance back from the current
                                // output position.
                                matchStart = (uint)(destinationIndex - offset);
                            }

                            // Bytes are copied forward one at a time, so an overlapping match
                            // repeats data: distance 1 with length 5 writes the previous byte 5
                            // times.
                            destination[destinationIndex] = destination[(int)matchStart];
                            destination[destinationIndex + 1] = destination[(int)matchStart + 1];
                            destination[destinationIndex + 2] = destination[(int)matchStart + 2];
                            for (int i = 3; i < matchLength; i++)
                            {
                                destination[destinationIndex + i] = destination[(int)matchStart + i];
                            }

                            destinationIndex += (int)matchLength;
                            if (level == 1)
                            {
                                // The hash table is caught up to the match start by hashing each
                                // position from lastHashed+1, as Compress did for every position
                                // it visited before the match; fetch rolls one byte per step.
                                fetch = destination[lastHashed + 1] | ((uint)destination[lastHashed + 2] << 8) | ((uint)destination[lastHashed + 3] << 16);
                                while (lastHashed < destinationIndex - (int)matchLength)
                                {
                                    lastHashed++;
                                    hash = ((int)(fetch >> 12) ^ (int)fetch) & 0xFFF;
                                    hashTable[hash] = lastHashed;
                                    hashCounter[hash] = 1;
                                    fetch = ((fetch >> 8) & 0xFFFFu) | ((uint)destination[lastHashed + 3] << 16);
                                }

                                fetch = sourceData[source] | ((uint)sourceData[source + 1] << 8) | ((uint)sourceData[source + 2] << 16);
                            }
                            else
                            {
                                fetch = sourceData[source] | ((uint)sourceData[source + 1] << 8) | ((uint)sourceData[source + 2] << 16) | ((uint)sourceData[source + 3] << 24);
                            }

                            // Positions inside the match stay unhashed, mirroring Compress.
                            lastHashed = destinationIndex - 1;
                        }
                        else
                        {
                            // Past the match region, decoding leaves the flagged loop; only
                            // literals remain.
                            if (destinationIndex > lastMatchStart)
                            {
                                break;
                            }

                            destination[destinationIndex] = sourceData[source];
                            destinationIndex++;
                            source++;
                            controlWord >>= 1;
                            if (level == 1)
                            {
                                // Each position is hashed as soon as its 3 bytes are in the
                                // output.
                                while (lastHashed < destinationIndex - 3)
                                {
                                    lastHashed++;
                                    int value = destination[lastHashed] | (destination[lastHashed + 1] << 8) | (destination[lastHashed + 2] << 16);
                                    int hash = ((value >> 12) ^ value) & 0xFFF;
                                    hashTable[hash] = lastHashed;
                                    hashCounter[hash] = 1;
                                }

                                // fetch is rolled by one byte to preload the next token.
                                fetch = ((fetch >> 8) & 0xFFFFu) | ((uint)sourceData[source + 2] << 16);
                            }
                            else
                            {
                                fetch = ((fetch >> 8) & 0xFFFFu) | ((uint)sourceData[source + 2] << 16) | ((uint)sourceData[source + 3] << 24);
                            }
                        }
                    }

                    // The tail copies literals, stepping over the 4-byte control words the encoder
                    // still wrote every 31 tokens. controlWord is reset to a sentinel here only to
                    // count tokens.
                    while (destinationIndex <= size - 1)
                    {
                        if (controlWord == 1u)
                        {
                            source += 4;
                            controlWord = 2147483648u;
                        }

                        destination[destinationIndex] = sourceData[source];
                        destinationIndex++;
                        source++;
                        controlWord >>= 1;
                    }

                    return destination;
                }
            default:
                {
                    throw new ArgumentException(ResourceStrings2.GetString(1461135107));
                }
        }
    }
}
