/*
 * A text box that accepts only digits, backspace and at most one culture decimal separator, and
 * notifies registered handlers whenever its text is set or changes. Handlers are attached through
 * AddChangeHandler and RemoveChangeHandler rather than an event, and the separator captured in the
 * constructor drives key filtering and the Text setter's rewriting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Neodynamic.SDK.Barcode;


internal sealed class DecimalTextBox: System.Windows.Forms.TextBox
{
	private byte decimalSeperatorCode;
	private string decimalSeparatorString = string.Empty;
	private EventHandler ValueChanged;
	private bool isNumericUpDownMode = true;

	public DecimalTextBox()
	{
		this.decimalSeparatorString = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		// Only the first character of the separator is kept, cast to a byte, and OnKeyPress
		// compares typed keys against it.
		this.decimalSeperatorCode = (byte)this.decimalSeparatorString[0];
	}

	public void AddChangeHandler(EventHandler d)
	{
		EventHandler onValueChanged = ValueChanged;
		EventHandler tmpValueChanged;

		// Lock-free update: retries until the field still holds the delegate the combination was
		// built from, so a concurrent change is not lost.
		do
		{
			tmpValueChanged = onValueChanged;
			EventHandler newValueChanged = (EventHandler)System.Delegate.Combine(tmpValueChanged, d);
			onValueChanged = System.Threading.Interlocked.CompareExchange(ref ValueChanged, newValueChanged, tmpValueChanged);
		} while (onValueChanged != tmpValueChanged);
	}
	
	public void RemoveChangeHandler(EventHandler d)
	{
		EventHandler onValueChanged = ValueChanged;
		EventHandler tmpValueChanged;

		do
		{
			tmpValueChanged = onValueChanged;
			EventHandler newValueChanged = (EventHandler)System.Delegate.Remove(tmpValueChanged, d);
			onValueChanged = System.Threading.Interlocked.CompareExchange(ref ValueChanged, newValueChanged, tmpValueChanged);
		} while (onValueChanged != tmpValueChanged);
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		// Rejects any key that is not a digit, backspace or, in decimal mode, the separator; the
		// second test rejects a separator when the text already contains one.
		if  (! char.IsDigit(e.KeyChar) && (byte)e.KeyChar != (byte)Keys.Back && !(this.AllowsDecimal() && (byte)e.KeyChar == this.decimalSeperatorCode)) 
			e.Handled = true;
		else if (this.AllowsDecimal() && this.Text.IndexOf(this.decimalSeparatorString) >= 0 && (byte)e.KeyChar == this.decimalSeperatorCode)
			e.Handled = true;

		base.OnKeyPress (e);
	}

	protected override void WndProc(ref Message m)
	{
		// Message 516 is dropped here so the base text box never handles it.
		if (m.Msg==516) return;
		
		base.WndProc (ref m);
	}

	//return numeric value, if it's not a valid numeric then returns 0
	public double ParseNumber()
	{
		try
		{
			if (this.Text == null || this.Text.Length == 0) return 0.0;
			// Parsing uses the current culture, matching the separator the box enforces.
			return double.Parse(this.Text);
		}
		catch {return 0.0;}
	}

	public void SetNumber(double value)
	{
		this.Text = value.ToString();
	}


	public override string Text
	{
		get
		{
			return base.Text;
		}
		set
		{
			//fix only for cultures '.'  and ',' as decimal separators
			if (this.decimalSeparatorString == "," && value.IndexOf(".") > 0)
				base.Text = value.Replace('.',',');
			else if (this.decimalSeparatorString == "." && value.IndexOf(",") > 0)
				base.Text = value.Replace(',','.');
			else
				base.Text = value;

			// Raised on every assignment, in addition to the notification OnTextChanged sends when
			// the base text actually changes.
			this.OnValueChanged(EventArgs.Empty);
			
		}
	}

	public bool AllowsDecimal()
	{
		return this.isNumericUpDownMode;
	}

	public void EnableDecimalEntry(bool value)
	{
		this.isNumericUpDownMode = value;
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged (e);

		this.OnValueChanged(EventArgs.Empty);
	}

	private void OnValueChanged(EventArgs e)
	{
		if (ValueChanged != null)
			ValueChanged(this, e);
	}
}
