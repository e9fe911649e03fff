using System;
using System.Globalization;
using System.Linq;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents the Margin for a ThermalPage.
    /// Margin is the distance between the top/left corner of the printable area on the media to the label content
    /// </summary>
    public class Margin
    {
        private double _left;
        private double _right;
        private double _bottom;
        private double _top;


        /// <summary>
        /// Initialize a new instance of Margin class.
        /// </summary>
        /// <param name="left">The desired left margin to apply to the label in inches.</param>
        /// <param name="top">The desired top margin to apply to the label in inches.</param>
        /// <param name="right">The desired right margin to apply to the label in inches.</param>
        /// <param name="bottom">The desired bottom margin to apply to the label in inches.</param>
        public Margin (double left, double top, double right, double bottom)
        {
            // Negatives throw here, but the setters below clamp them to zero.
            if (left < 0)
                throw new ArgumentException("Left must be greater or equal to zero.", "left");
            if (top < 0)
                throw new ArgumentException("Top must be greater or equal to zero.", "top");
            if (right < 0)
                throw new ArgumentException("Right must be greater or equal to zero.", "right");
            if (bottom < 0)
                throw new ArgumentException("Bottom must be greater or equal to zero.", "bottom");

            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
                
        }

        /// <summary>
        /// Get/Set the desired left margin to apply to the label in inches.
        /// </summary>
        public double Left 
        { 
            get { return _left; }
            set { _left = value < 0 ? 0 : value; } 
        }

        /// <summary>
        /// Get/Set the desired right margin to apply to the label in inches.
        /// </summary>
        public double Right
        {
            get { return _right; }
            set { _right = value < 0 ? 0 : value; }
            }

        /// <summary>
        /// Get/Set the desired top margin to apply to the label in inches.
        /// </summary>
        public double Top
        {
            get { return _top; }
            set { _top = value < 0 ? 0 : value; }
            }

        /// <summary>
        /// Get/Set the desired bottom margin to apply to the label in inches.
        /// </summary>
        public double Bottom
        {
            get { return _bottom; }
                set { _bottom = value < 0 ? 0 : value; }
            }

        internal string FormatMargins()
        {
            // The order is Left, Top, Right, Bottom, which ParseMargins expects. The invariant
            // culture keeps the decimal point a period, so a value like 0.25 never brings a comma
            // that would break the split. For example, 0.1, 0.2, 0.1, 0.2 gives "0.1,0.2,0.1,0.2".
            string[] str = { Left.ToString(CultureInfo.InvariantCulture), Top.ToString(CultureInfo.InvariantCulture), Right.ToString(CultureInfo.InvariantCulture), Bottom.ToString(CultureInfo.InvariantCulture) };
            return string.Join(",", str);
        }

        /// <summary>
        /// Fields are set one at a time and any failure is swallowed, so a short or bad value such
        /// as "0.1,x" leaves Left updated and the other sides unchanged.
        /// </summary>
        internal void ParseMargins(string str)
        {
            try
            {
                // A null or empty value keeps all four current margins.
                if (!String.IsNullOrEmpty(str))
                {
                    // Only the first four parts are read, so any extra parts are ignored.
                    string[] strArray = str.Split(',');
                    // Going through the properties means a negative value is stored as zero
                    // instead of throwing, unlike in the constructor.
                    Left = double.Parse(strArray[0], CultureInfo.InvariantCulture);
                    Top = double.Parse(strArray[1], CultureInfo.InvariantCulture);
                    Right = double.Parse(strArray[2], CultureInfo.InvariantCulture);
                    Bottom = double.Parse(strArray[3], CultureInfo.InvariantCulture);
                }
            }
            catch { }
        }

    }
}
