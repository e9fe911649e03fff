/*
 * Draws a barcode through a GDI+ Graphics, either scaled on a caller's canvas, inside a filled
 * background with an optional rounded border, or as an EMF metafile written to a stream or file.
 * Each painting path can first snap positions and sizes to device resolution and call
 * ConvertUnitsTo. It then runs LayoutBarcode, which applies the license to the shared engine and,
 * when proportional fitting is on without auto size, builds the symbol once at a one-dot bar width
 * and rescales widths, heights and module sizes so the symbol fills Width and Height. The fields
 * engine, layoutOptions and origin carry state between these steps, so layout must come before
 * MeasureBarcode and drawing. LayoutBarcode ends by building the engine and disabling it, so its
 * work runs only while the engine is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Neodynamic.SDK.Barcode
{
    public partial class BarcodeProfessional : ISerializable, System.Xml.Serialization.IXmlSerializable, IDisposable, ICloneable
    {
        /// <summary>
        /// Draws the barcode into the specified ‘graphics’ object with the position being set at the point specified and the size being set at the dimension specified and the bar’s area being set with the size specified. This method provides also a scale parameter.
        /// </summary>
        /// <param name="graphic">Represents the graphics object that holds the graphic drawn by this method</param>
        /// <param name="pt">Represents the point (x,y) of the top-left of the barcode that will be drawn on this graphics object</param>        
        /// <param name="barsAreaSize">Represents the available area for drawing the barcode (the bar’s area). SizeF.Empty in the case of automatic barcodes (1-dimentional)</param>
        /// <param name="scale">Scales the barcode by the specified scale factor.</param>
        public void DrawOnCanvas(Graphics graphic, PointF pt, SizeF barsAreaSize, float scale)
        {
            // The current page scale is read before the container opens, so the new scale
            // multiplies whatever scaling the caller already set instead of replacing it.
            float oldScale = graphic.PageScale;
            // Settings changed inside the container are undone by EndContainer, leaving the
            // caller's Graphics as it was. The point is divided by the scale because PageScale
            // also multiplies coordinates: pt (2,1) with scale 2 becomes (1,0.5), which the
            // doubled page scale places back at (2,1) in the caller's units.
            GraphicsContainer gs = graphic.BeginContainer();

            ////scale the currently transform by the Barcode Scale
            graphic.PageScale = oldScale * scale;
            ////draw the barcode
            this.DrawOnCanvas(graphic, new PointF(pt.X / scale, pt.Y / scale), barsAreaSize);
            ////restore the previous state of the graphic object
            graphic.EndContainer(gs);
        }

        /// <summary>
        /// Draws the barcode into the specified ‘graphics’ object with the position being set at the point specified and the dimension being set with the size specified (the bar’s area). This method provides also a scale parameter.
        /// </summary>
        /// <param name="graphic">Represents the graphics object that holds the graphic drawn by this method</param>
        /// <param name="pt">Represents the point (x,y) of the top-left of the barcode that will be drawn on this graphics object</param>
        /// <param name="scale">Scales the barcode by the specified scale factor.</param> 
        public void DrawOnCanvas(Graphics graphic, PointF pt, float scale)
        {
            // SizeF.Empty means no bars area is given, which the size parameter describes as the
            // case for automatic one-dimensional barcodes.
            this.DrawOnCanvas(graphic, pt, SizeF.Empty, scale);
        }

        /// <summary>
        /// Snaps the origin and bars area to whole device pixels when SnapsToDevicePixels is set,
        /// prepares the engine through LayoutBarcode, and hands the final drawing to
        /// layoutOptions.DrawBarcode with the adjusted point and size.
        /// </summary>
        private void PaintBarcode(System.Drawing.Graphics graphic, System.Drawing.PointF pt, System.Drawing.SizeF barsAreaSize)
        {
            PointF tmpPt = pt;
            SizeF tmpSize = barsAreaSize;

            if (this.SnapsToDevicePixels)
            {
                // Units are converted against the horizontal resolution only, while the snapping
                // below uses DpiX for X and width and DpiY for Y and height, so devices with
                // unequal resolutions snap each axis separately.
                ConvertUnitsTo(graphic.DpiX);
                tmpPt = new PointF((float)(BarcodeUtils2.SnapToResolution(tmpPt.X, this.BarcodeUnit, graphic.DpiX)), (float)(BarcodeUtils2.SnapToResolution(tmpPt.Y, this.BarcodeUnit, graphic.DpiY)));
                tmpSize = new SizeF((float)(BarcodeUtils2.SnapToResolution(tmpSize.Width, this.BarcodeUnit, graphic.DpiX)), (float)(BarcodeUtils2.SnapToResolution(tmpSize.Height, this.BarcodeUnit, graphic.DpiY)));
            }

            //prepare the barcode information before start drawing
            LayoutBarcode();

            // The point and size passed here are the snapped copies when snapping is on, otherwise
            // the caller's values unchanged.
            layoutOptions.DrawBarcode(engine, graphic, tmpPt, tmpSize);
        }

        /// <summary>
        /// Prepares the engine for drawing: license first, then optional EAN/UPC magnification,
        /// then, for proportional fitting without auto size, a measure-and-rescale pass that turns
        /// Width and Height into bar widths, bar heights and module sizes. Every fit failure raises
        /// BarcodeException with code 17000.
        /// </summary>
        private void LayoutBarcode()
        {
            // Owner and key are copied to the engine before LoadLicense, which may itself read new
            // values from configuration.
            engine.LicenseOwner = licenseOwner;
            engine.LicenseKey = licenseKey;
            LoadLicense();

            // A disabled engine skips all layout; the final SetEnabled(false) below puts the
            // engine in that state after each run.
            if (engine.GetEnabled())
            {
                // Magnification is applied only for a positive factor; zero or negative leaves the
                // sizes as set.
                if (this.EanUpcMagnificationFactor > 0f)
                {
                    ApplyMagnification();
                }

                // Auto size takes precedence: when it is on, the sizes are left for the engine to
                // derive and no fitting happens here.
                if (fitProportional && !autoSizeEnabled)
                {
                    // The 1x1 bitmap exists only to supply a Graphics for measuring text; nothing
                    // is drawn on it.
                    using (Bitmap bmp = new Bitmap(1, 1))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            // Inch units make every MeasureText result below come back in inches,
                            // which the code then converts to the engine unit.
                            g.PageUnit = GraphicsUnit.Inch;

                            // Members of the PDF417 family need a fixed row count for the trial
                            // build.
                            if (engine.GetSymbology() == Symbology.Pdf417 || engine.GetSymbology() == Symbology.CompactPdf417 || engine.GetSymbology() == Symbology.MacroPdf417 || engine.GetSymbology() == Symbology.MicroPdf417)
                            {
                                // When neither rows nor columns are set, three rows are forced;
                                // any value the caller set is kept.
                                if (engine.GetPdf417Rows() == 0 && engine.GetPdf417Columns() == 0)
                                    engine.SetPdf417Rows(3);
                            }

                            //make the default bar width as one dot of the saved resolution
                            engine.SetBarWidth(BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, 1d / savedDpi, engine.GetUnit()));

                            // Every module-based symbology starts from the same baseline as the
                            // bar width, one dot of savedDpi, for example 1/300 inch at 300 dpi,
                            // expressed in the engine unit. The trial build measures the symbol at
                            // this baseline.
                            double barWidth = engine.GetBarWidth();
                            engine.SetPostalBarWidth(barWidth);
                            engine.SetQRCodeModuleSize(barWidth);
                            engine.SetDataMatrixModuleSize(barWidth);
                            engine.SetDotCodeModuleSize(barWidth);
                            engine.SetAztecModuleSize(barWidth);
                            engine.SetHanXinModuleSize(barWidth);
                            engine.SetJabModuleSize(barWidth);
                            engine.SetUltracodeModuleSize(barWidth);

                            //keep the wide to narrow ratio
                            double wideRatio = engine.GetPharmacodeWideBarWidth() / engine.GetPharmacodeNarrowBarWidth();
                            // The narrow bar is reset to the baseline and the wide bar is rebuilt
                            // from the saved ratio, so a wide bar three times the narrow stays
                            // three times it after the reset.
                            engine.SetPharmacodeNarrowBarWidth(engine.GetBarWidth());
                            engine.SetPharmacodeWideBarWidth(engine.GetPharmacodeNarrowBarWidth() * wideRatio);

                            // This trial build gives the symbol's natural size at the baseline,
                            // which the scale factors below divide into the available space.
                            engine.Build();

                            // The symbol size is in inches here; the MaxiCode check below compares
                            // it directly with Width and Height converted to inches.
                            SymbolSize symbolSize = engine.GetRenderState().GetSize();
                            double bearerHeight = 0d;

                            // Bearer bars are taken out of the measured height so only the symbol
                            // body is scaled vertically.
                            if (engine.HasBearerBars)
                            {
                                symbolSize.SetY(symbolSize.GetY() - BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetBearerBarWidth() * 2d));

                                // In the frame style the bearer bars also border the sides, so
                                // twice their width is reserved from the available width as well.
                                if (this.BearerBarStyle == Neodynamic.SDK.Barcode.BearerBarStyle.Frame)
                                {
                                    bearerHeight = engine.GetBearerBarWidth() * 2d;
                                }
                            }

                            // The horizontal scale factor is the space left in inches after text
                            // spacing, side bearers, left and right quiet zones and both borders,
                            // divided by the natural symbol width. For example 2 inches available
                            // over a natural width of 0.5 inch gives 4, and every width derived
                            // from the one-dot baseline grows four times.
                            double barcodeFinalWidth = BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetWidth() - engine.GetTextSpacing() * 2d - bearerHeight - engine.GetQuietzone().Left - engine.GetQuietzone().Right - engine.GetBorderWidth() * 2d) / symbolSize.GetX();
                            // A zero or negative factor means margins alone consume the width, so
                            // the fit fails.
                            if (barcodeFinalWidth <= 0d)
                                throw new BarcodeException(17000, LocalizedText.GetString(-1709348866));

                            // Widths measured along the symbol's length are multiplied by the
                            // horizontal factor.
                            engine.SetPostalBarWidth(engine.GetPostalBarWidth() * barcodeFinalWidth);
                            engine.SetPharmacodeGapWidth(engine.GetPharmacodeGapWidth() * barcodeFinalWidth);
                            engine.SetTlc39Width(engine.GetTlc39Width() * barcodeFinalWidth);
                            engine.SetPharmacodeNarrowBarWidth(engine.GetPharmacodeNarrowBarWidth() * barcodeFinalWidth);
                            engine.SetPharmacodeWideBarWidth(engine.GetPharmacodeWideBarWidth() * barcodeFinalWidth);

                            //Calculation of the max text height that would be printed
                            //Human Readable Interpretation (HRI)
                            double textHeight = 0d;
                            // Text height stays zero when there is no text, so an empty Text
                            // reserves no vertical space.
                            if (engine.GetText() != null && engine.GetText().Length > 0)
                            {
                                SizeF stringSize = layoutOptions.MeasureText(engine.GetText(),
                                                                 g,
                                                                 this.TextFont,
                                                                 SizeF.Empty,
                                                                 false);

                                textHeight = stringSize.Height;
                            }

                            // The measurement was in inches because of the Graphics page unit, so
                            // it is converted to the engine unit before being subtracted from the
                            // engine height.
                            textHeight = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, textHeight, engine.GetUnit());

                            //Text below bar code (caption)
                            double textHeightCaption = 0d;

                            // The caption line is measured only when AddChecksum is set; otherwise
                            // no caption height is reserved.
                            if (engine.GetAddChecksum())
                            {
                                string textCaption;

                                // Notice text wins unless it is null or only white space; the
                                // encoded result is used in its place.
                                if (engine.GetNoticeText() != null && engine.GetNoticeText().Trim() != string.Empty)
                                    textCaption = engine.GetNoticeText();
                                else
                                    textCaption = engine.Result;

                                // The caption is measured with Font, whereas the text above was
                                // measured with TextFont.
                                if (textCaption != null && textCaption.Length > 0)
                                {
                                    if (engine.GetSymbology() == Symbology.Isbt128 && string.IsNullOrEmpty(engine.GetNoticeText()))
                                    {
                                        SizeF stringSize = layoutOptions.MeasureText(textCaption,
                                                                         g,
                                                                         this.Font,
                                                                         SizeF.Empty,
                                                                         false);

                                        textHeightCaption = stringSize.Height;
                                    }
                                    else
                                    {
                                        SizeF stringSize = layoutOptions.MeasureText(textCaption,
                                                                                  g,
                                                                                 this.Font,
                                                                                 SizeF.Empty,
                                                                                 false);

                                        textHeightCaption = stringSize.Height;
                                    }
                                }
                            }

                            textHeightCaption = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, textHeightCaption, engine.GetUnit());

                            // The vertical scale factor follows the same pattern as the horizontal
                            // one: height left after margins, both text heights, top and bottom
                            // quiet zones and both borders, divided by the natural symbol height.
                            double barcodeFinalHeight = BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / symbolSize.GetY();
                            // The extra guard-bar length is captured before bar heights are
                            // rescaled, so guard bars keep the same absolute overhang below the
                            // other bars afterwards.
                            double extraBarHeight = engine.GetGuardBarHeight() - engine.GetBarHeight();

                            // Text and margins taller than the whole height leave a zero or
                            // negative factor, which fails the fit.
                            if (barcodeFinalHeight <= 0d)
                                throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));

                            // Bar heights of height-modulated symbologies scale by the vertical
                            // factor only.
                            engine.SetShortBarHeight(engine.GetShortBarHeight() * barcodeFinalHeight);
                            engine.SetTallBarHeight(engine.GetTallBarHeight() * barcodeFinalHeight);
                            engine.SetPostalTallBarHeight(engine.GetPostalTallBarHeight() * barcodeFinalHeight);

                            //Updating module sizes according min of the barcode final width and height
                            double moduleSize = engine.GetQRCodeModuleSize() * (barcodeFinalWidth <= barcodeFinalHeight ? barcodeFinalWidth : barcodeFinalHeight);
                            // Module sizes use the smaller of the two factors so square modules
                            // fit in both directions: with factors 4 and 3 the module becomes
                            // three times the one-dot baseline.
                            engine.SetQRCodeModuleSize(moduleSize);
                            engine.SetDataMatrixModuleSize(moduleSize);
                            engine.SetDotCodeModuleSize(moduleSize);
                            engine.SetAztecModuleSize(moduleSize);
                            engine.SetHanXinModuleSize(moduleSize);
                            engine.SetJabModuleSize(moduleSize);
                            engine.SetUltracodeModuleSize(moduleSize);

                            // This symbology is scaled with the factors swapped, bar width by the
                            // vertical factor and bar height by the horizontal one.
                            if (engine.GetSymbology() == Symbology.UspsHorizontalBars)
                            {
                                engine.SetBarWidth(engine.GetBarWidth() * barcodeFinalHeight);
                                engine.SetBarHeight(engine.GetBarHeight() * barcodeFinalWidth);
                            }
                            else if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709348949)) > -1)
                            {
                                // For symbologies whose name contains this substring, the bar
                                // width follows the horizontal factor while the bar height is
                                // worked out by one of the cases below.
                                engine.SetBarWidth(engine.GetBarWidth() * barcodeFinalWidth);

                                // When the render info has this entry, the symbol is checked as
                                // stacked rows: row count times bar height plus a separator of
                                // three bar widths between each pair of rows must fit in the
                                // available height.
                                if (engine.GetRenderInfo()[LocalizedText.GetString(-1709373405)] != null)
                                {
                                    // The render info value is unboxed as int, so an entry of
                                    // another type would throw here.
                                    double rowCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709373405)];

                                    // For example 4 rows of 0.2 with a bar width of 0.01 need 0.8
                                    // plus 0.09, which must not exceed the height left after
                                    // margins, text, quiet zones and borders.
                                    if (engine.GetBarHeight() * rowCount + engine.GetBarWidth() * 3d * (rowCount - 1d) > engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d)
                                    {
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                    }
                                }
                                else if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709348967)) > -1)
                                {
                                    // The remaining height, less a three-bar-width separator, is
                                    // split evenly into two bar heights.
                                    engine.SetBarHeight((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBarWidth() * 3d - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / 2d);
                                    // Bars shorter than one bar width are rejected.
                                    if (engine.GetBarHeight() < engine.GetBarWidth())
                                    {
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                    }

                                    // When the name also contains this further substring and a
                                    // module count is present, the module area (bar width times
                                    // bar ratio times module count) and one extra separator are
                                    // subtracted as well before the height is halved.
                                    if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709348977)) > -1 && engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)] != null)
                                    {
                                        double modulesCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)];
                                        double separator = engine.GetBarWidth();
                                        engine.SetBarHeight((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBarWidth() * 3d - separator - engine.GetBarWidth() * engine.GetBarRatio() * modulesCount - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / 2d);
                                    }

                                    // Subtracting the module area can drive the height to zero or
                                    // below, which fails the fit.
                                    if (engine.GetBarHeight() <= 0d)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                }
                                else
                                {
                                    // Here the bar height is simply scaled, and the check requires
                                    // the height left after the module area and separators to hold
                                    // at least 14 bar widths.
                                    if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709348977)) > -1 && engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)] != null)
                                    {
                                        double modulesCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)];
                                        double separator = engine.GetBarWidth();
                                        engine.SetBarHeight(engine.GetBarHeight() * barcodeFinalHeight);
                                        if (engine.GetBarWidth() * 14d > engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBarWidth() - separator - engine.GetBarWidth() * engine.GetBarRatio() * modulesCount - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d)
                                        {
                                            throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                        }
                                    }
                                    else
                                    {
                                        // Without a module count the same 14-bar-width minimum is
                                        // checked against the full height left after text,
                                        // margins, quiet zones and borders.
                                        engine.SetBarHeight(engine.GetBarHeight() * barcodeFinalHeight);
                                        if (engine.GetBarWidth() * 14d > engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d)
                                        {
                                            throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                        }
                                    }

                                    // A non-positive scaled bar height also fails the fit.
                                    if (engine.GetBarHeight() <= 0d)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                }
                            }
                            else
                            {
                                // Default case: bar width follows the horizontal factor and bar
                                // height the vertical factor.
                                engine.SetBarWidth(engine.GetBarWidth() * barcodeFinalWidth);
                                engine.SetBarHeight(engine.GetBarHeight() * barcodeFinalHeight);

                                // Bearer bars above and below take their width twice out of the
                                // bar height.
                                if (engine.HasBearerBars)
                                {
                                    engine.SetBarHeight(engine.GetBarHeight() - engine.GetBearerBarWidth() * 2d);
                                }

                                // Guard bars are rebuilt from the new bar height plus the overhang
                                // saved before scaling.
                                engine.SetGuardBarHeight(engine.GetBarHeight() + extraBarHeight);

                                // For names containing this substring with a module count, the bar
                                // height is recomputed from the whole height instead of scaled,
                                // leaving room for the module area and a separator.
                                if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709348977)) > -1 && engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)] != null)
                                {
                                    double modulesCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)];
                                    double separator = 0d;

                                    // The separator is six bar widths for names with either of the
                                    // first two substrings, one bar width for the third, and zero
                                    // otherwise.
                                    if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709349256)) > -1 || engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709349278)) > -1)
                                    {
                                        separator = engine.GetBarWidth() * 6d;
                                    }
                                    else if (engine.GetSymbology().ToString().IndexOf(LocalizedText.GetString(-1709349268)) > -1)
                                    {
                                        separator = engine.GetBarWidth();
                                    }

                                    // For example a height of 1, with 0.1 of text and no margins,
                                    // quiet zones, borders or separator, and a module area of 0.01
                                    // × 2 × 10 = 0.2, leaves 0.7 for the bars.
                                    engine.SetBarHeight(engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - separator - engine.GetBarWidth() * engine.GetBarRatio() * modulesCount - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d);
                                    engine.SetGuardBarHeight(engine.GetBarHeight() + extraBarHeight);

                                    // A bar height below one dot of savedDpi cannot be printed, so
                                    // the fit fails; the later check catches zero or negative
                                    // heights.
                                    if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetBarHeight()) < 1d / savedDpi)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));

                                    if (engine.GetBarHeight() <= 0d)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                }
                                else if (engine.GetSymbology() == Symbology.Code16k || engine.GetSymbology() == Symbology.Code49 || engine.GetSymbology() == Symbology.CodablockF || engine.GetSymbology() == Symbology.HibcLicCodablockF || engine.GetSymbology() == Symbology.HibcPasCodablockF)
                                {
                                    // The row count defaults to one and is replaced from render
                                    // info for each of the listed stacked symbologies.
                                    double rowCount = 1d;

                                    if (engine.GetSymbology() == Symbology.Code16k)
                                    {
                                        // For this symbology the rows are separated by
                                        // bearer-bar-width lines, rows + 1 of them counting the
                                        // outer ones, and the rest of the height is shared evenly
                                        // among the rows.
                                        rowCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709361927)];
                                        engine.SetBarHeight((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBearerBarWidth() * (rowCount + 1d) - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / rowCount);
                                    }
                                    else if (engine.GetSymbology() == Symbology.Code49)
                                    {
                                        // Here the rows + 1 separators are one bar width each;
                                        // with 4 rows, 0.01 bar width and 1 inch available, each
                                        // row gets (1 − 0.05) / 4 = 0.2375.
                                        rowCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709367245)];
                                        engine.SetBarHeight((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBarWidth() * (rowCount + 1d) - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / rowCount);
                                    }
                                    else if (engine.GetSymbology() == Symbology.CodablockF || engine.GetSymbology() == Symbology.HibcLicCodablockF || engine.GetSymbology() == Symbology.HibcPasCodablockF)
                                    {
                                        // The Codablock F variants use the same one-bar-width
                                        // separators with their own row-count entry.
                                        rowCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709362485)];
                                        engine.SetBarHeight((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - engine.GetBarWidth() * (rowCount + 1d) - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / rowCount);
                                    }

                                    // Row heights below one dot or at zero fail in the same way as
                                    // the other stacked cases.
                                    if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetBarHeight()) < 1d / savedDpi)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));

                                    if (engine.GetBarHeight() <= 0d)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                }
                                else if (engine.GetSymbology() == Symbology.Tlc39 && engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)] != null)
                                {
                                    // This symbology takes its module count from render info and
                                    // reserves one bar width as separator before the bar height is
                                    // derived.
                                    double modulesCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)];
                                    double separator = engine.GetBarWidth();

                                    engine.SetBarHeight(engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - separator - engine.GetBarWidth() * engine.GetBarRatio() * modulesCount - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d);
                                    // The guard bar is rebuilt after the height recalculation so
                                    // the saved overhang stays relative to the new bar height.
                                    engine.SetGuardBarHeight(engine.GetBarHeight() + extraBarHeight);

                                    if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetBarHeight()) < 1d / savedDpi)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));

                                    if (engine.GetBarHeight() <= 0d)
                                        throw new BarcodeException(17000, LocalizedText.GetString(-1709348924));
                                }
                            }

                            if (engine.GetSymbology() == Symbology.Pdf417 || engine.GetSymbology() == Symbology.CompactPdf417 ||
                                engine.GetSymbology() == Symbology.MacroPdf417 || engine.GetSymbology() == Symbology.MicroPdf417)
                            {
                                // The bar ratio for the PDF417 family becomes the row height in
                                // bar widths: 1 inch of available height over 10 rows with a bar
                                // width of 0.01 gives a ratio of 10. The row count comes from the
                                // same render info entry that holds the module count for other
                                // symbologies.
                                double columnsBarcodeCount = (int)engine.GetRenderInfo()[LocalizedText.GetString(-1709359867)];
                                engine.SetBarRatio((engine.GetHeight() - engine.GetTopMargin() - engine.GetBottomMargin() - textHeight - textHeightCaption - engine.GetQuietzone().Top - engine.GetQuietzone().Bottom - engine.GetBorderWidth() * 2d) / columnsBarcodeCount / engine.GetBarWidth());

                                // Rows shorter than two bar widths are rejected.
                                if (engine.GetBarRatio() < 2d)
                                    throw new BarcodeException(17000, LocalizedText.GetString(-1709349290));
                            }
                            else if (engine.GetSymbology() == Symbology.MaxiCode)
                            {
                                // This symbology is not rescaled; the fit fails when Width or
                                // Height in inches is smaller than the natural symbol size.
                                if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetWidth()) < symbolSize.GetX() ||
                                    BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetHeight()) < symbolSize.GetY())
                                {
                                    throw new BarcodeException(17000, LocalizedText.GetString(-1709349317));
                                }
                            }
                            else if (engine.GetSymbology() == Symbology.Postnet || engine.GetSymbology() == Symbology.Planet)
                            {
                                // The tall bar, scaled above, must still cover at least one
                                // printer dot.
                                if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetTallBarHeight()) < 1d / savedDpi)
                                    throw new BarcodeException(17000, LocalizedText.GetString(-1709349317));
                            }
                            else if (engine.GetSymbology() == Symbology.AustraliaPost || engine.GetSymbology() == Symbology.JapanPost ||
                                engine.GetSymbology() == Symbology.RoyalMail || engine.GetSymbology() == Symbology.RoyalTpgPostKix || engine.GetSymbology() == Symbology.SingaporePost
                                || engine.GetSymbology() == Symbology.UspsIntelligentMail || engine.GetSymbology() == Symbology.UspsOneCode4CB)
                            {
                                // The same one-dot minimum applies to the tall bar of the other
                                // postal symbologies.
                                if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetPostalTallBarHeight()) < 1d / savedDpi)
                                    throw new BarcodeException(17000, LocalizedText.GetString(-1709349317));
                            }

                            // Last check for every symbology: the final bar width must be at least
                            // one dot of savedDpi.
                            if (BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetBarWidth()) < 1d / savedDpi)
                                throw new BarcodeException(17000, LocalizedText.GetString(-1709349317));
                        }
                    }
                }

                //finish rendering information notification
                engine.Build();
                // After this final build the engine is disabled, so later calls skip layout until
                // it is enabled again.
                engine.SetEnabled(false);
            }
        }

        /// <summary>
        /// Reads owner and key from application settings when no owner is set, chooses the advanced
        /// or standard key parts, and validates the pair with LicenseValidator.
        /// </summary>
        private void LoadLicense()
        {
            if (LicenseOwner == null || LicenseOwner.Length == 0)
            {
                // Both values come from the legacy AppSettings collection under keys taken from
                // Resources; missing entries give null.
                LicenseOwner = System.Configuration.ConfigurationSettings.AppSettings.Get(Resources.Name);
                LicenseKey = System.Configuration.ConfigurationSettings.AppSettings.Get(Resources.Description);
            }

            // The three parts are always chosen together from the same set, never mixed between
            // sets.
            byte[] pass = null;
            byte[] sig = null;
            byte[] mkey = null;

            // Symbologies that use the special license, and owners containing Resources.Title,
            // validate against the advanced key parts. All others use the standard ones.
            if (RenderOptions.UsesSpecialLicense(this.Symbology))
            {
                pass = LicenseValidator.AdvancedKeyPart1;
                sig = LicenseValidator.AdvancedKeyPart2;
                mkey = LicenseValidator.AdvancedKeyPart3;
            }
            else if (LicenseOwner != null && LicenseOwner.IndexOf(Resources.Title) != -1)
            {
                pass = LicenseValidator.AdvancedKeyPart1;
                sig = LicenseValidator.AdvancedKeyPart2;
                mkey = LicenseValidator.AdvancedKeyPart3;
            }
            else
            {
                pass = LicenseValidator.StandardKeyPart1;
                sig = LicenseValidator.StandardKeyPart2;
                mkey = LicenseValidator.StandardKeyPart3;
            }

            // When Check returns true, the text colour, text and text font are replaced with the
            // bar colour and values built from resource bytes, overriding anything the caller set.
            if (LicenseValidator.Check(LicenseOwner, LicenseKey, pass, sig, mkey))
            {
                this.TextForeColor = BarColor;
                this.Text = System.Text.Encoding.UTF8.GetString(Resources.KeyBytes);
                this.TextFont = new Font(System.Text.Encoding.UTF8.GetString(Resources.DataBytes), (float)Resources.DataLength);
            }

        }

        /// <summary>
        /// Paints the background rectangle, the barcode and an optional rounded border in inches,
        /// choosing the box size by auto size, proportional fit or fixed size, and swapping width
        /// and height for 90 and 270 degree rotation.
        /// </summary>
        private void PaintWithBackgroundAndBorder(Graphics graphic, PointF pt, SizeF barsAreaSize)
        {
            //Render background first, then render the barcode, as this last one may use a background image
            float borderWidth;
            // The margin is twice the text spacing; it is removed from the bars area width only,
            // not from the height.
            float margin = (float)(BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetTextSpacing())) * 2f;

            SizeF barcodeSize = SizeF.Empty;

            // An empty bars area stays empty, leaving the size for MeasureBarcode to derive.
            if (barsAreaSize != SizeF.Empty)
            {
                barcodeSize = new SizeF((float)BarcodeUtils2.ToInches(engine.GetUnit(), barsAreaSize.Width) - margin, (float)BarcodeUtils2.ToInches(engine.GetUnit(), barsAreaSize.Height));
            }

            // The border width is converted from BarcodeUnit, whereas the margin above uses the
            // engine unit.
            borderWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.BorderWidth));

            // Snapping happens before layout so LayoutBarcode and MeasureBarcode both see the
            // rounded values.
            if (this.SnapsToDevicePixels)
            {
                margin = (float)(BarcodeUtils2.SnapToResolution(margin, this.BarcodeUnit, graphic.DpiX));
                barcodeSize = new SizeF((float)(BarcodeUtils2.SnapToResolution(barcodeSize.Width, this.BarcodeUnit, graphic.DpiX)), (float)(BarcodeUtils2.SnapToResolution(barcodeSize.Height, this.BarcodeUnit, graphic.DpiY)));

                borderWidth = (float)(BarcodeUtils2.SnapToResolution(borderWidth, this.BarcodeUnit, graphic.DpiX));

                ConvertUnitsTo(graphic.DpiX);
            }

            //prepare the barcode information before start drawing
            LayoutBarcode();

            // The measured overall size is stored in the shared origin field, and every size and
            // centring calculation below reads it.
            origin = layoutOptions.MeasureBarcode(engine, 1f, barcodeSize);

            float bWidth = 0;
            float bHeight = 0;
            // Auto size makes the box the measured symbol plus a border on each side.
            if (autoSizeEnabled)
            {
                if (engine.GetRotate() == Rotate.Normal || engine.GetRotate() == Rotate.Degree180)
                {
                    bWidth = (float)origin.GetX() + borderWidth * 2;
                    bHeight = (float)origin.GetY() + borderWidth * 2;
                }
                else
                {
                    bHeight = (float)origin.GetX() + borderWidth * 2;
                    bWidth = (float)origin.GetY() + borderWidth * 2;
                }
            }
            else if (fitProportional)
            {
                // With proportional fit the box is exactly Width by Height; the border is drawn
                // inside it because the pen is inset.
                if (engine.GetRotate() == Rotate.Normal || engine.GetRotate() == Rotate.Degree180)
                {
                    bWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width));
                    bHeight = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height));
                }
                else
                {
                    bHeight = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width));
                    bWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height));
                }
            }
            else
            {
                // Fixed size adds the border outside Width and Height, so the box grows by twice
                // the border width.
                if (engine.GetRotate() == Rotate.Normal || engine.GetRotate() == Rotate.Degree180)
                {
                    bWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) + borderWidth * 2;
                    bHeight = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) + borderWidth * 2;
                }
                else
                {
                    bHeight = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) + borderWidth * 2;
                    bWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) + borderWidth * 2;
                }
            }

            // The current scale is read before the container and set again inside it, together
            // with the inch unit, so the caller's scale still applies to everything drawn in
            // inches.
            float pageScale = graphic.PageScale;
            GraphicsContainer state = graphic.BeginContainer();

            graphic.PageUnit = GraphicsUnit.Inch;
            graphic.PageScale = pageScale;

            // The caller's point is in BarcodeUnit and is converted to match the inch page unit.
            PointF enclPt = new PointF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, pt.X), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, pt.Y));

            //draw background covering the area
            using (SolidBrush bgBrush = new SolidBrush(this.BackColor))
            {
                // The background is filled first because the barcode drawn next may rely on it, as
                // the comment above states.
                graphic.FillRectangle(bgBrush, new RectangleF(enclPt.X, enclPt.Y, bWidth, bHeight));
            }

            //draw the barcode
            PointF newPoint = new PointF(enclPt.X + borderWidth, enclPt.Y + borderWidth);
            // Auto size keeps the barcode inset by one border width; the other modes centre it in
            // the box.
            if (!autoSizeEnabled)
            {
                if (fitProportional)
                {
                    if (engine.GetRotate() == Rotate.Normal || engine.GetRotate() == Rotate.Degree180)
                    {
                        // Centring divides the spare space by two: a 3 inch width holding a 2 inch
                        // symbol starts 0.5 inch in.
                        newPoint.X = enclPt.X + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) - (float)origin.GetX()) / 2;
                        newPoint.Y = enclPt.Y + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) - (float)origin.GetY()) / 2;
                    }
                    else
                    {
                        // For 90 and 270 degree rotation Width maps to the vertical offset and
                        // Height to the horizontal one.
                        newPoint.Y = enclPt.Y + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) - (float)origin.GetX()) / 2;
                        newPoint.X = enclPt.X + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) - (float)origin.GetY()) / 2;
                    }
                }
                else
                {
                    if (engine.GetRotate() == Rotate.Normal || engine.GetRotate() == Rotate.Degree180)
                    {
                        // In fixed size the box includes both borders, so with Width 3, border 0.1
                        // and symbol 2 the offset is (3 + 0.2 − 2) / 2 = 0.6.
                        newPoint.X = enclPt.X + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) + borderWidth * 2 - (float)origin.GetX()) / 2;
                        newPoint.Y = enclPt.Y + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) + borderWidth * 2 - (float)origin.GetY()) / 2;
                    }
                    else
                    {
                        newPoint.Y = enclPt.Y + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Width)) + borderWidth * 2 - (float)origin.GetX()) / 2;
                        newPoint.X = enclPt.X + ((float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.Height)) + borderWidth * 2 - (float)origin.GetY()) / 2;
                    }
                }
            }

            // The barcode is painted after the background, and PaintBarcode runs LayoutBarcode
            // again; by then the engine is disabled, so that second call skips layout.
            PaintBarcode(graphic, newPoint, barcodeSize);

            //draw Border around the background
            if (BorderWidth > 0 && BorderColor != Color.Transparent)
            {
                // An inset pen keeps the stroke inside the rectangle, so the border covers the
                // edge of the background instead of spilling past it.
                using (Pen p = new Pen(BorderColor, borderWidth))
                {
                    p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                    graphic.DrawPath(p, BarcodeRenderer.CreateRoundRectPath(new RectangleF(enclPt.X, enclPt.Y, bWidth, bHeight), (float)this.BorderRadius));
                }
            }

            // Closing the container restores the caller's page unit and scale.
            graphic.EndContainer(state);
        }

        /// <summary>
        /// Records the barcode as an EMF into the given stream at the given resolution, using the
        /// same background, barcode and border order as the on-screen painter but with the box
        /// always sized from the measured symbol.
        /// </summary>
        private void WriteMetafileToStream(Stream sr, float dpi, SizeF SourceRectSize)
        {
            // The engine scale factor holds the target dpi only while the metafile is recorded;
            // the finally block resets it to −1 even when drawing throws.
            engine.ScaleFactor = dpi;

            try
            {
                // A Graphics for the null window handle supplies a screen device context, which
                // the Metafile constructor uses as its reference device.
                using (Graphics refGraphic = Graphics.FromHwndInternal(System.IntPtr.Zero))
                {
                    IntPtr tmpHdc = refGraphic.GetHdc();

                    // EmfOnly records plain EMF records without EMF+ records.
                    using (Metafile mf = new Metafile(sr, tmpHdc, EmfType.EmfOnly))
                    {
                        // As in PaintWithBackgroundAndBorder, twice the text spacing is taken from
                        // the source width, and an empty size stays empty.
                        float margin = (float)(BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetTextSpacing())) * 2f;

                        SizeF tmpSourceRectSize = SizeF.Empty;

                        if (SourceRectSize != SizeF.Empty)
                        {
                            tmpSourceRectSize = new SizeF(SourceRectSize.Width - margin, SourceRectSize.Height);
                        }

                        float tmpBorderWidth = (float)(BarcodeUtils2.ToInches(this.BarcodeUnit, this.BorderWidth));

                        // Snapping uses the requested dpi for both axes, since no device
                        // resolution is involved.
                        if (this.SnapsToDevicePixels)
                        {
                            margin = (float)(BarcodeUtils2.SnapToResolution(margin, this.BarcodeUnit, dpi));
                            tmpSourceRectSize = new SizeF((float)(BarcodeUtils2.SnapToResolution(tmpSourceRectSize.Width, this.BarcodeUnit, dpi)), (float)(BarcodeUtils2.SnapToResolution(tmpSourceRectSize.Height, this.BarcodeUnit, dpi)));

                            tmpBorderWidth = (float)(BarcodeUtils2.SnapToResolution(tmpBorderWidth, this.BarcodeUnit, dpi));

                            ConvertUnitsTo(dpi);
                        }

                        //prepare the barcode information before start drawing
                        LayoutBarcode();

                        // Measurement follows layout so that the sizes set by LayoutBarcode are
                        // included.
                        origin = layoutOptions.MeasureBarcode(engine, 1f, tmpSourceRectSize);

                        float bWidth = 0;
                        float bHeight = 0;
                        // The orientation comes from the Rotate property here, and width and
                        // height swap for quarter turns.
                        if (this.Rotate == Rotate.Degree90 || this.Rotate == Rotate.Degree270)
                        {
                            bHeight = (float)origin.GetX() + tmpBorderWidth * 2;
                            bWidth = (float)origin.GetY() + tmpBorderWidth * 2;
                        }
                        else
                        {
                            bWidth = (float)origin.GetX() + tmpBorderWidth * 2;
                            bHeight = (float)origin.GetY() + tmpBorderWidth * 2;
                        }

                        //Render background first, then render the barcode, as this last one may use a background image
                        using (Graphics targetGraphic = Graphics.FromImage(mf))
                        {
                            // A page scale of dpi / 96 enlarges the recorded drawing relative to
                            // 96 dpi: 300 dpi gives 3.125.
                            targetGraphic.PageUnit = GraphicsUnit.Inch;
                            targetGraphic.PageScale = dpi / 96f;

                            //draw background
                            using (SolidBrush bgBrush = new SolidBrush(this.BackColor))
                            {
                                targetGraphic.FillRectangle(bgBrush, new RectangleF(0, 0, bWidth, bHeight));
                            }

                            // The barcode starts one border width in from the metafile origin,
                            // inside the filled background.
                            PaintBarcode(targetGraphic, new PointF(tmpBorderWidth, tmpBorderWidth), tmpSourceRectSize);

                            //draw Border around the background
                            if (BorderWidth > 0 && BorderColor != Color.Transparent)
                            {

                                using (Pen p = new Pen(BorderColor, tmpBorderWidth))
                                {
                                    p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                                    targetGraphic.DrawPath(p, BarcodeRenderer.CreateRoundRectPath(new RectangleF(0, 0, bWidth, bHeight), (float)this.BorderRadius));
                                }
                            }
                        }

                        // The device context taken by GetHdc is released only after the metafile
                        // Graphics has been disposed.
                        refGraphic.ReleaseHdc();
                    }
                }
            }
            finally
            {
                engine.ScaleFactor = -1f;
            }
        }

        /// <summary>
        /// Records the metafile into memory first and copies it to the file afterwards, so the file
        /// is opened only after recording has succeeded; FileMode.Create replaces an existing file.
        /// </summary>
        private void SaveMetafileToFile(string filename, float dpi, SizeF SourceRectSize)
        {
            using (MemoryStream mf = new MemoryStream())
            {
                this.WriteMetafileToStream(mf, dpi, SourceRectSize);
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    mf.WriteTo(fs);
                }
            }
        }

    }

}
