/*
 * Renders a prepared barcode, whose module rectangles come from its render context, in two ways:
 * onto a GDI+ Graphics in inch page units (DrawBarcode), or as a list of EPS sheet elements turned
 * into text (GenerateEpsCmyk). MeasureBarcode reports the space the same layout needs. All three
 * follow one vertical order: margins, human-readable text placed above the bars, an optional
 * border-width gap, the bars scaled to the target size, then text below, followed by overlays such
 * as bearer bars, ITF-14 marks, finder patterns, logos and marks for some symbologies.
 * MeasureBarcode repeats the renderers' text-space rules, so a spacing change in one must be
 * mirrored in the others. Most text helpers swallow exceptions, so a failed text part stops only
 * that helper.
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

using Neodynamic.Web.MVC.Barcode;

/// <summary>
/// Holds no state apart from AllowModuleSplit. Every method receives the options it works on, and a
/// Graphics passed in is changed only inside the container that DrawBarcode opens and closes.
/// </summary>
internal sealed class BarcodeRenderer
{
    /// <summary>
    /// When true, DrawBarcode may replace the module list of a plain rectangular 2D symbol with
    /// merged runs, vertical-first or horizontal-first, whichever list is shorter. MaxiCode,
    /// DotCode, Pharmacode2D, JABCode and Ultracode are excluded; the drawing loop handles those
    /// one module at a time, by shape or by per-module color.
    /// </summary>
    internal bool AllowModuleSplit;

    //*******************************************************************************
    // Name        : DrawBarcode
    // Description : Render Barcode to Graphics area
    //*******************************************************************************
    public void DrawBarcode(BarcodeOptions barcodeToDraw, Graphics g, PointF location, SizeF targetSize)
    {
        //check if a valid request to draw
        //
        if (barcodeToDraw != null && barcodeToDraw.GetRenderContext().GetElements().Count > 0 && g != null)
        {
            // Nothing is drawn unless the options exist, carry at least one module and a Graphics
            // is given. The caller's PageScale is saved so the caller's zoom survives the unit
            // change below. The same value is later passed to MeasureBarcode, whose result is
            // divided by it to get inches back.
            float pageScale = g.PageScale;
            // Every unit, transform and rendering-hint change below happens inside this container.
            // EndContainer at the end restores the caller's Graphics state in one step, which is
            // why the code translates and rotates without undoing those moves itself.
            GraphicsContainer gcont = g.BeginContainer();

            //set page unit to inch to draw
            //
            g.PageUnit = GraphicsUnit.Inch;
            // The saved scale is written back after the unit change. From here on, one drawing
            // unit is one inch times this scale.
            g.PageScale = pageScale;

            // Bounds of the modules, in the same units as the module rectangles that are filled
            // below. When a target size is given, barcodeSize is set to that size, so every later
            // use of barcodeSize means the final bar area.
            Point2D barcodeSize = barcodeToDraw.GetRenderContext().GetBounds();

            //ScaleX and ScaleY indicate how much to SCALE the axes according to targetSize in inches
            //
            float scaleX = 1f;
            float scaleY = 1f;
            // A non-empty target stretches the bars independently on each axis. Example: bounds of
            // 1.2 x 0.5 in and a target of 2.4 x 0.75 in give scaleX 2 and scaleY 1.5. A target
            // with only one dimension zero is not Empty, so that axis gets a scale of 0.
            if (targetSize != SizeF.Empty)
            {
                scaleX = targetSize.Width / (float)barcodeSize.GetX();
                scaleY = targetSize.Height / (float)barcodeSize.GetY();
                barcodeSize.SetX(targetSize.Width);
                barcodeSize.SetY(targetSize.Height);
            }

            // Width that text boxes are measured and laid out against: the bar width, widened by
            // bearerBarHeight for segmented symbols. Its Height stays zero.
            SizeF totalSize = SizeF.Empty;
            totalSize.Width = (float)barcodeSize.GetX();
            if (barcodeToDraw.GetIsSegmented())
            {
                totalSize.Width += (float)barcodeToDraw.bearerBarHeight;
            }

            SizeF topTextSize = SizeF.Empty;
            SizeF bottomTextSize = SizeF.Empty;

            // Two fonts are created and disposed in nested finally blocks: the base font for the
            // encoded text or tag label, and the text font for the caption. Either may be null
            // when creation fails. Measuring with a null font then yields SizeF.Empty inside
            // MeasureText, and drawing with it fails inside helpers that catch the exception and
            // draw nothing.
            Font baseFont = CreateBaseFont(ref barcodeToDraw);
            try
            {
                Font textFont = CreateTextFont(ref barcodeToDraw);
                try
                {
                    //Calculate sizes for HRTs (Top and Bottom)
                    //
                    if (barcodeToDraw.GetCaption() != null && barcodeToDraw.GetCaption().Length > 0)
                    {
                        // A non-empty measured size is what marks the caption as present for every
                        // later placement decision, both above and below the bars.
                        topTextSize = MeasureText(barcodeToDraw.GetCaption(), g, textFont, totalSize);
                    }

                    // The bottom text is the tag label when it has non-blank content, otherwise
                    // the encoded text. MeasureBarcode and GenerateEpsCmyk choose it the same way,
                    // so their sizes agree.
                    string hrttText;
                    if (barcodeToDraw.GetTagLabel() != null && barcodeToDraw.GetTagLabel().Trim() != string.Empty)
                    {
                        hrttText = barcodeToDraw.GetTagLabel();
                    }
                    else
                    {
                        hrttText = barcodeToDraw.encodedText;
                    }

                    // bottomTextSize stays Empty when text display is off or the chosen text is
                    // null or empty, which removes that text from every layout step below.
                    if (barcodeToDraw.GetShowText() && hrttText != null && hrttText.Length > 0)
                    {
                        bottomTextSize = MeasureText(hrttText, g, baseFont, totalSize);
                    }

                    // The origin moves to the caller's location plus the left and top margins
                    // converted by UnitHelpers.ToInches. Everything later is drawn relative to
                    // this point.
                    PointF offsetPoint = location;
                    offsetPoint.X += (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Left);
                    offsetPoint.Y += (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Top);
                    g.TranslateTransform(offsetPoint.X, offsetPoint.Y);

                    //Apply rotation to barcode (excluding HRTs) before drawing
                    //
                    if (barcodeToDraw.GetRotation() != Rotate.None)
                    {
                        float translateX = 0f;
                        float translateY = 0f;
                        float rotateAngle = 0f;
                        // MeasureBarcode returns the full size including margins and text,
                        // multiplied by pageScale. Dividing by pageScale below brings it back to
                        // inches, and the margins already applied by the translation above are
                        // subtracted.
                        Point2D rotatedSize = MeasureBarcode(barcodeToDraw, pageScale, targetSize);

                        // A 90-degree GDI+ rotation turns content clockwise about the origin, so
                        // positive y values move to negative x. Shifting right by the measured
                        // height brings them back into view. Example: a measured height of 1.0 at
                        // pageScale 1, with left and right margins summing to 0.2 in, gives
                        // translateX 0.8.
                        if (barcodeToDraw.GetRotation() == Rotate.Degree90)
                        {
                            translateX = (float)rotatedSize.GetY() / pageScale - (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Left + barcodeToDraw.GetMargin().Right);
                            translateY = 0f;
                            rotateAngle = 90f;
                        }
                        else if (barcodeToDraw.GetRotation() == Rotate.Degree270)
                        {
                            translateX = 0f;
                            // At 270 degrees the content swings above the origin, so it is moved
                            // down by the measured width less the top and bottom margins.
                            translateY = (float)rotatedSize.GetX() / pageScale - (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Top + barcodeToDraw.GetMargin().Bottom);
                            rotateAngle = 270f;
                        }
                        else if (barcodeToDraw.GetRotation() == Rotate.Degree180)
                        {
                            // At 180 degrees both axes flip, so both measured dimensions are used,
                            // each less its pair of margins.
                            translateX = (float)rotatedSize.GetX() / pageScale - (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Left + barcodeToDraw.GetMargin().Right);
                            translateY = (float)rotatedSize.GetY() / pageScale - (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetMargin().Top + barcodeToDraw.GetMargin().Bottom);
                            rotateAngle = 180f;
                        }

                        // The translation comes before the rotation, so the rotation turns about
                        // the shifted origin. All later drawing, the text included, happens in
                        // this rotated space.
                        g.TranslateTransform(translateX, translateY);
                        g.RotateTransform(rotateAngle);
                    }

                    // For non-segmented symbols the text starts bearerBarHeight to the right of
                    // the origin. Segmented symbols start at the origin and instead get that
                    // amount added to the text box width through extraWidth.
                    float extraWidth = 0f;
                    PointF readerPoint = PointF.Empty;
                    if (!barcodeToDraw.GetIsSegmented())
                    {
                        readerPoint.X += (float)barcodeToDraw.bearerBarHeight;
                    }
                    else
                    {
                        extraWidth = (float)barcodeToDraw.bearerBarHeight;
                    }

                    //Draw HRTs above the barcode
                    //
                    if (topTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetTopAlignment(), 821047710))
                    {
                        // The caption is drawn here, before the bar translation, when its top
                        // alignment passes the 821047710 prefix test; the same test later decides
                        // whether its height is reserved above the bars. It uses the text font and
                        // the foreground color, in a box of zero height that DrawText replaces
                        // with the measured height.
                        DrawText(barcodeToDraw.GetCaption(), g, textFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), barcodeToDraw.GetForeground(), barcodeToDraw.GetAutoChecksum(), barcodeToDraw.GetTopAlignment(), barcodeToDraw.GetTextRenderingHint());
                    }

                    // The bottom text can also be placed above the bars. ISBT 128 symbologies get
                    // the flag-box layout, EAN/UPC symbols get DrawEanUpcTextAbove, and every
                    // other symbology gets one DrawText in the bar color.
                    if (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetBottomAlignment(), 821047710))
                    {
                        if (barcodeToDraw.GetSymbology() == Symbology.Isbt128 || barcodeToDraw.GetSymbology() == Symbology.Isbt128DataMatrix)
                        {
                            DrawIsbt128Text(g, baseFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                        }
                        else if (barcodeToDraw.hasEan)
                        {
                            DrawEanUpcTextAbove(g, baseFont, ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY);
                        }
                        else
                        {
                            DrawText(hrttText, g, baseFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), barcodeToDraw.GetBarColor(), barcodeToDraw.GetAutoChecksum(), barcodeToDraw.GetBottomAlignment(), barcodeToDraw.GetTextRenderingHint());
                        }
                    }

                    //Determine the space taken by HRTs above the barcode
                    //
                    float hrTextStoreTop = 0f;
                    // Only one text height is ever reserved above the bars. With a single text,
                    // its height counts only when that text passes the 821047710 test. With both
                    // texts, the bottom text's height is reserved when it is above; otherwise the
                    // caption height is reserved without checking the caption's own alignment.
                    // With no text both heights are zero. MeasureBarcode applies the same rule.
                    if (topTextSize != SizeF.Empty && bottomTextSize == SizeF.Empty)
                    {
                        if (AlignmentStartsWith(barcodeToDraw.GetTopAlignment(), 821047710))
                        {
                            hrTextStoreTop += topTextSize.Height;
                        }
                    }
                    else if (topTextSize == SizeF.Empty && bottomTextSize != SizeF.Empty)
                    {
                        if (AlignmentStartsWith(barcodeToDraw.GetBottomAlignment(), 821047710))
                        {
                            hrTextStoreTop += bottomTextSize.Height;
                        }
                    }
                    else
                    {
                        if (AlignmentStartsWith(barcodeToDraw.GetBottomAlignment(), 821047710))
                        {
                            hrTextStoreTop += bottomTextSize.Height;
                        }
                        else
                        {
                            hrTextStoreTop += topTextSize.Height;
                        }
                    }

                    // The bars start bearerBarHeight to the right of the text origin and below the
                    // reserved text. The border-width gap is added only when some text sits above.
                    // Example: a 0.2 in caption above and a border width converting to 0.05 in
                    // move the bars down by 0.25 in.
                    float translateX2 = (float)barcodeToDraw.bearerBarHeight;
                    float translateY2 = hrTextStoreTop;
                    if (hrTextStoreTop > 0f)
                    {
                        translateY2 += (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetBorderWidth());
                    }
                    g.TranslateTransform(translateX2, translateY2);

                    //Draw barcode bars using ScaleX and ScaleY params
                    //
                    if (targetSize != SizeF.Empty)
                    {
                        // Scaling comes after the translations, so the text offsets stay unscaled
                        // while the module rectangles, which are in bounds units, stretch to the
                        // target. It is reversed after the bar block.
                        g.ScaleTransform(scaleX, scaleY);
                    }

                    // A logo placed at the bottom is painted before the bars, so the bars cover
                    // it. The logo image comes from GetRightText as base64 data.
                    if (!string.IsNullOrEmpty(barcodeToDraw.GetRightText()) && barcodeToDraw.GetLogoPosition() == LogoPosition.Bottom)
                    {
                        DrawLogo(g, barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }

                    // One brush serves every module and overlay in this block and is disposed in
                    // its finally. It is a tiled texture when GetLeftText holds an image,
                    // otherwise a solid brush in GetTextColor.
                    Brush barBrush = CreateBarBrush(g, barcodeToDraw);
                    try
                    {
                        // Zebra art shapes on a 2D symbology switch to merged runs: vertical runs
                        // for ZebraVertical (style 1) and horizontal runs for ZebraHorizontal
                        // (style 2). On other symbologies barStyle is not used.
                        bool isCheckerboard = false;
                        byte barStyle = 1;
                        if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal || barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                        {
                            if (BarcodeOptions.IsTwoDimensionalSymbology(barcodeToDraw.GetSymbology()))
                            {
                                isCheckerboard = true;
                            }
                        }

                        if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraVertical)
                        {
                            barStyle = 1;
                        }

                        if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                        {
                            barStyle = 2;
                        }

                        // The first module supplies the module size for QR eye detection, finder
                        // drawing and the DIN mark. The count check repeats the guard at the top
                        // of the method.
                        BoundingBox firstModule;
                        if (barcodeToDraw.GetRenderContext().GetElements().Count <= 0)
                        {
                            firstModule = default(BoundingBox);
                        }
                        else
                        {
                            firstModule = barcodeToDraw.GetRenderContext().GetElements()[0];
                        }

                        bool hasFinderModules = false;
                        List<BoundingBox> barsToDraw;

                        // In checkerboard mode the runs are merged in one direction only. QR codes
                        // then draw each run as a rounded strip in the art branch; other
                        // symbologies fill the runs as plain rectangles.
                        if (isCheckerboard)
                        {
                            barsToDraw = MergeModules(barcodeToDraw.GetRenderContext().GetElements(), barStyle);
                        }
                        else if (AllowModuleSplit && BarcodeOptions.IsTwoDimensionalSymbology(barcodeToDraw.GetSymbology()) && barcodeToDraw.GetArtModuleShape() == ArtModuleShape.Rect && barcodeToDraw.GetArtFinderShape() == ArtFinderShape.Rect && barcodeToDraw.GetSymbology() != Symbology.MaxiCode && barcodeToDraw.GetSymbology() != Symbology.DotCode && barcodeToDraw.GetSymbology() != Symbology.Pharmacode2D && barcodeToDraw.GetSymbology() != Symbology.JABCode && barcodeToDraw.GetSymbology() != Symbology.Ultracode)
                        {
                            // Both merge orders are tried: vertical runs then joined sideways, and
                            // horizontal runs then joined vertically. The shorter list is drawn,
                            // and ties take the horizontal-first list. Example: a solid 3 x 2
                            // block of modules becomes one rectangle either way, while a single
                            // row of four becomes one rectangle in both orders.
                            List<BoundingBox> useVlines = MergeModules(MergeModules(barcodeToDraw.GetRenderContext().GetElements(), 1), 2);
                            List<BoundingBox> useHlines = MergeModules(MergeModules(barcodeToDraw.GetRenderContext().GetElements(), 2), 1);
                            barsToDraw = useVlines.Count < useHlines.Count ? useVlines : useHlines;
                        }
                        else
                        {
                            // Otherwise the render context's own list is drawn. MaxiCode and
                            // DotCode need this list, because their branches test IsFilled per
                            // module.
                            barsToDraw = barcodeToDraw.GetRenderContext().GetElements();
                        }

                        int barCount = barsToDraw.Count;
                        // Each element goes to the first matching case: MaxiCode hexagons, QR art
                        // shapes, DotCode dots, MICR glyphs, per-module colors, or a plain
                        // rectangle in the bar brush.
                        for (int j = 0; j < barCount; j++)
                        {
                            BoundingBox box = barsToDraw[j];
                            RectangleF rectToDraw = new RectangleF((float)box.Left(), (float)box.Top(), (float)box.Width(), (float)box.Height());

                            // MaxiCode draws a hexagon only for filled cells, anchored at the
                            // rectangle's corner; unfilled cells draw nothing and skip every other
                            // branch.
                            if (barcodeToDraw.GetSymbology() == Symbology.MaxiCode)        //MaxiCode is a special symbology ...
                            {
                                if (box.IsFilled())
                                {
                                    DrawMaxiCodeHexagon(g, ref barcodeToDraw, rectToDraw, barBrush);
                                }
                                continue;
                            }

                            // QR Codes with Artistic support ...
                            if ((barcodeToDraw.GetArtModuleShape() != ArtModuleShape.Rect || barcodeToDraw.GetArtFinderShape() != ArtFinderShape.Rect) && barcodeToDraw.GetSymbology() == Symbology.QRCode)
                            {
                                // Modules that fall inside the three 8 x 8-module corner squares
                                // are treated as finder modules and skipped here. Example: with a
                                // 0.01 in module, a module whose right and bottom edges lie below
                                // 0.08 in is in the top-left eye. The top-right test instead
                                // requires the left edge to lie past the width minus 0.08 in.
                                bool isEyeModule = false;
                                if (rectToDraw.Left + rectToDraw.Width < 8d * firstModule.Width() && rectToDraw.Top + rectToDraw.Height < 8d * firstModule.Height())
                                {
                                    isEyeModule = true;
                                }
                                else if (rectToDraw.Left > barcodeSize.GetX() - 8d * firstModule.Width() && rectToDraw.Top + rectToDraw.Height < 8d * firstModule.Height())
                                {
                                    isEyeModule = true;
                                }
                                else if (rectToDraw.Left + rectToDraw.Width < 8d * firstModule.Width() && rectToDraw.Top + rectToDraw.Height > barcodeSize.GetY() - 8d * firstModule.Height())
                                {
                                    isEyeModule = true;
                                }

                                if (!isEyeModule)
                                {
                                    if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.Circle)
                                    {
                                        g.FillEllipse(barBrush, rectToDraw);
                                    }
                                    else if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.Dot)
                                    {
                                        // Dot shrinks the module by 10% of its size on each side,
                                        // leaving 80%: a 0.01 in module becomes a 0.008 in circle.
                                        rectToDraw.Inflate(-rectToDraw.Width * 0.1f, -rectToDraw.Height * 0.1f);
                                        g.FillEllipse(barBrush, rectToDraw);
                                    }
                                    else if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.RoundRect)
                                    {
                                        // The corner radius is 20% of the module width.
                                        g.FillPath(barBrush, CreateRoundedRectPath(rectToDraw, rectToDraw.Width * 0.2f));
                                    }
                                    else if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.Diamond)
                                    {
                                        // A diamond through the midpoints of the module's four
                                        // sides. CloseFigure adds the last edge, from the left
                                        // midpoint back to the top.
                                        GraphicsPath gp = new GraphicsPath();
                                        gp.AddLine(new PointF(rectToDraw.Left + rectToDraw.Width / 2f, rectToDraw.Top), new PointF(rectToDraw.Right, rectToDraw.Top + rectToDraw.Height / 2f));
                                        gp.AddLine(new PointF(rectToDraw.Right, rectToDraw.Top + rectToDraw.Height / 2f), new PointF(rectToDraw.Left + rectToDraw.Width / 2f, rectToDraw.Bottom));
                                        gp.AddLine(new PointF(rectToDraw.Left + rectToDraw.Width / 2f, rectToDraw.Bottom), new PointF(rectToDraw.Left, rectToDraw.Top + rectToDraw.Height / 2f));
                                        gp.CloseFigure();
                                        g.FillPath(barBrush, gp);
                                    }
                                    else if (barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraVertical || barcodeToDraw.GetArtModuleShape() == ArtModuleShape.ZebraHorizontal)
                                    {
                                        // Zebra modules shrink by 5% per side and get a radius of
                                        // half their shorter side. CreateRoundedRectPath turns
                                        // that into a pill for a run or a circle for a single
                                        // square module.
                                        rectToDraw.Inflate(-rectToDraw.Width * 0.05f, -rectToDraw.Height * 0.05f);
                                        g.FillPath(barBrush, CreateRoundedRectPath(rectToDraw, Math.Min(rectToDraw.Width, rectToDraw.Height) / 2f));
                                    }
                                    else
                                    {
                                        // Any other art shape falls back to a plain filled
                                        // rectangle.
                                        g.FillRectangle(barBrush, rectToDraw);
                                    }
                                }
                                else
                                {
                                    // QR Codes Locator patterns are drawn after all modules ...
                                    hasFinderModules = true;
                                }
                                // Every QR module in art mode ends here, so the DotCode, MICR and
                                // color branches below never see QR art modules.
                                continue;
                            }

                            // DotCode fills only the modules flagged as filled, as circles or
                            // squares depending on GetDotCodeShape.
                            if (barcodeToDraw.GetSymbology() == Symbology.DotCode)        // DotCode is a special symbology ...
                            {
                                if (box.IsFilled())
                                {
                                    if (barcodeToDraw.GetDotCodeShape() == DotCodeModuleShape.Circle)
                                    {
                                        g.FillEllipse(barBrush, rectToDraw);
                                    }
                                    else
                                    {
                                        g.FillRectangle(barBrush, rectToDraw);
                                    }
                                }
                            }
                            else if (barcodeToDraw.GetSymbology() == Symbology.MICRE13B)
                            {
                                // MICR glyphs are drawn with high-quality smoothing, and the
                                // previous mode is restored after each element. GetData() is
                                // indexed with the element index j, so it needs at least one entry
                                // per element.
                                SmoothingMode tmpSM = g.SmoothingMode;
                                if (g.SmoothingMode != SmoothingMode.HighQuality)
                                {
                                    g.SmoothingMode = SmoothingMode.HighQuality;
                                }
                                MicrGlyphRenderer.DrawShape(g, barBrush, barcodeToDraw.GetData()[j], (float)box.Left(), (float)box.Top(), (float)box.Width(), (float)box.Height());
                                g.SmoothingMode = tmpSM;
                            }
                            else if ((barcodeToDraw.GetSymbology() == Symbology.Pharmacode2D && box.IntValue() != 0) || barcodeToDraw.GetSymbology() == Symbology.JABCode || barcodeToDraw.GetSymbology() == Symbology.Ultracode)
                            {
                                // Pharmacode2D modules with a non-zero IntValue, and every JABCode
                                // and Ultracode module, are filled with the ARGB color packed into
                                // IntValue. Color.FromArgb(int) takes alpha from the top byte, so
                                // a value of 0 gives transparent black. Pharmacode2D modules with
                                // IntValue 0 fall through to the bar brush.
                                using (SolidBrush tmpBrush = new SolidBrush(Color.FromArgb(box.IntValue())))
                                {
                                    g.FillRectangle(tmpBrush, rectToDraw);
                                }
                            }
                            else
                            {
                                g.FillRectangle(barBrush, rectToDraw);
                            }
                        }

                        // Finder patterns are drawn after the data modules, and only when at least
                        // one module was skipped as part of an eye.
                        if (hasFinderModules)
                        {
                            // The module size is read from the first module's width and used for
                            // both axes of all three finder patterns.
                            float moduleSize = (float)firstModule.Width();

                            // QR Codes Locator patterns (outer):
                            using (Pen finderPen = new Pen(barBrush, moduleSize))
                            {
                                // Inset alignment keeps the one-module-wide stroke inside each 7 x
                                // 7-module square, so its outer edge lies on the symbol edge.
                                // Example: a 0.01 in module gives 0.07 in squares at the top left,
                                // at the top right (x = width - 0.07) and at the bottom left (y =
                                // height - 0.07).
                                finderPen.Alignment = PenAlignment.Inset;
                                DrawFinderOutline(g, finderPen, barcodeToDraw.GetArtFinderShape(), new RectangleF(0f, 0f, moduleSize * 7f, moduleSize * 7f));
                                DrawFinderOutline(g, finderPen, barcodeToDraw.GetArtFinderShape(), new RectangleF((float)barcodeSize.GetX() - moduleSize * 7f, 0f, moduleSize * 7f, moduleSize * 7f));
                                DrawFinderOutline(g, finderPen, barcodeToDraw.GetArtFinderShape(), new RectangleF(0f, (float)barcodeSize.GetY() - moduleSize * 7f, moduleSize * 7f, moduleSize * 7f));
                            }

                            // QR Codes Locator patterns (inner):
                            FillFinderCenter(g, barBrush, barcodeToDraw.GetArtFinderShape(), new RectangleF(moduleSize * 2f, moduleSize * 2f, moduleSize * 3f, moduleSize * 3f));
                            // Each 3 x 3-module center starts two modules in from its eye's outer
                            // corner: x = 2 modules on the left and x = width - 5 modules on the
                            // right. Example: with 0.01 in modules and a 0.25 in symbol, the
                            // top-right center spans 0.20 to 0.23 in.
                            FillFinderCenter(g, barBrush, barcodeToDraw.GetArtFinderShape(), new RectangleF((float)barcodeSize.GetX() - moduleSize * 5f, moduleSize * 2f, moduleSize * 3f, moduleSize * 3f));
                            FillFinderCenter(g, barBrush, barcodeToDraw.GetArtFinderShape(), new RectangleF(moduleSize * 2f, (float)barcodeSize.GetY() - moduleSize * 5f, moduleSize * 3f, moduleSize * 3f));
                        }

                        // The MaxiCode bullseye rings are drawn after all the hexagons, at fixed
                        // positions from the symbol origin.
                        if (barcodeToDraw.GetSymbology() == Symbology.MaxiCode)
                        {
                            DrawMaxiCodeBullseye(g, ref barcodeToDraw, PointF.Empty, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                        }

                        // Draw LOGO (if any) on top of barcode
                        //
                        if (!string.IsNullOrEmpty(barcodeToDraw.GetRightText()) && barcodeToDraw.GetLogoPosition() == LogoPosition.Top)
                        {
                            // A logo at the top is painted over all the modules, the finder
                            // patterns included.
                            DrawLogo(g, barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                        }

                        // The Swiss cross uses the background color for its light parts (white
                        // when the background is fully transparent) and GetTextColor for its dark
                        // square.
                        if (barcodeToDraw.GetSymbology() == Symbology.SwissQRCode)
                        {
                            DrawSwissCross(g, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), barcodeToDraw.GetBackgroundColor(), barcodeToDraw.GetTextColor());
                        }

                        if (barcodeToDraw.GetSymbology() == Symbology.DINSpecQRCode || barcodeToDraw.GetSymbology() == Symbology.DINSpecDataMatrix)
                        {
                            // The corner triangle is filled with the bar brush, so it follows a
                            // texture brush as well.
                            DrawDinSpecMark(g, ref barcodeToDraw, barBrush);
                        }

                        // When isLicensed is true, text decoded as UTF-8 from LicenseConfig.cyp is
                        // added to a path, centered in the bar area with an em size of one third
                        // of the shorter side, and filled in a color from UnitHelpers.RandomColor.
                        // Example: a 0.6 x 0.6 in area gives an em size of 0.2.
                        if (barcodeToDraw.isLicensed)
                        {
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                using (StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic))
                                {
                                    strFormat.Alignment = StringAlignment.Center;
                                    strFormat.LineAlignment = StringAlignment.Center;
                                    path.AddString(Encoding.UTF8.GetString(LicenseConfig.cyp), SystemFonts.DefaultFont.FontFamily, 1, (float)(Math.Min(barcodeSize.GetX(), barcodeSize.GetY()) / 3d), new RectangleF(0f, 0f, (float)barcodeSize.GetX(), (float)barcodeSize.GetY()), strFormat);

                                    using (SolidBrush drawBrush = new SolidBrush(UnitHelpers.RandomColor()))
                                    {
                                        g.FillPath(drawBrush, path);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (barBrush != null)
                        {
                            barBrush.Dispose();
                        }
                    }

                    // The inverse scale restores unscaled inches for the text and overlays that
                    // follow. It divides by scaleX and scaleY, so both must be non-zero.
                    if (targetSize != SizeF.Empty)
                    {
                        //restore scaling factor
                        //
                        g.ScaleTransform(1f / scaleX, 1f / scaleY);
                    }

                    //Draw HRTs below the barcode
                    //
                    readerPoint.X = 0f;
                    // Text below the bars starts at x 0, because the bar translation already moved
                    // right by bearerBarHeight. Segmented symbols move back by that amount, so the
                    // text below lines up horizontally with the text above.
                    if (barcodeToDraw.GetIsSegmented())
                    {
                        readerPoint.X -= (float)barcodeToDraw.bearerBarHeight;
                    }
                    // y is the bar height measured from the top of the bars, since the translation
                    // past the text above is still in effect.
                    readerPoint.Y = (float)barcodeSize.GetY();

                    // A gap equal to GetLeftMargin, converted by UnitHelpers.ToInches, is added
                    // once when any text goes below. MeasureBarcode adds the same gap.
                    if ((topTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetTopAlignment(), 821047714)) ||
                        (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetBottomAlignment(), 821047714)))
                    {
                        readerPoint.Y += (float)UnitHelpers.ToInches(barcodeToDraw.GetUnit(), barcodeToDraw.GetLeftMargin());
                    }

                    if (topTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetTopAlignment(), 821047714))
                    {
                        DrawText(barcodeToDraw.GetCaption(), g, textFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), barcodeToDraw.GetForeground(), barcodeToDraw.GetAutoChecksum(), barcodeToDraw.GetTopAlignment(), barcodeToDraw.GetTextRenderingHint());
                    }

                    if (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToDraw.GetBottomAlignment(), 821047714))
                    {
                        // Below the bars, EAN/UPC digits are split into groups only when
                        // GetCenterText is on and there is no non-blank tag label. A tag label is
                        // drawn whole instead, as for other symbologies.
                        if (barcodeToDraw.GetSymbology() == Symbology.Isbt128 || barcodeToDraw.GetSymbology() == Symbology.Isbt128DataMatrix)
                        {
                            DrawIsbt128Text(g, baseFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                        }
                        else if (barcodeToDraw.GetCenterText() && barcodeToDraw.hasEan)
                        {
                            if (barcodeToDraw.GetTagLabel() != null && barcodeToDraw.GetTagLabel().Trim() != string.Empty)
                            {
                                DrawText(hrttText, g, baseFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), barcodeToDraw.GetBarColor(), barcodeToDraw.GetAutoChecksum(), barcodeToDraw.GetBottomAlignment(), barcodeToDraw.GetTextRenderingHint());
                            }
                            else
                            {
                                // DrawEanUpcText computes its positions from the bar origin and
                                // ignores readerPoint.
                                DrawEanUpcText(g, baseFont, ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY);
                            }
                        }
                        else
                        {
                            DrawText(hrttText, g, baseFont, readerPoint, new SizeF(totalSize.Width + extraWidth, 0f), barcodeToDraw.GetBarColor(), barcodeToDraw.GetAutoChecksum(), barcodeToDraw.GetBottomAlignment(), barcodeToDraw.GetTextRenderingHint());
                        }
                    }

                    // Bearer bars and ITF-14 marks are drawn last, in the unscaled space over the
                    // target-sized bar area.
                    if (barcodeToDraw.hasBearerBar)
                    {
                        DrawBearerBars(g, ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }

                    if (barcodeToDraw.GetSymbology() == Symbology.Itf14)
                    {
                        DrawItf14Marks(g, ref barcodeToDraw, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }
                }
                finally
                {
                    if (textFont != null)
                    {
                        textFont.Dispose();
                    }
                }
            }
            finally
            {
                if (baseFont != null)
                {
                    baseFont.Dispose();
                }
            }

            // Closes the container opened at the start, undoing the unit, the scale and every
            // transform for the caller.
            g.EndContainer(gcont);
        }
    }

    /// <summary>
    /// Outlines one finder ring in the chosen finder shape. Shapes other than Rect, Circle and
    /// RoundRect draw nothing, and the RoundRect radius is 20% of the width.
    /// </summary>
    private void DrawFinderOutline(Graphics g, Pen pen, ArtFinderShape shape, RectangleF rect)
    {
        if (shape == ArtFinderShape.Rect)
        {
            g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }
        else if (shape == ArtFinderShape.Circle)
        {
            g.DrawEllipse(pen, rect);
        }
        else if (shape == ArtFinderShape.RoundRect)
        {
            g.DrawPath(pen, CreateRoundedRectPath(rect, rect.Width * 0.2f));
        }
    }

    /// <summary>
    /// Fills a finder center in the same shapes and with the same RoundRect radius as
    /// DrawFinderOutline; any other shape leaves the center empty.
    /// </summary>
    private void FillFinderCenter(Graphics g, Brush brush, ArtFinderShape shape, RectangleF rect)
    {
        if (shape == ArtFinderShape.Rect)
        {
            g.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }
        else if (shape == ArtFinderShape.Circle)
        {
            g.FillEllipse(brush, rect);
        }
        else if (shape == ArtFinderShape.RoundRect)
        {
            g.FillPath(brush, CreateRoundedRectPath(rect, rect.Width * 0.2f));
        }
    }

    /// <summary>
    /// Returns barcode size that will indicate the minimum space needed to draw it
    /// </summary>
    public Point2D MeasureBarcode(BarcodeOptions barcodeToCalc, float scale, SizeF targetSize)
    {
        // Returns the default Point2D when there is no barcode or no module. Every part of the
        // result is multiplied by scale, which DrawBarcode passes as its page scale and
        // GenerateEpsCmyk as 1.
        Point2D result = default(Point2D);
        if (barcodeToCalc != null && barcodeToCalc.GetRenderContext().GetElements().Count > 0)
        {
            // As in DrawBarcode, a target size replaces the bounds. Only scaleY is kept, for the
            // depth of the EAN/UPC text below.
            Point2D barcodeSize = barcodeToCalc.GetRenderContext().GetBounds();
            float scaleY = 1f;
            if (targetSize != SizeF.Empty)
            {
                scaleY = targetSize.Height / (float)barcodeSize.GetY();
                barcodeSize.SetX(targetSize.Width);
                barcodeSize.SetY(targetSize.Height);
            }

            // Width is the bars plus bearerBarHeight on both sides plus the left and right
            // margins, times scale. Example: 2.0 in bars, bearerBarHeight 0.1, margins of 0.05 on
            // each side and scale 1 give 2.3.
            result.SetX(result.GetX() + (barcodeSize.GetX() + barcodeToCalc.bearerBarHeight * 2d + UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetMargin().Left + barcodeToCalc.GetMargin().Right)) * scale);
            // Height starts as the bars plus the top and bottom margins; text and gaps are added
            // below.
            result.SetY(result.GetY() + (barcodeSize.GetY() + UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetMargin().Top + barcodeToCalc.GetMargin().Bottom)) * scale);

            SizeF currentSize = SizeF.Empty;
            // Text is measured against the scaled bar width, widened for segmented symbols as in
            // DrawBarcode.
            currentSize.Width = (float)barcodeSize.GetX() * scale;
            if (barcodeToCalc.GetIsSegmented())
            {
                currentSize.Width += (float)barcodeToCalc.bearerBarHeight * scale;
            }

            SizeF hrtTextSize = SizeF.Empty;
            SizeF hrttTextSize = SizeF.Empty;

            // Text is measured on a Graphics over a 1 x 1 bitmap, in inch units at this scale,
            // with the same fonts the renderers build.
            using (Bitmap bitmap = CreateMeasureBitmap())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    using (Font baseFont = CreateBaseFont(ref barcodeToCalc))
                    {
                        using (Font textFont = CreateTextFont(ref barcodeToCalc))
                        {
                            g.PageUnit = GraphicsUnit.Inch;
                            g.PageScale = scale;

                            if (barcodeToCalc.GetCaption() != null && barcodeToCalc.GetCaption().Length > 0)
                            {
                                hrtTextSize = MeasureText(barcodeToCalc.GetCaption(), g, textFont, currentSize);
                                // Measured sizes are multiplied by scale so they add up in the
                                // same scaled units as the bar dimensions above.
                                hrtTextSize.Height *= scale;
                                hrtTextSize.Width *= scale;
                            }

                            string hrttTextToCalc;
                            if (barcodeToCalc.GetTagLabel() != null && barcodeToCalc.GetTagLabel().Trim() != string.Empty)
                            {
                                hrttTextToCalc = barcodeToCalc.GetTagLabel();
                            }
                            else
                            {
                                hrttTextToCalc = barcodeToCalc.encodedText;
                            }

                            if (barcodeToCalc.GetShowText() && hrttTextToCalc != null && hrttTextToCalc.Length > 0)
                            {
                                hrttTextSize = MeasureText(hrttTextToCalc, g, baseFont, currentSize);
                                hrttTextSize.Height *= scale;
                                hrttTextSize.Width *= scale;
                            }

                            // Space above the bars follows the one-height rule of hrTextStoreTop
                            // in DrawBarcode.
                            float textSpace = 0f;
                            if (hrtTextSize != SizeF.Empty && hrttTextSize == SizeF.Empty)
                            {
                                if (AlignmentStartsWith(barcodeToCalc.GetTopAlignment(), 821047710))
                                {
                                    textSpace += hrtTextSize.Height;
                                }
                            }
                            else if (hrtTextSize == SizeF.Empty && hrttTextSize != SizeF.Empty)
                            {
                                if (AlignmentStartsWith(barcodeToCalc.GetBottomAlignment(), 821047710))
                                {
                                    textSpace += hrttTextSize.Height;
                                }
                            }
                            else
                            {
                                if (AlignmentStartsWith(barcodeToCalc.GetBottomAlignment(), 821047710))
                                {
                                    textSpace += hrttTextSize.Height;
                                }
                                else
                                {
                                    textSpace += hrtTextSize.Height;
                                }
                            }

                            // The border-width gap below the text above is added only when some
                            // space was reserved, as in the bar translation of DrawBarcode.
                            result.SetY(result.GetY() + textSpace);
                            if (textSpace > 0f)
                            {
                                result.SetY(result.GetY() + (float)UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetBorderWidth()) * scale);
                            }

                            // The gap from GetLeftMargin is added once when either text goes
                            // below, as in DrawBarcode.
                            if ((hrtTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToCalc.GetTopAlignment(), 821047714)) ||
                                (hrttTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToCalc.GetBottomAlignment(), 821047714)))
                            {
                                result.SetY(result.GetY() + (float)UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetLeftMargin()) * scale);
                            }

                            // Space below the bars is the larger of the two heights below, since
                            // both texts are drawn from the same point.
                            textSpace = 0f;
                            if (hrtTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToCalc.GetTopAlignment(), 821047714))
                            {
                                textSpace = hrtTextSize.Height;
                            }

                            if (hrttTextSize != SizeF.Empty && AlignmentStartsWith(barcodeToCalc.GetBottomAlignment(), 821047714))
                            {
                                // Split EAN/UPC text is taken to end at the bar height plus one
                                // sample-text height. Only the part past the TextGap length
                                // counts. Example: height 1.0 in, sample text 0.15 in, TextGap
                                // 1.05 in, scaleY and scale 1: textBottom 1.15 minus barsBottom
                                // 1.05 adds 0.10 in, or raises a caption height below to at least
                                // that.
                                if (barcodeToCalc.GetCenterText() && barcodeToCalc.hasEan && (barcodeToCalc.GetTagLabel() == null || barcodeToCalc.GetTagLabel().Trim() == string.Empty))
                                {
                                    double textBottom = (UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetHeight()) * scaleY + MeasureText(EmbeddedResourceStrings.GetString(821036732), g, baseFont, SizeF.Empty).Height) * scale;
                                    double barsBottom = UnitHelpers.ToInches(barcodeToCalc.GetUnit(), barcodeToCalc.GetTextGap()) * scaleY * scale;
                                    if (textBottom > barsBottom)
                                    {
                                        if (textSpace > 0f)
                                        {
                                            textSpace = Math.Max(textSpace, (float)(textBottom - barsBottom));
                                        }
                                        else
                                        {
                                            textSpace += (float)(textBottom - barsBottom);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other bottom text below takes the larger of its own
                                    // height and the caption height.
                                    textSpace = Math.Max(textSpace, hrttTextSize.Height);
                                }
                            }

                            result.SetY(result.GetY() + textSpace);
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A 1 x 1 bitmap is enough to create a Graphics for measuring text. Both callers dispose it
    /// with using.
    /// </summary>
    private Bitmap CreateMeasureBitmap()
    {
        return new Bitmap(1, 1);
    }

    /// <summary>
    /// Returns the Font to use when rendering the Human Readable Text of the barcode data
    /// </summary>
    internal Font CreateBaseFont(ref BarcodeOptions lBarcode)
    {
        // Style flags come from GetShowBorder (bold), GetShowTopText (italic), GetShowBottomText
        // (underline) and GetShowQuietZone (strikeout). The family comes from GetLabelFormat and
        // the em size from GetWidth, in points, the Font default unit. Any exception, such as one
        // from a non-positive size, makes the method return null.
        FontStyle lStyle = FontStyle.Regular;
        try
        {
            if (lBarcode != null)
            {
                if (lBarcode.GetShowBorder())
                {
                    lStyle = FontStyle.Bold;
                }

                if (lBarcode.GetShowTopText())
                {
                    lStyle |= FontStyle.Italic;
                }

                if (lBarcode.GetShowBottomText())
                {
                    lStyle |= FontStyle.Underline;
                }

                if (lBarcode.GetShowQuietZone())
                {
                    lStyle |= FontStyle.Strikeout;
                }

                return new Font(lBarcode.GetLabelFormat(), (float)lBarcode.GetWidth(), lStyle);
            }
        }
        catch
        {
        }

        return null;
    }

    /// <summary>
    /// Returns the Font to use when rendering the caption text of the barcode
    /// </summary>
    internal Font CreateTextFont(ref BarcodeOptions lBarcode)
    {
        // Builds the caption font the same way: bold from GetUseTrueType, italic from
        // GetUseMaxiCode, underline from GetUseRectMicroQr and strikeout from GetUseDotCode. The
        // family comes from GetLabelCaption and the size from GetMinWidth. Null is returned on any
        // failure.
        FontStyle lStyle = FontStyle.Regular;
        try
        {
            if (lBarcode != null)
            {
                if (lBarcode.GetUseTrueType())
                {
                    lStyle = FontStyle.Bold;
                }

                if (lBarcode.GetUseMaxiCode())
                {
                    lStyle |= FontStyle.Italic;
                }

                if (lBarcode.GetUseRectMicroQr())
                {
                    lStyle |= FontStyle.Underline;
                }

                if (lBarcode.GetUseDotCode())
                {
                    lStyle |= FontStyle.Strikeout;
                }

                return new Font(lBarcode.GetLabelCaption(), (float)lBarcode.GetMinWidth(), lStyle);
            }
        }
        catch
        {
        }

        return null;
    }

    /// <summary>
    /// Calculates the size of the given txt parameter passed.
    /// </summary>
    internal SizeF MeasureText(string txt, Graphics g, Font f, SizeF maximumSize)
    {
        // Measures with a typographic, no-wrap, character-trimmed format like the one
        // CreateStringFormat builds for drawing, so measured heights match drawn boxes. Any
        // exception, for example from a null font, yields SizeF.Empty, which every caller treats
        // as no text.
        SizeF resultSize = SizeF.Empty;
        try
        {
            using (StringFormat strFormatTemp = new StringFormat(StringFormat.GenericTypographic))
            {
                strFormatTemp.FormatFlags = StringFormatFlags.NoWrap;
                strFormatTemp.Alignment = StringAlignment.Center;
                strFormatTemp.LineAlignment = StringAlignment.Center;
                strFormatTemp.Trimming = StringTrimming.Character;

                resultSize = g.MeasureString(txt, f, maximumSize, strFormatTemp);
            }
        }
        catch
        {
            resultSize = SizeF.Empty;
        }
        return resultSize;
    }

    /// <summary>
    /// Draws one string in a box at point. Justified alignments are handed to DrawJustifiedText,
    /// and all other alignments go through CreateStringFormat. Every exception is swallowed, so a
    /// bad font or string draws nothing.
    /// </summary>
    private void DrawText(string str, Graphics g, Font f, PointF point, SizeF size, Color c, bool antiAlias, Alignment lAlignMode, TextRenderingHint gTextRenderingHint)
    {
        try
        {
            // The anti-alias switch is the value callers pass from GetAutoChecksum; when it is
            // false, the barcode's own hint applies. The hint change stays on g until DrawBarcode
            // closes its container.
            if (antiAlias)
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
            else
            {
                g.TextRenderingHint = gTextRenderingHint;
            }

            // Justified alignments are laid out character by character and never reach the
            // format-based path.
            if (lAlignMode == Alignment.AboveJustify || lAlignMode == Alignment.BelowJustify)
            {
                DrawJustifiedText(g, str, f, point, size.Width, size.Height, c);
                return;
            }

            // A zero box height is replaced with the text's measured height, so the vertical
            // centering of the format has a real box to center in.
            if (size.Height == 0f)
            {
                size.Height = MeasureText(str, g, f, SizeF.Empty).Height;
            }

            using (StringFormat strFormat = CreateStringFormat(lAlignMode))
            {
                using (SolidBrush drawBrush = new SolidBrush(c))
                {
                    // Text is centered vertically in the box and placed horizontally by the
                    // format's alignment; NoWrap keeps it on one line.
                    g.DrawString(str, f, drawBrush, new RectangleF(point, size), strFormat);
                }
            }
        }
        catch
        {
        }
    }

    private void DrawJustifiedText(Graphics g, string str, Font f, PointF point, double shorterWidth, double textHeight, Color c)
    {
        // Nothing is drawn for null or empty text.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        //calculate the max chars in a single line
        //and use it as array dimension
        string[] aryList = str.Split(new string[] { EmbeddedResourceStrings.GetString(821047734), Environment.NewLine }, StringSplitOptions.None);
        // Lines are split on NewLine and on resource string 821047734. A 2D array sized by the
        // longest line holds each character and its measured box, which leaves null slots at the
        // end of shorter lines.
        int maxChars = 0;
        for (int i = 0; i < aryList.Length; i++)
        {
            maxChars = Math.Max(maxChars, aryList[i].Length);
        }

        string[,] aryChars = new string[aryList.Length, maxChars];
        SizeF[,] aryCharSize = new SizeF[aryList.Length, maxChars];
        double[] avgChars = new double[aryList.Length];
        double sizeList = 0d;

        //first calc the avgChars pass
        //to determine positions
        //
        using (StringFormat strFormatTemp = new StringFormat(StringFormat.GenericTypographic))
        {
            strFormatTemp.FormatFlags = StringFormatFlags.NoWrap;
            strFormatTemp.Alignment = StringAlignment.Center;
            strFormatTemp.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < aryList.Length; i++)
            {
                // MeasureCharacters gives one rectangle per character. Their widths are summed
                // into sizeList to find the spare width on each line.
                List<RectangleF> sizes = MeasureCharacters(g, f, aryList[i]);
                for (int j = 0; j < sizes.Count; j++)
                {
                    SizeF size = sizes[j].Size;
                    sizeList += size.Width;
                    aryChars[i, j] = aryList[i].Substring(j, 1);
                    aryCharSize[i, j] = size;
                }

                // The spare width is spread over the gaps between characters. Example: a 1.0 in
                // box with 5 characters totaling 0.6 in gives 0.1 in per gap. A single character
                // gets half the spare width, which centers it. A negative spare width squeezes the
                // characters together.
                double diff = shorterWidth - sizeList;
                if (aryList[i].Length > 1)
                {
                    avgChars[i] = diff / (aryList[i].Length - 1);
                }
                else
                {
                    avgChars[i] = diff / 2d;
                }

                sizeList = 0d;
            }

            double posX = point.X;
            float posY = 0f;
            // Font.GetHeight() gives the line spacing in pixels, and the division by 96 below
            // turns it into inches. Example: 16 px at PageScale 1 advances 16 / 96 = 0.1667 in per
            // line.
            float lineHeight = f.GetHeight() / g.PageScale;

            using (SolidBrush tmpCBrush = new SolidBrush(c))
            {
                for (int line = 0; line < aryList.Length; line++)
                {
                    // A single-character line starts at half the spare width computed above.
                    if (aryList[line].Length == 1)
                    {
                        posX += avgChars[line];
                    }

                    // Every column up to the longest line is visited. Slots past a line's end hold
                    // null text and a zero size, so they add only the line's spacing to posX.
                    for (int i = 0; i < aryChars.GetLength(1); i++)
                    {
                        RectangleF rectTemp;
                        // A positive textHeight gives every glyph box that height; otherwise the
                        // character's measured height is used.
                        if (textHeight > 0d)
                        {
                            rectTemp = new RectangleF(new PointF((float)posX, point.Y + posY), new SizeF(aryCharSize[line, i].Width, (float)textHeight));
                        }
                        else
                        {
                            rectTemp = new RectangleF(new PointF((float)posX, point.Y + posY), aryCharSize[line, i]);
                        }

                        // Italic glyphs get a zero-width box, which GDI+ lays out without a width
                        // limit, so the slanted overhang is not cut off.
                        if (f.Italic)
                        {
                            rectTemp.Width = 0f;
                        }

                        g.DrawString(aryChars[line, i], f, tmpCBrush, rectTemp, strFormatTemp);

                        // The next character starts after this character's width plus the line's
                        // spacing.
                        posX += aryCharSize[line, i].Width + avgChars[line];
                    }

                    // Each line restarts at the left of the box, one line height lower.
                    posX = point.X;
                    posY += lineHeight / 96f;
                }
            }
        }
    }

    /// <summary>
    /// The eight CC-A and CC-B variants of EAN-8, EAN-13, UPC-A and UPC-E. Text placement for these
    /// uses the full bounds height and adds GetCompositeOffset.
    /// </summary>
    private static bool IsCompositeSymbology(Symbology symbology)
    {
        return symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB || symbology == Symbology.UpcACCA || symbology == Symbology.UpcACCB || symbology == Symbology.UpcECCA || symbology == Symbology.UpcECCB;
    }

    /// <summary>
    /// Symbologies whose text is split as two groups of 4 digits; encodedText needs at least 8
    /// characters.
    /// </summary>
    private static bool IsEan8Family(Symbology symbology)
    {
        return symbology == Symbology.Ean8 || symbology == Symbology.Jan8 || symbology == Symbology.EanVelocity || symbology == Symbology.Ean8CCA || symbology == Symbology.Ean8CCB;
    }

    /// <summary>
    /// Symbologies whose text is split as 1 + 6 + 6 digits; encodedText needs at least 13
    /// characters.
    /// </summary>
    private static bool IsEan13Family(Symbology symbology)
    {
        return symbology == Symbology.Ean13 || symbology == Symbology.Jan13 || symbology == Symbology.Ean99 || symbology == Symbology.Isbn || symbology == Symbology.Ismn || symbology == Symbology.Issn || symbology == Symbology.Ean13CCA || symbology == Symbology.Ean13CCB;
    }

    /// <summary>
    /// For composite symbologies, returns the bounds height minus the larger of GetHeight and, when
    /// GetCenterText is on, GetTextGap, the latter converted by UnitHelpers.ToInches; for all
    /// others it returns 0. Example: bounds of 1.5 in, a height of 1.0 in and no gap give 0.5 in.
    /// </summary>
    private double GetCompositeOffset(ref BarcodeOptions barcode)
    {
        double offset = 0d;
        if (IsCompositeSymbology(barcode.GetSymbology()))
        {
            Point2D barcodeSize = barcode.GetRenderContext().GetBounds();
            double gap;
            if (!barcode.GetCenterText())
            {
                gap = 0d;
            }
            else
            {
                gap = barcode.GetTextGap();
            }
            offset = barcodeSize.GetY() - UnitHelpers.ToInches(barcode.GetUnit(), Math.Max(gap, barcode.GetHeight()));
        }
        return offset;
    }

    //***********************************************************************************
    // Name         : DrawEanUpcText
    // Description  : draws the human readable text of EAN/UPC symbologies split in
    //                the guard areas below the bars
    //***********************************************************************************
    private void DrawEanUpcText(Graphics g, Font font, ref BarcodeOptions barcode, SizeF size, float scaleX, float scaleY)
    {
        // Positions are relative to the top-left of the bars, in the unscaled space after
        // DrawBarcode reverses its scale; scaleX and scaleY map bound positions to the target
        // size. An encodedText shorter than the substrings need throws, and the catch then skips
        // every remaining part.
        try
        {
            // The check-mark size is measured only when check marks are shown; the mark drawn
            // beside a supplement uses its height.
            SizeF markSize = SizeF.Empty;
            if (barcode.GetShowCheckDigit())
            {
                markSize = MeasureText(EmbeddedResourceStrings.GetString(821047742), g, font, SizeF.Empty);
            }

            // Text sits below GetHeight, in the barcode unit. Composites instead use their full
            // bounds height, converted from inches into the barcode unit, less any excess of
            // TextGap over Height when GetCenterText is on. Example: bounds of 1.5 for an
            // inch-unit barcode with TextGap 1.1 and Height 1.0 give 1.4.
            double barHeight = barcode.GetHeight();
            if (IsCompositeSymbology(barcode.GetSymbology()))
            {
                Point2D barcodeSize = barcode.GetRenderContext().GetBounds();
                barHeight = UnitHelpers.ConvertUnit(BarcodeUnit.Inch, barcodeSize.GetY(), barcode.GetUnit());
                if (barcode.GetCenterText())
                {
                    if (barcode.GetTextGap() - barcode.GetHeight() > 0d)
                    {
                        barHeight = barHeight - (barcode.GetTextGap() - barcode.GetHeight());
                    }
                }
            }

            // y is that height, converted and scaled by scaleY, plus the GetLeftMargin gap that
            // DrawBarcode also uses below the bars.
            PointF point = new PointF(0f, (float)(UnitHelpers.ToInches(barcode.GetUnit(), barHeight) * scaleY + UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetLeftMargin())));
            // One sample string sets the box height for every digit group, so all groups share the
            // same vertical center.
            SizeF sampleSize = MeasureText(EmbeddedResourceStrings.GetString(821036732), g, font, SizeF.Empty);
            SizeF textSize = new SizeF(0f, sampleSize.Height);

            // EAN-8 family: digits 0-3 go in the box from the render context's MarginRight to
            // MarginBottom, and digits 4-7 in the box from BarWidth to BarHeight, each scaled by
            // scaleX. The barcode's bottom alignment applies inside each box.
            if (IsEan8Family(barcode.GetSymbology()))
            {
                point.X = (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                DrawText(barcode.encodedText.Substring(0, 4), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                DrawText(barcode.encodedText.Substring(4, 4), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                // Check marks sit in bearerBarHeight-wide boxes: one left of the bars, and one
                // starting at GetGap when there is no supplement. With a supplement, the right
                // mark is drawn beside it further down.
                if (barcode.GetShowCheckDigit())
                {
                    point.X = -(float)barcode.bearerBarHeight;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    DrawText(EmbeddedResourceStrings.GetString(821047750), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                    if (barcode.GetSupplement() == Supplement.None)
                    {
                        point.X = (float)barcode.GetRenderContext().GetGap() * scaleX;
                        textSize.Width = (float)barcode.bearerBarHeight;
                        DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
                    }
                }
            }
            else if (IsEan13Family(barcode.GetSymbology()))
            {
                // EAN-13 family: the first digit goes left of the bars, left-aligned in a
                // bearerBarHeight-wide box, and digits 1-6 and 7-12 go in the two boxes used for
                // EAN-8.
                point.X = -(float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                DrawText(barcode.encodedText.Substring(0, 1), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                DrawText(barcode.encodedText.Substring(1, 6), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                DrawText(barcode.encodedText.Substring(7, 6), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                if (barcode.GetShowCheckDigit() && barcode.GetSupplement() == Supplement.None)
                {
                    point.X = (float)barcode.GetRenderContext().GetGap() * scaleX;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
                }
            }
            else if (barcode.GetSymbology() == Symbology.UpcA || barcode.GetSymbology() == Symbology.UpcACCA || barcode.GetSymbology() == Symbology.UpcACCB)
            {
                // UPC-A: digit 0 left of the bars, digits 1-5 and 6-10 in the two boxes, and digit
                // 11 right-aligned in a box at GetGap; encodedText needs 12 characters.
                point.X = -(float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                DrawText(barcode.encodedText.Substring(0, 1), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                DrawText(barcode.encodedText.Substring(1, 5), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                DrawText(barcode.encodedText.Substring(6, 5), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetGap() * scaleX;
                textSize.Width = (float)barcode.bearerBarHeight;
                DrawText(barcode.encodedText.Substring(11, 1), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
            }
            else if (barcode.GetSymbology() == Symbology.UpcE || barcode.GetSymbology() == Symbology.UpcECCA || barcode.GetSymbology() == Symbology.UpcECCB)
            {
                // UPC-E: digit 0 left, digits 1-6 in one box from MarginRight to BarHeight, and
                // digit 7 on the right; encodedText needs 8 characters.
                point.X = -(float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                DrawText(barcode.encodedText.Substring(0, 1), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                DrawText(barcode.encodedText.Substring(1, 6), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

                point.X = (float)barcode.GetRenderContext().GetGap() * scaleX;
                textSize.Width = (float)barcode.bearerBarHeight;
                DrawText(barcode.encodedText.Substring(7, 1), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
            }

            double compositeOffset = GetCompositeOffset(ref barcode);

            // With a supplement, the right check mark ends at the line at QuietZoneBottom less
            // BorderWidth, plus the composite offset, because its height is subtracted; it is
            // right-aligned in a bearerBarHeight-wide box at the full width.
            if (barcode.GetShowCheckDigit() && barcode.GetSupplement() != Supplement.None)
            {
                point.X = size.Width;
                point.Y = (float)(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + compositeOffset) - markSize.Height;
                textSize.Width = (float)barcode.bearerBarHeight;
                textSize.Height = markSize.Height;
                DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.AboveRight, barcode.GetTextRenderingHint());
            }

            if (barcode.GetSupplement() != Supplement.None)
            {
                // The supplement text from GetSizeDefault is placed right of GetGap plus the side
                // quiet zone, scaled by scaleX. Its bottom is on the same line as the mark, and
                // its box reaches to the full width.
                SizeF supplementSize = MeasureText(barcode.GetSizeDefault(), g, font, SizeF.Empty);
                point.X = (float)(barcode.GetRenderContext().GetGap() + UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneSide())) * scaleX;
                point.Y = (float)(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + compositeOffset) - supplementSize.Height;
                textSize.Width = size.Width - point.X;
                textSize.Height = supplementSize.Height;
                DrawText(barcode.GetSizeDefault(), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());
            }
        }
        catch
        {
        }
    }

    //***********************************************************************************
    // Name         : DrawEanUpcTextAbove
    // Description  : draws the human readable text of EAN/UPC symbologies above the bars
    //***********************************************************************************
    private void DrawEanUpcTextAbove(Graphics g, Font font, ref BarcodeOptions barcode, SizeF size, float scaleX, float scaleY)
    {
        // Draws the whole encoded text in one box above the bars, with the same marks and
        // supplement as DrawEanUpcText. It runs before the bar translation and before scaling, so
        // x positions add bearerBarHeight themselves.
        try
        {
            SizeF markSize = SizeF.Empty;
            if (barcode.GetShowCheckDigit())
            {
                markSize = MeasureText(EmbeddedResourceStrings.GetString(821047742), g, font, SizeF.Empty);
            }

            PointF point = PointF.Empty;
            SizeF sampleSize = MeasureText(EmbeddedResourceStrings.GetString(821036732), g, font, SizeF.Empty);
            SizeF textSize = new SizeF(0f, sampleSize.Height);

            // The box runs from bearerBarHeight across GetGap scaled by scaleX.
            point.X = (float)barcode.bearerBarHeight;
            textSize.Width = (float)barcode.GetRenderContext().GetGap() * scaleX;
            DrawText(barcode.encodedText, g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());

            // EAN-8 family: the left mark is at x 0; the right mark, drawn only without a
            // supplement, sits after GetGap plus bearerBarHeight.
            if (IsEan8Family(barcode.GetSymbology()))
            {
                if (barcode.GetShowCheckDigit())
                {
                    point.X = 0f;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    DrawText(EmbeddedResourceStrings.GetString(821047750), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                    if (barcode.GetSupplement() == Supplement.None)
                    {
                        point.X = (float)(barcode.GetRenderContext().GetGap() + barcode.bearerBarHeight) * scaleX;
                        textSize.Width = (float)barcode.bearerBarHeight;
                        DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
                    }
                }
            }
            else if (IsEan13Family(barcode.GetSymbology()) || barcode.GetSymbology() == Symbology.UpcA || barcode.GetSymbology() == Symbology.UpcE)
            {
                // Only the EAN-13 family draws a right mark here; UPC-A and UPC-E pass the outer
                // test but draw no mark.
                if (barcode.GetSymbology() != Symbology.UpcA && barcode.GetSymbology() != Symbology.UpcE && barcode.GetShowCheckDigit() && barcode.GetSupplement() == Supplement.None)
                {
                    point.X = (float)(barcode.GetRenderContext().GetGap() + barcode.bearerBarHeight) * scaleX;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowRight, barcode.GetTextRenderingHint());
                }
            }

            double compositeOffset = GetCompositeOffset(ref barcode);

            // Unlike DrawEanUpcText, no height is subtracted here, so the mark and supplement put
            // their top edge on the QuietZoneBottom line.
            if (barcode.GetShowCheckDigit() && barcode.GetSupplement() != Supplement.None)
            {
                point.X = size.Width + (float)barcode.bearerBarHeight;
                point.Y = (float)(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + compositeOffset);
                textSize.Width = (float)barcode.bearerBarHeight;
                textSize.Height = markSize.Height;
                DrawText(EmbeddedResourceStrings.GetString(821047742), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.AboveRight, barcode.GetTextRenderingHint());
            }

            if (barcode.GetSupplement() != Supplement.None)
            {
                SizeF supplementSize = MeasureText(barcode.GetSizeDefault(), g, font, SizeF.Empty);
                point.X = (float)(barcode.GetRenderContext().GetGap() + UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneSide()) + barcode.bearerBarHeight) * scaleX;
                point.Y = (float)(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + compositeOffset);
                textSize.Width = size.Width - point.X + (float)barcode.bearerBarHeight;
                textSize.Height = supplementSize.Height;
                DrawText(barcode.GetSizeDefault(), g, font, point, textSize, barcode.GetBarColor(), barcode.GetAutoChecksum(), barcode.GetBottomAlignment(), barcode.GetTextRenderingHint());
            }
        }
        catch
        {
        }
    }

    //***********************************************************************************
    // Name         : DrawIsbt128Text
    // Description  : draws the ISBT 128 human readable text with its flag box
    //***********************************************************************************
    private void DrawIsbt128Text(Graphics g, Font font, PointF point, SizeF size, ref BarcodeOptions barcode, SizeF barcodeSize)
    {
        // Handles both ISBT 128 symbologies. Whether a flag character is boxed comes from
        // SymbologyTables.NeedsCheckCharacter, indexed by the structure number, and the flag is
        // the last encoded character.
        try
        {
            if (barcode.GetSymbology() == Symbology.Isbt128 || barcode.GetSymbology() == Symbology.Isbt128DataMatrix)
            {
                Alignment alignment = barcode.GetBottomAlignment();
                SizeF textSize = MeasureText(barcode.encodedText, g, font, SizeF.Empty);
                bool hasFlag = SymbologyTables.NeedsCheckCharacter[(int)barcode.GetIsbt128Structure()];
                string flagText = string.Empty;
                SizeF flagSize = SizeF.Empty;

                if (hasFlag)
                {
                    flagText = barcode.encodedText.Substring(barcode.encodedText.Length - 1, 1);
                    flagSize = MeasureText(flagText, g, font, SizeF.Empty);
                }

                // Structure 0 never draws the text as one string. Alignments ending with the
                // 821047758 string become centered above or below, based on the 821047710 prefix,
                // and the text is drawn in parts further down. Other structures draw the whole
                // text here with the original alignment.
                if (barcode.GetIsbt128Structure() == 0)
                {
                    if (AlignmentEndsWith(barcode.GetBottomAlignment(), 821047758))
                    {
                        if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                        {
                            alignment = Alignment.AboveCenter;
                        }
                        else
                        {
                            alignment = Alignment.BelowCenter;
                        }
                    }
                }
                else
                {
                    DrawText(barcode.encodedText, g, font, point, size, barcode.GetBarColor(), barcode.GetAutoChecksum(), alignment, barcode.GetTextRenderingHint());
                }

                if (hasFlag)
                {
                    // When the alignment still ends with the 821047758 string, which happens only
                    // for structures other than 0, the text width is taken as the bar width,
                    // widened for segmented symbols, so the flag lands at the right edge.
                    if (AlignmentEndsWith(alignment, 821047758))
                    {
                        textSize.Width = barcodeSize.Width + (float)(barcode.GetIsSegmented() ? barcode.bearerBarHeight : 0d);
                    }

                    // The frame pen is 1/96 in wide.
                    using (Pen framePen = new Pen(barcode.GetBarColor(), 0.010416667f))
                    {
                        RectangleF flagRect = RectangleF.Empty;
                        // The flag's left edge depends on the alignment's ending: the right end of
                        // the text box, the right of the bars, after left-aligned text, or after
                        // centered text. Text drawn above the bars also adds bearerBarHeight,
                        // because it is drawn before the bar translation. Example for centered
                        // text: bars 2.0, text 1.2 and flag 0.1 give 0.4 + 1.2 - 0.1 = 1.5.
                        if (AlignmentEndsWith(alignment, 821047758))
                        {
                            flagRect.X = textSize.Width - flagSize.Width;
                            if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                            {
                                flagRect.X += (float)barcode.bearerBarHeight;
                            }
                        }
                        else if (AlignmentEndsWith(alignment, 821047760))
                        {
                            if (barcode.GetIsSegmented())
                            {
                                flagRect.X = barcodeSize.Width - flagSize.Width + (float)barcode.bearerBarHeight;
                            }
                            else
                            {
                                flagRect.X = barcodeSize.Width - flagSize.Width;
                            }
                            if (AlignmentStartsWith(alignment, 821047710))
                            {
                                flagRect.X += (float)barcode.bearerBarHeight;
                            }
                        }
                        else if (AlignmentEndsWith(alignment, 821047780))
                        {
                            if (barcode.GetIsSegmented())
                            {
                                flagRect.X = textSize.Width - flagSize.Width;
                            }
                            else
                            {
                                flagRect.X = textSize.Width - flagSize.Width + (float)barcode.bearerBarHeight;
                            }
                            // BelowLeft moves back by bearerBarHeight, cancelling the amount added
                            // for unsegmented symbols.
                            if (alignment == Alignment.BelowLeft)
                            {
                                flagRect.X -= (float)barcode.bearerBarHeight;
                            }
                        }
                        else if (AlignmentEndsWith(alignment, 821047787))
                        {
                            flagRect.X = (barcodeSize.Width - textSize.Width) / 2f + textSize.Width - flagSize.Width;
                            if (AlignmentStartsWith(alignment, 821047710))
                            {
                                flagRect.X += (float)barcode.bearerBarHeight;
                            }
                        }

                        // The flag box is one flag character wide and tall, at the text's y.
                        flagRect.Y = point.Y;
                        flagRect.Width = flagSize.Width;
                        flagRect.Height = flagSize.Height;

                        // Structure 0 is laid out right to left from the flag. The flag character
                        // comes first, then characters 16-17 drawn vertically one sample width to
                        // its left, then characters 0-15 another sample width further left. When
                        // the alignment ends with the 821047780 string, the main text instead
                        // stays at point.X. encodedText needs at least 18 characters.
                        if (barcode.GetIsbt128Structure() == 0)
                        {
                            DrawText(flagText, g, font, flagRect.Location, SizeF.Empty, barcode.GetBarColor(), barcode.GetAutoChecksum(), Alignment.BelowLeft, barcode.GetTextRenderingHint());

                            SizeF sampleSize = MeasureText(EmbeddedResourceStrings.GetString(821036732), g, font, SizeF.Empty);

                            string verticalText = barcode.encodedText.Substring(16, 2);
                            SizeF verticalSize = MeasureText(verticalText, g, font, SizeF.Empty);
                            RectangleF verticalRect = new RectangleF(point, verticalSize);
                            verticalRect.X = flagRect.X - sampleSize.Width - verticalSize.Width;

                            using (StringFormat verticalFormat = CreateStringFormat(Alignment.BelowCenter))
                            {
                                verticalFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                                // For even font sizes, the vertical text is lowered by 1/96 in.
                                float evenOffset = font.Size % 2f == 0f ? 0.010416667f : 0f;
                                using (SolidBrush verticalBrush = new SolidBrush(barcode.GetBarColor()))
                                {
                                    verticalRect.Y += evenOffset;
                                    g.DrawString(verticalText, font, verticalBrush, verticalRect, verticalFormat);
                                }
                            }

                            string mainText = barcode.encodedText.Substring(0, 16);
                            SizeF mainSize = MeasureText(mainText, g, font, SizeF.Empty);
                            RectangleF mainRect = new RectangleF(point, mainSize);
                            if (!AlignmentEndsWith(alignment, 821047780))
                            {
                                mainRect.X = verticalRect.X - sampleSize.Width - mainSize.Width;
                            }

                            using (StringFormat mainFormat = CreateStringFormat(Alignment.BelowLeft))
                            {
                                using (SolidBrush mainBrush = new SolidBrush(barcode.GetBarColor()))
                                {
                                    g.DrawString(mainText, font, mainBrush, mainRect, mainFormat);
                                }
                            }
                        }

                        // The frame sits 1/48 in outside the flag box on every side, so it is 1/24
                        // in wider and taller than the box.
                        float frameMargin = 0.020833334f;
                        flagRect.Inflate(frameMargin, frameMargin);
                        g.DrawRectangle(framePen, flagRect.X, flagRect.Y, flagRect.Width, flagRect.Height);
                    }
                }
            }
        }
        catch
        {
        }
    }

    private StringFormat CreateStringFormat(Alignment lAlignMode)
    {
        // The caller owns and disposes the returned format. Vertical centering is fixed, justified
        // values map to Near, and any other value keeps the typographic default; NoWrap and
        // character trimming keep the text on one line.
        StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic);
        strFormat.LineAlignment = StringAlignment.Center;
        switch (lAlignMode)
        {
            case Alignment.AboveCenter:
            case Alignment.BelowCenter:
                strFormat.Alignment = StringAlignment.Center;
                break;
            case Alignment.AboveLeft:
            case Alignment.AboveJustify:
            case Alignment.BelowLeft:
            case Alignment.BelowJustify:
                strFormat.Alignment = StringAlignment.Near;
                break;
            case Alignment.AboveRight:
            case Alignment.BelowRight:
                strFormat.Alignment = StringAlignment.Far;
                break;
        }
        strFormat.FormatFlags = StringFormatFlags.NoWrap;
        strFormat.Trimming = StringTrimming.Character;
        return strFormat;
    }

    /// <summary>
    /// Prints bearer bars
    /// </summary>
    private void DrawBearerBars(Graphics g, ref BarcodeOptions barcode, SizeF targetSize)
    {
        // Nothing is drawn without a style or with a zero width. The pen straddles its path, so
        // every line is inset by half the bar width to keep the stroke inside the area.
        if (barcode.GetBearerBarStyle() != BearerBarStyle.None && barcode.GetBearerBarWidth() > 0d)
        {
            double bearerWidth = UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetBearerBarWidth());
            float halfBearBar = (float)bearerWidth / 2f;

            using (Brush backgroundBrush = CreateBarBrush(g, barcode))
            {
                using (Pen pen = new Pen(backgroundBrush, (float)bearerWidth))
                {
                    if (barcode.GetBearerBarStyle() == BearerBarStyle.Frame)
                    {
                        // The frame extends bearerBarHeight beyond the bars on each side. Example:
                        // bars of 2 x 1 in, bearerBarHeight 0.1 and a bar width of 0.05 give a
                        // rectangle at (-0.075, 0.025) sized 2.15 x 0.95, whose stroke covers -0.1
                        // to 2.1 across and 0 to 1 down.
                        RectangleF rect = new RectangleF(halfBearBar - (float)barcode.bearerBarHeight, halfBearBar, (float)(targetSize.Width + barcode.bearerBarHeight * 2d - bearerWidth), (float)(targetSize.Height - bearerWidth));
                        g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                    else if (barcode.GetBearerBarStyle() == BearerBarStyle.HorizontalRules)
                    {
                        // Horizontal rules run along the top and bottom edges, across the same
                        // extended width.
                        g.DrawLine(pen, -(float)barcode.bearerBarHeight, halfBearBar, (float)(targetSize.Width + barcode.bearerBarHeight), halfBearBar);
                        g.DrawLine(pen, -(float)barcode.bearerBarHeight, targetSize.Height - halfBearBar, (float)(targetSize.Width + barcode.bearerBarHeight), targetSize.Height - halfBearBar);
                    }
                }
            }
        }
    }

    //***********************************************************************************
    // Name         : DrawItf14Marks
    // Description  : draws the ITF-14 horizontal marks on the left and right side
    //***********************************************************************************
    private void DrawItf14Marks(Graphics g, ref BarcodeOptions barcode, SizeF size)
    {
        // Marks are drawn only when GetItfHmarkTop or GetItfHmarkBottom is non-zero. The top value
        // sets the mark at the left end of the bar area and the bottom value the mark at the right
        // end.
        if (barcode.GetItfHmarkTop() != 0 || barcode.GetItfHmarkBottom() != 0)
        {
            // Offsets and sizes are fixed inch values equal to 3 mm (offset), 0.8 mm (bar width),
            // 10 mm (bar height) and 1 mm (line height). With GetUseItfBearer, each is rounded by
            // UnitHelpers.RoundToModule using the device's horizontal DPI.
            float markOffset = 0.11811024f;
            if (barcode.GetUseItfBearer())
            {
                markOffset = (float)UnitHelpers.RoundToModule(markOffset, barcode.GetUnit(), g.DpiX);
            }

            float markWidth = 0.031496063f;
            if (barcode.GetUseItfBearer())
            {
                markWidth = (float)UnitHelpers.RoundToModule(markWidth, barcode.GetUnit(), g.DpiX);
            }

            float markHeight = 0.39370078f;
            if (barcode.GetUseItfBearer())
            {
                markHeight = (float)UnitHelpers.RoundToModule(markHeight, barcode.GetUnit(), g.DpiX);
            }

            float lineHeight = 0.03937008f;
            if (barcode.GetUseItfBearer())
            {
                lineHeight = (float)UnitHelpers.RoundToModule(lineHeight, barcode.GetUnit(), g.DpiX);
            }

            if (barcode.GetItfHmarkTop() != 0)
            {
                // The line length is given in tenths of a millimeter: a value of 120 gives 12 mm,
                // or 0.4724 in.
                float lineWidth = (int)barcode.GetItfHmarkTop() / 10f / 25.4f;
                if (barcode.GetUseItfBearer())
                {
                    lineWidth = (float)UnitHelpers.RoundToModule(lineWidth, barcode.GetUnit(), g.DpiX);
                }

                using (Brush markBrush = CreateBarBrush(g, barcode))
                {
                    // Left mark: a tall bar, a short horizontal line starting at its right edge,
                    // and a second tall bar. All three are centered vertically on the bar area and
                    // shifted left by bearerBarHeight.
                    RectangleF rect = new RectangleF(markOffset - (float)barcode.bearerBarHeight, (size.Height - markHeight) / 2f, markWidth, markHeight);
                    g.FillRectangle(markBrush, rect);
                    rect = new RectangleF(markOffset + markWidth - (float)barcode.bearerBarHeight, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(markBrush, rect);
                    rect = new RectangleF(markOffset + markWidth + lineWidth - (float)barcode.bearerBarHeight, (size.Height - markHeight) / 2f, markWidth, markHeight);
                    g.FillRectangle(markBrush, rect);
                }
            }

            if (barcode.GetItfHmarkBottom() != 0)
            {
                float lineWidth = (int)barcode.GetItfHmarkBottom() / 10f / 25.4f;
                if (barcode.GetUseItfBearer())
                {
                    lineWidth = (float)UnitHelpers.RoundToModule(lineWidth, barcode.GetUnit(), g.DpiX);
                }

                using (Brush markBrush = CreateBarBrush(g, barcode))
                {
                    // The right mark mirrors the left one, measured back from the bar width plus
                    // bearerBarHeight.
                    RectangleF rect = new RectangleF(size.Width + (float)barcode.bearerBarHeight - markOffset - markWidth * 2f - lineWidth, (size.Height - markHeight) / 2f, markWidth, markHeight);
                    g.FillRectangle(markBrush, rect);
                    rect = new RectangleF(size.Width + (float)barcode.bearerBarHeight - markOffset - markWidth - lineWidth, (size.Height - lineHeight) / 2f, lineWidth, lineHeight);
                    g.FillRectangle(markBrush, rect);
                    rect = new RectangleF(size.Width + (float)barcode.bearerBarHeight - markOffset - markWidth, (size.Height - markHeight) / 2f, markWidth, markHeight);
                    g.FillRectangle(markBrush, rect);
                }
            }
        }
    }

    /// <summary>
    /// Numbers written into the EPS text use the invariant culture, so the decimal separator is
    /// always a period whatever the current culture.
    /// </summary>
    private static string Invariant(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    private static string Invariant(float value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The RGB components are turned into scale values by UnitConverter.ByteToScale and stored in
    /// the X, Y and Width slots of an RGB symbol.
    /// </summary>
    private static BarSymbol CreateRgbSymbol(Color color)
    {
        BarSymbol symbol = new BarSymbol();
        symbol.SetKind(BarKind.Rgb);
        symbol.SetX(UnitConverter.ByteToScale(color.R));
        symbol.SetY(UnitConverter.ByteToScale(color.G));
        symbol.SetWidth(UnitConverter.ByteToScale(color.B));
        return symbol;
    }

    /// <summary>
    /// The four CMYK components fill the X, Y, Width and Height slots of a CMYK symbol unchanged.
    /// </summary>
    private static BarSymbol CreateCmykSymbol(EpsCmykColor color)
    {
        BarSymbol symbol = new BarSymbol();
        symbol.SetKind(BarKind.Cmyk);
        symbol.SetX(color.Cyan);
        symbol.SetY(color.Magenta);
        symbol.SetWidth(color.Yellow);
        symbol.SetHeight(color.Black);
        return symbol;
    }

    /// <summary>
    /// Converts an inch rectangle to points; callers pass y measured upward from the sheet bottom.
    /// </summary>
    private static Dimensions CreatePointsRectangle(double x, double y, double width, double height)
    {
        Dimensions rect = new Dimensions();
        rect.SetX(UnitConverter.InchesToPoints(x));
        rect.SetY(UnitConverter.InchesToPoints(y));
        rect.SetWidth(UnitConverter.InchesToPoints(width));
        rect.SetHeight(UnitConverter.InchesToPoints(height));
        return rect;
    }

    /// <summary>
    /// Appends one arc command: a resource prefix, the center x and y, the radius, the arc-specific
    /// resource string chosen by arcKey, then the stroke width and a closing resource string.
    /// </summary>
    private static void AppendArc(StringBuilder sb, double x, double y, double radius, int arcKey, double border)
    {
        sb.Append(EmbeddedResourceStrings.GetString(821047452));
        sb.Append(Invariant(x));
        sb.Append(' ');
        sb.Append(Invariant(y));
        sb.Append(' ');
        sb.Append(Invariant(radius));
        sb.Append(EmbeddedResourceStrings.GetString(arcKey));
        sb.Append(Invariant(border));
        sb.Append(EmbeddedResourceStrings.GetString(821047485));
    }

    /// <summary>
    /// Appends a vertical line of the given length from (x, y), stroked with width border.
    /// </summary>
    private static void AppendVerticalLine(StringBuilder sb, double x, double y, double length, double border)
    {
        sb.Append(EmbeddedResourceStrings.GetString(821047452));
        sb.Append(Invariant(x));
        sb.Append(' ');
        sb.Append(Invariant(y));
        sb.Append(EmbeddedResourceStrings.GetString(821047604));
        sb.Append(EmbeddedResourceStrings.GetString(821047546));
        sb.Append(Invariant(length));
        sb.Append(EmbeddedResourceStrings.GetString(821047296));
        sb.Append(Invariant(border));
        sb.Append(EmbeddedResourceStrings.GetString(821047485));
    }

    /// <summary>
    /// Horizontal counterpart of AppendVerticalLine; the length and the fixed resource strings are
    /// written in a different order.
    /// </summary>
    private static void AppendHorizontalLine(StringBuilder sb, double x, double y, double length, double border)
    {
        sb.Append(EmbeddedResourceStrings.GetString(821047452));
        sb.Append(Invariant(x));
        sb.Append(' ');
        sb.Append(Invariant(y));
        sb.Append(EmbeddedResourceStrings.GetString(821047354));
        sb.Append(Invariant(length));
        sb.Append(EmbeddedResourceStrings.GetString(821047546));
        sb.Append(EmbeddedResourceStrings.GetString(821047296));
        sb.Append(Invariant(border));
        sb.Append(EmbeddedResourceStrings.GetString(821047485));
    }

    //***********************************************************************************
    // Name         : GenerateEpsCmyk
    // Description  : renders the barcode as EPS markup in RGB or CMYK colors
    //***********************************************************************************
    public string GenerateEpsCmyk(BarcodeOptions barcode, SizeF targetSize, EpsCmykBarcodeColors cmykColors, SizeF pageSize)
    {
        // Returns the sheet's text, or an empty string when the barcode is null or has no modules.
        // Positions are built in inches with y counted from the top, then flipped to PostScript's
        // upward y by subtracting them from the measured full height, and converted to points.
        SheetLayout sheet = null;
        if (barcode != null)
        {
            if (barcode.GetRenderContext().GetElements().Count > 0)
            {
                // A null cmykColors selects RGB colors taken from the barcode; otherwise every
                // color comes from cmykColors.
                BarKind kind = cmykColors == null ? BarKind.Rgb : BarKind.Cmyk;

                double border = 0d;
                // GetPadding gives the border stroke width in points; a padding of zero means no
                // border.
                if (barcode.GetPadding() > 0d)
                {
                    border = UnitConverter.InchesToPoints(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetPadding()));
                }

                double pageWidth = UnitConverter.InchesToPoints(pageSize.Width);
                double pageHeight = UnitConverter.InchesToPoints(pageSize.Height);
                // A zero page width or height sizes the sheet to the barcode plus the border on
                // both sides.
                bool autoSize = pageWidth == 0d || pageHeight == 0d;
                // The full measured size at scale 1, in inches, with margins and text included.
                Point2D fullSize = MeasureBarcode(barcode, 1f, targetSize);
                double offsetX = border;
                double offsetY = border;
                bool upright = barcode.GetRotation() == Rotate.None || barcode.GetRotation() == Rotate.Degree180;

                if (autoSize)
                {
                    if (upright)
                    {
                        // For a 90- or 270-degree rotation the sheet swaps width and height.
                        sheet = new SheetLayout(0d, 0d, UnitConverter.InchesToPoints(fullSize.GetX()) + border * 2d, UnitConverter.InchesToPoints(fullSize.GetY()) + border * 2d);
                    }
                    else
                    {
                        sheet = new SheetLayout(0d, 0d, UnitConverter.InchesToPoints(fullSize.GetY()) + border * 2d, UnitConverter.InchesToPoints(fullSize.GetX()) + border * 2d);
                    }
                }
                else
                {
                    if (upright)
                    {
                        sheet = new SheetLayout(0d, 0d, pageWidth, pageHeight);
                    }
                    else
                    {
                        sheet = new SheetLayout(0d, 0d, pageHeight, pageWidth);
                    }
                    // On a fixed page the barcode is centered. Example: a 288 pt page, a 2 in (144
                    // pt) barcode and a 4 pt border give offsetX 4 + (288 - 152) / 2 = 72 pt.
                    offsetX += (pageWidth - (UnitConverter.InchesToPoints(fullSize.GetX()) + border * 2d)) / 2d;
                    offsetY += (pageHeight - (UnitConverter.InchesToPoints(fullSize.GetY()) + border * 2d)) / 2d;
                }

                ElementBase fill = new ElementBase();
                // One shared fill element, holding a resource string, is appended after most
                // shapes to paint them in the current color.
                fill.SetText(EmbeddedResourceStrings.GetString(821047804));

                using (Bitmap bitmap = CreateMeasureBitmap())
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        // A measuring Graphics in inches at scale 1. posX and posY track the
                        // current top-left offset in inches, with y downward.
                        float pageScale = 1f;
                        float posX = 0f;
                        float posY = 0f;
                        g.PageUnit = GraphicsUnit.Inch;

                        Point2D barcodeSize = barcode.GetRenderContext().GetBounds();
                        float scaleX = 1f;
                        float scaleY = 1f;
                        // Same target scaling as in DrawBarcode; here the factors are applied to
                        // each module in code.
                        if (targetSize != SizeF.Empty)
                        {
                            scaleX = targetSize.Width / (float)barcodeSize.GetX();
                            scaleY = targetSize.Height / (float)barcodeSize.GetY();
                            barcodeSize.SetX(targetSize.Width);
                            barcodeSize.SetY(targetSize.Height);
                        }

                        SizeF totalSize = SizeF.Empty;
                        totalSize.Width = (float)barcodeSize.GetX();
                        if (barcode.GetIsSegmented())
                        {
                            totalSize.Width += (float)barcode.bearerBarHeight;
                        }

                        SizeF topTextSize = SizeF.Empty;
                        SizeF bottomTextSize = SizeF.Empty;

                        using (Font baseFont = CreateBaseFont(ref barcode))
                        {
                            using (Font textFont = CreateTextFont(ref barcode))
                            {
                                // Each font gets a name for the EPS text, and each name in use is
                                // added once to the sheet's label list.
                                string baseFontName = GetPostScriptFontName(baseFont);
                                string textFontName = GetPostScriptFontName(textFont);

                                if (barcode.GetCaption() != null && barcode.GetCaption().Length > 0)
                                {
                                    topTextSize = MeasureText(barcode.GetCaption(), g, textFont, totalSize);
                                    // A font is registered only when some text actually uses it.
                                    if (!sheet.GetLabels().Contains(textFontName))
                                    {
                                        sheet.GetLabels().Add(textFontName);
                                    }
                                }

                                string hrttText;
                                if (barcode.GetTagLabel() != null && barcode.GetTagLabel().Trim() != string.Empty)
                                {
                                    hrttText = barcode.GetTagLabel();
                                }
                                else
                                {
                                    hrttText = barcode.encodedText;
                                }

                                if (barcode.GetShowText() && hrttText != null && hrttText.Length > 0)
                                {
                                    bottomTextSize = MeasureText(hrttText, g, baseFont, totalSize);
                                    if (!sheet.GetLabels().Contains(baseFontName))
                                    {
                                        sheet.GetLabels().Add(baseFontName);
                                    }
                                }

                                // Margins move the running position instead of adding a translate
                                // element.
                                PointF marginPoint = PointF.Empty;
                                marginPoint.X += (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Left);
                                marginPoint.Y += (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Top);
                                posX += marginPoint.X;
                                posY += marginPoint.Y;

                                //Apply rotation to barcode
                                //
                                if (barcode.GetRotation() != Rotate.None)
                                {
                                    float translateX = 0f;
                                    float translateY = 0f;
                                    float rotateAngle = 0f;

                                    // PostScript rotations turn counterclockwise, so a 90-degree
                                    // barcode rotation uses 270 here and 270 uses 90. The
                                    // translation then pulls the content back onto the sheet, by
                                    // the full measured size when the sheet is auto-sized or by
                                    // the page size otherwise.
                                    if (barcode.GetRotation() == Rotate.Degree90)
                                    {
                                        if (autoSize)
                                        {
                                            translateX = (float)UnitConverter.InchesToPoints(-fullSize.GetX() / pageScale);
                                        }
                                        else
                                        {
                                            translateX = (float)(-pageWidth);
                                        }
                                        translateY = 0f;
                                        rotateAngle = 270f;
                                    }
                                    else if (barcode.GetRotation() == Rotate.Degree270)
                                    {
                                        translateX = 0f;
                                        if (autoSize)
                                        {
                                            translateY = (float)UnitConverter.InchesToPoints(-fullSize.GetY() / pageScale);
                                        }
                                        else
                                        {
                                            translateY = (float)(-pageHeight);
                                        }
                                        rotateAngle = 90f;
                                    }
                                    else if (barcode.GetRotation() == Rotate.Degree180)
                                    {
                                        if (autoSize)
                                        {
                                            translateX = (float)UnitConverter.InchesToPoints(-fullSize.GetX() / pageScale);
                                            translateY = (float)UnitConverter.InchesToPoints(-fullSize.GetY() / pageScale);
                                        }
                                        else
                                        {
                                            translateX = (float)(-pageWidth);
                                            translateY = (float)(-pageHeight);
                                        }
                                        rotateAngle = 180f;
                                    }

                                    ElementBase rotation = new ElementBase();
                                    // The rotation element holds the angle and a translation
                                    // joined by resource strings. It comes before every shape, so
                                    // all of them are rotated.
                                    rotation.SetText(Invariant(rotateAngle) + EmbeddedResourceStrings.GetString(821047555) + Environment.NewLine + Invariant(translateX) + EmbeddedResourceStrings.GetString(821040655) + Invariant(translateY) + EmbeddedResourceStrings.GetString(821047573));
                                    sheet.GetElements().Add(rotation);
                                }

                                //Background
                                //
                                bool hasBackground;
                                // A transparent RGB background, or TransparentBackground in CMYK
                                // mode, adds no background. Otherwise a color element, a
                                // sheet-sized rectangle and a fill are added.
                                if (kind == BarKind.Rgb)
                                {
                                    hasBackground = barcode.GetBackgroundColor() != Color.Transparent;
                                    if (hasBackground)
                                    {
                                        sheet.GetElements().Add(CreateRgbSymbol(barcode.GetBackgroundColor()));
                                    }
                                }
                                else
                                {
                                    hasBackground = !cmykColors.TransparentBackground;
                                    if (hasBackground)
                                    {
                                        sheet.GetElements().Add(CreateCmykSymbol(cmykColors.BackColor));
                                    }
                                }

                                if (hasBackground)
                                {
                                    Dimensions background = new Dimensions();
                                    background.SetX(0d);
                                    background.SetY(0d);
                                    background.SetWidth(sheet.GetWidth());
                                    background.SetHeight(sheet.GetHeight());
                                    sheet.GetElements().Add(background);
                                    sheet.GetElements().Add(fill);
                                }

                                //Border
                                //
                                if (border > 0d)
                                {
                                    // The border stroke color comes from GetBorderColor or from
                                    // cmykColors.BorderColor.
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetBorderColor()) : CreateCmykSymbol(cmykColors.BorderColor));

                                    StringBuilder sb = new StringBuilder();
                                    double width = sheet.GetWidth();
                                    double height = sheet.GetHeight();
                                    double radius = 0d;
                                    // GetDotCodeGap is read as the corner radius, converted to
                                    // points and capped at half the shorter sheet side.
                                    if (barcode.GetDotCodeGap() > 0d)
                                    {
                                        radius = UnitConverter.InchesToPoints(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetDotCodeGap()));
                                        if (radius >= Math.Min(width, height) / 2d)
                                        {
                                            radius = Math.Min(width, height) / 2d;
                                        }
                                    }

                                    // Square-cornered border: a path starting at (border/2,
                                    // border/2) runs around the sheet, inset by half the stroke on
                                    // each side, and is stroked with width border.
                                    if (radius == 0d)
                                    {
                                        sb.Append(EmbeddedResourceStrings.GetString(821047586));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(Invariant(border / 2d));
                                        sb.Append(' ');
                                        sb.Append(Invariant(border / 2d));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047604));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(EmbeddedResourceStrings.GetString(821047622));
                                        sb.Append(Invariant(height - border));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047631));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(Invariant(width - border));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047646));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(EmbeddedResourceStrings.GetString(821047622));
                                        sb.Append(Invariant(-height + border));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047631));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(Invariant(-width + border));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047646));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(EmbeddedResourceStrings.GetString(821047663));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(Invariant(border));
                                        sb.Append(EmbeddedResourceStrings.GetString(821047679));
                                        sb.Append(Environment.NewLine);
                                        sb.Append(EmbeddedResourceStrings.GetString(821047435));
                                    }
                                    else
                                    {
                                        bool hasLeftEdge = true;
                                        bool hasRightEdge = true;
                                        bool hasTopEdge = true;
                                        bool hasBottomEdge = true;
                                        // A radius that reaches half the shorter side removes
                                        // straight edges: a square sheet becomes a circle, a wide
                                        // sheet loses its left and right edges, and a tall sheet
                                        // loses its top and bottom edges.
                                        if (UnitConverter.InchesToPoints(UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetDotCodeGap())) >= Math.Min(width, height) / 2d)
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

                                        if (!hasLeftEdge && !hasRightEdge && !hasTopEdge && !hasBottomEdge)
                                        {
                                            // A circle of radius r - border/2, centered on the
                                            // sheet.
                                            AppendArc(sb, width / 2d, height / 2d, radius - border / 2d, 821047471, border);
                                        }
                                        else if (hasLeftEdge && hasRightEdge && !hasTopEdge && !hasBottomEdge)
                                        {
                                            // Tall sheet: arcs at the top and bottom, centered
                                            // width/2 from each end and joined by vertical lines
                                            // at the sides. Example: 100 x 200 pt, border 4 and
                                            // radius 50 give arcs of radius 48 at y 50 and 150,
                                            // and lines from y 50 with length 100.
                                            AppendArc(sb, width / 2d, width / 2d, radius - border / 2d, 821047504, border);
                                            sb.Append(Environment.NewLine);
                                            AppendArc(sb, width / 2d, height - width / 2d, radius - border / 2d, 821047532, border);
                                            sb.Append(Environment.NewLine);
                                            AppendVerticalLine(sb, border / 2d, radius, height - radius * 2d, border);
                                            sb.Append(Environment.NewLine);
                                            AppendVerticalLine(sb, width - border / 2d, radius, height - radius * 2d, border);
                                        }
                                        else if (!hasLeftEdge && !hasRightEdge && hasTopEdge && hasBottomEdge)
                                        {
                                            // Wide sheet: arcs at the left and right ends, joined
                                            // by horizontal lines along the top and bottom.
                                            AppendArc(sb, height / 2d, height / 2d, radius - border / 2d, 821047312, border);
                                            sb.Append(Environment.NewLine);
                                            AppendArc(sb, width - height / 2d, height / 2d, radius - border / 2d, 821047343, border);
                                            sb.Append(Environment.NewLine);
                                            AppendHorizontalLine(sb, radius, border / 2d, width - radius * 2d, border);
                                            sb.Append(Environment.NewLine);
                                            sb.Append(Environment.NewLine);
                                            AppendHorizontalLine(sb, radius, height - border / 2d, width - radius * 2d, border);
                                        }
                                        else
                                        {
                                            // Otherwise the radius is halved and four corner arcs
                                            // are joined by straight edges, each edge written only
                                            // when its flag is set. Corner centers are inset by
                                            // the radius plus half the stroke. Example: a radius
                                            // of 20 becomes 10, and with border 4 the first corner
                                            // is centered at (12, 12).
                                            radius /= 2d;
                                            AppendArc(sb, radius + border / 2d, radius + border / 2d, radius, 821047373, border);
                                            sb.Append(Environment.NewLine);
                                            if (hasLeftEdge)
                                            {
                                                AppendVerticalLine(sb, border / 2d, radius + border / 2d, height - (radius * 2d + border), border);
                                                sb.Append(Environment.NewLine);
                                            }
                                            AppendArc(sb, radius + border / 2d, height - (radius + border / 2d), radius, 821047385, border);
                                            sb.Append(Environment.NewLine);
                                            if (hasBottomEdge)
                                            {
                                                AppendHorizontalLine(sb, radius + border / 2d, border / 2d, width - (radius * 2d + border), border);
                                                sb.Append(Environment.NewLine);
                                            }
                                            AppendArc(sb, width - (radius + border / 2d), radius + border / 2d, radius, 821047412, border);
                                            sb.Append(Environment.NewLine);
                                            if (hasRightEdge)
                                            {
                                                AppendVerticalLine(sb, width - border / 2d, radius + border / 2d, height - (radius * 2d + border), border);
                                                sb.Append(Environment.NewLine);
                                            }
                                            AppendArc(sb, width - (radius + border / 2d), height - (radius + border / 2d), radius, 821048192, border);
                                            if (hasTopEdge)
                                            {
                                                sb.Append(Environment.NewLine);
                                                AppendHorizontalLine(sb, radius + border / 2d, height - border / 2d, width - (radius * 2d + border), border);
                                            }
                                        }
                                    }

                                    ElementBase borderElement = new ElementBase();
                                    borderElement.SetText(sb.ToString());
                                    sheet.GetElements().Add(borderElement);
                                }

                                // The offset translation (the border plus any centering) is
                                // written only when it is non-zero. It applies to everything after
                                // it, while the background and border written before it stay at
                                // the sheet origin.
                                if (offsetX != 0d || offsetY != 0d)
                                {
                                    ElementBase translate = new ElementBase();
                                    translate.SetText(Invariant(offsetX) + EmbeddedResourceStrings.GetString(821040655) + Invariant(offsetY) + EmbeddedResourceStrings.GetString(821047573));
                                    sheet.GetElements().Add(translate);
                                }

                                float extraWidth = 0f;
                                PointF readerPoint = PointF.Empty;
                                if (!barcode.GetIsSegmented())
                                {
                                    readerPoint.X += (float)barcode.bearerBarHeight;
                                }
                                else
                                {
                                    extraWidth = (float)barcode.bearerBarHeight;
                                }

                                //HRTs above the barcode
                                //
                                if (topTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetTopAlignment(), 821047710))
                                {
                                    // Each text run is preceded by its color element. y is flipped
                                    // so the run's bottom sits where the top-down layout places
                                    // it.
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetForeground()) : CreateCmykSymbol(cmykColors.TextForeColor));
                                    AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.GetCaption(), textFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + topTextSize.Height))), totalSize.Width + extraWidth, barcode.GetTopAlignment()), textFont, textFontName);
                                }

                                if (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                                {
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetBarColor()) : CreateCmykSymbol(cmykColors.ForeColor));
                                    // In EPS output only Isbt128, not Isbt128DataMatrix, gets the
                                    // flag layout.
                                    if (barcode.GetSymbology() == Symbology.Isbt128)
                                    {
                                        AddEpsIsbt128Text(ref sheet, baseFontName, g, baseFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + bottomTextSize.Height))), new SizeF(totalSize.Width + extraWidth, totalSize.Height), ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                                    }
                                    else
                                    {
                                        AddTextRuns(ref sheet, LayoutTextRuns(g, hrttText, baseFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + bottomTextSize.Height))), totalSize.Width + extraWidth, barcode.GetBottomAlignment()), baseFont, baseFontName);
                                    }
                                }

                                // Same one-height rule for text above as in DrawBarcode and
                                // MeasureBarcode.
                                float hrTextStoreTop = 0f;
                                if (topTextSize != SizeF.Empty && bottomTextSize == SizeF.Empty)
                                {
                                    if (AlignmentStartsWith(barcode.GetTopAlignment(), 821047710))
                                    {
                                        hrTextStoreTop += topTextSize.Height;
                                    }
                                }
                                else if (topTextSize == SizeF.Empty && bottomTextSize != SizeF.Empty)
                                {
                                    if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                                    {
                                        hrTextStoreTop += bottomTextSize.Height;
                                    }
                                }
                                else
                                {
                                    if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                                    {
                                        hrTextStoreTop += bottomTextSize.Height;
                                    }
                                    else
                                    {
                                        hrTextStoreTop += topTextSize.Height;
                                    }
                                }

                                float barsOffsetY = hrTextStoreTop;
                                if (hrTextStoreTop > 0f)
                                {
                                    barsOffsetY += (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetBorderWidth());
                                }
                                // The bars start bearerBarHeight to the right of and below the
                                // reserved text, as in DrawBarcode.
                                posX += (float)barcode.bearerBarHeight;
                                posY += barsOffsetY;

                                //Bars
                                //
                                BarSymbol barSymbol = kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetTextColor()) : CreateCmykSymbol(cmykColors.BarColor);
                                sheet.GetElements().Add(barSymbol);
                                BarSymbol currentSymbol = barSymbol;

                                List<BoundingBox> modules = barcode.GetRenderContext().GetElements();
                                int moduleCount = modules.Count;
                                for (int i = 0; i < moduleCount; i++)
                                {
                                    BoundingBox module = modules[i];
                                    // Each module box is scaled by scaleX and scaleY before
                                    // positioning.
                                    module.Left(module.Left() * scaleX);
                                    module.Top(module.Top() * scaleY);
                                    module.Width(module.Width() * scaleX);
                                    module.Height(module.Height() * scaleY);

                                    // A non-zero IntValue is an ARGB module color, converted with
                                    // EpsCmykColor.FromRGB in CMYK mode. A filled module without
                                    // its own color switches back to barSymbol.
                                    if (module.IntValue() != 0)
                                    {
                                        Color moduleColor = Color.FromArgb(module.IntValue());
                                        BarSymbol moduleSymbol;
                                        if (kind == BarKind.Rgb)
                                        {
                                            moduleSymbol = CreateRgbSymbol(moduleColor);
                                        }
                                        else
                                        {
                                            moduleSymbol = CreateCmykSymbol(EpsCmykColor.FromRGB(moduleColor.R, moduleColor.G, moduleColor.B));
                                        }

                                        if (moduleSymbol != currentSymbol)
                                        {
                                            sheet.GetElements().Add(moduleSymbol);
                                            currentSymbol = moduleSymbol;
                                        }
                                    }
                                    else if (module.IsFilled() && barSymbol != currentSymbol)
                                    {
                                        sheet.GetElements().Add(barSymbol);
                                        currentSymbol = barSymbol;
                                    }

                                    // MaxiCode hexagons and circular DotCode dots become their own
                                    // layout elements; anything else with a color or a fill
                                    // becomes a rectangle. y is flipped: fullY - posY - top -
                                    // height is the module's bottom edge, measured upward.
                                    if (barcode.GetSymbology() == Symbology.MaxiCode)
                                    {
                                        if (module.IsFilled())
                                        {
                                            HexagonLayout hexagon = new HexagonLayout(barcode);
                                            hexagon.SetX(UnitConverter.InchesToPoints(posX + module.Left()));
                                            hexagon.SetY(UnitConverter.InchesToPoints(fullSize.GetY() - posY - module.Top() - module.Height()));
                                            hexagon.SetOffsetX(UnitConverter.InchesToPoints(module.Width()));
                                            hexagon.SetOffsetY(UnitConverter.InchesToPoints(module.Height()));
                                            sheet.GetElements().Add(hexagon);
                                            sheet.GetElements().Add(fill);
                                        }
                                    }
                                    else if (barcode.GetSymbology() == Symbology.DotCode && barcode.GetDotCodeShape() == DotCodeModuleShape.Circle)
                                    {
                                        if (module.IsFilled())
                                        {
                                            SizedLabelLayout dot = new SizedLabelLayout();
                                            dot.SetX(UnitConverter.InchesToPoints(posX + module.Left()));
                                            dot.SetY(UnitConverter.InchesToPoints(fullSize.GetY() - posY - module.Top() - module.Height()));
                                            dot.SetWidth(UnitConverter.InchesToPoints(module.Width()));
                                            dot.SetHeight(UnitConverter.InchesToPoints(module.Height()));
                                            sheet.GetElements().Add(dot);
                                            sheet.GetElements().Add(fill);
                                        }
                                    }
                                    else if (module.IntValue() != 0 || module.IsFilled())
                                    {
                                        sheet.GetElements().Add(CreatePointsRectangle(posX + module.Left(), fullSize.GetY() - posY - module.Top() - module.Height(), module.Width(), module.Height()));
                                        sheet.GetElements().Add(fill);
                                    }
                                }

                                // The bullseye is placed at the bar origin, in points, with y
                                // flipped to the top of the bars.
                                if (barcode.GetSymbology() == Symbology.MaxiCode)
                                {
                                    LayoutTextBuilder bullseye = new LayoutTextBuilder();
                                    bullseye.SetX(UnitConverter.InchesToPoints(posX));
                                    bullseye.SetY(UnitConverter.InchesToPoints(fullSize.GetY() - posY));
                                    sheet.GetElements().Add(bullseye);
                                }

                                if (barcode.GetSymbology() == Symbology.SwissQRCode)
                                {
                                    // The Swiss cross and the DIN mark receive the flipped y of
                                    // the bar area's top and a flag for CMYK mode.
                                    AddEpsSwissCross(ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), fullSize.GetY() - posY, ref sheet, cmykColors != null, barSymbol);
                                }

                                if (barcode.GetSymbology() == Symbology.DINSpecQRCode || barcode.GetSymbology() == Symbology.DINSpecDataMatrix)
                                {
                                    AddEpsDinSpecMark(ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), fullSize.GetY() - posY, ref sheet, cmykColors != null, barSymbol);
                                }

                                //HRTs below the barcode
                                //
                                readerPoint.X = 0f;
                                // Same horizontal reset for text below the bars as in DrawBarcode.
                                if (barcode.GetIsSegmented())
                                {
                                    readerPoint.X -= (float)barcode.bearerBarHeight;
                                }
                                readerPoint.Y = (float)barcodeSize.GetY();

                                if ((topTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetTopAlignment(), 821047714)) ||
                                    (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetBottomAlignment(), 821047714)))
                                {
                                    readerPoint.Y += (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetLeftMargin());
                                }

                                if (topTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetTopAlignment(), 821047714))
                                {
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetForeground()) : CreateCmykSymbol(cmykColors.TextForeColor));
                                    // The caption below adds the bottom margin and subtracts the
                                    // top margin in its y; the other texts below the bars do not.
                                    AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.GetCaption(), textFont, new PointF(posX + readerPoint.X, (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Bottom) + (float)(fullSize.GetY() - (posY + readerPoint.Y + topTextSize.Height + UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Top)))), totalSize.Width + extraWidth, barcode.GetTopAlignment()), textFont, textFontName);
                                }

                                if (bottomTextSize != SizeF.Empty && AlignmentStartsWith(barcode.GetBottomAlignment(), 821047714))
                                {
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetBarColor()) : CreateCmykSymbol(cmykColors.ForeColor));
                                    if (barcode.GetSymbology() == Symbology.Isbt128)
                                    {
                                        AddEpsIsbt128Text(ref sheet, baseFontName, g, baseFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + readerPoint.Y + bottomTextSize.Height))), new SizeF(totalSize.Width + extraWidth, totalSize.Height), ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                                    }
                                    else if (barcode.GetCenterText() && barcode.hasEan)
                                    {
                                        if (barcode.GetTagLabel() != null && barcode.GetTagLabel().Trim() != string.Empty)
                                        {
                                            AddTextRuns(ref sheet, LayoutTextRuns(g, hrttText, baseFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + readerPoint.Y + bottomTextSize.Height))), totalSize.Width + extraWidth, barcode.GetBottomAlignment()), baseFont, baseFontName);
                                        }
                                        else
                                        {
                                            // Split EAN/UPC text is placed by AddEpsEanUpcText
                                            // from the bottom margin and posY rather than from
                                            // readerPoint.Y.
                                            AddEpsEanUpcText(ref sheet, baseFontName, g, baseFont, ref barcode, new PointF(posX + readerPoint.X, (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Bottom)), new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), new SizeF((float)fullSize.GetX(), (float)fullSize.GetY()), scaleX, scaleY, posY);
                                        }
                                    }
                                    else
                                    {
                                        AddTextRuns(ref sheet, LayoutTextRuns(g, hrttText, baseFont, new PointF(posX + readerPoint.X, (float)(fullSize.GetY() - (posY + readerPoint.Y + bottomTextSize.Height))), totalSize.Width + extraWidth, barcode.GetBottomAlignment()), baseFont, baseFontName);
                                    }
                                }

                                if (barcode.hasBearerBar)
                                {
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetTextColor()) : CreateCmykSymbol(cmykColors.BarColor));
                                    // Bearer bars and ITF-14 marks use the bar color and the
                                    // flipped top of the bar area.
                                    AddEpsBearerBars(ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), fullSize.GetY() - posY, ref sheet);
                                }

                                if (barcode.GetSymbology() == Symbology.Itf14)
                                {
                                    sheet.GetElements().Add(kind == BarKind.Rgb ? CreateRgbSymbol(barcode.GetTextColor()) : CreateCmykSymbol(cmykColors.BarColor));
                                    AddEpsItf14Marks(ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), fullSize.GetY() - posY, ref sheet);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Describe turns the collected elements into the final text.
        if (sheet != null)
        {
            return sheet.Describe();
        }
        return string.Empty;
    }

    /// <summary>
    /// Writes the top and bottom bearer bars as filled rectangles spanning the bars plus
    /// bearerBarHeight on each side, starting at the left margin; the frame style adds left and
    /// right bars. top is the bar area's top in upward y, so top - height is its bottom.
    /// </summary>
    private void AddEpsBearerBars(ref BarcodeOptions barcode, SizeF size, double top, ref SheetLayout sheet)
    {
        if (barcode.GetBearerBarStyle() != BearerBarStyle.None && barcode.GetBearerBarWidth() > 0d)
        {
            ElementBase fill = new ElementBase();
            fill.SetText(EmbeddedResourceStrings.GetString(821047804));
            double bearerWidth = UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetBearerBarWidth());
            RectangleF area = new RectangleF((float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Left), 0f, (float)(size.Width + barcode.bearerBarHeight * 2d), size.Height);

            sheet.GetElements().Add(CreatePointsRectangle(area.X, top - area.Height, area.Width, bearerWidth));
            sheet.GetElements().Add(fill);
            sheet.GetElements().Add(CreatePointsRectangle(area.X, top - bearerWidth, area.Width, bearerWidth));
            sheet.GetElements().Add(fill);

            if (barcode.GetBearerBarStyle() == BearerBarStyle.Frame)
            {
                sheet.GetElements().Add(CreatePointsRectangle(area.X, top - area.Height, bearerWidth, area.Height));
                sheet.GetElements().Add(fill);
                sheet.GetElements().Add(CreatePointsRectangle(area.Width + area.X - bearerWidth, top - area.Height, bearerWidth, area.Height));
                sheet.GetElements().Add(fill);
            }
        }
    }

    /// <summary>
    /// Uses the fixed geometry of DrawItf14Marks without module rounding, starting from the left
    /// margin and converted to upward y: each part's bottom is top - area height plus half of the
    /// leftover height.
    /// </summary>
    private void AddEpsItf14Marks(ref BarcodeOptions barcode, SizeF size, double top, ref SheetLayout sheet)
    {
        if (barcode.GetItfHmarkTop() != 0 || barcode.GetItfHmarkBottom() != 0)
        {
            ElementBase fill = new ElementBase();
            fill.SetText(EmbeddedResourceStrings.GetString(821047804));
            RectangleF area = new RectangleF((float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Left), 0f, (float)(size.Width + barcode.bearerBarHeight * 2d), size.Height);
            float markOffset = 0.11811024f;
            float markWidth = 0.031496063f;
            float markHeight = 0.39370078f;
            float lineHeight = 0.03937008f;

            if (barcode.GetItfHmarkTop() != 0)
            {
                float lineWidth = (int)barcode.GetItfHmarkTop() / 10f / 25.4f;
                sheet.GetElements().Add(CreatePointsRectangle(area.X + markOffset, top - area.Height + (area.Height - markHeight) / 2f, markWidth, markHeight));
                sheet.GetElements().Add(fill);
                sheet.GetElements().Add(CreatePointsRectangle(area.X + markOffset + markWidth, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight));
                sheet.GetElements().Add(fill);
                sheet.GetElements().Add(CreatePointsRectangle(area.X + markOffset + markWidth + lineWidth, top - area.Height + (area.Height - markHeight) / 2f, markWidth, markHeight));
                sheet.GetElements().Add(fill);
            }

            if (barcode.GetItfHmarkBottom() != 0)
            {
                float lineWidth = (int)barcode.GetItfHmarkBottom() / 10f / 25.4f;
                float right = area.X + area.Width;
                sheet.GetElements().Add(CreatePointsRectangle(right - markOffset - markWidth * 2f - lineWidth, top - area.Height + (area.Height - markHeight) / 2f, markWidth, markHeight));
                sheet.GetElements().Add(fill);
                sheet.GetElements().Add(CreatePointsRectangle(right - markOffset - markWidth - lineWidth, top - area.Height + (area.Height - lineHeight) / 2f, lineWidth, lineHeight));
                sheet.GetElements().Add(fill);
                sheet.GetElements().Add(CreatePointsRectangle(right - markOffset - markWidth, top - area.Height + (area.Height - markHeight) / 2f, markWidth, markHeight));
                sheet.GetElements().Add(fill);
            }
        }
    }

    /// <summary>
    /// Paints the cross with four rectangles: a white square, an inner square in the bar color,
    /// then a white vertical and a white horizontal bar. Offsets mirror DrawSwissCross in upward y;
    /// for example, the vertical bar's bottom sits 0.2756 - 0.0567 - 0.1533 = 0.0656 in above the
    /// square's bottom. White in CMYK has all four components zero.
    /// </summary>
    private void AddEpsSwissCross(ref BarcodeOptions barcode, SizeF size, double top, ref SheetLayout sheet, bool isCmyk, BarSymbol barSymbol)
    {
        if (size.Width > 0f && size.Height > 0f)
        {
            float crossSize = 0.27559057f;
            float crossX = (size.Width + (float)barcode.bearerBarHeight * 2f - crossSize) / 2f;
            float crossY = (float)top - size.Height + (size.Height - crossSize) / 2f;

            BarSymbol whiteSymbol;
            if (!isCmyk)
            {
                whiteSymbol = CreateRgbSymbol(Color.White);
            }
            else
            {
                whiteSymbol = new BarSymbol();
                whiteSymbol.SetKind(BarKind.Cmyk);
                whiteSymbol.SetX(0d);
                whiteSymbol.SetY(0d);
                whiteSymbol.SetWidth(0d);
                whiteSymbol.SetHeight(0d);
            }
            sheet.GetElements().Add(whiteSymbol);

            ElementBase fill = new ElementBase();
            fill.SetText(EmbeddedResourceStrings.GetString(821047804));

            sheet.GetElements().Add(CreatePointsRectangle(crossX, crossY, crossSize, crossSize));
            sheet.GetElements().Add(fill);

            sheet.GetElements().Add(barSymbol);
            sheet.GetElements().Add(CreatePointsRectangle(crossX + 0.02f, crossY + 0.02f, crossSize - 0.04f, crossSize - 0.04f));
            sheet.GetElements().Add(fill);

            sheet.GetElements().Add(whiteSymbol);
            sheet.GetElements().Add(CreatePointsRectangle(crossX + 0.113333f, crossY + crossSize - 0.153333f - 0.0566667f, 0.05f, 0.153333f));
            sheet.GetElements().Add(fill);

            sheet.GetElements().Add(CreatePointsRectangle(crossX + 0.06f, crossY + crossSize - 0.0466667f - 0.11f, 0.1566667f, 0.0466667f));
            sheet.GetElements().Add(fill);
        }
    }

    /// <summary>
    /// Builds the font name by removing every occurrence of resource string 821040655 from the
    /// family name. It appends one suffix for bold and, for italic, a suffix that differs when the
    /// font is also bold. A null font gives an empty name.
    /// </summary>
    private string GetPostScriptFontName(Font f)
    {
        StringBuilder str = new StringBuilder();
        if (f != null)
        {
            str.Append(f.Name.Replace(EmbeddedResourceStrings.GetString(821040655), string.Empty));
            if (f.Bold)
            {
                str.Append(EmbeddedResourceStrings.GetString(821048209));
            }

            if (f.Italic)
            {
                if (f.Bold)
                {
                    str.Append(EmbeddedResourceStrings.GetString(821048229));
                }
                else
                {
                    str.Append(EmbeddedResourceStrings.GetString(821048246));
                }
            }
        }
        return str.ToString();
    }

    /// <summary>
    /// Font selection text: '/' and the font name, a resource string, a new line, the size in
    /// points formatted with the invariant culture, and a closing resource string. A null font
    /// gives an empty string.
    /// </summary>
    private string CreateFontDefinition(Font f, string fontName)
    {
        StringBuilder str = new StringBuilder();
        if (f != null)
        {
            str.Append('/');
            str.Append(fontName);
            str.Append(EmbeddedResourceStrings.GetString(821048248));
            str.Append(Environment.NewLine);
            str.Append(f.SizeInPoints.ToString(CultureInfo.InvariantCulture));
            str.Append(EmbeddedResourceStrings.GetString(821048264));
        }
        return str.ToString();
    }

    /// <summary>
    /// Wraps the text between an opening and a closing resource string. Text equal to one of three
    /// specific resource strings gets a different opening string; the closing string is always the
    /// same.
    /// </summary>
    private string EscapePostScriptText(string s)
    {
        if (s == EmbeddedResourceStrings.GetString(821048289) || s == EmbeddedResourceStrings.GetString(821048297) || s == EmbeddedResourceStrings.GetString(821048305))
        {
            return EmbeddedResourceStrings.GetString(821048313) + s + EmbeddedResourceStrings.GetString(821048078);
        }
        return EmbeddedResourceStrings.GetString(821048289) + s + EmbeddedResourceStrings.GetString(821048078);
    }

    /// <summary>
    /// Places a text box inside a larger box: y is centered by half the height difference, and x is
    /// left, right or centered according to the alignment's ending. Example: a 1.0 in box and 0.4
    /// in of centered text give x + 0.3.
    /// </summary>
    private PointF GetPostScriptPoint(PointF point, SizeF barcodeBoxSize, SizeF textSize, Alignment lAlignMode)
    {
        PointF lPoint = PointF.Empty;
        lPoint.Y = point.Y + Math.Abs(barcodeBoxSize.Height - textSize.Height) / 2f;
        if (AlignmentEndsWith(lAlignMode, 821047780))
        {
            lPoint.X = point.X;
        }
        else if (AlignmentEndsWith(lAlignMode, 821047760))
        {
            lPoint.X = point.X + (barcodeBoxSize.Width - textSize.Width);
        }
        else
        {
            lPoint.X = point.X + (barcodeBoxSize.Width - textSize.Width) / 2f;
        }

        return lPoint;
    }

    /// <summary>
    /// A text element made of the font definition, a line holding the position in points, and the
    /// escaped text. If an exception is thrown, the element is returned with no text set.
    /// </summary>
    private ElementBase CreateTextElement(string str, Font f, string fontName, PointF point)
    {
        ElementBase element = new ElementBase();
        try
        {
            element.SetText(string.Concat(
                CreateFontDefinition(f, fontName),
                Environment.NewLine,
                Invariant(UnitConverter.InchesToPoints(point.X)),
                EmbeddedResourceStrings.GetString(821040655),
                Invariant(UnitConverter.InchesToPoints(point.Y)),
                EmbeddedResourceStrings.GetString(821047604),
                Environment.NewLine,
                EscapePostScriptText(str)));
        }
        catch
        {
        }

        return element;
    }

    /// <summary>
    /// Returns one run per character position for EPS text, or null for empty text. Lines are
    /// visited from last to first while y grows upward, so the first line ends up on top.
    /// </summary>
    private List<TextRun> LayoutTextRuns(Graphics g, string str, Font f, PointF point, double shorterWidth, Alignment lAlignMode)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] aryList = str.Split(new string[] { EmbeddedResourceStrings.GetString(821047734), Environment.NewLine }, StringSplitOptions.None);
        int maxChars = 0;
        for (int i = 0; i < aryList.Length; i++)
        {
            maxChars = Math.Max(maxChars, aryList[i].Length);
        }

        string[,] aryChars = new string[aryList.Length, maxChars];
        SizeF[,] aryCharSize = new SizeF[aryList.Length, maxChars];
        double[] avgChars = new double[aryList.Length];
        double sizeList = 0d;

        for (int i = 0; i < aryList.Length; i++)
        {
            List<RectangleF> sizes = MeasureCharacters(g, f, aryList[i]);
            for (int j = 0; j < sizes.Count; j++)
            {
                SizeF size = sizes[j].Size;
                sizeList += size.Width;
                aryChars[i, j] = aryList[i].Substring(j, 1);
                aryCharSize[i, j] = size;
            }

            // Per-line start offset: justified text spreads the spare width between characters,
            // the 821047780 ending starts at the left, 821047787 centers by half the spare width,
            // and any other ending starts at the full spare width, which right-aligns. Example: a
            // 1.0 in box with 0.4 in of text centers at +0.3 in.
            if (lAlignMode == Alignment.BelowJustify || lAlignMode == Alignment.AboveJustify)
            {
                double diff = shorterWidth - sizeList;
                if (aryList[i].Length > 1)
                {
                    avgChars[i] = diff / (aryList[i].Length - 1);
                }
                else
                {
                    avgChars[i] = diff / 2d;
                }
            }
            else if (AlignmentEndsWith(lAlignMode, 821047780))
            {
                avgChars[i] = 0d;
            }
            else if (AlignmentEndsWith(lAlignMode, 821047787))
            {
                avgChars[i] = (shorterWidth - sizeList) / 2d;
            }
            else
            {
                avgChars[i] = shorterWidth - sizeList;
            }

            sizeList = 0d;
        }

        List<TextRun> runs = new List<TextRun>();
        double posX = point.X;
        float posY = 0f;
        float lineHeight = f.GetHeight() / g.PageScale;
        List<RectangleF> lineSizes = null;

        for (int line = aryList.Length - 1; line >= 0; line--)
        {
            // Alignments ending with the 821047758 string step by character width plus spacing and
            // offset only single-character lines. The others start at the line offset and step by
            // freshly measured character widths.
            if (AlignmentEndsWith(lAlignMode, 821047758))
            {
                if (aryList[line].Length == 1)
                {
                    posX += avgChars[line];
                }
            }
            else
            {
                posX += avgChars[line];
                lineSizes = MeasureCharacters(g, f, aryList[line]);
            }

            // As in DrawJustifiedText, every column up to the longest line is visited, so shorter
            // lines also produce runs holding null text.
            for (int i = 0; i < aryChars.GetLength(1); i++)
            {
                RectangleF rectTemp = new RectangleF(new PointF((float)posX, point.Y + posY), aryCharSize[line, i]);
                runs.Add(new TextRun(rectTemp.X, rectTemp.Y, aryChars[line, i]));

                if (AlignmentEndsWith(lAlignMode, 821047758))
                {
                    posX += aryCharSize[line, i].Width;
                    posX += avgChars[line];
                }
                else if (lineSizes != null && lineSizes.Count > 0 && i < lineSizes.Count)
                {
                    posX += lineSizes[i].Width;
                }
            }

            posX = point.X;
            // Line spacing in pixels divided by 96 gives inches, as in DrawJustifiedText.
            posY += lineHeight / 96f;
        }

        return runs;
    }

    /// <summary>
    /// EPS counterpart of DrawIsbt128Text, with the same flag and structure-0 layout. Positions are
    /// shifted by the left margin and each piece becomes a text element. Unlike the drawing code,
    /// right- and center-aligned flags always add bearerBarHeight.
    /// </summary>
    private void AddEpsIsbt128Text(ref SheetLayout sheet, string fontName, Graphics g, Font font, PointF point, SizeF size, ref BarcodeOptions barcode, SizeF barcodeSize)
    {
        try
        {
            if (barcode.GetSymbology() == Symbology.Isbt128)
            {
                Alignment alignment = barcode.GetBottomAlignment();
                SizeF textSize = MeasureText(barcode.encodedText, g, font, SizeF.Empty);
                bool hasFlag = SymbologyTables.NeedsCheckCharacter[(int)barcode.GetIsbt128Structure()];
                string flagText = string.Empty;
                SizeF flagSize = SizeF.Empty;

                if (hasFlag)
                {
                    flagText = barcode.encodedText.Substring(barcode.encodedText.Length - 1, 1);
                    flagSize = MeasureText(flagText, g, font, SizeF.Empty);
                }

                if (barcode.GetIsbt128Structure() == 0)
                {
                    if (AlignmentEndsWith(barcode.GetBottomAlignment(), 821047758))
                    {
                        if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                        {
                            alignment = Alignment.AboveCenter;
                        }
                        else
                        {
                            alignment = Alignment.BelowCenter;
                        }
                    }
                }
                else
                {
                    AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText, font, point, size.Width, barcode.GetBottomAlignment()), font, fontName);
                }

                if (hasFlag)
                {
                    if (AlignmentEndsWith(alignment, 821047758))
                    {
                        textSize.Width = barcodeSize.Width + (float)(barcode.GetIsSegmented() ? barcode.bearerBarHeight : 0d);
                    }

                    RectangleF flagRect = RectangleF.Empty;
                    if (AlignmentEndsWith(alignment, 821047758))
                    {
                        flagRect.X = textSize.Width - flagSize.Width;
                        if (AlignmentStartsWith(barcode.GetBottomAlignment(), 821047710))
                        {
                            flagRect.X += (float)barcode.bearerBarHeight;
                        }
                    }
                    else if (AlignmentEndsWith(alignment, 821047760))
                    {
                        if (barcode.GetIsSegmented())
                        {
                            flagRect.X = barcodeSize.Width - flagSize.Width + (float)barcode.bearerBarHeight;
                        }
                        else
                        {
                            flagRect.X = barcodeSize.Width - flagSize.Width;
                        }
                        flagRect.X += (float)barcode.bearerBarHeight;
                    }
                    else if (AlignmentEndsWith(alignment, 821047780))
                    {
                        if (barcode.GetIsSegmented())
                        {
                            flagRect.X = textSize.Width - flagSize.Width;
                        }
                        else
                        {
                            flagRect.X = textSize.Width - flagSize.Width + (float)barcode.bearerBarHeight;
                        }
                    }
                    else if (AlignmentEndsWith(alignment, 821047787))
                    {
                        flagRect.X = (barcodeSize.Width - textSize.Width) / 2f + textSize.Width - flagSize.Width;
                        flagRect.X += (float)barcode.bearerBarHeight;
                    }

                    flagRect.X += (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetMargin().Left);
                    flagRect.Y = point.Y;
                    flagRect.Width = flagSize.Width;
                    flagRect.Height = flagSize.Height;

                    if (barcode.GetIsbt128Structure() == 0)
                    {
                        sheet.GetElements().Add(CreateTextElement(flagText, font, fontName, flagRect.Location));

                        SizeF sampleSize = MeasureText(EmbeddedResourceStrings.GetString(821036732), g, font, SizeF.Empty);

                        string verticalText = barcode.encodedText.Substring(16, 2);
                        SizeF verticalSize = MeasureText(verticalText, g, font, SizeF.Empty);
                        RectangleF verticalRect = new RectangleF(new PointF(point.X, flagRect.Y), verticalSize);
                        verticalRect.X = flagRect.X - sampleSize.Width - verticalSize.Width;
                        float evenOffset = font.Size % 2f == 0f ? 0.010416667f : 0f;
                        verticalRect.Y += evenOffset;

                        ElementBase rotateStart = new ElementBase();
                        // The vertical text is wrapped in a rotate-start element, which moves to
                        // its position three quarters of its height up, and a rotate-end element,
                        // which reverses that move. The text itself is placed at the origin
                        // between them.
                        rotateStart.SetText(string.Concat(Invariant(UnitConverter.InchesToPoints(verticalRect.X)), EmbeddedResourceStrings.GetString(821040655), Invariant(UnitConverter.InchesToPoints(verticalRect.Y + verticalSize.Height * 0.75f)), EmbeddedResourceStrings.GetString(821048083)));
                        sheet.GetElements().Add(rotateStart);
                        sheet.GetElements().Add(CreateTextElement(verticalText, font, fontName, PointF.Empty));

                        ElementBase rotateEnd = new ElementBase();
                        rotateEnd.SetText(string.Concat(EmbeddedResourceStrings.GetString(821048119), Invariant(UnitConverter.InchesToPoints(-verticalRect.X)), EmbeddedResourceStrings.GetString(821040655), Invariant(UnitConverter.InchesToPoints(-verticalRect.Y - verticalSize.Height * 0.75f)), EmbeddedResourceStrings.GetString(821047573)));
                        sheet.GetElements().Add(rotateEnd);

                        string mainText = barcode.encodedText.Substring(0, 16);
                        SizeF mainSize = MeasureText(mainText, g, font, SizeF.Empty);
                        RectangleF mainRect = new RectangleF(new PointF(point.X, flagRect.Y), mainSize);
                        if (!AlignmentEndsWith(alignment, 821047780))
                        {
                            mainRect.X = verticalRect.X - sampleSize.Width - mainSize.Width;
                        }
                        sheet.GetElements().Add(CreateTextElement(mainText, font, fontName, mainRect.Location));
                    }

                    float frameMargin = 0.020833334f;
                    flagRect.Inflate(frameMargin, frameMargin);
                    // The frame is drawn as four filled rectangles, each 1/96 in thick; the box is
                    // first moved down by 17.5% of its height.
                    flagRect.Y -= flagRect.Height * 0.175f;

                    ElementBase fill = new ElementBase();
                    fill.SetText(EmbeddedResourceStrings.GetString(821047804));

                    sheet.GetElements().Add(CreatePointsRectangle(flagRect.X, flagRect.Y, 0.010416666666666666, flagRect.Height));
                    sheet.GetElements().Add(fill);
                    sheet.GetElements().Add(CreatePointsRectangle(flagRect.X, flagRect.Y, flagRect.Width, 0.010416666666666666));
                    sheet.GetElements().Add(fill);
                    sheet.GetElements().Add(CreatePointsRectangle(flagRect.X, flagRect.Y + flagRect.Height, flagRect.Width, 0.010416666666666666));
                    sheet.GetElements().Add(fill);
                    sheet.GetElements().Add(CreatePointsRectangle(flagRect.X + flagRect.Width - 0.010416666666666666, flagRect.Y, 0.010416666666666666, flagRect.Height));
                    sheet.GetElements().Add(fill);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// EPS counterpart of DrawEanUpcText with y measured upward. The text sits below the bar bottom
    /// and the GetLeftMargin gap by the font size in inches, corrected by GetTextBaselineOffset.
    /// Example: a 10 pt font gives fontHeight 10 / 72 = 0.139 in. An encodedText that is too short
    /// throws, and the catch skips the remaining parts.
    /// </summary>
    private void AddEpsEanUpcText(ref SheetLayout sheet, string fontName, Graphics g, Font font, ref BarcodeOptions barcode, PointF location, SizeF barcodeSize, SizeF fullSize, float scaleX, float scaleY, float offsetY)
    {
        try
        {
            float fontHeight = font.SizeInPoints / 72f;
            SizeF markSize = SizeF.Empty;
            if (barcode.GetShowCheckDigit())
            {
                markSize = MeasureText(EmbeddedResourceStrings.GetString(821047742), g, font, SizeF.Empty);
            }

            float textY = fullSize.Height - offsetY - (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetHeight() + barcode.GetLeftMargin()) - fontHeight + GetTextBaselineOffset(g, font);
            PointF point = new PointF(location.X, textY);
            SizeF sampleSize = MeasureText(EmbeddedResourceStrings.GetString(821036732), g, font, SizeF.Empty);
            SizeF textSize = new SizeF(0f, sampleSize.Height);

            if (IsEan8Family(barcode.GetSymbology()))
            {
                point.X = location.X + (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(0, 4), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(4, 4), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                if (barcode.GetShowCheckDigit())
                {
                    point.X = location.X - (float)barcode.bearerBarHeight;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    AddTextRuns(ref sheet, LayoutTextRuns(g, EmbeddedResourceStrings.GetString(821047750), font, point, textSize.Width, Alignment.BelowLeft), font, fontName);

                    if (barcode.GetSupplement() == Supplement.None)
                    {
                        point.X = location.X + (float)barcode.GetRenderContext().GetGap() * scaleX;
                        textSize.Width = (float)barcode.bearerBarHeight;
                        AddTextRuns(ref sheet, LayoutTextRuns(g, EmbeddedResourceStrings.GetString(821047742), font, point, textSize.Width, Alignment.BelowRight), font, fontName);
                    }
                }
            }
            else if (IsEan13Family(barcode.GetSymbology()))
            {
                point.X = location.X - (float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(0, 1), font, point, textSize.Width, Alignment.BelowLeft), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(1, 6), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(7, 6), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                if (barcode.GetShowCheckDigit() && barcode.GetSupplement() == Supplement.None)
                {
                    point.X = location.X + (float)barcode.GetRenderContext().GetGap() * scaleX;
                    textSize.Width = (float)barcode.bearerBarHeight;
                    AddTextRuns(ref sheet, LayoutTextRuns(g, EmbeddedResourceStrings.GetString(821047742), font, point, textSize.Width, Alignment.BelowRight), font, fontName);
                }
            }
            else if (barcode.GetSymbology() == Symbology.UpcA || barcode.GetSymbology() == Symbology.UpcACCA || barcode.GetSymbology() == Symbology.UpcACCB)
            {
                point.X = location.X - (float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(0, 1), font, point, textSize.Width, Alignment.BelowLeft), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetMarginBottom() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(1, 5), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetBarWidth() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetBarWidth()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(6, 5), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetGap() * scaleX;
                textSize.Width = (float)barcode.bearerBarHeight;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(11, 1), font, point, textSize.Width, Alignment.BelowRight), font, fontName);
            }
            else if (barcode.GetSymbology() == Symbology.UpcE || barcode.GetSymbology() == Symbology.UpcECCA || barcode.GetSymbology() == Symbology.UpcECCB)
            {
                point.X = location.X - (float)barcode.bearerBarHeight;
                textSize.Width = (float)barcode.bearerBarHeight;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(0, 1), font, point, textSize.Width, Alignment.BelowLeft), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetMarginRight() * scaleX;
                textSize.Width = (float)(barcode.GetRenderContext().GetBarHeight() - barcode.GetRenderContext().GetMarginRight()) * scaleX;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(1, 6), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);

                point.X = location.X + (float)barcode.GetRenderContext().GetGap() * scaleX;
                textSize.Width = (float)barcode.bearerBarHeight;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.encodedText.Substring(7, 1), font, point, textSize.Width, Alignment.BelowRight), font, fontName);
            }

            if (barcode.GetShowCheckDigit() && barcode.GetSupplement() != Supplement.None)
            {
                point.X = location.X + barcodeSize.Width;
                // With a supplement, the mark and the supplement text share one line, derived from
                // QuietZoneBottom less BorderWidth and flipped to upward y.
                point.Y = fullSize.Height - offsetY - (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + GetTextBaselineOffset(g, font);
                textSize.Width = (float)barcode.bearerBarHeight;
                textSize.Height = markSize.Height;
                AddTextRuns(ref sheet, LayoutTextRuns(g, EmbeddedResourceStrings.GetString(821047742), font, point, textSize.Width, Alignment.BelowRight), font, fontName);
            }

            if (barcode.GetSupplement() != Supplement.None)
            {
                SizeF supplementSize = MeasureText(barcode.GetSizeDefault(), g, font, SizeF.Empty);
                point.X = location.X + (float)(barcode.GetRenderContext().GetGap() + UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneSide())) * scaleX;
                point.Y = fullSize.Height - offsetY - (float)UnitHelpers.ToInches(barcode.GetUnit(), barcode.GetQuietZoneBottom() - barcode.GetBorderWidth()) + GetTextBaselineOffset(g, font);
                textSize.Width = location.X + barcodeSize.Width - point.X;
                textSize.Height = supplementSize.Height;
                AddTextRuns(ref sheet, LayoutTextRuns(g, barcode.GetSizeDefault(), font, point, textSize.Width, barcode.GetBottomAlignment()), font, fontName);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Adds one text element per run, each repeating the font definition. A null or empty list adds
    /// nothing.
    /// </summary>
    private void AddTextRuns(ref SheetLayout sheet, List<TextRun> runs, Font font, string fontName)
    {
        if (runs != null && runs.Count > 0)
        {
            for (int i = 0; i < runs.Count; i++)
            {
                TextRun run = runs[i];
                sheet.GetElements().Add(CreateTextElement(run.GetText(), font, fontName, new PointF(run.GetX(), run.GetY())));
            }
        }
    }

    /// <summary>
    /// Each character is measured alone with its own MeasureCharacterRanges call, so the result
    /// holds one bounding rectangle per character, in string order. Trailing spaces are measured
    /// and the black box is fitted. An empty string gives an empty list.
    /// </summary>
    private List<RectangleF> MeasureCharacters(Graphics g, Font f, string str)
    {
        List<RectangleF> ret = new List<RectangleF>();
        using (StringFormat formatGenericTypographic = new StringFormat(StringFormat.GenericTypographic))
        {
            formatGenericTypographic.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip;

            for (int i = 0; i < str.Length; i++)
            {
                CharacterRange[] rangesToMeasure = { new CharacterRange(0, 1) };
                formatGenericTypographic.SetMeasurableCharacterRanges(rangesToMeasure);
                Region[] charRegions = g.MeasureCharacterRanges(str.Substring(i, 1), f, RectangleF.Empty, formatGenericTypographic);

                for (int j = 0; j < charRegions.Length; j++)
                {
                    ret.Add(charRegions[j].GetBounds(g));
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Difference between the sample text's measured height and the font's em size in inches
    /// (points / 72). Example: a measured height of 0.2 in with a 12 pt font gives 0.2 - 0.1667 =
    /// 0.0333 in.
    /// </summary>
    private float GetTextBaselineOffset(Graphics g, Font f)
    {
        return MeasureText(EmbeddedResourceStrings.GetString(821036732), g, f, SizeF.Empty).Height - f.SizeInPoints / 72f;
    }

    //***********************************************************************************
    // Name         : DrawMaxiCodeBullseye
    // Description  : draws the center "bullet eye" of a MaxiCode
    //***********************************************************************************
    private void DrawMaxiCodeBullseye(Graphics g, ref BarcodeOptions barcode, PointF point, SizeF targetSize)
    {
        // Fixed MaxiCode geometry in inches: cellSize is the hexagon width and sideSize its
        // height. hamp = cellSize / 2 * sin 30° = 0.00866 and delta = 0.02283, so the center is at
        // x = 14.5 cells = 0.5024 in and y = 8.5 sides plus 8 deltas = 0.5240 in, from point.
        float cellSize = 0.03464567f;
        float sideSize = 0.040157482f;
        float hamp = cellSize / 2f * (float)Math.Sin(Math.PI / 6d);
        float delta = sideSize - 2f * hamp;
        float centerY = 8.5f * sideSize + 8f * delta;
        float centerX = 14.5f * cellSize;

        Brush backgroundBrush = CreateBarBrush(g, barcode);
        try
        {
            //the sunflower
            //
            using (Pen mydrawpen = new Pen(backgroundBrush, 0.026377954f))
            {
                // Three concentric rings of diameter 0.3047, 0.1992 and 0.0929 in, each offset
                // from the center by its radius. The inset pen, 0.0264 in wide, keeps every stroke
                // inside its circle.
                mydrawpen.Alignment = PenAlignment.Inset;

                PointF eyePoint = new PointF(point.X + centerX - 0.1523622f, point.Y + centerY - 0.1523622f);
                RectangleF eyeRectF = new RectangleF(eyePoint, new SizeF(0.3047244f, 0.3047244f));
                g.DrawEllipse(mydrawpen, eyeRectF);

                eyePoint.X = point.X + centerX - 0.0996063f;
                eyePoint.Y = point.Y + centerY - 0.0996063f;
                eyeRectF = new RectangleF(eyePoint, new SizeF(0.1992126f, 0.1992126f));
                g.DrawEllipse(mydrawpen, eyeRectF);

                eyePoint.X = point.X + centerX - 0.046456695f;
                eyePoint.Y = point.Y + centerY - 0.046456695f;
                eyeRectF = new RectangleF(eyePoint, new SizeF(0.09291339f, 0.09291339f));
                g.DrawEllipse(mydrawpen, eyeRectF);
            }
        }
        finally
        {
            if (backgroundBrush != null)
            {
                backgroundBrush.Dispose();
            }
        }
    }

    //***********************************************************************************
    // Name         : DrawMaxiCodeHexagon
    // Description  : draws a single hexagon of a MaxiCode
    //***********************************************************************************
    private void DrawMaxiCodeHexagon(Graphics g, ref BarcodeOptions barcode, RectangleF point, Brush blackOrWhite)
    {
        // Draws a pointy-topped hexagon whose top-left is the module rectangle's corner; only the
        // rectangle's X and Y are used. GetUseLogo selects a smaller cell and a small inset.
        float rectPosX = 0f;
        float rectPosY = 0f;
        float cellSize = 0.03464567f;
        float sideSize = 0.040157482f;

        if (barcode.GetUseLogo())
        {
            cellSize = 0.029515749f;
            sideSize = 0.0328084f;
            rectPosX = 0.0032795276f;
            rectPosY = 0.0032808399f;
        }

        //calculate the distance of the point from the center to the bounds
        float hamp = cellSize / 2f * (float)Math.Sin(Math.PI / 6d);
        float delta = sideSize - 2f * hamp;

        // Vertices run clockwise from the top point. The right side spans hamp to delta + hamp,
        // and the bottom point is at delta + 2 * hamp, which equals sideSize.
        PointF[] polyPoints = new PointF[6];
        polyPoints[0] = new PointF(point.X + rectPosX + cellSize / 2f, point.Y + rectPosY);
        polyPoints[1] = new PointF(point.X + rectPosX + cellSize, point.Y + rectPosY + hamp);
        polyPoints[2] = new PointF(point.X + rectPosX + cellSize, point.Y + rectPosY + delta + hamp);
        polyPoints[3] = new PointF(point.X + rectPosX + cellSize / 2f, point.Y + rectPosY + delta + 2f * hamp);
        polyPoints[4] = new PointF(point.X + rectPosX, point.Y + rectPosY + delta + hamp);
        polyPoints[5] = new PointF(point.X + rectPosX, point.Y + rectPosY + hamp);

        g.FillPolygon(blackOrWhite, polyPoints);
    }

    /// <summary>
    /// A non-empty GetLeftText is read as a base64 image and tiled as the bar brush. The transform
    /// maps one image pixel to 1/DpiX by 1/DpiY units, so in inch page units the tile keeps its
    /// device pixel size. Otherwise a solid brush in GetTextColor is returned. The caller disposes
    /// the brush.
    /// </summary>
    private Brush CreateBarBrush(Graphics g, BarcodeOptions barcode)
    {
        if (!string.IsNullOrEmpty(barcode.GetLeftText()))
        {
            TextureBrush textureBrush = new TextureBrush(Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.GetLeftText()))), WrapMode.Tile);
            textureBrush.Transform = new Matrix(1f / g.DpiX, 0f, 0f, 1f / g.DpiY, 0f, 0f);
            return textureBrush;
        }
        return new SolidBrush(barcode.GetTextColor());
    }

    //***********************************************************************************
    // Name         : DrawLogo
    // Description  : Prints a LOGO Image onto the barcode
    //***********************************************************************************
    private void DrawLogo(Graphics g, BarcodeOptions barcode, SizeF targetSize)
    {
        // Centers the base64 image from GetRightText on the bar area. Its width is GetLogoWidth
        // percent of the area, its height follows the image's aspect at 96 pixels per inch, and
        // GetLogoHeight percent becomes the alpha multiplier (Matrix33) of the color matrix.
        // Example: a 2 in area, 25% and a 200 x 100 px image give 0.5 x 0.25 in.
        using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.GetRightText()))))
        {
            float logoWidth = targetSize.Width * barcode.GetLogoWidth() / 100f;
            float logoScale = logoWidth / (image.Width / 96f);
            float logoHeight = image.Height / 96f * logoScale;

            ColorMatrix colorMatrix = new ColorMatrix();
            colorMatrix.Matrix33 = barcode.GetLogoHeight() / 100f;

            ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            g.TranslateTransform((targetSize.Width - logoWidth) / 2f, (targetSize.Height - logoHeight) / 2f);
            g.DrawImage(image, new Rectangle(0, 0, (int)(logoWidth * 96f) + 2, (int)(logoHeight * 96f)), 0f, 0f, image.Width, image.Height, GraphicsUnit.Inch, imgAttributes);
            // The centering translation is reversed, so later drawing keeps the bar origin.
            g.TranslateTransform(-((targetSize.Width - logoWidth) / 2f), -((targetSize.Height - logoHeight) / 2f));
        }
    }

    //***********************************************************************************
    // Name         : DrawSwissCross
    // Description  : Print a Swiss QR Code cross
    //***********************************************************************************
    private void DrawSwissCross(Graphics g, SizeF targetSize)
    {
        // Draws a fixed 7 mm cross centered on the area: a white square, a black square inset 0.02
        // in on each side, then a white vertical bar and a white horizontal bar forming the cross.
        if (targetSize.Width > 0f && targetSize.Height > 0f)
        {
            float crossSize = 0.27559057f;
            float crossX = (targetSize.Width - crossSize) / 2f;
            float crossY = (targetSize.Height - crossSize) / 2f;
            g.FillRectangle(Brushes.White, crossX, crossY, crossSize, crossSize);
            g.FillRectangle(Brushes.Black, crossX + 0.02f, crossY + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
            g.FillRectangle(Brushes.White, crossX + 0.113333f, crossY + 0.0566667f, 0.05f, 0.153333f);
            g.FillRectangle(Brushes.White, crossX + 0.06f, crossY + 0.11f, 0.1566667f, 0.0466667f);
        }
    }

    /// <summary>
    /// Draws the same cross in the barcode colors. A fully transparent background is replaced by
    /// white, so the light parts of the cross are still painted.
    /// </summary>
    private void DrawSwissCross(Graphics g, SizeF targetSize, Color backColor, Color foreColor)
    {
        if (targetSize.Width > 0f && targetSize.Height > 0f)
        {
            Color crossBackColor = backColor.A == 0 ? Color.White : backColor;
            float crossSize = 0.27559057f;
            float crossX = (targetSize.Width - crossSize) / 2f;
            float crossY = (targetSize.Height - crossSize) / 2f;

            using (SolidBrush backBrush = new SolidBrush(crossBackColor))
            {
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                {
                    g.FillRectangle(backBrush, crossX, crossY, crossSize, crossSize);
                    g.FillRectangle(foreBrush, crossX + 0.02f, crossY + 0.02f, crossSize - 0.04f, crossSize - 0.04f);
                    g.FillRectangle(backBrush, crossX + 0.113333f, crossY + 0.0566667f, 0.05f, 0.153333f);
                    g.FillRectangle(backBrush, crossX + 0.06f, crossY + 0.11f, 0.1566667f, 0.0466667f);
                }
            }
        }
    }

    //***********************************************************************************
    // Name         : DrawDinSpecMark
    // Description  : Print a DIN Spec 91390 symbol
    //***********************************************************************************
    private void DrawDinSpecMark(Graphics g, ref BarcodeOptions barcode, Brush backgroundBrush)
    {
        // Fills a right triangle near the bottom-right corner of the unscaled bounds, with legs
        // six modules long set one module in from the edges; the module size is the first
        // element's height. Example: a 0.02 in module and 0.5 in bounds give (0.36, 0.48), (0.48,
        // 0.48) and (0.48, 0.36). It is drawn inside the scale transform of DrawBarcode, so the
        // unscaled bounds line up with the modules.
        double dotSize = barcode.GetRenderContext().GetElements()[0].Height();
        Point2D fullBarcodeSize = barcode.GetRenderContext().GetBounds();
        PointF[] polyPoints = new PointF[3];

        polyPoints[0] = new PointF((float)(fullBarcodeSize.GetX() - dotSize * 7d), (float)(fullBarcodeSize.GetY() - dotSize));
        polyPoints[1] = new PointF((float)(fullBarcodeSize.GetX() - dotSize), (float)(fullBarcodeSize.GetY() - dotSize));
        polyPoints[2] = new PointF((float)(fullBarcodeSize.GetX() - dotSize), (float)(fullBarcodeSize.GetY() - dotSize * 7d));

        g.FillPolygon(backgroundBrush, polyPoints);
    }

    //***********************************************************************************
    // Name         : AddEpsDinSpecMark
    // Description  : Render a DIN Spec 91390 symbol in EPS format
    //***********************************************************************************
    private void AddEpsDinSpecMark(ref BarcodeOptions barcode, SizeF size, double top, ref SheetLayout sheet, bool isCmyk, BarSymbol barSymbol)
    {
        // The same triangle in upward y: right is the bar width plus bearerBarHeight, bottom is
        // top minus the bar height, and the points rise from there by one and by seven modules. It
        // is written as a three-point StackedBarcode after the bar color, followed by a fill.
        if (size.Width > 0f && size.Height > 0f)
        {
            float right = size.Width + (float)barcode.bearerBarHeight;
            float bottom = (float)top - size.Height;
            double dotSize = barcode.GetRenderContext().GetElements()[0].Height();

            PointD[] polyPoints = new PointD[3];
            polyPoints[0] = new PointD(UnitConverter.InchesToPoints(right - dotSize * 7d), UnitConverter.InchesToPoints(bottom + dotSize));
            polyPoints[1] = new PointD(UnitConverter.InchesToPoints(right - dotSize), UnitConverter.InchesToPoints(bottom + dotSize));
            polyPoints[2] = new PointD(UnitConverter.InchesToPoints(right - dotSize), UnitConverter.InchesToPoints(bottom + dotSize * 7d));

            StackedBarcode triangle = new StackedBarcode();
            triangle.SetRows(polyPoints);

            ElementBase fill = new ElementBase();
            fill.SetText(EmbeddedResourceStrings.GetString(821047804));

            sheet.GetElements().Add(barSymbol);
            sheet.GetElements().Add(triangle);
            sheet.GetElements().Add(fill);
        }
    }

    //***********************************************************************************
    // Name         : CreateRoundedRectPath
    // Description  : creates a Roundrect shaped by the RoundRadius
    // Params       : (rectangleToRound: The RectangleF shape as base, radiusToRound: The radius used to round the corners)
    // Returns      : GraphicsPath
    //***********************************************************************************
    internal static GraphicsPath CreateRoundedRectPath(RectangleF rectangleToRound, float radiusToRound)
    {
        // A non-positive radius gives a plain rectangle.
        if (radiusToRound <= 0f)
        {
            GraphicsPath nodRet = new GraphicsPath();
            nodRet.AddRectangle(rectangleToRound);
            nodRet.CloseFigure();
            return nodRet;
        }

        // A radius of at least half the shorter side gives a stadium: two half circles whose
        // diameter is the shorter side, or an ellipse for a square. Any exception falls back to an
        // ellipse. Example: a 0.3 x 0.1 rectangle gets half circles of 0.1 diameter at each end.
        if (radiusToRound >= Math.Min(rectangleToRound.Width, rectangleToRound.Height) / 2d)
        {
            GraphicsPath gp = new GraphicsPath();
            try
            {
                if (rectangleToRound.Width > rectangleToRound.Height)
                {
                    float diameterToRound = rectangleToRound.Height;
                    SizeF sizeXX = new SizeF(diameterToRound, diameterToRound);
                    RectangleF arc = new RectangleF(rectangleToRound.Location, sizeXX);
                    gp.AddArc(arc, 90f, 180f);
                    arc.X = rectangleToRound.Right - diameterToRound;
                    gp.AddArc(arc, 270f, 180f);
                }
                else if (rectangleToRound.Width < rectangleToRound.Height)
                {
                    float diameterToRound = rectangleToRound.Width;
                    SizeF sizeXX = new SizeF(diameterToRound, diameterToRound);
                    RectangleF arc = new RectangleF(rectangleToRound.Location, sizeXX);
                    gp.AddArc(arc, 180f, 180f);
                    arc.Y = rectangleToRound.Bottom - diameterToRound;
                    gp.AddArc(arc, 0f, 180f);
                }
                else
                {
                    gp.AddEllipse(rectangleToRound);
                }
            }
            catch
            {
                gp.AddEllipse(rectangleToRound);
            }
            finally
            {
                gp.CloseFigure();
            }

            return gp;
        }

        // Otherwise there is one quarter arc of the given radius per corner, clockwise from the
        // top left; GDI+ joins consecutive arcs with straight edges. Example: a 0.1 square with
        // radius 0.02 uses 0.04-inch arc boxes.
        float diam = radiusToRound * 2f;
        SizeF sizeX = new SizeF(diam, diam);
        RectangleF arc1 = new RectangleF(rectangleToRound.Location, sizeX);
        GraphicsPath path = new GraphicsPath();

        //top left corner
        path.AddArc(arc1, 180f, 90f);

        //top right corner
        arc1.X = rectangleToRound.Right - diam;
        path.AddArc(arc1, 270f, 90f);

        // bottom right corner
        arc1.Y = rectangleToRound.Bottom - diam;
        path.AddArc(arc1, 0f, 90f);

        // bottom left corner
        arc1.X = rectangleToRound.Left;
        path.AddArc(arc1, 90f, 90f);

        path.CloseFigure();

        return path;
    }

    //***********************************************************************************
    // Name         : MergeModules
    // Description  : joins adjacent modules into vertical (1) or horizontal (2) runs
    //***********************************************************************************
    private List<BoundingBox> MergeModules(List<BoundingBox> lstBars, byte enumUse)
    {
        // Merges adjacent module rectangles. Mode 1 joins a module onto a run with the same left
        // and width that ends exactly at the module's top; mode 2 joins onto a run with the same
        // top and height that ends at its left. The code adds GetRight to GetLeft and GetBottom to
        // GetTop, so those two hold the width and height. Example, mode 1: (0,0,1,1) then
        // (0,1,1,1) become (0,0,1,2).
        List<BarcodeMargins> walkedMatrix = new List<BarcodeMargins>();
        foreach (BoundingBox bar in lstBars)
        {
            walkedMatrix.Add(BarcodeMargins.FromBounds(bar));
        }

        List<BarcodeMargins> lstWalkedMatrix = new List<BarcodeMargins>();
        int lenlstPossibleCheckCharsToCheck = walkedMatrix.Count;

        for (int b = 0; b < lenlstPossibleCheckCharsToCheck; b++)
        {
            BarcodeMargins checkchar = walkedMatrix[b];
            bool exists = false;
            int lenlstWalkedMatrix = lstWalkedMatrix.Count;

            // A module joins only the first run that already ends where it starts, so modules must
            // arrive in an order where each one follows its run's current end. Matches use exact
            // floating-point equality.
            for (int a = 0; a < lenlstWalkedMatrix; a++)
            {
                BarcodeMargins lm = lstWalkedMatrix[a];
                if (enumUse == 1)
                {
                    if (checkchar.GetLeft() == lm.GetLeft() && checkchar.GetRight() == lm.GetRight() && lm.GetTop() + lm.GetBottom() == checkchar.GetTop())
                    {
                        lstWalkedMatrix[a] = new BarcodeMargins(lm.GetLeft(), lm.GetTop(), lm.GetRight(), lm.GetBottom() + checkchar.GetBottom());
                        exists = true;
                        break;
                    }
                }
                else if (enumUse == 2 && checkchar.GetTop() == lm.GetTop() && checkchar.GetBottom() == lm.GetBottom() && lm.GetLeft() + lm.GetRight() == checkchar.GetLeft())
                {
                    lstWalkedMatrix[a] = new BarcodeMargins(lm.GetLeft(), lm.GetTop(), lm.GetRight() + checkchar.GetRight(), lm.GetBottom());
                    exists = true;
                    break;
                }
            }

            // A module with no matching run starts a new one. A duplicate of a module already in a
            // run never matches, since it starts where that run starts, and is kept as a separate
            // entry.
            if (!exists)
            {
                lstWalkedMatrix.Add(new BarcodeMargins(checkchar.GetLeft(), checkchar.GetTop(), checkchar.GetRight(), checkchar.GetBottom()));
            }
        }

        List<BoundingBox> walkMatrixReturn = new List<BoundingBox>();
        foreach (BarcodeMargins walked in lstWalkedMatrix)
        {
            walkMatrixReturn.Add(BarcodeMargins.ToBounds(walked));
        }

        return walkMatrixReturn;
    }

    /// <summary>
    /// Tests the start of the enum member's name against a resource string; StartsWith(string)
    /// compares using the current culture.
    /// </summary>
    private static bool AlignmentStartsWith(Alignment alignment, int key)
    {
        return alignment.ToString().StartsWith(EmbeddedResourceStrings.GetString(key));
    }

    /// <summary>
    /// Tests the end of the enum member's name against a resource string, with the same
    /// current-culture comparison.
    /// </summary>
    private static bool AlignmentEndsWith(Alignment alignment, int key)
    {
        return alignment.ToString().EndsWith(EmbeddedResourceStrings.GetString(key));
    }
}
