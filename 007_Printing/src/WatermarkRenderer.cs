/*
 * Covers a whole canvas with a repeating text tile rotated 45 degrees, drawn in a typeface loaded
 * once from embedded bytes. DrawWatermark sizes the tile from the canvas width, builds it with
 * CreateTextBitmap, and fills the canvas through a tiling bitmap shader.
 */
using SkiaSharp;

internal static class WatermarkRenderer
{
    static WatermarkRenderer()
    {
        // If this throws, every later use of the class throws TypeInitializationException.
        var typefaceStream = new System.IO.MemoryStream(ResourceStrings.GetObjectBytes());
        watermarkTypeface = SKTypeface.FromStream(typefaceStream);
    }

    internal static void DrawWatermark(SKCanvas canvas, int width, int height)
    {
        // reszie pattern in canvas if needed
        int pixelSize;
        // The tile is a square one tenth of the canvas width, so 800 gives 80 pixels, and widths
        // under 10 give 0, which is raised to 1.
        pixelSize = width / 10;
        pixelSize = pixelSize > 0 ? pixelSize : 1;

        using (SKPaint canvasPaint = new SKPaint())
        {
            using (var bmp = CreateTextBitmap(pixelSize, pixelSize, true))
            {
                using (var shader = SKShader.CreateBitmap(bmp, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, SKMatrix.CreateRotation((float)System.Math.PI / 4)))
                {
                    canvasPaint.Shader = shader;

                    //restore back original state (clip, matrix) to draw unclipped bitmap
                    while (canvas.SaveCount > 1)
                    {
                        // Popping every saved state drops the caller's clip and transform, so the
                        // fill covers the whole canvas, but the caller cannot restore those states
                        // afterwards.
                        canvas.Restore();
                    }
                    canvas.DrawRect(canvas.LocalClipBounds, canvasPaint);
                }
            }
        }
    }

    internal static SKBitmap CreateTextBitmap(int width, int height, bool antialias)
    {
        var bitmap = new SKBitmap(width, height, false);
        using (var canvas = new SKCanvas(bitmap))
        {
            using (SKPaint canvasPaint = new SKPaint())
            {
                canvas.Clear(SKColors.Transparent);

                canvasPaint.Style = SKPaintStyle.Fill;
                canvasPaint.Color = UnitConversion.RandomColor();
                canvasPaint.Typeface = watermarkTypeface;
                canvasPaint.FakeBoldText = true;
                // Text height is a fifth of the shorter side, for example 16 on an 80-pixel tile.
                // The text is centred horizontally, with its baseline half a text size below the
                // middle.
                canvasPaint.TextSize = System.Math.Min(width, height) * 0.2f;
                canvasPaint.IsAntialias = antialias;

                var msgText = System.Text.Encoding.ASCII.GetString(CodeWidthTables.TrialTagBytes);
                var measureTextWidth = canvasPaint.MeasureText(msgText);
                canvas.DrawText(msgText, (width - measureTextWidth) / 2, height / 2f + canvasPaint.TextSize / 2, canvasPaint);
            }
        }

        // The caller owns the returned bitmap and must dispose of it, as DrawWatermark does with
        // its using block.
        return bitmap;
    }

    private static readonly SKTypeface watermarkTypeface;
}
