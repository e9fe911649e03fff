/*
 * Keeps the editor's display and behaviour settings in dependency properties behind plain CLR
 * wrappers, checks whether any inactive element on the design canvas lies outside its label area,
 * and reacts to setting changes through one static callback. The callback casts the sender to the
 * editor, picks a branch by the changed property's name, and pushes the new value to the rulers,
 * the canvas backdrop, the selection tracker or the canvas children. Several branches walk every
 * canvas child, act only on one element type, and then queue a tray refresh. The wrappers keep no
 * fields of their own, so each name string in the callback must match its property's name for that
 * branch to run.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using System.Windows.Shapes;
using System.Windows;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// ThermalLabelEditor form allows to graphically create ThermalLabel templates to be used for printing barcode thermal labels  
    /// </summary>
    public partial class ThermalLabelEditor : Grid
    {
        #region Properties
        /// <summary>
        /// Gets or sets the large step size in current unit when any of the arrow keys and the control key are pressed. Default is 0.1 inch.
        /// </summary>
        [DefaultValue(0.1d), Category("Editor UI"), Description("Gets or sets the large step size in current unit when any of the arrow keys and the control key are pressed. Default is 0.1 inch.")]
        public double ArrowKeysLargeStep
        {
            get
            {
                // Reads the effective value from the dependency property store, where local
                // values, bindings, styles and default metadata all resolve. The cast to double
                // assumes that the property stores a double.
                return (double)GetValue(ArrowKeysLargeStepProperty);
            }

            set
            {
                // Writes through SetValue rather than a field, so the change goes through the
                // dependency property system. In OnEditorPropertyChanged a value of zero or less
                // for this property throws ArgumentException to the caller.
                SetValue(ArrowKeysLargeStepProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the text legends of adorners are visible or not. Default is true.
        /// </summary>
        [DefaultValue(true), Category("Editor UI"), Description("Gets or sets whether the text legends of adorners are visible or not. Default is true.")]
        public bool AdornerLegendsVisible
        {
            get
            {
                // When this value changes, the callback copies it into the selection tracker's
                // isBorderVisible flag and reapplies borders to the tracker's elements.
                return (bool)GetValue(AdornerLegendsVisibleProperty);
            }

            set
            {
                SetValue(AdornerLegendsVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family of the size legends (width/height) of adorners. Default is Courier New.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the font family of the size legends (width/height) of adorners. Default is Courier New.")]
        public FontFamily AdornerLegendsFontFamily
        {
            get
            {
                return (FontFamily)GetValue(AdornerLegendsFontFamilyProperty);
            }

            set
            {
                // A change to the family, size or colour of the legends makes the callback copy
                // all three values into the selection tracker at once, so they always reach the
                // tracker together.
                SetValue(AdornerLegendsFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font size of the size legends (width/height) of adorners. Must be greater than zero. Default is 11.
        /// </summary>
        [DefaultValue(11d), Category("Editor UI"), Description("Gets or sets the font size of the size legends (width/height) of adorners. Must be greater than zero. Default is 11.")]
        public double AdornerLegendsFontSize
        {
            get
            {
                return (double)GetValue(AdornerLegendsFontSizeProperty);
            }

            set
            {
                // The callback passes this size to the selection tracker unchanged, and this file
                // never checks the "greater than zero" rule stated in the summary.
                SetValue(AdornerLegendsFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of the size legends (width/height) of adorners. Default is Black.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the color of the size legends (width/height) of adorners. Default is Black.")]
        public Color AdornerLegendsForeColor
        {
            get
            {
                return (Color)GetValue(AdornerLegendsForeColorProperty);
            }

            set
            {
                // Read together with the legend font family and size whenever any one of the three
                // changes.
                SetValue(AdornerLegendsForeColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the `out of label` adorner are visible or not. Default is true.
        /// </summary>
        [DefaultValue(true), Category("Editor UI"), Description("Gets or sets whether the `out of label` adorner are visible or not. Default is true.")]
        public bool AdornerOutOfLabelVisible
        {
            get
            {
                return (bool)GetValue(AdornerOutOfLabelVisibleProperty);
            }

            set
            {
                // A change calls UpdateAdorners on the editor. The outlines themselves decide how
                // to use the flag.
                SetValue(AdornerOutOfLabelVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color for the `out of label` adorner's frame. Default is Red.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the color for the `out of label` adorner's frame. Default is Red.")]
        public Color AdornerOutOfLabelColor
        {
            get
            {
                return (Color)GetValue(AdornerOutOfLabelColorProperty);
            }

            set
            {
                // Like the visibility flag, a change here only calls UpdateAdorners, and the new
                // colour is picked up when the outlines are refreshed.
                SetValue(AdornerOutOfLabelColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background color of the Item tooltip. Default is #F5F5F5.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the background color of the Item tooltip. Default is #F5F5F5.")]
        public Color ItemToolTipBackColor
        {
            get
            {
                return (Color)GetValue(ItemToolTipBackColorProperty);
            }

            set
            {
                // A change is applied to every canvas child through SetBackgroundColor, not only
                // to one element type.
                SetValue(ItemToolTipBackColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border color of the Item tooltip. Default is #808080.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the border color of the Item tooltip. Default is #808080.")]
        public Color ItemToolTipBorderColor
        {
            get
            {
                return (Color)GetValue(ItemToolTipBorderColorProperty);
            }

            set
            {
                // A change is pushed to every canvas child through SetBorderColor.
                SetValue(ItemToolTipBorderColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the Item tooltip. Default is Black.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the foreground color of the Item tooltip. Default is Black.")]
        public Color ItemToolTipForeColor
        {
            get
            {
                return (Color)GetValue(ItemToolTipForeColorProperty);
            }

            set
            {
                // A change is pushed to every canvas child through SetForegroundColor.
                SetValue(ItemToolTipForeColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the Item index tooltip. Default is OrangeRed.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the foreground color of the Item index tooltip. Default is OrangeRed.")]
        public Color ItemIndexToolTipForeColor
        {
            get
            {
                return (Color)GetValue(ItemIndexToolTipForeColorProperty);
            }

            set
            {
                // A change is pushed to every canvas child through SetAccentColor. It is a
                // separate setting from ItemToolTipForeColor.
                SetValue(ItemIndexToolTipForeColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the snap to items guideline color.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the snap to items guideline color.")]
        public Color GuidelineColor
        {
            get
            {
                return (Color)GetValue(GuidelineColorProperty);
            }

            set
            {
                // A change goes straight to the design canvas through SetLineColor.
                SetValue(GuidelineColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the grid color.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the grid color.")]
        public Color GridColor
        {
            get
            {
                return (Color)GetValue(GridColorProperty);
            }

            set
            {
                // A change goes straight to the design canvas through SetGridColor.
                SetValue(GridColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the grid type.
        /// </summary>
        [DefaultValue(GridType.Lines), Category("Editor UI"), Description("Gets or sets the grid type.")]
        public GridType GridType
        {
            get
            {
                return (GridType)GetValue(GridTypeProperty);
            }

            set
            {
                // A change hands the enum value to the design canvas through SetGridStyle.
                SetValue(GridTypeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity factor applied to all the reference icons used by the editor. A value of 0.0 makes the icons completely transparent, while a value of 1.0 makes the icons completely opaque. Default is 1.0.
        /// </summary>
        [DefaultValue(1.0d), Category("Editor UI"), Description("Gets or sets the opacity factor applied to all the reference icons used by the editor. A value of 0.0 makes the icons completely transparent, while a value of 1.0 makes the icons completely opaque. Default is 1.0.")]
        public double RefIconsOpacity
        {
            get
            {
                return (double)GetValue(RefIconsOpacityProperty);
            }

            set
            {
                // A change calls LayoutMarkers on every canvas child, passing this factor.
                SetValue(RefIconsOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color for the RepeaterItem adorner's frame. Default is DeepSkyBlue.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the color for the RepeaterItem adorner's frame. Default is DeepSkyBlue.")]
        public Color RepeaterItemColor
        {
            get
            {
                return (Color)GetValue(RepeaterItemColorProperty);
            }

            set
            {
                // A change restrokes only the canvas children that are RepeaterCountFrame
                // elements.
                SetValue(RepeaterItemColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the internal clipboard actions are recorded. Default is false.
        /// </summary>
        [DefaultValue(false), Category("Editor UI"), Description("Gets or sets whether the internal clipboard actions are recorded. Default is false.")]
        public bool DisableClipboard
        {
            get
            {
                return (bool)GetValue(DisableClipboardProperty);
            }

            set
            {
                // The change callback assigns the new value back to this same property.
                SetValue(DisableClipboardProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether to allow partial hit test selection. Default is false.
        /// </summary>
        [DefaultValue(false), Category("Editor UI"), Description("Gets or sets whether to allow partial hit test selection. Default is false.")]
        public bool AllowPartialHitTestSelection
        {
            get
            {
                return (bool)GetValue(AllowPartialHitTestSelectionProperty);
            }

            set
            {
                SetValue(AllowPartialHitTestSelectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the keyboard shortcuts to be disabled. Default is None.
        /// </summary>
        [DefaultValue(false), Category("Editor UI"), Description("Gets or sets the keyboard shortcuts to be disabled. Default is None.")]
        public KeyboardShortcuts DisableShortcuts
        {
            get
            {
                return (KeyboardShortcuts)GetValue(DisableShortcutsProperty);
            }

            set
            {
                SetValue(DisableShortcutsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background color for the label document margin area on the editor's surface. Default is LightBlue.
        /// </summary>
        [Category("Editor UI"), Description("Gets or sets the background color for the label document margin area on the editor's surface. Default is LightBlue.")]
        public Color LabelDocumentMarginColor
        {
            get
            {
                return (Color)GetValue(LabelDocumentMarginColorProperty);
            }

            set
            {
                // A change repaints the margin only when the surface canvas has more than one
                // child and its first child is a Rectangle named "dm".
                SetValue(LabelDocumentMarginColorProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Returns true as soon as one inactive element on the design canvas falls outside its
        /// area, and false if none does or the canvas has no children. Active elements are skipped,
        /// so an element that is currently active never makes this return true.
        /// </summary>
        public bool ValidateOutOfLabelItems()
        {
            // Per-page checking applies only to a duplex design with exactly two pages. With no
            // document, a single-sided design, or any other page count, every element goes through
            // IsItemOutOfLabel instead.
            var borderIsOutOfLabel = this.labelDocument != null && this.labelDocument.IsDuplexDesign && this.labelDocument.Pages.Count == 2;

            // Walks the elements in the order GetChildren returns them and stops at the first one
            // that is out of bounds.
            foreach (LabelElement it in this.designCanvas.GetChildren())
            {
                // Only inactive elements are validated. An active element is passed over whatever
                // its position.
                if (it.IsActive())
                {
                    continue;
                }

                // An element gets the per-page test only when it reports a duplex side. Elements
                // without a side fall through to the general check, even in a duplex design.
                if (borderIsOutOfLabel && it.GetDuplexSide().HasValue)
                {
                    // The integer value of the side is used directly as the page index. For
                    // example, a side whose value is 1 is checked against Pages[1]. The two-page
                    // condition above keeps that index inside the collection.
                    var page = this.labelDocument.Pages[(int)it.GetDuplexSide().Value];
                    var isWithin = this.IsWithinPage(it, page);
                    if (!isWithin)
                    {
                        // Returning here ends the scan without looking at any remaining elements.
                        return true;
                    }
                }
                else if (this.IsItemOutOfLabel(it))
                {
                    // IsItemOutOfLabel supplies the test for elements that were not checked
                    // against a specific page.
                    return true;
                }
            }

            // Reached only when every inactive element passed its check, which includes an empty
            // canvas.
            return false;
        }

        /// <summary>
        /// Change callback shared by the editor's dependency properties. It picks a branch by
        /// matching e.Property.Name in an else-if chain, so only the first branch that matches
        /// runs. Some branches read the new value from the wrapper property rather than from
        /// e.NewValue. Both are the same once the change is stored.
        /// </summary>
        private static void OnEditorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A sender that is not a ThermalLabelEditor makes the cast yield null, and the
            // callback then does nothing.
            var c = d as ThermalLabelEditor;

            if (c != null)
            {
                if (e.Property.Name == "LabelDocument")
                {
                    // A new label document reapplies the zoom, so the surface is rebuilt at the
                    // current scale.
                    c.ApplyZoom();
                }
                else if (e.Property.Name == "EditorTool")
                {
                    // The active tool field is kept in step with the property, so code that reads
                    // the field sees the new tool.
                    c.activeTool = (EditorTool)e.NewValue;
                }
                else if (e.Property.Name == "RulerBackground")
                {
                    // The horizontal ruler and its padding get the same brush, so the strip stays
                    // one colour. The next two branches keep the same pairing for tick and label
                    // colours.
                    c.horizontalRuler.Background = c.RulerBackground;
                    c.horizontalPadding.Background = c.RulerBackground;
                }
                else if (e.Property.Name == "RulerLinesColor")
                {
                    c.horizontalRuler.SetTickColor(c.RulerLinesColor);
                    c.horizontalPadding.SetTickColor(c.RulerLinesColor);
                }
                else if (e.Property.Name == "RulerForeColor")
                {
                    c.horizontalRuler.SetLabelColor(c.RulerForeColor);
                    c.horizontalPadding.SetLabelColor(c.RulerForeColor);
                }
                else if (e.Property.Name == "RulerBorderVisible" || e.Property.Name == "RulerBorderColor" || e.Property.Name == "RulerBorderThickness")
                {
                    // Border visibility, colour and thickness all feed a full preview render
                    // instead of a targeted update.
                    c.RenderLabelPreview();
                }
                else if (e.Property.Name == "RulerSelectionColor")
                {
                    c.horizontalRuler.SetMarkerColor(c.RulerSelectionColor);
                    c.horizontalPadding.SetMarkerColor(c.RulerSelectionColor);
                }
                else if (e.Property.Name == "LabelDocumentFrameBackground")
                {
                    // The backdrop's Fill takes the property's brush directly, without creating a
                    // new brush.
                    c.designCanvas.GetBackdrop().Fill = c.LabelDocumentFrameBackground;
                }
                else if (e.Property.Name == "LabelDocumentMarginColor")
                {
                    // Requires more than one child on the surface canvas, a Rectangle at index 0,
                    // and the name "dm" on that rectangle. If any of these fails, the new colour
                    // is not applied to the surface here.
                    if((c.designCanvas.GetSurfaceCanvas().Children.Count > 1) && (c.designCanvas.GetSurfaceCanvas().Children[0] is Rectangle) && ((Rectangle)c.designCanvas.GetSurfaceCanvas().Children[0]).Name == "dm")
                    {
                        var sb = new SolidColorBrush(c.LabelDocumentMarginColor);
                        
                        // A frozen brush is read-only and needs no change tracking, so WPF can
                        // share it cheaply. CanFreeze is checked because Freeze throws on a brush
                        // that cannot be frozen.
                        if (sb.CanFreeze)
                        {
                            sb.Freeze();
                        }

                        ((Rectangle)c.designCanvas.GetSurfaceCanvas().Children[0]).Fill = sb;
                    }
                    
                }
                else if (e.Property.Name == "LabelDocumentFrameBorderColor")
                {
                    // Builds a new brush for the frame colour and freezes it when possible, in the
                    // same way as the margin branch.
                    var sb = new SolidColorBrush(c.LabelDocumentFrameBorderColor);
                    if (sb.CanFreeze)
                    {
                        sb.Freeze();
                    }
                    c.designCanvas.GetBackdrop().Stroke = sb;
                }
                else if (e.Property.Name == "LabelDocumentFrameBorderThickness")
                {
                    c.designCanvas.GetBackdrop().StrokeThickness = c.LabelDocumentFrameBorderThickness;
                }
                else if (e.Property.Name == "LabelDocumentFrameBorderVisible")
                {
                    // Visibility of the frame border is handled by UpdateFrameCorners, not by
                    // changing the backdrop's stroke.
                    c.UpdateFrameCorners();
                }
                else if (e.Property.Name == "ShowHorizontalRuler" ||
                        e.Property.Name == "ShowVerticalRuler" ||
                        e.Property.Name == "Zoom" ||
                        e.Property.Name == "OverflowMode"
                    )
                {
                    // Rulers, zoom and overflow mode all affect the tray layout, so the branch
                    // only queues a refresh instead of redrawing at once.
                    c.QueueTrayRefresh();
                }
                else if (e.Property.Name == "LiteralImageFileName")
                {
                    // Only ShapeLabelElement children take the new image path. All other elements
                    // are left unchanged before the tray refresh is queued.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ShapeLabelElement)
                        {
                            ((ShapeLabelElement)it).SetImagePath(c.LiteralImageFileName);
                        }
                    }

                    c.QueueTrayRefresh();
                }
                else if (e.Property.Name == "RFIDTagVectorIconColor" || e.Property.Name == "RFIDTagVectorIconData")
                {
                    // Either of the two icon settings reapplies both fill colour and geometry to
                    // every ImageShapeElement, so the pair is never half updated.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ImageShapeElement)
                        {
                            ((ImageShapeElement)it).SetFillColor(c.RFIDTagVectorIconColor);
                            ((ImageShapeElement)it).SetGeometryData(c.RFIDTagVectorIconData);
                        }
                    }

                    c.QueueTrayRefresh();
                }
                else if (e.Property.Name == "LiteralVectorIconColor" || e.Property.Name == "LiteralVectorIconData")
                {
                    // Same paired update as the branch above, applied to ShapeLabelElement
                    // children with the literal icon colour and data.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ShapeLabelElement)
                        {
                            ((ShapeLabelElement)it).SetFillColor(c.LiteralVectorIconColor);
                            ((ShapeLabelElement)it).SetGeometryData(c.LiteralVectorIconData);
                        }
                    }

                    c.QueueTrayRefresh();
                }
                else if (e.Property.Name == "NoImageFileName")
                {
                    // Sets labelText on each ImageItemView child. No refresh is queued in this
                    // branch.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ImageItemView)
                        {
                            ((ImageItemView)it).labelText = c.NoImageFileName;
                        }
                    }
                }
                else if (e.Property.Name == "ImageProcessingDpi" || e.Property.Name == "ImageProcessingMonochromeDpi")
                {
                    // Either DPI setting writes both values into every ImageItemView child before
                    // it is rebuilt.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ImageItemView)
                        {
                            ((ImageItemView)it).scaleFactor = c.ImageProcessingDpi;
                            ((ImageItemView)it).Dpi = c.ImageProcessingMonochromeDpi;
                            // Converts the element back to an item in its current unit, rounded to
                            // the document's NumOfFractionalDigits, and sets that item on the
                            // element again, so it is rebuilt with the new DPI values.
                            // RefreshDetails then updates what the element shows.
                            it.SetItem(it.ToItemUnits(it.GetUnit(), c.LabelDocument.NumOfFractionalDigits));
                            it.RefreshDetails();
                        }
                    }
                }
                else if (e.Property.Name == "TextItemEditModeEnabled")
                {
                    // Any text editing in progress is stopped before the flag is pushed to the
                    // editors, so no editor is left in an edit session once the mode is switched.
                    c.StopOtherTextEditing(string.Empty);

                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is TextItemEditor)
                        {
                            ((TextItemEditor)it).isEditEnabled = c.TextItemEditModeEnabled;
                        }
                    }
                }
                else if (e.Property.Name == "AngleSnap")
                {
                    // Every canvas child receives the AngleSnap value through SetDecimalPlaces.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.SetDecimalPlaces(c.AngleSnap);
                    }
                }
                else if (e.Property.Name == "AdornerHandlerBackColor" ||
                        e.Property.Name == "AdornerHandlerHoverBackColor" ||
                        e.Property.Name == "AdornerHandlerBorderColor" ||
                        e.Property.Name == "AdornerFrameBorderColor" ||
                        e.Property.Name == "AdornerSelectionBorderColor" ||
                        e.Property.Name == "AdornerSelectionBackColor"
                    )
                {
                    // Any one of the six adorner colours copies all six into the selection
                    // tracker, so a single change reapplies the whole set.
                    c.selectionTracker.primaryColor = c.AdornerHandlerBackColor;
                    c.selectionTracker.highlightColor = c.AdornerHandlerHoverBackColor;
                    c.selectionTracker.lockedColor = c.AdornerHandlerBorderColor;
                    c.selectionTracker.outlineColor = c.AdornerFrameBorderColor;
                    // A new frame border brush is made for each change and frozen when possible
                    // before it is used.
                    c.selectionTracker.GetFrame().BorderBrush = new SolidColorBrush(c.AdornerSelectionBorderColor);

                    if (c.selectionTracker.GetFrame().BorderBrush.CanFreeze) { c.selectionTracker.GetFrame().BorderBrush.Freeze(); }

                    c.selectionTracker.GetFrame().Background = new SolidColorBrush(c.AdornerSelectionBackColor);

                    if (c.selectionTracker.GetFrame().Background.CanFreeze) { c.selectionTracker.GetFrame().Background.Freeze(); }

                    // The tracker's elements are recoloured only after every colour field and both
                    // frame brushes have been set.
                    c.selectionTracker.ApplyColorsToElements();
                }
                else if (e.Property.Name == "EditedItem")
                {
                    // The cast with "as" stores null when the new value is not an Item, and stores
                    // null also when the property is cleared.
                    c.itemTemplate = (e.NewValue as Item);
                }
                else if (e.Property.Name == "RFIDTagImageFileName")
                {
                    // Only ImageShapeElement children take the new image path, and no tray refresh
                    // follows.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is ImageShapeElement)
                        {
                            ((ImageShapeElement)it).SetImagePath(c.RFIDTagImageFileName);
                        }
                    }
                }
                else if (e.Property.Name == "RepeaterItemColor")
                {
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        if (it is RepeaterCountFrame)
                        {
                            ((RepeaterCountFrame)it).SetStrokeColor(c.RepeaterItemColor);
                        }
                    }
                }
                else if (e.Property.Name == "AdornerOutOfLabelColor")
                {
                    // The outlines read the colour when they are refreshed.
                    c.UpdateAdorners();
                }
                else if (e.Property.Name == "AdornerOutOfLabelVisible")
                {
                    c.UpdateAdorners();
                }
                else if (e.Property.Name == "RulersVisible")
                {
                    // The ruler and its padding always get the same visibility. Collapsed also
                    // removes them from layout, so the space they used is freed.
                    c.horizontalPadding.Visibility = c.horizontalRuler.Visibility = ((bool)e.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                }
                else if (e.Property.Name == "SnapToGrid")
                {
                    // The callback assigns the changed value back to the wrapper property of the
                    // same name. WPF raises no further change when the stored value is already
                    // equal.
                    c.SnapToGrid = (bool)e.NewValue;
                }
                else if (e.Property.Name == "SnapToItems")
                {
                    c.SnapToItems = (bool)e.NewValue;
                }
                else if (e.Property.Name == "ArrowKeysShortStep")
                {
                    // Zero and negative steps are rejected with ArgumentException, and the
                    // exception reaches whoever set the property.
                    if ((double)e.NewValue <= 0)
                        throw new ArgumentException("ArrowKeysShortStep");
                    c.ArrowKeysShortStep = (double)e.NewValue;
                }
                else if (e.Property.Name == "ArrowKeysLargeStep")
                {
                    if ((double)e.NewValue <= 0)
                        throw new ArgumentException("ArrowKeysLargeStep");
                    c.ArrowKeysLargeStep = (double)e.NewValue;
                }
                else if (e.Property.Name == "AdornerLegendsVisible")
                {
                    // Only the tracker's border flag is changed here, and ApplyBordersToElements
                    // then updates its elements.
                    c.selectionTracker.isBorderVisible = (bool)e.NewValue;
                    c.selectionTracker.ApplyBordersToElements();
                }
                else if (e.Property.Name == "AdornerLegendsFontFamily" || e.Property.Name == "AdornerLegendsFontSize" || e.Property.Name == "AdornerLegendsForeColor")
                {
                    // All three legend settings are copied together before ApplyFontToElements, so
                    // the tracker never mixes an old value with a new one.
                    c.selectionTracker.defaultFontFamily = c.AdornerLegendsFontFamily;
                    c.selectionTracker.defaultFontSize = c.AdornerLegendsFontSize;
                    c.selectionTracker.defaultTextColor = c.AdornerLegendsForeColor;
                    c.selectionTracker.ApplyFontToElements();
                }
                else if (e.Property.Name == "GuidelineVisible" || e.Property.Name == "GuidelineThickness")
                {
                    // The visibility and thickness of the guidelines are both handled by updating
                    // the adorners. GuidelineColor has its own branch further down.
                    c.UpdateAdorners();
                }
                else if (e.Property.Name == "ItemToolTipBackColor")
                {
                    // The tooltip colour branches apply their colour to every canvas child, with
                    // no filter by element type.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.SetBackgroundColor(c.ItemToolTipBackColor);
                    }
                }
                else if (e.Property.Name == "ItemToolTipBorderColor")
                {
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.SetBorderColor(c.ItemToolTipBorderColor);
                    }
                }
                else if (e.Property.Name == "ItemToolTipForeColor")
                {
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.SetForegroundColor(c.ItemToolTipForeColor);
                    }
                }
                else if (e.Property.Name == "ItemIndexToolTipForeColor")
                {
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.SetAccentColor(c.ItemIndexToolTipForeColor);
                    }
                }
                else if (e.Property.Name == "GridColor")
                {
                    // Grid colour, guideline colour and grid style each go to the design canvas
                    // through their own setter.
                    c.designCanvas.SetGridColor(c.GridColor);
                }
                else if (e.Property.Name == "GuidelineColor")
                {
                    c.designCanvas.SetLineColor(c.GuidelineColor);
                }
                else if (e.Property.Name == "GridType")
                {
                    c.designCanvas.SetGridStyle(c.GridType);
                }
                else if (e.Property.Name == "RefIconsOpacity")
                {
                    // Every canvas child lays out its markers again with the new opacity factor.
                    foreach (LabelElement it in c.designCanvas.GetChildren())
                    {
                        it.LayoutMarkers(c.RefIconsOpacity);
                    }
                }
                else if (e.Property.Name == "DisableClipboard")
                {
                    // Like the snap flags, these last branches write the new value back to the
                    // wrapper property of the same name.
                    c.DisableClipboard = (bool)e.NewValue;
                }
                else if (e.Property.Name == "AllowPartialHitTestSelection")
                {
                    c.AllowPartialHitTestSelection = (bool)e.NewValue;
                }
                else if (e.Property.Name == "DisableShortcuts")
                {
                    c.DisableShortcuts = (KeyboardShortcuts)e.NewValue;
                }
            }
        }
    }
}
