/*
 * A mutable 2-D point of doubles, read and written through pairs of same-named methods. As a
 * struct it is copied on assignment, so a setter called on a copy leaves the original unchanged.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;
using System.Diagnostics;

namespace Neodynamic.Web.MVC.Barcode
{
	internal struct PointD
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double x;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double y;

		public PointD(double val1, double val2)
		{
			this.x = val1;
			this.y = val2;
		}

		public double X()
		{
			return this.x;
		}

		public void X(double value)
		{
			this.x = value;
		}

		public double Y()
		{
			return this.y;
		}

		public void Y(double value)
		{
			this.y = value;
		}
	}
}
