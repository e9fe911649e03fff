/*
 * Holds an array of points and writes it as text: the first point ends with one suffix, each later
 * point with another, and a closing string comes last. Coordinates are written as "X Y" using the
 * invariant culture, one point per line.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

internal sealed class StackedBarcode : PositionedElement
{
	/// <summary>
	/// SetRows stores the caller's array reference, so later changes to that array show up in
	/// Describe.
	/// </summary>
	private PointD[] rows;
	public PointD[] GetRows()
	{
		return rows;
	}
	public void SetRows(PointD[] value)
	{
		rows = value;
	}
	protected internal override string Describe()
	{
		double coordinate = default(double);
		// A null array, or one with fewer than two points, describes as an empty string.
		if (rows != null && rows.Length > 1)
		{
			StringBuilder path = new StringBuilder();
			coordinate = GetRows()[0].X();
			path.Append(coordinate.ToString(System.Globalization.CultureInfo.InvariantCulture));
			path.Append(' ');
			coordinate = GetRows()[0].Y();
			path.Append(coordinate.ToString(System.Globalization.CultureInfo.InvariantCulture));
			path.Append(EmbeddedResourceStrings.GetString(821047604));
			path.Append(Environment.NewLine);
			int count = GetRows().Length;
			for (int i = 1; i < count; i ++)
			{
				coordinate = GetRows()[i].X();
				path.Append(coordinate.ToString(System.Globalization.CultureInfo.InvariantCulture));
				path.Append(' ');
				coordinate = GetRows()[i].Y();
				path.Append(coordinate.ToString(System.Globalization.CultureInfo.InvariantCulture));
				path.Append(EmbeddedResourceStrings.GetString(821080981));
				path.Append(Environment.NewLine);
			}
			path.Append(EmbeddedResourceStrings.GetString(821047663));
			return path.ToString();
		}
		return string.Empty;
	}
}
