/*
 * Modal editor for a BarcodeProfessional that works only on copies. The constructor clones the
 * given barcode into the embedded BarcodeBuilderUI, so the caller's instance is not touched while
 * the form is open. OK clones the edited barcode again into Barcode and closes with
 * DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves Barcode null, so callers
 * should read it only after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class BarcodeBuilderDialog : Form
{
    private Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional barcodeProfessional1;

    private IContainer components;

    private Neodynamic.WinControls.Design.BarcodeBuilderUI uC_BarcodeBuilder2;

    private Button OK_Button;

    private Button Cancel_Button;

    public BarcodeBuilderDialog() : this(new Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional())
    {
    }

    public BarcodeBuilderDialog(Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional barcodeProfessional1)
    {
        this.InitializeComponent();
        Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional barcodeProfessional2 = barcodeProfessional1.Clone() as Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional;
        this.uC_BarcodeBuilder2.Barcode = barcodeProfessional2;
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional Barcode
    {
        get
        {
            return this.barcodeProfessional1;
        }
    }

    private void Cancel_Button_Click(object p1, EventArgs p2)
    {
        this.DialogResult = DialogResult.Cancel;
        Close();
    }

    private void Ok_Button_Click(object p1, EventArgs p2)
    {
        this.DialogResult = DialogResult.OK;
        // The second clone detaches the result from the editor's working copy, so nothing done to
        // the editor afterwards can change what the caller copies from.
        this.barcodeProfessional1 = (this.uC_BarcodeBuilder2.Barcode.Clone() as Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional);
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(BarcodeBuilderDialog));
        this.Cancel_Button = new Button();
        this.OK_Button = new Button();
        this.uC_BarcodeBuilder2 = new Neodynamic.WinControls.Design.BarcodeBuilderUI();
        this.SuspendLayout();
        this.Cancel_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.Cancel_Button.Location = new Point(833, 552);
        this.Cancel_Button.Name = ResourceStrings.LookupString(-1963407181);
        this.Cancel_Button.Size = new Size(75, 23);
        this.Cancel_Button.TabIndex = 3;
        this.Cancel_Button.Text = ResourceStrings.LookupString(-1963407197);
        this.Cancel_Button.UseVisualStyleBackColor = true;
        this.Cancel_Button.Click += new EventHandler(this.Cancel_Button_Click);
        this.OK_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.OK_Button.Location = new Point(713, 552);
        this.OK_Button.Name = ResourceStrings.LookupString(-1963407210);
        this.OK_Button.Size = new Size(75, 23);
        this.OK_Button.TabIndex = 2;
        this.OK_Button.Text = ResourceStrings.LookupString(-1963407206);
        this.OK_Button.UseVisualStyleBackColor = true;
        this.OK_Button.Click += new EventHandler(this.Ok_Button_Click);
        this.uC_BarcodeBuilder2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.uC_BarcodeBuilder2.Font = new Font(ResourceStrings.LookupString(-1963407231), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.uC_BarcodeBuilder2.Location = new Point(0, 0);
        this.uC_BarcodeBuilder2.Name = ResourceStrings.LookupString(-1963407116);
        this.uC_BarcodeBuilder2.Size = new Size(920, 546);
        this.uC_BarcodeBuilder2.TabIndex = 0;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(920, 587);
        this.Controls.Add(this.Cancel_Button);
        this.Controls.Add(this.OK_Button);
        this.Controls.Add(this.uC_BarcodeBuilder2);
        this.Font = new Font(ResourceStrings.LookupString(-1963407231), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.Icon = (Icon)resources.GetObject(ResourceStrings.LookupString(-1963407133));
        this.Name = ResourceStrings.LookupString(-1963407150);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.LookupString(-1963407155);
        this.ResumeLayout(false);
    }
}
