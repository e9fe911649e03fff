/*
 * Holds the label editor form's state as fields. These cover the label container for the open
 * document, with a modified flag and file-dialog filter settings, plus references to the thermal
 * label editor control, licensing, the recently-used list and the font and barcode toolbar tools.
 * They also cover the menus, context menus, status labels, toolbar dock areas, tray icon and
 * background worker that make up the window. Constants fix the item-kind names, the untitled
 * document name and the label file extension. A Win32 SendMessage import, paired with the
 * WM_SETICON and icon-size constants, lets the form send the window-icon message straight to a
 * window handle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using Item = Neodynamic.SDK.Printing.Item;

namespace Valtatia.ExLabel;

[DesignerGenerated]
public partial class frmLabelEditor2 : Form
{
    /// <summary>
    /// Kept as a string of hex digits rather than a Color value, so any code that paints with it
    /// has to parse it into a color first.
    /// </summary>
    private const string HIGHLIGHT_COLOR_HEX = "#ffd280";

    /// <summary>
    /// Item-kind names held as const strings; C# copies a const value into each place that reads it
    /// at compile time, so changing one here needs a rebuild of every assembly that uses it.
    /// </summary>
    private const string NAME_TEXT = "Text";
    private const string NAME_PICTURE = "Picture";
    private const string NAME_BARCODE = "Barcode";
    private const string NAME_RFID = "RFID";

    /// <summary>
    /// Name for a document that has not been saved yet; it is a plain word with no extension.
    /// </summary>
    private const string EXLABEL_UNTITLED_DOC = "untitled";
    /// <summary>
    /// The leading dot is part of the value, so it can be appended straight to a base name, e.g.
    /// untitled plus .etl gives untitled.etl.
    /// </summary>
    private const string EXLABEL_FILE_EXTENSION = ".etl";

    /// <summary>
    ///     This label container represents the content and layout. Always synchronize
    ///     it with ThermalLabelEditor (tle) and PrintJob (pj)
    /// </summary>
    private LabelContainer m_lcLabelContainer;

    /// <summary>
    ///     This boolean represents if a document has been modified
    /// </summary>
    private bool m_blnModified;

    /// <summary>
    /// Declared as object, not string, so assigning it to a file dialog's string Filter property
    /// needs an explicit conversion; like the save filter below, it is null until set.
    /// </summary>
    private object m_strOpenFilter;

    /// <summary>
    ///     String variables for setting of the various OpenFileDialog and
    ///     SaveFileDialog
    /// </summary>
    private object m_strSaveFilter;

    /// <summary>
    ///     Reference to ThermalLabelEditor control
    /// </summary>
    private ThermalLabelEditor _m_LabelEditor;

    /// <summary>
    /// Item is the alias for Neodynamic.SDK.Printing.Item from the using directives, so this holds
    /// a printing-SDK label item rather than any other Item type; it is null until assigned.
    /// </summary>
    private Item _m_iCurrentItem;
    /// <summary>
    /// Fully qualified because the type shares its name with its namespace: inside
    /// Valtatia.ExLabel, a bare "Licensing" resolves to the namespace Valtatia.Licensing, not to
    /// the class.
    /// </summary>
    private Valtatia.Licensing.Licensing _m_lLicensing;

    /// <summary>
    ///     Most-Recently-Used list
    /// </summary>
    private MruList _m_MruList;

    /// <summary>
    ///     Toolbar and ribbon tools
    /// </summary>
    private FontListTool _m_tbtFontFamily;

    /// <summary>
    /// A general Infragistics combo-box tool, unlike the dedicated font-list tool above it that is
    /// used for the family, so its choices are whatever its own list holds.
    /// </summary>
    private ComboBoxTool _m_tbtFontSize;

    /// <summary>
    /// A popup menu tool, so barcode choices open as a drop-down menu from the toolbar rather than
    /// acting as a single button.
    /// </summary>
    private PopupMenuTool _m_tbtBarcode;
    private bool m_blnIsGettingFontDetail;
    /// <summary>
    /// Null until a template file name is assigned; the untitled constant above is a separate
    /// value, not this field's default.
    /// </summary>
    private string m_strCurrentTemplateFileName;

    /// <summary>
    ///     Splash screen instance
    /// </summary>
    private frmSplashScreen m_frmSplashScreen;

    /// <summary>
    /// DebuggerBrowsable Never hides this field and the other underscore-prefixed control fields
    /// from debugger variable windows; it changes nothing at run time.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private CommandLineParams _CommandLineParams;

    /// <summary>
    /// Win32 message values: WM_SETICON is 0x0080, typed uint to match the Msg parameter of
    /// SendMessage below. ICON_SMALL or ICON_BIG goes in wParam to pick which of the window's two
    /// icons is replaced, and the icon handle goes in lParam.
    /// </summary>
    private const uint WM_SETICON = 128u;
    private const int ICON_SMALL = 0;
    private const int ICON_BIG = 1;

    /// <summary>
    /// Context-menu items and separators; which strip each one sits in and the order they appear in
    /// are set where the controls are built, not by the order of these fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmSelectAll;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripSeparator _toolStripMenuItem11;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmUnlock;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmLock;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripSeparator _toolStripMenuItem10;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmSendToBack;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmBringToFront;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripSeparator _toolStripMenuItem9;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmSendBackward;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmBringForward;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmArrange;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripSeparator _toolStripMenuItem8;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmSetPicture;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmFont;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripSeparator _cmSep1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmPaste;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmCopy;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmCut;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ContextMenuStrip _cmsContext;

    /// <summary>
    /// Standard WinForms holder for non-visual designer components; it is null until assigned.
    /// </summary>
    private IContainer components;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripStatusLabel _lblSelectionInfo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private StatusStrip _ssStatus;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _cmBarcodeConfig;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripMenuItem _mnuBarcodeWizard;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _cmProperties;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripStatusLabel _tslProductVersion;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private UltraExplorerBar _uebAlignment;

    /// <summary>
    /// A NotifyIcon shows in the system tray only while its Visible property is true, regardless of
    /// whether the form itself is shown, and it can stay there until hidden or disposed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private NotifyIcon _notifyIconMain;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ContextMenuStrip _cmsSystemTray;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _ExitToolStripMenuItem;

    /// <summary>
    /// BackgroundWorker runs its DoWork handler on a thread-pool thread. Controls such as the
    /// status labels below may be touched only from its ProgressChanged and RunWorkerCompleted
    /// handlers, which run on the UI thread when the worker was started from it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private BackgroundWorker _bgwSystemCheck;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripStatusLabel _tslNewVersionAvailable;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripStatusLabel _tslMessage;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripStatusLabel _tslVersionUpToDate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ToolStripStatusLabel _tslLicenseState;

    /// <summary>
    /// Infragistics manager that can present the form's MDI child windows as tabs instead of
    /// free-floating windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private UltraTabbedMdiManager _UltraTabbedMdiManager1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DockAreaMenuStrip _msMenu;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuFile;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuNew;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuOpen;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSave;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSaveAs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuClose;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _toolStripMenuItem2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuPrint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuLabelSetup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuDatabaseSetup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _toolStripMenuItem3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuRecentFiles;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _ToolStripSeparator7;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuExit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuEdit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuUndo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuRedo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _toolStripMenuItem5;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuCut;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuCopy;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuPaste;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _toolStripMenuItem6;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSelectAll;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuDeleteAll;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _s;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAlign;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAlignLeftEdges;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAlignRightEdges;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAlignTopEdges;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAlignBottomEdges;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuArrange;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuBringForward;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSendBackward;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _ToolStripSeparator5;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuBringToFront;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSendToBack;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuCenterInLabel;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuCenterHorizontally;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuCenterVertically;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSpacing;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSpaceHorizontally;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuSpaceVertically;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuMakeSameSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuMakeSameSizeW;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuMakeSameSizeH;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuMakeSameSizeBoth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _ToolStripSeparator6;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuLockSelectedItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuUnlockSelectedItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _OptionsToolStripMenuItem;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuPrintServiceSetup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuHelp;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuAboutExLabel;

    /// <summary>
    /// One dock area per form edge; the toolbars owned by the toolbars manager declared next are
    /// placed into these edge areas, so each edge needs its own area on the form.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Left;

    /// <summary>
    /// Infragistics toolbars manager; the font family, font size and barcode tool fields above are
    /// tools of the kinds it hosts.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UltraToolbarsManager _tbmMain;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Right;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Bottom;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Top;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuPrintPreview;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _ToolToolStripMenuItem;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuUserPreferences;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _OpenExLabelToolStripMenuItem;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _ToolStripSeparator1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuExport;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripMenuItem _mnuExportToPDF;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ToolStripSeparator _ToolStripSeparator2;

    /// <summary>
    /// With CharSet.Auto and EntryPoint SendMessage, this binds to SendMessageW on Unicode Windows.
    /// The call is synchronous and returns only after the target window has handled the message.
    /// For WM_SETICON, the IntPtr result is the handle of the previous icon, or zero if there was
    /// none.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);
}
