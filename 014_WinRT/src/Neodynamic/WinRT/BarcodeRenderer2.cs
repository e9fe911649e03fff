/*
 * Draws a barcode onto a XAML Canvas from the settings and bar list held by a renderer object, and
 * returns the pixel size the drawing needs. Render clears the target canvas and builds one Path
 * holding every bar: rectangles, hexagons for MaxiCode, or glyph figures for MICRE13B. It then
 * builds measured text canvases for the caption, the human-readable code (whole, boxed ISBT 128,
 * or split into EAN/UPC digit groups), the supplement and the side marks. The caption and code
 * text sizes feed ComputeTotalSize and GetTopTextHeight, which fix how far down the bars sit;
 * every other element is then placed from the quiet zone and the bar bounds. For centered EAN/UPC
 * codes, Render first writes forced alignments back into the renderer, and the later alignment
 * checks read them from there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Neodynamic.WinRT
{
    /// <summary>
    /// Holds one renderer and one target canvas for its lifetime. Each Render call rebuilds the
    /// canvas contents from the renderer's current settings.
    /// </summary>
    sealed class BarcodeRenderer2
    {
        /// <summary>
        /// When true, Render still draws the bars, the MaxiCode finder, the overlay text and the
        /// bearer bars, but adds no caption, code text, supplement text or side marks.
        /// </summary>
        bool suppressText;
        /// <summary>
        /// Source of every setting, the bar list and the code text. Render also changes its code
        /// and caption alignment in the centered EAN/UPC case.
        /// </summary>
        BarcodeRenderer renderer;
        /// <summary>
        /// Canvas that Render clears and refills. When it is null, Render draws nothing and returns
        /// a zero size.
        /// </summary>
        Canvas targetCanvas;

        /// <summary>
        /// Stores the two passed objects. Nothing is drawn until Render is called.
        /// </summary>
        public BarcodeRenderer2(ref BarcodeRenderer renderer, ref Canvas targetCanvas)
        {
            this.renderer = renderer;
            this.targetCanvas = targetCanvas;
        }

        /// <summary>
        /// Children are added in the order bars, MaxiCode finder, overlay text, bearer bars, then
        /// text. On a Canvas with equal z-index, later children draw over earlier ones. The
        /// returned size comes from ComputeTotalSize before any text is positioned, so text
        /// placement never changes it.
        /// </summary>
        internal Size Render()
        {
            if (targetCanvas != null)
            {
                // Clearing first means each call replaces the previous drawing instead of stacking
                // new elements on top of it.
                targetCanvas.Children.Clear();
                double num;
                double num2;
                double num3;
                double num4;
                double num5;
                // Holds the human-readable string chosen below. It stays empty when guard bars are
                // off, and then no code text canvas is built.
                string text = "";
                // Set only for the centered EAN/UPC case. It selects the split-digit layout, both
                // when the text canvases are built and when they are positioned later in this
                // method.
                bool flag = false;
                // All three conditions must hold: centering is on, no extra text is set (null or
                // empty), and the symbology belongs to the EAN/UPC family, including the composite
                // CCA/CCB variants.
                if (renderer.GetCentered() && string.IsNullOrEmpty(renderer.GetExtraText()) && (renderer.GetSymbology() == Symbology.Ean13 || renderer.GetSymbology() == Symbology.Ean8 || renderer.GetSymbology() == Symbology.Ean99 || renderer.GetSymbology() == Symbology.EanVelocity || renderer.GetSymbology() == Symbology.Isbn || renderer.GetSymbology() == Symbology.Ismn || renderer.GetSymbology() == Symbology.Issn || renderer.GetSymbology() == Symbology.Jan13 || renderer.GetSymbology() == Symbology.Jan8 || renderer.GetSymbology() == Symbology.UpcA || renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.Ean13CCA || renderer.GetSymbology() == Symbology.Ean13CCB || renderer.GetSymbology() == Symbology.Ean8CCA || renderer.GetSymbology() == Symbology.Ean8CCB || renderer.GetSymbology() == Symbology.UpcACCA || renderer.GetSymbology() == Symbology.UpcACCB || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB))
                {
                    // These setters change the renderer itself, so the forced alignments remain
                    // after Render returns. IsTextBelow, IsCaptionAbove and the height helpers
                    // read them through the getters later in this call, which is why they are set
                    // before any text is built.
                    renderer.SetCodeAlignment(Alignment.BelowCenter);
                    renderer.SetCaptionAlignment(Alignment.AboveCenter);
                    flag = true;
                }
                // A zero stroke means each bar is exactly its filled geometry, with no outline
                // widening it.
                Path path = new Path();
                path.StrokeThickness = 0.0;
                path.Fill = new SolidColorBrush(renderer.GetNoticeColor());
                // The geometry is built before any text because its bounds set the widths the text
                // canvases are laid out over.
                PathGeometry geometry = BuildBarGeometry();
                path.Data = geometry;
                // Roles of the locals: canvas is the caption, canvas2 the whole code text, canvas3
                // the leading digit, canvas7 the first digit group, canvas4 the second group or
                // trailing piece, canvas5 the UPC-A trailing text and canvas6 the supplement text;
                // textBlock and textBlock2 are the left and right side marks.
                Canvas canvas = null;
                Canvas canvas2 = null;
                Canvas canvas3 = null;
                Canvas canvas4 = null;
                Canvas canvas5 = null;
                Canvas canvas6 = null;
                Canvas canvas7 = null;
                TextBlock textBlock = null;
                TextBlock textBlock2 = null;
                // Bounds covers only the visible bars. Its values are used as pixels next to the
                // converted quiet zones throughout the method.
                Rect bounds = geometry.Bounds;
                double width = bounds.Width;
                // This is twice the bar width converted to pixels. It is subtracted from each
                // guard segment's width, so the digit group fits between the guard bars.
                num4 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetBarWidth()) * 2.0;
                double num6 = 1.0;
                bool flag2 = false;
                // This is the horizontal margin in pixels, included only when GetExtraFlag() is true. It
                // widens the space used to lay out the caption and the full text.
                num5 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetExtraFlag() ? (renderer.GetQuietZone().Left + renderer.GetQuietZone().Right) : 0.0);
                // The layout width for the caption and the whole code text. Example: bars 180 px
                // wide with a 10 px quiet zone on each side give 200 when GetExtraFlag() is true,
                // and 180 otherwise.
                width += num5;
                // A null or empty notice text builds no caption, so its size stays Size.Empty and
                // adds no height.
                if (renderer.GetNoticeText() != null && renderer.GetNoticeText().Length > 0)
                {
                    canvas = CreateTextCanvas(renderer.GetNoticeText(), renderer.GetCaptionAlignment(), width, renderer.GetNoticeBrush(), renderer.GetCaptionFontUnit(), renderer.GetCaptionFontSize(), renderer.GetCaptionFontFamily(), renderer.GetCaptionFontStyle(), renderer.GetCaptionFontWeight(), renderer.GetCaptionFontStretch());
                }
                // All code text depends on guard bars. Without them, text stays empty and none of
                // canvas2, canvas3, canvas4, canvas5 or canvas7 is created.
                if (renderer.GetGuardBars())
                {
                    // Extra text that is only whitespace counts as absent, so renderedText is
                    // shown instead.
                    if ((renderer.GetExtraText() != null) && (renderer.GetExtraText().Trim() != string.Empty))
                    {
                        text = renderer.GetExtraText();
                    }
                    else
                    {
                        text = renderer.renderedText;
                    }
                    // The boxed check-character layout is used only when no extra text is set.
                    // With extra text, ISBT 128 falls through to the plain whole-text canvas.
                    if (renderer.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(renderer.GetExtraText()))
                    {
                        canvas2 = CreateIsbt128TextCanvas(text, renderer.GetCodeAlignment(), width, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                    }
                    else if (flag)
                    {
                        // EAN-8 has no leading digit canvas, so the text must hold at least four
                        // characters. Each group width is its span less num4. Example: MaxX() 6,
                        // MaxY() 62 and a bar width of 2 px (num4 = 4) give a first-group width of
                        // 52.
                        if ((renderer.GetSymbology() == Symbology.Ean8) || (renderer.GetSymbology() == Symbology.Jan8) || (renderer.GetSymbology() == Symbology.Ean8CCA) || (renderer.GetSymbology() == Symbology.Ean8CCB))
                        {
                            canvas7 = CreateTextCanvas(text.Substring(0, 4), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4) * num6) : ((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            // The second group takes the rest of the text and is justified across
                            // the CenterX() to CenterY() span, again less num4.
                            canvas4 = CreateTextCanvas(text.Substring(4), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4) * num6) : ((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                        }
                        else if ((renderer.GetSymbology() == Symbology.UpcA) || (renderer.GetSymbology() == Symbology.UpcACCA) || (renderer.GetSymbology() == Symbology.UpcACCB))
                        {
                            // A width of 0 makes CreateTextCanvas size the canvas to the text
                            // itself, and the text is then centered on the canvas's own origin.
                            // UPC-A needs at least 11 characters for the substrings below.
                            canvas3 = CreateTextCanvas(text.Substring(0, 1), Alignment.BelowCenter, 0.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas7 = CreateTextCanvas(text.Substring(1, 5), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4) * num6) : ((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas4 = CreateTextCanvas(text.Substring(6, 5), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4) * num6) : ((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            // The text from index 11 on. If the text is exactly 11 characters
                            // long, this is an empty string.
                            canvas5 = CreateTextCanvas(text.Substring(11), Alignment.BelowCenter, 0.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                        }
                        else if ((renderer.GetSymbology() == Symbology.UpcE) || (renderer.GetSymbology() == Symbology.UpcECCA) || (renderer.GetSymbology() == Symbology.UpcECCB))
                        {
                            // UPC-E layout: digit 0 on the left, 6 digits over the single data
                            // segment from MaxX() to CenterY(), and the remainder on the right.
                            canvas3 = CreateTextCanvas(text.Substring(0, 1), Alignment.BelowCenter, 0.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas7 = CreateTextCanvas(text.Substring(1, 6), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().CenterY() - renderer.GetBars().MaxX()) - num4) * num6) : ((renderer.GetBars().CenterY() - renderer.GetBars().MaxX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas4 = CreateTextCanvas(text.Substring(7), Alignment.BelowCenter, 0.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                        }
                        else
                        {
                            // The remaining EAN-13 style symbologies (EAN-13, EAN-99, EanVelocity,
                            // ISBN, ISMN, ISSN, JAN-13 and the EAN-13 composites) show one leading
                            // digit, a six-digit group and the rest. The text must hold at least
                            // seven characters.
                            canvas3 = CreateTextCanvas(text.Substring(0, 1), Alignment.BelowCenter, 0.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas7 = CreateTextCanvas(text.Substring(1, 6), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4) * num6) : ((renderer.GetBars().MaxY() - renderer.GetBars().MaxX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                            canvas4 = CreateTextCanvas(text.Substring(7), Alignment.BelowJustify, flag2 ? (((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4) * num6) : ((renderer.GetBars().CenterY() - renderer.GetBars().CenterX()) - num4), renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                        }
                    }
                    else
                    {
                        // Outside the split layout, the whole text goes in one canvas laid out
                        // over the full width with the code alignment.
                        canvas2 = CreateTextCanvas(text, renderer.GetCodeAlignment(), width, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                    }
                }
                // The add-on text is built only for the EAN/UPC family, only when text is shown
                // and only when a supplement is set.
                if ((renderer.GetSymbology() == Symbology.Ean13 || renderer.GetSymbology() == Symbology.Ean8 || renderer.GetSymbology() == Symbology.Ean99 || renderer.GetSymbology() == Symbology.EanVelocity || renderer.GetSymbology() == Symbology.Isbn || renderer.GetSymbology() == Symbology.Ismn || renderer.GetSymbology() == Symbology.Issn || renderer.GetSymbology() == Symbology.Jan13 || renderer.GetSymbology() == Symbology.Jan8 || renderer.GetSymbology() == Symbology.UpcA || renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.Ean13CCA || renderer.GetSymbology() == Symbology.Ean13CCB || renderer.GetSymbology() == Symbology.Ean8CCA || renderer.GetSymbology() == Symbology.Ean8CCB || renderer.GetSymbology() == Symbology.UpcACCA || renderer.GetSymbology() == Symbology.UpcACCB || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB) && renderer.GetGuardBars() && renderer.GetSupplement() != Supplement.None)
                {
                    // With a supplement mode set but a null or empty supplement code, no
                    // supplement text is drawn.
                    if (renderer.GetSupplementCode() != null && renderer.GetSupplementCode().Length > 0)
                    {
                        // The width is the MinY() to MinX() span less four times num4, which is
                        // eight bar widths. Example: MinY() 140, MinX() 100 and a bar width of 2
                        // px give 40 − 16 = 24.
                        canvas6 = CreateTextCanvas(renderer.GetSupplementCode(), Alignment.AboveJustify, renderer.GetBars().MinY() - renderer.GetBars().MinX() - num4 * 4.0, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                    }
                }
                // Side marks are created only when add-on text is visible. They are positioned
                // later, in the text section.
                if (renderer.GetAddOnTextVisible())
                {
                    // EAN-8 style symbologies and EanVelocity get a mark on both sides; the true
                    // argument selects the right-side string.
                    if ((renderer.GetSymbology() == Symbology.Ean8) || (renderer.GetSymbology() == Symbology.Jan8) || (renderer.GetSymbology() == Symbology.Ean8CCA) || (renderer.GetSymbology() == Symbology.Ean8CCB) || (renderer.GetSymbology() == Symbology.EanVelocity))
                    {
                        textBlock = CreateQuietZoneMark(false, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                        textBlock2 = CreateQuietZoneMark(true, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                    }
                    // EAN-13 style get only the right-side mark. UPC variants get it only when
                    // a supplement is set, and then it replaces any earlier right mark.
                    if (renderer.GetSymbology() == Symbology.Ean13 || renderer.GetSymbology() == Symbology.Isbn || renderer.GetSymbology() == Symbology.Ismn || renderer.GetSymbology() == Symbology.Issn || renderer.GetSymbology() == Symbology.Jan13 || renderer.GetSymbology() == Symbology.Ean99 || renderer.GetSymbology() == Symbology.Ean13CCA || renderer.GetSymbology() == Symbology.Ean13CCB || ((renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.UpcA || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB || renderer.GetSymbology() == Symbology.UpcACCA || renderer.GetSymbology() == Symbology.UpcACCB) && renderer.GetSupplement() != Supplement.None))
                    {
                        textBlock2 = CreateQuietZoneMark(true, renderer.GetBarBrush(), renderer.GetFontUnit(), renderer.GetFontSize(), renderer.GetFontFamily(), renderer.GetFontStyle(), renderer.GetFontWeight(), renderer.GetFontStretch());
                    }
                }
                // Size.Empty marks a missing caption. The height helpers test IsEmpty, so the
                // missing caption adds no band.
                Size zero = Size.Empty;
                if (canvas != null)
                {
                    zero = new Size(canvas.ActualWidth, canvas.ActualHeight);
                }
                // In the split layout the digit groups share one row, so the first group's size
                // stands for the whole code text.
                Size zero2 = Size.Empty;
                if (canvas2 != null)
                {
                    zero2 = new Size(canvas2.ActualWidth, canvas2.ActualHeight);
                }
                else if (canvas7 != null)
                {
                    zero2 = new Size(canvas7.ActualWidth, canvas7.ActualHeight);
                }
                // The raw bar bounds are passed, not the widened width; ComputeTotalSize adds the
                // quiet zones itself.
                Size result = ComputeTotalSize(new Size(bounds.Width, bounds.Height), zero, zero2, renderer.GetQuietZone());
                // The bars start below the top quiet zone and the top text band. Example: a top
                // quiet zone of 10 px and a 14 px caption above give a top of 24.
                num = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Top);
                num += GetTopTextHeight(zero, zero2);
                // Horizontally, the bars start right after the left quiet zone. The finder and the
                // overlay use this same origin.
                Point point = new Point(UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left), num);
                path.SetValue(Canvas.LeftProperty, point.X);
                path.SetValue(Canvas.TopProperty, point.Y);
                targetCanvas.Children.Add(path);
                // The finder rings are added after the bar path, so they draw over the hexagons.
                if (renderer.GetSymbology() == Symbology.MaxiCode)
                {
                    DrawMaxiCodeFinder(ref targetCanvas, point);
                }
                // The overlay's font size is one third of the smaller bar dimension (bounds 300 ×
                // 90 gives 30 px). It is centered over the bar bounds using the measured canvas
                // size.
                if (renderer.flagD)
                {
                    Canvas canvas8 = CreateTextCanvas(Encoding.UTF8.GetString(TextResources.a, 0, TextResources.a.Length), Alignment.AboveCenter, bounds.Width, new SolidColorBrush(UnitConverter.RandomColor()), FontUnit.Pixel, (Math.Min(bounds.Width, bounds.Height) / 3.0), new FontFamily(Encoding.UTF8.GetString(TextResources.b, 0, TextResources.b.Length)), FontStyle.Normal, FontWeights.Bold, FontStretch.Normal);
                    canvas8.SetValue(Canvas.LeftProperty, point.X + (bounds.Width - canvas8.ActualWidth) / 2.0);
                    canvas8.SetValue(Canvas.TopProperty, point.Y + (bounds.Height - canvas8.ActualHeight) / 2.0);
                    targetCanvas.Children.Add(canvas8);
                }
                // Both conditions must hold: the renderer's hasBearerBar flag and a style other
                // than None.
                if (renderer.hasBearerBar && renderer.GetBearerStyle() != BearerBarStyle.None)
                {
                    Size size = new Size();
                    // The width covers both quiet zones plus the bars, so a bearer placed at x = 0
                    // spans the full width. Its height matches the bars only.
                    size.Width = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left + renderer.GetQuietZone().Right) + bounds.Width;
                    size.Height = bounds.Height;
                    Path element = CreateBearerBarPath(size);
                    // CreateBearerBarPath returns null if building the path threw an exception,
                    // and then no bearer is drawn.
                    if (element != null)
                    {
                        element.SetValue(Canvas.LeftProperty, 0.0);
                        element.SetValue(Canvas.TopProperty, num);
                        targetCanvas.Children.Add(element);
                    }
                }
                // Everything below positions the text elements built above and adds them to the
                // canvas.
                if (!suppressText)
                {
                    // num3 is the extra top offset, num7 and num8 are the y positions of the left
                    // and right marks, num9 is the left mark's x, and num10 starts one pixel
                    // inside the total width's right edge.
                    num3 = 0.0;
                    double num7 = 0.0;
                    double num8 = 0.0;
                    double num9 = 0.0;
                    double num10 = result.Width - 1.0;
                    // One bar width in pixels. It is used below as the inset from guard bars and
                    // as a gap between digits and bars.
                    double num11 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetBarWidth());
                    num2 = 0.0;
                    // num5 is reused from here on as a vertical position; its earlier margin value
                    // is no longer needed.
                    num5 = 0.0;
                    if (renderer.GetGuardBars())
                    {
                        if (flag)
                        {
                            // In the split layout the caption was forced to AboveCenter, so any
                            // caption pushes the digit row down by the top band.
                            if (IsCaptionAbove())
                            {
                                num3 = GetTopTextHeight(zero, zero2);
                            }
                            // The difference between the two heights, clamped at zero so a
                            // negative value cannot push the digits lower. Example: values of 1.0
                            // and 0.85 inch in the renderer's unit convert to their pixel
                            // difference.
                            double num12 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetTallBarWidth() - renderer.GetBarHeight());
                            if (num12 < 0.0)
                            {
                                num12 = 0.0;
                            }
                            // The digit row's y is both quiet zones plus the bar height less
                            // num12, plus num3. Example: quiet zones of 10 and 10, a height of 100
                            // and num12 = 15 give 105, so the digits overlap the lowest 5 px of
                            // bars that end at 110.
                            num5 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Top + renderer.GetQuietZone().Bottom);
                            if (!flag2)
                            {
                                num5 += bounds.Height - num12;
                            }
                            // Only the UPC-A, UPC-E and EAN-13 style branches build canvas3; EAN-8
                            // has no leading digit.
                            if (canvas3 != null)
                            {
                                if (renderer.GetAddOnTextVisible())
                                {
                                    // With side marks visible, the leading digit sits near the
                                    // left edge, offset by half its measured width.
                                    num2 = canvas3.ActualWidth / 2.0;
                                }
                                else
                                {
                                    // Otherwise it sits inside the left quiet zone, one bar width
                                    // left of the bars. Example: a 30 px quiet zone, a 10 px width
                                    // and a 2 px bar give 30 − 5 − 2 = 23.
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) - canvas3.ActualWidth / 2.0 - num11;
                                }
                                canvas3.SetValue(Canvas.LeftProperty, num2);
                                canvas3.SetValue(Canvas.TopProperty, (num5 + num3));
                                targetCanvas.Children.Add(canvas3);
                            }
                            if (!flag2)
                            {
                                if (renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB)
                                {
                                    // This centers the first group between MaxX() and the end of its
                                    // segment, inset by the guard width on both sides.
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().MaxX() + num11 - (renderer.GetBars().CenterY() - renderer.GetBars().MaxX() - num11 * 2.0 - canvas7.ActualWidth) / 2.0;
                                }
                                else
                                {
                                    // The first group starts at the quiet zone plus MaxX() plus
                                    // one bar width, less half the slack. Example: quiet zone 20,
                                    // MaxX() 6, bar 2 and MaxY() 90 with a group width of 80 leave
                                    // no slack, so x = 28.
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().MaxX() + num11 - (renderer.GetBars().MaxY() - renderer.GetBars().MaxX() - num11 * 2.0 - canvas7.ActualWidth) / 2.0;
                                }
                            }
                            // In the split layout every branch above built canvas7 and canvas4, so
                            // they are used here without null checks.
                            canvas7.SetValue(Canvas.LeftProperty, num2);
                            canvas7.SetValue(Canvas.TopProperty, (num5 + num3));
                            targetCanvas.Children.Add(canvas7);
                            if (!flag2)
                            {
                                if (renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB)
                                {
                                    // For UPC-E, the trailing piece is placed from Offset(), half
                                    // its width and one bar width.
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().Offset() + canvas4.ActualWidth / 2.0 + num11;
                                    // With visible marks and no supplement, the trailing piece
                                    // moves further right by the right quiet zone less its own
                                    // width and one pixel.
                                    if (renderer.GetAddOnTextVisible() && renderer.GetSupplement() == Supplement.None)
                                    {
                                        num2 += UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Right) - canvas4.ActualWidth - 1.0;
                                    }
                                }
                                else
                                {
                                    // The second group starts at CenterX() and is shifted by half
                                    // the slack of the CenterX() to CenterY() span, after
                                    // subtracting two bar widths and the group width.
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().CenterX() - (renderer.GetBars().CenterY() - renderer.GetBars().CenterX() - num11 * 2.0 - canvas4.ActualWidth) / 2.0;
                                }
                            }
                            canvas4.SetValue(Canvas.LeftProperty, num2);
                            canvas4.SetValue(Canvas.TopProperty, (num5 + num3));
                            targetCanvas.Children.Add(canvas4);
                            // Only UPC-A builds canvas5. It is placed like the UPC-E trailing
                            // piece, except that the mark adjustment subtracts one bar width
                            // instead of one pixel.
                            if (canvas5 != null)
                            {
                                if (!flag2)
                                {
                                    num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().Offset() + canvas5.ActualWidth / 2.0 + num11;
                                    if (renderer.GetAddOnTextVisible() && renderer.GetSupplement() == Supplement.None)
                                    {
                                        num2 += UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Right) - canvas5.ActualWidth - num11;
                                    }
                                }
                                canvas5.SetValue(Canvas.LeftProperty, num2);
                                canvas5.SetValue(Canvas.TopProperty, (num5 + num3));
                                targetCanvas.Children.Add(canvas5);
                            }
                            // Both side marks align with the digit row. A supplement below may
                            // later move the right mark.
                            num7 = (num5 + num3);
                            num8 = (num5 + num3);
                        }
                        else
                        {
                            // Outside the split layout, the code text goes either below the bars
                            // plus both quiet zones, or at the very top.
                            if (IsTextBelow())
                            {
                                if (IsCaptionAbove())
                                {
                                    num3 += GetTopTextHeight(zero, zero2);
                                }
                                // Example: quiet zones of 10 and 10, a bar height of 100 and a 14
                                // px caption above give a top of 134.
                                canvas2.SetValue(Canvas.TopProperty, UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Top + renderer.GetQuietZone().Bottom) + bounds.Height + num3);
                            }
                            else
                            {
                                // Text above starts at y = 0 and shares the top band with any
                                // caption above, which is why GetTopTextHeight uses the larger of
                                // the two heights.
                                canvas2.SetValue(Canvas.TopProperty, 0.0);
                            }
                            // When GetExtraFlag() is true, the text canvas was already built over the
                            // bar-plus-margin width, so it stays at x = 0.
                            if (!renderer.GetExtraFlag())
                            {
                                canvas2.SetValue(Canvas.LeftProperty, UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left));
                            }
                            targetCanvas.Children.Add(canvas2);
                        }
                    }
                    // canvas6 exists only for EAN/UPC symbologies with guard bars, a supplement
                    // mode set and a non-empty supplement code.
                    if (canvas6 != null)
                    {
                        double num13 = 0.0;
                        if (flag)
                        {
                            // In the split layout the supplement height is measured against the
                            // tall bars; otherwise it is measured against the normal bar height.
                            num13 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetTallBarWidth() - renderer.GetSupplementHeight());
                        }
                        else
                        {
                            num13 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetBarHeight() - renderer.GetSupplementHeight());
                        }
                        if (!flag2)
                        {
                            // Centers the supplement text over the MinX() to MinY() span. Example:
                            // quiet zone 20, MinX() 100, MinY() 140 and a text width of 24 give 20
                            // + 100 + 8 = 128.
                            num2 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left) + renderer.GetBars().MinX() + (renderer.GetBars().MinY() - renderer.GetBars().MinX() - canvas6.ActualWidth) / 2.0;
                            // The text sits just above the supplement bars. Example: top quiet
                            // zone 10, bar height 100, num13 = 20 and a text height of 12 give 10
                            // + 80 − 12 = 78.
                            num5 = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Top) + (bounds.Height - num13) - canvas6.ActualHeight;
                        }
                        // A caption above shifts the bars down, so the supplement text moves down
                        // by the same band.
                        if (IsCaptionAbove())
                        {
                            num5 = num5 + GetTopTextHeight(zero, zero2);
                        }
                        canvas6.SetValue(Canvas.LeftProperty, num2);
                        canvas6.SetValue(Canvas.TopProperty, num5);
                        targetCanvas.Children.Add(canvas6);
                        // The right mark follows the supplement text's top instead of the digit
                        // row.
                        num8 = num5;
                    }
                    if (renderer.GetAddOnTextVisible())
                    {
                        // Marks are built only for this family, so this check matches where
                        // textBlock and textBlock2 can be non-null.
                        if ((renderer.GetSymbology() == Symbology.Ean13 || renderer.GetSymbology() == Symbology.Ean8 || renderer.GetSymbology() == Symbology.Ean99 || renderer.GetSymbology() == Symbology.EanVelocity || renderer.GetSymbology() == Symbology.Isbn || renderer.GetSymbology() == Symbology.Ismn || renderer.GetSymbology() == Symbology.Issn || renderer.GetSymbology() == Symbology.Jan13 || renderer.GetSymbology() == Symbology.Jan8 || renderer.GetSymbology() == Symbology.UpcA || renderer.GetSymbology() == Symbology.UpcE || renderer.GetSymbology() == Symbology.Ean13CCA || renderer.GetSymbology() == Symbology.Ean13CCB || renderer.GetSymbology() == Symbology.Ean8CCA || renderer.GetSymbology() == Symbology.Ean8CCB || renderer.GetSymbology() == Symbology.UpcACCA || renderer.GetSymbology() == Symbology.UpcACCB || renderer.GetSymbology() == Symbology.UpcECCA || renderer.GetSymbology() == Symbology.UpcECCB))
                        {
                            if (textBlock != null)
                            {
                                textBlock.SetValue(Canvas.LeftProperty, num9);
                                textBlock.SetValue(Canvas.TopProperty, num7);
                                targetCanvas.Children.Add(textBlock);
                            }
                            if (textBlock2 != null)
                            {
                                // The right mark is right-aligned one pixel inside the total
                                // width. Example: a total width of 220 and a mark width of 8 give
                                // x = 211.
                                num10 -= textBlock2.ActualWidth;
                                textBlock2.SetValue(Canvas.LeftProperty, num10);
                                textBlock2.SetValue(Canvas.TopProperty, num8);
                                targetCanvas.Children.Add(textBlock2);
                            }
                        }
                    }
                    // The caption is placed last, with the same rules as the code text but with
                    // the above/below roles swapped.
                    if (canvas != null)
                    {
                        if (IsCaptionBelow())
                        {
                            // When the code text is above, the caption below moves down by the top
                            // band so it stays under the bars.
                            if (IsTextAbove())
                            {
                                num3 += GetTopTextHeight(zero, zero2);
                            }
                            canvas.SetValue(Canvas.TopProperty, UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Top + renderer.GetQuietZone().Bottom) + bounds.Height + num3);
                        }
                        else
                        {
                            // A caption above starts at y = 0. In the split layout this is always
                            // the case, because the caption was forced above.
                            canvas.SetValue(Canvas.TopProperty, 0.0);
                        }
                        // With GetExtraFlag() true, the caption canvas was built over the widened
                        // width, so it stays at x = 0.
                        if (!renderer.GetExtraFlag())
                        {
                            canvas.SetValue(Canvas.LeftProperty, UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetQuietZone().Left));
                        }
                        targetCanvas.Children.Add(canvas);
                    }
                }
                return result;
            }
            return default(Size);
        }

        /// <summary>
        /// Builds a bar along the top and the bottom of the given size, plus left and right sides
        /// for the Frame style. Any exception during the build yields null, and Render checks for
        /// that.
        /// </summary>
        internal Path CreateBearerBarPath(Size size)
        {
            try
            {
                // The bearer thickness, converted from the renderer's unit; it is used for all
                // four rectangles.
                double num = UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), renderer.GetBearerWidth());
                Rect startRectangle = new Rect(0.0, 0.0, size.Width, num);
                Rect stopRectangle = new Rect(0.0, size.Height - num, size.Width, num);
                Rect leftRectangle = new Rect(0.0, 0.0, num, size.Height);
                Rect rightRectangle = new Rect(size.Width - num, 0.0, num, size.Height);
                PathGeometry pathGeometry = new PathGeometry();
                // Nonzero filling keeps the corners where the frame rectangles overlap filled,
                // instead of cancelling them out.
                pathGeometry.FillRule = FillRule.Nonzero;
                pathGeometry.Figures.Add(CreateRectangleFigure(startRectangle, true));
                pathGeometry.Figures.Add(CreateRectangleFigure(stopRectangle, true));
                // Any style other than Frame gets only the top and bottom bars.
                if (renderer.GetBearerStyle() == BearerBarStyle.Frame)
                {
                    pathGeometry.Figures.Add(CreateRectangleFigure(leftRectangle, true));
                    pathGeometry.Figures.Add(CreateRectangleFigure(rightRectangle, true));
                }
                Path element = new Path();
                element.StrokeThickness = 0.0;
                element.Fill = new SolidColorBrush(renderer.GetNoticeColor());
                element.Data = pathGeometry;
                return element;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Turns the renderer's bar list into one PathGeometry, so Render can draw every bar with a
        /// single Path and read its bounds.
        /// </summary>
        internal PathGeometry BuildBarGeometry()
        {
            // MICRE13B draws a glyph per character of the code instead of plain bars.
            if (renderer.GetSymbology() == Symbology.MICRE13B)
            {
                return BuildMicrGeometry(renderer.GetBars().GetBars(), renderer.GetCode());
            }
            PathGeometry pathGeometry = new PathGeometry();
            // A null or empty bar list yields a geometry with no figures.
            if (renderer.GetBars().GetBars() != null && renderer.GetBars().GetBars().Count > 0)
            {
                for (int i = renderer.GetBars().GetBars().Count, j = 0; j < i; j++)
                {
                    // Invisible bars are skipped, so only drawn bars count toward the geometry
                    // bounds.
                    if (renderer.GetBars().GetBars()[j].IsVisible())
                    {
                        if (renderer.GetSymbology() == Symbology.MaxiCode)
                        {
                            pathGeometry.Figures.Add(CreateHexagonFigure(renderer.GetBars().GetBars()[j]));
                        }
                        else
                        {
                            pathGeometry.Figures.Add(CreateBarFigure(renderer.GetBars().GetBars()[j]));
                        }
                    }
                }
            }
            return pathGeometry;
        }

        /// <summary>
        /// Maps one bar's bounds to a rectangle figure, filled according to its visibility.
        /// </summary>
        PathFigure CreateBarFigure(ElementBounds bar)
        {
            return CreateRectangleFigure(new Rect(bar.Left(), bar.Top(), bar.Width(), bar.Height()), bar.IsVisible());
        }

        /// <summary>
        /// Example: Rect(2, 0, 3, 50) gives corners (2,0), (5,0), (5,50) and (2,50). The three
        /// segments draw three edges, and IsClosed adds the fourth back to the start.
        /// </summary>
        PathFigure CreateRectangleFigure(Rect rect, bool filled)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsFilled = filled;
            pathFigure.IsClosed = true;
            pathFigure.StartPoint = new Point(rect.X, rect.Y);
            LineSegment item = new LineSegment
            {
                Point = new Point(rect.X + rect.Width, rect.Y)
            };
            pathFigure.Segments.Add(item);
            LineSegment item2 = new LineSegment
            {
                Point = new Point(rect.X + rect.Width, rect.Y + rect.Height)
            };
            pathFigure.Segments.Add(item2);
            LineSegment item3 = new LineSegment
            {
                Point = new Point(rect.X, rect.Y + rect.Height)
            };
            pathFigure.Segments.Add(item3);
            return pathFigure;
        }

        /// <summary>
        /// Builds a hexagon with a pointed top and bottom inside a fixed module cell whose top-left
        /// corner is the module's Left() and Top(). The vertices go top apex, upper right, lower
        /// right, bottom apex, lower left and upper left.
        /// </summary>
        PathFigure CreateHexagonFigure(ElementBounds module)
        {
            double num = UnitConverter.InchesToPixels(0.0346456693);
            // The vertical rise of each slanted edge: half the module width times the sine of the
            // given angle.
            double num2 = num / 2.0 * Math.Sin(0.52359877559829882);
            double num3 = UnitConverter.InchesToPixels(0.0401574803);
            // The length of the vertical sides. Adding two rises back gives a total hexagon height
            // equal to num3.
            double num4 = num3 - 2.0 * num2;
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsFilled = module.IsVisible();
            pathFigure.IsClosed = true;
            pathFigure.StartPoint = new Point(module.Left() + num / 2.0, module.Top());
            LineSegment item = new LineSegment
            {
                Point = new Point(module.Left() + num, module.Top() + num2)
            };
            pathFigure.Segments.Add(item);
            LineSegment item2 = new LineSegment
            {
                Point = new Point(module.Left() + num, module.Top() + num4 + num2)
            };
            pathFigure.Segments.Add(item2);
            LineSegment item3 = new LineSegment
            {
                Point = new Point(module.Left() + num / 2.0, module.Top() + num4 + 2.0 * num2)
            };
            pathFigure.Segments.Add(item3);
            LineSegment item4 = new LineSegment
            {
                Point = new Point(module.Left(), module.Top() + num4 + num2)
            };
            pathFigure.Segments.Add(item4);
            LineSegment item5 = new LineSegment
            {
                Point = new Point(module.Left(), module.Top() + num2)
            };
            pathFigure.Segments.Add(item5);
            return pathFigure;
        }

        /// <summary>
        /// Each bar is paired with the code character at the same index, so the code must be at
        /// least as long as the bar list. The collection is filled first and then assigned to the
        /// geometry once.
        /// </summary>
        PathGeometry BuildMicrGeometry(List<ElementBounds> bars, string code)
        {
            PathGeometry pathGeometry = new PathGeometry();
            PathFigureCollection pathFigureCollection = new PathFigureCollection();
            for (int i = 0; i < bars.Count; i++)
            {
                ElementBounds item = bars[i];
                PathGeometryBuilder.BuildFigures(ref pathFigureCollection, code[i], new Rect(item.Left(), item.Top(), item.Width(), item.Height()));
            }
            pathGeometry.Figures = pathFigureCollection;
            return pathGeometry;
        }

        /// <summary>
        /// Draws three unfilled concentric rings around a fixed center measured from the bar
        /// origin. The canvas is passed by reference but only receives new children.
        /// </summary>
        void DrawMaxiCodeFinder(ref Canvas canvas, Point origin)
        {
            double num = UnitConverter.InchesToPixels(0.0346456693);
            double num2 = UnitConverter.InchesToPixels(0.0401574803);
            double num3 = num / 2.0 * Math.Sin(0.52359877559829882);
            double num4 = num2 - 2.0 * num3;
            // The center is 8.5 module heights plus eight vertical side lengths down, and 14.5
            // module widths right of the origin.
            double num5 = origin.Y + 8.5 * num2 + 8.0 * num4;
            double num6 = origin.X + 14.5 * num;
            // Each ring has no fill and the same stroke thickness and color. It is centered by
            // subtracting half its diameter from the center point.
            Ellipse ellipse = new Ellipse();
            ellipse.Fill = null;
            ellipse.StrokeThickness = UnitConverter.InchesToPixels(0.026377953588962555);
            ellipse.Stroke = new SolidColorBrush(renderer.GetNoticeColor());
            double num7 = UnitConverter.InchesToPixels(0.30472439527511597);
            ellipse.Width = num7;
            ellipse.Height = num7;
            ellipse.SetValue(Canvas.LeftProperty, num6 - ellipse.Width / 2.0);
            ellipse.SetValue(Canvas.TopProperty, num5 - ellipse.Height / 2.0);
            canvas.Children.Add(ellipse);
            Ellipse ellipse2 = new Ellipse();
            ellipse2.Fill = null;
            ellipse2.StrokeThickness = UnitConverter.InchesToPixels(0.026377953588962555);
            ellipse2.Stroke = new SolidColorBrush(renderer.GetNoticeColor());
            double num8 = UnitConverter.InchesToPixels(0.19921259582042694);
            ellipse2.Width = num8;
            ellipse2.Height = num8;
            ellipse2.SetValue(Canvas.LeftProperty, num6 - ellipse2.Width / 2.0);
            ellipse2.SetValue(Canvas.TopProperty, num5 - ellipse2.Height / 2.0);
            canvas.Children.Add(ellipse2);
            Ellipse ellipse3 = new Ellipse();
            ellipse3.Fill = null;
            ellipse3.StrokeThickness = UnitConverter.InchesToPixels(0.026377953588962555);
            ellipse3.Stroke = new SolidColorBrush(renderer.GetNoticeColor());
            double num9 = UnitConverter.InchesToPixels(0.09291338920593262);
            ellipse3.Width = num9;
            ellipse3.Height = num9;
            ellipse3.SetValue(Canvas.LeftProperty, num6 - ellipse3.Width / 2.0);
            ellipse3.SetValue(Canvas.TopProperty, num5 - ellipse3.Height / 2.0);
            canvas.Children.Add(ellipse3);
        }

        /// <summary>
        /// Justified text longer than one character goes to the per-character layout. Everything
        /// else becomes one measured TextBlock inside a canvas of the given width, offset according
        /// to the alignment.
        /// </summary>
        Canvas CreateTextCanvas(string text, Alignment alignment, double width, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            if ((alignment == Alignment.AboveJustify || alignment == Alignment.BelowJustify) && text != null && text.Length > 1)
            {
                return CreateTextLayout(text, width, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
            }
            TextBlock textBlock = CreateTextBlock(text, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
            Canvas canvas = new Canvas();
            // A width of 0 sizes the canvas to the text, but the offset below still uses 0. A 10
            // px text therefore gets Left = −5 and is centered on the canvas origin.
            if (width == 0.0)
            {
                canvas.Width = textBlock.ActualWidth;
            }
            else
            {
                canvas.Width = width;
            }
            canvas.Height = textBlock.ActualHeight;
            double num = 0.0;
            // A single-character justified text is centered. Left alignments fall through with an
            // offset of 0.
            switch (alignment)
            {
                case Alignment.AboveCenter:
                case Alignment.BelowCenter:
                case Alignment.AboveJustify:
                case Alignment.BelowJustify:
                    num = (width - textBlock.ActualWidth) / 2.0;
                    break;
                default:
                    if (alignment == Alignment.AboveRight || alignment == Alignment.BelowRight)
                    {
                        num = width - textBlock.ActualWidth;
                    }
                    break;
            }
            textBlock.SetValue(Canvas.LeftProperty, num);
            canvas.Children.Add(textBlock);
            return canvas;
        }

        /// <summary>
        /// When the structure is DS001 or has a check character, builds the text, an optional
        /// rotated flag and a boxed check character in one canvas. Otherwise it falls back to
        /// CreateTextCanvas.
        /// </summary>
        Canvas CreateIsbt128TextCanvas(string text, Alignment alignment, double width, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            // The structure value, cast to int, is used as an index into HasCheckChar, so it must
            // be within that array's range.
            int cycleCount = (int)renderer.GetIsbt128Structure();
            if (renderer.GetIsbt128Structure() == Isbt128DataStructure.DS001 || Isbt128Barcode.HasCheckChar[cycleCount])
            {
                double num5;
                double num6;
                Canvas canvas = new Canvas();
                // A spacer block whose measured width sets the gaps between the pieces.
                TextBlock textBlock = CreateTextBlock(ResourceStrings.GetString(1721523780), foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                TextBlock textBlock2 = null;
                TextBlock textBlock3;
                double num = 1.0;
                if (renderer.GetIsbt128Structure() == Isbt128DataStructure.DS001)
                {
                    // For DS001, characters 0–14 form the main text and 16–17 the flag; the
                    // character at index 15 is not shown. The text must hold at least 18
                    // characters.
                    textBlock3 = CreateTextBlock(text.Substring(0, 15), foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                    string flagText = text.Substring(16, 2);
                    textBlock2 = CreateTextBlock(flagText, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                    // The scale that makes the flag's width equal the font size in pixels.
                    // Example: a 12 px font and a 24 px flag width give 0.5.
                    num = UnitConverter.FontUnitToPixels(fontUnit, fontSize) / textBlock2.ActualWidth;
                }
                else
                {
                    // Other structures drop the last two characters from the main text.
                    textBlock3 = CreateTextBlock(text.Substring(0, text.Length - 2), foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                }
                // The last character is drawn inside the bordered box.
                string checkText = text.Substring(text.Length - 1, 1);
                Border border = new Border();
                border.BorderThickness = new Thickness(1.0);
                border.BorderBrush = foreground;
                border.Padding = new Thickness(2.0);
                TextBlock textBlock4 = CreateTextBlock(checkText, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                border.Child = textBlock4;
                double num2 = 0.0;
                // The box is raised by the bottom padding plus the top border (2 + 1 = 3 px), so
                // its text lines up with the main text.
                border.SetValue(Canvas.TopProperty, -(border.Padding.Bottom + border.BorderThickness.Top));
                textBlock3.SetValue(Canvas.LeftProperty, 0.0);
                if (renderer.GetIsbt128Structure() == Isbt128DataStructure.DS001)
                {
                    canvas.Children.Add(textBlock3);
                    TranslateTransform translateTransform = new TranslateTransform();
                    // Example: a main width of 150, a spacer of 5 and a scale of 0.5 move the flag
                    // to x = 150 + 5 = 155.
                    translateTransform.X = textBlock3.ActualWidth + textBlock.ActualWidth * 2.0 * num;
                    ScaleTransform scaleTransform = new ScaleTransform();
                    scaleTransform.ScaleX = num;
                    scaleTransform.ScaleY = num;
                    RotateTransform rotateTransform = new RotateTransform();
                    rotateTransform.Angle = 90.0;
                    rotateTransform.CenterX = 0.5;
                    rotateTransform.CenterY = 0.5;
                    TransformGroup transformGroup = new TransformGroup();
                    // The transforms apply in order: scale, then a 90° rotation, then the shift to
                    // the right of the main text.
                    transformGroup.Children.Add(scaleTransform);
                    transformGroup.Children.Add(rotateTransform);
                    transformGroup.Children.Add(translateTransform);
                    textBlock2.RenderTransform = transformGroup;
                    canvas.Children.Add(textBlock2);
                    // Example: main 150, spacer 5, flag 20 and scale 0.5 give 150 + 2.5 + 10 + 2.5
                    // = 165 for the box.
                    num2 = textBlock3.ActualWidth + textBlock.ActualWidth * num + textBlock2.ActualWidth * num + textBlock.ActualWidth * num;
                }
                else
                {
                    canvas.Children.Add(textBlock3);
                    // Without a flag, the box sits one unscaled spacer width after the main text.
                    num2 = textBlock3.ActualWidth + textBlock.ActualWidth;
                }
                border.SetValue(Canvas.LeftProperty, num2);
                canvas.Children.Add(border);
                // The box adds 2 + 2 px of padding and 1 + 1 px of border to the check width, and
                // 4 px to its height.
                num5 = num2 + textBlock4.ActualWidth + border.Padding.Left + border.Padding.Right + border.BorderThickness.Left + border.BorderThickness.Right;
                num6 = textBlock4.ActualHeight + border.Padding.Bottom + border.BorderThickness.Left * 2.0;
                canvas.Width = num5;
                canvas.Height = num6;
                num2 = 0.0;
                switch (alignment)
                {
                    case Alignment.AboveCenter:
                    case Alignment.BelowCenter:
                    case Alignment.AboveJustify:
                    case Alignment.BelowJustify:
                        num2 = (width - canvas.ActualWidth) / 2.0;
                        break;
                    default:
                        if (alignment == Alignment.AboveRight || alignment == Alignment.BelowRight)
                        {
                            num2 = width - canvas.ActualWidth;
                        }
                        break;
                }
                // Alignment is applied by shifting every child's Left value, rather than by moving
                // the canvas.
                if (num2 != 0.0)
                {
                    foreach (UIElement child in canvas.Children)
                    {
                        double num3 = (double)child.GetValue(Canvas.LeftProperty) + num2;
                        child.SetValue(Canvas.LeftProperty, num3);
                    }
                }
                return canvas;
            }
            // Structures other than DS001 that have no check character are drawn as plain text.
            return CreateTextCanvas(text, alignment, width, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
        }

        /// <summary>
        /// Returns one of two fixed resource strings as a measured TextBlock; the flag selects the
        /// right-side string.
        /// </summary>
        TextBlock CreateQuietZoneMark(bool rightSide, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            string text = rightSide ? ResourceStrings.GetString(1721521847) : ResourceStrings.GetString(1721521855);
            return CreateTextBlock(text, foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
        }

        /// <summary>
        /// Builds a TextBlock with the given font settings and measures it against an unbounded
        /// size before returning it. Callers read its ActualWidth and ActualHeight to place it.
        /// </summary>
        TextBlock CreateTextBlock(string text, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            // A fontSize of 0 or less falls back to 8 in Point units.
            double num = (fontSize > 0.0) ? fontSize : 8.0;
            // The unit falls back together with the size, so the fallback is always 8 points,
            // whatever unit was passed.
            FontUnit minimalReadableFontUnit = (fontSize > 0.0) ? fontUnit : FontUnit.Point;
            TextBlock textBlock = new TextBlock();
            textBlock.FontFamily = fontFamily;
            textBlock.FontSize = UnitConverter.FontUnitToPixels(minimalReadableFontUnit, num);
            textBlock.FontStretch = fontStretch;
            textBlock.FontStyle = fontStyle;
            textBlock.FontWeight = fontWeight;
            textBlock.Foreground = foreground;
            textBlock.Text = text;
            textBlock.Measure(new Size(double.MaxValue, double.MaxValue));
            return textBlock;
        }

        /// <summary>
        /// One measured TextBlock per character, in string order. An empty string yields an empty
        /// list.
        /// </summary>
        List<TextBlock> CreateCharacterBlocks(string text, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            List<TextBlock> list = new List<TextBlock>();
            for (int i = 0; i < text.Length; i++)
            {
                list.Add(CreateTextBlock(text[i].ToString(), foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch));
            }
            return list;
        }

        /// <summary>
        /// Spreads each line's characters across the width so the first starts at 0 and the last
        /// ends at the right edge. Lines stack downward at a fixed row height.
        /// </summary>
        internal Canvas CreateTextLayout(string value, double width, Brush foreground, FontUnit fontUnit, double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new Canvas();
            }
            string text = value;
            // Lines are split on a resource separator and on the newline. StringSplitOptions.None
            // keeps empty lines, and each one still takes a row.
            string[] array = text.Split(new string[2]
            {
                ResourceStrings.GetString(1721521839),
                Environment.NewLine
            }, StringSplitOptions.None);
            // The longest line sets the column count of the 2-D arrays. Shorter lines leave null
            // slots, which are skipped when placing.
            int num = 0;
            for (int j = 0; j < array.Length; j++)
            {
                num = Math.Max(num, array[j].Length);
            }
            string[,] array2 = new string[array.Length, num];
            Size[,] array3 = new Size[array.Length, num];
            TextBlock[,] array4 = new TextBlock[array.Length, num];
            double[] array5 = new double[array.Length];
            double num2 = 0.0;
            double num3 = 0.0;
            for (int k = 0; k < array.Length; k++)
            {
                List<TextBlock> list = CreateCharacterBlocks(array[k], foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch);
                for (int l = 0; l < list.Count; l++)
                {
                    string text2 = array[k].Substring(l, 1);
                    Size size = new Size(list[l].ActualWidth, list[l].ActualHeight);
                    num2 += size.Width;
                    array2[k, l] = text2;
                    array3[k, l] = size;
                    array4[k, l] = list[l];
                }
                // Example: a width of 100 and five 10 px characters leave 50, so each of the four
                // gaps is 12.5 and the lefts are 0, 22.5, 45, 67.5 and 90.
                num3 = width - num2;
                if (array[k].Length > 1)
                {
                    array5[k] = num3 / (array[k].Length - 1);
                }
                else
                {
                    // A one-character line puts half the free space before the character, which
                    // centers it. An empty line gets width/2 but places nothing.
                    array5[k] = num3 / 2.0;
                }
                // The running width is reset so each line measures only its own characters.
                num2 = 0.0;
            }
            double num4 = 0.0;
            double num5 = 0.0;
            // Every row uses the height of one fixed reference string, so rows are even regardless
            // of the characters in them.
            double actualHeight = CreateTextBlock(ResourceStrings.GetString(1721521831), foreground, fontUnit, fontSize, fontFamily, fontStyle, fontWeight, fontStretch).ActualHeight;
            Canvas canvas = new Canvas();
            canvas.Width = width;
            canvas.Height = array.Length * actualHeight;
            for (int m = 0; m < array.Length; m++)
            {
                // Only single-character lines start at their gap; all others start at x = 0.
                if (array[m].Length == 1)
                {
                    num4 += array5[m];
                }
                for (int n = 0; n < array2.GetLength(1); n++)
                {
                    TextBlock textBlock = array4[m, n];
                    if (textBlock != null)
                    {
                        textBlock.SetValue(Canvas.LeftProperty, num4);
                        textBlock.SetValue(Canvas.TopProperty, num5);
                        canvas.Children.Add(textBlock);
                        num4 += array3[m, n].Width + array5[m];
                    }
                }
                // Each new row starts at the left edge, one row height lower.
                num4 = 0.0;
                num5 += actualHeight;
            }
            return canvas;
        }

        /// <summary>
        /// Example: bars of 200 × 100 with 10 px quiet zones on every side, a 15 px caption above
        /// and 12 px text below give 220 × 147.
        /// </summary>
        Size ComputeTotalSize(Size barsSize, Size captionSize, Size textSize, Thickness margin)
        {
            double num = barsSize.Width;
            double num2 = barsSize.Height;
            num += UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), margin.Left + margin.Right);
            num2 += UnitConverter.BarcodeUnitToPixels(renderer.GetUnit(), margin.Top + margin.Bottom);
            num2 += GetTopTextHeight(captionSize, textSize);
            num2 += GetBottomTextHeight(captionSize, textSize);
            return new Size(num, num2);
        }

        /// <summary>
        /// Returns the height of the band above the bars. The caption and text above both start at
        /// y = 0, so the band is the taller of the two, not their sum.
        /// </summary>
        double GetTopTextHeight(Size captionSize, Size textSize)
        {
            double result = 0.0;
            double result2 = 0.0;
            if (IsCaptionAbove() && !captionSize.IsEmpty)
            {
                result = captionSize.Height;
            }
            if (IsTextAbove() && !textSize.IsEmpty)
            {
                // For 2D and composite symbologies, those whose names do not match the listed
                // suffixes, and are not GS1DataMatrix, reserve text height only if custom text was
                // supplied.
                if (renderer.Is2DOrComposite())
                {
                    string text = renderer.GetSymbology().ToString();
                    if (!(text.EndsWith(ResourceStrings.GetString(1721521473)) || text.EndsWith(ResourceStrings.GetString(1721521531)) || text.EndsWith(ResourceStrings.GetString(1721521525)) || renderer.GetSymbology() == Symbology.GS1DataMatrix))
                    {
                        if (renderer.GetExtraText() != null && renderer.GetExtraText().Length > 0)
                        {
                            result2 = textSize.Height;
                        }
                    }
                    else
                    {
                        result2 = textSize.Height;
                    }
                }
                else
                {
                    result2 = textSize.Height;
                }
            }
            return Math.Max(result, result2);
        }

        /// <summary>
        /// Mirrors GetTopTextHeight for the band below the bars. Text and caption below are both
        /// placed from the same base below the bars, so the larger height is used.
        /// </summary>
        double GetBottomTextHeight(Size captionSize, Size textSize)
        {
            double result = 0.0;
            double result2 = 0.0;
            if (IsCaptionBelow() && !captionSize.IsEmpty)
            {
                result = captionSize.Height;
            }
            if (IsTextBelow() && !textSize.IsEmpty)
            {
                if (renderer.Is2DOrComposite())
                {
                    string text = renderer.GetSymbology().ToString();
                    if (!(text.EndsWith(ResourceStrings.GetString(1721521473)) || text.EndsWith(ResourceStrings.GetString(1721521531)) || text.EndsWith(ResourceStrings.GetString(1721521525)) || renderer.GetSymbology() == Symbology.GS1DataMatrix))
                    {
                        if (renderer.GetExtraText() != null && renderer.GetExtraText().Length > 0)
                        {
                            result2 = textSize.Height;
                        }
                    }
                    else
                    {
                        result2 = textSize.Height;
                    }
                }
                else
                {
                    result2 = textSize.Height;
                }
            }
            return Math.Max(result, result2);
        }

        bool IsCaptionAbove()
        {
            // AboveCenter counts as above for both the caption and the text.
            if (renderer.GetNoticeText() != null && renderer.GetNoticeText().Length > 0 && (renderer.GetCaptionAlignment() == Alignment.AboveCenter || renderer.GetCaptionAlignment() == Alignment.AboveLeft || renderer.GetCaptionAlignment() == Alignment.AboveRight || renderer.GetCaptionAlignment() == Alignment.AboveJustify))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests GetCode(), not the extra or rendered text, so an empty code means no text band
        /// even when extra text is set.
        /// </summary>
        bool IsTextAbove()
        {
            if (renderer.GetCode() != null && renderer.GetCode().Length > 0 && (renderer.GetCodeAlignment() == Alignment.AboveCenter || renderer.GetCodeAlignment() == Alignment.AboveLeft || renderer.GetCodeAlignment() == Alignment.AboveRight || renderer.GetCodeAlignment() == Alignment.AboveJustify))
            {
                return true;
            }
            return false;
        }

        bool IsCaptionBelow()
        {
            if (renderer.GetNoticeText() != null && renderer.GetNoticeText().Length > 0 && (renderer.GetCaptionAlignment() == Alignment.BelowCenter || renderer.GetCaptionAlignment() == Alignment.BelowLeft || renderer.GetCaptionAlignment() == Alignment.BelowRight || renderer.GetCaptionAlignment() == Alignment.BelowJustify))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like IsTextAbove, this requires a non-empty GetCode() and then checks the code alignment
        /// against the four below values.
        /// </summary>
        bool IsTextBelow()
        {
            if (renderer.GetCode() != null && renderer.GetCode().Length > 0 && (renderer.GetCodeAlignment() == Alignment.BelowCenter || renderer.GetCodeAlignment() == Alignment.BelowLeft || renderer.GetCodeAlignment() == Alignment.BelowRight || renderer.GetCodeAlignment() == Alignment.BelowJustify))
            {
                return true;
            }
            return false;
        }
    }

}
