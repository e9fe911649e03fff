using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using WpfMedia = System.Windows.Media;
using SWC = System.Windows.Controls;

using SD = System.Diagnostics;
using System.Threading;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// Represents the WPF control for the ThermalLabelEditor control which lets end-users to graphically design thermal labels with barcodes inside your WPF applications.
    /// </summary>
    public partial class ThermalLabelEditor : Grid
    {
        /// <summary>
        /// Occurs when the label document is loaded.
        /// </summary>
        public event EventHandler LabelLoaded
        {
            add
            {
                // Subscribing swaps the handler field with a compare-and-exchange loop. When
                // another thread changes the field between the read and the swap, the loop retries
                // with the newer value, so no subscription is lost.
                EventHandler current = zoomChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    // CompareExchange returns the value it found. The loop ends only when that
                    // value equals the one the combine was built from.
                    current = Interlocked.CompareExchange(ref zoomChangedHandler, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                // Unsubscribing uses the same retry loop as add. Removing a handler that was never
                // added leaves the delegate unchanged.
                EventHandler current = zoomChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref zoomChangedHandler, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Use this method to notify consumers that the label document has been loaded.
        /// </summary>
        /// <param name="e">A EventArgs object that contains the event data.</param>
        protected virtual void OnLabelLoaded(EventArgs e)
        {
            //Occurs when the label document is loaded.
            if (zoomChangedHandler != null)
            {
                // Handlers run synchronously on the caller's thread, with this control as the
                // sender.
                zoomChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Gets or sets the tool action of the editor.
        /// </summary>
        [DefaultValue(EditorTool.Pointer), Description("Gets or sets the current active tool of the editor. Default is the Pointer tool used for selection action mainly.")]
        [Category("Editor UI")]
        public EditorTool ActiveTool
        {
            // The tool is backed by a dependency property, so bindings and change callbacks see
            // every assignment.
            get { return (EditorTool)GetValue(ActiveToolProperty); }
            set { SetValue(ActiveToolProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item associated with the active tool of the editor.
        /// </summary>
        public Neodynamic.SDK.Printing.Item ActiveToolItem
        {
            // This is the item tied to the active tool, kept alongside ActiveTool in its own
            // dependency property.
            get { return (Neodynamic.SDK.Printing.Item)GetValue(ActiveToolItemProperty); }
            set { SetValue(ActiveToolItemProperty, value); }
        }


        /// <summary>
        /// Gets or sets the background color for every ruler of the editor.
        /// </summary>
        [Description("Gets or sets the background brush for the editor's rulers. Default is SystemColors.ControlBrush"), Category("Editor UI")]
        public WpfMedia.Brush RulerBackground
        {
            get { return (WpfMedia.Brush)GetValue(RulerBackgroundProperty); }
            set { SetValue(RulerBackgroundProperty, value); }
        }

        /// <summary>
        /// The color of the lines which compose the ruler gauges of the editor.
        /// </summary>
        [Description("Gets or sets the color for the lines which compose the editor's rulers."), Category("Editor UI")]
        public WpfMedia.Color RulerLinesColor
        {
            get { return (WpfMedia.Color)GetValue(RulerLinesColorProperty); }
            set { SetValue(RulerLinesColorProperty, value); }
        }

        /// <summary>
        /// The foreground color for the number tags of the rulers of the editor.
        /// </summary>
        [Description("Gets or sets the foreground color for the number tags of the editor's rulers."), Category("Editor UI")]
        public WpfMedia.Color RulerForeColor
        {
            get { return (WpfMedia.Color)GetValue(RulerForeColorProperty); }
            set { SetValue(RulerForeColorProperty, value); }
        }

        /// <summary>
        /// The background color for the selection over the rulers of the editor.
        /// </summary>
        [Description("Gets or sets the background color for the selection zone of the editor's rulers."), Category("Editor UI")]
        public WpfMedia.Color RulerSelectionColor
        {
            get { return (WpfMedia.Color)GetValue(RulerSelectionColorProperty); }
            set { SetValue(RulerSelectionColorProperty, value); }
        }

        /// <summary>
        /// The background color of the label document on the editor's surface.
        /// </summary>
        [Description("Gets or sets the background brush for the label document on the editor's surface. Default is White."), Category("Editor UI")]
        public WpfMedia.Brush LabelDocumentFrameBackground
        {
            get { return (WpfMedia.Brush)GetValue(LabelDocumentFrameBackgroundProperty); }
            set { SetValue(LabelDocumentFrameBackgroundProperty, value); }
        }


        /// <summary>
        /// The border color of the label document on the editor's surface.
        /// </summary>
        [Description("Gets or sets the border color for the label document frame on the editor's surface. Default is White."), Category("Editor UI")]
        public WpfMedia.Color LabelDocumentFrameBorderColor
        {
            get { return (WpfMedia.Color)GetValue(LabelDocumentFrameBorderColorProperty); }
            set { SetValue(LabelDocumentFrameBorderColorProperty, value); }
        }


        /// <summary>
        /// The border thickness of the label document on the editor's surface.
        /// </summary>
        [DefaultValue(0.5), Description("Gets or sets the thickness of the label document frame's border on the editor's surface. Default is 0.5."), Category("Editor UI")]
        public double LabelDocumentFrameBorderThickness
        {
            // The frame border thickness defaults to 0.5.
            get { return (double)GetValue(LabelDocumentFrameBorderThicknessProperty); }
            set { SetValue(LabelDocumentFrameBorderThicknessProperty, value); }
        }


        /// <summary>
        /// The radii of the label document's corners on the editor's surface.
        /// </summary>
        [DefaultValue(10d), Description("Gets or sets the radii of the corners of the label document frame. Default value is 10."), Category("Editor UI")]
        public double LabelDocumentFrameCornerRadius
        {
            // The corner radius applies to all corners of the label frame. The default is 10.
            get { return (double)GetValue(LabelDocumentFrameCornerRadiusProperty); }
            set { SetValue(LabelDocumentFrameCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background color of the tray used for drawing trash/discarded items on the editor's surface.
        /// </summary>
        [Description("Gets or sets the background color of the Component Tray. Default is WhiteSmoke."), Category("Editor UI")]
        public WpfMedia.Color TrayBackColor
        {
            get { return (WpfMedia.Color)GetValue(TrayBackColorProperty); }
            set { SetValue(TrayBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border color of the tray used for drawing trash/discarded items on the editor's surface.
        /// </summary>
        [Description("Gets or sets the border color of the Component Tray. Default is Silver."), Category("Editor UI")]
        public WpfMedia.Color TrayBorderColor
        {
            get { return (WpfMedia.Color)GetValue(TrayBorderColorProperty); }
            set { SetValue(TrayBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size (width and heigth) of the icons on the tray used for drawing trash/discarded items on the editor's surface.
        /// </summary>
        [DefaultValue(32d), Description("Gets or sets the width/height (in DIU) of each icon inside the Component Tray. Default is 32."), Category("Editor UI")]
        public double TrayIconSize
        {
            // The tray icon size is in device-independent units. The default of 32 covers both
            // width and height.
            get { return (double)GetValue(TrayIconSizeProperty); }
            set { SetValue(TrayIconSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical gap between the label canvas and the tray on the editor's surface.
        /// </summary>
        [DefaultValue(12d), Description("Gets or sets the vertical gap (in DIU) between the label canvas and the Component Tray. Default is 12."), Category("Editor UI")]
        public double TrayFrameGap
        {
            // The gap between the label canvas and the tray is in device-independent units.
            get { return (double)GetValue(TrayFrameGapProperty); }
            set { SetValue(TrayFrameGapProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image file name to show on the editor's surface for ImageItem which the files cannot be found.
        /// </summary>
        [DefaultValue(""), Description("Gets or sets the image file name to display on the editor's surface when the source of an ImageItem cannot be found."), Category("Editor UI")]
        public string NoImageFileName
        {
            // An empty value is the default.
            get { return (string)GetValue(NoImageFileNameProperty); }
            set { SetValue(NoImageFileNameProperty, value); }
        }

        /// <summary>
        /// The background color of the adorner's handlers on the editor's surface.
        /// </summary>
        [Description("Gets or sets the background color for the adorner's handlers. Default is Green."), Category("Editor UI")]
        public WpfMedia.Color AdornerHandlerBackColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerHandlerBackColorProperty); }
            set { SetValue(AdornerHandlerBackColorProperty, value); }
        }

        /// <summary>
        /// The background color of the adorner's handlers when the mouse pointer is over them.
        /// </summary>
        [Description("Gets or sets the background color for the adorner's handlers when the mouse pointer is over them. Default is Red."), Category("Editor UI")]
        public WpfMedia.Color AdornerHandlerHoverBackColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerHandlerHoverBackColorProperty); }
            set { SetValue(AdornerHandlerHoverBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color used for painting the duplex flip icon.
        /// </summary>
        [Description("Gets or sets the color used to paint the duplex flip icon. Default is Gray."), Category("Editor UI")]
        public WpfMedia.Color DuplexFlipColor
        {
            get { return (WpfMedia.Color)GetValue(DuplexFlipColorProperty); }
            set { SetValue(DuplexFlipColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color used for painting the duplex flip icon when the mouse pointer is over it.
        /// </summary>
        [Description("Gets or sets the color used to paint the duplex flip icon when the mouse pointer is over it. Default is DodgerBlue."), Category("Editor UI")]
        public WpfMedia.Color DuplexFlipHoverColor
        {
            get { return (WpfMedia.Color)GetValue(DuplexFlipHoverColorProperty); }
            set { SetValue(DuplexFlipHoverColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color used for painting the "Front Side"/"Back Side" legend text of the duplex flip.
        /// </summary>
        [Description("Gets or sets the color used to paint the \"Front Side\"/\"Back Side\" legend text. Default is Gray."), Category("Editor UI")]
        public WpfMedia.Color DuplexLegendsForeColor
        {
            get { return (WpfMedia.Color)GetValue(DuplexLegendsForeColorProperty); }
            set { SetValue(DuplexLegendsForeColorProperty, value); }
        }

        /// <summary>
        /// The border color of the adorner's handlers on the editor's surface.
        /// </summary>
        [Description("Gets or sets the border color for the adorner's handlers. Default is Black."), Category("Editor UI")]
        public WpfMedia.Color AdornerHandlerBorderColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerHandlerBorderColorProperty); }
            set { SetValue(AdornerHandlerBorderColorProperty, value); }
        }

        /// <summary>
        /// The border color of the adorner's frame on the editor's surface.
        /// </summary>
        [Description("Gets or sets the border color for the adorner's frame. Default is Black."), Category("Editor UI")]
        public WpfMedia.Color AdornerFrameBorderColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerFrameBorderColorProperty); }
            set { SetValue(AdornerFrameBorderColorProperty, value); }
        }

        /// <summary>
        /// The border color of the selection's adorner's frame on the editor's surface.
        /// </summary>
        [Description("Gets or sets the border color for the selection adorner's frame."), Category("Editor UI")]
        public WpfMedia.Color AdornerSelectionBorderColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerSelectionBorderColorProperty); }
            set { SetValue(AdornerSelectionBorderColorProperty, value); }
        }

        /// <summary>
        /// The background color of the selection's adorner's frame on the editor's surface.
        /// </summary>
        [Description("Gets or sets the background color for the selection adorner's frame."), Category("Editor UI")]
        public WpfMedia.Color AdornerSelectionBackColor
        {
            get { return (WpfMedia.Color)GetValue(AdornerSelectionBackColorProperty); }
            set { SetValue(AdornerSelectionBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom level of the editor.
        /// </summary>
        [DefaultValue(100), Description("Gets or sets the zoom percentage level of the editor's content. The valid range for zoom is 0% - 1000% (0% means zoom to the whole document). Default is 100 which means normal size."), Category("Appearance")]
        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            // Values of zero or below mean fit the whole document. The fit is a percentage, so the
            // clamps below still apply to it.
            set
            {
                if (value <= 0)
                {
                    //to zoom to page
                    if (this.scrollViewer.ActualWidth == 0 || this.designCanvas.ActualWidth == 0 ||
                        this.scrollViewer.ActualHeight == 0 || this.designCanvas.ActualHeight == 0)
                    {
                        //labeldocument has not been loaded yet...
                        //try it again later when document has been loaded...
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(ResetZoom));
                        // Nothing is stored on this pass. ResetZoom is queued at Loaded priority,
                        // when the viewer and canvas have real sizes, and this setter returns
                        // without calling SetValue.
                        return;
                    }

                    //calculate zoom to page...
                    double zx = (this.scrollViewer.ActualWidth / (this.designCanvas.ActualWidth + horizontalPadding.GetRulerSize()));
                    // The height fit adds the top padding and the extra height to the canvas
                    // height, so the tray area below the label stays visible when fitting.
                    double zy = (this.scrollViewer.ActualHeight / (this.designCanvas.ActualHeight + labelTopPadding + extraHeight + horizontalPadding.GetRulerSize()));
                    // The smaller of the two ratios is used so both width and height fit. For
                    // example, a 400 wide viewer over a 700 wide canvas plus padding of 100 gives
                    // 0.5, and with a height ratio of 0.8 the zoom becomes 50.
                    value = Math.Min(zx, zy) * 100;
                }

                // Caps zoom at 1000 percent, whether it was passed in or computed by the fit.
                if (value > 1000) value = 1000;
                // A fit ratio can still come out as zero, for example when the padding is much
                // larger than the viewer. Zero is raised to 1 percent so the surface never scales
                // to nothing.
                if (value <= 0) value = 1;
                SetValue(ZoomProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the angle snap used for items' rotation.
        /// </summary>
        [DefaultValue(5), Description("Gets or sets the angle snap used for items' rotation."), Category("Editor UI")]
        public int AngleSnap
        {
            get { return (int)GetValue(AngleSnapProperty); }
            set
            {
                // Negative snaps become 1, but zero passes through unchanged. Values above 360 are
                // capped at 360, one full turn.
                if (value < 0)
                    value = 1;
                if (value > 360)
                    value = 360;

                // AngleSnap is stored in degrees within the range 0 to 360.
                SetValue(AngleSnapProperty, value);
            }
        }


        //coerces negative, NaN or infinite dpi values to zero
        private static object CoerceDpiValue(DependencyObject d, object value)
        {
            // The coerce callback runs for every value assigned, so this cast assumes the property
            // is registered as a double.
            double processingDpi = (double)value;

            // NaN, infinite and negative values all collapse to 0, which the property treats as
            // Auto. Rendering code therefore never sees a DPI it cannot use.
            if (double.IsNaN(processingDpi) || double.IsInfinity(processingDpi) || processingDpi < 0)
            {
                return 0.0;
            }

            // A valid value is returned as the same boxed object, unchanged.
            return value;
        }

        /// <summary>
        /// Gets or sets the dpi used for processing and rendering the ImageItem objects.
        /// </summary>
        [DefaultValue(0.0), Description("Gets or sets the DPI value which will be used for processing the ImageItem objects on the editor's surface. 0 (Auto) resolves it automatically based on the zoom, the monitor scale factor and the resolution of each source image. Default is 0 (Auto)."), Category("Editor UI")]
        public double ImageProcessingDpi
        {
            // 0 means Auto, where the DPI is resolved from the zoom, the monitor scale factor and
            // the source image resolution. The coerce step keeps this value at 0 or above.
            get { return (double)GetValue(ImageProcessingDpiProperty); }
            set { SetValue(ImageProcessingDpiProperty, value); }
        }

        //coerces negative, NaN or infinite monochrome dpi values to zero
        private static object CoerceMonochromeDpiValue(DependencyObject d, object value)
        {
            double processingDpi = (double)value;

            // Uses the same rules as the color DPI: any invalid input becomes 0, meaning Auto.
            if (double.IsNaN(processingDpi) || double.IsInfinity(processingDpi) || processingDpi < 0)
            {
                return 0.0;
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the dpi used for processing and rendering the ImageItem objects with ConvertToMonochrome enabled.
        /// </summary>
        [DefaultValue(0.0), Description("Gets or sets the DPI value which will be used for processing the ImageItem objects with ConvertToMonochrome enabled when ImageProcessingDpi is 0 (Auto). It should match the target printer resolution so the dithering shown on the editor's surface matches the printed output. Set it to 0 for processing them like color images i.e. based on the zoom. Default is 0 (Auto)."), Category("Editor UI")]
        public double ImageProcessingMonochromeDpi
        {
            // This is read only when ImageProcessingDpi is 0. A nonzero ImageProcessingDpi takes
            // over for monochrome images as well.
            get { return (double)GetValue(ImageProcessingMonochromeDpiProperty); }
            set { SetValue(ImageProcessingMonochromeDpiProperty, value); }
        }



        /// <summary>
        /// Gets or sets whether TextItem can enter in edit mode.
        /// </summary>
        [DefaultValue(true), Description("Gets or sets whether TextItem objects can enter in Edit Mode. Default is true."), Category("Editor UI")]
        public bool TextItemEditModeEnabled
        {
            get { return (bool)GetValue(TextItemEditModeEnabledProperty); }
            set { SetValue(TextItemEditModeEnabledProperty, value); }
        }


        /// <summary>
        /// Gets or sets the image file name to show on the editor's surface for RFID Tag items.
        /// </summary>
        [DefaultValue(""), Description("Gets or sets the image file name to display on the editor's surface for a RFIDTagItem."), Category("Editor UI")]
        public string RFIDTagImageFileName
        {
            get { return (string)GetValue(RFIDTagImageFileNameProperty); }
            set { SetValue(RFIDTagImageFileNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image file name which is displayed (in the component tray) for a LiteralItem on the editor's surface.
        /// </summary>
        [DefaultValue(""), Description("Gets or sets the image file name to display on the editor's surface (inside the Component Tray) for a LiteralItem, instead of its plain text."), Category("Editor UI")]
        public string LiteralImageFileName
        {
            get { return (string)GetValue(LiteralImageFileNameProperty); }
            set { SetValue(LiteralImageFileNameProperty, value); }
        }


        /// <summary>
        /// Gets or sets vector icon data for RFIDTagItem icon (inside the drawing tray on the editor's surface).
        /// </summary>
        [DefaultValue(""), Description("Gets or sets vector icon data (WPF Path Mini-Language) for a RFIDTagItem's icon inside the Component Tray. Takes precedence over RFIDTagImageFileName when specified."), Category("Editor UI")]
        public string RFIDTagVectorIconData
        {
            // When this is non-empty, it is drawn as a WPF Path in place of RFIDTagImageFileName.
            get { return (string)GetValue(RFIDTagVectorIconDataProperty); }
            set { SetValue(RFIDTagVectorIconDataProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fill color used for the vector icon data of RFIDTagItem item.
        /// </summary>
        [Description("Gets or sets the fill color used for RFIDTagVectorIconData. Default is Black."), Category("Editor UI")]
        public WpfMedia.Color RFIDTagVectorIconColor
        {
            get { return (WpfMedia.Color)GetValue(RFIDTagVectorIconColorProperty); }
            set { SetValue(RFIDTagVectorIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets vector icon data for LiteralItem icon (inside the drawing tray on the editor's surface).
        /// </summary>
        [DefaultValue(""), Description("Gets or sets vector icon data (WPF Path Mini-Language) for a LiteralItem's icon inside the Component Tray. Takes precedence over LiteralImageFileName when specified."), Category("Editor UI")]
        public string LiteralVectorIconData
        {
            // When this is non-empty, it is drawn as a WPF Path in place of LiteralImageFileName
            // and the literal's plain text.
            get { return (string)GetValue(LiteralVectorIconDataProperty); }
            set { SetValue(LiteralVectorIconDataProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fill color used for the vector icon data of LiteralItem item.
        /// </summary>
        [Description("Gets or sets the fill color used for LiteralVectorIconData. Default is Black."), Category("Editor UI")]
        public WpfMedia.Color LiteralVectorIconColor
        {
            get { return (WpfMedia.Color)GetValue(LiteralVectorIconColorProperty); }
            set { SetValue(LiteralVectorIconColorProperty, value); }
        }


        /// <summary>
        /// The grid size is in the document's current unit, not in device-independent pixels. Zero
        /// is the default.
        /// </summary>
        [DefaultValue(0.0), Description("Gets or sets the size of the grid in current unit. Default is zero."), Category("Editor UI")]
        public double GridSize
        {
            get { return (double)GetValue(GridSizeProperty); }
            set { SetValue(GridSizeProperty, value); }
        }

        [DefaultValue(false), Description("Gets or sets whether grid is displayed. Default is false."), Category("Editor UI")]
        public bool ShowGrid
        {
            get { return (bool)GetValue(ShowGridProperty); }
            set { SetValue(ShowGridProperty, value); }
        }

        [DefaultValue(true), Description("Gets or sets whether ruler is displayed. Default is true."), Category("Editor UI")]
        public bool ShowRuler
        {
            get { return (bool)GetValue(ShowRulerProperty); }
            set { SetValue(ShowRulerProperty, value); }
        }

        /// <summary>
        /// Snapping to the grid uses GridSize for its divisions.
        /// </summary>
        [DefaultValue(false), Description("Gets or sets whether items will be placed and sized according to the divisions of the grid. Default is false."), Category("Editor UI")]
        public bool SnapToGrid
        {
            get { return (bool)GetValue(SnapToGridProperty); }
            set { SetValue(SnapToGridProperty, value); }
        }

        [DefaultValue(false), Description("Gets or sets whether the current selected items will be placed according to the edges of nearby items. Default is false."), Category("Editor UI")]
        public bool SnapToItems
        {
            get { return (bool)GetValue(SnapToItemsProperty); }
            set { SetValue(SnapToItemsProperty, value); }
        }

        /// <summary>
        /// The arrow key step is in the current unit. The default of 0.01 is described as inches.
        /// </summary>
        [DefaultValue(0.01), Description("Gets or sets the short step size in current unit when any of the arrow keys are pressed. Default is 0.01 inch."), Category("Editor UI")]
        public double ArrowKeysShortStep
        {
            get { return (double)GetValue(ArrowKeysShortStepProperty); }
            set { SetValue(ArrowKeysShortStepProperty, value); }
        }
    }
}
