/*
 * Lets the user edit the DataSource object held in a tree node's Tag, and updates that node's
 * caption and icon as the settings change. The constructor takes the node. The Load handler fills
 * the type list, then copies the data source into the controls in two steps: first the Data Source
 * tab, then the Misc tab. After that, each control's change handler writes its value straight back
 * into the same DataSource instance, so there is no separate save step. The m_blnDataLoaded flag
 * stops most write-backs during the first step; the Misc tab sets it before filling its own
 * controls. Event wiring is done by the control properties' setters.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valtatia.ExLabel.SDK;
using Infragistics.Win.UltraWinTree;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Designer-style dialog with two tabs. The first tab picks the source type (embedded data,
    /// database field, custom function, clock, or a GS1 code) and its value. The second tab holds
    /// formatting options such as prefix, suffix, padding, truncation, decimal places and date
    /// format.
    /// </summary>
    [DesignerGenerated()]
    public class frmLabelItemDataSource : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Designer container released in Dispose; the controls built in InitializeComponent are
        /// not added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tree node being edited. Its Text and LeftImages are rewritten to mirror the current
        /// source type and value.
        /// </summary>
        private UltraTreeNode m_nodeSource;
        /// <summary>
        /// The node's Tag, cast to DataSource in the constructor. Every handler edits this same
        /// object in place.
        /// </summary>
        private DataSource m_objDataSource;
        /// <summary>
        /// Stays false until LoadMiscTab has bound its lists. While false, CreateDataSource and the
        /// Misc-tab handlers for combos and numbers ignore change events raised by the first
        /// population of the controls.
        /// </summary>
        private bool m_blnDataLoaded;
        #endregion

        #region Form Events

        #region Dispose
        /// <summary>
        /// Disposes the component container only when called with disposing true. The finally block
        /// makes the base Form always clean up its handle and child controls, even if that dispose
        /// throws.
        /// </summary>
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
        #endregion

        #region Initialize Component
        /// <summary>
        /// Builds the controls and assigns them through the properties below, whose setters attach
        /// the event handlers. Starting state: the date panel, the GS1 button and the numeric-only
        /// controls are hidden, and the minimum- and maximum-length boxes are disabled until a
        /// padding or truncate option past index 0 is chosen.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.txtSampleData = new System.Windows.Forms.TextBox();
            this.cboDatabaseField = new System.Windows.Forms.ComboBox();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.lblSampleData = new System.Windows.Forms.Label();
            this.lblDatabaseField = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabDataSource = new System.Windows.Forms.TabPage();
            this.btnExpression = new System.Windows.Forms.Button();
            this.btnGS1AI = new System.Windows.Forms.Button();
            this.tabMisc = new System.Windows.Forms.TabPage();
            this.panTypeDateTime = new System.Windows.Forms.Panel();
            this.txtDateFormatCustom = new System.Windows.Forms.TextBox();
            this.cboDateFormat = new System.Windows.Forms.ComboBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.panTypeText = new System.Windows.Forms.Panel();
            this.chkUseDigitGroupingSeparator = new System.Windows.Forms.CheckBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.cboTruncate = new System.Windows.Forms.ComboBox();
            this.numMaximumLength = new System.Windows.Forms.NumericUpDown();
            this.Label8 = new System.Windows.Forms.Label();
            this.numDecimalPlaces = new System.Windows.Forms.NumericUpDown();
            this.lblDecimalPlaces = new System.Windows.Forms.Label();
            this.lblPrecision = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.cboPadding = new System.Windows.Forms.ComboBox();
            this.numMinimumLength = new System.Windows.Forms.NumericUpDown();
            this.Label3 = new System.Windows.Forms.Label();
            this.txtPaddingChar = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.txtSuffix = new System.Windows.Forms.TextBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.cboDataType = new System.Windows.Forms.ComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.tabMain.SuspendLayout();
            this.tabDataSource.SuspendLayout();
            this.tabMisc.SuspendLayout();
            this.panTypeDateTime.SuspendLayout();
            this.panTypeText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numMaximumLength).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numDecimalPlaces).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numMinimumLength).BeginInit();
            this.SuspendLayout();
            // 
            // txtSampleData
            // 
            this.txtSampleData.Location = new System.Drawing.Point(116, 61);
            this.txtSampleData.Multiline = true;
            this.txtSampleData.Name = "txtSampleData";
            this.txtSampleData.Size = new System.Drawing.Size(364, 117);
            this.txtSampleData.TabIndex = 3;
            // 
            // cboDatabaseField
            // 
            this.cboDatabaseField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabaseField.FormattingEnabled = true;
            this.cboDatabaseField.Location = new System.Drawing.Point(116, 34);
            this.cboDatabaseField.Name = "cboDatabaseField";
            this.cboDatabaseField.Size = new System.Drawing.Size(364, 21);
            this.cboDatabaseField.TabIndex = 1;
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Items.AddRange(new object[] {
            "Embedded Data"});
            this.cboType.Location = new System.Drawing.Point(116, 6);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(364, 21);
            this.cboType.TabIndex = 1;
            // 
            // lblSampleData
            // 
            this.lblSampleData.AutoSize = true;
            this.lblSampleData.Location = new System.Drawing.Point(7, 64);
            this.lblSampleData.Name = "lblSampleData";
            this.lblSampleData.Size = new System.Drawing.Size(71, 13);
            this.lblSampleData.TabIndex = 0;
            this.lblSampleData.Text = "Sample Data:";
            // 
            // lblDatabaseField
            // 
            this.lblDatabaseField.AutoSize = true;
            this.lblDatabaseField.Location = new System.Drawing.Point(7, 37);
            this.lblDatabaseField.Name = "lblDatabaseField";
            this.lblDatabaseField.Size = new System.Drawing.Size(81, 13);
            this.lblDatabaseField.TabIndex = 0;
            this.lblDatabaseField.Text = "Database Field:";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(7, 9);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Type:";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabDataSource);
            this.tabMain.Controls.Add(this.tabMisc);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(572, 529);
            this.tabMain.TabIndex = 4;
            // 
            // tabDataSource
            // 
            this.tabDataSource.Controls.Add(this.btnExpression);
            this.tabDataSource.Controls.Add(this.lblType);
            this.tabDataSource.Controls.Add(this.lblSampleData);
            this.tabDataSource.Controls.Add(this.cboType);
            this.tabDataSource.Controls.Add(this.btnGS1AI);
            this.tabDataSource.Controls.Add(this.lblDatabaseField);
            this.tabDataSource.Controls.Add(this.cboDatabaseField);
            this.tabDataSource.Controls.Add(this.txtSampleData);
            this.tabDataSource.Location = new System.Drawing.Point(4, 22);
            this.tabDataSource.Name = "tabDataSource";
            this.tabDataSource.Padding = new System.Windows.Forms.Padding(3);
            this.tabDataSource.Size = new System.Drawing.Size(564, 503);
            this.tabDataSource.TabIndex = 0;
            this.tabDataSource.Text = "Data Source";
            this.tabDataSource.UseVisualStyleBackColor = true;
            // 
            // btnExpression
            // 
            this.btnExpression.Location = new System.Drawing.Point(486, 34);
            this.btnExpression.Name = "btnExpression";
            this.btnExpression.Size = new System.Drawing.Size(70, 23);
            this.btnExpression.TabIndex = 5;
            this.btnExpression.Text = "Exp";
            this.btnExpression.UseVisualStyleBackColor = true;
            // 
            // btnGS1AI
            // 
            this.btnGS1AI.Location = new System.Drawing.Point(116, 184);
            this.btnGS1AI.Name = "btnGS1AI";
            this.btnGS1AI.Size = new System.Drawing.Size(149, 23);
            this.btnGS1AI.TabIndex = 4;
            this.btnGS1AI.Text = "GS1 Application Identifier";
            this.btnGS1AI.UseVisualStyleBackColor = true;
            this.btnGS1AI.Visible = false;
            // 
            // tabMisc
            // 
            this.tabMisc.Controls.Add(this.panTypeDateTime);
            this.tabMisc.Controls.Add(this.panTypeText);
            this.tabMisc.Controls.Add(this.cboDataType);
            this.tabMisc.Controls.Add(this.Label1);
            this.tabMisc.Location = new System.Drawing.Point(4, 22);
            this.tabMisc.Name = "tabMisc";
            this.tabMisc.Padding = new System.Windows.Forms.Padding(3);
            this.tabMisc.Size = new System.Drawing.Size(564, 503);
            this.tabMisc.TabIndex = 1;
            this.tabMisc.Text = "Misc";
            this.tabMisc.UseVisualStyleBackColor = true;
            // 
            // panTypeDateTime
            // 
            this.panTypeDateTime.Controls.Add(this.txtDateFormatCustom);
            this.panTypeDateTime.Controls.Add(this.cboDateFormat);
            this.panTypeDateTime.Controls.Add(this.Label7);
            this.panTypeDateTime.Location = new System.Drawing.Point(4, 240);
            this.panTypeDateTime.Name = "panTypeDateTime";
            this.panTypeDateTime.Size = new System.Drawing.Size(481, 73);
            this.panTypeDateTime.TabIndex = 8;
            this.panTypeDateTime.Visible = false;
            // 
            // txtDateFormatCustom
            // 
            this.txtDateFormatCustom.Location = new System.Drawing.Point(112, 30);
            this.txtDateFormatCustom.Name = "txtDateFormatCustom";
            this.txtDateFormatCustom.Size = new System.Drawing.Size(364, 20);
            this.txtDateFormatCustom.TabIndex = 7;
            this.txtDateFormatCustom.Visible = false;
            // 
            // cboDateFormat
            // 
            this.cboDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDateFormat.FormattingEnabled = true;
            this.cboDateFormat.Items.AddRange(new object[] {
            "dd/MM/yyyy",
            "dd-MM-yyyy",
            "dd-MMM-yyyy",
            "dd-MMMM-yyyy",
            "dd/MM/yyyy HH:mm",
            "dd-MMM-yyyy HH:mm",
            "Custom"});
            this.cboDateFormat.Location = new System.Drawing.Point(112, 3);
            this.cboDateFormat.Name = "cboDateFormat";
            this.cboDateFormat.Size = new System.Drawing.Size(364, 21);
            this.cboDateFormat.TabIndex = 6;
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(3, 6);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(68, 13);
            this.Label7.TabIndex = 5;
            this.Label7.Text = "Date Format:";
            // 
            // panTypeText
            // 
            this.panTypeText.Controls.Add(this.chkUseDigitGroupingSeparator);
            this.panTypeText.Controls.Add(this.Label9);
            this.panTypeText.Controls.Add(this.cboTruncate);
            this.panTypeText.Controls.Add(this.numMaximumLength);
            this.panTypeText.Controls.Add(this.Label8);
            this.panTypeText.Controls.Add(this.numDecimalPlaces);
            this.panTypeText.Controls.Add(this.lblDecimalPlaces);
            this.panTypeText.Controls.Add(this.lblPrecision);
            this.panTypeText.Controls.Add(this.txtPrefix);
            this.panTypeText.Controls.Add(this.Label2);
            this.panTypeText.Controls.Add(this.cboPadding);
            this.panTypeText.Controls.Add(this.numMinimumLength);
            this.panTypeText.Controls.Add(this.Label3);
            this.panTypeText.Controls.Add(this.txtPaddingChar);
            this.panTypeText.Controls.Add(this.Label4);
            this.panTypeText.Controls.Add(this.txtSuffix);
            this.panTypeText.Controls.Add(this.Label5);
            this.panTypeText.Controls.Add(this.Label6);
            this.panTypeText.Location = new System.Drawing.Point(4, 30);
            this.panTypeText.Name = "panTypeText";
            this.panTypeText.Size = new System.Drawing.Size(481, 187);
            this.panTypeText.TabIndex = 7;
            // 
            // chkUseDigitGroupingSeparator
            // 
            this.chkUseDigitGroupingSeparator.AutoSize = true;
            this.chkUseDigitGroupingSeparator.Location = new System.Drawing.Point(112, 162);
            this.chkUseDigitGroupingSeparator.Name = "chkUseDigitGroupingSeparator";
            this.chkUseDigitGroupingSeparator.Size = new System.Drawing.Size(158, 17);
            this.chkUseDigitGroupingSeparator.TabIndex = 7;
            this.chkUseDigitGroupingSeparator.Text = "Use digit grouping separator";
            this.chkUseDigitGroupingSeparator.UseVisualStyleBackColor = true;
            this.chkUseDigitGroupingSeparator.Visible = false;
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(277, 111);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(90, 13);
            this.Label9.TabIndex = 10;
            this.Label9.Text = "Maximum Length:";
            // 
            // cboTruncate
            // 
            this.cboTruncate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTruncate.FormattingEnabled = true;
            this.cboTruncate.Location = new System.Drawing.Point(112, 108);
            this.cboTruncate.Name = "cboTruncate";
            this.cboTruncate.Size = new System.Drawing.Size(136, 21);
            this.cboTruncate.TabIndex = 8;
            // 
            // numMaximumLength
            // 
            this.numMaximumLength.Enabled = false;
            this.numMaximumLength.Location = new System.Drawing.Point(388, 108);
            this.numMaximumLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaximumLength.Name = "numMaximumLength";
            this.numMaximumLength.Size = new System.Drawing.Size(88, 20);
            this.numMaximumLength.TabIndex = 9;
            this.numMaximumLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(3, 111);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(53, 13);
            this.Label8.TabIndex = 7;
            this.Label8.Text = "Truncate:";
            // 
            // numDecimalPlaces
            // 
            this.numDecimalPlaces.Location = new System.Drawing.Point(112, 135);
            this.numDecimalPlaces.Maximum = new decimal(new int[] {
            18,
            0,
            0,
            0});
            this.numDecimalPlaces.Name = "numDecimalPlaces";
            this.numDecimalPlaces.Size = new System.Drawing.Size(88, 20);
            this.numDecimalPlaces.TabIndex = 6;
            this.numDecimalPlaces.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numDecimalPlaces.Visible = false;
            // 
            // lblDecimalPlaces
            // 
            this.lblDecimalPlaces.AutoSize = true;
            this.lblDecimalPlaces.Location = new System.Drawing.Point(206, 137);
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            this.lblDecimalPlaces.Size = new System.Drawing.Size(77, 13);
            this.lblDecimalPlaces.TabIndex = 5;
            this.lblDecimalPlaces.Text = "decimal places";
            this.lblDecimalPlaces.Visible = false;
            // 
            // lblPrecision
            // 
            this.lblPrecision.AutoSize = true;
            this.lblPrecision.Location = new System.Drawing.Point(3, 137);
            this.lblPrecision.Name = "lblPrecision";
            this.lblPrecision.Size = new System.Drawing.Size(53, 13);
            this.lblPrecision.TabIndex = 5;
            this.lblPrecision.Text = "Precision:";
            this.lblPrecision.Visible = false;
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(112, 3);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(364, 20);
            this.txtPrefix.TabIndex = 3;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(3, 6);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(36, 13);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Prefix:";
            // 
            // cboPadding
            // 
            this.cboPadding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPadding.FormattingEnabled = true;
            this.cboPadding.Location = new System.Drawing.Point(112, 55);
            this.cboPadding.Name = "cboPadding";
            this.cboPadding.Size = new System.Drawing.Size(136, 21);
            this.cboPadding.TabIndex = 2;
            // 
            // numMinimumLength
            // 
            this.numMinimumLength.Enabled = false;
            this.numMinimumLength.Location = new System.Drawing.Point(388, 55);
            this.numMinimumLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinimumLength.Name = "numMinimumLength";
            this.numMinimumLength.Size = new System.Drawing.Size(88, 20);
            this.numMinimumLength.TabIndex = 4;
            this.numMinimumLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(3, 32);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(36, 13);
            this.Label3.TabIndex = 1;
            this.Label3.Text = "Suffix:";
            // 
            // txtPaddingChar
            // 
            this.txtPaddingChar.Enabled = false;
            this.txtPaddingChar.Location = new System.Drawing.Point(112, 82);
            this.txtPaddingChar.Name = "txtPaddingChar";
            this.txtPaddingChar.Size = new System.Drawing.Size(364, 20);
            this.txtPaddingChar.TabIndex = 3;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(3, 58);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(49, 13);
            this.Label4.TabIndex = 1;
            this.Label4.Text = "Padding:";
            // 
            // txtSuffix
            // 
            this.txtSuffix.Location = new System.Drawing.Point(112, 29);
            this.txtSuffix.Name = "txtSuffix";
            this.txtSuffix.Size = new System.Drawing.Size(364, 20);
            this.txtSuffix.TabIndex = 3;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(277, 58);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(87, 13);
            this.Label5.TabIndex = 1;
            this.Label5.Text = "Minimum Length:";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(3, 85);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(78, 13);
            this.Label6.TabIndex = 1;
            this.Label6.Text = "Pad Character:";
            // 
            // cboDataType
            // 
            this.cboDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataType.FormattingEnabled = true;
            this.cboDataType.Location = new System.Drawing.Point(116, 6);
            this.cboDataType.Name = "cboDataType";
            this.cboDataType.Size = new System.Drawing.Size(364, 21);
            this.cboDataType.TabIndex = 2;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(7, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(60, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Data Type:";
            // 
            // frmLabelItemDataSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 529);
            this.Controls.Add(this.tabMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLabelItemDataSource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Source";
            this.tabMain.ResumeLayout(false);
            this.tabDataSource.ResumeLayout(false);
            this.tabDataSource.PerformLayout();
            this.tabMisc.ResumeLayout(false);
            this.tabMisc.PerformLayout();
            this.panTypeDateTime.ResumeLayout(false);
            this.panTypeDateTime.PerformLayout();
            this.panTypeText.ResumeLayout(false);
            this.panTypeText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.numMaximumLength).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numDecimalPlaces).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numMinimumLength).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Backing field for the sample-data box. The property below adds and removes its
        /// TextChanged handler.
        /// </summary>
        private System.Windows.Forms.TextBox _txtSampleData;

        /// <summary>
        /// Same pattern as every handler-bearing control property in this form. The setter unhooks
        /// the handler from the control it replaces, stores the new control, then hooks the handler
        /// to it. Assigning the same control twice therefore leaves exactly one subscription, and
        /// assigning null leaves none.
        /// </summary>
        internal virtual System.Windows.Forms.TextBox txtSampleData
        {
            get
            {
                return _txtSampleData;
            }

            // Synchronized makes the setter lock on the form instance, so two assignments cannot
            // interleave the unhook and hook steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtSampleData_TextChanged;
                TextBox textBox = _txtSampleData;
                if (textBox != null)
                {
                    textBox.TextChanged -= eventHandler;
                }

                _txtSampleData = value;
                textBox = _txtSampleData;
                if (textBox != null)
                {
                    textBox.TextChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ComboBox _cboType;

        internal virtual System.Windows.Forms.ComboBox cboType
        {
            get
            {
                return _cboType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboType_SelectedIndexChanged;
                ComboBox comboBox = _cboType;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboType = value;
                comboBox = _cboType;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        /// <summary>
        /// Labels get a plain getter and setter because no handler is attached to them.
        /// </summary>
        private System.Windows.Forms.Label _lblType;

        internal virtual System.Windows.Forms.Label lblType
        {
            get
            {
                return _lblType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblType = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboDatabaseField;

        internal virtual System.Windows.Forms.ComboBox cboDatabaseField
        {
            get
            {
                return _cboDatabaseField;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboDatabaseField_SelectedIndexChanged;
                ComboBox comboBox = _cboDatabaseField;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboDatabaseField = value;
                comboBox = _cboDatabaseField;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _lblSampleData;

        internal virtual System.Windows.Forms.Label lblSampleData
        {
            get
            {
                return _lblSampleData;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblSampleData = value;
            }
        }

        private System.Windows.Forms.Label _lblDatabaseField;

        internal virtual System.Windows.Forms.Label lblDatabaseField
        {
            get
            {
                return _lblDatabaseField;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDatabaseField = value;
            }
        }

        private System.Windows.Forms.TabControl _tabMain;

        internal virtual System.Windows.Forms.TabControl tabMain
        {
            get
            {
                return _tabMain;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabMain = value;
            }
        }

        private System.Windows.Forms.TabPage _tabDataSource;

        internal virtual System.Windows.Forms.TabPage tabDataSource
        {
            get
            {
                return _tabDataSource;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabDataSource = value;
            }
        }

        private System.Windows.Forms.Button _btnGS1AI;

        internal virtual System.Windows.Forms.Button btnGS1AI
        {
            get
            {
                return _btnGS1AI;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnGS1AI_Click;
                Button button = _btnGS1AI;
                if (button != null)
                {
                    button.Click -= eventHandler;
                }

                _btnGS1AI = value;
                button = _btnGS1AI;
                if (button != null)
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.TabPage _tabMisc;

        internal virtual System.Windows.Forms.TabPage tabMisc
        {
            get
            {
                return _tabMisc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabMisc = value;
            }
        }

        private System.Windows.Forms.Label _Label1;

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

        private System.Windows.Forms.ComboBox _cboDataType;

        internal virtual System.Windows.Forms.ComboBox cboDataType
        {
            get
            {
                return _cboDataType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboDataType_SelectedIndexChanged;
                ComboBox comboBox = _cboDataType;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboDataType = value;
                comboBox = _cboDataType;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtSuffix;

        internal virtual System.Windows.Forms.TextBox txtSuffix
        {
            get
            {
                return _txtSuffix;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtSuffix_TextChanged;
                // Both the TextChanged and KeyPress handlers are swapped together, so replacing
                // the box never leaves one of them on the old control.
                KeyPressEventHandler keyPressEventHandler = txtSuffix_KeyPress;
                TextBox textBox = _txtSuffix;
                if (textBox != null)
                {
                    textBox.TextChanged -= eventHandler;
                    textBox.KeyPress -= keyPressEventHandler;
                }

                _txtSuffix = value;
                textBox = _txtSuffix;
                if (textBox != null)
                {
                    textBox.TextChanged += eventHandler;
                    textBox.KeyPress += keyPressEventHandler;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtPrefix;

        internal virtual System.Windows.Forms.TextBox txtPrefix
        {
            get
            {
                return _txtPrefix;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtPrefix_TextChanged;
                KeyPressEventHandler keyPressEventHandler = txtPrefix_KeyPress;
                TextBox textBox = _txtPrefix;
                if (textBox != null)
                {
                    textBox.TextChanged -= eventHandler;
                    textBox.KeyPress -= keyPressEventHandler;
                }

                _txtPrefix = value;
                textBox = _txtPrefix;
                if (textBox != null)
                {
                    textBox.TextChanged += eventHandler;
                    textBox.KeyPress += keyPressEventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label3;

        internal virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private System.Windows.Forms.Label _Label4;

        internal virtual System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboPadding;

        internal virtual System.Windows.Forms.ComboBox cboPadding
        {
            get
            {
                return _cboPadding;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboPadding_SelectedIndexChanged;
                ComboBox comboBox = _cboPadding;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboPadding = value;
                comboBox = _cboPadding;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtPaddingChar;

        internal virtual System.Windows.Forms.TextBox txtPaddingChar
        {
            get
            {
                return _txtPaddingChar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtPaddingChar_TextChanged;
                TextBox textBox = _txtPaddingChar;
                if (textBox != null)
                {
                    textBox.TextChanged -= eventHandler;
                }

                _txtPaddingChar = value;
                textBox = _txtPaddingChar;
                if (textBox != null)
                {
                    textBox.TextChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label6;

        internal virtual System.Windows.Forms.Label Label6
        {
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        private System.Windows.Forms.Label _Label5;

        internal virtual System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _numMinimumLength;

        internal virtual System.Windows.Forms.NumericUpDown numMinimumLength
        {
            get
            {
                return _numMinimumLength;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = numMinimumLength_ValueChanged;
                NumericUpDown numericUpDown = _numMinimumLength;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged -= eventHandler;
                }

                _numMinimumLength = value;
                numericUpDown = _numMinimumLength;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ComboBox _cboDateFormat;

        internal virtual System.Windows.Forms.ComboBox cboDateFormat
        {
            get
            {
                return _cboDateFormat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboDateFormat_SelectedIndexChanged;
                ComboBox comboBox = _cboDateFormat;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboDateFormat = value;
                comboBox = _cboDateFormat;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label7;

        internal virtual System.Windows.Forms.Label Label7
        {
            get
            {
                return _Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        private System.Windows.Forms.Panel _panTypeText;

        internal virtual System.Windows.Forms.Panel panTypeText
        {
            get
            {
                return _panTypeText;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panTypeText = value;
            }
        }

        private System.Windows.Forms.Panel _panTypeDateTime;

        internal virtual System.Windows.Forms.Panel panTypeDateTime
        {
            get
            {
                return _panTypeDateTime;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panTypeDateTime = value;
            }
        }

        private System.Windows.Forms.Button _btnExpression;

        internal virtual System.Windows.Forms.Button btnExpression
        {
            get
            {
                return _btnExpression;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnExpression_Click;
                Button button = _btnExpression;
                if (button != null)
                {
                    button.Click -= eventHandler;
                }

                _btnExpression = value;
                button = _btnExpression;
                if (button != null)
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.NumericUpDown _numDecimalPlaces;

        internal virtual System.Windows.Forms.NumericUpDown numDecimalPlaces
        {
            get
            {
                return _numDecimalPlaces;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = numDecimalPlaces_ValueChanged;
                NumericUpDown numericUpDown = _numDecimalPlaces;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged -= eventHandler;
                }

                _numDecimalPlaces = value;
                numericUpDown = _numDecimalPlaces;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _lblDecimalPlaces;

        internal virtual System.Windows.Forms.Label lblDecimalPlaces
        {
            get
            {
                return _lblDecimalPlaces;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDecimalPlaces = value;
            }
        }

        private System.Windows.Forms.Label _lblPrecision;

        internal virtual System.Windows.Forms.Label lblPrecision
        {
            get
            {
                return _lblPrecision;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblPrecision = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboTruncate;

        internal virtual System.Windows.Forms.ComboBox cboTruncate
        {
            get
            {
                return _cboTruncate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cboTruncate_SelectedIndexChanged;
                ComboBox comboBox = _cboTruncate;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged -= eventHandler;
                }

                _cboTruncate = value;
                comboBox = _cboTruncate;
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.NumericUpDown _numMaximumLength;

        internal virtual System.Windows.Forms.NumericUpDown numMaximumLength
        {
            get
            {
                return _numMaximumLength;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = numMaximumLength_ValueChanged;
                NumericUpDown numericUpDown = _numMaximumLength;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged -= eventHandler;
                }

                _numMaximumLength = value;
                numericUpDown = _numMaximumLength;
                if (numericUpDown != null)
                {
                    numericUpDown.ValueChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label8;

        internal virtual System.Windows.Forms.Label Label8
        {
            get
            {
                return _Label8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        private System.Windows.Forms.Label _Label9;

        internal virtual System.Windows.Forms.Label Label9
        {
            get
            {
                return _Label9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }

        private System.Windows.Forms.TextBox _txtDateFormatCustom;

        internal virtual System.Windows.Forms.TextBox txtDateFormatCustom
        {
            get
            {
                return _txtDateFormatCustom;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtDateFormatCustom_TextChanged;
                TextBox textBox = _txtDateFormatCustom;
                if (textBox != null)
                {
                    textBox.TextChanged -= eventHandler;
                }

                _txtDateFormatCustom = value;
                textBox = _txtDateFormatCustom;
                if (textBox != null)
                {
                    textBox.TextChanged += eventHandler;
                }
            }
        }

        private System.Windows.Forms.CheckBox _chkUseDigitGroupingSeparator;

        internal virtual System.Windows.Forms.CheckBox chkUseDigitGroupingSeparator
        {
            get
            {
                return _chkUseDigitGroupingSeparator;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkUseDigitGroupingSeparator_CheckedChanged;
                CheckBox checkBox = _chkUseDigitGroupingSeparator;
                if (checkBox != null)
                {
                    checkBox.CheckedChanged -= eventHandler;
                }

                _chkUseDigitGroupingSeparator = value;
                checkBox = _chkUseDigitGroupingSeparator;
                if (checkBox != null)
                {
                    checkBox.CheckedChanged += eventHandler;
                }
            }
        }

        #endregion
        #endregion

        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelContainer _LabelContainer;

        /// <summary>
        /// Must be set before the form loads. LoadDatabaseFields reads its LabelDatabase.Fields,
        /// and the expression editor is opened with it.
        /// </summary>
        public LabelContainer LabelContainer
        {
            get
            {
                return _LabelContainer;
            }

            set
            {
                _LabelContainer = value;
            }
        }
        #endregion

        #region Small Procedures
        

        /// <summary>
        /// Loads Label database field
        /// </summary>
        /// <remarks></remarks>
        private void LoadDatabaseFields()
        {
            //Get database fields
            if (cboDatabaseField.DataSource == null && LabelContainer.LabelDatabase.Fields.Count > 0)
            {
                // "Database" is added only once, when the field list is first bound and is not
                // empty, so it always sits right after the designer's "Embedded Data" item.
                // Binding the field list to cboDatabaseField also fills that combo.
                cboType.Items.Add("Database");
                cboDatabaseField.DataSource = LabelContainer.LabelDatabase.Fields;
            }
        }

        /// <summary>
        /// Shows the stored type and value on the Data Source tab. Setting cboType here raises
        /// cboType_SelectedIndexChanged, which sets the type, icon and layout. Its call to
        /// CreateDataSource, and the one from txtSampleData's TextChanged, do nothing yet because
        /// m_blnDataLoaded is still false.
        /// </summary>
        private void LoadDataSourceTab()
        {
            string strPublish = "";
            string strExpression = "";

            lblSampleData.Text = "Sample Data: ";

            switch (m_objDataSource.Type)
            {
                case DataSourceType.DatabaseField:
                    // For a database source, DataValue holds the field name. It is used to select
                    // the matching entry in the field combo.
                    strExpression = m_objDataSource.DataValue;
                    txtSampleData.Text = m_objDataSource.SampleValue;
                    this.cboType.Text = "Database";
                    this.cboDatabaseField.Text = strExpression;
                    break;

                // A GS1 source hides every type, field and sample control. Only the GS1
                // Application Identifier button stays visible, and the value can only be changed
                // through that dialog.
                case DataSourceType.GS1Code:
                    lblType.Visible = false;
                    cboType.Visible = false;
                    lblDatabaseField.Visible = false;
                    cboDatabaseField.Visible = false;
                    lblSampleData.Visible = false;
                    txtSampleData.Visible = false;
                    btnExpression.Visible = false;
                    btnGS1AI.Visible = true;
                    break;

                case DataSourceType.EmbeddedData:
                    txtSampleData.Text = m_objDataSource.SampleValue;
                    // "Embedded Data" is always item 0 because the designer adds it before Load
                    // appends any other item.
                    cboType.SelectedIndex = 0;
                    break;

                case DataSourceType.CustomFunction:
                    txtSampleData.Text = m_objDataSource.SampleValue;
                    cboType.Text = "Custom Function";
                    break;

                case DataSourceType.Clock:
                    txtSampleData.Text = m_objDataSource.SampleValue;
                    cboType.Text = "Clock";
                    break;
            }
        }

        private void LoadCustomFunction()
        {
        }

        /// <summary>
        /// Binds the three enum lists, turns on write-back, then copies the stored formatting
        /// properties into the controls.
        /// </summary>
        private void LoadMiscTab()
        {
            // Load lists
            cboDataType.DataSource = Enum.GetValues(typeof(DataSourceValueType));
            cboPadding.DataSource = Enum.GetValues(typeof(DataSourceValuePadding));
            cboTruncate.DataSource = Enum.GetValues(typeof(DataSourceValueTruncate));

            // Set before the assignments below so that selection changes fire the Misc handlers.
            // These apply panel visibility and the Enabled state of the length boxes, and they
            // write back the values that were just read.
            m_blnDataLoaded = true;

            cboDataType.SelectedItem = m_objDataSource.DataSourceProperty.Type;
            txtPrefix.Text = m_objDataSource.DataSourceProperty.Prefix;
            txtSuffix.Text = m_objDataSource.DataSourceProperty.Suffix;
            cboPadding.SelectedItem = m_objDataSource.DataSourceProperty.Padding;
            // NumericUpDown throws ArgumentOutOfRangeException outside Minimum..Maximum. The
            // length boxes accept 1 to 100, because Minimum is 1 and the default Maximum is 100;
            // a new DataSource starts both lengths at 1. Decimal places accept 0 to 18.
            numMinimumLength.Value = m_objDataSource.DataSourceProperty.PaddingMinimumLength;
            txtPaddingChar.Text = m_objDataSource.DataSourceProperty.PaddingChar;
            cboTruncate.SelectedItem = m_objDataSource.DataSourceProperty.Truncate;
            numMaximumLength.Value = m_objDataSource.DataSourceProperty.TruncateMaximumLength;

            string strDateFormat = m_objDataSource.DataSourceProperty.TextFormat;
            // A format that matches a preset, such as "dd-MMM-yyyy", is selected directly. A
            // non-blank unmatched one, such as "yyyyMMdd", selects "Custom" and goes into the
            // custom box. A blank format leaves the combo with nothing selected.
            if (cboDateFormat.Items.Contains(strDateFormat))
                cboDateFormat.Text = strDateFormat;
            else if (strDateFormat.Trim().Length > 0)
            {
                // Selecting "Custom" first stores the still-empty custom box text as TextFormat.
                // The next line then puts the real format in the box, and its TextChanged handler
                // writes it back, so these two lines must stay in this order.
                cboDateFormat.Text = "Custom";
                txtDateFormatCustom.Text = strDateFormat;
            }

            numDecimalPlaces.Value = m_objDataSource.DataSourceProperty.DecimalPlace;
            // Conversions.ToBoolean is the Visual Basic runtime conversion and accepts any
            // convertible value, not only a bool.
            chkUseDigitGroupingSeparator.Checked = Conversions.ToBoolean(m_objDataSource.DataSourceProperty.UseDigitGroupingSeperator);
        }

        #endregion

        /// <summary>
        /// The Load handler is subscribed before InitializeComponent, so the designer code cannot
        /// run ahead of it. The node is stored after the controls exist.
        /// </summary>
        public frmLabelItemDataSource(UltraTreeNode nodeSource)
        {
            Load += frmLabelFiledDataSource_Load;
            m_blnDataLoaded = false;
            // This call is required by the designer.
            InitializeComponent();

            m_nodeSource = nodeSource;
            // Throws InvalidCastException if the node's Tag is not a DataSource, so callers must
            // only pass nodes built with one.
            m_objDataSource = (DataSource)nodeSource.Tag;
        }

        #region Form Events

        /// <summary>
        /// Load for form
        /// </summary>        
        private void frmLabelFiledDataSource_Load(object sender, EventArgs e)
        {
            // Any exception from loading is shown in a message box owned by this form, and the
            // form stays open. ProjectData records the error in the Visual Basic Err object and
            // then clears it again.
            try
            {
                LoadDatabaseFields();

                // Appended after the optional "Database" entry, so the final order is Embedded
                // Data, [Database], Clock, Custom Function.
                cboType.Items.Add("Clock");
                cboType.Items.Add("Custom Function");

                LoadDataSourceTab();
                LoadMiscTab();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var objException = ex;
                MessageBox.Show(this, objException.Message, "Error");
                ProjectData.ClearProjectError();
            }
        }
        #endregion
        #region Event handlers

        #region Type, Field & Sample Data
        /// <summary>
        /// Applies a new source type. It sets DataSource.Type, swaps the node icon, shows or hides
        /// the field combo, and moves the sample box into the gap. It then calls CreateDataSource
        /// to store the value. Types are matched by display text, except Embedded Data, which is
        /// matched by index 0.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblSampleData.Text = "Sample Data: ";
            btnExpression.Visible = false;

            if (cboType.SelectedIndex == 0)
            {
                //Embedded Data
                m_objDataSource.Type = DataSourceType.EmbeddedData;
                // The box is reloaded from the stored SampleValue, not kept, so the text typed for
                // another type does not carry over into embedded data.
                txtSampleData.Text = m_objDataSource.SampleValue;
                m_nodeSource.Text = txtSampleData.Text;
                m_nodeSource.LeftImages.Clear();
                m_nodeSource.LeftImages.Add("EmbeddedData");
                cboDatabaseField.Visible = false;
                // With the field combo hidden, the sample label and box move up into its row at y
                // 37 and 34. The Database branch puts them back at y 64 and 61.
                lblSampleData.Location = new Point(7, 37);
                txtSampleData.Location = new Point(116, 34);
                CreateDataSource();
            }
            else if (Operators.CompareString(cboType.Text, "Database", false) == 0)
            {
                //Database
                m_objDataSource.Type = DataSourceType.DatabaseField;
                m_nodeSource.LeftImages.Clear();
                m_nodeSource.LeftImages.Add("DataField");
                cboDatabaseField.Visible = true;
                lblDatabaseField.Text = $"Database Field";
                lblSampleData.Location = new Point(7, 64);
                txtSampleData.Location = new Point(116, 61);
                // Setting the combo's Text may select a field and raise
                // cboDatabaseField_SelectedIndexChanged, which also stores the value.
                cboDatabaseField.Text = m_objDataSource.DataValue;
                CreateDataSource();
            }

            else if (Operators.CompareString(cboType.Text, "Custom Function", false) == 0)
            {
                //Custom Function
                m_objDataSource.Type = DataSourceType.CustomFunction;
                cboDatabaseField.Visible = false;
                // For a custom function, the sample box holds the expression itself, which is kept
                // in DataValue. The Exp button opens the editor for it.
                lblSampleData.Text = "Expression: ";
                txtSampleData.Text = m_objDataSource.DataValue;
                m_nodeSource.Text = txtSampleData.Text;
                m_nodeSource.LeftImages.Clear();
                m_nodeSource.LeftImages.Add("CustomFunction");
                lblSampleData.Location = new Point(7, 37);
                txtSampleData.Location = new Point(116, 34);
                btnExpression.Visible = true;
                CreateDataSource();
            }

            else if (Operators.CompareString(cboType.Text, "Clock", false) == 0)
            {
                //Clock
                m_objDataSource.Type = DataSourceType.Clock;
                m_nodeSource.LeftImages.Clear();
                m_nodeSource.LeftImages.Add("Clock");
                // A Clock source stores no value here, because CreateDataSource has no Clock case;
                // only the caption and icon change.
                m_nodeSource.Text = "Clock";
                cboDatabaseField.Visible = false;
                lblSampleData.Location = new Point(7, 37);
                txtSampleData.Location = new Point(116, 34);
                CreateDataSource();
            }

            // The field label follows the combo's visibility, so both appear only for Database.
            lblDatabaseField.Visible = cboDatabaseField.Visible;
        }

        private void cboDatabaseField_SelectedIndexChanged(object sender, EventArgs e)
        {
            CreateDataSource();
        }

        /// <summary>
        /// Writes the current control values into the DataSource and the node caption, based on the
        /// current Type. It does nothing until m_blnDataLoaded is true. The Database case stores
        /// the field name as DataValue and the sample text as SampleValue, and captions the node
        /// "Field: name". The Embedded Data and Custom Function cases store the same text as both
        /// values. Clock has no case, so nothing is written for it.
        /// </summary>
        private void CreateDataSource()
        {
            // Purpose: Updates the tree when things change
            if (m_blnDataLoaded)
            {
                string strDataValue = txtSampleData.Text;
                switch (m_objDataSource.Type)
                {
                    case DataSourceType.DatabaseField:
                        {
                            m_nodeSource.Text = $"Field: {cboDatabaseField.Text}";
                            m_objDataSource.DataValue = cboDatabaseField.Text;
                            m_objDataSource.SampleValue = strDataValue;
                        }

                        break;

                    // This case can only be reached after the GS1 dialog has set the type. It only
                    // hides the ordinary controls again and stores nothing.
                    case DataSourceType.GS1Code:
                        {
                            lblType.Visible = false;
                            cboType.Visible = false;
                            lblDatabaseField.Visible = false;
                            cboDatabaseField.Visible = false;
                            lblSampleData.Visible = false;
                            txtSampleData.Visible = false;
                            btnGS1AI.Visible = true;
                        }

                        break;

                    case DataSourceType.EmbeddedData:
                        {
                            var strEmbeddedDataText = strDataValue;
                            // Blank text gets a visible caption: "" becomes "<Empty>" and "  "
                            // becomes "<Space><Space>". Only spaces are replaced, so a lone tab
                            // stays as is. The stored DataValue is always the raw text.
                            if (strDataValue.Trim().Length == 0)
                            {
                                if (strDataValue.Length == 0)
                                    strEmbeddedDataText = "<Empty>";
                                else
                                    strEmbeddedDataText = strDataValue.Replace(" ", "<Space>");
                            }

                            m_nodeSource.Text = strEmbeddedDataText;
                            m_objDataSource.DataValue = strDataValue;
                            m_objDataSource.SampleValue = strDataValue;
                        }

                        break;

                    case DataSourceType.CustomFunction:
                        {
                            m_nodeSource.Text = $"Custom Function";
                            m_objDataSource.DataValue = strDataValue;
                            m_objDataSource.SampleValue = strDataValue;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Runs on every keystroke and after btnExpression sets the text, so the DataSource always
        /// holds the latest text.
        /// </summary>
        private void txtSampleData_TextChanged(object sender, EventArgs e)
        {
            CreateDataSource();
        }

        /// <summary>
        /// When the dialog is confirmed, the source becomes a GS1 code. The chosen AI code is
        /// stored as both DataValue and SampleValue, and the node is captioned "AI Code: code".
        /// Cancelling changes nothing.
        /// </summary>
        private void btnGS1AI_Click(object sender, EventArgs e)
        {
            using (frmGS1ApplicationIdentifier frmGS1ApplicationIdentifier1 = new frmGS1ApplicationIdentifier())
            {
                if (frmGS1ApplicationIdentifier1.ShowDialog() == DialogResult.OK)
                {
                    string strAIDataValue = frmGS1ApplicationIdentifier1.AICode;
                    m_nodeSource.Text = $"AI Code: {strAIDataValue}";
                    m_objDataSource.Type = DataSourceType.GS1Code;
                    m_objDataSource.DataValue = strAIDataValue;
                    m_objDataSource.SampleValue = strAIDataValue;
                }
            }
        }
        #endregion

        #region Misc Tab
        /// <summary>
        /// Stores the chosen value type and shows the matching panel. Text and Numeric share the
        /// text panel, but only Numeric shows the precision, decimal place and digit-grouping
        /// controls. DateTime shows the date panel instead.
        /// </summary>
        private void cboDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
            {
                // Enum.GetValues binds boxed enum values. These are converted to an integer and
                // then cast back to the enum.
                m_objDataSource.DataSourceProperty.Type = (DataSourceValueType)Conversions.ToInteger(cboDataType.SelectedItem);

                Panel panShow = null;
                panTypeText.Visible = false;
                panTypeDateTime.Visible = false;

                switch (m_objDataSource.DataSourceProperty.Type)
                {
                    case DataSourceValueType.Text:
                        panShow = panTypeText;
                        lblPrecision.Visible = false;
                        numDecimalPlaces.Visible = false;
                        lblDecimalPlaces.Visible = false;
                        chkUseDigitGroupingSeparator.Visible = false;
                        break;

                    case DataSourceValueType.Numeric:
                        panShow = panTypeText;
                        lblPrecision.Visible = true;
                        numDecimalPlaces.Visible = true;
                        lblDecimalPlaces.Visible = true;
                        chkUseDigitGroupingSeparator.Visible = true;
                        break;

                    case DataSourceValueType.DateTime:
                        panShow = panTypeDateTime;
                        break;
                }

                //Show default
                panShow.Visible = true;
                // Both panels are moved to the same spot under the type combo, because only one of
                // them is visible at a time.
                panShow.Location = new Point(4, 30);
            }
        }

        #region Prefix
        /// <summary>
        /// Not gated by m_blnDataLoaded. During load it only writes back the value it was just
        /// given.
        /// </summary>
        private void txtPrefix_TextChanged(object sender, EventArgs e)
        {
            m_objDataSource.DataSourceProperty.Prefix = txtPrefix.Text;
        }

        private void txtPrefix_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #endregion

        #region Suffix
        private void txtSuffix_TextChanged(object sender, EventArgs e)
        {
            m_objDataSource.DataSourceProperty.Suffix = txtSuffix.Text;
        }

        private void txtSuffix_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #endregion

        #region Padding
        /// <summary>
        /// Stores the padding mode. The first list entry, which is the enum value with the lowest
        /// underlying value because that is how Enum.GetValues orders them, disables the
        /// minimum-length and pad-character inputs. Any later entry enables them.
        /// </summary>
        private void cboPadding_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
            {
                m_objDataSource.DataSourceProperty.Padding = (DataSourceValuePadding)Conversions.ToInteger(cboPadding.SelectedItem);
                numMinimumLength.Enabled = cboPadding.SelectedIndex > 0;
                txtPaddingChar.Enabled = cboPadding.SelectedIndex > 0;
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds the decimal value. The box's range of 1 to 100 keeps the result
        /// in that range.
        /// </summary>
        private void numMinimumLength_ValueChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
                m_objDataSource.DataSourceProperty.PaddingMinimumLength = Convert.ToInt32(numMinimumLength.Value);
        }

        private void txtPaddingChar_TextChanged(object sender, EventArgs e)
        {
            m_objDataSource.DataSourceProperty.PaddingChar = txtPaddingChar.Text;
        }
        #endregion

        #region Truncate
        /// <summary>
        /// Same pattern as padding: entry 0 disables the maximum-length box, and any later entry
        /// enables it.
        /// </summary>
        private void cboTruncate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
            {
                m_objDataSource.DataSourceProperty.Truncate = (DataSourceValueTruncate)Conversions.ToInteger(cboTruncate.SelectedItem);
                numMaximumLength.Enabled = cboTruncate.SelectedIndex > 0;
            }
        }

        private void numMaximumLength_ValueChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
                m_objDataSource.DataSourceProperty.TruncateMaximumLength = Convert.ToInt32(numMaximumLength.Value);
        }
        #endregion

        #region Date Format
        /// <summary>
        /// "Custom" shows the free-text box and stores its current text as TextFormat. Any preset
        /// stores the preset string itself, such as "dd/MM/yyyy HH:mm", and hides the box.
        /// </summary>
        private void cboDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
            {
                if (Operators.CompareString(cboDateFormat.Text, "Custom", false) == 0)
                {
                    txtDateFormatCustom.Visible = true;
                    m_objDataSource.DataSourceProperty.TextFormat = txtDateFormatCustom.Text;
                }
                else
                {
                    txtDateFormatCustom.Visible = false;
                    m_objDataSource.DataSourceProperty.TextFormat = cboDateFormat.Text;
                }
            }
        }

        /// <summary>
        /// Ungated, so after load this keeps TextFormat in step with the custom box, even while a
        /// preset is selected and the box is hidden.
        /// </summary>
        private void txtDateFormatCustom_TextChanged(object sender, EventArgs e)
        {
            m_objDataSource.DataSourceProperty.TextFormat = txtDateFormatCustom.Text;
        }
        #endregion

        /// <summary>
        /// Opens the expression editor on the current text. On OK, the result goes back into the
        /// sample box, whose TextChanged handler then stores it as DataValue.
        /// </summary>
        private void btnExpression_Click(object sender, EventArgs e)
        {
            using (frmExpressionEditor frm = new frmExpressionEditor(LabelContainer))
            {
                frm.Expression = txtSampleData.Text;
                if (frm.ShowDialog() == DialogResult.OK)
                    txtSampleData.Text = frm.Expression;
            }
        }

        /// <summary>
        /// The box range of 0 to 18 sets the limits of the stored decimal place count.
        /// </summary>
        private void numDecimalPlaces_ValueChanged(object sender, EventArgs e)
        {
            if (m_blnDataLoaded)
                m_objDataSource.DataSourceProperty.DecimalPlace = Convert.ToInt32(numDecimalPlaces.Value);
        }

        #endregion

        /// <summary>
        /// Ungated, but during load it only writes back the value LoadMiscTab has just set.
        /// </summary>
        private void chkUseDigitGroupingSeparator_CheckedChanged(object sender, EventArgs e)
        {
            m_objDataSource.DataSourceProperty.UseDigitGroupingSeperator = chkUseDigitGroupingSeparator.Checked;
        }

        #endregion
    }
}
