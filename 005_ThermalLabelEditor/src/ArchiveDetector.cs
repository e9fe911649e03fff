using System;
using System.IO;

/// <summary>
/// Provides helper methods for recognizing compressed archive data in byte arrays and streams.
/// </summary>
internal static class ArchiveDetector
{
    /// <summary>
    /// Determines whether the specified byte array conforms to the ZIP archive signature.
    /// </summary>
    /// <param name="x">The byte array to evaluate. Must be at least 4 bytes in length.</param>
    /// <returns>true if the byte array begins with the ZIP signature; otherwise, false.</returns>
    public static bool IsZipSignature(byte[] x)
    {
        // BitConverter follows machine byte order; on little-endian hardware this matches the
        // bytes 50 4B 03 04. Arrays shorter than 4 bytes throw rather than return false.
        return BitConverter.ToInt32(x, 0) == 0x04034b50;
    }

    /// <summary>
    /// Determines whether the specified byte array starts with the GZIP signature.
    /// </summary>
    /// <param name="x">The byte array to evaluate. Must be at least 2 bytes in length.</param>
    /// <returns>true if the byte array begins with the GZIP signature; otherwise, false.</returns>
    public static bool IsGzipSignature(byte[] x)
    {
        // On little-endian hardware this matches the bytes 1F 8B; fewer than 2 bytes throws.
        return BitConverter.ToUInt16(x, 0) == 0x8b1f;
    }

    /// <summary>
    /// Determines whether the specified byte array represents a ZIP or GZIP archive based on its signature.
    /// </summary>
    /// <param name="x">The byte array containing the data to examine.</param>
    /// <returns>true if the byte array contains a ZIP signature or a GZIP signature; otherwise, false.</returns>
    public static bool IsCompressedArchive(byte[] x)
    {
        // The ZIP test runs first, so input must hold at least 4 bytes even when it is GZIP.
        return IsZipSignature(x) || IsGzipSignature(x);
    }

    /// <summary>
    /// Reads the specified number of bytes from the beginning of the given stream.
    /// </summary>
    /// <remarks>This method resets the stream position to the beginning before and after reading. If the
    /// stream does not contain enough data, the remaining bytes of the returned array stay zero.</remarks>
    /// <param name="zs">The stream from which to read bytes. The stream must be readable and seekable.</param>
    /// <param name="BytesToRead">The number of bytes to read from the stream.</param>
    /// <returns>An array of <paramref name="BytesToRead"/> bytes holding the data read from the stream.</returns>
    public static byte[] ReadHeaderBytes(Stream zs, int BytesToRead)
    {
        // Rewinding first makes the header read independent of where the caller left the stream.
        zs.Seek(0, SeekOrigin.Begin);
        byte[] _data = null;
        try
        {
            byte[] bytes = new byte[BytesToRead];
            // A single Read may return fewer bytes than asked even before the end, and the count
            // is not checked, so trailing bytes can stay zero.
            zs.Read(bytes, 0, BytesToRead);
            _data = bytes;
        }
        finally
        {
            // Rewinding in finally leaves the stream at the start for the next reader even if the
            // read throws.
            zs.Seek(0, SeekOrigin.Begin);
        }
        return _data;
    }

}
