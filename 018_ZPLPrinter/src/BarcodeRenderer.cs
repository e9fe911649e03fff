/*
 * Measures and draws a BarcodeGenerator symbol on a SkiaSharp canvas. It draws bars and dots,
 * special marks such as MaxiCode rings, bearer boxes and ITF-14 marks, optional pattern and
 * watermark images, and the readable text on either side of the bars. MeasureBarcode predicts the
 * outer size from the bar canvas, margins, ExtendedWidth and measured text heights. DrawBarcode
 * repeats the same text-height rules when it translates the canvas and places each piece.
 * DrawBarcode stores the symbol in the barcode field, and the hexagon, EAN/UPC, ISBT and cross
 * helpers read that field, so they depend on DrawBarcode having run first.
 */
using System;
using System.Collections.Generic;

internal sealed class BarcodeRenderer
{
	/// <summary>
	/// Font source given to each WrappedTextLayout built here, both when MeasureText wraps text to
	/// a width and when DrawCaption draws non-justified text. It is read at the moment each layout
	/// is created.
	/// </summary>
	internal TypefaceCache Context;

	/// <summary>
	/// Symbol being drawn. DrawBarcode assigns it on entry, before its null check.
	/// CreateHexagonPath, the EAN/UPC and ISBT caption helpers and DrawSwissCross read it instead
	/// of taking the symbol as a parameter, and it keeps the last symbol passed in after
	/// DrawBarcode returns.
	/// </summary>
	private BarcodeGenerator barcode;

	/// <summary>
	/// Wraps MeasureText with inches on both sides: the width limit is multiplied by 96 before
	/// measuring and the resulting size is divided by 96. For example, a limit of 1.5 inches
	/// becomes 144 units, and a measured height of 24 units comes back as 0.25 inch. A limit of 0
	/// stays 0, so MeasureText measures one unwrapped line.
	/// </summary>
	internal SkiaSharp.SKSize MeasureTextInches(string text, SkiaSharp.SKTypeface typeface, float pointSize, bool antialias, float maxWidth)
	{
		SkiaSharp.SKSize size = MeasureText(text, typeface, pointSize, antialias, maxWidth * 96f);
		size.Width /= 96f;
		size.Height /= 96f;
		return size;
	}

	/// <summary>
	/// Returns a text size in units where 96 equal one inch. With a positive maxWidth,
	/// WrappedTextLayout lays out the text and the result is exactly maxWidth wide and as tall as
	/// the wrapped block, so long text grows taller instead of wider. Otherwise the width is the
	/// ink bounds of a single line and the height is the font's ascent plus descent, whatever the
	/// characters are.
	/// </summary>
	internal SkiaSharp.SKSize MeasureText(string text, SkiaSharp.SKTypeface typeface, float pointSize, bool antialias, float maxWidth)
	{
		SkiaSharp.SKSize result;
		using (SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint())
		{
			// Converts point size to inches (divide by 72) and then to the 96-per-inch scale: 12
			// points gives 12 / 72 × 96 = 16 units.
			paint.TextSize = PointsToInches(pointSize) * 96f;
			paint.IsAntialias = antialias;
			paint.Color = SkiaSharp.SKColors.Black;
			paint.Typeface = typeface;
			if (maxWidth > 0f)
			{
				using (WrappedTextLayout layout = new WrappedTextLayout())
				{
					layout.Fonts = Context;
					layout.GetRuns().Add(new TextRun(text));
					// Uses the same layout metrics as DrawCaption's wrapped path (a top margin of
					// 0.225 × text size, plus the paint's ascent and descent), so the measured
					// height matches a drawn wrapped caption. With the 16-unit example the top
					// margin is 3.6 units.
					layout.SetMarginTop(paint.TextSize * 0.225f);
					layout.SetAscent(global::FontMetricsHelper.GetAscentHeight(paint));
					layout.SetLineGap(global::FontMetricsHelper.GetDescentOffset(paint));
					int lineCount = 0;
					// The layout fills lineCount, but only the total height is used here.
					float height = layout.GetLayoutHeight(paint, maxWidth, out lineCount);
					result = new SkiaSharp.SKSize(maxWidth, height);
					return result;
				}
			}
			// Single-line branch. MeasureText with a bounds rectangle reports the glyphs' ink box,
			// so leading or trailing spaces add no width.
			paint.SubpixelText = true;
			SkiaSharp.SKRect bounds = default(SkiaSharp.SKRect);
			paint.MeasureText(text, ref bounds);
			result = new SkiaSharp.SKSize(bounds.Width, global::FontMetricsHelper.GetAscentHeight(paint) + global::FontMetricsHelper.GetDescentOffset(paint));
		}
		return result;
	}

	/// <summary>
	/// Divides by 72 points per inch, so 36 points is 0.5 inch. Callers then multiply by 96 or pass
	/// the result through UnitConverter.RoundToInt to get drawing units.
	/// </summary>
	private float PointsToInches(float points)
	{
		float value = points;
		return value / 72f;
	}

