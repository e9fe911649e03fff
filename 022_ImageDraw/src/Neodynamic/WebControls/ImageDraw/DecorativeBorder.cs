using System;
using System.Xml;
using System.Drawing;
using System.Web.UI;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents a border around Element objects. 
	/// </summary>
    public sealed partial class DecorativeBorder : Action
    {
		/// <summary>
		/// Creates a new instance of the DecorativeBorder class. 
		/// </summary>
        public DecorativeBorder() : this(1, DashStyle.Solid, new Fill()) { }

		/// <summary>
		/// Creates a new instance of the DecorativeBorder class. 
		/// </summary>
		/// <param name="width">Border width in pixels.</param>
        public DecorativeBorder(int width) : this(width, DashStyle.Solid, new Fill()) { }
		
		/// <summary>
		/// Creates a new instance of the DecorativeBorder class. 
		/// </summary>
		/// <param name="width">Border width in pixels.</param>
		/// <param name="dashStyle">Border DashStyle.</param>
        /// <param name="fill">Fill object to be used as the border background.</param>
        public DecorativeBorder(int width, DashStyle dashStyle, Fill fill)
        {
            // Width is stored directly here, so the negative check in the Width setter is skipped
            // for values passed to this constructor.
            _Width = width;
            _DashStyle = dashStyle;
            _Fill = fill;
        }

		/// <summary>
		/// Gets or sets width of the border.
		/// </summary>
        [Category("Layout"), NotifyParentProperty(true), ImageDrawProperty, DefaultValue(1), Description("Gets or sets the border width.")]
        public int Width
		{
            get
            {
				return _Width;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException(Strings.Err_BorderWidthMustBeValid, "Width");
                }
                _Width = value;
            }
        }

		/// <summary>
		/// Gets or sets the border dash style.
		/// </summary>
        [Category("Appearance"), NotifyParentProperty(true), ImageDrawProperty, DefaultValue(typeof(DashStyle), "Solid"), Description("Gets or sets the border dash style.")]
        public DashStyle DashStyle
		{
            get
            {
				return _DashStyle;
            }
            set
            {
                _DashStyle = value;
            }
        }

		/// <summary>
		/// Gets the Fill object used as the border background.
		/// </summary>
        [Category("Appearance"), NotifyParentProperty(true), ImageDrawProperty, DefaultValue(typeof(Fill), (string)null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets the border's fill style.")]
        public Fill Fill
		{
            get
            {
                // The fill is created lazily, so Fill never returns null even after the field is
                // cleared. Callers such as Clone and LoadViewState rely on this.
                if (_Fill == null)
                {
                    _Fill = new Fill();
                }
                return _Fill;
            }
        }

		/// <summary>
		/// Draws the action. 
		/// </summary>
		/// <param name="image">Source bitmap.</param>
        internal override Bitmap ApplyEffect(Bitmap image)
        {
            GraphicsUnit gu = GraphicsUnit.Pixel;
			
            // GetBounds takes the unit by reference, so a local variable is needed even though the
            // unit is always Pixel.
            Rectangle r = Rectangle.Round(image.GetBounds(ref gu));
            // The border is added on both sides, so each dimension grows by twice the border width
            // in pixels. For example, a 100x50 image with a 3 pixel border gives a 106x56 brush
            // rectangle.
            r.Width += 2*ImageLoader.DpiToPixels(Width, Dpi);
            r.Height += 2*ImageLoader.DpiToPixels(Width, Dpi);

			// The width is converted from the element's resolution to pixels here, and again in
			// the lines above, so the brush rectangle and the drawn border use the same pixel
			// width.
			return ImageEffects.AddDashedBorder(image, Fill.CreateBrush(r), ImageLoader.DpiToPixels(Width, Dpi), DashStyle);
        }
        
		/// <summary>
		/// Clones DecorativeBorder object.
		/// </summary>
		public override Action Clone()
        {
            DecorativeBorder b = new DecorativeBorder();
            b.Width = this.Width;
            b.DashStyle = this.DashStyle;			
            // The fill is copied through its string form rather than shared, so changing the
            // clone's fill does not change this border.
            b.Fill.AssignFromString(this.Fill.ToString());
            return b;
        }

		/// <summary>
		/// Saves DecorativeBorder view state. 
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList values = new ArrayList();
			
			// Values equal to the defaults set by the parameterless constructor are left out of
			// view state. LoadViewState then keeps the existing value for any key that is absent.
			if (Width != 1)
			{
				values.Add(new Pair(DecorativeBorderViewState.width, Width));
			}

			if (DashStyle != DashStyle.Solid)
			{
				values.Add(new Pair(DecorativeBorderViewState.dashStyle, DashStyle));
			}

			// The fill is always saved, and in its invariant string form, so the same text reads
			// back regardless of the request culture.
			values.Add(new Pair(DecorativeBorderViewState.fill, this.Fill.ToInvariantString()));

			return values;
		}

		/// <summary>
		/// Loads DecorativeBorder view state. 
		/// </summary>
		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList values = savedState as ArrayList;
				if ( values != null)
				{
					Pair p;

					for (int i=0; i < values.Count; i++)
					{
						p = values[i] as Pair;
						if (p != null)
						{
							switch((DecorativeBorderViewState)p.First)
							{
								case DecorativeBorderViewState.width:
									// This goes through the property setter, so a negative saved
									// width throws here rather than being stored.
									Width = (int)p.Second;
									break;

								case DecorativeBorderViewState.dashStyle:
									DashStyle = (DashStyle)p.Second;
									break;

								case DecorativeBorderViewState.fill:
									Fill.AssignFromString((string)p.Second);
									break;
							}
						}
					}				
				}
			}
		}

		/// <summary>
		/// Returns DecorativeBorder XML representation.
		/// </summary>
		internal override XmlElement ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xelem = xmlDoc.CreateElement("DecorativeBorder");

			xelem.SetAttribute("Width", Width.ToString());
			xelem.SetAttribute("DashStyle", DashStyle.ToString());
			// The XML uses Fill.ToString(), not the invariant form used for view state, so FromXml
			// must read the same format through AssignFromString.
			xelem.SetAttribute("Fill", Fill.ToString());

			return xelem;
		}

		/// <summary>
		/// Loads values from DecorativeBorder XML representation.
		/// </summary>
		internal override void FromXml(XmlNode xmlNode)
		{
			if (xmlNode.Name == "DecorativeBorder")
			{
				// A missing attribute makes Attributes[...] return null and throws. All three
				// attributes are required.
				Width = int.Parse(xmlNode.Attributes["Width"].Value);
				DashStyle = (DashStyle) Enum.Parse(typeof(DashStyle), xmlNode.Attributes["DashStyle"].Value);
				Fill.AssignFromString(xmlNode.Attributes["Fill"].Value);
			}
			else
			{
				// Any other element name is rejected before any property is changed, so a
				// mismatched node leaves this border untouched.
				throw new Exception(Strings.Err_IncompatibleXMLDecorativeBorder);
			}
		}
    }
}
