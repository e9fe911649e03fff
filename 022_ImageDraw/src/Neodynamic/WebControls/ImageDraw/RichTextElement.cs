/*
 * Declares RichText and the settings that control how it is drawn: rendering quality, alignment,
 * stretching, margins, line spacing, background fill and the null-text fallback. The properties
 * are read by the rendering, view-state, clone and XML code of the same class. TextMargin and
 * Background are created on first read, so they never return null and callers change them in
 * place.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Web.UI;
using Drawing = System.Drawing;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
	/// Represents an element that renders rich text.
	/// </summary>
	public partial class RichTextElement : Element, IBitmapRenderer, IStateManager
    {
        /// <summary>
        /// Initializes a new instance of the RichTextElement class with default settings.
        /// </summary>
        public RichTextElement()
        {
            // The defaults set here match the values that SaveViewState leaves out: AntiAlias
            // quality, empty strings and ConvertEmptyStringToNull set to true.
            _text = string.Empty;
            _textQuality = TextRenderingHint.AntiAlias;

            _dataTextField = string.Empty;
            _dataTextFormatString = string.Empty;
            _nullDisplayText = string.Empty;
            _convertEmptyStringToNull = true;
        }

        /// <summary>
		/// Gets or sets the text.
		/// </summary>
        [
        Category("Appearance"),
        Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)),
        RefreshProperties(RefreshProperties.Repaint),
        Description("Gets or sets the text"),
        DefaultValue(""),
        ImageDrawProperty
        ]
        public string RichText
        {
            get { return _text; }
            // The raw markup is stored as given; escaping and parsing happen only when GetBitmap
            // renders.
            set { _text = value; }
        }

        [
        Category("Data"),
        TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter)),
        Description("Gets or sets the name of the field from the data source that contains the values to bind to the RichText property of a RichTextElement object."),
        DefaultValue(""),
        ImageDrawProperty
        ]
        public string DataTextField
        {
            get { return _dataTextField; }
            set { _dataTextField = value; }
        }

        [
        Category("Data"),
        Description("Gets or sets the string that specifies the format in which the text for each RichTextElement object is rendered."),
        DefaultValue(""),
        ImageDrawProperty
        ]
        public string DataTextFormatString
        {
            get { return _dataTextFormatString; }
            set { _dataTextFormatString = value; }
        }

        [
        Category("Behavior"),
        Description("Gets or sets the rich text displayed for a field when the field's value is null."),
        DefaultValue(""),
        ImageDrawProperty
        ]
        public string NullDisplayText
        {
            get { return _nullDisplayText; }
            // GetBitmap draws this text when RichText yields no text; an empty RichText uses it
            // only if ConvertEmptyStringToNull is true.
            set { _nullDisplayText = value; }
        }

        [
        Category("Behavior"),
        Description("Gets or sets a value indicating whether empty string values (\"\") are automatically converted to null values when the data field is updated in the data source."),
        DefaultValue(true),
        ImageDrawProperty
        ]
        public bool ConvertEmptyStringToNull
        {
            // Read by GetBitmap: when true, empty text falls back to NullDisplayText.
            get { return _convertEmptyStringToNull; }
            set { _convertEmptyStringToNull = value; }
        }

        [
        Category("Appearance"),
        RefreshProperties(RefreshProperties.Repaint),
        DefaultValue(false),
        Description("Gets or sets whether this TextElement object is automatically stretched to fit its size."),
        ImageDrawProperty
        ]
        public bool Stretch
        {
            // When true, GetBitmap sizes the bitmap from Width and Height and scales the text to
            // fill it.
            get { return _stretch; }
            set { _stretch = value; }
        }

        [
        Category("Appearance"),
        Description("Gets or sets the quality of the text."),
        DefaultValue(TextRenderingHint.AntiAlias),
        ImageDrawProperty
        ]
        public TextRenderingHint TextQuality
        {
            get { return _textQuality; }
            set { _textQuality = value; }
        }

        [
        Category("Appearance"),
        Description("Gets or sets the alignment of the text."),
        DefaultValue(HorizontalAlignment.Left),
        ImageDrawProperty
        ]
        public HorizontalAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; }
        }

       
        /// <summary>
        /// Gets the amount of space around text.
        /// </summary>
        [
        Description("Gets the amount of space around text."),
        Category("Appearance"),
        NotifyParentProperty(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        DefaultValue(typeof(Padding), null),
        ImageDrawProperty
        ]
        public Padding TextMargin
        {
            get
            {
                // Created on first read, so callers can set the sides directly and serialization
                // never sees null.
                if (_padding == null)
                {
                    _padding = new Padding(0,0,0,0);
                }
                return _padding;
            }
        }

        /// <summary>
        /// Gets or sets the space (in pixels) between lines.
        /// </summary>
        [
        Category("Appearance"),
        Description("Gets or sets the space between lines of text."),
        NotifyParentProperty(true),
        DefaultValue(0),
        ImageDrawProperty
        ]
        public int LineSpacing
        {
            // Added once between each pair of lines, scaled by the dpi factor, and not added after
            // the last line.
            get { return _lineSpacing; }
            set { _lineSpacing = value; }
        }

        /// <summary>
		/// Gets the background fill style.
		/// </summary>
        [
        Category("Appearance"),
        Description("Gets the background fill style."),
        NotifyParentProperty(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        DefaultValue(typeof(Fill), null),
        ImageDrawProperty
        ]
        public Fill Background
        {
            get
            {
                // Starts as a transparent fill, so a new element draws no background unless one is
                // configured.
                if (_background == null)
                {
                    _background = new Fill(Color.Transparent);
                }
                return _background;
            }
        }
    }
}
