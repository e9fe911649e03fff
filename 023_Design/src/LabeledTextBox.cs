/*
 * Composite input with a caption label above a NumericTextBox and a unit label to the box's right.
 * The box's value-changed notifications go through RaiseTextChanged to handlers added with
 * AddTextChangedHandler, a list kept apart from the inherited TextChanged event. OnLayout
 * stretches the box up to the unit label, moves it to the top when there is no caption, and ends
 * the control's height at the box's bottom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class LabeledTextBox : UserControl
{
    private EventHandler textChangedHandlers;

    private IContainer components;

    private NumericTextBox Text_Box;

    private Label Text_Label;

    private Label Text_Label1;

    public LabeledTextBox()
    {
        this.InitializeComponent();
        this.Text_Box.AddValueChanged(new EventHandler(this.Text_Box_ValueChanged));
    }

    /// <summary>
    /// Adds a handler without a lock. It combines against a snapshot and retries if another thread
    /// replaced the delegate in between, so concurrent adds are not lost.
    /// </summary>
    public void AddTextChangedHandler(EventHandler value)
    {
        EventHandler current = this.textChangedHandlers;
        EventHandler original;
        do
        {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, value);
            current = Interlocked.CompareExchange<EventHandler>(ref this.textChangedHandlers, combined, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Uses the same compare-and-swap loop as AddTextChangedHandler; removing a handler that was
    /// never added leaves the list unchanged.
    /// </summary>
    public void RemoveTextChangedHandler(EventHandler value)
    {
        EventHandler current = this.textChangedHandlers;
        EventHandler original;
        do
        {
            original = current;
            EventHandler remaining = (EventHandler)Delegate.Remove(original, value);
            current = Interlocked.CompareExchange<EventHandler>(ref this.textChangedHandlers, remaining, original);
        }
        while (current != original);
    }

    private void Text_Box_ValueChanged(object sender, EventArgs e)
    {
        this.RaiseTextChanged(e);
    }

    /// <summary>
    /// With the designer sizes, Width 222 and a unit label 15 wide give num 207, so the unit label
    /// sits at x 203. The box is 203 wide from x 0, so it ends exactly where the unit label starts.
    /// </summary>
    protected override void OnLayout(LayoutEventArgs p1)
    {
        int num = Width;
        num -= Text_Label1.Width;
        Text_Label1.Location = new global::System.Drawing.Point(num - 4, 0);
        Text_Box.Width = num - 4;
        // With a caption, the box goes one pixel below it and the unit label 4 pixels below the
        // box's top; without a caption, both move to the top so no blank strip remains.
        if (Text_Label.Text.Length > 0)
        {
            Text_Box.Top = Text_Label.Top + Text_Label.Height + 1;
            Text_Label1.Top = Text_Box.Top + 4;
        }
        else
        {
            Text_Box.Top = 0;
            Text_Label1.Top = 4;
        }

        // The height follows the box, so the designer's 71 is replaced on layout. For example, a
        // box top of 13 and height of 20 give a height of 33.
        Height = Text_Box.Bottom;
    }

    protected override void OnFontChanged(EventArgs p1)
    {
        base.OnFontChanged(p1);
        Text_Label.Font = Font;
        Text_Box.Font = Font;
        Text_Label1.Font = Font;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string[] Lines
    {
        get
        {
            return this.Text_Box.Lines;
        }
        set
        {
            this.Text_Box.Lines = value;
        }
    }

    public bool GetMultiline()
    {
        return this.Text_Box.Multiline;
    }

    public void SetMultiline(bool multiline)
    {
        this.Text_Box.Multiline = multiline;
    }

    public override string Text
    {
        get
        {
            return this.Text_Box.Text;
        }
        set
        {
            this.Text_Box.Text = value;
        }
    }

    public double GetAmount()
    {
        return this.Text_Box.GetValue();
    }

    /// <summary>
    /// double.ToString uses the current culture, so the decimal separator written here follows the
    /// user's settings.
    /// </summary>
    public void SetAmount(double amount)
    {
        this.Text_Box.Text = amount.ToString();
    }

    public string GetUnit()
    {
        return this.Text_Label1.Text;
    }

    public void SetUnit(string unit)
    {
        this.Text_Label1.Text = unit;
    }

    public HorizontalAlignment GetAlignment()
    {
        return this.Text_Box.TextAlign;
    }

    public void SetAlignment(HorizontalAlignment alignment)
    {
        this.Text_Box.TextAlign = alignment;
    }

    public string GetCaption()
    {
        return this.Text_Label.Text;
    }

    public void SetCaption(string caption)
    {
        this.Text_Label.Text = caption;
    }

    protected void RaiseTextChanged(EventArgs e)
    {
        if (this.textChangedHandlers != null)
        {
            this.textChangedHandlers(this, e);
        }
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
        this.Text_Label = new Label();
        this.Text_Box = new NumericTextBox();
        this.Text_Label1 = new Label();
        this.SuspendLayout();
        this.Text_Label.AutoSize = true;
        this.Text_Label.Location = new Point(-3, -1);
        this.Text_Label.Name = ResourceStrings.LookupString(-1963419355);
        this.Text_Label.Size = new Size(43, 13);
        this.Text_Label.TabIndex = 2;
        this.Text_Label.Text = ResourceStrings.LookupString(-1963419372);
        this.Text_Box.SetDecimalAllowed(true);
        this.Text_Box.Location = new Point(0, 15);
        this.Text_Box.Name = ResourceStrings.LookupString(-1963419386);
        this.Text_Box.Size = new Size(89, 20);
        this.Text_Box.TabIndex = 0;
        this.Text_Box.Text = ResourceStrings.LookupString(-1963403630);
        this.Text_Box.SetValue(0d);
        this.Text_Label1.AutoSize = true;
        this.Text_Label1.Location = new Point(90, 19);
        this.Text_Label1.Name = ResourceStrings.LookupString(-1963419275);
        this.Text_Label1.Size = new Size(15, 13);
        this.Text_Label1.TabIndex = 3;
        this.Text_Label1.Text = ResourceStrings.LookupString(-1963403355);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.Text_Label);
        this.Controls.Add(this.Text_Box);
        this.Controls.Add(this.Text_Label1);
        this.Name = ResourceStrings.LookupString(-1963419289);
        this.Size = new Size(222, 71);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
