/*
 * Draws the design-surface background for the label document and moves selected items through the
 * system clipboard. RenderLabelPreview clears the surface canvas and then chooses a layout: one
 * side of a two-page duplex design with a legend and flip button, one rounded rectangle per page,
 * a margin frame with a safe area inside it, or a backdrop filled from a base64 background image.
 * Every rectangle takes its corner radii from ComputeCornerRadius, which follows the document
 * shape and the configured frame corner radius. CopyToClipboard wraps the items named in
 * clipboardIds in an XML envelope stamped with the editor instance id and a new session id.
 * TryPasteFromClipboard reads that envelope back and compares those ids to tell this editor's
 * latest copy from anyone else's.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml.Linq;
using Path = System.Windows.Shapes.Path;
using Rectangle = System.Windows.Shapes.Rectangle;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Rebuilds the surface canvas from scratch on every call, so shapes from an earlier render
        /// never pile up. extraHeight is reset to 0 here and only AddDuplexLegend sets it again.
        /// Returns at once when either the canvas or the document is missing.
        /// </summary>
        private void RenderLabelPreview()
        {
            if (this.designCanvas == null || this.labelDocument == null)
                return;

            this.designCanvas.GetSurfaceCanvas().Children.Clear();
            this.extraHeight = 0;

            // A duplex design that has exactly two pages shows only one page. A duplex design with
            // any other page count falls through to the ordinary paths below.
            if (this.labelDocument.IsDuplexDesign)
            {
                if (this.labelDocument.Pages.Count == 2)
                {
                    try
                    {
                        // duplexSide is cast to int and used directly as the page index, so its
                        // numeric value decides whether Pages[0] or Pages[1] is shown.
                        ThermalLabelPage activePage = this.labelDocument.Pages[(int)this.duplexSide];

                        // The canvas is resized to the active page in pixels, so the frame
                        // rectangle placed at 0,0 covers the whole surface.
                        this.designCanvas.Width = UnitUtils.ToPixels(this.labelDocument.UnitType, activePage.Width);
                        this.designCanvas.Height = UnitUtils.ToPixels(this.labelDocument.UnitType, activePage.Height);

                        Rectangle marginRect = new Rectangle();

                        marginRect.SetValue(Canvas.LeftProperty, 0d);
                        marginRect.SetValue(Canvas.TopProperty, 0d);
                        marginRect.Width = this.designCanvas.Width;
                        marginRect.Height = this.designCanvas.Height;
                        marginRect.Stroke = this.designCanvas.GetBackdrop().Stroke;
                        marginRect.StrokeThickness = this.designCanvas.GetBackdrop().StrokeThickness;

                        marginRect.RadiusX = this.ComputeRadiusX(marginRect.Width, marginRect.Height);
                        marginRect.RadiusY = this.ComputeRadiusY(marginRect.Width, marginRect.Height);

                        if (string.IsNullOrWhiteSpace(this.labelDocument.DesignBackgroundImage))
                            marginRect.Fill = this.designCanvas.GetBackdrop().Fill;
                        else
                        {
                            // Invalid base64 or image data that cannot be decoded falls back to
                            // the plain backdrop fill instead of stopping the render.
                            try
                            {
                                var img = new BitmapImage();
                                img.BeginInit();
                                img.StreamSource = new MemoryStream(Convert.FromBase64String(this.labelDocument.DesignBackgroundImage));
                                // ViewRotation is cast to the Rotation enum, so its numeric value
                                // chooses the rotation applied while decoding.
                                img.Rotation = (Rotation)this.ViewRotation;
                                img.EndInit();
                                var imgBrush = new ImageBrush(img);
                                imgBrush.Stretch = Stretch.Fill;
                                marginRect.Fill = imgBrush;
                            }
                            catch
                            {
                                marginRect.Fill = this.designCanvas.GetBackdrop().Fill;
                            }
                        }

                        this.designCanvas.GetSurfaceCanvas().Children.Add(marginRect);
                        // The legend is added after marginRect because it positions itself from
                        // the rectangle's Canvas.Top, Canvas.Left and Width.
                        this.AddDuplexLegend(marginRect);

                        // The backdrop is hidden because the frame rectangle now draws the page.
                        this.designCanvas.GetBackdrop().Visibility = System.Windows.Visibility.Hidden;
                    }
                    catch (Exception)
                    {
                    }

                    // Runs even when the block above threw, because those exceptions are
                    // swallowed. The early return keeps the non-duplex paths from drawing over the
                    // duplex page.
                    this.QueueTrayRefresh();
                    return;
                }
            }

            // Without a background image, the layout depends on whether the document defines
            // pages.
            if (string.IsNullOrWhiteSpace(this.labelDocument.DesignBackgroundImage))
            {
                if (this.labelDocument.Pages.Count > 0)
                {
                    try
                    {
                        foreach (ThermalLabelPage p in this.labelDocument.Pages)
                        {
                            Rectangle marginRect = new Rectangle();

                            // Each page rectangle sits at its own X,Y offset converted to pixels.
                            // Unlike the duplex path, the canvas size is not changed here.
                            marginRect.SetValue(Canvas.LeftProperty, UnitUtils.ToPixels(this.labelDocument.UnitType, p.X));
                            marginRect.SetValue(Canvas.TopProperty, UnitUtils.ToPixels(this.labelDocument.UnitType, p.Y));
                            marginRect.Width = UnitUtils.ToPixels(this.labelDocument.UnitType, p.Width);
                            marginRect.Height = UnitUtils.ToPixels(this.labelDocument.UnitType, p.Height);
                            marginRect.Fill = this.designCanvas.GetBackdrop().Fill;
                            marginRect.Stroke = this.designCanvas.GetBackdrop().Stroke;
                            marginRect.StrokeThickness = this.designCanvas.GetBackdrop().StrokeThickness;
                            marginRect.RadiusX = this.ComputeRadiusX(marginRect.Width, marginRect.Height);
                            marginRect.RadiusY = this.ComputeRadiusY(marginRect.Width, marginRect.Height);

                            this.designCanvas.GetSurfaceCanvas().Children.Add(marginRect);
                        }

                        this.designCanvas.GetBackdrop().Visibility = System.Windows.Visibility.Hidden;
                    }
                    catch (Exception)
                    {
                    }
                }
                else 
                {
                    // Margin shapes are drawn only when at least one side is positive. An outer
                    // rectangle covers the whole document in LabelDocumentMarginColor, and an
                    // inner safe area inset by the margins shows the backdrop fill.
                    if (this.labelDocument.Margin.Top > 0 || this.labelDocument.Margin.Left > 0 || this.labelDocument.Margin.Bottom > 0 || this.labelDocument.Margin.Right > 0)
                    {
                        var marginColor = new SolidColorBrush(LabelDocumentMarginColor);
                        // Freezing makes the brush read-only, and WPF allows it only when
                        // CanFreeze is true.
                        if (marginColor.CanFreeze)
                            marginColor.Freeze();
                        var marginDesignSurface = new System.Windows.Shapes.Rectangle();
                        marginDesignSurface.Name = "marginDesignSurface";
                        marginDesignSurface.SetValue(Canvas.LeftProperty, 0d);
                        marginDesignSurface.SetValue(Canvas.TopProperty, 0d);
                        marginDesignSurface.Width = UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Width);
                        marginDesignSurface.Height = UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Height);
                        marginDesignSurface.Fill = marginColor;
                        marginDesignSurface.Stroke = this.designCanvas.GetBackdrop().Stroke;
                        marginDesignSurface.StrokeThickness = this.designCanvas.GetBackdrop().StrokeThickness;
                        marginDesignSurface.RadiusX = this.ComputeRadiusX(marginDesignSurface.Width, marginDesignSurface.Height);
                        marginDesignSurface.RadiusY = this.ComputeRadiusY(marginDesignSurface.Width, marginDesignSurface.Height);
                        this.designCanvas.GetSurfaceCanvas().Children.Add(marginDesignSurface);

                        var safeMarginArea = new System.Windows.Shapes.Rectangle();
                        safeMarginArea.Name = "safeMarginArea";
                        safeMarginArea.SetValue(Canvas.LeftProperty, UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Margin.Left));
                        safeMarginArea.SetValue(Canvas.TopProperty, UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Margin.Top));
                        // The inset is the document size minus both opposite margins. For example,
                        // Width 4 with Left 0.25 and Right 0.25 gives a width of ToPixels(3.5),
                        // placed at ToPixels(0.25) from the left.
                        safeMarginArea.Width = UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Width - this.labelDocument.Margin.Left - this.labelDocument.Margin.Right);
                        safeMarginArea.Height = UnitUtils.ToPixels(this.labelDocument.UnitType, this.labelDocument.Height - this.labelDocument.Margin.Top - this.labelDocument.Margin.Bottom);
                        safeMarginArea.Fill = this.designCanvas.GetBackdrop().Fill;
                        safeMarginArea.Stroke = this.designCanvas.GetBackdrop().Stroke;
                        safeMarginArea.StrokeThickness = this.designCanvas.GetBackdrop().StrokeThickness;
                        safeMarginArea.RadiusX = this.ComputeRadiusX(safeMarginArea.Width, safeMarginArea.Height);
                        safeMarginArea.RadiusY = this.ComputeRadiusY(safeMarginArea.Width, safeMarginArea.Height);
                        this.designCanvas.GetSurfaceCanvas().Children.Add(safeMarginArea);
                    }

                    // Unlike the page and duplex paths, this path keeps the backdrop visible with
                    // the frame background and recomputes its corners from the current canvas
                    // size.
                    this.designCanvas.GetBackdrop().Fill = this.LabelDocumentFrameBackground;
                    UpdateFrameCorners();
                    this.designCanvas.GetBackdrop().Visibility = System.Windows.Visibility.Visible;
                }

            }
            else
            {
                // With a background image, the backdrop itself is filled with the rotated image.
                // Any decode failure falls back to the frame background.
                try
                {
                    BitmapImage thermalDocumentBackgroundImage = new BitmapImage();
                    thermalDocumentBackgroundImage.BeginInit();
                    thermalDocumentBackgroundImage.StreamSource = new MemoryStream(Convert.FromBase64String(this.labelDocument.DesignBackgroundImage));
                    thermalDocumentBackgroundImage.Rotation = (Rotation)this.ViewRotation;
                    thermalDocumentBackgroundImage.EndInit();
                    this.designCanvas.GetBackdrop().Fill = new ImageBrush(thermalDocumentBackgroundImage);
                }
                catch
                {
                    this.designCanvas.GetBackdrop().Fill = this.LabelDocumentFrameBackground;
                }
                UpdateFrameCorners();
                this.designCanvas.GetBackdrop().Visibility = System.Windows.Visibility.Visible;
            }

            // Reached by every path except the early null return and the duplex return, which
            // queues its own refresh.
            this.QueueTrayRefresh();
        }

        /// <summary>
        /// Adds a bold side legend 20 pixels above the frame rectangle and a clickable flip icon at
        /// its top-right corner. It records an extraHeight of 24, which RenderLabelPreview
        /// otherwise leaves at 0.
        /// </summary>
        private void AddDuplexLegend (Rectangle e)
        {
            // With the frame at top 0, the legend lands at -20, above the canvas origin.
            double yMargin = Canvas.GetTop(e) - 20d;
            this.extraHeight = 24;

            //we need to add a TextBlock with the label "Front Label" or "Back Label"
            var label = new System.Windows.Controls.TextBlock();
            Canvas.SetLeft(label, Canvas.GetLeft(e));
            Canvas.SetTop(label, yMargin);
            label.Text = this.duplexSide == DuplexSide.Front ? "FRONT: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Front Label") : "BACK: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Back Label");
            label.Foreground = new SolidColorBrush(this.DuplexLegendsForeColor);
            // These names let UpdateI18NLegends and the flip handler find the legend again later
            // to rewrite its text.
            label.Name = this.duplexSide == DuplexSide.Front ? "duplexFrontLegend" : "duplexBackLegend";
            label.FontWeight = System.Windows.FontWeights.Bold;

            this.designCanvas.GetSurfaceCanvas().Children.Add(label);

            var legendPath = new Path();
            legendPath.Name = "duplexFlipLegend";
            legendPath.Data = Geometry.Parse(EmbeddedStringLoader.GetString(381646580));
            legendPath.Stretch = Stretch.Uniform;
            legendPath.Width = 14;
            legendPath.Height = 14;
            legendPath.Fill = new SolidColorBrush(this.DuplexFlipColor);
            // The path ignores hit tests, so clicks reach the Border. The Border's transparent
            // background, rather than no background, makes its whole area hit-testable.
            legendPath.IsHitTestVisible = false;

            var flipButton = new Border();
            flipButton.Name = "mouseOpaqueDuplexFlipLegend";
            // The button box is 22 pixels, leaving 4 pixels of padding around the 14-pixel icon. A
            // left of rect left + width - 18 puts the icon's right edge at the frame's right edge,
            // and yMargin - 4 aligns the icon's top with the legend.
            flipButton.Width = 14 + 8;
            flipButton.Height = 14 + 8;
            flipButton.Background = Brushes.Transparent;
            flipButton.Cursor = System.Windows.Input.Cursors.Hand;
            flipButton.ToolTip = Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Flip the label's side");
            flipButton.Child = legendPath;
            flipButton.SetValue(Canvas.LeftProperty, Canvas.GetLeft(e) + e.Width - 14 - 4);
            flipButton.SetValue(Canvas.TopProperty, yMargin - 4);
            // Hovering shows a 1-pixel gray border. Leaving only sets the thickness back to 0 and
            // keeps the brush.
            flipButton.MouseEnter += delegate (object state, System.Windows.Input.MouseEventArgs ev)
            {
                ((Border)state).BorderBrush = new SolidColorBrush(Colors.Gray);
                ((Border)state).BorderThickness = new Thickness(1);
            };

            flipButton.MouseLeave += delegate (object state, System.Windows.Input.MouseEventArgs ev)
            {
                ((Border)state).BorderThickness = new Thickness(0);
            };

            // Handles the preview event and acts only while the pointer is still over the button.
            // The geometry and legend texts are refreshed only when OnLabelFlip returns true.
            flipButton.PreviewMouseLeftButtonDown += delegate (object state, System.Windows.Input.MouseButtonEventArgs ev)
            {
                if (((Border)state).IsMouseOver)
                {
                    if (this.OnLabelFlip())
                    {
                        legendPath.Data = Geometry.Parse(EmbeddedStringLoader.GetString(381646580));
                        // Scans every child of the surface canvas but rewrites only TextBlocks
                        // carrying the two legend names.
                        foreach (object obj in this.designCanvas.GetSurfaceCanvas().Children)
                        {
                            if (!(obj is System.Windows.Controls.TextBlock))
                                continue;

                            if (((System.Windows.Controls.TextBlock)obj).Name == "duplexFrontLegend")
                                ((System.Windows.Controls.TextBlock)obj).Text = "FRONT: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Front Label");

                            if (((System.Windows.Controls.TextBlock)obj).Name == "duplexBackLegend")
                                ((System.Windows.Controls.TextBlock)obj).Text = "BACK: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Back Label");
                        }
                    }
                }
            };
            this.designCanvas.GetSurfaceCanvas().Children.Add(flipButton);
        }

        /// <summary>
        /// Public entry point for reapplying the translated legend texts, for example after the
        /// I18N language changes.
        /// </summary>
        public void UpdateBaseOnI18N()
        {
            this.UpdateI18NLegends();
        }

        /// <summary>
        /// Looks up legends by name, so it does nothing when no duplex legend is on the surface.
        /// </summary>
        private void UpdateI18NLegends()
        {
            foreach (object obj in this.designCanvas.GetSurfaceCanvas().Children)
            {
                if (obj is System.Windows.Controls.TextBlock && ((System.Windows.Controls.TextBlock)obj).Name == "duplexFrontLegend")
                    ((System.Windows.Controls.TextBlock)obj).Text = "FRONT: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Front Label");

                if (obj is System.Windows.Controls.TextBlock && ((System.Windows.Controls.TextBlock)obj).Name == "duplexBackLegend")
                    ((System.Windows.Controls.TextBlock)obj).Text = "BACK: " + Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("Back Label");
            }
        }

        /// <summary>
        /// Each of these static icon properties returns its stored value when it holds
        /// non-whitespace text, and otherwise returns the paired default member. Setting null or
        /// whitespace restores the default. Because they are static, a value set here applies to
        /// every editor instance.
        /// </summary>
        public static string IconDataBound
        {
            get { return !string.IsNullOrWhiteSpace(IconDataBoundOverride) ? IconDataBoundOverride : ZoomInLabel; }
            set { IconDataBoundOverride = value; }
        }

        public static string IconLocked
        {
            get { return !string.IsNullOrWhiteSpace(IconLockedOverride) ? IconLockedOverride : ZoomOutLabel; }
            set { IconLockedOverride = value; }
        }

        public static string IconNonEditable
        {
            get { return !string.IsNullOrWhiteSpace(IconNonEditableOverride) ? IconNonEditableOverride : RotateLeftLabel; }
            set { IconNonEditableOverride = value; }
        }

        public static string IconExpression
        {
            get { return !string.IsNullOrWhiteSpace(IconExpressionOverride) ? IconExpressionOverride : RotateRightLabel; }
            set { IconExpressionOverride = value; }
        }

        public static string IconNotVisible
        {
            get { return !string.IsNullOrWhiteSpace(FitToWindowLabelFallback) ? FitToWindowLabelFallback : FitToWindowLabel; }
            set { FitToWindowLabelFallback = value; }
        }

        public static string IconComment
        {
            get { return !string.IsNullOrWhiteSpace(ActualSizeLabelFallback) ? ActualSizeLabelFallback : ActualSizeLabel; }
            set { ActualSizeLabelFallback = value; }
        }

        public static string IconReadOnly
        {
            get { return !string.IsNullOrWhiteSpace(IconReadOnlyOverride) ? IconReadOnlyOverride : ResetViewLabel; }
            set { IconReadOnlyOverride = value; }
        }

        public static string IconPrintAsResidentElement
        {
            get { return !string.IsNullOrWhiteSpace(IconPrintAsResidentElementOverride) ? IconPrintAsResidentElementOverride : ToggleRulerLabel; }
            set { IconPrintAsResidentElementOverride = value; }
        }

        public static string IconPrintAsResidentElementError
        {
            get { return !string.IsNullOrWhiteSpace(IconPrintAsResidentElementErrorOverride) ? IconPrintAsResidentElementErrorOverride : ToggleGridLabel; }
            set { IconPrintAsResidentElementErrorOverride = value; }
        }

        private LabelShape GetLabelShape()
        {
            // With no document loaded, default(LabelShape) is used, so the corner logic takes
            // whatever branch that value selects.
            return this.labelDocument != null ? this.labelDocument.Shape : default(LabelShape);
        }

        private double ComputeRadiusX(double width, double height)
        {
            return this.ComputeCornerRadius(width, height, true);
        }

        private double ComputeRadiusY (double width, double height)
        {
            return this.ComputeCornerRadius(width, height, false);
        }

        /// <summary>
        /// A negative configured radius is clamped to 0. A zero, negative or infinite size returns
        /// that clamped radius unchanged. Ellipse uses half of the side, turning the rectangle into
        /// an ellipse. Other shapes take the smaller of the radius and half the side, so corners
        /// never overlap. For example, at 200x100 with radius 80, RadiusX is min(80,100)=80 and
        /// RadiusY is min(80,50)=50. For an Ellipse the results are 100 and 50.
        /// </summary>
        private double ComputeCornerRadius (double width, double height, bool horizontal)
        {
            var radius = Math.Max(0.0, this.LabelDocumentFrameCornerRadius);
            if (width <= 0.0 || height <= 0.0 || double.IsInfinity(width) || double.IsInfinity(height))
                return radius;

            var dimension = (horizontal ? width : height) / 2.0;
            switch (this.GetLabelShape())
            {
                case LabelShape.Ellipse:
                    return dimension;
                default:
                    return Math.Min(radius, dimension);
            }
        }

        /// <summary>
        /// Uses the canvas's assigned Width and Height, so call it after those are set. RefreshGrid
        /// runs afterwards so the grid is redrawn over the new frame.
        /// </summary>
        internal void UpdateFrameCorners()
        {
            if (this.designCanvas == null)
                return;

            var width = this.designCanvas.Width;
            var height = this.designCanvas.Height;
            this.designCanvas.GetBackdrop().RadiusX = this.ComputeRadiusX(width, height);
            this.designCanvas.GetBackdrop().RadiusY = this.ComputeRadiusY(width, height);
            this.designCanvas.RefreshGrid();
        }

        /// <summary>
        /// An Ellipse shape uses the corner test below, and every other shape uses plain rectangle
        /// containment.
        /// </summary>
        private static bool IsRectInsideShape(System.Windows.Rect inner, System.Windows.Rect bounds, LabelShape shape)
        {
            switch (shape)
            {
                case LabelShape.Ellipse:
                    return IsRectInsideEllipse(inner, bounds);
            }

            return bounds.Contains(inner);
        }

        /// <summary>
        /// An ellipse is convex, so if all four corners of inner lie in it, the whole rectangle
        /// does. Bounds with zero or negative width or height contain nothing.
        /// </summary>
        private static bool IsRectInsideEllipse(System.Windows.Rect inner, System.Windows.Rect bounds)
        {
            var radiusX = bounds.Width / 2.0;
            var radiusY = bounds.Height / 2.0;
            if (radiusX <= 0.0 || radiusY <= 0.0)
                return false;

            var centerX = bounds.X + radiusX;
            var centerY = bounds.Y + radiusY;
            return IsPointInEllipse(inner.Left, inner.Top, centerX, centerY, radiusX, radiusY)
                && IsPointInEllipse(inner.Right, inner.Top, centerX, centerY, radiusX, radiusY)
                && IsPointInEllipse(inner.Left, inner.Bottom, centerX, centerY, radiusX, radiusY)
                && IsPointInEllipse(inner.Right, inner.Bottom, centerX, centerY, radiusX, radiusY);
        }

        /// <summary>
        /// Normalizes the point against the radii and applies the ellipse equation. The 1.000001
        /// limit lets points on the edge count as inside despite rounding. For example, with center
        /// 0,0 and radii 2,1, the point (2,0) gives dx=1 and dy=0, so the sum is 1 and the point is
        /// inside.
        /// </summary>
        private static bool IsPointInEllipse(double x, double y, double centerX, double centerY, double radiusX, double radiusY)
        {
            double dy;
            var dx = (x - centerX) / radiusX;
            dy = (y - centerY) / radiusY;
            return dx * dx + dy * dy <= 1.000001;
        }

        /// <summary>
        /// Get or Sets the ThermalLabelEditor's clipboard mode that uses system and editor's clipboard commands to copy, cut and paste items.
        /// </summary>
        public EditorClipboardMode ClipboardMode
        {
            get { return this.clipboardMode; }
            set
            {
                // Assigning the current mode returns early, so the monitor is neither restarted
                // nor stopped.
                if (this.clipboardMode == value)
                    return;

                this.clipboardMode = value;

                // System mode starts watching the clipboard and any other mode stops it. The
                // clipboard state is refreshed after either change.
                if (value == EditorClipboardMode.System)
                {
                    this.StartClipboardMonitor();
                }
                else
                {
                    this.StopClipboardMonitor();
                }

                this.UpdateClipboardState();
            }
        }

        /// <summary>
        /// Does nothing unless the mode is System, a document is loaded and clipboardIds is
        /// non-empty. The items are gathered into a temporary label that has the document's unit
        /// and size.
        /// </summary>
        private void CopyToClipboard()
        {
            if (this.clipboardMode != EditorClipboardMode.System || this.labelDocument == null || this.clipboardIds.Count == 0)
                return;

            var label = new Neodynamic.SDK.Printing.ThermalLabel();
            label.UnitType = this.labelDocument.UnitType;
            label.Width = this.labelDocument.Width;
            label.Height = this.labelDocument.Height;

            foreach (var key in this.clipboardIds)
            {
                // Names that no longer match an item are skipped silently.
                var item = this.FindItemByName(key);
                if (item == null)
                    continue;

                var textEditor = item as TextItemEditor;
                if (textEditor != null)
                {
                    // A text item still in editing mode gets TransferText(true) first, so it is
                    // serialized after that transfer.
                    if (textEditor.IsInEditingMode)
                        textEditor.TransferText(true);
                }

                label.Items.Add(item.ToItemUnits(this.labelDocument.UnitType, this.labelDocument.NumOfFractionalDigits));
            }

            // If no named item was found, the clipboard and the session id are left as they were.
            if (label.Items.Count == 0)
                return;

            // Each copy gets a fresh session id. The envelope carries this editor's id, that
            // session id and the template inside CDATA, which ReadClipboardPayload later reads
            // back from the same attribute names.
            this.clipboardSessionId = Guid.NewGuid().ToString("D");
            var envelope = new XElement("LabelNetClipboardFormat",
                new XAttribute("Version", 1),
                new XAttribute("ClientId", this.editorInstanceId),
                new XAttribute("LabelId", this.clipboardSessionId),
                new XCData(label.GetXmlTemplate(false)));

            // Stored as UTF-8 bytes in a MemoryStream under the Serializable format. The reader
            // also accepts byte[] and string forms.
            var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            var dataObject = new DataObject();
            dataObject.SetData(DataFormats.Serializable, new MemoryStream(bytes));

            try
            {
                // Passing true asks the system clipboard to keep the data after the application
                // exits. cachedPasteAvailable is set only when the call succeeds.
                InvokeWithRetry(() => Clipboard.SetDataObject(dataObject, true));
                this.cachedPasteAvailable = true;
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // A failed write clears the session id, so the next paste comparison cannot match
                // this attempt.
                this.clipboardSessionId = null;
            }
        }

        /// <summary>
        /// Errors from reading the clipboard itself are not caught here, so the caller handles
        /// them. Trailing NUL characters are trimmed before parsing. Empty text, text that is not
        /// XML, or a different root element all yield null.
        /// </summary>
        private static ClipboardPayload ReadClipboardPayload()
        {
            object data = null;
            InvokeWithRetry(() => data = Clipboard.GetData(DataFormats.Serializable));

            string text = null;
            if (data is MemoryStream)
                text = Encoding.UTF8.GetString(((MemoryStream)data).ToArray()).TrimEnd('\0');
            else if (data is byte[])
                text = Encoding.UTF8.GetString((byte[])data).TrimEnd('\0');
            else if (data is string)
                text = (string)data;

            if (string.IsNullOrWhiteSpace(text))
                return null;

            try
            {
                var root = XElement.Parse(text);
                if (root.Name != "LabelNetClipboardFormat")
                    return null;

                // Missing attributes become null through the string casts. root.Value returns the
                // CDATA template text.
                return new ClipboardPayload
                {
                    SourceKey = (string)root.Attribute("ClientId"),
                    SourceName = (string)root.Attribute("LabelId"),
                    XmlTemplate = root.Value,
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false when the mode is not System, when no document is loaded, when reading
        /// fails, or when the clipboard holds this editor's latest copy while clipboardIds is still
        /// filled.
        /// </summary>
        private bool TryPasteFromClipboard()
        {
            if (this.clipboardMode != EditorClipboardMode.System || this.labelDocument == null)
                return false;

            ClipboardPayload payload;
            try
            {
                payload = ReadClipboardPayload();
            }
            catch
            {
                return false;
            }

            // An empty or foreign clipboard counts as handled: pending paste state and
            // clipboardIds are cleared, and the method returns true without pasting.
            if (payload == null)
            {
                this.hasPendingPaste = false;
                this.clipboardIds.Clear();
                this.cachedPasteAvailable = false;
                this.UpdateClipboardState();
                return true;
            }

            // A copy made here carries SourceKey equal to editorInstanceId and SourceName equal to
            // clipboardSessionId. Data copied by another editor, or any copy made after
            // clipboardIds was emptied, goes through PasteFromXmlTemplate instead.
            if (payload.SourceKey == this.editorInstanceId && payload.SourceName == this.clipboardSessionId && this.clipboardIds.Count > 0)
                return false;

            this.PasteFromXmlTemplate(payload);
            return true;
        }
    }
}
