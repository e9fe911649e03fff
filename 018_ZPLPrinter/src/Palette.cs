using System.Collections.Generic;
using Neodynamic.SDK.ZPLPrinter;
using SkiaSharp;

/// <summary>
/// The printer's memory: fonts, graphics, stored formats, downloaded bitmap fonts and font links,
/// keyed by their upper-case "drive:name.ext" names, plus the cache of decoded graphics. A new
/// store knows the resident fonts by their one-character names, with no data of their own.
/// </summary>
internal sealed class Palette
{
    internal string Name = string.Empty;
    internal string Description = string.Empty;

    internal Dictionary<string, byte[]> ZplFonts = new Dictionary<string, byte[]>();
    internal Dictionary<string, ZPLCmd> Graphics = new Dictionary<string, ZPLCmd>();
    internal Dictionary<string, ZPLFormat> ZplFormats = new Dictionary<string, ZPLFormat>();

    /// <summary>
    /// Font character (from ^CW) to the name of the font assigned to it.
    /// </summary>
    internal Dictionary<string, string> FontAssignments = new Dictionary<string, string>();

    /// <summary>
    /// Bitmap fonts downloaded with ^DB.
    /// </summary>
    internal Dictionary<string, DownloadBitmapFontCmd> BitmapFonts = new Dictionary<string, DownloadBitmapFontCmd>();

    /// <summary>
    /// Font links set with ^FL.
    /// </summary>
    internal List<ZPLCmdFL> FontLinks = new List<ZPLCmdFL>();

    internal bool EnableCache;
    internal Dictionary<string, SKBitmap> Cache = new Dictionary<string, SKBitmap>();

    internal Palette()
    {
        foreach (char font in ZDU.ResidentFonts)
            ZplFonts.Add(font.ToString(), null);
    }
}

/// <summary>
/// Names of the printer's resident fonts.
/// </summary>
internal static class ZDU
{
    /// <summary>
    /// The scalable resident font (font 0), the one a field gets when no other is set.
    /// </summary>
    internal const string fontResidentID = "0";

    /// <summary>
    /// Bitmap fonts A to H and the GS symbols, plus font 0 and the P to V scalable sizes.
    /// </summary>
    internal const string ResidentFonts = "0ABCDEFGHPQRSTUV";
}

internal static class PixelRounder
{
    /// <summary>
    /// Rounds to the nearest whole dot, halves away from zero.
    /// </summary>
    internal static int Round(float value)
    {
        return (int)System.Math.Round(value, System.MidpointRounding.AwayFromZero);
    }
}

internal static class StreamHelper
{
    /// <summary>
    /// Reads the stream from the given position to its end.
    /// </summary>
    internal static byte[] ToBuffer(System.IO.Stream stream, long position)
    {
        if (stream.CanSeek)
            stream.Position = position;
        using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
        {
            stream.CopyTo(buffer);
            return buffer.ToArray();
        }
    }

    internal static byte[] LoadFileBuffer(string filePath)
    {
        return System.IO.File.ReadAllBytes(filePath);
    }
}
