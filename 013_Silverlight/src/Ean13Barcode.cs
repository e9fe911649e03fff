/*
 * Checks that Code() holds 12 or 13 digits, splits off any text after a '|' as component data, and
 * appends the computed check digit when only 12 digits are given. BuildSymbol then draws the left
 * guard, the second digit from the odd table, digits three to seven from the odd or even table as
 * the first digit's parity rule picks, the middle guard, the six right-hand digits and the right
 * guard, and records each guard's x position in Layout(). When compositeMode is 1 or 2, a
 * Pdf417Barcode2 or MicroPdf417Encoder symbol is built from the component text. The linear bars
 * are then moved below and right-aligned to it. compositeMode is shared by BuildBarcode,
 * BuildSymbol and HasSupplement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using System.Globalization;

/// <summary>
/// Encodes an EAN-13 barcode (12 or 13 digits) with an optional supplemental code. Ported from
/// the twin in part 014 (Ean13Barcode2).
/// </summary>
internal sealed class Ean13Barcode : BarcodeEncoder2
{
    /// <summary>
    /// Indexed by the first digit; characters 0 to 4 of a rule pick the table for digits at indices
    /// 2 to 6, where 'B' means evenCodes and anything else oddCodes.
    /// </summary>
    private string[] parityRules;
    private System.Collections.Generic.Dictionary<char, string> oddCodes;
    private System.Collections.Generic.Dictionary<char, string> evenCodes;
    /// <summary>
    /// Holds the same resource strings as oddCodes; right-hand digits differ only in the width
    /// string they are drawn with.
    /// </summary>
    private System.Collections.Generic.Dictionary<char, string> rightCodes;
    /// <summary>
    /// 0 means no 2D component, 1 tries the larger component and 2 the micro one; the build resets
    /// it to 0 when no valid component text is given.
    /// </summary>
    internal short compositeMode;

    /// <summary>
    /// Text after the first '|' in Code(); for "123456789012|XYZ" it is "XYZ". Text after a second
    /// '|' is dropped, because only parts[1] is read.
    /// </summary>
    private string supplementData = string.Empty;

    public Ean13Barcode()
    {
        this.InitializeTables();
    }

    private static string DigitsPattern = ResourceStrings.GetString(1721521519);
    internal override void BuildBarcode()
    {

        if (Code() == null && Code().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        // base.Code replaces Code() with the part before '|', so every later read sees only the
        // digits. If Code() is not set again, a second build finds no '|', empties supplementData
        // and resets compositeMode to 0.
        string[] parts = Code().Split(new char[] { '|' });
        base.Code(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;

        // A value that fails the digit pattern and a 13-digit value with a wrong last digit both
        // throw the same message.
        if (BarcodeBase.IsMatch(Code(), DigitsPattern))
        {
            if (Code().Length < 12 || Code().Length > 13)
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1721521436));
            }
            else if (Code().Length == 12)
            {
                // Turning the checksum on here makes BuildSymbol append the computed digit and
                // lets it reach the display text.
                this.AddChecksum(true);
            }
            else if (!HasValidCheckDigit(Code()))
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
            }
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        // compositeMode is only lowered to 0 here, never raised; a component is built only if the
        // caller set 1 or 2 and valid text follows the '|'.
        if (this.supplementData.Length > 0)
        {
            if (!GS1128Barcode.IsValid(this.supplementData))
            {
                this.compositeMode = 0;
            }
        }
        else
        {
            this.compositeMode = 0;
        }

        // The base build runs before BuildSymbol, which draws through AddPattern and Layout().
        base.BuildBarcode();
        BuildSymbol();
    }
    /// <summary>
    /// Validate the check digit of an EAN-13 string
    /// </summary>
    /// <param name="Value">EAN-13 string</param>
    public bool HasValidCheckDigit(string Value)
    {
        if (Value.Length == 13)
        {
            char CheckDigit;
            //get the check digit
            CheckDigit = (BarcodeEncoder2.ComputeCheckDigit(Value.Substring(0, 12))).ToString()[0];
            return (CheckDigit == Value[12]);
        }
        else
        {
            // Only 13-character values are accepted; BuildBarcode calls this only after the length check
            // has passed.
            throw new System.ArgumentException(ResourceStrings.GetString(1721521614));
        }
    }

    protected void BuildSymbol()
    {
        int i;
        BoundingRect bcrClip;
        double UPCAWidth1;
        double UPCAHeight;

        // For a module width of 0.26, oneXdim is 0.02. Digits that IsWideChar or IsNarrowChar
        // flags are drawn with the start x moved by this much, and initialXpos is restored after
        // each digit so the shifts never add up.
        double oneXdim = this.ModuleWidth() / 13;
        double initialXpos = this.BarWidthAdjustment();

        if (Code().Length == 12)
        {
            // From here on Code() always holds 13 digits, which are read by index up to 12;
            // because Code() itself now includes the check digit, the display text shows it too.
            Code(Code() + BarcodeEncoder2.ComputeCheckDigit(Code()).ToString());
        }

        if (ExtendedGuards())
        {
            // Guard patterns are drawn with long bars when ExtendedGuards() is set, so they extend
            // below the digit bars.
            this.LongBars(true);
            this.AddPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
            this.LongBars(false);
        }
        else
        {
            this.AddPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        // These guard marks are kept in Layout() and are shifted along with the bars when a
        // component is stacked above.
        Layout().SetLeftGuardEnd(this.CurrentX());

        string Result;
        BarLayout Clip;
        // The first digit is never drawn as bars; it only chooses the parity rule for the next
        // five digits.
        string parityRule = parityRules[int.Parse(Code()[0].ToString(), CultureInfo.InvariantCulture)];
        // The sign of the shift depends on the table: odd-table digits move left when wide and
        // right when narrow, while even-table and right-hand digits do the opposite.
        if (BarcodeEncoder2.IsWideChar(Code()[1]))
        {
            this.BarWidthAdjustment(initialXpos - oneXdim);
        }
        else if (BarcodeEncoder2.IsNarrowChar(Code()[1]))
        {
            this.BarWidthAdjustment(initialXpos + oneXdim);
        }

        Result = oddCodes[Code()[1]];

        this.AddPattern(Result, ResourceStrings.GetString(1721517533)); //' add second number from left.

        // re-set the initial xpos
        this.BarWidthAdjustment(initialXpos);

        // Index 1 is drawn before the loop and index 12 after it, so the left half is indices 1 to
        // 6 and the right half is indices 7 to 12.
        for (i = 2; i < 12; i++)
        {
            if (i <= 6)
            {
                if (parityRule[i - 2] == 'B')
                {
                    if (BarcodeEncoder2.IsWideChar(Code()[i]))
                    {
                        this.BarWidthAdjustment(initialXpos + oneXdim);
                    }
                    else if (BarcodeEncoder2.IsNarrowChar(Code()[i]))
                    {
                        this.BarWidthAdjustment(initialXpos - oneXdim);
                    }

                    Result = evenCodes[Code()[i]];
                }
                else
                {
                    if (BarcodeEncoder2.IsWideChar(Code()[i]))
                    {
                        this.BarWidthAdjustment(initialXpos - oneXdim);
                    }
                    else if (BarcodeEncoder2.IsNarrowChar(Code()[i]))
                    {
                        this.BarWidthAdjustment(initialXpos + oneXdim);
                    }

                    Result = oddCodes[Code()[i]];
                }

                this.AddPattern(Result, ResourceStrings.GetString(1721517533));
            }
            else
            {
                if (BarcodeEncoder2.IsWideChar(Code()[i]))
                {
                    this.BarWidthAdjustment(initialXpos + oneXdim);
                }
                else if (BarcodeEncoder2.IsNarrowChar(Code()[i]))
                {
                    this.BarWidthAdjustment(initialXpos - oneXdim);
                }

                Result = rightCodes[Code()[i]];
                this.AddPattern(Result, ResourceStrings.GetString(1721521595));
            }


            // re-set the initial xpos
            this.BarWidthAdjustment(initialXpos);
            // The middle guard goes after index 6, the sixth drawn digit, and its start and end
            // are recorded like the outer guards.
            if (i == 6)
            {
                Layout().SetMiddleGuardStart(this.CurrentX());

                    if (ExtendedGuards())
                    {
                        this.LongBars(true);
                        this.AddPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                        this.LongBars(false);
                    }
                    else {
                        this.AddPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                    }

                    Layout().SetMiddleGuardEnd(this.CurrentX());
            }
        }

        // The last digit, which is the check digit, is drawn like the other right-hand digits with
        // the same shift rule.
        if (BarcodeEncoder2.IsWideChar(Code()[12]))
        {
            this.BarWidthAdjustment(initialXpos + oneXdim);
        }
        else if (BarcodeEncoder2.IsNarrowChar(Code()[12]))
        {
            this.BarWidthAdjustment(initialXpos - oneXdim);
        }

        Result = rightCodes[Code()[12]];
        this.AddPattern(Result, ResourceStrings.GetString(1721521595));
        // re-set the initial xpos
        this.BarWidthAdjustment(initialXpos);

        Layout().SetRightGuardStart(this.CurrentX());
        if (ExtendedGuards())
        {
            this.LongBars(true);
            this.AddPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
            this.LongBars(false);
        }
        else
        {
            this.AddPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        Layout().SetRightGuardEnd(this.CurrentX());

        // The built-in supplement is drawn when the supplement mode is not None, independently of
        // compositeMode.
        if (this.SupplementMode() != Supplement.None)
        {
            this.Render(Label());
        }

        if (this.DisplayCode())
        {
            // When no checksum value is held, the plain code is shown even with both flags on.
            if (this.AddChecksum() && DisplayChecksum())
                this.SetDisplayText((this.GetChecksum() != null ? Code() + this.GetChecksum().ToString() : Code()));
            else
                this.SetDisplayText(Code());
        }

        if (this.compositeMode > 0)
        {
            BarcodeBase sBcr;
            sBcr = null;
            if (this.compositeMode == 1)
            {
                //add the 2D component

                try
                {
                    // The component gets the linear symbol's module width and wide ratio so that
                    // its modules match the bars below it.
                    sBcr = new Pdf417Barcode2();
                    ((Pdf417Barcode2)sBcr).SecurityLevel = 4;
                    sBcr.Code(this.supplementData);
                    sBcr.ModuleWidth(this.ModuleWidth());
                    sBcr.WideRatio(this.WideRatio());
                    sBcr.BuildBarcode();
                    }
                catch {
                        // If the larger component fails to build, the micro one is tried with the
                        // same text.
                        this.compositeMode = 2;
                    }
            }

            // This is reached when the caller set 2, or when the first build threw and lowered the
            // mode; an exception here is not caught and leaves BuildSymbol.
            if (this.compositeMode == 2)
            {
                //add the micro 2D component
                sBcr = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)sBcr).compactionMode = 4;
                sBcr.Code(this.supplementData);
                sBcr.ModuleWidth(this.ModuleWidth());
                sBcr.WideRatio(this.WideRatio());
                sBcr.BuildBarcode();
            }


            // sBcr is null when compositeMode is neither 1 nor 2, and this line then throws.
            if (sBcr.Layout().Bars().Count > 0)
            {
                // Clip keeps the linear bars while Layout() is emptied and filled again, component
                // bars first.
                Clip = new BarLayout();
                Clip.Bars().AddRange(Layout().Bars());
                this.Layout().Bars().Clear();

                SizeD clipSz;

                clipSz = sBcr.Layout().ComputeBounds();

                // The offset puts the linear symbol's right guard end one module left of the
                // component's right edge. For a component width of 120, a right guard end of 95
                // and a module of 1, the offset is 24, so the guard ends at 119.
                UPCAWidth1 = clipSz.GetWidth() - Layout().GetRightGuardEnd() - this.ModuleWidth();
                UPCAHeight = clipSz.GetHeight();
                Layout().Bars().AddRange(sBcr.Layout().Bars());
                // Three rows of two module-wide bars, each row two modules high, join the
                // component to the linear symbol; the middle row sits one module right of the
                // outer rows. Together the rows add six modules of height.
                Layout().Bars().Add(new BoundingRect(UPCAWidth1, UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(clipSz.GetWidth() - 2 * this.ModuleWidth(), UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                UPCAHeight += 2 * this.ModuleWidth();
                Layout().Bars().Add(new BoundingRect(UPCAWidth1 - this.ModuleWidth(), UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(clipSz.GetWidth() - this.ModuleWidth(), UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                UPCAHeight += 2 * this.ModuleWidth();

                Layout().Bars().Add(new BoundingRect(UPCAWidth1,UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(clipSz.GetWidth() - 2 * this.ModuleWidth(),UPCAHeight, this.ModuleWidth(), 2 * this.ModuleWidth(), true));
                UPCAHeight += 2 * this.ModuleWidth();

                // Each linear bar moves right by the offset and down by the component height plus
                // the six modules, and is written back into the list.
                for (i = 0; i < Clip.Bars().Count; i++)
                {
                    bcrClip = Clip.Bars()[i];
                    bcrClip.SetLeft(bcrClip.GetLeft() + UPCAWidth1);
                    bcrClip.SetTop(bcrClip.GetTop() + UPCAHeight);
                    Clip.Bars()[i] = bcrClip;
                }

                Layout().Bars().AddRange(Clip.Bars());

                // The guard and supplement marks move only sideways, by the same offset as the
                // bars, so they still line up with the moved bars.
                Layout().SetMiddleGuardEnd(Layout().GetMiddleGuardEnd() + UPCAWidth1);
                Layout().SetMiddleGuardStart(Layout().GetMiddleGuardStart() + UPCAWidth1);
                Layout().SetLeftGuardEnd(Layout().GetLeftGuardEnd() + UPCAWidth1);
                Layout().SetRightGuardEnd(Layout().GetRightGuardEnd() + UPCAWidth1);

                Layout().SetRightGuardStart(Layout().GetRightGuardStart() + UPCAWidth1);
                Layout().SetSupplementEnd(Layout().GetSupplementEnd() + UPCAWidth1);
                Layout().SetSupplementStart(Layout().GetSupplementStart() + UPCAWidth1);
            }
        }
    }

    /// <summary>
    /// The constructor fills these tables once per instance; their keys are '0' to '9' only, and
    /// BuildBarcode rejects other characters before the tables are read.
    /// </summary>
    private void InitializeTables()
    {
        this.parityRules = new string[10];
        this.parityRules[0] = ResourceStrings.GetString(1721521244);
        this.parityRules[1] = ResourceStrings.GetString(1721521224);
        this.parityRules[2] = ResourceStrings.GetString(1721521220);
        this.parityRules[3] = ResourceStrings.GetString(1721521264);
        this.parityRules[4] = ResourceStrings.GetString(1721521260);
        this.parityRules[5] = ResourceStrings.GetString(1721521176);
        this.parityRules[6] = ResourceStrings.GetString(1721521172);
        this.parityRules[7] = ResourceStrings.GetString(1721521152);
        this.parityRules[8] = ResourceStrings.GetString(1721521212);
        this.parityRules[9] = ResourceStrings.GetString(1721521192);

        this.oddCodes = new Dictionary<char, string>();
        this.oddCodes.Add('0', ResourceStrings.GetString(1721517477));
        this.oddCodes.Add('1', ResourceStrings.GetString(1721517150));
        this.oddCodes.Add('2', ResourceStrings.GetString(1721517131));
        this.oddCodes.Add('3', ResourceStrings.GetString(1721517124));
        this.oddCodes.Add('4', ResourceStrings.GetString(1721517169));
        this.oddCodes.Add('5', ResourceStrings.GetString(1721517162));
        this.oddCodes.Add('6', ResourceStrings.GetString(1721517159));
        this.oddCodes.Add('7', ResourceStrings.GetString(1721521188));
        this.oddCodes.Add('8', ResourceStrings.GetString(1721521361));
        this.oddCodes.Add('9', ResourceStrings.GetString(1721517072));

        this.evenCodes = new Dictionary<char, string>();
        this.evenCodes.Add('0', ResourceStrings.GetString(1721521354));
        this.evenCodes.Add('1', ResourceStrings.GetString(1721521351));
        this.evenCodes.Add('2', ResourceStrings.GetString(1721521392));
        this.evenCodes.Add('3', ResourceStrings.GetString(1721521389));
        this.evenCodes.Add('4', ResourceStrings.GetString(1721521382));
        this.evenCodes.Add('5', ResourceStrings.GetString(1721521299));
        this.evenCodes.Add('6', ResourceStrings.GetString(1721521292));
        this.evenCodes.Add('7', ResourceStrings.GetString(1721521337));
        this.evenCodes.Add('8', ResourceStrings.GetString(1721521330));
        this.evenCodes.Add('9', ResourceStrings.GetString(1721521327));

        this.rightCodes = new Dictionary<char, string>();
        this.rightCodes.Add('0', ResourceStrings.GetString(1721517477));
        this.rightCodes.Add('1', ResourceStrings.GetString(1721517150));
        this.rightCodes.Add('2', ResourceStrings.GetString(1721517131));
        this.rightCodes.Add('3', ResourceStrings.GetString(1721517124));
        this.rightCodes.Add('4', ResourceStrings.GetString(1721517169));
        this.rightCodes.Add('5', ResourceStrings.GetString(1721517162));
        this.rightCodes.Add('6', ResourceStrings.GetString(1721517159));
        this.rightCodes.Add('7', ResourceStrings.GetString(1721521188));
        this.rightCodes.Add('8', ResourceStrings.GetString(1721521361));
        this.rightCodes.Add('9', ResourceStrings.GetString(1721517072));
    }


    /// <summary>
    /// Reports true only when a 2D component is built.
    /// </summary>
    public override bool HasSupplement()
    {
        // BuildBarcode may have lowered compositeMode to 0, so before a build this reports the
        // caller's setting. A supplement drawn through Render is not counted.
        return this.compositeMode > 0;
    }
}
