/*
 * A caption label sits at the control's top-left, and a two-tone horizontal rule runs from the
 * label's right edge to the control's right edge. The setters store a colour or the caption text
 * and invalidate the control, so the Paint handler redraws with the new values. The constructor
 * must run InitializeComponent first, because the caption accessors and the painting both read
 * lbl.
 */
namespace Neodynamic.SDK.Barcode;
internal sealed class LabeledSeparator : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lbl;
    private System.Drawing.Color _upperLineColor = System.Drawing.SystemColors.ControlDark;
    private System.Drawing.Color _lowerLineColor = System.Drawing.SystemColors.ControlLightLight;

    public LabeledSeparator()
    {
        InitializeComponent();
    }

    public System.Drawing.Color GetDarkLineColor()
    {
        return _upperLineColor;
    }

    public void SetDarkLineColor(System.Drawing.Color value)
    {
        _upperLineColor = value;
        // Invalidating queues a repaint, so the new colour shows without the caller forcing a
        // redraw.
        base.Invalidate();
    }

    public System.Drawing.Color GetLightLineColor()
    {
        return _lowerLineColor;
    }

    public void SetLightLineColor(System.Drawing.Color value)
    {
        _lowerLineColor = value;
        base.Invalidate();
    }

    public string GetCaption()
    {
        return lbl.Text;
    }

    public void SetCaption(string value)
    {
        // The label auto-sizes, so new text can move lbl.Right, which is where the rule starts on
        // the next paint.
        lbl.Text = value;
        base.Invalidate();
    }

    /// <summary>
    /// Both pens and their brushes are disposed here.
    /// </summary>
    private void SeparatorPaint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        // With the default 27x13 label, the rule runs from (27,6) to (Width,6).
        System.Drawing.Point p1 = new System.Drawing.Point(lbl.Right, lbl.Height / 2);
        System.Drawing.Point p2 = new System.Drawing.Point(base.Width, lbl.Height / 2);
        System.Drawing.SolidBrush upperBrush = new System.Drawing.SolidBrush(_upperLineColor);
        System.Drawing.Pen pen = new System.Drawing.Pen(upperBrush);
        e.Graphics.DrawLine(pen, p1, p2);
        upperBrush.Dispose();
        pen.Dispose();
        // Moving both points down one pixel puts the light line directly beneath the dark line.
        p1.Y++;
        p2.Y++;

        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(_lowerLineColor);
        pen = new System.Drawing.Pen(brush);
        e.Graphics.DrawLine(pen, p1, p2);

        brush.Dispose();
        pen.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }


    /// <summary>
    /// The label auto-sizes with a transparent background, and SeparatorPaint is attached to Paint.
    /// </summary>
    private void InitializeComponent()
    {
        this.lbl = new System.Windows.Forms.Label();
        this.SuspendLayout();

        this.lbl.AutoSize = true;
        this.lbl.BackColor = System.Drawing.Color.Transparent;
        this.lbl.Location = new System.Drawing.Point(0, 0);
        this.lbl.Name = "lbl";
        this.lbl.Size = new System.Drawing.Size(27, 13);
        this.lbl.TabIndex = 0;
        this.lbl.Text = "lbl";

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.lbl);
        this.Name = "Separator";
        this.Size = new System.Drawing.Size(150, 14);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.SeparatorPaint);

        this.ResumeLayout(false);
        this.PerformLayout();
    }	
}
