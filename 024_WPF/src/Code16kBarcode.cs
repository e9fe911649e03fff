/*
 * Builds a stacked barcode from the text as rows of five symbol slots. It draws bars through
 * AddPattern, tracking the top of the current row in _yposprev and the horizontal position through
 * Get/SetXPosition. ResetElements checks the text against the expression for the selected mode,
 * then RenderBars encodes characters (digit pairs in Mode2), pads the last row and accumulates two
 * weighted sums. The slot just after the first row's start pattern is filled last, with a value
 * built from the row count and mode, before the two check values and the stop pattern.
 * DrawRowBreak closes one row and opens the next, and RenderBars finally records the row count in
 * _rows.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;

internal sealed partial class Code16kBarcode : BarcodeSymbology
{
    #region Private Fields

    /// <summary>
    /// Bar patterns indexed by symbol value; both check values are taken modulo 107, so they index
    /// 0 to 106 here.
    /// </summary>
    private string[] _barcodeValues;
    private int[] _code0Set;
    private int[] _code1Set;
    private int[] _code2Set;
    /// <summary>
    /// Indexed by row number minus one; the entry is drawn at the start of each row.
    /// </summary>
    private string[] _checkSums;
    /// <summary>
    /// Indexed by row number minus one; the entry closes each row, both at a row break and after
    /// the last row.
    /// </summary>
    private string[] _secDivs;

    /// <summary>
    /// Chooses the validation pattern, the set used to look up values, and the offset added to the
    /// row-count value, so it must be set before rendering.
    /// </summary>
    private Neodynamic.WPF.Code16k _mode;
    /// <summary>
    /// Top of the row being drawn; RenderBars starts it at the bearer bar width and DrawRowBreak
    /// moves it down by one bar height plus one bearer bar width per row.
    /// </summary>
    private double _yposprev;
    /// <summary>
    /// Rows drawn by the last RenderBars call; 0 until a render completes.
    /// </summary>
    private int _rows;

    /// <summary>
    /// The default bearer bar width is one WPF device-independent unit, which is 1/96 inch.
    /// </summary>
    double _bearerBarWidth = 0.010416666666666666; //1/96 inch
    /// <summary>
    /// Only the Left value is read here, as the x where each row starts.
    /// </summary>
    Thickness _padding = new Thickness(0);

    private static string _code0Pattern = @"^[\x00-\x5F]+$";
    private static string _code1Pattern = @"^[\x00-\x7F]+$";
    private static string _code2Pattern = @"^[0-9]+$";
    #endregion

    #region constructors
    public Code16kBarcode()
    {
        // InitCode16kBarcode runs first, then the defaults: Mode0, a bar height of 0.15 (also the
        // height of each row) and x at 0.
        InitCode16kBarcode();
        _mode = Neodynamic.WPF.Code16k.Mode0;
        _yposprev = 0;
        SetBarHeight(0.15);
        SetXPosition(0);
    }

    public Neodynamic.WPF.Code16k GetMode()
    {
        return _mode;
    }

    public void SetMode(Neodynamic.WPF.Code16k value)
    {
        _mode = value;
    }

    public int GetRowCount()
    {
        return _rows;
    }

    public double GetBearerBarWidth()
    {
        return _bearerBarWidth;
    }

    public void SetBearerBarWidth(double value)
    {
        _bearerBarWidth = value;
    }

    public Thickness GetQuietZone()
    {
        return _padding;
    }

    public void SetQuietZone(Thickness value)
    {
        _padding = value;
    }

    #endregion

    internal override void ResetElements()
    {
        // Empty or mode-invalid text throws ArgumentException before base.ResetElements and
        // RenderBars run, so nothing is drawn for it.
        if (GetText() == null || GetText().Length == 0)
        {
            throw new ArgumentException(StringTable.GetCachedString(-809518777));
        }
        if (!IsValidInput(GetText()))
        {
            throw new ArgumentException(StringTable.GetCachedString(-809518820));
        }

        base.ResetElements();

        RenderBars();
    }

    public bool IsValidInput(String input)
    {
        string pattern = string.Empty;

        // Mode0 accepts ASCII 0 to 95 (its set), Mode1 ASCII 0 to 127 and Mode2 digits only.
        switch (_mode)
        {
            case Neodynamic.WPF.Code16k.Mode0:
                {
                    pattern = _code0Pattern;
                    break;
                }

            case Neodynamic.WPF.Code16k.Mode1:
                {
                    pattern = _code1Pattern;
                    break;
                }

            case Neodynamic.WPF.Code16k.Mode2:
                {
                    pattern = _code2Pattern;
                    break;
                }
        }

        return Regex.IsMatch(input, pattern);
    }

    protected void RenderBars()
    {

        Thickness paddingtickness = GetQuietZone();
        SetXPosition(paddingtickness.Left);

        int checkSum2 = 0;
        int value = 0;
        // row is the weight of the next symbol in both sums. iRow counts slots used in the current
        // row and starts at 1, because row 1's first slot is filled at the end with the row-count
        // value.
        int row = 2;
        int checkSum1 = 0;
        bool _selshft = false;
        int currentRow = 1;
        int iRow = 1;
        _yposprev = GetBearerBarWidth();
        AddPattern(_checkSums[0], StringTable.GetCachedString(-809518175), GetBarHeight(), _yposprev);
        // Save the position just after row 1's start pattern so the row-count value, known only
        // once all rows are laid out, can be drawn there later.
        double bh2 = GetXPosition();
        double bh1 = _yposprev;
        AddPattern(StringTable.GetCachedString(-809518688), StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);

        for (int i = 0; i < GetText().Length; i++)
        {
            // A row holds five slots, so a full row is closed and a new one opened; iRow resets to
            // 0 and the increment at the end of this pass makes it 1.
            if (iRow == 5)
            {
                currentRow = DrawRowBreak(currentRow);
                iRow = 0;
            }

            switch (_mode)
            {
                case Neodynamic.WPF.Code16k.Mode0:
                case Neodynamic.WPF.Code16k.Mode1:
                    {
                        int[] charSet = _mode == Neodynamic.WPF.Code16k.Mode0 ? _code0Set : _code1Set;
                        value = IndexOf4(charSet, GetText()[i]);
                        AddPattern(_barcodeValues[value], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
                        // Weights rise by one per symbol from 2 on the first data slot, and checkSum2
                        // uses the weight plus one. The fifth data value therefore weighs 6 here
                        // and 7 in checkSum2.
                        checkSum1 += value * row;
                        checkSum2 += value * (row + 1);
                        break;
                    }

                case Neodynamic.WPF.Code16k.Mode2:
                    {
                        // Mode2 packs two digits per symbol. For "123", "12" is looked up in
                        // _code2Set; then "3" has no partner, so value 100 is emitted, _selshft is
                        // set and i drops back so the loop revisits "3", drawn as 3 + 16 = 19.
                        String item = GetText()[i].ToString();
                        i += 1;

                        if (!_selshft)
                        {
                            if (i < GetText().Length)
                            {
                                item = item + GetText()[i].ToString();
                                value = IndexOf4(_code2Set, int.Parse(item));
                                AddPattern(_barcodeValues[value], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
                                checkSum1 += value * row;
                                checkSum2 += value * (row + 1);
                            }
                            else
                            {
                                value = 100;
                                checkSum1 += value * row;
                                checkSum2 += value * (row + 1);
                                AddPattern(_barcodeValues[100], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
                                _selshft = true;
                                // i is already past the end; subtracting 2 lets the loop's i++
                                // land on the last digit again.
                                i -= 2;
                            }
                        }
                        else
                        {
                            _selshft = false;

                            int zh01 = int.Parse(item) + 16;
                            AddPattern(_barcodeValues[zh01], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
                            checkSum1 += zh01 * row;
                            checkSum2 += zh01 * (row + 1);
                        }
                        break;
                    }

            }

            // Each emitted symbol, including the value 100 one, takes one slot and one weight
            // step.
            row += 1;
            iRow = iRow + 1;
        }

        // Row 1 is filled to five slots, so the symbol has at least two rows.
        if (currentRow == 1)
        {
            for (int i = iRow; i < 5; i++)
            {
                AddPattern(StringTable.GetCachedString(-809518254), StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
                iRow += 1;
                checkSum1 += 103 * row;
                checkSum2 += 103 * (row + 1);
                row += 1;
            }
        }

        // Pad with value 103 until three slots of the current row are used, breaking rows as
        // needed, which leaves two slots for the check values. "AB" in Mode0 ends row 1 at iRow 3,
        // is padded to 5, breaks, and gets three pads on row 2.
        while (iRow != 3)
        {
            if (iRow == 5)
            {
                currentRow = DrawRowBreak(currentRow);
                iRow = 0;
            }

            AddPattern(StringTable.GetCachedString(-809518254), StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
            iRow += 1;
            checkSum1 += 103 * row;
            checkSum2 += 103 * (row + 1);
            row += 1;
        }

        // Calculate checksum
        double bh3 = GetXPosition();
        double bh4 = _yposprev;
        SetXPosition(bh2);
        _yposprev = bh1;
        int cs1 = 0;

        // Value for the reserved slot: (rows - 2) * 7 plus 0, 1 or 2 for the mode; three rows in
        // Mode1 give 1 * 7 + 1 = 8.
        switch (_mode)
        {
            case Neodynamic.WPF.Code16k.Mode0:
                {
                    cs1 = (currentRow - 2) * 7;
                    break;
                }

            case Neodynamic.WPF.Code16k.Mode1:
                {
                    cs1 = (currentRow - 2) * 7 + 1;
                    break;
                }

            case Neodynamic.WPF.Code16k.Mode2:
                {
                    cs1 = (currentRow - 2) * 7 + 2;
                    break;
                }
        }

        // Drawn at the saved slot in row 1, then the saved end of the last row is restored so the
        // check values follow the padding.
        AddPattern(_barcodeValues[cs1], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
        SetXPosition(bh3);
        _yposprev = bh4;

        // The reserved slot weighs 1 in checkSum1 and 2 in checkSum2, ahead of the data weights
        // that start at 2 and 3.
        checkSum1 += cs1;
        checkSum2 += (cs1 * 2);

        // First Check Digit
        int cs2 = checkSum2 % 107;
        AddPattern(_barcodeValues[cs2], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);
        
        // Second Check Digit
        checkSum1 += cs2 * row;
        // The first check value is weighted by the next slot's weight and folded into checkSum1
        // before the second is taken, so the second depends on the first.
        int cs3 = checkSum1 % 107;
        AddPattern(_barcodeValues[cs3], StringTable.GetCachedString(-809518669), GetBarHeight(), _yposprev);

        // Stop
        AddPattern(_secDivs[currentRow - 1], StringTable.GetCachedString(-809518658), GetBarHeight(), _yposprev);

        //Border 
        EnsureElements().GetItems().Add(new Rect2(0, 0, GetXPosition(), GetBearerBarWidth()));
        // Both edges span from x 0 to the end of the last row; the bottom one sits one bar height
        // below the top of the last row.
        EnsureElements().GetItems().Add(new Rect2(0, _yposprev + GetBarHeight(), GetXPosition(), GetBearerBarWidth()));
        _rows = currentRow;
        // The row count is also published through GetProperties.
        GetProperties().Add(StringTable.GetCachedString(-809518709), _rows);
    }

    public int DrawRowBreak(int currentRow)
    {
        // Order matters: the closing pattern uses the old row number, the separator goes below the
        // finished row, and the next start pattern uses the incremented number.
        AddPattern(_secDivs[currentRow - 1], StringTable.GetCachedString(-809518658), GetBarHeight(), _yposprev);
        _yposprev += GetBarHeight();
        currentRow += 1;
        // The separator spans from the left quiet zone to the end of the finished row.
        EnsureElements().GetItems().Add(new Rect2(GetQuietZone().Left, _yposprev, GetXPosition() - GetQuietZone().Left, GetBearerBarWidth()));
        _yposprev += GetBearerBarWidth();
        SetXPosition(GetQuietZone().Left);
        AddPattern(_checkSums[currentRow - 1], StringTable.GetCachedString(-809518175), GetBarHeight(), _yposprev);
        return currentRow;
    }

    public override bool IsExtended()
    {
        return true;
    }
}
