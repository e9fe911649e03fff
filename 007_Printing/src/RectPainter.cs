/// <summary>
/// Fills a rectangle on a SkiaSharp canvas with one solid color, disposing the paint even if
/// drawing throws.
/// </summary>
internal sealed class RectPainter
{
    internal static void DrawFilledRect(SkiaSharp.SKCanvas canvas, SkiaSharp.SKColor color, SkiaSharp.SKRect rect)
    {
        SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint();

        try
        {
            paint.Style = SkiaSharp.SKPaintStyle.Fill;
            paint.Color = color;
            canvas.DrawRect(rect, paint);
        }
        finally
        {
            ((System.IDisposable)paint).Dispose();
        }
    }
}
