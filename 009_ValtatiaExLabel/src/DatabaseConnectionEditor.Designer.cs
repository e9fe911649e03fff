using Microsoft.VisualBasic;

using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class DatabaseConnectionEditor : System.Windows.Forms.UserControl
    {

        // UserControl overrides dispose to clean up the component list.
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

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.rbAuthSqlServer = new System.Windows.Forms.RadioButton();
            this.rbAuthWindows = new System.Windows.Forms.RadioButton();
            this.lblDatabaseServerLabel = new System.Windows.Forms.Label();
            this.lblDatabasePasswordLabel = new System.Windows.Forms.Label();
            this.lblDatabaseUsernameLabel = new System.Windows.Forms.Label();
            this.cmbDatabaseDatastore = new System.Windows.Forms.ComboBox();
            this.lblDatabaseDatastoreLabel = new System.Windows.Forms.Label();
            this.txtDatabasePassword = new System.Windows.Forms.TextBox();
            this.txtDatabaseUsername = new System.Windows.Forms.TextBox();
            this.cmbDatabaseServer = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // rbAuthSqlServer
            // 
            this.rbAuthSqlServer.AutoSize = true;
            this.rbAuthSqlServer.Location = new System.Drawing.Point(6, 49);
            this.rbAuthSqlServer.Name = "rbAuthSqlServer";
            this.rbAuthSqlServer.Size = new System.Drawing.Size(173, 17);
            this.rbAuthSqlServer.TabIndex = 3;
            this.rbAuthSqlServer.TabStop = true;
            this.rbAuthSqlServer.Text = "Use SQL Server Authentication";
            this.rbAuthSqlServer.UseVisualStyleBackColor = true;
            // 
            // rbAuthWindows
            // 
            this.rbAuthWindows.AutoSize = true;
            this.rbAuthWindows.Location = new System.Drawing.Point(6, 26);
            this.rbAuthWindows.Name = "rbAuthWindows";
            this.rbAuthWindows.Size = new System.Drawing.Size(162, 17);
            this.rbAuthWindows.TabIndex = 2;
            this.rbAuthWindows.TabStop = true;
            this.rbAuthWindows.Text = "Use Windows Authentication";
            this.rbAuthWindows.UseVisualStyleBackColor = true;
            // 
            // lblDatabaseServerLabel
            // 
            this.lblDatabaseServerLabel.AutoSize = true;
            this.lblDatabaseServerLabel.Location = new System.Drawing.Point(3, 3);
            this.lblDatabaseServerLabel.Name = "lblDatabaseServerLabel";
            this.lblDatabaseServerLabel.Size = new System.Drawing.Size(41, 13);
            this.lblDatabaseServerLabel.TabIndex = 0;
            this.lblDatabaseServerLabel.Text = "Server:";
            // 
            // lblDatabasePasswordLabel
            // 
            this.lblDatabasePasswordLabel.AutoSize = true;
            this.lblDatabasePasswordLabel.Location = new System.Drawing.Point(22, 101);
            this.lblDatabasePasswordLabel.Name = "lblDatabasePasswordLabel";
            this.lblDatabasePasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.lblDatabasePasswordLabel.TabIndex = 6;
            this.lblDatabasePasswordLabel.Text = "Password:";
            // 
            // lblDatabaseUsernameLabel
            // 
            this.lblDatabaseUsernameLabel.AutoSize = true;
            this.lblDatabaseUsernameLabel.Location = new System.Drawing.Point(22, 75);
            this.lblDatabaseUsernameLabel.Name = "lblDatabaseUsernameLabel";
            this.lblDatabaseUsernameLabel.Size = new System.Drawing.Size(58, 13);
            this.lblDatabaseUsernameLabel.TabIndex = 4;
            this.lblDatabaseUsernameLabel.Text = "Username:";
            // 
            // cmbDatabaseDatastore
            // 
            this.cmbDatabaseDatastore.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.cmbDatabaseDatastore.FormattingEnabled = true;
            this.cmbDatabaseDatastore.Location = new System.Drawing.Point(65, 124);
            this.cmbDatabaseDatastore.Name = "cmbDatabaseDatastore";
            this.cmbDatabaseDatastore.Size = new System.Drawing.Size(297, 21);
            this.cmbDatabaseDatastore.TabIndex = 9;
            // 
            // lblDatabaseDatastoreLabel
            // 
            this.lblDatabaseDatastoreLabel.AutoSize = true;
            this.lblDatabaseDatastoreLabel.Location = new System.Drawing.Point(3, 127);
            this.lblDatabaseDatastoreLabel.Name = "lblDatabaseDatastoreLabel";
            this.lblDatabaseDatastoreLabel.Size = new System.Drawing.Size(56, 13);
            this.lblDatabaseDatastoreLabel.TabIndex = 8;
            this.lblDatabaseDatastoreLabel.Text = "Datastore:";
            // 
            // txtDatabasePassword
            // 
            this.txtDatabasePassword.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.txtDatabasePassword.Location = new System.Drawing.Point(86, 98);
            this.txtDatabasePassword.Name = "txtDatabasePassword";
            this.txtDatabasePassword.Size = new System.Drawing.Size(276, 20);
            this.txtDatabasePassword.TabIndex = 7;
            this.txtDatabasePassword.UseSystemPasswordChar = true;
            // 
            // txtDatabaseUsername
            // 
            this.txtDatabaseUsername.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.txtDatabaseUsername.Location = new System.Drawing.Point(86, 72);
            this.txtDatabaseUsername.Name = "txtDatabaseUsername";
            this.txtDatabaseUsername.Size = new System.Drawing.Size(276, 20);
            this.txtDatabaseUsername.TabIndex = 5;
            // 
            // cmbDatabaseServer
            // 
            this.cmbDatabaseServer.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.cmbDatabaseServer.FormattingEnabled = true;
            this.cmbDatabaseServer.Location = new System.Drawing.Point(65, 0);
            this.cmbDatabaseServer.Name = "cmbDatabaseServer";
            this.cmbDatabaseServer.Size = new System.Drawing.Size(297, 21);
            this.cmbDatabaseServer.TabIndex = 1;
            // 
            // DatabaseConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbDatabaseServer);
            this.Controls.Add(this.rbAuthSqlServer);
            this.Controls.Add(this.rbAuthWindows);
            this.Controls.Add(this.lblDatabaseServerLabel);
            this.Controls.Add(this.lblDatabasePasswordLabel);
            this.Controls.Add(this.lblDatabaseUsernameLabel);
            this.Controls.Add(this.cmbDatabaseDatastore);
            this.Controls.Add(this.lblDatabaseDatastoreLabel);
            this.Controls.Add(this.txtDatabasePassword);
            this.Controls.Add(this.txtDatabaseUsername);
            this.Name = "DatabaseConnectionEditor";
            this.Size = new System.Drawing.Size(362, 148);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton _rbAuthSqlServer;

        internal System.Windows.Forms.RadioButton rbAuthSqlServer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rbAuthSqlServer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = rbAuthSqlServer_CheckedChanged;
                RadioButton temp = _rbAuthSqlServer;
                if (temp != null)
                    temp.CheckedChanged -= value1;
                _rbAuthSqlServer = value;
                temp = _rbAuthSqlServer;
                if (temp != null)
                    temp.CheckedChanged += value1;
            }
        }

        private System.Windows.Forms.RadioButton _rbAuthWindows;

        internal System.Windows.Forms.RadioButton rbAuthWindows
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rbAuthWindows;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = rbAuthWindows_CheckedChanged;
                RadioButton temp = _rbAuthWindows;
                if (temp != null)
                    temp.CheckedChanged -= value1;
                _rbAuthWindows = value;
                temp = _rbAuthWindows;
                if (temp != null)
                    temp.CheckedChanged += value1;
            }
        }

        internal System.Windows.Forms.Label lblDatabaseServerLabel;

        internal System.Windows.Forms.Label lblDatabasePasswordLabel;

        internal System.Windows.Forms.Label lblDatabaseUsernameLabel;

        private System.Windows.Forms.ComboBox _cmbDatabaseDatastore;

        internal System.Windows.Forms.ComboBox cmbDatabaseDatastore
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _cmbDatabaseDatastore;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = cmbDatabaseDatastore_DropDown;
                ComboBox temp = _cmbDatabaseDatastore;
                if (temp != null)
                    temp.DropDown -= value1;
                _cmbDatabaseDatastore = value;
                temp = _cmbDatabaseDatastore;
                if (temp != null)
                    temp.DropDown += value1;
            }
        }

        internal System.Windows.Forms.Label lblDatabaseDatastoreLabel;

        internal System.Windows.Forms.TextBox txtDatabasePassword;

        internal System.Windows.Forms.TextBox txtDatabaseUsername;

        private System.Windows.Forms.ComboBox _cmbDatabaseServer;

        internal System.Windows.Forms.ComboBox cmbDatabaseServer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _cmbDatabaseServer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = cmbDatabaseServer_DropDown;
                ComboBox temp = _cmbDatabaseServer;
                if (temp != null)
                    temp.DropDown -= value1;
                _cmbDatabaseServer = value;
                temp = _cmbDatabaseServer;
                if (temp != null)
                    temp.DropDown += value1;
            }
        }

    }
}
