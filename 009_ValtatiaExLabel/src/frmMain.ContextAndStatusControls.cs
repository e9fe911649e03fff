namespace Valtatia.ExLabel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        internal virtual System.Windows.Forms.ToolStripMenuItem cmProperties
        {
            get
            {
                return _cmProperties;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(cmProperties_Click);
                if (_cmProperties != null)
                {
                    _cmProperties.Click -= value_Click;
                }

                _cmProperties = value;
                if (_cmProperties != null)
                {
                    _cmProperties.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmSelectAll
        {
            get
            {
                return _cmSelectAll;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuSelectAll_Click);
                if (_cmSelectAll != null)
                {
                    _cmSelectAll.Click -= value_Click;
                }

                _cmSelectAll = value;
                if (_cmSelectAll != null)
                {
                    _cmSelectAll.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11
        {
            get
            {
                return _toolStripMenuItem11;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem11 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmUnlock
        {
            get
            {
                return _cmUnlock;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuUnlockSelectedItems_Click);
                if (_cmUnlock != null)
                {
                    _cmUnlock.Click -= value_Click;
                }

                _cmUnlock = value;
                if (_cmUnlock != null)
                {
                    _cmUnlock.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmLock
        {
            get
            {
                return _cmLock;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuLockSelectedItems_Click);
                if (_cmLock != null)
                {
                    _cmLock.Click -= value_Click;
                }

                _cmLock = value;
                if (_cmLock != null)
                {
                    _cmLock.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10
        {
            get
            {
                return _toolStripMenuItem10;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem10 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmSendToBack
        {
            get
            {
                return _cmSendToBack;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuSendToBack_Click);
                if (_cmSendToBack != null)
                {
                    _cmSendToBack.Click -= value_Click;
                }

                _cmSendToBack = value;
                if (_cmSendToBack != null)
                {
                    _cmSendToBack.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmBringToFront
        {
            get
            {
                return _cmBringToFront;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuBringToFront_Click);
                if (_cmBringToFront != null)
                {
                    _cmBringToFront.Click -= value_Click;
                }

                _cmBringToFront = value;
                if (_cmBringToFront != null)
                {
                    _cmBringToFront.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9
        {
            get
            {
                return _toolStripMenuItem9;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem9 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmSendBackward
        {
            get
            {
                return _cmSendBackward;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuSendBackward_Click);
                if (_cmSendBackward != null)
                {
                    _cmSendBackward.Click -= value_Click;
                }

                _cmSendBackward = value;
                if (_cmSendBackward != null)
                {
                    _cmSendBackward.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmBringForward
        {
            get
            {
                return _cmBringForward;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuBringForward_Click);
                if (_cmBringForward != null)
                {
                    _cmBringForward.Click -= value_Click;
                }

                _cmBringForward = value;
                if (_cmBringForward != null)
                {
                    _cmBringForward.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmArrange
        {
            get
            {
                return _cmArrange;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmArrange = value;
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8
        {
            get
            {
                return _toolStripMenuItem8;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem8 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmSetPicture
        {
            get
            {
                return _cmSetPicture;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(cmSetPicture_Click);
                if (_cmSetPicture != null)
                {
                    _cmSetPicture.Click -= value_Click;
                }

                _cmSetPicture = value;
                if (_cmSetPicture != null)
                {
                    _cmSetPicture.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmFont
        {
            get
            {
                return _cmFont;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(cmFont_Click);
                if (_cmFont != null)
                {
                    _cmFont.Click -= value_Click;
                }

                _cmFont = value;
                if (_cmFont != null)
                {
                    _cmFont.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator cmSep1
        {
            get
            {
                return _cmSep1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmSep1 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmPaste
        {
            get
            {
                return _cmPaste;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuPaste_Click);
                if (_cmPaste != null)
                {
                    _cmPaste.Click -= value_Click;
                }

                _cmPaste = value;
                if (_cmPaste != null)
                {
                    _cmPaste.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmCopy
        {
            get
            {
                return _cmCopy;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuCopy_Click);
                if (_cmCopy != null)
                {
                    _cmCopy.Click -= value_Click;
                }

                _cmCopy = value;
                if (_cmCopy != null)
                {
                    _cmCopy.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem cmCut
        {
            get
            {
                return _cmCut;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuCut_Click);
                if (_cmCut != null)
                {
                    _cmCut.Click -= value_Click;
                }

                _cmCut = value;
                if (_cmCut != null)
                {
                    _cmCut.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ContextMenuStrip cmsContext
        {
            get
            {
                return _cmsContext;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.ComponentModel.CancelEventHandler value_Opening = new System.ComponentModel.CancelEventHandler(cmsContext_Opening);
                if (_cmsContext != null)
                {
                    _cmsContext.Opening -= value_Opening;
                }

                _cmsContext = value;
                if (_cmsContext != null)
                {
                    _cmsContext.Opening += value_Opening;
                }
            }
        }
        internal virtual Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uebAlignment
        {
            get
            {
                return _uebAlignment;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler value_ItemClick = new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(uebAlignment_ItemClick);
                if (_uebAlignment != null)
                {
                    _uebAlignment.ItemClick -= value_ItemClick;
                }

                _uebAlignment = value;
                if (_uebAlignment != null)
                {
                    _uebAlignment.ItemClick += value_ItemClick;
                }
            }
        }
        private System.Windows.Forms.ToolStripStatusLabel lblSelectionInfo
        {
            get
            {
                return _lblSelectionInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblSelectionInfo = value;
            }
        }
        private System.Windows.Forms.StatusStrip ssStatus
        {
            get
            {
                return _ssStatus;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ssStatus = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslProductVersion
        {
            get
            {
                return _tslProductVersion;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tslProductVersion = value;
            }
        }
        internal virtual System.Windows.Forms.NotifyIcon notifyIconMain
        {
            get
            {
                return _notifyIconMain;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.MouseEventHandler value_MouseDoubleClick = new System.Windows.Forms.MouseEventHandler(notifyIconMain_MouseDoubleClick);
                if (_notifyIconMain != null)
                {
                    _notifyIconMain.MouseDoubleClick -= value_MouseDoubleClick;
                }

                _notifyIconMain = value;
                if (_notifyIconMain != null)
                {
                    _notifyIconMain.MouseDoubleClick += value_MouseDoubleClick;
                }
            }
        }
        internal virtual System.Windows.Forms.ContextMenuStrip cmsSystemTray
        {
            get
            {
                return _cmsSystemTray;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmsSystemTray = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem
        {
            get
            {
                return _ExitToolStripMenuItem;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuExit_Click);
                if (_ExitToolStripMenuItem != null)
                {
                    _ExitToolStripMenuItem.Click -= value_Click;
                }

                _ExitToolStripMenuItem = value;
                if (_ExitToolStripMenuItem != null)
                {
                    _ExitToolStripMenuItem.Click += value_Click;
                }
            }
        }
        internal virtual System.ComponentModel.BackgroundWorker bgwSystemCheck
        {
            get
            {
                return _bgwSystemCheck;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.ComponentModel.DoWorkEventHandler value_DoWork = new System.ComponentModel.DoWorkEventHandler(bgwSystemCheck_DoWork);
                System.ComponentModel.RunWorkerCompletedEventHandler value_RunWorkerCompleted = new System.ComponentModel.RunWorkerCompletedEventHandler(bgwSystemCheck_RunWorkerCompleted);
                if (_bgwSystemCheck != null)
                {
                    _bgwSystemCheck.DoWork -= value_DoWork;
                    _bgwSystemCheck.RunWorkerCompleted -= value_RunWorkerCompleted;
                }

                _bgwSystemCheck = value;
                if (_bgwSystemCheck != null)
                {
                    _bgwSystemCheck.DoWork += value_DoWork;
                    _bgwSystemCheck.RunWorkerCompleted += value_RunWorkerCompleted;
                }
            }
        }
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslNewVersionAvailable
        {
            get
            {
                return _tslNewVersionAvailable;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(tslNewVersionAvailable_Click);
                if (_tslNewVersionAvailable != null)
                {
                    _tslNewVersionAvailable.Click -= value_Click;
                }

                _tslNewVersionAvailable = value;
                if (_tslNewVersionAvailable != null)
                {
                    _tslNewVersionAvailable.Click += value_Click;
                }
            }
        }
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslMessage
        {
            get
            {
                return _tslMessage;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_DoubleClick = new System.EventHandler(tslMessage_DoubleClick);
                if (_tslMessage != null)
                {
                    _tslMessage.DoubleClick -= value_DoubleClick;
                }

                _tslMessage = value;
                if (_tslMessage != null)
                {
                    _tslMessage.DoubleClick += value_DoubleClick;
                }
            }
        }
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslVersionUpToDate
        {
            get
            {
                return _tslVersionUpToDate;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tslVersionUpToDate = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripStatusLabel tslLicenseState
        {
            get
            {
                return _tslLicenseState;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(tslLicenseState_Click);
                if (_tslLicenseState != null)
                {
                    _tslLicenseState.Click -= value_Click;
                }

                _tslLicenseState = value;
                if (_tslLicenseState != null)
                {
                    _tslLicenseState.Click += value_Click;
                }
            }
        }
        internal virtual Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager tabMdiManager
        {
            get
            {
                return _tabMdiManager;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler value_InitializeTab = new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(tabMdiManager_InitializeTab);
                Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler value_TabClosed = new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(tabMdiManager_TabClosed);
                Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventHandler value_TabClosing = new Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventHandler(tabMdiManager_TabClosing);
                Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler value_TabActivated = new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(tabMdiManager_TabActivated);
                if (_tabMdiManager != null)
                {
                    _tabMdiManager.InitializeTab -= value_InitializeTab;
                    _tabMdiManager.TabClosed -= value_TabClosed;
                    _tabMdiManager.TabClosing -= value_TabClosing;
                    _tabMdiManager.TabActivated -= value_TabActivated;
                }

                _tabMdiManager = value;
                if (_tabMdiManager != null)
                {
                    _tabMdiManager.InitializeTab += value_InitializeTab;
                    _tabMdiManager.TabClosed += value_TabClosed;
                    _tabMdiManager.TabClosing += value_TabClosing;
                    _tabMdiManager.TabActivated += value_TabActivated;
                }
            }
        }
        private DockAreaMenuStrip msMenu
        {
            get
            {
                return _msMenu;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _msMenu = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuFile
        {
            get
            {
                return _mnuFile;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _mnuFile = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuNew
        {
            get
            {
                return _mnuNew;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuNew_Click);
                if (_mnuNew != null)
                {
                    _mnuNew.Click -= value_Click;
                }

                _mnuNew = value;
                if (_mnuNew != null)
                {
                    _mnuNew.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuOpen
        {
            get
            {
                return _mnuOpen;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuOpen_Click);
                if (_mnuOpen != null)
                {
                    _mnuOpen.Click -= value_Click;
                }

                _mnuOpen = value;
                if (_mnuOpen != null)
                {
                    _mnuOpen.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuSave
        {
            get
            {
                return _mnuSave;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuSave_Click);
                if (_mnuSave != null)
                {
                    _mnuSave.Click -= value_Click;
                }

                _mnuSave = value;
                if (_mnuSave != null)
                {
                    _mnuSave.Click += value_Click;
                }
            }
        }
        internal  virtual System.Windows.Forms.ToolStripMenuItem mnuSaveAs
        {
            get
            {
                return _mnuSaveAs;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuSaveAs_Click);
                if (_mnuSaveAs != null)
                {
                    _mnuSaveAs.Click -= value_Click;
                }

                _mnuSaveAs = value;
                if (_mnuSaveAs != null)
                {
                    _mnuSaveAs.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuClose
        {
            get
            {
                return _mnuClose;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuClose_Click);
                if (_mnuClose != null)
                {
                    _mnuClose.Click -= value_Click;
                }

                _mnuClose = value;
                if (_mnuClose != null)
                {
                    _mnuClose.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2
        {
            get
            {
                return _toolStripMenuItem2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem2 = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuPrint
        {
            get
            {
                return _mnuPrint;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuPrint_Click);
                if (_mnuPrint != null)
                {
                    _mnuPrint.Click -= value_Click;
                }

                _mnuPrint = value;
                if (_mnuPrint != null)
                {
                    _mnuPrint.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuLabelSetup
        {
            get
            {
                return _mnuLabelSetup;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuLabelSetup_Click);
                if (_mnuLabelSetup != null)
                {
                    _mnuLabelSetup.Click -= value_Click;
                }

                _mnuLabelSetup = value;
                if (_mnuLabelSetup != null)
                {
                    _mnuLabelSetup.Click += value_Click;
                }
            }
        }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuDatabaseSetup
        {
            get
            {
                return _mnuDatabaseSetup;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuDatabaseSetup_Click);
                if (_mnuDatabaseSetup != null)
                {
                    _mnuDatabaseSetup.Click -= value_Click;
                }

                _mnuDatabaseSetup = value;
                if (_mnuDatabaseSetup != null)
                {
                    _mnuDatabaseSetup.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3
        {
            get
            {
                return _toolStripMenuItem3;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _toolStripMenuItem3 = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuRecentFiles
        {
            get
            {
                return _mnuRecentFiles;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _mnuRecentFiles = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator7
        {
            get
            {
                return _ToolStripSeparator7;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator7 = value;
            }
        }
        internal virtual System.Windows.Forms.ToolStripMenuItem mnuExit
        {
            get
            {
                return _mnuExit;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuExit_Click);
                if (_mnuExit != null)
                {
                    _mnuExit.Click -= value_Click;
                }

                _mnuExit = value;
                if (_mnuExit != null)
                {
                    _mnuExit.Click += value_Click;
                }
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuEdit
        {
            get
            {
                return _mnuEdit;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _mnuEdit = value;
            }
        }
        private System.Windows.Forms.ToolStripMenuItem mnuUndo
        {
            get
            {
                return _mnuUndo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(mnuUndo_Click);
                System.EventHandler value_EnabledChanged = new System.EventHandler(mnuUndo_EnabledChanged);
                if (_mnuUndo != null)
                {
                    _mnuUndo.Click -= value_Click;
                    _mnuUndo.EnabledChanged -= value_EnabledChanged;
                }

                _mnuUndo = value;
                if (_mnuUndo != null)
                {
                    _mnuUndo.Click += value_Click;
                    _mnuUndo.EnabledChanged += value_EnabledChanged;
                }
            }
        }
    }
}
