using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace Neodynamic.WebControls.BarcodeProfessional {

    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable {

        #region Shared Methods

        /// <summary>
        /// Draws the Barcode on the specified Graphics surface using top-left (x,y) coordinates.
        /// </summary>
        /// <param name="graphics">The target Graphics object to draw on.</param>
        /// <param name="barcodePosition">The top-left position (x,y) to draw the Barcode.</param>
        /// <param name="resizedBarcodeSize">The size (width,height) to resize the Barcode. Use <see cref="System.Drawing.SizeF.Empty"/> to keep the default size.</param>
        private void DrawBarcode( Graphics graphics, PointF barcodePosition, SizeF resizedBarcodeSize) {

            BarcodeSettings _barcode = this.BuildImage();

            // The margin counts once per side, so it is doubled and taken from the requested width
            // only; the height is left as given. Example: with a 0.1 in margin and a 2 in
            // requested width, 2 - 0.2 = 1.8 in is left for the barcode.
            float _marginWidth = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Margin) * 2f;
            SizeF _resizedBarcodeSizeTmp = System.Drawing.SizeF.Empty;
            // SizeF.Empty means no resize. The temporary size then stays Empty and is passed
            // through unchanged.
            if( resizedBarcodeSize != System.Drawing.SizeF.Empty ) {
                _resizedBarcodeSizeTmp = new SizeF(
                                  (float)BarcodeHelpers.ToInches(_barcode.Unit, resizedBarcodeSize.Width) - _marginWidth,
                                  (float)BarcodeHelpers.ToInches(_barcode.Unit, resizedBarcodeSize.Height));
            }

            float _customBorderWidth = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.BorderWidth);
            //if snapping is enabled, snap the units to a pixel on that monitor
            if( this.SnapsToDevicePixels ) {
                // With snapping on, the target size and border width are rounded to whole device
                // pixels, using DpiX for widths and DpiY for heights. ScaleDimensions must run
                // before ApplyLayout so the layout sees the scaled values.
                _resizedBarcodeSizeTmp = new SizeF((float)BarcodeHelpers.RoundToIncrement(_resizedBarcodeSizeTmp.Width, _barcode.Unit, graphics.DpiX), (float)BarcodeHelpers.RoundToIncrement(_resizedBarcodeSizeTmp.Height, _barcode.Unit, graphics.DpiY));
                _customBorderWidth = (float)BarcodeHelpers.RoundToIncrement(_customBorderWidth, _barcode.Unit, graphics.DpiX);
                //Modify the unit used to render the barcode adapted to the current DPI setting
                ScaleDimensions(ref _barcode, graphics.DpiX);
            }

            // The layout uses the surface's horizontal DPI even when snapping is off.
            ApplyLayout(ref _barcode, (double)graphics.DpiX);

            // The measured barcode is kept in a local, as concurrent requests share the static
            // members. Everything below that reads it depends on this call coming first.
            SymbolMetrics renderedBarcode = barcodeRenderer.MeasureBarcode(_barcode, 1f, _resizedBarcodeSizeTmp);

            float _ImageWidth = 0;
            float _ImageHeight = 0;

            // There are three sizing modes. AutoSize uses the measured barcode plus a border on
            // each side. FitProportional uses the configured image size with no border added.
            // Otherwise the configured size is used with the border added on each side. Example:
            // measured 2 x 1 in with a 0.05 in border gives a 2.1 x 1.1 in AutoSize image.
            if( this.AutoSize ) {
                //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                //so, we need to sure it it in the proper orientation
                if( _barcode.Rotation == Rotate.None || _barcode.Rotation == Rotate.Degree180 ) {
                    _ImageWidth = (float)renderedBarcode.GetWidth() + _customBorderWidth * 2;
                    _ImageHeight = (float)renderedBarcode.GetHeight() + _customBorderWidth * 2;
                }
                else {
                    _ImageHeight = (float)renderedBarcode.GetWidth() + _customBorderWidth * 2;
                    _ImageWidth = (float)renderedBarcode.GetHeight() + _customBorderWidth * 2;
                }
            }
            else if( this.FitProportional ) {
                //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                //so, we need to sure it it in the proper orientation
                if( _barcode.Rotation == Rotate.None || _barcode.Rotation == Rotate.Degree180 ) {
                    _ImageWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Width);
                    _ImageHeight = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Height);
                }
                else {
                    _ImageHeight = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Width);
                    _ImageWidth = (float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Height);
                }
            }
            else {
                //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                //so, we need to sure it it in the proper orientation
                if( _barcode.Rotation == Rotate.None || _barcode.Rotation == Rotate.Degree180 ) {
                    _ImageWidth = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Width) + _customBorderWidth * 2;
                    _ImageHeight = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Height) + _customBorderWidth * 2;
                }
                else {
                    _ImageHeight = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Width) + _customBorderWidth * 2;
                    _ImageWidth = (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Height) + _customBorderWidth * 2;
                }
            }

            // The caller's PageScale is read before the container opens. Inside, the page unit
            // becomes inches while the caller's scale is kept, so all sizes below are in inches.
            float baseResolution = graphics.PageScale;

            GraphicsContainer state = graphics.BeginContainer();
            graphics.PageUnit = GraphicsUnit.Inch;
            graphics.PageScale = baseResolution;

            // The position is given in BarcodeUnit and converted to inches to match the page unit
            // set above.
            PointF barcodePos = new PointF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, barcodePosition.X), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, barcodePosition.Y));

            // The background is filled first so the bars and the border are painted over it.
            using( SolidBrush backBrush = new SolidBrush(this.BackColor) ) {
                graphics.FillRectangle(backBrush, new RectangleF(barcodePos.X, barcodePos.Y, _ImageWidth, _ImageHeight));
            }

            // By default the barcode starts one border width in from the top-left corner, inside
            // the border band. Only AutoSize keeps this position.
            PointF imagePos = new PointF((barcodePos.X + _customBorderWidth), (barcodePos.Y + _customBorderWidth));
            if( !this.AutoSize ) {
                if( this.FitProportional ) {
                    //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                    //so, we need to sure it it in the proper orientation
                    if( _barcode.Rotation == Rotate.None || _barcode.Rotation == Rotate.Degree180 ) {
                        // The measured barcode is centred in the configured box. Example: a 3 in
                        // wide box and a 2 in barcode give an offset of (3 - 2) / 2 = 0.5 in. Here
                        // the configured size is converted with BarcodeUnit, not Unit.
                        imagePos.X = barcodePos.X + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Width) - (float)renderedBarcode.GetWidth()) / 2;
                        imagePos.Y = barcodePos.Y + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Height) - (float)renderedBarcode.GetHeight()) / 2;
                    }
                    else {
                        // At 90 and 270 degrees the box's width lines up with the barcode's
                        // vertical axis, so the X and Y offsets are swapped.
                        imagePos.Y = barcodePos.Y + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Width) - (float)renderedBarcode.GetWidth()) / 2;
                        imagePos.X = barcodePos.X + ((float)BarcodeHelpers.ToInches(this.BarcodeUnit, _barcode.Height) - (float)renderedBarcode.GetHeight()) / 2;
                    }

                }
                else {
                    //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                    //so, we need to sure it it in the proper orientation
                    if( _barcode.Rotation == Rotate.None || _barcode.Rotation == Rotate.Degree180 ) {
                        // Both border bands are added to the box before centring, so the barcode
                        // sits in the middle of the whole image, border included.
                        imagePos.X = barcodePos.X + ((float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Width) + _customBorderWidth * 2 - (float)renderedBarcode.GetWidth()) / 2;
                        imagePos.Y = barcodePos.Y + ((float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Height) + _customBorderWidth * 2 - (float)renderedBarcode.GetHeight()) / 2;
                    }
                    else {
                        imagePos.Y = barcodePos.Y + ((float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Width) + _customBorderWidth * 2 - (float)renderedBarcode.GetWidth()) / 2;
                        imagePos.X = barcodePos.X + ((float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Height) + _customBorderWidth * 2 - (float)renderedBarcode.GetHeight()) / 2;
                    }
                }
            }


            DrawBarcode(_barcode, graphics, imagePos, _resizedBarcodeSizeTmp);

            // The border is drawn only when its width is positive and its colour is not fully
            // transparent. It is drawn after the barcode so it lies on top at the edges.
            if( _customBorderWidth > 0 ) {
                Color _borderColor = this.BorderColor;
                if( _borderColor.A > 0 ) {
                    using( Pen borderPen = new Pen(this.BorderColor, _customBorderWidth) ) {
                        // The inset alignment keeps the stroke inside the rectangle. The border
                        // then covers the band reserved at the edge instead of spilling past the
                        // filled image area.
                        borderPen.Alignment = PenAlignment.Inset;
                        graphics.DrawPath(borderPen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(barcodePos.X, barcodePos.Y, _ImageWidth, _ImageHeight), (float)this.BorderRadius));
                    }
                }
            }
            // EndContainer puts back the caller's page unit, scale and other graphics state saved
            // at BeginContainer. Every drawing step above must stay between the two calls.
            graphics.EndContainer(state);
        }

        /// <summary>
        /// Saves existing Barcode instance to a Stream as EMF (Enhanced Metafile) format.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the Stream.</param>
        /// <param name="imageStream">A Stream to save the Barcode image on.</param>
        /// <param name="deviceDpi">The desired device resolution used to draw the barcode into the emf Stream.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use SizeF.Empty to keep the actual size.</param>
        private static void WriteEmfToStream( BarcodeProfessional barcode, System.IO.Stream imageStream, float deviceDpi, SizeF resizedBarcodeSize) {

            float refDPI;

            // The desktop device context (window handle zero) is the reference device the metafile
            // records against. GDI+ drawing through this Graphics is not allowed until ReleaseHdc
            // runs, so it is used only for its handle.
            using( System.Drawing.Graphics _gTmp = System.Drawing.Graphics.FromHwndInternal(IntPtr.Zero) ) {
                IntPtr desktopHdc = _gTmp.GetHdc();
                refDPI = deviceDpi;

                using( Metafile _metafile = new System.Drawing.Imaging.Metafile(imageStream, desktopHdc, EmfType.EmfOnly) ) {

                    BarcodeSettings _customBarcode = barcode.BuildImage();
                    SizeF rBarcodeSizeTmp = System.Drawing.SizeF.Empty;
                    float _customBorderWidthTmp = (float)BarcodeHelpers.ToInches(_customBarcode.Unit, _customBarcode.Margin) * 2f;

                    if( resizedBarcodeSize != System.Drawing.SizeF.Empty ) {
                        // The doubled margin is taken from the requested width only, and the
                        // height is kept as given.
                        rBarcodeSizeTmp = new System.Drawing.SizeF(resizedBarcodeSize.Width - _customBorderWidthTmp, resizedBarcodeSize.Height);
                    }


                    float _customBorderWidth = (float)BarcodeHelpers.ToInches(_customBarcode.Unit, _customBarcode.BorderWidth);

                    // The layout uses the requested device DPI, not the reference context's
                    // resolution.
                    ApplyLayout(ref _customBarcode, refDPI);

                    SymbolMetrics renderedBarcode = barcodeRenderer.MeasureBarcode(_customBarcode, 1f, rBarcodeSizeTmp);

                    float _ImageWidth = 0;
                    float _ImageHeight = 0;


                    //If Rotated (90/270), we switch the values, because the generated Barcode Image is rendered with Width > Height;
                    //so, we need to sure it it in the proper orientation
                    if( _customBarcode.Rotation == Rotate.Degree90 || _customBarcode.Rotation == Rotate.Degree270 ) {
                        _ImageHeight = (float)renderedBarcode.GetWidth() + _customBorderWidth * 2;
                        _ImageWidth = (float)renderedBarcode.GetHeight() + _customBorderWidth * 2;
                    }
                    else {
                        _ImageWidth = (float)renderedBarcode.GetWidth() + _customBorderWidth * 2;
                        _ImageHeight = (float)renderedBarcode.GetHeight() + _customBorderWidth * 2;
                    }

                    using( Graphics g = System.Drawing.Graphics.FromImage(_metafile) ) {
                        g.PageUnit = GraphicsUnit.Inch;
                        // The page scale grows with the requested resolution. At 96 DPI it is 1;
                        // at 300 DPI it is 300 / 96 = 3.125, so everything drawn in inches is
                        // enlarged by that factor.
                        g.PageScale = (refDPI / 96f);

                        using( SolidBrush backBrush = new SolidBrush(_customBarcode.BackColor) ) {
                            g.FillRectangle(backBrush, new RectangleF(0, 0, _ImageWidth, _ImageHeight));
                        }

                        // The barcode is offset from the origin by the border width so the inset
                        // border stroke does not cover it.
                        PointF _imageTopLeftCornerPos = new PointF(_customBorderWidth, _customBorderWidth);
                        DrawBarcode(_customBarcode, g, _imageTopLeftCornerPos, rBarcodeSizeTmp);

                        if( _customBorderWidth > 0 ) {
                            if( _customBarcode.BorderColor.A > 0 ) {
                                using( Pen borderPen = new Pen(_customBarcode.BorderColor, _customBorderWidth) ) {
                                    borderPen.Alignment = PenAlignment.Inset;
                                    g.DrawPath(borderPen, BarcodeRenderer.CreateRoundedRectPath(new RectangleF(0, 0, _ImageWidth, _ImageHeight), (float)_customBarcode.BorderRadius));
                                }
                            }
                        }
                    }

                    // The handle is released after the drawing Graphics has been disposed and
                    // before the metafile is closed, so recording is complete while the reference
                    // context is still held.
                    _gTmp.ReleaseHdc();
                }
            }
        }


        /// <summary>
        /// Saves existing Barcode instance to an EMF File (Enhanced Meta File) format.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the file.</param>
        /// <param name="filename">The name of the file where the Barcode image is going to be saved.</param>
        /// <param name="deviceDpi">The desired device resolution used to draw the barcode into the EMF file.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use System.Drawing.SizeF.Empty to keep the actual size.</param>
        private static void WriteEmfToFile( BarcodeProfessional barcode, string filename, float deviceDpi, SizeF resizedBarcodeSize) {

            // The EMF is built fully in memory before the file is opened. If rendering throws, no
            // file is created or truncated. FileMode.Create replaces any existing file.
            using( MemoryStream ms = new MemoryStream() ) {
                BarcodeProfessional.WriteEmfToStream(barcode, ms, deviceDpi, resizedBarcodeSize);

                //save and to disk...
                using( FileStream fs = new FileStream(filename, FileMode.Create) ) {
                    ms.WriteTo(fs);
                }
            }
        }

        /// <summary>
        /// Saves existing Barcode instance to ImageStream object.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the ImageStream.</param>
        /// <param name="imageStream">An ImageStream object to save the Barcode image on.</param>
        /// <param name="format">The desired image format.</param>
        /// <param name="deviceDpiX">Horizontal DPI value to render the barcode image.</param>
        /// <param name="deviceDpiY">Vertical DPI value to render the barcode image.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use System.Drawing.SizeF.Empty to keep the actual size.</param>
        private static void WriteImageToStream( BarcodeProfessional barcode, System.IO.Stream imageStream, System.Drawing.Imaging.ImageFormat format, float deviceDpiX, float deviceDpiY, SizeF resizedBarcodeSize) {

            // EMF output takes a single resolution, so only the horizontal DPI is passed on.
            if( format == System.Drawing.Imaging.ImageFormat.Emf ) {
                WriteEmfToStream(barcode, imageStream, deviceDpiX, resizedBarcodeSize);
            }
            else {
                if( format == System.Drawing.Imaging.ImageFormat.Tiff ) {
                    //picking the encoder  
                    ImageCodecInfo tiffEncoder = BitmapUtils.GetTiffCodecInfo();
                    bool monoTmp = barcode.Monochrome;
                    // CCITT3 and CCITT4 compression only handle two-colour images, so Monochrome
                    // is forced on for the render. The caller's value is put back once the bitmap
                    // has been saved.
                    if( barcode.TiffCompression == TiffCompression.CCITT3 || barcode.TiffCompression == TiffCompression.CCITT4 ) {
                        barcode.Monochrome = true;
                    }

                    using( System.Drawing.Bitmap _bmp = CreateBitmap(barcode, format, deviceDpiX, resizedBarcodeSize) ) {

                        // The only encoder parameter is the compression mapped from
                        // TiffCompression.
                        using( EncoderParameters encoderParams = new EncoderParameters(1) ) {
                            // Save the first page (frame).  
                            EncoderParameter _tmpEncParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (Int64)BitmapUtils.GetTiffEncoderValue(barcode.TiffCompression));
                            encoderParams.Param[0] = _tmpEncParam;

                            _bmp.Save(imageStream, tiffEncoder, encoderParams);
                        }
                    }
                    barcode.Monochrome = monoTmp;
                }
                else {
                    using( System.Drawing.Bitmap _bmp = CreateBitmap(barcode, format, deviceDpiX, resizedBarcodeSize) ) {
                        _bmp.Save(imageStream, format);
                    }
                }
            }
        }

        /// <summary>
        /// Saves existing Barcode instance to ImageStream object.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the ImageStream.</param>
        /// <param name="imageStream">An ImageStream object to save the Barcode image on.</param>
        /// <param name="format">The desired image format.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use SizeF.Empty to keep the actual size.</param>
        private static void WriteImageToStream( BarcodeProfessional barcode, System.IO.Stream imageStream, System.Drawing.Imaging.ImageFormat format, SizeF resizedBarcodeSize) {

            // The control's Dpi is used for both axes.
            WriteImageToStream(barcode, imageStream, format, barcode.Dpi, barcode.Dpi, resizedBarcodeSize);
        }


        /// <summary>
        /// Saves existing Barcode instance to an Image File.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the file.</param>
        /// <param name="filename">The name of the file where the Barcode image is going to be saved.</param>
        /// <param name="format">The desired image format.</param>
        /// <param name="deviceDpiX">Horizontal DPI value to render the barcode image.</param>
        /// <param name="deviceDpiY">Vertical DPI value to render the barcode image.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use System.Drawing.SizeF.Empty to keep the actual size.</param>
        private static void WriteImageToFile( BarcodeProfessional barcode, string filename, System.Drawing.Imaging.ImageFormat format, float deviceDpiX, float deviceDpiY, SizeF resizedBarcodeSize) {

            // EMF output goes through the in-memory EMF writer and uses only the horizontal DPI.
            if( format == System.Drawing.Imaging.ImageFormat.Emf ) {
                BarcodeProfessional.WriteEmfToFile(barcode, filename, deviceDpiX, resizedBarcodeSize);
            }
            else {
                if( format == System.Drawing.Imaging.ImageFormat.Tiff ) {
                    //picking the encoder  
                    ImageCodecInfo tiffEncoder = BitmapUtils.GetTiffCodecInfo();
                    bool monoTmp = barcode.Monochrome;
                    // As in the stream writer, CCITT compression needs a two-colour bitmap, so
                    // Monochrome is forced for this render and then restored.
                    if( barcode.TiffCompression == TiffCompression.CCITT3 || barcode.TiffCompression == TiffCompression.CCITT4 ) {
                        barcode.Monochrome = true;
                    }

                    using( System.Drawing.Bitmap _bmp = RenderBitmap(barcode, format, deviceDpiX, deviceDpiY, resizedBarcodeSize) ) {

                        using( EncoderParameters encoderParams = new EncoderParameters(1) ) {
                            // Save the first page (frame).  
                            EncoderParameter _tmpEncParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (Int64)BitmapUtils.GetTiffEncoderValue(barcode.TiffCompression));
                            encoderParams.Param[0] = _tmpEncParam;

                            _bmp.Save(filename, tiffEncoder, encoderParams);
                        }
                    }
                    barcode.Monochrome = monoTmp;
                }
                else {
                    using( System.Drawing.Bitmap _bmp = RenderBitmap(barcode, format, deviceDpiX, deviceDpiY, resizedBarcodeSize) ) {
                        _bmp.Save(filename, format);
                    }
                }
            }

        }

        /// <summary>
        /// Saves existing Barcode instance to an Image File.
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the file.</param>
        /// <param name="filename">The name of the file where the Barcode image is going to be saved.</param>
        /// <param name="format">The desired image format.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use SizeF.Empty to keep the actual size.</param>
        private static void WriteImageToFile( BarcodeProfessional barcode, string filename, System.Drawing.Imaging.ImageFormat format, SizeF resizedBarcodeSize) {

            // The control's Dpi is used for both axes.
            WriteImageToFile(barcode, filename, format, barcode.Dpi, barcode.Dpi, resizedBarcodeSize);
        }


        /// <summary>
        /// Saves existing Barcode instance to ImageStream object as EPS format
        /// </summary>
        /// <param name="barcode">The Barcode instance to save to the ImageStream.</param>
        /// <param name="imageStream">An ImageStream object to save the Barcode image on.</param>
        /// <param name="textEncoding">The Text Encoding used to convert the EPS content into bytes.</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use System.Drawing.SizeF.Empty to keep the actual size.</param>
        /// <param name="colors">Provides the CMYK values for the bar colors of the Barcode Image.</param>
        private static void WriteEpsToStream( BarcodeProfessional barcode, System.IO.Stream imageStream, Encoding textEncoding, SizeF resizedBarcodeSize, EpsCmykBarcodeColors colors) {

            BarcodeSettings _barcode = barcode.BuildImage();

            SizeF _resizedBarcodeSizeTmp = System.Drawing.SizeF.Empty;

            // The physical size is set only when AutoSize is off and both configured dimensions
            // are positive. Otherwise it stays Empty and the EPS keeps its natural size.
            if( !barcode.AutoSize ) {
                // Barcode is not AutoSize, so using user defined size
                if( _barcode.Width > 0 && _barcode.Height > 0 ) {
                    _resizedBarcodeSizeTmp = new SizeF((float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Width), (float)BarcodeHelpers.ToInches(_barcode.Unit, _barcode.Height));
                }
            }

            // BuildEpsString takes the settings by ref, so the layout it applies also changes
            // _barcode here.
            string _dataEps = BuildEpsString(ref _barcode, resizedBarcodeSize, colors, _resizedBarcodeSizeTmp);


            // The whole EPS text is encoded with the caller's encoding and written in one call.
            // The stream is neither flushed nor closed; it stays the caller's to manage.
            byte[] _buff = textEncoding.GetBytes(_dataEps);
            imageStream.Write(_buff, 0, _buff.Length);
        }


        /// <summary>
        /// Get the EPS content for a specific Barcode.
        /// </summary>
        /// <param name="barcode">Barcode settings to generate the EPS content</param>
        /// <param name="resizedBarcodeSize">The desired image size to be resized to. Use System.Drawing.SizeF.Empty to keep the actual size.</param>
        /// <param name="colors">Provides the CMYK values for the bar colors of the Barcode Image.</param>
        /// <param name="resizedBarcodeSizePhysicalIn">The size the Barcode will be resized to after the EPS content is processed by a RIP engine.</param>
        private static string BuildEpsString( ref BarcodeSettings barcode, SizeF resizedBarcodeSize, EpsCmykBarcodeColors colors, SizeF resizedBarcodeSizePhysicalIn) {

            // EPS layout always uses a fixed 96 DPI, whatever the output device.
            ApplyLayout(ref barcode, 96.0);

            // The margin counts once per side and is taken from the requested width only.
            float _customBorderWidth = (float)BarcodeHelpers.ToInches(barcode.Unit, barcode.Margin) * 2f;

            SizeF _resizedBarcodeSizeTmp = System.Drawing.SizeF.Empty;
            if( resizedBarcodeSize != System.Drawing.SizeF.Empty ) {
                _resizedBarcodeSizeTmp = new SizeF(resizedBarcodeSize.Width - _customBorderWidth, resizedBarcodeSize.Height);
            }


            return barcodeRenderer.GetEpsCode(barcode, _resizedBarcodeSizeTmp, colors, resizedBarcodeSizePhysicalIn);
        }

        #endregion

        #region IsReusable implementation of IHttpHandler Members

        /// <summary>
        /// Provides a value that determines whether the BarcodeProfessional Control instance can be reused to handle future requests or not.
        /// </summary>
        [Browsable(false)]
        public bool IsReusable {
            get {
                // Returning false makes ASP.NET create a new handler instance for each request
                // instead of reusing this one.
                return false;
            }
        }

        #endregion

        #region BarcodeProfessional control implementation of IHttpHandler Members

        public void ProcessRequest(System.Web.HttpContext context) {
            // The whole request is handed to ServeBarcodeImage, which writes the response.
            ServeBarcodeImage(context.Request, context.Response);
        }

        #endregion

        #region Methods

        private bool CanEncode() {
            bool _retVal = true;
            try {
                // The check does a complete build and render. Any exception, of any type, is
                // reported as false, so it costs as much as drawing the barcode.
                this.BuildImage().Render();
            }
            catch {
                return false;
            }

            return _retVal;
        }


        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone returns a new control with the same settings as this one. The new control is not
        /// added to any page or control tree.
        /// </summary>
        public object Clone() {
            return CloneSettings();
        }

        private BarcodeProfessional CloneSettings() {
            // Each setting is assigned through its property, so any validation or side effects in
            // the setters run on the new instance.
            BarcodeProfessional _newBarcode = new BarcodeProfessional();
            _newBarcode.BarcodeUnit = this.BarcodeUnit;
            _newBarcode.AddChecksum = this.AddChecksum;
            _newBarcode.AntiAlias = this.AntiAlias;
            _newBarcode.AutoSize = this.AutoSize;
            _newBarcode.AztecCodeErrorCorrection = this.AztecCodeErrorCorrection;
            _newBarcode.AztecCodeFormat = this.AztecCodeFormat;
            _newBarcode.AztecCodeModuleSize = this.AztecCodeModuleSize;
            _newBarcode.AztecCodeRune = this.AztecCodeRune;
            _newBarcode.AztecCodeByteEncodingName = this.AztecCodeByteEncodingName;
            _newBarcode.BackColor = this.BackColor;
            _newBarcode.BarColor = this.BarColor;
            _newBarcode.BarHeight = this.BarHeight;
            _newBarcode.BarRatio = this.BarRatio;
            _newBarcode.BarWidth = this.BarWidth;
            _newBarcode.BarWidthAdjustment = this.BarWidthAdjustment;
            _newBarcode.BearerBarStyle = this.BearerBarStyle;
            _newBarcode.BearerBarWidth = this.BearerBarWidth;
            _newBarcode.BorderColor = this.BorderColor;
            _newBarcode.BorderStyle = this.BorderStyle;
            _newBarcode.BorderWidth = this.BorderWidth;
            _newBarcode.BottomMargin = this.BottomMargin;
            _newBarcode.BottomPadding = this.BottomPadding;
            _newBarcode.TopPadding = this.TopPadding;
            _newBarcode.LeftPadding = this.LeftPadding;
            _newBarcode.RightPadding = this.RightPadding;
            _newBarcode.CacheExpiresAtDateTime = this.CacheExpiresAtDateTime;
            _newBarcode.CacheExpiresInSeconds = this.CacheExpiresInSeconds;
            _newBarcode.CodabarStartChar = this.CodabarStartChar;
            _newBarcode.CodabarStopChar = this.CodabarStopChar;
            _newBarcode.Code = this.Code;
            _newBarcode.Code128CharSet = this.Code128CharSet;
            _newBarcode.Code16kMode = this.Code16kMode;
            _newBarcode.CodeAlignment = this.CodeAlignment;
            _newBarcode.DataMatrixEncoding = this.DataMatrixEncoding;
            _newBarcode.DataMatrixFormat = this.DataMatrixFormat;
            _newBarcode.DataMatrixModuleSize = this.DataMatrixModuleSize;
            _newBarcode.DataMatrixProcessTilde = this.DataMatrixProcessTilde;
            _newBarcode.DisplayChecksum = this.DisplayChecksum;
            _newBarcode.DisplayCode = this.DisplayCode;
            _newBarcode.DisplayStartStopChar = this.DisplayStartStopChar;
            _newBarcode.DisplayLightMarginIndicator = this.DisplayLightMarginIndicator;
            _newBarcode.Dpi = this.Dpi;
            _newBarcode.EanUpcSupplement = this.EanUpcSupplement;
            _newBarcode.EanUpcSupplementCode = this.EanUpcSupplementCode;
            _newBarcode.EanUpcSupplementSeparation = this.EanUpcSupplementSeparation;
            _newBarcode.EanUpcSupplementTopMargin = this.EanUpcSupplementTopMargin;
            _newBarcode.Extended = this.Extended;
            _newBarcode.FitBarsAreaToSize = this.FitBarsAreaToSize;
            // Font is a read-only FontInfo on WebControl and cannot be assigned, so its members
            // are copied one by one.
            _newBarcode.Font.Bold = this.Font.Bold;
            _newBarcode.Font.Italic = this.Font.Italic;
            _newBarcode.Font.Name = this.Font.Name;
            _newBarcode.Font.Overline = this.Font.Overline;
            _newBarcode.Font.Size = this.Font.Size;
            _newBarcode.Font.Strikeout = this.Font.Strikeout;
            _newBarcode.Font.Underline = this.Font.Underline;
            _newBarcode.ForeColor = this.ForeColor;
            _newBarcode.GuardBar = this.GuardBar;
            _newBarcode.GuardBarHeight = this.GuardBarHeight;
            _newBarcode.Height = this.Height;
            _newBarcode.Width = this.Width;
            _newBarcode.HibcFormatHumanReadableText = this.HibcFormatHumanReadableText;
            _newBarcode.HighQualityGif = this.HighQualityGif;
            _newBarcode.HumanReadableText = this.HumanReadableText;
            _newBarcode.ImageFormat = this.ImageFormat;
            _newBarcode.Isbt128DataStructure = this.Isbt128DataStructure;
            _newBarcode.MaxiCodeMode = this.MaxiCodeMode;
            _newBarcode.MaxiCodeProcessTilde = this.MaxiCodeProcessTilde;
            _newBarcode.MaxiCodeSymbolCount = this.MaxiCodeSymbolCount;
            _newBarcode.MaxiCodeSymbolIndex = this.MaxiCodeSymbolIndex;
            _newBarcode.MicroPdf417Version = this.MicroPdf417Version;
            _newBarcode.MicroQRCodeVersion = this.MicroQRCodeVersion;
            _newBarcode.Monochrome = this.Monochrome;
            _newBarcode.MsiChecksum = this.MsiChecksum;
            _newBarcode.Pdf417Columns = this.Pdf417Columns;
            _newBarcode.Pdf417CompactionType = this.Pdf417CompactionType;
            _newBarcode.Pdf417ErrorCorrectionLevel = this.Pdf417ErrorCorrectionLevel;
            _newBarcode.Pdf417Rows = this.Pdf417Rows;
            _newBarcode.Pdf417Truncated = this.Pdf417Truncated;
            _newBarcode.Pdf417AspectRatio = this.Pdf417AspectRatio;
            _newBarcode.Pdf417FileId = this.Pdf417FileId;
            _newBarcode.Pdf417SegmentCount = this.Pdf417SegmentCount;
            _newBarcode.Pdf417SegmentIndex = this.Pdf417SegmentIndex;
            _newBarcode.Pdf417ByteEncodingName = this.Pdf417ByteEncodingName;
            _newBarcode.PharmacodeBarsSpacing = this.PharmacodeBarsSpacing;
            _newBarcode.PharmacodeThickBarWidth = this.PharmacodeThickBarWidth;
            _newBarcode.PharmacodeThinBarWidth = this.PharmacodeThinBarWidth;
            _newBarcode.PlanetHeightShortBar = this.PlanetHeightShortBar;
            _newBarcode.PlanetHeightTallBar = this.PlanetHeightTallBar;
            _newBarcode.Postal4StateAddStartStopChar = this.Postal4StateAddStartStopChar;
            _newBarcode.Postal4StateBarsSpacing = this.Postal4StateBarsSpacing;
            _newBarcode.Postal4StateTrackerBarHeight = this.Postal4StateTrackerBarHeight;
            _newBarcode.Postal4StateTrackerBarWidth = this.Postal4StateTrackerBarWidth;
            _newBarcode.PostnetHeightShortBar = this.PostnetHeightShortBar;
            _newBarcode.PostnetHeightTallBar = this.PostnetHeightTallBar;
            _newBarcode.QRCodeByteEncodingName = this.QRCodeByteEncodingName;
            _newBarcode.QRCodeEncoding = this.QRCodeEncoding;
            _newBarcode.QRCodeErrorCorrectionLevel = this.QRCodeErrorCorrectionLevel;
            _newBarcode.QRCodeModuleSize = this.QRCodeModuleSize;
            _newBarcode.QRCodeVersion = this.QRCodeVersion;
            _newBarcode.QuietZoneWidth = this.QuietZoneWidth;
            _newBarcode.RenderingMethod = this.RenderingMethod;
            _newBarcode.Rotate = this.Rotate;
            _newBarcode.Symbology = this.Symbology;
            _newBarcode.SegmentsPerRow = this.SegmentsPerRow;
            _newBarcode.TelepenEncoding = this.TelepenEncoding;
            _newBarcode.TemporaryStorage = this.TemporaryStorage;
            _newBarcode.Text = this.Text;
            _newBarcode.TextAlignment = this.TextAlignment;
            _newBarcode.TopMargin = this.TopMargin;
            // TextFont is copied member by member, the same way as Font.
            _newBarcode.TextFont.Bold = this.TextFont.Bold;
            _newBarcode.TextFont.Italic = this.TextFont.Italic;
            _newBarcode.TextFont.Name = this.TextFont.Name;
            _newBarcode.TextFont.Overline = this.TextFont.Overline;
            _newBarcode.TextFont.Size = this.TextFont.Size;
            _newBarcode.TextFont.Strikeout = this.TextFont.Strikeout;
            _newBarcode.TextFont.Underline = this.TextFont.Underline;
            _newBarcode.TextForeColor = this.TextForeColor;
            _newBarcode.TiffCompression = this.TiffCompression;
            _newBarcode.UpcESystem = this.UpcESystem;
            _newBarcode.UseAbsoluteUrl = this.UseAbsoluteUrl;
            _newBarcode.UseQuietZoneForText = this.UseQuietZoneForText;
            _newBarcode.UspsFimPattern = this.UspsFimPattern;
            _newBarcode.UspsHorizontalBarsCount = this.UspsHorizontalBarsCount;
            _newBarcode.QRCodeProcessTilde = this.QRCodeProcessTilde;
            _newBarcode.DataMatrixFileId = this.DataMatrixFileId;
            _newBarcode.DataMatrixSymbolCount = this.DataMatrixSymbolCount;
            _newBarcode.DataMatrixSymbolIndex = this.DataMatrixSymbolIndex;
            _newBarcode.MICRCharHeight = this.MICRCharHeight;
            _newBarcode.MICRCharWidths = this.MICRCharWidths;
            _newBarcode.MICRCharSpacing = this.MICRCharSpacing;
            _newBarcode.AztecCodeProcessTilde = this.AztecCodeProcessTilde;
            _newBarcode.DataMatrixByteEncodingName = this.DataMatrixByteEncodingName;

            _newBarcode.EanUpcAutoBWAfor1278DigitsEnabled = this.EanUpcAutoBWAfor1278DigitsEnabled;
            _newBarcode.EanUpcMagnificationFactor = this.EanUpcMagnificationFactor;
            _newBarcode.HibcUseIsoIec15434Encoding = this.HibcUseIsoIec15434Encoding;

            _newBarcode.CodeFormatPattern = this.CodeFormatPattern;
            _newBarcode.TextFormatPattern = this.TextFormatPattern;
            _newBarcode.SnapsToDevicePixels = this.SnapsToDevicePixels;
            _newBarcode.HanXinCodeByteEncodingName = this.HanXinCodeByteEncodingName;
            _newBarcode.HanXinCodeEncoding = this.HanXinCodeEncoding;
            _newBarcode.HanXinCodeErrorCorrectionLevel = this.HanXinCodeErrorCorrectionLevel;
            _newBarcode.HanXinCodeModuleSize = this.HanXinCodeModuleSize;
            _newBarcode.HanXinCodeProcessTilde = this.HanXinCodeProcessTilde;
            _newBarcode.HanXinCodeVersion = this.HanXinCodeVersion;
            _newBarcode.Itf14LeftHMark = this.Itf14LeftHMark;
            _newBarcode.Itf14RightHMark = this.Itf14RightHMark;
            _newBarcode.ArtBarImagePattern = this.ArtBarImagePattern;
            _newBarcode.ArtLogoImage = this.ArtLogoImage;
            _newBarcode.ArtLogoImageOpacity = this.ArtLogoImageOpacity;
            _newBarcode.ArtLogoImagePercentage = this.ArtLogoImagePercentage;
            _newBarcode.ArtLogoImagePosition = this.ArtLogoImagePosition;
            _newBarcode.EmbedAsBase64Image = this.EmbedAsBase64Image;
            _newBarcode.ErrorBehavior = this.ErrorBehavior;
            _newBarcode.GS1DataStrictValidation = this.GS1DataStrictValidation;
            _newBarcode.MaxiCodeDrawPixelBasedSymbol = this.MaxiCodeDrawPixelBasedSymbol;
            _newBarcode.DotCodeColumns = this.DotCodeColumns;
            _newBarcode.DotCodeModuleSize = this.DotCodeModuleSize;
            _newBarcode.DotCodeProcessTilde = this.DotCodeProcessTilde;
            _newBarcode.DotCodeRows = this.DotCodeRows;
            _newBarcode.DotCodeAspectRatio = this.DotCodeAspectRatio;
            _newBarcode.DotCodeModuleShape = this.DotCodeModuleShape;
            _newBarcode.FitProportional = this.FitProportional;
            _newBarcode.BorderRadius = this.BorderRadius;
            _newBarcode.DataMatrixIncludeRectFormatsInAutoMode = this.DataMatrixIncludeRectFormatsInAutoMode;
            _newBarcode.Pharmacode2DColorFields = this.Pharmacode2DColorFields;
            _newBarcode.Pharmacode2DTriggerMark = this.Pharmacode2DTriggerMark;
            _newBarcode.Pharmacode2DColorField1 = this.Pharmacode2DColorField1;
            _newBarcode.Pharmacode2DColorField2 = this.Pharmacode2DColorField2;
            _newBarcode.Pharmacode2DColorField3 = this.Pharmacode2DColorField3;
            _newBarcode.Pharmacode2DColorField4 = this.Pharmacode2DColorField4;
            _newBarcode.Pharmacode2DColorField5 = this.Pharmacode2DColorField5;
            _newBarcode.Pharmacode2DColorField6 = this.Pharmacode2DColorField6;
            _newBarcode.Pharmacode2DColorField7 = this.Pharmacode2DColorField7;
            _newBarcode.Pharmacode2DColorField8 = this.Pharmacode2DColorField8;
            _newBarcode.ChannelCode = this.ChannelCode;
            _newBarcode.JABCodeColors = this.JABCodeColors;
            _newBarcode.JABCodeModuleSize = this.JABCodeModuleSize;
            _newBarcode.JABCodeSymbolCount = this.JABCodeSymbolCount;
            _newBarcode.JABCodeSymbolEccLevel = this.JABCodeSymbolEccLevel;
            _newBarcode.JABCodeSymbolPosition = this.JABCodeSymbolPosition;
            _newBarcode.JABCodeSymbolVersion = this.JABCodeSymbolVersion;
            _newBarcode.Code11TwoDigitsChecksum = this.Code11TwoDigitsChecksum;
            _newBarcode.Tlc39MicroPdf417BarWidth = this.Tlc39MicroPdf417BarWidth;
            _newBarcode.Tlc39MicroPdf417RowBarHeight = this.Tlc39MicroPdf417RowBarHeight;
            _newBarcode.RectMicroQRCodeVersion = this.RectMicroQRCodeVersion;
            _newBarcode.UltracodeErrorCorrection = this.UltracodeErrorCorrection;
            _newBarcode.UltracodeModuleSize = this.UltracodeModuleSize;
            _newBarcode.QRCodeMask = this.QRCodeMask;
            _newBarcode.ArtModuleShape = this.ArtModuleShape;
            _newBarcode.ArtFinderShape = this.ArtFinderShape;

            return _newBarcode;
        }

        #endregion
    }
}
