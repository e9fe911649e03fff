/*
 * Helpers for barcode symbols and binary data. One symbol class prepares bracket-coded input
 * before handing it to its QR encoder base. A static utility class converts text with the codec's
 * Latin1 and Utf8 encodings, deflates or inflates byte ranges, filters item lists and compares
 * nodes. A verifier checks a two-part signature with modular exponentiation. A symbol writer emits
 * a start pattern, one pattern per character, an optional check digit and a stop pattern.
 */
using System;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Cryptography;


internal sealed class GS1AztecSymbol : QrCodeEncoder{
	private bool flag;

	public bool GetFlag(){ return flag; }

	public void SetFlag(bool state){ flag = state; }

	/// <summary>
	/// Order matters: segments are validated only when the flag is set, and the caption is taken
	/// from the contracted code only if no encoded output exists yet. The expanded code then has
	/// each 'È' replaced by a string-table value, and the same value is prefixed before the base
	/// class draws the modules.
	/// </summary>
	protected override void DrawModules(){
		if(GetFlag()){ Code128Encoder.ValidateSegments(GetCode()); }
		if(GetShowCaption() && String.IsNullOrEmpty(GetEncodedOutput())){ SetHumanReadableText(Code128Encoder.ContractBracketCodes(GetCode())); }
		SetEscapeSequences(true);
		string val = Code128Encoder.ExpandBracketCodes(GetCode());
		SetValue(StringTable.buo(-1373938614) + val.Replace('È'.ToString(), StringTable.buo(-1373938614)));
		base.DrawModules();
	}
}

internal sealed class SourceComparer{
	/// <summary>
	/// These arrays are built once, at type initialization, by passing string-table entries through
	/// ToBytes.
	/// </summary>
	internal static readonly byte[] ValueBytesA = SourceComparer.ToBytes(StringTable.buo(-1373958375));
	internal static readonly byte[] ValueBytesB = SourceComparer.ToBytes(StringTable.buo(-1373958396));
	internal static readonly byte[] ValueBytesC = SourceComparer.ToBytes(StringTable.buo(-1373958349));
	internal static readonly byte[] ValueBytesD = SourceComparer.ToBytes(StringTable.buo(-1373958338));

	//Converts string to byte[] with the primary encoding
	public static byte[] ToBytes(String val) {
		return BinaryCodec.Latin1.GetBytes( val );
	}

	//Converts byte[] to string with the primary encoding
	public static String ToText(byte[] val) {
		return BinaryCodec.Latin1.GetString(val, 0, val.Length);
	}

	//Converts byte[] to string with the primary encoding based on offset/count
	public static String ToText(byte[] val, int offset, int count){
		return BinaryCodec.Latin1.GetString(val, offset, count);
	}

	//Converts string to byte[] with the alternate encoding
	public static byte[] ToBytesAlt(String val) {
		return BinaryCodec.Utf8.GetBytes( val );
	}

	//Converts byte[] to string with the alternate encoding
	public static String ToTextAlt(byte[] val) {
		return BinaryCodec.Utf8.GetString(val, 0, val.Length);
	}

	//Converts byte[] to string with the alternate encoding based on offset/count
	public static String ToTextAlt(byte[] val, int offset, int count){
		return BinaryCodec.Utf8.GetString(val, offset, count);
	}

	//Writes to the stream the bytes given
	public static void WriteBytes(Stream stream, byte[] val) {
		stream.Write( val, 0, val.Length );
	}

	//Checks the 1st char is uppercase
	public static bool IsFirstUpper(String val) {
		return char.IsUpper(val[0]);
	}

	//Checks the 2nd char is uppercase
	public static bool IsSecondUpper(String val) {
		return char.IsUpper(val[1]);
	}

	//Checks the 4th char is not uppercase
	public static bool IsFourthNotUpper(String tag) {
		return !char.IsUpper(tag[3]);
	}

	public static bool IsLcNode(SerializableItem item) {
		return item is FallbackEntry;
	}

