using System;
using System.Drawing.Imaging;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents a rectangular region of the image where Red Eyes is removed.
	/// </summary>
	[Serializable]
	public struct RedEyeArea
	{
		int _x;
		int _y;
		int _width;
		int _height;
		int _threshold;

		/// <summary>
		/// Creates a new structure.
		/// </summary>
		/// <param name="x">The x-coordinate of the upper-left corner of the rectangular region of the image where Red Eyes is removed.</param>
		/// <param name="y">The y-coordinate of the upper-left corner of the rectangular region of the image where Red Eyes is removed.</param>
		/// <param name="width">The width of the rectangular region the image where Red Eyes is removed.</param>
		/// <param name="height">The height of the rectangular region of the image where Red Eyes is removed.</param>
		/// <param name="threshold">The threshold of the Red Eyes detection.</param>
		public RedEyeArea(int x, int y, int width, int height, int threshold)
		{
			// The constructor assigns the threshold without the 0-100 check that the Threshold
			// setter enforces, so out-of-range values can enter this way.
			_x = x;
			_y = y;
			_width = width;
			_height = height;
			_threshold = threshold;
		}

		/// <summary>
		/// Specifies a <see cref="RedEyeArea"/> structure that is uninitialized.
		/// </summary>
		public static readonly RedEyeArea Empty = new RedEyeArea();

		/// <summary>
		/// Gets or sets the x-coordinate of the upper-left corner of the rectangular region of the image where Red Eyes is removed.
		/// </summary>
		public int X
		{
			get
			{
				return _x;
			}
			set
			{
				_x = value;
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the upper-left corner of the rectangular region of the image where Red Eyes is removed.
		/// </summary>
		public int Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the rectangular region the image where Red Eyes is removed.
		/// </summary>
		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the rectangular region the image where Red Eyes is removed.
		/// </summary>
		public int Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}

		/// <summary>
		/// Gets or sets the threshold of the Red Eyes detection.
		/// </summary>
		public int Threshold
		{
			get
			{
				return _threshold;
			}
			set
			{
				if(value < 0 || value > 100)
				{
					throw new ArgumentOutOfRangeException("value", "Threshold value should be between 0 and 100");
				}
				_threshold = value;
			}
		}

		/// <summary>
		/// encodes the information of this structure into a String.
		/// </summary>
		public override string ToString()
		{
			// Produces the five comma-separated fields "x, y, width, height, threshold" that
			// RedEyeAreasConverter splits back apart, e.g. "10, 20, 30, 30, 50".
			return this.X + ", " + this.Y + ", " + this.Width + ", " + this.Height + ", " + this.Threshold;
		}
	}
}
