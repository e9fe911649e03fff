/*
 * Draws a star-shaped closed shape as a bitmap, optionally with text inside it, and saves and
 * restores its settings both to ASP.NET view state and to XML. When Dpi is not 96, GetBitmap
 * temporarily rewrites the element's own lengths in pixels, draws the star polygon, copies it onto
 * a bitmap carrying the element's resolution, overlays the text, and then puts the original values
 * back from a clone. SaveViewState and LoadViewState exchange a list of key/value Pairs keyed by
 * StateKey, leaving most default values out. ToXml and LoadXml write and read attributes plus an
 * optional nested Actions element that holds each action's own XML.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;
using System.Xml;
using System.Web.UI;
using System.Web;
using System.ComponentModel;
using System.Security.Permissions;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// A brief introduction about the image element <see cref="StarShapeElement"/>.
	/// </summary>
	public class StarShapeElement: ClosedShapeElement, IBitmapRenderer, IStateManager
	{
		/// <summary>
		/// These integers are written into view state as Pair.First and matched in LoadViewState's
		/// switch. Changing a value stops previously saved state from loading into the right
		/// property, and giving two keys the same value would stop the switch from compiling.
		/// </summary>
		private enum StateKey
		{
			/// <summary>
			/// Never written by SaveViewState; LoadViewState accepts it and ignores it.
			/// </summary>
			ElementType = 0,
			Name = -2,
			X = 1,
			Y = 2,
			Width = -3,
			Height = -4,
			Text = 3,
			ForeColor = 4,
			StrokeColor = 5,
			StrokeWidth = 6,
			Font = 7,
			TextAlignment = 8,
			TextQuality = 9,
			Padding = 10,
			StrokeDashStyle = 11,
			StrokeFill = 12,
			ShapeStrokeWidth = 13,
			StrokeLineJoinStyle = 14,
			RoundnessRadius = 15,
			DataTextField = 16,
			DataTextFormatString = 17,
			NullDisplayText = 18,
			ConvertEmptyStringToNull = 19,
			Fill = 20,
			Points = 21,
			InnerRadiusPercentage = 22,
			Actions = -1,
			StrokeAntialias = -100,
			Dpi = -5,
			RightToLeft = -101,
			Visible = -6,
			TextMultiStrokeColors = -102,
			TextMultiStrokeWidths = -103
		}

		/// <summary>
		/// Star point count, at least 3 once set through Points; the constructor starts it at 5
		/// before applying the requested count.
		/// </summary>
		private int mPoints;
		/// <summary>
		/// Inner radius as a percentage, from 1 to 100; the constructor starts it at 50.
		/// </summary>
		private int mInnerRadiusPercentage;

		/// <summary>
		/// Each value goes through its property setter, so a point count below 3 throws here rather
		/// than producing an invalid star.
		/// </summary>
		internal StarShapeElement(int x, int y, int width, int height, int nPoints)
		{
			this.mPoints = 5;
			this.mInnerRadiusPercentage = 50;

			X = x;
			Y = y;
			Width = width;
			Height = height;
			Points = nPoints;
		}


		/// <summary>
		/// Creates an instance of the <see cref="StarShapeElement"/> .
		/// </summary>
		public StarShapeElement(): this(0, 0, 100, 100, 5){}


		/// <summary>
		/// Creates an instance of the <see cref="StarShapeElement"/> setting the number of star points.
		/// </summary>
		/// <param name="points">
		/// The number of star points.
		/// </param>
		public StarShapeElement(int points): this(0, 0, 100, 100, points){}

		/// <summary>
		/// Gets or sets the number of points of the star shape.
		/// </summary>
		[Description("Gets or sets the number of points of the star shape.")]
		[Category("Appearance")]
		[ImageDrawProperty]
		[DefaultValue(5)]
		public int Points
		{
			get{return this.mPoints;}
			set{
				// A star needs at least three points: Points = 2 throws
				// ArgumentOutOfRangeException and leaves the previous count unchanged.
				if(value < 3)
					throw new ArgumentOutOfRangeException("value", Errors.InvalidPointCount);

				this.mPoints = value;
			}
		}


		/// <summary>
		/// Gets or sets the inner radius percentage of the star shape.
		/// </summary>
		[Description("Gets or sets the inner radius percentage of the star shape.")]
		[ImageDrawProperty]
		[Category("Appearance")]
		[DefaultValue(50)]
		public int InnerRadiusPercentage
		{
			get{return this.mInnerRadiusPercentage;}
			set{
				// Accepts 1 through 100; both 0 and 101 throw and leave the stored value
				// unchanged.
				if(value < 1 || value > 100)
					throw new ArgumentOutOfRangeException("value", Errors.InvalidInnerRadiusPerc);

				this.mInnerRadiusPercentage = value;
			}
		}


		
		/// <summary>
		/// Returns a new bitmap that the caller owns, or null when Width or Height is 0 or when any
		/// exception is raised during drawing.
		/// </summary>
		Bitmap IBitmapRenderer.GetBitmap()
		{
			try
			{
				if (this.Width == 0 || this.Height == 0)
					return null;

				// Stays null when Dpi is 96; otherwise it holds the unscaled values that the
				// restore block copies back.
				StarShapeElement cloned = null;
		
				#region DPI Scale
				if (this.Dpi != 96)
				{
					// The clone is taken before any property is changed, which is what lets the
					// restore block undo the scaling.
					cloned = this.Clone() as StarShapeElement;
					// Every length used for drawing is converted from the element's Dpi to pixels
					// with ImageLoader. The element itself is changed here and only set back once
					// drawing succeeds.
					this.StrokeWidth = ImageLoader.DpiToPixels(this.StrokeWidth, this.Dpi);
					this.TextPadding.Bottom = ImageLoader.DpiToPixels(this.TextPadding.Bottom, this.Dpi);
					this.TextPadding.Left = ImageLoader.DpiToPixels(this.TextPadding.Left, this.Dpi);
					this.TextPadding.Right = ImageLoader.DpiToPixels(this.TextPadding.Right, this.Dpi);
					this.TextPadding.Top = ImageLoader.DpiToPixels(this.TextPadding.Top, this.Dpi);
					this.TextStrokeWidth = ImageLoader.DpiToPixels(this.TextStrokeWidth, this.Dpi);
					// Outlined text is drawn as a path, which the bitmap's resolution does not scale.
					if (this.TextStrokeWidth > 0 || !string.IsNullOrEmpty(this.TextMultiStrokeWidths))
						this.Font.Size = ImageLoader.DpiScale(this.Font.Size, this.Dpi);

					this.Height = ImageLoader.DpiToPixels(this.Height, this.Dpi);
					this.Width = ImageLoader.DpiToPixels(this.Width, this.Dpi);
					this.Roundness = ImageLoader.DpiToPixels(this.Roundness, this.Dpi);
					// The comma-separated width list is converted through
					// ImageLoader.MultiplyCsvInts using the same Dpi.
					this.TextMultiStrokeWidths = ImageLoader.MultiplyCsvInts(this.TextMultiStrokeWidths, this.Dpi);
				}
				#endregion DPI Scale


				// The brush area covers the whole element, so gradient or pattern stroke fills
				// span the full star bounds.
				Rectangle rect = new Rectangle(0,0,this.Width,this.Height);
				Pen dPen = null;
				Brush dBrush = null;
				
				// A StrokeWidth of 0 leaves dPen null, so the star is drawn without an outline.
				if ( this.StrokeWidth > 0 )
				{
					// When CreateBrush returns null, the pen falls back to the stroke fill's solid
					// BackgroundColor.
					dBrush = this.StrokeFill.CreateBrush(rect);
					
					if (dBrush != null)
						dPen = new Pen(dBrush, (float)this.StrokeWidth);
					else
						dPen = new Pen(this.StrokeFill.BackgroundColor, (float)this.StrokeWidth);

					dPen.LineJoin = this.StrokeLineJoinStyle;
					dPen.DashStyle = this.StrokeDashStyle;
				}

				// The pen, the fill, the roundness and the antialias flag are all passed to
				// PolygonRenderer, which returns the star image that is copied and then disposed
				// below.
				Bitmap bmp = PolygonRenderer.Draw(this.Width, this.Height, this.Points, this.InnerRadiusPercentage, this.Roundness, 0f, dPen, this.Fill, this.StrokeAntialias);

				Rectangle textRect;
				textRect = new Rectangle();
				textRect.X = this.TextPadding.Left;
				textRect.Y = this.TextPadding.Top;
				// The text box is the element's size minus the padding; for example, Width 100
				// with Left 10 and Right 5 gives a box 85 wide that starts at x = 10.
				textRect.Width = this.Width - (this.TextPadding.Left + this.TextPadding.Right);
				textRect.Height = this.Height - (this.TextPadding.Top + this.TextPadding.Bottom);

				// A new bitmap the same size as the star image is created so that it can carry the
				// element's Dpi as its resolution.
				Bitmap b = new Bitmap(bmp.Width, bmp.Height);
				b.SetResolution(this.Dpi, this.Dpi);

				Graphics graphic = Graphics.FromImage(b);
				try
				{
					// Clearing to transparent keeps the area around the star see-through.
					graphic.Clear(System.Drawing.Color.Transparent);
					graphic.SmoothingMode = SmoothingMode.HighQuality;

					// The star image is copied pixel for pixel at its own size, so the destination
					// and source rectangles match.
					graphic.DrawImage(bmp, 
						new Rectangle(0, 0, b.Width, b.Height),		//dest rect
						0,0,										//src rect offset
						bmp.Width, bmp.Height,						//src rect dimensions
						GraphicsUnit.Pixel);

					// Null or empty text skips the text step, so only the star is returned.
					if(this.Text != null && this.Text.Length > 0)
					{

						// A separate TextElement does the text layout. The font is passed as an
						// invariant string so that the helper loads its own font settings instead
						// of sharing this element's Font.
						TextElement txt = new TextElement();
						txt.Font.LoadFromString(this.Font.ToInvariantString());
						// Turning off AutoSize and setting Multiline makes the text wrap inside
						// the fixed padded box instead of resizing it.
						txt.AutoSize = false;
						txt.Multiline = true;
						txt.ForeColor = this.TextForeColor;
						txt.Height = textRect.Height;
						txt.StrokeColor = this.TextStrokeColor;
						txt.StrokeWidth = this.TextStrokeWidth;
						txt.Text = this.Text;
						txt.TextAlignment = this.TextAlignment;
						txt.TextQuality = this.TextQuality;
						txt.Width = textRect.Width;
						txt.ConvertEmptyStringToNull = this.ConvertEmptyStringToNull;
						txt.NullDisplayText = this.NullDisplayText;
						txt.RightToLeft = this.RightToLeft;
						txt.MultiStrokeColors = this.TextMultiStrokeColors;
						txt.MultiStrokeWidths = this.TextMultiStrokeWidths;
		
						// Text is drawn at the padding offset on the same Graphics, so it lands on
						// top of the copied star.
						txt.DrawText(graphic, (float)textRect.X, (float)textRect.Y);
					}
				}
				finally
				{
					// The Graphics is released in finally, so it is disposed even when text
					// drawing throws.
					if (graphic!=null) 
						graphic.Dispose();
				}

				// The pen, the brush and the intermediate star image are only needed while
				// drawing; b is the only object that leaves this method.
				if (dPen != null)
					dPen.Dispose();

				if (dBrush != null)
					dBrush.Dispose();

				if (bmp!=null) 
					bmp.Dispose();

				#region DPI scale restore
				// Puts back every value that was scaled above, so repeated calls and later saves
				// see the original Dpi-based values.
				if (this.Dpi != 96 && cloned != null)
				{
					
					// Font.Size is restored here too.
					this.Font.Size = cloned.Font.Size;
					this.StrokeWidth = cloned.StrokeWidth;
					this.TextPadding.Bottom = cloned.TextPadding.Bottom;
					this.TextPadding.Left = cloned.TextPadding.Left;
					this.TextPadding.Right = cloned.TextPadding.Right;
					this.TextPadding.Top = cloned.TextPadding.Top;
					this.TextStrokeWidth = cloned.TextStrokeWidth;

					this.Height = cloned.Height;
					this.Width = cloned.Width;
					this.Roundness = cloned.Roundness;
					this.TextMultiStrokeWidths = cloned.TextMultiStrokeWidths;
				}
				#endregion DPI scale restore

				// The caller owns b and is responsible for disposing it.
				return b;
			}
			catch
			{
			}


			// Reached only after an exception was caught, so callers get null instead of an error.
			return null;
		}
		
		#region Serialize to ViewState

		/// <summary>
		/// Only non-default values are saved, which keeps view state small. For example, a default
		/// five-point star with a 50 percent inner radius writes neither a Points pair nor an
		/// InnerRadiusPercentage pair.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList states = new ArrayList();
			
			// A non-empty Name adds a Name pair; a Text pair follows only when Text is not empty.
			if(this.Name != String.Empty)
				states.Add(new Pair((int)StateKey.Name, this.Name));
			if(this.X != 0)
				states.Add(new Pair((int)StateKey.X, this.X));
			if(this.Y != 0)
				states.Add(new Pair((int)StateKey.Y, this.Y));
			if(this.Width != 0)
				states.Add(new Pair((int)StateKey.Width, this.Width));
			if(this.Height != 0)
				states.Add(new Pair((int)StateKey.Height, this.Height));
			if(this.Text != String.Empty)
				states.Add(new Pair((int)StateKey.Text, this.Text));
			// Black is treated as the default for both text colours, so black colours are not
			// stored.
			if(this.TextForeColor != Color.Black)
				states.Add(new Pair((int)StateKey.ForeColor, this.TextForeColor));
			if(this.TextStrokeColor != Color.Black)
				states.Add(new Pair((int)StateKey.StrokeColor, this.TextStrokeColor));
			if(this.TextStrokeWidth != 0)
				states.Add(new Pair((int)StateKey.StrokeWidth, this.TextStrokeWidth));

			if (this.TextAlignment != ContentAlignment.MiddleCenter)
				states.Add(new Pair((int)StateKey.TextAlignment, this.TextAlignment));

			if (this.TextQuality != TextRenderingHint.AntiAlias)
				states.Add(new Pair((int)StateKey.TextQuality, this.TextQuality));

			if(this.Roundness != 0)
				states.Add(new Pair((int)StateKey.RoundnessRadius, this.Roundness));

			if(this.StrokeDashStyle != DashStyle.Solid)
				states.Add(new Pair((int)StateKey.StrokeDashStyle, this.StrokeDashStyle));

			if(this.StrokeLineJoinStyle != LineJoin.Miter)
				states.Add(new Pair((int)StateKey.StrokeLineJoinStyle, this.StrokeLineJoinStyle));

			// A stroke width of 1 is the omitted default here, so a width of 0 is saved.
			if(this.StrokeWidth != 1)
				states.Add(new Pair((int)StateKey.ShapeStrokeWidth, this.StrokeWidth));

			// Padding, stroke fill, font, actions and fill are always saved as strings or nested
			// state, whatever their values.
			states.Add(new Pair((int)StateKey.Padding, this.TextPadding.ToInvariantString()));
			states.Add(new Pair((int)StateKey.StrokeFill, this.StrokeFill.ToInvariantString()));
			states.Add(new Pair((int)StateKey.Font, this.Font.ToInvariantString()));

			states.Add(new Pair((int)StateKey.Actions, Actions.SaveViewState()));
			states.Add(new Pair((int)StateKey.Fill, this.Fill.ToInvariantString()));

			if (this.Points != 5)
				states.Add(new Pair((int)StateKey.Points, this.Points));

			if (this.InnerRadiusPercentage != 50)
				states.Add(new Pair((int)StateKey.InnerRadiusPercentage, this.InnerRadiusPercentage));
			
			if (this.DataTextField != String.Empty)
				states.Add(new Pair((int)StateKey.DataTextField, this.DataTextField));

			if (this.DataTextFormatString != String.Empty)
				states.Add(new Pair((int)StateKey.DataTextFormatString, this.DataTextFormatString));

			if (this.NullDisplayText != String.Empty)
				states.Add(new Pair((int)StateKey.NullDisplayText, this.NullDisplayText));
		
			// True is the default here, so the flag is saved only when it is false.
			if (!this.ConvertEmptyStringToNull)
				states.Add(new Pair((int)StateKey.ConvertEmptyStringToNull, this.ConvertEmptyStringToNull));

			if (!this.StrokeAntialias)
				states.Add(new Pair((int)StateKey.StrokeAntialias, this.StrokeAntialias));
			
			// Dpi is saved only when it is not 96, which matches the check GetBitmap uses to
			// decide on scaling.
			if (this.Dpi != 96)
				states.Add(new Pair((int)StateKey.Dpi, this.Dpi));

			if (this.RightToLeft)
				states.Add(new Pair((int)StateKey.RightToLeft, this.RightToLeft));

			if (!this.Visible)
				states.Add(new Pair((int)StateKey.Visible, this.Visible));

			if (this.TextMultiStrokeColors != String.Empty)
				states.Add(new Pair((int)StateKey.TextMultiStrokeColors, this.TextMultiStrokeColors));

			if (this.TextMultiStrokeWidths != String.Empty)
				states.Add(new Pair((int)StateKey.TextMultiStrokeWidths, this.TextMultiStrokeWidths));
						
			return states;
				
		}

		/// <summary>
		/// A null state or a non-ArrayList state is ignored. Entries that are not Pairs are
		/// skipped, and unknown keys fall through the switch, so pairs can come in any order.
		/// </summary>
		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList arrDictProps = savedState as ArrayList;
				if (arrDictProps != null)
				{
					for( int i=0; i < arrDictProps.Count; i++ )
					{
						Pair dictProp = arrDictProps[i] as Pair;
						if (dictProp != null)
						{
							switch((int)dictProp.First)
							{
								// This key is accepted and ignored so that it never reaches
								// another property.
								case (int)StateKey.ElementType:
									break;

								case (int)StateKey.Name:
									this.Name = (string)dictProp.Second;
									break;
								
								case (int)StateKey.Actions:
									// Nested action state is handed to the Actions collection,
									// which reads what Actions.SaveViewState produced.
									this.Actions.LoadViewState(dictProp.Second);
									break;
								
								case (int)StateKey.X:
									this.X = (int)dictProp.Second;
									break;
								
								case (int)StateKey.Y:
									this.Y = (int)dictProp.Second;
									break;
								
								case (int)StateKey.Width:
									this.Width = (int)dictProp.Second;
									break;
								
								case (int)StateKey.Height:
									this.Height = (int)dictProp.Second;
									break;
								
								case (int)StateKey.Text:
									this.Text = (string)dictProp.Second;
									break;
								
								case (int)StateKey.ForeColor:
									this.TextForeColor = (System.Drawing.Color)dictProp.Second;
									break;
								
								case (int)StateKey.StrokeColor:
									this.TextStrokeColor = (System.Drawing.Color)dictProp.Second;
									break;
								
								case (int)StateKey.StrokeWidth:
									this.TextStrokeWidth = (int)dictProp.Second;
									break;
								
								case (int)StateKey.TextAlignment:
									this.TextAlignment = (System.Drawing.ContentAlignment)dictProp.Second;
									break;

								case (int)StateKey.TextQuality:
									this.TextQuality = (System.Drawing.Text.TextRenderingHint)dictProp.Second;
									break;
								
								case (int)StateKey.Padding:
									// Padding, font and both fills are rebuilt from the strings
									// that SaveViewState produced with ToInvariantString.
									this.TextPadding.ParseFromString((string)dictProp.Second);
									break;

								case (int)StateKey.Font:
									this.Font.LoadFromString((string)dictProp.Second);
									break;

								case (int)StateKey.RoundnessRadius:
									this.Roundness = (int)dictProp.Second;
									break;

								case (int)StateKey.StrokeDashStyle:
									this.StrokeDashStyle = (System.Drawing.Drawing2D.DashStyle)dictProp.Second;
									break;

								case (int)StateKey.StrokeLineJoinStyle:
									this.StrokeLineJoinStyle = (System.Drawing.Drawing2D.LineJoin)dictProp.Second;
									break;

								case (int)StateKey.ShapeStrokeWidth:
									this.StrokeWidth = (int)dictProp.Second;
									break;

								case (int)StateKey.StrokeFill:
									this.StrokeFill.AssignFromString((string)dictProp.Second);
									break;

								case (int)StateKey.Fill:
									this.Fill.AssignFromString((string)dictProp.Second);
									break;

								case (int)StateKey.Points:
									// Goes through the validating setters, so a stored Points
									// below 3 or an out-of-range percentage throws during loading.
									this.Points = (int)dictProp.Second;
									break;

								case (int)StateKey.InnerRadiusPercentage:
									this.InnerRadiusPercentage = (int)dictProp.Second;
									break;

								case (int)StateKey.DataTextField:
									this.DataTextField = (string)dictProp.Second;
									break;
				
								case (int)StateKey.DataTextFormatString:
									this.DataTextFormatString = (string)dictProp.Second;
									break;

								case (int)StateKey.NullDisplayText:
									this.NullDisplayText = (string)dictProp.Second;
									break;
				
								case (int)StateKey.ConvertEmptyStringToNull:
									this.ConvertEmptyStringToNull = (bool)dictProp.Second;
									break;

								case (int)StateKey.StrokeAntialias:
									this.StrokeAntialias = (bool)dictProp.Second;
									break;

								case (int)StateKey.Dpi:
									this.Dpi = (int)dictProp.Second;
									break;

								case (int)StateKey.RightToLeft:
									this.RightToLeft = (bool)dictProp.Second;
									break;

								case (int)StateKey.Visible:
									this.Visible = (bool)dictProp.Second;
									break;
								
								case (int)StateKey.TextMultiStrokeColors:
									this.TextMultiStrokeColors = (string)dictProp.Second;
									break;

								case (int)StateKey.TextMultiStrokeWidths:
									this.TextMultiStrokeWidths = (string)dictProp.Second;
									break;
												
							}
						}
					}
				}
			}
		}
		
		#endregion

		#region Clone

		/// <summary>
		/// Creates a clone (deep copy) of this Element.
		/// </summary>
		/// <returns>A clone of this element.</returns>
		public override Element Clone()
		{
			// A new default star is created first, and each value below then overwrites its
			// defaults.
			StarShapeElement cloned = new StarShapeElement();

			//clone Element's properties
			cloned.Name = this.Name;
			cloned.X = this.X;
			cloned.Y = this.Y;
			cloned.Width = this.Width;
			cloned.Height = this.Height;			
			// Points and InnerRadiusPercentage are specific to the star and are copied here; the
			// shared element properties come from CopyTo.
			cloned.Points = this.Points;
			cloned.InnerRadiusPercentage = this.InnerRadiusPercentage;

			//clone all common Element's properties
			this.CopyTo(cloned);

			//clone Actions
			for(int i=0; i < this.Actions.Count; i++)
				cloned.Actions.Add(this.Actions[i].Clone());

			// Each action is cloned one by one, so the copy does not share Action instances with
			// this element.
			return cloned;
		}
		#endregion


		
		#region Serialize to Xml

		internal override XmlElement ToXml()
		{
			XmlElement el;
			
			XmlDocument xml = new XmlDocument();
			// The element is built in a new XmlDocument, so callers have to import it before
			// adding it to their own document.
			el = xml.CreateElement(ElementTypes.StarShapeElement);
			el.SetAttribute(ElementProperties.Name, this.Name.ToString());
			el.SetAttribute(ElementProperties.X, this.X.ToString());
			el.SetAttribute(ElementProperties.Y, this.Y.ToString());
			el.SetAttribute(ElementProperties.Width, this.Width.ToString());
			el.SetAttribute(ElementProperties.Height, this.Height.ToString());
			// Font, stroke fill and fill are written with ToString, while view state uses
			// ToInvariantString.
			el.SetAttribute(ElementProperties.Font, this.Font.ToString());

			TypeConverter cnvBool = TypeDescriptor.GetConverter(typeof(bool));
			el.SetAttribute(ElementProperties.StrokeAntialias, cnvBool.ConvertToString(this.StrokeAntialias));

			el.SetAttribute(ElementProperties.StrokeDashStyle, StrokeDashStyle.ToString());
			el.SetAttribute(ElementProperties.StrokeFill, this.StrokeFill.ToString());
			el.SetAttribute(ElementProperties.StrokeLineJoinStyle, StrokeLineJoinStyle.ToString());
			el.SetAttribute(ElementProperties.StrokeWidth, StrokeWidth.ToString());
			
			el.SetAttribute(ElementProperties.Text, this.Text);
			el.SetAttribute(ElementProperties.TextAlignment, TextAlignment.ToString());
			// Colours are stored as ARGB integers, which LoadXml turns back into colours with
			// Color.FromArgb.
			el.SetAttribute(ElementProperties.TextForeColor, this.TextForeColor.ToArgb().ToString());
			el.SetAttribute(ElementProperties.TextPadding, this.TextPadding.ToInvariantString());
			el.SetAttribute(ElementProperties.TextQuality, TextQuality.ToString());
			el.SetAttribute(ElementProperties.TextStrokeColor, this.TextStrokeColor.ToArgb().ToString());
			el.SetAttribute(ElementProperties.TextStrokeWidth, this.TextStrokeWidth.ToString());
			el.SetAttribute(ElementProperties.Roundness, this.Roundness.ToString());
			el.SetAttribute(ElementProperties.Fill, this.Fill.ToString());

			el.SetAttribute(ElementProperties.Points, this.Points.ToString());
			el.SetAttribute(ElementProperties.InnerRadiusPercentage, this.InnerRadiusPercentage.ToString());
			
			// Dpi, RightToLeft, Visible and both multi-stroke strings are written only when they
			// differ from their defaults, so LoadXml treats these attributes as optional.
			if (this.Dpi != 96)
				el.SetAttribute(ElementProperties.Dpi, this.Dpi.ToString());
			
			if (this.RightToLeft)
				el.SetAttribute(ElementProperties.RightToLeft, cnvBool.ConvertToString(this.RightToLeft));
			
			if (!this.Visible)
				el.SetAttribute(ElementProperties.Visible, this.Visible.ToString());
			
			if (this.TextMultiStrokeWidths != String.Empty)
				el.SetAttribute(ElementProperties.TextMultiStrokeWidths, this.TextMultiStrokeWidths);
			
			if (this.TextMultiStrokeColors != String.Empty)
				el.SetAttribute(ElementProperties.TextMultiStrokeColors, this.TextMultiStrokeColors);
			
			// An Actions child element is added only when there is at least one action.
			if (this.Actions.Count > 0)
			{
				XmlElement elActions = xml.CreateElement(ElementProperties.Actions);
		
				for (int i=0;i<this.Actions.Count ; i++)
				{
					IXmlHolder item = this.Actions[i];
	
					// Each action builds its XML in its own XmlDocument, and XmlNode.AppendChild
					// refuses nodes from another document, so a deep ImportNode is required.
					elActions.AppendChild(xml.ImportNode(item.GetXml(), true));
				}
				el.AppendChild(elActions);
			}

			return el;
		}


		/// <summary>
		/// Reads back what ToXml writes. Attributes that ToXml always writes are required here: a
		/// missing one makes the attribute lookup null, the Value access throws, and the exception
		/// is rethrown.
		/// </summary>
		internal override void LoadXml(XmlNode node)
		{
			try
			{
				// A node with any other name is rejected with an InvalidNode exception.
				if (node.Name == ElementTypes.StarShapeElement)
				{
					this.Name = node.Attributes[ElementProperties.Name].Value;
					this.X = Int32.Parse(node.Attributes[ElementProperties.X].Value);
					this.Y = Int32.Parse(node.Attributes[ElementProperties.Y].Value);
					this.Height = Int32.Parse(node.Attributes[ElementProperties.Height].Value);
					this.Width = Int32.Parse(node.Attributes[ElementProperties.Width].Value);

					this.Font.LoadFromString(node.Attributes[ElementProperties.Font].Value);

					Action action;
					int j;

					TypeConverter cnvBool = TypeDescriptor.GetConverter(typeof(bool));
					// StrokeAntialias is always written by ToXml but read only when present, so
					// XML without it keeps the current value.
					if (node.Attributes[ElementProperties.StrokeAntialias] != null)
						this.StrokeAntialias = (bool) cnvBool.ConvertFromString(node.Attributes[ElementProperties.StrokeAntialias].Value);

					this.StrokeDashStyle = (System.Drawing.Drawing2D.DashStyle) Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), node.Attributes[ElementProperties.StrokeDashStyle].Value);
					this.StrokeFill.AssignFromString(node.Attributes[ElementProperties.StrokeFill].Value);
					this.StrokeLineJoinStyle = (System.Drawing.Drawing2D.LineJoin) Enum.Parse(typeof(System.Drawing.Drawing2D.LineJoin), node.Attributes[ElementProperties.StrokeLineJoinStyle].Value);
					this.StrokeWidth = Int32.Parse(node.Attributes[ElementProperties.StrokeWidth].Value);

					this.Text = node.Attributes[ElementProperties.Text].Value;
					this.TextAlignment = (System.Drawing.ContentAlignment) Enum.Parse(typeof(System.Drawing.ContentAlignment), node.Attributes[ElementProperties.TextAlignment].Value);
					this.TextForeColor = System.Drawing.Color.FromArgb(Int32.Parse(node.Attributes[ElementProperties.TextForeColor].Value));

					this.TextPadding.ParseFromString(node.Attributes[ElementProperties.TextPadding].Value);
					this.TextQuality = (System.Drawing.Text.TextRenderingHint) Enum.Parse(typeof(System.Drawing.Text.TextRenderingHint), node.Attributes[ElementProperties.TextQuality].Value);

					this.TextStrokeColor = System.Drawing.Color.FromArgb(Int32.Parse(node.Attributes[ElementProperties.TextStrokeColor].Value));
					this.TextStrokeWidth = Int32.Parse(node.Attributes[ElementProperties.TextStrokeWidth].Value);
					this.Roundness = Int32.Parse(node.Attributes[ElementProperties.Roundness].Value);
					this.Fill.AssignFromString(node.Attributes[ElementProperties.Fill].Value);
					this.Points = Int32.Parse(node.Attributes[ElementProperties.Points].Value);
					this.InnerRadiusPercentage = Int32.Parse(node.Attributes[ElementProperties.InnerRadiusPercentage].Value);

					// When an optional attribute is absent, the property keeps its current value
					// instead of being reset.
					if (node.Attributes[ElementProperties.Dpi] != null)
						this.Dpi = Int32.Parse(node.Attributes[ElementProperties.Dpi].Value);

					if (node.Attributes[ElementProperties.RightToLeft] != null)
						this.RightToLeft = (bool) cnvBool.ConvertFromString(node.Attributes[ElementProperties.RightToLeft].Value);

					if (node.Attributes[ElementProperties.Visible] != null)
						this.Visible = (bool) cnvBool.ConvertFromString(node.Attributes[ElementProperties.Visible].Value);

					if (node.Attributes[ElementProperties.TextMultiStrokeColors] != null)
						this.TextMultiStrokeColors = node.Attributes[ElementProperties.TextMultiStrokeColors].Value;

					if (node.Attributes[ElementProperties.TextMultiStrokeWidths] != null)
						this.TextMultiStrokeWidths = node.Attributes[ElementProperties.TextMultiStrokeWidths].Value;

					//deserialize Actions
					if (node.HasChildNodes)
					{
						// Only the first child node is checked. Actions are read only when that
						// child is named Actions, so any other first child means no actions are
						// loaded.
						XmlNode xmlActionsNode = node.ChildNodes[0];				
						if (xmlActionsNode.Name == ElementProperties.Actions)
						{
							XmlNode actionNode = null;
							action = null;
							for(j=0; j<xmlActionsNode.ChildNodes.Count; j++)
							{
								actionNode = xmlActionsNode.ChildNodes[j];
								
								// CreateByName returns null for an unknown element name, and that
								// entry is skipped instead of stopping the load.
								action = Action.CreateByName(actionNode.Name);
					
								if (action != null)
								{
									((IXmlHolder)action).SetXml(actionNode);
									// Loaded actions are appended to any actions the element
									// already has; the collection is not cleared first.
									this.Actions.Add(action);
								}
							}
						}
					}
				}
				else
					throw new Exception(Errors.InvalidNode);
			}
			catch(Exception ex)
			{
				// Any error, including a bad number, an enum parse failure or a missing attribute,
				// is rethrown to the caller.
				throw ex;
			}
		}


		#endregion
		
	}
}
