/*
 * Manages the main editor window's label lifecycle and start-up: it picks the drawing tool and its
 * template item, creates, opens and saves label files, prints from command-line parameters, checks
 * for updates and the licence, and stores the window state on close. Most methods share the label
 * container field m_lcLabelContainer, which FileNew and LoadLabel replace and which the save,
 * print and close steps read. m_blnModified tracks unsaved edits: item property changes set it,
 * and opening or saving clears it. Load runs its steps in a fixed order with splash progress,
 * starts the background update check from the status strip and initialises the licence last.
 * LicenseUpdated events are marshalled to the UI thread before the menus are enabled or disabled.
 */
using Valtatia.Logging;

using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel;
using Infragistics.Win.UltraWinExplorerBar;
using Valtatia.ExLabel.SDK;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using DialogResult = System.Windows.Forms.DialogResult;
using Valtatia.Licensing;
using System.Linq;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : Form
    {
        /// <summary>
        /// Builds a template item for the chosen tool and gives it to the editor, so each item the
        /// user then draws starts from these defaults. EditorTool.None, and any tool without a
        /// case, leaves iNewItem null; then only ActiveTool changes and ActiveToolItem is not
        /// assigned. bsSymbology is read only for the Barcode tool and defaults to QR code.
        /// </summary>
        void SetActiveTool(EditorTool etTool, BarcodeSymbology bsSymbology = BarcodeSymbology.QRCode)
        {
            Item iNewItem = null;
            switch (etTool)
            {
                case EditorTool.None:
                    {
                        break;
                    }
                case EditorTool.Rectangle:
                    {
                        iNewItem = new RectangleShapeItem();
                        break;
                    }
                case EditorTool.Ellipse:
                    {
                        iNewItem = new EllipseShapeItem();
                        break;
                    }
                case EditorTool.Line:
                    {
                        iNewItem = new LineShapeItem();
                        break;
                    }
                case EditorTool.Text:
                    {
                        iNewItem = new TextItem();
                        // Text items get their font, sample text and size here, before the shared
                        // ConvertToUnit step below.
                        InitTextItem((TextItem)iNewItem);
                        break;
                    }
                case EditorTool.Image:
                    {
                        iNewItem = new ImageItem();
                        break;
                    }
                case EditorTool.Barcode:
                    {
                        iNewItem = new BarcodeItem();
                        var biBarcodeItem = (BarcodeItem)iNewItem;
                        // The barcode gets its symbology, a sample code for that symbology,
                        // centred alignment and Fill sizing before the unit conversion.
                        InitBarcodeItem(biBarcodeItem, bsSymbology);
                        biBarcodeItem = null;
                        break;
                    }
                case EditorTool.RFIDTag:
                    {
                        iNewItem = new RFIDTagItem();
                        break;
                    }
            }

            // Item has been created - so set it as ActiveTool with 
            // the created ActiveToolItem which will be used as template 
            // for new Item placed by the ActiveTool in the ThermalLabelEditor.
            m_LabelEditor.ActiveTool = etTool;
            // The defaults below are converted into the label's unit before the editor gets the
            // template. A text item's defaults are already in that unit (InitTextItem).
            if (iNewItem != null)
            {
                iNewItem.ConvertToUnit(m_lcLabelContainer.ThermalLabel.UnitType);
                m_LabelEditor.ActiveToolItem = iNewItem;
            }
        }

        /// <summary>
        /// These are default sizes for a new text item, in the label's unit.
        /// </summary>
        void InitTextItem(TextItem txtItem)
        {
            // UnitType is copied from the current label, so m_lcLabelContainer and its
            // ThermalLabel must be set before the text tool is chosen; otherwise this line throws.
            txtItem.UnitType = m_lcLabelContainer.ThermalLabel.UnitType;
            txtItem.Font.Name = "Arial";
            txtItem.Font.Size = 10d;
            txtItem.Text = "Sample Text";
            txtItem.Width = 80d;
            txtItem.Height = 20d;
        }

        /// <summary>
        /// Fills a new barcode template with a sample code from BarcodeItemUtils for the given
        /// symbology, no checksum, a 7-point Arial font, middle-centre alignment and Fill sizing.
        /// </summary>
        void InitBarcodeItem(BarcodeItem biBarcodeItem, BarcodeSymbology bsSymbology)
        {
            biBarcodeItem.Symbology = bsSymbology;
            biBarcodeItem.AddChecksum = false;
            biBarcodeItem.Code = BarcodeItemUtils.GenerateSampleCode(bsSymbology);
            biBarcodeItem.Font.Name = "Arial";
            biBarcodeItem.Font.Size = 7d;
            biBarcodeItem.BarcodeAlignment = BarcodeAlignment.MiddleCenter;
            biBarcodeItem.Sizing = BarcodeSizing.Fill;
        }

        /// <summary>
        /// Shows the label setup dialog and, on OK, opens a new MDI child for the label container
        /// it returns. Cancel leaves the current container and file name unchanged.
        /// </summary>
        void FileNew()
        {
            using (var frmNewLabel = new frmLabelSetup())
            {
                if (frmNewLabel.ShowDialog(this) == DialogResult.OK)
                {
                    // Picks the first untitled name, numbered 1 to 5, that has no open tab; for
                    // example, if tabs with numbers 1 and 2 exist, number 3 is used. If all five
                    // are taken, no break occurs and m_strCurrentTemplateFileName keeps its
                    // previous value.
                    for (int i = 1, loopTo = 5; i <= loopTo; i++)
                    {
                        string strNewTabKey = EXLABEL_UNTITLED_DOC + Conversions.ToString(i) + EXLABEL_FILE_EXTENSION;
                        if (UltraTabbedMdiManager1.TabFromKey(strNewTabKey) == null)
                        {
                            m_strCurrentTemplateFileName = strNewTabKey;
                            break;
                        }
                    }

                    // Set the Thermal Label received from the new label form.
                    m_lcLabelContainer = frmNewLabel.LabelContainer;
                    m_lcLabelContainer.ThermalLabel = m_lcLabelContainer.ThermalLabel;
                    // The child form gets the shared context menu, an enabled editor, the label to
                    // show and the container it belongs to; LoadLabel repeats the same set-up.
                    var frmLabel = new frmLabel();
                    frmLabel.Text = m_strCurrentTemplateFileName;
                    frmLabel.MdiParent = this;
                    frmLabel.tleEditor.ContextMenuStrip = cmsContext;
                    frmLabel.tleEditor.EnableEditor();
                    frmLabel.tleEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    frmLabel.LabelContainer = m_lcLabelContainer;
                    frmLabel.Show();
                }
            }
        }

        /// <summary>
        /// Opens a file through LoadLabel, then clears the modified flag and refreshes the UI; the
        /// flag is cleared whatever LoadLabel returns.
        /// </summary>
        private void FileOpen(string strOpenFileName)
        {
            LoadLabel(strOpenFileName);
            m_blnModified = false;
            UpdateFormState();
        }

        /// <summary>
        /// Writes the label only when the extension equals EXLABEL_FILE_EXTENSION in a
        /// case-sensitive comparison, so a differently cased extension is rejected. Any other path
        /// shows a message and nothing is written.
        /// </summary>
        private void FileSave(string strLabelFile)
        {
            string strLabelExtension = Path.GetExtension(strLabelFile);

            if (Operators.CompareString(strLabelExtension, EXLABEL_FILE_EXTENSION, false) == 0)
            {
                // The data given to SaveLabel is built from m_LabelEditor and is then stored
                // through the current container.
                var thermalLabel = GetThermalLabelXmlData(m_LabelEditor);

                // Save this as a .etl file
                m_lcLabelContainer.SaveLabel(strLabelFile, thermalLabel);
            }
            else
            {
                MessageBox.Show(this, "Invalid File Path");
            }
        }

        /// <summary>
        /// Returns true when the file is loaded or is already the current label. It returns false
        /// after showing a message when the file is missing, the extension is wrong or anything in
        /// the load throws.
        /// </summary>
        private bool LoadLabel(string strLabelFile)
        {
            bool returnValue;
            string strLabelExtension = Path.GetExtension(strLabelFile);
            try
            {
                if (File.Exists(strLabelFile) && Operators.CompareString(strLabelExtension, EXLABEL_FILE_EXTENSION, false) == 0)
                {
                    // Check if the Label is already loaded
                    if (m_lcLabelContainer.LabelFilePath is not null)
                    {
                        // Both paths go through NormalizePath before the case-sensitive
                        // comparison; a match means the file is already the current label, so
                        // nothing is reloaded and no new window opens.
                        string strNewFilePath = GeneralMethods.NormalizePath(m_lcLabelContainer.LabelFilePath);
                        string strOldFilePath = GeneralMethods.NormalizePath(strLabelFile);
                        if (Operators.CompareString(strNewFilePath, strOldFilePath, false) == 0)
                        {
                            returnValue = true;
                            return returnValue;
                        }
                    }

                    // Load the Label File into a New Label Container Instance
                    // The field is replaced with the newly loaded container.
                    m_lcLabelContainer = LabelContainer.LoadLabel(strLabelFile);
                    m_lcLabelContainer.LabelFilePath = strLabelFile;

                    // Calculate Label template size
                    if (m_lcLabelContainer is not null)
                    {
                        if (m_lcLabelContainer.ThermalLabel is not null)
                        {
                            // The page size in inches is derived from the label's own unit and
                            // size; for example, a label 50.8 mm wide gives 2 inches.
                            m_lcLabelContainer.PageSizeWidthInch = UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Width, UnitType.Inch, 10);
                            m_lcLabelContainer.PageSizeHeightInch = UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Height, UnitType.Inch, 10);
                        }
                    }

                    // Set the thermal label properties to display
                    var frmLabel = new frmLabel();
                    // The window title is built from a new GUID, so each opened file gets a
                    // distinct title.
                    frmLabel.Text = Guid.NewGuid().ToString() + "etl";
                    frmLabel.MdiParent = this;
                    ((Control)frmLabel.tleEditor).ContextMenuStrip = cmsContext;
                    frmLabel.tleEditor.EnableEditor();
                    frmLabel.tleEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    frmLabel.LabelContainer = m_lcLabelContainer;
                    frmLabel.Show();

                    // MRU
                    m_MruList.Add(strLabelFile);
                }
                else
                {
                    // Reached when the file does not exist or its extension differs from
                    // EXLABEL_FILE_EXTENSION.
                    MessageBox.Show(this, "Invalid ExLabel File Path '" + strLabelFile + "'", "Error");
                    returnValue = false;
                    return returnValue;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the form set-up, is shown with the path and
                // turned into false; by then m_lcLabelContainer may already hold the newly loaded
                // container.
                MessageBox.Show(this, "Error in loading File Path '" + strLabelFile + "'. " + ex.Message, "Error");
                returnValue = false;
                return returnValue;
            }

            returnValue = true;
            return returnValue;
        }

        /// <summary>
        /// Applies command-line overrides to the current container and prints it when PrintLabel is
        /// set. The data source, printer and copy count are overridden only when given. Text data
        /// is read only when the connection type is TextFile, whether the label already had that
        /// type or a command-line data file forced it.
        /// </summary>
        private void ProcessLabelCommandLine()
        {
            try
            {
                // Retrieve the Data File that was created earlier.
                string m_strDataFile = m_lcLabelContainer.LabelDatabase.TextFilePath;

                // Check if there there was any DataSource Specified in the Command Line..and overwrite it.
                if (CommandLineParams.DataSourceTextFile.Length > 0)
                {
                    // A command-line data file also switches the connection type to TextFile, so
                    // the reading step below is taken.
                    m_strDataFile = CommandLineParams.DataSourceTextFile;
                    m_lcLabelContainer.LabelDatabase.ConnectionType = DatabaseConnectionType.TextFile;
                    m_lcLabelContainer.LabelDatabase.TextFilePath = m_strDataFile;
                }

                // Check if there was any PrintOutput
                // Set the Printer
                if (CommandLineParams.PrinterName.Length > 0)
                {
                    // The printer name is written onto the container's PrinterSettings object.
                    var prnPrinterSettings = m_lcLabelContainer.PrinterSettings;
                    prnPrinterSettings.PrinterName = CommandLineParams.PrinterName;
                }

                // Set the Number of copies....
                if (CommandLineParams.Copies == 0)
                    CommandLineParams.Copies = 1;
                // A copy count of 0 is raised to 1 before it is stored; for example, Copies 0
                // prints one copy and Copies 3 stays 3.
                m_lcLabelContainer.Copies = CommandLineParams.Copies;

                if (CommandLineParams.PrintLabel)
                {
                    // Create the Dateset that will be Passed as the Data Source....
                    if (m_lcLabelContainer.LabelDatabase.ConnectionType == DatabaseConnectionType.TextFile)
                    {
                        // A blank or whitespace-only path skips reading, and the label is printed
                        // with whatever DataSource it already has.
                        if (m_strDataFile.Trim().Length > 0)
                        {
                            // Read the Csv File
                            var dtLabelData = GeneralMethods.ReadTextFileToDataTable(m_strDataFile, CommandLineParams.quote, true);

                            // Set the Label Container
                            bool blnContainPageNumberVariable = m_lcLabelContainer.ContainPageNumberVariable;
                            // ProcessData takes the flag by reference and may change it. A
                            // property cannot be passed by ref, so the value goes through a local
                            // and the result is written back.
                            m_lcLabelContainer.ProcessData(dtLabelData, ref blnContainPageNumberVariable);
                            m_lcLabelContainer.ContainPageNumberVariable = blnContainPageNumberVariable;

                            // Set the Label Data Source....
                            m_lcLabelContainer.ThermalLabel.DataSource = dtLabelData;
                        }
                    }

                    // Print the Label....
                    LabelContainer.PrintLabel(m_lcLabelContainer);
                }
            }
            catch (Exception ex)
            {
                // An error in any step, such as reading the file or printing, is shown, and the
                // method returns without printing.
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Sets a sample code and an 80 by 50 size on the given barcode. Code128C_gs1 gets a
        /// twelve-digit code and every other symbology gets the same ten-digit code; the size is
        /// the same in all cases and is a plain number in whatever unit the item uses.
        /// </summary>
        private void SetBarcodeDimensions(ref BarcodeItem biBarcodeItem)
        {
            switch (biBarcodeItem.Symbology)
            {
                case BarcodeSymbology.Code128C:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }
                case BarcodeSymbology.Code128C_gs1:
                    {
                        biBarcodeItem.Code = "123456789101";
                        biBarcodeItem.Width = 80d;
                        biBarcodeItem.Height = 50d;
                        break;
                    }
                case BarcodeSymbology.QRCode:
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
        /// Shows the product version and starts the update check on the background worker. The
        /// IsBusy test stops a second call from starting the worker while a check is still running,
        /// which would make RunWorkerAsync throw.
        /// </summary>
        private void LoadStatusStrip()
        {
            tslProductVersion.Text = "Version: " + Application.ProductVersion;
            if (!bgwSystemCheck.IsBusy)
                bgwSystemCheck.RunWorkerAsync();
        }
        // Valtatia ValtatiaLicensing object
        private void InitialiseValtatiaLicense()
        {
            // Creates and checks the licence object that the licence-state method below reads. Any
            // exception is caught and dropped, so start-up continues and m_lLicensing may be left
            // unset.
            try
            {
                // Step 1.  Obtain the product id.  Here we read it from the registry location.
                // The product's current version will store it's product id there.
                string strBaseRegKey = @"SOFTWARE\" + Application.CompanyName + @"\" + Application.ProductName + @"\";
                // The product id is read from a registry key built from the application's company
                // and product names; a blank value means no id has been stored yet.
                string strProductID = GeneralMethods.GetAppID(strBaseRegKey);
                if (strProductID.Trim().Length == 0)
                {
                    // When nothing is stored, the id falls back to GeneralMethods.WindowProductID
                    // and is written to the registry, so later runs read it from there.
                    strProductID = GeneralMethods.WindowProductID;
                    if (Operators.CompareString(strProductID, "", false) == 0)
                    {
                        MessageBox.Show("Please run the application with Administrator Privileges the first time to initilise the app!");
                        Application.Exit();
                    }
                    GeneralMethods.SetAppID(strBaseRegKey, strProductID);
                }

                // Step 2.  Instantiate the licensing object.
                m_lLicensing = new Licensing();

                // Step 3.  Initialize the licensing object with required items.
                m_lLicensing.Initialize(mdlDeclaration.g_strLicenceFile, Guid.Parse("00000000-0000-0000-0000-000000000000"), My.MyProject.Computer.Name, "My extra info", strProductID, "-----BEGIN RSA PUBLIC KEY-----\r\nYOUR-PUBLIC-KEY-HERE\r\n-----END RSA PUBLIC KEY-----");

                // Step 4.  The licensing object checks license state at the time method CheckLicense is invoked.
                var licenseState = m_lLicensing.CheckLicense();

                // The result is matched against four failure states, and each case only breaks, so
                // the result changes nothing in this method.
                switch (licenseState)
                {
                    case var @case when @case == ResultStatus.ConnectionProblem:
                        {
                            break;
                        }
                    case var case1 when case1 == ResultStatus.InvalidPublicKey:
                        {
                            break;
                        }
                    case var case2 when case2 == ResultStatus.InvalidResponse:
                        {
                            break;
                        }
                    case var case3 when case3 == ResultStatus.LicenseNotFound:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = ex.Message;
            }
        }

        /// <summary>
        /// Shows the text from mdlMain.GetLicenseState. When the state is LicenseExpired, it shows
        /// a message, turns the text red and disables every top-level menu and the main toolbar.
        /// Any other state restores the normal colour and enables them. The Help menu is enabled in
        /// both cases.
        /// </summary>
        private void UpdateValtatiaLicenseState()
        {
            string strMessage = mdlMain.GetLicenseState(m_lLicensing);
            tslLicenseState.Text = string.Format("{0}", strMessage);
            bool blnExpired = false;
            if (m_lLicensing.LicenseState == LicenseStatus.LicenseExpired)
            {
                blnExpired = true;
                MessageBox.Show("Your license has expired!", "Error");
                tslLicenseState.ForeColor = Color.Red;
            }
            else
            {
                tslLicenseState.ForeColor = SystemColors.ControlText;
            }

            foreach (ToolStripMenuItem menu in msMenu.Items)
            {
                menu.Enabled = !blnExpired;
            }
            tbmMain.Enabled = !blnExpired;
            // As per customer request - allow to enable the help even after license has expired
            mnuHelp.Enabled = true;
        }
        // End of the Valtatia ValtatiaLicensing object

        private void frmLabelEditor_Shown(object sender, EventArgs e)
        {
            // Restore the form size & position from the previous installation
            RestoreFormState();
        }

        /// <summary>
        /// Start-up order: form position, ThermalLabel licence, status strip and update check,
        /// recent files, label data, custom functions, editor settings, then the Valtatia licence
        /// last. The splash progress steps 20, 40, 60, 80, 90 and 100 follow that order.
        /// </summary>
        private void frmLabelEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Set the Icon of the Form
                SendMessage(Handle, WM_SETICON, 1, My.Resources.Resources.icon_64.Handle);

                // Populate the Toolbar
                m_tbtFontFamily = (FontListTool)tbmMain.Tools["Font"];
                // The toolbar's font, font-size and barcode tools are kept in typed fields; a cast
                // throws if a tool with that key has a different type, which lands in the catch
                // below.
                m_tbtFontSize = (ComboBoxTool)tbmMain.Tools["Font Size"];
                m_tbtBarcode = (PopupMenuTool)tbmMain.Tools[NAME_BARCODE];

                // Restore form size and position
                RestoreFormPosition();
                ShowSplashScreenProgress(20);

                LoadThermalLabelLicense();
                ShowSplashScreenProgress(40);

                // Load Statur Bar
                LoadStatusStrip();

                // MRU
                m_MruList = new MruList(Application.ProductName, mnuRecentFiles, 10);
                ShowSplashScreenProgress(60);

                // Restore Label Datasource information from the previous instance
                LoadLabelData();
                ShowSplashScreenProgress(80);

                // Process any custom label functions
                var clcCustomFunctions = new LabelCustomFunction(m_lcLabelContainer);
                // Custom functions are loaded against m_lcLabelContainer as it stands after
                // LoadLabelData.
                clcCustomFunctions.LoadCustomFunctions();

                // m_LabelEditor may be unset at this point; the arrow-key steps from the saved
                // settings are applied only when it exists.
                if (m_LabelEditor is not null)
                {
                    m_LabelEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
                    m_LabelEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;
                    m_LabelEditor.Visible = true;
                }

                UpdateFormState();
                // The Valtatia licence is initialised after the editor and the rest of the UI are
                // set up.
                ShowSplashScreenProgress(90);

                // Start of the Valtatia Licensing object as implementation
                InitialiseValtatiaLicense();
                // End of the Valtatia Licensing object as implementation

                ShowSplashScreenProgress(100);
            }
            catch (Exception ex)
            {
                // On error the splash is closed before the message, so the message is not hidden
                // behind it; the finally block then runs the same close again.
                if (m_frmSplashScreen is not null)
                {
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }
                MessageBox.Show("frmLabelEditor_Load Error:" + ex.Message, "Error");
            }

            finally
            {
                // Discard the Splash Screen
                if (m_frmSplashScreen is not null)
                {
                    // The finally block runs after success and after failure, so the splash never
                    // stays open once Load ends.
                    m_frmSplashScreen.Close();
                    m_frmSplashScreen.Dispose();
                }
            }
        }

        /// <summary>
        /// Stores the window state, and the size and location only in the Normal state, so a
        /// maximised or minimised window does not overwrite the stored bounds; a minimised window
        /// is saved as Normal. Any error while saving is swallowed, so the close goes ahead.
        /// </summary>
        private void frmLabelEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    // Save the MainForm state from the previous installation
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Maximized;
                }
                else
                {
                    // Save the MainForm state from the previous installation
                    MyAppSettingsModule.g_AppSettings.FormWindowState = FormWindowState.Normal;
                    if (WindowState == FormWindowState.Normal)
                    {
                        // Save the sizes and locations to the previous state
                        MyAppSettingsModule.g_AppSettings.FormSize = Size;
                        MyAppSettingsModule.g_AppSettings.FormLocation = Location;
                    }
                }

                // Write out all of the settings...
                MyAppSettingsModule.g_AppSettings.SaveSettings();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
            }
        }

        /// <summary>
        /// Asks about saving only when a label is loaded and has unsaved changes. e.Cancel stops
        /// the close when the user cancels, closes the save dialog without a file or picks a file
        /// with another extension; any exception also cancels it.
        /// </summary>
        private void frmLabelEditor_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (m_lcLabelContainer.ThermalLabel is not null && m_blnModified)
                {
                    if (m_lcLabelContainer.ThermalLabel is not null && m_blnModified)
                    {
                        // The reply is cast to DialogResult. Only Yes and Cancel are handled, and
                        // any other reply closes without saving.
                        var enmResult = (DialogResult)Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "Close");

                        // Save Label
                        if (enmResult == DialogResult.Yes)
                        {
                            // A label that was never saved has no path, so a save dialog asks for
                            // one.
                            if (m_lcLabelContainer.LabelFilePath is null)
                            {
                                using (var saveDlg = new SaveFileDialog())
                                {
                                    saveDlg.Title = "Save Label Format";
                                    saveDlg.Filter = Conversions.ToString(m_strSaveFilter);
                                    if (saveDlg.ShowDialog(this) == DialogResult.OK)
                                    {
                                        FileSave(saveDlg.FileName);
                                        if (Operators.CompareString(Path.GetExtension(saveDlg.FileName), EXLABEL_FILE_EXTENSION, false) != 0)
                                        {
                                            e.Cancel = true;
                                            return;
                                        }
                                        m_blnModified = false;
                                    }
                                    else
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // A label that has a path is saved in place; FileSave still checks
                                // its extension.
                                FileSave(m_lcLabelContainer.LabelFilePath);
                                m_blnModified = false;
                            }
                        }
                        else if (enmResult == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    // Reached after saving or after choosing not to save. Setting ThermalLabel to
                    // null makes a later pass through this handler skip the prompt.
                    m_LabelEditor.Close();
                    m_lcLabelContainer.ThermalLabel = null;
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs when a property of the selected item changes in the property editor. It marks the
        /// label modified, copies the changed item into the editor's CurrentSelection, asks the
        /// editor to refresh the selection's properties and then refreshes the form state.
        /// </summary>
        private void m_iCurrentItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mark the modified flag as true/modified
            m_blnModified = true;

            // Update the current selection item properties name and value
            // This is performed when the user update the value of a selected
            // item property in the basic editor (i.e Top,Left, etc...)
            m_iCurrentItem = (Item)sender;
            m_LabelEditor.CurrentSelection.UpdateFrom(m_iCurrentItem);
            m_LabelEditor.UpdateSelectionItemsProperties();
            UpdateFormState();
        }

        /// <summary>
        /// Double-clicking opens the properties dialog for any selection except a text item, which
        /// gets no action here; a null selection does nothing.
        /// </summary>
        private void m_LabelEditor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var currentSelectedItem = m_LabelEditor.CurrentSelection;
            if (currentSelectedItem is not null)
            {
                if (currentSelectedItem is TextItem)
                {
                }
                else
                {
                    cmProperties_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Maps the explorer-bar item key to the matching alignment, spacing or same-size handler,
        /// passing null sender and args; an unknown or null key matches no case and does nothing.
        /// </summary>
        private void uebAlignment_ItemClick(object sender, ItemEventArgs e)
        {
            try
            {
                string Key = e.Item.Key;
                switch (Key ?? "")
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
        /// Brings the window back from the tray icon, always maximised whatever its previous state
        /// was.
        /// </summary>
        private void notifyIconMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Runs on the worker thread. It starts the updater with the justcheck argument, waits up
        /// to 60000 ms and treats exit code 0 as an update being available. If the wait times out,
        /// ExitCode throws because the process is still running; the catch absorbs that and any
        /// start failure, and the flag is left unchanged.
        /// </summary>
        private void bgwSystemCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (var prsUpdater = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/justcheck"))
                {
                    // set a 60 second timeout
                    prsUpdater.WaitForExit(60000);
                    if (prsUpdater.ExitCode == 0)
                        mdlDeclaration.g_blnUpdateAvailale = true;
                    prsUpdater.Close();
                }
            }

            // If any issue arise then just ignore
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs back on the UI thread and shows exactly one of the two status labels, based on the
        /// flag set in DoWork.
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
        /// Starts the updater with the checknow argument and closes only this process handle; the
        /// updater keeps running on its own.
        /// </summary>
        private void tslNewVersionAvailable_Click(object sender, EventArgs e)
        {
            using (var prcGetDatabases = Process.Start(mdlDeclaration.g_strUpdaterModulePath, "/checknow"))
                prcGetDatabases.Close();
        }

        // Licensing
        private void m_lLicensing_LicenseUpdated(object sender, EventArgs e)
        {
            // InvokeRequired means the event arrived on another thread; Invoke then runs the UI
            // update on the UI thread and waits for it to finish.
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateValtatiaLicenseState));
            }
            else
            {
                UpdateValtatiaLicenseState();
            }
        }
    }
}
