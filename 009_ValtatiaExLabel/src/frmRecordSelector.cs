/*
 * Shows the rows of a DataTable in a grid so the user can tick records, then returns the ticked
 * rows in SelectedRecords. The caller sets DataSource before the form loads. Load collects the
 * database fields that the label's items use, may add an editable quantity column, and binds the
 * table, which raises InitializeLayout to hide unused columns and add the checkbox column. Ticked
 * rows are tracked as 1-based list positions in m_lstSelectedRecords, kept current by CellChange
 * and, after a header checkbox change, by GetSelectedRecords. Ok copies those rows into
 * SelectedRecords, and filtering and sorting act on the grid's first band.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
using Infragistics.Win.UltraWinGrid;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel
{
	public partial class frmRecordSelector : System.Windows.Forms.Form
	{

		#region Private declarations

		/// <summary>
		/// Key of the unbound checkbox column added in gvData_InitializeLayout; its cell text
		/// "True" or "False" decides which rows count as selected.
		/// </summary>
		private const string SELECTED_COLUMN_NAME = "colSelect";

		/// <summary>
		/// Key of the string column the Find box filters on; empty until InitializeLayout picks the
		/// first string column, and changed by clicking a string column's header.
		/// </summary>
		private string m_strFilterColumnName;

		private LabelContainer m_lcLabelContainer;
		/// <summary>
		/// Field names the label's items read from the database, filled in Load without duplicates;
		/// every other bound column except quantity is hidden.
		/// </summary>
		private List<string> m_lstDataFieldsInUsed;

		/// <summary>
		/// 1-based positions (ListIndex + 1) of ticked rows, stored as strings such as "1" and "4";
		/// Ok subtracts one to index DataSource.Rows.
		/// </summary>
		private List<string> m_lstSelectedRecords;

		/// <summary>
		/// Set after a checkbox or quantity cell edit and reset once queued messages run, so the
		/// header-checkbox handler skips its full rescan for that edit.
		/// </summary>
		private bool m_blnCellChanged;

		#endregion

		#region Constructors

		public frmRecordSelector(LabelContainer lcLabelContainer) : base()
		{
			// Fields are set before InitializeComponent and the label container after it; all of
			// them are first read when Load binds the grid.
			Load += frmRecordSelector_Load;

			this.m_strFilterColumnName = "";
			this.m_lstDataFieldsInUsed = new List<string>();

			this.m_lstSelectedRecords = new List<string>();
			this.m_blnCellChanged = false;

			InitializeComponent();

			this.m_lcLabelContainer = lcLabelContainer;
		}

		#endregion

		#region Properties

		private DataTable _DataSource;
		/// <summary>
		/// Must be assigned before the form loads; Load adds the quantity column to this same table
		/// object and then binds it.
		/// </summary>
		public DataTable DataSource
		{
			get
			{
				return _DataSource;
			}
			set
			{
				_DataSource = value;
			}
		}

		private DataTable _SelectedRecords;
		/// <summary>
		/// Created in Load as an empty schema copy of DataSource, then filled by btnOk_Click.
		/// </summary>
		public DataTable SelectedRecords
		{
			get
			{
				return _SelectedRecords;
			}
			set
			{
				_SelectedRecords = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clears every column filter on the first band, then adds one Contains condition on the
		/// chosen column, so only one filter is active at a time; any error is shown in a message
		/// box.
		/// </summary>
		private void FilterData()
		{
			try
			{
				string strFilterValue;
				strFilterValue = this.txtFilter.Text.Trim();

				var band = this.gvData.DisplayLayout.Bands[0];
				band.ColumnFilters.ClearAllFilters();
				band.ColumnFilters[this.m_strFilterColumnName].FilterConditions.Add(Infragistics.Win.UltraWinGrid.FilterComparisionOperator.Contains, strFilterValue);
			}
			catch (Exception exp)
			{
				ProjectData.SetProjectError(exp);
				Exception e = exp;

				MessageBox.Show(this, e.Message, "Error");

				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Rebuilds the selection from scratch from visible rows whose checkbox text is "TRUE", so
		/// rows hidden by the filter drop out. Example: ticked visible rows at ListIndex 0 and 3
		/// give "1,4" and a total of 2.
		/// </summary>
		private void GetSelectedRecords()
		{
			try
			{
				var lstSelectedRows = ((IEnumerable<UltraGridRow>)this.gvData.Rows).Where(c => !c.HiddenResolved && (string.Compare(c.Cells[SELECTED_COLUMN_NAME].Text.ToUpper(), "TRUE") == 0)).ToList();
				
				this.m_lstSelectedRecords = new List<string>();
				foreach (var row in lstSelectedRows)
					this.m_lstSelectedRecords.Add((row.ListIndex + 1).ToString());

				this.txtSelectedRecords.Text = Strings.Join(this.m_lstSelectedRecords.ToArray(), ",") ?? "";
				this.lblTotalSelected.Text = lstSelectedRows.Count.ToString();
			}
			catch (Exception exp)
			{
				ProjectData.SetProjectError(exp);
				var ex = exp;

				Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Constants.vbCritical, "Error");

				ProjectData.ClearProjectError();
			}
		}

		#endregion

		#region Events Handlers

		private void frmRecordSelector_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				this.gvData.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;

				//Include fields from label items
				foreach (Item liItem in this.m_lcLabelContainer.ThermalLabel.Items)
				{
					// Only DatabaseField sources count, and the Contains check keeps each field
					// name once.
					var itemDs = LabelContainer.GetLabelItemDataSource(liItem.Tag);
					foreach (var ds in itemDs.DataSources)
					{
						if (ds.Type == DataSourceType.DatabaseField)
						{
							if (!this.m_lstDataFieldsInUsed.Contains(ds.DataValue))
								this.m_lstDataFieldsInUsed.Add(ds.DataValue);
						}
					}
				}

				//If the quantity comes from field
				if (this.m_lcLabelContainer.PrintQuantityOptions.FromSource == PrintQuantitySource.Database)
				{
					//Add the number of copies column
					var colQty = new DataColumn("1111NumOfCopies1111", System.Type.GetType("System.Int32"));
					// The default value fills every existing row with the container's copy count,
					// and SetOrdinal(0) makes this the table's first column.
					colQty.DefaultValue = this.m_lcLabelContainer.Copies;
					this.DataSource.Columns.Add(colQty);
					
					colQty.SetOrdinal(0);
				}

				// Binding raises InitializeLayout, which needs m_lstDataFieldsInUsed filled above.
				this.gvData.DataSource = this.DataSource;

				// Cloned after the quantity column is added, so imported rows keep their
				// quantities.
				this.SelectedRecords = this.DataSource.Clone();

				// Removes the row-selector icons for active and edited rows, leaving the row
				// numbers.
				this.gvData.DisplayLayout.RowSelectorImages.DataChangedImage = null;
				this.gvData.DisplayLayout.RowSelectorImages.ActiveAndDataChangedImage = null;
				this.gvData.DisplayLayout.RowSelectorImages.ActiveRowImage = null;
			}
			catch (Exception exp)
			{
				ProjectData.SetProjectError(exp);
				var ex = exp;

				Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Constants.vbCritical, "Error");

				ProjectData.ClearProjectError();
			}
		}

		private void btnOk_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				var lstSelectedRows = ((IEnumerable<UltraGridRow>)this.gvData.Rows).Where(c => Conversions.ToBoolean(Operators.AndObject(!c.HiddenResolved, Operators.CompareObjectEqual(c.Cells[SELECTED_COLUMN_NAME].Value, true, false)))).ToList();

				// Each stored position minus one indexes DataSource.Rows, so "4" imports Rows[3];
				// this relies on the grid's ListIndex matching the table's row order.
				foreach (var s in this.m_lstSelectedRecords)
					this.SelectedRecords.ImportRow(this.DataSource.Rows[Conversions.ToInteger(s) - 1]);

				// With no imported rows the dialog stays open and shows a message.
				if (this.SelectedRecords != null && this.SelectedRecords.Rows.Count > 0)
					DialogResult = System.Windows.Forms.DialogResult.OK;
				else
				{
					Interaction.MsgBox("Please select at least one record!", MsgBoxStyle.Information | MsgBoxStyle.OkOnly, "Information");
				}
			}
			catch (Exception exp)
			{
				ProjectData.SetProjectError(exp);
				var ex = exp;

				Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, Constants.vbCritical, "Error");

				ProjectData.ClearProjectError();
			}
		}

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void gvData_InitializeLayout(System.Object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			UltraGridLayout layout = e.Layout;
			UltraGridBand band = layout.Bands[0];

			var colEnum = band.Columns.GetEnumerator();
			while (colEnum.MoveNext())
			{
				var col = colEnum.Current;

				// Every bound column starts read-only; only the checkbox and quantity columns are
				// made editable below.
				col.CellActivation = Activation.Disabled;

				// The first string-typed column becomes the default filter column, and lblFind
				// shows its key.
				if (this.m_strFilterColumnName.Trim().Length == 0)
				{
					//Set default filter column
					if (col.DataType == typeof(string))
					{
						this.m_strFilterColumnName = col.Key;
						this.lblFind.Text = "<" + this.m_strFilterColumnName + ">";
					}
				}

				//Hide columns that are not in used
				if (!(this.m_lstDataFieldsInUsed.Contains(col.Key, StringComparer.OrdinalIgnoreCase)) && string.Compare(col.Key, "1111NumOfCopies1111") != 0 )
					col.Hidden = true;
			}


			//Add Checkbox column
			if (!band.Columns.Exists(SELECTED_COLUMN_NAME))
			{
				// The Exists check keeps a single checkbox column if the layout is initialised
				// again.
				var colSelected = band.Columns.Add(SELECTED_COLUMN_NAME);
				colSelected.DataType = typeof(Boolean);
				colSelected.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;

				colSelected.Header.Caption = "";
				// The always-visible header checkbox changes the whole column at once; that change
				// is handled in gvData_AfterHeaderCheckStateChanged.
				colSelected.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
				colSelected.Header.VisiblePosition = 0;

				colSelected.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
				colSelected.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
				colSelected.CellActivation = Activation.AllowEdit;
				colSelected.MinWidth = 60;
				colSelected.MaxWidth = 80;
			}

			//Configure Number of Copies column
			if (this.m_lcLabelContainer.PrintQuantityOptions.FromSource == PrintQuantitySource.Database)
			{
				var colQty = band.Columns["1111NumOfCopies1111"];
				colQty.Header.Caption = "Quantity";
				// IntegerNonNegative with no prompt character keeps the quantity a whole number of
				// zero or more, shown without placeholder characters.
				colQty.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.IntegerNonNegative;
				colQty.PromptChar = '\0';
				colQty.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.OnCellActivate;
				colQty.MinWidth = 80;
				colQty.MaxWidth = 100;
				colQty.CellActivation = Activation.AllowEdit;

				//Make the clickable cell to be the first one
				band.Columns[2].CellActivation = Activation.AllowEdit;

			}


		}

		private void gvData_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Finds the header under the last element the mouse entered, walking up from a child
			// element when the click landed inside the header.
			Infragistics.Win.UIElement objUIElement = this.gvData.DisplayLayout.UIElement.LastElementEntered;
			Infragistics.Win.UltraWinGrid.HeaderUIElement objPressedHeader = objUIElement as Infragistics.Win.UltraWinGrid.HeaderUIElement;

			if (objPressedHeader is null)
				objPressedHeader = objUIElement.GetAncestor(typeof(Infragistics.Win.UltraWinGrid.HeaderUIElement)) as Infragistics.Win.UltraWinGrid.HeaderUIElement;

			if (objPressedHeader is null)
				return;

			var column = objPressedHeader.Header.Column;
			// The quantity and checkbox columns never become the filter column, and neither do
			// non-string columns below.
			if (column is null || string.Compare(column.Key, "1111NumOfCopies1111") == 0 || string.Compare(column.Key, SELECTED_COLUMN_NAME) == 0)
				return;

			if (column.DataType == typeof(string))
			{
				this.m_strFilterColumnName = column.Key;
				// Here the label shows the header caption, while InitializeLayout shows the column
				// key.
				this.lblFind.Text = "<" + column.Header.Caption + ">";
			}
		}

		private void gvData_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{

			// Editing a row's quantity ticks that row automatically.
			if (string.Compare(e.Cell.Column.Key, "1111NumOfCopies1111") == 0)
				e.Cell.Row.Cells[SELECTED_COLUMN_NAME].Value = true;

			if (string.Compare(e.Cell.Column.Key, SELECTED_COLUMN_NAME) == 0 || string.Compare(e.Cell.Column.Key, "1111NumOfCopies1111") == 0)
			{
				this.m_blnCellChanged = true;
				// BeginInvoke queues the reset to run after the current event chain, so a
				// header-checkbox event raised by this same edit still sees true.
				this.BeginInvoke(new Action(() => this.m_blnCellChanged = false));

				string sRecordPosition = (e.Cell.Row.ListIndex + 1).ToString();

				// A stored position is removed only when the cell text is "FALSE", so quantity
				// edits keep it; a position not yet stored is added on any change, so editing the
				// quantity of an unticked row selects it.
				if (this.m_lstSelectedRecords.Contains(sRecordPosition))
				{
					if (string.Compare(e.Cell.Text.ToUpper(), "FALSE") == 0)
						this.m_lstSelectedRecords.Remove(sRecordPosition);
				}
				else
					this.m_lstSelectedRecords.Add(sRecordPosition);

				this.txtSelectedRecords.Text = Strings.Join(this.m_lstSelectedRecords.ToArray(), ",") ?? "";
				this.lblTotalSelected.Text = this.m_lstSelectedRecords.Count.ToString();

			}
		}

		private void txtFilter_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 13 is the Enter key, which runs the same filter as the Search button.
			if (e.KeyChar == (char)13)
				FilterData();
		}

		private void btnSearch_Click(System.Object sender, System.EventArgs e)
		{
			FilterData();
		}

		private void gvData_AfterHeaderCheckStateChanged(System.Object sender, Infragistics.Win.UltraWinGrid.AfterHeaderCheckStateChangedEventArgs e)
		{
			//If m_blnCellChanged then GetSelectedRecords will be done when gvData_CellChange event occurs
			//m_blnCellChanged is set to True also when UltraGridRow cell change due to a chance in number of copies related to the record.
			//Infragistics.Win.UltraWinGrid.UltraGrid.AfterHeaderCheckStateChanged will also occur when UltraGridColumn HeaderCheckBoxAlignment checkbox
			//get clicked, so we have to make sure that only when all cells got changed, exectute GetSelectedRecords

			if (!this.m_blnCellChanged)
				GetSelectedRecords();

			// Cleared so the next header change does a full rescan.
			this.m_blnCellChanged = false;
		}

		private void gvData_AfterEnterEditMode(System.Object sender, System.EventArgs e)
		{
			var activeCell = this.gvData.ActiveCell;

			if (!(activeCell is null))
			{
				if (string.Compare(activeCell.Column.Key, "1111NumOfCopies1111", false) == 0)
				{
					var editorControl = activeCell.EditorResolved;
					if (editorControl.SupportsSelectableText == false)
						return;

					// Puts the caret just before the value's digits: with 5 characters of text and
					// a value of 12, SelectionStart is 3.
					editorControl.SelectionStart = editorControl.TextLength - editorControl.Value.ToString().Length;
				}
			}
		}

		private void gvData_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			var activeCell = this.gvData.ActiveCell;

			// Arrow handling applies only while a cell is being edited with an editor that
			// supports selectable text.
			if (activeCell is null || activeCell.IsInEditMode == false)
				return;

			var editorControl = activeCell.EditorResolved;
			if (editorControl.SupportsSelectableText == false)
				return;

			switch (e.KeyCode)
			{
				// Suppressing the key stops the grid's own handling; the code then moves one cell
				// up and re-enters edit mode, placing the caret with the editor fetched before the
				// move.
				case Keys.Up:
					//= Up arrow
					e.Handled = true;
					e.SuppressKeyPress = true;
					this.gvData.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.AboveCell);
					this.gvData.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);

					editorControl.SelectionStart = editorControl.TextLength - editorControl.Value.ToString().Length;
					break;

				case Keys.Down:
					//= Down arrow
					e.Handled = true;
					e.SuppressKeyPress = true;
					this.gvData.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.BelowCell);
					this.gvData.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);

					editorControl.SelectionStart = editorControl.TextLength - editorControl.Value.ToString().Length;
					break;

			}
		}

		private void chkAllowSorting_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (this.chkAllowSorting.Checked)
			{
				// Column selection is off while sorting is allowed and back to the grid default
				// otherwise; Load also starts it off.
				this.gvData.DisplayLayout.Override.SelectTypeCol = SelectType.None;
			}
			else
			{
				this.gvData.DisplayLayout.Override.SelectTypeCol = SelectType.Default;
			}
		}

		private void gvData_BeforeSortChange(System.Object sender, Infragistics.Win.UltraWinGrid.BeforeSortChangeEventArgs e)
		{
			// Every sort change, including the multi-column sort from header clicks, is cancelled
			// unless Allow Sorting is checked.
			e.Cancel = !this.chkAllowSorting.Checked;
		}
		#endregion

	}
}
