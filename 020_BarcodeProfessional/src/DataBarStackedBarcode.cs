/*
 * Draws a two-row stacked linear symbol. The numeric value is turned into a string of element
 * widths and split in half. The upper half becomes a five-module-high row, the lower half a
 * seven-module-high row, and a one-module separator row between them is derived from both rows'
 * module patterns. All drawing goes through the inherited X position, AddBar and barCollection, so
 * each row resets X before it starts. When CompositeType is positive, a component built from
 * CompositeData is placed above the rows. A separator under it is derived from the upper row's
 * module string recorded during drawing.
 */
using Neodynamic.WebControls.BarcodeProfessional;
using System.Collections.Generic;
using System.Text;

internal sealed class DataBarStackedBarcode : SymbolBase
{
    /// <summary>
    /// Returns 2; BuildBars also passes this value as the composite encoder's ColumnCount.
    /// </summary>
    protected override short GetEncodingId()
    {
        return 2;
    }

    protected override void BuildBars()
    {
        IsComposite = CompositeType > 0;
        string digits;
        // With a composite, a resource-string prefix goes in front of the 13 zero-padded digits.
        // The caption step later skips the first character when the text has 14 characters.
        if (IsComposite)
        {
            digits = string.Concat(ResourceStrings.GetString(-809524735), GetValueText().PadLeft(13, '0'));
        }
        else
        {
            digits = GetValueText().PadLeft(13, '0');
        }

        // long.Parse throws on non-digit text or on a value beyond the range of long.
        long value = long.Parse(digits);
        string pattern = EncodeValue(value);
        // The element string is split at its midpoint, and each half gets the same resource string
        // at its inner end. Each half is then turned into a binary module string, with a different
        // EncodeBinaryPattern flag for each half.
        int length = pattern.Length / 2;
        string leftHalf = string.Concat(pattern.Substring(0, length), ResourceStrings.GetString(-809533308));
        string rightHalf = string.Concat(ResourceStrings.GetString(-809533308), pattern.Substring(length));
        string leftBinary = EncodeBinaryPattern(leftHalf, false);
        string rightBinary = EncodeBinaryPattern(rightHalf, true);
        StringBuilder separator = new StringBuilder();
        length = leftBinary.Length;
        separator.Append('0');
        // Where both rows agree, a separator module is their opposite; otherwise it flips the
        // previous separator module. For example, left '1' and right '1' give '0', left '0' and
        // right '0' give '1', and left '1' over right '0' after a separator '1' gives '0'.
        // rightBinary is read at every index of leftBinary.
        for (int i = 1; i < length; i++)
        {
            if (leftBinary[i] == rightBinary[i])
            {
                separator.Append(leftBinary[i] == '1' ? '0' : '1');
            }
            else
            {
                separator.Append(separator[i - 1] == '1' ? '0' : '1');
            }
        }

        // The four modules at each end are forced light, which needs a row of at least four
        // modules.
        for (int i = 0; i < 4; i++)
        {
            separator[i] = '0';
            separator[length - (i + 1)] = '0';
        }

        string separatorPattern = separator.ToString();
        // With a module width of 1, the upper row spans 0 to 5, the separator 5 to 6 and the lower
        // row 6 to 13.
        double upperHeight = 5d * GetModuleWidth();
        double lowerHeight = 7d * GetModuleWidth();
        double separatorHeight = GetModuleWidth();
        StringBuilder upperModules = new StringBuilder();
        bool isBar = true;
        // The upper row starts one module in and skips the first element character. Each character
        // minus '0' is an element's width in modules, and elements alternate bar and space,
        // starting with a bar.
        SetXPosition(GetModuleWidth());
        for (int i = 1; i < leftHalf.Length; i++)
        {
            AddBar(isBar, GetModuleWidth() * ((byte)leftHalf[i] - 48), upperHeight, 0d);
            // Records the row as a resource string padded right to the element width with '1' for
            // a bar or '0' for a space. The composite separator later reads it one character per
            // module.
            upperModules.Append(isBar ? ResourceStrings.GetString(-809524735).PadRight((byte)leftHalf[i] - 48, '1') : ResourceStrings.GetString(-809520134).PadRight((byte)leftHalf[i] - 48, '0'));
            isBar = !isBar;
        }

        SetXPosition(0d);
        for (int i = 0; i < length; i++)
        {
            // Without bar spacing, every separator module is drawn through AddBar. With spacing,
            // only dark modules become rectangles, raised by the spacing and one spacing taller. A
            // rectangle is widened by the spacing only where the next module is light, which ends
            // the run, so X is advanced by hand.
            if (GetBarSpacing() == 0d)
            {
                AddBar(separatorPattern[i] == '1', GetModuleWidth(), separatorHeight, upperHeight);
            }
            else
            {
                if (separatorPattern[i] == '1')
                {
                    if (i < length - 1 && separatorPattern[i + 1] == '1')
                    {
                        barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), upperHeight - GetBarSpacing(), GetModuleWidth(), GetModuleWidth() + GetBarSpacing()));
                    }
                    else
                    {
                        barCollection.GetRectangles().Add(new ModuleRectangle(GetXPosition(), upperHeight - GetBarSpacing(), GetModuleWidth() + GetBarSpacing(), GetModuleWidth() + GetBarSpacing()));
                    }
                }

