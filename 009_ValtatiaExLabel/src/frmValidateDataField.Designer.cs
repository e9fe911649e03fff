using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmValidateDataField : global::System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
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
            var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmValidateDataField));
            btnOk = new global::System.Windows.Forms.Button();
            butCancel = new global::System.Windows.Forms.Button();
            lvddItems = new ListViewDropDown();
            ColumnHeader1 = new global::System.Windows.Forms.ColumnHeader();
            ColumnHeader2 = new global::System.Windows.Forms.ColumnHeader();
            ColumnHeader3 = new global::System.Windows.Forms.ColumnHeader();
            SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            resources.ApplyResources(butCancel, "butCancel");
            butCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            butCancel.Name = "butCancel";
            butCancel.UseVisualStyleBackColor = true;
            // 
            // lvddItems
            // 
            resources.ApplyResources(lvddItems, "lvddItems");
            lvddItems.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] { ColumnHeader1, ColumnHeader3, ColumnHeader2 });
            lvddItems.DropDownColumn = ColumnHeader2;
            lvddItems.FullRowSelect = true;
            lvddItems.MultiSelect = false;
            lvddItems.Name = "lvddItems";
            lvddItems.UseCompatibleStateImageBehavior = false;
            lvddItems.View = global::System.Windows.Forms.View.Details;
            // 
            // ColumnHeader1
            // 
            resources.ApplyResources(ColumnHeader1, "ColumnHeader1");
            // 
            // ColumnHeader2
            // 
            resources.ApplyResources(ColumnHeader2, "ColumnHeader2");
            // 
            // ColumnHeader3
            // 
            resources.ApplyResources(ColumnHeader3, "ColumnHeader3");
            // 
            // frmValidateDataField
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = butCancel;
            ControlBox = false;
            Controls.Add(butCancel);
            Controls.Add(lvddItems);
            Controls.Add(btnOk);
            Name = "frmValidateDataField";
            ResumeLayout(false);
        }

        private global::System.Windows.Forms.Button _btnOk;

        internal virtual global::System.Windows.Forms.Button btnOk
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _btnOk;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new global::System.EventHandler(btnOk_Click);
                if (_btnOk is not null)
                {
                    _btnOk.Click -= handler;
                }

                _btnOk = value;
                if (_btnOk is not null)
                {
                    _btnOk.Click += handler;
                }
            }
        }

        private ListViewDropDown _lvddItems;

        internal virtual ListViewDropDown lvddItems
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lvddItems;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lvddItems = value;
            }
        }

        private global::System.Windows.Forms.ColumnHeader _ColumnHeader1;

        internal virtual global::System.Windows.Forms.ColumnHeader ColumnHeader1
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _ColumnHeader1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ColumnHeader1 = value;
            }
        }

        private global::System.Windows.Forms.ColumnHeader _ColumnHeader2;

        internal virtual global::System.Windows.Forms.ColumnHeader ColumnHeader2
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _ColumnHeader2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ColumnHeader2 = value;
            }
        }

        private global::System.Windows.Forms.Button _butCancel;

        internal virtual global::System.Windows.Forms.Button butCancel
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _butCancel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new global::System.EventHandler(butCancel_Click);
                if (_butCancel is not null)
                {
                    _butCancel.Click -= handler;
                }

                _butCancel = value;
                if (_butCancel is not null)
                {
                    _butCancel.Click += handler;
                }
            }
        }

        private global::System.Windows.Forms.ColumnHeader _ColumnHeader3;

        internal virtual global::System.Windows.Forms.ColumnHeader ColumnHeader3
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _ColumnHeader3;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ColumnHeader3 = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<string> _DataFields;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<Neodynamic.SDK.Printing.Item> _LabelItems;
    }
}