	//Returns the index of the first zero byte, or -1 when there is none
	public static int IndexOfZero(byte[] data){
		for (int i = 0; i < data.Length; i++) {
			if (data[i] == 0) {
				return (i);
			}
		}
		return (-1);
	}

	/// <summary>
	/// A tag whose first character is uppercase matches under every mode. Otherwise the mode
	/// decides. For example, "abcD" under RegisteredOrLower matches only if it is registered,
	/// because its fourth character is uppercase. Tags shorter than four characters throw on that
	/// branch.
	/// </summary>
	public static bool IsMatchPolicy(String tag, MatchMode mode){
		if(SourceComparer.IsFirstUpper(tag)){ return true; }
		bool registered = SerializableItem.IsRegistered(tag);
		switch(mode){
			default: break;
			case MatchMode.All: return true;
			case MatchMode.RegisteredOrLower: return registered || SourceComparer.IsFourthNotUpper(tag);
			case MatchMode.Registered: return registered;
			case MatchMode.None: return false;
		}
		return false;
	}

	internal static byte[] TransformBytes(byte[] data, bool compress){
		return TransformBytes(data, 0, data.Length, compress);
	}

	/// <summary>
	/// With compress true, the output side is wrapped in a deflater; with it false, the input side
	/// is wrapped in an inflater. The output is disposed before ToArray so the deflater flushes its
	/// last data into the MemoryStream, whose ToArray still works after disposal. Any failure
	/// surfaces as DataException.
	/// </summary>
	internal static byte[] TransformBytes(byte[] data, int offset, int count, bool compress){
		try {
			MemoryStream source = new MemoryStream(data, offset, count);
			Stream input = source;
			if(!compress){ input = StreamFactory.CreateInflater(source); }
			MemoryStream result = new MemoryStream();
			Stream output = result;
			if(compress){ output = StreamFactory.CreateDeflater(result); }
			CopyStream(input, output);
			input.Dispose();
			output.Dispose();
			return result.ToArray();
		} catch (Exception ex) {
			throw new DataException(ex);
		}
	}

	/// <summary>
	/// Copies in 1024-byte chunks until Read returns 0.
	/// </summary>
	private static void CopyStream(Stream input, Stream output){
		byte[] buffer = new byte[1024];
		int read;
		while((read = input.Read(buffer, 0, 1024)) > 0){
			output.Write(buffer, 0, read);
		}
	}

	//Checks if flag value is included
	internal static bool HasFlag(int value, int flag ) {
		// True if any bit of flag is set in value. For example, value 6 and flag 3 give 2, so the
		// result is true. A flag of 0 always gives false.
		return (value & flag) != 0;
	}

	//Gets the list of items which the filter accepts
	public static List<SerializableItem> FilterMatching(List<SerializableItem> list, FilterBase filter ) {
		SerializableItem obj;
		List<SerializableItem> result = new List<SerializableItem>();
		foreach(SerializableItem item in list) {
			obj = item;
			if (filter.Accepts(obj)) { result.Add(obj); }
		}
		return result;
	}

	//Removes the items which the filter accepts, then returns the quantity of removed items.
	public static int RemoveMatching(List<SerializableItem> list, FilterBase filter ) {
		int amount = 0;
		// Walking from the end keeps RemoveAt from shifting indices that have not been visited
		// yet.
		for(int i = list.Count -1; i >= 0; i-- ) {
			if(filter.Accepts(list[i])){ list.RemoveAt( i ); amount++; }
		}
		return amount;
	}

