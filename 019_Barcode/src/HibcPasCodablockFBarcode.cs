// HIBC PAS Codablock F: part 001's ChecksumBarcode (the class its engine builds for this
// symbology), ported under the name this part calls it by.
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Design;

/// <summary>
/// Prepends a fixed prefix to the validated data and a Mod 43 check character over both before
/// CodablockFBarcode builds its text.
/// </summary>
internal sealed class HibcPasCodablockFBarcode : CodablockFBarcode
{
    /// <summary>
    /// Defaults to true and decides whether the encoded text goes through
    /// Code39Helper.ReplaceSpecialChars.
    /// </summary>
    private bool _TransformEnabled = true;
    private string _Data = string.Empty;

    public HibcPasCodablockFBarcode():base()
    {
        
           
    }

    public bool GetIncludeText()
    {
        return _TransformEnabled;
    }

    public void SetIncludeText(bool value)
    {
        _TransformEnabled = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        // _Data is assigned before the four-pattern check, so rejected input still replaces it;
        // only accepted input reaches the base.
        _Data = Code39Helper.ApplyCheckDigit(value, ResourceStrings.GetString(-1988569857));
        if (!(BarcodeBase.MatchesPattern(_Data, ResourceStrings.GetString(-1988569980))
            || BarcodeBase.MatchesPattern(_Data, ResourceStrings.GetString(-1988569988))
            || BarcodeBase.MatchesPattern(_Data, ResourceStrings.GetString(-1988570149))
            || BarcodeBase.MatchesPattern(_Data, ResourceStrings.GetString(-1988570185))))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        base.SetData(_Data);
    }

    protected override void BuildBarcodeText()
    {
        StringBuilder strCodeText = new StringBuilder(ResourceStrings.GetString(-1988569857));
        strCodeText.Append(_Data);
        // The check character is computed over prefix plus data, and the base data is then
        // replaced with the full text because base.BuildBarcodeText works from it.
        strCodeText.Append(Code39Helper.Mod43CheckChar(strCodeText.ToString()));
        base.SetData(strCodeText.ToString());
        base.BuildBarcodeText();

        if (GetIsValidated())
        {
            if (_TransformEnabled)
                SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
            else
                SetEncodedText(base.GetData());
        }
    }

   
}
