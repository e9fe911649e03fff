/*
 * Holds the boxes of a laid-out symbol together with stored margin, bar-size and gap settings, and
 * reports how far the boxes reach to the right and bottom. The settings are plain get/set values;
 * GetBounds reads only the boxes.
 */
using System.Collections.Generic;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class ElementCollection
	{
		private double marginLeft;

		private double marginTop;

		private double marginRight;

		private double marginBottom;

		private double barWidth;

		private double barHeight;

		private double gap;

		private List<BoundingBox> elements = new List<BoundingBox>();

		public ElementCollection()
		{
		}

		/// <summary>
		/// Returns the live list, so boxes added through it change what GetBounds reports.
		/// </summary>
		internal List<BoundingBox> GetElements()
		{
			return elements;
		}

		/// <summary>
		/// Returns the largest right edge and bottom edge over all boxes, not their extent from the
		/// smallest left or top. Example: boxes (left 0, top 0, 10×5) and (8, 2, 4×6) give right
		/// max(10, 12) = 12 and bottom max(5, 8) = 8. With no boxes, it returns default(Point2D).
		/// </summary>
		internal Point2D GetBounds()
		{
			if (elements.Count == 0)
			{
				return default(Point2D);
			}
			BoundingBox first = elements[0];
			double right = first.Left() + first.Width();
			double bottom = first.Top() + first.Height();
			int count = elements.Count;
			for (int i = 1; i < count; i++)
			{
				BoundingBox box = elements[i];
				if (box.Left() + box.Width() > right)
				{
					right = box.Left() + box.Width();
				}
				if (box.Top() + box.Height() > bottom)
				{
					bottom = box.Top() + box.Height();
				}
			}
			return new Point2D(right, bottom);
		}

		public double GetMarginLeft()
		{
			return marginLeft;
		}

		public void SetMarginLeft(double value)
		{
			marginLeft = value;
		}

		public double GetMarginTop()
		{
			return marginTop;
		}

		public void SetMarginTop(double value)
		{
			marginTop = value;
		}

		public double GetMarginRight()
		{
			return marginRight;
		}

		public void SetMarginRight(double value)
		{
			marginRight = value;
		}

		public double GetMarginBottom()
		{
			return marginBottom;
		}

		public void SetMarginBottom(double value)
		{
			marginBottom = value;
		}

		public double GetBarWidth()
		{
			return barWidth;
		}

		public void SetBarWidth(double value)
		{
			barWidth = value;
		}

		public double GetBarHeight()
		{
			return barHeight;
		}

		public void SetBarHeight(double value)
		{
			barHeight = value;
		}

		public double GetGap()
		{
			return gap;
		}

		public void SetGap(double value)
		{
			gap = value;
		}
	}
}
