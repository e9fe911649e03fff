/*
 * Routes toolbar clicks in the label editor window to the matching menu commands, drawing tools,
 * text-format changes or zoom steps, and keeps the window as the target for a later launch's
 * command line. When the window handle is created, it is written to shared memory. A later launch
 * can then send its arguments with a WM_COPYDATA message, which WndProc passes to SecondInstance
 * to decode and reload label data. Switching MDI tabs points the shared editor field and the label
 * file path at the selected tab's form, so later toolbar actions act on that tab.
 */
using Valtatia.Interop;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using Valtatia.Logging;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : System.Windows.Forms.Form
    {
        private void UltraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // A null key becomes an empty string, which matches no case, so a tool without a key
            // does nothing. Keys not listed here are ignored in the same way.
            switch (e.Tool.Key ?? "")
            {
                // File, edit and arrange commands reuse the menu items' Click handlers through
                // PerformClick, so toolbar and menu run the same code.
                case "New":
                    {
                        mnuNew.PerformClick();
                        break;
                    }

                case "Open":
                    {
                        mnuOpen.PerformClick();
                        break;
                    }

                case "Save":
                    {
                        mnuSave.PerformClick();
                        break;
                    }

                case "Print":
                    {
                        mnuPrint.PerformClick();
                        break;
                    }

                case "Print Preview":
                    {
                        mnuPrintPreview.PerformClick();
                        break;
                    }

                case "Label Setup":
                    {
                        mnuLabelSetup.PerformClick();
                        break;
                    }

                case "Database Setup":
                    {
                        mnuDatabaseSetup.PerformClick();
                        break;
                    }

                case "Cut":
                    {
                        mnuCut.PerformClick();
                        break;
                    }

                case "Copy":
                    {
                        mnuCopy.PerformClick();
                        break;
                    }

                case "Paste":
                    {
                        mnuPaste.PerformClick();
                        break;
                    }

                case "Undo":
                    {
                        mnuUndo.PerformClick();
                        break;
                    }

                case "Redo":
                    {
                        mnuRedo.PerformClick();
                        break;
                    }

                case "Pointer":
                    {
                        SetActiveTool(EditorTool.Pointer, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                // Drawing tools are only set when a label is loaded; otherwise the click is
                // ignored and the current tool stays active.
                case "Rectangle":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawRectangle, BarcodeSymbology.RSS14Truncated);

                        break;
                    }

                case "Ellipse":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawEllipse, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                case "Line":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawLine, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                case "Text":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawText, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                case "Picture":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawImage, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                // The generic Barcode tool and the named barcode buttons all use DrawBarcode and
                // differ only in the symbology passed; this one passes RSS14Truncated.
                case "Barcode":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                case "EAN-13":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.Ean13);
                        break;
                    }

                case "QR Code":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.QRCode);
                        break;
                    }

                case "Code 128":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.Code128A);
                        break;
                    }

                case "GS1-128":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.UccEan128);
                        break;
                    }

                case "GS1 Data Matrix":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawBarcode, BarcodeSymbology.GS1DataMatrix);
                        break;
                    }

                case "RFID":
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                            SetActiveTool(EditorTool.DrawRFIDCode, BarcodeSymbology.RSS14Truncated);
                        break;
                    }

                // Font and font size picks do nothing in this handler.
                case "Font":
                    {
                        break;
                    }

                case "Font Size":
                    {
                        break;
                    }

                // SetItemFontDetail takes one flag per change. The third argument is bold, the
                // fourth italic, the fifth underline, the sixth BW and the seventh says that
                // alignment applies. The last argument is only the alignment to use when that
                // seventh flag is true.
                case "Text Bold":
                    {
                        SetItemFontDetail(false, false, true, false, false, false, false, TextAlignment.Left);
                        break;
                    }

                case "Text Italic":
                    {
                        SetItemFontDetail(false, false, false, true, false, false, false, TextAlignment.Left);
                        break;
                    }

                case "Text BW":
                    {
                        SetItemFontDetail(false, false, false, false, false, true, false, TextAlignment.Left);
                        break;
                    }

                case "Text Underline":
                    {
                        SetItemFontDetail(false, false, false, false, true, false, false, TextAlignment.Left);
                        break;
                    }

                // The four alignment buttons set only the alignment flag and differ only in the
                // TextAlignment value.
                case "Text Align Left":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, TextAlignment.Left);
                        break;
                    }

                case "Text Align Center":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, TextAlignment.Center);
                        break;
                    }

                case "Text Align Right":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, TextAlignment.Right);
                        break;
                    }

                case "Text Align Justify":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, TextAlignment.Justified);
                        break;
                    }

                // Zoom moves in steps of 25, for example 100 to 125 to 150, and Zoom Out goes the
                // other way. No bounds are checked here before the value is given to the editor.
                case "Zoom In":
                    {
                        m_LabelEditor.Zoom = m_LabelEditor.Zoom + 25d;
                        break;
                    }

                case "Zoom Out":
                    {
                        m_LabelEditor.Zoom = m_LabelEditor.Zoom - 25d;
                        break;
                    }

                case "Zoom 100":
                    {
                        m_LabelEditor.Zoom = 100d;
                        break;
                    }

                case "Bring To Front":
                    {
                        mnuBringForward.PerformClick();
                        break;
                    }

                case "Send To Back":
                    {
                        mnuSendToBack.PerformClick();
                        break;
                    }
            }
        }

        /// <summary>
        /// Event handlers are attached before InitializeComponent, and the splash form is stored
        /// before the first progress report of 5.
        /// </summary>
        public frmLabelEditor2(frmSplashScreen frmSplash) : base()
        {
            Shown += frmLabelEditor_Shown;
            Load += frmLabelEditor_Load;
            FormClosing += frmLabelEditor_FormClosing;
            Closing += frmLabelEditor_Closing;

            InitializeComponent();
            m_frmSplashScreen = frmSplash;
            ShowSplashScreenProgress(5);
        }

        /// <summary>
        /// Message 74 is WM_COPYDATA. It is handled first, and then the message still goes to the
        /// base WndProc for default processing.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 74)
                SecondInstance(ref m);

            base.WndProc(ref m);
        }

        /// <summary>
        /// The handle exists only after base.OnHandleCreated runs, so it is read afterwards and
        /// published for other processes to find.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            IntPtr p = this.Handle;

            try
            {
                // The lock on the form instance keeps writes to shared memory from this form from
                // overlapping.
                lock (this)
                {
                    mdlMain.SharedMemory.WriteHandle(p);
                }
            }
            catch (Exception ex)
            {
                // If the handle cannot be written, the error and stack trace are shown and the
                // application exits.
                System.Windows.Forms.MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Exiting...", "Exception thrown");
                System.Windows.Forms.Application.Exit();
            }
                    }

        /// <summary>
        /// Reads the payload another process sent, brings this window forward, decodes the
        /// arguments and reloads label data from them.
        /// </summary>
        private void SecondInstance(ref System.Windows.Forms.Message m)
        {
            object lParam = m.GetLParam(typeof(Win32APIs.COPYDATASTRUCT));
            // GetLParam returns null when the message carries no data, and an empty COPYDATASTRUCT
            // is used instead.
            var cds = lParam == null ? default(Win32APIs.COPYDATASTRUCT) : (Win32APIs.COPYDATASTRUCT)lParam;
            bool wasTopMost = this.TopMost;
            // Turning TopMost on and back off raises the form above other windows and keeps its
            // previous topmost setting.
            this.TopMost = true;
            this.TopMost = wasTopMost;
            IntPtr ptr = Process.GetCurrentProcess().MainWindowHandle;
            Win32APIs.FlashWindow(ref ptr, true, true, 1);
            // cbData is used as the number of ANSI characters to read from lpData. The text is a
            // Base64 string that deserializes to the argument array.
            String serializedParams = Marshal.PtrToStringAnsi(cds.lpData, cds.cbData);
            // The cast throws an InvalidCastException if the deserialized object is not a string
            // array.
            string[] args = (string[])SerialHelper.DeserializeFromBase64String(serializedParams);
            // The new arguments replace the current CommandLineParams before LoadLabelData runs,
            // so the reload uses this launch's arguments.
            this.CommandLineParams = new CommandLineParams(args);
            LoadLabelData();
        }

        /// <summary>
        /// Selecting a tab has no effect here; the editor switch is done in TabSelecting, before
        /// the tab changes.
        /// </summary>
        private void UltraTabbedMdiManager1_TabSelected(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {

        }

        private void UltraTabbedMdiManager1_TabDisplaying(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
            
        }

        /// <summary>
        /// Every tab is expected to hold a frmLabel; any other form type makes this cast throw.
        /// </summary>
        private void UltraTabbedMdiManager1_TabSelecting(object sender, Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventArgs e)
        {
            var frmLabel = (frmLabel)e.Tab.Form;
            // Toolbar actions such as zoom use m_LabelEditor, so after this line they act on the
            // editor of the tab being selected.
            m_LabelEditor = frmLabel.tleEditor;
            // Only the file path is copied into the shared container. Its ThermalLabel, which the
            // drawing-tool cases check, is not changed here.
            m_lcLabelContainer.LabelFilePath = frmLabel.LabelContainer.LabelFilePath;
        }
    }
}
