/*
 * Runs the label editor window's life cycle and routes its toolbar, menu and status-bar clicks.
 * Loading walks through splash-screen progress steps: form position, component and product
 * licensing, the editor control, the label data, custom functions and editor settings, then the UI
 * refresh. Closing saves window settings, offers to save a modified label and can cancel the
 * close. Toolbar and explorer-bar clicks go to existing menu handlers or to the active editing
 * tool. A background worker runs an external updater to check for updates and shows the result in
 * the status bar.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.Windows.ThermalLabelEditor;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : System.Windows.Forms.Form
    {

        /// <summary>
        /// Runs once when the form loads, before it is first shown. The steps build on one another:
        /// the editor control must be enabled before the label is loaded into it, and the custom
        /// functions are created from the label container that LoadLabelData fills. Any exception
        /// stops the rest of the sequence and is reported in a message box. In that case the editor
        /// may stay hidden, because making it visible is one of the last steps.
        /// </summary>
        private void frmLabelEditor_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The splash screen is shown and DoEvents lets it paint before the rest of the
                // work blocks the UI thread.
                if (MySplashScreen != null)
                {
                    m_frmSplashScreen.Show();
                    Application.DoEvents();
                }


                // Set MAIN FORM ICON
                SendMessage(this.Handle, WM_SETICON, Convert.ToInt32(true), My.Resources.Resources.icon_64.Handle);

                // Cached references to toolbar tools, so other handlers can read the font family,
                // font size and barcode menu without looking them up by key each time.
                m_tbtFontFamily = (Infragistics.Win.UltraWinToolbars.FontListTool)(tbmMain.Tools["Font"]);
                m_tbtFontSize = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)(tbmMain.Tools["Font Size"]);
                m_tbtBarcode = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)(tbmMain.Tools[NAME_BARCODE]);

                // restore last size/location of main form
                RestoreFormPosition();

                // Progress goes 5 (constructor), 20, 40, 60, 80 and 100, one step after each stage
                // of loading.
                ShowSplashScreenProgress(20);

                // verify thermal label editor component license
                LoadThermalLabelLicense();

                ShowSplashScreenProgress(40);

                // initialize license
                InitialiseValtatiaLicense();

                // get thermal label editor
                m_LabelEditor = tleEditor;
                // The editor has to be enabled before LoadLabelData puts a label into it.
                m_LabelEditor.EnableEditor();

                //get thermal label and load label to editor
                ShowSplashScreenProgress(60);
                // LoadLabelData must run before the custom functions are built, because
                // LabelCustomFunction is created from m_lcLabelContainer.
                LoadLabelData();

                ShowSplashScreenProgress(80);

                //load custom functions
                SDK.LabelCustomFunction clcfFunction = new SDK.LabelCustomFunction(m_lcLabelContainer);
                // Arrow-key step sizes are read from the shared application settings, so a change
                // there applies from the next time the form loads.
                clcfFunction.LoadCustomFunctions();

                // LOAD EDITOR CONFIGURATION
                m_LabelEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
                // UpdateFormState runs only after the label and settings are in place, so the
                // toolbar reflects the loaded label.
                m_LabelEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;

                // UPDATE USER INTERFACE
                UpdateFormState();

                // SHOW EDITOR
                m_LabelEditor.Visible = true;

                // Reaching 100 means every stage finished without an exception.
                ShowSplashScreenProgress(100);
            }
            catch (Exception ex)
            {
                // On failure the splash screen is taken down before the message box, so the error
                // is not hidden behind it.
                if (m_frmSplashScreen != null)
                {
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }

                MessageBox.Show("frmLabelEditor_Load Error: " + ex.Message, "Error");
            }
            finally
            {
                // The finally block closes and disposes the splash screen whether loading
                // succeeded or failed.
                if (m_frmSplashScreen != null)
                {
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves window placement and settings, then decides whether the form may close. When the
        /// label is modified, the user can save it, discard it or cancel. Setting e.Cancel keeps
        /// the form open. This happens when the user cancels, when the save dialog is cancelled,
        /// when the chosen file name does not have the label extension, or when any exception is
        /// thrown.
        /// </summary>
        private void frmLabelEditor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // SAVE MAIN WINDOW SIZE AND LOCATION ON CLOSING
                if (WindowState == FormWindowState.Maximized)
                {
                    // When maximized, only the state is stored, so the last normal size and
                    // location stay as they were.
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Maximized;
                }
                else
                {
                    // A minimized window is stored as Normal. Its size and location are written
                    // only when it really is Normal, so minimized bounds never replace the saved
                    // ones.
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Normal;
                    if (WindowState == FormWindowState.Normal)
                    {
                        MyAppSettingsModule.g_AppSettings.FormSize = this.Size;
                        MyAppSettingsModule.g_AppSettings.FormLocation = this.Location;
                    }
                }

                // SAVE APP SETTINGS; a failed save is reported but does not keep the form open
                try
                {
                    // Settings are saved before the label prompt, so window placement is kept even
                    // if the user then cancels the close.
                    MyAppSettingsModule.g_AppSettings.SaveSettings();
                }
                catch (Exception ex)
                {
                    Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
                }

                // The save prompt and editor shutdown run only when a label container exists.
                // Otherwise the form closes after the settings are saved.
                if (m_lcLabelContainer is Valtatia.ExLabel.SDK.LabelContainer)
                {
                    // The non-short-circuit & evaluates both operands. The prompt appears only
                    // when a label is loaded and m_blnModified is set.
                    if (m_lcLabelContainer.ThermalLabel is Neodynamic.SDK.Printing.ThermalLabel & m_blnModified)
                    {
                        // SET DIALOG RESULT ON USER'S ANSWER
                        DialogResult ldrResult = (DialogResult)Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "Close");
                        // Only a Yes answer saves and Cancel keeps the form open. Any other answer
                        // falls through to closing the editor without saving.
                        if (ldrResult == DialogResult.Yes)
                        {
                            // MODIFICATION SAVE: RETRY FOR NEW FILENAME
                            if (m_lcLabelContainer.LabelFilePath is null)
                            {
                                // A label with no file path has never been saved, so the user must
                                // pick a file name first.
                                using (SaveFileDialog ldlgSave = new SaveFileDialog())
                                {
                                    ldlgSave.Title = "Save Label Format";
                                    ldlgSave.Filter = Conversions.ToString(m_strSaveFilter);
                                    // Any dialog result other than Cancel goes on to save.
                                    if ((int)ldlgSave.ShowDialog(this) != (int)DialogResult.Cancel)
                                    {
                                        // SAVE LABEL; FileSave refuses another extension, so the form stays open
                                        FileSave(ldlgSave.FileName);
                                        // The comparison is case-sensitive (ignoreCase is false),
                                        // so for example "label.ETL" does not match the extension
                                        // and the close is cancelled.
                                        if (string.Compare(System.IO.Path.GetExtension(ldlgSave.FileName), EXLABEL_FILE_EXTENSION, false) != 0)
                                        {
                                            e.Cancel = true;
                                            return;
                                        }
                                        // RESET MODIFIED FLAG
                                        m_blnModified = false;
                                    }

                                    else
                                    {
                                        // INTERRUPT FORM CLOSING
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }

                            // SAVE LABEL AT THE CURRENT LOCATION
                            else
                            {
                                // A label that already has a path is saved in place without asking
                                // for a name.
                                FileSave(m_lcLabelContainer.LabelFilePath);
                                // RESET MODIFIED FLAG
                                m_blnModified = false;
                            }
                        }
                        else if (ldrResult == DialogResult.Cancel)
                        {
                            // INTERRUPT FORM CLOSING
                            e.Cancel = true;
                            return;
                        }
                    }

                    // CLOSE LABEL EDITOR
                    m_LabelEditor.Close();
                    // The editor is closed and the label reference is cleared, so the container no
                    // longer holds the label after the form goes away.
                    m_lcLabelContainer.ThermalLabel = null;
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
                // Any unexpected error while closing keeps the form open, so unsaved work is not
                // lost silently.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raised when a property of an item changes. It marks the label as modified and makes the
        /// sender the current item. It then copies the item's values into the editor's current
        /// selection and refreshes the selection's properties, so the editor and toolbar show the
        /// change.
        /// </summary>
        private void m_iCurrentItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // SET MODIFIED FLAG
            m_blnModified = true;
            // REFER TO THE NEW CURRENT ITEM
            m_iCurrentItem = (Neodynamic.SDK.Printing.Item)sender;
            // UPDATE CURRENT SELECTION
            m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
            // The selection is refreshed after UpdateFrom so the editor picks up the copied values
            // before the form state is updated.
            m_LabelEditor.UpdateSelectionItemsProperties();
            // UPDATE USER INTERFACE
            UpdateFormState();
        }

        /// <summary>
        /// Double-clicking opens the properties dialog for the selected item, through the same
        /// handler as View/Properties. An editable text item is the exception: no dialog is opened
        /// for it from here.
        /// </summary>
        private void m_LabelEditor_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Neodynamic.SDK.Printing.Item iCurrentSelection = m_LabelEditor.CurrentSelection;
            // With nothing selected, the double-click does nothing.
            if (iCurrentSelection is object)
            {
                if (iCurrentSelection is Neodynamic.SDK.Printing.TextItem)
                {
                    // TEXT: SHOW TEXT EDIT IF NOT EDITABLE
                    if (!iCurrentSelection.Editable)
                        // THIS IS THE SAME AS CLICKING MENU: VIEW/PROPERTIES...
                        cmProperties_Click(null, null);
                }
                else
                {
                    // OTHER ITEMS: SHOW PROPERTIES VIA CLICKING MENU: VIEW/PROPERTIES...
                    cmProperties_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Maps each alignment explorer-bar item key to the matching menu handler, passing null
        /// sender and arguments. A key that matches no case does nothing. Exceptions from the
        /// handlers are shown in a message box owned by this form.
        /// </summary>
        private void uebAlignment_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
            try
            {
                // Keys must match the explorer-bar item keys exactly, including case and spacing.
                switch (e.Item.Key)
                {
                    case "Align Left Edges":
                        {
                            tsmiAlignLeftEdges_Click(null, null);
                            break;
                        }

                    case "Align Right Edges":
                        {

                            tsmiAlignRightEdges_Click(null, null);
                            break;
                        }

                    case "Align Top Edges":
                        {
                            tsmiAlignTopEdges_Click(null, null);
                            break;
                        }

                    case "Align Bottom Edges":
                        {
                            tsmiAlignBottomEdges_Click(null, null);
                            break;
                        }

                    case "Align Centers Horizontally":
                        {
                            tsmiAlignCentersHorizontally_Click(null, null);
                            break;
                        }

                    case "Align Centers Vertically":
                        {
                            tsmiAlignCentersVertically_Click(null, null);
                            break;
                        }

                    case "Space Horizontally":
                        {
                            tsmiSpaceHorizontally_Click(null, null);
                            break;
                        }

                    case "Space Vertically":
                        {
                            tsmiSpaceVertically_Click(null, null);
                            break;
                        }

                    case "Make Same Size Width":
                        {
                            mnuMakeSameSizeW_Click(null, null);
                            break;
                        }

                    case "Make Same Size Height":
                        {
                            mnuMakeSameSizeH_Click(null, null);
                            break;
                        }

                    case "Make Same Size Both":
                        {
                            mnuMakeSameSizeBoth_Click(null, null);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Restores the window from the tray icon by showing it and maximizing it, whatever state
        /// it had before.
        /// </summary>
        private void notifyIconMain_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Runs on the background worker's thread, so it must not touch controls. It starts the
        /// updater in check-only mode and waits for it. It records the result only in the shared
        /// flag, which the completion handler reads. Exceptions are swallowed, so a missing updater
        /// leaves the flag unchanged.
        /// </summary>
        private void bgwSystemCheck_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                using (Process procUpdates = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/justcheck"))
                {
                    // Waits for at most 60000 milliseconds, that is 60 seconds.
                    var exited = procUpdates.WaitForExit(60000);
                    // An exit code of 0 is taken to mean that an update exists. Any other code
                    // leaves the flag as it was.
                    if (procUpdates.ExitCode == 0)
                        mdlDeclaration.g_blnUpdateAvailale = true;
                    procUpdates.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs after the background check finishes and shows exactly one of the two status labels,
        /// based on the flag that DoWork set.
        /// </summary>
        private void bgwSystemCheck_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Both labels are set from the same flag, so one is visible and the other hidden.
                tslNewVersionAvailable.Visible = mdlDeclaration.g_blnUpdateAvailale;
                tslVersionUpToDate.Visible = !mdlDeclaration.g_blnUpdateAvailale;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Starts the updater with the "/checknow" argument.
        /// </summary>
        private void tslNewVersionAvailable_Click(object sender, System.EventArgs e)
        {
            using (Process procUpdates = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/checknow"))
            {
                // Close releases this form's handle to the process without waiting for it to end,
                // so the updater keeps running on its own.
                procUpdates.Close();
            }
        }

        /// <summary>
        /// License updates arrive on another thread, so the UI refresh is sent to the UI thread.
        /// Invoke blocks the raising thread until UpdateValtatiaLicenseState has finished.
        /// </summary>
        private void m_lLicensing_LicenseUpdated(object sender, System.EventArgs e)
        {
            // AS THIS EVENT IS FIRED FROM NONGUI THREAD CURRENT LICENSE STATUS UPDATE MUST BE PUSHED TO MAIN THREAD
            if (this.InvokeRequired)
                this.Invoke(new System.Action(() => UpdateValtatiaLicenseState()));
            else
                UpdateValtatiaLicenseState();
        }

        /// <summary>
        /// Central dispatcher for the toolbar manager. File, edit, arrange and grouping tools call
        /// PerformClick on the matching menu item, so each action has one implementation. Drawing
        /// tools switch the editor's active tool. Text style tools call SetItemFontDetail, and zoom
        /// tools change the editor zoom directly. Font and Font Size are ignored here. Keys with no
        /// case do nothing.
        /// </summary>
        private void UltraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Handle a tool click generically for tools contained in any of the following:
            //   ButtonTool, PopupMenu, MenuTool
            switch (e.Tool.Key)
            {
                case "New":
                    {
                        this.mnuNew.PerformClick();
                        break;
                    }

                case "Open":
                    {
                        this.mnuOpen.PerformClick();
                        break;
                    }

                case "Save":
                    {
                        this.mnuSave.PerformClick();
                        break;
                    }

                case "Print":
                    {
                        this.mnuPrint.PerformClick();
                        break;
                    }

                case "Print Preview":
                    {
                        this.mnuPrintPreview.PerformClick();
                        break;
                    }

                case "Label Setup":
                    {
                        this.mnuLabelSetup.PerformClick();
                        break;
                    }

                case "Database Setup":
                    {
                        this.mnuDatabaseSetup.PerformClick();
                        break;
                    }

                case "Cut":
                    {
                        this.mnuCut.PerformClick();
                        break;
                    }

                case "Copy":
                    {
                        this.mnuCopy.PerformClick();
                        break;
                    }

                case "Paste":
                    {
                        this.mnuPaste.PerformClick();
                        break;
                    }

                case "Undo":
                    {
                        this.mnuUndo.PerformClick();
                        break;
                    }

                case "Redo":
                    {
                        this.mnuRedo.PerformClick();
                        break;
                    }

                case "Pointer":
                    {
                        // The pointer tool is always allowed. The drawing tools below need a
                        // loaded label.
                        SetActiveTool(EditorTool.Pointer);
                        break;
                    }

                case "Rectangle":
                    {
                        // Without a ThermalLabel the click is ignored and the active tool stays
                        // unchanged.
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Rectangle);
                        break;
                    }

                case "Ellipse":
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Ellipse);
                        break;
                    }

                case "Line":
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Line);
                        break;
                    }

                case NAME_TEXT:  // Text
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Text);
                        break;
                    }

                case NAME_PICTURE:  // Picture
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Image);
                        break;
                    }

                case NAME_BARCODE:  // Barcode
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode);
                        break;
                    }

                // Barcode sub-tools pick a symbology as well as the barcode tool. Plain
                // NAME_BARCODE calls SetActiveTool without one.
                case "EAN-13":  // EAN-13
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.EAN13);
                        break;
                    }

                case "QR Code":  // QR Code
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.QRCode);
                        break;
                    }

                case "Code 128":  // Code 128
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.Code128);
                        break;
                    }

                case "GS1-128":  // GS1-128
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.GS1128);
                        break;
                    }

                case "GS1 Data Matrix":  // GS1 DataMatrix
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.Barcode, Neodynamic.SDK.Printing.BarcodeSymbology.GS1DataMatrix);
                        break;
                    }

                case NAME_RFID:
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                            SetActiveTool(EditorTool.RFIDTag);
                        break;
                    }

                case "Font":  // Font
                    {
                        // IGNORE ITEM CHANGE
                        break;
                    }

                case "Font Size":  // Font Size
                    {
                        // IGNORE ITEM CHANGE
                        break;
                    }

                // Each style tool sets exactly one of SetItemFontDetail's flags to true. The
                // seventh flag stays false, and alignment is passed as Left.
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

                // The alignment tools set only the seventh flag and pass the chosen alignment. For
                // example, Text Align Center passes true there with TextAlignment.Center.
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
                        // Zoom changes in steps of 25. For example, 100 becomes 125 on Zoom In,
                        // and Zoom Out takes it back to 100.
                        m_LabelEditor.Zoom += 25.0d;
                        break;
                    }

                case "Zoom Out":
                    {
                        m_LabelEditor.Zoom -= 25.0d;
                        break;
                    }

                case "Zoom 100":
                    {
                        m_LabelEditor.Zoom = 100.0d;
                        break;
                    }

                case "Fit Label In Window":
                    {
                        // A zoom of 0 is used for the Fit Label In Window tool.
                        m_LabelEditor.Zoom = 0.0d;
                        break;
                    }

                // The Bring To Front key runs the mnuBringForward menu item.
                case "Bring To Front":
                    {
                        this.mnuBringForward.PerformClick();
                        break;
                    }

                case "Send To Back":
                    {
                        this.mnuSendToBack.PerformClick();
                        break;
                    }

                case "Group":  // Group
                    {
                        this.mnuGroupSelectedItems.PerformClick();
                        break;
                    }

                case "Ungroup":  // Ungroup
                    {
                        this.mnuUngroupSelectedItem.PerformClick();
                        break;
                    }

                // Opens the expression editor with the label's current expressions. If the user
                // confirms with OK, the edited expressions are written back to the label.
                case "Expression":  // Expression
                    {
                        if (m_lcLabelContainer.ThermalLabel is object)
                        {
                            using (frmExpressionEditor lfrmEditor = new frmExpressionEditor(m_lcLabelContainer))
                            {
                                // Ask label editor to get strExpression expression strExpression user 
                                lfrmEditor.Expression = GetLabelExpressions(m_lcLabelContainer.ThermalLabel.Expressions.ToList());
                                if (lfrmEditor.ShowDialog() == DialogResult.OK)
                                {
                                    // Ask label editor to set strExpression strExpression ThermalLabel item as per user input
                                    {
                                        // A property cannot be passed by ref, so ThermalLabel is
                                        // copied to a local variable, passed to
                                        // SetLabelExpressions, and then assigned back to the
                                        // container.
                                        ref var withBlock = ref m_lcLabelContainer;
                                        var LabelToChange = withBlock.ThermalLabel;
                                        // SetLabelExpressions may replace the label through the
                                        // ref parameter, which is why the local is stored back
                                        // afterwards.
                                        SetLabelExpressions(ref LabelToChange, lfrmEditor.Expression);
                                        withBlock.ThermalLabel = LabelToChange;
                                    }
                                }
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Wires the Shown, Load and FormClosing handlers and sets the file dialog filters before
        /// the designer controls are created. The MRU list is built after InitializeComponent
        /// because it needs the mnuRecentFiles menu item.
        /// </summary>
        public frmLabelEditorSingle(frmSplashScreen frmSplash)
        {
            Shown += frmLabelEditor_Shown;
            Load += frmLabelEditor_Load;
            FormClosing += frmLabelEditor_FormClosing;

            // Each filter shows two entries: the .etl label formats and all files.
            m_strOpenFilter = "Valtatia Label Formats |*.etl|All Files (*.*)|*.*";
            m_strSaveFilter = "Valtatia Label Formats |*.etl|All Files (*.*)|*.*";
            m_blnIsGettingFontDetail = false;
            m_frmSplashScreen = null;
            InitializeComponent();
            // The MRU list is created with the application's product name, the recent-files menu
            // and the value 10.
            m_MruList = new MruList(Application.ProductName, mnuRecentFiles, 10);
            // The frmSplash argument is not stored here, and m_frmSplashScreen was just set to
            // null.
            ShowSplashScreenProgress(5);
        }

        /// <summary>
        /// Shows the activation dialog modally for the current licensing object. The using block
        /// disposes the dialog once it closes.
        /// </summary>
        private void tslLicenseState_Click(object sender, System.EventArgs e)
        {
            // OPENES ACTIVATION DIALOG
            using (var frmActivationDialog = new frmActivation(m_lLicensing))
            {
                frmActivationDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Treats the status-bar message text as a file path. If the folder holding that path
        /// exists, the folder is passed to Process.Start so the shell can open it. Errors from text
        /// that is not a path are swallowed.
        /// </summary>
        private void tslMessage_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                string strLocation = this.tslMessage.Text;
                // GetFileInfo is called twice: once to test that the directory exists and once to
                // start the process.
                if (Directory.Exists(My.MyProject.Computer.FileSystem.GetFileInfo(strLocation).DirectoryName))
                    Process.Start(My.MyProject.Computer.FileSystem.GetFileInfo(strLocation).DirectoryName);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
