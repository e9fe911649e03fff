using System;
using System.Drawing;
using System.Windows.Forms;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Edits one text style of the barcode (the code's or the human-readable text's): its alignment, its
/// font and its colour, with a sample drawn in that style. The settings panel holds two of these and
/// redraws the barcode when any of the three changes.
/// </summary>
internal sealed class BarcodePreview : UserControl
{
	private EventHandler alignmentChanged;
	private EventHandler fontChanged;
	private EventHandler colorChanged;
	private ComboBox alignmentList;
	private Button fontButton;
	private ColorPicker colorPicker;
	private Label sample;

	public BarcodePreview()
	{
		alignmentList = new ComboBox();
		alignmentList.DropDownStyle = ComboBoxStyle.DropDownList;
		alignmentList.DataSource = Enum.GetNames(typeof(Alignment));
		alignmentList.SetBounds(0, 0, 120, 21);
		// This also fires when SetAlignment changes the selection from code. Raise does nothing
		// while no handler has been added.
		alignmentList.SelectedIndexChanged += delegate(object s, EventArgs e) { Raise(alignmentChanged); };
		fontButton = new Button();
		fontButton.Text = "...";
		fontButton.SetBounds(124, 0, 30, 21);
		fontButton.Click += new EventHandler(OnFontButtonClick);
		colorPicker = new ColorPicker();
		colorPicker.SetBounds(0, 25, 154, 21);
		// sample is assigned below, but this handler runs only on a later change, and by then
		// sample exists.
		colorPicker.AddTextChangedHandler(delegate(object s, EventArgs e) { sample.ForeColor = colorPicker.GetColor(); Raise(colorChanged); });
		sample = new Label();
		sample.Text = "123ABC";
		sample.SetBounds(0, 50, 154, 30);
		Controls.Add(alignmentList);
		Controls.Add(fontButton);
		Controls.Add(colorPicker);
		Controls.Add(sample);
	}

	public void AddAlignmentChangedHandler(EventHandler handler)
	{
		alignmentChanged = (EventHandler)Delegate.Combine(alignmentChanged, handler);
	}

	public void AddFontChangedHandler(EventHandler handler)
	{
		fontChanged = (EventHandler)Delegate.Combine(fontChanged, handler);
	}

	public void AddColorChangedHandler(EventHandler handler)
	{
		colorChanged = (EventHandler)Delegate.Combine(colorChanged, handler);
	}

	public Alignment GetAlignment()
	{
		// Parse receives null and throws when nothing is selected. Any selected item parses,
		// because the list holds only the enum's names.
		return (Alignment)Enum.Parse(typeof(Alignment), (string)alignmentList.SelectedItem);
	}

	public void SetAlignment(Alignment value)
	{
		alignmentList.SelectedItem = value.ToString();
	}

	public Font GetFont()
	{
		return sample.Font;
	}

	public void SetFont(Font value)
	{
		// Unlike the font dialog, setting the font from code raises no event.
		sample.Font = value;
	}

	public Color GetColor()
	{
		return colorPicker.GetColor();
	}

	public void SetColor(Color value)
	{
		colorPicker.SetColor(value);
	}

	private void OnFontButtonClick(object sender, EventArgs e)
	{
		using (FontDialog dialog = new FontDialog())
		{
			dialog.Font = sample.Font;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				sample.Font = dialog.Font;
				// Only OK changes the font and raises fontChanged; Cancel leaves both alone.
				Raise(fontChanged);
			}
		}
	}

	private void Raise(EventHandler handler)
	{
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}
}
