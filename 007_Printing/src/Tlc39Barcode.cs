/*
 * Builds a composite barcode layout from data written as linear|composite: an optional MicroPDF417
 * block on top, a Code 39 symbol below it, and a short extra bar group to the right. Each part is
 * laid out by its own encoder, and its bars are copied, shifted, into this symbol's layout. The
 * composite uses the two width fields here; the linear part uses the inherited module width, wide
 * ratio and bar height.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class Tlc39Barcode : BarcodeSymbology2
{
    private double _moduleWidth2;
    private double _wideBarWidth;

    private static string _linearPattern = ResourceStrings2.GetString(1460789190);
    private static string _compositePattern = ResourceStrings2.GetString(1460739769);

    public double GetModuleWidth2()
    {
        return this._moduleWidth2;
    }

    public void SetModuleWidth2(double value)
    {
        this._moduleWidth2 = value;
    }

    public double GetWideBarWidth()
    {
        return this._wideBarWidth;
    }

    public void SetWideBarWidth(double value)
    {
        this._wideBarWidth = value;
    }

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        // Text before the first '|' is the linear data and text after it the composite; anything
        // past a second '|' is dropped.
        string[] parts = GetBarcodeData().Split(new char[] { '|' });
        string linearData = parts[0];
        string compositeData = parts.Length > 1 ? parts[1] : string.Empty;

        if (!IsMatchPattern(linearData, _linearPattern))
            throw new BarcodeException(11000);

        if (compositeData.Length > 0 && !IsMatchPattern(compositeData, _compositePattern))
            throw new BarcodeException(11000);

        base.InitializeLayout();

        double offsetY = 0d;

        if (compositeData.Length > 0)
        {
            // Commas in the composite data become the group separator U+001D.
            compositeData = compositeData.Replace(',', '\u001D');

            MicroPdf417Encoder composite = new MicroPdf417Encoder();
            composite.SetBarcodeData(compositeData);
            composite.SetModuleWidth(GetModuleWidth2());
            // The wide ratio is derived from the two widths; a wide bar of 0.03 and a module of
            // 0.01 give 3.
            composite.SetWideRatio(GetWideBarWidth() / GetModuleWidth2());
            composite.InitializeLayout();

            int count = composite.GetLayoutOrCreate().GetBars().Count;
            // Composite bars move right by one module of this symbol.
            for (int i = 0; i < count; i++)
            {
                BoundingBox box = composite.GetLayoutOrCreate().GetBars()[i];
                composite.GetLayoutOrCreate().GetBars()[i] = new BoundingBox(box.GetLeft() + GetModuleWidth(), box.GetTop(), box.GetWidth(), box.GetHeight(), box.GetIsVisible());
            }

            GetLayoutOrCreate().GetBars().AddRange(composite.GetLayoutOrCreate().GetBars());

            int rows = (int)composite.GetAttributes()[ResourceStrings2.GetString(1460770911)];
            // The linear part starts below the composite block plus a one-module gap. For example,
            // module 0.01, ratio 3 and 4 rows give 0.12, plus 0.01 when this symbol's module is
            // also 0.01, so 0.13.
            offsetY = composite.GetModuleWidth() * composite.GetWideRatio() * rows + GetModuleWidth();
        }

        Code39Encoder linear = new Code39Encoder();
        linear.SetBarcodeData(linearData);
        linear.SetModuleWidth(GetModuleWidth());
        linear.SetWideRatio(GetWideRatio());
        linear.SetBarHeight(GetBarHeight());
        linear.SetShowLabel(false);
        linear.InitializeLayout();

        if (offsetY > 0d)
        {
            int count = linear.GetLayoutOrCreate().GetBars().Count;
            for (int i = 0; i < count; i++)
            {
                BoundingBox box = linear.GetLayoutOrCreate().GetBars()[i];
                linear.GetLayoutOrCreate().GetBars()[i] = new BoundingBox(box.GetLeft(), box.GetTop() + offsetY, box.GetWidth(), box.GetHeight(), box.GetIsVisible());
            }
        }

        GetLayoutOrCreate().GetBars().AddRange(linear.GetLayoutOrCreate().GetBars());

        // Captured before the encoder is reused with new data below.
        double linearWidth = linear.GetLayoutOrCreate().GetBounds().GetWidth();

        linear.SetXPosition(0d);
        linear.SetBarcodeData(ResourceStrings2.GetString(1460766876));
        double extraHeight = 0.25;
        // The reused encoder lays out a second pattern from resource data with bars 25% taller.
        linear.SetBarHeight(linear.GetBarHeight() * (1d + extraHeight));
        linear.InitializeLayout();

        // The extra bars sit ten modules past the end of the linear symbol.
        double gap = 10d * GetModuleWidth();
        // Copies bars 5 to 9, so the reused layout needs at least ten bars. Bar 5's left edge
        // lands at linearWidth + gap, and tops move up by an eighth of this symbol's bar height,
        // half of the added 25%.
        for (int i = 5; i < 10; i++)
        {
            BoundingBox box = linear.GetLayoutOrCreate().GetBars()[i];
            BoundingBox first = linear.GetLayoutOrCreate().GetBars()[5];
            GetLayoutOrCreate().GetBars().Add(new BoundingBox(linearWidth + gap + box.GetLeft() - first.GetLeft(), box.GetTop() + offsetY - GetBarHeight() * extraHeight / 2d, box.GetWidth(), box.GetHeight(), box.GetIsVisible()));
        }

        DoEncode();
    }

    /// <summary>
    /// Encodes the barcode.
    /// </summary>
    protected void DoEncode()
    {
        

    }

    public override bool SupportsChecksum()
    {
        return true;
    }

}
#pragma warning restore
