/// <summary>
/// Turns a 20-digit tracking string and a routing string of 0, 5, 9 or 11 digits into a 65-letter
/// string of four-state bars. EncodeCustomer packs both numbers into one 13-byte big-endian integer
/// with the byte-array arithmetic helpers and takes an 11-bit CRC of it. It then re-splits the
/// integer into 10 mixed-radix codewords, and each codeword picks a 13-bit character from lazily
/// built tables of values with five or two set bits. CRC bits invert some characters, and static
/// per-bar tables then route character bits to ascenders and descenders; those tables and the ready
/// flags are shared static state.
/// </summary>
sealed class AustraliaPostEncoder {
	/// <summary>
	/// For each of the 65 bars, the codeword array names which of the 10 characters supplies the
	/// ascender and the bit array names which bit of that character; the descender pair of arrays
	/// works the same way.
	/// </summary>
	static int[] ascenderCodeword;
	static int[] descenderCodeword;
	static int[] ascenderBit;
	static int[] descenderBit;
	/// <summary>
	/// Set only after a table builds successfully, so GetNof13Table builds again on a later call if
	/// a build failed.
	/// </summary>
	static bool table2Ready = false;
	static bool table5Ready = false;
	static int[] table2Of13;
	static int[] table5Of13;
	
	/// <summary>
	/// Multiplies the big-endian integer in bytes in place by multiplier, two bytes at a time from
	/// the least significant end, so that each 16-bit product plus carry stays within a uint.
	/// </summary>
	static bool MultiplyShort (ref byte[] bytes, int length, ushort multiplier)
	{
		if (bytes == null) return false;
		if (length < 1) return false;
		
		int index;	
		uint carry = 0; 					
		index = length - 1;		
		while (index > 0) {					
			uint product = bytes[index];	
			product |= ((uint)bytes[index - 1]) << 8;	
			product *= multiplier;		
			product += carry;			
			bytes[index] = (byte)product;			
			bytes[index - 1] = (byte)(product >> 8);		
			carry = product >> 16;		
			index -= 2;
		}
		
		// With an odd length the pair loop stops short of byte 0, so it is multiplied here; any
		// overflow past byte 0 is discarded.
		if (index == 0) {
			uint last = bytes[0];		
			last *= multiplier;		
			last += carry;			
			bytes[0] = (byte)(last & 255);	
		}
		return true;
	}
	
	/// <summary>
	/// Divides the big-endian integer in place by divisor and returns the remainder; a length below
	/// 2 or a zero divisor fails with remainder 0.
	/// </summary>
	static bool DivideShort (ref byte[] bytes, int length, ushort divisor, ref uint remainder)
	{
		remainder = 0;
		if (bytes == null) return false;
		if (length < 2) return false;
		if (divisor == 0) return false;
		
		uint quotient; uint rest; int index;		
		// An odd length leaves byte 0 without a partner, so it is divided alone first and its
		// remainder feeds the first pair.
		if (length % 2 == 1) {
			quotient = bytes[0];
			rest = quotient % divisor;
			quotient /= divisor;
			bytes[0] = (byte)quotient;
			index = 1;
		} else {
			rest = 0;
			index = 0;
		}
		
		while (index < length) {	
			// rest is always below divisor, so rest shifted by 16 plus the next two bytes fits in
			// a uint, and each quotient fits back into two bytes.
			quotient = rest << 16;			
			quotient |= ((uint)bytes[index]) << 8;	
			quotient |= bytes[index + 1];		
			rest = quotient % divisor;		
			quotient /= divisor;		
			bytes[index] = (byte)(quotient >> 8);	
			bytes[index + 1] = (byte)quotient;		
			index += 2;			
		}
		remainder = rest;
		return true;
	}
	
