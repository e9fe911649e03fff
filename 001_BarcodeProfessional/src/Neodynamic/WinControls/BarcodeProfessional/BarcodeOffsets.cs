/*
 * Adds a width and a height to the base Coordinate and writes them after the base display text as
 * newline-separated lines framed by resource strings. The lines carry the height, then the width,
 * then the height negated, then a closing resource string.
 */
using System;
using System.Text;
using System.Globalization;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	internal sealed class BarcodeOffsets : Coordinate
	{
		/// <summary>
		/// Changed only through SetWidth; GetDisplayText writes it unchanged.
		/// </summary>
		private double width;
		private double height;

		public double GetWidth()
		{
			return this.width;
		}

		public void SetWidth(double value)
		{
			this.width = value;
		}

		public double GetHeight()
		{
			return this.height;
		}

		public void SetHeight(double value)
		{
			this.height = value;
		}

		protected internal override string GetDisplayText()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(base.GetDisplayText());
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572414));
			// Invariant culture keeps '.' as the decimal separator whatever the user's locale.
			stringBuilder.Append(this.height.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988572405));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(this.width.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988572390));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572414));
			// Negated so the third line carries the opposite of the first value line: a height of
			// 12.5 prints as -12.5.
			double num = -this.height;
			stringBuilder.Append(num.ToString(CultureInfo.InvariantCulture));
			stringBuilder.Append(ResourceStrings.GetString(-1988572405));
			stringBuilder.Append(Environment.NewLine);
			stringBuilder.Append(ResourceStrings.GetString(-1988572373));
			return stringBuilder.ToString();
		}
	}
}
