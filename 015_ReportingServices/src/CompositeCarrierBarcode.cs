/*
 * Validates carrier-route text with the same rules as CarrierRouteBarcode and draws it as an Aztec
 * symbol. SetText keeps the checked string in _data. DrawModules rebuilds the base text from "+/",
 * _data and a computed check character, wraps it in a composite envelope when that mode is on,
 * then draws and sets the displayed result. SetText must therefore run before DrawModules.
 */
#region Imports

using System.Text;
using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class CompositeCarrierBarcode : AztecCodeBarcode
{

    #region Fields

    private bool _compositeMode;
    private bool _showText = true;
    private string _data = string.Empty;
    #endregion //Fields

    #region Constructors
    public CompositeCarrierBarcode()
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
        // These are the same four patterns as CarrierRouteBarcode. _data changes before the check,
        // even when the check fails.
        _data = Code39Checksum.AppendCheckChar(value, "+/");
        if (IsMatchPattern(_data, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))((([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})/){1,}(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, @"^(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, @"^1(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))(([A-X]{1}|Z)|(Y([A-X]{1}|Z){2}))([A-Z0-9]{1,15})$")
            || IsMatchPattern(_data, @"^((2([A-Z0-9]{1,15}))|(2([A-Z0-9]{1,15})(([A-Z0-9]{1})|(\.|-|\s|\$|/|\+|%))))$"))
        {
            base.SetText(_data);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void DrawModules()
    {
        StringBuilder sb = new StringBuilder("+/");
        sb.Append(_data);
        sb.Append(Code39Checksum.ComputeCheckChar(sb.ToString()));
        base.SetText(sb.ToString());

        if (IsCompositeMode())
        {
            string recordSeparator = "~d030";
            string endOfTransmission = "~d004";
            // Example: text T becomes "[)>~d03006~d029" + T + "~d030~d004". Escapes are enabled
            // only here, the one branch that inserts "~d" sequences.
            base.SetText("[)>" + recordSeparator + "06" + "~d029" + base.GetText() + recordSeparator + endOfTransmission);
            SetEnableEscapes(true);
        }

        base.DrawModules();

        if (GetShowCheck())
        {
            // The asterisks are added after drawing, so they reach only the displayed result.
            // base.GetText returns the wrapped form afterwards.
            base.SetText("*" + base.GetText() + "*");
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
