/*
 * Turns caller text into Data Matrix barcode content in two input formats, and holds margin values
 * for layout. ElementStringEncoder splits a '#'-separated list of code and data pairs, checks each
 * element, and joins them with ~d029 separators. At render it adds a ~6 prefix and restores the
 * text afterwards. Iso15434Encoder checks its input after a Code 39 check character is appended
 * and keeps it in its own field, then rebuilds the text from that field at each render with a +/
 * prefix and an optional header. DecimalMargins and PageMargins each carry four margins: the first
 * converts to and from BoundingBox, the second to and from a comma list.
 */
using System;
using System.Web;


using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

#region private classes

/// <summary>
/// SetText never stores the raw input. It goes through ParseElementString, which either replaces
/// the base text with the assembled elements or throws BarcodeException, so GetText returns the
/// assembled form.
/// </summary>
sealed class ElementStringEncoder : DataMatrixBarcode
{
    public override string GetText()
    {
        return base.GetText();
    }
    public override void SetText(string value)
    {
        ParseElementString(value);
    }
    void ParseElementString(string value)
    {
        // A value with no '#' is taken as a lone 9N value. Otherwise the parts alternate code and
        // data, so 'D#240131#8P#12345678901234' gives the codes D and 8P; an odd part count, such
        // as one left by a trailing '#', is rejected.
        string[] parts = value.Split('#');
        if (parts.Length == 1)
        {
            string data = parts[0];
            // Accepts 8 digits, 10 digits starting with 11, or 12 digits starting with 11; any
            // other length or a non-digit throws.
            if (Regex.IsMatch(data, @"^((\d{8})|(11\d{8})|(11\d{10}))$"))
            {
                if (data.Length == 8)
                {
                    // Eight digits get the 11 prefix before the checksum is taken, so 12345678
                    // becomes 9N1112345678 followed by the checksum of 1112345678; PadLeft turns a
                    // checksum of 5 into 05.
                    int n = BarcodeEncoder.CalcMod97Checksum("11" + data);
                    base.SetText("9N11" + data + n.ToString().PadLeft(2, '0'));
                }
                else if (data.Length == 10)
                {
                    int n = BarcodeEncoder.CalcMod97Checksum(data);
                    base.SetText("9N" + data + n.ToString().PadLeft(2, '0'));
                }
                else
                {
                    // Twelve digits already carry a checksum: the first ten are checked against
                    // the last two, and the value is kept unchanged only when they agree.
                    int n = BarcodeEncoder.CalcMod97Checksum(data.Substring(0, 10));
                    if (n.ToString().PadLeft(2, '0') == data.Substring(10))
                        base.SetText("9N" + data);
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
            }
            else
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        else if (parts.Length % 2 != 0)
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        else
        {
            // Each flag marks an element code already seen, so a repeated code throws instead of
            // being encoded twice.
            bool _9N = false;
            bool _1T = false;
            bool _D = false;
            bool _S = false;
            bool _16D = false;
            bool _8P = false;
            // Separator written between elements; it is read as a tilde sequence at render, when
            // RenderModules turns tilde processing on.
            string _FNC1 = "~d029";
            // The base text is cleared first because every branch below appends to base.GetText().
            base.SetText(string.Empty);
            string code;
            for (int i = 0; i < parts.Length; i += 2)
            {
                code = parts[i];
                string data = parts[i + 1];
                if (code == "9N")
                {
                    if (_9N)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    if (Regex.IsMatch(data, @"^((\d{8})|(11\d{8})|(11\d{10}))$"))
                    {
                        if (data.Length == 8)
                            base.SetText(base.GetText() + code + "11" + data + BarcodeEncoder.CalcMod97Checksum("11" + data).ToString().PadLeft(2, '0'));
                        else if (data.Length == 10)
                            base.SetText(base.GetText() + code + data + BarcodeEncoder.CalcMod97Checksum(data).ToString().PadLeft(2, '0'));
                        else
                        {
                            int n = BarcodeEncoder.CalcMod97Checksum(data.Substring(0, 10));
                            if (n.ToString().PadLeft(2, '0') == data.Substring(10))
                                base.SetText(base.GetText() + code + data);
                            else
                                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                        }

                        // A separator follows every element but the last: with four parts, i takes
                        // 0 then 2, and only i = 0 is below parts.Length - 2 = 2.
                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _9N = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else if (code == "1T")
                {
                    if (_1T)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // 1T data is 1 to 20 characters, each an uppercase letter, digit, underscore
                    // or hyphen.
                    if (Regex.IsMatch(data, @"^(([A-Z0-9_\-]){1,20})$"))
                    {
                        base.SetText(base.GetText() + code + data.ToUpper());

                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _1T = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else if (code == "D")
                {
                    if (_D)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // D data is six digits: a two-digit year, a month matched by 0x or 10 to 12,
                    // and a day matched by 0x, 1x, 2x, 30 or 31.
                    if (Regex.IsMatch(data, @"^(\d{2}(0\d{1}|1[0-2])(0\d{1}|1\d{1}|2\d{1}|30|31))$"))
                    {
                        base.SetText(base.GetText() + code + data);

                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _D = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else if (code == "S")
                {
                    if (_S)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // S data is 1 to 20 uppercase letters or digits.
                    if (Regex.IsMatch(data, @"^(([A-Z0-9]){1,20})$"))
                    {
                        base.SetText(base.GetText() + code + data.ToUpper());

                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _S = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else if (code == "16D")
                {
                    if (_16D)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // 16D data is eight digits: a four-digit year, then month and day under the
                    // same patterns as D.
                    if (Regex.IsMatch(data, @"^(\d{4}(0\d{1}|1[0-2])(0\d{1}|1\d{1}|2\d{1}|30|31))$"))
                    {
                        base.SetText(base.GetText() + code + data);

                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _16D = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else if (code == "8P")
                {
                    if (_8P)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    // 8P data is exactly 14 digits.
                    if (Regex.IsMatch(data, @"^(([0-9]){14})$"))
                    {
                        base.SetText(base.GetText() + code + data.ToUpper());

                        if (i < parts.Length - 2)
                            base.SetText(base.GetText() + _FNC1);

                        _8P = true;
                    }
                    else
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                else
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            // A list must hold a 9N or an 8P element, so D and S alone are rejected even when each
            // of them is valid.
            if (!_9N && !_8P)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

    }

    protected override void RenderModules()
    {
        // Tilde processing is turned on so that the ~6 prefix and the ~d029 separators are read as
        // tilde sequences.
        SetProcessTilde(true);
        // The prefix is added at render time and taken off again after it, so GetText returns the
        // joined elements without it.
        string text = base.GetText();
        base.SetText("~6" + text);
        try
        {
            base.RenderModules();
        }
        finally
        {
            base.SetText(text);
        }
        // The format is read from the cache after rendering. Any value from DMRE8X48 through
        // DMRE26X64 in enum order is rejected with SETTING_NOT_VALID, and by then the text has
        // already been restored.
        DataMatrixFormat format = (DataMatrixFormat)GetCache()["DataMatrixFormat"];
        if (format >= DataMatrixFormat.DMRE8X48 && format <= DataMatrixFormat.DMRE26X64)
            throw new BarcodeException(BarcodeException.SETTING_NOT_VALID);
    }
}

/// <summary>
/// Keeps the accepted text in its own code field and rebuilds the base text from it on each render,
/// so a render changes what base GetText returns.
/// </summary>
sealed class Iso15434Encoder : DataMatrixBarcode
{
    /// <summary>
    /// formatHeader starts false and escapeOutput starts true, because only escapeOutput has an
    /// initializer.
    /// </summary>
    bool formatHeader, escapeOutput = true;

    /// <summary>
    /// Holds the last accepted value, including its appended check character; it stays empty until
    /// SetText succeeds.
    /// </summary>
    string code = string.Empty;

    public Iso15434Encoder()
    {

    }

    public bool GetEscapeOutput()
    {
        return this.escapeOutput;
    }

    public void SetEscapeOutput(bool value)
    {
        this.escapeOutput = value;
    }

    public bool GetFormatHeader()
    {
        return this.formatHeader;
    }

    public void SetFormatHeader(bool value)
    {
        this.formatHeader = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // The check character is appended before the patterns run, so they match the input plus
        // that character; "+/" is passed to the checksum helper along with the value.
        string checkedCode = Code39Checksum.AppendCheckChar(value, "+/");
        // A prefix is one letter A to X or Z, or Y followed by two such letters. The forms
        // accepted are: a leading prefix, then two or more groups of a prefix and 1 to 15
        // alphanumerics, separated by '/'; two prefixes then 1 to 15 alphanumerics; the same form
        // led by 1; or 2 then 1 to 15 alphanumerics, with an optional last alphanumeric or one of
        // . - space $ / + %.
        if (BarcodeEncoder.IsMatchPattern(checkedCode, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))((([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})/){1,}(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") == true ||
            BarcodeEncoder.IsMatchPattern(checkedCode, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") == true ||
            BarcodeEncoder.IsMatchPattern(checkedCode, @"^1(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$") == true ||
            BarcodeEncoder.IsMatchPattern(checkedCode, @"^((2([A-Z0-9]{1,15}))|(2([A-Z0-9]{1,15})(([A-Z0-9]{1})|(\.|-|\s|\$|/|\+|%))))$") == true)
        {
            this.code = checkedCode;
            base.SetText(this.code);
        }
        else
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void RenderModules()
    {
        string FNC1 = default(string);
        // The text is rebuilt from the stored code with a +/ prefix, and a second check character
        // is computed over that whole string. A stored ABC1c therefore renders as +/ABC1c followed
        // by the new check character.
        var sb = new StringBuilder("+/");
        sb.Append(this.code);

        sb.Append(Code39Checksum.ComputeCheckChar(sb.ToString()));
        base.SetText(sb.ToString());

        // With the header on, the text is wrapped as [)>, ~d030, 06, ~d029, the text, ~d030,
        // ~d004, and tilde processing is turned on; without the header, tilde processing is left
        // as it was.
        if (this.GetFormatHeader())
        {
            FNC1 = "~d030";
            base.SetText("[)>" + FNC1 + "06" + "~d029" + base.GetText() + FNC1 + "~d004");
            SetProcessTilde(true);
        }

        base.RenderModules();

        // When GetShowCheck is true, the text is wrapped in asterisks after rendering and the
        // result is set from it, passed through ReplaceSpecialChars only when escapeOutput is
        // true. The asterisks stay in the base text until the next render rebuilds it from code.
        if (this.GetShowCheck())
        {
            base.SetText("*" + base.GetText() + "*");

            if (this.escapeOutput)
                this.SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
            else
                this.SetResult(base.GetText());
        }
    }

}

/// <summary>
/// A value type: a setter called on a copy, such as one returned by a property, changes only that
/// copy.
/// </summary>
struct DecimalMargins
{

    decimal left, top, right, bottom;

    public DecimalMargins(decimal left, decimal top, decimal right, decimal bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public decimal GetLeftMargin()
    {
        return this.left;
    }

    public void SetLeftMargin(decimal value)
    {
        this.left = value;
    }

    public decimal GetTopMargin()
    {
        return this.top;
    }

    public void SetTopMargin(decimal value)
    {
        this.top = value;
    }

    public decimal GetRightMargin()
    {
        return this.right;
    }

    public void SetRightMargin(decimal value)
    {
        this.right = value;
    }

    public decimal GetBottomMargin()
    {
        return this.bottom;
    }

    public void SetBottomMargin(decimal value)
    {
        this.bottom = value;
    }

    /// <summary>
    /// Maps X, Y, Width and Height straight to left, top, right and bottom with no arithmetic. The
    /// cast from double to decimal throws OverflowException for NaN, infinity, or a value beyond
    /// the decimal range.
    /// </summary>
    public static DecimalMargins FromRawMargins(BoundingBox box)
    {
        return new DecimalMargins((decimal)box.X, (decimal)box.Y, (decimal)box.Width, (decimal)box.Height);
    }

    /// <summary>
    /// Passes left, top, right and bottom to the BoundingBox constructor in that order, converted
    /// back to double.
    /// </summary>
    public static BoundingBox ToRawMargins(DecimalMargins margins)
    {
        return new BoundingBox((double)((double)margins.GetLeftMargin()), (double)((double)margins.GetTopMargin()), (double)((double)margins.GetRightMargin()), (double)((double)margins.GetBottomMargin()));
    }
}

/// <summary>
/// The constructor rejects negative values, but the setters clamp them to zero, so ParseCommaList,
/// which uses the setters, turns -1 into 0 rather than failing.
/// </summary>
sealed class PageMargins
{
    double left, right, bottom, top;

    public PageMargins(double left, double top, double right, double bottom)
    {
        if (left < 0)
            throw new ArgumentException("The margin left value must be a number greater than or equal to zero", "left");
        if (top < 0)
            throw new ArgumentException("The margin top value must be a number greater than or equal to zero", "top");
        if (right < 0)
            throw new ArgumentException("The margin right value must be a number greater than or equal to zero", "right");
        if (bottom < 0)
            throw new ArgumentException("The margin bottom value must be a number greater than or equal to zero", "bottom");

        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;

    }

    public double GetLeftMargin()
    {
        return this.left;
    }

    public void SetLeftMargin(double value)
    {
        this.left = value < 0 ? 0 : value;
    }

    public double GetRightMargin()
    {
        return this.right;
    }

    public void SetRightMargin(double value)
    {
        this.right = value < 0 ? 0 : value;
    }

    public double GetTopMargin()
    {
        return this.top;
    }

    public void SetTopMargin(double value)
    {
        this.top = value < 0 ? 0 : value;
    }

    public double GetBottomMargin()
    {
        return this.bottom;
    }

    public void SetBottomMargin(double value)
    {
        this.bottom = value < 0 ? 0 : value;
    }

    /// <summary>
    /// Writes left, top, right and bottom with the invariant culture, so the decimal point is '.'
    /// and does not clash with the comma separator; margins 0.5, 1, 0.5, 1 give 0.5,1,0.5,1.
    /// </summary>
    internal string ToCommaList()
    {
        string[] margins = new string[] {GetLeftMargin().ToString(System.Globalization.CultureInfo.InvariantCulture),
                                         GetTopMargin().ToString(System.Globalization.CultureInfo.InvariantCulture),
                                         GetRightMargin().ToString(System.Globalization.CultureInfo.InvariantCulture),
                                         GetBottomMargin().ToString(System.Globalization.CultureInfo.InvariantCulture)};
        return String.Join(",", margins);
    }

    /// <summary>
    /// Reads the same order that ToCommaList writes, and null or empty input leaves the margins
    /// unchanged. Values are set one at a time: for '1,2', left and top become 1 and 2 before
    /// parts[2] throws, and right and bottom keep their old values. Parts after the fourth are not
    /// read.
    /// </summary>
    internal void ParseCommaList(string s)
    {

        try
        {
            if (!String.IsNullOrEmpty(s))
            {
                String[] parts = s.Split(new Char[] { ',' });
                this.SetLeftMargin(double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture));
                this.SetTopMargin(double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                this.SetRightMargin(double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture));
                this.SetBottomMargin(double.Parse(parts[3], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        catch
        {
            //malformed or incomplete margin lists are ignored
        }

    }

}

#endregion private classes
