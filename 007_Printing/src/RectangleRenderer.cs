/*
 * Draws a rectangle shape item with SkiaSharp, either onto a caller's canvas or into a new bitmap
 * sized to the rotated, DPI-scaled bounds. Sizes are converted from the item's unit to pixels and
 * validated. CreateRoundedRectPath turns them into a path, which one paint fills and then strokes.
 * Exceptions do not escape: each is caught, its message stored in LastError, and null returned.
 * Canvas state is saved before the transforms and restored afterwards, and on a caller's canvas it
 * is also restored when a failure follows the save.
 */
using System;
using System.Collections.Generic;

internal sealed class RectangleRenderer
{
	/// <summary>
	/// Thread-static, so concurrent renders keep separate messages; it is reset to empty on entry
	/// and holds the exception message whenever RenderRectangle fails.
	/// </summary>
	[System.ThreadStatic]
	internal static string LastError;

	/// <summary>
	/// Returns a bitmap only when canvas is null; a successful draw onto a supplied canvas also
	/// returns null, so success there shows as an empty LastError.
	/// </summary>
	internal static SkiaSharp.SKBitmap RenderRectangle(Neodynamic.SDK.Printing.RectangleShapeItem item, SkiaSharp.SKCanvas canvas)
	{
		LastError = string.Empty;
		double scale;
		double width;
		float halfStroke;
		double topLeftRadius;
		double topRightRadius;
		double bottomRightRadius;
		double bottomLeftRadius;
		float strokeThickness;
		bool saved = false;
		try
		{
			// Scale factor from 96 units per inch to the item's DPI; e.g. 192 DPI gives 2.0.
			scale = (double)item.Dpi / 96.0;
			topLeftRadius = UnitConversion.UnitToPixel(item.CornerRadius.TopLeft, item.UnitType);
			topRightRadius = UnitConversion.UnitToPixel(item.CornerRadius.TopRight, item.UnitType);
			bottomRightRadius = UnitConversion.UnitToPixel(item.CornerRadius.BottomRight, item.UnitType);
			bottomLeftRadius = UnitConversion.UnitToPixel(item.CornerRadius.BottomLeft, item.UnitType);
			width = UnitConversion.UnitToPixel(item.Width, item.UnitType);
			double height = UnitConversion.UnitToPixel(item.Height, item.UnitType);
			strokeThickness = (float)UnitConversion.UnitToPixel(item.StrokeThickness, item.UnitType);
			// The path is inset by half the stroke, because the stroke is centred on the path;
			// this keeps it within width by height.
			halfStroke = strokeThickness / 2f;
			if (width <= 0.0)
			{
				throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783384)));
			}
			if (height <= 0.0)
			{
				throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783359)));
			}
			// A stroke equal to the smaller side is accepted; a thicker one reaches the exception
			// below.
			if (!(strokeThickness > (float)Math.Min(width, height)))
			{
				double rotationAngle = item.RotationAngle;
				SkiaSharp.SKMatrix identity = SkiaSharp.SKMatrix.CreateIdentity();
				// This matrix only measures: mapping the unrotated rectangle gives the
				// axis-aligned bounds of the rotated, scaled shape. E.g. 100 by 50 at 90 degrees
				// with scale 2 gives about 100 by 200 pixels, rounded away from zero.
				SkiaSharp.SKMatrix.Concat(ref identity, SkiaSharp.SKMatrix.CreateRotationDegrees((float)rotationAngle, 0f, 0f), SkiaSharp.SKMatrix.CreateScale((float)scale, (float)scale));
				SkiaSharp.SKRect bounds = identity.MapRect(new SkiaSharp.SKRect(0f, 0f, (float)width, (float)height));
				int pixelWidth = (int)Math.Round((double)bounds.Width, 0, MidpointRounding.AwayFromZero);
				int pixelHeight = (int)Math.Round((double)bounds.Height, 0, MidpointRounding.AwayFromZero);
				SkiaSharp.SKBitmap result = null;
				SkiaSharp.SKCanvas target = null;
				if (canvas == null)
				{
					result = new SkiaSharp.SKBitmap(pixelWidth, pixelHeight, false);
					target = new SkiaSharp.SKCanvas(result);
					target.Clear();
				}
				else
				{
					target = canvas;
				}
				target.Save();
				saved = true;
				SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint();
				try
				{
					// The whole bounds area is painted transparent when rendering to an image and
					// white otherwise, then clipped so nothing is drawn outside it.
					RectPainter.DrawFilledRect(target, item.RenderingToImage ? SkiaSharp.SKColors.Transparent : SkiaSharp.SKColors.White, new SkiaSharp.SKRect(0f, 0f, pixelWidth, pixelHeight));
					target.ClipRect(new SkiaSharp.SKRect(0f, 0f, pixelWidth, pixelHeight), SkiaSharp.SKClipOperation.Intersect, false);
					// Rotated bounds can start at negative coordinates; translating by minus their
					// top-left brings the shape into view before rotation and scale are applied.
					target.Translate(0f - bounds.Left, 0f - bounds.Top);
					target.RotateDegrees((float)rotationAngle, 0f, 0f);
					target.Scale((float)scale, (float)scale);
					paint.IsAntialias = item.ImageAntiAlias;
					paint.StrokeWidth = strokeThickness;
					if (item.StrokeStyle != Neodynamic.SDK.Printing.StrokeStyle.Solid)
					{
						if (item.StrokeStyle == Neodynamic.SDK.Printing.StrokeStyle.Dash)
						{
							// Dash lengths are converted to pixels, and an odd count is padded by
							// repeating the last entry, because SkiaSharp's dash effect takes an
							// even number of intervals; e.g. [3, 1, 2] becomes [3, 1, 2, 2].
							float[] strokeStylePattern = item.GetStrokeStylePattern();
							for (int i = 0; i < strokeStylePattern.Length; i++)
							{
								strokeStylePattern[i] = (float)UnitConversion.UnitToPixel(strokeStylePattern[i], item.UnitType);
							}
							List<float> dashPattern = new List<float>(strokeStylePattern);
							if (dashPattern.Count % 2 != 0 && dashPattern.Count > 0)
							{
								dashPattern.Add(dashPattern[dashPattern.Count - 1]);
							}
							paint.StrokeCap = SkiaSharp.SKStrokeCap.Butt;
							paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(dashPattern.ToArray(), 0f);
						}
						else
						{
							// Any other non-solid style becomes dots: zero-length dashes with
							// round caps, repeating every twice the stroke thickness.
							paint.StrokeCap = SkiaSharp.SKStrokeCap.Round;
							paint.PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[2] { 0f, strokeThickness * 2f }, 0f);
						}
					}
					SkiaSharp.SKPath path = CreateRoundedRectPath(new SkiaSharp.SKRect(halfStroke, halfStroke, (float)width - halfStroke, (float)height - halfStroke), (float)topLeftRadius, (float)topRightRadius, (float)bottomLeftRadius, (float)bottomRightRadius);
					try
					{
						// Fill order is a hex colour first, then black when FillColor is Black,
						// then white unless rendering to an image; an image render with neither
						// gets no fill.
						if (!string.IsNullOrEmpty(item.FillColorHex))
						{
							paint.Style = SkiaSharp.SKPaintStyle.Fill;
							paint.Color = SkiaSharp.SKColor.Parse(item.FillColorHex);
							target.DrawPath(path, paint);
						}
						else if (item.FillColor == Neodynamic.SDK.Printing.Color.Black)
						{
							paint.Style = SkiaSharp.SKPaintStyle.Fill;
							paint.Color = SkiaSharp.SKColors.Black;
							target.DrawPath(path, paint);
						}
						else if (!item.RenderingToImage)
						{
							paint.Style = SkiaSharp.SKPaintStyle.Fill;
							paint.Color = SkiaSharp.SKColors.White;
							target.DrawPath(path, paint);
						}
						// The stroke is drawn after the fill so it lies on top; only a hex colour
						// or a Black StrokeColor produces one.
						if (!string.IsNullOrEmpty(item.StrokeColorHex))
						{
							paint.Style = SkiaSharp.SKPaintStyle.Stroke;
							paint.Color = SkiaSharp.SKColor.Parse(item.StrokeColorHex);
							target.DrawPath(path, paint);
						}
						else if (item.StrokeColor == Neodynamic.SDK.Printing.Color.Black)
						{
							paint.Style = SkiaSharp.SKPaintStyle.Stroke;
							paint.Color = SkiaSharp.SKColors.Black;
							target.DrawPath(path, paint);
						}
					}
					finally
					{
						path?.Dispose();
					}
				}
				finally
				{
					paint.Dispose();
				}
				// Pairs with the Save above; a canvas created here is disposed, while the bitmap
				// it drew into is returned.
				target.Restore();
				if (canvas == null)
				{
					target.Dispose();
				}
				return result;
			}
			throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783315)));
		}
		catch (Exception ex)
		{
			// saved shows that Save was reached, so the caller's canvas is restored only if its
			// transforms or clip may have been changed.
			if (canvas != null && saved)
			{
				canvas.Restore();
			}
			LastError = ex.Message;
			return null;
		}
	}

	/// <summary>
	/// Negative radii become zero, and all-zero radii give a plain rectangle. Otherwise each radius
	/// is capped at half the shorter side, e.g. 15 on a 40 by 20 rect becomes 10. The path then
	/// runs clockwise from the top-left, with a 90-degree arc at each corner whose radius is above
	/// zero.
	/// </summary>
	internal static SkiaSharp.SKPath CreateRoundedRectPath(SkiaSharp.SKRect rect, float topLeft, float topRight, float bottomLeft, float bottomRight)
	{
		if (topLeft < 0f)
		{
			topLeft = 0f;
		}
		if (topRight < 0f)
		{
			topRight = 0f;
		}
		if (bottomLeft < 0f)
		{
			bottomLeft = 0f;
		}
		if (bottomRight < 0f)
		{
			bottomRight = 0f;
		}
		if (topLeft == 0f && topRight == 0f && bottomLeft == 0f && bottomRight == 0f)
		{
			SkiaSharp.SKPath rectPath = new SkiaSharp.SKPath();
			rectPath.AddRect(rect, SkiaSharp.SKPathDirection.Clockwise);
			rectPath.Close();
			return rectPath;
		}
		float maxRadius = (float)(Math.Min(rect.Width, rect.Height) / 2.0);
		if (topLeft > maxRadius)
		{
			topLeft = maxRadius;
		}
		if (topRight > maxRadius)
		{
			topRight = maxRadius;
		}
		if (bottomLeft > maxRadius)
		{
			bottomLeft = maxRadius;
		}
		if (bottomRight > maxRadius)
		{
			bottomRight = maxRadius;
		}
		SkiaSharp.SKPath path = new SkiaSharp.SKPath();
		path.MoveTo(rect.Left, rect.Top + topLeft);
		if (topLeft > 0f)
		{
			path.ArcTo(new SkiaSharp.SKRect(rect.Left, rect.Top, rect.Left + topLeft * 2f, rect.Top + topLeft * 2f), 180f, 90f, false);
		}
		path.LineTo(rect.Right - topRight, rect.Top);
		if (topRight > 0f)
		{
			path.ArcTo(new SkiaSharp.SKRect(rect.Right - topRight * 2f, rect.Top, rect.Right, rect.Top + topRight * 2f), 270f, 90f, false);
		}
		path.LineTo(rect.Right, rect.Bottom - bottomRight);
		if (bottomRight > 0f)
		{
			path.ArcTo(new SkiaSharp.SKRect(rect.Right - bottomRight * 2f, rect.Bottom - bottomRight * 2f, rect.Right, rect.Bottom), 0f, 90f, false);
		}
		path.LineTo(rect.Left + bottomLeft, rect.Bottom);
		if (bottomLeft > 0f)
		{
			path.ArcTo(new SkiaSharp.SKRect(rect.Left, rect.Bottom - bottomLeft * 2f, rect.Left + bottomLeft * 2f, rect.Bottom), 90f, 90f, false);
		}
		path.Close();
		return path;
	}
}
