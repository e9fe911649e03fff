using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : Form
    {
        private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor m_LabelEditor
        {
            get
            {
                return _m_LabelEditor;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_LabelEditor != null)
                {
                    _m_LabelEditor.ClipboardStateChanged -= tlsEditor_ClipboardStateChanged;
                    _m_LabelEditor.UndoStateChanged -= tlsEditor_UndoStateChanged;
                    _m_LabelEditor.SelectionChanged -= tlsEditor_SelectionChanged;
                    _m_LabelEditor.CurrentSelectionAfterDelete -= tlsEditor_CurrentSelectionAfterDelete;
                    _m_LabelEditor.CurrentSelectionTextChanged -= tlsEditor_CurrentSelectionTextChanged;
                    _m_LabelEditor.NewItemCreated -= tlsEditor_NewItemCreated;
                    _m_LabelEditor.MouseDoubleClick -= m_LabelEditor_MouseDoubleClick;
                }
                _m_LabelEditor = value;
                if (_m_LabelEditor != null)
                {
                    _m_LabelEditor.ClipboardStateChanged += tlsEditor_ClipboardStateChanged;
                    _m_LabelEditor.UndoStateChanged += tlsEditor_UndoStateChanged;
                    _m_LabelEditor.SelectionChanged += tlsEditor_SelectionChanged;
                    _m_LabelEditor.CurrentSelectionAfterDelete += tlsEditor_CurrentSelectionAfterDelete;
                    _m_LabelEditor.CurrentSelectionTextChanged += tlsEditor_CurrentSelectionTextChanged;
                    _m_LabelEditor.NewItemCreated += tlsEditor_NewItemCreated;
                    _m_LabelEditor.MouseDoubleClick += m_LabelEditor_MouseDoubleClick;
                }
            }
        }

        private Neodynamic.SDK.Printing.Item m_iCurrentItem
        {
            get
            {
                return _m_iCurrentItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged -= m_iCurrentItem_PropertyChanged;
                }
                _m_iCurrentItem = value;
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged += m_iCurrentItem_PropertyChanged;
                }
            }
        }

        private Valtatia.Licensing.Licensing m_lLicensing
        {
            get
            {
                return _m_lLicensing;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_lLicensing != null)
                {
                    _m_lLicensing.LicenseUpdated -= m_lLicensing_LicenseUpdated;
                }
                _m_lLicensing = value;
                if (_m_lLicensing != null)
                {
                    _m_lLicensing.LicenseUpdated += m_lLicensing_LicenseUpdated;
                }
            }
        }

        private MruList m_MruList
        {
            get
            {
                return _m_MruList;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_MruList != null)
                {
                    _m_MruList.OpenFile -= m_MruList_OpenFile;
                }
                _m_MruList = value;
                if (_m_MruList != null)
                {
                    _m_MruList.OpenFile += m_MruList_OpenFile;
                }
            }
        }

        private FontListTool m_tbtFontFamily
        {
            get
            {
                return _m_tbtFontFamily;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_tbtFontFamily != null)
                {
                    _m_tbtFontFamily.ToolValueChanged -= m_tbtFontFamily_ToolValueChanged;
                }
                _m_tbtFontFamily = value;
                if (_m_tbtFontFamily != null)
                {
                    _m_tbtFontFamily.ToolValueChanged += m_tbtFontFamily_ToolValueChanged;
                }
            }
        }

        private ComboBoxTool m_tbtFontSize
        {
            get
            {
                return _m_tbtFontSize;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_m_tbtFontSize != null)
                {
                    _m_tbtFontSize.ToolValueChanged -= m_tbtFontSize_ToolValueChanged;
                }
                _m_tbtFontSize = value;
                if (_m_tbtFontSize != null)
                {
                    _m_tbtFontSize.ToolValueChanged += m_tbtFontSize_ToolValueChanged;
                }
            }
        }

        private PopupMenuTool m_tbtBarcode
        {
            get
            {
                return _m_tbtBarcode;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _m_tbtBarcode = value;
            }
        }

        public CommandLineParams CommandLineParams
        {
            get
            {
                return _CommandLineParams;
            }
            set
            {
                _CommandLineParams = value;
            }
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                FileNew();
                m_blnModified = true;
                UpdateFormState();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                string sFileName;

                using (OpenFileDialog oFileDlg = new OpenFileDialog())
                {
                    oFileDlg.Filter = Conversions.ToString(m_strOpenFilter);
                    if (oFileDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        sFileName = oFileDlg.FileName;
                    }
                    else
                    {
                        return;
                    }
                }

                FileOpen(sFileName);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                // If the label format has been previously saved then overwrite its content
                if (m_lcLabelContainer.LabelFilePath == null || !File.Exists(m_lcLabelContainer.LabelFilePath))
                {
                    using (SaveFileDialog oFileDlg = new SaveFileDialog())
                    {
                        oFileDlg.Title = "Save Label Format";
                        oFileDlg.Filter = Conversions.ToString(m_strSaveFilter);

                        if (oFileDlg.ShowDialog() == DialogResult.OK)
                        {
                            FileSave(oFileDlg.FileName);
                            m_lcLabelContainer.LabelFilePath = oFileDlg.FileName;
                            m_blnModified = false;
                            m_MruList.Add(oFileDlg.FileName);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    FileSave(m_lcLabelContainer.LabelFilePath);
                    m_blnModified = false;
                }
                UpdateFormState();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog oFileDlg = new SaveFileDialog())
                {
                    oFileDlg.Title = "Save Label Format";
                    oFileDlg.Filter = Conversions.ToString(m_strSaveFilter);
                    if (oFileDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        FileSave(oFileDlg.FileName);
                        m_lcLabelContainer.LabelFilePath = oFileDlg.FileName;
                        m_blnModified = false;
                    }
                    else
                    {
                        return;
                    }
                }

                UpdateFormState();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            try
            {
                // If there is a label being edited ask to save changes
                if (m_lcLabelContainer.ThermalLabel != null && m_blnModified)
                {
                    DialogResult oRes = (DialogResult)Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "Close Label");
                    if (oRes == DialogResult.Yes)
                    {
                        if (m_lcLabelContainer.LabelFilePath == null)
                        {
                            using (SaveFileDialog oFileDlg = new SaveFileDialog())
                            {
                                oFileDlg.Title = "Save Label Format";
                                oFileDlg.Filter = Conversions.ToString(m_strSaveFilter);
                                if (oFileDlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    FileSave(oFileDlg.FileName);
                                    m_blnModified = false;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            FileSave(m_lcLabelContainer.LabelFilePath);
                            m_blnModified = false;
                        }
                    }
                    else if (oRes == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                m_LabelEditor.Close(); // Close the editor
                m_lcLabelContainer.ThermalLabel = null;
                m_blnModified = false;
                UpdateFormState();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_lcLabelContainer.ThermalLabel != null)
                {
                    // asign the created ThermalLabel to the LabelContainer object, this is the way LabelPrintDialog knows what label to print
                    m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();

                    // Show LabelPrintDialog to let the user sets the printer properties and confirm printing the label
                    using (frmLabelPrintDialog oPrintDlg = new frmLabelPrintDialog(m_lcLabelContainer, true))
                    {
                        oPrintDlg.ShowDialog(this);
                    }
                }

                m_blnModified = true;
                UpdateFormState();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_lcLabelContainer.ThermalLabel != null)
                {
                    DataTable oData = new DataTable();

                    // Get the data db settings
                    LabelDatabaseProperty oLabelDatabaseProperty = m_lcLabelContainer.LabelDatabase;

                    // asign the created ThermalLabel to the LabelContainer object, this is the way LabelPrintDialog knows what label to print
                    m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();

                    // Depending on the selected data source type
                    switch (oLabelDatabaseProperty.ConnectionType)
                    {
                        case DatabaseConnectionType.ServerDatabase:
                            object sConnStr = GeneralMethods.BuildConnectionString(oLabelDatabaseProperty.SQLUseWindowAuth, oLabelDatabaseProperty.SQLServer,
                                                                                   oLabelDatabaseProperty.SQLDatabase, Conversions.ToString(oLabelDatabaseProperty.SQLConnectionTimeOut),
                                                                                   oLabelDatabaseProperty.SQLUserName, oLabelDatabaseProperty.SQLUserPass);

                            oData = SQLAccess.GetTable(Conversions.ToString(sConnStr), oLabelDatabaseProperty.SQLStatement, null);
                            break;

                        case DatabaseConnectionType.TextFile:
                            oData = GeneralMethods.ReadTextFileToDataTable(oLabelDatabaseProperty.TextFilePath, "Data", true);
                            break;
                    }

                    // PROCESS DATA
                    bool b = m_lcLabelContainer.ContainPageNumberVariable;
                    m_lcLabelContainer.ProcessData(oData, ref b);
                    m_lcLabelContainer.ContainPageNumberVariable = b;

                    if (oData.Rows.Count > 0)
                    {
                        m_lcLabelContainer.ThermalLabel.DataSource = oData;
                    }

                    // Show LabelPrintPreview
                    using (frmLabelPreview oPrintPreview = new frmLabelPreview(m_lcLabelContainer))
                    {
                        // LOAD CUSTOM FUNCTIONS IF ANY
                        LabelCustomFunction oLabelCustomFunction = new LabelCustomFunction(m_lcLabelContainer);
                        oLabelCustomFunction.LoadCustomFunctions();

                        oPrintPreview.DataSource = oData;
                        oPrintPreview.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ":  " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuLabelSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmLabelSetup oLabelSetup = new frmLabelSetup())
                {
                    oLabelSetup.LabelContainer = m_lcLabelContainer;
                    if (oLabelSetup.ShowDialog(this) == DialogResult.OK)
                    {
                        // Assign back the edited LabelContainer to continue using it within the editor
                        m_lcLabelContainer = oLabelSetup.LabelContainer;

                        var oLabel = m_lcLabelContainer.ThermalLabel;

                        // Update the editor to set the new label setup
                        m_LabelEditor.UpdateLabelDocument(oLabel.UnitType, oLabel.Width, oLabel.Height, 1, oLabel.GapLength, 0d, 0d, oLabel.LabelsPerRow,
                                                          oLabel.LabelsHorizontalGapLength, false, oLabel.SheetLabelsWidth, oLabel.SheetLabelsHeight,
                                                          oLabel.SheetLabelsCount, oLabel.SheetLabelsMargin, "", null);

                        m_LabelEditor.Refresh();
                        m_blnModified = true;
                        UpdateFormState();
                    }
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void m_MruList_OpenFile(string file_name)
        {
            FileOpen(file_name);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {

            this.Close();
        }

        #region Edit Events

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Undo();
        }

        private void mnuRedo_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Redo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Cut();
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Copy();
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Paste();
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SelectAll();
        }

        private void mnuDeleteAll_Click(object sender, EventArgs e)
        {
            m_LabelEditor.DeleteAll();
        }

        private void mnuBringToFront_Click(object sender, EventArgs e)
        {
            m_LabelEditor.BringToFront();
        }

        private void mnuSendToBack_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SendToBack();
        }

        private void mnuBringForward_Click(object sender, EventArgs e)
        {
            m_LabelEditor.BringForward();
        }

        private void mnuSendBackward_Click(object sender, EventArgs e)
        {
            m_LabelEditor.SendBackward();
        }

        private void mnuLockSelectedItems_Click(object sender, EventArgs e)
        {
            m_LabelEditor.LockSelectedItems();
        }

        private void mnuUnlockSelectedItems_Click(object sender, EventArgs e)
        {
            m_LabelEditor.UnlockSelectedItems();
        }
        #endregion

        private void mnuDatabaseSetup_Click(object sender, EventArgs e)
        {
            try
            {

                using (frmDatabaseSetup frmDatabaseSetup = new frmDatabaseSetup(m_lcLabelContainer))
                {
                    frmDatabaseSetup.ShowDialog();

                    m_blnModified = true;
                    UpdateFormState();
                }

            }
            catch (Exception ex)
            {

                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuExportToPDF_Click(object sender, EventArgs e)
        {

        }

        private void mnuQRCode_Click(object sender, EventArgs e)
        {
            if(m_lcLabelContainer.ThermalLabel != null)
                {
                SetActiveTool(EditorTool.Item, (BarcodeSymbology)Convert.ToInt32(BarcodeSymbology.QRCode));
                }
        }

        private void mnuAboutExLabel_Click(object sender, EventArgs e)
        {
            try

            {

                using (frmAbout frmAbout = new frmAbout(m_lLicensing))
                {


                    frmAbout.ShowDialog();

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        private void mnuPrintServiceSetup_Click(object sender, EventArgs e)
        {
            try

            {

                using (frmPrintServiceSettings frmPrintServiceSettings = new frmPrintServiceSettings())
                {

                    frmPrintServiceSettings.ShowDialog();

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        private void mnuMakeSameSizeW_Click(object sender, EventArgs e)
        {
            if(m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
                {
                if(m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                    {
                    var miltiple = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;

                    object baseSizeObj = null;
                    foreach(var item in miltiple.Items)
                        {
                        if(item == miltiple.Items[0]) 
                            {
                            baseSizeObj = item;
                            }
                        else
                            {
                            NewLateBinding.LateSet(item, null, "Width", new object[] { NewLateBinding.LateGet(baseSizeObj, null, "Width", new object[0], null, null, null) }, null, null);
                            }

                        }

                    m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                    m_LabelEditor.UpdateSelectionItemsProperties();

                    }
                }
        }

        private void mnuMakeSameSizeH_Click(object sender, EventArgs e)
        {
            if(m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
                {
                if(m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                    {
                    var miltiple = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;

                    object baseSizeObj = null;
                    foreach(var item in miltiple.Items)
                        {
                        if(item == miltiple.Items[0]) 
                            {
                            baseSizeObj = item;
                            }
                        else
                            {
                            NewLateBinding.LateSet(item, null, "Height", new object[] { NewLateBinding.LateGet(baseSizeObj, null, "Height", new object[0], null, null, null) }, null, null);
                            }

                        }

                    m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                    m_LabelEditor.UpdateSelectionItemsProperties();

                    }
                }
        }

        private void mnuMakeSameSizeBoth_Click(object sender, EventArgs e)
        {
            if(m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
                {
                if(m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                    {
                    var miltiple = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;

                    object baseSizeObj = null;
                    foreach(var item in miltiple.Items)
                        {
                        if(item == miltiple.Items[0]) 
                            {
                            baseSizeObj = item;
                            }
                        else
                            {
                            NewLateBinding.LateSet(item, null, "Width", new object[] { NewLateBinding.LateGet(baseSizeObj, null, "Width", new object[0], null, null, null) }, null, null);
                            NewLateBinding.LateSet(item, null, "Height", new object[] { NewLateBinding.LateGet(baseSizeObj, null, "Height", new object[0], null, null, null) }, null, null);
                            }

                        }

                    m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                    m_LabelEditor.UpdateSelectionItemsProperties();

                    }
                }
        }

        private void mnuUserPreferences_Click(object sender, EventArgs e)
        {
            using (frmUserPreferences frmUserPreferences = new frmUserPreferences())
                {

                if(frmUserPreferences.ShowDialog() == DialogResult.OK)
                    {
                    m_LabelEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
                    m_LabelEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;
                    }
                }
        }

        private void tsmiAlignLeftEdges_Click(object sender, EventArgs e)
        {
            if(m_lcLabelContainer.ThermalLabel != null && m_LabelEditor.CurrentSelection != null)
                {
                if(m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                    {
                    var miltiple = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;

                    Neodynamic.SDK.Printing.Item baseSizeObj = null;
                    foreach(var item in miltiple.Items)
                        {
                        if(item == miltiple.Items[0]) 
                            {
                            baseSizeObj = item;
                            }
                        else
                            {
                            item.X = baseSizeObj.X;
                            }

                        }

                    m_LabelEditor.CurrentSelection.UpdateFrom(m_LabelEditor.CurrentSelection);
                    m_LabelEditor.UpdateSelectionItemsProperties();

                    }
                }
        }
    }
}
