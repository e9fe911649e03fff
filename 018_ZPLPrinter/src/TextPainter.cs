using System;
using Neodynamic.SDK.ZPLPrinter;
using SkiaSharp;

/// <summary>
/// Draws and measures the text of a field block: each character scaled horizontally and followed
/// by the extra character spacing. A font family that names a bitmap font downloaded with ~DB
/// draws that font's glyphs.
/// </summary>
internal sealed class TextPainter
{
    internal TypefaceCache Fonts;
    internal string FontFamily = string.Empty;
    internal Palette Palette;

    private float scale = 1f;
    private float charSpacing;

    internal void SetScale(float value)
    {
        scale = value <= 0f ? 1f : value;
    }

    internal void SetCharSpacing(float value)
    {
        charSpacing = value;
    }

    private RenderContext BitmapFont()
    {
        DownloadBitmapFontCmd font;
        if (Palette != null && !string.IsNullOrEmpty(FontFamily) && Palette.BitmapFonts.TryGetValue(FontFamily, out font))
            return font.bitmapFont;
        return null;
    }

    /// <summary>
    /// The ink box of the text at scale 1, spacing excluded.
    /// </summary>
    internal SKRect MeasureText(string text, SKPaint paint)
    {
        RenderContext bitmapFont = BitmapFont();
        if (bitmapFont != null)
            return new SKRect(0, 0, text.Length * (bitmapFont.GetCharWidth() + bitmapFont.GetSpacing()), bitmapFont.getFinalBestHeight());
        SKRect bounds = SKRect.Empty;
        paint.MeasureText(text, ref bounds);
        return bounds;
    }

    /// <summary>
    /// Draws the text with its baseline at y.
    /// </summary>
    internal void DrawText(string text, float x, float y, SKPaint paint, SKCanvas canvas)
    {
        RenderContext bitmapFont = BitmapFont();
        canvas.Save();
        canvas.Translate(x, y);
        canvas.Scale(scale, 1f);
        float position = 0f;
        foreach (char c in text)
        {
            string glyph = c.ToString();
            if (bitmapFont != null)
            {
                BitmapRecipe recipe;
                if (bitmapFont.Glyphs.TryGetValue((byte)c, out recipe))
                {
                    SKBitmap stamp = recipe.RenderBitmap(ref bitmapFont, paint.Color);
                    canvas.DrawBitmap(stamp, position, -bitmapFont.getFinalBestWidth());
                }
                position += bitmapFont.GetCharWidth() + bitmapFont.GetSpacing();
            }
            else
            {
                canvas.DrawText(glyph, position, 0f, paint);
                position += paint.MeasureText(glyph);
            }
            if (c != ' ')
                position += charSpacing;
        }
        canvas.Restore();
    }
}
