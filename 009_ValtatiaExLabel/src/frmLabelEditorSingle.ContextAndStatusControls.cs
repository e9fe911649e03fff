using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.VisualBasic;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each control below lives in a private field behind a property. Where the setter moves an
        /// event handler, it first detaches the handler from the old control, so the old one stops
        /// raising it, and then attaches it to the new one. Assigning null only detaches.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _cmSelectAll;

        /// <summary>
        /// Wired to mnuSelectAll_Click rather than a handler of its own, so any change to that
        /// handler also changes this context-menu item.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmSelectAll
        {
            get => _cmSelectAll;
            // Synchronized on an instance setter locks on this form. All these setters share that
            // one lock, so the detach and attach steps of one assignment cannot interleave with
            // another assignment.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmSelectAll != null)
                    _cmSelectAll.Click -= mnuSelectAll_Click;
                _cmSelectAll = value;
                if (_cmSelectAll != null)
                    _cmSelectAll.Click += mnuSelectAll_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem11;

        /// <summary>
        /// Separators raise no events here, so their setters only store the control.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11
        {
            get => _toolStripMenuItem11;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem11 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmUnlock;

        /// <summary>
        /// Shares mnuUnlockSelectedItems_Click. UpdateFormState enables this item only while a
        /// label is loaded.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmUnlock
        {
            get => _cmUnlock;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmUnlock != null)
                    _cmUnlock.Click -= mnuUnlockSelectedItems_Click;
                _cmUnlock = value;
                if (_cmUnlock != null)
                    _cmUnlock.Click += mnuUnlockSelectedItems_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmLock;

        /// <summary>
        /// Shares mnuLockSelectedItems_Click and follows the same loaded-label rule as cmUnlock.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmLock
        {
            get => _cmLock;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmLock != null)
                    _cmLock.Click -= mnuLockSelectedItems_Click;
                _cmLock = value;
                if (_cmLock != null)
                    _cmLock.Click += mnuLockSelectedItems_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem10;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10
        {
            get => _toolStripMenuItem10;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem10 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmSendToBack;

        /// <summary>
        /// The arrange commands in the context menu reuse the mnu handlers, so the menu bar and the
        /// context menu reorder items identically.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmSendToBack
        {
            get => _cmSendToBack;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmSendToBack != null)
                    _cmSendToBack.Click -= mnuSendToBack_Click;
                _cmSendToBack = value;
                if (_cmSendToBack != null)
                    _cmSendToBack.Click += mnuSendToBack_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmBringToFront;

        private System.Windows.Forms.ToolStripMenuItem cmBringToFront
        {
            get => _cmBringToFront;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmBringToFront != null)
                    _cmBringToFront.Click -= mnuBringToFront_Click;
                _cmBringToFront = value;
                if (_cmBringToFront != null)
                    _cmBringToFront.Click += mnuBringToFront_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem9;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9
        {
            get => _toolStripMenuItem9;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem9 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmSendBackward;

        private System.Windows.Forms.ToolStripMenuItem cmSendBackward
        {
            get => _cmSendBackward;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmSendBackward != null)
                    _cmSendBackward.Click -= mnuSendBackward_Click;
                _cmSendBackward = value;
                if (_cmSendBackward != null)
                    _cmSendBackward.Click += mnuSendBackward_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmBringForward;

        private System.Windows.Forms.ToolStripMenuItem cmBringForward
        {
            get => _cmBringForward;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmBringForward != null)
                    _cmBringForward.Click -= mnuBringForward_Click;
                _cmBringForward = value;
                if (_cmBringForward != null)
                    _cmBringForward.Click += mnuBringForward_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmArrange;

        /// <summary>
        /// No Click handler is wired to this item; it only stores the control.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmArrange
        {
            get => _cmArrange;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _cmArrange = value;
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem8;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8
        {
            get => _toolStripMenuItem8;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem8 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmSetPicture;

        /// <summary>
        /// UpdateFormState hides this item on every refresh and shows it again only when the
        /// current item is an ImageItem.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmSetPicture
        {
            get => _cmSetPicture;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmSetPicture != null)
                    _cmSetPicture.Click -= cmSetPicture_Click;
                _cmSetPicture = value;
                if (_cmSetPicture != null)
                    _cmSetPicture.Click += cmSetPicture_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmFont;

        /// <summary>
        /// Shown only when the current item is a TextItem or BarcodeItem. It is hidden for images,
        /// multiple selections and everything else.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmFont
        {
            get => _cmFont;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmFont != null)
                    _cmFont.Click -= cmFont_Click;
                _cmFont = value;
                if (_cmFont != null)
                    _cmFont.Click += cmFont_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _cmSep1;

        /// <summary>
        /// Visible with cmFont for text and barcode items, and alone for images. It is hidden
        /// otherwise, so the menu never ends on a bare separator line.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator cmSep1
        {
            get => _cmSep1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _cmSep1 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmPaste;

        /// <summary>
        /// Cut, copy and paste in the context menu share the mnu handlers. mnuCut and cmCut both
        /// raise mnuCut_Click.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem cmPaste
        {
            get => _cmPaste;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmPaste != null)
                    _cmPaste.Click -= mnuPaste_Click;
                _cmPaste = value;
                if (_cmPaste != null)
                    _cmPaste.Click += mnuPaste_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmCopy;

        private System.Windows.Forms.ToolStripMenuItem cmCopy
        {
            get => _cmCopy;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmCopy != null)
                    _cmCopy.Click -= mnuCopy_Click;
                _cmCopy = value;
                if (_cmCopy != null)
                    _cmCopy.Click += mnuCopy_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _cmCut;

        private System.Windows.Forms.ToolStripMenuItem cmCut
        {
            get => _cmCut;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmCut != null)
                    _cmCut.Click -= mnuCut_Click;
                _cmCut = value;
                if (_cmCut != null)
                    _cmCut.Click += mnuCut_Click;
            }
        }

        private System.Windows.Forms.ContextMenuStrip _cmsContext;

        /// <summary>
        /// Opening is raised before the strip is shown and carries a cancelable argument, so
        /// cmsContext_Opening can adjust or suppress the menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsContext
        {
            get => _cmsContext;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmsContext != null)
                    _cmsContext.Opening -= cmsContext_Opening;
                _cmsContext = value;
                if (_cmsContext != null)
                    _cmsContext.Opening += cmsContext_Opening;
            }
        }

        private System.Windows.Forms.ToolStripStatusLabel _lblSelectionInfo;

        private System.Windows.Forms.ToolStripStatusLabel lblSelectionInfo
        {
            get => _lblSelectionInfo;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _lblSelectionInfo = value;
        }

        private System.Windows.Forms.StatusStrip _ssStatus;

        private System.Windows.Forms.StatusStrip ssStatus
        {
            get => _ssStatus;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ssStatus = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _cmProperties;

        internal virtual System.Windows.Forms.ToolStripMenuItem cmProperties
        {
            get => _cmProperties;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmProperties != null)
                    _cmProperties.Click -= cmProperties_Click;
                _cmProperties = value;
                if (_cmProperties != null)
                    _cmProperties.Click += cmProperties_Click;
            }
        }

        private System.Windows.Forms.ToolStripStatusLabel _tslProductVersion;

        internal virtual System.Windows.Forms.ToolStripStatusLabel tslProductVersion
        {
            get => _tslProductVersion;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _tslProductVersion = value;
        }

        private UltraExplorerBar _uebAlignment;

        internal virtual UltraExplorerBar uebAlignment
        {
            get => _uebAlignment;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // One delegate is built and used for both removal and addition. Removal matches on
                // target and method, so the same handler is detached from the old bar and attached
                // to the new one.
                ItemClickEventHandler itemClickHandler = uebAlignment_ItemClick;
                if ((object)_uebAlignment != null)
                    _uebAlignment.ItemClick -= itemClickHandler;
                _uebAlignment = value;
                if ((object)_uebAlignment != null)
                    _uebAlignment.ItemClick += itemClickHandler;
            }
        }

        private System.Windows.Forms.NotifyIcon _notifyIconMain;

        /// <summary>
        /// Double-clicking the tray icon raises notifyIconMain_MouseDoubleClick. The icon has no
        /// other handler wired here.
        /// </summary>
        internal virtual System.Windows.Forms.NotifyIcon notifyIconMain
        {
            get => _notifyIconMain;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_notifyIconMain != null)
                    _notifyIconMain.MouseDoubleClick -= notifyIconMain_MouseDoubleClick;
                _notifyIconMain = value;
                if (_notifyIconMain != null)
                    _notifyIconMain.MouseDoubleClick += notifyIconMain_MouseDoubleClick;
            }
        }

        private System.Windows.Forms.ContextMenuStrip _cmsSystemTray;

        internal virtual System.Windows.Forms.ContextMenuStrip cmsSystemTray
        {
            get => _cmsSystemTray;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _cmsSystemTray = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;

        /// <summary>
        /// The tray menu's Exit item is wired to mnuExit_Click, the same handler as mnuExit, so
        /// both exit paths behave alike.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem
        {
            get => _ExitToolStripMenuItem;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ExitToolStripMenuItem != null)
                    _ExitToolStripMenuItem.Click -= mnuExit_Click;
                _ExitToolStripMenuItem = value;
                if (_ExitToolStripMenuItem != null)
                    _ExitToolStripMenuItem.Click += mnuExit_Click;
            }
        }

        private System.ComponentModel.BackgroundWorker _bgwSystemCheck;

        internal virtual System.ComponentModel.BackgroundWorker bgwSystemCheck
        {
            get => _bgwSystemCheck;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // DoWork and RunWorkerCompleted always move together. A worker held in this field
                // therefore never runs DoWork without its completion handler, and a replaced
                // worker keeps neither.
                System.ComponentModel.DoWorkEventHandler doWorkHandler = bgwSystemCheck_DoWork;
                System.ComponentModel.RunWorkerCompletedEventHandler completedHandler = bgwSystemCheck_RunWorkerCompleted;
                if (_bgwSystemCheck != null)
                {
                    _bgwSystemCheck.DoWork -= doWorkHandler;
                    _bgwSystemCheck.RunWorkerCompleted -= completedHandler;
                }

                _bgwSystemCheck = value;
                if (_bgwSystemCheck != null)
                {
                    _bgwSystemCheck.DoWork += doWorkHandler;
                    _bgwSystemCheck.RunWorkerCompleted += completedHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripStatusLabel _tslNewVersionAvailable;

        /// <summary>
        /// Clicking this label raises tslNewVersionAvailable_Click. Its visibility is set outside
        /// the code in this file.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslNewVersionAvailable
        {
            get => _tslNewVersionAvailable;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tslNewVersionAvailable != null)
                    _tslNewVersionAvailable.Click -= tslNewVersionAvailable_Click;
                _tslNewVersionAvailable = value;
                if (_tslNewVersionAvailable != null)
                    _tslNewVersionAvailable.Click += tslNewVersionAvailable_Click;
            }
        }

        private System.Windows.Forms.ToolStripStatusLabel _tslMessage;

        /// <summary>
        /// FileSave and LoadLabel put the last saved or loaded path in this label's text, and
        /// FileNew clears it.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslMessage
        {
            get => _tslMessage;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tslMessage != null)
                    _tslMessage.DoubleClick -= tslMessage_DoubleClick;
                _tslMessage = value;
                if (_tslMessage != null)
                    _tslMessage.DoubleClick += tslMessage_DoubleClick;
            }
        }

        private System.Windows.Forms.ToolStripStatusLabel _tslVersionUpToDate;

        internal virtual System.Windows.Forms.ToolStripStatusLabel tslVersionUpToDate
        {
            get => _tslVersionUpToDate;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _tslVersionUpToDate = value;
        }

        private System.Windows.Forms.ToolStripStatusLabel _tslLicenseState;

        /// <summary>
        /// UpdateValtatiaLicenseState turns this label into a red link when the license is expired
        /// or not loaded, and makes it plain text otherwise.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslLicenseState
        {
            get => _tslLicenseState;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tslLicenseState != null)
                    _tslLicenseState.Click -= tslLicenseState_Click;
                _tslLicenseState = value;
                if (_tslLicenseState != null)
                    _tslLicenseState.Click += tslLicenseState_Click;
            }
        }

        private UltraTabbedMdiManager _UltraTabbedMdiManager1;

        internal virtual UltraTabbedMdiManager UltraTabbedMdiManager1
        {
            get => _UltraTabbedMdiManager1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _UltraTabbedMdiManager1 = value;
        }

        private DockAreaMenuStrip _msMenu;

        /// <summary>
        /// DoLicenseExpired casts every top-level item of this strip to ToolStripMenuItem. Each
        /// top-level entry must therefore be a menu item and not a separator.
        /// </summary>
        private DockAreaMenuStrip msMenu
        {
            get => _msMenu;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _msMenu = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuFile;

        private System.Windows.Forms.ToolStripMenuItem mnuFile
        {
            get => _mnuFile;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _mnuFile = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuNew;

        private System.Windows.Forms.ToolStripMenuItem mnuNew
        {
            get => _mnuNew;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuNew != null)
                    _mnuNew.Click -= mnuNew_Click;
                _mnuNew = value;
                if (_mnuNew != null)
                    _mnuNew.Click += mnuNew_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuOpen;

        private System.Windows.Forms.ToolStripMenuItem mnuOpen
        {
            get => _mnuOpen;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuOpen != null)
                    _mnuOpen.Click -= mnuOpen_Click;
                _mnuOpen = value;
                if (_mnuOpen != null)
                    _mnuOpen.Click += mnuOpen_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuSave;

        /// <summary>
        /// Enabled only while a label is loaded and m_blnModified is set.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuSave
        {
            get => _mnuSave;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuSave != null)
                    _mnuSave.Click -= mnuSave_Click;
                _mnuSave = value;
                if (_mnuSave != null)
                    _mnuSave.Click += mnuSave_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuSaveAs;

        /// <summary>
        /// Enabled whenever a label is loaded, whether or not it has been modified.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSaveAs
        {
            get => _mnuSaveAs;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuSaveAs != null)
                    _mnuSaveAs.Click -= mnuSaveAs_Click;
                _mnuSaveAs = value;
                if (_mnuSaveAs != null)
                    _mnuSaveAs.Click += mnuSaveAs_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuClose;

        private System.Windows.Forms.ToolStripMenuItem mnuClose
        {
            get => _mnuClose;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuClose != null)
                    _mnuClose.Click -= mnuClose_Click;
                _mnuClose = value;
                if (_mnuClose != null)
                    _mnuClose.Click += mnuClose_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem2;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2
        {
            get => _toolStripMenuItem2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem2 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuPrint;

        private System.Windows.Forms.ToolStripMenuItem mnuPrint
        {
            get => _mnuPrint;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuPrint != null)
                    _mnuPrint.Click -= mnuPrint_Click;
                _mnuPrint = value;
                if (_mnuPrint != null)
                    _mnuPrint.Click += mnuPrint_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuLabelSetup;

        private System.Windows.Forms.ToolStripMenuItem mnuLabelSetup
        {
            get => _mnuLabelSetup;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuLabelSetup != null)
                    _mnuLabelSetup.Click -= mnuLabelSetup_Click;
                _mnuLabelSetup = value;
                if (_mnuLabelSetup != null)
                    _mnuLabelSetup.Click += mnuLabelSetup_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuDatabaseSetup;

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuDatabaseSetup
        {
            get => _mnuDatabaseSetup;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuDatabaseSetup != null)
                    _mnuDatabaseSetup.Click -= mnuDatabaseSetup_Click;
                _mnuDatabaseSetup = value;
                if (_mnuDatabaseSetup != null)
                    _mnuDatabaseSetup.Click += mnuDatabaseSetup_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem3;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3
        {
            get => _toolStripMenuItem3;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem3 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuRecentFiles;

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuRecentFiles
        {
            get => _mnuRecentFiles;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _mnuRecentFiles = value;
        }

        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator7;

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator7
        {
            get => _ToolStripSeparator7;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ToolStripSeparator7 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuExit;

        /// <summary>
        /// Shares mnuExit_Click with the tray menu's Exit item.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuExit
        {
            get => _mnuExit;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuExit != null)
                    _mnuExit.Click -= mnuExit_Click;
                _mnuExit = value;
                if (_mnuExit != null)
                    _mnuExit.Click += mnuExit_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuEdit;

        private System.Windows.Forms.ToolStripMenuItem mnuEdit
        {
            get => _mnuEdit;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _mnuEdit = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuUndo;

        /// <summary>
        /// Undo and redo each have their own handler; no context-menu item reuses them.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuUndo
        {
            get => _mnuUndo;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuUndo != null)
                    _mnuUndo.Click -= mnuUndo_Click;
                _mnuUndo = value;
                if (_mnuUndo != null)
                    _mnuUndo.Click += mnuUndo_Click;
            }
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuRedo;

        private System.Windows.Forms.ToolStripMenuItem mnuRedo
        {
            get => _mnuRedo;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuRedo != null)
                    _mnuRedo.Click -= mnuRedo_Click;
                _mnuRedo = value;
                if (_mnuRedo != null)
                    _mnuRedo.Click += mnuRedo_Click;
            }
        }

        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem5;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5
        {
            get => _toolStripMenuItem5;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _toolStripMenuItem5 = value;
        }

        private System.Windows.Forms.ToolStripMenuItem _mnuCut;

        private System.Windows.Forms.ToolStripMenuItem mnuCut
        {
            get => _mnuCut;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuCut != null)
                    _mnuCut.Click -= mnuCut_Click;
                _mnuCut = value;
                if (_mnuCut != null)
                    _mnuCut.Click += mnuCut_Click;
            }
        }
    }
}
