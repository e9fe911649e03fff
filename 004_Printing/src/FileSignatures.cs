/*
 * Classifies a byte buffer by comparing its leading bytes with fixed constants, and reads such a
 * prefix from a seekable stream while leaving the stream positioned at its start.
 */
using System;
using System.IO;

internal sealed class FileSignatures
{
    public static bool IsZipSignature(byte[] data)
    {
        // A null buffer or one shorter than four bytes yields false, and BitConverter reads the
        // bytes in machine byte order.
        return data != null && data.Length >= 4 && BitConverter.ToInt32(data, 0) == 67324752;
    }

    public static bool IsGzipSignature(byte[] data)
    {
        return data != null && data.Length >= 2 && BitConverter.ToUInt16(data, 0) == 35615;
    }

    public static bool IsCompressed(byte[] data)
    {
        return FileSignatures.IsZipSignature(data) || FileSignatures.IsGzipSignature(data);
    }

    public static byte[] ReadPrefix(Stream stream, int count)
    {
        byte[] result;
        stream.Seek(0L, SeekOrigin.Begin);
        try
        {
            byte[] array = new byte[count];
            // Read may return fewer than count bytes, and any unfilled slots stay zero.
            stream.Read(array, 0, count);
            result = array;
        }
        finally
        {
            // Seeking back inside finally leaves the stream at its start even if Read throws.
            stream.Seek(0L, SeekOrigin.Begin);
        }
        return result;
    }
}
