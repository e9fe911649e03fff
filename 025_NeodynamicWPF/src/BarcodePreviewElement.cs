/*
 * Renders the DrawingGroup held in the Drawing dependency property and, during layout, sizes
 * itself to that drawing's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Neodynamic.WPF
{
    internal class BarcodePreviewElement : FrameworkElement
    {
        /// <summary>
        /// Registered with AffectsRender, so assigning a new drawing schedules a fresh OnRender
        /// pass.
        /// </summary>
        public static DependencyProperty DrawingProperty = DependencyProperty.Register("Drawing", typeof(DrawingGroup), typeof(BarcodePreviewElement), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public DrawingGroup Drawing
        {
            get { return (DrawingGroup)GetValue(DrawingProperty); }
            set { SetValue(DrawingProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            drawingContext.DrawDrawing(Drawing);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            return GetMeasure(availableSize);
        }

        /// <summary>
        /// Asks for the size of the drawing's bounding box, e.g. 120×40 for a drawing spanning that
        /// area; with no drawing it asks for the whole available size, which layout may pass as
        /// infinite.
        /// </summary>
        Size GetMeasure(Size availableSize)
        {
            Size size = new Size(availableSize.Width, availableSize.Height);
            if (Drawing != null)
            {
                size = Drawing.Bounds.Size;
            }

            return size;
        }

    }
}
