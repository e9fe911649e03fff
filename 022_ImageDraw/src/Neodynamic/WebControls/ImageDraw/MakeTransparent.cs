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
	/// Converts the specified color to become transparent.
	/// </summary>
	/// <remarks>
	/// <para><see cref="MakeTransparent"/> converts a specified color in an image to become transparent.</para>
	/// </remarks>	
	public sealed class MakeTransparent : Action
	{
		/// <summary>
		/// The default tolerance is 0 and the default scan direction is All, the first member of
		/// the enum; SaveViewState compares against these defaults.
		/// </summary>
		private bool useFirstPixel;
		private Color transparentColor = Color.White;
		private byte alphaValue = 255;
		private byte colorTolerance;
		private ScanDirection scanDirection;

		/// <summary>
		/// Default values initializer for <see cref="MakeTransparent"/> class.
		/// </summary>
		public MakeTransparent() : this(false, Color.White, 255){}

		/// <summary>
		/// Initializes a new instance of the <see cref="MakeTransparent"/> class.
		/// </summary>
		/// <param name="useFirstPixel">Specify whether or not use the first pixel color of an image as the transparent color.</param>
		public MakeTransparent(bool useFirstPixel) : this(useFirstPixel, Color.White, 255){}

		/// <summary>
		/// Initializes a new instance of the <see cref="MakeTransparent"/> class.
		/// </summary>
		/// <param name="color">The color we want to convert to transparent expressed as instance of <see cref="Color"/>.</param>
		public MakeTransparent(Color color) : this(false, color, 255){}

		/// <summary>
		/// Initializes a new instance of the <see cref="MakeTransparent"/> class.
		/// </summary>
		/// <param name="color">The color we want to convert to transparent expressed as instance of <see cref="Color"/>.</param>
		/// <param name="alpha">Alpha component value (transparency) expressed as byte.</param>
		public MakeTransparent(Color color, byte alpha) : this (false, color, alpha) {}

		internal MakeTransparent(bool useFirstPixel, Color color, byte alpha)
		{
			this.useFirstPixel = useFirstPixel;
			this.transparentColor = color;
			this.alphaValue = alpha;
		}

		/// <summary>
		/// Gets or sets the transparent color
		/// </summary>
		/// <value>The color we want to make transparent expressed as instance to <see cref="Color"/></value>
		/// <remarks>
		/// <para>The default value is white.</para>
		///</remarks>
		[
		Category("Transparency"),
		Description("Gets or sets the transparent color"),
		DefaultValue(typeof(Color),"White"),
		DesignerProperty
		]
		public Color Color
		{
			get
			{
				return this.transparentColor;
			}

			set
			{
				this.transparentColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the alpha component value of the transparent color.
		/// </summary>
		/// <value>Alpha component value (transparency value) expressed as a byte.</value>		
		[
		Category("Transparency"),
		Description("Gets or sets the alpha component value of the transparent color"),
		DefaultValue(255),
		DesignerProperty
		]
		public byte Alpha
		{
			get
			{
				return this.alphaValue;
			}

			set
			{
				this.alphaValue = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the first pixel color of an image will be used as
		/// the transparent color
		/// </summary>
		/// <value><c>true</c> if the first pixel color of an image will be used as the transparent color;
		/// <c>false</c> if the first pixel color will not be used as the transparent color.</value>
		[
		Category("Behavior"),
		Description("Gets or sets whether the first pixel color of an image will be used as the transparent color"),
		DefaultValue(false),
		DesignerProperty
		]
		public bool UseFirstPixel
		{
			get
			{
				return this.useFirstPixel;
			}
			set
			{
				this.useFirstPixel = value;
			}
		}

		/// <summary>		
		/// Gets or sets color tolerance for transparency.
		/// </summary>
		/// <value>
		/// Color tolerance in the range of 0 to 255. Default value is 0.
		/// </value>
		/// <remarks>
		/// <para>
		/// Color Tolerance represents the tonal range of colors that will be converted to transparent 
		/// taking the specified color as starting point. If you enter 0, only adjacent pixels 
		/// of exactly the same tone as the specified color will be converted to transparent; otherwise, a wider 
		/// range of tones will be converted.
		/// </para>
		/// </remarks>
		[
		Category("Transparency"),
		Description("Gets or sets the color tolerance for transparency. Color Tolerance represents the tonal range of colors that " +
		"will be converted to transparent taking the specified color as starting point. If you enter 0, only adjacent pixels " +
		"of exactly the same tone as the specified color will be converted to transparent; otherwise, a wider " +
		"range of tones will be converted."),
		DefaultValue(0),
		DesignerProperty
		]
		public byte ColorTolerance
		{
			get
			{
				return this.colorTolerance;
			}
			set
			{
				this.colorTolerance = value;
			}
		}
        
        /// <summary>		
		/// Gets or sets the direction of the pixel scanning process.
		/// </summary>
		/// <value>
		/// Value of type <see cref="ScanDirection"/> representing the direction of the pixels scanning process.
		/// </value>
		[
        Category("Behavior"),
        Description("Gets or sets the direction of the pixel scanning process."),
		DefaultValue(typeof(ScanDirection), "All"),
		DesignerProperty
		]
        public ScanDirection ScanDirection
        {
            get
            {
                return this.scanDirection;
            }
            set
            {
                this.scanDirection = value;
            }
        }

		internal override Bitmap ApplyEffect(Bitmap img)
		{
			// Only the R, G and B channels of Color are used to match pixels. Its alpha is
			// ignored, and the alpha given to matched pixels comes from Alpha.
			Color col = this.Color;
            ImageEffects.ApplyChromaKeyRange(img, this.UseFirstPixel, this.Alpha, col.R, col.G, col.B, this.ColorTolerance, (int)this.ScanDirection);
			return img;
		}

		/// <summary>
		/// Returns a clone of the current <see cref="MakeTransparent"/> action.
		/// </summary>
		/// <returns>
		/// A deep copy of the current <see cref="MakeTransparent"/> object.
		/// </returns>
		public override Action Clone()
		{
			// All properties are value types, so assigning them one by one gives a clone that
			// shares nothing with the original.
			MakeTransparent clon = new MakeTransparent();
			clon.Alpha = this.Alpha;
			clon.Color = this.Color;
			clon.UseFirstPixel = this.UseFirstPixel;
			clon.ColorTolerance = this.ColorTolerance;
            clon.ScanDirection = this.ScanDirection;
			return clon;
		}

		/// <summary>
		/// Keys 1 to 5 must match the cases in LoadViewState. Only values that differ from the
		/// constructor defaults are stored.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList vsList = new ArrayList();

			if(this.Color!=Color.White)
			{
				vsList.Add(new Pair(2, this.Color));
			}
			if(this.Alpha!=255)
			{
				vsList.Add(new Pair(3, this.Alpha));
			}

			if(this.UseFirstPixel)
			{
				vsList.Add(new Pair(1, this.UseFirstPixel));
			}

			if(this.colorTolerance != 0)
			{
				vsList.Add(new Pair(4, this.ColorTolerance));
			}

            if (this.scanDirection != ScanDirection.All)
            {
                vsList.Add(new Pair(5, this.ScanDirection));
            }
			
			return vsList;
		}

		internal override void LoadViewState(object savedState)
		{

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
								case 2:
									this.Color = (Color)pair.Second;
									break;
								case 3:
									// The Alpha and ColorTolerance entries were boxed as byte when
									// saved, so they must be unboxed as byte; casting them to int
									// would throw.
									this.Alpha = (byte)pair.Second;
									break;
								case 1:
									this.UseFirstPixel = (bool)pair.Second;
									break;
								case 4:
									this.ColorTolerance = (byte)pair.Second;
									break;
                                case 5:
                                    this.ScanDirection = (ScanDirection)pair.Second;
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
			XmlElement xmlElem = xmlDoc.CreateElement(ResourceStrings.GetString(-684619594));			
			
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605778), this.Alpha.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684613842), this.Color.ToArgb().ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684620149), this.ColorTolerance.ToString());			
			// The bool converter is used on both write and read, so the text written here always
			// parses back in FromXmlNode.
			TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));
			xmlElem.SetAttribute(ResourceStrings.GetString(-684605766), boolConverter.ConvertToString(this.UseFirstPixel));
            xmlElem.SetAttribute(ResourceStrings.GetString(-684609202), this.ScanDirection.ToString());

			return xmlElem;
		}

		internal override void FromXml(XmlNode xmlNode)
		{
			try
			{
				if(xmlNode.Name == ResourceStrings.GetString(-684619594))
				{
					//Load properties
					this.Alpha = byte.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684605778)].Value);
					this.Color = System.Drawing.Color.FromArgb(int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684613842)].Value));
					this.ColorTolerance = byte.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684620149)].Value);
					TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));
					this.UseFirstPixel = (bool)boolConverter.ConvertFromString(xmlNode.Attributes[ResourceStrings.GetString(-684605766)].Value);
					// The scan direction attribute is optional, so XML written without it still
					// loads and keeps the current ScanDirection. Every other attribute is
					// required.
					if(xmlNode.Attributes[ResourceStrings.GetString(-684609202)] != null)
                    		this.ScanDirection = (ScanDirection)Enum.Parse(typeof(ScanDirection), xmlNode.Attributes[ResourceStrings.GetString(-684609202)].Value);
				}
				else
				{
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
