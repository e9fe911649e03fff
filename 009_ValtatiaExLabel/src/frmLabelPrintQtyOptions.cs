/*
 * Lets the user pick where a label's print quantity comes from (print dialog, record selection or
 * a database field) and stores the choice in the supplied LabelContainer's PrintQuantityOptions.
 * On Load, the form reflects the stored source and field name in its controls. OK writes them
 * back. The field list is only usable while the database option is checked.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
namespace Valtatia.ExLabel
{
	public partial class frmLabelPrintQtyOptions : System.Windows.Forms.Form
	{
		public frmLabelPrintQtyOptions(Valtatia.ExLabel.SDK.LabelContainer lcLabelContainer) : base()
		{
			this.Load += new System.EventHandler(frmLabelPrintQtyOptions_Load);
			this.InitializeComponent();
			m_lcLabelContainer = lcLabelContainer;
		}
		
		private void frmLabelPrintQtyOptions_Load(object sender, System.EventArgs e)
		{
			try
			{
				switch (m_lcLabelContainer.PrintQuantityOptions.FromSource)
				{
					case Valtatia.ExLabel.SDK.PrintQuantitySource.PrintDialog:
						this.rdbFromPrintDialog.Checked = true;
						break;
					case Valtatia.ExLabel.SDK.PrintQuantitySource.RecordSelection:
						this.rdbFromRecordSelection.Checked = true;
						break;
					case Valtatia.ExLabel.SDK.PrintQuantitySource.Database:
						this.rdbFromDatabase.Checked = true;
						break;
				}
				
				// The combo gets a data source only when the label database has fields. Otherwise
				// DataSource stays null, and btnOK_Click then leaves FieldName unchanged.
				if (m_lcLabelContainer != null && m_lcLabelContainer.LabelDatabase.Fields.Count > 0)
				{
					this.cboFieldName.DataSource = m_lcLabelContainer.LabelDatabase.Fields;
					this.cboFieldName.Text = m_lcLabelContainer.PrintQuantityOptions.FieldName;
				}
			}
			catch (System.Exception ex)
			{
				ProjectData.SetProjectError(ex);
				System.Exception ex2 = ex;
				// Load errors are reported and the dialog still opens with its designer defaults.
				System.Windows.Forms.MessageBox.Show(ex2.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}
		
		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			if (this.rdbFromPrintDialog.Checked)
			{
				m_lcLabelContainer.PrintQuantityOptions.FromSource = Valtatia.ExLabel.SDK.PrintQuantitySource.PrintDialog;
			}
			else if (this.rdbFromRecordSelection.Checked)
			{
				m_lcLabelContainer.PrintQuantityOptions.FromSource = Valtatia.ExLabel.SDK.PrintQuantitySource.RecordSelection;
			}
			else if (this.rdbFromDatabase.Checked)
			{
				m_lcLabelContainer.PrintQuantityOptions.FromSource = Valtatia.ExLabel.SDK.PrintQuantitySource.Database;
			}
			// The field name is saved whenever the list was filled, even if the chosen source is
			// not Database.
			if ((this.cboFieldName.DataSource) != null)
			{
				m_lcLabelContainer.PrintQuantityOptions.FieldName = System.Convert.ToString(this.cboFieldName.Text + "");
			}
			// Setting DialogResult closes the modal dialog and returns OK to the caller.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
		
		private void rdbFromSource_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// All three radios share this handler, and it fires on both check and uncheck. Reading
			// rdbFromDatabase directly keeps the combo in step either way.
			this.cboFieldName.Enabled = this.rdbFromDatabase.Checked;
		}
		private Valtatia.ExLabel.SDK.LabelContainer m_lcLabelContainer;
	}
}
