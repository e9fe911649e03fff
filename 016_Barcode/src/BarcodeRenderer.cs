/*
 * Renders a prepared barcode, held as a list of bar rectangles in the options' render state,
 * either onto a GDI+ Graphics surface in inch units or into a PostScript layout string.
 * DrawBarcode and MeasureBarcode apply the same rules for text bands: an optional caption and an
 * optional code text, reserved above or below the bars by an alignment-name prefix, with margins
 * added only when text is present. BuildEpsBarcode first calls MeasureBarcode for the total size,
 * then emits colour operators, rectangles, paths and per-character text elements, flipping y
 * because PostScript measures upward from the bottom. DrawBarcode and MeasureBarcode store their
 * options in currentBarcode, which MeasureText reads when asked to adjust for the scale factor, so
 * one of them must run before such a measurement. Symbology helpers add EAN/UPC digit groups, ISBT
 * 128 check boxes, MaxiCode hexagons and bullseye, QR art finders, ITF-14 marks, bearer bars and
 * corner marks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Text;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Besides its two fields the renderer keeps no state between calls, so one instance can be reused;
/// because each DrawBarcode or MeasureBarcode call overwrites currentBarcode and MeasureText reads
/// it, calls on one instance should not overlap.
/// </summary>
internal sealed class BarcodeRenderer
{
    /// <summary>
    /// When true, square-module 2D symbols outside the listed exceptions are drawn from merged runs
    /// of modules instead of one rectangle per module; both merge orders are tried and the one
    /// giving fewer rectangles wins.
    /// </summary>
    internal bool splitModuleRows;
    /// <summary>
    /// Holds the options of the latest DrawBarcode or MeasureBarcode call. MeasureText reads its
    /// ScaleFactor only when adjustForDpi is true; if it is still null at that point the resulting
    /// exception is caught there and the measurement comes back as SizeF.Empty.
    /// </summary>
    internal RenderOptions currentBarcode;

    /// <summary>
    /// Draws the symbol with its top-left quiet-zone corner at location. An empty size keeps the
    /// render state's natural size; any other size stretches the bars to it. Nothing is drawn for
    /// null options, an empty bar list or a null Graphics, and the caller's transform and page
    /// settings are restored at the end by EndContainer.
    /// </summary>
    public void DrawBarcode(RenderOptions options, Graphics g, PointF location, SizeF size)
    {
        // Stored before the null check, so even a call with null options resets the options that
        // MeasureText later reads.
        currentBarcode = options;
        if (options == null)
            return;
        if (options.GetRenderState().GetBars().Count <= 0 || g == null)
            return;

        // The caller's page scale is captured before the container starts and reapplied after
        // switching to inches, so every coordinate below is in inches while the caller's zoom
        // still applies.
        float pageScale = g.PageScale;
        GraphicsContainer container = g.BeginContainer();
        g.PageUnit = GraphicsUnit.Inch;
        g.PageScale = pageScale;

        SymbolSize symbolSize = options.GetRenderState().GetSize();
        float scaleX = 1f;
        float scaleY = 1f;
        // With a target size the horizontal and vertical stretch are computed separately. Example:
        // a 1.0 x 0.5 inch symbol drawn into 2.0 x 0.5 gives scaleX 2 and scaleY 1; the bars are
        // drawn later under a ScaleTransform, while symbolWidth and symbolHeight below take the
        // target size for text, logo and marks.
        if (size != SizeF.Empty)
        {
            scaleX = size.Width / (float)symbolSize.GetWidth();
            scaleY = size.Height / (float)symbolSize.GetHeight();
            symbolSize.SetWidth(size.Width);
            symbolSize.SetHeight(size.Height);
        }
        float symbolWidth = (float)symbolSize.GetWidth();
        float symbolHeight = (float)symbolSize.GetHeight();

        // Text is centred across the symbol width; when text may use the quiet zone, the bearer
        // offset widens the area so text can extend into it.
        SizeF textArea = SizeF.Empty;
        textArea.Width = (float)symbolSize.GetWidth();
        if (options.GetUseQuietZoneForText())
            textArea.Width += (float)options.BearerFrameOffset;

        SizeF textSize = SizeF.Empty;
        SizeF codeSize = SizeF.Empty;
        string codeText;

        using (Font codeFont = CreateTextFont(ref options))
        using (Font textFont = CreateCaptionFont(ref options))
        {
            // The caption is measured only when non-empty. An empty textSize is the flag used
            // everywhere below meaning no caption is drawn and no band is reserved for it.
            if (options.GetText() != null && options.GetText().Length > 0)
                textSize = MeasureText(options.GetText(), g, textFont, textArea, false);

            // A notice text with non-whitespace content replaces the encoded result as the
            // human-readable code text.
            if (options.GetNoticeText() != null && options.GetNoticeText().Trim() != string.Empty)
                codeText = options.GetNoticeText();
            else
                codeText = options.Result;

            // The code text is measured, and therefore drawn, only when GetAddChecksum returns
            // true; otherwise codeSize stays empty and the code text is skipped in every branch
            // below.
            if (options.GetAddChecksum() && codeText != null && codeText.Length > 0)
                codeSize = MeasureText(codeText, g, codeFont, textArea, false);

            // Quiet-zone left and top are converted from the options' unit to inches and applied
            // as one translation, so everything below is positioned relative to the symbol's own
            // top-left corner.
            PointF origin = location;
            origin.X += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left);
            origin.Y += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top);
            g.TranslateTransform(origin.X, origin.Y);

            // GDI+ rotation turns the content about the current origin, pushing it into negative
            // coordinates, so each angle is paired with a translation by the rotated extent.
            // MeasureBarcode returns sizes multiplied by the page scale, which is why each extent
            // is divided by pageScale again; the quiet-zone sum is subtracted because the origin
            // has already moved past the leading quiet zone.
            if (options.GetRotate() != Rotate.None)
            {
                SymbolSize rotatedSize = MeasureBarcode(options, pageScale, size);
                float offsetX = 0f;
                float offsetY = 0f;
                float angle = 0f;
                if (options.GetRotate() == Rotate.Degree90)
                {
                    // A 90 degree turn maps (x, y) to (-y, x), sending content into negative x by
                    // its height. Example: total height 1.2 inches with 0.1 inch quiet zones left
                    // and right gives a shift of 1.2 - 0.2 = 1.0 inch.
                    offsetX = (float)rotatedSize.GetHeight() / pageScale - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left + options.GetQuietzone().Right);
                    offsetY = 0f;
                    angle = 90f;
                }
                else if (options.GetRotate() == Rotate.Degree270)
                {
                    offsetX = 0f;
                    // A 270 degree turn maps (x, y) to (y, -x), so the content is shifted down by
                    // its measured width less the top and bottom quiet zones.
                    offsetY = (float)rotatedSize.GetWidth() / pageScale - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top + options.GetQuietzone().Bottom);
                    angle = 270f;
                }
                else if (options.GetRotate() == Rotate.Degree180)
                {
                    // A 180 degree turn flips both axes, so both width and height offsets are
                    // needed.
                    offsetX = (float)rotatedSize.GetWidth() / pageScale - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left + options.GetQuietzone().Right);
                    offsetY = (float)rotatedSize.GetHeight() / pageScale - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top + options.GetQuietzone().Bottom);
                    angle = 180f;
                }
                g.TranslateTransform(offsetX, offsetY);
                g.RotateTransform(angle);
            }

            // When text must stay inside the symbol it starts one bearer offset to the right; when
            // it may use the quiet zone it starts at the origin and its area grows by that offset
            // instead.
            float textExtraWidth = 0f;
            PointF textLocation = PointF.Empty;
            if (!options.GetUseQuietZoneForText())
                textLocation.X += (float)options.BearerFrameOffset;
            else
                textExtraWidth = (float)options.BearerFrameOffset;

            // Text drawn here is placed before the translation by offsetTop, so it occupies the
            // band reserved above the bars. Only alignments whose name starts with the prefix from
            // resource key -1709367960 are drawn in this pass; the other prefix is handled after
            // the bars.
            if (textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
            {
                DrawText(options.GetText(), g, textFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), options.GetTextForeColor(), options.GetTextAntiAlias(), options.GetTopAlignment(), options.GetTextRenderingHint());
            }
            // ISBT 128 text gets its check-character box, EAN/UPC text is laid out by
            // DrawEanUpcTextAbove, and every other symbology draws the code text as a single
            // string in the bar colour.
            if (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
            {
                if (options.GetSymbology() == Symbology.Isbt128 || options.GetSymbology() == Symbology.Isbt128DataMatrix)
                    DrawIsbt128Text(g, codeFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), ref options, new SizeF(symbolWidth, symbolHeight));
                else if (options.IsEanUpc)
                    DrawEanUpcTextAbove(g, codeFont, ref options, new SizeF(symbolWidth, symbolHeight), scaleX, scaleY);
                else
                    DrawText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
            }

            // Only one band height is reserved above the bars. With only a caption or only code
            // text, its height counts if its alignment has the prefix. With both, the code text
            // height is used when its alignment has the prefix, otherwise the caption height is
            // used; MeasureBarcode repeats the same rule so measured and drawn heights agree.
            float textHeight = 0f;
            if (textSize != SizeF.Empty && codeSize == SizeF.Empty)
            {
                if (options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                    textHeight += textSize.Height;
            }
            else if (textSize == SizeF.Empty && codeSize != SizeF.Empty)
            {
                if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                    textHeight += codeSize.Height;
            }
            else
            {
                if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                    textHeight += codeSize.Height;
                else
                    textHeight += textSize.Height;
            }

            // The top margin is added only when a band exists. Example: a 0.12 inch band plus a
            // 0.05 inch top margin moves the bars 0.17 inches down; with no band the margin is
            // ignored.
            float offsetTop = textHeight;
            if (textHeight > 0f)
                offsetTop += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetTopMargin());
            // This translation shifts the bars right by the bearer offset, so bearer frames and
            // ITF marks can later use the negative range left of x = 0.
            g.TranslateTransform((float)options.BearerFrameOffset, offsetTop);

            // Scaling comes after the translations so quiet zones, bands and bearer offsets keep
            // their sizes while only the bar coordinates are stretched.
            if (size != SizeF.Empty)
                g.ScaleTransform(scaleX, scaleY);

            // A logo placed at the bottom is drawn before the bars so the bars paint over it.
            if (!string.IsNullOrEmpty(options.GetLogoSource()) && options.GetLogoPosition() == LogoPosition.Bottom)
                DrawLogo(g, options, new SizeF(symbolWidth, symbolHeight));

            // One brush serves the bars, finder patterns and corner marks; it is a tiled texture
            // when a logo format image is set and a solid bar-colour brush otherwise.
            using (Brush barBrush = CreateBarBrush(g, options))
            {
                Symbology symbology = options.GetSymbology();
                ArtModuleShape moduleShape = options.GetArtModuleShape();
                ArtFinderShape finderShape = options.GetArtFinderShape();

                // Merging applies only to zebra art shapes on symbologies that pass
                // UsesSpecialLicense. Direction 1 joins modules stacked in the same column;
                // direction 2 joins modules side by side in the same row.
                bool mergeZebra = false;
                byte mergeDirection = 1;
                if (moduleShape == ArtModuleShape.ZebraHorizontal || moduleShape == ArtModuleShape.ZebraVertical)
                {
                    if (RenderOptions.UsesSpecialLicense(symbology))
                        mergeZebra = true;
                }
                if (moduleShape == ArtModuleShape.ZebraVertical)
                    mergeDirection = 1;
                if (moduleShape == ArtModuleShape.ZebraHorizontal)
                    mergeDirection = 2;

                // The first bar's width and height serve as the module size for QR finder
                // detection and drawing. The default branch cannot be reached here because an
                // empty list already returned at the start.
                BarRect firstBar = options.GetRenderState().GetBars().Count <= 0 ? default(BarRect) : options.GetRenderState().GetBars()[0];
                bool drawFinders = false;
                List<BarRect> bars;
                if (mergeZebra)
                {
                    bars = MergeModules(options.GetRenderState().GetBars(), mergeDirection);
                }
                else if (splitModuleRows && RenderOptions.UsesSpecialLicense(symbology) && moduleShape == ArtModuleShape.Square && finderShape == ArtFinderShape.Square
                    && symbology != Symbology.MaxiCode && symbology != Symbology.DotCode && symbology != Symbology.Pharmacode2D && symbology != Symbology.JABCode && symbology != Symbology.Ultracode)
                {
                    // Both merge orders are tried and the one giving fewer rectangles is kept.
                    // Example: a 2 x 2 block of dark modules merged vertically first gives two
                    // column bars, and the horizontal pass then joins them into a single
                    // rectangle.
                    List<BarRect> verticalFirst = MergeModules(MergeModules(options.GetRenderState().GetBars(), 1), 2);
                    List<BarRect> horizontalFirst = MergeModules(MergeModules(options.GetRenderState().GetBars(), 2), 1);
                    bars = verticalFirst.Count < horizontalFirst.Count ? verticalFirst : horizontalFirst;
                }
                else
                {
                    bars = options.GetRenderState().GetBars();
                }

                // The count is read from the chosen list, which after merging may be shorter than
                // the render state's bar list.
                int count = bars.Count;
                for (int i = 0; i < count; i++)
                {
                    BarRect bar = bars[i];
                    RectangleF rect = new RectangleF((float)bar.GetX(), (float)bar.GetY(), (float)bar.GetWidth(), (float)bar.GetHeight());

                    // MaxiCode cells become hexagons, and only dark cells are painted; every
                    // MaxiCode cell skips the rest of the loop.
                    if (symbology == Symbology.MaxiCode)
                    {
                        if (bar.IsDark())
                            DrawMaxiCodeHexagon(g, ref options, rect, barBrush);
                        continue;
                    }

                    // QR art mode skips modules inside the three finder corners and sets
                    // drawFinders so the finders are redrawn afterwards in the chosen finder
                    // shape; every other module is painted in the chosen module shape.
                    if ((moduleShape != ArtModuleShape.Square || finderShape != ArtFinderShape.Square) && symbology == Symbology.QRCode)
                    {
                        bool inFinder = false;
                        // A module lies in a finder zone when it falls within 8 modules of the
                        // top-left, top-right or bottom-left corner. Example: with 0.02 inch
                        // modules the zone is 0.16 inches, so a module ending at x = 0.14, y =
                        // 0.14 is skipped and one ending at 0.18 is drawn.
                        if (rect.Left + rect.Width < 8d * firstBar.GetWidth() && rect.Top + rect.Height < 8d * firstBar.GetHeight())
                            inFinder = true;
                        else if (rect.Left > symbolSize.GetWidth() - 8d * firstBar.GetWidth() && rect.Top + rect.Height < 8d * firstBar.GetHeight())
                            inFinder = true;
                        else if (rect.Left + rect.Width < 8d * firstBar.GetWidth() && rect.Top + rect.Height > symbolSize.GetHeight() - 8d * firstBar.GetHeight())
                            inFinder = true;

                        if (inFinder)
                        {
                            drawFinders = true;
                            continue;
                        }

                        // Every art shape below fills the module's rectangle; shapes not listed
                        // fall through to a plain rectangle.
                        if (moduleShape == ArtModuleShape.Circle)
                        {
                            g.FillEllipse(barBrush, rect);
                        }
                        else if (moduleShape == ArtModuleShape.Dot)
                        {
                            // Inflating by a negative 10 percent shrinks each side, leaving a dot
                            // 80 percent of the module: a 0.02 inch module becomes a 0.016 inch
                            // circle.
                            rect.Inflate(-rect.Width * 0.1f, -rect.Height * 0.1f);
                            g.FillEllipse(barBrush, rect);
                        }
                        else if (moduleShape == ArtModuleShape.RoundRect)
                        {
                            // The corner radius is 20 percent of the module width, so
                            // CreateRoundRectPath builds ordinary rounded corners rather than a
                            // capsule.
                            g.FillPath(barBrush, CreateRoundRectPath(rect, rect.Width * 0.2f));
                        }
                        else if (moduleShape == ArtModuleShape.Diamond)
                        {
                            // The diamond joins the midpoints of the four edges, so it touches
                            // each side of the module once.
                            GraphicsPath diamond = new GraphicsPath();
                            diamond.AddLine(new PointF(rect.Left + rect.Width / 2f, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2f));
                            diamond.AddLine(new PointF(rect.Right, rect.Top + rect.Height / 2f), new PointF(rect.Left + rect.Width / 2f, rect.Bottom));
                            diamond.AddLine(new PointF(rect.Left + rect.Width / 2f, rect.Bottom), new PointF(rect.Left, rect.Top + rect.Height / 2f));
                            diamond.CloseFigure();
                            g.FillPath(barBrush, diamond);
                        }
                        else if (moduleShape == ArtModuleShape.ZebraVertical || moduleShape == ArtModuleShape.ZebraHorizontal)
                        {
                            // Each (possibly merged) zebra run shrinks by 5 percent per side and
                            // gets a radius of half its shorter side, which CreateRoundRectPath
                            // turns into a capsule: a 0.02 x 0.10 run becomes a pill 0.018 wide
                            // and 0.09 tall.
                            rect.Inflate(-rect.Width * 0.05f, -rect.Height * 0.05f);
                            g.FillPath(barBrush, CreateRoundRectPath(rect, Math.Min(rect.Width, rect.Height) / 2f));
                        }
                        else
                        {
                            g.FillRectangle(barBrush, rect);
                        }
                        continue;
                    }

                    // DotCode draws dark modules only, as circles or squares depending on its
                    // module-shape option.
                    if (symbology == Symbology.DotCode)
                    {
                        if (bar.IsDark())
                        {
                            if (options.GetDotCodeModuleShape() == DotCodeModuleShape.Circle)
                                g.FillEllipse(barBrush, rect);
                            else
                                g.FillRectangle(barBrush, rect);
                        }
                    }
                    else if (symbology == Symbology.MICRE13B)
                    {
                        // MICR glyph outlines need high-quality smoothing; the previous mode is
                        // restored afterwards so later drawing keeps the caller's setting. Bar
                        // index i also indexes the code string, so the code must have at least as
                        // many characters as there are bars or the lookup throws, and DrawBarcode
                        // has no handler for it.
                        SmoothingMode previousMode = g.SmoothingMode;
                        if (g.SmoothingMode != SmoothingMode.HighQuality)
                            g.SmoothingMode = SmoothingMode.HighQuality;
                        MicreRenderer.DrawCharacter(g, barBrush, options.GetCode()[i], (float)bar.GetX(), (float)bar.GetY(), (float)bar.GetWidth(), (float)bar.GetHeight());
                        g.SmoothingMode = previousMode;
                    }
                    else if ((symbology == Symbology.Pharmacode2D && bar.GetColor() != 0) || symbology == Symbology.JABCode || symbology == Symbology.Ultracode)
                    {
                        using (SolidBrush colorBrush = new SolidBrush(Color.FromArgb(bar.GetColor())))
                        {
                            g.FillRectangle(colorBrush, rect);
                        }
                    }
                    else
                    {
                        g.FillRectangle(barBrush, rect);
                    }
                }

                // Finder frames use a pen one module wide with Inset alignment so the stroke stays
                // inside each 7-module box; centres are 3 x 3 modules inset by 2. Example with
                // 0.02 inch modules: a 0.14 inch frame and a 0.06 inch centre whose corner sits at
                // 0.04.
                if (drawFinders)
                {
                    float moduleWidth = (float)firstBar.GetWidth();
                    using (Pen finderPen = new Pen(barBrush, moduleWidth))
                    {
                        finderPen.Alignment = PenAlignment.Inset;
                        // The three frames sit at the top-left, top-right and bottom-left corners
                        // of the symbol.
                        DrawFinderFrame(g, finderPen, new RectangleF(0f, 0f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                        DrawFinderFrame(g, finderPen, new RectangleF(symbolWidth - moduleWidth * 7f, 0f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                        DrawFinderFrame(g, finderPen, new RectangleF(0f, symbolHeight - moduleWidth * 7f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                    }
                    FillFinderCenter(g, barBrush, new RectangleF(moduleWidth * 2f, moduleWidth * 2f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                    FillFinderCenter(g, barBrush, new RectangleF(symbolWidth - moduleWidth * 5f, moduleWidth * 2f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                    FillFinderCenter(g, barBrush, new RectangleF(moduleWidth * 2f, symbolHeight - moduleWidth * 5f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                }

                // The bullseye rings are drawn after the hexagons, over the symbol's centre.
                if (symbology == Symbology.MaxiCode)
                    DrawMaxiCodeBullseye(g, ref options, PointF.Empty, new SizeF(symbolWidth, symbolHeight));

                // A logo placed at the top is drawn after the bars so it covers them.
                if (!string.IsNullOrEmpty(options.GetLogoSource()) && options.GetLogoPosition() == LogoPosition.Top)
                    DrawLogo(g, options, new SizeF(symbolWidth, symbolHeight));

                if (symbology == Symbology.SwissQRCode)
                    DrawSwissCross(g, new SizeF(symbolWidth, symbolHeight), options.GetBackColor(), options.GetBarColor());

                if (symbology == Symbology.DINSpecQRCode || symbology == Symbology.DINSpecDataMatrix)
                    DrawDinSpecCorner(g, ref options, barBrush);

                if (options.IsValid)
                {
                    using (GraphicsPath watermarkPath = new GraphicsPath())
                    using (StringFormat watermarkFormat = new StringFormat(StringFormat.GenericTypographic))
                    {
                        watermarkFormat.Alignment = StringAlignment.Center;
                        watermarkFormat.LineAlignment = StringAlignment.Center;
                        watermarkPath.AddString(Encoding.UTF8.GetString(Resources.WatermarkText), SystemFonts.DefaultFont.FontFamily, (int)FontStyle.Bold, (float)(Math.Min(symbolSize.GetWidth(), symbolSize.GetHeight()) / 3d), new RectangleF(0f, 0f, symbolWidth, symbolHeight), watermarkFormat);
                        using (SolidBrush watermarkBrush = new SolidBrush(BarcodeUtils2.RandomColor()))
                        {
                            g.FillPath(watermarkBrush, watermarkPath);
                        }
                    }
                }
            }

            // Undoing the scale returns to unscaled inches, so text, bearer bars and ITF marks
            // below are not stretched.
            if (size != SizeF.Empty)
                g.ScaleTransform(1f / scaleX, 1f / scaleY);

            // The bearer-offset translation already applies, so x = 0 is the symbol's left edge;
            // text allowed into the quiet zone starts one bearer offset further left. y starts at
            // the bottom edge of the bars.
            textLocation.X = 0f;
            if (options.GetUseQuietZoneForText())
                textLocation.X -= (float)options.BearerFrameOffset;
            textLocation.Y = symbolHeight;

            // The bottom margin is added once when either text goes below, using the prefix from
            // resource key -1709367980 that marks the band under the bars.
            if ((textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                || (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980))))
            {
                textLocation.Y += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetBottomMargin());
            }

            if (textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
            {
                DrawText(options.GetText(), g, textFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), options.GetTextForeColor(), options.GetTextAntiAlias(), options.GetTopAlignment(), options.GetTextRenderingHint());
            }
            if (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
            {
                // Below the bars, ISBT 128 gets its check-character box; EAN/UPC with extended
                // guard bars gets digit groups between the guards unless a notice text replaces
                // them; everything else prints the code text as one string.
                if (options.GetSymbology() == Symbology.Isbt128 || options.GetSymbology() == Symbology.Isbt128DataMatrix)
                {
                    DrawIsbt128Text(g, codeFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), ref options, new SizeF(symbolWidth, symbolHeight));
                }
                else if (options.GetExtendedGuardBars() && options.IsEanUpc)
                {
                    if (options.GetNoticeText() != null && options.GetNoticeText().Trim() != string.Empty)
                        DrawText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                    else
                        DrawEanUpcTextBelow(g, codeFont, ref options, new SizeF(symbolWidth, symbolHeight), scaleX, scaleY);
                }
                else
                {
                    DrawText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + textExtraWidth, 0f), options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                }
            }

            // Bearer bars and ITF-14 marks come last, in unscaled inches and after the bearer
            // translation, so they frame the bars and text already drawn.
            if (options.HasBearerBars)
                DrawBearerBars(g, ref options, new SizeF(symbolWidth, symbolHeight));

            if (options.GetSymbology() == Symbology.Itf14)
                DrawItf14Hmarks(g, ref options, new SizeF(symbolWidth, symbolHeight));
        }

        // Ending the container restores the caller's transform, page unit and page scale.
        g.EndContainer(container);
    }

    /// <summary>
    /// Outlines one finder frame in the given shape; a shape other than the three listed draws
    /// nothing.
    /// </summary>
    private void DrawFinderFrame(Graphics g, Pen pen, RectangleF frame, ArtFinderShape shape)
    {
        if (shape == ArtFinderShape.Square)
            g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
        else if (shape == ArtFinderShape.Circle)
            g.DrawEllipse(pen, frame);
        else if (shape == ArtFinderShape.RoundRect)
            g.DrawPath(pen, CreateRoundRectPath(frame, frame.Width * 0.2f));
    }

    /// <summary>
    /// Fills a finder centre in the given shape; a shape other than the three listed draws nothing.
    /// </summary>
    private void FillFinderCenter(Graphics g, Brush brush, RectangleF center, ArtFinderShape shape)
    {
        if (shape == ArtFinderShape.Square)
            g.FillRectangle(brush, center.X, center.Y, center.Width, center.Height);
        else if (shape == ArtFinderShape.Circle)
            g.FillEllipse(brush, center);
        else if (shape == ArtFinderShape.RoundRect)
            g.FillPath(brush, CreateRoundRectPath(center, center.Width * 0.2f));
    }

    /// <summary>
    /// Returns the total footprint, multiplied by scale: symbol width plus twice the bearer offset
    /// plus left and right quiet zones, and symbol height plus top and bottom quiet zones, text
    /// bands and margins. Null options or an empty bar list return the default size. It also sets
    /// currentBarcode, so BuildEpsBarcode relies on it for later DPI-adjusted measurements.
    /// </summary>
    public SymbolSize MeasureBarcode(RenderOptions options, float scale, SizeF size)
    {
        currentBarcode = options;
        SymbolSize result = default(SymbolSize);
        if (options != null && options.GetRenderState().GetBars().Count > 0)
        {
            SymbolSize symbolSize = options.GetRenderState().GetSize();
            float scaleY = 1f;
            if (size != SizeF.Empty)
            {
                // Only the vertical stretch is kept, because it scales bar and guard heights when
                // the EAN/UPC overhang is computed; the width is replaced directly by the target
                // size.
                scaleY = size.Height / (float)symbolSize.GetHeight();
                symbolSize.SetWidth(size.Width);
                symbolSize.SetHeight(size.Height);
            }

            // Example: a 1.5 inch symbol, 0.1 inch bearer offset and 0.1 inch quiet zones each
            // side gives 1.5 + 0.2 + 0.2 = 1.9 inches, or 3.8 at scale 2.
            result.SetWidth(result.GetWidth() + (symbolSize.GetWidth() + options.BearerFrameOffset * 2d + BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left + options.GetQuietzone().Right)) * scale);
            result.SetHeight(result.GetHeight() + (symbolSize.GetHeight() + BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top + options.GetQuietzone().Bottom)) * scale);

            SizeF textArea = SizeF.Empty;
            textArea.Width = (float)symbolSize.GetWidth() * scale;
            if (options.GetUseQuietZoneForText())
                textArea.Width += (float)options.BearerFrameOffset * scale;

            SizeF textSize = SizeF.Empty;
            SizeF codeSize = SizeF.Empty;

            // A 1 x 1 bitmap supplies a Graphics for measuring only; it uses inch units and the
            // requested page scale so text sizes match what DrawBarcode would draw.
            using (Bitmap bitmap = CreateMeasureBitmap())
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font codeFont = CreateTextFont(ref options))
            using (Font textFont = CreateCaptionFont(ref options))
            {
                g.PageUnit = GraphicsUnit.Inch;
                g.PageScale = scale;

                if (options.GetText() != null && options.GetText().Length > 0)
                {
                    // Measuring with adjustForDpi divides the height by the ScaleFactor ratio that
                    // CreateTextFont and CreateCaptionFont multiplied the font by; the result is
                    // then multiplied by scale like every other dimension.
                    textSize = MeasureText(options.GetText(), g, textFont, textArea, true);
                    textSize.Height *= scale;
                    textSize.Width *= scale;
                }

                string codeText;
                if (options.GetNoticeText() != null && options.GetNoticeText().Trim() != string.Empty)
                    codeText = options.GetNoticeText();
                else
                    codeText = options.Result;

                if (options.GetAddChecksum() && codeText != null && codeText.Length > 0)
                {
                    codeSize = MeasureText(codeText, g, codeFont, textArea, true);
                    codeSize.Height *= scale;
                    codeSize.Width *= scale;
                }

                // The above-band rule matches DrawBarcode exactly, so the measured height is the
                // space DrawBarcode will use.
                float textHeight = 0f;
                if (textSize != SizeF.Empty && codeSize == SizeF.Empty)
                {
                    if (options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                        textHeight += textSize.Height;
                }
                else if (textSize == SizeF.Empty && codeSize != SizeF.Empty)
                {
                    if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                        textHeight += codeSize.Height;
                }
                else
                {
                    if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                        textHeight += codeSize.Height;
                    else
                        textHeight += textSize.Height;
                }

                // The top margin counts only when a band exists, mirroring the drawing code.
                result.SetHeight(result.GetHeight() + textHeight);
                if (textHeight > 0f)
                    result.SetHeight(result.GetHeight() + (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetTopMargin()) * scale);

                // The bottom margin is added once if either text sits below the bars.
                if ((textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                    || (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980))))
                {
                    result.SetHeight(result.GetHeight() + (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetBottomMargin()) * scale);
                }

                // The band below is the caption height if the caption goes below, possibly raised
                // to the code text height.
                textHeight = 0f;
                if (textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                    textHeight = textSize.Height;

                if (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                {
                    // EAN/UPC digits between extended guard bars hang partly beside the guards, so
                    // only the part of the text reaching below the guard bottom is added. Example
                    // at scale 1: bar height 0.8 inches plus a 0.15 inch sample text height gives
                    // 0.95; with guards 0.9 tall, 0.05 inches is added, and nothing if the guards
                    // reach lower than the text.
                    if (options.GetExtendedGuardBars() && options.IsEanUpc && (options.GetNoticeText() == null || options.GetNoticeText().Trim() == string.Empty))
                    {
                        double textBottom = (BarcodeUtils2.ToInches(options.GetUnit(), options.GetBarHeight()) * scaleY + MeasureText(ResourceStrings.Get(-1709364662), g, codeFont, SizeF.Empty, true).Height) * scale;
                        double guardBottom = BarcodeUtils2.ToInches(options.GetUnit(), options.GetGuardBarHeight()) * scaleY * scale;
                        if (textBottom > guardBottom)
                        {
                            if (textHeight > 0f)
                                textHeight = Math.Max(textHeight, (float)(textBottom - guardBottom));
                            else
                                textHeight += (float)(textBottom - guardBottom);
                        }
                    }
                    else
                    {
                        textHeight = Math.Max(textHeight, codeSize.Height);
                    }
                }

                // The total height is the sum of quiet zones, the symbol, the top band with its
                // margin, the bottom margin and the bottom band.
                result.SetHeight(result.GetHeight() + textHeight);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns a 1 x 1 bitmap whose Graphics is used for measuring only; the caller disposes it.
    /// </summary>
    private Bitmap CreateMeasureBitmap()
    {
        return new Bitmap(1, 1);
    }

    /// <summary>
    /// Builds the font for the human-readable code text. Any exception, such as the one the Font
    /// constructor throws for a size of zero or less, is swallowed and null is returned.
    /// MeasureText and DrawText catch the failures a null font causes, so the text simply
    /// disappears.
    /// </summary>
    internal Font CreateTextFont(ref RenderOptions options)
    {
        try
        {
            if (options != null)
            {
                FontStyle style = FontStyle.Regular;
                // Bold is assigned rather than combined because style is still Regular here; the
                // other flags are OR-ed onto it.
                if (options.GetFontBold())
                    style = FontStyle.Bold;
                if (options.GetFontItalic())
                    style |= FontStyle.Italic;
                if (options.GetFontUnderline())
                    style |= FontStyle.Underline;
                if (options.GetFontStrikeout())
                    style |= FontStyle.Strikeout;

                // A ScaleFactor above -1 enlarges the font by ScaleFactor / 96: 144 gives 1.5, so
                // 12 points become 18. A ScaleFactor of 0 produces a zero-size font, which makes
                // the constructor throw and this method return null.
                float dpiScale = 1f;
                if (options.ScaleFactor > -1f)
                    dpiScale = options.ScaleFactor / 96f;
                return new Font(options.GetFontName(), (float)options.GetFontSize() * dpiScale, style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Builds the font for the caption from GetText, taking its name, size and styles from the
    /// Notice font settings; the style and ScaleFactor rules match CreateTextFont.
    /// </summary>
    internal Font CreateCaptionFont(ref RenderOptions options)
    {
        try
        {
            if (options != null)
            {
                FontStyle style = FontStyle.Regular;
                if (options.GetNoticeFontBold())
                    style = FontStyle.Bold;
                if (options.GetNoticeFontItalic())
                    style |= FontStyle.Italic;
                if (options.GetNoticeFontUnderline())
                    style |= FontStyle.Underline;
                if (options.GetNoticeFontStrikeout())
                    style |= FontStyle.Strikeout;

                float dpiScale = 1f;
                if (options.ScaleFactor > -1f)
                    dpiScale = options.ScaleFactor / 96f;
                return new Font(options.GetNoticeFontName(), (float)options.GetNoticeFontSize() * dpiScale, style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Measures single-line text. GenericTypographic removes GDI+ padding, and NoWrap with
    /// character trimming keeps the text on one line within layoutArea. With adjustForDpi only the
    /// height is divided by ScaleFactor / 96; the width is returned as measured. Any failure,
    /// including a null font or a null currentBarcode, returns SizeF.Empty, which callers treat as
    /// no text.
    /// </summary>
    internal SizeF MeasureText(string text, Graphics g, Font font, SizeF layoutArea, bool adjustForDpi)
    {
        try
        {
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.Character;
                SizeF measured = g.MeasureString(text, font, layoutArea, format);
                float dpiScale = 1f;
                // Example: a height of 0.3 inches measured with ScaleFactor 192 becomes 0.3 / 2 =
                // 0.15.
                if (adjustForDpi && currentBarcode.ScaleFactor > -1f)
                    dpiScale = currentBarcode.ScaleFactor / 96f;
                measured.Height /= dpiScale;
                return measured;
            }
        }
        catch
        {
            return SizeF.Empty;
        }
    }

    /// <summary>
    /// Draws text into the area at location using the format for its alignment. A true antiAlias
    /// overrides the given rendering hint, and the hint chosen stays set on g after the call.
    /// Exceptions are swallowed so a text failure never stops the barcode from drawing.
    /// </summary>
    private void DrawText(string text, Graphics g, Font font, PointF location, SizeF area, Color color, bool antiAlias, Alignment alignment, TextRenderingHint renderingHint)
    {
        try
        {
            if (antiAlias)
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
            else
                g.TextRenderingHint = renderingHint;

            // Justified alignments bypass StringFormat and place each character individually.
            if (alignment == Alignment.AboveJustify || alignment == Alignment.BelowJustify)
            {
                DrawJustifiedText(g, text, font, location, area.Width, area.Height, color);
                return;
            }

            // A zero height is replaced by the measured text height, so the vertical centring of
            // the format puts the text just below location instead of centring it on the point.
            if (area.Height == 0f)
                area.Height = MeasureText(text, g, font, SizeF.Empty, false).Height;

            using (StringFormat format = CreateStringFormat(alignment))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, new RectangleF(location, area), format);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Spreads each line's characters evenly across width: the gap equals the free space divided by
    /// one less than the character count. Example: width 1.0 inch with five 0.1 inch characters
    /// leaves 0.5, so gaps are 0.125. A one-character line gets half the free space on each side,
    /// which centres it.
    /// </summary>
    private void DrawJustifiedText(Graphics g, string text, Font font, PointF location, double width, double height, Color color)
    {
        if (string.IsNullOrEmpty(text))
            return;

        // Lines split on a resource separator and on Environment.NewLine; StringSplitOptions.None
        // keeps empty lines so line positions stay stable.
        string[] lines = text.Split(new string[] { ResourceStrings.Get(-1709368000), Environment.NewLine }, StringSplitOptions.None);
        int maxLength = 0;
        for (int i = 0; i < lines.Length; i++)
            maxLength = Math.Max(maxLength, lines[i].Length);

        // The grids are sized by the longest line; shorter lines leave null strings and zero sizes
        // in their trailing columns.
        string[,] characters = new string[lines.Length, maxLength];
        SizeF[,] characterSizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];
        double lineWidth = 0d;

        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            for (int line = 0; line < lines.Length; line++)
            {
                // Each character is measured separately; lineWidth is their sum for this line and
                // is reset after the gap is computed.
                List<RectangleF> bounds = MeasureCharacters(g, font, lines[line]);
                for (int c = 0; c < bounds.Count; c++)
                {
                    SizeF characterSize = bounds[c].Size;
                    lineWidth += characterSize.Width;
                    characters[line, c] = lines[line].Substring(c, 1);
                    characterSizes[line, c] = characterSize;
                }
                // When the characters are wider than width the free space is negative and the gaps
                // overlap characters.
                double freeSpace = width - lineWidth;
                if (lines[line].Length > 1)
                    spacing[line] = freeSpace / (lines[line].Length - 1);
                else
                    spacing[line] = freeSpace / 2d;
                lineWidth = 0d;
            }

            double x = location.X;
            float lineOffset = 0f;
            // font.GetHeight() is divided by the page scale here and by 96 when advancing,
            // treating it as 96-per-inch units.
            float lineHeight = font.GetHeight() / g.PageScale;
            using (SolidBrush brush = new SolidBrush(color))
            {
                for (int line = 0; line < lines.Length; line++)
                {
                    // A one-character line is shifted right by its gap first, which centres it
                    // between the two half gaps.
                    if (lines[line].Length == 1)
                        x += spacing[line];

                    // Every column of the grid is visited, so the loop runs the longest line's
                    // length for every line.
                    for (int c = 0; c < characters.GetLength(1); c++)
                    {
                        RectangleF characterRect;
                        // A given height makes each character cell that tall, so text is centred
                        // vertically within it; otherwise the measured size is used.
                        if (height > 0d)
                            characterRect = new RectangleF(new PointF((float)x, location.Y + lineOffset), new SizeF(characterSizes[line, c].Width, (float)height));
                        else
                            characterRect = new RectangleF(new PointF((float)x, location.Y + lineOffset), characterSizes[line, c]);
                        // A zero width lets a slanted italic glyph extend beyond its measured box
                        // instead of being clipped to it.
                        if (font.Italic)
                            characterRect.Width = 0f;
                        g.DrawString(characters[line, c], font, brush, characterRect, format);
                        x += characterSizes[line, c].Width + spacing[line];
                    }
                    x = location.X;
                    // Each later line is placed one line height lower.
                    lineOffset += lineHeight / 96f;
                }
            }
        }
    }

    /// <summary>
    /// True for the eight EAN/UPC composite variants, whose render-state height includes the
    /// composite part stacked above the linear bars.
    /// </summary>
    private static bool IsCompositeEanUpc(Symbology symbology)
    {
        return symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB
            || symbology == Symbology.UpcACCA || symbology == Symbology.UpcACCB || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// Symbologies printed as two four-digit groups.
    /// </summary>
    private static bool IsEan8Family(Symbology symbology)
    {
        return symbology == Symbology.Ean8 || symbology == Symbology.Jan8 || symbology == Symbology.EanVelocity || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB;
    }

    /// <summary>
    /// Symbologies printed as a leading digit plus two six-digit groups, including the book, music
    /// and serial numbering variants.
    /// </summary>
    private static bool IsEan13Family(Symbology symbology)
    {
        return symbology == Symbology.Ean13 || symbology == Symbology.Jan13 || symbology == Symbology.Ean99 || symbology == Symbology.Isbn
            || symbology == Symbology.Ismn || symbology == Symbology.Issn || symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB;
    }

    /// <summary>
    /// Symbologies printed as a leading digit, two five-digit groups and a trailing digit.
    /// </summary>
    private static bool IsUpcAFamily(Symbology symbology)
    {
        return symbology == Symbology.UpcA || symbology == Symbology.UpcACCA || symbology == Symbology.UpcACCB;
    }

    /// <summary>
    /// Symbologies printed as a leading digit, one six-digit group and a trailing digit.
    /// </summary>
    private static bool IsUpcEFamily(Symbology symbology)
    {
        return symbology == Symbology.UpcE || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// Returns, in inches, the height the composite part adds above the linear symbol, or zero for
    /// other symbologies. Example: a 1.2 inch symbol with 0.8 inch bars and 0.9 inch extended
    /// guards, in inches, gives 1.2 - 0.9 = 0.3.
    /// </summary>
    private static double GetCompositeTextOffset(RenderOptions options)
    {
        if (!IsCompositeEanUpc(options.GetSymbology()))
            return 0d;
        double symbolHeight = options.GetRenderState().GetSize().GetHeight();
        double guardHeight = options.GetExtendedGuardBars() ? options.GetGuardBarHeight() : 0d;
        return symbolHeight - BarcodeUtils2.ToInches(options.GetUnit(), Math.Max(guardHeight, options.GetBarHeight()));
    }

    /// <summary>
    /// Places EAN/UPC digits below the bars in the gaps between guard patterns, using data-start
    /// and data-end positions from the render state. Those positions are in unscaled symbol
    /// coordinates while the text is drawn after the scale was undone, so each is multiplied by
    /// scaleX. Result must hold enough digits for the symbology's Substring calls; if not, the
    /// exception is caught and the remaining groups and supplement text are skipped.
    /// </summary>
    private void DrawEanUpcTextBelow(Graphics g, Font font, ref RenderOptions options, SizeF size, float scaleX, float scaleY)
    {
        try
        {
            Symbology symbology = options.GetSymbology();
            SizeF guardSize = SizeF.Empty;
            // The quiet-zone mark is measured only when marks are enabled; its height positions
            // the mark above a supplement.
            if (options.GetQuietZoneMark())
                guardSize = MeasureText(ResourceStrings.Get(-1709367992), g, font, SizeF.Empty, false);

            // For composites the bar height comes from the whole symbol height converted from
            // inches into the options' unit, minus any amount by which the guards exceed the bars.
            // Example in inches: symbol 1.2, guards 0.9, bars 0.8 gives 1.2 - 0.1 = 1.1.
            double barHeight = options.GetBarHeight();
            if (IsCompositeEanUpc(symbology))
            {
                SymbolSize symbolSize = options.GetRenderState().GetSize();
                barHeight = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, symbolSize.GetHeight(), options.GetUnit());
                if (options.GetExtendedGuardBars())
                {
                    if (options.GetGuardBarHeight() - options.GetBarHeight() > 0d)
                        barHeight = barHeight - (options.GetGuardBarHeight() - options.GetBarHeight());
                }
            }

            // Digits start one bottom margin below the (vertically scaled) bar height; x is set
            // for each group.
            PointF textLocation = new PointF(0f, (float)(BarcodeUtils2.ToInches(options.GetUnit(), barHeight) * scaleY + BarcodeUtils2.ToInches(options.GetUnit(), options.GetBottomMargin())));
            // A fixed sample string sets one text height for every group so all digits share a
            // baseline.
            SizeF sampleSize = MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false);
            SizeF textArea = new SizeF(0f, sampleSize.Height);

            // EAN-8 style: two groups of four, a left mark inside the left bearer area and, when
            // there is no supplement, a right mark after the symbol end.
            if (IsEan8Family(symbology))
            {
                textLocation.X = (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                DrawText(options.Result.Substring(0, 4), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                DrawText(options.Result.Substring(4, 4), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                if (options.GetQuietZoneMark())
                {
                    // The left mark occupies the strip one bearer offset wide to the left of the
                    // bars and is left-aligned inside it.
                    textLocation.X = -(float)options.BearerFrameOffset;
                    textArea.Width = (float)options.BearerFrameOffset;
                    DrawText(ResourceStrings.Get(-1709368016), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());
                    if (options.GetSupplement() == Supplement.None)
                    {
                        textLocation.X = (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                        textArea.Width = (float)options.BearerFrameOffset;
                        DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
                    }
                }
            }
            else if (IsEan13Family(symbology))
            {
                // EAN-13 style: the first digit sits left of the bars in the bearer strip, then
                // two groups of six between the guards, and a right mark when marks are on and
                // there is no supplement.
                textLocation.X = -(float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                DrawText(options.Result.Substring(0, 1), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                DrawText(options.Result.Substring(1, 6), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                DrawText(options.Result.Substring(7, 6), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                if (options.GetQuietZoneMark() && options.GetSupplement() == Supplement.None)
                {
                    textLocation.X = (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                    textArea.Width = (float)options.BearerFrameOffset;
                    DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
                }
            }
            else if (IsUpcAFamily(symbology))
            {
                // UPC-A style: a leading digit on the left, two groups of five, and the twelfth
                // digit right-aligned after the symbol end.
                textLocation.X = -(float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                DrawText(options.Result.Substring(0, 1), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                DrawText(options.Result.Substring(1, 5), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                DrawText(options.Result.Substring(6, 5), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                textArea.Width = (float)options.BearerFrameOffset;
                DrawText(options.Result.Substring(11, 1), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
            }
            else if (IsUpcEFamily(symbology))
            {
                // UPC-E style: a leading digit, one group of six spanning from the left data start
                // to the right data end, and the eighth digit after the symbol end.
                textLocation.X = -(float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                DrawText(options.Result.Substring(0, 1), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                DrawText(options.Result.Substring(1, 6), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
                textLocation.X = (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                textArea.Width = (float)options.BearerFrameOffset;
                DrawText(options.Result.Substring(7, 1), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
            }

            // Supplement text and marks are measured from the top of the linear part, so
            // composites push them down by the composite height.
            double compositeOffset = GetCompositeTextOffset(options);

            // With a supplement, the right mark moves past the supplement: its y is the supplement
            // top margin minus the top margin, in inches, plus the composite offset, less the
            // mark's height, so its bottom edge sits at the supplement's top.
            if (options.GetQuietZoneMark() && options.GetSupplement() != Supplement.None)
            {
                textLocation.X = size.Width;
                textLocation.Y = (float)(BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + compositeOffset) - guardSize.Height;
                textArea.Width = (float)options.BearerFrameOffset;
                textArea.Height = guardSize.Height;
                DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.AboveRight, options.GetTextRenderingHint());
            }
            if (options.GetSupplement() != Supplement.None)
            {
                // Supplement text sits above the supplement bars, starting one separation past the
                // symbol end and reaching the right edge; its bottom is aligned to the supplement
                // top the same way as the mark.
                SizeF supplementSize = MeasureText(options.GetSupplementCode(), g, font, SizeF.Empty, false);
                textLocation.X = (float)(options.GetRenderState().GetSymbolEnd() + BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementSeparation())) * scaleX;
                textLocation.Y = (float)(BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + compositeOffset) - supplementSize.Height;
                textArea.Width = size.Width - textLocation.X;
                textArea.Height = supplementSize.Height;
                DrawText(options.GetSupplementCode(), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Places EAN/UPC text in the band above the bars. DrawBarcode calls it before translating by
    /// the bearer offset and band height, so positions here add BearerFrameOffset themselves. The
    /// whole Result prints as one string across the symbol; quiet-zone marks and supplement text
    /// are placed separately. Exceptions are swallowed.
    /// </summary>
    private void DrawEanUpcTextAbove(Graphics g, Font font, ref RenderOptions options, SizeF size, float scaleX, float scaleY)
    {
        try
        {
            Symbology symbology = options.GetSymbology();
            SizeF guardSize = SizeF.Empty;
            if (options.GetQuietZoneMark())
                guardSize = MeasureText(ResourceStrings.Get(-1709367992), g, font, SizeF.Empty, false);

            PointF textLocation = PointF.Empty;
            SizeF sampleSize = MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false);
            SizeF textArea = new SizeF(0f, sampleSize.Height);
            // The string starts at the bars' left edge, one bearer offset from the origin, and
            // spans to the scaled symbol end.
            textLocation.X = (float)options.BearerFrameOffset;
            textArea.Width = (float)options.GetRenderState().GetSymbolEnd() * scaleX;
            DrawText(options.Result, g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());

            // In this pass x = 0 is already the left edge of the bearer strip, so the left mark
            // starts there.
            if (IsEan8Family(symbology))
            {
                if (options.GetQuietZoneMark())
                {
                    textLocation.X = 0f;
                    textArea.Width = (float)options.BearerFrameOffset;
                    DrawText(ResourceStrings.Get(-1709368016), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());
                    if (options.GetSupplement() == Supplement.None)
                    {
                        textLocation.X = (float)(options.GetRenderState().GetSymbolEnd() + options.BearerFrameOffset) * scaleX;
                        textArea.Width = (float)options.BearerFrameOffset;
                        DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
                    }
                }
            }
            else if (IsEan13Family(symbology) || symbology == Symbology.UpcA || symbology == Symbology.UpcE)
            {
                // The outer test admits UPC-A and UPC-E, but this condition gives a right mark
                // only to the EAN-13 family when marks are on and there is no supplement.
                if (symbology != Symbology.UpcA && symbology != Symbology.UpcE && options.GetQuietZoneMark() && options.GetSupplement() == Supplement.None)
                {
                    textLocation.X = (float)(options.GetRenderState().GetSymbolEnd() + options.BearerFrameOffset) * scaleX;
                    textArea.Width = (float)options.BearerFrameOffset;
                    DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowRight, options.GetTextRenderingHint());
                }
            }

            double compositeOffset = GetCompositeTextOffset(options);

            // Unlike the pass below the bars, this y is not reduced by the mark height, because
            // the text band above already lies outside the bar area.
            if (options.GetQuietZoneMark() && options.GetSupplement() != Supplement.None)
            {
                textLocation.X = size.Width + (float)options.BearerFrameOffset;
                textLocation.Y = (float)(BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + compositeOffset);
                textArea.Width = (float)options.BearerFrameOffset;
                textArea.Height = guardSize.Height;
                DrawText(ResourceStrings.Get(-1709367992), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.AboveRight, options.GetTextRenderingHint());
            }
            if (options.GetSupplement() != Supplement.None)
            {
                SizeF supplementSize = MeasureText(options.GetSupplementCode(), g, font, SizeF.Empty, false);
                // The supplement text starts one separation past the symbol end, shifted by the
                // bearer offset, and its width reaches the right edge of the bearer area.
                textLocation.X = (float)(options.GetRenderState().GetSymbolEnd() + BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementSeparation()) + options.BearerFrameOffset) * scaleX;
                textLocation.Y = (float)(BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + compositeOffset);
                textArea.Width = size.Width - textLocation.X + (float)options.BearerFrameOffset;
                textArea.Height = supplementSize.Height;
                DrawText(options.GetSupplementCode(), g, font, textLocation, textArea, options.GetForeColor(), options.GetTextAntiAlias(), options.GetBottomAlignment(), options.GetTextRenderingHint());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Draws ISBT 128 code text and, when the data structure calls for it, a boxed check character.
    /// The check character is Result's last character. For DS001 the full string is not drawn;
    /// instead the check character, two flag characters set vertically, and the first 16 characters
    /// are placed right to left. Other structures draw the whole Result first and then box the
    /// check character. Exceptions are swallowed.
    /// </summary>
    private void DrawIsbt128Text(Graphics g, Font font, PointF location, SizeF area, ref RenderOptions options, SizeF symbolArea)
    {
        try
        {
            if (options.GetSymbology() == Symbology.Isbt128 || options.GetSymbology() == Symbology.Isbt128DataMatrix)
            {
                Alignment alignment = options.GetBottomAlignment();
                SizeF codeSize = MeasureText(options.Result, g, font, SizeF.Empty, false);
                // The table is indexed by the data-structure enum value and says whether that
                // structure shows a boxed check character.
                bool showCheckCharacter = Isbt128Tables.ShowsCheckCharacter[(int)options.GetIsbt128DataStructure()];
                string checkCharacter = string.Empty;
                SizeF checkSize = SizeF.Empty;
                if (showCheckCharacter)
                {
                    checkCharacter = options.Result.Substring(options.Result.Length - 1, 1);
                    checkSize = MeasureText(checkCharacter, g, font, SizeF.Empty, false);
                }

                // DS001 turns alignments ending with the suffix from key -1709368008 into a
                // centred alignment, above or below chosen by the same prefix as in DrawBarcode.
                if (options.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                {
                    if (options.GetBottomAlignment().ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                    {
                        if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            alignment = Alignment.AboveCenter;
                        else
                            alignment = Alignment.BelowCenter;
                    }
                }
                else
                {
                    DrawText(options.Result, g, font, location, area, options.GetForeColor(), options.GetTextAntiAlias(), alignment, options.GetTextRenderingHint());
                }

                // The box's left edge is derived per alignment suffix so the box sits over the
                // last character of the text.
                if (showCheckCharacter)
                {
                    // For the first suffix the text spans the whole symbol area, plus the bearer
                    // offset when quiet-zone text is allowed, so the box lands at the right end.
                    if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                        codeSize.Width = symbolArea.Width + (float)(options.GetUseQuietZoneForText() ? options.BearerFrameOffset : 0d);

                    // A 1/96 inch pen outlines the check-character box.
                    using (Pen boxPen = new Pen(options.GetForeColor(), 0.010416667f))
                    {
                        RectangleF box = RectangleF.Empty;
                        if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                        {
                            // Example for this suffix: a 2.0 inch symbol with a 0.1 inch check
                            // character puts the box at 1.9, one bearer offset further right when
                            // the text is in the top band.
                            box.X = codeSize.Width - checkSize.Width;
                            if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                                box.X += (float)options.BearerFrameOffset;
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368026)))
                        {
                            // For this suffix the box ends at the symbol's right edge, extended by
                            // the bearer offset when quiet-zone text is allowed.
                            if (options.GetUseQuietZoneForText())
                                box.X = symbolArea.Width - checkSize.Width + (float)options.BearerFrameOffset;
                            else
                                box.X = symbolArea.Width - checkSize.Width;
                            if (alignment.ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                                box.X += (float)options.BearerFrameOffset;
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
                        {
                            // For this suffix the box ends at the measured end of the code text
                            // counted from the left.
                            if (options.GetUseQuietZoneForText())
                                box.X = codeSize.Width - checkSize.Width;
                            else
                                box.X = codeSize.Width - checkSize.Width + (float)options.BearerFrameOffset;
                            if (alignment == Alignment.BelowLeft)
                                box.X -= (float)options.BearerFrameOffset;
                        }
                        else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368035)))
                        {
                            // For this suffix the text is centred in the symbol, so the box ends
                            // where the centred text ends. Example: symbol 2.0, text 1.2, check
                            // character 0.1 gives (2.0 - 1.2) / 2 + 1.2 - 0.1 = 1.5.
                            box.X = (symbolArea.Width - codeSize.Width) / 2f + codeSize.Width - checkSize.Width;
                            if (alignment.ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                                box.X += (float)options.BearerFrameOffset;
                        }
                        box.Y = location.Y;
                        box.Width = checkSize.Width;
                        box.Height = checkSize.Height;

                        if (options.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                        {
                            // DS001 places the check character inside the box first, then the
                            // flags and donation number to its left.
                            DrawText(checkCharacter, g, font, box.Location, SizeF.Empty, options.GetForeColor(), options.GetTextAntiAlias(), Alignment.BelowLeft, options.GetTextRenderingHint());

                            SizeF sampleSize = MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false);
                            // Characters 16 and 17 of Result are the flag pair, so Result needs at
                            // least 18 characters; they sit left of the box, separated by one
                            // sample-string width.
                            string flagCharacters = options.Result.Substring(16, 2);
                            SizeF flagSize = MeasureText(flagCharacters, g, font, SizeF.Empty, false);
                            RectangleF flagRect = new RectangleF(location, flagSize);
                            flagRect.X = box.X - sampleSize.Width - flagSize.Width;
                            using (StringFormat verticalFormat = CreateStringFormat(Alignment.BelowCenter))
                            {
                                // The flag pair is drawn vertically within its rectangle.
                                verticalFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                                // Fonts with an even size get a 1/96 inch downward shift of the
                                // vertical flag text.
                                float nudge = font.Size % 2f == 0f ? 0.010416667f : 0f;
                                using (SolidBrush brush = new SolidBrush(options.GetForeColor()))
                                {
                                    flagRect.Y += nudge;
                                    g.DrawString(flagCharacters, font, brush, flagRect, verticalFormat);
                                }
                            }

                            // The first 16 characters go left of the flags with the same gap,
                            // except for the alignment suffix that keeps them at the starting
                            // location.
                            string donationNumber = options.Result.Substring(0, 16);
                            SizeF donationSize = MeasureText(donationNumber, g, font, SizeF.Empty, false);
                            RectangleF donationRect = new RectangleF(location, donationSize);
                            if (!alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
                                donationRect.X = flagRect.X - sampleSize.Width - donationSize.Width;
                            using (StringFormat leftFormat = CreateStringFormat(Alignment.BelowLeft))
                            using (SolidBrush brush = new SolidBrush(options.GetForeColor()))
                            {
                                g.DrawString(donationNumber, font, brush, donationRect, leftFormat);
                            }
                        }

                        // The box grows by 1/48 inch on every side before outlining so the frame
                        // clears the glyph.
                        float inflate = 0.020833334f;
                        box.Inflate(inflate, inflate);
                        g.DrawRectangle(boxPen, box.X, box.Y, box.Width, box.Height);
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds a single-line format centred vertically, with horizontal alignment taken from the
    /// alignment value; a value not listed keeps StringFormat's default near alignment. The caller
    /// disposes the result.
    /// </summary>
    private StringFormat CreateStringFormat(Alignment alignment)
    {
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.LineAlignment = StringAlignment.Center;
        switch (alignment)
        {
            case Alignment.AboveCenter:
            case Alignment.BelowCenter:
                format.Alignment = StringAlignment.Center;
                break;
            case Alignment.AboveLeft:
            case Alignment.AboveJustify:
            case Alignment.BelowLeft:
            case Alignment.BelowJustify:
                format.Alignment = StringAlignment.Near;
                break;
            case Alignment.AboveRight:
            case Alignment.BelowRight:
                format.Alignment = StringAlignment.Far;
                break;
        }
        format.FormatFlags = StringFormatFlags.NoWrap;
        format.Trimming = StringTrimming.Character;
        return format;
    }

    /// <summary>
    /// Draws bearer bars in the bar brush; nothing is drawn when the style is None or the width is
    /// zero or less.
    /// </summary>
    private void DrawBearerBars(Graphics g, ref RenderOptions options, SizeF size)
    {
        if (options.GetBearerBarStyle() != BearerBarStyle.None && options.GetBearerBarWidth() > 0d)
        {
            double barWidth = BarcodeUtils2.ToInches(options.GetUnit(), options.GetBearerBarWidth());
            // Pens stroke centred on their path, so the outline is inset by half the bar width to
            // keep the whole stroke inside the symbol's bounds.
            float halfWidth = (float)barWidth / 2f;
            using (Brush brush = CreateBarBrush(g, options))
            using (Pen pen = new Pen(brush, (float)barWidth))
            {
                if (options.GetBearerBarStyle() == BearerBarStyle.Frame)
                {
                    // Example: bar width 0.05, symbol 2.0 x 1.0, bearer offset 0.1 gives x -0.075,
                    // width 2.15, y 0.025, height 0.95, so the outer edges fall at -0.1 and 2.1
                    // horizontally and at 0 and 1.0 vertically.
                    RectangleF frame = new RectangleF(halfWidth - (float)options.BearerFrameOffset, halfWidth, (float)(size.Width + options.BearerFrameOffset * 2d - barWidth), (float)(size.Height - barWidth));
                    g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                }
                else if (options.GetBearerBarStyle() == BearerBarStyle.HorizontalRules)
                {
                    // Horizontal rules run along the top and bottom edges across both bearer
                    // strips, again inset by half the bar width.
                    g.DrawLine(pen, -(float)options.BearerFrameOffset, halfWidth, (float)(size.Width + options.BearerFrameOffset), halfWidth);
                    g.DrawLine(pen, -(float)options.BearerFrameOffset, (float)size.Height - halfWidth, (float)(size.Width + options.BearerFrameOffset), (float)size.Height - halfWidth);
                }
            }
        }
    }

    /// <summary>
    /// Draws ITF-14 marks: two vertical lines joined by a short horizontal bar, near the left
    /// and/or right edge of the bearer area, centred vertically. A mark whose enum value is zero is
    /// not drawn.
    /// </summary>
    private void DrawItf14Hmarks(Graphics g, ref RenderOptions options, SizeF size)
    {
        int leftMark = (int)options.GetItfLeftHmark();
        int rightMark = (int)options.GetItfRightHmark();
        if (leftMark != 0 || rightMark != 0)
        {
            // The constants equal 3 mm margin, 0.8 mm line width, 10 mm line height and 1 mm join
            // thickness, in inches. When snapping to device pixels each is rounded to the device's
            // horizontal resolution.
            float margin = 0.11811024f;
            if (options.GetSnapsToDevicePixels())
                margin = (float)BarcodeUtils2.SnapToResolution(margin, options.GetUnit(), g.DpiX);
            float lineWidth = 0.031496063f;
            if (options.GetSnapsToDevicePixels())
                lineWidth = (float)BarcodeUtils2.SnapToResolution(lineWidth, options.GetUnit(), g.DpiX);
            float lineHeight = 0.39370078f;
            if (options.GetSnapsToDevicePixels())
                lineHeight = (float)BarcodeUtils2.SnapToResolution(lineHeight, options.GetUnit(), g.DpiX);
            float joinHeight = 0.03937008f;
            if (options.GetSnapsToDevicePixels())
                joinHeight = (float)BarcodeUtils2.SnapToResolution(joinHeight, options.GetUnit(), g.DpiX);

            if (leftMark != 0)
            {
                // The enum value is divided by 10 and then by 25.4, giving inches from tenths of a
                // millimetre. Example: a value of 50 gives 5 mm, about 0.197 inches.
                float joinWidth = leftMark / 10f / 25.4f;
                if (options.GetSnapsToDevicePixels())
                    joinWidth = (float)BarcodeUtils2.SnapToResolution(joinWidth, options.GetUnit(), g.DpiX);
                using (Brush brush = CreateBarBrush(g, options))
                {
                    // Positions are measured from the left edge of the bearer strip. Example: a
                    // 1.0 inch symbol places the 0.394 inch line at y = 0.303.
                    RectangleF rect = new RectangleF(margin - (float)options.BearerFrameOffset, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(brush, rect);
                    rect = new RectangleF(margin + lineWidth - (float)options.BearerFrameOffset, (size.Height - joinHeight) / 2f, joinWidth, joinHeight);
                    g.FillRectangle(brush, rect);
                    rect = new RectangleF(margin + lineWidth + joinWidth - (float)options.BearerFrameOffset, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(brush, rect);
                }
            }
            if (rightMark != 0)
            {
                float joinWidth = rightMark / 10f / 25.4f;
                if (options.GetSnapsToDevicePixels())
                    joinWidth = (float)BarcodeUtils2.SnapToResolution(joinWidth, options.GetUnit(), g.DpiX);
                using (Brush brush = CreateBarBrush(g, options))
                {
                    // The right mark mirrors the left one, measured back from the right edge of
                    // the right bearer strip.
                    RectangleF rect = new RectangleF(size.Width + (float)options.BearerFrameOffset - margin - lineWidth * 2f - joinWidth, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(brush, rect);
                    rect = new RectangleF(size.Width + (float)options.BearerFrameOffset - margin - lineWidth - joinWidth, (size.Height - joinHeight) / 2f, joinWidth, joinHeight);
                    g.FillRectangle(brush, rect);
                    rect = new RectangleF(size.Width + (float)options.BearerFrameOffset - margin - lineWidth, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(brush, rect);
                }
            }
        }
    }

    /// <summary>
    /// The invariant culture keeps the period as the decimal separator in the PostScript text
    /// whatever the thread culture is.
    /// </summary>
    private static string ToInvariant(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    private static string ToInvariant(float value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Builds a colour operator from the RGB channels of a colour, each normalised by
    /// UnitConverter.NormalizeByte.
    /// </summary>
    private static EpsColorOperator CreateRgbColorOperator(ColorModel colorModel, Color color)
    {
        EpsColorOperator colorOperator = new EpsColorOperator();
        colorOperator.SetColorModel(colorModel);
        colorOperator.SetRedCyan(UnitConverter.NormalizeByte(color.R));
        colorOperator.SetGreenMagenta(UnitConverter.NormalizeByte(color.G));
        colorOperator.SetBlueYellow(UnitConverter.NormalizeByte(color.B));
        return colorOperator;
    }

    /// <summary>
    /// Builds a colour operator from stored CMYK values, including the black channel that RGB
    /// operators do not set.
    /// </summary>
    private static EpsColorOperator CreateCmykColorOperator(ColorModel colorModel, EpsCmykColor color)
    {
        EpsColorOperator colorOperator = new EpsColorOperator();
        colorOperator.SetColorModel(colorModel);
        colorOperator.SetRedCyan(color.Cyan);
        colorOperator.SetGreenMagenta(color.Magenta);
        colorOperator.SetBlueYellow(color.Yellow);
        colorOperator.SetBlack(color.Black);
        return colorOperator;
    }

    /// <summary>
    /// Converts an inch rectangle to points and appends it followed by the fill element, so each
    /// rectangle is filled in whatever colour was last emitted. Callers pass y measured upward from
    /// the bottom of the layout.
    /// </summary>
    private static void AddEpsRectangle(SymbolLayout layout, double x, double y, double width, double height, LayoutElement fillElement)
    {
        EpsRectangle rectangle = new EpsRectangle();
        rectangle.SetX(UnitConverter.InchesToPoints(x));
        rectangle.SetY(UnitConverter.InchesToPoints(y));
        rectangle.SetWidth(UnitConverter.InchesToPoints(width));
        rectangle.SetHeight(UnitConverter.InchesToPoints(height));
        layout.GetElements().Add(rectangle);
        layout.GetElements().Add(fillElement);
    }

    /// <summary>
    /// Returns the symbol as PostScript text, or an empty string for null options or an empty bar
    /// list. Null cmykColors selects RGB from the options' colours; otherwise every colour comes
    /// from cmykColors. A page size of zero in either dimension sizes the layout to the barcode;
    /// otherwise the barcode is centred on the given page. Elements are appended in painting order:
    /// rotation, background, border, translation, text, bars, symbology marks, text below, bearer
    /// bars and ITF marks.
    /// </summary>
    public string BuildEpsBarcode(RenderOptions options, SizeF size, EpsCmykBarcodeColors cmykColors, SizeF pageSize)
    {
        SymbolLayout layout = null;
        if (options != null && options.GetRenderState().GetBars().Count > 0)
        {
            ColorModel colorModel = cmykColors == null ? ColorModel.Rgb : ColorModel.Cmyk;
            // The border width is converted from the options' unit into points and stays 0 when no
            // border is set.
            double borderWidth = 0d;
            if (options.GetBorderWidth() > 0d)
                borderWidth = UnitConverter.InchesToPoints(BarcodeUtils2.ToInches(options.GetUnit(), options.GetBorderWidth()));

            double pageWidth = UnitConverter.InchesToPoints(pageSize.Width);
            double pageHeight = UnitConverter.InchesToPoints(pageSize.Height);
            bool autoSize = pageWidth == 0d || pageHeight == 0d;
            // Measuring at scale 1 gives the total size in inches; this call also sets
            // currentBarcode for later measurements.
            SymbolSize totalSize = MeasureBarcode(options, 1f, size);
            double offsetX = borderWidth;
            double offsetY = borderWidth;

            // For 90 and 270 degree rotation the layout's width and height are swapped so the
            // turned symbol fits.
            if (autoSize)
            {
                if (options.GetRotate() == Rotate.None || options.GetRotate() == Rotate.Degree180)
                    layout = new SymbolLayout(0d, 0d, UnitConverter.InchesToPoints(totalSize.GetWidth()) + borderWidth * 2d, UnitConverter.InchesToPoints(totalSize.GetHeight()) + borderWidth * 2d);
                else
                    layout = new SymbolLayout(0d, 0d, UnitConverter.InchesToPoints(totalSize.GetHeight()) + borderWidth * 2d, UnitConverter.InchesToPoints(totalSize.GetWidth()) + borderWidth * 2d);
            }
            else
            {
                if (options.GetRotate() == Rotate.None || options.GetRotate() == Rotate.Degree180)
                    layout = new SymbolLayout(0d, 0d, pageWidth, pageHeight);
                else
                    layout = new SymbolLayout(0d, 0d, pageHeight, pageWidth);
                // Centring uses the unrotated sizes. Example: a 288 point page, a 144 point
                // barcode and a 2 point border give (288 - 148) / 2 = 70 plus the border, so 72.
                offsetX += (pageWidth - (UnitConverter.InchesToPoints(totalSize.GetWidth()) + borderWidth * 2d)) / 2d;
                offsetY += (pageHeight - (UnitConverter.InchesToPoints(totalSize.GetHeight()) + borderWidth * 2d)) / 2d;
            }

            // One fill element is shared by every rectangle appended in this method.
            LayoutElement fillElement = new LayoutElement();
            fillElement.SetContent(ResourceStrings.Get(-1709368054));

            // The bitmap's Graphics is used only for measuring; nothing is drawn on it.
            using (Bitmap bitmap = CreateMeasureBitmap())
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // left and top accumulate inch offsets measured downward from the top, as in
                // DrawBarcode; every emitted y converts them by subtracting from the total height.
                float left = 0f;
                float top = 0f;
                g.PageUnit = GraphicsUnit.Inch;

                // Scaling matches DrawBarcode; the factors are applied to each bar's position and
                // size when it is emitted.
                SymbolSize symbolSize = options.GetRenderState().GetSize();
                float scaleX = 1f;
                float scaleY = 1f;
                if (size != SizeF.Empty)
                {
                    scaleX = size.Width / (float)symbolSize.GetWidth();
                    scaleY = size.Height / (float)symbolSize.GetHeight();
                    symbolSize.SetWidth(size.Width);
                    symbolSize.SetHeight(size.Height);
                }
                float symbolWidth = (float)symbolSize.GetWidth();
                float symbolHeight = (float)symbolSize.GetHeight();

                SizeF textArea = SizeF.Empty;
                textArea.Width = (float)symbolSize.GetWidth();
                if (options.GetUseQuietZoneForText())
                    textArea.Width += (float)options.BearerFrameOffset;

                SizeF textSize = SizeF.Empty;
                SizeF codeSize = SizeF.Empty;
                string codeText;

                using (Font codeFont = CreateTextFont(ref options))
                using (Font textFont = CreateCaptionFont(ref options))
                {
                    // Font names are derived once; each name used is recorded in the layout's
                    // text-line list only once.
                    string codeFontName = GetPostScriptFontName(codeFont);
                    string textFontName = GetPostScriptFontName(textFont);

                    if (options.GetText() != null && options.GetText().Length > 0)
                    {
                        textSize = MeasureText(options.GetText(), g, textFont, textArea, false);
                        if (!layout.GetTextLines().Contains(textFontName))
                            layout.GetTextLines().Add(textFontName);
                    }

                    if (options.GetNoticeText() != null && options.GetNoticeText().Trim() != string.Empty)
                        codeText = options.GetNoticeText();
                    else
                        codeText = options.Result;

                    if (options.GetAddChecksum() && codeText != null && codeText.Length > 0)
                    {
                        codeSize = MeasureText(codeText, g, codeFont, textArea, false);
                        if (!layout.GetTextLines().Contains(codeFontName))
                            layout.GetTextLines().Add(codeFontName);
                    }

                    PointF origin = PointF.Empty;
                    origin.X += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left);
                    origin.Y += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top);
                    left += origin.X;
                    top += origin.Y;

                    // PostScript's y axis runs upward, so rotation directions are mirrored against
                    // GDI+: a 90 degree request emits 270 and the reverse. The translation moves
                    // the turned content back by the page or measured extent.
                    if (options.GetRotate() != Rotate.None)
                    {
                        float translateX = 0f;
                        float translateY = 0f;
                        float angle = 0f;
                        if (options.GetRotate() == Rotate.Degree90)
                        {
                            if (autoSize)
                                translateX = (float)UnitConverter.InchesToPoints(-totalSize.GetWidth());
                            else
                                translateX = (float)(-pageWidth);
                            translateY = 0f;
                            angle = 270f;
                        }
                        else if (options.GetRotate() == Rotate.Degree270)
                        {
                            translateX = 0f;
                            if (autoSize)
                                translateY = (float)UnitConverter.InchesToPoints(-totalSize.GetHeight());
                            else
                                translateY = (float)(-pageHeight);
                            angle = 90f;
                        }
                        else if (options.GetRotate() == Rotate.Degree180)
                        {
                            if (autoSize)
                            {
                                translateX = (float)UnitConverter.InchesToPoints(-totalSize.GetWidth());
                                translateY = (float)UnitConverter.InchesToPoints(-totalSize.GetHeight());
                            }
                            else
                            {
                                translateX = (float)(-pageWidth);
                                translateY = (float)(-pageHeight);
                            }
                            angle = 180f;
                        }
                        LayoutElement rotation = new LayoutElement();
                        // The element holds the angle, then the translation pair, joined by
                        // resource fragments and a line break.
                        rotation.SetContent(ToInvariant(angle) + ResourceStrings.Get(-1709367819) + Environment.NewLine + ToInvariant(translateX) + ResourceStrings.Get(-1709360391) + ToInvariant(translateY) + ResourceStrings.Get(-1709367837));
                        layout.GetElements().Add(rotation);
                    }

                    // In RGB the background is filled unless the back colour equals
                    // Color.Transparent; in CMYK it depends on the TransparentBackground flag.
                    bool fillBackground;
                    if (colorModel == ColorModel.Rgb)
                    {
                        fillBackground = options.GetBackColor() != Color.Transparent;
                        if (fillBackground)
                            layout.GetElements().Add(CreateRgbColorOperator(colorModel, options.GetBackColor()));
                    }
                    else
                    {
                        fillBackground = !cmykColors.TransparentBackground;
                        if (fillBackground)
                            layout.GetElements().Add(CreateCmykColorOperator(colorModel, cmykColors.BackColor));
                    }
                    // The background rectangle covers the whole layout, including the border area.
                    if (fillBackground)
                    {
                        EpsRectangle background = new EpsRectangle();
                        background.SetX(0d);
                        background.SetY(0d);
                        background.SetWidth(layout.GetWidth());
                        background.SetHeight(layout.GetHeight());
                        layout.GetElements().Add(background);
                        layout.GetElements().Add(fillElement);
                    }

                    // The border is stroked in the border colour after the background so it lies
                    // on top.
                    if (borderWidth > 0d)
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetBorderColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.BorderColor));

                        StringBuilder border = new StringBuilder();
                        double width = layout.GetWidth();
                        double height = layout.GetHeight();
                        double radius = 0d;
                        if (options.GetBorderRadius() > 0d)
                        {
                            radius = UnitConverter.InchesToPoints(BarcodeUtils2.ToInches(options.GetUnit(), options.GetBorderRadius()));
                            // The radius is limited to half the shorter side. Example: a 100 x 60
                            // point layout with a 40 point radius is clamped to 30.
                            if (radius >= Math.Min(width, height) / 2d)
                                radius = Math.Min(width, height) / 2d;
                        }

                        // Square corners: the path starts half a border width inside the corner so
                        // the stroke lies inside the layout, then traces four relative sides
                        // shortened by one border width.
                        if (radius == 0d)
                        {
                            border.Append(ResourceStrings.Get(-1709367852)).Append(Environment.NewLine);
                            border.Append(ToInvariant(borderWidth / 2d)).Append(' ').Append(ToInvariant(borderWidth / 2d)).Append(ResourceStrings.Get(-1709367870)).Append(Environment.NewLine);
                            border.Append(ResourceStrings.Get(-1709367888)).Append(ToInvariant(height - borderWidth)).Append(ResourceStrings.Get(-1709367879)).Append(Environment.NewLine);
                            border.Append(ToInvariant(width - borderWidth)).Append(ResourceStrings.Get(-1709367896)).Append(Environment.NewLine);
                            border.Append(ResourceStrings.Get(-1709367888)).Append(ToInvariant(-height + borderWidth)).Append(ResourceStrings.Get(-1709367879)).Append(Environment.NewLine);
                            border.Append(ToInvariant(-width + borderWidth)).Append(ResourceStrings.Get(-1709367896)).Append(Environment.NewLine);
                            border.Append(ResourceStrings.Get(-1709367911)).Append(Environment.NewLine);
                            border.Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709367927)).Append(Environment.NewLine);
                            border.Append(ResourceStrings.Get(-1709368195));
                        }
                        else
                        {
                            // The edge flags record which straight sides survive once the radius
                            // reaches half the shorter side.
                            bool hasLeftEdge = true;
                            bool hasRightEdge = true;
                            bool hasTopEdge = true;
                            bool hasBottomEdge = true;
                            // This test repeats the clamping condition with the unclamped radius,
                            // so it is true exactly when the radius was clamped.
                            if (UnitConverter.InchesToPoints(BarcodeUtils2.ToInches(options.GetUnit(), options.GetBorderRadius())) >= Math.Min(width, height) / 2d)
                            {
                                if (width == height)
                                {
                                    hasLeftEdge = false;
                                    hasRightEdge = false;
                                    hasTopEdge = false;
                                    hasBottomEdge = false;
                                }
                                else if (width > height)
                                {
                                    hasLeftEdge = hasRightEdge = false;
                                }
                                else
                                {
                                    hasTopEdge = hasBottomEdge = false;
                                }
                            }

                            double halfBorder = borderWidth / 2d;
                            // Square layout at full radius: a single circle centred on the layout,
                            // its radius reduced by half the border so the stroke stays inside.
                            if (!hasLeftEdge && !hasRightEdge && !hasTopEdge && !hasBottomEdge)
                            {
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width / 2d)).Append(' ').Append(ToInvariant(height / 2d)).Append(' ').Append(ToInvariant(radius - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368231)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245));
                            }
                            else if (hasLeftEdge && hasRightEdge && !hasTopEdge && !hasBottomEdge)
                            {
                                // Taller than wide: semicircles at the top and bottom ends,
                                // centred half a width in from each end, and left and right
                                // straight sides height minus twice the radius long.
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width / 2d)).Append(' ').Append(ToInvariant(width / 2d)).Append(' ').Append(ToInvariant(radius - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368282)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width / 2d)).Append(' ').Append(ToInvariant(height - width / 2d)).Append(' ').Append(ToInvariant(radius - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368294)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(halfBorder)).Append(' ').Append(ToInvariant(radius)).Append(ResourceStrings.Get(-1709367870));
                                border.Append(ResourceStrings.Get(-1709368308)).Append(ToInvariant(height - radius * 2d)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width - halfBorder)).Append(' ').Append(ToInvariant(radius)).Append(ResourceStrings.Get(-1709367870));
                                border.Append(ResourceStrings.Get(-1709368308)).Append(ToInvariant(height - radius * 2d)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245));
                            }
                            else if (!hasLeftEdge && !hasRightEdge && hasTopEdge && hasBottomEdge)
                            {
                                // Wider than tall: semicircles at the left and right ends and
                                // straight top and bottom sides width minus twice the radius long.
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(height / 2d)).Append(' ').Append(ToInvariant(height / 2d)).Append(' ').Append(ToInvariant(radius - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368090)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width - height / 2d)).Append(' ').Append(ToInvariant(height / 2d)).Append(' ').Append(ToInvariant(radius - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368103)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(radius)).Append(' ').Append(ToInvariant(halfBorder));
                                border.Append(ResourceStrings.Get(-1709368116)).Append(ToInvariant(width - radius * 2d)).Append(ResourceStrings.Get(-1709368308)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                border.Append(Environment.NewLine);
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(radius)).Append(' ').Append(ToInvariant(height - halfBorder));
                                border.Append(ResourceStrings.Get(-1709368116)).Append(ToInvariant(width - radius * 2d)).Append(ResourceStrings.Get(-1709368308)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245));
                            }
                            else
                            {
                                // Every edge flag is still true in this branch, so four corner
                                // arcs and four sides are drawn; the arc radius is half the
                                // clamped radius and each centre sits at that radius plus half the
                                // border. Example: radius 8 and border 2 give arcs of radius 4
                                // centred 5 points in.
                                radius /= 2d;
                                double inset = radius + halfBorder;
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(radius));
                                border.Append(ResourceStrings.Get(-1709368133)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                if (hasLeftEdge)
                                {
                                    border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(halfBorder)).Append(' ').Append(ToInvariant(inset)).Append(ResourceStrings.Get(-1709367870));
                                    border.Append(ResourceStrings.Get(-1709368308)).Append(ToInvariant(height - (radius * 2d + borderWidth))).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                }
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(height - inset)).Append(' ').Append(ToInvariant(radius));
                                border.Append(ResourceStrings.Get(-1709368145)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                if (hasBottomEdge)
                                {
                                    border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(halfBorder));
                                    border.Append(ResourceStrings.Get(-1709368116)).Append(ToInvariant(width - (radius * 2d + borderWidth))).Append(ResourceStrings.Get(-1709368308)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                }
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width - inset)).Append(' ').Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(radius));
                                border.Append(ResourceStrings.Get(-1709368190)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                if (hasRightEdge)
                                {
                                    border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width - halfBorder)).Append(' ').Append(ToInvariant(inset)).Append(ResourceStrings.Get(-1709367870));
                                    border.Append(ResourceStrings.Get(-1709368308)).Append(ToInvariant(height - (radius * 2d + borderWidth))).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245)).Append(Environment.NewLine);
                                }
                                border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(width - inset)).Append(' ').Append(ToInvariant(height - inset)).Append(' ').Append(ToInvariant(radius));
                                border.Append(ResourceStrings.Get(-1709367434)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245));
                                if (hasTopEdge)
                                {
                                    border.Append(Environment.NewLine);
                                    border.Append(ResourceStrings.Get(-1709368214)).Append(ToInvariant(inset)).Append(' ').Append(ToInvariant(height - halfBorder));
                                    border.Append(ResourceStrings.Get(-1709368116)).Append(ToInvariant(width - (radius * 2d + borderWidth))).Append(ResourceStrings.Get(-1709368308)).Append(ResourceStrings.Get(-1709368074)).Append(ToInvariant(borderWidth)).Append(ResourceStrings.Get(-1709368245));
                                }
                            }
                        }

                        LayoutElement borderElement = new LayoutElement();
                        borderElement.SetContent(border.ToString());
                        layout.GetElements().Add(borderElement);
                    }

                    // The centring and border translation is emitted after the background and
                    // border, which use the layout origin, so only the symbol content is shifted.
                    if (offsetX != 0d || offsetY != 0d)
                    {
                        LayoutElement translation = new LayoutElement();
                        translation.SetContent(ToInvariant(offsetX) + ResourceStrings.Get(-1709360391) + ToInvariant(offsetY) + ResourceStrings.Get(-1709367837));
                        layout.GetElements().Add(translation);
                    }

                    // Same text start rule as DrawBarcode: inside the symbol by one bearer offset,
                    // or from the origin with a wider area.
                    float textExtraWidth = 0f;
                    PointF textLocation = PointF.Empty;
                    if (!options.GetUseQuietZoneForText())
                        textLocation.X += (float)options.BearerFrameOffset;
                    else
                        textExtraWidth = (float)options.BearerFrameOffset;

                    if (textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetTextForeColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.TextForeColor));
                        // The caption's baseline y is the total height minus the top offset and
                        // the font's em height less the extra measured height, turning the
                        // top-down position into PostScript's upward y.
                        float textDescent = textFont.SizeInPoints / 72f - GetTextExtraHeight(g, textFont);
                        AddCharacterElements(ref layout, LayoutCharacters(g, options.GetText(), textFont, new PointF(left + textLocation.X, (float)(totalSize.GetHeight() - (top + textDescent))), textArea.Width + textExtraWidth, options.GetTopAlignment()), textFont, textFontName);
                    }
                    if (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetForeColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.ForeColor));
                        float codeDescent = codeFont.SizeInPoints / 72f - GetTextExtraHeight(g, codeFont);
                        // Only the linear ISBT 128 symbology gets the boxed layout here; other
                        // symbologies get per-character text elements.
                        if (options.GetSymbology() == Symbology.Isbt128)
                            AddEpsIsbt128Text(ref layout, codeFontName, g, codeFont, new PointF(left + textLocation.X, (float)(totalSize.GetHeight() - (top + codeDescent))), new SizeF(textArea.Width + textExtraWidth, textArea.Height), ref options, new SizeF(symbolWidth, symbolHeight));
                        else
                            AddCharacterElements(ref layout, LayoutCharacters(g, codeText, codeFont, new PointF(left + textLocation.X, (float)(totalSize.GetHeight() - (top + codeDescent))), textArea.Width + textExtraWidth, options.GetBottomAlignment()), codeFont, codeFontName);
                    }

                    // The band height rule matches DrawBarcode and MeasureBarcode so the bars
                    // start where the measured size expects.
                    float textHeight = 0f;
                    if (textSize != SizeF.Empty && codeSize == SizeF.Empty)
                    {
                        if (options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            textHeight += textSize.Height;
                    }
                    else if (textSize == SizeF.Empty && codeSize != SizeF.Empty)
                    {
                        if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            textHeight += codeSize.Height;
                    }
                    else
                    {
                        if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            textHeight += codeSize.Height;
                        else
                            textHeight += textSize.Height;
                    }

                    float offsetTop = textHeight;
                    if (textHeight > 0f)
                        offsetTop += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetTopMargin());
                    // These updates mirror DrawBarcode's translation by the bearer offset and the
                    // band height.
                    left += (float)options.BearerFrameOffset;
                    top += offsetTop;

                    EpsColorOperator barColor = colorModel == ColorModel.Rgb
                        ? CreateRgbColorOperator(colorModel, options.GetBarColor())
                        : CreateCmykColorOperator(colorModel, cmykColors.BarColor);
                    layout.GetElements().Add(barColor);
                    // currentColor tracks the last colour emitted so dark modules only re-emit the
                    // bar colour after a coloured module changed it.
                    EpsColorOperator currentColor = barColor;

                    int count = options.GetRenderState().GetBars().Count;
                    for (int i = 0; i < count; i++)
                    {
                        BarRect bar = options.GetRenderState().GetBars()[i];
                        // Each bar's position and size are multiplied by the stretch factors
                        // before any coordinate is emitted.
                        bar.SetX(bar.GetX() * scaleX);
                        bar.SetY(bar.GetY() * scaleY);
                        bar.SetWidth(bar.GetWidth() * scaleX);
                        bar.SetHeight(bar.GetHeight() * scaleY);

                        // A non-zero bar colour is converted to an operator, via
                        // EpsCmykColor.FromRGB in CMYK mode, and emitted when it differs from the
                        // current one.
                        if (bar.GetColor() != 0)
                        {
                            EpsColorOperator moduleColor;
                            Color color = Color.FromArgb(bar.GetColor());
                            if (colorModel == ColorModel.Rgb)
                                moduleColor = CreateRgbColorOperator(colorModel, color);
                            else
                                moduleColor = CreateCmykColorOperator(colorModel, EpsCmykColor.FromRGB(color.R, color.G, color.B));
                            if (moduleColor != currentColor)
                            {
                                layout.GetElements().Add(moduleColor);
                                currentColor = moduleColor;
                            }
                        }
                        else if (bar.IsDark() && barColor != currentColor)
                        {
                            layout.GetElements().Add(barColor);
                            currentColor = barColor;
                        }

                        // MaxiCode dark cells become hexagon elements; SetWidth and SetHeight
                        // receive the position in points and the two offset setters receive the
                        // cell size.
                        if (options.GetSymbology() == Symbology.MaxiCode)
                        {
                            if (bar.IsDark())
                            {
                                HexagonShape hexagon = new HexagonShape(options);
                                hexagon.SetWidth(UnitConverter.InchesToPoints(left + bar.GetX()));
                                hexagon.SetHeight(UnitConverter.InchesToPoints(totalSize.GetHeight() - top - bar.GetY() - bar.GetHeight()));
                                hexagon.SetOffsetX(UnitConverter.InchesToPoints(bar.GetWidth()));
                                hexagon.SetOffsetY(UnitConverter.InchesToPoints(bar.GetHeight()));
                                layout.GetElements().Add(hexagon);
                                layout.GetElements().Add(fillElement);
                            }
                        }
                        else if (options.GetSymbology() == Symbology.DotCode && options.GetDotCodeModuleShape() == DotCodeModuleShape.Circle)
                        {
                            if (bar.IsDark())
                            {
                                PositionedRectangle dot = new PositionedRectangle();
                                dot.SetWidth(UnitConverter.InchesToPoints(left + bar.GetX()));
                                dot.SetHeight(UnitConverter.InchesToPoints(totalSize.GetHeight() - top - bar.GetY() - bar.GetHeight()));
                                dot.SetHeight2(UnitConverter.InchesToPoints(bar.GetWidth()));
                                dot.SetWidth2(UnitConverter.InchesToPoints(bar.GetHeight()));
                                layout.GetElements().Add(dot);
                                layout.GetElements().Add(fillElement);
                            }
                        }
                        else if (bar.GetColor() != 0 || bar.IsDark())
                        {
                            // Light modules produce nothing and let the background show. Example:
                            // total height 1.5, top 0.3, bar y 0.1 and height 0.5 put the
                            // rectangle's bottom 0.6 inches above the layout bottom.
                            AddEpsRectangle(layout, left + bar.GetX(), totalSize.GetHeight() - top - bar.GetY() - bar.GetHeight(), bar.GetWidth(), bar.GetHeight(), fillElement);
                        }
                    }

                    // The bullseye is placed at the symbol's top-left corner in upward
                    // coordinates.
                    if (options.GetSymbology() == Symbology.MaxiCode)
                    {
                        EpsBullseye bullseye = new EpsBullseye();
                        bullseye.SetX(UnitConverter.InchesToPoints(left));
                        bullseye.SetY(UnitConverter.InchesToPoints(totalSize.GetHeight() - top));
                        layout.GetElements().Add(bullseye);
                    }
                    // The cross and corner mark receive the y of the symbol's top edge in upward
                    // coordinates.
                    if (options.GetSymbology() == Symbology.SwissQRCode)
                        AddEpsSwissCross(ref options, new SizeF(symbolWidth, symbolHeight), totalSize.GetHeight() - top, ref layout, cmykColors != null, barColor);
                    if (options.GetSymbology() == Symbology.DINSpecQRCode || options.GetSymbology() == Symbology.DINSpecDataMatrix)
                        AddEpsDinSpecCorner(ref options, new SizeF(symbolWidth, symbolHeight), totalSize.GetHeight() - top, ref layout, cmykColors != null, barColor);

                    // Text below the bars starts at the symbol's bottom edge, shifted left by the
                    // bearer offset when quiet-zone text is allowed, as in DrawBarcode.
                    textLocation.X = 0f;
                    if (options.GetUseQuietZoneForText())
                        textLocation.X -= (float)options.BearerFrameOffset;
                    textLocation.Y = symbolHeight;

                    if ((textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                        || (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980))))
                    {
                        textLocation.Y += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetBottomMargin());
                    }

                    if (textSize != SizeF.Empty && options.GetTopAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetTextForeColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.TextForeColor));
                        float textDescent = textFont.SizeInPoints / 72f - GetTextExtraHeight(g, textFont);
                        // The y subtracts the top offset, the position below the bars, the em
                        // height term and the top quiet zone from the total height, then adds back
                        // the bottom quiet zone.
                        AddCharacterElements(ref layout, LayoutCharacters(g, options.GetText(), textFont, new PointF(left + textLocation.X, (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Bottom) + (float)(totalSize.GetHeight() - (top + textLocation.Y + textDescent + BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Top)))), textArea.Width + textExtraWidth, options.GetTopAlignment()), textFont, textFontName);
                    }
                    if (codeSize != SizeF.Empty && options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367980)))
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetForeColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.ForeColor));
                        float codeDescent = codeFont.SizeInPoints / 72f - GetTextExtraHeight(g, codeFont);
                        PointF codeLocation = new PointF(left + textLocation.X, (float)(totalSize.GetHeight() - (top + textLocation.Y + codeDescent)));
                        if (options.GetSymbology() == Symbology.Isbt128)
                        {
                            AddEpsIsbt128Text(ref layout, codeFontName, g, codeFont, codeLocation, new SizeF(textArea.Width + textExtraWidth, textArea.Height), ref options, new SizeF(symbolWidth, symbolHeight));
                        }
                        else if (options.GetExtendedGuardBars() && options.IsEanUpc)
                        {
                            // A notice text replaces the EAN/UPC digit groups even when extended
                            // guard bars are on.
                            if (options.GetNoticeText() != null && options.GetNoticeText().Trim() != string.Empty)
                                AddCharacterElements(ref layout, LayoutCharacters(g, codeText, codeFont, codeLocation, textArea.Width + textExtraWidth, options.GetBottomAlignment()), codeFont, codeFontName);
                            else
                                AddEpsEanUpcText(ref layout, codeFontName, g, codeFont, ref options, new PointF(left, (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Bottom)), new SizeF(symbolWidth, symbolHeight), new SizeF((float)totalSize.GetWidth(), (float)totalSize.GetHeight()), scaleX, scaleY, top);
                        }
                        else
                        {
                            AddCharacterElements(ref layout, LayoutCharacters(g, codeText, codeFont, codeLocation, textArea.Width + textExtraWidth, options.GetBottomAlignment()), codeFont, codeFontName);
                        }
                    }

                    // The bar colour is emitted again because text drawn above set a different
                    // current colour.
                    if (options.HasBearerBars)
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetBarColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.BarColor));
                        AddEpsBearerBars(ref options, new SizeF(symbolWidth, symbolHeight), totalSize.GetHeight() - top, ref layout);
                    }
                    if (options.GetSymbology() == Symbology.Itf14)
                    {
                        layout.GetElements().Add(colorModel == ColorModel.Rgb
                            ? CreateRgbColorOperator(colorModel, options.GetBarColor())
                            : CreateCmykColorOperator(colorModel, cmykColors.BarColor));
                        AddEpsItf14Hmarks(ref options, new SizeF(symbolWidth, symbolHeight), totalSize.GetHeight() - top, ref layout);
                    }
                }
            }
        }

        // The layout is built only after the null and empty checks passed; otherwise the result is
        // an empty string.
        if (layout != null)
            return layout.BuildPostScript();
        return string.Empty;
    }

    /// <summary>
    /// Emits bearer bars as filled rectangles rather than strokes: one along the bottom and one
    /// along the top of the symbol, plus left and right sides for the frame style. top is the y of
    /// the symbol's top edge in upward coordinates; the area starts after the left quiet zone and
    /// spans the symbol plus both bearer strips.
    /// </summary>
    private void AddEpsBearerBars(ref RenderOptions options, SizeF size, double top, ref SymbolLayout layout)
    {
        if (options.GetBearerBarStyle() != BearerBarStyle.None && options.GetBearerBarWidth() > 0d)
        {
            LayoutElement fillElement = new LayoutElement();
            fillElement.SetContent(ResourceStrings.Get(-1709368054));
            double barWidth = BarcodeUtils2.ToInches(options.GetUnit(), options.GetBearerBarWidth());
            RectangleF area = new RectangleF((float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left), 0f, (float)(size.Width + options.BearerFrameOffset * 2d), (float)size.Height);

            // In upward coordinates the rectangle at top minus the area height is the bottom rule,
            // and the one at top minus the bar width is the top rule.
            AddEpsRectangle(layout, area.X, top - area.Height, area.Width, barWidth, fillElement);
            AddEpsRectangle(layout, area.X, top - barWidth, area.Width, barWidth, fillElement);
            if (options.GetBearerBarStyle() == BearerBarStyle.Frame)
            {
                AddEpsRectangle(layout, area.X, top - area.Height, barWidth, area.Height, fillElement);
                AddEpsRectangle(layout, area.Width + area.X - barWidth, top - area.Height, barWidth, area.Height, fillElement);
            }
        }
    }

    /// <summary>
    /// Emits the same ITF-14 marks as DrawItf14Hmarks, with identical millimetre-based constants
    /// and no pixel snapping, as filled rectangles measured from the left and right edges of the
    /// bearer area.
    /// </summary>
    private void AddEpsItf14Hmarks(ref RenderOptions options, SizeF size, double top, ref SymbolLayout layout)
    {
        int leftMark = (int)options.GetItfLeftHmark();
        int rightMark = (int)options.GetItfRightHmark();
        if (leftMark != 0 || rightMark != 0)
        {
            LayoutElement fillElement = new LayoutElement();
            fillElement.SetContent(ResourceStrings.Get(-1709368054));
            RectangleF area = new RectangleF((float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left), 0f, (float)(size.Width + options.BearerFrameOffset * 2d), (float)size.Height);
            float margin = 0.11811024f;
            float lineWidth = 0.031496063f;
            float lineHeight = 0.39370078f;
            float joinHeight = 0.03937008f;

            if (leftMark != 0)
            {
                float joinWidth = leftMark / 10f / 25.4f;
                // The vertical centring is the same as in the GDI+ version, offset from the
                // symbol's bottom edge at top minus the area height.
                AddEpsRectangle(layout, area.X + margin, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight, fillElement);
                AddEpsRectangle(layout, area.X + margin + lineWidth, top - area.Height + (area.Height - joinHeight) / 2f, joinWidth, joinHeight, fillElement);
                AddEpsRectangle(layout, area.X + margin + lineWidth + joinWidth, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight, fillElement);
            }
            if (rightMark != 0)
            {
                float joinWidth = rightMark / 10f / 25.4f;
                AddEpsRectangle(layout, area.X + area.Width - margin - lineWidth * 2f - joinWidth, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight, fillElement);
                AddEpsRectangle(layout, area.X + area.Width - margin - lineWidth - joinWidth, top - area.Height + (area.Height - joinHeight) / 2f, joinWidth, joinHeight, fillElement);
                AddEpsRectangle(layout, area.X + area.Width - margin - lineWidth, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight, fillElement);
            }
        }
    }

    /// <summary>
    /// Emits the Swiss cross: a white square, a smaller square in the given colour, then two white
    /// bars forming the cross. Unlike DrawSwissCross, the light colour is always white, and in CMYK
    /// white is all four channels at zero. The layout's current colour is white afterwards; later
    /// steps that draw emit their own colour first.
    /// </summary>
    private void AddEpsSwissCross(ref RenderOptions options, SizeF size, double top, ref SymbolLayout layout, bool isCmyk, EpsColorOperator crossColor)
    {
        if (size.Width > 0f && size.Height > 0f)
        {
            float crossSize = 0.27559057f;
            // The cross is centred across the symbol and both bearer strips.
            float x = (size.Width + (float)options.BearerFrameOffset * 2f - crossSize) / 2f;
            float y = (float)top - size.Height + (size.Height - crossSize) / 2f;

            EpsColorOperator white;
            if (!isCmyk)
            {
                white = CreateRgbColorOperator(ColorModel.Rgb, Color.White);
            }
            else
            {
                white = new EpsColorOperator();
                white.SetColorModel(ColorModel.Cmyk);
                white.SetRedCyan(0d);
                white.SetGreenMagenta(0d);
                white.SetBlueYellow(0d);
                white.SetBlack(0d);
            }
            layout.GetElements().Add(white);

            LayoutElement fillElement = new LayoutElement();
            fillElement.SetContent(ResourceStrings.Get(-1709368054));

            AddEpsRectangle(layout, x, y, crossSize, crossSize, fillElement);
            layout.GetElements().Add(crossColor);
            AddEpsRectangle(layout, x + 0.02f, y + 0.02f, crossSize - 0.04f, crossSize - 0.04f, fillElement);
            layout.GetElements().Add(white);
            // y grows upward here, so each bar's offset from the square's top is mirrored: the
            // vertical bar starts at crossSize minus its 0.0567 inch top offset minus its height.
            AddEpsRectangle(layout, x + 0.113333f, y + crossSize - 0.153333f - 0.0566667f, 0.05f, 0.153333f, fillElement);
            AddEpsRectangle(layout, x + 0.06f, y + crossSize - 0.0466667f - 0.11f, 0.1566667f, 0.0466667f, fillElement);
        }
    }

    /// <summary>
    /// Emits the corner mark as a filled right triangle one module in from the symbol's
    /// bottom-right corner, with legs six modules long, in upward coordinates. The module size
    /// comes from the first bar's height, so the bar list must not be empty; the caller has already
    /// checked this.
    /// </summary>
    private void AddEpsDinSpecCorner(ref RenderOptions options, SizeF size, double top, ref SymbolLayout layout, bool isCmyk, EpsColorOperator cornerColor)
    {
        if (size.Width > 0f && size.Height > 0f)
        {
            float right = size.Width + (float)options.BearerFrameOffset;
            float bottom = (float)top - size.Height;
            double module = options.GetRenderState().GetBars()[0].GetHeight();
            Coordinate[] points = new Coordinate[3];
            points[0] = new Coordinate(UnitConverter.InchesToPoints(right - module * 7d), UnitConverter.InchesToPoints(bottom + module));
            points[1] = new Coordinate(UnitConverter.InchesToPoints(right - module), UnitConverter.InchesToPoints(bottom + module));
            points[2] = new Coordinate(UnitConverter.InchesToPoints(right - module), UnitConverter.InchesToPoints(bottom + module * 7d));
            EpsPath path = new EpsPath();
            path.SetPoints(points);
            LayoutElement fillElement = new LayoutElement();
            fillElement.SetContent(ResourceStrings.Get(-1709368054));
            layout.GetElements().Add(cornerColor);
            layout.GetElements().Add(path);
            layout.GetElements().Add(fillElement);
        }
    }

    /// <summary>
    /// Builds the PostScript font name: the face name with a resource fragment removed, plus a bold
    /// suffix and one of two italic suffixes depending on whether bold is also set. A null font
    /// gives an empty name.
    /// </summary>
    private string GetPostScriptFontName(Font font)
    {
        StringBuilder name = new StringBuilder();
        if (font != null)
        {
            name.Append(font.Name.Replace(ResourceStrings.Get(-1709360391), string.Empty));
            if (font.Bold)
                name.Append(ResourceStrings.Get(-1709367449));
            if (font.Italic)
            {
                if (font.Bold)
                    name.Append(ResourceStrings.Get(-1709367469));
                else
                    name.Append(ResourceStrings.Get(-1709367488));
            }
        }
        return name.ToString();
    }

    /// <summary>
    /// Builds the font-selection text: a slash, the name with resource fragments, a line break,
    /// then the size in points with a closing fragment. A null font gives an empty string.
    /// </summary>
    private string BuildFontSelection(Font font, string fontName)
    {
        StringBuilder selection = new StringBuilder();
        if (font != null)
        {
            selection.Append('/');
            selection.Append(fontName + ResourceStrings.Get(-1709367474));
            selection.Append(ResourceStrings.Get(-1709367489));
            selection.Append(Environment.NewLine);
            selection.Append(ToInvariant(font.SizeInPoints));
            selection.Append(ResourceStrings.Get(-1709367505));
        }
        return selection.ToString();
    }

    private string BuildPostScriptShow(string text)
    {
        // Three specific single texts get a different prefix from every other string; both forms
        // end with the same suffix.
        if (text == ResourceStrings.Get(-1709367544) || text == ResourceStrings.Get(-1709367312) || text == ResourceStrings.Get(-1709367304))
            return ResourceStrings.Get(-1709367328) + text + ResourceStrings.Get(-1709367319);
        return ResourceStrings.Get(-1709367544) + text + ResourceStrings.Get(-1709367319);
    }

    private PointF GetAlignedLocation(PointF location, SizeF area, SizeF textSize, Alignment alignment)
    {
        PointF result = PointF.Empty;
        result.Y = location.Y + Math.Abs(area.Height - textSize.Height) / 2f;
        if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
            result.X = location.X;
        else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368026)))
            result.X = location.X + (area.Width - textSize.Width);
        else
            result.X = location.X + (area.Width - textSize.Width) / 2f;
        return result;
    }

    /// <summary>
    /// Builds one text element: font selection, a line break, the position converted to points and
    /// joined by resource fragments, a line break, then the show text. Each element repeats the
    /// font selection, so every character stands alone. Any exception leaves the element without
    /// content.
    /// </summary>
    private LayoutElement CreateTextElement(string text, Font font, string fontName, PointF location)
    {
        LayoutElement element = new LayoutElement();
        try
        {
            element.SetContent(BuildFontSelection(font, fontName) + Environment.NewLine
                + ToInvariant(UnitConverter.InchesToPoints(location.X)) + ResourceStrings.Get(-1709360391)
                + ToInvariant(UnitConverter.InchesToPoints(location.Y)) + ResourceStrings.Get(-1709367870)
                + Environment.NewLine + BuildPostScriptShow(text));
        }
        catch
        {
        }
        return element;
    }

    /// <summary>
    /// Positions each character of the text for PostScript output and returns null for null or
    /// empty text, which AddCharacterElements ignores. Lines are split as in DrawJustifiedText, and
    /// for each line the spacing holds either the gap between characters (justified) or the
    /// starting offset.
    /// </summary>
    private List<PositionedCharacter> LayoutCharacters(Graphics g, string text, Font font, PointF location, double width, Alignment alignment)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        string[] lines = text.Split(new string[] { ResourceStrings.Get(-1709368000), Environment.NewLine }, StringSplitOptions.None);
        int maxLength = 0;
        for (int i = 0; i < lines.Length; i++)
            maxLength = Math.Max(maxLength, lines[i].Length);

        string[,] characters = new string[lines.Length, maxLength];
        SizeF[,] characterSizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];
        double lineWidth = 0d;

        for (int line = 0; line < lines.Length; line++)
        {
            List<RectangleF> bounds = MeasureCharacters(g, font, lines[line]);
            for (int c = 0; c < bounds.Count; c++)
            {
                SizeF characterSize = bounds[c].Size;
                lineWidth += characterSize.Width;
                characters[line, c] = lines[line].Substring(c, 1);
                characterSizes[line, c] = characterSize;
            }

            // Justified lines spread the free space as gaps, and a single character gets half the
            // free space on each side.
            if (alignment == Alignment.BelowJustify || alignment == Alignment.AboveJustify)
            {
                double freeSpace = width - lineWidth;
                if (lines[line].Length > 1)
                    spacing[line] = freeSpace / (lines[line].Length - 1);
                else
                    spacing[line] = freeSpace / 2d;
            }
            else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
            {
                // This suffix starts the line at the left edge with no offset.
                spacing[line] = 0d;
            }
            else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368035)))
            {
                // This suffix starts the line half the free space in, centring it. Example: width
                // 1.0 with 0.6 of characters starts at 0.2.
                spacing[line] = (width - lineWidth) / 2d;
            }
            else
            {
                // Every other alignment starts the line after all the free space, so it ends at
                // the right edge.
                spacing[line] = width - lineWidth;
            }
            lineWidth = 0d;
        }

        List<PositionedCharacter> result = new List<PositionedCharacter>();
        // The line height is converted to inches treating the font height as 96-per-inch units.
        float lineHeight = font.GetHeight() / g.PageScale / 96f;
        double x = location.X;
        float firstLineY = location.Y - (lines.Length - 1) * lineHeight;
        float lineOffset = 0f;
        List<RectangleF> lineBounds = null;

        for (int line = lines.Length - 1; line >= 0; line--)
        {
            // Under the suffix tested here, characters advance by their width plus the line's gap;
            // under other alignments the gap is added once as the start offset and characters
            // advance by freshly measured per-character widths.
            if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
            {
                if (lines[line].Length == 1)
                    x += spacing[line];
            }
            else
            {
                x += spacing[line];
                lineBounds = MeasureCharacters(g, font, lines[line]);
            }

            // Every column of the grid is visited, as in DrawJustifiedText.
            for (int c = 0; c < characters.GetLength(1); c++)
            {
                RectangleF characterRect = new RectangleF(new PointF((float)x, firstLineY + lineOffset), characterSizes[line, c]);
                result.Add(new PositionedCharacter(characterRect.X, characterRect.Y, characters[line, c]));
                if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                {
                    x += characterSizes[line, c].Width;
                    x += spacing[line];
                }
                else if (lineBounds != null && lineBounds.Count > 0 && c < lineBounds.Count)
                {
                    x += lineBounds[c].Width;
                }
            }
            x = location.X;
            lineOffset += lineHeight;
        }
        return result;
    }

    /// <summary>
    /// The PostScript counterpart of DrawIsbt128Text for the linear ISBT 128 symbology, using the
    /// same check-character and DS001 layout. Here the box position adds the left quiet zone, the
    /// box is moved down by 17.5 percent of its height, the outline is four 1/96 inch rectangles,
    /// and the flag pair is drawn through a translation element and a matching restore element.
    /// Exceptions are swallowed.
    /// </summary>
    private void AddEpsIsbt128Text(ref SymbolLayout layout, string fontName, Graphics g, Font font, PointF location, SizeF area, ref RenderOptions options, SizeF symbolArea)
    {
        try
        {
            if (options.GetSymbology() == Symbology.Isbt128)
            {
                Alignment alignment = options.GetBottomAlignment();
                SizeF codeSize = MeasureText(options.Result, g, font, SizeF.Empty, false);
                bool showCheckCharacter = Isbt128Tables.ShowsCheckCharacter[(int)options.GetIsbt128DataStructure()];
                string checkCharacter = string.Empty;
                SizeF checkSize = SizeF.Empty;
                if (showCheckCharacter)
                {
                    checkCharacter = options.Result.Substring(options.Result.Length - 1, 1);
                    checkSize = MeasureText(checkCharacter, g, font, SizeF.Empty, false);
                }

                if (options.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                {
                    if (options.GetBottomAlignment().ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                    {
                        if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            alignment = Alignment.AboveCenter;
                        else
                            alignment = Alignment.BelowCenter;
                    }
                }
                else
                {
                    AddCharacterElements(ref layout, LayoutCharacters(g, options.Result, font, location, area.Width, options.GetBottomAlignment()), font, fontName);
                }

                if (showCheckCharacter)
                {
                    if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                        codeSize.Width = symbolArea.Width + (float)(options.GetUseQuietZoneForText() ? options.BearerFrameOffset : 0d);

                    RectangleF box = RectangleF.Empty;
                    if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368008)))
                    {
                        box.X = codeSize.Width - checkSize.Width;
                        if (options.GetBottomAlignment().ToString().StartsWith(ResourceStrings.Get(-1709367960)))
                            box.X += (float)options.BearerFrameOffset;
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368026)))
                    {
                        if (options.GetUseQuietZoneForText())
                            box.X = symbolArea.Width - checkSize.Width + (float)options.BearerFrameOffset;
                        else
                            box.X = symbolArea.Width - checkSize.Width;
                        // Unlike the GDI+ version, this suffix and the centred one below add the
                        // bearer offset whatever the alignment prefix is.
                        box.X += (float)options.BearerFrameOffset;
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
                    {
                        if (options.GetUseQuietZoneForText())
                            box.X = codeSize.Width - checkSize.Width;
                        else
                            box.X = codeSize.Width - checkSize.Width + (float)options.BearerFrameOffset;
                    }
                    else if (alignment.ToString().EndsWith(ResourceStrings.Get(-1709368035)))
                    {
                        box.X = (symbolArea.Width - codeSize.Width) / 2f + codeSize.Width - checkSize.Width;
                        box.X += (float)options.BearerFrameOffset;
                    }
                    // The box is laid out relative to the symbol, so the left quiet zone is added
                    // to reach layout coordinates.
                    box.X += (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetQuietzone().Left);
                    box.Y = location.Y;
                    box.Width = checkSize.Width;
                    box.Height = checkSize.Height;

                    if (options.GetIsbt128DataStructure() == Isbt128DataStructure.DS001)
                    {
                        layout.GetElements().Add(CreateTextElement(checkCharacter, font, fontName, box.Location));

                        SizeF sampleSize = MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false);
                        string flagCharacters = options.Result.Substring(16, 2);
                        SizeF flagSize = MeasureText(flagCharacters, g, font, SizeF.Empty, false);
                        RectangleF flagRect = new RectangleF(new PointF(location.X, box.Y), flagSize);
                        flagRect.X = box.X - sampleSize.Width - flagSize.Width;
                        float nudge = font.Size % 2f == 0f ? 0.010416667f : 0f;
                        flagRect.Y += nudge;

                        // The translation moves the origin to the flag position, raised by 0.75 of
                        // the flag height, and its closing fragment changes how the following text
                        // is set; the flag text is then emitted at the new origin.
                        LayoutElement rotation = new LayoutElement();
                        rotation.SetContent(ToInvariant(UnitConverter.InchesToPoints(flagRect.X)) + ResourceStrings.Get(-1709360391)
                            + ToInvariant(UnitConverter.InchesToPoints(flagRect.Y + flagSize.Height * 0.75f)) + ResourceStrings.Get(-1709367338));
                        layout.GetElements().Add(rotation);
                        layout.GetElements().Add(CreateTextElement(flagCharacters, font, fontName, PointF.Empty));

                        // The restore element starts with its own fragment and translates by the
                        // negated offsets, returning the origin to where it was.
                        LayoutElement restore = new LayoutElement();
                        restore.SetContent(ResourceStrings.Get(-1709367374) + ToInvariant(UnitConverter.InchesToPoints(-flagRect.X)) + ResourceStrings.Get(-1709360391)
                            + ToInvariant(UnitConverter.InchesToPoints(-flagRect.Y - flagSize.Height * 0.75f)) + ResourceStrings.Get(-1709367837));
                        layout.GetElements().Add(restore);

                        string donationNumber = options.Result.Substring(0, 16);
                        SizeF donationSize = MeasureText(donationNumber, g, font, SizeF.Empty, false);
                        RectangleF donationRect = new RectangleF(new PointF(location.X, box.Y), donationSize);
                        if (!alignment.ToString().EndsWith(ResourceStrings.Get(-1709368046)))
                            donationRect.X = flagRect.X - sampleSize.Width - donationSize.Width;
                        layout.GetElements().Add(CreateTextElement(donationNumber, font, fontName, donationRect.Location));
                    }

                    float inflate = 0.020833334f;
                    box.Inflate(inflate, inflate);
                    // In upward coordinates the box is moved down by 17.5 percent of its height so
                    // it surrounds the glyph, which is placed by its baseline.
                    box.Y -= box.Height * 0.175f;
                    LayoutElement fillElement = new LayoutElement();
                    fillElement.SetContent(ResourceStrings.Get(-1709368054));
                    // Four thin rectangles, 1/96 inch thick, form the left, bottom, top and right
                    // sides of the box.
                    AddEpsRectangle(layout, box.X, box.Y, 0.010416666666666666, box.Height, fillElement);
                    AddEpsRectangle(layout, box.X, box.Y, box.Width, 0.010416666666666666, fillElement);
                    AddEpsRectangle(layout, box.X, box.Y + box.Height, box.Width, 0.010416666666666666, fillElement);
                    AddEpsRectangle(layout, box.X + box.Width - 0.010416666666666666, box.Y, 0.010416666666666666, box.Height, fillElement);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The PostScript counterpart of DrawEanUpcTextBelow, with the same digit groups, marks and
    /// supplement placement, turned into upward coordinates. origin.X is the left edge of the bars
    /// and every data position is scaled by scaleX; the missing-digit rule and the swallowed
    /// exceptions are the same.
    /// </summary>
    private void AddEpsEanUpcText(ref SymbolLayout layout, string fontName, Graphics g, Font font, ref RenderOptions options, PointF origin, SizeF symbolArea, SizeF totalArea, float scaleX, float scaleY, float top)
    {
        try
        {
            Symbology symbology = options.GetSymbology();
            float fontHeight = font.SizeInPoints / 72f;
            SizeF guardSize = SizeF.Empty;
            if (options.GetQuietZoneMark())
                guardSize = MeasureText(ResourceStrings.Get(-1709367992), g, font, SizeF.Empty, false);

            // The digits' baseline lies below the bars: the total height minus the top offset, the
            // bar height and bottom margin, and the em height, plus the extra measured height.
            float textY = totalArea.Height - top - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetBarHeight() + options.GetBottomMargin()) - fontHeight + GetTextExtraHeight(g, font);
            PointF textLocation = new PointF(origin.X, textY);
            SizeF sampleSize = MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false);
            SizeF textArea = new SizeF(0f, sampleSize.Height);

            if (IsEan8Family(symbology))
            {
                // Each group is laid out by LayoutCharacters with the bottom alignment, so
                // justified alignments spread digits across the gap between guard patterns.
                textLocation.X = origin.X + (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(0, 4), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(4, 4), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                if (options.GetQuietZoneMark())
                {
                    textLocation.X = origin.X - (float)options.BearerFrameOffset;
                    textArea.Width = (float)options.BearerFrameOffset;
                    AddCharacterElements(ref layout, LayoutCharacters(g, ResourceStrings.Get(-1709368016), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontName);
                    if (options.GetSupplement() == Supplement.None)
                    {
                        textLocation.X = origin.X + (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                        textArea.Width = (float)options.BearerFrameOffset;
                        AddCharacterElements(ref layout, LayoutCharacters(g, ResourceStrings.Get(-1709367992), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontName);
                    }
                }
            }
            else if (IsEan13Family(symbology))
            {
                // The leading digit sits in the bearer strip left of the bars.
                textLocation.X = origin.X - (float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(1, 6), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(7, 6), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                if (options.GetQuietZoneMark() && options.GetSupplement() == Supplement.None)
                {
                    textLocation.X = origin.X + (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                    textArea.Width = (float)options.BearerFrameOffset;
                    AddCharacterElements(ref layout, LayoutCharacters(g, ResourceStrings.Get(-1709367992), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontName);
                }
            }
            else if (IsUpcAFamily(symbology))
            {
                textLocation.X = origin.X - (float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetLeftDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(1, 5), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetRightDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetRightDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(6, 5), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                textArea.Width = (float)options.BearerFrameOffset;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(11, 1), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontName);
            }
            else if (IsUpcEFamily(symbology))
            {
                textLocation.X = origin.X - (float)options.BearerFrameOffset;
                textArea.Width = (float)options.BearerFrameOffset;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(0, 1), font, textLocation, textArea.Width, Alignment.BelowLeft), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetLeftDataStart() * scaleX;
                textArea.Width = (float)(options.GetRenderState().GetRightDataEnd() - options.GetRenderState().GetLeftDataStart()) * scaleX;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(1, 6), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
                textLocation.X = origin.X + (float)options.GetRenderState().GetSymbolEnd() * scaleX;
                textArea.Width = (float)options.BearerFrameOffset;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.Result.Substring(7, 1), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontName);
            }

            // The supplement mark and text use the same upward y, the supplement top margin
            // measured down from the top offset, plus the extra text height.
            if (options.GetQuietZoneMark() && options.GetSupplement() != Supplement.None)
            {
                textLocation.X = origin.X + symbolArea.Width;
                textLocation.Y = totalArea.Height - top - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + GetTextExtraHeight(g, font);
                textArea.Width = (float)options.BearerFrameOffset;
                textArea.Height = guardSize.Height;
                AddCharacterElements(ref layout, LayoutCharacters(g, ResourceStrings.Get(-1709367992), font, textLocation, textArea.Width, Alignment.BelowRight), font, fontName);
            }
            if (options.GetSupplement() != Supplement.None)
            {
                SizeF supplementSize = MeasureText(options.GetSupplementCode(), g, font, SizeF.Empty, false);
                textLocation.X = origin.X + (float)(options.GetRenderState().GetSymbolEnd() + BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementSeparation())) * scaleX;
                textLocation.Y = totalArea.Height - top - (float)BarcodeUtils2.ToInches(options.GetUnit(), options.GetSupplementTopMargin() - options.GetTopMargin()) + GetTextExtraHeight(g, font);
                // The supplement text reaches from its start to the symbol's right edge.
                textArea.Width = origin.X + symbolArea.Width - textLocation.X;
                textArea.Height = supplementSize.Height;
                AddCharacterElements(ref layout, LayoutCharacters(g, options.GetSupplementCode(), font, textLocation, textArea.Width, options.GetBottomAlignment()), font, fontName);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Appends one text element per positioned character; a null or empty list adds nothing.
    /// </summary>
    private void AddCharacterElements(ref SymbolLayout layout, List<PositionedCharacter> characters, Font font, string fontName)
    {
        if (characters != null && characters.Count > 0)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                PositionedCharacter character = characters[i];
                layout.GetElements().Add(CreateTextElement(character.GetText(), font, fontName, new PointF(character.GetX(), character.GetY())));
            }
        }
    }

    /// <summary>
    /// Measures each character separately with one character range, so the returned list holds one
    /// bounds rectangle per character and its index matches the character's index in text.
    /// FitBlackBox and NoClip allow overhanging glyphs, and MeasureTrailingSpaces gives spaces a
    /// real width.
    /// </summary>
    private List<RectangleF> MeasureCharacters(Graphics g, Font font, string text)
    {
        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip;
            List<RectangleF> bounds = new List<RectangleF>();
            for (int i = 0; i < text.Length; i++)
            {
                CharacterRange[] ranges = new CharacterRange[1];
                ranges[0] = new CharacterRange(0, 1);
                format.SetMeasurableCharacterRanges(ranges);
                Region[] regions = g.MeasureCharacterRanges(text.Substring(i, 1), font, RectangleF.Empty, format);
                for (int r = 0; r < regions.Length; r++)
                    bounds.Add(regions[r].GetBounds(g));
            }
            return bounds;
        }
    }

    /// <summary>
    /// Returns how much taller the measured sample string is than the font's em height, in inches.
    /// Example: a 12 point font has an em of 0.167 inches; a measured height of 0.19 gives 0.023.
    /// </summary>
    private float GetTextExtraHeight(Graphics g, Font font)
    {
        return MeasureText(ResourceStrings.Get(-1709364662), g, font, SizeF.Empty, false).Height - font.SizeInPoints / 72f;
    }

    /// <summary>
    /// Draws the three MaxiCode bullseye rings centred on the middle of the hexagon grid.
    /// </summary>
    private void DrawMaxiCodeBullseye(Graphics g, ref RenderOptions options, PointF origin, SizeF size)
    {
        float hexagonWidth = 0.03464567f;
        float rowHeight = 0.040157482f;
        // The slant of a hexagon's upper edge is half the width times sin 30 degrees, a quarter of
        // the width: about 0.00866 inches.
        float slant = hexagonWidth / 2f * (float)Math.Sin(0.5235987755982988);
        // The straight side is the row height minus both slants, about 0.0228 inches.
        float sideHeight = rowHeight - 2f * slant;
        // The centre lies 8.5 rows plus 8 sides down, about 0.524 inches, and 14.5 hexagon widths
        // across, about 0.502 inches.
        float centerY = 8.5f * rowHeight + 8f * sideHeight;
        float centerX = 14.5f * hexagonWidth;

        using (Brush brush = CreateBarBrush(g, options))
        using (Pen pen = new Pen(brush, 0.026377954f))
        {
            // An inset pen keeps each ring's stroke inside its circle; every corner is the centre
            // minus half the ring's diameter.
            pen.Alignment = PenAlignment.Inset;
            PointF corner = new PointF(origin.X + centerX - 0.1523622f, origin.Y + centerY - 0.1523622f);
            g.DrawEllipse(pen, new RectangleF(corner, new SizeF(0.3047244f, 0.3047244f)));
            corner.X = origin.X + centerX - 0.0996063f;
            corner.Y = origin.Y + centerY - 0.0996063f;
            g.DrawEllipse(pen, new RectangleF(corner, new SizeF(0.1992126f, 0.1992126f)));
            corner.X = origin.X + centerX - 0.046456695f;
            corner.Y = origin.Y + centerY - 0.046456695f;
            g.DrawEllipse(pen, new RectangleF(corner, new SizeF(0.09291339f, 0.09291339f)));
        }
    }

    /// <summary>
    /// Fills one MaxiCode hexagon with its top-left at the cell position; the cell size is not
    /// used, only its position. Structured-append mode uses a smaller hexagon plus a small offset.
    /// </summary>
    private void DrawMaxiCodeHexagon(Graphics g, ref RenderOptions options, RectangleF cell, Brush brush)
    {
        float hexagonWidth = 0.03464567f;
        float rowHeight = 0.040157482f;
        float offsetX = 0f;
        float offsetY = 0f;
        if (options.GetMaxiCodeStructuredAppend())
        {
            hexagonWidth = 0.029515749f;
            rowHeight = 0.0328084f;
            offsetX = 0.0032795276f;
            offsetY = 0.0032808399f;
        }
        float slant = hexagonWidth / 2f * (float)Math.Sin(0.5235987755982988);
        float sideHeight = rowHeight - 2f * slant;

        // The points run top, upper right, lower right, bottom, lower left, upper left, using the
        // same slant and side rule as the bullseye.
        PointF[] points = new PointF[6];
        points[0] = new PointF(cell.X + offsetX + hexagonWidth / 2f, cell.Y + offsetY);
        points[1] = new PointF(cell.X + offsetX + hexagonWidth, cell.Y + offsetY + slant);
        points[2] = new PointF(cell.X + offsetX + hexagonWidth, cell.Y + offsetY + sideHeight + slant);
        points[3] = new PointF(cell.X + offsetX + hexagonWidth / 2f, cell.Y + offsetY + sideHeight + 2f * slant);
        points[4] = new PointF(cell.X + offsetX, cell.Y + offsetY + sideHeight + slant);
        points[5] = new PointF(cell.X + offsetX, cell.Y + offsetY + slant);
        g.FillPolygon(brush, points);
    }

    /// <summary>
    /// Fills the corner triangle in render-state symbol coordinates: one module in from the
    /// bottom-right corner, with legs six modules long. DrawBarcode calls it while the stretch
    /// transform still applies, and the module size comes from the first bar's height.
    /// </summary>
    private void DrawDinSpecCorner(Graphics g, ref RenderOptions options, Brush brush)
    {
        double module = options.GetRenderState().GetBars()[0].GetHeight();
        SymbolSize symbolSize = options.GetRenderState().GetSize();
        PointF[] points = new PointF[3];
        points[0] = new PointF((float)(symbolSize.GetWidth() - module * 7d), (float)(symbolSize.GetHeight() - module));
        points[1] = new PointF((float)(symbolSize.GetWidth() - module), (float)(symbolSize.GetHeight() - module));
        points[2] = new PointF((float)(symbolSize.GetWidth() - module), (float)(symbolSize.GetHeight() - module * 7d));
        g.FillPolygon(brush, points);
    }

    /// <summary>
    /// Returns a brush the caller must dispose. A non-empty logo format string is decoded from
    /// Base64 as an image and tiled; otherwise a solid brush uses the bar colour.
    /// </summary>
    private Brush CreateBarBrush(Graphics g, RenderOptions options)
    {
        if (!string.IsNullOrEmpty(options.GetLogoFormat()))
        {
            TextureBrush textureBrush = new TextureBrush(Image.FromStream(new MemoryStream(Convert.FromBase64String(options.GetLogoFormat()))), WrapMode.Tile);
            // Page units are inches, so dividing by the DPI maps one image pixel to one device
            // pixel: at 96 DPI a 96 pixel tile covers one inch.
            textureBrush.Transform = new Matrix(1f / g.DpiX, 0f, 0f, 1f / g.DpiY, 0f, 0f);
            return textureBrush;
        }
        return new SolidBrush(options.GetBarColor());
    }

    /// <summary>
    /// Draws the Base64 logo centred on the symbol, its width a percentage of the symbol width and
    /// its height following the image's aspect ratio, with alpha scaled by the transparency
    /// percentage.
    /// </summary>
    private void DrawLogo(Graphics g, RenderOptions options, SizeF size)
    {
        using (Image logo = Image.FromStream(new MemoryStream(Convert.FromBase64String(options.GetLogoSource()))))
        {
            // Example: a 1.0 inch symbol at logo size 20 gives a 0.2 inch logo.
            float logoWidth = size.Width * options.GetLogoSize() / 100f;
            // The image is treated as 96 pixels per inch: a 96 x 48 pixel image is 1.0 x 0.5
            // inches, so the ratio is 0.2 and the height 0.1.
            float ratio = logoWidth / (logo.Width / 96f);
            float logoHeight = logo.Height / 96f * ratio;

            ColorMatrix colorMatrix = new ColorMatrix();
            // Matrix33 multiplies the alpha channel: a transparency of 60 draws the logo at 60
            // percent opacity.
            colorMatrix.Matrix33 = options.GetLogoTransparency() / 100f;
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // The translation centres the logo and is undone after drawing so later drawing is
            // unaffected.
            g.TranslateTransform((size.Width - logoWidth) / 2f, (size.Height - logoHeight) / 2f);
            g.DrawImage(logo, new Rectangle(0, 0, (int)(logoWidth * 96f) + 2, (int)(logoHeight * 96f)), 0f, 0f, (float)logo.Width, (float)logo.Height, GraphicsUnit.Inch, attributes);
            g.TranslateTransform(-((size.Width - logoWidth) / 2f), -((size.Height - logoHeight) / 2f));
        }
    }

    /// <summary>
    /// Draws the Swiss cross centred on the symbol: a light square, a smaller square in the bar
    /// colour, then two light bars forming the cross. The light colour is the back colour, or white
    /// when the back colour has zero alpha.
    /// </summary>
    private void DrawSwissCross(Graphics g, SizeF size, Color backColor, Color barColor)
    {
        if (size.Width > 0f && size.Height > 0f)
        {
            Color crossColor = backColor.A == 0 ? Color.White : backColor;
            float crossSize = 0.27559057f;
            // The square is 7 mm, 0.2756 inches; a 1.5 inch symbol puts its corner at (1.5 -
            // 0.2756) / 2, about 0.612.
            float x = (size.Width - crossSize) / 2f;
            float y = (size.Height - crossSize) / 2f;
            using (SolidBrush crossBrush = new SolidBrush(crossColor))
            using (SolidBrush squareBrush = new SolidBrush(barColor))
            {
                g.FillRectangle(crossBrush, x, y, crossSize, crossSize);
                // The inner square is inset 0.02 inches on every side, leaving a light border.
                g.FillRectangle(squareBrush, x + 0.02f, y + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
                g.FillRectangle(crossBrush, x + 0.113333f, y + 0.0566667f, 0.05f, 0.153333f);
                g.FillRectangle(crossBrush, x + 0.06f, y + 0.11f, 0.1566667f, 0.0466667f);
            }
        }
    }

    /// <summary>
    /// Builds a closed path for the rectangle: a plain rectangle when the radius is zero or less, a
    /// capsule or circle when the radius reaches half the shorter side, and four quarter-circle
    /// corners otherwise. The caller owns the returned path.
    /// </summary>
    internal static GraphicsPath CreateRoundRectPath(RectangleF rect, float radius)
    {
        if (radius <= 0f)
        {
            GraphicsPath rectanglePath = new GraphicsPath();
            rectanglePath.AddRectangle(rect);
            rectanglePath.CloseFigure();
            return rectanglePath;
        }

        // A capsule uses semicircles whose diameter is the shorter side. Example: a 0.2 x 0.1
        // rectangle with radius 0.06 gets two 0.1 inch semicircles joined by straight edges; a
        // square becomes a circle.
        if (radius >= Math.Min(rect.Width, rect.Height) / 2d)
        {
            GraphicsPath capsule = new GraphicsPath();
            try
            {
                if (rect.Width > rect.Height)
                {
                    float diameter = rect.Height;
                    RectangleF arc = new RectangleF(rect.Location, new SizeF(diameter, diameter));
                    capsule.AddArc(arc, 90f, 180f);
                    arc.X = rect.Right - diameter;
                    capsule.AddArc(arc, 270f, 180f);
                }
                else if (rect.Width < rect.Height)
                {
                    float diameter = rect.Width;
                    RectangleF arc = new RectangleF(rect.Location, new SizeF(diameter, diameter));
                    capsule.AddArc(arc, 180f, 180f);
                    arc.Y = rect.Bottom - diameter;
                    capsule.AddArc(arc, 0f, 180f);
                }
                else
                {
                    capsule.AddEllipse(rect);
                }
            }
            catch
            {
                // If adding the arcs throws, the figure becomes an ellipse filling the rectangle;
                // the figure is closed either way.
                capsule.AddEllipse(rect);
            }
            finally
            {
                capsule.CloseFigure();
            }
            return capsule;
        }

        // The four corners are added clockwise from the top-left, each arc sweeping 90 degrees
        // inside a square twice the radius wide.
        float cornerSize = radius * 2f;
        RectangleF corner = new RectangleF(rect.Location, new SizeF(cornerSize, cornerSize));
        GraphicsPath path = new GraphicsPath();
        path.AddArc(corner, 180f, 90f);
        corner.X = rect.Right - cornerSize;
        path.AddArc(corner, 270f, 90f);
        corner.Y = rect.Bottom - cornerSize;
        path.AddArc(corner, 0f, 90f);
        corner.X = rect.Left;
        path.AddArc(corner, 90f, 90f);
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// Joins adjacent modules into longer rectangles. Each module becomes a margins value whose
    /// first two fields act as position and last two as extent. Direction 1 joins a module to an
    /// earlier run with the same left and extent that ends exactly at its top; direction 2 joins
    /// one with the same top and extent that ends exactly at its left. Matching uses exact float
    /// equality, and each module joins the first matching run found.
    /// </summary>
    private List<BarRect> MergeModules(List<BarRect> modules, byte direction)
    {
        List<BarcodeMargins> bounds = new List<BarcodeMargins>();
        foreach (BarRect module in modules)
            bounds.Add(BarcodeMargins.FromBounds(module));

        List<BarcodeMargins> merged = new List<BarcodeMargins>();
        int count = bounds.Count;
        for (int i = 0; i < count; i++)
        {
            BarcodeMargins current = bounds[i];
            bool joined = false;
            int mergedCount = merged.Count;
            for (int j = 0; j < mergedCount; j++)
            {
                BarcodeMargins candidate = merged[j];
                if (direction == 1)
                {
                    // Example: three modules in one column at y 0, 0.02 and 0.04, each 0.02 tall,
                    // become one run at y 0 with extent 0.06.
                    if (current.GetLeft() == candidate.GetLeft() && current.GetRight() == candidate.GetRight() && candidate.GetTop() + candidate.GetBottom() == current.GetTop())
                    {
                        merged[j] = new BarcodeMargins(candidate.GetLeft(), candidate.GetTop(), candidate.GetRight(), candidate.GetBottom() + current.GetBottom());
                        joined = true;
                        break;
                    }
                    // In vertical mode the horizontal test below is never reached.
                    continue;
                }
                if (direction == 2 && current.GetTop() == candidate.GetTop() && current.GetBottom() == candidate.GetBottom() && candidate.GetLeft() + candidate.GetRight() == current.GetLeft())
                {
                    merged[j] = new BarcodeMargins(candidate.GetLeft(), candidate.GetTop(), candidate.GetRight() + current.GetRight(), candidate.GetBottom());
                    joined = true;
                    break;
                }
            }
            // A module that joins no run starts a new one.
            if (!joined)
                merged.Add(new BarcodeMargins(current.GetLeft(), current.GetTop(), current.GetRight(), current.GetBottom()));
        }

        // The runs are converted back to bar rectangles in the order they were started.
        List<BarRect> result = new List<BarRect>();
        foreach (BarcodeMargins margins in merged)
            result.Add(BarcodeMargins.ToBounds(margins));
        return result;
    }
}
