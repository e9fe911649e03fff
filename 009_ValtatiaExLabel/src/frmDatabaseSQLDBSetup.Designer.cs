using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmDatabaseSQLDBSetup : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try { if (disposing && components is not null) components.Dispose(); }
            finally { base.Dispose(disposing); }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            btnTestDBConnection = new Button();
            rdbUseSQLAuth = new RadioButton();
            Label1 = new Label();
            rdbUseWindowsAuth = new RadioButton();
            txtServerName = new TextBox();
            txtConnectionTimeout = new TextBox();
            Label2 = new Label();
            Label5 = new Label();
            txtDatabase = new TextBox();
            txtPassword = new TextBox();
            Label3 = new Label();
            Label4 = new Label();
            txtUserName = new TextBox();
            btnCancel = new Button();
            btnOK = new Button();
            SuspendLayout();
            // 
            // btnTestDBConnection
            // 
            btnTestDBConnection.Location = new Point(136, 219);
            btnTestDBConnection.Name = "btnTestDBConnection";
            btnTestDBConnection.Size = new Size(160, 23);
            btnTestDBConnection.TabIndex = 21;
            btnTestDBConnection.Text = "Test Database Connection";
            btnTestDBConnection.UseVisualStyleBackColor = true;
            // 
            // rdbUseSQLAuth
            // 
            rdbUseSQLAuth.AutoSize = true;
            rdbUseSQLAuth.Location = new Point(16, 115);
            rdbUseSQLAuth.Name = "rdbUseSQLAuth";
            rdbUseSQLAuth.Size = new Size(173, 17);
            rdbUseSQLAuth.TabIndex = 17;
            rdbUseSQLAuth.Text = "Use SQL Server Authentication";
            rdbUseSQLAuth.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new Point(13, 37);
            Label1.Name = "Label1";
            Label1.Size = new Size(72, 13);
            Label1.TabIndex = 9;
            Label1.Text = "Server Name:";
            // 
            // rdbUseWindowsAuth
            // 
            rdbUseWindowsAuth.AutoSize = true;
            rdbUseWindowsAuth.Checked = true;
            rdbUseWindowsAuth.Location = new Point(16, 91);
            rdbUseWindowsAuth.Name = "rdbUseWindowsAuth";
            rdbUseWindowsAuth.Size = new Size(162, 17);
            rdbUseWindowsAuth.TabIndex = 16;
            rdbUseWindowsAuth.TabStop = true;
            rdbUseWindowsAuth.Text = "Use Windows Authentication";
            rdbUseWindowsAuth.UseVisualStyleBackColor = true;
            // 
            // txtServerName
            // 
            txtServerName.Location = new Point(136, 34);
            txtServerName.Name = "txtServerName";
            txtServerName.Size = new Size(253, 20);
            txtServerName.TabIndex = 14;
            // 
            // txtConnectionTimeout
            // 
            txtConnectionTimeout.Location = new Point(136, 193);
            txtConnectionTimeout.Name = "txtConnectionTimeout";
            txtConnectionTimeout.Size = new Size(253, 20);
            txtConnectionTimeout.TabIndex = 20;
            txtConnectionTimeout.TextAlign = HorizontalAlignment.Right;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(13, 63);
            Label2.Name = "Label2";
            Label2.Size = new Size(56, 13);
            Label2.TabIndex = 10;
            Label2.Text = "Database:";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new Point(13, 196);
            Label5.Name = "Label5";
            Label5.Size = new Size(101, 13);
            Label5.TabIndex = 11;
            Label5.Text = "Connection timeout:";
            // 
            // txtDatabase
            // 
            txtDatabase.Location = new Point(136, 60);
            txtDatabase.Name = "txtDatabase";
            txtDatabase.Size = new Size(253, 20);
            txtDatabase.TabIndex = 15;
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(136, 167);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(253, 20);
            txtPassword.TabIndex = 19;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new Point(13, 144);
            Label3.Name = "Label3";
            Label3.Size = new Size(58, 13);
            Label3.TabIndex = 12;
            Label3.Text = "Username:";
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new Point(13, 170);
            Label4.Name = "Label4";
            Label4.Size = new Size(56, 13);
            Label4.TabIndex = 13;
            Label4.Text = "Password:";
            // 
            // txtUserName
            // 
            txtUserName.Location = new Point(136, 141);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(253, 20);
            txtUserName.TabIndex = 18;
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(314, 297);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 22;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(233, 297);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 22;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // frmDatabaseSQLDBSetup
            // 
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(405, 332);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(btnTestDBConnection);
            Controls.Add(rdbUseSQLAuth);
            Controls.Add(Label1);
            Controls.Add(rdbUseWindowsAuth);
            Controls.Add(txtServerName);
            Controls.Add(txtConnectionTimeout);
            Controls.Add(Label2);
            Controls.Add(Label5);
            Controls.Add(txtDatabase);
            Controls.Add(txtPassword);
            Controls.Add(Label3);
            Controls.Add(Label4);
            Controls.Add(txtUserName);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDatabaseSQLDBSetup";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Database Setup";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual Button btnTestDBConnection
        {
            get => _btnTestDBConnection;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = btnTestDBConnection_Click;
                Button temp = _btnTestDBConnection;
                if (temp is not null)
                    temp.Click -= value1;
                _btnTestDBConnection = value;
                temp = _btnTestDBConnection;
                if (temp is not null)
                    temp.Click += value1;
            }
        }

        private Button _btnTestDBConnection;

        internal virtual RadioButton rdbUseSQLAuth
        {
            get => _rdbUseSQLAuth;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _rdbUseSQLAuth = value;
        }

        private RadioButton _rdbUseSQLAuth;

        internal virtual Label Label1
        {
            get => _Label1;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label1 = value;
        }

        private Label _Label1;

        internal virtual RadioButton rdbUseWindowsAuth
        {
            get => _rdbUseWindowsAuth;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = rdbUseWindowsAuth_CheckedChanged;
                RadioButton temp = _rdbUseWindowsAuth;
                if (temp is not null)
                    temp.CheckedChanged -= value1;
                _rdbUseWindowsAuth = value;
                temp = _rdbUseWindowsAuth;
                if (temp is not null)
                    temp.CheckedChanged += value1;
            }
        }

        private RadioButton _rdbUseWindowsAuth;

        internal virtual TextBox txtServerName
        {
            get => _txtServerName;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _txtServerName = value;
        }

        private TextBox _txtServerName;

        internal virtual TextBox txtConnectionTimeout
        {
            get => _txtConnectionTimeout;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _txtConnectionTimeout = value;
        }

        private TextBox _txtConnectionTimeout;

        internal virtual Label Label2
        {
            get => _Label2;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label2 = value;
        }

        private Label _Label2;

        internal virtual Label Label5
        {
            get => _Label5;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label5 = value;
        }

        private Label _Label5;

        internal virtual TextBox txtDatabase
        {
            get => _txtDatabase;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _txtDatabase = value;
        }

        private TextBox _txtDatabase;

        internal virtual TextBox txtPassword
        {
            get => _txtPassword;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _txtPassword = value;
        }

        private TextBox _txtPassword;

        internal virtual Label Label3
        {
            get => _Label3;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label3 = value;
        }

        private Label _Label3;

        internal virtual Label Label4
        {
            get => _Label4;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label4 = value;
        }

        private Label _Label4;

        internal virtual TextBox txtUserName
        {
            get => _txtUserName;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _txtUserName = value;
        }

        private TextBox _txtUserName;

        internal virtual Button btnCancel
        {
            get => _btnCancel;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = btnCancel_Click;
                Button temp = _btnCancel;
                if (temp is not null)
                    temp.Click -= value1;
                _btnCancel = value;
                temp = _btnCancel;
                if (temp is not null)
                    temp.Click += value1;
            }
        }

        private Button _btnCancel;

        internal virtual Button btnOK
        {
            get => _btnOK;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = btnOK_Click;
                Button temp = _btnOK;
                if (temp is not null)
                    temp.Click -= value1;
                _btnOK = value;
                temp = _btnOK;
                if (temp is not null)
                    temp.Click += value1;
            }
        }

        private Button _btnOK;
    }
}
