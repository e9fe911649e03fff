/*
 * Decodes strings by integer id from an embedded resource stream and caches them. GetString reads
 * the concurrent cache, and on a miss Decode locks the cache, opens the resource on first use,
 * derives a stream key, seeks to an offset computed from the id, and reads the entry's key, header
 * and bytes. Outside the lock it unmixes the bytes with a chained keystream, may XOR in the public
 * key token, may decompress, and builds single-byte or UTF-16 text. The reader and key material
 * are dropped once the cache reaches a fixed size.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class ResourceStrings2
{
    /// <summary>
    /// Set during the first reader setup. Decode compares it with fixed values to choose the
    /// three-character result, the token step and the text check.
    /// </summary>
    private static int decoderState;

    /// <summary>
    /// Derived once when the reader opens. It offsets every entry position and unmixes the
    /// per-entry key bytes.
    /// </summary>
    private static int streamKey;

    /// <summary>
    /// Read from the resource header when there is no shared key. A value of -1 means each entry
    /// stores its own key length.
    /// </summary>
    private static short keyLength;

    /// <summary>
    /// Besides holding decoded strings by id, this is the lock object that guards the reader, the
    /// stream position and the key fields.
    /// </summary>
    private static ConcurrentDictionary<int, string> cache;

    private static Options options;

    private static ResourceStreamReader reader;

    private static byte[] publicKeyToken;

    /// <summary>
    /// A key used by every entry, read when the header's first length is non-zero.
    /// </summary>
    private static byte[] sharedKey;

    /// <summary>
    /// Adjusted by the static constructor, then consumed by the first reader setup and reset to 0.
    /// </summary>
    private static int seedOffset;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStrings2()
    {
        int mask = -424634703;
        int seed = mask ^ -189184535;
        cache = new ConcurrentDictionary<int, string>();
        seedOffset += ~-~-(-~~-(-~~(861138075 - mask ^ seed)));
        options = Options.Loaded | options;
    }

    /// <summary>
    /// Returns the decoded string for the given id, using the cache when possible.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string text;

        if (cache.TryGetValue(id, out text)) return text;

        return Decode(id, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string Decode(int id, bool cacheResult)
    {
        int seed = 1897581627;
        int salt = 1239387670 + seed;
        string text;

        // The loop repeats only when an entry redirects to another id that is not yet cached.
        while (true)
        {
            byte[] data;
            byte[] key;
            byte[] token;
            int header;
            int length;
            int state;
            int marker;
            int check;

            bool lockTaken = false;
            ConcurrentDictionary<int, string> syncRoot = cache;
            try
            {
                // Each seek and read moves the shared stream position, so they all stay inside
                // this lock.
                Monitor.Enter(syncRoot, ref lockTaken);

                int streamSeed;
                if (reader == null)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();

                    decoderState = decoderState | (872739850 ^ seed) + salt;

                    // Builds the fourteen-character resource name from bytes of four derived
                    // integers, taken in shuffled order.
                    StringBuilder name = new StringBuilder();
                    int part = 1553025829 + seed ^ salt;
                    name.Append((char)(byte)(part >> 24)).Append((char)(byte)(part >> 16)).Append((char)(byte)part).Append((char)(byte)(part >> 8));
                    part = (-347523789 ^ seed) + salt;
                    name.Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 8)).Append((char)(byte)(part >> 24)).Append((char)(byte)part);
                    part = 1653249011 - seed - salt;
                    name.Append((char)(byte)(part >> 24)).Append((char)(byte)part).Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 8));
                    part = (seed ^ 874462415) + salt;
                    name.Append((char)(byte)(part >> 8)).Append((char)(byte)part);

                    Stream stream = assembly.GetManifestResourceStream(name.ToString());
                    reader = new ResourceStreamReader(stream);

                    // A non-zero first length means a shared key follows directly. Zero means a
                    // second short gives the per-entry key length.
                    short sharedKeyLength = (short)(reader.ReadInt16() ^ (short)~-~-(-~-~~-~(seed + 1239380717 - salt)));
                    if (sharedKeyLength != 0)
                    {
                        sharedKey = reader.ReadBytes(sharedKeyLength);
                    }
                    else
                    {
                        keyLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~-~~-~(-1239360411 - seed + salt))));
                    }

                    publicKeyToken = GetPublicKeyToken(GetAssemblyName(assembly));

                    // Combines seedOffset, fixed mixes and every generator value folded into
                    // rolling. Zeroing seedOffset means its contribution counts once.
                    streamSeed = seedOffset;
                    seedOffset = 0;
                    streamSeed ^= seed ^ -669992225 ^ salt;
                    streamSeed ^= -83652414 + seed + salt;

                    int mixed = (seed ^ -435078815) - salt ^ streamSeed;
                    int rolling = (739580727 - seed ^ salt) * mixed % (-711841951 + seed + salt);
                    int step = 739583745 - seed - salt;

                    SeedSequence.Generator generator = new SeedSequence.Generator((874473878 ^ seed) + salt);
                    generator.Seed = rolling;

                    IValueHolder<int> values = ((IItemSource<int>)generator).GetEnumerator();
                    try
                    {
                        while (values.HasValue())
                        {
                            int value = values.GetValue();
                            rolling ^= value - step;
                            step -= rolling + 3 >> 8;
                        }
                    }
                    finally
                    {
                        if (values != null)
                        {
                            values.Reinitialize();
                        }
                    }

                    streamSeed ^= 740298686 - seed - salt + ~-(-~~-~-~-~(seed + -739583904 ^ salt));
                    int rolled = rolling;
                    streamSeed ^= -~-~~-(-~~(-455940956 - seed + salt));
                    streamSeed = rolled + streamSeed;
                    streamKey = streamSeed;

                    decoderState = decoderState & (seed + 1139464424 ^ salt) ^ (-874465042 ^ seed) - salt;
                    if (((int)options & -~-~~-~-~-~(-739583646 + seed + salt)) == 0)
                    {
                        decoderState = -874496560 ^ seed ^ salt;
                    }
                }
                else
                {
                    streamSeed = streamKey;
                }

                // This fixed state returns a three-character result without caching it. The
                // finally block still releases the lock.
                if (decoderState == 1239431632 + seed - salt)
                {
                    char[] failure = new char[3];
                    failure[0] = (char)(739583556 - seed ^ salt);
                    failure[1] = '0';
                    failure[2] = (char)((874474044 ^ seed) + salt);
                    return new string(failure);
                }

                // The entry offset is the id XORed with the stream key and two fixed values.
                int position = id ^ (1018685254 - seed ^ salt) ^ streamSeed;
                position ^= seed + -1506673223 - salt;
                reader.GetStream().Position = position;

                if (sharedKey != null)
                {
                    key = sharedKey;
                }
                else
                {
                    short keySize;
                    if (keyLength == -1)
                    {
                        // A per-entry length prefix is unmixed with its own position, so the same
                        // stored bytes give different lengths at different offsets.
                        keySize = (short)(reader.ReadInt16() ^ (-1239367493 - seed ^ salt) ^ position);
                    }
                    else
                    {
                        keySize = keyLength;
                    }

                    if (keySize == 0)
                    {
                        key = null;
                    }
                    else
                    {
                        key = reader.ReadBytes(keySize);
                        for (int i = 0; i != key.Length; i++)
                        {
                            // XORs each key byte with one byte of streamKey, low byte first and
                            // cycling every four bytes, so i = 5 uses bits 8 to 15.
                            key[i] ^= (byte)(streamKey >> ((3 & i) << 3));
                        }
                    }
                }

                // The header packs the data length and three flag bits, unless it equals the
                // redirect value.
                header = reader.ReadInt32() ^ position ^ -~-~~-(-~~((-1993314162 ^ seed) - salt)) ^ streamSeed;
                if (header == -1239387672 - seed + salt)
                {
                    // Bytes 1, 3, 0 and 2, from high to low, are XORed with the negated derived
                    // value to give the target id. The continue passes through finally, which
                    // releases the lock.
                    byte[] redirect = reader.ReadBytes(4);
                    id = 119208849 + seed ^ salt ^ streamSeed;
                    id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;

                    if (cache.TryGetValue(id, out text))
                    {
                        return text;
                    }
                    continue;
                }

                // These copies are taken while locked, so the decoding below runs without the lock
                // even if a release clears the fields.
                state = decoderState;
                marker = -1237779856 - seed + salt;
                check = state - 12;
                length = header & (seed + 1507823125 - salt);
                data = reader.ReadBytes(length);
                token = publicKeyToken;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }

            // These flags mark single-byte characters, a compressed payload, and an entry that is
            // not cached.
            bool isAnsi = (header & (-337602966 ^ seed ^ salt)) != 0;
            bool isCompressed = (header & seed + 1407900020 + salt) != 0;
            bool skipCache = (header & 1813325452 - seed - salt) != 0;

            byte keyByte = key[1];
            int count = data.Length;
            // The chain starts from a mix of the data length and key byte 1, and each later step
            // uses the previous ciphertext byte.
            byte previous = (byte)(count + 11 ^ 7 + keyByte);
            uint generatorState = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
            ushort pad = 0;

            // A 32-bit linear congruential step runs on each even index. Its high 16 bits supply
            // the low pad byte for that index and the high pad byte for the next one.
            for (int i = 0; i < count; i++)
            {
                if ((1 & i) == 0)
                {
                    generatorState = generatorState * (uint)(-874261097 ^ seed ^ salt) + (uint)(742114639 - seed - salt);
                    pad = (ushort)(generatorState >> 16);
                }

                byte padByte = (byte)pad;
                pad >>= 8;
                byte current = data[i];
                // Each plain byte is key byte 1 XOR the cipher byte XOR the previous cipher byte
                // plus 3 XOR the pad byte.
                data[i] = (byte)(keyByte ^ current ^ previous + 3 ^ padByte);
                previous = current;
            }

            // When the state equals the marker, this runs only for a non-null token. It XORs
            // data[i] with token[i mod 8] rotated left by 3 bits, so 0x81 becomes 0x0C.
            if ((token != null) != (state != marker))
            {
                for (int i = 0; i < length; i = 1 + i)
                {
                    byte tokenByte = token[7 & i];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[i] = (byte)(data[i] ^ tokenByte);
                }
            }

            int outputLength;
            byte[] output;
            if (!isCompressed)
            {
                outputLength = length;
                output = data;
            }
            else
            {
                // The first four bytes hold the output length, with bytes 1, 0, 3 and 2 as its
                // high-to-low bytes.
                outputLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                output = new byte[outputLength];
                Decompress(data, 4, output);
            }

            // Single-byte mode applies only when the flag is set and the state equals the marker.
            // Otherwise byte pairs are read little-endian, so 0x41, 0x00 gives 'A'.
            if (isAnsi && check == marker - 12)
            {
                char[] chars = new char[outputLength];
                for (int i = 0; i < outputLength; i = 1 + i)
                {
                    chars[i] = (char)output[i];
                }
                text = new string(chars);
            }
            else
            {
                char[] chars = new char[outputLength / 2];
                int j = 0;
                for (int i = 0; i < outputLength; i = 2 + i)
                {
                    chars[j++] = (char)(output[i] | output[1 + i] << 8);
                }
                text = new string(chars);
            }

            // Folds the check's low two bits into a shifted offset and compares it with the same
            // fold of the marker. On a mismatch the text becomes a number formatted with a
            // one-character format.
            check += -739583501 + seed + salt + (3 & check) << 5;
            if (check != marker - 12 + (739583755 - seed - salt + (marker - 12 & 3) << 5))
            {
                int number = id + length ^ -738647060 + seed + salt ^ check & (-874474651 ^ seed) - salt;
                StringBuilder format = new StringBuilder();
                int formatChar = 1239387598 + seed ^ salt;
                format.Append((char)(byte)formatChar);
                text = number.ToString(format.ToString());
            }

            if (!skipCache & cacheResult)
            {
                text = string.Intern(text);
                cache[id] = text;

                // At a fixed count, the stream is closed and the keys are cleared under the same
                // lock that guards reading.
                if (cache.Count == (874450296 ^ seed) + salt)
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

            return text;
        }
    }

    /// <summary>
    /// Returns the Assembly Name
    /// </summary>
    /// <param name="a">Assembly to retrieve name from</param>
    /// <returns>Assembly Name</returns>
    private static AssemblyName GetAssemblyName(Assembly a)
    {
        AssemblyName a_;
        try
        {
            a_ = a.GetName();
        }
        catch
        {
            // Falls back to parsing the full name when GetName throws.
            a_ = new AssemblyName(a.FullName);
        }
        return a_;
    }

    /// <summary>
    /// Returns public token of assembly
    /// </summary>
    /// <param name="a">Assembly Name</param>
    /// <returns>Public Token, maybe null</returns>
    private static byte[] GetPublicKeyToken(AssemblyName a)
    {
        byte[] ret = a.GetPublicKeyToken();
        // Turns an empty token into null, so callers only need to test for null.
        if (ret != null)
            if (ret.Length == 0)
                ret = null;
        return ret;
    }

    /// <summary>
    /// Decompress method
    /// </summary>
    /// <param name="source">Compressed buffer</param>
    /// <param name="source_addr">Where in source to start decompressing</param>
    /// <param name="dest">Destination buffer, its length is the uncompressed length</param>
    private static void Decompress(byte[] source, int source_addr, byte[] dest)
    {
        // Each control byte supplies eight flags, used lowest bit first. A clear flag copies one
        // literal byte, and a set flag reads a two-byte back-reference.
        int dest_addr = 0;
        int counter = 0;
        int value = 0;

        // Starting at 128 makes the first shift reach 256, so the first byte read is a control
        // byte.
        counter = 128;

        int amount = dest.Length;
        while (dest_addr < amount)
        {
            if ((counter = counter << 1) == 256)
            {
                counter = 1;
                value = source[source_addr++];
            }

            if ((value & counter) != 0)
            {
                // The length is the first byte's top six bits plus 3 (3 to 66), and the distance
                // is its low two bits with the second byte (0 to 1023). So 0x0C, 0x05 gives length
                // 6 and distance 5.
                int length = (source[source_addr] >> 2) + 3;

                int position = (source[source_addr] << 8 | source[source_addr + 1]) & 1023;

                source_addr += 2;

                int pos = dest_addr - position;

                // A distance that reaches before the output start ends decoding and leaves the
                // rest of dest zero.
                if (pos < 0)
                    return;
                // Copying byte by byte lets a reference overlap its own output, so distance 1
                // repeats the last byte.
                while (--length >= 0 && dest_addr < amount)
                    dest[dest_addr++] = dest[pos++];
            }
            else
            {
                dest[dest_addr++] = source[source_addr++];
            }
        }
    }

    /// <summary>
    /// Reads little endian values from a stream.
    /// </summary>
    private sealed class ResourceStreamReader
    {
        /// <summary>
        /// Underlying stream to read from, used for all data access
        /// </summary>
        private Stream me;
        /// <summary>
        /// Used during byte reading
        /// </summary>
        private byte[] mg;

        /// <summary>
        /// Creates new instance of this reader, uses little endian when reading bytes
        /// </summary>
        /// <param name="s">Underlying stream to read from</param>
        public ResourceStreamReader(Stream s)
        {
            me = s;
            mg = new byte[4];
        }

        /// <summary>
        /// Gets underlying stream used for all access
        /// </summary>
        public Stream GetStream()
        {
            return me;
        }

        /// <summary>
        /// Reads 2, 4 bytes
        /// </summary>
        /// <returns>The 2, 4 bytes of type short, int values respectively</returns>
        public short ReadInt16()
        {
            FillBuffer(2);
            return (short)(mg[0] | mg[1] << 8);
        }
        public int ReadInt32()
        {
            FillBuffer(4);
            return mg[0] | mg[1] << 8 | mg[2] << 16 | mg[3] << 24;
        }

        private static void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        private void FillBuffer(int count)
        {
            int j2 = 0;
            int i = 0;
            if (count == 1)
            {
                i = me.ReadByte();
                if (i == -1)
                {
                    ThrowEndOfStream();
                }
                mg[0] = (byte)i;
                return;
            }

            // Loops because Stream.Read may return fewer bytes than asked. A zero return means end
            // of stream and throws EndOfStreamException.
            do
            {
                i = me.Read(mg, j2, count - j2);
                if (i == 0)
                {
                    ThrowEndOfStream();
                }
                j2 += i;
            }
            while (j2 < count);
        }

        /// <summary>
        /// Disposes underlying stream
        /// </summary>
        public void Release()
        {
            Stream s = me;
            me = null;
            if (s != null)
            {
                s.Close();
            }
            mg = null;
        }

        /// <summary>
        /// Reads up to the given number of bytes from the underlying stream
        /// </summary>
        /// <returns>Data from underlying stream</returns>
        public byte[] ReadBytes(int count)
        {
            // Unlike FillBuffer, reaching the end of the stream is not an error here: the result
            // is trimmed to the bytes actually read.
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] buffer = new byte[count];

            int off = 0;
            do
            {
                int n = me.Read(buffer, off, count);
                if (n == 0)
                {
                    break;
                }
                off += n;
                count -= n;
            }
            while (count > 0);
            if (off != buffer.Length)
            {
                byte[] t = new byte[off];
                Buffer.BlockCopy(buffer, 0, t, 0, off);
                buffer = t;
            }
            return buffer;
        }
    }
}
