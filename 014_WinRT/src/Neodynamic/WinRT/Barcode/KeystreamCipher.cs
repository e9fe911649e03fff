/*
 * XORs data in place with key[1], the previous input byte plus 3, and a generator stream seeded
 * from key[0], key[2] and the length, then returns the same array.
 */
namespace Neodynamic.WinRT.Barcode
{
	internal static class KeystreamCipher
	{
		public static byte[] ApplyKeystream(byte[] key, byte[] data)
		{
			var keyByte = key[1];
			var length = data.Length;
			var previous = (byte)(length + 11 ^ keyByte + 7);
			var state = (uint)((key[0] | (uint)key[2] << 8) + ((uint)previous << 3));
			var stream = (ushort)0;
			for (var i = 0; i < length; i++) {
				// Each generator step yields 16 bits: the low byte serves the even index and the
				// high byte the next one.
				if (i % 2 == 0) {
					state = state * 214013 + 2531011;
					stream = (ushort)(state >> 16);
				}
				var streamByte = (byte)stream;
				stream >>= 8;
				var current = data[i];
				data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ streamByte);
				previous = current;
			}
			return data;
		}
	}
}
