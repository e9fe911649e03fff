using System;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Page of the database setup: the SQL statement that reads the label's records.
    /// </summary>
    public class frmDatabaseSQLStatement : Form
    {
        private readonly LabelDatabaseProperty m_LabelDatabaseProperty;
        private TextBox txtSQLStatement;

        public frmDatabaseSQLStatement(LabelDatabaseProperty objLabelDatabaseProperty)
        {
            m_LabelDatabaseProperty = objLabelDatabaseProperty;
            Text = "SQL Statement";
            Controls.Add(new Label { Text = "SQL Statement", Dock = DockStyle.Top, Height = 20 });
            txtSQLStatement = new TextBox { Name = "txtSQLStatement", Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = m_LabelDatabaseProperty.SQLStatement };
            txtSQLStatement.TextChanged += (s, e) => m_LabelDatabaseProperty.SQLStatement = txtSQLStatement.Text;
            Controls.Add(txtSQLStatement);
            txtSQLStatement.BringToFront();
        }
    }
}
