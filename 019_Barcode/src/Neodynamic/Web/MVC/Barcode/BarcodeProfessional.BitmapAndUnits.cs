/*
 * Turns the configured barcode into output: raster images in GDI+ formats, EMF through the
 * metafile renderer and EPS text, with helpers that convert or pixel-snap every size property,
 * release the fonts, clone the settings and test whether the engine can build a symbol. A raster
 * save to a stream calls GetBarcodeBitmap. That method runs ApplyLayout, measures the symbol
 * through _renderer into _barcodeFullSize, sizes and clears a bitmap and draws with
 * DrawBarcodeWithBackground. It then post-processes for PNG transparency, GIF palettes or
 * monochrome before the encoder writes the result. File saves open a FileStream and defer to the
 * stream path. With SnapsToDevicePixels, rendering calls SetDeviceDpi, whose rewritten size
 * properties and _dpi outlast the call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// The piece of BarcodeProfessional that the other pieces call but that is not in part 019:
    /// bitmap rendering, the inner Save and SaveEps overloads, unit changes, Dispose, Clone and the
    /// validity check.
    /// Ported from part 016's BarcodeProfessional (.6 and .9), onto this part's renderer, engine
    /// and bitmap helpers.
    /// </summary>
    public partial class BarcodeProfessional : IDisposable, ICloneable
    {
        #region Saving Image

        /// <summary>
        /// Uses the same resolution on both axes; in the overload below, xDpi alone drives pixel
        /// snapping.
        /// </summary>
        private Image GetBarcodeBitmap(ImageFormat imageFormat, float dpi, SizeF barsAreaSize)
        {
            return this.GetBarcodeBitmap(imageFormat, dpi, dpi, barsAreaSize);
        }

        /// <summary>
        /// Renders the barcode into a bitmap of the given resolution. barsAreaSize is in inches; the
        /// drawing itself is DrawBarcodeWithBackground's, as for DrawOnCanvas.
        /// </summary>
        private Image GetBarcodeBitmap(ImageFormat imageFormat, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            // The quiet zone comes off the width of a requested bars area, as DrawBarcodeWithBackground does.
            float quietZone = (float)UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetMagnification()) * 2;
            // Worked example: if the engine magnification converts to 0.1 inch, quietZone is 0.2
            // and a requested 2 x 1 inch area is measured as 1.8 x 1; an Empty request stays
            // Empty.
            SizeF barsArea = SizeF.Empty;
            if (barsAreaSize != SizeF.Empty)
            {
                barsArea = new SizeF(barsAreaSize.Width - quietZone, barsAreaSize.Height);
            }
            // The border is converted to inches, the unit of every size in this method, and is
            // counted once on each side further down.
            float borderWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.BorderWidth);
            // Both the border and, through SetDeviceDpi, all size properties are rounded with the
            // horizontal resolution only; yDpi plays no part in snapping. The rounded values are
            // written back, so the Width and Height reads below already see them.
            if (this.SnapsToDevicePixels)
            {
                borderWidth = (float)UnitHelpers.RoundToModule(borderWidth, this.BarcodeUnit, xDpi);
                this.SetDeviceDpi(xDpi);
            }

            // ApplyLayout runs after SetDeviceDpi, whose stored _dpi it uses, and before the
            // measurement below.
            this.ApplyLayout();
            // Measured at magnification 1 with the area that has the quiet zone removed; the
            // result stays in _barcodeFullSize and sets the image size when AutoSize is on.
            this._barcodeFullSize = this._renderer.MeasureBarcode(this.engine, 1f, barsArea);

            float imgWidth;
            float imgHeight;
            // Worked example with Width 2 and Height 1 inches and a 0.05 inch border: auto size
            // gives the measured size plus 0.1 each way; fit-proportional gives exactly 2 x 1 with
            // no border added; otherwise the result is 2.1 x 1.1. At 96 dpi, 2.1 x 1.1 inches is
            // 201.6 x 105.6 pixels before ToRoundedPixels makes whole pixels of them.
            if (this._autoSize)
            {
                imgWidth = (float)this._barcodeFullSize.GetX() + borderWidth * 2;
                imgHeight = (float)this._barcodeFullSize.GetY() + borderWidth * 2;
            }
            else if (this._fitProportional)
            {
                imgWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width);
                imgHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height);
            }
            else
            {
                imgWidth = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width) + borderWidth * 2;
                imgHeight = (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height) + borderWidth * 2;
            }
            // The symbol is drawn turned, so a quarter turn swaps the image sides.
            if (this.engine.GetRotation() == Rotate.Degree90 || this.engine.GetRotation() == Rotate.Degree270)
            {
                // In the 2.1 x 1.1 example, a 90 or 270 degree turn gives a 1.1 x 2.1 inch bitmap;
                // 180 degrees keeps the sides as they are.
                float swap = imgWidth;
                imgWidth = imgHeight;
                imgHeight = swap;
            }

            Bitmap bmp = new Bitmap(UnitHelpers.ToRoundedPixels(imgWidth, xDpi), UnitHelpers.ToRoundedPixels(imgHeight, yDpi));
            // The resolution is set before Graphics.FromImage, so inches map onto this pixel grid.
            bmp.SetResolution(xDpi, yDpi);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Clearing first paints the background under margins and quiet zone; the new
                // Bitmap is 32-bit ARGB, so Color.Transparent leaves the pixels fully transparent.
                g.Clear(this.BackColor);
                // DrawBarcodeWithBackground takes the bars area in BarcodeUnit.
                SizeF barsAreaInUnit = SizeF.Empty;
                // The drawing gets the full requested area, not barsArea, because it removes the
                // quiet zone itself; an Empty request is passed on as Empty.
                if (barsAreaSize != SizeF.Empty)
                {
                    barsAreaInUnit = new SizeF((float)UnitHelpers.ConvertUnit(BarcodeUnit.Inch, barsAreaSize.Width, this.BarcodeUnit), (float)UnitHelpers.ConvertUnit(BarcodeUnit.Inch, barsAreaSize.Height, this.BarcodeUnit));
                }
                // Drawn from the origin, since the bitmap was sized for the whole barcode
                // including its border.
                this.DrawBarcodeWithBackground(g, PointF.Empty, barsAreaInUnit);
            }

            // Only PNG with a transparent background gets MakeTransparent; GIF is converted to a
            // palette image below whatever the background is.
            if (this.BackColor == Color.Transparent && imageFormat.Equals(ImageFormat.Png))
            {
                bmp.MakeTransparent(this.BackColor);
            }
            else if (imageFormat.Equals(ImageFormat.Gif))
            {
                // GIF takes a palette image: dithered over a fixed palette for a transparent
                // background, quantized otherwise. Both dispose the rendered bitmap.
                Bitmap paletted = this.BackColor == Color.Transparent ? BitmapProcessor.ErrorDiffusionDither(bmp, false, false) : BitmapProcessor.DitherImage(bmp);
                // When the helper returns its own input, that object is the result, so it is
                // disposed only when a different bitmap came back.
                if (!object.ReferenceEquals(paletted, bmp))
                {
                    bmp.Dispose();
                }
                bmp = paletted;
            }

            // Monochrome runs last, so it also applies to a GIF palette image; the using block
            // disposes the color bitmap once ThresholdToMonochrome has returned, and only the new
            // image goes back. The caller owns the returned image, and Save disposes it with a
            // using block.
            if (this.Monochrome)
            {
                using (Bitmap rgb = bmp)
                {
                    return BitmapProcessor.ThresholdToMonochrome(rgb);
                }
            }
            return bmp;
        }

        /// <summary>
        /// This overload and the stream overload below fix the resolution at 96 dpi on both axes.
        /// </summary>
        private void Save(string filename, ImageFormat format, SizeF barsAreaSize)
        {
            this.Save(filename, format, 96f, 96f, barsAreaSize);
        }

        private void Save(Stream stream, ImageFormat format, SizeF barsAreaSize)
        {
            this.Save(stream, format, 96f, 96f, barsAreaSize);
        }

        /// <summary>EMF goes through the metafile renderer; every other format through a bitmap.</summary>
        private void Save(string filename, ImageFormat format, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            // EMF skips the bitmap path and uses only xDpi. Every other format reaches the stream
            // overload through a FileStream opened with FileMode.Create, which replaces an
            // existing file, and the using block closes the file even when encoding throws.
            if (format.Equals(ImageFormat.Emf))
            {
                this.RenderToFile(filename, xDpi, barsAreaSize);
                return;
            }
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                this.Save(fs, format, xDpi, yDpi, barsAreaSize);
            }
        }

        private void Save(Stream stream, ImageFormat format, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            if (format.Equals(ImageFormat.Emf))
            {
                this.RenderToStream(stream, xDpi, barsAreaSize);
                return;
            }
            // The bitmap is disposed after encoding, while the stream stays open for the caller.
            using (Image img = this.GetBarcodeBitmap(format, xDpi, yDpi, barsAreaSize))
            {
                // TIFF needs an explicit encoder so that the Compression parameter can be passed,
                // since Image.Save(stream, format) takes no parameters.
                if (format.Equals(ImageFormat.Tiff))
                {
                    // The only encoder parameter is the compression chosen by TiffCompression.
                    using (EncoderParameters encoderParams = new EncoderParameters(1))
                    {
                        encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)BitmapProcessor.GetCompressionValue(this._tiffCompression));
                        img.Save(stream, BitmapProcessor.FindEncoderByDescription(), encoderParams);
                    }
                    return;
                }
                img.Save(stream, format);
            }
        }

        /// <summary>barsAreaSize is in inches. The stream is neither flushed nor closed here.</summary>
        private void SaveEps(Stream stream, Encoding encoding, SizeF barsAreaSize, EpsCmykBarcodeColors cmykBarcodeColors)
        {
            // The EPS page gets a fixed size only when AutoSize is off and both Width and Height
            // are positive; in any other case pageSize stays Empty and is passed to
            // GenerateEpsCmyk that way.
            SizeF pageSize = SizeF.Empty;
            if (!this._autoSize && this.Width > 0 && this.Height > 0)
            {
                pageSize = new SizeF((float)UnitHelpers.ToInches(this.BarcodeUnit, this.Width), (float)UnitHelpers.ToInches(this.BarcodeUnit, this.Height));
            }
            // Here ApplyLayout runs before the quiet zone is read from the engine; the same
            // quiet-zone subtraction as in GetBarcodeBitmap follows.
            this.ApplyLayout();
            float quietZone = (float)UnitHelpers.ToInches(this.engine.GetUnit(), this.engine.GetMagnification()) * 2;
            SizeF barsArea = SizeF.Empty;
            if (barsAreaSize != SizeF.Empty)
            {
                barsArea = new SizeF(barsAreaSize.Width - quietZone, barsAreaSize.Height);
            }
            // The EPS text is encoded with the caller's encoding and written at the stream's
            // current position.
            byte[] bytes = encoding.GetBytes(this._renderer.GenerateEpsCmyk(this.engine, barsArea, cmykBarcodeColors, pageSize));
            stream.Write(bytes, 0, bytes.Length);
        }

        #endregion

        #region Generics

        /// <summary>
        /// Releases the fonts. They are set to null, so calling Dispose again does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this._font != null)
            {
                this._font.Dispose();
                this._font = null;
            }
            if (this._textFont != null)
            {
                this._textFont.Dispose();
                this._textFont = null;
            }
        }

        /// <summary>
        /// Creates a new BarcodeProfessional instance with the same property settings.
        /// </summary>
        public object Clone()
        {
            return this.CopySettings();
        }

        #endregion

        #region Adjustment

        /// <summary>
        /// Converts all sizes from the current (oldMeasureUnit) measure unit to the new measure unit
        /// </summary>
        private void ChangeUnit(BarcodeUnit oldMeasureUnit, BarcodeUnit newMeasureUnit)
        {
            // Each size property is read in oldMeasureUnit and written back in newMeasureUnit.
            // BarcodeUnit itself is not assigned here, so it has to be changed separately for the
            // values to match it, and running this twice for one change converts every value
            // twice.
            AztecCodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, AztecCodeModuleSize, newMeasureUnit);
            BarcodePadding.Bottom = UnitHelpers.ConvertUnit(oldMeasureUnit, BarcodePadding.Bottom, newMeasureUnit);
            BarcodePadding.Left = UnitHelpers.ConvertUnit(oldMeasureUnit, BarcodePadding.Left, newMeasureUnit);
            BarcodePadding.Right = UnitHelpers.ConvertUnit(oldMeasureUnit, BarcodePadding.Right, newMeasureUnit);
            BarcodePadding.Top = UnitHelpers.ConvertUnit(oldMeasureUnit, BarcodePadding.Top, newMeasureUnit);
            BarHeight = UnitHelpers.ConvertUnit(oldMeasureUnit, BarHeight, newMeasureUnit);
            BarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, BarWidth, newMeasureUnit);
            BearerBarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, BearerBarWidth, newMeasureUnit);
            BorderWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, BorderWidth, newMeasureUnit);
            BottomMargin = UnitHelpers.ConvertUnit(oldMeasureUnit, BottomMargin, newMeasureUnit);
            DataMatrixModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, DataMatrixModuleSize, newMeasureUnit);
            EanUpcSupplementSeparation = UnitHelpers.ConvertUnit(oldMeasureUnit, EanUpcSupplementSeparation, newMeasureUnit);
            EanUpcSupplementTopMargin = UnitHelpers.ConvertUnit(oldMeasureUnit, EanUpcSupplementTopMargin, newMeasureUnit);
            GuardBarHeight = UnitHelpers.ConvertUnit(oldMeasureUnit, GuardBarHeight, newMeasureUnit);
            Height = UnitHelpers.ConvertUnit(oldMeasureUnit, Height, newMeasureUnit);
            PharmacodeBarsSpacing = UnitHelpers.ConvertUnit(oldMeasureUnit, PharmacodeBarsSpacing, newMeasureUnit);
            PharmacodeThickBarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, PharmacodeThickBarWidth, newMeasureUnit);
            PharmacodeThinBarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, PharmacodeThinBarWidth, newMeasureUnit);
            // Planet and Postnet share their engine values, so only one pair is converted.
            if (Symbology == Symbology.Planet)
            {
                PlanetHeightShortBar = UnitHelpers.ConvertUnit(oldMeasureUnit, PlanetHeightShortBar, newMeasureUnit);
                PlanetHeightTallBar = UnitHelpers.ConvertUnit(oldMeasureUnit, PlanetHeightTallBar, newMeasureUnit);
            }
            else
            {
                PostnetHeightShortBar = UnitHelpers.ConvertUnit(oldMeasureUnit, PostnetHeightShortBar, newMeasureUnit);
                PostnetHeightTallBar = UnitHelpers.ConvertUnit(oldMeasureUnit, PostnetHeightTallBar, newMeasureUnit);
            }
            Postal4StateBarsSpacing = UnitHelpers.ConvertUnit(oldMeasureUnit, Postal4StateBarsSpacing, newMeasureUnit);
            Postal4StateTrackerBarHeight = UnitHelpers.ConvertUnit(oldMeasureUnit, Postal4StateTrackerBarHeight, newMeasureUnit);
            Postal4StateTrackerBarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, Postal4StateTrackerBarWidth, newMeasureUnit);
            QRCodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, QRCodeModuleSize, newMeasureUnit);
            QuietZoneWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, QuietZoneWidth, newMeasureUnit);
            TopMargin = UnitHelpers.ConvertUnit(oldMeasureUnit, TopMargin, newMeasureUnit);
            Width = UnitHelpers.ConvertUnit(oldMeasureUnit, Width, newMeasureUnit);
            MICRCharHeight = UnitHelpers.ConvertUnit(oldMeasureUnit, MICRCharHeight, newMeasureUnit);
            HanXinCodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, HanXinCodeModuleSize, newMeasureUnit);
            DotCodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, DotCodeModuleSize, newMeasureUnit);
            BorderRadius = UnitHelpers.ConvertUnit(oldMeasureUnit, BorderRadius, newMeasureUnit);
            JABCodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, JABCodeModuleSize, newMeasureUnit);
            UltracodeModuleSize = UnitHelpers.ConvertUnit(oldMeasureUnit, UltracodeModuleSize, newMeasureUnit);
            Tlc39MicroPdf417BarWidth = UnitHelpers.ConvertUnit(oldMeasureUnit, Tlc39MicroPdf417BarWidth, newMeasureUnit);
            Tlc39MicroPdf417RowBarHeight = UnitHelpers.ConvertUnit(oldMeasureUnit, Tlc39MicroPdf417RowBarHeight, newMeasureUnit);
        }

        /// <summary>
        /// Keeps the device resolution for ApplyLayout and snaps all sizes of the barcode to it.
        /// </summary>
        private void SetDeviceDpi(float dpi)
        {
            // _dpi is stored first. Each size below is then rounded in BarcodeUnit to the grid
            // this resolution gives, and the rounded value replaces the property, so the unrounded
            // value is lost.
            this._dpi = dpi;
            AztecCodeModuleSize = UnitHelpers.RoundToModule(AztecCodeModuleSize, this.BarcodeUnit, dpi);
            BarcodePadding.Bottom = UnitHelpers.RoundToModule(BarcodePadding.Bottom, this.BarcodeUnit, dpi);
            BarcodePadding.Left = UnitHelpers.RoundToModule(BarcodePadding.Left, this.BarcodeUnit, dpi);
            BarcodePadding.Right = UnitHelpers.RoundToModule(BarcodePadding.Right, this.BarcodeUnit, dpi);
            BarcodePadding.Top = UnitHelpers.RoundToModule(BarcodePadding.Top, this.BarcodeUnit, dpi);
            BarHeight = UnitHelpers.RoundToModule(BarHeight, this.BarcodeUnit, dpi);
            BarWidth = UnitHelpers.RoundToModule(BarWidth, this.BarcodeUnit, dpi);
            BearerBarWidth = UnitHelpers.RoundToModule(BearerBarWidth, this.BarcodeUnit, dpi);
            BorderWidth = UnitHelpers.RoundToModule(BorderWidth, this.BarcodeUnit, dpi);
            BottomMargin = UnitHelpers.RoundToModule(BottomMargin, this.BarcodeUnit, dpi);
            DataMatrixModuleSize = UnitHelpers.RoundToModule(DataMatrixModuleSize, this.BarcodeUnit, dpi);
            EanUpcSupplementSeparation = UnitHelpers.RoundToModule(EanUpcSupplementSeparation, this.BarcodeUnit, dpi);
            EanUpcSupplementTopMargin = UnitHelpers.RoundToModule(EanUpcSupplementTopMargin, this.BarcodeUnit, dpi);
            GuardBarHeight = UnitHelpers.RoundToModule(GuardBarHeight, this.BarcodeUnit, dpi);
            Height = UnitHelpers.RoundToModule(Height, this.BarcodeUnit, dpi);
            PharmacodeBarsSpacing = UnitHelpers.RoundToModule(PharmacodeBarsSpacing, this.BarcodeUnit, dpi);
            PharmacodeThickBarWidth = UnitHelpers.RoundToModule(PharmacodeThickBarWidth, this.BarcodeUnit, dpi);
            PharmacodeThinBarWidth = UnitHelpers.RoundToModule(PharmacodeThinBarWidth, this.BarcodeUnit, dpi);
            // The same Planet/Postnet choice as in ChangeUnit: with any symbology other than
            // Planet, it is the Postnet pair that gets snapped.
            if (Symbology == Symbology.Planet)
            {
                PlanetHeightShortBar = UnitHelpers.RoundToModule(PlanetHeightShortBar, this.BarcodeUnit, dpi);
                PlanetHeightTallBar = UnitHelpers.RoundToModule(PlanetHeightTallBar, this.BarcodeUnit, dpi);
            }
            else
            {
                PostnetHeightShortBar = UnitHelpers.RoundToModule(PostnetHeightShortBar, this.BarcodeUnit, dpi);
                PostnetHeightTallBar = UnitHelpers.RoundToModule(PostnetHeightTallBar, this.BarcodeUnit, dpi);
            }
            Postal4StateBarsSpacing = UnitHelpers.RoundToModule(Postal4StateBarsSpacing, this.BarcodeUnit, dpi);
            Postal4StateTrackerBarHeight = UnitHelpers.RoundToModule(Postal4StateTrackerBarHeight, this.BarcodeUnit, dpi);
            Postal4StateTrackerBarWidth = UnitHelpers.RoundToModule(Postal4StateTrackerBarWidth, this.BarcodeUnit, dpi);
            QRCodeModuleSize = UnitHelpers.RoundToModule(QRCodeModuleSize, this.BarcodeUnit, dpi);
            QuietZoneWidth = UnitHelpers.RoundToModule(QuietZoneWidth, this.BarcodeUnit, dpi);
            TopMargin = UnitHelpers.RoundToModule(TopMargin, this.BarcodeUnit, dpi);
            Width = UnitHelpers.RoundToModule(Width, this.BarcodeUnit, dpi);
            MICRCharHeight = UnitHelpers.RoundToModule(MICRCharHeight, this.BarcodeUnit, dpi);
            HanXinCodeModuleSize = UnitHelpers.RoundToModule(HanXinCodeModuleSize, this.BarcodeUnit, dpi);
            DotCodeModuleSize = UnitHelpers.RoundToModule(DotCodeModuleSize, this.BarcodeUnit, dpi);
            BorderRadius = UnitHelpers.RoundToModule(BorderRadius, this.BarcodeUnit, dpi);
            JABCodeModuleSize = UnitHelpers.RoundToModule(JABCodeModuleSize, this.BarcodeUnit, dpi);
            UltracodeModuleSize = UnitHelpers.RoundToModule(UltracodeModuleSize, this.BarcodeUnit, dpi);
            Tlc39MicroPdf417BarWidth = UnitHelpers.RoundToModule(Tlc39MicroPdf417BarWidth, this.BarcodeUnit, dpi);
            Tlc39MicroPdf417RowBarHeight = UnitHelpers.RoundToModule(Tlc39MicroPdf417RowBarHeight, this.BarcodeUnit, dpi);
        }

        #endregion

        /// <summary>
        /// Any exception from building the symbol is swallowed and reported as false.
        /// </summary>
        private bool CheckEngineAvailable()
        {
            // BuildSymbol is called only for its success or failure and the symbol it builds is
            // not used here; an exception of any type, not only BarcodeException, yields false.
            bool valid = true;
            try
            {
                this.engine.BuildSymbol();
            }
            catch
            {
                valid = false;
            }
            return valid;
        }
    }
}
