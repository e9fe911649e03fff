namespace Neodynamic.WebControls.BarcodeProfessional
{
    /// <summary>
    /// Provides colors for barcode image to be exported as EPS using the CMYK color mode.
    /// </summary>
    public class EpsCmykBarcodeColors
    {
        /// <summary>
        /// The bar, fore, text and border colours default to all four inks at 1, and the background
        /// to all 0. EpsCmykColor is a struct, so a statement such as colors.BarColor.Cyan = 0.5
        /// does not compile. Assign a whole EpsCmykColor to a property to change it.
        /// </summary>
        private EpsCmykColor barColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor foreColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor textForeColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        private EpsCmykColor backColor = EpsCmykColor.FromCmyk(0, 0, 0, 0);
        private EpsCmykColor borderColor = EpsCmykColor.FromCmyk(1, 1, 1, 1);
        /// <summary>
        /// TransparentBackground starts true, so the all-zero BackColor default applies only once
        /// it is set to false.
        /// </summary>
        private bool transparentBackground = true;

        /// <summary>
        /// Get or sets the bar color.
        /// </summary>
        public EpsCmykColor BarColor
        {
            get { return barColor; }
            set { barColor = value; }
        }

        /// <summary>
        /// Get or sets the foreground color.
        /// </summary>
        public EpsCmykColor ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        /// <summary>
        /// Gets or sets the text color used to display the barcode text.
        /// </summary>
        public EpsCmykColor TextForeColor
        {
            get { return textForeColor; }
            set { textForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        public EpsCmykColor BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public EpsCmykColor BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        /// <summary>
        /// Gets or sets whether the barcode should be transparent on the background
        /// </summary>
        public bool TransparentBackground
        {
            get { return transparentBackground; }
            set { transparentBackground = value; }
        }
    }
}
