/*
 * Builds a display string from fixed inch lengths, converted to points, and the coordinate's X and
 * Y. A single value num7 is written first. It is followed by three entries that share one position
 * and differ only in a size value, and each entry ends with the same closing resource string.
 * Every number uses invariant culture, so the output does not change with locale.
 */
using Neodynamic.WinControls.BarcodeProfessional;
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace Neodynamic.WinControls.BarcodeProfessional
{
   internal sealed class CodeLayoutInfo : Coordinate
	{
		protected internal override string GetDisplayText()
		{
			double num1 = UnitConverter.InchesToPoints(0.0346456693);
			double num2 = UnitConverter.InchesToPoints(0.0401574803);
			// 0.5235987755982988 is π/6, whose sine is 0.5, so num3 equals num1 / 4.
			double num3 = num1 / 2.0 * Math.Sin(0.5235987755982988);
			// num4 is num2 less twice num3, that is num2 − num1 / 2.
			double num4 = num2 - 2.0 * num3;
			// The shared Y lies 8.5 steps of num2 plus 8 steps of num4 below GetY(); changing
			// those counts moves all three entries.
			double num5 = GetY() - (8.5 * num2 + 8.0 * num4);
			// The shared X lies 14.5 steps of num1 to the right of GetX().
			double num6 = 14.5 * num1 + GetX();
			double num7 = UnitConverter.InchesToPoints(0.0263779528);
			// num8, num9 and num10 are each a fixed length minus half of num7 and differ only in
			// that length.
			double num8 = UnitConverter.InchesToPoints(0.0464566929) - num7 / 2.0;
			double num9 = UnitConverter.InchesToPoints(0.0996062992) - num7 / 2.0;
			double num10 = UnitConverter.InchesToPoints(0.152362205) - num7 / 2.0;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(num7.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988572357));
			stringBuilder.Append(Environment.NewLine);
			// Each entry has the form "X Y size" with single spaces, and X and Y are identical in
			// all three entries.
			stringBuilder.Append(num6.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num5.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num8.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988606965));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572465));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(num6.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num5.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num9.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988606965));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572465));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(num6.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num5.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(' ');
			stringBuilder.Append(num10.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988606965));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572465));
			return stringBuilder.ToString();
		}
	}
}
