/*
 * Shows and edits the database connection settings of a label container's LabelDatabase. The
 * constructor records every control's designer position. LoadData then shows everything, puts each
 * control back at that position, and hides or moves up the rows that do not apply to the current
 * connection type. The Browse, Configure Connection and Database Setup buttons and leaving the
 * path box all write into the same LabelDatabase object. After the two dialogs return OK, LoadData
 * runs again so the layout matches the new settings.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
    public partial class frmDatabaseConnectionProperty : Form
    {

        /// <summary>
        /// Positions as laid out by the designer. LoadData restores them before it applies any
        /// offset, so calling it again does not push controls further up each time.
        /// </summary>
        private System.Drawing.Point m_locationConnectionTypeLabel;
        private System.Drawing.Point m_locationConnectionType;
        private System.Drawing.Point m_locationServerLabel;
        private System.Drawing.Point m_locationServer;
        private System.Drawing.Point m_locationDatabaseLabel;
        private System.Drawing.Point m_locationDatabase;
        private System.Drawing.Point m_locationFilePathLabel;
        private System.Drawing.Point m_locationFilePath;
        private System.Drawing.Point m_locationFirstRowIsHeader;
        private System.Drawing.Point m_locationBrowse;
        private System.Drawing.Point m_locationConfigureConnection;
        private System.Drawing.Point m_locationDatabaseSetup;


        /// <summary>
        /// Source of all displayed values and target of every edit. Only txtFilePath_Leave checks
        /// it for null; the other handlers assume it and its LabelDatabase are set.
        /// </summary>
        private LabelContainer m_LabelContainer;
        /// <summary>
        /// Set to true only while the form reloads after the connection type dialog returns OK; the
        /// finally block there sets it back to false.
        /// </summary>
        private bool m_blnConnectionTypeChanged;

        /// <summary>
        /// Load is subscribed before InitializeComponent, which is harmless because Load fires only
        /// when the form is shown. The positions have to be read after InitializeComponent, because
        /// that is where the controls are created.
        /// </summary>
        public frmDatabaseConnectionProperty(LabelContainer objLabelContainer)
        {
            Load += frmDatabaseConnectionProperty_Load;
            m_blnConnectionTypeChanged = false;

            //Call InitializeComponent
            InitializeComponent();

            //Set Connection
            m_LabelContainer = objLabelContainer;

            //Set locations
            m_locationConnectionTypeLabel = lblConnectionTypeLabel.Location;
            m_locationConnectionType = lblConnectionType.Location;
            m_locationServerLabel = lblServerLabel.Location;
            m_locationServer = lblServer.Location;
            m_locationDatabaseLabel = lblDatabaseLabel.Location;
            m_locationDatabase = lblDatabase.Location;
            m_locationFilePathLabel = lblFilePathLabel.Location;
            m_locationFilePath = txtFilePath.Location;
            m_locationBrowse = btnBrowse.Location;
            m_locationFirstRowIsHeader = chkFirstRowIsHeader.Location;
            m_locationConfigureConnection = btnConfigureConnection.Location;
            m_locationDatabaseSetup = btnDatabaseSetup.Location;

            m_blnConnectionTypeChanged = false;
        }

        /// <summary>
        /// Rebuilds the layout from scratch on every call: first show everything at its original
        /// spot, then hide rows per connection type and move the rows below them up. The designer
        /// rows sit at Y 13, 43, 73 and 103, which is 30 pixels apart. Each hidden row therefore
        /// moves later controls up 30 pixels.
        /// </summary>
        private void LoadData()
        {
            //Show All
            lblConnectionTypeLabel.Visible = true;
            lblConnectionType.Visible = true;
            lblServerLabel.Visible = true;
            lblServer.Visible = true;
            lblDatabaseLabel.Visible = true;
            lblDatabase.Visible = true;
            lblFilePathLabel.Visible = true;
            txtFilePath.Visible = true;
            chkFirstRowIsHeader.Visible = true;
            btnBrowse.Visible = true;
            btnDatabaseSetup.Visible = true;

            //Restore Location
            lblConnectionTypeLabel.Location = m_locationConnectionTypeLabel;
            lblConnectionType.Location = m_locationConnectionType;
            lblServerLabel.Location = m_locationServerLabel;
            lblServer.Location = m_locationServer;
            lblDatabaseLabel.Location = m_locationDatabaseLabel;
            lblDatabase.Location = m_locationDatabase;
            lblFilePathLabel.Location = m_locationFilePathLabel;
            txtFilePath.Location = m_locationFilePath;
            btnBrowse.Location = m_locationBrowse;
            chkFirstRowIsHeader.Location = m_locationFirstRowIsHeader;
            btnConfigureConnection.Location = m_locationConfigureConnection;
            btnDatabaseSetup.Location = m_locationDatabaseSetup;

            // Height of one row; each case multiplies it by the number of rows it hides.
            int Y = 30;

            // A connection type not listed below leaves every control visible at its designer
            // position.
            switch (m_LabelContainer.LabelDatabase.ConnectionType)
            {
                case DatabaseConnectionType.None:
                    lblConnectionTypeLabel.Visible = false;
                    lblConnectionType.Visible = false;
                    lblServerLabel.Visible = false;
                    lblServer.Visible = false;
                    lblDatabaseLabel.Visible = false;
                    lblDatabase.Visible = false;
                    lblFilePathLabel.Visible = false;
                    txtFilePath.Visible = false;
                    chkFirstRowIsHeader.Visible = false;
                    btnBrowse.Visible = false;
                    btnDatabaseSetup.Visible = false;
                    // Four rows are hidden, so the shift is 120 and Configure Connection moves
                    // from Y 159 to 39, right under the top of the form.
                    Y *= 4;
                    btnConfigureConnection.Location = new System.Drawing.Point(btnConfigureConnection.Location.X, btnConfigureConnection.Location.Y - Y);
                    break;

                case DatabaseConnectionType.TextFile:
                    lblConnectionType.Text = "Text File";
                    lblServerLabel.Visible = false;
                    lblServer.Visible = false;
                    lblDatabaseLabel.Visible = false;
                    lblDatabase.Visible = false;
                    btnDatabaseSetup.Visible = false;
                    // The Server and Database rows are hidden, so the shift is 60. File Path moves
                    // from Y 103 to 43, the checkbox from 126 to 66 and Configure Connection from
                    // 159 to 99.
                    Y *= 2;
                    // Assigning Text raises TextChanged, whose handler is empty, so this does not
                    // write back to the model.
                    txtFilePath.Text = m_LabelContainer.LabelDatabase.TextFilePath;
                    lblFilePathLabel.Location = new System.Drawing.Point(lblFilePathLabel.Location.X, lblFilePathLabel.Location.Y - Y);
                    txtFilePath.Location = new System.Drawing.Point(txtFilePath.Location.X, txtFilePath.Location.Y - Y);
                    btnBrowse.Location = new System.Drawing.Point(btnBrowse.Location.X, btnBrowse.Location.Y - Y);
                    chkFirstRowIsHeader.Location = new System.Drawing.Point(chkFirstRowIsHeader.Location.X, chkFirstRowIsHeader.Location.Y - Y);
                    chkFirstRowIsHeader.Checked = m_LabelContainer.LabelDatabase.FirstRowIsHeader;
                    btnConfigureConnection.Location = new System.Drawing.Point(btnConfigureConnection.Location.X, btnConfigureConnection.Location.Y - Y);
                    break;

                // Same layout as the text file case. The Excel path is also kept in TextFilePath.
                case DatabaseConnectionType.ExcelSheet:
                    lblConnectionType.Text = "Excel File";
                    lblServerLabel.Visible = false;
                    lblServer.Visible = false;
                    lblDatabaseLabel.Visible = false;
                    lblDatabase.Visible = false;
                    btnDatabaseSetup.Visible = false;
                    Y *= 2;
                    lblFilePathLabel.Location = new System.Drawing.Point(lblFilePathLabel.Location.X, lblFilePathLabel.Location.Y - Y);
                    txtFilePath.Text = m_LabelContainer.LabelDatabase.TextFilePath;
                    txtFilePath.Location = new System.Drawing.Point(txtFilePath.Location.X, txtFilePath.Location.Y - Y);
                    chkFirstRowIsHeader.Location = new System.Drawing.Point(chkFirstRowIsHeader.Location.X, chkFirstRowIsHeader.Location.Y - Y);
                    chkFirstRowIsHeader.Checked = m_LabelContainer.LabelDatabase.FirstRowIsHeader;
                    btnBrowse.Location = new System.Drawing.Point(btnBrowse.Location.X, btnBrowse.Location.Y - Y);
                    btnConfigureConnection.Location = new System.Drawing.Point(btnConfigureConnection.Location.X, btnConfigureConnection.Location.Y - Y);
                    break;

                // Only the file path row is hidden, so both buttons move up one row, from Y 159 to
                // 129. Server and database names come straight from the model.
                case DatabaseConnectionType.MsSqlServer:
                    lblConnectionType.Text = "Microsoft SQL Server";
                    lblServer.Text = m_LabelContainer.LabelDatabase.SQLServer;
                    lblDatabase.Text = m_LabelContainer.LabelDatabase.SQLDatabase;
                    lblFilePathLabel.Visible = false;
                    txtFilePath.Visible = false;
                    btnBrowse.Visible = false;
                    chkFirstRowIsHeader.Visible = false;
                    btnConfigureConnection.Location = new System.Drawing.Point(btnConfigureConnection.Location.X, btnConfigureConnection.Location.Y - Y);
                    btnDatabaseSetup.Location = new System.Drawing.Point(btnDatabaseSetup.Location.X, btnDatabaseSetup.Location.Y - Y);
                    break;
            }
        }


        /// <summary>
        /// Errors from LoadData are shown in a message box instead of stopping the form from
        /// loading.
        /// </summary>
        private void frmDatabaseConnectionProperty_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// Uses a new dialog each time, not OpenFileDialog1. Its filter depends on the connection
        /// type, and any other type gets no filter.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strFileName;
                using (var dlg = new OpenFileDialog())
                {
                    switch (m_LabelContainer.LabelDatabase.ConnectionType)
                    {
                        case DatabaseConnectionType.TextFile:
                            dlg.Filter = "Text File (Comma Delimited)|*.txt;*.csv";
                            break;
                        case DatabaseConnectionType.ExcelSheet:
                            dlg.Filter = "Excel Workbook|*.xls;*.xlsx";
                            break;
                    }

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        strFileName = dlg.FileName;
                        // The model is updated before the text box, so the new path is stored even
                        // if nothing else happens. Cancelling returns without changing either.
                        m_LabelContainer.LabelDatabase.TextFilePath = strFileName;
                        txtFilePath.Text = strFileName;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported with their exception type name and message.
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Microsoft.VisualBasic.MsgBoxStyle.Critical, "Error");
            }
        }

        private void txtFilePath_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the connection type dialog on the same LabelDatabase, which can change its
        /// connection type. On OK the form reloads its own layout and then asks the hosting form to
        /// rebuild its left menu.
        /// </summary>
        private void btnConfigureConnection_Click(object sender, System.EventArgs e)
        {
            using (var connectionType = new frmDatabaseConnectionType(m_LabelContainer.LabelDatabase))
            {
                if (connectionType.ShowDialog() == DialogResult.OK)
                {
                    m_blnConnectionTypeChanged = true;
                    LoadData();

                    try
                    {
                        // If ParentForm is not a frmDatabaseSetup the cast throws, and if it is
                        // null the call throws. Either exception is caught and ignored, so this
                        // form still reloads.
                        var ssForm = (frmDatabaseSetup)ParentForm;
                        ssForm.LoadLeftMenu();
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        m_blnConnectionTypeChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// Edits the SQL Server settings; LoadData afterwards refreshes the server and database
        /// labels shown above.
        /// </summary>
        private void btnDatabaseSetup_Click(object sender, System.EventArgs e)
        {
            using (var sqlDbSetupFrm = new frmDatabaseSQLDBSetup(m_LabelContainer.LabelDatabase))
            {
                if (sqlDbSetupFrm.ShowDialog() == DialogResult.OK)
                    LoadData();
            }
        }

        /// <summary>
        /// Commits whatever was typed, including an empty string, as the file path when focus
        /// leaves the box. Unlike the Browse button, the text is not checked against a file dialog.
        /// </summary>
        private void txtFilePath_Leave(object sender, EventArgs e)
        {
            if (m_LabelContainer != null && m_LabelContainer.LabelDatabase != null)
            {
                var strFileName = txtFilePath.Text;
                m_LabelContainer.LabelDatabase.TextFilePath = strFileName;
            }
        }
    }
}
