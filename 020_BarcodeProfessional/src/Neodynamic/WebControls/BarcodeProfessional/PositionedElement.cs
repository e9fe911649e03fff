/*
 * Adds a width and height to the base element's position and renders text describing a circle
 * centered in that box.
 */
using System;
using System.Globalization;
using System.Text;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class PositionedElement : BarcodeElement {
		private double width;
		private double height;
		public double GetWidth() {
			return width;
		}

		public void SetWidth(double value) {
			width = value;
		}

		public double GetHeight() {
			return height;
		}

		public void SetHeight(double value) {
			height = value;
		}

		/// <summary>
		/// Moves X and Y to the box center before calling base.ReadText, so each call shifts the
		/// element again by half its size. For example X 10, Y 20, width 8 and height 6 give center
		/// 14, 23 and radius 4; the radius uses width only.
		/// </summary>
		protected internal override string ReadText() {
			double centerY = GetY() + GetHeight() / 2.0;
			double centerX = GetX() + GetWidth() / 2.0;
			double radius = GetWidth() / 2.0;
			StringBuilder markup = new StringBuilder();
			SetX(centerX);
			SetY(centerY);
			markup.Append(base.ReadText());
			markup.Append(System.Environment.NewLine);
			markup.Append(centerX.ToString(CultureInfo.InvariantCulture));
			markup.Append(' ');
			markup.Append(centerY.ToString(CultureInfo.InvariantCulture));
			markup.Append(' ');
			markup.Append(radius.ToString(CultureInfo.InvariantCulture));
			markup.Append(ResourceStrings.GetString(2108193171));
			return markup.ToString();
		}
	}
}
