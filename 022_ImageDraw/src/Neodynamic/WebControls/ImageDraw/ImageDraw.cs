/*
 * An ASP.NET image control that builds its picture through a renderer object it creates in its
 * constructor. Most settings are kept in ViewState, and each setter also pushes the new value into
 * the renderer. After a postback, LoadViewState restores ViewState and then copies the stored
 * settings back into the new renderer. The canvas and background are saved as invariant strings,
 * while the element and action collections save their own tracked state, and all of it is packed
 * into a Triplet. The class is also an IHttpHandler, and both its handler entry and the parent
 * page's Init send requests to ImageRequestProcessor.RenderImage.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Security;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// A web image control that also acts as an HTTP handler; settings are stored in ViewState and
	/// forwarded to an ImageDrawRenderer that builds the picture.
	/// </summary>
	[ToolboxData("<{0}:ImageDraw runat=server></{0}:ImageDraw>"),  DefaultProperty("Elements") ]
	public class ImageDraw : System.Web.UI.WebControls.Image, IImageDrawHost, IHttpHandler
	{
		/// <summary>
		/// The renderer that every property and public method below delegates to. It is built once
		/// per control instance in the constructor, so it exists before any property setter runs.
		/// </summary>
		private ImageDrawRenderer imageDrawCore;
		/// <summary>
		/// These static fields are shared by every ImageDraw in the application domain; the
		/// LicenseOwner and LicenseKey setters write both the Value and the Copy field.
		/// </summary>
		static internal string LicenseOwnerValue = string.Empty;
		static internal string LicenseKeyValue = string.Empty;
		static internal string LicenseOwnerCopy = string.Empty;
		static internal string LicenseKeyCopy = string.Empty;

		public ImageDraw() : base() 
		{
			// The renderer gets this control as its host. The three subscriptions let changes made
			// inside the renderer flow back into the control's own properties.
			imageDrawCore = new ImageDrawRenderer((WebControl) this);
			imageDrawCore.AddHeightChanged(new EventHandler(imageDrawCore_HeightChanged));
			imageDrawCore.AddWidthChanged(new EventHandler(imageDrawCore_WidthChanged));
			imageDrawCore.AddTextChanged(new EventHandler(imageDrawCore_TextChanged));
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public static string LicenseOwner
		{
			get
			{
				return LicenseOwnerValue;
			}
			set
			{
				// Both fields get the same string, and because they are static, one assignment
				// applies to all instances.
				LicenseOwnerValue = value;
				LicenseOwnerCopy = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public static string LicenseKey
		{
			get
			{
				return LicenseKeyValue;
			}
			set
			{
				LicenseKeyValue = value;
				LicenseKeyCopy = value;
			}
		}
		

		/// <summary>
		/// Hidden from designers and IntelliSense. AddAttributesToRender clears it during a request
		/// so that the renderer writes the image source instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), 
		Browsable(false), 
		Bindable(false)]
		public override string ImageUrl
		{
			get
			{
				return base.ImageUrl;
			}
			set
			{
				base.ImageUrl = value;
			}
		}

		[NotifyParentProperty(true), 
		Description("The canvas is the surface that represents the output image to be generated."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		Category("Appearance"), 
		PersistenceMode(PersistenceMode.InnerProperty)]
		public Canvas Canvas
		{
			get
			{
				// The canvas has no ViewState key of its own; TrackViewState and SaveViewState
				// store it as a string under "CanvasState".
				return imageDrawCore.GetCanvas();
			}
		}


		[Category("Appearance"), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		Description("The Elements collection that will be used to compose the output image."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		NotifyParentProperty(true)]
		public ElementCollection Elements
		{
			get
			{
				// Once the control itself tracks view state, tracking is turned on at every
				// access. This matches the BeginTracking call in TrackViewState.
				if (this.IsTrackingViewState)
					imageDrawCore.GetElements().BeginTracking();
				return imageDrawCore.GetElements();
			}
		}

		[Category("Appearance"), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		Description("The actions objects to applied on this ImageDraw object."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		NotifyParentProperty(true)]
		public ActionCollection Actions
		{
			get
			{
				if (this.IsTrackingViewState)
					imageDrawCore.GetActions().EnableTracking();
				return imageDrawCore.GetActions();
			}
		}

		[Category("Appearance"), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		Description("Gets the background fill only when applying Actions on the whole output image."), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		NotifyParentProperty(true)]
		public Fill Background
		{
			get
			{
				return imageDrawCore.GetFill();
			}
		}


		[Category("Appearance"), 
		DefaultValue(typeof(ImageDrawFormat), "Png"), 
		Bindable(true), 
		Description("Gets or sets the image format to render. MIME possible values: Gif, Jpeg, Bmp, and Png.")]
		public ImageDrawFormat ImageFormat
		{
			get
			{
				// A missing ViewState key means the default, Png. The setter stores the value and
				// also forwards it, because the renderer is rebuilt with each control instance and
				// holds only what it is given.
				object o = ViewState["ImageFormat"];
				if (o == null)
					return ImageDrawFormat.Png;
				else
					return (ImageDrawFormat)o;
			}
			set
			{
				ViewState["ImageFormat"] = value;
				imageDrawCore.SetFormat(value);
			}
		}

		[Category("JPEG Settings"), 
		DefaultValue(80), 
		Bindable(true), 
		Description("Gets or sets the JPEG Compression Level that must be applied when the output image format is JPEG. Possible values: integer number between 0 and 100. A quality level of 0 corresponds to the greatest compression, and a quality level of 100 corresponds to the least compression.")]
		public int JpegCompressionLevel
		{
			get
			{
				object o = ViewState["JpegCompressionLevel"];
				if (o == null)
					return 80;
				else
					return (int)o;
			}
			set
			{
				// The range check runs before anything is stored, so a value such as 101 leaves
				// both ViewState and the renderer unchanged. Both 0 and 100 are accepted.
				if (value < 0 || value > 100) throw new System.ArgumentOutOfRangeException("JpegCompressionLevel", "Value must be between 0 and 100");
				ViewState["JpegCompressionLevel"] = value;
				imageDrawCore.SetQuality(value);
			}
		}

		[DefaultValue(typeof(Neodynamic.WebControls.ImageDraw.ColorDepth), "Format32bppAlpha"), 
		Bindable(true), 
		Description("Gets or sets the pixel format (a.k.a. color depth) that defines the number of bits within each pixel (a.k.a. bpp). If the output image format is GIF, then the Color Depth value will be ignored because GIF images are always saved using an 8 bits-per-pixel."), 
		Category("Appearance")]
		public ColorDepth ColorDepth
		{
			get
			{
				object o = this.ViewState["ColorDepth"];
				if (o == null) 
					return ColorDepth.Format32bppAlpha;
				else
					return (ColorDepth)o;
			}
			set
			{
				ViewState["ColorDepth"] = value;
				// Forwarded as given for every format; this class does not special-case GIF.
				imageDrawCore.SetColorDepth(value);
			}
		}

		[Category("Caching And Rendering"), 
		DefaultValue(typeof(Neodynamic.WebControls.ImageDraw.RenderingMethod), "Default"), 
		Bindable(true), 
		Description("Gets or sets the rendering method to use.")]
		public RenderingMethod RenderingMethod
		{
			get
			{
				object o = this.ViewState["RenderingMethod"];
				if (o == null)
					return RenderingMethod.Default;
				else
					return (RenderingMethod)o;
			}
			set
			{
				ViewState["RenderingMethod"] = value;
				imageDrawCore.SetRenderingMethod(value);
			}
		}
		
		[Category("Caching And Rendering"), 
		DefaultValue(typeof(Neodynamic.WebControls.ImageDraw.CachingMethod), "None"), 
		Bindable(true), 
		Description("Gets or sets the caching method to use.")]
		public Neodynamic.WebControls.ImageDraw.CachingMethod CachingMethod
		{
			get
			{
				object o = this.ViewState["CachingMethod"];
				if (o == null)
					return CachingMethod.None;
				else
					return (CachingMethod)o;
			}
			set
			{
				ViewState["CachingMethod"] = value;
				imageDrawCore.SetCachingMethod(value);
			}
		}
		

		[Category("Caching And Rendering"), 
		DefaultValue(""), 
		Bindable(true), 
		Description("Gets or sets the HTTP Handler's name to use when generating the output image source attribute. Note: This property is used if RenderingMethod property is HttpHandler only.")]
		public string HttpHandlerName
		{
			get
			{
				object o = this.ViewState["HttpHandlerName"];
				if (o == null)
					return string.Empty;
				else
					return (string)o;
			}
			set
			{
				ViewState["HttpHandlerName"] = value;
				// The handler name reaches the renderer through SetFileName.
				imageDrawCore.SetFileName(value);
			}
		}

		[Category("Caching And Rendering"), 
		DefaultValue(""), 
		Bindable(true), 
		Description("Gets or sets the image name to use when generating the output image source attribute.")]
		public string OutputImageName
		{
			get
			{
				object o = ViewState["OutputImageName"];
				if (o == null) 
					return string.Empty;
				else
					return (string)o;
			}
			set
			{
				ViewState["OutputImageName"] = value;
				// The output image name reaches the renderer through SetCacheKey.
				imageDrawCore.SetCacheKey(value);
			}
		}

		[Category("Caching And Rendering"), 
		DefaultValue(typeof(DateTime), "0"), 
		Bindable(true), 
		Description("Gets or sets the time at which the output image expires and is removed from the server cache.")]
		public DateTime CacheExpiresAtDateTime
		{
			get
			{
				object o = this.ViewState["CacheExpiresAtDateTime"];
				if (o == null) 
					return DateTime.MinValue;
				else
					return (DateTime)o;
			}
			set
			{
				ViewState["CacheExpiresAtDateTime"] = value;
				imageDrawCore.SetAbsoluteExpiration(value);
			}
		}

		[Category("Caching And Rendering"), 
		DefaultValue(3600), 
		Bindable(true), 
		Description("Gets or sets the number of seconds that the server can cache the output image.")]
		public int CacheExpiresInSeconds
		{
			get
			{
				object o = ViewState["CacheExpiresInSeconds"];
				if (o == null)
					return 3600;
				else
					return (int)o;
			}
			set
			{
				// Negative values are rejected before storing, and zero is accepted.
				if (value < 0) throw new System.ArgumentOutOfRangeException("CacheExpiresInSeconds");
				ViewState["CacheExpiresInSeconds"] = value;
				imageDrawCore.SetExpirationSeconds(value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never), 
		Browsable(false), 
		Bindable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
				// Only pixel units are accepted. Unit.Value is a double, so the cast truncates:
				// 150.7px gives a canvas height of 150.
				if (value.Type !=UnitType.Pixel) throw new ArgumentException("Unit type must be Pixel");
				this.Canvas.Height = (int)value.Value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never), 
		Browsable(false), 
		Bindable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
				if (value.Type !=UnitType.Pixel) throw new ArgumentException("Unit type must be Pixel");
				// Same rule as Height, applied to the canvas width.
				this.Canvas.Width = (int)value.Value;
			}
		}

		[Category("Caching And Rendering"), 
		DefaultValue(true), 
		Bindable(true), 
		Description("Gets or sets whether absolute full URL must be used when rendering the source attribute of the image tag.")]
		public bool UseAbsoluteUrl
		{
			get
			{
				object o = ViewState["UseAbsoluteUrl"];
				if (o == null) 
					return true;
				else
					return (bool)o;
			}
			set
			{
				ViewState["UseAbsoluteUrl"] = value;
				// Forwarded to the renderer as SetUseAppRootPrefix.
				imageDrawCore.SetUseAppRootPrefix(value);
			}
		}

		[Category("Behavior"), 
		DefaultValue(true), 
		Bindable(true), 
		Description("Gets or sets whether a technique to support PNG images with alpha channel transparency is applied on the output image; only if the client browser is Internet Explorer 5.5 or 6 under Win32 platform.")]
		public bool EnablePngHack
		{
			get
			{
				object o = ViewState["EnablePngHack"];
				if (o == null)
					return true;
				else
					return (bool)o;
			}
			set
			{
				ViewState["EnablePngHack"] = value;
				// Forwarded to the renderer as SetEmbedAsStyle.
				imageDrawCore.SetEmbedAsStyle(value);
			}
		}

		#region Data Binding

		[Browsable(false), 
		Obsolete("BoundImageBinary property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."), 
		Bindable(false), 
		Category("Data"), 
		Description("Gets or sets a bound image in binary format"), 
		DefaultValue((string)null)]
		public byte[] BoundImageBinary
		{
			get
			{
				// The obsolete binding properties do not use ViewState; they live only in the
				// renderer, and ApplyCachingAndRenderingSettings does not replay them after a
				// postback.
				return  imageDrawCore.GetBinaryData();
			}
			set
			{
				imageDrawCore.SetBinaryData(value);
			}
		}
		

#pragma warning disable CS0618
		[DefaultValue(""), 
		Bindable(false), 
		Category("Data"), 
		Description("Gets or sets a bound image URL or physical path"), 
		Browsable(false), Obsolete("BoundImageUrl property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]
		public string BoundImageUrl
		{
			get
			{
				return  imageDrawCore.GetSourceFile();
			}
			set
			{
				imageDrawCore.SetSourceFile(value);
			}
		}

		[DefaultValue(""), 
		Bindable(false), 
		Category("Data"), 
		Description("Gets or sets a bound image in Base64 string format"), Obsolete("BoundImageBase64 property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation."), 
		Browsable(false)]
		public string BoundImageBase64
		{
			get
			{
				return  imageDrawCore.GetSourceBase64();
			}
			set
			{
				imageDrawCore.SetSourceBase64(value);
			}
		}
		
		[DefaultValue(0), 
		Bindable(false), 
		Browsable(false), 
		Category("Data"), 
		Description("Gets or sets an offset value that will be applied to the bound image in binary format"), 
		Obsolete("BoundImageBinaryOffset property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]
		public int BoundImageBinaryOffset
		{
			get
			{
				return  imageDrawCore.GetBinaryOffset();
			}
			set
			{
				// A negative offset is rejected before it reaches the renderer.
				if (value < 0) throw new System.ArgumentOutOfRangeException("BoundImageBinaryOffset");
				imageDrawCore.SetBinaryOffset(value);
			}
		}

		[DefaultValue(0), 
		Bindable(false), 
		Browsable(false), 
		Category("Data"), 
		Description("Gets or sets the 0-based index of the ImageElement object -within the Elements collection- on which the data will be bound."), 
		Obsolete("BoundImageIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]
		public int BoundImageIndex
		{
			get
			{
				return  imageDrawCore.GetImageElementIndex();
			}
			set
			{
				// Negative indexes are rejected, and 0 is the first element.
				if (value < 0) throw new System.ArgumentOutOfRangeException("BoundImageIndex");
				imageDrawCore.SetImageElementIndex(value);
			}
		}

		[DefaultValue(0), 
		Bindable(false), 
		Browsable(false), 
		Category("Data"), 
		Description("Gets or sets the 0-based index of the TextElement object -within the Elements collection- on which the data will be bound."), 
		Obsolete("BoundTextIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]
		public int BoundTextIndex
		{
			get
			{
				return  imageDrawCore.GetTextElementIndex();
			}
			set
			{
				if (value < 0) throw new System.ArgumentOutOfRangeException("BoundTextIndex");
				imageDrawCore.SetTextElementIndex(value);
			}
		}

		[DefaultValue(""), 
		Bindable(false), 
		Browsable(false), 
		Category("Data"), 
		Description("Gets or sets a bound text element"), 
		Obsolete("BoundText property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]
		public string BoundText
		{
			get
			{
				return  imageDrawCore.GetElementText();
			}
			set
			{
				imageDrawCore.SetElementText(value);
			}
		}
#pragma warning restore CS0618
		#endregion

		[DefaultValue(96), 
		Bindable(true), 
		Category("Appearance"), 
		Browsable(false), 
		Description("Gets or sets the resolution of the output image; in dots per inch (DPI). Default value is 96.")]
		public int Dpi
		{
			get
			{
				object o = this.ViewState["Dpi"];
				if (o == null) 
					return 96;
				else
					return (int)o;
			}
			set
			{
				ViewState["Dpi"] = value;
				imageDrawCore.SetDpi(value);
			}
		}

		public override Unit BorderWidth
		{
			get
			{
				// An empty base border width is reported as Unit.Pixel(0) rather than an empty
				// unit.
				if (!base.BorderWidth.IsEmpty)
					return base.BorderWidth;
				else
					return Unit.Pixel(0);
			}
			set
			{
				base.BorderWidth = value;
			}
		}

		#region Internal properties
        [Browsable(false)]
        public Size OutputImageSize
        {
            get
            {
                // Computed by the renderer on request and not kept in ViewState.
                return imageDrawCore.GetImageSize();
            }
        }

        [Browsable(false)]
		public MonochromeSettings MonochromeSettings
		{
			get
			{
				return imageDrawCore.GetMonochromeSettings();
			}
		}

        [Browsable(false)]
        public bool Monochrome
		{
			get
			{
				// The monochrome flag and its settings live only in the renderer and are not
				// stored in ViewState here.
				return imageDrawCore.IsMonochrome();
			}
			set
			{
				imageDrawCore.SetMonochrome(value);
			}
		}	
		#endregion

		#endregion

		#region Events
		protected override void OnDataBinding(EventArgs e)
		{
			// The base call raises the control's DataBinding event first, so handlers for that
			// event run before the renderer binds data into the elements.
			base.OnDataBinding(e);
			imageDrawCore.BindDataToElements((Control) this);
		}

		protected override void TrackViewState()
		{
			// These snapshots are written before base.TrackViewState, so the StateBag counts them
			// as initial values rather than changes. SaveViewState later compares against them.
			this.ViewState["CanvasState"] = this.Canvas.ToInvariantString();
			this.ViewState["BackgroundState"] = this.Background.ToInvariantString();
			base.TrackViewState();
			// The collections start tracking only after the control does, so their earlier
			// contents count as initial state.
			this.Elements.BeginTracking();
			this.Actions.EnableTracking();
		}

		protected override object SaveViewState()
		{
			string currentState=null;
			string savedState=null;

			//Canvas
			currentState = this.Canvas.ToInvariantString();
			savedState = (string) this.ViewState["CanvasState"];
			// Writing to ViewState only when the string differs marks just a changed canvas as
			// dirty. This must happen before base.SaveViewState below, or the new value would miss
			// this save.
			if (!currentState.Equals(savedState))
				this.ViewState["CanvasState"] = currentState;

			//Self Background
			currentState = this.Background.ToInvariantString();
			savedState = (string) this.ViewState["BackgroundState"];
			if (!currentState.Equals(savedState))
				this.ViewState["BackgroundState"] = currentState;

			// This call must follow the CanvasState and BackgroundState updates so that it
			// includes them.
			object baseState = base.SaveViewState();

			object elementsState =null;
			// An empty collection contributes null rather than an empty state.
			if (this.Elements.Count > 0)
				elementsState = this.Elements.SaveTrackedState();
			object actionsState =null;
			if (this.Actions.Count > 0)
				actionsState = this.Actions.SaveViewState();

			
			// With no base changes and both collections empty, nothing is saved at all. Otherwise
			// the Triplet order is base, elements, actions, which LoadViewState unpacks in the
			// same order.
			if (baseState==null && elementsState==null && actionsState==null)
				return null;
			else
				return new Triplet(baseState, elementsState, actionsState);	


		}

		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				Triplet s = savedState as Triplet;
				// Base state is loaded first so the ViewState values read below, and by
				// ApplyCachingAndRenderingSettings, are the restored ones.
				base.LoadViewState(s.First);
				// The renderer from the constructor still holds defaults, so the restored settings
				// have to be copied into it here.
				ApplyCachingAndRenderingSettings();

				
				string previousState=null;

				//Canvas
				previousState =(string) this.ViewState["CanvasState"];
				// The value is null when no canvas entry was saved; the canvas then keeps the
				// renderer's defaults.
				if (previousState !=null)
					this.Canvas.AssignFromString(previousState);

				//Background
				previousState =(string) this.ViewState["BackgroundState"];
				if (previousState !=null)
					this.Background.AssignFromString(previousState);
				
				// Null slots mean the collection was empty when it was saved.
				if (s.Second!=null) 
					this.Elements.LoadTrackedState(s.Second);
                
                if (s.Third!=null)
					this.Actions.LoadViewState(s.Third);

			
			}
		}

		#endregion

		#region ImageDraw generation
		/// <summary>
		/// Each getter falls back to its default when ViewState has no key, so the renderer gets
		/// the same default the property reports.
		/// </summary>
		private void ApplyCachingAndRenderingSettings()
		{
			//assigned to Core object the saved state of properties
			this.imageDrawCore.SetAbsoluteExpiration(CacheExpiresAtDateTime);
			this.imageDrawCore.SetExpirationSeconds(CacheExpiresInSeconds);
			this.imageDrawCore.SetCachingMethod(this.CachingMethod);
			this.imageDrawCore.SetColorDepth(this.ColorDepth);
			this.imageDrawCore.SetEmbedAsStyle(EnablePngHack);
			this.imageDrawCore.SetFileName(HttpHandlerName);
			this.imageDrawCore.SetFormat(ImageFormat);
			this.imageDrawCore.SetQuality(JpegCompressionLevel);
			this.imageDrawCore.SetCacheKey(OutputImageName);
			this.imageDrawCore.SetRenderingMethod(this.RenderingMethod);
			this.imageDrawCore.SetUseAppRootPrefix(UseAbsoluteUrl);	
			this.imageDrawCore.SetDpi(this.Dpi);

		}

		//Entry point to render an image at HttpHandler requests
		static public void ProcessImageRequest()
		{
			// A static entry point that takes the context from HttpContext.Current.
			ProcessImageRequest(HttpContext.Current);
		}

		//Implementing IHttpHandler
		public void ProcessRequest(HttpContext context)
		{
			ProcessImageRequest(context);
		}

		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)]  
		public bool IsReusable
		{
			get
			{
				// Returning false tells ASP.NET not to pool this handler, so each request gets a
				// new instance.
				return false;
			}
		}

		static private void ProcessImageRequest(HttpContext context)
		{
			// The handler path and the page path both end here.
			ImageRequestProcessor.RenderImage(context);
		}

		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter writer)
		{
			// The base markup is rendered into a buffer first so it can be post-processed before
			// it reaches the real writer.
			StringWriter strWr = new StringWriter();
			HtmlTextWriter strWriter = new HtmlTextWriter(strWr);
			base.Render(strWriter);
			strWriter.Close();
			string strBase64Img = strWr.GetStringBuilder().ToString();
			// Removes the literal text alt="" and its trailing space, so an empty alt attribute is
			// not written. Any non-empty alt is left as it is.
			writer.Write(strBase64Img.Replace("alt=\"\" ", string.Empty));
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);
			
			// Child controls initialize before their parent, so the parent's Init fires after this
			// subscription. ProcessImageRequest then runs during the page's Init phase.
			this.Parent.Init +=new EventHandler(Parent_Init);
			this.Parent.PreRender+=new EventHandler(this.Parent_PreRender);
		}

		void Parent_Init(object sender, EventArgs e)
		{
			// Page requests take the same ImageRequestProcessor path as handler requests, using
			// the current context.
			ProcessImageRequest(HttpContext.Current);
		}

		void Parent_PreRender(object sender, EventArgs e)
		{

			// The image source is registered at the parent's PreRender, which comes before
			// AddAttributesToRender writes the attributes.
			this.imageDrawCore.RegisterImageSource((Control) this);

		}

		protected override void AddAttributesToRender(HtmlTextWriter writer) 
		{
			// ImageUrl is cleared so the base class writes no src of its own, and the renderer
			// adds it below. With no HttpContext, as in a designer, the base attributes are
			// written unchanged.
			if (HttpContext.Current!=null)
				ImageUrl = string.Empty;
		
			base.AddAttributesToRender(writer);

			if (HttpContext.Current!=null)
				this.AddSrcAttributeToRender(writer);
		}

		private void AddSrcAttributeToRender(HtmlTextWriter writer)
		{
			// The renderer writes the source attributes for this control into the tag.
			this.imageDrawCore.WriteImageAttributes((Control) this, writer);

		}
		#endregion
		
		#region Public Methods

		public Bitmap GetOutputImage()
		{
			// The output methods below delegate to the renderer and keep no state in this class.
			return this.imageDrawCore.RenderBitmap();
		}

		public byte[] GetOutputImageBinary()
		{
			return this.imageDrawCore.RenderBytes(); 
		}

		public Bitmap GetDraftImage()
		{
			return this.imageDrawCore.RenderDrawing();
		}

		public byte[] GetOutputImageBinary(string MIME)
		{
			// The MIME string picks the encoding the renderer uses for the returned bytes.
			return this.imageDrawCore.GetImageBytes(MIME);
		}

		public void SaveWbmpImage(string filename)
		{
			// The file and stream overloads hand the WBMP output to the renderer.
			this.imageDrawCore.SaveToFile(filename);
		}

		public void SaveWbmpImage(Stream stream)
		{
			this.imageDrawCore.WriteToStream(stream);
		}

		public void Save(string fileName)
		{
			this.imageDrawCore.SaveImageToFile(fileName);
		}

		public void Save(string fileName, ImageFormat format)
		{
			// The explicit-format overloads pass the System.Drawing ImageFormat through; the plain
			// overloads leave the format to the renderer.
			this.imageDrawCore.SaveImageWithFormat(fileName, format);
		}

		public void Save(Stream stream)
		{
			this.imageDrawCore.WriteImageDefault(stream);
		}

		public void Save(Stream stream, ImageFormat format)
		{
			this.imageDrawCore.WriteImageWithFormat(stream, format);
		}

		#endregion
	
		#region Generation Support

		public string GetXmlTemplate()
		{
			// Returns the renderer's XML as one string. LoadXmlTemplate hands such a string back
			// to the renderer, but it does not update the properties stored in ViewState here.
			return this.imageDrawCore.ToXml().OuterXml;
		}
	
		public void LoadXmlTemplate(string xmlTemplate)
		{
			this.imageDrawCore.LoadFromXml(xmlTemplate);
		}

		#endregion

		#region Core events handling

		private void imageDrawCore_HeightChanged(object sender, EventArgs e)
		{
			this.Width = this.imageDrawCore.GetHeight();
		}

		private void imageDrawCore_WidthChanged(object sender, EventArgs e)
		{
			this.Height = this.imageDrawCore.GetWidth();
		}

		private void imageDrawCore_TextChanged(object sender, EventArgs e)
		{
			// Text set inside the renderer becomes this control's ImageUrl.
			this.ImageUrl = this.imageDrawCore.GetText();
		}
		#endregion

		#region Host support

		void IImageDrawHost.RenderHtml(HtmlTextWriter writer)
		{
			// Calls the base Image render directly, so the alt stripping in this class's Render
			// override is not applied here.
			base.Render(writer);
		}

		ImageDrawRenderer IImageDrawHost.GetOptions()
		{
			return this.imageDrawCore;
		}

		/// <summary>
		/// Reads three values from the given engine and applies them through this control's
		/// setters. These store them in ViewState and push them into this control's own renderer.
		/// The JpegCompressionLevel setter throws if the engine's quality is outside 0 to 100.
		/// </summary>
		void IImageDrawHost.SetOptions(ImageDrawRenderer engine)
		{
			this.ColorDepth = engine.GetColorDepth();
			this.ImageFormat = engine.GetFormat();
			this.JpegCompressionLevel = engine.GetQuality();
		}

		#endregion
	}
}
