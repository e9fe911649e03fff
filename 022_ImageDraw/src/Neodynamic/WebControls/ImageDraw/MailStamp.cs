namespace Neodynamic.WebControls.ImageDraw
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Web.UI;
	using System.Xml;

	/// <summary>
	/// Adds a mail stamp effect to an image.
	/// </summary>
	/// <remarks>
	/// <para>MailStamp generates a peel-off mail stamp effect for an image.</para>
	/// </remarks>
	public sealed class MailStamp : Action
	{
		private int stampWidth = 100;
		private int stampHeight = 100;
		private Color imageBorderColor = Color.White;
		private Color perforationBorderColor = Color.Black;
		private int perforationWidth = 10;
		private int perforationHeight = 4;
		private Fill backgroundFill;
		private Padding imagePadding;

		/// <summary>
		/// Initializes default values for the <see cref="MailStamp"/> class.
		/// </summary>
		public MailStamp() : this(100, 100, new Padding(10), Color.White, new Fill(), 10, 4, Color.Black) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="MailStamp"/> class.
		/// </summary>
		/// <param name="width">The width of the mail stamp in pixels.</param>
		/// <param name="height">The height of the mail stamp in pixels.</param>
		/// <param name="imagePadding">Amount of space to insert between the image and its margin expressed as instance of <see cref="Padding"/>.</param>
		/// <param name="imageBorderColor">The border color of the image.</param>
		/// <param name="background">The background fill style of the mail stamp expressed as instance of <see cref="Fill"/>.</param>
		/// <param name="perforationWidth">The perforations width in pixels.</param>
		/// <param name="perforationHeight">The perforations height in pixels.</param>
		/// <param name="perforationBorderColor">The border color of the perforations.</param>
		public MailStamp(int width, int height, Padding imagePadding, Color imageBorderColor, Fill background, int perforationWidth, int perforationHeight, Color perforationBorderColor)
		{
			this.stampWidth = width;
			this.stampHeight = height;
			this.backgroundFill = background;
			this.imagePadding = imagePadding;
			this.imageBorderColor = imageBorderColor;
			this.perforationBorderColor = perforationBorderColor;
			this.perforationHeight = perforationHeight;
			this.perforationWidth = perforationWidth;
		}

		/// <summary>
		/// Gets or sets the width of the mail stamp in pixels.
		/// </summary>
		/// <value>The mail stamp's width expressed in pixels.</value>
		/// <remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is 100.</para></remarks>		
		[
		Category("Layout"),
		Description("Gets or sets the mail stamp width"),
		DefaultValue(100),
		DesignerProperty
		]
		public int Width
		{
			get
			{
				return this.stampWidth;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("Width","Width invalid");
				}
				this.stampWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the mail stamp in pixels.
		/// </summary>
		/// <value>The mail stamp's height expressed in pixels.</value>
		/// <remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is 100.</para>
		///</remarks>
		[
		Category("Layout"),
		Description("Gets or sets the mail stamp height"),
		DefaultValue(100),
		DesignerProperty
		]
		public int Height
		{
			get
			{
				return this.stampHeight;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("Height","Height invalid");
				}
				this.stampHeight = value;
			}
		}

		/// <summary>
		/// Gets the fill style of the mail stamp.
		/// </summary>
		/// <value>
		/// The mail stamp's background expressed as an instance of <see cref="Fill"/>
		/// </value>
		/// <remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is white fill.</para>
		///</remarks>
		[
		Category("Appearance"),
		Description("Gets the mail stamp background"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		DefaultValue(typeof(Fill), null),
		DesignerProperty
		]
		public Fill Background
		{
			get
			{
				if(this.backgroundFill==null)
				{
					this.backgroundFill = new Fill();
				}
				return this.backgroundFill;
			}
		}

		/// <summary>
		/// Gets the amount of space to insert between the image and its margin.
		/// </summary>
		/// <value>
		/// The image padding expressed as an instance of <see cref="Padding"/>
		/// </value>
		///<remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is 10.</para>
		///</remarks>
		[
		Category("Layout"),
		Description("Gets the amount of space to insert between the image and its margin in the mail stamp."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		DefaultValue(typeof(Padding), null),
		DesignerProperty
		]
		public Padding ImagePadding
		{
			get
			{
				if(this.imagePadding==null)
				{
					this.imagePadding = new Padding(10);
				}
				return this.imagePadding;
			}
		}

		/// <summary>
		/// Gets or sets the border color around the image.
		/// </summary>
		/// <value>
		/// The border color around the image expressed as <see cref="Color"/>
		/// </value>
		/// <remarks>
		/// The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is white.</para>
		///</remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the border color around the image"),
		DefaultValue(typeof(Color),"White"),
		DesignerProperty
		]
		public Color ImageBorderColor
		{
			get
			{
				return this.imageBorderColor;
			}
			set
			{
				this.imageBorderColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the border color around the perforation.
		/// </summary>
		/// <value>
		/// The border color around the perforation expressed as <see cref="Color"/>
		/// </value>
		///<remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is black.</para>
		///</remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the border color of the perforations"),
		DefaultValue(typeof(Color),"Black"),
		DesignerProperty
		]
		public Color PerforationBorderColor
		{
			get
			{
				return this.perforationBorderColor;
			}
			set
			{
				this.perforationBorderColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the perforation width of the mail stamp.
		/// </summary>
		/// <value>The perforation width expressed in pixels.</value>
		///<remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is 10.</para>
		///</remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the perforations width of the mail stamp"),
		DefaultValue(10),
		DesignerProperty
		]
		public int PerforationWidth
		{
			get
			{
				return this.perforationWidth;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("PerforationWidth","PerforationWidth invalid");
				}
				this.perforationWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the perforation height of the mail stamp.
		/// </summary>
		/// <value>The perforation height expressed in pixels.</value>
		///<remarks>The following apply to <see cref="MailStamp"/> object
		/// <para>The default value is 4.</para>
		///</remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the perforations height of the mail stamp"),
		DefaultValue(4),
		DesignerProperty
		]
		public int PerforationHeight
		{
			get
			{
				return this.perforationHeight;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("PerforationHeight","PerforationHeight invalid");
				}
				this.perforationHeight = value;
			}
		}
        
		/// <summary>
		/// Every size and padding value is scaled by the action's Dpi before drawing, so the stamp keeps
		/// its proportions when the output is resized.
		/// </summary>
		internal override Bitmap ApplyEffect(Bitmap img)
		{
			GraphicsUnit gu = GraphicsUnit.Pixel;
			// The background brush is built over the source image's bounds, not the stamp size, so
			// a gradient or texture fill is laid out across the original image area.
			Rectangle rect = Rectangle.Round(img.GetBounds(ref gu));

			return ImageEffects.ApplyBrushFill(img,
                ImageLoader.DpiToPixels(this.Width, this.Dpi), ImageLoader.DpiToPixels(this.Height, this.Dpi),
                ImageLoader.DpiToPixels(this.PerforationWidth, this.Dpi), ImageLoader.DpiToPixels(this.PerforationHeight, this.Dpi),
                new Padding(ImageLoader.DpiToPixels(this.ImagePadding.Left, this.Dpi), ImageLoader.DpiToPixels(this.ImagePadding.Top, this.Dpi), 
                ImageLoader.DpiToPixels(this.ImagePadding.Right, this.Dpi), ImageLoader.DpiToPixels(this.ImagePadding.Bottom, this.Dpi)),
                this.ImageBorderColor, this.Background.CreateBrush(rect), this.PerforationBorderColor);
		}

		/// <summary>
		/// Returns a clone of the current <see cref="MailStamp"/> action.
		/// </summary>
		/// <returns>
		/// A deep copy of the current <see cref="MailStamp"/> object.
		/// </returns>
		public override Action Clone()
		{
			// The clone starts from default values, and each property is then copied through its
			// setter, so the range checks run again on the copied values.
			MailStamp clon = new MailStamp();
			clon.Height = this.Height;
			clon.ImageBorderColor = this.ImageBorderColor;
			// Padding has no setter, so each side is copied one by one onto the clone's own
			// Padding; the two objects share nothing.
			clon.ImagePadding.Left = this.ImagePadding.Left;
			clon.ImagePadding.Top = this.ImagePadding.Top;
			clon.ImagePadding.Right = this.ImagePadding.Right;
			clon.ImagePadding.Bottom = this.ImagePadding.Bottom;
			clon.PerforationBorderColor = this.PerforationBorderColor;
			clon.PerforationHeight = this.PerforationHeight;
			clon.PerforationWidth = this.PerforationWidth;
			clon.Width = this.Width;
			// The fill is copied by writing it to a string and reading it back, so the clone gets
			// its own Fill and not a shared reference.
			clon.Background.AssignFromString(this.Background.ToString());
			return clon;
		}
        
		/// <summary>
		/// Each entry is a Pair of a numeric key and a value, and LoadViewState matches the same
		/// keys. Scalar values equal to their defaults are left out to keep view state small. The
		/// key numbers must stay stable across postbacks.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList vsList = new ArrayList();

			if(this.Width!=100)
			{
				vsList.Add(new Pair(1, this.Width));
			}
			if(this.Height!=100)
			{
				vsList.Add(new Pair(2, this.Height));
			}
			if(this.ImageBorderColor!=Color.White)
			{
				vsList.Add(new Pair(3, this.ImageBorderColor));
			}
			if(this.PerforationBorderColor!=Color.Black)
			{
				vsList.Add(new Pair(4, this.PerforationBorderColor));
			}
			if(this.PerforationHeight!=4)
			{
				vsList.Add(new Pair(5, this.PerforationHeight));
			}
			if(this.PerforationWidth!=10)
			{
				vsList.Add(new Pair(6, this.PerforationWidth));
			}

			// Padding and background are always saved, because they are objects with no single
			// default to compare against. Invariant strings are used so that parsing does not
			// depend on the culture of the request.
			vsList.Add(new Pair(7, this.ImagePadding.ToInvariantString()));
			vsList.Add(new Pair(8, this.Background.ToInvariantString()));		
			
			return vsList;
		}

		internal override void LoadViewState(object savedState)
		{

			// A null state or a state that is not an ArrayList leaves every property as it is, and
			// unknown keys are ignored. Values still go through the setters, so an out-of-range
			// width throws here.
			if (savedState != null)
			{
				ArrayList vsSaved = savedState as ArrayList;
				if (vsSaved != null)
				{
					Pair pair;
					for (int i=0; i<vsSaved.Count; i++)
					{
						pair = vsSaved[i] as Pair;
						if(pair != null)
						{
							switch((int)pair.First)
							{
								case 1:
									this.Width = (int)pair.Second;
									break;
								case 2:
									this.Height = (int)pair.Second;
									break;
								case 3:
									this.ImageBorderColor = (Color)pair.Second;
									break;
								case 4:
									this.PerforationBorderColor = (Color)pair.Second;
									break;
								case 6:
									this.PerforationWidth = (int)pair.Second;
									break;
								case 5:
									this.PerforationHeight = (int)pair.Second;
									break;
								case 8:
									this.Background.AssignFromString((string)pair.Second);
									break;
								case 7:
									this.ImagePadding.ParseFromString((string)pair.Second);
									break;
							}
						}
					}
				}
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xmlElem = xmlDoc.CreateElement(ResourceStrings.GetString(-684619610));			
			
			// Colors are written as ARGB integers so that FromXmlNode can rebuild them with
			// Color.FromArgb, alpha included.
			xmlElem.SetAttribute(ResourceStrings.GetString(-684610787), this.Background.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684621289), this.Height.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605936), this.ImageBorderColor.ToArgb().ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605913), this.ImagePadding.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605750), this.PerforationBorderColor.ToArgb().ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605737), this.PerforationHeight.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684610617), this.PerforationWidth.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684621285), this.Width.ToString());

			return xmlElem;
		}

		internal override void FromXml(XmlNode xmlNode)
		{
			try
			{
				// All attributes are required. A missing one makes the indexer return null, and
				// reading its Value then throws. A bad number makes int.Parse throw. Both end up
				// in the catch below.
				if(xmlNode.Name == ResourceStrings.GetString(-684619610))
				{
					//Load properties
					this.Background.AssignFromString(xmlNode.Attributes[ResourceStrings.GetString(-684610787)].Value);
					this.Height = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684621289)].Value);
					this.Width = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684621285)].Value);
					this.ImageBorderColor = System.Drawing.Color.FromArgb(int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684605936)].Value));
					this.ImagePadding.ParseFromString(xmlNode.Attributes[ResourceStrings.GetString(-684605913)].Value);
					this.PerforationBorderColor = System.Drawing.Color.FromArgb(int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684605750)].Value));
					this.PerforationHeight = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684605737)].Value);
					this.PerforationWidth = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684610617)].Value);
				}
				else
				{
					// An element with any other name is rejected, so this node must have been
					// written by ToXmlElement for this action.
					throw(new Exception("XmlNode invalid"));
				}
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}
	}
}
