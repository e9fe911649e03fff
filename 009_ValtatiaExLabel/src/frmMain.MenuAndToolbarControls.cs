/*
 * Wraps each menu item, separator, toolbar dock area and the toolbars manager of the main form in
 * a property whose setter keeps event subscriptions in step with the object currently stored.
 * Every setter that wires handlers follows one order: detach the handlers from the old object if
 * there is one, store the new value, then attach the same handlers to the new value if it is not
 * null. Cut, Copy, Paste and Redo get both a Click and an EnabledChanged handler, the other
 * command items get Click only, and the toolbars manager gets ToolClick. Separators, group items
 * and dock areas are stored references with no wiring. All setters are marked Synchronized, so
 * assignments on one form instance are serialized, while the getters take no lock.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valtatia.Licensing;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic;
using Neodynamic.Windows.ThermalLabelEditor;
using Valtatia.Logging;
using Timer = System.Windows.Forms.Timer;

namespace Valtatia.ExLabel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Redo is one of four items, with Cut, Copy and Paste, that report both clicks and changes
        /// of their Enabled state to the form. Storing a new item any way other than through this
        /// setter would leave it with neither subscription.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuRedo
        {
            // The getter takes no lock and returns whatever item the last completed or in-progress
            // assignment stored.
            get { return _mnuRedo; }
            // Synchronized on an instance member locks on the form object itself for the whole
            // setter, so two assignments cannot interleave their detach and attach steps. Any
            // other code that locks on this form instance contends with these setters.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Removal with -= matches delegates by target and method, so a delegate built
                // afresh here equals the one added by an earlier call for this same form and
                // removes it.
                EventHandler clickHandler = mnuRedo_Click;
                EventHandler enabledHandler = mnuRedo_EnabledChanged;
                // The null check covers the first assignment, when nothing has been stored yet,
                // and any earlier assignment of null.
                if (_mnuRedo != null)
                {
                    // Detaching must happen before the field is overwritten. Afterwards the old
                    // item is no longer reachable from here, and if it stayed subscribed its
                    // clicks would still run this form's handler and it would keep a reference to
                    // the form alive.
                    _mnuRedo.Click -= clickHandler;
                    _mnuRedo.EnabledChanged -= enabledHandler;
                }
                // Example: storing itemA and then itemB leaves itemA with no handlers from this
                // form, and itemB with one Click and one EnabledChanged subscription. Storing null
                // afterwards detaches itemB and leaves the field null.
                _mnuRedo = value;
                if (_mnuRedo != null)
                {
                    // Reassigning the item that is already stored runs the removal first, so it
                    // ends with exactly one subscription per event rather than two.
                    _mnuRedo.Click += clickHandler;
                    _mnuRedo.EnabledChanged += enabledHandler;
                }
            }
        }

        /// <summary>
        /// Separators carry no handlers, so this setter only stores the reference.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5
        {
            get { return _toolStripMenuItem5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _toolStripMenuItem5 = value; }
        }

        /// <summary>
        /// Same two-event wiring as Redo: Click runs mnuCut_Click, and EnabledChanged runs
        /// mnuCut_EnabledChanged whenever anything toggles the item's Enabled value.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuCut
        {
            get { return _mnuCut; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler clickHandler = mnuCut_Click;
                EventHandler enabledHandler = mnuCut_EnabledChanged;
                if (_mnuCut != null)
                {
                    _mnuCut.Click -= clickHandler;
                    _mnuCut.EnabledChanged -= enabledHandler;
                }
                _mnuCut = value;
                if (_mnuCut != null)
                {
                    _mnuCut.Click += clickHandler;
                    _mnuCut.EnabledChanged += enabledHandler;
                }
            }
        }

        /// <summary>
        /// Copy follows the identical detach, store, attach sequence with its own pair of handlers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuCopy
        {
            get { return _mnuCopy; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler clickHandler = mnuCopy_Click;
                EventHandler enabledHandler = mnuCopy_EnabledChanged;
                if (_mnuCopy != null)
                {
                    _mnuCopy.Click -= clickHandler;
                    _mnuCopy.EnabledChanged -= enabledHandler;
                }
                _mnuCopy = value;
                if (_mnuCopy != null)
                {
                    _mnuCopy.Click += clickHandler;
                    _mnuCopy.EnabledChanged += enabledHandler;
                }
            }
        }

        /// <summary>
        /// Paste uses the same pair of events. Both handlers must be named in the removal block and
        /// in the attach block, or a replaced item would keep one of them.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuPaste
        {
            get { return _mnuPaste; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler clickHandler = mnuPaste_Click;
                EventHandler enabledHandler = mnuPaste_EnabledChanged;
                if (_mnuPaste != null)
                {
                    _mnuPaste.Click -= clickHandler;
                    _mnuPaste.EnabledChanged -= enabledHandler;
                }
                _mnuPaste = value;
                if (_mnuPaste != null)
                {
                    _mnuPaste.Click += clickHandler;
                    _mnuPaste.EnabledChanged += enabledHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6
        {
            get { return _toolStripMenuItem6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _toolStripMenuItem6 = value; }
        }

        /// <summary>
        /// From here on, command items get only a Click handler. The same remove-before-store,
        /// add-after-store order applies, written one step per line.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll
        {
            get { return _mnuSelectAll; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuSelectAll_Click;
                if (_mnuSelectAll != null) _mnuSelectAll.Click -= handler;
                _mnuSelectAll = value;
                if (_mnuSelectAll != null) _mnuSelectAll.Click += handler;
            }
        }

        /// <summary>
        /// The delete-all command is wired exactly like select-all, to its own Click handler.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteAll
        {
            get { return _mnuDeleteAll; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuDeleteAll_Click;
                if (_mnuDeleteAll != null) _mnuDeleteAll.Click -= handler;
                _mnuDeleteAll = value;
                if (_mnuDeleteAll != null) _mnuDeleteAll.Click += handler;
            }
        }

        /// <summary>
        /// Stored without any event wiring.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem s
        {
            get { return _s; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _s = value; }
        }

        /// <summary>
        /// Holds no handler of its own. The alignment commands are attached to the separate edge
        /// items that follow.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuAlign
        {
            get { return _mnuAlign; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuAlign = value; }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignLeftEdges
        {
            get { return _mnuAlignLeftEdges; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Click handler attached to this item carries a tsmi prefix rather than the
                // property's mnu prefix, so searching for mnuAlignLeftEdges_Click finds nothing.
                // Renaming the handler means changing this line as well.
                EventHandler handler = tsmiAlignLeftEdges_Click;
                if (_mnuAlignLeftEdges != null) _mnuAlignLeftEdges.Click -= handler;
                _mnuAlignLeftEdges = value;
                if (_mnuAlignLeftEdges != null) _mnuAlignLeftEdges.Click += handler;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignRightEdges
        {
            get { return _mnuAlignRightEdges; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The right-edge item likewise routes to a tsmi-prefixed handler.
                EventHandler handler = tsmiAlignRightEdges_Click;
                if (_mnuAlignRightEdges != null) _mnuAlignRightEdges.Click -= handler;
                _mnuAlignRightEdges = value;
                if (_mnuAlignRightEdges != null) _mnuAlignRightEdges.Click += handler;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignTopEdges
        {
            get { return _mnuAlignTopEdges; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The top-edge item routes to tsmiAlignTopEdges_Click.
                EventHandler handler = tsmiAlignTopEdges_Click;
                if (_mnuAlignTopEdges != null) _mnuAlignTopEdges.Click -= handler;
                _mnuAlignTopEdges = value;
                if (_mnuAlignTopEdges != null) _mnuAlignTopEdges.Click += handler;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignBottomEdges
        {
            get { return _mnuAlignBottomEdges; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The bottom-edge item routes to tsmiAlignBottomEdges_Click, completing the four
                // edge handlers.
                EventHandler handler = tsmiAlignBottomEdges_Click;
                if (_mnuAlignBottomEdges != null) _mnuAlignBottomEdges.Click -= handler;
                _mnuAlignBottomEdges = value;
                if (_mnuAlignBottomEdges != null) _mnuAlignBottomEdges.Click += handler;
            }
        }

        /// <summary>
        /// Many properties from here on are virtual internal. A derived form in the same assembly
        /// can override them, and an override that does not call this base setter would skip the
        /// detach and attach steps, leaving a new item unwired or an old one still subscribed.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuArrange
        {
            get { return _mnuArrange; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuArrange = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuBringForward
        {
            get { return _mnuBringForward; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Bring forward and send backward each get one Click handler, with names that
                // match their properties.
                EventHandler handler = mnuBringForward_Click;
                if (_mnuBringForward != null) _mnuBringForward.Click -= handler;
                _mnuBringForward = value;
                if (_mnuBringForward != null) _mnuBringForward.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuSendBackward
        {
            get { return _mnuSendBackward; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuSendBackward_Click;
                if (_mnuSendBackward != null) _mnuSendBackward.Click -= handler;
                _mnuSendBackward = value;
                if (_mnuSendBackward != null) _mnuSendBackward.Click += handler;
            }
        }

        /// <summary>
        /// The separator is stored with no wiring.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator5
        {
            get { return _ToolStripSeparator5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolStripSeparator5 = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuBringToFront
        {
            get { return _mnuBringToFront; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Bring to front and send to back are wired the same way, each to its own Click
                // handler.
                EventHandler handler = mnuBringToFront_Click;
                if (_mnuBringToFront != null) _mnuBringToFront.Click -= handler;
                _mnuBringToFront = value;
                if (_mnuBringToFront != null) _mnuBringToFront.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuSendToBack
        {
            get { return _mnuSendToBack; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuSendToBack_Click;
                if (_mnuSendToBack != null) _mnuSendToBack.Click -= handler;
                _mnuSendToBack = value;
                if (_mnuSendToBack != null) _mnuSendToBack.Click += handler;
            }
        }

        /// <summary>
        /// Holds no handler. The two centering commands are attached to the items that follow.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuCenterInLabel
        {
            get { return _mnuCenterInLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuCenterInLabel = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuCenterHorizontally
        {
            get { return _mnuCenterHorizontally; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Horizontal and vertical centering are separate commands, each with its own Click
                // handler.
                EventHandler handler = mnuCenterHorizontally_Click;
                if (_mnuCenterHorizontally != null) _mnuCenterHorizontally.Click -= handler;
                _mnuCenterHorizontally = value;
                if (_mnuCenterHorizontally != null) _mnuCenterHorizontally.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuCenterVertically
        {
            get { return _mnuCenterVertically; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuCenterVertically_Click;
                if (_mnuCenterVertically != null) _mnuCenterVertically.Click -= handler;
                _mnuCenterVertically = value;
                if (_mnuCenterVertically != null) _mnuCenterVertically.Click += handler;
            }
        }

        /// <summary>
        /// Holds no handler. The spacing commands are wired on the two items below.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuSpacing
        {
            get { return _mnuSpacing; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuSpacing = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuSpaceHorizontally
        {
            get { return _mnuSpaceHorizontally; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Like the edge alignments, the spacing items attach tsmi-prefixed handlers, so
                // their names do not follow the property names.
                EventHandler handler = tsmiSpaceHorizontally_Click;
                if (_mnuSpaceHorizontally != null) _mnuSpaceHorizontally.Click -= handler;
                _mnuSpaceHorizontally = value;
                if (_mnuSpaceHorizontally != null) _mnuSpaceHorizontally.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuSpaceVertically
        {
            get { return _mnuSpaceVertically; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = tsmiSpaceVertically_Click;
                if (_mnuSpaceVertically != null) _mnuSpaceVertically.Click -= handler;
                _mnuSpaceVertically = value;
                if (_mnuSpaceVertically != null) _mnuSpaceVertically.Click += handler;
            }
        }

        /// <summary>
        /// Holds no handler. Width, height and both-dimension sizing each attach a separate Click
        /// handler below.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSize
        {
            get { return _mnuMakeSameSize; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuMakeSameSize = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeW
        {
            get { return _mnuMakeSameSizeW; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The W, H and Both variants each need their own handler name in both the removal
                // and the attach lines of their setter.
                EventHandler handler = mnuMakeSameSizeW_Click;
                if (_mnuMakeSameSizeW != null) _mnuMakeSameSizeW.Click -= handler;
                _mnuMakeSameSizeW = value;
                if (_mnuMakeSameSizeW != null) _mnuMakeSameSizeW.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeH
        {
            get { return _mnuMakeSameSizeH; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuMakeSameSizeH_Click;
                if (_mnuMakeSameSizeH != null) _mnuMakeSameSizeH.Click -= handler;
                _mnuMakeSameSizeH = value;
                if (_mnuMakeSameSizeH != null) _mnuMakeSameSizeH.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeBoth
        {
            get { return _mnuMakeSameSizeBoth; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuMakeSameSizeBoth_Click;
                if (_mnuMakeSameSizeBoth != null) _mnuMakeSameSizeBoth.Click -= handler;
                _mnuMakeSameSizeBoth = value;
                if (_mnuMakeSameSizeBoth != null) _mnuMakeSameSizeBoth.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator6
        {
            get { return _ToolStripSeparator6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolStripSeparator6 = value; }
        }

        /// <summary>
        /// Lock and unlock are private rather than virtual internal, so no derived class can
        /// override their setters and bypass the wiring.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuLockSelectedItems
        {
            get { return _mnuLockSelectedItems; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = mnuLockSelectedItems_Click;
                if (_mnuLockSelectedItems != null) _mnuLockSelectedItems.Click -= handler;
                _mnuLockSelectedItems = value;
                if (_mnuLockSelectedItems != null) _mnuLockSelectedItems.Click += handler;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuUnlockSelectedItems
        {
            get { return _mnuUnlockSelectedItems; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unlock is wired to its own handler, separate from lock.
                EventHandler handler = mnuUnlockSelectedItems_Click;
                if (_mnuUnlockSelectedItems != null) _mnuUnlockSelectedItems.Click -= handler;
                _mnuUnlockSelectedItems = value;
                if (_mnuUnlockSelectedItems != null) _mnuUnlockSelectedItems.Click += handler;
            }
        }

        /// <summary>
        /// The options item is stored only. Commands under it attach their own handlers.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem OptionsToolStripMenuItem
        {
            get { return _OptionsToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _OptionsToolStripMenuItem = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuPrintServiceSetup
        {
            get { return _mnuPrintServiceSetup; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Print service setup gets a single Click subscription.
                EventHandler handler = mnuPrintServiceSetup_Click;
                if (_mnuPrintServiceSetup != null) _mnuPrintServiceSetup.Click -= handler;
                _mnuPrintServiceSetup = value;
                if (_mnuPrintServiceSetup != null) _mnuPrintServiceSetup.Click += handler;
            }
        }

        /// <summary>
        /// The help item is stored with no wiring.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuHelp
        {
            get { return _mnuHelp; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuHelp = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuAboutExLabel
        {
            get { return _mnuAboutExLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The about item's Click handler is attached and detached like every other command
                // item here.
                EventHandler handler = mnuAboutExLabel_Click;
                if (_mnuAboutExLabel != null) _mnuAboutExLabel.Click -= handler;
                _mnuAboutExLabel = value;
                if (_mnuAboutExLabel != null) _mnuAboutExLabel.Click += handler;
            }
        }

        /// <summary>
        /// The dock area properties begin with one underscore and their backing fields with two. No
        /// events are wired, so each setter only stores the reference.
        /// </summary>
        virtual internal UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Left
        {
            get { return __frmLabelEditor_Toolbars_Dock_Area_Left; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { __frmLabelEditor_Toolbars_Dock_Area_Left = value; }
        }

        /// <summary>
        /// A single ToolClick subscription on the toolbars manager covers every tool it raises
        /// clicks for, so all of those clicks reach UltraToolbarsManager1_ToolClick whichever tool
        /// fired. The handler name does not follow the property name.
        /// </summary>
        virtual internal UltraToolbarsManager tbmMain
        {
            get { return _tbmMain; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // ToolClickEventHandler is the toolbar library's delegate type, not EventHandler,
                // so the handler must take the library's event-args signature for this assignment
                // to compile.
                ToolClickEventHandler handler = UltraToolbarsManager1_ToolClick;
                if (_tbmMain != null) _tbmMain.ToolClick -= handler;
                _tbmMain = value;
                // Replacing the manager moves the ToolClick subscription to the new instance, and
                // the old manager no longer calls into this form.
                if (_tbmMain != null) _tbmMain.ToolClick += handler;
            }
        }

        virtual internal UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Right
        {
            get { return __frmLabelEditor_Toolbars_Dock_Area_Right; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { __frmLabelEditor_Toolbars_Dock_Area_Right = value; }
        }

        virtual internal UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Bottom
        {
            get { return __frmLabelEditor_Toolbars_Dock_Area_Bottom; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { __frmLabelEditor_Toolbars_Dock_Area_Bottom = value; }
        }

        /// <summary>
        /// The top dock area, like the other three, is a plain stored reference.
        /// </summary>
        virtual internal UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Top
        {
            get { return __frmLabelEditor_Toolbars_Dock_Area_Top; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { __frmLabelEditor_Toolbars_Dock_Area_Top = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuPrintPreview
        {
            get { return _mnuPrintPreview; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Print preview gets one Click handler, with the same detach, store, attach order.
                EventHandler handler = mnuPrintPreview_Click;
                if (_mnuPrintPreview != null) _mnuPrintPreview.Click -= handler;
                _mnuPrintPreview = value;
                if (_mnuPrintPreview != null) _mnuPrintPreview.Click += handler;
            }
        }

        /// <summary>
        /// Stored only. Its child commands, such as user preferences below, wire their own
        /// handlers.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem ToolToolStripMenuItem
        {
            get { return _ToolToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolToolStripMenuItem = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuUserPreferences
        {
            get { return _mnuUserPreferences; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // User preferences follows the single-Click pattern.
                EventHandler handler = mnuUserPreferences_Click;
                if (_mnuUserPreferences != null) _mnuUserPreferences.Click -= handler;
                _mnuUserPreferences = value;
                if (_mnuUserPreferences != null) _mnuUserPreferences.Click += handler;
            }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem OpenExLabelToolStripMenuItem
        {
            get { return _OpenExLabelToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // This item's handler name matches its property name exactly, including the
                // ToolStripMenuItem suffix.
                EventHandler handler = OpenExLabelToolStripMenuItem_Click;
                if (_OpenExLabelToolStripMenuItem != null) _OpenExLabelToolStripMenuItem.Click -= handler;
                _OpenExLabelToolStripMenuItem = value;
                if (_OpenExLabelToolStripMenuItem != null) _OpenExLabelToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Separator, stored with no wiring.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1
        {
            get { return _ToolStripSeparator1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolStripSeparator1 = value; }
        }

        /// <summary>
        /// Holds no handler. Export to PDF below carries the command.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripMenuItem mnuExport
        {
            get { return _mnuExport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _mnuExport = value; }
        }

        virtual internal System.Windows.Forms.ToolStripMenuItem mnuExportToPDF
        {
            get { return _mnuExportToPDF; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Export to PDF attaches one Click handler, removed from the previous item before
                // the new one is stored.
                EventHandler handler = mnuExportToPDF_Click;
                if (_mnuExportToPDF != null) _mnuExportToPDF.Click -= handler;
                _mnuExportToPDF = value;
                if (_mnuExportToPDF != null) _mnuExportToPDF.Click += handler;
            }
        }

        /// <summary>
        /// The last separator is also a plain stored reference.
        /// </summary>
        virtual internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator2
        {
            get { return _ToolStripSeparator2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ToolStripSeparator2 = value; }
        }
    }
}
