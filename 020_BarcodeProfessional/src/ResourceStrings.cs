/*
 * Looks up strings by integer id from a manifest resource embedded in the executing assembly, and
 * caches them. GetString checks the cache under a lock and otherwise calls LoadString. On first
 * use, LoadString opens the resource, reads its key header and derives a numeric key from mixed
 * constants, an assembly token check and an integer sequence; that key and its reader stay in
 * static fields for later calls. Each lookup then turns the id into a stream offset, reads a
 * record header and payload, unscrambles it, optionally expands it with Decompress, and decodes it
 * as one-byte or UTF-16 text. After a fixed number of entries are cached, the reader and keys are
 * released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class ResourceStrings
{
    /// <summary>
    /// Used for every record when the resource header supplies one; otherwise each record carries
    /// its own key.
    /// </summary>
    private static byte[] sharedKey;
    /// <summary>
    /// Written only by LoadString. Every access happens inside the lock that GetString takes, and
    /// that lock also covers LoadString.
    /// </summary>
    private static Dictionary<int, string> cache;
    /// <summary>
    /// Compared against computed values in LoadString to choose the fallback result, the token step
    /// and the text decoding.
    /// </summary>
    private static int state;
    private static byte[] publicKeyToken;
    /// <summary>
    /// The fixed per-record key length, used when the header has no shared key. A value of −1 means
    /// each record stores its own length.
    /// </summary>
    private static short keyLength;
    private static int seed;
    private static w flags;
    private static BinaryStreamReader reader;
    /// <summary>
    /// The key derived on first open, reused by later lookups.
    /// </summary>
    private static int secret;

    /// <summary>
    /// Sizes the cache, adjusts seed and ORs the value 16 into flags. LoadString later folds seed
    /// into the key and tests flags.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStrings()
    {
        int seedBase = -1474912529;
        int mixed = seedBase ^ -1368294361;
        cache = new Dictionary<int, string>(-1367438439 - seedBase - mixed);
        seed += -~~-~-~-~-~(seedBase + -389641594 + mixed);
        flags = (w)16 | flags;
    }

    /// <summary>
    /// The whole lookup, including any LoadString call and its reads from the shared reader, runs
    /// under the cache lock, so two loads never overlap.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string result = null;

        lock (cache)
            if (!cache.TryGetValue(id, out result))
                result = LoadString(id, true);

        return result;
    }

    /// <summary>
    /// Loops only to follow redirect records; every other path returns on its first pass. The
    /// intern argument decides whether a result may be cached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string LoadString(int id, bool intern)
    {
        int baseA = -1452987493;
        int baseB = 1965323949 - baseA;
        string text;
        while (true)
        {
            int key;
            // On the first call, or the first after the reader was released, this branch opens the
            // resource and derives the key. Later calls reuse secret.
            if (reader == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                state |= (-1656984341 ^ baseA) + baseB;
                StringBuilder builder = new StringBuilder();
                // The resource name is assembled two characters at a time from the high and low 16
                // bits of computed integers.
                int part = -1792436555 - baseA - baseB;
                builder.Append((char)(part >> 16)).Append((char)part);
                part = (baseA ^ -47317137) + baseB;
                builder.Append((char)part).Append((char)(part >> 16));
                part = -1792371025 - baseA - baseB;
                builder.Append((char)part).Append((char)(part >> 16));
                part = baseA + -1428117163 + baseB;
                builder.Append((char)(part >> 16)).Append((char)part);
                part = -1792829770 - baseA ^ baseB;
                builder.Append((char)(part >> 16)).Append((char)part);
                part = (baseA ^ 1118257280) - baseB;
                builder.Append((char)(part >> 16)).Append((char)part);
                part = -576323440 - baseA + baseB;
                builder.Append((char)part);
                Stream stream = assembly.GetManifestResourceStream(builder.ToString());
                reader = new BinaryStreamReader(stream);
                // The first header value, unmasked, is the shared key length. A nonzero value
                // reads that many bytes as the key for all records; zero reads a second value as
                // the per-record key length.
                short sharedKeyLength = (short)(reader.ReadInt16() ^ (short)~-~-(-~~-~(1658462367 ^ baseA ^ baseB)));
                if (sharedKeyLength != 0)
                    sharedKey = reader.ReadBytes(sharedKeyLength);
                else
                    keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~(-576325054 - baseA + baseB)));

                // Null when the assembly name has no public key token. Otherwise the token bytes
                // later take part in unscrambling.
                publicKeyToken = GetPublicKeyToken(GetAssemblyName(assembly));

                // seed is used once and then reset to 0. The low 32 bits of the token check result
                // are XORed in along with constants.
                key = seed;
                key ^= -236592661 + baseA ^ baseB;
                seed = 0;
                long token = LicenseGuard.VerifyAssemblyToken();
                key ^= (int)(uint)token;
                key ^= 1270473674 - baseA + baseB;
                key ^= 960313793 + baseA - baseB;

                // Each sequence item is folded into mix, together with a running sum of half the
                // current mix. The cursor is released even if iteration throws.
                int accumulator = 0;
                int mix = (1658483748 ^ baseA ^ baseB) * key % (-548589962 - baseA + baseB);
                SequenceFactory.IntSequenceIterator sequence = new SequenceFactory.IntSequenceIterator(baseA + -1965323951 | baseB);
                sequence.InitialSeed = mix;
                IGenericCursor<int> cursor = ((ICursorCollection<int>)sequence).GetEnumerator();
                try
                {
                    while (cursor.MoveNext())
                    {
                        int item = cursor.Current();
                        accumulator += mix >> 1;
                        mix ^= item + accumulator;
                    }
                }
                finally
                {
                    if (cursor != null)
                        cursor.Release();
                }

                int adjustment = -1182196229 - baseA + baseB ^ mix;
                key ^= (baseA ^ 1657833915 ^ baseB) + -~~-(-~-~~-~(1965323643 - baseA - baseB));
                key ^= -~~-(-~-~~(baseA + 1771581086 ^ baseB));
                key += adjustment;
                secret = key;
                state = state & -307896325 - baseA + baseB ^ (576333307 + baseA ^ baseB);
                if (((int)flags & -~-~~-(-~~-~((baseA ^ 1658478745) - baseB))) == 0)
                    state = 576369933 + baseA ^ baseB;
            }
            else
            {
                key = secret;
            }

            // When state matches, the method returns a fixed three-character string before any
            // seek or read.
            if (state == 1965367911 - baseA - baseB)
            {
                char[] fallback = new char[3];
                fallback[0] = (char)(baseA ^ 1658478801 ^ baseB);
                fallback[1] = '0';
                fallback[2] = (char)(576331727 + baseA - baseB);
                return new string(fallback);
            }

            // The id is turned into a byte offset by XOR with the key and constants, so within one
            // key the same id always seeks the same record.
            int position = id ^ (baseA ^ -310989628) + baseB ^ key;
            position ^= 661311203 + baseA - baseB;
            reader.GetStream().Position = (long)position;

            byte[] stringKey;
            if (sharedKey != null)
            {
                stringKey = sharedKey;
            }
            else
            {
                short length;
                if (keyLength == -1)
                    length = (short)(reader.ReadInt16() ^ (-1658455764 ^ baseA) + baseB ^ position);
                else
                    length = keyLength;

                if (length == 0)
                {
                    stringKey = null;
                }
                else
                {
                    stringKey = reader.ReadBytes(length);
                    // Per-record key bytes are unmasked with secret, using one of its bytes per
                    // position and cycling every four. For example k = 5 shifts by (5 & 3) × 8 =
                    // 8, which selects the second-lowest byte.
                    for (int k = 0; k != stringKey.Length; k++)
                        stringKey[k] ^= (byte)(secret >> ((3 & k) << 3));
                }
            }

            // Once unmasked, the header either marks a redirect or packs three flag bits together
            // with the payload length.
            int header = reader.ReadInt32() ^ position ^ ~-(-~~-~-~-~(1258390744 + baseA - baseB)) ^ key;
            if (header == (-576331641 - baseA | baseB))
            {
                // A redirect's four bytes are reordered into another id, then mixed with the key:
                // bytes a, b, c, d give c | a<<8 | d<<16 | b<<24. A cached target returns at once;
                // otherwise the loop reads that target's record.
                byte[] redirect = reader.ReadBytes(4);
                id = -105727470 + baseA - baseB ^ key;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                if (cache.TryGetValue(id, out text))
                    return text;
                continue;
            }

            // Three flag bits are tested and then masked off, leaving the payload byte count.
            bool isAscii = (header & (489004917 ^ baseA) + baseB) != 0;
            bool isCompressed = (header & (891582125 - baseA ^ baseB)) != 0;
            bool isTransient = (header & (-47865995 ^ baseA) + baseB) != 0;
            header &= -2061207892 - baseA - baseB;

            // Needs a key of at least three bytes. A 32-bit linear congruential generator advances
            // on every even index, and its top 16 bits supply a low byte and then a high byte, so
            // one step feeds two data bytes. Each output byte also XORs key byte 1 and 3 plus the
            // previous stored byte, so every byte depends on its predecessor as read.
            byte[] data = reader.ReadBytes(header);
            byte keyByte = stringKey[1];
            int dataLength = data.Length;
            byte previous = (byte)(dataLength + 11 ^ 7 + keyByte);
            uint generator = (stringKey[0] | (uint)stringKey[2] << 8) + ((uint)previous << 3);
            ushort noise = 0;
            for (int k = 0; k < dataLength; k++)
            {
                if ((1 & k) == 0)
                {
                    generator = generator * (uint)(576118100 + baseA ^ baseB) + (uint)((1652605518 ^ baseA) - baseB);
                    noise = (ushort)(generator >> 16);
                }
                byte noiseByte = (byte)noise;
                noise >>= 8;
                byte current = data[k];
                data[k] = (byte)(keyByte ^ current ^ 3 + previous ^ noiseByte);
                previous = current;
            }

            // When the token's presence and the state test disagree, each byte is also XORed with
            // a token byte chosen by k mod 8 and rotated left by three bits.
            if ((publicKeyToken != null) != !(state == baseA + -1963716135 + baseB))
            {
                for (int k = 0; k < header; k++)
                {
                    byte tokenByte = publicKeyToken[k & 7];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[k] = (byte)(data[k] ^ tokenByte);
                }
            }

            int mode = state - 12;
            byte[] plain;
            int plainLength;
            if (!isCompressed)
            {
                plain = data;
                plainLength = header;
            }
            else
            {
                // Compressed payloads start with the expanded length, stored with bytes 2, 3, 0, 1
                // running from low to high, and the Decompress input follows at offset 4.
                plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                plain = new byte[plainLength];
                Decompress(data, 4, plain);
            }

            // Text is read as one byte per character only when the ASCII flag is set and mode
            // matches. Otherwise the whole buffer is decoded as little-endian UTF-16.
            if (isAscii && mode == 1966931751 - baseA - baseB)
            {
                char[] chars = new char[plainLength];
                for (int k = 0; k < plainLength; k++)
                    chars[k] = (char)plain[k];
                text = new string(chars);
            }
            else
            {
                text = Encoding.Unicode.GetString(plain, 0, plain.Length);
            }

            mode += -1965323822 + baseA + baseB + (3 & mode) << 5;
            // If mode does not match, the decoded text is replaced by a number derived from the
            // header, id and mode, formatted with a one-character format string.
            if (mode != 1966935879 - baseA - baseB)
            {
                int number = header + id ^ baseA + -1964387381 + baseB ^ mode & 1965325242 - baseA - baseB;
                StringBuilder format = new StringBuilder();
                int formatChar = (-1658478883 ^ baseA) + baseB;
                format.Append((char)(byte)formatChar);
                text = number.ToString(format.ToString());
            }

            // Transient records, and any call with intern false, are returned without being
            // cached. Once the cache reaches a fixed count, the reader is closed and the keys
            // dropped, so a later miss goes back through the opening branch.
            if (!isTransient & intern)
            {
                text = string.Intern(text);
                cache[id] = text;
                if (cache.Count == (576329557 + baseA ^ baseB))
                {
                    reader.Close();
                    reader = null;
                    sharedKey = null;
                    publicKeyToken = null;
                }
            }
            return text;
        }
    }

    /// <summary>
    /// Falls back to parsing FullName when GetName throws.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        try
        {
            return assembly.GetName();
        }
        catch
        {
            return new AssemblyName(assembly.FullName);
        }
    }

    /// <summary>
    /// An empty token array becomes null, so LoadString treats unsigned assemblies the same as
    /// missing tokens.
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
    /// Expands a back-reference format into target until target is full. A flag byte is read before
    /// every eight items, and its bits are used low to high. A clear bit copies one literal byte; a
    /// set bit reads two bytes holding a 6-bit count plus 3 and a 10-bit distance. For example
    /// 0x0C, 0x05 gives count 3 + 3 = 6 and distance 0x0C05 &amp; 1023 = 5. Copies go one byte at a
    /// time, so overlapping runs repeat. A distance beyond what has been written ends decoding
    /// early, leaving the rest of target zero.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        // Starting at 128 makes the first shift reach 256, so a flag byte is read before the first
        // item.
        int mask = 128;
        int flagBits = 0;
        int copyFrom;
        int length = target.Length;
        while (written < length)
        {
            if ((mask = mask << 1) == 256)
            {
                mask = 1;
                flagBits = source[offset++];
            }
            if ((flagBits & mask) != 0)
            {
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                copyFrom = written - distance;
                if (copyFrom < 0)
                {
                    return;
                }
                while ((count = count - 1) >= 0 && written < length)
                {
                    target[written++] = target[copyFrom++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    /// <summary>
    /// A small little-endian reader over the resource stream. Fixed-size reads throw
    /// EndOfStreamException when the stream runs out, while ReadBytes returns a shorter array.
    /// </summary>
    private sealed class BinaryStreamReader
    {
        private Stream stream;
        private byte[] buffer;

        public BinaryStreamReader(Stream e)
        {
            this.stream = e;
            this.buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return this.stream;
        }

        public short ReadInt16()
        {
            this.FillBuffer(2);
            return (short)((int)this.buffer[0] | (int)this.buffer[1] << 8);
        }

        public int ReadInt32()
        {
            this.FillBuffer(4);
            return (int)this.buffer[0] | (int)this.buffer[1] << 8 | (int)this.buffer[2] << 16 | (int)this.buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than requested. A single-byte request
        /// uses ReadByte instead.
        /// </summary>
        private void FillBuffer(int e)
        {
            int num = 0;
            int num2 = 0;
            if (e == 1)
            {
                num2 = this.stream.ReadByte();
                if (num2 == -1)
                {
                    this.ThrowEndOfStream();
                }
                this.buffer[0] = (byte)num2;
                return;
            }
            do
            {
                num2 = this.stream.Read(this.buffer, num, e - num);
                if (num2 == 0)
                {
                    this.ThrowEndOfStream();
                }
                num += num2;
            }
            while (num < e);
        }

        /// <summary>
        /// Nulls both fields, so the reader cannot be used afterwards; LoadString drops its
        /// reference at the same point.
        /// </summary>
        public void Close()
        {
            Stream current = this.stream;
            this.stream = null;
            if (current != null)
            {
                current.Close();
            }
            this.buffer = null;
        }

        /// <summary>
        /// Stops at end of stream and trims the array to the bytes actually read, rather than
        /// throwing.
        /// </summary>
        public byte[] ReadBytes(int e)
        {
            if (e < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] result = new byte[e];
            int read = 0;
            do
            {
                int count = this.stream.Read(result, read, e);
                if (count == 0)
                {
                    break;
                }
                read += count;
                e -= count;
            }
            while (e > 0);
            if (read != result.Length)
            {
                byte[] shorter = new byte[read];
                Buffer.BlockCopy(result, 0, shorter, 0, read);
                result = shorter;
            }
            return result;
        }
    }
}
