using System;
using System.Runtime.CompilerServices;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmLabelPrintQtyOptions : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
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
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.cboFieldName = new System.Windows.Forms.ComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.rdbFromDatabase = new System.Windows.Forms.RadioButton();
            this.rdbFromRecordSelection = new System.Windows.Forms.RadioButton();
            this.rdbFromPrintDialog = new System.Windows.Forms.RadioButton();
            this.GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(456, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnOK.Location = new System.Drawing.Point(375, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.cboFieldName);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Controls.Add(this.rdbFromDatabase);
            this.GroupBox1.Controls.Add(this.rdbFromRecordSelection);
            this.GroupBox1.Controls.Add(this.rdbFromPrintDialog);
            this.GroupBox1.Location = new System.Drawing.Point(13, 13);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(518, 128);
            this.GroupBox1.TabIndex = 5;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Options";
            // 
            // cboFieldName
            // 
            this.cboFieldName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFieldName.Enabled = false;
            this.cboFieldName.FormattingEnabled = true;
            this.cboFieldName.Location = new System.Drawing.Point(119, 86);
            this.cboFieldName.Name = "cboFieldName";
            this.cboFieldName.Size = new System.Drawing.Size(378, 21);
            this.cboFieldName.TabIndex = 2;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(49, 89);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(64, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Field name: ";
            // 
            // rdbFromDatabase
            // 
            this.rdbFromDatabase.AutoSize = true;
            this.rdbFromDatabase.Location = new System.Drawing.Point(24, 65);
            this.rdbFromDatabase.Name = "rdbFromDatabase";
            this.rdbFromDatabase.Size = new System.Drawing.Size(154, 17);
            this.rdbFromDatabase.TabIndex = 0;
            this.rdbFromDatabase.TabStop = true;
            this.rdbFromDatabase.Text = "Get quantity from Database";
            this.rdbFromDatabase.UseVisualStyleBackColor = true;
            // 
            // rdbFromRecordSelection
            // 
            this.rdbFromRecordSelection.AutoSize = true;
            this.rdbFromRecordSelection.Location = new System.Drawing.Point(24, 42);
            this.rdbFromRecordSelection.Name = "rdbFromRecordSelection";
            this.rdbFromRecordSelection.Size = new System.Drawing.Size(188, 17);
            this.rdbFromRecordSelection.TabIndex = 0;
            this.rdbFromRecordSelection.TabStop = true;
            this.rdbFromRecordSelection.Text = "Get quantity from Record selection";
            this.rdbFromRecordSelection.UseVisualStyleBackColor = true;
            // 
            // rdbFromPrintDialog
            // 
            this.rdbFromPrintDialog.AutoSize = true;
            this.rdbFromPrintDialog.Checked = true;
            this.rdbFromPrintDialog.Location = new System.Drawing.Point(24, 19);
            this.rdbFromPrintDialog.Name = "rdbFromPrintDialog";
            this.rdbFromPrintDialog.Size = new System.Drawing.Size(160, 17);
            this.rdbFromPrintDialog.TabIndex = 0;
            this.rdbFromPrintDialog.TabStop = true;
            this.rdbFromPrintDialog.Text = "Get quantity from Print dialog";
            this.rdbFromPrintDialog.UseVisualStyleBackColor = true;
            // 
            // frmLabelPrintQtyOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(543, 177);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLabelPrintQtyOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Number of Copies";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnCancel_Click);
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= value1;
                }

                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += value1;
                }
            }
        }

        private System.Windows.Forms.Button btnOK
        {
            get
            {
                return _btnOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnOK_Click);
                if (_btnOK != null)
                {
                    _btnOK.Click -= value1;
                }

                _btnOK = value;
                if (_btnOK != null)
                {
                    _btnOK.Click += value1;
                }
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        internal virtual System.Windows.Forms.RadioButton rdbFromPrintDialog
        {
            get
            {
                return _rdbFromPrintDialog;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(rdbFromSource_CheckedChanged);
                if (_rdbFromPrintDialog != null)
                {
                    _rdbFromPrintDialog.CheckedChanged -= value1;
                }

                _rdbFromPrintDialog = value;
                if (_rdbFromPrintDialog != null)
                {
                    _rdbFromPrintDialog.CheckedChanged += value1;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton rdbFromRecordSelection
        {
            get
            {
                return _rdbFromRecordSelection;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(rdbFromSource_CheckedChanged);
                if (_rdbFromRecordSelection != null)
                {
                    _rdbFromRecordSelection.CheckedChanged -= value1;
                }

                _rdbFromRecordSelection = value;
                if (_rdbFromRecordSelection != null)
                {
                    _rdbFromRecordSelection.CheckedChanged += value1;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton rdbFromDatabase
        {
            get
            {
                return _rdbFromDatabase;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(rdbFromSource_CheckedChanged);
                if (_rdbFromDatabase != null)
                {
                    _rdbFromDatabase.CheckedChanged -= value1;
                }

                _rdbFromDatabase = value;
                if (_rdbFromDatabase != null)
                {
                    _rdbFromDatabase.CheckedChanged += value1;
                }
            }
        }

        internal virtual System.Windows.Forms.ComboBox cboFieldName
        {
            get
            {
                return _cboFieldName;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cboFieldName = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.Button _btnCancel;

        private System.Windows.Forms.Button _btnOK;

        private System.Windows.Forms.GroupBox _GroupBox1;

        private System.Windows.Forms.RadioButton _rdbFromPrintDialog;

        private System.Windows.Forms.RadioButton _rdbFromRecordSelection;

        private System.Windows.Forms.RadioButton _rdbFromDatabase;

        private System.Windows.Forms.ComboBox _cboFieldName;

        private System.Windows.Forms.Label _Label1;
    }
}
