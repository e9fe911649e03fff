/*
 * Renders a barcode whose modules are already laid out in BarcodeSettings, in three ways that
 * share one vertical stack: outer margin, optional top text band plus TopMargin() gap, the bars
 * with a quiet zone of frameOffset on each side, then an optional BottomMargin() gap and bottom
 * text. DrawBarcode paints that stack onto a GDI+ Graphics in inch page units. MeasureBarcode
 * returns the stack's total size. GenerateEps emits the same picture as a BarcodeLayout element
 * list in points with y pointing up, and returns the built report text. DrawBarcode calls
 * MeasureBarcode to place rotated output, and GenerateEps calls it to size and flip its page, so
 * any change to text bands, margins or quiet zones has to be made in all three. Most extras come
 * in pairs: a Draw method for Graphics and an AddEps method that writes the same shape into the
 * layout. MergeBars joins touching modules into fewer rectangles for the art and run-merging
 * modes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using Neodynamic.WinControls.BarcodeProfessional;

using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;

using System.Drawing.Drawing2D;

/// <summary>
/// Apart from MergeRuns the instance keeps no state; every method reads what it needs from the
/// BarcodeSettings it is given, so one renderer can serve many barcodes in turn.
/// </summary>
internal sealed class BarcodeRenderer2
{
    /// <summary>
    /// Opt-in flag read only by DrawBarcode. When set, and the symbology is licensed with plain
    /// rectangular modules and finders, adjacent equal modules are merged both ways and the shorter
    /// result is drawn. GenerateEps never reads it.
    /// </summary>
    internal bool MergeRuns;

    /// <summary>
    /// Draws at location, in inches once the page unit is switched below. A size of SizeF.Empty
    /// keeps the natural size from GetBounds(); any other size stretches the bars to it while
    /// margins and text keep their own size. Draws nothing when settings or graphics is null or the
    /// bar list is empty.
    /// </summary>
    public void DrawBarcode(BarcodeSettings settings, Graphics graphics, PointF location, SizeF size)
    {
        // settings is tested first so the GetLayoutSettings() chain never runs on null; the empty
        // bar list also guards the later reads of GetBars()[0] in the finder and DIN corner code.
        if (settings == null || settings.GetLayoutSettings().GetBars().Count <= 0 || graphics == null)
            { return; }

        // The caller's PageScale is read before the page unit change so it can be reapplied: a
        // zoom the caller set stays in force while all coordinates below are read as inches.
        float pageScale = graphics.PageScale;
        // Every transform, page unit, smoothing and text hint change made below lives inside this
        // container, and EndContainer at the end returns the caller's Graphics to its prior state.
        GraphicsContainer container = graphics.BeginContainer();
        // Bar rectangles, bounds and frameOffset are in inches, and margins are converted with
        // ToInches, so with this unit they can be drawn without further conversion.
        graphics.PageUnit = GraphicsUnit.Inch;
        graphics.PageScale = pageScale;

        // Natural width and height of the bar area in inches; it is overwritten with the requested
        // size below when one is given.
        PointD barcodeSize = settings.GetLayoutSettings().GetBounds();
        float scaleX = 1F;
        float scaleY = 1F;
        // Scale factors map natural bar coordinates onto the requested size. Example: bounds 2.0 ×
        // 1.0 in and size 3.0 × 0.5 give scaleX 1.5 and scaleY 0.5, and barcodeSize becomes 3.0 ×
        // 0.5.
        if (size != SizeF.Empty)
        {
            scaleX = size.Width / (float)barcodeSize.GetX();
            scaleY = size.Height / (float)barcodeSize.GetY();

            barcodeSize.SetX(size.Width);
            barcodeSize.SetY(size.Height);
        }

        // Text boxes are as wide as the bar area; their height stays 0 so DrawText measures a
        // single line itself.
        SizeF textArea = SizeF.Empty;
        textArea.Width = (float)barcodeSize.GetX();
        // With this flag set the quiet zone width frameOffset is added to the text area, so text spans the
        // quiet zone as well.
        if (settings.UseQuietZoneForText())
            { textArea.Width += (float)settings.frameOffset; }

        SizeF captionSize = SizeF.Empty;
        SizeF codeTextSize = SizeF.Empty;

        // The code text font comes from CreateTopTextFont and the caption font from
        // CreateBottomTextFont; either may be null if the font could not be built, in which case
        // MeasureText returns SizeF.Empty and that text is skipped.
        using (Font textFont = CreateTopTextFont(ref settings))
        {
            using (Font captionFont = CreateBottomTextFont(ref settings))
            {
                // captionSize stays SizeF.Empty when there is no caption, and every later step
                // reads SizeF.Empty as "no caption", so the caption is neither drawn nor given
                // space.
                if (settings.DisplayText() != null && settings.DisplayText().Length > 0)
                    { captionSize = MeasureText(settings.DisplayText(), graphics, captionFont, textArea); }

                // TrailingText() replaces the encoded label as the human-readable text when it has
                // any non-blank character; null, empty or whitespace-only TrailingText() falls
                // back to label.
                string codeText;
                if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
                    { codeText = settings.TrailingText(); }
                else
                    { codeText = settings.label; }
                // The code text is measured, and so later drawn, only when ShowText() is on and
                // the chosen text is not empty.
                if (settings.ShowText() && codeText != null && codeText.Length > 0)
                    { codeTextSize = MeasureText(codeText, graphics, textFont, textArea); }

                // Margins are kept in BarcodeUnit() and converted to inches before being added to
                // the caller's location.
                PointF origin = location;
                origin.X += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left);
                origin.Y += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top);

                // From here on (0,0) is the top-left corner inside the margins, and all later
                // offsets are relative to it.
                graphics.TranslateTransform(origin.X, origin.Y);

                float translateX = 0F;
                float translateY = 0F;
                float angle = 0F;
                // Rotation turns the whole content about the margin corner and then shifts it back
                // into view by a length that MeasureBarcode reports. Because MeasureBarcode
                // multiplies its result by pageScale, each length is divided by pageScale again
                // before use.
                if (settings.Rotation() != Rotate.Degrees0)
                {
                    // MeasureBarcode measures text on its own 1×1 bitmap Graphics, so this call
                    // leaves the target Graphics unchanged.
                    PointD totalSize = MeasureBarcode(settings, pageScale, size);

                    // A 90-degree turn in GDI+'s y-down space sends content to negative x, so it
                    // is first shifted right by the measured total height less the left and right
                    // margins.
                    if (settings.Rotation() == Rotate.Degree90)
                    {
                        translateX = (float)totalSize.GetY() / pageScale - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left + settings.Margin().Right);
                        translateY = 0F;
                        angle = 90F;
                    }
                    else if (settings.Rotation() == Rotate.Degree270)
                    {
                        // A 270-degree turn sends content to negative y, so it is shifted down by
                        // the measured total width less the top and bottom margins.
                        translateX = 0F;
                        translateY = (float)totalSize.GetX() / pageScale - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top + settings.Margin().Bottom);
                        angle = 270F;
                    }
                    else if (settings.Rotation() == Rotate.Degree180)
                    {
                        // A 180-degree turn sends content to negative x and y, so both shifts are
                        // applied, each less the margins on that axis.
                        translateX = (float)totalSize.GetX() / pageScale - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left + settings.Margin().Right);
                        translateY = (float)totalSize.GetY() / pageScale - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top + settings.Margin().Bottom);
                        angle = 180F;
                    }

                    // GDI+ prepends these calls by default, so each point is rotated first and
                    // then translated by the shift computed above; swapping the two calls would
                    // move the content out of view.
                    graphics.TranslateTransform(translateX, translateY);
                    graphics.RotateTransform(angle);
                }

                // Example with bars 2.0 in wide and frameOffset 0.1: without the flag, text starts
                // at x 0.1 in a 2.0 box over the bars alone; with the flag, textArea is already
                // 2.1, extraWidth adds 0.1, and the 2.2 box starting at x 0 covers both quiet
                // zones.
                float extraWidth = 0F;
                PointF textOrigin = PointF.Empty;
                if (!settings.UseQuietZoneForText())
                    { textOrigin.X += (float)settings.frameOffset; }
                else
                    { extraWidth = (float)settings.frameOffset; }

                // Alignments whose name starts with resource string -1988572198 are the ones this
                // method draws here, before the bars and at y 0, so they form the top text band;
                // the caption box width includes extraWidth as traced above.
                if (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                    { DrawText(settings.DisplayText(), graphics, captionFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), settings.CaptionColor(), settings.AntiAlias(), settings.TextAlignment(), settings.TextRenderingHint()); }
                // Top code text has three forms: ISBT 128 pieces with a boxed check character,
                // EAN/UPC text spread across the bars, or one plain line of codeText.
                if (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                {
                    // The Isbt128DataMatrix variant takes the same text path as linear ISBT 128.
                    if (settings.Symbology() == Symbology.Isbt128 || settings.Symbology() == Symbology.Isbt128DataMatrix)
                        { DrawIsbt128Text(graphics, textFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }
                    else if (settings.isEanUpc)
                        { DrawEanUpcTopText(graphics, textFont, ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY); }
                    else
                        { DrawText(codeText, graphics, textFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint()); }
                }

                // Height of the top band that pushes the bars down. When only one text exists it
                // counts only if its alignment is top-prefixed. When both exist only one height
                // counts: the code text's if its alignment is top-prefixed, otherwise the
                // caption's, whatever the caption's own alignment.
                float topTextHeight = 0F;
                if (captionSize != SizeF.Empty && codeTextSize == SizeF.Empty)
                {
                    if (settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                        { topTextHeight += captionSize.Height; }
                }
                else if (captionSize == SizeF.Empty && codeTextSize != SizeF.Empty)
                {
                    if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                        { topTextHeight += codeTextSize.Height; }
                }
                else
                {
                    if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198))) { topTextHeight += codeTextSize.Height; }
                    else { topTextHeight += captionSize.Height; }
                }

                // The bars start after the left quiet zone and below any top text plus its gap
                // TopMargin().
                float shiftX = (float)settings.frameOffset;
                // MeasureBarcode adds the same top band and TopMargin() gap, so the two must
                // change together.
                float shiftY = topTextHeight;
                if (topTextHeight > 0F)
                    { shiftY += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.TopMargin()); }

                // After this translation bar coordinates from GetBars() can be drawn as they are,
                // with (0,0) at the bars' top-left corner.
                graphics.TranslateTransform(shiftX, shiftY);

                // Scaling comes after the shifts, so margins, quiet zones and top text stay their
                // true size while only the bar coordinates are stretched to the requested size;
                // the scale is undone before the bottom text.
                if (size != SizeF.Empty)
                    { graphics.ScaleTransform(scaleX, scaleY); }

                // A logo with LogoPosition.Bottom is painted before any module, so modules cover
                // it; the Background placement further down is painted after the modules and so
                // lies over them.
                if (!string.IsNullOrEmpty(settings.LogoImageData()) && settings.LogoPlacement() == LogoPosition.Bottom)
                    { DrawLogo(graphics, settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }

                // One brush serves all modules, finders and extras drawn in bar space; it is
                // either a tiled image or ForeColor(), as CreateBarBrush decides, and is disposed
                // when the block ends.
                using (Brush barBrush = CreateBarBrush(graphics, settings))
                {
                    // Zebra shapes merge modules into runs only for licensed symbologies;
                    // mergeDirection 1 joins modules stacked vertically and 2 joins modules side
                    // by side, matching the two modes of MergeBars.
                    bool useZebra = false;
                    byte mergeDirection = 1;
                    if ((settings.ModuleShape() == ArtModuleShape.ZebraHorizontal || settings.ModuleShape() == ArtModuleShape.ZebraVertical) && BarcodeSettings.IsLicensedSymbology(settings.Symbology()))
                        { useZebra = true; }
                    if (settings.ModuleShape() == ArtModuleShape.ZebraVertical)
                        { mergeDirection = 1; }
                    if (settings.ModuleShape() == ArtModuleShape.ZebraHorizontal)
                        { mergeDirection = 2; }

                    // The first module's width and height serve below as the module size for QR
                    // finder detection and redrawing.
                    BarRectangle2 firstBar;
                    if (settings.GetLayoutSettings().GetBars().Count > 0)
                        { firstBar = settings.GetLayoutSettings().GetBars()[0]; }
                    else
                        { firstBar = default(BarRectangle2); }

                    bool drawFinders = false;
                    List<BarRectangle2> bars = null;

                    // Zebra shapes merge in a single direction, so each run becomes one long pill
                    // in the rectangle drawing below.
                    if (useZebra)
                        { bars = MergeBars(settings.GetLayoutSettings().GetBars(), mergeDirection); }
                    else if (MergeRuns && BarcodeSettings.IsLicensedSymbology(settings.Symbology()) && settings.ModuleShape() == ArtModuleShape.Rect && settings.FinderShape() == ArtFinderShape.Rect &&
                        settings.Symbology() != Symbology.MaxiCode &&
                        settings.Symbology() != Symbology.DotCode &&
                        settings.Symbology() != Symbology.Pharmacode2D &&
                        settings.Symbology() != Symbology.JABCode &&
                        settings.Symbology() != Symbology.Ultracode)
                    {
                        // Both merge orders are tried because a greedy merge depends on direction
                        // order. Example: a 2×2 block of modules gives one rectangle either way,
                        // and on a tie the horizontal-first list is kept.
                        List<BarRectangle2> verticalFirst = MergeBars(MergeBars(settings.GetLayoutSettings().GetBars(), 1), 2);
                        List<BarRectangle2> horizontalFirst = MergeBars(MergeBars(settings.GetLayoutSettings().GetBars(), 2), 1);

                        if (verticalFirst.Count < horizontalFirst.Count)
                            { bars = verticalFirst; }
                        else
                            { bars = horizontalFirst; }
                    }
                    else
                        { bars = settings.GetLayoutSettings().GetBars(); }

                    // bars may be the merged list here, so its count can differ from the layout's
                    // own bar count.
                    int count = bars.Count;
                    for (int index = 0; index < count; index++)
                    {
                        // Each entry is in natural bar coordinates; the scale transform set above
                        // stretches it to the requested size.
                        BarRectangle2 bar = bars[index];

                        RectangleF barRect = new RectangleF((float)bar.GetLeft(), (float)bar.GetTop(), (float)bar.GetWidth(), (float)bar.GetHeight());

                        // MaxiCode entries include unset cells; only cells whose GetBoolValue() is
                        // true are filled, each as a hexagon.
                        if (settings.Symbology() == Symbology.MaxiCode)
                        {
                            if (bar.GetBoolValue())
                                { FillMaxiCodeHexagon(graphics, ref settings, barRect, barBrush); }
                        }
                        else if ((settings.ModuleShape() != ArtModuleShape.Rect || settings.FinderShape() != ArtFinderShape.Rect) && settings.Symbology() == Symbology.QRCode)
                        {
                            // For QR art shapes, modules inside the three finder corners are
                            // skipped here and the finders are redrawn afterwards in the chosen
                            // finder shape.
                            bool isFinder = false;
                            // A module belongs to a finder when it lies wholly inside one of the
                            // three 8×8-module corner squares. Example: module 0.02 in gives a
                            // 0.16 corner; a module at x 0.12 ending at 0.14 counts, while one
                            // ending exactly at 0.16 does not, because the test is strict.
                            if (barRect.Left + barRect.Width < 8d * firstBar.GetWidth() && barRect.Top + barRect.Height < 8d * firstBar.GetHeight())
                                { isFinder = true; }
                            else if (barRect.Left > barcodeSize.GetX() - 8d * firstBar.GetWidth() && barRect.Top + barRect.Height < 8d * firstBar.GetHeight())
                                { isFinder = true; }
                            else if (barRect.Left + barRect.Width < 8d * firstBar.GetWidth() && barRect.Top + barRect.Height > barcodeSize.GetY() - 8d * firstBar.GetHeight())
                                { isFinder = true; }

                            // Modules outside the finders take the chosen module shape; any shape
                            // not listed falls through to a plain rectangle.
                            if (!isFinder)
                            {
                                if (settings.ModuleShape() == ArtModuleShape.Circle)
                                    { graphics.FillEllipse(barBrush, barRect); }
                                else if (settings.ModuleShape() == ArtModuleShape.Dot)
                                {
                                    // Inflate with negative amounts shrinks each side by 10
                                    // percent of the size, so the dot's diameter is 80 percent of
                                    // the module. Example: a 0.02 in module becomes a 0.016 in
                                    // dot.
                                    barRect.Inflate((-barRect.Width) * 0.1F, (-barRect.Height) * 0.1F);
                                    graphics.FillEllipse(barBrush, barRect);
                                }
                                else if (settings.ModuleShape() == ArtModuleShape.RoundRect)
                                    { graphics.FillPath(barBrush, CreateRoundedRectPath(barRect, barRect.Width * 0.2F)); }
                                else if (settings.ModuleShape() == ArtModuleShape.Diamond)
                                {
                                    // Four straight edges joining the midpoints of the module's
                                    // sides, closed back to the top midpoint.
                                    GraphicsPath diamond = new GraphicsPath();
                                    diamond.AddLine(new PointF(barRect.Left + barRect.Width / 2F, barRect.Top), new PointF(barRect.Right, barRect.Top + barRect.Height / 2F));
                                    diamond.AddLine(new PointF(barRect.Right, barRect.Top + barRect.Height / 2F), new PointF(barRect.Left + barRect.Width / 2F, barRect.Bottom));
                                    diamond.AddLine(new PointF(barRect.Left + barRect.Width / 2F, barRect.Bottom), new PointF(barRect.Left, barRect.Top + barRect.Height / 2F));
                                    diamond.CloseFigure();
                                    graphics.FillPath(barBrush, diamond);
                                }
                                else if (settings.ModuleShape() == ArtModuleShape.ZebraVertical || settings.ModuleShape() == ArtModuleShape.ZebraHorizontal)
                                {
                                    // Each run is shrunk by 5 percent per side and given a radius
                                    // of half its shorter side, so CreateRoundedRectPath returns a
                                    // capsule. Example: a 0.02 × 0.10 in vertical run becomes
                                    // 0.018 × 0.09 with radius 0.009.
                                    barRect.Inflate((-barRect.Width) * 0.05F, (-barRect.Height) * 0.05F);
                                    graphics.FillPath(barBrush, CreateRoundedRectPath(barRect, System.Math.Min(barRect.Width, barRect.Height) / 2F));
                                }
                                else
                                    { graphics.FillRectangle(barBrush, barRect); }
                            }
                            else
                                { drawFinders = true; }
                        }
                        else if (settings.Symbology() == Symbology.DotCode)
                        {
                            if (bar.GetBoolValue())
                            {
                                if (settings.DotCodeDotShape() == DotCodeModuleShape.Circle)
                                    { graphics.FillEllipse(barBrush, barRect); }
                                else
                                    { graphics.FillRectangle(barBrush, barRect); }
                            }
                        }
                        else if (settings.Symbology() == Symbology.MICRE13B)
                        {
                            // MICR glyph shapes get high-quality smoothing, and the previous mode
                            // is put back after each shape so the other elements keep the caller's
                            // smoothing.
                            SmoothingMode smoothingMode = graphics.SmoothingMode;
                            if (graphics.SmoothingMode != SmoothingMode.HighQuality)
                                { graphics.SmoothingMode = SmoothingMode.HighQuality; }
                            // The shape list Code() is indexed in step with the bar index. This
                            // holds because MICR bars are never merged above.
                            ShapeRenderer.DrawShape(graphics, barBrush, settings.Code()[index], (float)bar.GetLeft(), (float)bar.GetTop(), (float)bar.GetWidth(), (float)bar.GetHeight());
                            // Restoring inside the loop keeps the change limited to the MICR shape
                            // call.
                            graphics.SmoothingMode = smoothingMode;
                        }
                        else if ((settings.Symbology() == Symbology.Pharmacode2D && bar.GetIntValue() != 0) ||
                                settings.Symbology() == Symbology.JABCode ||
                                settings.Symbology() == Symbology.Ultracode)
                        {
                            // The int value is an ARGB colour. Pharmacode2D draws only non-zero
                            // values; JABCode and Ultracode fill every module, and a value of 0
                            // gives Color.FromArgb(0), which is fully transparent.
                            using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(bar.GetIntValue())))
                                { graphics.FillRectangle(solidBrush, barRect); }
                        }
                        else
                            { graphics.FillRectangle(barBrush, barRect); }
                    }

                    // Finders are redrawn once after the loop if any module was found inside one:
                    // a one-module-wide outline seven modules square at three corners, then a
                    // filled three-module square two modules in. Both axes use the first module's
                    // width.
                    if (drawFinders)
                    {
                        RectangleF finderRect;
                        // The pen width equals one module, so each outline has the thickness of
                        // one finder ring.
                        using (Pen pen = new Pen(barBrush, (float)firstBar.GetWidth()))
                        {
                            // Inset alignment keeps the stroke inside the rectangle, so a
                            // seven-module square outline covers the outermost module ring rather
                            // than straddling its edge.
                            pen.Alignment = PenAlignment.Inset;

                            // Top-left outline. Example: with module 0.02 in it is the 0.14 in
                            // square at (0, 0).
                            finderRect = new RectangleF(0f, 0f, (float)firstBar.GetWidth() * 7f, (float)firstBar.GetWidth() * 7f);

                            if (settings.FinderShape() == ArtFinderShape.Rect)
                                { graphics.DrawRectangle(pen, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                            else if (settings.FinderShape() == ArtFinderShape.Circle)
                                { graphics.DrawEllipse(pen, finderRect); }
                            else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                                { graphics.DrawPath(pen, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }

                            // Top-right outline, its left edge seven modules in from the bar
                            // area's right edge.
                            finderRect = new RectangleF((float)barcodeSize.GetX() - (float)firstBar.GetWidth() * 7f, 0f, (float)firstBar.GetWidth() * 7f, (float)firstBar.GetWidth() * 7f);

                            if (settings.FinderShape() == ArtFinderShape.Rect)
                                { graphics.DrawRectangle(pen, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                            else if (settings.FinderShape() == ArtFinderShape.Circle)
                                { graphics.DrawEllipse(pen, finderRect); }
                            else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                                { graphics.DrawPath(pen, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }

                            // Bottom-left outline, its top edge seven modules up from the bar
                            // area's bottom edge.
                            finderRect = new RectangleF(0f, (float)barcodeSize.GetY() - (float)firstBar.GetWidth() * 7f, (float)firstBar.GetWidth() * 7f, (float)firstBar.GetWidth() * 7f);

                            if (settings.FinderShape() == ArtFinderShape.Rect)
                                { graphics.DrawRectangle(pen, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                            else if (settings.FinderShape() == ArtFinderShape.Circle)
                                { graphics.DrawEllipse(pen, finderRect); }
                            else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                                { graphics.DrawPath(pen, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }
                        }

                        // Top-left centre: three modules square, two modules in from each outer
                        // edge. Example: module 0.02 in gives a 0.06 in square at (0.04, 0.04).
                        finderRect = new RectangleF((float)firstBar.GetWidth() * 2f, (float)firstBar.GetWidth() * 2f, (float)firstBar.GetWidth() * 3f, (float)firstBar.GetWidth() * 3f);

                        if (settings.FinderShape() == ArtFinderShape.Rect)
                            { graphics.FillRectangle(barBrush, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                        else if (settings.FinderShape() == ArtFinderShape.Circle)
                            { graphics.FillEllipse(barBrush, finderRect); }
                        else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                            { graphics.FillPath(barBrush, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }

                        // Top-right centre at width minus five modules, which is two modules in
                        // from the left side of the seven-module square.
                        finderRect = new RectangleF((float)barcodeSize.GetX() - (float)firstBar.GetWidth() * 5f, (float)firstBar.GetWidth() * 2f, (float)firstBar.GetWidth() * 3f, (float)firstBar.GetWidth() * 3f);

                        if (settings.FinderShape() == ArtFinderShape.Rect)
                            { graphics.FillRectangle(barBrush, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                        else if (settings.FinderShape() == ArtFinderShape.Circle)
                            { graphics.FillEllipse(barBrush, finderRect); }
                        else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                            { graphics.FillPath(barBrush, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }

                        // Bottom-left centre at height minus five modules, mirroring the top-right
                        // case on the other axis.
                        finderRect = new RectangleF((float)firstBar.GetWidth() * 2f, (float)barcodeSize.GetY() - (float)firstBar.GetWidth() * 5f, (float)firstBar.GetWidth() * 3f, (float)firstBar.GetWidth() * 3f);

                        if (settings.FinderShape() == ArtFinderShape.Rect)
                            { graphics.FillRectangle(barBrush, finderRect.X, finderRect.Y, finderRect.Width, finderRect.Height); }
                        else if (settings.FinderShape() == ArtFinderShape.Circle)
                            { graphics.FillEllipse(barBrush, finderRect); }
                        else if (settings.FinderShape() == ArtFinderShape.RoundRect)
                            { graphics.FillPath(barBrush, CreateRoundedRectPath(finderRect, finderRect.Width * 0.2F)); }
                    }

                    // The MaxiCode bullseye is drawn after the hexagons so it sits on top;
                    // DrawMaxiCodeFinder places it from fixed dimensions, not from the bar list.
                    if (settings.Symbology() == Symbology.MaxiCode)
                        { DrawMaxiCodeFinder(graphics, ref settings, PointF.Empty, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }

                    // A Background-placed logo is painted here, after all modules, so it covers
                    // them at the centre of the bar area.
                    if (!string.IsNullOrEmpty(settings.LogoImageData()) && settings.LogoPlacement() == LogoPosition.Background)
                        { DrawLogo(graphics, settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }

                    // The Swiss cross is drawn last among the symbol parts so it covers the
                    // modules at the centre.
                    if (settings.Symbology() == Symbology.SwissQRCode)
                        { DrawSwissCross(graphics, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), settings.BackColor(), settings.ForeColor()); }
                    // The DIN corner triangle takes the module size from the first bar, which the
                    // guard at the top of this method ensures exists.
                    if (settings.Symbology() == Symbology.DINSpecQRCode || settings.Symbology() == Symbology.DINSpecDataMatrix)
                        { DrawDinSpecCorner(graphics, ref settings, barBrush); }

                    // When evaluationMode is set, the text from Constants.nm is filled over the
                    // bar area, centred, in FontStyle 1 (Bold), with an em size of one third of
                    // the shorter side and a colour from BarcodeHelpers.RandomColor().
                    if (settings.evaluationMode)
                    {
                        using (GraphicsPath graphicsPath = new GraphicsPath())
                        {
                            using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
                            {
                                stringFormat.Alignment = StringAlignment.Center;
                                stringFormat.LineAlignment = StringAlignment.Center;
                                graphicsPath.AddString(Encoding.UTF8.GetString(Constants.nm), SystemFonts.DefaultFont.FontFamily, 1, (float)(System.Math.Min(barcodeSize.GetX(), barcodeSize.GetY()) / 3.0), new RectangleF(0F, 0F, (float)barcodeSize.GetX(), (float)barcodeSize.GetY()), stringFormat);
                                using (SolidBrush watermarkBrush = new SolidBrush(BarcodeHelpers.RandomColor()))
                                    { graphics.FillPath(watermarkBrush, graphicsPath); }
                            }
                        }
                    }
                }

                // The bar scale is undone here so bottom text, bearer bars and ITF markers use
                // true sizes; barcodeSize already holds the requested size, so their positions
                // still match the stretched bars.
                if (size != SizeF.Empty)
                    { graphics.ScaleTransform(1F / scaleX, 1F / scaleY); }

                // Bottom text is now placed relative to the bars' origin, after the quiet-zone
                // shift, so spanning the quiet zones means starting at -frameOffset; the top text
                // instead started before that shift and added frameOffset.
                textOrigin.X = 0F;
                if (settings.UseQuietZoneForText()) {
                    textOrigin.X -= (float)settings.frameOffset;
                }
                // Bottom text starts at the bars' lower edge.
                textOrigin.Y = (float)barcodeSize.GetY();
                // The BottomMargin() gap is added once when any bottom-prefixed text (resource
                // string -1988572186) is shown, matching MeasureBarcode.
                if (
                        (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186))) ||
                        (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                    ) {
                    textOrigin.Y += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BottomMargin());
                }
                // Bottom caption, drawn in the same width box as the top caption.
                if (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                {
                    DrawText(settings.DisplayText(), graphics, captionFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), settings.CaptionColor(), settings.AntiAlias(), settings.TextAlignment(), settings.TextRenderingHint());
                }
                // Bottom code text: ISBT 128 pieces, EAN/UPC digit groups when EanHumanReadable()
                // is on, or one plain line.
                if (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                {
                    if (settings.Symbology() == Symbology.Isbt128 || settings.Symbology() == Symbology.Isbt128DataMatrix)
                        { DrawIsbt128Text(graphics, textFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }
                    else if (settings.EanHumanReadable() && settings.isEanUpc)
                    {
                        // A non-blank TrailingText() overrides the EAN/UPC digit layout with a
                        // plain centred line.
                        if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
                            { DrawText(codeText, graphics, textFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint()); }
                        else
                            { DrawEanUpcBottomText(graphics, textFont, ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY); }
                    }
                    else
                        { DrawText(codeText, graphics, textFont, textOrigin, new SizeF(textArea.Width + extraWidth, 0F), settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint()); }
                }
                // Bearer bars are drawn after the text, in unscaled bar-space coordinates that
                // reach into both quiet zones.
                if (settings.hasBearerBars)
                    { DrawBearerBars(graphics, ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }
                // ITF-14 markers are drawn only when ItfStartHmark() or ItfStopHmark() is
                // non-zero, as DrawItf14Markers checks.
                if (settings.Symbology() == Symbology.Itf14)
                    { DrawItf14Markers(graphics, ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }
            }
        }

        // Every state change made since BeginContainer, including the last TextRenderingHint set
        // by DrawText, ends here.
        graphics.EndContainer(container);
    }

    /// <summary>
    /// Returns width and height in inches multiplied by scale, or (0,0) when settings is null or
    /// has no bars. Unlike the bar area alone, the width also holds both quiet zones and both side
    /// margins.
    /// </summary>
    public PointD MeasureBarcode(BarcodeSettings settings, float scale, SizeF size)
    {
        // The result starts at zero and each part below is added onto it.
        PointD result = default(PointD);

        if (settings != null && settings.GetLayoutSettings().GetBars().Count > 0)
        {
            // The requested size replaces the natural bounds as in DrawBarcode; only scaleY is
            // needed here, for the EAN digit height.
            PointD barcodeSize = settings.GetLayoutSettings().GetBounds();
            float scaleY = 1F;
            if (size != SizeF.Empty)
            {
                scaleY = size.Height / (float)barcodeSize.GetY();

                barcodeSize.SetX(size.Width);
                barcodeSize.SetY(size.Height);
            }
            // Example: bars 2.0 in, frameOffset 0.1, side margins 0.05 each and scale 1 give a
            // width of 2.0 + 0.2 + 0.1 = 2.3.
            result.SetX(result.GetX() + (barcodeSize.GetX() + settings.frameOffset * 2d + BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left + settings.Margin().Right)) * scale);
            // Height starts as bars plus top and bottom margins; text bands and gaps are added
            // below.
            result.SetY(result.GetY() + (barcodeSize.GetY() + BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top + settings.Margin().Bottom)) * scale);

            SizeF textArea = SizeF.Empty;
            SizeF captionSize = SizeF.Empty;
            SizeF codeTextSize = SizeF.Empty;

            // The text box is in scaled units here, so quiet-zone spanning adds frameOffset times
            // scale.
            textArea.Width = (float)barcodeSize.GetX() * scale;
            if (settings.UseQuietZoneForText())
                { textArea.Width += (float)settings.frameOffset * scale; }

            // The 1×1 bitmap exists only to give a Graphics for text measuring; nothing is drawn
            // on it.
            using (Bitmap bitmap = CreateMeasureBitmap())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (Font textFont = CreateTopTextFont(ref settings))
                    {
                        using (Font captionFont = CreateBottomTextFont(ref settings))
                        {
                            // Measuring in inches at the given page scale, then multiplying each
                            // measured size by scale, puts the text heights in the same scaled
                            // units as result.
                            graphics.PageUnit = GraphicsUnit.Inch;
                            graphics.PageScale = scale;

                            // Caption measured only when present, so captionSize doubles as the
                            // "no caption" flag, as in DrawBarcode.
                            if (settings.DisplayText() != null && settings.DisplayText().Length > 0)
                            {
                                captionSize = MeasureText(settings.DisplayText(), graphics, captionFont, textArea);
                                captionSize.Height *= scale;
                                captionSize.Width *= scale;
                            }

                            // Same TrailingText()-or-label choice as DrawBarcode, so the measured
                            // text is the one that will be drawn.
                            string codeText;
                            if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
                            {
                                codeText = settings.TrailingText();
                            }
                            else
                            {
                                codeText = settings.label;
                            }

                            if (settings.ShowText() && codeText != null && codeText.Length > 0)
                            {
                                codeTextSize = MeasureText(codeText, graphics, textFont, textArea);
                                codeTextSize.Height *= scale;
                                codeTextSize.Width *= scale;
                            }

                            // The top band uses the same rule as DrawBarcode: with both texts
                            // present only one height counts, the code text's if it is
                            // top-prefixed, otherwise the caption's.
                            float textHeight = 0F;
                            if (captionSize != SizeF.Empty && codeTextSize == SizeF.Empty)
                            {
                                if (settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { textHeight += captionSize.Height; }
                            }
                            else if (captionSize == SizeF.Empty && codeTextSize != SizeF.Empty)
                            {
                                if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { textHeight += codeTextSize.Height; }
                            }
                            else
                            {
                                if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { textHeight += codeTextSize.Height; }
                                else
                                    { textHeight += captionSize.Height; }
                            }

                            // The top band is added before the gap so an empty band adds neither.
                            result.SetY(result.GetY() + textHeight);

                            // The TopMargin() gap counts only when there is top text.
                            if (textHeight > 0F)
                                { result.SetY(result.GetY() + (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.TopMargin()) * scale); }

                            // The BottomMargin() gap counts once when any bottom-prefixed text
                            // exists.
                            if (
                                    (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186))) ||
                                    (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                            ) {
                                result.SetY(result.GetY() + (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BottomMargin()) * scale);
                            }

                            // The bottom band is the taller of the bottom caption and the bottom
                            // code text, not their sum.
                            textHeight = 0F;
                            if (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                                { textHeight = captionSize.Height; }
                            // Bottom code text adds either its measured height or, for EAN/UPC
                            // digits with no trailing text, only the part of the digits that hangs
                            // below the checksum margin.
                            if (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                            {
                                // EAN/UPC digits hang below the bars by NarrowBarWidth() scaled by
                                // scaleY plus one line of sample text, and only the excess over
                                // ChecksumMargin() adds height. Example: 0.05 in + 0.12 in text
                                // against a 0.10 in margin, scale 1, adds 0.07 or the caption
                                // height if larger.
                                if (settings.EanHumanReadable() && settings.isEanUpc && settings.TrailingText().Trim() == string.Empty)
                                {
                                    // Resource string -1988559624 is measured as a sample line to
                                    // get the digit text height.
                                    double digitsHeight = (BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth()) * scaleY + MeasureText(ResourceStrings.GetString(-1988559624), graphics, textFont, SizeF.Empty).Height) * scale;
                                    // ChecksumMargin() is converted from BarcodeUnit() and scaled
                                    // by scaleY and scale, the same as the digit height it is
                                    // compared with.
                                    double checksumHeight = BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.ChecksumMargin()) * scaleY * scale;
                                    if (digitsHeight > checksumHeight)
                                    {
                                        // A bottom caption already counted keeps the larger of the
                                        // two heights; otherwise the excess is used alone.
                                        if (textHeight > 0F)
                                            { textHeight = System.Math.Max(textHeight, (float)(digitsHeight - checksumHeight)); }
                                        else
                                            { textHeight += (float)(digitsHeight - checksumHeight); }
                                    }
                                }
                                else
                                    { textHeight = System.Math.Max(textHeight, codeTextSize.Height); }
                            }

                            // The bottom band is added last; result now holds the full stacked
                            // height.
                            result.SetY(result.GetY() + textHeight);
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The caller owns and disposes the bitmap; its single pixel is enough to get a Graphics.
    /// </summary>
    private Bitmap CreateMeasureBitmap()
    {
        return new Bitmap(1, 1);
    }

    /// <summary>
    /// Builds the font for the code text. Its em size is taken from settings.BarHeight(), in points
    /// as the Font(string, float, FontStyle) constructor uses, with style flags added from the four
    /// font switches. Returns null when settings is null or the Font constructor throws.
    /// </summary>
    internal Font CreateTopTextFont(ref BarcodeSettings settings)
    {
        // Flags accumulate; for example bold, italic and underline give Bold | Italic | Underline.
        FontStyle style = FontStyle.Regular;
        try
        {
            if (settings != null)
            {
                if (settings.FontBold())
                    { style = FontStyle.Bold; }
                if (settings.FontItalic())
                {
                    if (style == FontStyle.Regular)
                        { style = FontStyle.Italic; }
                    else
                        { style |= FontStyle.Italic; }
                }
                if (settings.FontUnderline())
                    { style |= FontStyle.Underline; }
                if (settings.FontStrikeout())
                    { style |= FontStyle.Strikeout; }

                // The caller disposes the returned font, as the using blocks in the three callers
                // do.
                return new Font(settings.FontName(), (float)settings.BarHeight(), style);
            }
        }
        catch { }
        // Reached only for null settings or a swallowed exception; callers pass the null on to
        // MeasureText, which then yields SizeF.Empty.
        return null;
    }

    /// <summary>
    /// Builds the caption font from the caption-specific name, size and style switches, in the same
    /// way as CreateTopTextFont; returns null when settings is null or construction fails.
    /// </summary>
    internal Font CreateBottomTextFont(ref BarcodeSettings settings)
    {
        FontStyle style = FontStyle.Regular;
        try
        {
            if (settings != null)
            {
                if (settings.CaptionFontBold())
                    { style = FontStyle.Bold; }
                if (settings.CaptionFontItalic())
                {
                    if (style == FontStyle.Regular)
                        { style = FontStyle.Italic; }
                    else
                        { style |= FontStyle.Italic; }
                }
                if (settings.CaptionFontUnderline())
                    { style |= FontStyle.Underline; }
                if (settings.CaptionFontStrikeout())
                    { style |= FontStyle.Strikeout; }

                // CaptionFontSize() is the em size in points, the constructor's default unit.
                return new Font(settings.CaptionFontName(), (float)settings.CaptionFontSize(), style);
            }
        }
        catch { }
        return null;
    }

    /// <summary>
    /// Measures one line of text with typographic spacing, no wrapping and centred alignment inside
    /// layoutArea, in the Graphics page units. Returns SizeF.Empty on any exception, and callers
    /// read that as "no text".
    /// </summary>
    internal SizeF MeasureText(string text, Graphics graphics, Font font, SizeF layoutArea)
    {
        SizeF result = default(SizeF);
        try
        {
            // GenericTypographic drops the extra padding of the default format, so measured widths
            // match the typographic format DrawText uses.
            using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
            {
                stringFormat.FormatFlags = (StringFormatFlags.NoWrap);
                stringFormat.Alignment = (StringAlignment.Center);
                stringFormat.LineAlignment = (StringAlignment.Center);
                stringFormat.Trimming = (StringTrimming.Character);
                // When layoutArea has a width, trimming at a character boundary applies to text
                // wider than the box.
                SizeF measured = graphics.MeasureString(text, font, layoutArea, stringFormat);
                result = measured;

                return result;
            }
        }
        catch
        {
            // A failure such as a null font ends as SizeF.Empty rather than an exception.
            SizeF empty = SizeF.Empty;
            result = empty;
        }
        return result;
    }

    /// <summary>
    /// Draws one text block in the given colour inside a box whose top-left is location. Justify
    /// alignments go to DrawJustifiedText; others use CreateStringFormat. Any exception is
    /// swallowed, so failed text is left out without stopping the barcode.
    /// </summary>
    private void DrawText(string text, Graphics graphics, Font font, PointF location, SizeF area, Color color, bool antiAlias, Alignment alignment, TextRenderingHint hint)
    {
        // The text hint set below remains on the Graphics after return; DrawBarcode's container
        // limits it to that call.
        try
        {
            // AntiAlias() overrides the caller's hint; without it the hint from settings is used.
            if (antiAlias)
                { graphics.TextRenderingHint = TextRenderingHint.AntiAlias; }
            else
                { graphics.TextRenderingHint = hint; }

            // Justified text is drawn character by character with computed gaps, so it skips the
            // StringFormat path below.
            if (alignment == Alignment.AboveJustify || alignment == Alignment.BelowJustify)
            {
                DrawJustifiedText(graphics, text, font, location, area.Width, area.Height, color);
                return;
            }

            // A zero box height is replaced by one measured line, so the centre line alignment of
            // CreateStringFormat has a real line height to centre within.
            if (area.Height == 0F)
            {
                SizeF measured = MeasureText(text, graphics, font, SizeF.Empty);
                area.Height = measured.Height;
            }

            // Both the format and the brush are disposed after the single DrawString call.
            using (StringFormat stringFormat = CreateStringFormat(alignment))
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graphics.DrawString(text, font, brush, new RectangleF(location, area), stringFormat);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Spreads each line's characters across width: the line's free width is split evenly between
    /// the gaps. Lines come from splitting on resource string -1988572174 and on
    /// Environment.NewLine. Does nothing for null or empty text.
    /// </summary>
    private void DrawJustifiedText(Graphics graphics, string text, Font font, PointF location, double width, double height, Color color)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        // StringSplitOptions.None keeps empty lines, so two separators in a row still give a line
        // of their own.
        string[] lines = text.Split(new string[] { ResourceStrings.GetString(-1988572174), Environment.NewLine }, StringSplitOptions.None);
        // The longest line sets the column count of the per-character arrays below.
        int maxLength = 0;
        foreach (string line in lines)
        {
            maxLength = System.Math.Max(maxLength, line.Length);
        }
        // Cells past the end of a shorter line stay null with zero size, so in the drawing loop
        // they advance x only by that line's spacing.
        string[,] chars = new string[lines.Length, maxLength];
        SizeF[,] charSizes = new SizeF[lines.Length, maxLength];
        // One gap width per line.
        double[] spacing = new double[lines.Length];
        SizeF charSize = SizeF.Empty;
        double lineWidth = 0.0;
        using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
        {
            stringFormat.FormatFlags = (StringFormatFlags.NoWrap);
            stringFormat.Alignment = (StringAlignment.Center);
            stringFormat.LineAlignment = (StringAlignment.Center);
            double freeWidth = 0.0;
            // Each line is measured one character at a time with MeasureCharacters.
            for (int i = 0; i < lines.Length; i++)
            {
                // One box per character of the line, in the same order as the characters.
                List<RectangleF> boxes = MeasureCharacters(graphics, font, lines[i]);
                for (int j = 0; j < boxes.Count; j++)
                {
                    string character = lines[i].Substring(j, 1);
                    charSize = boxes[j].Size;
                    lineWidth += (double)charSize.Width;
                    chars[i, j] = character;
                    charSizes[i, j] = charSize;
                }
                // Example: width 2.0 and three characters of 0.3 each leave 1.1, giving 0.55 per
                // gap; the characters then start at 0, 0.85 and 1.7 and end at 2.0.
                freeWidth = width - lineWidth;
                // A single character gets half the free width before it, which centres it; an
                // empty line also takes this branch and draws nothing.
                if (lines[i].Length > 1)
                    { spacing[i] = freeWidth / (lines[i].Length - 1); }
                else
                    { spacing[i] = freeWidth / 2d; }
                // The width sum is reset so the next line starts from zero.
                lineWidth = 0.0;
            }

            // Every line starts at the box's left edge.
            double x = location.X;
            float y = 0f;
            // Font.GetHeight() without arguments returns the line spacing in pixels; it is divided
            // by PageScale here and by 96 below to step down in inches.
            float lineHeight = font.GetHeight() / graphics.PageScale;
            using (SolidBrush solidBrush = new SolidBrush(color))
            {
                // Lines are drawn top to bottom in split order.
                for (int i = 0; i < lines.Length; i++)
                {
                    // This shift centres a single-character line, matching the half-width spacing
                    // set above.
                    if (lines[i].Length == 1)
                        { x += spacing[i]; }
                    // Loops over every column up to the longest line, so short lines also visit
                    // their empty cells.
                    for (int j = 0; j < chars.GetLength(1); j++)
                    {
                        RectangleF layoutRectangle;
                        // A given box height makes each character cell as tall as the box;
                        // otherwise the character's measured height is used.
                        if (height > 0.0)
                            { layoutRectangle = new RectangleF(new PointF((float)x, location.Y + y), new SizeF(charSizes[i, j].Width, (float)height)); }
                        else
                            { layoutRectangle = new RectangleF(new PointF((float)x, location.Y + y), charSizes[i, j]); }
                        // With width 0 the layout box no longer limits the slanted italic glyph
                        // horizontally.
                        if (font.Italic)
                            { layoutRectangle.Width = 0f; }
                        // Each character is drawn centred in its own cell with the NoWrap format
                        // set above.
                        graphics.DrawString(chars[i, j], font, solidBrush, layoutRectangle, stringFormat);
                        // After each character x moves on by its width plus the line's gap.
                        x += charSizes[i, j].Width + spacing[i];
                    }
                    // x returns to the left edge before the next line.
                    x = location.X;
                    // Dividing by 96 turns the pixel line height into inches for the inch page
                    // unit.
                    y += lineHeight / 96f;
                }
            }
        }
    }

    /// <summary>
    /// Draws EAN/UPC human-readable digits below the bars in bar-space coordinates, after the bar
    /// scale has been undone. The label is cut into groups by fixed positions, each group placed
    /// between x bounds taken from the layout accessors and scaled by scaleX. Optional light-margin
    /// markers and the supplement text follow. Any exception, such as a label shorter than the
    /// Substring calls need, ends the method silently and leaves the remaining pieces undrawn.
    /// </summary>
    private void DrawEanUpcBottomText(Graphics graphics, Font font, ref BarcodeSettings settings, SizeF barcodeSize, float scaleX, float scaleY)
    {
        // All drawing sits in one try, so a failure in an early group also drops the markers and
        // supplement that come after it.
        try
        {
            // The marker size is needed only by the supplement-placed marker near the end.
            SizeF markerSize = SizeF.Empty;
            // Resource string -1988572166 is the trailing marker text; it is measured here for its
            // height.
            if (settings.ShowLightMarginIndicator())
            {
                markerSize = MeasureText(ResourceStrings.GetString(-1988572166), graphics, font, SizeF.Empty);
            }
            // NarrowBarWidth() serves as the text drop for plain symbologies; the composite branch
            // below replaces it with a height taken from the layout.
            double barHeight = settings.NarrowBarWidth();

            // Composite (CC-A and CC-B) symbologies take the text drop from the whole layout
            // height instead.
            if (settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB ||
                    settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB ||
                    settings.Symbology() == Symbology.UpcACCA || settings.Symbology() == Symbology.UpcACCB ||
                    settings.Symbology() == Symbology.UpcECCA || settings.Symbology() == Symbology.UpcECCB)
            {
                // Bounds are in inches and are converted back to BarcodeUnit() so the drop below
                // stays in one unit.
                PointD layoutSize = settings.GetLayoutSettings().GetBounds();
                // Example: bounds height 1.2 in with BarcodeUnit inch gives 1.2.
                barHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, layoutSize.GetY(), settings.BarcodeUnit());
                // With human-readable digits, any excess of ChecksumMargin() over NarrowBarWidth()
                // is taken off. Example: 0.15 − 0.10 leaves 1.2 − 0.05 = 1.15.
                if (settings.EanHumanReadable())
                {
                    if (settings.ChecksumMargin() - settings.NarrowBarWidth() > 0.0)
                        { barHeight = barHeight - (settings.ChecksumMargin() - settings.NarrowBarWidth()); }
                }
            }
            // The text top is the drop in inches stretched by scaleY, plus the BottomMargin() gap.
            PointF textLocation = new PointF(0F, (float)(BarcodeHelpers.ToInches(settings.BarcodeUnit(), barHeight) * scaleY + BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BottomMargin())));

            // Resource string -1988559624 is measured as a sample digit line; its height becomes
            // the height of every digit box.
            SizeF digitSize = MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty);
            SizeF textArea = new SizeF(0F, digitSize.Height);
            // EAN-8 family: two groups of four characters, so label must be at least eight
            // characters long or the second Substring throws and the rest is skipped.
            if (settings.Symbology() == Symbology.Ean8 || settings.Symbology() == Symbology.Jan8 || settings.Symbology() == Symbology.EanVelocity || settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB)
            {
                // The first group spans from GetQuietZone() to GetRowSpacing() in the layout's
                // coordinates, scaled to the requested width.
                textLocation.X = (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                // First four characters, in CodeAlignment() inside that span.
                DrawText(settings.label.Substring(0, 4), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                // The second group spans from GetFontSize() to GetMagnification(), scaled by
                // scaleX.
                textLocation.X = (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                // Characters four to seven.
                DrawText(settings.label.Substring(4, 4), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());

                // Resource string -1988572286 is the leading marker text drawn in the left quiet
                // zone.
                if (settings.ShowLightMarginIndicator())
                {
                    // Leading items go in the left quiet zone, at −frameOffset relative to the bar origin,
                    // with the quiet zone width as their box.
                    textLocation.X = -(float)settings.frameOffset;
                    textArea.Width = (float)settings.frameOffset;
                    DrawText(ResourceStrings.GetString(-1988572286), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());

                    // The trailing marker is drawn at GetLayoutSettings().GetRowHeight(), the right end of the bars, only with
                    // automatic quiet-zone placement. Otherwise it moves up next to the supplement
                    // below.
                    if (settings.LightMarginPosition() == QuietZonePosition.Automatic)
                    {
                        textLocation.X = (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                        textArea.Width = (float)settings.frameOffset;
                        DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
                    }
                }
            }
            else if (settings.Symbology() == Symbology.Ean13 || settings.Symbology() == Symbology.Jan13 || settings.Symbology() == Symbology.Ean99 || settings.Symbology() == Symbology.Isbn || settings.Symbology() == Symbology.Ismn || settings.Symbology() == Symbology.Issn || settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB)
            {
                // The leading digit box is the whole left quiet zone, left-aligned.
                textLocation.X = -(float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                DrawText(settings.label.Substring(0, 1), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());
                // First six-digit group: characters one to six.
                textLocation.X = (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                // Substring(1, 6) takes label positions one to six.
                DrawText(settings.label.Substring(1, 6), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                // Substring(7, 6) takes positions seven to twelve, so label needs 13 characters.
                DrawText(settings.label.Substring(7, 6), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                // EAN-13 draws only the trailing marker, and only with automatic placement; there
                // is no leading marker.
                if (settings.ShowLightMarginIndicator() && settings.LightMarginPosition() == QuietZonePosition.Automatic)
                {
                    textLocation.X = (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                    textArea.Width = (float)settings.frameOffset;
                    DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
                }
            }
            else if (settings.Symbology() == Symbology.UpcA || settings.Symbology() == Symbology.UpcACCA || settings.Symbology() == Symbology.UpcACCB)
            {
                // The leading digit is in the left quiet zone, left-aligned.
                textLocation.X = -(float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                DrawText(settings.label.Substring(0, 1), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                DrawText(settings.label.Substring(1, 5), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                DrawText(settings.label.Substring(6, 5), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                textArea.Width = (float)settings.frameOffset;
                // The twelfth character is right-aligned in a frameOffset-wide box right of the
                // bars.
                DrawText(settings.label.Substring(11, 1), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
            }
            else if (settings.Symbology() == Symbology.UpcE || settings.Symbology() == Symbology.UpcECCA || settings.Symbology() == Symbology.UpcECCB)
            {
                // The leading digit is placed in the left quiet zone as for UPC-A.
                textLocation.X = -(float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                DrawText(settings.label.Substring(0, 1), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                // The single UPC-E group runs from GetQuietZone() to GetMagnification().
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                DrawText(settings.label.Substring(1, 6), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
                textLocation.X = (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                textArea.Width = (float)settings.frameOffset;
                // Substring(7, 1) is the eighth and last character.
                DrawText(settings.label.Substring(7, 1), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
            }

            // For composite symbologies the supplement and marker rows move down by the layout
            // height minus the larger of the checksum and narrow-bar margins. Example: 1.0 in
            // height, ChecksumMargin 0.15 with human-readable on and NarrowBarWidth 0.10 in inches
            // give 0.85.
            double compositeOffset = 0.0;
            if (settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB || settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB || settings.Symbology() == Symbology.UpcACCA || settings.Symbology() == Symbology.UpcACCB || settings.Symbology() == Symbology.UpcECCA || settings.Symbology() == Symbology.UpcECCB)
            {
                PointD layoutSize = settings.GetLayoutSettings().GetBounds();
                // The layout height is in inches while the margins are converted with ToInches, so
                // the difference is in inches.
                double layoutHeight = layoutSize.GetY();
                BarcodeUnit unit = settings.BarcodeUnit();
                double checksumMargin;
                // Without human-readable digits the checksum margin is ignored, and
                // NarrowBarWidth() alone is taken off.
                if (!settings.EanHumanReadable())
                    { checksumMargin = 0.0; }
                else
                    { checksumMargin = settings.ChecksumMargin(); }
                // Plain symbologies keep an offset of 0, so their rows stay at the
                // NarrowBarWidth() − TopMargin() level.
                compositeOffset = layoutHeight - BarcodeHelpers.ToInches(unit, System.Math.Max(checksumMargin, settings.NarrowBarWidth()));
            }

            // With a supplement, the marker sits right of the barcode, raised by NarrowBarWidth() − TopMargin() and
            // aligned to end at that level.
            if (settings.ShowLightMarginIndicator() && settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                // The marker box starts at the bars' right edge and is frameOffset wide.
                textLocation.X = barcodeSize.Width;
                textLocation.Y = (float)(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + compositeOffset) - markerSize.Height;
                textArea.Width = (float)settings.frameOffset;
                textArea.Height = markerSize.Height;
                DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.AboveRight, settings.TextRenderingHint());
            }
            // The supplement text is drawn for any non-automatic LightMarginPosition(), whether or
            // not the marker is shown.
            if (settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                // The supplement's own height sets both the box height and the upward shift below.
                SizeF supplementSize = MeasureText(settings.EanSupplementText(), graphics, font, SizeF.Empty);
                // The supplement starts after the main bars' end, GetRowHeight(), plus the
                // EanQuietZoneLeft() gap converted to inches, all scaled by scaleX.
                textLocation.X = (float)(settings.GetLayoutSettings().GetRowHeight() + BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.EanQuietZoneLeft())) * scaleX;
                // Subtracting the supplement height makes its box end at the raised level, as the
                // marker's does.
                textLocation.Y = (float)(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + compositeOffset) - supplementSize.Height;
                // The box runs to the bar area's right edge.
                textArea.Width = barcodeSize.Width - textLocation.X;
                textArea.Height = supplementSize.Height;
                DrawText(settings.EanSupplementText(), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
            }
        }
        catch { }
    }

    /// <summary>
    /// Top-text counterpart of DrawEanUpcBottomText. The full code is drawn as one line across the
    /// bars. Coordinates here are relative to the text origin, before the quiet-zone shift, so frameOffset
    /// is added to x values.
    /// </summary>
    private void DrawEanUpcTopText(Graphics graphics, Font font, ref BarcodeSettings settings, SizeF barcodeSize, float scaleX, float scaleY)
    {
        // All drawing is in one try; a failure ends it silently and skips the remaining items.
        try
        {
            // Marker height is used only by the marker box placed beside the supplement.
            SizeF markerSize = SizeF.Empty;
            if (settings.ShowLightMarginIndicator())
            {
                markerSize = MeasureText(ResourceStrings.GetString(-1988572166), graphics, font, SizeF.Empty);
            }
            // Top text coordinates start at the text origin, which lies before the quiet-zone
            // shift, so y 0 is the top band's top edge.
            PointF textLocation = PointF.Empty;
            SizeF digitSize = MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty);
            SizeF textArea = new SizeF(0F, digitSize.Height);
            // Starting at frameOffset lines the text up with the bars' left edge.
            textLocation.X = (float)settings.frameOffset;
            // The box is as wide as the main bars, GetRowHeight() scaled by scaleX.
            textArea.Width = (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
            // The full label is drawn as one line; with a centred alignment it sits over the
            // middle of the main bars.
            DrawText(settings.label, graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());

            // EAN-8 family draws a leading marker at the start of the left quiet zone and, with
            // automatic placement, a trailing marker after the bars.
            if (settings.Symbology() == Symbology.Ean8 || settings.Symbology() == Symbology.Jan8 || settings.Symbology() == Symbology.EanVelocity || settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB)
            {
                if (settings.ShowLightMarginIndicator())
                {
                    // x 0 is the start of the left quiet zone in the coordinates of this method.
                    textLocation.X = 0f;
                    textArea.Width = (float)settings.frameOffset;
                    DrawText(ResourceStrings.GetString(-1988572286), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());

                    // With non-automatic placement the trailing marker is drawn beside the
                    // supplement further down instead.
                    if (settings.LightMarginPosition() == QuietZonePosition.Automatic)
                    {
                        // The trailing marker follows the bars, though here frameOffset is
                        // multiplied by scaleX together with the bar length.
                        textLocation.X = (float)(settings.GetLayoutSettings().GetRowHeight() + settings.frameOffset) * scaleX;
                        textArea.Width = (float)settings.frameOffset;
                        DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
                    }
                }
            }
            else if (settings.Symbology() == Symbology.Ean13 || settings.Symbology() == Symbology.Jan13 || settings.Symbology() == Symbology.Ean99 || settings.Symbology() == Symbology.Isbn || settings.Symbology() == Symbology.Ismn ||
                settings.Symbology() == Symbology.Issn || settings.Symbology() == Symbology.UpcA || settings.Symbology() == Symbology.UpcE || settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB)
            {
                // UPC-A and UPC-E are listed in this branch but are kept out of the marker by this
                // test, so only the EAN-13 family draws it.
                if ((settings.Symbology() != Symbology.UpcA && settings.Symbology() != Symbology.UpcE) && settings.ShowLightMarginIndicator() && settings.LightMarginPosition() == QuietZonePosition.Automatic)
                {
                    textLocation.X = (float)(settings.GetLayoutSettings().GetRowHeight() + settings.frameOffset) * scaleX;
                    textArea.Width = (float)settings.frameOffset;
                    DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.BelowRight, settings.TextRenderingHint());
                }
            }

            // Same composite offset as the bottom-text version.
            double compositeOffset = 0.0;
            if (settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB || settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB || settings.Symbology() == Symbology.UpcACCA || settings.Symbology() == Symbology.UpcACCB || settings.Symbology() == Symbology.UpcECCA || settings.Symbology() == Symbology.UpcECCB)
            {
                PointD layoutSize = settings.GetLayoutSettings().GetBounds();
                double layoutHeight = layoutSize.GetY();
                BarcodeUnit unit = settings.BarcodeUnit();
                double checksumMargin;
                if (!settings.EanHumanReadable())
                    { checksumMargin = 0.0; }
                else
                    { checksumMargin = settings.ChecksumMargin(); }
                compositeOffset = layoutHeight - BarcodeHelpers.ToInches(unit, System.Math.Max(checksumMargin, settings.NarrowBarWidth()));
            }
            // Unlike the bottom-text version, the marker's height is not taken off y, so its box
            // starts at the raised level rather than ending there.
            if (settings.ShowLightMarginIndicator() && settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                // x adds frameOffset because this origin lies before the quiet-zone shift.
                textLocation.X = barcodeSize.Width + (float)settings.frameOffset;
                // The y position is NarrowBarWidth() − TopMargin() in inches plus the composite
                // offset.
                textLocation.Y = (float)(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + compositeOffset);
                textArea.Width = (float)settings.frameOffset;
                textArea.Height = markerSize.Height;
                DrawText(ResourceStrings.GetString(-1988572166), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), Alignment.AboveRight, settings.TextRenderingHint());
            }
            // The supplement is drawn for any non-automatic placement, whether or not markers are
            // shown.
            if (settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                SizeF supplementSize = MeasureText(settings.EanSupplementText(), graphics, font, SizeF.Empty);
                // frameOffset is added to the start and scaled with it by scaleX.
                textLocation.X = (float)(settings.GetLayoutSettings().GetRowHeight() + BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.EanQuietZoneLeft()) + settings.frameOffset) * scaleX;
                textLocation.Y = (float)(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + compositeOffset);
                // Adding frameOffset back makes the box run to the bar area's right edge in this
                // method's coordinates.
                textArea.Width = barcodeSize.Width - textLocation.X + (float)settings.frameOffset;
                textArea.Height = supplementSize.Height;
                DrawText(settings.EanSupplementText(), graphics, font, textLocation, textArea, settings.TextColor(), settings.AntiAlias(), settings.CodeAlignment(), settings.TextRenderingHint());
            }
        }
        catch { }
    }

    /// <summary>
    /// Draws ISBT 128 human-readable text. When Isbt128ExtraTextLocation() is Undefined the label
    /// is drawn in three pieces, right to left: the last character in a box, characters 16–17
    /// rotated vertically, then characters 0–15. Otherwise the whole label is drawn normally and
    /// only the box is added around its last character. Exceptions are swallowed.
    /// </summary>
    private void DrawIsbt128Text(Graphics graphics, Font font, PointF location, SizeF area, ref BarcodeSettings settings, SizeF pageSize)
    {
        // A label shorter than the Substring calls need throws here and leaves the remaining
        // pieces and the box undrawn.
        try
        {
            // The same symbology test is repeated here, though both callers already check it.
            if (settings.Symbology() == Symbology.Isbt128 || settings.Symbology() == Symbology.Isbt128DataMatrix)
            {
                // alignment can be replaced below, while CodeAlignment() keeps deciding the
                // top-band frameOffset offsets.
                Alignment alignment = settings.CodeAlignment();
                // The label's full measured width is the reference for placing the check box.
                SizeF textSize = MeasureText(settings.label, graphics, font, SizeF.Empty);
                // The check-character table is indexed by the enum value Isbt128Structure(), so the enum order
                // must match that table.
                bool hasCheck = Isbt128Encoder.hasCheckCharacter[(int)settings.Isbt128Structure()];
                // These stay empty when the structure has no check character, and the box code
                // below is then skipped.
                string checkText = string.Empty;
                SizeF checkSize = SizeF.Empty;

                // hasCheck gates every box and piece below.
                if (hasCheck)
                {
                    // The check character is the label's last character.
                    checkText = settings.label.Substring(settings.label.Length - 1, 1);
                    checkSize = MeasureText(checkText, graphics, font, SizeF.Empty);
                }

                // With the Undefined location, alignments ending in resource string -1988572278
                // become AboveCenter or BelowCenter, chosen by whether CodeAlignment() is
                // top-prefixed, because the pieces are placed individually.
                if (settings.Isbt128ExtraTextLocation() == Isbt128DataMatrixExtraTextLocation.Undefined)
                {
                    // CodeAlignment() is read again rather than the local copy, but both hold the
                    // same value at this point.
                    if (settings.CodeAlignment().ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                    {
                        if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                            { alignment = Alignment.AboveCenter; }
                        else
                            { alignment = Alignment.BelowCenter; }
                    }
                }
                else
                    { DrawText(settings.label, graphics, font, location, area, settings.TextColor(), settings.AntiAlias(), alignment, settings.TextRenderingHint()); }

                // Box and pieces are drawn only for structures with a check character; others get
                // only the whole-label DrawText from the else branch above, or nothing when the
                // location is Undefined.
                if (hasCheck)
                {
                    // For that suffix the reference width becomes the full bar area, plus one
                    // quiet zone when text spans it, so the box ends at the right edge.
                    if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                        { textSize.Width = pageSize.Width + (float)(settings.UseQuietZoneForText() ? settings.frameOffset : 0d); }

                    // The box outline is 1/96 inch wide in TextColor().
                    using (Pen pen = new Pen(settings.TextColor(), 0.010416667f))
                    {
                        // Only X is set per alignment; Y and size follow the branches.
                        RectangleF checkBox = RectangleF.Empty;
                        // Each branch puts the box's right edge at the end of the text for its
                        // alignment; top-prefixed alignments add frameOffset because top text is
                        // placed from before the quiet-zone shift.
                        if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                        {
                            // The right edge is at the reference width set just above.
                            checkBox.X = textSize.Width - checkSize.Width;
                            // CodeAlignment() decides the top-band shift here.
                            if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                { checkBox.X += (float)settings.frameOffset; }
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572268)))
                        {
                            // Text spanning the quiet zones ends one frameOffset further right.
                            if (settings.UseQuietZoneForText())
                                { checkBox.X = pageSize.Width - checkSize.Width + (float)settings.frameOffset; }
                            else
                                { checkBox.X = pageSize.Width - checkSize.Width; }
                            // Unlike the branch above, the local alignment decides this shift.
                            if (alignment.ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                { checkBox.X += (float)settings.frameOffset; }
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572256)))
                        {
                            // The right edge is where left-aligned text of the measured width
                            // ends, plus frameOffset when the text starts at the bars.
                            if (settings.UseQuietZoneForText())
                                { checkBox.X = textSize.Width - checkSize.Width; }
                            else
                                { checkBox.X = textSize.Width - checkSize.Width + (float)settings.frameOffset; }
                            // BelowLeft takes frameOffset back off, since bottom text coordinates
                            // already start at the bars.
                            if (alignment == Alignment.BelowLeft)
                                { checkBox.X -= (float)settings.frameOffset; }
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572241)))
                        {
                            // Centred text ends at half the free width plus the text width.
                            // Example: page 2.0, text 1.5, check 0.1 give 0.25 + 1.5 − 0.1 = 1.65.
                            checkBox.X = (pageSize.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
                            if (alignment.ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                { checkBox.X += (float)settings.frameOffset; }
                        }
                        // The box shares its top with the text's location.
                        checkBox.Y = location.Y;
                        checkBox.Width = checkSize.Width;
                        checkBox.Height = checkSize.Height;

                        // Pieces are placed right to left from the check box, each separated by
                        // one sample-digit width.
                        if (settings.Isbt128ExtraTextLocation() == Isbt128DataMatrixExtraTextLocation.Undefined)
                        {
                            // Check character at the box, left-aligned with a measured height.
                            DrawText(checkText, graphics, font, checkBox.Location, SizeF.Empty, settings.TextColor(), settings.AntiAlias(), Alignment.BelowLeft, settings.TextRenderingHint());
                            // Resource string -1988559624 is measured as the separator width
                            // between pieces.
                            SizeF digitSize = MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty);
                            // Characters 16 and 17 form the vertical flag; the label must be at
                            // least 18 characters.
                            string flagText = settings.label.Substring(16, 2);
                            SizeF flagSize = MeasureText(flagText, graphics, font, SizeF.Empty);
                            // The flag box starts at the text location; only its X is moved.
                            RectangleF flagRect = new RectangleF(location, flagSize);
                            // Example: box X 1.9, digit width 0.08 and flag width 0.15 give a flag
                            // at 1.67.
                            flagRect.X = checkBox.X - digitSize.Width - flagSize.Width;

                            // BelowCenter gives a centred format; its flags are replaced next.
                            using (StringFormat verticalFormat = CreateStringFormat(Alignment.BelowCenter))
                            {
                                // Assigning FormatFlags replaces NoWrap with DirectionVertical, so
                                // the two flag characters run top to bottom.
                                verticalFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                                // Fonts with an even em size move the flag down by 1/96 inch; odd
                                // sizes are not moved.
                                float offset = (font.Size % 2f == 0f) ? 0.010416667f : 0f;
                                using (SolidBrush brush = new SolidBrush(settings.TextColor()))
                                {
                                    // The offset is applied just before the flag is drawn.
                                    flagRect.Y += offset;
                                    graphics.DrawString(flagText, font, brush, flagRect, verticalFormat);
                                }
                            }

                            // The first 16 characters are the main text.
                            string mainText = settings.label.Substring(0, 16);
                            SizeF mainSize = MeasureText(mainText, graphics, font, SizeF.Empty);
                            // The main text box starts at the text location.
                            RectangleF mainRect = new RectangleF(location, mainSize);
                            // For alignments ending in resource string -1988572256 the main text
                            // stays at location.X; otherwise it goes left of the flag, one digit
                            // width apart.
                            if (!alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572256)))
                            {
                                // Example continued: flag at 1.67, digit 0.08 and main width 1.2
                                // give a main text start of 0.39.
                                mainRect.X = flagRect.X - digitSize.Width - mainSize.Width;
                            }

                            // The main text is drawn with a left-aligned format inside its own
                            // measured box.
                            using (StringFormat leftFormat = CreateStringFormat(Alignment.BelowLeft))
                            {
                                using (SolidBrush brush = new SolidBrush(settings.TextColor()))
                                {
                                    graphics.DrawString(mainText, font, brush, mainRect, leftFormat);
                                }
                            }
                        }

                        // The outline is moved out by 1/48 inch on every side so it does not touch
                        // the character.
                        float inflate = 0.020833334f;
                        // Inflate grows both dimensions by twice the amount, keeping the box
                        // centred on the character.
                        checkBox.Inflate(inflate, inflate);
                        // The outline is drawn for both location modes whenever a check character
                        // exists.
                        graphics.DrawRectangle(pen, checkBox.X, checkBox.Y, checkBox.Width, checkBox.Height);
                    }
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Maps Alignment onto horizontal StringAlignment: centre values to Center, left and justify
    /// values to Near, right values to Far; any other value keeps the format's default. Vertical
    /// alignment is centred, with no wrapping and character trimming. The caller disposes the
    /// result.
    /// </summary>
    private StringFormat CreateStringFormat(Alignment alignment)
    {
        // Built on GenericTypographic so drawing matches the spacing used by MeasureText.
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        // With a measured line-height box, centring places the line within that box.
        stringFormat.LineAlignment = StringAlignment.Center;
        // Justify values reach here only through callers other than DrawText, which handles them
        // separately; they draw left-aligned.
        switch (alignment)
        {
            case Alignment.AboveCenter:
            case Alignment.BelowCenter:
                stringFormat.Alignment = StringAlignment.Center;
                break;
            case Alignment.AboveLeft:
            case Alignment.AboveJustify:
            case Alignment.BelowLeft:
            case Alignment.BelowJustify:
                stringFormat.Alignment = StringAlignment.Near;
                break;
            case Alignment.AboveRight:
            case Alignment.BelowRight:
                stringFormat.Alignment = StringAlignment.Far;
                break;
        }
        // NoWrap keeps each text on one line, as in MeasureText.
        stringFormat.FormatFlags = StringFormatFlags.NoWrap;
        stringFormat.Trimming = StringTrimming.Character;
        return stringFormat;
    }

    /// <summary>
    /// Strokes bearer bars in bar-space coordinates with no bar scale: a frame round the bars plus
    /// both quiet zones, or two horizontal rules. The pen is centred half a width inside so the
    /// stroke's outer edge lies on the area's edge.
    /// </summary>
    private void DrawBearerBars(Graphics graphics, ref BarcodeSettings settings, SizeF barcodeSize)
    {
        // Nothing is drawn for the None style or a zero or negative width.
        if (settings.BearerBarStyle() != BearerBarStyle.None && settings.BearerBarWidth() > 0d)
        {
            // The width is converted to inches for the inch page unit.
            double width = BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BearerBarWidth());
            // The pen is centred on its path, so paths are set half a width inside.
            float half = (float)width / 2f;

            // Same brush choice as the bars, so a tiled image also fills the bearer bars.
            using (Brush brush = CreateBarBrush(graphics, settings))
            {
                using (Pen pen = new Pen(brush, (float)width))
                {
                    // Example for the frame: W 2.0, frameOffset 0.1, width 0.05 give x −0.075 and
                    // width 2.15, so the stroke's outer edges fall at −0.1 and 2.1, and its top
                    // and bottom edges at 0 and the bar height.
                    if (settings.BearerBarStyle() == BearerBarStyle.Frame)
                    {
                        // The frame spans the bars plus both quiet zones, starting at −frameOffset.
                        RectangleF frame = new RectangleF(half - (float)settings.frameOffset, half, (float)(barcodeSize.Width + settings.frameOffset * 2d - width), (float)(barcodeSize.Height - width));
                        // DrawRectangle with a pen draws only the outline.
                        graphics.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                        // The frame already holds the top and bottom rules, so nothing more is
                        // drawn.
                        return;
                    }
                    // Rules cover the bars and both quiet zones, from −frameOffset to width +
                    // frameOffset.
                    if (settings.BearerBarStyle() == BearerBarStyle.HorizontalRules)
                    {
                        // Top rule, its centre half a width below y 0.
                        graphics.DrawLine(pen, -(float)settings.frameOffset, half, (float)(barcodeSize.Width + settings.frameOffset), half);
                        // Bottom rule, its centre half a width above the bar area's bottom edge.
                        graphics.DrawLine(pen, -(float)settings.frameOffset, (float)barcodeSize.Height - half, (float)(barcodeSize.Width + settings.frameOffset), (float)barcodeSize.Height - half);
                    }
                }
            }
        }
    }

    /// <summary>
    /// ITF-14 markers: a stem, a horizontal line and a stem, at each end. Their lengths are given
    /// in tenths of a millimetre. For example, ItfStartHmark() = 254 gives 254/10/25.4 = 1 inch.
    /// </summary>
    private void DrawItf14Markers(Graphics graphics, ref BarcodeSettings settings, SizeF barcodeSize)
    {
        // Does nothing when both lengths are 0; otherwise each non-zero end gets a marker centred
        // on the bars' height.
        if (settings.ItfStartHmark() != 0 || settings.ItfStopHmark() != 0)
        {
            // Fixed margin, stem width, stem height and line height in inches, each rounded to the
            // device pixel grid when SnapsToDevicePixels() is on.
            float margin = 0.11811024f;
            // RoundToGrid uses the horizontal DPI for every value, including the heights.
            if (settings.SnapsToDevicePixels())
                { margin = (float)BarcodeHelpers.RoundToGrid(margin, settings.BarcodeUnit(), (double)graphics.DpiX); }
            float stemWidth = 0.031496063f;
            if (settings.SnapsToDevicePixels())
                { stemWidth = (float)BarcodeHelpers.RoundToGrid(stemWidth, settings.BarcodeUnit(), (double)graphics.DpiX); }
            float stemHeight = 0.39370078f;
            if (settings.SnapsToDevicePixels())
                { stemHeight = (float)BarcodeHelpers.RoundToGrid(stemHeight, settings.BarcodeUnit(), (double)graphics.DpiX); }
            float lineHeight = 0.03937008f;
            if (settings.SnapsToDevicePixels())
                { lineHeight = (float)BarcodeHelpers.RoundToGrid(lineHeight, settings.BarcodeUnit(), (double)graphics.DpiX); }
            // Start marker, in the left quiet zone.
            if (settings.ItfStartHmark() != 0)
            {
                // Example from the summary: 254 gives 254 / 10 / 25.4 = 1 inch.
                float length = (float)settings.ItfStartHmark() / 10f / 25.4f;
                if (settings.SnapsToDevicePixels())
                    { length = (float)BarcodeHelpers.RoundToGrid(length, settings.BarcodeUnit(), (double)graphics.DpiX); }
                using (Brush brush = CreateBarBrush(graphics, settings))
                {
                    // The first stem sits margin inches inside the left quiet zone's outer edge,
                    // at −frameOffset, and is centred vertically. Example: bar height 1.0 and stem
                    // 0.3937 give y ≈ 0.303.
                    RectangleF markerRect = new RectangleF(margin - (float)settings.frameOffset, (barcodeSize.Height - stemHeight) / 2f, stemWidth, stemHeight);
                    graphics.FillRectangle(brush, markerRect);
                    // The horizontal line starts where the first stem ends.
                    markerRect = new RectangleF(margin + stemWidth - (float)settings.frameOffset, (barcodeSize.Height - lineHeight) / 2f, length, lineHeight);
                    graphics.FillRectangle(brush, markerRect);
                    // The second stem starts after the line, so the marker's full width is two
                    // stems plus length.
                    markerRect = new RectangleF(margin + stemWidth + length - (float)settings.frameOffset, (barcodeSize.Height - stemHeight) / 2f, stemWidth, stemHeight);
                    graphics.FillRectangle(brush, markerRect);
                }
            }
            // Stop marker, mirrored from the right quiet zone's outer edge at width + frameOffset.
            if (settings.ItfStopHmark() != 0)
            {
                float length = (float)settings.ItfStopHmark() / 10f / 25.4f;
                if (settings.SnapsToDevicePixels())
                    { length = (float)BarcodeHelpers.RoundToGrid(length, settings.BarcodeUnit(), (double)graphics.DpiX); }
                using (Brush brush = CreateBarBrush(graphics, settings))
                {
                    // The left stem starts margin, two stems and the line length inside the right
                    // edge.
                    RectangleF markerRect = new RectangleF(barcodeSize.Width + (float)settings.frameOffset - margin - stemWidth * 2f - length, (barcodeSize.Height - stemHeight) / 2f, stemWidth, stemHeight);
                    graphics.FillRectangle(brush, markerRect);
                    // The line sits between the two stems.
                    markerRect = new RectangleF(barcodeSize.Width + (float)settings.frameOffset - margin - stemWidth - length, (barcodeSize.Height - lineHeight) / 2f, length, lineHeight);
                    graphics.FillRectangle(brush, markerRect);
                    // The right stem ends margin inches inside the outer edge.
                    markerRect = new RectangleF(barcodeSize.Width + (float)settings.frameOffset - margin - stemWidth, (barcodeSize.Height - stemHeight) / 2f, stemWidth, stemHeight);
                    graphics.FillRectangle(brush, markerRect);
                }
            }
        }
    }

    /// <summary>
    /// Builds an EPS document as a BarcodeLayout and returns its report text, or an empty string
    /// when settings is null or has no bars. Elements are appended in drawing order: rotation,
    /// background, border, centring offset, top text, bars and extras, bottom text, bearer bars,
    /// ITF markers. Positions are in points with y pointing up, so every top-down inch value is
    /// flipped against the measured total height. A null cmykColors means RGB output.
    /// </summary>
    public string GenerateEps(BarcodeSettings settings, SizeF size, EpsCmykBarcodeColors cmykColors, SizeF outputSize)
    {
        // Stays null on the early-out, which the final check turns into an empty string.
        BarcodeLayout layout = null;

        // Same guard as DrawBarcode; every element below is built only when there are bars.
        if (settings != null && settings.GetLayoutSettings().GetBars().Count > 0)
        {
            // The colour kind decides how every colour element below is filled.
            BarKind colorKind;
            if (cmykColors == null)
                { colorKind = BarKind.RGB; }
            else
                { colorKind = BarKind.CMYK; }

            // The border width is converted from BarcodeUnit() to inches and then to points; 0
            // means no border element.
            double borderWidth = 0.0;
            if (settings.BorderWidth() > 0.0)
                { borderWidth = UnitConverter.InchesToPoints(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BorderWidth())); }

            // Page size in points; a zero in either dimension selects automatic sizing.
            double outputWidth = UnitConverter.InchesToPoints(outputSize.Width);
            double outputHeight = UnitConverter.InchesToPoints(outputSize.Height);
            // With autoSize the page fits the content; otherwise the page is the given size and
            // the content is centred on it.
            bool autoSize = outputWidth == 0.0 || outputHeight == 0.0;

            // Scale 1 gives the total size in plain inches, used for the page size and for
            // flipping y.
            PointD totalSize = MeasureBarcode(settings, 1f, size);

            // Content starts inside the border on both axes.
            double offsetX = borderWidth;
            double offsetY = borderWidth;
            // The automatic page is the measured size plus the border on each side.
            if (autoSize)
            {
                // Rotations of 90 and 270 swap the page's width and height.
                if (settings.Rotation() == Rotate.Degrees0 || settings.Rotation() == Rotate.Degree180)
                    { layout = new BarcodeLayout(0.0, 0.0, UnitConverter.InchesToPoints(totalSize.GetX()) + borderWidth * 2.0, UnitConverter.InchesToPoints(totalSize.GetY()) + borderWidth * 2.0); }
                else
                    { layout = new BarcodeLayout(0.0, 0.0, UnitConverter.InchesToPoints(totalSize.GetY()) + borderWidth * 2.0, UnitConverter.InchesToPoints(totalSize.GetX()) + borderWidth * 2.0); }
            }
            else
            {
                // A fixed page is also swapped for 90 and 270 degrees.
                if (settings.Rotation() == Rotate.Degrees0 || settings.Rotation() == Rotate.Degree180)
                    { layout = new BarcodeLayout(0.0, 0.0, outputWidth, outputHeight); }
                else
                    { layout = new BarcodeLayout(0.0, 0.0, outputHeight, outputWidth); }

                // Centring example: a 288 pt page with 216 pt content and a 2 pt border gives 2 +
                // (288 − 220) / 2 = 36 pt.
                offsetX += (outputWidth - (UnitConverter.InchesToPoints(totalSize.GetX()) + borderWidth * 2.0)) / 2.0;
                offsetY += (outputHeight - (UnitConverter.InchesToPoints(totalSize.GetY()) + borderWidth * 2.0)) / 2.0;
            }
            // One TextHolder holding resource string -1988572232 is added after each shape in this
            // method as its fill operator; the same instance is reused each time.
            TextHolder fillOperator = new TextHolder();
            fillOperator.SetText(ResourceStrings.GetString(-1988572232));

            // The bitmap's Graphics is used only to measure text in inches; nothing is drawn.
            using (Bitmap bitmap = CreateMeasureBitmap())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // pageScale stays 1 here, so its divisions below leave values unchanged.
                    float pageScale = 1f;
                    float x = 0f;
                    float y = 0f;

                    // Inch units make measured text sizes match the inch coordinates used
                    // throughout.
                    graphics.PageUnit = GraphicsUnit.Inch;

                    // Same stretch to the requested size as DrawBarcode; the bars are stretched by
                    // hand in the loop because EPS output has no scale transform here.
                    PointD barcodeSize = settings.GetLayoutSettings().GetBounds();
                    float scaleX = 1F;
                    float scaleY = 1F;
                    // Scale factors are derived as in DrawBarcode, from the natural bounds to the
                    // requested size.
                    if (size != SizeF.Empty)
                    {
                        scaleX = size.Width / (float)barcodeSize.GetX();
                        scaleY = size.Height / (float)barcodeSize.GetY();

                        barcodeSize.SetX(size.Width);
                        barcodeSize.SetY(size.Height);
                    }

                    // Text box width follows the same quiet-zone rule as DrawBarcode.
                    SizeF textArea = SizeF.Empty;
                    textArea.Width = (float)barcodeSize.GetX();
                    if (settings.UseQuietZoneForText())
                        { textArea.Width += (float)settings.frameOffset; }

                    SizeF captionSize = SizeF.Empty;
                    SizeF codeTextSize = SizeF.Empty;

                    // The fonts are used for measuring and for their EPS names and sizes.
                    using (Font textFont = CreateTopTextFont(ref settings))
                    {
                        using (Font captionFont = CreateBottomTextFont(ref settings))
                        {
                            // EPS font keys from the font name with style suffixes added.
                            string textFontName = GetEpsFontName(textFont);
                            string captionFontName = GetEpsFontName(captionFont);

                            // The caption's font key is added to GetLabels() once, and only when
                            // the caption is used.
                            if (settings.DisplayText() != null && settings.DisplayText().Length > 0)
                            {
                                captionSize = MeasureText(settings.DisplayText(), graphics, captionFont, textArea);
                                // layout is set in both sizing branches above, so it is not null
                                // here.
                                if (!layout.GetLabels().Contains(captionFontName))
                                    { layout.GetLabels().Add(captionFontName); }
                            }

                            // Same TrailingText()-or-label choice as DrawBarcode.
                            string codeText;
                            if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
                                { codeText = settings.TrailingText(); }
                            else
                                { codeText = settings.label; }
                            // The code text's font key is added once, only when code text is
                            // shown.
                            if (settings.ShowText() && codeText != null && codeText.Length > 0)
                            {
                                codeTextSize = MeasureText(codeText, graphics, textFont, textArea);
                                if (!layout.GetLabels().Contains(textFontName))
                                    { layout.GetLabels().Add(textFontName); }
                            }

                            // The top and left margins in inches.
                            PointF margin = PointF.Empty;
                            margin.X += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left);
                            margin.Y += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top);

                            // x and y track the current top-left origin in inches, measured down
                            // from the top; y is flipped only when converting to points.
                            x += margin.X;
                            y += margin.Y;

                            // Rotation is expressed in EPS coordinates, where y points up.
                            float translateX = 0F;
                            float translateY = 0F;
                            float angle = 0F;

                            // The turn angle is the reverse of DrawBarcode's, since y runs the
                            // other way, and the shift is negative; one text element carries the
                            // angle, the operator strings and the shift, all written with
                            // InvariantCulture so decimals use a point.
                            if (settings.Rotation() != Rotate.Degrees0)
                            {
                                // A 90-degree setting emits a 270-degree turn.
                                if (settings.Rotation() == Rotate.Degree90)
                                {
                                    // With autoSize the shift is the measured width in points;
                                    // otherwise the fixed page width.
                                    if (autoSize)
                                        { translateX = (float)UnitConverter.InchesToPoints(-totalSize.GetX() / pageScale); }
                                    else
                                        { translateX = (float)(-outputWidth); }
                                    translateY = 0F;
                                    angle = 270F;
                                }
                                else if (settings.Rotation() == Rotate.Degree270)
                                {
                                    // A 270-degree setting emits a 90-degree turn with a downward
                                    // shift.
                                    translateX = 0F;
                                    if (autoSize)
                                        { translateY = (float)UnitConverter.InchesToPoints(-totalSize.GetY() / pageScale); }
                                    else
                                        { translateY = (float)(-outputHeight); }
                                    // Only the y shift is set for this turn.
                                    angle = 90F;
                                }
                                else if (settings.Rotation() == Rotate.Degree180)
                                {
                                    // 180 degrees shifts by the full width and height.
                                    if (autoSize)
                                    {
                                        translateX = (float)UnitConverter.InchesToPoints(-totalSize.GetX() / pageScale);
                                        translateY = (float)UnitConverter.InchesToPoints(-totalSize.GetY() / pageScale);
                                    }
                                    else
                                    {
                                        translateX = (float)(-outputWidth);
                                        translateY = (float)(-outputHeight);
                                    }
                                    angle = 180F;
                                }

                                // The angle, operator strings and shift are joined into one text
                                // element.
                                TextHolder rotation = new TextHolder();
                                // InvariantCulture keeps a decimal point regardless of the current
                                // culture.
                                rotation.SetText(angle.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572345) + Environment.NewLine + translateX.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988563893) + translateY.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572335));
                                layout.GetElements().Add(rotation);
                            }

                            // Colours travel in BarRectangle objects: RGB components as 0–1
                            // fractions in Left, Top and Width, and for CMYK the fourth component
                            // in Height.
                            BarRectangle color;
                            bool hasBackground = false;
                            // RGB output paints a background only when BackColor() is not
                            // Color.Transparent.
                            if (colorKind == BarKind.RGB)
                            {
                                // Color equality compares the whole Color value, not just the
                                // alpha channel.
                                hasBackground = (settings.BackColor() != Color.Transparent);
                                if (hasBackground)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.BackColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.BackColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.BackColor().B));
                                    layout.GetElements().Add(color);
                                }
                            }
                            else
                            {
                                // CMYK output paints a background unless TransparentBackground is
                                // set.
                                hasBackground = !cmykColors.TransparentBackground;
                                if (hasBackground)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.BackColor.Cyan);
                                    color.SetTop(cmykColors.BackColor.Magenta);
                                    color.SetWidth(cmykColors.BackColor.Yellow);
                                    color.SetHeight(cmykColors.BackColor.Black);
                                    layout.GetElements().Add(color);
                                }
                            }

                            // The background covers the whole page from (0,0), including the
                            // border area, and is filled at once.
                            if (hasBackground)
                            {
                                // Position and size are in points, matching the page size.
                                BarcodeOffsets background = new BarcodeOffsets();
                                background.SetX(0.0);
                                background.SetY(0.0);
                                background.SetWidth(layout.GetWidth());
                                background.SetHeight(layout.GetHeight());
                                layout.GetElements().Add(background);
                                layout.GetElements().Add(fillOperator);
                            }

                            // The border is stroked in ForeColor(), or BorderColor in CMYK, and
                            // centred half a border width inside the page edge.
                            if (borderWidth > 0.0)
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.ForeColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.ForeColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.ForeColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.BorderColor.Cyan);
                                    color.SetTop(cmykColors.BorderColor.Magenta);
                                    color.SetWidth(cmykColors.BorderColor.Yellow);
                                    color.SetHeight(cmykColors.BorderColor.Black);
                                    layout.GetElements().Add(color);
                                }

                                // The border path is assembled as text from resource operator
                                // strings and numbers.
                                StringBuilder path = new StringBuilder();

                                // The radius is converted to points and clamped to half the
                                // shorter page side.
                                double cornerRadius = 0.0;
                                if (settings.BorderRadius() > 0.0)
                                {
                                    cornerRadius = UnitConverter.InchesToPoints(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BorderRadius()));
                                    // At that clamp the shape can only be a circle or a pill,
                                    // handled below.
                                    if (cornerRadius >= System.Math.Min(layout.GetWidth(), layout.GetHeight()) / 2.0)
                                        { cornerRadius = System.Math.Min(layout.GetWidth(), layout.GetHeight()) / 2.0; }
                                }
                                // Square corners: start at half a border width in from the corner,
                                // then step by relative amounts of height − border and width −
                                // border, up, right, down, left. Example: a 200 × 100 page with a
                                // 4 pt border starts at (2, 2) and steps 96 and 196.
                                if (cornerRadius == 0.0)
                                {
                                    // Resource strings here are the path and stroke operators;
                                    // only the numbers between them vary.
                                    path.Append(ResourceStrings.GetString(-1988572314));
                                    path.Append(Environment.NewLine);
                                    path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                    path.Append(' ');
                                    path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572304));
                                    path.Append(Environment.NewLine);
                                    path.Append(ResourceStrings.GetString(-1988572414));
                                    path.Append((layout.GetHeight() - borderWidth).ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572405));
                                    path.Append(Environment.NewLine);
                                    path.Append((layout.GetWidth() - borderWidth).ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572390));
                                    path.Append(Environment.NewLine);
                                    path.Append(ResourceStrings.GetString(-1988572414));
                                    path.Append((-layout.GetHeight() + borderWidth).ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572405));
                                    path.Append(Environment.NewLine);
                                    path.Append((-layout.GetWidth() + borderWidth).ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572390));
                                    path.Append(Environment.NewLine);
                                    path.Append(ResourceStrings.GetString(-1988572373));
                                    path.Append(Environment.NewLine);
                                    path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                    path.Append(ResourceStrings.GetString(-1988572357));
                                    path.Append(Environment.NewLine);
                                    path.Append(ResourceStrings.GetString(-1988572465));
                                }
                                else
                                {
                                    // Side flags record which straight sides remain once the
                                    // radius reaches half the shorter side: none for a square
                                    // page, which becomes a circle, no vertical sides for a wide
                                    // page, and no horizontal sides for a tall page.
                                    bool drawLeft = true;
                                    bool drawRight = true;
                                    bool drawTop = true;
                                    bool drawBottom = true;
                                    // The unclamped radius decides the shape, while cornerRadius
                                    // holds the clamped value used for drawing.
                                    if (UnitConverter.InchesToPoints(BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BorderRadius())) >= System.Math.Min(layout.GetWidth(), layout.GetHeight()) / 2.0)
                                    {
                                        // A square page with a full radius becomes one circle.
                                        if (layout.GetWidth() == layout.GetHeight())
                                            { drawBottom = drawTop = drawRight = drawLeft = false; }
                                        else if (layout.GetWidth() > layout.GetHeight())
                                            { drawLeft = drawRight = false; }
                                        else
                                            { drawTop = drawBottom = false; }
                                    }
                                    // Circle at the page centre, its radius reduced by half a
                                    // border so the stroke stays inside the page.
                                    if (!drawLeft && !drawRight && !drawTop && !drawBottom)
                                    {
                                        // Centre x, centre y and radius follow, then a stroke of
                                        // the border width.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572437));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                    }
                                    else if (drawLeft && drawRight && !drawTop && !drawBottom)
                                    {
                                        // Tall page: half circles centred at (w/2, w/2) and (w/2,
                                        // h − w/2), then vertical sides at x = border/2 and x = w
                                        // − border/2 of length h − 2r.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetWidth() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572524));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Upper half circle, centred one half-width below the page
                                        // top.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() - layout.GetWidth() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572504));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Left side line, starting one radius above the bottom.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572304));
                                        path.Append(ResourceStrings.GetString(-1988572482));
                                        path.Append((layout.GetHeight() - cornerRadius * 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572604));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Right side line, half a border in from the right edge.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572304));
                                        path.Append(ResourceStrings.GetString(-1988572482));
                                        path.Append((layout.GetHeight() - cornerRadius * 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572604));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                    }
                                    else if (!drawLeft && !drawRight && drawTop && drawBottom)
                                    {
                                        // Wide page: half circles centred at (h/2, h/2) and (w −
                                        // h/2, h/2), then horizontal sides at y = border/2 and y =
                                        // h − border/2 of length w − 2r.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetHeight() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572588));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Right half circle, centred one half-height in from the
                                        // right edge.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() - layout.GetHeight() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572565));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Lower horizontal side, starting one radius in from the
                                        // left.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572546));
                                        path.Append((layout.GetWidth() - cornerRadius * 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572482));
                                        path.Append(ResourceStrings.GetString(-1988572604));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        path.Append(Environment.NewLine);
                                        // Upper horizontal side, half a border below the top edge.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572546));
                                        path.Append((layout.GetWidth() - cornerRadius * 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572482));
                                        path.Append(ResourceStrings.GetString(-1988572604));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                    }
                                    else
                                    {
                                        // The ordinary rounded case uses half of the clamped
                                        // radius; each corner arc is centred r + border/2 in from
                                        // both edges, so its outer edge lies on the stroke line.
                                        cornerRadius /= 2.0;
                                        // The lower-left corner comes first, since y points up in
                                        // EPS.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572663));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Left side runs between the two left corners, of length h
                                        // − (2r + border).
                                        if (drawLeft)
                                        {
                                            path.Append(ResourceStrings.GetString(-1988572456));
                                            path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(' ');
                                            path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572304));
                                            path.Append(ResourceStrings.GetString(-1988572482));
                                            path.Append((layout.GetHeight() - (cornerRadius * 2.0 + borderWidth)).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572604));
                                            path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572423));
                                            path.Append(Environment.NewLine);
                                        }
                                        // Upper-left corner.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() - (cornerRadius + borderWidth / 2.0)).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572643));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Lower side joins the two lower corners.
                                        if (drawBottom)
                                        {
                                            path.Append(ResourceStrings.GetString(-1988572456));
                                            path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(' ');
                                            path.Append((borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572546));
                                            path.Append((layout.GetWidth() - (cornerRadius * 2.0 + borderWidth)).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572482));
                                            path.Append(ResourceStrings.GetString(-1988572604));
                                            path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572423));
                                            path.Append(Environment.NewLine);
                                        }
                                        // Lower-right corner.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() - (cornerRadius + borderWidth / 2.0)).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572624));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        path.Append(Environment.NewLine);
                                        // Right side between the two right corners.
                                        if (drawRight)
                                        {
                                            path.Append(ResourceStrings.GetString(-1988572456));
                                            path.Append((layout.GetWidth() - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(' ');
                                            path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572304));
                                            path.Append(ResourceStrings.GetString(-1988572482));
                                            path.Append((layout.GetHeight() - (cornerRadius * 2.0 + borderWidth)).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572604));
                                            path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572423));
                                            path.Append(Environment.NewLine);
                                        }
                                        // Upper-right corner.
                                        path.Append(ResourceStrings.GetString(-1988572456));
                                        path.Append((layout.GetWidth() - (cornerRadius + borderWidth / 2.0)).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append((layout.GetHeight() - (cornerRadius + borderWidth / 2.0)).ToString(CultureInfo.InvariantCulture));
                                        path.Append(' ');
                                        path.Append(cornerRadius.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572732));
                                        path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                        path.Append(ResourceStrings.GetString(-1988572423));
                                        // The upper side closes the ring, joining the two upper
                                        // corners.
                                        if (drawTop)
                                        {
                                            path.Append(Environment.NewLine);
                                            path.Append(ResourceStrings.GetString(-1988572456));
                                            path.Append((cornerRadius + borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(' ');
                                            path.Append((layout.GetHeight() - borderWidth / 2.0).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572546));
                                            path.Append((layout.GetWidth() - (cornerRadius * 2.0 + borderWidth)).ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572482));
                                            path.Append(ResourceStrings.GetString(-1988572604));
                                            path.Append(borderWidth.ToString(CultureInfo.InvariantCulture));
                                            path.Append(ResourceStrings.GetString(-1988572423));
                                        }
                                    }
                                }

                                // The finished path is added as one text element after its colour.
                                TextHolder border = new TextHolder();
                                border.SetText(path.ToString());
                                layout.GetElements().Add(border);
                            }
                            // The translation element is emitted only when the border or centring
                            // moved the content.
                            if (offsetX != 0.0 || offsetY != 0.0)
                            {
                                TextHolder translation = new TextHolder();
                                translation.SetText(offsetX.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988563893) + offsetY.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572335));
                                layout.GetElements().Add(translation);
                            }

                            // Same quiet-zone text rule as DrawBarcode.
                            float extraWidth = 0f;
                            PointF textOrigin = PointF.Empty;
                            if (!settings.UseQuietZoneForText())
                                { textOrigin.X += (float)settings.frameOffset; }
                            else
                                { extraWidth = (float)settings.frameOffset; }

                            // Top caption: its colour element, then one text element per character
                            // from LayoutCharacters.
                            if (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.CaptionColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.CaptionColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.CaptionColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.TextForeColor.Cyan);
                                    color.SetTop(cmykColors.TextForeColor.Magenta);
                                    color.SetWidth(cmykColors.TextForeColor.Yellow);
                                    color.SetHeight(cmykColors.TextForeColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // y is flipped: total height minus the text box's bottom edge (y
                                // plus caption height) gives the box bottom in y-up inches.
                                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.DisplayText(), captionFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + captionSize.Height))), textArea.Width + extraWidth, settings.TextAlignment()), captionFont, captionFontName);
                            }
                            // Top code text: colour, then characters or ISBT 128 pieces.
                            if (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.TextColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.TextColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.TextColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.ForeColor.Cyan);
                                    color.SetTop(cmykColors.ForeColor.Magenta);
                                    color.SetWidth(cmykColors.ForeColor.Yellow);
                                    color.SetHeight(cmykColors.ForeColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // Only linear Isbt128 takes the special EPS path;
                                // Isbt128DataMatrix is written as plain text here, unlike
                                // DrawBarcode.
                                if (settings.Symbology() == Symbology.Isbt128)
                                    { AddEpsIsbt128Text(ref layout, textFontName, graphics, textFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + codeTextSize.Height))), new SizeF(textArea.Width + extraWidth, textArea.Height), ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY())); }
                                else
                                    { AddEpsTextItems(ref layout, LayoutCharacters(graphics, codeText, textFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + codeTextSize.Height))), textArea.Width + extraWidth, settings.CodeAlignment()), textFont, textFontName); }
                            }

                            // Same top-band rule as DrawBarcode and MeasureBarcode.
                            float topTextHeight = 0f;
                            if (captionSize != SizeF.Empty && codeTextSize == SizeF.Empty)
                            {
                                if (settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { topTextHeight += captionSize.Height; }
                            }
                            else if (captionSize == SizeF.Empty && codeTextSize != SizeF.Empty)
                            {
                                if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { topTextHeight += codeTextSize.Height; }
                            }
                            else
                            {
                                if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                                    { topTextHeight += codeTextSize.Height; }
                                else
                                    { topTextHeight += captionSize.Height; }
                            }

                            // The origin moves past the left quiet zone and the top band, as
                            // DrawBarcode's translation does.
                            float shiftX = (float)settings.frameOffset;
                            float shiftY = topTextHeight;
                            if (topTextHeight > 0f)
                                { shiftY += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.TopMargin()); }
                            // From here x and y locate the bars' top-left corner.
                            x += shiftX;
                            y += shiftY;

                            // The bar colour element is emitted once before the modules and kept
                            // as barColor for later reuse.
                            if (colorKind == BarKind.RGB)
                            {
                                color = new BarRectangle();
                                color.SetBarKind(colorKind);
                                color.SetLeft(UnitConverter.ByteToFraction(settings.ForeColor().R));
                                color.SetTop(UnitConverter.ByteToFraction(settings.ForeColor().G));
                                color.SetWidth(UnitConverter.ByteToFraction(settings.ForeColor().B));
                            }
                            else
                            {
                                color = new BarRectangle();
                                color.SetBarKind(colorKind);
                                color.SetLeft(cmykColors.BarColor.Cyan);
                                color.SetTop(cmykColors.BarColor.Magenta);
                                color.SetWidth(cmykColors.BarColor.Yellow);
                                color.SetHeight(cmykColors.BarColor.Black);
                            }
                            // Colour elements affect the shapes that follow them until the next
                            // colour element.
                            layout.GetElements().Add(color);
                            // currentColor tracks the last colour element added, so bar colour is
                            // emitted again only after a different one.
                            BarRectangle barColor = color;
                            BarRectangle currentColor = color;

                            // The original bar list is used; MergeRuns and zebra merging apply
                            // only to DrawBarcode.
                            int count = settings.GetLayoutSettings().GetBars().Count;
                            for (int index = 0; index < count; index++)
                            {
                                // The module is stretched by scaleX and scaleY here, since EPS
                                // output has no scale transform.
                                BarRectangle2 bar = settings.GetLayoutSettings().GetBars()[index];
                                bar.SetLeft(bar.GetLeft() * scaleX);
                                bar.SetTop(bar.GetTop() * scaleY);
                                bar.SetWidth(bar.GetWidth() * scaleX);
                                bar.SetHeight(bar.GetHeight() * scaleY);

                                // A non-zero int value is an ARGB module colour, converted to RGB
                                // fractions or to CMYK with EpsCmykColor.FromRGB.
                                if (bar.GetIntValue() != 0)
                                {
                                    BarRectangle moduleColor = null;
                                    // The alpha channel is not carried into the colour element.
                                    Color argb = Color.FromArgb(bar.GetIntValue());
                                    if (colorKind == BarKind.RGB)
                                    {
                                        moduleColor = new BarRectangle();
                                        moduleColor.SetBarKind(colorKind);
                                        moduleColor.SetLeft(UnitConverter.ByteToFraction(argb.R));
                                        moduleColor.SetTop(UnitConverter.ByteToFraction(argb.G));
                                        moduleColor.SetWidth(UnitConverter.ByteToFraction(argb.B));
                                    }
                                    else
                                    {
                                        // CMYK components come from EpsCmykColor.FromRGB.
                                        EpsCmykColor cmykColor = EpsCmykColor.FromRGB(argb.R, argb.G, argb.B);
                                        moduleColor = new BarRectangle();
                                        moduleColor.SetBarKind(colorKind);
                                        moduleColor.SetLeft(cmykColor.Cyan);
                                        moduleColor.SetTop(cmykColor.Magenta);
                                        moduleColor.SetWidth(cmykColor.Yellow);
                                        moduleColor.SetHeight(cmykColor.Black);
                                    }
                                    // moduleColor is a new object each time, so this reference
                                    // test emits a colour element for every coloured module.
                                    if (moduleColor != currentColor)
                                    {
                                        layout.GetElements().Add(moduleColor);
                                        currentColor = moduleColor;
                                    }
                                }
                                else if (bar.GetBoolValue() && barColor != currentColor)
                                {
                                    layout.GetElements().Add(barColor);
                                    currentColor = barColor;
                                }

                                // MaxiCode set cells become an SvgPathRenderer element at the
                                // cell's lower-left point in points, with the cell width and
                                // height passed through SetLeftMargin and SetTopMargin.
                                if (settings.Symbology() == Symbology.MaxiCode)
                                {
                                    if (bar.GetBoolValue())
                                    {
                                        // The renderer receives settings along with the position
                                        // and size.
                                        SvgPathRenderer hexagon = new SvgPathRenderer(settings);
                                        hexagon.SetX(UnitConverter.InchesToPoints(x + bar.GetLeft()));
                                        // The cell's bottom edge in y-up space is the total height
                                        // minus the origin, the cell top and its height.
                                        hexagon.SetY(UnitConverter.InchesToPoints(totalSize.GetY() - y - bar.GetTop() - bar.GetHeight()));
                                        hexagon.SetLeftMargin(UnitConverter.InchesToPoints(bar.GetWidth()));
                                        hexagon.SetTopMargin(UnitConverter.InchesToPoints(bar.GetHeight()));
                                        layout.GetElements().Add(hexagon);
                                        layout.GetElements().Add(fillOperator);
                                    }
                                }
                                else if (settings.Symbology() == Symbology.DotCode && settings.DotCodeDotShape() == DotCodeModuleShape.Circle)
                                {
                                    if (bar.GetBoolValue())
                                    {
                                        // DotCode circles become a ScreenPoint with the lower-left
                                        // corner in X and Y and the size in X2 and Y2.
                                        ScreenPoint dot = new ScreenPoint();
                                        dot.SetX(UnitConverter.InchesToPoints(x + bar.GetLeft()));
                                        dot.SetY(UnitConverter.InchesToPoints(totalSize.GetY() - y - bar.GetTop() - bar.GetHeight()));
                                        dot.SetX2(UnitConverter.InchesToPoints(bar.GetWidth()));
                                        dot.SetY2(UnitConverter.InchesToPoints(bar.GetHeight()));
                                        layout.GetElements().Add(dot);
                                        layout.GetElements().Add(fillOperator);
                                    }
                                }
                                else if (bar.GetIntValue() != 0 || bar.GetBoolValue())
                                {
                                    // Any set or coloured module becomes a filled rectangle with
                                    // its lower-left corner in points.
                                    BarcodeOffsets barRect = new BarcodeOffsets();
                                    barRect.SetX(UnitConverter.InchesToPoints(x + bar.GetLeft()));
                                    // Example: total height 1.5, y 0.3, top 0.1 and height 0.5
                                    // give 0.6 in, which is 43.2 pt.
                                    barRect.SetY(UnitConverter.InchesToPoints(totalSize.GetY() - y - bar.GetTop() - bar.GetHeight()));
                                    barRect.SetWidth(UnitConverter.InchesToPoints(bar.GetWidth()));
                                    barRect.SetHeight(UnitConverter.InchesToPoints(bar.GetHeight()));
                                    layout.GetElements().Add(barRect);
                                    layout.GetElements().Add(fillOperator);
                                }
                            }

                            // The MaxiCode finder element gets only the bars' top-left corner in
                            // y-up points.
                            if (settings.Symbology() == Symbology.MaxiCode)
                            {
                                CodeLayoutInfo finder = new CodeLayoutInfo();
                                finder.SetX(UnitConverter.InchesToPoints(x));
                                finder.SetY(UnitConverter.InchesToPoints(totalSize.GetY() - y));
                                layout.GetElements().Add(finder);
                            }
                            // The value passed as top is the y-up height of the bars' top edge;
                            // the extras subtract heights from it.
                            if (settings.Symbology() == Symbology.SwissQRCode)
                                { AddEpsSwissCross(ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), totalSize.GetY() - y, ref layout, cmykColors != null, barColor); }
                            // The DIN corner receives the same top value and the bar colour
                            // element.
                            if (settings.Symbology() == Symbology.DINSpecQRCode || settings.Symbology() == Symbology.DINSpecDataMatrix)
                                { AddEpsDinSpecCorner(ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), totalSize.GetY() - y, ref layout, cmykColors != null, barColor); }

                            // Same bottom-text origin as DrawBarcode, relative to the bars.
                            textOrigin.X = 0f;
                            if (settings.UseQuietZoneForText())
                                { textOrigin.X -= (float)settings.frameOffset; }
                            textOrigin.Y = (float)barcodeSize.GetY();
                            if (
                                    (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186))) ||
                                    (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                                ) {
                                textOrigin.Y += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.BottomMargin());
                            }

                            // Bottom caption: its colour, then its characters.
                            if (captionSize != SizeF.Empty && settings.TextAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.CaptionColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.CaptionColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.CaptionColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.TextForeColor.Cyan);
                                    color.SetTop(cmykColors.TextForeColor.Magenta);
                                    color.SetWidth(cmykColors.TextForeColor.Yellow);
                                    color.SetHeight(cmykColors.TextForeColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // The flip here adds Margin().Bottom and subtracts Margin().Top,
                                // unlike the top caption's flip.
                                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.DisplayText(), captionFont, new PointF(x + textOrigin.X, (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Bottom) + (float)(totalSize.GetY() - (y + textOrigin.Y + captionSize.Height + BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Top)))), textArea.Width + extraWidth, settings.TextAlignment()), captionFont, captionFontName);
                            }
                            // Bottom code text: ISBT 128, EAN/UPC digit groups, or a plain line.
                            if (codeTextSize != SizeF.Empty && settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572186)))
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.TextColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.TextColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.TextColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.ForeColor.Cyan);
                                    color.SetTop(cmykColors.ForeColor.Magenta);
                                    color.SetWidth(cmykColors.ForeColor.Yellow);
                                    color.SetHeight(cmykColors.ForeColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // Linear Isbt128 only; Isbt128DataMatrix falls to the plain branch
                                // below.
                                if (settings.Symbology() == Symbology.Isbt128)
                                {
                                    AddEpsIsbt128Text(ref layout, textFontName, graphics, textFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + textOrigin.Y + codeTextSize.Height))), new SizeF(textArea.Width + extraWidth, textArea.Height), ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                                }
                                else if (settings.EanHumanReadable() && settings.isEanUpc)
                                {
                                    // A non-blank TrailingText() replaces the digit groups with
                                    // one plain line.
                                    if (settings.TrailingText() != null && settings.TrailingText().Trim() != string.Empty)
                                        { AddEpsTextItems(ref layout, LayoutCharacters(graphics, codeText, textFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + textOrigin.Y + codeTextSize.Height))), textArea.Width + extraWidth, settings.CodeAlignment()), textFont, textFontName); }
                                    else
                                        { AddEpsEanUpcBottomText(ref layout, textFontName, graphics, textFont, ref settings, new PointF(x + textOrigin.X, (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Bottom)), new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), new SizeF((float)totalSize.GetX(), (float)totalSize.GetY()), scaleX, scaleY, y); }
                                }
                                else
                                    { AddEpsTextItems(ref layout, LayoutCharacters(graphics, codeText, textFont, new PointF(x + textOrigin.X, (float)(totalSize.GetY() - (y + textOrigin.Y + codeTextSize.Height))), textArea.Width + extraWidth, settings.CodeAlignment()), textFont, textFontName); }
                            }
                            // Bearer bars are drawn in ForeColor(), or BarColor for CMYK, as
                            // filled rectangles.
                            if (settings.hasBearerBars)
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.ForeColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.ForeColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.ForeColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.BarColor.Cyan);
                                    color.SetTop(cmykColors.BarColor.Magenta);
                                    color.SetWidth(cmykColors.BarColor.Yellow);
                                    color.SetHeight(cmykColors.BarColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // Bearer rectangles are placed from the bars' y-up top edge.
                                AddEpsBearerBars(ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), totalSize.GetY() - y, ref layout);
                            }
                            // ITF-14 markers use the bar colour, as in DrawBarcode.
                            if (settings.Symbology() == Symbology.Itf14)
                            {
                                if (colorKind == BarKind.RGB)
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(UnitConverter.ByteToFraction(settings.ForeColor().R));
                                    color.SetTop(UnitConverter.ByteToFraction(settings.ForeColor().G));
                                    color.SetWidth(UnitConverter.ByteToFraction(settings.ForeColor().B));
                                    layout.GetElements().Add(color);
                                }
                                else
                                {
                                    color = new BarRectangle();
                                    color.SetBarKind(colorKind);
                                    color.SetLeft(cmykColors.BarColor.Cyan);
                                    color.SetTop(cmykColors.BarColor.Magenta);
                                    color.SetWidth(cmykColors.BarColor.Yellow);
                                    color.SetHeight(cmykColors.BarColor.Black);
                                    layout.GetElements().Add(color);
                                }
                                // Markers are placed from the same y-up top edge as the bearer
                                // bars.
                                AddEpsItf14Markers(ref settings, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), totalSize.GetY() - y, ref layout);
                            }
                        }
                    }
                }
            }
        }

        // BuildReport turns the collected elements into the returned EPS text.
        if (layout != null)
            { return layout.BuildReport(); }
        // Reached when settings was null or held no bars.
        return string.Empty;
    }

    /// <summary>
    /// Writes bearer bars as filled rectangles in y-up points. Any style other than None gives two
    /// horizontal rules; Frame adds left and right bars. The area spans the bars plus both quiet
    /// zones, starting at the left margin.
    /// </summary>
    private void AddEpsBearerBars(ref BarcodeSettings settings, SizeF barcodeSize, double top, ref BarcodeLayout layout)
    {
        // Same None-style and width test as DrawBearerBars.
        if (settings.BearerBarStyle() != BearerBarStyle.None && settings.BearerBarWidth() > 0.0)
        {
            // A local fill operator follows each rectangle.
            TextHolder fillOperator = new TextHolder();
            fillOperator.SetText(ResourceStrings.GetString(-1988572232));
            // Width converted from BarcodeUnit() to inches.
            double width = BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.BearerBarWidth());
            // area.X is the left margin in inches, and the width is bars plus two quiet zones.
            RectangleF area = new RectangleF((float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.Margin().Left), 0f, (float)((double)barcodeSize.Width + settings.frameOffset * 2.0), (float)((double)barcodeSize.Height));
            // The first rule lies along the bars' bottom edge, at top minus the bar height.
            BarcodeOffsets bar = new BarcodeOffsets();
            bar.SetX(UnitConverter.InchesToPoints(area.X));
            // top − area.Height is the bars' bottom edge in y-up inches.
            bar.SetY(UnitConverter.InchesToPoints(top - (double)area.Height));
            bar.SetWidth(UnitConverter.InchesToPoints(area.Width));
            bar.SetHeight(UnitConverter.InchesToPoints(width));
            layout.GetElements().Add(bar);
            layout.GetElements().Add(fillOperator);
            // The second rule hangs down from the top edge.
            bar = new BarcodeOffsets();
            bar.SetX(UnitConverter.InchesToPoints(area.X));
            // Its lower edge is one width below the top.
            bar.SetY(UnitConverter.InchesToPoints(top - width));
            bar.SetWidth(UnitConverter.InchesToPoints(area.Width));
            bar.SetHeight(UnitConverter.InchesToPoints(width));
            layout.GetElements().Add(bar);
            layout.GetElements().Add(fillOperator);
            // Frame adds the full-height vertical bars at both ends.
            if (settings.BearerBarStyle() == BearerBarStyle.Frame)
            {
                bar = new BarcodeOffsets();
                bar.SetX(UnitConverter.InchesToPoints(area.X));
                bar.SetY(UnitConverter.InchesToPoints(top - (double)area.Height));
                bar.SetWidth(UnitConverter.InchesToPoints(width));
                bar.SetHeight(UnitConverter.InchesToPoints((double)area.Height));
                layout.GetElements().Add(bar);
                layout.GetElements().Add(fillOperator);
                bar = new BarcodeOffsets();
                // The right vertical bar ends at the area's right edge.
                bar.SetX(UnitConverter.InchesToPoints((double)area.Width + (double)area.X - width));
                bar.SetY(UnitConverter.InchesToPoints(top - (double)area.Height));
                bar.SetWidth(UnitConverter.InchesToPoints(width));
                bar.SetHeight(UnitConverter.InchesToPoints((double)area.Height));
                layout.GetElements().Add(bar);
                layout.GetElements().Add(fillOperator);
            }
        }
    }

    /// <summary>
    /// Writes the ITF-14 markers as six filled rectangles in y-up points, using the same sizes as
    /// DrawItf14Markers without the pixel snapping.
    /// </summary>
    private void AddEpsItf14Markers(ref BarcodeSettings settings, SizeF barcodeSize, double top, ref BarcodeLayout layout)
    {
        // Does nothing when both lengths are 0.
        if (settings.ItfStartHmark() != 0 || settings.ItfStopHmark() != 0)
        {
            TextHolder fillOperator = new TextHolder();
            fillOperator.SetText(ResourceStrings.GetString(-1988572232));
            // Same area as the bearer bars: left margin start, bars plus two quiet zones wide.
            RectangleF area = new RectangleF((float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.Margin().Left), 0f, (float)((double)barcodeSize.Width + settings.frameOffset * 2.0), (float)((double)barcodeSize.Height));
            // The same four fixed inch sizes as the Graphics version.
            float margin = 0.11811024f;
            float stemWidth = 0.031496063f;
            float stemHeight = 0.39370078f;
            float lineHeight = 0.03937008f;
            // The start marker sits margin inches in from the area's left edge.
            if (settings.ItfStartHmark() != 0)
            {
                float length = (float)settings.ItfStartHmark() / 10f / 25.4f;
                BarcodeOffsets marker = new BarcodeOffsets();
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + margin)));
                // top − height + (height − stem)/2 centres the stem vertically in y-up space.
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - stemHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)stemWidth));
                marker.SetHeight(UnitConverter.InchesToPoints((double)stemHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
                marker = new BarcodeOffsets();
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + margin + stemWidth)));
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - lineHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)length));
                marker.SetHeight(UnitConverter.InchesToPoints((double)lineHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
                marker = new BarcodeOffsets();
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + margin + stemWidth + length)));
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - stemHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)stemWidth));
                marker.SetHeight(UnitConverter.InchesToPoints((double)stemHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
            }
            // The stop marker mirrors the start marker from the area's right edge.
            if (settings.ItfStopHmark() != 0)
            {
                float length = (float)settings.ItfStopHmark() / 10f / 25.4f;
                BarcodeOffsets marker = new BarcodeOffsets();
                // The left stem starts two stems plus the line length before the right edge minus
                // margin.
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + area.Width - margin - stemWidth * 2f - length)));
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - stemHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)stemWidth));
                marker.SetHeight(UnitConverter.InchesToPoints((double)stemHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
                marker = new BarcodeOffsets();
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + area.Width - margin - stemWidth - length)));
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - lineHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)length));
                marker.SetHeight(UnitConverter.InchesToPoints((double)lineHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
                marker = new BarcodeOffsets();
                marker.SetX(UnitConverter.InchesToPoints((double)(area.X + area.Width - margin - stemWidth)));
                marker.SetY(UnitConverter.InchesToPoints(top - (double)area.Height + (double)((area.Height - stemHeight) / 2f)));
                marker.SetWidth(UnitConverter.InchesToPoints((double)stemWidth));
                marker.SetHeight(UnitConverter.InchesToPoints((double)stemHeight));
                layout.GetElements().Add(marker);
                layout.GetElements().Add(fillOperator);
            }
        }
    }

    /// <summary>
    /// Writes the Swiss cross in y-up points: a white square, a bar-coloured square inset 0.02 in,
    /// then white vertical and horizontal arms. Unlike DrawSwissCross, white is used whatever
    /// BackColor() is, and the square is centred over the bars plus both quiet zones.
    /// </summary>
    private void AddEpsSwissCross(ref BarcodeSettings settings, SizeF barcodeSize, double top, ref BarcodeLayout layout, bool isCmyk, BarRectangle barColor)
    {
        // Nothing is written for a zero-size bar area.
        if (barcodeSize.Width > 0F && barcodeSize.Height > 0F)
        {
            // Cross square side in inches, the same value as DrawSwissCross.
            float crossSize = 0.27559057f;
            // Centred across bars plus both quiet zones.
            float x = (barcodeSize.Width + (float)settings.frameOffset * 2f - crossSize) / 2f;
            // Centred vertically within the bars in y-up coordinates.
            float y = (float)top - barcodeSize.Height + (barcodeSize.Height - crossSize) / 2f;
            BarRectangle white = null;
            // White is full RGB fractions, or zero ink in CMYK.
            if (!isCmyk)
            {
                white = new BarRectangle();
                white.SetBarKind(BarKind.RGB);
                white.SetLeft(UnitConverter.ByteToFraction(255));
                white.SetTop(UnitConverter.ByteToFraction(255));
                white.SetWidth(UnitConverter.ByteToFraction(255));
            }
            else
            {
                white = new BarRectangle();
                white.SetBarKind(BarKind.CMYK);
                white.SetLeft(0.0);
                white.SetTop(0.0);
                white.SetWidth(0.0);
                white.SetHeight(0.0);
            }
            // The white colour element comes first so the outer square is filled white.
            layout.GetElements().Add(white);
            TextHolder fillOperator = new TextHolder();
            fillOperator.SetText(ResourceStrings.GetString(-1988572232));
            // Outer square in y-up inches, converted to points below.
            RectangleF rectangleF = new RectangleF(x, y, crossSize, crossSize);
            BarcodeOffsets rect = new BarcodeOffsets();
            rect.SetX(UnitConverter.InchesToPoints((double)rectangleF.X));
            rect.SetY(UnitConverter.InchesToPoints((double)rectangleF.Y));
            rect.SetWidth(UnitConverter.InchesToPoints((double)rectangleF.Width));
            rect.SetHeight(UnitConverter.InchesToPoints((double)rectangleF.Height));
            layout.GetElements().Add(rect);
            layout.GetElements().Add(fillOperator);
            // The inner square is 0.02 in smaller on each side.
            rectangleF = new RectangleF(x + 0.02f, y + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
            rect = new BarcodeOffsets();
            rect.SetX(UnitConverter.InchesToPoints((double)rectangleF.X));
            rect.SetY(UnitConverter.InchesToPoints((double)rectangleF.Y));
            rect.SetWidth(UnitConverter.InchesToPoints((double)rectangleF.Width));
            rect.SetHeight(UnitConverter.InchesToPoints((double)rectangleF.Height));
            // barColor, the element made in GenerateEps, switches back to the bar colour for the
            // inner square.
            layout.GetElements().Add(barColor);
            layout.GetElements().Add(rect);
            layout.GetElements().Add(fillOperator);
            // Vertical arm. Its y is mirrored from DrawSwissCross's y + 0.0566667 to keep the same
            // place after the y flip.
            rectangleF = new RectangleF(x + 0.113333f, y + crossSize - 0.153333f - 0.0566667f, 0.05f, 0.153333f);
            rect = new BarcodeOffsets();
            rect.SetX(UnitConverter.InchesToPoints((double)rectangleF.X));
            rect.SetY(UnitConverter.InchesToPoints((double)rectangleF.Y));
            rect.SetWidth(UnitConverter.InchesToPoints((double)rectangleF.Width));
            rect.SetHeight(UnitConverter.InchesToPoints((double)rectangleF.Height));
            layout.GetElements().Add(white);
            layout.GetElements().Add(rect);
            layout.GetElements().Add(fillOperator);
            // Horizontal arm, mirrored in the same way from DrawSwissCross's y + 0.11.
            rectangleF = new RectangleF(x + 0.06f, y + crossSize - 0.0466667f - 0.11f, 0.1566667f, 0.0466667f);
            rect = new BarcodeOffsets();
            rect.SetX(UnitConverter.InchesToPoints((double)rectangleF.X));
            rect.SetY(UnitConverter.InchesToPoints((double)rectangleF.Y));
            rect.SetWidth(UnitConverter.InchesToPoints((double)rectangleF.Width));
            rect.SetHeight(UnitConverter.InchesToPoints((double)rectangleF.Height));
            layout.GetElements().Add(rect);
            layout.GetElements().Add(fillOperator);
        }
    }

    /// <summary>
    /// Builds the EPS font key: the font name with every occurrence of resource string -1988563893
    /// removed, plus one suffix for bold, italic or bold italic. Returns an empty string for a null
    /// font.
    /// </summary>
    private string GetEpsFontName(Font font)
    {
        StringBuilder stringBuilder = new StringBuilder();
        if (font != null)
        {
            // -1988563893 is the same resource string used between numbers in the translation
            // elements.
            stringBuilder.Append(font.Name.Replace(ResourceStrings.GetString(-1988563893), string.Empty));
            // Bold takes one suffix; bold italic takes a different suffix, not two stacked ones.
            if (font.Bold)
                { stringBuilder.Append(ResourceStrings.GetString(-1988572715)); }
            // Italic alone takes its own suffix.
            if (font.Italic)
            {
                if (font.Bold)
                    { stringBuilder.Append(ResourceStrings.GetString(-1988572703)); }
                else
                    { stringBuilder.Append(ResourceStrings.GetString(-1988572686)); }
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds the font selection text: a slash, the font key and an operator string, then on a new
    /// line the size in points and a second operator string. Returns an empty string for a null
    /// font.
    /// </summary>
    private string GetEpsFontSelector(Font font, string fontKey)
    {
        StringBuilder stringBuilder = new StringBuilder();
        if (font != null)
        {
            // The key is written after a leading slash.
            stringBuilder.Append('/');
            stringBuilder.Append(fontKey);
            stringBuilder.Append(ResourceStrings.GetString(-1988572676));
            stringBuilder.Append(Environment.NewLine);
            // SizeInPoints converts from the font's own unit, so pixel-sized fonts still give
            // points.
            float fontSize = font.SizeInPoints;
            stringBuilder.Append(fontSize.ToString(CultureInfo.InvariantCulture));
            stringBuilder.Append(ResourceStrings.GetString(-1988572788));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Wraps text between resource delimiter strings for a show operation. When the text equals one
    /// of three particular resource strings, one of them being the usual opening delimiter, opening
    /// string -1988572739 is used instead; the closing string is the same in both cases.
    /// </summary>
    private string GetEpsShowText(string text)
    {
        // The comparison is on the whole text, so it only affects single items equal to one of
        // those strings.
        if (text == ResourceStrings.GetString(-1988572763) || text == ResourceStrings.GetString(-1988572755) || text == ResourceStrings.GetString(-1988572747))
        {
            return ResourceStrings.GetString(-1988572739) + text + ResourceStrings.GetString(-1988572854);
        }
        // The usual case: opening string -1988572763, the text, closing string -1988572854.
        return ResourceStrings.GetString(-1988572763) + text + ResourceStrings.GetString(-1988572854);
    }

    /// <summary>
    /// Makes one text element: the font selection, the position in points, an operator string and
    /// the wrapped text. On an exception it returns the TextHolder with no text set.
    /// </summary>
    private TextHolder CreateEpsText(string text, Font font, string fontKey, PointF location)
    {
        TextHolder result = new TextHolder();
        try
        {
            // location is in inches; points are 72 to the inch.
            double x = UnitConverter.InchesToPoints(location.X);
            double y = UnitConverter.InchesToPoints(location.Y);

            // Numbers use InvariantCulture so the separator is always a point.
            result.SetText(GetEpsFontSelector(font, fontKey) + Environment.NewLine + x.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988563893) + y.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572304) + Environment.NewLine + GetEpsShowText(text));
        }
        catch { }

        return result;
    }

    /// <summary>
    /// Computes a position for each character of text for EPS output, in y-up inches, stacking
    /// lines upward from location.Y. Justify, left, centre and right placement follow the
    /// alignment's name. Returns null for null or empty text.
    /// </summary>
    private List<PlacedText> LayoutCharacters(Graphics graphics, string text, Font font, PointF location, double width, Alignment alignment)
    {
        // AddEpsTextItems ignores a null list, so empty text adds nothing.
        if (string.IsNullOrEmpty(text))
            { return null; }

        // Lines split on the same resource separator and NewLine as DrawJustifiedText.
        string[] lines = text.Split(new string[]
        {
            ResourceStrings.GetString(-1988572174),
            Environment.NewLine
        }, StringSplitOptions.None);
        // The longest line sets the column count.
        int maxLength = 0;
        foreach (string line in lines)
            { maxLength = System.Math.Max(maxLength, line.Length); }

        // Shorter lines leave null entries of zero size at their ends.
        string[,] chars = new string[lines.Length, maxLength];
        SizeF[,] charSizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];
        SizeF charSize = SizeF.Empty;
        double lineWidth = 0.0;
        double freeWidth = 0.0;
        // Each line's characters are measured one at a time, and the spare width is turned into a
        // spacing value per line.
        for (int i = 0; i < lines.Length; i++)
        {
            // One box per character, from MeasureCharacters.
            List<RectangleF> boxes = MeasureCharacters(graphics, font, lines[i]);
            for (int j = 0; j < boxes.Count; j++)
            {
                string character = lines[i].Substring(j, 1);
                charSize = boxes[j].Size;
                lineWidth += (double)charSize.Width;
                chars[i, j] = character;
                charSizes[i, j] = charSize;
            }
            // Justify spreads the spare width between gaps, as DrawJustifiedText does.
            if (alignment == Alignment.BelowJustify || alignment == Alignment.AboveJustify)
            {
                freeWidth = width - lineWidth;
                if (lines[i].Length > 1)
                    { spacing[i] = freeWidth / (lines[i].Length - 1); }
                else
                    { spacing[i] = freeWidth / 2.0; }
            }
            else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572256)))
                { spacing[i] = 0.0; }
            else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572241)))
                { spacing[i] = (width - lineWidth) / 2.0; }
            else
                { spacing[i] = width - lineWidth; }
            // The width sum restarts for each line.
            lineWidth = 0.0;
        }

        // Items are collected in the order the lines are walked.
        List<PlacedText> result = new List<PlacedText>();
        double x = location.X;
        float y = 0f;
        // Pixel line height over page scale, turned into inches by the /96 step below.
        float lineHeight = font.GetHeight() / graphics.PageScale;
        List<RectangleF> lineBoxes = null;
        // Lines are walked from last to first because y grows upward in EPS: the last line sits at
        // location.Y and earlier lines stack above it.
        for (int i = lines.Length - 1; i >= 0; i--)
        {
            // For alignments ending in resource string -1988572278 a single-character line is
            // centred here and wider lines are spread in the loop below.
            if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
            {
                if (lines[i].Length == 1)
                    { x += spacing[i]; }
            }
            else
            {
                // Other alignments shift the whole line once by its spacing. Example: width 2.0
                // and line width 0.9 centred give a first character at location.X + 0.55.
                x += spacing[i];
                // The line is measured again for the per-character advance below.
                lineBoxes = MeasureCharacters(graphics, font, lines[i]);
            }
            // Every column up to the longest line adds an item, including empty cells of shorter
            // lines.
            for (int j = 0; j < chars.GetLength(1); j++)
            {
                // Each item stores its x and y; the character size is not kept.
                RectangleF charRect = new RectangleF(new PointF((float)x, location.Y + y), charSizes[i, j]);
                result.Add(new PlacedText(charRect.X, charRect.Y, chars[i, j]));
                // Justified stepping advances by width plus the line's gap, as in
                // DrawJustifiedText.
                if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                {
                    x += charSizes[i, j].Width;
                    x += spacing[i];
                }
                else if (lineBoxes != null && lineBoxes.Count > 0 && j < lineBoxes.Count)
                {
                    // Other alignments advance by the fresh measurement, with no gaps.
                    x += lineBoxes[j].Width;
                }
            }
            // The next line starts again at the left edge.
            x = location.X;
            // The pixel line height over 96 gives the step in inches.
            y += lineHeight / 96f;
        }

        return result;
    }

    /// <summary>
    /// EPS counterpart of DrawIsbt128Text, for linear Isbt128 only, in y-up inches. Unlike the
    /// Graphics version, the left margin is always added to the box position, frameOffset is added
    /// without the alignment test in two branches, and the box is written as four thin filled
    /// rectangles. Exceptions are swallowed.
    /// </summary>
    private void AddEpsIsbt128Text(ref BarcodeLayout layout, string fontKey, Graphics graphics, Font font, PointF location, SizeF area, ref BarcodeSettings settings, SizeF pageSize)
    {
        try
        {
            if (settings.Symbology() == Symbology.Isbt128)
            {
                // As in DrawIsbt128Text, alignment may be replaced below while CodeAlignment() is
                // read separately.
                Alignment alignment = settings.CodeAlignment();
                SizeF textSize = MeasureText(settings.label, graphics, font, SizeF.Empty);
                // The check-character table is indexed by the structure's enum value, as in
                // DrawIsbt128Text.
                bool hasCheck = Isbt128Encoder.hasCheckCharacter[(int)settings.Isbt128Structure()];
                string checkText = string.Empty;
                SizeF checkSize = SizeF.Empty;

                if (hasCheck)
                {
                    checkText = settings.label.Substring(settings.label.Length - 1, 1);
                    checkSize = MeasureText(checkText, graphics, font, SizeF.Empty);
                }

                // Same alignment swap for the Undefined location as in DrawIsbt128Text; otherwise
                // the whole label is written as laid-out characters.
                if (settings.Isbt128ExtraTextLocation() == Isbt128DataMatrixExtraTextLocation.Undefined)
                {
                    if (settings.CodeAlignment().ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                    {
                        if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                            { alignment = Alignment.AboveCenter; }
                        else
                            { alignment = Alignment.BelowCenter; }
                    }
                }
                else
                    { AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label, font, location, area.Width, settings.CodeAlignment()), font, fontKey); }

                // Box and pieces exist only for structures with a check character.
                if (hasCheck)
                {
                    // For the -1988572278 suffix the reference width becomes the full bar area
                    // plus one quiet zone when text spans it.
                    if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                        { textSize.Width = pageSize.Width + (float)(settings.UseQuietZoneForText() ? settings.frameOffset : 0d); }

                    // Only X varies by alignment; the rest is set after the branches.
                    RectangleF checkBox = RectangleF.Empty;
                    if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572278)))
                    {
                        checkBox.X = textSize.Width - checkSize.Width;
                        if (settings.CodeAlignment().ToString().StartsWith(ResourceStrings.GetString(-1988572198)))
                            { checkBox.X += (float)settings.frameOffset; }
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572268)))
                    {
                        // Right edge of the bar area, plus a quiet zone when spanning.
                        if (settings.UseQuietZoneForText())
                            { checkBox.X = pageSize.Width - checkSize.Width + (float)settings.frameOffset; }
                        else
                            { checkBox.X = pageSize.Width - checkSize.Width; }
                        // frameOffset is added for every alignment with this suffix, top or
                        // bottom.
                        checkBox.X += (float)settings.frameOffset;
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572256)))
                    {
                        // Left-aligned text ends at its measured width, shifted by frameOffset
                        // when it starts at the bars.
                        if (settings.UseQuietZoneForText())
                            { checkBox.X = textSize.Width - checkSize.Width; }
                        else
                            { checkBox.X = textSize.Width - checkSize.Width + (float)settings.frameOffset; }
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572241)))
                    {
                        // Centred text ends at half the free width plus its width; frameOffset is
                        // then added without a top test.
                        checkBox.X = (pageSize.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
                        checkBox.X += (float)settings.frameOffset;
                    }
                    // EPS has no translated origin, so the left margin is added here.
                    checkBox.X += (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.Margin().Left);
                    // The box shares its y-up baseline with location.
                    checkBox.Y = location.Y;
                    checkBox.Width = checkSize.Width;
                    checkBox.Height = checkSize.Height;

                    // With the Undefined location the three pieces are written right to left from
                    // the box, as in the Graphics version.
                    if (settings.Isbt128ExtraTextLocation() == Isbt128DataMatrixExtraTextLocation.Undefined)
                    {
                        // Check character at the box's corner.
                        layout.GetElements().Add(CreateEpsText(checkText, font, fontKey, checkBox.Location));
                        SizeF digitSize = MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty);
                        // Characters 16–17 form the flag; the label must be at least 18 characters
                        // long.
                        string flagText = settings.label.Substring(16, 2);
                        SizeF flagSize = MeasureText(flagText, graphics, font, SizeF.Empty);
                        // The flag box starts at the check box's y.
                        RectangleF flagRect = new RectangleF(new PointF(location.X, checkBox.Y), flagSize);
                        // The flag sits one sample-digit width left of the check box.
                        flagRect.X = checkBox.X - digitSize.Width - flagSize.Width;
                        // Even em sizes move the flag by 1/96 inch, as in DrawIsbt128Text.
                        float offset = font.Size % 2f == 0f ? 0.010416667f : 0f;
                        flagRect.Y += offset;

                        // The flag is written at the origin between two translation elements: the
                        // first moves to the flag's position, the second moves back by the same
                        // amounts negated, so later elements keep the page origin.
                        TextHolder moveToFlag = new TextHolder();
                        double value = UnitConverter.InchesToPoints((double)flagRect.X);
                        string flagX = value.ToString(CultureInfo.InvariantCulture);
                        // The y offset adds three quarters of the flag's height to flagRect.Y.
                        value = UnitConverter.InchesToPoints(flagRect.Y + flagSize.Height * 0.75f);
                        moveToFlag.SetText(flagX + ResourceStrings.GetString(-1988563893) + value.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572841));
                        layout.GetElements().Add(moveToFlag);
                        layout.GetElements().Add(CreateEpsText(flagText, font, fontKey, PointF.Empty));

                        // The return translation undoes the move exactly.
                        TextHolder moveBack = new TextHolder();
                        value = UnitConverter.InchesToPoints(-flagRect.X);
                        string backX = value.ToString(CultureInfo.InvariantCulture);
                        // Negated y, including the same three-quarter-height term.
                        value = UnitConverter.InchesToPoints(-flagRect.Y - flagSize.Height * 0.75f);
                        moveBack.SetText(ResourceStrings.GetString(-1988572813) + backX + ResourceStrings.GetString(-1988563893) + value.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988572335));
                        layout.GetElements().Add(moveBack);

                        // The first 16 characters are the main text.
                        string mainText = settings.label.Substring(0, 16);
                        SizeF mainSize = MeasureText(mainText, graphics, font, SizeF.Empty);
                        RectangleF mainRect = new RectangleF(new PointF(location.X, checkBox.Y), mainSize);
                        // As in the Graphics version, the -1988572256 suffix keeps the main text
                        // at location.X.
                        if (!alignment.ToString().EndsWith(ResourceStrings.GetString(-1988572256)))
                        {
                            mainRect.X = flagRect.X - digitSize.Width - mainSize.Width;
                        }
                        layout.GetElements().Add(CreateEpsText(mainText, font, fontKey, mainRect.Location));
                    }

                    // The box grows by 1/48 inch per side.
                    float inflate = 0.020833334f;
                    checkBox.Inflate(inflate, inflate);
                    // Then it moves down by 17.5 percent of its height, which in y-up space lowers
                    // it under the baseline-placed character.
                    checkBox.Y -= checkBox.Height * 0.175f;

                    // A local fill operator follows each of the four box edges.
                    TextHolder fillOperator = new TextHolder();
                    fillOperator.SetText(ResourceStrings.GetString(-1988572232));
                    // Left edge, 1/96 inch wide.
                    BarcodeOffsets line = new BarcodeOffsets();
                    line.SetX(UnitConverter.InchesToPoints(checkBox.X));
                    line.SetY(UnitConverter.InchesToPoints(checkBox.Y));
                    line.SetWidth(UnitConverter.InchesToPoints(0.010416666666666666));
                    line.SetHeight(UnitConverter.InchesToPoints(checkBox.Height));
                    layout.GetElements().Add(line);
                    layout.GetElements().Add(fillOperator);
                    // Bottom edge, 1/96 inch high.
                    line = new BarcodeOffsets();
                    line.SetX(UnitConverter.InchesToPoints(checkBox.X));
                    line.SetY(UnitConverter.InchesToPoints(checkBox.Y));
                    line.SetWidth(UnitConverter.InchesToPoints(checkBox.Width));
                    line.SetHeight(UnitConverter.InchesToPoints(0.010416666666666666));
                    layout.GetElements().Add(line);
                    layout.GetElements().Add(fillOperator);
                    // Top edge at y plus height.
                    line = new BarcodeOffsets();
                    line.SetX(UnitConverter.InchesToPoints(checkBox.X));
                    line.SetY(UnitConverter.InchesToPoints(checkBox.Y + checkBox.Height));
                    line.SetWidth(UnitConverter.InchesToPoints(checkBox.Width));
                    line.SetHeight(UnitConverter.InchesToPoints(0.010416666666666666));
                    layout.GetElements().Add(line);
                    layout.GetElements().Add(fillOperator);
                    // Right edge, ending at the box's right side.
                    line = new BarcodeOffsets();
                    line.SetX(UnitConverter.InchesToPoints(checkBox.X + checkBox.Width - 0.010416666666666666));
                    line.SetY(UnitConverter.InchesToPoints(checkBox.Y));
                    line.SetWidth(UnitConverter.InchesToPoints(0.010416666666666666));
                    line.SetHeight(UnitConverter.InchesToPoints(checkBox.Height));
                    layout.GetElements().Add(line);
                    layout.GetElements().Add(fillOperator);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// EPS counterpart of DrawEanUpcBottomText, with the same digit groups and markers placed in
    /// y-up inches offset by origin.X. Text is placed by baseline: the row drops by
    /// NarrowBarWidth() plus BottomMargin() below the bars, less one em, plus the baseline offset.
    /// Unlike the Graphics version, the composite offset is not applied to the supplement row.
    /// Exceptions are swallowed.
    /// </summary>
    private void AddEpsEanUpcBottomText(ref BarcodeLayout layout, string fontKey, Graphics graphics, Font font, ref BarcodeSettings settings, PointF origin, SizeF barcodeSize, SizeF totalSize, float scaleX, float scaleY, float offsetY)
    {
        try
        {
            // The em size in inches; 72 points per inch.
            float fontHeight = font.SizeInPoints / 72f;

            // The marker height is set for the box of the supplement-placed marker.
            SizeF markerSize = SizeF.Empty;
            if (settings.ShowLightMarginIndicator())
            {
                markerSize = MeasureText(ResourceStrings.GetString(-1988572166), graphics, font, SizeF.Empty);
            }

            // Example: total height 1.5, offsetY 0.3, a 1.0 in drop and a 9 pt font (0.125 in)
            // give 0.075 plus the baseline offset.
            float textY = totalSize.Height - offsetY - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() + settings.BottomMargin()) - fontHeight + GetTextBaselineOffset(graphics, font);
            PointF textLocation = new PointF(origin.X, textY);

            // Sample-digit height used for the digit boxes, as in the Graphics version.
            SizeF digitSize = MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty);
            SizeF textArea = new SizeF(0F, digitSize.Height);

            // EAN-8 family: two groups of four, with the same spans as DrawEanUpcBottomText
            // shifted by origin.X.
            if (settings.Symbology() == Symbology.Ean8 || settings.Symbology() == Symbology.Jan8 || settings.Symbology() == Symbology.EanVelocity || settings.Symbology() == Symbology.Ean8CCA || settings.Symbology() == Symbology.Ean8CCB)
            {
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(0, 4), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);

                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(4, 4), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);

                // With the indicator on, a leading marker goes in the left quiet zone and, with
                // automatic placement, a trailing one after the bars.
                if (settings.ShowLightMarginIndicator())
                {
                    // The left quiet zone starts frameOffset before the bars.
                    textLocation.X = origin.X - (float)settings.frameOffset;
                    textArea.Width = (float)settings.frameOffset;
                    AddEpsTextItems(ref layout, LayoutCharacters(graphics, ResourceStrings.GetString(-1988572286), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontKey);
                    if (settings.LightMarginPosition() == QuietZonePosition.Automatic)
                    {
                        textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                        textArea.Width = (float)settings.frameOffset;
                        AddEpsTextItems(ref layout, LayoutCharacters(graphics, ResourceStrings.GetString(-1988572166), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontKey);
                    }
                }
            }
            else if (settings.Symbology() == Symbology.Ean13 || settings.Symbology() == Symbology.Jan13 || settings.Symbology() == Symbology.Ean99 || settings.Symbology() == Symbology.Isbn || settings.Symbology() == Symbology.Ismn || settings.Symbology() == Symbology.Issn || settings.Symbology() == Symbology.Ean13CCA || settings.Symbology() == Symbology.Ean13CCB)
            {
                // EAN-13 family: leading digit in the left quiet zone, then two groups of six.
                textLocation.X = origin.X - (float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(1, 6), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(7, 6), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
                if (settings.ShowLightMarginIndicator() && settings.LightMarginPosition() == QuietZonePosition.Automatic)
                {
                    textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                    textArea.Width = (float)settings.frameOffset;
                    AddEpsTextItems(ref layout, LayoutCharacters(graphics, ResourceStrings.GetString(-1988572166), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontKey);
                }
            }
            else if (settings.Symbology() == Symbology.UpcA || settings.Symbology() == Symbology.UpcACCA || settings.Symbology() == Symbology.UpcACCB)
            {
                // UPC-A: 1 + 5 + 5 + 1 characters, the last in the right quiet zone.
                textLocation.X = origin.X - (float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetRowSpacing() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(1, 5), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetFontSize() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetFontSize()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(6, 5), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                textArea.Width = (float)settings.frameOffset;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(11, 1), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontKey);
            }
            else if (settings.Symbology() == Symbology.UpcE || settings.Symbology() == Symbology.UpcECCA || settings.Symbology() == Symbology.UpcECCB)
            {
                // UPC-E: 1 + 6 + 1 characters.
                textLocation.X = origin.X - (float)settings.frameOffset;
                textArea.Width = (float)settings.frameOffset;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetQuietZone() * scaleX;
                textArea.Width = (float)(settings.GetLayoutSettings().GetMagnification() - settings.GetLayoutSettings().GetQuietZone()) * scaleX;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(1, 6), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
                textLocation.X = origin.X + (float)settings.GetLayoutSettings().GetRowHeight() * scaleX;
                textArea.Width = (float)settings.frameOffset;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.label.Substring(7, 1), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontKey);
            }

            // The marker beside the supplement is raised to NarrowBarWidth() − TopMargin() below
            // the bars' top edge, measured from the total height.
            if (settings.ShowLightMarginIndicator() && settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                textLocation.X = origin.X + barcodeSize.Width;
                // The same baseline offset is added so the marker shares a baseline with the
                // supplement.
                textLocation.Y = totalSize.Height - offsetY - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + GetTextBaselineOffset(graphics, font);
                textArea.Width = (float)settings.frameOffset;
                textArea.Height = markerSize.Height;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, ResourceStrings.GetString(-1988572166), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontKey);
            }
            // The supplement is written for any non-automatic placement, as in the Graphics
            // version.
            if (settings.LightMarginPosition() != QuietZonePosition.Automatic)
            {
                SizeF supplementSize = MeasureText(settings.EanSupplementText(), graphics, font, SizeF.Empty);
                // It starts after GetRowHeight() plus the EanQuietZoneLeft() gap, scaled by scaleX
                // and shifted by origin.X.
                textLocation.X = origin.X + (float)(settings.GetLayoutSettings().GetRowHeight() + BarcodeHelpers.ToInches(settings.BarcodeUnit(), (double)settings.EanQuietZoneLeft())) * scaleX;
                textLocation.Y = totalSize.Height - offsetY - (float)BarcodeHelpers.ToInches(settings.BarcodeUnit(), settings.NarrowBarWidth() - settings.TopMargin()) + GetTextBaselineOffset(graphics, font);
                // The box runs to the bar area's right edge.
                textArea.Width = origin.X + barcodeSize.Width - textLocation.X;
                textArea.Height = supplementSize.Height;
                AddEpsTextItems(ref layout, LayoutCharacters(graphics, settings.EanSupplementText(), font, textLocation, textArea.Width, settings.CodeAlignment()), font, fontKey);
            }
        }
        catch { }
    }

    /// <summary>
    /// Adds one text element per placed character using the shared font and key; a null or empty
    /// list adds nothing.
    /// </summary>
    private void AddEpsTextItems(ref BarcodeLayout layout, List<PlacedText> items, Font font, string fontKey)
    {
        // LayoutCharacters returns null for empty text, which this test absorbs.
        if (items != null && items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
                { layout.GetElements().Add(CreateEpsText(items[i].GetLabel(), font, fontKey, new PointF(items[i].GetX(), items[i].GetY()))); }
        }
    }

    /// <summary>
    /// Returns one bounding box per character of text, each measured on its own in the Graphics
    /// page units, so kerning between neighbours is not included. The format is disposed in
    /// finally.
    /// </summary>
    private List<RectangleF> MeasureCharacters(Graphics graphics, Font font, string text)
    {
        // A typographic base keeps measurements in line with the drawing formats.
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        try
        {
            // MeasureTrailingSpaces gives a space its width rather than zero; FitBlackBox and
            // NoClip keep glyph overhangs in the measured area.
            stringFormat.FormatFlags = (StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip);
            List<RectangleF> list = new List<RectangleF>();
            int i = 0;
            // One call per character, so list order matches character order.
            while (i < text.Length)
            {
                // A single range covering the one-character string passed below.
                CharacterRange[] ranges = new CharacterRange[1];
                ranges[0] = new CharacterRange(0, 1);
                stringFormat.SetMeasurableCharacterRanges(ranges);
                // An empty layout rectangle leaves the measurement without bounds.
                Region[] regions = graphics.MeasureCharacterRanges(text.Substring(i, 1), font, RectangleF.Empty, stringFormat);
                for (int j = 0; j < regions.Length; j++)
                {
                    list.Add(regions[j].GetBounds(graphics));
                }
                i++;
            }
            // The count equals text.Length, since each call returns one region.
            return list;
        }
        finally
        {
            // Disposal runs even if a measurement throws.
            if (stringFormat != null)
                stringFormat.Dispose();
        }
    }

    /// <summary>
    /// Returns how much taller the measured sample line is than the em size in inches, used to move
    /// EPS text from box placement to baseline placement. Example: a 12 pt font is 0.1667 in; a
    /// sample height of 0.19 gives 0.023.
    /// </summary>
    private float GetTextBaselineOffset(Graphics graphics, Font font)
    {
        // The sample string is resource -1988559624, the same one used for digit heights.
        return MeasureText(ResourceStrings.GetString(-1988559624), graphics, font, SizeF.Empty).Height - font.SizeInPoints / 72f;
    }

    /// <summary>
    /// Draws the MaxiCode bullseye as three concentric rings with one fixed pen width, centred on a
    /// point derived from the fixed module grid rather than from barcodeSize.
    /// </summary>
    private void DrawMaxiCodeFinder(Graphics graphics, ref BarcodeSettings settings, PointF location, SizeF barcodeSize)
    {
        // Fixed module width and row height in inches.
        float moduleWidth = 0.03464567f;
        float rowHeight = 0.040157482f;
        // 0.5235987755982988 rad is 30 degrees, so slope is a quarter of the module width: about
        // 0.00866 in.
        float slope = moduleWidth / 2f * (float)System.Math.Sin(0.5235987755982988);
        // Straight side height of the hexagon: about 0.04016 − 0.01732 = 0.02283 in.
        float sideHeight = rowHeight - 2f * slope;
        // The centre is 8.5 rows plus 8 sides down: about 0.3413 + 0.1827 = 0.5240 in.
        float centerY = 8.5f * rowHeight + 8f * sideHeight;
        // And 14.5 modules across: about 0.5024 in.
        float centerX = 14.5f * moduleWidth;

        // Same bar brush as the modules, so an image brush also fills the rings.
        using (Brush brush = CreateBarBrush(graphics, settings))
        {
            // The ring pen width is fixed in inches.
            using (Pen pen = new Pen(brush, 0.026377954f))
            {
                // Inset keeps each stroke inside its circle's bounding square.
                pen.Alignment = PenAlignment.Inset;

                // Outer ring: a 0.3047 in square centred on the finder centre.
                PointF point = new PointF(location.X + centerX - 0.1523622f, location.Y + centerY - 0.1523622f);
                RectangleF rect = new RectangleF(point, new SizeF(0.3047244f, 0.3047244f));

                graphics.DrawEllipse(pen, rect);
                // Middle ring.
                point.X = location.X + centerX - 0.0996063f;
                point.Y = location.Y + centerY - 0.0996063f;
                rect = new RectangleF(point, new SizeF(0.1992126f, 0.1992126f));

                graphics.DrawEllipse(pen, rect);
                // Inner ring.
                point.X = location.X + centerX - 0.046456695f;
                point.Y = location.Y + centerY - 0.046456695f;
                rect = new RectangleF(point, new SizeF(0.09291339f, 0.09291339f));

                graphics.DrawEllipse(pen, rect);
            }
        }
    }

    /// <summary>
    /// Builds a flat-sided hexagon inside the cell, starting at the top point and going clockwise.
    /// The ShowLogo() flag switches to a smaller module with a small offset inside the cell.
    /// </summary>
    private void FillMaxiCodeHexagon(Graphics graphics, ref BarcodeSettings settings, RectangleF cell, Brush brush)
    {
        // Standard cell size in inches; ShowLogo() swaps in a smaller hexagon with small offsets
        // inside the cell.
        float moduleWidth = 0.03464567f;
        float rowHeight = 0.040157482f;
        float offsetX = 0f;
        float offsetY = 0f;
        // ShowLogo() changes only the hexagon size and offset, not the cell position.
        if (settings.ShowLogo())
        {
            moduleWidth = 0.029515749f;
            rowHeight = 0.0328084f;
            offsetX = 0.0032795276f;
            offsetY = 0.0032808399f;
        }
        // Same 30-degree slope as DrawMaxiCodeFinder.
        float slope = moduleWidth / 2f * (float)System.Math.Sin(0.5235987755982988);
        // Side plus two slopes equals the row height, so the hexagon fills the cell's height.
        // Example: 0.02283 + 2 × 0.00866 ≈ 0.04016 in.
        float sideHeight = rowHeight - 2f * slope;
        // Six vertices, in clockwise order.
        PointF[] points = new PointF[6];
        // Top point, centred across the module.
        points[0] = new PointF(cell.X + offsetX + moduleWidth / 2f, cell.Y + offsetY);
        points[1] = new PointF(cell.X + offsetX + moduleWidth, cell.Y + offsetY + slope);
        points[2] = new PointF(cell.X + offsetX + moduleWidth, cell.Y + offsetY + sideHeight + slope);
        points[3] = new PointF(cell.X + offsetX + moduleWidth / 2f, cell.Y + offsetY + sideHeight + 2f * slope);
        points[4] = new PointF(cell.X + offsetX, cell.Y + offsetY + sideHeight + slope);
        points[5] = new PointF(cell.X + offsetX, cell.Y + offsetY + slope);
        // FillPolygon closes the figure back to the top point.
        graphics.FillPolygon(brush, points);
    }

    /// <summary>
    /// Returns a brush for bars and extras: a tiled image decoded from the base64 string in
    /// LogoImagePath() when it is set, otherwise a solid ForeColor() brush. The caller disposes it.
    /// An invalid base64 string throws FormatException, which is not caught here.
    /// </summary>
    private Brush CreateBarBrush(Graphics graphics, BarcodeSettings settings)
    {
        // An empty or null LogoImagePath() selects the solid brush.
        if (!string.IsNullOrEmpty(settings.LogoImagePath()))
        {
            // WrapMode.Tile repeats the image over every filled area.
            TextureBrush textureBrush = new TextureBrush(Image.FromStream(new MemoryStream(Convert.FromBase64String(settings.LogoImagePath()))), WrapMode.Tile);
            // In inch page units, scaling by 1/DPI makes one image pixel cover one device pixel,
            // so the tile is not stretched to an inch per pixel.
            Matrix matrix = new Matrix(1f / graphics.DpiX, 0f, 0f, 1f / graphics.DpiY, 0f, 0f);
            textureBrush.Transform = matrix;
            return textureBrush;
        }
        else
            { return new SolidBrush(settings.ForeColor()); }
    }

    /// <summary>
    /// Draws the base64 image from LogoImageData() centred over the bar area, sized to LogoSize()
    /// percent of the bar width with its aspect ratio kept, and faded by LogoTransparency().
    /// </summary>
    private void DrawLogo(Graphics graphics, BarcodeSettings settings, SizeF barcodeSize)
    {
        // The image is disposed after drawing; invalid base64 throws FormatException, which this
        // method does not catch.
        using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(settings.LogoImageData()))))
        {
            // Example: a 2.0 in bar area with LogoSize() 25 gives a 0.5 in logo.
            float logoWidth = barcodeSize.Width * settings.LogoSize() / 100f;
            // The image's pixel size is read as 96 per inch. Example: a 200 px wide image is
            // 2.0833 in, so ratio 0.24.
            float ratio = logoWidth / (image.Width / 96f);
            // Example continued: a 100 px high image gives 1.0417 × 0.24 = 0.25 in.
            float logoHeight = image.Height / 96f * ratio;
            using (ImageAttributes imageAttributes = new ImageAttributes())
            {
                ColorMatrix colorMatrix = new ColorMatrix();
                // Matrix33 is the alpha multiplier, so LogoTransparency() is the opacity in percent.
                colorMatrix.Matrix33 = settings.LogoTransparency() / 100f;
                imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                graphics.TranslateTransform((barcodeSize.Width - logoWidth) / 2f, (barcodeSize.Height - logoHeight) / 2f);
                // The destination is built from the inch sizes times 96, truncated to int, with 2
                // added to the width; the whole source image is drawn through the alpha matrix.
                graphics.DrawImage(image, new Rectangle(0, 0, (int)(logoWidth * 96f) + 2, (int)(logoHeight * 96f)), 0f, 0f, image.Width, image.Height, GraphicsUnit.Inch, imageAttributes);
                // The opposite translation undoes the centring so later elements keep the bar
                // origin.
                graphics.TranslateTransform(-((barcodeSize.Width - logoWidth) / 2f), -((barcodeSize.Height - logoHeight) / 2f));
            }
        }
    }

    /// <summary>
    /// Draws the Swiss cross centred in the bar area: a square in the background colour, a
    /// bar-coloured square inset 0.02 in, then two background-coloured arms. Does nothing for a
    /// zero-size area.
    /// </summary>
    private void DrawSwissCross(Graphics graphics, SizeF barcodeSize, Color backColor, Color barColor)
    {
        if (barcodeSize.Width > 0F && barcodeSize.Height > 0F)
        {
            // A fully transparent BackColor() is replaced by white so the cross still shows.
            Color color = backColor.A == 0 ? Color.White : backColor;
            // Fixed square side in inches.
            float crossSize = 0.27559057f;
            // Example: a 1.5 in bar area gives x = (1.5 − 0.2756) / 2 ≈ 0.612.
            float x = (barcodeSize.Width - crossSize) / 2f;
            float y = (barcodeSize.Height - crossSize) / 2f;
            using (SolidBrush brush = new SolidBrush(color))
            {
                using (SolidBrush solidBrush = new SolidBrush(barColor))
                {
                    // Outer square in the background colour.
                    graphics.FillRectangle(brush, x, y, crossSize, crossSize);
                    // Inner square in the bar colour, 0.02 in inset on each side.
                    graphics.FillRectangle(solidBrush, x + 0.02f, y + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
                    // Vertical arm.
                    graphics.FillRectangle(brush, x + 0.113333f, y + 0.0566667f, 0.05f, 0.153333f);
                    // Horizontal arm, crossing the vertical one.
                    graphics.FillRectangle(brush, x + 0.06f, y + 0.11f, 0.1566667f, 0.0466667f);
                }
            }
        }
    }

    /// <summary>
    /// Fills a right triangle in the bar area's lower-right corner, one module in from both edges,
    /// with legs six modules long; the module size is the first bar's height.
    /// </summary>
    private void DrawDinSpecCorner(Graphics graphics, ref BarcodeSettings settings, Brush brush)
    {
        // Reads GetBars()[0], so the bar list must not be empty; DrawBarcode guards this.
        double moduleSize = settings.GetLayoutSettings().GetBars()[0].GetHeight();
        PointD barcodeSize = settings.GetLayoutSettings().GetBounds();
        PointF[] points = new PointF[3];
        // Example with module 0.02 and a 0.5 × 0.5 area: vertices (0.36, 0.48), (0.48, 0.48),
        // (0.48, 0.36). The natural bounds are used because this runs inside the bar scale
        // transform.
        points[0] = new PointF((float)(barcodeSize.GetX() - moduleSize * 7.0), (float)(barcodeSize.GetY() - moduleSize));
        points[1] = new PointF((float)(barcodeSize.GetX() - moduleSize), (float)(barcodeSize.GetY() - moduleSize));
        points[2] = new PointF((float)(barcodeSize.GetX() - moduleSize), (float)(barcodeSize.GetY() - moduleSize * 7.0));
        graphics.FillPolygon(brush, points);
    }

    /// <summary>
    /// EPS counterpart of DrawDinSpecCorner in y-up points: the same triangle, measured up from the
    /// bars' bottom edge and in from the right quiet zone's edge, followed by a fill.
    /// </summary>
    private void AddEpsDinSpecCorner(ref BarcodeSettings settings, SizeF barcodeSize, double top, ref BarcodeLayout layout, bool isCmyk, BarRectangle barColor)
    {
        if (barcodeSize.Width > 0F && barcodeSize.Height > 0F)
        {
            // The right reference includes the right quiet zone, width + frameOffset.
            float right = barcodeSize.Width + (float)settings.frameOffset;
            float bottom = (float)top - barcodeSize.Height;
            // Module size from the first bar's height, as in the Graphics version.
            double moduleSize = settings.GetLayoutSettings().GetBars()[0].GetHeight();
            PointD2[] points = new PointD2[3];
            // y is bottom plus one module, which mirrors the Graphics version's height minus one
            // module.
            points[0] = new PointD2(UnitConverter.InchesToPoints((double)right - moduleSize * 7.0), UnitConverter.InchesToPoints((double)bottom + moduleSize));
            points[1] = new PointD2(UnitConverter.InchesToPoints((double)right - moduleSize), UnitConverter.InchesToPoints((double)bottom + moduleSize));
            points[2] = new PointD2(UnitConverter.InchesToPoints((double)right - moduleSize), UnitConverter.InchesToPoints((double)bottom + moduleSize * 7.0));
            CoordinateList polygon = new CoordinateList();
            polygon.SetPoints(points);
            TextHolder fillOperator = new TextHolder();
            fillOperator.SetText(ResourceStrings.GetString(-1988572232));
            layout.GetElements().Add(barColor);
            layout.GetElements().Add(polygon);
            layout.GetElements().Add(fillOperator);
        }
    }

    /// <summary>
    /// Returns a new GraphicsPath that the caller owns: a plain rectangle for a radius of 0 or
    /// less, a capsule or circle when the radius reaches half the shorter side, and otherwise a
    /// rectangle with four quarter-circle corners.
    /// </summary>
    internal static GraphicsPath CreateRoundedRectPath(RectangleF bounds, float radius)
    {
        // A zero or negative radius gives square corners.
        if (radius <= 0f)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddRectangle(bounds);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }
        // At or beyond half the shorter side the straight ends vanish: two half circles joined by
        // straight sides, or a circle for a square.
        if (radius >= System.Math.Min(bounds.Width, bounds.Height) / 2.0)
        {
            GraphicsPath capsulePath = new GraphicsPath();
            try
            {
                // Wide bounds: half circles at the left and right ends. Example: 0.10 × 0.02 gives
                // 0.02 in arcs at x 0 and x 0.08.
                if (bounds.Width > bounds.Height)
                {
                    float diameter = bounds.Height;
                    RectangleF arcRect = new RectangleF(bounds.Location, new SizeF(diameter, diameter));
                    // From 90 to 270 degrees, with GDI+ angles running clockwise from the positive
                    // x axis, traces the left half circle.
                    capsulePath.AddArc(arcRect, 90f, 180f);
                    arcRect.X = bounds.Right - diameter;
                    // From 270 through 90 degrees traces the right half circle; the figure closes
                    // along the straight sides.
                    capsulePath.AddArc(arcRect, 270f, 180f);
                }
                else if (bounds.Width < bounds.Height)
                {
                    // Tall bounds: half circles at the top and bottom.
                    float diameter = bounds.Width;
                    RectangleF arcRect = new RectangleF(bounds.Location, new SizeF(diameter, diameter));
                    // The upper half circle, from 180 degrees through 270 to 360.
                    capsulePath.AddArc(arcRect, 180f, 180f);
                    arcRect.Y = bounds.Bottom - diameter;
                    capsulePath.AddArc(arcRect, 0f, 180f);
                }
                else
                {
                    // Equal sides give a circle.
                    capsulePath.AddEllipse(bounds);
                }
            }
            catch
            {
                // If an arc throws, an ellipse over the bounds is used instead.
                capsulePath.AddEllipse(bounds);
            }
            finally
            {
                capsulePath.CloseFigure();
            }
            return capsulePath;
        }

        // Each corner arc uses a square twice the radius wide.
        float cornerDiameter = radius * 2f;
        SizeF cornerSize = new SizeF(cornerDiameter, cornerDiameter);
        RectangleF cornerRect = new RectangleF(bounds.Location, cornerSize);
        GraphicsPath roundedPath = new GraphicsPath();
        // Top-left corner, from 180 to 270 degrees, first in the clockwise order.
        roundedPath.AddArc(cornerRect, 180f, 90f);
        cornerRect.X = bounds.Right - cornerDiameter;
        // Top-right corner; the straight top edge is added between the arcs.
        roundedPath.AddArc(cornerRect, 270f, 90f);
        cornerRect.Y = bounds.Bottom - cornerDiameter;
        roundedPath.AddArc(cornerRect, 0f, 90f);
        cornerRect.X = bounds.Left;
        roundedPath.AddArc(cornerRect, 90f, 90f);
        // CloseFigure adds the last straight edge back to the start.
        roundedPath.CloseFigure();
        return roundedPath;
    }

    /// <summary>
    /// Greedily joins touching equal rectangles: direction 1 extends a rectangle downward by one
    /// with the same left and width whose top equals its bottom; direction 2 extends rightward by
    /// one with the same top and height whose left equals its right. Any other direction joins
    /// nothing and returns a copy. Order matters: a rectangle only extends one that came before it
    /// in the list.
    /// </summary>
    private List<BarRectangle2> MergeBars(List<BarRectangle2> bars, byte direction)
    {
        // The bars are converted to DecimalRectangle, and the edge tests below compare these
        // values exactly.
        List<DecimalRectangle> source = new List<DecimalRectangle>();
        foreach (BarRectangle2 bar in bars)
        {
            source.Add(DecimalRectangle.FromBarElement(bar));
        }
        List<DecimalRectangle> merged = new List<DecimalRectangle>();

        // found records whether the current rectangle was taken into an existing one.
        bool found = false;
        int count = source.Count;
        for (int i = 0; i < count; i++)
        {
            DecimalRectangle current = source[i];
            found = false;
            int mergedCount = merged.Count;
            // Only rectangles already in the merged list are candidates, and the first match wins.
            for (int j = 0; j < mergedCount; j++)
            {
                DecimalRectangle existing = merged[j];

                if (direction == 1)
                {
                    // Example: (0,0,1,1), (0,1,1,1), (0,2,1,1) in that order become (0,0,1,3). In
                    // the order (0,1) then (0,0) they stay apart, because the first one's bottom,
                    // 2, does not equal the second one's top, 0.
                    if (current.GetLeft() == existing.GetLeft() && current.GetWidth() == existing.GetWidth() && existing.GetTop() + existing.GetHeight() == current.GetTop())
                    {
                        merged[j] = new DecimalRectangle(existing.GetLeft(), existing.GetTop(), existing.GetWidth(), existing.GetHeight() + current.GetHeight());
                        found = true;
                        break;
                    }
                }
                else if (direction == 2 && current.GetTop() == existing.GetTop() && current.GetHeight() == existing.GetHeight() && existing.GetLeft() + existing.GetWidth() == current.GetLeft())
                {
                    // A horizontal merge keeps the top and height and adds the widths.
                    merged[j] = new DecimalRectangle(existing.GetLeft(), existing.GetTop(), existing.GetWidth() + current.GetWidth(), existing.GetHeight());
                    found = true;
                    break;
                }
            }
            // A rectangle with no match becomes a new entry that later ones may extend.
            if (!found)
            {
                merged.Add(new DecimalRectangle(current.GetLeft(), current.GetTop(), current.GetWidth(), current.GetHeight()));
            }
        }
        // The merged rectangles are converted back to bar elements in merged-list order.
        List<BarRectangle2> result = new List<BarRectangle2>();
        foreach (DecimalRectangle rectangle in merged)
            { result.Add(DecimalRectangle.ToBarElement(rectangle)); }

        return result;
    }
}
