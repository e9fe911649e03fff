/*
 * Copies one grid's contents into another as a parameter list. The source's non-new rows are
 * cloned with their cell values, and the target's columns are replaced by clones of the source
 * columns plus a trailing "Parameter Value" text column. A checkbox column bound to
 * "ParameterChecked" is then placed first, ahead of the cloned columns.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public class DataGridHelper
    {
        public DataGridHelper()
        {
        }

        public static void AddParams(ref DataGridView sourceGrid, ref DataGridView targetGrid)
        {
            var paramsCheckboxColumn = new DataGridViewCheckBoxColumn() { DataPropertyName = "ParameterChecked" };

            var rowList = new List<DataGridViewRow>();
            DataGridViewRow row;
            DataGridViewRow rowClone;

            // Rows are captured before the target's columns are cleared, and the placeholder new
            // row is skipped so it is not copied.
            foreach (var obj in sourceGrid.Rows)
            {
                row = (DataGridViewRow)obj;
                if (!row.IsNewRow)
                {
                    rowClone = (DataGridViewRow)row.Clone();
                    // Each value is written into the clone by column index, so the clone carries
                    // the source row's data.
                    foreach (DataGridViewCell cell in row.Cells)
                        rowClone.Cells[cell.ColumnIndex].Value = cell.Value;
                    rowList.Add(rowClone);
                }
            }

            targetGrid.Columns.Clear();
            foreach (var obj in sourceGrid.Columns)
            {
                var col = (DataGridViewColumn)obj;
                targetGrid.Columns.Add((DataGridViewColumn)col.Clone());
            }
            var paramValuesColumn = new DataGridViewTextBoxColumn();
            paramValuesColumn.DataPropertyName = "Parameter Value";
            paramValuesColumn.HeaderText = "Parameter Value";
            targetGrid.Columns.Add(paramValuesColumn);

            // Rows go in only after the column set is rebuilt, so their cells line up with the
            // cloned columns; the checkbox column then goes in front of them.
            targetGrid.Rows.AddRange(rowList.ToArray());
            // Inserting at index 0 shifts every cloned column and the value column one position to
            // the right.
            targetGrid.Columns.Insert(0, paramsCheckboxColumn);
        }
    }
}
