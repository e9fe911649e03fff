using System.IO;

internal sealed class ByteReader
{
    internal static byte[] ReadFileBytes(string fileName) =>
        File.ReadAllBytes(fileName);

    /// <summary>
    /// Reads to the end of the stream. A block size below 1 falls back to 32 KB, and the block size
    /// is only the starting buffer size.
    /// </summary>
    internal static byte[] ReadStreamBytes(Stream s, int blockSize)
    {
        if (blockSize < 1)
            blockSize = 1024 * 32;

        int chunk;
        byte[] buffer = new byte[blockSize];

        chunk = 0;
        int bytesRead;
        while ((bytesRead = s.Read(buffer, chunk, buffer.Length - chunk)) > 0)
        {
            chunk += bytesRead;
            // A full buffer does not show whether the stream has ended. One extra byte is read to
            // tell, and when there is more data the buffer doubles and that byte is stored at the
            // old length.
            if (chunk == buffer.Length)
            {
                //We have to read a byte to know if it has reached the end
                int nextByte = s.ReadByte();
                if (nextByte == -1)
                    return buffer;

                //We re-dimension the buffer to read more now
                byte[] newBuffer = new byte[buffer.Length * 2];
                System.Array.Copy(buffer, newBuffer, buffer.Length);
                newBuffer[chunk] = (byte)nextByte;
                buffer = newBuffer;
                chunk++;
            }
        }

        // Trims the buffer to the bytes actually read. An empty stream gives an empty array.
        byte[] ret = new byte[chunk];
        System.Array.Copy(buffer, ret, chunk);
        return ret;
    }
}
