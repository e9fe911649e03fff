/*
 * Builds path text for a six-sided cell: a move to the top vertex, five relative line segments,
 * and a closepath that draws the sixth edge. Numbers are written with invariant culture. The
 * position comes from the base GetX/GetY plus the stored Y offset. The settings' pixel-based flag
 * switches to a different cell size and adds margins.
 */
using System;

using System.Globalization;
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{    
    internal sealed class TextPlacementBuilder : BarcodeElement
    {
        private BarcodeSettings settings;
        private double offsetX;
        private double offsetY;

        public TextPlacementBuilder(BarcodeSettings e)
        {
            settings = e;
        }

        public double GetOffsetX()
        {
            return offsetX;
        }

        public void SetOffsetX(double e)
        {
            offsetX = e;
        }

        public double GetOffsetY()
        {
            return offsetY;
        }

        public void SetOffsetY(double e)
        {
            offsetY = e;
        }

        protected internal override string ReadText()
        {
			double value;

            double width = MathHelper.ToPoints(0.0346456693);
            double height = MathHelper.ToPoints(0.0401574803);

            double marginX = 0;
            double marginY = 0;

            // Margins stay 0 unless the pixel-based option is on.
            if (settings.MaxiCodeDrawPixelBasedSymbol)
            {
                width = MathHelper.ToPoints(0.029515748843550682);
                height = MathHelper.ToPoints(0.03280840069055557);
                marginX = MathHelper.ToPoints(0.003279527649283409);
                marginY = MathHelper.ToPoints(0.0032808398827910423);
            }

            // sin(pi/6) is 0.5, so sideOffset is width/4 and is the rise of each slanted edge.
            // With width 4 and height 6: sideOffset is 1 and sideLength is 4.
            double sideOffset = width / 2 * Math.Sin(Math.PI / 6);
            double sideLength = height - 2 * sideOffset;

            //move to the upper corner
            StringBuilder sb = new StringBuilder();
            
			// The start point is horizontally centred, at the top vertex.
			value = GetX() + marginX + width / 2;
			// Invariant culture keeps '.' as the decimal separator whatever the thread culture.
			sb.Append(  value.ToString(CultureInfo.InvariantCulture)); 
			sb.Append(' ');
			value = GetY() + marginY + GetOffsetY();
			sb.Append(  value.ToString(CultureInfo.InvariantCulture));
			sb.Append("m");
			sb.Append(Environment.NewLine);
			
			
			//lineTo 
			value = width / 2;
			// With width 4 and height 6, starting at (x, y), the relative moves reach (x+2, y-1),
			// (x+2, y-5), (x, y-6), (x-2, y-5) and (x-2, y-1).
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append(' ');
			value = -sideOffset;
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append("l");
			sb.Append(Environment.NewLine);
			
			//lineTo
			sb.Append("0 ");
			value = -sideLength;
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append("l");
			sb.Append(Environment.NewLine);
			
			//lineTo
			value = -width / 2;
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append(' ');
			value = -sideOffset;
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append("l");
			sb.Append(Environment.NewLine);
			
			//lineTo
			value = -width / 2;
			sb.Append(value.ToString(CultureInfo.InvariantCulture));
			sb.Append(' ');
			sb.Append(sideOffset.ToString(CultureInfo.InvariantCulture));
			sb.Append("l");
			sb.Append(Environment.NewLine);
			
			//lineTo
			sb.Append("0 ");
			sb.Append(sideLength.ToString(CultureInfo.InvariantCulture));
			sb.Append("l");
			sb.Append(Environment.NewLine);
			
			// The five offsets sum to (-width/2, -sideOffset), so closing back to the start draws
			// the sixth edge.
			sb.Append("closepath");
			
            return sb.ToString();
        }
    }
}
