/*
 * Exposes the image-output side of the barcode web control: ViewState-backed settings for several
 * symbologies and for artwork, plus overloads that render the current settings to a Bitmap, a byte
 * array, a stream or a file. Bitmap overloads call CreateBitmap or RenderBitmap. Byte-array
 * overloads write through Save into a MemoryStream. The Save overloads convert FitBarsAreaToSize
 * from BarcodeUnit to inches before handing off to WriteImageToFile or WriteImageToStream. A
 * MIME-string overload maps the string to an ImageFormat and sends two of those formats to the
 * WBMP and EPS writers, while static ProcessBarcodeRequest overloads serve an image for an HTTP
 * request.
 */
using Neodynamic.WebControls.BarcodeProfessional;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Neodynamic.WebControls.BarcodeProfessional
{
    public partial class BarcodeProfessional : WebControl, ICloneable, IHttpHandler
    {
        /// <summary>
        /// Stored in ViewState under a resource-string key, and the getter returns 1 when nothing
        /// was set. The setter accepts only 1 through 61. For example, 0 or 62 throws
        /// ArgumentException and leaves the stored value unchanged.
        /// </summary>
        [Description("Gets or sets the number of JAB Code Symbols to generate. Default it 1."), Category("Symbology - JAB Code"), DefaultValue(1)]
        public int JABCodeSymbolCount
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209674)] == null)
                {
                    return 1;
                }
                return (int)ViewState[ResourceStrings.GetString(2108209674)];
            }
            set
            {
                if (value < 1 || value > 61)
                {
                    throw new ArgumentException(ResourceStrings.GetString(2108209763));
                }
                else
                {
                    ViewState[ResourceStrings.GetString(2108209674)] = value;
                }
            }
        }
        /// <summary>
        /// No validation happens here: any string is stored as given. An unset value reads back as
        /// an empty string, which the description ties to ECC level 5.
        /// </summary>
        [DefaultValue(""), Category("Symbology - JAB Code"), Description("Gets or sets the Error Correction Code Level for each or all of the JAB Code Symbols. Default is an empty string which specifies an ECC Level 5.")]
        public string JABCodeSymbolEccLevel
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108195438)] == null)
                {
                    return string.Empty;
                }
                return (string)ViewState[ResourceStrings.GetString(2108195438)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108195438)] = value;
            }
        }
        /// <summary>
        /// Same pattern as the ECC level: any string is stored unchecked, and an unset value reads
        /// back as an empty string.
        /// </summary>
        [DefaultValue(""), Description("Gets or sets the Version (Side size) for each or all of the JAB Code Symbols. Default is an empty string which specifies the minimum size."), Category("Symbology - JAB Code")]
        public string JABCodeSymbolVersion
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108195333)] == null)
                {
                    return string.Empty;
                }
                return (string)ViewState[ResourceStrings.GetString(2108195333)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108195333)] = value;
            }
        }
        /// <summary>
        /// Any string is stored unchecked, and an unset value reads back as an empty string.
        /// </summary>
        [Category("Symbology - JAB Code"), Description("Gets or sets the position for each or all of the JAB Code Symbols. Default is an empty string which specifies position 0 (center)."), DefaultValue("")]
        public string JABCodeSymbolPosition
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209829)] == null)
                {
                    return string.Empty;
                }
                return (string)ViewState[ResourceStrings.GetString(2108209829)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209829)] = value;
            }
        }
        /// <summary>
        /// Unset reads as false. The getter casts the stored object to bool, so this key must only
        /// ever hold a bool.
        /// </summary>
        [DefaultValue(false), Description("Gets or sets whether Code 11 two digits checksum must be calculated and encoded. Defauls is false."), Category("Symbology - Code 11")]
        public bool Code11TwoDigitsChecksum
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209793)] == null)
                {
                    return false;
                }
                return (bool)ViewState[ResourceStrings.GetString(2108209793)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209793)] = value;
            }
        }
        /// <summary>
        /// Unset reads as 0.0104, in BarcodeUnit units. The setter rejects zero and negatives with
        /// ArgumentException: -0.01 throws, while 0.02 is stored.
        /// </summary>
        [Category("Symbology - TLC39"), DefaultValue(0.0104), Description("Gets or sets the narrow bar width for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.")]
        public double Tlc39MicroPdf417BarWidth
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209823)] == null)
                {
                    return 0.0104;
                }
                return (double)ViewState[ResourceStrings.GetString(2108209823)];
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException(ResourceStrings.GetString(2108206504));
                }
                else
                {
                    ViewState[ResourceStrings.GetString(2108209823)] = value;
                }
            }
        }
        /// <summary>
        /// Unset reads as 0.0325, in BarcodeUnit units. As with the bar width, any value at or
        /// below zero throws ArgumentException before ViewState is touched.
        /// </summary>
        [DefaultValue(0.0325), Category("Symbology - TLC39"), Description("Gets or sets the row bar height for TLC39's MicroPdf417 symbol. The unit of measure must be specified to BarcodeUnit property.")]
        public double Tlc39MicroPdf417RowBarHeight
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209918)] == null)
                {
                    return 0.0325;
                }
                return (double)ViewState[ResourceStrings.GetString(2108209918)];
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException(ResourceStrings.GetString(2108206504));
                }
                else
                {
                    ViewState[ResourceStrings.GetString(2108209918)] = value;
                }
            }
        }
        /// <summary>
        /// Unset reads as Auto, and a stored value is cast back to the enum.
        /// </summary>
        [Description("Gets or sets the Rectangular Micro QR Code Version to use on that symbology."), DefaultValue(typeof(RectMicroQRCodeVersion), "Auto"), TypeConverter(typeof(RectMicroQRCodeVersion)), Category("Symbology - QR Code")]
        public RectMicroQRCodeVersion RectMicroQRCodeVersion
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209441)] == null)
                {
                    return RectMicroQRCodeVersion.Auto;
                }
                return (RectMicroQRCodeVersion)ViewState[ResourceStrings.GetString(2108209441)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209441)] = value;
            }
        }
        /// <summary>
        /// Unset reads as 0.0417, in BarcodeUnit units. Zero or a negative size throws
        /// ArgumentException and keeps the previous value.
        /// </summary>
        [Description("Gets or sets the Ultracode module size. The unit of measure must be specified to BarcodeUnit property."), Category("Symbology - Ultracode"), DefaultValue(0.0417)]
        public double UltracodeModuleSize
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209470)] == null)
                {
                    return 0.0417;
                }
                return (double)ViewState[ResourceStrings.GetString(2108209470)];
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException(ResourceStrings.GetString(2108206504));
                }
                else
                {
                    ViewState[ResourceStrings.GetString(2108209470)] = value;
                }
            }
        }
        /// <summary>
        /// Unset reads as Level2, and a stored value is cast back to the UltracodeErrorCorrection
        /// enum.
        /// </summary>
        [DefaultValue(typeof(DataMatrixFormat), "Level2"), Category("Symbology - Ultracode"), TypeConverter(typeof(DataMatrixFormat)), Description("Gets or sets the Error Correction Code Level for Ultracode Symbol. Default ECC Level 2.")]
        public UltracodeErrorCorrection UltracodeErrorCorrection
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209432)] == null)
                {
                    return UltracodeErrorCorrection.Level2;
                }
                return (UltracodeErrorCorrection)ViewState[ResourceStrings.GetString(2108209432)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209432)] = value;
            }
        }
        /// <summary>
        /// Unset reads as Auto, and a stored value is cast back to the QRCodeMask enum.
        /// </summary>
        [Category("Symbology - QR Code"), Description("Gets or sets the QR Code Mask pattern to use on that symbology. Default is Auto."), DefaultValue(typeof(QRCodeVersion), "Auto"), TypeConverter(typeof(QRCodeVersion))]
        public QRCodeMask QRCodeMask
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209527)] == null)
                {
                    return QRCodeMask.Auto;
                }
                return (QRCodeMask)ViewState[ResourceStrings.GetString(2108209527)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209527)] = value;
            }
        }
        /// <summary>
        /// Unset reads as Rect, and a stored value is cast back to the ArtModuleShape enum.
        /// </summary>
        [Category("Artwork"), Description("Gets or sets the barcode symbol modules/bars artistic shape. Default is Rect."), TypeConverter(typeof(ArtModuleShape)), DefaultValue(typeof(ArtModuleShape), "Rect")]
        public ArtModuleShape ArtModuleShape
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209480)] == null)
                {
                    return ArtModuleShape.Rect;
                }
                return (ArtModuleShape)ViewState[ResourceStrings.GetString(2108209480)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209480)] = value;
            }
        }
        /// <summary>
        /// Unset reads as Rect, and a stored value is cast back to the ArtFinderShape enum.
        /// </summary>
        [DefaultValue(typeof(ArtFinderShape), "Rect"), Category("Artwork"), Description("Gets or sets the barcode symbol finders artistic shape. Default is Rect."), TypeConverter(typeof(ArtFinderShape))]
        public ArtFinderShape ArtFinderShape
        {
            get
            {
                if (ViewState[ResourceStrings.GetString(2108209501)] == null)
                {
                    return ArtFinderShape.Rect;
                }
                return (ArtFinderShape)ViewState[ResourceStrings.GetString(2108209501)];
            }
            set
            {
                ViewState[ResourceStrings.GetString(2108209501)] = value;
            }
        }

        /// <summary>
        /// Only registers client script on the given page. The overload below also passes a
        /// RenderingMethod through to the registration.
        /// </summary>
        public static void ProcessReport(Page page)
        {
            RegisterClientScript(page);
        }

        public static void ProcessReport(Page page, RenderingMethod renderingMethod)
        {
            RegisterClientScript(page, renderingMethod);
        }

        /// <summary>
        /// Renders the control's current settings through CreateBitmap. The caller owns the
        /// returned Bitmap and should dispose it, as WriteWbmpToStream does with its using block.
        /// </summary>
        public Bitmap GetBarcodeImage()
        {
            return CreateBitmap(this);
        }

        public Bitmap GetBarcodeImage(float dpi)
        {
            return CreateBitmap(this, dpi);
        }

        /// <summary>
        /// Uses RenderBitmap rather than CreateBitmap so the horizontal and vertical resolutions
        /// can differ. SizeF.Empty is passed so no bars-area fitting is requested.
        /// </summary>
        public Bitmap GetBarcodeImage(float xDpi, float yDpi)
        {
            return RenderBitmap(this, ToImageFormat(ImageFormat), xDpi, yDpi,
                SizeF.Empty);
        }

        /// <summary>
        /// barsAreaSize is given in BarcodeUnit and converted to inches here. Unlike the byte-array
        /// overloads, the size is passed straight to the renderer, and FitBarsAreaToSize is left
        /// untouched.
        /// </summary>
        public Bitmap GetBarcodeImage(float dpi, SizeF barsAreaSize)
        {
            SizeF barsArea = new SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, barsAreaSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, barsAreaSize.Height));
            return CreateBitmap(this, ToImageFormat(ImageFormat), dpi
                , barsArea);
        }

        /// <summary>
        /// Combines separate x and y resolutions with a bars-area size, which is converted from
        /// BarcodeUnit to inches just as in the single-dpi overload.
        /// </summary>
        public Bitmap GetBarcodeImage(float xDpi, float yDpi, SizeF barsAreaSize)
        {
            SizeF barsArea = new SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, barsAreaSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, barsAreaSize.Height));
            return RenderBitmap(this,
                ToImageFormat(ImageFormat), xDpi, yDpi, barsArea);
        }

        /// <summary>
        /// Uses the control's Dpi for both axes.
        /// </summary>
        public byte[] GetBarcodeImage(ImageFormat imageFormat)
        {
            return GetBarcodeImage(imageFormat, Dpi);
        }

        /// <summary>
        /// Encodes by calling Save into an in-memory stream. Any exception during rendering or
        /// encoding is caught and turned into a null return, so callers must check for null rather
        /// than expect an exception.
        /// </summary>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi)
        {
            try
            {
                using (MemoryStream stream =
                                    new MemoryStream())
                {
                    Save(stream, imageFormat
                        , dpi, dpi);
                    return stream.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the single-dpi overload but takes separate resolutions, and it likewise
        /// returns null on any failure.
        /// </summary>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi)
        {
            try
            {
                using (MemoryStream stream =
                                    new MemoryStream())
                {
					Save(stream, imageFormat
                                        , xDpi, yDpi);
                    return stream.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Assigns FitBarsAreaToSize on the control before rendering, so the size stays in effect
        /// for every later Save or GetBarcodeImage call until it is reset. Save converts it to
        /// inches only when both dimensions are nonzero.
        /// </summary>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float dpi, SizeF barsAreaSize)
        {
            FitBarsAreaToSize = barsAreaSize;
            return GetBarcodeImage(imageFormat, dpi);
        }

        /// <summary>
        /// Has the same lasting side effect on FitBarsAreaToSize as the single-dpi overload above.
        /// </summary>
        public byte[] GetBarcodeImage(ImageFormat imageFormat, float xDpi, float yDpi, SizeF barsAreaSize)
        {
            FitBarsAreaToSize = barsAreaSize;
            return GetBarcodeImage(imageFormat, xDpi, yDpi);
        }

        /// <summary>
        /// Returns null for an unrecognized MIME string as well as on any failure.
        /// </summary>
        public byte[] GetBarcodeImage(string MIME)
        {
            return GetBarcodeImageByMime(MIME);
        }

        /// <summary>
        /// Resolves the string to an ImageFormat and then dispatches. MemoryBmp is used as a marker
        /// that routes to the WBMP writer, and Icon as a marker that routes to the EPS writer, so
        /// neither is saved through GDI+. Every other recognized format goes through
        /// GetBarcodeImage(ImageFormat) at the control's Dpi.
        /// </summary>
        private byte[] GetBarcodeImageByMime(string mimeType)
        {
            try
            {
                ImageFormat format = ResolveImageFormat(mimeType);
                if (format == null)
                {
                    return null;
                }
                if (format ==
                    System.Drawing.Imaging.ImageFormat.MemoryBmp)
                {
                    using (MemoryStream stream =
                                            new MemoryStream())
                    {
                        WriteWbmpToStream(stream);
                        return stream.ToArray();
                    }
                }
                if (format ==
                    System.Drawing.Imaging.ImageFormat.Icon)
                {
                    using (MemoryStream stream =
                                                                new MemoryStream())
                    {
                        // EPS output is written with the system default text encoding.
                        SaveEpsImage(stream
                            , Encoding.Default);
                        return stream.ToArray();
                    }
                }
                return GetBarcodeImage(format);
            }
            catch
            {
                // Any exception, including one thrown by the WBMP or EPS writers, becomes a null
                // result.
                return null;
            }
        }

        /// <summary>
        /// Switches on a hash of the string to pick a candidate, then compares the full string with
        /// the resource text. A different string whose hash collides therefore still falls through
        /// to null. Matching is exact and case-sensitive, and any string not listed returns null.
        /// </summary>
        private ImageFormat ResolveImageFormat(string mimeType)
        {
            switch (Fnv1aHasher.ComputeHash(mimeType))
            {
                case 520849447u:
                    if (mimeType == ResourceStrings.GetString(2108198457))
                    {
                        return System.Drawing.Imaging.ImageFormat.MemoryBmp;
                    }
                    break;
                case 1578133620u:
                    if (mimeType == ResourceStrings.GetString(2108209635))
                    {
                        return System.Drawing.Imaging.ImageFormat.Tiff;
                    }
                    break;
                case 2953494330u:
                    if (mimeType == ResourceStrings.GetString(2108198479))
                    {
                        return System.Drawing.Imaging.ImageFormat.Png;
                    }
                    break;
                case 3072015935u:
                    if (mimeType == ResourceStrings.GetString(2108209555))
                    {
                        return System.Drawing.Imaging.ImageFormat.Gif;
                    }
                    break;
                case 3086404243u:
                    if (mimeType == ResourceStrings.GetString(2108198501))
                    {
                        return System.Drawing.Imaging.ImageFormat.Icon;
                    }
                    break;
                case 3141269172u:
                    if (mimeType == ResourceStrings.GetString(2108209652))
                    {
                        return System.Drawing.Imaging.ImageFormat.Emf;
                    }
                    break;
                case 3901389917u:
                    if (mimeType == ResourceStrings.GetString(2108209538))
                    {
                        return System.Drawing.Imaging.ImageFormat.Jpeg;
                    }
                    break;
                case 4233377562u:
                    if (mimeType == ResourceStrings.GetString(2108209586))
                    {
                        return System.Drawing.Imaging.ImageFormat.Bmp;
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Delegates to GetImageUrl, so the URL reflects the control's settings at the moment of
        /// the call.
        /// </summary>
        public string GetBarcodeUrl()
        {
            return GetImageUrl();
        }

        /// <summary>
        /// Returns only the query built by BuildImageQuery, without the rest of the URL.
        /// </summary>
        public string GetBarcodeUrlParam()
        {
            return BuildImageQuery();
        }

        /// <summary>
        /// Reads HttpContext.Current, so it must run while a request is being handled. Outside a
        /// request that property is null and the member access throws.
        /// </summary>
        public static void ProcessBarcodeRequest()
        {
            HttpContext current = HttpContext.Current;
            ServeBarcodeImage(current.Request
                , current.
                Response);
        }

        /// <summary>
        /// Serves the image using the request and response of the given page instead of the ambient
        /// context.
        /// </summary>
        public static void ProcessBarcodeRequest(Page page)
        {
            ServeBarcodeImage(page.Request, page.Response);
        }

        /// <summary>
        /// Serves the image using the request and response of the given context.
        /// </summary>
        public static void ProcessBarcodeRequest(HttpContext context)
        {
            ServeBarcodeImage(context.Request, context.Response);
        }

        public void SaveWbmpImage(Stream stream)
        {
            WriteWbmpToStream(stream);
        }

        /// <summary>
        /// Forces a black-on-white palette by overwriting the background, bar, fore, border and
        /// text colors before rendering. These assignments persist on the control after the call
        /// returns. The bitmap is disposed after encoding. Any exception is swallowed, so a failed
        /// render leaves the stream with nothing or with only part of the output.
        /// </summary>
        private void WriteWbmpToStream(Stream stream)
        {
            BackColor = Color.White;
            BarColor = Color.Black;
            ForeColor = Color.Black;
            BorderColor =
                Color.Black;
			TextForeColor = Color.Black;
            try
            {
                using (Bitmap barcodeImage = GetBarcodeImage())
                {
                    BitmapEncoder.WriteBitmap(barcodeImage, stream, false, 254);
                }
            }
            catch
            {
            }
        }


        public void SaveWbmpImage(string filename)
        {
            WriteWbmpToFile(filename);
        }

        /// <summary>
        /// Encodes into memory first and creates the file afterwards. Because WriteWbmpToStream
        /// swallows its errors, the file is still created, possibly empty, when rendering fails.
        /// Exceptions from File.Create or the write are swallowed too.
        /// </summary>
        private void WriteWbmpToFile(string fileName)
        {
            try
            {
                using (MemoryStream stream =
                                    new MemoryStream())
                {
                    WriteWbmpToStream(stream);
                    using (FileStream fileStream = File.Create(fileName))
                    {
                        // GetBuffer returns the whole internal buffer, which can be longer than
                        // the data, so only Length bytes are written.
                        fileStream.Write(stream.GetBuffer(), 0, (int)stream.Length);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// FitBarsAreaToSize is converted from BarcodeUnit to inches only when both width and
        /// height are nonzero. For example, a size of (2, 0) keeps SizeF.Empty, which requests no
        /// fitting.
        /// </summary>
        public void Save(string filename, ImageFormat format)
        {
            SizeF empty = SizeF.Empty;
            if (FitBarsAreaToSize.Width != 0f)
            {
                if (FitBarsAreaToSize.Height != 0f)
                {
                    empty = new
                    SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Height));
                }
            }
            WriteImageToFile(this, filename, format, empty);
        }

        /// <summary>
        /// Applies the same nonzero-width-and-height check as the overload above, and also passes
        /// explicit x and y resolutions.
        /// </summary>
        public void Save(string filename, ImageFormat format, float xDpi, float yDpi)
        {
            SizeF empty = SizeF.Empty;
            if (FitBarsAreaToSize.Width != 0f)
            {
                if (FitBarsAreaToSize.Height != 0f)
                {
                    empty = new
                    SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Height));
                }
            }
            WriteImageToFile(this, filename, format, xDpi, yDpi, empty);
        }

        /// <summary>
        /// Applies the same fitting conversion but writes to a caller-supplied stream. The stream
        /// is left open for the caller.
        /// </summary>
        public void Save(Stream stream, ImageFormat format)
        {
            SizeF empty = SizeF.Empty;
            if (FitBarsAreaToSize.Width != 0f)
            {
                if (FitBarsAreaToSize.Height != 0f)
                {
                    empty = new
                    SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Height));
                }
            }
            WriteImageToStream(this, stream, format, empty);
        }

        /// <summary>
        /// This is the overload that the byte-array GetBarcodeImage methods call with a
        /// MemoryStream. It applies the same fitting conversion with explicit resolutions.
        /// </summary>
        public void Save(Stream stream, ImageFormat format, float xDpi, float yDpi)
        {
            SizeF empty = SizeF.Empty;
            if (FitBarsAreaToSize.Width != 0f)
            {
                if (FitBarsAreaToSize.Height != 0f)
                {
                    empty = new
                    SizeF((float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(BarcodeUnit, FitBarsAreaToSize.Height));
                }
            }
            WriteImageToStream(this, stream, format, xDpi, yDpi, empty);
        }
    }
}
