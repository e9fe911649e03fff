using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Valtatia.ExLabel
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmDatabaseFilter : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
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
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.chkEnable = new System.Windows.Forms.CheckBox();
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.cboOperator = new System.Windows.Forms.ComboBox();
			this.cboFieldName = new System.Windows.Forms.ComboBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.cboCondition = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.GroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBox1
			// 
			this.GroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBox1.Controls.Add(this.chkEnable);
			this.GroupBox1.Controls.Add(this.TextBox1);
			this.GroupBox1.Controls.Add(this.cboOperator);
			this.GroupBox1.Controls.Add(this.cboFieldName);
			this.GroupBox1.Controls.Add(this.Label4);
			this.GroupBox1.Controls.Add(this.Label3);
			this.GroupBox1.Controls.Add(this.Label2);
			this.GroupBox1.Controls.Add(this.cboCondition);
			this.GroupBox1.Controls.Add(this.Label1);
			this.GroupBox1.Location = new System.Drawing.Point(7, 26);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(786, 421);
			this.GroupBox1.TabIndex = 0;
			this.GroupBox1.TabStop = false;
			// 
			// chkEnable
			// 
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(107, 32);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Size = new System.Drawing.Size(59, 17);
			this.chkEnable.TabIndex = 1;
			this.chkEnable.Text = "Enable";
			this.chkEnable.UseVisualStyleBackColor = true;
			// 
			// TextBox1
			// 
			this.TextBox1.Location = new System.Drawing.Point(107, 136);
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.Size = new System.Drawing.Size(378, 20);
			this.TextBox1.TabIndex = 5;
			// 
			// cboOperator
			// 
			this.cboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOperator.FormattingEnabled = true;
			this.cboOperator.Location = new System.Drawing.Point(107, 109);
			this.cboOperator.Name = "cboOperator";
			this.cboOperator.Size = new System.Drawing.Size(378, 21);
			this.cboOperator.TabIndex = 4;
			// 
			// cboFieldName
			// 
			this.cboFieldName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFieldName.FormattingEnabled = true;
			this.cboFieldName.Location = new System.Drawing.Point(107, 82);
			this.cboFieldName.Name = "cboFieldName";
			this.cboFieldName.Size = new System.Drawing.Size(378, 21);
			this.cboFieldName.TabIndex = 3;
			// 
			// Label4
			// 
			this.Label4.AutoSize = true;
			this.Label4.Location = new System.Drawing.Point(37, 112);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(51, 13);
			this.Label4.TabIndex = 5;
			this.Label4.Text = "Operator:";
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(37, 139);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(40, 13);
			this.Label3.TabIndex = 5;
			this.Label3.Text = "Value: ";
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(37, 85);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(64, 13);
			this.Label2.TabIndex = 5;
			this.Label2.Text = "Field name: ";
			// 
			// cboCondition
			// 
			this.cboCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCondition.FormattingEnabled = true;
			this.cboCondition.Location = new System.Drawing.Point(107, 55);
			this.cboCondition.Name = "cboCondition";
			this.cboCondition.Size = new System.Drawing.Size(378, 21);
			this.cboCondition.TabIndex = 2;
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(37, 58);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(57, 13);
			this.Label1.TabIndex = 3;
			this.Label1.Text = "Condition: ";
			// 
			// frmDatabaseFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.ControlBox = false;
			this.Controls.Add(this.GroupBox1);
			this.Name = "frmDatabaseFilter";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Filter";
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.ResumeLayout(false);
			
		}
		internal virtual System.Windows.Forms.GroupBox GroupBox1
		{
			get
			{
				return _GroupBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox1 = value;
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox1;
		
		internal virtual System.Windows.Forms.ComboBox cboFieldName
		{
			get
			{
				return _cboFieldName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboFieldName = value;
			}
		}
		private System.Windows.Forms.ComboBox _cboFieldName;
		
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
		private System.Windows.Forms.Label _Label2;
		
		internal virtual System.Windows.Forms.ComboBox cboCondition
		{
			get
			{
				return _cboCondition;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboCondition = value;
			}
		}
		private System.Windows.Forms.ComboBox _cboCondition;
		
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
		private System.Windows.Forms.Label _Label1;
		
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
		private System.Windows.Forms.Label _Label3;
		
		internal virtual System.Windows.Forms.TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TextBox1 = value;
			}
		}
		private System.Windows.Forms.TextBox _TextBox1;
		
		internal virtual System.Windows.Forms.CheckBox chkEnable
		{
			get
			{
				return _chkEnable;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkEnable = value;
			}
		}
		private System.Windows.Forms.CheckBox _chkEnable;
		
		internal virtual System.Windows.Forms.ComboBox cboOperator
		{
			get
			{
				return _cboOperator;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboOperator = value;
			}
		}
		private System.Windows.Forms.ComboBox _cboOperator;
		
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
		private System.Windows.Forms.Label _Label4;
		private SDK.LabelContainer m_lcLabelContainer;
		public frmDatabaseFilter(SDK.LabelContainer objLabelContainer) : base()
		{
			this.Load += this.frmDatabaseFilter_Load;
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
			m_lcLabelContainer = objLabelContainer;
		}
	}
}
