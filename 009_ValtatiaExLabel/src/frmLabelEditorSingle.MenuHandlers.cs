using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : Form
    {
        internal virtual ToolStripSeparator ToolStripSeparator4
        {
            get
            {
                return this._ToolStripSeparator4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ToolStripSeparator4 = value;
            }
        }

        internal virtual ToolStripMenuItem mnuGroupSelectedItems
        {
            get
            {
                return this._mnuGroupSelectedItems;
            }

            // The setter runs under a lock on this instance, so two assignments cannot interleave
            // their detach and attach steps. The handler comes off the old item before the field
            // changes and goes onto the new one afterwards. A replaced item therefore stops
            // raising into this form, and the handler is never attached twice. Assigning null
            // leaves nothing attached.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = this.mnuGroupSelectedItems_Click;
                ToolStripMenuItem mnuGroupSelectedItems = this._mnuGroupSelectedItems;
                if (mnuGroupSelectedItems != null)
                    mnuGroupSelectedItems.Click -= value2;
                this._mnuGroupSelectedItems = value;
                mnuGroupSelectedItems = this._mnuGroupSelectedItems;
                if (mnuGroupSelectedItems != null)
                    mnuGroupSelectedItems.Click += value2;
            }
        }

        internal virtual ToolStripMenuItem mnuUngroupSelectedItem
        {
            get
            {
                return this._mnuUngroupSelectedItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = this.mnuUngroupSelectedItem_Click;
                ToolStripMenuItem mnuUngroupSelectedItem = this._mnuUngroupSelectedItem;
                if (mnuUngroupSelectedItem != null)
                    mnuUngroupSelectedItem.Click -= value2;
                this._mnuUngroupSelectedItem = value;
                mnuUngroupSelectedItem = this._mnuUngroupSelectedItem;
                if (mnuUngroupSelectedItem != null)
                    mnuUngroupSelectedItem.Click += value2;
            }
        }

        private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor m_LabelEditor
        {
            get
            {
                return this._m_LabelEditor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // All seven editor events are detached from the old editor and reattached to the
                // new one in the same order. Any handler added here must appear in both lists, or
                // it will either keep firing from a discarded editor or be lost on replacement.
                EventHandler value2 = this.tlsEditor_ClipboardStateChanged;
                EventHandler value3 = this.tlsEditor_UndoStateChanged;
                EventHandler value4 = this.tlsEditor_SelectionChanged;
                EventHandler value5 = this.tlsEditor_CurrentSelectionAfterDelete;
                Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler value6 = this.tlsEditor_CurrentSelectionTextChanged;
                EventHandler value7 = this.tlsEditor_NewItemCreated;
                MouseEventHandler value8 = this.m_LabelEditor_MouseDoubleClick;
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor thermalLabelEditor = this._m_LabelEditor;
                if (thermalLabelEditor is object)
                {
                    thermalLabelEditor.ClipboardStateChanged -= value2;
                    thermalLabelEditor.UndoStateChanged -= value3;
                    thermalLabelEditor.SelectionChanged -= value4;
                    thermalLabelEditor.CurrentSelectionAfterDelete -= value5;
                    thermalLabelEditor.CurrentSelectionTextChanged -= value6;
                    thermalLabelEditor.NewItemCreated -= value7;
                    thermalLabelEditor.MouseDoubleClick -= value8;
                }

                this._m_LabelEditor = value;
                thermalLabelEditor = this._m_LabelEditor;
                if (thermalLabelEditor is object)
                {
                    thermalLabelEditor.ClipboardStateChanged += value2;
                    thermalLabelEditor.UndoStateChanged += value3;
                    thermalLabelEditor.SelectionChanged += value4;
                    thermalLabelEditor.CurrentSelectionAfterDelete += value5;
                    thermalLabelEditor.CurrentSelectionTextChanged += value6;
                    thermalLabelEditor.NewItemCreated += value7;
                    thermalLabelEditor.MouseDoubleClick += value8;
                }
            }
        }

        private Neodynamic.SDK.Printing.Item m_iCurrentItem
        {
            get
            {
                return this._m_iCurrentItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // PropertyChanged always follows the current item only. Switching items stops
                // notifications from the previous one.
                PropertyChangedEventHandler value2 = this.m_iCurrentItem_PropertyChanged;
                Neodynamic.SDK.Printing.Item m_iCurrentItem = this._m_iCurrentItem;
                if (m_iCurrentItem is object)
                    m_iCurrentItem.PropertyChanged -= value2;
                this._m_iCurrentItem = value;
                m_iCurrentItem = this._m_iCurrentItem;
                if (m_iCurrentItem is object)
                    m_iCurrentItem.PropertyChanged += value2;
            }
        }

        private Valtatia.Licensing.Licensing m_lLicensing
        {
            get
            {
                return this._m_lLicensing;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // LicenseUpdated is rewired whenever the licensing object is replaced.
                EventHandler value2 = this.m_lLicensing_LicenseUpdated;
                Valtatia.Licensing.Licensing m_lLicensing = this._m_lLicensing;
                if (m_lLicensing is object)
                    m_lLicensing.LicenseUpdated -= value2;
                this._m_lLicensing = value;
                m_lLicensing = this._m_lLicensing;
                if (m_lLicensing is object)
                    m_lLicensing.LicenseUpdated += value2;
            }
        }

        private MruList m_MruList
        {
            get
            {
                return this._m_MruList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Recent-file selections reach m_MruList_OpenFile only while this list instance is
                // assigned.
                MruList.OpenFileEventHandler value2 = this.m_MruList_OpenFile;
                MruList m_MruList = this._m_MruList;
                if (m_MruList is object)
                    m_MruList.OpenFile -= value2;
                this._m_MruList = value;
                m_MruList = this._m_MruList;
                if (m_MruList is object)
                    m_MruList.OpenFile += value2;
            }
        }

        private Infragistics.Win.UltraWinToolbars.FontListTool m_tbtFontFamily
        {
            get
            {
                return this._m_tbtFontFamily;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both font tools forward value changes only while they are the assigned
                // instances.
                Infragistics.Win.UltraWinToolbars.ToolEventHandler value2 = this.m_tbtFontFamily_ToolValueChanged;
                Infragistics.Win.UltraWinToolbars.FontListTool m_tbtFontFamily = this._m_tbtFontFamily;
                if (m_tbtFontFamily is object)
                    m_tbtFontFamily.ToolValueChanged -= value2;
                this._m_tbtFontFamily = value;
                m_tbtFontFamily = this._m_tbtFontFamily;
                if (m_tbtFontFamily is object)
                    m_tbtFontFamily.ToolValueChanged += value2;
            }
        }

        private Infragistics.Win.UltraWinToolbars.ComboBoxTool m_tbtFontSize
        {
            get
            {
                return this._m_tbtFontSize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                Infragistics.Win.UltraWinToolbars.ToolEventHandler value2 = this.m_tbtFontSize_ToolValueChanged;
                Infragistics.Win.UltraWinToolbars.ComboBoxTool m_tbtFontSize = this._m_tbtFontSize;
                if (m_tbtFontSize is object)
                    m_tbtFontSize.ToolValueChanged -= value2;
                this._m_tbtFontSize = value;
                m_tbtFontSize = this._m_tbtFontSize;
                if (m_tbtFontSize is object)
                    m_tbtFontSize.ToolValueChanged += value2;
            }
        }

        private Infragistics.Win.UltraWinToolbars.PopupMenuTool m_tbtBarcode
        {
            get
            {
                return this._m_tbtBarcode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._m_tbtBarcode = value;
            }
        }

        public CommandLineParams CommandLineParams
        {
            get
            {
                return this._CommandLineParams;
            }

            set
            {
                this._CommandLineParams = value;
            }
        }

        public frmSplashScreen MySplashScreen
        {
            get
            {
                return this.m_frmSplashScreen;
            }

            set
            {
                this.m_frmSplashScreen = value;
            }
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.m_lcLabelContainer.ThermalLabel is object && this.m_blnModified)
                {
                    // OkCancel (1) combined with AbortRetryIgnore (2) gives 3, the Yes/No/Cancel
                    // button set. The MsgBoxResult codes for Yes, No and Cancel equal the
                    // DialogResult codes, so the cast compares correctly. No falls through and
                    // discards the edits.
                    var DialogResult = (DialogResult)Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "New Label");
                    if (DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A label with no path needs a file name before it can be saved.
                        // Cancelling that dialog cancels creating the new label as well.
                        if (this.m_lcLabelContainer.LabelFilePath is null)
                        {
                            using (var SaveFileDialog = new SaveFileDialog())
                            {
                                SaveFileDialog.Title = "Save Label Format";
                                SaveFileDialog.Filter = Conversions.ToString(this.m_strSaveFilter);
                                if (SaveFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                                    return;
                                this.FileSave(SaveFileDialog.FileName);
                                this.m_blnModified = false;
                            }
                        }
                        else
                        {
                            this.FileSave(this.m_lcLabelContainer.LabelFilePath);
                            this.m_blnModified = false;
                        }
                    }
                    else if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }

                this.FileNew();
                // A freshly created label counts as unsaved, so closing it prompts.
                this.m_blnModified = true;
                this.UpdateFormState();
            }
            catch (Exception ex)
            {
                // The ProjectData calls keep the Visual Basic Err object in step with the caught
                // exception. The error is shown as type name and message and never escapes the
                // menu handler.
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                var FilePath = "";
                using (var OpenFileDialog = new OpenFileDialog())
                {
                    OpenFileDialog.Filter = Conversions.ToString(this.m_strOpenFilter);
                    if (OpenFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }

                    FilePath = OpenFileDialog.FileName;
                }

                // The file is opened after the dialog is disposed. Cancelling returns before the
                // current label is touched.
                this.FileOpen(FilePath);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A path whose file no longer exists is treated like an unsaved label and goes
                // through the Save dialog.
                if (this.m_lcLabelContainer.LabelFilePath is null || !System.IO.File.Exists(this.m_lcLabelContainer.LabelFilePath))
                {
                    using (var SaveFileDialog = new SaveFileDialog())
                    {
                        SaveFileDialog.Title = "Save Label Format";
                        SaveFileDialog.Filter = Conversions.ToString(this.m_strSaveFilter);
                        if (SaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.FileSave(SaveFileDialog.FileName);
                            // The chosen path becomes the label's path, so later Saves skip the
                            // dialog. It is also added to the recent-files list.
                            this.m_lcLabelContainer.LabelFilePath = SaveFileDialog.FileName;
                            this.m_blnModified = false;
                            this.m_MruList.Add(SaveFileDialog.FileName);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // Saving to the existing path adds no recent-files entry.
                    this.FileSave(this.m_lcLabelContainer.LabelFilePath);
                    this.m_blnModified = false;
                }

                // Cancelling the dialog returns before this, leaving the form state as it was.
                this.UpdateFormState();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                using (var SaveFileDialog = new SaveFileDialog())
                {
                    SaveFileDialog.Title = "Save Label Format";
                    SaveFileDialog.Filter = Conversions.ToString(this.m_strSaveFilter);
                    if (SaveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.FileSave(SaveFileDialog.FileName);
                        // Save As retargets the label to the new path, so later Saves write there.
                        this.m_lcLabelContainer.LabelFilePath = SaveFileDialog.FileName;
                        this.m_blnModified = false;
                        this.m_MruList.Add(SaveFileDialog.FileName);
                    }
                    else
                    {
                        return;
                    }
                }

                this.UpdateFormState();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.m_lcLabelContainer.ThermalLabel is object && this.m_blnModified)
                {
                    // Same Yes/No/Cancel prompt as for New (1 | 2 = 3). No discards the edits and
                    // closes, and Cancel keeps the label open untouched.
                    var DialogResult = (DialogResult)Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "Close Label");
                    if (DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (this.m_lcLabelContainer.LabelFilePath is null)
                        {
                            using (var SaveFileDialog = new SaveFileDialog())
                            {
                                SaveFileDialog.Title = "Save Label Format";
                                SaveFileDialog.Filter = Conversions.ToString(this.m_strSaveFilter);
                                if (SaveFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                                    return;
                                this.FileSave(SaveFileDialog.FileName);
                                // FileSave refuses another extension; the label then stays open.
                                if (string.Compare(System.IO.Path.GetExtension(SaveFileDialog.FileName), EXLABEL_FILE_EXTENSION, false) != 0)
                                    return;
                                this.m_blnModified = false;
                            }
                        }
                        else
                        {
                            this.FileSave(this.m_lcLabelContainer.LabelFilePath);
                            this.m_blnModified = false;
                        }
                    }
                    else if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // The editor is closed before the container's label is cleared. The flag is reset
                // so no later prompt asks about the closed label.
                this.m_LabelEditor.Close();
                this.m_lcLabelContainer.ThermalLabel = null;
                this.m_blnModified = false;
                this.UpdateFormState();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.m_lcLabelContainer.ThermalLabel is object)
                {
                    // The expressions are copied out before the container's label is replaced, so
                    // they survive the replacement. They are reapplied through a local because
                    // SetLabelExpressions takes the label by ref.
                    var lExpressions = this.m_lcLabelContainer.ThermalLabel.Expressions.ToList();
                    // The label is rebuilt from the editor so printing uses what is on screen,
                    // including unsaved edits.
                    this.m_lcLabelContainer.ThermalLabel = this.m_LabelEditor.CreateThermalLabel();
                    var tlLabelTemp = this.m_lcLabelContainer.ThermalLabel;
                    this.SetLabelExpressions(ref tlLabelTemp, this.GetLabelExpressions(lExpressions));
                    this.m_lcLabelContainer.ThermalLabel = tlLabelTemp;
                    using (var frmPrint = new frmLabelPrintDialog(this.m_lcLabelContainer, true))
                    {
                        frmPrint.ShowDialog(this);
                    }
                }

                // The container's label object was replaced, so the form is marked modified. This
                // line runs whether or not a label is open.
                this.m_blnModified = true;
                this.UpdateFormState();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.m_lcLabelContainer.ThermalLabel is object)
                {
                    var tmpDataTable = new System.Data.DataTable();
                    var LabelDatabaseTemp = this.m_lcLabelContainer.LabelDatabase;
                    // Expressions and the database are captured before the label is rebuilt from
                    // the editor, and the expressions are reapplied afterwards through a ref
                    // local.
                    var lExpressions = this.m_lcLabelContainer.ThermalLabel.Expressions.ToList();
                    this.m_lcLabelContainer.ThermalLabel = this.m_LabelEditor.CreateThermalLabel();
                    var tlLabelTemp = this.m_lcLabelContainer.ThermalLabel;
                    this.SetLabelExpressions(ref tlLabelTemp, this.GetLabelExpressions(lExpressions));
                    this.m_lcLabelContainer.ThermalLabel = tlLabelTemp;
                    // The data table is built from the database captured before the rebuild.
                    tmpDataTable = SDK.LabelContainer.GetLabelDataSource(LabelDatabaseTemp);
                    // ProcessData can change the flag by ref, and the result is written back so
                    // the container records whether a page-number variable is present.
                    var blnContainPageNumber = this.m_lcLabelContainer.ContainPageNumberVariable;
                    this.m_lcLabelContainer.ProcessData(tmpDataTable, ref blnContainPageNumber);
                    this.m_lcLabelContainer.ContainPageNumberVariable = blnContainPageNumber;
                    // An empty table is not bound, so the label keeps its existing DataSource. The
                    // preview still receives the empty table.
                    if (tmpDataTable.Rows.Count > 0)
                        this.m_lcLabelContainer.ThermalLabel.DataSource = tmpDataTable;
                    // The editor's zoom is passed so the preview opens at the same scale.
                    using (var frmPreview = new frmLabelPreview(this.m_lcLabelContainer, this.m_LabelEditor.Zoom))
                    {
                        // Custom functions are loaded after the preview form is created and before
                        // it is shown.
                        var tmpLabelCustomFunction = new SDK.LabelCustomFunction(this.m_lcLabelContainer);
                        tmpLabelCustomFunction.LoadCustomFunctions();
                        frmPreview.DataSource = tmpDataTable;
                        frmPreview.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ":  " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuLabelSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmLabelSetup = new frmLabelSetup())
                {
                    frmLabelSetup.LabelContainer = this.m_lcLabelContainer;
                    if (frmLabelSetup.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        // The container returned by the dialog replaces the current one, and the
                        // editor document is resized from its label's dimensions. Cancel leaves
                        // both unchanged.
                        this.m_lcLabelContainer = frmLabelSetup.LabelContainer;
                        this.m_LabelEditor.UpdateLabelDocument(this.m_lcLabelContainer.ThermalLabel.UnitType, this.m_lcLabelContainer.ThermalLabel.Width, this.m_lcLabelContainer.ThermalLabel.Height, 1, this.m_lcLabelContainer.ThermalLabel.GapLength, 0.0d, 0.0d, this.m_lcLabelContainer.ThermalLabel.LabelsPerRow, this.m_lcLabelContainer.ThermalLabel.LabelsHorizontalGapLength, false, this.m_lcLabelContainer.ThermalLabel.SheetLabelsWidth, this.m_lcLabelContainer.ThermalLabel.SheetLabelsHeight, this.m_lcLabelContainer.ThermalLabel.SheetLabelsCount, this.m_lcLabelContainer.ThermalLabel.SheetLabelsMargin, "", null);
                        // The editor is refreshed after the document update so the new size is
                        // drawn.
                        this.m_LabelEditor.Refresh();
                        this.m_blnModified = true;
                        this.UpdateFormState();
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void m_MruList_OpenFile(string strFilePath)
        {
            // A missing file offers removal from the recent list. Answering No keeps the entry.
            if (System.IO.File.Exists(strFilePath))
            {
                this.FileOpen(strFilePath);
            }
            else if (MessageBox.Show("File not found!" + Environment.NewLine + Environment.NewLine + "Do you want to remove it from Recent Files?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                this.m_MruList.Remove(strFilePath);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Undo();
        }

        private void mnuRedo_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Redo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Cut();
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Copy();
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Paste();
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.SelectAll();
        }

        private void mnuDeleteAll_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.DeleteAll();
        }


        private void mnuBringToFront_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.BringToFront();
        }

        private void mnuSendToBack_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.SendToBack();
        }

        private void mnuBringForward_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.BringForward();
        }

        private void mnuSendBackward_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.SendBackward();
        }

        private void mnuLockSelectedItems_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.LockSelectedItems();
        }

        private void mnuUnlockSelectedItems_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.UnlockSelectedItems();
        }

        private void mnuGroupSelectedItems_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Group();
        }

        private void mnuUngroupSelectedItem_Click(object sender, EventArgs e)
        {
            this.m_LabelEditor.Ungroup();
        }

        private void mnuDatabaseSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmDB = new frmDatabaseSetup(this.m_lcLabelContainer))
                {
                    frmDB.ShowDialog();
                    // The label is marked modified whatever the dialog returned.
                    this.m_blnModified = true;
                    this.UpdateFormState();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var err = ex;
                Interaction.MsgBox(err.GetType().Name + ": " + err.Message, MsgBoxStyle.Critical, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuExportToPDF_Click(object sender, EventArgs e)
        {
        }

        private void mnuQRCode_Click(object sender, EventArgs e)
        {
            // The QR tool is armed only while a label is open.
            if (this.m_lcLabelContainer.ThermalLabel is object)
                this.SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.QR);
        }

        private void mnuAboutExLabel_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmAbout = new frmAbout(this.m_lLicensing))
                {
                    frmAbout.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                MessageBox.Show(this, ex2.Message, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuPrintServiceSetup_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmPrintServiceSettings = new frmPrintServiceSettings())
                {
                    frmPrintServiceSettings.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                MessageBox.Show(this, ex2.Message, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void mnuMakeSameSizeW_Click(object sender, EventArgs e)
        {
            // Each size and layout command is ignored when no editor is assigned.
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.SetSelectedItemsToSameSize(true, false);
        }

        private void mnuMakeSameSizeH_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.SetSelectedItemsToSameSize(false, true);
        }

        private void mnuMakeSameSizeBoth_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.SetSelectedItemsToSameSize(true, true);
        }

        private void mnuUserPreferences_Click(object sender, EventArgs e)
        {
            using (var frmUserPref = new frmUserPreferences())
            {
                if (frmUserPref.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The arrow-key steps are copied from the global settings only when the dialog
                    // returns OK.
                    this.m_LabelEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
                    this.m_LabelEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;
                }
            }
        }

        private void tsmiAlignLeftEdges_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Left);
        }

        private void tsmiAlignRightEdges_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Right);
        }

        private void tsmiAlignTopEdges_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Top);
        }

        private void tsmiAlignBottomEdges_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.Bottom);
        }

        private void tsmiAlignCentersVertically_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.CenterVertical);
        }

        private void tsmiAlignCentersHorizontally_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.CenterHorizontal);
        }

        private void tsmiSpaceHorizontally_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.DistributeHorizontal);
        }

        private void tsmiSpaceVertically_Click(object sender, EventArgs e)
        {
            if (this.m_LabelEditor is object)
                this.m_LabelEditor.LayoutSelectedItems(Neodynamic.Windows.ThermalLabelEditor.LayoutAlignment.DistributeVertical);
        }

        private void tlsEditor_ClipboardStateChanged(object sender, EventArgs e)
        {
            // The context-menu items are computed first, and the toolbar tools and main-menu items
            // copy their state, so all three stay consistent. Without an open label all three are
            // disabled whatever the editor reports.
            this.cmCut.Enabled = this.m_lcLabelContainer.ThermalLabel is object && this.m_LabelEditor.CanCut;
            this.cmCopy.Enabled = this.m_lcLabelContainer.ThermalLabel is object && this.m_LabelEditor.CanCopy;
            this.cmPaste.Enabled = this.m_lcLabelContainer.ThermalLabel is object && this.m_LabelEditor.CanPaste;
            // These lines read the context-menu values set above, so they must stay after them.
            this.tbmMain.Tools["Cut"].SharedProps.Enabled = this.cmCut.Enabled;
            this.tbmMain.Tools["Copy"].SharedProps.Enabled = this.cmCopy.Enabled;
            this.tbmMain.Tools["Paste"].SharedProps.Enabled = this.cmPaste.Enabled;
            this.mnuCut.Enabled = this.cmCut.Enabled;
            this.mnuCopy.Enabled = this.cmCopy.Enabled;
            this.mnuPaste.Enabled = this.cmPaste.Enabled;
        }
    }
}
