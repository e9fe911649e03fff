/*
 * Declares the marker characters and per-instance state of a WPF barcode element derived from
 * FrameworkElement, and its constructor adds no work beyond the field initializers.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Markup;

namespace Neodynamic.WPF
{
    /// <summary>
    /// Represents a Barcode Professional component.
    /// </summary>
    [Description("Neodynamic Barcode Professional lets you to quickly and easily generate high quality vector-based barcodes into Windows Presentation Foundation (WPF) applications.")]
    [DefaultProperty("Code")]
    [DefaultBindingProperty("Code")]
    public partial class BarcodeProfessional : FrameworkElement
    {
        /// <summary>
        /// FNC1, AI2 to AI5 and the four CODE128_FNC values all lie above the 7-bit ASCII range, so
        /// none of them equals a printable ASCII data character.
        /// </summary>
        public const char FNC1 = '\u00C8';
        public const char AI2 = '\u00CA';
        public const char AI3 = '\u00CB';
        public const char AI4 = '\u00CC';
        public const char AI5 = '\u00CD';
        /// <summary>
        /// GS, RS and EOT hold the ASCII control characters with those standard names.
        /// </summary>
        public const char GS = '\u001D';
        public const char RS = '\u001E';
        public const char EOT = '\u0004';
        public const char CODE128_FNC1 = '\u012C';
        public const char CODE128_FNC2 = '\u012D';
        public const char CODE128_FNC3 = '\u012E';
        public const char CODE128_FNC4 = '\u012F';

        BarcodeBuilder barcodeBuilder;
        DrawingGroup drawingGroup;
        bool isDirty;

        bool renderOnChange = true;
        /// <summary>
        /// Created here, so each new instance starts with a non-null settings object.
        /// </summary>
        ImageSettings imageSettings = new ImageSettings();

        /// <summary>
        /// Empty body; the initializers above have already set renderOnChange to true and created
        /// imageSettings.
        /// </summary>
        public BarcodeProfessional()
        {
        }
    }
}
