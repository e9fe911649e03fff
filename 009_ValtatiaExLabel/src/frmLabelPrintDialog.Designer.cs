namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmLabelPrintDialog : global::System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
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

        //Required by the Windows Form Designer

        private global::System.ComponentModel.IContainer components;
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmLabelPrintDialog));
            this.tcContainer = new global::System.Windows.Forms.TabControl();
            this.tpGeneral = new global::System.Windows.Forms.TabPage();
            this.GroupBox3 = new global::System.Windows.Forms.GroupBox();
            this.txtNumCopies = new global::System.Windows.Forms.TextBox();
            this.btnNumOfCopiesProp = new global::System.Windows.Forms.Button();
            this.numCopies = new global::System.Windows.Forms.NumericUpDown();
            this.Label1 = new global::System.Windows.Forms.Label();
            this.GroupBox1 = new global::System.Windows.Forms.GroupBox();
            this.lblPrinterDriver = new global::System.Windows.Forms.Label();
            this.lblPrinterPort = new global::System.Windows.Forms.Label();
            this.lblPrinterStatus = new global::System.Windows.Forms.Label();
            this.Label9 = new global::System.Windows.Forms.Label();
            this.Label7 = new global::System.Windows.Forms.Label();
            this.Label6 = new global::System.Windows.Forms.Label();
            this.txtPONumber = new global::System.Windows.Forms.TextBox();
            this.btnAutoDetectPrinterLanguage = new global::System.Windows.Forms.Button();
            this.numDPI = new global::System.Windows.Forms.NumericUpDown();
            this.lblPONumberLabel = new global::System.Windows.Forms.Label();
            this.Label5 = new global::System.Windows.Forms.Label();
            this.cboPrinterLanguage = new global::System.Windows.Forms.ComboBox();
            this.Label3 = new global::System.Windows.Forms.Label();
            this.chkPrintAsGraphic = new global::System.Windows.Forms.CheckBox();
            this.btnDocumentProperties = new global::System.Windows.Forms.Button();
            this.cboPrinter = new global::System.Windows.Forms.ComboBox();
            this.Label2 = new global::System.Windows.Forms.Label();
            this.tpLabelProperties = new global::System.Windows.Forms.TabPage();
            this.chkOveridePrinterSettings = new global::System.Windows.Forms.CheckBox();
            this.grpMediaSettings = new global::System.Windows.Forms.GroupBox();
            this.cboPrintMethod = new global::System.Windows.Forms.ComboBox();
            this.Label4 = new global::System.Windows.Forms.Label();
            this.ilImages = new global::System.Windows.Forms.ImageList(this.components);
            this.btnPrint = new global::System.Windows.Forms.Button();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.Button1 = new global::System.Windows.Forms.Button();
            this.tcContainer.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.numCopies).BeginInit();
            this.GroupBox1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.numDPI).BeginInit();
            this.tpLabelProperties.SuspendLayout();
            this.grpMediaSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcContainer
            // 
            this.tcContainer.Anchor = ((global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right));
            this.tcContainer.Controls.Add(this.tpGeneral);
            this.tcContainer.Controls.Add(this.tpLabelProperties);
            this.tcContainer.Location = new global::System.Drawing.Point(12, 12);
            this.tcContainer.Name = "tcContainer";
            this.tcContainer.SelectedIndex = 0;
            this.tcContainer.Size = new global::System.Drawing.Size(491, 376);
            this.tcContainer.TabIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.GroupBox3);
            this.tpGeneral.Controls.Add(this.GroupBox1);
            this.tpGeneral.Location = new global::System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new global::System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new global::System.Drawing.Size(483, 350);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // GroupBox3
            // 
            this.GroupBox3.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.GroupBox3.Controls.Add(this.txtNumCopies);
            this.GroupBox3.Controls.Add(this.btnNumOfCopiesProp);
            this.GroupBox3.Controls.Add(this.numCopies);
            this.GroupBox3.Controls.Add(this.Label1);
            this.GroupBox3.Location = new global::System.Drawing.Point(8, 272);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new global::System.Drawing.Size(469, 72);
            this.GroupBox3.TabIndex = 1;
            this.GroupBox3.TabStop = false;
            // 
            // txtNumCopies
            // 
            this.txtNumCopies.Enabled = false;
            this.txtNumCopies.ForeColor = global::System.Drawing.SystemColors.GrayText;
            this.txtNumCopies.Location = new global::System.Drawing.Point(110, 19);
            this.txtNumCopies.Name = "txtNumCopies";
            this.txtNumCopies.Size = new global::System.Drawing.Size(331, 20);
            this.txtNumCopies.TabIndex = 3;
            // 
            // btnNumOfCopiesProp
            // 
            this.btnNumOfCopiesProp.BackColor = global::System.Drawing.Color.Transparent;
            this.btnNumOfCopiesProp.BackgroundImage = global::Valtatia.ExLabel.My.Resources.Resources.form16;
            this.btnNumOfCopiesProp.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.btnNumOfCopiesProp.FlatAppearance.BorderSize = 0;
            this.btnNumOfCopiesProp.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnNumOfCopiesProp.Location = new global::System.Drawing.Point(441, 18);
            this.btnNumOfCopiesProp.Margin = new global::System.Windows.Forms.Padding(0);
            this.btnNumOfCopiesProp.Name = "btnNumOfCopiesProp";
            this.btnNumOfCopiesProp.Size = new global::System.Drawing.Size(22, 22);
            this.btnNumOfCopiesProp.TabIndex = 2;
            this.btnNumOfCopiesProp.UseVisualStyleBackColor = false;
            // 
            // numCopies
            // 
            this.numCopies.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.numCopies.Location = new global::System.Drawing.Point(110, 19);
            this.numCopies.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new global::System.Drawing.Size(331, 20);
            this.numCopies.TabIndex = 1;
            this.numCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new global::System.Drawing.Point(5, 21);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(93, 13);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Number of copies:";
            // 
            // GroupBox1
            // 
            this.GroupBox1.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.GroupBox1.Controls.Add(this.lblPrinterDriver);
            this.GroupBox1.Controls.Add(this.lblPrinterPort);
            this.GroupBox1.Controls.Add(this.lblPrinterStatus);
            this.GroupBox1.Controls.Add(this.Label9);
            this.GroupBox1.Controls.Add(this.Label7);
            this.GroupBox1.Controls.Add(this.Label6);
            this.GroupBox1.Controls.Add(this.txtPONumber);
            this.GroupBox1.Controls.Add(this.btnAutoDetectPrinterLanguage);
            this.GroupBox1.Controls.Add(this.numDPI);
            this.GroupBox1.Controls.Add(this.cboPrinterLanguage);
            this.GroupBox1.Controls.Add(this.lblPONumberLabel);
            this.GroupBox1.Controls.Add(this.Label5);
            this.GroupBox1.Controls.Add(this.Label3);
            this.GroupBox1.Controls.Add(this.chkPrintAsGraphic);
            this.GroupBox1.Controls.Add(this.btnDocumentProperties);
            this.GroupBox1.Controls.Add(this.cboPrinter);
            this.GroupBox1.Controls.Add(this.Label2);
            this.GroupBox1.Location = new global::System.Drawing.Point(6, 6);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new global::System.Drawing.Size(471, 260);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Select Printer";
            // 
            // lblPrinterDriver
            // 
            this.lblPrinterDriver.AutoSize = true;
            this.lblPrinterDriver.Location = new global::System.Drawing.Point(107, 80);
            this.lblPrinterDriver.Name = "lblPrinterDriver";
            this.lblPrinterDriver.Size = new global::System.Drawing.Size(16, 13);
            this.lblPrinterDriver.TabIndex = 9;
            this.lblPrinterDriver.Text = "...";
            // 
            // lblPrinterPort
            // 
            this.lblPrinterPort.AutoSize = true;
            this.lblPrinterPort.Location = new global::System.Drawing.Point(107, 105);
            this.lblPrinterPort.Name = "lblPrinterPort";
            this.lblPrinterPort.Size = new global::System.Drawing.Size(16, 13);
            this.lblPrinterPort.TabIndex = 9;
            this.lblPrinterPort.Text = "...";
            // 
            // lblPrinterStatus
            // 
            this.lblPrinterStatus.AutoSize = true;
            this.lblPrinterStatus.Location = new global::System.Drawing.Point(107, 55);
            this.lblPrinterStatus.Name = "lblPrinterStatus";
            this.lblPrinterStatus.Size = new global::System.Drawing.Size(16, 13);
            this.lblPrinterStatus.TabIndex = 9;
            this.lblPrinterStatus.Text = "...";
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new global::System.Drawing.Point(11, 80);
            this.Label9.Name = "Label9";
            this.Label9.Size = new global::System.Drawing.Size(69, 13);
            this.Label9.TabIndex = 9;
            this.Label9.Text = "Driver Name:";
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new global::System.Drawing.Point(11, 105);
            this.Label7.Name = "Label7";
            this.Label7.Size = new global::System.Drawing.Size(29, 13);
            this.Label7.TabIndex = 9;
            this.Label7.Text = "Port:";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new global::System.Drawing.Point(11, 55);
            this.Label6.Name = "Label6";
            this.Label6.Size = new global::System.Drawing.Size(40, 13);
            this.Label6.TabIndex = 9;
            this.Label6.Text = "Status:";
            // 
            // txtPONumber
            // 
            this.txtPONumber.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.txtPONumber.ForeColor = global::System.Drawing.Color.Red;
            this.txtPONumber.Location = new global::System.Drawing.Point(110, 229);
            this.txtPONumber.Name = "txtPONumber";
            this.txtPONumber.Size = new global::System.Drawing.Size(333, 20);
            this.txtPONumber.TabIndex = 8;
            this.txtPONumber.Visible = false;
            // 
            // btnAutoDetectPrinterLanguage
            // 
            this.btnAutoDetectPrinterLanguage.Location = new global::System.Drawing.Point(257, 130);
            this.btnAutoDetectPrinterLanguage.Name = "btnAutoDetectPrinterLanguage";
            this.btnAutoDetectPrinterLanguage.Size = new global::System.Drawing.Size(208, 23);
            this.btnAutoDetectPrinterLanguage.TabIndex = 7;
            this.btnAutoDetectPrinterLanguage.Text = "Detect Printer Language and DPI";
            this.btnAutoDetectPrinterLanguage.UseVisualStyleBackColor = true;
            // 
            // numDPI
            // 
            this.numDPI.Location = new global::System.Drawing.Point(110, 187);
            this.numDPI.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numDPI.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDPI.Name = "numDPI";
            this.numDPI.Size = new global::System.Drawing.Size(120, 20);
            this.numDPI.TabIndex = 6;
            this.numDPI.Value = new decimal(new int[] {
            203,
            0,
            0,
            0});
            // 
            // lblPONumberLabel
            // 
            this.lblPONumberLabel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.lblPONumberLabel.AutoSize = true;
            this.lblPONumberLabel.ForeColor = global::System.Drawing.Color.Red;
            this.lblPONumberLabel.Location = new global::System.Drawing.Point(11, 232);
            this.lblPONumberLabel.Name = "lblPONumberLabel";
            this.lblPONumberLabel.Size = new global::System.Drawing.Size(94, 13);
            this.lblPONumberLabel.TabIndex = 5;
            this.lblPONumberLabel.Text = "Purchase Order #:";
            this.lblPONumberLabel.Visible = false;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new global::System.Drawing.Point(11, 189);
            this.Label5.Name = "Label5";
            this.Label5.Size = new global::System.Drawing.Size(61, 13);
            this.Label5.TabIndex = 5;
            this.Label5.Text = "Printer DPI:";
            // 
            // cboPrinterLanguage
            // 
            this.cboPrinterLanguage.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinterLanguage.FormattingEnabled = true;
            this.cboPrinterLanguage.Location = new global::System.Drawing.Point(110, 157);
            this.cboPrinterLanguage.Name = "cboPrinterLanguage";
            this.cboPrinterLanguage.Size = new global::System.Drawing.Size(355, 21);
            this.cboPrinterLanguage.TabIndex = 5;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new global::System.Drawing.Point(11, 160);
            this.Label3.Name = "Label3";
            this.Label3.Size = new global::System.Drawing.Size(91, 13);
            this.Label3.TabIndex = 5;
            this.Label3.Text = "Printer Language:";
            // 
            // chkPrintAsGraphic
            // 
            this.chkPrintAsGraphic.AutoSize = true;
            this.chkPrintAsGraphic.Location = new global::System.Drawing.Point(110, 134);
            this.chkPrintAsGraphic.Name = "chkPrintAsGraphic";
            this.chkPrintAsGraphic.Size = new global::System.Drawing.Size(101, 17);
            this.chkPrintAsGraphic.TabIndex = 3;
            this.chkPrintAsGraphic.Text = "Print as Graphic";
            this.chkPrintAsGraphic.UseVisualStyleBackColor = true;
            // 
            // btnDocumentProperties
            // 
            this.btnDocumentProperties.Location = new global::System.Drawing.Point(323, 54);
            this.btnDocumentProperties.Name = "btnDocumentProperties";
            this.btnDocumentProperties.Size = new global::System.Drawing.Size(142, 23);
            this.btnDocumentProperties.TabIndex = 4;
            this.btnDocumentProperties.Text = "Document Properties..";
            this.btnDocumentProperties.UseVisualStyleBackColor = true;
            this.btnDocumentProperties.Visible = false;
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.FormattingEnabled = true;
            this.cboPrinter.Location = new global::System.Drawing.Point(110, 27);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new global::System.Drawing.Size(355, 21);
            this.cboPrinter.TabIndex = 2;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new global::System.Drawing.Point(11, 30);
            this.Label2.Name = "Label2";
            this.Label2.Size = new global::System.Drawing.Size(38, 13);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Name:";
            // 
            // tpLabelProperties
            // 
            this.tpLabelProperties.Controls.Add(this.chkOveridePrinterSettings);
            this.tpLabelProperties.Controls.Add(this.grpMediaSettings);
            this.tpLabelProperties.Location = new global::System.Drawing.Point(4, 22);
            this.tpLabelProperties.Name = "tpLabelProperties";
            this.tpLabelProperties.Padding = new global::System.Windows.Forms.Padding(3);
            this.tpLabelProperties.Size = new global::System.Drawing.Size(483, 350);
            this.tpLabelProperties.TabIndex = 1;
            this.tpLabelProperties.Text = "Label Properties";
            this.tpLabelProperties.UseVisualStyleBackColor = true;
            // 
            // chkOveridePrinterSettings
            // 
            this.chkOveridePrinterSettings.AutoSize = true;
            this.chkOveridePrinterSettings.Location = new global::System.Drawing.Point(6, 12);
            this.chkOveridePrinterSettings.Name = "chkOveridePrinterSettings";
            this.chkOveridePrinterSettings.Size = new global::System.Drawing.Size(142, 17);
            this.chkOveridePrinterSettings.TabIndex = 10;
            this.chkOveridePrinterSettings.Text = "Overwite Printer Settings";
            this.chkOveridePrinterSettings.UseVisualStyleBackColor = true;
            // 
            // grpMediaSettings
            // 
            this.grpMediaSettings.Controls.Add(this.cboPrintMethod);
            this.grpMediaSettings.Controls.Add(this.Label4);
            this.grpMediaSettings.Enabled = false;
            this.grpMediaSettings.Location = new global::System.Drawing.Point(6, 35);
            this.grpMediaSettings.Name = "grpMediaSettings";
            this.grpMediaSettings.Size = new global::System.Drawing.Size(469, 68);
            this.grpMediaSettings.TabIndex = 9;
            this.grpMediaSettings.TabStop = false;
            this.grpMediaSettings.Text = "Media Settings";
            // 
            // cboPrintMethod
            // 
            this.cboPrintMethod.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrintMethod.FormattingEnabled = true;
            this.cboPrintMethod.Location = new global::System.Drawing.Point(110, 27);
            this.cboPrintMethod.Name = "cboPrintMethod";
            this.cboPrintMethod.Size = new global::System.Drawing.Size(353, 21);
            this.cboPrintMethod.TabIndex = 8;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new global::System.Drawing.Point(11, 30);
            this.Label4.Name = "Label4";
            this.Label4.Size = new global::System.Drawing.Size(70, 13);
            this.Label4.TabIndex = 7;
            this.Label4.Text = "Print Method:";
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = (global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream"));
            this.ilImages.TransparentColor = global::System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "Printer");
            this.ilImages.Images.SetKeyName(1, "PrinterDefault");
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new global::System.Drawing.Point(347, 394);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new global::System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "&Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new global::System.Drawing.Point(428, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Button1
            // 
            this.Button1.Image = global::Valtatia.ExLabel.My.Resources.Resources.form16;
            this.Button1.Location = new global::System.Drawing.Point(404, 15);
            this.Button1.Name = "Button1";
            this.Button1.Size = new global::System.Drawing.Size(35, 24);
            this.Button1.TabIndex = 2;
            this.Button1.UseVisualStyleBackColor = true;
            // 
            // frmLabelPrintDialog
            // 
            this.AcceptButton = this.btnPrint;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new global::System.Drawing.Size(515, 429);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.tcContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLabelPrintDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print";
            this.tcContainer.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox3.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.numCopies).EndInit();
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.numDPI).EndInit();
            this.tpLabelProperties.ResumeLayout(false);
            this.tpLabelProperties.PerformLayout();
            this.grpMediaSettings.ResumeLayout(false);
            this.grpMediaSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        private global::System.Windows.Forms.TabControl _tcContainer;

        private global::System.Windows.Forms.TabControl tcContainer
        {
            get
            {
                return _tcContainer;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tcContainer = value;
            }
        }
        private global::System.Windows.Forms.TabPage _tpGeneral;

        private global::System.Windows.Forms.TabPage tpGeneral
        {
            get
            {
                return _tpGeneral;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tpGeneral = value;
            }
        }
        private global::System.Windows.Forms.Button _btnPrint;

        private global::System.Windows.Forms.Button btnPrint
        {
            get
            {
                return _btnPrint;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(btnPrint_Click);
                if (_btnPrint != null)
                {
                    _btnPrint.Click -= eventHandler;
                }

                _btnPrint = value;
                if (_btnPrint != null)
                {
                    _btnPrint.Click += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.Button _btnCancel;

        private global::System.Windows.Forms.Button btnCancel
        {
            get
            {
                return _btnCancel;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(btnCancel_Click);
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= eventHandler;
                }

                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.GroupBox _GroupBox1;

        private global::System.Windows.Forms.GroupBox GroupBox1
        {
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
        private global::System.Windows.Forms.GroupBox _GroupBox3;

        private global::System.Windows.Forms.GroupBox GroupBox3
        {
            get
            {
                return _GroupBox3;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }
        private global::System.Windows.Forms.NumericUpDown _numCopies;

        private global::System.Windows.Forms.NumericUpDown numCopies
        {
            get
            {
                return _numCopies;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _numCopies = value;
            }
        }
        private global::System.Windows.Forms.Label _Label1;

        private global::System.Windows.Forms.Label Label1
        {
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
        private global::System.Windows.Forms.ImageList _ilImages;

        internal virtual global::System.Windows.Forms.ImageList ilImages
        {
            get
            {
                return _ilImages;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ilImages = value;
            }
        }
        private global::System.Windows.Forms.ComboBox _cboPrinter;

        internal virtual global::System.Windows.Forms.ComboBox cboPrinter
        {
            get
            {
                return _cboPrinter;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(cboPrinter_SelectedIndexChanged);
                if (_cboPrinter != null)
                {
                    _cboPrinter.SelectedIndexChanged -= eventHandler;
                }

                _cboPrinter = value;
                if (_cboPrinter != null)
                {
                    _cboPrinter.SelectedIndexChanged += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.Label _Label2;

        private global::System.Windows.Forms.Label Label2
        {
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
        private global::System.Windows.Forms.Button _btnDocumentProperties;

        internal virtual global::System.Windows.Forms.Button btnDocumentProperties
        {
            get
            {
                return _btnDocumentProperties;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(btnDocumentProperties_Click);
                if (_btnDocumentProperties != null)
                {
                    _btnDocumentProperties.Click -= eventHandler;
                }

                _btnDocumentProperties = value;
                if (_btnDocumentProperties != null)
                {
                    _btnDocumentProperties.Click += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.CheckBox _chkPrintAsGraphic;

        internal virtual global::System.Windows.Forms.CheckBox chkPrintAsGraphic
        {
            get
            {
                return _chkPrintAsGraphic;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var changedEventHandler = new global::System.EventHandler(chkPrintAsGraphic_CheckedChanged);
                if (_chkPrintAsGraphic != null)
                {
                    _chkPrintAsGraphic.CheckedChanged -= changedEventHandler;
                }

                _chkPrintAsGraphic = value;
                if (_chkPrintAsGraphic != null)
                {
                    _chkPrintAsGraphic.CheckedChanged += changedEventHandler;
                }
            }
        }
        private global::System.Windows.Forms.ComboBox _cboPrinterLanguage;

        internal virtual global::System.Windows.Forms.ComboBox cboPrinterLanguage
        {
            get
            {
                return _cboPrinterLanguage;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cboPrinterLanguage = value;
            }
        }
        private global::System.Windows.Forms.Label _Label3;

        private global::System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }
        private global::System.Windows.Forms.TabPage _tpLabelProperties;

        internal virtual global::System.Windows.Forms.TabPage tpLabelProperties
        {
            get
            {
                return _tpLabelProperties;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tpLabelProperties = value;
            }
        }
        private global::System.Windows.Forms.GroupBox _grpMediaSettings;

        internal virtual global::System.Windows.Forms.GroupBox grpMediaSettings
        {
            get
            {
                return _grpMediaSettings;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _grpMediaSettings = value;
            }
        }
        private global::System.Windows.Forms.ComboBox _cboPrintMethod;

        internal virtual global::System.Windows.Forms.ComboBox cboPrintMethod
        {
            get
            {
                return _cboPrintMethod;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cboPrintMethod = value;
            }
        }
        private global::System.Windows.Forms.Label _Label4;

        private global::System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }
        private global::System.Windows.Forms.CheckBox _chkOveridePrinterSettings;

        internal virtual global::System.Windows.Forms.CheckBox chkOveridePrinterSettings
        {
            get
            {
                return _chkOveridePrinterSettings;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var changedEventHandler = new global::System.EventHandler(chkOveridePrinterSettings_CheckedChanged);
                if (_chkOveridePrinterSettings != null)
                {
                    _chkOveridePrinterSettings.CheckedChanged -= changedEventHandler;
                }

                _chkOveridePrinterSettings = value;
                if (_chkOveridePrinterSettings != null)
                {
                    _chkOveridePrinterSettings.CheckedChanged += changedEventHandler;
                }
            }
        }
        private global::System.Windows.Forms.NumericUpDown _numDPI;

        internal virtual global::System.Windows.Forms.NumericUpDown numDPI
        {
            get
            {
                return _numDPI;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _numDPI = value;
            }
        }
        private global::System.Windows.Forms.Label _Label5;

        private global::System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }
        private global::System.Windows.Forms.Button _btnAutoDetectPrinterLanguage;

        internal virtual global::System.Windows.Forms.Button btnAutoDetectPrinterLanguage
        {
            get
            {
                return _btnAutoDetectPrinterLanguage;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(btnAutoDetectDPI_Click);
                if (_btnAutoDetectPrinterLanguage != null)
                {
                    _btnAutoDetectPrinterLanguage.Click -= eventHandler;
                }

                _btnAutoDetectPrinterLanguage = value;
                if (_btnAutoDetectPrinterLanguage != null)
                {
                    _btnAutoDetectPrinterLanguage.Click += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.Button _btnNumOfCopiesProp;

        internal virtual global::System.Windows.Forms.Button btnNumOfCopiesProp
        {
            get
            {
                return _btnNumOfCopiesProp;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new global::System.EventHandler(btnNumOfCopiesProp_Click);
                if (_btnNumOfCopiesProp != null)
                {
                    _btnNumOfCopiesProp.Click -= eventHandler;
                }

                _btnNumOfCopiesProp = value;
                if (_btnNumOfCopiesProp != null)
                {
                    _btnNumOfCopiesProp.Click += eventHandler;
                }
            }
        }
        private global::System.Windows.Forms.Button _Button1;

        internal virtual global::System.Windows.Forms.Button Button1
        {
            get
            {
                return _Button1;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Button1 = value;
            }
        }
        private global::System.Windows.Forms.TextBox _txtNumCopies;

        internal virtual global::System.Windows.Forms.TextBox txtNumCopies
        {
            get
            {
                return _txtNumCopies;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtNumCopies = value;
            }
        }
        private global::System.Windows.Forms.Label _lblPONumberLabel;

        private global::System.Windows.Forms.Label lblPONumberLabel
        {
            get
            {
                return _lblPONumberLabel;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblPONumberLabel = value;
            }
        }
        private global::System.Windows.Forms.TextBox _txtPONumber;

        internal virtual global::System.Windows.Forms.TextBox txtPONumber
        {
            get
            {
                return _txtPONumber;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtPONumber = value;
            }
        }
        private global::System.Windows.Forms.Label _lblPrinterStatus;

        internal virtual global::System.Windows.Forms.Label lblPrinterStatus
        {
            get
            {
                return _lblPrinterStatus;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblPrinterStatus = value;
            }
        }
        private global::System.Windows.Forms.Label _Label6;

        internal virtual global::System.Windows.Forms.Label Label6
        {
            get
            {
                return _Label6;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }
        private global::System.Windows.Forms.Label _lblPrinterDriver;

        internal virtual global::System.Windows.Forms.Label lblPrinterDriver
        {
            get
            {
                return _lblPrinterDriver;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblPrinterDriver = value;
            }
        }
        private global::System.Windows.Forms.Label _lblPrinterPort;

        internal virtual global::System.Windows.Forms.Label lblPrinterPort
        {
            get
            {
                return _lblPrinterPort;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblPrinterPort = value;
            }
        }
        private global::System.Windows.Forms.Label _Label9;

        internal virtual global::System.Windows.Forms.Label Label9
        {
            get
            {
                return _Label9;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }
        private global::System.Windows.Forms.Label _Label7;

        internal virtual global::System.Windows.Forms.Label Label7
        {
            get
            {
                return _Label7;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }
    }
}
