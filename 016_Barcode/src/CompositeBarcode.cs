using System;
using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

internal sealed class CompositeBarcode : BarcodeBase
{
    private double width;

    private double height;

    private static string primaryChars = ResourceStrings.bqj(-1709373455);

    private static string secondaryChars = ResourceStrings.bqj(-1709356497);

    public double GetWidth()
    {
        return this.width;
    }

    public void SetWidth(double width)
    {
        this.width = width;
    }

    public double GetHeight()
    {
        return this.height;
    }

    public void SetHeight(double height)
    {
        this.height = height;
    }

    internal override void Validate()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
        {
            throw new Neodynamic.SDK.Barcode.BarcodeException(10000);
        }
        // Text before the first '|' is the primary part and text after it the secondary part;
        // anything after a second '|' is ignored.
        string[] parts = this.GetText().Split(new char[]
        {
            '|'
        });
        string primary = parts[0];
        string secondary = (parts.Length > 1) ? parts[1] : string.Empty;
        if (!BarcodeBase.IsMatchPattern(primary, CompositeBarcode.primaryChars))
        {
            throw new Neodynamic.SDK.Barcode.BarcodeException(11000);
        }
        if (secondary.Length > 0 && !BarcodeBase.IsMatchPattern(secondary, CompositeBarcode.secondaryChars))
        {
            throw new Neodynamic.SDK.Barcode.BarcodeException(11000);
        }
        base.Validate();
        double offsetY = 0.0;
        if (secondary.Length > 0)
        {
            // Commas in the secondary text become GS (0x1D) separators before the stacked code is
            // built.
            secondary = secondary.Replace(',', '\u001d');
            MicroPdf417Barcode stacked = new MicroPdf417Barcode();
            stacked.SetText(secondary);
            stacked.SetBarWidth(this.GetWidth());
            stacked.SetBarRatio(this.GetHeight() / this.GetWidth());
            stacked.Encode();
            List<BarRect> stackedBars = stacked.GetRenderState().GetBars();
            int count = stackedBars.Count;
            for (int i = 0; i < count; i++)
            {
                BarRect bar = stackedBars[i];
                // Stacked bars are shifted right by this.GetBarWidth(); the second and later bar values
                // are kept.
                stackedBars[i] = new BarRect(bar.GetX() + this.GetBarWidth(), bar.GetY(), bar.GetWidth(), bar.GetHeight(), bar.IsDark());
            }
            this.GetRenderState().GetBars().AddRange(stackedBars);
            int rows = (int)stacked.GetRenderInfo()[ResourceStrings.bqj(-1709359867)];
            // Offset is stacked.GetBarWidth() times stacked.GetBarRatio() times the row count, plus one this.GetBarWidth()
            // as a gap. The linear bars are moved down by this amount.
            offsetY = stacked.GetBarWidth() * stacked.GetBarRatio() * rows + this.GetBarWidth();
        }
        Code39Barcode linear = new Code39Barcode();
        linear.SetText(primary);
        linear.SetBarWidth(this.GetBarWidth());
        linear.SetBarRatio(this.GetBarRatio());
        linear.SetBarHeight(this.GetBarHeight());
        linear.SetShowText(false);
        linear.Validate();
        if (offsetY > 0.0)
        {
            List<BarRect> linearBars = linear.GetRenderState().GetBars();
            int count2 = linearBars.Count;
            for (int j = 0; j < count2; j++)
            {
                BarRect bar = linearBars[j];
                linearBars[j] = new BarRect(bar.GetX(), bar.GetY() + offsetY, bar.GetWidth(), bar.GetHeight(), bar.IsDark());
            }
        }
        this.GetRenderState().GetBars().AddRange(linear.GetRenderState().GetBars());
        // Captured before the linear object is reused, since the second Validate replaces its
        // bars.
        double linearEnd = linear.GetRenderState().GetSize().GetWidth();
        linear.SetCursorX(0.0);
        linear.SetText(ResourceStrings.bqj(-1709363911));
        double growth = 0.25;
        // Height grows by 25%. The marks are raised by half the growth (12.5% of this.GetBarHeight()), so
        // they overhang the linear bars equally above and below.
        linear.SetBarHeight(linear.GetBarHeight() * (1.0 + growth));
        linear.Validate();
        double gap = 10.0 * this.GetBarWidth();
        List<BarRect> markBars = linear.GetRenderState().GetBars();
        // Bars 5 through 9 of the re-laid-out code are copied, so it must yield at least ten bars.
        // They are placed 10 * this.GetBarWidth() after linearEnd, with bar 5 as the x origin.
        for (int k = 5; k < 10; k++)
        {
            BarRect bar = markBars[k];
            double x = linearEnd + gap + bar.GetX() - markBars[5].GetX();
            double y = bar.GetY() + offsetY - this.GetBarHeight() * growth / 2.0;
            this.GetRenderState().GetBars().Add(new BarRect(x, y, bar.GetWidth(), bar.GetHeight(), bar.IsDark()));
        }
        this.OnLayoutComplete();
    }

    protected void OnLayoutComplete()
    {
    }

    public override bool IsEnabled()
    {
        return true;
    }
}
