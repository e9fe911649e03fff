/*
 * Validates barcode data of the form "linear|composite" and assembles the symbol's bars on this
 * object's canvas. A non-empty composite part is encoded by a BlockEncoder, shifted right by one
 * module and added first. The linear part is then encoded by a Code39Symbol and pushed down below
 * it. That same Code39Symbol is re-encoded with another value and a 25 percent larger bar width
 * ratio, and five of its bars are appended to the right. The two text cell values give the
 * composite part's module width and magnification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Builds a symbol from barcode data given as "linear|composite". The optional composite part is
/// drawn as MicroPdf417 above a Code39 linear part, and five more bars are added to the right.
/// </summary>
// TLC39 (Code 39 with a MicroPDF417 part). Ported from part 007.
internal sealed class Tlc39Symbol : BarcodeBase3
{
    /// <summary>
    /// Becomes the composite part's module width, and is the divisor of its magnification.
    /// </summary>
    private double _moduleWidth2;
    /// <summary>
    /// Divided by the text cell height to give the composite magnification; for example 6 over 2
    /// gives 3.
    /// </summary>
    private double _wideBarWidth;

    private static string _linearPattern = ResourceStrings2.GetString(1460789190);
    private static string _compositePattern = ResourceStrings2.GetString(1460739769);

    public double GetTextCellHeight()
    {
        return this._moduleWidth2;
    }

    public void SetTextCellHeight(double value)
    {
        this._moduleWidth2 = value;
    }

    public double GetTextCellWidth()
    {
        return this._wideBarWidth;
    }

    public void SetTextCellWidth(double value)
    {
        this._wideBarWidth = value;
    }

    internal override void Validate()
    {
        if (GetCode() == null || GetCode().Length == 0)
            throw new BarcodeException(10000);

        // Only the first two pieces are read, so anything after a second '|' is ignored.
        string[] parts = GetCode().Split(new char[] { '|' });
        string linearData = parts[0];
        string compositeData = parts.Length > 1 ? parts[1] : string.Empty;

        if (!MatchesPattern(linearData, _linearPattern))
            throw new BarcodeException(11000);

        if (compositeData.Length > 0 && !MatchesPattern(compositeData, _compositePattern))
            throw new BarcodeException(11000);

        base.Validate();

        double offsetY = 0d;

        if (compositeData.Length > 0)
        {
            // Each comma becomes the ASCII group separator character before MicroPdf417 encoding.
            compositeData = compositeData.Replace(',', '\u001D');

            BlockEncoder composite = new BlockEncoder();
            composite.SetValue(compositeData);
            composite.SetModuleWidth(GetTextCellHeight());
            // This is a double division, so a zero text cell height gives Infinity or NaN rather
            // than an exception.
            composite.SetMagnification(GetTextCellWidth() / GetTextCellHeight());
            composite.Validate();

            int count = composite.GetCanvas().GetBars().Count;
            for (int i = 0; i < count; i++)
            {
                Bar box = composite.GetCanvas().GetBars()[i];
                composite.GetCanvas().GetBars()[i] = new Bar(box.GetX() + GetModuleWidth(), box.GetY(), box.GetWidth(), box.GetHeight(), box.IsFilled());
            }

            GetCanvas().GetBars().AddRange(composite.GetCanvas().GetBars());

            // The cast needs a boxed int in the attributes. Example: module 2, magnification 3 and
            // 10 rows give 60, plus this symbol's module width (say 1), so 61.
            int rows = (int)composite.GetAttributes()[ResourceStrings2.GetString(1460770911)];
            offsetY = composite.GetModuleWidth() * composite.GetMagnification() * rows + GetModuleWidth();
        }

        Code39Symbol linear = new Code39Symbol();
        linear.SetValue(linearData);
        linear.SetModuleWidth(GetModuleWidth());
        linear.SetMagnification(GetMagnification());
        linear.SetBarWidthRatio(GetBarWidthRatio());
        linear.SetShowBorder(false);
        linear.Validate();

        // The linear bars move down only when a composite part was drawn above them.
        if (offsetY > 0d)
        {
            int count = linear.GetCanvas().GetBars().Count;
            for (int i = 0; i < count; i++)
            {
                Bar box = linear.GetCanvas().GetBars()[i];
                linear.GetCanvas().GetBars()[i] = new Bar(box.GetX(), box.GetY() + offsetY, box.GetWidth(), box.GetHeight(), box.IsFilled());
            }
        }

        GetCanvas().GetBars().AddRange(linear.GetCanvas().GetBars());

        // The width is read before the Code39Symbol is reused and re-validated below.
        double linearWidth = linear.GetCanvas().GetSize().GetWidth();

        linear.SetX(0d);
        linear.SetValue(ResourceStrings2.GetString(1460766876));
        double extraHeight = 0.25;
        // A ratio of 40 becomes 50.
        linear.SetBarWidthRatio(linear.GetBarWidthRatio() * (1d + extraHeight));
        linear.Validate();

        double gap = 10d * GetModuleWidth();
        // Bars 5 to 9 need at least ten bars, or the list indexer throws. Each bar is placed
        // relative to bar 5, so the first lands at linearWidth plus ten modules. It is also raised
        // by half the added height of this object's own ratio (40 × 0.25 / 2 = 5), which centres
        // the taller bars.
        for (int i = 5; i < 10; i++)
        {
            Bar box = linear.GetCanvas().GetBars()[i];
            Bar first = linear.GetCanvas().GetBars()[5];
            GetCanvas().GetBars().Add(new Bar(linearWidth + gap + box.GetX() - first.GetX(), box.GetY() + offsetY - GetBarWidthRatio() * extraHeight / 2d, box.GetWidth(), box.GetHeight(), box.IsFilled()));
        }

        DoEncode();
    }

    /// <summary>
    /// Encodes the barcode.
    /// </summary>
    protected void DoEncode()
    {
        

    }

    public override bool IsSupported()
    {
        return true;
    }

}
