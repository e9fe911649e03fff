/// <summary>
/// Builds a twelve-digit symbol on the Ean13Encoder base, with an optional second symbol stacked
/// with it. Build splits the content at '|' into main digits and compositeData, accepts 6, 11 or 12
/// digits (checking the last digit of a 12-digit value), and sets fallbackLevel to 0 when there is
/// no usable composite data. BuildBars brings the digits to twelve, draws guards and digits with
/// per-digit margin changes, records layout markers when Centered() is true and sets the caption.
/// When fallbackLevel is above 0 it builds the second symbol, places its bars first and shifts the
/// main bars by the second symbol's height plus three separator rows.
/// </summary>
internal sealed class PostnetBarcode : Ean13Encoder
{
    public PostnetBarcode() : base()
    { this.InitPatterns(); }

    /// <summary>
    /// Expression the main value must match before its length is checked.
    /// </summary>
    private static string digitsPattern = ResourceStrings.GetString(1721521519);

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518272));
        }

        // Only the first two '|' separated parts are used; a value without '|' leaves
        // compositeData empty.
        string[] parts = Content().Split('|');
        base.Content(parts[0]);
        this.compositeData = parts.Length > 1 ? parts[1] : string.Empty;

        if (BarcodeBase.IsMatch(base.Content(), digitsPattern))
        {
            // Accepted lengths are 6, 11 and 12 digits.
            if (base.Content().Length != 6 && (base.Content().Length < 11 || base.Content().Length > 12))
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1721521436));
            }

            // An 11-digit value gets its check digit appended in BuildBars; Inverted(true) lets
            // the caption step add Tag when ShowDigits() is true.
            if (base.Content().Length == 11)
            {
                this.Inverted(true);
            }
            else if (base.Content().Length != 6 && this.Caption(base.Content()) == false)
            {
                throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
            }
        }
        else
        {
            throw new System.ArgumentException(ResourceStrings.GetString(1721518253));
        }

        // fallbackLevel is forced to 0 when compositeData is empty or fails
        // Code128Barcode.CheckCharset; otherwise it keeps whatever value it already had.
        if (this.compositeData.Length > 0)
        {
            if (false == Code128Barcode.CheckCharset(this.compositeData))
            {
                this.fallbackLevel = 0;
            }
        }
        else
        {
            this.fallbackLevel = 0;
        }

        // base.Build runs before BuildBars appends any pattern.
        base.Build();

        BuildBars();
    }

    /// <summary>
    /// Recomputes the check digit over the first 11 digits and compares it with the 12th; any other
    /// length throws, so callers check the length first as Build does.
    /// </summary>
    public bool Caption(string aValue)
    {
        if (aValue.Length == 12)
        {
            char a = Ean13Encoder.CalculateCheckDigit(aValue.Substring(0, 11)).ToString()[0];

            return (a == aValue[11]);
        }

        throw new System.ArgumentException(ResourceStrings.GetString(1721501502));
    }

    protected void BuildBars()
    {
        BarcodeBase composite;
        int i;
        double dataWidth, quietZone, barWidth;
        BarLayout dataRectangles;

        // One thirteenth of the narrow width, added to or taken from the margin per digit; a
        // narrow width of 1.3 gives 0.1.
        var adjust = this.NarrowWidth() / 13.0;

        // barWidth saves the margin so it can be restored after every digit.
        barWidth = Margin();

        #region Generating MainBarcode        

        // An 11-digit value gains a computed check digit and a 6-digit value is expanded by
        // UpcEBarcode.ExpandSixDigitCode; the loop below reads twelve characters.
        if (Content().Length == 11)
        {
            Content(Content() + Ean13Encoder.CalculateCheckDigit(Content()));
        }
        else if (Content().Length == 6)
        {
            Content(UpcEBarcode.ExpandSixDigitCode(Content()));
        }

        // With Centered(), tall bars are on for the start guard and toggled at the marked
        // positions below; both branches draw the same guard pattern.
        if (Centered())
        {
            UseTallBars(true);
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }
        else
        {
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        string strValue = string.Empty;
        for (i = 0; i < 12; i++)
        {
            if (i <= 5)
            {
                // In the left half an AppendControl digit gets a narrower margin and an IsLowered
                // digit a wider one; the right half reverses the sign. With barWidth 2 and adjust
                // 0.1 an AppendControl digit is drawn with 1.9 on the left and 2.1 on the right.
                if (Ean13Encoder.AppendControl(Content()[i]))
                {
                    this.Margin(barWidth - adjust);
                }
                else if (Ean13Encoder.IsLowered(Content()[i]))
                {
                    this.Margin(barWidth + adjust);
                }

                strValue = leftPatterns[Content()[i]];

                // leftPatterns and rightPatterns hold the same strings; the mask argument is what
                // differs between the halves.
                this.AppendPattern(strValue, ResourceStrings.GetString(1721517533));

                // After the first digit with Centered(), tall bars end and the cursor is stored as
                // MaxX.
                if (i == 0 && Centered())
                {
                    this.UseTallBars(false);
                    this.GetBars().MaxX(Cursor());
                }
            }
            else
            {
                if (Ean13Encoder.AppendControl(Content()[i]))
                {
                    this.Margin(barWidth + adjust);
                }
                else if (Ean13Encoder.IsLowered(Content()[i]))
                {
                    this.Margin(barWidth - adjust);
                }

                strValue = rightPatterns[Content()[i]];

                // Before the last digit with Centered(), the cursor is stored as CenterY and tall
                // bars resume for that digit.
                if (i == 11 && Centered())
                {
                    this.GetBars().CenterY(Cursor());
                    this.UseTallBars(true);
                }

                this.AppendPattern(strValue, ResourceStrings.GetString(1721521595));
            }

            // The margin is restored after every digit, so adjustments never add up across digits.
            this.Margin(barWidth);

            // After the sixth digit the centre pattern is drawn; with Centered() the cursor is
            // stored as MaxY before it and CenterX after it, and the pattern itself uses tall
            // bars.
            if (i == 5)
            {
                if (Centered())
                {
                    GetBars().MaxY(Cursor());
                    this.UseTallBars(true);
                    this.AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                    this.UseTallBars(false);
                    GetBars().CenterX(Cursor());
                }
                else
                {
                    this.AppendPattern(ResourceStrings.GetString(1721521588), ResourceStrings.GetString(1721521568));
                }
            }
        }

        // End guard; with Centered(), tall bars still on from the last digit are turned off
        // afterwards.
        if (Centered())
        {
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
            this.UseTallBars(false);
        }
        else
        {
            this.AppendPattern(ResourceStrings.GetString(1721521559), ResourceStrings.GetString(1721521537));
        }

        // Offset records where the main symbol ends; the composite step uses it to compute
        // quietZone.
        this.GetBars().Offset(Cursor());

        #endregion
        //End of Generating MainBarcode

        if (this.Caption() != 0)
        {
            // Supplementary digits are encoded only when Caption() returns a nonzero value.
            this.EncodeDigits(this.SupplementText());
        }

        #region "if HRE is selected, complete HRE"
        if (this.ShowGuard())
        {
            // Tag is added only when Inverted() and ShowDigits() are true and Tag is not null. The
            // casts make Caption resolve to the BarcodeBase setter, not the Caption(string)
            // declared here, which would throw for lengths other than 12.
            if (this.Inverted() && this.ShowDigits())
            {
                ((BarcodeBase)this).Caption(Tag() != null ? base.Content() + Tag().ToString() : base.Content());
            }
            else
            {
                ((BarcodeBase)this).Caption(base.Content());
            }
        }
        #endregion

        //Secondary 2D Barcode 
        if (this.fallbackLevel > 0)
        {
            // Level 1 tries SequenceGenerator at stage 4 and drops to level 2 on any exception;
            // level 2 uses MicroPdf417Encoder with four columns. Both take the main symbol's
            // narrow width and wide ratio.
            composite = null;

            if (this.fallbackLevel == 1)
            {
                try
                {
                    composite = new SequenceGenerator();
                    ((SequenceGenerator)composite).CurrentStage = 4;
                    composite.Content(compositeData);
                    composite.NarrowWidth(NarrowWidth());
                    composite.WideRatio(WideRatio());

                    composite.Build();
                }
                catch
                {
                    // The drop to level 2 is stored in the field, so later builds of this object
                    // with the same composite data go straight to MicroPdf417Encoder.
                    this.fallbackLevel = 2;
                }
            }

            if (this.fallbackLevel == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).Columns = 4;
                composite.Content(compositeData);
                composite.NarrowWidth(NarrowWidth());
                composite.WideRatio(WideRatio());

                composite.Build();
            }

            //Reposition the 2D Barcode
            //First, move it to the quietzone on the right
            if (composite.GetBars().GetBars().Count > 0)
            {
                // The main bars are set aside and cleared so the composite bars come first in the
                // list; the main bars are added back after being shifted.
                dataRectangles = new BarLayout();
                dataRectangles.GetBars().AddRange(GetBars().GetBars());

                GetBars().GetBars().Clear();

                var secondBarcodeRightMost = composite.GetBars().GetBounds();

                // Example: composite width 100, Offset 60 and NarrowWidth 1 give quietZone = 100 -
                // 60 - 1 = 39.
                quietZone = (secondBarcodeRightMost.Width() - GetBars().Offset()) - NarrowWidth();

                // dataWidth starts at the composite height and grows by 2 * NarrowWidth after each
                // of three separator rows, ending at height + 6 * NarrowWidth.
                dataWidth = secondBarcodeRightMost.Height();

                GetBars().GetBars().AddRange(composite.GetBars().GetBars());

                // Each row adds two elements, one near quietZone and one near the composite's
                // right edge; the middle row sits one narrow width further out on both sides. With
                // width 100 and NarrowWidth 1 the first arguments are 39 and 98, then 38 and 99,
                // then 39 and 98.
                GetBars().GetBars().Add(new ElementBounds(quietZone, dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(secondBarcodeRightMost.Width() - (2.0 * NarrowWidth()), dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                dataWidth += 2.0 * NarrowWidth();

                GetBars().GetBars().Add(new ElementBounds(quietZone - NarrowWidth(), dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(secondBarcodeRightMost.Width() - NarrowWidth(), dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                dataWidth += 2.0 * NarrowWidth();

                GetBars().GetBars().Add(new ElementBounds(quietZone, dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                GetBars().GetBars().Add(new ElementBounds(secondBarcodeRightMost.Width() - (2.0 * NarrowWidth()), dataWidth, NarrowWidth(), 2.0 * NarrowWidth(), true));
                dataWidth += 2.0 * NarrowWidth();

                // Every main bar is moved by quietZone through Left and by the final dataWidth
                // through Top; a composite height of 20 with NarrowWidth 1 gives a shift of 26.
                // Each element is written back into the list after the change.
                for (i = 0; i < dataRectangles.GetBars().Count; i++)
                {
                    ElementBounds pixel;
                    pixel = dataRectangles.GetBars()[i];

                    pixel.Left(pixel.Left() + quietZone);
                    pixel.Top(pixel.Top() + dataWidth);

                    dataRectangles.GetBars()[i] = pixel;
                }

                GetBars().GetBars().AddRange(dataRectangles.GetBars());

                // All seven layout markers are shifted by quietZone.
                GetBars().CenterX(GetBars().CenterX() + quietZone);
                GetBars().MaxY(GetBars().MaxY() + quietZone);
                GetBars().MaxX(GetBars().MaxX() + quietZone);
                GetBars().Offset(GetBars().Offset() + quietZone);
                GetBars().CenterY(GetBars().CenterY() + quietZone);
                GetBars().MinY(GetBars().MinY() + quietZone);
                GetBars().MinX(GetBars().MinX() + quietZone);
            }
        }
        //End of Secondary 2D Barcode
    }

    /// <summary>
    /// Both tables map only the digits '0' to '9', so any other character throws
    /// KeyNotFoundException in BuildBars.
    /// </summary>
    private void InitPatterns()
    {
        leftPatterns = new System.Collections.Generic.Dictionary<char, string>();

        leftPatterns.Add('0', ResourceStrings.GetString(1721517477));
        leftPatterns.Add('1', ResourceStrings.GetString(1721517150));
        leftPatterns.Add('2', ResourceStrings.GetString(1721517131));
        leftPatterns.Add('3', ResourceStrings.GetString(1721517124));
        leftPatterns.Add('4', ResourceStrings.GetString(1721517169));
        leftPatterns.Add('5', ResourceStrings.GetString(1721517162));
        leftPatterns.Add('6', ResourceStrings.GetString(1721517159));
        leftPatterns.Add('7', ResourceStrings.GetString(1721521188));
        leftPatterns.Add('8', ResourceStrings.GetString(1721521361));
        leftPatterns.Add('9', ResourceStrings.GetString(1721517072));

        rightPatterns = new System.Collections.Generic.Dictionary<char, string>();

        rightPatterns.Add('0', ResourceStrings.GetString(1721517477));
        rightPatterns.Add('1', ResourceStrings.GetString(1721517150));
        rightPatterns.Add('2', ResourceStrings.GetString(1721517131));
        rightPatterns.Add('3', ResourceStrings.GetString(1721517124));
        rightPatterns.Add('4', ResourceStrings.GetString(1721517169));
        rightPatterns.Add('5', ResourceStrings.GetString(1721517162));
        rightPatterns.Add('6', ResourceStrings.GetString(1721517159));
        rightPatterns.Add('7', ResourceStrings.GetString(1721521188));
        rightPatterns.Add('8', ResourceStrings.GetString(1721521361));
        rightPatterns.Add('9', ResourceStrings.GetString(1721517072));
    }

    private System.Collections.Generic.Dictionary<char, string> leftPatterns;
    private System.Collections.Generic.Dictionary<char, string> rightPatterns;
    /// <summary>
    /// 1 tries SequenceGenerator first, 2 uses MicroPdf417Encoder; Build may reset the value to 0.
    /// </summary>
    internal short fallbackLevel; //Used for Secondary Components (0: none)
    private string compositeData = string.Empty; //Used for Secondary Components

    public override bool HasChecksum()
    {
        // Because Build can reset fallbackLevel to 0, the answer can change after Build runs.
        return (this.fallbackLevel > 0);
    }
}
