using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;


namespace Neodynamic.Web.MVC.Barcode
{

    public partial class BarcodeProfessional : IDisposable, ICloneable
    {

        #region Public Props

        public int ChannelCode
        {
            get
            {
                return engine.GetPharmacodeBits();
            }
            set
            {
                // Only 3 to 8 inclusive are accepted; 2 and 9 both throw. The check runs before
                // the engine call, so a rejected value leaves the previous setting in place.
                if (value < 3 || value > 8 )
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064493));
                engine.SetPharmacodeBits(value);
            }
        }

        public double JABCodeModuleSize
        {
            get
            {
                return engine.GetJabBarHeight();
            }
            set
            {
                // Zero, negative values and NaN all fail value > 0 and throw. The engine keeps its
                // previous value in that case.
                if (value > 0)
                    engine.SetJabBarHeight(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        public int JABCodeColors
        {
            get
            {
                return engine.GetJabRows();
            }
            set
            {
                // This setter rejects nothing; the value reaches the engine exactly as given.
                engine.SetJabRows(value); 
            }
        }

        public int JABCodeSymbolCount
        {
            get
            {
                return engine.GetJabCols();
            }
            set
            {
                // This setter has no range check, so zero and negative counts reach the engine
                // unchanged.
                engine.SetJabCols(value); 
            }
        }

        public string JABCodeSymbolEccLevel
        {
            get
            {
                return engine.GetJabText1();
            }
            set
            {
                // Null and any text pass to the engine without a check.
                engine.SetJabText1(value); 
            }
        }

        public string JABCodeSymbolVersion
        {
            get
            {
                return engine.GetJabText2();
            }
            set
            {
                // Null and any text pass to the engine without a check.
                engine.SetJabText2(value); 
            }
        }

        public string JABCodeSymbolPosition
        {
            get
            {
                return engine.GetJabText3();
            }
            set
            {
                // Null and any text pass to the engine without a check.
                engine.SetJabText3(value); 
            }
        }

        public bool Code11TwoDigitsChecksum
        {
            get
            {
                return engine.GetUseTlcBar();
            }
            set
            {
                engine.SetUseTlcBar(value);
            }
        }

        public double Tlc39MicroPdf417BarWidth
        {
            get
            {
                return engine.GetTlcRatio();
            }
            set
            {
                // Unlike the module-size setters, this one makes no positivity check, so zero or
                // negative widths reach the engine.
                engine.SetTlcRatio(value);
            }
        }

        public double Tlc39MicroPdf417RowBarHeight
        {
            get
            {
                return engine.GetTlcMagnification();
            }
            set
            {
                // Zero or negative heights reach the engine here without a check.
                engine.SetTlcMagnification(value); 
            }
        }

        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            get
            {
                return engine.GetRectMicroQrVersion();
            }
            set
            {
                engine.SetRectMicroQrVersion(value);
            }
        }
        
        public double UltracodeModuleSize
        {
            get
            {
                return engine.GetRectMicroQrScale();
            }
            set
            {
                // The same positive-only rule as JABCodeModuleSize applies, with the same message:
                // zero, negatives and NaN throw and leave the engine unchanged.
                if (value > 0)
                    engine.SetRectMicroQrScale(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            get
            {
                return engine.GetUltracodeEcc();
            }
            set
            {
                engine.SetUltracodeEcc(value);
            }
        }

        public QRCodeMask QRCodeMask
        {
            get
            {
                return engine.GetQrMask();
            }
            set
            {
                engine.SetQrMask(value);
            }
        }

        public ArtModuleShape ArtModuleShape
        {
            get
            {
                return engine.GetArtModuleShape();
            }
            set
            {
                engine.SetArtModuleShape(value);
            }
        }

        public ArtFinderShape ArtFinderShape
        {
            get
            {
                return engine.GetArtFinderShape();
            }
            set
            {
                engine.SetArtFinderShape(value);
            }
        }
        #endregion

        #region Utilities
        private string ToBase64Image(string filename)
        {
            // Two inputs are accepted. A path to an existing image file is loaded and re-encoded
            // as PNG; any other string must already be Base64 and is returned unchanged. The file
            // check runs first, so a string that is both an existing path and valid Base64 is
            // treated as a file.
            if (System.IO.File.Exists(filename))
            {
                // Image.FromFile keeps the file locked while the Image lives. The using releases
                // it as soon as the PNG bytes have been taken.
                using (Image img = Image.FromFile(filename))
                {
                    MemoryStream im1 = new MemoryStream();
                    try
                    {
                        img.Save(im1, ImageFormat.Png);
                        // ToArray copies the bytes before the finally block disposes the stream,
                        // so the returned string does not depend on the stream.
                        var imageBytes = im1.ToArray();
                        return Convert.ToBase64String(imageBytes);
                    }
                    finally
                    {
                        ((IDisposable)im1).Dispose();
                    }
                }
            }
            else
            {
                // A string that names no existing file and is not valid Base64 ends in the
                // ArgumentException below. A null input also lands there, because File.Exists
                // returns false for null and the decode then throws.
                try
                {
                    byte[] ims = Convert.FromBase64String(filename);
                    return filename;
                }
                catch
                {
                    // Every exception from the decode, including ArgumentNullException for null
                    // and FormatException for bad text, is rethrown as ArgumentException. Callers
                    // therefore see a single exception type.
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064554));
                }
            }
        }

        /// <summary>
        /// Image object of the barcode.
        /// </summary>
        public Image Image
        {
            get
            {
                // Each read of this property calls GetBarcodeBitmap at 96 dpi with no bars area,
                // so reading it twice renders twice. The byte[] overloads dispose what
                // GetBarcodeBitmap returns, which shows the Image belongs to the caller, who
                // should dispose it.
                return GetBarcodeBitmap(ImageFormat.Bmp, 96f, SizeF.Empty);
            }
        }


        private string GetSupplementText(string text)
        {
            // Null or empty text yields an empty supplement whatever EanUpcSupplement is set to.
            if (text == null || text.Length == 0)
            {
                return string.Empty;
            }
            // Any setting other than Digits2 or Digits5 yields an empty supplement. The characters
            // are not checked to be digits; cutting and padding count characters only.
            if (EanUpcSupplement == Supplement.Digits2)
            {
                if (text.Length >= 2)
                {
                    // Longer text keeps only its first two characters, so "12345" gives "12".
                    return text.Substring(0, 2);
                }
                else
                {
                    // Shorter text is padded on the left with '0', so "7" gives "07".
                    return text.PadLeft(2, '0');
                }
            }
            else if (EanUpcSupplement == Supplement.Digits5)
            {
                if (text.Length >= 5)
                {
                    // Longer text keeps only its first five characters, so "1234567" gives
                    // "12345".
                    return text.Substring(0, 5);
                }
                else
                {
                    // Shorter text is padded on the left with '0', so "123" gives "00123".
                    return text.PadLeft(5, '0');
                }
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Sets the barcode text font.
        /// </summary>
        private void ApplyFont(Font font)
        {
            // A null font leaves every engine setting touched below as it was. The name, the size
            // in points and the four style flags each go to their own engine setter.
            if (font != null)
            {
                engine.SetLabelFormat(font.Name);
                engine.SetWidth(font.SizeInPoints);
                engine.SetShowBorder(font.Bold);
                engine.SetShowBottomText(font.Underline);
                engine.SetShowQuietZone(font.Strikeout);
                engine.SetShowTopText(font.Italic);

            }
        }

        /// <summary>
        /// Sets the barcode Supplement text font.
        /// </summary>
        private void ApplyFontLegacy(Font font)
        {
            // A null font leaves these engine settings unchanged. Only the name, size in points
            // and four style flags are taken from the font.
            if (font != null)
            {
                engine.SetLabelCaption(font.Name);
                engine.SetMinWidth(font.SizeInPoints);
                engine.SetUseTrueType(font.Bold);
                engine.SetUseRectMicroQr(font.Underline);
                engine.SetUseDotCode(font.Strikeout);
                engine.SetUseMaxiCode(font.Italic);

            }
        }

        #endregion

        #region "Save Methods (files)"

        /// <summary>
        /// Saves the barcode to a file using the specified image format. 
        /// </summary>
        /// <param name="filename">A string that represents the file name and absolute path where to save the barcode image</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        public void Save(string filename, ImageFormat format)
        {
            this.Save(filename, format, SizeF.Empty);
        }

        /// <summary>
        /// Saves the barcode to a file using the specified image format and dpi. 
        /// </summary>
        /// <param name="filename">A string that represents the file name and absolute path where to save the barcode image</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(string filename, ImageFormat format, float dpi)
        {
            // The single dpi value is used for both the horizontal and the vertical resolution.
            this.Save(filename, format, dpi, dpi, SizeF.Empty);
        }

        /// <summary>
        /// Saves the barcode to a file using the specified image format, dpi and barcode area size. 
        /// </summary>
        /// <param name="filename">A string that represents the file name and absolute path where to save the barcode image</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(string filename, ImageFormat format, float dpi, SizeF barsAreaSize)
        {
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            // The five-argument Save receives the bars area in inches, so a size given in
            // BarcodeUnit must pass through UnitConverter first, as here. The overloads without a
            // size pass SizeF.Empty straight on, unconverted.
            this.Save(filename, format, dpi, dpi, p);
        }

        /// <summary>
        /// Saves the barcode to a file using the specified image format and dpi. 
        /// </summary>
        /// <param name="filename">A string that represents the file name and absolute path where to save the barcode image</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image.</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(string filename, ImageFormat format, float xDpi, float yDpi)
        {
            this.Save(filename, format, xDpi, yDpi, SizeF.Empty);
        }

        #endregion

        #region "Save Methods (streams)"

        /// <summary>
        /// Saves the barcode to a stream using the specified image format. 
        /// </summary>
        /// <param name="stream">A Stream object where the image barcode will be saved</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image.</param>
        public void Save(Stream stream, ImageFormat format)
        {
            this.Save(stream, format, SizeF.Empty);
        }

        /// <summary>
        /// Saves the barcode to a stream  using the specified image format and dpi. 
        /// </summary>
        /// <param name="stream">A Stream object where the image barcode will be saved</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(Stream stream, ImageFormat format, float dpi)
        {
            // The single dpi value serves both axes, and no bars area size is given.
            this.Save(stream, format, dpi, dpi, SizeF.Empty);
        }

        /// <summary>
        /// Saves the barcode to a stream  using the specified image format and dpi. 
        /// </summary>
        /// <param name="stream">A Stream object where the image barcode will be saved</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(Stream stream, ImageFormat format, float dpi, SizeF barsAreaSize)
        {
            // The conversion to inches is required because the five-argument Save takes the bars
            // area in inches.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            this.Save(stream, format, dpi, dpi, p);
        }

        /// <summary>
        /// Saves the barcode to a stream  using the specified image format and dpi. 
        /// </summary>
        /// <param name="stream">A Stream object where the image barcode will be saved</param>
        /// <param name="format">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image.</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public void Save(Stream stream, ImageFormat format, float xDpi, float yDpi)
        {
            this.Save(stream, format, xDpi, yDpi, SizeF.Empty);
        }

        #endregion 

        #region "Save Eps Methods"


        /// <summary>
        /// Saves the barcode to the specified Stream as an EPS image file. 
        /// </summary>
        /// <param name="stream">A Stream in which to save the barcode image</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        public void SaveEps(Stream stream, Encoding encoding)
        {
            // The stream is written to but not closed here; the caller keeps ownership of it.
            this.SaveEps(stream, encoding, SizeF.Empty, null);
        }

        /// <summary>
        /// Saves the barcode into the specified file as an EPS image file. 
        /// </summary>
        /// <param name="filename">A string containing the filename where to save the barcode file</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        public void SaveEps(string filename, Encoding encoding)
        {
            // FileMode.Create makes a new file or truncates an existing one before any rendering
            // starts. The using closes the file even if rendering throws.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                this.SaveEps(fs, encoding, SizeF.Empty, null);
            }
        }

        /// <summary>
        /// Saves the barcode to the specified Stream as an EPS image file. 
        /// </summary>
        /// <param name="stream">A Stream in which to save the barcode image</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        public void SaveEps(Stream stream, Encoding encoding, SizeF barsAreaSize)
        {
            // The size is converted from BarcodeUnit to inches because the four-argument SaveEps
            // expects inches.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            this.SaveEps(stream, encoding, p, null);
        }

        /// <summary>
        /// Saves the barcode into the specified file as an EPS image file. 
        /// </summary>
        /// <param name="filename">A string containing the filename where to save the barcode file</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        public void SaveEps(string filename, Encoding encoding, SizeF barsAreaSize)
        {
            // The conversion happens before the file is opened, so a failure in UnitConverter
            // leaves any existing file untouched.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            // As with the other file overloads, an existing file is truncated when it is opened,
            // and the using closes it on success or failure.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                this.SaveEps(fs, encoding, p, null);
            }
        }

        /// <summary>
        /// Saves the barcode to the specified Stream as an EPS image file. 
        /// </summary>
        /// <param name="stream">A Stream in which to save the barcode image</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="cmykBarcodeColors">
        /// <para> Specify an EpsCmykBarcodeColor object if you need the EPS barcode be generated with specific CMYK colors.</para>
        /// <para> If not specified (null), the EPS barcode be generated in RGB colors model</para>
        /// </param>
        public void SaveEps(Stream stream, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
        {
            this.SaveEps(stream, encoding, SizeF.Empty, cmykBarcodeColors);
        }

        /// <summary>
        /// Saves the barcode to the specified file as an EPS image file. 
        /// </summary>
        /// <param name="filename">A string containing the filename where to save the barcode file</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="cmykBarcodeColors">
        /// <para> Specify an EpsCmykBarcodeColor object if you need the EPS barcode be generated with specific CMYK colors.</para>
        /// <para> If not specified (null), the EPS barcode be generated in RGB colors model</para>
        /// </param>
        public void SaveEps(string filename, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                this.SaveEps(fs, encoding, SizeF.Empty, cmykBarcodeColors);
            }
        }

        /// <summary>
        /// Saves the barcode to the specified Stream as an EPS image file. 
        /// </summary>
        /// <param name="stream">A Stream in which to save the barcode image</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <param name="cmykBarcodeColors">
        /// <para> Specify an EpsCmykBarcodeColor object if you need the EPS barcode be generated with specific CMYK colors.</para>
        /// <para> If not specified (null), the EPS barcode be generated in RGB colors model</para>
        /// </param>
        public void SaveEps(Stream stream, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors, SizeF barsAreaSize)
        {
            // This overload takes barsAreaSize in BarcodeUnit and converts it to inches. The
            // overload with the size before the colors expects inches already, so swapping the
            // last two arguments switches both the overload and the unit. Keep the argument order
            // when calling either one.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            this.SaveEps(stream, encoding, p, cmykBarcodeColors);
        }

        /// <summary>
        /// Saves the barcode to the specified file as an EPS image file. 
        /// </summary>
        /// <param name="filename">A string containing the filename where to save the barcode file</param>
        /// <param name="encoding">The Encoding to save the barcode in Postscript format</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <param name="cmykBarcodeColors">
        /// <para> Specify an EpsCmykBarcodeColor object if you need the EPS barcode be generated with specific CMYK colors.</para>
        /// <para> If not specified (null), the EPS barcode be generated in RGB colors model</para>
        /// </param>
        public void SaveEps(string filename, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors, SizeF barsAreaSize)
        {
            // As in the stream overload, the size arrives in BarcodeUnit and is converted here.
            // The inner call puts the size before the colors, which selects the overload that
            // takes inches. Reordering these arguments would change units silently.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                this.SaveEps(fs, encoding, p, cmykBarcodeColors);
            }
        }

        #endregion

        #region "Generate Image Barcode Methods (Bitmap)"
        /// <summary>
        /// Gets an image (bitmap definition) of the barcode using all default parameters 
        /// </summary>
        /// <returns>Image that represents barcode</returns>
        public System.Drawing.Image GetBarcodeImage()
        {
            // This uses the same 96 dpi and empty size as the Image property, so both yield the
            // same rendering.
            return this.GetBarcodeBitmap(ImageFormat.Bmp, 96.0f, SizeF.Empty);
        }

        /// <summary>
        /// Gets an image (bitmap definition) of the barcode using all default parameters and specified dpi
        /// </summary>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <returns>Image that represents barcode</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public System.Drawing.Image GetBarcodeImage(float dpi)
        {
            // The single dpi value goes to the GetBarcodeBitmap overload that takes one
            // resolution.
            return this.GetBarcodeBitmap(ImageFormat.Bmp, dpi, SizeF.Empty);
        }

        /// <summary>
        /// Gets an image (bitmap definition) of the barcode using all default parameters and specified dpi
        /// </summary>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <returns>Image that represents barcode</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public System.Drawing.Image GetBarcodeImage(float xDpi, float yDpi)
        {
            // Separate horizontal and vertical resolutions go to the four-argument
            // GetBarcodeBitmap.
            return this.GetBarcodeBitmap(ImageFormat.Bmp, xDpi, yDpi, SizeF.Empty);
        }

        /// <summary>
        /// Gets an image (bitmap definition) of the barcode using all default parameters and specified dpi and barcode area size
        /// </summary>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <returns>Image that represents barcode</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public Image GetBarcodeImage(float dpi, SizeF barsAreaSize)
        {
            // The overload called converts barsAreaSize to inches, so the size must go on still in
            // BarcodeUnit. Converting here as well would convert it twice.
            return this.GetBarcodeImage(dpi, dpi, barsAreaSize);
        }

        /// <summary>
        /// Gets an image (bitmap definition) of the barcode using all default parameters and specified dpi and barcode area size
        /// </summary>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <returns>Image that represents barcode </returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public Image GetBarcodeImage(float xDpi, float yDpi, SizeF barsAreaSize)
        {
            // BarcodeUnit values become inches here, just before GetBarcodeBitmap, which expects
            // inches.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            return this.GetBarcodeBitmap(ImageFormat.Bmp, xDpi, yDpi, p);
        }

        #endregion

        #region "Generate Image Barcode Methods (Stream)"

        /// <summary>
        /// Gets a byte[] of the barcode using all default parameters 
        /// </summary>
        /// <param name="imageFormat">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <returns>byte[] that represents the barcode image</returns>
        public byte[] GetBarcodeImage(ImageFormat imageFormat)
        {
            byte[] barcodeBytes;
            // This overload goes through Save to a stream. The dpi overloads instead render with
            // GetBarcodeBitmap and save the Image themselves.
            using (MemoryStream sm = new MemoryStream())
            {
                this.Save(sm, imageFormat);
                // The array is taken inside the using, before the stream is disposed.
                barcodeBytes = sm.ToArray();
            }
            return barcodeBytes;
        }

        /// <summary>
        /// Gets a byte[] of the barcode using all default parameters and specified dpi
        /// </summary>
        /// <param name="imageFormat">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <returns>byte[] that represents the barcode image</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi)
        {
            return this.GetBarcodeImage(imageFormat, dpi, dpi);
        }

        /// <summary>
        /// Gets a byte[] of the barcode using all default parameters and specified dpi
        /// </summary>
        /// <param name="imageFormat">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <returns>byte[] that represents the barcode image</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi)
        {
            byte[] barcodeBytes;
            // GetBarcodeBitmap receives the target format along with the dpi, and the Image is
            // then saved in that same format. The using disposes the Image once its bytes have
            // been copied.
            using (Image img = this.GetBarcodeBitmap(imageFormat, xDpi, yDpi, SizeF.Empty))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    img.Save(ms, imageFormat);
                    barcodeBytes = ms.ToArray();
                }
            }
            return barcodeBytes;
        }

        /// <summary>
        /// Gets a byte[] of the barcode using all default parameters and specified dpi and barcode area size
        /// </summary>
        /// <param name="imageFormat">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="dpi">permits to specify the resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <returns>byte[] that represents the barcode image</returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi, SizeF barsAreaSize)
        {
            // The four-argument overload does the unit conversion, so barsAreaSize is passed on
            // unconverted to avoid converting it twice.
            return this.GetBarcodeImage(imageFormat, dpi, dpi, barsAreaSize);
        }

        /// <summary>
        /// Gets a byte[] of the barcode using all default parameters and specified dpi and barcode area size
        /// </summary>
        /// <param name="imageFormat">A member of the System.Drawing.Imaging.ImageFormat enumeration that specifies the format to use when saving the barcode image</param>
        /// <param name="xDpi">permits to specify the horizontal resolution and improve the quality of barcode image</param>
        /// <param name="yDpi">permits to specify the vertical resolution and improve the quality of barcode image. See remarks</param>
        /// <param name="barsAreaSize">A System.Drawing.SizeF structure that specifies the barcode size</param>
        /// <returns>byte[] that represents the barcode image </returns>
        /// <remarks>With the wide range of devices available, these days , both for reading (scanners and mobile devices  equipped with
        /// barcode readers) and for rendering (computer monitors, printers, laptop  screens, mobile device screens, etc) each using 
        /// particular resolutions and dots per inch (dpi) settings, it makes no sense using 96 dpi (as .NET Framework uses by default) 
        /// as each device may have its own resolution and dpi settings.
        /// Therefore, it's very important to specify a higher dpi for better matching the device rendering barcodes. For instance,
        /// 2400 or 4800 dpi are recommended for printing on laser printers, however, specifying such high resolutions it's not 
        /// recommended for rendering on monitors, computer screens or any mobile device as if you do, the barcode (size) may appear
        /// too big.</remarks>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            byte[] barcodeBytes;
            // The size is converted to inches before rendering, because GetBarcodeBitmap takes the
            // bars area in inches.
            SizeF p = new SizeF(
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Width),
                (float)UnitHelpers.ToInches(this.BarcodeUnit, barsAreaSize.Height)
            );
            // The rendered Image is disposed here, so only the byte copy outlives this call.
            using (Image img = this.GetBarcodeBitmap(imageFormat, xDpi, yDpi, p))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    img.Save(ms, imageFormat);
                    barcodeBytes = ms.ToArray();
                }
            }
            return barcodeBytes;
        }
        #endregion

        #region "Draw on GID+ canvas"

        /// <summary>
        /// Draws the barcode onto the specified Graphics drawing.
        /// </summary>
        /// <param name="graphic">Graphics where the barcode is to be drawn</param>
        /// <param name="pt">PointF structure that represents the location of the barcode in the drawing</param>
        /// <param name="barsAreaSize">specifies the Width and Height of the barcode to be drawn (barsArea) into Graphic object</param>
        /// <remarks>Width and Height values must be given in the Barcode Unit specified in BarcodeUnit property.</remarks>
        public void DrawOnCanvas(Graphics graphic, PointF pt, SizeF barsAreaSize)
        {
            // barsAreaSize goes on in BarcodeUnit, as the remark states, with no conversion to
            // inches. The Save, SaveEps and GetBarcodeImage overloads that take a size do convert,
            // so do not add a conversion here by analogy with them.
            this.DrawBarcodeWithBackground(graphic, pt, barsAreaSize);
        }
        #endregion

    }
}
