/*
 * Prepares data for a 2D layout. SetText turns an optional "(...)" part into a check character,
 * checks the result against four accepted forms, and keeps it in _data. DrawModules rebuilds the
 * text from _data on each call as "+/" plus the data plus a check character. It optionally wraps
 * that text in a header, draws through the base, and sets the caption.
 */
using System.Text;


internal sealed class HibcPasQRCodeBarcode : BarcodeLayoutBase
{
    private bool _useHeader;
    private bool _useHumanText = true;
    private string _data = string.Empty;

    public HibcPasQRCodeBarcode()
    {
    }

    public bool GetUseHumanText()
    {
        return _useHumanText;
    }

    public void SetUseHumanText(bool value)
    {
        _useHumanText = value;
    }

    public bool GetUseHeader()
    {
        return _useHeader;
    }

    public void SetUseHeader(bool value)
    {
        _useHeader = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        _data = Code39Checksum.AppendCheckChar(value, "+/");
        // Text that matches none of the four forms throws CODE_NOT_VALID.
        if (IsMatchPattern(_data, "^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))((([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})/){1,}(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, "^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, "^1(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, "^((2([A-Z0-9]{1,15}))|(2([A-Z0-9]{1,15})(([A-Z0-9]{1})|(\\.|-|\\s|\\$|/|\\+|%))))$"))
        {
            base.SetText(_data);
            return;
        }
        throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
    }

    protected override void DrawModules()
    {
        // Built from _data rather than the current text, so repeated draws never stack the prefix.
        System.Text.StringBuilder text = new System.Text.StringBuilder("+/");
        text.Append(_data);
        // The check character covers the "+/" prefix too; e.g. "+/AB" gives 41 + 40 + 10 + 11 =
        // 102, and 102 % 43 = 16, which is 'G'.
        text.Append(Code39Checksum.ComputeCheckChar(text.ToString()));
        base.SetText(text.ToString());

        if (GetUseHeader())
        {
            // The header parts use ~d sequences, so escape sequences are switched on for this
            // text.
            string recordSeparator = "~d030";
            string endOfTransmission = "~d004";
            string[] parts = new string[7];
            parts[0] = "[)>";
            parts[1] = recordSeparator;
            parts[2] = "06";
            parts[3] = "~d029";
            parts[4] = base.GetText();
            parts[5] = recordSeparator;
            parts[6] = endOfTransmission;
            base.SetText(string.Concat(parts));
            SetEscapeSequences(true);
        }

        base.DrawModules();

        if (GetShowCheck())
        {
            // The caption is the drawn text between asterisks, including the header when one was
            // added.
            base.SetText("*" + base.GetText() + "*");
            if (_useHumanText)
            {
                SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
                return;
            }
            SetResult(base.GetText());
        }
    }
}
