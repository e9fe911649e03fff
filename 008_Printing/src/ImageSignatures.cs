/*
 * Recognizes ZIP and gzip data by their leading magic bytes, and reads a stream's first bytes
 * while leaving its position at the start.
 */
using System;
using System.IO;

sealed class ImageSignatures
{
    public static bool IsPkZipHeader(byte[] arr)
    {
        // BitConverter uses the machine's byte order. On little-endian hardware this matches the
        // bytes 50 4B 03 04, and the gzip check matches 1F 8B.
        return arr != null && arr.Length >= 4 && BitConverter.ToInt32(arr, 0) == 0x04034B50;
    }

    public static bool IsGzipHeader(byte[] arr)
    {
        return arr != null && arr.Length >= 2 && BitConverter.ToUInt16(arr, 0) == 0x8B1F;
    }

    public static bool IsArchiveHeader(byte[] arr)
    {
        return IsPkZipHeader(arr) || IsGzipHeader(arr);
    }

    public static byte[] ReadHeaderBytes(Stream s, int length)
    {
        // Seeking requires a seekable stream. If the stream is shorter than length, the rest of
        // the array stays zero.
        s.Seek(0, SeekOrigin.Begin);
        try
        {
            byte[] bytes = new byte[length];
            s.Read(bytes, 0, length);
            return bytes;
        }
        finally { s.Seek(0, SeekOrigin.Begin); }
    }
}
