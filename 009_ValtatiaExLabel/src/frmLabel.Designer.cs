namespace Valtatia.ExLabel
{
    using Microsoft.VisualBasic.CompilerServices;

    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmLabel : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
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
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            tleEditor = new Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor();
            SuspendLayout();
            // 
            // tleEditor
            // 
            tleEditor.ActiveToolItem = null;
            tleEditor.AdornerFrameBorderColor = System.Drawing.Color.Black;
            tleEditor.AdornerHandlerBackColor = System.Drawing.Color.FromArgb(0, 255, 0);
            tleEditor.AdornerHandlerBorderColor = System.Drawing.Color.Black;
            tleEditor.AdornerHandlerHoverBackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            tleEditor.AdornerSelectionBackColor = System.Drawing.Color.FromArgb(128, 153, 204, 255);
            tleEditor.AdornerSelectionBorderColor = System.Drawing.Color.FromArgb(153, 204, 255);
            tleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            tleEditor.LabelDocumentFrameBackColor = System.Drawing.Color.White;
            tleEditor.LabelDocumentFrameBackgroundImage = "";
            tleEditor.LabelDocumentFrameBorderColor = System.Drawing.Color.White;
            tleEditor.Location = new System.Drawing.Point(0, 0);
            tleEditor.Name = "tleEditor";
            tleEditor.RulerBackColor = System.Drawing.SystemColors.Control;
            tleEditor.RulerForeColor = System.Drawing.Color.DarkGray;
            tleEditor.RulerLinesColor = System.Drawing.Color.DarkGray;
            tleEditor.RulerSelectionColor = System.Drawing.Color.FromArgb(32, 0, 0, 0);
            tleEditor.Size = new System.Drawing.Size(800, 450);
            tleEditor.TabIndex = 0;
            tleEditor.Zoom = 100.0D;
            // 
            // frmLabel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            ControlBox = false;
            Controls.Add(tleEditor);
            Name = "frmLabel";
            Text = "frmLabel";
            ResumeLayout(false);
        }
    }
}
