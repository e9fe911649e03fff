// Stand-in for the report designer of SQL Server Reporting Services (its custom report item
// designer base class and the drag-and-drop data it hands over), which is not to be had here.
// The host program keeps the item's style, custom properties, size and data; a caller playing
// the host sets them, calls the hooks, and listens to Invalidated to repaint.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.ReportDesigner.Design;
using Microsoft.ReportingServices.RdlObjectModel;

namespace Microsoft.ReportDesigner
{
    /// <summary>Base class of a custom report item's design-time component.</summary>
    public class CustomReportItemDesigner : IDisposable
    {
        public Style Style { get; } = new Style();
        public IDictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();
        public ReportSize Width { get; set; }
        public ReportSize Height { get; set; }
        public Report Report { get; set; } = new Report();
        public CustomData CustomData { get; set; }
        public ISite Site { get; set; }

        /// <summary>True after the item asked to be edited (BeginEdit).</summary>
        public bool IsEditing { get; private set; }

        /// <summary>Raised when the item asks the host to repaint it.</summary>
        public event EventHandler Invalidated;

        public void Invalidate() { Invalidated?.Invoke(this, EventArgs.Empty); }

        public void BeginEdit() { IsEditing = true; }

        public virtual void InitializeNewComponent() { }
        public virtual void Draw(Graphics graphics, ReportItemDrawParams drawParams) { }
        public virtual void OnBackgroundColorChanged() { }
        public virtual void OnColorChanged() { }
        public virtual void OnFontChanged() { }
        public virtual void OnTextDecorationChanged() { }
        public virtual void OnPaddingChanged() { }
        public virtual void OnTextAlignChanged() { }
        public virtual void OnSizeChanged() { }
        public virtual void OnDragEnter(DragEventArgs e) { }
        public virtual void OnDragOver(DragEventArgs e) { }
        public virtual void OnDragDrop(DragEventArgs e) { }

        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Microsoft.ReportDesigner.Design
{
    /// <summary>What the designer passes to Draw: the transform from item to screen.</summary>
    public class ReportItemDrawParams
    {
        public Matrix Transform { get; set; } = new Matrix();
    }
}

namespace Microsoft.ReportDesigner.Shell
{
    /// <summary>Drag data that carries data set fields (the object stored under IReportItemDataObject).</summary>
    public interface IFieldsDataObject : Microsoft.ReportingServices.ReportPreview.Interfaces.IReportItemDataObject
    {
        Field[] Fields { get; }
    }
}

namespace Microsoft.ReportingServices.ReportPreview.Interfaces
{
    /// <summary>The type key under which the designer stores report item drag data.</summary>
    public interface IReportItemDataObject
    {
    }
}
