/*
 * Draws a composite symbol made of three parts. The text after a '|' becomes an optional 2D part
 * built by MicroPdf417Encoder2. A Code39Barcode for the text before the '|' sits below it, and a
 * short, taller group of bars sits to the right. ResetShapes validates both fields, copies each
 * helper's bars into this symbol's shape list with offsets, and reuses the single Code39Barcode
 * instance for the extra group.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class Tlc39Barcode : BarcodeBase
{
    /// <summary>
    /// barWidth and barHeight size only the 2D part; the Code39 part uses the base module width,
    /// wide ratio and bar height.
    /// </summary>
    private double barWidth;

    private double barHeight;

    /// <summary>
    /// Regular expression for the DATA format.
    /// </summary>
    private static string dataPattern = ResourceStrings.GetString(-1988570702);

    /// <summary>
    /// Regular expression for the ADDITIONAL DATA format.
    /// </summary>
    private static string additionalDataPattern = ResourceStrings.GetString(-1988584265);


    public Tlc39Barcode()
        : base()
    {
    }

    public double GetBarWidth()
    {
        return barWidth;
    }

    public void SetBarWidth(double value)
    {
        barWidth = value;
    }

    public double GetBarHeight3()
    {
        return barHeight;
    }

    public void SetBarHeight3(double value)
    {
        barHeight = value;
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        // Only the first two '|' fields are used, and a missing second field means no 2D part.
        // Both fields must match their stored patterns before base.ResetShapes runs.
        string[] dataArr = GetContent().Split('|');
        string data = dataArr[0];
        string additionalData = dataArr.Length > 1 ? dataArr[1] : string.Empty;

        if (!IsMatchPattern(data, dataPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        if (additionalData.Length > 0 && !IsMatchPattern(additionalData, additionalDataPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetShapes();

        double ypos = 0;
        int t;
        if (additionalData.Length > 0)
        {
            // Commas become 0x1D, the ASCII group separator, before encoding.
            additionalData = additionalData.Replace(',', (char)0x1d);
            MicroPdf417Encoder2 additionalSym = new MicroPdf417Encoder2();
            additionalSym.SetContent(additionalData);
            additionalSym.SetModuleWidth(GetBarWidth());
            // Row height reaches the encoder as a multiple of its module width.
            additionalSym.SetWideRatio(GetBarHeight3() / GetBarWidth());
            additionalSym.ResetShapes();

            // Each 2D bar is moved right by one module width of this symbol.
            for (int cnt = 0; cnt < additionalSym.GetShapes().GetBars().Count; cnt++)
            {
                additionalSym.GetShapes().GetBars()[cnt] = new BarRectangle2(additionalSym.GetShapes().GetBars()[cnt].GetLeft() + GetModuleWidth(), additionalSym.GetShapes().GetBars()[cnt].GetTop(), additionalSym.GetShapes().GetBars()[cnt].GetWidth(), additionalSym.GetShapes().GetBars()[cnt].GetHeight(), additionalSym.GetShapes().GetBars()[cnt].GetBoolValue());
            }

            GetShapes().GetBars().AddRange(additionalSym.GetShapes().GetBars());

            int numofEC = (int)additionalSym.GetProperties()[ResourceStrings.GetString(-1988564041)];

            // ypos is the module width times the ratio times numofEC, plus one module width of
            // gap; without a 2D part it stays 0.
            ypos = additionalSym.GetModuleWidth() * additionalSym.GetWideRatio() * numofEC + GetModuleWidth();  // + sep(x-dimension)
        }

        Code39Barcode dataPart = new Code39Barcode();
        dataPart.SetContent(data);
        dataPart.SetModuleWidth(GetModuleWidth());
        dataPart.SetWideRatio(GetWideRatio());
        dataPart.SetBarHeight(GetBarHeight());
        dataPart.SetInverted(false);
        dataPart.ResetShapes();
        if (ypos > 0)
        {
            //align it to the bottom
            for (t = 0; t < dataPart.GetShapes().GetBars().Count; t++)
            {
                dataPart.GetShapes().GetBars()[t] = new BarRectangle2(dataPart.GetShapes().GetBars()[t].GetLeft(), dataPart.GetShapes().GetBars()[t].GetTop() + ypos, dataPart.GetShapes().GetBars()[t].GetWidth(), dataPart.GetShapes().GetBars()[t].GetHeight(), dataPart.GetShapes().GetBars()[t].GetBoolValue());
            }
        }

        GetShapes().GetBars().AddRange(dataPart.GetShapes().GetBars());
        // dataWidth is read from the data bars' bounds before the instance is reused.
        double dataWidth = dataPart.GetShapes().GetBounds().GetX();

        // The same Code39Barcode is rerun from cursor 0 with stored content and bars 25% taller.
        // Bars 5 to 9 of that output are placed 10 module widths after dataWidth, aligned by bar
        // 5's left edge. They are lifted by half the added height (j/2 of the base bar height) and
        // then shifted down by ypos.
        dataPart.SetCursorX(0);
        dataPart.SetContent(ResourceStrings.GetString(-1988559989));
        double j = 0.25;
        dataPart.SetBarHeight(dataPart.GetBarHeight() * (1.0 + j));
        dataPart.ResetShapes();

        double offset = 10 * GetModuleWidth();
        for (int cnt = 5; cnt < 10; cnt++)
        {
            GetShapes().GetBars().Add(new BarRectangle2(dataWidth + offset + dataPart.GetShapes().GetBars()[cnt].GetLeft() - dataPart.GetShapes().GetBars()[5].GetLeft(), dataPart.GetShapes().GetBars()[cnt].GetTop() + ypos - GetBarHeight() * j / 2, dataPart.GetShapes().GetBars()[cnt].GetWidth(), dataPart.GetShapes().GetBars()[cnt].GetHeight(), dataPart.GetShapes().GetBars()[cnt].GetBoolValue()));
        }

        OnRendered();
    }

    protected void OnRendered()
    {
    }

    public override bool IsDataValid()
    {
        return true;
    }
}
