/*
 * Turns SkiaSharp bitmaps into printer data. Helpers load images from files, URLs, streams or
 * base64 and reorient or resize them, then reduce them to black and white by grayscale conversion
 * and one of several threshold or dithering modes. ToBoolMatrix is the shared step for the
 * encoders: each one reads its black/white grid, padded to whole bytes, and turns it into a ZPL
 * hex or Z64 graphic, a run-length stream, packed bit rows, a raster command or a PCX-style image.
 * Pixel edits read the bitmap's Pixels array and write it back through the setter. The grid counts
 * a pixel as black only when its blue channel is exactly zero, which is why CreateZplGraphic
 * dithers before it encodes. Separate helpers patch resolution fields into PNG byte arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Neodynamic.SDK.ZPLPrinter;

internal sealed class BitmapHelper
{
    /// <summary>
    /// Returns a new bitmap of the same size, drawn onto a transparent canvas. mirrorHorz turns the
    /// image 180 degrees about its centre, and mirrorVert mirrors it left to right. When both are
    /// set, the two canvas transforms compose, so the net result is a top-to-bottom flip. The
    /// source bitmap is not changed.
    /// </summary>
    internal static SkiaSharp.SKBitmap FlipBitmap(ref SkiaSharp.SKBitmap sourceBitmap, bool mirrorHorz, bool mirrorVert)
    {
        int width = sourceBitmap.Width;
        int height = sourceBitmap.Height;
        SkiaSharp.SKBitmap outputBitmap = new SkiaSharp.SKBitmap(width, height);
        using (SkiaSharp.SKCanvas canvas = new SkiaSharp.SKCanvas(outputBitmap))
        {
            canvas.Clear(SkiaSharp.SKColors.Transparent);

            if (mirrorHorz)
            {
                // Translating by the full size before rotating 180 degrees keeps the rotated image
                // inside the output rather than at negative coordinates.
                canvas.Translate(outputBitmap.Width, outputBitmap.Height);
                canvas.RotateDegrees(180);
            }

            if (mirrorVert)
            {
                // Scaling x by -1 mirrors about the left edge, so the prior shift by the width
                // brings the mirrored image back into view.
                canvas.Translate(outputBitmap.Width, 0);
                canvas.Scale(-1, 1, 0, 0);
            }

            canvas.DrawBitmap(sourceBitmap, 0, 0);
        }
        return outputBitmap;
    }

    /// <summary>
    /// Returns a rotated copy on a transparent canvas. For 90 and 270 the output width and height
    /// are swapped, so a 300x100 source gives a 100x300 result.
    /// </summary>
    internal static SkiaSharp.SKBitmap RotateBitmap(ref SkiaSharp.SKBitmap sourceBitmap, double angle)
    {
        int width, height;
        if (angle == 90 || angle == 270)
        {
            width = sourceBitmap.Height;
            height = sourceBitmap.Width;
        }
        else
        {
            width = sourceBitmap.Width;
            height = sourceBitmap.Height;
        }
        SkiaSharp.SKBitmap outputBitmap = new SkiaSharp.SKBitmap(width, height);
        using (SkiaSharp.SKCanvas canvas = new SkiaSharp.SKCanvas(outputBitmap))
        {
            canvas.Clear(SkiaSharp.SKColors.Transparent);

            // Each translation moves the rotated image back into the visible area. At 90 degrees,
            // source point (x, y) lands at (outputWidth - y, x).
            if (angle == 90)
            {
                canvas.Translate(outputBitmap.Width, 0);
                canvas.RotateDegrees(90);
            }
            else if (angle == 180)
            {
                canvas.Translate(outputBitmap.Width, outputBitmap.Height);
                canvas.RotateDegrees(180);
            }
            else //angle == 270
            {
                // This else branch is taken for every angle other than 90 and 180.
                canvas.Translate(0, outputBitmap.Height);
                canvas.RotateDegrees(270);
            }

            canvas.DrawBitmap(sourceBitmap, 0, 0);
        }
        return outputBitmap;
    }

    /// <summary>
    /// Replaces each pixel in place with a weighted gray and keeps its alpha. When invert is set,
    /// the gray is flipped so dark becomes light.
    /// </summary>
    internal static void ToGrayscale(ref SkiaSharp.SKBitmap bitmap, bool invert)
    {
        int x, y;
        byte c;
        SkiaSharp.SKColor[] pixels = bitmap.Pixels;
        SkiaSharp.SKColor px = SkiaSharp.SKColor.Empty;

        for (y = 0; y < bitmap.Height; y++)
        {
            for (x = 0; x < bitmap.Width; x++)
            {
                px = pixels[y * bitmap.Width + x];
                // The three weights add up to 1.0. Pure red (255, 0, 0) gives 255 * 0.3086 =
                // 78.69, which truncates to 78.
                c = (byte)(px.Red * 0.3086 + px.Green * 0.6094 + px.Blue * 0.0820);
                if (invert) c = (byte)(255 - c);
                pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(c, c, c, px.Alpha);
            }
        }

        bitmap.Pixels = pixels;
    }

    /// <summary>
    /// Reduces the bitmap in place to black and white pixels using one of four modes picked by
    /// contrast: 2 Floyd-Steinberg error diffusion, 0 a fixed threshold, 3 an Otsu auto threshold,
    /// 1 ordered 4x4 Bayer dithering. Any other value leaves pixels as they are, apart from the
    /// optional grayscale pass. Every mode reads only the red channel, so input that is not already
    /// gray should use toGrayScale. A transparent pixel becomes white when useTransparency is set.
    /// With blackAndWhite, each white output pixel gets alpha 0.
    /// </summary>
    internal static void DitherBitmap(ref SkiaSharp.SKBitmap bitmap, int contrast, int threshold, bool invert, bool useTransparency, bool toGrayScale, bool blackAndWhite)
    {
        int x, y;
        SkiaSharp.SKColor[] pixels = bitmap.Pixels;
        SkiaSharp.SKColor px = SkiaSharp.SKColor.Empty;
        byte level, K;
        double[] p2 = new double[256];
        double[] cumulativeP2 = new double[256];
        double[] mean2 = new double[256];
        double imgMean;
        double imgSize;
        double maxVariance = 0;

        if (toGrayScale)
        {
            for (y = 0; y < bitmap.Height; y++)
            {
                for (x = 0; x < bitmap.Width; x++)
                {
                    px = pixels[y * bitmap.Width + x];
                    byte pcolor = (byte)(px.Red * 0.3086 + px.Green * 0.6094 + px.Blue * 0.0820);
                    pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(pcolor, pcolor, pcolor, px.Alpha);
                }
            }
        }
        //for optimization the processing here is only focused on red pixels
        int width = bitmap.Width;
        int height = bitmap.Height;
        // threshold is a percentage turned into a 0-255 level. For example, 50 * 2.55 = 127.5,
        // which Math.Round (banker's rounding) makes 128.
        level = (byte)Math.Round(threshold * 2.55, 0);

        // Error diffusion works in reading order. Each pixel is set to 0 or 255, and the
        // difference is pushed into the red channel of neighbours not yet visited, so later pixels
        // see the adjusted value.
        if (contrast == 2)//level was selected by the Floyd Steinberg algorithm
        {
            #region Floyd-Steinberg
            int error = 0;
            int a = 0, b = 0, c = 0, px1 = 0;
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    px = pixels[y * width + x];
                    K = px.Red;
                    // Transparent pixels take no part in diffusion: they are skipped before any
                    // error is computed, so their neighbours receive nothing from them.
                    if (px.Alpha == 0)//empty pixel
                    {
                        if (useTransparency)
                            pixels[y * width + x] = new SkiaSharp.SKColor(255, 255, 255, (byte)(blackAndWhite ? 0 : 255));
                        K = 255;
                        continue;
                    }

                    // The error is the original value minus the chosen output, so it is positive
                    // when a pixel goes to black and negative when it goes to white.
                    if (K < level)
                    {
                        error = K;
                        K = 0;
                    }
                    else
                    {
                        error = K - 255;
                        K = 255;
                    }

                    if (invert)
                    {
                        K = (byte)(255 - K);
                    }

                    // invert is applied after thresholding, so the alpha test sees the final
                    // value. With blackAndWhite, every pixel written as 255 becomes fully
                    // transparent.
                    pixels[y * width + x] = new SkiaSharp.SKColor(K, K, K, (byte)(K == 255 && blackAndWhite == true ? 0 : 255));

                    // Neighbour red values are read only when they are inside the image. A
                    // neighbour outside keeps a stale value in its variable, but that value is
                    // never written back because the matching guard below fails.
                    if (x + 1 < width)
                        px1 = pixels[y * width + x + 1].Red;
                    if (x - 1 > 0 && y + 1 < height)
                        a = pixels[(y + 1) * width + x - 1].Red;
                    if (y + 1 < height)
                        b = pixels[(y + 1) * width + x].Red;
                    if (x + 1 < width && y + 1 < height)
                        c = pixels[(y + 1) * width + x + 1].Red;

                    // Standard weights of 7, 3, 5 and 1 sixteenths. With K = 100 and level 128,
                    // the error is 100: the right neighbour gains 43, down-left 18, down 31 and
                    // down-right 6, after truncation.
                    px1 += (int)(7.0 * error / 16);
                    a += (int)(3.0 * error / 16);
                    b += (int)(5.0 * error / 16);
                    c += (int)(1.0 * error / 16);

                    // Clamping keeps every diffused value in the byte range before it is stored
                    // back with WithRed.
                    px1 = (px1 < 0 ? 0 : (px1 > 255 ? 255 : px1));
                    a = (a < 0 ? 0 : (a > 255 ? 255 : a));
                    b = (b < 0 ? 0 : (b > 255 ? 255 : b));
                    c = (c < 0 ? 0 : (c > 255 ? 255 : c));

                    if (x + 1 < width)
                    {
                        px = pixels[y * width + x + 1];
                        pixels[y * width + x + 1] = px.WithRed((byte)px1);
                    }

                    if (x - 1 > 0 && y + 1 < height)
                    {
                        px = pixels[(y + 1) * width + x - 1];
                        pixels[(y + 1) * width + x - 1] = px.WithRed((byte)a);
                    }

                    if (y + 1 < height)
                    {
                        px = pixels[(y + 1) * width + x];
                        pixels[(y + 1) * width + x] = px.WithRed((byte)b);
                    }

                    if (x + 1 < width && y + 1 < height)
                    {
                        px = pixels[(y + 1) * width + x + 1];
                        pixels[(y + 1) * width + x + 1] = px.WithRed((byte)c);
                    }

                    K = (byte)px1;
                }
            }
            #endregion
        }
        else if (contrast == 0 || contrast == 3)//0: level was selected by the user, 3: auto threshold
        {
            // Otsu picks the level that maximises the between-class variance w0 * w1 * (mu0 -
            // mu1)^2 of a histogram. If no level gives a variance above zero, the level from
            // threshold stays in use.
            if (contrast == 3)
            {
                #region Otsu
                //Otsu's Threshold 
                double[] pcount = new double[256];

                for (y = 0; y < height; y++)
                    for (x = 0; x < width; x++)
                    {
                        px = pixels[y * width + x];
                        // The histogram is built from the blue channel while thresholding below
                        // reads red. These match only for gray pixels.
                        pcount[px.Blue]++;
                    }

                imgSize = width * height;
                imgMean = 0;
                p2 = new double[256];

                for (x = 0; x < 256; x++)
                {
                    // p2 holds the share of pixels at each gray value, so p2 sums to 1, and
                    // imgMean is the mean gray value of the whole image.
                    p2[x] = pcount[x] / imgSize;
                    imgMean += x * p2[x];
                }

                cumulativeP2 = new double[256];
                Buffer.BlockCopy(p2, 0, cumulativeP2, 0, p2.Length);
                mean2 = new double[256];
                var variance2 = new double[256];

                for (x = 0; x < 255; x++)
                {
                    // cumulativeP2 is the weight of the dark class (values 0..x+1), mean2 is its
                    // mean, and complm is the mean of the light class. Both divisions are guarded
                    // so that an empty class gives 0 instead of NaN.
                    cumulativeP2[x + 1] = cumulativeP2[x] + p2[x + 1];
                    mean2[x + 1] = cumulativeP2[x + 1] == 0 ? 0 : (cumulativeP2[x] * mean2[x] + (x + 1) * p2[x + 1]) / cumulativeP2[x + 1];
                    var complm = (1.0 - cumulativeP2[x + 1]) == 0 ? 0 : (imgMean - cumulativeP2[x + 1] * mean2[x + 1]) / (1.0 - cumulativeP2[x + 1]);
                    variance2[x + 1] = cumulativeP2[x + 1] * (1.0 - cumulativeP2[x + 1]) * Math.Pow(mean2[x + 1] - complm, 2);
                    if (maxVariance < variance2[x + 1])
                    {
                        level = (byte)(x + 1);
                        maxVariance = variance2[x + 1];
                    }
                }
                #endregion
            }

            // This pass serves both the user level (mode 0) and the Otsu level (mode 3): red below
            // the level becomes black, anything else white.
            for (y = 0; y < bitmap.Height; y++)
            {
                for (x = 0; x < bitmap.Width; x++)
                {
                    px = pixels[y * bitmap.Width + x];
                    if (px.Alpha == 0)//empty pixel
                    {
                        if (useTransparency)
                            pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(255, 255, 255, (byte)(blackAndWhite ? 0 : 255));
                        continue;
                    }

                    K = px.Red;

                    if (K < level)
                    {
                        K = 0;
                    }
                    else
                    {
                        K = 255;
                    }

                    if (invert)
                    {
                        K = (byte)(255 - K);
                    }

                    pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(K, K, K, (byte)(K == 255 && blackAndWhite == true ? 0 : 255));
                }
            }
        }
        else if (contrast == 1)//ordered dithering 
        {
            #region Ordered Dithering 
            // Bayer thresholds for a 4x4 tile, indexed by (y mod 4, x mod 4). A pixel is black
            // when its red value is at or below the tile entry. For example, red 100 is black at
            // (1, 0), where the entry is 128, and white at (0, 0), where the entry is 0. Red 0 is
            // always black.
            int[] bayer = new int[] { 0, 128, 32, 160, 192, 64, 224, 96, 48, 176, 16, 144, 240, 112, 208, 80 };

            for (y = 0; y < bitmap.Height; y++)
            {
                for (x = 0; x < bitmap.Width; x++)
                {
                    px = pixels[y * bitmap.Width + x];

                    if (px.Alpha == 0)//empty pixel
                    {
                        if (useTransparency)
                            pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(255, 255, 255, (byte)(blackAndWhite ? 0 : 255));
                        continue;
                    }

                    K = px.Red;

                    // matrix loop size 4x4
                    if (K <= bayer[(y % 4) * 4 + (x % 4)])
                    {
                        K = 0;
                    }
                    else
                    {
                        K = 255;
                    }

                    if (invert)
                    {
                        K = (byte)(255 - K);
                    }

                    pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor(K, K, K, (byte)(K == 255 && blackAndWhite == true ? 0 : 255));
                }
            }
            #endregion
        }

        bitmap.Pixels = pixels;
    }

    /// <summary>
    /// Packs the black/white grid into bytes, eight pixels per byte, first pixel in the high bit.
    /// With invert, a set bit means black. Otherwise a set bit means not black, and the padding
    /// columns from ToBoolMatrix come out as set bits.
    /// </summary>
    internal static byte[] PackMonochromeBits(ref SkiaSharp.SKBitmap black_pixels_bitmap, out int bytesCount, out int bytesPerRow, bool invert)
    {
        int i, j, k;
        bool[,] grid = ToBoolMatrix(ref black_pixels_bitmap);
        int lineWidth = grid.GetLength(0);
        int reversed_scanlines = grid.GetLength(1);

        // The buffer always holds the full padded width times the number of rows, divided by 8.
        // The bytesCount reported back is that same total when invert is set, but only the row
        // count when it is not.
        bytesCount = lineWidth * reversed_scanlines / 8;
        byte[] data = new byte[bytesCount];
        bytesPerRow = lineWidth / 8;
        if (invert)
            bytesCount = bytesPerRow * reversed_scanlines;
        else
            bytesCount = reversed_scanlines;

        int l, f;
        l = 0;
        int[] values = new int[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
        k = 7;
        f = 0;

        for (j = 0; j < reversed_scanlines; j++)
        {
            for (i = 0; i < lineWidth; i++)
            {
                // k counts down from 7, so values[k] walks from 0x80 to 0x01. A byte is stored and
                // the accumulator reset after each group of eight pixels.
                if ((true == invert && grid[i, j]) || (false == invert && false == grid[i, j]))
                    f += values[k];
                if (0 == k)
                {
                    data[l] = (byte)f;
                    l++;
                    f = 0;
                    k = 7;
                }
                else
                    k--;
            }
        }

        return data;
    }

    /// <summary>
    /// Builds a [column, row] grid that is true for black pixels. The column count is rounded up to
    /// a multiple of 8 so encoders can always work in whole bytes, and the extra columns stay
    /// false. For example, a 10-pixel-wide image gives a 16-column grid.
    /// </summary>
    internal static bool[,] ToBoolMatrix(ref SkiaSharp.SKBitmap image)
    {
        int x, y;
        int width = image.Width;
        int height = image.Height;
        int buff_width = width;
        if (buff_width % 8 != 0) buff_width = buff_width + 8 - (buff_width % 8);
        bool[,] grid = new bool[buff_width, height];
        var pixels = image.Pixels;
        SkiaSharp.SKColor px = SkiaSharp.SKColors.Black;

        for (x = 0; x < width; x++)
            for (y = 0; y < height; y++)
            {
                px = pixels[y * width + x];
                // A pixel counts as black only when it is not fully transparent and its blue
                // channel is exactly 0. This relies on the image having been dithered to pure
                // 0/255 values first.
                if (px.Alpha != 0 && px.Blue == 0)
                    grid[x, y] = true;
            }
        return grid;
    }

    /// <summary>
    /// Encodes the grid as ZPL graphic data. Each row becomes hex digits (four pixels per digit,
    /// first pixel in the high bit) and is then compressed. A row equal to the one before becomes
    /// ':', runs of three or more equal digits become a count prefix plus the digit, and a row
    /// ending in all '0' or all 'F' ends in ',' or '!'. length receives the total byte count and
    /// bytesPerRow the padded width / 8. With useZ64 the hex result is set aside and a Z64 string
    /// is returned instead.
    /// </summary>
    internal static byte[] EncodeGraphicHex(ref SkiaSharp.SKBitmap image, out int length, out int bytesPerRow, bool useZ64)
    {
        int i, j, k, f, pos, n, m, count;
        byte current;
        bool[,] grid = ToBoolMatrix(ref image);
        int lineWidth = grid.GetLength(0);
        int lines = grid.GetLength(1);

        List<byte> code = new List<byte>();
        length = lineWidth * lines / 8;
        bytesPerRow = lineWidth / 8;
        int[] values = new int[] { 0x01, 0x02, 0x04, 0x08 };
        k = 3; //bits of a hex digit: 0, 1, 2, 3
        f = 0;
        pos = 0;
        // Each row holds lineWidth / 4 hex digits, which is two per byte. prevRow keeps the last
        // row that was written out in full so the next row can be compared with it.
        byte[] prevRow = new byte[lineWidth / 4];
        byte[] row = new byte[lineWidth / 4];

        for (j = 0; j < lines; j++)
        {
            for (i = 0; i < lineWidth; i++)
            {
                // Pixels black, white, black, black add 8 + 0 + 2 + 1 = 11, which is written as
                // 'B'.
                if (grid[i, j])
                    f += values[k];
                if (0 == k)
                {
                    row[pos] = (byte)(f < 10 ? '0' + f : 'A' + f - 10);
                    pos++;
                    f = 0;
                    k = 3;
                }
                else
                    k--;
            }

            // The first row is never replaced by ':' because there is no earlier row to repeat.
            if (j > 0 && BytesEqual(row, prevRow))
            {
                //same data as the previous row
                code.Add((byte)':');
            }
            else
            {
                for (n = 0; n < row.Length; n++)
                {
                    current = row[n];
                    count = 0;
                    // Counts how many digits from n match row[n]. The loop stops after 401 at
                    // most, which stays inside the 419 that run_length accepts.
                    for (m = n; m < row.Length && count <= 400; count++, m++)
                    {
                        if (current != row[m])
                            break;
                    }

                    if (count > 2)
                    {
                        // This case applies when the run reaches the end of the row.
                        if (count == row.Length - n && (current == '0' || current == 'F'))
                        {
                            //the rest of the row is filled with '0' or 'F'
                            if (current == '0')
                            {
                                // When the run starts at an odd digit index, one digit is written
                                // out first so the output before the marker ends on a whole byte
                                // of two digits.
                                if (n % 2 == 1)
                                    code.Add((byte)'0');
                                code.Add((byte)',');
                            }
                            else
                            {
                                if (n % 2 == 1)
                                    code.Add((byte)'F');
                                code.Add((byte)'!');
                            }
                        }
                        else
                        {
                            // The count prefix comes first and the repeated digit follows it.
                            code.AddRange(run_length(count));
                            code.Add(current);
                        }
                        // Skips the rest of the run. The loop's own n++ then moves past its last
                        // digit.
                        n += count - 1;
                    }
                    else
                    {
                        code.Add(current);
                    }
                }
                // Only rows written out in full update prevRow. A ':' row is already equal to it.
                Buffer.BlockCopy(row, 0, prevRow, 0, row.Length);
            }
            pos = 0;
        }

        if (useZ64)
        {
            //Z64 carries the graphic's bytes, not the hex: zlib data (header, deflate, Adler-32)
            byte[] raw = new byte[length];
            // Rebuilds the grid as plain bytes, first pixel in the high bit, one row after
            // another, bytesPerRow bytes per row.
            for (j = 0; j < lines; j++)
                for (i = 0; i < lineWidth; i++)
                    if (grid[i, j])
                        raw[j * bytesPerRow + i / 8] |= (byte)(0x80 >> (i % 8));
            MemoryStream zlib = new MemoryStream();
            ZlibCompressStream deflater = new ZlibCompressStream(zlib, 6, DeflateStrategy.Default, true);
            deflater.Write(raw, 0, raw.Length);
            deflater.Finish();
            // The result reads ":Z64:" + base64 of the compressed bytes + ":" + the Crc16 of that
            // base64 text, returned as ASCII bytes.
            string z64 = Convert.ToBase64String(zlib.ToArray());
            StringBuilder header = new StringBuilder(@":Z64:");
            header.Append(z64);
            header.Append(':');
            header.Append(ChecksumHelper.Crc16(z64));
            return Encoding.ASCII.GetBytes(header.ToString());
        }

        return code.ToArray();
    }

    //--------------------------------------------------------
    //Encode run length
    //--------------------------------------------------------
    private static byte[] run_length(int num)
    {
        if (num > 419)
            throw new ArgumentOutOfRangeException();

        // Splits num into a count of twenties and a remainder below 20. Each nonzero part picks
        // one character from its own lookup table, so 45 yields the entry for 2 from the first
        // table followed by the entry for 5 from the second. The check above keeps the twenties
        // index at 20 or less.
        int yyy = num / 20;
        int yy = num % 20;
        string s = string.Empty;
        if (yyy > 0)
            s += StringTable.buo(-1373960631)[yyy].ToString();
        if (yy > 0)
            s += StringTable.buo(-1373960603)[yy].ToString();
        return Encoding.ASCII.GetBytes(s);
    }

    /// <summary>
    /// Compares two arrays byte by byte. Arrays of different lengths are never equal.
    /// </summary>
    internal static bool BytesEqual(byte[] compareBuf, byte[] compareBuf_prev)
    {
        if (compareBuf.Length != compareBuf_prev.Length)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < compareBuf.Length; i++)
            {
                if (compareBuf[i] != compareBuf_prev[i])
                {
                    return false;
                }
            }
        }

        return true;
    }


    /// <summary>
    /// Produces a binary run-length stream. The header is 0x40, 0x02, then the padded width and the
    /// row count as two big-endian bytes each. It is followed by one encoded row per strip of
    /// identical consecutive rows, and a strip longer than one row is wrapped in repeat markers.
    /// </summary>
    internal static byte[] EncodeRunLength(ref SkiaSharp.SKBitmap image)
    {
        int i, j;
        bool[,] grid = ToBoolMatrix(ref image);
        int lineWidth = grid.GetLength(0);
        int lines = grid.GetLength(1);

        List<int> buff;
        List<byte> encoded;
        List<byte> ack = new List<byte>();
        List<int> strips = new List<int>();
        int rept_count = 0;
        int count = 1;
        bool flag4 = false;
        bool prev = false;

        //first, count the repeat count for each raster line
        for (j = 0; j < lines; j++)
        {
            for (i = 0; i < lineWidth; i++)
            {
                // Row j joins the next row's strip only if every column matches row j + 1. The
                // loop stops at the first difference. The last row always closes its strip, so the
                // strip counts add up to the number of rows.
                if (j == lines - 1)
                    flag4 = false;
                else
                    if (grid[i, j] == grid[i, j + 1])
                    flag4 = true;
                else
                {
                    flag4 = false;
                    break;
                }
            }

            if (flag4)
                count++;
            else
            {
                strips.Add(count); //save count
                if (count > 1)
                    count = 1;
            }
        }

        ack.Add(0x40);
        ack.Add(0x02);

        // Only the low two bytes of each big-endian value are written, so width and height are
        // taken modulo 65536.
        var w = ToBigEndianBytes(lineWidth);
        var h = ToBigEndianBytes(lines);

        ack.Add(w[2]);
        ack.Add(w[3]);
        ack.Add(h[2]);
        ack.Add(h[3]);

        int nCount = strips.Count;
        rept_count = 0;

        // rept_count advances by each strip's size, so it always points to the first row of the
        // current strip, and that row is the one encoded.
        for (int k = 0; k < nCount; rept_count += strips[k], k++)
        {
            buff = new List<int>();
            count = 0;

            // row encoding
            for (int x = 0; x < lineWidth; x++)
            {
                if (x == 0)
                {
                    prev = grid[x, rept_count];
                    // Runs alternate white, black, white... and always begin with white. A row
                    // that starts black therefore gets a leading white run of length 0.
                    if (prev) //first pixel should always starts with white
                        buff.Add(0); //0 white
                    if (lineWidth == 1)
                    {
                        buff.Add(1);
                        if (prev)
                            buff.Add(0);
                    }
                    count = 1;
                }
                else
                    if (prev == grid[x, rept_count])
                {
                    count++;
                    // On the last column the final run is flushed. If that run is black, a 0 is
                    // appended after it. For example, a 5-pixel row W W B B B gives runs [2, 3,
                    // 0].
                    if (x == lineWidth - 1)
                    {
                        buff.Add(count);
                        if (grid[x, rept_count])
                        {
                            buff.Add(0);
                        }
                    }
                }
                else
                {
                    buff.Add(count);
                    count = 1;
                    if (x == lineWidth - 1)
                    {
                        buff.Add(1);
                        if (grid[x, rept_count])
                        {
                            buff.Add(0);
                        }
                    }
                }
                prev = grid[x, rept_count];
            }

            encoded = new List<byte>();
            for (int n = 0; n < buff.Count; n++)
            {
                count = buff[n];
                // The first run fits in 127 per byte. Longer runs write 127, 0 and then chunks of
                // 255, 0 followed by the remainder, so 300 becomes 127, 0, 173.
                if (n == 0) //first pixel run is limited to 127
                {
                    if (count <= 127)
                        encoded.Add((byte)count);
                    else
                    {
                        encoded.Add(127);
                        encoded.Add(0);
                        count -= 127;
                        while (count > 0)
                        {
                            if (count > 255)
                            {
                                encoded.Add(255);
                                encoded.Add(0);
                                count -= 255;
                            }
                            else
                            {
                                encoded.Add((byte)count);
                                count = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Later runs below 255 take one byte. Longer ones are split into 255, 0 pairs
                    // plus the remainder, and exactly 255 becomes a single 255.
                    if (count < 255)
                        encoded.Add((byte)count);
                    else
                        while (count > 0)
                        {
                            if (count > 255)
                            {
                                encoded.Add(255);
                                encoded.Add(0);
                                count -= 255;
                            }
                            else
                            {
                                encoded.Add((byte)count);
                                count = 0;
                            }
                        }
                }
            }

            // A repeated strip is written between two equal markers. Groups above 128 rows use
            // marker 128 and take 128 rows each, and the rest uses 256 - count. For example, 3
            // identical rows give 253, row bytes, 253.
            if (strips[k] == 1) //only one strip
                ack.AddRange(encoded);
            else
            {
                count = strips[k];
                while (count > 0)
                {
                    if (count > 128)
                    {
                        ack.Add(128);
                        ack.AddRange(encoded);
                        ack.Add(128);
                        count -= 128;
                    }
                    else
                    {
                        ack.Add((byte)(256 - count));
                        ack.AddRange(encoded);
                        ack.Add((byte)(256 - count));
                        count = 0;
                    }
                }
            }
        }

        return ack.ToArray();
    }

    /// <summary>
    /// Returns the four bytes of a in most-significant-first order on any host, so 640 gives 00 00
    /// 02 80.
    /// </summary>
    internal static byte[] ToBigEndianBytes(int a)
    {
        byte[] b = System.BitConverter.GetBytes(a);

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(b);
        }

        return b;
    }


    /// <summary>
    /// Packs the grid eight pixels per byte, first pixel in the high bit, a set bit for black.
    /// width receives the padded width (a multiple of 8), not the bitmap's own width.
    /// </summary>
    internal static byte[] PackBitsWithSize(ref SkiaSharp.SKBitmap image, out int width, out int height)
    {
        int i, j, k;
        bool[,] grid = ToBoolMatrix(ref image);
        width = grid.GetLength(0);
        height = grid.GetLength(1);
        byte[] data = new byte[width * height / 8];
        int l, f;
        l = 0;
        int[] values = new int[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
        k = 7; //bits: 0, 1, 2, 3, 4, 5, 6, 7
        f = 0;

        for (j = 0; j < height; j++)
            for (i = 0; i < width; i++)
            {
                if (grid[i, j] == true)
                    f = f + values[k];
                if (0 == k)
                {
                    data[l] = (byte)f;
                    l++;
                    f = 0;
                    k = 7;
                }
                else
                    k--;
            }

        return data;
    }

    /// <summary>
    /// Wraps the packed bits in a command that starts with 0x1D '(' 'L'. It carries a little-endian
    /// size, the two characters of keyCode, the image width and height in little-endian, and then
    /// the data. keyCode must have at least two characters.
    /// </summary>
    internal static byte[] BuildRasterCommand(ref SkiaSharp.SKBitmap image, string keyCode)
    {
        int width, height;
        byte[] data = PackBitsWithSize(ref image, out width, out height);
        List<byte> command = new List<byte>();

        command.AddRange(new byte[] { 0x1D, (byte)'(', (byte)'L' });
        // The size counts every byte after the two size bytes: 3 + 2 + 1 + 4 + 1 = 11 fixed bytes
        // plus the data. A 16x2 image has 4 data bytes and a size of 15. Only 16 bits are written.
        int size = data.Length + 11;
        command.Add((byte)size);
        command.Add((byte)(size >> 8));
        command.AddRange(new byte[] { (byte)'0', (byte)'C', (byte)'0' });
        command.Add((byte)keyCode[0]);
        command.Add((byte)keyCode[1]);
        command.Add(1);
        command.Add((byte)width);
        command.Add((byte)(width >> 8));
        command.Add((byte)height);
        command.Add((byte)(height >> 8));
        command.Add((byte)'1');
        command.AddRange(data);

        return command.ToArray();
    }

    /// <summary>
    /// Builds a 1-bit image with a 128-byte PCX-style header (16 + 48 palette + 10 + 54 filler
    /// bytes), followed by run-length coded rows. Returns null for a null bitmap.
    /// </summary>
    internal static byte[] EncodeBmp(ref SkiaSharp.SKBitmap image, double dpi)
    {
        if (image == null)
            return null;

        int x, y, runLength, value;
        bool[,] grid = ToBoolMatrix(ref image);
        // The header stores the inclusive maximum coordinates, so both are the padded size minus
        // 1. They are raised again after being written, to give real pixel counts.
        int width = grid.GetLength(0) - 1;
        int height = grid.GetLength(1) - 1;
        int hDpi = (int)dpi;
        int vDpi = (int)dpi;

        List<byte> data = new List<byte>();
        data.Add(10); //manufacturer
        data.Add(0); //version
        data.Add(1); //encoding
        data.Add(1); //bits per pixel
        data.Add(0); //x min
        data.Add(0);
        data.Add(0); //y min
        data.Add(0);
        data.Add((byte)width); //x max
        data.Add((byte)(width >> 8));
        data.Add((byte)height); //y max
        data.Add((byte)(height >> 8));
        width++;
        height++;
        data.Add((byte)hDpi);
        data.Add((byte)(hDpi >> 8));
        data.Add((byte)vDpi);
        data.Add((byte)(vDpi >> 8));

        // Palette entry 0 stays black and entry 1 is set to white, which matches GetPackedByte
        // writing 1 for white pixels.
        byte[] palette = new byte[48];
        palette[3] = palette[4] = palette[5] = 255;
        data.AddRange(palette);

        data.Add(0); //reserved
        data.Add(1); //planes
        int bytesPerLine = width / 8;
        data.Add((byte)bytesPerLine);
        data.Add((byte)(bytesPerLine >> 8));
        data.Add(1); //palette info
        data.Add(0);
        data.Add(0); //screen size
        data.Add(0);
        data.Add(0);
        data.Add(0);
        data.AddRange(new byte[54]);

        // Each row is coded as byte runs of up to 63. A run longer than one byte, or any value
        // above 63, is written as (0xC0 | run) followed by the value, and anything else is written
        // as the bare byte. Five 0xFF bytes give 0xC5, 0xFF, and a single 0x80 gives 0xC1, 0x80.
        for (y = 0; y < height; y++)
        {
            x = 0;
            while (x < bytesPerLine)
            {
                value = GetPackedByte(x, y, ref grid);
                runLength = 1;
                x++;
                while (x < bytesPerLine)
                {
                    if (value != GetPackedByte(x, y, ref grid))
                        break;
                    runLength++;
                    x++;
                    if (runLength == 63)
                        break;
                }

                if (runLength > 1 || value > 63)
                {
                    data.Add((byte)(runLength | 0xC0));
                    data.Add((byte)value);
                }
                else
                {
                    data.Add((byte)value);
                }
            }
        }

        return data.ToArray();
    }

    /// <summary>
    /// Packs eight grid cells of one row into a byte, first cell in the high bit. White cells and
    /// cells past the grid's last column read as 1 and black cells as 0.
    /// </summary>
    private static int GetPackedByte(int byteIndex, int row, ref bool[,] grid)
    {
        int bit, pixel;
        int maxX = grid.GetLength(0) - 1;
        int result = 0;
        int start = byteIndex * 8;

        for (bit = 0; bit < 8; bit++)
        {
            if (start + bit > maxX)
                pixel = 1;
            else
                pixel = !grid[start + bit, row] ? 1 : 0;
            result |= pixel << (7 - bit);
        }

        return result;
    }

    /// <summary>
    /// Writes fixed header offsets in place: byte 13 becomes 1, and the rounded dpi is stored
    /// big-endian in bytes 14-15 and again in 16-17. For dpi 203, the hex is "00cb", giving 0x00,
    /// 0xCB. Arrays of 20 bytes or fewer are left alone.
    /// </summary>
    internal static void SetPngDpi(ref byte[] data, float dpi)
    {
        if (data != null && data.Length > 20)
        {
            data[13] = 1;
            string hex = Convert.ToString((int)Math.Round((double)dpi, 0, MidpointRounding.AwayFromZero), 16).PadLeft(4, '0');
            data[14] = data[16] = Convert.ToByte(hex.Substring(0, 2), 16);
            data[15] = data[17] = Convert.ToByte(hex.Substring(2, 2), 16);
        }
    }

    /// <summary>
    /// Inserts a 21-byte pHYs chunk just before the first IDAT chunk of PNG bytes and returns a
    /// new, longer array. The input is returned unchanged if it is null, too short, lacks "PNG" at
    /// bytes 1-3, or has no IDAT found at a usable position.
    /// </summary>
    internal static byte[] InjectPngDpi(ref byte[] png_data, float ppi)
    {
        if (png_data != null)
        {
            int i;
            int imgSize = png_data.Length;
            if (imgSize > 20 && png_data[1] == 'P' && png_data[2] == 'N' && png_data[3] == 'G')
            {
                byte[] DataChunkTag = new byte[4] { (byte)'I', (byte)'D', (byte)'A', (byte)'T' };
                int DataBegin = 0;
                for (i = 0; i < imgSize; i++)
                {
                    // The scan finds the chunk type name. Stepping back 4 bytes then gives the
                    // start of that chunk's length field, which is where the new chunk has to go.
                    if (png_data[i] == DataChunkTag[0] && i + 1 < imgSize && png_data[i + 1] == DataChunkTag[1] && i + 2 < imgSize && png_data[i + 2] == DataChunkTag[2] && i + 3 < imgSize && png_data[i + 3] == DataChunkTag[3])
                    {
                        DataBegin = i;
                        break;
                    }
                }

                if (DataBegin > 4)
                {
                    DataBegin -= 4;

                    //unit = 1, pixels per meter
                    string hex = Convert.ToString((int)(ppi / 0.0254f), 16).PadLeft(8, '0');

                    byte[] pChunk = new byte[21];
                    pChunk[0] = 0x00;
                    pChunk[1] = 0x00;
                    pChunk[2] = 0x00;
                    pChunk[3] = 0x09; //length of pHYs
                    pChunk[4] = 0x70;
                    pChunk[5] = 72;
                    pChunk[6] = 89;
                    pChunk[7] = 115;
                    pChunk[8] = pChunk[12] = Convert.ToByte(hex.Substring(0, 2), 16);
                    pChunk[9] = pChunk[13] = Convert.ToByte(hex.Substring(2, 2), 16);
                    pChunk[10] = pChunk[14] = Convert.ToByte(hex.Substring(4, 2), 16);
                    pChunk[11] = pChunk[15] = Convert.ToByte(hex.Substring(6, 2), 16);
                    pChunk[16] = 0x01;
                    // The CRC covers the 13 bytes from the type field through the unit byte,
                    // leaving out the length field.
                    using (var crc = new Crc32Hasher())
                    {
                        var hash = crc.ComputeHash(pChunk, 4, 13);
                        pChunk[17] = hash[0];
                        pChunk[18] = hash[1];
                        pChunk[19] = hash[2];
                        pChunk[20] = hash[3];
                    }

                    // Copies the bytes before the insertion point, then the new chunk, then the
                    // rest of the file starting at the IDAT length field.
                    byte[] modified_png_data = new byte[imgSize + pChunk.Length];

                    for (i = 0; i < DataBegin; i++)
                    {
                        modified_png_data[i] = png_data[i];
                    }

                    int j;
                    for (j = 0; j < pChunk.Length; j++)
                    {
                        modified_png_data[i] = pChunk[j];
                        i++;
                    }

                    for (; DataBegin < imgSize; DataBegin++)
                    {
                        modified_png_data[i] = png_data[DataBegin];
                        i++;
                    }

                    return modified_png_data;
                }
            }
        }
        return png_data;
    }

    /// <summary>
    /// Scales the source to fit a size x size square, keeps its aspect ratio and centres it on a
    /// background fill. Returns null for a null source or a size of zero or less.
    /// </summary>
    internal static SkiaSharp.SKBitmap FitBitmapToSquare(ref SkiaSharp.SKBitmap sourceBitmap, int size, SkiaSharp.SKColor backgroundColor)
    {
        if (sourceBitmap != null && size > 0)
        {
            double height = sourceBitmap.Height;
            double width = sourceBitmap.Width;

            double maxRes = Math.Max(height, width);
            // destSize is the shrink factor of the longer side. A 400x200 source into 100 gives a
            // factor of 4, so it is drawn at 100x50 at offset (0, 25).
            double destSize = maxRes / size;
            int h = (int)(height / destSize);
            int w = (int)(width / destSize);

            SkiaSharp.SKBitmap outputBitmap = new SkiaSharp.SKBitmap(size, size);
            outputBitmap.Erase(backgroundColor);

            using (var paint = new SkiaSharp.SKPaint())
            {
                paint.FilterQuality = SkiaSharp.SKFilterQuality.High;

                using (var canvas = new SkiaSharp.SKCanvas(outputBitmap))
                {
                    SkiaSharp.SKRect dest = SkiaSharp.SKRect.Empty;
                    dest.Left = (size - w) / 2;
                    dest.Top = (size - h) / 2;
                    dest.Size = new SkiaSharp.SKSize(w, h);

                    canvas.DrawBitmap(sourceBitmap, dest, paint);
                }
            }
            return outputBitmap;
        }
        return null;
    }

    /// <summary>
    /// Inverts the RGB of every pixel that is not fully transparent, in place, and keeps alpha.
    /// Fully transparent pixels are not touched.
    /// </summary>
    internal static void InvertBitmap(ref SkiaSharp.SKBitmap bitmap, SkiaSharp.SKColor backColor)
    {
        var pixels = bitmap.Pixels;
        SkiaSharp.SKColor px = SkiaSharp.SKColor.Empty;

        for (int y = 0; y < bitmap.Height; y++)
        {
            for (int x = 0; x < bitmap.Width; x++)
            {
                px = pixels[y * bitmap.Width + x];
                if (px.Alpha > 0)
                    pixels[y * bitmap.Width + x] = new SkiaSharp.SKColor((byte)(255 - px.Red), (byte)(255 - px.Green), (byte)(255 - px.Blue), px.Alpha);
            }
        }

        bitmap.Pixels = pixels;
    }

    internal static SkiaSharp.SKBitmap LoadBitmap(string value)
    {
        SkiaSharp.SKBitmap image = null;
        if (value != null && value.Length > 0)
        {
            var s = value;
            // Removes the first eight characters when the text starts with the prefix.
            if (s.StartsWith(@"file://"))
                s = s.Substring(8);
            if (File.Exists(s))
            {
                try
                {
                    using (FileStream fs = new FileStream(s, FileMode.Open, FileAccess.Read))
                    {
                        image = DecodeBitmap(StreamHelper.ToBuffer(fs, 0));
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                try
                {
                    image = LoadBitmapFromUrl(s);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        return image;
    }

    internal static SkiaSharp.SKBitmap LoadBitmapFromUrl(string url)
    {
        byte[] imageData = DownloadBytes(url);
        if (imageData != null)
        {
            return DecodeBitmap(imageData);
        }
        return null;
    }

    /// <summary>
    /// Fetches the whole response body of a web request into a byte array.
    /// </summary>
    internal static byte[] DownloadBytes(string url)
    {
        byte[] imageData;
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                imageData = StreamHelper.ToBuffer(response.GetResponseStream(), 0);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return imageData;
    }

    /// <summary>
    /// Decodes encoded image bytes through a managed stream wrapper that lives only for the
    /// duration of the decode.
    /// </summary>
    internal static SkiaSharp.SKBitmap DecodeBitmap(byte[] stream)
    {
        using (MemoryStream inStream = new MemoryStream(stream))
        {
            using (SkiaSharp.SKManagedStream ms = new SkiaSharp.SKManagedStream(inStream))
            {
                return SkiaSharp.SKBitmap.Decode(ms);
            }
        }
    }

    internal static SkiaSharp.SKBitmap DecodeBase64Bitmap(string value)
    {
        try
        {
            return DecodeBitmap(Convert.FromBase64String(value));
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    internal static SkiaSharp.SKBitmap LoadBitmapFromStream(System.IO.Stream stream)
    {
        SkiaSharp.SKBitmap image = null;
        try
        {
            image = DecodeBitmap(StreamHelper.ToBuffer(stream, 0));
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return image;
    }

    /// <summary>
    /// Changes the caller's bitmap in place and then builds a ZPL ^GF command in ASCII hex format
    /// ('A') from it. The total and data byte counts are both the padded width / 8 times the
    /// height.
    /// </summary>
    internal static ZPLCmdGF CreateZplGraphic(ref SkiaSharp.SKBitmap image)
    {
        // Grayscale, Otsu auto threshold with 50% as the fallback level, transparent pixels set to
        // white, no inversion, and output kept opaque. After this the grid sees only pure black
        // and white.
        DitherBitmap(ref image, 3, 50, false, true, true, false);
        int length = 0;
        int cols = 0;
        var imageData = EncodeGraphicHex(ref image, out length, out cols, false);

        // Data holds the compressed hex text from EncodeGraphicHex, so its character count can
        // differ from the byte counts.
        ZPLCmdGF cmd = new ZPLCmdGF
        {
            Format = 'A',
            TotalByteCount = length,
            DataByteCount = length,
            BytesPerRow = cols,
            Data = Encoding.ASCII.GetString(imageData)
        };
        return cmd;
    }

    /// <summary>
    /// Decodes a built-in base64 image taken from the string table.
    /// </summary>
    internal static SkiaSharp.SKBitmap LoadDefaultBitmap()
    {
        try
        {
            return DecodeBitmap(Convert.FromBase64String(StringTable.buo(-1373960653)));
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Encodes the bitmap as PNG and writes it to filePath, replacing any existing file.
    /// </summary>
    internal static void SavePng(string filePath, SkiaSharp.SKBitmap bitmap)
    {
        using (SkiaSharp.SKImage image = SkiaSharp.SKImage.FromBitmap(bitmap))
        using (SkiaSharp.SKData data = image.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
            System.IO.File.WriteAllBytes(filePath, data.ToArray());
    }

    /// <summary>
    /// Builds a ZPL job as code page 850 bytes: optional ^LS/^LT, a field origin, fixed graphic
    /// headers, then each pixel row as ":Z64:&lt;byte count&gt;:" followed by that row's raw RGB
    /// bytes, and finally ^FS^CI.
    /// </summary>
    internal static byte[] BuildPrinterPageData(ref SkiaSharp.SKBitmap bitmap, int alignCenter, int labelShift, int labelTop)
    {
        int x, y;
        var width = bitmap.Width;
        var height = bitmap.Height;

        List<byte> printJob = new List<byte>();
        // Code page 850 is only available on .NET Core and later after this provider is
        // registered. Registering it again on later calls is harmless.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        var enc = Encoding.GetEncoding(850); // Western European (DOS)

        // The shift and top commands are written only when both values are zero or greater. A
        // negative value for either leaves both out.
        if (labelShift >= 0 && labelTop >= 0)
        {
            printJob.AddRange(enc.GetBytes(string.Format("^LS{0}^LT{1}", labelShift, labelTop)));
        }

        #region Print Bitmap
        // An origin of exactly 203 is written as 200. All other values pass through unchanged.
        if (alignCenter == 203)
            alignCenter = 200;
        printJob.AddRange(enc.GetBytes(string.Format("^FO{0}", alignCenter)));

        printJob.AddRange(enc.GetBytes(string.Format("^G{0},{0},{0},", (height))));
        printJob.AddRange(enc.GetBytes(string.Format("^GC{0},{0},", (width))));
        printJob.AddRange(enc.GetBytes("^GF"));

        printJob.AddRange(enc.GetBytes("A"));
        printJob.AddRange(enc.GetBytes(",32400,800,36,"));
        printJob.AddRange(enc.GetBytes(StringTable.buo(-1373901286)));
        printJob.AddRange(enc.GetBytes(StringTable.buo(-1373901306)));

        var pixels = bitmap.Pixels;
        var color = SkiaSharp.SKColors.Black;
        List<byte> rowData = new List<byte>();

        for (y = 0; y < height; y++)
        {
            rowData.Clear();
            for (x = 0; x < width; x++)
            {
                color = pixels[y * width + x];

                rowData.AddRange(new byte[] { color.Red, color.Green, color.Blue });
            }

            // Each row takes three bytes per pixel, so a 100-pixel-wide row is preceded by
            // ":Z64:300:".
            printJob.AddRange(enc.GetBytes(string.Format(":Z64:{0}:", rowData.Count)));
            printJob.AddRange(rowData.ToArray());
        }

        printJob.AddRange(enc.GetBytes("^FS^CI"));

        #endregion
        return printJob.ToArray();
    }
}
