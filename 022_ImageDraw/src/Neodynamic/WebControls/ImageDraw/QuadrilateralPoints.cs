using System;
using System.Drawing;
using System.ComponentModel;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents points for a quadrilateral shape.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class QuadrilateralPoints
	{
		#region "Constructors"

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadrilateralPoints"/> class.
		/// </summary>
		public QuadrilateralPoints() : this(0,0,0,0,0,0,0,0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the QuadrilateralPoints with the specifed
		/// X and Y coordinates for each corner to form a quadrilateral shape. A quadriateral
		/// is made of four sides. By default it is used to form a rectangle shape
		/// but can be changed to form a different shape.
		/// </summary>
		internal QuadrilateralPoints(int upperLeftX, int upperLeftY, int upperRightX, int upperRightY,  int lowerLeftX, int lowerLeftY, int lowerRightX, int lowerRightY)
		{
			this.upperLeftX = upperLeftX;
			this.upperLeftY = upperLeftY; 

			this.upperRightX = upperRightX;
			this.upperRightY = upperRightY;

			this.lowerLeftX = lowerLeftX;
			this.lowerLeftY = lowerLeftY;

			this.lowerRightX = lowerRightX;
			this.lowerRightY = lowerRightY;
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// Gets or sets the x-coordinate of the upper-left corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the x-coordinate of the upper-left corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int UpperLeftX
		{
			get { return this.upperLeftX; }
			set { this.upperLeftX = value; }
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the upper-left corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the y-coordinate of the upper-left corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int UpperLeftY
		{
			get { return this.upperLeftY; }
			set { this.upperLeftY = value; }
		}

		/// <summary>
		/// Gets or sets the x-coordinate of the upper-right corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the x-coordinate of the upper-right corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int UpperRightX
		{
			get { return this.upperRightX; }
			set { this.upperRightX = value; }
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the upper-right corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the y-coordinate of the upper-right corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int UpperRightY
		{
			get { return this.upperRightY; }
			set { this.upperRightY = value; }
		}

		/// <summary>
		/// Gets or sets the x-coordinate of the lower-left corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the x-coordinate of the lower-left corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int LowerLeftX
		{
			get { return this.lowerLeftX; }
			set { this.lowerLeftX = value; }
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the lower-left corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the y-coordinate of the lower-left corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int LowerLeftY
		{
			get { return this.lowerLeftY; }
			set { this.lowerLeftY = value; }
		}

		/// <summary>
		/// Gets or sets the x-coordinate of the lower-right corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the x-coordinate of the lower-right corner of this quadrilateral shape."),
		NotifyParentProperty(true)]
		public int LowerRightX
		{
			get { return this.lowerRightX; }
			set { this.lowerRightX = value; }
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the lower-right corner of this Quadrilateral.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(0), ImageDrawProperty,
		Description("Gets or sets the y-coordinate of the lower-right corner of this quadrilateral shape."),
		NotifyParentProperty(true)
		]
		public int LowerRightY
		{
			get { return this.lowerRightY; }
			set { this.lowerRightY = value; }
		}

		#endregion

		#region "Public Methods"

		/// <summary>
		/// Converts this <see cref="QuadrilateralPoints"/> into a human-readable string.
		/// </summary>
		/// <returns>A string that represents this <see cref="QuadrilateralPoints"/>.</returns>
		public override string ToString()
		{
			// The text order is upper-left, upper-right, lower-right, lower-left, which walks the
			// corners clockwise and differs from the constructor's order. ParseFromString reads
			// this same order.
			return String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", this.UpperLeftX, this.UpperLeftY, this.UpperRightX, this.UpperRightY, this.LowerRightX, this.LowerRightY, this.LowerLeftX, this.LowerLeftY);
		}

		#endregion

		#region "Private/Internal Fields and Methods"

		internal void ParseFromString(string s)
		{
			// Input with anything other than exactly eight '|'-separated parts is ignored and
			// leaves the current values unchanged. A non-numeric part throws FormatException
			// partway through, leaving earlier corners already updated.
			string[] points = s.Split(('|'));

			if(points.Length == 8)
			{
				// Int32.Parse uses the current culture, while ToString formats with it too, so
				// values round-trip only under the same culture.
				this.UpperLeftX = Int32.Parse(points[0]);
				this.UpperLeftY = Int32.Parse(points[1]);
				this.UpperRightX = Int32.Parse(points[2]);
				this.UpperRightY = Int32.Parse(points[3]);
				this.LowerRightX = Int32.Parse(points[4]);
				this.LowerRightY = Int32.Parse(points[5]);
				this.LowerLeftX = Int32.Parse(points[6]);
				this.LowerLeftY = Int32.Parse(points[7]);
			}
		}

		/// <summary>
		/// The array order is upper-left, upper-right, lower-left, lower-right, so it is not a
		/// clockwise outline and differs from the ToString order. Callers index into it by this
		/// position.
		/// </summary>
		internal PointF[] GetPoints()
		{
			PointF[] points = new PointF[4];
			points[0] = new PointF(this.UpperLeftX, this.UpperLeftY);
			points[1] = new PointF(this.UpperRightX, this.UpperRightY);
			points[2] = new PointF(this.LowerLeftX, this.LowerLeftY);
			points[3] = new PointF(this.LowerRightX, this.LowerRightY);

			return points;
		}

		int upperLeftX;
		int upperLeftY;

		int upperRightX;
		int upperRightY;

		int lowerLeftX;
		int lowerLeftY;

		int lowerRightX;
		int lowerRightY;

		#endregion
	}
}
