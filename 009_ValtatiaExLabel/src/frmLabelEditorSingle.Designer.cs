using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
	[DesignerGenerated()]
	public partial class frmLabelEditorSingle : System.Windows.Forms.Form
	{
	
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
	
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLabelEditorSingle));
			_cmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			_cmSelectAll.Click += new EventHandler(cmSelectAll_Click);
			_toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
			_cmUnlock = new System.Windows.Forms.ToolStripMenuItem();
			_cmUnlock.Click += new EventHandler(cmUnlock_Click);
			_cmLock = new System.Windows.Forms.ToolStripMenuItem();
			_cmLock.Click += new EventHandler(cmLock_Click);
			_toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			_cmSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			_cmSendToBack.Click += new EventHandler(cmSendToBack_Click);
			_cmBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			_cmBringToFront.Click += new EventHandler(cmBringToFront_Click);
			_toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			_cmSendBackward = new System.Windows.Forms.ToolStripMenuItem();
			_cmSendBackward.Click += new EventHandler(cmSendBackward_Click);
			_cmBringForward = new System.Windows.Forms.ToolStripMenuItem();
			_cmBringForward.Click += new EventHandler(cmBringForward_Click);
			_cmArrange = new System.Windows.Forms.ToolStripMenuItem();
			_toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			_cmSetPicture = new System.Windows.Forms.ToolStripMenuItem();
			_cmSetPicture.Click += new EventHandler(cmSetPicture_Click);
			_cmFont = new System.Windows.Forms.ToolStripMenuItem();
			_cmFont.Click += new EventHandler(cmFont_Click);
			_cmSep1 = new System.Windows.Forms.ToolStripSeparator();
			_cmPaste = new System.Windows.Forms.ToolStripMenuItem();
			_cmPaste.Click += new EventHandler(cmPaste_Click);
			_cmCopy = new System.Windows.Forms.ToolStripMenuItem();
			_cmCopy.Click += new EventHandler(cmCopy_Click);
			_cmCut = new System.Windows.Forms.ToolStripMenuItem();
			_cmCut.Click += new EventHandler(cmCut_Click);
			_cmsContext = new System.Windows.Forms.ContextMenuStrip(components);
			_cmsContext.Opening += new System.ComponentModel.CancelEventHandler(cmsContext_Opening);
			_lblSelectionInfo = new System.Windows.Forms.ToolStripStatusLabel();
			_ssStatus = new System.Windows.Forms.StatusStrip();
			_cmProperties = new System.Windows.Forms.ToolStripMenuItem();
			_cmProperties.Click += new EventHandler(cmProperties_Click);
			_tslProductVersion = new System.Windows.Forms.ToolStripStatusLabel();
			_uebAlignment = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			_notifyIconMain = new System.Windows.Forms.NotifyIcon(components);
			_cmsSystemTray = new System.Windows.Forms.ContextMenuStrip(components);
			_ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_ExitToolStripMenuItem.Click += new EventHandler(ExitToolStripMenuItem_Click);
			_bgwSystemCheck = new System.ComponentModel.BackgroundWorker();
			_bgwSystemCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgwSystemCheck_RunWorkerCompleted);
			_tslNewVersionAvailable = new System.Windows.Forms.ToolStripStatusLabel();
			_tslMessage = new System.Windows.Forms.ToolStripStatusLabel();
			_tslVersionUpToDate = new System.Windows.Forms.ToolStripStatusLabel();
			_tslLicenseState = new System.Windows.Forms.ToolStripStatusLabel();
			_UltraTabbedMdiManager1 = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(components);
			_msMenu = new DockAreaMenuStrip();
			_mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			_mnuNew = new System.Windows.Forms.ToolStripMenuItem();
			_mnuNew.Click += new EventHandler(mnuNew_Click);
			_mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			_mnuOpen.Click += new EventHandler(mnuOpen_Click);
			_mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSave.Click += new EventHandler(mnuSave_Click);
			_mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSaveAs.Click += new EventHandler(mnuSaveAs_Click);
			_mnuClose = new System.Windows.Forms.ToolStripMenuItem();
			_mnuClose.Click += new EventHandler(mnuClose_Click);
			_toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			_mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
			_mnuPrint.Click += new EventHandler(mnuPrint_Click);
			_mnuLabelSetup = new System.Windows.Forms.ToolStripMenuItem();
			_mnuLabelSetup.Click += new EventHandler(mnuLabelSetup_Click);
			_mnuDatabaseSetup = new System.Windows.Forms.ToolStripMenuItem();
			_mnuDatabaseSetup.Click += new EventHandler(mnuDatabaseSetup_Click);
			_toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			_mnuRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
			_ToolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			_mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			_mnuExit.Click += new EventHandler(mnuExit_Click);
			_mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUndo.Click += new EventHandler(mnuUndo_Click);
			_mnuRedo = new System.Windows.Forms.ToolStripMenuItem();
			_mnuRedo.Click += new EventHandler(mnuRedo_Click);
			_toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			_mnuCut = new System.Windows.Forms.ToolStripMenuItem();
			_mnuCut.Click += new EventHandler(mnuCut_Click);
			_mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
			_mnuCopy.Click += new EventHandler(mnuCopy_Click);
			_mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
			_mnuPaste.Click += new EventHandler(mnuPaste_Click);
			_toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			_mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSelectAll.Click += new EventHandler(mnuSelectAll_Click);
			_mnuDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
			_mnuDeleteAll.Click += new EventHandler(mnuDeleteAll_Click);
			_s = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlign = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlign.DropDownOpening += new EventHandler(mnuAlign_DropDownOpening);
			_mnuAlignLeftEdges = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlignLeftEdges.Click += new EventHandler(mnuAlignLeftEdges_Click);
			_mnuAlignRightEdges = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlignRightEdges.Click += new EventHandler(mnuAlignRightEdges_Click);
			_mnuAlignTopEdges = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlignTopEdges.Click += new EventHandler(mnuAlignTopEdges_Click);
			_mnuAlignBottomEdges = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAlignBottomEdges.Click += new EventHandler(mnuAlignBottomEdges_Click);
			_mnuArrange = new System.Windows.Forms.ToolStripMenuItem();
			_mnuBringForward = new System.Windows.Forms.ToolStripMenuItem();
			_mnuBringForward.Click += new EventHandler(mnuBringForward_Click);
			_mnuSendBackward = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSendBackward.Click += new EventHandler(mnuSendBackward_Click);
			_ToolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			_mnuBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			_mnuBringToFront.Click += new EventHandler(mnuBringToFront_Click);
			_mnuSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSendToBack.Click += new EventHandler(mnuSendToBack_Click);
			_mnuCenterInLabel = new System.Windows.Forms.ToolStripMenuItem();
			_mnuCenterInLabel.DropDownOpening += new EventHandler(mnuCenterInLabel_DropDownOpening);
			_mnuCenterHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			_mnuCenterHorizontally.Click += new EventHandler(mnuCenterHorizontally_Click);
			_mnuCenterVertically = new System.Windows.Forms.ToolStripMenuItem();
			_mnuCenterVertically.Click += new EventHandler(mnuCenterVertically_Click);
			_mnuSpacing = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSpacing.DropDownOpening += new EventHandler(mnuSpacing_DropDownOpening);
			_mnuSpaceHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSpaceHorizontally.Click += new EventHandler(mnuSpaceHorizontally_Click);
			_mnuSpaceVertically = new System.Windows.Forms.ToolStripMenuItem();
			_mnuSpaceVertically.Click += new EventHandler(mnuSpaceVertically_Click);
			_mnuMakeSameSize = new System.Windows.Forms.ToolStripMenuItem();
			_mnuMakeSameSize.DropDownOpening += new EventHandler(mnuMakeSameSize_DropDownOpening);
			_mnuMakeSameSizeW = new System.Windows.Forms.ToolStripMenuItem();
			_mnuMakeSameSizeW.Click += new EventHandler(mnuMakeSameSizeW_Click);
			_mnuMakeSameSizeH = new System.Windows.Forms.ToolStripMenuItem();
			_mnuMakeSameSizeH.Click += new EventHandler(mnuMakeSameSizeH_Click);
			_mnuMakeSameSizeBoth = new System.Windows.Forms.ToolStripMenuItem();
			_mnuMakeSameSizeBoth.Click += new EventHandler(mnuMakeSameSizeBoth_Click);
			_ToolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			_mnuLockSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			_mnuLockSelectedItems.Click += new EventHandler(mnuLockSelectedItems_Click);
			_mnuUnlockSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUnlockSelectedItems.Click += new EventHandler(mnuUnlockSelectedItems_Click);
			_OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_mnuPrintServiceSetup = new System.Windows.Forms.ToolStripMenuItem();
			_mnuPrintServiceSetup.Click += new EventHandler(mnuPrintServiceSetup_Click);
			_mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAboutExLabel = new System.Windows.Forms.ToolStripMenuItem();
			_mnuAboutExLabel.Click += new EventHandler(mnuAboutExLabel_Click);
			__frmLabelEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea(components);
			_tbmMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
			__frmLabelEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea(components);
			__frmLabelEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea(components);
			__frmLabelEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea(components);
			_mnuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			_tleEditor = new Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor();
			_ToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUserPreferences = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUserPreferences.Click += new EventHandler(mnuUserPreferences_Click);
			_OpenExLabelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_OpenExLabelToolStripMenuItem.Click += new EventHandler(OpenExLabelToolStripMenuItem_Click);
			_ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			_mnuExport = new System.Windows.Forms.ToolStripMenuItem();
			_mnuExportToPDF = new System.Windows.Forms.ToolStripMenuItem();
			_mnuExportToPDF.Click += new EventHandler(MenuItemExportToPDF_Click);
			_ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			_ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			_cmGroup = new System.Windows.Forms.ToolStripMenuItem();
			_cmGroup.Click += new EventHandler(cmGroup_Click);
			_cmUngroup = new System.Windows.Forms.ToolStripMenuItem();
			_cmUngroup.Click += new EventHandler(cmUngroup_Click);
			_ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			_mnuGroupSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			_mnuGroupSelectedItems.Click += new EventHandler(mnuGroupSelectedItems_Click);
			_mnuUngroupSelectedItem = new System.Windows.Forms.ToolStripMenuItem();
			_mnuUngroupSelectedItem.Click += new EventHandler(mnuUngroupSelectedItem_Click);
			((System.ComponentModel.ISupportInitialize)_UltraTabbedMdiManager1).BeginInit();
			_msMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)_tbmMain).BeginInit();
			SuspendLayout();
			// 
			// cmSelectAll
			// 
			_cmSelectAll.Image = (System.Drawing.Image)resources.GetObject("cmSelectAll.Image");
			_cmSelectAll.Name = "_cmSelectAll";
			_cmSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			_cmSelectAll.Size = new System.Drawing.Size(182, 22);
			_cmSelectAll.Text = "Select &All";
			// 
			// toolStripMenuItem11
			// 
			_toolStripMenuItem11.Name = "_toolStripMenuItem11";
			_toolStripMenuItem11.Size = new System.Drawing.Size(179, 6);
			// 
			// cmUnlock
			// 
			_cmUnlock.Image = (System.Drawing.Image)resources.GetObject("cmUnlock.Image");
			_cmUnlock.Name = "_cmUnlock";
			_cmUnlock.Size = new System.Drawing.Size(182, 22);
			_cmUnlock.Text = "Un&lock";
			// 
			// cmLock
			// 
			_cmLock.Image = (System.Drawing.Image)resources.GetObject("cmLock.Image");
			_cmLock.Name = "_cmLock";
			_cmLock.Size = new System.Drawing.Size(182, 22);
			_cmLock.Text = "&Lock";
			// 
			// toolStripMenuItem10
			// 
			_toolStripMenuItem10.Name = "_toolStripMenuItem10";
			_toolStripMenuItem10.Size = new System.Drawing.Size(179, 6);
			// 
			// cmSendToBack
			// 
			_cmSendToBack.Image = (System.Drawing.Image)resources.GetObject("cmSendToBack.Image");
			_cmSendToBack.Name = "_cmSendToBack";
			_cmSendToBack.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Home)));
			_cmSendToBack.Size = new System.Drawing.Size(182, 22);
			_cmSendToBack.Text = "Send To &Back";
			// 
			// cmBringToFront
			// 
			_cmBringToFront.Image = (System.Drawing.Image)resources.GetObject("cmBringToFront.Image");
			_cmBringToFront.Name = "_cmBringToFront";
			_cmBringToFront.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.End)));
			_cmBringToFront.Size = new System.Drawing.Size(182, 22);
			_cmBringToFront.Text = "Bring To F&ront";
			// 
			// toolStripMenuItem9
			// 
			_toolStripMenuItem9.Name = "_toolStripMenuItem9";
			_toolStripMenuItem9.Size = new System.Drawing.Size(179, 6);
			// 
			// cmSendBackward
			// 
			_cmSendBackward.Image = (System.Drawing.Image)resources.GetObject("cmSendBackward.Image");
			_cmSendBackward.Name = "_cmSendBackward";
			_cmSendBackward.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageDown)));
			_cmSendBackward.Size = new System.Drawing.Size(182, 22);
			_cmSendBackward.Text = "Send &Backward";
			// 
			// cmBringForward
			// 
			_cmBringForward.Image = (System.Drawing.Image)resources.GetObject("cmBringForward.Image");
			_cmBringForward.Name = "_cmBringForward";
			_cmBringForward.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageUp)));
			_cmBringForward.Size = new System.Drawing.Size(182, 22);
			_cmBringForward.Text = "B&ring Forward";
			// 
			// cmArrange
			// 
			_cmArrange.Image = (System.Drawing.Image)resources.GetObject("cmArrange.Image");
			_cmArrange.Name = "_cmArrange";
			_cmArrange.Size = new System.Drawing.Size(182, 22);
			_cmArrange.Text = "A&rrange";
			// 
			// toolStripMenuItem8
			// 
			_toolStripMenuItem8.Name = "_toolStripMenuItem8";
			_toolStripMenuItem8.Size = new System.Drawing.Size(179, 6);
			// 
			// cmSetPicture
			// 
			_cmSetPicture.Image = (System.Drawing.Image)resources.GetObject("cmSetPicture.Image");
			_cmSetPicture.Name = "_cmSetPicture";
			_cmSetPicture.Size = new System.Drawing.Size(182, 22);
			_cmSetPicture.Text = "Set &Picture...";
			// 
			// cmFont
			// 
			_cmFont.Image = (System.Drawing.Image)resources.GetObject("cmFont.Image");
			_cmFont.Name = "_cmFont";
			_cmFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			_cmFont.Size = new System.Drawing.Size(182, 22);
			_cmFont.Text = "&Font...";
			// 
			// cmSep1
			// 
			_cmSep1.Name = "_cmSep1";
			_cmSep1.Size = new System.Drawing.Size(179, 6);
			// 
			// cmPaste
			// 
			_cmPaste.Image = (System.Drawing.Image)resources.GetObject("cmPaste.Image");
			_cmPaste.Name = "_cmPaste";
			_cmPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			_cmPaste.Size = new System.Drawing.Size(182, 22);
			_cmPaste.Text = "&Paste...";
			// 
			// cmCopy
			// 
			_cmCopy.Image = (System.Drawing.Image)resources.GetObject("cmCopy.Image");
			_cmCopy.Name = "_cmCopy";
			_cmCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			_cmCopy.Size = new System.Drawing.Size(182, 22);
			_cmCopy.Text = "&Copy";
			// 
			// cmCut
			// 
			_cmCut.Image = (System.Drawing.Image)resources.GetObject("cmCut.Image");
			_cmCut.Name = "_cmCut";
			_cmCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			_cmCut.Size = new System.Drawing.Size(182, 22);
			_cmCut.Text = "C&ut";
			// 
			// cmsContext
			// 
			_cmsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _cmCut, _cmCopy, _cmPaste, _cmSep1, _cmFont, _cmSetPicture, _toolStripMenuItem8, _cmArrange, _cmBringForward, _cmSendBackward, _toolStripMenuItem9, _cmBringToFront, _cmSendToBack, _toolStripMenuItem10, _cmLock, _cmUnlock, _toolStripMenuItem11, _cmSelectAll });
			_cmsContext.Name = "cmsContext";
			_cmsContext.Size = new System.Drawing.Size(183, 364);
			// 
			// lblSelectionInfo
			// 
			_lblSelectionInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			_lblSelectionInfo.Name = "_lblSelectionInfo";
			_lblSelectionInfo.Size = new System.Drawing.Size(10, 17);
			// 
			// ssStatus
			// 
			_ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _lblSelectionInfo, _tslProductVersion, _tslNewVersionAvailable, _tslMessage, _tslVersionUpToDate, _tslLicenseState });
			_ssStatus.Location = new System.Drawing.Point(0, 674);
			_ssStatus.Name = "_ssStatus";
			_ssStatus.ShowItemToolTips = true;
			_ssStatus.Size = new System.Drawing.Size(1056, 22);
			_ssStatus.TabIndex = 10;
			_ssStatus.Text = "StatusStrip1";
			// 
			// cmProperties
			// 
			_cmProperties.Image = (System.Drawing.Image)resources.GetObject("cmProperties.Image");
			_cmProperties.Name = "_cmProperties";
			_cmProperties.Size = new System.Drawing.Size(182, 22);
			_cmProperties.Text = "&Properties...";
			// 
			// tslProductVersion
			// 
			_tslProductVersion.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			_tslProductVersion.Name = "_tslProductVersion";
			_tslProductVersion.Size = new System.Drawing.Size(118, 17);
			_tslProductVersion.Text = "ToolStripStatusLabel2";
			// 
			// uebAlignment
			// 
			_uebAlignment.Dock = System.Windows.Forms.DockStyle.Left;
			_uebAlignment.Location = new System.Drawing.Point(0, 28);
			_uebAlignment.Name = "_uebAlignment";
			_uebAlignment.Size = new System.Drawing.Size(46, 646);
			_uebAlignment.TabIndex = 12;
			_uebAlignment.Text = "UltraExplorerBar1";
			_uebAlignment.ViewStyle = Infragistics.Win.UltraWinExplorerBar.ViewStyle.OutlookExpress;
			// 
			// notifyIconMain
			// 
			_notifyIconMain.Visible = true;
			_notifyIconMain.BalloonTipClicked += new EventHandler(notifyIconMain_BalloonTipClicked);
			_notifyIconMain.DoubleClick += new EventHandler(ExitToolStripMenuItem_Click);
			// 
			// cmsSystemTray
			// 
			_cmsSystemTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _ExitToolStripMenuItem });
			_cmsSystemTray.Name = "cmsSystemTray";
			_cmsSystemTray.Size = new System.Drawing.Size(104, 26);
			_cmsSystemTray.Text = "Stop Service";
			// 
			// ExitToolStripMenuItem
			// 
			_ExitToolStripMenuItem.Name = "_ExitToolStripMenuItem";
			_ExitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
			_ExitToolStripMenuItem.Text = "E&xit";
			// 
			// bgwSystemCheck
			// 
			_bgwSystemCheck.WorkerSupportsCancellation = true;
			// 
			// tslNewVersionAvailable
			// 
			_tslNewVersionAvailable.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			_tslNewVersionAvailable.Name = "_tslNewVersionAvailable";
			_tslNewVersionAvailable.Size = new System.Drawing.Size(30, 17);
			_tslNewVersionAvailable.Text = "N/A";
			// 
			// tslMessage
			// 
			_tslMessage.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			_tslMessage.Name = "_tslMessage";
			_tslMessage.Size = new System.Drawing.Size(68, 17);
			_tslMessage.Text = "Status Bar";
			_tslMessage.ToolTipText = "Click to Check for Update";
			// 
			// tslVersionUpToDate
			// 
			_tslVersionUpToDate.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			_tslVersionUpToDate.IsLink = true;
			_tslVersionUpToDate.Name = "_tslVersionUpToDate";
			_tslVersionUpToDate.Size = new System.Drawing.Size(109, 17);
			_tslVersionUpToDate.Text = "Check for Update";
			_tslVersionUpToDate.Visible = false;
			// 
			// tslLicenseState
			// 
			_tslLicenseState.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			_tslLicenseState.Name = "_tslLicenseState";
			_tslLicenseState.Size = new System.Drawing.Size(31, 17);
			_tslLicenseState.Text = "N/A";
			// 
			// UltraTabbedMdiManager1
			// 
			_UltraTabbedMdiManager1.MaxTabWidth = 200;
			_UltraTabbedMdiManager1.TabCloseAction = Infragistics.Win.UltraWinTabbedMdi.TabCloseAction.ActiveTab;
			_UltraTabbedMdiManager1.TabFlyoutDisplayPreviewOnHover = Infragistics.Win.UltraWinTabbedMdi.AutoBooleanOverride.True;
			_UltraTabbedMdiManager1.TabHeaderClosed += new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager.TabHeaderClosedEventHandler(UltraTabbedMdiManager1_TabHeaderClosed);
			_UltraTabbedMdiManager1.MdiTabDragDrop += new Infragistics.Win.UltraWinTabbedMdi.MdiTabDragDropEventHandler(UltraTabbedMdiManager1_MdiTabDragDrop);
			// 
			// msMenu
			// 
			_msMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			_msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuFile, _mnuEdit, _mnuPrintPreview, _s, _OptionsToolStripMenuItem, _mnuHelp });
			_msMenu.Location = new System.Drawing.Point(0, 0);
			_msMenu.MdiWindowListItem = _mnuRecentFiles;
			_msMenu.Name = "_msMenu";
			_msMenu.Size = new System.Drawing.Size(1056, 28);
			_msMenu.TabIndex = 8;
			_msMenu.Text = "MenuStrip1";
			// 
			// mnuFile
			// 
			_mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuNew, _mnuOpen, _mnuSave, _mnuSaveAs, _mnuClose, _toolStripMenuItem2, _mnuPrint, _mnuExport, _mnuLabelSetup, _mnuDatabaseSetup, _toolStripMenuItem3, _mnuRecentFiles, _ToolStripSeparator7, _mnuExit });
			_mnuFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			_mnuFile.Name = "_mnuFile";
			_mnuFile.Size = new System.Drawing.Size(37, 24);
			_mnuFile.Text = "&File";
			// 
			// mnuNew
			// 
			_mnuNew.Image = (System.Drawing.Image)resources.GetObject("mnuNew.Image");
			_mnuNew.Name = "_mnuNew";
			_mnuNew.ShortcutKeyDisplayString = "Ctrl+N";
			_mnuNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			_mnuNew.Size = new System.Drawing.Size(190, 22);
			_mnuNew.Text = "&New";
			// 
			// mnuOpen
			// 
			_mnuOpen.Image = (System.Drawing.Image)resources.GetObject("mnuOpen.Image");
			_mnuOpen.Name = "_mnuOpen";
			_mnuOpen.ShortcutKeyDisplayString = "Ctrl+O";
			_mnuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			_mnuOpen.Size = new System.Drawing.Size(190, 22);
			_mnuOpen.Text = "&Open";
			// 
			// mnuSave
			// 
			_mnuSave.Image = (System.Drawing.Image)resources.GetObject("mnuSave.Image");
			_mnuSave.Name = "_mnuSave";
			_mnuSave.ShortcutKeyDisplayString = "Ctrl+S";
			_mnuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			_mnuSave.Size = new System.Drawing.Size(190, 22);
			_mnuSave.Text = "&Save";
			// 
			// mnuSaveAs
			// 
			_mnuSaveAs.Image = (System.Drawing.Image)resources.GetObject("mnuSaveAs.Image");
			_mnuSaveAs.Name = "_mnuSaveAs";
			_mnuSaveAs.Size = new System.Drawing.Size(190, 22);
			_mnuSaveAs.Text = "Save &As...";
			// 
			// mnuClose
			// 
			_mnuClose.Image = (System.Drawing.Image)resources.GetObject("mnuClose.Image");
			_mnuClose.Name = "_mnuClose";
			_mnuClose.Size = new System.Drawing.Size(190, 22);
			_mnuClose.Text = "&Close";
			// 
			// toolStripMenuItem2
			// 
			_toolStripMenuItem2.Name = "_toolStripMenuItem2";
			_toolStripMenuItem2.Size = new System.Drawing.Size(187, 6);
			// 
			// mnuPrint
			// 
			_mnuPrint.Image = (System.Drawing.Image)resources.GetObject("mnuPrint.Image");
			_mnuPrint.Name = "_mnuPrint";
			_mnuPrint.ShortcutKeyDisplayString = "Ctrl+P";
			_mnuPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			_mnuPrint.Size = new System.Drawing.Size(190, 22);
			_mnuPrint.Text = "&Print";
			// 
			// mnuLabelSetup
			// 
			_mnuLabelSetup.Name = "_mnuLabelSetup";
			_mnuLabelSetup.Size = new System.Drawing.Size(190, 22);
			_mnuLabelSetup.Text = "Label Page Setup...";
			// 
			// mnuDatabaseSetup
			// 
			_mnuDatabaseSetup.Name = "_mnuDatabaseSetup";
			_mnuDatabaseSetup.Size = new System.Drawing.Size(190, 22);
			_mnuDatabaseSetup.Text = "Database Setup...";
			// 
			// toolStripMenuItem3
			// 
			_toolStripMenuItem3.Name = "_toolStripMenuItem3";
			_toolStripMenuItem3.Size = new System.Drawing.Size(187, 6);
			// 
			// mnuRecentFiles
			// 
			_mnuRecentFiles.Name = "_mnuRecentFiles";
			_mnuRecentFiles.Size = new System.Drawing.Size(190, 22);
			_mnuRecentFiles.Text = "Recent Files";
			// 
			// ToolStripSeparator7
			// 
			_ToolStripSeparator7.Name = "_ToolStripSeparator7";
			_ToolStripSeparator7.Size = new System.Drawing.Size(187, 6);
			// 
			// mnuExit
			// 
			_mnuExit.Image = (System.Drawing.Image)resources.GetObject("mnuExit.Image");
			_mnuExit.Name = "_mnuExit";
			_mnuExit.Size = new System.Drawing.Size(190, 22);
			_mnuExit.Text = "E&xit";
			// 
			// mnuEdit
			// 
			_mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuUndo, _mnuRedo, _toolStripMenuItem5, _mnuCut, _mnuCopy, _mnuPaste, _toolStripMenuItem6, _mnuSelectAll, _mnuDeleteAll });
			_mnuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			_mnuEdit.Name = "_mnuEdit";
			_mnuEdit.Size = new System.Drawing.Size(39, 24);
			_mnuEdit.Text = "&Edit";
			// 
			// mnuUndo
			// 
			_mnuUndo.Image = (System.Drawing.Image)resources.GetObject("mnuUndo.Image");
			_mnuUndo.Name = "_mnuUndo";
			_mnuUndo.Size = new System.Drawing.Size(141, 22);
			_mnuUndo.Text = "&Undo";
			// 
			// mnuRedo
			// 
			_mnuRedo.Image = (System.Drawing.Image)resources.GetObject("mnuRedo.Image");
			_mnuRedo.Name = "_mnuRedo";
			_mnuRedo.Size = new System.Drawing.Size(141, 22);
			_mnuRedo.Text = "&Redo";
			// 
			// toolStripMenuItem5
			// 
			_toolStripMenuItem5.Name = "_toolStripMenuItem5";
			_toolStripMenuItem5.Size = new System.Drawing.Size(138, 6);
			// 
			// mnuCut
			// 
			_mnuCut.Image = (System.Drawing.Image)resources.GetObject("mnuCut.Image");
			_mnuCut.Name = "_mnuCut";
			_mnuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			_mnuCut.Size = new System.Drawing.Size(141, 22);
			_mnuCut.Text = "Cu&t";
			// 
			// mnuCopy
			// 
			_mnuCopy.Image = (System.Drawing.Image)resources.GetObject("mnuCopy.Image");
			_mnuCopy.Name = "_mnuCopy";
			_mnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			_mnuCopy.Size = new System.Drawing.Size(141, 22);
			_mnuCopy.Text = "&Copy";
			// 
			// mnuPaste
			// 
			_mnuPaste.Image = (System.Drawing.Image)resources.GetObject("mnuPaste.Image");
			_mnuPaste.Name = "_mnuPaste";
			_mnuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			_mnuPaste.Size = new System.Drawing.Size(141, 22);
			_mnuPaste.Text = "&Paste";
			// 
			// toolStripMenuItem6
			// 
			_toolStripMenuItem6.Name = "_toolStripMenuItem6";
			_toolStripMenuItem6.Size = new System.Drawing.Size(138, 6);
			// 
			// mnuSelectAll
			// 
			_mnuSelectAll.Name = "_mnuSelectAll";
			_mnuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			_mnuSelectAll.Size = new System.Drawing.Size(141, 22);
			_mnuSelectAll.Text = "Select A&ll";
			// 
			// mnuDeleteAll
			// 
			_mnuDeleteAll.Name = "_mnuDeleteAll";
			_mnuDeleteAll.Size = new System.Drawing.Size(141, 22);
			_mnuDeleteAll.Text = "De&lete All";
			// 
			// s
			// 
			_s.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuAlign, _mnuArrange, _mnuCenterInLabel, _mnuSpacing, _mnuMakeSameSize, _ToolStripSeparator3, _cmGroup, _cmUngroup, _ToolStripSeparator4, _mnuGroupSelectedItems, _mnuUngroupSelectedItem, _ToolStripSeparator6, _mnuLockSelectedItems, _mnuUnlockSelectedItems });
			_s.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			_s.Name = "_s";
			_s.Size = new System.Drawing.Size(61, 24);
			_s.Text = "Arrange";
			// 
			// mnuAlign
			// 
			_mnuAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuAlignLeftEdges, _mnuAlignRightEdges, _mnuAlignTopEdges, _mnuAlignBottomEdges });
			_mnuAlign.Name = "_mnuAlign";
			_mnuAlign.Size = new System.Drawing.Size(192, 22);
			_mnuAlign.Text = "Align";
			// 
			// mnuAlignLeftEdges
			// 
			_mnuAlignLeftEdges.Name = "_mnuAlignLeftEdges";
			_mnuAlignLeftEdges.Size = new System.Drawing.Size(140, 22);
			_mnuAlignLeftEdges.Text = "Left Edges";
			// 
			// mnuAlignRightEdges
			// 
			_mnuAlignRightEdges.Name = "_mnuAlignRightEdges";
			_mnuAlignRightEdges.Size = new System.Drawing.Size(140, 22);
			_mnuAlignRightEdges.Text = "Right Edges";
			// 
			// mnuAlignTopEdges
			// 
			_mnuAlignTopEdges.Name = "_mnuAlignTopEdges";
			_mnuAlignTopEdges.Size = new System.Drawing.Size(140, 22);
			_mnuAlignTopEdges.Text = "Top Edges";
			// 
			// mnuAlignBottomEdges
			// 
			_mnuAlignBottomEdges.Name = "_mnuAlignBottomEdges";
			_mnuAlignBottomEdges.Size = new System.Drawing.Size(140, 22);
			_mnuAlignBottomEdges.Text = "Bottom Edges";
			// 
			// mnuArrange
			// 
			_mnuArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuBringForward, _mnuSendBackward, _ToolStripSeparator5, _mnuBringToFront, _mnuSendToBack });
			_mnuArrange.Name = "_mnuArrange";
			_mnuArrange.Size = new System.Drawing.Size(192, 22);
			_mnuArrange.Text = "Arrange";
			// 
			// mnuBringForward
			// 
			_mnuBringForward.Image = (System.Drawing.Image)resources.GetObject("mnuBringForward.Image");
			_mnuBringForward.Name = "_mnuBringForward";
			_mnuBringForward.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageUp)));
			_mnuBringForward.Size = new System.Drawing.Size(187, 22);
			_mnuBringForward.Text = "&Bring Forward";
			// 
			// mnuSendBackward
			// 
			_mnuSendBackward.Image = (System.Drawing.Image)resources.GetObject("mnuSendBackward.Image");
			_mnuSendBackward.Name = "_mnuSendBackward";
			_mnuSendBackward.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageDown)));
			_mnuSendBackward.Size = new System.Drawing.Size(187, 22);
			_mnuSendBackward.Text = "&Send Backward";
			// 
			// ToolStripSeparator5
			// 
			_ToolStripSeparator5.Name = "_ToolStripSeparator5";
			_ToolStripSeparator5.Size = new System.Drawing.Size(184, 6);
			// 
			// mnuBringToFront
			// 
			_mnuBringToFront.Image = (System.Drawing.Image)resources.GetObject("mnuBringToFront.Image");
			_mnuBringToFront.Name = "_mnuBringToFront";
			_mnuBringToFront.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.End)));
			_mnuBringToFront.Size = new System.Drawing.Size(187, 22);
			_mnuBringToFront.Text = "Bring To F&ront";
			// 
			// mnuSendToBack
			// 
			_mnuSendToBack.Image = (System.Drawing.Image)resources.GetObject("mnuSendToBack.Image");
			_mnuSendToBack.Name = "_mnuSendToBack";
			_mnuSendToBack.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Home)));
			_mnuSendToBack.Size = new System.Drawing.Size(187, 22);
			_mnuSendToBack.Text = "Send To &Back";
			// 
			// mnuCenterInLabel
			// 
			_mnuCenterInLabel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuCenterHorizontally, _mnuCenterVertically });
			_mnuCenterInLabel.Name = "_mnuCenterInLabel";
			_mnuCenterInLabel.Size = new System.Drawing.Size(192, 22);
			_mnuCenterInLabel.Text = "Center in Label";
			// 
			// mnuCenterHorizontally
			// 
			_mnuCenterHorizontally.Image = (System.Drawing.Image)resources.GetObject("mnuCenterHorizontally.Image");
			_mnuCenterHorizontally.Name = "_mnuCenterHorizontally";
			_mnuCenterHorizontally.Size = new System.Drawing.Size(146, 22);
			_mnuCenterHorizontally.Text = "&Horizontally";
			// 
			// mnuCenterVertically
			// 
			_mnuCenterVertically.Image = (System.Drawing.Image)resources.GetObject("mnuCenterVertically.Image");
			_mnuCenterVertically.Name = "_mnuCenterVertically";
			_mnuCenterVertically.Size = new System.Drawing.Size(146, 22);
			_mnuCenterVertically.Text = "&Vertically";
			// 
			// mnuSpacing
			// 
			_mnuSpacing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuSpaceHorizontally, _mnuSpaceVertically });
			_mnuSpacing.Name = "_mnuSpacing";
			_mnuSpacing.Size = new System.Drawing.Size(192, 22);
			_mnuSpacing.Text = "Spacing";
			// 
			// mnuSpaceHorizontally
			// 
			_mnuSpaceHorizontally.Image = (System.Drawing.Image)resources.GetObject("mnuSpaceHorizontally.Image");
			_mnuSpaceHorizontally.Name = "_mnuSpaceHorizontally";
			_mnuSpaceHorizontally.Size = new System.Drawing.Size(168, 22);
			_mnuSpaceHorizontally.Text = "Equally &Horizontally";
			// 
			// mnuSpaceVertically
			// 
			_mnuSpaceVertically.Image = (System.Drawing.Image)resources.GetObject("mnuSpaceVertically.Image");
			_mnuSpaceVertically.Name = "_mnuSpaceVertically";
			_mnuSpaceVertically.Size = new System.Drawing.Size(168, 22);
			_mnuSpaceVertically.Text = "Equally &Vertically";
			// 
			// mnuMakeSameSize
			// 
			_mnuMakeSameSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuMakeSameSizeW, _mnuMakeSameSizeH, _mnuMakeSameSizeBoth });
			_mnuMakeSameSize.Name = "_mnuMakeSameSize";
			_mnuMakeSameSize.Size = new System.Drawing.Size(192, 22);
			_mnuMakeSameSize.Text = "Make Same Size";
			// 
			// mnuMakeSameSizeW
			// 
			_mnuMakeSameSizeW.Image = (System.Drawing.Image)resources.GetObject("mnuMakeSameSizeW.Image");
			_mnuMakeSameSizeW.Name = "_mnuMakeSameSizeW";
			_mnuMakeSameSizeW.Size = new System.Drawing.Size(135, 22);
			_mnuMakeSameSizeW.Text = "Same &Width";
			// 
			// mnuMakeSameSizeH
			// 
			_mnuMakeSameSizeH.Image = (System.Drawing.Image)resources.GetObject("mnuMakeSameSizeH.Image");
			_mnuMakeSameSizeH.Name = "_mnuMakeSameSizeH";
			_mnuMakeSameSizeH.Size = new System.Drawing.Size(135, 22);
			_mnuMakeSameSizeH.Text = "Same &Height";
			// 
			// mnuMakeSameSizeBoth
			// 
			_mnuMakeSameSizeBoth.Image = (System.Drawing.Image)resources.GetObject("mnuMakeSameSizeBoth.Image");
			_mnuMakeSameSizeBoth.Name = "_mnuMakeSameSizeBoth";
			_mnuMakeSameSizeBoth.Size = new System.Drawing.Size(135, 22);
			_mnuMakeSameSizeBoth.Text = "&Both";
			// 
			// ToolStripSeparator6
			// 
			_ToolStripSeparator6.Name = "_ToolStripSeparator6";
			_ToolStripSeparator6.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuLockSelectedItems
			// 
			_mnuLockSelectedItems.Image = (System.Drawing.Image)resources.GetObject("mnuLockSelectedItems.Image");
			_mnuLockSelectedItems.Name = "_mnuLockSelectedItems";
			_mnuLockSelectedItems.Size = new System.Drawing.Size(192, 22);
			_mnuLockSelectedItems.Text = "&Lock";
			// 
			// mnuUnlockSelectedItems
			// 
			_mnuUnlockSelectedItems.Image = (System.Drawing.Image)resources.GetObject("mnuUnlockSelectedItems.Image");
			_mnuUnlockSelectedItems.Name = "_mnuUnlockSelectedItems";
			_mnuUnlockSelectedItems.Size = new System.Drawing.Size(192, 22);
			_mnuUnlockSelectedItems.Text = "Un&lock";
			// 
			// OptionsToolStripMenuItem
			// 
			_OptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuPrintServiceSetup });
			_OptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			_OptionsToolStripMenuItem.Name = "_OptionsToolStripMenuItem";
			_OptionsToolStripMenuItem.Size = new System.Drawing.Size(61, 24);
			_OptionsToolStripMenuItem.Text = "&Options";
			// 
			// mnuPrintServiceSetup
			// 
			_mnuPrintServiceSetup.Name = "_mnuPrintServiceSetup";
			_mnuPrintServiceSetup.Size = new System.Drawing.Size(179, 22);
			_mnuPrintServiceSetup.Text = "Server Setup...";
			// 
			// mnuHelp
			// 
			_mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuAboutExLabel });
			_mnuHelp.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			_mnuHelp.Name = "_mnuHelp";
			_mnuHelp.Size = new System.Drawing.Size(44, 24);
			_mnuHelp.Text = "&Help";
			// 
			// mnuAboutExLabel
			// 
			_mnuAboutExLabel.Name = "_mnuAboutExLabel";
			_mnuAboutExLabel.Size = new System.Drawing.Size(160, 22);
			_mnuAboutExLabel.Text = "&About ExLabel...";
			_mnuAboutExLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _frmLabelEditor_Toolbars_Dock_Area_Left
			// 
			__frmLabelEditor_Toolbars_Dock_Area_Left.AccessibleDescription = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Left.AccessibleName = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			__frmLabelEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedLocation.DockedLeft;
			__frmLabelEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			__frmLabelEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			__frmLabelEditor_Toolbars_Dock_Area_Left.Name = "_frmLabelEditor_Toolbars_Dock_Area_Left";
			__frmLabelEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 646);
			__frmLabelEditor_Toolbars_Dock_Area_Left.ToolbarsManager = _tbmMain;
			// 
			// tbmMain
			// 
			_tbmMain.DesignerFlags = 1;
			_tbmMain.DockWithinContainer = this;
			_tbmMain.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			_tbmMain.MaximizeToolInMenus = false;
			_tbmMain.ShowToolTips = true;
			_tbmMain.ShowFullMenusDelay = 500;
			_tbmMain.UseF10 = false;
			_tbmMain.ViewStyle = Infragistics.Win.UltraWinToolbars.ViewStyle.OfficeXP;
			// 
			// _frmLabelEditor_Toolbars_Dock_Area_Right
			// 
			__frmLabelEditor_Toolbars_Dock_Area_Right.AccessibleDescription = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Right.AccessibleName = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			__frmLabelEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedLocation.DockedRight;
			__frmLabelEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			__frmLabelEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1056, 28);
			__frmLabelEditor_Toolbars_Dock_Area_Right.Name = "_frmLabelEditor_Toolbars_Dock_Area_Right";
			__frmLabelEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 646);
			__frmLabelEditor_Toolbars_Dock_Area_Right.ToolbarsManager = _tbmMain;
			// 
			// _frmLabelEditor_Toolbars_Dock_Area_Bottom
			// 
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.AccessibleDescription = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.AccessibleName = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedLocation.DockedBottom;
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 674);
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.Name = "_frmLabelEditor_Toolbars_Dock_Area_Bottom";
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1056, 0);
			__frmLabelEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = _tbmMain;
			// 
			// _frmLabelEditor_Toolbars_Dock_Area_Top
			// 
			__frmLabelEditor_Toolbars_Dock_Area_Top.AccessibleDescription = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Top.AccessibleName = "DockableWindow";
			__frmLabelEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			__frmLabelEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedLocation.DockedTop;
			__frmLabelEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			__frmLabelEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 28);
			__frmLabelEditor_Toolbars_Dock_Area_Top.Name = "_frmLabelEditor_Toolbars_Dock_Area_Top";
			__frmLabelEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1056, 0);
			__frmLabelEditor_Toolbars_Dock_Area_Top.ToolbarsManager = _tbmMain;
			// 
			// mnuPrintPreview
			// 
			_mnuPrintPreview.Image = (System.Drawing.Image)resources.GetObject("mnuPrintPreview.Image");
			_mnuPrintPreview.Name = "_mnuPrintPreview";
			_mnuPrintPreview.Size = new System.Drawing.Size(96, 24);
			_mnuPrintPreview.Text = "&Print Preview";
			// 
			// tleEditor
			// 
			_tleEditor.AllowUserToDeleteItems = true;
			_tleEditor.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			_tleEditor.Cursor = System.Windows.Forms.Cursors.Default;
			_tleEditor.DocumentScrollMode = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.ScrollMode.AutoScrollToZoomScale;
			_tleEditor.DocumentZoomScale = 2f;
			_tleEditor.DocumentZoomScaleStep = 0.5f;
			_tleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			_tleEditor.DragBehavior = new Neodynamic.SDK.Printing.ControlsMoveResizeBehavior(true, Neodynamic.SDK.Printing.ControlsMoveResizeBehavior.ControlMoveResizeArea.WholeControl);
			_tleEditor.GridDotColor = System.Drawing.Color.DimGray;
			_tleEditor.GridLineSpacing = 4;
			_tleEditor.GridMeasurementUnit = Neodynamic.SDK.Printing.MeasurementUnit.Millimeter;
			_tleEditor.GridStyle = Neodynamic.SDK.Printing.LabelGrid.LabelGridStyle.Dots;
			_tleEditor.KeyPreview = true;
			_tleEditor.Location = new System.Drawing.Point(46, 28);
			_tleEditor.LogSettings = resources.GetString("tleEditor.LogSettings");
			_tleEditor.Name = "_tleEditor";
			_tleEditor.PartnumberResourceFile = (Neodynamic.SDK.Printing.IResource)resources.GetObject("tleEditor.PartnumberResourceFile");
			_tleEditor.PrintServiceResource = (Neodynamic.SDK.Printing.PrintServiceResource)resources.GetObject("tleEditor.PrintServiceResource");
			_tleEditor.ShowSelectionGrips = false;
			_tleEditor.Size = new System.Drawing.Size(1010, 646);
			_tleEditor.TabIndex = 0;
			_tleEditor.Text = "ThermalLabelEditor1";
			_tleEditor.TextObjectDefaultValue = "Write your &Text";
			// 
			// ToolToolStripMenuItem
			// 
			_ToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _cmGroup, _cmUngroup, _toolStripMenuItem8, _cmArrange, _ToolStripSeparator2, _cmBringForward, _cmSendBackward, _toolStripMenuItem9, _cmBringToFront, _cmSendToBack, _toolStripMenuItem10, _cmLock, _cmUnlock, _ToolStripSeparator1, _cmProperties, _cmSep1, _cmPaste, _cmCopy, _cmCut, _cmSetPicture, _toolStripMenuItem11, _cmSelectAll, _cmFont });
			_ToolToolStripMenuItem.Name = "_ToolToolStripMenuItem";
			_ToolToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			_ToolToolStripMenuItem.Text = "&Tool";
			// 
			// mnuUserPreferences
			// 
			_mnuUserPreferences.Image = (System.Drawing.Image)resources.GetObject("mnuUserPreferences.Image");
			_mnuUserPreferences.Name = "_mnuUserPreferences";
			_mnuUserPreferences.Size = new System.Drawing.Size(154, 22);
			_mnuUserPreferences.Text = "User Preferences";
			// 
			// OpenExLabelToolStripMenuItem
			// 
			_OpenExLabelToolStripMenuItem.Name = "_OpenExLabelToolStripMenuItem";
			_OpenExLabelToolStripMenuItem.Size = new System.Drawing.Size(225, 26);
			_OpenExLabelToolStripMenuItem.Text = "Open ExLabel Editor";
			// 
			// ToolStripSeparator1
			// 
			_ToolStripSeparator1.Name = "_ToolStripSeparator1";
			_ToolStripSeparator1.Size = new System.Drawing.Size(179, 6);
			// 
			// mnuExport
			// 
			_mnuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnuExportToPDF });
			_mnuExport.Image = (System.Drawing.Image)resources.GetObject("mnuExport.Image");
			_mnuExport.Name = "_mnuExport";
			_mnuExport.Size = new System.Drawing.Size(190, 22);
			_mnuExport.Text = "Export";
			// 
			// mnuExportToPDF
			// 
			_mnuExportToPDF.Image = (System.Drawing.Image)resources.GetObject("mnuExportToPDF.Image");
			_mnuExportToPDF.Name = "_mnuExportToPDF";
			_mnuExportToPDF.Size = new System.Drawing.Size(135, 22);
			_mnuExportToPDF.Text = "To PDF File";
			// 
			// ToolStripSeparator2
			// 
			_ToolStripSeparator2.Name = "_ToolStripSeparator2";
			_ToolStripSeparator2.Size = new System.Drawing.Size(179, 6);
			// 
			// ToolStripSeparator3
			// 
			_ToolStripSeparator3.Name = "_ToolStripSeparator3";
			_ToolStripSeparator3.Size = new System.Drawing.Size(189, 6);
			// 
			// cmGroup
			// 
			_cmGroup.Name = "_cmGroup";
			_cmGroup.Size = new System.Drawing.Size(182, 22);
			_cmGroup.Text = "&Group Items";
			// 
			// cmUngroup
			// 
			_cmUngroup.Name = "_cmUngroup";
			_cmUngroup.Size = new System.Drawing.Size(182, 22);
			_cmUngroup.Text = "U&ngroup";
			// 
			// ToolStripSeparator4
			// 
			_ToolStripSeparator4.Name = "_ToolStripSeparator4";
			_ToolStripSeparator4.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuGroupSelectedItems
			// 
			_mnuGroupSelectedItems.Image = (System.Drawing.Image)resources.GetObject("mnuGroupSelectedItems.Image");
			_mnuGroupSelectedItems.Name = "_mnuGroupSelectedItems";
			_mnuGroupSelectedItems.Size = new System.Drawing.Size(192, 22);
			_mnuGroupSelectedItems.Text = "&Group Items";
			// 
			// mnuUngroupSelectedItem
			// 
			_mnuUngroupSelectedItem.Image = (System.Drawing.Image)resources.GetObject("mnuUngroupSelectedItem.Image");
			_mnuUngroupSelectedItem.Name = "_mnuUngroupSelectedItem";
			_mnuUngroupSelectedItem.Size = new System.Drawing.Size(192, 22);
			_mnuUngroupSelectedItem.Text = "U&ngroup";
			// 
			// frmLabelEditorSingle
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1056, 696);
			Controls.Add(_tleEditor);
			Controls.Add(_uebAlignment);
			Controls.Add(__frmLabelEditor_Toolbars_Dock_Area_Left);
			Controls.Add(__frmLabelEditor_Toolbars_Dock_Area_Right);
			Controls.Add(__frmLabelEditor_Toolbars_Dock_Area_Bottom);
			Controls.Add(__frmLabelEditor_Toolbars_Dock_Area_Top);
			Controls.Add(_ssStatus);
			Controls.Add(_msMenu);
			Name = "frmLabelEditorSingle";
			Text = "Label Editor";
			((System.ComponentModel.ISupportInitialize)_UltraTabbedMdiManager1).EndInit();
			_msMenu.ResumeLayout(false);
			_msMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)_tbmMain).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmSelectAll;
		internal System.Windows.Forms.ToolStripMenuItem cmSelectAll
		{
			get
			{
				return _cmSelectAll;
			}
			set
			{
				_cmSelectAll = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem11;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem11
		{
			get
			{
				return _toolStripMenuItem11;
			}
			set
			{
				_toolStripMenuItem11 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmUnlock;
		internal System.Windows.Forms.ToolStripMenuItem cmUnlock
		{
			get
			{
				return _cmUnlock;
			}
			set
			{
				_cmUnlock = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmLock;
		internal System.Windows.Forms.ToolStripMenuItem cmLock
		{
			get
			{
				return _cmLock;
			}
			set
			{
				_cmLock = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem10;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem10
		{
			get
			{
				return _toolStripMenuItem10;
			}
			set
			{
				_toolStripMenuItem10 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmSendToBack;
		internal System.Windows.Forms.ToolStripMenuItem cmSendToBack
		{
			get
			{
				return _cmSendToBack;
			}
			set
			{
				_cmSendToBack = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmBringToFront;
		internal System.Windows.Forms.ToolStripMenuItem cmBringToFront
		{
			get
			{
				return _cmBringToFront;
			}
			set
			{
				_cmBringToFront = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem9;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem9
		{
			get
			{
				return _toolStripMenuItem9;
			}
			set
			{
				_toolStripMenuItem9 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmSendBackward;
		internal System.Windows.Forms.ToolStripMenuItem cmSendBackward
		{
			get
			{
				return _cmSendBackward;
			}
			set
			{
				_cmSendBackward = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmBringForward;
		internal System.Windows.Forms.ToolStripMenuItem cmBringForward
		{
			get
			{
				return _cmBringForward;
			}
			set
			{
				_cmBringForward = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmArrange;
		internal System.Windows.Forms.ToolStripMenuItem cmArrange
		{
			get
			{
				return _cmArrange;
			}
			set
			{
				_cmArrange = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem8;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem8
		{
			get
			{
				return _toolStripMenuItem8;
			}
			set
			{
				_toolStripMenuItem8 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmSetPicture;
		internal System.Windows.Forms.ToolStripMenuItem cmSetPicture
		{
			get
			{
				return _cmSetPicture;
			}
			set
			{
				_cmSetPicture = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmFont;
		internal System.Windows.Forms.ToolStripMenuItem cmFont
		{
			get
			{
				return _cmFont;
			}
			set
			{
				_cmFont = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _cmSep1;
		internal System.Windows.Forms.ToolStripSeparator cmSep1
		{
			get
			{
				return _cmSep1;
			}
			set
			{
				_cmSep1 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmPaste;
		internal System.Windows.Forms.ToolStripMenuItem cmPaste
		{
			get
			{
				return _cmPaste;
			}
			set
			{
				_cmPaste = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmCopy;
		internal System.Windows.Forms.ToolStripMenuItem cmCopy
		{
			get
			{
				return _cmCopy;
			}
			set
			{
				_cmCopy = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmCut;
		internal System.Windows.Forms.ToolStripMenuItem cmCut
		{
			get
			{
				return _cmCut;
			}
			set
			{
				_cmCut = value;
			}
		}
	
		private System.Windows.Forms.ContextMenuStrip _cmsContext;
		internal System.Windows.Forms.ContextMenuStrip cmsContext
		{
			get
			{
				return _cmsContext;
			}
			set
			{
				_cmsContext = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _lblSelectionInfo;
		internal System.Windows.Forms.ToolStripStatusLabel lblSelectionInfo
		{
			get
			{
				return _lblSelectionInfo;
			}
			set
			{
				_lblSelectionInfo = value;
			}
		}
	
		private System.Windows.Forms.StatusStrip _ssStatus;
		internal System.Windows.Forms.StatusStrip ssStatus
		{
			get
			{
				return _ssStatus;
			}
			set
			{
				_ssStatus = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmProperties;
		internal System.Windows.Forms.ToolStripMenuItem cmProperties
		{
			get
			{
				return _cmProperties;
			}
			set
			{
				_cmProperties = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _tslProductVersion;
		internal System.Windows.Forms.ToolStripStatusLabel tslProductVersion
		{
			get
			{
				return _tslProductVersion;
			}
			set
			{
				_tslProductVersion = value;
			}
		}
	
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar _uebAlignment;
		internal Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uebAlignment
		{
			get
			{
				return _uebAlignment;
			}
			set
			{
				_uebAlignment = value;
			}
		}
	
		private System.Windows.Forms.NotifyIcon _notifyIconMain;
		internal System.Windows.Forms.NotifyIcon notifyIconMain
		{
			get
			{
				return _notifyIconMain;
			}
			set
			{
				_notifyIconMain = value;
			}
		}
	
		private System.Windows.Forms.ContextMenuStrip _cmsSystemTray;
		internal System.Windows.Forms.ContextMenuStrip cmsSystemTray
		{
			get
			{
				return _cmsSystemTray;
			}
			set
			{
				_cmsSystemTray = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem
		{
			get
			{
				return _ExitToolStripMenuItem;
			}
			set
			{
				_ExitToolStripMenuItem = value;
			}
		}
	
		private System.ComponentModel.BackgroundWorker _bgwSystemCheck;
		internal System.ComponentModel.BackgroundWorker bgwSystemCheck
		{
			get
			{
				return _bgwSystemCheck;
			}
			set
			{
				_bgwSystemCheck = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _tslNewVersionAvailable;
		internal System.Windows.Forms.ToolStripStatusLabel tslNewVersionAvailable
		{
			get
			{
				return _tslNewVersionAvailable;
			}
			set
			{
				_tslNewVersionAvailable = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _tslMessage;
		internal System.Windows.Forms.ToolStripStatusLabel tslMessage
		{
			get
			{
				return _tslMessage;
			}
			set
			{
				_tslMessage = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _tslVersionUpToDate;
		internal System.Windows.Forms.ToolStripStatusLabel tslVersionUpToDate
		{
			get
			{
				return _tslVersionUpToDate;
			}
			set
			{
				_tslVersionUpToDate = value;
			}
		}
	
		private System.Windows.Forms.ToolStripStatusLabel _tslLicenseState;
		internal System.Windows.Forms.ToolStripStatusLabel tslLicenseState
		{
			get
			{
				return _tslLicenseState;
			}
			set
			{
				_tslLicenseState = value;
			}
		}
	
		private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager _UltraTabbedMdiManager1;
		internal Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager UltraTabbedMdiManager1
		{
			get
			{
				return _UltraTabbedMdiManager1;
			}
			set
			{
				_UltraTabbedMdiManager1 = value;
			}
		}
	
		private DockAreaMenuStrip _msMenu;
		internal DockAreaMenuStrip msMenu
		{
			get
			{
				return _msMenu;
			}
			set
			{
				_msMenu = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuFile;
		internal System.Windows.Forms.ToolStripMenuItem mnuFile
		{
			get
			{
				return _mnuFile;
			}
			set
			{
				_mnuFile = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuNew;
		internal System.Windows.Forms.ToolStripMenuItem mnuNew
		{
			get
			{
				return _mnuNew;
			}
			set
			{
				_mnuNew = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuOpen;
		internal System.Windows.Forms.ToolStripMenuItem mnuOpen
		{
			get
			{
				return _mnuOpen;
			}
			set
			{
				_mnuOpen = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSave;
		internal System.Windows.Forms.ToolStripMenuItem mnuSave
		{
			get
			{
				return _mnuSave;
			}
			set
			{
				_mnuSave = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSaveAs;
		internal System.Windows.Forms.ToolStripMenuItem mnuSaveAs
		{
			get
			{
				return _mnuSaveAs;
			}
			set
			{
				_mnuSaveAs = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuClose;
		internal System.Windows.Forms.ToolStripMenuItem mnuClose
		{
			get
			{
				return _mnuClose;
			}
			set
			{
				_mnuClose = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem2;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem2
		{
			get
			{
				return _toolStripMenuItem2;
			}
			set
			{
				_toolStripMenuItem2 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPrint;
		internal System.Windows.Forms.ToolStripMenuItem mnuPrint
		{
			get
			{
				return _mnuPrint;
			}
			set
			{
				_mnuPrint = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuLabelSetup;
		internal System.Windows.Forms.ToolStripMenuItem mnuLabelSetup
		{
			get
			{
				return _mnuLabelSetup;
			}
			set
			{
				_mnuLabelSetup = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuDatabaseSetup;
		internal System.Windows.Forms.ToolStripMenuItem mnuDatabaseSetup
		{
			get
			{
				return _mnuDatabaseSetup;
			}
			set
			{
				_mnuDatabaseSetup = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem3;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem3
		{
			get
			{
				return _toolStripMenuItem3;
			}
			set
			{
				_toolStripMenuItem3 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuRecentFiles;
		internal System.Windows.Forms.ToolStripMenuItem mnuRecentFiles
		{
			get
			{
				return _mnuRecentFiles;
			}
			set
			{
				_mnuRecentFiles = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator7;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator7
		{
			get
			{
				return _ToolStripSeparator7;
			}
			set
			{
				_ToolStripSeparator7 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuExit;
		internal System.Windows.Forms.ToolStripMenuItem mnuExit
		{
			get
			{
				return _mnuExit;
			}
			set
			{
				_mnuExit = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuEdit;
		internal System.Windows.Forms.ToolStripMenuItem mnuEdit
		{
			get
			{
				return _mnuEdit;
			}
			set
			{
				_mnuEdit = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUndo;
		internal System.Windows.Forms.ToolStripMenuItem mnuUndo
		{
			get
			{
				return _mnuUndo;
			}
			set
			{
				_mnuUndo = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuRedo;
		internal System.Windows.Forms.ToolStripMenuItem mnuRedo
		{
			get
			{
				return _mnuRedo;
			}
			set
			{
				_mnuRedo = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem5;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem5
		{
			get
			{
				return _toolStripMenuItem5;
			}
			set
			{
				_toolStripMenuItem5 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCut;
		internal System.Windows.Forms.ToolStripMenuItem mnuCut
		{
			get
			{
				return _mnuCut;
			}
			set
			{
				_mnuCut = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCopy;
		internal System.Windows.Forms.ToolStripMenuItem mnuCopy
		{
			get
			{
				return _mnuCopy;
			}
			set
			{
				_mnuCopy = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPaste;
		internal System.Windows.Forms.ToolStripMenuItem mnuPaste
		{
			get
			{
				return _mnuPaste;
			}
			set
			{
				_mnuPaste = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem6;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem6
		{
			get
			{
				return _toolStripMenuItem6;
			}
			set
			{
				_toolStripMenuItem6 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSelectAll;
		internal System.Windows.Forms.ToolStripMenuItem mnuSelectAll
		{
			get
			{
				return _mnuSelectAll;
			}
			set
			{
				_mnuSelectAll = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuDeleteAll;
		internal System.Windows.Forms.ToolStripMenuItem mnuDeleteAll
		{
			get
			{
				return _mnuDeleteAll;
			}
			set
			{
				_mnuDeleteAll = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _s;
		internal System.Windows.Forms.ToolStripMenuItem s
		{
			get
			{
				return _s;
			}
			set
			{
				_s = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlign;
		internal System.Windows.Forms.ToolStripMenuItem mnuAlign
		{
			get
			{
				return _mnuAlign;
			}
			set
			{
				_mnuAlign = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignLeftEdges;
		internal System.Windows.Forms.ToolStripMenuItem mnuAlignLeftEdges
		{
			get
			{
				return _mnuAlignLeftEdges;
			}
			set
			{
				_mnuAlignLeftEdges = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignRightEdges;
		internal System.Windows.Forms.ToolStripMenuItem mnuAlignRightEdges
		{
			get
			{
				return _mnuAlignRightEdges;
			}
			set
			{
				_mnuAlignRightEdges = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignTopEdges;
		internal System.Windows.Forms.ToolStripMenuItem mnuAlignTopEdges
		{
			get
			{
				return _mnuAlignTopEdges;
			}
			set
			{
				_mnuAlignTopEdges = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignBottomEdges;
		internal System.Windows.Forms.ToolStripMenuItem mnuAlignBottomEdges
		{
			get
			{
				return _mnuAlignBottomEdges;
			}
			set
			{
				_mnuAlignBottomEdges = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuArrange;
		internal System.Windows.Forms.ToolStripMenuItem mnuArrange
		{
			get
			{
				return _mnuArrange;
			}
			set
			{
				_mnuArrange = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuBringForward;
		internal System.Windows.Forms.ToolStripMenuItem mnuBringForward
		{
			get
			{
				return _mnuBringForward;
			}
			set
			{
				_mnuBringForward = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSendBackward;
		internal System.Windows.Forms.ToolStripMenuItem mnuSendBackward
		{
			get
			{
				return _mnuSendBackward;
			}
			set
			{
				_mnuSendBackward = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator5;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator5
		{
			get
			{
				return _ToolStripSeparator5;
			}
			set
			{
				_ToolStripSeparator5 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuBringToFront;
		internal System.Windows.Forms.ToolStripMenuItem mnuBringToFront
		{
			get
			{
				return _mnuBringToFront;
			}
			set
			{
				_mnuBringToFront = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSendToBack;
		internal System.Windows.Forms.ToolStripMenuItem mnuSendToBack
		{
			get
			{
				return _mnuSendToBack;
			}
			set
			{
				_mnuSendToBack = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterInLabel;
		internal System.Windows.Forms.ToolStripMenuItem mnuCenterInLabel
		{
			get
			{
				return _mnuCenterInLabel;
			}
			set
			{
				_mnuCenterInLabel = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterHorizontally;
		internal System.Windows.Forms.ToolStripMenuItem mnuCenterHorizontally
		{
			get
			{
				return _mnuCenterHorizontally;
			}
			set
			{
				_mnuCenterHorizontally = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterVertically;
		internal System.Windows.Forms.ToolStripMenuItem mnuCenterVertically
		{
			get
			{
				return _mnuCenterVertically;
			}
			set
			{
				_mnuCenterVertically = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpacing;
		internal System.Windows.Forms.ToolStripMenuItem mnuSpacing
		{
			get
			{
				return _mnuSpacing;
			}
			set
			{
				_mnuSpacing = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpaceHorizontally;
		internal System.Windows.Forms.ToolStripMenuItem mnuSpaceHorizontally
		{
			get
			{
				return _mnuSpaceHorizontally;
			}
			set
			{
				_mnuSpaceHorizontally = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpaceVertically;
		internal System.Windows.Forms.ToolStripMenuItem mnuSpaceVertically
		{
			get
			{
				return _mnuSpaceVertically;
			}
			set
			{
				_mnuSpaceVertically = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSize;
		internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSize
		{
			get
			{
				return _mnuMakeSameSize;
			}
			set
			{
				_mnuMakeSameSize = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeW;
		internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeW
		{
			get
			{
				return _mnuMakeSameSizeW;
			}
			set
			{
				_mnuMakeSameSizeW = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeH;
		internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeH
		{
			get
			{
				return _mnuMakeSameSizeH;
			}
			set
			{
				_mnuMakeSameSizeH = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeBoth;
		internal System.Windows.Forms.ToolStripMenuItem mnuMakeSameSizeBoth
		{
			get
			{
				return _mnuMakeSameSizeBoth;
			}
			set
			{
				_mnuMakeSameSizeBoth = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator6;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator6
		{
			get
			{
				return _ToolStripSeparator6;
			}
			set
			{
				_ToolStripSeparator6 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuLockSelectedItems;
		internal System.Windows.Forms.ToolStripMenuItem mnuLockSelectedItems
		{
			get
			{
				return _mnuLockSelectedItems;
			}
			set
			{
				_mnuLockSelectedItems = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUnlockSelectedItems;
		internal System.Windows.Forms.ToolStripMenuItem mnuUnlockSelectedItems
		{
			get
			{
				return _mnuUnlockSelectedItems;
			}
			set
			{
				_mnuUnlockSelectedItems = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _OptionsToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem OptionsToolStripMenuItem
		{
			get
			{
				return _OptionsToolStripMenuItem;
			}
			set
			{
				_OptionsToolStripMenuItem = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPrintServiceSetup;
		internal System.Windows.Forms.ToolStripMenuItem mnuPrintServiceSetup
		{
			get
			{
				return _mnuPrintServiceSetup;
			}
			set
			{
				_mnuPrintServiceSetup = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuHelp;
		internal System.Windows.Forms.ToolStripMenuItem mnuHelp
		{
			get
			{
				return _mnuHelp;
			}
			set
			{
				_mnuHelp = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAboutExLabel;
		internal System.Windows.Forms.ToolStripMenuItem mnuAboutExLabel
		{
			get
			{
				return _mnuAboutExLabel;
			}
			set
			{
				_mnuAboutExLabel = value;
			}
		}
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Left;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Left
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
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _tbmMain;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbmMain
		{
			get
			{
				return _tbmMain;
			}
			set
			{
				_tbmMain = value;
			}
		}
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Right;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Right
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
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Bottom;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Bottom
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
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Top;
		internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmLabelEditor_Toolbars_Dock_Area_Top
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
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPrintPreview;
		internal System.Windows.Forms.ToolStripMenuItem mnuPrintPreview
		{
			get
			{
				return _mnuPrintPreview;
			}
			set
			{
				_mnuPrintPreview = value;
			}
		}
	
		private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor _tleEditor;
		internal Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor tleEditor
		{
			get
			{
				return _tleEditor;
			}
			set
			{
				_tleEditor = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _ToolToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem ToolToolStripMenuItem
		{
			get
			{
				return _ToolToolStripMenuItem;
			}
			set
			{
				_ToolToolStripMenuItem = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUserPreferences;
		internal System.Windows.Forms.ToolStripMenuItem mnuUserPreferences
		{
			get
			{
				return _mnuUserPreferences;
			}
			set
			{
				_mnuUserPreferences = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _OpenExLabelToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem OpenExLabelToolStripMenuItem
		{
			get
			{
				return _OpenExLabelToolStripMenuItem;
			}
			set
			{
				_OpenExLabelToolStripMenuItem = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1
		{
			get
			{
				return _ToolStripSeparator1;
			}
			set
			{
				_ToolStripSeparator1 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuExport;
		internal System.Windows.Forms.ToolStripMenuItem mnuExport
		{
			get
			{
				return _mnuExport;
			}
			set
			{
				_mnuExport = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuExportToPDF;
		internal System.Windows.Forms.ToolStripMenuItem mnuExportToPDF
		{
			get
			{
				return _mnuExportToPDF;
			}
			set
			{
				_mnuExportToPDF = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator2
		{
			get
			{
				return _ToolStripSeparator2;
			}
			set
			{
				_ToolStripSeparator2 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator3;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator3
		{
			get
			{
				return _ToolStripSeparator3;
			}
			set
			{
				_ToolStripSeparator3 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmGroup;
		internal System.Windows.Forms.ToolStripMenuItem cmGroup
		{
			get
			{
				return _cmGroup;
			}
			set
			{
				_cmGroup = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _cmUngroup;
		internal System.Windows.Forms.ToolStripMenuItem cmUngroup
		{
			get
			{
				return _cmUngroup;
			}
			set
			{
				_cmUngroup = value;
			}
		}
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator4;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator4
		{
			get
			{
				return _ToolStripSeparator4;
			}
			set
			{
				_ToolStripSeparator4 = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuGroupSelectedItems;
		internal System.Windows.Forms.ToolStripMenuItem mnuGroupSelectedItems
		{
			get
			{
				return _mnuGroupSelectedItems;
			}
			set
			{
				_mnuGroupSelectedItems = value;
			}
		}
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUngroupSelectedItem;
		internal System.Windows.Forms.ToolStripMenuItem mnuUngroupSelectedItem
		{
			get
			{
				return _mnuUngroupSelectedItem;
			}
			set
			{
				_mnuUngroupSelectedItem = value;
			}
		}
	}
	
}
