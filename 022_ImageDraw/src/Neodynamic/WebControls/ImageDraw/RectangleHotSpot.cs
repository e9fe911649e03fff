using System;
using System.ComponentModel;
using System.Xml;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Provides a hot spot region for an <see cref="ImageMap"/> control that represents a rectangle whose height and width is specified by x- and y-coordinates.
	/// </summary>
	public sealed class RectangleHotSpot : HotSpot, IXmlHolder, ICloneable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RectangleHotSpot"/> class.
		/// </summary>
		public RectangleHotSpot()
		{
		}

		/// <summary>
		/// Gets the name of the markup element used to define the current <see cref="RectangleHotSpot"/>.
		/// </summary>
		/// <value>This implementation always returns "rect"</value>
		protected override string MarkupName
		{
			get
			{
				return "rect";
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the bottom side of the rectangular region defined by this <see cref="RectangleHotSpot"/> object.
		/// </summary>
		[
		Description("Gets or sets the y-coordinate of the bottom side of the rectangular region defined by this RectangleHotSpot object."),
		DefaultValue(0),
		Category("Appearance"),
		]
		public int Bottom
		{
			// Unset sides read as 0, so a fresh hot spot covers the zero-sized rectangle at the
			// origin.
			get
			{
				object o = ViewState["Bottom"];
				if(o == null)
				{
					return 0;
				}
				return (int)o;
			}
			set
			{
				ViewState["Bottom"] = value;
			}
		}

 		/// <summary>
		/// Gets or sets the x-coordinate of the left side of the rectangular region defined by this <see cref="RectangleHotSpot"/> object.
		/// </summary>
		[
		Description("Gets or sets the x-coordinate of the left side of the rectangular region defined by this RectangleHotSpot object."),
		DefaultValue(0),
		Category("Appearance")
		]
		public int Left
		{
			get
			{
				object o = ViewState["Left"];
				if(o == null)
				{
					return 0;
				}
				return (int)o;
			}
			set
			{
				ViewState["Left"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the x-coordinate of the right side of the rectangular region defined by this <see cref="RectangleHotSpot"/> object.
		/// </summary>
		[
		Description("Gets or sets the x-coordinate of the right side of the rectangular region defined by this RectangleHotSpot object."),
		DefaultValue(0),
		Category("Appearance"),
		]
		public int Right
		{
			get
			{
				object o = ViewState["Right"];
				if(o == null)
				{
					return 0;
				}
				return (int)o;
			}
			set
			{
				ViewState["Right"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the top side of the rectangular region defined by this <see cref="RectangleHotSpot"/> object.
		/// </summary>
		[
		Description("Gets or sets the y-coordinate of the top side of the rectangular region defined by this RectangleHotSpot object."),
		Category("Appearance"),
		DefaultValue(0)
		]
		public int Top
		{
			get
			{
				object o = ViewState["Top"];
				if(o == null)
				{
					return 0;
				}
				return (int)o;
			}
			set
			{
				ViewState["Top"] = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the coordinates for the current <see cref="RectangleHotSpot"/>.
		/// </summary>
		/// <returns>A string representation of the coordinates for the current <see cref="RectangleHotSpot"/>.</returns>
		public override string GetCoordinates()
		{
			// Output is in "left, top, right, bottom" order, e.g. "10, 20, 110, 80", the order an
			// HTML rect area expects.
			return Left + ", " + Top + ", " + Right + ", " + Bottom;
		}

		#region "IXmlHolder Members"

		System.Xml.XmlElement IXmlHolder.GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("RectangleHotSpot");

			HotSpotXmlHelper.WriteHotSpot(el, this);
			// Ints are written with the current culture and read back with Int32.Parse under the
			// current culture, so saving and loading should happen under the same culture.
			el.SetAttribute("Bottom", Bottom.ToString());
			el.SetAttribute("Left", Left.ToString());
			el.SetAttribute("Right", Right.ToString());
			el.SetAttribute("Top", Top.ToString());

			return el;
		}

		void IXmlHolder.SetXml(XmlNode node)
		{
			try
			{
				// Only an element named exactly "RectangleHotSpot" is accepted. All four side
				// attributes are required; a missing one throws NullReferenceException and a
				// non-numeric one throws FormatException.
				if(node.Name == "RectangleHotSpot")
				{
					// Shared hot-spot settings load first, then the four sides; if a side fails
					// partway through, the shared settings and any earlier sides are already
					// applied.
					HotSpotXmlHelper.ReadHotSpot(node, this);
					this.Bottom = Int32.Parse(node.Attributes["Bottom"].Value);
					this.Left = Int32.Parse(node.Attributes["Left"].Value);
					this.Right = Int32.Parse(node.Attributes["Right"].Value);
					this.Top = Int32.Parse(node.Attributes["Top"].Value);
				}
				else
				{
					throw new Exception("Loading Image Map has failed because of an unrecognized XML element. Expected element name is RectangleHotSpot.");
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region "ICloneable Members"

		/// <summary>
		/// Clones the current <see cref="RectangleHotSpot"/>.
		/// </summary>
		/// <value>A new <see cref="RectangleHotSpot"/> that has the same property values as the current <see cref="RectangleHotSpot"/>.</value>
		public object Clone()
		{
			// Every property is copied one by one, including the four sides; a new property must
			// be added here too.
			RectangleHotSpot o = new RectangleHotSpot();
			o.AccessKey = this.AccessKey;
			o.AlternateText = this.AlternateText;
			o.Bottom = this.Bottom;
			o.HotSpotMode = this.HotSpotMode;
			o.Left = this.Left;
			o.NavigateUrl = this.NavigateUrl;
			o.PostBackValue = this.PostBackValue;
			o.Right = this.Right;
			o.TabIndex = this.TabIndex;
			o.Target = this.Target;
			o.Top = this.Top;

			return o;
		}

		#endregion
	}
}
