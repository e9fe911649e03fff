// Stand-in for the report server side of SQL Server Reporting Services, which is not to be had
// here: the custom report item interface the server calls at render time and the report item
// object it hands over (style, evaluated custom properties, the image it renders to), in the
// current and in the older rendering model, with only the members the barcode report item uses.
using System;
using System.Collections.Generic;
using Microsoft.ReportingServices.OnDemandReportRendering;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Microsoft.ReportingServices.Interfaces
{
    /// <summary>A custom report item that the report server renders: it defines its output, then fills it.</summary>
    public interface ICustomReportItem
    {
        void GenerateReportItemDefinition(CustomReportItem customReportItem);
        void EvaluateReportItemInstance(CustomReportItem customReportItem);
    }
}

namespace Microsoft.ReportingServices.OnDemandReportRendering
{
    /// <summary>An evaluated style value; null when the report does not set it.</summary>
    public class ReportProperty<T>
    {
        public ReportProperty(T value) { Value = value; }
        public T Value { get; }
    }

    public class Style
    {
        public ReportProperty<ReportColor> Color { get; set; }
        public ReportProperty<ReportColor> BackgroundColor { get; set; }
        public ReportProperty<string> FontFamily { get; set; }
        public ReportProperty<FontWeights> FontWeight { get; set; }
        public ReportProperty<ReportSize> FontSize { get; set; }
        public ReportProperty<FontStyles> FontStyle { get; set; }
        public ReportProperty<TextDecorations> TextDecoration { get; set; }
    }

    /// <summary>The image a custom report item renders to.</summary>
    public class GeneratedImage
    {
        public byte[] ImageData { get; set; }
        public string MIMEType { get; set; }
    }

    /// <summary>A custom report item as the server renders it: custom properties come evaluated.</summary>
    public class CustomReportItem
    {
        public string Name { get; set; }
        public Style Style { get; } = new Style();
        public IDictionary<string, object> CustomProperties { get; } = new Dictionary<string, object>();
        public GeneratedImage GeneratedImage { get; private set; }

        public GeneratedImage CreateImageDefinition()
        {
            GeneratedImage = new GeneratedImage();
            return GeneratedImage;
        }
    }
}

namespace Microsoft.ReportingServices.ReportRendering
{
    /// <summary>The style of the older rendering model: values by name, null when unset.</summary>
    public class StyleProperties
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object value; return values.TryGetValue(name, out value) ? value : null; }
            set { values[name] = value; }
        }
    }

    public class CustomReportItem
    {
        public StyleProperties Style { get; } = new StyleProperties();
    }
}
