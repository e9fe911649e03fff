/*
 * Builds a two-row symbol with a one-module separator row between the rows, and can place an
 * add-on symbol above it. BuildBars turns the padded code into a digit string through Encode and
 * splits it into an early half and a late half. The early half is drawn as the top row and the
 * late half as the bottom row. The separator bits come from comparing the EncodeDigits patterns of
 * the two halves. When CompositeLevel is positive, a FullPageLayout or BlockEncoder add-on is
 * built from secondaryData, the main bars are pushed down beneath it, and the gap is filled with
 * linkage modules taken from the early row's runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


// GS1 DataBar Stacked. Ported from part 007.
internal sealed class Ean13Barcode : DataBarSymbol
{
    #region Symbology class implementation

    /// <summary>
    /// Passed to the add-on as its Options or Density value when a composite is built.
    /// </summary>
    protected override short WeightCount
	{
		get { return 2; }
	}

    protected override void BuildBars()
    {
        // Composite mode is any positive CompositeLevel. Mode 1 tries PDF417 first, and mode 2 goes
        // straight to the fallback add-on.
        isComposite = CompositeLevel > 0;
        // In composite mode ean has a resource-string prefix in front of the 13 padded digits; the
        // caption step below skips the first character when ean is 14 long.
        string ean;
        if (isComposite)
        {
            ean = ResourceStrings2.GetString(1460770816) + GetCode().PadLeft(13, '0');
        }
        else
        {
            ean = GetCode().PadLeft(13, '0');
        }

        // The attribute records the plain padded code, without the composite prefix.
        GetAttributes()[ResourceStrings2.GetString(1460773040)] = GetCode().PadLeft(13, '0');

        // long.Parse throws if ean is not a digit string that fits in a long.
        long eanLong = long.Parse(ean);
        string eanZeroFilled = Encode(eanLong);

        // The split point is half the encoded length rounded down, so with an odd length the extra
        // character goes to late.
        int twelveDigits = (eanZeroFilled.Length / 2);
        string early = eanZeroFilled.Substring(0, twelveDigits) + ResourceStrings2.GetString(1460774686);
        string late = ResourceStrings2.GetString(1460774686) + eanZeroFilled.Substring(twelveDigits);

        // The two halves are encoded with different flags. The separator loop compares them
        // position by position up to zebraEarly's length, so zebraLate must be at least that long.
        string zebraEarly = EncodeDigits(early, false);
        string zebraLate = EncodeDigits(late, true);

        StringBuilder backPattern = new StringBuilder();
        twelveDigits = zebraEarly.Length;
        //start symbol:
        backPattern.Append('0'); //single space

        // Where both rows hold the same bit, the separator bit is its inverse; where they differ,
        // it is the inverse of the previous separator bit. Example: both '1' gives '0'; rows that
        // differ after a '0' give '1'.
        for (int i = 1; i < twelveDigits; i++)
        {
            //opposite
            if (zebraEarly[i] == zebraLate[i])
            {
                backPattern.Append((zebraEarly[i] == '1' ? '0' : '1'), 1);
            }
            else //same: reverse the previous bit
            {
                backPattern.Append((backPattern[i - 1] == '1' ? '0' : '1'), 1);
            }
        }

        //overwrite start and stop guard bit pairs
        for (int i = 0; i < 4; i++)
        {
            // This needs at least eight separator bits to keep the two four-bit ranges apart.
            backPattern[i] = '0';
            backPattern[twelveDigits - (i + 1)] = '0';
        }

        string pattern = backPattern.ToString();

        // Row geometry in module widths, taking AddModule's third and fourth arguments as height
        // and y, as the scaled Bar below does: top row 5 tall at y 0, separator 1 tall at y 5,
        // bottom row 7 tall at y 6.
        double nextX = 5 * GetModuleWidth();
        double extraWidth = 7 * GetModuleWidth();
        double guardHeight = GetModuleWidth();

        //draw the early section
        StringBuilder charPattern = new StringBuilder();
        bool flag = true;

        // The top row starts one module in and skips early[0]. Each following digit is a run width
        // in modules, alternating dark and light and starting dark. charPattern keeps the same
        // runs as '1' and '0' characters for the linkage scan at the end.
        SetX(GetModuleWidth());
        for (int i = 1; i < early.Length; i++)
        {
            //push the early part of the string
            AddModule(flag, GetModuleWidth() * ((byte)early[i] - '0'), nextX, 0);
            charPattern.Append(flag ? ResourceStrings2.GetString(1460770816).PadRight((byte)early[i] - '0', '1') : ResourceStrings2.GetString(1460767125).PadRight((byte)early[i] - '0', '0'));

            flag = !flag;
        }

        SetX(0);

        for (int i = 0; i < twelveDigits; i++)
        {
            // With a nonzero scale, each dark separator bit becomes a Bar raised by the scale and
            // made taller by it. A bar is also widened by the scale unless the next bit is dark,
            // so only the last bar of a dark run overhangs.
            if (GetScale() == 0)
            {
                AddModule(pattern[i] == '1', GetModuleWidth(), guardHeight, nextX);
            }
            else
            {
                if (pattern[i] == '1')
                {
                    if (i < twelveDigits - 1 && pattern[i + 1] == '1')
                    {
                        layout.GetBars().Add(new Bar(GetX(), nextX - GetScale(), GetModuleWidth(), GetModuleWidth() + GetScale()));
                    }
                    else
                    {
                        layout.GetBars().Add(new Bar(GetX(), nextX - GetScale(), GetModuleWidth() + GetScale(), GetModuleWidth() + GetScale()));
                    }
                }

                SetX(GetX() + GetModuleWidth());
            }
        }

        //draw the late section of the string
        SetX(0);
        flag = true;
        // Unlike the top row, the bottom row draws every character of late, from index 0.
        for (int i = 0; i < late.Length; i++)
        {
            AddModule(flag, GetModuleWidth() * ((byte)late[i] - '0'), extraWidth, guardHeight + nextX);
            flag = !flag;
        }

        if (GetShowCaption())
        {
            int textLength = 0;
            // The caption is the 13 characters after any composite prefix plus their GTIN check
            // digit. Example: code 123 without composite gives 0000000000123 followed by that
            // digit.
            if (ean.Length == 14)
                textLength = 1;
            string outputText = ean.Substring(textLength, 13);

            SetHumanReadableText(ResourceStrings2.GetString(1460773009) + outputText + BarcodeBase3.CalculateGtinCheckDigit(outputText).ToString(CultureInfo.InvariantCulture));
        }


        if (CompositeLevel > 0)
        {
            // Level 1 tries FullPageLayout, and any exception there switches to level 2, so
            // BlockEncoder also serves as the fallback. The add-on's attributes are merged into
            // this symbol's attributes.
            BarcodeBase3 addon1 = null;

            if (CompositeLevel == 1)
            {
                try
                {
                    addon1 = new FullPageLayout();
                    ((FullPageLayout)addon1).Options = WeightCount;
                    addon1.SetValue(secondaryData);
                    addon1.SetModuleWidth(GetModuleWidth());
                    addon1.SetMagnification(GetMagnification());
                    addon1.Validate();

                    if (addon1.GetAttributes().Count > 0)
                    {
                        foreach (object namePar in addon1.GetAttributes().Keys)
                        {
                            GetAttributes().Add(namePar, addon1.GetAttributes()[namePar]);
                        }
                    }
                }
                catch
                {
                    CompositeLevel = 2;
                }
            }

            if (CompositeLevel == 2)
            {
                addon1 = new BlockEncoder();
                ((BlockEncoder)addon1).Density = WeightCount;
                addon1.SetValue(secondaryData);
                addon1.SetModuleWidth(GetModuleWidth());
                addon1.SetMagnification(GetMagnification());
                addon1.Validate();

                if (addon1.GetAttributes().Count > 0)
                {
                    foreach (object namePar in addon1.GetAttributes().Keys)
                    {
                        GetAttributes().Add(namePar, addon1.GetAttributes()[namePar]);
                    }
                }
            }

            // The main bars are set aside, the add-on bars go in one module to the right, and the
            // main bars are pushed down by the add-on height plus one module, which leaves a
            // one-module gap starting at y = barHeight.
            if (addon1.GetCanvas().GetBars().Count > 0)
            {
                BarGroup addOnBarcode = new BarGroup();
                addOnBarcode.GetBars().AddRange(GetCanvas().GetBars());
                GetCanvas().GetBars().Clear();

                BarMetrics addOnBounds = addon1.GetCanvas().GetSize();
                addOnBarcode.GetSize();
                double symbolWidth = GetModuleWidth();
                double barHeight = addOnBounds.GetHeight();

                //Recalculate origins with reference to current symbol
                for (int i = 0; i < addon1.GetCanvas().GetBars().Count; i++)
                {
                    Bar currentBar = addon1.GetCanvas().GetBars()[i];
                    currentBar.SetX(currentBar.GetX() + symbolWidth); //x position
                    addon1.GetCanvas().GetBars()[i] = currentBar;
                }

                GetCanvas().GetBars().AddRange(addon1.GetCanvas().GetBars());

                for (int i = 0; i < addOnBarcode.GetBars().Count; i++)
                {
                    Bar currentBar = addOnBarcode.GetBars()[i];
                    currentBar.SetY(currentBar.GetY() + (barHeight + GetModuleWidth())); //y position
                    addOnBarcode.GetBars()[i] = currentBar;
                }

                GetCanvas().GetBars().AddRange(addOnBarcode.GetBars());

                // Linkage modules fill that gap, starting 5 modules in and skipping four
                // charPattern entries at each end. Outside positions 18 to 32, every light entry
                // gets a module. Inside that range, the flag is set on each dark-to-light step and
                // toggles on every light entry, so a run 000 after a 1 gets modules at its first
                // and third places.
                double shX = 5 * GetModuleWidth();

                for (int i = 4; i < charPattern.Length - 4; i++)
                {
                    if (i > 17 && i <= 32)
                    {
                        if (charPattern[i] == '0' && charPattern[i - 1] == '1')
                            flag = true;

                        if (charPattern[i] == '0' && flag)
                            GetCanvas().GetBars().Add(new Bar(shX, barHeight, GetModuleWidth(), GetModuleWidth(), true));

                        if (charPattern[i] == '0')
                            flag = !flag;
                    }
                    else
                    {
                        if (charPattern[i] == '0')
                            GetCanvas().GetBars().Add(new Bar(shX, barHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }

                    shX += GetModuleWidth();
                }
            }
        }

    }

    #endregion

}
