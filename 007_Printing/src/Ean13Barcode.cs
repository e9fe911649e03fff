/*
 * Validates and lays out a 12-digit symbol from 6, 11 or 12 digits, optionally stacked under a 2D
 * composite. InitializeLayout splits off composite data after '|' and checks the length and check
 * digit. BuildBars completes the digits, draws the guard, left, center, right and end patterns,
 * and records x markers in the shared BarLayout. If supplementMode is set, it builds a PDF417 or
 * MicroPDF417 composite and moves the linear bars below and to the right of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

using Neodynamic.SDK.Printing;

using SkiaSharp;

internal sealed class Ean13Barcode : UpcEanRenderer
{
    private Hashtable leftPatterns;

    private Hashtable rightPatterns;

    /// <summary>
    /// Mode 1 is PDF417 with a MicroPDF417 fallback, mode 2 is MicroPDF417, and 0 means no
    /// composite. It is reset to 0 when no composite text is given and raised to 2 if PDF417 fails.
    /// </summary>
    internal short supplementMode;

    /// <summary>
    /// Text after the first '|' in the input; parts after a second '|' are discarded.
    /// </summary>
    private string compositeData = string.Empty;

    public Ean13Barcode()
    {
        InitializePatterns();
    }

    private static string validChars = ResourceStrings2.GetString(1460779053);

    internal override void InitializeLayout()
    {
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        string[] data = GetBarcodeData().Split(new char[] { '|' });

        // Only the part before '|' remains as the barcode data.
        base.SetBarcodeData(data[0]);
        compositeData = data.Length > 1 ? data[1] : string.Empty;

        if (BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validChars))
        {
            //check number length: allow UPC-E or UPC-A (with checksum or w/o checksum)
            if ((GetBarcodeData().Length != 6) && (GetBarcodeData().Length < 11 || GetBarcodeData().Length > 12))
            {
                throw new BarcodeException(11000);
            }

            // With 11 digits there is no check digit yet, so the label is turned on and BuildBars
            // appends one. A 12-digit input must already carry a correct check digit, and a
            // 6-digit input skips this check.
            if (GetBarcodeData().Length == 11)
            {
                SetShowLabel(true);
            }
            else if (GetBarcodeData().Length != 6 && !HasValidCheckDigit(GetBarcodeData()))
            {
                throw new BarcodeException(11000);
            }
        }
        else
        {
            throw new BarcodeException(11000);
        }

        //validate compound data
        if (compositeData.Length > 0)
        {
            // With GetInverted set, the composite text is validated as application identifiers;
            // otherwise only its characters are checked, and a failure throws 11001.
            if (GetInverted())
            {
                AddOnCodeHelper.ValidateApplicationIdentifiers(compositeData);
            }
            else if (!AddOnCodeHelper.AreCharactersValid(compositeData))
            {
                throw new BarcodeException(11001);
            }
        }
        else
        {
            // Without composite text the mode is cleared, so BuildBars builds no composite.
            supplementMode = 0;
        }

        base.InitializeLayout();

        BuildBars();
    }

    /// <summary>
    /// Only 12-digit strings are checked, against the digit computed from their first 11; any other
    /// length throws.
    /// </summary>
    public bool HasValidCheckDigit(string data)
    {
        if (data.Length == 12)
        {
            char checksum = char.Parse(UpcEanRenderer.ComputeCheckDigit(data.Substring(0, 11)).ToString(CultureInfo.InvariantCulture));
            return checksum == data[11];
        }
        throw new BarcodeException(11000);
    }

    protected void BuildBars()
    {
        int checkDigit;
        BarcodeSymbology2 composite;

        // Guard-digit adjustment nudges the spacing by a thirteenth of a module. Example: a module
        // of 1.3 and a trailing space of 1.0 give 0.9 or 1.1.
        double offset = GetModuleWidth() / 13;
        double baseSpace = GetTrailingSpace();

        // After this block the data is 12 digits, which the fixed 12-step loop below relies on.
        if (GetBarcodeData().Length == 11)
        {
            SetBarcodeData(GetBarcodeData() + (checkDigit = UpcEanRenderer.ComputeCheckDigit(GetBarcodeData())).ToString(CultureInfo.InvariantCulture));
        }
        else if (GetBarcodeData().Length == 6)
        {
            SetBarcodeData(UpcEBarcode.ExpandToUpcA(GetBarcodeData()));
        }

        // With inverted bars, the start guard is drawn tall. Tall mode is switched off after the
        // first digit, where GuardStartX is recorded.
        if (GetInvertBars())
        {
            SetUseTallBars(true);
            AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
        }
        else
        {
            AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
        }

        string toEmit = string.Empty;

        for (int i = 0; i < 12; i++)
        {
            if (i <= 5)
            {
                // In the left half, guard-start digits shrink the following space and guard-end
                // digits widen it. The right half applies the opposite signs.
                if (UpcEanRenderer.IsGuardStartDigit(GetBarcodeData()[i]) && GetGuardDigitAdjust())
                {
                    SetTrailingSpace(baseSpace - offset);
                }
                else if (UpcEanRenderer.IsGuardEndDigit(GetBarcodeData()[i]) && GetGuardDigitAdjust())
                {
                    SetTrailingSpace(baseSpace + offset);
                }

                toEmit = (string)leftPatterns[GetBarcodeData()[i]];

                AddPattern(toEmit, ResourceStrings2.GetString(1460768593));

                if (i == 0 && GetInvertBars())
                {
                    SetUseTallBars(false);
                    GetLayoutOrCreate().SetGuardStartX(GetXPosition());
                }
            }
            else
            {
                if (UpcEanRenderer.IsGuardStartDigit(GetBarcodeData()[i]) && GetGuardDigitAdjust())
                {
                    SetTrailingSpace(baseSpace + offset);
                }
                else if (UpcEanRenderer.IsGuardEndDigit(GetBarcodeData()[i]) && GetGuardDigitAdjust())
                {
                    SetTrailingSpace(baseSpace - offset);
                }

                toEmit = (string)rightPatterns[GetBarcodeData()[i]];

                // Before the last digit, CenterEndX is recorded and tall mode is switched on, so
                // the last digit and the end guard are drawn tall.
                if (i == 11 && GetInvertBars())
                {
                    GetLayoutOrCreate().SetCenterEndX(GetXPosition());
                    SetUseTallBars(true);
                }

                AddPattern(toEmit, ResourceStrings2.GetString(1460780087));
            }

            // Restores the base space so an adjustment affects only the current digit.
            SetTrailingSpace(baseSpace);

            // The center pattern follows the sixth digit. With inverted bars it is drawn tall
            // between the recorded GuardEndX and CenterStartX.
            if (i == 5)
            {
                if (GetInvertBars())
                {
                    GetLayoutOrCreate().SetGuardEndX(GetXPosition());
                    SetUseTallBars(true);
                    AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
                    SetUseTallBars(false);
                    GetLayoutOrCreate().SetCenterStartX(GetXPosition());
                }
                else
                {
                    AddPattern(ResourceStrings2.GetString(1460779010), ResourceStrings2.GetString(1460779030));
                }
            }
        }

        if (GetInvertBars())
        {
            AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
            SetUseTallBars(false);
        }
        else
        {
            AddPattern(ResourceStrings2.GetString(1460779068), ResourceStrings2.GetString(1460780040));
        }

        // TextBaseline receives the x position after the end guard, which is the right edge of the
        // linear bars; the composite placement below depends on it.
        GetLayoutOrCreate().SetTextBaseline(GetXPosition());

        // A supplement, when set, is rendered from the second caption after the main bars.
        if (GetSupplement() != 0)
            RenderBarcode(GetCaption2());

        if (GetUseChecksum())
        {
            if (GetShowLabel() && GetEnabled())
                SetCaption(GetTag() != null ? GetBarcodeData() + GetTag().ToString() : GetBarcodeData());
            else
                SetCaption(GetBarcodeData());
        }

        if (supplementMode > 0)
        {
            composite = null;

            if (supplementMode == 1)
            {
                // Any failure while building the PDF417 composite falls back to MicroPDF417 and
                // leaves supplementMode at 2 for later calls.
                try
                {
                    composite = new Pdf417Symbol();
                    ((Pdf417Symbol)composite).SecurityLevel = 4;
                    composite.SetBarcodeData(compositeData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.InitializeLayout();

                    // Attributes produced by the composite are copied onto this symbol.
                    if (composite.GetAttributes().Count > 0)
                    {
                        foreach (var item in composite.GetAttributes().Keys)
                            GetAttributes().Add(item, composite.GetAttributes()[item]);
                    }
                }
                catch
                {
                    supplementMode = 2;
                }
            }

            if (supplementMode == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).Mode = 4;
                composite.SetBarcodeData(compositeData);
                composite.SetModuleWidth(GetModuleWidth());
                composite.SetWideRatio(GetWideRatio());
                composite.InitializeLayout();

                if (composite.GetAttributes().Count > 0)
                {
                    foreach (var item in composite.GetAttributes().Keys)
                        GetAttributes().Add(item, composite.GetAttributes()[item]);
                }
            }

            //if the composite part has bars, move the main bars to fit below them
            if (composite.GetLayoutOrCreate().GetBars().Count > 0)
            {
                // The linear bars are parked in a temporary layout and the shared list is cleared.
                // The list is then refilled in order: composite bars, six small boxes, then the
                // shifted linear bars.
                BarLayout path = new BarLayout();
                path.GetBars().AddRange(GetLayoutOrCreate().GetBars());
                GetLayoutOrCreate().GetBars().Clear();

                BoundingBox p;
                var bounds = composite.GetLayoutOrCreate().GetBounds();

                // Places the right edge of the linear bars one module left of the composite's
                // right edge. Example: a module of 1, a composite width of 100 and height of 30,
                // and a TextBaseline of 95 give XrightU = 4.
                double XrightU = bounds.GetWidth() - GetLayoutOrCreate().GetTextBaseline() - GetModuleWidth();
                double y = bounds.GetHeight();

                GetLayoutOrCreate().GetBars().AddRange(composite.GetLayoutOrCreate().GetBars());
                // Adds six boxes, each one module by two modules, in three rows starting at the
                // composite height. The outer rows sit at XrightU and at width minus two modules,
                // and the middle row sits one module further out on each side. In the example, the
                // rows fall at y 30, 32 and 34 with x 4 and 98, then 3 and 99.
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(XrightU, y, GetModuleWidth(), GetModuleWidth() * 2, true));
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - (GetModuleWidth() * 2), y, GetModuleWidth(), GetModuleWidth() * 2, true));
                y += GetModuleWidth() * 2;
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(XrightU - GetModuleWidth(), y, GetModuleWidth(), GetModuleWidth() * 2, true));
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - (GetModuleWidth()), y, GetModuleWidth(), GetModuleWidth() * 2, true));
                y += GetModuleWidth() * 2;
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(XrightU, y, GetModuleWidth(), GetModuleWidth() * 2, true));
                GetLayoutOrCreate().GetBars().Add(new BoundingBox(bounds.GetWidth() - (GetModuleWidth() * 2), y, GetModuleWidth(), GetModuleWidth() * 2, true));
                y += GetModuleWidth() * 2;

                // Each linear bar moves right by XrightU and down by the composite height plus six
                // modules, which is 4 and 36 in the example.
                for (int i = 0; i < path.GetBars().Count; i++)
                {
                    p = path.GetBars()[i];
                    p.SetLeft(p.GetLeft() + XrightU); //inc X
                    p.SetTop(p.GetTop() + y); //inc Y
                    // p is written back into the list slot so the shifted box replaces the
                    // original.
                    path.GetBars()[i] = p;

                }
                GetLayoutOrCreate().GetBars().AddRange(path.GetBars());

                //recalc all bounding paths
                GetLayoutOrCreate().SetCenterStartX(GetLayoutOrCreate().GetCenterStartX() + XrightU); //inc X
                GetLayoutOrCreate().SetGuardEndX(GetLayoutOrCreate().GetGuardEndX() + XrightU); //inc X
                GetLayoutOrCreate().SetGuardStartX(GetLayoutOrCreate().GetGuardStartX() + XrightU); //inc X
                GetLayoutOrCreate().SetTextBaseline(GetLayoutOrCreate().GetTextBaseline() + XrightU); //inc X
                GetLayoutOrCreate().SetCenterEndX(GetLayoutOrCreate().GetCenterEndX() + XrightU); //inc X
                GetLayoutOrCreate().SetOriginY(GetLayoutOrCreate().GetOriginY() + XrightU); //inc X
                GetLayoutOrCreate().SetOriginX(GetLayoutOrCreate().GetOriginX() + XrightU); //inc X
            }
        }
    }

    /// <summary>
    /// Left-half and right-half digit patterns come from separate tables, each looked up for its
    /// half in BuildBars.
    /// </summary>
    private void InitializePatterns()
    {
        leftPatterns = new Hashtable();
        leftPatterns.Add('0', ResourceStrings2.GetString(1460768423));
        leftPatterns.Add('1', ResourceStrings2.GetString(1460768426));
        leftPatterns.Add('2', ResourceStrings2.GetString(1460768433));
        leftPatterns.Add('3', ResourceStrings2.GetString(1460768388));
        leftPatterns.Add('4', ResourceStrings2.GetString(1460768395));
        leftPatterns.Add('5', ResourceStrings2.GetString(1460768414));
        leftPatterns.Add('6', ResourceStrings2.GetString(1460768357));
        leftPatterns.Add('7', ResourceStrings2.GetString(1460774802));
        leftPatterns.Add('8', ResourceStrings2.GetString(1460774809));
        leftPatterns.Add('9', ResourceStrings2.GetString(1460768360));

        rightPatterns = new Hashtable();
        rightPatterns.Add('0', ResourceStrings2.GetString(1460768423));
        rightPatterns.Add('1', ResourceStrings2.GetString(1460768426));
        rightPatterns.Add('2', ResourceStrings2.GetString(1460768433));
        rightPatterns.Add('3', ResourceStrings2.GetString(1460768388));
        rightPatterns.Add('4', ResourceStrings2.GetString(1460768395));
        rightPatterns.Add('5', ResourceStrings2.GetString(1460768414));
        rightPatterns.Add('6', ResourceStrings2.GetString(1460768357));
        rightPatterns.Add('7', ResourceStrings2.GetString(1460774802));
        rightPatterns.Add('8', ResourceStrings2.GetString(1460774809));
        rightPatterns.Add('9', ResourceStrings2.GetString(1460768360));
    }

    /// <summary>
    /// Reports checksum support only while a composite mode is active.
    /// </summary>
    public override bool SupportsChecksum()
    {
        return supplementMode > 0;
    }
}
