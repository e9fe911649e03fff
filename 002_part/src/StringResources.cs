/*
 * Turns integer ids into strings stored in a manifest resource of the executing assembly, and also
 * holds small helpers for rounding doubles, FNV-1a hashing of text and entry points for text
 * serialization. GetString answers from a concurrent cache and otherwise calls DecryptString. On a
 * miss, DecryptString locks the cache, opens the resource on first use and keeps the header values
 * in static fields. It then seeks to an offset derived from the id and reads a length word and
 * payload. Outside the lock it reverses the byte transforms, optionally decompresses, and builds
 * the string from 8-bit or 16-bit characters.
 */
using System.Reflection;

internal static partial class StringResources {
		#region internals
		private static short sharedKeyLength;
		private static int seedAdjust;
		private static int state;
		private static int indexKey;
		private static byte[] tokenKey;
		private static StringResources.ResourceOptions options;
		private static StringResources.ResourceReader reader;
		private static byte[] sharedKey;

		/// <summary>
		/// Maps id to decoded string. Its object is also the monitor for the setup and read
		/// section, so the shared stream position and key fields are used by one thread at a time.
		/// </summary>
		private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, string> cache =
			new System.Collections.Concurrent.ConcurrentDictionary<int, string>();
		#endregion internals

		#region constructors
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static StringResources() {
			int temp1 = -1679509150;
			int temp2 = 1394549807 + temp1;
			seedAdjust += -~-~-~~-~(temp1 ^ 776743163 ^ temp2);
			options |= (StringResources.ResourceOptions)16;
		}
		#endregion constructors

