using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ToolStripMenuItem mnuCut
        {
            get
            {
                return _mnuCut;
            }

            set
            {
                if (_mnuCut != null)
                    _mnuCut.Click -= mnuCut_Click;
                _mnuCut = value;
                if (_mnuCut != null)
                    _mnuCut.Click += mnuCut_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuCopy
        {
            get
            {
                return _mnuCopy;
            }

            set
            {
                if (_mnuCopy != null)
                    _mnuCopy.Click -= mnuCopy_Click;
                _mnuCopy = value;
                if (_mnuCopy != null)
                    _mnuCopy.Click += mnuCopy_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuPaste
        {
            get
            {
                return _mnuPaste;
            }

            set
            {
                if (_mnuPaste != null)
                    _mnuPaste.Click -= mnuPaste_Click;
                _mnuPaste = value;
                if (_mnuPaste != null)
                    _mnuPaste.Click += mnuPaste_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll
        {
            get
            {
                return _mnuSelectAll;
            }

            set
            {
                if (_mnuSelectAll != null)
                    _mnuSelectAll.Click -= mnuSelectAll_Click;
                _mnuSelectAll = value;
                if (_mnuSelectAll != null)
                    _mnuSelectAll.Click += mnuSelectAll_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuDeleteAll
        {
            get
            {
                return _mnuDeleteAll;
            }

            set
            {
                if (_mnuDeleteAll != null)
                    _mnuDeleteAll.Click -= mnuDeleteAll_Click;
                _mnuDeleteAll = value;
                if (_mnuDeleteAll != null)
                    _mnuDeleteAll.Click += mnuDeleteAll_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem s;
        private System.Windows.Forms.ToolStripMenuItem mnuAlign;
        private System.Windows.Forms.ToolStripMenuItem mnuAlignLeftEdges
        {
            get
            {
                return _mnuAlignLeftEdges;
            }

            set
            {
                if (_mnuAlignLeftEdges != null)
                    _mnuAlignLeftEdges.Click -= tsmiAlignLeftEdges_Click;
                _mnuAlignLeftEdges = value;
                if (_mnuAlignLeftEdges != null)
                    _mnuAlignLeftEdges.Click += tsmiAlignLeftEdges_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignRightEdges
        {
            get
            {
                return _mnuAlignRightEdges;
            }

            set
            {
                if (_mnuAlignRightEdges != null)
                    _mnuAlignRightEdges.Click -= tsmiAlignRightEdges_Click;
                _mnuAlignRightEdges = value;
                if (_mnuAlignRightEdges != null)
                    _mnuAlignRightEdges.Click += tsmiAlignRightEdges_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignTopEdges
        {
            get
            {
                return _mnuAlignTopEdges;
            }

            set
            {
                if (_mnuAlignTopEdges != null)
                    _mnuAlignTopEdges.Click -= tsmiAlignTopEdges_Click;
                _mnuAlignTopEdges = value;
                if (_mnuAlignTopEdges != null)
                    _mnuAlignTopEdges.Click += tsmiAlignTopEdges_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuAlignBottomEdges
        {
            get
            {
                return _mnuAlignBottomEdges;
            }

            set
            {
                if (_mnuAlignBottomEdges != null)
                    _mnuAlignBottomEdges.Click -= tsmiAlignBottomEdges_Click;
                _mnuAlignBottomEdges = value;
                if (_mnuAlignBottomEdges != null)
                    _mnuAlignBottomEdges.Click += tsmiAlignBottomEdges_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuArrange { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuBringForward
        {
            get
            {
                return _mnuBringForward;
            }

            set
            {
                if (_mnuBringForward != null)
                    _mnuBringForward.Click -= mnuBringForward_Click;
                _mnuBringForward = value;
                if (_mnuBringForward != null)
                    _mnuBringForward.Click += mnuBringForward_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSendBackward
        {
            get
            {
                return _mnuSendBackward;
            }

            set
            {
                if (_mnuSendBackward != null)
                    _mnuSendBackward.Click -= mnuSendBackward_Click;
                _mnuSendBackward = value;
                if (_mnuSendBackward != null)
                    _mnuSendBackward.Click += mnuSendBackward_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator5 { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuBringToFront
        {
            get
            {
                return _mnuBringToFront;
            }

            set
            {
                if (_mnuBringToFront != null)
                    _mnuBringToFront.Click -= mnuBringToFront_Click;
                _mnuBringToFront = value;
                if (_mnuBringToFront != null)
                    _mnuBringToFront.Click += mnuBringToFront_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSendToBack
        {
            get
            {
                return _mnuSendToBack;
            }

            set
            {
                if (_mnuSendToBack != null)
                    _mnuSendToBack.Click -= mnuSendToBack_Click;
                _mnuSendToBack = value;
                if (_mnuSendToBack != null)
                    _mnuSendToBack.Click += mnuSendToBack_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuCenterInLabel { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuCenterHorizontally
        {
            get
            {
                return _mnuCenterHorizontally;
            }

            set
            {
                if (_mnuCenterHorizontally != null)
                    _mnuCenterHorizontally.Click -= tsmiAlignCentersHorizontally_Click;
                _mnuCenterHorizontally = value;
                if (_mnuCenterHorizontally != null)
                    _mnuCenterHorizontally.Click += tsmiAlignCentersHorizontally_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuCenterVertically
        {
            get
            {
                return _mnuCenterVertically;
            }

            set
            {
                if (_mnuCenterVertically != null)
                    _mnuCenterVertically.Click -= tsmiAlignCentersVertically_Click;
                _mnuCenterVertically = value;
                if (_mnuCenterVertically != null)
                    _mnuCenterVertically.Click += tsmiAlignCentersVertically_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSpacing { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSpaceHorizontally
        {
            get
            {
                return _mnuSpaceHorizontally;
            }

            set
            {
                if (_mnuSpaceHorizontally != null)
                    _mnuSpaceHorizontally.Click -= tsmiSpaceHorizontally_Click;
                _mnuSpaceHorizontally = value;
                if (_mnuSpaceHorizontally != null)
                    _mnuSpaceHorizontally.Click += tsmiSpaceHorizontally_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSpaceVertically
        {
            get
            {
                return _mnuSpaceVertically;
            }

            set
            {
                if (_mnuSpaceVertically != null)
                    _mnuSpaceVertically.Click -= tsmiSpaceVertically_Click;
                _mnuSpaceVertically = value;
                if (_mnuSpaceVertically != null)
                    _mnuSpaceVertically.Click += tsmiSpaceVertically_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuMakeSameSize { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeW
        {
            get
            {
                return _mnuMakeSameSizeW;
            }

            set
            {
                if (_mnuMakeSameSizeW != null)
                    _mnuMakeSameSizeW.Click -= mnuMakeSameSizeW_Click;
                _mnuMakeSameSizeW = value;
                if (_mnuMakeSameSizeW != null)
                    _mnuMakeSameSizeW.Click += mnuMakeSameSizeW_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeH
        {
            get
            {
                return _mnuMakeSameSizeH;
            }

            set
            {
                if (_mnuMakeSameSizeH != null)
                    _mnuMakeSameSizeH.Click -= mnuMakeSameSizeH_Click;
                _mnuMakeSameSizeH = value;
                if (_mnuMakeSameSizeH != null)
                    _mnuMakeSameSizeH.Click += mnuMakeSameSizeH_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeBoth
        {
            get
            {
                return _mnuMakeSameSizeBoth;
            }

            set
            {
                if (_mnuMakeSameSizeBoth != null)
                    _mnuMakeSameSizeBoth.Click -= mnuMakeSameSizeBoth_Click;
                _mnuMakeSameSizeBoth = value;
                if (_mnuMakeSameSizeBoth != null)
                    _mnuMakeSameSizeBoth.Click += mnuMakeSameSizeBoth_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator6 { get; set; }
        private System.Windows.Forms.ToolStripMenuItem mnuLockSelectedItems
        {
            get
            {
                return _mnuLockSelectedItems;
            }

            set
            {
                if (_mnuLockSelectedItems != null)
                    _mnuLockSelectedItems.Click -= mnuLockSelectedItems_Click;
                _mnuLockSelectedItems = value;
                if (_mnuLockSelectedItems != null)
                    _mnuLockSelectedItems.Click += mnuLockSelectedItems_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem mnuUnlockSelectedItems
        {
            get
            {
                return _mnuUnlockSelectedItems;
            }

            set
            {
                if (_mnuUnlockSelectedItems != null)
                    _mnuUnlockSelectedItems.Click -= mnuUnlockSelectedItems_Click;
                _mnuUnlockSelectedItems = value;
                if (_mnuUnlockSelectedItems != null)
                    _mnuUnlockSelectedItems.Click += mnuUnlockSelectedItems_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem OptionsToolStripMenuItem { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuPrintServiceSetup
        {
            get
            {
                return _mnuPrintServiceSetup;
            }

            set
            {
                if (_mnuPrintServiceSetup != null)
                    _mnuPrintServiceSetup.Click -= mnuPrintServiceSetup_Click;
                _mnuPrintServiceSetup = value;
                if (_mnuPrintServiceSetup != null)
                    _mnuPrintServiceSetup.Click += mnuPrintServiceSetup_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuHelp { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuAboutExLabel
        {
            get
            {
                return _mnuAboutExLabel;
            }

            set
            {
                if (_mnuAboutExLabel != null)
                    _mnuAboutExLabel.Click -= mnuAboutExLabel_Click;
                _mnuAboutExLabel = value;
                if (_mnuAboutExLabel != null)
                    _mnuAboutExLabel.Click += mnuAboutExLabel_Click;
            }
        }

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Left
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Left;
            }
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Left = value;
            }
        }

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbmMain
        {
            get
            {
                return _tbmMain;
            }

            set
            {
                if (_tbmMain != null)
                    _tbmMain.ToolClick -= UltraToolbarsManager1_ToolClick;
                _tbmMain = value;
                if (_tbmMain != null)
                    _tbmMain.ToolClick += UltraToolbarsManager1_ToolClick;
            }
        }

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Right
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Right;
            }
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Right = value;
            }
        }

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Bottom
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Bottom;
            }
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Bottom = value;
            }
        }

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Top
        {
            get
            {
                return __frmLabelEditor_Toolbars_Dock_Area_Top;
            }
            set
            {
                __frmLabelEditor_Toolbars_Dock_Area_Top = value;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuPrintPreview
        {
            get
            {
                return _mnuPrintPreview;
            }

            set
            {
                if (_mnuPrintPreview != null)
                    _mnuPrintPreview.Click -= mnuPrintPreview_Click;
                _mnuPrintPreview = value;
                if (_mnuPrintPreview != null)
                    _mnuPrintPreview.Click += mnuPrintPreview_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem ToolToolStripMenuItem { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuUserPreferences
        {
            get
            {
                return _mnuUserPreferences;
            }

            set
            {
                if (_mnuUserPreferences != null)
                    _mnuUserPreferences.Click -= mnuUserPreferences_Click;
                _mnuUserPreferences = value;
                if (_mnuUserPreferences != null)
                    _mnuUserPreferences.Click += mnuUserPreferences_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem OpenExLabelToolStripMenuItem
        {
            get
            {
                return _OpenExLabelToolStripMenuItem;
            }

            set
            {
                if (_OpenExLabelToolStripMenuItem != null)
                    _OpenExLabelToolStripMenuItem.Click -= OpenExLabelToolStripMenuItem_Click;
                _OpenExLabelToolStripMenuItem = value;
                if (_OpenExLabelToolStripMenuItem != null)
                    _OpenExLabelToolStripMenuItem.Click += OpenExLabelToolStripMenuItem_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator1 { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuExport { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuExportToPDF
        {
            get
            {
                return _mnuExportToPDF;
            }

            set
            {
                if (_mnuExportToPDF != null)
                    _mnuExportToPDF.Click -= mnuExportToPDF_Click;
                _mnuExportToPDF = value;
                if (_mnuExportToPDF != null)
                    _mnuExportToPDF.Click += mnuExportToPDF_Click;
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator2 { get; set; }
    }
}
