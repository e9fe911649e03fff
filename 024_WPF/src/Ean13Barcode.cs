/*
 * Validates input text and turns it into drawn bar rectangles for several symbologies, each class
 * overriding a base-class hook that stores the text and then draws. UpcABarcode checks its text
 * against four patterns when it is set, then at render time adds a fixed prefix and a computed
 * check character before handing off to the base renderer. Ean13Barcode splits an optional
 * supplement off at '|' and checks a 12- or 13-digit main value. It then draws guards and digits
 * left to right, writing X positions into the shared BarcodeLayout as it goes, and can place a
 * PDF417 or MicroPDF417 block above the main symbol. GS1AztecCodeBarcode rewrites GS1 text before
 * drawing, and BarcodeLayout holds the rectangles plus the recorded positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Globalization;
using Neodynamic.WPF;

/// <summary>
/// Keeps validated data in its own field so that each render can rebuild the encoded text from
/// scratch, because rendering replaces the base text with a prefixed form.
/// </summary>
internal sealed class UpcABarcode : Code128Barcode
{                      
    /// <summary>
    /// When true, the caption is passed through Code39Helper.NormalizeInput; when false, the raw
    /// encoded text is shown.
    /// </summary>
    bool _addStartStopInText = true;
    /// <summary>
    /// Data accepted by SetText after ApplyCheckDigit, without the render-time prefix; RenderRows
    /// reads it instead of GetText.
    /// </summary>
    string _uData = string.Empty;

    public UpcABarcode()
    {
    }

    public bool GetShowText2()
    {
        return _addStartStopInText;
    }

    public void SetShowText2( bool value)
    {
        _addStartStopInText = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // The input first goes through ApplyCheckDigit with the same fixed string that RenderRows
        // prepends. The result must match at least one of four patterns, or BarcodeException 11000
        // is thrown and the base text stays unchanged.
        _uData = Code39Helper.ApplyCheckDigit( value, StringTable.GetCachedString(-809528211));
                        
        if (BarcodeSymbology.MatchesPattern(_uData, StringTable.GetCachedString(-809528204)) || BarcodeSymbology.MatchesPattern(_uData, StringTable.GetCachedString(-809528084)) || BarcodeSymbology.MatchesPattern(_uData, StringTable.GetCachedString(-809528183)) || BarcodeSymbology.MatchesPattern(_uData, StringTable.GetCachedString(-809506011)))
            base.SetText(_uData);
        else
            throw new BarcodeException(11000);
    }

    protected override void RenderRows()
    {
        // Rendering starts from _uData, not GetText, because base.SetText below overwrites the
        // stored text with the prefixed form; starting from GetText would add the prefix again on
        // every render.
        StringBuilder sData = new StringBuilder(StringTable.GetCachedString(-809528211));
        sData.Append( _uData);
        // The check character is computed over the prefix and the data together, so the prefix
        // affects its value.
        sData.Append( Code39Helper.ComputeCheckChar(sData.ToString()));

        base.SetText(sData.ToString());
        base.RenderRows();

        // The caption is set only for right-aligned output, after base.RenderRows, so it shows the
        // full prefixed text including the check character.
        if (GetRightAligned())
        {
            if (_addStartStopInText)
                SetCaption(Code39Helper.NormalizeInput(base.GetText()));
            else
                SetCaption(base.GetText());               
        }

    }
}


/// <summary>
/// Draws a 13-digit symbol in which digit 0 is never drawn as bars; it only selects the parity row
/// used for digits 2 to 6. The symbol can carry a stacked 2D supplement.
/// </summary>
internal sealed class Ean13Barcode : SupplementRenderer
{
    /// <summary>
    /// Ten parity strings indexed by the first digit; character i-2 of the chosen string decides
    /// whether digit i (2 to 6) uses the even table ('B') or the odd table.
    /// </summary>
    private string[] _parityPatterns;
    /// <summary>
    /// Each of the three tables is keyed by the chars '0' to '9'. _rightCodes is filled from the
    /// same ten string keys as _leftOddCodes, so left-odd and right-half digits share patterns and
    /// differ only in the style string passed to AddPattern.
    /// </summary>
    private Hashtable _leftOddCodes;
    private Hashtable _leftEvenCodes;
    private Hashtable _rightCodes;
    /// <summary>
    /// 0 means no supplement, 1 means try Pdf417Encoder2, 2 means MicroPdf417Encoder (also used
    /// when mode 1 throws). ResetElements forces it to 0 when no supplement text is present.
    /// </summary>
    internal short SupplementMode;
    /// <summary>
    /// Text after the first '|' in the input; any further '|'-separated parts are ignored.
    /// </summary>
    private string _supplementData = string.Empty;
    private static string _digitsPattern = StringTable.GetCachedString(-809532967);

    public Ean13Barcode()
    {
        InitializeTables();
    }

    /// <summary>
    /// Checks the text and then draws it. Empty or null text throws 10000. For example,
    /// "590123412345|ABC" keeps "590123412345" as the main text, because base.SetText replaces it,
    /// and "ABC" becomes the supplement.
    /// </summary>
    internal override void ResetElements()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        string[] parts = GetText().Split('|');
        base.SetText(parts[0]);
        _supplementData = parts.Length > 1 ? parts[1] : string.Empty;

        if (BarcodeSymbology.MatchesPattern(GetText(), _digitsPattern))
        {
            // Only 12 or 13 digits pass. With 12 digits, Inverted is set and DrawSymbol later
            // appends the check digit. With 13 digits, the last digit must match the computed one
            // or 11000 is thrown.
            if (GetText().Length < 12 || GetText().Length > 13)
                throw new BarcodeException(11000);

            if (GetText().Length == 12)
                SetInverted(true);
            else if (!IsValidCheckDigit(GetText()))
                throw new BarcodeException(11000);
        }
        else
            throw new BarcodeException(11000);

        if (_supplementData.Length > 0)
        {
            // The supplement is checked as GS1 application identifiers when Inverted is set (by
            // the 12-digit branch or earlier); otherwise only its characters are checked, and a
            // failure throws 11001.
            if (Inverted())
                Gs1Barcode128.ValidateApplicationIdentifiers(_supplementData);
            else if (!Gs1Barcode128.IsValidCharacters(_supplementData))
                throw new BarcodeException(11001);
        }
        else
        {
            SupplementMode = 0;
        }

        // base.ResetElements runs before DrawSymbol, so drawing starts from whatever state the
        // base reset leaves behind.
        base.ResetElements();
        DrawSymbol();
    }

    /// <summary>
    /// Computes the check digit over the first 12 characters and compares it with the 13th. Any
    /// other length throws 11000 instead of returning false. char.Parse needs the computed value to
    /// print as exactly one character.
    /// </summary>
    public bool IsValidCheckDigit(string value)
    {
        if (value.Length == 13)
            return char.Parse(ComputeCheckDigit(value.Substring(0, 12)).ToString(CultureInfo.InvariantCulture)) == value[12];

        throw new BarcodeException(11000);
    }

    /// <summary>
    /// Drawing order is start guard, digit 1, digits 2 to 6, center guard, digits 7 to 12, end
    /// guard. X positions are recorded after the start guard (RightMargin), after digit 6
    /// (BottomMargin), after the center guard (GuardLeft), after digit 12 (GuardRight) and after
    /// the end guard (GuardTop). The supplement stacking below relies on GuardTop.
    /// </summary>
    protected void DrawSymbol()
    {
        BarcodeSymbology extra;
        int i;
        double gap, shiftY, shiftX;
        // One thirteenth of the module width; for example, a width of 13 gives 1. With
        // UseAlternateParity, each digit's bar gap moves up or down by this amount, then goes back
        // to the saved gap after its pattern is added.
        double moduleShift = GetModuleWidth() / 13d;
        gap = GetBarGap();

        // After this, GetText has 13 characters, so indexes 0 to 12 below are valid.
        if (GetText().Length == 12)
            SetText(GetText() + ComputeCheckDigit(GetText()).ToString(CultureInfo.InvariantCulture));

        // With a border, the guard patterns are drawn at the alternate height; the flag is cleared
        // right after so digit patterns use the normal height.
        if (GetShowBorder())
        {
            SetUseAltHeight(true);
            AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
            SetUseAltHeight(false);
        }
        else
        {
            AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
        }
        EnsureElements().SetRightMargin(GetXPosition());

        // The first digit picks the parity row; for example, text starting with '4' uses
        // _parityPatterns[4].
        string parity = _parityPatterns[int.Parse(GetText()[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)];
        string pattern;

        // Digit 1 always uses the odd table; its gap adjustment runs parity-A minus, parity-B
        // plus, the same as the odd-table digits in the loop.
        if (IsParityA(GetText()[1]) && UseAlternateParity())
            SetBarGap(gap - moduleShift);
        else if (IsParityB(GetText()[1]) && UseAlternateParity())
            SetBarGap(gap + moduleShift);

        pattern = (string)_leftOddCodes[GetText()[1]];
        AddPattern(pattern, StringTable.GetCachedString(-809518658));
        SetBarGap(gap);

        for (i = 2; i < 12; i++)
        {
            if (i <= 6)
            {
                // Digit 2 reads parity[0] and digit 6 reads parity[4], so each parity string needs
                // at least five characters.
                if (parity[i - 2] == 'B')
                {
                    // Even-table digits shift the gap the opposite way from odd-table digits:
                    // parity-A plus, parity-B minus.
                    if (IsParityA(GetText()[i]) && UseAlternateParity())
                        SetBarGap(gap + moduleShift);
                    else if (IsParityB(GetText()[i]) && UseAlternateParity())
                        SetBarGap(gap - moduleShift);

                    pattern = (string)_leftEvenCodes[GetText()[i]];
                }
                else
                {
                    if (IsParityA(GetText()[i]) && UseAlternateParity())
                        SetBarGap(gap - moduleShift);
                    else if (IsParityB(GetText()[i]) && UseAlternateParity())
                        SetBarGap(gap + moduleShift);

                    pattern = (string)_leftOddCodes[GetText()[i]];
                }
                AddPattern(pattern, StringTable.GetCachedString(-809518658));
            }
            else
            {
                // Right-half digits 7 to 11 use the same shift direction as the even-table digits.
                if (IsParityA(GetText()[i]) && UseAlternateParity())
                    SetBarGap(gap + moduleShift);
                else if (IsParityB(GetText()[i]) && UseAlternateParity())
                    SetBarGap(gap - moduleShift);

                pattern = (string)_rightCodes[GetText()[i]];
                AddPattern(pattern, StringTable.GetCachedString(-809529697));
            }
            SetBarGap(gap);

            // The center guard is placed right after digit 6, with BottomMargin and GuardLeft
            // recorded on either side of it.
            if (i == 6)
            {
                EnsureElements().SetBottomMargin(GetXPosition());
                if (GetShowBorder())
                {
                    SetUseAltHeight(true);
                    AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
                    SetUseAltHeight(false);
                }
                else
                {
                    AddPattern(StringTable.GetCachedString(-809533008), StringTable.GetCachedString(-809532996));
                }
                EnsureElements().SetGuardLeft(GetXPosition());
            }
        }

        // Digit 12 is the check digit (appended earlier if the input had 12 digits) and is drawn
        // with the right-half table.
        if (IsParityA(GetText()[12]) && UseAlternateParity())
            SetBarGap(gap + moduleShift);
        else if (IsParityB(GetText()[12]) && UseAlternateParity())
            SetBarGap(gap - moduleShift);

        pattern = (string)_rightCodes[GetText()[12]];
        AddPattern(pattern, StringTable.GetCachedString(-809529697));
        SetBarGap(gap);
        EnsureElements().SetGuardRight(GetXPosition());

        if (GetShowBorder())
        {
            SetUseAltHeight(true);
            AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
            SetUseAltHeight(false);
        }
        else
        {
            AddPattern(StringTable.GetCachedString(-809533014), StringTable.GetCachedString(-809529990));
        }
        EnsureElements().SetGuardTop(GetXPosition());

        if (SupplementType() != 0)
            Render(Value());

        if (GetRightAligned())
        {
            // With Inverted and ShowGuards both set, a non-null tag is appended to the caption
            // text.
            if (GetInverted() && GetShowGuards())
                SetCaption(GetTag() != null ? GetText() + GetTag().ToString() : GetText());
            else
                SetCaption(GetText());
        }

        if (SupplementMode > 0)
        {
            extra = null;

            if (SupplementMode == 1)
            {
                // Any exception from the PDF417 encoder switches the mode to 2, so the MicroPDF417
                // block below runs as the fallback. Exceptions from that fallback are not caught
                // here.
                try
                {
                    extra = new Pdf417Encoder2();
                    ((Pdf417Encoder2)extra).columnCount = 4;
                    extra.SetText(_supplementData);
                    extra.SetModuleWidth(GetModuleWidth());
                    extra.SetWideRatio(GetWideRatio());
                    extra.ResetElements();

                    // Properties produced by the supplement encoder are copied into this barcode's
                    // own property collection.
                    if (extra.GetProperties().Count > 0)
                        foreach (object key in extra.GetProperties().Keys)
                            GetProperties().Add(key, extra.GetProperties()[key]);
                }
                catch
                {
                    SupplementMode = 2;
                }
            }

            if (SupplementMode == 2)
            {
                extra = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)extra).columnCount = 4;
                extra.SetText(_supplementData);
                extra.SetModuleWidth(GetModuleWidth());
                extra.SetWideRatio(GetWideRatio());
                extra.ResetElements();

                if (extra.GetProperties().Count > 0)
                    foreach (object key in extra.GetProperties().Keys)
                        GetProperties().Add(key, extra.GetProperties()[key]);
            }

            // Stacking happens only when the supplement encoder produced rectangles; otherwise the
            // main symbol is left where it was drawn.
            if (extra.EnsureElements().GetItems().Count > 0)
            {
                // The main symbol's rectangles move into a temporary layout and the live list is
                // cleared, so the supplement rectangles come first in the final list.
                BarcodeLayout mainLayout = new BarcodeLayout();
                mainLayout.GetItems().AddRange(EnsureElements().GetItems());
                EnsureElements().GetItems().Clear();

                Rect2 item;
                Point2D bounds = extra.EnsureElements().ComputeBounds();
                // bounds gives the supplement's right and bottom edges. For example, with right
                // edge 100, GuardTop 95 and module 1, shiftX is 4, so the main end guard lands at
                // 99, one module inside the supplement edge.
                shiftX = bounds.GetCoordX() - EnsureElements().GetGuardTop() - GetModuleWidth();
                shiftY = bounds.GetCoordY();

                EnsureElements().GetItems().AddRange(extra.EnsureElements().GetItems());
                // Six 1-by-2-module rectangles form three rows below the supplement. Rows one and
                // three sit at shiftX and at the right edge minus two modules; row two is offset
                // one module outward. Each row moves shiftY down by two modules.
                EnsureElements().GetItems().Add(new Rect2(shiftX, shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - GetModuleWidth() * 2d, shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                shiftY += GetModuleWidth() * 2d;
                EnsureElements().GetItems().Add(new Rect2(shiftX - GetModuleWidth(), shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - GetModuleWidth(), shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                shiftY += GetModuleWidth() * 2d;
                EnsureElements().GetItems().Add(new Rect2(shiftX, shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                EnsureElements().GetItems().Add(new Rect2(bounds.GetCoordX() - GetModuleWidth() * 2d, shiftY, GetModuleWidth(), 2d * GetModuleWidth(), true));
                shiftY += GetModuleWidth() * 2d;

                // Each main-symbol rectangle is moved by (shiftX, shiftY), putting it below the
                // three separator rows, and is then written back into the list.
                for (int j = 0; j < mainLayout.GetItems().Count; j++)
                {
                    item = mainLayout.GetItems()[j];
                    item.SetX(item.GetX() + shiftX);
                    item.SetY(item.GetY() + shiftY);
                    mainLayout.GetItems()[j] = item;
                }

                EnsureElements().GetItems().AddRange(mainLayout.GetItems());

                // The recorded positions are all X values, so only shiftX is added to them.
                EnsureElements().SetGuardLeft(EnsureElements().GetGuardLeft() + shiftX);
                EnsureElements().SetBottomMargin(EnsureElements().GetBottomMargin() + shiftX);
                EnsureElements().SetRightMargin(EnsureElements().GetRightMargin() + shiftX);
                EnsureElements().SetGuardTop(EnsureElements().GetGuardTop() + shiftX);
                EnsureElements().SetGuardRight(EnsureElements().GetGuardRight() + shiftX);
                EnsureElements().SetTopMargin(EnsureElements().GetTopMargin() + shiftX);
                EnsureElements().SetLeftMargin(EnsureElements().GetLeftMargin() + shiftX);
            }
        }
    }

    /// <summary>
    /// Called once from the constructor; each table gets exactly ten entries, one per digit.
    /// </summary>
    private void InitializeTables()
    {
        _parityPatterns = new string[] { StringTable.GetCachedString(-809533048), StringTable.GetCachedString(-809533036), StringTable.GetCachedString(-809533344), StringTable.GetCachedString(-809533332), StringTable.GetCachedString(-809533320), StringTable.GetCachedString(-809533372), StringTable.GetCachedString(-809533360), StringTable.GetCachedString(-809533348), StringTable.GetCachedString(-809533400), StringTable.GetCachedString(-809533388) };

        _leftOddCodes = new Hashtable();
        _leftOddCodes.Add('0', StringTable.GetCachedString(-809519100));
        _leftOddCodes.Add('1', StringTable.GetCachedString(-809519087));
        _leftOddCodes.Add('2', StringTable.GetCachedString(-809519074));
        _leftOddCodes.Add('3', StringTable.GetCachedString(-809518869));
        _leftOddCodes.Add('4', StringTable.GetCachedString(-809518864));
        _leftOddCodes.Add('5', StringTable.GetCachedString(-809518851));
        _leftOddCodes.Add('6', StringTable.GetCachedString(-809518902));
        _leftOddCodes.Add('7', StringTable.GetCachedString(-809533440));
        _leftOddCodes.Add('8', StringTable.GetCachedString(-809533427));
        _leftOddCodes.Add('9', StringTable.GetCachedString(-809518889));

        _leftEvenCodes = new Hashtable();
        _leftEvenCodes.Add('0', StringTable.GetCachedString(-809533414));
        _leftEvenCodes.Add('1', StringTable.GetCachedString(-809533209));
        _leftEvenCodes.Add('2', StringTable.GetCachedString(-809533204));
        _leftEvenCodes.Add('3', StringTable.GetCachedString(-809533191));
        _leftEvenCodes.Add('4', StringTable.GetCachedString(-809533242));
        _leftEvenCodes.Add('5', StringTable.GetCachedString(-809533229));
        _leftEvenCodes.Add('6', StringTable.GetCachedString(-809533224));
        _leftEvenCodes.Add('7', StringTable.GetCachedString(-809533275));
        _leftEvenCodes.Add('8', StringTable.GetCachedString(-809533262));
        _leftEvenCodes.Add('9', StringTable.GetCachedString(-809533249));

        _rightCodes = new Hashtable();
        _rightCodes.Add('0', StringTable.GetCachedString(-809519100));
        _rightCodes.Add('1', StringTable.GetCachedString(-809519087));
        _rightCodes.Add('2', StringTable.GetCachedString(-809519074));
        _rightCodes.Add('3', StringTable.GetCachedString(-809518869));
        _rightCodes.Add('4', StringTable.GetCachedString(-809518864));
        _rightCodes.Add('5', StringTable.GetCachedString(-809518851));
        _rightCodes.Add('6', StringTable.GetCachedString(-809518902));
        _rightCodes.Add('7', StringTable.GetCachedString(-809533440));
        _rightCodes.Add('8', StringTable.GetCachedString(-809533427));
        _rightCodes.Add('9', StringTable.GetCachedString(-809518889));
    }

    /// <summary>
    /// True whenever a supplement mode is active.
    /// </summary>
    public override bool IsExtended()
    {
        return SupplementMode > 0;
    }
}


/// <summary>
/// Before drawing, turns GS1 element text into the form the Aztec base encoder expects, with FNC1
/// enabled.
/// </summary>
internal sealed class GS1AztecCodeBarcode : AztecEncoder
{
    /// <summary>
    /// Despite its name, this flag only decides in DrawModules whether the text is checked as GS1
    /// application identifiers.
    /// </summary>
    private bool _showLabel;

    public bool GetShowLabel()
    {
        return _showLabel;
    }

    public void SetShowLabel(bool value)
    {
        _showLabel = value;
    }

    protected override void DrawModules()
    {
        if (GetShowLabel())
            Gs1Barcode128.ValidateApplicationIdentifiers(GetText());

        // An automatic human-readable caption is set only when right-aligned and no caption
        // exists, so a caption set by the caller is kept.
        if (GetRightAligned() && string.IsNullOrEmpty(GetCaption()))
            SetCaption(Gs1Barcode128.ToHumanReadable(GetText()));

        SetFnc1Enabled(true);

        string expanded = Gs1Barcode128.ExpandAiCodes(GetText());
        // The expanded text gets a fixed prefix, and every U+00C8 character in it is replaced by
        // that same fixed string.
        SetText(StringTable.GetCachedString(-809532434) + expanded.Replace("\u00C8", StringTable.GetCachedString(-809532434)));

        base.DrawModules();
    }
}


/// <summary>
/// A list of drawn rectangles plus seven recorded positions. Ean13Barcode writes X positions into
/// the position fields as it draws and shifts them when it stacks a supplement.
/// </summary>
internal sealed class BarcodeLayout
{
    private double _leftMargin;
    private double _topMargin;
    private double _rightMargin;
    private double _bottomMargin;
    private double _guardLeft;
    private double _guardRight;
    private double _guardTop;
    private List<Rect2> _items = new List<Rect2>();

    public BarcodeLayout()
    {
    }

    internal List<Rect2> GetItems()
    {
        return _items;
    }

    /// <summary>
    /// Returns the largest right edge and the largest bottom edge over all items, not a box
    /// anchored at the smallest coordinates. For example, (0,0,2,10) and (5,3,1,4) give (6,10). An
    /// empty list returns default(Point2D).
    /// </summary>
    internal Point2D ComputeBounds()
    {
        if (_items.Count == 0)
            return default(Point2D);

        Rect2 first = _items[0];
        double maxX = first.GetX() + first.GetWidth();
        double maxY = first.GetY() + first.GetHeight();
        int count = _items.Count;

        for (int i = 1; i < count; i++)
        {
            Rect2 item = _items[i];

            if (item.GetX() + item.GetWidth() > maxX)
                maxX = item.GetX() + item.GetWidth();

            if (item.GetY() + item.GetHeight() > maxY)
                maxY = item.GetY() + item.GetHeight();
        }

        return new Point2D(maxX, maxY);
    }

    public double GetLeftMargin()
    {
        return _leftMargin;
    }

    public void SetLeftMargin(double value)
    {
        _leftMargin = value;
    }

    public double GetTopMargin()
    {
        return _topMargin;
    }

    public void SetTopMargin(double value)
    {
        _topMargin = value;
    }

    public double GetRightMargin()
    {
        return _rightMargin;
    }

    public void SetRightMargin(double value)
    {
        _rightMargin = value;
    }

    public double GetBottomMargin()
    {
        return _bottomMargin;
    }

    public void SetBottomMargin(double value)
    {
        _bottomMargin = value;
    }

    public double GetGuardLeft()
    {
        return _guardLeft;
    }

    public void SetGuardLeft(double value)
    {
        _guardLeft = value;
    }

    public double GetGuardRight()
    {
        return _guardRight;
    }

    public void SetGuardRight(double value)
    {
        _guardRight = value;
    }

    public double GetGuardTop()
    {
        return _guardTop;
    }

    public void SetGuardTop(double value)
    {
        _guardTop = value;
    }
}
