/*
 * Validates mail-piece data and encodes it as an Aztec symbol in one of two formats, chosen by the
 * composite-mode flag. SetText checks the value against the rules of the current mode and stores
 * it in _data. DrawModules turns _data into the encoded text, draws it and sets the displayed
 * result. The encoded text is either a bracketed envelope with separators, or a "+"-prefixed
 * string with inserted "$" markers and a check character. Both methods read the flag separately,
 * so it should be set before SetText and left unchanged until drawing.
 */
#region Imports

using System.Text;
using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class MailPieceBarcode : AztecCodeBarcode
{

    #region Fields

    private bool _compositeMode;
    private bool _showText = true;
    private string _data = string.Empty;
    #endregion //Fields

    #region Constructors
    public MailPieceBarcode()
    {
    }
    #endregion //Constructors

    #region Properties

    public bool GetShowText()
    {
        return _showText;
    }

    public void SetShowText(bool value)
    {
        _showText = value;
    }

    public bool IsCompositeMode()
    {
        return _compositeMode;
    }

    public void SetCompositeMode(bool value)
    {
        _compositeMode = value;
    }

    #endregion //Properties

    #region Methods

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (IsCompositeMode())
        {
            // Composite input is one or more groups, each a parenthesised key followed by data,
            // using only uppercase letters and digits, e.g. (91)ABC(92)123. The value is stored as
            // given.
            if (IsMatchPattern(value, @"^(\([0-9A-Z]+\)[0-9A-Z]+)+$"))
            {
                _data = value;
                base.SetText(value);
                return;
            }
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // The three patterns are tested on the AppendCheckChar result. The first is a letter, 3
        // letters or digits, 1–18 more, then a final digit. The second is three '#'-separated
        // fields. The third is the first form, a '/', the second form, then optional /S, /16D,
        // /14D and /Q suffixes.
        _data = Code39Checksum.AppendCheckChar(value, "+");
        if (IsMatchPattern(_data, @"^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$")
            || IsMatchPattern(_data, @"^(0|\d{2}|\d{5})#(0|7|\d{4}|\d{5}|((2|3)\d{6})|5\d{5}|6\d{7}|4\d{8})#((\-|\-[A-Z0-9\-\.\s\$/\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\-\.\s\$/\+%]))$")
            || IsMatchPattern(_data, @"^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\d{2}|\d{5})#(0|7|\d{4}|\d{5}|((2|3)\d{6})|5\d{5}|6\d{7}|4\d{8})#(\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\d{8})?(/14D\d{8})?(/Q\d{1,5})?)?$"))
        {
            base.SetText(_data);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void DrawModules()
    {
        StringBuilder sb = new StringBuilder();
        if (IsCompositeMode())
        {
            string recordSeparator = "~d030";
            string groupSeparator = "~d029";
            string endOfTransmission = "~d004";
            SetEnableEscapes(true);
            sb.Append("[)>" + recordSeparator + "06" + groupSeparator);
            // Splitting on '(' leaves an empty first part, which is skipped. Example:
            // (91)ABC(92)123 encodes as "[)>~d03006~d02991ABC~d02992123~d030~d004".
            string[] parts = _data.Split('(');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    sb.Append(parts[i].Replace(")", ""));
                    if (i < parts.Length - 1)
                    {
                        sb.Append(groupSeparator);
                    }
                }
            }
            sb.Append(recordSeparator + endOfTransmission);
        }
        else
        {
            sb.Append('+');
            if (_data.Contains("#"))
            {
                // Only a slash before the last character splits off a prefix. The prefix and its
                // slash are copied unchanged, and the text after the slash is parsed as '#'
                // fields.
                int slashIndex = _data.IndexOf("/");
                string rest;
                if (slashIndex == -1 || slashIndex == _data.Length - 1)
                {
                    rest = _data;
                }
                else
                {
                    rest = _data.Substring(slashIndex + 1);
                    sb.Append(_data, 0, slashIndex + 1);
                }

                string[] fields = rest.Split('#');
                string first = fields[0];
                if (first != "0")
                {
                    sb.Append("$$");
                    // A two-character first field gets 8, and any other length gets 9, e.g. "12"
                    // yields "$$812".
                    sb.Append(first.Length == 2 ? 8 : 9);
                    sb.Append(first);
                }

                string second = fields[1];
                if (second != "0")
                {
                    // When the first field is "0", the second field opens the "$$" marker itself,
                    // unless the third field begins with '-'.
                    if (first == "0" && !fields[2].StartsWith("-"))
                    {
                        sb.Append("$$");
                    }
                    sb.Append(second);
                }

                string third = fields[2];
                string suffix = "";
                if (third.IndexOf('/') > 0)
                {
                    suffix = third.Substring(third.IndexOf('/'));
                    third = third.Substring(0, third.IndexOf('/'));
                }

                if (third.StartsWith("-"))
                {
                    // A lone "-" adds nothing, and "-X" adds only X.
                    if (third.Length == 2)
                    {
                        sb.Append(third[1]);
                    }
                }
                else
                {
                    if (first == "0" && second == "0")
                    {
                        sb.Append('$');
                        if (third.StartsWith("SN"))
                        {
                            sb.Append('+');
                        }
                    }
                    else if (third.StartsWith("SN"))
                    {
                        // A "+" is inserted right after the last "$" already written. Example:
                        // _data 12#7#SN123 gives "+$$+8127" before the rest of the third field.
                        sb.Insert(sb.ToString().LastIndexOf("$") + 1, "+");
                    }

                    if (third.StartsWith("SN"))
                    {
                        BuilderHelper.AppendFrom(sb, third, 2);
                    }
                    else
                    {
                        sb.Append(third);
                    }
                }
                sb.Append(suffix);
            }
            else
            {
                sb.Append(_data);
            }
            // Example without SN: 12#7#ABC builds "+$$8127ABC", then the check character is
            // appended. Composite text gets no check character.
            sb.Append(Code39Checksum.ComputeCheckChar(sb.ToString()));
        }

        base.SetText(sb.ToString());
        base.DrawModules();

        // The display text is the non-composite encoded text wrapped in asterisks, or the raw
        // composite _data without its separators.
        if (GetShowCheck())
        {
            if (!IsCompositeMode())
            {
                base.SetText("*" + base.GetText() + "*");
            }
            else
            {
                base.SetText(_data);
            }

            if (_showText)
            {
                SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
                return;
            }
            SetResult(base.GetText());
        }
    }

    #endregion //Methods

}
