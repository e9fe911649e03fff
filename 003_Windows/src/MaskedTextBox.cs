using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

/// <summary>
/// WPF text box that edits its text through an input mask (same mask language as the WinForms
/// MaskedTextBox, via System.ComponentModel.MaskedTextProvider). The text always shows the mask's
/// display form: literals in place and the prompt character where nothing is entered yet.
/// </summary>
internal sealed class MaskedTextBox : TextBox
{
    private MaskedTextProvider provider = new MaskedTextProvider("&");
    private char promptChar = '_';
    private bool updating;

    internal string Mask
    {
        get { return provider.Mask; }
        set
        {
            provider = new MaskedTextProvider(string.IsNullOrEmpty(value) ? "&" : value) { PromptChar = promptChar };
            Refresh(0);
        }
    }

    internal char PromptChar
    {
        get { return promptChar; }
        set
        {
            promptChar = value;
            provider.PromptChar = value;
            Refresh(CaretIndex);
        }
    }

    /// <summary>Display form of the mask; its length is the longest text the mask can take.</summary>
    internal string TextMask
    {
        get { return provider.ToDisplayString(); }
    }

    internal bool MaskCompleted
    {
        get { return provider.MaskCompleted; }
    }

    internal MaskedTextProvider MaskProvider
    {
        get { return provider; }
    }

    private void Refresh(int caret)
    {
        updating = true;
        Text = provider.ToDisplayString();
        CaretIndex = Math.Max(0, Math.Min(caret, Text.Length));
        updating = false;
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        // Text assigned from outside is pushed through the mask; characters the mask refuses are
        // dropped.
        if (!updating)
        {
            provider.Clear();
            string text = Text ?? string.Empty;
            int pos = 0;
            foreach (char c in text)
            {
                if (pos >= provider.Length)
                    break;
                if (c == promptChar && provider.IsEditPosition(pos)) { pos++; continue; }
                int tested; MaskedTextResultHint hint;
                if (provider.InsertAt(c, pos, out tested, out hint))
                    pos = tested + 1;
            }
            Refresh(CaretIndex);
        }
        base.OnTextChanged(e);
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        int pos = CaretIndex;
        foreach (char c in e.Text)
        {
            int next = provider.FindEditPositionFrom(pos, true);
            if (next < 0) break;
            int tested; MaskedTextResultHint hint;
            if (provider.Replace(c, next, out tested, out hint))
                pos = tested + 1;
        }
        Refresh(pos);
        e.Handled = true;
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        int pos = CaretIndex;
        if (e.Key == Key.Back || e.Key == Key.Delete)
        {
            int at = e.Key == Key.Back ? provider.FindEditPositionFrom(pos - 1, false) : provider.FindEditPositionFrom(pos, true);
            if (at >= 0 && at < provider.Length)
            {
                provider.RemoveAt(at);
                Refresh(e.Key == Key.Back ? at : pos);
            }
            e.Handled = true;
            return;
        }
        base.OnPreviewKeyDown(e);
    }
}
