/// <summary>
/// Draws a line shape with SkiaSharp, either into a new bitmap it returns or onto a canvas the
/// caller passes. Sizes and stroke width are converted from the item's units to pixels and then
/// scaled by Dpi/96. The orientation picks two endpoints inside the box. Exceptions raised inside
/// the try are not rethrown: the catch stores the message in the per-thread LastError and returns
/// null, restoring a caller's canvas if it was saved.
/// </summary>
internal sealed class LineShapeRenderer
{
    [System.ThreadStatic]
    internal static string LastError;
    internal static SkiaSharp.SKBitmap RenderLineShape(Neodynamic.SDK.Printing.LineShapeItem a, SkiaSharp.SKCanvas x)
    {
        double height = default(double);
        double num = default(double);
        float strokeThickness = default(float);
        float num2 = default(float);
        double dpi = default(double);
        // True between canvas.Save and its matching Restore, so the catch restores a caller's
        // canvas only when a save is still open.
        bool saved = false;
        LastError = string.Empty;
        try
        {
            dpi = (a.Dpi / 96d);
            height = UnitConversion.UnitToPixel(a.Width, a.UnitType);
            num = UnitConversion.UnitToPixel(a.Height, a.UnitType);
            strokeThickness = ((float)(UnitConversion.UnitToPixel(a.StrokeThickness, a.UnitType)));
            // Half the unclamped stroke thickness, used to inset horizontal and vertical lines so
            // the stroke is not cut in half at the box edge.
            num2 = (strokeThickness / 2);
            // height holds the converted Width. Positive sizes below one pixel are raised to 1
            // rather than rejected, so 0.4 becomes 1.
            if ((height <= 0))
            {
                throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783384)));
            }
            if ((height < 1))
            {
                height = 1;
            }
            if ((num <= 0))
            {
                throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783359)));
            }
            if ((num < 1))
            {
                num = 1;
            }
            if (((a.Orientation == Neodynamic.SDK.Printing.LineOrientation.Horizontal) || (a.Orientation == Neodynamic.SDK.Printing.LineOrientation.Vertical)))
            {
                // A straight stroke is capped at the box's smaller side, so a 10 by 3 pixel box
                // limits a 5 pixel stroke to 3.
                if ((strokeThickness > ((float)(System.Math.Min(height, num))))) {
                    strokeThickness = ((float)(System.Math.Min(height, num)));
                }
            }
            float x1 = 0;
            float y1 = 0;
            float x2 = 0;
            float y2 = 0;
            if ((a.Orientation == Neodynamic.SDK.Printing.LineOrientation.Horizontal))
            {
                y1 = num2;
                y2 = num2;
                x2 = ((float)(height));
            }
            else if ((a.Orientation == Neodynamic.SDK.Printing.LineOrientation.Vertical))
            {
                x1 = num2;
                x2 = num2;
                y2 = ((float)(num));
            }
            else if ((a.Orientation == Neodynamic.SDK.Printing.LineOrientation.DiagonalDown))
            {
                x1 = 0;
                y1 = 0;
                x2 = ((float)(height));
                y2 = ((float)(num));
            }
            else if ((a.Orientation == Neodynamic.SDK.Printing.LineOrientation.DiagonalUp))
            {
                x1 = 0;
                y1 = ((float)(num));
                x2 = ((float)(height));
                y2 = 0;
            }
            // Scales the box by dpi, so Dpi 203 gives 2.1146 and a 100 pixel width maps to 211.46,
            // rounded to 211. Because the box starts at the origin, the mapped Left and Top are 0.
            SkiaSharp.SKRect dstRect = SkiaSharp.SKMatrix.CreateScale(((float)(dpi)), ((float)(dpi))).MapRect(new SkiaSharp.SKRect(0, 0, ((float)(height)), ((float)(num))));
            int width = ((int)(System.Math.Round(dstRect.Width, 0, System.MidpointRounding.AwayFromZero)));
            int height1 = ((int)(System.Math.Round(dstRect.Height, 0, System.MidpointRounding.AwayFromZero)));
            SkiaSharp.SKBitmap bitmap = null;
            SkiaSharp.SKCanvas canvas = null;
            if ((x == null))
            {
                // Only without a caller canvas: the bitmap goes back to the caller, while this
                // canvas is disposed before returning.
                bitmap = new SkiaSharp.SKBitmap(width, height1, false);
                canvas = new SkiaSharp.SKCanvas(bitmap);
                canvas.Clear();
            }
            else
            {
                canvas = x;
            }
            canvas.Save();
            saved = true;
            using (SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint())
            {
                // Fills the output area with white for printing or transparent for image output,
                // then clips drawing to that integer pixel area.
                RectPainter.DrawFilledRect(canvas, (a.RenderingToImage ? SkiaSharp.SKColors.Transparent : SkiaSharp.SKColors.White), new SkiaSharp.SKRect(0, 0, width, height1));
                canvas.ClipRect(new SkiaSharp.SKRect(0, 0, width, height1), SkiaSharp.SKClipOperation.Intersect, false);
                canvas.Translate(-dstRect.Left, -dstRect.Top);
                // After this scale, endpoints and stroke width stay in unscaled pixels and land on
                // the DPI-sized output.
                canvas.Scale(((float)(dpi)), ((float)(dpi)));
                paint.IsAntialias = a.ImageAntiAlias;
                paint.StrokeWidth = strokeThickness;
                // A hex color takes precedence. Otherwise only Black sets a color, and any other
                // value leaves the paint's default color.
                if (!(string.IsNullOrEmpty(a.StrokeColorHex)))
                {
                    paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    paint.Color = SkiaSharp.SKColor.Parse(a.StrokeColorHex);
                }
                else if ((a.StrokeColor == Neodynamic.SDK.Printing.Color.Black))
                {
                    paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    paint.Color = SkiaSharp.SKColors.Black;
                }
                if ((a.StrokeStyle != Neodynamic.SDK.Printing.StrokeStyle.Solid))
                {
                    if ((a.StrokeStyle == Neodynamic.SDK.Printing.StrokeStyle.Dash))
                    {
                        float[] pattern = a.GetStrokeStylePattern();
                        for (int i = 0; (i < pattern.Length); i++)
                        {
                            pattern[i] = ((float)(UnitConversion.UnitToPixel(pattern[i], a.UnitType)));
                        }
                        System.Collections.Generic.List<float> intervals = new System.Collections.Generic.List<float>(pattern);
                        // Skia dash intervals need an even count, so an odd pattern repeats its
                        // last entry: 3, 1, 2 becomes 3, 1, 2, 2.
                        if (((intervals.Count % 2) != 0) && (intervals.Count > 0))
                        {
                            intervals.Add(intervals[(intervals.Count - 1)]);
                        }
                        paint.StrokeCap = SkiaSharp.SKStrokeCap.Butt;
                        paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(intervals.ToArray(), 0);
                    }
                    else
                    {
                        // Zero-length dashes with round caps draw as dots, one every twice the
                        // stroke thickness.
                        paint.StrokeCap = SkiaSharp.SKStrokeCap.Round;
                        paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[] {
                                    0,
                                    (strokeThickness * 2)}, 0);
                    }
                    SkiaSharp.SKPath path = new SkiaSharp.SKPath();
                    path.MoveTo(x1, y1);
                    path.LineTo(x2, y2);
                    canvas.DrawPath(path, paint);
                }
                else if ((!(string.IsNullOrEmpty(a.StrokeColorHex)) || (a.StrokeColor == Neodynamic.SDK.Printing.Color.Black)))
                {
                    canvas.DrawLine(x1, y1, x2, y2, paint);
                }
            }
            canvas.Restore();
            saved = false;
            if ((x == null))
            {
                canvas.Dispose();
            }
            // Null when a caller canvas was used, even on success.
            return bitmap;
        }
        catch (System.Exception ex)
        {
            // Undoes the open Save so the caller's canvas is not left clipped, translated and
            // scaled after a failure.
            if ((x != null) && saved)
            {
                x.Restore();
            }
            LastError = ex.Message;
            return null;
        }
    }
}
