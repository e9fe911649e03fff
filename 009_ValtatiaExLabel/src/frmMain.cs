/*
 * Declares the fields, constants and native import behind the main application window, a Windows
 * Forms form. Its members group into the form's controls: context and main menus, a status strip
 * with version, license and message labels, Infragistics toolbars and a tabbed MDI manager, a tray
 * icon with its own menu, and a background worker. They also hold document state: modified and
 * loading flags, tabs collected while the MDI parent closes, and the current editor and item.
 * Helper references cover licensing, recent files, font and barcode toolbar tools, the splash
 * screen and command-line parameters, and a SendMessage import sets window icons.
 */
using SDK = Valtatia.ExLabel.SDK;
using System;
using System.Windows.Forms;
using System.Security.Principal;
using Valtatia.ExLabel.SDK;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using Infragistics.Win.UltraWinToolbars;
using Valtatia.Licensing;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.Cryptography;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Infragistics.Win.UltraWinExplorerBar;
using System.Security.Cryptography.X509Certificates;
using ButtonTool = Infragistics.Win.UltraWinToolbars.ButtonTool;
using LicensingException = Valtatia.Licensing.LicensingException;
using LicenseValidationInfo = Valtatia.Licensing.LicenseValidationInfo;
using Valtatia.Licensing.Collections;
using System.Data.OleDb;
using System.Diagnostics.Eventing.Reader;
using Infragistics.Win.UltraWinTree;
using System.Runtime.InteropServices;

