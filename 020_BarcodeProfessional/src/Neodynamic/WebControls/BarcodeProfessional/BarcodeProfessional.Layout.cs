/*
 * Fits a barcode's dimensions to a target size and renders it into a GDI+ bitmap. The CreateBitmap
 * overloads turn the control's fit size into inches and pass it to RenderBitmap. RenderBitmap
 * builds settings, calls ApplyLayout, measures the symbol, sizes and paints the bitmap, and draws
 * through DrawBarcode. It then rotates the image and converts it for the output format.
 * ApplyLayout works in settings.Unit but forms every scale ratio in inches, and it reports a
 * target that is too small for the symbol by throwing BarcodeException 17000. Its LayoutPending
 * flag makes the scaling step run once per settings object.
 */
namespace Neodynamic.WebControls.BarcodeProfessional
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        /// <summary>
        /// Copies the static default captions into the settings on every call, then lays out at
        /// most once while LayoutPending is set. With AutoFit on and AutoSize off, it does a trial
        /// render with every module one device pixel wide, measures the result, and derives
        /// horizontal and vertical scale factors from the space left inside Width and Height. It
        /// multiplies the dimensions by those factors and checks minimum sizes. For example, at 96
        /// DPI the narrow bar starts at 1/96 inch, and a scaleX of 2 makes it 2/96 inch.
        /// </summary>
        private static void ApplyLayout(ref BarcodeSettings settings, double resolution)
        {
            settings.licenseOwner = defaultCaptionOne;
            settings.licenseKey = defaultCaptionTwo;
            // LayoutPending is cleared at the end, so a second call, such as the one from
            // DrawBarcode after RenderBitmap, skips all scaling.
            if (settings.LayoutPending)
            {
                // AutoSize keeps its own dimensions, so only AutoFit without AutoSize rescales.
                // Every other case goes straight to the final Render.
                if (settings.AutoFit && !settings.AutoSize)
                {
                    // The 1x1 bitmap exists only to supply a Graphics for text measurement. With
                    // PageUnit set to Inch, MeasureText returns inches, which are converted to
                    // settings.Unit later.
                    using (Bitmap measureBitmap = new Bitmap(1, 1))
                    using (Graphics graphics = Graphics.FromImage(measureBitmap))
                    {
                        graphics.PageUnit = GraphicsUnit.Inch;
                        if ((((settings.Symbology == Symbology.Pdf417) || (settings.Symbology == Symbology.CompactPdf417)) || (settings.Symbology == Symbology.MacroPdf417)) || (settings.Symbology == Symbology.MicroPdf417))
                        {
                            // When neither the column count nor the row count is set, the column
                            // count is fixed at 3, so the trial render has a defined PDF417 shape
                            // to measure.
                            if ((settings.Pdf417Columns == 0) && (settings.Pdf417Rows == 0))
                            {
                                settings.Pdf417Columns = 3;
                            }
                        }
                        settings.NarrowBarWidth = BarcodeHelpers.Convert(BarcodeUnit.Inch, 1.0 / resolution, settings.Unit);
                        double narrowBarWidth = settings.NarrowBarWidth;
                        settings.PostalTrackerHeight = narrowBarWidth;
                        settings.JabCodeModuleSize = narrowBarWidth;
                        settings.QRCodeModuleSize = narrowBarWidth;
                        settings.DataMatrixModuleSize = narrowBarWidth;
                        settings.AztecModuleSize = narrowBarWidth;
                        settings.QRCodeModuleSize = narrowBarWidth;
                        settings.HanXinModuleSize = narrowBarWidth;
                        settings.DotCodeModuleSize = narrowBarWidth;
                        // Keeps the TLC39 height-to-width ratio when its narrow bar is reseeded. A
                        // height of 0.25 with a narrow width of 0.01 gives a ratio of 25, so the
                        // new height is 25 × 1/96 inch.
                        double shapeRatio = settings.Tlc39BarHeight / settings.Tlc39NarrowBarWidth;
                        settings.Tlc39NarrowBarWidth = settings.NarrowBarWidth;
                        settings.Tlc39BarHeight = settings.Tlc39NarrowBarWidth * shapeRatio;
                        settings.Render();
                        double bearerBarsWidth = 0.0;
                        // The measured size is in inches, which is why every available dimension
                        // is passed through ToInches before it is divided by it.
                        SymbolMetrics metrics = settings.Bars.GetSize();
                        if (settings.drawBearerBars)
                        {
                            // Bearer bar thickness, top and bottom, is taken off the measured
                            // height, so scaleY scales only the symbol. Only the Frame style also
                            // uses horizontal space, on both sides.
                            metrics.SetHeight(metrics.GetHeight() - BarcodeHelpers.ToInches(settings.Unit, settings.BearerBarWidth * 2.0));
                            if (settings.BearerBarStyle == BearerBarStyle.Frame)
                            {
                                bearerBarsWidth = settings.BearerBarWidth * 2.0;
                            }
                        }
                        double borderWidths = settings.BorderWidth * 2.0;
                        // Available width is Width minus both margins, frame bearer bars, left and
                        // right quiet zones and both borders, divided by the trial width. For
                        // example, Width 3 in, Margin 0.1, quiet zones 0.1 each and no border
                        // leave 2.6 in. With a trial width of 1.3 in, scaleX is 2.
                        double scaleX = BarcodeHelpers.ToInches(settings.Unit, settings.Width - (settings.Margin * 2.0) - bearerBarsWidth - settings.QuietZone.Left - settings.QuietZone.Right - borderWidths) / metrics.GetWidth();
                        // A zero or negative factor means margins, quiet zones and borders alone
                        // fill or exceed the width.
                        if (scaleX <= 0.0)
                        {
                            throw new BarcodeException(17000, ResourceStrings.GetString(2108208996));
                        }
                        // Dimensions that run along the symbol's length follow the horizontal
                        // factor. PostalTrackerHeight was seeded at one pixel, so it ends at
                        // scaleX pixels.
                        settings.PostalTrackerHeight = settings.PostalTrackerHeight * scaleX;
                        settings.PostalBarWidth = settings.PostalBarWidth * scaleX;
                        settings.PharmacodeBarSpacing = settings.PharmacodeBarSpacing * scaleX;
                        settings.Tlc39NarrowBarWidth = settings.Tlc39NarrowBarWidth * scaleX;
                        settings.Tlc39BarHeight = settings.Tlc39BarHeight * scaleX;
                        double captionHeight = 0.0;
                        // Caption height stays 0 when DataText is null or empty. Otherwise it is
                        // measured with the data font in inches and converted to settings.Unit.
                        if ((settings.DataText != null) && (settings.DataText.Length > 0))
                        {
                            SizeF captionSize = barcodeRenderer.MeasureText(settings.DataText, graphics, barcodeRenderer.CreateDataFont(ref settings), SizeF.Empty);
                            captionHeight = captionSize.Height;
                        }
                        captionHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, captionHeight, settings.Unit);
                        double textHeight = 0.0;
                        // Label text height is reserved only when ShowChecksum is set. NoticeText
                        // is used unless it is null or whitespace; otherwise Code is measured.
                        // Null or empty text reserves nothing.
                        if (settings.ShowChecksum)
                        {
                            string text;
                            if ((settings.NoticeText != null) && (settings.NoticeText.Trim() != string.Empty))
                            {
                                text = settings.NoticeText;
                            }
                            else
                            {
                                text = settings.Code;
                            }
                            if ((text != null) && (text.Length > 0))
                            {
                                if ((settings.Symbology == Symbology.Isbt128) && string.IsNullOrEmpty(settings.NoticeText))
                                {
                                    SizeF textSize = barcodeRenderer.MeasureText(text, graphics, barcodeRenderer.CreateLabelFont(ref settings), SizeF.Empty);
                                    textHeight = textSize.Height;
                                }
                                else
                                {
                                    SizeF textSize = barcodeRenderer.MeasureText(text, graphics, barcodeRenderer.CreateLabelFont(ref settings), SizeF.Empty);
                                    textHeight = textSize.Height;
                                }
                            }
                        }
                        textHeight = BarcodeHelpers.Convert(BarcodeUnit.Inch, textHeight, settings.Unit);
                        // Vertical space uses TopMargin and BottomMargin, while the horizontal
                        // calculation used Margin on both sides.
                        double innerHeight = settings.Height - settings.TopMargin - settings.BottomMargin;
                        // The vertical factor is the height left after captions, label text, top
                        // and bottom quiet zones and borders, divided by the measured symbol
                        // height without bearer bars.
                        double scaleY = BarcodeHelpers.ToInches(settings.Unit, innerHeight - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / metrics.GetHeight();
                        // Captured before BarHeight is rescaled, so adding it back later keeps
                        // BarcodeHeight's extension beyond the bars the same absolute size.
                        double guardExtension = settings.BarcodeHeight - settings.BarHeight;
                        if (scaleY <= 0.0)
                        {
                            throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                        }
                        // Postal bar heights follow the vertical factor.
                        settings.PostnetTallBarHeight = settings.PostnetTallBarHeight * scaleY;
                        settings.PostnetShortBarHeight = settings.PostnetShortBarHeight * scaleY;
                        settings.PostalAscenderHeight = settings.PostalAscenderHeight * scaleY;
                        // Square-module symbols take the smaller of the two factors so they fit
                        // both ways. With scaleX 2 and scaleY 1.5, every module becomes 1.5 times
                        // its one-pixel seed.
                        double moduleSize = settings.JabCodeModuleSize * ((scaleX <= scaleY) ? scaleX : scaleY);
                        settings.JabCodeModuleSize = moduleSize;
                        settings.QRCodeModuleSize = moduleSize;
                        settings.DataMatrixModuleSize = moduleSize;
                        settings.AztecModuleSize = moduleSize;
                        settings.QRCodeModuleSize = moduleSize;
                        settings.HanXinModuleSize = moduleSize;
                        settings.DotCodeModuleSize = moduleSize;
                        string symbologyName = settings.Symbology.ToString();
                        // This symbology's bars are stacked vertically, so the roles swap: the
                        // narrow width follows scaleY and the bar length follows scaleX.
                        if (settings.Symbology == Symbology.UspsHorizontalBars)
                        {
                            settings.NarrowBarWidth = settings.NarrowBarWidth * scaleY;
                            settings.BarHeight = settings.BarHeight * scaleX;
                        }
                        else if (symbologyName.IndexOf(ResourceStrings.GetString(2108209073)) > -1)
                        {
                            settings.NarrowBarWidth = settings.NarrowBarWidth * scaleX;
                            // When Extras holds a row count under this key, the bar height is left
                            // as is. The code checks that the rows plus separators three narrow
                            // bars high between them fit. For 3 rows that is 3 × BarHeight + 2 × 3
                            // × NarrowBarWidth.
                            if (settings.Extras[ResourceStrings.GetString(2108227170)] != null)
                            {
                                double rows = (int) settings.Extras[ResourceStrings.GetString(2108227170)];
                                if ((settings.BarHeight * rows) + ((settings.NarrowBarWidth * 3.0) * (rows - 1.0)) > innerHeight - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                            else if (symbologyName.IndexOf(ResourceStrings.GetString(2108209087)) > -1)
                            {
                                // Solves the bar height for two rows that share one separator
                                // three narrow bars high. With 1.0 of inner height, a narrow bar
                                // of 0.02 and no text, each row is (1.0 − 0.06) / 2 = 0.47.
                                settings.BarHeight = (innerHeight - (settings.NarrowBarWidth * 3.0) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / 2.0;
                                if (settings.BarHeight < settings.NarrowBarWidth)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                                // When a composite row count is present, the code also subtracts a
                                // separator one narrow bar high and the composite rows, each
                                // counted as NarrowBarWidth × ResolutionDpi, before halving.
                                if ((symbologyName.IndexOf(ResourceStrings.GetString(2108209045)) > -1) && (settings.Extras[ResourceStrings.GetString(2108214101)] != null))
                                {
                                    double compositeRows = (int) settings.Extras[ResourceStrings.GetString(2108214101)];
                                    double separatorHeight = settings.NarrowBarWidth;
                                    settings.BarHeight = (innerHeight - (settings.NarrowBarWidth * 3.0) - separatorHeight - ((settings.NarrowBarWidth * settings.ResolutionDpi) * compositeRows) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / 2.0;
                                }
                                if (settings.BarHeight <= 0.0)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                            else
                            {
                                // For the remaining names in this family, the bar height is scaled
                                // by scaleY, and the layout is rejected unless 14 narrow bars fit
                                // in the height left after any composite rows and decorations.
                                if ((symbologyName.IndexOf(ResourceStrings.GetString(2108209045)) > -1) && (settings.Extras[ResourceStrings.GetString(2108214101)] != null))
                                {
                                    double compositeRows = (int) settings.Extras[ResourceStrings.GetString(2108214101)];
                                    double separatorHeight = settings.NarrowBarWidth;
                                    settings.BarHeight = settings.BarHeight * scaleY;
                                    if ((settings.NarrowBarWidth * 14.0) > innerHeight - settings.NarrowBarWidth - separatorHeight - ((settings.NarrowBarWidth * settings.ResolutionDpi) * compositeRows) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths)
                                    {
                                        throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                    }
                                }
                                else
                                {
                                    settings.BarHeight = settings.BarHeight * scaleY;
                                    if ((settings.NarrowBarWidth * 14.0) > innerHeight - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths)
                                    {
                                        throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                    }
                                }
                                if (settings.BarHeight <= 0.0)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                        }
                        else
                        {
                            // General linear path: widths follow scaleX and heights follow scaleY.
                            // BarcodeHeight is then rebuilt from the scaled BarHeight plus the
                            // preserved extension.
                            settings.NarrowBarWidth = settings.NarrowBarWidth * scaleX;
                            settings.BarHeight = settings.BarHeight * scaleY;
                            if (settings.drawBearerBars)
                            {
                                // Removes the top and bottom bearer bar thickness so bars and
                                // bearers together stay within the scaled height.
                                settings.BarHeight = settings.BarHeight - (settings.BearerBarWidth * 2.0);
                            }
                            settings.BarcodeHeight = settings.BarHeight + guardExtension;
                            // A composite component overrides the scaled bar height. The bars take
                            // all remaining height after the composite rows and a separator. The
                            // separator is six narrow bars for two name matches, one narrow bar
                            // for a third, and zero otherwise.
                            if ((symbologyName.IndexOf(ResourceStrings.GetString(2108209045)) > -1) && (settings.Extras[ResourceStrings.GetString(2108214101)] != null))
                            {
                                double compositeRows = (int) settings.Extras[ResourceStrings.GetString(2108214101)];
                                double separatorHeight = 0.0;
                                if ((symbologyName.IndexOf(ResourceStrings.GetString(2108209054)) > -1) || (symbologyName.IndexOf(ResourceStrings.GetString(2108209128)) > -1))
                                {
                                    separatorHeight = settings.NarrowBarWidth * 6.0;
                                }
                                else if (symbologyName.IndexOf(ResourceStrings.GetString(2108209138)) > -1)
                                {
                                    separatorHeight = settings.NarrowBarWidth;
                                }
                                settings.BarHeight = innerHeight - separatorHeight - ((settings.NarrowBarWidth * settings.ResolutionDpi) * compositeRows) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths;
                                settings.BarcodeHeight = settings.BarHeight + guardExtension;
                                // Bars shorter than one device pixel cannot be drawn, so the
                                // layout is rejected.
                                if (BarcodeHelpers.ToInches(settings.Unit, settings.BarHeight) < (1.0 / resolution))
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                                if (settings.BarHeight <= 0.0)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                            else if ((((settings.Symbology == Symbology.Code16k) || (settings.Symbology == Symbology.Code49)) || (settings.Symbology == Symbology.CodablockF)) || (settings.Symbology == Symbology.HibcLicCodablockF) || (settings.Symbology == Symbology.HibcPasCodablockF))
                            {
                                // Multi-row linear codes split the free height among rows after
                                // taking out rowCount + 1 separators. Code16k measures its
                                // separators with BearerBarWidth, the others with NarrowBarWidth.
                                // For Code49 with 4 rows, 1.0 inner height and a narrow bar of
                                // 0.02, each row is (1.0 − 0.1) / 4 = 0.225.
                                double rowCount = 1.0;
                                if (settings.Symbology == Symbology.Code16k)
                                {
                                    rowCount = (int) settings.Extras[ResourceStrings.GetString(2108211881)];
                                    settings.BarHeight = (innerHeight - (settings.BearerBarWidth * (rowCount + 1.0)) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / rowCount;
                                }
                                else if (settings.Symbology == Symbology.Code49)
                                {
                                    rowCount = (int) settings.Extras[ResourceStrings.GetString(2108216931)];
                                    settings.BarHeight = (innerHeight - (settings.NarrowBarWidth * (rowCount + 1.0)) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / rowCount;
                                }
                                else if (((settings.Symbology == Symbology.CodablockF) || (settings.Symbology == Symbology.HibcLicCodablockF)) || (settings.Symbology == Symbology.HibcPasCodablockF))
                                {
                                    rowCount = (int) settings.Extras[ResourceStrings.GetString(2108212379)];
                                    settings.BarHeight = (innerHeight - (settings.NarrowBarWidth * (rowCount + 1.0)) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / rowCount;
                                }
                                if (BarcodeHelpers.ToInches(settings.Unit, settings.BarHeight) < (1.0 / resolution))
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                                if (settings.BarHeight <= 0.0)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                            else if ((settings.Symbology == Symbology.Tlc39) && (settings.Extras[ResourceStrings.GetString(2108214101)] != null))
                            {
                                // A TLC39 composite gives its bars all height left after one
                                // separator a narrow bar high and the composite rows, with the
                                // same one-pixel minimum.
                                double compositeRows = (int) settings.Extras[ResourceStrings.GetString(2108214101)];
                                double separatorHeight = settings.NarrowBarWidth;
                                settings.BarHeight = innerHeight - separatorHeight - ((settings.NarrowBarWidth * settings.ResolutionDpi) * compositeRows) - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths;
                                settings.BarcodeHeight = settings.BarHeight + guardExtension;
                                if (BarcodeHelpers.ToInches(settings.Unit, settings.BarHeight) < (1.0 / resolution))
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                                if (settings.BarHeight <= 0.0)
                                {
                                    throw new BarcodeException(17000, ResourceStrings.GetString(2108208970));
                                }
                            }
                        }
                        if ((((settings.Symbology == Symbology.Pdf417) || (settings.Symbology == Symbology.CompactPdf417)) || (settings.Symbology == Symbology.MacroPdf417)) || (settings.Symbology == Symbology.MicroPdf417))
                        {
                            // For the PDF417 family, ResolutionDpi is set to the row height
                            // measured in narrow bars: free height ÷ rows ÷ NarrowBarWidth. For
                            // example, 0.9 ÷ 10 ÷ 0.015 = 6. Values under 2 are rejected.
                            double pdfRows = (int) settings.Extras[ResourceStrings.GetString(2108214101)];
                            settings.ResolutionDpi = (innerHeight - captionHeight - textHeight - settings.QuietZone.Top - settings.QuietZone.Bottom - borderWidths) / pdfRows / settings.NarrowBarWidth;
                            if (settings.ResolutionDpi < 2.0)
                            {
                                throw new BarcodeException(17000, ResourceStrings.GetString(2108209148));
                            }
                        }
                        else if (settings.Symbology == Symbology.MaxiCode)
                        {
                            // MaxiCode is not resized here. The code only requires the target
                            // Width and Height to be at least the trial-measured symbol.
                            if ((BarcodeHelpers.ToInches(settings.Unit, settings.Width) < metrics.GetWidth()) || (BarcodeHelpers.ToInches(settings.Unit, settings.Height) < metrics.GetHeight()))
                            {
                                throw new BarcodeException(17000, ResourceStrings.GetString(2108208673));
                            }
                        }
                        else if ((settings.Symbology == Symbology.Postnet) || (settings.Symbology == Symbology.Planet))
                        {
                            // Postnet and Planet short bars must be at least one device pixel tall
                            // after scaling.
                            if (BarcodeHelpers.ToInches(settings.Unit, settings.PostnetShortBarHeight) < (1.0 / resolution))
                            {
                                throw new BarcodeException(17000, ResourceStrings.GetString(2108208673));
                            }
                        }
                        else if ((((((settings.Symbology == Symbology.AustraliaPost) || (settings.Symbology == Symbology.JapanPost)) || (settings.Symbology == Symbology.RoyalMail)) || (settings.Symbology == Symbology.RoyalTpgPostKix)) || (settings.Symbology == Symbology.SingaporePost)) || (settings.Symbology == Symbology.UspsIntelligentMail) || (settings.Symbology == Symbology.UspsOneCode4CB))
                        {
                            // For four-state postal codes, the ascender height must cover at least
                            // one device pixel.
                            if (BarcodeHelpers.ToInches(settings.Unit, settings.PostalAscenderHeight) < (1.0 / resolution))
                            {
                                throw new BarcodeException(17000, ResourceStrings.GetString(2108208673));
                            }
                        }
                        // Final check for every symbology that reaches this point: the scaled
                        // narrow bar must be at least one device pixel wide.
                        if (BarcodeHelpers.ToInches(settings.Unit, settings.NarrowBarWidth) < (1.0 / resolution))
                        {
                            throw new BarcodeException(17000, ResourceStrings.GetString(2108208673));
                        }
                    }
                }
                // Renders with the final values. Without auto-fit this is the only render. The
                // cleared flag stops the layout from running again.
                settings.Render();
                settings.LayoutPending = false;
            }
        }

        /// <summary>
        /// Lays out the settings at the target Graphics' horizontal DPI before drawing, so module
        /// sizes match that device. When layout already ran, only the caption fields are
        /// reassigned.
        /// </summary>
        private static void DrawBarcode(BarcodeSettings settings, Graphics graphics, PointF location, SizeF barsAreaSize)
        {
            ApplyLayout(ref settings, graphics.DpiX);
            barcodeRenderer.DrawBarcode(settings, graphics, location, barsAreaSize);
        }

        /// <summary>
        /// The CreateBitmap overloads differ only in which of format and DPI they take from the
        /// control. FitBarsAreaToSize is converted from the control's BarcodeUnit to inches only
        /// when both its width and height are non-zero. Otherwise SizeF.Empty is passed, meaning no
        /// fixed bars area.
        /// </summary>
        private static Bitmap CreateBitmap(BarcodeProfessional control)
        {
            SizeF fitSize = SizeF.Empty;
            if ((control.FitBarsAreaToSize.Width != 0f) && (control.FitBarsAreaToSize.Height != 0f))
            {
                fitSize = new SizeF((float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Width), (float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Height));
            }
            return CreateBitmap(control, ToImageFormat(control.ImageFormat), control.Dpi, fitSize);
        }

        /// <summary>
        /// Uses the given format with the control's Dpi and fit size.
        /// </summary>
        private static Bitmap CreateBitmap(BarcodeProfessional control, ImageFormat format)
        {
            SizeF fitSize = SizeF.Empty;
            if ((control.FitBarsAreaToSize.Width != 0f) && (control.FitBarsAreaToSize.Height != 0f))
            {
                fitSize = new SizeF((float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Width), (float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Height));
            }
            return CreateBitmap(control, format, control.Dpi, fitSize);
        }

        /// <summary>
        /// Uses the given DPI with the control's image format and fit size.
        /// </summary>
        private static Bitmap CreateBitmap(BarcodeProfessional control, float dpi)
        {
            SizeF fitSize = SizeF.Empty;
            if ((control.FitBarsAreaToSize.Width != 0f) && (control.FitBarsAreaToSize.Height != 0f))
            {
                fitSize = new SizeF((float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Width), (float) BarcodeHelpers.ToInches(control.BarcodeUnit, (double) control.FitBarsAreaToSize.Height));
            }
            return CreateBitmap(control, ToImageFormat(control.ImageFormat), dpi, fitSize);
        }

        /// <summary>
        /// Uses the same DPI for both axes.
        /// </summary>
        private static Bitmap CreateBitmap(BarcodeProfessional control, ImageFormat format, float dpi, SizeF fitSize) => 
            RenderBitmap(control, format, dpi, dpi, fitSize);

        /// <summary>
        /// Renders unrotated, then rotates the finished bitmap. Size comes from one of three modes:
        /// measured size with AutoSize, Width × Height with FitProportional, or Width × Height plus
        /// border otherwise. The caller owns the returned bitmap. When a format conversion runs,
        /// the intermediate bitmaps are disposed and a new one is returned.
        /// </summary>
        private static Bitmap RenderBitmap(BarcodeProfessional control, ImageFormat format, float dpiX, float dpiY, SizeF fitSize)
        {
            BarcodeSettings settings = control.BuildImage();
            Bitmap bitmap = null;
            // Margins are in inches, counted on both sides. The bars area loses them from its
            // width only, not its height.
            float margins = ((float) BarcodeHelpers.ToInches(settings.Unit, settings.Margin)) * 2f;
            SizeF barsAreaSize = SizeF.Empty;
            if (fitSize != SizeF.Empty)
            {
                barsAreaSize = new SizeF(fitSize.Width - margins, fitSize.Height);
            }
            Rotate rotation = settings.Rotation;
            settings.Rotation = Rotate.None;
            float border = (float) BarcodeHelpers.ToInches(settings.Unit, settings.BorderWidth);
            // When snapping, margins, bars area and border are rounded to device-pixel increments,
            // and the dimensions are scaled before layout, so ApplyLayout works from aligned
            // values.
            if (control.SnapsToDevicePixels)
            {
                margins = (float) BarcodeHelpers.RoundToIncrement((double) margins, control.BarcodeUnit, (double) dpiX);
                barsAreaSize = new SizeF((float) BarcodeHelpers.RoundToIncrement((double) barsAreaSize.Width, control.BarcodeUnit, (double) dpiX), (float) BarcodeHelpers.RoundToIncrement((double) barsAreaSize.Height, control.BarcodeUnit, (double) dpiY));
                border = (float) BarcodeHelpers.RoundToIncrement((double) border, control.BarcodeUnit, (double) dpiX);
                ScaleDimensions(ref settings, dpiX);
            }
            ApplyLayout(ref settings, dpiX);
            // Measures the laid-out symbol at scale 1 inside the optional bars area. The result
            // sets the bitmap size in AutoSize mode and the centring offset in the other modes.
            SymbolMetrics renderedBarcode = barcodeRenderer.MeasureBarcode(settings, 1f, barsAreaSize);
            float width = 0f;
            float height = 0f;
            // AutoSize adds the border on both sides of the measured symbol. FitProportional keeps
            // exactly Width × Height, so the border falls inside it. The default mode grows the
            // image by the border.
            if (control.AutoSize)
            {
                width = ((float) renderedBarcode.GetWidth()) + (border * 2f);
                height = ((float) renderedBarcode.GetHeight()) + (border * 2f);
            }
            else if (control.FitProportional)
            {
                width = (float) BarcodeHelpers.ToInches(settings.Unit, settings.Width);
                height = (float) BarcodeHelpers.ToInches(settings.Unit, settings.Height);
            }
            else
            {
                width = ((float) BarcodeHelpers.ToInches(settings.Unit, settings.Width)) + (border * 2f);
                height = ((float) BarcodeHelpers.ToInches(settings.Unit, settings.Height)) + (border * 2f);
            }
            // Pixel dimensions come from the inch size times DPI through CeilingMultiply, one axis
            // at a time.
            int pixelWidth = BarcodeHelpers.CeilingMultiply((double) width, (double) dpiX);
            int pixelHeight = BarcodeHelpers.CeilingMultiply((double) height, (double) dpiY);
            bitmap = new Bitmap(pixelWidth, pixelHeight);
            // Setting the resolution makes inch page units map to dpiX and dpiY pixels when
            // drawing.
            bitmap.SetResolution(dpiX, dpiY);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.PageUnit = GraphicsUnit.Inch;
                // Clear and FillRectangle together paint the whole image in BackColor before
                // drawing.
                graphics.Clear(settings.BackColor);
                using (SolidBrush backBrush = new SolidBrush(settings.BackColor))
                {
                    graphics.FillRectangle(backBrush, new RectangleF(0f, 0f, width, height));
                }
                // AutoSize places the symbol just inside the border. The other modes centre it.
                // For example, Width 3, border 0.05 and a measured width of 2.5 give X = (3 + 0.1
                // − 2.5) / 2 = 0.3.
                PointF location = new PointF(border, border);
                if (!control.AutoSize)
                {
                    if (control.FitProportional)
                    {
                        location.X = (((float) BarcodeHelpers.ToInches(settings.Unit, settings.Width)) - ((float) renderedBarcode.GetWidth())) / 2f;
                        location.Y = (((float) BarcodeHelpers.ToInches(settings.Unit, settings.Height)) - ((float) renderedBarcode.GetHeight())) / 2f;
                    }
                    else
                    {
                        location.X = ((((float) BarcodeHelpers.ToInches(settings.Unit, settings.Width)) + (border * 2f)) - ((float) renderedBarcode.GetWidth())) / 2f;
                        location.Y = ((((float) BarcodeHelpers.ToInches(settings.Unit, settings.Height)) + (border * 2f)) - ((float) renderedBarcode.GetHeight())) / 2f;
                    }
                }
                DrawBarcode(settings, graphics, location, barsAreaSize);
                // The border is drawn after the symbol with an inset pen, so its full width stays
                // inside the image. Its corners are rounded by BorderRadius. A fully transparent
                // border colour skips the drawing.
                if (border > 0f)
                {
                    Color borderColor = settings.BorderColor;
                    if (borderColor.A != 0)
                    {
                        using (Pen borderPen = new Pen(settings.BorderColor, border))
                        {
                            borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                            graphics.DrawPath(borderPen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(0f, 0f, width, height), (float) settings.BorderRadius));
                        }
                    }
                }
            }
            settings.Rotation = rotation;
            // A 90° or 270° rotation swaps the bitmap's width and height. Any other value leaves
            // the image unrotated.
            if (rotation == Rotate.Degree90)
            {
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (rotation == Rotate.Degree270)
            {
                bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else if (rotation == Rotate.Degree180)
            {
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            if (bitmap != null)
            {
                Color backColor = settings.BackColor;
                // For PNG with a fully transparent back colour, pixels of that colour are made
                // transparent, because the fill drew it as a solid colour.
                if ((backColor.A == 0) && (format == System.Drawing.Imaging.ImageFormat.Png))
                {
                    bitmap.MakeTransparent(settings.BackColor);
                }
                else if ((format == System.Drawing.Imaging.ImageFormat.Gif) && control.HighQualityGif)
                {
                    // High-quality GIF disposes the drawn bitmap on exit and returns a dithered
                    // copy. A transparent background uses palette dithering, and anything else
                    // uses DitherBitmap. With Monochrome, the dithered copy is converted and
                    // disposed in turn.
                    using (bitmap)
                    {
                        backColor = settings.BackColor;
                        if (backColor.A == 0)
                        {
                            if (control.Monochrome)
                            {
                                using (Bitmap paletted = BitmapUtils.DitherBitmapToPalette(bitmap, false, false))
                                {
                                    return BitmapUtils.ConvertToMonochrome(paletted);
                                }
                            }
                            return BitmapUtils.DitherBitmapToPalette(bitmap, false, false);
                        }
                        if (control.Monochrome)
                        {
                            using (Bitmap dithered = BitmapUtils.DitherBitmap(bitmap))
                            {
                                return BitmapUtils.ConvertToMonochrome(dithered);
                            }
                        }
                        return BitmapUtils.DitherBitmap(bitmap);
                    }
                }
                // Other formats with Monochrome return a converted copy, and the drawn bitmap is
                // disposed.
                if (control.Monochrome)
                {
                    using (bitmap)
                    {
                        return BitmapUtils.ConvertToMonochrome(bitmap);
                    }
                }
                // Every other case returns the drawn bitmap unchanged.
                return bitmap;
            }
            return null;
        }
    }
}
