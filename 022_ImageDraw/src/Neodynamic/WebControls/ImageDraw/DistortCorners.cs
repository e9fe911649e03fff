using System;
using System.Xml;
using System.Drawing;
using System.Web.UI;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents a distortion in the Element by altering its corners.
    /// </summary>
    public partial class DistortCorners : Action
    {
        /// <summary>
        /// Creates a new instance of the DistortCorners class.
        /// </summary>
        public DistortCorners(): this(0,0,0,0,0,0,0,0) {}

		/// <summary>
		/// Creates a new instance of the DistortCorners class.
		/// </summary>
		/// <param name="pt1">Upper-left corner coordinates.</param>
		/// <param name="pt2">Upper-right corner coordinates.</param>
		/// <param name="pt3">Bottom-right corner coordinates.</param>
		/// <param name="pt4">Bottom-left corner coordinates.</param>
        public DistortCorners(Point pt1, Point pt2, Point pt3, Point pt4)
            : this(pt1.X, pt1.Y, pt2.X, pt2.Y, pt3.X, pt3.Y, pt4.X, pt4.Y)
        {
        }

		/// <summary>
		/// Creates a new instance of the DistortCorners class.
		/// </summary>
		/// <param name="x1">Upper-left corner x-coordinate.</param>
		/// <param name="y1">Upper-left corner y-coordinate.</param>
		/// <param name="x2">Upper-right corner x-coordinate.</param>
		/// <param name="y2">Upper-right corner y-coordinate.</param>
		/// <param name="x3">Bottom-right corner x-coordinate.</param>
		/// <param name="y3">Bottom-right corner y-coordinate.</param>
		/// <param name="x4">Bottom-left corner x-coordinate.</param>
		/// <param name="y4">Bottom-left corner y-coordinate.</param>
        public DistortCorners(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
        {
            // Every coordinate is assigned through its property, but none of the setters validate,
            // so any integer is accepted, including negative values.
            this.X1 = x1;
            this.X2 = x2;
            this.X3 = x3;
            this.X4 = x4;

            this.Y1 = y1;
            this.Y2 = y2;
            this.Y3 = y3;
            this.Y4 = y4;
        }
        
		/// <summary>
		/// Gets or sets the new x-coordinate of the upper-left corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new upper-left corner x-coordinate."), DefaultValue(0), Category("Corner #1 (Upper Left)")]
        public int X1
		{
            get
            {
				return _X1;
            }
            set
            {
                _X1 = value;
            }
        }

		/// <summary>
		/// Gets or sets the new y-coordinate of the upper-left corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new upper-left corner y-coordinate."), DefaultValue(0), Category("Corner #1 (Upper Left)")]
        public int Y1
        {
            get
            {
				return _Y1;
            }
            set
            {
                _Y1 = value;
            }
        }

		/// <summary>
		/// Gets or sets the new x-coordinate of the upper-right corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new upper-right corner x-coordinate."), DefaultValue(0), Category("Corner #2 (Upper Right)")]
        public int X2
        {
            get
            {
				return _X2;
            }
            set
            {
                _X2 = value;
            }
        }

		/// <summary>
		/// Gets or sets the new y-coordinate of the upper-right corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new upper-right corner y-coordinate."), DefaultValue(0), Category("Corner #2 (Upper Right)")]
        public int Y2
        {
            get
            {
				return _Y2;
            }
            set
            {
                _Y2 = value;
            }
        }
		
		/// <summary>
		/// Gets or sets the new x-coordinate of the bottom-right corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new bottom-right corner x-coordinate."), DefaultValue(0), Category("Corner #3 (Bottom Right)")]
        public int X3
        {
            get
            {
                return _X3;
            }
            set
            {
                _X3 = value;
            }
        }
		
		/// <summary>
		/// Gets or sets the new y-coordinate of the bottom-right corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new bottom-right corner y-coordinate."), DefaultValue(0), Category("Corner #3 (Bottom Right)")]
        public int Y3
        {
            get
            {
				return _Y3;
            }
            set
            {
                _Y3 = value;
            }
        }
		
		/// <summary>
		/// Gets or sets the new x-coordinate of the bottom-left corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new bottom-left corner x-coordinate."), DefaultValue(0), Category("Corner #4 (Bottom Left)")]
        public int X4
        {
            get
            {
				return _X4;
            }
            set
            {
                _X4 = value;
            }
        }
		
		/// <summary>
		/// Gets or sets the new y-coordinate of the bottom-left corner.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the new bottom-left corner y-coordinate."), DefaultValue(0), Category("Corner #4 (Bottom Left)")]
        public int Y4
        {
            get
            {
				return _Y4;
            }
            set
            {
                _Y4 = value;
            }
        }

		/// <summary>
		/// Draws the action. 
		/// </summary>
		/// <param name="image">Source bitmap.</param>
        internal override Bitmap ApplyEffect(Bitmap image)
        {
            // Each corner coordinate is converted from the element's resolution to pixels before
            // the quad is built. The points are passed in clockwise order starting at the upper
            // left: upper-left, upper-right, bottom-right, bottom-left.
            return ImageEffects.ApplyPerspectiveQuad(image, new PointF(ImageLoader.DpiToPixels(this._X1, Dpi), ImageLoader.DpiToPixels(this._Y1, Dpi)),
												new PointF(ImageLoader.DpiToPixels(this._X2, Dpi), ImageLoader.DpiToPixels(this._Y2, Dpi)),
												new PointF(ImageLoader.DpiToPixels(this._X3, Dpi), ImageLoader.DpiToPixels(this._Y3, Dpi)),
												new PointF(ImageLoader.DpiToPixels(this._X4, Dpi), ImageLoader.DpiToPixels(this._Y4, Dpi)),
												true);
        }

		/// <summary>
		/// Clones DistortCorners object.
		/// </summary>
		public override Action Clone()
        {
            // The clone takes all eight values through the constructor, so it keeps no reference
            // to this instance.
            DistortCorners t = new DistortCorners(this.X1, this.Y1, this.X2, this.Y2, this.X3, this.Y3, this.X4, this.Y4);
			return t;
        }

		/// <summary>
		/// Saves DistortCorners view state. 
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList values = new ArrayList();
			
			// Only non-zero coordinates are saved, because zero is the default from the
			// parameterless constructor. An all-zero distortion therefore saves an empty list.
			if (X1 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.x1, X1));
			}

			if (X2 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.x2, X2));
			}

			if (X3 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.x3, X3));
			}

			if (X4 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.x4, X4));
			}

			if (Y1 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.y1, Y1));
			}

			if (Y2 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.y2, Y2));
			}

			if (Y3 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.y3, Y3));
			}

			if (Y4 != 0)
			{
				values.Add(new Pair(DistortCornersViewState.y4, Y4));
			}

			return values;
		}

		/// <summary>
		/// Loads DistortCorners view state. 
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
							// Keys are cast from the pair's first item. Pairs from another action
							// type fall through the switch unless their numeric keys happen to
							// match.
							switch((DistortCornersViewState)p.First)
							{
								case DistortCornersViewState.x1:
									// An unboxing cast is used, so the saved value must be a boxed
									// int. A value of any other type throws InvalidCastException.
									X1 = (int)p.Second;
									break;

								case DistortCornersViewState.x2:
									X2 = (int)p.Second;
									break;

								case DistortCornersViewState.x3:
									X3 = (int)p.Second;
									break;

								case DistortCornersViewState.x4:
									X4 = (int)p.Second;
									break;

								case DistortCornersViewState.y1:
									Y1 = (int)p.Second;
									break;

								case DistortCornersViewState.y2:
									Y2 = (int)p.Second;
									break;

								case DistortCornersViewState.y3:
									Y3 = (int)p.Second;
									break;

								case DistortCornersViewState.y4:
									Y4 = (int)p.Second;
									break;
							}
						}
					}				
				}
			}
		}

		/// <summary>
		/// Returns DistortCorners XML representation.
		/// </summary>
		internal override XmlElement ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xelem = xmlDoc.CreateElement("DistortCorners");

			// All eight attributes are always written, including zeros, because FromXml requires
			// every one of them.
			xelem.SetAttribute("X1", X1.ToString());
			xelem.SetAttribute("Y1", Y1.ToString());

			xelem.SetAttribute("X2", X2.ToString());
			xelem.SetAttribute("Y2", Y2.ToString());

			xelem.SetAttribute("X3", X3.ToString());
			xelem.SetAttribute("Y3", Y3.ToString());

			xelem.SetAttribute("X4", X4.ToString());
			xelem.SetAttribute("Y4", Y4.ToString());

			return xelem;
		}

		/// <summary>
		/// Loads values from DistortCorners XML representation.
		/// </summary>
		internal override void FromXml(XmlNode xmlNode)
		{
			if (xmlNode.Name == "DistortCorners")
			{
				// Each attribute is parsed with the current culture. A missing attribute throws,
				// and the throw can come after earlier coordinates have already been assigned.
				X1 = int.Parse(xmlNode.Attributes["X1"].Value);
				Y1 = int.Parse(xmlNode.Attributes["Y1"].Value);
				X2 = int.Parse(xmlNode.Attributes["X2"].Value);
				Y2 = int.Parse(xmlNode.Attributes["Y2"].Value);
				X3 = int.Parse(xmlNode.Attributes["X3"].Value);
				Y3 = int.Parse(xmlNode.Attributes["Y3"].Value);
				X4 = int.Parse(xmlNode.Attributes["X4"].Value);
				Y4 = int.Parse(xmlNode.Attributes["Y4"].Value);
			}
			else
			{
				throw new Exception(Strings.Err_IncompatibleXMLDistortCorners);
			}
		}
    }
}
