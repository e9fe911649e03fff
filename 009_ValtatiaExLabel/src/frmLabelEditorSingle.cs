/*
 * Holds the editor form's state as constants and fields: labels for item kinds and files, the
 * label container, the modified flag, open/save filters, toolbar tools, licensing, a recent-files
 * list, a splash screen and parsed command-line values, plus a Win32 SendMessage import for
 * setting the window icon.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : Form
    {
        private const string HIGHLIGHT_COLOR_HEX = "#ffd280";
        private const string NAME_TEXT = "Text";
        private const string NAME_PICTURE = "Picture";
        private const string NAME_BARCODE = "Barcode";
        private const string NAME_RFID = "RFID";
        private const string EXLABEL_UNTITLED_DOC = "untitled";
        /// <summary>
        /// The extension includes its leading dot, so it can be appended straight to a base name.
        /// </summary>
        private const string EXLABEL_FILE_EXTENSION = ".etl";
        private Valtatia.ExLabel.SDK.LabelContainer m_lcLabelContainer;
        private bool m_blnModified;

        private object m_strOpenFilter;
        private object m_strSaveFilter;
        /// <summary>
        /// Each AccessedThroughProperty attribute names the property through which its underscore
        /// field is reached.
        /// </summary>
        [AccessedThroughProperty("m_LabelEditor")]
        private ThermalLabelEditor _m_LabelEditor;
        [AccessedThroughProperty("m_iCurrentItem")]
        private Item _m_iCurrentItem;

        [AccessedThroughProperty("m_lLicensing")]
        private Valtatia.Licensing.Licensing _m_lLicensing;
        [AccessedThroughProperty("m_MruList")]
        private MruList _m_MruList;
        [AccessedThroughProperty("m_tbtFontFamily")]
        private FontListTool _m_tbtFontFamily;
        [AccessedThroughProperty("m_tbtFontSize")]
        private ComboBoxTool _m_tbtFontSize;
        [AccessedThroughProperty("m_tbtBarcode")]
        private PopupMenuTool _m_tbtBarcode;

        private bool m_blnIsGettingFontDetail;
        private frmSplashScreen m_frmSplashScreen;

        /// <summary>
        /// Hidden from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommandLineParams _CommandLineParams;

        /// <summary>
        /// Used with WM_SETICON, where wParam is ICON_SMALL or ICON_BIG and lParam is the icon
        /// handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

        private const uint WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;
    }
}
