/*
 * Implements an ASP.NET image button whose picture is composed at run time by an ImageDrawRenderer
 * held in the engine field, rather than loaded from a fixed ImageUrl. Most settings follow one
 * pattern: the setter stores the value in ViewState and pushes it into the engine, and after a
 * postback LoadMyTracking pushes the restored values in again. Canvas, Background, Elements and
 * Actions live in the engine and are persisted separately, through change-tracking strings and a
 * Triplet of collection states. During the page cycle the control hooks its parent's Init and
 * PreRender, and at render time it lets the engine write the image attributes. The same class also
 * serves as a non-reusable IHttpHandler that passes requests to ImageRequestProcessor.RenderImage.
 */
using System;
using System.Web;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Xml.XPath;

namespace Neodynamic.WebControls.ImageDraw{
	[
	DefaultProperty("Elements"),
	ToolboxData("<{0}:ImageDrawButton runat=server></{0}:ImageDrawButton>")
	]
	public class ImageDrawButton : ImageButton, IImageDrawHost, IHttpHandler
	{
		/// <summary>
		/// Owns the canvas, background, elements, actions and output settings; every image-related
		/// property and output method delegates to it.
		/// </summary>
		private ImageDrawRenderer engine;

		public ImageDrawButton(): base()
		{
			// The renderer is given this control as its host, so it can call back through the
			// IImageDrawHost members at the end of the class.
			engine = new ImageDrawRenderer(this);		
		
			engine.AddHeightChanged(new EventHandler(OnImageWidthChanged));
			engine.AddWidthChanged(new EventHandler(OnImageHeightChanged));
			engine.AddTextChanged(new EventHandler(OnImageImageUrlChanged));		

		}

		[		
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false)
		]
		public override string ImageUrl 
		{ 
			get { return base.ImageUrl; }
			set {base.ImageUrl = value;} 
		}

