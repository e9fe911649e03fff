/*
 * Turns 12 or 13 EAN digits into bar elements, with an optional second symbol stacked in front of
 * them. Build splits the content at '|' into the main digits and supplementData, checks the
 * digits, settles SupplementKind, and runs base.Build before BuildSymbol. BuildSymbol draws the
 * guards and the twelve drawn digits through AppendPattern. After each guard it records the cursor
 * in the shared BarLayout markers. When SupplementKind is 1 or 2, it then builds a second barcode
 * from supplementData, moves the drawn bars to sit beside and below that barcode, and shifts all
 * the markers to match.
 */
using Neodynamic.WinRT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using System.Globalization;

/// <summary>
/// Encodes an EAN-13 barcode (12 or 13 digits) with an optional supplemental code
/// </summary>
internal sealed class Ean13Barcode2 : Ean13Encoder
{
    /// <summary>
    /// Ten parity strings indexed by the first EAN digit; characters 0 to 4 choose even ('B') or
    /// odd codes for the digits at index 2 to 6.
    /// </summary>
    private string[] parityRules;
    private System.Collections.Generic.Dictionary<char, string> oddCodes;
    private System.Collections.Generic.Dictionary<char, string> evenCodes;
    /// <summary>
    /// Built from the same resource keys as oddCodes; right-half digits differ only in the second
    /// AppendPattern argument used for them.
    /// </summary>
    private System.Collections.Generic.Dictionary<char, string> rightCodes;
    /// <summary>
    /// 0 draws no second symbol; 1 builds one with SequenceGenerator and falls back to 2,
    /// MicroPdf417Encoder, if that throws. Build forces 0 when supplementData is empty or fails
    /// Code128Barcode.CheckCharset; otherwise the value set from outside is kept.
    /// </summary>
    internal short SupplementKind;

    private string supplementData = string.Empty;

    public Ean13Barcode2()
    {
        this.InitializeTables();
    }

    /// <summary>
    /// Regular expression that the main digits must match before the length and check-digit tests
    /// run.
    /// </summary>
    private static string DigitsPattern = ResourceStrings.GetString(1721521519);
    internal override void Build()
    {

        if (Content() == null && Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        // Text after the first '|' becomes supplementData; e.g. "4006381333931|12" leaves
        // "4006381333931" as content and "12" as supplementData, and any further '|' parts are
        // dropped.
        string[] parts = Content().Split(new char[] { '|' });
        base.Content(parts[0]);
        this.supplementData = parts.Length > 1 ? parts[1] : string.Empty;

        if (BarcodeBase.IsMatch(Content(), DigitsPattern))
        {
            if (Content().Length < 12 || Content().Length > 13)
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1721521436));
            }
            else if (Content().Length == 12)
            {
                // A 12-digit value is accepted without a check digit; Inverted is set, and
                // BuildSymbol later appends the computed digit.
                this.Inverted(true);
            }
            else if (!Caption(Content()))
            {
                // Thirteen digits whose last digit does not match the computed check digit are
                // rejected here.
                throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
            }
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        if (this.supplementData.Length > 0)
        {
            if (!Code128Barcode.CheckCharset(this.supplementData))
            {
                this.SupplementKind = 0;
            }
        }
        else
        {
            this.SupplementKind = 0;
        }

