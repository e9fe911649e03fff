/*
 * Wraps an ImageDrawRenderer inside an ASP.NET ImageMap. Each persisted setting is kept in
 * ViewState and pushed to the renderer by its setter, and BindImageDrawControl pushes them all
 * again after state is restored on postback. Canvas and Background travel as invariant strings
 * inside ViewState, while elements, hotspots and actions save their own tracked state into a
 * four-slot array. In the page cycle, the parent's Init runs image request processing, the
 * parent's PreRender registers the image source, and rendering writes the renderer's image
 * attributes plus the hotspot map. XML templates carry the renderer's content plus a node of
 * hotspots.
 */
namespace Neodynamic.WebControls.ImageDraw
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;    
    using System.Xml;
    using System.Drawing;

  /// <summary>
  /// Composes the output image through an ImageDrawRenderer and renders it as an ImageMap. It also
  /// serves the image itself as an IHttpHandler. Hotspots are kept in MapHotSpots and copied into
  /// the base HotSpots only while rendering.
  /// </summary>
  [DefaultProperty("Elements"), ToolboxData("<{0}:ImageDrawMap runat=server></{0}:ImageDrawMap>"), ParseChildren(true)]
	public class ImageDrawMap : System.Web.UI.WebControls.ImageMap, IImageDrawHost, IHttpHandler
	{      

    #region protected/private members
    /// <summary>
    /// The renderer holds the canvas, elements, actions, fill and output settings; the content
    /// properties and the output methods of this class delegate to it. It is created with this
    /// control as its host.
    /// </summary>
    private ImageDrawRenderer _ImageDrawControl;
    /// <summary>
    /// Created lazily by MapHotSpots and null until first read, so SaveViewState,
    /// RaisePostBackEvent and OnPrerender test for null instead of forcing it into existence.
    /// </summary>
    private HotSpotCollection _HotSpots = null;
    #endregion

    #region public members and properties

    public ImageDrawMap()
      : base()
    {
      // The three handlers wired below let size and text changes raised by the renderer flow back
      // into this control's Width, Height and ImageUrl.
      _ImageDrawControl = new ImageDrawRenderer(this);
      _ImageDrawControl.AddHeightChanged(new EventHandler(OnWidthSet));
      _ImageDrawControl.AddWidthChanged(new EventHandler(OnHeightSet));
      _ImageDrawControl.AddTextChanged(new EventHandler(OnImageUrlSet));
    }

    /// <summary>
    /// Hidden from designers and binding; at run time AddAttributesToRender empties it before the
    /// base writes attributes.
    /// </summary>
    [Bindable(false), Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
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

    [Category("Appearance")]
    [Description("The canvas is the surface that represents the output image to be generated.")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public Canvas Canvas
    {
      get
      {
        return _ImageDrawControl.GetCanvas(); 
      }      
    }

    [Category("Appearance")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Description("The Elements collection that will be used to compose the output image.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)    ]
    public ElementCollection Elements
    {
      get
      {
        // Once ViewState tracking has begun, each read calls BeginTracking so the collection
        // follows the control's tracking state even when first reached after TrackViewState.
        if (IsTrackingViewState)
        {
          _ImageDrawControl.GetElements().BeginTracking();
        }
        return _ImageDrawControl.GetElements(); 
      }
    }

    [Category("Appearance")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Description("The actions objects to applied on this ImageDrawMap object.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public ActionCollection Actions
    {
      get
      {
        // Same as Elements: a read after tracking has begun turns on tracking for the actions.
        if (IsTrackingViewState)
        {
          _ImageDrawControl.GetActions().EnableTracking();
        }
        return _ImageDrawControl.GetActions(); 
      }
    }

    [Category("Appearance")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Description("Gets the background fill only when applying Actions on the whole output image.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public Fill Background
    {
      get
      {
        return _ImageDrawControl.GetFill(); 
      }
    }

    /// <summary>
    /// Hides the base collection from designers and persistence; markup fills MapHotSpots, and
    /// Render copies those into this collection only for the duration of base rendering.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new System.Web.UI.WebControls.HotSpotCollection HotSpots
    {
      get
      {
        return base.HotSpots;
      }
    }

    [Category("Behavior")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Description("The hotspots collection.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public HotSpotCollection MapHotSpots
    {
      get
      {
        // When tracking has already begun, the new collection starts tracking at once so hotspots
        // added afterwards are included in SaveViewState.
        if (_HotSpots == null)
        {
          _HotSpots = new HotSpotCollection();
          if (IsTrackingViewState)
          {
            ((IStateManager)_HotSpots).TrackViewState();
          }
        }
        return _HotSpots;
      }
    }


    [Category("Appearance"), Description("Gets or sets the image format to render. MIME possible values: Gif, Jpeg, Bmp, and Png."), DefaultValue(ImageDrawFormat.Png), Bindable(true)]
    public ImageDrawFormat ImageFormat
    {
      get
      {
        // A missing ViewState entry means Png, matching DefaultValue; the other ViewState-backed
        // properties below follow the same pattern with their own defaults.
        object imgFormat = this.ViewState[StringTable.GetString(-684612956)];
        if (imgFormat == null)
        {
          return ImageDrawFormat.Png;
        }
        return (ImageDrawFormat)imgFormat;
      }
      set
      {
        // Stored for postback and pushed to the renderer at once. LoadViewState does not pass
        // through this setter, which is why BindImageDrawControl re-pushes the restored value.
        this.ViewState[StringTable.GetString(-684612956)] = value;
        _ImageDrawControl.SetFormat(value);        
      }
    }

    [Category("JPEG Settings"), Description("Gets or sets the JPEG Compression Level that must be applied when the output image format is JPEG. Possible values: integer number between 0 and 100. A quality level of 0 corresponds to the greatest compression, and a quality level of 100 corresponds to the least compression."), DefaultValue(80), Bindable(true)]    
    public int JpegCompressionLevel
    {
      get
      {
        object jpegLevel = this.ViewState[StringTable.GetString(-684612938)];
        if (jpegLevel == null)
        {
          return 80;
        }
        return (int)jpegLevel;
      }
      set
      {
        // Accepts 0 to 100 inclusive; 80 is returned while unset.
        if (value < 0 || value > 100)
          throw new ArgumentOutOfRangeException(StringTable.GetString(-684612938), StringTable.GetString(-684612271));

        this.ViewState[StringTable.GetString(-684612938)] = value;
        _ImageDrawControl.SetQuality(value);
      }
    }

    [Category("Appearance"), Description("Gets or sets the pixel format (a.k.a. color depth) that defines the number of bits within each pixel (a.k.a. bpp). If the output image format is GIF, then the Color Depth value will be ignored because GIF images are always saved using an 8 bits-per-pixel."), DefaultValue(ColorDepth.Format32bppAlpha), Bindable(true)]
    public ColorDepth ColorDepth
    {
      get
      {
        object colorDepth = this.ViewState[StringTable.GetString(-684612305)];
        if (colorDepth == null)
        {
          return ColorDepth.Format32bppAlpha;
        }
        return (ColorDepth)colorDepth;
      }
      set
      {
        // Stored and forwarded to the renderer like ImageFormat; Png is not affected by the GIF
        // rule in the description.
        this.ViewState[StringTable.GetString(-684612305)] = value;
        _ImageDrawControl.SetColorDepth(value);        
      }
    }

    [Category("Caching And Rendering"), Description("Gets or sets the rendering method to use."), DefaultValue(RenderingMethod.Default), Bindable(true)]
    public RenderingMethod RenderingMethod
    {
      get
      {
        object renderingMethod = this.ViewState[StringTable.GetString(-684612304)];
        if (renderingMethod == null)
        {
          return RenderingMethod.Default;
        }
        return (RenderingMethod)renderingMethod;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612304)] = value;
        _ImageDrawControl.SetRenderingMethod(value);        
      }

    }
    
    [Category("Caching And Rendering"), Description("Gets or sets the caching method to use."), DefaultValue(CachingMethod.None), Bindable(true)]
    public CachingMethod CachingMethod
    {
      get
      {
        object cachingMethod = this.ViewState[StringTable.GetString(-684612154)];
        if (cachingMethod == null)
        {
          return CachingMethod.None;
        }
        return (CachingMethod)cachingMethod;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612154)] = value;
        _ImageDrawControl.SetCachingMethod(value);        
      }

      
    }

    [Category("Caching And Rendering"), Description("Gets or sets the HTTP Handler's name to use when generating the output image source attribute. Note: This property is used if RenderingMethod property is HttpHandler only."), DefaultValue(""), Bindable(true)]
    public string HttpHandlerName
    {
      get
      {
        object httpHandlerName = this.ViewState[StringTable.GetString(-684612118)];
        if (httpHandlerName == null)
        {
          return string.Empty;
        }
        return (string)httpHandlerName;
      }
      set
      {
        // The empty string is returned while unset.
        this.ViewState[StringTable.GetString(-684612118)] = value;
        _ImageDrawControl.SetFileName(value);        
      }
    }

    [Category("Caching And Rendering"), Description("Gets or sets the image name to use when generating the output image source attribute."), DefaultValue(""), Bindable(true)]
    public string OutputImageName
    {
      get
      {
        object imageName = this.ViewState[StringTable.GetString(-684612112)];
        if (imageName == null)
        {
          return string.Empty;
        }
        return (string)imageName;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612112)] = value;
        _ImageDrawControl.SetCacheKey(value);        
      }
    }

    [Category("Caching And Rendering"), Description("Gets or sets the time at which the output image expires and is removed from the server cache."), DefaultValue(typeof(DateTime), "0"), Bindable(true)]
    public System.DateTime CacheExpiresAtDateTime
    {
      get
      {
        object cacheExpiration = this.ViewState[StringTable.GetString(-684612218)];
        if (cacheExpiration == null)
        {
          // DateTime.MinValue is returned while no expiration time has been set.
          return DateTime.MinValue;
        }
        return (System.DateTime)cacheExpiration;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612218)] = value;
        _ImageDrawControl.SetAbsoluteExpiration(value);        
      }
    }

    [Category("Caching And Rendering"), Description("Gets or sets the number of seconds that the server can cache the output image."), DefaultValue(3600), Bindable(true)]
    public int CacheExpiresInSeconds
    {
      get
      {
        object cacheTime = this.ViewState[StringTable.GetString(-684612189)];
        if (cacheTime == null)
        {
          return 3600;
        }
        return (int)cacheTime;
      }
      set
      {
        // Zero is accepted and only negative seconds are rejected; 3600 is returned while unset.
        if (value < 0)
          throw new ArgumentOutOfRangeException(StringTable.GetString(-684612189));

        this.ViewState[StringTable.GetString(-684612189)] = value;
        _ImageDrawControl.SetExpirationSeconds(value);        
      }
    }

    [Bindable(false), Browsable(false)]    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Unit Height
    {
      get
      {
        return base.Height;
      }
      set
      {
        base.Height = value;
         // Only pixel units reach the canvas, truncated to an int: Unit.Pixel(120) sets
         // Canvas.Height to 120, while a percentage unit throws ArgumentException.
         if (value.Type != UnitType.Pixel)
           throw new ArgumentException(StringTable.GetString(-684612529));
         else
          Canvas.Height = (int)value.Value;

      }
    }

    [Bindable(false), Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Unit Width
    {
      get
      {
        return base.Width;
      }
      set
      {
        base.Width = value;
        // Same rule as Height: a pixel unit sets Canvas.Width to its integer value and any other
        // unit type throws ArgumentException.
        if (value.Type != UnitType.Pixel)
          throw new ArgumentException(StringTable.GetString(-684612529));
        else          
          Canvas.Width = (int)value.Value;
      }
    }

    [Category("Caching And Rendering"), Description("Gets or sets whether absolute full URL must be used when rendering the source attribute of the image tag."), DefaultValue(true), Bindable(true)]
    public bool UseAbsoluteUrl
    {
      get
      {
        object absoluteUrl = this.ViewState[StringTable.GetString(-684612508)];
        if (absoluteUrl == null)
        {
          // True while unset; the value is forwarded through SetUseAppRootPrefix.
          return true;
        }
        return (bool)absoluteUrl;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612508)] = value;
        _ImageDrawControl.SetUseAppRootPrefix(value);        
      }
    }
    
    [Category("Behavior"), Description("Gets or sets whether a technique to support PNG images with alpha channel transparency is applied on the output image; only if the client browser is Internet Explorer 5.5 or 6 under Win32 platform."), DefaultValue(true), Bindable(true)]
    public bool EnablePngHack
    {
      get
      {
        object enablePngHack = this.ViewState[StringTable.GetString(-684612599)];
        if (enablePngHack == null)
        {
          // True while unset; the value is forwarded through SetEmbedAsStyle.
          return true;
        }
        return (bool)enablePngHack;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684612599)] = value;
        _ImageDrawControl.SetEmbedAsStyle(value);
      }
    }

    [Category("Data"), Description("Gets or sets a bound image in binary format"), DefaultValue(null), Bindable(false), Browsable(false), 
    Obsolete("BoundImageBinary property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]   
    public byte[] BoundImageBinary
    {
      get
      {
        // Not backed by ViewState: the value lives only in the renderer, so BindImageDrawControl
        // does not restore it after postback.
        return _ImageDrawControl.GetBinaryData();        
      }
      set
      {
        _ImageDrawControl.SetBinaryData(value);
      }
    }

    [Category("Data"), Description("Gets or sets a bound image URL or physical path"), DefaultValue(""), Bindable(false), Browsable(false), 
    Obsolete("BoundImageUrl property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]     
    public string BoundImageUrl
    {
      get
      {
        return _ImageDrawControl.GetSourceFile();
      }
      set
      {
        _ImageDrawControl.SetSourceFile(value);
      }
    }

    [Category("Data"), Description("Gets or sets a bound image in Base64 string format"), DefaultValue(""), Bindable(false), Browsable(false), 
    Obsolete("BoundImageBase64 property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]   
    public string BoundImageBase64
    {
      get
      {
        return _ImageDrawControl.GetSourceBase64();
      }
      set
      {
        _ImageDrawControl.SetSourceBase64(value);        
      }
    }

    [Category("Data"), Description("Gets or sets an offset value that will be applied to the bound image in binary format"), DefaultValue(0), Bindable(false), Browsable(false), 
    Obsolete("BoundImageBinaryOffset property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]    
    public int BoundImageBinaryOffset
    {
      get
      {
        return _ImageDrawControl.GetBinaryOffset();
      }
      set
      {
        // Negative offsets are rejected; zero is allowed.
        if (value < 0)
          throw new ArgumentOutOfRangeException(StringTable.GetString(-684612579));

        _ImageDrawControl.SetBinaryOffset(value);
      }
    }

    [Category("Data"), Description("Gets or sets the 0-based index of the ImageElement object -within the Elements collection- on which the data will be bound."), DefaultValue(0), Bindable(false), Browsable(false), 
    Obsolete("BoundImageIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]    
    public int BoundImageIndex
    {
      get
      {
        return _ImageDrawControl.GetImageElementIndex();
      }
      set
      {
        // A 0-based index, so negative values are rejected and zero is allowed.
        if (value < 0)
          throw new ArgumentOutOfRangeException(StringTable.GetString(-684612550));

        _ImageDrawControl.SetImageElementIndex(value);
      }
    }

    [Category("Data"), Description("Gets or sets the 0-based index of the TextElement object -within the Elements collection- on which the data will be bound."), DefaultValue(0), Bindable(false), Browsable(false), 
    Obsolete("BoundTextIndex property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]      
    public int BoundTextIndex
    {
      get
      {
        return _ImageDrawControl.GetTextElementIndex();
      }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException(StringTable.GetString(-684612416));

        _ImageDrawControl.SetTextElementIndex(value);
      }
    }

    [Category("Data"), Description("Gets or sets a bound text element"), DefaultValue(""), Bindable(false), Browsable(false), 
    Obsolete("BoundText property is obsolete: Please use new Data Binding properties available for element objects. For further details, please refer to Data Binding topic in the ImageDraw Help Documentation.")]      
    public string BoundText
    {
      get
      {
        return _ImageDrawControl.GetElementText();
      }
      set
      {
        _ImageDrawControl.SetElementText(value);        
      }
    }

    [Category("Appearance"), Description("Gets or sets the resolution of the output image; in dots per inch (DPI). Default value is 96."), DefaultValue(96), Bindable(true), Browsable(false)]
    public int Dpi
    {
      get
      {
        object dpi = this.ViewState[StringTable.GetString(-684620304)];
        if (dpi == null)
        {
          // 96 is returned while unset.
          return 96;
        }
        return (int)dpi;
      }
      set
      {
        this.ViewState[StringTable.GetString(-684620304)] = value;
        _ImageDrawControl.SetDpi(value);        
      }
    }

    [Browsable(false)]
    public System.Drawing.Size OutputImageSize
    {
      get
      {
        // Read from the renderer on each access, not cached by this control.
        return _ImageDrawControl.GetImageSize();
      }
    }

    [Browsable(false)]
    public MonochromeSettings MonochromeSettings
    {
      get
      {
        return _ImageDrawControl.GetMonochromeSettings();
      }
    }

    [Browsable(false)]
    public bool Monochrome
    {
      get
      {
        // Like the Bound* properties, this flag is held only by the renderer and is not saved in
        // ViewState.
        return _ImageDrawControl.IsMonochrome();
      }
      set
      {
        _ImageDrawControl.SetMonochrome(value);
      }
    }

    #endregion      

    #region Overrides
    public override Unit BorderWidth
    {
      get
      {
        // An unset border width is reported as 0 pixels instead of an empty Unit.
        if (!base.BorderWidth.IsEmpty)
        {
          return base.BorderWidth;
        }

        return Unit.Pixel(0);
      }
      set
      {
        base.BorderWidth = value;
      }
    }

    protected override void OnDataBinding(EventArgs e)
    {
      base.OnDataBinding (e);
      // The base runs first, so OnDataBinding handlers run before the renderer binds data into the
      // elements, with this control as the binding container.
      _ImageDrawControl.BindDataToElements((Control)this);
    }

    protected override void TrackViewState()
    {
      // Canvas and Background are snapshotted before base tracking starts, so these writes are not
      // marked dirty; an unchanged canvas adds nothing to the saved state.
      ViewState[StringTable.GetString(-684619866)] = Canvas.ToInvariantString();
      ViewState[StringTable.GetString(-684610787)] = Background.ToInvariantString();
      base.TrackViewState();
      // The collections begin tracking after the base, and hotspots do so only if the collection
      // already exists.
      Elements.BeginTracking();
      Actions.EnableTracking();
      if (_HotSpots != null)
      {
        ((IStateManager)_HotSpots).TrackViewState();
      }
    }

    protected override object SaveViewState()
    {
      
      //has any of the element objects been changed?
      string s = null;
      string oldStr = null;
      s = Canvas.ToInvariantString();
      oldStr = (string)ViewState[StringTable.GetString(-684619866)];
      // Rewriting only when the string differs keeps an unchanged canvas or background out of the
      // saved state, because only writes made while tracking count as changed.
      if (!s.Equals(oldStr))
      {
        ViewState[StringTable.GetString(-684619866)] = s;
      }      

      s = Background.ToInvariantString();
      oldStr = (string)ViewState[StringTable.GetString(-684610787)];
      if (!s.Equals(oldStr))
      {
        ViewState[StringTable.GetString(-684610787)] = s;
      }         

      // The base state is saved after the two strings are updated so their changes are included.
      object mainState = base.SaveViewState();
      object elements = null;
      // An empty collection contributes a null slot.
      if (Elements.Count > 0)
      {
        elements = Elements.SaveTrackedState();
      }

      object hsState = null;
      if (_HotSpots != null && _HotSpots.Count > 0)
      {
        hsState = ((IStateManager)_HotSpots).SaveViewState();      
      }

      object actionsState = null;
      if (Actions.Count > 0)
      {
        actionsState = Actions.SaveViewState();
      }

      // Returns null when nothing changed, so no state is stored for this control. Otherwise slot
      // order is base, elements, hotspots, actions, which LoadViewState reads by index.
      if (mainState == null && elements == null && hsState == null && actionsState == null)
      {
        return null;
      }

      return new object[4] { mainState, elements, hsState, actionsState };

    }

    protected override void LoadViewState(object savedState)
    {
      if (savedState != null)
      {
        // Expects the four-slot array produced by SaveViewState.
        object[] states = savedState as object[];
       
        // Base state must load first, because the settings BindImageDrawControl pushes and the
        // canvas and background strings read next all come from it.
        base.LoadViewState(states[0]);    

        //Element objects Data Binding
        BindImageDrawControl();

        string s = null;
        s = (string)ViewState[StringTable.GetString(-684619866)];
        if (s != null)
        {
          // A null string means no snapshot was saved, and the canvas keeps the values it got from
          // markup.
          Canvas.AssignFromString(s);
        }

        s = (string)ViewState[StringTable.GetString(-684610787)];
        if (s != null)
        {
          Background.AssignFromString(s);
        }

        if (states[1] != null)
        {
          Elements.LoadTrackedState(states[1]);
        }

        // Goes through MapHotSpots so the collection is created before loading into it.
        if (states[2] != null)
        {
          ((IStateManager)MapHotSpots).LoadViewState(states[2]);
        }

        if (states[3] != null)
        {
          Actions.LoadViewState(states[3]);
        }
      }
    }

    /// <summary>
    /// Pushes every ViewState-backed setting into the renderer. It is needed after loading state
    /// because restoring ViewState bypasses the property setters, which are what normally forward
    /// values; the Bound* and Monochrome values are not part of it.
    /// </summary>
    private void BindImageDrawControl()
    {
      _ImageDrawControl.SetAbsoluteExpiration(this.CacheExpiresAtDateTime);
      _ImageDrawControl.SetExpirationSeconds(this.CacheExpiresInSeconds);
      _ImageDrawControl.SetCachingMethod(this.CachingMethod);
      _ImageDrawControl.SetColorDepth(this.ColorDepth);
      _ImageDrawControl.SetEmbedAsStyle(this.EnablePngHack);
      _ImageDrawControl.SetFileName(this.HttpHandlerName);
      _ImageDrawControl.SetFormat(this.ImageFormat);
      _ImageDrawControl.SetQuality(this.JpegCompressionLevel);
      _ImageDrawControl.SetCacheKey(this.OutputImageName);
      _ImageDrawControl.SetRenderingMethod(this.RenderingMethod);
      _ImageDrawControl.SetUseAppRootPrefix(this.UseAbsoluteUrl);
      _ImageDrawControl.SetDpi(this.Dpi);
    }

    #endregion

    #region IHttpHandler

    /// <summary>
    /// Runs the same image request path as ProcessRequest, using the HttpContext of the current
    /// request.
    /// </summary>
    public static void ProcessImageRequest()
    {
      ProcessImageRequest(HttpContext.Current);
    }

    public void ProcessRequest(HttpContext context)
    {
      ProcessImageRequest(context);
    }
	
    [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool IsReusable
    {
      // False, so ASP.NET does not reuse one handler instance for several requests.
      get { return false; }
    }

    /// <summary>
    /// Shared by ProcessRequest, the static overload and OnParentInit, so a page request and a
    /// handler request reach the same ImageRequestProcessor call.
    /// </summary>
    private static void ProcessImageRequest(HttpContext ctx)
    {
      //register image
      ImageRequestProcessor.RenderImage(ctx);      
    }

    #endregion

    #region HTML Rendering
    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
     
      //assign MapHotSpots to image map HotSpots
      OnPrerender();

      // Base output is buffered so one fixed fragment taken from StringTable can be removed from
      // the markup before it reaches the page writer.
      System.IO.StringWriter st = new System.IO.StringWriter();
      System.Web.UI.HtmlTextWriter htw = new System.Web.UI.HtmlTextWriter(st);

      base.Render(htw);

      htw.Close();
      writer.Write(st.GetStringBuilder().ToString().Replace(StringTable.GetString(-684612395), string.Empty));
     
      base.HotSpots.Clear();//Since ImageDraw automatically add the MapHotSpots to its default HotSpots (in OnPrerender method), we need to clear 
                      //ImageDraw HotSpots to avoid duplicate map tags since we're handling the map tags by ourselves.
    }

    protected override void RaisePostBackEvent(string eventArgument)
    {
      //Retrieves the HotSpot object that was clicked on. This is the specified HotSpot passed to the RaisePostBackEvent routine.
      string value = null;
      // A null argument or a hotspot collection never created raises nothing; Int32.Parse throws
      // FormatException for a non-numeric argument.
      if (eventArgument != null && _HotSpots!=null)
      {
        int index = Int32.Parse(eventArgument, System.Globalization.CultureInfo.InvariantCulture);
        // The argument is a position in MapHotSpots. With 3 hotspots, "2" selects the last one and
        // "3" raises no event.
        if (index >= 0 && index < _HotSpots.Count)
        {
          HotSpot hotSpot = (HotSpot)_HotSpots[index];
          HotSpotMode mode = hotSpot.HotSpotMode;

          // Navigate and Inactive modes match no case and leave value null.
          switch (mode)
          {
            case HotSpotMode.NotSet:
              // A hotspot without its own mode takes the map's mode, as ImageMap does.
              mode = HotSpotMode;
              if (mode == HotSpotMode.PostBack)
                value = hotSpot.PostBackValue;
              break;

            // Only hotspots whose resolved mode is PostBack produce a value, and without a value
            // Click is not raised.
            case HotSpotMode.PostBack:
              //Retrieves the value from the PostBackValue property of the HotSpot object that was clicked on.
              //This is the automatically generated value that is needed for the OnClick event.
              value = hotSpot.PostBackValue;
              break;
          }
        }
      }
      if (value != null)
      {
        //It creates and runs the ImageMapEventArgs event(assigning the PostBackValue value to the event) and runs the OnClick event.
        OnClick(new ImageMapEventArgs(value));
      }
    }     

    #endregion

    #region Events Wiring
    protected override void OnInit(EventArgs e)
    {
      //Set up event registration
      base.OnInit(e);       
      // Hooks the parent's events during this control's own Init, so a non-null Parent is required
      // here.
      RegisterEventHandlers();
    }
    private void RegisterEventHandlers()
    {
      Control ctl = this.Parent;
      // In ASP.NET a child's Init runs before its parent's, so in the normal page cycle the
      // parent's Init raises this handler in the same phase.
      ctl.Init += new EventHandler(this.OnParentInit);
      ctl.PreRender += new EventHandler(this.OnParentPreRender);
    }
    private void OnParentPreRender(object sender, System.EventArgs e)
    {      
      // Runs at the parent's PreRender, after earlier page event code has had a chance to change
      // settings and elements.
      _ImageDrawControl.RegisterImageSource((Control)this);      
    }    
    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      // Without an HttpContext, as at design time, ImageUrl is left alone and the renderer writes
      // nothing. At run time the URL is emptied before the base writes attributes, and the
      // renderer then writes its own attributes.
      if (HttpContext.Current != null)
      {
        ImageUrl = string.Empty;
      }
      
      base.AddAttributesToRender(writer);

      //Are we showing the control at design-time?
      if (HttpContext.Current != null)
      {
        OnPreRender(writer);
      }
    }
    
    private void OnPreRender(HtmlTextWriter writer)
    {
      _ImageDrawControl.WriteImageAttributes((Control)this, writer);    
    }

    private void OnParentInit(object sender, EventArgs e)
    {
      ProcessImageRequest(HttpContext.Current);
    }

    private void OnPrerender()
    {
      // Cleared first so a repeated call does not add each hotspot twice.
      base.HotSpots.Clear();
      if (_HotSpots != null)
      {
        for (int i = 0; i < _HotSpots.Count; i++)
        {
          base.HotSpots.Add(_HotSpots[i]);
        }
      }
    }
    #endregion

    #region Methods

    public System.Drawing.Bitmap GetOutputImage()
    {
      // Each output method delegates to the renderer, which composes the image from the current
      // canvas, elements and actions.
      return _ImageDrawControl.RenderBitmap();
    }

    public byte[] GetOutputImageBinary()
    {
      return _ImageDrawControl.RenderBytes();
    }

    public System.Drawing.Bitmap GetDraftImage()
    {
      return _ImageDrawControl.RenderDrawing();
    }

    public byte[] GetOutputImageBinary(string MIME)
    {
      // Takes a MIME type string instead of an ImageFormat.
      return _ImageDrawControl.GetImageBytes(MIME);
    }

    public void SaveWbmpImage(string filename)
    {
      // The file and stream overloads go to separate renderer methods: SaveToFile and
      // WriteToStream.
      _ImageDrawControl.SaveToFile(filename);
    }

    public void SaveWbmpImage(System.IO.Stream stream)
    {
      _ImageDrawControl.WriteToStream(stream);
    }

    public void Save(string fileName)
    {
      // The overloads without a format leave the choice of encoding to the renderer.
      _ImageDrawControl.SaveImageToFile(fileName);
    }

    public void Save(string fileName, System.Drawing.Imaging.ImageFormat format)
    {
      _ImageDrawControl.SaveImageWithFormat(fileName, format);
    }

    public void Save(System.IO.Stream stream)
    {
      _ImageDrawControl.WriteImageDefault(stream);
    }

    public void Save(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format)
    {
      _ImageDrawControl.WriteImageWithFormat(stream, format);
    }

    public string GetXmlTemplate()
    {
      return GenerateXmlTemplate();
    }

    public void LoadXmlTemplate(string xmlTemplate)
    {
      LoadFromXmlTemplate(xmlTemplate);
    }

    private string GenerateXmlTemplate()
    {
      // Starts from the renderer's document and appends the hotspot node under its root element.
      XmlDocument xmlDoc = _ImageDrawControl.ToXml();
      // The hotspot node is added only when at least one hotspot exists. Hotspots that do not
      // implement IXmlHolder are left out of the template.
      if (MapHotSpots.Count > 0)
      {
        XmlElement mhsNode = xmlDoc.CreateElement(StringTable.GetString(-684612473));
        xmlDoc.DocumentElement.AppendChild(mhsNode);

        IXmlHolder iTemplateSupport = null;
        for (int i = 0; i < MapHotSpots.Count; i++)
        {
          iTemplateSupport = MapHotSpots[i] as IXmlHolder;
          if (iTemplateSupport != null)
          {
            // ImportNode deep-copies the hotspot's node into xmlDoc, because AppendChild accepts
            // only nodes owned by the same document.
            mhsNode.AppendChild(xmlDoc.ImportNode(iTemplateSupport.GetXml(), true));
          }
        }
      }

      return xmlDoc.OuterXml;
    }

    private void LoadFromXmlTemplate(string xmlTemplate)
    {
      // The renderer loads its content first; the same string is then parsed again here, only to
      // find the hotspot node.
      _ImageDrawControl.LoadFromXml(xmlTemplate);

         System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
         // A null XmlResolver stops the parser from resolving external entities and DTDs.
         xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(xmlTemplate);

                XmlNodeList nodes = xmlDoc.GetElementsByTagName(StringTable.GetString(-684612473));

                if (nodes != null && nodes.Count > 0)
                {

                    // Only the first matching node is read, and its hotspots are appended to the
                    // existing MapHotSpots without clearing them first.
                    XmlNode node = nodes[0];



                    if (node.HasChildNodes)
                    {

                        HotSpot hs = null;

                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {

                            // Each child element's name selects the hotspot type; a null result
                            // skips that child.
                            hs = HotSpotXmlHelper.CreateHotSpot(node.ChildNodes[i].Name);

                            if (hs != null)
                            {
                                // A hotspot whose SetXml throws is not added, and loading
                                // continues with the next child.
                                try
                                {

                                    ((IXmlHolder)hs).SetXml(node.ChildNodes[i]);

                                    this.MapHotSpots.Add(hs);

                                }
                                catch { }
                            }

                        }



                    }

                }
      
    }

    #endregion

    #region ImageDrawControl delegates
    private void OnWidthSet(object sender, System.EventArgs e)
    {
      // Wired in the constructor to the renderer's height-changed event; it assigns the renderer's
      // height to Width, which then runs the Width setter and its canvas update.
      Width = _ImageDrawControl.GetHeight();
    }
    private void OnHeightSet(object sender, System.EventArgs e)
    {
      // Wired to the renderer's width-changed event; it assigns the renderer's width to Height
      // through the Height setter.
      Height = _ImageDrawControl.GetWidth();
    }
    private void OnImageUrlSet(object sender, System.EventArgs e)
    {
      // Runs on the renderer's text-changed event and copies the renderer's text into ImageUrl.
      ImageUrl = _ImageDrawControl.GetText();
    }

    #endregion

    void IImageDrawHost.RenderHtml(System.Web.UI.HtmlTextWriter writer)
      {
          // Gives interface callers the plain ImageMap markup, without this class's Render
          // override, its hotspot copying or its fragment removal.
          base.Render(writer);
      }



      ImageDrawRenderer IImageDrawHost.GetOptions()
      {
          return this._ImageDrawControl;
      }

      void IImageDrawHost.SetOptions(ImageDrawRenderer idControl)
      {
          // Copies only color depth, format and JPEG quality, through the setters so each value
          // also goes into ViewState and this control's renderer; a quality outside 0 to 100
          // throws.
          this.ColorDepth = idControl.GetColorDepth();
          this.ImageFormat = idControl.GetFormat();
          this.JpegCompressionLevel = idControl.GetQuality();
      }
  }
}
