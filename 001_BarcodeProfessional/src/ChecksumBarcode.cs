/*
 * Validates content for a Codablock F symbol and, at encode time, rebuilds the encoded text from a
 * fixed prefix, the stored data and a computed check character. SetContent keeps the validated
 * value in _Data. EncodeRows always rebuilds from _Data, so the base content it sets is replaced
 * on each encode rather than stacked.
 */
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Design;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class ChecksumBarcode : CodablockFBarcode
{
    private bool _TransformEnabled = true;
    private string _Data = string.Empty;

    public ChecksumBarcode():base()
    {
        
           
    }

    public bool GetTransformEnabled()
    {
        return _TransformEnabled;
    }

    public void SetTransformEnabled(bool value)
    {
        _TransformEnabled = value;
    }

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        // The check character is appended before validation, so the four patterns below test the
        // value with it included.
        _Data = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988569857));
        if (!(BarcodeBase.IsMatchPattern(_Data, ResourceStrings.GetString(-1988569980))
            || BarcodeBase.IsMatchPattern(_Data, ResourceStrings.GetString(-1988569988))
            || BarcodeBase.IsMatchPattern(_Data, ResourceStrings.GetString(-1988570149))
            || BarcodeBase.IsMatchPattern(_Data, ResourceStrings.GetString(-1988570185))))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.SetContent(_Data);
    }

    protected override void EncodeRows()
    {
        StringBuilder strCodeText = new StringBuilder(ResourceStrings.GetString(-1988569857));
        strCodeText.Append(_Data);
        // The check character is computed over the prefix as well as the data.
        strCodeText.Append(CheckCharCalculator.ComputeCheckChar(strCodeText.ToString()));
        base.SetContent(strCodeText.ToString());
        base.EncodeRows();

        if (GetShowGuards())
        {
            if (_TransformEnabled)
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            else
                SetLabel(base.GetContent());
        }
    }

   
}
