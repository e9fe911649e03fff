using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using SkiaSharp;
using Neodynamic.SDK.Printing;

/// <summary>
/// At its top level the class holds only static methods and read-only tables. Parse state for one
/// call lives in the nested context structs, and the only mutable static field is the thread-static
/// LastError.
/// </summary>
internal sealed class TextItemRenderer
{
    //[ThreadStatic] used for saving last error msg in a thread-safe way. Applied when multithreaded raster printing
    [ThreadStatic]
    internal static string LastError;

    //RTF groups starting with one of these control words are skipped when converting to HTML.
    static readonly HashSet<string> _validRtfKeywords = new HashSet<string>(StringComparer.Ordinal)
    {
        ResourceStrings2.GetString(1461136009),
        ResourceStrings2.GetString(1461136027),
        ResourceStrings2.GetString(1461135978),
        ResourceStrings2.GetString(1461135995),
        ResourceStrings2.GetString(1461135950),
        ResourceStrings2.GetString(1461135966),
        ResourceStrings2.GetString(1460770093),
        ResourceStrings2.GetString(1461135909),
        ResourceStrings2.GetString(1461135924),
        ResourceStrings2.GetString(1461135929),
        ResourceStrings2.GetString(1461135883),
        ResourceStrings2.GetString(1461135901),
        ResourceStrings2.GetString(1461135855),
        ResourceStrings2.GetString(1461135856),
        ResourceStrings2.GetString(1461135810),
        ResourceStrings2.GetString(1461135828),
        ResourceStrings2.GetString(1461135782),
        ResourceStrings2.GetString(1461135786),
        ResourceStrings2.GetString(1461135804),
        ResourceStrings2.GetString(1461135756),
        ResourceStrings2.GetString(1461135717),
        ResourceStrings2.GetString(1461135733),
        ResourceStrings2.GetString(1461135685),
        ResourceStrings2.GetString(1461135709),
        ResourceStrings2.GetString(1461135663),
        ResourceStrings2.GetString(1461135664),
        ResourceStrings2.GetString(1461135619),
        ResourceStrings2.GetString(1461135637),
        ResourceStrings2.GetString(1461135590),
        ResourceStrings2.GetString(1461135607),
        ResourceStrings2.GetString(1461135609),
        ResourceStrings2.GetString(1461135561),
    };

    //RTF charset-to-Windows-code-page map. Unmapped charsets fall back to the document code page.
    static readonly Dictionary<int, int> RtfCharsetToCodePage = new Dictionary<int, int>
    {
        {0, 1252},      // ANSI
        {77, 10000},    // Mac Roman
        {128, 932},     // Shift JIS
        {129, 949},     // Hangul
        {130, 1361},    // Johab
        {134, 936},     // GB2312
        {136, 950},     // Big5
        {161, 1253},    // Greek
        {162, 1254},    // Turkish
        {163, 1258},    // Vietnamese
        {177, 1255},    // Hebrew
        {178, 1256},    // Arabic
        {186, 1257},    // Baltic
        {204, 1251},    // Russian
        {222, 874},     // Thai
        {238, 1250},    // Eastern European
        {255, 1252}     // OEM
    };

    /// <summary>
    /// Returns the rendered bitmap when renderCanvas is null. When drawing onto renderCanvas it
    /// returns null even on success, because bm is only created in the own-bitmap case, so callers
    /// tell success from failure through LastError. Geometry is computed in unscaled pixels, and
    /// one canvas transform (translate, rotate, then scale by dpiScale) maps it to the device. Once
    /// the canvas state has been saved, every exit path shown here restores it, including the error
    /// path.
    /// </summary>
    internal static SKBitmap RenderTextItem(TextItem item, SKCanvas renderCanvas)
    {
        double dpi, w, h, rot_angle;
        double ptl, ptt, ptr, ptb;
        float lw;

        string txt;
        SKBitmap bm = null;
        bool saved = false;

        // Reset first so that a successful call does not leave a stale message from an earlier
        // failure on this thread.
        LastError = string.Empty;

        try
        {
            // The pattern is checked against item.Text even when the rendered string later comes
            // from ResolvedText. ECMAScript mode makes classes such as \d and \w match ASCII only.
            // Without a custom ValidationErrorMessage, the thrown message is a localized text
            // followed by the pattern itself, and the catch below turns it into LastError.
            if (!string.IsNullOrWhiteSpace(item.ValidationRegEx) && !Regex.IsMatch(item.Text, item.ValidationRegEx, RegexOptions.ECMAScript))
                throw new ArgumentException(string.IsNullOrWhiteSpace(item.ValidationErrorMessage) ? Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461137343)) + ResourceStrings2.GetString(1460771115) + item.ValidationRegEx : item.ValidationErrorMessage);

            // Device scale relative to 96 pixels per inch, the base that the item geometry and
            // MeasureTextItem's inch conversion both use. An item at 203 dpi gives 2.1146, and one
            // at 300 dpi gives 3.125.
            dpi = item.Dpi / 96d;

            //bitmap fonts need an integer scale to keep the rendering pixel perfect
            double dpiScale = (dpi);
            bool isNativeFont = item.Font.IsNativePrinterFont;
            if (item.Font.IsBitmapFont)
            {
                // Rounds to the nearest whole factor, so 2.1146 becomes 2 and 3.125 becomes 3, and
                // each font pixel maps to a whole block of device pixels. The bitmap size below is
                // computed with this rounded factor, so it differs slightly from the exact DPI
                // size.
                dpiScale = Math.Round(dpiScale);
            }

            // Corner radii, padding, size and border are converted from the item's unit into
            // unscaled pixels. The canvas scale set below multiplies all of them by dpiScale.
            double ctl = UnitConversion.UnitToPixel(item.CornerRadius.TopLeft, item.UnitType);
            double ctr = UnitConversion.UnitToPixel(item.CornerRadius.TopRight, item.UnitType);
            double cbr = UnitConversion.UnitToPixel(item.CornerRadius.BottomRight, item.UnitType);
            double cbl = UnitConversion.UnitToPixel(item.CornerRadius.BottomLeft, item.UnitType);

            ptl = UnitConversion.UnitToPixel(item.TextPadding.Left, item.UnitType);
            ptt = UnitConversion.UnitToPixel(item.TextPadding.Top, item.UnitType);
            ptr = UnitConversion.UnitToPixel(item.TextPadding.Right, item.UnitType);
            ptb = UnitConversion.UnitToPixel(item.TextPadding.Bottom, item.UnitType);

            w = UnitConversion.UnitToPixel(item.Width, item.UnitType);
            h = UnitConversion.UnitToPixel(item.Height, item.UnitType);

            // Only the left border thickness is read. It becomes the stroke width on all four
            // sides and is halved to inset the border path.
            lw = (float)UnitConversion.UnitToPixel(item.BorderThickness.Left, item.UnitType);
            float half_lw = lw / 2f;

