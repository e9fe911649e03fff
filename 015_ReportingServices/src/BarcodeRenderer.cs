/*
 * Draws a barcode held by a BarcodeGenerator onto a GDI+ Graphics in inch units, together with its
 * readable text, secondary text, logo, bearer bars and symbology-specific marks, and measures how
 * much space such a drawing needs. DrawBarcode opens a saved graphics container and moves the
 * origin past the canvas margins. It can then rotate, step down past any text drawn above the
 * bars, and scale to a target size before filling the module rectangles from
 * GetRenderOptions().GetElements(). It then undoes the scale and draws the text and marks below.
 * MeasureBarcode repeats the same size arithmetic on a 1x1 bitmap, and DrawBarcode calls it to
 * find its rotation offsets, so layout changes must be made in both places. The text helpers catch
 * and discard exceptions, so a bad font or a short ResultData leaves text out instead of failing
 * the whole drawing. The MergeModules field and GroupBars let touching modules be joined into
 * larger rectangles before they are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Neodynamic.ReportingServices;

/// <summary>
/// Holds no state besides MergeModules. Every call reads its settings from the BarcodeGenerator
/// passed in, and the helpers that take it by ref only read through it or call its methods; none of
/// them reassigns it.
/// </summary>
internal sealed class BarcodeRenderer
{
    /// <summary>
    /// When true, DrawBarcode merges touching modules of composite-capable types before filling
    /// them, but only for square module and finder art. MaxiCode, DotCode, Pharmacode2D, JABCode
    /// and Ultracode are left out.
    /// </summary>
    internal bool MergeModules;

    /// <summary>
    /// Draws at location, in inches. A non-empty targetSize stretches the bar area to that size on
    /// both axes independently. Nothing is drawn when barcode or graphics is null or GetRenderOptions().GetElements() is empty.
    /// </summary>
    public void DrawBarcode(BarcodeGenerator barcode, Graphics graphics, PointF location, SizeF targetSize)
    {
        //imprimir el codigo de barras
        if (barcode != null && barcode.GetRenderOptions().GetElements().Count > 0 && graphics != null)
        {
            // The caller's PageScale is read before BeginContainer and written back after PageUnit
            // changes. This way only the unit becomes inches, and any zoom the caller set is kept
            // for everything drawn below.
            float pageScale = graphics.PageScale;

            // Every transform, page unit, smoothing mode and text hint change made below belongs
            // to this container, and EndContainer at the end undoes all of them together.
            GraphicsContainer state = graphics.BeginContainer();

            graphics.PageUnit = GraphicsUnit.Inch;
            graphics.PageScale = pageScale;

            // ComputeBounds gives the width and height of the bar area. It is used here in inches,
            // the same unit as targetSize and the page.
            Point2D barcodeSize = barcode.GetRenderOptions().ComputeBounds();

            float scaleX = 1.0f;
            float scaleY = 1.0f;
            // The scale factors are set per axis, so the aspect ratio is not kept. Example: bounds
            // of 2.0 by 1.0 with a targetSize of 3.0 by 0.5 give scaleX 1.5 and scaleY 0.5, and
            // barcodeSize becomes 3.0 by 0.5 for all later layout.
            if (targetSize != SizeF.Empty)
            {
                scaleX = targetSize.Width / (float)barcodeSize.GetX();
                scaleY = targetSize.Height / (float)barcodeSize.GetY();
                barcodeSize.SetX(targetSize.Width);
                barcodeSize.SetY(targetSize.Height);
            }

            // textArea is the width text may use: the bars, plus BarcodeSpan when
            // GetShowHumanReadable is true. Both MeasureText calls below measure against it.
            SizeF textArea = SizeF.Empty;
            textArea.Width = (float)barcodeSize.GetX();

            if (barcode.GetShowHumanReadable())
                textArea.Width += (float)barcode.BarcodeSpan;

            SizeF topTextSize = SizeF.Empty; //dimension del texto superior
            SizeF labelSize = SizeF.Empty; //dimension del texto legible

            // Either font may be null when its settings make the Font constructor fail. A using
            // block accepts null, and MeasureText then returns SizeF.Empty, so that text counts as
            // absent and is neither drawn nor given space.
            using (Font labelFont = CreateTextFont(ref barcode))
            using (Font topFont = CreateSecondaryFont(ref barcode))
            {
                // The readable text is GetEncodedDisplay when it holds anything besides
                // whitespace, and ResultData otherwise. MeasureBarcode makes the same choice.
                string humanText;

                //Calcular las dimensiones de los textos (utilizado para alinear el texto horizontalmente
                //y para desplazar el codigo de barras)
                if (barcode.GetEncodedDisplay() != null && barcode.GetEncodedDisplay().Trim() != "")
                    humanText = barcode.GetEncodedDisplay();
                else
                    humanText = barcode.ResultData;

                // The secondary text has %HRT% replaced by the readable text, and the result is
                // passed back through SetDecodedText. The generator's decoded text therefore no
                // longer holds the placeholder after this call.
                if (barcode.GetDecodedText() != null && barcode.GetDecodedText().Length > 0)
                {
                    //el texto superior puede contener %HRT%
                    barcode.SetDecodedText(barcode.GetDecodedText().Replace("%HRT%", humanText));
                    topTextSize = MeasureText(barcode.GetDecodedText(), graphics, topFont, textArea);
                }

                // The readable label is measured only when GetBordered returns true and the text
                // is non-empty. An empty labelSize is what the later code checks to skip both
                // drawing the label and making room for it.
                if (barcode.GetBordered() && (humanText != null) && (humanText.Length > 0))
                {
                    labelSize = MeasureText(humanText, graphics, labelFont, textArea);
                }

                //Dibujar los textos y el codigo de barras
                PointF origin = location;
                // The canvas offsets from GetLeftMargin() and GetTopMargin() are converted from the barcode's unit
                // into inches before the origin moves.
                origin.X += (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetLeftMargin());
                origin.Y += (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetTopMargin());

                // All later coordinates are relative to this point, the given location moved by
                // the margins, in inches.
                graphics.TranslateTransform(origin.X, origin.Y);

                //rotar la imagen
                float rotationX = 0;
                float rotationY = 0;
                float angle = 0;
                // Rotation turns the whole drawing about the translated origin. The extra
                // translation shifts the rotated content back into positive coordinates, using the
                // full drawing size from MeasureBarcode divided by pageScale, because
                // MeasureBarcode multiplies its result by that scale.
                if (barcode.GetRotation() != Rotate.None)
                {
                    // MeasureBarcode receives the same pageScale and targetSize, so its result
                    // covers the bars, BarcodeSpan, margins and texts at the current page scale.
                    Point2D measured = MeasureBarcode(barcode, pageScale, targetSize);

                    if (barcode.GetRotation() == Rotate.Degree90)
                    {
                        // A positive GDI+ angle turns clockwise, which carries the content into
                        // negative x. x is therefore shifted by the measured height, less the
                        // converted left and right margins. Example: a measured height of 2.4 at
                        // pageScale 2 is 1.2 inches, and with margins totalling 0.2 inches
                        // rotationX is 1.0.
                        rotationX = (float)measured.GetY() / pageScale - (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetLeftMargin() + barcode.GetCanvas().GetRightMargin());
                        rotationY = 0;
                        angle = 90f;
                    }
                    else if (barcode.GetRotation() == Rotate.Degree270)
                    {
                        rotationX = 0;
                        // At 270 degrees the content moves into negative y, so y is shifted by the
                        // measured width, less the top and bottom margins.
                        rotationY = (float)measured.GetX() / pageScale - (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetTopMargin() + barcode.GetCanvas().GetBottomMargin());
                        angle = 270f;
                    }
                    else if (barcode.GetRotation() == Rotate.Degree180)
                    {
                        // At 180 degrees both axes flip, so both shifts apply, each less its own
                        // pair of margins.
                        rotationX = (float)measured.GetX() / pageScale - (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetLeftMargin() + barcode.GetCanvas().GetRightMargin());
                        rotationY = (float)measured.GetY() / pageScale - (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetTopMargin() + barcode.GetCanvas().GetBottomMargin());
                        angle = 180f;
                    }

                    // Each call prepends to the world transform. Points are therefore rotated
                    // about the current origin first and then moved by rotationX and rotationY
                    // along the unrotated page axes.
                    graphics.TranslateTransform(rotationX, rotationY);
                    graphics.RotateTransform(angle);
                }

                float extraWidth = 0;

                PointF textPosition = PointF.Empty;

                // Text areas start at x 0 and are widened by extraWidth when the text is readable,
                // so they cover BarcodeSpan on both sides of the bars. Otherwise they start at
                // BarcodeSpan and match the bars. Example: bars 2.0 wide with a span of 0.1 give a
                // 2.2 area from 0 when readable, and a 2.0 area from 0.1 when not.
                if (!barcode.GetShowHumanReadable())
                    textPosition.X += (float)barcode.BarcodeSpan;
                else
                    extraWidth = (float)barcode.BarcodeSpan;

                // Text placed above the bars is drawn here, before the origin moves down to the
                // bars. Whether text counts as above or below is read from the prefix of the enum
                // value's name.
                if (topTextSize != SizeF.Empty && barcode.GetTextAlignment().ToString().StartsWith("Above"))
                {
                    DrawText(barcode.GetDecodedText(), graphics, topFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                        barcode.GetCachedColor(), barcode.GetShadow(), barcode.GetTextAlignment(), barcode.GetTextHint());
                }

                // ISBT 128 types get the framed check character layout, types with HasTextRow get
                // the single-line EAN/UPC layout, and everything else is drawn as one line with
                // the label alignment.
                if (labelSize != SizeF.Empty && barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                {
                    if (barcode.GetBarcodeType() == Symbology.Isbt128 || barcode.GetBarcodeType() == Symbology.Isbt128DataMatrix)
                    {
                        DrawIsbt128Text(graphics, labelFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                            ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }
                    else if (barcode.HasTextRow)
                    {
                        DrawSingleLineEanText(graphics, labelFont, ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY);
                    }
                    else
                    {
                        DrawText(humanText, graphics, labelFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                            barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());
                    }
                }

                // textHeight is how far the bars move down to clear the text drawn above them.
                // With one text present, its height counts when it is aligned above. With both
                // present, the label height is used when the label is above, and the secondary
                // text height otherwise. With neither it stays 0.
                float textHeight = 0;

                //controla el desplazamiento de la imagen dependiendo de si existe texto encima y de su tamano
                if (topTextSize != SizeF.Empty && labelSize == SizeF.Empty)
                {
                    if (barcode.GetTextAlignment().ToString().StartsWith("Above"))
                        textHeight += topTextSize.Height;
                }
                else if (topTextSize == SizeF.Empty && labelSize != SizeF.Empty)
                {
                    if (barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                        textHeight += labelSize.Height;
                }
                else if (!barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                    textHeight += topTextSize.Height;
                else
                    textHeight += labelSize.Height;

                // The bars start BarcodeSpan to the right of the text origin. GetSpacing is added
                // only when there is text above. Example: a label height of 0.15 and a spacing of
                // 0.05 inches put the bars 0.2 below the origin.
                float offsetX = (float)barcode.BarcodeSpan;

                float offsetY = textHeight;
                if (textHeight > 0)
                    offsetY += (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSpacing());

                graphics.TranslateTransform(offsetX, offsetY);

                // The scale is applied after the translation, so the offsets stay unscaled. Only
                // what is drawn before the inverse scale further down is stretched.
                if (targetSize != SizeF.Empty)
                    graphics.ScaleTransform(scaleX, scaleY);

                // A logo placed at the bottom is drawn before the modules, so the bars paint over
                // it. A logo placed at the top is drawn after them.
                if (!string.IsNullOrEmpty(barcode.GetSecondaryData()) && barcode.GetLogoPlacement() == LogoPosition.Bottom)
                {
                    DrawLogo(graphics, barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                }

                // One brush from CreateBarBrush, either a tiled image or a solid colour, serves
                // every module, finder and mark in this block and is disposed at its end.
                using (Brush brush = CreateBarBrush(graphics, barcode))
                {
                    //determinar si forzamos la impresion de rayas
                    bool zebra = false;
                    byte direction = 1; //1=vertical, 2=horizontal

                    // Zebra art groups modules only for composite-capable types. Direction 1 joins
                    // modules that touch vertically and direction 2 those that touch horizontally,
                    // matching GroupBars.
                    if (barcode.GetArtModule() == ArtModuleShape.ZebraHorizontal ||
                        barcode.GetArtModule() == ArtModuleShape.ZebraVertical)
                    {
                        if (BarcodeGenerator.IsCompositeCapable(barcode.GetBarcodeType()))
                        {
                            zebra = true;
                        }
                    }

                    if (barcode.GetArtModule() == ArtModuleShape.ZebraVertical)
                        direction = 1;
                    if (barcode.GetArtModule() == ArtModuleShape.ZebraHorizontal)
                        direction = 2;

                    // The first entry of GetRenderOptions().GetElements() is used as the module size for the QR finder
                    // geometry. The Count check cannot fail here because the outer if already
                    // required Count > 0.
                    BoundingBox firstBar;
                    if (barcode.GetRenderOptions().GetElements().Count <= 0)
                        firstBar = default(BoundingBox);
                    else
                        firstBar = barcode.GetRenderOptions().GetElements()[0];

                    // Set when a QR module inside a finder corner was skipped. It later triggers
                    // drawing the three finders as whole shapes in the chosen finder art.
                    bool skippedFinder = false;

                    List<BoundingBox> bars = null;
                    if (zebra)
                    {
                        // Zebra grouping merges along one axis only, so the modules form stripes
                        // in that direction.
                        bars = GroupBars(barcode.GetRenderOptions().GetElements(), direction);
                    }
                    else if (MergeModules && BarcodeGenerator.IsCompositeCapable(barcode.GetBarcodeType())
                        && barcode.GetArtModule() == ArtModuleShape.Square && barcode.GetArtFinder() == ArtFinderShape.Square
                        && barcode.GetBarcodeType() != Symbology.MaxiCode && barcode.GetBarcodeType() != Symbology.DotCode
                        && barcode.GetBarcodeType() != Symbology.Pharmacode2D && barcode.GetBarcodeType() != Symbology.JABCode
                        && barcode.GetBarcodeType() != Symbology.Ultracode)
                    {
                        List<BoundingBox> byColumns, byRows;

                        // Both orders are tried, columns then rows and rows then columns. The list
                        // with fewer rectangles is drawn, and a tie picks byRows because the
                        // comparison is strict.
                        byColumns = GroupBars(GroupBars(barcode.GetRenderOptions().GetElements(), 1), 2);
                        byRows = GroupBars(GroupBars(barcode.GetRenderOptions().GetElements(), 2), 1);
                        bars = (byColumns.Count < byRows.Count) ? byColumns : byRows;
                    }
                    else
                    {
                        // Without merging, the generator's own element list is drawn as it is.
                        bars = barcode.GetRenderOptions().GetElements();
                    }

                    // bars may be shorter than GetRenderOptions().GetElements() after merging. The MICR branch indexes
                    // GetValue() by i, and merging is never applied to it.
                    int count = bars.Count;
                    for (int i = 0; i < count; i++)
                    {
                        BoundingBox bar = bars[i];
                        RectangleF rect = new RectangleF((float)bar.X, (float)bar.Y, (float)bar.Width, (float)bar.Height);

                        // MaxiCode elements are drawn as hexagons only where bar.Flag is set.
                        // Elements without the flag draw nothing.
                        if (barcode.GetBarcodeType() == Symbology.MaxiCode)
                        {
                            //en MaxiCode los modulos son hexagonos
                            if (bar.Flag)
                                DrawMaxiCodeHexagon(graphics, ref barcode, rect, brush);
                        }
                        else
                        {
                            // Circle, Dot, RoundRect, ...
                            if (barcode.GetArtModule() != ArtModuleShape.Square || barcode.GetArtFinder() != ArtFinderShape.Square)
                            {
                                if (barcode.GetBarcodeType() == Symbology.QRCode)
                                {
                                    //los patrones de busqueda del QR se dibujan despues
                                    bool isFinder = false;
                                    // A module counts as part of a finder when it lies inside the
                                    // 8 by 8 module square at the top-left, top-right or
                                    // bottom-left corner, with firstBar giving the module size.
                                    // Example: with 0.02 inch modules, a module ending at x 0.14
                                    // and y 0.12 is below 0.16 on both axes and is skipped.
                                    if (rect.Left + rect.Width < 8d * firstBar.Width && rect.Top + rect.Height < 8d * firstBar.Height)
                                        isFinder = true;
                                    else if (rect.Left > barcodeSize.GetX() - 8d * firstBar.Width && rect.Top + rect.Height < 8d * firstBar.Height)
                                        isFinder = true;
                                    else if (rect.Left + rect.Width < 8d * firstBar.Width && rect.Top + rect.Height > barcodeSize.GetY() - 8d * firstBar.Height)
                                        isFinder = true;

                                    if (!isFinder)
                                    {
                                        // Each shape branch fills the module and moves to the next
                                        // one, so one shape is drawn per module. A module art
                                        // value not listed here falls through to the plain
                                        // rectangle fill.
                                        if (barcode.GetArtModule() == ArtModuleShape.Circle)
                                        {
                                            graphics.FillEllipse(brush, rect);
                                            continue;
                                        }
                                        if (barcode.GetArtModule() == ArtModuleShape.Dot)
                                        {
                                            // Inflating by a negative amount shrinks each side by
                                            // a tenth, leaving a dot 80 percent of the module.
                                            // Example: a 0.02 inch module gives a 0.016 inch
                                            // circle.
                                            rect.Inflate(-rect.Width * 0.1f, -rect.Height * 0.1f);
                                            graphics.FillEllipse(brush, rect);
                                            continue;
                                        }
                                        if (barcode.GetArtModule() == ArtModuleShape.RoundRect)
                                        {
                                            // The corners use a radius of one fifth of the module
                                            // width.
                                            graphics.FillPath(brush, CreateRoundedRectPath(rect, rect.Width * 0.2f));
                                            continue;
                                        }
                                        if (barcode.GetArtModule() == ArtModuleShape.Diamond)
                                        {
                                            // The diamond joins the midpoints of the rectangle's
                                            // four sides.
                                            GraphicsPath diamond = new GraphicsPath();
                                            diamond.AddLine(new PointF(rect.Left + rect.Width / 2, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2));
                                            diamond.AddLine(new PointF(rect.Right, rect.Top + rect.Height / 2), new PointF(rect.Left + rect.Width / 2, rect.Bottom));
                                            diamond.AddLine(new PointF(rect.Left + rect.Width / 2, rect.Bottom), new PointF(rect.Left, rect.Top + rect.Height / 2));
                                            diamond.CloseFigure();
                                            graphics.FillPath(brush, diamond);
                                            continue;
                                        }
                                        if (barcode.GetArtModule() == ArtModuleShape.ZebraVertical ||
                                            barcode.GetArtModule() == ArtModuleShape.ZebraHorizontal)
                                        {
                                            // Zebra runs, already merged by GroupBars, shrink by 5
                                            // percent on each side. They are drawn as capsules
                                            // because the radius equals half the shorter side.
                                            rect.Inflate(-rect.Width * 0.05f, -rect.Height * 0.05f);
                                            graphics.FillPath(brush, CreateRoundedRectPath(rect, Math.Min(rect.Width, rect.Height) / 2));
                                            continue;
                                        }
                                        graphics.FillRectangle(brush, rect);
                                        continue;
                                    }
                                    // Finder modules are not drawn one by one. The finders are
                                    // drawn whole after the loop.
                                    skippedFinder = true;
                                    continue;
                                }
                            }

                            if (barcode.GetBarcodeType() == Symbology.DotCode)
                            {
                                //en DotCode los modulos son circulos, salvo que el estilo sea cuadrado
                                if (bar.Flag)
                                {
                                    if (barcode.GetDotShape() == DotCodeModuleShape.Circle)
                                        graphics.FillEllipse(brush, rect);
                                    else
                                        graphics.FillRectangle(brush, rect);
                                }
                            }
                            else if (barcode.GetBarcodeType() == Symbology.MICRE13B)
                            {
                                //forzar alta definicion a la impresion de los segmentos
                                SmoothingMode smoothing = graphics.SmoothingMode;
                                // Smoothing is forced to HighQuality only for this symbol and
                                // restored right after. GetValue()[i] picks the entry for the i-th
                                // element, so the value needs at least as many entries as there
                                // are elements.
                                if (graphics.SmoothingMode != SmoothingMode.HighQuality)
                                    graphics.SmoothingMode = SmoothingMode.HighQuality;

                                BarShapeRenderer.DrawSymbol(graphics, brush, barcode.GetValue()[i], (float)bar.X, (float)bar.Y, (float)bar.Width, (float)bar.Height);

                                graphics.SmoothingMode = smoothing;
                            }
                            else
                            {
                                // For these types the element's Spacing field carries an ARGB
                                // colour, and the module is filled with it. A Pharmacode2D element
                                // whose Spacing is 0 uses the shared brush instead.
                                if ((barcode.GetBarcodeType() == Symbology.Pharmacode2D && bar.Spacing != 0) ||
                                    barcode.GetBarcodeType() == Symbology.JABCode ||
                                    barcode.GetBarcodeType() == Symbology.Ultracode)
                                {
                                    // imprimir con su color respectivo
                                    using (SolidBrush colorBrush = new SolidBrush(Color.FromArgb(bar.Spacing)))
                                    {
                                        // The continue inside the using block still disposes the
                                        // colour brush before the next element.
                                        graphics.FillRectangle(colorBrush, rect);
                                        continue;
                                    }
                                }
                                graphics.FillRectangle(brush, rect);
                            }
                        }
                    }

                    // Each finder is a 7-module outline drawn with a one-module pen, plus a solid
                    // 3-module centre set 2 modules in, placed in the three corners tested above.
                    // Example: with 0.02 inch modules, the outline is 0.14 square and the centre
                    // is 0.06 square, starting at 0.04 from the finder's corner.
                    if (skippedFinder)
                    {
                        RectangleF finder;

                        using (Pen pen = new Pen(brush, (float)firstBar.Width))
                        {
                            // Inset alignment keeps the stroke inside the 7-module rectangle, so
                            // the outline covers exactly the outer ring of modules.
                            pen.Alignment = PenAlignment.Inset;

                            finder = new RectangleF(0, 0, (float)firstBar.Width * 7, (float)firstBar.Width * 7);
                            if (barcode.GetArtFinder() == ArtFinderShape.Square)
                                graphics.DrawRectangle(pen, finder.X, finder.Y, finder.Width, finder.Height);
                            else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                                graphics.DrawEllipse(pen, finder);
                            else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                                graphics.DrawPath(pen, CreateRoundedRectPath(finder, finder.Width * 0.2f));

                            finder = new RectangleF((float)barcodeSize.GetX() - (float)firstBar.Width * 7, 0, (float)firstBar.Width * 7, (float)firstBar.Width * 7);
                            if (barcode.GetArtFinder() == ArtFinderShape.Square)
                                graphics.DrawRectangle(pen, finder.X, finder.Y, finder.Width, finder.Height);
                            else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                                graphics.DrawEllipse(pen, finder);
                            else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                                graphics.DrawPath(pen, CreateRoundedRectPath(finder, finder.Width * 0.2f));

                            finder = new RectangleF(0, (float)barcodeSize.GetY() - (float)firstBar.Width * 7, (float)firstBar.Width * 7, (float)firstBar.Width * 7);
                            if (barcode.GetArtFinder() == ArtFinderShape.Square)
                                graphics.DrawRectangle(pen, finder.X, finder.Y, finder.Width, finder.Height);
                            else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                                graphics.DrawEllipse(pen, finder);
                            else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                                graphics.DrawPath(pen, CreateRoundedRectPath(finder, finder.Width * 0.2f));
                        }

                        // Each centre starts 2 modules in from its corner and is 3 modules wide.
                        // The right and bottom centres start 5 modules before the far edge.
                        finder = new RectangleF((float)firstBar.Width * 2, (float)firstBar.Width * 2, (float)firstBar.Width * 3, (float)firstBar.Width * 3);
                        if (barcode.GetArtFinder() == ArtFinderShape.Square)
                            graphics.FillRectangle(brush, finder.X, finder.Y, finder.Width, finder.Height);
                        else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                            graphics.FillEllipse(brush, finder);
                        else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                            graphics.FillPath(brush, CreateRoundedRectPath(finder, finder.Width * 0.2f));

                        finder = new RectangleF((float)barcodeSize.GetX() - (float)firstBar.Width * 5, (float)firstBar.Width * 2, (float)firstBar.Width * 3, (float)firstBar.Width * 3);
                        if (barcode.GetArtFinder() == ArtFinderShape.Square)
                            graphics.FillRectangle(brush, finder.X, finder.Y, finder.Width, finder.Height);
                        else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                            graphics.FillEllipse(brush, finder);
                        else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                            graphics.FillPath(brush, CreateRoundedRectPath(finder, finder.Width * 0.2f));

                        finder = new RectangleF((float)firstBar.Width * 2, (float)barcodeSize.GetY() - (float)firstBar.Width * 5, (float)firstBar.Width * 3, (float)firstBar.Width * 3);
                        if (barcode.GetArtFinder() == ArtFinderShape.Square)
                            graphics.FillRectangle(brush, finder.X, finder.Y, finder.Width, finder.Height);
                        else if (barcode.GetArtFinder() == ArtFinderShape.Circle)
                            graphics.FillEllipse(brush, finder);
                        else if (barcode.GetArtFinder() == ArtFinderShape.RoundRect)
                            graphics.FillPath(brush, CreateRoundedRectPath(finder, finder.Width * 0.2f));
                    }

                    //MaxiCode: circulos concentricos del patron central
                    if (barcode.GetBarcodeType() == Symbology.MaxiCode)
                    {
                        // The bullseye rings are placed from fixed inch constants inside
                        // DrawMaxiCodeBullseye, not from the elements.
                        DrawMaxiCodeBullseye(graphics, ref barcode, PointF.Empty, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }

                    if (!string.IsNullOrEmpty(barcode.GetSecondaryData()) && barcode.GetLogoPlacement() == LogoPosition.Top)
                    {
                        DrawLogo(graphics, barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }

                    // The Swiss cross here is drawn in the scaled bar space, on top of the
                    // modules.
                    if (barcode.GetBarcodeType() == Symbology.SwissQRCode)
                    {
                        //dibujar el emblema en el centro del QR
                        DrawSwissCross(graphics, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), barcode.GetBackColor(), barcode.GetTextColor());
                    }

                    // The DIN SPEC mark uses the shared bar brush and sits inside the bottom-right
                    // corner of the symbol bounds.
                    if (barcode.GetBarcodeType() == Symbology.DINSpecQRCode || barcode.GetBarcodeType() == Symbology.DINSpecDataMatrix)
                    {
                        //marca en la esquina inferior derecha
                        DrawDinSpecCorner(graphics, ref barcode, brush);
                    }

                    // When Succeeded is true, a bold text path is built from the UTF-8 bytes in
                    // LicenseConstants.qs. It is centred over the bar area with an em size of one
                    // third of the shorter side and filled with a colour from
                    // UnitConversion.RandomColor. Example: a 2.0 by 1.0 area gives an em size of
                    // about 0.33.
                    if (barcode.Succeeded)
                    {
                        using (GraphicsPath path = new GraphicsPath())
                        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;

                            path.AddString(
                                Encoding.UTF8.GetString(LicenseConstants.qs), SystemFonts.DefaultFont.FontFamily,
                                (int)FontStyle.Bold, (float)(Math.Min(barcodeSize.GetX(), barcodeSize.GetY()) / 3d),
                                new RectangleF(0, 0, (float)barcodeSize.GetX(), (float)barcodeSize.GetY()), format);

                            using (SolidBrush watermarkBrush = new SolidBrush(UnitConversion.RandomColor()))
                            {
                                graphics.FillPath(watermarkBrush, path);
                            }
                        }
                    }
                }

                // The inverse scale undoes the target-size stretch, so the text and marks below
                // are drawn at their natural size while the translations stay in effect.
                if (targetSize != SizeF.Empty)
                    graphics.ScaleTransform(1 / scaleX, 1 / scaleY);

                //ahora imprimir el texto de abajo
                textPosition.X = 0;
                if (barcode.GetShowHumanReadable())
                    textPosition.X -= (float)barcode.BarcodeSpan;

                textPosition.Y = (float)barcodeSize.GetY();

                // GetLeftPadding, converted to inches, is the gap between the bars and the text
                // below. It is added once when either text is below.
                if ((topTextSize != SizeF.Empty && barcode.GetTextAlignment().ToString().StartsWith("Below")) ||
                    (labelSize != SizeF.Empty && barcode.GetLabelAlignment().ToString().StartsWith("Below")))
                    textPosition.Y += (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetLeftPadding());

                if (topTextSize != SizeF.Empty && barcode.GetTextAlignment().ToString().StartsWith("Below"))
                {
                    DrawText(barcode.GetDecodedText(), graphics, topFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                        barcode.GetCachedColor(), barcode.GetShadow(), barcode.GetTextAlignment(), barcode.GetTextHint());
                }

                if (labelSize != SizeF.Empty && barcode.GetLabelAlignment().ToString().StartsWith("Below"))
                {
                    if (barcode.GetBarcodeType() == Symbology.Isbt128 || barcode.GetBarcodeType() == Symbology.Isbt128DataMatrix)
                    {
                        DrawIsbt128Text(graphics, labelFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                            ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                    }
                    else if (barcode.GetTextBelow() && barcode.HasTextRow)
                    {
                        // A non-blank encoded display is drawn as one line through azwDrawDisplay.
                        // Otherwise ResultData is split into digit groups under the bars.
                        if (barcode.GetEncodedDisplay() != null && barcode.GetEncodedDisplay().Trim() != "")
                        {
                            azwDrawDisplay(barcode, graphics, labelFont, humanText, textPosition, textArea, extraWidth);
                        }
                        else
                        {
                            DrawGroupedEanText(graphics, labelFont, ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), scaleX, scaleY);
                        }
                    }
                    else
                    {
                        DrawText(humanText, graphics, labelFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
                            barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());
                    }
                }

                //trazar las barras portadoras alrededor del codigo
                if (barcode.HasBearerBar)
                {
                    // Drawn after the inverse scale with the target-adjusted barcodeSize, so the
                    // bearer bars match the stretched bar area without being stretched themselves.
                    DrawBearerBar(graphics, ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                }

                if (barcode.GetBarcodeType() == Symbology.Itf14)
                {
                    //marcas ITF14
                    DrawItf14Marks(graphics, ref barcode, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()));
                }

                if (barcode.GetBarcodeType() == Symbology.SwissQRCode)
                {
                    //dibujar el emblema en el centro del QR
                    DrawSwissCross(graphics, new SizeF((float)barcodeSize.GetX(), (float)barcodeSize.GetY()), barcode.GetBackColor(), barcode.GetTextColor());
                }
            }

            // EndContainer restores the transforms, page unit, page scale, smoothing mode and text
            // hint set since BeginContainer.
            graphics.EndContainer(state);
        }
    }

    /// <summary>
    /// Draws the readable text as one line across textArea plus extraWidth, with the label
    /// alignment, fore colour, shadow flag and text hint. It makes the same DrawText call as the
    /// generic branch in DrawBarcode.
    /// </summary>
    private void azwDrawDisplay(BarcodeGenerator barcode, Graphics graphics, Font labelFont, string humanText, PointF textPosition, SizeF textArea, float extraWidth)
    {
        DrawText(humanText, graphics, labelFont, textPosition, new SizeF(textArea.Width + extraWidth, 0f),
            barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());
    }

    /// <summary>
    /// Returns the size of the full drawing, margins and texts included, in inches multiplied by
    /// scale, or the default Point2D when barcode is null or has no elements. The width is the bars
    /// plus BarcodeSpan on both sides plus the left and right margins. The height adds the top and
    /// bottom margins, the text above with GetSpacing, and the padding and text below. Example:
    /// bars 2.0 by 1.0, a span of 0.1, margins of 0.05 each, scale 1 and no text give 2.3 by 1.1.
    /// </summary>
    public Point2D MeasureBarcode(BarcodeGenerator barcode, float scale, SizeF targetSize)
    {
        Point2D result = default(Point2D);

        if (barcode != null && barcode.GetRenderOptions().GetElements().Count > 0)
        {
            Point2D barcodeSize = barcode.GetRenderOptions().ComputeBounds();

            float scaleY = 1f;
            // Only scaleY is needed here, for the height of the grouped EAN text below. The width
            // follows directly from targetSize.
            if (targetSize != SizeF.Empty)
            {
                scaleY = targetSize.Height / (float)barcodeSize.GetY();
                barcodeSize.SetX(targetSize.Width);
                barcodeSize.SetY(targetSize.Height);
            }

            // The result starts at its default and grows term by term, each term multiplied by
            // scale.
            result.SetX(result.GetX() + (barcodeSize.GetX() + barcode.BarcodeSpan * 2d + UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetLeftMargin() + barcode.GetCanvas().GetRightMargin())) * scale);
            result.SetY(result.GetY() + (barcodeSize.GetY() + UnitConversion.ToInches(barcode.GetUnit(), barcode.GetCanvas().GetTopMargin() + barcode.GetCanvas().GetBottomMargin())) * scale);

            SizeF textArea = SizeF.Empty;
            textArea.Width = (float)barcodeSize.GetX() * scale;
            if (barcode.GetShowHumanReadable())
                textArea.Width += (float)barcode.BarcodeSpan * scale;

            SizeF topTextSize = SizeF.Empty;
            SizeF labelSize = SizeF.Empty;

            // The 1x1 bitmap only supplies a Graphics for MeasureString. It is set to inches at
            // the given scale, like the caller's page in DrawBarcode.
            using (Bitmap bitmap = CreateMeasureBitmap())
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font labelFont = CreateTextFont(ref barcode))
            using (Font topFont = CreateSecondaryFont(ref barcode))
            {
                graphics.PageUnit = GraphicsUnit.Inch;
                graphics.PageScale = scale;

                // The decoded text is measured as stored, without the %HRT% substitution that
                // DrawBarcode makes before measuring.
                if (barcode.GetDecodedText() != null && barcode.GetDecodedText().Length > 0)
                {
                    topTextSize = MeasureText(barcode.GetDecodedText(), graphics, topFont, textArea);
                    topTextSize.Height *= scale;
                    topTextSize.Width *= scale;
                }

                string humanText;
                if (barcode.GetEncodedDisplay() != null && barcode.GetEncodedDisplay().Trim() != "")
                    humanText = barcode.GetEncodedDisplay();
                else
                    humanText = barcode.ResultData;

                if (barcode.GetBordered() && humanText != null && humanText.Length > 0)
                {
                    labelSize = MeasureText(humanText, graphics, labelFont, textArea);
                    labelSize.Height *= scale;
                    labelSize.Width *= scale;
                }

                // This picks the height above the bars the same way DrawBarcode picks its offset:
                // one text counts when it is above, and with both present the label height wins
                // when the label is above.
                float textHeight = 0f;
                if (topTextSize != SizeF.Empty && labelSize == SizeF.Empty)
                {
                    if (barcode.GetTextAlignment().ToString().StartsWith("Above"))
                        textHeight += topTextSize.Height;
                }
                else if (topTextSize == SizeF.Empty && labelSize != SizeF.Empty)
                {
                    if (barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                        textHeight += labelSize.Height;
                }
                else if (barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                    textHeight += labelSize.Height;
                else
                    textHeight += topTextSize.Height;

                // GetSpacing is added only when there is text above, matching offsetY in
                // DrawBarcode.
                result.SetY(result.GetY() + textHeight);
                if (textHeight > 0f)
                    result.SetY(result.GetY() + (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSpacing()) * scale);

                if ((topTextSize != SizeF.Empty && barcode.GetTextAlignment().ToString().StartsWith("Below")) ||
                    (labelSize != SizeF.Empty && barcode.GetLabelAlignment().ToString().StartsWith("Below")))
                    result.SetY(result.GetY() + (float)UnitConversion.ToInches(barcode.GetUnit(), barcode.GetLeftPadding()) * scale);

                // For text below, the secondary text height is the starting value, and the label
                // can only raise it.
                textHeight = 0f;
                if (topTextSize != SizeF.Empty && barcode.GetTextAlignment().ToString().StartsWith("Below"))
                    textHeight = topTextSize.Height;

                if (labelSize != SizeF.Empty && barcode.GetLabelAlignment().ToString().StartsWith("Below"))
                {
                    // Grouped EAN/UPC digits start at GetXDimension, so only the part of the text
                    // reaching past the bottom of the bars adds height. textBottom is
                    // GetXDimension in inches times scaleY plus one digit's height, and barBottom
                    // is GetThickness in inches times scaleY. Example: 0.9 plus 0.15 against 1.0
                    // at scale 1 adds 0.05. Text ending above the bars adds nothing.
                    if (barcode.GetTextBelow() && barcode.HasTextRow && (barcode.GetEncodedDisplay() == null || barcode.GetEncodedDisplay().Trim() == ""))
                    {
                        // A null or blank display takes the grouped path, as in DrawBarcode.
                        double textBottom = (UnitConversion.ToInches(barcode.GetUnit(), barcode.GetXDimension()) * scaleY + MeasureText("0", graphics, labelFont, SizeF.Empty).Height) * scale;
                        double barBottom = UnitConversion.ToInches(barcode.GetUnit(), barcode.GetThickness()) * scaleY * scale;
                        if (textBottom > barBottom)
                        {
                            if (textHeight > 0f)
                                textHeight = Math.Max(textHeight, (float)(textBottom - barBottom));
                            else
                                textHeight += (float)(textBottom - barBottom);
                        }
                    }
                    else
                    {
                        // Otherwise the height below is the larger of the two texts, not their
                        // sum, matching DrawBarcode, which draws both at the same y.
                        textHeight = Math.Max(textHeight, labelSize.Height);
                    }
                }

                result.SetY(result.GetY() + textHeight);
            }
        }

        return result;
    }

    /// <summary>
    /// Each MeasureBarcode call makes its own bitmap, disposed by the caller's using block.
    /// </summary>
    private Bitmap CreateMeasureBitmap()
    {
        return new Bitmap(1, 1);
    }

    /// <summary>
    /// Builds the readable-label font from GetFontName, with GetLeftMargin as the em size in
    /// points. GetShowText adds bold, GetShowCheckDigit italic, GetTransparent underline and
    /// GetItalic strikeout. Returns null when barcode is null or the Font constructor throws, for
    /// example on a size of zero or less, so callers must handle a null font.
    /// </summary>
    internal Font CreateTextFont(ref BarcodeGenerator barcode)
    {
        FontStyle style = FontStyle.Regular;
        try
        {
            if (barcode != null)
            {
                if (barcode.GetShowText())
                    style = FontStyle.Bold;
                if (barcode.GetShowCheckDigit())
                    style |= FontStyle.Italic;
                if (barcode.GetTransparent())
                    style |= FontStyle.Underline;
                if (barcode.GetItalic())
                    style |= FontStyle.Strikeout;

                return new Font(barcode.GetFontName(), (float)barcode.GetLeftMargin(), style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Builds the secondary-text font from GetEncodedData as the family, with GetMinimumWidth as
    /// the em size in points. GetPreview adds bold, GetFlattened italic, GetReady underline and
    /// GetRendered strikeout. As with CreateTextFont, a null barcode or a failing constructor
    /// returns null.
    /// </summary>
    internal Font CreateSecondaryFont(ref BarcodeGenerator barcode)
    {
        FontStyle style = FontStyle.Regular;
        try
        {
            if (barcode != null)
            {
                if (barcode.GetPreview())
                    style = FontStyle.Bold;
                if (barcode.GetFlattened())
                    style |= FontStyle.Italic;
                if (barcode.GetReady())
                    style |= FontStyle.Underline;
                if (barcode.GetRendered())
                    style |= FontStyle.Strikeout;

                return new Font(barcode.GetEncodedData(), (float)barcode.GetMinimumWidth(), style);
            }
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Measures the text as one centred line with typographic spacing, no wrapping and character
    /// trimming inside layoutArea, in the graphics' page units. Any exception, such as one caused
    /// by a null font, returns SizeF.Empty, which callers read as "no text".
    /// </summary>
    internal SizeF MeasureText(string text, Graphics graphics, Font font, SizeF layoutArea)
    {
        try
        {
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.Character;

                return graphics.MeasureString(text, font, layoutArea, format);
            }
        }
        catch
        {
            return SizeF.Empty;
        }
    }

    /// <summary>
    /// Sets the graphics' text hint, AntiAlias when forceAntiAlias is true and hint otherwise, and
    /// leaves it set; inside DrawBarcode the container restores it. Justify alignments go to
    /// DrawJustifiedText. Other alignments draw into a rectangle at location, and a zero height is
    /// replaced by the measured text height, so the vertically centred line starts at location.Y.
    /// Exceptions are swallowed and the text is simply missing.
    /// </summary>
    private void DrawText(string text, Graphics graphics, Font font, PointF location, SizeF area, Color color, bool forceAntiAlias, Alignment alignment, TextRenderingHint hint)
    {
        try
        {
            if (forceAntiAlias)
            {
                //forzar dibujado con AntiAlias
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
            else
            {
                graphics.TextRenderingHint = hint;
            }

            if (alignment == Alignment.AboveJustify || alignment == Alignment.BelowJustify)
            {
                DrawJustifiedText(graphics, text, font, location, area.Width, area.Height, color);
            }
            else
            {
                if (area.Height == 0)
                {
                    SizeF measured = MeasureText(text, graphics, font, SizeF.Empty);
                    area.Height = measured.Height;
                }

                using (StringFormat format = CreateStringFormat(alignment))
                using (Brush brush = new SolidBrush(color))
                {
                    graphics.DrawString(text, font, brush, new RectangleF(location, area), format);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Dibuja cada caracter por separado, repartiendo el espacio libre entre ellos
    /// para que el texto ocupe exactamente el ancho indicado.
    /// </summary>
    private void DrawJustifiedText(Graphics graphics, string text, Font font, PointF location, double width, double height, Color color)
    {
        if (string.IsNullOrEmpty(text))
            return;

        // Each line is laid out on its own. The character and size arrays are sized by the longest
        // line.
        string[] lines = text.Split(new string[] { "\n", Environment.NewLine }, StringSplitOptions.None);

        int maxLength = 0;
        for (int line = 0; line < lines.Length; line++)
        {
            maxLength = Math.Max(maxLength, lines[line].Length);
        }

        string[,] characters = new string[lines.Length, maxLength];
        SizeF[,] sizes = new SizeF[lines.Length, maxLength];
        double[] spacing = new double[lines.Length];

        double totalWidth = 0;

        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            for (int line = 0; line < lines.Length; line++)
            {
                //obtener la posicion de cada caracter en la linea
                List<RectangleF> bounds = MeasureCharacterBounds(graphics, font, lines[line]);

                for (int index = 0; index < bounds.Count; index++)
                {
                    SizeF charSize = bounds[index].Size;

                    //sumar los anchos
                    totalWidth += charSize.Width;

                    characters[line, index] = lines[line].Substring(index, 1);
                    sizes[line, index] = charSize;
                }

                //calcular el espacio entre caracteres
                double freeSpace = width - totalWidth;

                if (lines[line].Length > 1)
                {
                    spacing[line] = freeSpace / (lines[line].Length - 1);
                }
                else
                {
                    spacing[line] = freeSpace / 2;
                }

                // totalWidth is reset so that each line's spacing uses only its own glyphs.
                totalWidth = 0;
            }

            //dibujar
            double x = location.X;
            float y = 0;
            float lineHeight = font.GetHeight() / graphics.PageScale;

            using (Brush brush = new SolidBrush(color))
            {
                for (int line = 0; line < lines.Length; line++)
                {
                    if (lines[line].Length == 1)
                        x += spacing[line];

                    for (int index = 0; index < characters.GetLength(1); index++)
                    {
                        RectangleF charRect;

                        if (height > 0)
                        {
                            //si el alto > 0, entonces dibujar con este alto
                            charRect = new RectangleF(new PointF((float)x, location.Y + y), new SizeF(sizes[line, index].Width, (float)height));
                        }
                        else
                        {
                            charRect = new RectangleF(new PointF((float)x, location.Y + y), sizes[line, index]);
                        }

                        if (font.Italic)
                        {
                            charRect.Width = 0;
                        }

                        graphics.DrawString(characters[line, index], font, brush, charRect, format);

                        // The advance uses the measured glyph width plus the line's gap, whatever
                        // the width of the rectangle the glyph was drawn into.
                        x += sizes[line, index].Width + spacing[line];
                    }

                    x = location.X;
                    y += lineHeight / 96;
                }
            }
        }
    }

    /// <summary>
    /// Draws EAN/UPC digits in groups under the bars. The lead digit goes left of the bars in the
    /// BarcodeSpan strip, the middle groups go between x bounds held in the render options, and for
    /// UPC-A and UPC-E the last digit goes right of the bars. ResultData needs at least 8, 13, 12
    /// or 8 characters for the EAN-8, EAN-13, UPC-A and UPC-E families. A shorter string throws in
    /// Substring, and because the exception is caught, the remaining text is not drawn.
    /// </summary>
    private void DrawGroupedEanText(Graphics graphics, Font font, ref BarcodeGenerator barcode, SizeF size, float scaleX, float scaleY)
    {
        try
        {
            SizeF markerSize = SizeF.Empty;
            if (barcode.GetCompact())
                markerSize = MeasureText(">", graphics, font, SizeF.Empty);

            // textTop is where the digits start, in the barcode's unit: GetXDimension for plain
            // types. For composite types it is the full symbol height converted from inches,
            // raised by the amount GetThickness exceeds GetXDimension when GetTextBelow is true.
            // Example: a height of 1.5, a thickness of 1.0 and an XDimension of 0.8, all in
            // inches, give 1.3.
            double textTop = barcode.GetXDimension();
            if (barcode.GetBarcodeType() == Symbology.Ean13CCA || barcode.GetBarcodeType() == Symbology.Ean13CCB ||
                barcode.GetBarcodeType() == Symbology.Ean8CCA || barcode.GetBarcodeType() == Symbology.Ean8CCB ||
                barcode.GetBarcodeType() == Symbology.UpcACCA || barcode.GetBarcodeType() == Symbology.UpcACCB ||
                barcode.GetBarcodeType() == Symbology.UpcECCA || barcode.GetBarcodeType() == Symbology.UpcECCB)
            {
                //en caso de compuestos, el texto va debajo del simbolo completo
                Point2D compositeSize = barcode.GetRenderOptions().ComputeBounds();
                // ConvertUnit turns the inch bounds into the barcode's unit, so textTop stays in
                // one unit until ToInches below.
                textTop = UnitConversion.ConvertUnit(BarcodeUnit.Inch, compositeSize.GetY(), barcode.GetUnit());

                if (barcode.GetTextBelow())
                {
                    if (barcode.GetThickness() - barcode.GetXDimension() > 0)
                        textTop -= (barcode.GetThickness() - barcode.GetXDimension());
                }
            }

            // The y position converts textTop to inches and applies scaleY, because this text is
            // drawn after the target-size scale is undone, then adds GetLeftPadding as the gap.
            PointF position = new PointF(0, (float)(UnitConversion.ToInches(barcode.GetUnit(), textTop) * scaleY + UnitConversion.ToInches(barcode.GetUnit(), barcode.GetLeftPadding())));

            SizeF digitSize = MeasureText("0", graphics, font, SizeF.Empty);
            // Each group is drawn into an area one digit high, so the centred digits begin at
            // position.Y.
            SizeF area = new SizeF(0f, digitSize.Height);

            if (barcode.GetBarcodeType() == Symbology.Ean8 || barcode.GetBarcodeType() == Symbology.Jan8 ||
                barcode.GetBarcodeType() == Symbology.EanVelocity || barcode.GetBarcodeType() == Symbology.Ean8CCA || barcode.GetBarcodeType() == Symbology.Ean8CCB)
            {
                // The GetOriginX()..GetOriginY() and GetSpacing()..GetMargin() pairs bound the two digit groups. They are
                // multiplied by scaleX because this text is drawn unscaled.
                position.X = (float)barcode.GetRenderOptions().GetOriginX() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetOriginY() - barcode.GetRenderOptions().GetOriginX()) * scaleX;

                DrawText(barcode.ResultData.Substring(0, 4), graphics, font, position, area,
                    barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetSpacing() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetMargin() - barcode.GetRenderOptions().GetSpacing()) * scaleX;

                DrawText(barcode.ResultData.Substring(4, 4), graphics, font, position, area,
                    barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                if (barcode.GetCompact())
                {
                    //imprimir los signos < y > en Ean8
                    position.X = -(float)barcode.BarcodeSpan;
                    area.Width = (float)barcode.BarcodeSpan;
                    DrawText("<", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowLeft, barcode.GetTextHint());

                    if (barcode.GetSupplemental() == Supplement.None)
                    {
                        position.X = (float)barcode.GetRenderOptions().GetQuietZone() * scaleX;
                        area.Width = (float)barcode.BarcodeSpan;
                        DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
                    }
                }
            }
            else if (barcode.GetBarcodeType() == Symbology.Ean13 || barcode.GetBarcodeType() == Symbology.Jan13 || barcode.GetBarcodeType() == Symbology.Ean99
                || barcode.GetBarcodeType() == Symbology.Isbn || barcode.GetBarcodeType() == Symbology.Ismn || barcode.GetBarcodeType() == Symbology.Issn ||
                barcode.GetBarcodeType() == Symbology.Ean13CCA || barcode.GetBarcodeType() == Symbology.Ean13CCB)
            {
                // The lead digit of the EAN-13 family is drawn left of the bars, in the
                // BarcodeSpan strip.
                position.X = -(float)barcode.BarcodeSpan;
                area.Width = (float)barcode.BarcodeSpan;
                DrawText(barcode.ResultData.Substring(0, 1), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowLeft, barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetOriginX() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetOriginY() - barcode.GetRenderOptions().GetOriginX()) * scaleX;

                DrawText(barcode.ResultData.Substring(1, 6), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetSpacing() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetMargin() - barcode.GetRenderOptions().GetSpacing()) * scaleX;

                DrawText(barcode.ResultData.Substring(7, 6), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                //el signo > cuando no hay suplemento
                if (barcode.GetCompact() && barcode.GetSupplemental() == Supplement.None && barcode.GetSupplemental() == Supplement.None)
                {
                    position.X = (float)barcode.GetRenderOptions().GetQuietZone() * scaleX;
                    area.Width = (float)barcode.BarcodeSpan;
                    DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
                }
            }
            else if (barcode.GetBarcodeType() == Symbology.UpcA || barcode.GetBarcodeType() == Symbology.UpcACCA || barcode.GetBarcodeType() == Symbology.UpcACCB)
            {
                position.X = -(float)barcode.BarcodeSpan;
                area.Width = (float)barcode.BarcodeSpan;
                DrawText(barcode.ResultData.Substring(0, 1), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowLeft, barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetOriginX() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetOriginY() - barcode.GetRenderOptions().GetOriginX()) * scaleX;

                DrawText(barcode.ResultData.Substring(1, 5), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetSpacing() * scaleX;
                area.Width = (float)(barcode.GetRenderOptions().GetMargin() - barcode.GetRenderOptions().GetSpacing()) * scaleX;

                DrawText(barcode.ResultData.Substring(6, 5), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                // The UPC-A check digit is drawn right of the bars, starting at GetRenderOptions().GetQuietZone().
                position.X = (float)barcode.GetRenderOptions().GetQuietZone() * scaleX;
                area.Width = (float)barcode.BarcodeSpan;
                DrawText(barcode.ResultData.Substring(11, 1), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
            }
            else if (barcode.GetBarcodeType() == Symbology.UpcE || barcode.GetBarcodeType() == Symbology.UpcECCA || barcode.GetBarcodeType() == Symbology.UpcECCB)
            {
                position.X = -(float)barcode.BarcodeSpan;
                area.Width = (float)barcode.BarcodeSpan;
                DrawText(barcode.ResultData.Substring(0, 1), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowLeft, barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetOriginX() * scaleX;
                // UPC-E has a single middle group of six digits, spanning from GetOriginX to
                // GetMargin.
                area.Width = (float)(barcode.GetRenderOptions().GetMargin() - barcode.GetRenderOptions().GetOriginX()) * scaleX;

                DrawText(barcode.ResultData.Substring(1, 6), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

                position.X = (float)barcode.GetRenderOptions().GetQuietZone() * scaleX;
                area.Width = (float)barcode.BarcodeSpan;
                DrawText(barcode.ResultData.Substring(7, 1), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
            }

            //imprimir el texto del suplemento y el signo >
            double compositeOffset = 0;
            // For composite types, compositeOffset is the symbol height in inches less the larger
            // of GetXDimension and, when GetTextBelow is true, GetThickness. The supplement text
            // and its marker move down by it. Example: a height of 1.5 with a thickness of 1.0 and
            // an XDimension of 0.8 gives 0.5.
            if (barcode.GetBarcodeType() == Symbology.Ean13CCA || barcode.GetBarcodeType() == Symbology.Ean13CCB ||
                barcode.GetBarcodeType() == Symbology.Ean8CCA || barcode.GetBarcodeType() == Symbology.Ean8CCB ||
                barcode.GetBarcodeType() == Symbology.UpcACCA || barcode.GetBarcodeType() == Symbology.UpcACCB ||
                barcode.GetBarcodeType() == Symbology.UpcECCA || barcode.GetBarcodeType() == Symbology.UpcECCB)
            {
                Point2D compositeSize = barcode.GetRenderOptions().ComputeBounds();

                compositeOffset = compositeSize.GetY() - UnitConversion.ToInches(barcode.GetUnit(), Math.Max(barcode.GetTextBelow() ? barcode.GetThickness() : 0d, barcode.GetXDimension()));
            }

            if (barcode.GetCompact() && barcode.GetSupplemental() != Supplement.None)
            {
                position.X = size.Width;
                // The marker's bottom sits at GetSupplementGap less GetSpacing in inches, plus
                // compositeOffset, which is why its own height is subtracted. It goes right of the
                // bars in an area BarcodeSpan wide.
                position.Y = (float)(UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementGap() - barcode.GetSpacing()) + compositeOffset) - markerSize.Height;

                area.Width = (float)barcode.BarcodeSpan;
                area.Height = markerSize.Height;

                DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.AboveRight, barcode.GetTextHint());
            }

            if (barcode.GetSupplemental() != Supplement.None)
            {
                // The supplement text is measured without limits, so its height sets both the area
                // height and the upward shift.
                SizeF supplementSize = MeasureText(barcode.GetSupplementText(), graphics, font, SizeF.Empty);

                // The supplement text starts past GetRenderOptions().GetQuietZone() plus GetSupplementHeight() converted to
                // inches, scaled horizontally with the bars.
                position.X = (float)(barcode.GetRenderOptions().GetQuietZone() + UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementHeight())) * scaleX;
                // The supplement text likewise ends at that line, and its area runs from its start
                // to the right edge of the bar area, size.Width.
                position.Y = (float)(UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementGap() - barcode.GetSpacing()) + compositeOffset) - supplementSize.Height;

                area.Width = size.Width - position.X;
                area.Height = supplementSize.Height;

                DrawText(barcode.GetSupplementText(), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Imprime el texto legible en una sola linea para Ean8, Jan8, EanVelocity, Ean13, UpcA, UpcE
    /// y sus variantes, junto con los signos de zona libre y el suplemento.
    /// </summary>
    private void DrawSingleLineEanText(Graphics graphics, Font font, ref BarcodeGenerator barcode, SizeF size, float scaleX, float scaleY)
    {
        try
        {
            SizeF markerSize = SizeF.Empty;
            if (barcode.GetCompact())
                markerSize = MeasureText(">", graphics, font, SizeF.Empty);

            //empezar en (0,0)
            PointF position = PointF.Empty;

            SizeF digitSize = MeasureText("0", graphics, font, SizeF.Empty);
            SizeF area = new SizeF(0f, digitSize.Height);

            // The whole ResultData is drawn as one line starting at BarcodeSpan, across
            // GetQuietZone times scaleX, at y 0 of the origin in use before the bars are offset.
            position.X = (float)barcode.BarcodeSpan;
            area.Width = (float)barcode.GetRenderOptions().GetQuietZone() * scaleX;

            DrawText(barcode.ResultData, graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());

            if (barcode.GetBarcodeType() == Symbology.Ean8 || barcode.GetBarcodeType() == Symbology.Jan8 ||
                barcode.GetBarcodeType() == Symbology.EanVelocity || barcode.GetBarcodeType() == Symbology.Ean8CCA || barcode.GetBarcodeType() == Symbology.Ean8CCB)
            {
                if (barcode.GetCompact())
                {
                    position.X = 0f;
                    area.Width = (float)barcode.BarcodeSpan;
                    // Here the < marker is centred in the strip from 0 to BarcodeSpan. The >
                    // marker is placed past GetQuietZone plus BarcodeSpan, scaled by scaleX.
                    DrawText("<", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowCenter, barcode.GetTextHint());

                    if (barcode.GetSupplemental() == Supplement.None)
                    {
                        position.X = (float)(barcode.GetRenderOptions().GetQuietZone() + barcode.BarcodeSpan) * scaleX;
                        area.Width = (float)barcode.BarcodeSpan;
                        DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
                    }
                }
            }
            else if (barcode.GetBarcodeType() == Symbology.Ean13 || barcode.GetBarcodeType() == Symbology.Jan13 || barcode.GetBarcodeType() == Symbology.Ean99 || barcode.GetBarcodeType() == Symbology.Isbn || barcode.GetBarcodeType() == Symbology.Ismn || barcode.GetBarcodeType() == Symbology.Issn
                || barcode.GetBarcodeType() == Symbology.UpcA || barcode.GetBarcodeType() == Symbology.UpcE || barcode.GetBarcodeType() == Symbology.Ean13CCA || barcode.GetBarcodeType() == Symbology.Ean13CCB)
            {
                // The > marker is drawn for the EAN-13 family only, not for UPC-A or UPC-E, and
                // only when compact with no supplement.
                if ((barcode.GetBarcodeType() != Symbology.UpcA && barcode.GetBarcodeType() != Symbology.UpcE) && barcode.GetCompact() && (barcode.GetSupplemental() == Supplement.None && barcode.GetSupplemental() == Supplement.None))
                {
                    position.X = (float)(barcode.GetRenderOptions().GetQuietZone() + barcode.BarcodeSpan) * scaleX;
                    area.Width = (float)barcode.BarcodeSpan;
                    DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowRight, barcode.GetTextHint());
                }
            }

            //ahora el texto del suplemento y el signo >
            double compositeOffset = 0;
            if (barcode.GetBarcodeType() == Symbology.Ean13CCA || barcode.GetBarcodeType() == Symbology.Ean13CCB ||
                barcode.GetBarcodeType() == Symbology.Ean8CCA || barcode.GetBarcodeType() == Symbology.Ean8CCB ||
                barcode.GetBarcodeType() == Symbology.UpcACCA || barcode.GetBarcodeType() == Symbology.UpcACCB ||
                barcode.GetBarcodeType() == Symbology.UpcECCA || barcode.GetBarcodeType() == Symbology.UpcECCB)
            {
                Point2D compositeSize = barcode.GetRenderOptions().ComputeBounds();
                compositeOffset = compositeSize.GetY() - UnitConversion.ToInches(barcode.GetUnit(), Math.Max(barcode.GetTextBelow() ? barcode.GetThickness() : 0d, barcode.GetXDimension()));
            }

            if (barcode.GetCompact() && barcode.GetSupplemental() != Supplement.None)
            {
                // Positions here add BarcodeSpan because this text is drawn before the origin
                // moves to the bars. The y of the marker and of the supplement is GetSupplementGap
                // less GetSpacing plus compositeOffset, without subtracting their own heights.
                position.X = size.Width + (float)barcode.BarcodeSpan;
                position.Y = (float)(UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementGap() - barcode.GetSpacing()) + compositeOffset);

                area.Width = (float)barcode.BarcodeSpan;
                area.Height = markerSize.Height;

                DrawText(">", graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), Alignment.AboveRight, barcode.GetTextHint());
            }

            if (barcode.GetSupplemental() != Supplement.None)
            {
                //imprimir el texto del suplemento
                SizeF supplementSize = MeasureText(barcode.GetSupplementText(), graphics, font, SizeF.Empty);

                // The start of the supplement adds BarcodeSpan before scaling, so it moves by
                // BarcodeSpan times scaleX.
                position.X = (float)(barcode.GetRenderOptions().GetQuietZone() + UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementHeight()) + barcode.BarcodeSpan) * scaleX;
                position.Y = (float)(UnitConversion.ToInches(barcode.GetUnit(), barcode.GetSupplementGap() - barcode.GetSpacing()) + compositeOffset);

                area.Width = size.Width - position.X + (float)barcode.BarcodeSpan;
                area.Height = supplementSize.Height;

                DrawText(barcode.GetSupplementText(), graphics, font, position, area, barcode.GetForeColor(), barcode.GetShadow(), barcode.GetLabelAlignment(), barcode.GetTextHint());
            }
        }
        catch
        {
        }
    }

    //imprimir el texto ISBT128 y el caracter de control enmarcado
    private void DrawIsbt128Text(Graphics graphics, Font font, PointF location, SizeF area, ref BarcodeGenerator barcode, SizeF barcodeSize)
    {
        // Structures other than DS001 draw ResultData in one call. For DS001 with a check
        // character, the last character goes in a box, characters 17 and 18 are drawn vertically
        // to its left, and the first 16 characters go left of those, each piece separated by the
        // width of a "0".
        try
        {
            if (barcode.GetBarcodeType() == Symbology.Isbt128 || barcode.GetBarcodeType() == Symbology.Isbt128DataMatrix)
            {
                Alignment alignment = barcode.GetLabelAlignment();

                //obtener el alto y ancho del texto
                SizeF textSize = MeasureText(barcode.ResultData, graphics, font, SizeF.Empty);

                // RequiresCheckDigit is indexed by the integer value of the structure and decides
                // whether a check character is boxed.
                bool hasCheckCharacter = Isbt128Barcode.RequiresCheckDigit[(int)barcode.GetIsbtStructure()];
                string checkCharacter = string.Empty;
                SizeF checkSize = SizeF.Empty;

                if (hasCheckCharacter)
                {
                    //el ultimo caracter es el de control
                    checkCharacter = barcode.ResultData.Substring(barcode.ResultData.Length - 1, 1);
                    checkSize = MeasureText(checkCharacter, graphics, font, SizeF.Empty);
                }

                // For DS001 a Justify alignment becomes the Left alignment on the same side, and
                // the pieces are then positioned individually.
                if (barcode.GetIsbtStructure() == Isbt128DataStructure.DS001)
                {
                    if (barcode.GetLabelAlignment().ToString().EndsWith("Justify"))
                    {
                        if (barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                        {
                            alignment = Alignment.AboveLeft;
                        }
                        else
                        {
                            alignment = Alignment.BelowLeft;
                        }
                    }
                }
                else
                {
                    // Non-DS001 structures draw the whole ResultData here. Only the box around the
                    // check character is added later.
                    DrawText(barcode.ResultData, graphics, font, location, area,
                        barcode.GetForeColor(), barcode.GetShadow(), alignment, barcode.GetTextHint());
                }

                if (hasCheckCharacter)
                {
                    if (alignment.ToString().EndsWith("Justify"))
                    {
                        // With Justify, the text width is taken as the bar width, plus BarcodeSpan
                        // when readable, so the box lands at the right end of the justified line.
                        textSize.Width = barcodeSize.Width + (barcode.GetShowHumanReadable() ? ((float)barcode.BarcodeSpan) : 0);
                    }

                    using (Pen pen = new Pen(barcode.GetForeColor(), 1f / 96))
                    {
                        RectangleF box = RectangleF.Empty;

                        if (alignment.ToString().EndsWith("Justify"))
                        {
                            // The box's x puts the check character at the end of the text for each
                            // alignment. Example for Right with readable text: a bar width of 2.0,
                            // a check width of 0.1 and a span of 0.1 give 2.0. An Above alignment
                            // adds another 0.1 because text above is drawn before the origin moves
                            // by BarcodeSpan.
                            box.X = textSize.Width - checkSize.Width;

                            if (barcode.GetLabelAlignment().ToString().StartsWith("Above"))
                                box.X += (float)barcode.BarcodeSpan;
                        }
                        else if (alignment.ToString().EndsWith("Right"))
                        {
                            if (barcode.GetShowHumanReadable())
                                box.X = barcodeSize.Width - checkSize.Width + (float)barcode.BarcodeSpan;
                            else
                                box.X = barcodeSize.Width - checkSize.Width;

                            if (alignment.ToString().StartsWith("Above"))
                                box.X += (float)barcode.BarcodeSpan;
                        }
                        else if (alignment.ToString().EndsWith("Left"))
                        {
                            if (barcode.GetShowHumanReadable())
                                box.X = textSize.Width - checkSize.Width;
                            else
                                box.X = textSize.Width - checkSize.Width + (float)barcode.BarcodeSpan;

                            if (alignment == Alignment.BelowLeft)
                                box.X -= (float)barcode.BarcodeSpan;
                        }
                        else if (alignment.ToString().EndsWith("Center"))
                        {
                            // Centred text starts at half of bar width minus text width, and
                            // adding the text width less the check width reaches the last
                            // character. Example: a 2.0 bar, 1.2 of text and a 0.1 check give 0.4
                            // + 1.1 = 1.5.
                            box.X = ((barcodeSize.Width - textSize.Width) / 2) + textSize.Width - checkSize.Width;
                            if (alignment.ToString().StartsWith("Above"))
                                box.X += (float)barcode.BarcodeSpan;
                        }
                        // The box top is the y the text is drawn at, location.Y.
                        box.Y = location.Y;

                        box.Width = checkSize.Width;
                        box.Height = checkSize.Height;

                        if (barcode.GetIsbtStructure() == Isbt128DataStructure.DS001)
                        {
                            DrawText(checkCharacter, graphics, font, box.Location, SizeF.Empty,
                                barcode.GetForeColor(), barcode.GetShadow(), Alignment.BelowLeft, barcode.GetTextHint());

                            SizeF zeroSize = MeasureText("0", graphics, font, SizeF.Empty);

                            //numero consecutivo: caracteres 17 y 18, en vertical
                            string consecutive = barcode.ResultData.Substring(16, 2);
                            SizeF consecutiveSize = MeasureText(consecutive, graphics, font, SizeF.Empty);
                            RectangleF consecutiveRect = new RectangleF(location, consecutiveSize);
                            consecutiveRect.X = box.X - zeroSize.Width - consecutiveSize.Width;

                            using (StringFormat format = CreateStringFormat(Alignment.BelowCenter))
                            {
                                format.FormatFlags = StringFormatFlags.DirectionVertical;

                                float shift = (font.Size % 2) == 0 ? (1f / 96) : 0;
                                using (SolidBrush brush = new SolidBrush(barcode.GetForeColor()))
                                {
                                    consecutiveRect.Y += shift;
                                    graphics.DrawString(consecutive, font, brush, consecutiveRect, format);
                                }
                            }

                            //los 16 primeros caracteres
                            string prefix = barcode.ResultData.Substring(0, 16);
                            SizeF prefixSize = MeasureText(prefix, graphics, font, SizeF.Empty);
                            RectangleF prefixRect = new RectangleF(location, prefixSize);
                            // For Left alignments the 16-character prefix stays at location.
                            // Otherwise it goes left of the consecutive characters with another
                            // gap one "0" wide.
                            if (!alignment.ToString().EndsWith("Left"))
                            {
                                prefixRect.X = consecutiveRect.X - zeroSize.Width - prefixSize.Width;
                            }

                            using (StringFormat format = CreateStringFormat(Alignment.BelowLeft))
                            {
                                using (SolidBrush brush = new SolidBrush(barcode.GetForeColor()))
                                {
                                    graphics.DrawString(prefix, font, brush, prefixRect, format);
                                }
                            }
                        }

                        // The frame grows by the same amount on every side of the check character
                        // and is drawn with the thin pen created above.
                        float inflate = 0.0208333f;
                        box.Inflate(inflate, inflate);
                        graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                    }
                }
            }
        }
        catch
        {
        }
    }

    //calcular el StringFormat de un texto
    private StringFormat CreateStringFormat(Alignment alignment)
    {
        // Returns a new typographic, single-line, vertically centred format whose horizontal
        // alignment follows the alignment's suffix. Center is centred, Left and Justify are near,
        // and Right is far; values not listed keep the default near alignment. The caller disposes
        // it.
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

        format.FormatFlags = StringFormatFlags.NoWrap; //solo una unica linea
        format.Trimming = StringTrimming.Character;

        return format;
    }

    //imprimir bearerbar
    private void DrawBearerBar(Graphics graphics, ref BarcodeGenerator barcode, SizeF size)
    {
        // Draws nothing unless a style is set and the width is positive. The pen is centred on its
        // path, so every line is inset by half the thickness to keep the stroke inside the bar
        // area widened by BarcodeSpan on each side. Example: a thickness of 0.1 on a 2.0 by 1.0
        // area with a span of 0.1 gives a frame from (-0.05, 0.05), 2.1 by 0.9, whose stroke
        // covers -0.1 to 2.1 across and 0 to 1.0 down.
        if (barcode.GetBearerBar() != BearerBarStyle.None && barcode.GetBearerBarWidth() > 0)
        {
            double thickness = UnitConversion.ToInches(barcode.GetUnit(), barcode.GetBearerBarWidth());

            //centrarlo la mitad hacia adentro
            float half = (float)thickness / 2;

            using (Brush brush = CreateBarBrush(graphics, barcode))
            using (Pen pen = new Pen(brush, (float)thickness))
            {
                if (barcode.GetBearerBar() == BearerBarStyle.Frame)
                {
                    RectangleF frame = new RectangleF(half - (float)barcode.BarcodeSpan, half, (float)(size.Width + (barcode.BarcodeSpan * 2) - thickness), (float)(size.Height - thickness));
                    graphics.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                }
                else if (barcode.GetBearerBar() == BearerBarStyle.HorizontalRules)
                {
                    // The rules run along the top and bottom edges across the same widened span,
                    // each centred half a thickness inside.
                    graphics.DrawLine(pen, -(float)barcode.BarcodeSpan, half, (float)(size.Width + barcode.BarcodeSpan), half);
                    graphics.DrawLine(pen, -(float)barcode.BarcodeSpan, size.Height - half, (float)(size.Width + barcode.BarcodeSpan), size.Height - half);
                }
            }
        }
    }

    //marcas a izquierda y derecha del ITF14
    private void DrawItf14Marks(Graphics graphics, ref BarcodeGenerator barcode, SizeF size)
    {
        // Draws a left mark, a right mark or both, each made of two 0.8 mm bars joined by a
        // centred line, with millimetres turned into inches by dividing by 25.4. The line's length
        // is the mark value in tenths of a millimetre. Nothing is drawn when both values are 0.
        if (barcode.GetItfStartMark() != 0 || barcode.GetItfStopMark() != 0)
        {
            float margin = 3 / 25.4f;
            // With GetItfBearer true, every size, heights included, goes through
            // UnitConversion.RoundToGrid with the horizontal DPI.
            if (barcode.GetItfBearer())
                margin = (float)UnitConversion.RoundToGrid(margin, barcode.GetUnit(), graphics.DpiX);

            float barWidth = 0.8f / 25.4f;
            if (barcode.GetItfBearer())
                barWidth = (float)UnitConversion.RoundToGrid(barWidth, barcode.GetUnit(), graphics.DpiX);

            float barHeight = 10f / 25.4f;
            if (barcode.GetItfBearer())
                barHeight = (float)UnitConversion.RoundToGrid(barHeight, barcode.GetUnit(), graphics.DpiX);

            float lineHeight = 1 / 25.4f;
            if (barcode.GetItfBearer())
                lineHeight = (float)UnitConversion.RoundToGrid(lineHeight, barcode.GetUnit(), graphics.DpiX);

            if (barcode.GetItfStartMark() != 0)
            {
                // Example: a start mark value of 50 gives 5 mm, about 0.197 inch.
                float lineWidth = (int)barcode.GetItfStartMark() / 10f / 25.4f;
                if (barcode.GetItfBearer())
                    lineWidth = (float)UnitConversion.RoundToGrid(lineWidth, barcode.GetUnit(), graphics.DpiX);

                using (Brush brush = CreateBarBrush(graphics, barcode))
                {
                    //primera barra de 0.8mm
                    RectangleF mark = new RectangleF(margin - (float)barcode.BarcodeSpan, (size.Height - barHeight) / 2, barWidth, barHeight);
                    graphics.FillRectangle(brush, mark);

                    //linea central
                    mark = new RectangleF(margin + barWidth - (float)barcode.BarcodeSpan, (size.Height - lineHeight) / 2, lineWidth, lineHeight);
                    graphics.FillRectangle(brush, mark);

                    //segunda barra de 0.8mm
                    mark = new RectangleF(margin + barWidth + lineWidth - (float)barcode.BarcodeSpan, (size.Height - barHeight) / 2, barWidth, barHeight);
                    graphics.FillRectangle(brush, mark);
                }
            }

            //ahora el derecho
            if (barcode.GetItfStopMark() != 0)
            {
                float lineWidth = (int)barcode.GetItfStopMark() / 10f / 25.4f;
                if (barcode.GetItfBearer())
                    lineWidth = (float)UnitConversion.RoundToGrid(lineWidth, barcode.GetUnit(), graphics.DpiX);

                using (Brush brush = CreateBarBrush(graphics, barcode))
                {
                    // The right mark mirrors it, ending margin before size.Width plus BarcodeSpan.
                    RectangleF mark = new RectangleF(size.Width + (float)barcode.BarcodeSpan - margin - (barWidth * 2) - lineWidth, (size.Height - barHeight) / 2, barWidth, barHeight);
                    graphics.FillRectangle(brush, mark);

                    mark = new RectangleF(size.Width + (float)barcode.BarcodeSpan - margin - barWidth - lineWidth, (size.Height - lineHeight) / 2, lineWidth, lineHeight);
                    graphics.FillRectangle(brush, mark);

                    mark = new RectangleF(size.Width + (float)barcode.BarcodeSpan - margin - barWidth, (size.Height - barHeight) / 2, barWidth, barHeight);
                    graphics.FillRectangle(brush, mark);
                }
            }
        }
    }

    /// <summary>
    /// calcula la posicion de cada caracter dentro de una cadena
    /// </summary>
    private List<RectangleF> MeasureCharacterBounds(Graphics graphics, Font font, string text)
    {
        // Measures each character on its own as a one-character string, so each box ignores the
        // characters next to it. The list holds one entry per character of text, in order, and
        // DrawJustifiedText relies on that count to pair boxes with characters.
        using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
        {
            //para medir posicion izq, der, alto de cada caracter dentro de la cadena
            format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip;

            List<RectangleF> bounds = new List<RectangleF>();
            for (int index = 0; index < text.Length; index++)
            {
                // The range is (0, 1) every time because each measured string holds one character.
                format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, 1) });

                Region[] regions = graphics.MeasureCharacterRanges(text.Substring(index, 1), font, RectangleF.Empty, format);

                for (int i = 0; i < regions.Length; i++)
                    bounds.Add(regions[i].GetBounds(graphics));
            }
            return bounds;
        }
    }

    //circulos concentricos del centro de MaxiCode
    private void DrawMaxiCodeBullseye(Graphics graphics, ref BarcodeGenerator barcode, PointF location, SizeF size)
    {
        // The centre point comes from a fixed module width and row height in inches. side is a
        // quarter of the module width, half of it times sin 30 degrees, and rowGap is the row
        // height less two sides. With these constants, side is about 0.00866, rowGap about
        // 0.02284, centerY about 0.524 and centerX about 0.502.
        float moduleWidth = 0.03464567f;
        float rowHeight = 0.040157482f;

        float side = moduleWidth / 2 * (float)Math.Sin(Math.PI * 30 / 180.0);
        float rowGap = rowHeight - (2 * side);

        float centerY = 8.5f * rowHeight + 8 * rowGap;
        float centerX = 14.5f * moduleWidth;

        using (Brush brush = CreateBarBrush(graphics, barcode))
        {
            // The three circles share that centre. Each corner offset is half the circle's
            // diameter, and the inset pen keeps the stroke inside each circle's box.
            using (Pen pen = new Pen(brush, 0.026377954f))
            {
                pen.Alignment = PenAlignment.Inset;

                PointF corner = new PointF(location.X + centerX - 0.1523622f, location.Y + centerY - 0.1523622f);
                RectangleF ring = new RectangleF(corner, new SizeF(0.3047244f, 0.3047244f));
                graphics.DrawEllipse(pen, ring);

                corner.X = location.X + centerX - 0.0996063f;
                corner.Y = location.Y + centerY - 0.0996063f;
                ring = new RectangleF(corner, new SizeF(0.1992126f, 0.1992126f));
                graphics.DrawEllipse(pen, ring);

                corner.X = location.X + centerX - 0.046456695f;
                corner.Y = location.Y + centerY - 0.046456695f;
                ring = new RectangleF(corner, new SizeF(0.09291339f, 0.09291339f));
                graphics.DrawEllipse(pen, ring);
            }
        }
    }

    //imprimir un modulo hexagonal de MaxiCode
    private void DrawMaxiCodeHexagon(Graphics graphics, ref BarcodeGenerator barcode, RectangleF rect, Brush brush)
    {
        // Builds a hexagon from the top-left of the element's rectangle, moduleWidth wide and
        // rowGap plus two sides high, which equals rowHeight by construction. When GetShowLogo is
        // true, smaller fixed sizes and a small offset are used. The rectangle's own width and
        // height are not used.
        float moduleWidth = 0.03464567f;
        float rowHeight = 0.040157482f;

        float offsetX = 0;
        float offsetY = 0;

        if (barcode.GetShowLogo())
        {
            moduleWidth = 0.029515749f;
            rowHeight = 0.0328084f;
            offsetX = 0.0032795276f;
            offsetY = 0.0032808399f;
        }

        float side = moduleWidth / 2 * (float)Math.Sin(Math.PI * 30 / 180.0);
        float rowGap = rowHeight - (2 * side);

        PointF[] points = new PointF[6];

        points[0] = new PointF(rect.X + offsetX + moduleWidth / 2, rect.Y + offsetY);
        points[1] = new PointF(rect.X + offsetX + moduleWidth, rect.Y + offsetY + side);
        points[2] = new PointF(rect.X + offsetX + moduleWidth, rect.Y + offsetY + rowGap + side);
        points[3] = new PointF(rect.X + offsetX + moduleWidth / 2, rect.Y + offsetY + rowGap + 2 * side);
        points[4] = new PointF(rect.X + offsetX, rect.Y + offsetY + rowGap + side);
        points[5] = new PointF(rect.X + offsetX, rect.Y + offsetY + side);

        graphics.FillPolygon(brush, points);
    }

    //calcular el pincel de las barras: textura si existe imagen, si no color solido
    private Brush CreateBarBrush(Graphics graphics, BarcodeGenerator barcode)
    {
        // A non-empty GetAdditionalData is read as Base64 image bytes and tiled as a texture. The
        // 1/DPI transform makes one image pixel one DPI-th of a page unit, which is an inch inside
        // DrawBarcode. Otherwise a solid GetTextColor brush is returned. Bad Base64 throws
        // FormatException out of this method. The caller owns and disposes the brush.
        if (!string.IsNullOrEmpty(barcode.GetAdditionalData()))
        {
            TextureBrush texture = new TextureBrush(Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.GetAdditionalData()))), WrapMode.Tile);
            Matrix transform = new Matrix(1 / graphics.DpiX, 0, 0, 1 / graphics.DpiY, 0, 0);
            texture.Transform = transform;

            return texture;
        }
        else
        {
            return new SolidBrush(barcode.GetTextColor());
        }
    }

    //imprimir el logo centrado en el codigo
    private void DrawLogo(Graphics graphics, BarcodeGenerator barcode, SizeF size)
    {
        // The logo width is GetLogoWidth percent of the bar width, and its height keeps the
        // image's aspect ratio, taking the image at 96 pixels per inch. Example: a 2.0 inch area
        // at 20 percent gives 0.4 inch; a 200 by 100 pixel image is 2.083 inch wide, so the ratio
        // is 0.192 and the height 0.2.
        using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(barcode.GetSecondaryData()))))
        {
            float newWidth = size.Width * barcode.GetLogoWidth() / 100f;
            float ratio = newWidth / (image.Width / 96f);
            float newHeight = image.Height / 96f * ratio;

            ColorMatrix matrix = new ColorMatrix();
            // A value of 100 leaves the image's alpha unchanged, and 50 halves it.
            matrix.Matrix33 = barcode.GetLogoHeight() / 100f; // opacidad
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // The translation centres the logo on the bar area and is undone right after drawing,
            // so the bars drawn next keep their origin.
            graphics.TranslateTransform((size.Width - newWidth) / 2, (size.Height - newHeight) / 2);

            graphics.DrawImage(image, new Rectangle(0, 0, (int)(newWidth * 96) + 2, (int)(newHeight * 96)), 0, 0, image.Width, image.Height, GraphicsUnit.Inch, attributes);

            graphics.TranslateTransform(-((size.Width - newWidth) / 2), -((size.Height - newHeight) / 2));
        }
    }

    //SwissQR: dibuja la cruz suiza en el centro del QR
    private void DrawSwissCross(Graphics graphics, SizeF size, Color backColor, Color crossBackColor)
    {
        // Draws a 7 mm square centred on the area: a frame in backColor, or white when backColor
        // is fully transparent, then an inner square inset 0.02 inch in crossBackColor, then two
        // frame-coloured bars crossing inside it. A zero or negative size draws nothing. Example:
        // a 2.0 inch area gives a 0.2756 inch square at 0.8622.
        if (size.Width > 0 && size.Height > 0)
        {
            Color frameColor = (backColor.A == 0) ? Color.White : backColor;
            float side, left, top;

            side = 7 / 25.4f;
            left = (size.Width - side) / 2;
            top = (size.Height - side) / 2;

            using (SolidBrush brush = new SolidBrush(frameColor))
            {
                using (SolidBrush crossBrush = new SolidBrush(crossBackColor))
                {
                    graphics.FillRectangle(brush, left, top, side, side);
                    // The cross bars are placed by fixed inch offsets from the square's corner.
                    graphics.FillRectangle(crossBrush, left + 0.02f, top + 0.02f, side - 0.04f, side - 0.04f);
                    graphics.FillRectangle(brush, left + 0.113333f, top + 0.0566667f, 0.05f, 0.153333f);
                    graphics.FillRectangle(brush, left + 0.06f, top + 0.11f, 0.1566667f, 0.0466667f);
                }
            }
        }
    }

    //DIN SPEC: marca triangular en la esquina inferior derecha
    private void DrawDinSpecCorner(Graphics graphics, ref BarcodeGenerator barcode, Brush brush)
    {
        // Uses the first element's height as the module size, so at least one element is required,
        // which DrawBarcode's outer check provides. It fills a right triangle whose right angle
        // sits one module in from the bottom-right corner, with legs six modules long. Example:
        // 0.02 modules in a 1.0 square give (0.86, 0.98), (0.98, 0.98) and (0.98, 0.86).
        double moduleHeight = barcode.GetRenderOptions().GetElements()[0].Height;

        Point2D size = barcode.GetRenderOptions().ComputeBounds();

        PointF[] points = new PointF[3];

        points[0] = new PointF((float)(size.GetX() - (moduleHeight * 7)), (float)(size.GetY() - moduleHeight));
        points[1] = new PointF((float)(size.GetX() - moduleHeight), (float)(size.GetY() - moduleHeight));
        points[2] = new PointF((float)(size.GetX() - moduleHeight), (float)(size.GetY() - (moduleHeight * 7)));

        graphics.FillPolygon(brush, points);
    }

    //rectangulo redondeado a partir de un RectangleF
    internal static GraphicsPath CreateRoundedRectPath(RectangleF rect, float radius)
    {
        // A radius of zero or less gives a plain rectangle. A radius of at least half the shorter
        // side gives a capsule: horizontal when wider, vertical when taller, or a circle when
        // square. Any other radius gives four corner arcs of diameter twice the radius, clockwise
        // from the top-left. Example: a 1.0 by 0.4 rectangle with radius 0.3 becomes a capsule
        // with end arcs 0.4 across.
        if (radius <= 0)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            path.CloseFigure();
            return path;
        }
        else if (radius >= (Math.Min(rect.Width, rect.Height) / 2))
        {
            // con radio igual a la mitad del lado menor se obtiene una capsula
            GraphicsPath capsule = new GraphicsPath();
            try
            {
                if (rect.Width > rect.Height)
                {
                    // capsula horizontal
                    float arcWidth = rect.Height;
                    SizeF arcSize = new SizeF(arcWidth, arcWidth);

                    RectangleF arcRect = new RectangleF(rect.Location, arcSize);
                    // The left end sweeps 180 degrees from 90 and the right end from 270, so the
                    // two half circles and the joining lines trace the outline without crossing.
                    capsule.AddArc(arcRect, 90, 180);
                    arcRect.X = rect.Right - arcWidth;
                    capsule.AddArc(arcRect, 270, 180);
                }
                else if (rect.Width < rect.Height)
                {
                    // capsula vertical
                    float arcWidth = rect.Width;
                    SizeF arcSize = new SizeF(arcWidth, arcWidth);

                    RectangleF arcRect = new RectangleF(rect.Location, arcSize);
                    capsule.AddArc(arcRect, 180, 180);
                    arcRect.Y = rect.Bottom - arcWidth;
                    capsule.AddArc(arcRect, 0, 180);
                }
                else
                {
                    // circulo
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
        else
        {
            // Example: a 1.0 square with radius 0.2 uses 0.4 corner boxes at (0, 0), (0.6, 0),
            // (0.6, 0.6) and (0, 0.6).
            float diameter = radius * 2;
            SizeF cornerSize = new SizeF(diameter, diameter);
            RectangleF corner = new RectangleF(rect.Location, cornerSize);

            GraphicsPath rounded = new GraphicsPath();
            rounded.AddArc(corner, 180, 90);
            corner.X = rect.Right - diameter;
            rounded.AddArc(corner, 270, 90);
            corner.Y = rect.Bottom - diameter;
            rounded.AddArc(corner, 0, 90);
            corner.X = rect.Left;
            rounded.AddArc(corner, 90, 90);
            rounded.CloseFigure();
            return rounded;
        }
    }

    //agrupar las barras contiguas en rectangulos mayores
    //direction 1: agrupar verticalmente, 2: agrupar horizontalmente
    private List<BoundingBox> GroupBars(List<BoundingBox> bars, byte direction)
    {
        // Each element becomes a DecimalMargins and is compared with the merged list built so far.
        // It joins the first entry it continues, or else starts a new entry, and the result is
        // converted back with ToRawMargins. For direction 1, left and right must match and the
        // entry's top plus bottom must equal the element's top, and the bottoms are then added;
        // direction 2 does the same along the other axis. Example: (2,0,1,3) and (2,3,1,2) as
        // left, top, right, bottom merge into (2,0,1,5).
        List<DecimalMargins> source = new List<DecimalMargins>();

        foreach (BoundingBox bar in bars)
        {
            source.Add(DecimalMargins.FromRawMargins(bar));
        }

        List<DecimalMargins> merged = new List<DecimalMargins>();
        bool found;

        int count = source.Count;
        for (int i = 0; i < count; i++)
        {
            DecimalMargins current = source[i];
            found = false;

            int mergedCount = merged.Count;
            for (int j = 0; j < mergedCount; j++)
            {
                DecimalMargins existing = merged[j];
                // An element only joins an entry that ends where the element starts, so the result
                // depends on input order. A direction other than 1 or 2 merges nothing and returns
                // the elements converted there and back.
                if (direction == 1)
                {
                    if (current.GetLeftMargin() == existing.GetLeftMargin() && current.GetRightMargin() == existing.GetRightMargin() && (existing.GetTopMargin() + existing.GetBottomMargin()) == current.GetTopMargin())
                    {
                        merged[j] = new DecimalMargins(existing.GetLeftMargin(), existing.GetTopMargin(), existing.GetRightMargin(), existing.GetBottomMargin() + current.GetBottomMargin());
                        found = true;
                        break;
                    }
                }
                else if (direction == 2)
                {
                    if (current.GetTopMargin() == existing.GetTopMargin() && current.GetBottomMargin() == existing.GetBottomMargin() && (existing.GetLeftMargin() + existing.GetRightMargin()) == current.GetLeftMargin())
                    {
                        merged[j] = new DecimalMargins(existing.GetLeftMargin(), existing.GetTopMargin(), existing.GetRightMargin() + current.GetRightMargin(), existing.GetBottomMargin());
                        found = true;
                        break;
                    }
                }
            }

            if (!found)
            {
                merged.Add(new DecimalMargins(current.GetLeftMargin(), current.GetTopMargin(), current.GetRightMargin(), current.GetBottomMargin()));
            }
        }

        List<BoundingBox> result = new List<BoundingBox>();
        foreach (DecimalMargins item in merged)
        {
            result.Add(DecimalMargins.ToRawMargins(item));
        }

        return result;
    }
}
