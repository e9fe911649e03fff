/*
 * Validates barcode text and, when GetRightAligned() is true, builds a caption from every
 * character but the first, grouped with spaces and ended by a computed check character. SetText
 * stores accepted text in rawText, which BuildSymbol reads, so SetText must succeed first.
 */
using System;
using System.Text;
using Neodynamic.WPF;

internal sealed class CheckedSymbolBarcode : Code128Encoder
{
private string rawText = string.Empty;

public CheckedSymbolBarcode()
{
SetInverted(true);
SetCodeSet(Code128.Auto);
}

public override string GetText()
{
return base.GetText();
}

public override void SetText(string value)
{
if (value == null)
{
throw new BarcodeException(11000);
}

if (value.Length < 28)
{
throw new BarcodeException(11000);
}

if (value[0] < 32 || value[0] > 127)
{
throw new BarcodeException(11000);
}

if (BarcodeSymbology.MatchesPattern(value.Substring(1), StringTable.GetCachedString(-809529827)))
{
rawText = value;
base.SetText(value);
}
else
{
throw new BarcodeException(11000);
}
}

protected override void BuildSymbol()
{
base.BuildSymbol();
if (GetRightAligned())
{
int i, checksum;
// Per character p is increased by its alphabet index, less 36 if above 36, then doubled, less 37
// if at least 37; e.g. p 36 with index 5 gives 5, then 10. With indexes in 0 to 35, p stays 1 to
// 36, so 37 - p is 1 to 36 and 36 maps to 0.
int modulus = 36;
checksum = modulus;
System.Text.StringBuilder caption;
string alphabet = StringTable.GetCachedString(-809529610);
caption = new System.Text.StringBuilder();
for (i = 1; i < rawText.Length; i++)
{
caption.Append(rawText[i]);
checksum += alphabet.IndexOf(rawText[i]);
if (checksum > modulus)
{
checksum -= modulus;
}

checksum *= 2;
if (checksum >= modulus + 1)
{
checksum -= modulus + 1;
}

switch (i)
{
case 4:
case 7:
case 11:
case 15:
case 19:
case 21:
case 24:
case 27:
caption.Append(' ');
break;
default:
break;
}
}

checksum = modulus + 1 - checksum;
if (checksum == modulus)
{
checksum = 0;
}

caption.Append(alphabet[checksum]);
SetCaption(caption.ToString());
}
}
}
