using System;
using System.Drawing;
using System.IO;
using System.Text;

// Small pixel and format helpers that the effects and the renderer call.

internal static class LuminanceConverter
{
    /// <summary>Brightness (0-255) of an ARGB pixel, with the Rec. 601 weights.</summary>
    internal static int GetLuminance(int argb)
    {
        int r = (argb >> 16) & 0xFF;
        int g = (argb >> 8) & 0xFF;
        int b = argb & 0xFF;
        return (r * 299 + g * 587 + b * 114) / 1000;
    }
}

internal static class RedEyeFilter
{
    /// <summary>
    /// The corrected red of a pixel: a pixel whose red exceeds the mean of green and blue by at
    /// least threshold percent of the full range gets that mean as its red; others keep theirs.
    /// </summary>
    internal static byte CorrectRed(int threshold, byte alpha, byte red, byte green, byte blue)
    {
        if (alpha == 0)
            return red;
        int mean = (green + blue) / 2;
        if ((red - mean) * 100 >= threshold * 255)
            return (byte)mean;
        return red;
    }
}

/// <summary>Sharpens with the 3x3 kernel that adds the difference to the four neighbours.</summary>
internal sealed class SharpenFilter : ImageFilter
{
    readonly ConvolutionKernel kernel = new ConvolutionKernel(3, 3, new float[] { 0, -1, 0, -1, 5, -1, 0, -1, 0 });

    protected override int[] ProcessPixels(int width, int height, int[] pixels, Rectangle bounds)
    {
        float[] k = kernel.CopyData(null);
        int rx = kernel.GetRadiusX(), ry = kernel.GetRadiusY(), kw = kernel.GetWidth();
        int[] result = new int[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                float r = 0, g = 0, b = 0;
                for (int j = -ry; j <= ry; j++)
                {
                    int yy = Math.Min(Math.Max(y + j, 0), height - 1);
                    for (int i = -rx; i <= rx; i++)
                    {
                        int xx = Math.Min(Math.Max(x + i, 0), width - 1);
                        float f = k[(j + ry) * kw + (i + rx)];
                        int p = pixels[yy * width + xx];
                        r += f * ((p >> 16) & 0xFF);
                        g += f * ((p >> 8) & 0xFF);
                        b += f * (p & 0xFF);
                    }
                }
                // Alpha is kept from the centre pixel.
                int a = (pixels[y * width + x] >> 24) & 0xFF;
                result[y * width + x] = (a << 24) | (ToByte(r) << 16) | (ToByte(g) << 8) | ToByte(b);
            }
        }
        return result;
    }

    static int ToByte(float v)
    {
        return v < 0 ? 0 : (v > 255 ? 255 : (int)(v + 0.5f));
    }
}

/// <summary>Solarizes: every colour channel above the middle of the range is inverted.</summary>
internal sealed class SolarizeFilter : PixelTransform
{
    public override int TransformPixel(int pixel)
    {
        int result = pixel & unchecked((int)0xFF000000);
        for (int shift = 0; shift < 24; shift += 8)
        {
            int c = (pixel >> shift) & 0xFF;
            result |= (c > 127 ? 255 - c : c) << shift;
        }
        return result;
    }
}

/// <summary>Writes a black-and-white bitmap as a WBMP (type 0) image.</summary>
internal static class ImageWriter
{
    internal static void WriteWbmp(Bitmap bitmap, Stream stream)
    {
        stream.WriteByte(0); // type 0: black and white, no compression
        stream.WriteByte(0); // fixed header
        WriteMultiByte(stream, bitmap.Width);
        WriteMultiByte(stream, bitmap.Height);
        int[] pixels = PixelHelper.GetPixels(bitmap);
        for (int y = 0; y < bitmap.Height; y++)
        {
            int current = 0, bits = 0;
            for (int x = 0; x < bitmap.Width; x++)
            {
                // A set bit is white; transparent pixels count as white.
                int p = pixels[y * bitmap.Width + x];
                bool white = ((p >> 24) & 0xFF) < 128 || LuminanceConverter.GetLuminance(p) >= 128;
                current = (current << 1) | (white ? 1 : 0);
                if (++bits == 8)
                {
                    stream.WriteByte((byte)current);
                    current = 0;
                    bits = 0;
                }
            }
            if (bits > 0)
                stream.WriteByte((byte)(current << (8 - bits)));
        }
    }

    static void WriteMultiByte(Stream stream, int value)
    {
        // Seven bits a byte, most significant first; every byte but the last has its top bit set.
        int shift = 0;
        while ((value >> (shift + 7)) > 0)
            shift += 7;
        for (; shift > 0; shift -= 7)
            stream.WriteByte((byte)(0x80 | ((value >> shift) & 0x7F)));
        stream.WriteByte((byte)(value & 0x7F));
    }
}

/// <summary>Escapes the characters that XML markup gives a meaning to, and back.</summary>
internal static class TextEncoder
{
    internal static string Escape(string text)
    {
        return new StringBuilder(text).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;").ToString();
    }

    internal static string Unescape(string text)
    {
        return new StringBuilder(text).Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&").ToString();
    }
}
