/// <summary>
/// Wraps a DeflateStream to produce zlib output. A two-byte header goes out before the first data,
/// or at Finish if nothing was written. Deflated bytes follow. Finish, which Dispose also runs,
/// ends the deflate stream and appends the Adler-32 checksum of the uncompressed input. The deflate
/// stream is created lazily on the first write.
/// </summary>
internal sealed class ZlibCompressStream : CompressStreamBase
{
    private System.IO.Compression.DeflateStream deflate;

    private bool headerWritten;

    private bool finished;

    private Adler32 checksum = new Adler32();

    public ZlibCompressStream(System.IO.Stream stream, int level, DeflateStrategy options, bool leaveOpen) : base(stream, level, options, leaveOpen)
    {
    }

    public override void WriteByte(byte value)
    {
        if (!headerWritten)
        {
            WriteHeader();
        }

        if (deflate == null)
        {
            CreateDeflate();
        }

        deflate.WriteByte(value);
        checksum.Update(value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Returning before the header check means a zero-length write emits nothing.
        if (count == 0)
        {
            return;
        }

        if (!headerWritten)
        {
            WriteHeader();
        }

        if (deflate == null)
        {
            CreateDeflate();
        }

        deflate.Write(buffer, offset, count);
        checksum.Update(buffer, offset, count);
    }

    public void Finish()
    {
        if (!headerWritten)
        {
            WriteHeader();
        }

        // The header check comes first, so even a repeated Finish leaves a header in place; after
        // the first call it returns without writing anything.
        if (finished)
        {
            return;
        }

        finished = true;
        if (deflate != null)
        {
            // The deflate stream was opened with leaveOpen true, so disposing it writes the final
            // block but keeps rawStream open for the trailer.
            deflate.Dispose();
        }
        else
        {
            // .NET Deflate stream does not write anything if no bytes were written so we provide an empty final deflate block
            rawStream.WriteByte(3);
            rawStream.WriteByte(0);
        }

        // zlib stores Adler-32 most significant byte first.
        uint sum = checksum.GetValue();
        rawStream.WriteByte((byte)(sum >> 24));
        rawStream.WriteByte((byte)(sum >> 16));
        rawStream.WriteByte((byte)(sum >> 8));
        rawStream.WriteByte((byte)sum);
        if (!leaveOpen)
        {
            rawStream.Dispose();
        }
    }

    private void CreateDeflate()
    {
        if (deflate != null)
        {
            return;
        }

        System.IO.Compression.CompressionLevel level = System.IO.Compression.CompressionLevel.Optimal;
        // Levels map as follows: 0 gives NoCompression, 1–5 give Fastest, and anything else,
        // including negatives, gives Optimal.
        if (compressLevel >= 1 && compressLevel <= 5)
        {
            level = System.IO.Compression.CompressionLevel.Fastest;
        }
        else if (compressLevel == 0)
        {
            level = System.IO.Compression.CompressionLevel.NoCompression;
        }

        deflate = new System.IO.Compression.DeflateStream(rawStream, level, true);
    }

    // RFC 1950 - ZLIB Compressed Data Format Specification version 3.3
    private void WriteHeader()
    {
        if (headerWritten)
        {
            return;
        }

        headerWritten = true;
        int cmf = 120; // 78 deflate, 32k window
        // The top two bits of FLG give the advisory level: 218 gives 3, 156 gives 2, 94 gives 1,
        // and 1 gives 0.
        int flags = 218;
        if (compressLevel >= 5 && compressLevel <= 6)
        {
            flags = 156;
        }
        else if (compressLevel >= 3 && compressLevel <= 4)
        {
            flags = 94;
        }
        else if (compressLevel <= 2)
        {
            flags = 1;
        }

        // CMF*256+FLG must be a multiple of 31; for 218 the sum is 120*256+218 = 30938 = 31*998,
        // so nothing is subtracted.
        flags -= (cmf * 256 + flags) % 31;
        if (flags < 0)
        {
            flags += 31;
        }

        rawStream.WriteByte((byte)cmf);
        rawStream.WriteByte((byte)flags);
    }

    public override void Flush()
    {
        if (deflate != null)
        {
            deflate.Flush();
        }
    }

    public override string GetName()
    {
        return StringTable.buo(-1374005754);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Finish runs before the base disposal, so the trailer is written while rawStream is
            // still usable.
            Finish();
        }

        base.Dispose(disposing);
    }
}
