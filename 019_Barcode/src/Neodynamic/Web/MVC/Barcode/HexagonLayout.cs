/*
 * Describes one hexagon as a text path: a start point followed by relative steps and a closing
 * string. Its size and a small shift change when the options' logo flag is on. The start point
 * uses the inherited position plus the Y offset.
 */
using System;
using System.Text;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class HexagonLayout : PositionedElement
	{
		private BarcodeOptions options;

		private double offsetX;

		private double offsetY;

		public HexagonLayout(BarcodeOptions barcode)
		{
			options = barcode;
		}

		public double GetOffsetX()
		{
			return offsetX;
		}

		public void SetOffsetX(double value)
		{
			offsetX = value;
		}

		public double GetOffsetY()
		{
			return offsetY;
		}

		public void SetOffsetY(double value)
		{
			offsetY = value;
		}

		protected internal override string Describe()
		{
			double width = UnitConverter.InchesToPoints(0.0346456693);
			double height = UnitConverter.InchesToPoints(0.0401574803);
			double shiftY;
			// The shift stays zero unless the logo flag is set.
			double shiftX = (shiftY = 0.0);
			if (options.GetUseLogo())
			{
				width = UnitConverter.InchesToPoints(0.029515748843550682);
				height = UnitConverter.InchesToPoints(0.03280840069055557);
				shiftX = UnitConverter.InchesToPoints(0.003279527649283409);
				shiftY = UnitConverter.InchesToPoints(0.0032808398827910423);
			}
			// Since sin(π/6) is 0.5, slope is width / 4; for width 4 and height 5, slope is 1 and
			// side is 5 - 2 = 3.
			double slope = width / 2.0 * Math.Sin(Math.PI / 6.0);
			double side = height - 2.0 * slope;
			StringBuilder builder = new StringBuilder();
			// Numbers are formatted with the invariant culture, so the decimal separator stays '.'
			// whatever the thread culture is.
			builder.Append((GetX() + shiftX + width / 2.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(' ');
			builder.Append((GetY() + shiftY + GetOffsetY()).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047604));
			builder.Append(Environment.NewLine);
			// The five steps go, in y, -slope, -side, -slope, +slope, +side; the two ±side steps
			// start with a resource string in place of an x value.
			builder.Append((width / 2.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(' ');
			builder.Append((-slope).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047631));
			builder.Append(Environment.NewLine);
			builder.Append(EmbeddedResourceStrings.GetString(821047622));
			builder.Append((-side).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047631));
			builder.Append(Environment.NewLine);
			builder.Append((-width / 2.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(' ');
			builder.Append((-slope).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047631));
			builder.Append(Environment.NewLine);
			builder.Append((-width / 2.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(' ');
			builder.Append(slope.ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047631));
			builder.Append(Environment.NewLine);
			builder.Append(EmbeddedResourceStrings.GetString(821047622));
			builder.Append(side.ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.Append(EmbeddedResourceStrings.GetString(821047631));
			builder.Append(Environment.NewLine);
			builder.Append(EmbeddedResourceStrings.GetString(821047663));
			return builder.ToString();
		}
	}
}