	/// <summary>
	/// Adds the addend to the last two bytes read as one 16-bit word and passes any overflow on as
	/// a carry of 1 toward the front.
	/// </summary>
	static bool AddShort (ref byte[] bytes, int length, ushort addend)
	{
		if (bytes == null) return false;
		if (length < 1) return false;
		int index;				
		uint carry;				
		uint sum = bytes[length - 1];			
		sum |= ((uint)bytes[length - 2]) << 8;		
		sum += addend;			
		bytes[length - 1] = (byte)sum;			
		bytes[length - 2] = (byte)(sum >> 8);		
		
		carry = (sum > 65535 ? 1 : (uint)0);
					
		// The carry ripples toward the front one byte at a time while the byte just updated went
		// past 255.
		for (index = length - 3; carry == 1 && index > 0; carry = (sum > 255 ? 1 : (uint)0), index--) {	
			sum = carry + bytes[index];	
			bytes[index] = (byte)sum;			
		}
		
		return true;
	}
	
	/// <summary>
	/// Splits the integer into mixed-radix digits: each entry's X is the radix and Y receives the
	/// digit. Entries are filled from the last, least significant one backwards by repeated
	/// division, and bytes is left holding the final quotient.
	/// </summary>
	static bool ToDigits (ref byte[] bytes, int length, ref Offset[] digits, int count)
	{
		uint remainder = 0;
		for (int index = count - 1; index >= 0; index--) {	
			if (!DivideShort (ref bytes, length, (ushort)digits[index].X, ref remainder)) return false;
			digits[index].Y = (int)remainder;
		}
		return true;
	}
	
	/// <summary>
	/// Inverse of ToDigits: clears bytes, then sets value = value * X + Y for each entry from first
	/// to last. For example, radices 10, 10 with digits 4, 2 give 0*10+4 = 4, then 4*10+2 = 42.
	/// </summary>
	static bool FromDigits (ref Offset[] digits, int count, ref byte[] bytes, int length)
	{
		int index;

		for (index = 0; index < length; index++) bytes[index] = 0;
		for (index = 0; index < count; index++) {
			if (!MultiplyShort (ref bytes, length, (ushort)digits[index].X)) return false;
			if (!AddShort (ref bytes, length, (ushort)digits[index].Y)) return false;
		}
		return true;
	}
	
	/// <summary>
	/// Mirrors all 16 bits; shifting the result right by 3 gives the mirror of a 13-bit value.
	/// </summary>
	static ushort ReverseBits (ushort value)
	{
		ushort reversed = 0;
		for (int bit = 0; bit < 16; bit++) {
			reversed <<= 1;
			reversed |= (ushort)(value & 1);
			value >>= 1;
		}
		return reversed;
	}
	
	/// <summary>
	/// Fills table with every 13-bit value that has exactly bitCount set bits. A value that differs
	/// from its mirror is stored beside that mirror from the front, and a value equal to its mirror
	/// is stored from the back. For two bits, 3 comes first, followed by its mirror 6144, and 160
	/// (bits 5 and 7), the smallest value equal to its mirror, takes the last slot.
	/// </summary>
	static bool BuildNof13Table (ref int[] table, int bitCount, int tableLength)
	{
		int value;
		int lowIndex = 0;
		int highIndex = tableLength - 1;
		for (value = 0; value < 8192; value++) {	
			int bit;
			int ones = 0;
			int reversed;
			for (bit = 0; bit < 13; bit++) {
				ones += ((value & (1 << bit)) == 0 ? 0 : 1);
			}
			if (ones != bitCount) continue;		
			reversed = ReverseBits ((ushort)value) >> 3;
			bool symmetric = (value == reversed);
			// Skipping the larger member of each mirror pair stores every pair once, at the moment
			// its smaller value is reached.
			if (reversed < value) continue;	
			if (symmetric) {
				table[highIndex] = value;
				highIndex--;
			} else {
				table[lowIndex] = value;
				lowIndex++;
				table[lowIndex] = reversed;
				lowIndex++;
			}
		}
		// The front and back fills meet exactly only when tableLength equals the number of
		// qualifying values, which is 78 for two bits and 1287 for five.
		if (lowIndex != highIndex + 1) return false;
		return true;
	}
	
