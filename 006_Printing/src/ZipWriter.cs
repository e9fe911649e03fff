/*
 * Writes byte arrays as compressed entries into a ZIP archive built on a caller's stream.
 */
using System;
using System.IO;
using System.IO.Compression;

internal sealed class ZipWriter : IDisposable
{
    private  ZipArchive archive;

    internal ZipWriter(Stream stream)
    {            
        // The stream stays open after disposal, and the archive is complete only once Dispose has
        // run.
        this.archive = new ZipArchive(stream, ZipArchiveMode.Create, true);
    }

    internal void AddEntry(string entryName, byte[] bytesToWrite)
    {
        // Each call adds a new entry at the fastest compression level and writes the whole array.
        ZipArchiveEntry readmeEntry = this.archive.CreateEntry(entryName, CompressionLevel.Fastest);

        using (Stream stream = readmeEntry.Open())
        {
            stream.Write(bytesToWrite, 0, bytesToWrite.Length);
        }
    }

    public void Dispose()
    {
        this.archive.Dispose();
    }


}
