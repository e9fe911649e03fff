using System;
using System.Collections.Generic;
using System.Globalization;
using Neodynamic.Silverlight;

internal sealed class PostalBarcode2 : BarcodeEncoder2
{
    private Dictionary<char, string> numericToAlphaNumericTable;
    private Dictionary<char, string> alphaBetNumericEncodingTable;
    internal short fallbackMode;
    private string specialNarrow = string.Empty;

    public PostalBarcode2()
    {
        BuildEncodingTables();
    }

    private static string signatureSymbol = StringTable.abv(1554886812);

    internal override void __nb8a9fd8462142828fd7999e6()
    {
        if (__n1a2ef43f74d352424fd8fa54() == null || __n1a2ef43f74d352424fd8fa54().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }

        // The input is split on '|': the part before is the linear data and the part after is the
        // 2D add-on text.
        string text = __n1a2ef43f74d352424fd8fa54();
        string[] textList = text.Split('|');
        base.__n1a2ef43f74d352424fd8fa54(textList[0]);
        specialNarrow = (textList.Length > 1) ? textList[1] : string.Empty;

        if (BarcodeBase.axh(__n1a2ef43f74d352424fd8fa54(), signatureSymbol))
        {
            // Accepts 7 digits, where the check digit is appended later in DrawBars, or 8 digits,
            // where the last one must match the computed check digit.
            if (__n1a2ef43f74d352424fd8fa54().Length < 7 || __n1a2ef43f74d352424fd8fa54().Length > 8)
            {
                throw new ArgumentException(StringTable.abv(1554886819));
            }
            else if (__n1a2ef43f74d352424fd8fa54().Length == 7)
            {
                this.uk(true);
            }
            else
            {
                if (!HasValidCheckDigit(__n1a2ef43f74d352424fd8fa54()))
                {
                    throw new ArgumentException(StringTable.abv(1554886000));
                }
            }
        }
        else
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }

