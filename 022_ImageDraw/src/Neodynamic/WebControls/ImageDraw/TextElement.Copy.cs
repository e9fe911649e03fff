/*
 * Renders a text element either into a new bitmap (agb) or straight onto a caller's Graphics
 * (ctb), and saves and restores its settings through view state Pairs, XML and Clone. Both drawing
 * paths first resolve the text, falling back to NullDisplayText or a fixed ey.awi string when it
 * is empty. When Dpi is not 96, both rescale the element's own size and stroke properties in
 * place, then restore them from a Clone snapshot in a finally block. They then build a
 * StringFormat and measure or lay out the text by Sizing, AutoSize and Multiline before calling
 * co.agl. SaveViewState omits default values, so LoadViewState depends on constructor defaults
 * being in place.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Provides an element that displays text
	/// </summary>
	public class TextElement : Element, cm, IStateManager
	{
		/// <summary>
		/// Raw text as set; rendering replaces a null value, or an empty one when
		/// _convertEmptyStringToNull is true, with _nullDisplayText without changing this field.
		/// </summary>
		private string _textValue;
		private Color _foreColor;
		private Color _strokeColor;
		/// <summary>
		/// Single outline width; when above zero its string form is used for measuring in place of
		/// _multiStrokeWidths.
		/// </summary>
		private int _strokeWidth;
		private bool _autoSize;
		private bool _multiline;
		private ContentAlignment _textAlignment;
		private TextRenderingHint _textQuality;
		/// <summary>
		/// The element's own font description, which carries CustomFontFile and Name; each render
		/// converts it through ckh into a System.Drawing.Font that is disposed when that render
		/// ends.
		/// </summary>
		private Font _font;
		private string _dataTextField;
		private string _dataTextFormatString;
		private string _nullDisplayText;
		private bool _convertEmptyStringToNull;
		private bool _rightToLeft;
		/// <summary>
		/// Comma-separated lists kept as raw strings; widths are parsed only when used and are
		/// rescaled by ScaleWidthList when Dpi is not 96.
		/// </summary>
		private string _multiStrokeColors;
		private string _multiStrokeWidths;
		/// <summary>
		/// Any value other than None takes precedence over AutoSize when agb and ctb measure and
		/// draw.
		/// </summary>
		private TextSizing _sizing;

		#region Constructors
		/// <summary>
		/// Creates an instance of a TextElement object.
		/// </summary>
		public TextElement()
			:
			this(0, 0, string.Empty, new Font(ey.awi(749737247), 20), Color.Black, Color.Black, 0)
		{
		}

		/// <summary>
		/// Creates an instance of a TextElement object specifying the Text, Font, ForeColor, Stroke and StrokeWidth properties.
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="font">The font of the text.</param>
		/// <param name="foreColor">The foreground color of the text.</param>
		/// <param name="strokeColor">The color of the lines along the outline of the text.</param>
		/// <param name="strokeWidth">The width of the lines along the outline of the text.</param>
		public TextElement(string text, Font font, Color foreColor, Color strokeColor, int strokeWidth)
			:
			this(0, 0, text, font, foreColor, strokeColor, strokeWidth)
		{
		}

		/// <summary>
		/// Internal use. Do not use it in client code.
		/// </summary>
		internal TextElement(int x, int y, string text, Font font, Color foreColor, Color strokeColor, int strokeWidth)
		{
			// These defaults are the same values SaveViewState treats as defaults and leaves out,
			// so an element built here and then given saved state ends up matching the saved
			// element.
			_textValue = string.Empty;
			_foreColor = Color.Black;
			_strokeColor = Color.Black;

			_autoSize = true;
			_textAlignment = ContentAlignment.TopLeft;
			_textQuality = TextRenderingHint.AntiAlias;
			_dataTextField = string.Empty;
			_dataTextFormatString = string.Empty;
			_nullDisplayText = string.Empty;
			_convertEmptyStringToNull = true;
			_multiStrokeColors = string.Empty;
			_multiStrokeWidths = string.Empty;

			// _x and _y belong to the base Element; both public constructors pass 0, 0.
			_x = x;
			_y = y;
			_textValue = text;
			_font = font;
			_foreColor = foreColor;
			_strokeColor = strokeColor;
			StrokeWidth = strokeWidth;
		}
		#endregion

		/// <summary>
		/// Gets or sets the text
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the text"),
		Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string Text
		{
			get
			{
				return _textValue;
			}

			set
			{
				_textValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a TextElement object.
		/// </summary>
		[TypeConverterAttribute(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
		[hf]
		[DefaultValue("")]
		[Category("Data")]
		[Description("Gets or sets the name of the field from the data source that contains the values to bind to the Text property of a TextElement object.")]
		public string DataTextField
		{
			get
			{
				return _dataTextField;
			}
			set
			{
				_dataTextField = value;
			}
		}

		/// <summary>
		/// Gets or sets the string that specifies the format in which the text for each TextElement object is rendered.
		/// </summary>
		[hf]
		[DefaultValue("")]
		[Category("Data")]
		[Description("Gets or sets the string that specifies the format in which the text for each TextElement object is rendered.")]
		public string DataTextFormatString
		{
			get
			{
				return _dataTextFormatString;
			}

			set
			{
				_dataTextFormatString = value;
			}
		}

		/// <summary>
		/// Gets or sets the text displayed for a field when the field's value is null.
		/// </summary>
		[hf]
		[DefaultValue("")]
		[Category("Behavior")]
		[Description("Gets or sets the text displayed for a field when the field's value is null.")]
		public string NullDisplayText
		{
			// Read only at render time by agb and ctb, where it replaces a null Text, and an empty
			// Text when ConvertEmptyStringToNull is true.
			get
			{
				return _nullDisplayText;
			}

			set
			{
				_nullDisplayText = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether empty string values ("") are automatically converted to null values when the data field is updated in the data source.
		/// </summary>
		[hf]
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Gets or sets a value indicating whether empty string values (\"\") are automatically converted to null values when the data field is updated in the data source.")]
		public bool ConvertEmptyStringToNull
		{
			// At render, true makes an empty Text show NullDisplayText; false keeps the empty
			// string, which then follows the same path as having no text at all.
			get
			{
				return _convertEmptyStringToNull;
			}

			set
			{
				_convertEmptyStringToNull = value;
			}
		}

		/// <summary>
		/// Gets the font of the text
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Font), (string)null)]
		[hf]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		[Description("Gets the font of the text")]
		public Font Font
		{
			get
			{
				// Recreated lazily when null, so this getter never returns null; the fallback is
				// the same size-20 font the parameterless constructor uses.
				if (_font == null)
					_font = new Font(ey.awi(749737247), 20);
				return _font;
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of the text
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "Black")]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the foreground color of the text")]
		public Color ForeColor
		{
			get
			{
				return _foreColor;
			}

			set
			{
				_foreColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the border along the outline of the text
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "Black")]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the color of the border along the outline of the text")]
		public Color StrokeColor
		{
			get
			{
				return _strokeColor;
			}

			set
			{
				_strokeColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the border along the outline of the text
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(0)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the width of the border along the outline of the text")]
		public Int32 StrokeWidth
		{
			// When above zero, its value as a string is passed for measuring instead of
			// MultiStrokeWidths. When Dpi is not 96 it is rescaled for the length of a render and
			// then restored.
			get
			{
				return _strokeWidth;
			}

			set
			{
				_strokeWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this TextElement object is automatically resized to display its entire contents.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets whether this TextElement object is automatically resized to display its entire contents.")]
		public bool AutoSize
		{
			// True makes agb size the bitmap from the measured text; false uses Width and Height
			// and lets CreateStringFormat apply TextAlignment with word-ellipsis trimming. It also
			// gates Dpi scaling of the font size, which happens when this is false, or when it is
			// true and StrokeWidth is above zero.
			get
			{
				return _autoSize;
			}
			set
			{
				_autoSize = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the text can span more than one line.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets whether the text can span more than one line.")]
		public bool Multiline
		{
			// False sets NoWrap in the string format; true, together with AutoSize and a nonzero
			// Width, makes agb measure the text wrapped to Width.
			get
			{
				return _multiline;
			}
			set
			{
				_multiline = value;
			}
		}

		/// <summary>
		/// Gets or sets the quality of the text.
		/// </summary>
		[DefaultValue(TextRenderingHint.AntiAlias)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the quality of the text.")]
		public TextRenderingHint TextQuality
		{
			get
			{
				return _textQuality;
			}
			set
			{
				_textQuality = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the text.
		/// </summary>
		[DefaultValue(ContentAlignment.TopLeft)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the alignment of the text.")]
		public ContentAlignment TextAlignment
		{
			// Applied only when AutoSize is false; auto-sized text keeps the StringFormat's
			// default near alignment on both axes.
			get
			{
				return _textAlignment;
			}
			set
			{
				_textAlignment = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the text should draw right-to-left for RTL languages.
		/// </summary>
		[hf]
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Gets or sets whether the text should draw right-to-left for RTL languages.")]
		public bool RightToLeft
		{
			get
			{
				return _rightToLeft;
			}
			// Adds DirectionRightToLeft to the format flags alongside any NoWrap flag.
			set
			{
				_rightToLeft = value;
			}
		}

		/// <summary>
		/// Gets or sets the serie of colors of the borders along the outline of the text. The colors must be specified in
		/// hexadecimal (hex) notation for the combination of Red, Green, and Blue channel values (RGB). Colors must be also
		/// separated by commas.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the serie of colors of the borders along the outline of the text. The colors must be specified in hexadecimal (hex) notation for the combination of Red, Green, and Blue channel values (RGB). Colors must be also separated by commas.")]
		public string MultiStrokeColors
		{
			get
			{
				return _multiStrokeColors;
			}
			set
			{
				_multiStrokeColors = value;
			}
		}

		/// <summary>
		/// Gets or sets the widths of the borders along the outline of the text. The widths of the borders must be specified
		/// as integer numbers and separated by commas.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("")]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the widths of the borders along the outline of the text. The widths of the borders must be specified as integer numbers and separated by commas.")]
		public string MultiStrokeWidths
		{
			// Used for measuring only when IsWidthList accepts it and StrokeWidth is not above
			// zero. For example, "2,x" is rejected as a whole rather than entry by entry.
			get
			{
				return _multiStrokeWidths;
			}
			set
			{
				_multiStrokeWidths = value;
			}
		}

		/// <summary>
		/// Gets or sets the text sizing.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(TextSizing.None)]
		[hf]
		[Category("Appearance")]
		[Description("Gets or sets the text sizing.")]
		public TextSizing Sizing
		{
			// With anything but None, the text is measured once and drawn scaled by a horizontal
			// and a vertical ratio toward Width, Height or both.
			get
			{
				return _sizing;
			}
			set
			{
				_sizing = value;
			}
		}

		/// <summary>
		/// Returns a new bitmap holding the rendered text. It returns null when there is nothing to
		/// show, or when any step throws. Auto-sized and Sizing results are passed through co.czm
		/// before they are returned.
		/// </summary>
		Bitmap cm.agb()
		{
			var text = Text;

			// A null text falls back to NullDisplayText; an empty text falls back only when
			// ConvertEmptyStringToNull is true. For example, Text "" with NullDisplayText "n/a"
			// renders "n/a".
			if (text == null)
			{
				if (NullDisplayText != null)
					text = NullDisplayText;
			}
			else if (text.Length == 0 && ConvertEmptyStringToNull && (NullDisplayText != null))
				text = NullDisplayText;

			// With still nothing to draw, cn.agf() chooses between drawing a fixed ey.awi string
			// and returning null without creating a bitmap.
			if ((text == null || text.Length == 0))
			{
				if (cn.agf())
					text = ey.awi(749755524);
				else
					return null;
			}
			System.Drawing.Font fcollapsed;
			StringFormat gFormat;
			Bitmap gBitmap;
			TextElement _OriginalObject = null;

			// The element's own properties are rescaled in place so every measuring and drawing
			// call below sees the scaled values. The clone taken first is the snapshot that the
			// finally block restores from, even when drawing throws.
			if (Dpi != 96)
			{
				_OriginalObject = this.Clone() as TextElement;

				// Font size is scaled when AutoSize is off, or when it is on and there is a
				// stroke. Auto-sized text without a stroke keeps its size here; in that branch Dpi
				// is passed to the measuring call instead.
				if ((AutoSize && StrokeWidth > 0) || !AutoSize)
					this.Font.Size = am.aat(this.Font.Size, Dpi);

				StrokeWidth = am.cyh(StrokeWidth, Dpi);
				Height = am.cyh(Height, Dpi);
				Width = am.cyh(Width, Dpi);
				// Each list entry is rescaled with integer arithmetic; for example, "2,4" at Dpi
				// 300 becomes "6,12".
				MultiStrokeWidths = ScaleWidthList(MultiStrokeWidths);
			}
			fcollapsed = null;

			try
			{
				RectangleF gSize = RectangleF.Empty;
				float gHorzRatio = 1.0f, gVertRatio = 1.0f;
				string gStr = null;

				using (PrivateFontCollection privateFontCollection = new PrivateFontCollection())
				{
					// A custom font file routes ckh through the PrivateFontCollection, whose using
					// block stays open across all measuring and drawing below.
					if (Font.CustomFontFile == null || Font.CustomFontFile.Length == 0)
						fcollapsed =  Font.ckh();
					else if (Font.CustomFontFile != null && Font.CustomFontFile.Length > 0)
						fcollapsed =  Font.ckh(privateFontCollection);
					else if (Font.Name != null && Font.Name.Length > 0)
						fcollapsed =  Font.ckh();
					else
						fcollapsed = SystemFonts.DefaultFont;

					// The format is disposed at the end of this block, after every measuring and
					// drawing call that uses it has finished.
					using (gFormat = CreateStringFormat())
					{
						gSize = RectangleF.Empty;
						// all stays true except on the auto-size path with no stroke at all, and
						// it is passed only to the drawing call used when Sizing is None.
						var all = true;
						Size gControlSize = Size.Empty;
						// Stays empty unless both Sizing and AutoSize are off.
						var rectText = new RectangleF(RectangleF.Empty.X, RectangleF.Empty.Y, RectangleF.Empty.Width, RectangleF.Empty.Height);

						if (Sizing != TextSizing.None)
						{
							// When any stroke is set, the measuring call also receives the widths:
							// StrokeWidth as a string when it is above zero, otherwise the whole
							// MultiStrokeWidths list. For example, StrokeWidth 3 with the list
							// "1,2" measures with "3".
							if ((StrokeWidth > 0) || IsWidthList(MultiStrokeWidths))
							{
								gStr = (StrokeWidth > 0) ? StrokeWidth.ToString() : MultiStrokeWidths;
								gSize = co.agl(text, fcollapsed, PointF.Empty, gFormat, gStr);
							}
							else
								gSize = co.agl(text, fcollapsed, PointF.Empty, gFormat);
							
							// Suppose the text measures 100x40 and the target is Width 200, Height
							// 60. Stretch gives ratios 2.0 and 1.5 and a 200x60 bitmap. FitToWidth
							// gives 2.0 for both and a height of round(40*2)=80. FitToHeight gives
							// 1.5 for both and a width of round(100*1.5)=150.
							if (Sizing == TextSizing.Stretch)
							{
								gHorzRatio = (float)Width / gSize.Width;
								gVertRatio = (float)Height / gSize.Height;
								
								gControlSize.Width = Width;
								gControlSize.Height = Height;
							}
							else if (Sizing == TextSizing.FitToWidth)
							{
								gHorzRatio = (float)Width / gSize.Width;
								gVertRatio = gHorzRatio;
								gControlSize.Width = Width;
								gControlSize.Height = (int)System.Math.Round(gSize.Height * gVertRatio);
							}
							else //FitToHeight
							{
								gVertRatio = (float)Height / gSize.Height;
								gHorzRatio = gVertRatio;
								gControlSize.Height = Height;
								gControlSize.Width = (int)System.Math.Round(gSize.Width * gHorzRatio);
							}
						}
						else if (AutoSize)
						{
							if ((StrokeWidth > 0) || IsWidthList(MultiStrokeWidths))
							{
								gStr = (StrokeWidth > 0) ? StrokeWidth.ToString() : MultiStrokeWidths;
								gSize = co.agl(text, fcollapsed, PointF.Empty, gFormat, gStr);
							}
							else
							{
								all = false;
								// Single-line text, or a zero Width, is measured without a limit;
								// otherwise Width is the wrapping limit.
								if (Multiline == false || Width == 0)
									gSize.Size = co.agl(text, fcollapsed, gFormat, Dpi);
								else
									gSize.Size = co.agl(text, fcollapsed, Width, gFormat, Dpi);

							}
							// The bitmap takes the measured size rounded to whole pixels, for
							// example 120.6x30.4 becomes 121x30.
							gControlSize.Width = (int)System.Math.Round(gSize.Width);
							gControlSize.Height = (int)System.Math.Round(gSize.Height);
						}
						else
						{
							// Fixed size: the layout rectangle is the full Width x Height at the
							// origin, so TextAlignment positions the text inside it.
							rectText = new RectangleF(RectangleF.Empty.X, RectangleF.Empty.Y, Width, Height);
							gControlSize.Width = Width;
							gControlSize.Height = Height;
						}

						// A zero width or height makes the Bitmap constructor throw an
						// ArgumentException, which the catch below turns into a null result.
						gBitmap = new Bitmap(gControlSize.Width, gControlSize.Height, PixelFormat.Format32bppArgb);

						// Only measured bitmaps get Dpi as their resolution; fixed-size ones keep
						// the default resolution.
						if (AutoSize || Sizing != TextSizing.None)
							gBitmap.SetResolution(Dpi, Dpi);
							
						using (Graphics g = Graphics.FromImage(gBitmap))
						{
							// Pixels the text does not cover stay fully transparent.
							g.Clear(Color.Transparent);

							// The Sizing path draws with the ratios and the measured bounds. The
							// other path draws into rectText with the stroke color, the stroke
							// width and the width list.
							if (Sizing != TextSizing.None)
								co.agl(g, text, fcollapsed, ForeColor, gFormat, TextQuality, gStr, MultiStrokeColors, gHorzRatio, gVertRatio, gSize);
							else
							{
								int maxWidth = 0;

								// maxWidth is Width only for auto-sized multiline text and 0 in
								// every other case.
								if (AutoSize && Multiline)
									maxWidth = Width;

								co.agl(g, text, fcollapsed, ForeColor, StrokeColor, StrokeWidth, gFormat, TextQuality, rectText, all, maxWidth, Dpi, MultiStrokeWidths, MultiStrokeColors);
							}

						}

						// When cn.agf() is true and a data field is bound, the object from
						// hg.bpd() is passed to co.agl at a point that places its size against the
						// bottom-right corner. For example, a 200x60 bitmap with a 16x16 size
						// gives (184, 44).
						if (cn.agf() && !string.IsNullOrEmpty(DataTextField))
						{
							using (Graphics g = Graphics.FromImage(gBitmap))
							{
								var si = hg.bpd().Size;
								var lo = new Point(gBitmap.Width - si.Width, gBitmap.Height - si.Height);
								co.agl(hg.bpd(), g, lo);
							}
						}

						// Measured bitmaps are replaced by the result of co.czm, which is given
						// the Dpi resolution again. The source bitmap is disposed here because
						// only the replacement leaves the method.
						if (AutoSize || Sizing != TextSizing.None)
						{
							var cropped = co.czm(gBitmap);
							cropped.SetResolution(Dpi, Dpi);
							
							gBitmap.Dispose();
							gBitmap = null;
							
							return cropped;
						}
					}

					// Fixed-size bitmaps are returned as drawn, and disposing them becomes the
					// caller's job.
					return gBitmap;
				}
			}
			catch
			{
				// Any failure in measuring or drawing yields null rather than an exception,
				// because execution falls through to the final return null.
				gBitmap = null;
			}
			finally
			{
				// The System.Drawing.Font built for this call is disposed here whether drawing
				// succeeded or not.
				if (fcollapsed != null)
				{
					fcollapsed.Dispose();
					fcollapsed = null;
				}

				// Undoes the Dpi scaling from the snapshot. The font-size condition is checked
				// before StrokeWidth is restored, so it sees the scaled stroke width.
				if (Dpi != 96 && _OriginalObject != null)
				{
					if ((AutoSize && StrokeWidth > 0) || !AutoSize)
					this.Font.Size = _OriginalObject.Font.Size;
						
					StrokeWidth = _OriginalObject.StrokeWidth;
					Height = _OriginalObject.Height;
					Width = _OriginalObject.Width;
					MultiStrokeWidths = _OriginalObject.MultiStrokeWidths;
				}
			}
			return null;
		}

		/// <summary>
		/// Draws the element onto the caller's Graphics at (x, y) instead of into a new bitmap. It
		/// resolves the text and applies and restores Dpi scaling the same way agb does, but never
		/// sizes or post-processes a bitmap, and it ends silently on any failure.
		/// </summary>
		internal void ctb(Graphics graphics, float x, float y)
		{
			var text = Text;

			if (text == null)
			{
				if (NullDisplayText != null)
					text = NullDisplayText;
			}
			else if (text.Length == 0 && ConvertEmptyStringToNull && (NullDisplayText != null))
				text = NullDisplayText;

			if ((text == null || text.Length == 0))
			{
				if (cn.agf())
					text = ey.awi(749755524);
				else
					return;
			}
			System.Drawing.Font fcollapsed;
			TextElement _OriginalObject = null;

			// The same in-place Dpi scaling and clone snapshot as in agb; the finally block below
			// restores the values.
			if (Dpi != 96)
			{

				_OriginalObject = (TextElement)this.Clone();

				if ((AutoSize && StrokeWidth > 0) || !AutoSize)
					this.Font.Size = am.aat(this.Font.Size, Dpi);

				StrokeWidth = am.cyh(StrokeWidth, Dpi);
				Height = am.cyh(Height, Dpi);
				Width = am.cyh(Width, Dpi);
				MultiStrokeWidths = ScaleWidthList(MultiStrokeWidths);
			}
			fcollapsed = null;

			try
			{
				using (PrivateFontCollection privateFontCollection = new PrivateFontCollection())
				{
					if (Font.CustomFontFile == null || Font.CustomFontFile.Length == 0)
						fcollapsed =  Font.ckh();
					else if (Font.CustomFontFile != null && Font.CustomFontFile.Length > 0)
						fcollapsed =  Font.ckh(privateFontCollection);
					else if (Font.Name != null && Font.Name.Length > 0)
						fcollapsed =  Font.ckh();
					else
						fcollapsed = SystemFonts.DefaultFont;

					using (StringFormat gFormat = CreateStringFormat())
					{
						RectangleF gSize = RectangleF.Empty;
						RectangleF rectText = RectangleF.Empty;
						var all = true;
						string gStr = null;
						float gHorzRatio = 1.0f, gVertRatio = 1.0f;

						// The ratios follow the same rules as in agb; no bitmap size is derived
						// because the caller's drawing surface is used.
						if (Sizing != TextSizing.None)
						{
							if ((StrokeWidth > 0) || IsWidthList(MultiStrokeWidths))
							{
								gStr = (StrokeWidth > 0) ? StrokeWidth.ToString() : MultiStrokeWidths;
								gSize = co.agl(text, fcollapsed, PointF.Empty, gFormat, gStr);
							}
							else
								gSize = co.agl(text, fcollapsed, PointF.Empty, gFormat);

							if (Sizing == TextSizing.Stretch)
							{
								gHorzRatio = Width / gSize.Width;
								gVertRatio = Height / gSize.Height;
							}
							else if (Sizing == TextSizing.FitToWidth)
							{
								gHorzRatio = Width / gSize.Width;
								gVertRatio = gHorzRatio;
							}
							else //FitToHeight
							{
								gVertRatio = Height / gSize.Height;
								gHorzRatio = gVertRatio;
							}
						}
						else
							rectText = new RectangleF(x, y, Width, Height);

						if (Sizing != TextSizing.None)
						{
							// This shifts the caller's graphics by (x, y) for this draw only. The
							// saved state is restored afterwards.
							GraphicsState gState = graphics.Save();
							try
							{
								graphics.TranslateTransform(x, y);
								co.agl(graphics, text, fcollapsed, ForeColor, gFormat, TextQuality, gStr, MultiStrokeColors, gHorzRatio, gVertRatio, gSize);
							}
							finally
							{
								graphics.Restore(gState);
							}
						}
						else
							co.agl(graphics, text, fcollapsed, ForeColor, StrokeColor, StrokeWidth, gFormat, TextQuality, rectText, all, 0, Dpi, MultiStrokeWidths, MultiStrokeColors);
					}
				}
			}
			catch
			{
				// Failures are swallowed; the finally block still disposes the font and restores
				// any Dpi-scaled values.
				return;
			}
			finally
			{
				if (fcollapsed != null)
				{
					fcollapsed.Dispose();
					fcollapsed = null;
				}

				if (Dpi != 96 && _OriginalObject != null)
				{
					if ((AutoSize && StrokeWidth > 0) || !AutoSize)
						this.Font.Size = _OriginalObject.Font.Size;
					
					StrokeWidth = _OriginalObject.StrokeWidth;
					Height = _OriginalObject.Height;
					Width = _OriginalObject.Width;
					MultiStrokeWidths = _OriginalObject.MultiStrokeWidths;
				}
			}
		}

		/// <summary>
		/// Rescales a comma-separated width list from 96 dpi to Dpi. Empty entries are dropped and
		/// unparsable ones become 0, so at Dpi 300 "2,,x,4" gives "6,0,12". Null, an empty string
		/// or Dpi 96 return the input unchanged.
		/// </summary>
		private string ScaleWidthList(string s)
		{
			if (Dpi != 96)
			{
				if (!string.IsNullOrEmpty(s))
				{
					var str = s;
					var arr = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					var ret = s;

					if (arr.Length > 0)
					{
						var sb = new System.Text.StringBuilder();
						for (var i = 0; i < arr.Length; i++)
						{
							try
							{
								// Multiplying before dividing keeps small widths from truncating
								// to zero first; for example, 1 at Dpi 150 gives 150/96 = 1.
								sb.Append((int.Parse(arr[i]) * Dpi / 96));
							}
							catch
							{
								sb.Append('0');
							}
							if (i < arr.Length - 1)
							{
								sb.Append(',');
							}
						}
						ret = sb.ToString();
					}
					return ret;
				}
			}
			return s;
		}

		/// <summary>
		/// True only when the string has at least one non-empty entry and every entry parses as
		/// Int32. For example, "3,5" and "-2" are true, while "3,a", "" and ",," are false.
		/// </summary>
		private static bool IsWidthList(string s)
		{
			var ret = false;
			if (!string.IsNullOrEmpty(s))
			{
				var str = s;
				var arr = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (arr.Length > 0)
				{
					foreach (string x in arr)
					{
						try
						{
							Int32.Parse(x);
						}
						catch
						{
							return false;
						}
					}
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Builds an ArrayList of (key, value) Pairs: negative keys hold Element-level values and
		/// positive keys hold this class's. Each value is added only when it differs from the
		/// constructor default, except the font (7) and the actions (-1), which are always stored.
		/// Keys and value types must stay in step with LoadViewState.
		/// </summary>
		internal override object SaveViewState()
		{
			var _state = new System.Collections.ArrayList();

			//Base class...
			if (Name != string.Empty)
				_state.Add(new Pair(-2, Name));
			if (X != 0)
				_state.Add(new Pair(1, X));
			if (Y != 0)
				_state.Add(new Pair(2, Y));
			if (Width != 0)
				_state.Add(new Pair(-3, Width));
			if (Height != 0)
				_state.Add(new Pair(-4, Height));


			if (Text != string.Empty)
				_state.Add(new Pair(3, Text));
			if (ForeColor != Color.Black)
				_state.Add(new Pair(4, ForeColor));
			if (StrokeColor != Color.Black)
				_state.Add(new Pair(5, StrokeColor));
			if (StrokeWidth != 0)
				_state.Add(new Pair(6, StrokeWidth));
			_state.Add(new Pair(7, Font.dhl()));

			_state.Add(new Pair(-1, Actions.cbx()));

			if (!AutoSize)
				_state.Add(new Pair(8, AutoSize));

			if (Multiline)
				_state.Add(new Pair(9, Multiline));

			if (TextAlignment != ContentAlignment.TopLeft)
				_state.Add(new Pair(10, TextAlignment));

			if (TextQuality != TextRenderingHint.AntiAlias)
				_state.Add(new Pair(11, TextQuality));

			if (DataTextField != string.Empty)
				_state.Add(new Pair(12, DataTextField));

			if (DataTextFormatString != string.Empty)
				_state.Add(new Pair(13, DataTextFormatString));

			if (NullDisplayText != string.Empty)
				_state.Add(new Pair(14, NullDisplayText));

			if (!ConvertEmptyStringToNull)
				_state.Add(new Pair(15, ConvertEmptyStringToNull));

			if (Dpi != 96)
				_state.Add(new Pair(-5, Dpi));

			if (RightToLeft)
				_state.Add(new Pair(16, RightToLeft));

			if (!Visible)
				_state.Add(new Pair(-6, Visible));

			if (MultiStrokeColors != string.Empty)
				_state.Add(new Pair(17, MultiStrokeColors));

			if (MultiStrokeWidths != string.Empty)
				_state.Add(new Pair(18, MultiStrokeWidths));

			if (Sizing != TextSizing.None)
				_state.Add(new Pair(19, Sizing));

			return _state;
		}

		/// <summary>
		/// Applies each Pair by key; non-Pair items and unknown keys are skipped. Defaults are
		/// never saved, so a property absent from the list keeps the value the object already has.
		/// Each cast expects the exact type SaveViewState stored; any other type throws
		/// InvalidCastException.
		/// </summary>
		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				var myState = savedState as System.Collections.ArrayList;

				if (myState != null)
					for (var i = 0; i < myState.Count; i++)
					{
						var dtfs = myState[i] as Pair;
						if (dtfs != null)
							switch ((int)dtfs.First)
							{
								case -2:
									Name = (string)dtfs.Second;
									break;
								case 1:
									X = (int)dtfs.Second;
									break;
								case 2:
									Y = (int)dtfs.Second;
									break;
								case -3:
									Width = (int)dtfs.Second;
									break;
								case -4:
									Height = (int)dtfs.Second;
									break;
								case 3:
									Text = (string)dtfs.Second;
									break;

								case 4:
									ForeColor = (Color)dtfs.Second;
									break;
								case 5:
									StrokeColor = (Color)dtfs.Second;
									break;
								case 6:
									StrokeWidth = (int)dtfs.Second;
									break;
								case 7:
									// Applies the saved font value to the existing Font through
									// ckh instead of replacing the Font object.
									this.Font.ckh((string)dtfs.Second);
									break;

								case -1:
									// Restores the actions from the value produced by Actions.cbx
									// in SaveViewState.
									Actions.cbw(dtfs.Second);
									break;

								case 8:
									AutoSize = (bool)dtfs.Second;
									break;
								case 9:
									Multiline = (bool)dtfs.Second;
									break;
								case 10:
									TextAlignment = (ContentAlignment)dtfs.Second;
									break;
								case 11:
									TextQuality = (TextRenderingHint)dtfs.Second;
									break;
								case 12:
									DataTextField = (string)dtfs.Second;
									break;
								case 13:
									DataTextFormatString = (string)dtfs.Second;
									break;
								case 14:
									NullDisplayText = (string)dtfs.Second;
									break;
								case 15:
									ConvertEmptyStringToNull = (bool)dtfs.Second;
									break;

								case -5:
									Dpi = (int)dtfs.Second;
									break;
								case 16:
									RightToLeft = (bool)dtfs.Second;
									break;
								case -6:
									Visible = (bool)dtfs.Second;
									break;
								case 17:
									MultiStrokeColors = (string)dtfs.Second;
									break;
								case 18:
									MultiStrokeWidths = (string)dtfs.Second;
									break;
								case 19:
									Sizing = (TextSizing)dtfs.Second;
									break;
							}
					}
			}
		}

		/// <summary>
		/// Internal use. Do not use it in client code.
		/// </summary>
		public override Element Clone()
		{
			// Starts from a freshly constructed element and copies every property, so the copy
			// never shares a Font object with this one. Font settings are copied one by one onto
			// the new element's own Font, and each action is copied through its Clone. agb and ctb
			// use this copy as the snapshot for Dpi restoration.
			TextElement p = new TextElement();
			p.Name = Name;
			p.X = X;
			p.Y = Y;
			p.Width = Width;
			p.Height = Height;

			p.Text = Text;
			p.StrokeWidth = StrokeWidth;
			p.StrokeColor = StrokeColor;
			p.ForeColor = ForeColor;

			p.Font.Bold = this.Font.Bold;
			p.Font.CustomFontFile = this.Font.CustomFontFile;
			p.Font.CustomFontFileFamilyIndex = this.Font.CustomFontFileFamilyIndex;
			p.Font.Italic = this.Font.Italic;
			p.Font.Name = this.Font.Name;
			p.Font.Size = this.Font.Size;
			p.Font.Strikeout = this.Font.Strikeout;
			p.Font.Underline = this.Font.Underline;
			p.Font.Unit = this.Font.Unit;
			p.AutoSize = AutoSize;
			p.Multiline = Multiline;
			p.TextAlignment = TextAlignment;
			p.TextQuality = TextQuality;

			p.DataTextField = DataTextField;
			p.DataTextFormatString = DataTextFormatString;
			p.NullDisplayText = NullDisplayText;
			p.ConvertEmptyStringToNull = ConvertEmptyStringToNull;
			p.Dpi = Dpi;
			p.RightToLeft = RightToLeft;
			p.Visible = Visible;
			p.MultiStrokeColors = MultiStrokeColors;
			p.MultiStrokeWidths = MultiStrokeWidths;
			p.Sizing = Sizing;

			for (int k = 0; k < Actions.Count; k++)
				p.Actions.Add(Actions[k].Clone());

			return p;
		}

		/// <summary>
		/// Builds the format used for both measuring and drawing, and the caller disposes it. For
		/// example, Multiline false, RightToLeft true, AutoSize false and MiddleRight give NoWrap
		/// plus DirectionRightToLeft, Far horizontally, Center vertically, and word-ellipsis
		/// trimming.
		/// </summary>
		private StringFormat CreateStringFormat()
		{
			StringFormat format = new StringFormat();
			
			if (!Multiline)
				format.FormatFlags = StringFormatFlags.NoWrap;

			// Combined with a bitwise OR so the NoWrap flag set above is kept.
			if (RightToLeft)
				format.FormatFlags = format.FormatFlags | StringFormatFlags.DirectionRightToLeft;

			if (AutoSize == false)
			{
				format.Alignment = GetHorizontalAlignment(TextAlignment);
				format.LineAlignment = GetVerticalAlignment(TextAlignment);
				format.Trimming = StringTrimming.EllipsisWord;
			}

			return format;
		}

		/// <summary>
		/// Maps the column of a ContentAlignment: the Center values give Center, the Right values
		/// give Far, and everything else gives Near.
		/// </summary>
		private StringAlignment GetHorizontalAlignment(ContentAlignment _contentAlignment)
		{
			if (_contentAlignment == ContentAlignment.BottomCenter ||
				_contentAlignment == ContentAlignment.MiddleCenter ||
				_contentAlignment == ContentAlignment.TopCenter)
			{

				return StringAlignment.Center;
			}

			if (_contentAlignment == ContentAlignment.BottomRight ||
				_contentAlignment == ContentAlignment.MiddleRight ||
				_contentAlignment == ContentAlignment.TopRight)
			{

				return StringAlignment.Far;
			}

			return StringAlignment.Near;
		}

		/// <summary>
		/// Maps the row of a ContentAlignment: the Bottom values give Far, the Middle values give
		/// Center, and everything else gives Near.
		/// </summary>
		private StringAlignment GetVerticalAlignment(ContentAlignment _contentAlignment)
		{
			if (_contentAlignment == ContentAlignment.BottomCenter ||
				_contentAlignment == ContentAlignment.BottomLeft ||
				_contentAlignment == ContentAlignment.BottomRight)
			{

				return StringAlignment.Far;
			}

			if (_contentAlignment == ContentAlignment.MiddleCenter ||
				_contentAlignment == ContentAlignment.MiddleRight ||
				_contentAlignment == ContentAlignment.MiddleLeft)
			{

				return StringAlignment.Center;
			}

			return StringAlignment.Near;
		}

		/// <summary>
		/// Serializes the element to an XmlElement whose element and attribute names come from
		/// ey.awi keys. Position, size, flags, font, colors as ARGB integers, stroke width, text,
		/// alignment and quality are always written. Dpi, RightToLeft, Visible, the stroke lists
		/// and Sizing are written only when they differ from their defaults. The data-binding
		/// properties are carried only by view state, not by this XML.
		/// </summary>
		internal override System.Xml.XmlElement kl()
		{
			// The element belongs to this local document, so a caller placing it in another
			// document must import it, as is done below for the actions.
			var xmlDoc = new System.Xml.XmlDocument();
			var xmlEle = xmlDoc.CreateElement(ey.awi(749747956));

			xmlEle.SetAttribute(ey.awi(749743033), Name.ToString());
			xmlEle.SetAttribute(ey.awi(749743052), X.ToString());
			xmlEle.SetAttribute(ey.awi(749743060), Y.ToString());
			xmlEle.SetAttribute(ey.awi(749743068), Width.ToString());
			xmlEle.SetAttribute(ey.awi(749743072), Height.ToString());
			var bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
			xmlEle.SetAttribute(ey.awi(749745995), bc.ConvertToString(AutoSize));
			xmlEle.SetAttribute(ey.awi(749755529), bc.ConvertToString(Multiline));
			xmlEle.SetAttribute(ey.awi(749742639), Font.ToString());
			// ToArgb keeps the alpha channel; the reader rebuilds colors with Color.FromArgb, so
			// named colors come back as unnamed ARGB values.
			xmlEle.SetAttribute(ey.awi(749757350), ForeColor.ToArgb().ToString());
			xmlEle.SetAttribute(ey.awi(749755545), StrokeColor.ToArgb().ToString());
			xmlEle.SetAttribute(ey.awi(749742729), StrokeWidth.ToString());
			xmlEle.SetAttribute(ey.awi(749742747), Text);
			xmlEle.SetAttribute(ey.awi(749742766), TextAlignment.ToString());
			xmlEle.SetAttribute(ey.awi(749742816), TextQuality.ToString());
			if (Dpi != 96)
				xmlEle.SetAttribute(ey.awi(749742393), Dpi.ToString());
			if (RightToLeft)
				xmlEle.SetAttribute(ey.awi(749742403), bc.ConvertToString(RightToLeft));
			if (!Visible)
				xmlEle.SetAttribute(ey.awi(749742429), Visible.ToString());
			if (MultiStrokeWidths != string.Empty)
				xmlEle.SetAttribute(ey.awi(749755563), MultiStrokeWidths);
			if (MultiStrokeColors != string.Empty)
				xmlEle.SetAttribute(ey.awi(749755587), MultiStrokeColors);
			if (Sizing != TextSizing.None)
				xmlEle.SetAttribute(ey.awi(749746650), Sizing.ToString());

			if (Actions.Count > 0)
			{
				var actionsEle = xmlDoc.CreateElement(ey.awi(749742491));

				for (int i = 0; i < Actions.Count; i++)
				{
					f ac = Actions[i];

					actionsEle.AppendChild(xmlDoc.ImportNode(ac.kl(), true));
				}

				xmlEle.AppendChild(actionsEle);
			}

			return xmlEle;
		}

		/// <summary>
		/// Reads back what kl() writes. A node with another name throws an exception carrying an
		/// ey.awi message. Every always-written attribute is required, because a missing one makes
		/// the indexer return null and .Value throw. Optional attributes are read only when
		/// present, and every exception is rethrown to the caller.
		/// </summary>
		internal override void kl(System.Xml.XmlNode xmlNode)
		{
			try
			{
				if (xmlNode.Name == ey.awi(749747956))
				{
					Name = xmlNode.Attributes[ey.awi(749743033)].Value;
					X = Int32.Parse(xmlNode.Attributes[ey.awi(749743052)].Value);
					Y = Int32.Parse(xmlNode.Attributes[ey.awi(749743060)].Value);
					Height = Int32.Parse(xmlNode.Attributes[ey.awi(749743072)].Value);
					Width = Int32.Parse(xmlNode.Attributes[ey.awi(749743068)].Value);
					var bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
					AutoSize = (bool)bc.ConvertFromString(xmlNode.Attributes[ey.awi(749745995)].Value);
					Multiline = (bool)bc.ConvertFromString(xmlNode.Attributes[ey.awi(749755529)].Value);
					this.Font.ckh(xmlNode.Attributes[ey.awi(749742639)].Value);
					ForeColor = Color.FromArgb(Int32.Parse(xmlNode.Attributes[ey.awi(749757350)].Value));
					StrokeColor = Color.FromArgb(Int32.Parse(xmlNode.Attributes[ey.awi(749755545)].Value));
					StrokeWidth = Int32.Parse(xmlNode.Attributes[ey.awi(749742729)].Value);
					Text = xmlNode.Attributes[ey.awi(749742747)].Value;
					TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), xmlNode.Attributes[ey.awi(749742766)].Value);
					TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), xmlNode.Attributes[ey.awi(749742816)].Value);
					if (xmlNode.Attributes[ey.awi(749742393)] != null)
						Dpi = Int32.Parse(xmlNode.Attributes[ey.awi(749742393)].Value);
					if (xmlNode.Attributes[ey.awi(749742403)] != null)
						RightToLeft = (bool)bc.ConvertFromString(xmlNode.Attributes[ey.awi(749742403)].Value);
					if (xmlNode.Attributes[ey.awi(749742429)] != null)
						Visible = (bool)bc.ConvertFromString(xmlNode.Attributes[ey.awi(749742429)].Value);
					if (xmlNode.Attributes[ey.awi(749755587)] != null)
						MultiStrokeColors = xmlNode.Attributes[ey.awi(749755587)].Value;
					if (xmlNode.Attributes[ey.awi(749755563)] != null)
						MultiStrokeWidths = xmlNode.Attributes[ey.awi(749755563)].Value;
					if (xmlNode.Attributes[ey.awi(749746650)] != null)
						Sizing = (TextSizing)Enum.Parse(typeof(TextSizing), xmlNode.Attributes[ey.awi(749746650)].Value);

					// Only the first child is checked for the actions container. Parsed actions
					// are appended to Actions rather than replacing it, and any name for which
					// Action.cbn returns null is skipped.
					if (xmlNode.HasChildNodes)
					{
						var acts = xmlNode.ChildNodes[0];

						if (acts.Name == ey.awi(749742491))
						{
							System.Xml.XmlNode actEle = null;
							Action act = null;

							for (int i = 0; i < acts.ChildNodes.Count; i++)
							{
								actEle = acts.ChildNodes[i];

								act = Action.cbn(actEle.Name);

								if (act != null)
								{
									((f)act).kl(actEle);
									Actions.Add(act);
								}
							}
						}
					}
				}
				else
					throw new System.Exception(ey.awi(749755611));
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

	}
}