                SetXPosition(GetXPosition() + GetModuleWidth());
            }
        }

        // Unlike the upper row, the lower row starts at X 0 and draws every element character,
        // starting with a bar.
        SetXPosition(0d);
        isBar = true;
        for (int i = 0; i < rightHalf.Length; i++)
        {
            AddBar(isBar, GetModuleWidth() * ((byte)rightHalf[i] - 48), lowerHeight, separatorHeight + upperHeight);
            isBar = !isBar;
        }

        if (GetShowChecksum())
        {
            int start = 0;
            // A 14-character composite text drops its first character, so the caption shows 13
            // digits plus their EAN check digit after a resource-string prefix.
            if (digits.Length == 14)
            {
                start = 1;
            }

            string captionDigits = digits.Substring(start, 13);
            SetCustomText(string.Concat(ResourceStrings.GetString(-809526994), captionDigits, BarcodeSymbology.ComputeEanCheckDigit(captionDigits).ToString()));
        }

        // Type 1 builds the component with CompositeEncoderA, and type 2 builds it with
        // MicroPdf417Encoder3. The encoder's properties are copied into this symbol's properties.
        if (CompositeType > 0)
        {
            BarcodeSymbology composite = null;
            if (CompositeType == 1)
            {
                try
                {
                    CompositeEncoderA stacked = new CompositeEncoderA();
                    composite = stacked;
                    stacked.ColumnCount = GetEncodingId();
                    composite.SetValueText(CompositeData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.ResetBarCollection();
                    if (composite.GetProperties().Count > 0)
                    {
                        foreach (object key in composite.GetProperties().Keys)
                        {
                            GetProperties().Add(key, composite.GetProperties()[key]);
                        }
                    }
                }
                catch
                {
                    // Any exception from the first encoder falls through to the second, and
                    // CompositeType stays 2 afterwards.
                    CompositeType = 2;
                }
            }

            if (CompositeType == 2)
            {
                MicroPdf417Encoder3 micro = new MicroPdf417Encoder3();
                composite = micro;
                micro.ColumnCount = GetEncodingId();
                composite.SetValueText(CompositeData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.ResetBarCollection();
                if (composite.GetProperties().Count > 0)
                {
                    foreach (object key in composite.GetProperties().Keys)
                    {
                        GetProperties().Add(key, composite.GetProperties()[key]);
                    }
                }
            }

            if (composite.GetBarCollection().GetRectangles().Count > 0)
            {
                // The linear rectangles are set aside and the collection is emptied, so the
                // component can be drawn first.
                BarCollection linearLayout = new BarCollection();
                linearLayout.GetRectangles().AddRange(GetBarCollection().GetRectangles());
                GetBarCollection().GetRectangles().Clear();
                SymbolMetrics compositeBounds = composite.GetBarCollection().GetSize();
                linearLayout.GetSize();
                double offsetX = GetModuleWidth();
                double compositeHeight = compositeBounds.GetHeight();
                // The component moves one module right, and the linear rows move down by its
                // height plus one module, which leaves room for a one-module separator row.
                for (int i = 0; i < composite.GetBarCollection().GetRectangles().Count; i++)
                {
                    ModuleRectangle item = composite.GetBarCollection().GetRectangles()[i];
                    item.SetLeft(item.GetLeft() + offsetX);
                    composite.GetBarCollection().GetRectangles()[i] = item;
                }

                GetBarCollection().GetRectangles().AddRange(composite.GetBarCollection().GetRectangles());
                for (int i = 0; i < linearLayout.GetRectangles().Count; i++)
                {
                    ModuleRectangle item = linearLayout.GetRectangles()[i];
                    item.SetTop(item.GetTop() + (compositeHeight + GetModuleWidth()));
                    linearLayout.GetRectangles()[i] = item;
                }

                GetBarCollection().GetRectangles().AddRange(linearLayout.GetRectangles());
                // The separator starts at X 5 modules, reading upper-row modules 4 to length-5.
                // Outside indices 18 to 32, each light module gets a dark module below it. Inside
                // that range, light modules alternate dark and light, restarting dark after each
                // bar. For example, '1','0','0','0' gives nothing, dark, light, dark.
                double x = 5d * GetModuleWidth();
                for (int i = 4; i < upperModules.Length - 4; i++)
                {
                    if (i <= 17 && upperModules[i] == '0')
                    {
                        GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }
                    else if (i > 17 && i <= 32)
                    {
                        if (upperModules[i] == '0' && upperModules[i - 1] == '1')
                        {
                            isBar = true;
                        }

                        if (upperModules[i] == '0' & isBar)
                        {
                            GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                        }

                        if (upperModules[i] == '0')
                        {
                            isBar = !isBar;
                        }
                    }
                    else if (i > 32 && upperModules[i] == '0')
                    {
                        GetBarCollection().GetRectangles().Add(new ModuleRectangle(x, compositeHeight, GetModuleWidth(), GetModuleWidth(), true));
                    }

                    x += GetModuleWidth();
                }
            }
        }
    }
}
