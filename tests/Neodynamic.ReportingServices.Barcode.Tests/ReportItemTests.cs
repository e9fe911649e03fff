using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.ReportDesigner.Design;
using Microsoft.ReportDesigner.Shell;
using Microsoft.ReportingServices.OnDemandReportRendering;
using Microsoft.ReportingServices.RdlObjectModel;
using Microsoft.ReportingServices.ReportPreview.Interfaces;
using Neodynamic.ReportingServices;
using Xunit;
using ZXing;

/// <summary>The report designer's and the report server's jobs, run the way the hosts run them.</summary>
public class ReportItemTests
{
    /// <summary>
    /// The drop handler reads this object under the IReportItemDataObject format name, and only
    /// Fields is filled, with one field.
    /// </summary>
    sealed class DraggedFields : IFieldsDataObject
    {
        public Field[] Fields { get; set; }
    }

    /// <summary>A new item, 3 x 1 inch. Mono's libgdiplus ignores the page unit for text, so the code text is left off.</summary>
    internal static BarcodeDesigner NewItem()
    {
        BarcodeDesigner designer = new BarcodeDesigner();
        designer.Width = new ReportSize(3, SizeTypes.Inch);
        designer.Height = new ReportSize(1, SizeTypes.Inch);
        designer.InitializeNewComponent();
        designer.DisplayCode = false;
        // ThrowException makes a drawing failure surface as an exception, so a test fails on it
        // instead of decoding an error picture.
        designer.ErrorBehavior = ErrorBehavior.ThrowException;
        return designer;
    }

    internal static string Preview(BarcodeDesigner designer, BarcodeFormat format)
    {
        using (Bitmap bitmap = new Bitmap(designer.Width.ToIntPixels(), designer.Height.ToIntPixels()))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
                designer.Draw(graphics, new ReportItemDrawParams());
            BarcodeReader reader = new BarcodeReader();
            // Only the expected symbology is tried, so the bars can't pass by decoding as another
            // format.
            reader.Options.PossibleFormats = new[] { format };
            reader.Options.TryHarder = true;
            Result result = reader.Decode(bitmap);
            // Decode gives null when it finds no barcode, so a blank or broken drawing yields null
            // and fails the equality check.
            return result == null ? null : result.Text;
        }
    }

    [Fact]
    public void NewItemGetsItsDefaultsInTheReport()
    {
        BarcodeDesigner designer = NewItem();
        Assert.Equal("Code39", designer.CustomProperties["Symbology"]);
        Assert.Equal("123456789", designer.CustomProperties["Code"]);
        Assert.Equal("0.5in", designer.CustomProperties["BarHeight"]);
        Assert.Equal("Center", designer.CustomProperties["CodeAlign"]);
        Assert.Equal(Color.Black, designer.Style.Color.Value.Color);
        Assert.Equal(TextAlignments.Center, designer.Style.TextAlign.Value);
    }

    [Fact]
    public void DroppedFieldBecomesTheCodeExpression()
    {
        BarcodeDesigner designer = NewItem();
        DataObject data = new DataObject(typeof(IReportItemDataObject).FullName, new DraggedFields { Fields = new[] { new Field { Name = "OrderId" } } });
        // This event is kept because OnDragOver sets its Effect, which is passed to the drop and
        // asserted afterwards; enter, over and drop run in the order a host raises them.
        DragEventArgs over = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        designer.OnDragEnter(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
        designer.OnDragOver(over);
        designer.OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, over.Effect));
        Assert.True(designer.IsEditing);
        Assert.Equal(DragDropEffects.All, over.Effect);
        Assert.True(designer.Code.IsExpression);
        Assert.Equal("=Fields!OrderId.Value", designer.CustomProperties["Code"]);
    }

    [Fact]
    public void PreviewOfANewItemIsItsBarcode()
    {
        // Code 39 with its mod 43 check character, which AddChecksum adds by default.
        Assert.Equal("1234567892", Preview(NewItem(), BarcodeFormat.CODE_39));
    }

    // A surface at the item's own Dpi other than 96 takes the bitmap made at that resolution.
    [Fact]
    public void PreviewOnASurfaceAtTheItemsDpiIsDrawn()
    {
        BarcodeDesigner designer = NewItem();
        designer.Dpi = 120f;
        // 360 x 120 pixels at 120 dpi is the item's 3 x 1 inch, so the surface resolution equals
        // designer.Dpi.
        using (Bitmap bitmap = new Bitmap(360, 120))
        {
            bitmap.SetResolution(120f, 120f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                designer.Draw(graphics, new ReportItemDrawParams());
            int dark = 0;
            // Row 30 is a quarter inch down at 120 dpi; any dark pixel on it shows something was
            // drawn there.
            for (int x = 0; x < bitmap.Width; x++)
                if (bitmap.GetPixel(x, 30).GetBrightness() < 0.5f)
                    dark++;
            Assert.True(dark > 0);
        }
    }

    [Fact]
    public void SavedPropertiesAreReadWhenAReportIsOpened()
    {
        BarcodeDesigner saved = NewItem();
        // Only what a saved report holds is copied, and InitializeNewComponent is not called, as
        // when a report is opened.
        BarcodeDesigner opened = new BarcodeDesigner();
        opened.Width = saved.Width;
        opened.Height = saved.Height;
        opened.Style.Color = saved.Style.Color;
        opened.Style.BackgroundColor = saved.Style.BackgroundColor;
        foreach (var property in saved.CustomProperties)
            opened.CustomProperties[property.Key] = property.Value;
        // These are changed after the copy, so the preview and Symbology must come from the
        // properties, not from the new-item defaults.
        opened.CustomProperties["Symbology"] = "Code128";
        opened.CustomProperties["Code"] = "RS-2025";
        Assert.Equal("RS-2025", Preview(opened, BarcodeFormat.CODE_128));
        Assert.Equal(Symbology.Code128, opened.Symbology);
    }

    [Fact]
    public void ReportServerItemStopsAtTheTrialNotice()
    {
        BarcodeReportItem item = new BarcodeReportItem();
        CustomReportItem reportItem = new CustomReportItem();
        foreach (var property in NewItem().CustomProperties)
            reportItem.CustomProperties[property.Key] = property.Value;
        // The definition is generated before evaluation, in the order the server calls them.
        item.GenerateReportItemDefinition(reportItem);
        NotSupportedException error = Assert.Throws<NotSupportedException>(() => item.EvaluateReportItemInstance(reportItem));
        Assert.Contains("LicenseConstants", error.Message);

        // With ErrorDescriptionImage the same failure is turned into a PNG image instead of an
        // exception.
        reportItem.CustomProperties["ErrorBehavior"] = "ErrorDescriptionImage";
        item.EvaluateReportItemInstance(reportItem);
        Assert.Equal("image/png", reportItem.GeneratedImage.MIMEType);
        using (Image image = Image.FromStream(new MemoryStream(reportItem.GeneratedImage.ImageData)))
            Assert.True(image.Width > 0);
    }
}
