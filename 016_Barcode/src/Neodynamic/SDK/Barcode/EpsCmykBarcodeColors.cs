using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Globalization;
using System.Security.Cryptography;
using Neodynamic.SDK.Barcode;

#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning restore 219

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// This class represents the selected CMYK colors for the barcode symbology such as Barcode color, Foreground color, Text Foreground color and Background color used by the EPS vector format when the EPS format CMYK is selected.
    /// </summary>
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
            EpsCmykColor eps = new EpsCmykColor() { Black = blackValue, Cyan = cyanValue, Magenta = magentaValue, Yellow = yellowValue };
            return eps;
        }

    }

    /// <summary>
    /// Represents a Margin with its 4 values (left, top, right, bottom).
    /// </summary>
    public class Margin
    {
        double left;
        double right;
        double bottom;
        double top;


        /// <summary>
        /// Initializes a new Margin instance with the specified values
        /// </summary>
        /// <param name="left">Left margin</param>
        /// <param name="top">Top margin</param>
        /// <param name="right">Right margin</param>
        /// <param name="bottom">Bottom margin</param>
        /// <summary>
        /// The same margin on every side (RenderOptions starts its quiet zone at 0).
        /// </summary>
        internal Margin(double all)
            : this(all, all, all, all)
        {
        }

        public Margin(double left, double top, double right, double bottom)
        {
            // The constructor rejects negatives with ArgumentException, while the property setters
            // silently clamp them to 0.
            if (left < 0)
                throw new ArgumentException(LocalizedText.bqj(-1709337516), LocalizedText.bqj(-1709337569));

            if (top < 0)
                throw new ArgumentException(LocalizedText.bqj(-1709337590), LocalizedText.bqj(-1709337420));

            if (right < 0)
                throw new ArgumentException(LocalizedText.bqj(-1709337409), LocalizedText.bqj(-1709336725));

            if (bottom < 0)
                throw new ArgumentException(LocalizedText.bqj(-1709336746), LocalizedText.bqj(-1709336829));


            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }


        /// <summary>
        /// Gets or Sets the left margin value in points (1 inch = 72 points)
        /// </summary>
        public double Left
        {
            get { return this.left; }
            set { this.left = (value < 0) ? 0 : value; }
        }



        /// <summary>
        /// Gets or Sets the right margin value in points (1 inch = 72 points)
        /// </summary>
        public double Right
        {
            get { return this.right; }
            set { this.right = (value < 0) ? 0 : value; }
        }


        /// <summary>
        /// Gets or Sets the top margin value in points (1 inch = 72 points)
        /// </summary>
        public double Top
        {
            get { return this.top; }
            set { this.top = (value < 0) ? 0 : value; }
        }

        /// <summary>
        /// Gets or Sets the bottom margin value in points (1 inch = 72 points)
        /// </summary>
        public double Bottom
        {
            get { return this.bottom; }
            set { this.bottom = (value < 0) ? 0 : value; }
        }


        /// <summary>
        /// Order is Left, Top, Right, Bottom, matching ParseMargins. Invariant culture keeps '.' as
        /// the decimal mark whatever the thread culture, so the text reads back the same
        /// everywhere.
        /// </summary>
        internal string ToCsv()
        {
            string[] numbers = new string[4];
            double val;
            numbers[0] = (val = this.Left).ToString(CultureInfo.InvariantCulture);
            numbers[1] = (val = this.Top).ToString(CultureInfo.InvariantCulture);
            numbers[2] = (val = this.Right).ToString(CultureInfo.InvariantCulture);
            numbers[3] = (val = this.Bottom).ToString(CultureInfo.InvariantCulture);

            // ParseMargins splits on ','; this separator has to match for the text to read back.
            return string.Join(LocalizedText.bqj(-1709327926), numbers);
        }

        /// <summary>
        /// Null or empty input leaves the margins as they are. Fields are assigned one by one, so
        /// on a parse failure the earlier ones keep their new values: "1,2,x,4" sets Left to 1 and
        /// Top to 2 and leaves Right and Bottom unchanged. Fewer than four fields stops the same
        /// way, and extra fields are ignored. Failures are swallowed, and negative numbers are
        /// clamped to 0 by the setters.
        /// </summary>
        internal void ParseMargins(string xMetafileFrameRect)
        {
            try
            {
                if (!string.IsNullOrEmpty(xMetafileFrameRect))
                {
                    string[] numbers = xMetafileFrameRect.Split(new char[] { ',' });

                    this.Left = double.Parse(numbers[0], CultureInfo.InvariantCulture);
                    this.Top = double.Parse(numbers[1], CultureInfo.InvariantCulture);
                    this.Right = double.Parse(numbers[2], CultureInfo.InvariantCulture);
                    this.Bottom = double.Parse(numbers[3], CultureInfo.InvariantCulture);
                }
            }
            catch
            {
            }
        }
    }

}
