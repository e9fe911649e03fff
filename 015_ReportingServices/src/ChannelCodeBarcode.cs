/*
 * Encodes a number of up to seven digits as a bar pattern by enumeration rather than arithmetic.
 * Initialize checks the text, then Render walks every allowed bar and space width combination in a
 * fixed order through the mutually recursive EncodeBars and EncodeSpaces. The counter _codeWords
 * rises once per complete combination, and CopyPattern records the widths when the counter equals
 * the requested value, so value n yields the combination reached after n others. The recorded
 * widths land in _strToRet, which Render then reuses to build the matching colors before handing
 * both to AddPattern.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


internal sealed class ChannelCodeBarcode : BarcodeEncoder
{
    /// <summary>
    /// Counts completed width combinations during one Render; reset to 0 before each enumeration.
    /// </summary>
    private long _codeWords;
    private long _dataLength;
    /// <summary>
    /// Bar width per slot. Render zeroes all 11 slots and presets some, the enumeration fills slots
    /// 3 through Columns + 2, and CopyPattern skips any slot left at 0.
    /// </summary>
    private int[] _iBar = new int[11];
    private int[] _iSpace = new int[11];
    private System.Text.StringBuilder _strToRet = new System.Text.StringBuilder();
    private static string _validCharsPDF417 = "^[0-9]*$";
    /// <summary>
    /// Number of channels. Render checks the value against a limit for 3 to 8 channels, and the
    /// recursion depth follows this count.
    /// </summary>
    public int Columns = 5;

    public ChannelCodeBarcode()
    {
    }

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NULL_OR_EMPTY);
        }


        if (!(IsMatchPattern(GetText(), _validCharsPDF417)))
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
        }

        // Seven digits at most and no more than 7742862, the highest limit Render accepts for any
        // channel count.
        if ((GetText().Length > 7) || (int.Parse(GetText()) > 7742862))
        {
            throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();
        Render();
    }

    protected void Render()
    {
        string txt = GetText();
        _dataLength = long.Parse(txt);
        int i;
        string pattern;

        // Each channel count has its own maximum value; e.g. with Columns = 3 the text "30" is
        // rejected because 30 > 26. Values of Columns outside 3 to 8 skip this check.
        switch (Columns)
        {
            case 3:
                if (_dataLength > 26L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 4:
                if (_dataLength > 292L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 5:
                if (_dataLength > 3493L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 6:
                if (_dataLength > 44072L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 7:
                if (_dataLength > 576688L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            case 8:
                if (_dataLength > 7742862L)
                {
                    throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
                }
                break;
            default:
                break;
        }

        // Clears leftovers from an earlier Render so CopyPattern emits only this run's widths.
        for (i = 0; i < 11; i++)
        {
            _iSpace[i] = 0;
            _iBar[i] = 0;
        }

        // Fixed leading widths, which the first enumerated column sees as its neighbours in the
        // minimum-space test of EncodeSpaces.
        _iSpace[0] = _iBar[1] = _iSpace[1] = _iBar[2] = _iSpace[2] = 1;
        _codeWords = 0;
        _strToRet.Length = 0;

        // Starts at column 3 with Columns as both the bar and the space budget; the recursion
        // returns after every combination has been counted, leaving the matching one in _strToRet.
        EncodeBars(Columns, 3, Columns, Columns);

        pattern = _strToRet.ToString();
        _strToRet.Length = 0;
        // Element i alternates starting with a bar, so a pattern "1111..." gets the colors
        // "bwbw...".
        for (i = 0; i < pattern.Length; i++)
        {
            _strToRet.Append(i % 2 == 0 ? 'b' : 'w');
        }

        AddPattern(pattern, _strToRet.ToString());

        // The caption is the text left-padded with zeros to Columns - 1 digits, e.g. Columns 5 and
        // "42" give "0042".
        if (GetShowCheck())
        {
            SetResult(GetText().PadLeft(Columns - 1, '0'));
        }
    }

    private void CopyPattern()
    {
        // Only the combination whose zero-based position equals the value is written: "1111" comes
        // first, then each non-zero bar and space width in slot order.
        if ((_codeWords == _dataLength))
        {
            _strToRet.Append("1111");
            for (int i = 0; i < _iBar.Length; i += 1)
            {
                if (_iBar[i] > 0)
                {
                    _strToRet.Append(_iBar[i]);
                }
                if (_iSpace[i] > 0)
                {
                    _strToRet.Append(_iSpace[i]);
                }
            }
        }
    }

    private void EncodeSpaces(int channels, int column, int maxSpace, int maxBar)
    {
        // The smallest allowed space is 1 when this bar and the three preceding elements add to
        // more than 4, and 2 otherwise.
        int space = (_iBar[column] + _iSpace[column - 1] + _iBar[column - 1] + _iSpace[column - 2] > 4) ? 1 : 2;

        // For a column that is not the last, each space from the minimum up to the budget is
        // tried, and the unused part of the space budget is handed to the next column.
        if (column < channels + 2)
        {
            for (; space <= maxSpace; space++)
            {
                _iSpace[column] = space;
                EncodeBars(channels, column + 1, maxBar, maxSpace + 1 - space);
            }
            return;
        }

        // In the last column the space takes the whole remaining budget, and the combination is
        // counted only if that budget meets the minimum.
        if (space <= maxSpace)
        {
            _iSpace[column] = maxSpace;
            CopyPattern();
            _codeWords++;
        }
    }

    private void EncodeBars(int channels, int column, int maxBar, int maxSpace)
    {
        // Inner columns try bars from 1 up to the budget, while the last column must use the full
        // remaining bar budget.
        for (int bar = (column < channels + 2) ? 1 : maxBar; bar <= maxBar; bar++)
        {
            _iBar[column] = bar;
            EncodeSpaces(channels, column, maxSpace, maxBar + 1 - bar);
        }
    }
}
