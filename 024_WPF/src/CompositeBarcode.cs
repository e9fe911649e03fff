/*
 * Combines a stacked part and a linear part into one element list. The text is split on '|': the
 * first piece is encoded by a Code39Encoder and the second, if present, by a MicroPdf417Barcode.
 * Any further pieces are ignored. Rectangles from both encoders are shifted into place, with the
 * linear part moved down by the stacked part's height, and copied into this instance's list. Five
 * bars from a second run of the linear encoder are then added to its right. compositeModuleWidth
 * and compositeBarHeight size only the stacked part.
 */
using Neodynamic.WPF;
using System;

internal sealed class CompositeBarcode : BarcodeSymbology
{
    private double compositeModuleWidth;
    private double compositeBarHeight;
    private static string linearPattern = StringTable.GetCachedString(-809506526);
    private static string compositePattern = StringTable.GetCachedString(-809515586);

    public double ModuleWidth()
    {
        return this.compositeModuleWidth;
    }

    public void SetModuleWidth3(double value)
    {
        this.compositeModuleWidth = value;
    }

    public double BarHeight()
    {
        return this.compositeBarHeight;
    }

    public void SetBarHeight2(double value)
    {
        this.compositeBarHeight = value;
    }

    internal override void ResetElements()
    {
        if ((base.GetText() == null) || (base.GetText().Length == 0))
        {
            throw new BarcodeException(10000);
        }
        Code39Encoder linear = null;
        MicroPdf417Barcode composite = null;
        int index = 0;
        double offsetY = 0.0;
        string[] parts = base.GetText().Split(new char[] { '|' });
        string linearText = parts[0];
        string compositeText = (parts.Length > 1) ? parts[1] : string.Empty;
        if (!BarcodeSymbology.MatchesPattern(linearText, linearPattern))
        {
            throw new BarcodeException(11000);
        }
        if ((compositeText.Length > 0) && !BarcodeSymbology.MatchesPattern(compositeText, compositePattern))
        {
            throw new BarcodeException(11000);
        }
        base.ResetElements();
        offsetY = 0.0;
        if (compositeText.Length > 0)
        {
            // Commas become character 0x1d only after validation, so the regex still sees the
            // commas.
            compositeText = compositeText.Replace(',', (char) 0x1d);
            composite = new MicroPdf417Barcode();
            composite.SetText(compositeText);
            composite.SetModuleWidth(this.ModuleWidth());
            // The wide ratio is BarHeight()/ModuleWidth(); for example, ModuleWidth 1 and
            // BarHeight 3 give a ratio of 3.
            composite.SetWideRatio(this.BarHeight() / this.ModuleWidth());
            composite.ResetElements();
            int compositeCount = composite.EnsureElements().GetItems().Count;
            for (index = 0; index < compositeCount; index++)
            {
                Rect2 rect = composite.EnsureElements().GetItems()[index];
                // Each stacked rectangle moves right by one base module width.
                composite.EnsureElements().GetItems()[index] = new Rect2(rect.GetX() + base.GetModuleWidth(), rect.GetY(), rect.GetWidth(), rect.GetHeight(), rect.GetFlag());
            }
            base.EnsureElements().GetItems().AddRange(composite.EnsureElements().GetItems());
            int rows = (int) composite.GetProperties()[StringTable.GetCachedString(-809524650)];
            // Stacked height plus a one-module gap: module width 1 × ratio 3 × 10 rows + base
            // module width 1 = 31.
            offsetY = (composite.GetModuleWidth() * composite.GetWideRatio()) * ((double) rows) + base.GetModuleWidth();
        }
        linear = new Code39Encoder();
        linear.SetText(linearText);
        linear.SetModuleWidth(base.GetModuleWidth());
        linear.SetWideRatio(base.GetWideRatio());
        linear.SetBarHeight(base.GetBarHeight());
        linear.SetInverted(false);
        linear.ResetElements();
        if (offsetY > 0.0)
        {
            int linearCount = linear.EnsureElements().GetItems().Count;
            for (index = 0; index < linearCount; index++)
            {
                Rect2 rect = linear.EnsureElements().GetItems()[index];
                linear.EnsureElements().GetItems()[index] = new Rect2(rect.GetX(), rect.GetY() + offsetY, rect.GetWidth(), rect.GetHeight(), rect.GetFlag());
            }
        }
        base.EnsureElements().GetItems().AddRange(linear.EnsureElements().GetItems());
        double startX = linear.EnsureElements().ComputeBounds().GetCoordX();
        linear.SetXPosition(0.0);
        // The encoder is reused with new text and a bar height 25% larger. Items 5 to 9 of that
        // run are copied, so the run must produce at least ten rectangles.
        linear.SetText(StringTable.GetCachedString(-809520437));
        double extraHeight = 0.25;
        linear.SetBarHeight(linear.GetBarHeight() * (1.0 + extraHeight));
        linear.ResetElements();
        double gap = 10.0 * base.GetModuleWidth();
        for (index = 5; index < 10; index++)
        {
            Rect2 rect = linear.EnsureElements().GetItems()[index];
            // Copied bars keep their spacing relative to item 5 and start 10 base modules past
            // startX. They move up by half the extra height: with a base bar height of 40, the
            // shift is 40 × 0.25 / 2 = 5.
            base.EnsureElements().GetItems().Add(new Rect2(((startX + gap) + rect.GetX()) - linear.EnsureElements().GetItems()[5].GetX(), (rect.GetY() + offsetY) - ((base.GetBarHeight() * extraHeight) / 2.0), rect.GetWidth(), rect.GetHeight(), rect.GetFlag()));
        }
        this.EncodeSymbols();
    }

    /// <summary>
    /// Empty: every rectangle is placed in ResetElements before this is called.
    /// </summary>
    protected void EncodeSymbols()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExtended()
    {
        return true;
    }
}
