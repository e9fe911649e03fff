/*
 * Passes incoming barcode data through a Code 39 check-character insertion, then checks it against
 * four resource-string patterns before handing it to the base encoder. The processed string is
 * kept in _dataSeparator. InitTechFist later rebuilds the encoded data from a resource-string
 * prefix, that stored string and a freshly computed check character. The flag set through
 * SetChecksumEnabled then decides whether the caption shows converted display text or the raw
 * data.
 */
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class ChecksumBarcode2 : Code39Encoder
{
    private bool _structuredAppend = true;
    private string _dataSeparator = string.Empty;

    public ChecksumBarcode2()
    {
        //set default values
        _structuredAppend = true;
        _dataSeparator = string.Empty; 
    }

    public bool GetChecksumEnabled()
    {
        return _structuredAppend;
    }

    public void SetChecksumEnabled(bool value)
    {
        _structuredAppend = value;
    }

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value)
    {
        // The field is assigned before validation, so a rejected value still replaces what
        // InitTechFist will later encode.
        _dataSeparator = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460785981));

        if (IsMatchPattern(_dataSeparator, ResourceStrings2.GetString(1460785922)) || IsMatchPattern(_dataSeparator, ResourceStrings2.GetString(1460785850)) ||
            IsMatchPattern(_dataSeparator, ResourceStrings2.GetString(1460785745)) || IsMatchPattern(_dataSeparator, ResourceStrings2.GetString(1460785653)))
            base.SetBarcodeData(_dataSeparator);
        else
            throw new BarcodeException(11000);
    }

    protected override void InitTechFist()
    {
        SetShowLabel(false);
        SetUsingElementTable(false);


        StringBuilder strData = new StringBuilder(ResourceStrings2.GetString(1460785981));
        strData.Append(_dataSeparator);
        strData.Append(Code39Utilities.ComputeCheckChar(strData.ToString()));

        base.SetBarcodeData(strData.ToString());

        base.InitTechFist();

        if (GetUseChecksum())
        {
            if (_structuredAppend)
            {
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
            }
            else
            {
                SetCaption(base.GetBarcodeData());
            }
        }
    }
}
