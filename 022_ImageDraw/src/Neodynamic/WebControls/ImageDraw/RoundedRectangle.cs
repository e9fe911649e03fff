using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents a rounded rectangle information.
	/// </summary>
	[Serializable]
	struct RoundedRectangle
	{
		#region Constructors

		/// <summary> 
		/// Constructor. 
		/// </summary>
		/// <param name="location">The location of a System.Drawing.RectangleF that represents the upper-left corner of the rectangular region.</param>
		/// <param name="size">The size of a System.Drawing.RectangleF that represents the width and height of the rectangular region.</param> 
		/// <param name="radius">The radius of the arcs that make up the rounded corners of the rectangle. </param>
		public RoundedRectangle(PointF location, SizeF size, float radius) 
		{ 
			_rect = new RectangleF(location, size); 
			_radius = radius;
			_corners = Corners.All;
		}

		/// <summary> 
		/// Constructor. 
		/// </summary> 
		/// <param name="x">The x-coordinate of the upper-left corner of the rectangular region.</param>
		/// <param name="y">The y-coordinate of the upper-left corner of the rectangular region.</param>
		/// <param name="width">The width of the rectangular region.</param>
		/// <param name="height">The height of the rectangular region.</param> 
		/// <param name="radius">The radius of the arcs that make up the rounded corners of the rectangle.</param>
		public RoundedRectangle(float x, float y, float width, float height, float radius) 
		{ 
			_rect = new RectangleF(x, y, width, height); 
			_radius = radius;
			_corners = Corners.All;
		}

		#endregion

		#region Methods

		/// <summary> 
		/// Gets a copy of the bounding rectangle for the rounded edges. 
		/// </summary>
		/// <returns>
		/// Returns a copy of the bounding rectangle for the rounded edges. 
		/// </returns>
		public RectangleF GetRect() 
		{ 
			return _rect; 
		}

		/// <summary> 
		/// Sets the bounding rectangle for the rounded edges. 
		/// </summary>
		/// <param name="value">
		/// The bounding rectangle for the rounded edges. 
		/// </param>
		public void SetRect(RectangleF value) 
		{ 
			_rect = value; 
		}

		/// <summary> 
		/// Gets a value indicating the radius of the rounded edges.  
		/// </summary> 
		/// <value>
		/// The radius of the rounded edges. 
		/// </value>
		public float GetRadius() 
		{ 
			return _radius; 
		}

		/// <summary> 
		/// Sets a value indicating the radius of the rounded edges.  
		/// </summary> 
		/// <param name="value">
		/// The radius of the rounded edges. 
		/// </param>
		public void SetRadius(float value) 
		{ 
			_radius = value; 
		}

		/// <summary> 
		/// Gets a value that indicated which corners have rounded corners.  
		/// </summary> 
		/// <value>
		/// A valueof type <see cref="Corners"/> indicating which corners have rounded corners. 
		/// </value>
		public Corners GetCorners() 
		{ 
			return _corners; 
		}

		/// <summary> 
		/// Sets a value that indicated which corners have rounded corners.  
		/// </summary> 
		/// <value>
		/// A valueof type <see cref="Corners"/> indicating which 
		/// corners have rounded corners. 
		/// </value>
		public void SetCorners(Corners value) 
		{ 
			_corners = value; 
		}

		/// <summary> 
		/// Gets a System.Drawing.Drawing2D.GraphicsPath representing the outline of the RoundedRectangle. 
		/// </summary>
		/// <value>
		/// A System.Drawing.Drawing2D.GraphicsPath representing the outline of the RoundedRectangle. 
		/// </value>
		public GraphicsPath GetPath() 
		{ 
			return GetPathCore(_rect, _radius, _corners); 
		}
		
		/// <summary> 
		/// Gets a System.Drawing.Drawing2D.GraphicsPath representing an outline of a rectangle 
		/// with rounded corners, using a radius of the specified amount. 
		/// </summary> 
		/// <param name="rect">
		/// The rectangle outlined by the System.Drawing.Drawing2D.GraphicsPath. 
		/// </param>
		/// <param name="cornerRadius">
		/// The radius of the arc that makes up the rounded corners. 
		/// </param>
		/// <returns>
		/// A System.Drawing.Drawing2D.GraphicsPath representing an outline of a rectangle 
		/// with rounded corners. 
		/// </returns>
		public static GraphicsPath CreatePath(RectangleF rect, float cornerRadius) 
		{ 
			return CreatePathForCorners(rect, cornerRadius, Corners.All); 
		}

		/// <summary> 
		/// Gets a System.Drawing.Drawing2D.GraphicsPath representing an outline of a rectangle 
		/// with rounded corners, using a radius of the specified amount. 
		/// </summary> 
		/// <param name="rect">
		/// The rectangle outlined by the System.Drawing.Drawing2D.GraphicsPath. 
		/// </param>
		/// <param name="cornerRadius">
		/// The radius of the arc that makes up the rounded corners. 
		/// </param>
		/// <param name="corners">
		/// A value of type <see cref="Corners"/> 
		/// indicating which corners should be rounded.
		/// </param>
		/// <returns>
		/// A System.Drawing.Drawing2D.GraphicsPath representing an outline of a rectangle 
		/// with rounded corners. 
		/// </returns>
		public static GraphicsPath CreatePathForCorners(RectangleF rect, float cornerRadius, Corners corners) 
		{ 
			return GetPathCore(rect, cornerRadius, corners); 
		}
		
		#endregion

		#region Private Members

		private static GraphicsPath GetPathCore(RectangleF rect, float cornerRadius, Corners corners) 
		{ 
			GraphicsPath retval; 
			float diameter; 
			// Zero or negative radius gives a plain rectangle and ignores the corner flags.
			if(cornerRadius <= 0) 
			{ 
				retval = new GraphicsPath();
				retval.AddRectangle(rect);
				retval.CloseFigure();
				return retval;
			}
			// A radius of at least half the shorter side cannot fit, so the shape becomes a
			// capsule with all ends rounded, again ignoring the corner flags; e.g. a 100x40
			// rectangle with radius 20 or more.
			if(cornerRadius >= (Math.Min(rect.Width, rect.Height) / 2.0)) 
			{ 
				return GetCapsule(rect); 
			}
			diameter = cornerRadius * 2f; 
			SizeF sizeF = new SizeF(diameter, diameter);
			// One diameter-sized square is moved to each corner in turn, clockwise from top left;
			// the X/Y updates between steps depend on this order.
			RectangleF arc = new RectangleF(rect.Location, sizeF); 
			retval = new GraphicsPath(); 
 
			// top left arc 
			if(corners == 0 || ((corners & Corners.TopLeft) == Corners.TopLeft)) 
			{ 
				retval.AddArc(arc, 180, 90); 
			} 
			else 
			{ 
				// When a corner is square, a line stands in for the arc; GraphicsPath joins
				// consecutive segments, so the figure stays connected.
				retval.AddLine(rect.Location, new PointF(rect.Right - diameter, rect.Y)); 
			}

			// top right arc 
			arc.X = rect.Right - diameter; 
			if(corners == 0 || ((corners & Corners.TopRight) == Corners.TopRight)) 
			{ 
				retval.AddArc(arc, 270, 90); 
			} 
			else 
			{ 
				retval.AddLines(new PointF[]{new PointF(rect.Right, rect.Y), 
					new PointF(rect.Right, rect.Bottom - diameter)}); 
			}

			// bottom right arc 
			arc.Y = rect.Bottom - diameter; 
			if(corners == 0 || ((corners & Corners.BottomRight) == Corners.BottomRight)) 
			{ 
				retval.AddArc(arc, 0, 90); 
			} 
			else 
			{ 
				// A single point is enough here because the path already ends at the previous
				// segment; the join draws the edge to this corner.
				retval.AddLines(new PointF[]{new PointF(rect.Right, rect.Bottom)}); 
			}

			// bottom left arc 
			arc.X = rect.Left; 
			if(corners == 0 || ((corners & Corners.BottomLeft) == Corners.BottomLeft)) 
			{ 
				retval.AddArc(arc, 90, 90); 
			} 
			else 
			{ 
				retval.AddLines(new PointF[] { new PointF(rect.Left, rect.Bottom) }); 
			}

			// Closing the figure adds the left edge back to the start point.
			retval.CloseFigure(); 
			return retval;
		}

		private static GraphicsPath GetCapsule(RectangleF rect) 
		{ 
			GraphicsPath path = new GraphicsPath(); 
			try 
			{ 
				float diameter; 
				RectangleF arc; 
				// The shorter side sets the diameter, so the two end caps are half circles joined
				// by straight sides; e.g. 100x40 uses two 40x40 arcs.
				if(rect.Width > rect.Height) 
				{ 
					// horizontal 
					diameter = rect.Height; 
					arc = new RectangleF(rect.Location, new SizeF(diameter, diameter));
					path.AddArc(arc, 90, 180); 
					arc.X = rect.Right - diameter; 
					path.AddArc(arc, 270, 180); 
				} 
				else if(rect.Width < rect.Height) 
				{ 
					// vertical 
					diameter = rect.Width; 
					arc = new RectangleF(rect.Location, new SizeF(diameter, diameter));
					path.AddArc(arc, 180, 180); 
					arc.Y = rect.Bottom - diameter; 
					path.AddArc(arc, 0, 180); 
				} 
				else 
				{ 
					// circle 
					path.AddEllipse(rect); 
				} 
			}
			catch(Exception) 
			{ 
				path.AddEllipse(rect); 
			}
			finally 
			{ 
				path.CloseFigure(); 
			}
			return path;
		}
		
		#endregion

		#region Private/Internal Fields and Methods
		
		RectangleF _rect; 
		float _radius; 
		Corners _corners;
		#endregion
	}
}
