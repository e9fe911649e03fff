/*
 * Builds the editor's visual tree and turns keyboard, mouse-wheel and mouse-button input into
 * editing commands. BuildLayout nests the label surface inside a hidden-scrollbar ScrollViewer,
 * with two rulers and a selection overlay layered over it, and hooks every input handler. The
 * selection is shared state: selectedItemNames holds item names that handlers resolve with
 * FindItemByName, and a non-empty list triggers RefreshSelection after each scroll or mouse
 * release. Mouse release and mouse leave finish a drag in a fixed order: snap, hide the guide
 * lines, push one undo state, then refresh the rulers. SnapItemToGrid rounds positions and sizes
 * to the grid, and TryGetSelectionBounds measures the current selection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
	public partial class ThermalLabelEditor : global::System.Windows.Controls.Grid
	{
		/// <summary>
		/// Hosts canvasGrid with both scrollbars hidden, so scrolling comes only from wheel or
		/// programmatic offsets, and its offsets and extents feed UpdateRulers.
		/// </summary>
		private global::System.Windows.Controls.ScrollViewer scrollViewer = new global::System.Windows.Controls.ScrollViewer();
		private global::System.Windows.Controls.Grid canvasGrid = new global::System.Windows.Controls.Grid();
		private global::System.Windows.Controls.Grid canvasHost = new global::System.Windows.Controls.Grid();
		/// <summary>
		/// Starts as a hidden 10x10 placeholder, carries surfaceTransform, and sits inside
		/// labelFrame, which carries the zoom transform.
		/// </summary>
		private global::LabelGridCanvas designCanvas = new global::LabelGridCanvas();
		/// <summary>
		/// Overlay for the rubber-band frame; mouse-up reads its frame bounds to select items, and
		/// leave or up hides its elements.
		/// </summary>
		private global::LabelCanvas selectionTracker = new global::LabelCanvas();
		private global::RulerCanvas horizontalRuler = new global::RulerCanvas();
		/// <summary>
		/// Despite its name, this is set to vertical in BuildLayout and copies the size, unit and
		/// marker colour of horizontalRuler.
		/// </summary>
		private global::RulerCanvas horizontalPadding = new global::RulerCanvas();
		private global::System.Windows.Media.ScaleTransform surfaceTransform = new global::System.Windows.Media.ScaleTransform();
		private global::System.Windows.Controls.Decorator labelFrame = new global::System.Windows.Controls.Decorator();
		/// <summary>
		/// Identity scale until Zoom changes; it is applied to labelFrame as a RenderTransform.
		/// </summary>
		private global::System.Windows.Media.ScaleTransform zoomTransform = new global::System.Windows.Media.ScaleTransform(1, 1);
		/// <summary>
		/// Colour of the brush that BuildLayout assigns as the editor background.
		/// </summary>
		private global::System.Windows.Media.Color gridLineColor = global::System.Windows.Media.Color.FromArgb(255, 205, 209, 214);
		/// <summary>
		/// Names of the selected items; they are resolved through FindItemByName, and a name that
		/// no longer resolves is skipped by most callers.
		/// </summary>
		private global::System.Collections.Generic.List<global::System.String> selectedItemNames = new global::System.Collections.Generic.List<global::System.String>();
		/// <summary>
		/// Offsets and sizes pushed into the rulers: X and Width go to horizontalRuler, Y and
		/// Height go to horizontalPadding.
		/// </summary>
		private global::System.Windows.Rect contentBounds = new global::System.Windows.Rect(0, 0, 0, 0);
		private global::System.Collections.Generic.List<global::System.String> pendingItemNames = new global::System.Collections.Generic.List<global::System.String>();
		private global::System.Collections.Generic.List<global::System.String> clipboardIds = new global::System.Collections.Generic.List<global::System.String>();
		private global::System.Collections.Generic.List<global::System.String> lastPasteKeys = new global::System.Collections.Generic.List<global::System.String>();
		private global::System.Int32 pageNumber = 1;
		private global::System.Collections.Generic.List<global::System.Int32> itemIndices = new global::System.Collections.Generic.List<global::System.Int32>();
		private global::ClipboardManager clipboard = new global::ClipboardManager();
		private global::Neodynamic.Windows.ThermalLabelEditor.DuplexOutOfBoundsPolicy outOfBoundsPolicy = global::Neodynamic.Windows.ThermalLabelEditor.DuplexOutOfBoundsPolicy.RaiseValidationWarning;
		private global::System.DateTime lastClickTime = global::System.DateTime.MinValue;
		private global::System.Windows.Rect dragStartRect = new global::System.Windows.Rect(0, 0, 0, 0);
		/// <summary>
		/// A new Guid formatted with a loaded format string, fixed for the lifetime of this
		/// instance.
		/// </summary>
		private readonly global::System.String editorInstanceId = global::System.Guid.NewGuid().ToString(global::EmbeddedStringLoader.GetString(381645868));
		private global::System.Double zoomFactor = 1;
		/// <summary>
		/// BuildLayout runs first and subscribes OnLoadedRefresh to Loaded, so both of the Loaded
		/// handlers below are subscribed after it.
		/// </summary>
		public ThermalLabelEditor()
		{
			BuildLayout();
			base.Loaded += delegate(global::System.Object sender, global::System.Windows.RoutedEventArgs args)
			{
				// The composition target exists only once the control is in a presented tree,
				// which is why this runs on Loaded; the cast yields null for any target that is
				// not an HwndTarget, and the render mode then applies to the whole hosting window.
				if (UseHwndRendering)
				{
					global::System.Windows.Interop.HwndTarget hwndTarget = global::System.Windows.PresentationSource.FromVisual(this).CompositionTarget as global::System.Windows.Interop.HwndTarget;
					if (hwndTarget != null)
					{
						hwndTarget.RenderMode = global::System.Windows.Interop.RenderMode.SoftwareOnly;
					}
				}
			};
			base.Loaded += delegate(global::System.Object sender, global::System.Windows.RoutedEventArgs args)
			{
				StartClipboardMonitor();
			};
			base.Unloaded += OnUnloaded;
		}
		/// <summary>
		/// Static pass-through that reads and writes the static LabelFileFilter, so setting it also
		/// changes that value.
		/// </summary>
		public static global::System.String LicenseOwner
		{
			get
			{
				return LabelFileFilter;
			}
			set
			{
				LabelFileFilter = value;
			}
		}
		/// <summary>
		/// Static pass-through that reads and writes the static LabelFileExtension.
		/// </summary>
		public static global::System.String LicenseKey
		{
			get
			{
				return LabelFileExtension;
			}
			set
			{
				LabelFileExtension = value;
			}
		}
		/// <summary>
		/// Grid children are drawn in the order they are added, so the rulers added last paint over
		/// the selection overlay and the label surface, and the overlay paints over the label.
		/// </summary>
		private void BuildLayout()
		{
			backgroundBrush = new global::System.Windows.Media.SolidColorBrush(gridLineColor);
			base.Loaded += OnLoadedRefresh;
			// Shortcuts fire on key release. The move step comes from the document unit, so the
			// handler does nothing until a document is loaded.
			base.PreviewKeyUp += (global::System.Object sender, global::System.Windows.Input.KeyEventArgs args) =>
			{
				if (labelDocument == null)
				{
					return;
				}
				bool ctrlDown = global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.LeftCtrl) || global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.RightCtrl);
				bool shiftDown = global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.LeftShift) || global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.RightShift);
				double step = ctrlDown ? global::Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(labelDocument.UnitType, this.ArrowKeysLargeStep) : global::Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(labelDocument.UnitType, this.ArrowKeysShortStep);
				// With grid snapping on, every move uses one grid cell, so Ctrl no longer picks
				// the large step.
				if (this.SnapToGrid)
				{
					step = global::Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(labelDocument.UnitType, this.GridSize);
				}
				// Ctrl+Shift+Left or Right cycles through editable items even while text is being
				// edited: it ends the edit first, and DisableShortcuts does not gate it.
				if (ctrlDown && shiftDown && ((args.Key == global::System.Windows.Input.Key.Left) || (args.Key == global::System.Windows.Input.Key.Right)))
				{
					if (HasActiveTextEditing())
					{
						StopOtherTextEditing(string.Empty);
					}
					if (args.Key == global::System.Windows.Input.Key.Left)
					{
						SelectAdjacentEditableItem(-1);
					}
					else
					{
						SelectAdjacentEditableItem(1);
					}
					args.Handled = true;
				}
				else
				{
					// All other shortcuts are ignored during text editing, so those keys reach the
					// text box.
					if (!HasActiveTextEditing())
					{
						// Each shortcut is skipped when its flag is set in the DisableShortcuts
						// bit mask; Ctrl+Insert is caught here as copy, before the Shift+Insert
						// paste check.
						if (ctrlDown && ((args.Key == global::System.Windows.Input.Key.C) || (args.Key == global::System.Windows.Input.Key.Insert)) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlC) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlC))
						{
							this.Copy();
							return;
						}
						// && binds tighter than ||, so this matches Ctrl+X or Shift+Delete. Both
						// depend only on the CtrlX flag; when that flag is set, Shift+Delete falls
						// through to the plain Delete branch and deletes.
						if ((ctrlDown && (args.Key == global::System.Windows.Input.Key.X) || (shiftDown && (args.Key == global::System.Windows.Input.Key.Delete))) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlX) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlX))
						{
							this.Cut();
							return;
						}
						// Shift+Insert pastes, gated by the same CtrlV flag as Ctrl+V.
						if ((ctrlDown && (args.Key == global::System.Windows.Input.Key.V) || (shiftDown && (args.Key == global::System.Windows.Input.Key.Insert))) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlV) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlV))
						{
							this.Paste();
							return;
						}
						if (ctrlDown && (args.Key == global::System.Windows.Input.Key.Z) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlZ) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlZ))
						{
							this.Undo();
							return;
						}
						if (ctrlDown && (args.Key == global::System.Windows.Input.Key.Y) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlY) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlY))
						{
							this.Redo();
							return;
						}
						if (ctrlDown && (args.Key == global::System.Windows.Input.Key.A) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlA) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlA))
						{
							this.SelectAll();
							return;
						}
						// F2 starts editing of the single selected text item.
						if ((args.Key == global::System.Windows.Input.Key.F2) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.F2) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.F2))
						{
							BeginEditingSingleText();
							return;
						}
						if ((args.Key == global::System.Windows.Input.Key.Delete) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.Delete) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.Delete))
						{
							this.DeleteSelectedItems();
							return;
						}
						// J, I, L and K act as alternate arrow keys, and all four directions share
						// the ArrowKeys flag; with Ctrl held (but not Shift) they move by the
						// large step.
						if (((args.Key == global::System.Windows.Input.Key.Left) || (args.Key == global::System.Windows.Input.Key.J)) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys))
						{
							this.MoveSelectedItems(-1 * step, 0D);
							return;
						}
						if (((args.Key == global::System.Windows.Input.Key.Up) || (args.Key == global::System.Windows.Input.Key.I)) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys))
						{
							this.MoveSelectedItems(0D, -1 * step);
							return;
						}
						if (((args.Key == global::System.Windows.Input.Key.Right) || (args.Key == global::System.Windows.Input.Key.L)) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys))
						{
							this.MoveSelectedItems(step, 0D);
							return;
						}
						if (((args.Key == global::System.Windows.Input.Key.Down) || (args.Key == global::System.Windows.Input.Key.K)) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.ArrowKeys))
						{
							this.MoveSelectedItems(0D, step);
							return;
						}
						// Zoom changes in steps of 10 and is clamped to 10 to 1000. For example,
						// 985 becomes 995, and 995 becomes 1000. These zoom branches neither
						// return early nor mark the key as handled.
						if (ctrlDown && (args.Key == global::System.Windows.Input.Key.OemPlus) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlPlus) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlPlus))
						{
							if (this.Zoom <= 990)
							{
								this.Zoom += 10;
							}
							else
							{
								this.Zoom = 1000;
							}
						}
						else if (ctrlDown && (args.Key == global::System.Windows.Input.Key.OemMinus) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlMinus) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlMinus))
						{
							// Going down, 25 becomes 15, and anything below 20 becomes 10.
							if (this.Zoom >= 20)
							{
								this.Zoom -= 10;
							}
							else
							{
								this.Zoom = 10;
							}
						}
						else if (ctrlDown && (args.Key == global::System.Windows.Input.Key.D0) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlZero) == Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlZero))
						{
							this.Zoom = 100;
						}
					}
				}
			};
			scrollViewer.Background = global::System.Windows.Media.Brushes.Transparent;
			scrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
			scrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
			scrollViewer.Content = canvasGrid;
			this.Children.Add(scrollViewer);
			scrollViewer.ScrollChanged += OnScrollChanged;
			// Preview (tunnelling) wheel events reach this handler before the ScrollViewer
			// scrolls, so marking them handled blocks the scroll.
			scrollViewer.PreviewMouseWheel += OnEditorMouseWheel;
			// canvasGrid's background follows a property of this editor through a binding whose
			// path is loaded at runtime.
			global::System.Windows.Data.Binding binding = new global::System.Windows.Data.Binding(global::EmbeddedStringLoader.GetString(381638207));
			binding.Source = this;
			canvasGrid.SetBinding(global::System.Windows.Controls.Panel.BackgroundProperty, binding);
			this.Background = backgroundBrush;
			canvasGrid.Children.Add(canvasHost);
			canvasGrid.MouseMove += OnCanvasMouseMove;
			canvasGrid.MouseDown += OnCanvasMouseDown;
			canvasGrid.MouseUp += OnSurfaceMouseUp;
			canvasGrid.MouseLeave += OnSurfaceMouseLeave;
			canvasHost.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
			canvasHost.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
			labelFrame.Child = designCanvas;
			labelFrame.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
			labelFrame.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
			// A RenderTransform does not take part in layout, so zooming scales the drawing but
			// does not by itself change the size the ScrollViewer measures.
			labelFrame.RenderTransform = zoomTransform;
			labelFrame.SetValue(global::System.Windows.Controls.Grid.RowProperty, 0);
			labelFrame.SetValue(global::System.Windows.Controls.Grid.ColumnProperty, 0);
			canvasHost.Children.Add(labelFrame);
			// Size changes of the surface are routed to OnEditorSizeChanged.
			designCanvas.SizeChanged += OnEditorSizeChanged;
			designCanvas.GetBackdrop().Fill = global::System.Windows.Media.Brushes.White;
			designCanvas.GetBackdrop().RadiusX = 10;
			designCanvas.GetBackdrop().RadiusY = 10;
			designCanvas.GetBackdrop().StrokeThickness = 0.5;
			// The surface stays a hidden placeholder until a label is laid out on it.
			designCanvas.Width = 10;
			designCanvas.Height = 10;
			designCanvas.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
			designCanvas.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
			designCanvas.SetValue(global::System.Windows.Controls.Grid.RowProperty, 0);
			designCanvas.SetValue(global::System.Windows.Controls.Grid.ColumnProperty, 0);
			designCanvas.RenderTransform = surfaceTransform;
			designCanvas.Visibility = System.Windows.Visibility.Hidden;
			// The surface's own MouseDown only watches for double clicks; presses in general are
			// handled on canvasGrid.
			designCanvas.MouseDown += OnSurfaceMouseDown;
			// The horizontal ruler is 15 units thick, starts in inches, and uses a translucent
			// black marker; the vertical one below copies these values so the two always match.
			horizontalRuler.Background = new global::System.Windows.Media.SolidColorBrush(global::System.Windows.Media.Color.FromArgb(255, 240, 240, 240));
			horizontalRuler.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
			horizontalRuler.SetRulerSize(15);
			horizontalRuler.SetUnit(global::Neodynamic.SDK.Printing.UnitType.Inch);
			horizontalRuler.SetMarkerColor(global::System.Windows.Media.Color.FromArgb(32, 0, 0, 0));
			horizontalPadding.SetVertical(true);
			horizontalPadding.Background = horizontalRuler.Background;
			horizontalPadding.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
			horizontalPadding.SetRulerSize(horizontalRuler.GetRulerSize());
			horizontalPadding.SetUnit(horizontalRuler.GetUnit());
			horizontalPadding.SetMarkerColor(horizontalRuler.GetMarkerColor());
			canvasGrid.Children.Add(selectionTracker);
			canvasGrid.Children.Add(horizontalPadding);
			canvasGrid.Children.Add(horizontalRuler);
		}
		/// <summary>
		/// With Ctrl held, each wheel notch changes the zoom by 10 within 10 to 1000, and the event
		/// is marked handled even when delta is zero or the shortcut is disabled. Without Ctrl, the
		/// wheel scrolls normally.
		/// </summary>
		private void OnEditorMouseWheel(global::System.Object sender, global::System.Windows.Input.MouseWheelEventArgs args)
		{
			if (labelDocument == null)
			{
				return;
			}
			if (global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.LeftCtrl) || global::System.Windows.Input.Keyboard.IsKeyDown(global::System.Windows.Input.Key.RightCtrl))
			{
				if ((args.Delta > 0) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlPlus) == global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlPlus))
				{
					if (this.Zoom <= 990)
					{
						this.Zoom += 10;
					}
					else
					{
						this.Zoom = 1000;
					}
				}
				else if ((args.Delta < 0) && !((this.DisableShortcuts & global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlMinus) == global::Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlMinus))
				{
					if (this.Zoom >= 20)
					{
						this.Zoom -= 10;
					}
					else
					{
						this.Zoom = 10;
					}
				}
				args.Handled = true;
			}
		}
		/// <summary>
		/// Only a ClickCount of exactly 2 counts, so a third rapid click (count 3) does nothing.
		/// The double-click event is raised before editing starts.
		/// </summary>
		private void OnSurfaceMouseDown(global::System.Object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			if (args.ClickCount == 2)
			{
				RaiseMouseDoubleClick(args);
				BeginEditingSingleText();
			}
		}
		/// <summary>
		/// Runs on each Loaded, so the rulers are rebuilt after any re-attachment to the tree.
		/// </summary>
		private void OnLoadedRefresh(global::System.Object sender, System.Windows.RoutedEventArgs args)
		{
			ShowLicenseWarning();
			UpdateRulers();
		}
		/// <summary>
		/// When CheckLicense returns true, a new 150x70 bordered panel with a text line and a
		/// hyperlink is added as the editor's last child. It sits at the top left with a margin of
		/// 20 and draws over the scroll area. A new panel is created on every call.
		/// </summary>
		private void ShowLicenseWarning()
		{
			if (global::LicenseChecker.CheckLicense())
			{
				global::System.Windows.Controls.Border border = new global::System.Windows.Controls.Border();
				border.BorderThickness = new global::System.Windows.Thickness(1);
				border.Background = global::System.Windows.Media.Brushes.White;
				border.BorderBrush = global::System.Windows.Media.Brushes.Silver;
				border.Padding = new global::System.Windows.Thickness(5);
				global::System.Windows.Controls.TextBlock textBlock = new global::System.Windows.Controls.TextBlock();
				textBlock.Inlines.Add(global::ConfigKeys.EncodedConfigOne);
				textBlock.Inlines.Add(new global::System.Windows.Documents.LineBreak());
				global::System.Windows.Documents.Hyperlink hyperlink = new global::System.Windows.Documents.Hyperlink();
				hyperlink.NavigateUri = new global::System.Uri(global::ConfigKeys.EncodedConfigThree);
				hyperlink.RequestNavigate += HyperlinkHelpers.Instance.OnHyperlinkNavigate;
				hyperlink.Inlines.Add(global::ConfigKeys.EncodedConfigTwo);
				textBlock.Inlines.Add(hyperlink);
				textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = global::System.Windows.VerticalAlignment.Center;
				textBlock.FontSize = 12;
				textBlock.Foreground = global::System.Windows.Media.Brushes.DarkRed;
				textBlock.Height = 50;
				border.Margin = new global::System.Windows.Thickness(20);
				border.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
				border.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
				border.Width = 150;
				border.Height = 70;
				border.CornerRadius = new global::System.Windows.CornerRadius(5);
				border.Child = textBlock;
				this.Children.Add(border);
			}
		}
		/// <summary>
		/// The label is repositioned first, so the selection refresh and the rulers read its
		/// updated place. The selection refresh is skipped when the overlay shows nothing.
		/// </summary>
		private void OnScrollChanged(global::System.Object sender, System.Windows.Controls.ScrollChangedEventArgs args)
		{
			UpdateLabelPosition();
			if (selectedItemNames.Count > 0)
			{
				if (selectionTracker.HasVisibleElement())
				{
					RefreshSelection();
				}
			}
			UpdateRulers();
		}
		/// <summary>
		/// Each ruler keeps a dirty flag, and its ticks are rebuilt only when the extent, marker,
		/// thickness or unit actually changed.
		/// </summary>
		private void UpdateRulers()
		{
			horizontalRuler.SetPosition(scrollViewer.VerticalOffset);
			horizontalPadding.SetPosition(scrollViewer.HorizontalOffset);
			double horizontalExtent = 0;
			double verticalExtent = 0;
			// The ruler spans the viewport until the content is scrolled, then the full extent.
			// For example, with a viewport of 800 and an extent of 1200, the span is 800 at offset
			// 0 and 1200 at offset 50.
			if (scrollViewer.HorizontalOffset > 0)
			{
				horizontalExtent = scrollViewer.ExtentWidth;
			}
			else
			{
				horizontalExtent = scrollViewer.ViewportWidth;
			}
			if (scrollViewer.VerticalOffset > 0)
			{
				verticalExtent = scrollViewer.ExtentHeight;
			}
			else
			{
				verticalExtent = scrollViewer.ViewportHeight;
			}
			bool horizontalChanged = false;
			bool verticalChanged = false;
			if (horizontalRuler.GetRulerExtent() != horizontalExtent)
			{
				horizontalRuler.SetRulerExtent(horizontalExtent);
				horizontalChanged = true;
			}
			if (horizontalPadding.GetRulerExtent() != verticalExtent)
			{
				horizontalPadding.SetRulerExtent(verticalExtent);
				verticalChanged = true;
			}
			if (contentBounds.X != horizontalRuler.GetMarkerOffset() || contentBounds.Width != horizontalRuler.GetRulerThickness())
			{
				horizontalRuler.SetMarkerOffset(contentBounds.X);
				horizontalRuler.SetRulerThickness(contentBounds.Width);
				horizontalChanged = true;
			}
			if (contentBounds.Y != horizontalPadding.GetMarkerOffset() || contentBounds.Height != horizontalPadding.GetRulerThickness())
			{
				horizontalPadding.SetMarkerOffset(contentBounds.Y);
				horizontalPadding.SetRulerThickness(contentBounds.Height);
				verticalChanged = true;
			}
			// Without a document the previous unit is kept; a unit change marks both rulers for
			// rebuilding.
			if (labelDocument != null)
			{
				if (horizontalRuler.GetUnit() != labelDocument.UnitType)
				{
					horizontalRuler.SetUnit(labelDocument.UnitType);
					horizontalPadding.SetUnit(labelDocument.UnitType);
					horizontalChanged = true;
					verticalChanged = true;
				}
			}
			if (horizontalChanged)
			{
				horizontalRuler.RebuildTicks();
			}
			if (verticalChanged)
			{
				horizontalPadding.RebuildTicks();
			}
		}
		/// <summary>
		/// Leaving the surface ends any gesture. An in-progress rubber-band selection is cancelled
		/// and the selection is cleared, whereas mouse-up would select the framed items.
		/// </summary>
		private void OnSurfaceMouseLeave(global::System.Object sender, System.Windows.Input.MouseEventArgs args)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			isPointerDown = false;
			isDragStarted = false;
			if (isMouseCaptured)
			{
				selectionTracker.HideAllElements();
				isMouseCaptured = false;
				selectedItemNames.Clear();
				OnSelectionChanged(global::System.EventArgs.Empty);
				RecordSelection();
			}
			else
			{
				// Snapping to other items happens only when the active handle matches a loaded
				// setting, the drag moved past the threshold, and something changed. Unlike
				// mouse-up, leaving does not snap to the grid.
				if (SnapToItems)
				{
					if ((activeHandleName == global::PrefixChecks.EncodedSettingOne) && (selectedItemNames.Count > 0) && (documentModified == true) && dragThresholdReached)
					{
						SnapSelectedItemsToItems();
					}
				}
				designCanvas.GetHorizontalLine().Visibility = System.Windows.Visibility.Collapsed;
				designCanvas.GetVerticalLine().Visibility = System.Windows.Visibility.Collapsed;
				// One undo state is recorded per finished gesture, after snapping, so the snapped
				// positions are what is stored.
				if (documentModified)
				{
					PushState();
					documentModified = false;
				}
				dragThresholdReached = false;
			}
			if (selectedItemNames.Count > 0)
			{
				RefreshSelection();
			}
			UpdateRulers();
		}
		/// <summary>
		/// The transforming flag is read before it is cleared, so the transform-ended event can
		/// still be raised at the end.
		/// </summary>
		private void OnSurfaceMouseUp(global::System.Object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
			isPointerDown = false;
			isDragStarted = false;
			global::System.Boolean wasTransforming = IsUserTransformingSelection;
			SetUserTransforming(false);
			if (isMouseCaptured)
			{
				// A rubber-band release selects the items inside the frame and records that
				// selection before the frame is hidden.
				SelectItemsInRect(selectionTracker.GetFrameBounds());
				RecordSelection();
				selectionTracker.HideAllElements();
				isMouseCaptured = false;
			}
			else
			{
				// Item snapping runs before grid snapping, so the grid has the final say on
				// positions; both run before PushState, so the undo state holds the snapped
				// result.
				if (SnapToItems)
				{
					if ((activeHandleName == global::PrefixChecks.EncodedSettingOne) && (selectedItemNames.Count > 0) && (documentModified == true) && dragThresholdReached)
					{
						SnapSelectedItemsToItems();
					}
				}
				designCanvas.GetHorizontalLine().Visibility = System.Windows.Visibility.Collapsed;
				designCanvas.GetVerticalLine().Visibility = System.Windows.Visibility.Collapsed;
				if (SnapToGrid)
				{
					SnapSelectedItemsToGrid();
				}
				if (documentModified)
				{
					PushState();
					documentModified = false;
				}
				dragThresholdReached = false;
				// When this flag is set, the newest child of the surface is taken as a text
				// editor; the handler is removed before being added so repeated releases never
				// subscribe it twice.
				if (isSnapping)
				{
					global::TextItemEditor textEditor = designCanvas.GetChildren()[designCanvas.GetChildren().Count - 1] as global::TextItemEditor;
					if (textEditor != null)
					{
						textEditor.RemoveTextChanged(OnItemTextChanged);
						textEditor.AddTextChanged(OnItemTextChanged);
						textEditor.ShowEditor();
					}
					isSnapping = false;
				}
				global::LabelElement element = null;
				// Image items among the selection refresh their details after a move or resize.
				foreach (global::System.String itemName in selectedItemNames)
				{
					element = FindItemByName(itemName);
					if (element != null)
					{
						if (element is global::ImageItemView)
						{
							element.RefreshDetails();
						}
					}
				}
			}
			// The selection-changed event is raised on every release that ends with a non-empty
			// selection, even if the selection did not change.
			if (selectedItemNames.Count > 0)
			{
				RefreshSelection();
				OnSelectionChanged(global::System.EventArgs.Empty);
			}
			UpdateRulers();
			if (wasTransforming)
			{
				OnSelectionTransformEnded(global::System.EventArgs.Empty);
			}
		}
		/// <summary>
		/// Forwards text edits from the inline editor as a selection text change.
		/// </summary>
		private void OnItemTextChanged(global::System.Object sender, Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs args)
		{
			OnCurrentSelectionTextChanged(args);
		}
		/// <summary>
		/// Snaps only items whose rotation is a multiple of 90, that are not containers, and whose
		/// Item is both editable and resizable; it returns true only then. The adorner is updated
		/// either way. Rounding uses AwayFromZero, so 2.5 cells becomes 3 and -2.5 becomes -3.
		/// </summary>
		private global::System.Boolean SnapItemToGrid(global::LabelElement item)
		{
			if (item != null)
			{
				if (item.GetRotationAngle() % 90 == 0 && !item.CanContainChildren() && item.GetItem() != null)
				{
					if (item.GetItem().Editable && item.GetItem().Resizable)
					{
						double gridStep = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(labelDocument.UnitType, this.GridSize);
						if (item is global::LineElement)
						{
							// For a line, its start point and end point are rounded to the grid
							// independently.
							item.SetTranslationX(global::System.Math.Round(item.GetTranslationX() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep);
							item.SetTranslationY(global::System.Math.Round(item.GetTranslationY() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep);
							(item as global::LineElement).SetEndX(global::System.Math.Round((item as global::LineElement).GetEndX() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep);
							(item as global::LineElement).SetEndY(global::System.Math.Round((item as global::LineElement).GetEndY() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep);
						}
						else
						{
							// Right and bottom are rounded from the snapped left and top plus the
							// size. For example, with a step of 10, X of 23 and width of 44, left
							// becomes 20, right becomes round(6.4) times 10, which is 60, and the
							// width is 40.
							double left = global::System.Math.Round(item.GetTranslationX() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
							double top = global::System.Math.Round(item.GetTranslationY() / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
							double right = global::System.Math.Round((left + item.GetBodyWidth()) / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
							double bottom = global::System.Math.Round((top + item.GetBodyHeight()) / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
							double width = right - left;
							double height = bottom - top;
							double newX = left;
							double newY = top;
							// At 90 or 270 degrees the visible box is the body turned about its
							// centre, so its visible left edge, translation plus half the width
							// minus half the height, is what gets snapped. For example, with a
							// translation of 23, a width of 40 and a height of 20, that edge is at
							// 33, snaps to 30, and X becomes 20.
							if (item.GetRotationAngle() == 90 || item.GetRotationAngle() == 270)
							{
								double rotatedX = item.GetTranslationX() + (right - left) / 2 - (bottom - top) / 2;
								double snappedX = global::System.Math.Round(rotatedX / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
								if (rotatedX != snappedX)
								{
									newX = item.GetTranslationX() + (snappedX - rotatedX);
								}
								else
								{
									newX = item.GetTranslationX();
								}
								double rotatedY = item.GetTranslationY() + (bottom - top) / 2 - (right - left) / 2;
								double snappedY = global::System.Math.Round(rotatedY / gridStep, 0, global::System.MidpointRounding.AwayFromZero) * gridStep;
								if (rotatedY != snappedY)
								{
									newY = item.GetTranslationY() + (snappedY - rotatedY);
								}
								else
								{
									newY = item.GetTranslationY();
								}
							}
							// A size that rounds to zero becomes one grid cell. For example, a
							// width of 4 at X 20 gives a right edge of 20, so the width is set to
							// 10.
							item.SetBodyWidth(width == 0 ? gridStep : width);
							item.SetBodyHeight(height == 0 ? gridStep : height);
							item.SetTranslationX(newX);
							item.SetTranslationY(newY);
						}
						UpdateAdorner(item);
						return true;
					}
				}
			}
			UpdateAdorner(item);
			return false;
		}
		/// <summary>
		/// Names that no longer resolve pass null, and SnapItemToGrid leaves those unchanged.
		/// </summary>
		private void SnapSelectedItemsToGrid()
		{
			global::System.String currentName = null;
			global::LabelElement element = null;
			foreach (global::System.String itemName in selectedItemNames)
			{
				currentName = itemName;
				element = FindItemByName(currentName);
				SnapItemToGrid(element);
			}
		}
		/// <summary>
		/// Returns false only when a single selected name cannot be resolved. A multi-item or empty
		/// selection always returns the visible selection bounds and ignores x and y.
		/// </summary>
		private bool TryGetSelectionBounds(double x, double y, out global::System.Windows.Rect bounds)
		{
			if (selectedItemNames.Count == 1)
			{
				global::LabelElement element = FindItemByName(selectedItemNames[0]);
				if (element == null)
				{
					bounds = global::System.Windows.Rect.Empty;
					return false;
				}
				bounds = new global::System.Windows.Rect(x, y, element.ActualWidth, element.ActualHeight);
				global::LineElement line = element as global::LineElement;
				// A line's bounds come from its endpoints and ignore x and y. For example, a start
				// X of 50 and an end X of 10 give X 10 and a width of 40.
				if (line != null)
				{
					bounds = new global::System.Windows.Rect(global::System.Math.Min(line.GetTranslationX(), line.GetEndX()), global::System.Math.Min(line.GetTranslationY(), line.GetEndY()), global::System.Math.Abs(line.GetEndX() - line.GetTranslationX()), global::System.Math.Abs(line.GetEndY() - line.GetTranslationY()));
				}
				else
				{
					// A rotated non-line item is measured by the bounding box of its rotated
					// rectangle at x, y.
					if (element.GetRotationAngle() != 0)
					{
						bounds = global::RotationMath.GetRotatedBounds(new global::System.Windows.Rect(x, y, element.ActualWidth, element.ActualHeight), element.GetRotationAngle());
					}
				}
			}
			else
			{
				bounds = GetVisibleSelectionBounds();
			}
			return true;
		}
	}
}
