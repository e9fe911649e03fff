/*
 * Holds an ordered array of positions and renders it as text, one line per point giving X then Y
 * in invariant-culture form, with one fixed suffix after the first point, another after each later
 * point, and a closing string at the end.
 */
using System;
using System.Globalization;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class PointPath : BarcodeElement
{
    private Position[] points;

    public Position[] GetPoints()
    {
        return points;
    }

    public void SetPoints(Position[] value)
    {
        points = value;
    }

    /// <summary>
    /// At least two points are needed; a null array or a single point yields an empty string.
    /// Invariant culture keeps the number format the same whatever the current culture is.
    /// </summary>
    protected internal override string ReadText() {
	if (points != null && points.Length > 1) {
	    StringBuilder stringBuilder = new StringBuilder();
	    stringBuilder.Append(GetPoints()[0].GetX().ToString(
				     CultureInfo.InvariantCulture));
	    stringBuilder.Append(' ');
	    stringBuilder.Append(GetPoints()[0].GetY().ToString(
				     CultureInfo.InvariantCulture));
	    stringBuilder.Append(ResourceStrings.GetString(2108222354));
	    stringBuilder.Append(Environment.NewLine);
	    int count = GetPoints().Length;
	    for (int i = 1; i < count; i++) {
		stringBuilder.Append(GetPoints()[i].GetX().ToString(
					 CultureInfo.InvariantCulture));
		stringBuilder.Append(' ');
		stringBuilder.Append(GetPoints()[i].GetY().ToString(
					 CultureInfo.InvariantCulture));
		stringBuilder.Append(ResourceStrings.GetString(2108193252));
		stringBuilder.Append(Environment.NewLine);
	    }

	    stringBuilder.Append(ResourceStrings.GetString(2108222409));
	    return stringBuilder.ToString();
	}

	return string.Empty;
    }
}
