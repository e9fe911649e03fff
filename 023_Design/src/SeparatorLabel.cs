/*
 * Shows a caption followed by a two-line horizontal rule that runs from the caption's right edge
 * to the control's right edge. The rule is drawn on every Paint event from lineColor and
 * highlightColor. Each setter invalidates the control so the change appears on the next repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SeparatorLabel : UserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label captionLabel;
    private Color lineColor = SystemColors.ControlDark;
    private Color highlightColor = SystemColors.ControlLightLight;

    public SeparatorLabel()
    {
        InitializeComponent();
    }

    public Color GetLineColor()
    {
        return lineColor;
    }

    public void SetLineColor(Color color)
    {
        lineColor = color;
        this.Invalidate();
    }

    public Color GetHighlightColor()
    {
        return highlightColor;
    }

    public void SetHighlightColor(Color color)
    {
        highlightColor = color;
        this.Invalidate();
    }

    public string GetCaption()
    {
        return captionLabel.Text;
    }

    public void SetCaption(string caption)
    {
        captionLabel.Text = caption;
        this.Invalidate();
    }

    private void OnSeparatorPaint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        // Both lines sit at half the caption's height, with the highlight line one pixel lower;
        // for a caption height of 13, they fall at y 6 and y 7.
        Point start = new Point(captionLabel.Right, captionLabel.Height / 2);
        Point end = new Point(this.Width, captionLabel.Height / 2);
        SolidBrush lineBrush = new SolidBrush(lineColor);
        Pen pen = new Pen(lineBrush);
        e.Graphics.DrawLine(pen, start, end);
        lineBrush.Dispose();
        pen.Dispose();
        start.Y += 1;
        end.Y += 1;
        SolidBrush brush = new SolidBrush(highlightColor);
        pen = new Pen(brush);
        e.Graphics.DrawLine(pen, start, end);
        brush.Dispose();
        pen.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        captionLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        captionLabel.AutoSize = true;
        captionLabel.BackColor = Color.Transparent;
        captionLabel.Location = new Point(0, 0);
        captionLabel.Name = ResourceStrings.LookupString(-1963417626);
        captionLabel.Size = new System.Drawing.Size(27, 13);
        captionLabel.TabIndex = 0;
        captionLabel.Text = ResourceStrings.LookupString(-1963417624);
        this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add(captionLabel);
        this.Name = ResourceStrings.LookupString(-1963417636);
        this.Size = new System.Drawing.Size(150, 14);
        this.Paint += new PaintEventHandler(OnSeparatorPaint);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
