using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;



namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Summary description for Font.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(Neodynamic.WebControls.ImageDraw.FontConverter))]
	public class Font
	{

		/// <summary>
		/// The defaults here (Arial, 8 points, no styles, no custom file, index 0) match the field
		/// initializers and the DefaultValue attributes, so designers treat an unchanged font as
		/// default.
		/// </summary>
		public Font(): this("Arial", 8, FontUnit.Point, false, false , false , false , string.Empty, 0)
		{
		}

		public Font(string name, float size) : this(name, size, FontUnit.Point, false, false , false , false , string.Empty, 0)
		{
		}

		public Font(string name, float size, FontUnit unit): this(name, size, unit, false, false , false , false , string.Empty, 0)
		{
		}

		/// <summary>
		/// The face name is left empty because the custom font file is expected to supply the
		/// family.
		/// </summary>
		public Font(string customFontFile, int customFontFileFamilyIndex, float size) : this(string.Empty, size, FontUnit.Point, false, false , false , false , customFontFile, customFontFileFamilyIndex)
		{
		}

		public Font(string customFontFile, int customFontFileFamilyIndex, float size, FontUnit unit): this(string.Empty, size, unit, false, false , false , false , customFontFile, customFontFileFamilyIndex)
		{
		}


		/// <summary>
		/// This is the only constructor that sets every property, and FontConverter's
		/// InstanceDescriptor looks for exactly this parameter list. It also runs the Size and
		/// index setters, so a size of zero or less throws here.
		/// </summary>
		internal Font(string name,  float size, FontUnit unit, bool bold, bool italic, bool underline, bool strikeout, string customFontFile, int customFontFileFamilyIndex)
		{
			
			this.Name = name;
			this.Size = size;
			this.Bold = bold;
			this.Italic = italic;
			this.Strikeout = strikeout;
			this.Underline = underline;
			this.Unit = unit;
			this.CustomFontFile = customFontFile;
			this.CustomFontFileFamilyIndex = customFontFileFamilyIndex;


		}
		#region [Properties]


		bool bold=false;
		/// <summary>
		/// Gets or sets a value that indicates whether this <see cref="Font"/> object is bold.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets a value that indicates whether this Font object is bold.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(false)]
		public bool Bold
		{
			get
			{
				return bold;
			}
			set
			{
				bold = value;
			}
		}

		string name="Arial";
		/// <summary>
		/// Gets or sets the face name of this <see cref="Font"/> object.
		/// </summary>		
		[TypeConverter(typeof(System.Drawing.FontConverter.FontNameConverter))]
		[DesignerProperty()]
		[Category("Font")]
		[Description("Gets or sets the face name of this Font object.")]
		[NotifyParentProperty(true)]
		[Editor(typeof(System.Drawing.Design.FontNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("Arial")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		bool italic=false;
		/// <summary>
		/// Gets or sets a value that indicates whether this <see cref="Font"/> object is italic.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets a value that indicates whether this Font object is italic.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(false)]
		public bool Italic
		{
			get
			{
				return italic;
			}
			set
			{
				italic = value;
			}
		}

		
		float size=8;
		/// <summary>
		/// Gets or sets the size of this <see cref="Font"/> object.
		/// </summary>		
		[Category("Font")]
		[Description("Gets or sets the size of this Font object.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(8)]
		public float Size
		{
			get
			{
				return size;
			}
			set
			{
				// Zero and negative sizes are rejected here because GDI+ cannot build a font with
				// them.
				if(value<=0.0)
				{
					throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684613282));
				}
				size=value;
			}
		}

		bool underline=false;
		/// <summary>
		/// Gets or sets a value that indicates whether this <see cref="Font"/> object is underlined.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets a value that indicates whether this Font object is underlined.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(false)]
		public bool Underline
		{
			get
			{
				return underline;
			}
			set
			{
				underline = value;
			}
		}

		bool strikeout=false;
		/// <summary>
		/// Gets or sets a value that indicates whether this <see cref="Font"/> object specifies a horizontal line through the font.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets a value that indicates whether this Font object specifies a horizontal line through the font.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(false)]
		public bool Strikeout
		{
			get
			{
				return strikeout;
			}
			set
			{
				strikeout = value;
			}
		}

		FontUnit unit = FontUnit.Point;
		/// <summary>
		/// Gets or sets a value that indicates the unit of measure for this <see cref="Font"/> object.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets the unit of measure for this Font object.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(typeof(FontUnit), "Point")] 
		public FontUnit Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
			}
		}

		string customFontFile=string.Empty;
		/// <summary>
		/// Gets or sets the custom font file.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets the custom font file to use for this Font object. It can be specified as a relative URL or full path pointing out to the custom font file on local disk or; as an identifier stored in the appSettings section of Web.config file.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue("")] 
		public string CustomFontFile
		{
			get
			{
				return customFontFile;
			}
			set
			{
				customFontFile = value;
			}
		}

		int customFontFileFamilyIndex=0;
		/// <summary>
		/// Gets or sets the font family index.
		/// </summary>
		[Category("Font")]
		[Description("Gets or sets the Font Family index of the type faces defined by the specified Custom Font File.")]
		[NotifyParentProperty(true)]
		[DesignerProperty()]
		[DefaultValue(0)] 
		public int CustomFontFileFamilyIndex
		{
			get
			{
				return customFontFileFamilyIndex;
			}
			set
			{
				// Negative indexes are clamped to 0 instead of being rejected.
				int cffami = 0;
				if(value > 0)
				{
					cffami = value;
				}
				customFontFileFamilyIndex = cffami;

			}
		}


		#endregion

		#region [Methods: Public]
		/// <summary>
		/// Overrides object's ToString to return Font in a String object.
		/// </summary>
		public override string ToString()
		{
			return this.ToString(System.Globalization.CultureInfo.CurrentCulture);
		}


		/// <summary>
		/// Overrides object's ToString to return Font in a String object.
		/// </summary>
		///		<returns>A string that represents the current Font.</returns>

		public string ToString(System.Globalization.CultureInfo culture)
		{
			return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Neodynamic.WebControls.ImageDraw.Font)).ConvertToString(null, culture, this);
		}


		#endregion

		#region [Methods: Internal]


		/// <summary>
		/// Gets a <see cref="System.Drawing.Font"/> representation of this font.
		/// </summary>
		/// <returns></returns>
		internal System.Drawing.Font ToSystemFont()
		{
			System.Drawing.Font gdiFont=new System.Drawing.Font(this.Name, this.Size, this.GetGdiFontStyle(), this.GDIUnit);
			return gdiFont;
		}


		/// <summary>
		/// Gets a <see cref="System.Drawing.Font"/> representation of this font, using a <see cref="System.Drawing.Text.PrivateFontCollection"/> object to 
		/// load a custom font if there is one specified.
		/// </summary>
		/// <param name="pfc"></param>
		/// <returns></returns>
		internal System.Drawing.Font ToSystemFontWithCollection(System.Drawing.Text.PrivateFontCollection pfc)
		{
			// When a custom file is set, it is resolved first through the configuration lookup.
			// Any failure while loading it, and an empty resolved name, fall back to the plain
			// named system font below.
			if(this.CustomFontFile != null && this.CustomFontFile.Length > 0)
			{
				try
				{
					string customFontFilename = string.Empty;

					customFontFilename = FontFileLoader.ResolveFilePath(this.CustomFontFile);

					if(customFontFilename != string.Empty )
					{
						return FontFileLoader.CreateCustomFont(pfc, this.CustomFontFileFamilyIndex, customFontFilename, this.Size, this.GetGdiFontStyle(), this.GDIUnit);
					}

				}
				catch
				{
				}

			}

			return this.ToSystemFont();


		}


		internal System.Drawing.FontStyle GetGdiFontStyle()
		{
			// Bold replaces Regular, and the other styles are ORed on. For example, Bold, Italic
			// and Underline give FontStyle.Bold | Italic | Underline.
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

			if(this.Bold)
			{
				style=System.Drawing.FontStyle.Bold;
			}
			if(this.Italic)
			{
				style= style | System.Drawing.FontStyle.Italic;
			}
			if(this.Underline)
			{
				style= style | System.Drawing.FontStyle.Underline;
			}
			if(this.Strikeout)
			{
				style= style | System.Drawing.FontStyle.Strikeout;
			}
			return style;
		}



		internal void CopyFrom(System.Drawing.Font gdiFont)
		{
			this.Name = gdiFont.Name;
			this.Size = gdiFont.Size;
			this.Bold = gdiFont.Bold;
			this.Italic = gdiFont.Italic;
			this.Strikeout = gdiFont.Strikeout;
			this.Underline = gdiFont.Underline;
			// GraphicsUnit values that have no FontUnit name of the same spelling map to Point.
			this.Unit = this.GetUIFontUnit(gdiFont.Unit);
			// A GDI+ font carries no custom file, so any custom file set earlier is cleared.
			this.CustomFontFile = string.Empty;
			this.CustomFontFileFamilyIndex = 0;
		}


		internal void LoadFromString(string font)
		{
			// An empty string leaves this font unchanged. A null string throws on its Length.
			if(font.Length != 0)
			{
				// This parses with the invariant culture so that stored strings do not depend on
				// the server culture. Properties are then copied one by one because the instance
				// itself must stay the same.
				Font f=(Font) System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(null, font);

				this.Name = f.Name;
				this.Size = f.Size;
				this.Bold = f.Bold;
				this.Italic = f.Italic;
				this.Strikeout = f.Strikeout;
				this.Underline = f.Underline;
				this.Unit = f.Unit;
				this.CustomFontFile = f.CustomFontFile;
				this.CustomFontFileFamilyIndex = f.CustomFontFileFamilyIndex;
			}

		}


		internal string ToInvariantString()
		{
			return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(this);
		}


		#endregion

		#region [Methods: Private]



		private System.Drawing.GraphicsUnit GDIUnit
		{
			get
			{
				return ToGraphicsUnit(this.Unit);
			}
		}

		internal static System.Drawing.GraphicsUnit ToGraphicsUnit(FontUnit fu)
		{

			try
			{
				// This mapping works by enum name, so FontUnit members have to be spelled like
				// GraphicsUnit members. Unmatched names map to Point.
				return (System.Drawing.GraphicsUnit)Enum.Parse(typeof(System.Drawing.GraphicsUnit), fu.ToString());
			}
			catch
			{
				return System.Drawing.GraphicsUnit.Point;
			}
		}

		private FontUnit GetUIFontUnit(System.Drawing.GraphicsUnit gu)
		{

			try
			{
				return (FontUnit)Enum.Parse(typeof(FontUnit), gu.ToString());
			}
			catch
			{
				return FontUnit.Point;
			}
		}

		#endregion



	}
}
