/*
 * Maps a rectangle, given as x, y, width and height, inside an area of a given width and height.
 * The result is the rectangle's position after the area is turned to one of four positions, 0 to
 * 3. The three methods use different formulas for each position. A position outside 0 to 3 leaves
 * the returned point at 0, 0.
 */
using System;

/// <summary>
/// Holds x and y coordinates
/// </summary>
internal struct Point2D
{
	internal double X;
	internal double Y;

	public Point2D(double x, double y)
	{
		this.X = x;
		this.Y = y;
	}
}

/// <summary>
/// Places a module inside an area turned to one of four positions
/// </summary>
internal sealed class PlacementCalculator
{
	#region internal functions
	internal static Point2D ComputeTopBounds(Double width, Double height, byte pos, double chX, double chY, double chWidth, double chHeight)
	{
		Point2D enshSecFunc = new Point2D();

		if (pos == 0)
		{
			enshSecFunc.X = chX;
			enshSecFunc.Y = chY;
		}
		else if (pos == 1)
		{
			// Example for position 1: area width 100, chY 10 and chHeight 5 give X = 100 - 10 - 5
			// = 85, while Y takes chX.
			enshSecFunc.X = width - chY - chHeight;
			enshSecFunc.Y = chX;
		}
		else if (pos == 2)
		{
			// Position 2 mirrors both axes; for example width 100, chX 20 and chWidth 8 give X =
			// 72.
			enshSecFunc.X = width - chX - chWidth;
			enshSecFunc.Y = height - chY - chHeight;
		}
		else if (pos == 3)
		{
			enshSecFunc.X = chY;
			enshSecFunc.Y = height - chX - chWidth;
		}

		return enshSecFunc;
	}

	internal static Point2D ComputeLeftBounds(Double width, Double height, byte pos, double chX, double chY, double chWidth, double chHeight)
	{
		Point2D enshSecFunc = new Point2D();

		if (pos == 0)
		{
			enshSecFunc.X = chX;
			enshSecFunc.Y = height - chY - chHeight;
		}
		else if (pos == 1)
		{
			enshSecFunc.X = width - chY - chHeight;
			enshSecFunc.Y = height - chX - chWidth;
		}
		else if (pos == 2)
		{
			enshSecFunc.X = width - chX - chWidth;
			enshSecFunc.Y = chY;
		}
		else if (pos == 3)
		{
			enshSecFunc.X = chY;
			enshSecFunc.Y = chX;
		}

		return enshSecFunc;
	}

	internal static Point2D ComputeRightBounds(Double width, Double height, byte pos, double chX, double chY, double chWidth, double chHeight)
	{
		Point2D enshSecFunc = new Point2D();

		if (pos == 0)
		{
			// For position 0, Y comes from the rectangle's far edge, so chX 20 with chWidth 8
			// gives 28, and X is measured back from height.
			enshSecFunc.Y = chX + chWidth;
			enshSecFunc.X = height - chY - chHeight;
		}
		else if (pos == 1)
		{
			enshSecFunc.X = width - chY - chHeight;
			enshSecFunc.Y = height - chX - chWidth;
		}
		else if (pos == 2)
		{
			enshSecFunc.X = chY;
			enshSecFunc.Y = width - chX;
		}
		else if (pos == 3)
		{
			enshSecFunc.X = chY;
			enshSecFunc.Y = chX;
		}

		return enshSecFunc;
	}
	#endregion internal functions
}
