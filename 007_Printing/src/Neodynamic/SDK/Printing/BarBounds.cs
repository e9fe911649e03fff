/*
 * Mutable pair in which GetWidth/SetWidth reach the first value and GetHeight/SetHeight the
 * second.
 */
namespace Neodynamic.SDK.Printing
{
	internal struct BarBounds
	{
		private double x;
		private double y;

		public BarBounds(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double GetWidth()
		{
			return this.x;
		}

		public void SetWidth(double value)
		{
			this.x = value;
		}

		public double GetHeight()
		{
			return this.y;
		}

		public void SetHeight(double value)
		{
			this.y = value;
		}
	}
}
