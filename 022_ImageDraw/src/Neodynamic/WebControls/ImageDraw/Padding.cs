using System;
using System.ComponentModel;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents padding information, its made after .NET's Padding struct.
	/// </summary>
	[TypeConverter(typeof(PaddingConverter))]
	public class Padding
	{
		int padLeft;
		int padRight;
		int padBottom;
		int padTop;

		/// <summary>
		/// Initializes a new instance of the <see cref="Padding"/> class.
		/// </summary>
		public Padding() : this(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Padding"/> class.
		/// </summary>
		/// <param name="all">The padding value for all four sides.</param>
		public Padding(int all) : this(all, all, all, all)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Padding"/> class.
		/// </summary>
		/// <param name="left">The padding value for the left edge.</param>
		/// <param name="top">The padding value for the top edge.</param>
		/// <param name="right">The padding value for the right edge.</param>
		/// <param name="bottom">The padding value for the bottom edge.</param>
		public Padding(int left, int top, int right, int bottom)
		{
			// The constructor rejects a negative side with ArgumentException, while the property
			// setters below clamp negatives to zero instead; callers see different behavior for
			// the same input.
			if(left < 0)
			{
				throw new ArgumentException("Left >= 0", "left");
			}
			if(top < 0)
			{
				throw new ArgumentException("Top >= 0", "top");
			}
			if(right < 0)
			{
				throw new ArgumentException("Right >= 0", "right");
			}
			if(bottom < 0)
			{
				throw new ArgumentException("Bottom >=0" , "bottom");
			}
			padLeft = left;
			padTop = top;
			padRight = right;
			padBottom = bottom;
		}

		/// <summary>
		/// Gets or sets the padding value for the left edge.
		/// </summary>
		[Description("Gets or sets the padding value for the left edge."),
		ImageDrawProperty]
		public int Left
		{
			get
			{
				return padLeft;
			}
			set
			{
				// Negative values are clamped to 0 rather than rejected, so a parsed "-3" silently
				// becomes 0.
				padLeft = value < 0 ? 0 : value;
			}
		}

		/// <summary>
		/// Gets or sets the padding value for the right edge.
		/// </summary>
		[Description("Gets or sets the padding value for the right edge."),
		ImageDrawProperty]
		public int Right
		{
			get
			{
				return padRight;
			}
			set
			{
				padRight = value < 0 ? 0 : value;
			}
		}

		/// <summary>
		/// Gets or sets the padding value for the top edge.
		/// </summary>
		[Description("Gets or sets the padding value for the top edge."),
		ImageDrawProperty]
		public int Top
		{
			get
			{
				return padTop;
			}
			set
			{
				padTop = value < 0 ? 0 : value;
			}
		}

		/// <summary>
		/// Gets or sets the padding value for the bottom edge.
		/// </summary>
		[Description("Gets or sets the padding value for the bottom edge."),
		ImageDrawProperty]
		public int Bottom
		{
			get
			{
				return padBottom;
			}
			set
			{
				padBottom = value < 0 ? 0 : value;
			}
		}

		/// <summary>
		/// Converts this <see cref="Padding"/> into a human-readable string.
		/// </summary>
		/// <returns>A string that represents this <see cref="Padding"/>.</returns>
		public override string ToString()
		{
			return ToString(System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Converts this <see cref="Padding"/> into a human-readable string using
		/// the specified <see cref="System.Globalization.CultureInfo"/>
		/// </summary>
		/// <returns>A string that represents this <see cref="Padding"/>.</returns>
		public string ToString(System.Globalization.CultureInfo culture)
		{
			// Formatting goes through PaddingConverter, so equal sides print as one number and
			// unequal sides as "left, top, right, bottom".
			return TypeDescriptor.GetConverter(typeof(Padding)).ConvertToString(null, culture, this);
		}

		/// <summary>
		/// An empty string leaves the current values untouched. Parsing uses the invariant culture,
		/// so text written by ToInvariantString round-trips on any server culture.
		/// </summary>
		internal void ParseFromString(string s)
		{
			if(s.Length != 0)
			{
				// Values are copied through the clamping setters rather than replacing this
				// instance, so existing references to this Padding see the new values.
				Padding p = (Padding)TypeDescriptor.GetConverter(typeof(Padding)).ConvertFromInvariantString(null, s);

				this.Bottom = p.Bottom;
				this.Left = p.Left;
				this.Right = p.Right;
				this.Top = p.Top;
			}
		}

		/// <summary>
		/// Pairs with ParseFromString; use this form, not ToString, when persisting, because
		/// ToString follows the current culture.
		/// </summary>
		internal string ToInvariantString()
		{
			return TypeDescriptor.GetConverter(typeof(Padding)).ConvertToInvariantString(this);
		}
	}
}
