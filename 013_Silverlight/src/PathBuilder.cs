/*
 * Turns a barcode-type key into Silverlight PathFigures for a given rectangle. BuildFigures gets a
 * list of InvocationLists of drawing commands from FigureFactory. Each InvocationList becomes one
 * closed, filled figure that starts at its first command's point. The two helpers append Arc and
 * Line commands to the figure being built as ArcSegment and LineSegment objects.
 */
using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Text;

internal sealed class PathBuilder
{
	/// <summary>
	/// Reads x, y, two radii and a shape code, chooses a start angle and a sweep from the code, and
	/// appends an elliptical arc that ends at start + sweep.
	/// </summary>
	static void CreateArcSegment(PathFigure figure, Invocation segment)
	{
		float num = Convert.ToSingle(segment.GetArguments()[0]);
		float num2 = Convert.ToSingle(segment.GetArguments()[1]);
		float num3 = Convert.ToSingle(segment.GetArguments()[2]);
		float num4 = Convert.ToSingle(segment.GetArguments()[3]);
		short num5 = (short)segment.GetArguments()[4];
		// Start angle and sweep, both in degrees; a code outside 0–15 keeps 0 and 90 and shifts
		// nothing.
		float num6 = 0f;
		float num7 = 90f;
		// Codes 12–15 sweep 45 degrees; some branches below negate the sweep, which makes it
		// counterclockwise, and codes 8–11 double it to 180.
		if (num5 == 12 || num5 == 13 || num5 == 14 || num5 == 15)
		{
			num7 = 45f;
		}
		// Each branch moves (x, y) to the bounding rectangle's top-left corner. Example, code 0
		// with x=10, y=20 and rx=ry=5: rect (10, 15, 10, 10), centre (15, 20), and the start angle
		// 180 lies at (10, 20).
		if (num5 == 0)
		{
			num2 -= num4;
			num6 = 180f;
		}
		else if (num5 == 1)
		{
			num -= num3;
			num6 = 270f;
		}
		else if (num5 == 2)
		{
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
		}
		else if (num5 == 3)
		{
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
		}
		else if (num5 == 4)
		{
			num -= num3;
			num6 = 270f;
			num7 *= -1f;
		}
		else if (num5 == 5)
		{
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			num7 *= -1f;
		}
		else if (num5 == 6)
		{
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
			num7 *= -1f;
		}
		else if (num5 == 7)
		{
			num2 -= num4;
			num6 = 180f;
			num7 *= -1f;
		}
		else if (num5 == 8)
		{
			num -= num3;
			num2 -= 2f * num4;
			num6 = 90f;
			num7 *= 2f;
		}
		else if (num5 == 9)
		{
			num -= num3;
			num6 = 270f;
			num7 *= 2f;
		}
		else if (num5 == 10)
		{
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
			num7 *= 2f;
		}
		else if (num5 == 11)
		{
			num2 -= num4;
			num6 = 180f;
			num7 *= 2f;
		}
		else if (num5 == 12)
		{
			num -= 2f * num3;
			num2 -= num4;
			num6 = 0f;
		}
		else if (num5 == 13)
		{
			num -= num3;
			num6 = 225f;
			num7 *= -1f;
		}
		else if (num5 == 14)
		{
			num2 -= num4;
			num6 = 180f;
		}
		else if (num5 == 15)
		{
			num -= num3;
			num2 -= 2f * num4;
			num6 = 45f;
			num7 *= -1f;
		}
		Rect rect = new Rect((double)num, (double)num2, (double)(num3 * 2f), (double)(num4 * 2f));
		SweepDirection sweepDirection = (num7 < 0f) ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
		// The sweeps chosen above are at most 180 degrees, so this stays false.
		bool isLargeArc = Math.Abs(num7) > 180f;
		double num11 = Utilities.DegreesToRadians(num6);
		double num8 = Utilities.DegreesToRadians(num7);
		// The end point lies on the ellipse at start + sweep. Continuing code 0: 180 + 90 = 270
		// degrees, cos 0 and sin −1, so the end is (15, 15), the top, because the y axis points
		// down.
		double num9 = rect.X + (double)num3 + Math.Cos(num11 + num8) * (double)num3;
		double num10 = rect.Y + (double)num4 + Math.Sin(num11 + num8) * (double)num4;
		ArcSegment arcSegment = new System.Windows.Media.ArcSegment();
		arcSegment.IsLargeArc = isLargeArc;
		arcSegment.SweepDirection = sweepDirection;
		arcSegment.Point = new Point(num9, num10);
		arcSegment.Size = new Size((double)num3, (double)num4);
		figure.Segments.Add(arcSegment);
	}

