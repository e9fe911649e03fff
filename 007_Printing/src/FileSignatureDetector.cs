using System;
using System.IO;

/// <summary>
/// Detects zip and gzip header signatures
/// </summary>
internal sealed class FileSignatureDetector
{
	#region internal methods
	/// <summary>
	/// check if array of bytes starts with a zip header signature
	/// </summary>
	/// <param name="data">Array of bytes to check</param>
	/// <returns>TRUE if zip header signature is found, otherwise FALSE</returns>
	public static bool IsZipSignature(byte[] data)
	{
		// Reads four bytes in machine byte order, so data must hold at least four bytes or
		// BitConverter throws.
		return (BitConverter.ToInt32(data, 0) == 0x04034b50);
	}

	/// <summary>
	/// check if stream data starts with a zip header signature
	/// </summary>
	/// <param name="stream">Stream to check</param>
	/// <returns>TRUE if zip header signature is found, otherwise FALSE</returns>
	public static bool IsZipSignature(System.IO.Stream stream)
	{
		// ReadHeader rewinds the stream before and after, so the caller's position is always reset
		// to the start.
		return (BitConverter.ToInt32(ReadHeader(stream, 4), 0) == 0x04034b50);
	}

	/// <summary>
	/// check if array of bytes starts with a gzip header signature
	/// </summary>
	/// <param name="data">Array of bytes to check</param>
	/// <returns>TRUE if gzip header signature is found, otherwise FALSE</returns>
	public static bool IsGzipSignature(byte[] data)
	{
		// Needs at least two bytes; compares the first two bytes read as one 16-bit value.
		return (BitConverter.ToUInt16(data, 0) == 0x8b1f);
	}

	/// <summary>
	/// check if stream data starts with a gzip header signature
	/// </summary>
	/// <param name="stream">Stream to check</param>
	/// <returns>TRUE if gzip header signature is found, otherwise FALSE</returns>
	public static bool IsGzipSignature(System.IO.Stream stream)
	{
		return (BitConverter.ToUInt16(ReadHeader(stream, 2), 0) == 0x8b1f);
	}

	/// <summary>
	/// Detect if bytes array starts with a zip or gzip header signature
	/// </summary>
	/// <param name="data">bytes array which could contain raw data or compressed data</param>
	/// <returns>TRUE if bytes array starts with a zip or gzip signature, otherwise FALSE</returns>
	public static bool IsZipOrGzip(byte[] data)
	{
		byte[] temp = data;

		// Zip is tested first; gzip is only checked when the zip test fails.
		if (FileSignatureDetector.IsZipSignature(temp))
			return true;
		else
			return FileSignatureDetector.IsGzipSignature(data);
	}

	/// <summary>
	/// Detect if stream data starts with a zip or gzip header signature
	/// </summary>
	/// <param name="stream">Stream which could contain raw data or compressed data</param>
	/// <returns>TRUE if data in stream starts with a zip or gzip signature, otherwise FALSE</returns>
	public static bool IsZipOrGzip(System.IO.Stream stream)
	{
		// Each test reads from offset 0, so the zip check does not shift the gzip check.
		if (FileSignatureDetector.IsZipSignature(stream))
			return true;
		else
			return FileSignatureDetector.IsGzipSignature(stream);
	}

	/// <summary>
	/// Requires a seekable stream; a short read leaves the unread tail of the buffer as zeros.
	/// </summary>
	public static byte[] ReadHeader(System.IO.Stream stream, int bytesToRead)
	{
		stream.Seek(0, SeekOrigin.Begin);

		try
		{
			byte[] buffer = new byte[bytesToRead];

			stream.Read(buffer, 0, bytesToRead);

			return buffer;
		}
		finally
		{
			// Runs even if the read throws, so the stream is always left at the start.
			stream.Seek(0, SeekOrigin.Begin);
		}
	}
	#endregion internal methods
}
