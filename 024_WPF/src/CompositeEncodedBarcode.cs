/*
 * A Code 39 encoder whose SetText applies a check digit and accepts the result only if it matches
 * one of four patterns, otherwise throwing BarcodeException(11000). WriteSymbol rebuilds the
 * encoded text from codeText, not from the base text, so repeated writes never stack the prefix or
 * check character; enabled picks a normalized or raw caption.
 */
using System.Text;
using System.Windows;
using Neodynamic.WPF;

internal sealed class CompositeEncodedBarcode : Code39Encoder
{
private bool enabled = true;
private string codeText = string.Empty;

public CompositeEncodedBarcode()
{
}

public bool GetEnabled()
{
return enabled;
}

public void SetEnabled(bool value)
{
enabled = value;
}

public override string GetText()
{
return base.GetText();
}

public override void SetText(string value)
{
codeText = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809528211));
if (BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809528204)) || (BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809528084)) || BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809528183)) || BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809506011))))
{
base.SetText(codeText);
}
else
{
throw new BarcodeException(11000);
}
}

protected override void WriteSymbol()
{
SetInverted(false);
SetExtendedMode(false);
// The check character is computed over the prefix plus codeText, so it covers the prefix as well.
System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetCachedString(-809528211));
builder.Append(codeText);
builder.Append(Code39Helper.ComputeCheckChar(builder.ToString()));
base.SetText(builder.ToString());
base.WriteSymbol();
if (GetRightAligned())
{
if (enabled)
{
SetCaption(Code39Helper.NormalizeInput(base.GetText()));
}
else
{
SetCaption(base.GetText());
}
}
}
}