		[		
		Category("Appearance"),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("The canvas is the surface that represents the output image to be generated."),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Canvas Canvas
		{
			// Returns the engine's canvas, so edits to it change the output directly; its state is
			// persisted as a string by TrackViewState and SaveViewState, not by a setter.
			get {return engine.GetCanvas();} 
		}

		[		
		Category("Appearance"),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("The Elements collection that will be used to compose the output image."),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ElementCollection Elements
		{
			get
			{
				// BeginTracking is called on every access while view state is tracked, so elements
				// added after TrackViewState are also recorded for SaveTrackedState.
				if (this.IsTrackingViewState)
				{
					engine.GetElements().BeginTracking();
				}
				return engine.GetElements();
			}
		} 

		[		
		Category("Appearance"),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("The actions objects to applied on this ImageDrawButton object."),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ActionCollection Actions
		{
			get
			{
				if (this.IsTrackingViewState)
				{
					engine.GetActions().EnableTracking();
				}
				return engine.GetActions();
			} 
		}
		
		[		
		Category("Appearance"),
		NotifyParentProperty(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets the background fill only when applying Actions on the whole output image."),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Fill Background
		{
			get {return engine.GetFill();}
		}


		[
		Category("Appearance"),
		Bindable(true),
		DefaultValue(ImageDrawFormat.Png),
		Description("Gets or sets the image format to render. MIME possible values: Gif, Jpeg, Bmp, and Png.")
		]
		public ImageDrawFormat ImageFormat
		{
			get
			{
				// A missing key means the value was never set, so the default (Png) is returned;
				// the engine receives the value only when the setter runs or when LoadMyTracking
				// reapplies it.
				object obj = this.ViewState["ImageFormat"];
				if (obj == null)
					return ImageDrawFormat.Png;
				else
					return (ImageDrawFormat)obj;
			}
			set
			{
				this.ViewState["ImageFormat"] = value;
				engine.SetFormat(value);
			}
		}

		[
		Category("JPEG Settings"),
		Bindable(true),
		DefaultValue(80),
		Description("Gets or sets the JPEG Compression Level that must be applied when the output image format is JPEG. Possible values: integer number between 0 and 100. A quality level of 0 corresponds to the greatest compression, and a quality level of 100 corresponds to the least compression.")
		]
		public Int32 JpegCompressionLevel
		{
			get
			{
				object obj = this.ViewState["JpegCompressionLevel"];
				if (obj == null)
					return 80;
				else
					return (Int32)obj;
			}
			set
			{
				// Bounds are inclusive: 0 and 100 are accepted, while -1 or 101 throw before
				// anything is stored, so neither ViewState nor the engine ever holds an
				// out-of-range quality.
				if (value < 0 || value > 100)
					throw new ArgumentOutOfRangeException("JpegCompressionLevel","The JpegCompressionLevel value must be between 0 and 100.");
				
				this.ViewState["JpegCompressionLevel"] = value;
				engine.SetQuality(value);
			}
		}

		[
		Category("Appearance"),
		Bindable(true),
		DefaultValue(ColorDepth.Format32bppAlpha),
		Description("Gets or sets the pixel format (a.k.a. color depth) that defines the number of bits within each pixel (a.k.a. bpp). If the output image format is GIF, then the Color Depth value will be ignored because GIF images are always saved using an 8 bits-per-pixel.")
		] 
		public ColorDepth ColorDepth
		{
			get
			{
				object obj = this.ViewState["ColorDepth"];
				if (obj == null)
					return ColorDepth.Format32bppAlpha;
				else
					return (ColorDepth)obj;
			}
			set
			{
				this.ViewState["ColorDepth"] = value;
				engine.SetColorDepth(value);
			}
		}

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(RenderingMethod.Default),
		Description("Gets or sets the rendering method to use.")
		]
		public RenderingMethod RenderingMethod
		{
			get
			{
				object obj = this.ViewState["RenderingMethod"];
				if (obj == null)
					return RenderingMethod.Default;
				else
					return (RenderingMethod)obj;

			}
			set
			{ 
				this.ViewState["RenderingMethod"] = value;
				engine.SetRenderingMethod(value);
			}
		}
		
		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(CachingMethod.None),
		Description("Gets or sets the caching method to use.")
		]
		public CachingMethod CachingMethod
		{
			get
			{
				object obj = this.ViewState["CachingMethod"];
				if (obj == null)
					return CachingMethod.None;
				else
					return (CachingMethod)obj;
			}
			set
			{ 
				this.ViewState["CachingMethod"] = value;
				engine.SetCachingMethod(value);
			}
		}

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(""),
		Description("Gets or sets the HTTP Handler's name to use when generating the output image source attribute. Note: This property is used if RenderingMethod property is HttpHandler only.")
		]
		public string HttpHandlerName
		{
			get
			{
				object obj = this.ViewState["HttpHandlerName"];
				if (obj == null)
					return string.Empty;
				else
					return (string)obj;
			}
			set
			{ 
				this.ViewState["HttpHandlerName"] = value;
				// The handler name is forwarded to the engine through SetFileName; it is persisted
				// in ViewState like the other settings.
				engine.SetFileName(value);
			}
		}

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(""),
		Description("Gets or sets the image name to use when generating the output image source attribute.")
		]
		public string OutputImageName
		{
			get
			{
				object obj = this.ViewState["OutputImageName"];
				if (obj == null)
					return string.Empty;
				else
					return (string)obj;
			}
			set
			{ 
				this.ViewState["OutputImageName"] = value;
				// The output image name is forwarded as the engine's cache key.
				engine.SetCacheKey(value);
			}
		}

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(typeof(System.DateTime), "0"),
		Description("Gets or sets the time at which the output image expires and is removed from the server cache.")
		]
		public System.DateTime CacheExpiresAtDateTime
		{
			get
			{
				object obj = this.ViewState["CacheExpiresAtDateTime"];
				// When unset, DateTime.MinValue is returned; it matches the designer default
				// declared as "0".
				if (obj == null)
					return System.DateTime.MinValue;
				else
					return (System.DateTime)obj;
			}
			set
			{ 
				this.ViewState["CacheExpiresAtDateTime"] = value;
				engine.SetAbsoluteExpiration(value);
			}
		}		

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(3600),
		Description("Gets or sets the number of seconds that the server can cache the output image.")
		]
		public Int32 CacheExpiresInSeconds
		{
			get
			{
				object obj = this.ViewState["CacheExpiresInSeconds"];
				if (obj == null)
					return 3600;
				else
					return (Int32)obj;
			}
			set
			{
				// Only negative values are rejected, so 0 is allowed; the default of 3600 seconds
				// equals one hour.
				if (value < 0)
					throw new ArgumentOutOfRangeException("CacheExpiresInSeconds");
				
				this.ViewState["CacheExpiresInSeconds"] = value;
				engine.SetExpirationSeconds(value);
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Web.UI.WebControls.Unit Height 
		{ 
			get { return base.Height; }
			set 
			{ 
				// The value is assigned to the base control before the unit check, so a non-pixel
				// unit raises the exception only after that assignment.
				base.Height = value;
				
				if (value.Type != UnitType.Pixel)
					throw new ArgumentException(StringTable.GetString(-684612529));

				// The (int) cast drops any fractional part, so a parsed value of 120.7px sets the
				// canvas height to 120.
				this.Canvas.Height = (int)value.Value;
			} 
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Web.UI.WebControls.Unit Width 
		{ 
			get { return base.Width; }
			set 
			{ 
				base.Width = value;

				if (value.Type != UnitType.Pixel)
					throw new ArgumentException(StringTable.GetString(-684612529));

				// Same rule as Height: only pixel units reach the canvas, truncated to whole
				// pixels.
				this.Canvas.Width = (int)value.Value;
			} 
		}

		[
		Category("Caching And Rendering"),
		Bindable(true),
		DefaultValue(true),
		Description("Gets or sets whether absolute full URL must be used when rendering the source attribute of the image tag.")
		]
		public Boolean UseAbsoluteUrl
		{
			get
			{
				object obj = this.ViewState["UseAbsoluteUrl"];
				if (obj == null)
					return true;
				else
					return (Boolean)obj;
			}
			set
			{ 
				this.ViewState["UseAbsoluteUrl"] = value;
				// Forwarded as the engine's app-root prefix flag; the default true is reapplied on
				// postback by LoadMyTracking.
				engine.SetUseAppRootPrefix(value);
			}
		}

		[
		Category("Behavior"),
		Bindable(true),
		DefaultValue(true),
		Description("Gets or sets whether a technique to support PNG images with alpha channel transparency is applied on the output image; only if the client browser is Internet Explorer 5.5 or 6 under Win32 platform.")
		]
		public Boolean EnablePngHack
		{
			get
			{
				object obj = this.ViewState["EnablePngHack"];
				if (obj == null)
					return true;
				else
					return (Boolean)obj;
			}
			set
			{ 
				this.ViewState["EnablePngHack"] = value;
				// Forwarded to the engine as its embed-as-style setting.
				engine.SetEmbedAsStyle(value);
			}
		}

                [
				Category("Data"),
		Bindable(false),
		DefaultValue(null),
		Obsolete("BoundImageBinary property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
		Browsable(false),
		Description("Gets or sets a bound image in binary format")
		]
                public Byte[] BoundImageBinary
                {
                        // These obsolete binding properties bypass ViewState and go straight to
                        // the engine, so LoadMyTracking does not restore them after a postback.
                        get { return engine.GetBinaryData(); }
                        set { engine.SetBinaryData(value); }
                }

				[
				Category("Data"),
                Bindable(false),
                DefaultValue(""),
				Obsolete("BoundImageUrl property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
				Browsable(false),
                Description("Gets or sets a bound image URL or physical path")
                ]
                public String BoundImageUrl
                {
                        get { return engine.GetSourceFile();}
                        set {engine.SetSourceFile(value);}
                }

				[
				Category("Data"),
				Bindable(false),
				DefaultValue(""),
				Browsable(false),
				Obsolete("BoundImageBase64 property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
				Description("Gets or sets a bound image in Base64 string format")
				]
                public String BoundImageBase64
                {
                        get { return engine.GetSourceBase64(); }
                        set { engine.SetSourceBase64(value); }
                }

				[
				Category("Data"),
				Bindable(false),
				DefaultValue(0),
				Browsable(false),
				Obsolete("BoundImageBinaryOffset property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
				Description("Gets or sets an offset value that will be applied to the bound image in binary format")
				]
		public Int32 BoundImageBinaryOffset
		{
			get { return engine.GetBinaryOffset(); }
			set 
			{
				// A negative offset throws before reaching the engine; zero is the smallest
				// accepted value.
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("BoundImageBinaryOffset property cannot be negative value.");
				engine.SetBinaryOffset(value); 
			}
		}

				[
				Category("Data"),
				Bindable(false),
				Browsable(false),
				DefaultValue(0),
				Obsolete("BoundImageIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
				Description("Gets or sets the 0-based index of the ImageElement object -within the Elements collection- on which the data will be bound.")
				]
		public Int32 BoundImageIndex 
		{
			get { return engine.GetImageElementIndex(); }
			set 
			{
				// Index is 0-based into the Elements collection; only negatives are rejected here,
				// and no upper bound is checked in this setter.
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("BoundImageIndex property value cannot be negative.");
				engine.SetImageElementIndex(value);
			}
		}

				[
				Category("Data"),
				Bindable(false),
				Browsable(false),
				DefaultValue(0),
				Obsolete("BoundTextIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
				Description("Gets or sets the 0-based index of the TextElement object -within the Elements collection- on which the data will be bound.")
				]
		public Int32 BoundTextIndex
		{
			get { return engine.GetTextElementIndex();}
			set 
			{
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("BoundTextIndex property cannot be negative value.");
				engine.SetTextElementIndex(value); 
			}
		}

		[
		Category("Data"),
		Bindable(false),
		Browsable(false),
		DefaultValue(""),
		Obsolete("BoundText property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."),
		Description("Gets or sets a bound text element")
		]
		public String BoundText
		{
			get { return engine.GetElementText(); }
			set { engine.SetElementText(value); }
		}
		
		[
		Category("Appearance"),
		Bindable(true),
		DefaultValue(96),
		Browsable(false),
		Description("Gets or sets the resolution of the output image; in dots per inch (DPI). Default value is 96.")
		]
		public Int32 Dpi
		{
			get
			{
				object obj = this.ViewState["Dpi"];
				if (obj == null)
					return 96;
				else
					return (Int32)obj;
			}
			set
			{
				// Stored and forwarded without range checks; the getter falls back to 96 when
				// unset.
				this.ViewState["Dpi"] = value;
				engine.SetDpi(value);
			}
		}

		[
		Browsable(false)
		]
		public Size OutputImageSize
		{
			// Read-only values taken straight from the engine, with no ViewState storage.
			get { return engine.GetImageSize();}
		}

		[
		Browsable(false)
		]
		public MonochromeSettings MonochromeSettings
		{
			get { return engine.GetMonochromeSettings(); }
		}

		[
		Browsable(false)
		]
		public Boolean Monochrome
		{
			get { return engine.IsMonochrome(); }
			// Monochrome is held only by the engine, so it is not restored from this control's
			// view state on postback.
			set {engine.SetMonochrome(value); }
		} 

		public override System.Web.UI.WebControls.Unit BorderWidth
		{
			get
			{
				// An unset border width is reported as zero pixels instead of an empty Unit, so
				// the getter never returns Unit.Empty.
				if (!base.BorderWidth.IsEmpty)
                                        return base.BorderWidth;
                                else
                                        return System.Web.UI.WebControls.Unit.Pixel(0);

			}
			set
			{
				base.BorderWidth = value;
			}
		}

		protected override void OnDataBinding(System.EventArgs e)
		{
			base.OnDataBinding (e);

			// Runs after the base data binding, so the button's own binding expressions are
			// evaluated before the engine binds data into the elements.
			engine.BindDataToElements(this);
		}

		protected override void TrackViewState()
		{
			// The baseline strings are written before base.TrackViewState, so the StateBag does
			// not mark them dirty; they are persisted only if SaveViewState later finds a changed
			// value.
			this.ViewState["CanvasTrackingString"] = this.Canvas.ToInvariantString();
			this.ViewState["BackgroundTrackingString"] = this.Background.ToInvariantString();

			base.TrackViewState ();
			// Collection tracking starts after the base so that later changes to Elements and
			// Actions are recorded.
			this.Elements.BeginTracking();
			this.Actions.EnableTracking();
		}

		protected override object SaveViewState( )
		{
			string t, ot;
			
			t = this.Canvas.ToInvariantString();
			ot = (string) this.ViewState["CanvasTrackingString"];

			// Rewriting the string only when it differs marks the entry dirty exactly when the
			// canvas changed since tracking began, which keeps an unchanged canvas out of the
			// saved state.
			if (!t.Equals(ot))
			{
				this.ViewState["CanvasTrackingString"] = t;
			}

			t = this.Background.ToInvariantString();
			ot = (string) this.ViewState["BackgroundTrackingString"];

			if (!t.Equals(ot))
			{
				this.ViewState["BackgroundTrackingString"] = t;
			}

			object b; //the base class' saved viewstate
			object eCollectionState = null;
			object aCollectionState = null;

			// base.SaveViewState must run after the tracking strings are updated, or the new
			// canvas and background strings would not be included.
			b = base.SaveViewState();

			// An empty collection contributes null instead of a state object.
			if (Elements.Count > 0)
				eCollectionState = Elements.SaveTrackedState();
			if (Actions.Count > 0)
				aCollectionState = Actions.SaveViewState();

			// Returning null when nothing changed lets the page omit this control's state;
			// otherwise the Triplet slots are base state, element state and action state, in the
			// order LoadViewState reads them.
			if (b == null && eCollectionState == null && aCollectionState == null)
				return null;
			else
				return new Triplet(b, eCollectionState, aCollectionState);
		}

		protected override void LoadViewState( object savedState )
		{
			if (savedState != null)
			{
				// savedState is expected to be the Triplet built by SaveViewState; t.First is read
				// without a null check.
				Triplet t = savedState as Triplet;

				//load the base's state (if any)
				base.LoadViewState(t.First);

				//load my tracking members
				LoadMyTracking();

				// The ViewState values restored by the base load are reapplied to the engine
				// first, because restoring ViewState does not run the property setters.
				string s = null;
				s = (string) this.ViewState["CanvasTrackingString"];
				// A null string means no tracked value was persisted, so the canvas keeps the
				// state it was built with.
				if (s != null)
					this.Canvas.AssignFromString(s);

				s = (string) this.ViewState["BackgroundTrackingString"];
				if (s != null)
					this.Background.AssignFromString(s);

				// Each collection state is loaded only when present, matching the nulls
				// SaveViewState stores for empty collections.
				if (t.Second != null)
					this.Elements.LoadTrackedState(t.Second);
				if (t.Third != null)
					this.Actions.LoadViewState(t.Third);
			}
		}

		/// <summary>
		/// Each getter falls back to its default when the key is absent, so after a load the engine
		/// is synchronized for every ViewState-backed setting, set or not.
		/// </summary>
		private void LoadMyTracking()
		{
			engine.SetAbsoluteExpiration(this.CacheExpiresAtDateTime);
			engine.SetExpirationSeconds(this.CacheExpiresInSeconds);
			engine.SetCachingMethod(this.CachingMethod);
			engine.SetColorDepth(this.ColorDepth);
			engine.SetEmbedAsStyle(this.EnablePngHack);
			engine.SetFileName(this.HttpHandlerName);
			engine.SetFormat(this.ImageFormat);
			engine.SetQuality(this.JpegCompressionLevel);
			engine.SetCacheKey(this.OutputImageName);
			engine.SetRenderingMethod(this.RenderingMethod);
			engine.SetUseAppRootPrefix(this.UseAbsoluteUrl);
			engine.SetDpi(this.Dpi);
		}

		/// <summary>
		/// Static entry point that uses HttpContext.Current, so it needs an active request; it
		/// follows the same path as ProcessRequest.
		/// </summary>
		public static void ProcessImageRequest()
		{
			HttpContext ctxt = HttpContext.Current;
			
			ProcessImageContext(ctxt);
		}

		public void ProcessRequest(HttpContext context)
		{
			ProcessImageContext(context);
		}

		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Boolean IsReusable 
		{
			// false makes ASP.NET create a new handler instance per request instead of reusing
			// this one.
			get {return false;}
		}

		private static void ProcessImageContext(HttpContext ctxt)
		{
			ImageRequestProcessor.RenderImage(ctxt);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			//First render ImageButton's output to a StringWrite, then remove FakeImageUrlToRemove, then writeout
			System.IO.StringWriter output = new System.IO.StringWriter();
			// Rendering the base into a separate buffer lets the complete markup be post-processed
			// before it reaches the page writer.
			HtmlTextWriter htmlWriter = new HtmlTextWriter(output);
			base.Render(htmlWriter);
			htmlWriter.Close();

			string strFirstOutput = output.GetStringBuilder().ToString(); 
			// Removes a fixed marker token from the base markup; any other text passes through
			// unchanged.
			writer.Write( strFirstOutput.Replace("C9CA9E4BF36b4a529089D7731A47E441A27F2F465CD144a1B212E284EA025AF1", string.Empty) );
		} 
        
		protected override void OnInit(System.EventArgs e)
		{
			// All initialization runs through OnInitOnAllContext, which calls base.OnInit first
			// and then hooks the parent events.
			OnInitOnAllContext(e);
		}

		private void OnInitOnAllContext(System.EventArgs e)
		{
			base.OnInit(e);
		
		    HookUpOnLoad();
		}

		private void HookUpOnLoad()
		{
			// Parent must be non-null here. In ASP.NET, child controls run Init before their
			// parent, so the parent's Init event has not yet fired when this handler is attached.
			this.Parent.Init += new EventHandler(OnParentInit);
			this.Parent.PreRender += new EventHandler(OnParentPreRender);
		}

		private void OnParentPreRender(object sender, EventArgs e)
		{
			// Runs in the parent's PreRender, after page code has had its chance to change the
			// canvas, background and elements.
			engine.RegisterImageSource(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			if (HttpContext.Current != null)
				//Dont let the ImageButton render the source attribute, since we dont know the right
				//src value at this moment (since the Background fill could have been changed during display),
				//we should find out the right image's path when rendering (on the PreRender phase).
				this.ImageUrl = string.Empty;
			
			// Base attributes are written first and the engine's image attributes follow; outside
			// an HTTP context neither the ImageUrl reset nor the engine attributes happen.
			base.AddAttributesToRender(writer);
			
			if (HttpContext.Current != null)
				AddHttpHandlerAttributesToRender(writer);
		}
		
		private void AddHttpHandlerAttributesToRender(HtmlTextWriter writer)
		{
			// The engine is given the host and the writer, so it can add the image source
			// attributes to the same tag.
			engine.WriteImageAttributes(this, writer);
		}

		private void OnParentInit(object sender, EventArgs e)
		{
			// Hands the current request to the same ImageRequestProcessor.RenderImage path that
			// the handler entry points use.
			ProcessImageContext(HttpContext.Current);
		}

		public Bitmap GetOutputImage()
		{
			// Output methods delegate to the engine and use its current canvas, elements and
			// format settings; none of them touch ViewState.
			return engine.RenderBitmap();
		}

		public byte[] GetOutputImageBinary()
		{
			return engine.RenderBytes();
		}

		public Bitmap GetDraftImage()
		{
			return engine.RenderDrawing();
		}

		public byte[] GetOutputImageBinary(string MIME)
		{
			// The MIME string is passed to the engine unchanged, so it decides the encoding,
			// independent of the ImageFormat property.
			return engine.GetImageBytes(MIME);
		}

		public void SaveWbmpImage(string filename)
		{
			engine.SaveToFile(filename);
		}

		public void SaveWbmpImage(Stream stream)
		{
			engine.WriteToStream(stream);
		}

		public void Save(string fileName)
		{
			engine.SaveImageToFile(fileName);
		}

		public void Save(string fileName, System.Drawing.Imaging.ImageFormat format)
		{
			engine.SaveImageWithFormat(fileName, format);
		}

		public void Save(System.IO.Stream stream)
		{
			engine.WriteImageDefault(stream);
		}

		public void Save(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format)
		{
			engine.WriteImageWithFormat(stream, format);
		}
 
		public string GetXmlTemplate()
		{
			// The engine builds an XML document from its state; only its OuterXml text is
			// returned, which LoadXmlTemplate accepts back.
			return engine.ToXml().OuterXml;
		}

		public void LoadXmlTemplate(string xmlTemplate)
		{
			engine.LoadFromXml(xmlTemplate);
		}

		private void OnImageWidthChanged(object sender, EventArgs e)
		{
			Width = engine.GetHeight();
		}

		private void OnImageHeightChanged(object sender, EventArgs e)
		{
			Height = engine.GetWidth();
		}

		private void OnImageImageUrlChanged(object sender, EventArgs e)
		{
			// Keeps the button's ImageUrl in step with the engine's text when the engine raises
			// its text-changed event.
			ImageUrl = engine.GetText();
		}

		void IImageDrawHost.RenderHtml(HtmlTextWriter writer)
		{
			// Calls base.Render directly, so markup produced through this path skips the marker
			// removal done in this class's Render.
			base.Render(writer);
		}
		
		ImageDrawRenderer IImageDrawHost.GetOptions()
		{
			return engine;
		}

		void IImageDrawHost.SetOptions(ImageDrawRenderer id)
		{
			// Copies only color depth, format and JPEG quality from the given renderer; going
			// through the property setters stores them in ViewState as well as the engine, and an
			// out-of-range quality throws.
			this.ColorDepth = id.GetColorDepth();
			this.ImageFormat = id.GetFormat();
			this.JpegCompressionLevel = id.GetQuality();
		}
	}
}
