/*
 * Validates barcode text, builds an encoded string with a check character, and hands it to an
 * inherited renderer; it also defines a rectangle value type and a width lookup table. Most symbol
 * classes share one flow. SetContent checks the input and stores it in a private data field. The
 * build or render override then rebuilds the encoded string from that field, pushes it with
 * base.SetContent, calls the base build step and, when guards are shown, sets the label. The build
 * overrides therefore depend on SetContent having run first. CombinatorialBarcode instead
 * enumerates width patterns recursively until an enumeration counter equals the numeric content.
 */
using System;
using System.Text;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;
internal sealed class ExtendedCodeBarcode : Code39Barcode
{
    /// <summary>
    /// Affects only the label: when true, markers are stripped from the encoded content before it
    /// becomes the label text.
    /// </summary>
    private bool applyChecksum = true;
    /// <summary>
    /// Holds the input with its check character appended; BuildBars reads this field, not the base
    /// content, which BuildBars later overwrites.
    /// </summary>
    private string data = string.Empty;
    public ExtendedCodeBarcode() { }
    public bool GetApplyChecksum()
    {
        return applyChecksum;
    }
    public void SetApplyChecksum(bool value)
    {
        applyChecksum = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContent()
    {
        return base.GetContent();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetContent(string s)
    {
        // data is assigned before the pattern test, so a rejected value still replaces the stored
        // data even though the exception leaves the base content unchanged.
        data = CheckCharCalculator.AppendCheckChar(s, ResourceStrings.GetString(-1988560764));
        if (BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569356)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569430)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569660)))
        {
            base.SetContent(data);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }
    protected override void BuildBars()
    {
        // Resets inherited rendering flags before every build, so settings left by an earlier
        // build or by the caller do not affect the encoding.
        SetInverted(false);
        SetUseTable(false);
        StringBuilder sb = new StringBuilder();
        // Every encoded string starts with '+', and the check character at the end is computed
        // over this leading '+' as well.
        sb.Append('+');
        // Only data containing this marker is split into fields; any other data is copied
        // unchanged after the '+'.
        if (data.Contains(ResourceStrings.GetString(-1988569848)))
        {
            // If the separator is missing or is the last character, the whole data is parsed as
            // fields. Otherwise the prefix up to and including the separator is copied as it is
            // and only the rest is parsed. For example, a separator at index 4 copies characters 0
            // to 4 and parses Substring(5).
            int iPosSeparator = data.IndexOf(ResourceStrings.GetString(-1988560747));
            string strData;
            if (iPosSeparator == -1 || iPosSeparator == data.Length - 1)
            {
                strData = data;
            }
            else
            {
                strData = data.Substring(iPosSeparator + 1);
                sb.Append(data, 0, iPosSeparator + 1);
            }
            // At least three '#' fields are required: lot, serial and expiry. With fewer, a[1] or
            // a[2] throws IndexOutOfRangeException.
            string[] a = strData.Split('#');
            string lot = a[0];
            if (lot != ResourceStrings.GetString(-1988559624))
            {
                sb.Append(ResourceStrings.GetString(-1988569840));
                // Writes a length digit before the lot: 8 for a two-character lot and 9 otherwise.
                // For example, lot "AB" emits 8 followed by "AB".
                sb.Append((lot.Length == 2 ? 8 : 9));
                sb.Append(lot);
            }
            string serial = a[1];
            if (serial != ResourceStrings.GetString(-1988559624))
            {
                // The marker is written before the serial only when no lot block was written
                // above, and only when the expiry field does not start with the prefix that is
                // tested again below.
                if (lot == ResourceStrings.GetString(-1988559624) && !a[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                    sb.Append(ResourceStrings.GetString(-1988569840));
                sb.Append(serial);
            }
            string expDate = a[2];
            string linkage = string.Empty;
            // The test uses > 0, so a '/' at index 0 does not split. For "1234/X", expDate becomes
            // "1234" and linkage becomes "/X", slash included; linkage is appended last.
            if (expDate.IndexOf('/') > 0)
            {
                linkage = expDate.Substring(expDate.IndexOf('/'));
                expDate = expDate.Substring(0, expDate.IndexOf('/'));
            }
            if (expDate.StartsWith(ResourceStrings.GetString(-1988565981)))
            {
                // When expiry has this prefix, only its second character is emitted, and only if
                // the field is exactly two characters long; any other length emits nothing.
                if (expDate.Length == 2)
                    sb.Append(expDate[1]);
            }
            else
            {
                // When both lot and serial match the absent value, '$' is written, followed by '+'
                // if the expiry has the second prefix.
                if (lot == ResourceStrings.GetString(-1988559624) && serial == ResourceStrings.GetString(-1988559624))
                {
                    sb.Append('$');
                    if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                        sb.Append('+');
                }
                else if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    // The string is inserted just after the last occurrence of the search string.
                    // If that string is absent, LastIndexOf returns -1 and the insert lands at
                    // index 0, ahead of the leading '+'.
                    sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1, ResourceStrings.GetString(-1988560764));
                }
                if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                {
                    TextHelper.AppendSegment(sb, expDate, 2);
                }
                else
                {
                    sb.Append(expDate);
                }
            }
            sb.Append(linkage);
        }
        else
        {
            sb.Append(data);
        }
        // The check character covers everything built so far, including the '+' and any copied
        // prefix.
        sb.Append(CheckCharCalculator.ComputeCheckChar(sb.ToString()));
        // From this point base content holds the encoded form. GetContent only forwards to the
        // base, so callers see the encoded string rather than the original input.
        base.SetContent(sb.ToString());
        base.BuildBars();
        if (GetShowGuards())
        {
            if (applyChecksum)
            {
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            }
            else
            {
                SetLabel(base.GetContent());
            }
        }
    }
}
/// <summary>
/// DrawBars emits a start pattern, then the CharPatterns entry for each content character, then the
/// check character's entry when inverted, then a stop pattern. Every pattern character is followed
/// by the same fixed separator element. When guards are shown, the label is the content, with the
/// check character added only when inverted and ShowChecksum are both on.
/// </summary>
internal sealed class CharacterSetBarcode : LuhnChecksumEncoder
{
    protected override void DrawBars()
    {
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        int i;
        for (i = 0; i <= GetContent().Length - 1; i++)
        {
            string strCode = (string)CharPatterns[GetContent()[i]];
            int j;
            for (j = 0; j <= strCode.Length - 1; j++)
            {
                AddPattern(strCode[j].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
            }
        }
        if (GetInverted())
        {
            try
            {
                // char.Parse needs a one-character string, so a check value that prints as more
                // than one character throws FormatException.
                char chkCode = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string checkSymbols = (string)CharPatterns[chkCode];
                int k;
                for (k = 0; k <= checkSymbols.Length - 1; k++)
                {
                    AddPattern(checkSymbols[k].ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                    AddPattern(ResourceStrings.GetString(-1988564177), ResourceStrings.GetString(-1988571286));
                }
                // The check character is kept in the tag because the label step reads it back
                // through GetTag.
                SetTag(chkCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (GetShowGuards())
        {
            // GetTag is set only in the inverted branch, so the check character is appended to the
            // label only under that same condition.
            if (GetInverted() && GetShowChecksum())
            {
                SetLabel(GetContent() + GetTag().ToString());
            }
            else
            {
                SetLabel(GetContent());
            }
        }
    }
}
/// <summary>
/// Encodes a number as one pattern of bar and space widths. It enumerates every valid width
/// combination in a fixed order and keeps the combination whose zero-based index equals the number.
/// The result is a single AddPattern call whose color string alternates bar and space.
/// </summary>
internal sealed class CombinatorialBarcode : BarcodeBase
{
    /// <summary>
    /// Zero-based index of the next complete pattern to be produced. It is incremented after each
    /// match test, so target 0 selects the very first combination.
    /// </summary>
    private long count;
    /// <summary>
    /// The content parsed as a number; the enumeration stops writing output only for the
    /// combination at this index.
    /// </summary>
    private long target;
    /// <summary>
    /// Width slots indexed by position 0 to 10. Positions 0 to 2 are preset, and the enumeration
    /// fills positions 3 to ElementCount+2.
    /// </summary>
    private int[] barWidths = new int[11];
    private int[] spaceWidths = new int[11];
    private StringBuilder patternBuilder = new StringBuilder();
    /// <summary>
    /// Public and mutable. It sets both the enumeration depth and the upper bound checked in
    /// EncodeValue. A value outside 3 to 8 skips that bound check entirely.
    /// </summary>
    public int ElementCount = 5;
    public CombinatorialBarcode() { }
    private static string allowedPattern = ResourceStrings.GetString(-1988564112);
    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        if (!BarcodeBase.IsMatchPattern(GetContent(), allowedPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        // Length is tested first, so the || short-circuit keeps int.Parse from seeing more than
        // seven characters. Non-digit content that passed the pattern would make int.Parse throw
        // FormatException.
        if (GetContent().Length > 7 || int.Parse(GetContent()) > 7742862)
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        EncodeValue();
    }
    protected void EncodeValue()
    {
        string value = GetContent();
        target = long.Parse(value);
        // Each case sets a per-ElementCount maximum target. The bound for 8 repeats the limit
        // already checked in ResetShapes.
        switch (ElementCount)
        {
            case 3:
                if (target > 26)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
            case 4:
                if (target > 292)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
            case 5:
                if (target > 3493)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
            case 6:
                if (target > 44072)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
            case 7:
                if (target > 576688)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
            case 8:
                if (target > 7742862)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                break;
        }
        int i;
        for (i = 0; i <= 10; i++)
        {
            spaceWidths[i] = 0;
            barWidths[i] = 0;
        }
        // Presets the three leading elements to width 1. The recursion then starts at position 3,
        // and those preset widths feed the minimum-space rule in FillSpaces.
        spaceWidths[0] = barWidths[1] = spaceWidths[1] = barWidths[2] = spaceWidths[2] = 1;
        count = 0;
        patternBuilder.Length = 0;
        // Starts the recursion with equal bar and space budgets of ElementCount. Only the
        // combination at index target writes into patternBuilder, so s holds at most one pattern.
        FillBars(ElementCount, 3, ElementCount, ElementCount);
        string s = patternBuilder.ToString();
        patternBuilder.Length = 0;
        // Builds a color string as long as s, with even indexes as bars and odd indexes as spaces,
        // so the first character is always a bar. If the enumeration never reaches target, s is
        // empty and both strings passed to AddPattern are empty.
        for (i = 0; i <= s.Length - 1; i++)
        {
            patternBuilder.Append(i % 2 == 0 ? 'b' : 'w');
        }
        AddPattern(s, patternBuilder.ToString());
        if (GetShowGuards())
        {
            // Pads the label with zeros to ElementCount-1 digits; for example, ElementCount 5 and
            // content "42" give "0042". Longer content is left unpadded.
            SetLabel(GetContent().PadLeft(ElementCount - 1, '0'));
        }
    }
    /// <summary>
    /// Runs for every completed combination but writes output only at index target. It writes a
    /// fixed prefix, then for each position the bar width and then the space width, skipping zeros.
    /// Widths are written as decimal numbers.
    /// </summary>
    private void AppendPatternIfMatch()
    {
        if (count == target)
        {
            patternBuilder.Append(ResourceStrings.GetString(-1988564221));
            for (int g = 0; g <= 10; g++)
            {
                if (barWidths[g] > 0)
                    patternBuilder.Append(barWidths[g]);
                if (spaceWidths[g] > 0)
                    patternBuilder.Append(spaceWidths[g]);
            }
        }
    }
    /// <summary>
    /// w is the space budget and S the bar budget, because FillBars passes them swapped. The
    /// minimum space width W is 1 when the current bar, the previous space, the previous bar and
    /// the space before it sum to more than 4, and 2 otherwise. For example, preset widths of 1
    /// with bars[3]=1 sum to 4, so W is 2.
    /// </summary>
    private void FillSpaces(int c, int p, int w, int S)
    {
        int W = (barWidths[p] + spaceWidths[p - 1] + barWidths[p - 1] + spaceWidths[p - 2]) > 4 ? 1 : 2;
        // Before the last position, each space width from W to w is tried in ascending order,
        // which fixes the enumeration order that count indexes. A width H leaves the next budget
        // at w+1-H.
        if (p < c + 2)
        {
            for (int H = W; H <= w; H++)
            {
                spaceWidths[p] = H;
                FillBars(c, p + 1, S, w + 1 - H);
            }
        }
        else if (W <= w)
        {
            // At the last position the space must take the whole remaining budget. The combination
            // counts only if that budget is at least W; otherwise it is silently skipped.
            spaceWidths[p] = w;
            AppendPatternIfMatch();
            count += 1;
        }
    }
    /// <summary>
    /// Before the last position, bar widths run from 1 up to the budget w. At the last position the
    /// bar must take the whole budget, so the loop runs exactly once.
    /// </summary>
    private void FillBars(int c, int p, int w, int S)
    {
        int H = p < c + 2 ? 1 : w;
        while (H <= w)
        {
            barWidths[p] = H;
            // Swaps the budgets when calling FillSpaces: the space budget S goes in as w, and the
            // reduced bar budget w+1-H goes in as S. For example, w=5 with H=2 leaves a bar budget
            // of 4.
            FillSpaces(c, p, S, w + 1 - H);
            H += 1;
        }
    }
}
/// <summary>
/// Wraps a 2D symbol. SetContent appends a check character and stores the value only if it matches
/// one of four patterns. BuildElements prepends a fixed prefix, adds a check character over that
/// prefix plus the data, and optionally wraps the result in separator strings with escapes enabled
/// before building. Label handling then rewrites the base content.
/// </summary>
internal sealed class PostalAddonBarcode : DataMatrixBarcode
{
    private bool appendSeparator;
    private bool includeLabel = true;
    private string data = string.Empty;
    public PostalAddonBarcode() { }
    public bool GetIncludeLabel()
    {
        return includeLabel;
    }
    public void SetIncludeLabel(bool value)
    {
        includeLabel = value;
    }
    public bool GetAppendSeparator()
    {
        return appendSeparator;
    }
    public void SetAppendSeparator(bool value)
    {
        appendSeparator = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContent()
    {
        return base.GetContent();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetContent(string s)
    {
        // Unlike ExtendedCodeBarcode, data is assigned only after validation succeeds, so a
        // rejected value leaves the stored data unchanged.
        string checkedData = CheckCharCalculator.AppendCheckChar(s, ResourceStrings.GetString(-1988569857));
        if (BarcodeBase.IsMatchPattern(checkedData, ResourceStrings.GetString(-1988569980)) || BarcodeBase.IsMatchPattern(checkedData, ResourceStrings.GetString(-1988569988)) || BarcodeBase.IsMatchPattern(checkedData, ResourceStrings.GetString(-1988570149)) || BarcodeBase.IsMatchPattern(checkedData, ResourceStrings.GetString(-1988570185)))
        {
            data = checkedData;
            base.SetContent(data);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }
    protected override void BuildElements()
    {
        StringBuilder sb = new StringBuilder(ResourceStrings.GetString(-1988569857));
        sb.Append(data);
        // The check character is computed over the prefix plus the data, not over the data alone.
        sb.Append(CheckCharCalculator.ComputeCheckChar(sb.ToString()));
        base.SetContent(sb.ToString());
        if (GetAppendSeparator())
        {
            string leftSep = ResourceStrings.GetString(-1988569916);
            string rightSep = ResourceStrings.GetString(-1988569892);
            // Wraps the already check-summed content. Escapes are enabled after the wrap so the
            // base builder handles the separator strings as escapes.
            base.SetContent(ResourceStrings.GetString(-1988569880) + leftSep + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904) + base.GetContent() + leftSep + rightSep);
            SetEscapesEnabled(true);
        }
        base.BuildElements();
        if (GetShowGuards())
        {
            // Runs after base.BuildElements, so the symbol is built without these markers.
            // GetContent afterwards returns the marked string, and the label is derived from it.
            base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
            if (includeLabel)
            {
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            }
            else
            {
                SetLabel(base.GetContent());
            }
        }
    }
}
/// <summary>
/// Chooses between two encodings with the Gs1 mode flag, which must be set before SetContent
/// because it decides both validation and what data holds. In Gs1 mode the raw input is stored and
/// split into bracketed segments, with no check character. Otherwise the logic matches
/// ExtendedCodeBarcode: a check character is appended, the '#'-field parsing runs, and the result
/// is check-summed.
/// </summary>
internal sealed class Gs1ApplicationBarcode : AztecCodeGenerator
{
    private bool gs1Mode;
    private bool wrapOutput = true;
    private string data = string.Empty;
    public Gs1ApplicationBarcode() { }
    public bool GetWrapOutput()
    {
        return wrapOutput;
    }
    public void SetWrapOutput(bool value)
    {
        wrapOutput = value;
    }
    public bool GetGs1Mode()
    {
        return gs1Mode;
    }
    public void SetGs1Mode(bool value)
    {
        gs1Mode = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContent()
    {
        return base.GetContent();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetContent(string s)
    {
        if (GetGs1Mode())
        {
            // Gs1 input is validated as it is and stored without any check character.
            if (BarcodeBase.IsMatchPattern(s, ResourceStrings.GetString(-1988569818)))
            {
                data = s;
                base.SetContent(s);
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
        else
        {
            // data is assigned before the pattern test, so a rejected value still replaces the
            // stored data used by RenderModules.
            data = CheckCharCalculator.AppendCheckChar(s, ResourceStrings.GetString(-1988560764));
            if (BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569356)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569430)) || BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569660)))
            {
                base.SetContent(data);
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
    }
    protected override void RenderModules()
    {
        StringBuilder sb = new StringBuilder();
        if (GetGs1Mode())
        {
            string leftSep = ResourceStrings.GetString(-1988569916);
            string rightSep = ResourceStrings.GetString(-1988569892);
            SetUseEscapes(true);
            sb.Append(ResourceStrings.GetString(-1988569880) + leftSep + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904));
            // For "(01)123(10)AB", Split gives "", "01)123" and "10)AB". The empty first piece is
            // skipped. Each other piece has a fixed substring removed, and the separator follows
            // every piece except the last one.
            string[] a = data.Split('(');
            int i;
            for (i = 0; i <= a.Length - 1; i++)
            {
                if (a[i].Length > 0)
                {
                    sb.Append(a[i].Replace(ResourceStrings.GetString(-1988572755), string.Empty));
                    if (i < a.Length - 1)
                        sb.Append(ResourceStrings.GetString(-1988569904));
                }
            }
            sb.Append(leftSep + rightSep);
        }
        else
        {
            sb.Append('+');
            if (data.Contains(ResourceStrings.GetString(-1988569848)))
            {
                // Same field parsing as ExtendedCodeBarcode.BuildBars: the prefix is copied, then
                // lot, serial and expiry fields, with the same three-field requirement.
                int iPosSeparator = data.IndexOf(ResourceStrings.GetString(-1988560747));
                string strData;
                if (iPosSeparator == -1 || iPosSeparator == data.Length - 1)
                {
                    strData = data;
                }
                else
                {
                    strData = data.Substring(iPosSeparator + 1);
                    sb.Append(data, 0, iPosSeparator + 1);
                }
                string[] a = strData.Split('#');
                string lot = a[0];
                if (lot != ResourceStrings.GetString(-1988559624))
                {
                    sb.Append(ResourceStrings.GetString(-1988569840));
                    sb.Append((lot.Length == 2 ? 8 : 9));
                    sb.Append(lot);
                }
                string serial = a[1];
                if (serial != ResourceStrings.GetString(-1988559624))
                {
                    if (lot == ResourceStrings.GetString(-1988559624) && !a[2].StartsWith(ResourceStrings.GetString(-1988565981)))
                        sb.Append(ResourceStrings.GetString(-1988569840));
                    sb.Append(serial);
                }
                string expDate = a[2];
                string linkage = string.Empty;
                if (expDate.IndexOf('/') > 0)
                {
                    linkage = expDate.Substring(expDate.IndexOf('/'));
                    expDate = expDate.Substring(0, expDate.IndexOf('/'));
                }
                if (expDate.StartsWith(ResourceStrings.GetString(-1988565981)))
                {
                    if (expDate.Length == 2)
                        sb.Append(expDate[1]);
                }
                else
                {
                    if (lot == ResourceStrings.GetString(-1988559624) && serial == ResourceStrings.GetString(-1988559624))
                    {
                        sb.Append('$');
                        if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                            sb.Append('+');
                    }
                    else if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                    {
                        sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1, ResourceStrings.GetString(-1988560764));
                    }
                    if (expDate.StartsWith(ResourceStrings.GetString(-1988569831)))
                    {
                        TextHelper.AppendSegment(sb, expDate, 2);
                    }
                    else
                    {
                        sb.Append(expDate);
                    }
                }
                sb.Append(linkage);
            }
            else
            {
                sb.Append(data);
            }
            // Only the non-Gs1 branch receives a check character, computed over the whole string
            // including the leading '+'.
            sb.Append(CheckCharCalculator.ComputeCheckChar(sb.ToString()));
        }
        base.SetContent(sb.ToString());
        base.RenderModules();
        if (GetShowGuards())
        {
            // After rendering, non-Gs1 content is wrapped in markers, while Gs1 mode restores the
            // raw input. Either way, the label is taken from this content.
            if (!GetGs1Mode())
            {
                base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
            }
            else
            {
                base.SetContent(data);
            }
            if (wrapOutput)
            {
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            }
            else
            {
                SetLabel(base.GetContent());
            }
        }
    }
}
/// <summary>
/// Stores a bar's position, size and kind, and formats them as space-separated numbers using
/// invariant culture. Height is written only for the CMYK kind. For example, left 1.5, top 2 and
/// width 0.5 on another kind give "1.5 2 0.5 " followed by a fixed suffix. The text holder's
/// display text is this same string.
/// </summary>
internal sealed class BarRectangle : TextHolder
{
    private double left;
    private double top;
    private double width;
    private double height;
    private BarKind barKind;
    public double GetLeft()
    {
        return left;
    }
    public void SetLeft(double value)
    {
        left = value;
    }
    public double GetTop()
    {
        return top;
    }
    public void SetTop(double value)
    {
        top = value;
    }
    public double GetWidth()
    {
        return width;
    }
    public void SetWidth(double value)
    {
        width = value;
    }
    public double GetHeight()
    {
        return height;
    }
    public void SetHeight(double value)
    {
        height = value;
    }
    internal BarKind GetBarKind()
    {
        return barKind;
    }
    internal void SetBarKind(BarKind v)
    {
        barKind = v;
    }
    protected internal string FormatCoordinates()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(left.ToString(CultureInfo.InvariantCulture));
        sb.Append(' ');
        sb.Append(top.ToString(CultureInfo.InvariantCulture));
        sb.Append(' ');
        sb.Append(width.ToString(CultureInfo.InvariantCulture));
        if (GetBarKind() == BarKind.CMYK)
        {
            sb.Append(' ');
            sb.Append(height.ToString(CultureInfo.InvariantCulture));
            sb.Append(' ');
            sb.Append(ResourceStrings.GetString(-1988606709));
        }
        else
        {
            sb.Append(' ');
            sb.Append(ResourceStrings.GetString(-1988606690));
        }
        return sb.ToString();
    }
    protected internal override string GetDisplayText()
    {
        return FormatCoordinates();
    }
    /// <summary>
    /// Compares the kind and all four doubles exactly, so values such as 0.1+0.2 and 0.3 count as
    /// different. Both operands must be non-null because each is dereferenced.
    /// </summary>
    public static bool operator ==(BarRectangle a, BarRectangle b)
    {
        if (a.GetBarKind() == b.GetBarKind() && a.GetLeft() == b.GetLeft() && a.GetTop() == b.GetTop() && a.GetWidth() == b.GetWidth())
            return a.GetHeight() == b.GetHeight();
        return false;
    }
    public static bool operator !=(BarRectangle a, BarRectangle b)
    {
        return !(a == b);
    }
}
/// <summary>
/// The constructor clears the inverted flag once. ResetShapes validates the content, lets the base
/// reset, appends the computed check character and a fixed suffix to the base content, and then
/// builds the bars from that extended string.
/// </summary>
internal sealed class CheckSumBarcode : Code39Barcode
{
    private string allowedPattern = ResourceStrings.GetString(-1988574710);
    public CheckSumBarcode()
    {
        SetInverted(false);
    }
    internal override void ResetShapes()
    {
        char newCd;
        // A null or empty value is rejected before the pattern test, which keeps
        // GetContent().Length and the pattern match from seeing missing content.
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }
        if (!BarcodeBase.IsMatchPattern(GetContent(), allowedPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        base.ResetShapes();
        string d = base.GetContent();
        char T = ComputeCheckCharacter();
        newCd = T;
        // The suffix is appended after the check character, so it is not covered by the check
        // computation.
        string newStr = d + newCd + ResourceStrings.GetString(-1988574689);
        base.SetContent(newStr);
        BuildBars();
    }
}
/// <summary>
/// Width lookup table. The constructor stores a flag, a variant number and a weights array.
/// GetSymbolWidth takes one of two paths depending on the flag.
/// </summary>
internal sealed class CodeTable
{
    internal static readonly CodeTable TableA;
    internal static readonly CodeTable TableB;
    internal static readonly CodeTable TableC;
    internal static readonly CodeTable TableD;
    internal static readonly CodeTable TableE;
    internal static readonly CodeTable TableF;
    private uint variant;
    private int[] weights;
    internal bool isLeftSide;
    private static int[] widthsVariant1;
    private static int[] widthsVariant2;
    private static int[] widthsVariant3;
    private static int[] widthsVariant4;
    internal static readonly CodeTable TableG;
    internal static readonly CodeTable TableH;
    internal static readonly CodeTable TableI;
    internal static readonly CodeTable TableJ;
    internal static readonly CodeTable TableK;
    internal static readonly CodeTable TableL;
    private CodeTable(bool bIsLayered, uint nType, params int[] arrLayerSize)
    {
        variant = nType;
        weights = arrLayerSize;
        isLeftSide = bIsLayered;
    }
    internal uint GetVariant()
    {
        return variant;
    }
    internal int[] GetWeights()
    {
        return weights;
    }
    /// <summary>
    /// When the flag is false, the index is (nLayer+7)/17 into weights: nLayer 9 gives index 0 and
    /// nLayer 10 gives index 1. When the flag is true, variants 1 to 4 read a static array with a
    /// one-based nLayer, so nLayer 0 gives index -1 and throws. Any other variant returns 0.
    /// </summary>
    internal int GetSymbolWidth(int nLayer)
    {
        if (!isLeftSide)
            return GetWeights()[(nLayer + 7) / 17];
        if (GetVariant() == 1)
            return widthsVariant1[nLayer - 1];
        if (GetVariant() == 2)
            return widthsVariant2[nLayer - 1];
        if (GetVariant() == 3)
            return widthsVariant3[nLayer - 1];
        if (GetVariant() == 4)
            return widthsVariant4[nLayer - 1];
        return 0;
    }
}