	/// <summary>
	/// Returns the cached table for bitCount 2 or 5 and builds it on first use; any other count
	/// fails with tableLength 0.
	/// </summary>
	static bool GetNof13Table (int bitCount, ref int[] table, ref int tableLength)
	{
		tableLength = 0;
		int count = bitCount;
		if (count == 2) {
			if (!table2Ready && !BuildNof13Table (ref table2Of13, 2, 78)) return false;
			table = table2Of13;
			tableLength = 78;
			table2Ready = true;
			return true;
		}
		
		if (count == 5) {
			if (!table5Ready && !BuildNof13Table (ref table5Of13, 5, 1287)) return false;
			table = table5Of13;
			tableLength = 1287;
			table5Ready = true;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Computes an 11-bit CRC, starting from all ones, over 102 bits of the 13-byte integer, most
	/// significant bit first: the low 6 bits of byte 0 and all 8 bits of each of the other 12
	/// bytes.
	/// </summary>
	static ushort Crc11 (ref byte[] bytes)
	{
		ushort crc, data;
		int bit, index;	
		ushort polynomial = 3893;			
		crc = 2047;
		// Shifting by 5 puts bit 5 of byte 0 at bit 10, the bit tested against the CRC's top bit,
		// so the 6 iterations read its bits 5 down to 0 and skip the top two.
		data = (ushort)(bytes[0] << 5);	
		for (bit = 2; bit < 8; bit++) {	
			if (((crc ^ data) & 1024) != 0) {	
				crc = (ushort)((crc << 1) ^ polynomial);	
			} else {
				crc <<= 1;
			}
			crc &= 2047;				
			data <<= 1;				
		}
		for (index = 1; index < 13; index++) {
			data = (ushort)(bytes[index] << 3);
			for (bit = 0; bit < 8; bit++) {
				if (((crc ^ data) & 1024) != 0) {	
					crc = (ushort)((crc << 1) ^ polynomial);	
				} else {
					crc <<= 1;
				}
				crc &= 2047;				
				data <<= 1;				
			}
		}
		return crc;
	}
	
	/// <summary>
	/// Returns null for an unsupported routing length, for a value too large for the codeword
	/// ranges, or when a table fails to build. tracking needs at least 20 characters, since a
	/// shorter string, including null turned into an empty string, makes tracking[index] throw;
	/// non-digit characters make the Parse calls throw.
	/// </summary>
	public static string EncodeCustomer (string tracking, string routing)
	{
		if (tracking == null) tracking = string.Empty;
		if (routing == null) routing = string.Empty;
		
		int index = 0;
		byte[] value = new byte[13];
		Offset[] routingDigits = new Offset[12];
		Offset[] routingOffset = new Offset[12];
		Offset[] codewords;
		for (index = 0; index < 12; index++) {
			routingDigits[index].X = 10;
			routingDigits[index].Y = 0;
			routingOffset[index].X = 10;
			routingOffset[index].Y = 0;
		}
		// Routing digits are right-aligned in a 12-digit decimal number. The offsets add 1 for 5
		// digits, 100001 for 9 and 1000100001 for 11, so each routing length lands in its own
		// range of values.
		switch (routing.Length) {
			case 0:
				break;
			case 5:
				for (index = 0; index < 5; index++) routingDigits[index + 7].Y = int.Parse (routing[index].ToString ());
				routingOffset[11].Y = 1;
				break;
			case 9:
				for (index = 0; index < 9; index++) routingDigits[index + 3].Y = int.Parse (routing[index].ToString ());
				routingOffset[11].Y = 1;
				routingOffset[6].Y = 1;
				break;
			case 11:
				for (index = 0; index < 11; index++) routingDigits[index + 1].Y = int.Parse (routing[index].ToString ());
				routingOffset[11].Y = 1;
				routingOffset[6].Y = 1;
				routingOffset[2].Y = 1;
				break;
			default:
				return null;
		}
		// Adds the offsets and carries from the least significant digit up; for example, routing
		// 99999 plus 1 sets digit 11 to 10, and the carry ripples up to give 100000.
		for (index = 11; index >= 0; index--) {
			routingDigits[index].Y += routingOffset[index].Y;
			if (index < 1) break;
			if (routingDigits[index].Y >= 10) {
				routingDigits[index].Y -= 10;
				routingDigits[index - 1].Y += 1;
			}
		}
		
		if (!FromDigits (ref routingDigits, 12, ref value, 13)) return null;
		// Tracking digits are appended as value * 10 + d, except that the second digit uses base
		// 5, so only 0 to 4 fit that step.
		MultiplyShort (ref value, 13, 10);		
		AddShort (ref value, 13, ushort.Parse (tracking[0].ToString ()));
		MultiplyShort (ref value, 13, 5);		
		AddShort (ref value, 13, ushort.Parse (tracking[1].ToString ()));
		for (index = 2; index < 20; index++) {
			MultiplyShort (ref value, 13, 10);
			AddShort (ref value, 13, ushort.Parse (tracking[index].ToString ()));
		}
		
		// The CRC has to be taken here, because ToDigits divides the integer away.
		ushort crc = Crc11 (ref value);
		
		int[] table5 = null;
		int table5Length = 0;
		if (!GetNof13Table (5, ref table5, ref table5Length)) return null;
		
		int[] table2 = null;
		int table2Length = 0;
		if (!GetNof13Table (2, ref table2, ref table2Length)) return null;
		
		// Middle codewords use radix 1365, which is 1287 five-bit plus 78 two-bit characters; the
		// first codeword uses 659 and the last 636, and values beyond those ranges return null.
		codewords = new Offset[10];
		for (var codeword = 0; codeword < 10; codeword++) {
			codewords[codeword].X = table5Length + table2Length;
			codewords[codeword].Y = 0;
		}
		codewords[0].X = 659;
		codewords[9].X = 636;
		if (!ToDigits (ref value, 13, ref codewords, 10)) return null;
		if (codewords[0].Y >= 659) return null;
		if (codewords[9].Y >= 636) return null;
		// Doubling makes the last codeword even. A set CRC bit 10 moves the first codeword into
		// 659..1317, so every codeword stays below 1365.
		codewords[9].Y *= 2;
		if ((crc >> 10) != 0) {
			codewords[0].Y += 659;
		}
		
		Offset[] characters = new Offset[10];
		for (index = 0; index < 10; index++) {
			if (codewords[index].Y >= table5Length + table2Length) return null;
			// Codewords from 1287 up index the two-bit table from its start; lower ones index the
			// five-bit table.
			if (codewords[index].Y >= table5Length) {
				characters[index].X = 8192;
				characters[index].Y = table2[codewords[index].Y - table5Length];
			} else {
				characters[index].X = 8192;
				characters[index].Y = table5[codewords[index].Y];
			}
		}
		
		// Each set CRC bit from 0 to 9 replaces the character of the same index with its 13-bit
		// complement.
		for (index = 0; index < 10; index++) {
			if ((crc & (1 << index)) != 0) characters[index].Y = ~characters[index].Y & 8191;	
		}			
		
		int[] ascenders = new int[65];
		int[] descenders = new int[65];
		for (int bar = 0; bar < 65; bar++) {
			ascenders[bar] = (characters[ascenderCodeword[bar]].Y >> ascenderBit[bar]) & 1;
			descenders[bar] = (characters[descenderCodeword[bar]].Y >> descenderBit[bar]) & 1;
		}
		var bars = new System.Text.StringBuilder ();
		for (int bar = 0; bar < 65; bar++) {
			if (ascenders[bar] == 1) {
				if (descenders[bar] == 1) {
					bars.Append ('F');
				} else {
					bars.Append ('A');
				}
			} else {
				if (descenders[bar] == 1) {
					bars.Append ('D');
				} else {
					bars.Append ('T');
				}
			}
		}
		return bars.ToString ();
	}
	
}
