/*
 * Code 39 barcode with no label, wide ratio 3 and bar height 0.2. Input that passes a regex check
 * has a separator string stripped out before it is stored. When a checksum is used, the caption is
 * rebuilt as a prefix followed by groups of 5, 6, 6 and 2 characters, joined by that same
 * separator.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class GroupedCodeBarcode : Code39Encoder
{
    public GroupedCodeBarcode() : base()
    {
        SetShowLabel(false);
        SetWideRatio(3.0);
        SetBarHeight(0.2);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetBarcodeData(string value)
    {
        if (Regex.IsMatch(value, ResourceStrings2.GetString(1460789721)))
        {
            // Every occurrence of the separator is removed before the base stores the data, so the
            // stored data is ungrouped.
            string text = value.Replace(ResourceStrings2.GetString(1460769947), string.Empty);
            base.SetBarcodeData(text);
            return;
        }

        throw new Neodynamic.SDK.Printing.BarcodeException(11000);
    }

    protected override void InitTechFist()
    {
        base.InitTechFist();
        if (GetUseChecksum())
        {
            // The data returned by GetBarcodeData needs at least 19 characters for these
            // substrings.
            SetCaption(ResourceStrings2.GetString(1460789642) + GetBarcodeData().Substring(0, 5) + ResourceStrings2.GetString(1460769947) + GetBarcodeData().Substring(5, 6) + ResourceStrings2.GetString(1460769947) + GetBarcodeData().Substring(11, 6) + ResourceStrings2.GetString(1460769947) + GetBarcodeData().Substring(17, 2));
        }
    }
}
