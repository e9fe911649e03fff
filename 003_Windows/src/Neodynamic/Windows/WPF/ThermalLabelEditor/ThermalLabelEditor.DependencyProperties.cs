using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EditorTool = Neodynamic.Windows.ThermalLabelEditor.EditorTool;
using GridType = Neodynamic.Windows.ThermalLabelEditor.GridType;
using Item = Neodynamic.SDK.Printing.Item;
using KeyboardShortcuts = Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts;
using LabelDocument = Neodynamic.Windows.ThermalLabelEditor.LabelDocument;
using Rotate = Neodynamic.SDK.Printing.Rotate;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// Represents the thermal label editor control/widget
    /// </summary>
    public partial class ThermalLabelEditor : Grid
    {
        #region CLR Properties

        /// <summary>
        /// Gets if there are items selected to copy to the internal clipboard
        /// </summary>
        public bool CanCopy { get { return (bool)base.GetValue(CanCopyProperty); } }

        /// <summary>
        /// Gets if there are items selected to cut/remove to the internal clipboard
        /// </summary>
        public bool CanCut { get { return (bool)base.GetValue(CanCutProperty); } }

        /// <summary>
        /// Gets if there are items in the internal clipboard ready to be pasted into the label document
        /// </summary>
        public bool CanPaste { get { return (bool)base.GetValue(CanPasteProperty); } }

        /// <summary>
        /// Gets if the a change in any Item was made since last load, create or save the LabelDocument
        /// </summary>
        public bool IsModified { get { return (bool)base.GetValue(IsModifiedProperty); } }

        /// <summary>
        /// Indicates if there are past operations that can be undone
        /// </summary>
        public bool CanUndo { get { return (bool)base.GetValue(CanUndoProperty); } }

        /// <summary>
        /// Indicates if tehre are previusly undone operations that can be redone
        /// </summary>
        public bool CanRedo { get { return (bool)base.GetValue(CanRedoProperty); } }

        /// <summary>
        /// Sets or gets the current label document displayed in the editor for editing
        /// </summary>
        public LabelDocument LabelDocument
        {
            // This returns null until a document has been set, because the registration supplies
            // no default.
            get { return (LabelDocument)base.GetValue(LabelDocumentProperty); }
            // The setter writes through the private key, so callers can assign a document through
            // this CLR property. Bindings, styles and SetValue(LabelDocumentProperty, ...) cannot
            // assign one, because the dependency property itself is read-only.
            set { base.SetValue(LabelDocumentPropertyKey, value); }
        }

        /// <summary>
        /// Gets the current Item selected, it can be 'null' when there is no Item selected
        /// </summary>
        public Item CurrentSelection
        {
            // Callers must handle null here. It is the normal value whenever no Item is selected.
            get { return (Item)base.GetValue(CurrentSelectionProperty); }
        }

        /// <summary>
        /// Gets the corners of a rectangle in pixels that enclose the area of the current Item selection in the Label Document Margin, it defaults to (0, 0, 0, 0) when there is no Item selected
        /// </summary>
        public Rect CurrentSelectionArea { get { return (Rect)base.GetValue(CurrentSelectionAreaProperty); } }

        /// <summary>
        /// Sets or gets the current editor tool in use
        /// </summary>
        public EditorTool ActiveTool
        {
            get { return (EditorTool)base.GetValue(ActiveToolProperty); }
            set { base.SetValue(ActiveToolProperty, value); }
        }

        /// <summary>
        /// Sets or gets the item (prototype) to use when drag&amp;drop on-the-fly one of the editor Tranfer tools
        /// </summary>
        public Item ActiveToolItem
        {
            get { return (Item)base.GetValue(ActiveToolItemProperty); }
            set { base.SetValue(ActiveToolItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Brush that is displayed as ruler background
        /// </summary>
        public Brush RulerBackground
        {
            get { return (Brush)base.GetValue(RulerBackgroundProperty); }
            set { base.SetValue(RulerBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the rulers stripes
        /// </summary>
        public Color RulerLinesColor
        {
            get { return (Color)base.GetValue(RulerLinesColorProperty); }
            set { base.SetValue(RulerLinesColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground Color used for drawing histogram numbers of the ruler
        /// </summary>
        public Color RulerForeColor
        {
            get { return (Color)base.GetValue(RulerForeColorProperty); }
            set { base.SetValue(RulerForeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground Color used for drawing the selection area in the ruler
        /// </summary>
        public Color RulerSelectionColor
        {
            get { return (Color)base.GetValue(RulerSelectionColorProperty); }
            set { base.SetValue(RulerSelectionColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Brush that is displayed as Label Document background
        /// </summary>
        public Brush LabelDocumentFrameBackground
        {
            get { return (Brush)base.GetValue(LabelDocumentFrameBackgroundProperty); }
            set { base.SetValue(LabelDocumentFrameBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the Label Document border
        /// </summary>
        public Color LabelDocumentFrameBorderColor
        {
            get { return (Color)base.GetValue(LabelDocumentFrameBorderColorProperty); }
            set { base.SetValue(LabelDocumentFrameBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width in pixels of the Label Document border
        /// </summary>
        public double LabelDocumentFrameBorderThickness
        {
            get { return (double)base.GetValue(LabelDocumentFrameBorderThicknessProperty); }
            set { base.SetValue(LabelDocumentFrameBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the corner radius in pixels used for drawing the Label Document border
        /// </summary>
        public double LabelDocumentFrameCornerRadius
        {
            get { return (double)base.GetValue(LabelDocumentFrameCornerRadiusProperty); }
            set { base.SetValue(LabelDocumentFrameCornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the label app tray background
        /// </summary>
        public Color TrayBackColor
        {
            get { return (Color)base.GetValue(TrayBackColorProperty); }
            set { base.SetValue(TrayBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the label app tray border
        /// </summary>
        public Color TrayBorderColor
        {
            get { return (Color)base.GetValue(TrayBorderColorProperty); }
            set { base.SetValue(TrayBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width and height in pixels of the icons in the app tray
        /// </summary>
        public double TrayIconSize
        {
            get { return (double)base.GetValue(TrayIconSizeProperty); }
            set { base.SetValue(TrayIconSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gap in pixels among frames in the app tray
        /// </summary>
        public double TrayFrameGap
        {
            get { return (double)base.GetValue(TrayFrameGapProperty); }
            set { base.SetValue(TrayFrameGapProperty, value); }
        }

        /// <summary>
        /// Gets or sets the file name/path for the image that will be displayed on screen and in printout (e.g barcode, rfid, graphic, serialized) when such Item has no valid value or image being set.
        /// </summary>
        public string NoImageFileName
        {
            get { return (string)base.GetValue(NoImageFileNameProperty); }
            set { base.SetValue(NoImageFileNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background Color of item Handlers which are used to reshaping item area
        /// </summary>
        public Color AdornerHandlerBackColor
        {
            get { return (Color)base.GetValue(AdornerHandlerBackColorProperty); }
            set { base.SetValue(AdornerHandlerBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background Color of item Handlers when it is hovered by the mouse
        /// </summary>
        public Color AdornerHandlerHoverBackColor
        {
            get { return (Color)base.GetValue(AdornerHandlerHoverBackColorProperty); }
            set { base.SetValue(AdornerHandlerHoverBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color of the Duplex Flip icon
        /// </summary>
        public Color DuplexFlipColor
        {
            get { return (Color)base.GetValue(DuplexFlipColorProperty); }
            set { base.SetValue(DuplexFlipColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color of Flip icon when it is hovered by the mouse
        /// </summary>
        public Color DuplexFlipHoverColor
        {
            get { return (Color)base.GetValue(DuplexFlipHoverColorProperty); }
            set { base.SetValue(DuplexFlipHoverColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground Color of the 'Front' and 'Back' labels of Duplex icon
        /// </summary>
        public Color DuplexLegendsForeColor
        {
            get { return (Color)base.GetValue(DuplexLegendsForeColorProperty); }
            set { base.SetValue(DuplexLegendsForeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing item Handlers
        /// </summary>
        public Color AdornerHandlerBorderColor
        {
            get { return (Color)base.GetValue(AdornerHandlerBorderColorProperty); }
            set { base.SetValue(AdornerHandlerBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the Item border
        /// </summary>
        public Color AdornerItemBorderColor
        {
            // This property reads and writes AdornerFrameBorderColorProperty. That is the field
            // registered under this property's name.
            get { return (Color)base.GetValue(AdornerFrameBorderColorProperty); }
            set { base.SetValue(AdornerFrameBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing the selected item
        /// </summary>
        public Color AdornerSelectionBorderColor
        {
            get { return (Color)base.GetValue(AdornerSelectionBorderColorProperty); }
            set { base.SetValue(AdornerSelectionBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for highlighting the selected item
        /// </summary>
        public Color AdornerSelectionBackColor
        {
            get { return (Color)base.GetValue(AdornerSelectionBackColorProperty); }
            set { base.SetValue(AdornerSelectionBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom applied in the label document frame
        /// </summary>
        public double Zoom
        {
            get { return (double)base.GetValue(ZoomProperty); }
            set { base.SetValue(ZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the angle step taken while rotating an Item
        /// </summary>
        public int AngleSnap
        {
            get { return (int)base.GetValue(AngleSnapProperty); }
            set { base.SetValue(AngleSnapProperty, value); }
        }

        /// <summary>
        /// Sets or gets the current DPI resolution for image processing (rendering)
        /// </summary>
        public double ImageProcessingDpi
        {
            // The value returned is the coerced value, which may differ from what was last
            // assigned.
            get { return (double)base.GetValue(ImageProcessingDpiProperty); }
            set { base.SetValue(ImageProcessingDpiProperty, value); }
        }

        /// <summary>
        /// Sets or gets the custom DPI resolution for image processing (rendering) for monochrome bitmaps
        /// </summary>
        public double ImageProcessingMonochromeDpi
        {
            // The value returned is the coerced value, which may differ from what was last
            // assigned.
            get { return (double)base.GetValue(ImageProcessingMonochromeDpiProperty); }
            set { base.SetValue(ImageProcessingMonochromeDpiProperty, value); }
        }

        /// <summary>
        /// Sets or gets if TextItems are allowed to also be drawn/moved/resized in its associated image
        /// </summary>
        public bool TextItemEditModeEnabled
        {
            get { return (bool)base.GetValue(TextItemEditModeEnabledProperty); }
            set { base.SetValue(TextItemEditModeEnabledProperty, value); }
        }

        /// <summary>
        /// Sets or gets the item RFID Tag image file name
        /// </summary>
        public string RFIDTagImageFileName
        {
            get { return (string)base.GetValue(RFIDTagImageFileNameProperty); }
            set { base.SetValue(RFIDTagImageFileNameProperty, value); }
        }

        /// <summary>
        /// Sets or gets the Literal item Image file name
        /// </summary>
        public string LiteralImageFileName
        {
            get { return (string)base.GetValue(LiteralImageFileNameProperty); }
            set { base.SetValue(LiteralImageFileNameProperty, value); }
        }

        /// <summary>
        /// Sets or gets the item RFID Tag Vector Icon data
        /// </summary>
        public string RFIDTagVectorIconData
        {
            get { return (string)base.GetValue(RFIDTagVectorIconDataProperty); }
            set { base.SetValue(RFIDTagVectorIconDataProperty, value); }
        }

        /// <summary>
        /// Sets or gets the item RFID Tag Vector Icon color
        /// </summary>
        public Color RFIDTagVectorIconColor
        {
            get { return (Color)base.GetValue(RFIDTagVectorIconColorProperty); }
            set { base.SetValue(RFIDTagVectorIconColorProperty, value); }
        }

        /// <summary>
        /// Sets or gets the Literal VectorIcon item data
        /// </summary>
        public string LiteralVectorIconData
        {
            get { return (string)base.GetValue(LiteralVectorIconDataProperty); }
            set { base.SetValue(LiteralVectorIconDataProperty, value); }
        }

        /// <summary>
        /// Gets or sets Literal item Vector Icon Color
        /// </summary>
        public Color LiteralVectorIconColor
        {
            get { return (Color)base.GetValue(LiteralVectorIconColorProperty); }
            set { base.SetValue(LiteralVectorIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the grid/rule size in pixels
        /// </summary>
        public double GridSize
        {
            get { return (double)base.GetValue(GridSizeProperty); }
            set { base.SetValue(GridSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the grid (lines or dots) is displayed in the label document frame
        /// </summary>
        public bool ShowGrid
        {
            get { return (bool)base.GetValue(ShowGridProperty); }
            set { base.SetValue(ShowGridProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the ruler is displayed
        /// </summary>
        public bool ShowRuler
        {
            get { return (bool)base.GetValue(ShowRulerProperty); }
            set { base.SetValue(ShowRulerProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the items, when being moved or resized, will snap to grid. Grid must be enabled (ShowGrid=True)
        /// </summary>
        public bool SnapToGrid
        {
            // This property's own documentation states that it requires ShowGrid to be true.
            get { return (bool)base.GetValue(SnapToGridProperty); }
            set { base.SetValue(SnapToGridProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the items, when being moved or resized, will snap to borders of other items in the label document
        /// </summary>
        public bool SnapToItems
        {
            get { return (bool)base.GetValue(SnapToItemsProperty); }
            set { base.SetValue(SnapToItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the quantity in inches for item short steps. This step is taken by the <strong>Arrow Keys</strong> to move the selected item
        /// </summary>
        public double ArrowKeysShortStep
        {
            // This value is in inches. Conversion to screen pixels happens where it is used, not
            // here.
            get { return (double)base.GetValue(ArrowKeysShortStepProperty); }
            set { base.SetValue(ArrowKeysShortStepProperty, value); }
        }

        /// <summary>
        /// Gets or sets the quantity in inches for item large steps. This step is taken by the <strong>Shift + Arrow Keys</strong> to move the selected item
        /// </summary>
        public double ArrowKeysLargeStep
        {
            get { return (double)base.GetValue(ArrowKeysLargeStepProperty); }
            set { base.SetValue(ArrowKeysLargeStepProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the handler area legends are visible
        /// </summary>
        public bool AdornerLegendsVisible
        {
            get { return (bool)base.GetValue(AdornerLegendsVisibleProperty); }
            set { base.SetValue(AdornerLegendsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the legend font-family
        /// </summary>
        public FontFamily AdornerLegendsFontFamily
        {
            get { return (FontFamily)base.GetValue(AdornerLegendsFontFamilyProperty); }
            // A null value is rejected by the property's validate callback and throws.
            set { base.SetValue(AdornerLegendsFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the legend font-size
        /// </summary>
        public double AdornerLegendsFontSize
        {
            get { return (double)base.GetValue(AdornerLegendsFontSizeProperty); }
            // Values are checked by the property's validate callback before they are stored.
            set { base.SetValue(AdornerLegendsFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the legend fore-color
        /// </summary>
        public Color AdornerLegendsForeColor
        {
            get { return (Color)base.GetValue(AdornerLegendsForeColorProperty); }
            set { base.SetValue(AdornerLegendsForeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the items in the label margin that are wholly(or partially) out of the label limits/label black area should be indicated
        /// </summary>
        public bool AdornerOutOfLabelVisible
        {
            get { return (bool)base.GetValue(AdornerOutOfLabelVisibleProperty); }
            set { base.SetValue(AdornerOutOfLabelVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used to indicate those items in the label margin that are wholly(or partially) out of the limits (label black area)
        /// </summary>
        public Color AdornerOutOfLabelColor
        {
            get { return (Color)base.GetValue(AdornerOutOfLabelColorProperty); }
            set { base.SetValue(AdornerOutOfLabelColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background Color used to display item tooltip
        /// </summary>
        public Color ItemToolTipBackColor
        {
            get { return (Color)base.GetValue(ItemToolTipBackColorProperty); }
            set { base.SetValue(ItemToolTipBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border Color used to display item tooltip
        /// </summary>
        public Color ItemToolTipBorderColor
        {
            get { return (Color)base.GetValue(ItemToolTipBorderColorProperty); }
            set { base.SetValue(ItemToolTipBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fore-color used to display item tooltip
        /// </summary>
        public Color ItemToolTipForeColor
        {
            get { return (Color)base.GetValue(ItemToolTipForeColorProperty); }
            set { base.SetValue(ItemToolTipForeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used to display item tooltip several indexes
        /// </summary>
        public Color ItemIndexToolTipForeColor
        {
            get { return (Color)base.GetValue(ItemIndexToolTipForeColorProperty); }
            set { base.SetValue(ItemIndexToolTipForeColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color of the guideline displayed in the label document frame when moving/sizing items
        /// </summary>
        public Color GuidelineColor
        {
            get { return (Color)base.GetValue(GuidelineColorProperty); }
            set { base.SetValue(GuidelineColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color of the grid displayed in the form area
        /// </summary>
        public Color GridColor
        {
            get { return (Color)base.GetValue(GridColorProperty); }
            set { base.SetValue(GridColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the grid style in the label frame
        /// </summary>
        public GridType GridType
        {
            get { return (GridType)base.GetValue(GridTypeProperty); }
            set { base.SetValue(GridTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the referenced icons opacity used for virtual items
        /// </summary>
        public double RefIconsOpacity
        {
            get { return (double)base.GetValue(RefIconsOpacityProperty); }
            set { base.SetValue(RefIconsOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color used for drawing repeater items in the label document (front)
        /// </summary>
        public Color RepeaterItemColor
        {
            get { return (Color)base.GetValue(RepeaterItemColorProperty); }
            set { base.SetValue(RepeaterItemColorProperty, value); }
        }

        /// <summary>
        /// Sets or gets if the editor disables copy/cut/paste keyboard shortcuts for data transfer between <strong>this</strong> label editor(s) instance(s)
        /// </summary>
        public bool DisableClipboard
        {
            get { return (bool)base.GetValue(DisableClipboardProperty); }
            set { base.SetValue(DisableClipboardProperty, value); }
        }

        /// <summary>
        /// Defines if the hit-test to items performed by the selection rectangle should be partial ('True') instead of fully ('False', default)
        /// </summary>
        public bool AllowPartialHitTestSelection
        {
            get { return (bool)base.GetValue(AllowPartialHitTestSelectionProperty); }
            set { base.SetValue(AllowPartialHitTestSelectionProperty, value); }
        }

        /// <summary>
        /// Defines reserved keyboard shortcuts that shouldn't get overwritten
        /// </summary>
        public KeyboardShortcuts DisableShortcuts
        {
            get { return (KeyboardShortcuts)base.GetValue(DisableShortcutsProperty); }
            set { base.SetValue(DisableShortcutsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border Color used to draw the Label Document
        /// </summary>
        public Color LabelDocumentMarginColor
        {
            get { return (Color)base.GetValue(LabelDocumentMarginColorProperty); }
            set { base.SetValue(LabelDocumentMarginColorProperty, value); }
        }

        /// <summary>
        /// Gets the rotation angle, in degrees, of the displayed label document in the editor
        /// </summary>
        public Rotate ViewRotation => (Rotate)base.GetValue(ViewRotationProperty);

        #endregion

        #region Fields

        /// <summary>
        /// These start as null and stay shared by all editor instances.
        /// </summary>
        private static string LabelFileFilter = null;

        private static string LabelFileExtension = null;

        /// <summary>
        /// These are shared by all instances and assigned once in the static constructor. They are
        /// the same Cursor objects for every editor.
        /// </summary>
        private static Cursor moveCursor;

        private static Cursor dragCursor;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// This is the read-only dependency property pattern. The DependencyPropertyKey stays
        /// private, so only code inside this class can call SetValue with it. Calling SetValue on
        /// the public CanCopyProperty instead throws InvalidOperationException. Bindings and styles
        /// can read the value but cannot write it.
        /// </summary>
        private static readonly DependencyPropertyKey CanCopyPropertyKey = DependencyProperty.RegisterReadOnly("CanCopy", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// This is the public identifier paired with CanCopyPropertyKey. Use it for GetValue,
        /// bindings and change notifications. Writes must go through the key.
        /// </summary>
        public static readonly DependencyProperty CanCopyProperty = CanCopyPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanCutPropertyKey = DependencyProperty.RegisterReadOnly("CanCut", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty CanCutProperty = CanCutPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanPastePropertyKey = DependencyProperty.RegisterReadOnly("CanPaste", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty CanPasteProperty = CanPastePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey IsModifiedPropertyKey = DependencyProperty.RegisterReadOnly("IsModified", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsModifiedProperty = IsModifiedPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanUndoPropertyKey = DependencyProperty.RegisterReadOnly("CanUndo", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty CanUndoProperty = CanUndoPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanRedoPropertyKey = DependencyProperty.RegisterReadOnly("CanRedo", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty CanRedoProperty = CanRedoPropertyKey.DependencyProperty;

        /// <summary>
        /// No default value is given, so the metadata default for this reference type is null.
        /// LabelDocument reads null until a document is assigned.
        /// </summary>
        private static readonly DependencyPropertyKey LabelDocumentPropertyKey = DependencyProperty.RegisterReadOnly("LabelDocument", typeof(LabelDocument), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty LabelDocumentProperty = LabelDocumentPropertyKey.DependencyProperty;

        /// <summary>
        /// This is a static readonly value, so the interval is the same for every instance and
        /// cannot be changed at runtime.
        /// </summary>
        private static readonly TimeSpan doubleClickInterval = TimeSpan.FromMilliseconds(60);

        /// <summary>
        /// No default value is given, so CurrentSelection is null while nothing is selected. Only
        /// this class can change it, through CurrentSelectionPropertyKey.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentSelectionPropertyKey = DependencyProperty.RegisterReadOnly("CurrentSelection", typeof(Item), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty CurrentSelectionProperty = CurrentSelectionPropertyKey.DependencyProperty;

        /// <summary>
        /// The default is an empty Rect at (0, 0) with zero width and height, not Rect.Empty. Code
        /// that checks for "no selection" should compare against this value or check for zero size,
        /// not test IsEmpty.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentSelectionAreaPropertyKey = DependencyProperty.RegisterReadOnly("CurrentSelectionArea", typeof(Rect), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0)));

        public static readonly DependencyProperty CurrentSelectionAreaProperty = CurrentSelectionAreaPropertyKey.DependencyProperty;

        /// <summary>
        /// Every writable property in this region uses AffectsRender together with
        /// OnEditorPropertyChanged. A change both invalidates rendering and runs the shared
        /// callback, so a new property registered without that callback will not reach whatever the
        /// callback refreshes.
        /// </summary>
        public static readonly DependencyProperty ActiveToolProperty = DependencyProperty.Register("ActiveTool", typeof(EditorTool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(EditorTool.Pointer, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ActiveToolItemProperty = DependencyProperty.Register("ActiveToolItem", typeof(Item), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This default is the system control brush, a frozen shared Brush. Assigning a custom
        /// Brush replaces it for this instance only.
        /// </summary>
        public static readonly DependencyProperty RulerBackgroundProperty = DependencyProperty.Register("RulerBackground", typeof(Brush), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(SystemColors.ControlBrush, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RulerLinesColorProperty = DependencyProperty.Register("RulerLinesColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RulerForeColorProperty = DependencyProperty.Register("RulerForeColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// In FromArgb the first argument is alpha. A value of 32 out of 255 gives about 12.5%
        /// opacity, so the ruler selection tints the ruler instead of covering it.
        /// </summary>
        public static readonly DependencyProperty RulerSelectionColorProperty = DependencyProperty.Register("RulerSelectionColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(32, 0, 0, 0), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// Brushes.White is frozen and shared, so it cannot be modified in place. Assign a new
        /// Brush instead.
        /// </summary>
        public static readonly DependencyProperty LabelDocumentFrameBackgroundProperty = DependencyProperty.Register("LabelDocumentFrameBackground", typeof(Brush), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty LabelDocumentFrameBorderColorProperty = DependencyProperty.Register("LabelDocumentFrameBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This value is in pixels, with a default of 0.5.
        /// </summary>
        public static readonly DependencyProperty LabelDocumentFrameBorderThicknessProperty = DependencyProperty.Register("LabelDocumentFrameBorderThickness", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This value is in pixels. The default of 10.0 rounds the corners of the label frame.
        /// </summary>
        public static readonly DependencyProperty LabelDocumentFrameCornerRadiusProperty = DependencyProperty.Register("LabelDocumentFrameCornerRadius", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(10.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty TrayBackColorProperty = DependencyProperty.Register("TrayBackColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty TrayBorderColorProperty = DependencyProperty.Register("TrayBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Silver, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default of 32 sets both the width and height of each tray icon, in pixels.
        /// </summary>
        public static readonly DependencyProperty TrayIconSizeProperty = DependencyProperty.Register("TrayIconSize", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(32d, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty TrayFrameGapProperty = DependencyProperty.Register("TrayFrameGap", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(12d, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default is an empty string for this and the other image and vector-icon file and
        /// data properties.
        /// </summary>
        public static readonly DependencyProperty NoImageFileNameProperty = DependencyProperty.Register("NoImageFileName", typeof(string), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// An alpha of 255 is fully opaque. Handler colors with a lower alpha let the item show
        /// through the handles.
        /// </summary>
        public static readonly DependencyProperty AdornerHandlerBackColorProperty = DependencyProperty.Register("AdornerHandlerBackColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 0, 255, 0), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerHandlerHoverBackColorProperty = DependencyProperty.Register("AdornerHandlerHoverBackColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 255, 0, 0), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty DuplexFlipColorProperty = DependencyProperty.Register("DuplexFlipColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Gray, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty DuplexFlipHoverColorProperty = DependencyProperty.Register("DuplexFlipHoverColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.DodgerBlue, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty DuplexLegendsForeColorProperty = DependencyProperty.Register("DuplexLegendsForeColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Gray, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerHandlerBorderColorProperty = DependencyProperty.Register("AdornerHandlerBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The field is named AdornerFrameBorderColorProperty, but the registered name is
        /// "AdornerItemBorderColor", matching the CLR property AdornerItemBorderColor. XAML and
        /// bindings resolve through the registered name, so renaming the string would break them
        /// even if the field name stayed the same.
        /// </summary>
        public static readonly DependencyProperty AdornerFrameBorderColorProperty = DependencyProperty.Register("AdornerItemBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerSelectionBorderColorProperty = DependencyProperty.Register("AdornerSelectionBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 153, 204, 255), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// An alpha of 128 out of 255 gives about 50% opacity, so a selected item stays visible
        /// under the highlight.
        /// </summary>
        public static readonly DependencyProperty AdornerSelectionBackColorProperty = DependencyProperty.Register("AdornerSelectionBackColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(128, 153, 204, 255), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default is 100.0.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This is an angle step in whole degrees. With the default of 5, a full 360° turn takes
        /// 360 / 5 = 72 steps.
        /// </summary>
        public static readonly DependencyProperty AngleSnapProperty = DependencyProperty.Register("AngleSnap", typeof(int), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(5, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// A coercion callback runs whenever this value is set or re-evaluated. The value read back
        /// can therefore differ from the value assigned. The default here is 0.0, and any assigned
        /// value passes through CoerceDpiValue.
        /// </summary>
        public static readonly DependencyProperty ImageProcessingDpiProperty = DependencyProperty.Register("ImageProcessingDpi", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged, CoerceDpiValue));

        /// <summary>
        /// As with ImageProcessingDpi, values pass through a coercion callback,
        /// CoerceMonochromeDpiValue, before they take effect. The default is 203.0.
        /// </summary>
        public static readonly DependencyProperty ImageProcessingMonochromeDpiProperty = DependencyProperty.Register("ImageProcessingMonochromeDpi", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(203.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged, CoerceMonochromeDpiValue));

        public static readonly DependencyProperty TextItemEditModeEnabledProperty = DependencyProperty.Register("TextItemEditModeEnabled", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RFIDTagImageFileNameProperty = DependencyProperty.Register("RFIDTagImageFileName", typeof(string), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty LiteralImageFileNameProperty = DependencyProperty.Register("LiteralImageFileName", typeof(string), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RFIDTagVectorIconDataProperty = DependencyProperty.Register("RFIDTagVectorIconData", typeof(string), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RFIDTagVectorIconColorProperty = DependencyProperty.Register("RFIDTagVectorIconColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty LiteralVectorIconDataProperty = DependencyProperty.Register("LiteralVectorIconData", typeof(string), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty LiteralVectorIconColorProperty = DependencyProperty.Register("LiteralVectorIconColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default is 0.0.
        /// </summary>
        public static readonly DependencyProperty GridSizeProperty = DependencyProperty.Register("GridSize", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The grid is hidden by default. The SnapToGrid documentation notes that grid snapping
        /// requires ShowGrid to be true.
        /// </summary>
        public static readonly DependencyProperty ShowGridProperty = DependencyProperty.Register("ShowGrid", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ShowRulerProperty = DependencyProperty.Register("ShowRuler", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty SnapToGridProperty = DependencyProperty.Register("SnapToGrid", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty SnapToItemsProperty = DependencyProperty.Register("SnapToItems", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This step is in inches, not pixels. With the default of 0.01 in and a monochrome
        /// resolution of 203 dpi, one arrow press moves about 203 × 0.01 = 2.03 dots.
        /// </summary>
        public static readonly DependencyProperty ArrowKeysShortStepProperty = DependencyProperty.Register("ArrowKeysShortStep", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(0.01, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// This step is also in inches. The default of 0.1 in is ten short steps, or about 20.3
        /// dots at 203 dpi.
        /// </summary>
        public static readonly DependencyProperty ArrowKeysLargeStepProperty = DependencyProperty.Register("ArrowKeysLargeStep", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(0.1, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerLegendsVisibleProperty = DependencyProperty.Register("AdornerLegendsVisible", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The validate callback rejects null. Assigning a null FontFamily makes SetValue throw
        /// ArgumentException, so the legend font is never null.
        /// </summary>
        public static readonly DependencyProperty AdornerLegendsFontFamilyProperty = DependencyProperty.Register("AdornerLegendsFontFamily", typeof(FontFamily), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(new FontFamily("Consolas"), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged), e => e != null);

        /// <summary>
        /// The value is checked by the IsFiniteNumber validate callback on every set. A value it
        /// rejects makes SetValue throw ArgumentException instead of being stored.
        /// </summary>
        public static readonly DependencyProperty AdornerLegendsFontSizeProperty = DependencyProperty.Register("AdornerLegendsFontSize", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(11d, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged), HyperlinkHelpers.Instance.IsFiniteNumber);

        public static readonly DependencyProperty AdornerLegendsForeColorProperty = DependencyProperty.Register("AdornerLegendsForeColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerOutOfLabelVisibleProperty = DependencyProperty.Register("AdornerOutOfLabelVisible", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AdornerOutOfLabelColorProperty = DependencyProperty.Register("AdornerOutOfLabelColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 255, 0, 0), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ItemToolTipBackColorProperty = DependencyProperty.Register("ItemToolTipBackColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 245, 245, 245), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ItemToolTipBorderColorProperty = DependencyProperty.Register("ItemToolTipBorderColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 128, 128, 128), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ItemToolTipForeColorProperty = DependencyProperty.Register("ItemToolTipForeColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(255, 0, 0, 0), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty ItemIndexToolTipForeColorProperty = DependencyProperty.Register("ItemIndexToolTipForeColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.OrangeRed, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty GuidelineColorProperty = DependencyProperty.Register("GuidelineColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.Magenta, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// Here too, an alpha of 128 makes the default grid about half transparent over the label
        /// background.
        /// </summary>
        public static readonly DependencyProperty GridColorProperty = DependencyProperty.Register("GridColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Color.FromArgb(128, 230, 230, 230), FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty GridTypeProperty = DependencyProperty.Register("GridType", typeof(GridType), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(GridType.Lines, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default of 1.0 is fully opaque.
        /// </summary>
        public static readonly DependencyProperty RefIconsOpacityProperty = DependencyProperty.Register("RefIconsOpacity", typeof(double), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty RepeaterItemColorProperty = DependencyProperty.Register("RepeaterItemColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.DeepSkyBlue, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty DisableClipboardProperty = DependencyProperty.Register("DisableClipboard", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty AllowPartialHitTestSelectionProperty = DependencyProperty.Register("AllowPartialHitTestSelection", typeof(bool), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default is KeyboardShortcuts.None, so no shortcuts are reserved unless a caller sets
        /// flags here.
        /// </summary>
        public static readonly DependencyProperty DisableShortcutsProperty = DependencyProperty.Register("DisableShortcuts", typeof(KeyboardShortcuts), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(KeyboardShortcuts.None, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        public static readonly DependencyProperty LabelDocumentMarginColorProperty = DependencyProperty.Register("LabelDocumentMarginColor", typeof(Color), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(Colors.LightBlue, FrameworkPropertyMetadataOptions.AffectsRender, OnEditorPropertyChanged));

        /// <summary>
        /// The default is default(Rotate), the Rotate member whose value is zero. ViewRotation is
        /// read-only from outside the class and can only change through ViewRotationPropertyKey.
        /// </summary>
        private static readonly DependencyPropertyKey ViewRotationPropertyKey = DependencyProperty.RegisterReadOnly(nameof(ViewRotation), typeof(Rotate), typeof(ThermalLabelEditor), new FrameworkPropertyMetadata(default(Rotate)));

        public static readonly DependencyProperty ViewRotationProperty = ViewRotationPropertyKey.DependencyProperty;

        #endregion

        #region View Labels and Icon Overrides

        /// <summary>
        /// The view labels are resolved once, during type initialization, by numeric resource
        /// identifier. Because they are static readonly, they never change afterwards, and a
        /// failing lookup fails the whole type initializer.
        /// </summary>
        private static readonly string ZoomInLabel = EmbeddedStringLoader.GetString(381636283);

        /// <summary>
        /// The icon override fields start as null and are shared by every editor instance.
        /// </summary>
        private static ImageSource IconDataBoundOverride = null;

        private static readonly string ZoomOutLabel = EmbeddedStringLoader.GetString(381636360);

        private static ImageSource IconLockedOverride = null;

        private static readonly string RotateLeftLabel = EmbeddedStringLoader.GetString(381636509);

        private static ImageSource IconNonEditableOverride = null;

        private static readonly string RotateRightLabel = EmbeddedStringLoader.GetString(381636578);

        private static ImageSource IconExpressionOverride = null;

        private static readonly string FitToWindowLabel = EmbeddedStringLoader.GetString(381644915);

        /// <summary>
        /// These fallback images start as null and are shared by every editor instance.
        /// </summary>
        private static ImageSource FitToWindowLabelFallback = null;

        private static readonly string ActualSizeLabel = EmbeddedStringLoader.GetString(381645004);

        private static ImageSource ActualSizeLabelFallback = null;

        private static readonly string ResetViewLabel = EmbeddedStringLoader.GetString(381645193);

        private static ImageSource IconReadOnlyOverride = null;

        private static readonly string ToggleRulerLabel = EmbeddedStringLoader.GetString(381645570);

        private static ImageSource IconPrintAsResidentElementOverride = null;

        private static readonly string ToggleGridLabel = EmbeddedStringLoader.GetString(381645747);

        private static ImageSource IconPrintAsResidentElementErrorOverride = null;

        #endregion

        static ThermalLabelEditor()
        {
            // The static constructor runs once per AppDomain, before the first instance is created
            // or any static member is used, and after all static field initializers above have
            // run. The move and drag cursors are built here from embedded byte blobs, so every
            // editor instance shares the same two Cursor objects. If building either cursor
            // throws, the type initializer fails and every later use of ThermalLabelEditor throws
            // TypeInitializationException.
            using (var stream = new MemoryStream(ResourceLoader.LoadSecondaryBlob()))
            {
                moveCursor = new Cursor(stream);
            }

            // This block follows the same rule as the move cursor. Each blob gets its own stream,
            // so a failure here leaves moveCursor already assigned but the type still unusable.
            using (var stream = new MemoryStream(ResourceLoader.LoadPrimaryBlob()))
            {
                dragCursor = new Cursor(stream);
            }
        }
    }
}
