/*
 * Encodes ISBT 128 data through the inherited text barcode encoder, taking the prefix, the
 * validation pattern and the check-character rule from one data-structure index. Structure must be
 * set before Content, because Content validates against the pattern for the current index and
 * throws on a mismatch. EncodeBars computes the check character when the structure has one,
 * replaces the base content with prefix plus data, draws, and then formats the human-readable
 * text.
 */
using Neodynamic.WinRT;
using System;
using System.Text;

/// <summary>
/// Encodes ISBT 128 barcodes
/// </summary>
internal sealed class Isbt128Barcode : TextBarcodeBase
{
    private string Code128VariableData = string.Empty;
    private string m_Data = string.Empty;

    private Neodynamic.WinRT.Isbt128DataStructure m_DataStructure; //'data structure specified

    /// <summary>
    /// These three parallel arrays hold 26 entries each and are indexed by (int)m_DataStructure, so
    /// the same position in each refers to one structure.
    /// </summary>
    private string[] DataStructurePatterns = new string[] { ResourceStrings.GetString(1721531144), ResourceStrings.GetString(1721531136), ResourceStrings.GetString(1721531195), ResourceStrings.GetString(1721531186), ResourceStrings.GetString(1721531181), ResourceStrings.GetString(1721531172), ResourceStrings.GetString(1721531359), ResourceStrings.GetString(1721531350), ResourceStrings.GetString(1721531329), ResourceStrings.GetString(1721531384), ResourceStrings.GetString(1721531379), ResourceStrings.GetString(1721531370), ResourceStrings.GetString(1721531365), ResourceStrings.GetString(1721531292), ResourceStrings.GetString(1721531287), ResourceStrings.GetString(1721531278), ResourceStrings.GetString(1721531321), ResourceStrings.GetString(1721531312), ResourceStrings.GetString(1721531307), ResourceStrings.GetString(1721531298), ResourceStrings.GetString(1721530973), ResourceStrings.GetString(1721530964), ResourceStrings.GetString(1721530959), ResourceStrings.GetString(1721530950), ResourceStrings.GetString(1721530993), ResourceStrings.GetString(1721530984) };
    internal static bool[] HasCheckChar = new bool[] { true, false, false, false, false, false, false, false, false, false, true, true, true, true, true, true, false, false, true, false, false, false, false, false, false, false };
    internal static string[] ValidationPatterns = new string[] { ResourceStrings.GetString(1721530979), ResourceStrings.GetString(1721530921), ResourceStrings.GetString(1721531088), ResourceStrings.GetString(1721531107), ResourceStrings.GetString(1721531025), ResourceStrings.GetString(1721531107), ResourceStrings.GetString(1721531025), ResourceStrings.GetString(1721531107), ResourceStrings.GetString(1721531025), ResourceStrings.GetString(1721531022), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531058), ResourceStrings.GetString(1721531043), ResourceStrings.GetString(1721530698), ResourceStrings.GetString(1721530747), ResourceStrings.GetString(1721530625), ResourceStrings.GetString(1721530817), ResourceStrings.GetString(1721530851), ResourceStrings.GetString(1721530763), ResourceStrings.GetString(1721531025), ResourceStrings.GetString(1721530809), ResourceStrings.GetString(1721531107) };
    /// <summary>
    /// Digits count as 0 to 9 and uppercase letters as 10 to 35; every other character is skipped.
    /// For each counted value the running total becomes (total + value) * 2 mod 37, and the final
    /// index into tmpCR is (38 - total) mod 37. E.g. "A1": 10*2 = 20, then (20+1)*2 = 42 mod 37 =
    /// 5, giving index 33.
    /// </summary>
    internal static string ComputeCheckChar(string data)
    {
        int i;
        int c = 0;
        int ch = 0;
        int tmp;
        bool isDigit;
        bool upperCase = false;
        string tmpCR = ResourceStrings.GetString(1721530787);

        for (i = 0; i < data.Length; i++)
        {
            c = (byte)data[i];
            isDigit = (c >= (byte)'0' && c <= (byte)'9');
            upperCase = (c >= (byte)'A' && c <= (byte)'Z');
            if (isDigit || upperCase)
            {
                if (isDigit)
                {
                    tmp = c - (byte)'0';
                }
                else
                {
                    tmp = c - (byte)'A' + 10;
                }
                ch = (ch + tmp) * 2;
                ch = ch % 37;
            }
        }
        // A total of 1 gives index 0 and a total of 0 gives index 1, so the index stays within 0
        // to 36.
        tmp = (38 - ch) % 37;
        return tmpCR[tmp].ToString();
    }

    public Isbt128Barcode()
    {
    }

    public Neodynamic.WinRT.Isbt128DataStructure Structure()
    {
        return this.m_DataStructure;
    }

    public void Structure(Neodynamic.WinRT.Isbt128DataStructure value)
    {
        this.m_DataStructure = value;
    }

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // Validation uses whatever structure is current when Content is set; m_Data keeps the
        // value without the prefix.
        int i = (int)this.m_DataStructure;
        if (BarcodeBase.IsMatch(value, ValidationPatterns[i]))
        {
            this.m_Data = value;
            base.Content(value);
        }
        else
        {
            throw new System.Exception(ResourceStrings.GetString(1721530495));
        }
    }

    protected override void EncodeBars()
    {
        object[] data;
        int ds = (int)this.m_DataStructure;
        // Only structures flagged in HasCheckChar update Code128VariableData; for the others it
        // keeps its previous value, which is empty on a new instance.
        if (Isbt128Barcode.HasCheckChar[ds])
        {
            string vd = this.m_Data;
            // exclude the last 2 digits for datastructure 0
            if (ds == 0)
                vd = this.m_Data.Substring(0, this.m_Data.Length - 2);

            this.Code128VariableData = Isbt128Barcode.ComputeCheckChar(vd);
        }
        // get the right pattern according to the data structure

        base.Content(this.DataStructurePatterns[ds] + this.m_Data);

        // The base content is rebuilt from m_Data on each call, so a second call does not stack
        // the prefix; Code128VariableData goes only into the text, not the encoded content.
        base.EncodeBars();



        if (ShowGuard())
        {
            string Text1;
            Text1 = ResourceStrings.GetString(1721530394);
            // Structure 0 splits data plus check character into five fields at 0–5, 5–7, 7–13,
            // 13–15 and 15–16, so that string needs at least 16 characters.
            if (ds == 0)
            {
                Text1 = ResourceStrings.GetString(1721530388);
                string tmpData = this.m_Data + this.Code128VariableData;

                data = new object[] { tmpData.Substring(0, 5), tmpData.Substring(5, 2), tmpData.Substring(7, 6), tmpData.Substring(13, 2), tmpData.Substring(15, 1) };
                this.Caption(string.Format(Text1, data));
            }
            else if (Isbt128Barcode.HasCheckChar[ds])
            {

                Text1 = ResourceStrings.GetString(1721530430);
                data = new object[] { this.m_Data, this.Code128VariableData };
                this.Caption(string.Format(Text1, data));
            }
            else
            {

                data = new object[] { this.m_Data + this.Code128VariableData };
                this.Caption(string.Format(Text1, data));
            }
        }

    }
}
