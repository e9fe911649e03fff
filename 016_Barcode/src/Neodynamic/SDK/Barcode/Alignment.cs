using System.Drawing.Drawing2D;


namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Represents the text alignment with respect to barcode.
    /// </summary>
    public enum Alignment
    {
        /// <value>Specifies the text is centered above the barcode.</value>
        AboveCenter,

        /// <value>Specifies the text is left-aligned above the barcode.</value>
        AboveLeft,

        /// <value>Specifies the text is right-aligned above the barcode.</value>
        AboveRight,

        /// <value>Specifies the text is justified aligned above the barcode.</value>
        AboveJustify,

        /// <value>Specifies the text is centered below the barcode.</value>
        BelowCenter,

        /// <value>Specifies the text is left-aligned below the barcode.</value>
        BelowLeft,

        /// <value>Specifies the text is right-aligned below the barcode.</value>
        BelowRight,

        /// <value>Specifies the text is justified aligned below the barcode.</value>
        BelowJustify
    }
}
