/*
 * Stores a width and height and writes them into markup as invariant-culture numbers separated by
 * a space, followed by a fixed suffix.
 */
using System.Text;
using System.Globalization;

namespace Neodynamic.SDK.Barcode
{
	internal abstract class DimensionedBarcode : LayoutElement
	{
		//variables...
		private double width;
		private double height;

		//properties...
		public double GetWidth()
		{
			return width;
		}

		public void SetWidth(double value)
		{
			width = value;
		}

		public double GetHeight()
		{
			return height;
		}

		public void SetHeight(double value)
		{
			height = value;
		}

		//methods...
		protected internal override string BuildMarkup()
		{
			StringBuilder sb = new StringBuilder();
			// Invariant culture keeps '.' as the decimal separator whatever the thread culture, so
			// 2.5 is written as "2.5", not "2,5".
			sb.Append(width.ToString(CultureInfo.InvariantCulture));
			sb.Append(' ');
			sb.Append(height.ToString(CultureInfo.InvariantCulture));
			sb.Append(ResourceStrings.bqj(-1709367870));
			return sb.ToString();
		}

	}
}
