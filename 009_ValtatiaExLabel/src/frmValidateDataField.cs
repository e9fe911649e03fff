/*
 * Dialog that lists label items and lets the user pick each item's data field from a drop-down.
 * The caller must set DataFields and LabelItems before showing it, because Load reads both. Any
 * exception during loading, including a null list, is shown in an error box instead of being
 * thrown. OK writes the chosen fields back onto the items; Cancel changes nothing.
 */
using System;
using Neodynamic.SDK.Printing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmValidateDataField
    {
        public frmValidateDataField()
        {
            Load += frmValidateDataField_Load;
            InitializeComponent();
        }

        public System.Collections.Generic.List<string> DataFields
        {
            get
            {
                return _DataFields;
            }

            set
            {
                _DataFields = value;
            }
        }

        public System.Collections.Generic.List<Neodynamic.SDK.Printing.Item> LabelItems
        {
            get
            {
                return _LabelItems;
            }

            set
            {
                _LabelItems = value;
            }
        }

        private void frmValidateDataField_Load(object sender, EventArgs e)
        {
            try
            {
                // The drop-down choices are exactly the DataFields entries.
                lvddItems.DropDownItems.AddRange(DataFields);
                foreach (var item in LabelItems)
                {
                    // The first column reads like "TextItem (Title)", or just the type name when
                    // the item has no name.
                    string strItem = item.GetType().Name;
                    if (!string.IsNullOrEmpty(item.Name))
                        strItem = strItem + " (" + item.Name + ")";


                    string strValue;

                    if (item is TextItem)
                        strValue = ((TextItem)item).Text;
                    else
                        strValue = "(None)";

                    // Header order is ColumnHeader1, ColumnHeader3, ColumnHeader2, so the data
                    // field lands in the third column, which is the drop-down column.
                    var lvItem = new ListViewItem(new[] { strItem, strValue, item.DataField });

                    // A blank data field stays white. A non-blank one that is not in DataFields
                    // turns red, marking a binding with no matching field.
                    if ((!DataFields.Contains(item.DataField)) & !string.IsNullOrWhiteSpace(item.DataField))
                        lvItem.BackColor = System.Drawing.Color.Red;
                    else
                        lvItem.BackColor = System.Drawing.Color.White;

                    // The Tag keeps the source item so OK can write the edited value back to it.
                    lvItem.Tag = item;
                    lvddItems.Items.Add(lvItem);
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.GetType().Name + ": " + ex.Message, MsgBoxStyle.Critical, "Error");
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Every row's third column replaces its item's DataField, including rows the user
            // never changed.
            foreach (ListViewItem lvItem in lvddItems.Items)
                ((Item)lvItem.Tag).DataField = lvItem.SubItems[2].Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
