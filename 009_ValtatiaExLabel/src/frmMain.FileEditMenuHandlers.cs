/*
 * Connects the main window's File and Edit commands to the thermal label editor, the tabbed
 * document host and the recent-files list. The properties at the top wrap backing fields so that
 * assigning a new menu item, editor, item, licensing object, recent-files list or toolbar tool
 * moves the event handlers from the old object to the new one. The File handlers create, open,
 * save, close, print, preview and set up labels, and most of them show any exception as a message
 * box with the exception type and message. The Edit handlers pass cut or copied items through the
 * shared mdlDeclaration.g_lstCopiedItem list and record the source tab in
 * mdlDeclaration.g_tabCopiedItemFrom so that paste can tell whether it targets the same document.
 * Several handlers set m_blnModified and then call UpdateFormState so that the menus and toolbars
 * follow the current label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmMain : System.Windows.Forms.Form
    {
        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator3
        {
            get
            {
                return _ToolStripSeparator3;
            }

            // The Synchronized attribute makes the setter lock on the form instance, so two
            // setters on the same form cannot run at the same time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator3 = value;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem cmGroup
        {
            get
            {
                return _cmGroup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both this context-menu item and mnuGroupSelectedItems run
                // mnuGroupSelectedItems_Click, so grouping from either menu behaves the same way.
                System.EventHandler obj = mnuGroupSelectedItems_Click;
                // The handler is removed from the outgoing item before the field changes.
                // Reassigning the property therefore never leaves a stale subscription on the old
                // item or a second one on the new item.
                if (_cmGroup != null)
                {
                    _cmGroup.Click -= obj;
                }

                _cmGroup = value;
                if (_cmGroup != null)
                {
                    _cmGroup.Click += obj;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem cmUngroup
        {
            get
            {
                return _cmUngroup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Shares mnuUngroupSelectedItem_Click with the main-menu Ungroup item.
                System.EventHandler obj = mnuUngroupSelectedItem_Click;
                if (_cmUngroup != null)
                {
                    _cmUngroup.Click -= obj;
                }

                _cmUngroup = value;
                if (_cmUngroup != null)
                {
                    _cmUngroup.Click += obj;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator4
        {
            get
            {
                return _ToolStripSeparator4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator4 = value;
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuGroupSelectedItems
        {
            get
            {
                return _mnuGroupSelectedItems;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = mnuGroupSelectedItems_Click;
                if (_mnuGroupSelectedItems != null)
                {
                    _mnuGroupSelectedItems.Click -= obj;
                }

                _mnuGroupSelectedItems = value;
                if (_mnuGroupSelectedItems != null)
                {
                    _mnuGroupSelectedItems.Click += obj;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuUngroupSelectedItem
        {
            get
            {
                return _mnuUngroupSelectedItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = mnuUngroupSelectedItem_Click;
                if (_mnuUngroupSelectedItem != null)
                {
                    _mnuUngroupSelectedItem.Click -= obj;
                }

                _mnuUngroupSelectedItem = value;
                if (_mnuUngroupSelectedItem != null)
                {
                    _mnuUngroupSelectedItem.Click += obj;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuSaveAll
        {
            get
            {
                return _mnuSaveAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Two handlers move with this item: Click runs Save All, and EnabledChanged
                // mirrors the enabled state onto the toolbar button.
                System.EventHandler value_Clicked = mnuSaveAll_Click;
                System.EventHandler value_EnabledChanged = mnuSaveAll_EnabledChanged;
                if (_mnuSaveAll != null)
                {
                    _mnuSaveAll.Click -= value_Clicked;
                    _mnuSaveAll.EnabledChanged -= value_EnabledChanged;
                }

                _mnuSaveAll = value;
                if (_mnuSaveAll != null)
                {
                    _mnuSaveAll.Click += value_Clicked;
                    _mnuSaveAll.EnabledChanged += value_EnabledChanged;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuAlignCentrersHorizontally
        {
            get
            {
                return _mnuAlignCentrersHorizontally;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = mnuAlignCentrersHorizontally_Click;
                if (_mnuAlignCentrersHorizontally != null)
                {
                    _mnuAlignCentrersHorizontally.Click -= obj;
                }

                _mnuAlignCentrersHorizontally = value;
                if (_mnuAlignCentrersHorizontally != null)
                {
                    _mnuAlignCentrersHorizontally.Click += obj;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripMenuItem mnuAlignCentrersVertically
        {
            get
            {
                return _mnuAlignCentrersVertically;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = mnuAlignCentrersVertically_Click;
                if (_mnuAlignCentrersVertically != null)
                {
                    _mnuAlignCentrersVertically.Click -= obj;
                }

                _mnuAlignCentrersVertically = value;
                if (_mnuAlignCentrersVertically != null)
                {
                    _mnuAlignCentrersVertically.Click += obj;
                }
            }
        }

        private frmLabelEditor m_frmLabel
        {
            get
            {
                return _m_frmLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on each call. Removal still works because delegates
                // compare equal when they have the same target and method.
                System.EventHandler obj = new System.EventHandler(m_frmLabel_Shown);
                if (_m_frmLabel != null)
                {
                    _m_frmLabel.Shown -= obj;
                }

                _m_frmLabel = value;
                if (_m_frmLabel != null)
                {
                    // Subscribes to Shown on the child label form so that m_frmLabel_Shown runs
                    // when that form first appears.
                    _m_frmLabel.Shown += obj;
                }
            }
        }

        private ThermalLabelEditor m_LabelEditor
        {
            get
            {
                return _m_LabelEditor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Seven editor events are wired here. Assigning a different ThermalLabelEditor
                // moves clipboard, undo, selection, delete, text, new-item and double-click
                // notifications to it in one step.
                System.EventHandler obj = tlsEditor_ClipboardStateChanged;
                System.EventHandler value_UndoStateChanged = tlsEditor_UndoStateChanged;
                System.EventHandler value_SelectionChanged = tlsEditor_SelectionChanged;
                System.EventHandler value_CurrentSelectionAfterDelete = tlsEditor_CurrentSelectionAfterDelete;
                Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler value_CurrentSelectionTextChanged = tlsEditor_CurrentSelectionTextChanged;
                System.EventHandler value_NewItemCreated = tlsEditor_NewItemCreated;
                System.Windows.Forms.MouseEventHandler value_MouseDoubleClick = m_LabelEditor_MouseDoubleClick;
                // Null is allowed both ways: with no previous editor nothing is detached, and
                // assigning null only detaches.
                if (_m_LabelEditor != null)
                {
                    _m_LabelEditor.ClipboardStateChanged -= obj;
                    _m_LabelEditor.UndoStateChanged -= value_UndoStateChanged;
                    _m_LabelEditor.SelectionChanged -= value_SelectionChanged;
                    _m_LabelEditor.CurrentSelectionAfterDelete -= value_CurrentSelectionAfterDelete;
                    _m_LabelEditor.CurrentSelectionTextChanged -= value_CurrentSelectionTextChanged;
                    _m_LabelEditor.NewItemCreated -= value_NewItemCreated;
                    _m_LabelEditor.MouseDoubleClick -= value_MouseDoubleClick;
                }

                _m_LabelEditor = value;
                if (_m_LabelEditor != null)
                {
                    _m_LabelEditor.ClipboardStateChanged += obj;
                    _m_LabelEditor.UndoStateChanged += value_UndoStateChanged;
                    _m_LabelEditor.SelectionChanged += value_SelectionChanged;
                    _m_LabelEditor.CurrentSelectionAfterDelete += value_CurrentSelectionAfterDelete;
                    _m_LabelEditor.CurrentSelectionTextChanged += value_CurrentSelectionTextChanged;
                    _m_LabelEditor.NewItemCreated += value_NewItemCreated;
                    _m_LabelEditor.MouseDoubleClick += value_MouseDoubleClick;
                }
            }
        }

        private Item m_iCurrentItem
        {
            get
            {
                return _m_iCurrentItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // PropertyChanged is followed only for the item currently held here. Changing the
                // current item stops notifications from the previous item.
                PropertyChangedEventHandler obj = m_iCurrentItem_PropertyChanged;
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged -= obj;
                }

                _m_iCurrentItem = value;
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged += obj;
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
                // LicenseUpdated from the licensing object is routed to
                // m_lLicensing_LicenseUpdated.
                System.EventHandler obj = m_lLicensing_LicenseUpdated;
                if (_m_lLicensing != null)
                {
                    _m_lLicensing.LicenseUpdated -= obj;
                }

                _m_lLicensing = value;
                if (_m_lLicensing != null)
                {
                    _m_lLicensing.LicenseUpdated += obj;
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
                // The recent-files list raises OpenFile with a path, which m_MruList_OpenFile
                // handles further down.
                MruList.OpenFileEventHandler obj = m_MruList_OpenFile;
                if (_m_MruList != null)
                {
                    _m_MruList.OpenFile -= obj;
                }

                _m_MruList = value;
                if (_m_MruList != null)
                {
                    _m_MruList.OpenFile += obj;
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
                // Value changes in the font-family toolbar list are routed to
                // m_tbtFontFamily_ToolValueChanged.
                ToolEventHandler obj = m_tbtFontFamily_ToolValueChanged;
                if (_m_tbtFontFamily != null)
                {
                    _m_tbtFontFamily.ToolValueChanged -= obj;
                }

                _m_tbtFontFamily = value;
                if (_m_tbtFontFamily != null)
                {
                    _m_tbtFontFamily.ToolValueChanged += obj;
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
                // Value changes in the font-size combo box are routed to
                // m_tbtFontSize_ToolValueChanged.
                ToolEventHandler obj = m_tbtFontSize_ToolValueChanged;
                if (_m_tbtFontSize != null)
                {
                    _m_tbtFontSize.ToolValueChanged -= obj;
                }

                _m_tbtFontSize = value;
                if (_m_tbtFontSize != null)
                {
                    _m_tbtFontSize.ToolValueChanged += obj;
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
                // Unlike the other wrappers, this setter attaches no handlers and only stores the
                // popup tool.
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

        public frmSplashScreen MySplashScreen
        {
            get
            {
                return m_frmSplashScreen;
            }

            set
            {
                m_frmSplashScreen = value;
            }
        }


        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                // A new label counts as modified straight away, so UpdateFormState sees unsaved
                // work and a later close asks about saving.
                FileNew();
                m_blnModified = true;
                UpdateFormState();
            }
            catch (Exception ex)
            {
                // Errors are reported with the exception type name in front of its message, for
                // example "IOException: " followed by the text; the form stays open.
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                string strFilePath;
                using (var dlgOpen = new OpenFileDialog())
                {
                    // The filter string is kept in m_strOpenFilter and converted with the Visual
                    // Basic string conversion before the dialog uses it.
                    dlgOpen.Filter = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(m_strOpenFilter);
                    // Cancelling the dialog returns at once, so FileOpen only runs with a path the
                    // user picked. The dialog is disposed at the end of the using block, before
                    // the file is opened.
                    if (dlgOpen.ShowDialog(this) == DialogResult.OK)
                        strFilePath = dlgOpen.FileName;
                    else
                        return;
                }

                FileOpen(strFilePath);
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                FileSave();
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuSaveAll_Click(object sender, EventArgs e)
        {
            // Walks every tab in every tab group, so documents in split groups are saved as well
            // as those in the active group.
            foreach (MdiTabGroup tabGroup in tabMdiManager.TabGroups)
            {
                foreach (MdiTab tab in tabGroup.Tabs)
                {
                    // The cast requires each tab's form to be a frmLabelEditor.
                    var l = (frmLabelEditor)tab.Form;

                    bool blnSaved = false;
                    // Save reports success through its return value and, through the ref flag,
                    // whether a file was actually written. The tab caption is refreshed on success
                    // even when nothing was written.
                    if (l.Save(ref blnSaved, l.Text, blnIsSaveAs: false))
                    {
                        string strFilePath = l.MyLabelContainer.LabelFilePath;
                        // The caption shows only the file name, for example "box.lbl" for a path
                        // ending in "\labels\box.lbl".
                        tab.Text = System.IO.Path.GetFileName(strFilePath);
                        if (blnSaved)
                        {
                            // Only files that were written go into the recent-files list. The
                            // status bar shows the path only when the saved tab is the one in
                            // front.
                            m_MruList.Add(strFilePath);
                            if (tab == tabMdiManager.ActiveTab)
                                tslMessage.Text = strFilePath;
                        }
                    }
                }
            }
        }
        private void mnuSaveAll_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps the toolbar's "Save All" tool in step with the menu item, so disabling the
            // menu also disables the toolbar button.
            tbmMain.Tools["Save All"].SharedProps.Enabled = mnuSaveAll.Enabled;
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true takes the save-as path of FileSave.
                FileSave(true);
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            try
            {
                // With no label loaded the prompt is skipped and the editor is closed straight
                // away. A loaded label is asked about only when it has unsaved changes.
                if (m_lcLabelContainer.ThermalLabel != null)
                    if (m_blnModified)
                    {
                        var dlg = (DialogResult)Microsoft.VisualBasic.Interaction.MsgBox("Do you want to save the current label format?", Microsoft.VisualBasic.MsgBoxStyle.OkCancel | Microsoft.VisualBasic.MsgBoxStyle.AbortRetryIgnore | Microsoft.VisualBasic.MsgBoxStyle.Question, "Close Label");
                        // Yes saves first (a save that did not happen keeps the label open); Cancel
                        // keeps it open.
                        if (dlg == DialogResult.Yes)
                            FileSave();
                        // Any other answer falls through to closing without saving.
                        if (dlg == DialogResult.Cancel || (dlg == DialogResult.Yes && m_blnModified))
                            return;
                    }

                // The editor is closed before the container's label is cleared. Resetting
                // m_blnModified afterwards stops the next close from prompting again.
                m_LabelEditor.Close();
                m_lcLabelContainer.ThermalLabel = null;
                m_blnModified = false;
                UpdateFormState();
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_lcLabelContainer.ThermalLabel != null)
                {
                    // The expression list is copied first because the next step replaces
                    // ThermalLabel with a fresh label built from the editor. The copied
                    // expressions are then applied to that new label.
                    List<string> l = m_lcLabelContainer.ThermalLabel.Expressions.ToList();

                    // Update ThermalLabel from Editor
                    m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();
                    ThermalLabel tl = m_lcLabelContainer.ThermalLabel;
                    // The new label goes through a local variable because SetLabelExpressions
                    // takes it by ref. It is then assigned back to the container.
                    SetLabelExpressions(ref tl, GetLabelExpressions(l));
                    m_lcLabelContainer.ThermalLabel = tl;

                    // custom printing
                    using (var frm = new frmLabelPrintDialog(m_lcLabelContainer, blnRequireSelectData: true))
                    {
                        frm.ShowDialog(this);
                    }
                }

                // These two lines run whether or not a label was loaded, so even an attempt to
                // print with no label marks the form as modified.
                m_blnModified = true;
                UpdateFormState();

            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            // Show printing preview
            try
            {
                if (m_lcLabelContainer.ThermalLabel != null)
                {
                    DataTable dt = new DataTable();

                    // The database and the expression list are read before the label is rebuilt
                    // from the editor, as in mnuPrint_Click.
                    var db = m_lcLabelContainer.LabelDatabase;
                    List<string> l = m_lcLabelContainer.ThermalLabel.Expressions.ToList();

                    // Update ThermalLabel from Editor
                    m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();
                    ThermalLabel tl = m_lcLabelContainer.ThermalLabel;
                    SetLabelExpressions(ref tl, GetLabelExpressions(l));
                    m_lcLabelContainer.ThermalLabel = tl;

                    // The DataTable created above is replaced here by the data source built from
                    // the label's database.
                    dt = Valtatia.ExLabel.SDK.LabelContainer.GetLabelDataSource(db);
                    {
                        // ContainPageNumberVariable is a property, which C# cannot pass by ref. It
                        // is copied into a local, updated by ProcessData, and written back.
                        bool blnContainPageNumber = m_lcLabelContainer.ContainPageNumberVariable;
                        m_lcLabelContainer.ProcessData(dt, ref blnContainPageNumber);
                        m_lcLabelContainer.ContainPageNumberVariable = blnContainPageNumber;
                    }

                    // The data is bound to the label only when it has at least one row. With zero
                    // rows the label keeps whatever data source the editor gave it.
                    if (dt.Rows.Count > 0)
                        m_lcLabelContainer.ThermalLabel.DataSource = dt;

                    // print preview
                    using (var frm = new frmLabelPreview(m_lcLabelContainer, zoomLevel: m_LabelEditor.Zoom))
                    {
                        {
                            // Custom functions are loaded for the container before the preview
                            // dialog is shown.
                            var withBlock = new Valtatia.ExLabel.SDK.LabelCustomFunction(m_lcLabelContainer);
                            withBlock.LoadCustomFunctions();
                        }
                        // The preview gets the same table, whether or not it was bound to the
                        // label above.
                        frm.DataSource = dt;
                        frm.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ":  " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void mnuLabelSetup_Click(object sender, EventArgs e)
        {
            // show the label setup dialog
            try
            {
                using (var frm = new frmLabelSetup())
                {
                    // The dialog works on the current container. On OK the form takes back the
                    // container the dialog returns, which may be a different object.
                    frm.LabelContainer = m_lcLabelContainer;
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        m_lcLabelContainer = frm.LabelContainer;
                        // The editor's document takes its size, unit type, gap and sheet layout
                        // from the label the setup dialog produced. Any value not changed in the
                        // dialog is passed through unchanged.
                        m_LabelEditor.UpdateLabelDocument(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Width, m_lcLabelContainer.ThermalLabel.Height, 1, m_lcLabelContainer.ThermalLabel.GapLength, 0, 0, m_lcLabelContainer.ThermalLabel.LabelsPerRow, m_lcLabelContainer.ThermalLabel.LabelsHorizontalGapLength, false, m_lcLabelContainer.ThermalLabel.SheetLabelsWidth, m_lcLabelContainer.ThermalLabel.SheetLabelsHeight, m_lcLabelContainer.ThermalLabel.SheetLabelsCount, m_lcLabelContainer.ThermalLabel.SheetLabelsMargin);
                        // Refresh repaints the editor so the new label size shows at once, and the
                        // label is then marked modified.
                        m_LabelEditor.Refresh();
                        m_blnModified = true;
                        UpdateFormState();
                    }
                }
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void m_MruList_OpenFile(string strFilePath)
        {
            // open the label file
            if (File.Exists(strFilePath))
            {
                FileOpen(strFilePath);
            }
            else if (MessageBox.Show("File not found!\r\n\r\nDo you want to remove it from Recent Files?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                m_MruList.Remove(strFilePath);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Close goes through the form's normal closing path, so any closing handlers for the
            // form run as well.
            Close();
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            // Undo and Redo are handled by the editor's own history. The enabled state of these
            // menu items comes from the UndoStateChanged handler.
            m_LabelEditor.Undo();
        }

        private void mnuRedo_Click(object sender, EventArgs e)
        {
            m_LabelEditor.Redo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            // allow to cut only one item or multiple selection items. Do NOT copy labels
            // first of all clear the stored items
            mdlDeclaration.g_lstCopiedItem = new List<Item>();
            if (m_LabelEditor.CurrentSelection != null)
            {
                if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                {
                    var vMultipleSelItems = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                    for (int i = 0, loopTo = vMultipleSelItems.Items.Count - 1; i <= loopTo; i++)
                        mdlDeclaration.g_lstCopiedItem.Add(vMultipleSelItems.Items[i].Clone());
                }
                else
                {
                    mdlDeclaration.g_lstCopiedItem.Add(m_LabelEditor.CurrentSelection.Clone());
                }

                // The source tab is recorded only while the delete runs and is cleared afterwards.
                // A paste after a cut therefore never counts as the same document and keeps the
                // items' original positions.
                mdlDeclaration.g_tabCopiedItemFrom = tabMdiManager.ActiveTab;
                m_LabelEditor.DeleteSelectedItems();
                mdlDeclaration.g_tabCopiedItemFrom = null;
                mnuPaste.Enabled = true;
            }
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            // allow to copy only one item or multiple selection items. Do NOT copy labels
            // first of all clear the stored items
            mdlDeclaration.g_lstCopiedItem = new List<Item>();
            if (m_LabelEditor.CurrentSelection != null)
            {
                if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                {
                    var vMultipleSelItems = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                    for (int i = 0, loopTo = vMultipleSelItems.Items.Count - 1; i <= loopTo; i++)
                        mdlDeclaration.g_lstCopiedItem.Add(vMultipleSelItems.Items[i]);
                }
                else
                {
                    mdlDeclaration.g_lstCopiedItem.Add(m_LabelEditor.CurrentSelection);
                }

                // Keeping the source tab lets paste offset the copies when they go back into the
                // same document.
                mdlDeclaration.g_tabCopiedItemFrom = tabMdiManager.ActiveTab;
                mnuPaste.Enabled = true;
            }
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            // allow to paste only one item or multiple selection items that were previoulsy cut or copied

            try
            {
                bool blnIsPasteOnSameForm = false;
                // Tabs are matched by Key. With no recorded source, for example after a cut, the
                // paste is treated as going into a different document.
                if (mdlDeclaration.g_tabCopiedItemFrom != null && mdlDeclaration.g_tabCopiedItemFrom.Key == tabMdiManager.ActiveTab.Key)
                    blnIsPasteOnSameForm = true;
                // After a paste the list is set to null, so pasting again without a new cut or
                // copy skips this block and only disables the menu item.
                if (mdlDeclaration.g_lstCopiedItem is object)
                {
                    var lstNewPastedItems = new List<Item>();
                    // A fresh GUID per paste marks only the items added in this operation, so
                    // items from earlier pastes are not selected.
                    string strPasteTag = Guid.NewGuid().ToString();

                    foreach (var item in mdlDeclaration.g_lstCopiedItem)
                    {
                        var newItem = item.Clone();

                        // set the tag so we can select only the items just pasted
                        newItem.Tag = strPasteTag;

                        // calculate the new location when the items are Pasted in the same DOCUMENT
                        if (blnIsPasteOnSameForm)
                        {
                            // Offsets each copy by 5 in both directions, in the label's units, so
                            // it does not cover its source. For example, an item at (10, 20)
                            // pasted into the same tab lands at (15, 25); pasted into another tab
                            // it stays at (10, 20).
                            newItem.X += 5d;
                            newItem.Y += 5d;
                        }

                        m_LabelEditor.AddItem(newItem);
                        lstNewPastedItems.Add(newItem);
                    }

                    // Selects every item carrying this paste's tag, so the new items end up as the
                    // current selection.
                    m_LabelEditor.SelectItemsByTag(strPasteTag);
                    if (m_LabelEditor.CurrentSelection is object && m_LabelEditor.CurrentSelection is MultipleSelectionItem)
                    {
                        var multipleItems = (MultipleSelectionItem)m_LabelEditor.CurrentSelection;
                        // After selection the temporary tag is replaced by the original item's
                        // tag. Index i of the selection is paired with index i of the stored list.
                        for (int i = 0, loopTo = multipleItems.Items.Count - 1; i <= loopTo; i++)
                            multipleItems.Items[i].Tag = mdlDeclaration.g_lstCopiedItem[i].Tag;
                    }
                    else
                    {
                        // A single pasted item gets back the tag of the first stored item.
                        m_LabelEditor.CurrentSelection.Tag = mdlDeclaration.g_lstCopiedItem[0].Tag;
                    }

                    // Lets the editor update the properties of the selected items after their tags
                    // were changed above.
                    m_LabelEditor.UpdateSelectionItemsProperties();
                    mdlDeclaration.g_lstCopiedItem = null;
                }

                // Paste is disabled after each attempt, whether or not there was anything to
                // paste, until the next cut or copy enables it again.
                mnuPaste.Enabled = false;
            }
            catch (Exception ex)
            {
                // Exceptions during paste are caught and only their message is kept in a local
                // variable; no message box is shown.
                string s = ex.Message;
            }
        }
    }
}
