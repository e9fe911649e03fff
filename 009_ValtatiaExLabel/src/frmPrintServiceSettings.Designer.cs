using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
namespace Valtatia.ExLabel
{
    [DesignerGenerated()]
    public partial class frmPrintServiceSettings : Form
    {
        private IContainer components;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("lblTitle")]
        private Label _lblTitle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnBrowseExLabelFile")]
        private Button _btnBrowseExLabelFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnBrowseWatchFolder")]
        private Button _btnBrowseWatchFolder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtFileExtension")]
        private TextBox _txtFileExtension;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtDefaultExLabelFile")]
        private TextBox _txtDefaultExLabelFile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label6")]
        private Label _Label6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtWatchFolder")]
        private TextBox _txtWatchFolder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("numInterval")]
        private NumericUpDown _numInterval;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label5")]
        private Label _Label5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label9")]
        private Label _Label9;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnSave")]
        private Button _btnSave;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnClose")]
        private Button _btnClose;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("FolderBrowserDialog1")]
        private FolderBrowserDialog _FolderBrowserDialog1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnTest")]
        private Button _btnTest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("OpenFileDialog1")]
        private OpenFileDialog _OpenFileDialog1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnBrouseExLabelFolder")]
        private Button _btnBrouseExLabelFolder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtExLabelFolder")]
        private TextBox _txtExLabelFolder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("chkEnableDetectLabelTemplate")]
        private CheckBox _chkEnableDetectLabelTemplate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("grpDetectExLabelTemplate")]
        private GroupBox _grpDetectExLabelTemplate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtPrinterDatafield")]
        private TextBox _txtPrinterDatafield;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label8")]
        private Label _Label8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("txtExLabelDatafield")]
        private TextBox _txtExLabelDatafield;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label7")]
        private Label _Label7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label11")]
        private Label _Label11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label10")]
        private Label _Label10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("Label12")]
        private Label _Label12;
        public frmPrintServiceSettings()
        {
            Load += new EventHandler(this.frmSettings_Load);
            this.InitializeComponent();
        }

        [DebuggerNonUserCode()]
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

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintServiceSettings));
            this.lblTitle = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBrowseExLabelFile = new System.Windows.Forms.Button();
            this.btnBrowseWatchFolder = new System.Windows.Forms.Button();
            this.txtFileExtension = new System.Windows.Forms.TextBox();
            this.txtDefaultExLabelFile = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.txtWatchFolder = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.numInterval = new System.Windows.Forms.NumericUpDown();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnTest = new System.Windows.Forms.Button();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnBrouseExLabelFolder = new System.Windows.Forms.Button();
            this.txtExLabelFolder = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.chkEnableDetectLabelTemplate = new System.Windows.Forms.CheckBox();
            this.grpDetectExLabelTemplate = new System.Windows.Forms.GroupBox();
            this.txtPrinterDatafield = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.txtExLabelDatafield = new System.Windows.Forms.TextBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numInterval).BeginInit();
            this.grpDetectExLabelTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, (FontStyle)(FontStyle.Bold), (GraphicsUnit)(GraphicsUnit.Point), (byte)(0));
            this.lblTitle.Location = new System.Drawing.Point(4, 19);
            this.lblTitle.Margin = new Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(792, 37);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "Print Service Settings";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.btnBrowseExLabelFile);
            this.GroupBox1.Controls.Add(this.btnBrowseWatchFolder);
            this.GroupBox1.Controls.Add(this.txtFileExtension);
            this.GroupBox1.Controls.Add(this.txtDefaultExLabelFile);
            this.GroupBox1.Controls.Add(this.Label4);
            this.GroupBox1.Controls.Add(this.Label6);
            this.GroupBox1.Controls.Add(this.Label3);
            this.GroupBox1.Controls.Add(this.txtWatchFolder);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Controls.Add(this.numInterval);
            this.GroupBox1.Controls.Add(this.Label5);
            this.GroupBox1.Controls.Add(this.Label9);
            this.GroupBox1.Location = new System.Drawing.Point(10, 60);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(778, 139);
            this.GroupBox1.TabIndex = 12;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "General";
            // 
            // btnBrowseExLabelFile
            // 
            this.btnBrowseExLabelFile.Location = new System.Drawing.Point(655, 99);
            this.btnBrowseExLabelFile.Name = "btnBrowseExLabelFile";
            this.btnBrowseExLabelFile.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseExLabelFile.TabIndex = 23;
            this.btnBrowseExLabelFile.Text = "...";
            this.btnBrowseExLabelFile.UseVisualStyleBackColor = true;
            // 
            // btnBrowseWatchFolder
            // 
            this.btnBrowseWatchFolder.Location = new System.Drawing.Point(655, 22);
            this.btnBrowseWatchFolder.Name = "btnBrowseWatchFolder";
            this.btnBrowseWatchFolder.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseWatchFolder.TabIndex = 24;
            this.btnBrowseWatchFolder.Text = "...";
            this.btnBrowseWatchFolder.UseVisualStyleBackColor = true;
            // 
            // txtFileExtension
            // 
            this.txtFileExtension.Location = new System.Drawing.Point(169, 50);
            this.txtFileExtension.Name = "txtFileExtension";
            this.txtFileExtension.Size = new System.Drawing.Size(69, 20);
            this.txtFileExtension.TabIndex = 20;
            // 
            // txtDefaultExLabelFile
            // 
            this.txtDefaultExLabelFile.Location = new System.Drawing.Point(169, 102);
            this.txtDefaultExLabelFile.Name = "txtDefaultExLabelFile";
            this.txtDefaultExLabelFile.Size = new System.Drawing.Size(480, 20);
            this.txtDefaultExLabelFile.TabIndex = 21;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(33, 53);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(75, 13);
            this.Label4.TabIndex = 16;
            this.Label4.Text = "File Extension:";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(33, 105);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(104, 13);
            this.Label6.TabIndex = 17;
            this.Label6.Text = "Default ExLabel File:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(33, 78);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(45, 13);
            this.Label3.TabIndex = 18;
            this.Label3.Text = "Interval:";
            // 
            // txtWatchFolder
            // 
            this.txtWatchFolder.Location = new System.Drawing.Point(169, 24);
            this.txtWatchFolder.Name = "txtWatchFolder";
            this.txtWatchFolder.Size = new System.Drawing.Size(480, 20);
            this.txtWatchFolder.TabIndex = 22;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(33, 27);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(71, 13);
            this.Label1.TabIndex = 19;
            this.Label1.Text = "Watch Folder";
            // 
            // numInterval
            // 
            this.numInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.numInterval.Location = new System.Drawing.Point(169, 76);
            this.numInterval.Maximum = new decimal(new int[] {
            2880,
            0,
            0,
            0});
            this.numInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new System.Drawing.Size(69, 20);
            this.numInterval.TabIndex = 13;
            this.numInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(244, 53);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(68, 13);
            this.Label5.TabIndex = 14;
            this.Label5.Text = "(csv, txt etc.)";
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(244, 78);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(53, 13);
            this.Label9.TabIndex = 15;
            this.Label9.Text = "second(s)";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnSave.Location = new System.Drawing.Point(632, 415);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnClose.Location = new System.Drawing.Point(713, 415);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(10, 415);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 15;
            this.btnTest.Text = "Test ";
            this.btnTest.UseVisualStyleBackColor = true;
            // 
            // OpenFileDialog1
            // 
            this.OpenFileDialog1.Filter = "ExLabel files|*.etl|All files|*.*";
            // 
            // btnBrouseExLabelFolder
            // 
            this.btnBrouseExLabelFolder.Location = new System.Drawing.Point(655, 17);
            this.btnBrouseExLabelFolder.Name = "btnBrouseExLabelFolder";
            this.btnBrouseExLabelFolder.Size = new System.Drawing.Size(75, 23);
            this.btnBrouseExLabelFolder.TabIndex = 27;
            this.btnBrouseExLabelFolder.Text = "...";
            this.btnBrouseExLabelFolder.UseVisualStyleBackColor = true;
            // 
            // txtExLabelFolder
            // 
            this.txtExLabelFolder.Location = new System.Drawing.Point(169, 19);
            this.txtExLabelFolder.Name = "txtExLabelFolder";
            this.txtExLabelFolder.Size = new System.Drawing.Size(480, 20);
            this.txtExLabelFolder.TabIndex = 26;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(33, 22);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(105, 13);
            this.Label2.TabIndex = 25;
            this.Label2.Text = "ExLabel Folder Path:";
            // 
            // chkEnableDetectLabelTemplate
            // 
            this.chkEnableDetectLabelTemplate.AutoSize = true;
            this.chkEnableDetectLabelTemplate.Location = new System.Drawing.Point(10, 218);
            this.chkEnableDetectLabelTemplate.Name = "chkEnableDetectLabelTemplate";
            this.chkEnableDetectLabelTemplate.Size = new System.Drawing.Size(235, 17);
            this.chkEnableDetectLabelTemplate.TabIndex = 16;
            this.chkEnableDetectLabelTemplate.Text = "Detect ExLabel Template From Data Source";
            this.chkEnableDetectLabelTemplate.UseVisualStyleBackColor = true;
            // 
            // grpDetectExLabelTemplate
            // 
            this.grpDetectExLabelTemplate.Controls.Add(this.txtPrinterDatafield);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label8);
            this.grpDetectExLabelTemplate.Controls.Add(this.txtExLabelDatafield);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label11);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label12);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label10);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label7);
            this.grpDetectExLabelTemplate.Controls.Add(this.btnBrouseExLabelFolder);
            this.grpDetectExLabelTemplate.Controls.Add(this.txtExLabelFolder);
            this.grpDetectExLabelTemplate.Controls.Add(this.Label2);
            this.grpDetectExLabelTemplate.Enabled = false;
            this.grpDetectExLabelTemplate.Location = new System.Drawing.Point(10, 241);
            this.grpDetectExLabelTemplate.Name = "grpDetectExLabelTemplate";
            this.grpDetectExLabelTemplate.Size = new System.Drawing.Size(778, 158);
            this.grpDetectExLabelTemplate.TabIndex = 17;
            this.grpDetectExLabelTemplate.TabStop = false;
            // 
            // txtPrinterDatafield
            // 
            this.txtPrinterDatafield.Location = new System.Drawing.Point(169, 111);
            this.txtPrinterDatafield.Name = "txtPrinterDatafield";
            this.txtPrinterDatafield.Size = new System.Drawing.Size(480, 20);
            this.txtPrinterDatafield.TabIndex = 31;
            // 
            // Label8
            // 
            this.Label8.Location = new System.Drawing.Point(33, 107);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(130, 33);
            this.Label8.TabIndex = 30;
            this.Label8.Text = "Get Printer Name From DataField:";
            // 
            // txtExLabelDatafield
            // 
            this.txtExLabelDatafield.Location = new System.Drawing.Point(169, 63);
            this.txtExLabelDatafield.Name = "txtExLabelDatafield";
            this.txtExLabelDatafield.Size = new System.Drawing.Size(480, 20);
            this.txtExLabelDatafield.TabIndex = 29;
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(166, 134);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(462, 13);
            this.Label11.TabIndex = 28;
            this.Label11.Text = "(Database filed contains Printer Name. Leave blank to use default printer from ExL" +
    "abel template.)";
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Location = new System.Drawing.Point(166, 42);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(221, 13);
            this.Label12.TabIndex = 28;
            this.Label12.Text = "(Path of folder contains all ExLabel templates)";
            // 
            // Label10
            // 
            this.Label10.AutoSize = true;
            this.Label10.Location = new System.Drawing.Point(166, 86);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(341, 13);
            this.Label10.TabIndex = 28;
            this.Label10.Text = "(Database filed contains ExLabel template name without file extension.)";
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(33, 59);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(130, 33);
            this.Label7.TabIndex = 28;
            this.Label7.Text = "Get ExLabel Template From DataField:";
            // 
            // frmPrintServiceSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.grpDetectExLabelTemplate);
            this.Controls.Add(this.chkEnableDetectLabelTemplate);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintServiceSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Service Settings";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.numInterval).EndInit();
            this.grpDetectExLabelTemplate.ResumeLayout(false);
            this.grpDetectExLabelTemplate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal virtual Label lblTitle
        {
            get
            {
                return this._lblTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblTitle = value;
            }
        }

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return this._GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox1 = value;
            }
        }

        internal virtual Button btnBrowseExLabelFile
        {
            get
            {
                return this._btnBrowseExLabelFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnBrowseExLabelFile_Click);
                if (this._btnBrowseExLabelFile != null)
                {
                    this._btnBrowseExLabelFile.Click -= value1;
                }

                this._btnBrowseExLabelFile = value;
                if (this._btnBrowseExLabelFile != null)
                {
                    this._btnBrowseExLabelFile.Click += value1;
                }
            }
        }

        internal virtual Button btnBrowseWatchFolder
        {
            get
            {
                return this._btnBrowseWatchFolder;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnBrowseWatchFolder_Click);
                if (this._btnBrowseWatchFolder != null)
                {
                    this._btnBrowseWatchFolder.Click -= value1;
                }

                this._btnBrowseWatchFolder = value;
                if (this._btnBrowseWatchFolder != null)
                {
                    this._btnBrowseWatchFolder.Click += value1;
                }
            }
        }

        internal virtual TextBox txtFileExtension
        {
            get
            {
                return this._txtFileExtension;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtFileExtension = value;
            }
        }

        internal virtual TextBox txtDefaultExLabelFile
        {
            get
            {
                return this._txtDefaultExLabelFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtDefaultExLabelFile = value;
            }
        }

        internal virtual Label Label4
        {
            get
            {
                return this._Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label4 = value;
            }
        }

        internal virtual Label Label6
        {
            get
            {
                return this._Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label6 = value;
            }
        }

        internal virtual Label Label3
        {
            get
            {
                return this._Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label3 = value;
            }
        }

        internal virtual TextBox txtWatchFolder
        {
            get
            {
                return this._txtWatchFolder;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtWatchFolder = value;
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return this._Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

        internal virtual NumericUpDown numInterval
        {
            get
            {
                return this._numInterval;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._numInterval = value;
            }
        }

        internal virtual Label Label5
        {
            get
            {
                return this._Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label5 = value;
            }
        }

        internal virtual Label Label9
        {
            get
            {
                return this._Label9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label9 = value;
            }
        }

        internal virtual Button btnSave
        {
            get
            {
                return this._btnSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnSave_Click);
                if (this._btnSave != null)
                {
                    this._btnSave.Click -= value1;
                }

                this._btnSave = value;
                if (this._btnSave != null)
                {
                    this._btnSave.Click += value1;
                }
            }
        }

        internal virtual Button btnClose
        {
            get
            {
                return this._btnClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnClose_Click);
                if (this._btnClose != null)
                {
                    this._btnClose.Click -= value1;
                }

                this._btnClose = value;
                if (this._btnClose != null)
                {
                    this._btnClose.Click += value1;
                }
            }
        }

        internal virtual FolderBrowserDialog FolderBrowserDialog1
        {
            get
            {
                return this._FolderBrowserDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._FolderBrowserDialog1 = value;
            }
        }

        internal virtual Button btnTest
        {
            get
            {
                return this._btnTest;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnTest_Click);
                if (this._btnTest != null)
                {
                    this._btnTest.Click -= value1;
                }

                this._btnTest = value;
                if (this._btnTest != null)
                {
                    this._btnTest.Click += value1;
                }
            }
        }

        internal virtual OpenFileDialog OpenFileDialog1
        {
            get
            {
                return this._OpenFileDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._OpenFileDialog1 = value;
            }
        }

        internal virtual Button btnBrouseExLabelFolder
        {
            get
            {
                return this._btnBrouseExLabelFolder;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btnBrouseExLabelFolder_Click);
                if (this._btnBrouseExLabelFolder != null)
                {
                    this._btnBrouseExLabelFolder.Click -= value1;
                }

                this._btnBrouseExLabelFolder = value;
                if (this._btnBrouseExLabelFolder != null)
                {
                    this._btnBrouseExLabelFolder.Click += value1;
                }
            }
        }

        internal virtual TextBox txtExLabelFolder
        {
            get
            {
                return this._txtExLabelFolder;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtExLabelFolder = value;
            }
        }

        internal virtual Label Label2
        {
            get
            {
                return this._Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }

        internal virtual CheckBox chkEnableDetectLabelTemplate
        {
            get
            {
                return this._chkEnableDetectLabelTemplate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chkEnableDetectLabelTemplate_CheckedChanged);
                if (this._chkEnableDetectLabelTemplate != null)
                {
                    this._chkEnableDetectLabelTemplate.CheckedChanged -= value1;
                }

                this._chkEnableDetectLabelTemplate = value;
                if (this._chkEnableDetectLabelTemplate != null)
                {
                    this._chkEnableDetectLabelTemplate.CheckedChanged += value1;
                }
            }
        }

        internal virtual GroupBox grpDetectExLabelTemplate
        {
            get
            {
                return this._grpDetectExLabelTemplate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._grpDetectExLabelTemplate = value;
            }
        }

        internal virtual TextBox txtPrinterDatafield
        {
            get
            {
                return this._txtPrinterDatafield;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtPrinterDatafield = value;
            }
        }

        internal virtual Label Label8
        {
            get
            {
                return this._Label8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label8 = value;
            }
        }

        internal virtual TextBox txtExLabelDatafield
        {
            get
            {
                return this._txtExLabelDatafield;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtExLabelDatafield = value;
            }
        }

        internal virtual Label Label7
        {
            get
            {
                return this._Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label7 = value;
            }
        }

        internal virtual Label Label11
        {
            get
            {
                return this._Label11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label11 = value;
            }
        }

        internal virtual Label Label10
        {
            get
            {
                return this._Label10;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label10 = value;
            }
        }

        internal virtual Label Label12
        {
            get
            {
                return this._Label12;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label12 = value;
            }
        }
    }
}
