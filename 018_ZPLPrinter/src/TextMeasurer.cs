/*
 * Measures text for SkiaSharp drawing. It widens measured bounds to count leading and trailing
 * spaces, and it estimates cap height, ascent and descent from sample glyphs when the typeface has
 * them, otherwise from the font metrics. The metric helpers go through MeasureWithPadding, which
 * changes the paint passed in. Character removal and code-point enumeration are separate helpers.
 */
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class TextMeasurer
{
    //this funcion returns the text bounds by including any leading/trailing spaces (SkiaSharp.SKRect MeasureText doesn't work this way)
    internal static SKRect MeasureWithPadding(string text, SKPaint paint)
    {
        // This sets SubpixelText on the caller's paint, and the setting stays after the method
        // returns.
        paint.SubpixelText = true;
        var trimStart = text.Length - text.TrimStart(' ').Length;
        // For whitespace-only text, trimEnd is forced to 0 so the spaces are counted once, through
        // trimStart. For example, "   " gives trimStart 3 and trimEnd 0.
        var trimEnd = string.IsNullOrWhiteSpace(text) ? 0 : text.Length - text.TrimEnd(' ').Length;

        float leadingSpacing = 0;
        SKRect textInfo = SKRect.Empty;

        if (trimStart > 0 || trimEnd > 0)
            //apparenty there is no proper way to get leading/trailing spaces indenpendently on a given Typeface (font), so we need a trick
            leadingSpacing = (paint.MeasureText(@" ") - paint.MeasureText(@"")) * (trimStart + trimEnd);

        paint.MeasureText(text, ref textInfo);
        // The width grows by the space padding plus 2 units, and the height is left unchanged.
        textInfo.Size = new SKSize(textInfo.Width + leadingSpacing + 2, textInfo.Height);
        return textInfo;
    }

    //This function returns a copy of the string source parameter, in which all chars specified in excludedChars parameter are removed.
    internal static string RemoveChars(string source, List<char> excludedChars)
    {
        var sb = new StringBuilder();
        var len = source.Length;
        for (int i = 0; i < len; i++)
        {
            var c = source[i];
            if (!excludedChars.Contains(c))
                sb.Append(c);
        }

        return sb.ToString();
    }

    internal static float GetCapHeight(SKPaint paint)
    {
        return paint.Typeface != null && paint.Typeface.ContainsGlyphs(@"⣀") ? MeasureWithPadding(@"⣀", paint).Height : System.Math.Abs(paint.FontMetrics.CapHeight);
    }

    internal static float GetAscent(SKPaint paint)
    {
        return paint.Typeface != null && paint.Typeface.ContainsGlyphs(@"⡠") ? MeasureWithPadding(@"⡠", paint).Height : System.Math.Abs(paint.FontMetrics.Ascent);
    }

    internal static float GetDescent(SKPaint paint)
    {
        if (paint.Typeface != null && paint.Typeface.ContainsGlyphs(@"Å"))
        {
            var lows = @"⣀";
            var withDescender = MeasureWithPadding(lows + @"r", paint);
            var withoutDescender = MeasureWithPadding(lows, paint);
            // Descent is the extra height that appending "r" adds to the bounds of the sample
            // glyph.
            var descent = withDescender.Height - withoutDescender.Height;
            float factor = 1;
            var fontName = paint.Typeface.FamilyName;
            switch (fontName)
            {
                case @"Segoe UI":
                case @"Yu Gothic UI":
                case @"微软雅黑":
                case @"Verdana":
                case @"Arimo":
                case @"Yu Gothic":
                case @"FONT_NAME":
                    factor = 1;
                    break;
                default:
                    // Any family name not listed above gets the measured descent doubled.
                    factor = 2;
                    break;
            }

            return descent * factor;
        }
        else
        {
            return System.Math.Abs(paint.FontMetrics.Descent);
        }
    }

    internal static IEnumerable<int> EnumerateCodePoints(string s)
    {
        // A surrogate pair advances two chars, so each code point is yielded once.
        for (var i = 0; i < s.Length; i += char.IsSurrogatePair(s, i) ? 2 : 1)
            yield return char.ConvertToUtf32(s, i);
    }
}
