/*
 * Converts bitmaps for barcode output and builds several barcode and sheet-layout objects.
 * BitmapProcessor reduces colour images to an 8-bit web-safe indexed bitmap, with optional
 * serpentine error diffusion, or thresholds them to 1-bit monochrome, and also supplies small
 * placeholder images and TIFF encoder helpers. PostalCodeBarcode and ItfBarcode check their data,
 * add a check digit and turn each digit into alternating bar and space elements. SheetLayout
 * gathers labels and elements and renders them as a text description. RepeatedLabelLayout rebuilds
 * a finished geometry so that two fixed bars come first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.Web.MVC.Barcode;

sealed class BitmapProcessor {
    public static Bitmap DitherImage(Bitmap source) {
        // The quantizer is built with 255 and 8 and returns an indexed copy of the source.
        OctreeQuantizer quantizer = new OctreeQuantizer(255, 8);

        Bitmap image = source;
        return quantizer.ConvertToIndexed(image);
    }


    /// <summary>
    /// Maps every pixel to the web-safe palette made by CreateWebSafePalette. Pixels with alpha at
    /// or below 127 become the transparent index 255. With dither set, each pixel's quantisation
    /// remainder is pushed into neighbours that are not yet visited. With rowOnly set, it goes only
    /// to the next pixel in the same row. The source is always disposed in the finally block, on
    /// success or failure, so callers must not use it afterwards.
    /// </summary>
    public unsafe static Bitmap ErrorDiffusionDither(Bitmap source, bool dither, bool rowOnly) {
        Bitmap result = null;
        System.Drawing.Imaging.BitmapData sourceData = null;
        System.Drawing.Imaging.BitmapData resultData = null;

        try {
            result = new Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            result.Palette = CreateWebSafePalette();
            // The source is locked ReadWrite because the dither pass writes the diffused error
            // back into the source pixels before they are visited.
            sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            resultData = result.LockBits(new Rectangle(0, 0, source.Width, source.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            IntPtr sourceScan = sourceData.Scan0;
            IntPtr resultScan = resultData.Scan0;

            if (dither) {
                byte* sourceRow = (byte*)sourceScan.ToPointer();
                byte* resultRow = (byte*)resultScan.ToPointer();
                int width = source.Width;
                int height = source.Height;

                for (int y = 0; y < height; y++) {
                    // Rows alternate direction: odd rows run left to right and even rows,
                    // including row 0, run right to left, so error always flows toward pixels not
                    // yet quantised.
                    if (y % 2 == 1) {
                        byte* sourcePixel = sourceRow;
                        byte* resultPixel = resultRow;
                        for (int x = 0; x < width; x++) {
                            byte alpha = sourcePixel[3];
                            // Transparency is blended toward white: alpha 255 gives whiten 0, and
                            // alpha 0 gives 255, which saturates every channel.
                            int whiten = (int)(255 * (1 - alpha / 255.0));
                            byte red = Clamp(sourcePixel[2], whiten);
                            byte green = Clamp(sourcePixel[1], whiten);
                            byte blue = Clamp(*sourcePixel, whiten);
                            // The remainder after rounding down to a multiple of 51 is always 0 to
                            // 50, so diffusion only brightens neighbours; for example red 200 maps
                            // to 153 and leaves an error of 47.
                            int redError = red - red / 51 * 51;
                            int greenError = green - green / 51 * 51;
                            int blueError = blue - blue / 51 * 51;
                            byte* neighbour = sourcePixel;
                            if (x + 1 < width) {
                                // Offsets 4 to 6 from the current pixel are the next pixel's blue,
                                // green and red; an error of 47 adds 47*7>>4 = 20.
                                neighbour[6] = Clamp(neighbour[6], redError * 7 >> 4);
                                neighbour[5] = Clamp(neighbour[5], greenError * 7 >> 4);
                                neighbour[4] = Clamp(neighbour[4], blueError * 7 >> 4);
                            }

                            // Stride minus 4 moves to the pixel below-left; from there offsets 0
                            // to 2, 4 to 6 and 8 to 10 address below-left, directly below and
                            // below-right.
                            neighbour += sourceData.Stride - 4;
                            if (!rowOnly && y + 1 < height) {
                                if (x > 0) {
                                    neighbour[2] = Clamp(neighbour[2], redError * 3 >> 4);
                                    neighbour[1] = Clamp(neighbour[1], greenError * 3 >> 4);
                                    *neighbour = Clamp(*neighbour, blueError * 3 >> 4);
                                }

                                neighbour[6] = Clamp(neighbour[6], redError * 5 >> 4);
                                neighbour[5] = Clamp(neighbour[5], greenError * 5 >> 4);
                                neighbour[4] = Clamp(neighbour[4], blueError * 5 >> 4);
                                if (x + 1 < width) {
                                    neighbour[10] = Clamp(neighbour[10], redError >> 4);
                                    neighbour[9] = Clamp(neighbour[9], greenError >> 4);
                                    neighbour[8] = Clamp(neighbour[8], blueError >> 4);
                                }
                            }

                            // Pixels at or below half opacity go to palette entry 255, which
                            // CreateWebSafePalette makes fully transparent.
                            if (alpha <= 127) {
                                *resultPixel = 255;
                            } else {
                                *resultPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                            }

                            sourcePixel += 4;
                            resultPixel++;
                        }
                    } else {
                        // The pixel pointer starts at the last pixel of the row, 4 bytes per
                        // pixel, and the result pointer at the last index byte.
                        byte* sourcePixel = sourceRow + ((width - 1) << 2);
                        byte* resultPixel = resultRow + width - 1;
                        for (int x = width - 1; x >= 0; x--) {
                            byte alpha = sourcePixel[3];
                            int whiten = (int)(255 * (1 - alpha / 255.0));
                            byte red = Clamp(sourcePixel[2], whiten);
                            byte green = Clamp(sourcePixel[1], whiten);
                            byte blue = Clamp(*sourcePixel, whiten);
                            byte redError = (byte)(red - red / 51 * 51);
                            byte greenError = (byte)(green - green / 51 * 51);
                            byte blueError = (byte)(blue - blue / 51 * 51);
                            // The first target here is the pixel to the left, which is the next
                            // one visited in this right-to-left row.
                            byte* neighbour = sourcePixel - 4;
                            if (x > 0) {
                                neighbour[2] = Clamp(neighbour[2], redError * 7 >> 4);
                                neighbour[1] = Clamp(neighbour[1], greenError * 7 >> 4);
                                *neighbour = Clamp(*neighbour, blueError * 7 >> 4);
                            }

                            // Adding one stride from the left pixel lands on the pixel below-left.
                            // The weights below are 1/16 below-left, 5/16 directly below and 3/16
                            // below-right.
                            neighbour += sourceData.Stride;
                            if (!rowOnly && y + 1 < height) {
                                if (x > 0) {
                                    neighbour[2] = Clamp(neighbour[2], redError >> 4);
                                    neighbour[1] = Clamp(neighbour[1], greenError >> 4);
                                    *neighbour = Clamp(*neighbour, blueError >> 4);
                                }

                                neighbour[6] = Clamp(neighbour[6], redError * 5 >> 4);
                                neighbour[5] = Clamp(neighbour[5], greenError * 5 >> 4);
                                neighbour[4] = Clamp(neighbour[4], blueError * 5 >> 4);
                                if (x + 1 < width) {
                                    neighbour[10] = Clamp(neighbour[10], redError * 3 >> 4);
                                    neighbour[9] = Clamp(neighbour[9], greenError * 3 >> 4);
                                    neighbour[8] = Clamp(neighbour[8], blueError * 3 >> 4);
                                }
                            }

                            if (alpha <= 127) {
                                *resultPixel = 255;
                            } else {
                                *resultPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                            }

                            sourcePixel -= 4;
                            resultPixel--;
                        }
                    }

                    // Rows advance by stride rather than by width, so any row padding is skipped.
                    sourceRow += sourceData.Stride;
                    resultRow += resultData.Stride;
                }
            } else {
                byte* sourcePixel = (byte*)sourceScan.ToPointer();
                byte* resultPixel = (byte*)resultScan.ToPointer();
                int width = source.Width;
                int height = source.Height;
                // Padding is the unused bytes at the end of each row; for example width 10 gives
                // an 8-bit stride of 12 and a result padding of 2.
                int sourcePadding = sourceData.Stride - source.Width * 4;
                int resultPadding = resultData.Stride - source.Width;
                for (int y = 0; y < height; y++) {
                    for (int x = 0; x < width; x++) {
                        byte alpha = sourcePixel[3];
                        int whiten = (int)(255 * (1 - alpha / 255.0));
                        byte red = Clamp(sourcePixel[2], whiten);
                        byte green = Clamp(sourcePixel[1], whiten);
                        byte blue = Clamp(*sourcePixel, whiten);
                        if (alpha <= 127) {
                            *resultPixel = 255;
                        } else {
                            *resultPixel = (byte)(red / 51 * 36 + green / 51 * 6 + blue / 51);
                        }

                        sourcePixel += 4;
                        resultPixel++;
                    }

                    resultPixel += resultPadding;
                    sourcePixel += sourcePadding;
                }
            }

            return result;
        } catch  {
            // The result is unlocked and disposed before rethrowing, and resultData is cleared so
            // the finally block does not unlock it a second time.
            if (resultData != null && result != null) {
                result.UnlockBits(resultData);
                resultData = null;
            }

            if (result != null) {
                result.Dispose();
            }

            throw;
        } finally {
            if (sourceData != null && source != null) {
                source.UnlockBits(sourceData);
            }

            if (resultData != null && result != null) {
                result.UnlockBits(resultData);
            }

            if (source != null) {
                source.Dispose();
            }
        }
    }


    /// <summary>
    /// Red, green and blue each take the six levels 0, 51, …, 255, giving 216 entries at indices 0
    /// to 215. Entries 216 to 254 are black, and entry 255 is transparent white.
    /// </summary>
    static System.Drawing.Imaging.ColorPalette CreateWebSafePalette() {
        System.Drawing.Imaging.ColorPalette palette = CreatePalette(8);
        int index = 0;
        for (int red = 0; red <= 255; red += 51) {
            for (int green = 0; green <= 255; green += 51) {
                for (int blue = 0; blue <= 255; blue += 51) {
                    palette.Entries[index++] = Color.FromArgb(red, green, blue);
                }
            }
        }

        while (index < 255) {
            palette.Entries[index] = Color.Black;
            index++;
        }

        palette.Entries[255] = Color.FromArgb(0, 255, 255, 255);
        return palette;
    }


    /// <summary>
    /// ColorPalette has no public constructor, so a palette is taken from a temporary 1×1 indexed
    /// bitmap. The value 8 gives a 256-entry palette, and any other value gives the 16-entry 4-bit
    /// palette.
    /// </summary>
    static System.Drawing.Imaging.ColorPalette CreatePalette(int bitsPerPixel) {
        System.Drawing.Imaging.PixelFormat format;
        System.Drawing.Imaging.ColorPalette palette = null;
        if (bitsPerPixel == 8) {
            format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
        } else {
            format = System.Drawing.Imaging.PixelFormat.Format4bppIndexed;
        }

        Bitmap bitmap = new Bitmap(1, 1, format);
        try {
            palette = bitmap.Palette;
        } finally {
            bitmap.Dispose();
        }

        return palette;
    }


    /// <summary>
    /// Adds delta and saturates the result to 0..255; for example Clamp(250, 20) returns 255 and
    /// Clamp(10, -30) returns 0.
    /// </summary>
    static byte Clamp(byte value, int delta) {
        int sum = value + delta;
        if (sum < 0) {
            return 0;
        }

        if (sum > 255) {
            return 255;
        }

        return (byte)sum;
    }


    /// <summary>
    /// Addresses one bit in 1-bit-per-pixel data, most significant bit first: x = 10 uses byte 1 of
    /// row y with mask 128&gt;&gt;2 = 32.
    /// </summary>
    static unsafe void SetPixel(int x, int y, System.Drawing.Imaging.BitmapData data, bool set) {
        byte* bits = (byte*)data.Scan0.ToPointer();
        int offset = y * data.Stride + (x >> 3);
        byte mask = (byte)(128 >> (x & 7));
        if (set) {
            bits[offset] = (byte)(bits[offset] | mask);
        } else {
            bits[offset] = (byte)(bits[offset] & (mask ^ 255));
        }
    }


    /// <summary>
    /// Returns null for a null source; otherwise returns a new 1-bit bitmap with the source's
    /// resolution. The source itself is never disposed.
    /// </summary>
    public unsafe static Bitmap ThresholdToMonochrome(Bitmap source) {
        if (source != null) {
            Bitmap image = source;
            // Anything not already 32bppPArgb is redrawn into a temporary copy so that the loop
            // can read 4 bytes per pixel; that copy is disposed at the end.
            if (image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb) {
                Bitmap converted = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                Graphics graphics = Graphics.FromImage(converted);
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                graphics.Dispose();
                image = converted;
            }

            Bitmap result;
            int x, y;
            byte* pixel;
            System.Drawing.Imaging.BitmapData sourceData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, image.PixelFormat);
            result = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            System.Drawing.Imaging.BitmapData resultData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            for (y = 0; y < image.Height; y++) {
                for (x = 0; x < image.Width; x++) {
                    pixel = (byte*)(void*)sourceData.Scan0 + y * sourceData.Stride + x * 4;
                    // Only pixels whose HSL brightness is above 0.75 get their bit set. All others
                    // stay 0, the value a new 1-bit bitmap starts with.
                    if (Color.FromArgb(pixel[3], pixel[2], pixel[1], *pixel).GetBrightness() > 0.75f) {
                        SetPixel(x, y, resultData, true);
                    }
                }
            }

            result.UnlockBits(resultData);
            image.UnlockBits(sourceData);
            if (image != source) {
                image.Dispose();
            }
            return result;
        }

        return null;
    }


    /// <summary>
    /// Searches the installed GDI+ encoders in order and returns the first whose FormatDescription
    /// equals the resource string, or null if none matches.
    /// </summary>
    public static System.Drawing.Imaging.ImageCodecInfo FindEncoderByDescription() {
        System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
        for (int index = 0; index < encoders.Length; index++) {
            if (encoders[index].FormatDescription == EmbeddedResourceStrings.GetString(821081061)) {
                return encoders[index];
            }
        }

        return null;
    }


    /// <summary>
    /// Every value outside the four listed cases maps to CompressionNone.
    /// </summary>
    public static System.Drawing.Imaging.EncoderValue GetCompressionValue(TiffCompression compression) {
        switch (compression) {
            case TiffCompression.CCITT3:
                return System.Drawing.Imaging.EncoderValue.CompressionCCITT3;
            case TiffCompression.CCITT4:
                return System.Drawing.Imaging.EncoderValue.CompressionCCITT4;
            case TiffCompression.LZW:
                return System.Drawing.Imaging.EncoderValue.CompressionLZW;
            case TiffCompression.RLE:
                return System.Drawing.Imaging.EncoderValue.CompressionRle;
            default:
                return System.Drawing.Imaging.EncoderValue.CompressionNone;
        }
    }


    /// <summary>
    /// The text is measured with the default font, wrapped at 300 pixels, on a scratch 1×1 bitmap.
    /// It is then drawn in dark red on white with a 3-pixel margin, 6 pixels added to each
    /// dimension in total. The float size is truncated when the bitmap is created.
    /// </summary>
    internal static Bitmap CreateTextImage(string message) {
        Graphics graphics, measureGraphics;
        string text = EmbeddedResourceStrings.GetString(821081064) + message;
        Bitmap result, measureBitmap;
        SizeF size = SizeF.Empty;
        measureBitmap = new Bitmap(1, 1);
        try {
            measureGraphics = Graphics.FromImage(measureBitmap);
            try {
                size = measureGraphics.MeasureString(text, SystemFonts.DefaultFont, 300);
            } finally {
                if (measureGraphics != null) {
                    measureGraphics.Dispose();
                }
            }
        } finally {
            measureBitmap.Dispose();
        }


        size.Height += 6.0f;
        size.Width += 6.0f;
        result = new Bitmap((int)size.Width, (int)size.Height);
        graphics = Graphics.FromImage(result);
        try {
            graphics.Clear(Color.White);
            graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.DarkRed, new RectangleF(3.0f, 3.0f, size.Width - 3.0f, size.Height - 3.0f));
        } finally {
            if (graphics != null) {
                graphics.Dispose();
            }
        }

        return result;
    }


    /// <summary>
    /// Returns a single white pixel.
    /// </summary>
    internal static Bitmap CreateBlankImage() {
        Bitmap image = new Bitmap(1, 1);
        using (Graphics graphics = Graphics.FromImage(image)) {
            graphics.Clear(Color.White);
        }

        return image;
    }
} // BitmapProcessor

sealed class PostalCodeBarcode : BarcodeBase {

    public PostalCodeBarcode() {
    }

    /// <summary>
    /// Ten patterns indexed by digit value. Each character is a width multiplier for one element,
    /// and elements alternate between bar and space.
    /// </summary>
    string[] digitPatterns = new string[] { EmbeddedResourceStrings.GetString(821052509), EmbeddedResourceStrings.GetString(821052522), EmbeddedResourceStrings.GetString(821052539), EmbeddedResourceStrings.GetString(821053320), EmbeddedResourceStrings.GetString(821053337), EmbeddedResourceStrings.GetString(821053366), EmbeddedResourceStrings.GetString(821053369), EmbeddedResourceStrings.GetString(821053398), EmbeddedResourceStrings.GetString(821053415), EmbeddedResourceStrings.GetString(821053430) };
    static readonly string validPattern = EmbeddedResourceStrings.GetString(821053433);


    /// <summary>
    /// Empty or null data throws error 10000, and data that fails validPattern throws 11000, both
    /// before the base geometry is built.
    /// </summary>
    internal override void BuildGeometry() {
        if (GetData() == null || GetData().Length == 0) {
            throw new BarcodeException(10000);
        }

        if (!BarcodeBase.MatchesPattern(GetData(), validPattern)) {
            throw new BarcodeException(11000);
        }

        base.BuildGeometry();
        Encode();
    }


    protected void Encode() {
        int index;
        StringBuilder bars = new StringBuilder();
        // The resource substring is removed, and the result is padded with '0' to at least six
        // characters, so "1234" becomes "123400".
        string digits = GetData().Replace(EmbeddedResourceStrings.GetString(821042791), string.Empty).PadRight(6, '0');

        int sum = 0;
        index = 0;
        while (index < 6) {
            // Subtracting 48 turns an ASCII digit into its value; only the first six characters
            // are summed.
            sum += (byte)digits[index] - 48;
            index++;
        }

        bool isBar;
        // The check digit makes the sum a multiple of 10; for example a sum of 21 gives 9, and a
        // sum of 30 gives 10, which becomes 0.
        int checkDigit = 10 - (sum % 10);
        if (checkDigit == 10) {
            checkDigit = 0;
        }

        digits += checkDigit.ToString();

        // The six data digits are emitted last to first.
        index = 5;
        while (index >= 0) {
            bars.Append(digitPatterns[(byte)digits[index] - 48]);
            index--;
        }

        // Position 6 holds the appended check digit when the cleaned data has six characters or
        // fewer.
        bars.Append(digitPatterns[(byte)digits[6] - 48]);
        isBar = true;
        index = 0;
        while (index < bars.Length) {
            // A '0' adds a zero-width space but still toggles isBar, so the bar and space
            // alternation stays in step.
            if (bars[index] == '0') {
                AddElement(false, GetModuleWidth() * ((byte)bars[index] - 48));
            } else {
                AddElement(isBar, GetModuleWidth() * ((byte)bars[index] - 48));
            }

            isBar = !isBar;
            index++;
        }

        if (GetIsValidated()) {
            SetEncodedText(GetData());
        }
    }
} // PostalCodeBarcode

sealed class ItfBarcode : InterleavedTwoOfFiveBarcode {

    ItfHmark startMark;
    ItfHmark stopMark;

    public override string GetData() {
        return base.GetData();
    }

    /// <summary>
    /// A value is accepted only if it matches the resource pattern; anything else throws error
    /// 11000. A null value makes Regex.IsMatch throw.
    /// </summary>
    public override void SetData(string value) {
        if (Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821046598))) {
            base.SetData(value);
            return;
        }

        throw new BarcodeException(11000);
    }

    public ItfHmark GetStartMark() {
        return startMark;
    }

    public void SetStartMark(ItfHmark value) {
        startMark = value;
    }

    public ItfHmark GetStopMark() {
        return stopMark;
    }

    public void SetStopMark(ItfHmark value) {
        stopMark = value;
    }


    protected override void Encode() {
        string text;
        try {
            int checkDigit = CalculateCheckDigit();
            // char.Parse needs a one-character string, so this succeeds only when the check digit
            // is 0 to 9.
            char checkChar = char.Parse(checkDigit.ToString(CultureInfo.InvariantCulture));
            text = base.GetData() + checkChar.ToString();
        } catch (Exception ex) {
            throw ex;
        }

        AddPattern(EmbeddedResourceStrings.GetString(821048596), EmbeddedResourceStrings.GetString(821048603));
        int pairIndex, moduleIndex;
        char module;
        // Characters are taken in pairs: the first digit's five modules are drawn as bars and the
        // second digit's as the spaces interleaved with them. The text must therefore have an even
        // length, or text[pairIndex + 1] goes past the end.
        for (pairIndex = 0; pairIndex < text.Length; pairIndex += 2) {
            string barPattern = (string)PatternTable[text[pairIndex]];
            string spacePattern = (string)PatternTable[text[pairIndex + 1]];

            for (moduleIndex = 0; moduleIndex < 5; moduleIndex++) {
                module = barPattern[moduleIndex];
                AddPattern(module.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821039404));
                module = spacePattern[moduleIndex];
                AddPattern(module.ToString(CultureInfo.InvariantCulture), EmbeddedResourceStrings.GetString(821048622));
            }
        }

        AddPattern(EmbeddedResourceStrings.GetString(821048630), EmbeddedResourceStrings.GetString(821048636));
        if (GetIsValidated()) {
            // The human-readable text splits into groups of 1, 2, 5, 5 and the rest, with a
            // separator between groups, so the text needs at least 13 characters; 14 characters
            // give groups of 1, 2, 5, 5 and 1.
            string[] parts = new string[] { text[0].ToString(), EmbeddedResourceStrings.GetString(821040655), text.Substring(1, 2), EmbeddedResourceStrings.GetString(821040655), text.Substring(3, 5), EmbeddedResourceStrings.GetString(821040655), text.Substring(8, 5), EmbeddedResourceStrings.GetString(821040655), text.Substring(13) };
            SetEncodedText(string.Concat(parts));
        }
    }
} // ItfBarcode



/// <summary>
/// Holds a rectangle given by origin, width and height, plus lists of labels and elements.
/// GetLabels and GetElements return the live lists, so callers fill them in place.
/// </summary>
sealed class SheetLayout {

    double originX;
    double originY;
    double width;
    double height;
    List<ElementBase> elements = new List<ElementBase>();
    List<string> labels = new List<string>();

    public SheetLayout(double originX, double originY, double width, double height) {
        this.originX = originX;
        this.originY = originY;
        this.width = width;
        this.height = height;
    }

    public List<string> GetLabels() {
        return labels;
    }

    internal List<ElementBase> GetElements() {
        return elements;
    }

    public double GetHeight() {
        return height;
    }

    public void SetHeight(double value) {
        height = value;
    }

    public double GetWidth() {
        return width;
    }

    public void SetWidth(double value) {
        width = value;
    }

    public double GetOriginY() {
        return originY;
    }

    public void SetOriginY(double value) {
        originY = value;
    }

    public double GetOriginX() {
        return originX;
    }

    public void SetOriginX(double value) {
        originX = value;
    }

    /// <summary>
    /// Builds three header lines and then a line with a prefix followed by the four numbers,
    /// space-separated in invariant culture, for example "0 0 8.5 11". If there are labels, they
    /// are joined by single spaces and written on two lines under different prefixes. Then a header
    /// line comes before each element's own description, with elements separated by newlines and no
    /// newline after the last.
    /// </summary>
    public string Describe() {
        StringBuilder builder = new StringBuilder(EmbeddedResourceStrings.GetString(821080225));
        builder.Append(Environment.NewLine);
        builder.Append(EmbeddedResourceStrings.GetString(821080259));
        builder.Append(Environment.NewLine);
        builder.Append(EmbeddedResourceStrings.GetString(821080077));
        builder.Append(Environment.NewLine);
        builder.Append(EmbeddedResourceStrings.GetString(821080100));
        builder.Append(originX.ToString(CultureInfo.InvariantCulture));
        builder.Append(' ');
        builder.Append(originY.ToString(CultureInfo.InvariantCulture));
        builder.Append(' ');
        builder.Append(width.ToString(CultureInfo.InvariantCulture));
        builder.Append(' ');
        builder.Append(height.ToString(CultureInfo.InvariantCulture));
        builder.Append(Environment.NewLine);
        int labelIndex, elementIndex;
        StringBuilder labelBuilder;
        int elementCount;
        if (GetLabels().Count > 0) {
            labelBuilder = new StringBuilder();
            int labelCount;
            for (labelCount = GetLabels().Count, labelIndex = 0; labelIndex < labelCount; labelIndex++) {
                labelBuilder.Append(GetLabels()[labelIndex]);
                if (labelIndex < labelCount - 1) {
                    labelBuilder.Append(' ');
                }
            }

            string labelText = labelBuilder.ToString();
            builder.Append(EmbeddedResourceStrings.GetString(821080126));
            builder.Append(labelText);
            builder.Append(Environment.NewLine);
            builder.Append(EmbeddedResourceStrings.GetString(821080150));
            builder.Append(labelText);
            builder.Append(Environment.NewLine);
        }

        builder.Append(EmbeddedResourceStrings.GetString(821080168));
        builder.Append(Environment.NewLine);
        for (elementCount = GetElements().Count, elementIndex = 0; elementIndex < elementCount; elementIndex++) {
            ElementBase element = elements[elementIndex];
            builder.Append(element.Describe());
            if (elementIndex < elementCount - 1) {
                builder.Append(Environment.NewLine);
            }
        }

        return builder.ToString();
    }
} // SheetLayout

sealed class RepeatedLabelLayout : ChecksumBase {
    /// <summary>
    /// Runs the base build first. It then puts two bars at x = 0 and x = 2 × module size, each
    /// module size minus bar spacing wide and as tall as the bounds' Y. Every existing box is
    /// copied after them, shifted right by offset.
    /// </summary>
    protected override void BuildSymbols() {
        base.BuildSymbols();
        // The shift is five module widths, or five times the module size less the bar spacing when
        // the spacing is non-zero; for example module 2 with spacing 0.5 gives 7.5.
        double offset = GetModuleSize() * 5;
        if (GetBarSpacing() != 0) {
            offset = (GetModuleSize() - GetBarSpacing()) * 5;
        }

        Point2D bounds = GetGeometry().GetBounds();
        ElementCollection shifted = new ElementCollection();
        shifted.GetElements().Add(new BoundingBox(0, 0, GetModuleSize() - GetBarSpacing(), bounds.GetY()));
        shifted.GetElements().Add(new BoundingBox(GetModuleSize() * 2, 0, GetModuleSize() - GetBarSpacing(), bounds.GetY()));
        // The foreach casts each element to BoundingBox, so any other element type in the geometry
        // throws. The filled flag is kept on each shifted copy.
        foreach (BoundingBox box in geometry.GetElements()) {
            shifted.GetElements().Add(new BoundingBox(box.Left() + offset, box.Top(), box.Width(), box.Height(), box.IsFilled()));
        }

        // The shifted collection replaces the base geometry completely.
        SetGeometry(shifted);
    }

} // RepeatedLabelLayout
