/// <summary>
/// Rewrites the array in place and returns it: each byte is XORed with key byte 1, the previous
/// input byte plus 3 (at first, a value from the length and key byte 1) and a byte from a linear
/// congruential sequence seeded from the key and length, with each step supplying two bytes.
/// </summary>
internal static class Whitener
{
    public static byte[] Whiten(byte[] startKeyArray, byte[] byteArray)
    {
        byte num = startKeyArray[1];
        int num2 = byteArray.Length;
        byte num3 = (byte)(((byte)(num2 + 11)) ^ (((byte)(num + 7))));
        uint num4 = (((uint)startKeyArray[0]) | (((uint)startKeyArray[2]) << 8)) + (((uint)num3) << 3);
        uint num6 = 0;
        for (int i = 0; i < num2; i++)
        {
            if ((i & 1) == 0)
            {
                num4 = (num4 * 214013) + 2531011;
                num6 = (ushort)(num4 >> 0x10);
            }
            byte num7 = (byte)num6;
            num6 = (ushort)(num6 >> 8);
            byte num8 = byteArray[i];
            byteArray[i] = (byte)(((byte)(num8 ^ (((byte)(num ^ (((byte)(num3 + 3)) ^ num7)))))));
            num3 = num8;
        }
        return byteArray;
    }
}