        base.Build();
        BuildSymbol();
    }
    /// <summary>
    /// Validate the check digit of an EAN-13 string
    /// </summary>
    /// <param name="Value">EAN-13 string</param>
    public bool Caption(string Value)
    {
        // This hides the inherited Caption(string) setter with the same parameters, so Build
        // reaches this validator while BuildSymbol casts to BarcodeBase to reach the text setter.
        // Any length other than 13 throws.
        if (Value.Length == 13)
        {
            char CheckDigit;
            //get the check digit
            CheckDigit = (Ean13Encoder.CalculateCheckDigit(Value.Substring(0, 12))).ToString()[0];
            // CalculateCheckDigit returns 0 to 9, so its first character is the whole digit; e.g.
            // "400638133393" gives 1, so "4006381333931" passes.
            return (CheckDigit == Value[12]);
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721521614));
        }
    }

    protected void BuildSymbol()
    {
        int i;
        ElementBounds bcrClip;
        double UPCAWidth1;
        double UPCAHeight;

        // oneXdim is a thirteenth of NarrowWidth, the step used for per-digit margin shifts.
        double oneXdim = this.NarrowWidth() / 13;
        double initialXpos = this.Margin();

        if (Content().Length == 12)
        {
            // Completes a 12-digit value with its check digit, so Content is 13 digits for the
            // rest of the method.
            Content(Content() + Ean13Encoder.CalculateCheckDigit(Content()).ToString());
        }

        // When Centered is set, guard patterns are drawn with tall bars, and UseTallBars is
        // switched off again so that digit bars stay short.
        if (Centered())
        {
            this.UseTallBars(true);
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
            this.UseTallBars(false);
        }
        else
        {
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        // MaxX marks the cursor just after the start guard, where the left-half digits begin.
        GetBars().MaxX(this.Cursor());

        string Result;
        BarLayout Clip;
        // The first digit is never drawn; it only picks the parity rule for digits 2 to 6, e.g.
        // '4' selects parityRules[4].
        string parityRule = parityRules[int.Parse(Content()[0].ToString(), CultureInfo.InvariantCulture)];
        if (Ean13Encoder.AppendControl(Content()[1]))
        {
            this.Margin(initialXpos - oneXdim);
        }
        else if (Ean13Encoder.IsLowered(Content()[1]))
        {
            this.Margin(initialXpos + oneXdim);
        }

        // The digit at index 1 always uses an odd code, whatever the parity rule.
        Result = oddCodes[Content()[1]];

        this.AppendPattern(Result, ResourceStrings.GetString(1721517533)); //' add second number from left.

        // re-set the initial xpos
        this.Margin(initialXpos);

        // Indices 2 to 6 finish the left half using the parity rule and indices 7 to 11 use
        // rightCodes; the check digit at index 12 is drawn after the loop.
        for (i = 2; i < 12; i++)
        {
            if (i <= 6)
            {
                // parityRule[i - 2] maps index 2 to rule character 0 and index 6 to character 4.
                if (parityRule[i - 2] == 'B')
                {
                    if (Ean13Encoder.AppendControl(Content()[i]))
                    {
                        this.Margin(initialXpos + oneXdim);
                    }
                    else if (Ean13Encoder.IsLowered(Content()[i]))
                    {
                        this.Margin(initialXpos - oneXdim);
                    }

                    Result = evenCodes[Content()[i]];
                }
                else
                {
                    if (Ean13Encoder.AppendControl(Content()[i]))
                    {
                        this.Margin(initialXpos - oneXdim);
                    }
                    else if (Ean13Encoder.IsLowered(Content()[i]))
                    {
                        this.Margin(initialXpos + oneXdim);
                    }

                    Result = oddCodes[Content()[i]];
                }

                this.AppendPattern(Result, ResourceStrings.GetString(1721517533));
            }
            else
            {
                if (Ean13Encoder.AppendControl(Content()[i]))
                {
                    this.Margin(initialXpos + oneXdim);
                }
                else if (Ean13Encoder.IsLowered(Content()[i]))
                {
                    this.Margin(initialXpos - oneXdim);
                }

                Result = rightCodes[Content()[i]];
                this.AppendPattern(Result, ResourceStrings.GetString(1721521595));
            }


            // re-set the initial xpos
            this.Margin(initialXpos);
            // After index 6 the left half is done: MaxY records its end, the center guard follows,
            // and CenterX records where the right half starts.
            if (i == 6)
            {
                GetBars().MaxY(this.Cursor());

                    if (Centered())
                    {
                        this.UseTallBars(true);
                        this.AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                        this.UseTallBars(false);
                    }
                    else {
                        this.AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                    }

                    GetBars().CenterX(this.Cursor());
            }
        }

        if (Ean13Encoder.AppendControl(Content()[12]))
        {
            this.Margin(initialXpos + oneXdim);
        }
        else if (Ean13Encoder.IsLowered(Content()[12]))
        {
            this.Margin(initialXpos - oneXdim);
        }

        Result = rightCodes[Content()[12]];
        this.AppendPattern(Result, ResourceStrings.GetString(1721521595));
        // re-set the initial xpos
        this.Margin(initialXpos);

        // CenterY marks the end of the check digit before the end guard; Offset then records the
        // right edge after the end guard, which the stacking code below uses for width.
        GetBars().CenterY(this.Cursor());
        if (Centered())
        {
            this.UseTallBars(true);
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
            this.UseTallBars(false);
        }
        else
        {
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        GetBars().Offset(this.Cursor());

        // Any supplement mode other than None draws the inherited EncodeDigits supplement right
        // after the end guard, using SupplementText rather than supplementData.
        if (this.Caption() != Neodynamic.WinRT.Supplement.None)
        {
            this.EncodeDigits(SupplementText());
        }

        if (this.ShowGuard())
        {
            // With Inverted and ShowDigits both set, the text appends Tag to the content.
            if (this.Inverted() && ShowDigits())
                ((BarcodeBase)this).Caption((this.Tag() != null ? Content() + this.Tag().ToString() : Content()));
            else
                ((BarcodeBase)this).Caption(Content());
        }

        // The second symbol is built separately with the same NarrowWidth and WideRatio, then
        // merged into this layout.
        if (this.SupplementKind > 0)
        {
            BarcodeBase sBcr;
            sBcr = null;
            if (this.SupplementKind == 1)
            {
                //add EAN-5 Barcode

                try
                {
                    sBcr = new SequenceGenerator();
                    ((SequenceGenerator)sBcr).CurrentStage = 4;
                    sBcr.Content(this.supplementData);
                    sBcr.NarrowWidth(this.NarrowWidth());
                    sBcr.WideRatio(this.WideRatio());
                    sBcr.Build();
                    }
                catch {
                        // Any exception from the first encoder switches to kind 2, so the
                        // MicroPdf417Encoder path below still runs.
                        this.SupplementKind = 2;
                    }
            }

            if (this.SupplementKind == 2)
            {
                //add EAN-2 Barcode
                sBcr = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)sBcr).Columns = 4;
                sBcr.Content(this.supplementData);
                sBcr.NarrowWidth(this.NarrowWidth());
                sBcr.WideRatio(this.WideRatio());
                sBcr.Build();
            }


            // Nothing is merged when the second symbol produced no bars.
            if (sBcr.GetBars().GetBars().Count > 0)
            {
                // The EAN bars are moved aside into Clip so that the second symbol's bars come
                // first in the list and the EAN bars can be offset before being re-added.
                Clip = new BarLayout();
                Clip.GetBars().AddRange(GetBars().GetBars());
                this.GetBars().GetBars().Clear();

                BarcodeBounds clipSz;

                clipSz = sBcr.GetBars().GetBounds();

                // Horizontal offset for the EAN part: the second symbol's width minus the EAN
                // right edge minus one NarrowWidth; e.g. width 120, Offset 95 and NarrowWidth 1
                // give 24.
                UPCAWidth1 = clipSz.Width() - GetBars().Offset() - this.NarrowWidth();
                UPCAHeight = clipSz.Height();
                GetBars().GetBars().AddRange(sBcr.GetBars().GetBars());
                // Six small elements in three rows follow, stepping the second coordinate by
                // 2·NarrowWidth per row; the middle row sits one NarrowWidth further out on both
                // sides.
                GetBars().GetBars().Add(new ElementBounds(UPCAWidth1, UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(clipSz.Width() - 2 * this.NarrowWidth(), UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                UPCAHeight += 2 * this.NarrowWidth();
                GetBars().GetBars().Add(new ElementBounds(UPCAWidth1 - this.NarrowWidth(), UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(clipSz.Width() - this.NarrowWidth(), UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                UPCAHeight += 2 * this.NarrowWidth();

                GetBars().GetBars().Add(new ElementBounds(UPCAWidth1,UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(clipSz.Width() - 2 * this.NarrowWidth(),UPCAHeight, this.NarrowWidth(), 2 * this.NarrowWidth(), true));
                UPCAHeight += 2 * this.NarrowWidth();

                // Each EAN element is shifted by UPCAWidth1 and by the accumulated UPCAHeight,
                // which is clipSz.Height plus 6·NarrowWidth; with height 10 and NarrowWidth 1 that
                // is 16.
                for (i = 0; i < Clip.GetBars().Count; i++)
                {
                    bcrClip = Clip.GetBars()[i];
                    bcrClip.Left(bcrClip.Left() + UPCAWidth1);
                    bcrClip.Top(bcrClip.Top() + UPCAHeight);
                    Clip.GetBars()[i] = bcrClip;
                }

                GetBars().GetBars().AddRange(Clip.GetBars());

                // All seven markers move by the same horizontal offset so they keep pointing at
                // the shifted EAN bars; none of them takes the vertical shift.
                GetBars().CenterX(GetBars().CenterX() + UPCAWidth1);
                GetBars().MaxY(GetBars().MaxY() + UPCAWidth1);
                GetBars().MaxX(GetBars().MaxX() + UPCAWidth1);
                GetBars().Offset(GetBars().Offset() + UPCAWidth1);

                GetBars().CenterY(GetBars().CenterY() + UPCAWidth1);
                GetBars().MinY(GetBars().MinY() + UPCAWidth1);
                GetBars().MinX(GetBars().MinX() + UPCAWidth1);
            }
        }
    }

    private void InitializeTables()
    {
        // Indexed in BuildSymbol by Content()[0] parsed as a value from 0 to 9.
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
    /// Reports a checksum only when a second symbol is requested, not for the EAN check digit
    /// itself.
    /// </summary>
    public override bool HasChecksum()
    {
        return this.SupplementKind > 0;
    }
}
