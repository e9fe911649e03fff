namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// Value type holding a bar's x and y position, so copies never share state.
	/// </summary>
	internal struct BarBounds
	{
		private double x;
		private double y;

		public BarBounds(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double GetX()
		{
			return this.x;
		}

		public void SetX(double value)
		{
			this.x = value;
		}

		public double GetY()
		{
			return this.y;
		}

		public void SetY(double value)
		{
			this.y = value;
		}
	}
}
