/*
 * Accepts a value that matches one of four patterns after prefix stripping and, at encode time,
 * puts the prefix back, appends a check character computed over prefix and data, and passes the
 * result to the Codablock F base. The flag from SetAddCheckChar only picks whether the shown text
 * goes through TextHelper.FormatReadable.
 */
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Design;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class HibcPasCodablockFBarcode : CodablockFBarcode
{
    private bool _TransformEnabled = true;
    private string _Data = string.Empty;

    public HibcPasCodablockFBarcode():base()
    {
        
           
    }

    public bool GetAddCheckChar()
    {
        return _TransformEnabled;
    }

    public void SetAddCheckChar(bool value)
    {
        _TransformEnabled = value;
    }

    public override string GetValueText()
    {
        return base.GetValueText();
    }

    public override void SetValueText(string value)
    {
        // _Data is replaced before the checks, so after a BarcodeException it holds the rejected
        // text.
        _Data = TextHelper.StripPrefix(value, ResourceStrings.GetString(-1988569857));
        if (!(BarcodeSymbology.IsMatchPattern(_Data, ResourceStrings.GetString(-1988569980))
            || BarcodeSymbology.IsMatchPattern(_Data, ResourceStrings.GetString(-1988569988))
            || BarcodeSymbology.IsMatchPattern(_Data, ResourceStrings.GetString(-1988570149))
            || BarcodeSymbology.IsMatchPattern(_Data, ResourceStrings.GetString(-1988570185))))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.SetValueText(_Data);
    }

    protected override void EncodeRows()
    {
        // Rebuilt from _Data on every call, so repeated encodes do not stack prefixes or check
        // characters.
        StringBuilder strCodeText = new StringBuilder(ResourceStrings.GetString(-1988569857));
        strCodeText.Append(_Data);
        strCodeText.Append(TextHelper.ComputeCheckCharacter(strCodeText.ToString()));
        base.SetValueText(strCodeText.ToString());
        base.EncodeRows();

        // Unlike the other Codablock F class here, the value text is not wrapped before it is
        // shown.
        if (GetShowChecksum())
        {
            if (_TransformEnabled)
                SetCustomText(TextHelper.FormatReadable(base.GetValueText()));
            else
                SetCustomText(base.GetValueText());
        }
    }

   
}
