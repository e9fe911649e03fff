/*
 * A TextBox that accepts only digits, character code 8 and, when allowed, a single decimal
 * separator of the current culture, and reads its text as a double. Any text change, typed or set
 * in code, raises valueChanged. The Text setter can swap commas and periods so the stored value
 * matches the culture's separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

internal sealed class NumericTextBox : TextBox
{
    private byte separatorCode;
    private EventHandler valueChanged;
    private string decimalSeparator = "";
    private bool decimalAllowed = true;

    public NumericTextBox()
    {
        decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        // Only the first character of the separator is kept for comparing key presses.
        separatorCode = (byte)decimalSeparator[0];
    }

    public void AddValueChanged(EventHandler handler)
    {
        EventHandler current = null;
        EventHandler previous = null;
        current = valueChanged;
        do
        {
            previous = current;
            EventHandler combined = null;
            combined = (EventHandler)System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, combined, previous);
        }
        while(!ReferenceEquals(current, previous));
    }

    public void RemoveValueChanged(EventHandler handler)
    {
        EventHandler current = null;
        EventHandler previous = null;
        current = valueChanged;
        do
        {
            previous = current;
            EventHandler remaining = null;
            remaining = (EventHandler)System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, remaining, previous);
        }
        while(!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// The first branch rejects any key that is not a digit, code 8 or an allowed separator. The
    /// second rejects a separator when the text already holds one; with a period separator, typing
    /// a period into 3.5 is blocked.
    /// </summary>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        if (!char.IsDigit(e.KeyChar) && ((byte)e.KeyChar != 8) && (!IsDecimalAllowed() || (byte)e.KeyChar != separatorCode))
        {
            e.Handled = true;
        }
        else if (IsDecimalAllowed() && Text.IndexOf(decimalSeparator) >= 0 && (byte)e.KeyChar == separatorCode)
        {
            e.Handled = true;
        }
        base.OnKeyPress(e);
    }

    protected override void WndProc(ref Message m)
    {
        // Window message 516 is dropped here, so the base TextBox never processes it.
        if (m.Msg == 516)
            return;
        base.WndProc(ref m);
    }

    /// <summary>
    /// Parses with the current culture. Empty or unparsable text reads as 0, so 0 cannot be told
    /// apart from bad input.
    /// </summary>
    public double GetValue()
    {
        try
        {
            if (Text == null || Text.Length == 0)
            {
                return 0d;
            }

            return double.Parse(Text);
        }
        catch
        {
            return 0d;
        }
    }

    public void SetValue(double value)
    {
        Text = value.ToString();
    }

    public override string Text
    {
        get
        {
            return base.Text;
        }

        set
        {
            // The swap only happens when the match comes after the first character, since IndexOf
            // must be greater than 0. Changing base.Text also reaches OnTextChanged, so
            // valueChanged may fire twice for one assignment.
            if (decimalSeparator == ResourceStrings.LookupString(-1963419339) && value.IndexOf(ResourceStrings.LookupString(-1963419331)) > 0)
            {
                base.Text = value.Replace(',', '.');
            }
            else if (decimalSeparator == ResourceStrings.LookupString(-1963419331) && value.IndexOf(ResourceStrings.LookupString(-1963419339)) > 0)
            {
                base.Text = value.Replace('.', ',');
            }
            else
            {
                base.Text = value;
            }
            OnValueChanged(EventArgs.Empty);
        }
    }

    public bool IsDecimalAllowed()
    {
        return decimalAllowed;
    }

    public void SetDecimalAllowed(bool allowed)
    {
        decimalAllowed = allowed;
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        OnValueChanged(EventArgs.Empty);
    }

    protected void OnValueChanged(EventArgs e)
    {
        if (valueChanged != null)
            valueChanged(this, e);
    }
}
