using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

/// <summary>
/// A TextBlock that displays badges in the middle of the text
/// </summary>
internal sealed class MarkupTextBlock : System.Windows.Controls.TextBlock
{
    /// <summary>
    /// The Text property defines the text to display.  If no string is supplied, nothing is displayed
    /// </summary>
    public static readonly DependencyProperty MarkupTextProperty = DependencyProperty.Register("Text",
        typeof(String),
        typeof(MarkupTextBlock),
        new PropertyMetadata(String.Empty, new PropertyChangedCallback(OnTextChanged)));

    /// <summary>
    /// The BadgeForeground, if specified, will be used as the foreground color for the superscript
    /// </summary>
    public static readonly DependencyProperty AccentBrushProperty = DependencyProperty.Register("BadgeForeground",
        typeof(Brush),
        typeof(MarkupTextBlock),
        new PropertyMetadata(Brushes.OrangeRed));

    /// <summary>
    /// Gets the markup text of the text block.
    /// </summary>
    public String GetMarkupText()
    {
        return (String)GetValue(MarkupTextProperty);
    }

    /// <summary>
    /// Sets the markup text of the text block, this will cause a rebuild of the inlines
    /// </summary>
    /// <param name="text"></param>
    public void SetMarkupText(string text)
    {
        SetValue(MarkupTextProperty, text);
    }

    /// <summary>
    /// Gets the BadgeForeground for the superscript
    /// </summary>
    public Brush GetAccentBrush()
    {
        return (Brush)GetValue(AccentBrushProperty);
    }

    /// <summary>
    /// Sets the BadgeForeground
    /// </summary>
    /// <param name="value">Brush to paint with</param>
    public void SetAccentBrush(Brush value)
    {
        SetValue(AccentBrushProperty, value);
    }

    /// <summary>
    /// When Text is modified, this gets called to reparse tokens of interest and insert into the Inlines collection
    /// </summary>
    /// <param name="d">Text block which has changed Text</param>
    /// <param name="e">Changed Event arguments</param>
    private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Rebuilds the inlines each time the markup text changes; each segment between
        // group-separator characters is styled by its leading prefix.
        MarkupTextBlock textBlock = d as MarkupTextBlock;

        // Previous runs are removed first so the content never duplicates.
        textBlock.Inlines.Clear();

        if (textBlock.GetMarkupText().IndexOf('\u001D', 0) >= 0)
        {
            String[] txt = textBlock.GetMarkupText().Split('\u001D');
            for (int i = 0; i < txt.Length; i++)
            {
                if (txt[i].StartsWith(EmbeddedStringLoader.GetString(381638793)))
                {
                    Run runText = new Run();
                    runText.FontWeight = FontWeights.Bold;
                    if (txt[i].StartsWith(EmbeddedStringLoader.GetString(381638784)))
                    {
                        runText.FontSize = 10;
                        runText.BaselineAlignment = BaselineAlignment.Superscript;
                        // The badge prefix is six characters long, so the visible text starts
                        // after it.
                        runText.Text = txt[i].Substring(6);
                        //set a binding to Foreground
                        BindingOperations.SetBinding(runText, Run.ForegroundProperty, new Binding("BadgeForeground") { Source = textBlock });
                    }
                    else
                        runText.Text = txt[i].Substring(2);
                    textBlock.Inlines.Add(runText);
                }
                else if (txt[i].StartsWith(EmbeddedStringLoader.GetString(381638835)))
                    textBlock.Inlines.Add(new Run(txt[i].Substring(2)) { FontStyle = FontStyles.Italic });
                else if (txt[i].StartsWith(EmbeddedStringLoader.GetString(381638826)))
                    textBlock.Inlines.Add(new Run(txt[i].Substring(2)));
                else if (txt[i].StartsWith(EmbeddedStringLoader.GetString(381638817)))
                {
                    SolidColorBrush c = null;
                    String newText = txt[i].Substring(2);
                    if (newText.StartsWith("#"))
                    {
                        // Expects a nine-character #AARRGGBB color right after the prefix; shorter
                        // or invalid text makes this throw.
                        c = new SolidColorBrush((Color)ColorConverter.ConvertFromString(newText.Substring(0, 9)));
                        newText = newText.Substring(9);
                    }
                    else
                    {
                        // Segments without a color get a black background.
                        c = Brushes.Black;
                    }
                    textBlock.Inlines.Add(new Run(newText) { FontSize = 10, FontWeight = FontWeights.Bold, Background = c, Foreground = Brushes.White });
                }
            }
        }
        else
        {
            // Text without separators is shown as one plain run.
            textBlock.Inlines.Add(new Run(textBlock.GetMarkupText()));
        }
    }
}
