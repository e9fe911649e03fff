using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmRecordSelector : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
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
            Infragistics.Win.Appearance Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance12 = new Infragistics.Win.Appearance();
            btnOk = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            gvData = new Infragistics.Win.UltraWinGrid.UltraGrid();
            Label1 = new System.Windows.Forms.Label();
            txtFilter = new System.Windows.Forms.TextBox();
            lblFind = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            txtSelectedRecords = new System.Windows.Forms.TextBox();
            btnSearch = new System.Windows.Forms.Button();
            chkAllowSorting = new System.Windows.Forms.CheckBox();
            lblTotalSelected = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)gvData).BeginInit();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOk.Location = new System.Drawing.Point(898, 467);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(979, 467);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // gvData
            // 
            gvData.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            gvData.DisplayLayout.Appearance = Appearance;
            gvData.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            gvData.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            gvData.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            Appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            Appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            Appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            Appearance2.BorderColor = System.Drawing.SystemColors.Window;
            gvData.DisplayLayout.GroupByBox.Appearance = Appearance2;
            Appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            gvData.DisplayLayout.GroupByBox.BandLabelAppearance = Appearance3;
            gvData.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            Appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            Appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            Appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            Appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            gvData.DisplayLayout.GroupByBox.PromptAppearance = Appearance4;
            gvData.DisplayLayout.MaxColScrollRegions = 1;
            gvData.DisplayLayout.MaxRowScrollRegions = 1;
            Appearance5.BackColor = System.Drawing.SystemColors.Window;
            Appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            gvData.DisplayLayout.Override.ActiveCellAppearance = Appearance5;
            Appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            Appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            gvData.DisplayLayout.Override.ActiveRowAppearance = Appearance6;
            gvData.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            gvData.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            gvData.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            gvData.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            gvData.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            gvData.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            gvData.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            Appearance7.BackColor = System.Drawing.SystemColors.Window;
            gvData.DisplayLayout.Override.CardAreaAppearance = Appearance7;
            Appearance8.BorderColor = System.Drawing.Color.Silver;
            Appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            gvData.DisplayLayout.Override.CellAppearance = Appearance8;
            gvData.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            gvData.DisplayLayout.Override.CellPadding = 0;
            Appearance9.BackColor = System.Drawing.SystemColors.Control;
            Appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            Appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            Appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            Appearance9.BorderColor = System.Drawing.SystemColors.Window;
            gvData.DisplayLayout.Override.GroupByRowAppearance = Appearance9;
            Appearance10.TextHAlignAsString = "Left";
            gvData.DisplayLayout.Override.HeaderAppearance = Appearance10;
            gvData.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            gvData.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            Appearance11.BackColor = System.Drawing.SystemColors.Window;
            Appearance11.BorderColor = System.Drawing.Color.Silver;
            gvData.DisplayLayout.Override.RowAppearance = Appearance11;
            gvData.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.None;
            gvData.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.VisibleIndex;
            gvData.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            gvData.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            gvData.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            Appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            gvData.DisplayLayout.Override.TemplateAddRowAppearance = Appearance12;
            gvData.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            gvData.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            gvData.Location = new System.Drawing.Point(12, 36);
            gvData.Name = "gvData";
            gvData.Size = new System.Drawing.Size(1042, 399);
            gvData.TabIndex = 4;
            gvData.Text = "UltraGrid1";
            // 
            // Label1
            // 
            Label1.Location = new System.Drawing.Point(12, 14);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(30, 13);
            Label1.TabIndex = 12;
            Label1.Text = "Find: ";
            // 
            // txtFilter
            // 
            txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            txtFilter.Location = new System.Drawing.Point(252, 9);
            txtFilter.Name = "txtFilter";
            txtFilter.Size = new System.Drawing.Size(592, 20);
            txtFilter.TabIndex = 11;
            // 
            // lblFind
            // 
            lblFind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)0));
            lblFind.Location = new System.Drawing.Point(43, 14);
            lblFind.Name = "lblFind";
            lblFind.Size = new System.Drawing.Size(203, 13);
            lblFind.TabIndex = 10;
            lblFind.Text = "<...>";
            // 
            // Label2
            // 
            Label2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(12, 444);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(52, 13);
            Label2.TabIndex = 12;
            Label2.Text = "Selected:";
            // 
            // txtSelectedRecords
            // 
            txtSelectedRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            txtSelectedRecords.Location = new System.Drawing.Point(71, 441);
            txtSelectedRecords.Name = "txtSelectedRecords";
            txtSelectedRecords.Size = new System.Drawing.Size(983, 20);
            txtSelectedRecords.TabIndex = 13;
            // 
            // btnSearch
            // 
            btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            btnSearch.Location = new System.Drawing.Point(850, 7);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(75, 23);
            btnSearch.TabIndex = 14;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = true;
            // 
            // chkAllowSorting
            // 
            chkAllowSorting.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            chkAllowSorting.AutoSize = true;
            chkAllowSorting.Location = new System.Drawing.Point(967, 11);
            chkAllowSorting.Name = "chkAllowSorting";
            chkAllowSorting.Size = new System.Drawing.Size(87, 17);
            chkAllowSorting.TabIndex = 15;
            chkAllowSorting.Text = "Allow Sorting";
            chkAllowSorting.UseVisualStyleBackColor = true;
            // 
            // lblTotalSelected
            // 
            lblTotalSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            lblTotalSelected.AutoSize = true;
            lblTotalSelected.Location = new System.Drawing.Point(71, 467);
            lblTotalSelected.Name = "lblTotalSelected";
            lblTotalSelected.Size = new System.Drawing.Size(13, 13);
            lblTotalSelected.TabIndex = 16;
            lblTotalSelected.Text = "0";
            // 
            // frmRecordSelector
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(1066, 502);
            Controls.Add(lblTotalSelected);
            Controls.Add(chkAllowSorting);
            Controls.Add(btnSearch);
            Controls.Add(txtSelectedRecords);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(txtFilter);
            Controls.Add(lblFind);
            Controls.Add(gvData);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            MinimizeBox = false;
            Name = "frmRecordSelector";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Records Selection";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)gvData).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.Button _btnOk;

        internal virtual System.Windows.Forms.Button btnOk
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnOk;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler EventHandler = this.btnOk_Click;
                var withBlock = _btnOk;
                if (withBlock is object)
                {
                    withBlock.Click -= EventHandler;
                }

                _btnOk = value;
                withBlock = _btnOk;
                if (withBlock is object)
                {
                    withBlock.Click += EventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnCancel;

        internal virtual System.Windows.Forms.Button btnCancel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnCancel;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler EventHandler = this.btnCancel_Click;
                var withBlock = _btnCancel;
                if (withBlock is object)
                {
                    withBlock.Click -= EventHandler;
                }

                _btnCancel = value;
                withBlock = _btnCancel;
                if (withBlock is object)
                {
                    withBlock.Click += EventHandler;
                }
            }
        }

        private Infragistics.Win.UltraWinGrid.UltraGrid _gvData;

        internal virtual Infragistics.Win.UltraWinGrid.UltraGrid gvData
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _gvData;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler InitializeLayoutEventHandler = this.gvData_InitializeLayout;
                System.Windows.Forms.MouseEventHandler MouseEventHandler = this.gvData_MouseClick;
                Infragistics.Win.UltraWinGrid.CellEventHandler CellEventHandler = this.gvData_CellChange;
                Infragistics.Win.UltraWinGrid.AfterHeaderCheckStateChangedEventHandler AfterHeaderCheckStateChangedEventHandler = this.gvData_AfterHeaderCheckStateChanged;
                System.EventHandler EventHandler = this.gvData_AfterEnterEditMode;
                System.Windows.Forms.KeyEventHandler KeyEventHandler = this.gvData_KeyDown;
                Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler BeforeSortChangeEventHandler = this.gvData_BeforeSortChange;
                var withBlock = _gvData;
                if (withBlock is object)
                {
                    withBlock.InitializeLayout -= InitializeLayoutEventHandler;
                    withBlock.MouseClick -= MouseEventHandler;
                    withBlock.CellChange -= CellEventHandler;
                    withBlock.AfterHeaderCheckStateChanged -= AfterHeaderCheckStateChangedEventHandler;
                    withBlock.AfterEnterEditMode -= EventHandler;
                    withBlock.KeyDown -= KeyEventHandler;
                    withBlock.BeforeSortChange -= BeforeSortChangeEventHandler;
                }

                _gvData = value;
                withBlock = _gvData;
                if (withBlock is object)
                {
                    withBlock.InitializeLayout += InitializeLayoutEventHandler;
                    withBlock.MouseClick += MouseEventHandler;
                    withBlock.CellChange += CellEventHandler;
                    withBlock.AfterHeaderCheckStateChanged += AfterHeaderCheckStateChangedEventHandler;
                    withBlock.AfterEnterEditMode += EventHandler;
                    withBlock.KeyDown += KeyEventHandler;
                    withBlock.BeforeSortChange += BeforeSortChangeEventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.TextBox _txtFilter;

        internal virtual System.Windows.Forms.TextBox txtFilter
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtFilter;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.KeyPressEventHandler KeyPressEventHandler = this.txtFilter_KeyPress;
                var withBlock = _txtFilter;
                if (withBlock is object)
                {
                    withBlock.KeyPress -= KeyPressEventHandler;
                }

                _txtFilter = value;
                withBlock = _txtFilter;
                if (withBlock is object)
                {
                    withBlock.KeyPress += KeyPressEventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _lblFind;

        internal virtual System.Windows.Forms.Label lblFind
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblFind;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblFind = value;
            }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private System.Windows.Forms.TextBox _txtSelectedRecords;

        internal virtual System.Windows.Forms.TextBox txtSelectedRecords
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtSelectedRecords;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtSelectedRecords = value;
            }
        }

        private System.Windows.Forms.Button _btnSearch;

        internal virtual System.Windows.Forms.Button btnSearch
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnSearch;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler EventHandler = this.btnSearch_Click;
                var withBlock = _btnSearch;
                if (withBlock is object)
                {
                    withBlock.Click -= EventHandler;
                }

                _btnSearch = value;
                withBlock = _btnSearch;
                if (withBlock is object)
                {
                    withBlock.Click += EventHandler;
                }
            }
        }

        private System.Windows.Forms.CheckBox _chkAllowSorting;

        internal virtual System.Windows.Forms.CheckBox chkAllowSorting
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkAllowSorting;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler EventHandler = this.chkAllowSorting_CheckedChanged;
                var withBlock = _chkAllowSorting;
                if (withBlock is object)
                {
                    withBlock.CheckedChanged -= EventHandler;
                }

                _chkAllowSorting = value;
                withBlock = _chkAllowSorting;
                if (withBlock is object)
                {
                    withBlock.CheckedChanged += EventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _lblTotalSelected;

        internal virtual System.Windows.Forms.Label lblTotalSelected
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblTotalSelected;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblTotalSelected = value;
            }
        }
    }
}
