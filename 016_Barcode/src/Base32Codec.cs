namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Decodes a licence key: 5 bits per symbol, least significant first, the symbol's value being its
/// index in the key alphabet (as part 013's Base32Codec). The alphabet is licence data that is not
/// in the sources (LicenseConstants.KeyAlphabet).
/// </summary>
internal sealed class Base32Codec
{
	public static byte[] DecodeText(string text)
	{
		string alphabet = LicenseConstants.KeyAlphabet;
		text = text.ToUpper();
		byte[] array = new byte[text.Length * 5 / 8];
		if (text.Length < 3)
		{
			array[0] = (byte)(alphabet.IndexOf(text[0]) | alphabet.IndexOf(text[1]) << 5);
		}
		else
		{
			int num = alphabet.IndexOf(text[0]) | alphabet.IndexOf(text[1]) << 5;
			int num2 = 10;
			int num3 = 2;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)num;
				num >>= 8;
				num2 -= 8;
				while (num2 < 8 && num3 < text.Length)
				{
					num |= alphabet.IndexOf(text[num3++]) << num2;
					num2 += 5;
				}
			}
		}
		return array;
	}
}
