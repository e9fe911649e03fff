/*
 * Draws a two-row stacked linear symbol, with an optional 2D composite above it, and checks
 * nine-digit data that takes a mod-7 check character. BuildSymbol pads and encodes the text and
 * splits the element widths into a top row and a bottom row. It derives a one-module separator row
 * from both rows. When a composite is requested, it builds a PDF417 symbol, or a MicroPDF417 one
 * as a fallback, merges that symbol's cache and stacks it above. The guard string recorded while
 * drawing the top row later places a separator under the composite.
 */
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PostalBarcodeEncoder : Rss14Barcode
{
[System.Runtime.CompilerServices.SpecialName]
protected override short GetSymbolRows()
{
// Also used below as the PDF417 security level and the MicroPDF417 encoding mode.
return 2;
}

protected override void BuildSymbol()
{
HasComposite = CompositeMode > 0;
BarcodeEncoder composite;

int column;
bool isBar;
StringBuilder guardModules;
int length;
StringBuilder separator;
int index, position, guardIndex;
ElementLayout linearLayout;
string leftPart;
int edge;
double topHeight;
int compositeIndex, linearIndex;
double separatorX;
string data;
if (HasComposite)
{
// Pads to 13 digits and adds a leading "1" for composites, so "12345" becomes "10000000012345".
// PadLeft never truncates.
data = "1" + GetText().PadLeft(13, '0');
}
else
{
data = GetText().PadLeft(13, '0');
}
int rightIndex;
double compositeHeight;
string encoded, rightPart, leftExpanded, separatorPattern;
BoundingBox box;
double separatorHeight;
int start;
string gtin;
long number = long.Parse(data);
encoded = EncodeDigits(number);
length = encoded.Length / 2;
// Each half gets two extra one-module elements, one at the end of the top row and one at the start
// of the bottom row.
leftPart = encoded.Substring(0, length) + "11";
rightPart = "11" + encoded.Substring(length);
leftExpanded = ExpandPattern(leftPart, false);
string rightExpanded = ExpandPattern(rightPart, true);
separator = new StringBuilder();
length = leftExpanded.Length;
separator.Append('0');

// Where the top and bottom modules match, the separator module takes the inverse, so two bars give
// a space. Where they differ, it flips the previous separator module, so a run of mismatches
// alternates.
for (index = 1; index < length; index++)
{
if (leftExpanded[index] == rightExpanded[index])
{
separator.Append(leftExpanded[index] == '1' ? '0' : '1');
}
else
{
separator.Append(separator[index - 1] == '1' ? '0' : '1');
}
}

for (edge = 0; edge < 4; edge++)
{
separator[edge] = '0';
separator[length - (edge + 1)] = '0';
}

separatorPattern = separator.ToString();

topHeight = 5f * GetModuleWidth();
double bottomHeight = 7f * GetModuleWidth();
separatorHeight = GetModuleWidth();

guardModules = new StringBuilder();
isBar = true;
SetCursorX(GetModuleWidth());

// Starts at index 1, so the first width is not drawn. Each width is also stored as that many '1'
// or '0' characters, so a bar 3 modules wide adds "111".
for (guardIndex = 1; guardIndex < leftPart.Length; guardIndex++)
{
AddModuleStyled(isBar, GetModuleWidth() * (leftPart[guardIndex] - '0'), topHeight, 0.0f);
guardModules.Append(isBar ? "1".PadRight(leftPart[guardIndex] - '0', '1') : "0".PadRight(leftPart[guardIndex] - '0', '0'));
isBar = !isBar;
}

SetCursorX(0.0f);

for (position = 0; position < length; position++)
{
// With no trailing gap, each module goes through AddModuleStyled. Otherwise bars are added
// directly: they are raised by the gap and widened by it before a space, and the cursor is moved
// by hand.
if (GetTrailingGap() == 0.0f)
{
AddModuleStyled(separatorPattern[position] == '1', GetModuleWidth(), separatorHeight, topHeight);
}
else
{
if (separatorPattern[position] == '1')
{
if ((position < length - 1) && separatorPattern[position + 1] == '1')
{
bars.GetElements().Add(new BoundingBox(GetCursorX(), topHeight - GetTrailingGap(), GetModuleWidth(), GetModuleWidth() + GetTrailingGap()));
}
else
{
bars.GetElements().Add(new BoundingBox(GetCursorX(), topHeight - GetTrailingGap(), GetModuleWidth() + GetTrailingGap(), GetModuleWidth() + GetTrailingGap()));
}
}

SetCursorX(GetCursorX() + GetModuleWidth());
}
}

SetCursorX(0.0f);
isBar = true;

for (rightIndex = 0; rightIndex < rightPart.Length; rightIndex++)
{
AddModuleStyled(isBar, GetModuleWidth() * (rightPart[rightIndex] - '0'), bottomHeight, separatorHeight + topHeight);
isBar = !isBar;
}

if (GetShowCheck())
{
start = 0;
// A 14-character value drops its first character, so only 13 digits go into the GS1 check digit.
if (data.Length == 14)
{
start = 1;
}
gtin = data.Substring(start, 13);
SetResult("(01)" + gtin + BarcodeEncoder.CalcGs1Checksum(gtin).ToString());
}

double offsetX;
Point2D compositeBounds;

if (CompositeMode > 0)
{
composite = null;

if (CompositeMode == 1)
{
try
{
composite = new Pdf417Encoder();
((Pdf417Encoder)composite).SecurityLevel = GetSymbolRows();
composite.SetText(CompositeData);
composite.SetModuleWidth(GetModuleWidth());
composite.SetWideRatio(GetWideRatio());
composite.Initialize();
if (composite.GetCache().Count > 0)
{
foreach (var key in composite.GetCache().Keys)
{
GetCache().Add(key, composite.GetCache()[key]);
}
}
}
catch
{
// If building the PDF417 fails, the MicroPDF417 branch below runs.
CompositeMode = 2;
}
}

if (CompositeMode == 2)
{
composite = new BinaryMicroPdf417Encoder();
((BinaryMicroPdf417Encoder)composite).encodingMode = GetSymbolRows();
composite.SetText(CompositeData);
composite.SetModuleWidth(GetModuleWidth());
composite.SetWideRatio(GetWideRatio());
composite.Initialize();
if (composite.GetCache().Count > 0)
{
foreach (var key in composite.GetCache().Keys)
{
GetCache().Add(key, composite.GetCache()[key]);
}
}
}

if (composite.GetOrCreateBars().GetElements().Count > 0)
{
// The composite shifts right one module. The linear rows shift down by the composite height plus
// one module, which leaves a one-module row at y = compositeHeight.
linearLayout = new ElementLayout();
linearLayout.GetElements().AddRange(GetOrCreateBars().GetElements());
GetOrCreateBars().GetElements().Clear();
compositeBounds = composite.GetOrCreateBars().ComputeBounds();
linearLayout.ComputeBounds();
offsetX = GetModuleWidth();
compositeHeight = compositeBounds.GetY();
for (compositeIndex = 0; compositeIndex < composite.GetOrCreateBars().GetElements().Count; compositeIndex++)
{
box = composite.GetOrCreateBars().GetElements()[compositeIndex];
box.X = box.X + offsetX;
composite.GetOrCreateBars().GetElements()[compositeIndex] = box;
}

GetOrCreateBars().GetElements().AddRange(composite.GetOrCreateBars().GetElements());

for (linearIndex = 0; linearIndex < linearLayout.GetElements().Count; linearIndex++)
{
box = linearLayout.GetElements()[linearIndex];
box.Y = box.Y + (compositeHeight + GetModuleWidth());
linearLayout.GetElements()[linearIndex] = box;
}

GetOrCreateBars().GetElements().AddRange(linearLayout.GetElements());
separatorX = 5f * GetModuleWidth();

// Starting at x = 5 modules and skipping four guard modules at each end, every space up to column
// 17 and past column 32 gets a box. Between 18 and 32, boxes go on alternating spaces, and a space
// that follows a bar always gets one.
for (column = 4; column < guardModules.Length - 4; column++)
{
if (column <= 17 && guardModules[column] == '0')
{
GetOrCreateBars().GetElements().Add(new BoundingBox(separatorX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
}
else if (column > 17 && column <= 32)
{
if (guardModules[column] == '0' && guardModules[column - 1] == '1')
{
isBar = true;
}
if (guardModules[column] == '0')
{
if (isBar)
{
GetOrCreateBars().GetElements().Add(new BoundingBox(separatorX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
}
}

if (guardModules[column] == '0')
{
isBar = !isBar;
}
}
else if (column > 32 && guardModules[column] == '0')
{
GetOrCreateBars().GetElements().Add(new BoundingBox(separatorX, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
}

separatorX += GetModuleWidth();
}
}
}
}
}

internal sealed class NineDigitCodeRules : Code39Barcode
{
public override bool IsValidData(string text)
{
var value = text;
// In .NET, \d also matches non-ASCII Unicode digits.
return System.Text.RegularExpressions.Regex.IsMatch(value, "^\\d{9}$");
}

protected internal override char ComputeCheckChar()
{
// Uses the first character of the mod-7 checksum's string form.
return BarcodeEncoder.CalcMod7Checksum(GetText()).ToString()[0];
}
}
