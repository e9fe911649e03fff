// TLC39: part 001's CompositeBarcode3 (the class its engine builds for this symbology), ported onto this
// part's BarcodeBase under the name this part calls it by.
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class CompositeBarcode : BarcodeBase
{
    /// <summary>
    /// Module width handed to the MicroPdf417Encoder2 part. BuildGeometry also divides the bar
    /// height by it to get that part's wide ratio.
    /// </summary>
    private double barWidth;

    /// <summary>
    /// Row height for the MicroPdf417Encoder2 part, set through SetBarHeight2. It is multiplied
    /// back out when the vertical offset is computed.
    /// </summary>
    private double barHeight;

    /// <summary>
    /// Regular expression for the DATA format.
    /// </summary>
    private static string dataPattern = ResourceStrings.GetString(-1988570702);

    /// <summary>
    /// Regular expression for the ADDITIONAL DATA format.
    /// </summary>
    private static string additionalDataPattern = ResourceStrings.GetString(-1988584265);


    public CompositeBarcode()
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

    public double GetBarHeight2()
    {
        return barHeight;
    }

    public void SetBarHeight2(double value)
    {
        barHeight = value;
    }

    internal override void BuildGeometry()
    {
        if (GetData() == null || GetData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        // Text before the first '|' goes to the linear part and text after it goes to the 2D part;
        // any further '|' sections are dropped.
        string[] dataArr = GetData().Split('|');
        string data = dataArr[0];
        string additionalData = dataArr.Length > 1 ? dataArr[1] : string.Empty;

        if (!MatchesPattern(data, dataPattern))
        {
            throw new BarcodeException(11000);
        }
        if (additionalData.Length > 0 && !MatchesPattern(additionalData, additionalDataPattern))
        {
            throw new BarcodeException(11000);
        }

        base.BuildGeometry();

        double ypos = 0;
        int t;
        if (additionalData.Length > 0)
        {
            // Commas in the additional data become the 0x1D group separator before encoding.
            additionalData = additionalData.Replace(',', (char)0x1d);
            MicroPdf417Encoder2 additionalSym = new MicroPdf417Encoder2();
            additionalSym.SetData(additionalData);
            additionalSym.SetModuleWidth(GetBarWidth());
            additionalSym.SetWideRatio(GetBarHeight2() / GetBarWidth());
            additionalSym.BuildGeometry();

            for (int cnt = 0; cnt < additionalSym.GetGeometry().GetElements().Count; cnt++)
            {
                // Every 2D element is moved right by one module width of this barcode.
                additionalSym.GetGeometry().GetElements()[cnt] = new BoundingBox(additionalSym.GetGeometry().GetElements()[cnt].Left() + GetModuleWidth(), additionalSym.GetGeometry().GetElements()[cnt].Top(), additionalSym.GetGeometry().GetElements()[cnt].Width(), additionalSym.GetGeometry().GetElements()[cnt].Height(), additionalSym.GetGeometry().GetElements()[cnt].IsFilled());
            }

            GetGeometry().GetElements().AddRange(additionalSym.GetGeometry().GetElements());

            int numofEC = (int)additionalSym.GetLookupTable()[ResourceStrings.GetString(-1988564041)];

            // Since the wide ratio is barHeight / barWidth, this equals barHeight * numofEC +
            // GetModuleWidth(). For barHeight 1.0, numofEC 6 and module width 0.25, the linear
            // part starts 6.25 lower.
            ypos = additionalSym.GetModuleWidth() * additionalSym.GetWideRatio() * numofEC + GetModuleWidth();  // + sep(x-dimension)
        }

        // The linear part is built with its checksum off, using this barcode's module width, ratio
        // and bar height.
        Iata2of5Barcode dataPart = new Iata2of5Barcode();
        dataPart.SetData(data);
        dataPart.SetModuleWidth(GetModuleWidth());
        dataPart.SetWideRatio(GetWideRatio());
        dataPart.SetBarHeight(GetBarHeight());
        dataPart.SetIncludeChecksum(false);
        dataPart.BuildGeometry();
        if (ypos > 0)
        {
            //align it to the bottom
            for (t = 0; t < dataPart.GetGeometry().GetElements().Count; t++)
            {
                dataPart.GetGeometry().GetElements()[t] = new BoundingBox(dataPart.GetGeometry().GetElements()[t].Left(), dataPart.GetGeometry().GetElements()[t].Top() + ypos, dataPart.GetGeometry().GetElements()[t].Width(), dataPart.GetGeometry().GetElements()[t].Height(), dataPart.GetGeometry().GetElements()[t].IsFilled());
            }
        }

        GetGeometry().GetElements().AddRange(dataPart.GetGeometry().GetElements());
        double dataWidth = dataPart.GetGeometry().GetBounds().GetX();

        // The same encoder is reused with new data and bars 25% taller. The cursor is reset so
        // that its elements start from x = 0 again.
        dataPart.SetCursorX(0);
        dataPart.SetData(ResourceStrings.GetString(-1988559989));
        double j = 0.25;
        dataPart.SetBarHeight(dataPart.GetBarHeight() * (1.0 + j));
        dataPart.BuildGeometry();

        double offset = 10 * GetModuleWidth();
        // Elements 5 to 9 of that rebuild are copied, shifted so that element 5 lands ten modules
        // past the data part's width, and lifted by half the extra height. With bar height 10, the
        // bars are 12.5 tall and start 1.25 higher, so they overhang the data bars equally above
        // and below.
        for (int cnt = 5; cnt < 10; cnt++)
        {
            GetGeometry().GetElements().Add(new BoundingBox(dataWidth + offset + dataPart.GetGeometry().GetElements()[cnt].Left() - dataPart.GetGeometry().GetElements()[5].Left(), dataPart.GetGeometry().GetElements()[cnt].Top() + ypos - GetBarHeight() * j / 2, dataPart.GetGeometry().GetElements()[cnt].Width(), dataPart.GetGeometry().GetElements()[cnt].Height(), dataPart.GetGeometry().GetElements()[cnt].IsFilled()));
        }

        OnRendered();
    }

    protected void OnRendered()
    {
    }

    public override bool SupportsSupplement()
    {
        return true;
    }
}
