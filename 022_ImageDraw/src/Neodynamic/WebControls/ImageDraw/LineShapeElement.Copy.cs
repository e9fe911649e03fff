/*
 * Renders a line shape, with optional text, into a transparent bitmap, and saves and restores the
 * element through view state, cloning and XML. When Dpi is not 96, rendering snapshots the element
 * with Clone, overwrites its size-related properties with pixel-scaled values, draws, and then
 * copies the snapshot values back, so the element's own properties are shared scratch state for
 * the length of one render. SaveViewState writes integer-keyed Pair entries only for values that
 * differ from their defaults, and LoadViewState dispatches on the same keys, so the two key sets
 * must stay in step. ToXmlNode writes attributes that FromXmlNode reads back by the same
 * XmlSerializationHelper names, and most of them are required on the way in.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Xml;
using System.Web.UI;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Specifies a Line shape element.
    /// </summary>
    public partial class LineShapeElement : ShapeElement, IElementWithImageQuality, IStateManager
    {
		
        /// <summary>
        /// Default LineShapeElement constructor.
        /// </summary>
        public LineShapeElement() : base()
        {
			// Cap widths are set through the fields here. Their value of 2 is the smallest the
			// setters accept, and it is the value SaveViewState treats as default and leaves out.
			this.startLineCapWidth = 2;
			this.endLineCapWidth = 2;
			// The default geometry is a 100 x 100 box at the origin. Roundness starts at 10, but
			// SaveViewState only omits Roundness when it is 0, so this default is always written
			// to view state.
			this.X = 0;
			this.Y = 0;
			this.Width = 100;
			this.Height = 100;
			this.Roundness = 10;
        }

        
        /// <summary>
        /// Gets or sets the line orientation.
        /// </summary>       
        [Category("Appearance"), 
        ElementProperty,
        DefaultValue(LineOrientation.Horizontal),
        Description("Gets or sets the line orientation."),
        NotifyParentProperty(true)]
        public LineOrientation Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                // No check is made here. An orientation outside the four cases handled in
                // RenderElement leaves the endpoint at (0,0), so rendering returns null.
                this.orientation = value;
            }
        }
        
        

        /// <summary>
        /// Gets or sets the cap style used to start a line element.
        /// </summary>       
        [Category("Appearance"), 
        ElementProperty,
        DefaultValue(LineCapStyle.Flat),
        Description("Gets or sets the cap style used to start a line element."),
        NotifyParentProperty(true)]
        public LineCapStyle StartLineCap
        {
            get
            {
                return this.startLineCap;
            }
            set
            {
                this.startLineCap = value;
            }
        }

        /// <summary>
        /// Gets or sets the cap style used to end a line element.
        /// </summary>       
        [Category("Appearance"), 
        ElementProperty,
        DefaultValue(LineCapStyle.Flat),
        Description("Gets or sets the cap style used to end a line element."),
        NotifyParentProperty(true)]
        public LineCapStyle EndLineCap
        {
            get
            {
                return this.endLineCap;
            }
            set
            {
                this.endLineCap = value;
            }
        }

		/// <summary>
		/// Gets or sets the width of the cap style used to start a line element.
		/// </summary>       
		[Category("Appearance"), 
		ElementProperty, 
		DefaultValue(2),
		Description("Gets or sets the width of the cap style used to start a line element.")]
		public int StartLineCapWidth
		{
			get
			{
				return this.startLineCapWidth;
			}
			set
			{
				// LoadViewState, FromXmlNode and RenderElement all assign through this setter. A
				// stored or scaled value below 2 raises here, and inside RenderElement the
				// exception is swallowed by its catch, giving a null result.
				if (value < 2)
				{
					throw new ArgumentOutOfRangeException("StartLineCapWidth", "StartLineCapWidth value must be greater or equal to 2");
				}
				this.startLineCapWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the cap style used to end a line element.
		/// </summary>       
		[Category("Appearance"), 
		ElementProperty, 
		DefaultValue(2),
		Description("Gets or sets the width of the cap style used to end a line element.")]
		public int EndLineCapWidth
		{
			get
			{
				return this.endLineCapWidth;
			}
			set
			{
				// This applies the same lower bound of 2 as StartLineCapWidth, with the same
				// effect on LoadViewState, FromXmlNode and the DPI scaling in RenderElement.
				if (value < 2)
				{
					throw new ArgumentOutOfRangeException("EndLineCapWidth", "EndLineCapWidth value must be greater or equal to 2");
				}
				this.endLineCapWidth = value;
			}
		}
        


        #region Private Section        
        

        /// <summary>
        /// Produces a Width x Height bitmap. It returns null when stroke width, width or height is
        /// not positive, when the computed line endpoint collapses to (0,0), or when anything
        /// inside throws.
        /// </summary>
        Bitmap IElementWithImageQuality.RenderElement()
        {            
            try
            {
                // A zero stroke or an empty box gives nothing to draw, so the method falls
                // straight through to the final return null.
                if (this.StrokeWidth > 0 && this.Width > 0 && this.Height > 0) 
				{
					LineShapeElement _clone = null;
					TextElement _textElement;
					int _shapeX, _shapeY;
					int _diff;
					
					Bitmap _lineBitmap = null;

					// The other sizes are treated as being at 96 DPI. For any other Dpi, they are
					// converted with Calc.InchToPixel so the bitmap gets enough pixels for its
					// resolution.
					if (this.Dpi != 96)
					{
						// This snapshot is the only record of the unscaled values. Both exits
						// below copy from it to undo the in-place scaling.
						_clone = this.Clone() as LineShapeElement;

						// The cap widths are written through their validating setters, so a
						// converted width below 2 throws and ends the render with null.
						this.EndLineCapWidth = Calc.InchToPixel(this.EndLineCapWidth, this.Dpi);
						this.StartLineCapWidth = Calc.InchToPixel(this.StartLineCapWidth, this.Dpi);
						this.StrokeWidth = Calc.InchToPixel(this.StrokeWidth, this.Dpi);						
						this.TextPadding.Bottom = Calc.InchToPixel(this.TextPadding.Bottom, this.Dpi);
						this.TextPadding.Left = Calc.InchToPixel(this.TextPadding.Left, this.Dpi);
						this.TextPadding.Right = Calc.InchToPixel(this.TextPadding.Right, this.Dpi);
						this.TextPadding.Top = Calc.InchToPixel(this.TextPadding.Top, this.Dpi);
						this.TextStrokeWidth = Calc.InchToPixel(this.TextStrokeWidth, this.Dpi);
						// Outlined text is drawn as a path, which the bitmap's resolution does not scale.
						if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
							this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);
						// Height and Width are scaled as well, so the Bitmap created below and the
						// centring math work in device pixels.
						this.Height = Calc.InchToPixel(this.Height, this.Dpi);
						this.Width = Calc.InchToPixel(this.Width, this.Dpi);
						this.Roundness = Calc.InchToPixel(this.Roundness, this.Dpi);
						this.TextMultiStrokeWidths = Calc.InchToPixelForMultiWidths(this.TextMultiStrokeWidths, this.Dpi);
						
					}
					
					// The names are crossed. _shapeY holds the horizontal extent and _shapeX holds
					// the vertical one, and they are passed to GetLineBitmap as new Point(_shapeY,
					// _shapeX).
					_shapeY = _shapeX = 0;
					
					// This reserves room for both caps, each taking capWidth*StrokeWidth/2 + 1
					// with integer division left to right. With StrokeWidth 3 and both cap widths
					// 2, each side is 6/2+1 = 4, so _diff is 8.
					_diff = this.startLineCapWidth * this.StrokeWidth/2 + 1 + (this.endLineCapWidth * this.StrokeWidth/2 + 1);


					switch (this.Orientation)
					{						
						case LineOrientation.Horizontal :
							// A horizontal line runs Width - _diff to the right. With the default
							// Width 100 and _diff 8, the endpoint is (92, 0). A box narrower than
							// _diff clamps to 0, and the render returns null.
							_shapeY = this.Width - _diff;
							if (_shapeY < 0) _shapeY = 0;
							_shapeX = 0;							
							break;

						case LineOrientation.Vertical :
							// A vertical line uses Height in the same way, so it ends at (0,
							// Height - _diff).
							_shapeX = this.Height - _diff;
							if (_shapeX < 0) _shapeX = 0;
							_shapeY = 0;
							break;

						case LineOrientation.DiagonalDown :
						case LineOrientation.DiagonalUp :
							// Both extents are reduced by the same _diff. With Width 100, Height
							// 50 and _diff 8, DiagonalDown ends at (92, 42). If only one extent
							// clamps to 0, the result is a straight horizontal or vertical line,
							// not null.
							_shapeY = this.Width - _diff;
							if (_shapeY < 0) _shapeY = 0;
							_shapeX = this.Height - _diff;
							if (_shapeX < 0) _shapeX = 0;
							
							if (this.Orientation == LineOrientation.DiagonalUp)
							{
								// Negating the vertical extent makes DiagonalUp rise. With the
								// same numbers, it ends at (92, -42).
								_shapeX *= -1;
							}
						break;

					}
		
					// Nothing would be drawn. The scaled properties must still be reset before
					// returning, or the element would keep pixel values and scale them again on
					// the next render.
					if (_shapeY == 0 && _shapeX == 0)
					{
						if (this.Dpi != 96  && _clone != null)
						{
							this.EndLineCapWidth = _clone.EndLineCapWidth;
							this.StartLineCapWidth = _clone.StartLineCapWidth;
							// Font.Size is restored even when it was not scaled above. In that
							// case it is only set back to the value it already has.
							this.Font.Size = _clone.Font.Size;
							this.StrokeWidth = _clone.StrokeWidth;
							this.TextPadding.Bottom = _clone.TextPadding.Bottom;
							this.TextPadding.Left = _clone.TextPadding.Left;
							this.TextPadding.Right = _clone.TextPadding.Right;
							this.TextPadding.Top = _clone.TextPadding.Top;
							this.TextStrokeWidth = _clone.TextStrokeWidth;
							this.Height = _clone.Height;
							this.Width = _clone.Width;
							this.Roundness = _clone.Roundness;
							this.TextMultiStrokeWidths = _clone.TextMultiStrokeWidths;
						}
						return null;
					}

					//create a Pen object
					Pen p = new Pen(this.StrokeFill.BackgroundColor, this.StrokeWidth);
					//configure the pen
					p.LineJoin = this.StrokeLineJoinStyle;
					// The pen only takes StrokeFill's background color. The full StrokeFill, the
					// caps and the antialias flag go separately to Shape.GetLineBitmap, which
					// builds the line from the origin to the endpoint.
					p.DashStyle = this.StrokeDashStyle;							
					
					//get the line shape image
					_lineBitmap = Shape.GetLineBitmap(new Point(_shapeY, _shapeX), p, this.StrokeFill, this.StartLineCap, this.EndLineCap, this.StartLineCapWidth, this.EndLineCapWidth, this.StrokeAntialias); 
					
					
					//create a container box for the shape and text
					
					Rectangle _container = new Rectangle(this.TextPadding.Left, this.TextPadding.Top, this.Width - (this.TextPadding.Left + this.TextPadding.Right), this.Height - (this.TextPadding.Top + this.TextPadding.Bottom));
					
					// The canvas always matches the element box. _container above is that box
					// inset by TextPadding, so with Width 100 and left and right padding of 5, the
					// text area is 90 wide.
					Bitmap img = new Bitmap(Width, Height) ;
					
					//set the image resolution
					img.SetResolution(this.Dpi, this.Dpi);
					// This context is released in the finally below. The second context used for
					// the watermark is created separately.
					Graphics g = Graphics.FromImage(img);
					
					// Clearing to transparent keeps every pixel outside the line and the text
					// see-through.
					g.Clear(Color.Transparent);
					g.SmoothingMode = SmoothingMode.HighQuality;

					try 
					{
						
						// The line bitmap is centred in the box. If it is 92 wide in a 100-wide
						// box, _x is 4. A line bitmap larger than the box gives a negative offset
						// and is clipped.
						int _x = (Width - _lineBitmap.Width) / 2;
						int _y = (Height - _lineBitmap.Height) / 2;
					
						// The source and destination sizes are equal, so the line is copied pixel
						// for pixel without resampling.
						g.DrawImage(_lineBitmap, new Rectangle(_x, _y, _lineBitmap.Width, _lineBitmap.Height), 0, 0, _lineBitmap.Width, _lineBitmap.Height, GraphicsUnit.Pixel);
								
						
						//setup the text 
						if (this.Text!= null && this.Text.Length > 0) 
						{

							// Text is drawn by a separate TextElement sized to the padded
							// container. AutoSize is off and Multiline is on, so the text lays out
							// inside that fixed box.
							_textElement = new TextElement();					
							// The font travels by its state string into the new element's own Font
							// object, which makes the text use the current, possibly DPI-scaled,
							// size.
							_textElement.Font.FromString(this.Font.ToStateString());							
							_textElement.AutoSize = false;
							_textElement.Multiline = true;
							_textElement.ForeColor = this.TextForeColor;
							_textElement.Height = _container.Height;
							_textElement.StrokeColor = this.TextStrokeColor;
							_textElement.StrokeWidth = this.TextStrokeWidth;
							_textElement.Text = this.Text;
							_textElement.TextAlignment = this.TextAlignment;
							_textElement.TextQuality = this.TextQuality;
							_textElement.Width = _container.Width;
							// These two are passed through so the TextElement handles empty or
							// null text the same way this element is configured to.
							_textElement.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
							_textElement.NullDisplayText = this.NullDisplayText;

							_textElement.RightToLeft = this.RightToLeft;
							_textElement.MultiStrokeColors = this.TextMultiStrokeColors;
							_textElement.MultiStrokeWidths = this.TextMultiStrokeWidths;
							
							// This draws onto the shared canvas at the container's top-left, which
							// is offset by the left and top padding.
							_textElement.RenderInternal(g, _container.X, _container.Y);
							
						}
					}
					finally
					{						
						// The graphics context is released even if text drawing throws. The
						// exception then reaches the outer catch, and the method returns null.
						if (g != null)
							((IDisposable)g).Dispose();
					}


					//clean up
					if (p != null) p.Dispose();
									
					// Once composed onto img, the intermediate line bitmap is no longer needed.
					if (_lineBitmap != null) _lineBitmap.Dispose();
					
					//check for a watermark
					if (WatermarkPolicy.IsRequired() && !String.IsNullOrEmpty(this.DataTextField))
					{
						// This runs only when WatermarkPolicy.IsRequired() and DataTextField is
						// non-empty. The image goes in the bottom-right corner, so a 40 x 10 image
						// on a 100 x 100 canvas is drawn at (60, 90).
						Graphics _g = Graphics.FromImage(img);

						try 
						{
							Size _s = WatermarkResources.GetImage().Size;
							Point _p = new Point(img.Width - _s.Width, img.Height - _s.Height);
							WatermarkPainter.Draw(WatermarkResources.GetImage(), _g, _p);
						}
						finally
						{						
							if (_g != null)
								((IDisposable)_g).Dispose();
						}
					}


					// The properties scaled above are restored here from the snapshot.
					if (this.Dpi != 96  && _clone != null)
					{
                
						// The snapshot values are copied back before returning, so view state, XML
						// and the next render see the unscaled sizes rather than pixel values.
						this.EndLineCapWidth = _clone.EndLineCapWidth;
						this.StartLineCapWidth = _clone.StartLineCapWidth;
						this.Font.Size = _clone.Font.Size;
						this.StrokeWidth = _clone.StrokeWidth;
						this.TextPadding.Bottom = _clone.TextPadding.Bottom;
						this.TextPadding.Left = _clone.TextPadding.Left;
						this.TextPadding.Right = _clone.TextPadding.Right;
						this.TextPadding.Top = _clone.TextPadding.Top;
						this.TextStrokeWidth = _clone.TextStrokeWidth;
						this.Height = _clone.Height;
						this.Width = _clone.Width;
						this.Roundness = _clone.Roundness;
						this.TextMultiStrokeWidths = _clone.TextMultiStrokeWidths;
						
					}
								
					// When Dpi is not 96, the bitmap's pixel size comes from the scaled Width and
					// Height, and its resolution was set to Dpi above.
					return img;					

				}
			}
			catch {}

			// This is reached when the size guard fails or when any step above threw.
			return null;
		}


		/// <summary>
		/// Each entry is a Pair of an int key and a value. Only values that differ from their
		/// defaults are written, and every key here must match a case in LoadViewState.
		/// </summary>
		internal override object SaveViewState()
        {
            ArrayList _state = new ArrayList();            
            
			if (this.Name != string.Empty)
			{
				_state.Add(new Pair(-2, this.Name));
			}

			if (this.X != 0)
			{
				_state.Add(new Pair(1, this.X));
			}
		
			if (this.Y != 0)
			{
				_state.Add(new Pair(2, this.Y));
			}
			
            // Width and Height are skipped only when 0, so the constructor's 100 x 100 is always
            // stored.
            if (this.Width != 0)
            {
                _state.Add(new Pair(-3, this.Width));
            }

            if (this.Height != 0)
            {
                _state.Add(new Pair(-4, this.Height));                
            }

			if (this.Text != string.Empty)
			{
				_state.Add(new Pair(3, this.Text));
			}

			if (this.TextForeColor != Color.Black)
			{
				_state.Add(new Pair(4, this.TextForeColor));
			}
			
			if (this.TextStrokeColor != Color.Black)
			{
				_state.Add(new Pair(5, this.TextStrokeColor));
			}
			
			if (this.TextStrokeWidth != 0)
			{
				_state.Add(new Pair(6, this.TextStrokeWidth));
			}
			
			if (this.TextAlignment != ContentAlignment.MiddleCenter)
			{
				_state.Add(new Pair(8, this.TextAlignment));
			}
			
			if (this.TextQuality != TextRenderingHint.AntiAlias)
			{
				_state.Add(new Pair(9, this.TextQuality));
			}

			if (this.Roundness != 0)
			{
				_state.Add(new Pair(15, this.Roundness));
			}

			// For System.Drawing, DashStyle 0 is Solid and LineJoin 0 is Miter, so only other
			// styles are written.
			if (this.StrokeDashStyle != 0)
			{
				_state.Add(new Pair(11, this.StrokeDashStyle));
			}

			if (this.StrokeLineJoinStyle != 0)
			{
				_state.Add(new Pair(14, this.StrokeLineJoinStyle));
			}

			// A stroke width of 1 is the value treated as default here.
			if (this.StrokeWidth != 1)
			{
				_state.Add(new Pair(13, this.StrokeWidth));
			}
						
			

			// Padding, stroke fill, font and actions are always stored. The first three go as
			// state strings that LoadViewState parses with FromString, and actions go as the
			// Hashtable from ToHashtable.
			_state.Add(new Pair(10, this.TextPadding.ToStateString()));			
			_state.Add(new Pair(12, this.StrokeFill.ToStateString()));
			_state.Add(new Pair(7, this.Font.ToStateString()));
            _state.Add(new Pair(-1, this.Actions.ToHashtable()));			
			

			// Keys 20 to 24 hold the line-specific settings, and each is written only when it
			// differs from the defaults in this class.
			if (this.Orientation != LineOrientation.Horizontal)
			{
				_state.Add(new Pair(24, this.Orientation));				
			}

			if (this.StartLineCap != LineCapStyle.Flat)
			{
				_state.Add(new Pair(20, this.StartLineCap));				
			}

			if (this.EndLineCap != LineCapStyle.Flat)
			{
				_state.Add(new Pair(21, this.EndLineCap));				
			}

			if (this.StartLineCapWidth != 2)
			{
				_state.Add(new Pair(22, this.StartLineCapWidth));				
			}

			if (this.EndLineCapWidth != 2)
			{
				_state.Add(new Pair(23, this.EndLineCapWidth));				
			}


			if (this.DataTextField != string.Empty)
			{
				_state.Add(new Pair(16, this.DataTextField));				
			}

			if (this.DataTextFormatString != string.Empty)
			{
				_state.Add(new Pair(17, this.DataTextFormatString));				
			}

			if (this.NullDisplayText != string.Empty)
			{
				_state.Add(new Pair(18, this.NullDisplayText));
			}

			// Boolean settings are stored only when they differ from their defaults, which are
			// true for these two and false for RightToLeft.
			if (this.ConvertEmptyStringToNull != true)
			{
				_state.Add(new Pair(19, this.ConvertEmptyStringToNull));				
			}			

			if (this.StrokeAntialias != true)
			{
				_state.Add(new Pair(-100, this.StrokeAntialias));				
			}

			// This uses the same 96 DPI default that RenderElement treats as needing no scaling.
			if (this.Dpi != 96)
			{
				_state.Add(new Pair(-5, this.Dpi));				
			}

			if (this.RightToLeft != false)
			{
				_state.Add(new Pair(-101, this.RightToLeft));				
			}

			if (this.Visible != true)
			{
				_state.Add(new Pair(-6, this.Visible));				
			}

			if (this.TextMultiStrokeColors != string.Empty)
			{
				_state.Add(new Pair(-102, this.TextMultiStrokeColors));
			}

			if (this.TextMultiStrokeWidths != string.Empty)
			{
				_state.Add(new Pair(-103, this.TextMultiStrokeWidths));				
			}

            // LoadViewState dispatches on each key separately, so the order of entries carries no
            // meaning.
            return _state;
        }

        /// <summary>
        /// Null state, state that is not an ArrayList, entries that are not Pairs, and unknown keys
        /// are all ignored. A value of the wrong type for its key throws on the cast.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ArrayList _s = savedState as ArrayList;

                if (_s != null)
                {
                    Pair _item;
                    for (int i=0; i<_s.Count; i++)
                    {
                        _item = _s[i] as Pair;

                        if (_item != null)
                        {
                            // The key is unboxed directly, so it must have been stored as an int,
                            // as SaveViewState does.
                            switch ((int)_item.First)
                            {
                                case -2 : 
                                    this.Name = (string)_item.Second;
                                    break;
                                case 1 :
                                    this.X = (int)_item.Second;
                                    break;
								case 2 :
									this.Y = (int)_item.Second;
									break;
								case -3:
                                    this.Width = (int)_item.Second;
                                    break;
                                case -4 :
                                    this.Height = (int)_item.Second;
                                    break;
                                case 3 :
                                    this.Text = (string)_item.Second;
                                    break;
                                case 4:
                                    this.TextForeColor = (Color)_item.Second;
                                    break;
                                case 5:
                                    this.TextStrokeColor = (Color)_item.Second;
                                    break;
                                case 6:
                                    this.TextStrokeWidth = (int)_item.Second;
                                    break;
                                case 8:
                                    this.TextAlignment = (ContentAlignment)_item.Second;
                                    break;
                                case 9:
                                    this.TextQuality = (TextRenderingHint)_item.Second;
                                    break;
                                case 10:
                                    // TextPadding, Font and StrokeFill are updated in place from
                                    // their strings, not replaced with new objects.
                                    this.TextPadding.FromString((string)_item.Second);
                                    break;
                                case 7 :
                                    this.Font.FromString((string)_item.Second);
				                    break;
                                case -1 :
                                    // The Hashtable from Actions.ToHashtable is handed back to the
                                    // action collection to rebuild itself.
                                    this.Actions.LoadViewState(_item.Second);
                                    break;
                                case 15:
                                    this.Roundness  = (int)_item.Second;                                                                        
                                    break;
                                case 11:
                                    this.StrokeDashStyle = (DashStyle)_item.Second;
                                    break;
                                case 14:
                                    this.StrokeLineJoinStyle = (LineJoin)_item.Second;
                                    break;
                                case 13:
                                    this.StrokeWidth = (int)_item.Second;
                                    break;
                                case 12:
                                    this.StrokeFill.FromString((string)_item.Second);				
				                    break;
                                
                                case 24:
									this.Orientation = (LineOrientation)_item.Second;
									break;

                                case 20:
									this.StartLineCap = (LineCapStyle)_item.Second;
									break;

								case 21:
									this.EndLineCap = (LineCapStyle)_item.Second;
									break;

								case 22:
									// These go through the validating setters, so a stored cap
									// width below 2 throws here.
									this.StartLineCapWidth = (int)_item.Second;
									break;

								case 23:
									this.EndLineCapWidth = (int)_item.Second;
									break;

								case 16:					                    
									this.DataTextField = (string)_item.Second;
									break;

								case 17:
									this.DataTextFormatString = (string)_item.Second;
									break;

								case 18:
									this.NullDisplayText = (string)_item.Second;
									break;

								case 19:
									this.ConvertEmptyStringToNull = (bool)_item.Second;
									break;                                			

								case -100:
									this.StrokeAntialias = (bool)_item.Second;
									break;

								case -5:
									// Dpi comes back only when it was saved, which is when it was
									// not 96. Otherwise the element keeps its current value.
									this.Dpi = (int)_item.Second;
									break;

								case -101:
									this.RightToLeft = (bool)_item.Second;
									break;

								case -6:
									this.Visible = (bool)_item.Second;
									break;

								case -102:
									this.TextMultiStrokeColors = (string)_item.Second;
									break;

								case -103:
									this.TextMultiStrokeWidths = (string)_item.Second;
									break;

								 // Unknown keys are skipped, so state holding extra entries still
								 // loads.
								 default :			
                                    break;
							}
							
                        }
                    }
                }
            }
			
        }

        /// <summary>
        /// Returns a copy of this LineShapeElement.
        /// </summary>
        public override Element Clone() 
        {
            // The new element starts with constructor defaults. The line-specific values are then
            // copied here, and the remaining shared values are copied by CopyBaseFieldsValuesTo.
            LineShapeElement e = new LineShapeElement();
            
			e.Name = this.Name;
			e.X = this.X;
			e.Y = this.Y;
			e.Width = this.Width;
			e.Height = this.Height;
			e.Orientation = this.Orientation;
            e.StartLineCap = this.StartLineCap;
			// This goes through the validating setter, but the source value has already passed the
			// same check, so it is accepted.
			e.StartLineCapWidth = this.StartLineCapWidth;
            e.EndLineCap = this.EndLineCap;
			e.EndLineCapWidth = this.EndLineCapWidth;
			
			// This runs after the line-specific copies. RenderElement relies on it to carry the
			// values it restores, such as stroke, padding and font.
			base.CopyBaseFieldsValuesTo(e);

            for (int i=0; i<this.Actions.Count; i++)
            {
                // Each action is added as its own Clone result, rather than by sharing the list.
                e.Actions.Add(this.Actions[i].Clone());
            }

            return e;
        }

        /// <summary>
        /// The node belongs to a private XmlDocument, so a caller adding it to another document
        /// must import it first, as done below for action nodes.
        /// </summary>
        internal override XmlElement ToXmlNode()
        {
            // Create the "XmlDocument" :
            XmlDocument m_Document = new XmlDocument();
            
            // Create the "LineShapeElement" element :
            XmlElement m_ElementNode;
            m_ElementNode = m_Document.CreateElement(XmlSerializationHelper.LineShapeElementTag);

            
			// The five geometry attributes are required by FromXmlNode, which parses X, Y, Width
			// and Height with Int32.Parse.
			m_ElementNode.SetAttribute(XmlSerializationHelper.ElementNameAttribute, this.Name.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.XAttribute, this.X.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.YAttribute, this.Y.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.WidthAttribute, this.Width.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.HeightAttribute, this.Height.ToString());
					
            // FromXmlNode reads this attribute back with Font.FromString.
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextFontAttribute, this.Font.ToString());

			// The bool converter writes "True" or "False", and FromXmlNode uses the same converter
			// to parse them.
			TypeConverter _conv = TypeDescriptor.GetConverter(typeof(bool));

			m_ElementNode.SetAttribute(XmlSerializationHelper.StrokeAntialiasAttribute, _conv.ConvertToString(this.StrokeAntialias));
            m_ElementNode.SetAttribute(XmlSerializationHelper.StrokeDashStyleAttribute, this.StrokeDashStyle.ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.StrokeFillAttribute, this.StrokeFill.ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.StrokeLineJoinStyleAttribute, this.StrokeLineJoinStyle.ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.StrokeWidthAttribute, this.StrokeWidth.ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextAttribute, this.Text);
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextAlignmentAttribute, this.TextAlignment.ToString());
            // Colors are stored as signed ARGB integers. Opaque black becomes -16777216 and comes
            // back through Color.FromArgb.
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextForeColorAttribute, this.TextForeColor.ToArgb().ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextPaddingAttribute, this.TextPadding.ToStateString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextQualityAttribute, this.TextQuality.ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextStrokeColorAttribute, this.TextStrokeColor.ToArgb().ToString());
            m_ElementNode.SetAttribute(XmlSerializationHelper.TextStrokeWidthAttribute, this.TextStrokeWidth.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.RoundnessAttribute, this.Roundness.ToString());
			
			// The line attributes are always written because FromXmlNode reads them without a null
			// check.
			m_ElementNode.SetAttribute(XmlSerializationHelper.OrientationAttribute, this.Orientation.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.StartLineCapAttribute, this.StartLineCap.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.StartLineCapWidthAttribute, this.StartLineCapWidth.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.EndLineCapAttribute, this.EndLineCap.ToString());
			m_ElementNode.SetAttribute(XmlSerializationHelper.EndLineCapWidthAttribute, this.EndLineCapWidth.ToString());

			// Optional attributes are written only when non-default. FromXmlNode checks for each
			// before reading, so missing ones leave the current values.
			if (this.RightToLeft != false) 
				m_ElementNode.SetAttribute(XmlSerializationHelper.RightToLeftAttribute, _conv.ConvertToString(this.RightToLeft));

			if (this.Visible != true) 
				m_ElementNode.SetAttribute(XmlSerializationHelper.VisibleAttribute, this.Visible.ToString());

			if (this.TextMultiStrokeWidths != string.Empty) 
				m_ElementNode.SetAttribute(XmlSerializationHelper.TextMultiStrokeWidthsAttribute, this.TextMultiStrokeWidths);
			
			if (this.TextMultiStrokeColors != string.Empty) 
				m_ElementNode.SetAttribute(XmlSerializationHelper.TextMultiStrokeColorsAttribute, this.TextMultiStrokeColors);

					//add actions
					if (this.Actions.Count > 0)
					{
						// Each action's node is built in that action's own document and imported
						// here before being appended under a single Actions child.
						XmlElement _actionsNode = m_Document.CreateElement(XmlSerializationHelper.ActionsTag);

						BaseAction _action = null;
						for (int i=0; i<this.Actions.Count; i++)
						{
							_action = this.Actions[i];
							_actionsNode.AppendChild(m_Document.ImportNode(_action.ToXmlNode(), true));
						}
					
						m_ElementNode.AppendChild(_actionsNode);
					}
					
			

            return m_ElementNode;
        }

        /// <summary>
        /// A node with the wrong name is rejected. A missing required attribute fails on .Value,
        /// and bad numbers or enum names fail in Parse. Every failure propagates to the caller.
        /// </summary>
        internal override void FromXmlNode(XmlNode node)
        {
            try
            {
                if (node.Name == XmlSerializationHelper.LineShapeElementTag)
                {
                    // Width and Height are set in the opposite order from the one used when
                    // writing, which has no effect because each is a separate attribute.
                    this.Name = node.Attributes[XmlSerializationHelper.ElementNameAttribute].Value;
					this.X = Int32.Parse(node.Attributes[XmlSerializationHelper.XAttribute].Value);
					this.Y = Int32.Parse(node.Attributes[XmlSerializationHelper.YAttribute].Value);
					this.Height = Int32.Parse(node.Attributes[XmlSerializationHelper.HeightAttribute].Value);
					this.Width = Int32.Parse(node.Attributes[XmlSerializationHelper.WidthAttribute].Value);

                    this.Font.FromString(node.Attributes[XmlSerializationHelper.TextFontAttribute].Value);

					TypeConverter _conv = TypeDescriptor.GetConverter(typeof(bool));
   
					// StrokeAntialias is optional. When it is absent, the current value stays.
					if (node.Attributes[XmlSerializationHelper.StrokeAntialiasAttribute] != null)
					{
						this.StrokeAntialias = (bool)_conv.ConvertFromString(node.Attributes[XmlSerializationHelper.StrokeAntialiasAttribute].Value);                    
					}

					this.StrokeDashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.Attributes[XmlSerializationHelper.StrokeDashStyleAttribute].Value);
                    this.StrokeFill.FromString(node.Attributes[XmlSerializationHelper.StrokeFillAttribute].Value);
                    this.StrokeLineJoinStyle = (LineJoin)Enum.Parse(typeof(LineJoin), node.Attributes[XmlSerializationHelper.StrokeLineJoinStyleAttribute].Value);
                    this.StrokeWidth = Int32.Parse(node.Attributes[XmlSerializationHelper.StrokeWidthAttribute].Value);
                    this.Text = node.Attributes[XmlSerializationHelper.TextAttribute].Value;
                    this.TextAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), node.Attributes[XmlSerializationHelper.TextAlignmentAttribute].Value);
                    this.TextForeColor = Color.FromArgb(Int32.Parse(node.Attributes[XmlSerializationHelper.TextForeColorAttribute].Value));
					this.TextPadding.FromString(node.Attributes[XmlSerializationHelper.TextPaddingAttribute].Value);
                    this.TextQuality = (TextRenderingHint)Enum.Parse(typeof(TextRenderingHint), node.Attributes[XmlSerializationHelper.TextQualityAttribute].Value);
                    this.TextStrokeColor = Color.FromArgb(Int32.Parse(node.Attributes[XmlSerializationHelper.TextStrokeColorAttribute].Value));
                    this.TextStrokeWidth = Int32.Parse(node.Attributes[XmlSerializationHelper.TextStrokeWidthAttribute].Value);
					this.Roundness = Int32.Parse(node.Attributes[XmlSerializationHelper.RoundnessAttribute].Value);
			
					
					this.Orientation = (LineOrientation)Enum.Parse(typeof(LineOrientation), node.Attributes[XmlSerializationHelper.OrientationAttribute].Value);
					this.StartLineCap = (LineCapStyle)Enum.Parse(typeof(LineCapStyle), node.Attributes[XmlSerializationHelper.StartLineCapAttribute].Value);
					// Cap widths pass through the setters' lower bound of 2, so an attribute value
					// below 2 throws.
					this.StartLineCapWidth = Int32.Parse(node.Attributes[XmlSerializationHelper.StartLineCapWidthAttribute].Value);
					this.EndLineCap = (LineCapStyle)Enum.Parse(typeof(LineCapStyle), node.Attributes[XmlSerializationHelper.EndLineCapAttribute].Value);
					this.EndLineCapWidth = Int32.Parse(node.Attributes[XmlSerializationHelper.EndLineCapWidthAttribute].Value);


					if (node.Attributes[XmlSerializationHelper.RightToLeftAttribute] != null)
					{
						this.RightToLeft = (bool)_conv.ConvertFromString(node.Attributes[XmlSerializationHelper.RightToLeftAttribute].Value);                    
					}

					if (node.Attributes[XmlSerializationHelper.VisibleAttribute] != null)
					{
						this.Visible = (bool)_conv.ConvertFromString(node.Attributes[XmlSerializationHelper.VisibleAttribute].Value);
					}

					if (node.Attributes[XmlSerializationHelper.TextMultiStrokeColorsAttribute] != null)
					{
						this.TextMultiStrokeColors = node.Attributes[XmlSerializationHelper.TextMultiStrokeColorsAttribute].Value;
					}


					if (node.Attributes[XmlSerializationHelper.TextMultiStrokeWidthsAttribute] != null)
					{
						this.TextMultiStrokeWidths = node.Attributes[XmlSerializationHelper.TextMultiStrokeWidthsAttribute].Value;
					}

					
					// Only the first child is examined, and it must be the Actions element written
					// by ToXmlNode.
					if (node.HasChildNodes) //has <Actions> node...
					{
						XmlNode _actionsNode = node.ChildNodes[0];
						if (_actionsNode.Name == XmlSerializationHelper.ActionsTag)
						{
							XmlNode _actionNode = null;
							Action _action = null;
							for (int j=0; j<_actionsNode.ChildNodes.Count; j++)
							{
								_actionNode = _actionsNode.ChildNodes[j];
								// Action.FromString picks an action from the element name. When it
								// returns null, that node is skipped.
								_action = Action.FromString(_actionNode.Name);
								
								if (_action != null)
								{
									((BaseAction)_action).FromXmlNode(_actionNode);
									this.Actions.Add(_action);
								}
							}
						}
					}					

                }
                else 
                {
                    // This exception is raised for a node whose name is not the line-shape tag.
                    throw new Exception("Invalid Node: ");
                }

            }
            catch (Exception ex)
            {
                // Every exception from the body is rethrown to the caller.
                throw ex;
            }
        }
        #endregion


        
        
    }
}
