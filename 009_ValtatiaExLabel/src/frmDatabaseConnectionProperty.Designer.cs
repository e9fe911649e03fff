using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmDatabaseConnectionProperty : System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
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

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            lblConnectionTypeLabel = new Label();
            lblConnectionType = new Label();
            lblFilePathLabel = new Label();
            txtFilePath = new TextBox();
            btnBrowse = new Button();
            lblServerLabel = new Label();
            lblServer = new Label();
            lblDatabaseLabel = new Label();
            lblDatabase = new Label();
            btnConfigureConnection = new Button();
            OpenFileDialog1 = new OpenFileDialog();
            btnDatabaseSetup = new Button();
            chkFirstRowIsHeader = new CheckBox();
            SuspendLayout();
            // 
            // lblConnectionTypeLabel
            // 
            lblConnectionTypeLabel.AutoSize = true;
            lblConnectionTypeLabel.Location = new Point(7, 13);
            lblConnectionTypeLabel.Name = "lblConnectionTypeLabel";
            lblConnectionTypeLabel.Size = new Size(34, 13);
            lblConnectionTypeLabel.TabIndex = 0;
            lblConnectionTypeLabel.Text = "Type:";
            // 
            // lblConnectionType
            // 
            lblConnectionType.AutoSize = true;
            lblConnectionType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblConnectionType.Location = new Point(78, 13);
            lblConnectionType.Name = "lblConnectionType";
            lblConnectionType.Size = new Size(19, 13);
            lblConnectionType.TabIndex = 0;
            lblConnectionType.Text = "...";
            // 
            // lblFilePathLabel
            // 
            lblFilePathLabel.AutoSize = true;
            lblFilePathLabel.Location = new Point(7, 103);
            lblFilePathLabel.Name = "lblFilePathLabel";
            lblFilePathLabel.Size = new Size(51, 13);
            lblFilePathLabel.TabIndex = 0;
            lblFilePathLabel.Text = "File Path:";
            // 
            // txtFilePath
            // 
            txtFilePath.Location = new Point(81, 100);
            txtFilePath.Name = "txtFilePath";
            txtFilePath.Size = new Size(398, 20);
            txtFilePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            btnBrowse.Location = new Point(485, 98);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(75, 23);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = "...";
            btnBrowse.UseVisualStyleBackColor = true;
            // 
            // lblServerLabel
            // 
            lblServerLabel.AutoSize = true;
            lblServerLabel.Location = new Point(7, 43);
            lblServerLabel.Name = "lblServerLabel";
            lblServerLabel.Size = new Size(41, 13);
            lblServerLabel.TabIndex = 0;
            lblServerLabel.Text = "Server:";
            // 
            // lblServer
            // 
            lblServer.AutoSize = true;
            lblServer.Location = new Point(78, 43);
            lblServer.Name = "lblServer";
            lblServer.Size = new Size(16, 13);
            lblServer.TabIndex = 0;
            lblServer.Text = "...";
            // 
            // lblDatabaseLabel
            // 
            lblDatabaseLabel.AutoSize = true;
            lblDatabaseLabel.Location = new Point(7, 73);
            lblDatabaseLabel.Name = "lblDatabaseLabel";
            lblDatabaseLabel.Size = new Size(56, 13);
            lblDatabaseLabel.TabIndex = 0;
            lblDatabaseLabel.Text = "Database:";
            // 
            // lblDatabase
            // 
            lblDatabase.AutoSize = true;
            lblDatabase.Location = new Point(78, 73);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new Size(16, 13);
            lblDatabase.TabIndex = 0;
            lblDatabase.Text = "...";
            // 
            // btnConfigureConnection
            // 
            btnConfigureConnection.Location = new Point(10, 159);
            btnConfigureConnection.Name = "btnConfigureConnection";
            btnConfigureConnection.Size = new Size(160, 23);
            btnConfigureConnection.TabIndex = 2;
            btnConfigureConnection.Text = "Configure Connection";
            btnConfigureConnection.UseVisualStyleBackColor = true;
            // 
            // OpenFileDialog1
            // 
            OpenFileDialog1.FileName = "OpenFileDialog1";
            // 
            // btnDatabaseSetup
            // 
            btnDatabaseSetup.Location = new Point(176, 159);
            btnDatabaseSetup.Name = "btnDatabaseSetup";
            btnDatabaseSetup.Size = new Size(160, 23);
            btnDatabaseSetup.TabIndex = 2;
            btnDatabaseSetup.Text = "Database Setup";
            btnDatabaseSetup.UseVisualStyleBackColor = true;
            // 
            // chkFirstRowIsHeader
            // 
            chkFirstRowIsHeader.AutoSize = true;
            chkFirstRowIsHeader.Enabled = false;
            chkFirstRowIsHeader.Location = new Point(81, 126);
            chkFirstRowIsHeader.Name = "chkFirstRowIsHeader";
            chkFirstRowIsHeader.Size = new Size(130, 17);
            chkFirstRowIsHeader.TabIndex = 3;
            chkFirstRowIsHeader.Text = "The first row is header";
            chkFirstRowIsHeader.UseVisualStyleBackColor = true;
            // 
            // frmDatabaseConnectionProperty
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(611, 450);
            ControlBox = false;
            Controls.Add(chkFirstRowIsHeader);
            Controls.Add(btnDatabaseSetup);
            Controls.Add(btnConfigureConnection);
            Controls.Add(btnBrowse);
            Controls.Add(txtFilePath);
            Controls.Add(lblDatabase);
            Controls.Add(lblServer);
            Controls.Add(lblConnectionType);
            Controls.Add(lblFilePathLabel);
            Controls.Add(lblDatabaseLabel);
            Controls.Add(lblServerLabel);
            Controls.Add(lblConnectionTypeLabel);
            Name = "frmDatabaseConnectionProperty";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "SQL Statement";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual Label lblConnectionTypeLabel
        {
            get
            {
                return _lblConnectionTypeLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblConnectionTypeLabel = value;
            }
        }
        private Label _lblConnectionTypeLabel;
        internal virtual Label lblConnectionType
        {
            get
            {
                return _lblConnectionType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblConnectionType = value;
            }
        }
        private Label _lblConnectionType;
        internal virtual Label lblFilePathLabel
        {
            get
            {
                return _lblFilePathLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblFilePathLabel = value;
            }
        }
        private Label _lblFilePathLabel;
        internal virtual TextBox txtFilePath
        {
            get
            {
                return _txtFilePath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtFilePath_TextChanged;
                EventHandler eventHandler1 = txtFilePath_Leave;
                TextBox withEventsField__txtFilePath = _txtFilePath;
                if (withEventsField__txtFilePath != null)
                {
                    withEventsField__txtFilePath.TextChanged -= eventHandler;
                    withEventsField__txtFilePath.Leave -= eventHandler1;
                }
                _txtFilePath = value;
                withEventsField__txtFilePath = _txtFilePath;
                if (withEventsField__txtFilePath != null)
                {
                    withEventsField__txtFilePath.TextChanged += eventHandler;
                    withEventsField__txtFilePath.Leave += eventHandler1;
                }
            }
        }
        private TextBox _txtFilePath;
        internal virtual Button btnBrowse
        {
            get
            {
                return _btnBrowse;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnBrowse_Click;
                Button withEventsField__btnBrowse = _btnBrowse;
                if (withEventsField__btnBrowse != null)
                {
                    withEventsField__btnBrowse.Click -= eventHandler;
                }
                _btnBrowse = value;
                withEventsField__btnBrowse = _btnBrowse;
                if (withEventsField__btnBrowse != null)
                {
                    withEventsField__btnBrowse.Click += eventHandler;
                }
            }
        }
        private Button _btnBrowse;
        internal virtual Label lblServerLabel
        {
            get
            {
                return _lblServerLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblServerLabel = value;
            }
        }
        private Label _lblServerLabel;
        internal virtual Label lblServer
        {
            get
            {
                return _lblServer;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblServer = value;
            }
        }
        private Label _lblServer;
        internal virtual Label lblDatabaseLabel
        {
            get
            {
                return _lblDatabaseLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblDatabaseLabel = value;
            }
        }
        private Label _lblDatabaseLabel;
        internal virtual Label lblDatabase
        {
            get
            {
                return _lblDatabase;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblDatabase = value;
            }
        }
        private Label _lblDatabase;
        internal virtual Button btnConfigureConnection
        {
            get
            {
                return _btnConfigureConnection;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnConfigureConnection_Click;
                Button withEventsField__btnConfigureConnection = _btnConfigureConnection;
                if (withEventsField__btnConfigureConnection != null)
                {
                    withEventsField__btnConfigureConnection.Click -= eventHandler;
                }
                _btnConfigureConnection = value;
                withEventsField__btnConfigureConnection = _btnConfigureConnection;
                if (withEventsField__btnConfigureConnection != null)
                {
                    withEventsField__btnConfigureConnection.Click += eventHandler;
                }
            }
        }
        private Button _btnConfigureConnection;
        internal virtual OpenFileDialog OpenFileDialog1
        {
            get
            {
                return _OpenFileDialog1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _OpenFileDialog1 = value;
            }
        }
        private OpenFileDialog _OpenFileDialog1;
        internal virtual Button btnDatabaseSetup
        {
            get
            {
                return _btnDatabaseSetup;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnDatabaseSetup_Click;
                Button withEventsField__btnDatabaseSetup = _btnDatabaseSetup;
                if (withEventsField__btnDatabaseSetup != null)
                {
                    withEventsField__btnDatabaseSetup.Click -= eventHandler;
                }
                _btnDatabaseSetup = value;
                withEventsField__btnDatabaseSetup = _btnDatabaseSetup;
                if (withEventsField__btnDatabaseSetup != null)
                {
                    withEventsField__btnDatabaseSetup.Click += eventHandler;
                }
            }
        }
        private Button _btnDatabaseSetup;
        internal virtual CheckBox chkFirstRowIsHeader
        {
            get
            {
                return _chkFirstRowIsHeader;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkFirstRowIsHeader = value;
            }
        }
        private CheckBox _chkFirstRowIsHeader;
    }
}
