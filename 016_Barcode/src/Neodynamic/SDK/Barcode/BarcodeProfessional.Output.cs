using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Text;

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Neodynamic Barcode Professional allows you to quickly and easily add barcodes into any .NET applications.
    /// </summary>
	public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
	{
        /// <summary>
        /// Gets or sets the Color used for field 8 of the Pharmacode 2D barcode.
        /// </summary>
        public Color Pharmacode2DColorField8
        {
            get
            {
                // Colors are stored in the engine as a packed ARGB integer, so the getter returns
                // an unnamed Color. Setting Color.Red and reading it back gives the same ARGB
                // value, but it does not compare equal to Color.Red with ==, because Color
                // equality also checks the name.
                return Color.FromArgb(engine.GetPharmacode2DColor8());
            }
            set
            {
                engine.SetPharmacode2DColor8(value.ToArgb());
            }
        }

		/// <summary>
		/// Set or gets the channel code used to encode barcode information.
		/// </summary>
		public int ChannelCode
		{
			get{ return engine.GetChannelCodeChannels(); }
			set
            {
                // The valid range is 3 through 8 inclusive. Values on either side throw the same
                // localized ArgumentException, and the engine is never updated on failure.
                if (value < 3)
                    throw new ArgumentException(LocalizedText.GetString(-1709349018));

                if (value > 8)
                    throw new ArgumentException(LocalizedText.GetString(-1709349018));

                engine.SetChannelCodeChannels(value);
            }
		}

		/// <summary>
		/// Gets or sets the module size of each symbol added to the barcode. 
		/// </summary>
		public double JABCodeModuleSize
		{
			set
            {
                // Only strictly positive sizes reach the engine. Zero, negatives and NaN all fail
                // this comparison and throw, so the previous size stays in effect.
                if(value > 0)
                    engine.SetJabModuleSize(value);
                else
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
            }
			get{ return engine.GetJabModuleSize(); }
		}

		/// <summary>
		/// Gets or sets the number of color types for symbols in the barcode.
		/// </summary>
		public int JABCodeColors
		{
			set{ engine.SetJabColorCount(value); }
			get{ return engine.GetJabColorCount(); }
		}

		/// <summary>
		/// Gets or sets the number of symbols in the barcode.
		/// </summary>
		public int JABCodeSymbolCount
		{
			set { engine.SetJabSymbolCount(value); }
			get { return engine.GetJabSymbolCount(); }
		}

		/// <summary>
		/// Gets or sets the error correction level of symbols in the barcode.
		/// </summary>
		public string JABCodeSymbolEccLevel
		{
			set { engine.SetJabSymbolEccLevels(value); }
			get { return engine.GetJabSymbolEccLevels(); }
		}

		/// <summary>
		/// Gets or sets the version of symbols in the barcode.
		/// </summary>
		public string JABCodeSymbolVersion
		{
			set { engine.SetJabSymbolVersions(value); }
			get { return engine.GetJabSymbolVersions(); }
		}

		/// <summary>
		/// Gets or sets the position of symbols in the barcode.
		/// </summary>
		public string JABCodeSymbolPosition
		{
			set { engine.SetJabSymbolPositions(value); }
			get { return engine.GetJabSymbolPositions(); }
		}

		/// <summary>
		/// Gets or sets a value that enables a two-digit checksum in Code 11 barcode.
		/// </summary>
		public bool Code11TwoDigitsChecksum
		{
			set { engine.SetCode11TwoCheckDigits(value); }
			get { return engine.GetCode11TwoCheckDigits(); }
		}

		/// <summary>
		/// Gets or sets the bar width in TLC39 or MicroPDF417 barcode.
		/// </summary>
		public double Tlc39MicroPdf417BarWidth
		{
			set { engine.SetTlc39Width(value); }
			get { return engine.GetTlc39Width(); }
		}

		/// <summary>
		/// Gets or sets the row bar height in TLC39 or MicroPDF417 barcode.
		/// </summary>
		public double Tlc39MicroPdf417RowBarHeight
		{
			set { engine.SetTlc39Height(value); }
			get { return engine.GetTlc39Height(); }
		}

        /// <summary>
        /// Gets or sets the version of the Rectangular Micro QR Code barcode.
        /// </summary>
        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            set { engine.SetRectMicroQRCodeVersion(value); }
            get { return engine.GetRectMicroQRCodeVersion(); }
        }

        /// <summary>
        /// Gets or sets the module size value to be used when drawing the Ultracode barcode modules.
        /// </summary>
        public double UltracodeModuleSize
        {
            set
            {
                // Same rule as JABCodeModuleSize: zero, negative and NaN values throw, and the
                // engine keeps its prior module size.
                if (value > 0)
                    engine.SetUltracodeModuleSize(value);
                else
                    throw new ArgumentException(LocalizedText.GetString(-1709347179));
            }
            get { return engine.GetUltracodeModuleSize(); }
        }

        /// <summary>
        /// Gets or sets the error correction value to be used when drawing the Ultracode barcode modules.
        /// </summary>
        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            set { engine.SetUltracodeErrorCorrection(value); }
            get { return engine.GetUltracodeErrorCorrection(); }
        }

        /// <summary>
        /// Gets or sets the mask value applied to the QRCode barcode.
        /// </summary>
        public QRCodeMask QRCodeMask
        {
            set { engine.SetQRCodeMask(value); }
            get { return engine.GetQRCodeMask(); }
        }

        /// <summary>
        /// Gets or sets the module shape type to be used when adding the Art barcode.
        /// </summary>
        public ArtModuleShape ArtModuleShape
        {
            set { engine.SetArtModuleShape(value); }
            get { return engine.GetArtModuleShape(); }
        }

        /// <summary>
        /// Gets or sets the shape type used as finder pattern to be used for Art barcode.
        /// </summary>
        public ArtFinderShape ArtFinderShape
        {
            set { engine.SetArtFinderShape(value); }
            get { return engine.GetArtFinderShape(); }
        }

        /// <summary>
        /// Normalizes an image argument to base64 text. An existing file path is loaded and
        /// re-encoded as PNG. Any other string must already be valid base64 and is returned
        /// unchanged.
        /// </summary>
        string ResolveImageData(string pathOrData)
        {
            string result;
            // The path check runs first, so a string that names an existing file is always treated
            // as a path, even if it would also decode as base64.
            if (File.Exists(pathOrData))
            {                
                // The source image and the memory stream are disposed before returning, so the
                // file is not left locked. Only the PNG bytes survive as base64.
                using (Image image = Image.FromFile(pathOrData))
                { 

                    using (MemoryStream stream = new MemoryStream())
                    {
                        image.Save(stream, ImageFormat.Png);
                        result = Convert.ToBase64String(stream.ToArray());
                    }
                }
            }
            else
            {
                try
                {
                    // The decoded bytes are discarded; this call only validates. Any decoding
                    // failure, including a null argument, is rethrown as an ArgumentException with
                    // a localized message.
                    Convert.FromBase64String(pathOrData);
                }
                catch
                {
                    throw new ArgumentException(LocalizedText.GetString(-1709349081));
                }

                result = pathOrData;
            }            

            return result;
        }

		/// <summary>
		/// Gets the Barcode Image.
		/// </summary>
		public System.Drawing.Image Image
		{
            // Renders at 96 DPI with no bars area. It behaves the same as GetBarcodeImage().
            get { return RenderBitmap(ImageFormat.Bmp, 96f, SizeF.Empty); }
		}

        /// <summary>
        /// Fits supplement text to the length the current EanUpcSupplement requires. Longer text is
        /// cut from the right and shorter text is left-padded with zeros. Null or empty text, or
        /// any supplement other than Digits2 or Digits5, yields an empty string.
        /// </summary>
        string TruncateSupplementText(string text)
        {
            if (text == null || text.Length == 0)
                return string.Empty;

			if(EanUpcSupplement == Supplement.Digits2)
			{
				// Digits2 example: "12345" becomes "12" and "7" becomes "07".
				if(text.Length >= 2)
					return text.Substring(0, 2);
				else
					return text.PadLeft(2, '0');
			}
			else if(EanUpcSupplement == Supplement.Digits5)
			{
				// Digits5 example: "1234567" becomes "12345" and "42" becomes "00042".
				if(text.Length >= 5)
					return text.Substring(0, 5);
				else
					return text.PadLeft(5, '0');
			}
			else
				return string.Empty;
        }

		/// <summary>
		/// A null font is ignored, leaving the engine's current font settings as they were. The
		/// size is passed in points whatever unit the Font was created with.
		/// </summary>
		void ApplyFontToEngine(Font font)
        {
            if (font != null)
            {
                engine.SetFontName(font.Name);
                engine.SetFontSize(font.SizeInPoints);
                engine.SetFontBold(font.Bold);
                engine.SetFontUnderline(font.Underline);
                engine.SetFontStrikeout(font.Strikeout);
                engine.SetFontItalic(font.Italic);
            }
		}

		/// <summary>
		/// Mirrors ApplyFontToEngine for the secondary font. Null leaves the secondary settings
		/// unchanged.
		/// </summary>
		void ApplyFontToSecondaryEngine(Font font)
		{
			if(font != null)
			{
                engine.SetNoticeFontName(font.Name);
                engine.SetNoticeFontSize(font.SizeInPoints);
                engine.SetNoticeFontBold(font.Bold);
                engine.SetNoticeFontUnderline(font.Underline);
                engine.SetNoticeFontStrikeout(font.Strikeout);
                engine.SetNoticeFontItalic(font.Italic);
			}
		}

        #region Save methods

        /// <summary>
        /// Saves the generated Barcode image to a File.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="format">The file format of the image.</param>
        public void Save(string filename, ImageFormat format)
        {
            // This overload does not set savedDpi. It goes through the default path, which may
            // still hold the DPI from an earlier call.
            SaveImageToFileDefault(filename, format, SizeF.Empty);
        }

        /// <summary>
        /// Saves the generated Barcode image to a File with a resolution in Dots Per Inch (DPI).
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="format">The file format of the image.</param>
        public void Save(string filename, ImageFormat format, float dpi)
        {
            // The DPI is recorded before rendering, so later calls that rely on savedDpi see this
            // value.
            this.savedDpi = dpi;
           
            SaveImageToFile(filename, format, dpi, dpi, SizeF.Empty);
        }

        /// <summary>
        /// Saves the generated Barcode image to a File with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="format">The file format of the image.</param>
        public void Save(string filename, ImageFormat format, float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // barsAreaSize is given in BarcodeUnit and converted to inches per axis before
            // rendering. SizeF.Empty in the other overloads means no separate bars area.
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));

            SaveImageToFile(filename, format, dpi, dpi, barsAreaPixels);
		}

        /// <summary>
        /// Saves the generated Barcode image to a File with a resolution in Dots Per Inch (DPI) for x and y axis.
        /// </summary> 
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="format">The file format of the image.</param>
        public void Save(string filename, ImageFormat format, float xDpi, float yDpi)
        {
            // Only the horizontal DPI is recorded in savedDpi, and yDpi is not kept. The same
            // holds for every xDpi/yDpi overload below.
            this.savedDpi = xDpi;
            
            SaveImageToFile(filename, format, xDpi, yDpi, SizeF.Empty);
        }

        /// <summary>
        /// Saves the generated Barcode image to the specified Stream.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="format">The file format of the image.</param>
		public void Save(Stream stream, ImageFormat format)
		{
            // Like the file variant, this default overload leaves savedDpi untouched.
            SaveImageToStreamDefault(stream, format, SizeF.Empty);			
		}

        /// <summary>
        /// Saves the generated Barcode image to the specified Stream with a resolution in Dots Per Inch (DPI).
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="format">The file format of the image.</param>
        public void Save(Stream stream, ImageFormat format, float dpi)
		{
            this.savedDpi = dpi;
            
            SaveImageToStream(stream, format, dpi, dpi, SizeF.Empty);
		}

        /// <summary>
        /// Saves the generated Barcode image to the specified Stream with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="format">The file format of the image.</param>
		public void Save(Stream stream, ImageFormat format, float dpi, SizeF barsAreaSize)
		{
            this.savedDpi = dpi;
            
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));

            SaveImageToStream(stream, format, dpi, dpi, barsAreaPixels);
        }

        /// <summary>
        /// Saves the generated Barcode image to the specified Stream with a resolution in Dots Per Inch (DPI) for x and y axis.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="format">The file format of the image.</param> 
        public void Save(Stream stream, ImageFormat format, float xDpi, float yDpi)
        {
            this.savedDpi = xDpi;
            
            SaveImageToStream(stream, format, xDpi, yDpi, SizeF.Empty);
        }


        /// <summary>
        /// Saves the generated Barcode image as a PCX file.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        public void SavePcx(string filename)
        {
            // File.WriteAllBytes creates or overwrites the file. The PCX is rendered at 96 DPI
            // through GetBarcodeImagePcx(), which records 96 in savedDpi.
            File.WriteAllBytes(filename, GetBarcodeImagePcx());
        }

        /// <summary>
        /// Saves the generated Barcode image as a PCX file with a resolution in Dots Per Inch (DPI).
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        public void SavePcx(string filename, float dpi)
        {
            this.savedDpi = dpi;
            
            File.WriteAllBytes(filename, GetBarcodeImagePcx(dpi));
        }

        /// <summary>
        /// Saves the generated Barcode image as a PCX file with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        public void SavePcx(string filename, float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // barsAreaSize is passed on unconverted. The conversion from BarcodeUnit happens once,
            // inside GetBarcodeImage(float, float, SizeF).
            File.WriteAllBytes(filename, GetBarcodeImagePcx(dpi, barsAreaSize));
        }

        /// <summary>
        /// Saves the generated Barcode image as a PCX file into a Stream.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        public void SavePcx(Stream stream)
        {
            byte[] data = GetBarcodeImagePcx();
            // The whole PCX buffer is written at the stream's current position. The stream is
            // neither flushed nor closed here, so the caller keeps ownership.
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Saves the generated Barcode image as a PCX file into a Stream with a resolution in Dots Per Inch (DPI).
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        public void SavePcx(Stream stream, float dpi)
        {
            this.savedDpi = dpi;
            
            byte[] data = GetBarcodeImagePcx(dpi);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Saves the generated Barcode image as a PCX file into a Stream with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        public void SavePcx(Stream stream, float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // As in the file overload, barsAreaSize stays in BarcodeUnit here and is converted
            // further down the call chain.
            byte[] data = GetBarcodeImagePcx(dpi, barsAreaSize);
            stream.Write(data, 0, data.Length);
        }
        #endregion

        #region Save EPS methods

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into the specified Stream.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(Stream stream, Encoding encoding)
        {
            // A null CMYK argument selects the non-CMYK output. The caller's stream is left open.
            this.WriteEpsToStream(stream, encoding, SizeF.Empty, null);
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(string filename, Encoding encoding)
        {
            // FileMode.Create truncates an existing file. The file stream is disposed when writing
            // ends, even if writing throws.
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                this.WriteEpsToStream(fileStream, encoding, SizeF.Empty, null);
            }
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name and an area where the
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(Stream stream, Encoding encoding, SizeF barsAreaSize)
        {
            // Unlike the PCX overloads, the EPS path converts barsAreaSize to inches here, because
            // WriteEpsToStream receives the converted size directly.
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));
            this.WriteEpsToStream(stream, encoding, barsAreaPixels, null);
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name and an area where the
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(string filename, Encoding encoding, SizeF barsAreaSize)
        {            
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                this.WriteEpsToStream(fileStream, encoding, barsAreaPixels, null);
            }
        }
        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into the specified Stream.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(Stream stream, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
        {
            this.WriteEpsToStream(stream, encoding, SizeF.Empty, cmykBarcodeColors);
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(string filename, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                this.WriteEpsToStream(fileStream, encoding, SizeF.Empty, cmykBarcodeColors);
            }
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name and an area where the
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="stream">The stream where the data will be written to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(Stream stream, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors, SizeF barsAreaSize)
        {
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));
            this.WriteEpsToStream(stream, encoding, barsAreaPixels, cmykBarcodeColors);
        }

        /// <summary>
        /// Saves and generates the Barcode image as an EPS file into a new file with the specified file name and an area where the
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="filename">The name of the file to save the image to.</param>
        /// <param name="encoding">The text encoding to use</param>
        public void SaveEps(string filename, Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors, SizeF barsAreaSize)
        {
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));
            using (FileStream fileStream = new FileStream(filename, FileMode.Create))
            {
                this.WriteEpsToStream(fileStream, encoding, barsAreaPixels, cmykBarcodeColors);
            }
        }

        #endregion

        #region GetBarcodeImage methods

        /// <summary>
        /// Gets the generated Barcode image.
        /// </summary>
        public Image GetBarcodeImage()
		{
			// Fixed 96 DPI with no bars area. savedDpi is not changed by this overload.
			return RenderBitmap(ImageFormat.Bmp, 96f, SizeF.Empty);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI).
        /// </summary>
        public Image GetBarcodeImage(float dpi)
        {
            this.savedDpi = dpi;
            
            return RenderBitmap(ImageFormat.Bmp, dpi, SizeF.Empty);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) for x and y axis.
        /// </summary> 
        public Image GetBarcodeImage(float xDpi, float yDpi)
        {
            this.savedDpi = xDpi;
            
            // This uses the separate-resolution renderer, unlike the single-DPI overload, so both
            // axes are honored.
            return RenderBitmapWithResolution(ImageFormat.Bmp, xDpi, yDpi, SizeF.Empty);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        public Image GetBarcodeImage(float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // barsAreaSize is passed as given in BarcodeUnit. Converting here would convert it
            // twice, since the target overload converts it.
            return GetBarcodeImage(dpi, dpi, barsAreaSize);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) for x and y axis and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        public Image GetBarcodeImage(float xDpi, float yDpi, SizeF barsAreaSize)
        {
            this.savedDpi = xDpi;
            
            // This is the single place where this family converts barsAreaSize to inches, and
            // every shorter overload funnels into it.
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));
            return RenderBitmapWithResolution(ImageFormat.Bmp, xDpi, yDpi, barsAreaPixels);
        }


        /// <summary>
        /// Gets the generated Barcode image.
        /// </summary>
        /// <param name="imageFormat">The file format of the image.</param>
        public byte[] GetBarcodeImage(ImageFormat imageFormat)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // This goes through the default Save path, so the bytes use that path's
                // resolution, and savedDpi is not updated by this overload.
                this.Save(stream, imageFormat);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI).
        /// </summary>
        /// <param name="imageFormat">The file format of the image.</param>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi)
        {
            this.savedDpi = dpi;
            
            return GetBarcodeImage(imageFormat, dpi, dpi);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) for x and y axis.
        /// </summary> 
        /// <param name="imageFormat">The file format of the image.</param>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi)
        {
            this.savedDpi = xDpi;
            
            // The requested format is given to the renderer and also used for encoding, so both
            // agree. The rendered image is disposed once its bytes are copied out.
            using (Image i = RenderBitmapWithResolution(imageFormat, xDpi, yDpi, SizeF.Empty))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    i.Save(stream, imageFormat);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="imageFormat">The file format of the image.</param>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // barsAreaSize remains in BarcodeUnit. The four-argument overload performs the
            // conversion.
            return GetBarcodeImage(imageFormat, dpi, dpi, barsAreaSize);
        }

        /// <summary>
        /// Gets the generated Barcode image with a resolution in Dots Per Inch (DPI) for x and y axis and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        /// <param name="imageFormat">The file format of the image.</param>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            this.savedDpi = xDpi;
            
            SizeF barsAreaPixels = new SizeF((float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Width), (float)BarcodeUtils2.ToInches(this.BarcodeUnit, barsAreaSize.Height));

            // Rendered with the converted bars area. The image and stream are both released before
            // the byte array is returned.
            using (Image img = RenderBitmapWithResolution(imageFormat, xDpi, yDpi, barsAreaPixels))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    img.Save(stream, imageFormat);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the generated Barcode image as a Pcx file.
        /// </summary>        
        public byte[] GetBarcodeImagePcx()
        {
            // 96 DPI is the default PCX resolution. Routing through the DPI overload also records
            // 96 in savedDpi.
            return GetBarcodeImagePcx(96);
        }

        /// <summary>
        /// Gets the generated Barcode image as a Pcx file with a resolution in Dots Per Inch (DPI).
        /// </summary>
        public byte[] GetBarcodeImagePcx(float dpi)
        {
            this.savedDpi = dpi;
            
            // The cast requires the rendered Image to be a Bitmap; any other Image subtype throws
            // InvalidCastException.
            return BitmapFormatConverter.EncodePcx((Bitmap)GetBarcodeImage(dpi));
		}

        /// <summary>
        /// Gets the generated Barcode image as a Pcx file with a resolution in Dots Per Inch (DPI) and an area where the 
        /// barcode bars are to be drawn. If the barsAreaSize is specified (width or height or both), the barcode's bars are
        /// drawn in that area and the rest is filled in with a blank space (no bars). This is particularly useful when
        /// generating florescent barcodes, which usually have 3 consecutive light spaces at each end of the barcode's bars.
        /// </summary>
        public byte[] GetBarcodeImagePcx(float dpi, SizeF barsAreaSize)
        {
            this.savedDpi = dpi;
            
            // The unconverted barsAreaSize goes to GetBarcodeImage(float, SizeF), whose chain
            // converts it from BarcodeUnit exactly once.
            return BitmapFormatConverter.EncodePcx((Bitmap)GetBarcodeImage(dpi, barsAreaSize));
        }

        #endregion

        #region DrawOnCanvas methods

        /// <summary>
        /// Paints the generated Barcode image on the specified System.Drawing.Graphics
        /// </summary>
        /// <param name="graphic">The graphics where to paint the image on.</param>
        /// <param name="pt">The point where to paint the image on the Graphics.</param>
        public void DrawOnCanvas(Graphics graphic, PointF pt, SizeF barsAreaSize)
		{
            // The point and barsAreaSize are handed over as given. Background and border painting
            // is done by the called method, not here.
            this.PaintWithBackgroundAndBorder(graphic, pt, barsAreaSize);
		}

        /// <summary>
        /// Paints the generated Barcode image on the specified System.Drawing.Graphics
        /// </summary>
        /// <param name="graphic">The graphics where to paint the image on.</param>
        /// <param name="pt">The point where to paint the image on the Graphics.</param>
        public void DrawOnCanvas(Graphics graphic, PointF pt)
        {
            // SizeF.Empty means the bars fill the usual area with no separate bars area.
            DrawOnCanvas(graphic, pt, SizeF.Empty);
        }

        /// <summary>
        /// Paints the generated Barcode image on the specified System.Drawing.Graphics
        /// </summary>
        /// <param name="graphic">The graphics where to paint the image on.</param>
        public void DrawOnCanvas(Graphics graphic)
        {
            // Draws at the canvas origin (0, 0) with no bars area.
            DrawOnCanvas(graphic, PointF.Empty);
        }

        #endregion
    }
	
}
