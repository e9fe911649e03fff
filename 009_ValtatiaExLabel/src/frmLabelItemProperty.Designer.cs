using System;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmLabelItemProperty : System.Windows.Forms.Form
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
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLabelItemProperty));
            this.btnClose = new System.Windows.Forms.Button();
            this.UltraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tsMenuDataSource = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbGS1DataSource = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsbMoveDown = new System.Windows.Forms.ToolStripButton();
            this.panLeft = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)this.UltraTree1).BeginInit();
            this.tsMenuDataSource.SuspendLayout();
            this.panLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(922, 543);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // UltraTree1
            // 
            this.UltraTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UltraTree1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.UltraTree1.HideSelection = false;
            this.UltraTree1.ImageList = this.ImageList1;
            this.UltraTree1.Location = new System.Drawing.Point(0, 0);
            this.UltraTree1.Name = "UltraTree1";
            this.UltraTree1.Size = new System.Drawing.Size(404, 510);
            this.UltraTree1.TabIndex = 3;
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "DataField");
            this.ImageList1.Images.SetKeyName(1, "AICode");
            this.ImageList1.Images.SetKeyName(2, "EmbeddedData");
            this.ImageList1.Images.SetKeyName(3, "CustomFunction");
            this.ImageList1.Images.SetKeyName(4, "Clock");
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Location = new System.Drawing.Point(414, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(583, 537);
            this.pnlMain.TabIndex = 5;
            // 
            // tsMenuDataSource
            // 
            this.tsMenuDataSource.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsMenuDataSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbAdd, this.tsbGS1DataSource, this.tsbDelete, this.ToolStripSeparator1, this.tsbMoveUp, this.tsbMoveDown });
            this.tsMenuDataSource.Location = new System.Drawing.Point(0, 510);
            this.tsMenuDataSource.Name = "tsMenuDataSource";
            this.tsMenuDataSource.Size = new System.Drawing.Size(403, 25);
            this.tsMenuDataSource.TabIndex = 9;
            this.tsMenuDataSource.Text = "tsDataSource";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbAdd.Image")));
            tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbAdd.Name = "tsbAdd";
            tsbAdd.Size = new System.Drawing.Size(23, 22);
            tsbAdd.Text = "Add";
            // 
            // tsbGS1DataSource
            // 
            this.tsbGS1DataSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbGS1DataSource.Image = (System.Drawing.Image)Valtatia.ExLabel.My.Resources.Resources.FormatFontColor64;
            this.tsbGS1DataSource.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGS1DataSource.Name = "tsbGS1DataSource";
            this.tsbGS1DataSource.Size = new System.Drawing.Size(23, 22);
            this.tsbGS1DataSource.Text = "GS1 Data Source";
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbDelete.Enabled = false;
            tsbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
            tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbDelete.Name = "tsbDelete";
            tsbDelete.Size = new System.Drawing.Size(23, 22);
            tsbDelete.Text = "Delete";
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbMoveUp
            // 
            this.tsbMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbMoveUp.Enabled = false;
            tsbMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbMoveUp.Image")));
            tsbMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbMoveUp.Name = "tsbMoveUp";
            tsbMoveUp.Size = new System.Drawing.Size(23, 22);
            tsbMoveUp.Text = "Move Up";
            // 
            // tsbMoveDown
            // 
            this.tsbMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsbMoveDown.Enabled = false;
            tsbMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("tsbMoveDown.Image")));
            tsbMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbMoveDown.Name = "tsbMoveDown";
            tsbMoveDown.Size = new System.Drawing.Size(23, 22);
            tsbMoveDown.Text = "Move Down";
            // 
            // panLeft
            // 
            this.panLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panLeft.Controls.Add(this.UltraTree1);
            this.panLeft.Controls.Add(this.tsMenuDataSource);
            this.panLeft.Location = new System.Drawing.Point(3, 0);
            this.panLeft.Name = "panLeft";
            this.panLeft.Size = new System.Drawing.Size(405, 537);
            this.panLeft.TabIndex = 10;
            // 
            // frmLabelItemProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1001, 578);
            this.Controls.Add(this.panLeft);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLabelItemProperty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            ((System.ComponentModel.ISupportInitialize)this.UltraTree1).EndInit();
            this.tsMenuDataSource.ResumeLayout(false);
            this.tsMenuDataSource.PerformLayout();
            this.panLeft.ResumeLayout(false);
            this.panLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button _btnClose;

        internal virtual System.Windows.Forms.Button btnClose
        {
            get
            {
                return _btnClose;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = btnCancel_Click;
                if (_btnClose != null)
                {
                    _btnClose.Click -= obj;
                }

                _btnClose = value;
                if (_btnClose != null)
                {
                    _btnClose.Click += obj;
                }
            }
        }

        private Infragistics.Win.UltraWinTree.UltraTree _UltraTree1;

        internal virtual Infragistics.Win.UltraWinTree.UltraTree UltraTree1
        {
            get
            {
                return _UltraTree1;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler eventHandler = UltraTree1_AfterActivate;
                if (_UltraTree1 != null)
                {
                    _UltraTree1.AfterActivate -= eventHandler;
                }

                _UltraTree1 = value;
                if (_UltraTree1 != null)
                {
                    _UltraTree1.AfterActivate += eventHandler;
                }
            }
        }


        private System.Windows.Forms.Panel _pnlMain;

        internal virtual System.Windows.Forms.Panel pnlMain
        {
            get
            {
                return _pnlMain;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlMain = value;
            }
        }

        private System.Windows.Forms.ToolStrip _tsMenuDataSource;

        internal virtual System.Windows.Forms.ToolStrip tsMenuDataSource
        {
            get
            {
                return _tsMenuDataSource;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tsMenuDataSource = value;
            }
        }

        private System.Windows.Forms.ToolStripButton _tsbAdd;

        internal virtual System.Windows.Forms.ToolStripButton tsbAdd
        {
            get
            {
                return _tsbAdd;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = tsbAdd_Click;
                if (_tsbAdd != null)
                {
                    _tsbAdd.Click -= eventHandler;
                }
                _tsbAdd = value;
                if (_tsbAdd != null)
                {
                    _tsbAdd.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripButton _tsbDelete;

        internal virtual System.Windows.Forms.ToolStripButton tsbDelete
        {
            get
            {
                return _tsbDelete;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = tsbDelete_Click;
                if (_tsbDelete != null)
                {
                    _tsbDelete.Click -= eventHandler;
                }
                _tsbDelete = value;
                if (_tsbDelete != null)
                {
                    _tsbDelete.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;

        internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator1
        {
            get
            {
                return _ToolStripSeparator1;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripSeparator1 = value;
            }
        }

        private System.Windows.Forms.ToolStripButton _tsbMoveUp;

        internal virtual System.Windows.Forms.ToolStripButton tsbMoveUp
        {
            get
            {
                return _tsbMoveUp;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = tsbMoveUp_Click;
                if (_tsbMoveUp != null)
                {
                    _tsbMoveUp.Click -= eventHandler;
                }
                _tsbMoveUp = value;
                if (_tsbMoveUp != null)
                {
                    _tsbMoveUp.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripButton _tsbMoveDown;

        internal virtual System.Windows.Forms.ToolStripButton tsbMoveDown
        {
            get
            {
                return _tsbMoveDown;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = tsbMoveDown_Click;
                if (_tsbMoveDown != null)
                {
                    _tsbMoveDown.Click -= eventHandler;
                }
                _tsbMoveDown = value;
                if (_tsbMoveDown != null)
                {
                    _tsbMoveDown.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Panel _panLeft;

        internal virtual System.Windows.Forms.Panel panLeft
        {
            get
            {
                return _panLeft;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _panLeft = value;
            }
        }

        private System.Windows.Forms.ToolStripButton _tsbGS1DataSource;

        internal virtual System.Windows.Forms.ToolStripButton tsbGS1DataSource
        {
            get
            {
                return _tsbGS1DataSource;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = tsbGS1DataSource_Click;
                if (_tsbGS1DataSource != null)
                {
                    _tsbGS1DataSource.Click -= eventHandler;
                }
                _tsbGS1DataSource = value;
                if (_tsbGS1DataSource != null)
                {
                    _tsbGS1DataSource.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ImageList _ImageList1;

        internal virtual System.Windows.Forms.ImageList ImageList1
        {
            get
            {
                return _ImageList1;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ImageList1 = value;
            }
        }
    }
}
