using System;
using System.Linq;
using System.Management;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{

    public partial class frmLabelEditorSingle
    {
        /// <summary>
        /// Refreshes every command's enabled or visible state from three inputs: whether a label is
        /// loaded, whether it is modified, and what is selected. It returns without changes until
        /// both the container and the editor exist.
        /// </summary>
        private void UpdateFormState()
        {
            if (m_lcLabelContainer == null | m_LabelEditor == null)
                return;
            mnuLabelSetup.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Label Setup"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuEdit.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            ToolToolStripMenuItem.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Save"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_blnModified) ? true : false;
            mnuSave.Enabled = (m_lcLabelContainer.ThermalLabel != null && m_blnModified) ? true : false;
            mnuSaveAs.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuClose.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Database Setup"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuDatabaseSetup.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Print Preview"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuPrintPreview.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Print"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuPrint.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;

            // Past the guard the container is never null, so Help is always enabled here.
            mnuHelp.Enabled = (m_lcLabelContainer != null) ? true : false;
            mnuArrange.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuCenterInLabel.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuSpacing.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuLockSelectedItems.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuUnlockSelectedItems.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuGroupSelectedItems.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            mnuUngroupSelectedItem.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            cmLock.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            cmUnlock.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            cmGroup.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            cmUngroup.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            // Align and Make Same Size are reset to disabled, and cmSetPicture to hidden, on every
            // call. Only the branches below turn them back on, which keeps stale state from a
            // previous selection from surviving.
            mnuAlign.Enabled = false;
            mnuMakeSameSize.Enabled = false;
            cmSetPicture.Visible = false;

            tbmMain.Tools["Pointer"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Rectangle"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Ellipse"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Line"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools[NAME_TEXT].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools[NAME_PICTURE].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools[NAME_BARCODE].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools[NAME_RFID].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Zoom In"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Zoom Out"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Zoom 100"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Bring To Front"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Send To Back"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Group"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Ungroup"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;
            tbmMain.Tools["Expression"].SharedProps.Enabled = (m_lcLabelContainer.ThermalLabel != null) ? true : false;

            // Font tools need both a label and a selection
            bool blnHasSelection = m_lcLabelContainer.ThermalLabel != null & m_LabelEditor.CurrentSelection != null;
            tbmMain.Tools["Font"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Font Size"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Bold"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Italic"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Underline"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text BW"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Align Left"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Align Center"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Align Right"].SharedProps.Enabled = blnHasSelection;
            tbmMain.Tools["Text Align Justify"].SharedProps.Enabled = blnHasSelection;

            // m_iCurrentItem is checked before CurrentSelection, so a single text, barcode or
            // image item wins over the multiple-selection branch.
            if (m_iCurrentItem is TextItem | m_iCurrentItem is BarcodeItem)
            {
                GetItemFontDetail();

                cmSep1.Visible = true;
                cmFont.Visible = true;
            }
            else if (m_iCurrentItem is ImageItem)
            {
                cmSep1.Visible = true;
                cmFont.Visible = false;
                cmSetPicture.Visible = true;
            }
            else if (m_LabelEditor.CurrentSelection is MultipleSelectionItem)
            {
                GetItemFontDetail();

                cmSep1.Visible = false;
                cmFont.Visible = false;
                mnuAlign.Enabled = true;
                mnuMakeSameSize.Enabled = true;
            }
            else
            {
                // Reached with no text, barcode or image item and no multiple selection. This
                // branch overrides the enables set above for arrange, centre, spacing and
                // lock/unlock.
                mnuArrange.Enabled = false;
                mnuCenterInLabel.Enabled = false;
                mnuSpacing.Enabled = false;
                mnuLockSelectedItems.Enabled = false;
                mnuUnlockSelectedItems.Enabled = false;
                cmSep1.Visible = false;
                cmFont.Visible = false;
            }

            // Needs at least one group in uebAlignment. Key comparison is case-sensitive, so a
            // renamed key falls into the other branch.
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator m = uebAlignment.Groups[0].Items.GetEnumerator();
            while (m.MoveNext())
            {
                Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem o = m.Current;
                // The two centre alignments need only a selection, because one item can be
                // centred. Every other alignment follows mnuAlign, which only a multiple selection
                // enables.
                if (string.Compare(o.Key, "Align Centers Horizontally", false) != 0 & string.Compare(o.Key, "Align Centers Vertically", false) != 0)
                    if (mnuAlign.Enabled)
                        o.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                    else
                    {
                        o.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                    }
                else
                {
                    if (m_LabelEditor.CurrentSelection != null)
                        o.Settings.Enabled = Infragistics.Win.DefaultableBoolean.True;
                    else
                    {
                        o.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
                    }
                }
            }

            // Title format: with ProductName "App" and a path ending in \shelf.ext, a modified
            // label shows "App - [shelf.ext]*". A label with no path shows "[untitled]".
            if (m_lcLabelContainer.ThermalLabel != null)
                if (m_lcLabelContainer.LabelFilePath != null)
                    if (m_blnModified)
                        Text = System.Windows.Forms.Application.ProductName + " - [" + System.IO.Path.GetFileName(m_lcLabelContainer.LabelFilePath) + "]*";
                    else
                        Text = System.Windows.Forms.Application.ProductName + " - [" + System.IO.Path.GetFileName(m_lcLabelContainer.LabelFilePath) + "]";
                else if (m_blnModified)
                    Text = System.Windows.Forms.Application.ProductName + " - [untitled]*";
                else
                {
                    Text = System.Windows.Forms.Application.ProductName + " - [untitled]";
                }
            else
            {
                Text = System.Windows.Forms.Application.ProductName;
            }
        }

        /// <summary>
        /// Sets the editor tool and, for drawing tools, a template item in the label's unit.
        /// Pointer and any unmatched tool leave the template null, so only ActiveTool changes.
        /// Every tool except Pointer reads m_lcLabelContainer.ThermalLabel, so a label must be
        /// loaded.
        /// </summary>
        private void SetActiveTool(Neodynamic.Windows.ThermalLabelEditor.EditorTool etTool, BarcodeSymbology bsSymbology = BarcodeSymbology.Code128)
        {
            Item iNewItem = null;
            switch (etTool)
            {
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Pointer:
                    {
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Rectangle:
                    {
                        iNewItem = new RectangleShapeItem();
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Ellipse:
                    {
                        iNewItem = new EllipseShapeItem();
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Line:
                    {
                        iNewItem = new LineShapeItem();
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Text:
                    {
                        iNewItem = new TextItem();
                        TextItem newTextItem = (TextItem)iNewItem;
                        // The default sizes are in the label's unit.
                        newTextItem.UnitType = m_lcLabelContainer.ThermalLabel.UnitType;
                        newTextItem.Font.Name = "Arial";
                        newTextItem.Font.Size = 10;
                        newTextItem.Text = "Sample Text";
                        newTextItem.Width = 80;
                        newTextItem.Height = 20;
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Image:
                    {
                        iNewItem = new ImageItem();
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.Barcode:
                    {
                        iNewItem = new BarcodeItem();
                        BarcodeItem newBarcodeItem = (BarcodeItem)iNewItem;
                        // The sample code is generated after the symbology is set, so it matches
                        // that symbology. Width and height are not set here.
                        newBarcodeItem.Symbology = bsSymbology;
                        newBarcodeItem.AddChecksum = false;
                        newBarcodeItem.Code = BarcodeItemUtils.GenerateSampleCode(bsSymbology);
                        newBarcodeItem.Font.Name = "Arial";
                        newBarcodeItem.Font.Size = 7d;
                        newBarcodeItem.BarcodeAlignment = BarcodeAlignment.MiddleCenter;
                        newBarcodeItem.Sizing = BarcodeSizing.Fill;
                        // This clears only the local variable; iNewItem still holds the configured
                        // barcode.
                        newBarcodeItem = null;
                        break;
                    }
                case Neodynamic.Windows.ThermalLabelEditor.EditorTool.RFIDTag:
                    {
                        iNewItem = new RFIDTagItem();
                        break;
                    }
            }

            m_LabelEditor.ActiveTool = etTool;

            // I need to convert the new item to the unit of this Label
            if (iNewItem != null)
            {
                iNewItem.ConvertToUnit(m_lcLabelContainer.ThermalLabel.UnitType);
                m_LabelEditor.ActiveToolItem = iNewItem;
            }
        }

        /// <summary>
        /// Only an OK result replaces the container. The previous label is dropped without a save
        /// prompt.
        /// </summary>
        private void FileNew()
        {
            using (frmLabelSetup frmSetup = new frmLabelSetup())
            {
                if (frmSetup.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    tslMessage.Text = "";
                    m_lcLabelContainer = frmSetup.LabelContainer;
                    m_lcLabelContainer.ThermalLabel = m_lcLabelContainer.ThermalLabel;
                    m_LabelEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    // Pending window messages are processed before the zoom is applied to the
                    // freshly loaded label.
                    System.Windows.Forms.Application.DoEvents();
                    m_LabelEditor.Zoom = 0;
                }
            }
        }

        private void FileOpen(string strOpenFileName)
        {
            // The prompt appears only when a label is loaded and modified. Choosing save on an
            // untitled label and then cancelling the file dialog aborts the open.
            if (m_lcLabelContainer.ThermalLabel is object & m_blnModified)
            {
                MsgBoxResult iRet = Interaction.MsgBox("Do you want to save the current label format?", MsgBoxStyle.OkCancel | MsgBoxStyle.AbortRetryIgnore | MsgBoxStyle.Question, "Open Label");
                if (iRet == MsgBoxResult.Yes)
                {
                    if (m_lcLabelContainer.LabelFilePath == null)
                    {
                        using (var sfdSaveFileDialog = new System.Windows.Forms.SaveFileDialog())
                        {
                            sfdSaveFileDialog.Title = "Save Label Format";
                            sfdSaveFileDialog.Filter = Conversions.ToString(m_strSaveFilter);
                            if (sfdSaveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                FileSave(sfdSaveFileDialog.FileName);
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
                else if (iRet == MsgBoxResult.Cancel)
                    return;
            }

            // The container, label and path are captured because LoadLabel nulls ThermalLabel on
            // the current container before loading. Clearing the path keeps LoadLabel's same-file
            // check from comparing against the file currently open.
            var lcPrevious = m_lcLabelContainer;
            var tlPrevious = m_lcLabelContainer.ThermalLabel;
            string strPreviousPath = m_lcLabelContainer.LabelFilePath;
            m_lcLabelContainer.LabelFilePath = "";
            bool blnNeedReloadLabel = true;

            bool blnLoaded;
            try
            {
                blnLoaded = LoadLabel(strOpenFileName, ref blnNeedReloadLabel);
            }
            catch
            {
                // All three values are restored before rethrowing, so a failed open leaves the
                // previous label as it was.
                m_lcLabelContainer = lcPrevious;
                lcPrevious.ThermalLabel = tlPrevious;
                lcPrevious.LabelFilePath = strPreviousPath;
                throw;
            }

            if (blnLoaded == true)
            {
                if (m_LabelEditor is object)
                {
                    m_LabelEditor.Zoom = 100;
                    m_LabelEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    m_MruList.Add(strOpenFileName);
                }
            }
            // The modified flag is cleared even when the load succeeded without reloading the
            // editor.
            m_blnModified = false;
            UpdateFormState();
        }

        /// <summary>
        /// Saves only to a path whose extension equals EXLABEL_FILE_EXTENSION, compared
        /// case-sensitively. Any other path shows a message and writes nothing. The modified flag
        /// is left to callers.
        /// </summary>
        private void FileSave(string strLabelFile)
        {
            string extension = System.IO.Path.GetExtension(strLabelFile);
            if (string.Compare(extension, EXLABEL_FILE_EXTENSION, false) == 0)
            {
                // save first in the xml format and then put the xml content within Thermal Label Xml format along side with all the expressions
                var xmlEditor = GetThermalLabelXmlData(tleEditor);
                // Expressions are copied from the current label before CreateThermalLabel replaces
                // it; reading them afterwards would lose them.
                var tlExpressions = m_lcLabelContainer.ThermalLabel.Expressions.ToList();

                // Updating the Thermal Label based on the XML from editor
                m_lcLabelContainer.ThermalLabel = m_LabelEditor.CreateThermalLabel();

                // put back the expressions. Without this the labels with expressions are not saved properly
                var thermalLabel = m_lcLabelContainer.ThermalLabel;
                SetLabelExpressions(ref thermalLabel, GetLabelExpressions(tlExpressions));
                m_lcLabelContainer.ThermalLabel = thermalLabel;

                // Prepare the XML for the Thermal Label
                var xmlDoc = new System.Xml.XmlDocument();
                string xml = m_lcLabelContainer.ThermalLabel.GetXmlTemplate(false);
                // The UTF-8 preamble decodes to the single character U+FEFF, so BOM.Length is 1.
                // LoadXml parses the string as given, so a leading U+FEFF is removed first.
                string BOM = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
                if (xml.StartsWith(BOM, StringComparison.Ordinal))
                    xml = xml.Remove(0, BOM.Length);
                xmlDoc.LoadXml(xml);
                m_lcLabelContainer.SaveLabel(strLabelFile, xmlDoc);
                tslMessage.Text = strLabelFile;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, "Invalid File Path");
            }
        }

        /// <summary>
        /// Never returns false. A same-file request returns true with blnNeedReloadLabel cleared, a
        /// load returns true, and every failure throws.
        /// </summary>
        private bool LoadLabel(string strLabelFile, ref bool blnNeedReloadLabel)
        {
            string extension = System.IO.Path.GetExtension(strLabelFile);
            try
            {
                if (System.IO.File.Exists(strLabelFile) && string.Compare(extension, EXLABEL_FILE_EXTENSION, false) == 0)
                {
                    if (m_lcLabelContainer.LabelFilePath is object)
                    {
                        string strSourceFilePath = GeneralMethods.NormalizePath(m_lcLabelContainer.LabelFilePath ?? "");
                        string strCurrentFilePath = GeneralMethods.NormalizePath(strLabelFile);
                        if (string.Compare(strSourceFilePath, strCurrentFilePath, false) == 0)
                        {
                            blnNeedReloadLabel = false;
                            return true;
                        }
                    }

                    m_lcLabelContainer.ThermalLabel = null;

                    m_lcLabelContainer = Valtatia.ExLabel.SDK.LabelContainer.LoadLabel(strLabelFile);
                    m_lcLabelContainer.LabelFilePath = strLabelFile;

                    if (m_lcLabelContainer is object && m_lcLabelContainer.ThermalLabel is object)
                    {
                        // The page size is recorded in inches, converted from the label's own
                        // unit.
                        m_lcLabelContainer.PageSizeWidthInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Width, UnitType.Inch, 10);
                        m_lcLabelContainer.PageSizeHeightInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(m_lcLabelContainer.ThermalLabel.UnitType, m_lcLabelContainer.ThermalLabel.Height, UnitType.Inch, 10);
                    }

                    m_MruList.Add(strLabelFile);
                    tslMessage.Text = strLabelFile;
                }
                else
                {
                    // A missing file or wrong extension also passes through the catch below,
                    // giving "Error in loading File Path '<path>'. Invalid ExLabel File Path."
                    throw new Exception("Invalid ExLabel File Path.");
                }
            }
            catch (Exception ex)
            {
                // Only the original message is carried over; the original exception object is not
                // attached.
                throw new Exception("Error in loading File Path '" + strLabelFile + "'. " + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Command-line values override the container's settings only when non-empty. Errors are
        /// shown to the user and never rethrown.
        /// </summary>
        private void ProcessLabelCommandLine()
        {
            try
            {
                string databaseFilePath = m_lcLabelContainer.LabelDatabase.TextFilePath;
                if (CommandLineParams.DataSourceTextFile.Length > 0)
                {
                    databaseFilePath = CommandLineParams.DataSourceTextFile;
                    m_lcLabelContainer.LabelDatabase.ConnectionType = Valtatia.ExLabel.SDK.DatabaseConnectionType.TextFile;
                    m_lcLabelContainer.LabelDatabase.TextFilePath = databaseFilePath;
                }

                if (CommandLineParams.PrinterName.Length > 0)
                {
                    var printerSettings = m_lcLabelContainer.PrinterSettings;
                    printerSettings.PrinterName = CommandLineParams.PrinterName;
                }

                // A copy count of 0 becomes 1, and the change is written back into
                // CommandLineParams as well.
                if (CommandLineParams.Copies == 0)
                    CommandLineParams.Copies = 1;
                m_lcLabelContainer.Copies = CommandLineParams.Copies;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Every symbology gets 80 by 50. Only the sample code differs: 12 digits for UPCA, 10 for
        /// all others.
        /// </summary>
        private void SetBarcodeDimensions(ref BarcodeItem biBarcodeItem)
        {
            switch (biBarcodeItem.Symbology)
            {
                case BarcodeSymbology.EAN13:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80;
                        biBarcodeItem.Height = 50;
                        break;
                    }
                case BarcodeSymbology.UPCA:
                    {
                        biBarcodeItem.Code = "123456789101";
                        biBarcodeItem.Width = 80;
                        biBarcodeItem.Height = 50;
                        break;
                    }
                case BarcodeSymbology.Code128:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80;
                        biBarcodeItem.Height = 50;
                        break;
                    }

                default:
                    {
                        biBarcodeItem.Code = "1234567890";
                        biBarcodeItem.Width = 80;
                        biBarcodeItem.Height = 50;
                        break;
                    }
            }
        }

        public void LoadStatusStrip()
        {
            // Show the product version and start the background system check
            tslProductVersion.Text = "Version: " + System.Windows.Forms.Application.ProductVersion;
            // RunWorkerAsync throws while the worker is already running, so a second call during a
            // check is skipped.
            if (!bgwSystemCheck.IsBusy)
                bgwSystemCheck.RunWorkerAsync();
        }

        /// <summary>
        /// Reads SerialNumber from each Win32_BIOS object, so the last one returned wins. The
        /// result is an empty string when the query returns no objects.
        /// </summary>
        public string pstrSystemSerialNumber()
        {
            // create a query to get a string for serial number
            var Win32_bios = new SelectQuery("Win32_bios");
            var systemInfo = new ManagementObjectSearcher(Win32_bios);
            ManagementObject queryObj;
            string strFingerPrint = "";
            foreach (ManagementObject queryObj_loopVariable in systemInfo.Get())
            {
                queryObj = queryObj_loopVariable;
                strFingerPrint = queryObj["SerialNumber"].ToString();
            }

            return strFingerPrint;
        }

        private void InitialiseValtatiaLicense()
        {
            try
            {
                // Registry key path under SOFTWARE built from the company and product names, with
                // a trailing backslash.
                string strRegGenApp = @"SOFTWARE\" + System.Windows.Forms.Application.CompanyName + @"\" + System.Windows.Forms.Application.ProductName + @"\";
                string strAppId = GeneralMethods.GetAppID(strRegGenApp) ?? "";
                bool blnNew = false;

                // Update AppID if doesn't exist, or invalid

                {
                    // For the first time create a new AppID
                    if (strAppId.Trim().Length == 0)
                    {
                        // Uppercase GUID with dashes removed gives 32 hex characters. blnNew marks
                        // a first run and exempts it from the evaluation expiry below.
                        strAppId = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                        // If AppID is still blank then the Program is being run with User Access
                        if (string.Compare(strAppId, "", false) == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Please run the application with Administrator Privileges the first time to initilise the app!");
                            System.Windows.Forms.Application.Exit();
                        }

                        GeneralMethods.SetAppID(strRegGenApp, strAppId);
                        blnNew = true;
                    }
                    else if (string.Compare(strAppId.Trim(), "-1", false) == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Please run the application with Administrator Privileges the first time to initilise the app!");
                        System.Windows.Forms.Application.Exit();
                    }
                }

                // An id without dashes, which includes every freshly generated one, gets the
                // processor and motherboard ids appended. This ties it to the machine.
                if (!strAppId.Contains("-"))
                    strAppId = strAppId + GeneralMethods.ProcessorID + GeneralMethods.MotherBoardID;
                m_lLicensing = new Valtatia.Licensing.Licensing();


                // Let's load a custom license file
                m_lLicensing.Initialize(mdlDeclaration.g_strLicenceFile, Guid.Parse("00000000-0000-0000-0000-000000000000"), Valtatia.ExLabel.My.MyProject.Computer.Name, "My extra info", strAppId, "-----BEGIN RSA PUBLIC KEY-----\r\nLICENSE_PUBLIC_KEY_PLACEHOLDER\r\n-----END RSA PUBLIC KEY-----");


                // an evaluation license on an existing installation is expired
                if (m_lLicensing.LicenseState == Valtatia.Licensing.LicenseStatus.evaluation && !blnNew)
                {
                    m_lLicensing.ExpireLicense();
                }

                // Only an activation code mismatch or an expired result forces expiry. Evaluation,
                // valid and unlisted results leave the license as it is.
                switch (m_lLicensing.CheckLicense())
                {
                    case Valtatia.Licensing.ResultStatus.license_evaluation:
                        {
                            break;
                        }
                    case Valtatia.Licensing.ResultStatus.activation_code_mismatch:
                        {
                            m_lLicensing.ExpireLicense();
                            break;
                        }
                    case Valtatia.Licensing.ResultStatus.license_valid:
                        {
                            break;
                        }
                    case Valtatia.Licensing.ResultStatus.license_expired:
                        {
                            m_lLicensing.ExpireLicense();
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // The license display is refreshed here only when initialisation throws.
                UpdateValtatiaLicenseState();
            }
        }

        /// <summary>
        /// Disables every top-level menu and the toolbar, then re-enables Help. Help must come last
        /// so it stays available on an expired license.
        /// </summary>
        private void DoLicenseExpired(bool blnExpired)
        {
            foreach (System.Windows.Forms.ToolStripMenuItem tsmItem in msMenu.Items)
                tsmItem.Enabled = !blnExpired;
            tbmMain.Enabled = !blnExpired;
            mnuHelp.Enabled = true;
        }

        private void UpdateValtatiaLicenseState()
        {
            try
            {
                bool blnExpired = false;
                string strLicenseState = "";
                // A missing or unloaded license is treated as expired and shown as "Invalid
                // License!". The message goes to the splash screen if one exists, otherwise to a
                // message box.
                if (m_lLicensing is object && m_lLicensing.LicenseLoaded)
                {
                    strLicenseState = mdlMain.GetLicenseState(m_lLicensing);

                    if (m_lLicensing.LicenseState == Valtatia.Licensing.LicenseStatus.expired)
                    {
                        blnExpired = true;
                        if (m_frmSplashScreen is object)
                            m_frmSplashScreen.ShowMessage("Your license has expired!", "Error");
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(this, "Your license has expired!", "Error");
                        }
                        tslLicenseState.LinkColor = System.Drawing.Color.Red;
                        tslLicenseState.IsLink = true;
                    }
                    else
                    {
                        tslLicenseState.IsLink = false;
                    }
                }
                else
                {
                    strLicenseState = "Invalid License!";
                    blnExpired = true;
                    if (m_frmSplashScreen is object)
                        m_frmSplashScreen.ShowMessage(strLicenseState, "Error");
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, strLicenseState, "Error");
                    }
                    tslLicenseState.LinkColor = System.Drawing.Color.Red;
                    tslLicenseState.IsLink = true;
                }

                // Any exception above is swallowed, leaving the label text and menu state
                // unchanged.
                tslLicenseState.Text = $"{strLicenseState}";
                DoLicenseExpired(blnExpired);
            }
            catch (Exception)
            {
            }
        }

        private void frmLabelEditor_Shown(object sender, EventArgs e)
        {
            // State is restored before the status strip starts the background check, so the check
            // begins only once the form is visible.
            RestoreFormState();
            LoadStatusStrip();
        }
    }
}
