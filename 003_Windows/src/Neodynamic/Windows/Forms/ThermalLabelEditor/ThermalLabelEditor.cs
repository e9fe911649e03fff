/*
 * Wraps a WPF label editor in a Windows Forms control so Forms applications can host it, place it
 * on a designer surface and drive it through Forms-style members. The constructor creates the
 * inner editor and an element host, then subscribes to the inner editor's events. It re-raises
 * them from this control, so subscribers get this control as the sender, and it turns WPF mouse
 * events into Forms mouse events. Nearly every public member forwards straight to the inner
 * editor. Color properties instead keep a System.Drawing color in a field and push a converted
 * Media color or brush on each set. The host stays hidden behind a painted placeholder until
 * EnableEditor is called, and Dispose unhooks the relays, detaches the editor and disposes the
 * host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using Drw = System.Drawing;

using wtle = Neodynamic.Windows.WPF.ThermalLabelEditor;

namespace Neodynamic.Windows.Forms.ThermalLabelEditor
{
	[ToolboxItem(true)]
	[Description("ThermalLabelEditor lets end-users to graphically design barcode thermal labels inside your Windows Forms applications.")]
	[ToolboxBitmap(typeof(LabelDocument), "Resources.ThermalLabelEditor.png")]
	public partial class ThermalLabelEditor : Control
	{
		/// <summary>
		/// The inner WPF editor that does all the design work. Every forwarding member below calls
		/// into this single instance, which is created once per control together with the host.
		/// </summary>
		wtle.ThermalLabelEditor _stle = new wtle.ThermalLabelEditor();
		/// <summary>
		/// Holds the inner editor inside this control's window. It starts hidden and, once shown,
		/// fills the whole client area.
		/// </summary>
		WindowElementHost _eh = new WindowElementHost();
		/// <summary>
		/// Both values are static, so whatever LicenseOwner and LicenseKey store is shared by every
		/// editor instance in the process rather than held per control.
		/// </summary>
		internal static string LicenseOwnerValue;
		internal static string LicenseKeyValue;

		/// <summary>
		/// Cached System.Drawing colors that the matching property getters return. Each setter
		/// overwrites its field and pushes the converted value to the inner editor. The constructor
		/// never pushes these initial values, so until a setter runs the getter reports the field
		/// while the inner editor keeps its own starting value.
		/// </summary>
		Drw.Color _rulerBackColor = Drw.SystemColors.Control;
		Drw.Color _rulerLinesColor = Drw.Color.DarkGray;
		Drw.Color _rulerForeColor = Drw.Color.DarkGray;
		/// <summary>
		/// Alpha 32 over black gives a faint translucent shade, about 32/255, or one eighth,
		/// opaque.
		/// </summary>
		Drw.Color _rulerSelectionColor = Drw.Color.FromArgb(32, Drw.Color.Black);
		Drw.Color _labelDocumentFrameBackColor = Drw.Color.White;

		/// <summary>
		/// Empty means no image. The LabelDocumentFrameBackgroundImage setter shows how empty and
		/// non-empty values are applied.
		/// </summary>
		string _labelDocumentFrameBackgroundImage = string.Empty;
		Drw.Color _labelDocumentFrameBorderColor = Drw.Color.White;

		Drw.Color _adornerHandlerBackColor = Drw.Color.FromArgb(255, 0, 255, 0); //Green
		Drw.Color _adornerHandlerHoverBackColor = Drw.Color.FromArgb(255, 255, 0, 0); //Red

		Drw.Color _adornerHandlerBorderColor = Drw.Color.Black;
		Drw.Color _adornerFrameBorderColor = Drw.Color.Black;
		Drw.Color _adornerSelectionBorderColor = Drw.Color.FromArgb(255, 153, 204, 255);
		/// <summary>
		/// This uses the same RGB as the selection border but with alpha 128. The fill is therefore
		/// about half transparent, while the border is fully opaque.
		/// </summary>
		Drw.Color _adornerSelectionBackColor = Drw.Color.FromArgb(128, 153, 204, 255);

		Drw.Color _duplexFlipColor = Drw.Color.Gray;
		Drw.Color _duplexFlipHoverColor = Drw.Color.DodgerBlue;
		Drw.Color _duplexLegendsForeColor = Drw.Color.Gray;

		/// <summary>
		/// Legend settings are cached here for their getters. The font name falls back to Courier
		/// New whenever an empty or whitespace name is assigned.
		/// </summary>
		bool _adornerLegendsVisible = true;
		string _adornerLegendsFontName = "Courier New";
		double _adornerLegendsFontSize = 11;
		Drw.Color _adornerLegendsForeColor = System.Drawing.Color.Black;

		Drw.Color _trayBackColor = Drw.Color.WhiteSmoke;
		Drw.Color _trayBorderColor = Drw.Color.Silver;

		Drw.Color _rfidTagVectorIconColor = Drw.Color.Black;
		Drw.Color _literalVectorIconColor = Drw.Color.Black;

		Drw.Color _adornerOutOfLabelColor = Drw.Color.FromArgb(255, 255, 0, 0); //RED
		Drw.Color _itemToolTipBackColor = Drw.Color.FromArgb(255, 245, 245, 245);
		Drw.Color _itemToolTipBorderColor = Drw.Color.FromArgb(255, 128, 128, 128);
		Drw.Color _itemToolTipForeColor = Drw.Color.FromArgb(255, 0, 0, 0);
		Drw.Color _itemIndexToolTipForeColor = Drw.Color.OrangeRed;
		Drw.Color _guidelineColor = Drw.Color.Magenta;
		/// <summary>
		/// Alpha 128 makes the grid lines about half transparent.
		/// </summary>
		Drw.Color _gridColor = Drw.Color.FromArgb(128, 230, 230, 230);
		/// <summary>
		/// There is no initializer, so the getter reports the enum's zero value until GridType is
		/// set.
		/// </summary>
		GridType _gridType;
		Drw.Color _repeaterItemColor = Drw.Color.DeepSkyBlue;
		Drw.Color _labelDocumentMarginColor = Drw.Color.LightBlue;

		public ThermalLabelEditor()
		{
			// The wrapper itself cannot receive focus, so Windows Forms focus handling skips it
			// and input goes to the hosted WPF content.
			this.SetStyle(ControlStyles.Selectable, false);

			_stle.UseHwndRendering = true;
			// Every inner event is wired here in the constructor, before the editor is placed in
			// the host. Several of the named handlers are removed again in Dispose.
			_stle.ClipboardStateChanged += _stle_ClipboardStateChanged;

			_stle.UndoStateChanged += _stle_UndoStateChanged;
			_stle.ModifiedChanged += _stle_ModifiedChanged;
			_stle.SelectionAreaChanged += _stle_SelectionAreaChanged;
			_stle.SelectionChanged += _stle_SelectionChanged;
			_stle.SelectionItemPropertyChanged += _stle_SelectionItemPropertyChanged;
			_stle.NewItemCreated += _stle_NewItemCreated;
			_stle.CurrentSelectionBeforeDelete += _stle_CurrentSelectionBeforeDelete;
			_stle.CurrentSelectionAfterDelete += _stle_CurrentSelectionAfterDelete;
			_stle.CurrentSelectionTextChanged += _stle_CurrentSelectionTextChanged;
			_stle.MouseDoubleClick += _stle_MouseDoubleClick;
			// Enter and leave carry no button or position data worth converting, so the Forms
			// events are raised with EventArgs.Empty.
			_stle.MouseEnter += (e, a) => { OnMouseEnter(EventArgs.Empty); };
			_stle.MouseDown += _stle_MouseDown;
			_stle.MouseLeave += (e, a) => { OnMouseLeave(EventArgs.Empty); };
			_stle.MouseMove += _stle_MouseMove;
			_stle.MouseUp += _stle_MouseUp;
			_stle.MouseWheel += _stle_MouseWheel;
			_stle.LabelLoaded += _stle_LabelLoaded;
			// These lambdas re-raise with this control as sender and pass the inner editor's
			// argument object through unchanged. No reference to a lambda is stored, so none of
			// them can be unsubscribed later.
			_stle.SelectionTransformStarted += (e, a) => { if (SelectionTransformStarted != null) SelectionTransformStarted(this, a); };
			_stle.SelectionTransformEnded += (e, a) => { if (SelectionTransformEnded != null) SelectionTransformEnded(this, a); };
			_stle.ViewRotationChanged += (e, a) => { if (ViewRotationChanged != null) ViewRotationChanged(this, a); };
		    _stle.ActiveDuplexSideChanged += (e, a) => { if (ActiveDuplexSideChanged != null) ActiveDuplexSideChanged(this, a); };
		    _stle.DuplexItemsOutOfBounds += (e, a) => { if (DuplexItemsOutOfBounds != null) DuplexItemsOutOfBounds(this, a); };
		    _stle.DuplexItemSideChanged += (e, a) => { if (DuplexItemSideChanged != null) DuplexItemSideChanged(this, a); };
		    _stle.BeforeDuplexDesignDisabled += _stle_BeforeDuplexDesignDisabled;

		    // The host starts hidden. OnPaint then draws the placeholder, and EnableEditor reveals
		    // the real editor.
		    _eh.Visible = false;
		    // Setting Child places the WPF editor inside the host. Dock Fill keeps the host sized
		    // to this control's whole client area on every resize.
		    _eh.Child = _stle;
		    _eh.Dock = DockStyle.Fill;
		    this.Controls.Add(_eh);

		}

	    /// <summary>
	    /// Returning false stops Windows Forms from drawing focus rectangles on this wrapper.
	    /// </summary>
	    protected override bool ShowFocusCues
		{
			get
			{
				return false; 
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The placeholder is painted only while the host is hidden. Once EnableEditor shows
			// the docked host, the host covers the client area and this branch is skipped.
			if (!_eh.Visible)
			{
				// A light gray cross hatch is drawn over the control's BackColor. Filling only
				// ClipRectangle repaints just the invalidated region, and the brush is disposed at
				// once.
				using (var sa = new Drw.Drawing2D.HatchBrush(Drw.Drawing2D.HatchStyle.Cross, Drw.Color.FromArgb(255, 230, 230, 230), this.BackColor))
				{
					e.Graphics.FillRectangle(sa, e.ClipRectangle);
				}

				// Drawing starts at the top-left corner, (0,0).
				PointF loc = new PointF();

				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				using (Drw.Font f = new Drw.Font("Century Gothic", 48))
					e.Graphics.DrawString("Design your labels", f, Drw.Brushes.DarkGray, loc);

				// Y 67 puts the second line below the 48-point heading. The third string then
				// moves to (150, 71), on the same row but shifted right, with 4 extra pixels down.
				loc.Y = 67;

				using (Drw.Font f1 = new Drw.Font("Century Gothic", 14))
					e.Graphics.DrawString("Open Label...", f1, Drw.Brushes.DarkGray, loc);

				using (Drw.Font f2 = new Drw.Font("Century Gothic", 14))
				{
					loc.X += 150;
					loc.Y += 4;
					e.Graphics.DrawString("Static Control", f2, Drw.Brushes.DarkGray, loc);
				}

			}


			// Base OnPaint runs last, so Paint event subscribers draw on top of the placeholder.
			base.OnPaint(e);
		}

		/// <summary>
		/// WPF reports each button's state separately, while Forms expects one MouseButtons value.
		/// This returns the first pressed button in the fixed order Left, Middle, Right, XButton1,
		/// XButton2. For example, with Right and XButton1 both held it returns Right. With nothing
		/// held it returns None.
		/// </summary>
		static MouseButtons GetPressedButton(System.Windows.Input.MouseEventArgs e)
		{
			if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
				return MouseButtons.Left;
			if (e.MiddleButton == System.Windows.Input.MouseButtonState.Pressed)
				return MouseButtons.Middle;
			if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
				return MouseButtons.Right;
			if (e.XButton1 == System.Windows.Input.MouseButtonState.Pressed)
				return MouseButtons.XButton1;
			if (e.XButton2 == System.Windows.Input.MouseButtonState.Pressed)
				return MouseButtons.XButton2;
			return MouseButtons.None;
		}

		void _stle_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			// No position is converted, so X and Y are 0 and the click count is fixed at 1. The
			// WPF Delta is copied unchanged; on a standard wheel one notch gives 120, or -120
			// toward the user.
			OnMouseWheel(new System.Windows.Forms.MouseEventArgs(GetPressedButton(e), 1, 0, 0, e.Delta));
		}

		/// <summary>
		/// Maps the single button that changed in a button event. Any value other than the five
		/// known buttons becomes None.
		/// </summary>
		static MouseButtons ToMouseButtons(System.Windows.Input.MouseButton button)
		{
			switch (button)
			{
				case System.Windows.Input.MouseButton.Left: return MouseButtons.Left;
				case System.Windows.Input.MouseButton.Middle: return MouseButtons.Middle;
				case System.Windows.Input.MouseButton.Right: return MouseButtons.Right;
				case System.Windows.Input.MouseButton.XButton1: return MouseButtons.XButton1;
				case System.Windows.Input.MouseButton.XButton2: return MouseButtons.XButton2;
				default: return MouseButtons.None;
			}
		}

		void _stle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Release uses ChangedButton because, by the time of the up event, the released button
			// no longer reads as Pressed. A pressed-state scan would therefore miss it, or report
			// another button that is still held.
			OnMouseUp(new System.Windows.Forms.MouseEventArgs(ToMouseButtons(e.ChangedButton), e.ClickCount, 0, 0, 0));
		}

		void _stle_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// A move reports whichever button is held during a drag, or None while only hovering.
			// X and Y are always 0.
			OnMouseMove(new System.Windows.Forms.MouseEventArgs(GetPressedButton(e), 1, 0, 0, 0));
		}

		void _stle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A press takes its button from the pressed-state scan. When several buttons are down,
			// the priority order in GetPressedButton decides which one is reported, not
			// necessarily the one that just went down.
			OnMouseDown(new System.Windows.Forms.MouseEventArgs(GetPressedButton(e), e.ClickCount, 0, 0, 0));
		}

		void _stle_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// ClickCount from WPF is passed through as the Forms click count.
			OnMouseDoubleClick(new System.Windows.Forms.MouseEventArgs(GetPressedButton(e), e.ClickCount, 0, 0, 0));
		}

		/// <summary>
		/// The relay handlers below all follow one pattern: check for subscribers, then re-raise
		/// with this control as sender and the inner editor's argument object unchanged.
		/// </summary>
		void _stle_CurrentSelectionTextChanged(object sender, TextChangedEventArgs e)
		{
			if (CurrentSelectionTextChanged != null)
				CurrentSelectionTextChanged(this, e);
		}

		void _stle_CurrentSelectionAfterDelete(object sender, EventArgs e)
		{
			if (CurrentSelectionAfterDelete != null)
				CurrentSelectionAfterDelete(this, e);
		}

		/// <summary>
		/// The same CancelEventArgs instance is handed on. If a subscriber sets Cancel, the code
		/// that raised the inner event sees it once the handler returns.
		/// </summary>
		void _stle_CurrentSelectionBeforeDelete(object sender, CancelEventArgs e)
		{
			if (CurrentSelectionBeforeDelete != null)
				CurrentSelectionBeforeDelete(this, e);
		}

		void _stle_NewItemCreated(object sender, EventArgs e)
		{
			if (NewItemCreated != null)
				NewItemCreated(this, e);
		}

		void _stle_LabelLoaded(object sender, EventArgs e)
		{
			if (LabelLoaded != null)
				LabelLoaded(this, e);
		}

		void _stle_SelectionItemPropertyChanged(object sender, SelectionItemPropertyChangedEventArgs e)
		{
			if (SelectionItemPropertyChanged != null)
				SelectionItemPropertyChanged(this, e);
		}

		void _stle_SelectionChanged(object sender, EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		void _stle_SelectionAreaChanged(object sender, EventArgs e)
		{
			if (SelectionAreaChanged != null)
				SelectionAreaChanged(this, e);
		}

		void _stle_UndoStateChanged(object sender, EventArgs e)
		{
			if (UndoStateChanged != null)
				UndoStateChanged(this, e);
		}

		void _stle_ModifiedChanged(object sender, EventArgs e)
		{
			if (ModifiedChanged != null)
				ModifiedChanged(this, e);
		}

		void _stle_ClipboardStateChanged(object sender, EventArgs e)
		{
			if (ClipboardStateChanged != null)
				ClipboardStateChanged(this, e);
		}

		/// <summary>
		/// Call this before the real editor can appear. Until then the host stays hidden and only
		/// the placeholder is painted.
		/// </summary>
		public void EnableEditor()
		{
			_eh.Visible = true;
		}


		/// <summary>
		/// Tears down in a fixed order. It unhooks the inner editor's named handlers and stops its
		/// clipboard monitor, detaches the editor from the host, disposes the Forms control, and
		/// then disposes and drops the host. Because _eh is set to null at the end, a second call
		/// goes straight to the else branch and only runs base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_eh != null)
			{
				// Reads the editor back from the host's Child. This local shadows the field of the
				// same name, and it is null if the child was already cleared.
				wtle.ThermalLabelEditor _stle = _eh.Child as wtle.ThermalLabelEditor;
				if (_stle != null)
				{
					// Delegate.CreateDelegate builds a SizeChangedEventHandler bound to the host
					// instance's method named StleSizeChanged. Delegate removal matches on target
					// and method, so this removes a handler with that exact target and method if
					// one was added.
					_stle.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler),
										_eh, "StleSizeChanged");

					_stle.ClipboardStateChanged -= _stle_ClipboardStateChanged;
					// The clipboard monitor is disposed right after its change event is unhooked,
					// so later clipboard changes are no longer relayed.
					_stle.DisposeClipboardMonitor();

					_stle.UndoStateChanged -= _stle_UndoStateChanged;
					_stle.SelectionAreaChanged -= _stle_SelectionAreaChanged;
					_stle.SelectionChanged -= _stle_SelectionChanged;
					_stle.SelectionItemPropertyChanged -= _stle_SelectionItemPropertyChanged;
					_stle.NewItemCreated -= _stle_NewItemCreated;
					_stle.LabelLoaded -= _stle_LabelLoaded;
					_stle.CurrentSelectionBeforeDelete -= _stle_CurrentSelectionBeforeDelete;
					_stle.CurrentSelectionAfterDelete -= _stle_CurrentSelectionAfterDelete;
					_stle.CurrentSelectionTextChanged -= _stle_CurrentSelectionTextChanged;
				    _stle.BeforeDuplexDesignDisabled -= _stle_BeforeDuplexDesignDisabled;
                }

				// Child is cleared before the host is disposed, so the host no longer references
				// the editor when its own Dispose runs.
				_eh.Child = null;
				base.Dispose(disposing);

				_eh.Dispose();
				// Clearing Parent removes the host from its parent's Controls collection. Nulling
				// the field then marks disposal as done.
				_eh.Parent = null;
				_eh = null;
			}
			else
				base.Dispose(disposing);
		}

		
		/// <summary>
		/// A static pass-through to LicenseOwnerValue, shared by every editor in the process.
		/// LicenseKey below works the same way with LicenseKeyValue.
		/// </summary>
		public static string LicenseOwner
		{
			get { return LicenseOwnerValue; }
			set { LicenseOwnerValue = value; }
		}

		public static string LicenseKey
		{
			get { return LicenseKeyValue; }
			set { LicenseKeyValue = value; }
		}


		/// <summary>
		/// Selection calls forward unchanged to the inner editor, which owns the item list and the
		/// selection state. This wrapper keeps no copy of either.
		/// </summary>
		public void UnselectAll()
		{
			_stle.UnselectAll();
		}

		public void SelectAll()
		{
			_stle.SelectAll();
		}

		public void SelectItemByName(string itemName)
		{
			_stle.SelectItemByName(itemName);
		}

		public void SelectItemsByNames(string[] itemNames)
		{
			_stle.SelectItemsByNames(itemNames);
		}

		public void SelectItemsByTag(string tag)
		{
			_stle.SelectItemsByTag(tag);
		}

		public void SelectItemByIndex(int itemIndex)
		{
			_stle.SelectItemByIndex(itemIndex);
		}

		public void SelectItemsByIndexes(int[] itemIndexes)
		{
			_stle.SelectItemsByIndexes(itemIndexes);
		}

		public int[] GetSelectedItemsIndexes()
		{
			return _stle.GetSelectedItemsIndexes();
		}

		public void SelectItemsByType(string itemType)
		{
			_stle.SelectItemsByType(itemType);
		}


		public void DeleteAll()
		{
			_stle.DeleteAll();
		}


		void _stle_BeforeDuplexDesignDisabled(object e, BeforeDuplexDesignDisabledEventArgs a)
		{
			if (BeforeDuplexDesignDisabled != null)
				BeforeDuplexDesignDisabled(this, a);
		}


		/// <summary>
		/// Read-only here. FlipDuplexSide is the wrapper's only way to change the side, and
		/// ActiveDuplexSideChanged relays the inner notification.
		/// </summary>
		public DuplexSide ActiveDuplexSide
		{
			get { return _stle.ActiveDuplexSide; }
		}

	    public DuplexOutOfBoundsPolicy DuplexOutOfBoundsHandling
	    {
	        get { return _stle.DuplexOutOfBoundsHandling; }
	        set { _stle.DuplexOutOfBoundsHandling = value; }
	    }

		public void FlipDuplexSide()
		{
			_stle.FlipDuplexSide();
		}


	    /// <summary>
	    /// The inner editor's result is returned as is. The read-only list interface gives callers
	    /// no add or remove members.
	    /// </summary>
	    public IReadOnlyList<DuplexOutOfBoundsItem> GetDuplexItemsOutOfBounds() { return _stle.GetDuplexItemsOutOfBounds(); }


		public void DeleteSelectedItems()
		{
			_stle.DeleteSelectedItems();
		}

		public void ClipboardClear()
		{
			_stle.ClipboardClear();
		}

		public List<Item> ClipboardItems()
		{
			return _stle.ClipboardItems();
		}

		public void Copy()
		{
			_stle.Copy();
		}

		public void Cut()
		{
			_stle.Cut();
		}

		public void Paste()
		{
			_stle.Paste();
		}

		/// <summary>
		/// DefaultValue lets the designer skip serializing the property while it is Internal.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(EditorClipboardMode.Internal)]
		[Description("Whether Copy, Cut and Paste use only the internal clipboard or also the OS Clipboard.")]
		public EditorClipboardMode ClipboardMode
		{
			get { return _stle.ClipboardMode; }
			set { _stle.ClipboardMode = value; }
		}

		/// <summary>
		/// The Can properties are read live from the inner editor on every access.
		/// ClipboardStateChanged tells callers when to read them again, for instance to refresh
		/// command states.
		/// </summary>
		public bool CanCopy
		{
			get { return _stle.CanCopy; }
		}

		public bool CanCut
		{
			get { return _stle.CanCut; }
		}

		public bool CanPaste
		{
			get { return _stle.CanPaste; }
		}

		/// <summary>
		/// Raised only from _stle_ClipboardStateChanged. That handler is unhooked in Dispose just
		/// before the clipboard monitor is disposed.
		/// </summary>
		public event EventHandler ClipboardStateChanged;

		public void BringForward()
		{
			_stle.BringForward();
		}

		public void SendBackward()
		{
			_stle.SendBackward();
		}

		public void BringToFront()
		{
			_stle.BringToFront();
		}

		public void SendToBack()
		{
			_stle.SendToBack();
		}

		public void MoveSelectedItems(double deltaX, double deltaY)
		{
			_stle.MoveSelectedItems(deltaX, deltaY);
		}

		public void LayoutSelectedItems(LayoutAlignment layoutAlignment)
		{
			_stle.LayoutSelectedItems(layoutAlignment);
		}

		public void SetSelectedItemsToSameSize(bool sameWidth, bool sameHeight)
		{
			_stle.SetSelectedItemsToSameSize(sameWidth, sameHeight);
		}

		public event EventHandler UndoStateChanged;

		/// <summary>
		/// Undo and redo availability are read live from the inner editor. UndoStateChanged is the
		/// relayed cue to re-query them.
		/// </summary>
		public bool CanUndo
		{
			get { return _stle.CanUndo; }
		}

		public bool CanRedo
		{
			get { return _stle.CanRedo; }
		}

		public void Undo()
		{
			_stle.Undo();
		}

		public void Redo()
		{
			_stle.Redo();
		}

		public event EventHandler ModifiedChanged;

		/// <summary>
		/// Hidden from the Properties window, since it reflects runtime editing state rather than a
		/// design setting. ModifiedChanged is the relayed notification for it.
		/// </summary>
		[Browsable(false)]
		public bool IsModified
		{
			get { return _stle.IsModified; }
		}

		public void MarkAsSaved()
		{
			_stle.MarkAsSaved();
		}

		[DefaultValue(false)]
		public bool RecordSelectionInUndoHistory
		{
			get { return _stle.RecordSelectionInUndoHistory; }
			set { _stle.RecordSelectionInUndoHistory = value; }
		}

		public void Group()
		{
			_stle.Group();
		}

		public void Ungroup()
		{
			_stle.Ungroup();
		}

		/// <summary>
		/// The value may be null, which is why the long UpdateLabelDocument overload checks it
		/// before reading duplex settings.
		/// </summary>
		public LabelDocument LabelDocument
		{
			get { return _stle.LabelDocument; }
		}

		public void LoadThermalLabel(ThermalLabel thermalLabel)
		{
			_stle.LoadThermalLabel(thermalLabel);
		}

		public void Close()
		{
			_stle.Close();
		}

		public void UpdateLabelDocument(UnitType unit, double width, double height, int numOfFractionalDigits)
		{
			_stle.UpdateLabelDocument(unit, width, height, numOfFractionalDigits);
		}

		/// <summary>
		/// Forwards to an inner overload that takes extra trailing arguments. When no document is
		/// loaded those arguments get defaults. Otherwise some of them are copied from the current
		/// document so those settings survive the update.
		/// </summary>
		public bool UpdateLabelDocument(UnitType unit, double width, double height, int numOfFractionalDigits, double gapLength, double markLength, double offsetLength, int labelsPerRow, double labelsHorizontalGapLength, bool isContinuous, double sheetLabelsWidth, double sheetLabelsHeight, int sheetLabelsCount, FrameThickness sheetLabelsMargin, string designBackgroundImage = "", System.Collections.ObjectModel.Collection<ThermalLabelPage> pages = null)
		{
			LabelDocument doc = _stle.LabelDocument;
			// With no current document there is nothing to preserve. The margin and shape
			// arguments are null, duplex and default media type are false, and data field
			// replicates is an empty string.
			if (doc == null)
				return _stle.UpdateLabelDocument(unit, width, height, numOfFractionalDigits, gapLength, markLength, offsetLength, labelsPerRow, labelsHorizontalGapLength, isContinuous, sheetLabelsWidth, sheetLabelsHeight, sheetLabelsCount, sheetLabelsMargin, designBackgroundImage, pages, (FrameThickness)null, false, false, string.Empty, (LabelShape?)null);

			// Keeps the current duplex flag, default media type flag and data field replicates.
			// Pages fall back to the current document's pages only for duplex designs. With pages
			// null and IsDuplexDesign true, doc.Pages is passed; with IsDuplexDesign false, null
			// is passed; a non-null pages argument always wins.
			return _stle.UpdateLabelDocument(unit, width, height, numOfFractionalDigits, gapLength, markLength, offsetLength, labelsPerRow, labelsHorizontalGapLength, isContinuous, sheetLabelsWidth, sheetLabelsHeight, sheetLabelsCount, sheetLabelsMargin, designBackgroundImage, pages ?? (doc.IsDuplexDesign ? doc.Pages : null), (FrameThickness)null, doc.IsDuplexDesign, doc.UseDefaultMediaType, doc.DataFieldReplicates, (LabelShape?)null);
		}

		public bool UpdateLabelDocument(LabelDocument fromLabelDocument)
		{
			return _stle.UpdateLabelDocument(fromLabelDocument);
		}

		public Item CurrentSelection
		{
			get { return _stle.CurrentSelection; }
		}

		public void UpdateSelectionItemsProperties()
		{
			_stle.UpdateSelectionItemsProperties();
		}

		/// <summary>
		/// Converts the WPF Rect of doubles to a Forms RectangleF by narrowing each part to float.
		/// A value like 1.25 converts exactly, but values needing more than about seven significant
		/// digits lose precision. Infinite values, as in an empty Rect, stay infinite.
		/// </summary>
		public RectangleF CurrentSelectionArea
		{
			get
			{
				Rect area = _stle.CurrentSelectionArea;
				return new RectangleF((float)area.X, (float)area.Y, (float)area.Width, (float)area.Height);
			}
		}

		public ThermalLabel CreateThermalLabel()
		{
			return _stle.CreateThermalLabel();
		}

		/// <summary>
		/// keepViewRotation defaults to false in both the file and stream overloads, and in both
		/// SaveAsJson overloads. It is passed through unchanged.
		/// </summary>
		public void Save(string fileName, bool keepViewRotation = false)
		{
			_stle.Save(fileName, keepViewRotation);
		}

		public void Save(System.IO.Stream stream, bool keepViewRotation = false)
		{
			_stle.Save(stream, keepViewRotation);
		}

		public void SaveAsJson(string fileName, bool keepViewRotation = false)
		{
			_stle.SaveAsJson(fileName, keepViewRotation);
		}

		public void SaveAsJson(System.IO.Stream stream, bool keepViewRotation = false)
		{
			_stle.SaveAsJson(stream, keepViewRotation);
		}

		public void LockSelectedItems()
		{
			_stle.LockSelectedItems();
		}

		public void UnlockSelectedItems()
		{
			_stle.UnlockSelectedItems();
		}

		/// <summary>
		/// index is handed to the inner editor as given. This wrapper does no range check.
		/// </summary>
		public void InsertItem(int index, Item item)
		{
			_stle.InsertItem(index, item);
		}

		public void InsertItemsRange(int index, List<Item> items)
		{
			_stle.InsertItemsRange(index, items);
		}

		public void AddItem(Item item)
		{
			_stle.AddItem(item);
		}

		/// <summary>
		/// Uses InsertItemsRange with int.MaxValue as the position instead of a separate add call.
		/// Where the items land then depends on how the inner editor treats an index beyond its
		/// item count.
		/// </summary>
		public void AddItemsRange(List<Item> items)
		{
			_stle.InsertItemsRange(int.MaxValue, items);
		}

		public bool ValidateOutOfLabelItems()
		{
			return _stle.ValidateOutOfLabelItems();
		}

		public ThermalLabel RotateLabel(ThermalLabel thermalLabel, Rotate currentRotateView, Rotate newRotateView)
		{
			return _stle.RotateLabel(thermalLabel, currentRotateView, newRotateView);
		}

		public void SnapToGridAll()
		{
			_stle.SnapToGridAll();
		}

		public void SnapToGridByCurrentSelection()
		{
			_stle.SnapToGridByCurrentSelection();
		}

		public void SnapToGridByItemName(string itemName)
		{
			_stle.SnapToGridByItemName(itemName);
		}

		public void SnapToGridByItemIndex(int itemIndex)
		{
			_stle.SnapToGridByItemIndex(itemIndex);
		}

		public event EventHandler SelectionChanged;

		public event EventHandler SelectionItemPropertyChanged;

		public event EventHandler SelectionAreaChanged;

		public event EventHandler NewItemCreated;

		public event CancelEventHandler CurrentSelectionBeforeDelete;

		public event EventHandler CurrentSelectionAfterDelete;

		public event TextChangedEventHandler CurrentSelectionTextChanged;

		public event EventHandler LabelLoaded;

		/// <summary>
		/// Setting ActiveToolItem alongside ActiveTool is left to callers. Both properties are
		/// independent pass-throughs with no coupling in this wrapper.
		/// </summary>
		[DefaultValue(typeof(EditorTool), "Pointer")]
		[Description("Gets or sets the current active tool of the editor. Default is the Pointer tool used for selection action mainly.")]
		[Category("Editor UI")]
		public EditorTool ActiveTool
		{
			get { return _stle.ActiveTool; }
			set { _stle.ActiveTool = value; }
		}

		public Item ActiveToolItem
		{
			get { return _stle.ActiveToolItem; }
			set { _stle.ActiveToolItem = value; }
		}

		/// <summary>
		/// Each color property below follows this pattern. The Drawing color is stored for the
		/// getter, then converted and pushed as a Media color or, for backgrounds, as a new
		/// SolidColorBrush.
		/// </summary>
		[Description("Gets or sets the background color for the editor's rulers. Default is SystemColors.Control")]
		[Category("Editor UI")]
		public Drw.Color RulerBackColor
		{
			get { return _rulerBackColor; }
			set
			{
				_rulerBackColor = value;
				_stle.RulerBackground = ToSolidColorBrush(value);
			}
		}

		[Description("Gets or sets the color for the lines which compose the editor's rulers.")]
		[Category("Editor UI")]
		public Drw.Color RulerLinesColor
		{
			get { return _rulerLinesColor; }
			set
			{
				_rulerLinesColor = value;
				_stle.RulerLinesColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the foreground color for the number tags of the editor's rulers.")]
		[Category("Editor UI")]
		public Drw.Color RulerForeColor
		{
			get { return _rulerForeColor; }
			set
			{
				_rulerForeColor = value;
				_stle.RulerForeColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the background color for the selection zone of the editor's rulers.")]
		[Category("Editor UI")]
		public Drw.Color RulerSelectionColor
		{
			get { return _rulerSelectionColor; }
			set
			{
				_rulerSelectionColor = value;
				_stle.RulerSelectionColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the background color for the label document on the editor's surface. Default is White.")]
		[Category("Editor UI")]
		public Drw.Color LabelDocumentFrameBackColor
		{
			get { return _labelDocumentFrameBackColor; }
			set
			{
				_labelDocumentFrameBackColor = value;
				_stle.LabelDocumentFrameBackground = ToSolidColorBrush(value);
			}
		}

		[Description("Gets or sets the background image for the label document on the editor's surface. Default is empty.")]
		[Category("Editor UI")]
		public string LabelDocumentFrameBackgroundImage
		{
			get { return _labelDocumentFrameBackgroundImage; }
			set
			{
				// The path string is cached before the brush is built, so the getter returns it
				// even if building the brush fails.
				_labelDocumentFrameBackgroundImage = value;
				if (string.IsNullOrEmpty(value))
				{
					// Null or empty restores a plain white brush. This replaces any color set
					// through LabelDocumentFrameBackColor, while that property's getter still
					// reports its old cached color.
					_stle.LabelDocumentFrameBackground = System.Windows.Media.Brushes.White;
					return;
				}
				// new Uri accepts an absolute URI or a full file path, but throws
				// UriFormatException for a relative name such as a bare file name. This brush and
				// LabelDocumentFrameBackColor set the same inner property, so whichever setter
				// runs last decides the frame background.
				_stle.LabelDocumentFrameBackground = new ImageBrush(new BitmapImage(new Uri(value)));
			}
		}

		[Description("Gets or sets the border color for the label document frame on the editor's surface. Default is White.")]
		[Category("Editor UI")]
		public Drw.Color LabelDocumentFrameBorderColor
		{
			get { return _labelDocumentFrameBorderColor; }
			set
			{
				_labelDocumentFrameBorderColor = value;
				_stle.LabelDocumentFrameBorderColor = ToMediaColor(value);
			}
		}

		[DefaultValue(0.5)]
		[Description("Gets or sets the thickness of the label document frame's border on the editor's surface. Default is 0.5.")]
		[Category("Editor UI")]
		public double LabelDocumentFrameBorderThickness
		{
			// This property has no backing field. The getter reads the inner editor each time, so
			// it always shows the editor's current value, unlike the cached color properties.
			get { return _stle.LabelDocumentFrameBorderThickness; }
			set { _stle.LabelDocumentFrameBorderThickness = value; }
		}

		[DefaultValue(10d)]
		[Description("Gets or sets the radii of the corners of the label document frame. Default value is 10.")]
		[Category("Editor UI")]
		public double LabelDocumentFrameCornerRadius
		{
			get { return _stle.LabelDocumentFrameCornerRadius; }
			set { _stle.LabelDocumentFrameCornerRadius = value; }
		}

		[DefaultValue("")]
		[Description("Gets or sets the image file name to display on the editor's surface when the source of an ImageItem cannot be found.")]
		[Category("Editor UI")]
		public string NoImageFileName
		{
			get { return _stle.NoImageFileName; }
			set { _stle.NoImageFileName = value; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets whether TextItem objects can enter in Edit Mode. Default is true.")]
		[Category("Editor UI")]
		public bool TextItemEditModeEnabled
		{
			get { return _stle.TextItemEditModeEnabled; }
			set { _stle.TextItemEditModeEnabled = value; }
		}

		[Description("Gets or sets the background color for the adorner's handlers. Default is Green.")]
		[Category("Editor UI")]
		public Drw.Color AdornerHandlerBackColor
		{
			get { return _adornerHandlerBackColor; }
			set
			{
				_adornerHandlerBackColor = value;
				_stle.AdornerHandlerBackColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the background color for the adorner's handlers when the mouse pointer is over them. Default is Red.")]
		[Category("Editor UI")]
		public Drw.Color AdornerHandlerHoverBackColor
		{
			get { return _adornerHandlerHoverBackColor; }
			set
			{
				_adornerHandlerHoverBackColor = value;
				_stle.AdornerHandlerHoverBackColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color for the adorner's handlers. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color AdornerHandlerBorderColor
		{
			get { return _adornerHandlerBorderColor; }
			set
			{
				_adornerHandlerBorderColor = value;
				_stle.AdornerHandlerBorderColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color for the adorner's frame. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color AdornerFrameBorderColor
		{
			get { return _adornerFrameBorderColor; }
			set
			{
				_adornerFrameBorderColor = value;
				_stle.AdornerFrameBorderColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color for the selection adorner's frame.")]
		[Category("Editor UI")]
		public Drw.Color AdornerSelectionBorderColor
		{
			get { return _adornerSelectionBorderColor; }
			set
			{
				_adornerSelectionBorderColor = value;
				_stle.AdornerSelectionBorderColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the background color for the selection adorner's frame.")]
		[Category("Editor UI")]
		public Drw.Color AdornerSelectionBackColor
		{
			get { return _adornerSelectionBackColor; }
			set
			{
				_adornerSelectionBackColor = value;
				_stle.AdornerSelectionBackColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the color used to paint the duplex flip icon. Default is Gray.")]
		[Category("Editor UI")]
		public Drw.Color DuplexFlipColor
		{
			get { return _duplexFlipColor; }
			set
			{
				_duplexFlipColor = value;
				_stle.DuplexFlipColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the color used to paint the duplex flip icon when the mouse pointer is over it. Default is DodgerBlue.")]
		[Category("Editor UI")]
		public Drw.Color DuplexFlipHoverColor
		{
			get { return _duplexFlipHoverColor; }
			set
			{
				_duplexFlipHoverColor = value;
				_stle.DuplexFlipHoverColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the color used to paint the \"Front Side\"/\"Back Side\" legend text. Default is Gray.")]
		[Category("Editor UI")]
		public Drw.Color DuplexLegendsForeColor
		{
			get { return _duplexLegendsForeColor; }
			set
			{
				_duplexLegendsForeColor = value;
				_stle.DuplexLegendsForeColor = ToMediaColor(value);
			}
		}

		[DefaultValue(true)]
		[Description("Gets or sets whether the text legends of adorners are visible or not. Default is true.")]
		[Category("Editor UI")]
		public bool AdornerLegendsVisible
		{
			get { return _adornerLegendsVisible; }
			set
			{
				_adornerLegendsVisible = value;
				_stle.AdornerLegendsVisible = value;
			}
		}

		[DefaultValue("Courier New")]
		[Description("Gets or sets the font name of the size legends (width/height) of adorners. Default is Courier New.")]
		[Category("Editor UI")]
		public string AdornerLegendsFontName
		{
			get { return _adornerLegendsFontName; }
			set
			{
				// Null, empty or whitespace input such as "  " is stored as Courier New. The
				// getter then returns Courier New rather than the blank value, and the WPF
				// FontFamily is built from the stored name.
				_adornerLegendsFontName = string.IsNullOrWhiteSpace(value) ? "Courier New" : value;
				_stle.AdornerLegendsFontFamily = new System.Windows.Media.FontFamily(_adornerLegendsFontName);
			}
		}

		[DefaultValue(11d)]
		[Description("Gets or sets the font size of the size legends (width/height) of adorners. Must be greater than zero. Default is 11.")]
		[Category("Editor UI")]
		public double AdornerLegendsFontSize
		{
			get { return _adornerLegendsFontSize; }
			set
			{
				// The inner editor is updated before the field. If it rejects a value and throws,
				// the cached size keeps its previous value and the two stay consistent.
				_stle.AdornerLegendsFontSize = value;
				_adornerLegendsFontSize = value;
			}
		}

		[Description("Gets or sets the color of the size legends (width/height) of adorners. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color AdornerLegendsForeColor
		{
			get { return _adornerLegendsForeColor; }
			set
			{
				_adornerLegendsForeColor = value;
				_stle.AdornerLegendsForeColor = ToMediaColor(value);
			}
		}

		/// <summary>
		/// A live pass-through with no cache, so the getter shows the inner editor's current zoom.
		/// </summary>
		[DefaultValue(100)]
		[Description("Gets or sets the zoom percentage level of the editor's content. The valid range for zoom is 0% - 1000% (0% means zoom to the whole document). Default is 100 which means normal size.")]
		[Category("Appearance")]
		public double Zoom
		{
			get { return _stle.Zoom; }
			set { _stle.Zoom = value; }
		}

		[DefaultValue(5)]
		[Description("Gets or sets the angle snap used for items' rotation.")]
		[Category("Editor UI")]
		public int AngleSnap
		{
			get { return _stle.AngleSnap; }
			set { _stle.AngleSnap = value; }
		}

		[DefaultValue(0d)]
		[Description("Gets or sets the DPI value which will be used for processing the ImageItem objects on the editor's surface. 0 (Auto) resolves it automatically based on the zoom, the monitor scale factor and the resolution of each source image. Default is 0 (Auto).")]
		[Category("Editor UI")]
		public double ImageProcessingDpi
		{
			get { return _stle.ImageProcessingDpi; }
			set { _stle.ImageProcessingDpi = value; }
		}

		[DefaultValue(0d)]
		[Description("Gets or sets the DPI value which will be used for processing the ImageItem objects with ConvertToMonochrome enabled when ImageProcessingDpi is 0 (Auto). It should match the target printer resolution so the dithering shown on the editor's surface matches the printed output. Set it to 0 for processing them like color images i.e. based on the zoom. Default is 0 (Auto).")]
		[Category("Editor UI")]
		public double ImageProcessingMonochromeDpi
		{
			get { return _stle.ImageProcessingMonochromeDpi; }
			set { _stle.ImageProcessingMonochromeDpi = value; }
		}

		[DefaultValue("")]
		[Description("Gets or sets the image file name to display on the editor's surface for a RFIDTagItem.")]
		[Category("Editor UI")]
		public string RFIDTagImageFileName
		{
			get { return _stle.RFIDTagImageFileName; }
			set { _stle.RFIDTagImageFileName = value; }
		}

		[Description("Gets or sets the background color of the Component Tray. Default is WhiteSmoke.")]
		[Category("Editor UI")]
		public Drw.Color TrayBackColor
		{
			get { return _trayBackColor; }
			set
			{
				_trayBackColor = value;
				_stle.TrayBackColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color of the Component Tray. Default is Silver.")]
		[Category("Editor UI")]
		public Drw.Color TrayBorderColor
		{
			get { return _trayBorderColor; }
			set
			{
				_trayBorderColor = value;
				_stle.TrayBorderColor = ToMediaColor(value);
			}
		}

		[DefaultValue(32d)]
		[Description("Gets or sets the width/height (in DIU) of each icon inside the Component Tray. Default is 32.")]
		[Category("Editor UI")]
		public double TrayIconSize
		{
			get { return _stle.TrayIconSize; }
			set { _stle.TrayIconSize = value; }
		}

		[DefaultValue(12d)]
		[Description("Gets or sets the vertical gap (in DIU) between the label canvas and the Component Tray. Default is 12.")]
		[Category("Editor UI")]
		public double TrayFrameGap
		{
			get { return _stle.TrayFrameGap; }
			set { _stle.TrayFrameGap = value; }
		}

		[DefaultValue("")]
		[Description("Gets or sets the image file name used as the icon for a LiteralItem when placed inside the Component Tray.")]
		[Category("Editor UI")]
		public string LiteralImageFileName
		{
			get { return _stle.LiteralImageFileName; }
			set { _stle.LiteralImageFileName = value; }
		}

		[DefaultValue("")]
		[Description("Gets or sets vector icon data (WPF Path Mini-Language) for a RFIDTagItem's icon inside the Component Tray. Takes precedence over RFIDTagImageFileName when specified.")]
		[Category("Editor UI")]
		public string RFIDTagVectorIconData
		{
			get { return _stle.RFIDTagVectorIconData; }
			set { _stle.RFIDTagVectorIconData = value; }
		}

		[Description("Gets or sets the fill color used for RFIDTagVectorIconData. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color RFIDTagVectorIconColor
		{
			get { return _rfidTagVectorIconColor; }
			set
			{
				_rfidTagVectorIconColor = value;
				_stle.RFIDTagVectorIconColor = ToMediaColor(value);
			}
		}

		[DefaultValue("")]
		[Description("Gets or sets vector icon data (WPF Path Mini-Language) for a LiteralItem's icon inside the Component Tray. Takes precedence over LiteralImageFileName when specified.")]
		[Category("Editor UI")]
		public string LiteralVectorIconData
		{
			get { return _stle.LiteralVectorIconData; }
			set { _stle.LiteralVectorIconData = value; }
		}

		[Description("Gets or sets the fill color used for LiteralVectorIconData. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color LiteralVectorIconColor
		{
			get { return _literalVectorIconColor; }
			set
			{
				_literalVectorIconColor = value;
				_stle.LiteralVectorIconColor = ToMediaColor(value);
			}
		}

		[DefaultValue(0d)]
		[Description("Gets or sets the size of the grid in current unit. Default is zero.")]
		[Category("Editor UI")]
		public double GridSize
		{
			get { return _stle.GridSize; }
			set { _stle.GridSize = value; }
		}

		[DefaultValue(false)]
		[Description("Gets or sets whether grid is displayed. Default is false.")]
		[Category("Editor UI")]
		public bool ShowGrid
		{
			get { return _stle.ShowGrid; }
			set { _stle.ShowGrid = value; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets whether true is displayed. Default is true.")]
		[Category("Editor UI")]
		public bool ShowRuler
		{
			get { return _stle.ShowRuler; }
			set { _stle.ShowRuler = value; }
		}

		[DefaultValue(false)]
		[Description("Gets or sets whether items will be placed and sized according to the divisions of the grid. Default is false.")]
		[Category("Editor UI")]
		public bool SnapToGrid
		{
			get { return _stle.SnapToGrid; }
			set { _stle.SnapToGrid = value; }
		}

		[DefaultValue(false)]
		[Description("Gets or sets whether the current selected items will be placed according to the edges of nearby items. Default is false.")]
		[Category("Editor UI")]
		public bool SnapToItems
		{
			get { return _stle.SnapToItems; }
			set { _stle.SnapToItems = value; }
		}

		[DefaultValue(0.01)]
		[Description("Gets or sets the short step size in current unit when any of the arrow keys are pressed. Default is 0.01 inch.")]
		[Category("Editor UI")]
		public double ArrowKeysShortStep
		{
			get { return _stle.ArrowKeysShortStep; }
			set { _stle.ArrowKeysShortStep = value; }
		}

		[DefaultValue(0.1)]
		[Description("Gets or sets the large step size in current unit when any of the arrow keys and the control key are pressed. Default is 0.1 inch.")]
		[Category("Editor UI")]
		public double ArrowKeysLargeStep
		{
			get { return _stle.ArrowKeysLargeStep; }
			set { _stle.ArrowKeysLargeStep = value; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets whether the `out of label` adorner are visible or not. Default is true.")]
		[Category("Editor UI")]
		public bool AdornerOutOfLabelVisible
		{
			get { return _stle.AdornerOutOfLabelVisible; }
			set { _stle.AdornerOutOfLabelVisible = value; }
		}

		[Description("Gets or sets the color for the `out of label` adorner's frame. Default is Red.")]
		[Category("Editor UI")]
		public Drw.Color AdornerOutOfLabelColor
		{
			get { return _adornerOutOfLabelColor; }
			set
			{
				_adornerOutOfLabelColor = value;
				_stle.AdornerOutOfLabelColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the background color of the Item tooltip. Default is #F5F5F5.")]
		[Category("Editor UI")]
		public Drw.Color ItemToolTipBackColor
		{
			get { return _itemToolTipBackColor; }
			set
			{
				_itemToolTipBackColor = value;
				_stle.ItemToolTipBackColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color of the Item tooltip. Default is #808080.")]
		[Category("Editor UI")]
		public Drw.Color ItemToolTipBorderColor
		{
			get { return _itemToolTipBorderColor; }
			set
			{
				_itemToolTipBorderColor = value;
				_stle.ItemToolTipBorderColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color of the Item tooltip. Default is Black.")]
		[Category("Editor UI")]
		public Drw.Color ItemToolTipForeColor
		{
			get { return _itemToolTipForeColor; }
			set
			{
				_itemToolTipForeColor = value;
				_stle.ItemToolTipForeColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the border color of the Item tooltip. Default is OrangeRed.")]
		[Category("Editor UI")]
		public Drw.Color ItemIndexToolTipForeColor
		{
			get { return _itemIndexToolTipForeColor; }
			set
			{
				_itemIndexToolTipForeColor = value;
				_stle.ItemIndexToolTipForeColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the snap to items guideline color.")]
		[Category("Editor UI")]
		public Drw.Color GuidelineColor
		{
			get { return _guidelineColor; }
			set
			{
				_guidelineColor = value;
				_stle.GuidelineColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the grid color.")]
		[Category("Editor UI")]
		public Drw.Color GridColor
		{
			get { return _gridColor; }
			set
			{
				_gridColor = value;
				_stle.GridColor = ToMediaColor(value);
			}
		}

		[Description("Gets or sets the grid type.")]
		[Category("Editor UI")]
		public GridType GridType
		{
			// Cached like the colors but pushed without conversion, because the inner editor takes
			// the same enum type.
			get { return _gridType; }
			set
			{
				_gridType = value;
				_stle.GridType = value;
			}
		}

		[Description("Gets or sets the color for the RepeaterItem adorner's frame. Default is DeepSkyBlue.")]
		[Category("Editor UI")]
		public Drw.Color RepeaterItemColor
		{
			get { return _repeaterItemColor; }
			set
			{
				_repeaterItemColor = value;
				_stle.RepeaterItemColor = ToMediaColor(value);
			}
		}

		[DefaultValue(false)]
		[Description("Gets or sets whether the internal clipboard actions are recorded. Default is false.")]
		[Category("Editor UI")]
		public bool DisableClipboard
		{
			get { return _stle.DisableClipboard; }
			set { _stle.DisableClipboard = value; }
		}

		[DefaultValue(false)]
		[Description("Gets or sets whether to allow partial hit test selection. Default is false.")]
		[Category("Editor UI")]
		public bool AllowPartialHitTestSelection
		{
			get { return _stle.AllowPartialHitTestSelection; }
			set { _stle.AllowPartialHitTestSelection = value; }
		}

		[DefaultValue(false)]
		[Description("Gets or sets the keyboard shortcuts to be disabled. Default is None.")]
		[Category("Editor UI")]
		public KeyboardShortcuts DisableShortcuts
		{
			get { return _stle.DisableShortcuts; }
			set { _stle.DisableShortcuts = value; }
		}

		[Description("Gets or sets the background color for the label document margin area on the editor's surface. Default is LightBlue.")]
		[Category("Editor UI")]
		public Drw.Color LabelDocumentMarginColor
		{
			get { return _labelDocumentMarginColor; }
			set
			{
				_labelDocumentMarginColor = value;
				_stle.LabelDocumentMarginColor = ToMediaColor(value);
			}
		}

		/// <summary>
		/// Copies the four channel bytes one to one. For example, Drawing FromArgb(32, Black)
		/// becomes Media A=32, R=0, G=0, B=0. A named Drawing color keeps only its ARGB value, not
		/// its name.
		/// </summary>
		System.Windows.Media.Color ToMediaColor(Drw.Color color)
		{
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		/// <summary>
		/// A new brush is created on every call, so each setter hands the inner editor a fresh
		/// brush object rather than a shared one.
		/// </summary>
		SolidColorBrush ToSolidColorBrush(Drw.Color color)
		{
			return new SolidColorBrush(ToMediaColor(color));
		}

		/// <summary>
		/// Read-only. This wrapper changes the rotation only through RotateView, and
		/// ViewRotationChanged relays the inner notification.
		/// </summary>
		public Rotate ViewRotation
		{
			get { return _stle.ViewRotation; }
		}

		public event EventHandler ViewRotationChanged;

		public event EventHandler ActiveDuplexSideChanged;

		/// <summary>
		/// These events use the inner editor's delegate types. The constructor's relay lambdas can
		/// therefore pass argument objects straight through without wrapping them.
		/// </summary>
		public event DuplexOutOfBoundsEventHandler DuplexItemsOutOfBounds;

		public event DuplexItemSideChangedEventHandler DuplexItemSideChanged;

		public event BeforeDuplexDesignDisabledEventHandler BeforeDuplexDesignDisabled;

		/// <summary>
		/// The requested rotation goes straight to the inner editor. ViewRotation then reads the
		/// result back from there.
		/// </summary>
		public void RotateView(Rotate viewRotation)
		{
			_stle.RotateView(viewRotation);
		}

		[DefaultValue(0.1)]
		[Description("Gets or sets the opacity factor applied to all the reference icons used by the editor. A value of 0.0 makes the icons completely transparent, while a value of 1.0 makes the icons completely opaque. Default is 1.0.")]
		[Category("Editor UI")]
		public double RefIconsOpacity
		{
			get { return _stle.RefIconsOpacity; }
			set { _stle.RefIconsOpacity = value; }
		}

		public void UpdateBaseOnI18N()
		{
			_stle.UpdateBaseOnI18N();
		}

		public event EventHandler SelectionTransformStarted;

		public event EventHandler SelectionTransformEnded;

		/// <summary>
		/// A live read of the inner editor's state. SelectionTransformStarted and
		/// SelectionTransformEnded are relayed from the same inner editor.
		/// </summary>
		public bool IsUserTransformingSelection
		{
			get { return _stle.IsUserTransformingSelection; }
		}

		/// <summary>
		/// These static pass-throughs go to the WPF editor type's own static icon strings. A value
		/// set here therefore applies to every editor in the process, whether hosted by this
		/// wrapper or used directly in WPF.
		/// </summary>
		public static string IconDataBound
		{
			get { return wtle.ThermalLabelEditor.IconDataBound; }
			set { wtle.ThermalLabelEditor.IconDataBound = value; }
		}

		public static string IconLocked
		{
			get { return wtle.ThermalLabelEditor.IconLocked; }
			set { wtle.ThermalLabelEditor.IconLocked = value; }
		}

		public static string IconNonEditable
		{
			get { return wtle.ThermalLabelEditor.IconNonEditable; }
			set { wtle.ThermalLabelEditor.IconNonEditable = value; }
		}

		public static string IconExpression
		{
			get { return wtle.ThermalLabelEditor.IconExpression; }
			set { wtle.ThermalLabelEditor.IconExpression = value; }
		}

		public static string IconNotVisible
		{
			get { return wtle.ThermalLabelEditor.IconNotVisible; }
			set { wtle.ThermalLabelEditor.IconNotVisible = value; }
		}

		public static string IconComment
		{
			get { return wtle.ThermalLabelEditor.IconComment; }
			set { wtle.ThermalLabelEditor.IconComment = value; }
		}

		public static string IconReadOnly
		{
			get { return wtle.ThermalLabelEditor.IconReadOnly; }
			set { wtle.ThermalLabelEditor.IconReadOnly = value; }
		}

		public static string IconPrintAsResidentElement
		{
			get { return wtle.ThermalLabelEditor.IconPrintAsResidentElement; }
			set { wtle.ThermalLabelEditor.IconPrintAsResidentElement = value; }
		}

		public static string IconPrintAsResidentElementError
		{
			get { return wtle.ThermalLabelEditor.IconPrintAsResidentElementError; }
			set { wtle.ThermalLabelEditor.IconPrintAsResidentElementError = value; }
		}
	}
}
