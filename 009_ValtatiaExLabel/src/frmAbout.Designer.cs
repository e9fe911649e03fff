using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public sealed partial class frmAbout : Form
    {
        private System.ComponentModel.IContainer components;

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        internal Button OKButton { get; private set; }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.OKButton = new Button();
            this.OKButton.Click += this.OKButton_Click;
            this.lblVersion = new Label();
            this.lblCopyright = new Label();
            this.PictureBox1 = new PictureBox();
            this.lblProductName = new Label();
            this.btnCheckForUpdate = new LinkLabel();
            this.btnCheckForUpdate.LinkClicked += this.btnCheckForUpdate_LinkClicked;
            this.Panel1 = new Panel();
            this.lblLicenseStatus = new Label();
            this.btnChangeLicenseKey = new LinkLabel();
            this.btnChangeLicenseKey.LinkClicked += this.btnChangeLicenseKey_LinkClicked;
            this.lblLicenseType = new Label();
            this.lblLicenseSupportCode = new Label();
            this.btnCopySupportCode = new LinkLabel();
            this.btnCopySupportCode.LinkClicked += this.btnCopySupportCode_LinkClicked;
            this.btnDeactivateLicense = new LinkLabel();
            this.btnDeactivateLicense.LinkClicked += this.btnDeactivateLicense_LinkClicked;
            this.lblPleaseWait = new Label();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKButton.DialogResult = DialogResult.Cancel;
            this.OKButton.Location = new Point(414, 444);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "&OK";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblVersion.Location = new Point(6, 183);
            this.lblVersion.Margin = new Padding(6, 0, 3, 0);
            this.lblVersion.MaximumSize = new Size(0, 17);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(49, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version";
            this.lblVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblCopyright.Location = new Point(6, 208);
            this.lblCopyright.Margin = new Padding(6, 0, 3, 0);
            this.lblCopyright.MaximumSize = new Size(0, 17);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(60, 13);
            this.lblCopyright.TabIndex = 4;
            this.lblCopyright.Text = "Copyright";
            this.lblCopyright.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = (Image)resources.GetObject("PictureBox1.Image");
            this.PictureBox1.Location = new Point(-4, 2);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new Size(506, 116);
            this.PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 7;
            this.PictureBox1.TabStop = false;
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Bold, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblProductName.Location = new Point(3, 134);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new Size(180, 31);
            this.lblProductName.TabIndex = 8;
            this.lblProductName.Text = "Product Title";
            // 
            // btnCheckForUpdate
            // 
            this.btnCheckForUpdate.AutoSize = true;
            this.btnCheckForUpdate.Location = new Point(353, 183);
            this.btnCheckForUpdate.Name = "btnCheckForUpdate";
            this.btnCheckForUpdate.Size = new Size(91, 13);
            this.btnCheckForUpdate.TabIndex = 9;
            this.btnCheckForUpdate.TabStop = true;
            this.btnCheckForUpdate.Text = "Check for Update";
            // 
            // Panel1
            // 
            this.Panel1.BackColor = SystemColors.ControlDark;
            this.Panel1.Location = new Point(9, 241);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new Size(480, 1);
            this.Panel1.TabIndex = 13;
            // 
            // lblLicenseStatus
            // 
            this.lblLicenseStatus.AutoSize = true;
            this.lblLicenseStatus.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblLicenseStatus.Location = new Point(6, 278);
            this.lblLicenseStatus.Name = "lblLicenseStatus";
            this.lblLicenseStatus.Size = new Size(19, 13);
            this.lblLicenseStatus.TabIndex = 12;
            this.lblLicenseStatus.Text = "...";
            // 
            // btnChangeLicenseKey
            // 
            this.btnChangeLicenseKey.AutoSize = true;
            this.btnChangeLicenseKey.Location = new Point(6, 255);
            this.btnChangeLicenseKey.Name = "btnChangeLicenseKey";
            this.btnChangeLicenseKey.Size = new Size(105, 13);
            this.btnChangeLicenseKey.TabIndex = 14;
            this.btnChangeLicenseKey.TabStop = true;
            this.btnChangeLicenseKey.Text = "Change License Key";
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.AutoSize = true;
            this.lblLicenseType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblLicenseType.Location = new Point(6, 303);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new Size(16, 13);
            this.lblLicenseType.TabIndex = 12;
            this.lblLicenseType.Text = "...";
            // 
            // lblLicenseSupportCode
            // 
            this.lblLicenseSupportCode.AutoSize = true;
            this.lblLicenseSupportCode.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblLicenseSupportCode.Location = new Point(6, 328);
            this.lblLicenseSupportCode.Name = "lblLicenseSupportCode";
            this.lblLicenseSupportCode.Size = new Size(16, 13);
            this.lblLicenseSupportCode.TabIndex = 12;
            this.lblLicenseSupportCode.Text = "...";
            // 
            // btnCopySupportCode
            // 
            this.btnCopySupportCode.AutoSize = true;
            this.btnCopySupportCode.Location = new Point(354, 328);
            this.btnCopySupportCode.Name = "btnCopySupportCode";
            this.btnCopySupportCode.Size = new Size(90, 13);
            this.btnCopySupportCode.TabIndex = 16;
            this.btnCopySupportCode.TabStop = true;
            this.btnCopySupportCode.Text = "Copy to Clipboard";
            this.btnCopySupportCode.Visible = false;
            // 
            // btnDeactivateLicense
            // 
            this.btnDeactivateLicense.AutoSize = true;
            this.btnDeactivateLicense.Location = new Point(353, 278);
            this.btnDeactivateLicense.Name = "btnDeactivateLicense";
            this.btnDeactivateLicense.Size = new Size(102, 13);
            this.btnDeactivateLicense.TabIndex = 15;
            this.btnDeactivateLicense.TabStop = true;
            this.btnDeactivateLicense.Text = "De-activate License";
            this.btnDeactivateLicense.Visible = false;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.ForeColor = Color.Red;
            this.lblPleaseWait.Location = new Point(354, 295);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new Size(70, 13);
            this.lblPleaseWait.TabIndex = 21;
            this.lblPleaseWait.Text = "Please wait...";
            this.lblPleaseWait.Visible = false;
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new Size(501, 479);
            this.Controls.Add(this.lblPleaseWait);
            this.Controls.Add(this.btnDeactivateLicense);
            this.Controls.Add(this.btnCopySupportCode);
            this.Controls.Add(this.btnChangeLicenseKey);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.lblLicenseSupportCode);
            this.Controls.Add(this.lblLicenseType);
            this.Controls.Add(this.lblLicenseStatus);
            this.Controls.Add(this.btnCheckForUpdate);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.Padding = new Padding(9);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal Label lblVersion { get; private set; }
        internal Label lblCopyright { get; private set; }
        internal PictureBox PictureBox1 { get; private set; }
        internal Label lblProductName { get; private set; }
        internal LinkLabel btnCheckForUpdate { get; private set; }
        internal Panel Panel1 { get; private set; }
        internal Label lblLicenseStatus { get; private set; }
        internal LinkLabel btnChangeLicenseKey { get; private set; }
        internal Label lblLicenseType { get; private set; }
        internal Label lblLicenseSupportCode { get; private set; }
        internal LinkLabel btnCopySupportCode { get; private set; }
        internal LinkLabel btnDeactivateLicense { get; private set; }
        internal Label lblPleaseWait { get; private set; }
    }
}
