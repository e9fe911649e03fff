/// <summary>
/// Encrypts and decrypts text with AES, turning UTF-8 bytes into Base64 ciphertext and back. Both
/// directions read the same key and IV from resource strings and turn them into bytes with
/// ToByteArray, so DecryptText undoes EncryptText only while both resources stay unchanged. The
/// provider keeps its default CBC mode and PKCS7 padding.
/// </summary>
internal sealed class AesStringCipher {
    internal static string EncryptText(string a)
    {
        byte[] data = System.Text.Encoding.UTF8.GetBytes(a);
        using (System.Security.Cryptography.AesCryptoServiceProvider key = new System.Security.Cryptography.AesCryptoServiceProvider())
        using (System.IO.MemoryStream str = new System.IO.MemoryStream())
        {
            byte[] iv = ToByteArray(ResourceStrings2.GetString(1460753927));
            byte[] key2 = ToByteArray(ResourceStrings2.GetString(1460753950));
            using (System.Security.Cryptography.CryptoStream stream = new System.Security.Cryptography.CryptoStream(str, key.CreateEncryptor(key2, iv), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
                // Closing flushes the final padded block into str, so reading str before this
                // would lose the last block.
                stream.Close();
            }
            return System.Convert.ToBase64String(str.ToArray());
        }
    }
    internal static string DecryptText(string a)
    {
        byte[] data = System.Convert.FromBase64String(a);
        using (System.Security.Cryptography.AesCryptoServiceProvider key = new System.Security.Cryptography.AesCryptoServiceProvider())
        using (System.IO.MemoryStream str = new System.IO.MemoryStream())
        {
            byte[] iv = ToByteArray(ResourceStrings2.GetString(1460753927));
            byte[] key2 = ToByteArray(ResourceStrings2.GetString(1460753950));
            using (System.Security.Cryptography.CryptoStream stream = new System.Security.Cryptography.CryptoStream(str, key.CreateDecryptor(key2, iv), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
                // The last block is decrypted and its padding removed on close, so str holds the
                // full plaintext only after this call.
                stream.Close();
            }
            return System.Text.Encoding.UTF8.GetString(str.ToArray());
        }
    }
    private static byte[] ToByteArray(string a)
    {
        // Each char keeps only its low 8 bits, so U+0041 and U+0141 both become 0x41, and the byte
        // count equals the string length.
        int length = a.Length;
        byte[] buffer = new byte[length];
        for (int i = 0; (i < length); i++)
        {
            buffer[i] = ((byte)(a[i]));
        }
        return buffer;
    }
}