	/// <summary>
	/// Only arguments 2 and 3, the end point, are read here; the segment starts at the figure's
	/// current point.
	/// </summary>
	static void CreateLineSegment(PathFigure figure, Invocation segment)
	{
		float x = Convert.ToSingle(segment.GetArguments()[2]);
		float y = Convert.ToSingle(segment.GetArguments()[3]);
		LineSegment pathSegment = new LineSegment
		{
			Point = new Point((double)x, (double)y)
		};
		figure.Segments.Add(pathSegment);
	}

	/// <summary>
	/// Adds nothing unless charKey appears in the StringTable string and matches a branch below;
	/// several keys share one FigureFactory method.
	/// </summary>
	internal static void BuildFigures(ref PathFigureCollection list, char charKey, Rect rect)
	{
		if (StringTable.GetString(1554906866).IndexOf(charKey) > -1)
		{
			List<InvocationList> list2 = null;
			double x = rect.X;
			double y = rect.Y;
			double width = rect.Width;
			double height = rect.Height;
			if (charKey == '0')
			{
				list2 = FigureFactory.GetQRCodeFigures(x, y, width, height);
			}
			else if (charKey == '1')
			{
				list2 = FigureFactory.GetMicroQRCodeFigures(x, y, width, height);
			}
			else if (charKey == '2')
			{
				list2 = FigureFactory.GetCode128Figures(x, y, width, height);
			}
			else if (charKey == '3')
			{
				list2 = FigureFactory.GetCode11Figures(x, y, width, height);
			}
			else if (charKey == '4')
			{
				list2 = FigureFactory.GetCode39Figures(x, y, width, height);
			}
			else if (charKey == '5')
			{
				list2 = FigureFactory.GetCode93Figures(x, y, width, height);
			}
			else if (charKey == '6')
			{
				list2 = FigureFactory.GetUPCCode(x, y, width, height);
			}
			else if (charKey == '7')
			{
				list2 = FigureFactory.GetEanCode(x, y, width, height);
			}
			else if (charKey == '8')
			{
				list2 = FigureFactory.GetInterleaved2Of5Figures(x, y, width, height);
			}
			else if (charKey == '9')
			{
				list2 = FigureFactory.GetDataMatrixFigures(x, y, width, height);
			}
			else if (charKey == 'B' || charKey == '#' || charKey == '$')
			{
				list2 = FigureFactory.GetDataBarFigures(x, y, width, height);
			}
			else if (charKey == 'C' || charKey == '@')
			{
				list2 = FigureFactory.GetGS1128Figures(x, y, width, height);
			}
			else if (charKey == 'A' || charKey == '[' || charKey == ']')
			{
				list2 = FigureFactory.GetSwissQRFigures(x, y, width, height);
			}
			else if (charKey == 'D' || charKey == '-')
			{
				list2 = FigureFactory.GetPDF417Figures(x, y, width, height);
			}
			// list2 stays null for a key that passes the first check but matches no branch.
			if (list2 != null)
			{
				Invocation segment = null;
				int num = 0;
				int count = list2.Count;
				PathFigure pathFigure = null;
				for (int i = 0; i < count; i++)
				{
					num = list2[i].GetItems().Count;
					for (int j = 0; j < num; j++)
					{
						segment = list2[i].GetItems()[j];
						// The first command opens a new figure at its arguments 0 and 1 and is
						// then also added as a segment.
						if (j == 0)
						{
							pathFigure = new PathFigure();
							pathFigure.IsFilled = true;
							pathFigure.IsClosed = true;
							pathFigure.StartPoint = new Point((double)Convert.ToSingle(segment.GetArguments()[0]), (double)Convert.ToSingle(segment.GetArguments()[1]));
						}
						// Commands of any other type add no segment.
						if (segment.GetTarget() == Invocation.CommandType.Arc)
						{
							PathBuilder.CreateArcSegment(pathFigure, segment);
						}
						else if (segment.GetTarget() == Invocation.CommandType.Line)
						{
							PathBuilder.CreateLineSegment(pathFigure, segment);
						}
					}
					list.Add(pathFigure);
				}
			}
		}
	}
}