	/// <summary>
	/// Computes the outer size DrawBarcode will occupy for this symbol, multiplied by scale,
	/// without drawing anything. A null symbol, or one whose bar canvas has no bars, returns
	/// default(BarMetrics). The height adds up the bar area, the vertical margins, the text band
	/// before the bars with its gap, and the text band after the bars with its gap. These follow
	/// the same branch rules DrawBarcode uses to place the pieces, so a change to one has to be
	/// mirrored in the other.
	/// </summary>
	public BarMetrics MeasureBarcode(BarcodeGenerator symbol, float scale, SkiaSharp.SKSize targetSize)
	{
		BarMetrics result = default(BarMetrics);
		if (symbol != null && symbol.GetCanvas().GetBars().Count > 0)
		{
			BarMetrics size = symbol.GetCanvas().GetSize();
			float scaleY = 1f;
			// scaleY is the target height over the natural bar height (a 0.8 target over a natural
			// 0.5 gives 1.6). It is used only in the caption overhang check near the end, while
			// size takes the target dimensions.
			if (targetSize != SkiaSharp.SKSize.Empty)
			{
				scaleY = targetSize.Height / (float)size.GetHeight();
				size.SetWidth(targetSize.Width);
				size.SetHeight(targetSize.Height);
			}
			// Width is the bar width, plus ExtendedWidth on both sides, plus the left and right
			// margins converted by UnitConverter.ToBaseValue, all times scale. For example, width
			// 1.2, ExtendedWidth 0.1, margins totalling 0.2 and scale 2 add (1.2 + 0.2 + 0.2) × 2
			// = 3.2.
			result.SetWidth(result.GetWidth() + (size.GetWidth() + symbol.ExtendedWidth * 2d + global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetMargin().GetLeft() + symbol.GetMargin().GetRight())) * scale);
			result.SetHeight(result.GetHeight() + (size.GetHeight() + global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetMargin().GetTop() + symbol.GetMargin().GetBottom())) * scale);
			SkiaSharp.SKSize textArea = SkiaSharp.SKSize.Empty;
			// Width available to the text: the bar width, widened by ExtendedWidth when
			// GetCheckDigitVisible is true, already in scaled units. It is the wrapping limit for
			// both text measurements below, so wrapped text adds lines and therefore height.
			textArea.Width = (float)size.GetWidth() * scale;
			if (symbol.GetCheckDigitVisible())
			{
				textArea.Width += (float)symbol.ExtendedWidth * scale;
			}
			SkiaSharp.SKSize topTextSize = SkiaSharp.SKSize.Empty;
			SkiaSharp.SKSize captionSize = SkiaSharp.SKSize.Empty;
			// Two text blocks are measured: the GetData text in the caption typeface, and, when
			// GetShowCaption is set, the caption text in the main typeface. Each stays
			// SKSize.Empty when absent, and the later branches compare against Empty to know which
			// blocks exist.
			if (symbol.GetData() != null && symbol.GetData().Length > 0)
			{
				topTextSize = MeasureTextInches(symbol.GetData(), symbol.GetCaptionTypeface(), symbol.GetCaptionPointSize(), symbol.GetUseCustomPattern(), textArea.Width);
				topTextSize.Height *= scale;
				topTextSize.Width *= scale;
			}
			string text;
			// A custom text that is only whitespace counts as absent, and EncodedOutput is used
			// instead.
			if (symbol.GetCustomText() != null && symbol.GetCustomText().Trim() != string.Empty)
			{
				text = symbol.GetCustomText();
			}
			else
			{
				text = symbol.EncodedOutput;
			}
			if (symbol.GetShowCaption() && text != null && text.Length > 0)
			{
				captionSize = MeasureTextInches(text, symbol.GetTypeface(), symbol.GetTextPointSize(), symbol.GetUseCustomPattern(), textArea.Width);
				captionSize.Height *= scale;
				captionSize.Width *= scale;
			}
			// Height of text placed before the bars, chosen by placement names that begin with the
			// StringTable entry -1373936604. With only the data text, it counts when
			// GetCaptionPosition matches; with only the caption, when GetCaptionBelowPosition
			// matches. In the remaining case the caption height is used when
			// GetCaptionBelowPosition matches, and the data text height otherwise, without
			// checking GetCaptionPosition. When neither block exists this last branch adds zero.
			float textHeight = 0f;
			if (topTextSize != SkiaSharp.SKSize.Empty && captionSize == SkiaSharp.SKSize.Empty)
			{
				if (symbol.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
				{
					textHeight += topTextSize.Height;
				}
			}
			else if (topTextSize == SkiaSharp.SKSize.Empty && captionSize != SkiaSharp.SKSize.Empty)
			{
				if (symbol.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
				{
					textHeight += captionSize.Height;
				}
			}
			else
			{
				if (symbol.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
				{
					textHeight += captionSize.Height;
				}
				else
				{
					textHeight += topTextSize.Height;
				}
			}
			result.SetHeight(result.GetHeight() + textHeight);
			// A GetLeftMargin gap, converted and scaled, separates that text band from the bars,
			// but only when the band is not empty. DrawBarcode adds the same gap to its vertical
			// translation.
			if (textHeight > 0f)
			{
				result.SetHeight(result.GetHeight() + (float)global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetLeftMargin()) * scale);
			}
			// If any text block sits on the side whose names begin with the StringTable entry
			// -1373936176, GetTopMargin (converted and scaled) is added once as the gap between
			// the bars and that text. This mirrors the textLocation.Y shift in DrawBarcode.
			if ((topTextSize != SkiaSharp.SKSize.Empty && symbol.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936176))) || (captionSize != SkiaSharp.SKSize.Empty && symbol.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936176))))
			{
				result.SetHeight(result.GetHeight() + (float)global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetTopMargin()) * scale);
			}
			// Second band: the tallest text on the -1373936176 side. textHeight is reused here
			// after it has already been added to the result.
			textHeight = 0f;
			if (topTextSize != SkiaSharp.SKSize.Empty && symbol.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936176)))
			{
				textHeight = topTextSize.Height;
			}
			// For linear symbols with GetShowCaptionBelow set and no custom text, the caption's
			// vertical position comes from GetBarWidthRatio (see DrawEanUpcCaptionBelow), so only
			// the part reaching past GetCaptionOffset counts. With ratio 0.1, a sample height of
			// 0.15, offset 0.2 and both scales 1, captionBottom is 0.25 and 0.25 − 0.2 = 0.05 is
			// added. If the data text already set textHeight, the larger of the two is kept.
			if (captionSize != SkiaSharp.SKSize.Empty && symbol.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936176)) && symbol.GetShowCaptionBelow() && symbol.IsLinearSymbol && (symbol.GetCustomText() == null || symbol.GetCustomText().Trim() == string.Empty))
			{
				double captionBottom = (global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetBarWidthRatio()) * (double)scaleY + (double)MeasureTextInches(global::StringTable.Get(-1373932764), symbol.GetTypeface(), symbol.GetTextPointSize(), symbol.GetUseCustomPattern(), 0f).Height) * (double)scale;
				double captionOffset = global::UnitConverter.ToBaseValue(symbol.GetOutputOptions(), symbol.GetCaptionOffset()) * (double)scaleY * (double)scale;
				if (captionBottom > captionOffset)
				{
					if (textHeight > 0f)
					{
						textHeight = Math.Max(textHeight, (float)(captionBottom - captionOffset));
					}
					else
					{
						textHeight += (float)(captionBottom - captionOffset);
					}
				}
			}
			else if (captionSize != SkiaSharp.SKSize.Empty)
			{
				// Other captions on that side count with their full measured height.
				if (symbol.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936176)))
				{
					textHeight = Math.Max(textHeight, captionSize.Height);
				}
			}
			result.SetHeight(result.GetHeight() + textHeight);
		}
		return result;
	}

	/// <summary>
	/// Draws the symbol with the top-left corner of its margins at location; coordinates are in
	/// inches and become device pixels through dpi. The canvas is translated to the margin corner
	/// and the leading text is drawn. The canvas is then translated past ExtendedWidth and that
	/// text band, and scaled to targetSize for the bars and rings. The scale is undone before the
	/// bearer box, ITF-14 marks, images, cross and trailing text. Neither translation is undone
	/// before returning, so the canvas matrix stays shifted for the caller.
	/// </summary>
	public void DrawBarcode(BarcodeGenerator symbol, SkiaSharp.SKCanvas canvas, SkiaSharp.SKPoint location, SkiaSharp.SKSize targetSize, float dpi)
	{
		barcode = symbol;
		if (barcode != null && barcode.GetCanvas().GetBars().Count > 0 && canvas != null)
		{
			BarMetrics size = barcode.GetCanvas().GetSize();
			float scaleX = 1f;
			float scaleY = 1f;
			// scaleX and scaleY stretch the natural bar size to targetSize; a natural 1.0 × 0.5
			// drawn into 2.0 × 0.5 gives scaleX 2 and scaleY 1. size then holds the target, so
			// every later mark, text area and image uses the target dimensions.
			if (targetSize != SkiaSharp.SKSize.Empty)
			{
				scaleX = targetSize.Width / (float)size.GetWidth();
				scaleY = targetSize.Height / (float)size.GetHeight();
				size.SetWidth(targetSize.Width);
				size.SetHeight(targetSize.Height);
			}
			SkiaSharp.SKSize textArea = SkiaSharp.SKSize.Empty;
			textArea.Width = (float)size.GetWidth();
			if (barcode.GetCheckDigitVisible())
			{
				textArea.Width += (float)barcode.ExtendedWidth;
			}
			SkiaSharp.SKSize topTextSize = SkiaSharp.SKSize.Empty;
			SkiaSharp.SKSize captionSize = SkiaSharp.SKSize.Empty;
			using (SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint())
			{
				// Unlike in MeasureBarcode, these sizes are left unscaled. They serve as presence
				// flags and band heights, and the same whitespace-only custom text fallback to
				// EncodedOutput applies.
				if (barcode.GetData() != null && barcode.GetData().Length > 0)
				{
					topTextSize = MeasureTextInches(barcode.GetData(), barcode.GetCaptionTypeface(), barcode.GetCaptionPointSize(), barcode.GetUseCustomPattern(), textArea.Width);
				}
				string text;
				if (barcode.GetCustomText() != null && barcode.GetCustomText().Trim() != string.Empty)
				{
					text = barcode.GetCustomText();
				}
				else
				{
					text = barcode.EncodedOutput;
				}
				if (barcode.GetShowCaption() && text != null && text.Length > 0)
				{
					captionSize = MeasureTextInches(text, barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), textArea.Width);
				}
				SkiaSharp.SKPoint origin = location;
				// The margin corner is rounded to whole device pixels before translating, so every
				// later coordinate is relative to an origin on a pixel boundary.
				origin.X += (float)global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetMargin().GetLeft());
				origin.Y += (float)global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetMargin().GetTop());
				canvas.Translate(global::UnitConverter.RoundToInt(origin.X, dpi), global::UnitConverter.RoundToInt(origin.Y, dpi));
				float textOffset = 0f;
				SkiaSharp.SKPoint textLocation = SkiaSharp.SKPoint.Empty;
				// When the check digit is hidden, text starts ExtendedWidth to the right, over the
				// bars. When it is visible, text starts at the left edge and textOffset widens its
				// area by ExtendedWidth so it can cover the extended zone.
				if (!barcode.GetCheckDigitVisible())
				{
					textLocation.X += (float)barcode.ExtendedWidth;
				}
				else
				{
					textOffset = (float)barcode.ExtendedWidth;
				}
				// Text on the -1373936604 side is drawn now, before the second translation. Its
				// coordinates are relative to the margin corner, and it fills the band that the
				// next translation steps over.
				if (topTextSize != SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						DrawCaption(barcode.GetData(), canvas, paint, barcode.GetCaptionTypeface(), barcode.GetTextColor(), barcode.GetCaptionPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionPosition(), dpi, textArea, textLocation, textOffset, false, barcode.GetUseSeparator(), barcode.GetUseBorderLine());
					}
				}
				if (captionSize != SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						// ISBT 128 symbologies get DrawIsbtCaption's check-character layout, other
						// linear symbols get DrawEanUpcCaptionAbove, and the rest a plain
						// DrawCaption. That DrawCaption call passes GetForceChecksum and
						// GetUseWhitespace as its underline and strikeout flags.
						if (barcode.GetSymbology() == BarcodeSymbology.Isbt128 || barcode.GetSymbology() == BarcodeSymbology.Isbt128DataMatrix)
						{
							DrawIsbtCaption(canvas, paint, textLocation, textArea, textOffset, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), dpi);
						}
						else if (barcode.IsLinearSymbol)
						{
							DrawEanUpcCaptionAbove(canvas, paint, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), scaleX, scaleY, dpi);
						}
						else
						{
							DrawCaption(text, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, textArea, textLocation, textOffset, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
						}
					}
				}
				// Applies the same band-height rules as MeasureBarcode, unscaled. The result is
				// the vertical step from the margin corner down to the top of the bars.
				float textHeight = 0f;
				if (topTextSize != SkiaSharp.SKSize.Empty && captionSize == SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						textHeight += topTextSize.Height;
					}
				}
				else if (topTextSize == SkiaSharp.SKSize.Empty && captionSize != SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						textHeight += captionSize.Height;
					}
				}
				else
				{
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						textHeight += captionSize.Height;
					}
					else
					{
						textHeight += topTextSize.Height;
					}
				}
				// Second translation: moves the origin to the first bar, right by ExtendedWidth
				// and down by the leading text band plus the GetLeftMargin gap when that band
				// exists. From here on, x = −ExtendedWidth is the left edge of the extended zone,
				// which the bearer box and ITF-14 marks use.
				float offsetX = (float)barcode.ExtendedWidth;
				float offsetY = textHeight;
				if (textHeight > 0f)
				{
					offsetY += (float)global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetLeftMargin());
				}
				canvas.Translate(global::UnitConverter.RoundToInt(offsetX, dpi), global::UnitConverter.RoundToInt(offsetY, dpi));
				// The target scaling affects the DrawOnTop watermark, the bar loop and the
				// MaxiCode rings. It is reversed further down, before elements that compute
				// positions from size, which already holds the target dimensions.
				if (targetSize != SkiaSharp.SKSize.Empty)
				{
					canvas.Scale(scaleX, scaleY);
				}
				// A watermark whose GetCompression is DrawOnTop is painted before the bars, so the
				// bars cover it. DrawOnBottom is painted after the bars and marks, so it lies over
				// them.
				if (!string.IsNullOrEmpty(symbol.GetHeader()) && symbol.GetCompression() == ImagePlacement.DrawOnTop)
				{
					DrawWatermarkImage(canvas, symbol, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), dpi);
				}
				paint.IsAntialias = false;
				paint.IsStroke = false;
				// The shared paint fills bars with GetSpaceColor, with antialiasing off so bar
				// edges get no blended pixels.
				paint.Color = barcode.GetSpaceColor();
				SkiaSharp.SKBitmap patternBitmap = null;
				SkiaSharp.SKShader patternShader = null;
				// A non-empty GetHint is Base64-decoded into a bitmap and tiled in both directions
				// as the paint's shader, so rectangles drawn with the shared paint show that
				// pattern. Exceptions while building it are rethrown out of DrawBarcode. The
				// shader and bitmap are released after the ITF-14 marks.
				if (!string.IsNullOrEmpty(barcode.GetHint()))
				{
					try
					{
						patternBitmap = SkiaSharp.SKBitmap.Decode(Convert.FromBase64String(barcode.GetHint()));
						patternShader = SkiaSharp.SKShader.CreateBitmap(patternBitmap, SkiaSharp.SKShaderTileMode.Repeat, SkiaSharp.SKShaderTileMode.Repeat);
						paint.Shader = patternShader;
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
				// Each bar's position and size are stored in inches and multiplied by dpi, under
				// the scale set above. For example, x 0.25 at 203 dpi lands at 50.75 device units
				// before scaling.
				int barCount = barcode.GetCanvas().GetBars().Count;
				SkiaSharp.SKRect barRect = default(SkiaSharp.SKRect);
				for (int i = 0; i < barCount; i++)
				{
					Bar bar = barcode.GetCanvas().GetBars()[i];
					barRect.Left = (float)bar.GetX() * dpi;
					barRect.Top = (float)bar.GetY() * dpi;
					barRect.Right = barRect.Left + (float)bar.GetWidth() * dpi;
					barRect.Bottom = barRect.Top + (float)bar.GetHeight() * dpi;
					// The shape depends on the symbology. MaxiCode draws only filled cells, as
					// hexagons. DotCode draws only filled cells, as ovals or squares by
					// GetFrameStyle. Pharmacode2D bars with a nonzero color and all JABCode bars
					// use their own color. Everything else is a rectangle in the shared paint,
					// whether or not IsFilled is set.
					if (barcode.GetSymbology() == BarcodeSymbology.MaxiCode)
					{
						if (bar.IsFilled())
						{
							canvas.DrawPath(CreateHexagonPath(barRect, dpi), paint);
						}
					}
					else if (barcode.GetSymbology() == BarcodeSymbology.DotCode)
					{
						if (bar.IsFilled())
						{
							if (barcode.GetFrameStyle() == FrameStyle.Circle)
							{
								canvas.DrawOval(barRect, paint);
							}
							else
							{
								canvas.DrawRect(barRect, paint);
							}
						}
					}
					else if ((barcode.GetSymbology() == BarcodeSymbology.Pharmacode2D && bar.GetColor() > 0u) || barcode.GetSymbology() == BarcodeSymbology.JABCode)
					{
						// A separate paint carries the bar's own color, so the shared paint's
						// color and shader stay unchanged for later bars.
						using (SkiaSharp.SKPaint colorPaint = new SkiaSharp.SKPaint())
						{
							colorPaint.Style = SkiaSharp.SKPaintStyle.Fill;
							colorPaint.Color = new SkiaSharp.SKColor(bar.GetColor());
							canvas.DrawRect(barRect, colorPaint);
						}
					}
					else
					{
						canvas.DrawRect(barRect, paint);
					}
				}
				// Rings are centred on a point derived from the hexagon grid metrics. hexSlope is
				// half the width times sin 30°, a quarter of the width. With the default
				// 0.03464567 width, hexSlope is about 0.00866 and sideHeight is 0.040157482 − 2 ×
				// 0.00866 ≈ 0.02284. That gives centerY ≈ 8.5 × 0.04016 + 8 × 0.02284 ≈ 0.524 and
				// centerX = 14.5 × 0.03464567 ≈ 0.502.
				if (barcode.GetSymbology() == BarcodeSymbology.MaxiCode)
				{
					float hexWidth = 0.03464567f;
					float hexHeight = 0.040157482f;
					float hexSlope = hexWidth / 2f * (float)Math.Sin(Math.PI / 6.0);
					if (barcode.GetUseBearerBars())
					{
						// With GetUseBearerBars set, only exactly 200/203 or 300/305 dpi replace
						// these metrics; any other dpi keeps the defaults here. CreateHexagonPath
						// has its own, separate branches for the cell outlines.
						if (dpi == 200f || dpi == 203f)
						{
							hexWidth = 0.03444882f;
							hexHeight = 0.03937008f;
							hexSlope = 0.00984252f;
						}
						else if (dpi == 300f || dpi == 305f)
						{
							hexWidth = 0.032795276f;
							hexHeight = 0.03937008f;
							hexSlope = 0.00984252f;
						}
					}
					float sideHeight = hexHeight - 2f * hexSlope;
					float centerY = 8.5f * hexHeight + 8f * sideHeight;
					float centerX = 14.5f * hexWidth;
					// Rings are stroked with a width rounded to whole device pixels. The inflate
					// amount is exactly minus half that width, so each oval's stroke stays inside
					// its nominal box instead of straddling its edge.
					paint.IsStroke = true;
					paint.StrokeWidth = global::UnitConverter.RoundToInt(0.026377953588962555, dpi);
					SkiaSharp.SKSize ringInflate = new SkiaSharp.SKSize(-global::UnitConverter.RoundToInt(0.013188976794481277, dpi), -global::UnitConverter.RoundToInt(0.013188976794481277, dpi));
					// Each ring box starts at the centre minus an offset and is twice that offset
					// wide and tall, so the three ovals are concentric around (centerX, centerY).
					SkiaSharp.SKPoint ringOrigin = new SkiaSharp.SKPoint(global::UnitConverter.RoundToInt(centerX - 0.1523622f, dpi), global::UnitConverter.RoundToInt(centerY - 0.1523622f, dpi));
					SkiaSharp.SKRect ringRect = new SkiaSharp.SKRect(ringOrigin.X, ringOrigin.Y, ringOrigin.X + global::UnitConverter.RoundToInt(0.30472439527511597, dpi), ringOrigin.Y + global::UnitConverter.RoundToInt(0.30472439527511597, dpi));
					ringRect.Inflate(ringInflate);
					canvas.DrawOval(ringRect, paint);
					ringOrigin.X = global::UnitConverter.RoundToInt(centerX - 0.0996063f, dpi);
					ringOrigin.Y = global::UnitConverter.RoundToInt(centerY - 0.0996063f, dpi);
					ringRect = new SkiaSharp.SKRect(ringOrigin.X, ringOrigin.Y, ringOrigin.X + global::UnitConverter.RoundToInt(0.19921259582042694, dpi), ringOrigin.Y + global::UnitConverter.RoundToInt(0.19921259582042694, dpi));
					ringRect.Inflate(ringInflate);
					canvas.DrawOval(ringRect, paint);
					ringOrigin.X = global::UnitConverter.RoundToInt(centerX - 0.046456695f, dpi);
					ringOrigin.Y = global::UnitConverter.RoundToInt(centerY - 0.046456695f, dpi);
					ringRect = new SkiaSharp.SKRect(ringOrigin.X, ringOrigin.Y, ringOrigin.X + global::UnitConverter.RoundToInt(0.09291338920593262, dpi), ringOrigin.Y + global::UnitConverter.RoundToInt(0.09291338920593262, dpi));
					ringRect.Inflate(ringInflate);
					canvas.DrawOval(ringRect, paint);
				}
				// Undoes the target scaling, so the following elements are placed in unscaled
				// device coordinates using size, which already holds targetSize.
				if (targetSize != SkiaSharp.SKSize.Empty)
				{
					canvas.Scale(1f / scaleX, 1f / scaleY);
				}
				// HasAddOnSpacing adds a box stroked GetBearerBarWidth wide, converted and rounded
				// to pixels. Left, top and right edges move half a stroke inward so the centred
				// stroke lies inside the extended area starting at −ExtendedWidth. The bottom edge
				// sits one bearer width above the bar height, plus half a stroke. Square draws the
				// full rectangle, RectangleWithHorizontalLines draws only top and bottom lines
				// lengthened by half a stroke to reach the corners, and other values draw nothing.
				if (barcode.HasAddOnSpacing)
				{
					double bearerWidth = global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetBearerBarWidth());
					paint.IsAntialias = false;
					paint.IsStroke = true;
					paint.StrokeWidth = global::UnitConverter.RoundToInt(bearerWidth, dpi);
					float halfStroke = paint.StrokeWidth / 2f;
					SkiaSharp.SKRect bearerRect = new SkiaSharp.SKRect(halfStroke - global::UnitConverter.RoundToInt((float)barcode.ExtendedWidth, dpi), halfStroke, global::UnitConverter.RoundToInt((float)(size.GetWidth() + barcode.ExtendedWidth), dpi) - halfStroke, global::UnitConverter.RoundToInt((float)(size.GetHeight() - bearerWidth), dpi) + halfStroke);
					if (barcode.GetChecksumOption() == BorderStyle.Square)
					{
						canvas.DrawRect(bearerRect, paint);
					}
					else if (barcode.GetChecksumOption() == BorderStyle.RectangleWithHorizontalLines)
					{
						canvas.DrawLine(bearerRect.Left - halfStroke, bearerRect.Top, bearerRect.Right + halfStroke, bearerRect.Top, paint);
						canvas.DrawLine(bearerRect.Left - halfStroke, bearerRect.Bottom, bearerRect.Right + halfStroke, bearerRect.Bottom, paint);
					}
				}
				// ITF-14 marks are drawn when GetPrimaryBarcode or GetSecondaryBarcode is nonzero.
				// Each group is a guard block, a horizontal line and a second guard block, all
				// vertically centred on the bar height. With GetIsComposite, every dimension is
				// first snapped by UnitConverter.RoundToStep for the output options and dpi.
				if (barcode.GetSymbology() == BarcodeSymbology.Itf14 && (barcode.GetPrimaryBarcode() != 0 || barcode.GetSecondaryBarcode() != 0))
				{
					float guardOffset = 0.11811024f;
					if (barcode.GetIsComposite())
					{
						guardOffset = (float)global::UnitConverter.RoundToStep(guardOffset, barcode.GetOutputOptions(), dpi);
					}
					float guardWidth = 0.031496063f;
					if (barcode.GetIsComposite())
					{
						guardWidth = (float)global::UnitConverter.RoundToStep(guardWidth, barcode.GetOutputOptions(), dpi);
					}
					float guardHeight = 0.39370078f;
					if (barcode.GetIsComposite())
					{
						guardHeight = (float)global::UnitConverter.RoundToStep(guardHeight, barcode.GetOutputOptions(), dpi);
					}
					float lineHeight = 0.03937008f;
					if (barcode.GetIsComposite())
					{
						lineHeight = (float)global::UnitConverter.RoundToStep(lineHeight, barcode.GetOutputOptions(), dpi);
					}
					if (barcode.GetPrimaryBarcode() != 0)
					{
						// The value is divided by 10 and then by 25.4, turning tenths of a
						// millimetre into inches: 254 becomes 1 inch.
						float lineLength = (float)barcode.GetPrimaryBarcode() / 10f / 25.4f;
						if (barcode.GetIsComposite())
						{
							lineLength = (float)global::UnitConverter.RoundToStep(lineLength, barcode.GetOutputOptions(), dpi);
						}
						paint.IsStroke = false;
						paint.IsAntialias = false;
						// Left group: the first guard runs from guardOffset to guardOffset +
						// guardWidth, measured from the extended zone's left edge. The line of
						// lineLength follows, then a second guard. Each piece is centred
						// vertically: with bar height 1.0 and guard height 0.39370078, the guard
						// top is (1.0 − 0.3937) / 2 ≈ 0.303.
						SkiaSharp.SKRect markRect = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(guardOffset - (float)barcode.ExtendedWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d, dpi), global::UnitConverter.RoundToInt(guardOffset - (float)barcode.ExtendedWidth + guardWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d + guardHeight, dpi));
						canvas.DrawRect(markRect, paint);
						markRect = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(guardOffset + guardWidth - (float)barcode.ExtendedWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - lineHeight) / 2d, dpi), global::UnitConverter.RoundToInt(guardOffset + guardWidth - (float)barcode.ExtendedWidth + lineLength, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - lineHeight) / 2d + lineHeight, dpi));
						canvas.DrawRect(markRect, paint);
						markRect = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(guardOffset + guardWidth + lineLength - (float)barcode.ExtendedWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d, dpi), global::UnitConverter.RoundToInt(guardOffset + guardWidth + lineLength - (float)barcode.ExtendedWidth + guardWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d + guardHeight, dpi));
						canvas.DrawRect(markRect, paint);
					}
					if (barcode.GetSecondaryBarcode() != 0)
					{
						float lineLength2 = (float)barcode.GetSecondaryBarcode() / 10f / 25.4f;
						if (barcode.GetIsComposite())
						{
							lineLength2 = (float)global::UnitConverter.RoundToStep(lineLength2, barcode.GetOutputOptions(), dpi);
						}
						paint.IsStroke = false;
						paint.IsAntialias = false;
						// Right group mirrors the left one from the edge at size width +
						// ExtendedWidth − guardOffset, laying out guard, line of lineLength2 and
						// guard leftwards from there.
						SkiaSharp.SKRect markRect2 = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth * 2f - lineLength2, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d, dpi), global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth * 2f - lineLength2 + guardWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d + guardHeight, dpi));
						canvas.DrawRect(markRect2, paint);
						markRect2 = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth - lineLength2, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - lineHeight) / 2d, dpi), global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth - lineLength2 + lineLength2, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - lineHeight) / 2d + lineHeight, dpi));
						canvas.DrawRect(markRect2, paint);
						markRect2 = new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d, dpi), global::UnitConverter.RoundToInt(size.GetWidth() + (float)barcode.ExtendedWidth - guardOffset - guardWidth + guardWidth, dpi), global::UnitConverter.RoundToInt((size.GetHeight() - guardHeight) / 2d + guardHeight, dpi));
						canvas.DrawRect(markRect2, paint);
					}
				}
				// Clears the shader before releasing the shader and bitmap, so the shared paint no
				// longer refers to them when the remaining text is drawn.
				if (!string.IsNullOrEmpty(barcode.GetHint()))
				{
					paint.Shader = null;
					patternShader?.Dispose();
					patternBitmap?.Dispose();
				}
				paint.IsStroke = false;
				if (!string.IsNullOrEmpty(symbol.GetHeader()) && symbol.GetCompression() == ImagePlacement.DrawOnBottom)
				{
					DrawWatermarkImage(canvas, symbol, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), dpi);
				}
				// SwissQRCode gets the cross emblem centred on the bar area, drawn after the bars
				// so it covers them.
				if (barcode.GetSymbology() == BarcodeSymbology.SwissQRCode)
				{
					DrawSwissCross(canvas, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), dpi);
				}
				// Trailing text starts at the bar height, relative to the bar origin. With a
				// visible check digit it starts ExtendedWidth further left, to cover the extended
				// zone. The GetTopMargin gap is added when any block sits on the -1373936176 side,
				// matching MeasureBarcode.
				textLocation.X = 0f;
				if (barcode.GetCheckDigitVisible())
				{
					textLocation.X -= (float)barcode.ExtendedWidth;
				}
				textLocation.Y = (float)size.GetHeight();
				if ((topTextSize != SkiaSharp.SKSize.Empty && barcode.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936176))) || (captionSize != SkiaSharp.SKSize.Empty && barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936176))))
				{
					textLocation.Y += (float)global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetTopMargin());
				}
				// Data text on that side is truncated to fit. The caption follows the same
				// three-way symbology choice as the leading text, with DrawEanUpcCaptionBelow
				// computing its own positions from the bar canvas groups.
				if (topTextSize != SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionPosition().ToString().StartsWith(global::StringTable.Get(-1373936176)))
					{
						DrawCaption(barcode.GetData(), canvas, paint, barcode.GetCaptionTypeface(), barcode.GetTextColor(), barcode.GetCaptionPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionPosition(), dpi, textArea, textLocation, textOffset, true, barcode.GetUseSeparator(), barcode.GetUseBorderLine());
					}
				}
				if (captionSize != SkiaSharp.SKSize.Empty)
				{
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936176)))
					{
						if (barcode.GetSymbology() == BarcodeSymbology.Isbt128 || barcode.GetSymbology() == BarcodeSymbology.Isbt128DataMatrix)
						{
							DrawIsbtCaption(canvas, paint, textLocation, textArea, textOffset, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), dpi);
						}
						else if (barcode.IsLinearSymbol)
						{
							DrawEanUpcCaptionBelow(canvas, paint, new SkiaSharp.SKSize((float)size.GetWidth(), (float)size.GetHeight()), scaleX, scaleY, dpi);
						}
						else
						{
							DrawCaption(text, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, textArea, textLocation, textOffset, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the outline of one filled MaxiCode cell whose device-pixel box is cell. With
	/// GetUseBearerBars at exactly 300/305 or 200/203 dpi it returns a fixed eight-point outline in
	/// whole pixels, offset from the cell's rounded corner. Otherwise it picks size constants by
	/// whether bearer bars are on and by dpi below 200, and traces a six-point hexagon, each corner
	/// rounded through UnitConverter.RoundToInt. Each call returns a new SKPath.
	/// </summary>
	private SkiaSharp.SKPath CreateHexagonPath(SkiaSharp.SKRect cell, float dpi)
	{
		float hexWidth = 0.03464567f;
		float hexHeight = 0.040157482f;
		float offsetX = 0f;
		float offsetY = 0f;
		if (barcode.GetUseBearerBars())
		{
			if (dpi == 300f || dpi == 305f)
			{
				// The 300/305 outline spans 1 to 10 pixels across and 1 to 11 down from the
				// rounded corner. MidpointRounding.AwayFromZero turns a corner at 12.5 into 13.
				SkiaSharp.SKPath path = new SkiaSharp.SKPath();
				path.MoveTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 4f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 1f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 6f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 1f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 10f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 4f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 10f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 8f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 6f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 11f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 4f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 11f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 1f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 8f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 1f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 4f);
				path.Close();
				return path;
			}
			// The 200/203 outline spans 1 to 7 pixels across and 1 to 8 down.
			if (dpi == 200f || dpi == 203f)
			{
				SkiaSharp.SKPath path = new SkiaSharp.SKPath();
				path.MoveTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 3f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 1f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 4f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 1f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 7f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 4f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 7f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 5f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 4f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 8f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 3f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 8f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 1f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 6f);
				path.LineTo((float)Math.Round(cell.Left, 0, MidpointRounding.AwayFromZero) + 1f, (float)Math.Round(cell.Top, 0, MidpointRounding.AwayFromZero) + 3f);
				path.Close();
				return path;
			}
			// Other bearer-bar resolutions use smaller cells shifted inside the box by an offset,
			// with one set of constants below 200 dpi and another for everything else.
			if (dpi < 200f)
			{
				hexWidth = 0.029527562f;
				hexHeight = 0.034448817f;
				offsetX = 0.0049212603f;
				offsetY = 0.00492126f;
			}
			else
			{
				hexWidth = 0.029515749f;
				hexHeight = 0.0328084f;
				offsetX = 0.0032795276f;
				offsetY = 0.0032808399f;
			}
		}
		// slope is a quarter of the width, since sin 30° is 0.5, and sideHeight is the height left
		// for the vertical sides. The default width 0.03464567 gives a slope of about 0.00866 and
		// a side of about 0.02284 inch.
		float slope = hexWidth / 2f * (float)Math.Sin(Math.PI / 6.0);
		float sideHeight = hexHeight - 2f * slope;
		SkiaSharp.SKPath hexagon = new SkiaSharp.SKPath();
		// Vertices run clockwise from the top middle: top, upper right, lower right, bottom
		// middle, lower left, upper left, each offset from the cell's top-left corner.
		hexagon.MoveTo(cell.Left + global::UnitConverter.RoundToInt(offsetX + hexWidth / 2f, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY, dpi));
		hexagon.LineTo(cell.Left + global::UnitConverter.RoundToInt(offsetX + hexWidth, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY + slope, dpi));
		hexagon.LineTo(cell.Left + global::UnitConverter.RoundToInt(offsetX + hexWidth, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY + sideHeight + slope, dpi));
		hexagon.LineTo(cell.Left + global::UnitConverter.RoundToInt(offsetX + hexWidth / 2f, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY + sideHeight + 2f * slope, dpi));
		hexagon.LineTo(cell.Left + global::UnitConverter.RoundToInt(offsetX, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY + sideHeight + slope, dpi));
		hexagon.LineTo(cell.Left + global::UnitConverter.RoundToInt(offsetX, dpi), cell.Top + global::UnitConverter.RoundToInt(offsetY + slope, dpi));
		hexagon.Close();
		return hexagon;
	}

	/// <summary>
	/// Returns the longest prefix of text whose ink width at textSize fits within maxWidth. Each
	/// recursive call removes one character and measures again, so a string n characters too long
	/// costs n measurements and n levels of recursion. If even one character is too wide, the
	/// result is empty. textSize and maxWidth are in device pixels.
	/// </summary>
	private string FitText(string text, bool antialias, SkiaSharp.SKTypeface typeface, float textSize, float maxWidth)
	{
		string result;
		using (SkiaSharp.SKPaint paint = new SkiaSharp.SKPaint())
		{
			paint.SubpixelText = true;
			paint.IsAntialias = antialias;
			paint.Color = SkiaSharp.SKColors.Black;
			paint.Typeface = typeface;
			paint.TextSize = textSize;
			SkiaSharp.SKRect bounds = default(SkiaSharp.SKRect);
			paint.MeasureText(text, ref bounds);
			if (bounds.Width <= maxWidth)
			{
				result = text;
			}
			else if (text.Length == 1)
			{
				result = string.Empty;
			}
			else
			{
				result = FitText(text.Substring(0, text.Length - 1), antialias, typeface, textSize, maxWidth);
			}
		}
		return result;
	}

	/// <summary>
	/// Draws one block of text at location inside area, both in inches, converting to device pixels
	/// with UnitConverter.RoundToInt. It leaves the shared paint's antialias, color, typeface, text
	/// size and SubpixelText set for the caller, and later code reads font metrics from that paint.
	/// Placement names containing the StringTable entry -1373936164 go to DrawJustifiedText; all
	/// others go to a WrappedTextLayout. The underline and strikeout flags are passed through to
	/// the chosen renderer.
	/// </summary>
	private void DrawCaption(string text, SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, SkiaSharp.SKTypeface typeface, SkiaSharp.SKColor color, float pointSize, bool antialias, CaptionPlacement placement, float dpi, SkiaSharp.SKSize area, SkiaSharp.SKPoint location, float extraWidth, bool truncate, bool underline, bool strikeout)
	{
		// Any exception while drawing is caught and discarded, so that block is skipped and the
		// caller carries on with its next step.
		try
		{
			paint.IsAntialias = antialias;
			paint.Color = color;
			paint.Typeface = typeface;
			// Point size becomes inches and then pixels: 10 points at 203 dpi is 0.139 × 203 ≈ 28
			// pixels.
			paint.TextSize = global::UnitConverter.RoundToInt(pointSize / 72f, dpi);
			string visibleText = text;
			// The truncation limit is the area width plus extraWidth, the same width later given
			// to the renderer.
			if (truncate)
			{
				visibleText = FitText(text, antialias, typeface, global::UnitConverter.RoundToInt(pointSize / 72f, dpi), global::UnitConverter.RoundToInt(area.Width + extraWidth, dpi));
			}
			if (visibleText.Length <= 0)
			{
				return;
			}
			// Shortened text ends in the StringTable entry -1373931247: the last kept character is
			// replaced by that entry, or the whole text becomes the entry when only one character
			// fit. For example, 123456789 cut to 123456 is drawn as 12345 followed by the entry.
			if (visibleText != text)
			{
				visibleText = ((visibleText.Length != 1) ? (visibleText.Substring(0, visibleText.Length - 1) + global::StringTable.Get(-1373931247)) : global::StringTable.Get(-1373931247));
			}
			paint.SubpixelText = true;
			if (placement.ToString().Contains(global::StringTable.Get(-1373936164)))
			{
				DrawJustifiedText(canvas, paint, visibleText, new SkiaSharp.SKPoint(global::UnitConverter.RoundToInt(location.X, dpi), global::UnitConverter.RoundToInt(location.Y, dpi)), new SkiaSharp.SKSize(global::UnitConverter.RoundToInt(area.Width + extraWidth, dpi), global::UnitConverter.RoundToInt(area.Height, dpi)), underline, strikeout);
			}
			else
			{
				using (WrappedTextLayout layout = new WrappedTextLayout())
				{
					layout.Fonts = Context;
					// Bold and italic flags for the run come from comparing typeface.FontStyle
					// with the bold, italic and bold-italic styles.
					layout.GetRuns().Add(new TextRun(visibleText, typeface.FontStyle == SkiaSharp.SKFontStyle.Bold || typeface.FontStyle == SkiaSharp.SKFontStyle.BoldItalic, typeface.FontStyle == SkiaSharp.SKFontStyle.Italic || typeface.FontStyle == SkiaSharp.SKFontStyle.BoldItalic, underline, strikeout));
					// Uses the same metrics as MeasureText's wrapped branch, keeping measured and
					// drawn heights in step.
					layout.SetMarginTop(paint.TextSize * 0.225f);
					layout.SetAscent(global::FontMetricsHelper.GetAscentHeight(paint));
					layout.SetLineGap(global::FontMetricsHelper.GetDescentOffset(paint));
					// Sets alignment 0, 2 or 1 when the placement name contains the StringTable
					// entries -1373936178, -1373936139 or -1373936159 respectively, checked in
					// that order. A name containing none of them keeps the layout's default
					// alignment.
					if (placement.ToString().Contains(global::StringTable.Get(-1373936178)))
					{
						layout.SetAlignment(0);
					}
					else if (placement.ToString().Contains(global::StringTable.Get(-1373936139)))
					{
						layout.SetAlignment(2);
					}
					else if (placement.ToString().Contains(global::StringTable.Get(-1373936159)))
					{
						layout.SetAlignment(1);
					}
					// The baseline is the rounded area top plus the layout's ascent, so location.Y
					// is the top of the text, not its baseline.
					layout.DrawWrappedText(canvas, paint, global::UnitConverter.RoundToInt(location.X, dpi), global::UnitConverter.RoundToInt(location.Y, dpi) + layout.GetAscent(), global::UnitConverter.RoundToInt(area.Width + extraWidth, dpi));
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Draws EAN, JAN, ISBN, ISMN, ISSN and UPC digit groups in the band after the bars, plus
	/// optional markers and the supplement text. It runs after DrawBarcode's second translation and
	/// after the scale is undone, so x = 0 is the first bar and scaleX and scaleY are applied by
	/// hand. Each group is cut from EncodedOutput at fixed offsets. A shorter EncodedOutput throws,
	/// and the catch at the end silently skips every later group.
	/// </summary>
	private void DrawEanUpcCaptionBelow(SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, SkiaSharp.SKSize barSize, float scaleX, float scaleY, float dpi)
	{
		try
		{
			SkiaSharp.SKSize markerSize;
			// The StringTable entry -1373936238 is measured only when GetSuppressTerminator is
			// set; its height later sizes the marker box beside the supplement.
			if (barcode.GetSuppressTerminator())
			{
				markerSize = MeasureTextInches(global::StringTable.Get(-1373936238), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
			}
			else
			{
				markerSize = SkiaSharp.SKSize.Empty;
			}
			// The digits' vertical position comes from GetBarWidthRatio. For composite variants it
			// comes instead from the canvas height converted with ConvertValue, shortened by how
			// far GetCaptionOffset exceeds GetBarWidthRatio when GetShowCaptionBelow is on. For
			// example, height 1.0, offset 0.6 and ratio 0.5 give 0.9.
			double barHeight = barcode.GetBarWidthRatio();
			if (barcode.GetSymbology() == BarcodeSymbology.Ean13CCA || barcode.GetSymbology() == BarcodeSymbology.Ean13CCB || barcode.GetSymbology() == BarcodeSymbology.Ean8CCA || barcode.GetSymbology() == BarcodeSymbology.Ean8CCB || barcode.GetSymbology() == BarcodeSymbology.UpcACCA || barcode.GetSymbology() == BarcodeSymbology.UpcACCB || barcode.GetSymbology() == BarcodeSymbology.UpcECCA || barcode.GetSymbology() == BarcodeSymbology.UpcECCB)
			{
				BarMetrics metrics = barcode.GetCanvas().GetSize();
				barHeight = global::UnitConverter.ConvertValue(LengthUnit.Inch, metrics.GetHeight(), barcode.GetOutputOptions());
				if (barcode.GetShowCaptionBelow())
				{
					double captionOffset = barcode.GetCaptionOffset();
					if (captionOffset - barcode.GetBarWidthRatio() > 0.0)
					{
						barHeight = barHeight - (captionOffset - barcode.GetBarWidthRatio());
					}
				}
			}
			// Digits start at that height times scaleY, plus the GetTopMargin gap. Each box is as
			// tall as the sample StringTable entry -1373932764.
			SkiaSharp.SKPoint location = new SkiaSharp.SKPoint(0f, (float)(global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barHeight) * scaleY + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetTopMargin())));
			SkiaSharp.SKSize digitSize = MeasureTextInches(global::StringTable.Get(-1373932764), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
			SkiaSharp.SKSize box = new SkiaSharp.SKSize(0f, digitSize.Height);
			// EAN-8 family: characters 0–3 go in the left group and 4–7 in the right, so
			// EncodedOutput needs at least 8 characters.
			if (barcode.GetSymbology() == BarcodeSymbology.Ean8 || barcode.GetSymbology() == BarcodeSymbology.Jan8 || barcode.GetSymbology() == BarcodeSymbology.EanVelocity || barcode.GetSymbology() == BarcodeSymbology.Ean8CCA || barcode.GetSymbology() == BarcodeSymbology.Ean8CCB)
			{
				// Each group box starts one module width after its group start on the bar canvas.
				// It is two module widths narrower than the left group and three narrower than the
				// right group, all times scaleX, and DrawCaption truncates anything wider.
				location.X = (float)(barcode.GetCanvas().GetLeftGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetLeftGroupEnd() - barcode.GetCanvas().GetLeftGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 2.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(0, 4), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetRightGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetRightGroupEnd() - barcode.GetCanvas().GetRightGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 3.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(4, 4), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				// With GetSuppressTerminator, the StringTable entry -1373936230 goes in the
				// ExtendedWidth zone left of the bars. The -1373936238 entry goes after the symbol
				// end only when there is no supplement; otherwise the supplement branch below
				// places its own marker.
				if (barcode.GetSuppressTerminator())
				{
					location.X = 0f - (float)barcode.ExtendedWidth;
					box.Width = (float)barcode.ExtendedWidth;
					DrawCaption(global::StringTable.Get(-1373936230), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, box, location, 0f, true, false, false);
					if (barcode.GetSupplement() == SupplementMode.None)
					{
						location.X = (float)(barcode.GetCanvas().GetSymbolEnd() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
						box.Width = (float)barcode.ExtendedWidth;
						DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, false, false);
					}
				}
			}
			else if (barcode.GetSymbology() == BarcodeSymbology.Ean13 || barcode.GetSymbology() == BarcodeSymbology.Jan13 || barcode.GetSymbology() == BarcodeSymbology.Ean99 || barcode.GetSymbology() == BarcodeSymbology.Isbn || barcode.GetSymbology() == BarcodeSymbology.Ismn || barcode.GetSymbology() == BarcodeSymbology.Issn || barcode.GetSymbology() == BarcodeSymbology.Ean13CCA || barcode.GetSymbology() == BarcodeSymbology.Ean13CCB)
			{
				// EAN-13 family: character 0 sits left of the bars, its box ending one module
				// width before x = 0. Characters 1–6 and 7–12 fill the two groups, so at least 13
				// characters are needed.
				location.X = (float)(0f - (float)barcode.ExtendedWidth - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()));
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(barcode.EncodedOutput.Substring(0, 1), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetLeftGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetLeftGroupEnd() - barcode.GetCanvas().GetLeftGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 2.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(1, 6), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetRightGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetRightGroupEnd() - barcode.GetCanvas().GetRightGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 3.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(7, 6), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				if (barcode.GetSuppressTerminator() && barcode.GetSupplement() == SupplementMode.None && barcode.GetSupplement() == SupplementMode.None)
				{
					location.X = (float)(barcode.GetCanvas().GetSymbolEnd() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
					box.Width = (float)barcode.ExtendedWidth;
					DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, false, false);
				}
			}
			else if (barcode.GetSymbology() == BarcodeSymbology.UpcA || barcode.GetSymbology() == BarcodeSymbology.UpcACCA || barcode.GetSymbology() == BarcodeSymbology.UpcACCB)
			{
				// UPC-A: character 0 goes in the left zone, 1–5 and 6–10 in the groups, and
				// character 11 after the symbol end. The right group box is four module widths
				// narrower instead of three.
				location.X = 0f - (float)barcode.ExtendedWidth;
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(barcode.EncodedOutput.Substring(0, 1), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetLeftGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetLeftGroupEnd() - barcode.GetCanvas().GetLeftGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 2.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(1, 5), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetRightGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetRightGroupEnd() - barcode.GetCanvas().GetRightGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 4.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(6, 5), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetSymbolEnd() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(barcode.EncodedOutput.Substring(11, 1), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			}
			else if (barcode.GetSymbology() == BarcodeSymbology.UpcE || barcode.GetSymbology() == BarcodeSymbology.UpcECCA || barcode.GetSymbology() == BarcodeSymbology.UpcECCB)
			{
				// UPC-E: character 0 goes on the left, characters 1–6 form one block from the left
				// group start to the right group end, and character 7 goes after the symbol end.
				location.X = 0f - (float)barcode.ExtendedWidth;
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(barcode.EncodedOutput.Substring(0, 1), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetLeftGroupStart() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)(barcode.GetCanvas().GetRightGroupEnd() - barcode.GetCanvas().GetLeftGroupStart() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth()) * 2.0) * scaleX;
				DrawCaption(barcode.EncodedOutput.Substring(1, 6), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				location.X = (float)(barcode.GetCanvas().GetSymbolEnd() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetModuleWidth())) * scaleX;
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(barcode.EncodedOutput.Substring(7, 1), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			}
			// For composite variants the supplement and its marker move down by the canvas height
			// minus the larger of GetCaptionOffset (when GetShowCaptionBelow is set) and
			// GetBarWidthRatio, converted by ToBaseValue. Height 1.0 with a converted maximum of
			// 0.6 gives 0.4. Other symbologies keep 0.
			double compositeOffset = 0.0;
			if (barcode.GetSymbology() == BarcodeSymbology.Ean13CCA || barcode.GetSymbology() == BarcodeSymbology.Ean13CCB || barcode.GetSymbology() == BarcodeSymbology.Ean8CCA || barcode.GetSymbology() == BarcodeSymbology.Ean8CCB || barcode.GetSymbology() == BarcodeSymbology.UpcACCA || barcode.GetSymbology() == BarcodeSymbology.UpcACCB || barcode.GetSymbology() == BarcodeSymbology.UpcECCA || barcode.GetSymbology() == BarcodeSymbology.UpcECCB)
			{
				BarMetrics metrics2 = barcode.GetCanvas().GetSize();
				compositeOffset = (double)metrics2.GetHeight() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), Math.Max(barcode.GetShowCaptionBelow() ? barcode.GetCaptionOffset() : 0.0, barcode.GetBarWidthRatio()));
			}
			// The supplement marker is drawn AboveRight at barSize's right end when terminators
			// are suppressed and a nonzero supplement value is set.
			if (barcode.GetSuppressTerminator() && barcode.GetSupplement() != 0)
			{
				location.X = barSize.Width;
				// The text line is GetExtraSpacing minus GetLeftMargin, converted, plus
				// compositeOffset. The paint's ascent, at the size left by the previous
				// DrawCaption, is converted to inches and subtracted, offsetting the ascent
				// DrawCaption adds when it computes the baseline.
				location.Y = (float)(global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), (double)barcode.GetExtraSpacing() - (double)barcode.GetLeftMargin()) + compositeOffset) - global::FontMetricsHelper.GetAscentHeight(paint) / dpi;
				box.Width = (float)barcode.ExtendedWidth;
				box.Height = markerSize.Height;
				DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.AboveRight, dpi, box, location, 0f, true, false, false);
			}
			// Supplement text starts GetEdgeWidth after the symbol end and may use the rest of
			// barSize's width. Its box is as tall as the measured supplement text.
			if (barcode.GetSupplement() != 0)
			{
				SkiaSharp.SKSize supplementSize = MeasureTextInches(barcode.GetSupplementText(), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
				location.X = (float)(barcode.GetCanvas().GetSymbolEnd() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetEdgeWidth())) * scaleX;
				location.Y = (float)(global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), (double)barcode.GetExtraSpacing() - (double)barcode.GetLeftMargin()) + compositeOffset) - global::FontMetricsHelper.GetAscentHeight(paint) / dpi;
				box.Width = barSize.Width - location.X;
				box.Height = supplementSize.Height;
				DrawCaption(barcode.GetSupplementText(), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Counterpart of DrawEanUpcCaptionBelow for text before the bars. DrawBarcode calls it before
	/// the second translation and before scaling, so x = 0 is the extended zone's left edge and
	/// bar-canvas positions get ExtendedWidth added. The whole EncodedOutput is drawn as one
	/// caption rather than digit groups. Markers and supplement follow the below version's rules,
	/// except that the ascent is not subtracted from the supplement line.
	/// </summary>
	private void DrawEanUpcCaptionAbove(SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, SkiaSharp.SKSize barSize, float scaleX, float scaleY, float dpi)
	{
		try
		{
			SkiaSharp.SKSize markerSize;
			if (barcode.GetSuppressTerminator())
			{
				markerSize = MeasureTextInches(global::StringTable.Get(-1373936238), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
			}
			else
			{
				markerSize = SkiaSharp.SKSize.Empty;
			}
			SkiaSharp.SKPoint location = SkiaSharp.SKPoint.Empty;
			SkiaSharp.SKSize digitSize = MeasureTextInches(global::StringTable.Get(-1373932764), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
			SkiaSharp.SKSize box = new SkiaSharp.SKSize(0f, digitSize.Height);
			// One caption starting at ExtendedWidth, above the first bar, and as wide as the
			// symbol end times scaleX.
			location.X = (float)barcode.ExtendedWidth;
			box.Width = (float)barcode.GetCanvas().GetSymbolEnd() * scaleX;
			DrawCaption(barcode.EncodedOutput, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			// EAN-8 family with suppressed terminators: the left marker goes at x = 0 inside the
			// extended zone, and the right marker goes after the symbol end when there is no
			// supplement.
			if (barcode.GetSymbology() == BarcodeSymbology.Ean8 || barcode.GetSymbology() == BarcodeSymbology.Jan8 || barcode.GetSymbology() == BarcodeSymbology.EanVelocity || barcode.GetSymbology() == BarcodeSymbology.Ean8CCA || barcode.GetSymbology() == BarcodeSymbology.Ean8CCB)
			{
				if (barcode.GetSuppressTerminator())
				{
					location.X = 0f;
					box.Width = (float)barcode.ExtendedWidth;
					DrawCaption(global::StringTable.Get(-1373936230), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, box, location, 0f, true, false, false);
					if (barcode.GetSupplement() == SupplementMode.None)
					{
						location.X = (float)(barcode.GetCanvas().GetSymbolEnd() + barcode.ExtendedWidth) * scaleX;
						box.Width = (float)barcode.ExtendedWidth;
						DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, false, false);
					}
				}
			}
			else if ((barcode.GetSymbology() == BarcodeSymbology.Ean13 || barcode.GetSymbology() == BarcodeSymbology.Jan13 || barcode.GetSymbology() == BarcodeSymbology.Ean99 || barcode.GetSymbology() == BarcodeSymbology.Isbn || barcode.GetSymbology() == BarcodeSymbology.Ismn || barcode.GetSymbology() == BarcodeSymbology.Issn || barcode.GetSymbology() == BarcodeSymbology.UpcA || barcode.GetSymbology() == BarcodeSymbology.UpcE || barcode.GetSymbology() == BarcodeSymbology.Ean13CCA || barcode.GetSymbology() == BarcodeSymbology.Ean13CCB) && barcode.GetSymbology() != BarcodeSymbology.UpcA && barcode.GetSymbology() != BarcodeSymbology.UpcE && barcode.GetSuppressTerminator() && barcode.GetSupplement() == SupplementMode.None && barcode.GetSupplement() == SupplementMode.None)
			{
				// The right marker goes after the symbol end, shifted by ExtendedWidth for this
				// method's origin.
				location.X = (float)(barcode.GetCanvas().GetSymbolEnd() + barcode.ExtendedWidth) * scaleX;
				box.Width = (float)barcode.ExtendedWidth;
				DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowRight, dpi, box, location, 0f, true, false, false);
			}
			double compositeOffset = 0.0;
			if (barcode.GetSymbology() == BarcodeSymbology.Ean13CCA || barcode.GetSymbology() == BarcodeSymbology.Ean13CCB || barcode.GetSymbology() == BarcodeSymbology.Ean8CCA || barcode.GetSymbology() == BarcodeSymbology.Ean8CCB || barcode.GetSymbology() == BarcodeSymbology.UpcACCA || barcode.GetSymbology() == BarcodeSymbology.UpcACCB || barcode.GetSymbology() == BarcodeSymbology.UpcECCA || barcode.GetSymbology() == BarcodeSymbology.UpcECCB)
			{
				BarMetrics metrics = barcode.GetCanvas().GetSize();
				compositeOffset = (double)metrics.GetHeight() - global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), Math.Max(barcode.GetShowCaptionBelow() ? barcode.GetCaptionOffset() : 0.0, barcode.GetBarWidthRatio()));
			}
			if (barcode.GetSuppressTerminator() && barcode.GetSupplement() != 0)
			{
				// Marker and supplement positions add ExtendedWidth because the origin is still at
				// the extended zone's left edge.
				location.X = barSize.Width + (float)barcode.ExtendedWidth;
				location.Y = (float)(global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), (double)barcode.GetExtraSpacing() - (double)barcode.GetLeftMargin()) + compositeOffset);
				box.Width = (float)barcode.ExtendedWidth;
				box.Height = markerSize.Height;
				DrawCaption(global::StringTable.Get(-1373936238), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.AboveRight, dpi, box, location, 0f, true, false, false);
			}
			if (barcode.GetSupplement() != 0)
			{
				SkiaSharp.SKSize supplementSize = MeasureTextInches(barcode.GetSupplementText(), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
				location.X = (float)(barcode.GetCanvas().GetSymbolEnd() + global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), barcode.GetEdgeWidth()) + barcode.ExtendedWidth) * scaleX;
				location.Y = (float)(global::UnitConverter.ToBaseValue(barcode.GetOutputOptions(), (double)barcode.GetExtraSpacing() - (double)barcode.GetLeftMargin()) + compositeOffset);
				box.Width = barSize.Width - location.X + (float)barcode.ExtendedWidth;
				box.Height = supplementSize.Height;
				DrawCaption(barcode.GetSupplementText(), canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), barcode.GetCaptionBelowPosition(), dpi, box, location, 0f, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Draws the ISBT 128 caption, with a rectangle around its check character when one applies,
	/// and returns at once for other symbologies. location and textArea come from DrawBarcode in
	/// inches. Font metrics read from paint reflect the size the previous DrawCaption left on it.
	/// Exceptions are caught and discarded.
	/// </summary>
	private void DrawIsbtCaption(SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, SkiaSharp.SKPoint location, SkiaSharp.SKSize textArea, float textOffset, SkiaSharp.SKSize barSize, float dpi)
	{
		try
		{
			if (barcode.GetSymbology() != BarcodeSymbology.Isbt128 && barcode.GetSymbology() != BarcodeSymbology.Isbt128DataMatrix)
			{
				return;
			}
			CaptionPlacement placement = barcode.GetCaptionBelowPosition();
			SkiaSharp.SKSize textSize = MeasureTextInches(barcode.EncodedOutput, barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
			// Whether a check character is boxed comes from CheckDigitEntry.CheckDigitFlags,
			// indexed by the integer value of GetTextAlignment. An index outside the table throws,
			// and the catch leaves nothing drawn.
			bool hasCheckCharacter = CheckDigitEntry.CheckDigitFlags[(int)barcode.GetTextAlignment()];
			string checkText = string.Empty;
			SkiaSharp.SKSize checkSize = SkiaSharp.SKSize.Empty;
			if (hasCheckCharacter)
			{
				// The check character is the last character of EncodedOutput. Its box height drops
				// the paint's descent, converted from pixels to inches.
				checkText = barcode.EncodedOutput.Substring(barcode.EncodedOutput.Length - 1, 1);
				checkSize = MeasureTextInches(checkText, barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
				checkSize.Height -= Math.Abs(paint.FontMetrics.Descent) / dpi;
			}
			// With FormatKind.Auto the full text is not drawn in one piece. A placement ending
			// with the StringTable entry -1373936164 is remapped to AboveCenter or BelowCenter by
			// the -1373936604 prefix, and the pieces are drawn further down. Any other FormatKind
			// draws EncodedOutput once through DrawCaption, and only the box is added afterwards.
			if (barcode.GetTextAlignment() == FormatKind.Auto)
			{
				if (barcode.GetCaptionBelowPosition().ToString().EndsWith(global::StringTable.Get(-1373936164)))
				{
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						placement = CaptionPlacement.AboveCenter;
					}
					else
					{
						placement = CaptionPlacement.BelowCenter;
					}
				}
			}
			else
			{
				DrawCaption(barcode.EncodedOutput, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), placement, dpi, textArea, location, textOffset, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
			}
			if (hasCheckCharacter)
			{
				// For names ending with -1373936164, the text width is taken as the full bar
				// width, plus ExtendedWidth when the check digit is visible.
				if (placement.ToString().EndsWith(global::StringTable.Get(-1373936164)))
				{
					textSize.Width = barSize.Width + ((!barcode.GetCheckDigitVisible()) ? 0f : ((float)barcode.ExtendedWidth));
				}
				// checkBox.Left is chosen by placement suffix. It is the text width's end for the
				// -1373936164 and -1373936178 suffixes, the bar width's end for -1373936139, and
				// the end of text centred on the bars for -1373936159. Each is shifted by
				// ExtendedWidth where the text origin differs by that zone.
				SkiaSharp.SKRect checkBox = SkiaSharp.SKRect.Empty;
				if (placement.ToString().EndsWith(global::StringTable.Get(-1373936164)))
				{
					checkBox.Left = textSize.Width - checkSize.Width;
					if (barcode.GetCaptionBelowPosition().ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						checkBox.Left += (float)barcode.ExtendedWidth;
					}
				}
				else if (placement.ToString().EndsWith(global::StringTable.Get(-1373936139)))
				{
					if (barcode.GetCheckDigitVisible())
					{
						checkBox.Left = barSize.Width - checkSize.Width + (float)barcode.ExtendedWidth;
					}
					else
					{
						checkBox.Left = barSize.Width - checkSize.Width;
					}
					if (placement.ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						checkBox.Left += (float)barcode.ExtendedWidth;
					}
				}
				else if (placement.ToString().EndsWith(global::StringTable.Get(-1373936178)))
				{
					if (barcode.GetCheckDigitVisible())
					{
						checkBox.Left = textSize.Width - checkSize.Width;
					}
					else
					{
						checkBox.Left = textSize.Width - checkSize.Width + (float)barcode.ExtendedWidth;
					}
					if (placement == CaptionPlacement.BelowLeft)
					{
						checkBox.Left -= (float)barcode.ExtendedWidth;
					}
				}
				else if (placement.ToString().EndsWith(global::StringTable.Get(-1373936159)))
				{
					// Centred case: bar width 2, text width 1.2 and check width 0.1 give (2 − 1.2)
					// / 2 + 1.2 − 0.1 = 1.5.
					checkBox.Left = (barSize.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
					if (placement.ToString().StartsWith(global::StringTable.Get(-1373936604)))
					{
						checkBox.Left += (float)barcode.ExtendedWidth;
					}
				}
				// The box starts one descent below location.Y and is checkSize tall minus another
				// descent, both converted from the paint's pixels to inches.
				checkBox.Top = location.Y + Math.Abs(paint.FontMetrics.Descent) / dpi;
				checkBox.Right = checkBox.Left + checkSize.Width;
				checkBox.Bottom = checkBox.Top + checkSize.Height - Math.Abs(paint.FontMetrics.Descent) / dpi;
				// Auto layout puts the check character at the box, the two characters at index
				// 16–17 turned 90° to its left, and the first 16 characters before them.
				// EncodedOutput therefore needs at least 18 characters.
				if (barcode.GetTextAlignment() == FormatKind.Auto)
				{
					DrawCaption(checkText, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, checkSize, new SkiaSharp.SKPoint(checkBox.Left, location.Y), textOffset, true, false, false);
					SkiaSharp.SKSize digitSize = MeasureTextInches(global::StringTable.Get(-1373932764), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
					string flagText = barcode.EncodedOutput.Substring(16, 2);
					SkiaSharp.SKSize flagSize = MeasureTextInches(flagText, barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
					flagSize.Height -= Math.Abs(paint.FontMetrics.Descent) / dpi;
					SkiaSharp.SKRect flagBox = new SkiaSharp.SKRect(checkBox.Left - digitSize.Width - flagSize.Width, location.Y, location.X + flagSize.Width, location.Y + flagSize.Height);
					canvas.Save();
					// Save and Restore bracket the rotate and scale so they affect only the flag
					// text. After the 90° turn the text's downward extent runs towards negative x,
					// so the origin starts one flag height right of flagBox.Left, which puts the
					// turned text next to that edge.
					canvas.Translate(global::UnitConverter.RoundToInt(flagBox.Left + flagSize.Height, dpi), global::UnitConverter.RoundToInt(checkBox.Top, dpi) - Math.Abs(paint.FontMetrics.Descent));
					canvas.RotateDegrees(90f, 0f, 0f);
					// flagScale shrinks the text so its em size matches the flag height: a 0.1
					// inch flag with 12-point text (0.1667 inch) gives 0.6.
					float flagScale = flagSize.Height / PointsToInches(barcode.GetTextPointSize());
					canvas.Scale(flagScale);
					DrawCaption(flagText, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, new SkiaSharp.SKSize(flagSize.Width * 1.1f, flagSize.Height), new SkiaSharp.SKPoint(0f, 0f), 0f, true, false, false);
					canvas.Restore();
					string mainText = barcode.EncodedOutput.Substring(0, 16);
					// The main text ends where the measurement of mainText plus the StringTable
					// entry -1373936254 ends, leaving that entry's width as the gap before the
					// check box.
					SkiaSharp.SKSize mainSize = MeasureTextInches(mainText + global::StringTable.Get(-1373936254), barcode.GetTypeface(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), 0f);
					DrawCaption(mainText, canvas, paint, barcode.GetTypeface(), barcode.GetBarColor(), barcode.GetTextPointSize(), barcode.GetUseCustomPattern(), CaptionPlacement.BelowLeft, dpi, textArea, new SkiaSharp.SKPoint(location.X + checkBox.Left - mainSize.Width, location.Y), textOffset, true, barcode.GetForceChecksum(), barcode.GetUseWhitespace());
				}
				paint.IsAntialias = false;
				paint.IsStroke = true;
				// The box stroke is dpi / 100 rounded away from zero: 2 pixels at 203 dpi, 3 at
				// 300 dpi. The box then grows by two stroke widths in inches on each side, about
				// 0.02 inch at 203 dpi.
				paint.StrokeWidth = (float)Math.Round(dpi / 100f, 0, MidpointRounding.AwayFromZero);
				paint.Color = barcode.GetBarColor();
				checkBox.Inflate(paint.StrokeWidth / dpi * 2f, paint.StrokeWidth / dpi * 2f);
				canvas.DrawRect(new SkiaSharp.SKRect(global::UnitConverter.RoundToInt(checkBox.Left, dpi), global::UnitConverter.RoundToInt(checkBox.Top, dpi), global::UnitConverter.RoundToInt(checkBox.Right, dpi), global::UnitConverter.RoundToInt(checkBox.Bottom, dpi)), paint);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Measures each character separately with the given paint and returns one ink-bounds size per
	/// character, in order. It sets SubpixelText on the caller's paint. Because ink bounds are
	/// used, a space yields zero width, and the sizes carry no kerning between neighbours.
	/// </summary>
	private List<SkiaSharp.SKSize> MeasureCharacters(string text, SkiaSharp.SKPaint paint)
	{
		List<SkiaSharp.SKSize> list = new List<SkiaSharp.SKSize>();
		SkiaSharp.SKRect bounds = SkiaSharp.SKRect.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			paint.SubpixelText = true;
			paint.MeasureText(text.Substring(i, 1), ref bounds);
			list.Add(bounds.Size);
		}
		return list;
	}

	/// <summary>
	/// Spreads each line across area.Width by drawing character by character with equal extra
	/// spacing, starting from location in pixels at the top of the block. Lines split on the
	/// StringTable entry -1373936245 and Environment.NewLine, and each line gets its own spacing.
	/// Lines advance by 1.225 times the text size. Underline and strikeout span the full area width
	/// on each line.
	/// </summary>
	private void DrawJustifiedText(SkiaSharp.SKCanvas canvas, SkiaSharp.SKPaint paint, string text, SkiaSharp.SKPoint location, SkiaSharp.SKSize area, bool underline, bool strikeout)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		string[] lines = text.Split(new string[2]
		{
			global::StringTable.Get(-1373936245),
			Environment.NewLine
		}, StringSplitOptions.None);
		int maxLength = 0;
		foreach (string line in lines)
		{
			maxLength = Math.Max(maxLength, line.Length);
		}
		// Characters and sizes are stored in grids as wide as the longest line. Cells past a
		// shorter line's end stay null or empty and are not drawn.
		string[,] characters = new string[lines.Length, maxLength];
		SkiaSharp.SKSize[,] characterSizes = new SkiaSharp.SKSize[lines.Length, maxLength];
		float[] spacing = new float[lines.Length];
		SkiaSharp.SKSize characterSize = SkiaSharp.SKSize.Empty;
		float lineWidth = 0f;
		float freeSpace = 0f;
		string character = string.Empty;
		for (int i = 0; i < lines.Length; i++)
		{
			List<SkiaSharp.SKSize> sizes = MeasureCharacters(lines[i], paint);
			for (int j = 0; j < sizes.Count; j++)
			{
				character = lines[i].Substring(j, 1);
				characterSize = sizes[j];
				lineWidth += characterSize.Width;
				characters[i, j] = character;
				characterSizes[i, j] = characterSize;
			}
			// The free width is divided among the gaps between characters. An area of 100 with
			// widths summing to 70 over 4 characters gives 30 / 3 = 10 per gap. A one-character
			// line gets half the free space as a left inset, which centres it. An empty line takes
			// that branch too but draws nothing.
			freeSpace = area.Width - lineWidth;
			if (lines[i].Length > 1)
			{
				spacing[i] = freeSpace / (lines[i].Length - 1);
			}
			else
			{
				spacing[i] = freeSpace / 2f;
			}
			// Spacing is rounded down to a multiple of 0.5: 7.8 becomes 7.5 and 7.3 becomes 7. The
			// cast truncates toward zero, so a negative spacing from an overlong line, such as
			// −2.3, becomes −2.
			if (spacing[i] - (int)spacing[i] >= 0.5f)
			{
				spacing[i] = (int)spacing[i] + 0.5f;
			}
			else
			{
				spacing[i] = (int)spacing[i];
			}
			lineWidth = 0f;
		}
		float x = location.X;
		// The baseline is the block top plus the ascent, and each following line sits lineHeight
		// lower.
		float baseline = location.Y + global::FontMetricsHelper.GetAscentHeight(paint);
		float lineOffset = 0f;
		float lineHeight = paint.TextSize * 1.225f;
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Length == 1)
			{
				x += spacing[i];
			}
			// x advances by each stored width plus the spacing. For a shorter line the loop keeps
			// running over empty cells, which moves x without drawing.
			for (int j = 0; j < characters.GetLength(1); j++)
			{
				if (characters[i, j] != null)
				{
					canvas.DrawText(characters[i, j], x, baseline + lineOffset, paint);
				}
				x += characterSizes[i, j].Width + spacing[i];
			}
			if (underline)
			{
				using (SkiaSharp.SKPaint underlinePaint = paint.Clone())
				{
					underlinePaint.IsAntialias = false;
					underlinePaint.IsStroke = true;
					// The decoration stroke is a tenth of the text size rounded to whole pixels; a
					// text size of 28 gives 3.
					underlinePaint.StrokeWidth = (int)(paint.TextSize * 0.1f + 0.5f);
					float underlineOffset = paint.StrokeWidth;
					// The underline offset comes from the font's underline position when it has
					// one; otherwise the shared paint's current stroke width is used as the
					// offset.
					if (paint.FontMetrics.UnderlinePosition.HasValue)
					{
						underlineOffset = paint.FontMetrics.UnderlinePosition.Value;
					}
					canvas.DrawLine(location.X, baseline + lineOffset + underlineOffset, location.X + area.Width, baseline + lineOffset + underlineOffset, underlinePaint);
				}
			}
			if (strikeout)
			{
				using (SkiaSharp.SKPaint strikeoutPaint = paint.Clone())
				{
					strikeoutPaint.IsAntialias = false;
					strikeoutPaint.IsStroke = true;
					strikeoutPaint.StrokeWidth = (int)(paint.TextSize * 0.1f + 0.5f);
					// The strikeout sits a third of the ascent above the baseline.
					float strikeoutOffset = (0f - global::FontMetricsHelper.GetAscentHeight(paint)) / 3f;
					canvas.DrawLine(location.X, baseline + lineOffset + strikeoutOffset, location.X + area.Width, baseline + lineOffset + strikeoutOffset, strikeoutPaint);
				}
			}
			x = location.X;
			lineOffset += lineHeight;
		}
	}

	/// <summary>
	/// Draws the Base64 image from GetHeader, centred in area, GetPaddingWidth percent of the area
	/// wide, keeping the image's aspect ratio, at GetMaxDimension percent opacity. Sizes are in
	/// inches times dpi, and the image is resized to that pixel size with high filter quality
	/// before drawing. Any exception, such as invalid Base64, is rethrown to the caller.
	/// </summary>
	private void DrawWatermarkImage(SkiaSharp.SKCanvas canvas, BarcodeGenerator symbol, SkiaSharp.SKSize area, float dpi)
	{
		try
		{
			using (SkiaSharp.SKBitmap image = SkiaSharp.SKBitmap.Decode(Convert.FromBase64String(symbol.GetHeader())))
			{
				float width = area.Width * symbol.GetPaddingWidth() / 100f;
				// The image is treated as 96 pixels per inch. An area 2 inches wide with
				// GetPaddingWidth 50 gives a width of 1 inch. A 192 × 96 pixel image is 2 × 1
				// inch, so scale is 0.5 and height 0.5 inch.
				float scale = width / (image.Width / 96f);
				float height = image.Height / 96f * scale;
				// Zero or negative sizes skip drawing, which covers a GetPaddingWidth of 0.
				if (width > 0f && height > 0f)
				{
					using (SkiaSharp.SKPaint imagePaint = new SkiaSharp.SKPaint())
					{
						// Converts the opacity percent to a byte: 50 gives 127.5, cast to 127.
						// DstIn with white at that alpha keeps the image's colors and multiplies
						// its alpha by alpha / 255.
						byte alpha = (byte)(symbol.GetMaxDimension() / 100f * 255f);
						using (SkiaSharp.SKColorFilter filter = SkiaSharp.SKColorFilter.CreateBlendMode(SkiaSharp.SKColors.White.WithAlpha(alpha), SkiaSharp.SKBlendMode.DstIn))
						{
							imagePaint.ColorFilter = filter;
							float left = (area.Width - width) / 2f;
							float top = (area.Height - height) / 2f;
							using (SkiaSharp.SKBitmap resized = image.Resize(new SkiaSharp.SKImageInfo((int)(width * dpi), (int)(height * dpi)), SkiaSharp.SKFilterQuality.High))
							{
								canvas.DrawBitmap(resized, new SkiaSharp.SKRect(left * dpi, top * dpi, (left + width) * dpi, (height + top) * dpi), imagePaint);
							}
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	/// <summary>
	/// Draws a fixed-size square cross emblem centred on area, in inches times dpi. It paints a
	/// white square, then a GetSpaceColor square inset by 0.02 inch, then two white bars forming
	/// the cross. The color comes from the barcode field, and a zero or negative area draws
	/// nothing.
	/// </summary>
	private void DrawSwissCross(SkiaSharp.SKCanvas canvas, SkiaSharp.SKSize area, float dpi)
	{
		if (area.Width > 0f && area.Height > 0f)
		{
			using (SkiaSharp.SKPaint crossPaint = new SkiaSharp.SKPaint())
			{
				float crossSize = 0.27559057f;
				// Centring: a 1.0 inch area gives left = top = (1.0 − 0.27559057) / 2 ≈ 0.362.
				float left = (area.Width - crossSize) / 2f;
				float top = (area.Height - crossSize) / 2f;
				crossPaint.Style = SkiaSharp.SKPaintStyle.Fill;
				crossPaint.Color = SkiaSharp.SKColors.White;
				canvas.DrawRect(new SkiaSharp.SKRect(left * dpi, top * dpi, (left + crossSize) * dpi, (top + crossSize) * dpi), crossPaint);
				crossPaint.Color = barcode.GetSpaceColor();
				canvas.DrawRect(new SkiaSharp.SKRect((left + 0.02f) * dpi, (top + 0.02f) * dpi, (left + crossSize - 0.02f) * dpi, (top + crossSize - 0.02f) * dpi), crossPaint);
				crossPaint.Color = SkiaSharp.SKColors.White;
				// The vertical bar is 0.05 wide and 0.153333 tall from offset (0.113333,
				// 0.0566667). The horizontal bar is 0.1566667 wide and 0.0466667 tall from (0.06,
				// 0.11). Both offsets are relative to the square's corner.
				canvas.DrawRect(new SkiaSharp.SKRect((left + 0.113333f) * dpi, (top + 0.0566667f) * dpi, (left + 0.113333f + 0.05f) * dpi, (top + 0.0566667f + 0.153333f) * dpi), crossPaint);
				crossPaint.Color = SkiaSharp.SKColors.White;
				canvas.DrawRect(new SkiaSharp.SKRect((left + 0.06f) * dpi, (top + 0.11f) * dpi, (left + 0.06f + 0.1566667f) * dpi, (top + 0.11f + 0.0466667f) * dpi), crossPaint);
			}
		}
	}
}