        // The add-on is turned off when it is absent or fails BarcodeEncoder3.IsValid.
        if (specialNarrow.Length > 0)
        {
            if (!BarcodeEncoder3.IsValid(specialNarrow))
            {
                fallbackMode = 0;
            }
        }
        else
        {
            fallbackMode = 0;
        }
        base.__nb8a9fd8462142828fd7999e6();
        DrawBars();
    }

    /// <summary>
    /// Only 8-character input is accepted; any other length throws.
    /// </summary>
    public bool HasValidCheckDigit(string input)
    {
        if (input.Length == 8)
        {
            char returnVal = BarcodeEncoder2.ComputeCheckDigit(input.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)[0];
            return returnVal == input[7];
        }
        else
        {
            throw new ArgumentException(StringTable.abv(1554887015));
        }
    }

    protected void DrawBars()
    {
        BarcodeBase composite;
        double top;
        int i;
        double offsetX;
        double barWidthAdjust;
        BarLayout savedLayout;
        int j;
        // Bar widths are adjusted by ±1/13 of the module width. The left four digits shift one way
        // and the right four the opposite way for the same digit class. The width is restored
        // after each digit.
        double widthStep = this.ui() / 13d;
        barWidthAdjust = ur();

        if (__n1a2ef43f74d352424fd8fa54().Length == 7)
        {
            __n1a2ef43f74d352424fd8fa54(__n1a2ef43f74d352424fd8fa54() + BarcodeEncoder2.ComputeCheckDigit(__n1a2ef43f74d352424fd8fa54()).ToString(CultureInfo.InvariantCulture));
        }

        if (axg())
        {
            um(true);
            this.uh(StringTable.abv(1554886708), StringTable.abv(1554886718));
            um(false);
        }
        else
        {
            this.uh(StringTable.abv(1554886708), StringTable.abv(1554886718));
        }
        axb().FullBarHeight(un());

        string pattern = string.Empty;
        for (i = 0; i < 8; i++)
        {
            if (i <= 3)
            {
                if (BarcodeEncoder2.IsWideChar(__n1a2ef43f74d352424fd8fa54()[i]))
                {
                    ur(barWidthAdjust - widthStep);
                }
                else if (BarcodeEncoder2.IsNarrowChar(__n1a2ef43f74d352424fd8fa54()[i]))
                {
                    ur(barWidthAdjust + widthStep);
                }
                pattern = numericToAlphaNumericTable[__n1a2ef43f74d352424fd8fa54()[i]];
                this.uh(pattern, StringTable.abv(1554882560));
            }
            else
            {
                if (BarcodeEncoder2.IsWideChar(__n1a2ef43f74d352424fd8fa54()[i]))
                {
                    ur(barWidthAdjust + widthStep);
                }
                else if (BarcodeEncoder2.IsNarrowChar(__n1a2ef43f74d352424fd8fa54()[i]))
                {
                    ur(barWidthAdjust - widthStep);
                }
                pattern = alphaBetNumericEncodingTable[__n1a2ef43f74d352424fd8fa54()[i]];
                this.uh(pattern, StringTable.abv(1554886720));
            }
            ur(barWidthAdjust);

            if (i == 3)
            {
                axb().HalfBarHeight(un());
                if (axg())
                {
                    um(true);
                    this.uh(StringTable.abv(1554886731), StringTable.abv(1554886751));
                    um(false);
                }
                else
                {
                    this.uh(StringTable.abv(1554886731), StringTable.abv(1554886751));
                }
                axb().TrackHeight(un());
            }
        }

        axb().TrackOffset(un());
        if (axg())
        {
            um(true);
            this.uh(StringTable.abv(1554886708), StringTable.abv(1554886718));
            um(false);
        }
        else
        {
            this.uh(StringTable.abv(1554886708), StringTable.abv(1554886718));
        }
        axb().Pitch(un());

        if (this.SupplementMode() != Supplement.None)
        {
            this.Render(Label());
        }

        if (axe())
        {
            if (this.uk() && axd())
            {
                this.uh(awy() != null ? __n1a2ef43f74d352424fd8fa54() + awy().ToString() : __n1a2ef43f74d352424fd8fa54());
            }
            else
            {
                this.uh(__n1a2ef43f74d352424fd8fa54());
            }
        }

        BoundingRect rect;
        SizeD size;
        if (fallbackMode > 0)
        {
            composite = null;
            if (fallbackMode == 1)
            {
                // The larger 2D add-on is tried first. Any failure falls back to the micro form
                // with compaction mode 3.
                try
                {
                    composite = new Pdf417Barcode2();
                    ((Pdf417Barcode2)composite).SecurityLevel = 3;
                    composite.__n1a2ef43f74d352424fd8fa54(specialNarrow);
                    composite.ui(this.ui());
                    composite.uj(uj());
                    composite.__nb8a9fd8462142828fd7999e6();
                }
                catch
                {
                    fallbackMode = 2;
                }
            }
            if (fallbackMode == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).compactionMode = 3;
                composite.__n1a2ef43f74d352424fd8fa54(specialNarrow);
                composite.ui(this.ui());
                composite.uj(uj());
                composite.__nb8a9fd8462142828fd7999e6();
            }

            // When an add-on is drawn, the linear bars are set aside and the 2D bars are placed
            // first. Six short guide bars are added below them, and the linear bars are then
            // shifted by offsetX and moved below the guides.
            if (composite.axb().Bars().Count > 0)
            {
                savedLayout = new BarLayout();
                savedLayout.Bars().AddRange(axb().Bars());
                axb().Bars().Clear();

                size = composite.axb().ComputeBounds();
                // Lines up the linear code's right edge one module inside the add-on's width.
                offsetX = size.GetWidth() - axb().Pitch() - this.ui();
                top = size.GetHeight();

                axb().Bars().AddRange(composite.axb().Bars());

                axb().Bars().Add(new BoundingRect(offsetX, top, this.ui(), 2d * this.ui(), true));
                axb().Bars().Add(new BoundingRect(size.GetWidth() - this.ui() * 2d, top, this.ui(), 2d * this.ui(), true));
                top += this.ui() * 2d;
                axb().Bars().Add(new BoundingRect(offsetX - this.ui(), top, this.ui(), 2d * this.ui(), true));
                axb().Bars().Add(new BoundingRect(size.GetWidth() - this.ui(), top, this.ui(), 2d * this.ui(), true));
                top += this.ui() * 2d;
                axb().Bars().Add(new BoundingRect(offsetX, top, this.ui(), 2d * this.ui(), true));
                axb().Bars().Add(new BoundingRect(size.GetWidth() - this.ui() * 2d, top, this.ui(), 2d * this.ui(), true));
                top += this.ui() * 2d;

                for (j = 0; j < savedLayout.Bars().Count; j++)
                {
                    rect = savedLayout.Bars()[j];
                    rect.SetLeft(rect.GetLeft() + offsetX);
                    rect.SetTop(rect.GetTop() + top);
                    savedLayout.Bars()[j] = rect;
                }
                axb().Bars().AddRange(savedLayout.Bars());

                BarLayout layout = axb();
                // Every layout metric is shifted by the same horizontal offset as the bars.
                layout.TrackHeight(layout.TrackHeight() + offsetX);
                layout.HalfBarHeight(layout.HalfBarHeight() + offsetX);
                layout.FullBarHeight(layout.FullBarHeight() + offsetX);
                layout.Pitch(layout.Pitch() + offsetX);
                layout.TrackOffset(layout.TrackOffset() + offsetX);
                layout.BarSpacing(layout.BarSpacing() + offsetX);
                layout.BarWidth(layout.BarWidth() + offsetX);
            }
        }
    }

    private void BuildEncodingTables()
    {
        numericToAlphaNumericTable = new Dictionary<char, string>();
        numericToAlphaNumericTable.Add('0', StringTable.abv(1554882680));
        numericToAlphaNumericTable.Add('1', StringTable.abv(1554882947));
        numericToAlphaNumericTable.Add('2', StringTable.abv(1554882966));
        numericToAlphaNumericTable.Add('3', StringTable.abv(1554882969));
        numericToAlphaNumericTable.Add('4', StringTable.abv(1554882988));
        numericToAlphaNumericTable.Add('5', StringTable.abv(1554882999));
        numericToAlphaNumericTable.Add('6', StringTable.abv(1554883002));
        numericToAlphaNumericTable.Add('7', StringTable.abv(1554887131));
        numericToAlphaNumericTable.Add('8', StringTable.abv(1554887150));
        numericToAlphaNumericTable.Add('9', StringTable.abv(1554883021));

        alphaBetNumericEncodingTable = new Dictionary<char, string>();
        alphaBetNumericEncodingTable.Add('0', StringTable.abv(1554882680));
        alphaBetNumericEncodingTable.Add('1', StringTable.abv(1554882947));
        alphaBetNumericEncodingTable.Add('2', StringTable.abv(1554882966));
        alphaBetNumericEncodingTable.Add('3', StringTable.abv(1554882969));
        alphaBetNumericEncodingTable.Add('4', StringTable.abv(1554882988));
        alphaBetNumericEncodingTable.Add('5', StringTable.abv(1554882999));
        alphaBetNumericEncodingTable.Add('6', StringTable.abv(1554883002));
        alphaBetNumericEncodingTable.Add('7', StringTable.abv(1554887131));
        alphaBetNumericEncodingTable.Add('8', StringTable.abv(1554887150));
        alphaBetNumericEncodingTable.Add('9', StringTable.abv(1554883021));
    }

    public override bool IsFallbackActive()
    {
        return fallbackMode > 0;
    }
}
