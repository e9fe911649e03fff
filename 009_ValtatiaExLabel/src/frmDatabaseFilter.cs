/*
 * Fills the filter dialog from the label container passed to the constructor when the form loads.
 * The condition and operator lists come from enums, field names from the label database, and only
 * the first DatabaseFilter entry preselects values; any exception stops filling and leaves the
 * controls as they are.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Valtatia.ExLabel
{
	public partial class frmDatabaseFilter
	{
		private void frmDatabaseFilter_Load(object sender, System.EventArgs e)
		{
			try
			{
				chkEnable.Checked = m_lcLabelContainer.DatabaseFilterEnable;
				// Enum values are bound directly, so each item's text is the member name; setting
				// Text later picks the item whose name matches ToString().
				cboCondition.DataSource = Enum.GetValues(typeof(SDK.DatabaseFilterCondition));
				
				if (m_lcLabelContainer != null && m_lcLabelContainer.LabelDatabase.Fields.Count > 0)
				{
					cboFieldName.DataSource = m_lcLabelContainer.LabelDatabase.Fields;
					// Only entry 0 of DatabaseFilter is shown, and only when it is not null.
					if (m_lcLabelContainer.DatabaseFilter[0] != null)
						cboFieldName.Text = m_lcLabelContainer.DatabaseFilter[0].FitlterFieldName;
				}
				cboOperator.DataSource = Enum.GetValues(typeof(SDK.DatabaseFilterOperator));
				if(m_lcLabelContainer.DatabaseFilter[0] != null)
				{
					cboCondition.Text = m_lcLabelContainer.DatabaseFilter[0].FilterCondition.ToString();
					cboOperator.Text = m_lcLabelContainer.DatabaseFilter[0].FilterOperator.ToString();
				}
			}
			catch(Exception ex)
			{
				
			}
		}


	}
}
