/*
 * Color-entry control whose value lives only as text in the combo box. Edits recolor the swatch
 * panel and notify both the standard TextChanged event and any handlers added through
 * AddTextChangedHandler. The button, or a double-click on the swatch, opens a color dialog seeded
 * from that text and writes the choice back as text, which takes the same notification path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
namespace Neodynamic.SDK.Barcode;

internal sealed class ColorPicker : UserControl
{
	private bool allowAlpha;
	private EventHandler textChanged;
	private IContainer components = null;
	private System.Windows.Forms.Panel label1;
	private ImageButton button1;
	private System.Windows.Forms.ColorDialog colorDialog1;
	private ColorComboBox textBox1;

	public ColorPicker()
	{
		InitializeComponent();
		textBox1.DropDownWidth = 150;
	}

	public void AddTextChangedHandler(EventHandler handler)
	{
		textChanged = (EventHandler)Delegate.Combine(textChanged, handler);
	}

	public void RemoveTextChangedHandler(EventHandler handler)
	{
		textChanged = (EventHandler)Delegate.Remove(textChanged, handler);
	}

	protected override void OnLayout(LayoutEventArgs e)
	{
		// Pins the button to the right edge and gives the combo box what is left after the
		// 22-pixel swatch and a 14-pixel gap; at the design width of 167 the button starts at 135
		// and the box gets 135 - 14 - 22 = 99 pixels.
		int buttonLeft = this.Width - button1.Width;
		button1.Location = new Point(buttonLeft, 0);
		textBox1.Width = buttonLeft - 14 - label1.Width;
	}

	public override string Text
	{
		get
		{
			return textBox1.Text;
		}
		set
		{
			textBox1.Text = value;
		}
	}

	public void SetAllowAlpha(bool allow)
	{
		allowAlpha = allow;
		textBox1.PopulatePalette(allowAlpha);
	}

	private void button1_Click(object sender, EventArgs e)
	{
		colorDialog1.SolidColorOnly = !allowAlpha;
		// Seeding the dialog from the current text makes it open on the color already entered;
		// unparsable text opens it on Color.Empty.
		colorDialog1.Color = ParseColor(textBox1.Text);
		if (colorDialog1.ShowDialog() == DialogResult.OK)
		{
			textBox1.Text = FormatColor(colorDialog1.Color);
		}
	}

	private void label1_DoubleClick(object sender, EventArgs e)
	{
		button1.PerformClick();
	}

	private void textBox1_TextChanged(object sender, EventArgs e)
	{
		// The swatch follows every text change, including text set through SetColor or the dialog.
		label1.BackColor = ParseColor(textBox1.Text);
		this.OnTextChanged(e);
		RaiseTextChanged(e);
	}

	public Color ParseColor(string text)
	{
		Color color = Color.Empty;
		try
		{
			ColorConverter converter = new ColorConverter();
			// A case-insensitive match against this looked-up string yields Color.Empty, and text
			// the converter rejects falls through the empty catch to Color.Empty as well.
			if (string.Compare(text, ResourceLookup.GetString(1844437950), true) == 0)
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

	public string FormatColor(Color color)
	{
		string text = string.Empty;
		try
		{
			// Named colors keep their name; others become the converter's invariant component
			// list, e.g. Color.FromArgb(10, 20, 30) gives "10, 20, 30", which ParseColor reads
			// back.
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
			text = string.Empty;
		}
		return text;
	}

	public Color GetColor()
	{
		return ParseColor(textBox1.Text);
	}

	public void SetColor(Color color)
	{
		Text = FormatColor(color);
	}

	protected void RaiseTextChanged(EventArgs e)
	{
		if (textChanged != null)
		{
			textChanged(this, e);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

#region Component Designer generated code

/// <summary> 
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorPicker));
            this.label1 = new System.Windows.Forms.Panel();
            this.button1 = new ImageButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.textBox1 = new ColorComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(0, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 22);
            this.label1.TabIndex = 0;
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(132, -1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 24);
            this.button1.TabIndex = 2;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.textBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.textBox1.FormattingEnabled = true;
            this.textBox1.Location = new System.Drawing.Point(28, 1);
            this.textBox1.Name = "textBox1";
            this.textBox1.SelectColor(System.Drawing.Color.Empty);
            this.textBox1.Size = new System.Drawing.Size(98, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // ColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "ColorSelect";
            this.Size = new System.Drawing.Size(167, 23);
            this.ResumeLayout(false);

}
#endregion

}
