/*
 * Holds four non-negative side lengths. The constructor throws ArgumentException for the first
 * negative side it meets, in the order left, top, right, bottom, while the property setters store
 * 0 for a negative value instead. ToConfigString and ParseFromString write and read the sides in
 * the order Left, Top, Right, Bottom with invariant culture; MarginConverter provides the
 * culture-dependent form for property editing.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	[Serializable, TypeConverter(typeof(MarginConverter))]
	public class Margin
	{
		private double left;
		private double right;
		private double bottom;
		private double top;

		public Margin(double left, double top, double right, double bottom)
		{
			if (left < 0.0)
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988607053), ResourceStrings.GetString(-1988607106));
			}
			if (top < 0.0)
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988607227), ResourceStrings.GetString(-1988607277));
			}
			if (right < 0.0)
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988607266), ResourceStrings.GetString(-1988607318));
			}
			if (bottom < 0.0)
			{
				throw new ArgumentException(ResourceStrings.GetString(-1988607311), ResourceStrings.GetString(-1988607486));
			}
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		public double Left
		{
			get
			{
				return this.left;
			}
			set
			{
				this.left = ((value < 0.0) ? 0.0 : value);
			}
		}

		public double Right
		{
			get
			{
				return this.right;
			}
			set
			{
				this.right = ((value < 0.0) ? 0.0 : value);
			}
		}

		public double Top
		{
			get
			{
				return this.top;
			}
			set
			{
				this.top = ((value < 0.0) ? 0.0 : value);
			}
		}

		public double Bottom
		{
			get
			{
				return this.bottom;
			}
			set
			{
				this.bottom = ((value < 0.0) ? 0.0 : value);
			}
		}

		internal string ToConfigString()
		{
			string[] array = new string[4];
			array[0] = this.Left.ToString(CultureInfo.InvariantCulture);
			array[1] = this.Top.ToString(CultureInfo.InvariantCulture);
			array[2] = this.Right.ToString(CultureInfo.InvariantCulture);
			array[3] = this.Bottom.ToString(CultureInfo.InvariantCulture);
			return string.Join(ResourceStrings.GetString(-1988595950), array);
		}

		internal void ParseFromString(string value)
		{
			// Every failure, including fewer than four parts, is swallowed, but sides parsed
			// before it keep their new values: if the third part is not a number, Left and Top are
			// already changed. Parts past the fourth are ignored, and a null or empty string
			// changes nothing.
			try
			{
				if (!string.IsNullOrEmpty(value))
				{
					string[] array = value.Split(new char[]
					{
						ResourceStrings.GetString(-1988570515)[0]
					});
					this.Left = double.Parse(array[0], CultureInfo.InvariantCulture);
					this.Top = double.Parse(array[1], CultureInfo.InvariantCulture);
					this.Right = double.Parse(array[2], CultureInfo.InvariantCulture);
					this.Bottom = double.Parse(array[3], CultureInfo.InvariantCulture);
				}
			}
			catch
			{
			}
		}
	}
}
