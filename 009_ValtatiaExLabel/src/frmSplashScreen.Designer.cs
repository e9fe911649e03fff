namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public sealed partial class frmSplashScreen : global::System.Windows.Forms.Form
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
            components = new global::System.ComponentModel.Container();
            lblCopyright = new global::System.Windows.Forms.Label();
            lblCopyrightCompany = new global::System.Windows.Forms.Label();
            lblVersion = new global::System.Windows.Forms.Label();
            lblCopyrightStatement = new global::System.Windows.Forms.Label();
            lblCompany = new global::System.Windows.Forms.Label();
            lblProduct = new global::System.Windows.Forms.Label();
            tmrClose = new global::System.Windows.Forms.Timer(components);
            Label1 = new global::System.Windows.Forms.Label();
            Label2 = new global::System.Windows.Forms.Label();
            prbLoading = new global::System.Windows.Forms.ProgressBar();
            GroupBox1 = new global::System.Windows.Forms.GroupBox();
            PictureBox1 = new global::System.Windows.Forms.PictureBox();
            GroupBox1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblCopyright
            // 
            lblCopyright.AutoSize = true;
            lblCopyright.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            lblCopyright.Location = new global::System.Drawing.Point(320, 144);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new global::System.Drawing.Size(76, 20);
            lblCopyright.TabIndex = 1;
            lblCopyright.Text = "Copyright";
            // 
            // lblCopyrightCompany
            // 
            lblCopyrightCompany.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            lblCopyrightCompany.Location = new global::System.Drawing.Point(320, 164);
            lblCopyrightCompany.Name = "lblCopyrightCompany";
            lblCopyrightCompany.Size = new global::System.Drawing.Size(160, 20);
            lblCopyrightCompany.TabIndex = 2;
            lblCopyrightCompany.Text = "...";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            lblVersion.Location = new global::System.Drawing.Point(320, 108);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new global::System.Drawing.Size(24, 20);
            lblVersion.TabIndex = 3;
            lblVersion.Text = "...";
            // 
            // lblCopyrightStatement
            // 
            lblCopyrightStatement.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            lblCopyrightStatement.Location = new global::System.Drawing.Point(12, 133);
            lblCopyrightStatement.Name = "lblCopyrightStatement";
            lblCopyrightStatement.Size = new global::System.Drawing.Size(302, 60);
            lblCopyrightStatement.TabIndex = 4;
            lblCopyrightStatement.Text = "This program is protected by international copyright laws. Do not make illegal copies of this program.";
            // 
            // lblCompany
            // 
            lblCompany.AutoSize = true;
            lblCompany.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            lblCompany.Location = new global::System.Drawing.Point(133, 42);
            lblCompany.Name = "lblCompany";
            lblCompany.Size = new global::System.Drawing.Size(24, 20);
            lblCompany.TabIndex = 7;
            lblCompany.Text = "...";
            // 
            // lblProduct
            // 
            lblProduct.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 20.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            lblProduct.Location = new global::System.Drawing.Point(131, 73);
            lblProduct.Name = "lblProduct";
            lblProduct.Size = new global::System.Drawing.Size(183, 40);
            lblProduct.TabIndex = 8;
            lblProduct.Text = "...";
            // 
            // tmrClose
            // 
            tmrClose.Enabled = true;
            tmrClose.Interval = 3000;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            Label1.Location = new global::System.Drawing.Point(320, 88);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(63, 20);
            Label1.TabIndex = 9;
            Label1.Text = "Version";
            // 
            // Label2
            // 
            Label2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            Label2.Location = new global::System.Drawing.Point(12, 202);
            Label2.Name = "Label2";
            Label2.Size = new global::System.Drawing.Size(80, 24);
            Label2.TabIndex = 30;
            Label2.Text = "Loading...";
            // 
            // prbLoading
            // 
            prbLoading.Location = new global::System.Drawing.Point(92, 202);
            prbLoading.Name = "prbLoading";
            prbLoading.Size = new global::System.Drawing.Size(392, 23);
            prbLoading.Step = 1;
            prbLoading.TabIndex = 29;
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(PictureBox1);
            GroupBox1.Controls.Add(lblProduct);
            GroupBox1.Controls.Add(Label2);
            GroupBox1.Controls.Add(lblCopyright);
            GroupBox1.Controls.Add(prbLoading);
            GroupBox1.Controls.Add(lblCopyrightCompany);
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Controls.Add(lblVersion);
            GroupBox1.Controls.Add(lblCopyrightStatement);
            GroupBox1.Controls.Add(lblCompany);
            GroupBox1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            GroupBox1.Location = new global::System.Drawing.Point(0, 0);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new global::System.Drawing.Size(494, 251);
            GroupBox1.TabIndex = 31;
            GroupBox1.TabStop = false;
            // 
            // PictureBox1
            // 
            PictureBox1.Image = global::Valtatia.ExLabel.My.Resources.Resources.logo_no_bg_128;
            PictureBox1.Location = new global::System.Drawing.Point(15, 21);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new global::System.Drawing.Size(100, 100);
            PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PictureBox1.TabIndex = 31;
            PictureBox1.TabStop = false;
            // 
            // frmSplashScreen
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(494, 251);
            ControlBox = false;
            Controls.Add(GroupBox1);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSplashScreen";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            TopMost = true;
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
        }

        private global::System.Windows.Forms.Label _lblCopyright;

        internal global::System.Windows.Forms.Label lblCopyright
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblCopyright;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCopyright = value;
            }
        }

        private global::System.Windows.Forms.Label _lblCopyrightCompany;

        internal global::System.Windows.Forms.Label lblCopyrightCompany
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblCopyrightCompany;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCopyrightCompany = value;
            }
        }

        private global::System.Windows.Forms.Label _lblVersion;

        internal global::System.Windows.Forms.Label lblVersion
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblVersion;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblVersion = value;
            }
        }

        private global::System.Windows.Forms.Label _lblCopyrightStatement;

        internal global::System.Windows.Forms.Label lblCopyrightStatement
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblCopyrightStatement;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCopyrightStatement = value;
            }
        }

        private global::System.Windows.Forms.Label _lblCompany;

        internal global::System.Windows.Forms.Label lblCompany
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblCompany;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCompany = value;
            }
        }

        private global::System.Windows.Forms.Label _lblProduct;

        internal global::System.Windows.Forms.Label lblProduct
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _lblProduct;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblProduct = value;
            }
        }

        private global::System.Windows.Forms.Timer _tmrClose;

        internal global::System.Windows.Forms.Timer tmrClose
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _tmrClose;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var handler = new global::System.EventHandler(tmrClose_Tick);
                if (_tmrClose is not null)
                {
                    _tmrClose.Tick -= handler;
                }

                _tmrClose = value;
                if (_tmrClose is not null)
                {
                    _tmrClose.Tick += handler;
                }
            }
        }

        private global::System.Windows.Forms.Label _Label1;

        internal global::System.Windows.Forms.Label Label1
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _Label1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private global::System.Windows.Forms.Label _Label2;

        internal global::System.Windows.Forms.Label Label2
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _Label2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private global::System.Windows.Forms.ProgressBar _prbLoading;

        internal global::System.Windows.Forms.ProgressBar prbLoading
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _prbLoading;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _prbLoading = value;
            }
        }

        private global::System.Windows.Forms.GroupBox _GroupBox1;

        internal global::System.Windows.Forms.GroupBox GroupBox1
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private global::System.Windows.Forms.PictureBox _PictureBox1;

        internal global::System.Windows.Forms.PictureBox PictureBox1
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _PictureBox1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }
    }
}
