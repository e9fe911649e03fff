/*
 * Renders the current barcode to raster bitmaps, TIFF, metafile and EPS output, and holds the unit
 * conversion and resource release helpers that rendering depends on. The save methods branch on
 * the image format. EMF goes to metafile writers, TIFF is rendered and then encoded with a
 * compression parameter, and every other format is rendered and saved directly. Raster rendering
 * first lays out and measures the barcode in inches, then sizes a bitmap from that measurement and
 * the resolution. It draws unrotated, rotates the finished bitmap, and converts it for GIF, PNG
 * transparency or monochrome. When SnapsToDevicePixels is set, rendering first rewrites the
 * control's size properties onto the pixel grid through ConvertUnitsTo. EPS output reuses the
 * layout step but produces text written through an encoding the caller chooses.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Encapsulates a Barcode-Professional control.
    /// </summary>
    public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
    {
        #region Saving Image
        /// <summary>
        /// Renders with square pixels: the single resolution is passed as both the horizontal and
        /// the vertical dpi.
        /// </summary>
        private Bitmap RenderBitmap(ImageFormat imgFormat, float resolutionX, SizeF maxSize)
        {
            return RenderBitmapWithResolution(imgFormat, resolutionX, resolutionX, maxSize);
        }

        /// <summary>
        /// Gets the image corresponding to the current barcode
        /// </summary>
        /// <param name="imgFormat">A __ImageFormat__ object specifying the image format to use.</param>
        /// <param name="resolutionX">The horizontal resolution (dpi) to be used on the barcode image.</param>
        /// <param name="resolutionY">The vertical resolution (dpi) to be used on the barcode image.</param>
        /// <param name="maxSize">
        /// A SizeF that represents the maximum size used in the barcode image
        /// </param>
        /// <returns>The image corresponding to the current barcode </returns>
        private Bitmap RenderBitmapWithResolution(ImageFormat imgFormat, float resolutionX, float resolutionY, SizeF maxSize)
        {
            // Recalculate new maxSize based on the quiet zone width
            float qzHorDisp = (float)BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetQuietZoneWidth()) * 2;
            // qzHorDisp is the quiet zone on both sides, in inches; a 0.1 inch quiet zone gives
            // 0.2. An empty maxSize means no limit and stays empty; otherwise only its width
            // shrinks by that amount and its height is kept.
            System.Drawing.SizeF maxSizeWithoutQuietZone = System.Drawing.SizeF.Empty;
            if (maxSize != System.Drawing.SizeF.Empty)
            {
                maxSizeWithoutQuietZone = new System.Drawing.SizeF(maxSize.Width - qzHorDisp, maxSize.Height);
            }

            Bitmap bmpRet = null;

            // The engine's rotation is saved and cleared so that layout and drawing happen
            // unrotated. The same value is restored after drawing and then applied by rotating the
            // finished bitmap.
            Rotate imgRot = engine.GetRotate();
            engine.SetRotate(Rotate.None);

            // the border width in inches
            float borderWidth = (float)BarcodeUtils2.ToInches(BarcodeUnit, BorderWidth);
            // Snapping rounds the quiet zone, the size limit and the border to whole device pixels
            // at the target resolution, using resolutionX horizontally and resolutionY for the
            // limit height. ConvertUnitsTo then overwrites the control's own size properties, so
            // they keep their snapped values after this call returns.
            if (SnapsToDevicePixels)
            {
                // Adjust Quiet Zone
                qzHorDisp = (float)BarcodeUtils2.SnapToResolution(qzHorDisp, BarcodeUnit, resolutionX);
                maxSizeWithoutQuietZone = new SizeF((float)BarcodeUtils2.SnapToResolution(maxSizeWithoutQuietZone.Width, BarcodeUnit, resolutionX), (float)BarcodeUtils2.SnapToResolution(maxSizeWithoutQuietZone.Height, BarcodeUnit, resolutionY));
                // Adjust border
                borderWidth = (float)BarcodeUtils2.SnapToResolution(borderWidth, BarcodeUnit, resolutionX);
                // Adjust all sizes to the resolution
                ConvertUnitsTo(resolutionX);
            }

            // Layout has to run before measuring. MeasureBarcode at scale 1 stores the barcode's
            // extent in the origin field, whose width and height are used as inches below.
            LayoutBarcode();
            origin = layoutOptions.MeasureBarcode(engine, 1f, maxSizeWithoutQuietZone);

            float imgWidth = 0; float imgHeight = 0;
            // Sets the image size in inches for three sizing modes. Auto-size wraps the measured
            // barcode plus a border on each side. fitProportional uses Width and Height as the
            // whole image, so the border sits inside it. Otherwise the border is added outside
            // Width and Height: Width 2 in with a 0.1 in border gives 2 in under fitProportional
            // and 2.2 in in this last case.
            if (autoSizeEnabled)
            {
                imgWidth = (float)origin.GetWidth() + borderWidth * 2;
                imgHeight = (float)origin.GetHeight() + borderWidth * 2;
            }
            else if (fitProportional)
            {
                imgWidth = (float)BarcodeUtils2.ToInches(BarcodeUnit, Width);
                imgHeight = (float)BarcodeUtils2.ToInches(BarcodeUnit, Height);
            }
            else
            {
                imgWidth = (float)BarcodeUtils2.ToInches(BarcodeUnit, Width) + borderWidth * 2;
                imgHeight = (float)BarcodeUtils2.ToInches(BarcodeUnit, Height) + borderWidth * 2;
            }

            // Inches times dpi gives pixels: 2.2 in at 96 dpi is 211.2, which MultiplyRounded
            // turns into a whole pixel count.
            int intImgWidth = BarcodeUtils2.MultiplyRounded(imgWidth, resolutionX);
            int intImgHeight = BarcodeUtils2.MultiplyRounded(imgHeight, resolutionY);

            bmpRet = new Bitmap(intImgWidth, intImgHeight);
            // Setting the bitmap's dpi makes the inch page unit below map onto the same pixel grid
            // the size was computed from.
            bmpRet.SetResolution(resolutionX, resolutionY);



            using (Graphics g = Graphics.FromImage(bmpRet))
            {
                // With the page unit in inches, every layout value above can be drawn without
                // converting to pixels.
                g.PageUnit = GraphicsUnit.Inch;

                g.Clear(BackColor);

                using (SolidBrush sbrush = new SolidBrush(BackColor))
                {
                    g.FillRectangle(sbrush, new RectangleF(0, 0, imgWidth, imgHeight));
                }

                // With auto-size the barcode starts just inside the border. Otherwise it is
                // centred as (image width minus barcode width) / 2. For Width 2 in, a 0.1 in
                // border and a 1.5 in barcode in the non-proportional case, that gives (2 + 0.2 -
                // 1.5) / 2 = 0.35 in.
                PointF pBarCode = new PointF(borderWidth, borderWidth);

                //if centering barcode
                if (autoSizeEnabled == false)
                {
                    if (fitProportional)
                    {
                        pBarCode.X = ((float)BarcodeUtils2.ToInches(BarcodeUnit, Width) - (float)origin.GetWidth()) / 2;
                        pBarCode.Y = ((float)BarcodeUtils2.ToInches(BarcodeUnit, Height) - (float)origin.GetHeight()) / 2;
                    }
                    else
                    {
                        pBarCode.X = (((float)BarcodeUtils2.ToInches(BarcodeUnit, Width)) + borderWidth * 2 - (float)origin.GetWidth()) / 2;
                        pBarCode.Y = (((float)BarcodeUtils2.ToInches(BarcodeUnit, Height)) + borderWidth * 2 - (float)origin.GetHeight()) / 2;
                    }
                }

                // draw the barcode
                PaintBarcode(g, pBarCode, maxSizeWithoutQuietZone);

                //border
                if (BorderWidth > 0 && BorderColor != Color.Transparent)
                {
                    // Inset alignment keeps the whole stroke inside the image rectangle, so a wide
                    // border is not cut off at the bitmap edge; the path corners are rounded by
                    // BorderRadius.
                    using (Pen p = new Pen(BorderColor, borderWidth))
                    {
                        p.Alignment = PenAlignment.Inset;
                        g.DrawPath(p, BarcodeRenderer.CreateRoundRectPath(new RectangleF(0, 0, imgWidth, imgHeight), (float)BorderRadius));
                    }
                }

            }

            // Restoring the rotation leaves the engine as it was before the call. The quarter-turn
            // cases swap the bitmap's width and height.
            engine.SetRotate(imgRot);

            if (imgRot == Rotate.Degree90)
            {
                bmpRet.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (imgRot == Rotate.Degree270)
            {
                bmpRet.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else if (imgRot == Rotate.Degree180)
            {
                bmpRet.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }


            if (bmpRet != null)
            {
              // PNG with a transparent BackColor has that color made fully transparent in place.
              // GIF needs a palette image: transparent backgrounds go through Floyd-Steinberg
              // dithering, and others through palette quantizing. Monochrome then reduces that
              // result further. The using blocks dispose the full-color source and any
              // intermediate bitmap once the converted bitmap is returned.
              if (BackColor == Color.Transparent && imgFormat == ImageFormat.Png)
              {
                  //Set alpha of 0 (transparent)
                  bmpRet.MakeTransparent(BackColor);
              }
              else if (imgFormat == ImageFormat.Gif)
              {
                  using (Bitmap bmpSaveFormat = bmpRet)
                  {

                      // In case back color is Transparent...
                      if (BackColor == Color.Transparent)
                      {
                          // In case we've to produce a monochrome image
                          if (Monochrome)
                          {
                              using (Bitmap bmpRGB = bmpSaveFormat)
                              using (Bitmap bmpRGBGif = BitmapFormatConverter.FloydSteinbergDither(bmpRGB, false, false))
                              {
                                  return BitmapFormatConverter.ToMonochrome(bmpRGBGif);
                              }
                          }
                          else
                          {
                              using (Bitmap bmpRGB = bmpSaveFormat)
                              {
                                  return BitmapFormatConverter.FloydSteinbergDither(bmpRGB, false, false);
                              }
                          }
                      }
                      else
                      {
                          // In case we've to produce a monochrome image
                          if (Monochrome)
                          {
                              using (Bitmap bmpRGB = bmpSaveFormat)
                              using (Bitmap bmpRGBGif = BitmapFormatConverter.QuantizeToPalette(bmpRGB))
                              {
                                  return BitmapFormatConverter.ToMonochrome(bmpRGBGif);
                              }
                          }
                          else
                          {
                              using (Bitmap bmpRGB = bmpSaveFormat)
                              {
                                  return BitmapFormatConverter.QuantizeToPalette(bmpRGB);
                              }
                          }
                      }          
                  }
              }

              // Reached by PNG and every format other than GIF. Monochrome output replaces the
              // color bitmap, which is disposed. Otherwise the rendered bitmap is returned as is,
              // and the caller must dispose it.
              if (Monochrome)
              {
                  using (Bitmap bmpRGB = bmpRet)
                  {
                      return BitmapFormatConverter.ToMonochrome(bmpRGB);
                  }
              }
              else
              {
                  return bmpRet;
              }
            }
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// EMF is written as a metafile and is not rasterized. TIFF needs an explicit codec and
        /// compression parameter, so it cannot use the plain Save overload. In this stream path
        /// RenderBitmap passes resolutionX for both axes, so resolutionY is not read for raster
        /// formats.
        /// </summary>
        private void SaveImageToStream(System.IO.Stream stream, ImageFormat imgFormat, float resolutionX, float resolutionY, SizeF maxSize)
        {
            if (imgFormat == ImageFormat.Emf)
            {
                WriteMetafileToStream(stream, resolutionX, maxSize);
                return;
            }

            if (imgFormat == ImageFormat.Tiff)
            {
                // compressionBilevel is forced on for the CCITT Group 3 and Group 4 modes, which
                // encode black and white only. After saving, it is set to the Monochrome value
                // read here.
                bool currentMonochrome = Monochrome;
                if (tiffCompressionMode == TiffCompression.CCITT3 || tiffCompressionMode == TiffCompression.CCITT4)
                {
                    compressionBilevel = true;
                }

                ImageCodecInfo tiffCodec = BitmapFormatConverter.FindTiffCodec();
                using (Bitmap bmp = RenderBitmap(imgFormat, resolutionX, maxSize))
                using (EncoderParameters encoderParams = new EncoderParameters(1))
                {
                    // MapTiffCompression turns the control's TiffCompression choice into the value
                    // that the GDI+ Compression encoder parameter expects, passed as a long.
                    EncoderParameter compressionParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)BitmapFormatConverter.MapTiffCompression(tiffCompressionMode));
                    encoderParams.Param[0] = compressionParam;
                    bmp.Save(stream, tiffCodec, encoderParams);
                }

                compressionBilevel = currentMonochrome;
                return;
            }

            using (Bitmap bmp = RenderBitmap(imgFormat, resolutionX, maxSize))
            {
                bmp.Save(stream, imgFormat);
            }
        }

        /// <summary>
        /// Saves at 96 dpi on both axes.
        /// </summary>
        private void SaveImageToStreamDefault(System.IO.Stream stream, ImageFormat imgFormat, System.Drawing.SizeF maxSize)
        {
            SaveImageToStream(stream, imgFormat, 96, 96, maxSize);
        }


        /// <summary>
        /// Uses the same format branches as SaveImageToStream but writes to a path. Raster output
        /// here uses both resolutions through RenderBitmapWithResolution.
        /// </summary>
        private void SaveImageToFile(string fileName, ImageFormat imgFormat, float resolutionX, float resolutionY, SizeF maxSize)
        {
            if (imgFormat == ImageFormat.Emf)
            {
                SaveMetafileToFile(fileName, resolutionX, maxSize);
                return;
            }

            if (imgFormat == ImageFormat.Tiff)
            {
                bool currentMonochrome = Monochrome;
                if (tiffCompressionMode == TiffCompression.CCITT3 || tiffCompressionMode == TiffCompression.CCITT4)
                {
                    compressionBilevel = true;
                }

                ImageCodecInfo tiffCodec = BitmapFormatConverter.FindTiffCodec();
                using (Bitmap bmp = RenderBitmapWithResolution(imgFormat, resolutionX, resolutionY, maxSize))
                using (EncoderParameters encoderParams = new EncoderParameters(1))
                {
                    EncoderParameter compressionParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)BitmapFormatConverter.MapTiffCompression(tiffCompressionMode));
                    encoderParams.Param[0] = compressionParam;
                    bmp.Save(fileName, tiffCodec, encoderParams);
                }

                compressionBilevel = currentMonochrome;
                return;
            }

            using (Bitmap bmp = RenderBitmapWithResolution(imgFormat, resolutionX, resolutionY, maxSize))
            {
                bmp.Save(fileName, imgFormat);
            }
        }


        /// <summary>
        /// File counterpart of SaveImageToStreamDefault, also at 96 dpi on both axes.
        /// </summary>
        private void SaveImageToFileDefault(string fileName, ImageFormat imgFormat, System.Drawing.SizeF maxSize)
        {
            SaveImageToFile(fileName, imgFormat, 96, 96, maxSize);
        }

        /// <summary>
        /// EPS is refused for MICRE13B with a localized exception before any layout work is done.
        /// </summary>
        private void WriteEpsToStream(System.IO.Stream stream, Encoding encoding, System.Drawing.SizeF maxSize, EpsCmykBarcodeColors barColor)
        {
            if (this.Symbology == Symbology.MICRE13B)
                throw new System.Exception(LocalizedText.GetString(-1709349373));

            SizeF boundsInSpecificUnit = SizeF.Empty;

            // Fixed bounds are passed only when auto-size is off and both Width and Height are
            // positive, converted to inches. In every other case they stay empty, and
            // BuildEpsBarcode receives SizeF.Empty.
            if (!autoSizeEnabled)
            {
                if (Width > 0 & Height > 0)
                {
                    boundsInSpecificUnit = new SizeF((float)BarcodeUtils2.ToInches(BarcodeUnit, Width), (float)BarcodeUtils2.ToInches(BarcodeUnit, Height));
                }
            }

            string eps = BuildEpsString(maxSize, barColor, boundsInSpecificUnit);

            // The whole EPS text is encoded at once with the caller's encoding and written in a
            // single call. The stream is neither flushed nor closed here.
            Byte[] bytes = encoding.GetBytes(eps);

            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Applies the same quiet-zone reduction to the size limit as the raster path, without
        /// pixel snapping or rotation handling, and returns the EPS text that BuildEpsBarcode
        /// produces.
        /// </summary>
        private string BuildEpsString(SizeF size, EpsCmykBarcodeColors barColor, SizeF boundsInSpecificUnit)
        {

            LayoutBarcode();

            float qzHorDisp = (float)BarcodeUtils2.ToInches(engine.GetUnit(), engine.GetQuietZoneWidth()) * 2;
            System.Drawing.SizeF maxSizeWithoutQuietZone = System.Drawing.SizeF.Empty;
            if (size != System.Drawing.SizeF.Empty)
            {
                maxSizeWithoutQuietZone = new System.Drawing.SizeF(size.Width - qzHorDisp, size.Height);
            }

            return layoutOptions.BuildEpsBarcode(engine, maxSizeWithoutQuietZone, barColor, boundsInSpecificUnit);
        }

        #endregion

        #region Generics

        /// <summary>
        /// Releases resources
        /// </summary>
        public void Dispose()
        {
            // Only the two fonts are released. Each is set to null after disposal, so calling
            // Dispose again does no further work.
            DisposeFonts();
        }

        private void DisposeFonts()
        {
            if (this.barcodeFont != null)
            {
                this.barcodeFont.Dispose();
                this.barcodeFont = null;
            }
            if (this.secondaryFont != null)
            {
                this.secondaryFont.Dispose();
                this.secondaryFont = null;
            }
        }


        #endregion

        #region Adjustment

        /// <summary>
        /// Converts all sizes from the current (oldMeasureUnit) measure unit to the new measure unit
        /// </summary>
        /// <param name="oldMeasureUnit">Current measure unit</param>
        /// <param name="newMeasureUnit">New measure unit</param>
        private void ConvertUnits(BarcodeUnit oldMeasureUnit, BarcodeUnit newMeasureUnit)
        {
            // Converts each size property from the old unit to the new one and writes the result
            // back through the property setters. Only one of the Planet or Postnet short/tall bar
            // pairs is converted, chosen by the current Symbology; the pair for the other
            // symbology is left untouched.
            AztecCodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, AztecCodeModuleSize, newMeasureUnit);
            BarcodePadding.Bottom = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarcodePadding.Bottom, newMeasureUnit);
            BarcodePadding.Left = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarcodePadding.Left, newMeasureUnit);
            BarcodePadding.Right = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarcodePadding.Right, newMeasureUnit);
            BarcodePadding.Top = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarcodePadding.Top, newMeasureUnit);
            BarHeight = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarHeight, newMeasureUnit);
            BarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BarWidth, newMeasureUnit);
            BearerBarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BearerBarWidth, newMeasureUnit);
            BorderWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BorderWidth, newMeasureUnit);
            BottomMargin = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BottomMargin, newMeasureUnit);
            DataMatrixModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, DataMatrixModuleSize, newMeasureUnit);
            EanUpcSupplementSeparation = BarcodeUtils2.ConvertUnits(oldMeasureUnit, EanUpcSupplementSeparation, newMeasureUnit);
            EanUpcSupplementTopMargin = BarcodeUtils2.ConvertUnits(oldMeasureUnit, EanUpcSupplementTopMargin, newMeasureUnit);
            GuardBarHeight = BarcodeUtils2.ConvertUnits(oldMeasureUnit, GuardBarHeight, newMeasureUnit);
            Height = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Height, newMeasureUnit);
            PharmacodeBarsSpacing = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PharmacodeBarsSpacing, newMeasureUnit);
            PharmacodeThickBarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PharmacodeThickBarWidth, newMeasureUnit);
            PharmacodeThinBarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PharmacodeThinBarWidth, newMeasureUnit);
            if (Symbology == Symbology.Planet)
            {
                PlanetHeightShortBar = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PlanetHeightShortBar, newMeasureUnit);
                PlanetHeightTallBar = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PlanetHeightTallBar, newMeasureUnit);
            }
            else
            {
                PostnetHeightShortBar = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PostnetHeightShortBar, newMeasureUnit);
                PostnetHeightTallBar = BarcodeUtils2.ConvertUnits(oldMeasureUnit, PostnetHeightTallBar, newMeasureUnit);
            }
            Postal4StateBarsSpacing = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Postal4StateBarsSpacing, newMeasureUnit);
            Postal4StateTrackerBarHeight = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Postal4StateTrackerBarHeight, newMeasureUnit);
            Postal4StateTrackerBarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Postal4StateTrackerBarWidth, newMeasureUnit);
            QRCodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, QRCodeModuleSize, newMeasureUnit);
            QuietZoneWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, QuietZoneWidth, newMeasureUnit);
            TopMargin = BarcodeUtils2.ConvertUnits(oldMeasureUnit, TopMargin, newMeasureUnit);
            Width = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Width, newMeasureUnit);
            MICRCharHeight = BarcodeUtils2.ConvertUnits(oldMeasureUnit, MICRCharHeight, newMeasureUnit);
            HanXinCodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, HanXinCodeModuleSize, newMeasureUnit);
            DotCodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, DotCodeModuleSize, newMeasureUnit);
            BorderRadius = BarcodeUtils2.ConvertUnits(oldMeasureUnit, BorderRadius, newMeasureUnit);
            JABCodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, JABCodeModuleSize, newMeasureUnit);
            UltracodeModuleSize = BarcodeUtils2.ConvertUnits(oldMeasureUnit, UltracodeModuleSize, newMeasureUnit);
            Tlc39MicroPdf417BarWidth = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Tlc39MicroPdf417BarWidth, newMeasureUnit);
            Tlc39MicroPdf417RowBarHeight = BarcodeUtils2.ConvertUnits(oldMeasureUnit, Tlc39MicroPdf417RowBarHeight, newMeasureUnit);
        }

        /// <summary>
        /// Snaps all sizes of the barcode to the specified resolution
        /// </summary>
        /// <param name="resolution">The resolution (dpi)</param>
        private void ConvertUnitsTo(double resolution)
        {
            // Each size keeps its BarcodeUnit but is rounded to the pixel grid at the given dpi.
            // RenderBitmapWithResolution passes resolutionX, so vertical sizes such as BarHeight
            // and Height are also snapped with the horizontal resolution. The Planet/Postnet
            // choice follows Symbology, as in ConvertUnits.
            AztecCodeModuleSize = BarcodeUtils2.SnapToResolution(AztecCodeModuleSize, this.BarcodeUnit, resolution);
            BarcodePadding.Bottom = BarcodeUtils2.SnapToResolution(BarcodePadding.Bottom, this.BarcodeUnit, resolution);
            BarcodePadding.Left = BarcodeUtils2.SnapToResolution(BarcodePadding.Left, this.BarcodeUnit, resolution);
            BarcodePadding.Right = BarcodeUtils2.SnapToResolution(BarcodePadding.Right, this.BarcodeUnit, resolution);
            BarcodePadding.Top = BarcodeUtils2.SnapToResolution(BarcodePadding.Top, this.BarcodeUnit, resolution);
            BarHeight = BarcodeUtils2.SnapToResolution(BarHeight, this.BarcodeUnit, resolution);
            BarWidth = BarcodeUtils2.SnapToResolution(BarWidth, this.BarcodeUnit, resolution);
            BearerBarWidth = BarcodeUtils2.SnapToResolution(BearerBarWidth, this.BarcodeUnit, resolution);
            BorderWidth = BarcodeUtils2.SnapToResolution(BorderWidth, this.BarcodeUnit, resolution);
            BottomMargin = BarcodeUtils2.SnapToResolution(BottomMargin, this.BarcodeUnit, resolution);
            DataMatrixModuleSize = BarcodeUtils2.SnapToResolution(DataMatrixModuleSize, this.BarcodeUnit, resolution);
            EanUpcSupplementSeparation = BarcodeUtils2.SnapToResolution(EanUpcSupplementSeparation, this.BarcodeUnit, resolution);
            EanUpcSupplementTopMargin = BarcodeUtils2.SnapToResolution(EanUpcSupplementTopMargin, this.BarcodeUnit, resolution);
            GuardBarHeight = BarcodeUtils2.SnapToResolution(GuardBarHeight, this.BarcodeUnit, resolution);
            Height = BarcodeUtils2.SnapToResolution(Height, this.BarcodeUnit, resolution);
            PharmacodeBarsSpacing = BarcodeUtils2.SnapToResolution(PharmacodeBarsSpacing, this.BarcodeUnit, resolution);
            PharmacodeThickBarWidth = BarcodeUtils2.SnapToResolution(PharmacodeThickBarWidth, this.BarcodeUnit, resolution);
            PharmacodeThinBarWidth = BarcodeUtils2.SnapToResolution(PharmacodeThinBarWidth, this.BarcodeUnit, resolution);
            if (Symbology == Symbology.Planet)
            {
                PlanetHeightShortBar = BarcodeUtils2.SnapToResolution(PlanetHeightShortBar, this.BarcodeUnit, resolution);
                PlanetHeightTallBar = BarcodeUtils2.SnapToResolution(PlanetHeightTallBar, this.BarcodeUnit, resolution);
            }
            else
            {
                PostnetHeightShortBar = BarcodeUtils2.SnapToResolution(PostnetHeightShortBar, this.BarcodeUnit, resolution);
                PostnetHeightTallBar = BarcodeUtils2.SnapToResolution(PostnetHeightTallBar, this.BarcodeUnit, resolution);
            }
            Postal4StateBarsSpacing = BarcodeUtils2.SnapToResolution(Postal4StateBarsSpacing, this.BarcodeUnit, resolution);
            Postal4StateTrackerBarHeight = BarcodeUtils2.SnapToResolution(Postal4StateTrackerBarHeight, this.BarcodeUnit, resolution);
            Postal4StateTrackerBarWidth = BarcodeUtils2.SnapToResolution(Postal4StateTrackerBarWidth, this.BarcodeUnit, resolution);
            QRCodeModuleSize = BarcodeUtils2.SnapToResolution(QRCodeModuleSize, this.BarcodeUnit, resolution);
            QuietZoneWidth = BarcodeUtils2.SnapToResolution(QuietZoneWidth, this.BarcodeUnit, resolution);
            TopMargin = BarcodeUtils2.SnapToResolution(TopMargin, this.BarcodeUnit, resolution);
            Width = BarcodeUtils2.SnapToResolution(Width, this.BarcodeUnit, resolution);
            MICRCharHeight = BarcodeUtils2.SnapToResolution(MICRCharHeight, this.BarcodeUnit, resolution);
            HanXinCodeModuleSize = BarcodeUtils2.SnapToResolution(HanXinCodeModuleSize, this.BarcodeUnit, resolution);
            DotCodeModuleSize = BarcodeUtils2.SnapToResolution(DotCodeModuleSize, this.BarcodeUnit, resolution);
            BorderRadius = BarcodeUtils2.SnapToResolution(BorderRadius, this.BarcodeUnit, resolution);
            JABCodeModuleSize = BarcodeUtils2.SnapToResolution(JABCodeModuleSize, this.BarcodeUnit, resolution);
            UltracodeModuleSize = BarcodeUtils2.SnapToResolution(UltracodeModuleSize, this.BarcodeUnit, resolution);
            Tlc39MicroPdf417BarWidth = BarcodeUtils2.SnapToResolution(Tlc39MicroPdf417BarWidth, this.BarcodeUnit, resolution);
            Tlc39MicroPdf417RowBarHeight = BarcodeUtils2.SnapToResolution(Tlc39MicroPdf417RowBarHeight, this.BarcodeUnit, resolution);
        }

        #endregion

        /// <summary>
        /// Reports whether the engine can build the current barcode. Any exception thrown by Build
        /// is caught and turned into false, and the exception itself is discarded.
        /// </summary>
        private bool CheckEngineAvailable()
        {
            bool img = true;
            try
            {
                engine.Build();
            }
            catch
            {
                img = false;
            }
            return img;
        }

    }
}
