/*
 * Encodes a numeric value with code set C and shows it in the text as groups of four.
 */
using Neodynamic.WinRT;
using System;
using System.Text;

internal sealed class QuadGroupBarcode : TextBarcodeBase
{
    private string m_Value = string.Empty;

    public QuadGroupBarcode()
    {
        this.Inverted(true);
        this.SetCodeSet(Neodynamic.WinRT.Code128.C);
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {

        if (BarcodeBase.IsMatch(value, ResourceStrings.GetString(1721531700)))
        {

            // A 19-character value is completed with its GS1 check digit to make 20; other
            // matching lengths are stored unchanged.
            if (value.Length == 19)
            {
                m_Value = value + BarcodeBase.Gs1CheckDigit(value).ToString();
            }
            else
            {
                m_Value = value;
            }
            base.Content(m_Value);

        }
        else
        {
            throw new System.Exception(ResourceStrings.GetString(1721501138));
        }
    }

    protected override void EncodeBars()
    {
        base.EncodeBars();

        if (ShowGuard())
        {
            // Groups are taken at 0, 4, 8 and 12 with the remainder last, so the value needs at
            // least 16 characters.
            this.Caption(this.m_Value.Substring(0, 4) + ResourceStrings.GetString(1721519969) + this.m_Value.Substring(4, 4) + ResourceStrings.GetString(1721519969) + this.m_Value.Substring(8, 4) + ResourceStrings.GetString(1721519969) + this.m_Value.Substring(12, 4) + ResourceStrings.GetString(1721519969) + this.m_Value.Substring(16));
        }
    }
}
