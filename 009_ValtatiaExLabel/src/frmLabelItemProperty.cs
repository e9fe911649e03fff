/*
 * Shows a properties dialog for one label item. A tree on the left lists property categories and
 * the item's ordered data sources, and the right panel shows an editor for whichever node is
 * active. Load parses the data-source list out of the item's Tag. The Add, GS1, Delete, Move Up
 * and Move Down buttons then edit that list and the "Data Sources" child nodes together, so node
 * positions and list positions always match. Closing writes the list back into the Tag and fills a
 * blank Text or Code with sample data. While the form is open, a PropertyChanged subscription on
 * the item rejects a rename that matches another item's name.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Neodynamic.Windows.ThermalLabelEditor;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel.SDK;
using System.ComponentModel;
using System.Linq;

namespace Valtatia.ExLabel
{

    /// <summary>
    /// frmLabelItemProperty
    /// </summary>
    public partial class frmLabelItemProperty
    {

        /// <summary>
        /// m_constStrDataSourceNodeName
        /// </summary>
        private string m_constStrDataSourceNodeName;

        /// <summary>
        /// Last accepted item name. It starts as "" and takes the item's name in the constructor. A
        /// rejected rename is reverted to this value.
        /// </summary>
        private string m_strPreviousItemName;
        private Item _m_iCurrentItem;

        /// <summary>
        /// Current item being edited. Its setter moves the PropertyChanged subscription from the
        /// old item to the new one, so only one item's name changes are ever watched by this form.
        /// </summary>
        private Item m_iCurrentItem
        {
            get
            {
                return _m_iCurrentItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                PropertyChangedEventHandler eventHandler = m_iCurrentItem_PropertyChanged;
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged -= eventHandler;
                }

                _m_iCurrentItem = value;
                if (_m_iCurrentItem != null)
                {
                    _m_iCurrentItem.PropertyChanged += eventHandler;
                }
            }
        }

        /// <summary>
        /// Container whose ThermalLabel.Items are searched for duplicate names. It is also handed
        /// to each embedded data-source editor.
        /// </summary>
        private LabelContainer m_lcLabelContainer;

        /// <summary>
        /// Data-source list parsed from the item's Tag in Load. Its DataSources order must mirror
        /// the child order of the "Data Sources" tree node, because the move buttons reuse one
        /// index for both.
        /// </summary>
        private LabelItemDataSource m_LabelItemDataSource;

        public frmLabelItemProperty(LabelContainer objLabelContainer, Item iCurrentItem)
        {
            // The Load handler is attached before InitializeComponent. All tree building happens
            // later, in frmLabelFieldProperty_Load.
            this.Load += new System.EventHandler(this.frmLabelFieldProperty_Load);

            // Key of the data-source group node. It must equal the literal used when that node is
            // created in Load, or GetNodeByKey and the parent-key checks find nothing.
            this.m_constStrDataSourceNodeName = "Data Sources";
            this.m_strPreviousItemName = "";

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Setting the property, not the backing field, subscribes to the item's
            // PropertyChanged. A null item leaves the previous name as "".
            this.m_iCurrentItem = iCurrentItem;
            if (iCurrentItem != null)
                this.m_strPreviousItemName = iCurrentItem.Name;
            this.m_lcLabelContainer = objLabelContainer;
        }

        /// <summary>
        /// UpdateFormState
        /// </summary>
        private void UpdateFormState()
        {
            // Sets the toolbar for the active node; with no active node nothing changes.
            // Operators.CompareString with false compares keys case-sensitively. There are three
            // cases. For the group node itself, the toolbar shows with only Add and GS1 usable.
            // For a data source under it, Delete is on and the move buttons depend on position.
            // For any other node, the toolbar is hidden.
            var activeNode = this.UltraTree1.ActiveNode;
            if (activeNode != null)
            {
                if (Operators.CompareString(activeNode.Key, m_constStrDataSourceNodeName, false) == 0)
                {
                    this.tsMenuDataSource.Visible = true;
                    this.tsbDelete.Enabled = false;
                    this.tsbMoveDown.Enabled = false;
                    this.tsbMoveUp.Enabled = false;
                }
                else if (activeNode.Parent != null && Operators.CompareString(activeNode.Parent.Key, m_constStrDataSourceNodeName, false) == 0)
                {
                    var parentNode = activeNode.Parent;
                    this.tsMenuDataSource.Visible = true;
                    // Example: with three sources, index 2 gives 2 < 2 false, so Move Down is off
                    // and Move Up is on. Index 0 turns Move Up off. These bounds keep the move
                    // handlers' index ±1 in range.
                    this.tsbMoveDown.Enabled = parentNode.Nodes.IndexOf(activeNode) < parentNode.Nodes.Count - 1;
                    this.tsbMoveUp.Enabled = parentNode.Nodes.IndexOf(activeNode) > 0;
                    this.tsbDelete.Enabled = true;
                }
                else
                {
                    this.tsMenuDataSource.Visible = false;
                }
            }
        }

        /// <summary>
        /// frmLabelFieldProperty_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLabelFieldProperty_Load(object sender, EventArgs e)
        {
            // The toolbar starts hidden. A null item returns before any node is built, which
            // leaves the tree empty.
            UltraTree1.ShowRootLines = true;

            this.tsMenuDataSource.Visible = false;
            string strItemName = "No Name";
            if (m_iCurrentItem == null) return;
            // A name that is empty or only whitespace is shown as "No Name" on the root node.
            if (m_iCurrentItem.Name.Trim().Length > 0) strItemName = m_iCurrentItem.Name;
            // Only barcode items can take GS1 application-identifier sources, so the GS1 button is
            // hidden for every other type.
            if (m_iCurrentItem as BarcodeItem == null) tsbGS1DataSource.Visible = false;

            UltraTreeNode tRootCate = new UltraTreeNode(strItemName);
            tRootCate.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            // These strings become node keys, and AfterActivate switches on them. Renaming one
            // here needs the matching case changed there.
            tRootCate.Nodes.Add("Font");
            tRootCate.Nodes.Add("Text Format");
            tRootCate.Nodes.Add("Border");

            UltraTreeNode tChildCate = new UltraTreeNode("Data Sources");
            // The data-source list is deserialized from the item's Tag. Each entry becomes one
            // child node in list order, which sets up the index correspondence the move buttons
            // depend on.
            m_LabelItemDataSource = LabelContainer.GetLabelItemDataSource(m_iCurrentItem.Tag);
            foreach (var item in m_LabelItemDataSource.DataSources)
            {
                UltraTreeNode node = new UltraTreeNode();
                switch (item.Type)
                {
                    case DataSourceType.DatabaseField:
                        node.LeftImages.Add("DataField");
                        node.Text = "Field: " + item.DataValue;
                        break;
                    case DataSourceType.AICode:
                        node.LeftImages.Add("AICode");
                        node.Text = "AI Code: " + item.DataValue;
                        break;
                    case DataSourceType.Clock:
                        node.LeftImages.Add("Clock");
                        node.Text = "Clock";
                        break;
                    case DataSourceType.EmbeddedData:
                        node.LeftImages.Add("EmbeddedData");
                        // Embedded text that is empty or only spaces would show as a blank node.
                        // "" becomes "<Empty>", and "  " becomes "<Space><Space>". Any text with a
                        // visible character is shown unchanged.
                        string showText = item.DataValue;
                        if (showText.Trim().Length == 0)
                        {
                            if (showText.Length == 0)
                            {
                                showText = "<Empty>";
                            }
                            else
                            {
                                showText = showText.Replace(" ", "<Space>");
                            }
                        }
                        node.Text = showText;
                        break;
                    case DataSourceType.CustomFunction:
                        node.LeftImages.Add("CustomFunction");
                        node.Text = "Custom Function";
                        break;
                }
                // Storing the DataSource in Tag lets Delete and the move buttons find the matching
                // list entry, and lets the embedded editor reach it through the node.
                node.Tag = item;
                tChildCate.Nodes.Add(node);
            }
            tRootCate.Nodes.Add(tChildCate);
            if (m_iCurrentItem is BarcodeItem)
            {
                // Both are inserted at index 0, so the second insert ends up first. The final
                // order is Symbology and Size, Human Readable, Font, Text Format, Border, Data
                // Sources.
                tRootCate.Nodes.Insert(0, "Human Readable");
                tRootCate.Nodes.Insert(0, "Symbology and Size");
            }
            this.UltraTree1.Nodes.Add(tRootCate);

            UltraTree1.ActiveNode = tRootCate;
            UltraTree1.ActiveNode.BringIntoView();

            UltraTree1.ExpandAll();

        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            try
            {
                // Wired to the Close button. The edited list is serialized back into the item's
                // Tag before anything else, so reordering, adding and deleting only persist
                // through this path.
                var strXMLLIDS = LabelContainer.GetLabelItemDataSourceXML(m_LabelItemDataSource);
                m_iCurrentItem.Tag = strXMLLIDS;

                string strSampleData = "";
                // Sample values are concatenated in list order. For example, "AB" then "12" gives
                // "AB12".
                foreach (var item in m_LabelItemDataSource.DataSources)
                {
                    strSampleData += item.SampleValue;
                }

                Type t = m_iCurrentItem.GetType();
                // An exact type comparison is used, so a subclass of TextItem or BarcodeItem
                // matches neither branch. Each branch only fills Text or Code when it is blank,
                // and an existing value is never overwritten.
                if (t == typeof(TextItem))
                {
                    if (Operators.CompareString(strSampleData.Trim(), "", false) == 0) strSampleData = "Sample Text";
                    TextItem tText = (TextItem)m_iCurrentItem;
                    if (Operators.CompareString(tText.Text.Trim(), "", false) == 0) tText.Text = strSampleData;
                }
                else if (t == typeof(BarcodeItem))
                {
                    BarcodeItem barcodeItem = (BarcodeItem)m_iCurrentItem;
                    // With no sample data, a barcode gets a generated sample code for its current
                    // symbology.
                    if (Operators.CompareString(strSampleData.Trim(), "", false) == 0) strSampleData = Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(((BarcodeItem)m_iCurrentItem).Symbology);
                    if (Operators.CompareString(barcodeItem.Code.Trim(), "", false) == 0) barcodeItem.Code = strSampleData;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                // On any exception the message is shown and Close is skipped, so the dialog stays
                // open.
                MessageBox.Show(this, ex.Message, "Error");
            }
        }

        /// <summary>
        /// UltraTree1_AfterActivate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UltraTree1_AfterActivate(object sender, NodeEventArgs e)
        {
            if (e.TreeNode != null)
            {
                var tNode = e.TreeNode;

                // The right panel is emptied first so that exactly one editor is shown for the
                // newly active node.
                this.pnlMain.Controls.Clear();
                if (tNode.IsRootLevelNode)
                {
                    this.tsMenuDataSource.Visible = false;
                    PropertyGrid p = new PropertyGrid();
                    p.SelectedObject = m_iCurrentItem;
                    p.Dock = DockStyle.Fill;
                    this.pnlMain.Controls.Add(p);
                }
                else
                {
                    // A non-root node always has a parent here. Children of the group node get an
                    // embedded data-source form. The group node itself falls to the default case
                    // below and leaves the panel empty.
                    if (Operators.CompareString(tNode.Parent.Key, m_constStrDataSourceNodeName, false) == 0)
                    {
                        frmLabelItemDataSource f = new frmLabelItemDataSource(tNode);
                        f.LabelContainer = this.m_lcLabelContainer;
                        // A form must have TopLevel false before it can be added to another
                        // control's Controls collection; WinForms throws otherwise.
                        f.TopLevel = false;
                        pnlMain.Controls.Add(f);
                        f.FormBorderStyle = FormBorderStyle.None;
                        f.Dock = DockStyle.Fill;
                        f.BringToFront();
                        f.Show();
                    }
                    else
                    {
                        switch (tNode.Key)
                        {
                            case "Symbology and Size":
                                PropertyGrid p1 = new PropertyGrid();
                                List<string> MyPropsList1 = new List<string>();
                                MyPropsList1.Add("Symbology");
                                MyPropsList1.Add("Sizing");
                                MyPropsList1.Add("BarHeight");
                                MyPropsList1.Add("BarRatio");
                                MyPropsList1.Add("BarWidth");
                                MyPropsList1.Add("Code");

                                // CustomObjectWrapper is given the item and a list of property
                                // names. The grid's SelectedObject is the wrapper, not the item
                                // itself.
                                CustomObjectWrapper wrapper1 = new CustomObjectWrapper(m_iCurrentItem, MyPropsList1);
                                p1.SelectedObject = wrapper1;
                                p1.Dock = DockStyle.Fill;
                                this.pnlMain.Controls.Add(p1);
                                break;
                            case "Human Readable":
                                PropertyGrid p1h = new PropertyGrid();
                                List<string> MyPropsList1h = new List<string>();
                                MyPropsList1h.Add("DisplayCode");
                                MyPropsList1h.Add("DisplayCheckSum");
                                MyPropsList1h.Add("DisplayStartStopChar");
                                MyPropsList1h.Add("CodeAlignment");

                                CustomObjectWrapper wrapper1h = new CustomObjectWrapper(m_iCurrentItem, MyPropsList1h);
                                p1h.SelectedObject = wrapper1h;
                                p1h.Dock = DockStyle.Fill;
                                this.pnlMain.Controls.Add(p1h);
                                break;
                            case "Font":
                                PropertyGrid p2 = new PropertyGrid();
                                List<string> MyPropsList2 = new List<string>();
                                MyPropsList2.Add("Font");
                                MyPropsList2.Add("ForeColor");
                                MyPropsList2.Add("BackColor");

                                CustomObjectWrapper wrapper2 = new CustomObjectWrapper(m_iCurrentItem, MyPropsList2);
                                p2.SelectedObject = wrapper2;
                                p2.Dock = DockStyle.Fill;
                                this.pnlMain.Controls.Add(p2);
                                break;
                            case "Border":
                                PropertyGrid p3 = new PropertyGrid();
                                List<string> MyPropsList3 = new List<string>();
                                MyPropsList3.Add("BorderColor");
                                MyPropsList3.Add("BorderColorHex");
                                MyPropsList3.Add("BorderThickness");

                                CustomObjectWrapper wrapper3 = new CustomObjectWrapper(m_iCurrentItem, MyPropsList3);
                                p3.SelectedObject = wrapper3;
                                p3.Dock = DockStyle.Fill;
                                this.pnlMain.Controls.Add(p3);
                                break;
                            case "Text Format":
                                PropertyGrid p4 = new PropertyGrid();
                                List<string> MyPropsList4 = new List<string>();
                                MyPropsList4.Add("TextAlignment");
                                MyPropsList4.Add("Sizing");
                                MyPropsList4.Add("RotationAngle");
                                MyPropsList4.Add("X");
                                MyPropsList4.Add("Y");
                                CustomObjectWrapper wrapper4 = new CustomObjectWrapper(m_iCurrentItem, MyPropsList4);
                                p4.SelectedObject = wrapper4;
                                p4.Dock = DockStyle.Fill;
                                this.pnlMain.Controls.Add(p4);
                                break;
                            default:
                                break;
                        }

                    }
                }
                // Runs after every activation, so toolbar state always follows the node that is
                // now active.
                UpdateFormState();


            }
        }

        /// <summary>
        /// tsbAdd_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            // The new source is appended to both the tree and the list, so the two stay aligned.
            // It is embedded data with no value, which is why the node reads "<Empty>".
            var tNode = UltraTree1.GetNodeByKey(m_constStrDataSourceNodeName);
            if (tNode != null)
            {
                UltraTreeNode node = new UltraTreeNode();

                DataSource datasource = new DataSource();
                datasource.Type = DataSourceType.EmbeddedData;
                m_LabelItemDataSource.DataSources.Add(datasource);

                node.Text = "<Empty>";
                node.Tag = datasource;
                tNode.Nodes.Add(node);
                node.Selected = true;

                UltraTree1.ActiveNode = node;
            }
            UpdateFormState();
        }

        /// <summary>
        /// tsbGS1DataSource_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbGS1DataSource_Click(object sender, EventArgs e)
        {
            // The dialog is disposed by the using block. Cancel adds nothing; OK appends one
            // AICode source with the returned code to both the list and the tree.
            using (var frmGS1 = new frmGS1ApplicationIdentifier())
            {
                if (frmGS1.ShowDialog() == DialogResult.OK)
                {
                    string strAIValue = frmGS1.AICode;

                    var tNode = UltraTree1.GetNodeByKey(m_constStrDataSourceNodeName);
                    if (tNode != null)
                    {
                        DataSource datasource = new DataSource();
                        datasource.Type = DataSourceType.AICode;
                        datasource.DataValue = strAIValue;
                        m_LabelItemDataSource.DataSources.Add(datasource);

                        UltraTreeNode node = new UltraTreeNode();
                        node.Text = "AI Code: " + strAIValue;
                        node.Tag = datasource;
                        node.LeftImages.Clear();
                        node.LeftImages.Add("AICode");
                        tNode.Nodes.Add(node);

                        node.Selected = true;
                        UltraTree1.ActiveNode = node;
                    }
                }
            }
        }

        /// <summary>
        /// tsbDelete_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            // Delete is visible and enabled only when the active node is a data source under the
            // group node. In that state the node has a parent and a DataSource in its Tag.
            if (UltraTree1.ActiveNode != null)
            {
                var tCurrentNode = UltraTree1.ActiveNode;
                var tNode = tCurrentNode.Parent;

                tNode.Nodes.Remove(tCurrentNode);
                // The entry is removed from the list by the DataSource instance stored in Tag, not
                // by index.
                m_LabelItemDataSource.DataSources.Remove((DataSource)tCurrentNode.Tag);
            }
            UpdateFormState();
        }

        /// <summary>
        /// tsbMoveUp_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbMoveUp_Click(object sender, EventArgs e)
        {
            if (UltraTree1.ActiveNode != null)
            {
                var tActiveNode = UltraTree1.ActiveNode;
                var tParentNode = tActiveNode.Parent;
                // The tree index is reused for the list, which relies on both sharing one order.
                // Move Up is enabled only when the index is above 0, so index - 1 is at least 0.
                // Example: index 2 is removed, then reinserted at 1 in both.
                int index = tParentNode.Nodes.IndexOf(tActiveNode);

                tParentNode.Nodes.Remove(tActiveNode);
                tParentNode.Nodes.Insert(index - 1, tActiveNode);

                m_LabelItemDataSource.DataSources.Remove((DataSource)tActiveNode.Tag);
                m_LabelItemDataSource.DataSources.Insert(index - 1, (DataSource)tActiveNode.Tag);

                // Re-activating the moved node keeps it selected, so repeated clicks keep moving
                // the same source.
                UltraTree1.ActiveNode = tActiveNode;
            }
            UpdateFormState();
        }

        /// <summary>
        /// tsbMoveDown_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbMoveDown_Click(object sender, EventArgs e)
        {
            if (UltraTree1.ActiveNode != null)
            {
                var tActiveNode = UltraTree1.ActiveNode;
                var tParentNode = tActiveNode.Parent;
                // Move Down is enabled only when the index is below Count - 1. After Remove the
                // count drops by one, so index + 1 is at most the new count. Example: with three
                // nodes at index 1, two remain after removal and the node is reinserted at 2, the
                // end.
                int index = tParentNode.Nodes.IndexOf(tActiveNode);

                tParentNode.Nodes.Remove(tActiveNode);
                tParentNode.Nodes.Insert(index + 1, tActiveNode);

                m_LabelItemDataSource.DataSources.Remove((DataSource)tActiveNode.Tag);
                m_LabelItemDataSource.DataSources.Insert(index + 1, (DataSource)tActiveNode.Tag);
                UltraTree1.ActiveNode = tActiveNode;
            }
            UpdateFormState();
        }

        private void m_iCurrentItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Name changes are checked, and only when the new name differs from the last
            // accepted one. Reverting below raises this event again, but the name then equals the
            // previous value and the check is skipped.
            if (Operators.CompareString(e.PropertyName, "Name", false) == 0)
            {
                if (Operators.CompareString(m_iCurrentItem.Name, m_strPreviousItemName, false) != 0)
                {
                    var lstItem = m_lcLabelContainer.ThermalLabel.Items.ToList();
                    string chkStr = m_iCurrentItem.Name.Trim();

                    // The match trims both names and ignores case, so " label1" collides with
                    // "LABEL1". It runs against every item in the container's label.
                    var result = lstItem.Where(x => x.Name.Trim().ToUpper() == chkStr.ToUpper()).FirstOrDefault();
                    if (result != null)
                    {
                        MessageBox.Show(this, "Name already exists. Please enter new name!", "Error");
                        m_iCurrentItem.Name = m_strPreviousItemName;
                    }
                    else
                    {
                        // The trimmed name becomes the new accepted name and is copied to the
                        // data-source list. That list is written into Tag when the dialog closes.
                        m_strPreviousItemName = chkStr;
                        this.m_LabelItemDataSource.Name = chkStr;
                    }


                }
            }
        }



    }
}
