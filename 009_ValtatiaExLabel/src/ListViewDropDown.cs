/*
 * Extends ListView with a ComboBox laid over the selected row in DropDownColumn, and writes the
 * chosen entry back into that row's subitem. Selection changes create or remove the combo, and
 * scroll and mouse-wheel messages move it to follow the row; m_cmbDropDown is non-null only while
 * a combo is shown. The combo lists "(none)" followed by DropDownItems, and picking "(none)"
 * clears the subitem. The nested editor lets the designer pick DropDownColumn from the control's
 * own columns. DropDownColumn must be set before a row is selected, since showing and updating the
 * combo both read its Index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public class ListViewDropDown : ListView
    {
        private ComboBox _m_cmbDropDown;

        private ComboBox m_cmbDropDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _m_cmbDropDown;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning this property moves the SelectedIndexChanged handler to the new combo,
                // so a combo writes back only once it is stored here.
                EventHandler value1 = m_cmbDropDown_SelectedIndexChanged;
                ComboBox temp = _m_cmbDropDown;
                if (temp != null)
                    temp.SelectedIndexChanged -= value1;
                _m_cmbDropDown = value;
                temp = _m_cmbDropDown;
                if (temp != null)
                    temp.SelectedIndexChanged += value1;
            }
        }

        private ListView _m_lvListView;

        private List<string> _DropDownItems;

        /// <summary>
        /// Gets the list of items used in the ComboBox for a row.
        /// </summary>
        [Browsable(false)]
        public List<string> DropDownItems
        {
            get
            {
                // The list is created once in the constructor and never replaced, so callers fill
                // it in place; it is read each time a combo is built.
                return _DropDownItems;
            }
        }

        /// <summary>
        /// Gets or sets the column to display the ComboBox.
        /// </summary>
        [Editor(typeof(ListViewDropDownSelectedColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ColumnHeader DropDownColumn { get; set; }

        private ListView m_lvListView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _m_lvListView;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _m_lvListView = value;
            }
        }

        public ListViewDropDown()
        {
            _DropDownItems = new List<string>();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // ShowComboBox does nothing while a combo already exists, so a newly selected row gets
            // its own combo only after a change that left no selection has hidden the old one.
            if (SelectedItems.Count > 0)
            {
                ShowComboBox();
            }
            else
            {
                HideComboBox();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 277 || m.Msg == 276 || m.Msg == 522)          // WM_VSCROLL, WM_HSCROLL, WM_MOUSEWHEEL: keep the drop down on the selected row
            {
                // Runs after the base handling, so the row bounds used for placement already
                // reflect the new scroll position.
                OnSCroll();
            }
        }

        private void OnSCroll()
        {
            if (SelectedItems.Count > 0)
                SetComboBoxPosition(m_cmbDropDown, SelectedItems[0].Bounds);
        }

        private void ShowComboBox()
        {
            ListViewItem lviItem;
            ComboBox cmbCombo;
            if (SelectedItems.Count > 0 && m_cmbDropDown == null)
            {
                lviItem = SelectedItems[0];
                cmbCombo = new ComboBox();
                SetComboBoxPosition(cmbCombo, lviItem.Bounds);
                cmbCombo.Items.Add("(none)");
                foreach (string strItem in DropDownItems)
                    cmbCombo.Items.Add(strItem);
                // A non-empty subitem puts its text in the combo even if that text is not among
                // the items; an empty one selects index 0, the (none) entry.
                if (!string.IsNullOrEmpty(lviItem.SubItems[DropDownColumn.Index].Text))
                {
                    cmbCombo.Text = lviItem.SubItems[DropDownColumn.Index].Text;
                }
                else
                {
                    cmbCombo.SelectedIndex = 0;
                }
                // The combo is stored in m_cmbDropDown only after its initial text or index is
                // set, so that setup does not trigger a write-back to the subitem.
                Controls.Add(cmbCombo);
                m_cmbDropDown = cmbCombo;
            }
        }

        private void HideComboBox()
        {
            // Clearing the property to null after disposing also detaches the SelectedIndexChanged
            // handler from the old combo.
            if (m_cmbDropDown is object)
            {
                m_cmbDropDown.Visible = false;
                Controls.Remove(m_cmbDropDown);
                m_cmbDropDown.Dispose();
                m_cmbDropDown = null;
            }
        }

        private void SetComboBoxPosition(ComboBox cmbCombo, Rectangle rBounds)
        {
            if (cmbCombo is object)
            {    
                // Starts at the row's left edge and, in Columns order, adds each column before
                // DropDownColumn plus one pixel. With widths 100 and 80 ahead of it, x is Left +
                // 182 and the width is the drop-down column's. If DropDownColumn is not in
                // Columns, x runs past every column and the width is the whole control's.
                int x = rBounds.Left;
                int width = Bounds.Width;                
                foreach (ColumnHeader chHeader in Columns)
                {
                    if (chHeader == DropDownColumn)
                    {
                        width = chHeader.Width;
                        break;
                    }
                    x += chHeader.Width + 1;
                }

                cmbCombo.Location = new Point(x, rBounds.Top);
                cmbCombo.Size = new Size(width, rBounds.Height);
            }
        }

        private void m_cmbDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedItems.Count > 0)
            {
                if (m_cmbDropDown.SelectedIndex == 0)                // Index 0 = (none)
                {
                    SelectedItems[0].SubItems[DropDownColumn.Index].Text = string.Empty;
                }
                else
                {
                    SelectedItems[0].SubItems[DropDownColumn.Index].Text = m_cmbDropDown.Text;
                }
            }
        }

        /// <summary>
        /// Design-time editor for DropDownColumn that opens a list of the instance's columns below
        /// the property grid entry and returns the clicked one.
        /// </summary>
        public class ListViewDropDownSelectedColumnEditor : System.Drawing.Design.UITypeEditor
        {
            /// <summary>
            /// Kept in a field because lbList_Click needs it to close the drop-down; EditValue
            /// assigns it before the list is shown.
            /// </summary>
            private System.Windows.Forms.Design.IWindowsFormsEditorService m_wfesService;

            public ListViewDropDownSelectedColumnEditor() : base()
            {
            }

            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {

                // Indicates that this editor can display a list of values.
                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {

                // Uses the IWindowsFormsEditorService to display a list
                m_wfesService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                // A missing editor service, a value that is neither null nor a ColumnHeader, or an
                // instance that is not a ListViewDropDown all return the value unchanged.
                if (m_wfesService != null && (value == null || value is ColumnHeader))
                {
                    // Verify the control is a ListViewDropDown
                    if (context.Instance is ListViewDropDown)
                    {    
                        ListViewDropDown ddlvInstance = (ListViewDropDown)context.Instance;               
                        var chHeader = (ColumnHeader)value;                     // Column Header
                        // Creates the listbox and sets the properties
                        using (var lbList = new ListBox())                      // List Box
                        {
                            foreach (ColumnHeader chColumn in ddlvInstance.Columns)
                                lbList.Items.Add(chColumn);
                            // A click closes the drop-down, which ends the blocking
                            // DropDownControl call below; the handler is removed once that call
                            // returns.
                            lbList.Click += lbList_Click;
                            // Shows the list
                            m_wfesService.DropDownControl(lbList);
                            lbList.Click -= lbList_Click;
                            // Returns the selected value to the property
                            if (lbList.SelectedItem is object)
                                value = lbList.SelectedItem;
                        }
                    }
                }

                // If the list closed with nothing selected, the incoming value is returned, so the
                // property keeps its previous column.
                return value;
            }

            private void lbList_Click(object sender, EventArgs e)
            {
                m_wfesService.CloseDropDown();
            }
        }
    }
}
