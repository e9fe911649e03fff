/// <summary>
/// Turns a licence key's text into the signature bytes: each character is a 5-bit index into the
/// key alphabet, packed least significant bits first (the family's key decoder, as in part 015).
/// </summary>
internal static class LicenseKeyConverter
{
    private const string alphabet = "QAZ2WSX3EDC4RFV5TGB6YHN7UJM8K9LP";

    public static byte[] FromKeyString(string key)
    {
        byte[] bytes = new byte[key.Length * 5 / 8];
        key = key.ToUpper();
        if (key.Length < 3)
        {
            bytes[0] = (byte)(alphabet.IndexOf(key[0]) | (alphabet.IndexOf(key[1]) << 5));
            return bytes;
        }
        int buffer = alphabet.IndexOf(key[0]) | (alphabet.IndexOf(key[1]) << 5);
        int bitCount = 10;
        int charIndex = 2;
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = (byte)buffer;
            buffer >>= 8;
            for (bitCount -= 8; bitCount < 8 && charIndex < key.Length; bitCount += 5)
            {
                buffer |= alphabet.IndexOf(key[charIndex++]) << bitCount;
            }
        }
        return bytes;
    }
}
