/*
 * Renders a barcode described by BarcodeSettings in two ways: DrawBarcode paints it onto a
 * System.Drawing Graphics surface, and GetEpsCode builds an EPS document string. MeasureBarcode
 * computes the full outer size of either output. Both renderers use the same layout order. They
 * apply the quiet-zone offset and any rotation, then place text above the symbol. Below that text
 * and the top margin they draw the module rectangles from barcode.Bars, then the text below,
 * bearer bars and ITF-14 marks. Measuring and EPS layout size text on a 1x1 scratch bitmap, and
 * GetEpsCode subtracts every y from the MeasureBarcode height because the EPS page's y axis points
 * upward. The private helpers cover fonts, per-character text layout, EAN/UPC digit groups, ISBT
 * 128 check boxes, art-shaped QR modules, MaxiCode hexagons and rounded EPS borders.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Neodynamic.WebControls.BarcodeProfessional;


/// <summary>
/// Class that generates Barcode Images.
/// </summary>
internal sealed class BarcodeRenderer
{

    /// <summary>
    /// When true, DrawBarcode merges adjacent plain modules in two ways, column-then-row and
    /// row-then-column, and draws whichever list is shorter. This only applies to licensed
    /// symbologies with rectangle module and finder shapes, and not to MaxiCode, DotCode,
    /// Pharmacode2D, JABCode or Ultracode, whose modules are drawn individually.
    /// </summary>
    internal bool SplitRows = false;

    /// <summary>
    /// Generates a Gdi+ Barcode Image.
    /// </summary>
    /// <param name="barcode">The object containing the barcode states.</param>
    /// <param name="g">The Gdi+ Graphics object where the barcode drawing are performed at pageZoom.</param>
    /// <param name="location">Option location where to draw the barcode image.</param>
    /// <param name="size">Size used to resize the barcode image.</param>
    ///<exclude/>
    public void DrawBarcode(BarcodeSettings barcode, Graphics g, PointF location, SizeF size)
    {
        // Nothing is drawn for null settings, an empty module list or a null Graphics. The module
        // list is read before g is tested, so it is checked first.
        if (barcode == null || barcode.Bars.GetRectangles().Count <= 0 || g == null)
        {
            return;
        }

        // PageScale is read before BeginContainer and set again after PageUnit switches to inches.
        // From here on every coordinate is in inches at the caller's zoom. The EndContainer call
        // at the end restores the caller's unit, scale and transforms.
        float pageScale = g.PageScale;
        GraphicsContainer container = g.BeginContainer();
        g.PageUnit = GraphicsUnit.Inch;
        g.PageScale = pageScale;

        // GetSize gives the natural symbol size in inches. When no target size is given, both
        // scale factors stay 1 and the symbol is drawn at its natural size.
        SymbolMetrics symbolSize = barcode.Bars.GetSize();
        float scaleX = 1f;
        float scaleY = 1f;
        // Each axis is scaled on its own, so the aspect ratio can change. Example: a 2 in by 1 in
        // symbol asked to fill 3 in by 1.5 in gives scaleX = 1.5 and scaleY = 1.5, while 3 in by 1
        // in gives 1.5 and 1.
        if (size != SizeF.Empty)
        {
            scaleX = size.Width / (float)symbolSize.GetWidth();
            scaleY = size.Height / (float)symbolSize.GetHeight();
            // symbolSize now holds the target size. Text areas, the logo, QR finder positions and
            // the Swiss cross therefore use the requested dimensions, while module rectangles keep
            // natural units and are stretched by the ScaleTransform applied later.
            symbolSize.SetWidth(size.Width);
            symbolSize.SetHeight(size.Height);
        }
        SizeF symbolBox = new SizeF((float)symbolSize.GetWidth(), (float)symbolSize.GetHeight());

        // Text is laid out across the symbol width. With UseQuietZoneForText it may also extend
        // over one side margin of marginInches. This width is passed to MeasureText as the layout
        // limit.
        SizeF textArea = SizeF.Empty;
        textArea.Width = (float)symbolSize.GetWidth();
        if (barcode.UseQuietZoneForText)
        {
            textArea.Width += (float)barcode.marginInches;
        }

        // SizeF.Empty marks a text that is absent. Every later placement, height sum and
        // HasTextBelow test checks these sizes rather than the strings, so a text that failed to
        // measure is treated as absent too.
        SizeF dataTextSize = SizeF.Empty;
        SizeF codeTextSize = SizeF.Empty;

        // Either font may be null when creation throws. A using statement accepts null, and
        // MeasureText and DrawText catch the resulting exceptions, returning an empty size or
        // drawing nothing.
        using (Font codeFont = CreateLabelFont(ref barcode))
        using (Font dataFont = CreateDataFont(ref barcode))
        {
            // Data text is measured only when it has characters. An empty DataText leaves
            // dataTextSize empty and takes no space above or below.
            if (barcode.DataText != null && barcode.DataText.Length > 0)
            {
                dataTextSize = MeasureText(barcode.DataText, g, dataFont, textArea);
            }
            // The code text is the NoticeText when that has non-blank content, otherwise
            // customText. It is measured only when ShowChecksum is set, so with that flag off no
            // code text is drawn at all.
            string codeText = GetCodeText(barcode);
            if (barcode.ShowChecksum && codeText != null && codeText.Length > 0)
            {
                codeTextSize = MeasureText(codeText, g, codeFont, textArea);
            }

            // The origin moves past the left and top quiet zones, converted from barcode.Unit to
            // inches. Every later translation is relative to this point.
            PointF origin = location;
            origin.X += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left);
            origin.Y += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top);
            g.TranslateTransform(origin.X, origin.Y);

            // Rotating about the origin would swing the symbol out of the positive quadrant. An
            // offset equal to the rotated extent is therefore applied first: the full measured
            // size at this page scale, minus the quiet zones already translated. Example: at 90
            // degrees, a 1.2 in tall result with 0.1 in left and right quiet zones shifts x by 1.0
            // in.
            if (barcode.Rotation != Rotate.None)
            {
                // MeasureBarcode returns sizes multiplied by its scale argument, so the rotation
                // offsets below divide by pageScale to get back to inches.
                SymbolMetrics fullSize = MeasureBarcode(barcode, pageScale, size);
                float offsetX = 0f;
                float offsetY = 0f;
                float angle = 0f;
                if (barcode.Rotation == Rotate.Degree90)
                {
                    offsetX = (float)fullSize.GetHeight() / pageScale - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left + barcode.QuietZone.Right);
                    angle = 90f;
                }
                else if (barcode.Rotation == Rotate.Degree270)
                {
                    offsetY = (float)fullSize.GetWidth() / pageScale - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top + barcode.QuietZone.Bottom);
                    angle = 270f;
                }
                else if (barcode.Rotation == Rotate.Degree180)
                {
                    offsetX = (float)fullSize.GetWidth() / pageScale - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left + barcode.QuietZone.Right);
                    offsetY = (float)fullSize.GetHeight() / pageScale - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top + barcode.QuietZone.Bottom);
                    angle = 180f;
                }
                // Both calls prepend to the world transform, so each point is rotated first and
                // then moved by the offset. This brings the rotated drawing back into view.
                g.TranslateTransform(offsetX, offsetY);
                g.RotateTransform(angle);
            }

            // Without UseQuietZoneForText, text starts after the left side margin and spans the
            // symbol width. With it, text starts at the margin's left edge and its area is widened
            // by extraWidth = marginInches.
            float extraWidth = 0f;
            PointF textLocation = PointF.Empty;
            if (!barcode.UseQuietZoneForText)
            {
                textLocation.X += (float)barcode.marginInches;
            }
            else
            {
                extraWidth = (float)barcode.marginInches;
            }

            // Above-text is drawn here, before the bars translation, so it sits at the top of the
            // layout. Data text follows AboveAlignment and code text follows BelowAlignment.
            // Either can end up above or below, depending on the enum name's prefix.
            if (dataTextSize != SizeF.Empty && IsAbove(barcode.AboveAlignment))
            {
                DrawText(barcode.DataText, g, dataFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), barcode.NoticeColor, barcode.AntiAlias, barcode.AboveAlignment, barcode.TextRenderingHint);
            }
            if (codeTextSize != SizeF.Empty && IsAbove(barcode.BelowAlignment))
            {
                // ISBT 128 gets its boxed check character, and EAN/UPC code text above uses the
                // single-line layout of DrawEanUpcTextAbove. All other symbologies draw plain
                // aligned text across the text area.
                if (barcode.Symbology == Symbology.Isbt128 || barcode.Symbology == Symbology.Isbt128DataMatrix)
                {
                    DrawIsbt128Text(g, codeFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), ref barcode, symbolBox);
                }
                else if (barcode.isEanUpc)
                {
                    DrawEanUpcTextAbove(g, codeFont, ref barcode, symbolBox, scaleX, scaleY);
                }
                else
                {
                    DrawCodeText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), barcode, barcode.BelowAlignment);
                }
            }

            // The bars start one side margin in from the left. Vertically they start below the
            // above-text block, and TopMargin is added only when some text is actually above.
            // Example: 0.15 in text and a TopMargin of 0.05 in put the bars at y = 0.2 in.
            float aboveHeight = GetAboveTextHeight(barcode, dataTextSize, codeTextSize);
            float barsOffsetX = (float)barcode.marginInches;
            float barsOffsetY = aboveHeight;
            if (aboveHeight > 0f)
            {
                barsOffsetY += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.TopMargin);
            }
            g.TranslateTransform(barsOffsetX, barsOffsetY);
            // Module rectangles are in natural units, so this scale maps them onto the requested
            // size. It is undone after the modules, logo and markers, so the text drawn below is
            // not stretched.
            if (size != SizeF.Empty)
            {
                g.ScaleTransform(scaleX, scaleY);
            }

            // A bottom logo is painted before the modules so they draw over it. A top logo is
            // painted after them further down.
            if (!string.IsNullOrEmpty(barcode.LogoSource) && barcode.LogoPosition == LogoPosition.Bottom)
            {
                DrawLogo(g, barcode, symbolBox);
            }

            // One brush serves every standard module, the finders, the MaxiCode rings and the DIN
            // marker. It is a tiled texture when LogoAlternateText is set, otherwise a solid
            // BarColor.
            using (Brush barBrush = CreateBarBrush(g, barcode))
            {
                Symbology symbology = barcode.Symbology;
                ArtModuleShape moduleShape = barcode.ArtModuleShape;
                ArtFinderShape finderShape = barcode.ArtFinderShape;

                // Zebra shapes only take effect for licensed symbologies. Otherwise zebra stays
                // false and the modules are drawn one by one, without merging.
                bool zebra = false;
                if (moduleShape == ArtModuleShape.ZebraHorizontal || moduleShape == ArtModuleShape.ZebraVertical)
                {
                    if (BarcodeSettings.IsLicensedSymbology(symbology))
                    {
                        zebra = true;
                    }
                }
                // Direction 2 joins modules side by side into horizontal strips, and direction 1
                // stacks them into vertical strips. ZebraHorizontal picks 2 and every other shape
                // picks 1.
                byte mergeDirection = moduleShape == ArtModuleShape.ZebraHorizontal ? (byte)2 : (byte)1;

                List<ModuleRectangle> allModules = barcode.Bars.GetRectangles();
                // The first rectangle stands in for the module size in the QR finder-region test
                // and the finder geometry. The guard above ensures the list is not empty.
                ModuleRectangle firstModule = allModules.Count > 0 ? allModules[0] : default(ModuleRectangle);
                bool drawQrFinders = false;

                List<ModuleRectangle> modules;
                if (zebra)
                {
                    modules = MergeModules(allModules, mergeDirection);
                }
                else if (SplitRows && BarcodeSettings.IsLicensedSymbology(symbology) && moduleShape == ArtModuleShape.Rect && finderShape == ArtFinderShape.Rect
                    && symbology != Symbology.MaxiCode && symbology != Symbology.DotCode && symbology != Symbology.Pharmacode2D
                    && symbology != Symbology.JABCode && symbology != Symbology.Ultracode)
                {
                    // The two merge orders can produce different counts, and the shorter list is
                    // kept to reduce FillRectangle calls. Example: a solid 2x2 block becomes two
                    // columns in the first pass and then one rectangle in the second.
                    List<ModuleRectangle> columnsFirst = MergeModules(MergeModules(allModules, 1), 2);
                    List<ModuleRectangle> rowsFirst = MergeModules(MergeModules(allModules, 2), 1);
                    modules = columnsFirst.Count < rowsFirst.Count ? columnsFirst : rowsFirst;
                }
                else
                {
                    // Without zebra or split merging, each module rectangle from Bars is drawn as
                    // given.
                    modules = allModules;
                }

                // Art shapes are active when either the module or the finder shape is not a plain
                // rectangle. This only changes drawing for QRCode.
                bool artShapes = moduleShape != ArtModuleShape.Rect || finderShape != ArtFinderShape.Rect;
                int moduleCount = modules.Count;
                for (int i = 0; i < moduleCount; i++)
                {
                    ModuleRectangle module = modules[i];
                    RectangleF rect = new RectangleF((float)module.GetLeft(), (float)module.GetTop(), (float)module.GetWidth(), (float)module.GetHeight());

                    // MaxiCode modules are hexagons. Only those whose bool value is true are
                    // filled; the others take no paint.
                    if (symbology == Symbology.MaxiCode)
                    {
                        if (module.GetBoolValue())
                        {
                            DrawMaxiCodeHexagon(g, ref barcode, rect, barBrush);
                        }
                    }
                    else if (artShapes && symbology == Symbology.QRCode)
                    {
                        // QR art mode replaces the three finder patterns with shaped ones. Any
                        // module lying wholly inside an 8x8-module corner region at the top-left,
                        // top-right or bottom-left is skipped here. Example: with 0.02 in modules,
                        // each region covers 0.16 in from its corner edges.
                        double finderWidth = 8d * firstModule.GetWidth();
                        double finderHeight = 8d * firstModule.GetHeight();
                        bool inFinder = (rect.Left + rect.Width < finderWidth && rect.Top + rect.Height < finderHeight)
                            || (rect.Left > symbolSize.GetWidth() - finderWidth && rect.Top + rect.Height < finderHeight)
                            || (rect.Left + rect.Width < finderWidth && rect.Top + rect.Height > symbolSize.GetHeight() - finderHeight);
                        if (inFinder)
                        {
                            // One module inside a finder region is enough to have all three shaped
                            // finders drawn after the loop.
                            drawQrFinders = true;
                        }
                        else
                        {
                            DrawArtModule(g, barBrush, rect, moduleShape);
                        }
                    }
                    else if (symbology == Symbology.DotCode)
                    {
                        // DotCode draws only set modules, as circles or squares depending on
                        // DotCodeModuleShape.
                        if (module.GetBoolValue())
                        {
                            if (barcode.DotCodeModuleShape == DotCodeModuleShape.Circle)
                            {
                                g.FillEllipse(barBrush, rect);
                            }
                            else
                            {
                                g.FillRectangle(barBrush, rect);
                            }
                        }
                    }
                    else if (symbology == Symbology.MICRE13B)
                    {
                        // MICRE13B glyphs are drawn by BarcodePainter from the character at the
                        // same index in Code, so module i must correspond to character i.
                        // Smoothing is raised to high quality for the glyph and then restored.
                        SmoothingMode previousMode = g.SmoothingMode;
                        if (g.SmoothingMode != SmoothingMode.HighQuality)
                        {
                            g.SmoothingMode = SmoothingMode.HighQuality;
                        }
                        BarcodePainter.DrawBarcodeSymbol(g, barBrush, barcode.Code[i], (float)module.GetLeft(), (float)module.GetTop(), (float)module.GetWidth(), (float)module.GetHeight());
                        g.SmoothingMode = previousMode;
                    }
                    else if ((symbology == Symbology.Pharmacode2D && module.GetIntValue() != 0) || symbology == Symbology.JABCode || symbology == Symbology.Ultracode)
                    {
                        using (SolidBrush colorBrush = new SolidBrush(Color.FromArgb(module.GetIntValue())))
                        {
                            g.FillRectangle(colorBrush, rect);
                        }
                    }
                    else
                    {
                        // Every remaining module, including merged strips, is filled as a plain
                        // rectangle with the bar brush.
                        g.FillRectangle(barBrush, rect);
                    }
                }

                // Each shaped finder is a 7x7-module outline, one module thick, plus a 3x3 centre
                // set two modules in. Example: with 0.02 in modules and a 1 in symbol, the
                // top-right outline starts at x = 0.86 and its centre at x = 0.90.
                if (drawQrFinders)
                {
                    float moduleWidth = (float)firstModule.GetWidth();
                    float symbolWidth = (float)symbolSize.GetWidth();
                    float symbolHeight = (float)symbolSize.GetHeight();
                    // An inset pen keeps the one-module stroke inside each 7-module box instead of
                    // straddling its edge.
                    using (Pen finderPen = new Pen(barBrush, moduleWidth))
                    {
                        finderPen.Alignment = PenAlignment.Inset;
                        DrawFinderOutline(g, finderPen, new RectangleF(0f, 0f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                        DrawFinderOutline(g, finderPen, new RectangleF(symbolWidth - moduleWidth * 7f, 0f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                        DrawFinderOutline(g, finderPen, new RectangleF(0f, symbolHeight - moduleWidth * 7f, moduleWidth * 7f, moduleWidth * 7f), finderShape);
                    }
                    // The centres use the same shape as the outlines. FillFinderCenter draws
                    // nothing for shapes other than Rect, Circle and RoundRect.
                    FillFinderCenter(g, barBrush, new RectangleF(moduleWidth * 2f, moduleWidth * 2f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                    FillFinderCenter(g, barBrush, new RectangleF(symbolWidth - moduleWidth * 5f, moduleWidth * 2f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                    FillFinderCenter(g, barBrush, new RectangleF(moduleWidth * 2f, symbolHeight - moduleWidth * 5f, moduleWidth * 3f, moduleWidth * 3f), finderShape);
                }

                // The MaxiCode bullseye rings are drawn after the hexagons, relative to the bars'
                // origin.
                if (symbology == Symbology.MaxiCode)
                {
                    DrawMaxiCodeFinder(g, ref barcode, PointF.Empty, symbolBox);
                }
                // A top logo is painted after the modules, so it covers them.
                if (!string.IsNullOrEmpty(barcode.LogoSource) && barcode.LogoPosition == LogoPosition.Top)
                {
                    DrawLogo(g, barcode, symbolBox);
                }
                // The Swiss cross is drawn last over the centre of the symbol, using the
                // background color for its light parts.
                if (symbology == Symbology.SwissQRCode)
                {
                    DrawSwissCross(g, symbolBox, barcode.BackColor, barcode.BarColor);
                }
                // The DIN marker triangle is filled with the same bar brush as the modules, in the
                // bottom-right corner.
                if (symbology == Symbology.DINSpecQRCode || symbology == Symbology.DINSpecDataMatrix)
                {
                    DrawDinSpecMarker(g, ref barcode, barBrush);
                }
                // When licenseResult is set, a text built from ConstantTables.ByteTableA is laid
                // out as a bold, centred path. Its size is a third of the shorter symbol side, and
                // it is filled over the symbol in a color from RandomColor.
                if (barcode.licenseResult)
                {
                    using (GraphicsPath watermark = new GraphicsPath())
                    using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        watermark.AddString(Encoding.UTF8.GetString(ConstantTables.ByteTableA), SystemFonts.DefaultFont.FontFamily, (int)FontStyle.Bold,
                            (float)(Math.Min(symbolSize.GetWidth(), symbolSize.GetHeight()) / 3d),
                            new RectangleF(0f, 0f, (float)symbolSize.GetWidth(), (float)symbolSize.GetHeight()), format);
                        using (SolidBrush watermarkBrush = new SolidBrush(BarcodeHelpers.RandomColor()))
                        {
                            g.FillPath(watermarkBrush, watermark);
                        }
                    }
                }
            }

            // This reverses the earlier scale, so the text, bearer bars and ITF marks that follow
            // use unscaled inches. The bars translation is still in effect.
            if (size != SizeF.Empty)
            {
                g.ScaleTransform(1f / scaleX, 1f / scaleY);
            }

            // Below-text is positioned relative to the bars' origin. X is 0 there, or moves back
            // over the side margin when the quiet zone holds text.
            textLocation.X = 0f;
            if (barcode.UseQuietZoneForText)
            {
                textLocation.X -= (float)barcode.marginInches;
            }
            // Y starts at the requested or natural symbol height. BottomMargin is added only when
            // something will be drawn below, matching MeasureBarcode.
            textLocation.Y = (float)symbolSize.GetHeight();
            if (HasTextBelow(barcode, dataTextSize, codeTextSize))
            {
                textLocation.Y += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.BottomMargin);
            }

            // Data text whose AboveAlignment carries the below prefix is drawn under the bars.
            if (dataTextSize != SizeF.Empty && IsBelow(barcode.AboveAlignment))
            {
                DrawText(barcode.DataText, g, dataFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), barcode.NoticeColor, barcode.AntiAlias, barcode.AboveAlignment, barcode.TextRenderingHint);
            }
            if (codeTextSize != SizeF.Empty && IsBelow(barcode.BelowAlignment))
            {
                if (barcode.Symbology == Symbology.Isbt128 || barcode.Symbology == Symbology.Isbt128DataMatrix)
                {
                    DrawIsbt128Text(g, codeFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), ref barcode, symbolBox);
                }
                else if (barcode.ShowText2 && barcode.isEanUpc)
                {
                    if (HasDisplayText(barcode))
                    {
                        DrawCodeText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), barcode, barcode.BelowAlignment);
                    }
                    else
                    {
                        DrawEanUpcText(g, codeFont, ref barcode, symbolBox, scaleX, scaleY);
                    }
                }
                else
                {
                    DrawCodeText(codeText, g, codeFont, textLocation, new SizeF(textArea.Width + extraWidth, 0f), barcode, barcode.BelowAlignment);
                }
            }

            // Bearer bars and ITF-14 marks are drawn in the bars' unscaled coordinate system,
            // after all text.
            if (barcode.drawBearerBars)
            {
                DrawBearerBars(g, ref barcode, symbolBox);
            }
            if (barcode.Symbology == Symbology.Itf14)
            {
                DrawItf14Hmarks(g, ref barcode, symbolBox);
            }
        }
        // This restores the unit, scale and transforms that were saved by BeginContainer at the
        // start.
        g.EndContainer(container);
    }

    /// <summary>
    /// Returns the full output size in inches, multiplied by scale. This is the symbol (or
    /// requested size) plus both side margins and quiet zones, plus the text above and below and
    /// their margins. A zero default is returned when there is nothing to draw. DrawBarcode divides
    /// the result by its page scale to find rotation offsets, and GetEpsCode uses scale 1 as the
    /// page size.
    /// </summary>
    public SymbolMetrics MeasureBarcode(BarcodeSettings barcode, float scale, SizeF size)
    {
        SymbolMetrics result = default(SymbolMetrics);
        // Unlike DrawBarcode, no Graphics is needed, so only the settings and the module list are
        // checked.
        if (barcode == null || barcode.Bars.GetRectangles().Count <= 0)
        {
            return result;
        }

        SymbolMetrics symbolSize = barcode.Bars.GetSize();
        float scaleY = 1f;
        // Only the vertical scale is needed here, for the EAN/UPC digit overhang below the bars.
        if (size != SizeF.Empty)
        {
            scaleY = size.Height / (float)symbolSize.GetHeight();
            symbolSize.SetWidth(size.Width);
            symbolSize.SetHeight(size.Height);
        }
        // The width is the symbol width plus marginInches on both sides plus both quiet zones,
        // times scale. Example: a 2 in symbol, a 0.1 in margin and 0.05 in quiet zones at scale 1
        // give 2.3 in.
        result.SetWidth(result.GetWidth() + (symbolSize.GetWidth() + barcode.marginInches * 2d + BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left + barcode.QuietZone.Right)) * scale);
        // The height starts as the symbol height plus the top and bottom quiet zones. Text and
        // margin heights are added below.
        result.SetHeight(result.GetHeight() + (symbolSize.GetHeight() + BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top + barcode.QuietZone.Bottom)) * scale);

        SizeF textArea = SizeF.Empty;
        // The text area, and the text sizes measured against it, are multiplied by scale so they
        // share units with the result.
        textArea.Width = (float)symbolSize.GetWidth() * scale;
        if (barcode.UseQuietZoneForText)
        {
            textArea.Width += (float)barcode.marginInches * scale;
        }

        SizeF dataTextSize = SizeF.Empty;
        SizeF codeTextSize = SizeF.Empty;

        // A scratch 1x1 bitmap supplies a Graphics for measuring text without a real target
        // surface.
        using (Bitmap bitmap = CreateMeasureBitmap())
        using (Graphics g = Graphics.FromImage(bitmap))
        using (Font codeFont = CreateLabelFont(ref barcode))
        using (Font dataFont = CreateDataFont(ref barcode))
        {
            // Inch units and the requested scale make MeasureString report sizes in the same terms
            // as the drawing surface.
            g.PageUnit = GraphicsUnit.Inch;
            g.PageScale = scale;
            if (barcode.DataText != null && barcode.DataText.Length > 0)
            {
                dataTextSize = MeasureText(barcode.DataText, g, dataFont, textArea);
                dataTextSize.Height *= scale;
                dataTextSize.Width *= scale;
            }
            string codeText = GetCodeText(barcode);
            if (barcode.ShowChecksum && codeText != null && codeText.Length > 0)
            {
                codeTextSize = MeasureText(codeText, g, codeFont, textArea);
                codeTextSize.Height *= scale;
                codeTextSize.Width *= scale;
            }

            // The above-text height follows the same rule as in DrawBarcode, and TopMargin counts
            // only when that height is non-zero.
            float aboveHeight = GetAboveTextHeight(barcode, dataTextSize, codeTextSize);
            result.SetHeight(result.GetHeight() + aboveHeight);
            if (aboveHeight > 0f)
            {
                result.SetHeight(result.GetHeight() + (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.TopMargin) * scale);
            }
            // BottomMargin counts only when HasTextBelow finds data or code text aligned below.
            if (HasTextBelow(barcode, dataTextSize, codeTextSize))
            {
                result.SetHeight(result.GetHeight() + (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.BottomMargin) * scale);
            }

            // The below-text height starts from the data text when it is below. The code text can
            // raise it but never adds to it.
            float belowHeight = 0f;
            if (dataTextSize != SizeF.Empty && IsBelow(barcode.AboveAlignment))
            {
                belowHeight = dataTextSize.Height;
            }
            if (codeTextSize != SizeF.Empty && IsBelow(barcode.BelowAlignment))
            {
                // EAN/UPC digit groups start at the bar height and may hang past the taller guard
                // bars. Only the part reaching below BarcodeHeight adds height. Example: 0.8 in
                // bars, 0.15 in text and 0.9 in guards give 0.95 - 0.9 = 0.05 in extra.
                if (barcode.ShowText2 && barcode.isEanUpc && !HasDisplayText(barcode))
                {
                    double textBottom = (BarcodeHelpers.ToInches(barcode.Unit, barcode.BarHeight) * scaleY + MeasureText(ResourceStrings.GetString(2108218394), g, codeFont, SizeF.Empty).Height) * scale;
                    double guardBottom = BarcodeHelpers.ToInches(barcode.Unit, barcode.BarcodeHeight) * scaleY * scale;
                    if (textBottom > guardBottom)
                    {
                        // When data text is also below, the larger of the two heights is kept;
                        // otherwise the overhang alone is used.
                        if (belowHeight > 0f)
                        {
                            belowHeight = Math.Max(belowHeight, (float)(textBottom - guardBottom));
                        }
                        else
                        {
                            belowHeight += (float)(textBottom - guardBottom);
                        }
                    }
                }
                else
                {
                    // Plain code text below competes with the data text height, and the larger one
                    // is kept.
                    belowHeight = Math.Max(belowHeight, codeTextSize.Height);
                }
            }
            result.SetHeight(result.GetHeight() + belowHeight);
        }
        return result;
    }

    /// <summary>
    /// The bitmap exists only to create a Graphics for measuring. Callers dispose it in using
    /// blocks.
    /// </summary>
    private Bitmap CreateMeasureBitmap()
    {
        return new Bitmap(1, 1);
    }

    /// <summary>
    /// Builds the font for code text from FontName, with its em size taken from ModuleWidth. It is
    /// bold when ShowCheckDigit is set, and the italic, underline and strikeout flags are added on
    /// top. A null barcode or any exception during construction, such as an invalid size or family,
    /// returns null.
    /// </summary>
    internal Font CreateLabelFont(ref BarcodeSettings barcode)
    {
        try
        {
            if (barcode != null)
            {
                FontStyle style = FontStyle.Regular;
                if (barcode.ShowCheckDigit)
                {
                    style = FontStyle.Bold;
                }
                if (barcode.FontItalic)
                {
                    style |= FontStyle.Italic;
                }
                if (barcode.FontUnderline)
                {
                    style |= FontStyle.Underline;
                }
                if (barcode.FontStrikeout)
                {
                    style |= FontStyle.Strikeout;
                }
                return new Font(barcode.FontName, (float)barcode.ModuleWidth, style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Builds the data-text font from NoticeFontName and NoticeFontSize, with bold, italic,
    /// underline and strikeout taken from the Notice flags. Like CreateLabelFont, it returns null
    /// on a null barcode or any construction error.
    /// </summary>
    internal Font CreateDataFont(ref BarcodeSettings barcode)
    {
        try
        {
            if (barcode != null)
            {
                FontStyle style = FontStyle.Regular;
                if (barcode.NoticeBold)
                {
                    style = FontStyle.Bold;
                }
                if (barcode.NoticeItalic)
                {
                    style |= FontStyle.Italic;
                }
                if (barcode.NoticeUnderline)
                {
                    style |= FontStyle.Underline;
                }
                if (barcode.NoticeStrikeout)
                {
                    style |= FontStyle.Strikeout;
                }
                return new Font(barcode.NoticeFontName, (float)barcode.NoticeFontSize, style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Measures one string with a typographic, centred, no-wrap format trimmed by character,
    /// limited by layoutArea. The same format rules are used by CreateStringFormat for drawing, so
    /// measured and drawn extents agree.
    /// </summary>
    internal SizeF MeasureText(string text, Graphics g, Font font, SizeF layoutArea)
    {
        try
        {
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.Character;
                return g.MeasureString(text, font, layoutArea, format);
            }
        }
        catch
        {
            // Any measuring failure, such as a null font or text, yields SizeF.Empty. Callers
            // treat that as no text, and it adds no height.
            return SizeF.Empty;
        }
    }

    /// <summary>
    /// NoticeText, when it is not blank, replaces the generated customText as the human-readable
    /// code line.
    /// </summary>
    private static string GetCodeText(BarcodeSettings barcode)
    {
        if (HasDisplayText(barcode))
        {
            return barcode.NoticeText;
        }
        return barcode.customText;
    }

    /// <summary>
    /// Whitespace-only NoticeText counts as absent.
    /// </summary>
    private static bool HasDisplayText(BarcodeSettings barcode)
    {
        return barcode.NoticeText != null && barcode.NoticeText.Trim() != string.Empty;
    }

    /// <summary>
    /// Alignment is classified by the prefix of its enum name, compared with a resource string. A
    /// value whose name matches neither prefix is neither above nor below, and its text is not
    /// drawn.
    /// </summary>
    private static bool IsAbove(Alignment alignment)
    {
        return alignment.ToString().StartsWith(ResourceStrings.GetString(2108222264));
    }

    /// <summary>
    /// The below counterpart of IsAbove uses a different resource prefix. Both are evaluated
    /// separately, so callers check each.
    /// </summary>
    private static bool IsBelow(Alignment alignment)
    {
        return alignment.ToString().StartsWith(ResourceStrings.GetString(2108222212));
    }

    /// <summary>
    /// Tests the suffix of the alignment's enum name against the resource string with the given id.
    /// The ISBT 128 box and EPS layout code use it to tell horizontal alignments apart.
    /// </summary>
    private static bool AlignmentEndsWith(Alignment alignment, int resourceId)
    {
        return alignment.ToString().EndsWith(ResourceStrings.GetString(resourceId));
    }

    /// <summary>
    /// Returns the height reserved above the bars. When one text exists, it counts only if its
    /// alignment is above. When both exist, one height is used: the code text's if BelowAlignment
    /// is above, else the data text's. When neither was measured, the result is zero.
    /// </summary>
    private static float GetAboveTextHeight(BarcodeSettings barcode, SizeF dataTextSize, SizeF codeTextSize)
    {
        float height = 0f;
        if (dataTextSize != SizeF.Empty && codeTextSize == SizeF.Empty)
        {
            if (IsAbove(barcode.AboveAlignment))
            {
                height += dataTextSize.Height;
            }
        }
        else if (dataTextSize == SizeF.Empty && codeTextSize != SizeF.Empty)
        {
            if (IsAbove(barcode.BelowAlignment))
            {
                height += codeTextSize.Height;
            }
        }
        else if (IsAbove(barcode.BelowAlignment))
        {
            height += codeTextSize.Height;
        }
        else
        {
            height += dataTextSize.Height;
        }
        return height;
    }

    /// <summary>
    /// True when a measured data or code text is aligned below. It controls whether BottomMargin is
    /// added in drawing, measuring and EPS output.
    /// </summary>
    private static bool HasTextBelow(BarcodeSettings barcode, SizeF dataTextSize, SizeF codeTextSize)
    {
        return (dataTextSize != SizeF.Empty && IsBelow(barcode.AboveAlignment))
            || (codeTextSize != SizeF.Empty && IsBelow(barcode.BelowAlignment));
    }

    /// <summary>
    /// These groups share one digit layout in DrawEanUpcText and AddEpsEanUpcText. The CCA and CCB
    /// composite variants fall in the group of their base code.
    /// </summary>
    private static bool IsEan8Family(Symbology symbology)
    {
        return symbology == Symbology.Ean8 || symbology == Symbology.Jan8 || symbology == Symbology.EanVelocity
            || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB;
    }

    private static bool IsEan13Family(Symbology symbology)
    {
        return symbology == Symbology.Ean13 || symbology == Symbology.Jan13 || symbology == Symbology.Ean99
            || symbology == Symbology.Isbn || symbology == Symbology.Ismn || symbology == Symbology.Issn
            || symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB;
    }

    private static bool IsUpcAFamily(Symbology symbology)
    {
        return symbology == Symbology.UpcA || symbology == Symbology.UpcACCA || symbology == Symbology.UpcACCB;
    }

    private static bool IsUpcEFamily(Symbology symbology)
    {
        return symbology == Symbology.UpcE || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// In composite EAN/UPC variants the encoded height exceeds the linear bar height.
    /// GetCompositeOffset measures that difference for supplement placement.
    /// </summary>
    private static bool IsCompositeEanUpc(Symbology symbology)
    {
        return symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB || symbology == Symbology.Ean8CCA
            || symbology == Symbology.Ean8CCB || symbology == Symbology.UpcACCA || symbology == Symbology.UpcACCB
            || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// For composite EAN/UPC it returns the encoded height in inches minus the taller of BarHeight
    /// and, with ShowText2, BarcodeHeight; for anything else it returns zero. Example: an encoded
    /// 1.3 in, BarHeight 0.8 in and BarcodeHeight 0.9 in give 0.4 in.
    /// </summary>
    private static double GetCompositeOffset(BarcodeSettings barcode)
    {
        double offset = 0d;
        if (IsCompositeEanUpc(barcode.Symbology))
        {
            double guardHeight = barcode.ShowText2 ? barcode.BarcodeHeight : 0d;
            offset = barcode.Bars.GetSize().GetHeight() - BarcodeHelpers.ToInches(barcode.Unit, Math.Max(guardHeight, barcode.BarHeight));
        }
        return offset;
    }

    /// <summary>
    /// Fills one QR module in the chosen art shape within its cell. Dot shrinks the cell before the
    /// ellipse, RoundRect rounds the corners at 20% of the width, and Diamond joins the edge
    /// midpoints. Zebra shapes shrink slightly and round into a capsule; any other shape falls back
    /// to a plain rectangle.
    /// </summary>
    private static void DrawArtModule(Graphics g, Brush brush, RectangleF rect, ArtModuleShape shape)
    {
        if (shape == ArtModuleShape.Circle)
        {
            g.FillEllipse(brush, rect);
        }
        else if (shape == ArtModuleShape.Dot)
        {
            // Inflating by -10% on each side removes 20% of each dimension. Example: a 0.02 in
            // cell becomes a 0.016 in dot.
            rect.Inflate(-rect.Width * 0.1f, -rect.Height * 0.1f);
            g.FillEllipse(brush, rect);
        }
        else if (shape == ArtModuleShape.RoundRect)
        {
            using (GraphicsPath path = CreateRoundedRectPath(rect, rect.Width * 0.2f))
            {
                g.FillPath(brush, path);
            }
        }
        else if (shape == ArtModuleShape.Diamond)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                PointF top = new PointF(rect.Left + rect.Width / 2f, rect.Top);
                PointF right = new PointF(rect.Right, rect.Top + rect.Height / 2f);
                PointF bottom = new PointF(rect.Left + rect.Width / 2f, rect.Bottom);
                PointF left = new PointF(rect.Left, rect.Top + rect.Height / 2f);
                path.AddLine(top, right);
                path.AddLine(right, bottom);
                path.AddLine(bottom, left);
                path.CloseFigure();
                g.FillPath(brush, path);
            }
        }
        else if (shape == ArtModuleShape.ZebraVertical || shape == ArtModuleShape.ZebraHorizontal)
        {
            // The zebra strip shrinks by 5% per side, and its radius of half the shorter side
            // makes CreateRoundedRectPath return a capsule with fully round ends.
            rect.Inflate(-rect.Width * 0.05f, -rect.Height * 0.05f);
            using (GraphicsPath path = CreateRoundedRectPath(rect, Math.Min(rect.Width, rect.Height) / 2f))
            {
                g.FillPath(brush, path);
            }
        }
        else
        {
            g.FillRectangle(brush, rect);
        }
    }

    /// <summary>
    /// Strokes one QR finder outline. Shapes other than Rect, Circle and RoundRect draw nothing.
    /// </summary>
    private static void DrawFinderOutline(Graphics g, Pen pen, RectangleF bounds, ArtFinderShape shape)
    {
        if (shape == ArtFinderShape.Rect)
        {
            g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }
        else if (shape == ArtFinderShape.Circle)
        {
            g.DrawEllipse(pen, bounds);
        }
        else if (shape == ArtFinderShape.RoundRect)
        {
            using (GraphicsPath path = CreateRoundedRectPath(bounds, bounds.Width * 0.2f))
            {
                g.DrawPath(pen, path);
            }
        }
    }

    /// <summary>
    /// Fills the 3x3 finder centre in the same shape as the outline, again drawing nothing for
    /// other shapes.
    /// </summary>
    private static void FillFinderCenter(Graphics g, Brush brush, RectangleF bounds, ArtFinderShape shape)
    {
        if (shape == ArtFinderShape.Rect)
        {
            g.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }
        else if (shape == ArtFinderShape.Circle)
        {
            g.FillEllipse(brush, bounds);
        }
        else if (shape == ArtFinderShape.RoundRect)
        {
            using (GraphicsPath path = CreateRoundedRectPath(bounds, bounds.Width * 0.2f))
            {
                g.FillPath(brush, path);
            }
        }
    }

    /// <summary>
    /// Code text is drawn in ForeColor, while data text passes NoticeColor directly to DrawText.
    /// </summary>
    private void DrawCodeText(string text, Graphics g, Font font, PointF location, SizeF area, BarcodeSettings barcode, Alignment alignment)
    {
        DrawText(text, g, font, location, area, barcode.ForeColor, barcode.AntiAlias, alignment, barcode.TextRenderingHint);
    }

    /// <summary>
    /// AntiAlias overrides the configured TextRenderingHint, and the hint stays set on g for later
    /// text. Justified alignments go to DrawJustifiedText. Anything else is drawn in one rectangle
    /// with a format from CreateStringFormat. Errors are swallowed, so a null font draws nothing.
    /// </summary>
    private void DrawText(string text, Graphics g, Font font, PointF location, SizeF area, Color color, bool antiAlias, Alignment alignment, TextRenderingHint renderingHint)
    {
        try
        {
            if (antiAlias)
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
            else
            {
                g.TextRenderingHint = renderingHint;
            }
            if (alignment == Alignment.AboveJustify || alignment == Alignment.BelowJustify)
            {
                DrawJustifiedText(g, text, font, location, area.Width, area.Height, color);
                return;
            }
            // A zero height, as passed by the callers that place text above or below, becomes the
            // text's natural height. Example: a 0.15 in tall line gets a 0.15 in rectangle.
            if (area.Height == 0f)
            {
                area.Height = MeasureText(text, g, font, SizeF.Empty).Height;
            }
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
    /// Splits text into lines on a resource separator and on Environment.NewLine, measures each
    /// character, and spreads each line's leftover width evenly between its characters. With n
    /// characters the gap is (width - measured widths) / (n - 1).
    /// </summary>
    private void DrawJustifiedText(Graphics g, string text, Font font, PointF location, double width, double height, Color color)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        string[] lines = text.Split(new string[] { ResourceStrings.GetString(2108222224), Environment.NewLine }, StringSplitOptions.None);
        int maxLength = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            maxLength = Math.Max(maxLength, lines[i].Length);
        }
        // The grids are sized by the longest line. Shorter lines leave null characters and zero
        // sizes in their trailing cells.
        string[,] characters = new string[lines.Length, maxLength];
        SizeF[,] sizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];

        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < lines.Length; i++)
            {
                double usedWidth = 0d;
                List<RectangleF> bounds = MeasureCharacters(g, font, lines[i]);
                for (int j = 0; j < bounds.Count; j++)
                {
                    string character = lines[i].Substring(j, 1);
                    SizeF characterSize = bounds[j].Size;
                    usedWidth += characterSize.Width;
                    characters[i, j] = character;
                    sizes[i, j] = characterSize;
                }
                // Example: five characters totalling 0.5 in on a 1.0 in width leave 0.5 in free,
                // so each of the four gaps is 0.125 in. A single character gets half the free
                // width instead.
                double freeWidth = width - usedWidth;
                if (lines[i].Length > 1)
                {
                    spacing[i] = freeWidth / (lines[i].Length - 1);
                }
                else
                {
                    spacing[i] = freeWidth / 2d;
                }
            }

            double x = location.X;
            float lineOffset = 0f;
            float lineHeight = font.GetHeight() / g.PageScale;
            using (SolidBrush brush = new SolidBrush(color))
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    // A one-character line is moved right by half the free width, which centres
                    // it.
                    if (lines[i].Length == 1)
                    {
                        x += spacing[i];
                    }
                    for (int j = 0; j < characters.GetLength(1); j++)
                    {
                        PointF characterLocation = new PointF((float)x, location.Y + lineOffset);
                        RectangleF characterRect;
                        if (height > 0d)
                        {
                            characterRect = new RectangleF(characterLocation, new SizeF(sizes[i, j].Width, (float)height));
                        }
                        else
                        {
                            characterRect = new RectangleF(characterLocation, sizes[i, j]);
                        }
                        if (font.Italic)
                        {
                            characterRect.Width = 0f;
                        }
                        g.DrawString(characters[i, j], font, brush, characterRect, format);
                        x += sizes[i, j].Width + spacing[i];
                    }
                    // Each line starts again at the left edge and moves down by a fixed step
                    // derived from the font height.
                    x = location.X;
                    lineOffset += lineHeight / 96f;
                }
            }
        }
    }

    /// <summary>
    /// Draws EAN/UPC digits in groups under the bars, aligned to the digit spans reported by Bars,
    /// with x multiplied by scaleX. The digits come from customText, which must hold at least 8
    /// (EAN-8, UPC-E), 12 (UPC-A) or 13 (EAN-13) characters. Shorter text throws in Substring, and
    /// the catch leaves the remaining groups undrawn.
    /// </summary>
    private void DrawEanUpcText(Graphics g, Font font, ref BarcodeSettings barcode, SizeF symbolBox, float scaleX, float scaleY)
    {
        try
        {
            SizeF checkMarkSize = SizeF.Empty;
            if (barcode.ShowLightMargin)
            {
                checkMarkSize = MeasureText(ResourceStrings.GetString(2108222232), g, font, SizeF.Empty);
            }
            Symbology symbology = barcode.Symbology;
            double barHeight = barcode.BarHeight;
            // For composites, the encoded height is converted back to barcode units and shortened
            // by the guard extension when ShowText2 is set. Example: an encoded 1.3 in with
            // BarcodeHeight 0.9 and BarHeight 0.8 gives 1.2.
            if (IsCompositeEanUpc(symbology))
            {
                SymbolMetrics encodedSize = barcode.Bars.GetSize();
                barHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, encodedSize.GetHeight(), barcode.Unit);
                if (barcode.ShowText2 && barcode.BarcodeHeight - barcode.BarHeight > 0d)
                {
                    barHeight -= barcode.BarcodeHeight - barcode.BarHeight;
                }
            }

            // The digits start below the scaled bar height plus BottomMargin, measured from the
            // bars' origin.
            PointF location = new PointF(0f, (float)(BarcodeHelpers.ToInches(barcode.Unit, barHeight) * scaleY + BarcodeHelpers.ToInches(barcode.Unit, barcode.BottomMargin)));
            SizeF digitSize = MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty);
            SizeF area = new SizeF(0f, digitSize.Height);
            string digits = barcode.customText;

            // In EAN-8, characters 0 to 3 go over the left digit span and 4 to 7 over the right.
            // Each group is aligned within its span by BelowAlignment.
            if (IsEan8Family(symbology))
            {
                location.X = (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(0, 4), g, font, location, area, barcode, barcode.BelowAlignment);
                location.X = (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(4, 4), g, font, location, area, barcode, barcode.BelowAlignment);
                if (barcode.ShowLightMargin)
                {
                    location.X = -(float)barcode.marginInches;
                    area.Width = (float)barcode.marginInches;
                    // With ShowLightMargin, one marker string goes into the left margin. When
                    // there is no supplement, another goes right-aligned just past the symbol end.
                    DrawCodeText(ResourceStrings.GetString(2108222304), g, font, location, area, barcode, Alignment.BelowLeft);
                    if (barcode.Supplement == Supplement.None)
                    {
                        location.X = (float)barcode.Bars.GetSymbolEnd() * scaleX;
                        area.Width = (float)barcode.marginInches;
                        DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.BelowRight);
                    }
                }
            }
            else if (IsEan13Family(symbology))
            {
                location.X = -(float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(digits.Substring(0, 1), g, font, location, area, barcode, Alignment.BelowLeft);
                location.X = (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(1, 6), g, font, location, area, barcode, barcode.BelowAlignment);
                location.X = (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(7, 6), g, font, location, area, barcode, barcode.BelowAlignment);
                if (barcode.ShowLightMargin && barcode.Supplement == Supplement.None)
                {
                    location.X = (float)barcode.Bars.GetSymbolEnd() * scaleX;
                    area.Width = (float)barcode.marginInches;
                    DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.BelowRight);
                }
            }
            else if (IsUpcAFamily(symbology))
            {
                location.X = -(float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(digits.Substring(0, 1), g, font, location, area, barcode, Alignment.BelowLeft);
                location.X = (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(1, 5), g, font, location, area, barcode, barcode.BelowAlignment);
                location.X = (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(6, 5), g, font, location, area, barcode, barcode.BelowAlignment);
                location.X = (float)barcode.Bars.GetSymbolEnd() * scaleX;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(digits.Substring(11, 1), g, font, location, area, barcode, Alignment.BelowRight);
            }
            else if (IsUpcEFamily(symbology))
            {
                location.X = -(float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(digits.Substring(0, 1), g, font, location, area, barcode, Alignment.BelowLeft);
                location.X = (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                DrawCodeText(digits.Substring(1, 6), g, font, location, area, barcode, barcode.BelowAlignment);
                location.X = (float)barcode.Bars.GetSymbolEnd() * scaleX;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(digits.Substring(7, 1), g, font, location, area, barcode, Alignment.BelowRight);
            }

            // The supplement's y positions are moved by the composite extra height, which is zero
            // for non-composite codes.
            double compositeOffset = GetCompositeOffset(barcode);
            // With a supplement, the right-margin marker moves to the supplement row. Its y is
            // SupplementSeparation minus TopMargin in inches, plus the composite offset, minus its
            // own height, so its bottom lands at that position.
            if (barcode.ShowLightMargin && barcode.Supplement != Supplement.None)
            {
                location.X = symbolBox.Width;
                location.Y = (float)(BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + compositeOffset) - checkMarkSize.Height;
                area.Width = (float)barcode.marginInches;
                area.Height = checkMarkSize.Height;
                DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.AboveRight);
            }
            // The supplement text starts SupplementSeparation past the symbol end and runs to the
            // right edge of symbolBox. Its bottom lands at the same y as the marker's.
            if (barcode.Supplement != Supplement.None)
            {
                SizeF supplementSize = MeasureText(barcode.SupplementCode, g, font, SizeF.Empty);
                location.X = (float)(barcode.Bars.GetSymbolEnd() + BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation)) * scaleX;
                location.Y = (float)(BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + compositeOffset) - supplementSize.Height;
                area.Width = symbolBox.Width - location.X;
                area.Height = supplementSize.Height;
                DrawCodeText(barcode.SupplementCode, g, font, location, area, barcode, barcode.BelowAlignment);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Used when EAN/UPC code text is above. The whole customText goes on one line across the
    /// symbol, followed by the same light-margin markers and supplement text as below. It runs
    /// before the bars translation, so each x includes marginInches.
    /// </summary>
    private void DrawEanUpcTextAbove(Graphics g, Font font, ref BarcodeSettings barcode, SizeF symbolBox, float scaleX, float scaleY)
    {
        try
        {
            SizeF checkMarkSize = SizeF.Empty;
            if (barcode.ShowLightMargin)
            {
                checkMarkSize = MeasureText(ResourceStrings.GetString(2108222232), g, font, SizeF.Empty);
            }
            PointF location = PointF.Empty;
            SizeF digitSize = MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty);
            SizeF area = new SizeF(0f, digitSize.Height);
            // The line starts after the left margin and spans up to the symbol end, scaled
            // horizontally.
            location.X = (float)barcode.marginInches;
            area.Width = (float)barcode.Bars.GetSymbolEnd() * scaleX;
            DrawCodeText(barcode.customText, g, font, location, area, barcode, barcode.BelowAlignment);

            Symbology symbology = barcode.Symbology;
            if (IsEan8Family(symbology))
            {
                if (barcode.ShowLightMargin)
                {
                    location.X = 0f;
                    area.Width = (float)barcode.marginInches;
                    DrawCodeText(ResourceStrings.GetString(2108222304), g, font, location, area, barcode, Alignment.BelowLeft);
                    if (barcode.Supplement == Supplement.None)
                    {
                        // The right marker sits past the symbol end and the left margin, both
                        // multiplied by scaleX.
                        location.X = (float)(barcode.Bars.GetSymbolEnd() + barcode.marginInches) * scaleX;
                        area.Width = (float)barcode.marginInches;
                        DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.BelowRight);
                    }
                }
            }
            else if (IsEan13Family(symbology) && barcode.ShowLightMargin && barcode.Supplement == Supplement.None)
            {
                location.X = (float)(barcode.Bars.GetSymbolEnd() + barcode.marginInches) * scaleX;
                area.Width = (float)barcode.marginInches;
                DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.BelowRight);
            }

            // Supplement items use the same vertical rule as DrawEanUpcText, but without
            // subtracting the text height, and with x shifted by the margin.
            double compositeOffset = GetCompositeOffset(barcode);
            if (barcode.ShowLightMargin && barcode.Supplement != Supplement.None)
            {
                location.X = symbolBox.Width + (float)barcode.marginInches;
                location.Y = (float)(BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + compositeOffset);
                area.Width = (float)barcode.marginInches;
                area.Height = checkMarkSize.Height;
                DrawCodeText(ResourceStrings.GetString(2108222232), g, font, location, area, barcode, Alignment.AboveRight);
            }
            if (barcode.Supplement != Supplement.None)
            {
                SizeF supplementSize = MeasureText(barcode.SupplementCode, g, font, SizeF.Empty);
                location.X = (float)(barcode.Bars.GetSymbolEnd() + BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation) + barcode.marginInches) * scaleX;
                location.Y = (float)(BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + compositeOffset);
                area.Width = symbolBox.Width - location.X + (float)barcode.marginInches;
                area.Height = supplementSize.Height;
                DrawCodeText(barcode.SupplementCode, g, font, location, area, barcode, barcode.BelowAlignment);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Draws ISBT 128 text and, when the data structure has a check character, a thin box around
    /// it. Non-DS001 structures draw the full text first. DS001 instead draws the check character,
    /// two flag characters set vertically, and then the first 16 characters, each placed to the
    /// left of the previous with one measured space between.
    /// </summary>
    private void DrawIsbt128Text(Graphics g, Font font, PointF location, SizeF area, ref BarcodeSettings barcode, SizeF symbolBox)
    {
        try
        {
            if (barcode.Symbology != Symbology.Isbt128 && barcode.Symbology != Symbology.Isbt128DataMatrix)
            {
                return;
            }
            Alignment alignment = barcode.BelowAlignment;
            string digits = barcode.customText;
            SizeF textSize = MeasureText(digits, g, font, SizeF.Empty);
            // hasCheckDigit is indexed by the data structure's integer value. The last character
            // of customText is taken as the check character.
            bool hasCheckCharacter = Isbt128Barcode.hasCheckDigit[(int)barcode.Isbt128DataStructure];
            string checkCharacter = string.Empty;
            SizeF checkSize = SizeF.Empty;
            if (hasCheckCharacter)
            {
                checkCharacter = digits.Substring(digits.Length - 1, 1);
                checkSize = MeasureText(checkCharacter, g, font, SizeF.Empty);
            }

            // DS001 swaps an alignment with the tested suffix for centred alignment on the same
            // side, because its pieces are placed one by one.
            bool usesDs001Layout = barcode.Isbt128DataStructure == Isbt128DataStructure.DS001;
            if (usesDs001Layout)
            {
                if (AlignmentEndsWith(barcode.BelowAlignment, 2108222312))
                {
                    alignment = IsAbove(barcode.BelowAlignment) ? Alignment.AboveCenter : Alignment.BelowCenter;
                }
            }
            else
            {
                // Other structures draw the whole string with the configured alignment, and only
                // the box is added afterward.
                DrawCodeText(digits, g, font, location, area, barcode, alignment);
            }

            // Without a check character there is nothing to box, so drawing ends after the text.
            if (!hasCheckCharacter)
            {
                return;
            }
            // With the tested suffix, the text is treated as spanning the symbol width, plus the
            // margin when the quiet zone holds text, so the box goes at the right end.
            if (AlignmentEndsWith(alignment, 2108222312))
            {
                textSize.Width = symbolBox.Width + (float)(barcode.UseQuietZoneForText ? barcode.marginInches : 0d);
            }
            // A fixed thin pen in ForeColor outlines the check character.
            using (Pen boxPen = new Pen(barcode.ForeColor, 0.010416667f))
            {
                RectangleF box = RectangleF.Empty;
                // box.X is the check character's left edge: the right end of the text span minus
                // the character width. When the text is above, marginInches is added, because that
                // text is drawn before the bars translation.
                if (AlignmentEndsWith(alignment, 2108222312))
                {
                    box.X = textSize.Width - checkSize.Width;
                    if (IsAbove(barcode.BelowAlignment))
                    {
                        box.X += (float)barcode.marginInches;
                    }
                }
                else if (AlignmentEndsWith(alignment, 2108222326))
                {
                    if (barcode.UseQuietZoneForText)
                    {
                        box.X = symbolBox.Width - checkSize.Width + (float)barcode.marginInches;
                    }
                    else
                    {
                        box.X = symbolBox.Width - checkSize.Width;
                    }
                    if (IsAbove(alignment))
                    {
                        box.X += (float)barcode.marginInches;
                    }
                }
                else if (AlignmentEndsWith(alignment, 2108222274))
                {
                    if (barcode.UseQuietZoneForText)
                    {
                        box.X = textSize.Width - checkSize.Width;
                    }
                    else
                    {
                        box.X = textSize.Width - checkSize.Width + (float)barcode.marginInches;
                    }
                    if (alignment == Alignment.BelowLeft)
                    {
                        box.X -= (float)barcode.marginInches;
                    }
                }
                else if (AlignmentEndsWith(alignment, 2108222285))
                {
                    box.X = (symbolBox.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
                    if (IsAbove(alignment))
                    {
                        box.X += (float)barcode.marginInches;
                    }
                }
                // The box shares the text's y and takes the check character's measured size.
                box.Y = location.Y;
                box.Width = checkSize.Width;
                box.Height = checkSize.Height;

                // DS001 pieces are placed from right to left, starting at the box.
                if (usesDs001Layout)
                {
                    DrawCodeText(checkCharacter, g, font, box.Location, SizeF.Empty, barcode, Alignment.BelowLeft);
                    SizeF spaceSize = MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty);

                    // DS001 needs at least 18 characters plus the check character. Shorter text
                    // throws here, and the catch skips the rest, including the box.
                    string flags = digits.Substring(16, 2);
                    SizeF flagsSize = MeasureText(flags, g, font, SizeF.Empty);
                    RectangleF flagsRect = new RectangleF(location, flagsSize);
                    flagsRect.X = box.X - spaceSize.Width - flagsSize.Width;
                    using (StringFormat verticalFormat = CreateStringFormat(Alignment.BelowCenter))
                    {
                        // Vertical direction stacks the two flag characters, laid out to the left
                        // of the check character with one space between.
                        verticalFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                        // Fonts with an even em size are shifted down by a fixed small amount
                        // before drawing.
                        float shift = font.Size % 2f == 0f ? 0.010416667f : 0f;
                        using (SolidBrush flagsBrush = new SolidBrush(barcode.ForeColor))
                        {
                            flagsRect.Y += shift;
                            g.DrawString(flags, font, flagsBrush, flagsRect, verticalFormat);
                        }
                    }

                    // The first 16 characters go left of the flags, unless the alignment has the
                    // tested suffix, in which case they keep the text's starting x.
                    string donationNumber = digits.Substring(0, 16);
                    SizeF donationSize = MeasureText(donationNumber, g, font, SizeF.Empty);
                    RectangleF donationRect = new RectangleF(location, donationSize);
                    if (!AlignmentEndsWith(alignment, 2108222274))
                    {
                        donationRect.X = flagsRect.X - spaceSize.Width - donationSize.Width;
                    }
                    using (StringFormat leftFormat = CreateStringFormat(Alignment.BelowLeft))
                    using (SolidBrush donationBrush = new SolidBrush(barcode.ForeColor))
                    {
                        g.DrawString(donationNumber, font, donationBrush, donationRect, leftFormat);
                    }
                }

                // The box grows by a fixed margin on every side before it is outlined, so the
                // rectangle does not touch the glyph.
                float margin = 0.020833334f;
                box.Inflate(margin, margin);
                g.DrawRectangle(boxPen, box.X, box.Y, box.Width, box.Height);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Maps Center to Center, Left and Justify to Near, and Right to Far, for both the above and
    /// below variants; other values keep the default. Every format is vertically centred, no-wrap
    /// and trimmed by character. The caller disposes it.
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
    /// Draws bearer bars with a pen BearerBarWidth wide, in the bars' unscaled coordinates. Nothing
    /// is drawn when the style is None or the width is not positive.
    /// </summary>
    private void DrawBearerBars(Graphics g, ref BarcodeSettings barcode, SizeF symbolBox)
    {
        if (barcode.BearerBarStyle == BearerBarStyle.None || barcode.BearerBarWidth <= 0d)
        {
            return;
        }
        double barWidth = BarcodeHelpers.ToInches(barcode.Unit, barcode.BearerBarWidth);
        float halfWidth = (float)barWidth / 2f;
        float sideText = (float)barcode.marginInches;
        using (Brush brush = CreateBarBrush(g, barcode))
        using (Pen pen = new Pen(brush, (float)barWidth))
        {
            if (barcode.BearerBarStyle == BearerBarStyle.Frame)
            {
                // The frame spans the symbol plus both side margins. It is inset by half the pen
                // width so its outer edge meets the box. Example: with a 0.05 in bar, the frame's
                // stroke centre lies 0.025 in inside the top edge.
                RectangleF frame = new RectangleF(halfWidth - sideText, halfWidth, (float)(symbolBox.Width + barcode.marginInches * 2d - barWidth), (float)(symbolBox.Height - barWidth));
                g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
            }
            else if (barcode.BearerBarStyle == BearerBarStyle.HorizontalRules)
            {
                // The horizontal rules run from the left margin edge to the right margin edge,
                // with their centres half a bar width inside the top and bottom edges.
                g.DrawLine(pen, -sideText, halfWidth, (float)(symbolBox.Width + barcode.marginInches), halfWidth);
                g.DrawLine(pen, -sideText, symbolBox.Height - halfWidth, (float)(symbolBox.Width + barcode.marginInches), symbolBox.Height - halfWidth);
            }
        }
    }

    /// <summary>
    /// Draws an H mark in each side margin whose Itf14LeftHMark or Itf14RightHMark has a non-zero
    /// value. Each mark is two vertical bars joined by a thin line, all centred vertically on the
    /// symbol. Nothing is drawn when both are zero.
    /// </summary>
    private void DrawItf14Hmarks(Graphics g, ref BarcodeSettings barcode, SizeF symbolBox)
    {
        int leftMark = (int)barcode.Itf14LeftHMark;
        int rightMark = (int)barcode.Itf14RightHMark;
        if (leftMark == 0 && rightMark == 0)
        {
            return;
        }
        // With SnapsToDevicePixels, each fixed size is rounded with RoundToIncrement at the
        // surface's horizontal DPI, so edges can fall on whole device pixels.
        float margin = 0.11811024f;
        if (barcode.SnapsToDevicePixels)
        {
            margin = (float)BarcodeHelpers.RoundToIncrement(margin, barcode.Unit, g.DpiX);
        }
        float barWidth = 0.031496063f;
        if (barcode.SnapsToDevicePixels)
        {
            barWidth = (float)BarcodeHelpers.RoundToIncrement(barWidth, barcode.Unit, g.DpiX);
        }
        float barHeight = 0.39370078f;
        if (barcode.SnapsToDevicePixels)
        {
            barHeight = (float)BarcodeHelpers.RoundToIncrement(barHeight, barcode.Unit, g.DpiX);
        }
        float lineHeight = 0.03937008f;
        if (barcode.SnapsToDevicePixels)
        {
            lineHeight = (float)BarcodeHelpers.RoundToIncrement(lineHeight, barcode.Unit, g.DpiX);
        }
        // The bars' origin is one side margin in, so subtracting marginInches puts the left mark
        // inside the left margin.
        float sideText = (float)barcode.marginInches;

        if (leftMark != 0)
        {
            // The enum's integer value is divided by 10 and then by 25.4 to give the joining
            // line's length in inches. Example: 150 gives about 0.59 in.
            float length = leftMark / 10f / 25.4f;
            if (barcode.SnapsToDevicePixels)
            {
                length = (float)BarcodeHelpers.RoundToIncrement(length, barcode.Unit, g.DpiX);
            }
            using (Brush brush = CreateBarBrush(g, barcode))
            {
                // The left mark starts at the offset from the margin's left edge, with the line
                // and the second bar following directly.
                g.FillRectangle(brush, new RectangleF(margin - sideText, (symbolBox.Height - barHeight) / 2f, barWidth, barHeight));
                g.FillRectangle(brush, new RectangleF(margin + barWidth - sideText, (symbolBox.Height - lineHeight) / 2f, length, lineHeight));
                g.FillRectangle(brush, new RectangleF(margin + barWidth + length - sideText, (symbolBox.Height - barHeight) / 2f, barWidth, barHeight));
            }
        }
        if (rightMark != 0)
        {
            float length = rightMark / 10f / 25.4f;
            if (barcode.SnapsToDevicePixels)
            {
                length = (float)BarcodeHelpers.RoundToIncrement(length, barcode.Unit, g.DpiX);
            }
            using (Brush brush = CreateBarBrush(g, barcode))
            {
                // The right mark mirrors the left one, ending at that offset inside the right
                // margin's outer edge.
                g.FillRectangle(brush, new RectangleF(symbolBox.Width + sideText - margin - barWidth * 2f - length, (symbolBox.Height - barHeight) / 2f, barWidth, barHeight));
                g.FillRectangle(brush, new RectangleF(symbolBox.Width + sideText - margin - barWidth - length, (symbolBox.Height - lineHeight) / 2f, length, lineHeight));
                g.FillRectangle(brush, new RectangleF(symbolBox.Width + sideText - margin - barWidth, (symbolBox.Height - barHeight) / 2f, barWidth, barHeight));
            }
        }
    }

    /// <summary>
    /// Builds an EPS document for the barcode and returns its rendered text, or an empty string
    /// when there is nothing to draw. Elements are added in order: rotation, background, border,
    /// translation, text above, modules, special markers, text below, bearer bars and ITF-14 marks.
    /// All y values count up from the bottom of the MeasureBarcode height.
    /// </summary>
    public string GetEpsCode(BarcodeSettings barcode, SizeF size, EpsCmykBarcodeColors cmykColors, SizeF canvasSize)
    {
        EpsDocument document = null;
        if (barcode != null && barcode.Bars.GetRectangles().Count > 0)
        {
            // A null cmykColors selects RGB output from the BarcodeSettings colors. Otherwise
            // every color comes from the CMYK set, so the Create*Color helpers can read cmykColors
            // safely only in that mode.
            ColorMode colorMode = cmykColors == null ? ColorMode.Rgb : ColorMode.Cmyk;
            double borderWidth = 0d;
            if (barcode.BorderWidth > 0d)
            {
                // The border width is converted from barcode.Unit to inches and then to points. It
                // pads the page on all sides.
                borderWidth = MathHelper.ToPoints(BarcodeHelpers.ToInches(barcode.Unit, barcode.BorderWidth));
            }
            double canvasWidth = MathHelper.ToPoints(canvasSize.Width);
            double canvasHeight = MathHelper.ToPoints(canvasSize.Height);
            // When either canvas dimension is zero, the page is sized to the barcode. Otherwise
            // the given canvas is used and the barcode is centred on it.
            bool autoSize = canvasWidth == 0d || canvasHeight == 0d;
            // The size is measured at scale 1, so it is in inches. Every later y flip subtracts
            // from this height.
            SymbolMetrics fullSize = MeasureBarcode(barcode, 1f, size);
            double originX = borderWidth;
            double originY = borderWidth;
            // For 90 and 270 degrees the page's width and height are swapped.
            bool upright = barcode.Rotation == Rotate.None || barcode.Rotation == Rotate.Degree180;
            if (autoSize)
            {
                double documentWidth = MathHelper.ToPoints(fullSize.GetWidth()) + borderWidth * 2d;
                double documentHeight = MathHelper.ToPoints(fullSize.GetHeight()) + borderWidth * 2d;
                if (upright)
                {
                    document = new EpsDocument(0d, 0d, documentWidth, documentHeight);
                }
                else
                {
                    document = new EpsDocument(0d, 0d, documentHeight, documentWidth);
                }
            }
            else
            {
                if (upright)
                {
                    document = new EpsDocument(0d, 0d, canvasWidth, canvasHeight);
                }
                else
                {
                    document = new EpsDocument(0d, 0d, canvasHeight, canvasWidth);
                }
                // Centring splits the spare canvas evenly. Example: a 288 pt wide canvas and 216
                // pt of content plus border give a 36 pt extra origin offset.
                originX += (canvasWidth - (MathHelper.ToPoints(fullSize.GetWidth()) + borderWidth * 2d)) / 2d;
                originY += (canvasHeight - (MathHelper.ToPoints(fullSize.GetHeight()) + borderWidth * 2d)) / 2d;
            }

            // One fill command element follows every filled shape, so the shared buffer is added
            // many times.
            TextBuffer fillCommand = new TextBuffer();
            fillCommand.SetText(ResourceStrings.GetString(2108222298));

            // The scratch Graphics is only used for measuring text and characters. Its page unit
            // is inches and its scale is the default.
            using (Bitmap bitmap = CreateMeasureBitmap())
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                float offsetX = 0f;
                float offsetY = 0f;
                g.PageUnit = GraphicsUnit.Inch;

                // Module coordinates are scaled individually in the loop below, because EPS output
                // has no scale transform here.
                SymbolMetrics symbolSize = barcode.Bars.GetSize();
                float scaleX = 1f;
                float scaleY = 1f;
                if (size != SizeF.Empty)
                {
                    scaleX = size.Width / (float)symbolSize.GetWidth();
                    scaleY = size.Height / (float)symbolSize.GetHeight();
                    symbolSize.SetWidth(size.Width);
                    symbolSize.SetHeight(size.Height);
                }
                SizeF symbolBox = new SizeF((float)symbolSize.GetWidth(), (float)symbolSize.GetHeight());

                SizeF textArea = SizeF.Empty;
                textArea.Width = (float)symbolSize.GetWidth();
                if (barcode.UseQuietZoneForText)
                {
                    textArea.Width += (float)barcode.marginInches;
                }

                SizeF dataTextSize = SizeF.Empty;
                SizeF codeTextSize = SizeF.Empty;

                using (Font codeFont = CreateLabelFont(ref barcode))
                using (Font dataFont = CreateDataFont(ref barcode))
                {
                    // Font names are computed once, and an empty name results from a null font.
                    string codeFontName = GetEpsFontName(codeFont);
                    string dataFontName = GetEpsFontName(dataFont);
                    if (barcode.DataText != null && barcode.DataText.Length > 0)
                    {
                        dataTextSize = MeasureText(barcode.DataText, g, dataFont, textArea);
                        // Each font actually used is listed in the document once, avoiding
                        // duplicate entries.
                        if (!document.GetFonts().Contains(dataFontName))
                        {
                            document.GetFonts().Add(dataFontName);
                        }
                    }
                    string codeText = GetCodeText(barcode);
                    if (barcode.ShowChecksum && codeText != null && codeText.Length > 0)
                    {
                        codeTextSize = MeasureText(codeText, g, codeFont, textArea);
                        if (!document.GetFonts().Contains(codeFontName))
                        {
                            document.GetFonts().Add(codeFontName);
                        }
                    }

                    // Offsets start at the quiet zones and later grow by the side margin and the
                    // above-text block, mirroring DrawBarcode's translations.
                    offsetX += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left);
                    offsetY += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top);

                    // The angles are mirrored relative to DrawBarcode, with 90 and 270 swapped, to
                    // suit the upward y axis. The translation moves the rotated content back onto
                    // the page by the full measured size when auto-sizing, or by the canvas size
                    // otherwise.
                    if (barcode.Rotation != Rotate.None)
                    {
                        float rotateX = 0f;
                        float rotateY = 0f;
                        float angle = 0f;
                        if (barcode.Rotation == Rotate.Degree90)
                        {
                            rotateX = autoSize ? (float)MathHelper.ToPoints(-fullSize.GetWidth()) : (float)(-canvasWidth);
                            angle = 270f;
                        }
                        else if (barcode.Rotation == Rotate.Degree270)
                        {
                            rotateY = autoSize ? (float)MathHelper.ToPoints(-fullSize.GetHeight()) : (float)(-canvasHeight);
                            angle = 90f;
                        }
                        else if (barcode.Rotation == Rotate.Degree180)
                        {
                            if (autoSize)
                            {
                                rotateX = (float)MathHelper.ToPoints(-fullSize.GetWidth());
                                rotateY = (float)MathHelper.ToPoints(-fullSize.GetHeight());
                            }
                            else
                            {
                                rotateX = (float)(-canvasWidth);
                                rotateY = (float)(-canvasHeight);
                            }
                            angle = 180f;
                        }
                        TextBuffer rotation = new TextBuffer();
                        // Angle and translation values use invariant culture, so a decimal point
                        // is written whatever the thread culture.
                        rotation.SetText(angle.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(2108222373) + Environment.NewLine
                            + rotateX.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(2108214441)
                            + rotateY.ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(2108222387));
                        document.GetElements().Add(rotation);
                    }

                    // The RGB background is skipped for Transparent, and the CMYK background is
                    // skipped when TransparentBackground is set.
                    bool fillBackground;
                    if (colorMode == ColorMode.Rgb)
                    {
                        fillBackground = barcode.BackColor != Color.Transparent;
                        if (fillBackground)
                        {
                            document.GetElements().Add((TextBuffer)CreateRgbColor(colorMode, barcode.BackColor));
                        }
                    }
                    else
                    {
                        fillBackground = !cmykColors.TransparentBackground;
                        if (fillBackground)
                        {
                            document.GetElements().Add((TextBuffer)CreateCmykColor(colorMode, cmykColors.BackColor));
                        }
                    }
                    // The background rectangle covers the whole page, in the document's own units.
                    if (fillBackground)
                    {
                        BarcodeDimensions background = new BarcodeDimensions();
                        background.SetX(0d);
                        background.SetY(0d);
                        background.SetWidth(document.GetWidth());
                        background.SetHeight(document.GetHeight());
                        document.GetElements().Add((TextBuffer)background);
                        document.GetElements().Add(fillCommand);
                    }

                    // The border color element comes first, then the stroked border path from
                    // CreateEpsBorder.
                    if (borderWidth > 0d)
                    {
                        VectorColor borderColor = colorMode == ColorMode.Rgb
                            ? CreateRgbColor(colorMode, barcode.BorderColor)
                            : CreateCmykColor(colorMode, cmykColors.BorderColor);
                        document.GetElements().Add((TextBuffer)borderColor);
                        document.GetElements().Add(CreateEpsBorder(barcode, document, borderWidth));
                    }

                    // All later coordinates are relative to this translation. It is emitted only
                    // when the border or the canvas centring moved the origin.
                    if (originX != 0d || originY != 0d)
                    {
                        TextBuffer translation = new TextBuffer();
                        translation.SetText(Format(originX) + ResourceStrings.GetString(2108214441) + Format(originY) + ResourceStrings.GetString(2108222387));
                        document.GetElements().Add(translation);
                    }

                    float extraWidth = 0f;
                    PointF textOffset = PointF.Empty;
                    if (!barcode.UseQuietZoneForText)
                    {
                        textOffset.X += (float)barcode.marginInches;
                    }
                    else
                    {
                        extraWidth = (float)barcode.marginInches;
                    }

                    // The text's y is the page height minus its top offset and its own height,
                    // giving its bottom from the page bottom. Example: 1.5 in height, a 0.05 in
                    // offset and 0.2 in text give 1.25 in.
                    if (dataTextSize != SizeF.Empty && IsAbove(barcode.AboveAlignment))
                    {
                        document.GetElements().Add((TextBuffer)CreateTextColor(colorMode, barcode, cmykColors));
                        AddEpsText(ref document, g, barcode.DataText, dataFont, dataFontName,
                            new PointF(offsetX + textOffset.X, (float)(fullSize.GetHeight() - (offsetY + dataTextSize.Height))),
                            textArea.Width + extraWidth, barcode.AboveAlignment);
                    }
                    // Code text above gets the ForeColor element before its characters.
                    if (codeTextSize != SizeF.Empty && IsAbove(barcode.BelowAlignment))
                    {
                        document.GetElements().Add((TextBuffer)CreateForeColor(colorMode, barcode, cmykColors));
                        PointF codeLocation = new PointF(offsetX + textOffset.X, (float)(fullSize.GetHeight() - (offsetY + codeTextSize.Height)));
                        // Here only Symbology.Isbt128 goes through AddEpsIsbt128Text; every other
                        // symbology is drawn as laid-out characters.
                        if (barcode.Symbology == Symbology.Isbt128)
                        {
                            AddEpsIsbt128Text(ref document, codeFontName, g, codeFont, codeLocation, new SizeF(textArea.Width + extraWidth, textArea.Height), ref barcode, symbolBox);
                        }
                        else
                        {
                            AddEpsText(ref document, g, codeText, codeFont, codeFontName, codeLocation, textArea.Width + extraWidth, barcode.BelowAlignment);
                        }
                    }

                    // Bars start below the above-text block plus TopMargin, and one side margin
                    // in, as in DrawBarcode.
                    float aboveHeight = GetAboveTextHeight(barcode, dataTextSize, codeTextSize);
                    float barsOffsetY = aboveHeight;
                    if (aboveHeight > 0f)
                    {
                        barsOffsetY += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.TopMargin);
                    }
                    // From here on, offsetX and offsetY point to the bars' top-left corner in
                    // top-down inches.
                    offsetX += (float)barcode.marginInches;
                    offsetY += barsOffsetY;

                    // currentColor tracks the last color element emitted. A new color element is
                    // added only when a module's color compares unequal to it.
                    VectorColor barColor = CreateBarColor(colorMode, barcode, cmykColors);
                    document.GetElements().Add((TextBuffer)barColor);
                    VectorColor currentColor = barColor;

                    Symbology symbology = barcode.Symbology;
                    List<ModuleRectangle> modules = barcode.Bars.GetRectangles();
                    int moduleCount = modules.Count;
                    for (int i = 0; i < moduleCount; i++)
                    {
                        ModuleRectangle module = modules[i];
                        // The module is scaled here, standing in for the ScaleTransform that
                        // DrawBarcode uses.
                        module.SetLeft(module.GetLeft() * scaleX);
                        module.SetTop(module.GetTop() * scaleY);
                        module.SetWidth(module.GetWidth() * scaleX);
                        module.SetHeight(module.GetHeight() * scaleY);

                        // A non-zero int value is the module's own ARGB color. In CMYK mode it is
                        // converted from its RGB channels.
                        if (module.GetIntValue() != 0)
                        {
                            Color moduleColor = Color.FromArgb(module.GetIntValue());
                            VectorColor color;
                            if (colorMode == ColorMode.Rgb)
                            {
                                color = CreateRgbColor(colorMode, moduleColor);
                            }
                            else
                            {
                                color = CreateCmykColor(colorMode, EpsCmykColor.FromRGB(moduleColor.R, moduleColor.G, moduleColor.B));
                            }
                            if (color != currentColor)
                            {
                                document.GetElements().Add((TextBuffer)color);
                                currentColor = color;
                            }
                        }
                        else if (module.GetBoolValue() && barColor != currentColor)
                        {
                            document.GetElements().Add((TextBuffer)barColor);
                            currentColor = barColor;
                        }

                        // The flip gives the module's bottom edge from the page bottom. Example: a
                        // 1.5 in height, 0.3 in offset, 0.2 in top and 0.1 in height give 0.9 in,
                        // which is then converted to points.
                        double moduleX = MathHelper.ToPoints(offsetX + module.GetLeft());
                        double moduleY = MathHelper.ToPoints(fullSize.GetHeight() - offsetY - module.GetTop() - module.GetHeight());
                        // A set MaxiCode module becomes a hexagon element sized from the module,
                        // followed by a fill.
                        if (symbology == Symbology.MaxiCode)
                        {
                            if (module.GetBoolValue())
                            {
                                TextPlacementBuilder hexagon = new TextPlacementBuilder(barcode);
                                hexagon.SetX(moduleX);
                                hexagon.SetY(moduleY);
                                hexagon.SetOffsetX(MathHelper.ToPoints(module.GetWidth()));
                                hexagon.SetOffsetY(MathHelper.ToPoints(module.GetHeight()));
                                document.GetElements().Add((TextBuffer)hexagon);
                                document.GetElements().Add(fillCommand);
                            }
                        }
                        else if (symbology == Symbology.DotCode && barcode.DotCodeModuleShape == DotCodeModuleShape.Circle)
                        {
                            if (module.GetBoolValue())
                            {
                                PositionedElement dot = new PositionedElement();
                                dot.SetX(moduleX);
                                dot.SetY(moduleY);
                                dot.SetWidth(MathHelper.ToPoints(module.GetWidth()));
                                dot.SetHeight(MathHelper.ToPoints(module.GetHeight()));
                                document.GetElements().Add((TextBuffer)dot);
                                document.GetElements().Add(fillCommand);
                            }
                        }
                        else if (module.GetIntValue() != 0 || module.GetBoolValue())
                        {
                            AddEpsRectangle(document, offsetX + module.GetLeft(), fullSize.GetHeight() - offsetY - module.GetTop() - module.GetHeight(), module.GetWidth(), module.GetHeight(), fillCommand);
                        }
                    }

                    // The bullseye element is anchored at the bars' top-left, flipped to page
                    // coordinates.
                    if (symbology == Symbology.MaxiCode)
                    {
                        EpsCircleElement bullseye = new EpsCircleElement();
                        bullseye.SetX(MathHelper.ToPoints(offsetX));
                        bullseye.SetY(MathHelper.ToPoints(fullSize.GetHeight() - offsetY));
                        document.GetElements().Add((TextBuffer)bullseye);
                    }
                    // The marker helpers receive the y of the symbol top, counted from the page
                    // bottom.
                    if (symbology == Symbology.SwissQRCode)
                    {
                        AddEpsSwissCross(ref barcode, symbolBox, fullSize.GetHeight() - offsetY, ref document, cmykColors != null, barColor);
                    }
                    if (symbology == Symbology.DINSpecQRCode || symbology == Symbology.DINSpecDataMatrix)
                    {
                        AddEpsDinSpecMarker(ref barcode, symbolBox, fullSize.GetHeight() - offsetY, ref document, cmykColors != null, barColor);
                    }

                    // The text-below offsets mirror DrawBarcode. X is 0 or moves back over the
                    // margin, and Y starts at the symbol height plus BottomMargin when something
                    // is below.
                    textOffset.X = 0f;
                    if (barcode.UseQuietZoneForText)
                    {
                        textOffset.X -= (float)barcode.marginInches;
                    }
                    textOffset.Y = (float)symbolSize.GetHeight();
                    if (HasTextBelow(barcode, dataTextSize, codeTextSize))
                    {
                        textOffset.Y += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.BottomMargin);
                    }

                    // The y of data text below also adds the bottom quiet zone and subtracts the
                    // top quiet zone from the flipped position.
                    if (dataTextSize != SizeF.Empty && IsBelow(barcode.AboveAlignment))
                    {
                        document.GetElements().Add((TextBuffer)CreateTextColor(colorMode, barcode, cmykColors));
                        AddEpsText(ref document, g, barcode.DataText, dataFont, dataFontName,
                            new PointF(offsetX + textOffset.X, (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Bottom)
                                + (float)(fullSize.GetHeight() - (offsetY + textOffset.Y + dataTextSize.Height + BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Top)))),
                            textArea.Width + extraWidth, barcode.AboveAlignment);
                    }
                    // The code text y is its bottom edge from the page bottom, beneath the symbol
                    // and BottomMargin.
                    if (codeTextSize != SizeF.Empty && IsBelow(barcode.BelowAlignment))
                    {
                        document.GetElements().Add((TextBuffer)CreateForeColor(colorMode, barcode, cmykColors));
                        PointF codeLocation = new PointF(offsetX + textOffset.X, (float)(fullSize.GetHeight() - (offsetY + textOffset.Y + codeTextSize.Height)));
                        if (barcode.Symbology == Symbology.Isbt128)
                        {
                            AddEpsIsbt128Text(ref document, codeFontName, g, codeFont, codeLocation, new SizeF(textArea.Width + extraWidth, textArea.Height), ref barcode, symbolBox);
                        }
                        else if (barcode.ShowText2 && barcode.isEanUpc)
                        {
                            if (HasDisplayText(barcode))
                            {
                                AddEpsText(ref document, g, codeText, codeFont, codeFontName, codeLocation, textArea.Width + extraWidth, barcode.BelowAlignment);
                            }
                            else
                            {
                                // The digit groups use the bars' left x as their origin and
                                // compute their own y from the bar height and baseline offset.
                                AddEpsEanUpcText(ref document, codeFontName, g, codeFont, ref barcode,
                                    new PointF(offsetX + textOffset.X, (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Bottom)),
                                    symbolBox, new SizeF((float)fullSize.GetWidth(), (float)fullSize.GetHeight()), scaleX, scaleY, offsetY);
                            }
                        }
                        else
                        {
                            AddEpsText(ref document, g, codeText, codeFont, codeFontName, codeLocation, textArea.Width + extraWidth, barcode.BelowAlignment);
                        }
                    }

                    // The bar color is set again before each of these shapes, because the text
                    // that follows the bars changes the current color.
                    if (barcode.drawBearerBars)
                    {
                        document.GetElements().Add((TextBuffer)CreateBarColor(colorMode, barcode, cmykColors));
                        AddEpsBearerBars(ref barcode, symbolBox, fullSize.GetHeight() - offsetY, ref document);
                    }
                    if (barcode.Symbology == Symbology.Itf14)
                    {
                        document.GetElements().Add((TextBuffer)CreateBarColor(colorMode, barcode, cmykColors));
                        AddEpsItf14Hmarks(ref barcode, symbolBox, fullSize.GetHeight() - offsetY, ref document);
                    }
                }
            }
        }
        // document stays null when the guard failed, and an empty string is returned then.
        if (document != null)
        {
            return document.Render();
        }
        return string.Empty;
    }

    /// <summary>
    /// Invariant culture keeps a decimal point in EPS numbers under any thread culture.
    /// </summary>
    private static string Format(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Builds an RGB VectorColor, converting each channel with ToColorFraction. The alpha channel
    /// is not carried over.
    /// </summary>
    private static VectorColor CreateRgbColor(ColorMode mode, Color color)
    {
        VectorColor result = new VectorColor();
        result.SetColorMode(mode);
        result.SetRedOrCyan(MathHelper.ToColorFraction(color.R));
        result.SetGreenOrMagenta(MathHelper.ToColorFraction(color.G));
        result.SetBlueOrYellow(MathHelper.ToColorFraction(color.B));
        return result;
    }

    /// <summary>
    /// CMYK components are copied directly from the EpsCmykColor, and black is set only in this
    /// mode.
    /// </summary>
    private static VectorColor CreateCmykColor(ColorMode mode, EpsCmykColor color)
    {
        VectorColor result = new VectorColor();
        result.SetColorMode(mode);
        result.SetRedOrCyan(color.Cyan);
        result.SetGreenOrMagenta(color.Magenta);
        result.SetBlueOrYellow(color.Yellow);
        result.SetBlack(color.Black);
        return result;
    }

    /// <summary>
    /// The bar color comes from BarColor in RGB mode and from cmykColors.BarColor in CMYK mode.
    /// CreateForeColor and CreateTextColor follow the same pattern.
    /// </summary>
    private static VectorColor CreateBarColor(ColorMode mode, BarcodeSettings barcode, EpsCmykBarcodeColors cmykColors)
    {
        if (mode == ColorMode.Rgb)
        {
            return CreateRgbColor(mode, barcode.BarColor);
        }
        return CreateCmykColor(mode, cmykColors.BarColor);
    }

    private static VectorColor CreateForeColor(ColorMode mode, BarcodeSettings barcode, EpsCmykBarcodeColors cmykColors)
    {
        if (mode == ColorMode.Rgb)
        {
            return CreateRgbColor(mode, barcode.ForeColor);
        }
        return CreateCmykColor(mode, cmykColors.ForeColor);
    }

    private static VectorColor CreateTextColor(ColorMode mode, BarcodeSettings barcode, EpsCmykBarcodeColors cmykColors)
    {
        if (mode == ColorMode.Rgb)
        {
            return CreateRgbColor(mode, barcode.NoticeColor);
        }
        return CreateCmykColor(mode, cmykColors.TextForeColor);
    }

    /// <summary>
    /// Builds the border path in points for the whole page, with strokes centred half a border
    /// width inside the page edge. Without a radius it emits a rectangle. With one, it assembles
    /// arcs and straight sides. Example: a 100 by 50 pt page with a 4 pt border starts at (2, 2)
    /// with sides of 46 and 96 pt.
    /// </summary>
    private static TextBuffer CreateEpsBorder(BarcodeSettings barcode, EpsDocument document, double borderWidth)
    {
        double width = document.GetWidth();
        double height = document.GetHeight();
        double half = borderWidth / 2d;
        StringBuilder path = new StringBuilder();

        double radius = 0d;
        if (barcode.BorderRadius > 0d)
        {
            radius = MathHelper.ToPoints(BarcodeHelpers.ToInches(barcode.Unit, barcode.BorderRadius));
            // The radius is limited to half the shorter page side. At that limit, the sides below
            // collapse into a capsule or a circle.
            if (radius >= Math.Min(width, height) / 2d)
            {
                radius = Math.Min(width, height) / 2d;
            }
        }

        // The rectangle path starts at (half, half) and steps by relative offsets around the page,
        // then strokes with borderWidth.
        if (radius == 0d)
        {
            path.Append(ResourceStrings.GetString(2108222340));
            path.Append(Environment.NewLine);
            path.Append(Format(half));
            path.Append(' ');
            path.Append(Format(half));
            path.Append(ResourceStrings.GetString(2108222354));
            path.Append(Environment.NewLine);
            path.Append(ResourceStrings.GetString(2108222432));
            path.Append(Format(height - borderWidth));
            path.Append(ResourceStrings.GetString(2108222441));
            path.Append(Environment.NewLine);
            path.Append(Format(width - borderWidth));
            path.Append(ResourceStrings.GetString(2108222456));
            path.Append(Environment.NewLine);
            path.Append(ResourceStrings.GetString(2108222432));
            path.Append(Format(-height + borderWidth));
            path.Append(ResourceStrings.GetString(2108222441));
            path.Append(Environment.NewLine);
            path.Append(Format(-width + borderWidth));
            path.Append(ResourceStrings.GetString(2108222456));
            path.Append(Environment.NewLine);
            path.Append(ResourceStrings.GetString(2108222409));
            path.Append(Environment.NewLine);
            path.Append(Format(borderWidth));
            path.Append(ResourceStrings.GetString(2108222425));
            path.Append(Environment.NewLine);
            path.Append(ResourceStrings.GetString(2108221997));
        }
        else
        {
            bool hasLeft = true;
            bool hasRight = true;
            bool hasTop = true;
            bool hasBottom = true;
            // At full radius a square page becomes a circle. A wider page drops its straight left
            // and right sides, and a taller page drops its top and bottom.
            if (radius >= Math.Min(width, height) / 2d)
            {
                if (width == height)
                {
                    hasLeft = hasRight = hasTop = hasBottom = false;
                }
                else if (width > height)
                {
                    hasLeft = hasRight = false;
                }
                else
                {
                    hasTop = hasBottom = false;
                }
            }

            // A single full circle centred on the page, with its radius reduced by half the
            // stroke, so the outer edge meets the page edge.
            if (!hasLeft && !hasRight && !hasTop && !hasBottom)
            {
                AppendEpsArc(path, width / 2d, height / 2d, radius - half, 2108221961, borderWidth);
            }
            else if (hasLeft && hasRight && !hasTop && !hasBottom)
            {
                AppendEpsArc(path, width / 2d, width / 2d, radius - half, 2108222070, borderWidth);
                path.Append(Environment.NewLine);
                AppendEpsArc(path, width / 2d, height - width / 2d, radius - half, 2108222026, borderWidth);
                path.Append(Environment.NewLine);
                AppendEpsVerticalLine(path, half, radius, height - radius * 2d, borderWidth);
                path.Append(Environment.NewLine);
                AppendEpsVerticalLine(path, width - half, radius, height - radius * 2d, borderWidth);
            }
            else if (!hasLeft && !hasRight && hasTop && hasBottom)
            {
                AppendEpsArc(path, height / 2d, height / 2d, radius - half, 2108222134, borderWidth);
                path.Append(Environment.NewLine);
                AppendEpsArc(path, width - height / 2d, height / 2d, radius - half, 2108222089, borderWidth);
                path.Append(Environment.NewLine);
                AppendEpsHorizontalLine(path, radius, half, width - radius * 2d, borderWidth);
                path.Append(Environment.NewLine);
                path.Append(Environment.NewLine);
                AppendEpsHorizontalLine(path, radius, height - half, width - radius * 2d, borderWidth);
            }
            else
            {
                // The general case uses half the requested radius for each corner arc, centred
                // corner + half inside both edges. The straight sides that remain join the arcs.
                double corner = radius / 2d;
                AppendEpsArc(path, corner + half, corner + half, corner, 2108222187, borderWidth);
                path.Append(Environment.NewLine);
                if (hasLeft)
                {
                    AppendEpsVerticalLine(path, half, corner + half, height - (corner * 2d + borderWidth), borderWidth);
                    path.Append(Environment.NewLine);
                }
                AppendEpsArc(path, corner + half, height - (corner + half), corner, 2108222207, borderWidth);
                path.Append(Environment.NewLine);
                if (hasBottom)
                {
                    AppendEpsHorizontalLine(path, corner + half, half, width - (corner * 2d + borderWidth), borderWidth);
                    path.Append(Environment.NewLine);
                }
                AppendEpsArc(path, width - (corner + half), corner + half, corner, 2108222162, borderWidth);
                path.Append(Environment.NewLine);
                if (hasRight)
                {
                    AppendEpsVerticalLine(path, width - half, corner + half, height - (corner * 2d + borderWidth), borderWidth);
                    path.Append(Environment.NewLine);
                }
                AppendEpsArc(path, width - (corner + half), height - (corner + half), corner, 2108221734, borderWidth);
                if (hasTop)
                {
                    path.Append(Environment.NewLine);
                    AppendEpsHorizontalLine(path, corner + half, height - half, width - (corner * 2d + borderWidth), borderWidth);
                }
            }
        }

        TextBuffer border = new TextBuffer();
        border.SetText(path.ToString());
        return border;
    }

    /// <summary>
    /// Appends one stroked arc: a fixed prefix, the centre x and y, the radius, the command
    /// fragment selected by commandId, the line width and a fixed suffix.
    /// </summary>
    private static void AppendEpsArc(StringBuilder path, double x, double y, double radius, int commandId, double lineWidth)
    {
        path.Append(ResourceStrings.GetString(2108222010));
        path.Append(Format(x));
        path.Append(' ');
        path.Append(Format(y));
        path.Append(' ');
        path.Append(Format(radius));
        path.Append(ResourceStrings.GetString(commandId));
        path.Append(Format(lineWidth));
        path.Append(ResourceStrings.GetString(2108221979));
    }

    /// <summary>
    /// Appends one stroked straight segment from (x, y), with length placed between the fixed
    /// fragments, then the line width.
    /// </summary>
    private static void AppendEpsVerticalLine(StringBuilder path, double x, double y, double length, double lineWidth)
    {
        path.Append(ResourceStrings.GetString(2108222010));
        path.Append(Format(x));
        path.Append(' ');
        path.Append(Format(y));
        path.Append(ResourceStrings.GetString(2108222354));
        path.Append(ResourceStrings.GetString(2108222044));
        path.Append(Format(length));
        path.Append(ResourceStrings.GetString(2108222118));
        path.Append(Format(lineWidth));
        path.Append(ResourceStrings.GetString(2108221979));
    }

    /// <summary>
    /// Same structure as AppendEpsVerticalLine, but length comes before a different fragment.
    /// Callers use it for the top and bottom sides.
    /// </summary>
    private static void AppendEpsHorizontalLine(StringBuilder path, double x, double y, double length, double lineWidth)
    {
        path.Append(ResourceStrings.GetString(2108222010));
        path.Append(Format(x));
        path.Append(' ');
        path.Append(Format(y));
        path.Append(ResourceStrings.GetString(2108222108));
        path.Append(Format(length));
        path.Append(ResourceStrings.GetString(2108222044));
        path.Append(ResourceStrings.GetString(2108222118));
        path.Append(Format(lineWidth));
        path.Append(ResourceStrings.GetString(2108221979));
    }

    /// <summary>
    /// Converts an inch rectangle to points and adds it, followed by the shared fill command.
    /// </summary>
    private static void AddEpsRectangle(EpsDocument document, double x, double y, double width, double height, TextBuffer fillCommand)
    {
        BarcodeDimensions rectangle = new BarcodeDimensions();
        rectangle.SetX(MathHelper.ToPoints(x));
        rectangle.SetY(MathHelper.ToPoints(y));
        rectangle.SetWidth(MathHelper.ToPoints(width));
        rectangle.SetHeight(MathHelper.ToPoints(height));
        document.GetElements().Add((TextBuffer)rectangle);
        document.GetElements().Add(fillCommand);
    }

    /// <summary>
    /// A convenience overload that takes its values from a RectangleF.
    /// </summary>
    private static void AddEpsRectangle(EpsDocument document, RectangleF bounds, TextBuffer fillCommand)
    {
        AddEpsRectangle(document, bounds.X, bounds.Y, bounds.Width, bounds.Height, fillCommand);
    }

    /// <summary>
    /// EPS bearer bars are filled rectangles rather than strokes. Top and bottom bars of
    /// BearerBarWidth span the symbol plus both margins, and Frame adds left and right bars of full
    /// symbol height. baseline is the symbol top measured from the page bottom.
    /// </summary>
    private void AddEpsBearerBars(ref BarcodeSettings barcode, SizeF symbolBox, double baseline, ref EpsDocument document)
    {
        if (barcode.BearerBarStyle == BearerBarStyle.None || barcode.BearerBarWidth <= 0d)
        {
            return;
        }
        TextBuffer fillCommand = new TextBuffer();
        fillCommand.SetText(ResourceStrings.GetString(2108222298));
        double barWidth = BarcodeHelpers.ToInches(barcode.Unit, barcode.BearerBarWidth);
        // The area starts at the left quiet zone and covers the symbol plus both side margins.
        RectangleF area = new RectangleF((float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left), 0f, (float)(symbolBox.Width + barcode.marginInches * 2d), (float)symbolBox.Height);

        // The first bar sits at the symbol bottom and the second just below baseline at the top,
        // because y increases upward.
        AddEpsRectangle(document, area.X, baseline - area.Height, area.Width, barWidth, fillCommand);
        AddEpsRectangle(document, area.X, baseline - barWidth, area.Width, barWidth, fillCommand);
        if (barcode.BearerBarStyle == BearerBarStyle.Frame)
        {
            AddEpsRectangle(document, area.X, baseline - area.Height, barWidth, area.Height, fillCommand);
            AddEpsRectangle(document, area.Width + area.X - barWidth, baseline - area.Height, barWidth, area.Height, fillCommand);
        }
    }

    /// <summary>
    /// Same H-mark geometry as DrawItf14Hmarks, without pixel snapping, and measured from the left
    /// quiet zone in bottom-up coordinates.
    /// </summary>
    private void AddEpsItf14Hmarks(ref BarcodeSettings barcode, SizeF symbolBox, double baseline, ref EpsDocument document)
    {
        int leftMark = (int)barcode.Itf14LeftHMark;
        int rightMark = (int)barcode.Itf14RightHMark;
        if (leftMark == 0 && rightMark == 0)
        {
            return;
        }
        TextBuffer fillCommand = new TextBuffer();
        fillCommand.SetText(ResourceStrings.GetString(2108222298));
        RectangleF area = new RectangleF((float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left), 0f, (float)(symbolBox.Width + barcode.marginInches * 2d), (float)symbolBox.Height);
        float margin = 0.11811024f;
        float barWidth = 0.031496063f;
        float barHeight = 0.39370078f;
        float lineHeight = 0.03937008f;

        if (leftMark != 0)
        {
            float length = leftMark / 10f / 25.4f;
            AddEpsRectangle(document, area.X + margin, baseline - area.Height + (area.Height - barHeight) / 2f, barWidth, barHeight, fillCommand);
            AddEpsRectangle(document, area.X + margin + barWidth, baseline - area.Height + (area.Height - lineHeight) / 2f, length, lineHeight, fillCommand);
            AddEpsRectangle(document, area.X + margin + barWidth + length, baseline - area.Height + (area.Height - barHeight) / 2f, barWidth, barHeight, fillCommand);
        }
        if (rightMark != 0)
        {
            float length = rightMark / 10f / 25.4f;
            AddEpsRectangle(document, area.X + area.Width - margin - barWidth * 2f - length, baseline - area.Height + (area.Height - barHeight) / 2f, barWidth, barHeight, fillCommand);
            AddEpsRectangle(document, area.X + area.Width - margin - barWidth - length, baseline - area.Height + (area.Height - lineHeight) / 2f, length, lineHeight, fillCommand);
            AddEpsRectangle(document, area.X + area.Width - margin - barWidth, baseline - area.Height + (area.Height - barHeight) / 2f, barWidth, barHeight, fillCommand);
        }
    }

    /// <summary>
    /// Draws the Swiss cross in EPS: a white square, a bar-colored square inset by 0.02 in, then
    /// two white bars forming the cross. It is centred on the symbol plus both margins. White is
    /// RGB full intensity, or zero in all CMYK inks.
    /// </summary>
    private void AddEpsSwissCross(ref BarcodeSettings barcode, SizeF symbolBox, double baseline, ref EpsDocument document, bool cmyk, VectorColor barColor)
    {
        if (symbolBox.Width <= 0f || symbolBox.Height <= 0f)
        {
            return;
        }
        float crossSize = 0.27559057f;
        float left = (symbolBox.Width + (float)barcode.marginInches * 2f - crossSize) / 2f;
        // The square's bottom y is the symbol's bottom plus half the free height, because y counts
        // upward from baseline - height.
        float top = (float)baseline - symbolBox.Height + (symbolBox.Height - crossSize) / 2f;

        VectorColor white = new VectorColor();
        if (!cmyk)
        {
            white.SetColorMode(ColorMode.Rgb);
            white.SetRedOrCyan(MathHelper.ToColorFraction(255));
            white.SetGreenOrMagenta(MathHelper.ToColorFraction(255));
            white.SetBlueOrYellow(MathHelper.ToColorFraction(255));
        }
        else
        {
            white.SetColorMode(ColorMode.Cmyk);
            white.SetRedOrCyan(0d);
            white.SetGreenOrMagenta(0d);
            white.SetBlueOrYellow(0d);
            white.SetBlack(0d);
        }
        document.GetElements().Add((TextBuffer)white);

        TextBuffer fillCommand = new TextBuffer();
        fillCommand.SetText(ResourceStrings.GetString(2108222298));

        AddEpsRectangle(document, new RectangleF(left, top, crossSize, crossSize), fillCommand);
        document.GetElements().Add((TextBuffer)barColor);
        AddEpsRectangle(document, new RectangleF(left + 0.02f, top + 0.02f, crossSize - 0.04f, crossSize - 0.04f), fillCommand);
        document.GetElements().Add((TextBuffer)white);
        // The bar positions are measured from the square's top downward, then converted to upward
        // y, so they match the layout in DrawSwissCross.
        AddEpsRectangle(document, new RectangleF(left + 0.113333f, top + crossSize - 0.153333f - 0.0566667f, 0.05f, 0.153333f), fillCommand);
        AddEpsRectangle(document, new RectangleF(left + 0.06f, top + crossSize - 0.0466667f - 0.11f, 0.1566667f, 0.0466667f), fillCommand);
    }

    /// <summary>
    /// Builds the font name for EPS from the family name, with occurrences of a resource string
    /// removed and a resource suffix added for bold, bold italic or italic. A null font gives an
    /// empty name.
    /// </summary>
    private string GetEpsFontName(Font font)
    {
        StringBuilder name = new StringBuilder();
        if (font != null)
        {
            name.Append(font.Name.Replace(ResourceStrings.GetString(2108214441), string.Empty));
            if (font.Bold)
            {
                name.Append(ResourceStrings.GetString(2108221751));
            }
            if (font.Italic)
            {
                if (font.Bold)
                {
                    name.Append(ResourceStrings.GetString(2108221699));
                }
                else
                {
                    name.Append(ResourceStrings.GetString(2108221712));
                }
            }
        }
        return name.ToString();
    }

    /// <summary>
    /// Emits a font selection: a slash, the font name, a resource fragment, and then the size in
    /// points in invariant culture with a closing fragment. A null font gives an empty string.
    /// </summary>
    private string GetEpsFontSelection(Font font, string fontName)
    {
        StringBuilder selection = new StringBuilder();
        if (font != null)
        {
            selection.Append('/');
            selection.Append(fontName);
            selection.Append(ResourceStrings.GetString(2108221726));
            selection.Append(Environment.NewLine);
            selection.Append(font.SizeInPoints.ToString(CultureInfo.InvariantCulture));
            selection.Append(ResourceStrings.GetString(2108221806));
        }
        return selection.ToString();
    }

    /// <summary>
    /// Wraps text in resource-string delimiters. Three specific texts get a different opening
    /// fragment.
    /// </summary>
    private string FormatEpsString(string text)
    {
        if (text == ResourceStrings.GetString(2108221767) || text == ResourceStrings.GetString(2108221775) || text == ResourceStrings.GetString(2108221783))
        {
            return ResourceStrings.GetString(2108221791) + text + ResourceStrings.GetString(2108221864);
        }
        return ResourceStrings.GetString(2108221767) + text + ResourceStrings.GetString(2108221864);
    }

    /// <summary>
    /// Builds one text element: the font selection, the position converted to points, and the
    /// delimited string. If building fails, the element is returned with no text.
    /// </summary>
    private TextBuffer CreateEpsTextElement(string text, Font font, string fontName, PointF location)
    {
        TextBuffer element = new TextBuffer();
        try
        {
            element.SetText(GetEpsFontSelection(font, fontName) + Environment.NewLine
                + Format(MathHelper.ToPoints(location.X)) + ResourceStrings.GetString(2108214441)
                + Format(MathHelper.ToPoints(location.Y)) + ResourceStrings.GetString(2108222354) + Environment.NewLine
                + FormatEpsString(text));
        }
        catch
        {
        }
        return element;
    }

    /// <summary>
    /// Places each character for EPS output. For each line it computes spacing: justified lines
    /// spread the leftover width between characters, one suffix starts at zero, another at half the
    /// leftover width, and any other at the full leftover. Example: 0.6 in used of 1.0 in gives 0.2
    /// or 0.4 in.
    /// </summary>
    private List<PositionedText> LayoutTextCharacters(Graphics g, string text, Font font, PointF location, double width, Alignment alignment)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        string[] lines = text.Split(new string[] { ResourceStrings.GetString(2108222224), Environment.NewLine }, StringSplitOptions.None);
        int maxLength = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            maxLength = Math.Max(maxLength, lines[i].Length);
        }
        string[,] characters = new string[lines.Length, maxLength];
        SizeF[,] sizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];

        for (int i = 0; i < lines.Length; i++)
        {
            double usedWidth = 0d;
            List<RectangleF> bounds = MeasureCharacters(g, font, lines[i]);
            for (int j = 0; j < bounds.Count; j++)
            {
                string character = lines[i].Substring(j, 1);
                SizeF characterSize = bounds[j].Size;
                usedWidth += characterSize.Width;
                characters[i, j] = character;
                sizes[i, j] = characterSize;
            }
            if (alignment == Alignment.BelowJustify || alignment == Alignment.AboveJustify)
            {
                double freeWidth = width - usedWidth;
                if (lines[i].Length > 1)
                {
                    spacing[i] = freeWidth / (lines[i].Length - 1);
                }
                else
                {
                    spacing[i] = freeWidth / 2d;
                }
            }
            else if (AlignmentEndsWith(alignment, 2108222274))
            {
                spacing[i] = 0d;
            }
            else if (AlignmentEndsWith(alignment, 2108222285))
            {
                spacing[i] = (width - usedWidth) / 2d;
            }
            else
            {
                spacing[i] = width - usedWidth;
            }
        }

        List<PositionedText> result = new List<PositionedText>();
        double x = location.X;
        float lineOffset = 0f;
        float lineHeight = font.GetHeight() / g.PageScale;
        // With the tested suffix, characters advance by their width plus the spacing. Otherwise
        // the line starts at spacing and advances by freshly measured widths.
        bool spread = AlignmentEndsWith(alignment, 2108222312);
        List<RectangleF> lineBounds = null;
        // Lines are processed from last to first with lineOffset rising. Under the upward y axis
        // the last line sits at location.Y, with earlier lines above it.
        for (int i = lines.Length - 1; i >= 0; i--)
        {
            if (spread)
            {
                if (lines[i].Length == 1)
                {
                    x += spacing[i];
                }
            }
            else
            {
                x += spacing[i];
                lineBounds = MeasureCharacters(g, font, lines[i]);
            }
            for (int j = 0; j < characters.GetLength(1); j++)
            {
                RectangleF characterRect = new RectangleF(new PointF((float)x, location.Y + lineOffset), sizes[i, j]);
                result.Add(new PositionedText(characterRect.X, characterRect.Y, characters[i, j]));
                if (spread)
                {
                    x += sizes[i, j].Width;
                    x += spacing[i];
                }
                else if (lineBounds != null && lineBounds.Count > 0 && j < lineBounds.Count)
                {
                    x += lineBounds[j].Width;
                }
            }
            x = location.X;
            lineOffset += lineHeight / 96f;
        }
        return result;
    }

    /// <summary>
    /// Lays the text out with LayoutTextCharacters and adds each positioned character; a null or
    /// empty text adds nothing.
    /// </summary>
    private void AddEpsText(ref EpsDocument document, Graphics g, string text, Font font, string fontName, PointF location, double width, Alignment alignment)
    {
        AddEpsTexts(ref document, LayoutTextCharacters(g, text, font, location, width, alignment), font, fontName);
    }

    /// <summary>
    /// The EPS counterpart of DrawIsbt128Text, used for Isbt128 only. Positions gain the left quiet
    /// zone. The box is four thin filled rectangles lowered by 17.5% of its height. The flags are
    /// written between two transform elements.
    /// </summary>
    private void AddEpsIsbt128Text(ref EpsDocument document, string fontName, Graphics g, Font font, PointF location, SizeF area, ref BarcodeSettings barcode, SizeF symbolBox)
    {
        try
        {
            if (barcode.Symbology != Symbology.Isbt128)
            {
                return;
            }
            Alignment alignment = barcode.BelowAlignment;
            string digits = barcode.customText;
            SizeF textSize = MeasureText(digits, g, font, SizeF.Empty);
            bool hasCheckCharacter = Isbt128Barcode.hasCheckDigit[(int)barcode.Isbt128DataStructure];
            string checkCharacter = string.Empty;
            SizeF checkSize = SizeF.Empty;
            if (hasCheckCharacter)
            {
                checkCharacter = digits.Substring(digits.Length - 1, 1);
                checkSize = MeasureText(checkCharacter, g, font, SizeF.Empty);
            }

            bool usesDs001Layout = barcode.Isbt128DataStructure == Isbt128DataStructure.DS001;
            if (usesDs001Layout)
            {
                if (AlignmentEndsWith(barcode.BelowAlignment, 2108222312))
                {
                    alignment = IsAbove(barcode.BelowAlignment) ? Alignment.AboveCenter : Alignment.BelowCenter;
                }
            }
            else
            {
                AddEpsText(ref document, g, digits, font, fontName, location, area.Width, barcode.BelowAlignment);
            }

            if (!hasCheckCharacter)
            {
                return;
            }
            if (AlignmentEndsWith(alignment, 2108222312))
            {
                textSize.Width = symbolBox.Width + (float)(barcode.UseQuietZoneForText ? barcode.marginInches : 0d);
            }

            RectangleF box = RectangleF.Empty;
            if (AlignmentEndsWith(alignment, 2108222312))
            {
                box.X = textSize.Width - checkSize.Width;
                if (IsAbove(barcode.BelowAlignment))
                {
                    box.X += (float)barcode.marginInches;
                }
            }
            else if (AlignmentEndsWith(alignment, 2108222326))
            {
                if (barcode.UseQuietZoneForText)
                {
                    box.X = symbolBox.Width - checkSize.Width + (float)barcode.marginInches;
                }
                else
                {
                    box.X = symbolBox.Width - checkSize.Width;
                }
                box.X += (float)barcode.marginInches;
            }
            else if (AlignmentEndsWith(alignment, 2108222274))
            {
                if (barcode.UseQuietZoneForText)
                {
                    box.X = textSize.Width - checkSize.Width;
                }
                else
                {
                    box.X = textSize.Width - checkSize.Width + (float)barcode.marginInches;
                }
            }
            else if (AlignmentEndsWith(alignment, 2108222285))
            {
                box.X = (symbolBox.Width - textSize.Width) / 2f + textSize.Width - checkSize.Width;
                box.X += (float)barcode.marginInches;
            }
            // EPS text positions are absolute on the page, so the left quiet zone is added here,
            // as DrawBarcode does with its translation.
            box.X += (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.QuietZone.Left);
            box.Y = location.Y;
            box.Width = checkSize.Width;
            box.Height = checkSize.Height;

            if (usesDs001Layout)
            {
                document.GetElements().Add(CreateEpsTextElement(checkCharacter, font, fontName, box.Location));
                SizeF spaceSize = MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty);

                string flags = digits.Substring(16, 2);
                SizeF flagsSize = MeasureText(flags, g, font, SizeF.Empty);
                RectangleF flagsRect = new RectangleF(new PointF(location.X, box.Y), flagsSize);
                flagsRect.X = box.X - spaceSize.Width - flagsSize.Width;
                float shift = font.Size % 2f == 0f ? 0.010416667f : 0f;
                flagsRect.Y += shift;

                // The flags are emitted at the origin between two transform elements. The first
                // moves to the flags' position, raised by three quarters of their height, with a
                // fixed command. The second translates back by the same amounts.
                TextBuffer rotateIn = new TextBuffer();
                rotateIn.SetText(Format(MathHelper.ToPoints(flagsRect.X)) + ResourceStrings.GetString(2108214441)
                    + Format(MathHelper.ToPoints(flagsRect.Y + flagsSize.Height * 0.75f)) + ResourceStrings.GetString(2108221877));
                document.GetElements().Add(rotateIn);
                document.GetElements().Add(CreateEpsTextElement(flags, font, fontName, PointF.Empty));
                TextBuffer rotateOut = new TextBuffer();
                rotateOut.SetText(ResourceStrings.GetString(2108221841) + Format(MathHelper.ToPoints(-flagsRect.X)) + ResourceStrings.GetString(2108214441)
                    + Format(MathHelper.ToPoints(-flagsRect.Y - flagsSize.Height * 0.75f)) + ResourceStrings.GetString(2108222387));
                document.GetElements().Add(rotateOut);

                string donationNumber = digits.Substring(0, 16);
                SizeF donationSize = MeasureText(donationNumber, g, font, SizeF.Empty);
                RectangleF donationRect = new RectangleF(new PointF(location.X, box.Y), donationSize);
                if (!AlignmentEndsWith(alignment, 2108222274))
                {
                    donationRect.X = flagsRect.X - spaceSize.Width - donationSize.Width;
                }
                document.GetElements().Add(CreateEpsTextElement(donationNumber, font, fontName, donationRect.Location));
            }

            // The box grows by a fixed margin, then drops by 17.5% of its height to sit around the
            // glyph rather than above its baseline.
            float margin = 0.020833334f;
            box.Inflate(margin, margin);
            box.Y -= box.Height * 0.175f;
            TextBuffer fillCommand = new TextBuffer();
            fillCommand.SetText(ResourceStrings.GetString(2108222298));
            // Each side of the box is a filled strip of a fixed thickness: left, bottom, top and
            // right.
            AddEpsRectangle(document, box.X, box.Y, 0.010416666666666666, box.Height, fillCommand);
            AddEpsRectangle(document, box.X, box.Y, box.Width, 0.010416666666666666, fillCommand);
            AddEpsRectangle(document, box.X, box.Y + box.Height, box.Width, 0.010416666666666666, fillCommand);
            AddEpsRectangle(document, box.X + box.Width - 0.010416666666666666, box.Y, 0.010416666666666666, box.Height, fillCommand);
        }
        catch
        {
        }
    }

    /// <summary>
    /// EPS counterpart of DrawEanUpcText, with the same digit groups, margins and supplement. The y
    /// is counted upward: the page height minus the bars offset and BarHeight + BottomMargin, minus
    /// the font's em height, plus the baseline offset. origin.X is the bars' left edge.
    /// </summary>
    private void AddEpsEanUpcText(ref EpsDocument document, string fontName, Graphics g, Font font, ref BarcodeSettings barcode, PointF origin, SizeF symbolBox, SizeF fullSize, float scaleX, float scaleY, float barsOffsetY)
    {
        try
        {
            // SizeInPoints divided by 72 is the font's em size in inches. Example: a 9 pt font
            // gives 0.125 in.
            float fontHeight = font.SizeInPoints / 72f;
            float textY = fullSize.Height - barsOffsetY - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.BarHeight + barcode.BottomMargin) - fontHeight + GetTextBaselineOffset(g, font);
            PointF location = new PointF(origin.X, textY);
            SizeF digitSize = MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty);
            SizeF area = new SizeF(0f, digitSize.Height);
            Symbology symbology = barcode.Symbology;
            string digits = barcode.customText;

            if (IsEan8Family(symbology))
            {
                location.X = origin.X + (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(0, 4), font, fontName, location, area.Width, barcode.BelowAlignment);
                location.X = origin.X + (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(4, 4), font, fontName, location, area.Width, barcode.BelowAlignment);
                if (barcode.ShowLightMargin)
                {
                    location.X = origin.X - (float)barcode.marginInches;
                    area.Width = (float)barcode.marginInches;
                    AddEpsText(ref document, g, ResourceStrings.GetString(2108222304), font, fontName, location, area.Width, Alignment.BelowLeft);
                    if (barcode.Supplement == Supplement.None)
                    {
                        location.X = origin.X + (float)barcode.Bars.GetSymbolEnd() * scaleX;
                        area.Width = (float)barcode.marginInches;
                        AddEpsText(ref document, g, ResourceStrings.GetString(2108222232), font, fontName, location, area.Width, Alignment.BelowRight);
                    }
                }
            }
            else if (IsEan13Family(symbology))
            {
                location.X = origin.X - (float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, digits.Substring(0, 1), font, fontName, location, area.Width, Alignment.BelowLeft);
                location.X = origin.X + (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(1, 6), font, fontName, location, area.Width, barcode.BelowAlignment);
                location.X = origin.X + (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(7, 6), font, fontName, location, area.Width, barcode.BelowAlignment);
                if (barcode.ShowLightMargin && barcode.Supplement == Supplement.None)
                {
                    location.X = origin.X + (float)barcode.Bars.GetSymbolEnd() * scaleX;
                    area.Width = (float)barcode.marginInches;
                    AddEpsText(ref document, g, ResourceStrings.GetString(2108222232), font, fontName, location, area.Width, Alignment.BelowRight);
                }
            }
            else if (IsUpcAFamily(symbology))
            {
                location.X = origin.X - (float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, digits.Substring(0, 1), font, fontName, location, area.Width, Alignment.BelowLeft);
                location.X = origin.X + (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetLeftDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(1, 5), font, fontName, location, area.Width, barcode.BelowAlignment);
                location.X = origin.X + (float)barcode.Bars.GetRightDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetRightDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(6, 5), font, fontName, location, area.Width, barcode.BelowAlignment);
                location.X = origin.X + (float)barcode.Bars.GetSymbolEnd() * scaleX;
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, digits.Substring(11, 1), font, fontName, location, area.Width, Alignment.BelowRight);
            }
            else if (IsUpcEFamily(symbology))
            {
                location.X = origin.X - (float)barcode.marginInches;
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, digits.Substring(0, 1), font, fontName, location, area.Width, Alignment.BelowLeft);
                location.X = origin.X + (float)barcode.Bars.GetLeftDigitsStart() * scaleX;
                area.Width = (float)(barcode.Bars.GetRightDigitsEnd() - barcode.Bars.GetLeftDigitsStart()) * scaleX;
                AddEpsText(ref document, g, digits.Substring(1, 6), font, fontName, location, area.Width, barcode.BelowAlignment);
                location.X = origin.X + (float)barcode.Bars.GetSymbolEnd() * scaleX;
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, digits.Substring(7, 1), font, fontName, location, area.Width, Alignment.BelowRight);
            }

            if (barcode.ShowLightMargin && barcode.Supplement != Supplement.None)
            {
                location.X = origin.X + symbolBox.Width;
                location.Y = fullSize.Height - barsOffsetY - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + GetTextBaselineOffset(g, font);
                area.Width = (float)barcode.marginInches;
                AddEpsText(ref document, g, ResourceStrings.GetString(2108222232), font, fontName, location, area.Width, Alignment.BelowRight);
            }
            if (barcode.Supplement != Supplement.None)
            {
                location.X = origin.X + (float)(barcode.Bars.GetSymbolEnd() + BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation)) * scaleX;
                location.Y = fullSize.Height - barsOffsetY - (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.SupplementSeparation - barcode.TopMargin) + GetTextBaselineOffset(g, font);
                area.Width = origin.X + symbolBox.Width - location.X;
                AddEpsText(ref document, g, barcode.SupplementCode, font, fontName, location, area.Width, barcode.BelowAlignment);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Each positioned character becomes its own text element. A null or empty list adds nothing.
    /// </summary>
    private void AddEpsTexts(ref EpsDocument document, List<PositionedText> texts, Font font, string fontName)
    {
        if (texts == null || texts.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < texts.Count; i++)
        {
            PositionedText text = texts[i];
            document.GetElements().Add(CreateEpsTextElement(text.GetText(), font, fontName, new PointF(text.GetX(), text.GetY())));
        }
    }

    /// <summary>
    /// Measures each character on its own, so spacing between neighbours is not reflected. It
    /// returns the bounds of every measured region, one per character, and callers index the list
    /// by character position. MeasureTrailingSpaces lets spaces get a width.
    /// </summary>
    private List<RectangleF> MeasureCharacters(Graphics g, Font font, string text)
    {
        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip;
            List<RectangleF> bounds = new List<RectangleF>();
            for (int i = 0; i < text.Length; i++)
            {
                // The range 0..1 covers the whole one-character substring measured in this pass.
                CharacterRange[] ranges = new CharacterRange[] { new CharacterRange(0, 1) };
                format.SetMeasurableCharacterRanges(ranges);
                Region[] regions = g.MeasureCharacterRanges(text.Substring(i, 1), font, RectangleF.Empty, format);
                for (int j = 0; j < regions.Length; j++)
                {
                    bounds.Add(regions[j].GetBounds(g));
                }
            }
            return bounds;
        }
    }

    /// <summary>
    /// The natural height of a reference string minus the font's em size in inches, used to move
    /// EAN/UPC text to its baseline.
    /// </summary>
    private float GetTextBaselineOffset(Graphics g, Font font)
    {
        return MeasureText(ResourceStrings.GetString(2108218394), g, font, SizeF.Empty).Height - font.SizeInPoints / 72f;
    }

    /// <summary>
    /// Draws the three concentric bullseye rings with an inset pen. The centre x is 14.5 module
    /// widths. The centre y is 8.5 row pitches plus 8 row heights, where a row height is the pitch
    /// minus twice the slant (half the width times sin 30 degrees). Each ring box is centred by
    /// subtracting half its fixed diameter.
    /// </summary>
    private void DrawMaxiCodeFinder(Graphics g, ref BarcodeSettings barcode, PointF origin, SizeF symbolBox)
    {
        float moduleWidth = 0.03464567f;
        float rowPitch = 0.040157482f;
        float slant = moduleWidth / 2f * (float)Math.Sin(0.5235987755982988);
        float rowHeight = rowPitch - 2f * slant;
        float centerY = 8.5f * rowPitch + 8f * rowHeight;
        float centerX = 14.5f * moduleWidth;
        using (Brush brush = CreateBarBrush(g, barcode))
        using (Pen pen = new Pen(brush, 0.026377954f))
        {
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
    /// Fills a hexagon with points at the top and bottom, anchored at the cell's top-left; the
    /// cell's size is not used. With MaxiCodeDrawPixelBasedSymbol, a smaller width and pitch and a
    /// small shift apply. Example: width 0.0346 in gives slant 0.0087 and side 0.0228, so the
    /// height equals the 0.0402 in pitch.
    /// </summary>
    private void DrawMaxiCodeHexagon(Graphics g, ref BarcodeSettings barcode, RectangleF cell, Brush brush)
    {
        float width = 0.03464567f;
        float pitch = 0.040157482f;
        float shiftX = 0f;
        float shiftY = 0f;
        if (barcode.MaxiCodeDrawPixelBasedSymbol)
        {
            width = 0.029515749f;
            pitch = 0.0328084f;
            shiftX = 0.0032795276f;
            shiftY = 0.0032808399f;
        }
        float slant = width / 2f * (float)Math.Sin(0.5235987755982988);
        float side = pitch - 2f * slant;
        PointF[] points = new PointF[6];
        points[0] = new PointF(cell.X + shiftX + width / 2f, cell.Y + shiftY);
        points[1] = new PointF(cell.X + shiftX + width, cell.Y + shiftY + slant);
        points[2] = new PointF(cell.X + shiftX + width, cell.Y + shiftY + side + slant);
        points[3] = new PointF(cell.X + shiftX + width / 2f, cell.Y + shiftY + side + 2f * slant);
        points[4] = new PointF(cell.X + shiftX, cell.Y + shiftY + side + slant);
        points[5] = new PointF(cell.X + shiftX, cell.Y + shiftY + slant);
        g.FillPolygon(brush, points);
    }

    /// <summary>
    /// A non-empty LogoAlternateText is decoded from base64 as a texture, tiled, and scaled by
    /// 1/DPI so one image pixel covers one device pixel in inch units. Otherwise a solid BarColor
    /// brush is returned. The caller disposes the brush.
    /// </summary>
    private Brush CreateBarBrush(Graphics g, BarcodeSettings barcode)
    {
        if (!string.IsNullOrEmpty(barcode.LogoAlternateText))
        {
            Image texture = Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.LogoAlternateText)));
            TextureBrush textureBrush = new TextureBrush(texture, WrapMode.Tile);
            textureBrush.Transform = new Matrix(1f / g.DpiX, 0f, 0f, 1f / g.DpiY, 0f, 0f);
            return textureBrush;
        }
        return new SolidBrush(barcode.BarColor);
    }

    /// <summary>
    /// The logo is decoded from base64, and its width is LogoSizePercent of the symbol width, with
    /// the height kept in proportion. Example: a 2 in symbol at 25% gives 0.5 in, and a 200x100
    /// image becomes 0.25 in tall.
    /// </summary>
    private void DrawLogo(Graphics g, BarcodeSettings barcode, SizeF symbolBox)
    {
        using (Image logo = Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.LogoSource))))
        {
            float logoWidth = symbolBox.Width * barcode.LogoSizePercent / 100f;
            float ratio = logoWidth / (logo.Width / 96f);
            float logoHeight = logo.Height / 96f * ratio;
            System.Drawing.Imaging.ColorMatrix opacity = new System.Drawing.Imaging.ColorMatrix();
            // LogoOpacity divided by 100 becomes the alpha multiplier in the color matrix.
            // Example: 50 gives half transparency.
            opacity.Matrix33 = barcode.LogoOpacity / 100f;
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
            attributes.SetColorMatrix(opacity, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            // The logo is centred by a temporary translation that is reversed after drawing,
            // leaving the caller's transform as it was.
            g.TranslateTransform((symbolBox.Width - logoWidth) / 2f, (symbolBox.Height - logoHeight) / 2f);
            g.DrawImage(logo, new Rectangle(0, 0, (int)(logoWidth * 96f) + 2, (int)(logoHeight * 96f)), 0f, 0f, (float)logo.Width, (float)logo.Height, GraphicsUnit.Inch, attributes);
            g.TranslateTransform(-((symbolBox.Width - logoWidth) / 2f), -((symbolBox.Height - logoHeight) / 2f));
        }
    }

    /// <summary>
    /// Fills a right triangle in the bottom-right corner, one module in from the edges, with legs
    /// six modules long. The module size is the first rectangle's height. Example: 0.02 in modules
    /// on a 1 in symbol give the points (0.86, 0.98), (0.98, 0.98) and (0.98, 0.86).
    /// </summary>
    private void DrawDinSpecMarker(Graphics g, ref BarcodeSettings barcode, Brush brush)
    {
        double moduleSize = barcode.Bars.GetRectangles()[0].GetHeight();
        SymbolMetrics symbolSize = barcode.Bars.GetSize();
        PointF[] triangle = new PointF[3];
        triangle[0] = new PointF((float)(symbolSize.GetWidth() - moduleSize * 7d), (float)(symbolSize.GetHeight() - moduleSize));
        triangle[1] = new PointF((float)(symbolSize.GetWidth() - moduleSize), (float)(symbolSize.GetHeight() - moduleSize));
        triangle[2] = new PointF((float)(symbolSize.GetWidth() - moduleSize), (float)(symbolSize.GetHeight() - moduleSize * 7d));
        g.FillPolygon(brush, triangle);
    }

    /// <summary>
    /// The same triangle in EPS page coordinates. The right edge is the symbol width plus the
    /// margin, and y grows upward from the symbol bottom, baseline - height.
    /// </summary>
    private void AddEpsDinSpecMarker(ref BarcodeSettings barcode, SizeF symbolBox, double baseline, ref EpsDocument document, bool cmyk, VectorColor barColor)
    {
        if (symbolBox.Width <= 0f || symbolBox.Height <= 0f)
        {
            return;
        }
        float right = symbolBox.Width + (float)barcode.marginInches;
        float bottom = (float)baseline - symbolBox.Height;
        double moduleSize = barcode.Bars.GetRectangles()[0].GetHeight();
        Position[] points = new Position[3];
        points[0] = new Position(MathHelper.ToPoints(right - moduleSize * 7d), MathHelper.ToPoints(bottom + moduleSize));
        points[1] = new Position(MathHelper.ToPoints(right - moduleSize), MathHelper.ToPoints(bottom + moduleSize));
        points[2] = new Position(MathHelper.ToPoints(right - moduleSize), MathHelper.ToPoints(bottom + moduleSize * 7d));
        PointPath triangle = new PointPath();
        triangle.SetPoints(points);
        TextBuffer fillCommand = new TextBuffer();
        fillCommand.SetText(ResourceStrings.GetString(2108222298));
        document.GetElements().Add((TextBuffer)barColor);
        document.GetElements().Add((TextBuffer)triangle);
        document.GetElements().Add(fillCommand);
    }

    /// <summary>
    /// Draws a light square centred on the symbol and a dark square inset by 0.02 in, then two
    /// light bars forming the cross. The light color is the background, or white when the
    /// background's alpha is zero.
    /// </summary>
    private void DrawSwissCross(Graphics g, SizeF symbolBox, Color background, Color foreground)
    {
        if (symbolBox.Width <= 0f || symbolBox.Height <= 0f)
        {
            return;
        }
        Color crossColor = background.A == 0 ? Color.White : background;
        float crossSize = 0.27559057f;
        float left = (symbolBox.Width - crossSize) / 2f;
        float top = (symbolBox.Height - crossSize) / 2f;
        using (SolidBrush lightBrush = new SolidBrush(crossColor))
        using (SolidBrush darkBrush = new SolidBrush(foreground))
        {
            g.FillRectangle(lightBrush, left, top, crossSize, crossSize);
            g.FillRectangle(darkBrush, left + 0.02f, top + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
            g.FillRectangle(lightBrush, left + 0.113333f, top + 0.0566667f, 0.05f, 0.153333f);
            g.FillRectangle(lightBrush, left + 0.06f, top + 0.11f, 0.1566667f, 0.0466667f);
        }
    }

    /// <summary>
    /// Builds a closed path: a plain rectangle when the radius is zero or less, a capsule when the
    /// radius reaches half the shorter side (an ellipse for squares), and otherwise four quarter
    /// arcs. Example: a 1 by 0.4 rectangle with radius 0.2 becomes a capsule with 0.4-diameter
    /// ends. The caller disposes the path.
    /// </summary>
    internal static GraphicsPath CreateRoundedRectPath(RectangleF rect, float radius)
    {
        if (radius <= 0f)
        {
            GraphicsPath plain = new GraphicsPath();
            plain.AddRectangle(rect);
            plain.CloseFigure();
            return plain;
        }

        // A wider rectangle gets half circles on the left and right, and a taller one gets them on
        // the top and bottom. If adding arcs fails, the path falls back to an ellipse.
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
                capsule.AddEllipse(rect);
            }
            finally
            {
                capsule.CloseFigure();
            }
            return capsule;
        }

        // Each corner arc uses a box twice the radius square, moved clockwise from top-left to
        // bottom-left; CloseFigure draws the straight edges between them.
        float cornerDiameter = radius * 2f;
        RectangleF corner = new RectangleF(rect.Location, new SizeF(cornerDiameter, cornerDiameter));
        GraphicsPath path = new GraphicsPath();
        path.AddArc(corner, 180f, 90f);
        corner.X = rect.Right - cornerDiameter;
        path.AddArc(corner, 270f, 90f);
        corner.Y = rect.Bottom - cornerDiameter;
        path.AddArc(corner, 0f, 90f);
        corner.X = rect.Left;
        path.AddArc(corner, 90f, 90f);
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// Converts modules to Margins, whose four values are used as left, top, width and height, then
    /// joins each module onto the first merged rectangle it exactly continues. Only rectangles
    /// already merged are candidates, so the order matters. Example for direction 1: (0,0,1,1) then
    /// (0,1,1,1) become (0,0,1,2).
    /// </summary>
    private List<ModuleRectangle> MergeModules(List<ModuleRectangle> modules, byte direction)
    {
        List<Margins> rectangles = new List<Margins>();
        foreach (ModuleRectangle module in modules)
        {
            rectangles.Add(Margins.FromDoubleRectangle(module));
        }

        List<Margins> merged = new List<Margins>();
        for (int i = 0; i < rectangles.Count; i++)
        {
            Margins current = rectangles[i];
            bool joined = false;
            int mergedCount = merged.Count;
            for (int j = 0; j < mergedCount; j++)
            {
                Margins existing = merged[j];
                if (direction == 1)
                {
                    // A vertical join needs equal left and width, and an existing top plus height
                    // equal to the new top. The height then grows by the new module's height.
                    if (current.GetLeft() == existing.GetLeft() && current.GetRight() == existing.GetRight() && existing.GetTop() + existing.GetBottom() == current.GetTop())
                    {
                        merged[j] = new Margins(existing.GetLeft(), existing.GetTop(), existing.GetRight(), existing.GetBottom() + current.GetBottom());
                        joined = true;
                        break;
                    }
                }
                else if (direction == 2 && current.GetTop() == existing.GetTop() && current.GetBottom() == existing.GetBottom() && existing.GetLeft() + existing.GetRight() == current.GetLeft())
                {
                    merged[j] = new Margins(existing.GetLeft(), existing.GetTop(), existing.GetRight() + current.GetRight(), existing.GetBottom());
                    joined = true;
                    break;
                }
            }
            // A module that continues nothing starts a new rectangle, which later modules may
            // extend.
            if (!joined)
            {
                merged.Add(new Margins(current.GetLeft(), current.GetTop(), current.GetRight(), current.GetBottom()));
            }
        }

        List<ModuleRectangle> result = new List<ModuleRectangle>();
        foreach (Margins rectangle in merged)
        {
            result.Add(Margins.ToDoubleRectangle(rectangle));
        }
        return result;
    }
}