		#region methods
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string GetString(int id) {
			string retVal;
			if (cache.TryGetValue(id, out retVal)) {
				return retVal;
			}
			return DecryptString(id, true);
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string DecryptString(int id, bool intern) {
			int obfSeed = -1614186139;
			int temp1 = obfSeed + 1595105476;
			Assembly locAsm;
			System.Text.StringBuilder stb;
			int temp2;
			string explicitRetVal = null;
			byte[] keyBytes;
			byte[] data;
			byte[] keyStream;
			int keyStreamLength, keyStreamMask;
			int locCmpFlagSum, reverseLength, stateValue;
			bool redirected = false;
			while (true) {
				// The cache is consulted again only after a redirect, because GetString already
				// checked the original id.
				if (redirected && cache.TryGetValue(id, out explicitRetVal)) {
					return explicitRetVal;
				}
				object temp4 = cache;
				bool tflag3 = false;
				try {
					// The ref flag records whether the lock was really taken, so the finally block
					// exits the monitor only in that case.
					System.Threading.Monitor.Enter(temp4, ref tflag3);
					// Runs on first use, and again after Release has nulled reader. It opens the
					// resource, reads the header and derives indexKey and state.
					if (reader == null) {
						Assembly thisAsm = Assembly.GetExecutingAssembly();
						locAsm = thisAsm;
						state |= 1628254670 ^ obfSeed ^ temp1;
						Assembly tempLocAsm = locAsm;
						System.Text.StringBuilder tempStb = new System.Text.StringBuilder();
						stb = tempStb;
						temp2 = -403194660 - obfSeed - temp1;
						stb.Append((char)(byte)(temp2 >> 16)).Append((char)(byte)(temp2)).Append((char)(byte)(temp2 >> 24)).
							Append((char)(byte)(temp2 >> 8));
						temp2 = obfSeed + -1483542566 + temp1;
						stb.Append((char)(byte)(temp2 >> 8)).Append((char)(byte)(temp2)).Append((char)(byte)(temp2 >> 16)).
							Append((char)(byte)(temp2 >> 24));
						temp2 = -1633283723 - obfSeed ^ temp1;
						stb.Append((char)(byte)(temp2 >> 8)).Append((char)(byte)(temp2));
						// The resource name is assembled character by character from the bytes of
						// temp2. If no resource has that name, the stream is null and the first
						// read fails.
						var tempManRes = tempLocAsm.GetManifestResourceStream(stb.ToString());
						reader = new StringResources.ResourceReader(tempManRes);
						// A header value of zero means there is no shared key: the next short
						// becomes sharedKeyLength, which governs per-entry keys. A nonzero value
						// is the byte count of one shared key that follows.
						short tempLength = (short)(reader.ReadShort() ^
							unchecked((short)~-(-~~-(-~-~~((obfSeed ^ -1628831456) + temp1)))));
						if (tempLength == 0) {
							sharedKeyLength = (short)(reader.ReadShort() ^
								unchecked((short)(-~-~~-(-~~-~(-1633258891 - obfSeed ^ temp1)))));
						} else {
							sharedKey = reader.ReadBytes((int)(tempLength));
						}
						var assemblyName = GetAssemblyName(locAsm);
						// Null when the assembly has no public key token; GetPublicKeyToken turns
						// an empty token into null.
						tokenKey = GetPublicKeyToken(assemblyName);
						temp2 = seedAdjust;
						temp2 ^= (obfSeed ^ -1544257100) - temp1;
						seedAdjust = 0;
						temp2 ^= -1738250241 - obfSeed ^ temp1;
						int seed = 0;
						int tempVar = temp2;
						int tseed, tmul;
						tseed = 0;
						tmul = 0;
						int chSeed;
						chSeed = 0;
						int chr = 0;
						ITypedCursor<int> kme = null;
						int limit = 0;
						tseed = tempVar;
						tmul = 1030440827 + obfSeed + temp1 ^ tseed;
						seed = ((1628805043 ^ obfSeed) - temp1) * tmul % (-1622863575 - obfSeed ^ temp1);
						chSeed = 0;
						kme = null;
						chSeed = (obfSeed ^ 1628808187) - temp1;
						chr = 0;
						limit = seed;
						SequenceGenerators.OuterSequenceIterator iterator = new SequenceGenerators.OuterSequenceIterator(-1595105476 - obfSeed ^ temp1);
						iterator.InitialLimit = limit;
						kme = ((ITypedSequence<int>)iterator).GetEnumerator();
						try {
							// Every value the enumerator yields is mixed into seed. The finally
							// block disposes the enumerator even if MoveNext throws.
							while (kme.MoveNext()) {
								chr = kme.Current;
								seed ^= chr - chSeed;
								chSeed -= seed + 3 >> 8;
							}
						} finally {
							if (kme != null) {
								kme.Dispose();
							}
						}
						int newSeed = seed;
						temp2 ^= ~-~-(-~~-(-~~(192138495 + obfSeed + temp1)));
						temp2 += newSeed;
						// Kept in a static so that later calls take the else branch and reuse it
						// without recomputing.
						indexKey = temp2;
						state = state & (-1863541056 - obfSeed ^ temp1) ^ 1633273590 + obfSeed + temp1;
						// If the options bit set by the static constructor is clear, state is
						// forced to a different fixed value.
						if (((int)options & -~~-(-~~-(-~~(-1628808004 ^ obfSeed ^ temp1)))) == 0) {
							state = -1633222840 - obfSeed - temp1;
						}
					} else {
						temp2 = indexKey;
					}
					// When state holds this value, a fixed three-character string is returned
					// without reading the resource.
					if (state == 1633310764 + obfSeed + temp1) {
						char[] tempCharVar3 = 
							new char[3];
						tempCharVar3[0] = (char)((obfSeed ^ 1628808164) - temp1);
						tempCharVar3[1] = '0';
						tempCharVar3[2] = (char)(obfSeed + 1633266890 + temp1);
						return new string(tempCharVar3);
					}
					// The id is XORed with constants and temp2 to give the entry's byte offset.
					// The stream position is shared, which is why this runs under the lock.
					int encIndex = id ^ (obfSeed ^ -1866240625) - temp1 ^ temp2;
					encIndex ^= -46199073 - obfSeed + temp1;
					reader.GetStream().Position = (long)encIndex;
					if (sharedKey != null) {
						keyBytes = sharedKey;
					} else {
						short tempLength;
						// A sharedKeyLength of -1 means each entry stores its own key length as a
						// short, XORed with encIndex. Any other value is used as a fixed length,
						// and zero gives no key.
						if (sharedKeyLength == -1) {
							tempLength = (short)(reader.ReadShort() ^
								(obfSeed + 1595099976 ^ temp1) ^ encIndex);
						} else {
							tempLength = sharedKeyLength;
						}
						if (tempLength == 0) {
							keyBytes = null;
						} else {
							keyBytes = reader.ReadBytes((int)(tempLength));
							// Each key byte is XORed with one byte of indexKey, low byte first and
							// cycling every four: i=0 uses bits 0-7, i=1 bits 8-15, and i=5 uses
							// (5&3)<<3 = 8, so bits 8-15 again.
							for (int i = 0; i != keyBytes.Length; ++i) {
								keyBytes[i] ^= (byte)(indexKey >> ((i & 3) << 3));
							}
						}
					}
					// One word carries both the payload byte count and the flag bits. A particular
					// decoded value marks a redirect instead of a payload.
					keyStreamLength = reader.ReadInt() ^
						encIndex ^
						unchecked((~-(-~~-~-~-~((obfSeed ^ 714550050) - temp1)))) ^
						temp2;
					if (keyStreamLength == (-1595105476 - obfSeed ^ temp1)) {
						byte[] tempBytes4 = reader.ReadBytes(4);
						id = (obfSeed ^ -714550064) + temp1 ^ temp2;
						// The target id is assembled from four bytes in the order tempBytes4[1],
						// [3], [0], [2], from high byte to low, and XORed with the negated
						// constant.
						id = ((tempBytes4[2] | tempBytes4[3] << 16 | tempBytes4[0] << 8 | tempBytes4[1] << 24)) ^
							unchecked(-id);
						redirected = true;
						continue;
					}
					stateValue = state;
					locCmpFlagSum = -1631658988 - obfSeed - temp1;
					reverseLength = stateValue - 12;
					// keyStreamMask keeps the full word for the flag tests after the lock, while
					// keyStreamLength is masked down to the payload byte count.
					keyStreamMask = keyStreamLength;
					keyStreamLength &= (obfSeed ^ -1897243469) + temp1;
					data = reader.ReadBytes(keyStreamLength);
					keyStream = tokenKey;
				} finally {
					if (tflag3) {
						System.Threading.Monitor.Exit(temp4);
					}
				}
				break;
			}
			// The three flags select 8-bit characters, a compressed payload, and leaving the
			// result out of the cache.
			bool isAscii = (keyStreamMask & (obfSeed + 1058234564 ^ temp1)) != 0;
			bool isCompressed = (keyStreamMask & 552378172 - obfSeed + temp1) != 0;
			bool skipCache = (keyStreamMask & unchecked((obfSeed ^ -1592417460) - temp1)) != 0;
			byte[] key = keyBytes;
			byte[] buffer = data;
			int length = 0;
			byte current = 0;
			byte keyByte = 0;
			int index = 0;
			byte previous = 0;
			ushort bits = 0;
			uint generator = 0u;
			byte streamByte = 0;
			keyByte = key[1];
			length = buffer.Length;
			// The chain seed mixes the payload length with keyByte. For example, length 5 and
			// keyByte 0x10 give (5+11) ^ (0x10+7) = 16 ^ 23 = 7.
			previous = unchecked((byte)(length + 11 ^ keyByte + 7));
			generator = (uint)((key[0] | key[2] << 8) +
				((int)previous << 3));
			bits = 0;
			// The generator advances on even indexes only. The upper 16 bits of its value feed two
			// output bytes: the low byte at the even index and the high byte at the following odd
			// index.
			for (index = 0; index < length; index++) {
				if ((index & 1) == 0) {
					generator = generator * (uint)(1633480815 + obfSeed + temp1) + 
						(uint)(obfSeed ^ 1630748047 ^ temp1);
					bits = (ushort)(generator >> 16);
				}
				streamByte = (byte)bits;
				bits >>= 8;
				current = buffer[index];
				// Addition binds tighter than XOR, so the byte is current ^ keyByte ^ (previous+3)
				// ^ streamByte. previous holds the stored, undecoded byte, so each step chains on
				// the input rather than the output.
				buffer[index] = (byte)(current ^ keyByte ^ previous + 3 ^ streamByte);
				previous = current;
			}
			data = buffer;
			// This reads as (keyStream != null) != (stateValue != locCmpFlagSum). The pass runs
			// when exactly one of these two tests holds.
			if (keyStream != null != !(stateValue == locCmpFlagSum)) {
				for (int i = 0; i < keyStreamLength; i++) {
					byte tempKeyByte;
					tempKeyByte = keyStream[i & 7];
					// Each token byte, taken cyclically by i & 7, is rotated left by 3 bits; for
					// example 0x81 becomes 0x0C.
					tempKeyByte = unchecked((byte)(tempKeyByte << 3 | tempKeyByte >> 5));
					data[i] = (byte)(data[i] ^ tempKeyByte);
				}
			}
			int retValLength;
			byte[] decompressedData;
			if (!isCompressed) {
				retValLength = keyStreamLength;
				decompressedData = data;
			} else {
				// The uncompressed length is assembled from data[1], data[0], data[3] and data[2],
				// from high byte to low. The compressed stream starts at offset 4.
				retValLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				decompressedData = new byte[retValLength];
				Decompress(data, 4, decompressedData);
			}
			// On the 8-bit path each byte widens to one char. Otherwise byte pairs are read as
			// little-endian UTF-16 code units.
			if (isAscii && reverseLength == locCmpFlagSum - 12)
			{
				char[] tempCharVar = 
					new char[retValLength];
				int i;
				for (i = 0; i < retValLength; i++) {
					tempCharVar[i] = (char)(decompressedData[i]);
				}
				explicitRetVal = new string(tempCharVar);
			} else {
				char[] tempCharVar2 = 
					new char[retValLength / 2];
				int j = 0;
				for (int i = 0; i < retValLength; i += 2) {
					tempCharVar2[j++] = (char)(decompressedData[i] | decompressedData[i + 1] << 8);
				}
				explicitRetVal = new string(tempCharVar2);
			}
			// Shift binds looser than addition, so this is (reverseLength + constant +
			// (reverseLength & 3)) << 5. When the comparison below fails, the decoded text is
			// replaced by formatValue, formatted with a one-character format string built from
			// temp2.
			reverseLength += -1633266675 - obfSeed - temp1 + (reverseLength & 3) << 5;
			if (reverseLength != locCmpFlagSum - 12 + ((1595105521 + obfSeed ^ temp1) + (locCmpFlagSum - 12 & 3) << 5))
			{
				int formatValue = id + keyStreamLength ^ -1594168908 - obfSeed + temp1 ^ reverseLength & (obfSeed ^ 1628808769 ^ temp1);
				stb = new System.Text.StringBuilder();
				temp2 = -1595105388 - obfSeed + temp1;
				stb.Append((char)(byte)(temp2));
				explicitRetVal = formatValue.ToString(stb.ToString());
			}
			// Uses non-short-circuit &. Interning makes repeated lookups share one string
			// instance, and the cache key is the id after any redirect.
			if (!skipCache & intern) {
				explicitRetVal = string.Intern(explicitRetVal);
				cache[id] = explicitRetVal;
				// When the cache count equals a fixed number, the stream is closed and the keys
				// are dropped under the lock. A later miss sees reader null and reopens the
				// resource.
				if (cache.Count == 
					(obfSeed ^ 1628808103) - temp1)
				{
					lock (cache) {
						if (reader != null) {
							reader.Release();
							reader = null;
							sharedKey = null;
							tokenKey = null;
						}
					}
				}
			}
			return explicitRetVal;
		}

		/// <summary>
		/// Any exception from GetName falls back to parsing the assembly's FullName.
		/// </summary>
		private static System.Reflection.AssemblyName GetAssemblyName(Assembly locAsm) {
			System.Reflection.AssemblyName locAsmName;
			try {
				System.Reflection.AssemblyName tempAsmName = locAsm.GetName();
				locAsmName = tempAsmName;
			} catch {
				System.Reflection.AssemblyName tempAsmName = new System.Reflection.AssemblyName(locAsm.FullName);
				locAsmName = tempAsmName;
			}
			return locAsmName;
		}

		private static byte[] GetPublicKeyToken(System.Reflection.AssemblyName locAsmName) {
			byte[] asmPublicKeyToken = locAsmName.GetPublicKeyToken();
			if (asmPublicKeyToken != null) {
				if (asmPublicKeyToken.Length == 0) {
					asmPublicKeyToken = null;
				}
			}
			return asmPublicKeyToken;
		}

		/// <summary>
		/// Each flag byte controls the next eight items, starting with its lowest bit; mask begins
		/// at 128, so the first shift reaches 256 and loads a flag byte. A set bit marks a two-byte
		/// back-reference: the count is the top 6 bits plus 3, and the distance is the low 10 bits.
		/// For example, bytes 0x0C 0x05 give count 6 and distance 5. A clear bit copies one literal
		/// byte.
		/// </summary>
		private static void Decompress(byte[] source, int sourceIndex, byte[] destination) {
			int destIndex = 0;
			int mask, copyIndex;
			int flags = 0;
			mask = 128;
			int destLength = destination.Length;
			while (destIndex < destLength) {
				if ((mask = mask << 1) == 256) {
					mask = 1;
					flags = source[sourceIndex++];
				}
				if ((flags & mask) != 0) {
					int count = (source[sourceIndex] >> 2) + 3;
					int distance = (source[sourceIndex] << 8 | source[sourceIndex + 1]) & 1023;
					sourceIndex += 2;
					copyIndex = destIndex - distance;
					// A reference that points before the start of the output ends decoding, which
					// leaves the remaining bytes zero.
					if (copyIndex < 0) {
						return;
					}
					// Copying byte by byte lets overlapping references repeat a pattern; a
					// distance of 1 repeats the last byte count times.
					while ((count = count - 1) >= 0 && destIndex < destLength) {
						destination[destIndex++] = destination[copyIndex++];
					}
				} else {
					destination[destIndex++] = source[sourceIndex++];
				}
			}
		}
		#endregion methods

		#region nested types
		#region BinaryReader
		/// <summary>
		/// Reads little-endian values from the stream through a 4-byte scratch buffer.
		/// </summary>
		private sealed class ResourceReader {
			private System.IO.Stream stream;
			private byte[] buffer;
			public ResourceReader(System.IO.Stream source) {
				stream = source;
				buffer = new byte[4];
			}

			public System.IO.Stream GetStream() {
				StringResources.ResourceReader temp = this;
				System.IO.Stream tempVar = temp.stream;
				return tempVar;
			}

			public short ReadShort() {
				FillBuffer(2);
				return unchecked((short)(buffer[0] | buffer[1] << 8));
			}
			public int ReadInt() {
				FillBuffer(4);
				return unchecked(buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24);
			}

			private static void ThrowEndOfStream() {
				throw new System.IO.EndOfStreamException();
			}

			/// <summary>
			/// Loops because Stream.Read may return fewer bytes than requested. Reaching end of
			/// stream throws EndOfStreamException.
			/// </summary>
			private void FillBuffer(int count) {
				int tempC = 0;
				int tempR = 0;
				if (count == 1) {
					tempR = stream.ReadByte();
					if (tempR == -1) {
						ThrowEndOfStream();
					}
					buffer[0] = unchecked((byte)tempR);
					return;
				}
				do {
					tempR = stream.Read(buffer, tempC, count - tempC);
					if (tempR == 0) {
						ThrowEndOfStream();
					}
					tempC += tempR;
				} while (tempC < count);
			}

			/// <summary>
			/// The fields are nulled before the stream is closed, so any later read on this reader
			/// throws.
			/// </summary>
			public void Release() {
				System.IO.Stream tempReader = stream;
				stream = null;
				if (tempReader != null)
					tempReader.Close();
				buffer = null;
			}

			/// <summary>
			/// Unlike ReadShort and ReadInt, this returns a shortened array at end of stream
			/// instead of throwing.
			/// </summary>
			public byte[] ReadBytes(int length) {
				if (length < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				byte[] result = new byte[length];
				int i = 0;
				do {
					int read = stream.Read(result, i, length);
					if (read == 0) {
						break;
					}
					i += read;
					length -= read;
				} while (length > 0);
				if (i != result.Length) {
					byte[] array = new byte[i];
					System.Buffer.BlockCopy(result, 0, array, 0, i);
					result = array;
				}
				return result;
			}
		}
		#endregion BinaryReader
		#endregion nested types
	}
	#region HelperMethods
	internal static class DoubleExtensions {
		#region methods
		/// <summary>
		/// Rounds half away from zero and clamps results below 1 to 1: 2.5 gives 3, 0.4 gives 1,
		/// and -3.2 gives 1.
		/// </summary>
		internal static int RoundToPositiveInt(this double value) {
			int tempValue = unchecked((int)System.Math.Round(value, 0, System.MidpointRounding.AwayFromZero));
			if (tempValue < 1)
				return 1;
			return tempValue;
		}

		internal static double RoundToDigits(this double value, int digits) {
			// Math.Round accepts only 0 to 15 digits; any other count returns the value unchanged.
			// For example, 1.25 with one digit gives 1.3.
			if (digits >= 0 && digits <= 15) {
				return System.Math.Round(value, digits, System.MidpointRounding.AwayFromZero);
			} else {
				return value;
			}
		}
		#endregion methods
	}
	#endregion HelperMethods

	#region Node_HashCode
	internal sealed class Fnv1aHash {
		#region methods
		/// <summary>
		/// Each UTF-16 code unit is XORed whole, not split into bytes, before multiplying by the
		/// FNV prime. Null gives 0, and an empty string gives the offset basis 2166136261.
		/// </summary>
		internal static uint ComputeHash(string text) {
			if (text != null) {
				{
					uint hash = 2166136261;
					int i = 0;
					while (i < text.Length) {
						hash = unchecked(((text[i] ^ hash) * (uint)16777619));
						++i;
					}
					return hash;
				}
			}
			return 0;
		}
		#endregion methods
	}
	#endregion Node_HashCode

	#region helpers
	internal static class TextSerializer {
		#region public methods
		/// <summary>
		/// Each call builds a new ObjectWriter bound to the given context. The TextWriter overload
		/// below does the same.
		/// </summary>
		public static void Serialize(object value, JsonDeserializer context, System.Text.StringBuilder output) {
			JsonDeserializer locContext = context;
			ObjectWriter wrt = new ObjectWriter(locContext);
			wrt.Write(value, output);
		}

		public static void Serialize(object value, JsonDeserializer context, System.IO.TextWriter output) {
			JsonDeserializer locContext = context;
			ObjectWriter wrt = new ObjectWriter(locContext);
			wrt.Write(value, output);
		}

		public static object DeserializeString(string text, JsonDeserializer context) {
			JsonDeserializer locContext = context;
			// The exception message comes from the id lookup in StringResources.
			if (locContext == null) {
				throw new System.ArgumentNullException(StringResources.GetString(-2121956279));
			}
			System.IO.TextReader txtRdr = new System.IO.StringReader(text);
			return Deserialize(txtRdr, context);
		}

		public static object Deserialize(System.IO.TextReader reader, JsonDeserializer context) {
			JsonDeserializer locContext = context;
			if (locContext == null) {
				throw new System.ArgumentNullException(StringResources.GetString(-2121956226));
			}
			// Each call creates a new TextDeserializer bound to the context, which reads from the
			// supplied reader.
			TextDeserializer rdr = new TextDeserializer(locContext);
			return rdr.Read(reader);
		}
		#endregion public methods
	}
	#endregion helpers