	/// <summary>
	/// After reference, null, name and type checks, an invalid objB counts as equal. LeafNodes
	/// compare keys and ByteEntries compare palette names. Any other type with a valid objB is
	/// unequal.
	/// </summary>
	public static bool IsEqualNode(SerializableItem objA, SerializableItem objB){
		if(objA == objB) { return true; }
		if(objA == null || objB == null || !objA.Name.Equals(objB.Name)){ return false; }
		if(objA.GetType() != objB.GetType()) { return false; }
		if(!objB.IsValid()) { return true; }
		if(objA is LeafNode) { return ((LeafNode)objA).GetKey().Equals(((LeafNode)objB).GetKey()); }
		return objA is ByteEntry && ((ByteEntry)objA).GetPaletteName().Equals(((ByteEntry)objB).GetPaletteName());
	}

	public static bool IsLhNode(SerializableItem obj){
		return obj is LeafNode;
	}
}


internal sealed class KeyedHasher{
	private BigNumber modulus;
	private BigNumber generator;
	private BigNumber publicKey;

	public KeyedHasher(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes){
		Initialize(modulusBytes, generatorBytes, publicKeyBytes);
	}

	private void Initialize(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes){
		modulus = new BigNumber(modulusBytes);
		generator = new BigNumber(generatorBytes);
		publicKey = new BigNumber(publicKeyBytes);
	}

	/// <summary>
	/// The signature is split into two equal halves; with an odd length, the last byte is not used.
	/// The check is publicKey^first · first^second ≡ generator^data (mod modulus), the form of an
	/// ElGamal verification.
	/// </summary>
	public bool Verify(byte[] data, byte[] signature){
		int half = signature.Length / 2;
		byte[] firstBytes = new byte[half];
		Array.Copy(signature, 0, firstBytes, 0, firstBytes.Length);
		byte[] secondBytes = new byte[half];
		Array.Copy(signature, half, secondBytes, 0, secondBytes.Length);
		BigNumber first = new BigNumber(firstBytes);
		BigNumber second = new BigNumber(secondBytes);
		BigNumber left = Mod(publicKey.ModPow(first, modulus) * first.ModPow(second, modulus), modulus);
		BigNumber right = generator.ModPow(new BigNumber(data), modulus);
		return left == right;
	}

	/// <summary>
	/// A negative remainder is shifted into [0, mod). For example, -3 with mod 7 becomes 4.
	/// </summary>
	private BigNumber Mod(BigNumber value, BigNumber mod){
		BigNumber result = value % mod;
		if(result < (BigNumber)0){
			result += mod;
		}
		return result;
	}
}

internal sealed class Matrix2of5Symbol : GlyphWriterBase{
	/// <summary>
	/// Each character's pattern is looked up in byteTable and followed by the same separator
	/// pattern that follows the opening pattern. The first string-table pair is used both before
	/// and after the data.
	/// </summary>
	protected override void WriteEntries(){
		AddPattern(StringTable.buo(-1373931890), StringTable.buo(-1373931210));
		AddPattern(StringTable.buo(-1373929955), StringTable.buo(-1373936567));
		for(int i = 0; i < GetCode().Length; i++){
			AddPattern((string)byteTable[GetCode()[i]], StringTable.buo(-1373931210));
			AddPattern(StringTable.buo(-1373929955), StringTable.buo(-1373936567));
		}
		if(GetShowBorder()){
			try{
				// char.Parse needs the digit's text to be exactly one character; anything longer
				// throws FormatException, which is rethrown.
				char checkDigit = char.Parse(getUCCDigit().ToString(CultureInfo.InvariantCulture));
				AddPattern((string)byteTable[checkDigit], StringTable.buo(-1373931210));
				AddPattern(StringTable.buo(-1373929955), StringTable.buo(-1373936567));
				SetChecksum(checkDigit);
			}catch(Exception ex){
				throw ex;
			}
		}
		AddPattern(StringTable.buo(-1373931890), StringTable.buo(-1373931210));
		if(GetShowCaption()){
			// The checksum is appended to the caption only when the border and inverted options
			// are both on; otherwise the caption is the code alone.
			if(GetShowBorder() && GetInverted()){
				SetHumanReadableText(GetCode() + GetChecksum().ToString());
				return;
			}
			SetHumanReadableText(GetCode());
		}
	}
}
