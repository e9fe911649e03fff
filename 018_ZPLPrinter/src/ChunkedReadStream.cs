/*
 * Presents the payloads of consecutive tagged chunks in an underlying stream as one forward-only
 * readable stream. Each header read here is a 4-byte checksum of the previous chunk, a 4-byte
 * length and a 4-byte tag. Reading stops at the first tag that differs from
 * SourceComparer.ValueBytesC. Read serves payload bytes; when a chunk drains, ReadNextChunkHeader
 * checks its checksum, records the next chunk in chunks and skips empty ones. FinishChunk discards
 * whatever is left of the current chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ChunkedReadStream : Stream
{
    private readonly Stream source;
    /// <summary>
    /// Accumulates the tag and payload bytes of the current chunk, is compared with the stored
    /// value in the following header, and is then reset.
    /// </summary>
    private readonly Checksum checksum;
    private bool checksumEnabled;
    private int chunkSize;
    private byte[] chunkTag;
    /// <summary>
    /// Payload bytes left in the current chunk; Read never asks source for more than this.
    /// </summary>
    private int remaining;
    /// <summary>
    /// Set once a header carries a different tag; after that Read returns 0 and FinishChunk does
    /// nothing.
    /// </summary>
    private bool ended;
    private long fileOffset;
    private long position;
    public IList<ChunkedReadStream.ChunkInfo> chunks;

    /// <summary>
    /// Expects source to be positioned at the first payload, with that chunk's length and tag
    /// already consumed, so offset - 8 is where its length field starts. The expected tag is fed to
    /// the checksum, as ReadNextChunkHeader does for later chunks.
    /// </summary>
    public ChunkedReadStream(Stream source, int chunkLength, long offset)
    {
        chunkTag = new byte[4];
        remaining = 0;
        ended = false;
        chunks = new List<ChunkedReadStream.ChunkInfo>();
        fileOffset = offset;
        checksumEnabled = true;
        this.source = source;
        checksum = new Checksum();
        chunkSize = chunkLength;
        remaining = chunkLength;
        Array.Copy(SourceComparer.ValueBytesC, 0, chunkTag, 0, 4);
        checksum.Update(chunkTag, 0, 4);
        chunks.Add(new ChunkedReadStream.ChunkInfo(chunkSize, offset - 8L));
        if (chunkSize == 0)
        {
            ReadNextChunkHeader();
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
    }

    public override void SetLength(long value)
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return -1L;
    }

    public override void Flush()
    {
    }

    public override long Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    public override long Length
    {
        get
        {
            return 0L;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return false;
        }
    }

    public override bool CanRead
    {
        get
        {
            return true;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// The checksum is compared only when the finished chunk had a nonzero length, but it is reset
    /// either way. The loop skips empty chunks, so on return either ended is set or remaining is
    /// positive. For lengths 0, 0, 5, one call reads three headers and leaves remaining at 5.
    /// </summary>
    private void ReadNextChunkHeader()
    {
        do
        {
            int storedChecksum = BinaryCodec.ReadInt32(source);
            fileOffset += 4L;
            if (checksumEnabled)
            {
                int computedChecksum = (int)checksum.GetValue();
                if (chunkSize > 0)
                {
                    if (storedChecksum != computedChecksum)
                    {
                        throw new ChecksumException(StringTable.Get(-1373903145) + fileOffset.ToString());
                    }
                }
                checksum.Reset();
            }
            chunkSize = BinaryCodec.ReadInt32(source);
            if (chunkSize < 0)
            {
                throw new ChunkFormatException(StringTable.Get(-1373903110) + chunkSize.ToString());
            }
            remaining = chunkSize;
            BinaryCodec.ReadFully(source, chunkTag, 0, 4);
            fileOffset += 8L;
            ended = !ByteComparer.HasSignature(chunkTag, SourceComparer.ValueBytesC);
            if (!ended)
            {
                chunks.Add(new ChunkedReadStream.ChunkInfo(chunkSize, fileOffset - 8L));
                if (checksumEnabled)
                {
                    checksum.Update(chunkTag, 0, 4);
                }
            }
        } while (chunkSize == 0 && !ended);
    }

    /// <summary>
    /// The skipped bytes are still checksummed, so the stored checksum of this chunk still matches
    /// when the next header is read.
    /// </summary>
    public void FinishChunk()
    {
        if (!ended)
        {
            byte[] rest = new byte[remaining];
            BinaryCodec.ReadFully(source, rest, 0, remaining);
            fileOffset += remaining;
            if (checksumEnabled)
            {
                checksum.Update(rest, 0, remaining);
            }
            ReadNextChunkHeader();
        }
    }

    /// <summary>
    /// Returns 0 once the data chunks are exhausted.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (ended)
        {
            return 0;
        }
        if (remaining == 0)
        {
            throw new Exception(StringTable.Get(-1373903212));
        }
        // Capping the request at remaining keeps each call inside one chunk, so a call can return
        // fewer than count bytes even when more chunks follow.
        int read = source.Read(buffer, offset, count >= remaining ? remaining : count);
        if (read == -1)
        {
            read = -2;
        }
        if (read > 0)
        {
            if (checksumEnabled)
            {
                checksum.Update(buffer, offset, read);
            }
            fileOffset += read;
            remaining -= read;
        }
        // Reading the next header as soon as a chunk drains means the following Read either
        // returns 0 or continues in the new chunk.
        if (read >= 0 && remaining == 0)
        {
            ReadNextChunkHeader();
        }
        return read;
    }

    public int ReadAll(byte[] buffer)
    {
        return Read(buffer, 0, buffer.Length);
    }

    public override int ReadByte()
    {
        byte[] single = new byte[1];
        if (Read(single, 0, 1) > 0)
        {
            return single[0];
        }
        return -1;
    }

    public int GetChunkSize()
    {
        return chunkSize;
    }

    /// <summary>
    /// Returns the internal array, which the next header read overwrites.
    /// </summary>
    public byte[] GetChunkTag()
    {
        return chunkTag;
    }

    public long GetFileOffset()
    {
        return fileOffset;
    }

    public bool IsAtEnd()
    {
        return ended;
    }

    internal void DisableChecksums()
    {
        checksumEnabled = false;
    }

    public sealed class ChunkInfo
    {
        public readonly int Type;
        public readonly long Offset;

        public ChunkInfo(int type, long offset)
        {
            Type = type;
            Offset = offset;
        }
    }
}
