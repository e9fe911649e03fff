/// <summary>
/// Converts GDI+ bitmaps to lower-depth formats and builds small placeholder images. The palette
/// path maps 32-bit ARGB pixels onto a 216-colour 6x6x6 cube from CreateWebSafePalette, optionally
/// spreading each pixel's rounding error to its neighbours in alternating row directions. It sends
/// mostly transparent pixels to a reserved transparent slot, and Clamp keeps every adjusted channel
/// within 0..255. The monochrome path thresholds brightness into a 1-bit bitmap through
/// SetPixel1bpp, while the TIFF helpers pick the encoder and compression used when saving. The two
/// image builders return white bitmaps that the caller then owns.
/// </summary>
internal sealed class BitmapUtils {
    /// <summary>
    /// Delegates all work to ColorQuantizer with the arguments 255 and 8; the result is whatever
    /// its ConvertToIndexed returns.
    /// </summary>
    public static System.Drawing.Bitmap DitherBitmap(System.Drawing.Bitmap source) {
        ColorQuantizer quantizer = new ColorQuantizer(255, 8);
        return quantizer.ConvertToIndexed(source);
    }
    /// <summary>
    /// Takes ownership of source: it is disposed in the finally block whether conversion succeeds
    /// or throws, so callers must not use it afterwards. With dither set, quantization error is
    /// written into the source pixels themselves, which is why the source is locked ReadWrite;
    /// horizontalOnly limits diffusion to the current row.
    /// </summary>
    public static unsafe System.Drawing.Bitmap DitherBitmapToPalette(System.Drawing.Bitmap source, bool dither, bool horizontalOnly) {
        System.Drawing.Bitmap result = null;
        System.Drawing.Imaging.BitmapData sourceData = null;
        System.Drawing.Imaging.BitmapData targetData = null;
        try {
            result = new System.Drawing.Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            // The palette is assigned before LockBits; index = r*36 + g*6 + b for channel steps r,
            // g, b in 0..5, with entry 255 reserved for transparent pixels.
            result.Palette = CreateWebSafePalette();
            // Locking as Format32bppArgb makes GDI+ present each pixel as B, G, R, A bytes
            // whatever the source's own format, which is what the offsets 0..3 below assume.
            sourceData = source.LockBits(new System.Drawing.Rectangle(0, 0, source.Width, source.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            targetData = result.LockBits(new System.Drawing.Rectangle(0, 0, source.Width, source.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            System.IntPtr sourceScan = sourceData.Scan0;
            System.IntPtr targetScan = targetData.Scan0;
            // Error diffusion gives 7, 3, 5 and 1 sixteenths (via >> 4, truncating) to the right,
            // lower-left, lower and lower-right neighbours, mirrored on rows scanned right to
            // left.
            if (dither) {
                byte* sourceRow = (byte*)sourceScan.ToPointer();
                byte* targetRow = (byte*)targetScan.ToPointer();
                int width = source.Width;
                int height = source.Height;
                for (int y = 0; y < height; y++) {
                    // Odd rows run left to right and even rows, row 0 included, run right to left,
                    // so the error is carried in alternating directions.
                    if (y % 2 == 1) {
                        byte* sourcePixel = sourceRow;
                        byte* targetPixel = targetRow;
                        for (int x = 0; x < width; x++) {
                            byte alpha = sourcePixel[3];
                            // Blends toward white by alpha: alpha 255 adds 0, alpha 0 adds 255 so
                            // every channel saturates to white, and alpha 128 adds (int)(255 *
                            // 0.498) = 127.
                            int whiteness = (int)(255d * (1d - alpha / 255d));
                            byte red = Clamp(sourcePixel[2], whiteness);
                            byte green = Clamp(sourcePixel[1], whiteness);
                            byte blue = Clamp(*sourcePixel, whiteness);
                            // The error is what truncating to a multiple of 51 drops, always
                            // 0..50, so neighbours are only ever brightened. Example: red 200
                            // gives 200/51 = 3, 3*51 = 153, error 47, and the right neighbour
                            // gains 47*7 >> 4 = 20.
                            int redError = red - red / 51 * 51;
                            int greenError = green - green / 51 * 51;
                            int blueError = blue - blue / 51 * 51;
                            // Offsets 4..6 are the next pixel's blue, green and red; the x + 1 <
                            // width guard keeps these writes inside the row.
                            byte* neighbor = sourcePixel;
                            if (x + 1 < width) {
                                neighbor[6] = Clamp(neighbor[6], redError * 7 >> 4);
                                neighbor[5] = Clamp(neighbor[5], greenError * 7 >> 4);
                                neighbor[4] = Clamp(neighbor[4], blueError * 7 >> 4);
                            }
                            // Moves to the pixel below and one to the left, so offsets 0..2, 4..6
                            // and 8..10 reach the lower-left, lower and lower-right pixels; the x
                            // > 0 and x + 1 < width guards keep the outer two inside the row.
                            neighbor += sourceData.Stride - 4;
                            if (!horizontalOnly && y + 1 < height) {
                                if (x > 0) {
                                    neighbor[2] = Clamp(neighbor[2], redError * 3 >> 4);
                                    neighbor[1] = Clamp(neighbor[1], greenError * 3 >> 4);
                                    *neighbor = Clamp(*neighbor, blueError * 3 >> 4);
                                }
                                neighbor[6] = Clamp(neighbor[6], redError * 5 >> 4);
                                neighbor[5] = Clamp(neighbor[5], greenError * 5 >> 4);
                                neighbor[4] = Clamp(neighbor[4], blueError * 5 >> 4);
                                if (x + 1 < width) {
                                    neighbor[10] = Clamp(neighbor[10], redError >> 4);
                                    neighbor[9] = Clamp(neighbor[9], greenError >> 4);
                                    neighbor[8] = Clamp(neighbor[8], blueError >> 4);
                                }
                            }
                            // Pixels at most half opaque take the transparent slot 255; others
                            // take the cube index, e.g. red 200, green 100, blue 30 gives 3*36 +
                            // 1*6 + 0 = 114.
                            if (alpha <= 127) {
                                *targetPixel = 255;
                            }
                            else {
                                *targetPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                            }
                            sourcePixel += 4;
                            targetPixel++;
                        }
                    }
                    else {
                        // Starts at the last pixel of the row, width - 1 pixels of 4 bytes in, and
                        // walks backwards.
                        byte* sourcePixel = sourceRow + (width - 1 << 2);
                        byte* targetPixel = targetRow + width - 1;
                        for (int x = width - 1; x >= 0; x--) {
                            byte alpha = sourcePixel[3];
                            int whiteness = (int)(255d * (1d - alpha / 255d));
                            byte red = Clamp(sourcePixel[2], whiteness);
                            byte green = Clamp(sourcePixel[1], whiteness);
                            byte blue = Clamp(*sourcePixel, whiteness);
                            byte redError = (byte)(red - red / 51 * 51);
                            byte greenError = (byte)(green - green / 51 * 51);
                            byte blueError = (byte)(blue - blue / 51 * 51);
                            // Mirror of the forward pass: the left neighbour gets 7/16, then after
                            // adding the stride the lower-left gets 1/16, the pixel below 5/16 and
                            // the lower-right 3/16.
                            byte* neighbor = sourcePixel - 4;
                            if (x > 0) {
                                neighbor[2] = Clamp(neighbor[2], redError * 7 >> 4);
                                neighbor[1] = Clamp(neighbor[1], greenError * 7 >> 4);
                                *neighbor = Clamp(*neighbor, blueError * 7 >> 4);
                            }
                            neighbor += sourceData.Stride;
                            if (!horizontalOnly && y + 1 < height) {
                                if (x > 0) {
                                    neighbor[2] = Clamp(neighbor[2], redError >> 4);
                                    neighbor[1] = Clamp(neighbor[1], greenError >> 4);
                                    *neighbor = Clamp(*neighbor, blueError >> 4);
                                }
                                neighbor[6] = Clamp(neighbor[6], redError * 5 >> 4);
                                neighbor[5] = Clamp(neighbor[5], greenError * 5 >> 4);
                                neighbor[4] = Clamp(neighbor[4], blueError * 5 >> 4);
                                if (x + 1 < width) {
                                    neighbor[10] = Clamp(neighbor[10], redError * 3 >> 4);
                                    neighbor[9] = Clamp(neighbor[9], greenError * 3 >> 4);
                                    neighbor[8] = Clamp(neighbor[8], blueError * 3 >> 4);
                                }
                            }
                            if (alpha <= 127) {
                                *targetPixel = 255;
                            }
                            else {
                                *targetPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                            }
                            sourcePixel -= 4;
                            targetPixel--;
                        }
                    }
                    // Row pointers advance by Stride from the row start, so any row padding is
                    // skipped without extra arithmetic inside the loops.
                    sourceRow += sourceData.Stride;
                    targetRow += targetData.Stride;
                }
            }
            else {
                byte* sourcePixel = (byte*)sourceScan.ToPointer();
                byte* targetPixel = (byte*)targetScan.ToPointer();
                int width = source.Width;
                int height = source.Height;
                // Paddings skip the bytes that round each row up to a multiple of 4: an 8bpp row
                // of width 10 has stride 12 and padding 2, while a 32bpp row is already aligned.
                int sourcePadding = sourceData.Stride - source.Width * 4;
                int targetPadding = targetData.Stride - source.Width;
                for (int y = 0; y < height; y++) {
                    for (int x = 0; x < width; x++) {
                        byte alpha = sourcePixel[3];
                        int whiteness = (int)(255d * (1d - alpha / 255d));
                        byte red = Clamp(sourcePixel[2], whiteness);
                        byte green = Clamp(sourcePixel[1], whiteness);
                        byte blue = Clamp(*sourcePixel, whiteness);
                        if (alpha <= 127) {
                            *targetPixel = 255;
                        }
                        else {
                            *targetPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                        }
                        sourcePixel += 4;
                        targetPixel++;
                    }
                    targetPixel += targetPadding;
                    sourcePixel += sourcePadding;
                }
            }
            return result;
        }
        catch {
            // On failure the half-built result is unlocked and disposed before rethrowing;
            // clearing targetData stops the finally block from unlocking it a second time.
            if (targetData != null && result != null) {
                result.UnlockBits(targetData);
                targetData = null;
            }
            if (result != null) {
                result.Dispose();
            }
            throw;
        }
        finally {
            // Runs on success too: both locks are released here, which is how the returned bitmap
            // ends up unlocked, and the source is disposed.
            if (sourceData != null && source != null) {
                source.UnlockBits(sourceData);
            }
            if (targetData != null && result != null) {
                result.UnlockBits(targetData);
            }
            if (source != null) {
                source.Dispose();
            }
        }
    }
    /// <summary>
    /// Builds a 256-entry palette: 216 cube colours in red-major order with steps 0, 51, 102, 153,
    /// 204, 255, black filler in entries 216..254 and fully transparent white at 255.
    /// </summary>
    private static System.Drawing.Imaging.ColorPalette CreateWebSafePalette() {
        System.Drawing.Imaging.ColorPalette palette = GetPalette(8);
        int entry = 0;
        for (int red = 0; red <= 255; red += 51) {
            for (int green = 0; green <= 255; green += 51) {
                for (int blue = 0; blue <= 255; blue += 51) {
                    palette.Entries[entry++] = System.Drawing.Color.FromArgb(red, green, blue);
                }
            }
        }
        // Entries 216..254 are never produced by the index formula and are filled with black.
        for (; entry < 255; entry++) {
            palette.Entries[entry] = System.Drawing.Color.Black;
        }
        // Alpha 0 makes this the transparent slot that mostly transparent source pixels are mapped
        // to.
        palette.Entries[255] = System.Drawing.Color.FromArgb(0, 255, 255, 255);
        return palette;
    }
    /// <summary>
    /// Returns the palette of a temporary 1x1 indexed bitmap, 8bpp for 8 and 4bpp for any other
    /// value; the palette is read before the bitmap is disposed in finally.
    /// </summary>
    private static System.Drawing.Imaging.ColorPalette GetPalette(int bitsPerPixel) {
        System.Drawing.Imaging.PixelFormat format;
        System.Drawing.Imaging.ColorPalette palette = null;
        if (bitsPerPixel == 8) {
            format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
        }
        else {
            format = System.Drawing.Imaging.PixelFormat.Format4bppIndexed;
        }
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1, format);
        try {
            palette = bitmap.Palette;
        }
        finally {
            bitmap.Dispose();
        }
        return palette;
    }
    /// <summary>
    /// Adds a signed delta and saturates: Clamp(250, 20) = 255, Clamp(10, -20) = 0, Clamp(100, 5) =
    /// 105.
    /// </summary>
    private static byte Clamp(byte value, int delta) {
        int sum = value + delta;
        if (sum < 0) {
            return 0;
        }
        else if (sum > 255) {
            return 255;
        }
        else {
            return (byte)sum;
        }
    }
    /// <summary>
    /// Sets or clears one bit in a locked 1bpp buffer, where pixels are packed eight per byte with
    /// the leftmost in the most significant bit. Example: x = 10 reaches byte y*Stride + 1 with
    /// mask 128 &gt;&gt; 2 = 32.
    /// </summary>
    private static unsafe void SetPixel1bpp(int x, int y, System.Drawing.Imaging.BitmapData data, bool set) {
        byte* bits = (byte*)data.Scan0.ToPointer();
        int offset = y * data.Stride + (x >> 3);
        byte mask = (byte)(128 >> (x & 7));
        if (set) {
            bits[offset] = (byte)(bits[offset] | mask);
        }
        else {
            // mask ^ 255 inverts the mask so only the target bit is cleared.
            bits[offset] = (byte)(bits[offset] & (byte)(mask ^ 255));
        }
    }
    /// <summary>
    /// Returns null for a null source and never disposes the source. Pixels whose brightness
    /// exceeds 0.75 get their bit set; the others are not written.
    /// </summary>
    public static unsafe System.Drawing.Bitmap ConvertToMonochrome(System.Drawing.Bitmap source) {
        System.Drawing.Bitmap result = null;
        if (source != null) {
            System.Drawing.Bitmap working = source;
            // Any other format is first redrawn into a 32bpp premultiplied copy so the loop can
            // read 4 bytes per pixel in B, G, R, A order; that copy is disposed at the end.
            if (working.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb) {
                System.Drawing.Bitmap converted = new System.Drawing.Bitmap(working.Width, working.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(converted);
                graphics.DrawImage(working, new System.Drawing.Rectangle(0, 0, working.Width, working.Height), 0, 0, working.Width, working.Height, System.Drawing.GraphicsUnit.Pixel);
                graphics.Dispose();
                working = converted;
            }
            System.Drawing.Bitmap target;
            int x, y;
            byte* pixel;
            System.Drawing.Imaging.BitmapData sourceData = working.LockBits(new System.Drawing.Rectangle(0, 0, working.Width, working.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, working.PixelFormat);
            target = new System.Drawing.Bitmap(working.Width, working.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            // The output takes its resolution from the caller's bitmap rather than from the
            // working copy.
            target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            System.Drawing.Imaging.BitmapData targetData = target.LockBits(new System.Drawing.Rectangle(0, 0, target.Width, target.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            for (y = 0; y < working.Height; y++) {
                for (x = 0; x < working.Width; x++) {
                    pixel = (byte*)(void*)sourceData.Scan0 + y * sourceData.Stride + x * 4;
                    // GetBrightness is the HSL lightness (max + min) / 2 and ignores alpha, but
                    // the channels here are premultiplied, so partly transparent pixels read
                    // darker. White 255,255,255 gives 1.0 and is set; grey 180 gives about 0.71
                    // and is not.
                    if (System.Drawing.Color.FromArgb(pixel[3], pixel[2], pixel[1], *pixel).GetBrightness() > 0.75f) {
                        SetPixel1bpp(x, y, targetData, true);
                    }
                }
            }
            target.UnlockBits(targetData);
            working.UnlockBits(sourceData);
            // Only the temporary converted copy is disposed; the caller's bitmap is left alone.
            if (working != source) {
                working.Dispose();
            }
            result = target;
        }
        return result;
    }
    /// <summary>
    /// Returns the installed encoder whose FormatDescription equals a resource string, or null when
    /// none matches.
    /// </summary>
    public static System.Drawing.Imaging.ImageCodecInfo GetTiffCodecInfo() {
        System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
        for (int index = 0; index < encoders.Length; index++) {
            if (encoders[index].FormatDescription == ResourceStrings.GetString(2108193266)) {
                return encoders[index];
            }
        }
        return null;
    }
    /// <summary>
    /// Maps the TiffCompression option to the GDI+ encoder value; any option not listed here yields
    /// CompressionNone.
    /// </summary>
    public static System.Drawing.Imaging.EncoderValue GetTiffEncoderValue(Neodynamic.WebControls.BarcodeProfessional.TiffCompression compression) {
        if (compression == Neodynamic.WebControls.BarcodeProfessional.TiffCompression.CCITT3) {
            return System.Drawing.Imaging.EncoderValue.CompressionCCITT3;
        }
        if (compression == Neodynamic.WebControls.BarcodeProfessional.TiffCompression.CCITT4) {
            return System.Drawing.Imaging.EncoderValue.CompressionCCITT4;
        }
        if (compression == Neodynamic.WebControls.BarcodeProfessional.TiffCompression.LZW) {
            return System.Drawing.Imaging.EncoderValue.CompressionLZW;
        }
        if (compression == Neodynamic.WebControls.BarcodeProfessional.TiffCompression.RLE) {
            return System.Drawing.Imaging.EncoderValue.CompressionRle;
        }
        else {
            return System.Drawing.Imaging.EncoderValue.CompressionNone;
        }
    }
    /// <summary>
    /// Produces a white image showing a resource-string prefix followed by text in dark red, sized
    /// to the message wrapped at a width of 300 plus a 3-unit margin on each side; the caller owns
    /// and must dispose it.
    /// </summary>
    internal static System.Drawing.Bitmap RenderTextImage(string text) {
        System.Drawing.Graphics graphics, measureGraphics;
        string message = ResourceStrings.GetString(2108193277) + text;
        System.Drawing.Bitmap image, measureImage;
        System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
        // This 1x1 bitmap exists only to supply a Graphics for measuring and is disposed right
        // after.
        measureImage = new System.Drawing.Bitmap(1, 1);
        try {
            measureGraphics = System.Drawing.Graphics.FromImage(measureImage);
            try {
                size = measureGraphics.MeasureString(message, System.Drawing.SystemFonts.DefaultFont, 300);
            }
            finally {
                if (measureGraphics != null) {
                    measureGraphics.Dispose();
                }
            }
        }
        finally {
            measureImage.Dispose();
        }
        // Adding 6 leaves 3 on each side; the casts below truncate, so a measured width of 120.7
        // becomes 126.7 and then 126.
        size.Height += 6f;
        size.Width += 6f;
        image = new System.Drawing.Bitmap((int)size.Width, (int)size.Height);
        graphics = System.Drawing.Graphics.FromImage(image);
        try {
            graphics.Clear(System.Drawing.Color.White);
            graphics.DrawString(message, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.DarkRed, new System.Drawing.RectangleF(3, 3, size.Width - 3, size.Height - 3));
        }
        finally {
            if (graphics != null) {
                graphics.Dispose();
            }
        }
        return image;
    }
    /// <summary>
    /// Returns a single white pixel; the caller owns the bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap CreateBlankImage() {
        System.Drawing.Bitmap image = new System.Drawing.Bitmap(1, 1);
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image)) {
            graphics.Clear(System.Drawing.Color.White);
        }
        return image;
    }
}
