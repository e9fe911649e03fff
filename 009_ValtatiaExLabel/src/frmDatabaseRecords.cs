using System;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Page of the database setup: the records that the binding reads now.
    /// </summary>
    public class frmDatabaseRecords : Form
    {
        private readonly LabelDatabaseProperty m_LabelDatabaseProperty;
        private DataGridView dgvRecords;

        public frmDatabaseRecords(LabelDatabaseProperty objLabelDatabaseProperty)
        {
            m_LabelDatabaseProperty = objLabelDatabaseProperty;
            Text = "Records";
            dgvRecords = new DataGridView { Name = "dgvRecords", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            Controls.Add(dgvRecords);
            Load += frmDatabaseRecords_Load;
        }

        private void frmDatabaseRecords_Load(object sender, EventArgs e)
        {
            try
            {
                dgvRecords.DataSource = LabelContainer.GetLabelDataSource(m_LabelDatabaseProperty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }
    }
}
