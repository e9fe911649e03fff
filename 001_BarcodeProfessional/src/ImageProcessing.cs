/*
 * Converts bitmaps to indexed or monochrome forms and encodes them for output. DitherTo8bpp maps
 * 32-bit ARGB pixels onto a fixed 6×6×6 palette, optionally with serpentine error diffusion.
 * ToMonochrome thresholds brightness into a 1bpp bitmap. EncodePcx turns an image into a 1bpp
 * run-length PCX byte array, using ToBitMatrix for pixel values and GetRleCode to pack each byte.
 * Adjust and SetPixel are shared low-level helpers, and GetCodecInfo and ToTiffEncoderValue choose
 * encoder settings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Schema;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class ImageProcessing
{
    /// <summary>
    /// Hands the whole conversion to ColorQuantizer; unlike DitherTo8bpp it takes no options for
    /// error diffusion.
    /// </summary>
    public static Bitmap Dither(Bitmap srcImg) {
        ColorQuantizer ed = new ColorQuantizer(255, 8);
        return ed.ConvertToIndexed(srcImg);
    }

    /// <summary>
    /// Converts the image to an 8 bits per pixel indexed image, optionally using serpentine error diffusion.
    /// The source image is disposed.
    /// </summary>
    public static unsafe Bitmap DitherTo8bpp(Bitmap srcImg, bool useErrorDiffusion, bool noNextLineDiffusion) {
        Bitmap img8bit = null;
        BitmapData dataSrcImg = null;
        BitmapData dataNewImg = null;

        try {
            // The palette is assigned before locking, so the index values written below refer to
            // the 6×6×6 palette from GetColorPalette.
            img8bit = new Bitmap(srcImg.Width, srcImg.Height, PixelFormat.Format8bppIndexed);
            img8bit.Palette = GetColorPalette();

            // The source is locked ReadWrite because error diffusion writes errors into
            // neighbouring source pixels in place; after this call the source pixels are altered
            // and the bitmap is disposed anyway.
            dataSrcImg = srcImg.LockBits(new Rectangle(0, 0, srcImg.Width, srcImg.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            dataNewImg = img8bit.LockBits(new Rectangle(0, 0, srcImg.Width, srcImg.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

            byte* pSrc = (byte*)dataSrcImg.Scan0.ToPointer();
            byte* pDst = (byte*)dataNewImg.Scan0.ToPointer();

            byte rOc, gOc, bOc;
            byte srcAlpha;
            int width = srcImg.Width, height = srcImg.Height;
            int y, x;
            int alpha;

            // Serpentine order: even rows, starting with row 0, go right to left and odd rows go
            // left to right. This keeps the diffused error from always drifting in one direction.
            if (useErrorDiffusion) {
                //loop over pixel with error propagation
                byte* ps, pd, pss;
                int rEr, gEr, bEr;

                for (y = 0; y < height; ++y) {
                    if (y % 2 == 1) {     //left to right
                        ps = pSrc;
                        pd = pDst;

                        for (x = 0; x < width; ++x) {
                            srcAlpha = ps[3];
                            // Converts opacity into a lightening amount: alpha 255 gives 0 and
                            // leaves the colour as it is, while alpha 200 gives 55, which is added
                            // to each channel to push the pixel toward white.
                            alpha = (int)(255.0 * (1.0 - srcAlpha / 255.0));

                            rOc = Adjust(ps[2], alpha);
                            gOc = Adjust(ps[1], alpha);
                            bOc = Adjust(ps[0], alpha);

                            // The error is the remainder below the nearest lower palette step, so
                            // it is never negative. Example: 200 quantizes to 200/51 = 3 (value
                            // 153), leaving an error of 47.
                            rEr = rOc - rOc / 51 * 51;
                            gEr = gOc - gOc / 51 * 51;
                            bEr = bOc - bOc / 51 * 51;

                            // The right neighbour gets 7/16 of the error, since * binds before >>.
                            // For an error of 47, 47*7 = 329 and 329 >> 4 = 20.
                            if (x + 1 < width) {
                                ps[6] = Adjust(ps[6], rEr * 7 >> 4);
                                ps[5] = Adjust(ps[5], gEr * 7 >> 4);
                                ps[4] = Adjust(ps[4], bEr * 7 >> 4);
                            }

                            // Points at the pixel below-left: pss[0..2] is below-left (3/16),
                            // pss[4..6] is directly below (5/16) and pss[8..10] is below-right
                            // (1/16), each in B,G,R order.
                            pss = ps + dataSrcImg.Stride - 4;

                            // With noNextLineDiffusion set, error spreads only along the current
                            // row; the last row never writes below itself.
                            if (!noNextLineDiffusion && y + 1 < height) {
                                if (x > 0) {
                                    pss[2] = Adjust(pss[2], rEr * 3 >> 4);
                                    pss[1] = Adjust(pss[1], gEr * 3 >> 4);
                                    pss[0] = Adjust(pss[0], bEr * 3 >> 4);
                                }
                                pss[6] = Adjust(pss[6], rEr * 5 >> 4);
                                pss[5] = Adjust(pss[5], gEr * 5 >> 4);
                                pss[4] = Adjust(pss[4], bEr * 5 >> 4);

                                if (x + 1 < width) {
                                    pss[10] = Adjust(pss[10], rEr >> 4);
                                    pss[9] = Adjust(pss[9], gEr >> 4);
                                    pss[8] = Adjust(pss[8], bEr >> 4);
                                }
                            }

                            // Pixels with alpha of 127 or less get index 255, the transparent
                            // entry. Others get r/51*36 + g/51*6 + b/51; for example (255,102,0)
                            // gives 5*36 + 2*6 + 0 = 192.
                            if (srcAlpha <= 127) {
                                *pd = 0xFF;
                            }
                            else {
                                *pd = (byte)(rOc / 51 * 36 + gOc / 51 * 6 + bOc / 51);
                            }

                            ps += 4;
                            ++pd;
                        }
                    }
                    else {    //right to left
                        // Starts at the last pixel of the row: width - 1 << 2 is (width-1)*4,
                        // because - binds tighter than <<.
                        ps = pSrc + (width - 1 << 2);
                        pd = pDst + (width - 1);

                        for (x = width - 1; x >= 0; --x) {
                            srcAlpha = ps[3];
                            alpha = (int)(255.0 * (1.0 - srcAlpha / 255.0));

                            rOc = Adjust(ps[2], alpha);
                            gOc = Adjust(ps[1], alpha);
                            bOc = Adjust(ps[0], alpha);

                            rEr = rOc - rOc / 51 * 51;
                            gEr = gOc - gOc / 51 * 51;
                            bEr = bOc - bOc / 51 * 51;

                            // pss first addresses the left neighbour (7/16). After adding the
                            // stride it addresses the row below, where weights mirror the other
                            // direction: 1/16 below-left, 5/16 below and 3/16 below-right.
                            pss = ps - 4;

                            if (x > 0) {
                                pss[2] = Adjust(pss[2], rEr * 7 >> 4);
                                pss[1] = Adjust(pss[1], gEr * 7 >> 4);
                                pss[0] = Adjust(pss[0], bEr * 7 >> 4);
                            }

                            pss += dataSrcImg.Stride;

                            if (!noNextLineDiffusion && y + 1 < height) {
                                if (x > 0) {
                                    pss[2] = Adjust(pss[2], rEr >> 4);
                                    pss[1] = Adjust(pss[1], gEr >> 4);
                                    pss[0] = Adjust(pss[0], bEr >> 4);
                                }
                                pss[6] = Adjust(pss[6], rEr * 5 >> 4);
                                pss[5] = Adjust(pss[5], gEr * 5 >> 4);
                                pss[4] = Adjust(pss[4], bEr * 5 >> 4);

                                if (x + 1 < width) {
                                    pss[10] = Adjust(pss[10], rEr * 3 >> 4);
                                    pss[9] = Adjust(pss[9], gEr * 3 >> 4);
                                    pss[8] = Adjust(pss[8], bEr * 3 >> 4);
                                }
                            }

                            if (srcAlpha <= 127) {
                                *pd = 0xFF;
                            }
                            else {
                                *pd = (byte)(rOc / 51 * 36 + gOc / 51 * 6 + bOc / 51);
                            }

                            ps -= 4;
                            --pd;
                        }
                    }

                    //next line
                    pSrc += dataSrcImg.Stride;
                    pDst += dataNewImg.Stride;
                }
            }
            else {
                // Without diffusion, pointers run straight through the buffers, so the padding at
                // the end of each row is skipped explicitly.
                int srcPadding = dataSrcImg.Stride - width * 4;
                int dstPadding = dataNewImg.Stride - width;

                for (y = 0; y < height; ++y) {
                    for (x = 0; x < width; ++x) {
                        srcAlpha = pSrc[3];
                        alpha = (int)(255.0 * (1.0 - srcAlpha / 255.0));

                        rOc = Adjust(pSrc[2], alpha);
                        gOc = Adjust(pSrc[1], alpha);
                        bOc = Adjust(pSrc[0], alpha);

                        if (srcAlpha <= 127) {
                            *pDst = 0xFF;
                        }
                        else {
                            *pDst = (byte)(rOc / 51 * 36 + gOc / 51 * 6 + bOc / 51);
                        }

                        pSrc += 4;
                        ++pDst;
                    }

                    pDst += dstPadding;
                    pSrc += srcPadding;
                }
            }

            return img8bit;
        }
        catch {
            if (dataNewImg != null && img8bit != null) {
                img8bit.UnlockBits(dataNewImg);
                dataNewImg = null;
            }

            if (img8bit != null) {
                img8bit.Dispose();
            }

            throw;
        }
        finally {
            if (dataSrcImg != null && srcImg != null) {
                srcImg.UnlockBits(dataSrcImg);
            }

            if (dataNewImg != null && img8bit != null) {
                img8bit.UnlockBits(dataNewImg);
            }

            if (srcImg != null) {
                srcImg.Dispose();
            }
        }
    }

    /// <summary>
    /// Fills 216 entries (6 levels of 0, 51, …, 255 per channel, red slowest) in the same order as
    /// the index formula, sets entries 216–254 to black and entry 255 to transparent white.
    /// </summary>
    private static ColorPalette GetColorPalette() {
        ColorPalette pal = GetColorPalette(8);

        int i = 0;
        for (int red = 0; red <= 255; red += 51) {
            for (int green = 0; green <= 255; green += 51) {
                for (int blue = 0; blue <= 255; blue += 51) {
                    pal.Entries[i++] = Color.FromArgb(red, green, blue);
                }
            }
        }

        for (; i < 255; i++)
            pal.Entries[i] = Color.Black;
         
        //set the last index with 'transparent'
        pal.Entries[255] = Color.FromArgb(0, 255, 255, 255);

        return pal;
    }

    //helper function to get a ColorPalette for a given pixel format
    private static ColorPalette GetColorPalette(int bpp) {
        // Only 8 maps to 8bpp; 4 and every other value map to 4bpp, so the initial 1bpp value is
        // never used.
        PixelFormat pixFormat = PixelFormat.Format1bppIndexed;
        ColorPalette pal = null;

        switch (bpp) {
            case 4:
                pixFormat = PixelFormat.Format4bppIndexed;
                break;
            case 8:
                pixFormat = PixelFormat.Format8bppIndexed;
                break;
            default:
                pixFormat = PixelFormat.Format4bppIndexed;
                break;
        }

        // A throwaway bitmap is created only to obtain a ColorPalette instance, since ColorPalette
        // has no public constructor.
        Bitmap bmp = new Bitmap(1, 1, pixFormat);
        try {
            pal = bmp.Palette;
        }
        finally {
            bmp.Dispose();
        }

        return pal;
    }

    //helper function to adjust color with a given diff value
    private static byte Adjust(byte inColor, int diff) {
        // Clamps to 0–255; for example 250 + 20 returns 255 and 10 − 30 returns 0.
        int k = inColor + diff;
        if (k < 0) {
            return 0;
        }

        if (k > 0xFF) {
            return 0xFF;
        }

        return (byte)k;
    }

    //Helper method to set a pixel to a color
    private static unsafe void SetPixel(int x, int y, BitmapData dataNewImg, bool color) {
        byte* pSrc = (byte*)dataNewImg.Scan0.ToPointer();
        // 1bpp rows pack 8 pixels per byte, most significant bit first: x = 10 uses byte y*Stride
        // + 1 and mask 0x80 >> 2 = 0x20.
        int i = y * dataNewImg.Stride + (x >> 3);
        byte mask = (byte)(0x80 >> (x & 0x7));
        if (color)
            pSrc[i] |= mask;
        else
            pSrc[i] &= (byte)(mask ^ 0xFF);
    }

    [SuppressMessage("Microsoft.Security", "CA2103:ReviewImperativeSecurity")]
    public static unsafe Bitmap ToMonochrome(Bitmap srcBmp) {
        if (srcBmp != null) {
            Bitmap origBmp = srcBmp;

            //convert to premultiplied alpha format
            if (srcBmp.PixelFormat != PixelFormat.Format32bppPArgb) {
                Bitmap srcBmp1 = new Bitmap(srcBmp.Width, srcBmp.Height, PixelFormat.Format32bppPArgb);
                using (Graphics g = Graphics.FromImage(srcBmp1)) {
                    g.DrawImage(srcBmp, new Rectangle(0, 0, srcBmp.Width, srcBmp.Height), 0, 0, srcBmp.Width, srcBmp.Height, System.Drawing.GraphicsUnit.Pixel);
                }
                srcBmp = srcBmp1;
            }

            BitmapData bmpdata = srcBmp.LockBits(new Rectangle(0, 0, srcBmp.Width, srcBmp.Height), ImageLockMode.ReadOnly, srcBmp.PixelFormat);

            Bitmap NewBmp = new Bitmap(srcBmp.Width, srcBmp.Height, PixelFormat.Format1bppIndexed);
            NewBmp.SetResolution(origBmp.HorizontalResolution, origBmp.VerticalResolution);

            BitmapData NewBmpdata = NewBmp.LockBits(new Rectangle(0, 0, NewBmp.Width, NewBmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            byte* pSrc;
            int width, height;
            width = srcBmp.Width; height = srcBmp.Height;
            for (int y = 0; y < height; ++y) {
                for (int x = 0; x < width; ++x) {
                    // Pixels are stored in B,G,R,A byte order, which is why the channel indexes
                    // are reversed here.
                    pSrc = (byte*)(void*)bmpdata.Scan0 + y * bmpdata.Stride + (x * 4);
                    Color c = Color.FromArgb(pSrc[3], pSrc[2], pSrc[1], pSrc[0]);
                    // GetBrightness is HSL lightness, (max+min)/2/255: grey 200 gives about 0.784
                    // and sets the bit, while grey 180 gives about 0.706 and leaves it untouched.
                    if (c.GetBrightness() > 0.75f)
                        SetPixel(x, y, NewBmpdata, true);
                }
            }

            NewBmp.UnlockBits(NewBmpdata);
            srcBmp.UnlockBits(bmpdata);
            // Only the temporary premultiplied copy is disposed; the caller's bitmap is never
            // disposed here.
            if (srcBmp != origBmp)
                srcBmp.Dispose();

            return NewBmp;
        }
        else
            return null;
    }

    public static ImageCodecInfo GetCodecInfo() {
        ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
        for (int i = 0; i < codecs.Length; i++) {
            // The encoder is chosen by matching FormatDescription to a resource string; null is
            // returned when no installed encoder matches.
            if (codecs[i].FormatDescription == ResourceStrings.GetString(-1988606934)) {
                return codecs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Any TiffCompression value not listed here maps to CompressionNone.
    /// </summary>
    public static EncoderValue ToTiffEncoderValue(TiffCompression tiffCompr) {
        if (tiffCompr == TiffCompression.CCITT3)
            return EncoderValue.CompressionCCITT3;

        if (tiffCompr == TiffCompression.CCITT4)
            return EncoderValue.CompressionCCITT4;

        if (tiffCompr == TiffCompression.LZW)
            return EncoderValue.CompressionLZW;

        if (tiffCompr == TiffCompression.RLE)
            return EncoderValue.CompressionRle;

        return EncoderValue.CompressionNone;
    }

    /// <summary>
    /// Saves the image into a 1bpp run-length encoded PCX picture in memory.
    /// </summary>
    /// <returns>Returns the passed image in 1bpp PCX format</returns>
    public static byte[] EncodePcx(Bitmap image) {
        if (image == null)
            return null;

        MemoryStream msPcxImg;

        int startX, row, imageWidth, imageHeight, rleCount, lineLength, rleCode;
        byte[] palette;
        byte[] imgBytes = null;

        // The matrix width is rounded up to a multiple of 8, so every PCX line holds whole bytes.
        bool[,] dstImg = ToBitMatrix(image);

        // PCX stores the window as inclusive maxima, so these start one below the matrix size and
        // are incremented after writing.
        imageWidth = dstImg.GetLength(0) - 1;
        imageHeight = dstImg.GetLength(1) - 1;

        int dpix = (int)image.HorizontalResolution;
        int dpiy = (int)image.VerticalResolution;

        msPcxImg = new MemoryStream();
        try {
            //header: manufacturer, version, encoding, bits per pixel
            msPcxImg.WriteByte(0x0A);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x01);
            msPcxImg.WriteByte(0x01);

            //window: xmin, ymin, xmax, ymax
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            // Every 16-bit header field is written little-endian, low byte first.
            msPcxImg.WriteByte((byte)imageWidth);
            msPcxImg.WriteByte((byte)(imageWidth >> 8));
            msPcxImg.WriteByte((byte)imageHeight);
            msPcxImg.WriteByte((byte)(imageHeight >> 8));

            imageWidth++;
            imageHeight++;

            //resolution
            msPcxImg.WriteByte((byte)dpix);
            msPcxImg.WriteByte((byte)(dpix >> 8));
            msPcxImg.WriteByte((byte)dpiy);
            msPcxImg.WriteByte((byte)(dpiy >> 8));

            //16 colors palette: black and white
            palette = new byte[48];
            palette[3] = palette[4] = palette[5] = 0xFF;
            msPcxImg.Write(palette, 0, 48);

            //reserved, color planes
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x01);

            //bytes per line
            lineLength = imageWidth / 8;
            msPcxImg.WriteByte((byte)lineLength);
            msPcxImg.WriteByte((byte)(lineLength >> 8));

            //palette info, screen size
            msPcxImg.WriteByte(0x01);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);
            msPcxImg.WriteByte(0x00);

            //filler
            msPcxImg.Write(new byte[54], 0, 54);

            for (row = 0; row < imageHeight; row++) {
                startX = 0;
                // startX counts bytes, not pixels, and resets for each row, so runs never cross a
                // row boundary.
                while (startX < lineLength) {
                    rleCode = GetRleCode(startX, row, ref dstImg);
                    rleCount = 1;
                    startX++;

                    while (startX < lineLength) {
                        int nextCode = GetRleCode(startX, row, ref dstImg);

                        if (rleCode != nextCode)
                            break;

                        rleCount++;
                        startX++;

                        // Runs stop at 63 because the count must fit in the low 6 bits of a byte
                        // whose top two bits are set.
                        if (rleCount == 63)
                            break;
                    }

                    // A single byte above 63 also gets a count prefix, so it cannot be read as a
                    // count; for example a lone 0xFF is written as 0xC1 0xFF.
                    if ((rleCount > 1) || (rleCode > 63)) {
                        msPcxImg.WriteByte((byte)(rleCount | 0xC0));
                        msPcxImg.WriteByte((byte)rleCode);
                    }
                    else {
                        msPcxImg.WriteByte((byte)rleCode);
                    }
                }
            }

            msPcxImg.Position = 0L;
            imgBytes = msPcxImg.ToArray();
        }
        finally {
            msPcxImg.Dispose();
        }

        return imgBytes;
    }

    [SuppressMessage("Microsoft.Security", "CA2103:ReviewImperativeSecurity")]
    public static bool[,] ToBitMatrix(Bitmap image) {
        int X, Y, i;
        BitmapData bitmap_data = BitmapPixels.LockBitmap(image, ImageLockMode.ReadOnly);
        int imgWidth, imgHeight;
        bool[,] bitMatrix;

        CodewordTables cc = new CodewordTables();
        BitmapPixels.ExtractChannels(image, bitmap_data, ref cc, ColorChannel.Gray);
        BitmapPixels.UnlockBitmap(image, bitmap_data);

        imgWidth = image.Width;
        imgHeight = image.Height;

        // Rounds the width up to the next multiple of 8, for example 100 to 104; the padding
        // columns stay false.
        i = imgWidth;
        if ((i % 8) != 0) {
            i += (8 - (i % 8));
        }

        bitMatrix = new bool[i, imgHeight];
        for (X = 0; X < imgWidth; X++) {
            for (Y = 0; Y < imgHeight; Y++) {
                // A cell is true only where the gray table from ExtractChannels holds 0; every
                // other value, and every padding column, stays false.
                if (cc.GetClusterTable0()[X, Y] == 0) {
                    bitMatrix[X, Y] = true;
                }
            }
        }

        return bitMatrix;
    }

    private static int GetRleCode(int startColumn, int row, ref bool[,] monochrome) {
        int Rle;
        int i, p;
        // l is the last valid column index of the matrix.
        int l = monochrome.GetLength(0) - 1;

        Rle = 0;
        i = 0;

        p = startColumn * 8;

        for (int bit = 0; bit < 8; ++bit) {
            // Columns past l become bit 1, true cells become 0 and false cells become 1. Example:
            // true, true, then six false gives 0b00111111 = 63.
            if ((p + bit) > l)
                i = 1;
            else
                i = monochrome[p + bit, row] ? 0 : 1;

            Rle = Rle | (i << (7 - bit));
        }

        return Rle;
    }

}
