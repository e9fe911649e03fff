using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Neodynamic.Windows.Forms.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Every property in this file that names a handler follows the same rule: the setter moves
        /// that handler from the old control to the new one. Setting the property is what connects
        /// the click to its handler. Writing to the backing field directly bypasses this and leaves
        /// the control unwired.
        /// </summary>
        private ToolStripMenuItem mnuCopy
        {
            get
            {
                return _mnuCopy;
            }

            // The lock comes from MethodImplOptions.Synchronized, and on an instance member it is
            // taken on the form itself. Only the setters take it; the getters read the backing
            // field without locking. Any other code that locks on this form shares the same
            // monitor with every setter in this file.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate is built from the same method on the same form each time the
                // setter runs. Delegates compare equal by target and method, so the -= below
                // removes a handler that an earlier call added, even though the instances differ.
                EventHandler value2 = mnuCopy_Click;
                // Detaching from null would throw NullReferenceException, so this runs only when a
                // control was stored before. On the first assignment, no handler is removed.
                if (_mnuCopy != null)
                {
                    _mnuCopy.Click -= value2;
                }

                // The field is swapped between the detach and the attach, so mnuCopy_Click stays
                // subscribed to at most one menu item. If the old item were not detached, it would
                // keep raising the handler after it was replaced.
                _mnuCopy = value;
                if (_mnuCopy != null)
                {
                    // Assigning null leaves the field empty and no handler attached. Assigning the
                    // same item again removes the handler and adds it back, so it still fires once
                    // per click rather than twice.
                    _mnuCopy.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuPaste
        {
            get
            {
                return _mnuPaste;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuPaste_Click;
                if (_mnuPaste != null)
                {
                    _mnuPaste.Click -= value2;
                }

                _mnuPaste = value;
                if (_mnuPaste != null)
                {
                    _mnuPaste.Click += value2;
                }
            }
        }

        /// <summary>
        /// Separators raise no clicks, so this setter only stores the value, as do the other
        /// separator properties.
        /// </summary>
        private ToolStripSeparator toolStripMenuItem6
        {
            get
            {
                return _toolStripMenuItem6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem6 = value;
            }
        }

        private ToolStripMenuItem mnuSelectAll
        {
            get
            {
                return _mnuSelectAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuSelectAll_Click;
                if (_mnuSelectAll != null)
                {
                    _mnuSelectAll.Click -= value2;
                }

                _mnuSelectAll = value;
                if (_mnuSelectAll != null)
                {
                    _mnuSelectAll.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuDeleteAll
        {
            get
            {
                return _mnuDeleteAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuDeleteAll_Click;
                if (_mnuDeleteAll != null)
                {
                    _mnuDeleteAll.Click -= value2;
                }

                _mnuDeleteAll = value;
                if (_mnuDeleteAll != null)
                {
                    _mnuDeleteAll.Click += value2;
                }
            }
        }

        private ToolStripMenuItem s
        {
            get
            {
                return _s;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _s = value;
            }
        }

        /// <summary>
        /// This item only holds the alignment submenu entries. Its setter stores the value and
        /// attaches no Click handler, so clicking the parent runs nothing from this file.
        /// </summary>
        private ToolStripMenuItem mnuAlign
        {
            get
            {
                return _mnuAlign;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuAlign = value;
            }
        }

        private ToolStripMenuItem mnuAlignLeftEdges
        {
            get
            {
                return _mnuAlignLeftEdges;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler's name does not follow the property's name. This item is wired to
                // tsmiAlignLeftEdges_Click, so renaming either the property or the handler means
                // changing this line as well.
                EventHandler value2 = tsmiAlignLeftEdges_Click;
                if (_mnuAlignLeftEdges != null)
                {
                    _mnuAlignLeftEdges.Click -= value2;
                }

                _mnuAlignLeftEdges = value;
                if (_mnuAlignLeftEdges != null)
                {
                    _mnuAlignLeftEdges.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuAlignRightEdges
        {
            get
            {
                return _mnuAlignRightEdges;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = tsmiAlignRightEdges_Click;
                if (_mnuAlignRightEdges != null)
                {
                    _mnuAlignRightEdges.Click -= value2;
                }

                _mnuAlignRightEdges = value;
                if (_mnuAlignRightEdges != null)
                {
                    _mnuAlignRightEdges.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuAlignTopEdges
        {
            get
            {
                return _mnuAlignTopEdges;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = tsmiAlignTopEdges_Click;
                if (_mnuAlignTopEdges != null)
                {
                    _mnuAlignTopEdges.Click -= value2;
                }

                _mnuAlignTopEdges = value;
                if (_mnuAlignTopEdges != null)
                {
                    _mnuAlignTopEdges.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuAlignBottomEdges
        {
            get
            {
                return _mnuAlignBottomEdges;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = tsmiAlignBottomEdges_Click;
                if (_mnuAlignBottomEdges != null)
                {
                    _mnuAlignBottomEdges.Click -= value2;
                }

                _mnuAlignBottomEdges = value;
                if (_mnuAlignBottomEdges != null)
                {
                    _mnuAlignBottomEdges.Click += value2;
                }
            }
        }

        /// <summary>
        /// These members are internal virtual, so a derived form can override the accessor. An
        /// override that does not call the base setter takes over the backing field and any event
        /// wiring done here.
        /// </summary>
        internal virtual ToolStripMenuItem mnuArrange
        {
            get
            {
                return _mnuArrange;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuArrange = value;
            }
        }

        /// <summary>
        /// The bring-forward and send-backward items each get their own handler. The front and back
        /// items further down use separate handlers again, so the four z-order actions do not share
        /// one method.
        /// </summary>
        internal virtual ToolStripMenuItem mnuBringForward
        {
            get
            {
                return _mnuBringForward;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuBringForward_Click;
                if (_mnuBringForward != null)
                {
                    _mnuBringForward.Click -= value2;
                }

                _mnuBringForward = value;
                if (_mnuBringForward != null)
                {
                    _mnuBringForward.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuSendBackward
        {
            get
            {
                return _mnuSendBackward;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuSendBackward_Click;
                if (_mnuSendBackward != null)
                {
                    _mnuSendBackward.Click -= value2;
                }

                _mnuSendBackward = value;
                if (_mnuSendBackward != null)
                {
                    _mnuSendBackward.Click += value2;
                }
            }
        }

        internal virtual ToolStripSeparator ToolStripSeparator5
        {
            get
            {
                return _ToolStripSeparator5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator5 = value;
            }
        }

        internal virtual ToolStripMenuItem mnuBringToFront
        {
            get
            {
                return _mnuBringToFront;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuBringToFront_Click;
                if (_mnuBringToFront != null)
                {
                    _mnuBringToFront.Click -= value2;
                }

                _mnuBringToFront = value;
                if (_mnuBringToFront != null)
                {
                    _mnuBringToFront.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuSendToBack
        {
            get
            {
                return _mnuSendToBack;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuSendToBack_Click;
                if (_mnuSendToBack != null)
                {
                    _mnuSendToBack.Click -= value2;
                }

                _mnuSendToBack = value;
                if (_mnuSendToBack != null)
                {
                    _mnuSendToBack.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuCenterInLabel
        {
            get
            {
                return _mnuCenterInLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuCenterInLabel = value;
            }
        }

        internal virtual ToolStripMenuItem mnuCenterHorizontally
        {
            get
            {
                return _mnuCenterHorizontally;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Center Horizontally item runs tsmiAlignCentersHorizontally_Click. That is a
                // centres-alignment handler, not one named after the centre-in-label menu.
                EventHandler value2 = tsmiAlignCentersHorizontally_Click;
                if (_mnuCenterHorizontally != null)
                {
                    _mnuCenterHorizontally.Click -= value2;
                }

                _mnuCenterHorizontally = value;
                if (_mnuCenterHorizontally != null)
                {
                    _mnuCenterHorizontally.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuCenterVertically
        {
            get
            {
                return _mnuCenterVertically;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Center Vertically item runs tsmiAlignCentersVertically_Click, matching the
                // horizontal item above it.
                EventHandler value2 = tsmiAlignCentersVertically_Click;
                if (_mnuCenterVertically != null)
                {
                    _mnuCenterVertically.Click -= value2;
                }

                _mnuCenterVertically = value;
                if (_mnuCenterVertically != null)
                {
                    _mnuCenterVertically.Click += value2;
                }
            }
        }

        /// <summary>
        /// The spacing parent, like the other submenu parents, has no handler. The actions sit on
        /// the horizontal and vertical spacing items below.
        /// </summary>
        internal virtual ToolStripMenuItem mnuSpacing
        {
            get
            {
                return _mnuSpacing;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuSpacing = value;
            }
        }

        internal virtual ToolStripMenuItem mnuSpaceHorizontally
        {
            get
            {
                return _mnuSpaceHorizontally;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = tsmiSpaceHorizontally_Click;
                if (_mnuSpaceHorizontally != null)
                {
                    _mnuSpaceHorizontally.Click -= value2;
                }

                _mnuSpaceHorizontally = value;
                if (_mnuSpaceHorizontally != null)
                {
                    _mnuSpaceHorizontally.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuSpaceVertically
        {
            get
            {
                return _mnuSpaceVertically;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = tsmiSpaceVertically_Click;
                if (_mnuSpaceVertically != null)
                {
                    _mnuSpaceVertically.Click -= value2;
                }

                _mnuSpaceVertically = value;
                if (_mnuSpaceVertically != null)
                {
                    _mnuSpaceVertically.Click += value2;
                }
            }
        }

        /// <summary>
        /// The same-size parent attaches nothing. The W, H and Both items below each carry their
        /// own handler.
        /// </summary>
        internal virtual ToolStripMenuItem mnuMakeSameSize
        {
            get
            {
                return _mnuMakeSameSize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuMakeSameSize = value;
            }
        }

        /// <summary>
        /// The W item runs mnuMakeSameSizeW_Click. The H and Both variants each run their own
        /// method, not a shared one with a parameter.
        /// </summary>
        internal virtual ToolStripMenuItem mnuMakeSameSizeW
        {
            get
            {
                return _mnuMakeSameSizeW;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuMakeSameSizeW_Click;
                if (_mnuMakeSameSizeW != null)
                {
                    _mnuMakeSameSizeW.Click -= value2;
                }

                _mnuMakeSameSizeW = value;
                if (_mnuMakeSameSizeW != null)
                {
                    _mnuMakeSameSizeW.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuMakeSameSizeH
        {
            get
            {
                return _mnuMakeSameSizeH;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuMakeSameSizeH_Click;
                if (_mnuMakeSameSizeH != null)
                {
                    _mnuMakeSameSizeH.Click -= value2;
                }

                _mnuMakeSameSizeH = value;
                if (_mnuMakeSameSizeH != null)
                {
                    _mnuMakeSameSizeH.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem mnuMakeSameSizeBoth
        {
            get
            {
                return _mnuMakeSameSizeBoth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuMakeSameSizeBoth_Click;
                if (_mnuMakeSameSizeBoth != null)
                {
                    _mnuMakeSameSizeBoth.Click -= value2;
                }

                _mnuMakeSameSizeBoth = value;
                if (_mnuMakeSameSizeBoth != null)
                {
                    _mnuMakeSameSizeBoth.Click += value2;
                }
            }
        }

        internal virtual ToolStripSeparator ToolStripSeparator6
        {
            get
            {
                return _ToolStripSeparator6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator6 = value;
            }
        }

        /// <summary>
        /// Lock and unlock are two separate items with separate handlers, not a single toggle.
        /// </summary>
        private ToolStripMenuItem mnuLockSelectedItems
        {
            get
            {
                return _mnuLockSelectedItems;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuLockSelectedItems_Click;
                if (_mnuLockSelectedItems != null)
                {
                    _mnuLockSelectedItems.Click -= value2;
                }

                _mnuLockSelectedItems = value;
                if (_mnuLockSelectedItems != null)
                {
                    _mnuLockSelectedItems.Click += value2;
                }
            }
        }

        private ToolStripMenuItem mnuUnlockSelectedItems
        {
            get
            {
                return _mnuUnlockSelectedItems;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuUnlockSelectedItems_Click;
                if (_mnuUnlockSelectedItems != null)
                {
                    _mnuUnlockSelectedItems.Click -= value2;
                }

                _mnuUnlockSelectedItems = value;
                if (_mnuUnlockSelectedItems != null)
                {
                    _mnuUnlockSelectedItems.Click += value2;
                }
            }
        }

        /// <summary>
        /// The Options parent has no handler. Its setup and preferences entries wire their own.
        /// </summary>
        internal virtual ToolStripMenuItem OptionsToolStripMenuItem
        {
            get
            {
                return _OptionsToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _OptionsToolStripMenuItem = value;
            }
        }

        /// <summary>
        /// mnuPrintServiceSetup_Click runs whenever this item is clicked, once the item has been
        /// assigned through this property.
        /// </summary>
        internal virtual ToolStripMenuItem mnuPrintServiceSetup
        {
            get
            {
                return _mnuPrintServiceSetup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuPrintServiceSetup_Click;
                if (_mnuPrintServiceSetup != null)
                {
                    _mnuPrintServiceSetup.Click -= value2;
                }

                _mnuPrintServiceSetup = value;
                if (_mnuPrintServiceSetup != null)
                {
                    _mnuPrintServiceSetup.Click += value2;
                }
            }
        }

        /// <summary>
        /// The Help parent only groups its items. The about entry below carries the handler.
        /// </summary>
        internal virtual ToolStripMenuItem mnuHelp
        {
            get
            {
                return _mnuHelp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuHelp = value;
            }
        }

        internal virtual ToolStripMenuItem mnuAboutExLabel
        {
            get
            {
                return _mnuAboutExLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuAboutExLabel_Click;
                if (_mnuAboutExLabel != null)
                {
                    _mnuAboutExLabel.Click -= value2;
                }

                _mnuAboutExLabel = value;
                if (_mnuAboutExLabel != null)
                {
                    _mnuAboutExLabel.Click += value2;
                }
            }
        }

        /// <summary>
        /// The dock areas hold the toolbar manager's docked toolbars. Their setters only store the
        /// control and subscribe to nothing.
        /// </summary>
        internal virtual UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Left
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Left;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Left = value;
            }
        }

        /// <summary>
        /// Unlike the menu items, this property subscribes to ToolClick rather than Click, using
        /// the Infragistics ToolClickEventHandler delegate type.
        /// </summary>
        internal virtual UltraToolbarsManager tbmMain
        {
            get
            {
                return _tbmMain;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // All toolbar buttons owned by this manager report through the single ToolClick
                // event. UltraToolbarsManager1_ToolClick therefore serves every tool, and the tool
                // has to be told apart inside that handler. Replacing the manager moves the whole
                // toolbar's click handling to the new instance.
                ToolClickEventHandler value2 = UltraToolbarsManager1_ToolClick;
                if (_tbmMain != null)
                {
                    _tbmMain.ToolClick -= value2;
                }

                _tbmMain = value;
                if (_tbmMain != null)
                {
                    _tbmMain.ToolClick += value2;
                }
            }
        }

        internal virtual UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Right
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Right;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Right = value;
            }
        }

        internal virtual UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Bottom
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Bottom;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Bottom = value;
            }
        }

        internal virtual UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Top
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Top;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Top = value;
            }
        }

        /// <summary>
        /// Print preview has its own Click handler, separate from the toolbar's ToolClick routing
        /// through tbmMain.
        /// </summary>
        internal virtual ToolStripMenuItem mnuPrintPreview
        {
            get
            {
                return _mnuPrintPreview;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuPrintPreview_Click;
                if (_mnuPrintPreview != null)
                {
                    _mnuPrintPreview.Click -= value2;
                }

                _mnuPrintPreview = value;
                if (_mnuPrintPreview != null)
                {
                    _mnuPrintPreview.Click += value2;
                }
            }
        }

        /// <summary>
        /// The editor setter only stores the control. No event is attached here, so replacing
        /// tleEditor does not carry over subscriptions made on the previous instance.
        /// </summary>
        internal virtual ThermalLabelEditor tleEditor
        {
            get
            {
                return _tleEditor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tleEditor = value;
            }
        }

        internal virtual ToolStripMenuItem ToolToolStripMenuItem
        {
            get
            {
                return _ToolToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolToolStripMenuItem = value;
            }
        }

        internal virtual ToolStripMenuItem mnuUserPreferences
        {
            get
            {
                return _mnuUserPreferences;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuUserPreferences_Click;
                if (_mnuUserPreferences != null)
                {
                    _mnuUserPreferences.Click -= value2;
                }

                _mnuUserPreferences = value;
                if (_mnuUserPreferences != null)
                {
                    _mnuUserPreferences.Click += value2;
                }
            }
        }

        /// <summary>
        /// OpenExLabelToolStripMenuItem_Click is attached here. The handler's name matches the
        /// property's, unlike the alignment items.
        /// </summary>
        internal virtual ToolStripMenuItem OpenExLabelToolStripMenuItem
        {
            get
            {
                return _OpenExLabelToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = OpenExLabelToolStripMenuItem_Click;
                if (_OpenExLabelToolStripMenuItem != null)
                {
                    _OpenExLabelToolStripMenuItem.Click -= value2;
                }

                _OpenExLabelToolStripMenuItem = value;
                if (_OpenExLabelToolStripMenuItem != null)
                {
                    _OpenExLabelToolStripMenuItem.Click += value2;
                }
            }
        }

        internal virtual ToolStripSeparator ToolStripSeparator1
        {
            get
            {
                return _ToolStripSeparator1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator1 = value;
            }
        }

        /// <summary>
        /// The Export parent has no handler. Only the PDF entry below acts on a click.
        /// </summary>
        internal virtual ToolStripMenuItem mnuExport
        {
            get
            {
                return _mnuExport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuExport = value;
            }
        }

        internal virtual ToolStripMenuItem mnuExportToPDF
        {
            get
            {
                return _mnuExportToPDF;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = mnuExportToPDF_Click;
                if (_mnuExportToPDF != null)
                {
                    _mnuExportToPDF.Click -= value2;
                }

                _mnuExportToPDF = value;
                if (_mnuExportToPDF != null)
                {
                    _mnuExportToPDF.Click += value2;
                }
            }
        }

        internal virtual ToolStripSeparator ToolStripSeparator2
        {
            get
            {
                return _ToolStripSeparator2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator2 = value;
            }
        }

        internal virtual ToolStripSeparator ToolStripSeparator3
        {
            get
            {
                return _ToolStripSeparator3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator3 = value;
            }
        }

        internal virtual ToolStripMenuItem cmGroup
        {
            get
            {
                return _cmGroup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The grouping item uses the cm prefix but runs mnuGroupSelectedItems_Click. Any
                // other control wired to that method shares the same action.
                EventHandler value2 = mnuGroupSelectedItems_Click;
                if (_cmGroup != null)
                {
                    _cmGroup.Click -= value2;
                }

                _cmGroup = value;
                if (_cmGroup != null)
                {
                    _cmGroup.Click += value2;
                }
            }
        }

        internal virtual ToolStripMenuItem cmUngroup
        {
            get
            {
                return _cmUngroup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The ungrouping item runs mnuUngroupSelectedItem_Click, which has a singular name
                // unlike the grouping handler. Keep the exact method name when editing.
                EventHandler value2 = mnuUngroupSelectedItem_Click;
                if (_cmUngroup != null)
                {
                    _cmUngroup.Click -= value2;
                }

                _cmUngroup = value;
                if (_cmUngroup != null)
                {
                    _cmUngroup.Click += value2;
                }
            }
        }
        #endregion
    }
}
