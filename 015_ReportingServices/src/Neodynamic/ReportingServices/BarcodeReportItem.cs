using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using Microsoft.ReportingServices.Interfaces;
using Microsoft.ReportingServices.OnDemandReportRendering;

namespace Neodynamic.ReportingServices
{
    /// <summary>
    /// The barcode report item as the report server renders it (registered in the server's and
    /// the designer's configuration by the installer). The item is an image: its custom
    /// properties, evaluated by the server, are applied to the barcode engine as the designer
    /// applies them (BarcodeProperties), with the item style's colours, font and text alignment,
    /// and the barcode is written in the item's ImageFormat at its Dpi. The licence check runs as
    /// the engine runs it. When the barcode cannot be made, ErrorBehavior decides: a blank image,
    /// an image with the error message, or the exception.
    /// </summary>
    public class BarcodeReportItem : ICustomReportItem
    {
        public void GenerateReportItemDefinition(CustomReportItem customReportItem)
        {
            customReportItem.CreateImageDefinition();
        }

        public void EvaluateReportItemInstance(CustomReportItem customReportItem)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> property in customReportItem.CustomProperties)
                properties[property.Key] = Convert.ToString(property.Value, CultureInfo.CurrentCulture);

            BarcodeImageFormat format = Read(properties, "ImageFormat", BarcodeImageFormat.Png);
            ErrorBehavior errorBehavior = Read(properties, "ErrorBehavior", ErrorBehavior.BlankImage);
            float dpi;
            string dpiText;
            if (!properties.TryGetValue("Dpi", out dpiText) || !float.TryParse(dpiText, out dpi) || dpi <= 0)
                dpi = 96;

            GeneratedImage image = customReportItem.GeneratedImage ?? customReportItem.CreateImageDefinition();
            image.MIMEType = "image/" + format.ToString().ToLowerInvariant();
            try
            {
                using (BarcodeGenerator2 generator = new BarcodeGenerator2())
                {
                    foreach (KeyValuePair<string, string> property in properties)
                        BarcodeProperties.Apply(generator, property.Key, property.Value);
                    ApplyStyle(generator, customReportItem, properties);
                    image.ImageData = generator.GetImage(ToImageFormat(format), dpi);
                }
            }
            catch (Exception ex)
            {
                if (errorBehavior == ErrorBehavior.ThrowException)
                    throw;
                using (Bitmap bitmap = errorBehavior == ErrorBehavior.ErrorDescriptionImage ? ErrorImageFactory.CreateErrorImage(ex.Message) : ErrorImageFactory.CreateBlankImage())
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, ToImageFormat(format));
                    image.ImageData = stream.ToArray();
                }
            }
        }

        /// <summary>
        /// The style's colours and font, and the code text alignment from CodeAlign and
        /// CodeVerticalAlign, as the designer draws them.
        /// </summary>
        private static void ApplyStyle(BarcodeGenerator2 generator, CustomReportItem item, Dictionary<string, string> properties)
        {
            Style style = item.Style;
            if (style.Color != null)
            {
                generator.SetForeColor(style.Color.Value.Color);
                generator.SetCachedColor(style.Color.Value.Color);
            }
            if (style.BackgroundColor != null)
                generator.SetBackgroundColor(style.BackgroundColor.Value.Color);
            if (style.FontSize != null)
            {
                using (Font font = ReportHelpers.CreateFont(item))
                {
                    generator.SetFont(font);
                    generator.SetAlternateFont(font);
                }
            }
            string codeAlign, codeVerticalAlign;
            properties.TryGetValue("CodeAlign", out codeAlign);
            properties.TryGetValue("CodeVerticalAlign", out codeVerticalAlign);
            generator.SetLabelAlignment(ToAlignment(codeAlign, codeVerticalAlign, Alignment.BelowCenter));
        }

        private static Alignment ToAlignment(string align, string verticalAlign, Alignment fallback)
        {
            if (string.IsNullOrEmpty(align) || string.IsNullOrEmpty(verticalAlign))
                return fallback;
            string side = verticalAlign == "Top" ? "Above" : "Below";
            string across = align == "Left" || align == "Right" ? align : (align == "General" ? "Justify" : "Center");
            return (Alignment)Enum.Parse(typeof(Alignment), side + across);
        }

        private static T Read<T>(Dictionary<string, string> properties, string name, T fallback)
        {
            string text;
            if (properties.TryGetValue(name, out text) && !string.IsNullOrEmpty(text))
                return (T)Enum.Parse(typeof(T), text, true);
            return fallback;
        }

        private static ImageFormat ToImageFormat(BarcodeImageFormat format)
        {
            switch (format)
            {
                case BarcodeImageFormat.Bmp: return ImageFormat.Bmp;
                case BarcodeImageFormat.Gif: return ImageFormat.Gif;
                case BarcodeImageFormat.Jpeg: return ImageFormat.Jpeg;
                case BarcodeImageFormat.Tiff: return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }
    }
}
