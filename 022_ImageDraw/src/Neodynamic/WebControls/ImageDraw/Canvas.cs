/*
 * Holds the output image's canvas settings: a width and height that may not be negative, a
 * background Fill created on first read, and the AutoSize and CenterElements switches. The
 * settings travel in two forms. One is a single invariant string made by CanvasConverter, which
 * ToInvariantString writes and AssignFromString reads back. The other is an XML element whose
 * attributes GetXml writes and SetXml reads. Both readers assign through the Width and Height
 * setters, so a negative size throws there.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// The surface the output image is composed on: its size (in canvas units, scaled by the
	/// control's Dpi), its background fill, and whether it takes its size from the elements and
	/// centers them.
	/// </summary>
	[TypeConverter(typeof(CanvasConverter))]
	public class Canvas : IXmlHolder
	{
		int width;
		int height;
		Fill fill;
		bool autoSize;
		bool centerElements;

		/// <summary>
		/// Gives a 100 by 100 canvas with a new Fill and both switches off, matching the
		/// DefaultValue attributes on Width, Height, AutoSize and CenterElements.
		/// </summary>
		public Canvas() : this(100, 100, new Fill(), false, false)
		{
		}

		public Canvas(int width, int height, Fill fill, bool autoSize, bool centerElements)
		{
			// Width and Height go through their setters, so a negative size throws here. The fill
			// is stored as given and may be null; the Fill getter replaces a null one on first
			// read.
			this.Width = width;
			this.Height = height;
			this.fill = fill;
			this.autoSize = autoSize;
			this.centerElements = centerElements;
		}

		[NotifyParentProperty(true), DefaultValue(100), Description("Gets or sets the width of the canvas.")]
		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				// Only negative values are rejected, so a zero-sized canvas is accepted.
				if (value < 0)
					throw new ArgumentOutOfRangeException("Width");
				width = value;
			}
		}

		[NotifyParentProperty(true), DefaultValue(100), Description("Gets or sets the height of the canvas.")]
		public int Height
		{
			get
			{
				return height;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("Height");
				height = value;
			}
		}

		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), Description("Gets the background fill of the canvas.")]
		public Fill Fill
		{
			get
			{
				// Because of this lazy creation, callers never see a null Fill, even when the
				// constructor was given null.
				if (fill == null)
					fill = new Fill();
				return fill;
			}
		}

		[NotifyParentProperty(true), DefaultValue(false), Description("Gets or sets whether the canvas takes its size from the elements.")]
		public bool AutoSize
		{
			get
			{
				return autoSize;
			}
			set
			{
				autoSize = value;
			}
		}

		[NotifyParentProperty(true), DefaultValue(false), Description("Gets or sets whether the elements are centered on the canvas.")]
		public bool CenterElements
		{
			get
			{
				return centerElements;
			}
			set
			{
				centerElements = value;
			}
		}

		public override string ToString()
		{
			return ToInvariantString();
		}

		/// <summary>
		/// The string form (through CanvasConverter) that AssignFromString reads back.
		/// </summary>
		internal string ToInvariantString()
		{
			return TypeDescriptor.GetConverter(typeof(Canvas)).ConvertToInvariantString(this);
		}

		internal void AssignFromString(string canvasString)
		{
			// An empty string leaves every setting unchanged instead of reaching the converter.
			if (canvasString.Length == 0)
				return;
			Canvas c = (Canvas)TypeDescriptor.GetConverter(typeof(Canvas)).ConvertFromInvariantString(canvasString);
			this.Width = c.Width;
			this.Height = c.Height;
			this.AutoSize = c.AutoSize;
			this.CenterElements = c.CenterElements;
			// The fill is copied through its string form into this canvas's own Fill, so the two
			// canvases never share one Fill object.
			this.Fill.AssignFromString(c.Fill.ToInvariantString());
		}

		/// <summary>
		/// The canvas node of an XML template, named as the renderer reads it back.
		/// </summary>
		XmlElement IXmlHolder.GetXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement(ResourceStrings.GetString(-684619866));
			// bool.ToString writes True or False, which bool.Parse in SetXml reads back without
			// regard to case.
			el.SetAttribute("Width", this.Width.ToString());
			el.SetAttribute("Height", this.Height.ToString());
			el.SetAttribute("AutoSize", this.AutoSize.ToString());
			el.SetAttribute("CenterElements", this.CenterElements.ToString());
			el.SetAttribute("Fill", this.Fill.ToInvariantString());
			return el;
		}

		void IXmlHolder.SetXml(XmlNode node)
		{
			// A missing attribute makes the Value read throw. Settings assigned before the failing
			// attribute stay changed, because nothing is rolled back.
			this.Width = int.Parse(node.Attributes["Width"].Value);
			this.Height = int.Parse(node.Attributes["Height"].Value);
			this.AutoSize = bool.Parse(node.Attributes["AutoSize"].Value);
			this.CenterElements = bool.Parse(node.Attributes["CenterElements"].Value);
			this.Fill.AssignFromString(node.Attributes["Fill"].Value);
		}
	}
}
