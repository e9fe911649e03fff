using System;
using System.IO;
using System.Text;
using SkiaSharp;


using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Neodynamic.SDK.ZPLPrinter
{
    public partial class ZPLPrinter : IDisposable
    {
        internal static string PdfMetadataSuffix = "7.0";
        
        private string _licenseOwner = string.Empty, _licenseKey = string.Empty;

        /// <summary>
        /// This pattern accepts only #RGB, #RRGGBB or #AARRGGBB, with hex digits in either case.
        /// </summary>
        private readonly string ColorHexPattern = "^#([0-9A-Fa-f]{3}|[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8})$";

        private ZplRenderer _printer;
        private ZplParser _zplHelper;

        private RenderEventHandler _onRender;
        private PrinterControlEventHandler _onPrinterControl;

        
        public ZPLPrinter(string licenseOwner, string licenseKey)
        {

            this._licenseOwner = licenseOwner;
            this._licenseKey = licenseKey;

            // The code-page provider must be registered before any Encoding.GetEncoding(850) call,
            // because .NET Standard ships only a few built-in encodings and code page 850 would
            // otherwise throw. Registering it again on each new instance does no harm.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            


            _printer = new ZplRenderer();
            _zplHelper = new ZplParser();

            // The renderer state is reset before the handlers are attached, so no events are
            // raised during construction.
            PowerOnReset();

            // The renderer's events are forwarded so that subscribers receive this ZPLPrinter as
            // the sender, not the internal renderer.
            _printer.AddRenderHandler((e, args) => { OnRender(args); });

            _printer.AddPrinterControlHandler(_printer_PrinterControl);


            


            // The defaults give a 4 × 6 inch label at 203 dpi, which is 812 × 1218 dots. Changing
            // Dpi later does not rescale these values.
            Dpi = 203.0f;
            AntiAlias = true;
            // The height and width are computed once here from the default Dpi. They are stored in
            // dots, not inches.
            LabelHeight = Dpi * 6.0f;
            LabelWidth = Dpi * 4.0f;
            LabelBackColor = "#FFFFFF";
            RibbonColor = "#000000";
            RenderOutputFormat = RenderOutputFormat.PNG;
            RenderOutputRotation = RenderOutputRotation.None;
            Name = string.Empty;
            Description = string.Empty;
            PdfMetadataAuthor = "Neodynamic.com";
            PdfMetadataCreator = "Neodynamic ZPLPrinter SDK v." + ZPLPrinter.PdfMetadataSuffix;
            PdfMetadataProducer = "Neodynamic ZPLPrinter SDK v." + ZPLPrinter.PdfMetadataSuffix;
            PdfMetadataTitle = string.Empty;
            PdfMetadataSubject = string.Empty;
            DrawRFID = true;
            CompressionQuality = 100;
            EnablePngCompression = true;
            RenderOutputIndexes = new List<int>();
        }

        private void _printer_PrinterControl(object sender, PrinterControlEventArgs e)
        {
            OnPrinterControl(e);
        }


        /// <summary>
        /// Raised when rendering a ZPL page. 
        /// </summary>
        public event RenderEventHandler Render
        {
            // This is a lock-free add. It combines the new handler with a snapshot of the list and
            // publishes it with CompareExchange, retrying if another thread changed the field in
            // between. This way concurrent subscribers are never lost.
            add { RenderEventHandler current = _onRender; RenderEventHandler previous; do { previous = current; var combined = (RenderEventHandler)Delegate.Combine(previous, value); current = System.Threading.Interlocked.CompareExchange(ref _onRender, combined, previous); } while (current != previous); }
            // This is the lock-free counterpart of add. Removing a handler that was never added
            // leaves the list unchanged, and the loop still ends after one pass.
            remove { RenderEventHandler current = _onRender; RenderEventHandler previous; do { previous = current; var remaining = (RenderEventHandler)Delegate.Remove(previous, value); current = System.Threading.Interlocked.CompareExchange(ref _onRender, remaining, previous); } while (current != previous); }
        }
        // This is a protected virtual method
        // which raised the Render event to its subscribers
        protected virtual void OnRender(RenderEventArgs e)
        {
            // If there are no subscribers, the event is simply skipped.
            if (_onRender == null)
                return;

            _onRender(this, e);
        }


        /// <summary>
        /// Raised when processing ZPL control printer commands.
        /// </summary>
        public event PrinterControlEventHandler PrinterControl
        {
            // This uses the same compare-and-swap retry pattern as the Render event, so concurrent
            // add and remove calls cannot overwrite each other.
            add { PrinterControlEventHandler current = _onPrinterControl; PrinterControlEventHandler previous; do { previous = current; var combined = (PrinterControlEventHandler)Delegate.Combine(previous, value); current = System.Threading.Interlocked.CompareExchange(ref _onPrinterControl, combined, previous); } while (current != previous); }
            remove { PrinterControlEventHandler current = _onPrinterControl; PrinterControlEventHandler previous; do { previous = current; var remaining = (PrinterControlEventHandler)Delegate.Remove(previous, value); current = System.Threading.Interlocked.CompareExchange(ref _onPrinterControl, remaining, previous); } while (current != previous); }
        }
        // This is a protected virtual method
        // which raised the PrinterControl event to its subscribers
        protected virtual void OnPrinterControl(PrinterControlEventArgs e)
        {
            if (_onPrinterControl == null)
                return;

            _onPrinterControl(this, e);
        }


        public RenderOutputFormat RenderOutputFormat { get; set; }

        public RenderOutputRotation RenderOutputRotation { get; set; }

        public bool AntiAlias { get; set; }

        public float Dpi { get; set; }

        public float LabelWidth { get; set; }

        public float LabelHeight { get; set; }

        private string _labelBackColor = "#FFFFFF";
        public string LabelBackColor
        {
            get { return _labelBackColor; }
            set
            {
                // A null value throws ArgumentNullException from Regex.IsMatch rather than the
                // ArgumentException below. The 3-, 6- and 8-digit forms all pass.
                if (Regex.IsMatch(value, ColorHexPattern))
                    _labelBackColor = value;
                else
                    throw new ArgumentException("'LabelBackColor' must have a hex value like: '#FFFFFF'.");
            }
        }

        private string _ribbonColor = "#000000";
        public string RibbonColor
        {
            get { return _ribbonColor; }
            set
            {
                if (Regex.IsMatch(value, ColorHexPattern))
                    _ribbonColor = value;
                else
                    throw new ArgumentException("'RibbonColor' must have a hex value like: '#FFFFFF'.");
            }
        }

        /// <summary>
        /// [Pdf output format only] Document Metadata: Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// [Pdf output format only] Document Metadata: Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// [Pdf output format only] Document Metadata: Author
        /// </summary>
        public string PdfMetadataAuthor { get; set; }

		public string PdfMetadataCreator { get; set; }

		public string PdfMetadataProducer { get; set; }

        /// <summary>
        /// [Pdf output format only] Document Metadata: Title
        /// </summary>
        public string PdfMetadataTitle { get; set; }

        /// <summary>
        /// [Pdf output format only] Document Metadata: Subject
        /// </summary>
        public string PdfMetadataSubject { get; set; }

        /// <summary>
        /// Image of any format supported by the SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) to be used as Background Image
        /// </summary>
        public string BackgroudImageFile { get; set; }

        /// <summary>
        /// Provide the URL pointing to an image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) to be used as Background Image
        /// </summary>
        public string BackgroudImageUrl { get; set; }

        /// <summary>
        /// Image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) encoded as Base64 string to be used as Background Image
        /// </summary>
        public string BackgroudImageBase64 { get; set; }

        /// <summary>
        /// Image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) encoded as Binary to be used as Background Image
        /// </summary>
        public byte[] BackgroudImageBinary { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail size to be used by the ^DG (Download Graphic) command. Accepted values: 0 (default), any value greater than 0.
        /// If the value is less or equal to 0 no thumbnail will be generated for the graphical object.
        /// </summary>
        public int ThumbnailSize { get; set; }

        /// <summary>
        /// Force Label Width. True to force the label is always as wide as LabelWidth property. Keep it as False to adjust the Label Width to the contents
        /// </summary>
        public bool ForceLabelWidth { get; set; }

        /// <summary>
        /// Force Label Height. True to force the label is always as high as LabelHeight property. Keep it as False to adjust the Label Height to the contents
        /// </summary>
        public bool ForceLabelHeight { get; set; }

        /// <summary>
        /// Image of any format supported by the SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) to be used as Watermark Image
        /// </summary>
        public string WatermarkImageFile { get; set; }

        /// <summary>
        /// Provide the URL pointing to an image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) to be used as Watermark Image
        /// </summary>
        public string WatermarkImageUrl { get; set; }

        /// <summary>
        /// Image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) encoded as Base64 string to be used as Watermark Image
        /// </summary>
        public string WatermarkImageBase64 { get; set; }

        /// <summary>
        /// Image of any format supported by SkiaSharp library (like BMP, PNG, JPEG, GIF, DNG, HEIC, WEBP) encoded as Binary to be used as Watermark Image
        /// </summary>
        public byte[] WatermarkImageBinary { get; set; }

        /// <summary>
        /// Gets or sets the watermark opacity (0-100)
        /// </summary>
        public int WatermarkOpacity { get; set; }

        /// <summary>
        /// Renders RFID Symbols (circle) to represent RFID Zone (antenna) in a peel-off paper.
        /// </summary>
        public bool DrawRFID { get; set; }

        /// <summary>
        /// Inverts all colors of resultant image output
        /// </summary>
        public bool InvertColors { get; set; }

        /// <summary>
        /// Gets or sets compression quality when the rendered output format is JPG. Accepted values: integer in the range [1, 100] where 1 means worse quality and 100 better quality.
        /// Default value is 100.
        /// </summary>
        public int CompressionQuality { get; set; }

        /// <summary>
        /// Gets or sets if start printing in a printer
        /// </summary>
        public bool EnablePrinting { get; set; }

        /// <summary>
        /// Gets or sets if Graphics commands (downloaded graphics and embedded graphics) will be cached for performance improvement.
        /// Default value is False.
        /// </summary>
        public bool EnableGraphicsCache
        {
            get { return _printer.Resources.EnableCache; }
            set
            {
                _printer.Resources.EnableCache = value;

                // Turning the cache off disposes every cached graphic before clearing the
                // dictionary, so their native memory is released. Turning it on leaves existing
                // entries untouched.
                if (value == false)
                {
                    foreach (var cachedGraphic in _printer.Resources.Cache)
                    {
                        cachedGraphic.Value.Dispose();
                    }

                    _printer.Resources.Cache.Clear();
                }
            }
        }

        /// <summary>
        /// Gets or sets if Png Compression will be applied when rendering to output.
        /// Default value is True.
        /// </summary>
        public bool EnablePngCompression { get; set; }

        /// <summary>
        /// Indexes of labels to be rendered. If empty, all labels will be rendered. Default value: empty.
        /// </summary>
        public List<int> RenderOutputIndexes { get; set; }

        [JsonIgnore]
        public List<List<ZPLElement>> RenderedElements { get; private set; }

        [JsonIgnore]
        public string RenderedElementsAsJson { get { return JsonConvert.SerializeObject(RenderedElements, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() }); } }

        [JsonIgnore]
        public RealTimeClock RtcPrimary { get { return _printer.PrimaryClock; } }
        [JsonIgnore]
        public RealTimeClock RtcSecondary { get { return _printer.SecondaryClock; } }
        [JsonIgnore]
        public RealTimeClock RtcTertiary { get { return _printer.TertiaryClock; } }

        public void AddFont(string fontName, byte[] fontBuffer)
        {
            // Both checks throw ArgumentException, and the buffer is checked before the name.
            if (fontBuffer == null || fontBuffer.Length == 0)
                throw new ArgumentException("Invalid font buffer");

            if (fontName == null || fontName.Length == 0)
                throw new ArgumentException("Invalid font name");

            // Font names are keyed in upper invariant case, so "arial" and "ARIAL" refer to the
            // same entry. Adding again under the same name replaces the buffer.
            var fontKey = fontName.ToUpperInvariant();

            if (this._printer.Resources.ZplFonts.ContainsKey(fontKey))
                this._printer.Resources.ZplFonts[fontKey] = fontBuffer;
            else
                this._printer.Resources.ZplFonts.Add(fontKey, fontBuffer);
        }

        public void AddFont(string fontName, Stream fontStream)
        {
            AddFont(fontName, StreamHelper.ToBuffer(fontStream, 0));
        }

        public void AddFont(string fontName, string fontFilePath)
        {
            AddFont(fontName, StreamHelper.LoadFileBuffer(fontFilePath));
        }

        public void AddGraphic(string graphicName, byte[] graphicBuffer)
        {
            if (graphicBuffer == null || graphicBuffer.Length == 0)
                throw new ArgumentException("Invalid graphic buffer (it is either null or empty).");

            if (graphicName == null || graphicName.Length == 0)
                throw new ArgumentException("Invalid graphic name (it is either null or empty).");


            // The decoded bitmap is converted to a stored graphic and disposed right away. Only
            // the converted command is kept under the name.
            var bmpSK = BitmapHelper.DecodeBitmap(graphicBuffer);

            // The bitmap is passed by ref, so the helper may replace it. The instance disposed
            // afterwards is whatever the helper left in the variable.
            var zplGfCmd = BitmapHelper.CreateZplGraphic(ref bmpSK);

            bmpSK.Dispose();

            // Graphic names use the same upper-invariant key rule as fonts, and a repeat name
            // overwrites the earlier graphic.
            var gfKey = graphicName.ToUpperInvariant();

            if (_printer.Resources.Graphics.ContainsKey(gfKey))
                _printer.Resources.Graphics[gfKey] = zplGfCmd;
            else
                _printer.Resources.Graphics.Add(gfKey, zplGfCmd);

        }

        public void AddGraphic(string graphicName, Stream graphicStream)
        {
            AddGraphic(graphicName, StreamHelper.ToBuffer(graphicStream, 0));
        }

        public void AddGraphic(string graphicName, string graphicFilePath)
        {
            AddGraphic(graphicName, StreamHelper.LoadFileBuffer(graphicFilePath));
        }

        public void AddFormat(string formatName, byte[] formatBuffer)
        {            
            if (formatBuffer == null || formatBuffer.Length == 0)
                throw new ArgumentException("Invalid format buffer (it is either null or empty).");

            if (formatName == null || formatName.Length == 0)
                throw new ArgumentException("Invalid ZPL Format Name (it is either null or empty).");


            // The key is case-insensitive in the same way as fonts and graphics.
            string formatKey = formatName.ToUpperInvariant();

            var fmts = _zplHelper.ParseFormats(formatBuffer);

            // Only a buffer that parses to exactly one format is stored. Zero formats, or more
            // than one, return silently and leave any existing entry with that name unchanged.
            if (fmts.Count == 1)
            {
                if (this._printer.Resources.ZplFormats.ContainsKey(formatKey))
                    this._printer.Resources.ZplFormats[formatKey] = fmts[0];
                else
                    this._printer.Resources.ZplFormats.Add(formatKey, fmts[0]);

            }
        }

        public void AddFormat(string formatName, Stream formatStream)
        {
            AddFormat(formatName, StreamHelper.ToBuffer(formatStream, 0));
        }

        public void AddFormat(string formatName, string formatFilePath)
        {
            AddFormat(formatName, StreamHelper.LoadFileBuffer(formatFilePath));
        }

        public Dictionary<string, byte[]> NonResidentFonts
        {
            // The resident font entry and entries with a null buffer are excluded, so only fonts
            // added by the caller or loaded from commands are returned. The result is a new
            // dictionary that shares the byte arrays.
            get { return _printer.Resources.ZplFonts.Where(e => e.Value != null && e.Key != ZDU.fontResidentID).ToDictionary(e => e.Key, e => e.Value); }
        }

        public List<string> GetFonts()
        {
            return _printer.Resources.ZplFonts.Keys.ToList();
        }

        public List<string> GetGraphics()
        {
            // The graphic stored under ZPLCmdMC.fmPStoreGraphicsID is hidden from this list,
            // although GraphicExists and the Graphics property still include it.
            return _printer.Resources.Graphics.Keys.Where(e => e != ZPLCmdMC.defaultValue).ToList();
        }

        public Dictionary<string, ZPLCmdGF> Graphics
        {
            // Entries that are not ZPLCmdGF appear with a null value, because of the "as" cast.
            get { return _printer.Resources.Graphics.ToDictionary(e => e.Key, e => e.Value as ZPLCmdGF); }
        }

        public List<string> GetFormats()
        {
            return _printer.Resources.ZplFormats.Keys.ToList();
        }

        public Dictionary<string, ZPLFormat> Formats
        {
            get { return _printer.Resources.ZplFormats.ToDictionary(e => e.Key, e => e.Value); }
        }

        public bool RenameFont(string currentFontName, string newFontName)
        {
            var currentFontKey = currentFontName.ToUpperInvariant();
            var newFontKey = newFontName.ToUpperInvariant();

            if (this._printer.Resources.ZplFonts.ContainsKey(currentFontKey))
            {
                // The entry is copied to the new key before the old key is removed. If both names
                // map to the same key, the entry is kept and the method returns true. An
                // existing entry under the new name is overwritten.
                this._printer.Resources.ZplFonts[newFontKey] = this._printer.Resources.ZplFonts[currentFontKey];
                if (newFontKey != currentFontKey)
                    this._printer.Resources.ZplFonts.Remove(currentFontKey);
                return true;
            }
            else
                return false;
        }

        public bool RenameGraphic(string currentGraphicName, string newGraphicName)
        {
            var currentGraphicKey = currentGraphicName.ToUpperInvariant();
            var newGraphicKey = newGraphicName.ToUpperInvariant();

            if (this._printer.Resources.Graphics.ContainsKey(currentGraphicKey))
            {
                // This follows the same copy-then-remove order as RenameFont, with the same result
                // when the two names differ only in case.
                this._printer.Resources.Graphics[newGraphicKey] = this._printer.Resources.Graphics[currentGraphicKey];
                if (newGraphicKey != currentGraphicKey)
                    this._printer.Resources.Graphics.Remove(currentGraphicKey);
                return true;
            }
            else
                return false;
        }

        public bool RenameFormat(string currentFormatName, string newFormatName)
        {
            var currentFormatKey = currentFormatName.ToUpperInvariant();
            var newFormatKey = newFormatName.ToUpperInvariant();

            if (this._printer.Resources.ZplFormats.ContainsKey(currentFormatKey))
            {
                // This follows the same copy-then-remove order as RenameFont. A null name throws
                // NullReferenceException when it is upper-cased.
                this._printer.Resources.ZplFormats[newFormatKey] = this._printer.Resources.ZplFormats[currentFormatKey];
                if (newFormatKey != currentFormatKey)
                    this._printer.Resources.ZplFormats.Remove(currentFormatKey);
                return true;
            }
            else
                return false;
        }

        public bool FontExists(string fontName)
        {
            return this._printer.Resources.ZplFonts.ContainsKey(fontName.ToUpperInvariant());
        }

        public bool GraphicExists(string graphicName)
        {
            return this._printer.Resources.Graphics.ContainsKey(graphicName.ToUpperInvariant());
        }

        public bool FormatExists(string formatName)
        {
            return this._printer.Resources.ZplFormats.ContainsKey(formatName.ToUpperInvariant());
        }

        public bool RemoveFont(string fontName)
        {
            // The key is upper-cased before the exists check. Upper-casing again inside the check
            // gives the same key.
            if (FontExists(fontName.ToUpperInvariant()))
                return this._printer.Resources.ZplFonts.Remove(fontName.ToUpperInvariant());
            else
                return false;
        }

        public bool RemoveGraphic(string graphicName)
        {
            if(GraphicExists(graphicName.ToUpperInvariant()))
                return this._printer.Resources.Graphics.Remove(graphicName.ToUpperInvariant());
            else
                return false;
        }

        public bool RemoveFormat(string formatName)
        {
            if (FormatExists(formatName.ToUpperInvariant()))
                return this._printer.Resources.ZplFormats.Remove(formatName.ToUpperInvariant());
            else
                return false;
        }

        public byte[] GetGraphic(string graphicName)
        {
            var gfKey = graphicName.ToUpperInvariant();

            if (GraphicExists(gfKey))
            {
                using (var bmp = this._printer.Context.ZplGraphic2SKBitmap(this._printer.Resources.Graphics[gfKey] as ZPLCmdGF))
                {
                    if (LicenseValidator.IsValidLicense(_licenseOwner, _licenseKey))
                    {
                        using (var c = new SKCanvas(bmp))
                        {
                            c.DrawBitmap(bmp, 0, 0);

                            using (var paint = new SKPaint())
                            {
                                // The tile size is one tenth of the bitmap width, with a minimum
                                // of 1 so the pattern bitmap never has zero size. For example, a
                                // width of 35 gives 3, and a width of 7 gives 1.
                                int patternSize = bmp.Width / 10;
                                if (patternSize <= 0) patternSize = 1;

                                using (var pattern = PlaceholderImage.CreatePlaceholderBitmap(patternSize, patternSize, this.AntiAlias))
                                using (var shader = SKShader.CreateBitmap(pattern, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, SKMatrix.CreateRotation(45f * (float)Math.PI / 180)))
                                {
                                    paint.Shader = shader;

                                    c.DrawRect(0, 0, bmp.Width, bmp.Height, paint);
                                }
                            }
                        }
                    }

                    // The result is always PNG at quality 100, whatever RenderOutputFormat is set
                    // to.
                    using (var image = SKImage.FromBitmap(bmp))
                    using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                    using (var ms = new System.IO.MemoryStream())
                    {
                        data.SaveTo(ms);
                        return ms.ToArray();
                    }

                }
            }
            else
                return null;

        }


        /// <summary>
        /// Clears the printer canvas
        /// </summary>
        public void PowerOnReset()
        {
            this._printer.ResetState();
        }

        
        /// <summary>
        /// Every public setting is copied into the renderer before each render. Changes to
        /// properties therefore take effect on the next Process call, not during a render.
        /// </summary>
        private void InitPrinterSettings()
        {
            _printer.Resources.Name = this.Name;
            _printer.Resources.Description = this.Description;
            _printer.DotsPerInch = this.Dpi;
            _printer.PrintWidth = new ZPLCmdPW() { Width = this.LabelWidth };
            _printer.LabelLength = new ZPLCmdLL() { Length = this.LabelHeight };

            _printer.UseAntiAlias = this.AntiAlias;

            // SKColor.Parse accepts these strings because the setters only allow #RGB, #RRGGBB or
            // #AARRGGBB.
            _printer.EraseColor = SKColor.Parse(this.LabelBackColor);
            _printer.ForegroundColor = SKColor.Parse(this.RibbonColor);
            // The canvas background is always transparent. The label colour is applied through
            // EraseColor.
            _printer.BackgroundColor = SKColors.Transparent;

            _printer.OutputFormat = this.RenderOutputFormat;
            _printer.OutputRotation = this.RenderOutputRotation;
            _printer.PdfAuthor = this.PdfMetadataAuthor;
            _printer.PdfCreator = this.PdfMetadataCreator;
            _printer.PdfProducer = this.PdfMetadataProducer;
            _printer.PdfSubject = this.PdfMetadataSubject;
            _printer.PdfTitle = this.PdfMetadataTitle;

            _printer.BackgroundDataUri = this.BackgroudImageBase64;
            _printer.BackgroundImageBytes = this.BackgroudImageBinary;
            _printer.BackgroundPath = this.BackgroudImageFile;
            _printer.BackgroundFile = this.BackgroudImageUrl;

            _printer.BorderWidth = this.ThumbnailSize;
            _printer.IsPrintWidthLocked = this.ForceLabelWidth;
            _printer.IsLabelLengthLocked = this.ForceLabelHeight;

            _printer.WatermarkDataUri = this.WatermarkImageBase64;
            _printer.WatermarkImageBytes = this.WatermarkImageBinary;
            _printer.WatermarkPath = this.WatermarkImageFile;
            _printer.WatermarkFile = this.WatermarkImageUrl;

            _printer.WatermarkOpacity = this.WatermarkOpacity;
            _printer.EnableBackgroundTexture = this.DrawRFID;
            _printer.SkipBackgroundFill = this.InvertColors;
            _printer.JpegQuality = this.CompressionQuality;
            _printer.IncludeHeaderBytes = this.EnablePrinting;
            _printer.OptimizeImageBytes = this.EnablePngCompression;

            // The list is copied so that changing RenderOutputIndexes after this call cannot
            // affect a render in progress.
            _printer.SelectedPages = this.RenderOutputIndexes.ToList();

            _printer.FontDirectory = this._licenseOwner;
            _printer.FontFileName = this._licenseKey;
        }

        private List<ZPLFormat> ProcessZplFormat(byte[] commandsBuffer, Encoding textEncoding)
        {
            this._zplHelper.PrintEncoding = textEncoding;
            return this._zplHelper.ParseFormats(commandsBuffer);
        }

        public List<byte[]> ProcessCommandsFromFile(string filePath, bool traceRenderedElements = false)
        {
            InitPrinterSettings();

            var textEncoding = Encoding.GetEncoding(850);//defaults to ibm-850
            
            //detect UTF8 char encoding 
            var chars = System.IO.File.ReadAllBytes(filePath);
            // Only the three-byte UTF-8 byte order mark switches the encoding. Files under 3
            // bytes, or without the mark, stay on code page 850. The mark bytes themselves are
            // still passed to the parser.
            if (chars.Length >= 3 && chars[0] == 0xef)
                if (chars[1] == 0xbb && chars[2] == 0xbf)
                    textEncoding = Encoding.UTF8;


            this._printer.DataEncoding = textEncoding;
            this._printer.Formats = ProcessZplFormat(chars, textEncoding);


            // The previous trace is cleared first, so RenderedElements stays null when tracing is
            // off or when rendering throws.
            this.RenderedElements = null;
            this._printer.CollectElements = traceRenderedElements;

            // Rendering runs synchronously. Render and PrinterControl events fire on this thread
            // before the pages are returned.
            this._printer.RenderLabel();

            if (traceRenderedElements)
                this.RenderedElements = this._printer.RenderedElementsPerPage;

            // The returned list comes from the renderer. Use it before the next Process call,
            // which may reuse or replace it.
            return this._printer.RenderedPages;
        }

        public List<byte[]> ProcessCommandsFromFile(string filePath, Encoding fileEncoding, bool traceRenderedElements = false)
        {
            InitPrinterSettings();

            this._printer.DataEncoding = fileEncoding;
            // The given encoding is used as is, and no byte-order-mark detection is done.
            this._printer.Formats = ProcessZplFormat(System.IO.File.ReadAllBytes(filePath), fileEncoding);


            this.RenderedElements = null;
            this._printer.CollectElements = traceRenderedElements;

            this._printer.RenderLabel();

            if (traceRenderedElements)
                this.RenderedElements = this._printer.RenderedElementsPerPage;

            return this._printer.RenderedPages;
        }

        public List<byte[]> ProcessCommands(string zplCommands, bool traceRenderedElements = false)
        {            
            // Strings without an explicit encoding are converted to bytes with code page 850.
            // Characters that code page does not contain cannot round-trip.
            return ProcessCommands(zplCommands, Encoding.GetEncoding(850), traceRenderedElements);
        }

        public List<byte[]> ProcessCommands(string zplCommands, Encoding textEncoding, bool traceRenderedElements = false)
        {
            InitPrinterSettings();

            this._printer.DataEncoding = textEncoding;
            // The string is encoded to bytes here and then parsed with the same encoding, so the
            // two must match.
            this._printer.Formats = ProcessZplFormat(textEncoding.GetBytes(zplCommands), textEncoding);


            this.RenderedElements = null;
            this._printer.CollectElements = traceRenderedElements;

            this._printer.RenderLabel();

            if (traceRenderedElements)
                this.RenderedElements = this._printer.RenderedElementsPerPage;

            return this._printer.RenderedPages;
        }




        public List<byte[]> ProcessCommands(byte[] zplCommands, bool traceRenderedElements = false)
        {
            return ProcessCommands(zplCommands, Encoding.GetEncoding(850), traceRenderedElements);
        }

        public List<byte[]> ProcessCommands(byte[] zplCommands, Encoding textEncoding, bool traceRenderedElements = false)
        {
            InitPrinterSettings();

            this._printer.DataEncoding = textEncoding;
            this._printer.Formats = ProcessZplFormat(zplCommands, textEncoding);


            this.RenderedElements = null;
            this._printer.CollectElements = traceRenderedElements;

            this._printer.RenderLabel();

            if (traceRenderedElements)
                this.RenderedElements = this._printer.RenderedElementsPerPage;

            return this._printer.RenderedPages;
        }

        public void Dispose()
        {
            // Disposing releases the renderer, including its cached graphics. The instance should
            // not be used afterwards.
            if (_printer != null)
                this._printer.Dispose();
        }


        public string ToJson()
        {
            // Properties marked JsonIgnore, such as the rendered elements and the clocks, are left
            // out of the serialized text.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public static ZPLPrinter FromJson(string zplPrinterJson)
        {
            return DeserializeFromJson(zplPrinterJson);
        }


    }


}
