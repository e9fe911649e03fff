/*
 * Holds a set of internal helpers that do not depend on each other except in the matrix code.
 * ExifReader walks a JPEG stream to its APP1 segment and records where each IFD entry sits in a
 * shared tag-offset table. It then decodes every known tag into a string dictionary.
 * HotSpotXmlHelper moves the common HotSpot properties to and from XML attributes, and
 * NameGenerator produces hyphen-free GUID strings. Matrix wraps a jagged double array; its Solve,
 * Inverse and Determinant methods build an LuDecomposition, which factors a private clone and
 * answers from that factor. WatermarkSettings and CacheEntry are small holders of constant data
 * and of cached bytes or text.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Web;

namespace Neodynamic.WebControls.ImageDraw
{


    #region interfaces and Helpers

    /// <summary>
    /// Keeps byte arrays that become strings at run time, plus two padding sizes. Only TrialName
    /// and TrialBlackName have decoding helpers here; ShortTrialName and PoweredByText must be
    /// decoded by their callers.
    /// </summary>
    sealed class WatermarkSettings
    {
        public static readonly byte[] TrialName = { 0x54, 0x72, 0x69, 0x61, 0x6C };

        public static readonly byte[] TrialBlackName = { 0x41, 0x72, 0x69, 0x61, 0x6C, 0x20, 0x42, 0x6C, 0x61, 0x63, 0x6B };

        public static readonly byte[] ShortTrialName = { 0x41, 0x72, 0x69, 0x61, 0x6C };

        public static readonly byte[] PoweredByText = new byte[] {
	                0x50,
	                0x6F,
	                0x77,
	                0x65,
	                0x72,
	                0x65,
	                0x64,
	                0x20,
	                0x62,
	                0x79,
	                0x20,
	                0x49,
	                0x6D,
	                0x61,
	                0x67,
	                0x65,
	                0x44,
	                0x72,
	                0x61,
	                0x77
            };

        public static readonly int LabelPaddingLarge = 18;

        public static readonly int LabelPaddingSmall = 8;
        public static string GetTrialName()
        {
            // ASCIIEncoding.UTF8 is the static Encoding.UTF8 reached through a derived type, so
            // the bytes are decoded as UTF-8. For bytes below 0x80 this gives the same text as
            // ASCII.
            return ASCIIEncoding.UTF8.GetString(TrialName);
        }

        public static string GetTrialBlackName()
        {
            return ASCIIEncoding.UTF8.GetString(TrialBlackName);
        }
    }

    #region Exif

    /// <summary>
    /// Reads JPEG EXIF metadata in two passes. ReadDirectory first records, for each IFD entry, the
    /// stream position of its tag. TryReadTagValue later seeks back to each recorded entry and
    /// decodes its value. The base BinaryReader is only used for raw bytes; every multi-byte value
    /// goes through the To* helpers so the file's byte order is honoured.
    /// </summary>
    sealed class ExifReader : BinaryReader
    {

        /// <summary>
        /// Absolute stream position of the TIFF header, just after "Exif" and its two zero bytes.
        /// Every IFD offset and data offset in the EXIF block is relative to this position.
        /// </summary>
        long baseOffset;
        /// <summary>
        /// Byte order of the TIFF data, taken from its "II" mark. It starts false because the JPEG
        /// markers read before the TIFF header are always big-endian.
        /// </summary>
        bool isLittleEndian;
        /// <summary>
        /// Maps a tag id to the absolute position of its 12-byte IFD entry. One table is shared by
        /// IFD0, the Exif sub-IFD and the GPS IFD, so a tag id seen in a later directory overwrites
        /// the earlier position.
        /// </summary>
        Dictionary<ushort, long> tagOffsets;

        public ExifReader(Stream input)
            : base(input)
        {

        }


        /// <summary>
        /// Reads count bytes at an offset relative to the TIFF header and then restores the stream
        /// position. A caller in the middle of parsing an entry therefore keeps its cursor.
        /// </summary>
        private byte[] ReadBytesAt(ushort offset, int count)
        {
            long position = BaseStream.Position;
            BaseStream.Seek(offset + baseOffset, SeekOrigin.Begin);
            var bytes = ReadBytes(count);
            BaseStream.Position = position;

            return bytes;
        }

        /// <summary>
        /// Reverses the buffer in place when the file order differs from the machine order, so the
        /// caller's array is changed. For example, big-endian bytes 00 00 00 2A on a little-endian
        /// machine become 2A 00 00 00 and decode to 42. The same in-place reversal is used by every
        /// To* helper below.
        /// </summary>
        private uint ToUInt32(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToUInt32(data, 0);
        }

        private int ToInt32(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToInt32(data, 0);
        }

        private double ToDouble(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToDouble(data, 0);
        }

        private float ToSingle(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToSingle(data, 0);
        }

        private short ToInt16(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToInt16(data, 0);
        }

        private sbyte ToSByte(byte[] data)
        {
            return (sbyte)(data[0] - 255);
        }

        private ushort ToUInt16(byte[] data)
        {
            if (isLittleEndian != (BitConverter.IsLittleEndian))
            {
                Array.Reverse(data);
            }
            return BitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// Reads the next four bytes and converts them with the file's byte order; before the TIFF
        /// header is parsed this is big-endian.
        /// </summary>
        private uint ReadUInt32Value()
        {
            return ToUInt32(ReadBytes(4));
        }

        private string ReadAsciiString(int count)
        {
            return Encoding.ASCII.GetString(ReadBytes(count));
        }

        /// <summary>
        /// Reads the next two bytes in the current byte order. ReadExifTags uses it for JPEG marker
        /// lengths (big-endian) and later for IFD fields.
        /// </summary>
        private ushort ReadUInt16Value()
        {
            return ToUInt16(ReadBytes(2));
        }

        /// <summary>
        /// An EXIF rational is eight bytes: an unsigned numerator followed by an unsigned
        /// denominator, each in file byte order. Numerator 72 and denominator 1 give 72.0. A zero
        /// denominator does not throw, because double division gives infinity or NaN.
        /// </summary>
        private double ToRational(byte[] data)
        {
            byte[] numeratorBytes = new byte[4];
            byte[] denominatorBytes = new byte[4];
            Array.Copy(data, numeratorBytes, 4);
            Array.Copy(data, 4, denominatorBytes, 0, 4);

            uint numerator = ToUInt32(numeratorBytes);
            uint denominator = ToUInt32(denominatorBytes);

            return (double)numerator / (double)denominator;
        }

        /// <summary>
        /// Works like ToRational, but both halves are signed. For example, -1 over 3 gives about
        /// -0.333.
        /// </summary>
        private double ToSRational(byte[] data)
        {
            byte[] numeratorBytes = new byte[4];
            byte[] denominatorBytes = new byte[4];
            Array.Copy(data, numeratorBytes, 4);
            Array.Copy(data, 4, denominatorBytes, 0, 4);

            int numerator = ToInt32(numeratorBytes);
            int denominator = ToInt32(denominatorBytes);

            return (double)numerator / (double)denominator;
        }

        /// <summary>
        /// Returns the byte size of one component of an EXIF data type; ReadTagData multiplies it
        /// by the entry's count. Unknown types return 0, which makes the data length 0, so the four
        /// inline value bytes are returned unchanged.
        /// </summary>
        private byte GetComponentSize(ushort type)
        {
            ushort dataType = type;

            if (dataType == (ushort)ExifTypes.Byte || (dataType == (ushort)ExifTypes.Ascii) || (dataType == (ushort)ExifTypes.SByte) || (dataType == (ushort)ExifTypes.Undefined))
            {
                // 8-bit (1 byte) IFD components
                return 1;
            }
            else if (dataType == (ushort)ExifTypes.Short || (dataType == (ushort)ExifTypes.SShort))
            {
                // 16-bit (2-byte) IFD components
                return 2;
            }
            else if (dataType == (ushort)ExifTypes.Long || (dataType == (ushort)ExifTypes.SLong) || (dataType == (ushort)ExifTypes.Float))
            {
                // 32-bit (4-byte) IFD components
                return 4;
            }
            else if (dataType == (ushort)ExifTypes.Rational || (dataType == (ushort)ExifTypes.SRational) || (dataType == (ushort)ExifTypes.Double))
            {
                // 64-bit (8-byte) IFD components
                return 8;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Returns a tag-to-text map, or null when the stream is not a JPEG with a well-formed EXIF
        /// APP1 segment, has no Exif sub-IFD pointer, or throws anywhere while being parsed. The
        /// reads follow the file layout in order: SOI, skipped segments, APP1 header, TIFF header,
        /// IFD0, Exif sub-IFD and the optional GPS IFD.
        /// </summary>
        internal Dictionary<ExifTags, string> ReadExifTags()
        {
            // JPEG markers and segment lengths are big-endian, so this is reset before the first
            // read even if an earlier call switched it to little-endian.
            isLittleEndian = false;



            try
            {
                // A JPEG must begin with the start-of-image marker FF D8.
                if (ReadUInt16Value() != 0xffd8)
                    return null;

                byte marker = 0;
                byte prefix;
                // Each segment starts with 0xFF and a marker byte. Segments other than APP1 (0xE1)
                // are skipped using their length field. That length counts its own two bytes, so
                // the seek moves length - 2 past it. The loop also ends when a byte is not 0xFF.
                while ((prefix = ReadByte()) == 0xff && (marker = ReadByte()) != 0xe1)
                {
                    ushort segmentLength = ReadUInt16Value();
                    BaseStream.Seek(segmentLength - 2, SeekOrigin.Current);
                }

                // Reached either by finding APP1 or by losing marker sync; only the first case
                // continues.
                if (prefix != 0xff || marker != 0xe1)
                    return null;

                // The APP1 length is not needed, because the IFDs are located by offsets from the
                // TIFF header.
                ReadUInt16Value();

                if (ReadAsciiString(4) != "Exif")
                    return null;

                // The "Exif" identifier is followed by two zero bytes; anything else is rejected.
                if (ReadUInt16Value() != 0)
                    return null;

                baseOffset = BaseStream.Position;


                // "II" selects little-endian. Any other pair, normally "MM", leaves big-endian in
                // place for all later reads.
                isLittleEndian = ReadAsciiString(2) == "II";

                // The TIFF magic number 42 is read in the byte order just chosen, so a wrong
                // byte-order mark fails here.
                if (ReadUInt16Value() != 42)
                    return null;

                // The offset is relative to baseOffset. For example, offset 8 puts IFD0 directly
                // after the 8-byte TIFF header.
                uint firstDirectoryOffset = ReadUInt32Value();
                BaseStream.Position = firstDirectoryOffset + baseOffset;

                ReadDirectory();




                var exifOffset = default(uint);
                // TryReadTagValue moves the stream to the tag's entry. The position is therefore
                // set again explicitly on the next line rather than relying on where ReadDirectory
                // stopped.
                if (!this.TryReadTagValue<uint>((ushort)ExifTags.SubIFDOffset, out exifOffset))
                    return null;

                var gpsOffset = default(uint);
                BaseStream.Position = exifOffset + baseOffset;
                ReadDirectory();

                // The GPS pointer is found in the shared table whichever directory held it. A
                // missing GPS IFD is not an error.
                if (this.TryReadTagValue<uint>((ushort)ExifTags.GPSInfo, out gpsOffset))
                {
                    BaseStream.Position = gpsOffset + baseOffset;
                    ReadDirectory();
                }



                Dictionary<ExifTags, string> tags = new Dictionary<ExifTags, string>();
                // Tries every ExifTags value against the collected offsets. Tags not present in
                // any directory, or with an unrecognised type, are left out. Each found value is
                // boxed and stored through ToString.
                foreach (ushort tag in Enum.GetValues(typeof(ExifTags)))
                {
                    object value;
                    if (this.TryReadTagValue<object>(tag, out value))
                        tags.Add((ExifTags)tag, value.ToString());
                }

                return tags;
            }
            catch
            {
                // Any failure, such as reading past the end of the stream or a bad cast, makes the
                // whole read return null rather than a partial map.
                return null;
            }



        }


        /// <summary>
        /// Reads the entry count and then records each entry's position without decoding its value.
        /// An entry is 12 bytes: tag (2), type (2), count (4) and value or offset (4). After the
        /// tag is read, position - 2 points back to the entry start, and a 10-byte skip reaches the
        /// next entry. The link to a following IFD is not read.
        /// </summary>
        private void ReadDirectory()
        {
            if (tagOffsets == null)
                tagOffsets = new Dictionary<ushort, long>();

            ushort entryCount = ReadUInt16Value();

            for (ushort index = 0; index < entryCount; index++)
            {
                ushort tag = ReadUInt16Value();
                tagOffsets[tag] = BaseStream.Position - 2;

                BaseStream.Seek(10, SeekOrigin.Current);
            }
        }

        /// <summary>
        /// Returns the raw value bytes for a recorded tag and moves the stream. The stored tag id
        /// is read again to confirm the offset still points at that entry. Values of four bytes or
        /// fewer are stored inline in the entry. For example, one Short gives length 2, and the
        /// four inline bytes are returned with the value in the first two. One Rational gives
        /// length 8, which is fetched from the data offset.
        /// </summary>
        private byte[] ReadTagData(ushort tag, out ushort type)
        {
            if (BaseStream == null || tagOffsets == null || !tagOffsets.ContainsKey(tag))
            {
                type = 0;
                return null;
            }

            long offset = tagOffsets[tag];
            BaseStream.Position = offset;
            ushort storedTag = ReadUInt16Value();
            if (storedTag != tag)
            {
                type = 0;
                return null;
            }

            type = ReadUInt16Value();
            uint count = ReadUInt32Value();

            byte[] valueBytes = ReadBytes(4);

            int length = (int)count * GetComponentSize(type);
            if (length > 4)
            {
                ushort dataOffset = ToUInt16(valueBytes);
                return ReadBytesAt(dataOffset, length);
            }
            else
                return valueBytes;

        }

        /// <summary>
        /// Forwards to TryReadTagValue with the enum converted to its numeric tag id.
        /// </summary>
        private bool TryGetTagValue<T>(ExifTags tag, out T value)
        {
            return this.TryReadTagValue<T>((ushort)tag, out value);
        }
        /// <summary>
        /// Decodes a tag according to the type stored in its entry, not according to T. Each result
        /// is boxed and then cast to T, so T must be the exact decoded type or object, otherwise an
        /// InvalidCastException is thrown. ReadExifTags always asks for object.
        /// </summary>
        private bool TryReadTagValue<T>(ushort tag, out T value)
        {
            ushort type;
            string text;
            int nullIndex;
            byte[] data = ReadTagData(tag, out type);
            if (data == null) {
				value = default(T);
                return false;
            }

            switch (type)
            {
                // Only the first byte is used, even when the count is larger than one.
                case (ushort)ExifTypes.Byte:
                    value = (T)(object)data[0];
                    return true;
                case (ushort)ExifTypes.Ascii:
                    // EXIF ASCII values end in a NUL byte, and any padding after the first NUL is
                    // cut off.
                    text = Encoding.ASCII.GetString(data);
                    nullIndex = text.IndexOf('\0');
                    if (nullIndex != -1)
                        text = text.Substring(0, nullIndex);

                    if (typeof(T) == typeof(DateTime))
                    {
                        value = (T)(object)text;
                        return true;
                    }
                    else
                    {
                        // ASCII string
                        value = (T)(object)text;

                    }

                    return true;
                // Only the first two bytes are copied into a fresh array, so the endian helper
                // reverses just those two. The inline block may hold a second value in bytes 2–3.
                case (ushort)ExifTypes.Short:
                    // 16-bit (2-byte) unsigned int
                    value = (T)(object)ToUInt16(new byte[] { data[0], data[1] });

                    return true;
                case (ushort)ExifTypes.Long:
                    // 32-bit (4-byte) unsigned int
                    value = (T)(object)ToUInt32(data);
                    return true;
                case (ushort)ExifTypes.Rational:
                    // 64-bit unsigned fraction
                    value = (T)(object)ToRational(data);
                    return true;
                case (ushort)ExifTypes.SByte:
                    value = (T)(object)ToSByte(data);
                    return true;
                case (ushort)ExifTypes.Undefined:
                    // 8-bit byte that can take any value depending on field purpose
                    value = (T)(object)ToUInt32(data);

                    return true;
                case (ushort)ExifTypes.SShort:
                    // 16-bit (2-byte) signed int
                    value = (T)(object)ToInt16(new byte[] { data[0], data[1] });

                    return true;
                case (ushort)ExifTypes.SLong:
                    // 32-bit (4-byte) signed int (2's complement notation), 
                    value = (T)(object)ToInt32(data);

                    return true;
                case (ushort)ExifTypes.SRational:
                    value = (T)(object)ToSRational(data);

                    return true;
                case (ushort)ExifTypes.Float:
                    value = (T)(object)ToSingle(data);

                    return true;
                case (ushort)ExifTypes.Double:

                    value = (T)(object)ToDouble(data);

                    return true;
                // Types outside the known set report not found, so ReadExifTags leaves such tags
                // out.
                default:
                    value = default(T);
                    return false;

            }
        }
    }

    #endregion

    #region HotSpotXmlHelper
    /// <summary>
    /// Serialises the properties shared by every HotSpot shape as attributes of one XML element.
    /// Shape-specific data is not handled here.
    /// </summary>
    sealed class HotSpotXmlHelper
    {
        /// <summary>
        /// NavigateUrl is URL-encoded so it survives as an attribute value, and ReadHotSpot decodes
        /// it again. HotSpotMode is written by enum name so that Enum.Parse can read it back.
        /// </summary>
        internal static void WriteHotSpot(XmlElement el, HotSpot hs)
        {
            el.SetAttribute("AccessKey", hs.AccessKey);
            el.SetAttribute("AlternateText", hs.AlternateText);
            el.SetAttribute("HotSpotMode", hs.HotSpotMode.ToString());
            el.SetAttribute("NavigateUrl", HttpUtility.UrlEncode(hs.NavigateUrl));
            el.SetAttribute("PostBackValue", hs.PostBackValue);
            el.SetAttribute("TabIndex", hs.TabIndex.ToString());
            el.SetAttribute("Target", hs.Target);
        }

        /// <summary>
        /// Expects every attribute written by WriteHotSpot. A missing attribute makes
        /// Attributes[...] return null and the Value access throw. TabIndex must fit in a 16-bit
        /// integer for Int16.Parse to succeed.
        /// </summary>
        internal static void ReadHotSpot(XmlNode el, HotSpot hs)
        {
            hs.AccessKey = el.Attributes["AccessKey"].Value;
            hs.AlternateText = el.Attributes["AlternateText"].Value;
            hs.HotSpotMode = (HotSpotMode)Enum.Parse(typeof(HotSpotMode), el.Attributes["HotSpotMode"].Value);
            hs.NavigateUrl = HttpUtility.UrlDecode(el.Attributes["NavigateUrl"].Value);
            hs.PostBackValue = el.Attributes["PostBackValue"].Value;
            hs.TabIndex = Int16.Parse(el.Attributes["TabIndex"].Value);
            hs.Target = el.Attributes["Target"].Value;
        }

        /// <summary>
        /// Maps an element name to an empty shape instance whose common properties can then be
        /// filled. Any other name returns null.
        /// </summary>
        internal static HotSpot CreateHotSpot(string nodeName)
        {
            if (nodeName == "CircleHotSpot")
                return new CircleHotSpot();
            else if (nodeName == "RectangleHotSpot")
                return new RectangleHotSpot();
            else if (nodeName == "PolygonHotSpot")
                return new PolygonHotSpot();

            return null;
        }

    }

    #endregion

    #region NameGenerator

    sealed class NameGenerator
    {
        /// <summary>
        /// The default GUID text is 36 characters with four hyphens. Upper-casing it and removing
        /// the hyphens leaves 32 hex digits, such as "3F2504E04F8941D39A0C0305E82C3301".
        /// </summary>
        internal static string GenerateCompactId()
        {
            return Guid.NewGuid().ToString().ToUpper().Replace("-", string.Empty);
        }

    }

    #endregion

    #region LU


    /// <summary>
    /// Factors a matrix as P·A = L·U using partial pivoting. The work is done column by column on a
    /// private clone, so the input is never changed. Determinant, GetL, GetU, GetPivot and Solve
    /// all read the finished factor and never refactor. Matrix.Solve and Matrix.Determinant create
    /// an instance for square matrices.
    /// </summary>
    sealed class LuDecomposition
    {
        /// <summary>
        /// Stores both factors in one matrix. Entries below the diagonal are the multipliers of L,
        /// whose diagonal of ones is implied. Entries on and above the diagonal are U.
        /// </summary>
        private Matrix lu;
        /// <summary>
        /// Plus or minus one, flipped on each row swap; it gives the sign of the permutation in
        /// Determinant.
        /// </summary>
        private int pivotSign;

        /// <summary>
        /// pivot[i] is the original row index that now sits at row i. It starts as the identity and
        /// is swapped together with the rows.
        /// </summary>
        private int[] pivot;

        /// <summary>
        /// Worked 2×2 example with A = [[1,2],[3,4]]. For column 0, |3| &gt; |1|, so the rows swap,
        /// pivot becomes [1,0], the sign becomes -1 and the multiplier is 1/3. For column 1, row 1
        /// becomes 2 - (1/3)·4 = 2/3. The result is U = [[3,4],[0,2/3]] and L = [[1,0],[1/3,1]].
        /// </summary>
        public LuDecomposition(Matrix matrix)
        {
            if (matrix == null)
            {
                throw new ArgumentNullException("Matrix");
            }

            lu = matrix.Clone();
            double[][] luData = lu.GetData();
            int i, j = 0;

            int m = matrix.GetRowCount();

            int p = matrix.GetColumnCount();
            pivot = new int[m];

            for (i = 0; i < m; i++)
            {
                pivot[i] = i;
            }

            pivotSign = 1;

            double[] row;

            double sum = 0;
            int k, l;
            double temp;

            var column = new double[m];


            // Outer loop.
            for (j = 0; j < p; j++)
            {
                // Copying column j into a contiguous array makes the dot products below walk two
                // plain arrays instead of jumping between rows.
                for (i = 0; i < m; i++)
                {
                    column[i] = luData[i][j];
                }

                for (i = 0; i < m; i++)
                {
                    row = luData[i];



                    // Most of the time is spent in the following dot product.
                    var kmax = System.Math.Min(i, j);
                    sum = 0.0;
                    for (k = 0; k < kmax; k++)
                    {
                        sum = sum + row[k] * column[k];

                    }

                    luData[i][j] -= sum;

                    // The updated value is written back to the cached column, so the pivot search
                    // below compares finished values.
                    column[i] = luData[i][j];
                }

                // Find pivot and exchange if necessary.

                l = j;
                // Picks the row at or below j whose entry in column j has the largest magnitude.
                // Ties keep the earlier row, which limits growth of the multipliers.
                for (i = j + 1; i < m; i++)
                {
                    if (Math.Abs(column[i]) > Math.Abs(column[l]))
                    {
                        l = i;
                    }
                }
                if (l != j)
                {
                    // Whole rows are swapped, including multipliers already stored in earlier
                    // columns, so L stays consistent with the permuted row order.
                    for (k = 0; k < p; k++)
                    {
                        temp = luData[l][k];
                        luData[l][k] = luData[j][k];
                        luData[j][k] = temp;
                    }
                    int swap = pivot[l];
                    pivot[l] = pivot[j];
                    pivot[j] = swap;
                    pivotSign = -pivotSign;
                }

                // Compute multipliers.

                if (j < m & luData[j][j] != 0.0)
                {
                    for (i = j + 1; i < m; i++)
                    {
                        // An exact-zero pivot skips the division. Such a column leaves a zero on
                        // U's diagonal, which IsNonsingular and Solve then detect.
                        luData[i][j] /= luData[j][j];
                    }
                }
            }
        }

        /// <summary>
        /// Checks U's diagonal for exact zeros only. A nearly singular matrix with tiny pivots
        /// still counts as nonsingular.
        /// </summary>
        public Boolean IsNonsingular()
        {
            int j;
            for (j = 0; j < lu.GetColumnCount(); j++)
            {
                if (lu.GetValue(j, j) == 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// The determinant is pivotSign times the product of U's diagonal. In the 2×2 example this
        /// is -1 · 3 · 2/3 = -2, which matches 1·4 - 2·3.
        /// </summary>
        public double Determinant()
        {
            if (lu.GetRowCount() != lu.GetColumnCount())
            {
                throw new ArgumentException("Matrix must be square.");
            }
            double determinant = pivotSign;
            int i;
            for (i = 0; i < lu.GetColumnCount(); i++)
            {
                determinant *= lu.GetValue(i, i);
            }
            return determinant;
        }

        /// <summary>
        /// Rebuilds L from the stored multipliers, with ones on the diagonal and zeros above it.
        /// The result is a new matrix, so changes to it do not affect the factor.
        /// </summary>
        public Matrix GetL()
        {
            int i, j;
            Matrix L;

            int m = lu.GetRowCount();
            int p = lu.GetColumnCount();
            L = new Matrix(m, p);

            var X = L.GetData();
            var luData = lu.GetData();
            for (i = 0; i < m; i++)
            {
                for (j = 0; j < p; j++)
                {
                    if (i > j)
                    {
                        X[i][j] = luData[i][j];
                    }
                    else if (i == j)
                    {
                        X[i][j] = 1.0;
                    }
                    else
                    {
                        X[i][j] = 0.0;
                    }
                }
            }
            return L;
        }

        /// <summary>
        /// Copies the diagonal and the entries above it into a new matrix, with zeros below. In the
        /// example this gives [[3,4],[0,2/3]].
        /// </summary>
        public Matrix GetU()
        {
            int i, j;
            Matrix U;

            int m = lu.GetRowCount();
            int p = lu.GetColumnCount();
            U = new Matrix(m, p);

            var X = U.GetData();
            var luData = lu.GetData();
            for (i = 0; i < m; i++)
            {
                for (j = 0; j < p; j++)
                {
                    if (i <= j)
                    {
                        X[i][j] = luData[i][j];
                    }
                    else
                    {
                        X[i][j] = 0.0;
                    }
                }
            }
            return U;
        }

        /// <summary>
        /// Returns the row permutation as doubles. For example, [1,0] means original row 1 is now
        /// first.
        /// </summary>
        public double[] GetPivot()
        {
            int m = lu.GetRowCount();
            var p = new double[m];
            for (int i = 0; i < m; i++)
            {
                p[i] = (double)pivot[i];
            }

            return p;
        }


        /// <summary>
        /// Solves A·X = B for every column of B at once. The steps are permuting B's rows by pivot,
        /// forward substitution with the unit L (no division is needed) and back substitution
        /// dividing by U's diagonal. B itself is not changed. Example with A from the constructor
        /// comment and B = [[5],[6]]: the permuted rows are [6,5], forward substitution gives 5 -
        /// 6/3 = 3, and back substitution gives 3/(2/3) = 4.5 and (6 - 4.5·4)/3 = -4.
        /// </summary>
        public Matrix Solve(Matrix B)
        {

            // Copy right hand side with pivoting

            if (B == null)
                throw new ArgumentNullException("B");

            if (B.GetRowCount() != lu.GetRowCount())
                throw new System.ArgumentException("Matrix row dimensions must agree.", "B");

            if (!IsNonsingular())
                throw new InvalidOperationException("Matrix is singular.");

            int i, j, k;
            Matrix X;

            int m = B.GetColumnCount();
            // Selecting rows in pivot order is how the permutation is applied; it also gives a
            // fresh copy that the substitutions can overwrite.
            X = B.GetSubMatrix(pivot, 0, m - 1);
            int n = lu.GetColumnCount();

            var Data = X.GetData();
            var luData = lu.GetData();
            // Solve L*Y = B(piv,:)
            for (k = 0; k < n; k++)
            {
                for (i = k + 1; i < n; i++)
                {
                    for (j = 0; j < m; j++)
                    {
                        Data[i][j] -= Data[k][j] * luData[i][k];
                    }
                }
            }

            // Solve U*X = Y;
            for (k = n - 1; k >= 0; k--)
            {
                for (j = 0; j < m; j++)
                {
                    // Divides row k by its U pivot, then removes its contribution from the rows
                    // above before moving up to row k-1.
                    Data[k][j] /= luData[k][k];
                }
                for (i = 0; i < k; i++)
                {
                    for (j = 0; j < m; j++)
                    {
                        Data[i][j] -= Data[k][j] * luData[i][k];
                    }
                }
            }

            return X;
        }
    }

    #endregion

    #region Matrix

    /// <summary>
    ///     Represents a simple matrix object.
    /// </summary>
    /// 
    /// <remarks>
    ///   This class works like a wrap to a <see cref="double"/>[][] object.</remarks>
    [System.Reflection.DefaultMember("Item")]
    sealed class Matrix
    {

        #region Private Members
        /// <summary>
        /// One shared generator, created once in the static constructor, is used by every
        /// CreateRandom call.
        /// </summary>
        private static Random randomGenerator;
        /// <summary>
        ///     Internal matrix data.
        /// </summary>
        private double[][] data;

        /// <summary>
        ///     Number of rows in the matrix.
        /// </summary>
        private int rowCount;

        /// <summary>
        ///     Number of columns in the matrix.
        /// </summary>
        private int columnCount;
        #endregion

        #region Constructor & Operators declaration

        static Matrix()
        {
            randomGenerator = new Random();
        }

        /// <summary>
        ///     Constructs a new Matrix object.
        /// </summary>
        /// 
        /// <param name="rows">Row count.</param>
        /// <param name="cols">Columns count.</param>
        /// 
        public Matrix(int rows, int cols)
        {
            rowCount = rows; columnCount = cols;

            data = new double[rows][];

            for (int i = 0; i < rows; i++)
            {
                data[i] = new double[cols];
            }
        }


        /// <summary>
        /// Zero-fills the matrix and then writes value to data[j][j] for each row index j. With
        /// value 1 and equal sizes this gives the identity.
        /// </summary>
        public Matrix(int rows, int cols, double value)
        {
            rowCount = rows; columnCount = cols;

            data = new double[rows][];

            for (int i = 0; i < rows; i++)
            {
                data[i] = new double[cols];
            }

            for (int j = 0; j < rows; j++)
            {
                data[j][j] = value;
            }

        }

        /// <summary>
        ///     Constructs a new Matrix object.
        /// </summary>
        /// 
        /// <param name="matrix">Matrix data.</param>
        /// 
        public Matrix(double[][] matrix)
        {
            // Takes the row lengths from the first row, so an empty outer array throws before the
            // length check. Rows of different lengths are rejected.
            rowCount = matrix.Length; columnCount = matrix[0].Length;

            for (int i = 0; i < rowCount; i++)
            {
                if (matrix[i].Length != columnCount)
                {
                    throw new ArgumentException("All columns must have the same length.");
                }
            }

            // The caller's array is kept rather than copied, so later writes through either
            // reference affect this matrix.
            data = matrix;
        }

        public override bool Equals(object obj)
        {
            return AreEqual(this, (Matrix)obj);
        }



        /// <summary>
        ///     Compare two matrices.
        /// </summary>
        ///
        /// <param name="left">Matrix object.</param>
        /// <param name="right">Matrix object.</param>
        /// <returns>
        ///     <see langword="true"/> if two matrices are the same; <see langword="false"/> otherwise.
        /// </returns>
        /// 
        static public bool AreEqual(Matrix left, Matrix right)
        {
            // Handles the case where both are the same reference, including both null, before the
            // null check. The == and != operators also rely on this.
            if (ReferenceEquals(left, right))
                return true;


            if (left is null || right is null)
                return false;

            if (left.GetRowCount() != right.GetRowCount() || left.GetColumnCount() != right.GetColumnCount())
                return false;

            for (int i = 0; i < left.GetRowCount(); i++)
            {
                for (int j = 0; j < left.GetColumnCount(); j++)
                {
                    // Compares elements with exact double equality. Two separate matrices that
                    // contain NaN are therefore never equal.
                    if (left.GetValue(i, j) != right.GetValue(i, j))
                        return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses only the dimensions, so equal matrices always hash equally. All matrices of the
            // same shape fall into one bucket.
            return GetRowCount() + GetColumnCount();
        }

        /// <summary>
        /// Returns the live internal array rather than a copy. LuDecomposition and the helpers here
        /// write results through it directly.
        /// </summary>
        internal double[][] GetData()
        {
            return data;
        }

        /// <summary>
        ///     Gets the number of rows in the matrix.
        /// </summary>
        public int GetRowCount()
        {
            return rowCount;
        }

        /// <summary>
        ///     Gets the number of columns in the matrix.
        /// </summary>
        public int GetColumnCount()
        {
            return columnCount;
        }

        /// <summary>
        ///   Gets whether the matrix is square. A square matrix has the same column and row counts.</summary>
        public bool IsSquare()
        {
            return rowCount == columnCount;
        }
        /// <summary>
        /// Compares each lower-triangle element with its mirror using exact equality. A non-square
        /// matrix is never symmetric.
        /// </summary>
        public bool IsSymmetric()
        {
            if (IsSquare())
            {
                for (int i = 0; i < rowCount; i++)
                    for (int j = 0; j <= i; j++)
                        if (data[i][j] != data[j][i])
                            return false;
                return true;
            }
            return false;
        }

        /// <summary>
        ///     Sets a value to the matrix at the given row and column position.
        /// </summary>
        /// 
        /// <param name="row">Row position.</param>
        /// <param name="column">Column position.</param>
        /// <param name="value">Value to be set.</param>
        /// 
        public void SetValue(int row, int column, double value)
        {

            data[row][column] = value;
        }

        public double GetValue(int row, int column)
        {
            return data[row][column];
        }


        /// <summary>
        ///     Returns a subset of the matrix.
        /// </summary>
        /// 
        /// <param name="rowIndexBeg">Row position.</param>
        /// <param name="rowIndexEnd">Row position.</param>
        /// <param name="columnIndexBeg">Column position.</param>
        /// <param name="columnIndexEnd">Column position.</param>
        /// <returns>Subset of the matrix.</returns>
        /// 
        public Matrix GetSubMatrix(int rowIndexBeg, int rowIndexEnd, int columnIndexBeg, int columnIndexEnd)
        {
            if ((rowIndexBeg > rowIndexEnd) || (columnIndexBeg > columnIndexEnd) ||
               (rowIndexBeg < 0) || (rowIndexBeg >= rowCount) || (rowIndexEnd < 0) || (rowIndexEnd >= rowCount) ||
               (columnIndexBeg < 0) || (columnIndexBeg >= columnCount) || (columnIndexEnd < 0) || (columnIndexEnd >= columnCount))
            {
                throw new System.ArgumentException("Submatrix indices");
            }

            var X = new Matrix(rowIndexEnd - rowIndexBeg + 1, columnIndexEnd - columnIndexBeg + 1);
            var Data = X.GetData();

            for (int i = rowIndexBeg; i <= rowIndexEnd; i++)
            {
                for (int j = columnIndexBeg; j <= columnIndexEnd; j++)
                {
                    Data[i - rowIndexBeg][j - columnIndexBeg] = data[i][j];
                }
            }

            return X;
        }

        /// <summary>
        /// The index arrays may repeat or reorder indices. This is how a permutation or selection
        /// is applied; LuDecomposition.Solve uses it with the pivot array.
        /// </summary>
        public Matrix GetSubMatrix(int[] RowIndices, int[] ColumnIndices)
        {
            var X = new Matrix(RowIndices.Length, ColumnIndices.Length);
            var Data = X.GetData();

            for (int i = 0; i < RowIndices.Length; i++)
            {
                for (int j = 0; j < ColumnIndices.Length; j++)
                {
                    // Indices are checked while copying, so an out-of-range index throws partway
                    // through after earlier cells were filled. Empty index arrays give an empty
                    // matrix with no check made.
                    if ((RowIndices[i] < 0) || (RowIndices[i] >= rowCount) || (ColumnIndices[j] < 0) || (ColumnIndices[j] >= columnCount))
                    {
                        throw new ArgumentException("Submatrix indices");
                    }
                    Data[i][j] = data[RowIndices[i]][ColumnIndices[j]];


                }
            }

            return X;
        }

        public Matrix GetSubMatrix(int rowIndexBeg, int rowIndexEnd, int[] ColumnIndices)
        {
            if ((rowIndexBeg > rowIndexEnd) || (rowIndexBeg < 0) || (rowIndexBeg >= rowCount) || (rowIndexEnd < 0) || (rowIndexEnd >= rowCount))
            {
                throw new ArgumentException("Submatrix indices");
            }

            var X = new Matrix(rowIndexEnd - rowIndexBeg + 1, ColumnIndices.Length);
            var Data = X.GetData();

            for (int i = rowIndexBeg; i <= rowIndexEnd; i++)
            {
                for (int j = 0; j < ColumnIndices.Length; j++)
                {
                    if ((ColumnIndices[j] < 0) || (ColumnIndices[j] >= columnCount))
                    {
                        throw new ArgumentException("Submatrix indices");
                    }

                    Data[i - rowIndexBeg][j] = data[i][ColumnIndices[j]];
                }

            }

            return X;
        }

        public Matrix GetSubMatrix(int[] RowIndices, int ColumnIndexBeg, int ColumnIndexEnd)
        {
            if ((ColumnIndexBeg > ColumnIndexEnd) || (ColumnIndexBeg < 0) || (ColumnIndexBeg >= columnCount)
               || (ColumnIndexEnd < 0) || (ColumnIndexEnd >= columnCount))
            {
                throw new System.ArgumentException("Submatrix indices");
            }

            var X = new Matrix(RowIndices.Length, ColumnIndexEnd - ColumnIndexBeg + 1);
            var Data = X.GetData();

            for (int i = 0; i < RowIndices.Length; i++)
            {
                for (int j = ColumnIndexBeg; j <= ColumnIndexEnd; j++)
                {
                    if ((RowIndices[i] < 0) || (RowIndices[i] >= rowCount))
                    {
                        throw new System.ArgumentException("Submatrix indices");
                    }

                    Data[i][j - ColumnIndexBeg] = data[RowIndices[i]][j];
                }

            }
            return X;

        }

        /// <summary>
        /// Makes a deep copy, so the clone's rows can be changed without touching this matrix.
        /// LuDecomposition depends on this.
        /// </summary>
        public Matrix Clone()
        {
            var X = new Matrix(rowCount, columnCount);
            var C = X.GetData();

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    C[i][j] = data[i][j];
                }
            }

            return X;
        }


        /// <summary>
        ///     Transposes the matrix.
        /// </summary>
        /// 
        /// <returns>Transposed matrix.</returns>
        /// 
        public Matrix Transpose()
        {
            var x = new Matrix(columnCount, rowCount);
            var Transpose = x.GetData();

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    Transpose[j][i] = data[i][j];

                }
            }

            return x;
        }

        /// <summary>
        /// Gives the largest column sum of absolute values. For [[1,-2],[3,4]], the column sums are
        /// 4 and 6, so the result is 6.
        /// </summary>
        public double Norm1()
        {
            double norm = 0;
            for (int j = 0; j < columnCount; j++)
            {
                double sum = 0;
                for (int i = 0; i < rowCount; i++)
                {
                    sum += System.Math.Abs(data[i][j]);
                }
                norm = Math.Max(norm, sum);
            }
            return norm;
        }

        /// <summary>
        /// Gives the largest row sum of absolute values. For [[1,-2],[3,4]], the row sums are 3 and
        /// 7, so the result is 7.
        /// </summary>
        public double NormInf()
        {
            double norm = 0;
            for (int i = 0; i < rowCount; i++)
            {
                double sum = 0;
                for (int j = 0; j < columnCount; j++)
                {
                    sum += System.Math.Abs(data[i][j]);

                }
                norm = Math.Max(norm, sum);
            }
            return norm;
        }

        /// <summary>
        /// Builds the Frobenius norm by folding each element into a running Hypotenuse, which
        /// avoids squaring large values directly. For [[3,4]] the steps are hypot(0,3) = 3 and then
        /// hypot(3,4) = 5.
        /// </summary>
        public double NormF()
        {
            double norm = 0;
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    norm = Hypotenuse(norm, data[i][j]);
                }
            }
            return norm;
        }

        public static Matrix Negate(Matrix left)
        {
            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            int i, k;

            int m = left.GetRowCount();
            int n = left.GetColumnCount();
            Matrix X;

            X = new Matrix(m, n);
            var B = X.GetData();
            for (i = 0; i < m; i++)
            {
                for (k = 0; k < n; k++)
                {
                    B[i][k] = -left.data[i][k];
                }
            }

            return X;
        }

        /// <summary>
        /// Unary minus returns a new negated matrix and leaves the operand unchanged.
        /// </summary>
        public static Matrix operator -(Matrix left)
        {
            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            return Negate(left);
        }



        public static bool operator ==(Matrix left, Matrix right)
        {

            return AreEqual(left, right);
        }
        public static bool operator !=(Matrix left, Matrix right)
        {

            return !AreEqual(left, right);
        }
        /// <summary>
        /// Both operands must have identical dimensions. The result is a new matrix of the same
        /// size.
        /// </summary>
        public static Matrix Add(Matrix left, Matrix right)
        {
            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            if (right is null)
                throw new ArgumentNullException("Right Matrix is null");

            int i, k;

            int m = left.GetRowCount();
            int n = left.GetColumnCount();
            Matrix X;

            var A = left.data;

            if (m != right.GetRowCount() || n != right.GetColumnCount())
            {
                throw new ArgumentException("Matrix dimensions must agree.");
            }

            X = new Matrix(m, n);
            var B = X.GetData();
            for (i = 0; i < m; i++)
            {
                for (k = 0; k < n; k++)
                {
                    B[i][k] = A[i][k] + right.data[i][k];
                }
            }

            return X;


        }


        /// <summary>
        ///   Performs an element-wise matrix addition. 
        /// </summary>
        /// 
        /// <param name="left">A Matrix.</param>
        /// <param name="right">A Matrix.</param>
        /// <returns>Result of operation.</returns>
        /// 
        public static Matrix operator +(Matrix left, Matrix right)
        {
            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            if (right is null)
                throw new ArgumentNullException("Right Matrix is null");


            return Add(left, right);
        }

        public static Matrix Subtract(Matrix left, Matrix right)
        {


            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            if (right is null)
                throw new ArgumentNullException("Right Matrix is null");

            int i, k;
            int m = left.GetRowCount();
            int n = left.GetColumnCount();
            Matrix X;

            var A = left.data;
            if (m != right.GetRowCount() || n != right.GetColumnCount())
            {
                throw new System.ArgumentException("Matrix dimensions must agree.");
            }

            X = new Matrix(m, n);
            var C = X.GetData();
            for (i = 0; i < m; i++)
            {
                for (k = 0; k < n; k++)
                {
                    C[i][k] = A[i][k] - right.data[i][k];
                }
            }
            return X;
        }

        /// <summary>
        ///     Performs an element-wise matrix subtraction.
        /// </summary>
        /// 
        /// <param name="left">A Matrix.</param>
        /// <param name="right">A Matrix.</param>
        /// <returns>Result of operation.</returns>
        /// 
        public static Matrix operator -(Matrix left, Matrix right)
        {


            if (left is null)
                throw new ArgumentNullException("Left Matrix is null");

            if (right is null)
                throw new ArgumentNullException("Right Matrix is null");

            return Subtract(left, right);
        }

        /// <summary>
        /// Returns a new matrix with every element scaled; the source is not modified.
        /// </summary>
        public static Matrix MultiplyByScalar(Matrix left, double value)
        {

            if (left is null)
                throw new ArgumentNullException("Left is null");

            int i, k;

            int m = left.GetRowCount();
            int n = left.GetColumnCount();
            Matrix X;
            X = new Matrix(m, n);
            var B = X.GetData();
            for (i = 0; i < m; i++)
            {
                for (k = 0; k < n; k++)
                {
                    B[i][k] = left.data[i][k] * value;
                }
            }
            return X;
        }

        /// <summary>
        /// Element-wise multiplication with a constant.
        /// </summary>
        /// <param name="left">The matrix at left.</param>
        /// <param name="value">The constant to multiply the matrix with.</param>
        /// <returns>A new matrix containing the result of performing the operation.</returns>

        public static Matrix operator *(Matrix left, double value)
        {
            if (left is null)
                throw new ArgumentNullException("Left is null");

            return MultiplyByScalar(left, value);
        }



        /// <summary>
        /// Requires left's column count to equal right's row count. The result has left's rows and
        /// right's columns; for example, 2×3 times 3×4 gives 2×4. Each column of right is first
        /// copied into Bcolj, so the inner loop takes dot products of two contiguous arrays.
        /// </summary>
        public static Matrix MultiplyMatrix(Matrix left, Matrix right)
        {

            if (left is null)
                throw new ArgumentNullException("Left is null");

            if (right is null)
                throw new ArgumentNullException("Right is null");




            int i, m, k, j, p;
            double Sum;
            int rows = left.GetRowCount();
            Matrix X;

            var A = left.data;

            if (right.GetRowCount() != left.columnCount)
            {
                throw new ArgumentException("Matrix dimensions must agree.");
            }

            p = right.GetColumnCount();
            X = new Matrix(rows, p);
            var C = X.GetData();

            j = left.columnCount;

            var Bcolj = new double[j];

            for (i = 0; i < p; i++)
            {
                for (m = 0; m < j; m++)
                {
                    Bcolj[m] = right.data[m][i];
                }
                for (k = 0; k < rows; k++)
                {
                    var Arowi = A[k];
                    Sum = 0.0;
                    for (m = 0; m < j; m++)
                    {
                        Sum += Arowi[m] * Bcolj[m];
                    }
                    C[k][i] = Sum;
                }
            }
            return X;
        }

        /// <summary>
        /// Multiplies two matrices using matrix multiplication.
        /// </summary>
        /// <param name="left">The matrix at left.</param>
        /// <param name="right">The matrix at right.</param>
        /// <returns>A new matrix containing the result of performing the operation.</returns>

        public static Matrix operator *(Matrix left, Matrix right)
        {

            if (left is null)
                throw new ArgumentNullException("Left is null");

            if (right is null)
                throw new ArgumentNullException("Right is null");


            return Matrix.MultiplyMatrix(left, right);

        }

        /// <summary>
        ///   Returns the solution of a linear system <c>AX = B</c>.
        /// </summary>
        /// 
        /// <remarks>
        ///   A square matrix A is solved through its LU decomposition; any other
        ///   matrix is solved through its QR decomposition.
        /// </remarks>
        /// 
        /// <param name="matrixB">The B matrix in the system <c>AX = B</c>.</param>
        /// 
        /// <returns>The matrix X which is the solution of AX = B.</returns>
        public Matrix Solve(Matrix matrixB)
        {
            if (rowCount != columnCount)
                return new QRDecomposition(this).Solve(matrixB);

            return new LuDecomposition(this).Solve(matrixB);
        }

        /// <summary>
        /// Solving against the identity of size rowCount gives the inverse column by column. A
        /// singular matrix throws from the LU solve.
        /// </summary>
        public Matrix Inverse()
        {

            return Solve(CreateDiagonal(rowCount, rowCount, 1.0));
        }

        /// <summary>
        ///   Computes the determinant of this matrix.
        /// </summary>
        /// <returns>The determinant of this matrix.</returns>
        /// 
        public double Determinant()
        {

            return new LuDecomposition(this).Determinant();
        }

        /// <summary>
        /// Sums the diagonal up to the smaller dimension, so non-square matrices are accepted.
        /// </summary>
        public double Trace()
        {
            double t = 0;
            for (int i = 0; i < Math.Min(rowCount, columnCount); i++)
                t += data[i][i];
            return t;
        }

        /// <summary>
        ///     Returns a matrix filled with random values.
        /// </summary>
        /// 
        /// <param name="rows">Number of rows.</param>
        /// <param name="columns">Number of columns.</param>
        /// 
        public static Matrix CreateRandom(int rows, int columns)
        {
            var x = new Matrix(rows, columns);
            var random = x.GetData();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    random[i][j] = randomGenerator.NextDouble();
                }
            }
            return x;
        }

        /// <summary>
        /// Writes value where the row index equals the column index and zero elsewhere. With value
        /// 1 this gives the identity that Inverse solves against.
        /// </summary>
        public static Matrix CreateDiagonal(int rows, int columns, double value)
        {
            var X = new Matrix(rows, columns);
            var Data = X.GetData();

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    Data[i][j] = (i == j) ? value : 0;
                }
            }
            return X;
        }


        /// <summary>
        /// Each element is followed by a semicolon and each row ends with a line break. For
        /// example, [[1,2],[3,4]] gives "1;2;" on one line and "3;4;" on the next.
        /// </summary>
        public override string ToString()
        {

            var o = new System.IO.StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (o)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        o.Write(data[i][j] + ";");
                    }
                    o.WriteLine();
                }

                return o.ToString();

            }


        }

        /// <summary>
        /// Computes sqrt(a² + b²) by dividing by the larger magnitude first, so the squared ratio
        /// is at most 1 and cannot overflow. For a = 3 and b = 4, r = 0.75 and the result is
        /// 4·sqrt(1.5625) = 5. When both are zero the result is 0, avoiding division by zero.
        /// </summary>
        private static double Hypotenuse(double a, double b)
        {

            if (System.Math.Abs(a) > System.Math.Abs(b))
            {
                var r = b / a;
                return System.Math.Abs(a) * Math.Sqrt(1 + r * r);
            }
            if (b != 0)
            {
                var r = a / b;
                return System.Math.Abs(b) * Math.Sqrt(1 + r * r);
            }
            return 0;

        }

        #endregion

    }
    #endregion

    #region CacheEntry

    /// <summary>
    /// Holds one cached byte array and one string through plain getters and setters. No copying is
    /// done, so the caller and the entry share the same array instance.
    /// </summary>
    sealed class CacheEntry
    {
        private byte[] bytes;
        private string text;
        public CacheEntry()
        {

        }

        public byte[] GetBytes()
        {
            return bytes;
        }

        public void SetBytes(byte[] value)
        {
            bytes = value;
        }

        public string GetText()
        {
            return text;
        }

        public void SetText(string value)
        {
            text = value;
        }
    }

    #endregion

    #endregion

}
