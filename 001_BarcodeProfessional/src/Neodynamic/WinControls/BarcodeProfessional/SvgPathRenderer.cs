/*
 * Builds a path string for one module at this coordinate: an absolute start point, then relative
 * steps, with all numbers formatted in the invariant culture. Module sizes are fixed in inches and
 * converted to points. When the settings ask for pixel-based drawing, smaller sizes and small x
 * and y offsets are used instead. Only the start point includes the offsets and the top margin;
 * the later steps are relative to it.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class SvgPathRenderer : Coordinate
    {
        private BarcodeSettings settings;
        private double leftMargin;
        private double topMargin;

        public SvgPathRenderer(BarcodeSettings barcodeSettings)
        {
            settings = barcodeSettings;
        }

        public double GetLeftMargin()
        {
            return leftMargin;
        }

        public void SetLeftMargin(double value)
        {
            leftMargin = value;
        }

        public double GetTopMargin()
        {
            return topMargin;
        }

        public void SetTopMargin(double value)
        {
            topMargin = value;
        }

        protected internal override string GetDisplayText()
        {
            double value;
            // The default module size, converted on every call. The pixel-based branch below
            // replaces it.
            double width = UnitConverter.InchesToPoints(0.0346456693), offset;
            double height = UnitConverter.InchesToPoints(0.0401574803), xOffset = 0, yOffset = 0;
            if (settings.MaxiCodeDrawPixelBasedSymbol())
            {
                width = UnitConverter.InchesToPoints(0.029515748843550682);
                height = UnitConverter.InchesToPoints(0.03280840069055557);
                xOffset = UnitConverter.InchesToPoints(0.003279527649283409);
                yOffset = UnitConverter.InchesToPoints(0.0032808398827910423);
            }

            // Math.Sin of this angle is 0.5, so offset is a quarter of the width and sideLength is
            // height minus half the width. For example, a width of 4 and a height of 5 give an
            // offset of 1 and a side of 3.
            offset = width / 2 * System.Math.Sin(0.5235987755982988);
            double sideLength = height - 2 * offset;
            System.Text.StringBuilder path = new System.Text.StringBuilder();
            // The start x is the coordinate's x plus the x offset plus half the width. The start y
            // adds the y offset and the top margin.
            value = GetX() + xOffset + width / 2;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(' ');
            value = GetY() + yOffset + GetTopMargin();
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572304));
            path.Append(System.Environment.NewLine);
            // The remaining numbers are relative steps of plus or minus half the width, the offset
            // and the side length, each followed by a resource separator and a newline. A final
            // resource string ends the path.
            value = width / 2;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(' ');
            value = -offset;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572405));
            path.Append(System.Environment.NewLine);
            path.Append(ResourceStrings.GetString(-1988572414));
            value = -sideLength;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572405));
            path.Append(System.Environment.NewLine);
            value = -width / 2;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(' ');
            value = -offset;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572405));
            path.Append(System.Environment.NewLine);
            value = -width / 2;
            path.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(' ');
            path.Append(offset.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572405));
            path.Append(System.Environment.NewLine);
            path.Append(ResourceStrings.GetString(-1988572414));
            path.Append(sideLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
            path.Append(ResourceStrings.GetString(-1988572405));
            path.Append(System.Environment.NewLine);
            path.Append(ResourceStrings.GetString(-1988572373));
            return path.ToString();
        }
    }
}
