using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Drawing.Design;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Serves as a base class for the specialized element classes.
	/// It is used to set a relative position and border area for the element within a CompositeImage.
	/// </summary>    
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract partial class Element : IXmlHolder, IStateManager
	{
		#region Abstract methods implemented by specific elements.

		/// <summary>
		/// Loads viewstate for the element.
		/// </summary>
		/// <param name="savedState"></param>
		internal abstract void LoadViewState(object savedState);
		
		/// <summary>
		/// Saves viewstate for the element.
		/// </summary>
		internal abstract object SaveViewState(); 

		/// <summary>
		/// Returns XML representation of element.
		/// </summary>
		internal abstract XmlElement ToXml();

		/// <summary>
		/// Loads values from XML representation of element.
		/// </summary>
		internal abstract void LoadXml(XmlNode xmlNode);

		#endregion 
	
		#region Implementation of IStateManager interface methods.

		void IStateManager.TrackViewState()
		{
			this.TrackState();
		}
	
		bool IStateManager.IsTrackingViewState 
		{
			get
			{
				return IsTrackingState();
			}
		}
	
		object IStateManager.SaveViewState()
		{
			return SaveViewState();
		}
	
		void IStateManager.LoadViewState(object state)
		{
			LoadViewState(state);
		}

		#endregion 

		internal Element()
		{
			_ClientName = string.Empty;
			// 96 DPI is the default and is used by every action when converting sizes to pixels.
			_DPI = 96;
			_Visible = true;
			// A one-bit array holds the view state tracking flag, and bit 0 is the only bit read
			// or written.
			_isTrackingViewState = new System.Collections.BitArray(1);
        	
			// Each new element gets a generated name, which replaces the empty string set above.
			_ClientName = NameGenerator.GenerateCompactId();
		}
        
		/// <summary>
		/// Gets or sets the x-coordinate of the left side of the element.
		/// </summary>
		[Category("Layout"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(0), Description("Gets or sets the x-coordinate of the left side of the element")]
		public int X
		{
			get
			{
				return _X;
			}
			set
			{
				_X = value;
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the top side of the element.
		/// </summary>
		[Category("Layout"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(0), Description("Gets or sets the y-coordinate of the top side of the element")]
		public int Y
		{
			get
			{
				return _Y;
			}
			set
			{
				_Y = value;
			}
		}

		/// <summary>
		/// Gets or sets the string identifying the element. 
		/// The element's name should be unique throughout the scope of the current output composite image.
		/// </summary>
		[Category("Misc"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(""), Description("Gets or sets the string identifying the element. The element's name should be unique throughout the scope of the current output composite image.")]
		public string Name
		{
			get
			{
				return _ClientName;
			}
			set
			{
				_ClientName = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the element.
		/// </summary>
		[Category("Layout"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(0), Description("Gets or sets the width of the element.")]
		public virtual int Width
		{
			get
			{
				return _Width;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("Width", Strings.InvalidValue);
				}
				_Width = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the element.
		/// </summary>
		[Category("Layout"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(0), Description("Gets or sets the height of the element.")]
		public virtual int Height
		{
			get
			{
				return _Heigth;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("Height", Strings.InvalidValue);
				}
				_Heigth = value;
			}
		}

		/// <summary>
		/// Gets the Actions associated with the element.
		/// </summary>
		[Category("Data"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), Description("The actions objects to applied on this element object.")]
		public ActionCollection Actions
		{
			get
			{
				if (_Actions == null)
				{
					_Actions = new ActionCollection();
					// A collection created after tracking has started has tracking switched on
					// here. Without this, changes to it would be left out of view state.
					if (this.IsTrackingState())
					{
						_Actions.EnableTracking();
					}
				}

				return _Actions;
			}
		}

		/// <summary>
        /// Gets or sets the resolution of the image representing this element; in dots per inch (DPI). Default value is 96.
		/// </summary>
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(96), Description("Gets or sets the resolution of the image representing this element; in dots per inch (DPI). Default value is 96.")]
        public int Dpi
		{
			get
			{
				return _DPI;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("DPI", Strings.InvalidValue);
				}
				_DPI = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this element is visible or hidden.
		/// </summary>
		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), ImageDrawProperty, DefaultValue(""), Description("Gets or sets whether this element is visible or hidden.")]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				_Visible = value;
			}
		}

		/// <summary>
		/// Returns XML representation of element.
		/// </summary>
		XmlElement IXmlHolder.GetXml()
		{
			return ToXml();
		}

		/// <summary>
		/// Loads values from XML representation of element.
		/// </summary>
		void IXmlHolder.SetXml(XmlNode xmlNode)
		{
			LoadXml(xmlNode);
		}

		/// <summary>
		/// Returns the string that represents the element.
		/// </summary>
		public override string ToString()
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// Gets the view state tracking bits.
		/// </summary>
		internal System.Collections.BitArray ViewStateBits()
		{
			return _isTrackingViewState;
		}

		/// <summary>
		/// Gets IsTrackingViewState value.
		/// </summary>
		internal bool IsTrackingState()
		{
			return this.ViewStateBits().Get(0);
		}

		/// <summary>
		/// Starts tracking view state.
		/// </summary>
		internal void TrackState()
		{
			// The flag is set before Actions is read, so a collection created inside that getter
			// is already tracked. The EnableTracking call that follows covers a collection that
			// existed before.
			this.ViewStateBits().Set(0, true);

			Actions.EnableTracking();
		}

		/// <summary>
		/// Gest the height and the width of the element.
		/// </summary>
		public Size GetSize()
		{
			return GetElementSizeBeforeActions();
		}

		/// <summary>
		/// Gets the height and the width of the element object after applying the associated Action objects.
		/// </summary>
		public Size GetSizeAfterActions()
		{
			return GetElementSizeAfterActions();
		}

		/// <summary>
		/// Gets the element size after applying the associated Action objects.
		/// </summary>
		private Size GetElementSizeAfterActions()
		{
			// Each call renders the full element image, and then its actions, just to measure the
			// size, which costs a lot for a size query.
			Bitmap b = ImageDrawRenderer.GetElementImage(this);

			if (b == null)
			{
				// With no image, the declared Width and Height are returned unchanged.
				return new Size(this.Width, this.Height);
			}
			
			Size size = new Size(this.Width, this.Height);
			Bitmap actionBitMap = null;

			try
			{
				// If the actions return null, the declared size computed above is returned.
				actionBitMap = ImageDrawRenderer.ApplyElementActions(this, b, this.Dpi);

				if (actionBitMap != null)
				{
					size.Width = actionBitMap.Width;
					size.Height = actionBitMap.Height;
					
					/*Free resources*/
					actionBitMap.Dispose();
				}
			}
			finally
			{
				if (b != null)
				{
					b.Dispose();
				}
			}
			return size;
		}

		/// <summary>
		/// Gets the element size.
		/// </summary>
		private Size GetElementSizeBeforeActions()
		{

			// The measuring is done on a clone, so clearing its actions does not remove this
			// element's actions.
			Element e = this.Clone();

			/*Removes all actions*/
			e.Actions.Clear();
			Bitmap b = ImageDrawRenderer.GetElementImage(e);

			if (b == null)
			{
				// This returns the declared size of this element, not the clone.
				return new Size(this.Width, this.Height);
			}
			
			Size size = new Size(b.Width, b.Height);
			
			/*Free resources*/
			b.Dispose();
			b = null;

			return size;
		}

		/// <summary>
		/// Creates an image based on the properties of the element.
		/// the order is: the image is created, the foreground is added and then the border is applied.
		/// </summary>
		public Bitmap GetOutputImage()
		{
			return this.RenderOutput(new Fill(Color.White));
		}

		/// <summary>
		/// Creates an image based on the properties of the element.
		/// the order is: the image is created, the foreground is added and then the border is applied.
		/// </summary>
        /// <param name="background">Element's background color.</param>
		public Bitmap GetOutputImage(Fill background)
		{
			return this.RenderOutput(background);
		}

		/// <summary>
		/// Gets element image binary.
		/// </summary>
		/// <param name="format">Image format.</param>
		public byte[] GetOutputImageBinary(ImageDrawFormat format)
		{
            Fill fillWhite = new Fill(Color.White);
            // GIF and PNG get a transparent background so that transparency survives in the
            // output. Other formats get white.
            if (format == ImageDrawFormat.Gif || format == ImageDrawFormat.Png)
			{
				fillWhite.BackgroundColor = Color.Transparent;
			}

			return GetOutputImageBinary(format, fillWhite);
		}

		/// <summary>
		/// Gets element image binary.
		/// </summary>
		/// <param name="format">Image format.</param>
		/// <param name="background">background</param>
		public byte[] GetOutputImageBinary(Fill background, ImageDrawFormat format)
		{
			return GetOutputImageBinary(format, background);
		}

		/// <summary>
		/// Gets an image  of this element
		/// </summary>
		/// <param name="background">Element's background color</param>
		/// <param name="scale">true when the image is returned for direct output; false when it is further processed by a composite image.</param>
		internal Bitmap RenderOutput(Fill background, bool scale)
		{
			/*Prepare raw bitmap*/
			Bitmap tmpRawBitMap = ImageDrawRenderer.GetElementImage(this);

			if (tmpRawBitMap == null)
			{
				return null;
			}

			System.Drawing.Imaging.PropertyItem[] propItems = null;

			// Only an image element keeps its source metadata, when PreserveMetaData asks for it.
			if (this is ImageElement)
			{
				if (((ImageElement)this).PreserveMetaData)
				{
					// Property items are read from the raw image before the actions dispose it,
					// and are copied onto the final bitmap afterwards.
					propItems = ImageEffects.GetPropertyItemsSafe(tmpRawBitMap);
				}	
			}
            
			/*Apply actions*/
			Bitmap ActionsBitMap = ImageDrawRenderer.ApplyElementActions(this, tmpRawBitMap, this.Dpi);
			/*Free resources*/
			tmpRawBitMap.Dispose();

			if (ActionsBitMap == null)
			{
				return null;
			}

			// The canvas takes the size after the actions run, so borders and shadows that enlarge
			// the image are included.
			int width = ActionsBitMap.Width;
			int height = ActionsBitMap.Height;

			Rectangle rectImg = new Rectangle(0,0,width,height);

			/*Create canvas*/
			Bitmap canvas = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			// The resolution is set to match the element's DPI, so image metadata agrees with the
			// pixel sizes that were scaled from it.
			canvas.SetResolution(this.Dpi, this.Dpi);
			Graphics g = Graphics.FromImage(canvas);

			Brush b = background.CreateBrush(rectImg);
			/*Draw background*/
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// The background is filled first, so any transparent pixels left by the actions show
			// the chosen fill.
			g.FillRectangle(b, rectImg);

			/*Draw image into canvas*/
			ImageEffects.DrawOnGraphics(ActionsBitMap, g);

			/*Clean up*/
			b.Dispose();
			g.Dispose();
			ActionsBitMap.Dispose();

			// Only direct output goes through the watermark step and gets the resolution set
			// again. Composite processing takes the plain canvas.
			if (scale)
			{
				/*Prepare output canvas according with this.DPI*/
                Bitmap tmpCanvas = ImageDrawRenderer.ApplyWatermark(canvas);
				tmpCanvas.SetResolution(this.Dpi, this.Dpi);
				// The watermark step returns a separate bitmap, so the intermediate canvas is
				// disposed here.
				canvas.Dispose();
				canvas = null;

				if (propItems != null)
				{
					ImageEffects.CopyPropertyItems(tmpCanvas, propItems);
				}
				return tmpCanvas;
			}

			if (propItems != null)
			{
				ImageEffects.CopyPropertyItems(canvas, propItems);
			}
			return canvas;
		}

		/// <summary>
		/// Gets an image  of this element.
		/// </summary>
		/// <param name="background">Element's background.</param>
		internal Bitmap RenderOutput(Fill background)
		{
			return this.RenderOutput(background, true);
		}

		/// <summary>
		/// Gets element binary image.
		/// </summary>
		/// <param name="format">Image format.</param>
		private byte[] GetOutputImageBinary(ImageDrawFormat format, Fill background)
		{
			byte[] theBinaryData = null;

			try
			{
				using (Bitmap actions = RenderOutput(background))
				{
					if (actions == null)
					{
						return null;
					}

					ImageFormat imageFormat = ImageLoader.ToImageFormat(format);

					using (MemoryStream ms = new MemoryStream())
					{
						switch (format)
						{
							case ImageDrawFormat.Bmp:
								actions.Save(ms, imageFormat);
								break;

							case ImageDrawFormat.Gif:
								// GIF output is reduced to 8-bit colour, and the transparent
								// colour is then marked so that it stays transparent in the
								// indexed image.
								using (Bitmap bmp = ImageLoader.MakeTransparentIndexed(ImageLoader.Quantize8Bit(actions), Color.Transparent))
								{
									bmp.Save(ms, imageFormat);
								}
								break;

							case ImageDrawFormat.Jpeg:
								// JPEG is saved with quality 90 through an explicit encoder, not
								// with the default settings.
								actions.Save(ms, ImageLoader.FindEncoderByMime("image/jpeg"), ImageLoader.CreateQualityParams(90));
								break;

							case ImageDrawFormat.Png:
								actions.Save(ms, imageFormat);
								break;
						}

						theBinaryData = ms.ToArray();
					}
				}
			}
			catch
			{
				// Any failure during rendering or encoding gives null, not an exception. A null
				// render also gives null, so callers cannot tell the two cases apart.
				theBinaryData = null;
			}
			
			return theBinaryData;
		}
		/// <summary>
		/// Creates a new instance of concrete Element object based on the name of the element.
		/// </summary>
		internal static Element CreateElement(string name)
		{
			if (name == "ImageElement")
			{
				return new ImageElement();
			}
			else if (name == "TextElement")
			{
				return new TextElement();
			}
			else if (name == "LineShapeElement")
			{
				return new LineShapeElement();
			}
			else if (name == "OvalShapeElement")
			{
				return new OvalShapeElement();
			}
			else if (name == "PolygonShapeElement")
			{
				return new PolygonShapeElement();
			}
			else if (name == "RectangleShapeElement")
			{
				return new RectangleShapeElement();
			}
			else if (name == "StarShapeElement")
			{
				return new StarShapeElement();
			}
			else if (name == "WordArtElement")
			{
				return new WordArtElement();
			}
			else if (name == "CalloutShapeElement")
			{
				return new CalloutShapeElement();
			}
			else if (name == "RichTextElement")
			{
				return new RichTextElement();
			}
			else if (name == "PathShapeElement")
			{
				return new PathShapeElement();
			}
			// An unknown name returns null, so callers loading XML must handle that.
			return null;
		}
	}
}
