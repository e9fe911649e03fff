/*
 * Compares the leading bytes of a buffer with fixed ZIP and GZip signatures, and reads a stream's
 * first bytes for such checks while leaving its position at the start.
 */
using System;
using System.IO;

internal sealed class FileSignature
{
    public static bool IsZipFile(byte[] data)
    {
        if (data == null || data.Length < 4)
            return false;

        // The first four bytes are read as an Int32 in the machine's byte order, and arrays
        // shorter than four bytes never match.
        return BitConverter.ToInt32(data, 0) == 0x04034B50;
    }

    public static bool IsGZipFile(byte[] data)
    {
        if (data == null || data.Length < 2)
            return false;

        return BitConverter.ToUInt16(data, 0) == 0x8B1F;
    }

    public static bool IsArchiveFile(byte[] data)
    {
        if (IsZipFile(data))
            return true;

        return IsGZipFile(data);
    }

    public static byte[] ReadStreamBytes(Stream stream, int count)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        try
        {
            byte[] buffer = new byte[count];
            // Read may return fewer than count bytes, which leaves the rest of the buffer zero;
            // the stream must support seeking.
            stream.Read(buffer, 0, count);
            return buffer;
        }
        finally
        {
            stream.Seek(0L, SeekOrigin.Begin);
        }
    }
}
