/*
 * A mutable value-type rectangle held in doubles (left, top, width, height) that also carries a
 * fill flag and an optional integer tag. Each field is read and written through a pair of
 * same-named methods instead of a property. Union builds the smallest box that covers two others.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;
using System.Diagnostics;

namespace Neodynamic.Web.MVC.Barcode
{
	internal partial struct BoundingBox
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double left;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double top;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double width;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double height;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isFilled;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool hasIntValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int intValue;

		/// <summary>
		/// Delegates with a false fill flag, so the box is unfilled and has no integer tag.
		/// </summary>
		public BoundingBox(double x, double y, double width, double height) : this(x, y, width, height, false)
		{
		}

		/// <summary>
		/// The border argument becomes the fill flag. hasIntValue is cleared so readers know
		/// intValue carries no meaning.
		/// </summary>
		public BoundingBox(double x, double y, double width, double height, bool border)
		{
			this.left = x;
			this.top = y;
			this.width = width;
			this.height = height;
			this.isFilled = border;
			this.hasIntValue = false;
			this.intValue = 0;
		}

		/// <summary>
		/// Sets hasIntValue so a box tagged with 0 can be told apart from an untagged one. The fill
		/// flag is always cleared here.
		/// </summary>
		public BoundingBox(double x, double y, double width, double height, int templateIndex)
		{
			this.left = x;
			this.top = y;
			this.width = width;
			this.height = height;
			this.isFilled = false;
			this.hasIntValue = true;
			this.intValue = templateIndex;
		}

		/// <summary>
		/// Because BoundingBox is a struct, calling a setter on a copy, such as a value read from a
		/// collection, leaves the original unchanged.
		/// </summary>
		public double Left()
		{
			return this.left;
		}

		public void Left(double value)
		{
			this.left = value;
		}

		public double Top()
		{
			return this.top;
		}

		public void Top(double value)
		{
			this.top = value;
		}

		public double Width()
		{
			return this.width;
		}

		public void Width(double value)
		{
			this.width = value;
		}

		public double Height()
		{
			return this.height;
		}

		public void Height(double value)
		{
			this.height = value;
		}

		public bool IsFilled()
		{
			return this.isFilled;
		}

		public void IsFilled(bool value)
		{
			this.isFilled = value;
		}

		public bool HasIntValue()
		{
			return this.hasIntValue;
		}

		public void HasIntValue(bool value)
		{
			this.hasIntValue = value;
		}

		public int IntValue()
		{
			return this.intValue;
		}

		public void IntValue(int value)
		{
			this.intValue = value;
		}

		/// <summary>
		/// Takes the smaller left and top edges and the larger right and bottom edges. The result
		/// has no fill flag and no tag. Example: (0,0,10,5) and (4,2,10,10) give left 0, right 14,
		/// top 0 and bottom 12, so width 14 and height 12.
		/// </summary>
		public static BoundingBox Union(BoundingBox bounds1, BoundingBox bounds2)
		{
			double val = Math.Min(bounds1.Left(), bounds2.Left());
			double x = Math.Max((float)(bounds1.Left() + bounds1.Width()), (float)(bounds2.Left() + bounds2.Width()));
			double val2 = Math.Min(bounds1.Top(), bounds2.Top());
			double y = Math.Max((float)(bounds1.Top() + bounds1.Height()), (float)(bounds2.Top() + bounds2.Height()));
			return new BoundingBox(val, val2, x - val, y - val2);
		}
	}
}
