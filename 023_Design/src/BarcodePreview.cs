/*
 * Raise is the only path to the three handler lists, and it stays quiet while updating is true.
 * SetColor and SetAlignment set that flag around their changes, so code-driven updates reach no
 * handler. SetFont needs no flag because ShowFont raises nothing, and only an OK from the font
 * dialog raises fontChanged. The SetText methods simply forward to the plain setters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Text settings box of the settings panel (one for the code text, one for the human-readable
/// text): an alignment list, a font button and a colour picker, with the chosen font and colour
/// shown on a sample label. The Add*Changed handlers run when the user changes a value; the Set
/// methods change it silently. Written from the settings panel's calls.
/// </summary>
internal sealed class BarcodePreview : UserControl
{
    private readonly ComboBox alignmentBox = new ComboBox();
    private readonly Button fontButton = new Button();
    private readonly ColorPickerBox colorBox = new ColorPickerBox();
    private readonly Label sampleLabel = new Label();
    private EventHandler alignmentChanged;
    private EventHandler fontChanged;
    private EventHandler foreColorChanged;
    /// <summary>
    /// The font starts as the default control font, so the dialog opens on it until SetFont or a
    /// dialog choice replaces it.
    /// </summary>
    private Font textFont = Control.DefaultFont;
    private bool updating;

    public BarcodePreview()
    {
        alignmentBox.DropDownStyle = ComboBoxStyle.DropDownList;
        // The items are the enum's names, not its values, which is why GetAlignment parses the
        // selected text back.
        alignmentBox.Items.AddRange(Enum.GetNames(typeof(Alignment)));
        alignmentBox.SetBounds(6, 6, 140, 21);
        // SetAlignment also fires SelectedIndexChanged, and Raise drops that event because
        // updating is true at the time.
        alignmentBox.SelectedIndexChanged += delegate { Raise(alignmentChanged); };
        fontButton.SetBounds(152, 5, 32, 23);
        fontButton.Text = "...";
        fontButton.Click += OnFontButtonClick;
        colorBox.Location = new Point(6, 34);
        // The sample label takes the new colour before handlers run, so they see it already shown.
        colorBox.AddColorChanged(delegate { sampleLabel.ForeColor = colorBox.GetColor(); Raise(foreColorChanged); });
        sampleLabel.SetBounds(6, 64, 300, 90);
        Controls.AddRange(new Control[] { alignmentBox, fontButton, colorBox, sampleLabel });
    }

    private void Raise(EventHandler handler)
    {
        if (!updating && handler != null)
            handler(this, EventArgs.Empty);
    }

    private void OnFontButtonClick(object sender, EventArgs e)
    {
        using (FontDialog dialog = new FontDialog())
        {
            dialog.Font = textFont;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                ShowFont(dialog.Font);
                Raise(fontChanged);
            }
        }
    }

    private void ShowFont(Font font)
    {
        textFont = font;
        sampleLabel.Font = font;
        // The label shows the font name followed by its point size, so a 12-point font ends in 12.
        sampleLabel.Text = font.Name + " " + font.SizeInPoints;
    }

    public Font GetFont() { return textFont; }
    /// <summary>
    /// This changes the font silently, since ShowFont raises nothing and so no updating flag is
    /// needed.
    /// </summary>
    public void SetFont(Font font) { ShowFont(font); }
    public Color GetColor() { return colorBox.GetColor(); }

    public void SetColor(Color color)
    {
        updating = true;
        colorBox.SetColor(color);
        sampleLabel.ForeColor = color;
        updating = false;
    }

    public Alignment GetAlignment()
    {
        // With nothing selected the index is -1, and the enum's zero value is returned.
        return alignmentBox.SelectedIndex < 0 ? default(Alignment) : (Alignment)Enum.Parse(typeof(Alignment), (string)alignmentBox.SelectedItem);
    }

    public void SetAlignment(Alignment alignment)
    {
        updating = true;
        alignmentBox.SelectedItem = alignment.ToString();
        updating = false;
    }

    public void SetTextAlignment(Alignment alignment) { SetAlignment(alignment); }
    public void SetTextFont(Font font) { SetFont(font); }
    public void SetTextColor(Color color) { SetColor(color); }
    public void AddAlignmentChanged(EventHandler handler) { alignmentChanged += handler; }
    public void AddFontChanged(EventHandler handler) { fontChanged += handler; }
    public void AddForeColorChanged(EventHandler handler) { foreColorChanged += handler; }
}
