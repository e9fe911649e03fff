/*
 * Re-encodes images into palette form, frames length, type, data and CRC records, converts graphic
 * data between plain hex, run-length compressed hex, raw bytes and Base64, and encodes two barcode
 * symbols. JpegOptimizer reads all pixels through ImageReader, gives each colour a palette code,
 * then writes indexed rows through DeflateWriter; the reader is ended before the rows are written.
 * GlyphRegistry's expansion and compression methods use the same letter counts: HexDigitValue
 * reads them back and RunLengthCode writes them. PlesseySymbol encodes only after Validate has
 * checked the code, and FallbackLayoutEncoder derives its grid from Version before building
 * codewords.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Rewrites an image into indexed form through ImageReader and DeflateWriter, always at compression
/// level 9, copying the source's chunks after the pixel rows.
/// </summary>
internal sealed class JpegOptimizer
{
    /// <summary>
    /// Both streams are rewound first, so the caller's positions are ignored. Indexed sources that
    /// are already packed are copied byte for byte, and other indexed sources are re-packed by
    /// CopyIndexed. All other sources have every pixel mapped to a palette code before anything is
    /// written.
    /// </summary>
    public static void EncodePng(System.IO.Stream source, System.IO.Stream target)
    {
        source.Position = 0L;
        target.Position = 0L;
        ImageReader reader = new ImageReader(source);
        ReaderContext info = reader.GetInfo();
        if (info.IsIndexed)
        {
            if (info.IsPacked)
            {
                source.Position = 0L;
                source.CopyTo(target);
                return;
            }
            JpegOptimizer.CopyIndexed(target, reader);
            return;
        }
        // Each distinct colour triple gets a code from this map, and its final size decides the
        // output bit depth.
        TripleIndexMap palette = new TripleIndexMap();
        int channels = info.Channels;
        // Codes for the whole image are held in memory because the bit depth is known only after
        // the last row has been read.
        int[][] indexes = new int[info.Rows][];
        int[] buffer;
        int bitDepth;
        ReaderContext outInfo;
        DeflateWriter writer;
        int[] line;
        Func<ReaderContext, int[], int[], bool, int[]> filter;
        for (int row = 0; row < indexes.Length; row++)
        {
            indexes[row] = new int[info.Columns];
        }
        // The unpack buffer is sized for one row of samples only when the source is packed;
        // unpacked sources get an empty array.
        buffer = info.IsPacked ? new int[info.Columns * channels] : new int[0];
        // One branch per channel count decides which samples form the colour key: (grey, 0, 0) for
        // one channel, (first, second, 0) for two, and the three colour samples for three.
        if (channels == 1)
        {
            for (int row = 0, rows = info.Rows; row < rows; row++)
            {
                int[] pixels = Pixels.Unpack(info, reader.ReadRow(row).GetScanline(), buffer, false);
                int count = pixels.Length / channels;
                for (int column = 0; column < count; column++)
                {
                    int offset = column * channels;
                    indexes[row][column] = palette.GetOrAddCode(pixels[offset], 0, 0);
                }
            }
        }
        else if (channels == 2)
        {
            for (int row = 0, rows = info.Rows; row < rows; row++)
            {
                int[] pixels = Pixels.Unpack(info, reader.ReadRow(row).GetScanline(), buffer, false);
                int count = pixels.Length / channels;
                for (int column = 0; column < count; column++)
                {
                    int offset = column * channels;
                    indexes[row][column] = palette.GetOrAddCode(pixels[offset], pixels[offset + 1], 0);
                }
            }
        }
        else if (channels == 3)
        {
            for (int row = 0, rows = info.Rows; row < rows; row++)
            {
                int[] pixels = Pixels.Unpack(info, reader.ReadRow(row).GetScanline(), buffer, false);
                int count = pixels.Length / channels;
                for (int column = 0; column < count; column++)
                {
                    int offset = column * channels;
                    indexes[row][column] = palette.GetOrAddCode(pixels[offset], pixels[offset + 1], pixels[offset + 2]);
                }
            }
        }
        else if (channels == 4 || info.HasAlpha)
        {
            for (int row = 0, rows = info.Rows; row < rows; row++)
            {
                int[] pixels = Pixels.Unpack(info, reader.ReadRow(row).GetScanline(), buffer, false);
                int count = pixels.Length / channels;
                for (int column = 0; column < count; column++)
                {
                    int offset = column * channels;
                    // A single pixel with alpha other than 255 aborts the whole conversion, since
                    // the output is declared without alpha.
                    if (pixels[offset + 3] != 255)
                    {
                        throw new Exception(StringTable.Get(-1373903587));
                    }
                    indexes[row][column] = palette.GetOrAddCode(pixels[offset], pixels[offset + 1], pixels[offset + 2]);
                }
            }
        }
        // The reader is ended once its last row has been read, and the same reader is passed to
        // CopyChunks after the rows are written.
        reader.End();
        // Example: 3 colours give depth 4, 200 colours give depth 8, and 300 colours throw.
        bitDepth = JpegOptimizer.GetPaletteBitDepth(palette);
        // The output keeps the source size, and its flags are set to no alpha and not grayscale.
        outInfo = new ReaderContext(info.Columns, info.Rows, bitDepth, false, false, true);
        writer = new DeflateWriter(target, outInfo);
        writer.SetCompressionLevel(9);
        // The palette table is queued before any row is written.
        writer.GetMetadata().Queue(palette.ToTable(outInfo));
        palette.ToTable(outInfo);
        line = new int[outInfo.Columns];
        // For unpacked output the identity filter hands back the index row itself, so line then
        // refers to that row of indexes rather than its own array.
        if (!outInfo.IsPacked)
        {
            filter = (context, values, output, packed) => values;
        }
        else
        {
            filter = new Func<ReaderContext, int[], int[], bool, int[]>(Pixels.Pack);
        }
        for (int row = 0; row < info.Rows; row++)
        {
            line = filter.Invoke(outInfo, indexes[row], line, false);
            writer.WriteRow(line, row);
        }
        writer.CopyChunks(reader, ChunkCopyMode.Default);
        writer.End();
    }

    /// <summary>
    /// Keeps the source's size, bit depth and flags and queues the source's own palette. It then
    /// writes every row through Pixels.Pack at level 9, and is reached only for indexed sources
    /// that are not packed.
    /// </summary>
    private static void CopyIndexed(System.IO.Stream target, ImageReader reader)
    {
        ReaderContext info = reader.GetInfo();
        DeflateWriter writer;
        int row;
        ReaderContext outInfo = new ReaderContext(info.Columns, info.Rows, info.BitDepth, info.HasAlpha, info.IsGrayscale, true);
        writer = new DeflateWriter(target, outInfo);
        writer.SetCompressionLevel(9);
        writer.GetMetadata().Queue(reader.GetMetadata().GetPalette());
        int[] line = new int[outInfo.Columns];
        for (row = 0; row < info.Rows; row++)
        {
            Pixels.Pack(outInfo, reader.ReadRow(row).GetScanline(), line, false);
            writer.WriteRow(line, row);
        }
        reader.End();
        writer.CopyChunks(reader, ChunkCopyMode.Default);
        writer.End();
    }

    /// <summary>
    /// Picks the smallest of the depths 1, 4 and 8 whose range holds every code. Depth 2 is never
    /// chosen, so a 3-colour palette gets depth 4.
    /// </summary>
    private static int GetPaletteBitDepth(TripleIndexMap palette)
    {
        if (palette.Size() <= 2)
        {
            return 1;
        }
        if (palette.Size() <= 16)
        {
            return 4;
        }
        if (palette.Size() <= 256)
        {
            return 8;
        }
        throw new Exception(StringTable.Get(-1373904168));
    }
}

/// <summary>
/// One record made of a length, a 4-byte type, Length data bytes, and a CRC that covers the type
/// and the data.
/// </summary>
internal sealed class DataBuffer
{
    /// <summary>
    /// Only the first Length bytes of Data are hashed, read or written.
    /// </summary>
    public readonly int Length;

    public readonly byte[] TypeBytes;

    public readonly string TypeName;

    public byte[] Data;

    /// <summary>
    /// Holds the last CRC written or read; WriteTo and ReadFrom set it.
    /// </summary>
    private int crc;

    private long offset;

    /// <summary>
    /// With allocate false, Data stays null and must be set before ReadFrom or WriteTo is called
    /// with a positive Length.
    /// </summary>
    internal DataBuffer(int length, string typeName, bool allocate)
    {
        this.TypeName = typeName;
        this.TypeBytes = SourceComparer.ToBytes(this.TypeName);
        this.Data = null;
        this.crc = 0;
        this.Length = length;
        if (allocate)
        {
            this.AllocateData();
        }
    }

    /// <summary>
    /// The CRC covers the four type bytes followed by the data and never the length field; with
    /// Length 0 only the type is hashed.
    /// </summary>
    private int ComputeCrc()
    {
        Checksum checksum = BinaryCodec.CreateCrc();
        checksum.Reset();
        checksum.Update(this.TypeBytes, 0, 4);
        if (this.Length > 0)
        {
            checksum.Update(this.Data, 0, this.Length);
        }
        return (int)checksum.GetValue();
    }

    /// <summary>
    /// Writes the length, type, data and CRC in that order. The CRC is recomputed from the current
    /// data each time rather than reusing a value that was read.
    /// </summary>
    internal void WriteTo(System.IO.Stream stream)
    {
        // A type of any other byte count is rejected before anything reaches the stream.
        if (this.TypeBytes.Length != 4)
        {
            throw new FormatException(StringTable.Get(-1373958363) + SourceComparer.ToText(this.TypeBytes) + StringTable.Get(-1373958951));
        }
        this.crc = this.ComputeCrc();
        BinaryCodec.WriteInt(stream, this.Length);
        BinaryCodec.WriteBytes(stream, this.TypeBytes);
        if (this.Length > 0)
        {
            BinaryCodec.WriteBytes(stream, this.Data, 0, this.Length);
        }
        BinaryCodec.WriteInt(stream, this.crc);
    }

    /// <summary>
    /// Expects the length and type to have been consumed already and Data to hold at least Length
    /// bytes. It reads the data and the stored CRC, then returns Length plus four, counting the
    /// data and the CRC it read.
    /// </summary>
    internal int ReadFrom(System.IO.Stream stream, bool checkCrc)
    {
        BinaryCodec.ReadBytes(stream, this.Data, 0, this.Length);
        this.crc = BinaryCodec.ReadInt(stream);
        // With checkCrc false, a corrupt record is accepted and the stored CRC is kept as read.
        if (checkCrc)
        {
            int computed = this.ComputeCrc();
            if (computed != this.crc)
            {
                throw new ChecksumException(StringTable.Get(-1373958975) + this.ToString() + StringTable.Get(-1373958942) + computed.ToString() + StringTable.Get(-1373958929) + this.crc.ToString());
            }
        }
        return this.Length + 4;
    }

    /// <summary>
    /// The stream wraps the whole Data array, not just its first Length bytes.
    /// </summary>
    internal System.IO.MemoryStream ToMemoryStream()
    {
        return new System.IO.MemoryStream(this.Data);
    }

    public void SetOffset(long value)
    {
        this.offset = value;
    }

    /// <summary>
    /// Keeps an existing array that is already large enough; otherwise allocates exactly Length
    /// bytes.
    /// </summary>
    private void AllocateData()
    {
        if (this.Data == null || this.Data.Length < this.Length)
        {
            this.Data = new byte[this.Length];
        }
    }

    public override string ToString()
    {
        return StringTable.Get(-1373959016) + SourceComparer.ToText(this.TypeBytes) + StringTable.Get(-1373959029) + this.Length.ToString();
    }
}

/// <summary>
/// Converts graphic data between hex text, a compressed hex form in which letters stand for repeat
/// counts, raw bytes and Base64.
/// </summary>
internal static class GlyphRegistry
{
    /// <summary>
    /// Hex (plain or compressed) or Base64 graphic data.
    /// </summary>
    public static GlyphKind getEncoding(string text)
    {
        // Null or empty text, and text with any character outside both hex alphabets, is reported
        // as Base64; both hex forms collapse to Hex.
        GlyphKind kind = ClassifyHexText(text);
        return kind == GlyphKind.Invalid ? GlyphKind.Base64 : GlyphKind.Hex;
    }

    /// <summary>
    /// The hex text of the image a Base64 block holds, as a one-item list; null when the text is
    /// not Base64.
    /// </summary>
    public static List<string> GetImagesUnicodesFromBase64String(string text)
    {
        byte[] data;
        try
        {
            // A decoding failure is the only signal used to decide that the text is not Base64.
            data = Convert.FromBase64String(text);
        }
        catch (FormatException)
        {
            return null;
        }
        // Passing the whole length as bytes per line puts every byte in one line. Math.Max keeps
        // the step positive, so empty input gives a list holding one empty string.
        return new List<string> { string.Concat(ToHexLines(data, Math.Max(1, data.Length)).ToArray()) };
    }

    /// <summary>
    /// Digits and A-F or a-f alone give PlainHex. Any of G-Y, g-z, comma, '!' or ':' makes the text
    /// CompressedHex, and any other character, whitespace included, makes it Invalid. Example:
    /// "00FF" is plain, "I0FF" is compressed, and "00 FF" is invalid.
    /// </summary>
    public static GlyphKind ClassifyHexText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return GlyphKind.Invalid;
        }
        bool compressed = false;
        for (int index = 0; index < text.Length; index++)
        {
            char current = text[index];
            if (current < '0' || current > '9')
            {
                if (current < 'A' || current > 'F')
                {
                    if (current < 'a' || current > 'f')
                    {
                        if (current >= 'G' && current <= 'Y' || (current >= 'g' && current <= 'z' || (current == ',' || current == '!' || current == ':')))
                        {
                            compressed = true;
                        }
                        else
                        {
                            return GlyphKind.Invalid;
                        }
                    }
                }
            }
        }
        if (!compressed)
        {
            return GlyphKind.PlainHex;
        }
        return GlyphKind.CompressedHex;
    }

    /// <summary>
    /// Maps the count letters: G to Y give 1 to 19, and g to z give 20, 40 and so on up to 400;
    /// every other character gives -1. Example: 'I' is 3 and 'h' is 40.
    /// </summary>
    public static int HexDigitValue(char value)
    {
        if (value >= 'G' && value <= 'Y')
        {
            return value - 71 + 1;
        }
        if (value >= 'g' && value <= 'z')
        {
            return (value - 103 + 1) * 20;
        }
        return -1;
    }

    /// <summary>
    /// Rebuilds rows of exactly bytesPerRow*2 hex characters from compressed text. Adjacent count
    /// letters add up and apply to the next character, ',' ends a row padded with '0', '!' ends it
    /// padded with 'F', and ':' repeats the last finished row. Example with bytesPerRow 2: "H0,!:"
    /// gives "0000", "FFFF", "FFFF".
    /// </summary>
    public static List<string> ExpandRepeated(string text, int bytesPerRow)
    {
        // A non-positive row size switches to ExpandLetters, which does not split the text into
        // rows.
        if (bytesPerRow <= 0)
        {
            return GlyphRegistry.ExpandLetters(text);
        }
        int index;
        int width = bytesPerRow * 2;
        List<string> items = new List<string>();
        // Holds the last row FlushRow produced; a ':' seen before any row adds a row of zeros
        // instead.
        string current = null;
        StringBuilder builder = new StringBuilder();

        void FlushRow()
        {
            // Every row comes out exactly width characters long: short rows are padded with '0'.
            while (builder.Length < width)
            {
                builder.Append('0');
            }
            if (builder.Length > width)
            {
                builder.Length = width;
            }
            current = builder.ToString();
            items.Add(current);
            builder.Clear();
        }

        index = 0;
        while (index < text.Length)
        {
            char letter = text[index];
            if (letter == ':')
            {
                // The repeated row is added as it stands, and characters already in the builder
                // stay there for the next row.
                if (current != null)
                {
                    items.Add(current);
                }
                else
                {
                    items.Add(new string('0', width));
                }
                index++;
                continue;
            }
            if (letter == ',')
            {
                FlushRow();
                index++;
                continue;
            }
            if (letter == '!')
            {
                while (builder.Length < width)
                {
                    builder.Append('F');
                }
                FlushRow();
                index++;
                continue;
            }
            int count;
            int value = GlyphRegistry.HexDigitValue(letter);
            if (value > 0)
            {
                count = value;
                index++;
                // Example: "hIA" sums 40 + 3 and appends 43 'A' characters.
                for (; index < text.Length && GlyphRegistry.HexDigitValue(text[index]) > 0; index++)
                {
                    count += GlyphRegistry.HexDigitValue(text[index]);
                }
                // Count letters at the very end of the text are dropped without output.
                if (index < text.Length)
                {
                    // Repeated and plain characters are uppercased, so rows come out in upper-case
                    // hex.
                    char repeated = char.ToUpperInvariant(text[index]);
                    builder.Append(repeated, count);
                    index++;
                }
            }
            else
            {
                builder.Append(char.ToUpperInvariant(letter));
                index++;
            }
            // A row ends when it is full; characters past its width start the next row.
            while (builder.Length >= width)
            {
                // Overflow is carried into the next row, so one long run can fill several rows.
                // With width 4, "K0" (5 zeros) yields "0000" and leaves "0" in the builder.
                string rest = builder.ToString(width, builder.Length - width);
                builder.Length = width;
                FlushRow();
                builder.Append(rest);
            }
        }
        // A partial last row without a closing ',' is still emitted, padded with zeros.
        if (builder.Length > 0)
        {
            FlushRow();
        }
        return items;
    }

    /// <summary>
    /// Expands count letters into one unbroken string, returned as a one-item list; ',', '!' and
    /// ':' are kept as plain characters rather than treated as row markers.
    /// </summary>
    public static List<string> ExpandLetters(string text)
    {
        int index;
        StringBuilder result = new StringBuilder();
        index = 0;
        while (index < text.Length)
        {
            int count;
            char letter = text[index];
            int value = GlyphRegistry.HexDigitValue(letter);
            if (value > 0)
            {
                count = value;
                index++;
                for (; index < text.Length && GlyphRegistry.HexDigitValue(text[index]) > 0; index++)
                {
                    count += GlyphRegistry.HexDigitValue(text[index]);
                }
                char repeated = char.ToUpperInvariant(text[index]);
                result.Append(repeated, count);
                index++;
            }
            else
            {
                result.Append(char.ToUpperInvariant(letter));
                index++;
            }
        }
        return new List<string>() { result.ToString() };
    }

    /// <summary>
    /// Reverses ExpandRepeated. Each line is uppercased and compressed, a line whose compressed
    /// form equals the last one written becomes ':', and every other line is followed by ','.
    /// Example: "0A", "0A", "12" gives "0A,:12,".
    /// </summary>
    public static string CompressRuns(List<string> lines)
    {
        StringBuilder result = new StringBuilder();
        string previous = null;
        foreach (string line in lines)
        {
            string compressed = GlyphRegistry.CompressLine(line.ToUpperInvariant());
            // previous changes only when a line is written out, so a run of equal lines becomes
            // one line followed by a string of ':'.
            if (compressed == previous)
            {
                result.Append(':');
                continue;
            }
            result.Append(compressed);
            result.Append(',');
            previous = compressed;
        }
        return result.ToString();
    }

    /// <summary>
    /// Run-length codes the line, then replaces a trailing run of '0' with ','; failing that, it
    /// replaces a trailing run of 'F' with '!'. Example: "000F" becomes "I0F" and then "I0!".
    /// </summary>
    private static string CompressLine(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return string.Empty;
        }
        StringBuilder result = new StringBuilder();
        int index = 0;
        while (index < line.Length)
        {
            char current = line[index];
            int run = 1;
            while (index + run < line.Length && line[index + run] == current)
            {
                run++;
            }
            if (run == 1)
            {
                result.Append(current);
            }
            else
            {
                result.Append(GlyphRegistry.RunLengthCode(run));
                result.Append(current);
            }
            index = index + run;
        }
        // The '0' pass runs first. When it fires, its result ends in ',', so the 'F' pass finds no
        // trailing 'F' and leaves that result unchanged.
        return GlyphRegistry.CompressTrailing(GlyphRegistry.CompressTrailing(result.ToString(), '0', ','), 'F', '!');
    }

    /// <summary>
    /// Emits lower-case letters for multiples of 20 and one upper-case letter for a remainder of 1
    /// to 19, which HexDigitValue sums back. Example: 45 gives "hK" (40 + 5), and 401 gives "zG".
    /// </summary>
    private static string RunLengthCode(int count)
    {
        int multiple;
        if (count <= 0)
        {
            return string.Empty;
        }
        StringBuilder result = new StringBuilder();
        // The multiple is capped at 20, so counts over 400 emit several 'z' letters before the
        // remainder.
        for (; count >= 20; count = count - multiple * 20)
        {
            multiple = Math.Min(count / 20, 20);
            result.Append((char)(103 + multiple - 1));
        }
        if (count > 0)
        {
            result.Append((char)(71 + count - 1));
        }
        return result.ToString();
    }

    /// <summary>
    /// Expands the text and counts the filler characters at its end. Text with no trailing filler
    /// comes back unchanged, text made only of filler becomes the terminator alone, and otherwise
    /// the rest is re-encoded and the terminator appended.
    /// </summary>
    private static string CompressTrailing(string text, char filler, char terminator)
    {
        int index, run;
        string prefix;
        StringBuilder result;
        string expanded;
        int trailing, position;
        StringBuilder expander = new StringBuilder();
        index = 0;
        int count;
        char current;
        while (index < text.Length)
        {
            // Run codes are expanded first, so a trailing run written as a count letter is
            // measured at its real length.
            int value = GlyphRegistry.HexDigitValue(text[index]);
            if (value > 0)
            {
                count = value;
                index++;
                for (; index < text.Length && GlyphRegistry.HexDigitValue(text[index]) > 0; index++)
                {
                    count += GlyphRegistry.HexDigitValue(text[index]);
                }
                if (index < text.Length)
                {
                    expander.Append(text[index], count);
                    index++;
                }
            }
            else
            {
                expander.Append(text[index]);
                index++;
            }
        }
        expanded = expander.ToString();
        trailing = 0;
        for (position = expanded.Length - 1; position >= 0 && expanded[position] == filler; position--)
        {
            trailing++;
        }
        if (trailing == 0)
        {
            return text;
        }
        prefix = expanded.Substring(0, expanded.Length - trailing);
        if (string.IsNullOrEmpty(prefix))
        {
            return terminator.ToString();
        }
        result = new StringBuilder();
        index = 0;
        while (index < prefix.Length)
        {
            current = prefix[index];
            run = 1;
            while (index + run < prefix.Length && prefix[index + run] == current)
            {
                run++;
            }
            if (run == 1)
            {
                result.Append(current);
            }
            else
            {
                result.Append(GlyphRegistry.RunLengthCode(run));
                result.Append(current);
            }
            index = index + run;
        }
        result.Append(terminator);
        return result.ToString();
    }

    /// <summary>
    /// Reads each line as consecutive two-character hex pairs. An odd last character in a line is
    /// ignored, and a non-hex pair makes Convert.ToByte throw. Example: "0AF" gives one byte, 0x0A.
    /// </summary>
    public static byte[] ToBytes(List<string> lines)
    {
        List<byte> bytes = new List<byte>();
        foreach (string line in lines)
        {
            for (int index = 0; index < line.Length - 1; index += 2)
            {
                bytes.Add(Convert.ToByte(line.Substring(index, 2), 16));
            }
        }
        return bytes.ToArray();
    }

    /// <summary>
    /// Splits data into lines of bytesPerLine bytes, with a shorter last line; bytesPerLine must be
    /// positive for start to advance. Example: 5 bytes at 2 per line give lines of 2, 2 and 1
    /// bytes.
    /// </summary>
    public static List<string> ToHexLines(byte[] data, int bytesPerLine)
    {
        int start, index;
        List<string> lines = new List<string>();
        for (start = 0; start < data.Length; start = start + bytesPerLine)
        {
            int count = Math.Min(bytesPerLine, data.Length - start);
            StringBuilder line = new StringBuilder(count * 2);
            for (index = 0; index < count; index++)
            {
                // Each byte is formatted with a format string taken from the string table.
                line.Append(data[start + index].ToString(StringTable.Get(-1374005724)));
            }
            lines.Add(line.ToString());
        }
        return lines;
    }
}

/// <summary>
/// Checks the code, then builds bar patterns for a start, one per character, an 8-bit check pair
/// and a stop, and stores the check characters as the checksum.
/// </summary>
internal sealed class PlesseySymbol : BarcodeBase3
{
    /// <summary>
    /// Sixteen bar patterns indexed by a character's position in the alphabet used in Encode; the
    /// same table turns the check patterns back into characters.
    /// </summary>
    private string[] patterns = new string[] { StringTable.Get(-1373942994), StringTable.Get(-1373943591), StringTable.Get(-1373943608), StringTable.Get(-1373943557), StringTable.Get(-1373943574), StringTable.Get(-1373943659), StringTable.Get(-1373943676), StringTable.Get(-1373943625), StringTable.Get(-1373943642), StringTable.Get(-1373943727), StringTable.Get(-1373943744), StringTable.Get(-1373943693), StringTable.Get(-1373943710), StringTable.Get(-1373943699), StringTable.Get(-1373943780), StringTable.Get(-1373943793) };

    public PlesseySymbol()
    {
        // The border starts switched on, and the caption logic in Encode consults it.
        this.SetShowBorder(true);
    }

    private static string barStyle = StringTable.Get(-1373929891);

    private static string validCharacters = StringTable.Get(-1373943746);

    /// <summary>
    /// Checks run in order: empty code, characters not matching validCharacters, then length over
    /// 65. Encode is called only after base.Validate passes, so it receives a checked code here.
    /// </summary>
    internal override void Validate()
    {
        if (this.GetCode() == null || this.GetCode().Length == 0)
        {
            throw new BarcodeException(10000);
        }
        if (!BarcodeBase3.MatchesPattern(this.GetCode(), PlesseySymbol.validCharacters))
        {
            throw new BarcodeException(11000);
        }
        if (this.GetCode().Length > 65)
        {
            throw new BarcodeException(10000);
        }
        base.Validate();
        this.Encode();
    }

    /// <summary>
    /// Each code character adds its 4-bit value, low bit first, to a bit string. Dividing that by
    /// the 9-bit polynomial leaves 8 remainder bits, which become two extra check characters.
    /// </summary>
    protected void Encode()
    {
        int position;
        byte[] bits;
        int value, start, offset, first, second;
        string low, high;
        int bit;
        string characters = StringTable.Get(-1373943764);
        StringBuilder checkBits;
        byte[] polynomial = new byte[] { 1, 1, 1, 1, 0, 1, 0, 0, 1 };
        // Four bits per character plus eight zero bits for the remainder; the furthest XOR reaches
        // start + 8, which stays inside the array.
        bits = new byte[(this.GetCode().Length * 4) + 8];
        this.AddPattern(StringTable.Get(-1373943693), PlesseySymbol.barStyle);
        for (position = 0; position < this.GetCode().Length; position++)
        {
            // IndexOf gives both the bit value and the pattern index, and relies on Validate
            // having restricted the characters.
            value = characters.IndexOf(this.GetCode()[position]);
            this.AddPattern(this.patterns[value], PlesseySymbol.barStyle);
            // Example: value 5 stores the bits 1, 0, 1, 0.
            bits[position * 4] = (byte)(value & 1);
            bits[(position * 4) + 1] = (byte)((value >> 1) & 1);
            bits[(position * 4) + 2] = (byte)((value >> 2) & 1);
            bits[(position * 4) + 3] = (byte)((value >> 3) & 1);
        }
        // Long division over GF(2): each set data bit XORs the nine polynomial bits in from its
        // position, which clears that bit because the polynomial starts with 1.
        for (start = 0; start < 4 * this.GetCode().Length; start++)
        {
            if (bits[start] != 0)
            {
                for (offset = 0; offset < 9; offset++)
                {
                    bits[start + offset] ^= polynomial[offset];
                }
            }
        }
        checkBits = new StringBuilder();
        // Each of the 8 remainder bits, in order, appends one of two patterns from the string
        // table.
        for (bit = 0; bit < 8; bit++)
        {
            if (bits[(this.GetCode().Length * 4) + bit] == 0)
            {
                checkBits.Append(StringTable.Get(-1373943353));
            }
            else
            {
                checkBits.Append(StringTable.Get(-1373943348));
            }
        }
        string checkPattern = checkBits.ToString();
        // The check pattern is split into two 8-character halves, and each half is added as a bar
        // pattern.
        low = checkPattern.Substring(0, 8);
        this.AddPattern(low, PlesseySymbol.barStyle);
        high = checkPattern.Substring(8, 8);
        this.AddPattern(high, PlesseySymbol.barStyle);
        // Each half is matched against the pattern table to recover the check character it stands
        // for.
        for (first = 0; first < 16; first++)
        {
            if (this.patterns[first] == low)
            {
                low = characters[first].ToString();
                break;
            }
        }
        for (second = 0; second < 16; second++)
        {
            if (this.patterns[second] == high)
            {
                high = characters[second].ToString();
                break;
            }
        }
        this.SetChecksum(low + high);
        // The stop pattern uses its own style string instead of barStyle.
        this.AddPattern(StringTable.Get(-1373943307), StringTable.Get(-1373931570));
        // The check characters appear in the caption only when the symbol is both inverted and
        // bordered.
        if (this.GetShowCaption())
        {
            if (this.GetInverted() && this.GetShowBorder())
            {
                this.SetHumanReadableText(this.GetCode() + this.GetChecksum().ToString());
                return;
            }
            this.SetHumanReadableText(this.GetCode());
        }
    }
}

/// <summary>
/// Builds codewords for a symbol sized by Version, taking the layout from ReedSolomon.Compute and
/// using the base class's byte encoding and error correction.
/// </summary>
internal sealed class FallbackLayoutEncoder : Pdf417Symbol
{
    /// <summary>
    /// Sets the row count; values below 7 give fewer than one row and are rejected.
    /// </summary>
    internal int Version;

    protected override bool BuildCodewords()
    {
        int level;
        ReedSolomon.Layout layout;
        int index;
        // Example: Version 10 gives (110 + 16) / 17 - 4 = 3 rows, Version 7 gives 1 row, and
        // Version 6 gives 0.
        int rows = (((this.Version * 11) + 22 - 1 - 5) / 17) - 4;
        if (rows < 1)
        {
            throw new ArgumentException();
        }
        // Bracket codes in the text are expanded before layout, and 3 and the row count are passed
        // along with it.
        layout = ReedSolomon.Compute(Code128Encoder.ExpandBracketCodes(this.GetCode()), 3, (short)rows);
        int pad;
        // Data capacity is the grid minus the error-correction codewords. The first codeword
        // records this count, which after padding equals the number of codewords before error
        // correction, itself included.
        int dataCount = (rows * layout.Columns) - layout.EccCount;
        this.Codewords = new System.Collections.ArrayList();
        this.Codewords.Add(dataCount);
        this.Codewords.Add(920);
        string bits = layout.Bits;
        // Bits are grouped into bytes, most significant bit first, and a trailing partial byte is
        // dropped.
        int byteCount = bits.Length / 8;
        byte[] bytes = new byte[byteCount];
        for (index = 0; index < byteCount; index++)
        {
            bytes[index] = Convert.ToByte(bits.Substring(index * 8, 8), 2);
        }
        this.Codewords.AddRange(this.EncodeBytes(bytes));
        int eccCount, missing;
        int used = this.Codewords.Count;
        eccCount = layout.EccCount;
        // Finds the level whose 2^(level+1) equals the error-correction count; for example, 8
        // codewords give level 2. With no match, the loop leaves level at 9.
        level = 0;
        for (; level <= 8; level++)
        {
            if (((int)Math.Pow(2, level + 1)) == eccCount)
            {
                break;
            }
        }
        this.SetSecurityLevel((SecurityLevel)level);
        this.RowCount = rows;
        this.ColumnCount = layout.Columns;
        this.GetAttributes().Add(StringTable.Get(-1373929841), this.RowCount);
        this.GetAttributes().Add(StringTable.Get(-1373929821), this.ColumnCount);
        // Grids over 928 cells fail here, before padding and error correction are added.
        if (this.ColumnCount * this.RowCount > 928)
        {
            return false;
        }
        // Pads with 900 until the data part reaches dataCount; when the encoded data already
        // exceeds it, nothing is added.
        missing = dataCount - used;
        if (missing > 0)
        {
            for (pad = 0; pad < missing; pad++)
            {
                this.Codewords.Add(900);
            }
        }
        int[] data = (int[])this.Codewords.ToArray(typeof(int));
        // Error correction is computed over the padded data, the length codeword included, and
        // appended after it.
        this.Codewords.AddRange(this.ComputeErrorCorrection(data, Pdf417Symbol.ErrorCoefficients, eccCount, level));
        return true;
    }
}
