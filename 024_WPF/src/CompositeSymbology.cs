/*
 * Accepts text that matches one of three patterns after a check digit is applied, and at build
 * time rewrites it into a '+'-led string that the Code 128 base encodes. When the text holds a
 * marker, an optional leading section up to a separator is copied as is, and the rest is split on
 * '#' into three fields, each emitted with its own prefix and encoding rules; otherwise the text
 * is copied whole. A check character over the built string is appended, and enabled picks a
 * normalized or raw caption.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Neodynamic.WPF;

internal sealed class CompositeSymbology : Code128Encoder
{
private bool enabled = true;
private string codeText = string.Empty;

public CompositeSymbology()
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
codeText = Code39Helper.ApplyCheckDigit(value, StringTable.GetCachedString(-809519162));
if (BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809527396)) || (BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809527726)) || BarcodeSymbology.MatchesPattern(codeText, StringTable.GetCachedString(-809527636))))
{
base.SetText(codeText);
}
else
{
throw new BarcodeException(11000);
}
}

protected override void BuildSymbol()
{
SetInverted(true);
System.Text.StringBuilder builder = new System.Text.StringBuilder();
builder.Append('+');
if (codeText.Contains(StringTable.GetCachedString(-809527824)))
{
int separatorIndex = codeText.IndexOf(StringTable.GetCachedString(-809519147));
string[] parts;
string secondPart, payload;
// A separator that is missing or in the last position leaves the whole text as payload; otherwise
// everything through the separator is copied ahead of the fields.
if (separatorIndex == -1 || separatorIndex == codeText.Length - 1)
{
payload = codeText;
}
else
{
payload = codeText.Substring(separatorIndex + 1);
builder.Append(codeText, 0, separatorIndex + 1);
}

// The payload needs at least two '#' characters, because parts[1] and parts[2] are read
// unconditionally.
parts = payload.Split(new char[]{'#'});
string firstPart = parts[0];
if (firstPart != StringTable.GetCachedString(-809520134))
{
builder.Append(StringTable.GetCachedString(-809527816));
// A two-character first field gets length digit 8 and any other length gets 9; e.g. "12" emits the
// marker, then "812".
builder.Append(firstPart.Length == 2 ? 8 : 9);
builder.Append(firstPart);
}

secondPart = parts[1];
if (secondPart != StringTable.GetCachedString(-809520134))
{
if (firstPart == StringTable.GetCachedString(-809520134) && !parts[2].StartsWith(StringTable.GetCachedString(-809518142)))
{
builder.Append(StringTable.GetCachedString(-809527816));
}

builder.Append(secondPart);
}

string thirdPart = parts[2];
string suffix = string.Empty;
// A '/' at index 0 is not split off; e.g. "AB/C" leaves "AB" as the field and "/C" as the suffix
// appended after it.
if (thirdPart.IndexOf('/') > 0)
{
suffix = thirdPart.Substring(thirdPart.IndexOf('/'));
thirdPart = thirdPart.Substring(0, thirdPart.IndexOf('/'));
}

if (thirdPart.StartsWith(StringTable.GetCachedString(-809518142)))
{
if (thirdPart.Length == 2)
{
builder.Append(thirdPart[1]);
}
}
else
{
if (firstPart == StringTable.GetCachedString(-809520134) && secondPart == StringTable.GetCachedString(-809520134))
{
builder.Append('$');
if (thirdPart.StartsWith(StringTable.GetCachedString(-809527865)))
{
builder.Append('+');
}
}
else if (thirdPart.StartsWith(StringTable.GetCachedString(-809527865)))
{
builder.Insert(builder.ToString().LastIndexOf(StringTable.GetCachedString(-809519349)) + 1, StringTable.GetCachedString(-809519162));
}

if (thirdPart.StartsWith(StringTable.GetCachedString(-809527865)))
{
CodeSetWriter.AppendEncoded(builder, thirdPart, 2);
}
else
{
builder.Append(thirdPart);
}
}

builder.Append(suffix);
}
else
{
builder.Append(codeText);
}

builder.Append(Code39Helper.ComputeCheckChar(builder.ToString()));
base.SetText(builder.ToString());
base.BuildSymbol();
if (GetRightAligned())
{
base.SetText(StringTable.GetCachedString(-809519664) + base.GetText() + StringTable.GetCachedString(-809519664));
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
