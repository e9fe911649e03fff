using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Valtatia.ExLabel
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmLabelEditor : System.Windows.Forms.Form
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
			this.tleEditor = new Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor();
			this.SuspendLayout();
			// 
			// tleEditor
			// 
			this.tleEditor.ActiveToolItem = null;
			this.tleEditor.AdornerFrameBorderColor = System.Drawing.Color.Black;
			this.tleEditor.AdornerHandlerBackColor = System.Drawing.Color.FromArgb(0, 255, 0);
			this.tleEditor.AdornerHandlerBorderColor = System.Drawing.Color.Black;
			this.tleEditor.AdornerHandlerHoverBackColor = System.Drawing.Color.FromArgb(255, 0, 0);
			this.tleEditor.AdornerOutOfLabelColor = System.Drawing.Color.FromArgb(255, 0, 0);
			this.tleEditor.AdornerSelectionBackColor = System.Drawing.Color.FromArgb(128, 153, 204, 255);
			this.tleEditor.AdornerSelectionBorderColor = System.Drawing.Color.FromArgb(153, 204, 255);
			this.tleEditor.DisableShortcuts = Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.None;
			this.tleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tleEditor.GridColor = System.Drawing.Color.FromArgb(128, 230, 230, 230);
			this.tleEditor.ItemToolTipBackColor = System.Drawing.Color.FromArgb(245, 245, 245);
			this.tleEditor.ItemToolTipBorderColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.tleEditor.ItemToolTipForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.tleEditor.LabelDocumentFrameBackColor = System.Drawing.Color.White;
			this.tleEditor.LabelDocumentFrameBackgroundImage = "";
			this.tleEditor.LabelDocumentFrameBorderColor = System.Drawing.Color.White;
			this.tleEditor.Location = new System.Drawing.Point(0, 0);
			this.tleEditor.Name = "tleEditor";
			this.tleEditor.RefIconsOpacity = 1.0;
			this.tleEditor.RulerBackColor = System.Drawing.SystemColors.Control;
			this.tleEditor.RulerForeColor = System.Drawing.Color.DarkGray;
			this.tleEditor.RulerLinesColor = System.Drawing.Color.DarkGray;
			this.tleEditor.RulerSelectionColor = System.Drawing.Color.FromArgb(32, 0, 0, 0);
			this.tleEditor.Size = new System.Drawing.Size(800, 450);
			this.tleEditor.TabIndex = 0;
			this.tleEditor.Zoom = 100.0;
			// 
			// frmLabelEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.tleEditor);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MinimizeBox = false;
			this.Name = "frmLabelEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmLabel";
			this.ResumeLayout(false);
			
		}
		public virtual Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor tleEditor
		{
			get
			{
				return _tleEditor;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_tleEditor = value;
			}
		}
		private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor _tleEditor;
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Valtatia.ExLabel.SDK.LabelContainer _MyLabelContainer;
		
		public Valtatia.ExLabel.SDK.LabelContainer MyLabelContainer {
			get {
				return _MyLabelContainer;
			}
			set {
				_MyLabelContainer = value;
			}
		}
		
		private string m_strLabelFilePath;

		private object m_strSaveFilter;
		
		public frmLabelEditor() : base()
		{
			this.Load += this.frmLabel_Load;
			
			m_strLabelFilePath = "";
			m_strSaveFilter = "Valtatia Label Formats |*.etl|All Files (*.*)|*.*";
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
			
		}
	}
}
