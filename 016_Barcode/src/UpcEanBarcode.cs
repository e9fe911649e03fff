/*
 * Builds bar layouts for three symbol kinds and provides two small helpers. HibcLicQRCodeBarcode
 * checks input in SetText and stores it in encodedData. Its Validate later rebuilds the string, in
 * standalone mode appends a check character, and hands the result to the base class.
 * UpcEanBarcode's Validate splits an optional composite part off after '|', checks the 6, 11 or 12
 * digit main data, and DrawBars lays out guards and digits; when CompositeMode is set, DrawBars
 * stacks a composite symbol above the linear bars and shifts those bars into place. PatternBarcode
 * draws one bar per input character from caller-supplied widths and spacings.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

#region Composite barcode

/// <summary>
/// Composite barcode type manager with linked and stand-alone modes
/// </summary>
internal sealed class HibcLicQRCodeBarcode : InputProcessorBase
{
    /// <summary>
    /// Selects both the input check in SetText and the string layout Validate builds.
    /// </summary>
    private bool linkedMode;
    private bool showText = true;
    /// <summary>
    /// Value accepted by SetText; in standalone mode it already ends with the check character added
    /// there.
    /// </summary>
    private string encodedData = string.Empty;

    /// <summary>
    /// Constructor
    /// </summary>
    public HibcLicQRCodeBarcode()
    {
    }

    public bool GetShowText()
    {
        return showText;
    }

    public void SetShowText(bool value)
    {
        showText = value;
    }

    public bool GetLinkedMode()
    {
        return linkedMode;
    }

    public void SetLinkedMode(bool value)
    {
        linkedMode = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // Linked mode stores the value unchanged once it matches its pattern. Standalone mode
        // first appends a Code39 check character and matches the result against any of three
        // patterns; both modes reject input with BarcodeException 11000.
        if (GetLinkedMode())
        {
            if (BarcodeBase.IsMatchPattern(value, ResourceStrings.bqj(-1709374587)))
            {
                encodedData = value;
                base.SetText(value);
                return;
            }
            throw new BarcodeException(11000);
        }

        encodedData = Code39Utility.AppendCheckCharacter(value, ResourceStrings.bqj(-1709363658));
        if (BarcodeBase.IsMatchPattern(encodedData, ResourceStrings.bqj(-1709375433)) || BarcodeBase.IsMatchPattern(encodedData, ResourceStrings.bqj(-1709375479)) || BarcodeBase.IsMatchPattern(encodedData, ResourceStrings.bqj(-1709374617)))
        {
            base.SetText(encodedData);
            return;
        }
        throw new BarcodeException(11000);
    }

    internal override void Validate()
    {
        StringBuilder builder = new StringBuilder();
        int i;

        if (GetLinkedMode())
        {
            string quote = ResourceStrings.bqj(-1709374873);
            string separator = ResourceStrings.bqj(-1709374893);
            string terminator = ResourceStrings.bqj(-1709374881);
            SetEscapeSequences(true);
            builder.Append(ResourceStrings.bqj(-1709374901) + quote + ResourceStrings.bqj(-1709374923) + separator);
            // Pieces are split at '(' and empty ones skipped, so a leading '(' adds nothing. A
            // separator follows each kept piece except the one at the last index.
            string[] parts = encodedData.Split(new char[] { '(' });
            for (i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    builder.Append(parts[i].Replace(ResourceStrings.bqj(-1709367312), string.Empty));
                    if (i < parts.Length - 1)
                    {
                        builder.Append(separator);
                    }
                }
            }
            builder.Append(quote + terminator);
        }
        else
        {
            // Standalone output starts with '+'. When encodedData holds the marker, text up to and
            // including the separator is copied as is, and the remainder is rebuilt field by
            // field.
            builder.Append('+');
            if (encodedData.Contains(ResourceStrings.bqj(-1709374549)))
            {
                string rest;
                int separatorIndex = encodedData.IndexOf(ResourceStrings.bqj(-1709363673));
                // A separator that is missing or in last position leaves the whole value to be
                // split into fields.
                if (separatorIndex == -1 || separatorIndex == encodedData.Length - 1)
                {
                    rest = encodedData;
                }
                else
                {
                    rest = encodedData.Substring(separatorIndex + 1);
                    builder.Append(encodedData, 0, separatorIndex + 1);
                }

                // Fields 0, 1 and 2 are all read, so the remainder needs at least two '#'
                // characters or indexing throws.
                string[] fields = rest.Split(new char[] { '#' });
                string first = fields[0];
                if (first != ResourceStrings.bqj(-1709364662))
                {
                    builder.Append(ResourceStrings.bqj(-1709374573));
                    // The digit written before the first field is 8 when that field has two
                    // characters and 9 for any other length.
                    builder.Append(first.Length == 2 ? 8 : 9);
                    builder.Append(first);
                }

                string second = fields[1];
                if (second != ResourceStrings.bqj(-1709364662))
                {
                    // The leading string is written for the second field only when the first field
                    // was skipped and the third field does not start with the marker tested below.
                    if (first == ResourceStrings.bqj(-1709364662) && !fields[2].StartsWith(ResourceStrings.bqj(-1709362543)))
                    {
                        builder.Append(ResourceStrings.bqj(-1709374573));
                    }
                    builder.Append(second);
                }

                string third = fields[2];
                string suffix = string.Empty;
                // Text from the first '/' onward (past position 0) is held back and appended after
                // the third field; "AB/12" leaves "AB" as the field and "/12" as the suffix.
                if (third.IndexOf('/') > 0)
                {
                    suffix = third.Substring(third.IndexOf('/'));
                    third = third.Substring(0, third.IndexOf('/'));
                }

                // A third field with this marker contributes only its second character, and only
                // when it is exactly two characters long.
                if (third.StartsWith(ResourceStrings.bqj(-1709362543)))
                {
                    if (third.Length == 2)
                    {
                        builder.Append(third[1]);
                    }
                }
                else
                {
                    // When both earlier fields were skipped, a '$' is written, followed by '+' for
                    // the other marker. Otherwise that marker inserts a string just after the last
                    // occurrence of another one already in the builder. In either marker case the
                    // field's first two characters are dropped.
                    if (first == ResourceStrings.bqj(-1709364662) && second == ResourceStrings.bqj(-1709364662))
                    {
                        builder.Append('$');
                        if (third.StartsWith(ResourceStrings.bqj(-1709374564)))
                        {
                            builder.Append('+');
                        }
                    }
                    else if (third.StartsWith(ResourceStrings.bqj(-1709374564)))
                    {
                        builder.Insert(builder.ToString().LastIndexOf(ResourceStrings.bqj(-1709363591)) + 1, ResourceStrings.bqj(-1709363658));
                    }

                    if (third.StartsWith(ResourceStrings.bqj(-1709374564)))
                    {
                        StringBuilderHelper.AppendSuffix(builder, third, 2);
                    }
                    else
                    {
                        builder.Append(third);
                    }
                }
                builder.Append(suffix);
            }
            else
            {
                builder.Append(encodedData);
            }
            // The check character is computed over everything built so far, including the '+'
            // prefix.
            builder.Append(Code39Utility.ComputeCheckCharacter(builder.ToString()));
        }

        // The rebuilt string replaces the text before base validation. Then the displayed text is
        // set: standalone mode wraps it in a delimiter on both sides, linked mode shows
        // encodedData, and showText converts either form to human-readable text.
        base.SetText(builder.ToString());
        base.Validate();

        if (GetDisplayCode())
        {
            if (!GetLinkedMode())
            {
                base.SetText(ResourceStrings.bqj(-1709367260) + base.GetText() + ResourceStrings.bqj(-1709367260));
            }
            else
            {
                base.SetText(encodedData);
            }

            if (showText)
            {
                SetResult(Code39Utility.ToHumanReadable(base.GetText()));
                return;
            }
            SetResult(base.GetText());
        }
    }
}

#endregion

#region UPC/EAN barcode

/// <summary>
/// UPC/EAN barcode type manager with optional composite component
/// </summary>
internal sealed class UpcEanBarcode : EanUpcBase
{
    /// <summary>
    /// Digit-to-pattern maps filled by InitPatterns, one for each half of the symbol.
    /// </summary>
    private Hashtable leftPatterns;
    private Hashtable rightPatterns;
    /// <summary>
    /// 0 draws no composite part, 1 tries the CompositeEncoderA path and 2 uses MicroPDF417;
    /// Validate resets it to 0 when nothing follows '|'.
    /// </summary>
    internal short CompositeMode;
    /// <summary>
    /// Text after the first '|' of the input; anything after a second '|' is dropped.
    /// </summary>
    private string compositeData = string.Empty;

    private static string DataPattern = ResourceStrings.bqj(-1709367399);

    /// <summary>
    /// Constructor
    /// </summary>
    public UpcEanBarcode()
    {
        InitPatterns();
    }

    /// <summary>
    /// Validate arguments.
    /// Verify Data given to encode.
    /// </summary>
    internal override void Validate()
    {
        if (GetText() == null || GetText().Length == 0) throw new BarcodeException(10000);

        // Only parts[0] stays as the main text, so the length checks below see the linear data
        // alone.
        string[] parts = GetText().Split(new char[] { '|' });
        base.SetText(parts[0]);
        compositeData = parts.Length > 1 ? parts[1] : string.Empty;

        if (BarcodeBase.IsMatchPattern(GetText(), DataPattern))
        {
            // Accepted lengths are 6, 11 and 12. Eleven digits turn showText on and get their
            // check digit in DrawBars. Twelve digits must carry a correct check digit. Six digits
            // skip the check here and are expanded in DrawBars.
            if (GetText().Length != 6)
            {
                if (GetText().Length < 11 || GetText().Length > 12) throw new BarcodeException(11000);
            }

            if (GetText().Length == 11)
            {
                SetShowText(true);
            }
            else if (GetText().Length != 6 && !HasValidCheckDigit(GetText()))
            {
                throw new BarcodeException(11000);
            }
        }
        else
        {
            throw new BarcodeException(11000);
        }

        // Composite data is checked as a GS1 element string when GS1 is on and otherwise against a
        // character set, failing with 11001; the composite mode itself stays as the caller set it.
        if (compositeData.Length > 0)
        {
            if (GetGs1Enabled())
            {
                AddOnValidator.ValidateAiSequence(compositeData);
            }
            else if (!AddOnValidator.IsValidCharset(compositeData))
            {
                throw new BarcodeException(11001);
            }
        }
        else
        {
            CompositeMode = 0;
        }

        base.Validate();

        // Drawing happens inside Validate, after base validation.
        DrawBars();
    }

    /// <summary>
    /// Check the check digit of a 12 digit value.
    /// </summary>
    public bool HasValidCheckDigit(string value)
    {
        // The digit computed from the first 11 characters is compared with the 12th; any other
        // length throws 11000 instead of returning false.
        if (value.Length == 12)
        {
            return char.Parse(EanUpcBase.CalculateCheckDigit(value.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)) == value[11];
        }
        throw new BarcodeException(11000);
    }

    protected void DrawBars()
    {
        BarcodeBase composite;
        int i;
        double y, x, barHeight;
        BarCollection linearBars;
        int barIndex;
        // heightOffset is one thirteenth of the bar width, so 0.013 gives 0.001. barHeight
        // actually holds the extra spacing in force before drawing, which is restored after each
        // digit.
        double heightOffset = GetBarWidth() / 13d;

        barHeight = GetExtraSpacing();

        // The 11-digit form gets its check digit appended and the 6-digit form is expanded before
        // the loop indexes characters 0 to 11.
        if (GetText().Length == 11)
        {
            SetText(GetText() + EanUpcBase.CalculateCheckDigit(GetText()).ToString(CultureInfo.InvariantCulture));
        }
        else if (GetText().Length == 6)
        {
            SetText(DigitExpander.ExpandToFullCode(GetText()));
        }

        // With extended guard bars, the alt height stays on from the start guard through the first
        // digit, and is switched on again for the center guard and from the last digit through the
        // end guard.
        if (GetExtendedGuardBars())
        {
            SetAltHeight(true);
            AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));
        }
        else
        {
            AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));
        }

        string pattern = string.Empty;
        for (i = 0; i < 12; i++)
        {
            if (i <= 5)
            {
                // With the composite flag, digits 1 and 2 lower and digits 7 and 8 raise the
                // spacing by heightOffset in the left half; the right half reverses the signs.
                if (EanUpcBase.IsDigitOneOrTwo(GetText()[i]) && GetCompositeFlag())
                {
                    SetExtraSpacing(barHeight - heightOffset);
                }
                else if (EanUpcBase.IsDigitSevenOrEight(GetText()[i]) && GetCompositeFlag())
                {
                    SetExtraSpacing(barHeight + heightOffset);
                }
                pattern = (string)leftPatterns[GetText()[i]];
                AddPattern(pattern, ResourceStrings.bqj(-1709362162));
                if (i == 0 && GetExtendedGuardBars())
                {
                    SetAltHeight(false);
                    // Data-region boundaries are taken from the cursor around the guards; the
                    // composite step later shifts them by the same x as the bars.
                    GetRenderState().SetLeftDataStart(GetCursorX());
                }
            }
            else
            {
                if (EanUpcBase.IsDigitOneOrTwo(GetText()[i]) && GetCompositeFlag())
                {
                    SetExtraSpacing(barHeight + heightOffset);
                }
                else if (EanUpcBase.IsDigitSevenOrEight(GetText()[i]) && GetCompositeFlag())
                {
                    SetExtraSpacing(barHeight - heightOffset);
                }
                pattern = (string)rightPatterns[GetText()[i]];
                if (i == 11 && GetExtendedGuardBars())
                {
                    GetRenderState().SetRightDataEnd(GetCursorX());
                    SetAltHeight(true);
                }
                AddPattern(pattern, ResourceStrings.bqj(-1709368851));
            }

            SetExtraSpacing(barHeight);

            if (i == 5)
            {
                if (GetExtendedGuardBars())
                {
                    GetRenderState().SetLeftDataEnd(GetCursorX());
                    SetAltHeight(true);
                    AddPattern(ResourceStrings.bqj(-1709367694), ResourceStrings.bqj(-1709367682));
                    SetAltHeight(false);
                    GetRenderState().SetRightDataStart(GetCursorX());
                }
                else
                {
                    AddPattern(ResourceStrings.bqj(-1709367694), ResourceStrings.bqj(-1709367682));
                }
            }
        }

        if (GetExtendedGuardBars())
        {
            AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));
            SetAltHeight(false);
        }
        else
        {
            AddPattern(ResourceStrings.bqj(-1709367416), ResourceStrings.bqj(-1709368886));
        }

        // The symbol end is recorded before any supplement is drawn, so it marks the end guard
        // rather than the supplement.
        GetRenderState().SetSymbolEnd(GetCursorX());

        if ((int)GetSupplement() != 0)
        {
            AddSupplement(GetSupplementCode());
        }

        if (GetDisplayCode())
        {
            // The tag is appended to the shown text only when showText and checksum display are
            // both on and a tag is set.
            if (GetShowText() && GetDisplayChecksum())
            {
                SetResult(GetTag() != null ? GetText() + GetTag().ToString() : GetText());
            }
            else
            {
                SetResult(GetText());
            }
        }

        if (CompositeMode > 0)
        {
            composite = null;

            if (CompositeMode == 1)
            {
                try
                {
                    // The first attempt uses a CompositeEncoderA add-on; any exception while building
                    // it falls back to MicroPDF417 with mode 2.
                    composite = new CompositeEncoderA();
                    ((CompositeEncoderA)composite).Mode = 4;
                    composite.SetText(compositeData);
                    composite.SetBarWidth(GetBarWidth());
                    composite.SetBarRatio(GetBarRatio());
                    composite.Validate();
                    if (composite.GetRenderInfo().Count > 0)
                    {
                        foreach (object key in composite.GetRenderInfo().Keys)
                        {
                            GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                        }
                    }
                }
                catch
                {
                    CompositeMode = 2;
                }
            }

            if (CompositeMode == 2)
            {
                // Mode 2 builds a 4-column MicroPDF417 symbol from the composite data at the same
                // bar width and ratio, and its render info entries are copied into this symbol's.
                composite = new MicroPdf417Barcode();
                ((MicroPdf417Barcode)composite).Columns = 4;
                composite.SetText(compositeData);
                composite.SetBarWidth(GetBarWidth());
                composite.SetBarRatio(GetBarRatio());
                composite.Validate();
                if (composite.GetRenderInfo().Count > 0)
                {
                    foreach (object key in composite.GetRenderInfo().Keys)
                    {
                        GetRenderInfo().Add(key, composite.GetRenderInfo()[key]);
                    }
                }
            }

            // The linear bars are set aside, the composite bars go in first, and the linear bars
            // come back shifted right by x and down below the composite.
            if (composite.GetRenderState().GetBars().Count > 0)
            {
                linearBars = new BarCollection();
                linearBars.GetBars().AddRange(GetRenderState().GetBars());
                GetRenderState().GetBars().Clear();

                BarRect bar;
                SymbolSize compositeSize = composite.GetRenderState().GetSize();
                // x places the linear symbol's end one bar width inside the composite's right
                // edge; composite width 1.0, symbol end 0.8 and bar width 0.01 give x = 0.19.
                x = compositeSize.GetWidth() - GetRenderState().GetSymbolEnd() - GetBarWidth();
                y = compositeSize.GetHeight();

                GetRenderState().GetBars().AddRange(composite.GetRenderState().GetBars());

                // Three rows of separator bars, each two bar widths tall, pair a bar near x with
                // one near the composite's right edge; the middle row is offset one bar width
                // outward on both sides. Afterwards y is the composite height plus six bar widths.
                GetRenderState().GetBars().Add(new BarRect(x, y, GetBarWidth(), 2d * GetBarWidth(), true));
                GetRenderState().GetBars().Add(new BarRect(compositeSize.GetWidth() - GetBarWidth() * 2d, y, GetBarWidth(), 2d * GetBarWidth(), true));
                y += GetBarWidth() * 2d;
                GetRenderState().GetBars().Add(new BarRect(x - GetBarWidth(), y, GetBarWidth(), 2d * GetBarWidth(), true));
                GetRenderState().GetBars().Add(new BarRect(compositeSize.GetWidth() - GetBarWidth(), y, GetBarWidth(), 2d * GetBarWidth(), true));
                y += GetBarWidth() * 2d;
                GetRenderState().GetBars().Add(new BarRect(x, y, GetBarWidth(), 2d * GetBarWidth(), true));
                GetRenderState().GetBars().Add(new BarRect(compositeSize.GetWidth() - GetBarWidth() * 2d, y, GetBarWidth(), 2d * GetBarWidth(), true));
                y += GetBarWidth() * 2d;

                for (barIndex = 0; barIndex < linearBars.GetBars().Count; barIndex++)
                {
                    bar = linearBars.GetBars()[barIndex];
                    bar.SetX(bar.GetX() + x);
                    bar.SetY(bar.GetY() + y);
                    linearBars.GetBars()[barIndex] = bar;
                }

                GetRenderState().GetBars().AddRange(linearBars.GetBars());

                BarCollection bars = GetRenderState();
                // Stored horizontal markers get the same x shift as the bars so they stay aligned
                // with them.
                bars.SetRightDataStart(bars.GetRightDataStart() + x);
                bars.SetLeftDataEnd(bars.GetLeftDataEnd() + x);
                bars.SetLeftDataStart(bars.GetLeftDataStart() + x);
                bars.SetSymbolEnd(bars.GetSymbolEnd() + x);
                bars.SetRightDataEnd(bars.GetRightDataEnd() + x);
                bars.SetFirstEnd(bars.GetFirstEnd() + x);
                bars.SetFirstStart(bars.GetFirstStart() + x);
            }
        }
    }

    private void InitPatterns()
    {
        leftPatterns = new Hashtable();
        // Both tables use identical patterns; the left and right halves differ only by the style
        // passed to AddPattern.
        leftPatterns.Add('0', ResourceStrings.bqj(-1709361288));
        leftPatterns.Add('1', ResourceStrings.bqj(-1709361309));
        leftPatterns.Add('2', ResourceStrings.bqj(-1709361298));
        leftPatterns.Add('3', ResourceStrings.bqj(-1709361319));
        leftPatterns.Add('4', ResourceStrings.bqj(-1709361340));
        leftPatterns.Add('5', ResourceStrings.bqj(-1709361329));
        leftPatterns.Add('6', ResourceStrings.bqj(-1709361350));
        leftPatterns.Add('7', ResourceStrings.bqj(-1709367582));
        leftPatterns.Add('8', ResourceStrings.bqj(-1709367571));
        leftPatterns.Add('9', ResourceStrings.bqj(-1709361371));

        rightPatterns = new Hashtable();
        rightPatterns.Add('0', ResourceStrings.bqj(-1709361288));
        rightPatterns.Add('1', ResourceStrings.bqj(-1709361309));
        rightPatterns.Add('2', ResourceStrings.bqj(-1709361298));
        rightPatterns.Add('3', ResourceStrings.bqj(-1709361319));
        rightPatterns.Add('4', ResourceStrings.bqj(-1709361340));
        rightPatterns.Add('5', ResourceStrings.bqj(-1709361329));
        rightPatterns.Add('6', ResourceStrings.bqj(-1709361350));
        rightPatterns.Add('7', ResourceStrings.bqj(-1709367582));
        rightPatterns.Add('8', ResourceStrings.bqj(-1709367571));
        rightPatterns.Add('9', ResourceStrings.bqj(-1709361371));
    }

    /// <summary>
    /// Enabled only while a composite part is requested.
    /// </summary>
    public override bool IsEnabled()
    {
        return CompositeMode > 0;
    }
}

#endregion

#region Pattern barcode

/// <summary>
/// Barcode drawn from user-defined bar and space widths
/// </summary>
internal sealed class PatternBarcode : BarcodeBase
{
    /// <summary>
    /// Per-bar widths and per-bar advances. Either may be shorter than the text, in which case its
    /// last entry repeats, or null, in which case every entry falls back to a default.
    /// </summary>
    private double[] barWidths;
    private double[] spaceWidths;

    /// <summary>
    /// Constructor
    /// </summary>
    public PatternBarcode()
    {
        // Human-readable text is off by default.
        SetDisplayCode(false);
    }

    internal static string ValidationPattern = ResourceStrings.bqj(-1709345967);

    public double[] GetBarWidths()
    {
        return barWidths;
    }

    public void SetBarWidths(double[] value)
    {
        barWidths = value;
    }

    public double[] GetSpaceWidths()
    {
        return spaceWidths;
    }

    public void SetSpaceWidths(double[] value)
    {
        spaceWidths = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // Input is upper-cased before storing, so ValidationPattern sees upper-case text.
        base.SetText(value.ToUpper());
    }

    /// <summary>
    /// Validate arguments.
    /// Verify Data given to encode.
    /// </summary>
    internal override void Validate()
    {
        if (GetText() == null || GetText().Length == 0) throw new BarcodeException(10000);

        if (!IsValidText(GetText())) throw new BarcodeException(11000);

        base.Validate();

        BuildBars();
    }

    /// <summary>
    /// Check if the value to encode is valid.
    /// </summary>
    public bool IsValidText(string value)
    {
        return Regex.IsMatch(value, ValidationPattern);
    }

    protected void BuildBars()
    {
        int count, i, j;
        double[] widths, spaces;
        double x = 0d;
        double barWidth = 0d;
        // A bar height of zero or less falls back to 0.117.
        double barHeight = GetBarHeight() > 0d ? GetBarHeight() : 0.117;

        // Only the text's length shapes the layout: one bar per character, whatever the characters
        // are.
        count = GetText().Length;

        widths = new double[count];
        // Copies up to count widths and fills the rest with the last supplied one; widths {0.02,
        // 0.03} for 4 characters become {0.02, 0.03, 0.03, 0.03}.
        if (barWidths != null && barWidths.Length != 0)
        {
            for (i = 0; i < barWidths.Length; i++)
            {
                if (i < count)
                {
                    widths[i] = barWidths[i];
                }
            }
            if (barWidths.Length < count)
            {
                for (j = barWidths.Length; j < count; j++)
                {
                    widths[j] = barWidths[barWidths.Length - 1];
                }
            }
        }

        spaces = new double[count];
        if (spaceWidths != null && spaceWidths.Length != 0)
        {
            for (i = 0; i < spaceWidths.Length; i++)
            {
                if (i < count)
                {
                    spaces[i] = spaceWidths[i];
                }
            }
            if (spaceWidths.Length < count)
            {
                for (j = spaceWidths.Length; j < count; j++)
                {
                    spaces[j] = spaceWidths[spaceWidths.Length - 1];
                }
            }
        }

        // Widths of zero or less become 0.091. x advances by the space entry alone, measured from
        // one bar's start to the next, using 0.125 when the entry is zero; a negative space is
        // used as given. Spaces {0.05} for 3 bars place them at 0, 0.05 and 0.10.
        for (i = 0; i < count; i++)
        {
            barWidth = widths[i] > 0d ? widths[i] : 0.091;
            GetRenderState().GetBars().Add(new BarRect(x, 0d, barWidth, barHeight));
            x += spaces[i] != 0d ? spaces[i] : 0.125;
        }
    }

    public override bool IsEnabled()
    {
        return true;
    }
}

#endregion

#region Helpers

internal static class StringBuilderHelper
{
    /// <summary>
    /// Appends value from startIndex to its end, so Validate's call with 2 drops a two-character
    /// prefix; a startIndex beyond the value's length makes StringBuilder.Append throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static StringBuilder AppendSuffix(StringBuilder builder, string value, int startIndex)
    {
        return builder.Append(value, startIndex, value.Length - startIndex);
    }
}

/// <summary>
/// Plain pair of ints with public fields; as a struct it is copied on assignment.
/// </summary>
internal struct IntPair
{
    public int FirstValue;
    public int SecondValue;

    public IntPair(int firstValue, int secondValue)
    {
        FirstValue = firstValue;
        SecondValue = secondValue;
    }
}

#endregion
