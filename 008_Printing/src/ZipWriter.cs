/*
 * Builds a zip archive on a caller-supplied stream, adding one fastest-compressed entry per
 * WriteEntry call. Dispose finishes the archive but leaves the stream open for the caller.
 */
using System;
using System.IO;
using System.IO.Compression;

internal sealed class ZipWriter : IDisposable
{
	private System.IO.Compression.ZipArchive _ZipArchive;
	internal ZipWriter(Stream stream)
	{
		_ZipArchive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true);
	}

	internal void WriteEntry(string entryName, byte[] buffer)
	{
		var entry = _ZipArchive.CreateEntry(entryName, CompressionLevel.Fastest);
		using (Stream stream = entry.Open())
		{
			stream.Write(buffer, 0, buffer.Length);
		}
	}

	public void Dispose()
	{
		// Writes the archive's central directory; without this call the output is not a complete
		// zip.
		_ZipArchive.Dispose();
	}
}
