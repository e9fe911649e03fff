/*
 * Draws an ellipse or circle item with SkiaSharp, either onto a caller's canvas or into a new
 * bitmap sized to the rotated, DPI-scaled bounds. Sizes are converted to pixels and checked, then
 * mapped through a rotate-and-scale matrix to find the output box, and the canvas is shifted so
 * that box starts at the origin. Errors do not reach the caller: they are caught, their message is
 * stored in LastError, and null is returned.
 */
using System;
using SkiaSharp;
using Neodynamic.SDK.Printing;


/// <summary>
/// Provides a set of static (shared in Visual Basic) methods for drawing EllipseShapeItem items.
/// </summary>
internal static class EllipseRenderer
{
    /// <summary>
    /// Per-thread message of the last failure. Each RenderEllipse call clears it first. Because the
    /// field is ThreadStatic, its initializer applies only to the first thread, so on other threads
    /// it reads null until a call is made.
    /// </summary>
    [ThreadStatic]
    internal static string LastError = String.Empty;

    /// <summary>
    /// Returns the new bitmap when canvas is null. It returns null when a canvas is supplied, and
    /// also on any error.
    /// </summary>
    internal static SkiaSharp.SKBitmap RenderEllipse(EllipseShapeItem shape, SkiaSharp.SKCanvas canvas)
    {
        SKBitmap retVal = null;
        // Records whether Save has run, so that the catch block calls Restore on the caller's
        // canvas only when a matching Save exists.
        bool saved = false;

        LastError = string.Empty;

        try
        {
            float strokeThk;
            // Ratio of the item DPI to 96, used as the canvas scale. For example, 203 DPI gives
            // about 2.115.
            double dpiRatio = shape.Dpi / 96.0;
            double width = UnitConversion.UnitToPixel(shape.Width, shape.UnitType);
            double height = UnitConversion.UnitToPixel(shape.Height, shape.UnitType);

            if (shape.IsCircle)
            {
                // A circle uses the smaller side for both dimensions, so 100 x 60 becomes 60 x 60.
                double radius = Math.Min(width, height);
                width = radius;
                height = radius;
            }


            strokeThk = (float)UnitConversion.UnitToPixel(shape.StrokeThickness, shape.UnitType);
            float halfStrokeThk = strokeThk / 2;

            if (width <= 0)
            {
                throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783384)));
            }

            if (height <= 0)
            {
                throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783359)));
            }

            // The stroke may not be thicker than the shorter side, because the oval is inset by
            // half the stroke on every side.
            if (strokeThk > Math.Min(width, height))
            {
                throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783315)));
            }


            float rotationAngle = shape.RotationAngle;

            var shapeMatrix = SkiaSharp.SKMatrix.CreateIdentity();
            // The result is rotation times scale, so points are scaled first and then rotated
            // about the origin, in the same order as the canvas Rotate and Scale calls below. For
            // example, 100 x 60 at ratio 2 rotated 90 degrees maps to a rect 120 wide and 200
            // tall, with its left edge at -120.
            SkiaSharp.SKMatrix.Concat(ref shapeMatrix, SkiaSharp.SKMatrix.CreateRotationDegrees(rotationAngle, 0, 0), SkiaSharp.SKMatrix.CreateScale((float)dpiRatio, (float)dpiRatio));
            var shapeRect = shapeMatrix.MapRect(new SkiaSharp.SKRect(0, 0, (float)width, (float)height));

            // Rounded away from zero, so 120.5 becomes 121.
            int bmpWidth = (int)Math.Round(shapeRect.Width, 0, MidpointRounding.AwayFromZero);
            int bmpHeight = (int)Math.Round(shapeRect.Height, 0, MidpointRounding.AwayFromZero);

            SkiaSharp.SKBitmap bitmap = null;
            SkiaSharp.SKCanvas bmgGx = null;

            // With no canvas, a transparent bitmap the size of the box is created. Its own canvas
            // is disposed after drawing, while the bitmap itself is returned.
            if (canvas == null)
            {
                bitmap = new SkiaSharp.SKBitmap(bmpWidth, bmpHeight);
                bmgGx = new SkiaSharp.SKCanvas(bitmap);
                bmgGx.Clear();
            }
            else
            {
                bmgGx = canvas;
            }

            bmgGx.Save();
            saved = true;


            // set transformation
            using (var paint = new SkiaSharp.SKPaint { })
            {

                // clear bounding box, fill it with white or transparent
                RectPainter.DrawFilledRect(bmgGx, shape.IsTransparent ? SkiaSharp.SKColors.Transparent : SkiaSharp.SKColors.White, new SkiaSharp.SKRect(0, 0, bmpWidth, bmpHeight));


                // The clip is set before translation, so it bounds the output box at the canvas's
                // current origin, including on a caller's canvas.
                bmgGx.ClipRect(new SkiaSharp.SKRect(0, 0, bmpWidth, bmpHeight), SkiaSharp.SKClipOperation.Intersect, false);

                // Moves the rotated box's top-left corner to 0,0. In the example above, x shifts
                // right by 120.
                bmgGx.Translate(-shapeRect.Left, -shapeRect.Top);
                bmgGx.RotateDegrees(rotationAngle, 0, 0);
                bmgGx.Scale((float)dpiRatio, (float)dpiRatio);


                paint.IsAntialias = shape.UseAntiAlias;
                paint.StrokeWidth = strokeThk;

                if (shape.StrokeStyle != StrokeStyle.Solid)
                {

                    if (shape.StrokeStyle == StrokeStyle.Dash)
                    {
                        float[] pattern = shape.GetStrokeStylePattern();
                        for (int i = 0; i < pattern.Length; i++)
                        {
                            pattern[i] = (float)UnitConversion.UnitToPixel(pattern[i], shape.UnitType);
                        }

                        var pattern2 = new System.Collections.Generic.List<float>(pattern);

                        // An odd-length pattern gets its last entry repeated, so [3,1,2] becomes
                        // [3,1,2,2], because dash intervals come in on/off pairs.
                        if (((pattern2.Count % 2) != 0) && (pattern2.Count > 0))
                            pattern2.Add(pattern2[pattern2.Count - 1]);

                        paint.StrokeCap = SkiaSharp.SKStrokeCap.Butt;
                        paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(pattern2.ToArray(), 0);

                    }
                    else
                    { // Dot
                        paint.StrokeCap = SkiaSharp.SKStrokeCap.Round;
                        // Zero-length dashes with round caps draw dots whose diameter equals the
                        // stroke width, spaced one every two stroke widths.
                        paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[] { 0, strokeThk * 2 }, 0);
                    }
                }


                // drawing the shape
                if (!String.IsNullOrEmpty(shape.FillColorHex))
                {
                    // The fill is drawn before the stroke so the outline covers the fill edge. A
                    // hex colour takes precedence over FillColor. A non-black FillColor with no
                    // hex gives a white fill, unless the item is transparent.
                    paint.Style = SkiaSharp.SKPaintStyle.Fill;
                    paint.Color = SkiaSharp.SKColor.Parse(shape.FillColorHex);
                    // The oval is inset by half the stroke, so the outer edge of the stroke stays
                    // within width x height.
                    bmgGx.DrawOval(new SkiaSharp.SKRect(halfStrokeThk, halfStrokeThk, (float)width - halfStrokeThk, (float)height - halfStrokeThk), paint);

                }
                else if (shape.FillColor == Color.Black)
                {
                    paint.Style = SkiaSharp.SKPaintStyle.Fill;
                    paint.Color = SkiaSharp.SKColors.Black;
                    bmgGx.DrawOval(new SkiaSharp.SKRect(halfStrokeThk, halfStrokeThk, (float)width - halfStrokeThk, (float)height - halfStrokeThk), paint);
                }
                else
                {
                    if (!shape.IsTransparent)
                    {
                        paint.Style = SkiaSharp.SKPaintStyle.Fill;
                        paint.Color = SkiaSharp.SKColors.White;
                        bmgGx.DrawOval(new SkiaSharp.SKRect(halfStrokeThk, halfStrokeThk, (float)width - halfStrokeThk, (float)height - halfStrokeThk), paint);
                    }
                }

                // A hex stroke colour takes precedence. Otherwise an outline is drawn only when
                // StrokeColor is black; any other colour draws none.
                if (!String.IsNullOrEmpty(shape.StrokeColorHex))
                {
                    paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    paint.Color = SkiaSharp.SKColor.Parse(shape.StrokeColorHex);
                    bmgGx.DrawOval(new SkiaSharp.SKRect(halfStrokeThk, halfStrokeThk, (float)width - halfStrokeThk, (float)height - halfStrokeThk), paint);

                }
                else if (shape.StrokeColor == Color.Black)
                {
                    paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    paint.Color = SkiaSharp.SKColors.Black;
                    bmgGx.DrawOval(new SkiaSharp.SKRect(halfStrokeThk, halfStrokeThk, (float)width - halfStrokeThk, (float)height - halfStrokeThk), paint);
                }

            }
            // Undoes the clip and transforms, returning a caller's canvas to its earlier state.
            bmgGx.Restore();

            if (canvas == null)
            {
                bmgGx.Dispose();
            }

            // bitmap is null when a canvas was supplied, so that path returns null even when
            // drawing succeeds.
            retVal = bitmap;
        }
        catch (Exception ex)
        {
            if (canvas != null && saved)
            {
                // Only a caller's canvas needs restoring, since a locally created one is simply
                // discarded.
                canvas.Restore();
            }

            LastError = ex.Message;
            retVal = null;
        }

        return retVal;
    }

}
