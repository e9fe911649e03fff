/*
 * Returns strings by integer id, decoding them on demand from an embedded manifest resource and
 * caching the results in a concurrent dictionary. The first miss opens the resource, reads key
 * material, derives a session value and saves it in static fields, all under a lock on the cache.
 * Each lookup then seeks to a position derived from the id, reads a key and a length word, and may
 * be redirected to another id. Decoding, an optional mask from the public key token, optional
 * decompression and character building happen outside the lock. When the cache reaches a set size,
 * the reader and key material are released.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class StringResources
{
    /// <summary>
    /// Key size per entry when no shared key exists; -1 means each entry stores its own size.
    /// </summary>
    private static short keyLength;

    private static int seedBits;

    private static int state;

    /// <summary>
    /// Computed once when the resource is opened; later lookups reuse it, both for positions and to
    /// unmask per-entry keys.
    /// </summary>
    private static int sessionKey;

    /// <summary>
    /// Null when the assembly has no public key token.
    /// </summary>
    private static byte[] publicKeyToken;

    private static ResourceFlags flags;

    /// <summary>
    /// Null before the first miss and again after release; a null reader makes the next miss reopen
    /// the resource.
    /// </summary>
    private static ResourceReader reader;

    /// <summary>
    /// When present, every entry uses this key instead of reading its own.
    /// </summary>
    private static byte[] sharedKey;

    /// <summary>
    /// Also serves as the lock object for the reader and the shared fields.
    /// </summary>
    private static ConcurrentDictionary<int, string> cache;

    /// <summary>
    /// Creates the cache before any lookup can run, adjusts seedBits, and sets the Initialized flag
    /// that the decoder checks when it opens the resource.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringResources()
    {
        int first = 715268458;
        int second = 590738317 + first;
        cache = new ConcurrentDictionary<int, string>();
        seedBits += second - (first ^ 1920132962);
        flags |= ResourceFlags.Initialized;
    }

    /// <summary>
    /// Cache hits are served without a lock; misses are decoded and cached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string value;
        if (cache.TryGetValue(id, out value))
            return value;
        return Decrypt(id, true);
    }

    /// <summary>
    /// Reads, decodes and builds the string for id; cacheResult false, or the entry's no-cache
    /// flag, leaves the result out of the cache.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string Decrypt(int id, bool cacheResult)
    {
        int seed = 1550055255;
        int offset = seed - 1091167511;
        string result = null;
        byte[] key = null;
        byte[] data = null;
        byte[] token = null;
        int length = 0;
        int entryFlags = 0;
        int stateMark = 0;
        int stateBase = 0;
        int marker = 0;
        bool checkCache = false;

        // Runs more than once only when an entry redirects to another id; each later pass first
        // checks the cache for the new id.
        while (true)
        {
            if (checkCache && cache.TryGetValue(id, out result))
                return result;
            checkCache = true;

            int sessionValue;
            // The lock is needed because the stream position and the key fields are shared by all
            // callers.
            lock (cache)
            {
                if (reader == null)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    state |= seed ^ 1193375637 ^ offset;

                    var resourceName = new StringBuilder();
                    int part = -1571073655 - seed + offset;
                    resourceName.Append((char)(byte)(part >> 16)).Append((char)(byte)part).Append((char)(byte)(part >> 24)).Append((char)(byte)(part >> 8));
                    part = (seed + 265562339) ^ offset;
                    resourceName.Append((char)(byte)(part >> 8)).Append((char)(byte)part).Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 24));
                    part = (1150001232 ^ seed) + offset;
                    resourceName.Append((char)(byte)(part >> 24)).Append((char)(byte)(part >> 16)).Append((char)(byte)(part >> 8)).Append((char)(byte)part);
                    part = (seed + -1091149382) ^ offset;
                    resourceName.Append((char)(byte)part).Append((char)(byte)(part >> 8));

                    // The resource name is assembled from constants, four bytes at a time.
                    Stream stream = assembly.GetManifestResourceStream(resourceName.ToString());
                    reader = new ResourceReader(stream);
                    // A nonzero first value is the length of a shared key; zero means a second
                    // value gives the per-entry key length.
                    short sharedLength = (short)(reader.ReadInt16() ^ (short)(offset - (1194981172 ^ seed)));
                    if (sharedLength != 0)
                        sharedKey = reader.ReadBytes(sharedLength);
                    else
                        keyLength = (short)(reader.ReadInt16() ^ (short)(~((1091162997 - seed) ^ offset) - 3));

                    publicKeyToken = GetPublicKeyToken(GetAssemblyName(assembly));

                    sessionValue = seedBits;
                    sessionValue ^= (81315775 ^ seed) - offset;
                    // seedBits is cleared once used, so it affects only this setup.
                    seedBits = 0;
                    long ticks = TickSource.GetTicks();
                    sessionValue ^= (int)(uint)ticks;
                    sessionValue ^= -1903678692 + seed + offset;

                    int mixKey = seed ^ -1691845090 ^ offset ^ sessionValue;
                    int accumulator = (seed + -2008937706 + offset) * mixKey % ((2002867972 - seed) ^ offset);
                    int step = seed + -2008942882 + offset;
                    // Folds every value from the chunk enumerator into the accumulator, which is
                    // later added to the session value.
                    var chunks = new Iterators.ChunkEnumerator((1091167509 - seed) | offset);
                    chunks.Origin = accumulator;
                    IGenericEnumerator<int> enumerator = ((IGenericEnumerable<int>)chunks).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext2())
                        {
                            int chunk = enumerator.GetCurrent();
                            accumulator ^= chunk - step;
                            step -= (3 + accumulator) >> 8;
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                            enumerator.Release();
                    }

                    sessionValue ^= 1 - ((seed ^ 1108014986) - offset);
                    sessionValue += accumulator;
                    sessionKey = sessionValue;
                    state = (state & (1359602825 - seed + offset)) ^ ((seed + -1091169939) ^ offset);
                    if ((flags & ResourceFlags.Initialized) == 0)
                        state = 1194938029 ^ seed ^ offset;
                }
                else
                {
                    // After setup, lookups reuse the stored session value.
                    sessionValue = sessionKey;
                }

                if (state == 2008986961 - seed - offset)
                {
                    var chars = new char[3];
                    chars[0] = (char)((seed ^ -1194976945) + offset);
                    chars[1] = '0';
                    chars[2] = (char)(2008943087 - seed - offset);
                    return new string(chars);
                }

                // The id is combined with the session value to give an absolute stream offset for
                // the entry.
                int position = id ^ ((-679507635 ^ seed) + offset) ^ sessionValue;
                position ^= -737117894 - seed - offset;
                reader.GetStream().Position = position;

                if (sharedKey != null)
                {
                    key = sharedKey;
                }
                else
                {
                    short size;
                    // With per-entry sizes, the stored size is unmasked with the entry position.
                    if (keyLength == -1)
                        size = (short)(reader.ReadInt16() ^ (seed ^ 1194955827 ^ offset) ^ position);
                    else
                        size = keyLength;

                    if (size == 0)
                    {
                        key = null;
                    }
                    else
                    {
                        key = reader.ReadBytes(size);
                        // Each key byte is XORed with one byte of sessionKey, cycling from low to
                        // high: i = 0 uses bits 0–7, i = 1 uses bits 8–15, and i = 5 uses bits
                        // 8–15 again, since (3 & 5) << 3 is 8.
                        for (int i = 0; i != key.Length; i++)
                            key[i] ^= (byte)(sessionKey >> ((3 & i) << 3));
                    }
                }

                length = reader.ReadInt32() ^ position ^ (-(seed + 2099914334 - offset) - 2) ^ sessionValue;
                // One reserved length value marks a redirect: the next four bytes, in the order 2,
                // 0, 3, 1 from low byte to high, are combined with the session value to give a new
                // id, and the loop starts again.
                if (length == ((-1194976535 ^ seed) | offset))
                {
                    byte[] target = reader.ReadBytes(4);
                    id = (-1225400800 - seed) ^ offset ^ sessionValue;
                    id = (target[2] | target[3] << 16 | target[0] << 8 | target[1] << 24) ^ -id;
                    continue;
                }

                stateMark = state;
                stateBase = -2007335185 + seed + offset;
                // The full word is kept for its flag bits, and only the masked low part is used as
                // the byte count.
                entryFlags = length;
                marker = stateMark - 12;
                length &= seed ^ 1220942568 ^ offset;
                // If the stream ends early, fewer bytes come back, because ReadBytes trims its
                // result.
                data = reader.ReadBytes(length);
                token = publicKeyToken;
            }
            break;
        }

        // Three flag bits from the length word choose single-byte text, compression and skipping
        // the cache.
        bool asciiText = (entryFlags & (seed + -1472072087 + offset)) != 0;
        bool compressed = (entryFlags & ((-138540649 - seed) ^ offset)) != 0;
        bool noCache = (entryFlags & ((2026248855 ^ seed) + offset)) != 0;

        byte salt = key[1];
        int count = data.Length;
        // Each output byte mixes the salt, the previous input byte and noise from a 32-bit linear
        // congruential generator. The generator advances on even indexes: i = 0 uses bits 16–23 of
        // the new value, and i = 1 uses bits 24–31 without advancing.
        byte previous = (byte)((11 + count) ^ (salt + 7));
        uint generator = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort noise = 0;
        for (int i = 0; i < count; i++)
        {
            if ((i & 1) == 0)
            {
                generator = generator * (uint)((2008893716 - seed) ^ offset) + (uint)((seed ^ -1196459052) + offset);
                noise = (ushort)(generator >> 16);
            }
            byte low = (byte)noise;
            noise >>= 8;
            byte current = data[i];
            data[i] = (byte)(salt ^ current ^ (3 + previous) ^ low);
            previous = current;
        }

        // The token mask is applied when exactly one of these holds: a token exists, or stateBase
        // differs from stateMark. Each byte is XORed with token[i mod 8] rotated left by 3 bits,
        // so 0x81 becomes 0x0C.
        if ((token != null) != (stateBase != stateMark))
        {
            for (int i = 0; i < length; i++)
            {
                byte mask = token[i & 7];
                mask = (byte)(mask << 3 | mask >> 5);
                data[i] = (byte)(data[i] ^ mask);
            }
        }

        byte[] plain;
        int plainLength;
        if (!compressed)
        {
            plain = data;
            plainLength = length;
        }
        else
        {
            // Compressed data starts with the output length as four bytes in the order 2, 3, 0, 1
            // from low byte to high, followed by the packed bytes.
            plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
            plain = new byte[plainLength];
            Decompress(data, 4, plain);
        }

        // Single-byte text maps each byte to a char, 0–255. Otherwise bytes are paired
        // little-endian, so 0x41 0x00 gives 'A'.
        if (asciiText && marker == stateBase - 12)
        {
            var chars = new char[plainLength];
            for (int i = 0; i < plainLength; i++)
                chars[i] = (char)plain[i];
            result = new string(chars);
        }
        else
        {
            var chars = new char[plainLength / 2];
            int index = 0;
            for (int i = 0; i < plainLength; i += 2)
                chars[index++] = (char)(plain[i] | plain[i + 1] << 8);
            result = new string(chars);
        }

        marker += (2008943126 - seed - offset + (3 & marker)) << 5;
        // If the marker check does not match, the text is replaced by a number computed from
        // length and id.
        if (marker != stateBase - 12 + ((((seed + -1091167512) ^ offset) + ((stateBase - 12) & 3)) << 5))
        {
            int code = ((length + id) ^ (2009879567 - seed - offset)) ^ (marker & (seed ^ 1194975258 ^ offset));
            result = code.ToString(((char)(byte)(1091167599 - seed + offset)).ToString());
        }

        if (!noCache & cacheResult)
        {
            // Interning makes every caller share one instance of each string.
            result = string.Intern(result);
            cache[id] = result;
            // Once the cache holds a set number of entries, the reader and key material are
            // dropped; a later miss reopens the resource and derives the session value again.
            if (cache.Count == (seed ^ 1194976696 ^ offset))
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

    /// <summary>
    /// Falls back to parsing FullName when GetName throws.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        AssemblyName result;
        try
        {
            result = assembly.GetName();
        }
        catch
        {
            result = new AssemblyName(assembly.FullName);
        }
        return result;
    }

    /// <summary>
    /// An empty token becomes null, so the masking check treats an unsigned assembly as having no
    /// token.
    /// </summary>
    private static byte[] GetPublicKeyToken(AssemblyName name)
    {
        byte[] result = name.GetPublicKeyToken();
        if (result != null && result.Length == 0)
            result = null;
        return result;
    }

    /// <summary>
    /// Back-reference unpacking: a control byte covers the next eight items, read from its lowest
    /// bit up. A set bit means a two-byte reference, a clear bit one literal byte. For example,
    /// 0x08 0x05 copies (0x08 &gt;&gt; 2) + 3 = 5 bytes starting 0x805 &amp; 1023 = 5 bytes back.
    /// </summary>
    private static void Decompress(byte[] source, int index, byte[] target)
    {
        int written = 0;
        int control = 0;
        int bit = 128;
        int length = target.Length;
        while (written < length)
        {
            // Starting bit at 128 makes the first shift reach 256, which loads the first control
            // byte.
            if ((bit <<= 1) == 256)
            {
                bit = 1;
                control = source[index++];
            }

            if ((control & bit) != 0)
            {
                int count = (source[index] >> 2) + 3;
                int distance = (source[index] << 8 | source[index + 1]) & 1023;
                index += 2;
                int from = written - distance;
                // A distance reaching before the start ends decoding, leaving the rest of target
                // zero.
                if (from < 0)
                    return;
                // Copying one byte at a time lets overlapping references repeat a pattern;
                // distance 1 repeats the last byte.
                while (--count >= 0 && written < length)
                    target[written++] = target[from++];
            }
            else
            {
                target[written++] = source[index++];
            }
        }
    }

    /// <summary>
    /// Reads little-endian integers and byte runs from the resource stream through a four-byte
    /// scratch buffer.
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
            // Little-endian: bytes 0x34 0x12 give 0x1234.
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
        /// Loops until count bytes are in the buffer, and throws EndOfStreamException if the stream
        /// ends first.
        /// </summary>
        private void Fill(int count)
        {
            int offset = 0;
            int read;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                    ThrowEndOfStream();
                buffer[0] = (byte)read;
                return;
            }

            do
            {
                read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                    ThrowEndOfStream();
                offset += read;
            } while (offset < count);
        }

        /// <summary>
        /// The stream field is nulled before closing, so a second call does nothing; any read after
        /// release fails.
        /// </summary>
        public void Release()
        {
            Stream current = stream;
            stream = null;
            if (current != null)
                current.Close();
            buffer = null;
        }

        /// <summary>
        /// Negative counts throw; at end of stream it returns a shorter, trimmed array instead of
        /// throwing.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException();

            byte[] result = new byte[count];
            int total = 0;
            do
            {
                int read = stream.Read(result, total, count);
                if (read == 0)
                    break;
                total += read;
                count -= read;
            } while (count > 0);

            if (total != result.Length)
            {
                byte[] shorter = new byte[total];
                Buffer.BlockCopy(result, 0, shorter, 0, total);
                result = shorter;
            }
            return result;
        }
    }
}
