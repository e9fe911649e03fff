/*
 * Holds the settings of a web image control and turns its canvas, element list and action lists
 * into an encoded image, a file, a cache entry or an HTML attribute. Every output path funnels
 * into RenderComposite. It renders each element to its own bitmap, runs that element's actions and
 * places the result on a canvas bitmap, then runs the renderer-wide actions, paints the final
 * background, applies the key check and optionally converts to monochrome. WriteBitmap or
 * SaveBitmap then encode the result in Format, using ColorDepth and Quality. During a page
 * request, BindDataToElements or EnsureImageElements fills the elements, RegisterImageSource
 * stores the image and puts its URL in Text, and WriteImageAttributes writes Text into the tag.
 * ToXml and LoadFromXml round-trip the whole setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Neodynamic.WebControls.ImageDraw;
using Action = Neodynamic.WebControls.ImageDraw.Action;

/// <summary>
/// Most members are get/set pairs over the fields below. The rendering members read these fields at
/// call time, so a setting changed between two renders only affects the later one.
/// </summary>
internal sealed class ImageDrawRenderer
{
	/// <summary>
	/// The control passed to the constructor. It is null when the parameterless constructor is
	/// used, and it is only handed back by Owner.
	/// </summary>
	WebControl ownerControl = null;
	string text = string.Empty;
	ImageDrawFormat format = ImageDrawFormat.Png;
	/// <summary>
	/// Passed to ImageLoader.CreateQualityParams only when encoding JPEG; the other formats ignore
	/// it.
	/// </summary>
	int quality = 80;
	ColorDepth colorDepth = ColorDepth.Format32bppAlpha;
	RenderingMethod renderingMethod;
	CachingMethod cachingMethod = CachingMethod.None;
	string fileName = string.Empty;
	string cacheKey = string.Empty;
	/// <summary>
	/// DateTime.MinValue marks that no absolute expiration is set. RegisterImageSource then counts
	/// ExpirationSeconds from the current time instead.
	/// </summary>
	DateTime absoluteExpiration = DateTime.MinValue;
	/// <summary>
	/// The default of 3600 seconds gives cache entries a one-hour lifetime unless
	/// AbsoluteExpiration is set.
	/// </summary>
	int expirationSeconds = 3600;
	bool embedAsStyle = true;
	/// <summary>
	/// When not null, EnsureImageElements makes an image element read these bytes. This takes
	/// priority over SourceFile and SourceBase64.
	/// </summary>
	byte[] binaryData = null;
	/// <summary>
	/// Copied unchanged into ImageElement.SourceBinaryOffset together with BinaryData.
	/// </summary>
	int binaryOffset = -1;
	/// <summary>
	/// The position in the element collection of the image element to update. When the lookup at
	/// this index fails or finds another type, a new ImageElement is appended instead.
	/// </summary>
	int imageElementIndex = -1;
	/// <summary>
	/// Works the same way for a text or word-art element. A failed lookup appends a new
	/// TextElement.
	/// </summary>
	int textElementIndex = -1;
	string sourceFile = string.Empty;
	string sourceBase64 = string.Empty;
	/// <summary>
	/// When not empty, EnsureImageElements writes this text into the element at TextElementIndex,
	/// or into a newly appended TextElement.
	/// </summary>
	string elementText = string.Empty;
	/// <summary>
	/// When true, RegisterImageSource and WriteImageAttributes put FontFileLoader.GetServerUrl() in
	/// front of the resolved path.
	/// </summary>
	bool useAppRootPrefix = true;
	/// <summary>
	/// Used as each element's Dpi and each action's Dpi, and as the resolution of every bitmap in
	/// RenderComposite. It is also used in the pixel conversions of positions and of the canvas
	/// size.
	/// </summary>
	int dpi = 96;

	/// <summary>
	/// Updated after every RenderComposite call from the final bitmap's dimensions. These values
	/// therefore describe the last rendered image, not a requested size.
	/// </summary>
	Unit width = Unit.Empty;
	Unit height = Unit.Empty;

	/// <summary>
	/// Raised only through the On*Changed methods, which the setters call when a value actually
	/// changes.
	/// </summary>
	event EventHandler widthChanged;
	event EventHandler heightChanged;
	event EventHandler textChanged;

	bool monochrome = false;
	/// <summary>
	/// Created on the first GetMonochromeSettings call. It is used by WriteMonochromeImage, and by
	/// RenderComposite when monochrome is true.
	/// </summary>
	MonochromeSettings monochromeSettings;

	/// <summary>
	/// The four objects below are created on first access by their getters, so code that goes
	/// through the getters never sees null.
	/// </summary>
	Canvas canvas;
	ElementCollection elements;
	ActionCollection actions;
	Fill fill;

	/// <summary>
	/// Creates a renderer with no owning control, so Owner returns null.
	/// </summary>
	public ImageDrawRenderer()
		: this(null)
	{
	}

	public ImageDrawRenderer(WebControl owner)
	{
		this.ownerControl = owner;
	}
	/// <summary>
	/// Adds the handler without a lock. It reads the current delegate, builds the combined one and
	/// swaps it in with CompareExchange only if the field still holds what was read. If another
	/// thread changed the field in the meantime, the loop reads again and retries, so no concurrent
	/// add or remove is lost.
	/// </summary>
	public void AddWidthChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.widthChanged;
		EventHandler eEventToAdd;
		do
		{
			// Re-read on every pass, because a failed exchange means the previous value is stale.
			eRetVal = this.widthChanged;
			eEventToAdd = (EventHandler)Delegate.Combine(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.widthChanged, eEventToAdd, eRetVal) != (object)eRetVal);
	}

	/// <summary>
	/// Uses the same retry loop as AddWidthChanged, but with Delegate.Remove. Removing a handler
	/// that was never added leaves the list unchanged. When a handler was added twice, only its
	/// last occurrence is removed.
	/// </summary>
	public void RemoveWidthChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.widthChanged;
		EventHandler eEventToRemove;
		do
		{
			eRetVal = this.widthChanged;
			eEventToRemove = (EventHandler)Delegate.Remove(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.widthChanged, eEventToRemove, eRetVal) != (object)eRetVal);
	}

	/// <summary>
	/// Uses the same lock-free pattern for heightChanged.
	/// </summary>
	public void AddHeightChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.heightChanged;
		EventHandler eEventToAdd;
		do
		{
			eRetVal = this.heightChanged;
			eEventToAdd = (EventHandler)Delegate.Combine(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.heightChanged, eEventToAdd, eRetVal) != (object)eRetVal);
	}

	public void RemoveHeightChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.heightChanged;
		EventHandler eEventToRemove;
		do
		{
			eRetVal = this.heightChanged;
			eEventToRemove = (EventHandler)Delegate.Remove(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.heightChanged, eEventToRemove, eRetVal) != (object)eRetVal);
	}

	/// <summary>
	/// Uses the same pattern for textChanged, which SetText raises, including when
	/// RegisterImageSource stores a new URL.
	/// </summary>
	public void AddTextChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.textChanged;
		EventHandler eEventToAdd;
		do
		{
			eRetVal = this.textChanged;
			eEventToAdd = (EventHandler)Delegate.Combine(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.textChanged, eEventToAdd, eRetVal) != (object)eRetVal);
	}

	public void RemoveTextChanged(EventHandler handler)
	{
		EventHandler eRetVal = this.textChanged;
		EventHandler eEventToRemove;
		do
		{
			eRetVal = this.textChanged;
			eEventToRemove = (EventHandler)Delegate.Remove(eRetVal, handler);
		} while ((object)System.Threading.Interlocked.CompareExchange(ref this.textChanged, eEventToRemove, eRetVal) != (object)eRetVal);
	}
	public WebControl Owner()
	{
		return this.ownerControl;
	}

	public Unit GetWidth()
	{
		return this.width;
	}

	/// <summary>
	/// Setting the same Unit again raises no event; only a real change fires widthChanged.
	/// </summary>
	public void SetWidth (Unit value)
	{
		if (this.width != value)
		{
			this.width = value;
			this.OnWidthChanged(EventArgs.Empty);
		}
	}

	public Unit GetHeight()
	{
		return this.height;
	}

	public void SetHeight(Unit value)
	{
		if (this.height != value)
		{
			this.height = value;
			this.OnHeightChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Handlers run synchronously on the calling thread, with this renderer as the sender.
	/// </summary>
	protected void OnWidthChanged(EventArgs e)
	{
		if (this.widthChanged != null)
		{
			this.widthChanged(this, e);
		}
	}

	protected void OnHeightChanged(EventArgs e)
	{
		if (this.heightChanged != null)
		{
			this.heightChanged(this, e);
		}
	}

	protected void OnTextChanged(EventArgs e)
	{
		if (this.textChanged != null)
		{
			this.textChanged(this, e);
		}
	}
	public string GetText()
	{
		return this.text;
	}

	/// <summary>
	/// Uses string inequality, so assigning an equal string, even a different instance, raises
	/// nothing.
	/// </summary>
	public void SetText(string value)
	{
		if (this.text != value)
		{
			this.text = value;
			this.OnTextChanged (EventArgs.Empty);
		}
	}

	/// <summary>
	/// The first call makes a default Canvas, and later calls return that same instance. Changes
	/// made through the returned object therefore persist into the next render.
	/// </summary>
	public Canvas GetCanvas()
	{
		if (canvas == null)
		{
			canvas = new Canvas();
		}
		return canvas;
	}

	public ElementCollection GetElements()
	{
		if (elements == null)
		{
			elements = new ElementCollection();
		}
		return elements;
	}

	public ActionCollection GetActions()
	{
		if (actions == null)
		{
			actions = new ActionCollection();
		}
		return actions;
	}

	/// <summary>
	/// In RenderComposite this fill paints the background only when Actions is not empty.
	/// WriteBitmap, SaveBitmap and WriteImageAttributes also test it for transparency.
	/// </summary>
	public Fill GetFill()
	{
		if (fill == null)
		{
			fill = new Fill();
		}
		return fill;
	}

	public ImageDrawFormat GetFormat()
	{
		return this.format;
	}

	/// <summary>
	/// Format selects the encoder in WriteImage, SaveImage and ConvertBitmapFormat. It also sets
	/// the extension and mime type that RegisterImageSource uses.
	/// </summary>
	public void SetFormat(ImageDrawFormat value)
	{
		this.format = value;
	}

	public int GetQuality()
	{
		return this.quality;
	}

	public void SetQuality(int value)
	{
		this.quality = value;
	}

	public ColorDepth GetColorDepth()
	{
		return this.colorDepth;
	}

	/// <summary>
	/// ImageLoader.ToPixelFormat maps this value to the pixel format that WriteBitmap and
	/// SaveBitmap copy the image into before non-GIF encoding.
	/// </summary>
	public void SetColorDepth (ColorDepth value)
	{
		this.colorDepth = value;
	}

	public RenderingMethod GetRenderingMethod()
	{
		return this.renderingMethod;
	}

	/// <summary>
	/// PostRequest makes the image URL point at the requesting page itself. Any other value points
	/// at FileName in the same folder as that page.
	/// </summary>
	public void SetRenderingMethod(RenderingMethod value)
	{
		this.renderingMethod = value;
	}

	public CachingMethod GetCachingMethod()
	{
		return this.cachingMethod;
	}

	/// <summary>
	/// RegisterImageSource switches on the integer value of this enum.
	/// </summary>
	public void SetCachingMethod (CachingMethod value)
	{
		this.cachingMethod = value;
	}

	public string GetFileName()
	{
		return this.fileName;
	}

	public void SetFileName(string value)
	{
		this.fileName = value;
	}
	
	public string GetCacheKey()
	{
		return this.cacheKey;
	}

	/// <summary>
	/// When empty, RegisterImageSource names the image with a fresh Guid on every call. A fixed key
	/// lets later requests find an existing cache entry, file or stored content.
	/// </summary>
	public void SetCacheKey(string value)
	{
		this.cacheKey = value;
	}

	public DateTime GetAbsoluteExpiration()
	{
		return this.absoluteExpiration;
	}

	public void SetAbsoluteExpiration(DateTime value)
	{
		this.absoluteExpiration = value;
	}

	public int GetExpirationSeconds()
	{
		return this.expirationSeconds;
	}

	public void SetExpirationSeconds (int value)
	{
		this.expirationSeconds = value;
	}

	public bool GetEmbedAsStyle()
	{
		return this.embedAsStyle;
	}

	public void SetEmbedAsStyle(bool value)
	{
		this.embedAsStyle = value;
	}

	public bool GetUseAppRootPrefix()
	{
		return this.useAppRootPrefix;
	}

	public void SetUseAppRootPrefix (bool value)
	{
		this.useAppRootPrefix = value;
	}

	public MonochromeSettings GetMonochromeSettings()
	{
		if (monochromeSettings == null)
		{
			monochromeSettings = new MonochromeSettings();
		}
		return monochromeSettings;
	}

	public bool IsMonochrome()
	{
		return this.monochrome;
	}

	/// <summary>
	/// When true, RenderComposite converts the final bitmap to black and white, and SaveBitmap
	/// skips the color-depth copy and the GIF palette step.
	/// </summary>
	public void SetMonochrome(bool value)
	{
		this.monochrome = value;
	}

	public byte[] GetBinaryData()
	{
		return this.binaryData;
	}
	
	public void SetBinaryData(byte[] value)
	{
		this.binaryData = value;
	}

	public string GetSourceFile()
	{
		return this.sourceFile;
	}

	public void SetSourceFile (string value)
	{
		this.sourceFile = value;
	}

	public string GetSourceBase64()
	{
		return this.sourceBase64;
	}

	public void SetSourceBase64(string value)
	{
		this.sourceBase64 = value;
	}

	public int GetBinaryOffset()
	{
		return this.binaryOffset;
	}

	public void SetBinaryOffset (int value)
	{
		this.binaryOffset = value;
	}

	public int GetImageElementIndex()
	{
		return this.imageElementIndex;
	}

	public void SetImageElementIndex(int value)
	{
		this.imageElementIndex = value;
	}

	public int GetTextElementIndex()
	{
		return this.textElementIndex;
	}

	public void SetTextElementIndex(int value)
	{
		this.textElementIndex = value;
	}
	
	public string GetElementText()
	{
		return this.elementText;
	}

	public void SetElementText(string value)
	{
		this.elementText = value;
	}

	public int GetDpi()
	{
		return this.dpi;
	}

	public void SetDpi(int value)
	{
		this.dpi = value;
	}

	/// <summary>
	/// Measures the image by rendering it completely, so the call costs a whole render. Any
	/// failure, including a render that produced no bytes, gives Size.Empty.
	/// </summary>
	public Size GetImageSize()
	{
		try
		{
			using(Bitmap bmp = this.RenderBitmap())
			{
				return new Size(bmp.Width, bmp.Height);
			}
		}
		catch
		{
			return Size.Empty;
		}
	}

	public byte[] GetImageBytes(string format)
	{
		return this.GetImageBytesCore(format);
	}
	/// <summary>
	/// Returns null for an unrecognized format name or on any exception. MemoryBmp selects the
	/// WriteMonochromeImage path. Every other parsed format falls through to RenderBytes, which
	/// encodes in the renderer's own Format rather than the parsed one.
	/// </summary>
	byte[] GetImageBytesCore(string format)
	{
		try
		{
			ImageFormat imgFormat = ImageLoader.TryParseImageFormat(format);
			if (imgFormat == null)
			{
				return null;
			}
			if (imgFormat == ImageFormat.MemoryBmp)
			{
				using(MemoryStream ms = new MemoryStream())
				{
					this.WriteMonochromeImage(ms);
					return ms.ToArray();
				}
			}
			else
			{
				return this.RenderBytes();
			}
		}
		catch
		{
			return null;
		}
	}

	public void SaveToFile(string path)
	{
		this.SaveToFileCore(path);
	}
	/// <summary>
	/// Writes the image to memory first and only then copies it to the file. Errors from either
	/// stage are swallowed. Because WriteMonochromeImage also swallows its own errors, a failed
	/// render can still leave an empty file at path.
	/// </summary>
	void SaveToFileCore(string path)
	{
		try
		{
			using (MemoryStream ms = new MemoryStream())
			{
				this.WriteMonochromeImage(ms);
				using (FileStream fs = System.IO.File.Create(path))
				{
					// GetBuffer can be longer than the data, so only ms.Length bytes are written.
					// Create truncates an existing file, so no old tail is left.
					byte[] b = ms.GetBuffer();
					fs.Write(b, 0, (int)ms.Length);
				}
			}
		}
		catch
		{ 
		}
	}

	public void WriteToStream(Stream stream)
	{
		this.WriteMonochromeImage(stream);
	}
	/// <summary>
	/// Renders the image, applies MonochromeSettings in place, then hands the bitmap to
	/// ImageWriter.WriteWbmp. Every exception is swallowed, so the stream may receive nothing or a
	/// partial image.
	/// </summary>
	void WriteMonochromeImage(Stream stream)
	{
		try
		{
			using (Bitmap bmp = this.RenderBitmap())
			{
				ImageEffects.ApplyMonochrome(bmp, this.GetMonochromeSettings());
				ImageWriter.WriteWbmp(bmp, stream);
			}
		}
		catch
		{ }
	}

	/// <summary>
	/// Encodes the image in Format through WriteImageDefault and decodes it again. The result
	/// therefore reflects ColorDepth, GIF quantizing and JPEG quality.
	/// </summary>
	public Bitmap RenderBitmap()
	{
		return this.RenderBitmapFromStream();
	}

	public byte[] RenderBytes()
	{
		return this.RenderBytesCore();
	}

	/// <summary>
	/// Returns the composed bitmap before any encoding, with no placeholders or checkerboard. The
	/// caller owns it and must dispose it.
	/// </summary>
	public Bitmap RenderDrawing()
	{
		return this.RenderBitmapInternal(false);
	}

	public void SaveImageToFile(string path)
	{
		this.SaveImage(path);
	}

	public void SaveImageWithFormat(string path, ImageFormat format)
	{
		this.SaveImage(path, format);
	}

	public void WriteImageDefault(Stream stream)
	{
		this.WriteImage (stream);
	}

	public void WriteImageWithFormat (Stream stream, ImageFormat format)
	{
		this.WriteImage(stream, format);
	}

	/// <summary>
	/// Copies the render to pixelFormat, then ConvertBitmapFormat encodes and decodes it in Format
	/// and fills hash.
	/// </summary>
	public Bitmap RenderBitmapWithPixelFormat (out string hash, PixelFormat pixelFormat)
	{
		using (Bitmap bmpOrig = this.RenderBitmapInternal(false))
		{
			using (Bitmap tempBmp = ImageEffects.CopyToPixelFormat(bmpOrig, pixelFormat))
			{
				return this.ConvertBitmapFormat(tempBmp, out hash, true);
			}
		}
	}

	public Bitmap RenderBitmapWithHash(out string hash)
	{
		return this.ConvertBitmapFormat(this.RenderBitmapInternal(false), out hash, true);
	}

	/// <summary>
	/// Encodes bitmap in Format into a memory stream, hashes the encoded bytes and decodes them
	/// into a new Bitmap, so hash identifies the exact bytes of that encoding. With disposeSource
	/// true, the input bitmap is disposed on every successful encoding branch.
	/// </summary>
	public Bitmap ConvertBitmapFormat(Bitmap bitmap, out string hash, bool disposeSource)
	{
		hash = string.Empty;
		MemoryStream ms;
		Bitmap imgTemplate;
		ImageFormat imgFormat;

		try
		{
			ImageDrawFormat id = this.GetFormat();
			switch (id)
			{
				case ImageDrawFormat.Bmp:
					imgFormat = ImageLoader.ToImageFormat(id);
					// The stream is left open here because the Bitmap built from it at the end
					// keeps reading from it.
					ms = new MemoryStream();
					bitmap.Save(ms, imgFormat);
					if (disposeSource)
					{
						bitmap.Dispose();
					}
					break;
				case ImageDrawFormat.Gif:
					// Reduces the image to an 8-bit palette first. Only the canvas fill decides
					// transparency here, whereas WriteBitmap also checks the renderer's Fill.
					imgTemplate = ImageLoader.Quantize8Bit(bitmap);
					if (disposeSource)
					{
						bitmap.Dispose();
					}
					//if the background is transparent
					if (this.GetCanvas().Fill.Type == FillType.Solid && this.GetCanvas().Fill.BackgroundColor == Color.Transparent)
					{
						imgTemplate = ImageLoader.MakeTransparentIndexed(imgTemplate, Color.Transparent);
					}

					imgFormat = ImageLoader.ToImageFormat(id);
					ms = new MemoryStream();
					imgTemplate.Save(ms, imgFormat);
					imgTemplate.Dispose();
					break;
				case ImageDrawFormat.Jpeg:
					ms = new MemoryStream();
					// Saves JPEG through the encoder that FindEncoderByMime returns, with the
					// Quality parameters, not through a plain ImageFormat.
					bitmap.Save(ms, ImageLoader.FindEncoderByMime(AppSettingKeys.ou), ImageLoader.CreateQualityParams(this.GetQuality()));
					if (disposeSource)
					{
						bitmap.Dispose();
					}
					break;
				case ImageDrawFormat.Png:
					imgFormat = ImageLoader.ToImageFormat(id);
					ms = new MemoryStream();
					bitmap.Save(ms, imgFormat);
					if (disposeSource)
					{
						bitmap.Dispose();
					}
					break;
				default:
					// For an unknown format, and for any failure in the catch below, a 100x100
					// blank is returned and hash stays empty.
					return ImageLoader.CreateBlankBitmap(100, 100);
			}

			// hash stays empty if anything before this point throws.
			hash = FontFileLoader.GetMd5Hex(ms);
			return new Bitmap(ms);
		}
		catch
		{
			return ImageLoader.CreateBlankBitmap(100, 100);
		}
	}



    /// <summary>
    /// Runs only inside an HTTP request. It maps the shortcut properties onto the element list:
    /// SourceFile, SourceBase64 and BinaryData configure one image element, and ElementText
    /// configures one text or word-art element.
    /// </summary>
    public void EnsureImageElements()
    {

        if (HttpContext.Current != null)
        {
            if (this.GetSourceFile() != string.Empty || this.GetSourceBase64() != string.Empty || this.GetBinaryData() != null)
            {
                ImageElement imgEl = null;

                //check if element index matches a valid image element
                int indexEl = this.GetImageElementIndex();
                bool addNewImgEl = false;
                try
                {
                    // An index outside the collection throws and is caught, and an element of
                    // another type gives null through the as cast. Both cases lead to a new
                    // ImageElement.
                    imgEl = this.GetElements()[indexEl] as ImageElement;
                }
                catch { }

                if (imgEl == null)
                {
                    //create a basic image element
                    imgEl = new ImageElement();
                    addNewImgEl = true;
                }

                // The three checks run in this order and each one overwrites Source, so when
                // several are set the last one wins. For example, with SourceFile and BinaryData
                // both set, Source ends as Binary, although SourceFile is still assigned.
                if (this.GetSourceFile() != string.Empty)
                {
                    imgEl.Source = ImageSource.File;
                    imgEl.SourceFile = this.GetSourceFile();
                }

                if (this.GetSourceBase64() != string.Empty)
                {
                    imgEl.Source = ImageSource.Base64String;
                    imgEl.SourceBase64 = this.GetSourceBase64();
                }

                if (this.GetBinaryData() != null)
                {
                    imgEl.Source = ImageSource.Binary;
                    imgEl.SourceBinary = this.GetBinaryData();
                    imgEl.SourceBinaryOffset = this.GetBinaryOffset();
                }


                // Only a newly created element is added; an element already at the index was
                // changed in place.
                if (addNewImgEl)
                {
                    this.GetElements().Add(imgEl);
                }

            }

            if (this.GetElementText() != string.Empty)
            {
                TextElement textEl = null;
                WordArtElement wordArtEl = null;

                //check if extended element index matches either a text element or wordart
                int indexEl = this.GetTextElementIndex();
                bool addNewX = false;
                try
                {
                    if (this.GetElements()[indexEl] is TextElement)
                    {
                        textEl = this.GetElements()[indexEl] as TextElement;
                    }
                    else if (this.GetElements()[indexEl] is WordArtElement)
                    {
                        wordArtEl = this.GetElements()[indexEl] as WordArtElement;
                    }
                }
                catch
                { }

                // When neither type is found at TextElementIndex, a new TextElement holding
                // ElementText is appended at the end of the collection.
                if (textEl == null && wordArtEl == null)
                {
                    textEl = new TextElement();
                    addNewX = true;
                    textEl.Text = this.GetElementText();

                    if (addNewX)
                    {
                        this.GetElements().Add(textEl);
                    }
                }
                else if (textEl != null)
                {
                    // The element at the index gets the bound text: a text element here, a
                    // word-art element below.
                    textEl.Text = this.GetElementText();
                }
                else
                {
                    wordArtEl.Text = this.GetElementText();
                }
            }
        }
    }

	//data binding
	public void BindDataToElements(Control control)
	{
		// When any shortcut property is set, this call uses EnsureImageElements only, and no
		// DataTextField or image-field binding runs.
		if (this.GetSourceFile() != string.Empty || this.GetSourceBase64() != string.Empty || this.GetBinaryData() != null || this.GetElementText() != string.Empty)
		{
			EnsureImageElements();
			return;
		}

		ElementCollection col = this.GetElements();
		int colCount = col.Count;

		// Binding needs a request, at least one element, a naming container and a data item. If
		// any of them is missing, the method returns without changing anything.
		if (HttpContext.Current != null && colCount > 0)
		{
			Control owner = control.NamingContainer;
			if (owner == null)
			{
				return;
			}
			object dataItem = DataBinder.GetDataItem(owner);
			if (dataItem == null)
			{
				return;
			}
			object resultEval;
			string field;

			// Elements are tested by type in this order. Each branch reads its own binding field
			// and skips the element when that field is null or empty.
			for (int i = 0; i < colCount; i++)
			{
				if (col[i] is TextElement)
				{
					TextElement textEl = col[i] as TextElement;
					field = textEl.DataTextField;

					if (field != null && field.Length > 0)
					{
						resultEval = this.EvalField(dataItem, field);
						textEl.Text = this.FormatFieldValue(resultEval, textEl.DataTextFormatString, textEl.NullDisplayText, textEl.ConvertEmptyStringToNull);
					}
				}
				else if (col[i] is WordArtElement)
				{
					WordArtElement wordArtEl = col[i] as WordArtElement;
					field = wordArtEl.DataTextField;

					if (field != null && field.Length > 0)
					{
						resultEval = this.EvalField(dataItem, field);
						wordArtEl.Text = this.FormatFieldValue(resultEval, wordArtEl.DataTextFormatString, wordArtEl.NullDisplayText, wordArtEl.ConvertEmptyStringToNull);
					}
				}
				else if (col[i] is ShapeElement)
				{
					ShapeElement shapeEl = col[i] as ShapeElement;
					field = shapeEl.DataTextField;

					if (field != null && field.Length > 0)
					{
						resultEval = this.EvalField(dataItem, field);
						shapeEl.Text = this.FormatFieldValue(resultEval, shapeEl.DataTextFormatString, shapeEl.NullDisplayText, shapeEl.ConvertEmptyStringToNull);
					}
				}
				else if (col[i] is ImageElement)
				{
					ImageElement imgEl = col[i] as ImageElement;

					// Image fields are tried in the order file, base64, binary; only the first
					// non-empty field name is used.
					field = imgEl.DataImageFileField;

					if (field != null && field.Length > 0)
					{
						resultEval = this.EvalField(dataItem, field);

						imgEl.Source = ImageSource.File;
						// convertEmptyToNull is forced to true here, so a null, DBNull or empty
						// value becomes NullImageUrl.
						imgEl.SourceFile = this.FormatFieldValue(resultEval, imgEl.DataImageFileFormatString, imgEl.NullImageUrl, true);
					}
					else
					{
						field = imgEl.DataImageBase64Field;

						if (field != null && field.Length > 0)
						{
							resultEval = this.EvalField(dataItem, field);
							// A null or DBNull value, or an empty string, falls back to
							// NullImageUrl as a file. Any value that is not a string fails the
							// string cast and throws.
							if (this.IsNullValue(resultEval) == true || ((string)resultEval).Length == 0)
							{
								imgEl.Source = ImageSource.File;
								imgEl.SourceFile = imgEl.NullImageUrl;
							}
							else
							{
								imgEl.Source = ImageSource.Base64String;
								imgEl.SourceBase64 = (string)resultEval;
							}
						}
						else
						{
							field = imgEl.DataImageBinaryField;

							if (field != null && field.Length > 0)
							{
								resultEval = this.EvalField(dataItem, field);
								if (this.IsNullValue(resultEval) == true)
								{
									imgEl.Source = ImageSource.File;
									imgEl.SourceFile = imgEl.NullImageUrl;
								}
								else
								{
									imgEl.Source = ImageSource.Binary;
									// The value must be a byte array, and the offset read below
									// must be a boxed int. For example, a long offset fails the
									// unboxing cast and throws.
									imgEl.SourceBinary = (byte[])resultEval;

									field = imgEl.DataImageBinaryOffsetField;
									if (field != null && field.Length > 0)
									{
										resultEval = this.EvalField(dataItem, field);
										if (resultEval != null)
										{
											imgEl.SourceBinaryOffset = (int)resultEval;
										}
									}
								}
							}
						}
					}
				}
			}//for
		}//if
	}

	/// <summary>
	/// One reserved field name, given by a resource string, yields null without any lookup.
	/// Otherwise the property is found by name through TypeDescriptor, ignoring case. An unknown
	/// name throws HttpException with the name in the message.
	/// </summary>
	object EvalField(object dataItem, string fieldName)
	{
		if (fieldName == ResourceStrings.GetString(-684611634))
		{
			return null;
		}

		PropertyDescriptor property = TypeDescriptor.GetProperties(dataItem).Find(fieldName, true);

		if (property == null)
		{
			throw new HttpException(string.Format(ResourceStrings.GetString(-684611642), fieldName));

		}
		return property.GetValue(dataItem);
	}

	bool IsNullValue(object value)
	{
		if (value == null || Convert.IsDBNull(value))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// format must not be null, since its Length is read. For example, value 5 with format "{0:N2}"
	/// gives "5.00" under an English culture, and a null value returns nullDisplayText whatever the
	/// format.
	/// </summary>
	string FormatFieldValue(object value, string format, string nullDisplayText, bool convertEmptyToNull)
	{
		if (!IsNullValue(value))
		{
			string evalValue = value.ToString();
			string text1 = format;
			int num1 = evalValue.Length;
			// An empty value becomes the null text only when convertEmptyToNull is set. An empty format string
			// returns the raw value, and otherwise the value is formatted in the current culture.
			if ((num1 == 0) && convertEmptyToNull)
			{
				return nullDisplayText;
			}
			if (text1.Length == 0)
			{
				return evalValue;
			}
			else
			{
				return string.Format(CultureInfo.CurrentCulture, text1, value);
			}
		}

		return nullDisplayText;
	}

	/// <summary>
	/// Builds the image URL, stores the image according to CachingMethod, and saves the URL into
	/// Text, which raises TextChanged when the URL differs.
	/// </summary>
	public void RegisterImageSource (System.Web.UI.Control control)
	{
		string imgName, imgFileName;
		Page owner = control.Page;
		string imgPath;
		if (GetRenderingMethod() == RenderingMethod.PostRequest)
		{
			// Keeps only what follows the last separator. If the separator is missing, LastIndexOf
			// returns -1, adding 1 gives 0, and the whole path is kept.
			imgPath = owner.ResolveUrl(owner.Request.FilePath.Substring(owner.Request.FilePath.LastIndexOf(ResourceStrings.GetString(-684611665)) + 1));
		}
		else
		{
			string aliMethod = this.GetFileName();
			if (aliMethod == null || aliMethod.Length == 0)
			{
				// FileName is required for every rendering method other than PostRequest.
				throw new ArgumentNullException(ResourceStrings.GetString(-684612118), ResourceStrings.GetString(-684611673));
			}
			// Keeps the path up to and including the last separator and appends FileName, so the
			// URL points beside the requesting page.
			imgPath = owner.ResolveUrl(owner.Request.FilePath.Substring(0, owner.Request.FilePath.LastIndexOf(ResourceStrings.GetString(-684611665)) + 1) + this.GetFileName());
		}

		if (this.GetUseAppRootPrefix())
		{
			imgPath = FontFileLoader.GetServerUrl() + imgPath;
		}

		string requestedName = GetCacheKey();
		if (requestedName == null || requestedName.Length == 0)
		{
			// Each call without a CacheKey creates a new name, so every request stores a new image
			// instead of reusing one.
			imgName = Guid.NewGuid().ToString().Replace (ResourceStrings.GetString(-684612948), string.Empty).ToUpper ();
		}
		else
		{
			imgName = requestedName;
		}

		int ind = (int)this.GetCachingMethod();
		string strInd = ind.ToString();

		bool addImgToCache = true;

		switch (ind)
		{
			case 0:
				// Re-rendering is skipped while an entry with this name is still in memory.
				addImgToCache = !ImageRequestProcessor.IsCachedInMemory(imgName);
				break;
			//physical file
			case 1:
				addImgToCache = false;

				// Reads the directory from the app setting named by AppSettingKeys.ox; a missing
				// or empty setting throws.
				imgFileName = ConfigurationManager.AppSettings[AppSettingKeys.ox];
				if (imgFileName == null || imgFileName.Length == 0)
				{
					throw new ArgumentNullException(AppSettingKeys.ox, ResourceStrings.GetString(-684606997) + AppSettingKeys.ox + ResourceStrings.GetString(-684607437));
				}
				// A path that does not exist as given is retried through Server.MapPath. MapPath
				// failures are ignored, and the second existence check decides whether to throw.
				if (!System.IO.Directory.Exists(imgFileName))
				{
					try
					{
						imgFileName = HttpContext.Current.Server.MapPath(imgFileName);
					}
					catch { }

					if (!System.IO.Directory.Exists(imgFileName))
					{
						throw new DirectoryNotFoundException(ResourceStrings.GetString(-684607285) + imgFileName + ResourceStrings.GetString(-684607253));
					}
				}

				// Makes sure the folder ends with the separator resource before the file name is
				// appended.
				if (!imgFileName.EndsWith(ResourceStrings.GetString(-684612382)))
				{
					imgFileName += ResourceStrings.GetString(-684612382);
				}
				imgName = imgName + ResourceStrings.GetString(-684607241) + ImageLoader.ToExtension(this.GetFormat());
				imgFileName += imgName;

				// An existing file with this name is kept as it is. With a fixed CacheKey, a
				// changed drawing is therefore not written until that file is removed.
				if (!System.IO.File.Exists(imgFileName))
				{
					this.SaveImageWithFormat(imgFileName, ImageLoader.ToImageFormat(this.GetFormat()));
				}
				break;
			case 2:
				addImgToCache = false;
				// Missing settings throw. Otherwise the rendered bytes are stored in
				// ContentRepository with the mime type for Format, once per name.
				if (ContentRepository.AreSettingsMissing())
				{
					throw new ArgumentNullException(ResourceStrings.GetString(-684607345), ResourceStrings.GetString(-684607313));
				}
				if (!ContentRepository.ContentExists(imgName))
				{
					ContentRepository.SaveContent(imgName, ImageLoader.ToMimeType(this.GetFormat()), this.RenderBytes());
				}
				break;
		}

		// The flag stays true for any caching value outside 0, 1 and 2, but only -1 and 0 insert
		// an entry below.
		if (addImgToCache)
		{
			CacheEntry cc = new CacheEntry();
			cc.SetText(ImageLoader.ToExtension(this.GetFormat()));

			//check expiration date
			DateTime expDate = DateTime.Now.AddSeconds((double)(this.GetExpirationSeconds()));

			//check if the user has set an expired date
			DateTime aliDate = this.GetAbsoluteExpiration();
			// For example, ExpirationSeconds of 3600 with no absolute date expires one hour from
			// now; any date other than MinValue replaces that.
			if (aliDate != DateTime.MinValue)
			{
				expDate = aliDate;
			}

			if (ind == -1)
			{
				cc.SetBytes(this.RenderBytes());

				// Uses an absolute expiration with no sliding window. The entry holds the
				// extension text and the rendered bytes.
				System.Web.HttpContext.Current.Cache.Insert(imgName, cc, null, expDate, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
			}

			if (ind == 0)
			{
				cc.SetBytes(this.RenderBytes());

				// Inserts the same kind of entry with NotRemovable priority, so the cache does not
				// evict it under memory pressure; it still expires at expDate.
				System.Web.HttpContext.Current.Cache.Insert(imgName, cc, null, expDate, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.NotRemovable, null);
			}
		}

		// The caching index goes into the URL only for values above -1. Both forms end with the
		// image name.
		if (ind > -1)
		{
			this.SetText(imgPath + AppSettingKeys.om + AppSettingKeys.oq + AppSettingKeys.ol + strInd + AppSettingKeys.oo + AppSettingKeys.op + AppSettingKeys.ol + imgName);
		}
		else
		{
			this.SetText(imgPath + AppSettingKeys.om + AppSettingKeys.op + AppSettingKeys.ol + imgName);
		}
	}


	/// <summary>
	/// Writes the tag attribute for the image. Text must already hold the URL that
	/// RegisterImageSource set.
	/// </summary>
	public void WriteImageAttributes(Control control, HtmlTextWriter writer)
	{
		Page owner;
		string imageSrc;
		string imgSrc;


		if (this.GetFormat() == ImageDrawFormat.Png)
		{
			// A transparent canvas fill or a transparent renderer fill is enough to trigger the
			// check.
			bool hasTransparency = this.GetCanvas().Fill.IsTransparent() || this.GetFill().IsTransparent();

			if (hasTransparency)
			{
				//render image using an img element on IE6 and IE7 to overcome transparency issues
				HttpBrowserCapabilities cap = HttpContext.Current.Request.Browser;
				// The browser test requires a name equal to a resource string, on Win32, with
				// version 5.5 or major version 6.
				bool isIE_6_7 = (cap.Browser == ResourceStrings.GetString(-684617412) && cap.Win32 && ((cap.MajorVersion == 5 && cap.MinorVersion == 0.5) || cap.MajorVersion == 6));

				if (isIE_6_7 && this.GetEmbedAsStyle())
				{

					owner = control.Page;
					if (this.GetRenderingMethod() == RenderingMethod.PostRequest)
					{
						imgSrc = owner.ResolveUrl(owner.Request.FilePath.Substring(owner.Request.FilePath.LastIndexOf(ResourceStrings.GetString(-684611665)) + 1));
					}
					else
					{
						imgSrc = owner.ResolveUrl(owner.Request.FilePath.Substring(0, owner.Request.FilePath.LastIndexOf(ResourceStrings.GetString(-684611665)) + 1) + this.GetFileName());
					}
					if(this.GetUseAppRootPrefix())
					{
						imgSrc = FontFileLoader.GetServerUrl() + imgSrc;
					}

					// This URL is built only from the page path and setting keys. The image URL
					// held in Text moves into the style attribute that AppSettingKeys.pe builds.
					imageSrc = imgSrc + AppSettingKeys.om + AppSettingKeys.os + AppSettingKeys.ol + AppSettingKeys.os;

					writer.AddAttribute(ResourceStrings.GetString(-684606566), imageSrc, false);
					writer.AddStyleAttribute(AppSettingKeys.ow, AppSettingKeys.pe (this.GetText()));

					return;
				}
			}
		}

		// In the default case the resource-named attribute gets Text without HTML encoding,
		// because the last argument is false.
		writer.AddAttribute(ResourceStrings.GetString(-684606566), GetText(), false);
	}
	#region private extended or internal methods

	/// <summary>
	/// The MemoryStream stays open because a Bitmap decoded from a stream reads from it during its
	/// lifetime. If WriteImageDefault wrote nothing, FromStream throws.
	/// </summary>
	Bitmap RenderBitmapFromStream()
	{
		MemoryStream ms = new MemoryStream();
		this.WriteImageDefault(ms);

		return System.Drawing.Image.FromStream(ms) as Bitmap;
	}

	void WriteImage(Stream stream)
	{
		// Encodes with the ImageFormat that matches the renderer's Format.
		this.WriteImage(stream, ImageLoader.ToImageFormat (this.GetFormat()));
	}
	void WriteImage(Stream stream, ImageFormat format)
	{
		// Always renders without placeholders, without checkerboard, and with the key check.
		Bitmap bmpDraw = this.RenderBitmapInternal(false);
		this.WriteBitmap (bmpDraw, stream, format);
	}
	/// <summary>
	/// Encodes into stream and swallows every exception. For non-GIF output the bitmap is first
	/// copied to the ColorDepth pixel format along with its property items, while GIF keeps the
	/// original and is quantized instead. Only Bmp, Gif, Jpeg and Png write anything; any other
	/// format leaves the stream empty.
	/// </summary>
	void WriteBitmap(Bitmap bitmap, Stream stream, ImageFormat format)
	{
		try
		{
			Bitmap bmpCopy;
			//convert the it to the proper pixel format depending on color depth
			if (format != ImageFormat.Gif)
			{
				bmpCopy = ImageEffects.CopyToPixelFormat(bitmap, ImageLoader.ToPixelFormat(this.GetColorDepth()));
				PropertyItem[] _pis = ImageEffects.GetPropertyItemsSafe(bitmap);
				if (_pis != null)
				{
					ImageEffects.CopyPropertyItems(bmpCopy, _pis);
				}
			}
			else
			{
				bmpCopy = bitmap;
			}

			if (format == ImageFormat.Bmp)
			{
				bmpCopy.Save(stream, format);
				bmpCopy.Dispose();
			}

			if (format == ImageFormat.Gif)
			{
				Bitmap bmpTemplate = ImageLoader.Quantize8Bit(bmpCopy);
				bmpCopy.Dispose();
				//if the background is transparent
				if (
					(this.GetCanvas().Fill.Type == FillType.Solid && this.GetCanvas().Fill.BackgroundColor == Color.Transparent) ||
					(this.GetFill().Type == FillType.Solid && this.GetFill().BackgroundColor == Color.Transparent)
					)
				{
					bmpTemplate = ImageLoader.MakeTransparentIndexed(bmpTemplate, Color.Transparent);
				}
				bmpTemplate.Save(stream, format);
				bmpTemplate.Dispose();
			}

			if (format == ImageFormat.Jpeg)
			{
				try
				{
					bmpCopy.Save(stream, ImageLoader.FindEncoderByMime(AppSettingKeys.ou), ImageLoader.CreateQualityParams(this.GetQuality()));
					bmpCopy.Dispose();	
				}
				catch
				{
					// Runs when the encoder throws: the image is redrawn onto a fresh bitmap of
					// the same size and pixel format and saved again.
					Bitmap bmp = new Bitmap(bmpCopy.Width, bmpCopy.Height, bmpCopy.PixelFormat);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						ImageEffects.DrawOnGraphics(bmpCopy, g);
					}
					bmp.Save(stream, ImageLoader.FindEncoderByMime(AppSettingKeys.ou), ImageLoader.CreateQualityParams(this.GetQuality()));
					bmp.Dispose();
					
					bmpCopy.Dispose();
				}
			}
			if (format == ImageFormat.Png)
			{
				try
				{
					bmpCopy.Save(stream, format);
					bmpCopy.Dispose();
				}
				catch
				{
					Bitmap bmp = new Bitmap(bmpCopy.Width, bmpCopy.Height, bmpCopy.PixelFormat);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						ImageEffects.DrawOnGraphics(bmpCopy, g);
					}
					bmp.Save(stream, format);
					bmp.Dispose();

					bmpCopy.Dispose();
				}
			}

		}
		catch { }
	}

	/// <summary>
	/// Encodes in the current Format into memory and returns a copy of the bytes. An empty array
	/// means WriteBitmap failed without reporting it.
	/// </summary>
	byte[] 	RenderBytesCore()
	{
			MemoryStream m = new MemoryStream();

			this.WriteImageDefault(m);

			byte[] buffer = m.ToArray();
			m.Close();

			return buffer;
	}

	void SaveImage(string path)
	{
		this.SaveImage(path, ImageLoader.ToImageFormat (this.GetFormat()));
	}
	void SaveImage(string path, ImageFormat format)
	{
		// Renders without placeholders and hands the bitmap to SaveBitmap, which disposes it.
		Bitmap bmpDraw = this.RenderBitmapInternal(false);
		this.SaveBitmap (bmpDraw, path, format);
	}
	/// <summary>
	/// Works like WriteBitmap but saves to a path. Monochrome images skip the color-depth copy.
	/// </summary>
	void SaveBitmap(Bitmap bitmap, string path, ImageFormat format)
	{
		try
		{
			Bitmap bmpCopy;
			//convert the it to the proper pixel format depending on color depth
			if (!(format == ImageFormat.Gif || this.IsMonochrome()))
			{
				bmpCopy = ImageEffects.CopyToPixelFormat(bitmap, ImageLoader.ToPixelFormat(this.GetColorDepth()));
				PropertyItem[] _pis = ImageEffects.GetPropertyItemsSafe(bitmap);
				if (_pis != null)
				{
					ImageEffects.CopyPropertyItems(bmpCopy, _pis);
				}
			}
			else
			{
				bmpCopy = bitmap;
			}

			if (format == ImageFormat.Bmp)
			{
				bmpCopy.Save(path, format);
				bmpCopy.Dispose();
			}

			if (format == ImageFormat.Gif)
			{
				// Monochrome output is saved without palette reduction or the transparency step.
				if (this.IsMonochrome())
				{
					bmpCopy.Save(path, format);
					bmpCopy.Dispose();
				}
				else
				{
					Bitmap bmpTemplate = ImageLoader.Quantize8Bit(bmpCopy);
					bmpCopy.Dispose();
					//if the background is transparent
					if (
						(this.GetCanvas().Fill.Type == FillType.Solid && this.GetCanvas().Fill.BackgroundColor == Color.Transparent) ||
						(this.GetFill().Type == FillType.Solid && this.GetFill().BackgroundColor == Color.Transparent)
						)
					{
						bmpTemplate = ImageLoader.MakeTransparentIndexed(bmpTemplate, Color.Transparent);
					}
					bmpTemplate.Save(path, format);
					bmpTemplate.Dispose();
				}
			}

			if (format == ImageFormat.Jpeg)
			{
				try
				{
					bmpCopy.Save(path, ImageLoader.FindEncoderByMime(AppSettingKeys.ou), ImageLoader.CreateQualityParams(this.GetQuality()));
					bmpCopy.Dispose();
				}
				catch
				{
					Bitmap bmp = new Bitmap(bmpCopy.Width, bmpCopy.Height, bmpCopy.PixelFormat);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						ImageEffects.DrawOnGraphics(bmpCopy, g);
					}
					bmp.Save(path, ImageLoader.FindEncoderByMime(AppSettingKeys.ou), ImageLoader.CreateQualityParams(this.GetQuality()));
					bmp.Dispose();

					bmpCopy.Dispose();
				}
			}
			if (format == ImageFormat.Png)
			{
				try
				{
					bmpCopy.Save(path, format);
					bmpCopy.Dispose();
				}
				catch
				{
					Bitmap bmp = new Bitmap(bmpCopy.Width, bmpCopy.Height, bmpCopy.PixelFormat);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						ImageEffects.DrawOnGraphics(bmpCopy, g);
					}
					bmp.Save(path, format);
					bmp.Dispose();

					bmpCopy.Dispose();
				}
			}

		}
		catch { }
	}

	/// <summary>
	/// One flag drives both the placeholder and key-check behaviour and the checkerboard
	/// background. Every public render path passes false.
	/// </summary>
	public Bitmap RenderBitmapInternal(bool e)
	{
		return this.RenderWithOptions (e, e);
	}
	public Bitmap RenderWithOptions (bool e, bool o)
	{
		return this.RenderComposite (e, o, false);
	}
	/// <summary>
	/// e draws hidden elements, uses 100x100 blank placeholders for elements that render nothing,
	/// and skips the key check. o draws a checkerboard under the canvas fill. x draws an icon on
	/// the canvas when there are no elements.
	/// </summary>
	public Bitmap RenderComposite (bool e, bool o, bool x)
	{
		ElementCollection col = this.GetElements();
		int colCount = col.Count;

		Bitmap bmpResult = null;
		PropertyItem[] _pis = null;

		// Canvas Width and Height are in canvas units and are converted to pixels only when
		// AutoSize is off.
		bool centerElements = this.GetCanvas().CenterElements;
		int width = this.GetCanvas().Width;
		int height = this.GetCanvas().Height;

		if (colCount > 0)
		{
			Bitmap[] arrBmps = new Bitmap[this.GetElements().Count];

			int minX = 0;
			int minY = 0;
			int x_tmp = 0;
			int y_tmp = 0;
			Rectangle rect = Rectangle.Empty;

			bool isFirstTime = true;

			int maxLocalW = 0;
			int maxLocalH = 0;
			bool autoSize = this.GetCanvas().AutoSize;

			for (int i = 0; i < colCount; i++)
			{
				Element el = col[i];
				// Hidden elements are skipped unless e is true. Their slots stay null and are
				// never drawn.
				if (el.Visible || (!el.Visible && e != false))
				{
					//set element dpi
					el.Dpi = this.dpi;

					//disable use source image dpi
					if (el is ImageElement)
					{
						((ImageElement)el).UseSourceDpi = false;
					}

					//create element bitmap
					Bitmap elBmp = GetElementImage(el);
					// A null bitmap is replaced only when e is true; otherwise the element is
					// skipped.
					if (elBmp == null)
					{
						if (e)
						{
							elBmp = ImageLoader.CreateBlankBitmap(100, 100);
						}

					}

					if (elBmp != null)
					{
						//keep the source metadata if requested
						if (el is ImageElement && ((ImageElement)el).PreserveMetaData && _pis == null)
						{
							// Only the first ImageElement with PreserveMetaData supplies property
							// items, which are copied onto the final image.
							_pis = ImageEffects.GetPropertyItemsSafe(elBmp);
						}

						//apply element actions
						Bitmap elBmpCopy = ApplyElementActions(el, elBmp, this.dpi);
						// The action result is a separate bitmap, so the element's own bitmap is
						// disposed here.
						elBmp.Dispose();

						if (autoSize)
						{
							if (centerElements)
							{
								
								// Tracks the largest width and the largest height separately. For
								// example, elements of 50x80 and 120x30 give a 120x80 canvas.
								if (isFirstTime)
								{
									maxLocalW = elBmpCopy.Width;
									maxLocalH = elBmpCopy.Height;
									isFirstTime = false;
								}
								else
								{
									if (maxLocalW < elBmpCopy.Width)
									{
										maxLocalW = elBmpCopy.Width;
									}
									if (maxLocalH < elBmpCopy.Height)
									{
										maxLocalH = elBmpCopy.Height;
									}
								}
							}
							else
							{
								if (el is CalloutShapeElement)
								{
									x_tmp = (int) ((CalloutShapeElement)el).calloutBounds.X;
									y_tmp = (int) ((CalloutShapeElement)el).calloutBounds.Y;
								}
								else if (el is PathShapeElement)
								{
									x_tmp = (int) ImageLoader.DpiScale (((PathShapeElement)el).mPathF.X, this.dpi);
									y_tmp = (int) ImageLoader.DpiScale (((PathShapeElement)el).mPathF.Y, this.dpi);
								}
								else
								{
									x_tmp = ImageLoader.DpiToPixels (el.X, this.dpi);
									y_tmp = ImageLoader.DpiToPixels (el.Y, this.dpi);
								}

								// The first rectangle starts the union instead of Rectangle.Empty,
								// because a union with Rectangle.Empty would pull the origin (0,0)
								// into the bounds.
								if (isFirstTime)
								{
									rect = new Rectangle(x_tmp, y_tmp, elBmpCopy.Width, elBmpCopy.Height);
									isFirstTime = false;
								}
								else
								{
									// For example, with pixel positions, A at (10,20) sized 50x30
									// and B at (40,0) sized 20x20 give a union of (10,0,50,50).
									rect = Rectangle.Union(rect, new Rectangle(x_tmp, y_tmp, elBmpCopy.Width, elBmpCopy.Height));
								}
							}
						}

						arrBmps[i] = elBmpCopy;
					}
					else
					{
						arrBmps[i] = null;
					}//elBmp!=null
				}
				else
				{
					arrBmps[i] = null;
				}//if element visible and it should be drawn
			}

			if (autoSize)
			{
				if (centerElements)
				{
					width = maxLocalW;
					height = maxLocalH;
				}
				else
				{
					// The canvas shrinks to the bounding box; in the example, width 50, height 50,
					// minX 10 and minY 0. If nothing was drawn, the box stays empty and
					// CreateCanvasBitmap raises it to 1x1.
					width = rect.Width;
					minX = rect.X;
					height = rect.Height;
					minY = rect.Y;
				}

				for (int i = 0; i < arrBmps.Length; i++)
				{
					if (arrBmps[i] != null)
					{
						Element el = col[i];
						// Positions shift by the box origin. In the example, A's offset becomes
						// (0,20) and B's becomes (30,0).
						if (false == centerElements)
						{
							if (el is CalloutShapeElement)
							{
								el.offsetX = (int) ((CalloutShapeElement)el).calloutBounds.X - minX;
								el.offsetY = (int) ((CalloutShapeElement)el).calloutBounds.Y - minY;
							}
							else if (el is PathShapeElement)
							{
								el.offsetX = (int) ImageLoader.DpiScale (((PathShapeElement)el).mPathF.X, this.dpi) - minX;
								el.offsetY = (int) ImageLoader.DpiScale (((PathShapeElement)el).mPathF.Y, this.dpi) - minY;
							}
							else
							{
								el.offsetX = ImageLoader.DpiToPixels (el.X, this.dpi) - minX;
								el.offsetY = ImageLoader.DpiToPixels (el.Y, this.dpi) - minY;
							}
						}
						else
						{
							// Centers the element in the autosized canvas. Integer division
							// truncates, so (120 - 50) / 2 gives 35.
							el.offsetX = (width - arrBmps[i].Width) / 2;
							el.offsetY = (height - arrBmps[i].Height) / 2;
						}
					}
				}
			}
			else
			{
				if (centerElements)
				{
					for (int i = 0; i < arrBmps.Length; i++)
					{
						if (arrBmps[i] != null)
						{
							Element el = col[i];
							// The canvas size is in canvas units here, so it is converted to
							// pixels before centering.
							el.offsetX = (ImageLoader.DpiToPixels (width, this.dpi) - arrBmps[i].Width) / 2;
							el.offsetY = (ImageLoader.DpiToPixels (height, this.dpi) - arrBmps[i].Height) / 2;
						}
					}
				}
			}


			//combine all the bitmaps in one
			bmpResult = this.CreateCanvasBitmap(width, height, o);
			// Elements are drawn in collection order, so later elements paint over earlier ones.
			for (int i = 0; i < this.GetElements().Count; i++)
			{
				if (arrBmps[i] != null)
				{
					this.DrawElement(bmpResult, this.GetElements()[i], arrBmps[i]);
					arrBmps[i].Dispose();
				}
			}
				

		}
		else
		{
			// With no elements, the result is the bare canvas, and x adds ImageLoader.DrawIcon.
			bmpResult = this.CreateCanvasBitmap(width, height, o);
			if (x)
			{
				Graphics g = Graphics.FromImage(bmpResult);
				ImageLoader.DrawIcon(g, 32, 32);
				g.Dispose();
			}
		}//end colCount>0

		Bitmap bmpShadow;
		// Renderer-wide actions work on a copy of the composite. Without actions a clone is made
		// instead, so bmpResult can be disposed in both cases.
		if (this.GetActions().Count > 0)
		{
			bmpShadow = this.ApplyActions(bmpResult);
		}
		else
		{
			bmpShadow = ImageEffects.CloneBitmap(bmpResult);
		}

		bmpResult.Dispose();

		bmpShadow.SetResolution((float) this.dpi, (float) this.dpi);

		int widthBmpCombined = bmpShadow.Width;
		int heightBmpCombined = bmpShadow.Height;

		//create the final image
		Bitmap bmpCanvasTemp = new Bitmap(widthBmpCombined, heightBmpCombined, bmpShadow.PixelFormat);
		// The final bitmap keeps the composite's size and pixel format.
		bmpCanvasTemp.SetResolution((float) this.dpi, (float) this.dpi);
		Graphics gTemp = Graphics.FromImage(bmpCanvasTemp);

		//canvas background
		if (this.GetActions().Count > 0)
		{
			// With actions, the renderer's Fill paints under the processed image. Without actions,
			// the background stays transparent and only the canvas fill inside the composite
			// shows.
			Rectangle rectBackgrCanvas = new Rectangle(0, 0, widthBmpCombined, heightBmpCombined);
			Brush brushCanvas = this.GetFill().CreateBrush (rectBackgrCanvas);

			gTemp.FillRectangle(brushCanvas, rectBackgrCanvas);
			brushCanvas.Dispose();
		}
		else
		{
			gTemp.Clear(Color.Transparent);
		}

		//combined image
		Bitmap bmpWatermarked = Watermark(bmpShadow, 
			ImageDraw.LicenseOwnerCopy,
			ImageDraw.LicenseKeyCopy,
			e);

		// Watermark always returns a new bitmap, which is disposed after drawing.
		ImageEffects.DrawOnGraphics(bmpWatermarked, gTemp);
		bmpWatermarked.Dispose();

		gTemp.Dispose();

		bmpShadow.Dispose();

		// Both size properties are derived from the final pixel size at 96 per inch; for example,
		// a 300-pixel side at 192 dpi gives 150. Both setters can raise change events.
		this.SetHeight(Unit.Pixel ((96 * bmpCanvasTemp.Width) / this.dpi));
		this.SetWidth(Unit.Pixel ((96 * bmpCanvasTemp.Height) / this.dpi));

		// Metadata is copied after all drawing, so the actions cannot drop it.
		if (_pis != null)
		{
			ImageEffects.CopyPropertyItems(bmpCanvasTemp, _pis);
		}

		//convert to monochrome
		if (this.IsMonochrome())
		{
			// Applies the monochrome settings in place. ToBlackAndWhite then produces the returned
			// bitmap, and the using block disposes the intermediate one.
			ImageEffects.ApplyMonochrome(bmpCanvasTemp, this.GetMonochromeSettings());
			using (Bitmap tempmp= bmpCanvasTemp)
			{
				return ImageLoader.ToBlackAndWhite(bmpCanvasTemp);
			}
		}
		else
		{
			return bmpCanvasTemp;
		}
	}

	/// <summary>
	/// width and height are pixels when the canvas autosizes and canvas units otherwise. A zero size is
	/// raised to 1 because a Bitmap cannot be 0 pixels wide or high.
	/// </summary>
	Bitmap CreateCanvasBitmap(int width, int height, bool drawCheckerboard)
	{
		int w = width;
		int h = height;
		if (!this.GetCanvas().AutoSize)
		{
			w = ImageLoader.DpiToPixels (width, this.dpi);
			h = ImageLoader.DpiToPixels (height, this.dpi);
		}

		if (w == 0)
		{
			w = 1;
		}

		if (h == 0)
		{
			h = 1;
		}

		Bitmap bmpCanvas =
			new Bitmap(w, h, PixelFormat.Format32bppArgb);
		bmpCanvas.SetResolution((float) this.dpi, (float) this.dpi);

		Graphics g = Graphics.FromImage(bmpCanvas);

		if (drawCheckerboard)
		{
			ImageLoader.DrawCheckerboard(g, 8, w, h, Color.FromArgb(223, 223, 223), Color.White);
		}
		else
		{
			g.Clear(Color.Transparent);
		}

		//canvas background
		Rectangle rectBackgr = new Rectangle(0, 0, w, h);
		Brush brushCanvas = this.GetCanvas().Fill.CreateBrush (rectBackgr);

		g.FillRectangle(brushCanvas, rectBackgr);
		brushCanvas.Dispose();

		g.Dispose();

		return bmpCanvas;
	}

	/// <summary>
	/// Elements must implement IBitmapRenderer; any other element throws ArgumentException. The
	/// returned bitmap belongs to the caller.
	/// </summary>
	internal static Bitmap GetElementImage(Element element)
	{
		IBitmapRenderer iel = element as IBitmapRenderer;
		if (iel == null)
		{
			throw new ArgumentException(ResourceStrings.GetString(-684606572), ResourceStrings.GetString(-684617458));
		}

		return iel.GetBitmap ();
	}

	/// <summary>
	/// The source is copied first, so the actions never change the caller's bitmap. Each action
	/// returns the bitmap that the next action receives, and each action's Dpi is set to dpi.
	/// </summary>
	internal static Bitmap ApplyElementActions(Element element, Bitmap source, int dpi)
	{
		Bitmap bmpResult = new Bitmap (source.Width, source.Height, source.PixelFormat);
		bmpResult.SetResolution (dpi, dpi);
		using (Graphics g = Graphics.FromImage (bmpResult))
		{
			g.DrawImage (source, new Rectangle (0, 0, bmpResult.Width, bmpResult.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
		}

		foreach (Action a in element.Actions)
		{
			a.Dpi = dpi;
			bmpResult = a.ApplyEffect(bmpResult);
		}

		return bmpResult;
	}

	/// <summary>
	/// Works like ApplyElementActions but runs the renderer's own Actions. At the end the
	/// resolution is set back to the source's, so the dpi used by the actions does not change the
	/// reported resolution.
	/// </summary>
	internal Bitmap ApplyActions(Bitmap source)
	{
		Bitmap bmpResult = new Bitmap(source.Width, source.Height, source.PixelFormat);
		bmpResult.SetResolution((float) this.dpi, (float) this.dpi);
		using (Graphics g = Graphics.FromImage(bmpResult))
		{
			g.DrawImage(source, new Rectangle(0, 0, bmpResult.Width, bmpResult.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
		}

		foreach (Action a in this.GetActions())
		{
			a.Dpi = this.dpi;
			bmpResult = a.ApplyEffect(bmpResult);
		}

		bmpResult.SetResolution (source.HorizontalResolution, source.VerticalResolution);

		return bmpResult;
	}

	void DrawElement(Bitmap canvas, Element element, Bitmap elementBitmap)
	{
		Graphics gOri = Graphics.FromImage(canvas);
		int x_tmp;
		int y_tmp;

		// Stored offsets (offsetX/offsetY) are used whenever the canvas autosizes or centers, because only
		// then did RenderComposite compute them. Otherwise positions come straight from the
		// element.
		if (!this.GetCanvas().AutoSize && !this.GetCanvas().CenterElements)
		{
			x_tmp = ImageLoader.DpiToPixels (element.X, this.dpi);
			y_tmp = ImageLoader.DpiToPixels (element.Y, this.dpi);
		}
		else
		{
			x_tmp = element.offsetX;
			y_tmp = element.offsetY;
		}

		// Without autosize or centering, callouts take their position from calloutBounds and path
		// shapes from their scaled path origin, instead of X and Y.
		if (element is CalloutShapeElement && !this.GetCanvas().CenterElements && !this.GetCanvas().AutoSize)
		{
			x_tmp = (int) ((CalloutShapeElement)element).calloutBounds.X;
			y_tmp = (int) ((CalloutShapeElement)element).calloutBounds.Y;
		}

		if (element is PathShapeElement && !this.GetCanvas().CenterElements && !this.GetCanvas().AutoSize)
		{
			x_tmp = (int) ImageLoader.DpiScale (((PathShapeElement)element).mPathF.X, this.dpi);
			y_tmp = (int) ImageLoader.DpiScale (((PathShapeElement)element).mPathF.Y, this.dpi);
		}

		// Draws at the element bitmap's own pixel size, without scaling.
		gOri.DrawImage(elementBitmap, new Rectangle(x_tmp, y_tmp, elementBitmap.Width, elementBitmap.Height), 0, 0, elementBitmap.Width, elementBitmap.Height, GraphicsUnit.Pixel);
		gOri.Dispose();
	}

	/// <summary>
	/// Always runs the key check, because it passes false.
	/// </summary>
	internal static Bitmap ApplyWatermark(Bitmap e)
	{
		return Watermark(e, ImageDraw.LicenseOwnerCopy, ImageDraw.LicenseKeyCopy, false);
	}

	/// <summary>
	/// A true y skips the check and returns a plain clone. In every case the caller owns the
	/// returned bitmap and must dispose it.
	/// </summary>
	static Bitmap Watermark(Bitmap e, string o, string x, bool y)
	{
		if (y)
		{
			return ImageEffects.CloneBitmap(e);
		}

		// When the key check fails, a copy of the image gets red text with a white outline from
		// WatermarkSettings, shifted 4 pixels right and 6 pixels down.
		if (KeyValidator.IsKeyInvalid (o, x))
		{
			Bitmap bmpTemp = e.Clone(new Rectangle(0, 0, e.Width, e.Height), e.PixelFormat);
			bmpTemp.SetResolution(e.HorizontalResolution, e.VerticalResolution);

			Graphics g = Graphics.FromImage(bmpTemp);
			g.TranslateTransform(4, 6);
            System.Drawing.Font fnt = new System.Drawing.Font(WatermarkSettings.GetTrialBlackName(), (float) WatermarkSettings.LabelPaddingLarge);
			ImageEffects.DrawOutlinedText(g, WatermarkSettings.GetTrialName(), fnt, Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 255), 4);
			fnt.Dispose();
			g.Dispose();

			return bmpTemp;
		}
		else
		{
			return ImageEffects.CloneBitmap(e);
		}
	}
	
	/// <summary>
	/// Builds the document in a fixed order: declaration, a root with one attribute, the properties
	/// node, the canvas node, then the elements and actions nodes only when they are not empty.
	/// LoadFromXml relies on the properties and canvas being the first two children.
	/// </summary>
	internal XmlDocument ToXml()
	{
		XmlDocument doc = new XmlDocument();
		doc.AppendChild(doc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty));
		XmlElement imageDrawRoot = doc.CreateElement(ResourceStrings.GetString(-684606892));
		imageDrawRoot.SetAttribute(ResourceStrings.GetString(-684606852), ResourceStrings.GetString(-684606966));
		doc.AppendChild(imageDrawRoot);

		//serialize properties
		XmlElement imageProps = doc.CreateElement(ResourceStrings.GetString(-684606972));
		imageProps.SetAttribute(ResourceStrings.GetString(-684612305), this.GetColorDepth().ToString());
		imageProps.SetAttribute(ResourceStrings.GetString(-684612956), this.GetFormat().ToString());
		imageProps.SetAttribute(ResourceStrings.GetString(-684612938), this.GetQuality().ToString());
		imageProps.SetAttribute(ResourceStrings.GetString(-684620304), this.GetDpi().ToString());
		if(this.GetActions().Count>0)
		{
			// Fill is written only when actions exist, matching RenderComposite, which paints this
			// fill only in that case.
			imageProps.SetAttribute(ResourceStrings.GetString(-684610787), this.GetFill().ToString());
		}
		
		imageDrawRoot.AppendChild(imageProps);

		//canvas
		imageDrawRoot.AppendChild(doc.ImportNode(((IXmlHolder) this.GetCanvas()).GetXml(), true));

		//elements
		IXmlHolder el = null;
		if (this.GetElements().Count > 0)
		{
			XmlElement elements = doc.CreateElement(ResourceStrings.GetString(-684606930));
			imageDrawRoot.AppendChild(elements);
			// Each element writes its own node through IXmlHolder. Collection order, which is also
			// draw order, is kept.
			for (int i = 0; i < this.GetElements().Count; i++)
			{
				el = this.GetElements()[i];
				elements.AppendChild(doc.ImportNode(el.GetXml(), true));
			}
		}
		
		//actions
		if (this.GetActions().Count > 0)
		{
			XmlElement allActions = doc.CreateElement(ResourceStrings.GetString(-684620718));
			imageDrawRoot.AppendChild(allActions);
			for (int i = 0; i < this.GetActions().Count; i++)
			{
				el = this.GetActions()[i];
				allActions.AppendChild(doc.ImportNode(el.GetXml(), true));
			}
		}

		return doc;
	}

	/// <summary>
	/// Reads XML in the form ToXml writes. Elements and actions are appended to the current
	/// collections rather than replacing them, so loading twice, or into a filled renderer,
	/// duplicates entries.
	/// </summary>
	internal void LoadFromXml(string xml)
	{
		try
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver stops the document from fetching external entities or DTDs.
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			if (doc.DocumentElement.Name == ResourceStrings.GetString(-684606892) && doc.DocumentElement.HasChildNodes == true)
			{
				//deserialize properties
				XmlNode propsNode = doc.DocumentElement.ChildNodes[0];
				if (propsNode.Name == ResourceStrings.GetString(-684606972))
				{
					// Quality, ColorDepth and Format are required here, and a missing one throws;
					// Dpi and Fill are optional.
					this.SetQuality(int.Parse(propsNode.Attributes[ResourceStrings.GetString(-684612938)].Value));
					this.SetColorDepth((ColorDepth)Enum.Parse(typeof(ColorDepth), propsNode.Attributes[ResourceStrings.GetString(-684612305)].Value));
					this.SetFormat((ImageDrawFormat)Enum.Parse(typeof(ImageDrawFormat), propsNode.Attributes[ResourceStrings.GetString(-684612956)].Value));

					if (propsNode.Attributes[ResourceStrings.GetString(-684620304)] != null)
					{
						this.SetDpi(int.Parse(propsNode.Attributes[ResourceStrings.GetString(-684620304)].Value));
					}

					if (propsNode.Attributes[ResourceStrings.GetString(-684610787)] != null)
					{
						this.GetFill().AssignFromString(propsNode.Attributes[ResourceStrings.GetString(-684610787)].Value);
					}
				}

				//canvas
				XmlNode canvasNode = doc.DocumentElement.ChildNodes[1];
				// A second child with a different name leaves the canvas unchanged.
				if (canvasNode.Name == ResourceStrings.GetString(-684619866))
				{
					((IXmlHolder) this.GetCanvas()).SetXml(canvasNode);
				}

				//elements (found by name: ToXml writes the elements and actions nodes only when
				//their collections are not empty)
				if (doc.DocumentElement[ResourceStrings.GetString(-684606930)] != null)
				{
					XmlNode elementsNode = doc.DocumentElement[ResourceStrings.GetString(-684606930)];
					if (elementsNode.HasChildNodes == true)
					{
						Element el = null;

						for (int i = 0; i < elementsNode.ChildNodes.Count; i++)
						{
							// Unknown node names give null and are skipped.
							el = Element.CreateElement(elementsNode.ChildNodes[i].Name);
							if (el != null)
							{
								((IXmlHolder) el).SetXml(elementsNode.ChildNodes[i]);
								this.GetElements().Add(el);
							}
						}
					}
				}


				//actions
				if (doc.DocumentElement[ResourceStrings.GetString(-684620718)] != null)
				{
					XmlNode actionsNode = doc.DocumentElement[ResourceStrings.GetString(-684620718)];
					if (actionsNode.HasChildNodes == true)
					{
						XmlNode actionNode = null;
						Action ap = null;

						for (int i = 0; i < actionsNode.ChildNodes.Count; i++)
						{
							actionNode = actionsNode.ChildNodes[i];
							ap = Action.CreateByName(actionNode.Name);
							if (ap != null)
							{
								((IXmlHolder) ap).SetXml(actionNode);
								this.GetActions().Add(ap);
							}
						}
					}
				}

			}
			else
			{
				// A wrong root name, or a root without children, throws. Every exception is passed
				// on to the caller.
				throw new Exception(ResourceStrings.GetString(-684606915));
			}
		}
		catch (Exception err)
		{
			throw err;
		}
	}

	#endregion

}
