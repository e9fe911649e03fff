/*
 * Holds four decimal margins behind get/set pairs and converts them to and from a BarRect.
 * FromBounds maps X, Y, Width and Height onto left, top, right and bottom in that order, and
 * ToBounds maps them back the same way, so after a round trip the right and bottom slots hold a
 * width and height.
 */
using System.Diagnostics;

namespace Neodynamic.SDK.Barcode
{
	/// <summary>
	/// As a struct it is copied on every assignment, so a setter called on a copy leaves the
	/// original unchanged.
	/// </summary>
	internal struct BarcodeMargins
	{
	 
		//variables...
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal top;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal right;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal bottom;

		public BarcodeMargins(decimal left, decimal top, decimal right, decimal bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			
		}

		public decimal GetLeft()
		{
			return left;
		}

		public void SetLeft(decimal value)
		{
			left = value;
		}

		public decimal GetTop()
		{
			return top;
		}

		public void SetTop(decimal value)
		{
			top = value;
		}

		public decimal GetRight()
		{
			return right;
		}

		public void SetRight(decimal value)
		{
			right = value;
		}

		public decimal GetBottom()
		{
			return bottom;
		}

		public void SetBottom(decimal value)
		{
			bottom = value;
		}

		public static BarcodeMargins FromBounds(BarRect r)
		{
			// An explicit double-to-decimal cast throws OverflowException for NaN, infinity or
			// values outside decimal's range.
			return new BarcodeMargins((decimal)r.GetX(), (decimal)r.GetY(), (decimal)r.GetWidth(), (decimal)r.GetHeight());
		}

		public static BarRect ToBounds(BarcodeMargins r)
		{
			// Decimal-to-double conversion keeps only about 15 to 17 significant digits.
			return new BarRect((double)r.GetLeft(), (double)r.GetTop(), (double)r.GetRight(), (double)r.GetBottom());
		}

	}
}
