/*
 * Renders a table shape with SkiaSharp, either onto a caller's canvas or onto a new transparent
 * bitmap sized to the rotated, DPI-scaled shape. RenderTableShape converts all sizes to pixels,
 * validates them, and sets rotation and scale on the canvas. It then paints in layers: background,
 * clipped rounded-rect fill, column bands, row bands, column and row divider lines, and last the
 * border outline from BuildRoundedRectPath. A new bitmap is returned only when no canvas was
 * passed, so with a caller canvas success also returns null. Any exception is caught, its message
 * stored in LastError and null returned.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using Neodynamic.SDK.Printing;
using SkiaSharp;

internal sealed class TableShapeRenderer
{
    /// <summary>
    /// One copy per thread; each call clears it first, so it holds only the latest failure on the
    /// calling thread.
    /// </summary>
    [ThreadStatic]
    internal static string LastError;

    internal static SKBitmap RenderTableShape(TableShapeItem shape, SKCanvas canvas)
    {
        LastError = string.Empty;

        // Set once Save runs, so the catch restores a caller canvas only when a matching Save
        // happened.
        bool saved = false;

        try
        {
            // Pixel scale relative to 96 DPI; for example, 203 DPI gives about 2.115.
            var scale = (double)shape.Dpi / 96;

            var cornerRadius_TopLeft = UnitConversion.UnitToPixel(shape.CornerRadius.TopLeft, shape.UnitType);
            var cornerRadius_TopRight = UnitConversion.UnitToPixel(shape.CornerRadius.TopRight, shape.UnitType);
            var cornerRadius_BottomRight = UnitConversion.UnitToPixel(shape.CornerRadius.BottomRight, shape.UnitType);
            var cornerRadius_BottomLeft = UnitConversion.UnitToPixel(shape.CornerRadius.BottomLeft, shape.UnitType);
            var w = UnitConversion.UnitToPixel(shape.Width, shape.UnitType);
            var h = UnitConversion.UnitToPixel(shape.Height, shape.UnitType);
            var thickness = (float)UnitConversion.UnitToPixel(shape.StrokeThickness, shape.UnitType);
            // Strokes are centred on their path, so insets of half the thickness keep lines inside
            // the w × h area.
            var halfThickness = thickness / 2f;

            if (w <= 0)
                throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783384)));

            if (h <= 0)
                throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783359)));

            // A stroke thicker than the shorter side is rejected, for example thickness 12 on a
            // 100 × 10 table.
            if (thickness > (float)Math.Min(w, h))
                throw new System.ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783315)));

            SKMatrix scaleMatrix = SKMatrix.CreateIdentity();

            SKMatrix.Concat(ref scaleMatrix,
                SKMatrix.CreateRotationDegrees((float)shape.RotationAngle, 0, 0),
                SKMatrix.CreateScale((float)scale, (float)scale));

            // The axis-aligned bounds of the rotated, scaled rectangle give the image size. For
            // example, w=100, h=50 at 90° and scale 2 maps to x −100..0, y 0..200, giving a 100 ×
            // 200 bitmap with Left = −100.
            SKRect rBounds = scaleMatrix.MapRect(new SKRect(0, 0, (float)w, (float)h));

            // Half pixels round up, so 150.5 becomes 151.
            int imgWidth = (int)Math.Round(rBounds.Width, 0, MidpointRounding.AwayFromZero);
            int imgHeight = (int)Math.Round(rBounds.Height, 0, MidpointRounding.AwayFromZero);

            SKBitmap shapeBitmap = null;

            SKCanvas sCanvas;

            // Without a caller canvas, drawing goes to a new non-opaque bitmap cleared to
            // transparent; with one, it goes in place at that canvas's current transform.
            if (canvas == null)
            {
                shapeBitmap = new(imgWidth, imgHeight, isOpaque: false);

                sCanvas = new SKCanvas(shapeBitmap);

                sCanvas.Clear();
            }
            else
                sCanvas = canvas;


            // Save pairs with the Restore after drawing, undoing the translate, rotate, scale and
            // clip applied below.
            sCanvas.Save();
            saved = true;

            using (SKPaint paint = new SKPaint())
            {
                // The background fills the whole image rectangle before any transform, white
                // unless the shape is transparent.
                RectPainter.DrawFilledRect(sCanvas, (shape.IsTransparent ? SKColors.Transparent : SKColors.White), new SKRect(0, 0, imgWidth, imgHeight));

                //translate and rotate the drawing region
                sCanvas.Translate(-rBounds.Left, -rBounds.Top);
                sCanvas.RotateDegrees((float)shape.RotationAngle, (float)0, (float)0);
                sCanvas.Scale((float)scale, (float)scale);

                paint.IsAntialias = shape.IsAntialiasing;

                paint.StrokeWidth = thickness;

                if (shape.StrokeStyle != StrokeStyle.Solid)
                {
                    if (shape.StrokeStyle == StrokeStyle.Dash)
                    {
                        // Pattern entries are converted to pixels element by element before the
                        // dash effect is built.
                        var pattern = shape.GetStrokeStylePattern();
                        for (var i = 0; i < pattern.Length; i++)
                            pattern[i] = (float)UnitConversion.UnitToPixel(pattern[i], shape.UnitType);

                        // An odd pattern repeats its last entry, so [3, 1, 2] becomes [3, 1, 2,
                        // 2]; an empty list stays empty.
                        var l = new List<float>(pattern);

                        //dasharray pattern must be an even number of elements
                        if ((l.Count) % 2 != 0 && l.Count > 0)
                            l.Add(l[l.Count - 1]);

                        paint.StrokeCap = SKStrokeCap.Butt;
                        paint.PathEffect = SKPathEffect.CreateDash(l.ToArray(), 0f);

                    }
                    else //DOT
                    {
                        // Zero-length dashes with round caps draw dots one stroke wide, spaced
                        // twice the thickness apart; thickness 4 gives a dot every 8 pixels.
                        paint.StrokeCap = SKStrokeCap.Round;
                        paint.PathEffect = SKPathEffect.CreateDash(new float[] { 0f, (float)thickness * 2f }, 0f);
                    }
                }

                // Clipping to the full outline keeps every later fill, band and line inside the
                // rounded corners.
                using var path = BuildRoundedRectPath(new SKRect(0, 0, (float)w, (float)h), (float)cornerRadius_TopLeft, (float)cornerRadius_TopRight, (float)cornerRadius_BottomLeft, (float)cornerRadius_BottomRight, true, true, true, true);
                sCanvas.ClipPath(path, SKClipOperation.Intersect);

                //paint fill color
                if (!string.IsNullOrEmpty(shape.FillColorHex))
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = SKColor.Parse(shape.FillColorHex);
                    sCanvas.DrawPath(path, paint);
                }
                else if (shape.FillColor == ColorName.Black)
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = SKColors.Black;
                    sCanvas.DrawPath(path, paint);
                }
                else if (!shape.IsTransparent)
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = SKColors.White;
                    sCanvas.DrawPath(path, paint);
                }

                // The arrays are passed by ref so DistributeSizes can replace the declared sizes
                // with the ones actually drawn.
                double[] colsW = shape.Columns.Select(col => col.Width).ToArray();
                double[] rowsH = shape.Rows.Select(row => row.Height).ToArray();

                //set actual values for columns and rows dimensions
                shape.DistributeSizes(shape.Width, shape.Height, ref colsW, ref rowsH);

                double xPos1 = 0, xPos2 = 0, yPos1 = 0, yPos2 = 0;
                // Column bands run left to right. DrawRect here takes x, y, width, height, so each
                // band spans from halfThickness down the full height. A column with width zero or
                // less, or one failing the check against w, is skipped.
                for (var i = 0; i < colsW.Length; i++)
                {
                    if (colsW[i] > 0 && xPos1 + colsW[i] < w)
                    {
                        xPos2 = UnitConversion.UnitToPixel(colsW[i], shape.UnitType);
                        yPos2 = UnitConversion.UnitToPixel(shape.Height, shape.UnitType);
                        yPos1 = halfThickness;

                        if (!string.IsNullOrEmpty(shape.Columns[i].FillColorHex))
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColor.Parse(shape.Columns[i].FillColorHex);
                        }
                        else if (shape.Columns[i].FillColor == ColorName.Black)
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColors.Black;
                        }
                        else if (!shape.IsTransparent)
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColors.White;
                        }
                        else
                            paint.Color = SKColors.Transparent;


                        // Transparent bands are not drawn, leaving the table fill visible.
                        if (paint.Color != SKColors.Transparent)
                            sCanvas.DrawRect((float)xPos1, (float)yPos1, (float)xPos2, (float)yPos2, paint);

                        // The next band starts past this width plus half a stroke; widths of 50
                        // and 50 pixels with thickness 2 put the second band at x=51.
                        xPos1 += halfThickness + xPos2;

                    }
                }


                // Positions reset so the row bands repeat the column pass on the other axis, top
                // to bottom, starting at x = halfThickness.
                xPos1 = 0;
                xPos2 = 0;
                yPos1 = 0;
                yPos2 = 0;
                for (var i = 0; i < rowsH.Length; i++)
                {
                    if (rowsH[i] > 0 && yPos1 + rowsH[i] < h)
                    {
                        yPos2 = UnitConversion.UnitToPixel(rowsH[i], shape.UnitType);
                        xPos2 = UnitConversion.UnitToPixel(shape.Width, shape.UnitType);
                        xPos1 = halfThickness;

                        if (!string.IsNullOrEmpty(shape.Rows[i].FillColorHex))
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColor.Parse(shape.Rows[i].FillColorHex);
                        }
                        else if (shape.Rows[i].FillColor == ColorName.Black)
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColors.Black;
                        }
                        else if (!shape.IsTransparent)
                        {
                            paint.Style = SKPaintStyle.Fill;
                            paint.Color = SKColors.White;
                        }
                        else
                            paint.Color = SKColors.Transparent;

                        if (paint.Color != SKColors.Transparent)
                            sCanvas.DrawRect((float)xPos1, (float)yPos1, (float)xPos2, (float)yPos2, paint);

                        yPos1 += halfThickness + yPos2;

                    }
                }

                //set stroke color for lines
                if (!string.IsNullOrEmpty(shape.StrokeColorHex))
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = SKColor.Parse(shape.StrokeColorHex);
                }
                else if (shape.StrokeColor == ColorName.Black)
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = SKColors.Black;
                }
                else
                {
                    // With no hex colour and a colour other than black, the lines are not drawn,
                    // as the border below is not.
                    paint.Color = SKColors.Transparent;
                }

                //draw columns lines
                xPos1 = 0;
                yPos1 = 0;
                if (shape.ColumnsLineVisible && shape.StrokeThickness > 0)
                {
                    // Starting at 1 puts a line after each column but the last: pixel widths 30,
                    // 40, 30 give lines at x=30 and x=70, and lines at or past w are dropped.
                    for (var i = 1; i < colsW.Length; i++)
                    {
                        xPos2 = UnitConversion.UnitToPixel(colsW[i - 1], shape.UnitType);
                        yPos2 = UnitConversion.UnitToPixel(shape.Height, shape.UnitType);
                        xPos1 += xPos2;
                        yPos1 = halfThickness;

                        if (xPos1 < w)
                            sCanvas.DrawLine((float)xPos1, (float)yPos1, (float)xPos1, (float)yPos2, paint);
                    }
                }


                //draw rows lines
                xPos1 = 0;
                yPos1 = 0;
                if (shape.RowsLineVisible && shape.StrokeThickness > 0)
                {
                    // Row lines follow the same rule downward, at cumulative heights of all rows
                    // but the last, each spanning from halfThickness to the full width.
                    for (var i = 1; i < rowsH.Length; i++)
                    {
                        yPos2 = UnitConversion.UnitToPixel(rowsH[i - 1], shape.UnitType);
                        xPos2 = UnitConversion.UnitToPixel(shape.Width, shape.UnitType);
                        yPos1 += yPos2;
                        xPos1 = halfThickness;

                        if (yPos1 < h)
                            sCanvas.DrawLine((float)xPos1, (float)yPos1, (float)xPos2, (float)yPos1, paint);
                    }
                }

                //draw rectangle path around all
                if (shape.StrokeThickness > 0)
                {
                    // The border path is inset by half the thickness so the stroke stays inside
                    // the image. Side flags go in BuildRoundedRectPath's order (right, left, top,
                    // bottom), and hidden sides leave gaps.
                    using var path2 = BuildRoundedRectPath(new SKRect(halfThickness, halfThickness, (float)w - halfThickness, (float)h - halfThickness), (float)cornerRadius_TopLeft, (float)cornerRadius_TopRight, (float)cornerRadius_BottomLeft, (float)cornerRadius_BottomRight, shape.RightSideVisible, shape.LeftSideVisible, shape.TopSideVisible, shape.BottomSideVisible);

                    if (!string.IsNullOrEmpty(shape.StrokeColorHex))
                    {
                        paint.Style = SKPaintStyle.Stroke;
                        paint.Color = SKColor.Parse(shape.StrokeColorHex);
                        sCanvas.DrawPath(path2, paint);
                    }
                    else if (shape.StrokeColor == ColorName.Black)
                    {
                        paint.Style = SKPaintStyle.Stroke;
                        paint.Color = SKColors.Black;
                        sCanvas.DrawPath(path2, paint);
                    }

                }

            }

            sCanvas.Restore();

            // Only a canvas created here is disposed; the bitmap it drew on is returned to the
            // caller.
            if (canvas == null)
                sCanvas.Dispose();

            return shapeBitmap;
        }
        catch (Exception ex)
        {
            // Restore runs only after a successful Save, keeping the caller canvas's save stack
            // balanced.
            if (canvas != null && saved)
                canvas.Restore();

            LastError = ex.Message;

            return null;
        }
    }

    /// <summary>
    /// Creates a rounded rectangle path
    /// </summary>
    /// <param name="bounds">The rectangle bounds</param>
    /// <param name="topLeft">The top-left rounded corner</param>
    /// <param name="topRight">The top-right rounded corner</param>
    /// <param name="bottomLeft">The bottom-left rounded corner</param>
    /// <param name="bottomRight">The bottom-right rounded corner</param>
    internal static SKPath BuildRoundedRectPath(SKRect bounds, float topLeft, float topRight, float bottomLeft, float bottomRight, bool rightSide, bool leftSide, bool topSide, bool bottomSide)
    {
        // Negative radii count as square corners.
        if (topLeft < 0)
            topLeft = 0;

        if (topRight < 0)
            topRight = 0;

        if (bottomRight < 0)
            bottomRight = 0;

        if (bottomLeft < 0)
            bottomLeft = 0;

        // Square corners with every side visible give a plain closed rectangle.
        if (topLeft == 0 && topRight == 0 && bottomRight == 0 && bottomLeft == 0
            && rightSide && leftSide && topSide && bottomSide)
        {
            var path1 = new SKPath();
            path1.AddRect(bounds);
            path1.Close();
            return path1;
        }

        // Radii are capped at half the shorter side so opposite arcs cannot overlap; a 100 × 40
        // rectangle caps them at 20.
        var maxRadius = (float)(Math.Min(bounds.Width, bounds.Height) / 2);

        if (topLeft > maxRadius)
            topLeft = maxRadius;

        if (topRight > maxRadius)
            topRight = maxRadius;

        if (bottomRight > maxRadius)
            bottomRight = maxRadius;

        if (bottomLeft > maxRadius)
            bottomLeft = maxRadius;

        var path = new SKPath();

        // The path is traced clockwise from just below the top-left corner: top-left arc, top
        // edge, top-right arc, right edge, bottom-right arc, bottom edge, bottom-left arc, left
        // edge.
        path.MoveTo(bounds.Left, bounds.Top + topLeft);

        if (topLeft > 0)
            path.ArcTo(new SKRect(bounds.Left, bounds.Top, bounds.Left + topLeft * 2, bounds.Top + topLeft * 2), 180, 90, false);

        // A hidden side is skipped with MoveTo, leaving a gap while its corner arcs are still
        // drawn.
        if (topSide)
            path.LineTo(bounds.Right - topRight, bounds.Top);
        else
            path.MoveTo(bounds.Right - topRight, bounds.Top);

        if (topRight > 0)
            path.ArcTo(new SKRect(bounds.Right - topRight * 2, bounds.Top, bounds.Right, bounds.Top + topRight * 2), 270, 90, false);

        if (rightSide)
            path.LineTo(bounds.Right, bounds.Bottom - bottomRight);
        else
            path.MoveTo(bounds.Right, bounds.Bottom - bottomRight);

        if (bottomRight > 0)
            path.ArcTo(new SKRect(bounds.Right - bottomRight * 2, bounds.Bottom - bottomRight * 2, bounds.Right, bounds.Bottom), 0, 90, false);

        if (bottomSide)
            path.LineTo(bounds.Left + bottomLeft, bounds.Bottom);
        else
            path.MoveTo(bounds.Left + bottomLeft, bounds.Bottom);

        if (bottomLeft > 0)
            path.ArcTo(new SKRect(bounds.Left, bounds.Bottom - bottomLeft * 2, bounds.Left + bottomLeft * 2, bounds.Bottom), 90, 90, false);

        if (leftSide)
            path.LineTo(bounds.Left, bounds.Top + topLeft);
        else
            path.MoveTo(bounds.Left, bounds.Top + topLeft);

        // This path is left open, so when stroked its start and end are capped rather than joined.
        return path;
    }

}
#pragma warning restore
