/*
 * Declares the fields of the ThermalLabelEditor control, a WPF Grid subclass for designing thermal
 * labels, and no methods. The instance fields hold per-editor state: points, flags and offsets for
 * pointer dragging and scrolling, the current document and selection, clipboard and duplex values,
 * and private delegates typed as event handlers. The static fields are WPF dependency-property
 * identifiers plus strings shared by every editor instance. Read-only dependency properties appear
 * as a private DependencyPropertyKey paired with a public DependencyProperty, while the remaining
 * properties are plain public static DependencyProperty fields.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
	[System.Drawing.ToolboxBitmap(typeof(Neodynamic.Windows.ThermalLabelEditor.LabelDocument), "Resources.ThermalLabelEditor.png")]
	[ToolboxItem(true)]
	[Description("ThermalLabelEditor lets end-users to graphically design barcode thermal labels inside your WPF Windows applications.")]
	public partial class ThermalLabelEditor : Grid
	{
		/// <summary>
		/// Internal static fields are shared by every editor in the process and reachable from the
		/// whole assembly, so assigning one changes the value for all instances.
		/// </summary>
		internal static string LabelFileFilter;

		internal static string LabelFileExtension;

		private EditorTool activeTool;

		/// <summary>
		/// Static cursors are single objects reused by every editor instance rather than created
		/// per control.
		/// </summary>
		private static Cursor moveCursor;

		private static Cursor dragCursor;

		/// <summary>
		/// Internal instance field, so code elsewhere in the assembly can set it directly without
		/// going through a property.
		/// </summary>
		internal bool UseHwndRendering;

		private SolidColorBrush backgroundBrush;

		private Point dragStartPoint;

		private bool isPointerDown;

		private bool isDragStarted;

		private bool isMouseCaptured;

		private Point lastMousePosition;

		private string activeHandleName;

		private bool documentModified;

		private bool isSnapping;

		private Point dragStartPoint2;

		private bool dragThresholdReached;

		private Point referencePoint;

		private double labelTopPadding;

		private double extraHeight;

		private bool isScrolling;

		private double originX;

		private double originY;

		private bool hasPendingPaste;

		/// <summary>
		/// A DependencyPropertyKey can only come from a read-only registration, so SetValue must be
		/// called with this private key. Code calling SetValue with the public CanCopyProperty gets
		/// an InvalidOperationException from WPF, which keeps the value settable only inside the
		/// class while bindings can still read it.
		/// </summary>
		private static readonly DependencyPropertyKey CanCopyPropertyKey;

		public static readonly DependencyProperty CanCopyProperty;

		private static readonly DependencyPropertyKey CanCutPropertyKey;

		public static readonly DependencyProperty CanCutProperty;

		private static readonly DependencyPropertyKey CanPastePropertyKey;

		public static readonly DependencyProperty CanPasteProperty;

		/// <summary>
		/// Delegate fields are null while nothing is attached; adding handlers with += builds a
		/// multicast delegate, and removing the last one returns the field to null.
		/// </summary>
		private EventHandler clipboardStateChanged;

		private MouseButtonEventHandler mouseButtonHandler;

		private EventHandler selectionStateHandler;

		private bool isDesignLoaded;

		private bool isUpdatingLayout;

		/// <summary>
		/// Same key-and-identifier pattern as CanCopy: only this class can write IsModified, while
		/// outside code and bindings read it through IsModifiedProperty.
		/// </summary>
		private static readonly DependencyPropertyKey IsModifiedPropertyKey;

		public static readonly DependencyProperty IsModifiedProperty;

		private EventHandler modifiedHandler;

		private bool isDuplexLayoutPending;

		private DuplexSide duplexSide;

		private EventHandler activeSideHandlers;

		private DuplexOutOfBoundsEventHandler duplexOutOfBoundsHandler;

		private DuplexItemSideChangedEventHandler duplexItemSideHandler;

		private BeforeDuplexDesignDisabledEventHandler beforeDisabledHandlers;

		private static readonly DependencyPropertyKey CanUndoPropertyKey;

		public static readonly DependencyProperty CanUndoProperty;

		private static readonly DependencyPropertyKey CanRedoPropertyKey;

		public static readonly DependencyProperty CanRedoProperty;

		/// <summary>
		/// The dependency property registered here and the labelDocument field below are separate
		/// storage; WPF does not link them, so changing one leaves the other as it was unless both
		/// are written.
		/// </summary>
		private static readonly DependencyPropertyKey LabelDocumentPropertyKey;

		public static readonly DependencyProperty LabelDocumentProperty;

		private Neodynamic.Windows.ThermalLabelEditor.LabelDocument labelDocument;

		private ThermalLabel thermalLabel;

		/// <summary>
		/// Static readonly, so it can be assigned only in an initializer or the static constructor,
		/// and after that one value holds for all instances.
		/// </summary>
		private static readonly TimeSpan doubleClickInterval;

		/// <summary>
		/// Like labelDocument, this field is stored apart from the CurrentSelection dependency
		/// property, and WPF updates neither from the other.
		/// </summary>
		private Item currentSelectionItem;

		private static readonly DependencyPropertyKey CurrentSelectionPropertyKey;

		public static readonly DependencyProperty CurrentSelectionProperty;

		private static readonly DependencyPropertyKey CurrentSelectionAreaPropertyKey;

		public static readonly DependencyProperty CurrentSelectionAreaProperty;

		private EventHandler selectionChangedHandler;

		private EventHandler selectionAreaChangedHandler;

		private bool isSelectionLocked;

		private EventHandler itemPropertyChangedHandler;

		private EventHandler<SelectionItemPropertyChangedEventArgs> selectionItemChangedHandlers;

		private EventHandler activeToolChangedHandler;

		private EventHandler activeToolItemChangedHandler;

		private CancelEventHandler beforeDeleteHandlers;

		private EventHandler afterDeleteHandlers;

		private Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler textChangedHandler;

		private EventHandler zoomChangedHandler;

		/// <summary>
		/// Static fields without readonly can be reassigned after type initialization, so these
		/// identifiers are not fixed by the language the way the keyed ones above are.
		/// </summary>
		public static DependencyProperty ActiveToolProperty;

		public static DependencyProperty ActiveToolItemProperty;

		private Item itemTemplate;

		public static DependencyProperty RulerBackgroundProperty;

		public static DependencyProperty RulerLinesColorProperty;

		public static DependencyProperty RulerForeColorProperty;

		public static DependencyProperty RulerSelectionColorProperty;

		public static DependencyProperty LabelDocumentFrameBackgroundProperty;

		public static DependencyProperty LabelDocumentFrameBorderColorProperty;

		public static DependencyProperty LabelDocumentFrameBorderThicknessProperty;

		public static DependencyProperty LabelDocumentFrameCornerRadiusProperty;

		public static DependencyProperty TrayBackColorProperty;

		public static DependencyProperty TrayBorderColorProperty;

		public static DependencyProperty TrayIconSizeProperty;

		public static DependencyProperty TrayFrameGapProperty;

		public static DependencyProperty NoImageFileNameProperty;

		public static DependencyProperty AdornerHandlerBackColorProperty;

		public static DependencyProperty AdornerHandlerHoverBackColorProperty;

		public static DependencyProperty DuplexFlipColorProperty;

		public static DependencyProperty DuplexFlipHoverColorProperty;

		public static DependencyProperty DuplexLegendsForeColorProperty;

		public static DependencyProperty AdornerHandlerBorderColorProperty;

		public static DependencyProperty AdornerFrameBorderColorProperty;

		public static DependencyProperty AdornerSelectionBorderColorProperty;

		public static DependencyProperty AdornerSelectionBackColorProperty;

		public static DependencyProperty ZoomProperty;

		public static DependencyProperty AngleSnapProperty;

		public static DependencyProperty ImageProcessingDpiProperty;

		public static DependencyProperty ImageProcessingMonochromeDpiProperty;

		public static DependencyProperty TextItemEditModeEnabledProperty;

		public static DependencyProperty RFIDTagImageFileNameProperty;

		public static DependencyProperty LiteralImageFileNameProperty;

		public static DependencyProperty RFIDTagVectorIconDataProperty;

		public static DependencyProperty RFIDTagVectorIconColorProperty;

		public static DependencyProperty LiteralVectorIconDataProperty;

		public static DependencyProperty LiteralVectorIconColorProperty;

		public static DependencyProperty GridSizeProperty;

		public static DependencyProperty ShowGridProperty;

		public static DependencyProperty ShowRulerProperty;

		public static DependencyProperty SnapToGridProperty;

		public static DependencyProperty SnapToItemsProperty;

		public static DependencyProperty ArrowKeysShortStepProperty;

		public static DependencyProperty ArrowKeysLargeStepProperty;

		public static DependencyProperty AdornerLegendsVisibleProperty;

		public static DependencyProperty AdornerLegendsFontFamilyProperty;

		public static DependencyProperty AdornerLegendsFontSizeProperty;

		public static DependencyProperty AdornerLegendsForeColorProperty;

		public static DependencyProperty AdornerOutOfLabelVisibleProperty;

		public static DependencyProperty AdornerOutOfLabelColorProperty;

		public static DependencyProperty ItemToolTipBackColorProperty;

		public static DependencyProperty ItemToolTipBorderColorProperty;

		public static DependencyProperty ItemToolTipForeColorProperty;

		public static DependencyProperty ItemIndexToolTipForeColorProperty;

		public static DependencyProperty GuidelineColorProperty;

		public static DependencyProperty GridColorProperty;

		public static DependencyProperty GridTypeProperty;

		public static DependencyProperty RefIconsOpacityProperty;

		public static DependencyProperty RepeaterItemColorProperty;

		public static DependencyProperty DisableClipboardProperty;

		public static DependencyProperty AllowPartialHitTestSelectionProperty;

		public static DependencyProperty DisableShortcutsProperty;

		public static DependencyProperty LabelDocumentMarginColorProperty;

		/// <summary>
		/// ViewRotation follows the read-only pattern: SetValue needs this key, and
		/// ViewRotationProperty only reads.
		/// </summary>
		private static readonly DependencyPropertyKey ViewRotationPropertyKey;

		public static readonly DependencyProperty ViewRotationProperty;

		private EventHandler rotationChangedHandler;

		/// <summary>
		/// Private static label strings sit beside internal static override strings; the private
		/// ones are visible only inside this class, while the internal ones can be set from
		/// anywhere in the assembly.
		/// </summary>
		private static string ZoomInLabel;

		internal static string IconDataBoundOverride;

		private static string ZoomOutLabel;

		internal static string IconLockedOverride;

		private static string RotateLeftLabel;

		internal static string IconNonEditableOverride;

		private static string RotateRightLabel;

		internal static string IconExpressionOverride;

		private static string FitToWindowLabel;

		internal static string FitToWindowLabelFallback;

		private static string ActualSizeLabel;

		internal static string ActualSizeLabelFallback;

		private static string ResetViewLabel;

		internal static string IconReadOnlyOverride;

		private static string ToggleRulerLabel;

		internal static string IconPrintAsResidentElementOverride;

		private static string ToggleGridLabel;

		internal static string IconPrintAsResidentElementErrorOverride;

		private string clipboardSessionId;

		private EditorClipboardMode clipboardMode;

		/// <summary>
		/// Nullable, so besides true and false it can hold null, a third state that a plain bool
		/// check cannot tell apart; reading .Value while it is null throws
		/// InvalidOperationException.
		/// </summary>
		private bool? cachedPasteAvailable;

		private bool isClipboardBusy;
	}
}
