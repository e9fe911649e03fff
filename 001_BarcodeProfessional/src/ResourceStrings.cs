/*
 * Supplies strings by integer id from an embedded encrypted resource, caching each result. On
 * first use `DecodeString` opens the resource and reads its header. It derives a key from the
 * assembly's public key token and a license key. Each id maps to a stream position holding an
 * entry header, optional key bytes and the encrypted data. Redirect entries send the lookup to
 * another id. Results are interned and cached, and the stream is released after a fixed number of
 * entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
internal static class ResourceStrings {
	/// <summary>
	/// Reads little-endian integers and byte blocks from the resource stream.
	/// </summary>
	private sealed class ResourceStreamReader {
		public ResourceStreamReader(Stream stream) {
			this.stream = stream;
			this.buffer = new byte[4];
		}
		public Stream GetStream() {
			return this.stream;
		}
		public short ReadInt16() {
			this.FillBuffer(2);
			return (short)(this.buffer[0] | this.buffer[1] << 8);
		}
		public int ReadInt32() {
			this.FillBuffer(4);
			return this.buffer[0] | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[3] << 24;
		}
		private void ThrowEndOfStream() {
			throw new EndOfStreamException();
		}
		/// <summary>
		/// Loops until exactly `count` bytes arrive and throws `EndOfStreamException` if the stream
		/// ends first.
		/// </summary>
		private void FillBuffer(int count) {
			int offset = 0;
			int read;
			if (count == 1) {
				read = this.stream.ReadByte();
				if (read == -1) {
					this.ThrowEndOfStream();
				}
				this.buffer[0] = (byte)read;
				return;
			}
			do {
				read = this.stream.Read(this.buffer, offset, count - offset);
				if (read == 0) {
					this.ThrowEndOfStream();
				}
				offset += read;
			}
			while (offset < count);
		}
		/// <summary>
		/// The reader cannot be used after this. `DecodeString` sets the static reader to null so
		/// the next lookup opens a new one.
		/// </summary>
		public void Close() {
			Stream source = this.stream;
			this.stream = null;
			if (source != null) {
				source.Close();
			}
			this.buffer = null;
		}
		/// <summary>
		/// Unlike `FillBuffer`, a short stream does not throw. The returned array is simply trimmed
		/// to the bytes actually read.
		/// </summary>
		public byte[] ReadBytes(int count) {
			if (count < 0) {
				throw new ArgumentOutOfRangeException();
			}
			byte[] array = new byte[count];
			int total = 0;
			do {
				int read = this.stream.Read(array, total, count);
				if (read == 0) {
					break;
				}
				total += read;
				count -= read;
			}
			while (count > 0);
			if (total != array.Length) {
				byte[] trimmed = new byte[total];
				Buffer.BlockCopy(array, 0, trimmed, 0, total);
				array = trimmed;
			}
			return array;
		}
		private Stream stream;
		private byte[] buffer;
	}
	/// <summary>
	/// The whole decode runs under the cache lock, so the shared static reader and key are only
	/// used by one thread at a time.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string GetString(int id) {
		string result;
		lock (ResourceStrings.cache) {
			string cached;
			if (ResourceStrings.cache.TryGetValue(id, out cached)) {
				result = cached;
			} else {
				result = ResourceStrings.DecodeString(id, true);
			}
		}
		return result;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string DecodeString(int id, bool cacheResult) {
		int seedA = -600650736;
		int seedB = 303566422 - seedA;
		string result = null;
		bool lookupCache = false;
		while (true) {
			if (lookupCache && ResourceStrings.cache.TryGetValue(id, out result)) {
				return result;
			}
			lookupCache = true;
			int mixed;
			// First use: builds the resource name and reads the header's shared key-block length.
			// A nonzero length reads the shared block; zero reads a fixed per-entry length
			// instead. Then the key is mixed from `seed`, the license key and a scrambling loop.
			if (ResourceStrings.reader == null) {
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				ResourceStrings.stateFlags |= 1506478264 + seedA - seedB;
				StringBuilder nameBuilder = new StringBuilder();
				int chunk = (seedA ^ 908988843) + seedB;
				nameBuilder.Append((char)chunk).Append((char)(chunk >> 16));
				chunk = 840838746 - seedA - seedB;
				nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
				chunk = (seedA ^ 908857811) + seedB;
				nameBuilder.Append((char)chunk).Append((char)(chunk >> 16));
				chunk = 840576602 - seedA - seedB;
				nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
				chunk = (seedA ^ 908857770) + seedB;
				nameBuilder.Append((char)(chunk >> 16)).Append((char)chunk);
				Stream resourceStream = executingAssembly.GetManifestResourceStream(nameBuilder.ToString());
				ResourceStrings.reader = new ResourceStreamReader(resourceStream);
				short sharedLength = (short)(ResourceStrings.reader.ReadInt16() ^ (short)(-~~-~-(-~-~~(seedA + -303551875 ^ seedB))));
				if (sharedLength != 0) {
					ResourceStrings.sharedKeyBlock = ResourceStrings.reader.ReadBytes(sharedLength);
				} else {
					ResourceStrings.keyBlockLength = (short)(ResourceStrings.reader.ReadInt16() ^ (short)(-~-~-~~-~(-1504845254 - seedA + seedB)));
				}
				AssemblyName assemblyName = ResourceStrings.GetAssemblyName(executingAssembly);
				ResourceStrings.publicKeyToken = ResourceStrings.GetPublicKeyToken(assemblyName);
				mixed = ResourceStrings.seed;
				mixed ^= -1137649096 ^ seedA ^ seedB;
				ResourceStrings.seed = 0;
				long licenseKey = AssemblyKeyProvider.ComputeLicenseKey();
				mixed ^= (int)(uint)licenseKey;
				mixed ^= 518616232 - seedA + seedB;
				mixed ^= -2021862774 + seedA ^ seedB;
				int accumulator = 0;
				int scrambled = mixed;
				EnumeratorHost.RangeEnumerator range = new EnumeratorHost.RangeEnumerator(-1504867896 - seedA | seedB);
				range.StartValue = scrambled;
				ITypedEnumerator<int> enumerator = ((EnumerableBase<int>)range).GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						int step = enumerator.GetCurrent();
						accumulator += scrambled >> 1;
						scrambled ^= accumulator + step;
					}
				} finally {
					if (enumerator != null) {
						enumerator.Dispose();
					}
				}
				int product = scrambled * (1504873187 + seedA - seedB) % ((seedA ^ 401655735) + seedB);
				int adjustment = product ^ -302298168 - seedA - seedB;
				mixed ^= ~-(-~-~~-~-~(-107612065 ^ seedA ^ seedB));
				mixed += adjustment;
				ResourceStrings.xorKey = mixed;
				ResourceStrings.stateFlags = ResourceStrings.stateFlags & -1236432580 - seedA + seedB ^ (-371747630 ^ seedA ^ seedB);
				if ((ResourceStrings.attributeFlags & ~-~-(-~~-~(303566403 - seedA - seedB))) == 0) {
					ResourceStrings.stateFlags = (seedA ^ 371828068) + seedB;
				}
			} else {
				mixed = ResourceStrings.xorKey;
			}
			if (ResourceStrings.stateFlags == 1504911856 + seedA - seedB) {
				char[] fallback = new char[3];
				fallback[0] = (char)(-371749362 ^ seedA ^ seedB);
				fallback[1] = '0';
				fallback[2] = (char)(1504867982 + seedA - seedB);
				return new string(fallback);
			}
			// The id and the key together give the entry's byte offset in the resource.
			int position = id ^ (-740893041 - seedA ^ seedB) ^ mixed;
			position ^= -218586858 + seedA + seedB;
			ResourceStrings.reader.GetStream().Position = (long)position;
			byte[] keyBlock;
			if (ResourceStrings.sharedKeyBlock != null) {
				keyBlock = ResourceStrings.sharedKeyBlock;
			} else {
				short blockLength;
				// A stored length of −1 means each entry carries its own length word before its
				// key block.
				if (ResourceStrings.keyBlockLength == -1) {
					blockLength = (short)(ResourceStrings.reader.ReadInt16() ^ (-1504865008 - seedA ^ seedB) ^ position);
				} else {
					blockLength = ResourceStrings.keyBlockLength;
				}
				if (blockLength == 0) {
					keyBlock = null;
				} else {
					keyBlock = ResourceStrings.reader.ReadBytes(blockLength);
					for (int i = 0; i != keyBlock.Length; i = 1 + i) {
						// Per-entry key bytes are XORed with the four bytes of `xorKey`, low byte
						// first.
						keyBlock[i] ^= (byte)(ResourceStrings.xorKey >> ((i & 3) << 3));
					}
				}
			}
			// The decoded header either marks a redirect or carries three flag bits and the data
			// length.
			int header = ResourceStrings.reader.ReadInt32() ^ position ^ -~~-(-~~-(-~~((seedA ^ 218301552) + seedB))) ^ mixed;
			if (header == (-1504867896 - seedA | seedB)) {
				byte[] redirect = ResourceStrings.reader.ReadBytes(4);
				id = seedA + -254088436 ^ seedB ^ mixed;
				id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
				continue;
			}
			// Flags select single-byte characters, compression and whether to skip caching. The
			// remaining bits give the length.
			bool isSingleByte = (header & 642615754 - seedA + seedB) != 0;
			bool isCompressed = (header & (seedA ^ -1445491114 ^ seedB)) != 0;
			bool skipCache = (header & -967996982 - seedA + seedB) != 0;
			header &= -433557079 ^ seedA ^ seedB;
			byte[] data = ResourceStrings.reader.ReadBytes(header);
			byte keyByte = keyBlock[1];
			int dataLength = data.Length;
			// Each byte is XORed with a key byte, the previous encrypted byte plus 3, and a byte
			// from a linear congruential stream. That stream gives two bytes per step.
			byte previous = (byte)(11 + dataLength ^ keyByte + 7);
			uint state = (keyBlock[0] | (uint)keyBlock[2] << 8) + ((uint)previous << 3);
			ushort streamBits = 0;
			for (int i = 0; i < dataLength; i++) {
				if ((i & 1) == 0) {
					state = state * (uint)(303780435 - seedA - seedB) + (uint)((seedA ^ 376672365) + seedB);
					streamBits = (ushort)(state >> 16);
				}
				byte streamByte = (byte)streamBits;
				streamBits >>= 8;
				byte current = data[i];
				data[i] = (byte)(keyByte ^ current ^ previous + 3 ^ streamByte);
				previous = current;
			}
			if ((ResourceStrings.publicKeyToken != null) != (ResourceStrings.stateFlags != 305174236 - seedA - seedB)) {
				for (int i = 0; i < header; i++) {
					byte tokenByte = ResourceStrings.publicKeyToken[i & 7];
					tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
					data[i] = (byte)(data[i] ^ tokenByte);
				}
			}
			int check = ResourceStrings.stateFlags - 12;
			int length;
			byte[] plain;
			if (!isCompressed) {
				length = header;
				plain = data;
			} else {
				// Compressed data starts with its unpacked length stored in a mixed byte order,
				// and the payload begins at index 4.
				length = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				plain = new byte[length];
				ResourceStrings.Decompress(data, 4, plain);
			}
			// Single-byte data widens each byte to a char. Otherwise the bytes are read as UTF-16.
			if (isSingleByte && check == (369199652 ^ seedA) + seedB) {
				char[] chars = new char[length];
				for (int i = 0; i < length; i++) {
					chars[i] = (char)plain[i];
				}
				result = new string(chars);
			} else {
				result = Encoding.Unicode.GetString(plain, 0, plain.Length);
			}
			check += (303566409 - seedA ^ seedB) + (3 & check) << 5;
			if (check != 1506479824 + seedA - seedB) {
				int fallbackValue = id + header ^ (seedA ^ -371604434 ^ seedB) ^ check & 303567715 - seedA - seedB;
				StringBuilder formatBuilder = new StringBuilder();
				int formatChar = (371749378 ^ seedA) + seedB;
				formatBuilder.Append((char)(byte)formatChar);
				result = fallbackValue.ToString(formatBuilder.ToString());
			}
			// Only entries without the skip flag are cached. Once the cache reaches a fixed count,
			// the stream, shared key block and token are dropped.
			if (!skipCache & cacheResult) {
				result = string.Intern(result);
				ResourceStrings.cache[id] = result;
				if (ResourceStrings.cache.Count == 303568711 - seedA - seedB) {
					ResourceStrings.reader.Close();
					ResourceStrings.reader = null;
					ResourceStrings.sharedKeyBlock = null;
					ResourceStrings.publicKeyToken = null;
				}
			}
			return result;
		}
	}
	/// <summary>
	/// If `GetName` throws, the name is parsed from `FullName` instead.
	/// </summary>
	private static AssemblyName GetAssemblyName(Assembly assembly) {
		AssemblyName result;
		try {
			result = assembly.GetName();
		} catch {
			result = new AssemblyName(assembly.FullName);
		}
		return result;
	}
	/// <summary>
	/// An empty token is turned into null, so later code only has to test for null.
	/// </summary>
	private static byte[] GetPublicKeyToken(AssemblyName name) {
		byte[] token = name.GetPublicKeyToken();
		if (token != null) {
			if (token.Length == 0) {
				token = null;
			}
		}
		return token;
	}
	/// <summary>
	/// Expands an LZ-style stream. A flag byte is read before every eight items, and a set bit
	/// means a two-byte back-reference. For bytes 0x04,0x05 that is (4&gt;&gt;2)+3 = 4 bytes copied
	/// from 5 back. Copying one byte at a time lets references overlap to repeat runs, and a
	/// reference before the start ends decoding.
	/// </summary>
	private static void Decompress(byte[] source, int sourceIndex, byte[] target) {
		int targetIndex = 0;
		int mask = 128;
		int flags = 0;
		int targetLength = target.Length;
		while (targetIndex < targetLength) {
			if ((mask = mask << 1) == 256) {
				mask = 1;
				flags = source[sourceIndex++];
			}
			if ((flags & mask) != 0) {
				int count = (source[sourceIndex] >> 2) + 3;
				int distance = (source[sourceIndex] << 8 | source[sourceIndex + 1]) & 1023;
				sourceIndex += 2;
				int copyIndex = targetIndex - distance;
				if (copyIndex < 0) {
					return;
				}
				while ((count = count - 1) >= 0 && targetIndex < targetLength) {
					target[targetIndex++] = target[copyIndex++];
				}
			} else {
				target[targetIndex++] = source[sourceIndex++];
			}
		}
	}
	private static int xorKey;
	private static byte[] sharedKeyBlock;
	private static short keyBlockLength;
	private static int stateFlags;
	private static ResourceStreamReader reader;
	private static Dictionary<int, string> cache;
	private static int attributeFlags;
	private static int seed;
	private static byte[] publicKeyToken;
	/// <summary>
	/// Creates the cache, sets bit 16 of `attributeFlags` and adjusts `seed` before any lookup
	/// runs.
	/// </summary>
	static ResourceStrings() {
		int offsetA = -87791022;
		int offsetB = offsetA + -1373110075;
		ResourceStrings.cache = new Dictionary<int, string>(-1548689830 - offsetA - offsetB);
		ResourceStrings.attributeFlags = 16 | ResourceStrings.attributeFlags;
		ResourceStrings.seed += ~-(-~~-~-~-~((offsetA ^ -690932647) + offsetB));
	}
}
