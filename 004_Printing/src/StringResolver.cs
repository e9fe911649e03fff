/*
 * Resolves integer ids to strings stored in an encoded manifest resource of the executing
 * assembly, and caches each result. GetString checks the shared cache first and otherwise calls
 * DecodeString. Under a lock on the cache, DecodeString lazily opens the resource through
 * ResourceReader, derives the stream key, seeks to the id's record, and reads its key and payload.
 * Outside the lock it unscrambles the payload, optionally expands it with Decompress, and turns
 * the bytes into text. Static fields keep the reader and key material between calls and are
 * cleared once the cache reaches a fixed count.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class StringResolver
{
    private static int mode;
    /// <summary>
    /// Mask derived when the reader is opened; later lookups skip that setup and reuse it to locate
    /// records and to unmask entry keys.
    /// </summary>
    private static int streamKey;
    /// <summary>
    /// Record key length used when there is no shared key; -1 means each record stores its own
    /// length.
    /// </summary>
    private static short keyLength;
    /// <summary>
    /// Decoded strings by id; the same object is the monitor that guards reader setup and every
    /// stream read.
    /// </summary>
    private static ConcurrentDictionary<int, string> cache;
    private static ResourceFlags flags;
    private static ResourceReader reader;
    /// <summary>
    /// Public key token of the executing assembly, or null when it has none; it feeds a second XOR
    /// pass over the payload.
    /// </summary>
    private static byte[] publicKeyToken;
    private static byte[] sharedKey;
    /// <summary>
    /// Set by the static constructor and consumed, then reset to zero, by the first reader setup.
    /// </summary>
    private static int seed;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringResolver()
    {
        int mixed;
        int baseValue = 348375308;
        mixed = baseValue ^ -842251223;
        // The cache must exist before any GetString call, because GetString reads it without a
        // null check.
        cache = new ConcurrentDictionary<int, string>();
        seed += ~-(-~~-~-~(baseValue + 841237965 ^ mixed));
        flags = (ResourceFlags)16 | flags;
    }

    /// <summary>
    /// Fast path: a cached id returns without taking the lock. Otherwise the string is decoded with
    /// caching enabled.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string value;
        if (cache.TryGetValue(id, out value))
        {
            return value;
        }
        return DecodeString(id, true);
    }

    /// <summary>
    /// The loop repeats only to follow redirect records. When a record points at another id, the id
    /// is replaced and the loop restarts. With useCache false the result is returned without being
    /// stored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string DecodeString(int id, bool useCache)
    {
        int keyA = -2051261559;
        int keyB = keyA + -631287439;
        bool redirected = false;
        while (true)
        {
            string result;
            // The cache is checked again only after a redirect; on the first pass GetString has
            // already missed.
            if (redirected && cache.TryGetValue(id, out result))
            {
                return result;
            }

            byte[] data;
            byte[] entryKey;
            byte[] token;
            int length;
            int recordFlags;
            int checkValue;
            int modeSnapshot;
            int format;
            bool lockTaken = false;
            // Setup, seeking and reading all share one stream position, so they run under the
            // cache's monitor. The decoding further down works on local copies and runs unlocked.
            ConcurrentDictionary<int, string> lockObject = cache;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                int mask;
                // Runs on the first call, or on the first call after the reader was released; it
                // opens the resource and derives all key material.
                if (reader == null)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    mode = mode | -437232891 - keyA - keyB;
                    // The resource name is assembled from characters packed into integers.
                    StringBuilder nameBuilder = new StringBuilder();
                    int part = -1519537610 + keyA ^ keyB;
                    nameBuilder.Append((char)(byte)(part >> 24)).Append((char)(byte)(part >> 16)).Append((char)(byte)part).Append((char)(byte)(part >> 8));
                    part = (1877923810 ^ keyA) + keyB;
                    nameBuilder.Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 8)).Append((char)(byte)(part >> 24)).Append((char)(byte)part);
                    part = -433643748 - keyA ^ keyB;
                    nameBuilder.Append((char)(byte)part).Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 8));
                    Stream resourceStream = assembly.GetManifestResourceStream(nameBuilder.ToString());
                    reader = new ResourceReader(resourceStream);
                    // A nonzero leading length means one shared key serves every record. Zero
                    // means a second 16-bit value sets the per-record key length.
                    short sharedKeyLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~~-(-~~((-442005827 ^ keyA) - keyB)))));
                    if (sharedKeyLength != 0)
                    {
                        sharedKey = reader.ReadBytes(sharedKeyLength);
                    }
                    else
                    {
                        keyLength = (short)(reader.ReadInt16() ^ (short)~-~-(-~~-~(631273930 - keyA ^ keyB)));
                    }

                    AssemblyName assemblyName = GetAssemblyName(assembly);
                    publicKeyToken = GetPublicKeyToken(assemblyName);
                    // seed is read once and zeroed, so it contributes to the mask only on this
                    // first setup.
                    mask = seed;
                    seed = 0;
                    mask ^= keyA + -296780250 - keyB;
                    mask ^= 1287218653 - keyA + keyB;
                    int start = keyA ^ 968240250 ^ keyB ^ mask;
                    int hash = (-631282146 + keyA - keyB) * start % ((keyA ^ 607648634) + keyB);
                    int step = -438843144 - keyA - keyB;
                    ITypedSequence<int> sequence = new Iterators.MaskedSequence(441993357 ^ keyA | keyB) { Seed = hash };
                    ITypedEnumerator<int> values = sequence.GetEnumerator();
                    try
                    {
                        // Each sequence value is mixed into hash. The + binds tighter than >>, so
                        // step shrinks by (3 + hash) >> 8 each round.
                        while (values.MoveNext())
                        {
                            int value = values.Current();
                            hash ^= value - step;
                            step -= 3 + hash >> 8;
                        }
                    }
                    finally
                    {
                        // The enumerator is disposed even if MoveNext or Current throws.
                        if (values != null)
                        {
                            values.Dispose();
                        }
                    }
                    mask ^= (keyA + -631952833 ^ keyB) + -~~-~-~-~((441993816 ^ keyA) + keyB);
                    mask ^= -~~-(-~-~~(283022185 + keyA - keyB));
                    mask = hash + mask;
                    // Calls that find the reader open reload this value in the else branch, so
                    // every lookup derives record positions the same way.
                    streamKey = mask;
                    mode = mode & (keyA ^ 710429169) + keyB ^ (-631285003 + keyA ^ keyB);
                    // Depending on one bit of flags, mode is overwritten with a fixed value.
                    if (((int)flags & -~-~~-(-~~((441993598 ^ keyA) + keyB))) == 0)
                    {
                        mode = -438869303 - keyA ^ keyB;
                    }
                }
                else
                {
                    mask = streamKey;
                }

                // For one mode value, every id resolves to the same three-character string without
                // touching the resource.
                if (mode == 438887223 + keyA + keyB)
                {
                    char[] shortText = new char[3];
                    shortText[0] = (char)((-441993509 ^ keyA) - keyB);
                    shortText[1] = '0';
                    shortText[2] = (char)(438843349 + keyA + keyB);
                    return new string(shortText);
                }

                // The record's stream offset is derived from the id and the mask. The stream is
                // positioned there, and every read below continues from it.
                int position = id ^ -748937895 - keyA - keyB ^ mask;
                position ^= keyA + 1987749664 + keyB;
                reader.GetStream().Position = position;
                if (sharedKey != null)
                {
                    entryKey = sharedKey;
                }
                else
                {
                    short entryKeyLength;
                    // A keyLength of -1 means the record carries its own key length, masked with
                    // the position.
                    if (keyLength == -1)
                    {
                        entryKeyLength = (short)(reader.ReadInt16() ^ (-438831530 - keyA ^ keyB) ^ position);
                    }
                    else
                    {
                        entryKeyLength = keyLength;
                    }
                    // A zero length leaves the entry key null.
                    if (entryKeyLength == 0)
                    {
                        entryKey = null;
                    }
                    else
                    {
                        entryKey = reader.ReadBytes(entryKeyLength);
                        // Each key byte is XORed with one byte of streamKey, cycling from low to
                        // high. The i & 3 picks the byte and << 3 turns it into a shift, so i = 5
                        // uses bits 8 to 15.
                        for (int i = 0; i != entryKey.Length; i = 1 + i)
                        {
                            entryKey[i] ^= (byte)(streamKey >> ((3 & i) << 3));
                        }
                    }
                }

                // The stored length word is masked. Its upper bits are record flags and its lower
                // bits are the payload length; they are split only after the redirect check.
                length = reader.ReadInt32() ^ position ^ ~-~-(-~~-(-~~((keyA ^ -818732775) - keyB))) ^ mask;
                // A reserved length value marks a redirect. The next four bytes form the new id
                // with target[1] most significant, then target[3], target[0] and target[2], XORed
                // with a negated mask-derived value.
                if (length == (631287437 - keyA | keyB))
                {
                    byte[] target = reader.ReadBytes(4);
                    id = -269761575 + keyA - keyB ^ mask;
                    id = (target[2] | target[3] << 16 | target[0] << 8 | target[1] << 24) ^ -id;
                    redirected = true;
                    continue;
                }

                // These values are captured while the lock is held, so the unlocked decoding uses
                // one consistent view of mode.
                checkValue = keyA ^ -440451083 ^ keyB;
                modeSnapshot = mode;
                format = modeSnapshot - 12;
                recordFlags = length;
                // Keeps only the length bits. recordFlags retains the whole word for the three
                // flag tests below.
                length &= keyA + 707278716 + keyB;
                data = reader.ReadBytes(length);
                token = publicKeyToken;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }

            // Three flag bits of the length word choose single-byte text, compression, and whether
            // the result bypasses the cache.
            bool isSingleByte = (recordFlags & (-975714173 - keyA ^ keyB)) != 0;
            bool isCompressed = (recordFlags & (1705490291 ^ keyA) - keyB) != 0;
            bool skipCache = (recordFlags & 1705029263 - keyA + keyB) != 0;

            // entryKey[1] acts as a salt. The first previous byte is (11 + count) ^ (salt + 7);
            // for example, count 4 and salt 0 give 15 ^ 7 = 8. A linear congruential state seeded
            // from entryKey[0], entryKey[2] and that byte supplies the key stream.
            byte salt = entryKey[1];
            int count = data.Length;
            byte previous = (byte)(11 + count ^ salt + 7);
            uint state = (entryKey[0] | (uint)entryKey[2] << 8) + ((uint)previous << 3);
            ushort bits = 0;
            for (int i = 0; i < count; i = 1 + i)
            {
                // The state advances every second byte. Its upper 16 bits serve two bytes: the low
                // byte first, then the high byte after the shift.
                if ((i & 1) == 0)
                {
                    state = state * (uint)(keyA + -631467138 ^ keyB) + (uint)((keyA ^ 632760896) + keyB);
                    bits = (ushort)(state >> 16);
                }
                byte low = (byte)bits;
                bits >>= 8;
                byte current = data[i];
                // The + binds tighter than ^, so this is current ^ salt ^ (previous + 3) ^ low.
                // Because previous takes the encoded byte, each output depends on the preceding
                // input byte.
                data[i] = (byte)(current ^ salt ^ previous + 3 ^ low);
                previous = current;
            }

            // The two boolean tests are compared with !=, so this pass runs when exactly one of
            // them holds. Each byte is XORed with token[i & 7] rotated left by 3 bits; for
            // example, 0x81 becomes 0x0C.
            if (token != null != !(modeSnapshot == checkValue))
            {
                for (int i = 0; i < length; i++)
                {
                    byte tokenByte = token[7 & i];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[i] = (byte)(data[i] ^ tokenByte);
                }
            }

            byte[] text;
            int textLength;
            if (!isCompressed)
            {
                text = data;
                textLength = length;
            }
            else
            {
                // A compressed payload starts with the unpacked size: data[1] most significant,
                // then data[0], data[3] and data[2]. The packed stream follows at offset 4.
                textLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                text = new byte[textLength];
                Decompress(data, 4, text);
            }

            // Single-byte text widens each byte to one char. Otherwise each pair of bytes forms a
            // little-endian 16-bit char, giving textLength / 2 chars.
            if (isSingleByte && format == checkValue - 12)
            {
                char[] chars = new char[textLength];
                for (int i = 0; i < textLength; i++)
                {
                    chars[i] = (char)text[i];
                }
                result = new string(chars);
            }
            else
            {
                char[] chars = new char[textLength / 2];
                int index = 0;
                for (int i = 0; i < textLength; i = 2 + i)
                {
                    chars[index++] = (char)(text[i] | text[i + 1] << 8);
                }
                result = new string(chars);
            }

            // If the adjusted format differs from the value expected for checkValue, the decoded
            // text is discarded. In its place comes a number computed from id and length,
            // formatted with a one-character format string.
            format += -631287312 + keyA - keyB + (format & 3) << 5;
            if (format != checkValue - 12 + ((-441993460 ^ keyA ^ keyB) + (checkValue - 12 & 3) << 5))
            {
                int number = id + length ^ 632224007 - keyA + keyB ^ format & -631286146 + keyA - keyB;
                StringBuilder formatBuilder = new StringBuilder();
                int formatChar = -438843349 - keyA ^ keyB;
                formatBuilder.Append((char)(byte)formatChar);
                result = number.ToString(formatBuilder.ToString());
            }

            // Both operands are bool, so & evaluates both sides. The string is interned before it
            // is stored.
            if (!skipCache & useCache)
            {
                result = string.Intern(result);
                cache[id] = result;
                // When the cache reaches a fixed count, the reader and key buffers are released
                // under the same lock. A later uncached id enters the setup branch again.
                if (cache.Count == keyA + -631287205 - keyB)
                {
                    lock (cache)
                    {
                        if (reader != null)
                        {
                            reader.Release();
                            reader = null;
                            sharedKey = null;
                            publicKeyToken = null;
                        }
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Falls back to parsing FullName when GetName throws.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        AssemblyName name;
        try
        {
            name = assembly.GetName();
        }
        catch
        {
            name = new AssemblyName(assembly.FullName);
        }
        return name;
    }

    /// <summary>
    /// An empty token is turned into null, so callers test a single no-token value.
    /// </summary>
    private static byte[] GetPublicKeyToken(AssemblyName name)
    {
        byte[] token = name.GetPublicKeyToken();
        if (token != null)
        {
            if (token.Length == 0)
            {
                token = null;
            }
        }
        return token;
    }

    /// <summary>
    /// Expands an LZ-style stream. A flag byte precedes each group of eight items and is read from
    /// its lowest bit up. A clear bit copies one literal byte; a set bit reads a two-byte back
    /// reference. Decoding stops once output is full.
    /// </summary>
    private static void Decompress(byte[] input, int offset, byte[] output)
    {
        int target = 0;
        int flagBit = 128;
        int flagByte = 0;
        int outputLength = output.Length;
        while (target < outputLength)
        {
            // flagBit starts at 128, so the first shift reaches 256 and loads the first flag byte.
            if ((flagBit = flagBit << 1) == 256)
            {
                flagBit = 1;
                flagByte = input[offset++];
            }
            if ((flagByte & flagBit) != 0)
            {
                // Length is the top six bits of the first byte plus 3, giving 3 to 66. Distance is
                // the low ten bits of both bytes, giving 0 to 1023. For example, 0x09 0x05 gives
                // count 5 and distance 261.
                int count = (input[offset] >> 2) + 3;
                int distance = (input[offset] << 8 | input[offset + 1]) & 1023;
                offset += 2;
                int source = target - distance;
                // A reference before the start of output ends decoding early, leaving the rest of
                // output zero.
                if (source < 0)
                {
                    return;
                }
                // Copies one byte at a time, so a distance shorter than the count repeats recent
                // bytes. The copy also stops at the end of output.
                while ((count = count - 1) >= 0 && target < outputLength)
                {
                    output[target++] = output[source++];
                }
            }
            else
            {
                output[target++] = input[offset++];
            }
        }
    }

    /// <summary>
    /// Little-endian reader over the resource stream. It uses one 4-byte scratch buffer for the
    /// integer reads.
    /// </summary>
    private sealed class ResourceReader
    {
        private Stream stream;
        private byte[] buffer;

        public ResourceReader(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        private static void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Reads exactly count bytes (at most 4) into buffer. It loops over partial reads and
        /// throws EndOfStreamException if the stream ends first.
        /// </summary>
        private void Fill(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do
            {
                read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    ThrowEndOfStream();
                }
                offset += read;
            }
            while (offset < count);
        }

        /// <summary>
        /// Closes the stream and drops the buffer; any later read on this instance fails.
        /// </summary>
        public void Release()
        {
            Stream current = stream;
            stream = null;
            if (current != null)
            {
                current.Close();
            }
            buffer = null;
        }

        /// <summary>
        /// Unlike Fill, an early end of stream is not an error here. The result is trimmed to the
        /// bytes actually read, so callers may get fewer than count.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] bytes = new byte[count];
            int total = 0;
            do
            {
                int read = stream.Read(bytes, total, count);
                if (read == 0)
                {
                    break;
                }
                total += read;
                count -= read;
            }
            while (count > 0);
            if (total != bytes.Length)
            {
                byte[] trimmed = new byte[total];
                Buffer.BlockCopy(bytes, 0, trimmed, 0, total);
                bytes = trimmed;
            }
            return bytes;
        }
    }
}
