/*
 * Edits the SQL Server settings of the LabelDatabaseProperty passed to the constructor. On load,
 * the object's server, database, authentication mode, credentials and timeout fill the controls.
 * OK writes the trimmed values back and sets DialogResult.OK, while Cancel sets
 * DialogResult.Cancel without writing anything. The test button builds a connection string from
 * the current field values and tries to open a SqlConnection, leaving the stored object untouched.
 * The user name, password and timeout boxes are enabled only while SQL Server authentication is
 * selected.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
	public partial class frmDatabaseSQLDBSetup : Form
	{
		public frmDatabaseSQLDBSetup(LabelDatabaseProperty objLabelDatabaseProperty)
		{
			// Load is hooked here, so the handler reads m_LabelDatabaseProperty only when the form
			// is shown, after the constructor has stored it.
			Load += frmDatabaseSQLDBSetup_Load;
			InitializeComponent();
			m_LabelDatabaseProperty = objLabelDatabaseProperty;
		}

		LabelDatabaseProperty m_LabelDatabaseProperty;

		/// <summary>
		/// This runs after loading and whenever the Windows option toggles. Both radio buttons
		/// share one container, so checking either one changes the other, and a single handler
		/// covers both.
		/// </summary>
		private void SetControlStatus()
		{
			bool bEn = rdbUseSQLAuth.Checked;
			txtUserName.Enabled = bEn;
			txtPassword.Enabled = bEn;
			txtConnectionTimeout.Enabled = bEn;
		}

		private void frmDatabaseSQLDBSetup_Load(object sender, EventArgs e)
		{
			try
			{
				txtServerName.Text = m_LabelDatabaseProperty.SQLServer;
				txtDatabase.Text = m_LabelDatabaseProperty.SQLDatabase;
				if (m_LabelDatabaseProperty.SQLUseWindowAuth)
					rdbUseWindowsAuth.Checked = true;
				else
					rdbUseSQLAuth.Checked = true;
				txtUserName.Text = m_LabelDatabaseProperty.SQLUserName;
				txtPassword.Text = m_LabelDatabaseProperty.SQLUserPass;
				txtConnectionTimeout.Text = Conversions.ToString(m_LabelDatabaseProperty.SQLConnectionTimeOut);
				SetControlStatus();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var exp = ex;
				MessageBox.Show(this, exp.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Only emptiness is checked here. A non-numeric value throws at ToInteger below,
				// the message is shown and the dialog stays open.
				string sConnectionTimeOut = txtConnectionTimeout.Text.Trim();
				if (sConnectionTimeOut.Length == 0)
				{
					MessageBox.Show(this, "Please enter Connection Timeout!");
					txtConnectionTimeout.Focus();
					return;
				}

				// These fields are assigned before the timeout conversion, so a bad timeout leaves
				// them already updated.
				m_LabelDatabaseProperty.SQLServer = txtServerName.Text.Trim();
				m_LabelDatabaseProperty.SQLDatabase = txtDatabase.Text.Trim();
				m_LabelDatabaseProperty.SQLUseWindowAuth = rdbUseWindowsAuth.Checked;
				m_LabelDatabaseProperty.SQLUserName = txtUserName.Text.Trim();
				m_LabelDatabaseProperty.SQLUserPass = txtPassword.Text.Trim();
				m_LabelDatabaseProperty.SQLConnectionTimeOut = Conversions.ToInteger(sConnectionTimeOut);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var exp = ex;
				MessageBox.Show(this, exp.Message);
				ProjectData.ClearProjectError();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btnTestDBConnection_Click(object sender, EventArgs e)
		{
			try
			{
				string sConnectionTimeOut = txtConnectionTimeout.Text.Trim();
				if (sConnectionTimeOut.Length == 0)
				{
					MessageBox.Show(this, "Please enter Connection Timeout!");
					txtConnectionTimeout.Focus();
					return;
				}

				string sDBServer = txtServerName.Text.Trim();
				string sDatabase = txtDatabase.Text.Trim();
				string sUserName = txtUserName.Text.Trim();
				string sPassword = txtPassword.Text.Trim();
				string sTimeOut = sConnectionTimeOut;
				// The timeout is passed unparsed, as a string, to the connection string builder.
				object sConnectionString = GeneralMethods.BuildConnectionString(rdbUseWindowsAuth.Checked, sDBServer, sDatabase, sTimeOut, sUserName, sPassword);
				using (var objdbConn = new System.Data.SqlClient.SqlConnection(Conversions.ToString(sConnectionString)))
				{
					objdbConn.Open();
					MessageBox.Show(this, "Database Connection Successful!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
					objdbConn.Close();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var exp = ex;
				// Every failure shows this same message, and the exception text is not displayed.
				MessageBox.Show(this, "Database Connection Failure!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProjectData.ClearProjectError();
			}
		}

		private void rdbUseWindowsAuth_CheckedChanged(object sender, EventArgs e)
		{
			SetControlStatus();
		}
	}
}
