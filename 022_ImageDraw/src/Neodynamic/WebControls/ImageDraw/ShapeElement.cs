using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using Neodynamic.WebControls.ImageDraw;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents an element Shape.
	/// </summary>
	public abstract class ShapeElement : Element
	{
		/// <summary>
		/// Base for elements that draw styled text. Subclasses get copying through CopyTo.
		/// </summary>
		protected ShapeElement()
		{
		}

        
        /// <summary>
        /// Gets or sets the text of this ShapeElement object.
        /// </summary>
		[DefaultValue(""), Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the text")]
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
			}
		}

        /// <summary>
        /// Gets the font of the text of this ShapeElement object.
        /// </summary>
		[DefaultValue(typeof(Font), null), NotifyParentProperty(true), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets the font of the text"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Font Font
		{
			get
			{
				// Created on first read as Arial 12. There is no setter, so changes are made on
				// the Font object itself, as CopyTo does.
				if (_Font == null)
					_Font = new Font("Arial", 12);
				return _Font;
			}
		}


        /// <summary>
        /// Gets or sets the foreground color of this ShapeElement object.
        /// </summary>
		[DefaultValue(typeof(Color), "Black"), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the foreground color of the text")]
		public Color TextForeColor
		{
			get
			{
				return _ForeColor;
			}
			set
			{
				_ForeColor = value;
			}
		}


		/// <summary>
		/// Gets or sets the color of the border along the outline of the text.
		/// </summary>
		[DefaultValue(typeof(Color), "Black"), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the color of the border along the outline of the text")]
		public Color TextStrokeColor
		{
			get
			{
				return _OutlineColor;
			}
			set
			{
				_OutlineColor = value;
			}
		}


		/// <summary>
		/// Gets or sets the width of the border along the outline of the text.
		/// </summary>
		[DefaultValue(0), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the width of the border along the outline of the text")]
		public int TextStrokeWidth
		{
			get
			{
				return _OutlineWidth;
			}
			set
			{
				_OutlineWidth = value;
			}
		}

        
        /// <summary>
		/// Gets or sets the quality of the text.
		/// </summary>
		[DefaultValue(typeof(TextRenderingHint), "AntiAlias"), DesignerProperty, Category("Appearance"), Description("Gets or sets the quality of the text.")]
		public TextRenderingHint TextQuality
		{
			get
			{
				return _TextQuality;
			}
			set
			{
				_TextQuality = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the text.
		/// </summary>
		[DefaultValue(typeof(ContentAlignment), "MiddleCenter"), DesignerProperty, Category("Appearance"), Description("Gets or sets the alignment of the text.")]
		public ContentAlignment TextAlignment
		{
			get
			{
				return _TextAlignment;
			}
			set
			{
				_TextAlignment = value;
			}
		}

		
        /// <summary>
		/// Gets the amount of space around text in this shape.
		/// </summary>
		[DefaultValue(typeof(Padding), null), NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets the amount of space around text in a shape."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Padding TextPadding
		{
			get
			{
				// Created lazily with all four sides at zero. It is read-only, so callers adjust
				// its sides instead of replacing it.
				if (_Padding == null)
					_Padding = new Padding(0, 0, 0, 0);
				return _Padding;
			}
		}


        /// <summary>
		/// Gets or sets the border width.
		/// </summary>
		[DefaultValue(1), NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets or sets the border width.")]
		public int StrokeWidth
		{
			get
			{
				return _StrokeWidth;
			}
			set
			{
                // Zero is accepted and only negative widths throw.
                if (value < 0)
                    throw new System.ArgumentException("StrokeWidth is invalid. It must be greater then zero.", "value");
                
                _StrokeWidth = value;
			}
		}


		/// <summary>
		/// Gets or sets the border dash style.
		/// </summary>
		[DefaultValue(typeof(DashStyle), "Solid"), DesignerProperty, Category("Appearance"), Description("Gets or sets the border dash style."), NotifyParentProperty(true)]
		public DashStyle StrokeDashStyle
		{
			get
			{
				return _StrokeDashStyle;
			}
			set
			{
				_StrokeDashStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the join style for the ends of two consecutive segments in this shape.
		/// </summary>
		[DefaultValue(typeof(LineJoin), "Miter"), NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets or sets the join style for the ends of two consecutive segments in a figure or shape.")]
		public virtual LineJoin StrokeLineJoinStyle
		{
			get
			{
				return _LineJoin;
			}
			set
			{
				_LineJoin = value;
			}
		}

      
        /// <summary>
		/// Gets the border's fill style.
		/// </summary>
		[DefaultValue(typeof(Fill), null), NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets the border's fill style."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Fill StrokeFill
		{
			get
			{
				// Created lazily as a solid black fill. It is changed through the Fill object,
				// never replaced.
				if (_OutlineFill == null)
					_OutlineFill = new Fill(Color.Black);
				return _OutlineFill;
			}
		}


		/// <summary>
		/// Gets or sets whether stroke is antialiased.
		/// </summary>
		[DefaultValue(true), NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets or sets whether stroke is antialiased.")]
		public bool StrokeAntialias 
		{ 
			get { return _StrokeAntialias; } 
			set { _StrokeAntialias = value; } 
		}
    
		
		/// <summary>
        /// Gets or sets the shape roundness.
        /// </summary>
        [DefaultValue(0), DesignerProperty, Category("Appearance"), Description("Gets or sets the shape roundness")]
        public int Roundness
        {
            get
            {
                return _Roundness;
            }
            set
            {
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("value", "Roundness must be greater than or equal to zero");

                _Roundness = value;
            }
        }


        
        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a ShapeElement object.
        /// </summary>
        [DefaultValue(""), DesignerProperty, Category("Data"), Description("Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a ShapeElement object.")]
        [TypeConverterAttribute(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string DataTextField
        {
            get
            {
                return _DataTextField;
            }
            set
            {
                _DataTextField = value;
            }
        }


        /// <summary>
        /// Gets or sets the string that specifies the format in which the text for each ShapeElement object is rendered.
        /// </summary>
        [DefaultValue(""), DesignerProperty, Category("Data"), Description("Gets or sets the string that specifies the format in which the text for each ShapeElement object is rendered.")]
        public string DataTextFormatString
        {
            get
            {
                return _DataTextFormatString;
            }
            set
            {
                _DataTextFormatString = value;

            }
        }


        /// <summary>
        /// Gets or sets the text displayed for a field when the field's value is null.
        /// </summary>
        [DefaultValue(""), DesignerProperty, Category("Behavior"), Description("Gets or sets the text displayed for a field when the field's value is null.")]
        public string NullDisplayText
        {
            get
            {
                return _NullDisplayText;
            }
            set
            {
                _NullDisplayText = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether empty string values ("") are automatically converted to null values when the data field is updated in the data source.
        /// </summary>
        [DefaultValue(true), DesignerProperty, Category("Behavior"), Description("Gets or sets a value indicating whether empty string values (\"\") are automatically converted to null values when the data field is updated in the data source.")]
        public bool ConvertEmptyStringToNull
        {
            get { return _ConvertEmptyStringToNull; }
            set { _ConvertEmptyStringToNull = value; }
        }


        /// <summary>
		/// Gets or sets whether the text should draw right-to-left for RTL languages.
		/// </summary>
		[DefaultValue(false), DesignerProperty, Category("Behavior"), Description("Gets or sets whether the text should draw right-to-left for RTL languages.")]
		public bool RightToLeft
		{
			get
			{
				return _RightToLeft;
			}
			set
			{
				_RightToLeft = value;
			}
		}


        /// <summary>
        /// Gets or sets the series of colors of the borders along the outline of the text,
        /// in hexadecimal RGB notation and separated by commas (e.g. fefefe,FFBF60,000000).
        /// </summary>
        [DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the serie of colors of the borders along the outline of the text. The colors must be specified in hexadecimal (hex) notation for the combination of Red, Green, and Blue channel values (RGB). Colors must be also separated by commas.")]
        public string TextMultiStrokeColors
        {
            // Kept as the raw comma-separated string. Nothing in this class parses or validates
            // it.
            get { return _TextMultiStrokeColors; }
            set { _TextMultiStrokeColors = value; }
        }


        /// <summary>
        /// Gets or sets the widths of the borders along the outline of the text,
        /// as integer numbers separated by commas (e.g. 1,1,2,3,4).
        /// </summary>
        [DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), DesignerProperty, Category("Appearance"), Description("Gets or sets the widths of the borders along the outline of the text. The widths of the borders must be specified as integer numbers and separated by commas.")]
        public string TextMultiStrokeWidths
        {
            get { return _TextMultiStrokeWidths; }
            set { _TextMultiStrokeWidths = value; }
        }

        

        /// <summary>
        /// Despite its name, the parameter is the destination: values flow from this element into
        /// it. Font and StrokeFill are copied through string round-trips, and Padding is copied
        /// side by side, so the target keeps its own objects rather than sharing them. Dpi and
        /// Visible are inherited members.
        /// </summary>
        internal virtual void CopyTo(ShapeElement source)
        {
            source.Font.LoadFromString(this.Font.ToInvariantString());
            // Roundness and StrokeWidth go through their setters, but the values were already
            // validated on this element.
            source.Roundness = this.Roundness;
            source.StrokeDashStyle = this.StrokeDashStyle;
            source.StrokeFill.AssignFromString(this.StrokeFill.ToString());
            source.StrokeLineJoinStyle = this.StrokeLineJoinStyle;
            source.StrokeWidth = this.StrokeWidth;
            source.Text = this.Text;
            source.TextAlignment = this.TextAlignment;
            source.TextForeColor = this.TextForeColor;
            source.TextPadding.Bottom = this.TextPadding.Bottom;
            source.TextPadding.Left = this.TextPadding.Left;
            source.TextPadding.Right = this.TextPadding.Right;
            source.TextPadding.Top = this.TextPadding.Top;
            source.TextQuality = this.TextQuality;
            source.TextStrokeColor = this.TextStrokeColor;
            source.TextStrokeWidth = this.TextStrokeWidth;
            source.DataTextField = this.DataTextField;
            source.DataTextFormatString = this.DataTextFormatString;
            source.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
            source.NullDisplayText = this.NullDisplayText;
            source.StrokeAntialias = this.StrokeAntialias;
            source.Dpi = this.Dpi;
            source.RightToLeft = this.RightToLeft;
            source.Visible = this.Visible;
            source.TextMultiStrokeColors = this.TextMultiStrokeColors;
            source.TextMultiStrokeWidths = this.TextMultiStrokeWidths;
        }

        #region Private Members

        private string _Text = string.Empty;
        private Color _ForeColor = Color.Black;
        private Color _OutlineColor = Color.Black;
        private int _OutlineWidth;
        private ContentAlignment _TextAlignment = ContentAlignment.MiddleCenter;
        private TextRenderingHint _TextQuality = TextRenderingHint.AntiAlias;
        private Font _Font;
        private Padding _Padding;
        /// <summary>
        /// An uninitialized enum field is 0, which is DashStyle.Solid. This matches the
        /// DefaultValue attribute, and the same holds for LineJoin.Miter below.
        /// </summary>
        private DashStyle _StrokeDashStyle;
        private Fill _OutlineFill;
        private int _StrokeWidth = 1;
        private LineJoin _LineJoin;
        private int _Roundness;
        private string _DataTextField = string.Empty;
        private string _DataTextFormatString = string.Empty;
        private string _NullDisplayText = string.Empty;
        private bool _ConvertEmptyStringToNull = true;
        private bool _StrokeAntialias = true;
        private bool _RightToLeft;
        private string _TextMultiStrokeColors = string.Empty;
        private string _TextMultiStrokeWidths = string.Empty;

        #endregion
    }
}
