/*
 * Turns SkiaSharp bitmaps into the data printers and image exports take. Image sources pass
 * through Decode, which records failures in the per-thread m_ErrMsg, and then through Resize,
 * which scales, flips and rotates them. Pack reduces a bitmap to 1-bit rows using the IsDark
 * threshold. Each printer-language method wraps Pack's rows as hex text, binary or run-length
 * pairs. The file helpers write BMP, PCX and TIFF bytes directly and patch the density of existing
 * JPEG and PNG data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SkiaSharp;
using Neodynamic.SDK.Printing;

/// <summary>
/// Bitmap conversions the renderers and printer-command builders call: rotation, resizing of
/// image sources, 1-bit rasters in the layouts the printer languages take, and the PCX/TIFF/JPEG/PNG
/// file helpers of the image export.
/// </summary>
internal static class BitmapEncoder
{
    /// <summary>
    /// Decode empties this before every load and then sets it to the exception message, or to a
    /// resource string when decoding yields null, so callers read it right after an ImgResizeFrom
    /// call on the same thread.
    /// </summary>
    [ThreadStatic] internal static string m_ErrMsg;

    /// <summary>
    /// A pixel is dark when it is mostly opaque and its 299/587/114 luma is below 128; pure red
    /// gives 255*299/1000 = 76 and counts as dark, while a transparent pixel never does.
    /// </summary>
    private static bool IsDark(SKColor c) { return c.Alpha > 127 && (c.Red * 299 + c.Green * 587 + c.Blue * 114) / 1000 < 128; }

    /// <summary>Rows of 1 bit per pixel, most significant bit first; with blackIsZero dark pixels are 0 bits.</summary>
    private static byte[] Pack(SKBitmap bmp, bool blackIsZero, out int bytesPerRow)
    {
        // Rounds up to whole bytes: a width of 10 needs 2 bytes, and the last 6 bits are padding.
        bytesPerRow = (bmp.Width + 7) / 8;
        byte[] data = new byte[bytesPerRow * bmp.Height];
        // Prefilling with 0xFF leaves light pixels and padding bits at 1 when dark pixels must be
        // 0.
        if (blackIsZero) for (int i = 0; i < data.Length; i++) data[i] = 0xFF;
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
                if (IsDark(bmp.GetPixel(x, y)))
                {
                    // For x = 10 this gives byte 1 of the row and mask 0x80 >> 2 = 0x20.
                    int i = y * bytesPerRow + x / 8;
                    byte bit = (byte)(0x80 >> (x % 8));
                    if (blackIsZero) data[i] &= (byte)~bit; else data[i] |= bit;
                }
        return data;
    }

    internal static SKBitmap RotateSKBitmap(ref SKBitmap bmp, double degrees)
    {
        // Brings any angle into 0..359, so -90 becomes 270; the cast drops the fraction first.
        int angle = ((int)degrees % 360 + 360) % 360;
        bool swap = angle == 90 || angle == 270;
        // Quarter turns swap width and height so the turned image fits the new canvas.
        SKBitmap r = new SKBitmap(swap ? bmp.Height : bmp.Width, swap ? bmp.Width : bmp.Height);
        using (SKCanvas c = new SKCanvas(r))
        {
            c.Clear(SKColors.Transparent);
            // The three transforms turn the picture about its centre: the origin moves to the new
            // canvas centre, rotates, then shifts back by half the source size.
            c.Translate(r.Width / 2f, r.Height / 2f);
            c.RotateDegrees(angle);
            c.Translate(-bmp.Width / 2f, -bmp.Height / 2f);
            c.DrawBitmap(bmp, 0, 0);
        }
        return r;
    }

    /// <summary>ZPL ^GFA data: ASCII hex of the 1-bit rows (dark = 1).</summary>
    internal static byte[] ToSKBitmapByteStringAsGFA(ref SKBitmap bmp, out int totalBytes, out int bytesPerRow, bool compress)
    {
        byte[] data = Pack(bmp, false, out bytesPerRow);
        // This is the count of packed bytes, not of hex characters; each byte becomes two
        // uppercase digits, so 0xA5 becomes "A5".
        totalBytes = data.Length;
        StringBuilder sb = new StringBuilder(data.Length * 2);
        foreach (byte b in data) sb.Append(b.ToString("X2"));
        return Encoding.ASCII.GetBytes(sb.ToString());
    }

    /// <summary>EPL GW data: binary 1-bit rows where a 0 bit prints.</summary>
    internal static byte[] ToSKBitmapByteArrayAsGF(ref SKBitmap bmp, out int rows, out int bytesPerRow, bool compress)
    {
        rows = bmp.Height;
        return Pack(bmp, true, out bytesPerRow);
    }

    /// <summary>Fingerprint PRBUF data: binary 1-bit rows (dark = 1).</summary>
    internal static byte[] ToSKBitmapByteStringForFingerPrint(ref SKBitmap bmp)
    {
        int bpr;
        return Pack(bmp, false, out bpr);
    }

    /// <summary>ESC/POS raster data (GS ( L): 1-bit rows (dark = 1); w is the width in dots, h the rows.</summary>
    internal static byte[] BitmapToBytes(ref SKBitmap img, out int w, out int h, bool invert)
    {
        int bpr;
        w = img.Width;
        h = img.Height;
        // Passing invert as true makes dark pixels 0 bits.
        return Pack(img, invert, out bpr);
    }

    /// <summary>1-bit rows with the width in bytes (nL) and the row count (nH).</summary>
    internal static byte[] PixelsByLineToBytes(ref SKBitmap img, out int nL, out int nH)
    {
        byte[] data = Pack(img, false, out nL);
        nH = img.Height;
        return data;
    }

    /// <summary>CPCL graphics: the hex rows, or run-length pairs (count, byte) when compression is asked for.</summary>
    internal static byte[] PixelsByLineToBytes(ref SKBitmap img, bool compress)
    {
        int bpr;
        byte[] data = Pack(img, false, out bpr);
        if (!compress)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data) sb.Append(b.ToString("X2"));
            return Encoding.ASCII.GetBytes(sb.ToString());
        }
        List<byte> r = new List<byte>();
        // Runs are capped at 255 so the count fits in one byte, and they may cross row ends: 300
        // zero bytes become (255, 0x00), (45, 0x00).
        for (int i = 0; i < data.Length;)
        {
            int n = 1;
            while (i + n < data.Length && data[i + n] == data[i] && n < 255) n++;
            r.Add((byte)n); r.Add(data[i]);
            i += n;
        }
        return r.ToArray();
    }

    /// <summary>A 1-bit BMP file of the image (dark = 0 palette entry black) at the dpi.</summary>
    internal static byte[] BMPBytesMonochrome(ref SKBitmap img, int dpi)
    {
        // BMP rows are padded to 4 bytes, so a width of 33 gives a stride of 8. The pixel data
        // starts at 62: the 14-byte file header, the 40-byte info header and two 4-byte palette
        // entries.
        int w = img.Width, h = img.Height, stride = ((w + 31) / 32) * 4;
        int dataSize = stride * h, offset = 14 + 40 + 8;
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            bw.Write((byte)'B'); bw.Write((byte)'M'); bw.Write(offset + dataSize); bw.Write(0); bw.Write(offset);
            // Resolution in pixels per metre: 203 dpi gives 203 / 0.0254 = 7992.1, rounded to
            // 7992.
            int ppm = (int)Math.Round(dpi / 0.0254);
            // The info header has a positive height (rows stored bottom-up), 1 plane, 1 bit per
            // pixel, no compression and 2 palette colours.
            bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)1); bw.Write(0); bw.Write(dataSize); bw.Write(ppm); bw.Write(ppm); bw.Write(2); bw.Write(0);
            // Palette entry 0 is black and entry 1 is white, so the light pixels set their bits
            // below.
            bw.Write(0); bw.Write(0x00FFFFFF);
            // Writes the rows from the bottom up to match the positive height.
            for (int y = h - 1; y >= 0; y--)
            {
                byte[] row = new byte[stride];
                for (int x = 0; x < w; x++)
                    if (!IsDark(img.GetPixel(x, y))) row[x / 8] |= (byte)(0x80 >> (x % 8));
                bw.Write(row);
            }
            return ms.ToArray();
        }
    }

    private static SKBitmap Resize(SKBitmap src, int w, int h, bool fit, int rotation, Flip flip)
    {
        if (src == null) return null;
        // A missing side keeps the aspect ratio: a 400×200 source with w = 100 and h = 0 gets h =
        // 50.
        if (w <= 0 && h <= 0) { w = src.Width; h = src.Height; }
        else if (w <= 0) w = (int)Math.Round(src.Width * (double)h / src.Height);
        else if (h <= 0) h = (int)Math.Round(src.Height * (double)w / src.Width);
        // The bitmap is at least 1×1, although the drawing rectangle still uses w and h.
        SKBitmap r = new SKBitmap(Math.Max(1, w), Math.Max(1, h));
        using (SKCanvas c = new SKCanvas(r))
        {
            c.Clear(SKColors.Transparent);
            SKRect dest = new SKRect(0, 0, w, h);
            if (fit)
            {
                // Fit scales by the smaller ratio and centres the result: 400×200 into 100×100
                // uses s = 0.25 and draws 100×50 at y = 25.
                float s = Math.Min((float)w / src.Width, (float)h / src.Height);
                float dw = src.Width * s, dh = src.Height * s;
                dest = SKRect.Create((w - dw) / 2, (h - dh) / 2, dw, dh);
            }
            // A negative scale about the target centre mirrors the drawing without moving it off
            // the canvas.
            c.Scale(flip == Flip.Horizontal || flip == Flip.Both ? -1 : 1, flip == Flip.Vertical || flip == Flip.Both ? -1 : 1, w / 2f, h / 2f);
            using (SKPaint p = new SKPaint { FilterQuality = SKFilterQuality.High, IsAntialias = true })
                c.DrawBitmap(src, dest, p);
        }
        // Resize owns the source and disposes it; the caller gets only the new bitmap, or null
        // when Decode failed.
        src.Dispose();
        // Rotation comes after scaling and flipping, and the unrotated intermediate is disposed.
        if (rotation % 360 != 0)
        {
            SKBitmap rot = RotateSKBitmap(ref r, rotation);
            r.Dispose();
            r = rot;
        }
        return r;
    }

    private static SKBitmap Decode(Func<SKBitmap> load)
    {
        m_ErrMsg = string.Empty;
        try
        {
            SKBitmap b = load();
            if (b == null) m_ErrMsg = ThermalLabel.I18N.GetResourceString("PrinterObject_ImageUpdating");
            return b;
        }
        catch (Exception ex) { m_ErrMsg = ex.Message; return null; }
    }

    internal static SKBitmap ImgResizeFromFile(string file, int w, int h, bool fit, int rotation, Flip flip, ImageItem item)
    {
        return Resize(Decode(() => SKBitmap.Decode(file)), w, h, fit, rotation, flip);
    }

    internal static SKBitmap ImgResizeFromBase64(string base64, int w, int h, bool fit, int rotation, Flip flip, ImageItem item)
    {
        return Resize(Decode(() => SKBitmap.Decode(Convert.FromBase64String(base64))), w, h, fit, rotation, flip);
    }

    internal static SKBitmap ImgResizeFromBinary(byte[] data, int w, int h, bool fit, int rotation, Flip flip, ImageItem item)
    {
        return Resize(Decode(() => SKBitmap.Decode(data)), w, h, fit, rotation, flip);
    }

    /// <summary>Width and height of the image (file or stream) in the unit, at its source dpi.</summary>
    internal static double[] GetImageNaturalSize(string file, Stream s, UnitType unit, double sourceDpi)
    {
        SKImageInfo info;
        // The codec reads only the header; a given stream takes precedence over the file path.
        using (SKCodec codec = s != null ? SKCodec.Create(s) : SKCodec.Create(file))
            info = codec.Info;
        // A source dpi of 0 or less falls back to 96.
        double dpi = sourceDpi > 0 ? sourceDpi : 96;
        return new[] { UnitConversion.DotsToUnit(info.Width, unit, dpi), UnitConversion.DotsToUnit(info.Height, unit, dpi) };
    }

    /// <summary>A PCX file (1 bit, RLE) of the image at the dpi.</summary>
    internal static byte[] ToPcx(ref SKBitmap bmp, double dpi)
    {
        int bpr;
        byte[] rows = Pack(bmp, true, out bpr);
        // PCX lines need an even byte count, so an odd row width gets one 0xFF (white) byte per
        // row: 3 bytes become 4.
        if (bpr % 2 == 1) { byte[] padded = new byte[(bpr + 1) * bmp.Height]; for (int y = 0; y < bmp.Height; y++) { Array.Copy(rows, y * bpr, padded, y * (bpr + 1), bpr); padded[y * (bpr + 1) + bpr] = 0xFF; } rows = padded; bpr++; }
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // The 128-byte header holds the PCX marker, version 5, RLE encoding, 1 bit per pixel,
            // the window, the dpi, a palette starting black then white, 1 plane and the bytes per
            // line.
            bw.Write((byte)10); bw.Write((byte)5); bw.Write((byte)1); bw.Write((byte)1);
            bw.Write((short)0); bw.Write((short)0); bw.Write((short)(bmp.Width - 1)); bw.Write((short)(bmp.Height - 1));
            bw.Write((short)dpi); bw.Write((short)dpi);
            bw.Write(new byte[] { 0, 0, 0, 255, 255, 255 }); bw.Write(new byte[42]);
            bw.Write((byte)0); bw.Write((byte)1); bw.Write((short)bpr); bw.Write((short)1); bw.Write(new byte[58]);
            // A run stops at 63 bytes or at a row end and is written as 0xC0 | count. A lone byte
            // with both top bits set also gets a count, so a reader does not take it for one.
            for (int i = 0; i < rows.Length;)
            {
                int n = 1;
                while (i + n < rows.Length && rows[i + n] == rows[i] && n < 63 && (i + n) % bpr != 0) n++;
                if (n > 1 || (rows[i] & 0xC0) == 0xC0) bw.Write((byte)(0xC0 | n));
                bw.Write(rows[i]);
                i += n;
            }
            return ms.ToArray();
        }
    }

    /// <summary>An uncompressed 24-bit RGB TIFF of the image.</summary>
    internal static byte[] ToTiff(ref SKBitmap bmp, out int width, out int height)
    {
        width = bmp.Width; height = bmp.Height;
        // Pixels follow the 8-byte header, and the IFD follows the pixels. extra points past the
        // IFD (2 + 10×12 + 4 bytes) to the bits-per-sample values; for 2×2 pixels, ifd = 20 and
        // extra = 146.
        int dataSize = width * height * 3, entries = 10, ifd = 8 + dataSize;
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            bw.Write((byte)'I'); bw.Write((byte)'I'); bw.Write((short)42); bw.Write(ifd);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) { SKColor c = bmp.GetPixel(x, y); bw.Write(c.Red); bw.Write(c.Green); bw.Write(c.Blue); }
            int extra = ifd + 2 + entries * 12 + 4;
            bw.Write((short)entries);
            Action<short, short, int, int> tag = (t, type, count, value) => { bw.Write(t); bw.Write(type); bw.Write(count); bw.Write(value); };
            // The ten entries, in ascending tag order, describe one uncompressed RGB strip at
            // offset 8 that covers every row, with three samples per pixel.
            tag(256, 4, 1, width); tag(257, 4, 1, height); tag(258, 3, 3, extra); tag(259, 3, 1, 1); tag(262, 3, 1, 2);
            tag(273, 4, 1, 8); tag(277, 3, 1, 3); tag(278, 4, 1, height); tag(279, 4, 1, dataSize); tag(284, 3, 1, 1);
            // A next-IFD offset of 0 ends the directory chain.
            bw.Write(0);
            bw.Write((short)8); bw.Write((short)8); bw.Write((short)8);
            return ms.ToArray();
        }
    }

    /// <summary>Sets the JFIF density of a JPEG (in place) to the dpi.</summary>
    internal static void SetJpegDpi(ref byte[] jpeg, float dpi)
    {
        // Patches only when an APP0 segment follows the start marker and bytes 6 and 7 read "JF";
        // otherwise the data is left as is. Unit 1 means dots per inch, and both densities are
        // big-endian, so 300 becomes 0x01, 0x2C.
        if (jpeg.Length > 18 && jpeg[2] == 0xFF && jpeg[3] == 0xE0 && jpeg[6] == (byte)'J' && jpeg[7] == (byte)'F')
        {
            int d = (int)Math.Round(dpi);
            jpeg[13] = 1;
            jpeg[14] = (byte)(d >> 8); jpeg[15] = (byte)d;
            jpeg[16] = (byte)(d >> 8); jpeg[17] = (byte)d;
        }
    }

    /// <summary>The PNG with a pHYs chunk (pixels per metre for the dpi) after its header chunk.</summary>
    internal static byte[] AddPngDpi(ref byte[] png, float dpi)
    {
        // The chunk holds a 9-byte data length, the type, X and Y pixels per metre and unit 1
        // (metre). The CRC covers the 13 bytes of type and data and takes the last four bytes.
        uint ppm = (uint)Math.Round(dpi / 0.0254);
        byte[] chunk = new byte[21];
        Action<int, uint> be = (o, v) => { chunk[o] = (byte)(v >> 24); chunk[o + 1] = (byte)(v >> 16); chunk[o + 2] = (byte)(v >> 8); chunk[o + 3] = (byte)v; };
        be(0, 9);
        Encoding.ASCII.GetBytes("pHYs").CopyTo(chunk, 4);
        be(8, ppm); be(12, ppm); chunk[16] = 1;
        Array.Copy(new Crc32Hash(0xEDB88320, 0xFFFFFFFF).ComputeHash(chunk, 4, 13), 0, chunk, 17, 4);
        // Offset 33 is the 8-byte signature plus the 25-byte header chunk, so the new chunk
        // follows it directly.
        int insertAt = 8 + 25;
        byte[] r = new byte[png.Length + chunk.Length];
        Array.Copy(png, r, insertAt);
        Array.Copy(chunk, 0, r, insertAt, chunk.Length);
        Array.Copy(png, insertAt, r, insertAt + chunk.Length, png.Length - insertAt);
        return r;
    }

    /// <summary>A copy scaled so its longest side is size pixels.</summary>
    internal static SKBitmap CreateThumbnail(ref SKBitmap bmp, int size)
    {
        // The longer side sets the scale: 400×200 at size 100 gives 100×50; sizes are truncated
        // and kept at least 1.
        float s = (float)size / Math.Max(bmp.Width, bmp.Height);
        SKBitmap r = new SKBitmap(Math.Max(1, (int)(bmp.Width * s)), Math.Max(1, (int)(bmp.Height * s)));
        bmp.ScalePixels(r, SKFilterQuality.High);
        return r;
    }
}
