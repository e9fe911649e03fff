/*
 * Lets the user choose a color by typing or picking in a combo box, or by opening a color dialog,
 * while a small panel shows the parsed color as a swatch. The combo box text is the one source of
 * the value: the dialog writes its result back as text, and every text change is parsed again into
 * the swatch and raises both TextChanged and colorChanged. ParseColor and FormatColor convert
 * between Color and text with the invariant culture, so GetColor and SetColor both go through that
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

internal sealed class ColorPickerBox : System.Windows.Forms.UserControl
{
    private bool allowDithered;
    private System.EventHandler colorChanged;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel colorPanel;
    private ImageButton dialogButton;
    private System.Windows.Forms.ColorDialog colorDialog;
    private ColorComboBox colorComboBox;

    public ColorPickerBox()
    {
        InitializeComponent();
        colorComboBox.DropDownWidth = 150;
    }

    /// <summary>
    /// Subscribes without a lock. It reads the current delegate, combines the handler into it, and
    /// stores the result with CompareExchange only if no other thread changed the field in the
    /// meantime; otherwise it retries with the newer value.
    /// </summary>
    public void AddColorChanged(System.EventHandler handler)
    {
        System.EventHandler current = null;
        System.EventHandler previous = null;
        current = colorChanged;
        do
        {
            previous = current;
            System.EventHandler combined = null;
            combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref colorChanged, combined, previous);
        }
        while(!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Uses the same compare-and-swap retry loop as AddColorChanged, but removes the handler
    /// instead of adding it.
    /// </summary>
    public void RemoveColorChanged(EventHandler handler)
    {
        EventHandler current = null;
        EventHandler previous = null;
        current = colorChanged;
        do
        {
            previous = current;
            EventHandler remaining = null;
            remaining = (EventHandler)System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref colorChanged, remaining, previous);
        }
        while(!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Pins the dialog button to the right edge and gives the combo box what is left after the
    /// swatch and 14 more pixels. At the designer width of 167, buttonLeft is 167 - 32 = 135, so
    /// the combo box gets 135 - 14 - 22 = 99.
    /// </summary>
    protected override void OnLayout(System.Windows.Forms.LayoutEventArgs e)
    {
        int buttonLeft = this.Width - dialogButton.Width;
        dialogButton.Location = new Point(buttonLeft, 0);
        colorComboBox.Width = (buttonLeft - 14 - colorPanel.Width);
    }

    public override string Text
    {
        get
        {
            return colorComboBox.Text;
        }

        set
        {
            colorComboBox.Text = value;
        }
    }

    public void SetAllowDithered(bool allow)
    {
        allowDithered = allow;
        colorComboBox.PopulatePalette(allowDithered);
    }

    /// <summary>
    /// Seeds the dialog with the parsed current text. On OK, the formatted color is written into
    /// the combo box, which runs OnComboTextChanged and so updates the swatch and fires
    /// colorChanged.
    /// </summary>
    private void OnDialogButtonClick(object sender, System.EventArgs e)
    {
        colorDialog.SolidColorOnly = !allowDithered;
        colorDialog.Color = ParseColor(colorComboBox.Text);
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            colorComboBox.Text = FormatColor(colorDialog.Color);
        }
    }

    private void OnColorPanelDoubleClick(object sender, EventArgs e)
    {
        dialogButton.PerformClick();
    }

    private void OnComboTextChanged(object sender, EventArgs e)
    {
        colorPanel.BackColor = ParseColor(colorComboBox.Text);
        this.OnTextChanged(e);
        OnColorChanged(e);
    }

    /// <summary>
    /// Text that matches a looked-up resource string, ignoring case, maps to Color.Empty. Anything
    /// else goes through ColorConverter with the invariant culture, and any conversion failure also
    /// gives Color.Empty instead of throwing.
    /// </summary>
    public Color ParseColor(string text)
    {
        Color color = Color.Empty;
        try
        {
            ColorConverter converter = new ColorConverter();
            if (string.Compare(text, ResourceStrings.LookupString(-1963419212), true) == 0)
            {
                color = Color.Empty;
            }
            else
            {
                color = (Color)converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
            }
        }
        catch
        {
        }
        return color;
    }

    /// <summary>
    /// Known, named and system colors come back as their name; other colors use ColorConverter's
    /// invariant-culture string, and a failure gives an empty string.
    /// </summary>
    public string FormatColor(Color color)
    {
        string text = "";
        try
        {
            if (color.IsKnownColor || color.IsNamedColor || color.IsSystemColor)
            {
                text = color.Name;
            }
            else
            {
                ColorConverter converter = new ColorConverter();
                text = converter.ConvertToString(null, CultureInfo.InvariantCulture, color);
            }
        }
        catch
        {
            text = "";
        }
        return text;
    }

    public Color GetColor()
    {
        return ParseColor(colorComboBox.Text);
    }

    public void SetColor(Color color)
    {
        Text = FormatColor(color);
    }

    protected void OnColorChanged(EventArgs e)
    {
        if (colorChanged != null)
            colorChanged(this, e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// SelectColor runs before the TextChanged handler is attached, so the initial selection raises
    /// no colorChanged.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorPickerBox));
        colorPanel = new System.Windows.Forms.Panel();
        dialogButton = new ImageButton();
        colorDialog = new System.Windows.Forms.ColorDialog();
        colorComboBox = new ColorComboBox();
        this.SuspendLayout();
        colorPanel.BackColor = Color.White;
        colorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        colorPanel.Location = new Point(0, 1);
        colorPanel.Name = ResourceStrings.LookupString(-1963419208);
        colorPanel.Size = new System.Drawing.Size(22, 22);
        colorPanel.TabIndex = 0;
        colorPanel.DoubleClick += new System.EventHandler(OnColorPanelDoubleClick);
        dialogButton.Image = (Image)resources.GetObject(ResourceStrings.LookupString(-1963419223));
        dialogButton.Location = new Point(132, -1);
        dialogButton.Name = ResourceStrings.LookupString(-1963419251);
        dialogButton.Size = new System.Drawing.Size(32, 24);
        dialogButton.TabIndex = 2;
        dialogButton.UseVisualStyleBackColor = true;
        dialogButton.Click += new System.EventHandler(OnDialogButtonClick);
        colorDialog.AnyColor = true;
        colorDialog.FullOpen = true;
        colorComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        colorComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
        colorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        colorComboBox.FormattingEnabled = true;
        colorComboBox.Location = new Point(28, 1);
        colorComboBox.Name = ResourceStrings.LookupString(-1963419161);
        colorComboBox.SelectColor(Color.Empty);
        colorComboBox.Size = new System.Drawing.Size(98, 21);
        colorComboBox.TabIndex = 1;
        colorComboBox.TextChanged += new System.EventHandler(OnComboTextChanged);
        this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add(colorComboBox);
        this.Controls.Add(dialogButton);
        this.Controls.Add(colorPanel);
        this.Name = ResourceStrings.LookupString(-1963419184);
        this.Size = new System.Drawing.Size(167, 23);
        this.ResumeLayout(false);
    }
}
