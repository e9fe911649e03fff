using System;
using System.Text;

/// <summary>
/// Byte array texts: the hexadecimal form of a hash (BarcodeSettingsCodec) and the Base64 form
/// of a licence signature (ExpiryValidator).
/// </summary>
internal static class ByteArrayFormatter
{
    internal static string ToHexString(byte[] bytes)
    {
        StringBuilder text = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
            text.Append(b.ToString("X2"));
        return text.ToString();
    }

    internal static byte[] FromBase64String(string text)
    {
        return Convert.FromBase64String(text);
    }
}
