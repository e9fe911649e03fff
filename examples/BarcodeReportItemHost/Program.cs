// Plays the two host programs of the barcode report item (part 015): the report designer, which
// creates the item's designer from RSReportDesigner.config, initializes a new item, takes a field
// dropped on it and paints its preview; and the report server, which creates the report item from
// rsreportserver.config and renders it with the item's saved custom properties, the dropped field
// evaluated. Usage: BarcodeReportItemHost [preview.png] [report.png]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.ReportDesigner;
using Microsoft.ReportDesigner.Design;
using Microsoft.ReportDesigner.Shell;
using Microsoft.ReportingServices.Interfaces;
using Microsoft.ReportingServices.OnDemandReportRendering;
using Microsoft.ReportingServices.RdlObjectModel;
using Microsoft.ReportingServices.ReportPreview.Interfaces;

static class Program
{
    // The type names the installer writes into RSReportDesigner.config and rsreportserver.config.
    const string DesignerType = "Neodynamic.ReportingServices.BarcodeDesigner, Neodynamic.ReportingServices.Barcode";
    const string ReportItemType = "Neodynamic.ReportingServices.BarcodeReportItem, Neodynamic.ReportingServices.Barcode";

    /// <summary>A data set field dragged from the designer's data pane.</summary>
    sealed class DraggedFields : IFieldsDataObject
    {
        public Field[] Fields { get; set; }
    }

    static int Main(string[] args)
    {
        string previewFile = args.Length > 0 ? args[0] : "preview.png";
        string reportFile = args.Length > 1 ? args[1] : "report.png";

        // The report designer: a new barcode item, 2 x 1 inch, on a 96-dpi surface.
        CustomReportItemDesigner designer = (CustomReportItemDesigner)Activator.CreateInstance(Type.GetType(DesignerType, true));
        designer.Width = new ReportSize(2, SizeTypes.Inch);
        designer.Height = new ReportSize(1, SizeTypes.Inch);
        designer.InitializeNewComponent();
        // What a user sets in the property grid: errors drawn as a message, and no code text under
        // the bars (Mono's libgdiplus ignores the page unit when it measures and draws text, so the
        // engine's text, laid out in inches, would stretch the image; README).
        Neodynamic.ReportingServices.BarcodeDesigner barcodeDesigner = (Neodynamic.ReportingServices.BarcodeDesigner)designer;
        barcodeDesigner.ErrorBehavior = Neodynamic.ReportingServices.ErrorBehavior.ErrorDescriptionImage;
        barcodeDesigner.DisplayCode = false;
        Console.WriteLine("New item: Symbology=" + designer.CustomProperties["Symbology"] + " Code=" + designer.CustomProperties["Code"]);

        using (Bitmap preview = new Bitmap(designer.Width.ToIntPixels(), designer.Height.ToIntPixels()))
        {
            using (Graphics graphics = Graphics.FromImage(preview))
                designer.Draw(graphics, new ReportItemDrawParams());
            preview.Save(previewFile, ImageFormat.Png);
        }
        Console.WriteLine("Designer preview: " + previewFile);

        // A field of the report's data set dropped on the item.
        DataObject data = new DataObject(typeof(IReportItemDataObject).FullName, new DraggedFields { Fields = new[] { new Field { Name = "OrderId" } } });
        designer.OnDragEnter(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
        DragEventArgs over = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        designer.OnDragOver(over);
        designer.OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, over.Effect));
        Console.WriteLine("After dropping OrderId: Code=" + designer.CustomProperties["Code"]);

        // The report server: the saved item, its expressions evaluated for one row.
        ICustomReportItem item = (ICustomReportItem)Activator.CreateInstance(Type.GetType(ReportItemType, true));
        CustomReportItem reportItem = new CustomReportItem { Name = "Barcode1" };
        foreach (KeyValuePair<string, string> property in designer.CustomProperties)
            reportItem.CustomProperties[property.Key] = property.Value == "=Fields!OrderId.Value" ? "10248" : property.Value;
        reportItem.Style.Color = new ReportProperty<ReportColor>(designer.Style.Color.Value);
        reportItem.Style.BackgroundColor = new ReportProperty<ReportColor>(designer.Style.BackgroundColor.Value);
        reportItem.Style.FontFamily = new ReportProperty<string>(designer.Style.FontFamily.Value);
        reportItem.Style.FontSize = new ReportProperty<ReportSize>(designer.Style.FontSize.Value);
        item.GenerateReportItemDefinition(reportItem);
        item.EvaluateReportItemInstance(reportItem);
        File.WriteAllBytes(reportFile, reportItem.GeneratedImage.ImageData);
        Console.WriteLine("Rendered report item: " + reportFile + " (" + reportItem.GeneratedImage.MIMEType + ", " + reportItem.GeneratedImage.ImageData.Length + " bytes)");
        designer.Dispose();
        return 0;
    }
}
