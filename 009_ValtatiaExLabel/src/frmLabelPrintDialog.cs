/*
 * Lets the user pick a printer, programming language, DPI, copy count and media options for a
 * label container, and then prints it. The constructor only stores the container and the
 * data-selection flag. frmPrint_Load copies the container's saved settings into the controls and
 * fills the printer list. On Print, SavePrintingSetting writes the controls back into the
 * container before anything else runs, so every later step reads the user's choices from it. When
 * data selection is required, rows are fetched from the label database, optionally narrowed
 * through a record selector, processed and bound to the label before the job is sent.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Valtatia.ExLabel.My;
using Valtatia.ExLabel.SDK;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel
{
    partial class frmLabelPrintDialog
    {
        bool m_blnUseWindowsPrint;

        private ProgrammingLanguage m_plPrinterLang;

        /// <summary>
        /// Label container being configured. It is read by the Load handler, written back by
        /// SavePrintingSetting and passed to every print call.
        /// </summary>
        private LabelContainer m_lcLabelContainer;
        /// <summary>
        /// When false, Print sends the container as it is. When true, Print first loads rows from
        /// the label's database.
        /// </summary>
        private bool m_blnRequireSelectData;

        /// <summary>
        /// Copies the control values into the container's printer settings and print options. It
        /// returns false and changes nothing when no printer is selected, and Print continues only
        /// on true. The language and print-method combos hold enum values, which are cast back
        /// through their integer value.
        /// </summary>
        private bool SavePrintingSetting()
        {
            {
                var withBlock = (PrinterObject)cboPrinter.SelectedItem;
                if (withBlock != null)
                {
                    m_lcLabelContainer.PrinterSettings.PrinterName = withBlock.PrinterName;
                    m_lcLabelContainer.PrinterSettings.ProgrammingLanguage = (ProgrammingLanguage)Conversions.ToInteger(cboPrinterLanguage.SelectedItem);
                    m_lcLabelContainer.PrinterSettings.Dpi = Convert.ToDouble(numDPI.Value);
                    m_lcLabelContainer.Copies = Convert.ToInt32(numCopies.Value);
                    m_lcLabelContainer.PrintAsGraphic = chkPrintAsGraphic.Checked;
                    m_lcLabelContainer.OverwritePrinterSettings = chkOveridePrinterSettings.Checked;
                    m_lcLabelContainer.PrintMethod = (MediaType)Conversions.ToInteger(cboPrintMethod.SelectedItem);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Fills the printer combo sorted by name and selects the printer saved in the container,
        /// matched after trimming and upper-casing. For example, a saved "lbl1 " matches an
        /// installed "LBL1". A saved name that is not installed selects the system default instead,
        /// and if no default exists either, nothing is selected.
        /// </summary>
        private void PopulatePrinters()
        {
            PrinterObject defaultPrinter = null;

            var printers = PrinterObject.GetPrinters().OrderBy(x => x.PrinterName).ToList();
            defaultPrinter = printers.Where(x => x.IsDefault).FirstOrDefault();

            var srcPrinter = printers.Where(x => Operators.CompareString(x.PrinterName.Trim().ToUpper(), m_lcLabelContainer.PrinterSettings.PrinterName.Trim().ToUpper(), false) == 0).FirstOrDefault();

            cboPrinter.Items.AddRange(printers.ToArray());

            if (srcPrinter != null)
            {
                defaultPrinter = srcPrinter;
            }
            else
            {
                // The saved printer is not installed, so graphic printing is switched on for
                // whichever printer is chosen instead.
                chkPrintAsGraphic.Checked = true;
            }

            cboPrinter.SelectedItem = defaultPrinter;
        }

        /// <summary>
        /// Load is hooked before InitializeComponent. Controls are filled later in frmPrint_Load,
        /// not here.
        /// </summary>
        public frmLabelPrintDialog(Valtatia.ExLabel.SDK.LabelContainer objLabelContainer, bool blnRequireSelectData)
        {
            Load += frmPrint_Load;

            m_blnUseWindowsPrint = true;
            m_blnRequireSelectData = true;
            InitializeComponent();
            m_lcLabelContainer = objLabelContainer;
            m_blnRequireSelectData = blnRequireSelectData;
        }

        /// <summary>
        /// Copies saved settings into the controls in this order: graphic flag, language, DPI,
        /// print method, copies, printer list, then the override flag. An exception stops the
        /// remaining steps and is shown in a message box.
        /// </summary>
        private void frmPrint_Load(object sender, EventArgs e)
        {
            try
            {
                chkPrintAsGraphic.Checked = m_lcLabelContainer.PrintAsGraphic;
                cboPrinterLanguage.Enabled = !chkPrintAsGraphic.Checked;
                // The data source holds the enum values themselves, so SelectedItem is set and
                // read as a ProgrammingLanguage.
                cboPrinterLanguage.DataSource = Enum.GetValues(typeof(ProgrammingLanguage));
                cboPrinterLanguage.SelectedItem = m_lcLabelContainer.PrinterSettings.ProgrammingLanguage;
                try
                {
                    // A NumericUpDown throws when given a value outside its range, so a stored DPI
                    // it cannot hold falls back to 203.
                    numDPI.Value = Conversions.ToDecimal(m_lcLabelContainer.PrinterSettings.Dpi);
                }
                catch (Exception ex)
                {
                    numDPI.Value = Conversions.ToDecimal(203);
                }

                cboPrintMethod.DataSource = Enum.GetValues(typeof(MediaType));
                cboPrintMethod.SelectedItem = m_lcLabelContainer.PrintMethod;

                // When copies come from a database field, that field's name is shown beside the
                // copy count. Otherwise the text box is hidden.
                if (m_lcLabelContainer.PrintQuantityOptions.FromSource == PrintQuantitySource.Database)
                {
                    txtNumCopies.Text = "Field Name: '" + m_lcLabelContainer.PrintQuantityOptions.FieldName + "'";
                }
                else
                {
                    txtNumCopies.Visible = false;
                }

                numCopies.Value = Conversions.ToDecimal(m_lcLabelContainer.Copies);

                PopulatePrinters();

                chkOveridePrinterSettings.Checked = m_lcLabelContainer.OverwritePrinterSettings;
                // Media settings are editable only while the container overrides the printer's own
                // settings.
                grpMediaSettings.Enabled = m_lcLabelContainer.OverwritePrinterSettings;

                // The PO number box is shown only when the configured customer name equals one
                // specific value, compared trimmed and upper-cased. Print applies the same test
                // before using the box.
                if (Operators.CompareString(MyAppSettingsModule.g_AppSettings.CustomerName.Trim().ToUpper(), "VELTERIA", false) == 0)
                {
                    lblPONumberLabel.Visible = true;
                    txtPONumber.Visible = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Saves the controls, then either prints directly or loads label data first. DialogResult
        /// is set to OK only after a job is sent, so the dialog stays open on an exception, on an
        /// empty result or when record selection is cancelled.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (SavePrintingSetting())
                {
                    if (!m_blnRequireSelectData)
                        ExLabelPrinting.SendPrintJobToPrinter(m_lcLabelContainer);
                    else
                    {
                        var dtbl = new System.Data.DataTable();

                        var lblDBProp = m_lcLabelContainer.LabelDatabase;

                        string strOldSQLStatement;
                        var lstParams = new List<System.Data.SqlClient.SqlParameter>();

                        // The label's own SQL is kept here and restored in the finally below, even
                        // if the query throws, so the temporary PO query is not left on the
                        // database properties.
                        strOldSQLStatement = lblDBProp.SQLStatement;

                        if (Operators.CompareString(MyAppSettingsModule.g_AppSettings.CustomerName.Trim().ToUpper(), "VELTERIA", false) == 0)
                        {
                            string strPO;
                            string strSQLStatement;

                            strPO = txtPONumber.Text.Trim();

                            strSQLStatement = "";

                            // With a PO number, the query becomes the configured custom SQL with
                            // "@PONumber" appended, bound to the trimmed text. For example, custom
                            // SQL ending in "WHERE PO = " becomes "WHERE PO = @PONumber". An empty
                            // box keeps the label's own SQL.
                            if (strPO.Length > 0)
                            {
                                strSQLStatement = MyAppSettingsModule.g_AppSettings.CustomSQLQuery + "@PONumber";
                                lstParams.Add(new System.Data.SqlClient.SqlParameter("@PONumber", strPO));
                            }
                            else
                            {
                                strSQLStatement = lblDBProp.SQLStatement;
                            }

                            lblDBProp.SQLStatement = strSQLStatement;
                        }

                        try
                        {
                            dtbl = LabelContainer.GetLabelDataSource(lblDBProp, lstParams.ToArray());
                        }
                        finally
                        {
                            lblDBProp.SQLStatement = strOldSQLStatement;
                        }

                        // When the label's connection type is None, the fetched table is not used
                        // and the label is sent with the data it already has.
                        if (lblDBProp.ConnectionType != DatabaseConnectionType.None)
                        {
                            // The selector opens when there is more than one row, or at least one
                            // row while copies come from a database field. For example, one row
                            // with fixed copies prints directly, while one row with database
                            // copies opens the selector.
                            if (dtbl.Rows.Count > 1 | (dtbl.Rows.Count > 0 & m_lcLabelContainer.PrintQuantityOptions.FromSource == PrintQuantitySource.Database))
                            {
                                using (var frmSel = new frmRecordSelector(m_lcLabelContainer))
                                {
                                    frmSel.DataSource = dtbl;

                                    // OK replaces the table with the chosen rows. Cancel leaves
                                    // without printing and without setting DialogResult.
                                    if (frmSel.ShowDialog(this) == DialogResult.OK)
                                        dtbl = frmSel.SelectedRecords;
                                    else
                                        return;
                                }
                            }
                            else if (dtbl.Rows.Count == 0)
                            {
                                Interaction.MsgBox("No Records Found!", MsgBoxStyle.Critical, "Error");
                                return;
                            }

                            // A property cannot be passed by ref, so the page-number flag goes
                            // through a local and is written back after ProcessData updates it.
                            bool _ContainPageNumberVariable;
                            _ContainPageNumberVariable = m_lcLabelContainer.ContainPageNumberVariable;
                            m_lcLabelContainer.ProcessData(dtbl, ref _ContainPageNumberVariable);
                            m_lcLabelContainer.ContainPageNumberVariable  = _ContainPageNumberVariable;

                            // An empty table is not bound, so the label keeps its previous data
                            // source.
                            if (dtbl.Rows.Count > 0)
                                m_lcLabelContainer.ThermalLabel.DataSource = dtbl;
                            ExLabelPrinting.SendPrintJobToPrinter(m_lcLabelContainer);
                        }
                        else
                            ExLabelPrinting.SendPrintJobToPrinter(m_lcLabelContainer);
                    }

                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // Errors from saving, querying or sending the job are shown, and the dialog stays
                // open.
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Saves the control values into the container even on Cancel. Nothing is saved when no
        /// printer is selected.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            SavePrintingSetting();
        }

        private void btnDocumentProperties_Click(object sender, EventArgs e)
        {
            try
            {
                {
                    var withBlock = (PrinterObject)cboPrinter.SelectedItem;
                    var ps = new System.Drawing.Printing.PrinterSettings();

                    ps.PrinterName = withBlock.PrinterName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Checking graphic printing disables the language combo, the DPI box and the auto-detect
        /// button; unchecking enables them again.
        /// </summary>
        private void chkPrintAsGraphic_CheckedChanged(object sender, EventArgs e)
        {
            cboPrinterLanguage.Enabled = !chkPrintAsGraphic.Checked;
            numDPI.Enabled = !chkPrintAsGraphic.Checked;
            btnAutoDetectPrinterLanguage.Enabled = !chkPrintAsGraphic.Checked;
        }

        private void chkOveridePrinterSettings_CheckedChanged(object sender, EventArgs e)
        {
            grpMediaSettings.Enabled = chkOveridePrinterSettings.Checked;
        }

        /// <summary>
        /// Reads DPI and driver name from the selected printer, then picks a language from
        /// substrings of the upper-cased driver name. Three markers map to one language. Three
        /// others map to a second language, unless the name also contains "EPL", which selects that
        /// language instead. When nothing matches, the user is asked to choose manually.
        /// </summary>
        private void btnAutoDetectDPI_Click(object sender, EventArgs e)
        {
            try
            {
                ProgrammingLanguage? _PrinterCmdlType = null;
                var withBlock = (PrinterObject)cboPrinter.SelectedItem;
                var prntInfo = ExLabelPrinting.GetPrinterInfo(withBlock.PrinterName);

                // DPI is applied before language detection, so it is kept even when no language
                // matches.
                numDPI.Value = Convert.ToDecimal(prntInfo.PrinterDPI);

                string strDriver;
                strDriver = prntInfo.PrinterDriverName.ToUpper();

                if (strDriver.Contains("INTERMEC") | strDriver.Contains("HONEYWELL") | strDriver.Contains("DATAMAX"))
                    _PrinterCmdlType = ProgrammingLanguage.Fingerprint;
                else if (strDriver.Contains("ZEBRA") | strDriver.Contains("ZDESIGNER") | strDriver.Contains("ZPL"))
                {
                    if (strDriver.Contains("EPL"))
                        _PrinterCmdlType = ProgrammingLanguage.EPL;
                    else
                    {
                        _PrinterCmdlType = ProgrammingLanguage.ZPL;
                    }
                }

                if (_PrinterCmdlType.HasValue)
                    cboPrinterLanguage.SelectedItem = _PrinterCmdlType.Value;
                else
                {
                    MessageBox.Show("Unable to detect printer programing language. Please manually select it.", "Information");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including no printer selected, resets DPI to 203 without showing a
                // message.
                numDPI.Value = Conversions.ToDecimal(203);
            }
        }

        /// <summary>
        /// Opens the quantity options dialog on the same container. Only on OK are the field-name
        /// text box and the copy count refreshed from the container.
        /// </summary>
        private void btnNumOfCopiesProp_Click(object sender, EventArgs e)
        {
            using (var frmOption = new frmLabelPrintQtyOptions(m_lcLabelContainer))
            {
                if (frmOption.ShowDialog() == DialogResult.OK)
                {
                    // The quantity source may have switched either way, so the text box is shown
                    // or hidden again here rather than left as it was on load.
                    if (m_lcLabelContainer.PrintQuantityOptions.FromSource == PrintQuantitySource.Database)
                    {
                        txtNumCopies.Visible = true;
                        txtNumCopies.Text = "Field Name: '" + m_lcLabelContainer.PrintQuantityOptions.FieldName + "'";
                    }
                    else
                    {
                        txtNumCopies.Visible = false;
                    }

                    numCopies.Value = Conversions.ToDecimal(m_lcLabelContainer.Copies);
                }
            }
        }

        /// <summary>
        /// Shows the driver, port and ready status of the selected printer. It then replaces the
        /// DPI box with the printer's reported DPI, so a DPI loaded from the container does not
        /// survive a printer change.
        /// </summary>
        private void cboPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            var withBlock = (PrinterObject)cboPrinter.SelectedItem;

            var printInfo = ExLabelPrinting.GetPrinterInfo(withBlock.PrinterName);

            lblPrinterDriver.Text = printInfo.PrinterDriverName;
            lblPrinterPort.Text = printInfo.PrinterPort;
            if (printInfo.PrinterReady)
                lblPrinterStatus.Text = "Ready";
            else
            {
                lblPrinterStatus.Text = "Not Ready";
            }

            numDPI.Value = Conversions.ToDecimal(printInfo.PrinterDPI);
        }
    }
}
