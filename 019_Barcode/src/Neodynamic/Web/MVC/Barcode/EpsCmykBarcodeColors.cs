using System;
using System.Diagnostics;

// EpsCmykBarcodeColors and EpsCmykColor are copied from part 016, Margin from part 020 (with the
// one-value constructor that BarcodeOptions calls); part 019 uses all three but holds none.
namespace Neodynamic.Web.MVC.Barcode
{
    public class EpsCmykBarcodeColors
    {

        /// <summary>
        /// Bars, text and border default to every ink at 1; the background uses no ink and starts
        /// transparent.
        /// </summary>
        private EpsCmykColor barColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor foreColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor textForeColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor backColor = EpsCmykColor.FromCmyk(0, 0, 0, 0);
        private EpsCmykColor borderColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private bool transparent = true;

        /// <summary>
        /// Gets or sets a value indicates the CMYK color to fill the barcode symbol.
        /// </summary>
        public EpsCmykColor BarColor
        {
            get { return this.barColor; }
            set { this.barColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicates the CMYK color to draw the foreground of the barcode.
        /// </summary>
        public EpsCmykColor ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicates the CMYK color to draw the text.
        /// </summary>
        public EpsCmykColor TextForeColor
        {
            get { return this.textForeColor; }
            set { this.textForeColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicates the CMYK color to fill the background.
        /// </summary>
        public EpsCmykColor BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicates the CMYK color to draw a border around the barcode.
        /// </summary>
        public EpsCmykColor BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background is transparent or not.
        /// </summary>
        public bool TransparentBackground
        {
            get { return this.transparent; }
            set { this.transparent = value; }
        }

    }

    /// <summary>
    /// Represents the color value to be used by the EPS barcode vector format when CMYK colors are selected.
    /// </summary>
    public struct EpsCmykColor
    {
        /// <summary>
        /// Because this is a struct, a colour read through a property such as BarColor is a copy;
        /// change it by assigning a whole new value. A default instance has all four channels at 0.
        /// </summary>
        private double black;
        private double cyan;
        private double magenta;
        private double yellow;

        /// <summary>
        /// Gets or sets the Black value for this Color. (Value should be between 0-1)
        /// </summary>
        public double Black
        {
            get { return this.black; }
            // Every setter clamps into 0..1 instead of throwing.
            set { this.black = this.CheckCmykAccepableValues(value); }
        }
        /// <summary>
        /// Gets or sets the Cyan value for this Color. (Value should be between 0-1)
        /// </summary>
        public double Cyan
        {
            get { return this.cyan; }
            set { this.cyan = this.CheckCmykAccepableValues(value); }
        }
        /// <summary>
        /// Gets or sets the Magneta value for this Color. (Value should be between 0-1)
        /// </summary>
        public double Magenta
        {
            get { return this.magenta; }
            set { this.magenta = this.CheckCmykAccepableValues(value); }
        }
        /// <summary>
        /// Gets or sets the Yellow value for this Color. (Value should be between 0-1)
        /// </summary>
        public double Yellow
        {
            get { return this.yellow; }
            set { this.yellow = this.CheckCmykAccepableValues(value); }
        }

        /// <summary>
        /// Returns an EPS CMYK color value from the combination of color value given.
        /// </summary>
        /// <param name="red">The Red Color Value (byte from 0-255).</param>
        /// <param name="green">The Green Color Value (byte from 0-255).</param>
        /// <param name="blue">The Blue Color Value (byte from 0-255).</param>
        /// <returns>The EPS CMYK color Value</returns>
        public static EpsCmykColor FromRGB(byte red, byte green, byte blue)
        {
            double rVal = red / 255.0;
            double gVal = green / 255.0;
            double bVal = blue / 255.0;

            // K is one minus the brightest channel. For example, pure red (255,0,0) gives K=0,
            // C=0, M=1, Y=1, and mid grey (128,128,128) gives K≈0.498 with C=M=Y=0.
            double blackFactor = 1 - Math.Max(Math.Max(rVal, gVal), bVal);

            // Only pure black (0,0,0) reaches this. Returning early avoids dividing by 1 - K,
            // which is zero there.
            if (blackFactor >= 1)
                return FromCmyk(0, 0, 0, 1);

            double cyanFactor = (1 - rVal - blackFactor) /
                                (1 - blackFactor);

            double magentaFactor = (1 - gVal - blackFactor) /
                                   (1 - blackFactor);

            double yellowFactor = (1 - bVal - blackFactor) /
                                  (1 - blackFactor);
            
            return FromCmyk(cyanFactor, magentaFactor, yellowFactor, blackFactor);
        }

        /// <summary>
        /// Values below 0 become 0 and values above 1 become 1; NaN fails both tests and is stored
        /// unchanged.
        /// </summary>
        private double CheckCmykAccepableValues(double val)
        {
            if (val < 0) return 0;
            if (val > 1) return 1;
            return val;
        }

        /// <summary>
        /// Argument order is C, M, Y, K. The values go through the setters, so each one is clamped.
        /// </summary>
        internal static EpsCmykColor FromCmyk(double cyanValue, double magentaValue, double yellowValue, double blackValue)
        {
            return new EpsCmykColor() { Black = blackValue, Cyan = cyanValue, Magenta = magentaValue, Yellow = yellowValue };
        }

    }

    /// <summary>
    /// Represents a Margin with its 4 values (left, top, right, bottom).
    /// </summary>

    public class Margin
    {
        /// <summary>
        /// Hidden from the debugger views; the public properties show the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double leftMargin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rightMargin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double bottomMargin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double topMargin;

        /// <summary>
        /// The constructor rejects negative sides with an exception, while the property setters
        /// below quietly clamp them to zero; both keep every side non-negative.
        /// </summary>
        public Margin(double left, double top, double right, double bottom)
        {
            if (left < 0)
            {
                throw new ArgumentException("Left value is not valid.", "left");
            }
            if (top < 0)
            {
                throw new ArgumentException("Top value is not valid.", "top");
            }
            if (right < 0)
            {
                throw new ArgumentException("Right value is not valid.", "right");
            }
            if (bottom < 0)
            {
                throw new ArgumentException("Bottom value is not valid.", "bottom");
            }
            leftMargin = left;
            topMargin = top;
            rightMargin = right;
            bottomMargin = bottom;
        }

        public Margin(double all) : this(all, all, all, all)
        {
        }
        public double Left
        {
            get
            {
                return this.leftMargin;
            }
            set
            {
                // A negative value becomes 0 instead of throwing, so a bad value set in code or in
                // the designer never makes a Margin invalid.
                this.leftMargin = (value < 0 ? 0 : value);
            }
        }        
        public double Right
        {
            get
            {
                return this.rightMargin;
            }
            set
            {
                this.rightMargin = (value < 0 ? 0 : value);
            }
        }        
        public double Top
        {
            get
            {
                return this.topMargin;
            }
            set
            {
                this.topMargin = (value < 0 ? 0 : value);
            }
        }
        public double Bottom
        {
            get
            {
                return this.bottomMargin;
            }
            set
            {
                this.bottomMargin = (value < 0 ? 0 : value);
            }
        }
    }
}
