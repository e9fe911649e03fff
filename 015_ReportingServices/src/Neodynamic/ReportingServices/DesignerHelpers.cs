using System.Drawing;
using System.Globalization;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Neodynamic.ReportingServices
{
    /// <summary>
    /// The size that FitBarsAreaToSize asks the bars area to fill, in report units.
    /// </summary>
    public struct ItemSize
    {
        public ItemSize(ReportSize width, ReportSize height)
        {
            Width = width;
            Height = height;
        }

        public ReportSize Width { get; set; }
        public ReportSize Height { get; set; }
    }

    /// <summary>
    /// Reads the report's stored text back into designer values.
    /// </summary>
    internal static class Simplifier
    {
        /// <summary>
        /// A stored RDL size ("0.5in", "2cm"), read with the invariant culture; text that is not
        /// a size gives the default, in inches.
        /// </summary>
        internal static ReportSize SimplifyMeasurement(string text, double defaultInches)
        {
            try
            {
                return ReportSize.Parse(text, CultureInfo.InvariantCulture);
            }
            catch
            {
                return new ReportSize(defaultInches, SizeTypes.Inch);
            }
        }

        internal static Color ParseColor(string text)
        {
            return ReportHelpers.ParseColor(text);
        }

        /// <summary>The colours of a report item style (an expression counts as unset).</summary>
        internal static GraphicStyle ToStyleDefinition(Style style)
        {
            GraphicStyle result = new GraphicStyle();
            if (!style.Color.IsExpression)
            {
                result.UpdateColor(style.Color.Value.Color);
                result.UpdateTextColor(style.Color.Value.Color);
            }
            if (!style.BackgroundColor.IsExpression)
                result.UpdateBackgroundColor(style.BackgroundColor.Value.Color);
            return result;
        }
    }

    /// <summary>
    /// The colours the designer takes from the report item style: code text, caption text and
    /// background. Apply hands them to the barcode engine.
    /// </summary>
    internal sealed class GraphicStyle
    {
        private Color color = Color.Empty;
        private Color textColor = Color.Empty;
        private Color backgroundColor = Color.Empty;

        internal void CopyFrom(GraphicStyle other)
        {
            color = other.color;
            textColor = other.textColor;
            backgroundColor = other.backgroundColor;
        }

        /// <summary>Fills the unset colours from the other style, else black text on white.</summary>
        internal void LoadDefaults(GraphicStyle other)
        {
            if (color.IsEmpty) color = other.color.IsEmpty ? Color.Black : other.color;
            if (textColor.IsEmpty) textColor = other.textColor.IsEmpty ? Color.Black : other.textColor;
            if (backgroundColor.IsEmpty) backgroundColor = other.backgroundColor.IsEmpty ? Color.White : other.backgroundColor;
        }

        internal void UpdateColor(Color value) { color = value; }
        internal void UpdateTextColor(Color value) { textColor = value; }
        internal void UpdateBackgroundColor(Color value) { backgroundColor = value; }

        internal void Apply(BarcodeGenerator2 target)
        {
            target.SetForeColor(color);
            target.SetCachedColor(textColor);
            target.SetBackgroundColor(backgroundColor);
        }
    }

    /// <summary>Report sizes on the designer's 96-dpi surface.</summary>
    internal static class UnitConverter
    {
        internal static int InchToPixel(ReportSize size)
        {
            return size.ToIntPixels();
        }
    }
}
