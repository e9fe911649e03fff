/*
 * Handles saving and loading label files, start-up command-line options, licence checking, a
 * background update check, and several editor and status-bar event handlers for the main window.
 * Saving or loading replaces m_lcLabelContainer with the container of the active or loaded label,
 * and records the path in the recently used list and on the status strip. During Load the form
 * reads the command-line parameters, which may open a file and then override the data source,
 * printer and copy count of the current container. On Shown the status strip starts
 * bgwSystemCheck, whose worker thread initialises the licence and runs the updater in check mode,
 * after which the completed handler shows one of the two update labels. Licence changes lead to
 * the state updater, which disables menus and toolbar when the licence is expired or absent.
 */
#pragma warning disable BC42319

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Valtatia.ExLabel.SDK;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Windows.Forms;
using Valtatia.ExLabel.My;
using Valtatia.Licensing;
using Valtatia.ExLabel;

namespace Valtatia.ExLabel
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Asks the active label form to save, passing the Save As choice through. When Save
        /// returns true, the form's container becomes the current one. blnSaveFile, set by Save
        /// through ref, decides whether the recently used list, the active tab and the status text
        /// move to the saved path. Any successful Save clears the modified flag. Exceptions are
        /// shown in a message box and not rethrown.
        /// </summary>
        private void FileSave(bool blnIsSaveAs = false)
        {
            try
            {
                var blnSaveFile = false;
                if (m_frmLabel.Save(ref blnSaveFile, m_frmLabel.Text, blnIsSaveAs))
                {
                    m_lcLabelContainer = m_frmLabel.MyLabelContainer;
                    if (blnSaveFile)
                    {
                        string strFilePath = m_lcLabelContainer.LabelFilePath;
                        m_MruList.Add(strFilePath);
                        // Tag, tooltip and key all hold the full path, while the caption shows
                        // only the file name. A path such as C:\Labels\box plus the extension
                        // appears on the tab as box plus the extension.
                        tabMdiManager.ActiveTab.Form.Tag = strFilePath;
                        tabMdiManager.ActiveTab.ToolTip = strFilePath;
                        tabMdiManager.ActiveTab.Key = strFilePath;
                        tabMdiManager.ActiveTab.Text = Path.GetFileName(strFilePath);

                        tslMessage.Text = strFilePath;
                    }

                    // Cleared after any successful Save, even one where no file was written, so
                    // UpdateFormState shows the label as unmodified.
                    m_blnModified = false;
                    UpdateFormState();
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox($"{ex.GetType().Name}: {ex.Message}", MsgBoxStyle.Critical, "Error");
            }
        }

        /// <summary>
        /// Loads a label file into m_lcLabelContainer and returns true. blnNeedReloadLabel is set
        /// to false only when the file is the one already loaded; otherwise it keeps the value the
        /// caller passed. Every failure, including the invalid-path case below, is rethrown as a
        /// new Exception whose message names the path and carries the inner message, so callers
        /// must catch it.
        /// </summary>
        private bool LoadLabel(string strLabelFile, ref bool blnNeedReloadLabel)
        {
            //Load Label File
            string strFileExtn = Path.GetExtension(strLabelFile);
            try
            {
                // The file must exist and its extension must equal EXLABEL_FILE_EXTENSION by
                // ordinal string equality, so an extension differing only in letter case fails
                // this test.
                if (File.Exists(strLabelFile) && strFileExtn == EXLABEL_FILE_EXTENSION)
                {
                    if (m_lcLabelContainer.LabelFilePath != null)
                    {
                        // Both paths pass through NormalizePath before comparing, so two spellings
                        // that it maps to the same form count as one file. The early return then
                        // skips the reload and the recently used list update.
                        string existingFile = GeneralMethods.NormalizePath(m_lcLabelContainer.LabelFilePath ?? "");
                        string newFile = GeneralMethods.NormalizePath(strLabelFile);
                        if (existingFile == newFile)
                        {
                            blnNeedReloadLabel = false;
                            return true;
                        }
                    }

                    //dispose current label (just in case)
                    m_lcLabelContainer.ThermalLabel = null;

                    //assign path to save label
                    m_lcLabelContainer = LabelContainer.LoadLabel(strLabelFile);
                    m_lcLabelContainer.LabelFilePath = strLabelFile;
                    if (m_lcLabelContainer != null)
                        if (m_lcLabelContainer.ThermalLabel != null)
                        {
                            // Width and height are converted from the label's own unit type to
                            // inches, with 10 as the last argument, and stored on the container as
                            // the page size.
                            m_lcLabelContainer.PageSizeWidthInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Width, Neodynamic.SDK.Printing.UnitType.Inch, 10);
                            m_lcLabelContainer.PageSizeHeightInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Height, Neodynamic.SDK.Printing.UnitType.Inch, 10);
                        }

                    //add to MRU list
                    m_MruList.Add(strLabelFile);

                    // The status strip shows the full path of the file just loaded.
                    tslMessage.Text = strLabelFile;
                }
                else
                {
                    // Raised for a missing file or a wrong extension. The catch below wraps it, so
                    // the caller sees the path message followed by this text.
                    throw new Exception("Invalid ExLabel File Path.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Error in loading File Path '{strLabelFile}'. {ex.Message}");
            }

            return true;
        }

        /// <summary>
        /// Applies the command-line parameters in a fixed order: exit request, tray mode, opening
        /// the label file, then overrides on whatever container is current after that. Execution
        /// continues after Close, so the later steps still run on a closing form. Errors are shown
        /// in a message box owned by this form.
        /// </summary>
        public void ProcessLabelCommandLine()
        {
            try
            {
                if (CommandLineParams != null)
                {

                    if (CommandLineParams.ExitApplicaion is true) Close();
                    if (CommandLineParams.SystemTrayMode)
                    {
                        WindowState = FormWindowState.Minimized;
                        Hide();
                    }

                    // A null, empty or whitespace-only file name skips the open step.
                    if (CommandLineParams.LabelFile != null && CommandLineParams.LabelFile.Trim().Length > 0)
                    {
                        // The shared pending-open list keeps a repeated request for the same path
                        // string from calling FileOpen twice.
                        if ((mdlDeclaration.g_lstPendingOpenFiles.Contains(CommandLineParams.LabelFile) == false))
                        {
                            mdlDeclaration.g_lstPendingOpenFiles.Add(CommandLineParams.LabelFile);
                            FileOpen(CommandLineParams.LabelFile);
                        }
                    }

                    // Data source, printer and copies apply to the container as it stands after
                    // FileOpen has run.
                    if (m_lcLabelContainer != null)
                    {
                        var strTextFile = m_lcLabelContainer.LabelDatabase.TextFilePath;
                        // DataSourceTextFile and PrinterName must be non-null here, since .Length
                        // on null throws into the catch. An empty value keeps the container's
                        // existing setting.
                        if (CommandLineParams.DataSourceTextFile.Length > 0)
                        {
                            strTextFile = CommandLineParams.DataSourceTextFile;
                            m_lcLabelContainer.LabelDatabase.ConnectionType = DatabaseConnectionType.TextFile;
                            m_lcLabelContainer.LabelDatabase.TextFilePath = strTextFile;
                        }

                        if (CommandLineParams.PrinterName.Length > 0)
                        {
                            PrinterSettings printerSettings = m_lcLabelContainer.PrinterSettings;
                            printerSettings.PrinterName = CommandLineParams.PrinterName;
                        }

                        //if copies isn't passed-in, just set it to 1, otherwise it will silently fail when printing
                        if (CommandLineParams.Copies == 0)
                            CommandLineParams.Copies = 1;

                        // After the default above, a missing copies argument read as 0 becomes 1,
                        // both in CommandLineParams and on the container.
                        m_lcLabelContainer.Copies = CommandLineParams.Copies;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Gives a barcode item a sample code and a size chosen by symbology. Ean13Plus2 gets the
        /// 12-digit sample 123456789101. Ean8, Itf14 and every other symbology get 1234567890.
        /// Every branch sets width 80 and height 50. Only the item's properties are assigned; the
        /// ref reference itself is not replaced.
        /// </summary>
        private void SetBarcodeDimensions(ref BarcodeItem biBarcodeItem)
        {
            switch (biBarcodeItem.Symbology)
            {
                case BarcodeSymbology.Ean8:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }

                case BarcodeSymbology.Ean13Plus2:
                    {
                        biBarcodeItem.Code = "123456789101";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }

                case BarcodeSymbology.Itf14:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }

                default:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the product version and starts the background system check only when the worker is
        /// idle. A second call while a check runs therefore leaves the worker alone, since
        /// RunWorkerAsync throws on a busy BackgroundWorker.
        /// </summary>
        public void LoadStatusStrip()
        {
            tslProductVersion.Text = $"Version: {Application.ProductVersion}";
            if (bgwSystemCheck.IsBusy is false) bgwSystemCheck.RunWorkerAsync();
        }


        /// <summary>
        /// Queries WMI for Win32_BIOS and returns the SerialNumber of the last object enumerated,
        /// or an empty string when the query returns none. Each iteration overwrites strResult, so
        /// only the final value survives.
        /// </summary>
        public string pstrSystemSerialNumber()
        {
            var objMOS = new SelectQuery("Win32_bios");
            var objMOSSearch = new ManagementObjectSearcher(objMOS);
            string strResult = "";

            foreach (ManagementObject diskdrives in objMOSSearch.Get())
                strResult = diskdrives["SerialNumber"].ToString();
            return strResult;
        }

        /// <summary>
        /// Builds a machine-bound key and initialises the licence object with it. An empty stored
        /// app ID is replaced by a new one and saved; blnInitialKeyCreated records that this
        /// happened on this run. A stored value of -1 shows the administrator message and calls
        /// Application.Exit. Application.Exit does not leave this method, so the steps below still
        /// run. This runs on the background worker thread, and any exception is caught here and
        /// passed to the state updater.
        /// </summary>
        private void InitialiseValtatiaLicense()
        {
            try
            {
                // With CompanyName C and ProductName P, the path becomes SOFTWARE\C\P\.
                string userKeysKeyPath = @"SOFTWARE\" + Application.CompanyName + @"\" + Application.ProductName + @"\";
                var initialKey = GeneralMethods.GetAppID(userKeysKeyPath) ?? "";

                var blnInitialKeyCreated = false;

                // If its never been initialized before then create one
                if (initialKey.Trim().Length == 0)
                {
                    // Guid.ToString gives five dash-separated hex groups. Upper-casing and
                    // removing the dashes leaves 32 characters, so a new ID never contains a dash.
                    initialKey = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                    if ((initialKey ?? "") == "")
                    {
                        MessageBox.Show("Please run the application with Administrator Privileges the first time to initilise the app!");
                        Application.Exit();
                    }

                    GeneralMethods.SetAppID(userKeysKeyPath, initialKey);
                    blnInitialKeyCreated = true;
                }
                else if (initialKey.Trim() == "-1")
                {
                    MessageBox.Show("Please run the application with Administrator Privileges the first time to initilise the app!");
                    Application.Exit();
                }

                // The dash test decides whether the processor and motherboard IDs are added. A new
                // ID always gets them, while a stored ID containing a dash is used unchanged.
                if (!initialKey.Contains("-"))
                {
                    // appended with the processor and motherboard Ids
                    initialKey += GeneralMethods.ProcessorID + GeneralMethods.MotherBoardID;
                }

                // Initialize receives the licence file path, a fixed product GUID, the computer
                // name, an extra-info string, the machine key and a PEM public key. LicenseState
                // is read right after this call.
                m_lLicensing = new Licensing.Licensing();
                //setup the license instance
                m_lLicensing.Initialize(mdlDeclaration.g_strLicenceFile, Guid.Parse("c5fb5058-0d77-4cbf-8dd7-f5fbc98f03be"), My.MyProject.Computer.Name, "My extra info", initialKey, "-----BEGIN RSA PUBLIC KEY-----\r\nMIICCQKCAgDUzBL+LjQOK45XBy22vU9hH8ERroqBMDxMwyKhULWYQtGKUrzHBrpE\r\n5tC5b98f7jEYqTkSTqdCX5/6asul2YOS+Nhj1iIaxOEqjjdRkIPiflENXLOxlg84\r\n+H5/Oy+9Ye7SRVnRZrZt2Xdln2LwbFbHMC2TaVyHxykjJb8NyhP/mC83xHpg45pO\r\nO2SOZYQHUEBW7pRIKtk4BLtq/GL7zHjmI/kSqceSedGPgh4kZTXG5+g+PhMJXyOO\r\nA3lgSYEBxJNOX1qDuqjgts3PLBNjNWbfPsUsQ+YuHIPr0fXAl839DoyAoSrBNmeI\r\n0yMEOD5fQ4h2dQZkOKrUmKe5PMTxSf9kK2iP/d7wx6sJHKmnaJnzQduDJzCKGH8g\r\nEfieN+ke9+k0N27dd7zwTAIgI7DDb/Oe3E14VGa/1nR6tSrXoQUOjcQGqg5JrDvG\r\n++XmnAplvBLFgti9zJdvf58yhDVS0bOe5mertJBV95Thf/teLMY5bBjbNrhCIk9G\r\nQ5HoAgMUpHMfTeUvh/it3RtErctyYIERSCRmS/J64mp6flLie+fR0cJfnyZmBNlh\r\nVCnhkdNipMiyGR23kAPTINABFduYWwpRNzxDneRJoGKDHJj0z6NsMI/gHHQAr1h1\r\nu9T+xkosk1SElmUKMTi6kGYPCHpA9gOZvkCiofiMkatyW+KTKknoPQIDAQAB\r\n-----END RSA PUBLIC KEY-----");
                // An evaluation licence on an existing installation is expired, unless its ID was
                // generated during this run.
                if (m_lLicensing.LicenseState == LicenseStatus.evaluation)
                {
                    if (blnInitialKeyCreated is false)
                    {
                        m_lLicensing.ExpireLicense();
                    }
                }

                // Only Expired and Error lead to ExpireLicense. PendingActivation and Valid leave
                // the licence as it is, and any other result matches no case and does nothing.
                switch (m_lLicensing.CheckLicense())
                {
                    case var @case when @case == ResultStatus.PendingActivation:
                        {
                            break;
                        }

                    case var case1 when case1 == ResultStatus.Expired:
                        {
                            m_lLicensing.ExpireLicense();
                            break;
                        }

                    case var case2 when case2 == ResultStatus.Valid:
                        {
                            break;
                        }

                    case var case4 when case4 == ResultStatus.Error:
                        {
                            m_lLicensing.ExpireLicense();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // This method refreshes the status strip only on this exception path; the normal
                // path ends without calling the updater.
                UpdateValtatiaLicenseState();
                var msg = ex.Message;
            }
        }

        /// <summary>
        /// Enables or disables every top-level menu item and the toolbar manager together, then
        /// always re-enables Help, so Help stays usable with an expired licence. The foreach cast
        /// requires every item in msMenu to be a ToolStripMenuItem.
        /// </summary>
        private void DoLicenseExpired(bool blnExpired)
        {
            foreach (ToolStripMenuItem mnuToolStripMenuItem in msMenu.Items)
                mnuToolStripMenuItem.Enabled = !blnExpired;
            tbmMain.Enabled = !blnExpired;
            mnuHelp.Enabled = true;
        }

        /// <summary>
        /// Sets the licence text on the status strip and locks or unlocks the UI through
        /// DoLicenseExpired. An expired loaded licence, or no loaded licence at all, sets
        /// limitReached. Its message goes to the splash screen while that exists, and otherwise to
        /// a message box owned by this form. m_lLicensing_LicenseUpdated marshals calls onto the UI
        /// thread. Exceptions are caught and dropped.
        /// </summary>
        private void UpdateValtatiaLicenseState()
        {
            try
            {
                bool limitReached = false;
                string stateMessage;

                // A licensing object whose licence did not load is treated the same as a null one.
                if (m_lLicensing is object && m_lLicensing.LicenseLoaded)
                {
                    stateMessage = mdlMain.GetLicenseState(m_lLicensing);

                    if (m_lLicensing.LicenseState == LicenseStatus.Expired)
                    {
                        limitReached = true;
                        if (m_frmSplashScreen is object)
                            m_frmSplashScreen.ShowMessage("Your license has expired!", "Error");
                        else
                        {
                            MessageBox.Show(this, "Your license has expired!", "Error");
                        }

                        tslLicenseState.LinkColor = System.Drawing.Color.Red;
                        tslLicenseState.IsLink = true;
                    }
                    else
                    {
                        // Only IsLink is cleared here, so LinkColor keeps any red set by an
                        // earlier expired state.
                        tslLicenseState.IsLink = false;
                    }
                }
                else
                {
                    stateMessage = "Invalid License!";
                    limitReached = true;
                    if (m_frmSplashScreen is object)
                        m_frmSplashScreen.ShowMessage(stateMessage, "Error");
                    else
                    {
                        MessageBox.Show(this, stateMessage, "Error");
                    }

                    tslLicenseState.LinkColor = System.Drawing.Color.Red;
                    tslLicenseState.IsLink = true;
                }

                tslLicenseState.Text = $"{stateMessage}";
                DoLicenseExpired(limitReached);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }


        /// <summary>
        /// Runs once the form is first displayed. It restores saved state and then starts the
        /// status strip and background check, so the licence and update work begin only after the
        /// window is up.
        /// </summary>
        private void frmLabelEditor_Shown(object sender, EventArgs e)
        {
            RestoreFormState();
            LoadStatusStrip();
        }

        /// <summary>
        /// Sets up file logging and shows the splash screen. It then fetches toolbar tools by key
        /// and runs the start-up steps, reporting splash progress of 20, 40, 80 and 100. If
        /// ProcessLabelCommandLine leaves m_lcLabelContainer null, an empty container is created,
        /// so UpdateFormState always has one. The finally block closes and disposes the splash on
        /// every path, so on failure both the catch and the finally do this.
        /// </summary>
        private void frmLabelEditor_Load(object sender, EventArgs e)
        {
            try
            {
                Valtatia.Logging.Log.AddListener(new Valtatia.Logging.FileLogListener(Valtatia.Logging.LogLevel.Info, MyAppSettingsModule.g_AppSettings.LoggingFolder, "ExLabel"));
                if (MySplashScreen is object)
                {
                    m_frmSplashScreen.Show();
                    Application.DoEvents();
                }

                // WM_SETICON with a wParam of 1 sets the window's large icon to the 64-pixel
                // resource handle.
                SendMessage(Handle, WM_SETICON, 1, My.Resources.Resources.icon_64.Handle);

                // Each cast requires a toolbar tool with this key and of exactly this type; a
                // missing key or another type throws into the catch below.
                m_tbtFontFamily = (FontListTool)tbmMain.Tools["Font"];
                m_tbtFontSize = (ComboBoxTool)tbmMain.Tools["Font Size"];
                m_tbtBarcode = (PopupMenuTool)tbmMain.Tools[NAME_BARCODE];

                RestoreFormPosition();
                ShowSplashScreenProgress(20);
                LoadThermalLabelLicense();
                ShowSplashScreenProgress(40);
                ProcessLabelCommandLine();
                ShowSplashScreenProgress(80);


                if (m_lcLabelContainer is null)
                    m_lcLabelContainer = new LabelContainer();

                UpdateFormState();
                ShowSplashScreenProgress(100);
            }
            catch (Exception ex)
            {
                if (m_frmSplashScreen is object)
                {
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }

                MessageBox.Show($"{nameof(frmLabelEditor_Load)} Error: {ex.Message}", "Error");
            }
            finally
            {
                if (m_frmSplashScreen is object)
                {
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the window state, and saves size and location only when the state is Normal. A
        /// minimised window is recorded as Normal but keeps the last normal bounds. A failed
        /// settings save is reported without cancelling the close. Each tab queued in
        /// m_lstClosingTabs is then closed while m_blnIsMDIParentClosing is true, and the list is
        /// reset. Any other error cancels the close, and finally clears the flag on every path.
        /// </summary>
        private void frmLabelEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Save profile settings here
                if (WindowState == FormWindowState.Maximized)
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Maximized;
                else
                {
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Normal;
                    if (WindowState == FormWindowState.Normal)
                    {
                        MyAppSettingsModule.g_AppSettings.FormSize = Size;
                        MyAppSettingsModule.g_AppSettings.FormLocation = Location;
                    }
                }

                try
                {
                    MyAppSettingsModule.g_AppSettings.SaveSettings();
                }
                catch (Exception ex)
                {
                    // A failed settings save is reported but does not keep the window open.
                    Interaction.MsgBox($"{ex.GetType().Name}: {ex.Message}", MsgBoxStyle.Critical, "Error");
                }
                var isAnyTabClosing = new List<string>();
                m_blnIsMDIParentClosing = true;
                // The flag is set again after each Close, so the next tab also sees it as true
                // even if a close handler changed it.
                foreach (MdiTab objMdiTab in m_lstClosingTabs)
                {
                    objMdiTab.Close();
                    m_blnIsMDIParentClosing = true;
                }

                m_blnIsMDIParentClosing = false;

                m_lstClosingTabs = new List<MdiTab>();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox($"{ex.GetType().Name}: {ex.Message}", MsgBoxStyle.Critical, "Error");
                e.Cancel = true;
            }
            finally
            {
                m_blnIsMDIParentClosing = false;
            }
        }

        /// <summary>
        /// Any property change on an item marks the label modified and makes the sender the current
        /// item. It then copies the item into the editor's current selection and refreshes the
        /// selection properties and the form state.
        /// </summary>
        private void m_iCurrentItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            m_blnModified = true;
            m_iCurrentItem = (Item)sender;
            m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
            m_LabelEditor.UpdateSelectionItemsProperties();
            UpdateFormState();
        }


        /// <summary>
        /// Double-click opens the properties handler for any selected non-text item, but for a text
        /// item only when its Editable flag is false. With nothing selected, it does nothing.
        /// </summary>
        private void m_LabelEditor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Item i = m_LabelEditor.CurrentSelection;
            if (i is object)
            {
                if (i is TextItem)
                {
                    if (i.Editable == false)
                        cmProperties_Click(null, null);
                }
                else
                {
                    cmProperties_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Maps each explorer-bar item key to its menu handler. Keys must match these strings
        /// exactly, and an unknown key does nothing. Every handler receives a null sender and null
        /// args. Errors are shown in a message box owned by this form.
        /// </summary>
        private void uebAlignment_ItemClick(object sender, ItemEventArgs e)
        {
            try
            {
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
                            mnuAlignCentrersHorizontally_Click(null, null);
                            break;
                        }

                    case "Align Centers Vertically":
                        {
                            mnuAlignCentrersVertically_Click(null, null);
                            break;
                        }

                    case "Centers Horizontally":
                        {
                            mnuCenterHorizontally_Click(null, null);
                            break;
                        }

                    case "Centers Vertically":
                        {
                            mnuCenterVertically_Click(null, null);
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
        /// Shows the hidden form and maximises it, whatever state it was in before it went to the
        /// tray.
        /// </summary>
        private void notifyIconMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// On the worker thread, initialises the licence, then starts the updater with /justcheck
        /// and waits up to 60000 ms, which is one minute. An exit code of 0 sets the shared update
        /// flag. If the updater is still running after the wait, reading ExitCode throws and the
        /// catch drops it, leaving the flag unchanged. A failed start is dropped the same way.
        /// </summary>
        private void bgwSystemCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                InitialiseValtatiaLicense();

                using (Process updaterApp = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/justcheck"))
                {
                    updaterApp.WaitForExit(60000);
                    if (updaterApp.ExitCode == 0)
                        mdlDeclaration.g_blnUpdateAvailale = true;
                    updaterApp.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes. It shows exactly one of the two labels,
        /// depending on the shared update flag.
        /// </summary>
        private void bgwSystemCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                tslNewVersionAvailable.Visible = mdlDeclaration.g_blnUpdateAvailale;
                tslVersionUpToDate.Visible = !mdlDeclaration.g_blnUpdateAvailale;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Starts the updater with /checknow and does not wait for it. Process.Close frees only
        /// this handle and does not end the updater.
        /// </summary>
        private void tslNewVersionAvailable_Click(object sender, EventArgs e)
        {
            using (Process updaterApp = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/checknow"))
            {
                updaterApp.Close();
            }
        }

        /// <summary>
        /// Licence events may arrive off the UI thread. When InvokeRequired is true, the state
        /// update is run synchronously on the UI thread through Invoke.
        /// </summary>
        private void m_lLicensing_LicenseUpdated(object sender, EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(() => UpdateValtatiaLicenseState()));
            else
                UpdateValtatiaLicenseState();
        }
    }
}
