using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        private void UltraToolbarsManager1_ToolClick(object sender,
            Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            string toolbarsTool = e.Tool.Key;
            switch (toolbarsTool ?? "")
            {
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

                case "Save All":
                    {
                        mnuSaveAll.PerformClick();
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
                        SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Pointer, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        break;
                    }

                case "Rectangle":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Rectangle, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Ellipse":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Ellipse, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Line":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Line, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Text":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Text, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Picture":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Image, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Barcode":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "EAN-13":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.EAN13);
                        }

                        break;
                    }

                case "QR Code":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.QRCode);
                        }

                        break;
                    }

                case "Code 128":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.Code128);
                        }

                        break;
                    }

                case "GS1-128":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "GS1 Data Matrix":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.GS1DataMatrix);
                        }

                        break;
                    }

                case "RFID":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.RFIDTag, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        }

                        break;
                    }

                case "Font":
                    {
                        break;
                    }

                case "Font Size":
                    {
                        break;
                    }

                case "Text Bold":
                    {
                        SetItemFontDetail(false, false, true, false, false, false, false, Neodynamic.SDK.Printing.TextAlignment.Left);
                        break;
                    }

                case "Text Italic":
                    {
                        SetItemFontDetail(false, false, false, true, false, false, false, Neodynamic.SDK.Printing.TextAlignment.Left);
                        break;
                    }

                case "Text BW":
                    {
                        SetItemFontDetail(false, false, false, false, false, true, false, Neodynamic.SDK.Printing.TextAlignment.Left);
                        break;
                    }

                case "Text Underline":
                    {
                        SetItemFontDetail(false, false, false, false, true, false, false, Neodynamic.SDK.Printing.TextAlignment.Left);
                        break;
                    }

                case "Text Align Left":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, Neodynamic.SDK.Printing.TextAlignment.Left);
                        break;
                    }

                case "Text Align Center":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, Neodynamic.SDK.Printing.TextAlignment.Center);
                        break;
                    }

                case "Text Align Right":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, Neodynamic.SDK.Printing.TextAlignment.Right);
                        break;
                    }

                case "Text Align Justify":
                    {
                        SetItemFontDetail(false, false, false, false, false, false, true, Neodynamic.SDK.Printing.TextAlignment.Justify);
                        break;
                    }

                case "Zoom In":
                    {
                        Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor zoomInEditor = m_LabelEditor;
                        Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor currentEditor = zoomInEditor;
                        zoomInEditor.Zoom = currentEditor.Zoom + 25.0d;

                        break;
                    }

                case "Zoom Out":
                    {
                        Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor zoomOutEditor = m_LabelEditor;
                        Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor currentEditor = zoomOutEditor;
                        zoomOutEditor.Zoom = currentEditor.Zoom - 25.0d;

                        break;
                    }

                case "Zoom 100":
                    {
                        m_LabelEditor.Zoom = 100.0d;

                        break;
                    }

                case "Fit Label In Window":
                    {
                        m_LabelEditor.Zoom = 0.0d;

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

                case "Group":
                    {
                        mnuGroupSelectedItems.PerformClick();

                        break;
                    }

                case "Ungroup":
                    {
                        mnuUngroupSelectedItem.PerformClick();

                        break;
                    }

                case "Expression":
                    {
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            using (frmExpressionEditor frmExpression = new frmExpressionEditor(m_lcLabelContainer))
                            {
                                frmExpression.Expression = GetLabelExpressions(m_lcLabelContainer.ThermalLabel.Expressions.ToList());
                                if (frmExpression.ShowDialog() == DialogResult.OK)
                                {
                                    Valtatia.ExLabel.SDK.LabelContainer labelContainer = m_lcLabelContainer;
                                    Neodynamic.SDK.Printing.ThermalLabel thermalLabel = labelContainer.ThermalLabel;
                                    SetLabelExpressions(ref thermalLabel, frmExpression.Expression);
                                    labelContainer.ThermalLabel = thermalLabel;
                                }
                            }
                        }

                        break;
                    }
            }
        }

        public frmMain(frmSplashScreen frmSplash)
        {
            Shown += frmLabelEditor_Shown;
            Load += frmLabelEditor_Load;
            FormClosing += frmLabelEditor_FormClosing;

            m_blnIsLoading = false;
            m_blnIsMDIParentClosing = false;
            m_lstClosingTabs = new System.Collections.Generic.List<Infragistics.Win.UltraWinTabbedMdi.MdiTab>();
            m_strOpenFilter = "Valtatia Label Formats |*.etl|All Files (*.*)|*.*";
            m_strSaveFilter = "Valtatia Label Formats |*.etl|All Files (*.*)|*.*";
            m_blnIsGettingFontDetail = false;
            m_frmSplashScreen = null;
            InitializeComponent();
            m_MruList = new MruList(Application.ProductName, mnuRecentFiles, 10);
            ShowSplashScreenProgress(5);
        }

        private void tslLicenseState_Click(object sender, System.EventArgs e)
        {
            using (frmActivation frmActivation = new frmActivation(m_lLicensing))
            {
                frmActivation.ShowDialog();
            }
        }

        private void tslMessage_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                string FilePath = tslMessage.Text;

                System.IO.FileInfo fi = Valtatia.ExLabel.My.MyProject.Computer.FileSystem.GetFileInfo(FilePath);
                if (System.IO.Directory.Exists(fi.DirectoryName))
                    System.Diagnostics.Process.Start(fi.DirectoryName);
            }

            catch (Exception ex)
            {
            }
        }

        private void tabMdiManager_InitializeTab(object sender,
          Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
            e.Tab.Key = Conversions.ToString(e.Tab.Form.Tag);
            e.Tab.ToolTip = Conversions.ToString(e.Tab.Form.Tag);
            m_frmLabel = (frmLabelEditor)e.Tab.Form;
            if (e.Tab.Key == null || e.Tab.Key.Length == 0)
            {
                e.Tab.Key = m_frmLabel.Text;
            }

            m_blnIsLoading = true;
        }

        private void tabMdiManager_TabClosed(object sender,
          Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
            if (mdlDeclaration.g_lstPendingOpenFiles.Contains(e.Tab.Key))
            {
                mdlDeclaration.g_lstPendingOpenFiles.Remove(e.Tab.Key);
            }

            if (tabMdiManager.TabGroups.Count == 0)
            {
                m_LabelEditor = null;
                m_lcLabelContainer.ThermalLabel = null;
                tslMessage.Text = "";
                UpdateFormState();
            }
        }

        private void tabMdiManager_TabClosing(object sender,
          Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventArgs e)
        {
            if (e.Tab.TextResolved != null)
            {
                if (!m_blnIsMDIParentClosing)
                {
                    if (e.Tab.TextResolved.EndsWith("*") == true)
                    {
                        string strFormName = e.Tab.TextResolved.TrimEnd('*').Trim();
                        switch (MessageBox.Show("Do you want to save changes to " + strFormName + "?", "Save Label",
                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                {
                                    m_blnIsLoading = true;
                                    mnuSave.PerformClick();
                                    m_lstClosingTabs.Add(e.Tab);
                                    break;
                                }

                            case DialogResult.No:
                                {
                                    m_blnIsLoading = true;
                                    m_lstClosingTabs.Add(e.Tab);
                                    break;
                                }

                            case DialogResult.Cancel:
                                {
                                    (e as System.ComponentModel.CancelEventArgs).Cancel = true;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        m_lstClosingTabs.Add(e.Tab);
                    }
                }
            }
        }

        private void tabMdiManager_TabActivated(object sender,
          Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
            try
            {
                m_frmLabel = (frmLabelEditor)e.Tab.Form;
                m_LabelEditor = m_frmLabel.tleEditor;
                m_lcLabelContainer = m_frmLabel.MyLabelContainer;
                tslMessage.Text = m_lcLabelContainer.LabelFilePath;
                if (tabMdiManager.ActiveTab.TextResolved != null)
                {
                    m_blnModified = tabMdiManager.ActiveTab.TextResolved.EndsWith("*");
                }

                UpdateFormState();
            }

            catch (Exception ex)
            {
            }

            finally
            {
                m_blnIsLoading = false;
            }
        }

        private void m_frmLabel_Shown(object sender, System.EventArgs e)
        {
            try
            {
            }

            catch (Exception ex)
            {
            }
        }
    }
}
