internal static partial class EmbeddedResourceStrings {
    /// <summary>
    /// Set only when the resource header gives a nonzero length; every entry then uses this one key
    /// instead of a key of its own.
    /// </summary>
    private static byte[] sharedKey;
    /// <summary>
    /// Maps ids to decoded strings. It is also the lock object GetString holds around both lookup
    /// and decoding.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, string> cache;
    /// <summary>
    /// Starts at zero and is reshaped by fixed arithmetic when the reader opens. It then chooses
    /// between the three-character result, the public key token step, and the ASCII and
    /// number-formatting branches through the check value.
    /// </summary>
    private static int state;
    /// <summary>
    /// Null when the assembly's public key token is missing or empty.
    /// </summary>
    private static byte[] publicKeyToken;
    /// <summary>
    /// Per-entry key length used when there is no shared key; -1 means each entry stores its own
    /// length before its key bytes.
    /// </summary>
    private static short keyLength;
    /// <summary>
    /// Mixed into the stream key on the first open and then cleared to zero.
    /// </summary>
    private static int seed;
    private static DecodeFlags flags;
    /// <summary>
    /// Opened lazily on the first decode. It is released once the cache reaches a computed size,
    /// and a later miss reopens it through the first branch of Decode.
    /// </summary>
    private static ResourceStreamReader reader;
    /// <summary>
    /// Key derived when the reader opens. It locates entries in the stream and unmasks per-entry
    /// keys.
    /// </summary>
    private static int streamKey;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static EmbeddedResourceStrings() {
        // Sizes the cache and sets seed from fixed arithmetic. It also sets the Enabled flag; if
        // that bit were clear, the first decode would force state to a fixed value.
        int offset;
        int baseValue = -1839843439;
        offset = -242949598 - baseValue;
        cache = new System.Collections.Generic.Dictionary<int, string>(baseValue + -858231821 ^ offset);
        seed += ~-~-(-~~-~((baseValue ^ 1946521969) + offset));
        flags = DecodeFlags.Enabled | flags;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string GetString(int id) {
        string result;
        // The cache doubles as the lock, so lookup, decoding and cache insertion happen under one
        // monitor; Decode's own cache reads run inside it.
        System.Collections.Generic.Dictionary<int, string> syncRoot = cache;
        System.Threading.Monitor.Enter(syncRoot);
        try {
            string cached;
            if (cache.TryGetValue(id, out cached)) {
                result = cached;
            } else {
                result = Decode(id, true);
            }
        } finally {
            System.Threading.Monitor.Exit(syncRoot);
        }
        return result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string Decode(int id, bool cacheResult) {
        // Every constant in this method comes from this fixed pair combined with literals. The
        // loop only repeats when an entry redirects to another id.
        int keyA = 2133433983;
        int keyB = 747611935 + keyA;
        string result = null;
        while (true) {
            int key;
            if (reader == null) {
                // First use: builds the manifest resource name one character at a time from
                // arithmetic, opens that resource stream and reads its header.
                System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                state |= (-721926561 ^ keyA) - keyB;
                System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();
                int chunk = -210142999 - keyA + keyB;
                nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
                chunk = (keyA ^ -1265370147) - keyB;
                nameBuilder.Append((char)chunk).Append((char)(chunk >> 16));
                chunk = keyA + -182109204 + keyB;
                nameBuilder.Append((char)chunk).Append((char)(chunk >> 16));
                chunk = 182715422 - keyA ^ keyB;
                nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
                chunk = keyA + 1284556579 - keyB;
                nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
                chunk = -191497243 ^ keyA ^ keyB;
                nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
                chunk = -747603734 - keyA + keyB;
                nameBuilder.Append((char)chunk);
                System.IO.Stream stream = executingAssembly.GetManifestResourceStream(nameBuilder.ToString());
                reader = new ResourceStreamReader(stream);
                // The first 16-bit value, unmasked, is the shared key length. Zero means a second
                // 16-bit value follows, giving the per-entry key length instead.
                short sharedKeyLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~-~~(728703443 ^ keyA ^ keyB))));
                if (sharedKeyLength != 0) {
                    sharedKey = reader.ReadBytes(sharedKeyLength);
                } else {
                    keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~(keyA + 747622978 - keyB)));
                }
                System.Reflection.AssemblyName assemblyName = GetAssemblyName(executingAssembly);
                publicKeyToken = GetPublicKeyToken(assemblyName);
                // The stream key mixes seed, the low 32 bits of TickCounter.GetTicks, several
                // constants, and a value stirred by iterating a ValueSequenceIterator seeded from
                // the key.
                key = seed;
                key ^= 2054594953 - keyA ^ keyB;
                seed = 0;
                long ticks = TickCounter.GetTicks();
                key ^= (int)(uint)ticks;
                key ^= (1726273184 ^ keyA) - keyB;
                key ^= 1015283283 - keyA ^ keyB;
                int mixed = ((-728710092 ^ keyA) - keyB) * key % (keyA + 720660980 ^ keyB);
                int accumulator = 0;
                SequenceSource.ValueSequenceIterator sequence = new SequenceSource.ValueSequenceIterator(-747611937 - keyA | keyB);
                sequence.Seed = mixed;
                ITypedIterator<int> iterator = ((EnumerableBase<int>)sequence).GetEnumerator();
                try {
                    while (iterator.MoveNext()) {
                        int value = iterator.GetCurrent();
                        accumulator += mixed >> 1;
                        mixed ^= accumulator + value;
                    }
                } finally {
                    if (iterator != null) {
                        iterator.Dispose();
                    }
                }
                int mixedResult = keyA + -1325377195 + keyB ^ mixed;
                key ^= 720227663 - keyA - keyB + -~~-(-~-~~(-719512366 + keyA ^ keyB));
                key ^= ~-(-~~-~-~((1791670830 ^ keyA) + keyB));
                key = mixedResult + key;
                streamKey = key;
                state = state & (594565483 - keyA ^ keyB) ^ (728713881 ^ keyA) + keyB;
                // When the tested flag bits are clear, state is forced to a fixed value.
                if (((int)flags & -~-~-~~-~(719512590 - keyA - keyB)) == 0) {
                    state = (728692835 ^ keyA) + keyB;
                }
            } else {
                key = streamKey;
            }
            // When state holds this value, a fixed three-character string is returned in place of
            // any lookup, and nothing is cached.
            if (state == 719556567 - keyA - keyB) {
                char[] failure = new char[3];
                failure[0] = (char)(-728704071 ^ keyA ^ keyB);
                failure[1] = '0';
                failure[2] = (char)(keyA + 747612023 - keyB);
                result = new string(failure);
                return result;
            }
            // An entry's byte offset is its id XORed with constants and the key; the stream is
            // then positioned there.
            int position = id ^ (keyA ^ 1409144702) + keyB ^ key;
            position ^= 804492169 - keyA - keyB;
            reader.BaseStream.Position = position;
            byte[] entryKey;
            if (sharedKey != null) {
                entryKey = sharedKey;
            } else {
                short entryKeyLength;
                // With keyLength equal to -1, the entry's own length is read and unmasked with its
                // position; otherwise the fixed length is used.
                if (keyLength == -1) {
                    entryKeyLength = (short)(reader.ReadInt16() ^ (keyA + -719508147 ^ keyB) ^ position);
                } else {
                    entryKeyLength = keyLength;
                }
                if (entryKeyLength == 0) {
                    entryKey = null;
                } else {
                    entryKey = reader.ReadBytes(entryKeyLength);
                    for (int index = 0; index != entryKey.Length; index++) {
                        // Key bytes are unmasked with streamKey's bytes in turn, low byte first.
                        // The shift is (index & 3) * 8, so index 5 uses shift 8.
                        entryKey[index] ^= (byte)(streamKey >> ((3 & index) << 3));
                    }
                }
            }
            // The 32-bit header, unmasked, is either a redirect marker or three flag bits plus a
            // byte length.
            int header = reader.ReadInt32() ^ position ^ ~-~-(-~~-~(1752752909 - keyA + keyB)) ^ key;
            if (header == (keyA ^ 728704031 | keyB)) {
                byte[] redirect = reader.ReadBytes(4);
                id = -1780852242 - keyA - keyB ^ key;
                // A redirect's four bytes rebuild another id (byte 1 highest, then 3, 0, 2) XORed
                // with a negated constant. A cached result is returned; otherwise the loop
                // re-seeks with the new id.
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                if (cache.TryGetValue(id, out result)) {
                    return result;
                }
                continue;
            }
            bool isAscii = (header & keyA + 1427971043 + keyB) != 0;
            bool isCompressed = (header & 1793254429 - keyA - keyB) != 0;
            bool skipCache = (header & (210741023 + keyA ^ keyB)) != 0;
            // After the flag bits are masked off, the header is the number of data bytes to read.
            header &= 987948060 - keyA - keyB;
            byte[] data = reader.ReadBytes(header);
            // The salt and generator need entryKey bytes 0 to 2, so an entry key at this point
            // holds at least three bytes.
            byte salt = entryKey[1];
            int length = data.Length;
            byte previous = (byte)(11 + length ^ 7 + salt);
            uint generator = (entryKey[0] | (uint)entryKey[2] << 8) + ((uint)previous << 3);
            ushort mask = 0;
            int dataIndex = 0;
            while (dataIndex < length) {
                if ((dataIndex & 1) == 0) {
                    // A linear congruential generator advances on every even index. The low byte
                    // of its top 16 bits masks that byte, and the high byte masks the next one.
                    generator = generator * (uint)(-719298592 + keyA + keyB) + (uint)((-722044386 ^ keyA) - keyB);
                    mask = (ushort)(generator >> 16);
                }
                byte maskByte = (byte)mask;
                mask >>= 8;
                byte current = data[dataIndex];
                // Each byte is XORed with the salt, the previous encoded byte plus 3 (addition
                // binds tighter than XOR), and the mask byte. Keeping the encoded byte in previous
                // chains every byte to the one before it.
                data[dataIndex] = (byte)(salt ^ current ^ previous + 3 ^ maskByte);
                dataIndex = 1 + dataIndex;
                previous = current;
            }
            if (publicKeyToken != null != !(state == -746004121 - keyA + keyB)) {
                for (int index = 0; index < header; index++) {
                    byte tokenByte = publicKeyToken[index & 7];
                    // Token bytes are rotated left by three bits and used in turn over eight
                    // positions. For example, 0x81 becomes 0x0C.
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[index] = (byte)(data[index] ^ tokenByte);
                }
            }
            int check = state - 12;
            int charCount;
            byte[] bytes;
            if (!isCompressed) {
                charCount = header;
                bytes = data;
            } else {
                // Compressed entries begin with the decoded length, stored as byte 1 highest, then
                // 0, 3, 2; decompression starts after those four bytes.
                charCount = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                bytes = new byte[charCount];
                Decompress(data, 4, bytes);
            }
            // The ASCII form turns one byte into one character only when the check value also
            // matches. Otherwise the bytes are read as UTF-16 little endian.
            if (isAscii && check == (keyA ^ -729263205 ^ keyB)) {
                char[] chars = new char[charCount];
                for (int index = 0; index < charCount; index++) {
                    chars[index] = (char)bytes[index];
                }
                result = new string(chars);
            } else {
                result = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            }
            check += 747612062 + keyA - keyB + (3 & check) << 5;
            // When the adjusted check value differs, the text is replaced by a number built from
            // the length, the id and the check value, formatted with a one-character format
            // string.
            if (check != (keyA ^ -729267333 ^ keyB)) {
                int number = header + id ^ keyA + -718576037 + keyB ^ check & (719511314 - keyA ^ keyB);
                System.Text.StringBuilder format = new System.Text.StringBuilder();
                int formatChar = (keyA ^ -728704119) - keyB;
                format.Append((char)(byte)formatChar);
                result = number.ToString(format.ToString());
            }
            // The non-short-circuit & evaluates both operands. Entries flagged to skip the cache
            // are decoded again on every call.
            if (!skipCache & cacheResult) {
                result = string.Intern(result);
                cache[id] = result;
                // Reaching this cache size closes the stream and drops the keys and token.
                if (cache.Count == -747609610 - keyA + keyB) {
                    reader.Release();
                    reader = null;
                    sharedKey = null;
                    publicKeyToken = null;
                }
            }
            return result;
        }
    }
    private static System.Reflection.AssemblyName GetAssemblyName(System.Reflection.Assembly assembly) {
        System.Reflection.AssemblyName name;
        // If GetName throws, the name is parsed from FullName instead.
        try {
            name = assembly.GetName();
        } catch {
            name = new System.Reflection.AssemblyName(assembly.FullName);
        }
        return name;
    }
    private static byte[] GetPublicKeyToken(System.Reflection.AssemblyName name) {
        byte[] token = name.GetPublicKeyToken();
        if (token != null) {
            // An empty token is turned into null, so an assembly with no token is treated the same
            // as one where the call returned null.
            if (token.Length == 0) {
                token = null;
            }
        }
        return token;
    }
    /// <summary>
    /// LZ-style decoder. Each flag byte governs the next eight items, lowest bit first; a set bit
    /// marks a two-byte back-reference and a clear bit a literal byte.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] destination) {
        int written = 0;
        int flagBit, copyFrom;
        int flagByte = 0;
        // Starting at 128 makes the first shift reach 256, so a flag byte is read before the first
        // item.
        flagBit = 128;
        int total = destination.Length;
        while (written < total) {
            if ((flagBit = flagBit << 1) == 256) {
                flagBit = 1;
                flagByte = source[offset++];
            }
            if ((flagByte & flagBit) != 0) {
                // Bytes 0x0C 0x05 give a length of (0x0C >> 2) + 3 = 6 and a distance of 0x0C05 &
                // 1023 = 5. Lengths run from 3 to 66 and distances up to 1023.
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                copyFrom = written - distance;
                // A reference before the start of the output stops decoding, and the rest of the
                // destination stays zero.
                if (copyFrom < 0) {
                    return;
                }
                while ((count = count - 1) >= 0 && written < total) {
                    // Copying one byte at a time lets a reference overlap its own output,
                    // repeating short runs.
                    destination[written++] = destination[copyFrom++];
                }
            } else {
                destination[written++] = source[offset++];
            }
        }
    }
    private sealed class ResourceStreamReader {
        private System.IO.Stream stream;
        private byte[] buffer;
        public ResourceStreamReader(System.IO.Stream stream) {
            this.stream = stream;
            buffer = new byte[4];
        }
        public System.IO.Stream BaseStream {
            get {
                return stream;
            }
        }
        /// <summary>
        /// Little-endian reads. Fill gathers exactly the requested bytes or throws
        /// EndOfStreamException.
        /// </summary>
        public short ReadInt16() {
            Fill(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }
        public int ReadInt32() {
            Fill(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }
        private void ThrowEndOfStream() {
            throw new System.IO.EndOfStreamException();
        }
        private void Fill(int count) {
            int filled = 0;
            int read = 0;
            if (count == 1) {
                read = stream.ReadByte();
                if (read == -1) {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do {
                read = stream.Read(buffer, filled, count - filled);
                if (read == 0) {
                    ThrowEndOfStream();
                }
                filled += read;
            } while (filled < count);
        }
        public void Release() {
            System.IO.Stream current = stream;
            stream = null;
            if (current != null) {
                current.Close();
            }
            buffer = null;
        }
        /// <summary>
        /// Unlike Fill, a short stream does not throw here; the returned array is trimmed to the
        /// bytes actually read.
        /// </summary>
        public byte[] ReadBytes(int count) {
            if (count < 0) {
                throw new System.ArgumentOutOfRangeException();
            }
            byte[] bytes = new byte[count];
            int total = 0;
            do {
                int read = stream.Read(bytes, total, count);
                if (read == 0) {
                    break;
                }
                total += read;
                count -= read;
            } while (count > 0);
            if (total != bytes.Length) {
                byte[] trimmed = new byte[total];
                System.Buffer.BlockCopy(bytes, 0, trimmed, 0, total);
                bytes = trimmed;
            }
            return bytes;
        }
    }
}
