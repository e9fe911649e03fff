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
	/// Provides a hot spot region for an <see cref="ImageMap"/> control that represents a polygon whose vertices are specified by x- and y-coordinates.
	/// </summary>
	public sealed class PolygonHotSpot : HotSpot, IXmlHolder, ICloneable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PolygonHotSpot"/> class.
		/// </summary>
		public PolygonHotSpot()
		{
		}

		/// <summary>
		/// Gets the name of the markup element used to define the current <see cref="PolygonHotSpot"/>.
		/// </summary>
		/// <value>This implementation always returns "polygon"</value>
		protected override string MarkupName
		{
			get
			{
				return "polygon";
			}
		}

		/// <summary>
		/// Gets or sets a list of comma-separated x- and y- coordinates that define the set of vertices in the hotspot shape, 
		/// such as "x1, y1, x2, y2".
		/// </summary>
		[
		Description("A string of coordinates that represents the vertexes of a PolygonHotSpot object."),
		RefreshProperties( RefreshProperties.Repaint ),
		Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor)),
		DefaultValue(""),
		Category("Appearance")
		]
		public string Coordinates
		{
			get
			{
				// An unset value reads as an empty string, never null.
				object o = ViewState["Coordinates"];
				if(o == null)
				{
					return String.Empty;
				}
				return (string)o;
			}
			set
			{
				ViewState["Coordinates"] = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the coordinates for the current <see cref="PolygonHotSpot"/>.
		/// </summary>
		/// <returns>A string representation of the coordinates for the current <see cref="PolygonHotSpot"/>.</returns>
		public override string GetCoordinates()
		{
			return Coordinates;
		}

		#region "IXmlHolder"

		/// <summary>
		/// The element is created in a throwaway XmlDocument; callers appending it to another
		/// document need to import it first.
		/// </summary>
		System.Xml.XmlElement IXmlHolder.GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("PolygonHotSpot");

			HotSpotXmlHelper.WriteHotSpot(el, this);

			// Coordinates are stored as the raw text, with no validation of the x,y pairs.
			el.SetAttribute("Coordinates", Coordinates);

			return el;
		}

		void IXmlHolder.SetXml(XmlNode node)
		{
			try
			{
				// Only an element named exactly "PolygonHotSpot" is accepted. A missing
				// Coordinates attribute surfaces as NullReferenceException.
				if(node.Name == "PolygonHotSpot")
				{
					HotSpotXmlHelper.ReadHotSpot(node, this);
					this.Coordinates = node.Attributes["Coordinates"].Value;
				}
				else
				{
					throw new Exception("Loading Image Map has failed because of an unrecognized XML element. Expected element name is PolygonHotSpot.");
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
		/// Clones the current <see cref="PolygonHotSpot"/>.
		/// </summary>
		/// <value>A new <see cref="PolygonHotSpot"/> that has the same property values as the current <see cref="PolygonHotSpot"/>.</value>
		public object Clone()
		{
			// Every property is copied one by one; a property added later must be added here too
			// or clones will lose it.
			PolygonHotSpot o = new PolygonHotSpot();
			o.AccessKey = this.AccessKey;
			o.AlternateText = this.AlternateText;
			o.Coordinates = this.Coordinates;
			o.HotSpotMode = this.HotSpotMode;
			o.NavigateUrl = this.NavigateUrl;
			o.PostBackValue = this.PostBackValue;
			o.TabIndex = this.TabIndex;
			o.Target = this.Target;

			return o;
		}

		#endregion
	}
}
