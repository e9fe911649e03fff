/*
 * Builds an eight-digit linear symbol with left, middle and right guards, and can stack a
 * two-dimensional composite above it. BuildBarcode splits the input at '|' into digits and
 * optional composite text, and checks the digits' length and check digit. It then runs the base
 * builder and DrawBars. DrawBars lays patterns out left to right at CurrentX(), records guard
 * positions in Layout() and sets the display text. When fallbackMode is above zero, it builds a
 * PDF417 or MicroPDF417 symbol from the composite text and shifts every linear bar below it. The
 * constructor fills both digit tables, which DrawBars needs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Neodynamic.Silverlight;

internal sealed class Ean8Barcode : BarcodeEncoder2
{
    /// <summary>
    /// Patterns for the four digits left of the middle guard, keyed by the characters '0' to '9';
    /// any other character makes the lookup throw KeyNotFoundException.
    /// </summary>
    private Dictionary<char, string> numericToAlphaNumericTable;
    /// <summary>
    /// Patterns for the four digits right of the middle guard. It is filled from the same
    /// string-table entries as the left table; the halves differ only in the second AddPattern
    /// argument and in the sign of the width adjustment.
    /// </summary>
    private Dictionary<char, string> alphaBetNumericEncodingTable;
    /// <summary>
    /// Chooses the composite drawn above the bars: 1 tries PDF417 and drops to 2 if that throws, 2
    /// uses MicroPDF417, 0 draws none. BuildBarcode sets it to 0 when the composite text is missing
    /// or invalid, and HasSupplement reports whether it is above zero.
    /// </summary>
    internal short fallbackMode;
    /// <summary>
    /// Composite text taken from after the first '|' of the input; empty when the input has no '|'.
    /// </summary>
    private string specialNarrow = string.Empty;

    public Ean8Barcode()
    {
        BuildEncodingTables();
    }

    /// <summary>
    /// Pattern the digit part must match before its length is looked at; input that does not match
    /// throws.
    /// </summary>
    private static string signatureSymbol = StringTable.abv(1554886812);

    internal override void BuildBarcode()
    {
        if (Code() == null || Code().Length == 0)
        {
            throw new ArgumentException(StringTable.abv(1554885917));
        }

        // Example: "1234567|xyz" leaves "1234567" as Code() and "xyz" as the composite text;
        // anything after a second '|' is dropped.
        string text = Code();
        string[] textList = text.Split('|');
        base.Code(textList[0]);
        specialNarrow = (textList.Length > 1) ? textList[1] : string.Empty;

        if (BarcodeBase.IsMatch(Code(), signatureSymbol))
        {
            // Seven digits get a computed check digit through AddChecksum(true), eight must
            // already end in the correct one, and any other length throws.
            if (Code().Length < 7 || Code().Length > 8)
            {
                throw new ArgumentException(StringTable.abv(1554886819));
            }
            else if (Code().Length == 7)
            {
                this.AddChecksum(true);
            }
            else
            {
                if (!HasValidCheckDigit(Code()))
                {
                    throw new ArgumentException(StringTable.abv(1554886000));
                }
            }
        }
        else
        {
            throw new ArgumentException(StringTable.abv(1554886000));
        }

        // The add-on is turned off when it is absent or fails GS1128Barcode.IsValid.
        if (specialNarrow.Length > 0)
        {
            if (!GS1128Barcode.IsValid(specialNarrow))
            {
                fallbackMode = 0;
            }
        }
        else
        {
            fallbackMode = 0;
        }
        // DrawBars relies on Code() holding only the validated digits set above.
        base.BuildBarcode();
        DrawBars();
    }

    public bool HasValidCheckDigit(string input)
    {
        // Computes the check digit of the first seven characters and compares the first character
        // of its text with the eighth. For example, if ComputeCheckDigit returns 5 for the first
        // seven, the input must end in '5'. Any length other than eight throws.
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
        // Width change applied to one digit's bars: a thirteenth of the module width, so a module
        // of 0.26 gives 0.02.
        double widthStep = this.ModuleWidth() / 13d;
        barWidthAdjust = BarWidthAdjustment();

        // Code() is still seven characters long when BuildBarcode chose AddChecksum. The check
        // digit is appended here so that the loop below can read eight characters.
        if (Code().Length == 7)
        {
            Code(Code() + BarcodeEncoder2.ComputeCheckDigit(Code()).ToString(CultureInfo.InvariantCulture));
        }

        // With extended guards, LongBars is switched on only while the guard pattern is added and
        // off again before the digits.
        if (ExtendedGuards())
        {
            LongBars(true);
            this.AddPattern(StringTable.abv(1554886708), StringTable.abv(1554886718));
            LongBars(false);
        }
        else
        {
            this.AddPattern(StringTable.abv(1554886708), StringTable.abv(1554886718));
        }
        // Guard positions are recorded relative to the unshifted symbol; the composite branch
        // below moves them by offsetX.
        Layout().SetLeftGuardEnd(CurrentX());

        string pattern = string.Empty;
        for (i = 0; i < 8; i++)
        {
            // In the left half, a digit classed wide by IsWideChar gets its bars narrowed by
            // widthStep and a narrow one widened; the right half applies the opposite sign.
            if (i <= 3)
            {
                if (BarcodeEncoder2.IsWideChar(Code()[i]))
                {
                    BarWidthAdjustment(barWidthAdjust - widthStep);
                }
                else if (BarcodeEncoder2.IsNarrowChar(Code()[i]))
                {
                    BarWidthAdjustment(barWidthAdjust + widthStep);
                }
                pattern = numericToAlphaNumericTable[Code()[i]];
                this.AddPattern(pattern, StringTable.abv(1554882560));
            }
            else
            {
                if (BarcodeEncoder2.IsWideChar(Code()[i]))
                {
                    BarWidthAdjustment(barWidthAdjust + widthStep);
                }
                else if (BarcodeEncoder2.IsNarrowChar(Code()[i]))
                {
                    BarWidthAdjustment(barWidthAdjust - widthStep);
                }
                pattern = alphaBetNumericEncodingTable[Code()[i]];
                this.AddPattern(pattern, StringTable.abv(1554886720));
            }
            // Restores the saved adjustment so each digit's change affects that digit only.
            BarWidthAdjustment(barWidthAdjust);

            // After the fourth digit, the middle guard is placed between the two four-digit
            // halves, and its start and end are recorded.
            if (i == 3)
            {
                Layout().SetMiddleGuardStart(CurrentX());
                if (ExtendedGuards())
                {
                    LongBars(true);
                    this.AddPattern(StringTable.abv(1554886731), StringTable.abv(1554886751));
                    LongBars(false);
                }
                else
                {
                    this.AddPattern(StringTable.abv(1554886731), StringTable.abv(1554886751));
                }
                Layout().SetMiddleGuardEnd(CurrentX());
            }
        }

        Layout().SetRightGuardStart(CurrentX());
        if (ExtendedGuards())
        {
            LongBars(true);
            this.AddPattern(StringTable.abv(1554886708), StringTable.abv(1554886718));
            LongBars(false);
        }
        else
        {
            this.AddPattern(StringTable.abv(1554886708), StringTable.abv(1554886718));
        }
        Layout().SetRightGuardEnd(CurrentX());

        // A supplement set through SupplementMode is rendered from Label() after the right guard.
        if (this.SupplementMode() != Supplement.None)
        {
            this.Render(Label());
        }

        if (DisplayCode())
        {
            // The checksum joins the display text only when both flags are set and GetChecksum
            // returns a value; otherwise only Code() is shown.
            if (this.AddChecksum() && DisplayChecksum())
            {
                this.SetDisplayText(GetChecksum() != null ? Code() + GetChecksum().ToString() : Code());
            }
            else
            {
                this.SetDisplayText(Code());
            }
        }

        BoundingRect rect;
        SizeD size;
        if (fallbackMode > 0)
        {
            composite = null;
            if (fallbackMode == 1)
            {
                // Any exception while building the PDF417 symbol is caught, and MicroPDF417 is
                // tried instead.
                try
                {
                    composite = new Pdf417Barcode2();
                    ((Pdf417Barcode2)composite).SecurityLevel = 3;
                    composite.Code(specialNarrow);
                    composite.ModuleWidth(this.ModuleWidth());
                    composite.WideRatio(WideRatio());
                    composite.BuildBarcode();
                }
                catch
                {
                    fallbackMode = 2;
                }
            }
            if (fallbackMode == 2)
            {
                // MicroPdf417Encoder passes compactionMode to the compactor as its column count,
                // so 3 requests a three-column symbol.
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).compactionMode = 3;
                composite.Code(specialNarrow);
                composite.ModuleWidth(this.ModuleWidth());
                composite.WideRatio(WideRatio());
                composite.BuildBarcode();
            }

            // A composite is placed only if it produced bars; otherwise the linear layout stays as
            // drawn.
            if (composite.Layout().Bars().Count > 0)
            {
                // The linear bars are set aside so that the composite's bars come first in
                // Layout().
                savedLayout = new BarLayout();
                savedLayout.Bars().AddRange(Layout().Bars());
                Layout().Bars().Clear();

                size = composite.Layout().ComputeBounds();
                // Positions the linear symbol so its right guard ends one module short of the
                // composite's right edge. Example: a composite width of 100, a right guard end of
                // 67 and a module of 1 give offsetX 32.
                offsetX = size.GetWidth() - Layout().GetRightGuardEnd() - this.ModuleWidth();
                top = size.GetHeight();

                Layout().Bars().AddRange(composite.Layout().Bars());

                // Six connector rectangles, each one module wide and two tall, in three rows under
                // the composite. Rows one and three sit at offsetX and two modules from the right
                // edge; row two sits one module further left and one module from the edge. top
                // grows by two modules per row.
                Layout().Bars().Add(new BoundingRect(offsetX, top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(size.GetWidth() - this.ModuleWidth() * 2d, top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                top += this.ModuleWidth() * 2d;
                Layout().Bars().Add(new BoundingRect(offsetX - this.ModuleWidth(), top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(size.GetWidth() - this.ModuleWidth(), top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                top += this.ModuleWidth() * 2d;
                Layout().Bars().Add(new BoundingRect(offsetX, top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                Layout().Bars().Add(new BoundingRect(size.GetWidth() - this.ModuleWidth() * 2d, top, this.ModuleWidth(), 2d * this.ModuleWidth(), true));
                top += this.ModuleWidth() * 2d;

                // Each linear bar moves right by offsetX and down by top, which is the composite
                // height plus six modules.
                for (j = 0; j < savedLayout.Bars().Count; j++)
                {
                    rect = savedLayout.Bars()[j];
                    rect.SetLeft(rect.GetLeft() + offsetX);
                    rect.SetTop(rect.GetTop() + top);
                    savedLayout.Bars()[j] = rect;
                }
                Layout().Bars().AddRange(savedLayout.Bars());

                // Guard and supplement positions get the same horizontal shift so they stay
                // aligned with the moved bars.
                BarLayout layout = Layout();
                layout.SetMiddleGuardEnd(layout.GetMiddleGuardEnd() + offsetX);
                layout.SetMiddleGuardStart(layout.GetMiddleGuardStart() + offsetX);
                layout.SetLeftGuardEnd(layout.GetLeftGuardEnd() + offsetX);
                layout.SetRightGuardEnd(layout.GetRightGuardEnd() + offsetX);
                layout.SetRightGuardStart(layout.GetRightGuardStart() + offsetX);
                layout.SetSupplementStart(layout.GetSupplementStart() + offsetX);
                layout.SetSupplementEnd(layout.GetSupplementEnd() + offsetX);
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

    /// <summary>
    /// Reports the composite state rather than SupplementMode: true whenever fallbackMode is above
    /// zero.
    /// </summary>
    public override bool HasSupplement()
    {
        return fallbackMode > 0;
    }
}
