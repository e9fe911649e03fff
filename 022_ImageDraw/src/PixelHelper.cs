/*
 * Moves pixel data between a GDI+ bitmap and managed arrays. For planes, a caller locks once with
 * LockBitmap, reads with ReadChannels, edits the [x, y] planes, writes them back through the same
 * BitmapData with WriteChannels, and then calls UnlockBitmap. GetPixels and SetPixels do their own
 * locking and copy whole rows of ARGB integers. Every method finds a row at Scan0 plus y times
 * Stride rather than assuming rows are packed at width times four bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// Which planes ReadChannels and WriteChannels copy: all four, or the alpha plane only.
/// </summary>
internal enum ChannelSet
{
    All = 0,
    AlphaOnly = 1,
}

/// <summary>
/// The planes of a bitmap as [x, y] byte arrays, one per channel.
/// </summary>
internal struct ChannelData
{
    /// <summary>
    /// Planes are indexed [x, y], column first, and sized data.Width by data.Height.
    /// </summary>
    internal byte[,] alpha;
    internal byte[,] red;
    internal byte[,] green;
    internal byte[,] blue;

    public byte[,] Alpha() { return alpha; }
    public byte[,] Red() { return red; }
    public byte[,] Green() { return green; }
    public byte[,] Blue() { return blue; }
}

/// <summary>
/// Pixel access for the effects: a bitmap is locked as 32 bpp ARGB, copied into channel planes
/// or a flat ARGB array, changed, and written back.
/// </summary>
internal static class PixelHelper
{
    /// <summary>
    /// This always asks for Format32bppArgb, whatever the bitmap's own format, so the byte layout
    /// the other methods assume holds. Each lock must later be released with UnlockBitmap.
    /// </summary>
    internal static BitmapData LockBitmap(Bitmap bitmap, ImageLockMode mode)
    {
        return bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), mode, PixelFormat.Format32bppArgb);
    }

    internal static void UnlockBitmap(Bitmap bitmap, BitmapData data)
    {
        bitmap.UnlockBits(data);
    }

    internal static void ReadChannels(Bitmap bitmap, BitmapData data, ref ChannelData channels)
    {
        ReadChannels(bitmap, data, ref channels, ChannelSet.All);
    }

    /// <summary>
    /// channels is passed by ref because ChannelData is a struct, so the new arrays land in the
    /// caller's copy rather than in a local one.
    /// </summary>
    internal static void ReadChannels(Bitmap bitmap, BitmapData data, ref ChannelData channels, ChannelSet set)
    {
        int width = data.Width;
        int height = data.Height;
        byte[] row = new byte[width * 4];
        channels.alpha = new byte[width, height];
        // With AlphaOnly, red, green and blue keep whatever arrays the struct held before,
        // possibly null.
        if (set == ChannelSet.All)
        {
            channels.red = new byte[width, height];
            channels.green = new byte[width, height];
            channels.blue = new byte[width, height];
        }
        for (int y = 0; y < height; y++)
        {
            // The (long) cast keeps y times Stride from overflowing int on tall images before it
            // is added to Scan0.
            Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
            for (int x = 0; x < width; x++)
            {
                // Format32bppArgb keeps each pixel as B, G, R, A bytes.
                channels.alpha[x, y] = row[x * 4 + 3];
                if (set == ChannelSet.All)
                {
                    channels.blue[x, y] = row[x * 4];
                    channels.green[x, y] = row[x * 4 + 1];
                    channels.red[x, y] = row[x * 4 + 2];
                }
            }
        }
    }

    internal static void WriteChannels(Bitmap bitmap, BitmapData data, ref ChannelData channels)
    {
        WriteChannels(bitmap, data, ref channels, ChannelSet.All);
    }

    internal static void WriteChannels(Bitmap bitmap, BitmapData data, ref ChannelData channels, ChannelSet set)
    {
        int width = data.Width;
        int height = data.Height;
        byte[] row = new byte[width * 4];
        for (int y = 0; y < height; y++)
        {
            IntPtr line = new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride);
            // The row is read before it is changed so that, with AlphaOnly, the colour bytes
            // already in the bitmap are written back untouched.
            Marshal.Copy(line, row, 0, row.Length);
            for (int x = 0; x < width; x++)
            {
                // The planes must be at least width by height, or indexing throws.
                row[x * 4 + 3] = channels.alpha[x, y];
                if (set == ChannelSet.All)
                {
                    row[x * 4] = channels.blue[x, y];
                    row[x * 4 + 1] = channels.green[x, y];
                    row[x * 4 + 2] = channels.red[x, y];
                }
            }
            Marshal.Copy(row, 0, line, row.Length);
        }
    }

    /// <summary>
    /// The pixels as ARGB integers, row by row.
    /// </summary>
    internal static int[] GetPixels(Bitmap bitmap)
    {
        BitmapData data = LockBitmap(bitmap, ImageLockMode.ReadOnly);
        try
        {
            int[] pixels = new int[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++)
            {
                // Each row copies bitmap.Width integers, and on a little-endian machine a pixel's
                // B, G, R, A bytes read as 0xAARRGGBB.
                Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * bitmap.Width, bitmap.Width);
            }
            return pixels;
        }
        finally
        {
            // finally unlocks even when a copy throws, so the bitmap is not left locked.
            UnlockBitmap(bitmap, data);
        }
    }

    internal static void SetPixels(Bitmap bitmap, int[] pixels)
    {
        BitmapData data = LockBitmap(bitmap, ImageLockMode.WriteOnly);
        try
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                // pixels must hold at least Width times Height values laid out row by row, which
                // is the layout GetPixels returns.
                Marshal.Copy(pixels, y * bitmap.Width, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), bitmap.Width);
            }
        }
        finally
        {
            UnlockBitmap(bitmap, data);
        }
    }
}