            // A zero or negative size, or a border thicker than the shorter side, aborts the
            // render through the catch and leaves the localized message in LastError.
            if (w <= 0) throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783384)));
            if (h <= 0) throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783359)));
            if (lw > (float)Math.Min(w, h)) throw new ArgumentException(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783315)));

            rot_angle = item.RotationAngle;

            // The matrix scales first and rotates second, the same order the canvas receives
            // below, so MapRect yields the axis-aligned box of the scaled, rotated item. For
            // example, 100 by 50 pixels at 90 degrees and scale 2 maps to a box 100 wide and 200
            // high whose left edge is at -100.
            SKMatrix matrix = SKMatrix.CreateIdentity();

            // Create the rotation matrix
            SKMatrix.Concat(ref matrix, SKMatrix.CreateRotationDegrees((float)rot_angle), SKMatrix.CreateScale((float)dpiScale, (float)dpiScale));

            // Get the rotated bounds.
            SKRect bounds = matrix.MapRect((new SKRect(0, 0, (float)w, (float)h)));

            // Rounding is away from zero: a bounds width of 100.5 gives 101 pixels, and 100.4
            // gives 100.
            int bitmapWidth = (int)Math.Round(bounds.Width, 0, MidpointRounding.AwayFromZero);
            int bitmapHeight = (int)Math.Round(bounds.Height, 0, MidpointRounding.AwayFromZero);

            //The new bitmap representing the rotated image.
            bm = null;
            SKCanvas canvas = null;

            // Without a caller canvas, a new transparent bitmap of exactly the rotated bounds is
            // allocated; its canvas is owned here and disposed at the end. With a caller canvas,
            // drawing starts from whatever transform the caller has set.
            if (renderCanvas == null)
            {
                bm = new SKBitmap(bitmapWidth, bitmapHeight, false); // isOpaque parameter when false, supports transparency in bitmap
                canvas = new SKCanvas(bm);
                canvas.Clear(); // clear() function renders by default a transparent bitmap
            }
            else
            {
                //used when rendering onto an existing canvas
                canvas = renderCanvas;
            }

            // The saved flag records that Save ran, so the catch calls Restore on the caller's
            // canvas only when there is a matching save to undo.
            canvas.Save();
            saved = true;

            // One paint is reused for the background fill, the border stroke and the text, so
            // Style, Color and StrokeWidth are set again before each use.
            using (var p = new SKPaint())
            {
                // Draws background and border
                RectPainter.DrawFilledRect(canvas, item.TransparentBackground ? SKColors.Transparent : SKColors.White, new SKRect(0, 0, bitmapWidth, bitmapHeight));

                // Clipping before the translate and rotate keeps everything drawn afterwards
                // inside the bitmapWidth by bitmapHeight rectangle, even where rotated content
                // would overhang.
                canvas.ClipRect(new SKRect(0, 0, bitmapWidth, bitmapHeight), SKClipOperation.Intersect, false);

                // Move the origin so the rotated content fits the bitmap, then rotate and scale.
                canvas.Translate(-bounds.Left, -bounds.Top);
                // This translate, rotate, scale sequence matches the matrix used for the bounds,
                // so from here on the item occupies 0..w by 0..h in unscaled pixels.
                canvas.RotateDegrees((float)rot_angle);
                canvas.Scale((float)dpiScale, (float)dpiScale);

                p.IsAntialias = item.Antialiasing;
                p.StrokeWidth = lw;

                // The rectangle is inset by half the border width because a stroke is centred on
                // its path, which keeps the whole border inside w by h. Radii are passed in the
                // order top-left, top-right, bottom-left, bottom-right.
                var background = RectangleRenderer.CreateRoundedRectPath(new SKRect(half_lw, half_lw, (float)(w - half_lw), (float)(h - half_lw))
                    , (float)ctl, (float)ctr, (float)cbl, (float)cbr);

                // Fill priority is an explicit hex color first, then black. Any other BackColor
                // gives plain white, unless the background is transparent.
                if (!string.IsNullOrEmpty(item.BackColorHex))
                {
                    p.Style = SKPaintStyle.Fill;
                    p.Color = SKColor.Parse(item.BackColorHex);
                    canvas.DrawPath(background, p);
                }
                else if (item.BackColor == Color.Black)
                {
                    p.Style = SKPaintStyle.Fill;
                    p.Color = SKColors.Black;
                    canvas.DrawPath(background, p);
                }
                else if (!item.TransparentBackground)
                {
                    p.Style = SKPaintStyle.Fill;
                    p.Color = SKColors.White;
                    canvas.DrawPath(background, p);
                }

                // A border is stroked only with a hex color or a black BorderColor. Any other
                // BorderColor draws no border, even when a thickness is set.
                if (!item.BorderThickness.IsEmpty())
                {
                    //custom border color
                    if (!string.IsNullOrEmpty(item.BorderColorHex))
                    {
                        p.Style = SKPaintStyle.Stroke;
                        p.Color = SKColor.Parse(item.BorderColorHex);
                        canvas.DrawPath(background, p);
                    }
                    else if (item.BorderColor == Color.Black)
                    {
                        p.Style = SKPaintStyle.Stroke;
                        p.Color = SKColors.Black;
                        canvas.DrawPath(background, p);
                    }
                }

                // The path is released here because the text drawing below does not use it.
                background.Dispose();

                //if the padding distance is smaller than the corner radius, use radius/2 to give it a better look
                if (ptr < Math.Max(ctr, cbr)) ptr = Math.Max(ctr, cbr) / 2;
                // Example for the top side: padding 1 with top radii 10 and 6 becomes 5. Because
                // the replacement is half the radius, a padding of 8 next to a radius of 10 also
                // becomes 5, which is smaller than requested.
                if (ptt < Math.Max(ctl, ctr)) ptt = Math.Max(ctl, ctr) / 2;
                if (ptb < Math.Max(cbl, cbr)) ptb = Math.Max(cbl, cbr) / 2;
                if (ptl < Math.Max(ctl, cbl)) ptl = Math.Max(ctl, cbl) / 2;

                // The border width is added to the left and top offsets only. The right and bottom
                // border are accounted for by subtracting lw once more from the usable size below.
                ptl += lw;
                ptt += lw;

                // Example of the usable text box: with w 200, left and right padding 4 and a
                // border of 2, ptl becomes 6 and w becomes 200 - (6 + 4 + 2) = 188.
                w -= ptl + ptr + lw;
                h -= ptt + ptb + lw;

                //move canvas to the border edge and add padding inside
                canvas.Translate((float)(ptl), (float)(ptt));

                // Text is filled with the hex color if one is given. Otherwise it is black for a
                // black ForeColor and white for any other value.
                p.Style = SKPaintStyle.Fill;
                if (!string.IsNullOrEmpty(item.ForeColorHex))
                {
                    p.Color = SKColor.Parse(item.ForeColorHex);
                }
                else
                {
                    p.Color = (item.ForeColor == Color.Black) ? SKColors.Black : SKColors.White;
                }

                //with counters, masks or data fields the Text property is not used
                if (item.CounterStep != 0 || (!string.IsNullOrEmpty(item.Mask) && !string.IsNullOrEmpty(item.MaskIncrement)) || !string.IsNullOrEmpty(item.DataField))
                    txt = item.ResolvedText;
                else
                    txt = item.Text;

                // Truncation counts UTF-16 code units and happens before the date-time tokens are
                // expanded, so MaxLength limits the raw text rather than the final string.
                if (item.MaxLength > 0 && txt.Length > item.MaxLength)
                    txt = txt.Substring(0, item.MaxLength);

                // The zero replacement is skipped for two specific font names, compared exactly
                // and case-sensitively.
                if (item.UseSlashedZero && item.Font.Name != ResourceStrings2.GetString(1460702111) && item.Font.Name != ResourceStrings2.GetString(1460701791))
                {
                    txt = txt.Replace(ResourceStrings2.GetString(1460767125), item.SlashedZeroChar);
                }

                //single line rendering modes
                bool useSkMultilineParagraph = (item.Sizing == TextSizing.Stretch || item.Sizing == TextSizing.FontSizeScaling
                    || item.Sizing == TextSizing.Arc || item.Sizing == TextSizing.OuterArc
                    || item.Sizing == TextSizing.Vertical
                    || isNativeFont
                    || item.CharSpacing != 0 || !item.Multiline);

                //single line modes turn line breaks into spaces
                if (useSkMultilineParagraph)
                    txt = txt.Replace(ResourceStrings2.GetString(1460783617), ResourceStrings2.GetString(1460771115)).Replace(ResourceStrings2.GetString(1461133980), ResourceStrings2.GetString(1460771115)).Replace('\n', ' ').Replace('\r', ' ');

                // Only the single-line modes reorder right-to-left text here. The paragraph path
                // keeps the logical order and instead wraps each run in directional strings
                // further down.
                if (useSkMultilineParagraph && TextUtilities.HasRightToLeftChars(txt))
                    txt = BidiConverter.ToVisualOrder(txt);

                // Empty text with HideIfEmpty clears the canvas to white, restores it and returns
                // null, leaving LastError empty. Without HideIfEmpty the method carries on with
                // only the background and border drawn.
                if (string.IsNullOrEmpty(txt))
                {
                    if (item.HideIfEmpty)
                    {
                        canvas.Clear(SKColors.White);
                        canvas.Restore();
                        return null;
                    }
                    //else, continue
                }
                else
                {
                    // This culture is used by one of the date-time tokens. An invalid CultureName
                    // is swallowed and the default culture is kept; the other tokens format with
                    // the thread's current culture.
                    CultureInfo textCultureInfo = new CultureInfo(ResourceStrings2.GetString(1461137104));
                    if (!string.IsNullOrEmpty(item.CultureName))
                    {
                        try
                        {
                            textCultureInfo = new CultureInfo(item.CultureName);
                        }
                        catch { }//keep the default culture if CultureName is bad
                    }

                    #region preprocess Automation strings
                    // A single timestamp is taken so that every token in the string shows the same
                    // instant. The replacements run in this fixed order on the growing string, so
                    // text produced by one step is scanned by the later ones. The token set and
                    // formats match ReplaceDateTimeTokens, which MeasureTextItem uses.
                    DateTime dateTimeNow = DateTime.Now;
                    if (txt.Contains(ResourceStrings2.GetString(1461137060)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461137060), dateTimeNow.ToString(ResourceStrings2.GetString(1461137067)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461137072)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461137072), dateTimeNow.ToString(ResourceStrings2.GetString(1461137029)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461137032)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461137032), dateTimeNow.ToString(ResourceStrings2.GetString(1461137054), textCultureInfo));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461136996)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461136996), dateTimeNow.ToString(ResourceStrings2.GetString(1460779072)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461137002)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461137002), dateTimeNow.ToString(ResourceStrings2.GetString(1461137008)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461137017)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461137017), dateTimeNow.ToString(ResourceStrings2.GetString(1461136975)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461136980)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461136980), dateTimeNow.ToString(ResourceStrings2.GetString(1461136986)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461136931)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461136931), dateTimeNow.ToString(ResourceStrings2.GetString(1461136937)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461136958)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461136958), dateTimeNow.ToString(ResourceStrings2.GetString(1461136898)));
                    }
                    if (txt.Contains(ResourceStrings2.GetString(1461136907)))
                    {
                        txt = txt.Replace(ResourceStrings2.GetString(1461136907), dateTimeNow.ToString(ResourceStrings2.GetString(1461136927)));
                    }
                    #endregion preprocess Automation strings

                    // Stretch, Arc, OuterArc and Vertical draw glyphs directly with the paint and
                    // never build TextLayout runs, so any markup in the text is drawn as literal
                    // characters in these modes.
                    if (item.Sizing == TextSizing.Stretch || item.Sizing == TextSizing.Arc || item.Sizing == TextSizing.OuterArc || item.Sizing == TextSizing.Vertical)
                    {
                        //Stretch, Arc and Vertical do not use the paragraph layout

                        p.Typeface = FontRegistry.GetInstance().GetFontTypeface(item.Font);
                        // Swaps in a system typeface only when the text holds a character above
                        // U+00FF and the font is not among the registry's typefaces; see
                        // ApplyFallbackTypeface.
                        ApplyFallbackTypeface(p, txt);

                        // The clone keeps the typeface and color chosen above. Arc and Vertical
                        // size and style p2, while Stretch keeps drawing with p.
                        using (var p2 = p.Clone())
                        {
                            SKRect skTxtSize = SKRect.Empty;
                            if (item.Sizing == TextSizing.Stretch)
                            {
                                // Stretch never sets a text size. The text is measured at the size
                                // p already holds, which is the SKPaint default here, and the
                                // canvas scale below does all the sizing, so the item's font size
                                // has no effect in this mode.
                                p.SubpixelText = true;
                                float textw = p.MeasureText(txt, ref skTxtSize);

                                // Half a millimetre is taken off both dimensions as a margin. Half
                                // of it is added back in the horizontal shift below, so only
                                // horizontally is the text centred in that margin.
                                float pad = (float)UnitConversion.UnitToPixel(0.5d, UnitType.Mm);
                                w -= pad;
                                h -= pad;

                                float lineThickness = 0;
                                if (item.StrokeThickness > 0 && !string.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                {
                                    lineThickness = (float)UnitConversion.UnitToPixel(item.StrokeThickness, item.UnitType);
                                    w -= lineThickness;
                                    h -= lineThickness;
                                }

                                // These factors map the measured text onto the box. For example,
                                // text 60 wide and 10 high in a box of 180 by 40 gives scaleX 3
                                // and scaleY 4, so the glyphs are distorted unless the two ratios
                                // match.
                                float scaleX = (float)w / textw;
                                float scaleY = (float)h / skTxtSize.Height;

                                //Scale the canvas to stretch the text
                                canvas.Scale(scaleX, scaleY);

                                //scale before translating
                                canvas.Translate((-skTxtSize.Left + pad / 2 + lineThickness / 2) / scaleX, -skTxtSize.Top);

                                // Drawn at the origin because the earlier Translate already moved
                                // the ink box's left and top edges there. That horizontal shift
                                // was divided by scaleX because a Translate issued after Scale is
                                // multiplied by it.
                                canvas.DrawText(txt, 0, 0, p);

                                if (item.StrokeThickness > 0 && !string.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                {
                                    p.IsStroke = true;
                                    p.Color = SKColor.Parse(item.StrokeColorHex);
                                    // The stroke width is in scaled units, so it is divided by the
                                    // larger scale. For example, lineThickness 2 with scales 3 and
                                    // 4 gives 0.5, which appears as 1.5 pixels across and 2 down.
                                    p.StrokeWidth = lineThickness / (float)Math.Max(scaleX, scaleY);

                                    //Draw the text with a stroke outline
                                    canvas.DrawText(txt, 0, 0, p);
                                }

                            }
                            else if (item.Sizing == TextSizing.Arc || item.Sizing == TextSizing.OuterArc)
                            {
                                using (var path = new SKPath())
                                {
                                    float lineThickness = 0;

                                    // The stroke thickness is taken off the ellipse box, and half
                                    // of it is added to the left and top inset below, leaving room
                                    // for the outline.
                                    if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                    {
                                        lineThickness = (float)UnitConversion.UnitToPixel(item.StrokeThickness, item.UnitType);
                                        w -= lineThickness;
                                        h -= lineThickness;
                                    }

                                    // Unlike Stretch, Arc sizes the text from the item's font. The
                                    // width compared with the ellipse below is the larger of the
                                    // advance and the ink width.
                                    p2.TextSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.Font.Size);
                                    p2.SubpixelText = true;
                                    float textw = p2.MeasureText(txt, ref skTxtSize);
                                    if (skTxtSize.Width > textw)
                                        textw = skTxtSize.Width;

                                    // Arc insets the ellipse by the measured text height on every
                                    // side, while OuterArc uses the full area, so its ellipse is
                                    // larger for the same box.
                                    float textHeight = (item.Sizing == TextSizing.Arc ? skTxtSize.Height : 0);

                                    SKRect r = new SKRect(textHeight + lineThickness / 2, textHeight + lineThickness / 2, (float)w - textHeight, (float)h - textHeight);

                                    // the text has to fit into the perimeter of the ellipse
                                    if (r.Width > 0 && r.Height > 0)
                                    {
                                        // Perimeter approximation 2π·sqrt((a² + b²) / 2) with
                                        // half-axes a and b. For example, an ellipse box of 200 by
                                        // 100 gives a = 100 and b = 50, sqrt(6250) ≈ 79.06, and a
                                        // length of about 496.7 pixels, which the text width must
                                        // stay below.
                                        double ellipseLength = 2 * Math.PI * Math.Sqrt((((r.Width / 2) * (r.Width / 2)) + ((r.Height / 2) * (r.Height / 2))) / 2);
                                        if (textw < (float)ellipseLength)
                                        {
                                            // In the designer a light grey outline of the ellipse
                                            // is drawn as a guide. The later path.Reset removes
                                            // that oval before the arc is added, so the text path
                                            // holds only the arc.
                                            if (item.IsDesignTime)
                                            {
                                                //Draw a guide path only when design time
                                                path.AddOval(r);
                                                using (var paint = new SKPaint())
                                                {
                                                    paint.IsAntialias = true;
                                                    paint.IsStroke = true;
                                                    paint.StrokeWidth = 1;
                                                    paint.Color = new SKColor(211, 211, 211);
                                                    canvas.DrawPath(path, paint);
                                                }
                                            }

                                            // Skia measures angles clockwise from the positive x
                                            // axis, so Arc starts at the bottom and runs
                                            // clockwise, while OuterArc starts at the top and runs
                                            // counter-clockwise. With centred alignment the text
                                            // sits at the middle of the path: the top of the
                                            // ellipse for Arc and the bottom for OuterArc.
                                            float arcangle = (item.Sizing == TextSizing.Arc ? 90 : 270);
                                            float arcsweep = (item.Sizing == TextSizing.Arc ? 360 : -360);
                                            p2.TextAlign = SKTextAlign.Center;
                                            path.Reset();
                                            path.AddArc(r, arcangle, arcsweep);
                                            canvas.DrawTextOnPath(txt, path, 0, 0, p2);

                                            if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                            {
                                                p2.IsStroke = true;
                                                p2.Color = SKColor.Parse(item.StrokeColorHex);
                                                p2.StrokeWidth = lineThickness;
                                                canvas.DrawTextOnPath(txt, path, 0, 0, p2);
                                            }

                                        }
                                        else
                                        {
                                            // Text longer than the perimeter aborts the whole
                                            // render and leaves a localized message in LastError.
                                            // A box too small for any ellipse, where r has no
                                            // area, skips drawing without an error.
                                            throw new System.Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461135579)));
                                        }
                                    }
                                }
                            }
                            else if (item.Sizing == TextSizing.Vertical)
                            {
                                // Vertical stacks one glyph per row from the top of the box and
                                // does not read TextVerticalAlignment.
                                float lineThickness = 0;
                                if (item.StrokeThickness > 0 && !string.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                    lineThickness = (float)UnitConversion.UnitToPixel(item.StrokeThickness, item.UnitType);

                                p2.TextSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.Font.Size);
                                var oldColor = p2.Color;
                                var strokeColor = (item.StrokeThickness > 0 && !string.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                    ? SKColor.Parse(item.StrokeColorHex)
                                    : SKColors.Transparent;
                                // The descent is read once at the font size. It serves as the gap
                                // between rows and, doubled, as the height of a space.
                                var fm = p2.FontMetrics;
                                float descent = fm.Descent;

                                SKSize vsum = new SKSize();

                                for (int i = 0; i < txt.Length; i++)
                                {
                                    if (txt[i] == ' ')
                                    {
                                        // A space draws nothing and only moves the next glyph
                                        // down. With descent 3 and no stroke it advances 6 pixels.
                                        vsum.Height += 2 * descent + lineThickness;
                                    }
                                    else
                                    {
                                        p2.SubpixelText = true;
                                        p2.MeasureText(txt[i].ToString(), ref skTxtSize);

                                        // The fill mode and color are reset for every glyph
                                        // because the stroke pass of the previous glyph left p2 in
                                        // stroke mode with the stroke color.
                                        p2.IsStroke = false;
                                        p2.Color = oldColor;

                                        // Left alignment for left-to-right text, or Right
                                        // alignment for right-to-left text, puts each glyph at the
                                        // left edge. The ink box's own left offset is subtracted
                                        // so that glyphs line up by their ink rather than by their
                                        // origin.
                                        if (!item.RightToLeft && item.TextAlignment == TextAlignment.Left
                                            || (item.RightToLeft && item.TextAlignment == TextAlignment.Right))
                                        {
                                            canvas.DrawText(txt[i].ToString(), (float)-skTxtSize.Left + lineThickness / 2, -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);

                                            if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                            {
                                                p2.IsStroke = true;
                                                p2.Color = strokeColor;
                                                p2.StrokeWidth = lineThickness;

                                                canvas.DrawText(txt[i].ToString(), -(float)skTxtSize.Left + lineThickness / 2, -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);
                                            }
                                        }
                                        else if (item.TextAlignment == TextAlignment.Center ||
                                                item.TextAlignment == TextAlignment.Justify)
                                        {
                                            // Center and Justify both centre each glyph in w. For
                                            // example, a glyph 10 wide in w 50 with no stroke has
                                            // its ink starting at x 20.
                                            canvas.DrawText(txt[i].ToString(), -(float)skTxtSize.Left + ((float)w - skTxtSize.Width - lineThickness) / 2, -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);

                                            if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                            {
                                                p2.IsStroke = true;
                                                p2.Color = strokeColor;
                                                p2.StrokeWidth = lineThickness;

                                                canvas.DrawText(txt[i].ToString(), -(float)skTxtSize.Left + ((float)w - skTxtSize.Width - lineThickness) / 2, -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);
                                            }
                                        }
                                        else
                                        {
                                            // Every remaining case pushes the glyph against the
                                            // right edge, less the stroke thickness.
                                            canvas.DrawText(txt[i].ToString(), -(float)skTxtSize.Left + ((float)w - skTxtSize.Width - lineThickness), -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);

                                            if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                            {
                                                p2.IsStroke = true;
                                                p2.Color = strokeColor;
                                                p2.StrokeWidth = lineThickness;

                                                canvas.DrawText(txt[i].ToString(), -(float)skTxtSize.Left + ((float)w - skTxtSize.Width - lineThickness), -skTxtSize.Top + vsum.Height + lineThickness / 2, p2);
                                            }
                                        }
                                        if (skTxtSize.Width + lineThickness > vsum.Width) vsum.Width = skTxtSize.Width + lineThickness;
                                        // The next row starts below this glyph's ink height plus
                                        // the descent and the stroke. For example, a glyph 12 high
                                        // with descent 3 moves down 15 pixels.
                                        vsum.Height += skTxtSize.Height + descent + lineThickness;
                                    }
                                }
                            }
                        }
                    }
                    #region autofit
                    else if (item.Sizing == TextSizing.FontSizeScaling)
                    {
                        //autofit horizontal and vertical
                        p.Typeface = FontRegistry.GetInstance().GetFontTypeface(item.Font);
                        ApplyFallbackTypeface(p, txt);

                        using (var p2 = p.Clone())
                        {
                            // The fit search grows the text size in steps of this amount, starting
                            // from it, so the number of measurements rises with the final size.
                            float smallScale = 1f;

                            p2.TextSize = smallScale;

                            SKRect skTxtSize = SKRect.Empty;
                            bool autofit = true;
                            float strokeWidth = 0;
                            // An outline shrinks the fitting box by its width so that the stroked
                            // text still fits.
                            if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                            {
                                strokeWidth = (float)UnitConversion.UnitToPixel(item.StrokeThickness, item.UnitType);
                                w -= strokeWidth;
                                h -= strokeWidth;
                            }

                            // The minimum size overrides the fit, so once the size has been raised
                            // to it, the text may overflow the box.
                            float minFontSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.MinFontSize);

                            //grow the font until the text does not fit anymore, then take one step back
                            while (autofit)
                            {
                                p2.SubpixelText = true;
                                p2.MeasureText(txt, ref skTxtSize);

                                // Text with no ink at the current size, such as spaces only, stops
                                // the search and is drawn at that size.
                                if (skTxtSize.Width <= 0 || skTxtSize.Height <= 0)
                                    break;

                                // Example: in a box 100 wide, text 98 wide at size 20 and 103 wide
                                // at size 21 makes the loop step back to 20 and stop.
                                if (skTxtSize.Width > w || skTxtSize.Height > h)
                                {
                                    p2.TextSize -= smallScale;
                                    if (minFontSize >= p2.TextSize)
                                    {
                                        p2.TextSize = minFontSize;
                                    }
                                    break;
                                }

                                p2.TextSize += smallScale;
                                if (minFontSize >= p2.TextSize)
                                {
                                    p2.TextSize = minFontSize;
                                }
                            }

                            // Top alignment needs no shift. Bottom and middle alignment use the
                            // height left over after the measured ink box.
                            if (item.TextVerticalAlignment == TextVerticalAlignment.Bottom)
                            {
                                canvas.Translate(0, ((float)h - skTxtSize.Height));
                            }
                            else if (item.TextVerticalAlignment == TextVerticalAlignment.Middle)
                            {
                                canvas.Translate(0, (((float)h - skTxtSize.Height)) / 2);
                            }

                            // The same alignment rules apply as in the other modes. Left for
                            // left-to-right text, or Right for right-to-left text, draws at the
                            // left edge; Center and Justify centre; anything else aligns right.
                            if (!item.RightToLeft && item.TextAlignment == TextAlignment.Left
                                || (item.RightToLeft && item.TextAlignment == TextAlignment.Right))
                            {
                                canvas.DrawText(txt, -skTxtSize.Left, -skTxtSize.Top, p2);

                                if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                {
                                    p2.IsStroke = true;
                                    p2.Color = SKColor.Parse(item.StrokeColorHex);
                                    p2.StrokeWidth = strokeWidth;

                                    //Draw the text with a stroke outline
                                    canvas.DrawText(txt, -skTxtSize.Left, -skTxtSize.Top, p2);
                                }
                            }
                            else if (item.TextAlignment == TextAlignment.Center ||
                                item.TextAlignment == TextAlignment.Justify)
                            {
                                canvas.DrawText(txt, -(float)skTxtSize.Left + ((float)w - skTxtSize.Width) / 2, -skTxtSize.Top, p2);

                                if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                {
                                    p2.IsStroke = true;
                                    p2.Color = SKColor.Parse(item.StrokeColorHex);
                                    p2.StrokeWidth = strokeWidth;

                                    //Draw the text with a stroke outline
                                    canvas.DrawText(txt, -(float)skTxtSize.Left + ((float)w - skTxtSize.Width) / 2, -skTxtSize.Top, p2);
                                }
                            }
                            else
                            {
                                canvas.DrawText(txt, -(float)skTxtSize.Left + ((float)w - skTxtSize.Width), -skTxtSize.Top, p2);

                                if (item.StrokeThickness > 0 && !String.IsNullOrEmpty(item.StrokeColorHex) && !isNativeFont)
                                {
                                    p2.IsStroke = true;
                                    p2.Color = SKColor.Parse(item.StrokeColorHex);
                                    p2.StrokeWidth = strokeWidth;

                                    //Draw the text with a stroke outline
                                    canvas.DrawText(txt, -(float)skTxtSize.Left + ((float)w - skTxtSize.Width), -skTxtSize.Top, p2);
                                }
                            }
                        }
                    }
                    #endregion autofit
                    else
                    {
                        // Nonzero spacing places the characters one at a time. This path ignores
                        // markup, wrapping and line spacing, and draws a single line.
                        float charSpacing = (float)item.CharSpacing;

                        if (charSpacing != 0)
                        {
                            //negative charSpacing is handled normally.
                            charSpacing = (float)UnitConversion.UnitToPixel(charSpacing, item.UnitType);

                            p.Typeface = FontRegistry.GetInstance().GetFontTypeface(item.Font);
                            ApplyFallbackTypeface(p, txt);

                            using (var p2 = p.Clone())
                            {
                                p2.TextSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.Font.Size);

                                SKRect skTxtSize = SKRect.Empty;
                                p2.SubpixelText = true;
                                p2.MeasureText(txt, ref skTxtSize);

                                // x starts at the negated left ink offset of the whole string, so
                                // the first glyph's ink touches the left edge.
                                float x = -skTxtSize.Left;

                                // y is set from the ascent below, which puts the first baseline
                                // one ascent under the top of the box.
                                SKFontMetrics fm = p2.FontMetrics;

                                //Text starts at the top line: add -ascent for the first line
                                float y = -fm.Ascent;

                                if (item.TextVerticalAlignment == TextVerticalAlignment.Bottom)
                                {
                                    canvas.Translate(0, ((float)h - skTxtSize.Height));
                                }
                                else if (item.TextVerticalAlignment == TextVerticalAlignment.Middle)
                                {
                                    canvas.Translate(0, (((float)h - skTxtSize.Height)) / 2);
                                }

                                // Widths are measured once and stored so that the alignment offset
                                // and the drawing pass use the same values.
                                float totalW = 0;
                                float cw = 0;
                                List<float> cwList = new List<float>();
                                char c = '\0';
                                for (int i = 0; i < txt.Length; i++)
                                {
                                    c = txt[i];

                                    cw = p2.MeasureText(c.ToString(), ref skTxtSize);
                                    cw = Math.Max(cw, skTxtSize.Width);
                                    cwList.Add(cw);

                                    // Spacing goes only between characters. For example, widths
                                    // 10, 12 and 10 with spacing 2 give a total of 36, and
                                    // centring in w 100 then shifts x by 32. Negative spacing
                                    // overlaps neighbouring characters by the same rule.
                                    totalW += cw + (i < txt.Length - 1 ? charSpacing : 0);//after a last char, no spacing is drawn
                                }

                                // Left for left-to-right text, or Right for right-to-left text,
                                // keeps x at the left edge. Justify is centred in the same way as
                                // Center.
                                if (!item.RightToLeft && item.TextAlignment == TextAlignment.Left
                                    || (item.RightToLeft && item.TextAlignment == TextAlignment.Right))
                                {
                                }
                                else if (item.TextAlignment == TextAlignment.Center ||
                                      item.TextAlignment == TextAlignment.Justify)
                                {
                                    x += ((float)w - totalW) / 2;
                                }
                                else
                                {
                                    x += (float)w - totalW;
                                }

                                // Each character advances by its own stored width plus the
                                // spacing, with no pair kerning.
                                for (int i = 0; i < txt.Length; i++)
                                {
                                    c = txt[i];
                                    cw = cwList[i];

                                    canvas.DrawText(c.ToString(), x, y, p2);

                                    x += cw + (i < txt.Length - 1 ? charSpacing : 0);//after a last char, no spacing is drawn
                                }
                            }
                        }
                        else
                        {
                            using (var pr = new TextLayout())//pr Paragraph Renderer
                            {
                                // Regular fonts get the item's font size and full markup parsing.
                                // Native printer fonts, in the branch below, take the whole text
                                // as one plain run.
                                if (!isNativeFont)
                                {
                                    p.TextSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.Font.Size);
                                    // Alignment codes passed to TextLayout are 0 for left, 1 for
                                    // center, 2 for right and 3 for justify.
                                    if (item.TextAlignment == TextAlignment.Left) pr.SetAlignment(0);
                                    else if (item.TextAlignment == TextAlignment.Right) pr.SetAlignment(2);
                                    else if (item.TextAlignment == TextAlignment.Center) pr.SetAlignment(1);
                                    else if (item.TextAlignment == TextAlignment.Justify) pr.SetAlignment(3);

                                    // The paint color's string form becomes the default color for
                                    // runs that set none. The font's bold, italic, underline and
                                    // strikeout flags apply to plain text and to the fallback
                                    // runs.
                                    AddFormattedRuns(pr, txt, item.Font.Bold, item.Font.Italic, item.Font.Underline, item.Font.Strikeout, p.Color.ToString());
                                }
                                else
                                {
                                    //for native printer (bitmap) fonts
                                    TextLine line = new TextLine(txt, false, false, false, false, string.Empty, string.Empty, string.Empty, null);
                                    // SetFontSize receives the color string here, as it does for
                                    // the other single runs built in this file.
                                    line.SetFontSize(p.Color.ToString());
                                    pr.GetRuns().Add(line);

                                    // The /72*96 factor reads the scale as points at 96 pixels per
                                    // inch, so 12 gives 16 pixels. Native fonts are not justified:
                                    // Justify falls back to code 0.
                                    p.TextSize = (float)(((UnitConversion.GetFontScale(item.Font) / 72.0) * 96));
                                    if (item.TextAlignment == TextAlignment.Left) pr.SetAlignment(0);
                                    else if (item.TextAlignment == TextAlignment.Right) pr.SetAlignment(2);
                                    else if (item.TextAlignment == TextAlignment.Center) pr.SetAlignment(1);
                                    else if (item.TextAlignment == TextAlignment.Justify) pr.SetAlignment(0);
                                }

                                // ApplyFallbackTypeface checks the raw text, including any markup
                                // characters, not the parsed runs.
                                p.Typeface = FontRegistry.GetInstance().GetFontTypeface(item.Font);
                                ApplyFallbackTypeface(p, txt);

                                //update RightToLeft flag
                                pr.SetRightToLeft(item.RightToLeft);

                                // Every text run, but none of the line-break markers, is wrapped
                                // in the two looked-up strings. This applies only to the
                                // TextLayout runs, not to the single-line drawing modes above.
                                if (pr.IsRightToLeft())
                                {
                                    for (int i = 0; i < pr.GetRuns().Count; i++)
                                    {
                                        if (!pr.GetRuns()[i].GetIsLineBreak())
                                        {
                                            pr.GetRuns()[i].SetText(ResourceStrings2.GetString(1461139605) + pr.GetRuns()[i].GetText() + ResourceStrings2.GetString(1461139609));
                                        }
                                    }
                                }

                                bool horizontalAlingRTL = item.RightToLeft;

                                // offsetX shifts the laid-out lines horizontally when a single
                                // line is wider than the box, and defaultAscent places the first
                                // baseline for LayoutLines.
                                int first = 0;
                                float offsetX = 0;
                                float defaultAscent = 0;

                                // Binary search over whole text sizes between 1 and the box
                                // height. For h 100 and text that fits up to size 62, the sizes
                                // tried are 49, 74, 61, 67, 64, 62, 63 and then 62 again, and the
                                // loop stops at 62 when the next midpoint equals lower.
                                if (item.Sizing == TextSizing.ParagraphScaling || item.Sizing == TextSizing.ParagraphScalingAndFill)
                                {
                                    // With overflow set to throw, a failed measurement counts as
                                    // too large, and the catch below shrinks the size.
                                    pr.SetThrowOnOverflow(true);
                                    float minFontSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.MinFontSize);

                                    //binary search of the font size between 1 and the available height
                                    float lower = 1;
                                    float upper = (float)Math.Floor(h);
                                    // start in the middle of the existing bounds
                                    float bottom = (float)(Math.Floor((double)(upper - lower) / 2));

                                    var orginalTextSize = p.TextSize;

                                    // The original size is kept as the cap for ParagraphScaling
                                    // and is handed to the layout as its base size.
                                    pr.SetBaseTextSize(orginalTextSize);

                                    p.TextSize = bottom;

                                    float height = 0;
                                    bool again = true;

                                    while (again)
                                    {
                                        // Line spacing, ascent padding and descent padding depend
                                        // on the font metrics, so they are refreshed for each size
                                        // tried before measuring.
                                        pr.SetLineSpacing((float)(p.FontMetrics.Leading + UnitConversion.UnitToPixel(item.LineSpacing, item.UnitType)));
                                        pr.SetAscentPadding((float)(-p.FontMetrics.Ascent));
                                        pr.SetDescentPadding((float)(p.FontMetrics.Descent));

                                        defaultAscent = -p.FontMetrics.Ascent;

                                        // When antialiasing is off, the ascent is read with
                                        // antialiasing switched on for a moment and then switched
                                        // back, so the paint keeps the item's setting.
                                        if (!p.IsAntialias)
                                        {
                                            p.IsAntialias = true;
                                            defaultAscent = -p.FontMetrics.Ascent;//measured with antialiasing on
                                            p.IsAntialias = false;
                                        }

                                        try
                                        {
                                            height = pr.MeasureWrappedText(p, (float)w, out first);

                                            // A non-positive height, for example when there are no
                                            // runs, ends the search at the current size.
                                            if (height <= 0)
                                            {
                                                break;
                                            }
                                            else if (height > h)
                                            {
                                                // Too tall: the tried size becomes the upper bound,
                                                // and the next try is halfway down towards lower.
                                                upper = bottom;

                                                bottom = (float)Math.Floor((double)(lower + ((bottom - lower)) / 2));

                                                if (bottom == upper) break;

                                                p.TextSize = ((float)bottom);
                                            }
                                            else
                                            {
                                                // Fits: the tried size becomes the lower bound, and
                                                // the next try is halfway up. When that midpoint
                                                // equals lower, the search ends with the fitting
                                                // size still set.
                                                lower = bottom;

                                                bottom = (float)Math.Floor((double)(lower + ((upper - lower) / 2)));

                                                if (bottom == lower) break;

                                                p.TextSize = ((float)bottom);
                                            }
                                        }
                                        catch
                                        {

                                            // An exception is treated as overflow. At size 1 or
                                            // below the search stops and keeps the current size.
                                            if (bottom <= 1)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                upper = bottom;

                                                bottom = (float)Math.Floor((double)(lower + ((bottom - lower)) / 2));

                                                if (bottom <= 0) break;

                                                p.TextSize = ((float)bottom);
                                            }
                                        }
                                    }

                                    // ParagraphScaling only shrinks the text. For example, a fit
                                    // of 62 with an original size of 16 is capped at 16, while
                                    // ParagraphScalingAndFill keeps 62.
                                    if (item.Sizing == TextSizing.ParagraphScaling)
                                    {
                                        //never exceed the original font size
                                        if (p.TextSize > orginalTextSize)
                                        {
                                            p.TextSize = (float)(orginalTextSize);
                                        }
                                    }

                                    // The minimum size is applied last, so it wins over both the
                                    // fit and the cap, even if the text then overflows.
                                    if (minFontSize > p.TextSize)
                                    {
                                        p.TextSize = (float)(minFontSize);
                                    }
                                }
                                else
                                {
                                    //ScaleX and ScaleY are applied as canvas scaling
                                    if (item.ScaleX != 1 || item.ScaleY != 1)
                                    {
                                        // ScaleX and ScaleY take effect only with Sizing None and
                                        // only when both are positive. They scale everything drawn
                                        // afterwards, so the layout width w is also stretched by
                                        // ScaleX on the device.
                                        if (item.ScaleX > 0 && item.ScaleY > 0 && item.Sizing == TextSizing.None)
                                        {
                                            canvas.Scale((float)item.ScaleX, (float)item.ScaleY);
                                        }
                                    }

                                    // For single-line or native items, when the text is wider than
                                    // the box, w is widened to the text width so the whole line
                                    // fits the layout width. offsetX then shifts the line so that
                                    // the overflow goes away from the aligned edge.
                                    if (isNativeFont || !item.Multiline)
                                    {
                                        SKRect skTxtSize = SKRect.Empty;

                                        p.SubpixelText = true;
                                        float textw = p.MeasureText(horizontalAlingRTL ? BidiConverter.ToVisualOrder(txt) : txt, ref skTxtSize);
                                        textw = Math.Max(skTxtSize.Width, textw);

                                        float textwMore = 0;
                                        if (horizontalAlingRTL)
                                        {
                                            // Extra width margin: 0.02 of the DPI for
                                            // right-to-left text, about 4.06 at 203 dpi, and
                                            // otherwise half a pixel.
                                            textwMore = (float)(0.02 * item.Dpi);
                                        }
                                        else
                                        {
                                            textwMore = 0.5f;
                                        }

                                        textw += textwMore;

                                        // Left and Justify overflow to the right, except that
                                        // right-to-left text is shifted so its overflow goes left.
                                        // For example, w 100 and text 120 give offsetX -20.
                                        if ((item.TextAlignment == TextAlignment.Left) || (item.TextAlignment == TextAlignment.Justify))
                                        {
                                            if (textw > w)
                                            {
                                                if (item.RightToLeft)
                                                {
                                                    offsetX = (float)w - textw;
                                                }
                                                w = textw;
                                            }
                                        }
                                        else if (item.TextAlignment == TextAlignment.Center)
                                        {
                                            if (textw > w)
                                            {
                                                // Center splits the overflow evenly. For example, w
                                                // 100 and text 120 give offsetX -10 and w 120.
                                                offsetX = ((float)w - textw) / 2;
                                                w = textw;
                                            }
                                        }
                                        else if (item.TextAlignment == TextAlignment.Right)
                                        {
                                            if (textw > w)
                                            {
                                                // For left-to-right text, Right overflows to the
                                                // left. Right-to-left text keeps offsetX 0 and
                                                // overflows to the right.
                                                if (!item.RightToLeft)
                                                {
                                                    offsetX = (float)w - textw;
                                                }
                                                w = textw;
                                            }
                                        }
                                    }
                                }

                                // The metrics are set again from the final text size, since the
                                // search, the caps or the native size may have changed it.
                                pr.SetLineSpacing((float)(p.FontMetrics.Leading + UnitConversion.UnitToPixel(item.LineSpacing, item.UnitType)));
                                pr.SetAscentPadding((float)(-p.FontMetrics.Ascent));
                                pr.SetDescentPadding((float)(p.FontMetrics.Descent));

                                defaultAscent = -p.FontMetrics.Ascent;

                                if (!p.IsAntialias)
                                {
                                    p.IsAntialias = true;
                                    defaultAscent = -p.FontMetrics.Ascent;//measured with antialiasing on
                                    p.IsAntialias = false;
                                }

                                // The layout gets the item font only when a custom font file is
                                // set, or when the font name contains the looked-up string.
                                // Otherwise it receives null.
                                if (string.IsNullOrWhiteSpace(item.Font.CustomFontFile))
                                {
                                    if (!string.IsNullOrWhiteSpace(item.Font.Name) && item.Font.Name.Contains(ResourceStrings2.GetString(1460771115)))
                                    {
                                        pr.SetFont(item.Font);
                                    }
                                    else
                                    {
                                        pr.SetFont(null);
                                    }
                                }
                                else
                                {
                                    pr.SetFont(item.Font);
                                }

                                // Vertical placement measures the wrapped height at the final size
                                // and width, and Top needs no shift. Text taller than the box
                                // gives a negative shift, which moves bottom- or middle-aligned
                                // text upward past the top of the box.
                                if (item.TextVerticalAlignment == TextVerticalAlignment.Bottom)
                                {
                                    int t = 0;
                                    var th = pr.MeasureWrappedText(p, (float)w, out t);
                                    canvas.Translate(0, ((float)h - th));
                                }
                                else if (item.TextVerticalAlignment == TextVerticalAlignment.Middle)
                                {
                                    int t = 0;
                                    var th = pr.MeasureWrappedText(p, (float)w, out t);
                                    canvas.Translate(0, (((float)h - th)) / 2);
                                }

                                // Draws the runs at the translated origin, with the first baseline
                                // at defaultAscent, shifted by offsetX, using w as the line width.
                                pr.LayoutLines(canvas, p, offsetX, defaultAscent, (float)w);
                            }
                        }
                    }
                }
            }

            // Restores the state saved at the start. An own canvas is disposed, while the bitmap
            // it drew into is returned for the caller to own.
            canvas.Restore();

            if (renderCanvas == null)
                canvas.Dispose();

            return bm;
        }
        catch (System.Exception ex)
        {
            // On a caller's canvas, the saved state is restored so that a failure leaves its
            // transform and clip as they were. An own bitmap is simply not returned.
            if (renderCanvas != null && saved)
                renderCanvas.Restore();

            LastError = ex.Message;

            return null;
        }
    }

    /// <summary>
    /// True when the text contains one of three pairs of marker strings anywhere and in any order,
    /// or when it passes the stricter RTF or HTML checks. The cheap Contains tests run first.
    /// </summary>
    internal static bool IsMarkupText(string str)
    {
        if (str.Contains(ResourceStrings2.GetString(1461135329)) && str.Contains(ResourceStrings2.GetString(1461135325)))
        {
            return true;
        }
        else if (str.Contains(ResourceStrings2.GetString(1461135351)) && str.Contains(ResourceStrings2.GetString(1461135318)))
        {
            return true;
        }
        else if (str.Contains(ResourceStrings2.GetString(1461135357)) && str.Contains(ResourceStrings2.GetString(1461135299)))
        {
            return true;
        }
        else if (IsRtfText(str))
        {
            return true;
        }
        else
        {
            return IsHtmlText(str);
        }
    }

    /// <summary>
    /// The markers must sit exactly at both ends of the raw string, so leading or trailing
    /// whitespace makes the check fail.
    /// </summary>
    internal static bool IsRtfText(string str)
    {
        return (str.StartsWith(ResourceStrings2.GetString(1461139577)) && str.EndsWith(ResourceStrings2.GetString(1461139487)));
    }

    internal static bool IsHtmlText(string str)
    {
        if (string.IsNullOrEmpty(str))
            return false;

        // An empty trim array trims white space, so surrounding spaces and line breaks are ignored
        // here, unlike in IsRtfText.
        if (!str.TrimStart(new char[] { }).StartsWith(ResourceStrings2.GetString(1461135546)))
            return false;

        return (str.TrimEnd(new char[] { }).EndsWith(ResourceStrings2.GetString(1460742288)));
    }

    // Font size with pixel or point suffix, or a bare number as pixels.
    internal static float? ParseFontSize(string raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
            return null;

        // The value is trimmed and lower-cased first, so the suffix checks are case-insensitive. A
        // suffixed value whose number does not parse falls through to the later checks and finally
        // returns null. 12,5 is rejected because the invariant culture accepts only a dot as the
        // decimal separator.
        string t = raw.Trim().ToLowerInvariant();
        if (t.EndsWith(ResourceStrings2.GetString(1461139591)))
        {
            double px;
            if (double.TryParse(
                    t.Substring(0, t.Length - 2),
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out px))
                return (float)UnitConversion.FontUnitToPixel(FontUnit.Pixel, px);
        }

        if (t.EndsWith(ResourceStrings2.GetString(1461135503)))
        {
            double pt;
            if (double.TryParse(
                    t.Substring(0, t.Length - 2),
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out pt))
                return (float)UnitConversion.FontUnitToPixel(FontUnit.Point, pt);
        }

        // Bare numeric = CSS-style pixel height
        {
            double px;
            // A bare number is read as pixels, so 12.5 becomes FontUnitToPixel(Pixel, 12.5).
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out px))
                return (float)UnitConversion.FontUnitToPixel(FontUnit.Pixel, px);
        }

        return null;
    }

    /// <summary>
    /// Updates style in place from one opening tag. A looked-up marker anywhere in the tag sets
    /// NeedsSpanWrap, and the declarations inside the style attribute override inherited values one
    /// by one.
    /// </summary>
    static void ApplyOpenTag(HtmlStyle style, string tag)
    {
        if (tag.Contains(ResourceStrings2.GetString(1461135508)))
            style.NeedsSpanWrap = true;

        int fi = tag.IndexOf(ResourceStrings2.GetString(1461135460));
        if (fi == -1)
            return;

        // The attribute value runs up to the last double quote in the tag. With no quote after the
        // attribute start, the style is left unchanged.
        int q = tag.LastIndexOf('"');
        if (fi + 7 >= q)
            return;

        // The value is split at semicolons into key:value declarations, starting a fixed seven
        // characters after the position where the attribute text was found.
        string[] parts = tag.Substring(fi + 7, q - (fi + 7)).Split(new[] { ';' });
        foreach (string part in parts)
        {
            int c = part.IndexOf(':');
            // A declaration is skipped when it has no colon, when its key is shorter than two
            // characters, or when nothing follows the colon.
            if (c <= 1 || c + 1 >= part.Length)
                continue;

            string propKey = part.Substring(0, c).Trim();
            string propVal = part.Substring(c + 1).Trim();

            // Keys are compared exactly and case-sensitively. Bold and italic become true only for
            // one exact value each, so any other value turns them off. A font size that
            // ParseFontSize rejects sets null, which drops the inherited size.
            if (propKey == ResourceStrings2.GetString(1461135478))
                style.ForeColor = propVal;
            else if (propKey == ResourceStrings2.GetString(1461135482))
                style.BackColor = propVal;
            else if (propKey == ResourceStrings2.GetString(1461135445))
                style.Bold = (propVal == ResourceStrings2.GetString(1461147624));
            else if (propKey == ResourceStrings2.GetString(1461135395))
                style.Italic = (propVal == ResourceStrings2.GetString(1461147647));
            else if (propKey == ResourceStrings2.GetString(1461135408))
                style.FontFamily = propVal;
            else if (propKey == ResourceStrings2.GetString(1461135374))
                style.FontSize = ParseFontSize(propVal);
            else if (propKey == ResourceStrings2.GetString(1461135390))
            {
                // Underline and strikeout are tested with Contains, so one value can switch on
                // both, and a value naming neither turns both off.
                style.Underline = propVal.Contains(ResourceStrings2.GetString(1461139770));
                style.Strikeout = propVal.Contains(ResourceStrings2.GetString(1461139722));
            }
        }
    }

    /// <summary>
    /// Ordinal comparison of token at position i. A token that would run past the end returns false
    /// instead of throwing.
    /// </summary>
    static bool TokenMatchesAt(string rtf, int i, string token)
    {
        if (i + token.Length > rtf.Length)
            return false;
        return string.CompareOrdinal(rtf, i, token, 0, token.Length) == 0;
    }

    /// <summary>
    /// Matches the looked-up prefix plus cw at i only when a delimiter follows: a space, tab, CR,
    /// LF, '&gt;' or '/'. A longer name with the same start therefore does not match, and a match
    /// at the very end of the string fails.
    /// </summary>
    static bool IsOpenBraceControlWordAt(string rtf, int i, string cw)
    {
        string t = ResourceStrings2.GetString(1460779128) + cw;
        if (!TokenMatchesAt(rtf, i, t))
            return false;
        int n = i + t.Length;
        if (n >= rtf.Length)
            return false;
        char c = rtf[n];
        return c == ' ' || c == '>' || c == '\t' || c == '\r' || c == '\n' || c == '/';
    }

    /// <summary>
    /// Regex.Match finds the first match anywhere in the text. When the matched text contains a
    /// line break, the code removes as many characters as the match is long, from the front for the
    /// first pattern and from the end for the second.
    /// </summary>
    static string StripBrokenRtfParagraphLines(string rtf)
    {
        var rxPard = System.Text.RegularExpressions.Regex.Match(rtf, ResourceStrings2.GetString(1461147584));
        if (rxPard.Value.Length > 0 &&
            (rxPard.Value.Contains('\n') || rxPard.Value.Contains('\r')))
            rtf = rtf.Substring(rxPard.Value.Length);

        var rxPlain = System.Text.RegularExpressions.Regex.Match(rtf, ResourceStrings2.GetString(1461147607));
        if (rxPlain.Value.Length > 0 &&
            (rxPlain.Value.Contains('\n') || rxPlain.Value.Contains('\r')))
            rtf = rtf.Substring(0, rtf.Length - rxPlain.Value.Length);

        return rtf;
    }

    /// <summary>
    /// Reads one element: the tag up to the first '&gt;', applied through ApplyOpenTag, and the
    /// HTML-decoded text up to the last '&lt;'. Input without '&gt;' becomes one plain run in the
    /// given color, and with no '&lt;' after the tag the text is empty.
    /// </summary>
    internal static TextLine ParseHtmlRun(string html, string lineColorHex)
    {
        var style = new HtmlStyle();
        style.ForeColor = lineColorHex;

        int gt = html.IndexOf('>');
        if (gt == -1)
        {
            var plainRun = new TextLine();
            plainRun.SetText(html);
            plainRun.SetFontSize(lineColorHex);
            return plainRun;
        }

        string openTag = html.Substring(0, gt + 1);
        ApplyOpenTag(style, openTag);

        int lt = html.LastIndexOf('<');
        string innerText = System.Web.HttpUtility.HtmlDecode(
            lt > gt ? html.Substring(gt + 1, lt - gt - 1) : string.Empty);

        return new TextLine(
            style.NeedsSpanWrap ? ResourceStrings2.GetString(1461139605) + innerText + ResourceStrings2.GetString(1461139609) : innerText,
            style.Bold,
            style.Italic,
            style.Underline,
            style.Strikeout,
            style.FontFamily,
            style.ForeColor,
            style.BackColor,
            style.FontSize);
    }

    /// <summary>
    /// Single-pass scanner over the markup. Plain characters collect in TextBuffer, and each
    /// recognised tag first flushes the buffer as a run in the current style. StyleStack keeps the
    /// base style at the bottom, and openTags mirrors every push so that a closing tag pops only
    /// when the innermost open tag has the same name.
    /// </summary>
    internal static List<TextLine> ParseHtmlRuns(string html, string lineColorHex)
    {
        var context = new HtmlParseContext();
        context.Runs = new List<TextLine>();
        context.StyleStack = new Stack<HtmlStyle>();
        context.StyleStack.Push(new HtmlStyle() { ForeColor = lineColorHex });

        //unclosed tags are allowed; closing tags only pop a matching open tag
        var openTags = new Stack<string>();

        context.TextBuffer = new StringBuilder();
        context.HasOutput = false;
        context.PendingLineBreak = false;

        int idx = 0;
        int len = html.Length;
        while (idx < len)
        {
            // A break left pending by a block end is written here, so a break appears only when
            // more content follows it.
            if (html[idx] != '<')
            {
                AppendLineBreakIfPending(ref context);
                context.TextBuffer.Append(html[idx]);
                idx++;
            }
            else if (TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461139530))
                || TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461147610))
                || TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461147566)))
            {
                // The explicit break marker is added even right after another break, so repeated
                // break tags give empty lines, unlike pending block breaks, which collapse.
                AppendRunSegment(ref context);
                AppendLineBreakIfPending(ref context);
                context.Runs.Add(new TextLine(true));//new line meta object
                context.HasOutput = true;

                // Advances by a fixed count for each of the three token variants, so each count
                // has to equal the length of its token.
                idx += TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461147566))
                    ? 6
                    : TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461147610))
                    ? 5
                    : 4;
            }
            else if (TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461139506)))
            {
                // A closing tag of the first kind flushes the text and pops one style, but only if
                // that kind is innermost; otherwise the tag is consumed and nothing changes. The
                // fixed advance of 7 must match the token length.
                AppendRunSegment(ref context);

                if (openTags.Count > 0 && openTags.Peek() == ResourceStrings2.GetString(1461147571))
                {
                    openTags.Pop();
                    context.StyleStack.Pop();
                }

                idx += 7;
            }
            else if (TokenMatchesAt(html, idx, ResourceStrings2.GetString(1461147526)))
            {
                AppendRunSegment(ref context);

                if (openTags.Count > 0 && openTags.Peek() == ResourceStrings2.GetString(1461147533))
                {
                    openTags.Pop();
                    context.StyleStack.Pop();
                }

                // Closing the second kind only marks a break as pending. The break is written when
                // later content appears, so a closing tag at the end adds no empty line.
                context.PendingLineBreak = true;

                idx += 4;
            }
            else if (IsOpenBraceControlWordAt(html, idx, ResourceStrings2.GetString(1461147571)))
            {
                // Opening the first kind pushes a clone of the current style changed by the tag's
                // declarations, so properties the tag does not set are inherited from the
                // enclosing element.
                AppendRunSegment(ref context);
                AppendLineBreakIfPending(ref context);

                int closePos = html.IndexOf('>', idx);
                // A '<' with no later '>' is kept as a literal character, and scanning resumes at
                // the next character.
                if (closePos == -1)
                {
                    context.TextBuffer.Append(html[idx]);
                    idx++;
                    continue;
                }

                //new style inherits the current one
                var newTag = context.StyleStack.Peek().Clone();
                ApplyOpenTag(newTag, html.Substring(idx, closePos - idx + 1));
                context.StyleStack.Push(newTag);
                openTags.Push(ResourceStrings2.GetString(1461147571));
                idx = closePos + 1;
            }
            else if (IsOpenBraceControlWordAt(html, idx, ResourceStrings2.GetString(1461147533)))
            {
                AppendRunSegment(ref context);

                // The second kind starts on a new line, and the break is written immediately,
                // unless nothing has been output yet, so a block at the very start adds no leading
                // break.
                if (context.HasOutput)
                    context.PendingLineBreak = true;

                AppendLineBreakIfPending(ref context);

                int closePos = html.IndexOf('>', idx);
                if (closePos == -1)
                {
                    context.TextBuffer.Append(html[idx]);
                    idx++;
                    continue;
                }

                //new style inherits the current one
                var newTag = context.StyleStack.Peek().Clone();

                ApplyOpenTag(newTag, html.Substring(idx, closePos - idx + 1));

                context.StyleStack.Push(newTag);
                openTags.Push(ResourceStrings2.GetString(1461147533));
                idx = closePos + 1;
            }
            else
            {
                // Any other '<' is not a recognised tag, so it and the characters after it go into
                // the text as literals.
                AppendLineBreakIfPending(ref context);

                context.TextBuffer.Append(html[idx]);
                idx++;
            }
        }

        // Flushes the text after the last tag. A break still pending at the end is dropped.
        AppendRunSegment(ref context);

        return context.Runs;
    }

    /// <summary>
    /// Replaces the layout's runs with the parsed form of text. RTF and HTML-like input go through
    /// the markup parsers, text matched only by the marker pairs goes through the bracket-tag
    /// parser, and plain text becomes one run with the font flags and color.
    /// </summary>
    internal static void AddFormattedRuns(TextLayout layout, string text, bool bold, bool italic, bool underline, bool strikeout, string foreColorHex)
    {
        // Clearing first means the layout ends up holding only the runs for this text, and an
        // early return leaves it empty.
        layout.GetRuns().Clear();
        if (IsMarkupText(text))
        {
            if (IsRtfText(text))
            {
                string strText = text.Substring(6, text.Length - 6 - 7);
                // Whitespace-only content returns with no runs at all, so nothing is drawn.
                if (string.IsNullOrWhiteSpace(strText))
                    return;

                if (strText.Length > 0)
                {
                    var chunks = ParseHtmlRuns(strText, foreColorHex);
                    if (chunks != null && chunks.Count > 0)
                    {
                        layout.GetRuns().AddRange(chunks);
                        return;
                    }
                }
                // If parsing yields no runs, the whole original text, markers included, is drawn
                // as one run with the font flags.
                var line = new TextLine(text, bold, italic, underline, strikeout, string.Empty, string.Empty, string.Empty, null);
                line.SetFontSize(foreColorHex);
                layout.GetRuns().Add(line);
                return;
            }

            if (IsHtmlText(text))
            {
                // HTML goes through ParseMarkupRuns, which passes it through ConvertRtfToHtml
                // first and then scans the result with ParseHtmlRuns.
                var chunks = ParseMarkupRuns(text, foreColorHex);
                if (chunks != null && chunks.Count > 0)
                {
                    layout.GetRuns().AddRange(chunks);
                    return;
                }
                var line = new TextLine(text, bold, italic, underline, strikeout, string.Empty, string.Empty, string.Empty, null);
                line.SetFontSize(foreColorHex);
                layout.GetRuns().Add(line);
                return;
            }

            // Text recognised only by one of the marker pairs is read as bracket tags. An empty
            // result leaves the layout with no runs.
            var results = ParseBbCodeRuns(text, foreColorHex);
            layout.GetRuns().AddRange(results);
            return;
        }

        //plain text makes a single run
        var plainLine = new TextLine(text, bold, italic, underline, strikeout, string.Empty, string.Empty, string.Empty, null);
        plainLine.SetFontSize(foreColorHex);
        layout.GetRuns().Add(plainLine);
    }

    /// <summary>
    /// Works in two passes. The first pass copies the text into one string in which each segment is
    /// followed by a single char holding its style flags; the second splits that string at the flag
    /// chars into runs. For example, a[b]bc[/b]d is encoded as a,0,bc,1,d,0 and gives the runs a,
    /// bold bc, and d.
    /// </summary>
    internal static List<TextLine> ParseBbCodeRuns(string text, string foreColorHex)
    {
        const byte boldFlag = 1;
        const byte italicFlag = 2;
        const byte underlineFlag = 4;

        var results = new List<TextLine>();

        //every text segment is followed by a char holding its style flags
        var encoded = new StringBuilder();
        var segment = new StringBuilder();
        byte flags = 0;

        int len = text.Length;
        for (int index = 0; index < len; index++)
        {
            // An opening tag is a bracket, then b, i or u, then a closing bracket, matched
            // case-sensitively. Anything else stays as text.
            if (text[index] == '[' && index + 2 < len
                && (text[index + 1] == 'b' || text[index + 1] == 'i' || text[index + 1] == 'u')
                && text[index + 2] == ']')
            {
                // The segment gathered so far is closed with the flags in force, even when it is
                // empty, for example when a tag comes first. The second pass ignores empty
                // segments.
                encoded.Append(segment);
                encoded.Append((char)flags);
                segment.Length = 0;

                // Flags are added and subtracted rather than set and cleared. Balanced tags
                // therefore nest correctly, but a repeated opening tag shifts the value: [b][b]
                // gives 2, the italic bit.
                if (text[index + 1] == 'b') flags += boldFlag;
                if (text[index + 1] == 'i') flags += italicFlag;
                if (text[index + 1] == 'u') flags += underlineFlag;

                index += 2;
                continue;
            }

            // A closing tag ends the current segment with the flags that were in force inside it.
            if (text[index] == '[' && index + 3 < len && text[index + 1] == '/'
                && (text[index + 2] == 'b' || text[index + 2] == 'i' || text[index + 2] == 'u')
                && text[index + 3] == ']')
            {
                encoded.Append(segment);
                encoded.Append((char)flags);
                segment.Length = 0;

                if (text[index + 2] == 'b') flags -= boldFlag;
                if (text[index + 2] == 'i') flags -= italicFlag;
                if (text[index + 2] == 'u') flags -= underlineFlag;

                index += 3;
                continue;
            }

            segment.Append(text[index]);
        }

        // Text after the last tag gets its flag char here. Nothing is added when the text ends
        // with a tag.
        if (segment.Length > 0)
        {
            encoded.Append(segment);
            encoded.Append((char)flags);
        }

        string data = encoded.ToString();
        len = data.Length;
        int start = 0;
        for (int k = 0; k < len; k++)
        {
            // Chars with codes 0 to 7 are read as flag markers. Such a control character in the
            // input is read the same way and ends a segment there.
            int marker = data[k];
            if (marker > 7)
                continue;

            if (k - start > 0)
            {
                string part = data.Substring(start, k - start);
                // Marker 0 uses the plain constructor. Other markers use the styled one, with
                // strikeout off and no family, color, background or size.
                TextLine run = marker == 0
                    ? new TextLine(part)
                    : new TextLine(part, (marker & boldFlag) != 0, (marker & italicFlag) != 0, (marker & underlineFlag) != 0, false, string.Empty, string.Empty, string.Empty, null);
                run.SetFontSize(foreColorHex);
                results.Add(run);
            }
            start = k + 1;
        }

        if (len - start > 0)
        {
            var lastRun = new TextLine(data.Substring(start, len - start));
            lastRun.SetFontSize(foreColorHex);
            results.Add(lastRun);
        }

        return results;
    }

    /// <summary>
    /// Returns the index of the brace that closes the group opening at start, or -1 if the text
    /// ends first. Escaped braces and backslashes are skipped so they do not change the depth.
    /// start must point at a '{'; otherwise the first '}' takes the depth below zero and is not
    /// reported.
    /// </summary>
    static int FindMatchingBrace(string rtf, int start)
    {
        int depth = 0;
        for (int i = start; i < rtf.Length; i++)
        {
            char c = rtf[i];
            if (c == '\\' && i + 1 < rtf.Length && (rtf[i + 1] == '{' || rtf[i + 1] == '}' || rtf[i + 1] == '\\'))
            {
                i++;
                continue;
            }

            if (c == '{')
            {
                depth++;
            }
            else if (c == '}')
            {
                depth--;
                if (depth == 0)
                    return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the contents of the first accepted group whose control word is keyword, from just
    /// after the token to the group's closing brace, or null when there is none or it is
    /// unbalanced. A hit is accepted only when the text between the nearest preceding '{' and the
    /// token matches a looked-up pattern; otherwise the search continues after the hit.
    /// </summary>
    static string FindRtfDestination(string rtf, string keyword)
    {
        string token = ResourceStrings2.GetString(1460701647) + keyword;
        int from = 0;
        int pos;
        int open;
        while (true)
        {
            pos = rtf.IndexOf(token, from, StringComparison.Ordinal);
            // A hit at index 0 also returns null.
            if (pos <= 0)
                return null;

            open = rtf.LastIndexOf('{', pos);
            if (open != -1 && Regex.IsMatch(rtf.Substring(open + 1, pos - open - 1), ResourceStrings2.GetString(1461147541)))
                break;

            from = pos + token.Length;
        }

        int close = FindMatchingBrace(rtf, open);
        if (close == -1)
            return null;

        // The result excludes the keyword token and the closing brace, but includes any nested
        // groups.
        return rtf.Substring(pos + token.Length, close - (pos + token.Length));
    }

    /// <summary>
    /// Decodes one byte in the given code page. If GetEncoding throws for that code page, for
    /// example because it is unknown or no encoding provider supplies it, the byte is decoded with
    /// the looked-up fallback encoding instead.
    /// </summary>
    static string DecodeByte(byte value, int codePage)
    {
        try
        {
            return Encoding.GetEncoding(codePage).GetString(new byte[] { value });
        }
        catch
        {
            return Encoding.GetEncoding(ResourceStrings2.GetString(1460770994)).GetString(new byte[] { value });
        }
    }

    /// <summary>
    /// Subscript is not tested here, because FlushRtfText wraps subscripted text separately whether
    /// or not any other formatting is set.
    /// </summary>
    static bool IsDefaultFormat(RtfFormatState state)
    {
        return !state.Bold && !state.Italic && !state.Underline && !state.Strikeout
            && string.IsNullOrWhiteSpace(state.FontFamily)
            && string.IsNullOrWhiteSpace(state.ForeColor)
            && string.IsNullOrWhiteSpace(state.BackColor)
            && (!state.FontSize.HasValue || state.FontSize.Value <= 0);
    }

    /// <summary>
    /// Joins declarations for the properties that are set, in a fixed order: bold, italic,
    /// decorations, foreground, background, family, size. Unset values add nothing. The underline
    /// and strikeout words are the same lookups that ApplyOpenTag searches values for.
    /// </summary>
    static string BuildCssStyle(RtfFormatState state)
    {
        var declarations = new List<string>();
        if (state.Bold)
            declarations.Add(ResourceStrings2.GetString(1461139789));
        if (state.Italic)
            declarations.Add(ResourceStrings2.GetString(1461139749));

        var decorations = new List<string>();
        if (state.Underline)
            decorations.Add(ResourceStrings2.GetString(1461139770));
        if (state.Strikeout)
            decorations.Add(ResourceStrings2.GetString(1461139722));
        if (decorations.Count > 0)
            declarations.Add(ResourceStrings2.GetString(1461139737) + string.Join(ResourceStrings2.GetString(1460771115), decorations));

        if (!string.IsNullOrWhiteSpace(state.ForeColor))
            declarations.Add(ResourceStrings2.GetString(1461139697) + state.ForeColor);
        if (!string.IsNullOrWhiteSpace(state.BackColor))
            declarations.Add(ResourceStrings2.GetString(1461139650) + state.BackColor);
        if (!string.IsNullOrWhiteSpace(state.FontFamily))
            declarations.Add(ResourceStrings2.GetString(1461139674) + state.FontFamily);
        // FontSize already holds pixels. Invariant formatting keeps a dot as the decimal
        // separator, so 13.5 is written as 13.5 in any culture.
        if (state.FontSize.HasValue && state.FontSize.Value > 0)
            declarations.Add(ResourceStrings2.GetString(1461139638) + state.FontSize.Value.ToString(CultureInfo.InvariantCulture) + ResourceStrings2.GetString(1461139591));

        return string.Join(ResourceStrings2.GetString(1461139596), declarations);
    }

    /// <summary>
    /// Converts RTF into the markup that ParseHtmlRuns reads. It first collects the default code
    /// page, the font table and the color table. A scanner then walks the braces and control words
    /// with a stack of formatting states, writing styled text to Output whenever the formatting
    /// changes or a group ends.
    /// </summary>
    internal static string ConvertRtfToHtml(string rtf)
    {
        // 1252 is used unless a code page declaration matches. The matched number is not checked
        // against the available encodings; DecodeByte falls back when it is unusable.
        int defaultCodePage = 1252;
        Match codePageMatch = Regex.Match(rtf, ResourceStrings2.GetString(1461147488));
        if (codePageMatch.Success)
            defaultCodePage = int.Parse(codePageMatch.Groups[1].Value, CultureInfo.InvariantCulture);

        //font table: font index -> family name and code page
        var fontNames = new Dictionary<int, string>();
        var fontCodePages = new Dictionary<int, int>();
        // Each font maps from its table index to a family name and, when a charset is given, to a
        // code page from RtfCharsetToCodePage. Unknown charsets fall back to the document default.
        string fontTable = FindRtfDestination(rtf, ResourceStrings2.GetString(1461136009));
        if (fontTable != null)
        {
            foreach (Match fontMatch in Regex.Matches(fontTable, ResourceStrings2.GetString(1461147517)))
            {
                int fontIndex = int.Parse(fontMatch.Groups[1].Value, CultureInfo.InvariantCulture);
                string fontDefinition = fontMatch.Groups[2].Value;

                Match charsetMatch = Regex.Match(fontDefinition, ResourceStrings2.GetString(1461147476));
                if (charsetMatch.Success)
                {
                    int charset = int.Parse(charsetMatch.Groups[1].Value, CultureInfo.InvariantCulture);
                    int codePage;
                    fontCodePages[fontIndex] = RtfCharsetToCodePage.TryGetValue(charset, out codePage) ? codePage : defaultCodePage;
                }

                string fontName = Regex.Replace(fontDefinition, ResourceStrings2.GetString(1461147438), string.Empty)
                    .Replace(ResourceStrings2.GetString(1460742315), string.Empty)
                    .Replace(ResourceStrings2.GetString(1460742288), string.Empty)
                    .Trim();
                // Only the first non-empty name for an index is kept, so a duplicate index later
                // in the table does not replace it.
                if (fontName.Length > 0 && !fontNames.ContainsKey(fontIndex))
                    fontNames[fontIndex] = fontName;
            }
        }

        //color table: color index -> css color
        var colors = new List<string>();
        // Color entries are split at semicolons and kept in table order, so a position in the list
        // equals the RTF color number used by the color words below.
        string colorTable = FindRtfDestination(rtf, ResourceStrings2.GetString(1461136027));
        if (colorTable != null)
        {
            foreach (string entry in colorTable.Split(new char[] { ';' }))
            {
                Match redMatch = Regex.Match(entry, ResourceStrings2.GetString(1461147396));
                Match greenMatch = Regex.Match(entry, ResourceStrings2.GetString(1461147413));
                Match blueMatch = Regex.Match(entry, ResourceStrings2.GetString(1461147360));
                if (!redMatch.Success && !greenMatch.Success && !blueMatch.Success)
                {
                    // An entry with no component becomes an empty string, which IsDefaultFormat
                    // later treats as no color. A missing component counts as 0, so an entry with
                    // only red 255 is formatted with 255, 0, 0.
                    colors.Add(string.Empty);
                }
                else
                {
                    int red = redMatch.Success ? int.Parse(redMatch.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
                    int green = greenMatch.Success ? int.Parse(greenMatch.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
                    int blue = blueMatch.Success ? int.Parse(blueMatch.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
                    colors.Add(string.Format(ResourceStrings2.GetString(1461147390), red, green, blue));
                }
            }
        }

        // The base state holds the document code page and stays at the bottom of the stack.
        // SkipDepths records the brace depths of groups whose contents are skipped.
        var context = new RtfParseContext();
        context.FormatStack = new Stack<RtfFormatState>();
        context.FormatStack.Push(new RtfFormatState() { CodePage = defaultCodePage });
        context.SkipDepths = new Stack<int>();
        context.TextBuffer = new StringBuilder();
        context.Output = new StringBuilder();

        int depth = 0;
        int i = 0;
        int len = rtf.Length;
        while (i < len)
        {
            char c = rtf[i];
            if (c == '{')
            {
                // While skipping, no state is pushed for nested groups, and their closing braces
                // pop none, so the stack stays balanced.
                if (!IsSkipping(ref context))
                {
                    FlushRtfText(ref context);
                    context.FormatStack.Push(context.FormatStack.Peek().Clone());

                    //groups marked as ignorable or starting with a skipped control word are not rendered
                    int j = i + 1;
                    bool ignorable = false;
                    // A group is skipped when it starts with the ignorable marker followed by a
                    // control word, or when its first control word is in _validRtfKeywords. The
                    // recorded depth is the one the group itself will have.
                    if (j + 1 < len && rtf[j] == '\\' && rtf[j + 1] == '*')
                    {
                        ignorable = true;
                        j += 2;
                    }
                    if (j < len && rtf[j] == '\\')
                    {
                        int wordStart = j + 1;
                        int wordEnd = wordStart;
                        while (wordEnd < len && char.IsLetter(rtf[wordEnd]))
                            wordEnd++;
                        string groupWord = rtf.Substring(wordStart, wordEnd - wordStart);
                        if (ignorable || _validRtfKeywords.Contains(groupWord))
                            context.SkipDepths.Push(depth + 1);
                    }
                }
                // depth counts every brace, skipped or not, so each closing brace can be compared
                // with the top of SkipDepths.
                depth++;
                i++;
            }
            else if (c == '}')
            {
                // Example: {\*\x text} at depth 0 pushes a state and records depth 1, and its text
                // is skipped. At the closing brace, depth 1 matches, so the record is popped,
                // skipping ends, and that group's state is popped too.
                if (!IsSkipping(ref context))
                    FlushRtfText(ref context);
                if (context.SkipDepths.Count > 0 && context.SkipDepths.Peek() == depth)
                    context.SkipDepths.Pop();
                // The base state is kept, so an extra closing brace cannot empty the stack.
                if (!IsSkipping(ref context) && context.FormatStack.Count > 1)
                    context.FormatStack.Pop();
                depth--;
                i++;
            }
            else if (IsSkipping(ref context))
            {
                if (c == '\\' && i + 1 < len && (rtf[i + 1] == '{' || rtf[i + 1] == '}' || rtf[i + 1] == '\\'))
                {
                    i += 2;
                    continue;
                }
                i++;
            }
            else if (c == '\r' || c == '\n')
            {
                // Raw line breaks in the RTF source are dropped. Breaks in the output come only
                // from the break control words.
                i++;
            }
            else if (c == '\\')
            {
                if (i + 1 >= len)
                {
                    i++;
                    continue;
                }

                char next = rtf[i + 1];
                // An escaped backslash or brace becomes literal text.
                if (next == '\\' || next == '{' || next == '}')
                {
                    context.TextBuffer.Append(next);
                    i += 2;
                    continue;
                }

                if (next == '\'')
                {
                    // A hex escape is decoded with the code page of the current state. An invalid
                    // hex pair is dropped but still skipped, and an escape too close to the end
                    // skips only the backslash and quote.
                    if (i + 3 < len)
                    {
                        byte value;
                        if (byte.TryParse(rtf.Substring(i + 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                            context.TextBuffer.Append(DecodeByte(value, context.FormatStack.Peek().CodePage));
                        i += 4;
                    }
                    else
                    {
                        i += 2;
                    }
                }
                else if (char.IsLetter(next))
                {
                    int wordStart = i + 1;
                    int k = wordStart;
                    while (k < len && char.IsLetter(rtf[k]))
                        k++;
                    string word = rtf.Substring(wordStart, k - wordStart);

                    // A control word consists of its letters, an optional minus and digits, and a
                    // single following space is consumed as its delimiter. For example, a word
                    // followed by -5 gets param -5.
                    bool negative = false;
                    if (k < len && rtf[k] == '-')
                    {
                        negative = true;
                        k++;
                    }
                    int digitStart = k;
                    while (k < len && char.IsDigit(rtf[k]))
                        k++;

                    int? param = null;
                    if (k > digitStart)
                    {
                        param = int.Parse(rtf.Substring(digitStart, k - digitStart), CultureInfo.InvariantCulture);
                        if (negative)
                            param = -param;
                    }

                    //a single space ends the control word
                    if (k < len && rtf[k] == ' ')
                        k++;
                    i = k;

                    // state is the top of the stack and is changed in place, so each change lasts
                    // until the enclosing group closes. The formatting words flush pending text
                    // first so that the text keeps the formatting it was written under.
                    RtfFormatState state = context.FormatStack.Peek();

                    if (word == ResourceStrings2.GetString(1460770824))
                    {
                        FlushRtfText(ref context);
                        // No parameter, or any nonzero value, turns the flag on, and 0 turns it
                        // off.
                        state.Bold = (param ?? 1) != 0;
                    }
                    else if (word == ResourceStrings2.GetString(1461147348))
                    {
                        FlushRtfText(ref context);
                        state.Italic = (param ?? 1) != 0;
                    }
                    else if (word == ResourceStrings2.GetString(1461147356))
                    {
                        FlushRtfText(ref context);
                        state.Underline = true;
                    }
                    else if (word == ResourceStrings2.GetString(1461147301))
                    {
                        FlushRtfText(ref context);
                        state.Underline = false;
                    }
                    else if (word == ResourceStrings2.GetString(1461147318))
                    {
                        FlushRtfText(ref context);
                        state.Strikeout = (param ?? 1) != 0;
                    }
                    else if (word == ResourceStrings2.GetString(1461147323))
                    {
                        // This reset clears only the four style flags. Font, color, size and
                        // subscript keep their values.
                        FlushRtfText(ref context);
                        state.Bold = false;
                        state.Italic = false;
                        state.Underline = false;
                        state.Strikeout = false;
                    }
                    else if (word == ResourceStrings2.GetString(1461147279))
                    {
                        // Unknown font indexes are ignored. The text is flushed only when
                        // something will actually change.
                        if (param.HasValue)
                        {
                            string fontName;
                            bool hasName = fontNames.TryGetValue(param.Value, out fontName);
                            int fontCodePage;
                            bool hasCodePage = fontCodePages.TryGetValue(param.Value, out fontCodePage);
                            if (hasName || hasCodePage)
                                FlushRtfText(ref context);
                            if (hasName)
                                state.FontFamily = fontName;
                            if (hasCodePage)
                                state.CodePage = fontCodePage;
                        }
                    }
                    else if (word == ResourceStrings2.GetString(1461147287))
                    {
                        if (param.HasValue)
                        {
                            // Example: a value of 24 half points is 12 points, which
                            // FontUnitToPixel then converts to pixels.
                            FlushRtfText(ref context);
                            //size is given in half points
                            state.FontSize = (float)UnitConversion.FontUnitToPixel(FontUnit.Point, param.Value / 2d);
                        }
                    }
                    else if (word == ResourceStrings2.GetString(1461147292))
                    {
                        // Indexes outside the color table are ignored.
                        if (param.HasValue && param.Value >= 0 && param.Value < colors.Count)
                        {
                            FlushRtfText(ref context);
                            state.ForeColor = colors[param.Value];
                        }
                    }
                    else if (word == ResourceStrings2.GetString(1461147237) || word == ResourceStrings2.GetString(1461147253))
                    {
                        if (param.HasValue && param.Value >= 0 && param.Value < colors.Count)
                        {
                            FlushRtfText(ref context);
                            state.BackColor = colors[param.Value];
                        }
                    }
                    else if (word == ResourceStrings2.GetString(1461147258) || word == ResourceStrings2.GetString(1461147214))
                    {
                        FlushRtfText(ref context);
                        state.IsSubscript = true;
                    }
                    else if (word == ResourceStrings2.GetString(1461147219) || word == ResourceStrings2.GetString(1461147175))
                    {
                        FlushRtfText(ref context);
                        state.IsSubscript = false;
                    }
                    else if (word == ResourceStrings2.GetString(1461147176) || word == ResourceStrings2.GetString(1461147198))
                    {
                        FlushRtfText(ref context);
                        // Flushes the text and appends a looked-up token directly to Output. It is
                        // the same lookup that ParseHtmlRuns turns into a line-break marker.
                        context.Output.Append(ResourceStrings2.GetString(1461139530));
                    }
                    else if (word == ResourceStrings2.GetString(1461147141))
                    {
                        context.TextBuffer.Append('\t');
                    }
                    else if (word == ResourceStrings2.GetString(1461147147))
                    {
                        // Negative values are wrapped, so -3913 becomes 61623. Surrogate halves
                        // are appended singly, which lets a pair given as two escapes rejoin in
                        // the text; other values go through ConvertFromUtf32. One fallback
                        // character is then skipped, unless the next char starts a control
                        // sequence or a group.
                        if (param.HasValue)
                        {
                            //negative values are signed 16-bit code units
                            int code = param.Value < 0 ? param.Value + 65536 : param.Value;
                            if (code >= 0xD800 && code <= 0xDFFF)
                                context.TextBuffer.Append((char)code);
                            else
                                context.TextBuffer.Append(char.ConvertFromUtf32(code));

                            //skip the fallback character
                            if (i < len && rtf[i] != '\\' && rtf[i] != '{' && rtf[i] != '}')
                                i++;
                        }
                    }
                }
                else
                {
                    // Any other control symbol is skipped as two characters, the backslash
                    // included.
                    i += 2;
                }
            }
            else
            {
                // Other characters are buffered and take the formatting in force when the buffer
                // is flushed.
                context.TextBuffer.Append(c);
                i++;
            }
        }

        // Writes any text still buffered at the end, with the formatting current at that point.
        FlushRtfText(ref context);
        return context.Output.ToString();
    }

    /// <summary>
    /// Whitespace-only input, or a conversion result that is only whitespace, gives an empty list,
    /// on which AddFormattedRuns falls back to one raw run.
    /// </summary>
    internal static List<TextLine> ParseMarkupRuns(string text, string lineColorHex)
    {
        if (string.IsNullOrWhiteSpace(text))
            return new List<TextLine>();

        string html = ConvertRtfToHtml(text);
        if (string.IsNullOrWhiteSpace(html))
            return new List<TextLine>();

        return ParseHtmlRuns(html, lineColorHex);
    }

    /// <summary>
    /// Typefaces found in the registry under the family, the style suffix and a looked-up ending
    /// are left alone. For other typefaces, the first character above U+00FF selects a system font
    /// that has that glyph, and the paint switches only if that font's family differs. Text mixing
    /// several scripts gets a single fallback, based on its first such character.
    /// </summary>
    internal static void ApplyFallbackTypeface(SKPaint paint, string text)
    {
        string styleSuffix = FontRegistry.GetStyleSuffix(paint.Typeface.FontStyle);
        string typefaceKey = paint.Typeface.FamilyName + styleSuffix + ResourceStrings2.GetString(1461130392);
        if (!FontRegistry.GetInstance().ContainsTypeface(typefaceKey))
        {
            //system fonts: pick a typeface able to draw the text
            char firstNonLatin = FindFirstNonLatinChar(text);
            if (firstNonLatin != 0)
            {
                SKTypeface fallback = SKFontManager.Default.MatchCharacter(paint.Typeface.FamilyName, firstNonLatin);
                if (fallback != null && paint.Typeface.FamilyName != fallback.FamilyName)
                    paint.Typeface = fallback;
            }
        }
    }

    /// <summary>
    /// Returns the first char above U+00FF, that is, outside Latin-1, or '\0' when there is none or
    /// the text is null or empty. For a surrogate pair the high surrogate is returned.
    /// </summary>
    internal static char FindFirstNonLatinChar(string text)
    {
        if (string.IsNullOrEmpty(text))
            return '\0';

        foreach (char c in text)
        {
            if (c > 255)
                return c;
        }
        return '\0';
    }

    /// <summary>
    /// Returns width and height in the item's unit for Sizing None and AutoSize; other modes return
    /// the stored size and one line. The text gets the same truncation, line-break, bidi and
    /// date-time handling as in RenderTextItem, but not the zero replacement. Padding, border,
    /// corner radii, stroke and ScaleX/ScaleY are not included.
    /// </summary>
    internal static Tuple<double, double> MeasureTextItem(TextItem item, double maxWidth, out int lineCount)
    {
        //only unsized and auto-sized items are measured
        if (item.Sizing != TextSizing.None && item.Sizing != TextSizing.AutoSize)
        {
            lineCount = 1;
            return new Tuple<double, double>(item.Width, item.Height);
        }

        bool isNativeFont = item.Font.IsNativePrinterFont;

        using (var p = new SKPaint())
        {
            p.Style = SKPaintStyle.Fill;
            // Only the ForeColor value is read here; the hex color plays no part in measurement.
            p.Color = (item.ForeColor == Color.Black) ? SKColors.Black : SKColors.White;

            string txt;
            if (item.CounterStep != 0 || (!string.IsNullOrEmpty(item.Mask) && !string.IsNullOrEmpty(item.MaskIncrement)) || !string.IsNullOrEmpty(item.DataField))
                txt = item.ResolvedText;
            else
                txt = item.Text;

            if (item.MaxLength > 0 && txt.Length > item.MaxLength)
                txt = txt.Substring(0, item.MaxLength);

            bool singleLine = (item.Sizing == TextSizing.Stretch || item.Sizing == TextSizing.FontSizeScaling
                || item.Sizing == TextSizing.Arc || item.Sizing == TextSizing.OuterArc
                || item.Sizing == TextSizing.Vertical
                || isNativeFont
                || item.CharSpacing != 0 || !item.Multiline);

            if (singleLine)
                txt = txt.Replace(ResourceStrings2.GetString(1460783617), ResourceStrings2.GetString(1460771115)).Replace(ResourceStrings2.GetString(1461133980), ResourceStrings2.GetString(1460771115)).Replace('\n', ' ').Replace('\r', ' ');

            if (singleLine && TextUtilities.HasRightToLeftChars(txt))
                txt = BidiConverter.ToVisualOrder(txt);

            if (!string.IsNullOrEmpty(txt))
            {
                CultureInfo textCultureInfo = new CultureInfo(ResourceStrings2.GetString(1461137104));
                if (!string.IsNullOrEmpty(item.CultureName))
                {
                    try
                    {
                        textCultureInfo = new CultureInfo(item.CultureName);
                    }
                    catch { }//keep the default culture if CultureName is bad
                }

                txt = ReplaceDateTimeTokens(txt, textCultureInfo);

                using (var pr = new TextLayout())
                {
                    if (!isNativeFont)
                    {
                        p.TextSize = (float)UnitConversion.FontUnitToPixel(item.Font.Unit, item.Font.Size);
                        if (item.TextAlignment == TextAlignment.Left) pr.SetAlignment(0);
                        else if (item.TextAlignment == TextAlignment.Right) pr.SetAlignment(2);
                        else if (item.TextAlignment == TextAlignment.Center) pr.SetAlignment(1);
                        else if (item.TextAlignment == TextAlignment.Justify) pr.SetAlignment(3);

                        // Runs get an empty default color, which is passed on to the parsed runs.
                        AddFormattedRuns(pr, txt, item.Font.Bold, item.Font.Italic, item.Font.Underline, item.Font.Strikeout, string.Empty);
                    }
                    else
                    {
                        //for native printer (bitmap) fonts
                        pr.GetRuns().Add(new TextLine(txt, false, false, false, false, string.Empty, string.Empty, string.Empty, null));

                        p.TextSize = (float)(((UnitConversion.GetFontScale(item.Font) / 72.0) * 96));
                        if (item.TextAlignment == TextAlignment.Left) pr.SetAlignment(0);
                        else if (item.TextAlignment == TextAlignment.Right) pr.SetAlignment(2);
                        else if (item.TextAlignment == TextAlignment.Center) pr.SetAlignment(1);
                        else if (item.TextAlignment == TextAlignment.Justify) pr.SetAlignment(0);
                    }

                    p.Typeface = FontRegistry.GetInstance().GetFontTypeface(item.Font);
                    ApplyFallbackTypeface(p, txt);

                    pr.SetRightToLeft(item.RightToLeft);
                    if (pr.IsRightToLeft())
                    {
                        for (int i = 0; i < pr.GetRuns().Count; i++)
                        {
                            if (!pr.GetRuns()[i].GetIsLineBreak())
                            {
                                pr.GetRuns()[i].SetText(ResourceStrings2.GetString(1461139605) + pr.GetRuns()[i].GetText() + ResourceStrings2.GetString(1461139609));
                            }
                        }
                    }

                    pr.SetLineSpacing((float)(p.FontMetrics.Leading + UnitConversion.UnitToPixel(item.LineSpacing, item.UnitType)));
                    pr.SetAscentPadding(-p.FontMetrics.Ascent);
                    pr.SetDescentPadding(p.FontMetrics.Descent);

                    // With no width limit, the text is laid out at a width of 1e6 pixels, and the
                    // widest line then sets the width.
                    if (maxWidth <= 0 && (item.Width == 0 || item.Sizing == TextSizing.AutoSize))
                    {
                        //no width limit: measure the natural size of the text
                        float textHeight = pr.MeasureWrappedText(p, 1e6f, out lineCount);
                        float textWidth = pr.GetMaxLineWidth();
                        return new Tuple<double, double>(
                            UnitConversion.ConvertUnits(UnitType.Inch, textWidth / 96d + 0.03125, item.UnitType, 96d),
                            UnitConversion.ConvertUnits(UnitType.Inch, textHeight / 96d, item.UnitType, 96d));
                    }

                    // A maxWidth of 0 means the item's own width. Any other value is used directly
                    // as the pixel width for the layout.
                    float width = (float)(maxWidth == 0 ? UnitConversion.UnitToPixel(item.Width, item.UnitType) : maxWidth);
                    float height = pr.MeasureWrappedText(p, width, out lineCount);
                    return new Tuple<double, double>(
                        UnitConversion.ConvertUnits(UnitType.Inch, width / 96d, item.UnitType, 96d),
                        UnitConversion.ConvertUnits(UnitType.Inch, height / 96d, item.UnitType, 96d));
                }
            }
        }

        // Empty text measures as zero by zero with no lines.
        lineCount = 0;
        return new Tuple<double, double>(0d, 0d);
    }

    /// <summary>
    /// Expands the date-time tokens with one timestamp, in the same order and with the same formats
    /// as the inline block in RenderTextItem. Only one token uses the given culture; the others use
    /// the thread's current culture.
    /// </summary>
    static string ReplaceDateTimeTokens(string txt, CultureInfo culture)
    {
        DateTime dateTimeNow = DateTime.Now;
        if (txt.Contains(ResourceStrings2.GetString(1461137060)))
            txt = txt.Replace(ResourceStrings2.GetString(1461137060), dateTimeNow.ToString(ResourceStrings2.GetString(1461137067)));
        if (txt.Contains(ResourceStrings2.GetString(1461137072)))
            txt = txt.Replace(ResourceStrings2.GetString(1461137072), dateTimeNow.ToString(ResourceStrings2.GetString(1461137029)));
        if (txt.Contains(ResourceStrings2.GetString(1461137032)))
            txt = txt.Replace(ResourceStrings2.GetString(1461137032), dateTimeNow.ToString(ResourceStrings2.GetString(1461137054), culture));
        if (txt.Contains(ResourceStrings2.GetString(1461136996)))
            txt = txt.Replace(ResourceStrings2.GetString(1461136996), dateTimeNow.ToString(ResourceStrings2.GetString(1460779072)));
        if (txt.Contains(ResourceStrings2.GetString(1461137002)))
            txt = txt.Replace(ResourceStrings2.GetString(1461137002), dateTimeNow.ToString(ResourceStrings2.GetString(1461137008)));
        if (txt.Contains(ResourceStrings2.GetString(1461137017)))
            txt = txt.Replace(ResourceStrings2.GetString(1461137017), dateTimeNow.ToString(ResourceStrings2.GetString(1461136975)));
        if (txt.Contains(ResourceStrings2.GetString(1461136980)))
            txt = txt.Replace(ResourceStrings2.GetString(1461136980), dateTimeNow.ToString(ResourceStrings2.GetString(1461136986)));
        if (txt.Contains(ResourceStrings2.GetString(1461136931)))
            txt = txt.Replace(ResourceStrings2.GetString(1461136931), dateTimeNow.ToString(ResourceStrings2.GetString(1461136937)));
        if (txt.Contains(ResourceStrings2.GetString(1461136958)))
            txt = txt.Replace(ResourceStrings2.GetString(1461136958), dateTimeNow.ToString(ResourceStrings2.GetString(1461136898)));
        if (txt.Contains(ResourceStrings2.GetString(1461136907)))
            txt = txt.Replace(ResourceStrings2.GetString(1461136907), dateTimeNow.ToString(ResourceStrings2.GetString(1461136927)));
        return txt;
    }

    /// <summary>
    /// Turns the buffered text into one run in the innermost style. Text that becomes empty after
    /// stripping or decoding adds no run and leaves HasOutput unchanged.
    /// </summary>
    static void AppendRunSegment(ref HtmlParseContext context)
    {
        if (context.TextBuffer.Length == 0)
            return;

        // Stripping runs on the raw buffered text, before entities are decoded.
        string text = StripBrokenRtfParagraphLines(context.TextBuffer.ToString());
        context.TextBuffer.Clear();
        if (text.Length == 0)
            return;

        string decoded = System.Web.HttpUtility.HtmlDecode(text);
        if (decoded.Length == 0)
            return;

        HtmlStyle style = context.StyleStack.Peek();
        context.Runs.Add(new TextLine(
            style.NeedsSpanWrap ? ResourceStrings2.GetString(1461139605) + decoded + ResourceStrings2.GetString(1461139609) : decoded,
            style.Bold,
            style.Italic,
            style.Underline,
            style.Strikeout,
            style.FontFamily,
            style.ForeColor,
            style.BackColor,
            style.FontSize));
        context.HasOutput = true;
    }

    /// <summary>
    /// Writes the deferred break once. If the last run is already a break, the pending flag is only
    /// cleared.
    /// </summary>
    static void AppendLineBreakIfPending(ref HtmlParseContext context)
    {
        if (!context.PendingLineBreak)
            return;

        context.PendingLineBreak = false;

        //never two line breaks in a row
        if (context.Runs.Count > 0 && context.Runs[context.Runs.Count - 1].GetIsLineBreak())
            return;

        context.Runs.Add(new TextLine(true));
        context.HasOutput = true;
    }

    /// <summary>
    /// Encodes the buffered text for HTML and, unless the state is default, wraps it in a styled
    /// element built by BuildCssStyle. The closing string is the same lookup that ParseHtmlRuns
    /// treats as the end of a styled element. Calling it before each formatting change keeps every
    /// piece of text tied to the formatting it was written under.
    /// </summary>
    static void FlushRtfText(ref RtfParseContext context)
    {
        if (context.TextBuffer.Length == 0)
            return;

        string text = context.TextBuffer.ToString();
        context.TextBuffer.Length = 0;

        RtfFormatState state = context.FormatStack.Peek();
        string encoded = System.Web.HttpUtility.HtmlEncode(text);
        string html = IsDefaultFormat(state)
            ? encoded
            : ResourceStrings2.GetString(1461139537) + BuildCssStyle(state) + ResourceStrings2.GetString(1461139501) + encoded + ResourceStrings2.GetString(1461139506);
        // Subscript wraps the result again in an outer element, regardless of the other
        // formatting.
        if (state.IsSubscript)
            html = ResourceStrings2.GetString(1461139460) + html + ResourceStrings2.GetString(1461139506);

        context.Output.Append(html);
    }

    /// <summary>
    /// Skipping lasts as long as any skipped group is still open.
    /// </summary>
    static bool IsSkipping(ref RtfParseContext context)
    {
        return context.SkipDepths.Count > 0;
    }

    /// <summary>
    /// Holds the formatting for one RTF group. A clone is pushed when a group opens and popped when
    /// it closes, so changes made inside a group end with it.
    /// </summary>
    private sealed class RtfFormatState
    {
        public bool Bold;
        public bool Italic;
        public bool Underline;
        public bool Strikeout;
        public float? FontSize;
        public bool IsSubscript;
        public string FontFamily = string.Empty;
        public string ForeColor = string.Empty;
        public string BackColor = string.Empty;
        /// <summary>
        /// For the base state this is overwritten with the document code page. Font words whose
        /// table entry carries a charset change it.
        /// </summary>
        public int CodePage = 1252;

        public RtfFormatState Clone()
        {
            return new RtfFormatState
            {
                Bold = Bold,
                Italic = Italic,
                Underline = Underline,
                Strikeout = Strikeout,
                FontFamily = FontFamily,
                ForeColor = ForeColor,
                BackColor = BackColor,
                FontSize = FontSize,
                IsSubscript = IsSubscript,
                CodePage = CodePage
            };
        }
    }

    /// <summary>
    /// Holds the formatting for one HTML-like element. ParseHtmlRuns pushes a clone for each
    /// opening tag, so children inherit every property they do not set.
    /// </summary>
    private sealed class HtmlStyle
    {
        public bool Bold;
        public bool Italic;
        public bool Underline;
        public bool Strikeout;
        public float? FontSize;
        /// <summary>
        /// Set when the tag contains the looked-up marker. Runs in this style get their text
        /// wrapped in the same two strings used for right-to-left runs, and the flag passes to
        /// nested elements through Clone.
        /// </summary>
        public bool NeedsSpanWrap;
        public string FontFamily = string.Empty;
        public string ForeColor = string.Empty;
        public string BackColor = string.Empty;

        public HtmlStyle Clone()
        {
            return new HtmlStyle
            {
                Bold = Bold,
                Italic = Italic,
                Underline = Underline,
                Strikeout = Strikeout,
                FontFamily = FontFamily,
                ForeColor = ForeColor,
                BackColor = BackColor,
                FontSize = FontSize,
                NeedsSpanWrap = NeedsSpanWrap
            };
        }
    }

    /// <summary>
    /// Passed by ref because it is a struct. Without ref, the changes the helpers make to HasOutput
    /// and PendingLineBreak would be lost on the copy.
    /// </summary>
    private struct HtmlParseContext
    {
        public StringBuilder TextBuffer;
        public Stack<HtmlStyle> StyleStack;
        public List<TextLine> Runs;
        /// <summary>
        /// Set once any run or break has been added. It decides whether an opening block tag needs
        /// a leading break.
        /// </summary>
        public bool HasOutput;
        /// <summary>
        /// A break requested by a block end, written only when more content follows.
        /// </summary>
        public bool PendingLineBreak;
    }

    /// <summary>
    /// A struct that bundles the builders and stacks of one ConvertRtfToHtml call. It is passed by
    /// ref to FlushRtfText and IsSkipping.
    /// </summary>
    private struct RtfParseContext
    {
        public StringBuilder TextBuffer;
        public Stack<RtfFormatState> FormatStack;
        public StringBuilder Output;
        /// <summary>
        /// Holds one entry per open skipped group. Only the top entry is compared with the current
        /// depth when a brace closes.
        /// </summary>
        public Stack<int> SkipDepths;
    }
}
