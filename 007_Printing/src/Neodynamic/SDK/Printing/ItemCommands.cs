/*
 * Turns label items into printer command bytes. Text items in resident fonts become a ZPL field or
 * an EPL A command directly. Any other item is rendered to a bitmap and packed to one bit per
 * pixel by ToMonochrome. The packed data is then wrapped in a ZPL, EPL or Fingerprint graphic
 * command, placed by Dots. Each graphic method disposes its bitmap after packing and returns null
 * when the item renders none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SkiaSharp;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Per-item printer commands: resident-font text and, for every other item, its rendered bitmap
    /// as a monochrome graphic field (ZPL ^GFA, EPL GW, Fingerprint PRBUF).
    /// </summary>
    internal static class ItemCommands
    {
        /// <summary>
        /// Converts a length in the item's unit to printer dots at the item's dpi, rounding halves
        /// away from zero; for example 0.5 inch at 203 dpi is 101.5 dots and becomes 102.
        /// </summary>
        internal static int Dots(Item i, double v) { return (int)Math.Round(UnitConversion.ConvertUnits(i.UnitType, v, UnitType.DotsPerInch, i.Dpi), MidpointRounding.AwayFromZero); }

        /// <summary>1 bit per pixel rows, most significant bit first; dark opaque pixels are set.</summary>
        internal static byte[] ToMonochrome(SKBitmap bmp, out int bytesPerRow, bool setIsWhite)
        {
            // Rows are padded to whole bytes: a 10-pixel-wide bitmap gives (10 + 7) / 8 = 2 bytes
            // per row, and the last 6 bits of each row stay zero.
            bytesPerRow = (bmp.Width + 7) / 8;
            byte[] data = new byte[bytesPerRow * bmp.Height];
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    SKColor c = bmp.GetPixel(x, y);
                    // A pixel counts as dark only when it is more than half opaque and its
                    // weighted luminance (0-255) is below 128, so transparent pixels are always
                    // treated as light.
                    bool dark = c.Alpha > 127 && (c.Red * 299 + c.Green * 587 + c.Blue * 114) / 1000 < 128;
                    // With setIsWhite false the dark pixels' bits are set; with true the light
                    // pixels' bits are set. Pixel x lands in byte x/8 at mask 0x80 >> x%8, so x =
                    // 10 sets 0x20 in the row's second byte.
                    if (dark != setIsWhite) data[y * bytesPerRow + x / 8] |= (byte)(0x80 >> (x % 8));
                }
            return data;
        }

        private static SKBitmap Render(Item i) { return i.RenderBitmap(); }

        internal static byte[] GraphicZpl(Item i)
        {
            using (SKBitmap bmp = Render(i))
            {
                // Callers get null rather than empty commands when the item renders no bitmap.
                if (bmp == null) return null;
                int bpr;
                byte[] data = ToMonochrome(bmp, out bpr, false);
                StringBuilder sb = new StringBuilder();
                sb.Append("^FO").Append(Dots(i, i.X)).Append(',').Append(Dots(i, i.Y));
                // ^GFA takes the total byte count, the field byte count and the bytes per row;
                // both counts are the packed length, while the data itself follows as uppercase
                // hex, two characters per byte.
                sb.Append("^GFA,").Append(data.Length).Append(',').Append(data.Length).Append(',').Append(bpr).Append(',');
                foreach (byte b in data) sb.Append(b.ToString("X2"));
                sb.Append("^FS\n");
                return Encoding.ASCII.GetBytes(sb.ToString());
            }
        }

        internal static byte[] GraphicEpl(Item i)
        {
            using (SKBitmap bmp = Render(i))
            {
                if (bmp == null) return null;
                int bpr;
                // EPL GW is given light pixels as set bits, and its rows follow the header as raw
                // binary, not hex.
                byte[] data = ToMonochrome(bmp, out bpr, true);
                List<byte> r = new List<byte>(Encoding.ASCII.GetBytes("GW" + Dots(i, i.X) + "," + Dots(i, i.Y) + "," + bpr + "," + bmp.Height + ","));
                r.AddRange(data);
                r.Add(10);
                return r.ToArray();
            }
        }

        internal static byte[] GraphicFingerprint(Item i)
        {
            using (SKBitmap bmp = Render(i))
            {
                if (bmp == null) return null;
                int bpr;
                byte[] data = ToMonochrome(bmp, out bpr, false);
                // Positions with PP, then PRBUF announces the raw buffer length before the binary
                // rows; the trailing newline closes the block.
                List<byte> r = new List<byte>(Encoding.ASCII.GetBytes("PP" + Dots(i, i.X) + "," + Dots(i, i.Y) + "\nPRBUF " + data.Length + "\n"));
                r.AddRange(data);
                r.Add(10);
                return r.ToArray();
            }
        }

        /// <summary>
        /// Maps degrees to ZPL orientation letters; any angle other than 90, 180 or 270 gives N.
        /// </summary>
        private static char Rotation(int angle) { return angle == 90 ? 'R' : angle == 180 ? 'I' : angle == 270 ? 'B' : 'N'; }

        /// <summary>ZPL resident font: NativePrinterFontX gives ^AX with the size in dots.</summary>
        internal static byte[] TextZpl(TextItem t)
        {
            // The name must start with the NativePrinterFont prefix; the remaining suffix picks
            // the ZPL font, only its first character is used, and an empty suffix falls back to
            // font 0.
            string font = t.Font.Name.Substring("NativePrinterFont".Length);
            if (font.Length == 0) font = "0";
            // Font size in dots: points divide by 72, inches by 1, millimeters by 25.4, and any
            // other unit by the dpi, so it is taken as dots already. 10 pt at 203 dpi gives 28,
            // used for both height and width.
            int h = (int)Math.Round(t.Font.Size * t.Dpi / (t.Font.Unit == FontUnit.Point ? 72.0 : t.Font.Unit == FontUnit.Inch ? 1.0 : t.Font.Unit == FontUnit.Millimeter ? 25.4 : t.Dpi));
            // ^ and ~ start ZPL commands, so they are written as hex escapes that ^FH decodes back
            // inside ^FD.
            string text = t.ResolvedText.Replace("^", "_5E").Replace("~", "_7E");
            return Encoding.UTF8.GetBytes("^FO" + Dots(t, t.X) + "," + Dots(t, t.Y) + "^A" + font[0] + Rotation(t.RotationAngle) + "," + h + "," + h + "^FH^FD" + text + "^FS\n");
        }

        /// <summary>EPL resident font: A x,y,rotation,font,h-mult,v-mult,N,"text".</summary>
        internal static byte[] TextEpl(TextItem t)
        {
            string font = t.Font.Name.Substring("NativePrinterFont".Length);
            // EPL fonts are numbered, so a missing or non-digit suffix (the default name ends in
            // A) falls back to font 1.
            if (font.Length == 0 || !char.IsDigit(font[0])) font = "1";
            // EPL rotation counts quarter turns, so 270 gives 3; angles that are not multiples of
            // 90 are truncated.
            int rot = t.RotationAngle / 90;
            // Backslashes are escaped before quotes, so the backslash added in front of a quote is
            // not doubled.
            return Encoding.UTF8.GetBytes("A" + Dots(t, t.X) + "," + Dots(t, t.Y) + "," + rot + "," + font[0] + ",1,1,N,\"" + t.ResolvedText.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"\n");
        }
    }
}
