/*
 * Renders a label with SkiaSharp to SVG, PDF, TIFF, PCX, PNG or JPEG output. RenderLabelImage
 * draws a single label, and RenderLabelPages draws one label per data row, either one per page or
 * several per page (LabelsPerRow or a sheet of labels). The RenderConvertedLabel methods, and
 * RenderLabelImage when text overflows, prepare a label through LabelPrinter and pass it to
 * RenderLabelPages. Both paths clone the label, shift items by the margin and size a rotated
 * canvas from the print orientation and Dpi. They then call ApplyExpressions before
 * DrawLabelItems, which places each item, can replay it from a picture cache, and reports render
 * errors through HandleItemLoadingError. PDF metadata comes from thread-static fields that
 * CreatePdfMetadata reads, so they must be set on the thread that renders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Neodynamic.SDK.Printing;
using SkiaSharp;

/// <summary>
/// Static rendering entry points; the only state is the thread-static PDF metadata settings below.
/// </summary>
internal sealed class LabelRenderer
{
    /// <summary>
    /// Per-thread PDF author. [ThreadStatic] gives each thread its own copy, so a value set on one
    /// thread is null on another, and CreatePdfMetadata then uses the fallback in
    /// DocumentAuthorHelper. The other metadata fields follow the same rule.
    /// </summary>
    [ThreadStatic]
    internal static string Author;

    [ThreadStatic]
    internal static string Creator;

    [ThreadStatic]
    internal static string Producer;

    [ThreadStatic]
    internal static string Title;

    [ThreadStatic]
    internal static string Subject;

    /// <summary>
    /// Per-thread raster DPI for PDF output. Null means DocumentRasterDpiHelper supplies 100. It
    /// takes effect only when the metadata type exposes a RasterDpi property (see
    /// CreatePdfMetadata).
    /// </summary>
    [ThreadStatic]
    internal static int? RasterDpi;

    //helpers
    private static string DocumentAuthorHelper => LabelRenderer.Author ?? ResourceStrings2.GetString(1461138282);
    /// <summary>
    /// Creator and Producer fall back to the same resource string id, while Author uses a different
    /// one; Title and Subject fall back to an empty string.
    /// </summary>
    private static string DocumentCreatorHelper => LabelRenderer.Creator ?? ResourceStrings2.GetString(1461138260);
    private static string DocumentProducerHelper => LabelRenderer.Producer ?? ResourceStrings2.GetString(1461138260);
    private static string DocumentTitleHelper => LabelRenderer.Title ?? String.Empty;
    private static string DocumentSubjectHelper => LabelRenderer.Subject ?? String.Empty;
    private static int DocumentRasterDpiHelper => LabelRenderer.RasterDpi ?? 100;

    /// <summary>
    /// Builds the metadata passed to every SKDocument.CreatePdf call in this class, stamping
    /// Creation with the local time at the moment of the call.
    /// </summary>
    internal static SKDocumentPdfMetadata CreatePdfMetadata()
    {
        var res = new SKDocumentPdfMetadata
        {
            Author = DocumentAuthorHelper,
            Creation = DateTime.Now,
            Creator = DocumentCreatorHelper,
            Producer = DocumentProducerHelper,
            Title = DocumentTitleHelper,
            Subject = DocumentSubjectHelper
        };

        //By default is set to 100 DPI
        PropertyInfo propRasterDpi = res.GetType().GetProperty("RasterDpi");
        // RasterDpi is found by reflection, so the code still runs against a metadata type that
        // lacks the property; in that case the step is skipped. SKDocumentPdfMetadata is a struct,
        // so calling SetValue on res directly would change a boxed copy that is then lost. Boxing
        // into oRes, setting the value there and unboxing back keeps the new value.
        if (propRasterDpi != null)
        {
            object oRes = res;
            propRasterDpi.SetValue(oRes, DocumentRasterDpiHelper);
            res = (SKDocumentPdfMetadata)oRes;
        }

        return res;
    }

    /// <summary>
    /// Renders one label, without looping over a data source, to output, or to a file when fileName
    /// is set. The output form is chosen in this order: SVG when ImageFormat is Svg, then vector
    /// PDF, then a raster bitmap. The bitmap becomes a one-page PDF, a TIFF entry in a zip package,
    /// PCX, or a PNG/JPEG encoding. Labels with overflow-split text go to RenderLabelPages instead,
    /// because they expand into several labels.
    /// </summary>
    internal static void RenderLabelImage(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        // With neither a stream nor a file name there is nowhere to write, so the call returns
        // without rendering.
        if (output == null && String.IsNullOrEmpty(fileName)) return;

        // ExpandOverflowSplit turns the label into one that RenderLabelPages draws as several
        // pages, and the single-label path below is skipped entirely.
        if (LabelItemHelper.HasOverflowSplitText(ref lbl))
        {
            RenderLabelPages(pj, LabelPrinter.ExpandOverflowSplit(lbl, pj), output, fileName, imageSettings, multipagePDF, multiPageTIFF, vectorPDF);
            return;
        }

        //Render label
        SKCanvas skCanvas = null;
        SKWStream stream = null;
        SKDynamicMemoryWStream svgStream = null;
        SKBitmap bitmap = null;
        try
        {
            // The margin shift, repeater expansion, expression setup and unit conversion are all
            // applied to this clone, not to lbl.
            var lblClone = lbl.Clone();

            // Margins are folded into item positions: each item moves right by Margin.Left and
            // down by Margin.Top. For example, an item at X=0.5 with a left margin of 0.1 is drawn
            // at 0.6. The shift runs only when at least one margin is positive.
            if (lblClone.Margin.Left > 0 || lblClone.Margin.Top > 0)
            {
                foreach (var i in lblClone.Items)
                {
                    i.X += lblClone.Margin.Left;
                    i.Y += lblClone.Margin.Top;
                }
            }

            // Expands repeaters one at a time, using each RepeaterItem's own Count. The loop ends
            // only once HasRepeaterItems reports none, so it relies on ExpandRepeaterItem
            // replacing the repeater it expands.
            while (lblClone.HasRepeaterItems())
            {
                int repItemIndex = lblClone.GetNextRepeaterIndex();
                lblClone.ExpandRepeaterItem(repItemIndex, ((RepeaterItem)lblClone.Items[repItemIndex]).Count);
            }

            // A single image has no data rows, so the engine sees totalLabels and labelNumber as
            // 1, plus the label's own size. The engine is created on pj only when none is set yet,
            // and it stays on pj afterwards.
            if (lblClone.HasExpressionItems())
            {
                //First create the Expression Engine
                if (pj.ExpressionEngine == null)
                    pj.ExpressionEngine = Neodynamic.SDK.Printing.ExpressionBuilder.DefaultExpressionEngine;

                pj.ExpressionEngine.SetCustomVariable("totalLabels", 1, typeof(int));
                pj.ExpressionEngine.SetCustomVariable("labelNumber", 1, typeof(int));
                pj.ExpressionEngine.SetCustomVariable("labelWidth", lblClone.Width, typeof(double));
                pj.ExpressionEngine.SetCustomVariable("labelHeight", lblClone.Height, typeof(double));
            }

            // Decided from the original lbl, not the clone. When true, SVG output gets only its
            // background, and raster and PDF output get WatermarkRenderer's drawing on top of the
            // items.
            bool isWatermarkRequired = SymbolShapeBuilder.VerifyKeyForMode(lbl.hiz());

            // Converting dots to inches first means that the Width, Height and item positions used
            // below are all in the converted unit.
            if (lblClone.UnitType == UnitType.DotsPerInch)
                lblClone.ConvertDotsToInches();

            // Each item is marked as rendering to an image and takes its anti-alias setting from
            // imageSettings.
            foreach (var i in lblClone.Items)
            {
                i.ImageAntiAlias = imageSettings.AntiAlias;
                i.RenderingToImage = true;
            }

            // Factor from 96 pixels per inch to the label's Dpi; for example, a 192 Dpi label
            // gives 2.
            double dpi = lblClone.Dpi;
            double scaleFactor = dpi / 96;

            // Label size in pixels, multiplied by ScaleX or ScaleY before conversion; a zero or
            // negative result is rejected just below with an ArgumentException.
            double imgWidth = UnitConversion.UnitToPixel(lblClone.Width * imageSettings.ScaleX, lblClone.UnitType);
            double imgHeight = UnitConversion.UnitToPixel(lblClone.Height * imageSettings.ScaleY, lblClone.UnitType);

            if (imgWidth <= 0)
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("imageWidthZero_Error"));

            if (imgHeight <= 0)
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("imageHeightZero_Error"));

            float bitmapRotAngle = 0;

            // Portrait, or any orientation not listed here, leaves the angle at 0.
            if (pj.PrintOrientation == PrintOrientation.Landscape90)
                bitmapRotAngle = 90;
            else if (pj.PrintOrientation == PrintOrientation.Portrait180)
                bitmapRotAngle = 180;
            else if (pj.PrintOrientation == PrintOrientation.Landscape270)
                bitmapRotAngle = 270;

            // Builds a matrix that scales by scaleFactor and then rotates, and maps the page
            // rectangle through it to get the rotated output bounds. Example: 400x200 px at 192
            // Dpi scales to 800x400. Rotating 90 degrees turns (x,y) into (-y,x), so the rectangle
            // runs from x -400 to 0 and y 0 to 800. That gives a 400x800 image whose Left is -400.
            SKMatrix rotCanvasMatrix = SKMatrix.CreateIdentity();
            SKMatrix.Concat(ref rotCanvasMatrix
                                , SKMatrix.CreateRotationDegrees(bitmapRotAngle, 0, 0)
                                , SKMatrix.CreateScale((float)scaleFactor, (float)scaleFactor));
            SKRect rotImgSizeRect = rotCanvasMatrix.MapRect(new SKRect(0, 0, (float)imgWidth, (float)imgHeight));

            // Sizes are rounded half away from zero, so 812.5 becomes 813.
            int imgWidthInPixels = (int)Math.Round(rotImgSizeRect.Width, 0, MidpointRounding.AwayFromZero);
            int imgHeightInPixels = (int)Math.Round(rotImgSizeRect.Height, 0, MidpointRounding.AwayFromZero);

            // SVG path: draws vector output into an in-memory stream, writes the bytes out, and
            // returns before any bitmap or PDF work.
            if (imageSettings.ImageFormat == ImageFormat.Svg)
            {
                svgStream = new SKDynamicMemoryWStream();
                skCanvas = SKSvgCanvas.Create(new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels), svgStream);

                // ScaleX and ScaleY are applied to the canvas here in addition to the canvas size
                // computed above.
                if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                    skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);

                if (imageSettings.TransparentBackground)
                    RectPainter.DrawFilledRect(skCanvas, SKColors.Transparent, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                else
                    RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));

                // When the watermark condition holds, SVG output keeps only the filled background.
                // Otherwise the canvas is shifted by minus the rotated rectangle's origin and then
                // rotated, which brings the rotated label back into the positive canvas area. In
                // the 90 degree example above, the shift is +400 in x.
                if (!isWatermarkRequired)
                {
                    skCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                    skCanvas.RotateDegrees(bitmapRotAngle, 0, 0);
                    ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                    DrawLabelItems(ref lblClone, skCanvas, 0, 0, true, pj, null);
                }

                //dispose SKSvgCanvas for getting data and complete/commit it
                skCanvas.Dispose();

                //embedd SVG content in a byte array
                var imgBuffer = svgStream.CopyToData().ToArray();

                // An empty fileName sends the bytes to the caller's stream; otherwise the file is
                // created, or overwritten if it exists.
                if (String.IsNullOrEmpty(fileName))
                {
                    output.Write(imgBuffer, 0, imgBuffer.Length);
                }
                else
                {
                    using (var fileStr2 = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        fileStr2.Write(imgBuffer, 0, imgBuffer.Length);
                    }
                }
                return;
            }

            // Vector PDF: items are drawn directly onto a PDF page instead of a bitmap, and the
            // method returns once the document is closed.
            if (vectorPDF)
            {
                if (output != null)
                {
                    stream = new SKManagedWStream(output);
                }
                else
                {
                    stream = new SKFileWStream(fileName);
                }

                using (var pdf = SKDocument.CreatePdf(stream, CreatePdfMetadata()))
                {
                    // PDF pages are sized in points, 72 per inch: pixels divided by Dpi give
                    // inches, and inches times 72 give points. For a 203 Dpi label, 812 pixels are
                    // 4 inches, which is 288 points.
                    imgWidthInPixels = MathExtensions.RoundToPositiveInt(imgWidthInPixels / lblClone.Dpi * 72d); //transform pixels into points
                    imgHeightInPixels = MathExtensions.RoundToPositiveInt(imgHeightInPixels / lblClone.Dpi * 72d);

                    using (var pdfCanvas = pdf.BeginPage(imgWidthInPixels, imgHeightInPixels)) //create a new page in the PDF file
                    {
                        RectPainter.DrawFilledRect(pdfCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        // Scaling by 72/Dpi lets items keep drawing in label pixels while landing
                        // on the point-sized page. It comes after the white fill, which is drawn
                        // in points.
                        pdfCanvas.Scale(72f / (float)lblClone.Dpi);
                        pdfCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                        pdfCanvas.RotateDegrees(bitmapRotAngle, 0, 0);

                        ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                        DrawLabelItems(ref lblClone, pdfCanvas, 0, 0, false, pj, null);

                        // The matrix is reset so the watermark is drawn in page points, without
                        // the rotation and scale used for the items.
                        pdfCanvas.ResetMatrix();
                        if (isWatermarkRequired)
                            WatermarkRenderer.DrawWatermark(pdfCanvas, imgWidthInPixels, imgHeightInPixels);

                        pdf.EndPage();
                    }
                    pdf.Close();
                }
                return;
            }

            // Raster path: the bitmap is first cleared to transparent, and the background
            // rectangle then decides what shows through.
            bitmap = new SKBitmap(imgWidthInPixels, imgHeightInPixels, false);
            bitmap.Erase(SKColors.Transparent);
            skCanvas = new SKCanvas(bitmap);

            if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);

            // Transparency is kept only for PNG. Any other raster format with
            // TransparentBackground gets white, and so does every raster format without it.
            if (imageSettings.TransparentBackground)
            {
                if (imageSettings.ImageFormat == ImageFormat.Png)
                    RectPainter.DrawFilledRect(skCanvas, SKColors.Transparent, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                else
                    RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
            }
            else
            {
                RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
            }

            skCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
            skCanvas.RotateDegrees(bitmapRotAngle, 0, 0);

            // Expressions are evaluated after the canvas transform is set and before drawing, so
            // evaluated text, codes and image sources are in place when DrawLabelItems runs.
            ApplyExpressions(ref lblClone, pj.ExpressionEngine);

            // render label
            DrawLabelItems(ref lblClone, skCanvas, 0, 0, false, pj, null);

            // The watermark is drawn after the items, so it sits on top of them.
            if (isWatermarkRequired)
                WatermarkRenderer.DrawWatermark(skCanvas, imgWidthInPixels, imgHeightInPixels);

            // Raster PDF: the finished bitmap is embedded as a single page whose size in points is
            // derived from the bitmap's pixel size.
            if (multipagePDF)
            {
                if (output != null)
                {
                    stream = new SKManagedWStream(output);
                }
                else
                {
                    stream = new SKFileWStream(fileName);
                }

                using (var pdf = SKDocument.CreatePdf(stream, CreatePdfMetadata()))
                {
                    //DPI: convert from current dpi to Printer Resolution (by default 72 dpi )
                    imgWidthInPixels = MathExtensions.RoundToPositiveInt(bitmap.Width / lblClone.Dpi * 72d); //transform pixels into points
                    imgHeightInPixels = MathExtensions.RoundToPositiveInt(bitmap.Height / lblClone.Dpi * 72d);

                    using (var pdfCanvas = pdf.BeginPage(imgWidthInPixels, imgHeightInPixels)) //create a new page in the PDF file
                    {
                        RectPainter.DrawFilledRect(pdfCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));

                        // Scaling by 72/Dpi makes the full-resolution bitmap fill the point-sized
                        // page exactly.
                        pdfCanvas.Scale(72f / (float)lblClone.Dpi);

                        //print label into PDF file
                        pdfCanvas.DrawBitmap(bitmap, 0, 0);

                        pdf.EndPage();
                    }
                    pdf.Close();
                }
                return;
            }

            // Multi-page TIFF: the bitmap is encoded as one TIFF and stored as the single entry of
            // a zip package written to output. The entry name is built from resource strings and
            // the TIFF width and height. fileName is not used on this path.
            if (multiPageTIFF)
            {
                byte[] tiffBuffer = BitmapEncoder.ToTiff(ref bitmap, out int tiffWidth, out int tiffHeight);
                using (var package = new ZipPackageWriter(output))
                {
                    package.AddEntry(ResourceStrings2.GetString(1460766836) + tiffWidth.ToString() + ResourceStrings2.GetString(1461138178) + tiffHeight.ToString() + ResourceStrings2.GetString(1460766972), tiffBuffer);
                }
                return;
            }

            byte[] imgBuffer1 = null;

            // PCX: with a thumbnail size, the bitmap is shrunk and saved at 96 dpi; without one,
            // the full bitmap is saved at the label Dpi.
            if (imageSettings.ImageFormat == ImageFormat.Pcx)
            {
                if (imageSettings.ThumbnailSize > 0)
                {
                    SKBitmap thumbBitmap = BitmapEncoder.CreateThumbnail(ref bitmap, imageSettings.ThumbnailSize);
                    imgBuffer1 = BitmapEncoder.ToPcx(ref thumbBitmap, 96);
                    thumbBitmap.Dispose();
                }
                else
                {
                    imgBuffer1 = BitmapEncoder.ToPcx(ref bitmap, dpi);
                }
            }
            else
            {
                // Thumbnails are encoded at quality 100, ignoring JpegQualityLevel, and carry no
                // DPI metadata.
                if (imageSettings.ThumbnailSize > 0)
                {
                    using (var thumbBitmap = BitmapEncoder.CreateThumbnail(ref bitmap, imageSettings.ThumbnailSize))
                    using (var skImage = SKImage.FromBitmap(thumbBitmap))
                    {
                        int imgQualLevel = 100;
                        SKEncodedImageFormat encodedImgFmt = SKEncodedImageFormat.Png;

                        if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                        {
                            encodedImgFmt = SKEncodedImageFormat.Jpeg;
                        }

                        using (var skEncodedData = skImage.Encode(encodedImgFmt, imgQualLevel))
                        {
                            imgBuffer1 = skEncodedData.ToArray();
                        }
                    }

                    //note: don't need to include dpi metada cause thumb image is not printed
                }
                else
                {
                    // Any ImageFormat other than Jpeg that reaches this point is encoded as PNG;
                    // JpegQualityLevel applies only to JPEG.
                    using (var skImage = SKImage.FromBitmap(bitmap))
                    {
                        int imgQualLevel = 100;
                        SKEncodedImageFormat encodedImgFmt = SKEncodedImageFormat.Png;

                        if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                        {
                            encodedImgFmt = SKEncodedImageFormat.Jpeg;
                            imgQualLevel = imageSettings.JpegQualityLevel;
                        }

                        using (var skEncodedData = skImage.Encode(encodedImgFmt, imgQualLevel))
                        {
                            imgBuffer1 = skEncodedData.ToArray();
                        }

                        //if DPI is distinct to 96 then include DPI metadata
                        if (dpi != 96)
                        {
                            // JPEG always has a non-96 DPI written into its buffer; PNG gets it
                            // only when PngIncludeDpiMetadata is set.
                            if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                            {
                                BitmapEncoder.SetJpegDpi(ref imgBuffer1, (float)dpi);
                            }
                            else if (imageSettings.ImageFormat == ImageFormat.Png && imageSettings.PngIncludeDpiMetadata)
                            {
                                imgBuffer1 = BitmapEncoder.AddPngDpi(ref imgBuffer1, (float)dpi);
                            }
                        }
                    }
                }
            }

            // Nothing is written when no encoder produced a buffer. Otherwise the bytes go to the
            // stream when fileName is empty, and to a created or overwritten file when it is set.
            if (imgBuffer1 != null)
            {
                if (String.IsNullOrEmpty(fileName))
                {
                    output.Write(imgBuffer1, 0, imgBuffer1.Length);
                }
                else
                {
                    using FileStream fileStr1 = new(fileName, FileMode.Create, FileAccess.ReadWrite);
                    fileStr1.Write(imgBuffer1, 0, imgBuffer1.Length);
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Runs on every exit, including the early returns of the SVG, PDF and TIFF paths. The
            // PDF document is already disposed by its using block before stream is disposed here.
            skCanvas?.Dispose();
            bitmap?.Dispose();
            svgStream?.Dispose();
            stream?.Dispose();
        }
    }

    /// <summary>
    /// Copies variant: BuildCopiesTable produces the label to render, overflow-split text is
    /// expanded if present, and RenderLabelPages does the rendering with every output option passed
    /// through unchanged.
    /// </summary>
    internal static void RenderConvertedLabelA(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        Neodynamic.SDK.Printing.ThermalLabel convertedLabel = LabelPrinter.BuildCopiesTable(lbl, pj);
        if (LabelItemHelper.HasOverflowSplitText(ref convertedLabel))
            convertedLabel = LabelPrinter.ExpandOverflowSplit(convertedLabel, pj);
        RenderLabelPages(pj, convertedLabel, output, fileName, imageSettings, multipagePDF, multiPageTIFF, vectorPDF);
    }

    /// <summary>
    /// Same pipeline as RenderConvertedLabelA, with the label built by
    /// LabelPrinter.BuildCounterTable.
    /// </summary>
    internal static void RenderConvertedLabelB(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        Neodynamic.SDK.Printing.ThermalLabel convertedLabel = LabelPrinter.BuildCounterTable(lbl, pj);
        if (LabelItemHelper.HasOverflowSplitText(ref convertedLabel))
            convertedLabel = LabelPrinter.ExpandOverflowSplit(convertedLabel, pj);
        RenderLabelPages(pj, convertedLabel, output, fileName, imageSettings, multipagePDF, multiPageTIFF, vectorPDF);
    }

    /// <summary>
    /// Same pipeline as RenderConvertedLabelA, with the label built by LabelPrinter.BuildMaskTable.
    /// </summary>
    internal static void RenderConvertedLabelC(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        Neodynamic.SDK.Printing.ThermalLabel convertedLabel = LabelPrinter.BuildMaskTable(lbl, pj);
        if (LabelItemHelper.HasOverflowSplitText(ref convertedLabel))
            convertedLabel = LabelPrinter.ExpandOverflowSplit(convertedLabel, pj);
        RenderLabelPages(pj, convertedLabel, output, fileName, imageSettings, multipagePDF, multiPageTIFF, vectorPDF);
    }

    /// <summary>
    /// Same pipeline as RenderConvertedLabelA, with the label built by
    /// LabelPrinter.BuildCounterFields.
    /// </summary>
    internal static void RenderConvertedLabelD(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        Neodynamic.SDK.Printing.ThermalLabel convertedLabel = LabelPrinter.BuildCounterFields(lbl, pj);
        if (LabelItemHelper.HasOverflowSplitText(ref convertedLabel))
            convertedLabel = LabelPrinter.ExpandOverflowSplit(convertedLabel, pj);
        RenderLabelPages(pj, convertedLabel, output, fileName, imageSettings, multipagePDF, multiPageTIFF, vectorPDF);
    }

    /// <summary>
    /// Renders a data-bound label: one label per row of the table built from DataSource, placed one
    /// per page or several per page (LabelsPerRow or a sheet). A page is emitted when its last slot
    /// fills or the last row is drawn. It then becomes PDF pages (vector or raster), a TIFF or
    /// image entry in a zip package on output, or numbered files derived from fileName. Each
    /// emitted page is written Replicates times, and pj.NotifyLabelPrinted can cancel the job after
    /// any page.
    /// </summary>
    internal static void RenderLabelPages(PrintJob pj, Neodynamic.SDK.Printing.ThermalLabel lbl, Stream output, string fileName,
        ImageSettings imageSettings, bool multipagePDF, bool multiPageTIFF, bool vectorPDF)
    {
        // Same early exit as in RenderLabelImage: without a stream or a file name nothing is
        // rendered.
        if (output == null && String.IsNullOrEmpty(fileName))
            return;

        SKWStream stream = null;
        SKDocument pdf = null;
        SKDynamicMemoryWStream svgStream = null;
        SKBitmap bitmap = null;
        SKCanvas skCanvas = null;
        // The zip package exists only when a stream is given. It collects one entry per page and
        // replicate, and is disposed last in finally.
        ZipPackageWriter package = output == null ? null : new ZipPackageWriter(output);
        // Vector PDF pages are first recorded into an SKPicture, so one recording can be replayed
        // for every replicate page.
        SKPictureRecorder skPictureRecorder = vectorPDF ? new SKPictureRecorder() : null;
        SKCanvas currSkCanvas = null;
        try
        {
            // Without a data source there are no rows to render; finally still disposes the
            // package.
            if (lbl.DataSource == null)
                return;

            Neodynamic.SDK.Printing.ThermalLabel lblClone = lbl.Clone();

            // Item picture cache shared by every label drawn in this call, built with the argument
            // 500. It is null when pj is null or RenderCacheEnabled is off, and DrawLabelItems
            // then draws items directly.
            ItemCache renderCacheManager = pj == null || !pj.RenderCacheEnabled ? null : new ItemCache(500);

            // Same margin shift as in RenderLabelImage, applied once to the clone before any row
            // is bound.
            if (lblClone.Margin.Left > 0 || lblClone.Margin.Top > 0)
            {
                foreach (var i in lblClone.Items)
                {
                    i.X += lblClone.Margin.Left;
                    i.Y += lblClone.Margin.Top;
                }
            }

            if (lblClone.UnitType == UnitType.DotsPerInch)
                lblClone.ConvertDotsToInches();

            DataTable dt = null;
            // Data repeaters take their count from each row's data, while plain repeaters use
            // their own Count. Either kind means the items must be restored from a template before
            // each row.
            bool hasRepeaterItems = lblClone.HasDataRepeaterItems();
            bool hasItemsWithPositions = lblClone.HasRepeaterItems();

            List<Item> ItemsToRenderWithPositions = null;
            if (hasRepeaterItems || hasItemsWithPositions)
            {
                // Copies of the unexpanded items, cloned before any expansion so that every row
                // starts from the same layout. They also receive the image settings here.
                ItemsToRenderWithPositions = lblClone.Items.Select(item => item.Clone()).ToList();
                dt = DataTableConverter.ToDataTable(lblClone.DataSource, lblClone.DataMember);
                foreach (var i in ItemsToRenderWithPositions)
                {
                    i.ImageAntiAlias = imageSettings.AntiAlias;
                    i.RenderingToImage = true;
                }
            }
            else
            {
                // Without repeaters, the table is built by ToDataTableByName instead of
                // ToDataTable.
                dt = DataTableConverter.ToDataTableByName(lblClone.DataSource, lblClone.DataMember);
            }
            // A null table ends the call without output.
            if (dt == null)
                return;

            int labelsPerRow = lblClone.LabelsPerRow;
            double horizGap = lblClone.LabelsHorizontalGapLength;
            double vertTagGap = lblClone.GapLength;

            foreach (var i in lblClone.Items)
            {
                i.ImageAntiAlias = imageSettings.AntiAlias;
                i.RenderingToImage = true;
            }

            double dpi = lblClone.Dpi;
            double scaleFactor = dpi / 96;

            // Page width: a sheet uses SheetLabelsWidth; otherwise it is LabelsPerRow labels plus
            // the gaps between them. For example, 3 labels 2 units wide with a 0.1 gap give 3*2 +
            // 0.1*2 = 6.2 units, before ScaleX and conversion to pixels.
            double pageWidthInPixels = UnitConversion.UnitToPixel((lblClone.IsSheetOfLabels ? lblClone.SheetLabelsWidth : lblClone.Width * labelsPerRow + horizGap * (labelsPerRow - 1)) * imageSettings.ScaleX, lblClone.UnitType);
            // Page height is one label tall, except for a sheet, which uses SheetLabelsHeight.
            double pageHeightInPixels = UnitConversion.UnitToPixel((lblClone.IsSheetOfLabels ? lblClone.SheetLabelsHeight : lblClone.Height) * imageSettings.ScaleY, lblClone.UnitType);

            if (pageWidthInPixels <= 0)
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("imageWidthZero_Error"));

            if (pageHeightInPixels <= 0)
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("imageHeightZero_Error"));

            float bitmapRotAngle = 0;

            if (pj.PrintOrientation == PrintOrientation.Landscape90)
                bitmapRotAngle = 90;
            else if (pj.PrintOrientation == PrintOrientation.Portrait180)
                bitmapRotAngle = 180;
            else if (pj.PrintOrientation == PrintOrientation.Landscape270)
                bitmapRotAngle = 270;

            SKMatrix rotCanvasMatrix = SKMatrix.CreateIdentity();
            SKMatrix.Concat(ref rotCanvasMatrix
                                , SKMatrix.CreateRotationDegrees(bitmapRotAngle, 0, 0)
                                , SKMatrix.CreateScale((float)scaleFactor, (float)scaleFactor));
            // Same rotated-bounds calculation as in RenderLabelImage, applied to the whole page
            // rather than to one label.
            SKRect rotImgSizeRect = rotCanvasMatrix.MapRect(new SKRect(0, 0, (float)pageWidthInPixels, (float)pageHeightInPixels));

            int imgWidthInPixels = (int)Math.Round(rotImgSizeRect.Width, 0, MidpointRounding.AwayFromZero);
            int imgHeightInPixels = (int)Math.Round(rotImgSizeRect.Height, 0, MidpointRounding.AwayFromZero);

            // A single drawing target is set up for the whole job: an SVG canvas, a PDF document
            // whose pages are filled from recorded pictures, or one bitmap reused for every page.
            if (imageSettings.ImageFormat == ImageFormat.Svg)
            {
                svgStream = new SKDynamicMemoryWStream();
                skCanvas = SKSvgCanvas.Create(new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels), svgStream);

                if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                    skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);
            }
            else if (vectorPDF)
            {
                if (output != null)
                {
                    stream = new SKManagedWStream(output);
                }
                else
                {
                    stream = new SKFileWStream(fileName);
                }
                pdf = SKDocument.CreatePdf(stream, CreatePdfMetadata());
                // The page size is converted to points once, here; the recording bounds, watermark
                // and BeginPage calls below use these point values.
                imgWidthInPixels = MathExtensions.RoundToPositiveInt(imgWidthInPixels / lblClone.Dpi * 72d); //transform pixels into points
                imgHeightInPixels = MathExtensions.RoundToPositiveInt(imgHeightInPixels / lblClone.Dpi * 72d);
            }
            else
            {
                // The bitmap and canvas are reused for every page; the loop erases the bitmap and
                // resets the matrix at the start of each new page.
                bitmap = new SKBitmap(imgWidthInPixels, imgHeightInPixels, false);
                bitmap.Erase(SKColors.Transparent);
                skCanvas = new SKCanvas(bitmap);

                if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                    skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);

                // Raster PDF: the document is opened once, and each emitted page adds the bitmap
                // as a new PDF page.
                if (multipagePDF)
                {
                    if (output != null)
                    {
                        stream = new SKManagedWStream(output);
                    }
                    else
                    {
                        stream = new SKFileWStream(fileName);
                    }
                    pdf = SKDocument.CreatePdf(stream, CreatePdfMetadata());
                }
            }

            // A Replicates value of 1 or less means each page is written once.
            int totalReplicates = pj.Replicates > 1 ? pj.Replicates : 1;

            //replicate data rows as stated by the replicates data field
            if (!String.IsNullOrWhiteSpace(lblClone.DataFieldReplicates))
            {
                // Builds a table in which each row is repeated by the count found under
                // DataFieldReplicates. DataTable.Clone copies only the schema, so rows are added
                // through ImportRow.
                DataTable replicatedTable = dt.Clone();
                DataColumnCollection srcColumns = dt.Columns;
                DataRowCollection srcRows = dt.Rows;

                // A table with a single unnamed column is left unchanged.
                if (!(srcColumns.Count == 1 && String.IsNullOrWhiteSpace(srcColumns[0].ColumnName)))
                {
                    int srcRowCount = srcRows.Count;
                    int srcColumnCount = srcColumns.Count;
                    bool hasReplicates = false;

                    for (int rowIndex = 0; rowIndex < srcRowCount; rowIndex++)
                    {
                        DataRow srcRow = srcRows[rowIndex];
                        for (int colIndex = 0; colIndex < srcColumnCount; colIndex++)
                        {
                            object cellValue = srcRow.ItemArray[colIndex];
                            if (cellValue == null)
                                continue;

                            // Every non-null cell is checked against the DataFieldReplicates path,
                            // and each cell that yields a positive integer adds that many copies
                            // of its row.
                            object replicatesValue = DataTableConverter.GetNestedValue(lblClone.DataFieldReplicates, srcColumns[colIndex], cellValue);
                            if (replicatesValue != null && LabelPrinter.TryConvertToInt(replicatesValue, out int replicateCount) && replicateCount > 0)
                            {
                                for (int k = 0; k < replicateCount; k++)
                                {
                                    // Example: a row whose count is 3 is imported three times.
                                    // Rows without a positive count are never imported, so once
                                    // any row has replicates, those rows are missing from the
                                    // result. If no row has a count, dt is kept unchanged.
                                    replicatedTable.ImportRow(dt.Rows[rowIndex]);
                                }
                                hasReplicates = true;
                            }
                        }
                    }

                    if (hasReplicates)
                        dt = replicatedTable.Copy();
                }
            }

            // labelColumnCount is the slot index of the next label on the current page.
            // labelFinished marks that the page is complete and must be emitted.
            int labelColumnCount = 0;
            bool labelFinished = false;
            // baseFileName, fileExt, oFileName and iFileCount build numbered output names when
            // more than one file is written.
            string baseFileName = null, fileExt = null;
            string oFileName = null;
            int iFileCount = 1;

            // renderId is passed by reference to NextUniqueTimestamp each time a zip entry is
            // named.
            long renderId = 0;

            if (!String.IsNullOrEmpty(fileName)) //ie. if print to file
            {
                FileNameHelper.SplitFileName(fileName, out baseFileName, out fileExt);
            }

            // Same watermark condition as in RenderLabelImage, here decided from the clone.
            bool isWatermarkRequired = SymbolShapeBuilder.VerifyKeyForMode(lblClone.hiz());

            DataColumnCollection lblColumns = dt.Columns;
            DataRowCollection lblRows = dt.Rows;

            // A table with one unnamed column binds its single value to every item that has a
            // DataField set.
            bool hasOnlyOneLabelColumn = lblColumns.Count == 1 && String.IsNullOrWhiteSpace(lblColumns[0].ColumnName);

            int totalLabels = lblRows.Count;
            int totalFields = lblColumns.Count;
            string imagePath = string.Empty;

            // One iteration per data row, and each row is one label; a page is emitted whenever
            // labelFinished becomes true.
            for (int i = 0; i < totalLabels; i++)
            {
                // Start of a new page: clear the target, then reset its transform to the scale,
                // the shift by the rotated origin and the rotation, in that order, as in
                // RenderLabelImage.
                if (labelColumnCount == 0)
                {
                    if (imageSettings.ImageFormat == ImageFormat.Svg)
                    {
                        if (imageSettings.TransparentBackground)
                        {
                            RectPainter.DrawFilledRect(skCanvas, SKColors.Transparent, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        }
                        else
                        {
                            RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        }
                    }
                    else if (!vectorPDF)
                    {
                        // Raster PDF pages are always white; other raster pages keep transparency
                        // only for PNG.
                        if (multipagePDF)
                        {
                            bitmap.Erase(SKColors.White);
                        }
                        else if (imageSettings.TransparentBackground)
                        {
                            if (imageSettings.ImageFormat == ImageFormat.Png)
                                bitmap.Erase(SKColors.Transparent);
                            else
                                bitmap.Erase(SKColors.White); //if JPEG background is white
                        }
                        else
                        {
                            bitmap.Erase(SKColors.White);
                        }
                    }

                    if (vectorPDF)
                    {
                        currSkCanvas?.Dispose();
                        // Each page opens a new recording sized in points, after disposing the
                        // previous recording canvas. The 72/Dpi scale maps label pixels onto that
                        // point-sized page.
                        currSkCanvas = skPictureRecorder.BeginRecording(SKRect.Create(0, 0, imgWidthInPixels, imgHeightInPixels));
                        currSkCanvas.Clear(SKColors.White);
                        currSkCanvas.ResetMatrix();
                        currSkCanvas.Scale(72f / (float)lblClone.Dpi);
                        currSkCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                        currSkCanvas.RotateDegrees(bitmapRotAngle, 0, 0);
                    }
                    else
                    {
                        skCanvas.ResetMatrix();
                        if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                            skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);
                        skCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                        skCanvas.RotateDegrees(bitmapRotAngle, 0, 0);
                    }
                }

                DataRow currRow = lblRows[i];

                // Items are rebuilt from the template for every row, so repeater expansion from
                // the previous row does not carry over.
                if (ItemsToRenderWithPositions != null)
                {
                    lblClone.Items.Clear();
                    ItemsToRenderWithPositions.ForEach(item => lblClone.Items.Add(item.Clone()));
                    // Repeaters are expanded one at a time until neither kind remains; the loop
                    // relies on ExpandRepeaterItem replacing the repeater it expands.
                    while (lblClone.HasDataRepeaterItems() || lblClone.HasRepeaterItems())
                    {
                        int repItemIndex = lblClone.GetNextRepeaterIndex();
                        string fieldName = lblClone.Items[repItemIndex].DataField;
                        if (!String.IsNullOrWhiteSpace(fieldName))
                        {
                            // A data repeater's count is the number of columns named after its
                            // DataField plus an underscore that hold a value in this row. Example:
                            // DataField Items with columns Items_1, Items_2 and Items_3, where
                            // Items_3 is DBNull, gives a count of 2.
                            int replicaCount = 0;
                            //count column name startswith $dataField + "_" -> means, we have column name started with this fixed fieldName
                            foreach (DataColumn dc in currRow.Table.Columns)
                            {
                                if (dc.ColumnName.StartsWith(fieldName + "_") && currRow[dc.ColumnName] != DBNull.Value)
                                    replicaCount++;
                            }
                            lblClone.ExpandRepeaterItem(repItemIndex, replicaCount);
                        }
                        else
                        {
                            lblClone.ExpandRepeaterItem(
                                repItemIndex,
                                ((RepeaterItem)lblClone.Items[repItemIndex]).Count
                                );
                        }
                    }
                }

                // Expression variables are refreshed for every row: the row's fields, the total
                // row count, and the 1-based label number, so the third row sets labelNumber to 3.
                if (lblClone.HasExpressionItems())
                {
                    //First create the Expression Engine
                    if (pj.ExpressionEngine == null)
                        pj.ExpressionEngine = Neodynamic.SDK.Printing.ExpressionBuilder.DefaultExpressionEngine;

                    //first set the current Data Row
                    pj.ExpressionEngine.SetDataFields(lblColumns, currRow);
                    pj.ExpressionEngine.SetCustomVariable("totalLabels", totalLabels, typeof(int));
                    pj.ExpressionEngine.SetCustomVariable("labelNumber", i + 1, typeof(int));
                    pj.ExpressionEngine.SetCustomVariable("labelWidth", lblClone.Width, typeof(double));
                    pj.ExpressionEngine.SetCustomVariable("labelHeight", lblClone.Height, typeof(double));
                }

                //Set Data Column Value Evaluation/ATTACH with Items
                for (int fieldIndex = 0; fieldIndex < totalFields; fieldIndex++)
                {
                    // Each column value is offered to every item, and null cells are skipped. An
                    // item for which GetNestedValue returns null keeps its current values.
                    DataColumn dataColumn = lblColumns[fieldIndex];
                    object val = currRow.ItemArray[fieldIndex];
                    if (val == null)
                        continue;

                    //Loop through each Data Object to ATTACH DATA Columns
                    int itemsCount = lblClone.Items.Count;
                    for (int idx = 0; idx < itemsCount; idx++)
                    {
                        object aux = null;

                        // With a single unnamed column, the value goes to every item that has a
                        // DataField, without resolving the field name.
                        if (hasOnlyOneLabelColumn && !String.IsNullOrEmpty(lblClone.Items[idx].DataField))
                        {
                            aux = val;
                        }
                        else
                        {
                            aux = DataTableConverter.GetNestedValue(lblClone.Items[idx].DataField, dataColumn, val);
                        }

                        if (aux != null)
                        {
                            // The resolved value is formatted with the item's
                            // DataFieldFormatString and the data source culture, then stored in
                            // the item's runtime property: RuntimeText, RuntimeCode,
                            // RuntimeConfigurationData or RuntimeData. ApplyExpressions later
                            // prefers these runtime values when they are non-empty.
                            if (lblClone.Items[idx] is TextItem)
                            {
                                ((TextItem)lblClone.Items[idx]).RuntimeText = DataTableConverter.FormatValue(aux, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                            }
                            else if (lblClone.Items[idx] is BarcodeItem)
                            {
                                ((BarcodeItem)lblClone.Items[idx]).RuntimeCode = DataTableConverter.FormatValue(aux, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                            }
                            else if (lblClone.Items[idx] is LiteralItem)
                            {
                                ((LiteralItem)lblClone.Items[idx]).RuntimeConfigurationData = DataTableConverter.FormatValue(aux, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                            }
                            else if (lblClone.Items[idx] is ImageItem)
                            {
                                // Image values: a string that is an existing file path or an
                                // absolute URI becomes CachedSourceFile, and otherwise a base64
                                // string becomes CachedSourceBase64. A byte array is used
                                // directly. Any other string or type sets CachedSourceFile to
                                // "pixel.png" and clears the base64 and byte sources.
                                if (aux is string)
                                {
                                    imagePath = aux.ToString();
                                    if (File.Exists(imagePath) || Uri.IsWellFormedUriString(imagePath, UriKind.Absolute))
                                    {
                                        ((ImageItem)lblClone.Items[idx]).CachedSourceFile = DataTableConverter.FormatValue(imagePath, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                                    }
                                    else if (UnitConversion.IsBase64String(imagePath))
                                    {
                                        ((ImageItem)lblClone.Items[idx]).CachedSourceBase64 = DataTableConverter.FormatValue(imagePath, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                                    }
                                    else
                                    {
                                        ((ImageItem)lblClone.Items[idx]).CachedSourceFile = "pixel.png";
                                        ((ImageItem)lblClone.Items[idx]).CachedSourceBase64 = String.Empty;
                                        ((ImageItem)lblClone.Items[idx]).RuntimeImageBytes = null;
                                    }
                                }
                                else if (aux is byte[])
                                {
                                    ((ImageItem)lblClone.Items[idx]).RuntimeImageBytes = (byte[])aux;
                                    ((ImageItem)lblClone.Items[idx]).CachedSourceFile = String.Empty;
                                    ((ImageItem)lblClone.Items[idx]).CachedSourceBase64 = String.Empty;
                                }
                                else
                                {
                                    ((ImageItem)lblClone.Items[idx]).CachedSourceFile = "pixel.png";
                                    ((ImageItem)lblClone.Items[idx]).CachedSourceBase64 = String.Empty;
                                    ((ImageItem)lblClone.Items[idx]).RuntimeImageBytes = null;
                                }
                            }
                            else if (lblClone.Items[idx] is RFIDTagItem)
                            {
                                ((RFIDTagItem)lblClone.Items[idx]).RuntimeData = DataTableConverter.FormatValue(aux, lblClone.Items[idx].DataFieldFormatString, lblClone.DataSourceCultureInfo);
                            }
                        }
                    }
                }

                // Several labels per page: each label is drawn at its slot offset, and the page is
                // emitted only when it is full or the last row has been drawn.
                if (labelsPerRow > 1 || lblClone.IsSheetOfLabels)
                {
                    if (imageSettings.ImageFormat == ImageFormat.Svg)
                    {
                        if (!isWatermarkRequired)
                        {
                            ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                            if (lblClone.IsSheetOfLabels)
                            {
                                // Sheet slot position: x = left margin + (Width + gap) * (slot mod
                                // LabelsPerRow), and y = top margin + (Height + GapLength) * (slot
                                // div LabelsPerRow). With 3 per row, slot 4 lands in column 1 of
                                // row 1. The conditional only handles the column-0 case, which
                                // gives 0 either way.
                                DrawLabelItems(ref lblClone, skCanvas
                                    , (float)(lblClone.SheetLabelsMargin.Left + (labelColumnCount % labelsPerRow == 0 ? 0 : ((lblClone.Width + horizGap) * (labelColumnCount - (labelColumnCount / labelsPerRow) * labelsPerRow))))
                                    , (float)(lblClone.SheetLabelsMargin.Top + (lblClone.Height + vertTagGap) * (labelColumnCount / labelsPerRow))
                                    , true, pj, renderCacheManager);
                            }
                            else
                            {
                                // Roll labels sit side by side in one row, so slot n starts at n *
                                // (Width + gap).
                                DrawLabelItems(ref lblClone, skCanvas, (float)((lblClone.Width + horizGap) * labelColumnCount), 0, true, pj, renderCacheManager);
                            }
                        }
                    }
                    else if (vectorPDF)
                    {
                        ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                        if (lblClone.IsSheetOfLabels)
                        {
                            DrawLabelItems(ref lblClone, currSkCanvas
                                , (float)(lblClone.SheetLabelsMargin.Left + (labelColumnCount % labelsPerRow == 0 ? 0 : ((lblClone.Width + horizGap) * (labelColumnCount - (labelColumnCount / labelsPerRow) * labelsPerRow))))
                                , (float)(lblClone.SheetLabelsMargin.Top + (lblClone.Height + vertTagGap) * (labelColumnCount / labelsPerRow))
                                , true, pj, renderCacheManager);
                        }
                        else
                        {
                            DrawLabelItems(ref lblClone, currSkCanvas, (float)((lblClone.Width + horizGap) * labelColumnCount), 0, false, pj, renderCacheManager);
                        }
                    }
                    else
                    {
                        ApplyExpressions(ref lblClone, pj.ExpressionEngine);

                        if (lblClone.IsSheetOfLabels)
                        {
                            DrawLabelItems(ref lblClone, skCanvas
                                , (float)(lblClone.SheetLabelsMargin.Left + (labelColumnCount % labelsPerRow == 0 ? 0 : ((lblClone.Width + horizGap) * (labelColumnCount - (labelColumnCount / labelsPerRow) * labelsPerRow))))
                                , (float)(lblClone.SheetLabelsMargin.Top + (lblClone.Height + vertTagGap) * (labelColumnCount / labelsPerRow))
                                , true, pj, renderCacheManager);
                        }
                        else
                        {
                            DrawLabelItems(ref lblClone, skCanvas, (float)((lblClone.Width + horizGap) * labelColumnCount), 0, false, pj, renderCacheManager);
                        }
                    }

                    //the news label false to split each label inside sheet label
                    if (!lblClone.IsSheetOfLabels && labelColumnCount == labelsPerRow - 1
                         || lblClone.IsSheetOfLabels && labelColumnCount == lblClone.SheetLabelsCount - 1
                         || i == totalLabels - 1) //the last label to render
                    {
                        // Emit point: the last slot of a row (LabelsPerRow - 1), the last slot of
                        // a sheet (SheetLabelsCount - 1), or the last data row even when the page
                        // is only partly filled. The slot counter is reset for the next page.
                        labelColumnCount = 0; //reset

                        if (isWatermarkRequired && imageSettings.ImageFormat != ImageFormat.Svg)
                        {
                            WatermarkRenderer.DrawWatermark(vectorPDF ? currSkCanvas : skCanvas, imgWidthInPixels, imgHeightInPixels);
                        }

                        labelFinished = true;
                    }
                    else
                    {
                        // The page is still open, so the next row goes into the next slot.
                        labelColumnCount++;
                        labelFinished = false;
                    }
                }
                else //print 1 label per page
                {
                    // One label per page: the background and transform are set again for this
                    // label, so the page only ever holds the current row.
                    if (imageSettings.ImageFormat == ImageFormat.Svg)
                    {
                        if (imageSettings.TransparentBackground)
                        {
                            RectPainter.DrawFilledRect(skCanvas, SKColors.Transparent, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        }
                        else
                        {
                            RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        }
                    }
                    else if (vectorPDF)
                    {
                        currSkCanvas.Clear(SKColors.White);
                    }
                    else if (multipagePDF)
                    {
                        skCanvas.Clear(SKColors.White);
                    }
                    else if (imageSettings.TransparentBackground)
                    {
                        if (imageSettings.ImageFormat == ImageFormat.Png)
                            RectPainter.DrawFilledRect(skCanvas, SKColors.Transparent, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                        else
                            RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels)); //if JPEG background is white
                    }
                    else
                    {
                        RectPainter.DrawFilledRect(skCanvas, SKColors.White, new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels));
                    }

                    if (vectorPDF)
                    {
                        currSkCanvas.ResetMatrix();
                        currSkCanvas.Scale(72f / (float)lblClone.Dpi);
                        currSkCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                        currSkCanvas.RotateDegrees(bitmapRotAngle, 0, 0);
                    }
                    else
                    {
                        skCanvas.ResetMatrix();
                        if (imageSettings.ScaleX != 1 || imageSettings.ScaleY != 1)
                            skCanvas.Scale((float)imageSettings.ScaleX, (float)imageSettings.ScaleY);
                        skCanvas.Translate(-rotImgSizeRect.Left, -rotImgSizeRect.Top);
                        skCanvas.RotateDegrees(bitmapRotAngle, 0, 0);
                    }

                    // A sheet with one label per page still uses SheetLabelsMargin as the offset;
                    // SVG skips drawing when the watermark condition holds.
                    if (imageSettings.ImageFormat == ImageFormat.Svg)
                    {
                        if (!isWatermarkRequired)
                        {
                            ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                            if (lblClone.IsSheetOfLabels)
                            {
                                DrawLabelItems(ref lblClone, skCanvas, (float)lblClone.SheetLabelsMargin.Left, (float)lblClone.SheetLabelsMargin.Top, true, pj
                                    , renderCacheManager);
                            }
                            else
                            {
                                DrawLabelItems(ref lblClone, skCanvas, 0, 0, true, pj, renderCacheManager);
                            }
                        }
                    }
                    else if (vectorPDF)
                    {
                        ApplyExpressions(ref lblClone, pj.ExpressionEngine);
                        if (lblClone.IsSheetOfLabels)
                        {
                            DrawLabelItems(ref lblClone, currSkCanvas, (float)lblClone.SheetLabelsMargin.Left, (float)lblClone.SheetLabelsMargin.Top, true, pj, renderCacheManager);
                        }
                        else
                        {
                            DrawLabelItems(ref lblClone, currSkCanvas, 0, 0, false, pj, renderCacheManager);
                        }
                    }
                    else
                    {
                        ApplyExpressions(ref lblClone, pj.ExpressionEngine);

                        if (lblClone.IsSheetOfLabels)
                        {
                            DrawLabelItems(ref lblClone, skCanvas, (float)lblClone.SheetLabelsMargin.Left, (float)lblClone.SheetLabelsMargin.Top, true, pj, renderCacheManager);
                        }
                        else
                        {
                            DrawLabelItems(ref lblClone, skCanvas, 0, 0, false, pj, renderCacheManager);
                        }
                    }

                    // The watermark goes on after the items: onto the recording canvas for vector
                    // PDF, and onto the shared canvas otherwise.
                    if (isWatermarkRequired && imageSettings.ImageFormat != ImageFormat.Svg)
                    {
                        if (vectorPDF)
                        {
                            WatermarkRenderer.DrawWatermark(currSkCanvas, imgWidthInPixels, imgHeightInPixels);
                        }
                        else
                        {
                            WatermarkRenderer.DrawWatermark(skCanvas, imgWidthInPixels, imgHeightInPixels);
                        }
                    }

                    labelFinished = true;
                }

                // Emits the finished page in the selected form and then notifies the print job.
                if (labelFinished)
                {
                    byte[] imgBuffer = null;

                    if (vectorPDF)
                    {
                        // The page recording ends here and is replayed onto one new PDF page per
                        // replicate, so the items are drawn only once per page.
                        using (var picture = skPictureRecorder.EndRecording())
                        {
                            for (int j = 0; j < totalReplicates; j++)
                            {
                                using (var pdfCanvas = pdf.BeginPage(imgWidthInPixels, imgHeightInPixels))
                                {
                                    pdfCanvas.DrawPicture(picture);
                                    pdf.EndPage();
                                }
                            }
                        }
                    }
                    else if (multipagePDF)
                    {
                        //DPI: convert from current Label dpi to Printer Resolution (by default 72 dpi )
                        imgWidthInPixels = MathExtensions.RoundToPositiveInt(bitmap.Width / lblClone.Dpi * 72d); //transform pixels into points
                        // Page size in points comes from the bitmap's pixel size; for example, 812
                        // pixels at 203 Dpi give 288 points.
                        imgHeightInPixels = MathExtensions.RoundToPositiveInt(bitmap.Height / lblClone.Dpi * 72d);

                        for (int j = 0; j < totalReplicates; j++)
                        {
                            using (var pdfCanvas = pdf.BeginPage(imgWidthInPixels, imgHeightInPixels))
                            {
                                // The bitmap is drawn in label pixels and scaled by 72/Dpi onto
                                // the point-sized page, once per replicate.
                                pdfCanvas.Scale(72f / (float)lblClone.Dpi);

                                //print label into PDF file
                                pdfCanvas.DrawBitmap(bitmap, 0, 0);
                                pdf.EndPage();
                            }
                        }
                    }
                    else
                    {
                        // When writing files, names are numbered whenever the count of outputs,
                        // totalLabels times Replicates (with 0 counted as 1), is above 1.
                        // Numbering starts at 1 and rises by one for each emitted page. A single
                        // output uses fileName exactly as given.
                        if (!String.IsNullOrEmpty(fileName))
                        {
                            if (totalLabels * (pj.Replicates == 0 ? 1 : pj.Replicates) > 1)
                            {
                                oFileName = baseFileName + iFileCount.ToString() + fileExt; //generate Normalized name ie. FILENAME1.ZPL, FILENAME2.ZPL etc.
                                iFileCount++;
                            }
                            else
                            {
                                oFileName = fileName;
                            }
                        }

                        // TIFF pages go into the zip package as one entry per replicate, each with
                        // a fresh timestamp-based name; fileName is not used here.
                        if (multiPageTIFF)
                        {
                            byte[] tiffBuffer = BitmapEncoder.ToTiff(ref bitmap, out int tiffWidth, out int tiffHeight);
                            imgBuffer = tiffBuffer;
                            package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460766836) + tiffWidth.ToString() + ResourceStrings2.GetString(1461138178) + tiffHeight.ToString() + ResourceStrings2.GetString(1460766972), tiffBuffer);
                            for (int j = 1; j < totalReplicates; j++)
                            {
                                package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460766836) + tiffWidth.ToString() + ResourceStrings2.GetString(1461138178) + tiffHeight.ToString() + ResourceStrings2.GetString(1460766972), tiffBuffer);
                            }
                        }
                        else if (imageSettings.ImageFormat == ImageFormat.Svg)
                        {
                            //dispose SKSvgCanvas for getting data and complete/commit it
                            skCanvas.Dispose();
                            byte[] svgByteArr = svgStream.CopyToData().ToArray();
                            imgBuffer = svgByteArr;

                            // With no file name, every replicate becomes its own zip entry. With a
                            // file name, the page is written once to oFileName and then copied to
                            // numbered names for replicates 1 and up.
                            if (String.IsNullOrEmpty(fileName))
                            {
                                package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460767108) + imageSettings.ImageFormat.ToString().ToLower().Replace(ResourceStrings2.GetString(1461138187), ResourceStrings2.GetString(1461138206)), svgByteArr);
                                for (int j = 1; j < totalReplicates; j++)
                                {
                                    package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460767108) + imageSettings.ImageFormat.ToString().ToLower().Replace(ResourceStrings2.GetString(1461138187), ResourceStrings2.GetString(1461138206)), svgByteArr);
                                }
                            }
                            else
                            {
                                using (var fileStr = new FileStream(oFileName, FileMode.Create, FileAccess.ReadWrite))
                                {
                                    fileStr.Write(svgByteArr, 0, svgByteArr.Length);
                                }
                                for (int j = 1; j < totalReplicates; j++)
                                {
                                    File.Copy(oFileName, FileNameHelper.BuildNumberedName(oFileName, fileExt, j), true);
                                }
                            }

                            //recreate skCanvas
                            svgStream.Dispose();
                            // Disposing the SVG canvas ended that document, so a new stream and
                            // canvas are created for the next page; the next page start applies
                            // their scale and transform.
                            svgStream = new SKDynamicMemoryWStream();
                            skCanvas = SKSvgCanvas.Create(new SKRect(0, 0, imgWidthInPixels, imgHeightInPixels), svgStream);
                        }
                        else
                        {
                            byte[] imgBuffer1 = null;

                            // Same encoding rules as in RenderLabelImage: PCX at the label Dpi, or
                            // 96 for thumbnails; JPEG with its quality level; anything else as
                            // PNG. DPI metadata is added only to full-size images whose Dpi is not
                            // 96.
                            if (imageSettings.ImageFormat == ImageFormat.Pcx)
                            {
                                if (imageSettings.ThumbnailSize > 0)
                                {
                                    SKBitmap thumbBitmap = BitmapEncoder.CreateThumbnail(ref bitmap, imageSettings.ThumbnailSize);
                                    imgBuffer1 = BitmapEncoder.ToPcx(ref thumbBitmap, 96);
                                    thumbBitmap.Dispose();
                                }
                                else
                                {
                                    imgBuffer1 = BitmapEncoder.ToPcx(ref bitmap, dpi);
                                }
                            }
                            else
                            {
                                if (imageSettings.ThumbnailSize > 0)
                                {
                                    using (var thumbBitmap = BitmapEncoder.CreateThumbnail(ref bitmap, imageSettings.ThumbnailSize))
                                    using (var skImage = SKImage.FromBitmap(thumbBitmap))
                                    {
                                        int imgQualLevel = 100;
                                        SKEncodedImageFormat encodedImgFmt = SKEncodedImageFormat.Png;

                                        if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                                        {
                                            encodedImgFmt = SKEncodedImageFormat.Jpeg;
                                        }

                                        using (var skEncodedData = skImage.Encode(encodedImgFmt, imgQualLevel))
                                        {
                                            imgBuffer1 = skEncodedData.ToArray();
                                        }
                                    }

                                    //note: don't need to include dpi metada cause thumb image is not printed
                                }
                                else
                                {
                                    using (var skImage = SKImage.FromBitmap(bitmap))
                                    {
                                        int imgQualLevel = 100;
                                        SKEncodedImageFormat encodedImgFmt = SKEncodedImageFormat.Png;

                                        if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                                        {
                                            encodedImgFmt = SKEncodedImageFormat.Jpeg;
                                            imgQualLevel = imageSettings.JpegQualityLevel;
                                        }

                                        using (var skEncodedData = skImage.Encode(encodedImgFmt, imgQualLevel))
                                        {
                                            imgBuffer1 = skEncodedData.ToArray();
                                        }

                                        //if DPI is distinct to 96 then include DPI metadata
                                        if (dpi != 96)
                                        {
                                            if (imageSettings.ImageFormat == ImageFormat.Jpeg)
                                            {
                                                BitmapEncoder.SetJpegDpi(ref imgBuffer1, (float)dpi);
                                            }
                                            else if (imageSettings.ImageFormat == ImageFormat.Png && imageSettings.PngIncludeDpiMetadata)
                                            {
                                                imgBuffer1 = BitmapEncoder.AddPngDpi(ref imgBuffer1, (float)dpi);
                                            }
                                        }
                                    }
                                }
                            }

                            // imgBuffer carries the encoded page to NotifyLabelPrinted; it stays
                            // null for PDF output.
                            imgBuffer = imgBuffer1;

                            if (imgBuffer1 != null)
                            {
                                if (String.IsNullOrEmpty(fileName))
                                {
                                    package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460767108) + imageSettings.ImageFormat.ToString().ToLower().Replace(ResourceStrings2.GetString(1461138187), ResourceStrings2.GetString(1461138206)), imgBuffer1);
                                    for (int j = 1; j < totalReplicates; j++)
                                    {
                                        package.AddEntry(FileNameHelper.NextUniqueTimestamp(ref renderId) + ResourceStrings2.GetString(1460767108) + imageSettings.ImageFormat.ToString().ToLower().Replace(ResourceStrings2.GetString(1461138187), ResourceStrings2.GetString(1461138206)), imgBuffer1);
                                    }
                                }
                                else
                                {
                                    using (var fileStr = new FileStream(oFileName, FileMode.Create, FileAccess.ReadWrite))
                                    {
                                        fileStr.Write(imgBuffer1, 0, imgBuffer1.Length);
                                    }
                                    // Replicates after the first are copies of the written file,
                                    // named by BuildNumberedName with index j and overwriting any
                                    // existing file.
                                    for (int j = 1; j < totalReplicates; j++)
                                    {
                                        File.Copy(oFileName, FileNameHelper.BuildNumberedName(oFileName, fileExt, j), true);
                                    }
                                }
                            }
                        }
                    }

                    // NotifyLabelPrinted receives the 0-based row index and the page bytes. A true
                    // result cancels the job with PrintJobCanceledException, and finally still
                    // closes the PDF and disposes the package.
                    if (pj.NotifyLabelPrinted(i, totalLabels, null, imgBuffer))
                    {
                        throw new PrintJobCanceledException(i, totalLabels);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Cleanup runs on every exit. The PDF is closed before its stream is disposed, because
            // Close writes the remaining document data to that stream; the package is disposed
            // last.
            skPictureRecorder?.Dispose();
            currSkCanvas?.Dispose();
            skCanvas?.Dispose();
            bitmap?.Dispose();
            svgStream?.Dispose();
            if (pdf != null)
            {
                pdf.Close();
                pdf.Dispose();
            }
            stream?.Dispose();
            package?.Dispose();
        }
    }

    /// <summary>
    /// Evaluates item expressions with the engine and writes the results back into the items, after
    /// first giving the engine the label's items through SetLabelItems. For text and barcodes, a
    /// non-empty runtime value from data binding is overwritten; otherwise the result goes to Text
    /// or Code. Label-level Expressions are evaluated last, and their results are not stored. The
    /// method returns at once when the label has no expression items; otherwise expEngine is
    /// dereferenced and must not be null.
    /// </summary>
    internal static void ApplyExpressions(ref Neodynamic.SDK.Printing.ThermalLabel lbl, Neodynamic.SDK.Printing.ExpressionEngine expEngine)
    {
        if (!lbl.HasExpressionItems())
            return;

        Neodynamic.SDK.Printing.Item item = null;

        expEngine.SetLabelItems(lbl);

        for (int i = 0; i < lbl.Items.Count; i++)
        {
            item = lbl.Items[i];

            if (item is TextItem)
            {
                if (!String.IsNullOrEmpty(item.Expression))
                {
                    //calcule the expression
                    if (!String.IsNullOrEmpty(((TextItem)item).RuntimeText))
                    {
                        ((TextItem)item).RuntimeText = expEngine.Evaluate(item.Expression).ToString();
                    }
                    else
                    {
                        ((TextItem)item).Text = expEngine.Evaluate(item.Expression).ToString();
                    }
                }
            }
            else if (item is BarcodeItem)
            {
                if (!String.IsNullOrEmpty(item.Expression))
                {
                    //calcule the expression
                    if (!String.IsNullOrEmpty(((BarcodeItem)item).RuntimeCode))
                    {
                        ((BarcodeItem)item).RuntimeCode = expEngine.Evaluate(item.Expression).ToString();
                    }
                    else
                    {
                        ((BarcodeItem)item).Code = expEngine.Evaluate(item.Expression).ToString();
                    }
                }
            }
            else if (item is ImageItem)
            {
                // An image expression replaces the first non-empty source, checked in the order
                // CachedSourceFile, CachedSourceBase64, SourceBase64, and falls back to
                // SourceFile.
                if (!String.IsNullOrEmpty(item.Expression))
                {
                    //calcule the expression
                    if (!String.IsNullOrEmpty(((ImageItem)item).CachedSourceFile))
                    {
                        ((ImageItem)item).CachedSourceFile = expEngine.Evaluate(item.Expression).ToString();
                    }
                    else if (!String.IsNullOrEmpty(((ImageItem)item).CachedSourceBase64))
                    {
                        ((ImageItem)item).CachedSourceBase64 = expEngine.Evaluate(item.Expression).ToString();
                    }
                    else if (!String.IsNullOrEmpty(((ImageItem)item).SourceBase64))
                    {
                        ((ImageItem)item).SourceBase64 = expEngine.Evaluate(item.Expression).ToString();
                    }
                    else
                    {
                        ((ImageItem)item).SourceFile = expEngine.Evaluate(item.Expression).ToString();
                    }
                }
            }
        }

        for (int i = 0; i < lbl.Expressions.Count; i++)
        {
            expEngine.Evaluate(lbl.Expressions[i]);
        }
    }

    /// <summary>
    /// Decides whether an error reported while rendering an item stops the job. Text throws unless
    /// HideIfEmpty is set. A barcode throws only when it is not HideIfEmpty and its ErrorBehavior
    /// is ThrowException. Line, rectangle, ellipse, circle and table shapes always throw. Any other
    /// item returns without throwing.
    /// </summary>
    private static void HandleItemLoadingError(Item i, string errorMessage)
    {
        TextItem ti = i as TextItem;
        if (ti != null)
        {
            if (!ti.HideIfEmpty)
                throw new Exception(errorMessage);
            return;
        }

        BarcodeItem bi = i as BarcodeItem;
        if (bi != null)
        {
            if (!bi.HideIfEmpty && bi.ErrorBehavior == BarcodeErrorBehavior.ThrowException)
                throw new Exception(errorMessage);
            return;
        }

        if (i is LineShapeItem || i is RectangleShapeItem || i is EllipseShapeItem || i is CircleShapeItem || i is TableShapeItem)
            throw new Exception(errorMessage);
    }

    /// <summary>
    /// Draws every item of lbl onto g, offset by xPos and yPos in label units. For each item it
    /// copies the label's Dpi and UnitType, runs auto-sizing, converts the position to pixels and
    /// translates. It then either replays a cached picture, or renders the item and records it when
    /// a cache is given. Canvas state is saved before and restored after each item, so one item's
    /// translation never carries into the next.
    /// </summary>
    internal static void DrawLabelItems(ref Neodynamic.SDK.Printing.ThermalLabel lbl, SKCanvas g, float xPos, float yPos, bool isVectorial,
        Neodynamic.SDK.Printing.PrintJob pj, ItemCache renderCacheManager)
    {
        BarcodeItem bci = null;
        TextItem ti = null;

        float left = 0;
        float top = 0;

        Neodynamic.SDK.Printing.Item lblItem = null;
        for (int i = 0; i < lbl.Items.Count; i++)
        {
            lblItem = lbl.Items[i];
            // Every item takes the label's Dpi and UnitType each time it is drawn, so any per-item
            // values of these are overwritten.
            lblItem.Dpi = lbl.Dpi;
            lblItem.UnitType = lbl.UnitType;

            if (lblItem.Visible)
            {
                // Auto-sizing runs only for visible items, and not for text hidden as empty. Any
                // exception here is swallowed and left to the render step and
                // HandleItemLoadingError.
                if (!(lblItem is TextItem && ((TextItem)lblItem).IsHiddenAsEmpty()))
                {
                    if (lblItem is BarcodeItem)
                    {
                        try
                        {
                            bci = lblItem as BarcodeItem;
                            if (bci.Sizing == BarcodeSizing.AutoSize)
                            {
                                bci.GetAutoSize(96, true);
                                lblItem = bci;
                            }
                        }
                        catch { } //do nothing, exception will be handled later on
                    }
                    else if (lblItem is TextItem)
                    {
                        try
                        {
                            ti = lblItem as TextItem;
                            if (ti.Sizing == TextSizing.AutoSize)
                            {
                                ti.GetAutoSize(0, true);
                                lblItem = ti;
                            }
                        }
                        catch { } //do nothing, exception will be handled later on
                    }
                }
            }

            // The position is the item's X/Y plus the slot offset, multiplied by Dpi/96 before
            // UnitToPixel converts it from the item's unit. Invisible items still get the save,
            // translate and restore, but nothing is drawn for them.
            left = (float)UnitConversion.UnitToPixel((lblItem.X + xPos) * lbl.Dpi / 96, lblItem.UnitType);
            top = (float)UnitConversion.UnitToPixel((lblItem.Y + yPos) * lbl.Dpi / 96, lblItem.UnitType);

            g.Save();

            g.Translate(left, top);

            if (lblItem.Visible)
            {
                //logic to render SKPicture from cache
                string cacheKey = renderCacheManager == null ? null : ItemCache.DescribeItem(lblItem);

                // A cached picture is replayed instead of rendering again. Its IsCached field
                // holds whether the first render reported an error, and Label holds the message,
                // so a cached failure raises the same error again.
                if (renderCacheManager != null && renderCacheManager.TryGetCached(lblItem, cacheKey, out PictureEntry pictureWrapper))
                {
                    g.DrawPicture(pictureWrapper.Picture);

                    //check if item has loading-error and if so handle it
                    if (pictureWrapper.IsCached)
                    {
                        HandleItemLoadingError(lblItem, pictureWrapper.Label);
                    }
                }
                else
                {
                    //render picture
                    SKPictureRecorder recorder = renderCacheManager != null ? new SKPictureRecorder() : null;
                    // With a cache, the item is recorded into a picture whose bounds run from
                    // -10000 to +10000 on both axes, so content drawn left of or above the item's
                    // origin is kept. Without a cache, the item draws directly onto g.
                    SKCanvas itemPictureRecordingCanvas = recorder != null ? recorder.BeginRecording(SKRect.Create(-10000f, -10000f, 20000f, 20000f)) : g;

                    bool isErrorLoading = false;
                    string errorMessage = null;
                    SKPicture picture = null;

                    try
                    {
                        if (lblItem is TextItem)
                        {
                            Neodynamic.SDK.Printing.TextItem renderingItem = (lblItem as Neodynamic.SDK.Printing.TextItem);
                            TextItemRenderer.RenderTextItem(renderingItem, itemPictureRecordingCanvas);
                            // Each renderer reports failure through a static LastError or
                            // LastErrorMessage string rather than an exception, and a non-blank
                            // value marks the item as failed.
                            if (!String.IsNullOrWhiteSpace(TextItemRenderer.LastError))
                            {
                                isErrorLoading = true;
                                errorMessage = TextItemRenderer.LastError;
                            }
                        }
                        else if (lblItem is BarcodeItem)
                        {
                            var barcodeItem = lblItem as Neodynamic.SDK.Printing.BarcodeItem;

                            BarcodeItemRenderer.Render(barcodeItem, itemPictureRecordingCanvas);

                            if (!String.IsNullOrWhiteSpace(BarcodeItemRenderer.LastErrorMessage))
                            {
                                isErrorLoading = true;
                                errorMessage = BarcodeItemRenderer.LastErrorMessage;
                            }
                        }
                        else if (lblItem is LineShapeItem)
                        {
                            LineShapeRenderer.RenderLineShape(lblItem as Neodynamic.SDK.Printing.LineShapeItem
                                                                                    , itemPictureRecordingCanvas);
                            if (!String.IsNullOrWhiteSpace(LineShapeRenderer.LastError))
                            {
                                isErrorLoading = true;
                                errorMessage = LineShapeRenderer.LastError;
                            }
                        }
                        else if (lblItem is RectangleShapeItem)
                        {
                            RectangleRenderer.RenderRectangle(lblItem as Neodynamic.SDK.Printing.RectangleShapeItem
                                                                                                    , itemPictureRecordingCanvas);
                            if (!String.IsNullOrWhiteSpace(RectangleRenderer.LastError))
                            {
                                isErrorLoading = true;
                                errorMessage = RectangleRenderer.LastError;
                            }
                        }
                        else if (lblItem is EllipseShapeItem || lblItem is CircleShapeItem)
                        {
                            // Circle items are drawn through the ellipse renderer as well.
                            EllipseRenderer.RenderEllipse(lblItem as Neodynamic.SDK.Printing.EllipseShapeItem
                                                                                        , itemPictureRecordingCanvas);
                            if (!String.IsNullOrWhiteSpace(EllipseRenderer.LastError))
                            {
                                isErrorLoading = true;
                                errorMessage = EllipseRenderer.LastError;
                            }
                        }
                        else if (lblItem is TableShapeItem)
                        {
                            TableShapeRenderer.RenderTableShape(lblItem as Neodynamic.SDK.Printing.TableShapeItem
                                                                                        , itemPictureRecordingCanvas);

                            if (!String.IsNullOrWhiteSpace(TableShapeRenderer.LastError))
                            {
                                isErrorLoading = true;
                                errorMessage = TableShapeRenderer.LastError;
                            }
                        }
                        else if (lblItem is Neodynamic.SDK.Printing.ImageItem)
                        {
                            // Images set no error flag here; a null bitmap simply draws nothing.
                            using var bitmap = ((Neodynamic.SDK.Printing.ImageItem)lblItem).RenderBitmap();
                            if (bitmap != null)
                                itemPictureRecordingCanvas.DrawBitmap(bitmap, 0, 0, null);
                        }

                        //wrap up
                        if (recorder != null)
                            picture = recorder.EndRecording(); //complete safely
                    }
                    catch
                    {
                        // An exception from a renderer disposes the recorder and is rethrown, so
                        // nothing is cached for that item.
                        recorder?.Dispose();  //complete safely
                        throw;
                    }

                    //store into cache?
                    if (recorder != null)
                    {
                        recorder.Dispose();
                        // The picture is cached together with the error flag and message, then
                        // drawn onto g, because recording alone put nothing on the real canvas.
                        renderCacheManager.AddToCache(lblItem, cacheKey, new PictureEntry
                        {
                            Picture = picture,
                            IsCached = isErrorLoading,
                            Label = errorMessage
                        }
                        );

                        //ensure to draw the new version in the canvas
                        g.DrawPicture(picture);
                    }

                    //check if the loading of the item caused an error and if so handle it
                    if (isErrorLoading)
                    {
                        // Error handling comes after the item is drawn and cached, so an error
                        // that does not throw leaves the partial drawing in place.
                        HandleItemLoadingError(lblItem, errorMessage);
                    }
                }
            }

            // Restores the canvas state saved before this item's translation.
            g.Restore();
        }
    }
}