namespace Valtatia.ExLabel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container field of the standard Windows Forms designer pattern, which holds the
        /// non-visual components created for the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem _cmSelectAll;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem _cmUnlock;
        private System.Windows.Forms.ToolStripMenuItem _cmLock;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem _cmSendToBack;
        private System.Windows.Forms.ToolStripMenuItem _cmBringToFront;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem _cmSendBackward;
        private System.Windows.Forms.ToolStripMenuItem _cmBringForward;
        private System.Windows.Forms.ToolStripMenuItem _cmArrange;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem _cmSetPicture;
        private System.Windows.Forms.ToolStripMenuItem _cmFont;
        private System.Windows.Forms.ToolStripSeparator _cmSep1;
        private System.Windows.Forms.ToolStripMenuItem _cmPaste;
        private System.Windows.Forms.ToolStripMenuItem _cmCopy;
        private System.Windows.Forms.ToolStripMenuItem _cmCut;
        /// <summary>
        /// Shortcut menu strip for the label design surface; the _cm-prefixed items declared above
        /// mirror many of the _mnu Edit and Arrange menu commands.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip _cmsContext;
        private System.Windows.Forms.ToolStripStatusLabel _lblSelectionInfo;
        private System.Windows.Forms.StatusStrip _ssStatus;
        private System.Windows.Forms.ToolStripMenuItem _cmProperties;
        private System.Windows.Forms.ToolStripStatusLabel _tslProductVersion;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar _uebAlignment;
        /// <summary>
        /// Tray icon and its own context menu, which is separate from _cmsContext and carries the
        /// exit item.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _notifyIconMain;
        private System.Windows.Forms.ContextMenuStrip _cmsSystemTray;
        private System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread. When it is started from the UI
        /// thread, its progress and completion events are raised back on that thread, so they can
        /// update the status labels below.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _bgwSystemCheck;
        private System.Windows.Forms.ToolStripStatusLabel _tslNewVersionAvailable;
        private System.Windows.Forms.ToolStripStatusLabel _tslMessage;
        private System.Windows.Forms.ToolStripStatusLabel _tslVersionUpToDate;
        private System.Windows.Forms.ToolStripStatusLabel _tslLicenseState;
        /// <summary>
        /// The Infragistics manager shows MDI child forms as tabs instead of floating windows.
        /// </summary>
        private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager _tabMdiManager;
        private DockAreaMenuStrip _msMenu;
        private System.Windows.Forms.ToolStripMenuItem _mnuFile;
        private System.Windows.Forms.ToolStripMenuItem _mnuNew;
        private System.Windows.Forms.ToolStripMenuItem _mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem _mnuSave;
        private System.Windows.Forms.ToolStripMenuItem _mnuSaveAs;
        private System.Windows.Forms.ToolStripMenuItem _mnuClose;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem _mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem _mnuLabelSetup;
        private System.Windows.Forms.ToolStripMenuItem _mnuDatabaseSetup;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem _mnuRecentFiles;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem _mnuExit;
        private System.Windows.Forms.ToolStripMenuItem _mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem _mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem _mnuRedo;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem _mnuCut;
        private System.Windows.Forms.ToolStripMenuItem _mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem _mnuPaste;
        private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem _mnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem _mnuDeleteAll;
        private System.Windows.Forms.ToolStripMenuItem _s;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlign;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignLeftEdges;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignRightEdges;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignTopEdges;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignBottomEdges;
        private System.Windows.Forms.ToolStripMenuItem _mnuArrange;
        private System.Windows.Forms.ToolStripMenuItem _mnuBringForward;
        private System.Windows.Forms.ToolStripMenuItem _mnuSendBackward;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem _mnuBringToFront;
        private System.Windows.Forms.ToolStripMenuItem _mnuSendToBack;
        private System.Windows.Forms.ToolStripMenuItem _mnuCenterInLabel;
        private System.Windows.Forms.ToolStripMenuItem _mnuCenterHorizontally;
        private System.Windows.Forms.ToolStripMenuItem _mnuCenterVertically;
        private System.Windows.Forms.ToolStripMenuItem _mnuSpacing;
        private System.Windows.Forms.ToolStripMenuItem _mnuSpaceHorizontally;
        private System.Windows.Forms.ToolStripMenuItem _mnuSpaceVertically;
        private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSize;
        private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeW;
        private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeH;
        private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeBoth;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem _mnuLockSelectedItems;
        private System.Windows.Forms.ToolStripMenuItem _mnuUnlockSelectedItems;
        private System.Windows.Forms.ToolStripMenuItem _OptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _mnuPrintServiceSetup;
        private System.Windows.Forms.ToolStripMenuItem _mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem _mnuAboutExLabel;
        /// <summary>
        /// One toolbar dock area for each edge of the form: left, right, bottom and top.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _tbmMain;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.ToolStripMenuItem _mnuPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem _ToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _mnuUserPreferences;
        private System.Windows.Forms.ToolStripMenuItem _OpenExLabelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _mnuExport;
        private System.Windows.Forms.ToolStripMenuItem _mnuExportToPDF;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem _cmGroup;
        private System.Windows.Forms.ToolStripMenuItem _cmUngroup;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem _mnuGroupSelectedItems;
        private System.Windows.Forms.ToolStripMenuItem _mnuUngroupSelectedItem;
        private System.Windows.Forms.ToolStripMenuItem _mnuSaveAll;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignCentrersHorizontally;
        private System.Windows.Forms.ToolStripMenuItem _mnuAlignCentrersVertically;

        /// <summary>
        /// Highlight colour kept as an HTML-style #RRGGBB string rather than a Color value, so it
        /// must be parsed before it is used with drawing APIs.
        /// </summary>
        private const string HIGHLIGHT_COLOR_HEX = "#ffd280";
        /// <summary>
        /// String constants compared or displayed as they stand, so any change must match every
        /// place that uses the same literal.
        /// </summary>
        private const string NAME_TEXT = "Text";
        private const string NAME_PICTURE = "Picture";
        private const string NAME_BARCODE = "Barcode";
        private const string NAME_RFID = "RFID";
        /// <summary>
        /// Holds no extension; adding EXLABEL_FILE_EXTENSION gives "untitled.etl".
        /// </summary>
        private const string EXLABEL_UNTITLED_DOC = "untitled";
        /// <summary>
        /// Includes the leading dot, the same form Path.GetExtension returns, so it can be compared
        /// with that result or appended to a base name directly.
        /// </summary>
        private const string EXLABEL_FILE_EXTENSION = ".etl";

        /// <summary>
        /// Created when the form is constructed, so it is not null before any other setup runs.
        /// </summary>
        private LabelContainer m_lcLabelContainer = new LabelContainer();

        private frmLabelEditor _m_frmLabel;

        /// <summary>
        /// Both flags start false, the default for bool fields.
        /// </summary>
        private bool m_blnModified;
        private bool m_blnIsLoading;

        /// <summary>
        /// Closing flag and list of tabs go together. The list starts empty rather than null, so it
        /// can be added to or iterated before any close begins.
        /// </summary>
        private bool m_blnIsMDIParentClosing = false;
        private List<MdiTab> m_lstClosingTabs = new List<MdiTab>();

        /// <summary>
        /// Typed as object rather than string, so assigning a filter works directly but reading one
        /// as text needs a cast or conversion.
        /// </summary>
        object m_strOpenFilter;
        object m_strSaveFilter;

        private ThermalLabelEditor _m_LabelEditor;

        /// <summary>
        /// Starts null, meaning no label item is current until one is assigned; code that reads it
        /// must allow for null.
        /// </summary>
        private Neodynamic.SDK.Printing.Item _m_iCurrentItem = null;

        /// <summary>
        /// Fully qualified because the Valtatia.Licensing namespace also contains the Licensing
        /// class name.
        /// </summary>
        private Valtatia.Licensing.Licensing _m_lLicensing;

        /// <summary>
        /// Most-recently-used list object; it pairs with the Recent Files menu item declared above.
        /// </summary>
        private MruList _m_MruList;

        /// <summary>
        /// Toolbar tools for font family, font size and the barcode popup, kept as fields so they
        /// can be reached without looking them up by key in the toolbar manager.
        /// </summary>
        private FontListTool _m_tbtFontFamily;

        private ComboBoxTool _m_tbtFontSize;

        private PopupMenuTool _m_tbtBarcode;

        /// <summary>
        /// Starts false; it is a form-level flag that remains set across calls until code clears
        /// it.
        /// </summary>
        private bool m_blnIsGettingFontDetail = false;

        /// <summary>
        /// Splash form reference; it is null until assigned.
        /// </summary>
        private frmSplashScreen m_frmSplashScreen;

        /// <summary>
        /// Parsed command-line parameters object; it is null until assigned.
        /// </summary>
        private CommandLineParams _CommandLineParams;

        /// <summary>
        /// Win32 constants for WM_SETICON. wParam picks which icon to replace, ICON_SMALL (0) for
        /// the caption and taskbar or ICON_BIG (1) for Alt+Tab, and lParam carries the icon handle.
        /// </summary>
        private const uint WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        /// <summary>
        /// With CharSet.Auto, the marshaler resolves "SendMessage" to SendMessageW on Unicode
        /// Windows. The call is synchronous: it returns after the target window has processed the
        /// message, and for WM_SETICON it returns the handle of the icon that was replaced, or zero
        /// if there was none.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);
    }
}
