/*
 * A modal dialog for choosing how a label's database is connected: it lists the values of
 * DatabaseConnectionType through an EnumDescriptorCollection and edits the LabelDatabaseProperty
 * passed to the constructor. On Load it binds the list and copies the property's connection type
 * and first-row-is-header flag into the controls. Choosing a text file or SQL Server shows the
 * header checkbox, and every later tick writes straight back to the property. OK stores the chosen
 * type and closes with DialogResult.OK, Cancel closes with DialogResult.Cancel. Handlers are wired
 * through the control properties, so the controls must be created by InitializeComponent before
 * any event can reach them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Valtatia.Licensing.Collections;

namespace Valtatia.ExLabel
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmDatabaseConnectionType : System.Windows.Forms.Form
    {
        public frmDatabaseConnectionType(Valtatia.ExLabel.SDK.LabelDatabaseProperty objLabelDatabase)
        {
            // Load runs only when the form is shown, so the property stored below is already set
            // by the time the handler reads it.
            base.Load += new global::System.EventHandler(frmDatabaseConnectionType_Load);
            // Stays false until Load has filled the controls, so the checkbox handler ignores
            // values set while loading.
            m_blnDataLoaded = false;
            // Assigning each control property here also attaches its event handlers through the
            // property setters.
            InitializeComponent();
            m_LabelDatabaseProperty = objLabelDatabase;
        }

        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            btnCancel = new global::System.Windows.Forms.Button();
            btnOK = new global::System.Windows.Forms.Button();
            lbDatabaseType = new global::System.Windows.Forms.ListBox();
            chkFirstRowIsHeader = new global::System.Windows.Forms.CheckBox();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Location = new global::System.Drawing.Point(713, 415);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new global::System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Location = new global::System.Drawing.Point(632, 415);
            btnOK.Name = "btnOK";
            btnOK.Size = new global::System.Drawing.Size(75, 23);
            btnOK.TabIndex = 10;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // lbDatabaseType
            // 
            lbDatabaseType.FormattingEnabled = true;
            lbDatabaseType.Items.AddRange(new object[] { "None", "Text File", "Microsoft SQL Server" });
            lbDatabaseType.Location = new global::System.Drawing.Point(12, 25);
            lbDatabaseType.Name = "lbDatabaseType";
            lbDatabaseType.Size = new global::System.Drawing.Size(776, 381);
            lbDatabaseType.TabIndex = 2;
            // 
            // chkFirstRowIsHeader
            // 
            chkFirstRowIsHeader.AutoSize = true;
            chkFirstRowIsHeader.Location = new global::System.Drawing.Point(12, 412);
            chkFirstRowIsHeader.Name = "chkFirstRowIsHeader";
            chkFirstRowIsHeader.Size = new global::System.Drawing.Size(130, 17);
            chkFirstRowIsHeader.TabIndex = 3;
            chkFirstRowIsHeader.Text = "The first row is header";
            chkFirstRowIsHeader.UseVisualStyleBackColor = true;
            chkFirstRowIsHeader.Visible = false;
            // 
            // frmDatabaseConnectionType
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(800, 450);
            ControlBox = false;
            Controls.Add(chkFirstRowIsHeader);
            Controls.Add(lbDatabaseType);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "frmDatabaseConnectionType";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Database Type";
            ResumeLayout(false);
            PerformLayout();
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("btnCancel")]
        private Button _btnCancel;

        /// <summary>
        /// The setter detaches btnCancel_Click from the old button and attaches it to the new one,
        /// so swapping the control keeps exactly one subscription.
        /// </summary>
        internal virtual Button btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnCancel_Click);
                var withBlock = _btnCancel;
                if (withBlock != null)
                {
                    withBlock.Click -= value1;
                }

                _btnCancel = value;
                withBlock = _btnCancel;
                if (withBlock != null)
                {
                    withBlock.Click += value1;
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("btnOK")]
        private Button _btnOK;

        internal virtual Button btnOK
        {
            get
            {
                return _btnOK;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnOK_Click);
                var withBlock1 = _btnOK;
                if (withBlock1 != null)
                {
                    withBlock1.Click -= value1;
                }

                _btnOK = value;
                withBlock1 = _btnOK;
                if (withBlock1 != null)
                {
                    withBlock1.Click += value1;
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("lbDatabaseType")]
        private ListBox _lbDatabaseType;

        /// <summary>
        /// Setting this property moves both the DrawItem and SelectedIndexChanged handlers from the
        /// old list box to the new one.
        /// </summary>
        internal virtual ListBox lbDatabaseType
        {
            get
            {
                return _lbDatabaseType;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                DrawItemEventHandler value1 = new DrawItemEventHandler(lbDatabaseType_DrawItem);
                EventHandler value2 = new EventHandler(lbDatabaseType_SelectedIndexChanged);
                var withBlock2 = _lbDatabaseType;
                if (withBlock2 != null)
                {
                    withBlock2.DrawItem -= value1;
                    withBlock2.SelectedIndexChanged -= value2;
                }

                _lbDatabaseType = value;
                withBlock2 = _lbDatabaseType;
                if (withBlock2 != null)
                {
                    withBlock2.DrawItem += value1;
                    withBlock2.SelectedIndexChanged += value2;
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("chkFirstRowIsHeader")]
        private CheckBox _chkFirstRowIsHeader;

        internal virtual CheckBox chkFirstRowIsHeader
        {
            get
            {
                return _chkFirstRowIsHeader;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chkFirstRowIsHeader_CheckedChanged);
                var withBlock3 = _chkFirstRowIsHeader;
                if (withBlock3 != null)
                {
                    withBlock3.CheckedChanged -= value1;
                }

                _chkFirstRowIsHeader = value;
                withBlock3 = _chkFirstRowIsHeader;
                if (withBlock3 != null)
                {
                    withBlock3.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// The object this dialog edits in place; it may be null, in which case the dialog only
        /// reports a choice through DialogResult.
        /// </summary>
        private Valtatia.ExLabel.SDK.LabelDatabaseProperty m_LabelDatabaseProperty;
        private bool m_blnDataLoaded;
        private void frmDatabaseConnectionType_Load(object sender, global::System.EventArgs e)
        {
            try
            {
                // Binding the enum descriptors makes each item carry a Description to display and
                // a Value holding the enum member, which SelectedValue then returns.
                lbDatabaseType.DataSource = new EnumDescriptorCollection<Valtatia.ExLabel.SDK.DatabaseConnectionType>();
                lbDatabaseType.DisplayMember = "Description";
                lbDatabaseType.ValueMember = "Value";

                // With no property object, the list keeps its default selection and the checkbox
                // stays unchecked.
                if (m_LabelDatabaseProperty is object)
                {
                    // Set while m_blnDataLoaded is still false, so
                    // chkFirstRowIsHeader_CheckedChanged does not write this value back.
                    chkFirstRowIsHeader.Checked = m_LabelDatabaseProperty.FirstRowIsHeader;
                    try
                    {
                        // Any exception from selecting the stored type is ignored, so loading
                        // still finishes and sets the flag below.
                        lbDatabaseType.SelectedValue = m_LabelDatabaseProperty.ConnectionType;
                    }
                    catch (global::System.Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                // From here on, checkbox changes are treated as user edits and copied to the
                // property.
                m_blnDataLoaded = true;
            }
            catch (global::System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                global::System.Exception ex1 = ex;
                // Any other load failure is shown as a message box; the form stays open with
                // whatever was bound before the error.
                MessageBox.Show(ex1.Message, "Error");
                ProjectData.ClearProjectError();
            }
        }

        private void btnOK_Click(object sender, global::System.EventArgs e)
        {
            // A selection is required; with none, the user gets a message and the dialog stays
            // open.
            if (lbDatabaseType.SelectedIndex >= 0)
            {
                if (m_LabelDatabaseProperty is object)
                    m_LabelDatabaseProperty.ConnectionType = (Valtatia.ExLabel.SDK.DatabaseConnectionType)Conversions.ToInteger(lbDatabaseType.SelectedValue);
                // Setting DialogResult closes a dialog shown modally; with ControlBox off, OK and
                // Cancel are the only buttons that close it.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Please select a database type!", "Error");
            }
        }

        private void btnCancel_Click(object sender, global::System.EventArgs e)
        {
            // Only the connection type is left untouched here; a header setting changed before
            // Cancel has already been written to the property.
            DialogResult = DialogResult.Cancel;
        }

        private void chkFirstRowIsHeader_CheckedChanged(object sender, global::System.EventArgs e)
        {
            // Writes on every toggle rather than on OK, but only after loading has finished and
            // only when a property object exists.
            if (m_blnDataLoaded && m_LabelDatabaseProperty is object)
                m_LabelDatabaseProperty.FirstRowIsHeader = chkFirstRowIsHeader.Checked;
        }

        private void lbDatabaseType_DrawItem(object sender, global::System.Windows.Forms.DrawItemEventArgs e)
        {
        }

        private void lbDatabaseType_SelectedIndexChanged(object sender, global::System.EventArgs e)
        {
            try
            {
                // Compares the selected value with the two enum members by value, so the checkbox
                // is visible for MsSqlServer or TextFile and hidden for anything else, including
                // no selection.
                if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(lbDatabaseType.SelectedValue, Valtatia.ExLabel.SDK.DatabaseConnectionType.MsSqlServer, false), Operators.CompareObjectEqual(lbDatabaseType.SelectedValue, Valtatia.ExLabel.SDK.DatabaseConnectionType.TextFile, false))))
                    chkFirstRowIsHeader.Visible = true;
                else
                {
                    chkFirstRowIsHeader.Visible = false;
                }
            }
            catch (global::System.Exception ex)
            {
                // Exceptions raised while the selection changes, for example during data binding,
                // are dropped and the checkbox keeps its previous visibility.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
