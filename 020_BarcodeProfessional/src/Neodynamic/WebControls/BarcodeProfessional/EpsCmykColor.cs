namespace Neodynamic.WebControls.BarcodeProfessional
{
    using System;

    /// <summary>
    /// Represents a CMYK color.
    /// </summary>
    public struct EpsCmykColor
    {
        /// <summary>
        /// default(EpsCmykColor) and new EpsCmykColor() skip the setters and leave all four
        /// components at 0, which means no ink.
        /// </summary>
        private double black;
        private double cyan;
        private double magenta;
        private double yellow;

        /// <summary>
        /// Gets or sets the black component.
        /// </summary>
        public double Black
        {
            get { return black; }
            set { black = CheckAndFixValue(value); }
        }

        /// <summary>
        /// Gets or sets the cyan component.
        /// </summary>
        public double Cyan
        {
            get { return cyan; }
            set { cyan = CheckAndFixValue(value); }
        }

        /// <summary>
        /// Gets or sets the magenta component.
        /// </summary>
        public double Magenta
        {
            get { return magenta; }
            set { magenta = CheckAndFixValue(value); }
        }

        /// <summary>
        /// Gets or sets the yellow component.
        /// </summary>
        public double Yellow
        {
            get { return yellow; }
            set { yellow = CheckAndFixValue(value); }
        }

        /// <summary>
        /// Clamps a component to 0..1: -0.2 gives 0 and 1.5 gives 1.
        /// </summary>
        private double CheckAndFixValue(double value)
        {
            return value < 0 ? 0 : (value > 1 ? 1 : value);
        }

        /// <summary>
        /// Converts a RGB color to CMYK
        /// </summary>
        public static EpsCmykColor FromRGB(byte red, byte green, byte blue)
        {
            double r = red / 255.0;
            double g = green / 255.0;
            double b = blue / 255.0;

            // Black is one minus the brightest channel. For RGB (255, 128, 0): r=1, g≈0.502 and
            // b=0, which gives k=0, c=0, m≈0.498 and y=1.
            double k = 1 - Math.Max(Math.Max(r, g), b);

            // For pure black (0, 0, 0), k is 1 and 1 - k would be zero. The guard sets c, m and y
            // to 0 instead of dividing by zero.
            double c = k >= 1 ? 0 : (1 - r - k) / (1 - k);
            double m = k >= 1 ? 0 : (1 - g - k) / (1 - k);
            double y = k >= 1 ? 0 : (1 - b - k) / (1 - k);

            // The object initializer runs the setters, so every component passes through
            // CheckAndFixValue. Values computed from RGB bytes already lie in 0..1.
            return new EpsCmykColor
            {
                Black = k,
                Cyan = c,
                Magenta = m,
                Yellow = y
            };
        }

        /// <summary>
        /// The argument order is cyan, magenta, yellow, black. Values go through the setters, so
        /// anything outside 0..1 is stored as 1.
        /// </summary>
        internal static EpsCmykColor FromCmyk(double cyan, double magenta, double yellow, double black)
        {
            return new EpsCmykColor
            {
                Black = black,
                Cyan = cyan,
                Magenta = magenta,
                Yellow = yellow
            };
        }
        
    }
}
