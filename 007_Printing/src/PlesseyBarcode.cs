/*
 * Turns the barcode data into a list of bar patterns and a caption. InitializeLayout validates the
 * data, then BuildPattern adds, in order, a start pattern, one table pattern per character, two
 * check patterns and a closing pattern. The check patterns come from dividing the characters'
 * 4-bit indexes by a fixed 9-bit divisor, and their matching characters become the tag.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class PlesseyBarcode : BarcodeSymbology2
{
    string[] patterns = { ResourceStrings2.GetString(1460792480), ResourceStrings2.GetString(1460792499), ResourceStrings2.GetString(1460792450), ResourceStrings2.GetString(1460792469), ResourceStrings2.GetString(1460792420), ResourceStrings2.GetString(1460792439), ResourceStrings2.GetString(1460792390), ResourceStrings2.GetString(1460792393), ResourceStrings2.GetString(1460792408), ResourceStrings2.GetString(1460792363), ResourceStrings2.GetString(1460792378), ResourceStrings2.GetString(1460792333), ResourceStrings2.GetString(1460792348), ResourceStrings2.GetString(1460792303), ResourceStrings2.GetString(1460792318), ResourceStrings2.GetString(1460792257) };

    public PlesseyBarcode()
    {
        SetShowLabel(true);
    }

    private static string patternStyle = ResourceStrings2.GetString(1460770865);
    private static string validCharacters = ResourceStrings2.GetString(1460792272);

    internal override void InitializeLayout()
    {
        // Empty data and data over 65 characters both raise error 10000, and characters outside
        // the allowed set raise 11000.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), validCharacters))
            throw new BarcodeException(11000);

        if (GetBarcodeData().Length > 65)
            throw new BarcodeException(10000);

        base.InitializeLayout();
        BuildPattern();
    }

    protected void BuildPattern()
    {
        int i, idx, loop;
        byte[] vals;
        string datastr, vSymb;
        int chkSum;
        string validChars = ResourceStrings2.GetString(1460792238);
        StringBuilder valsStr;
        byte[] nb = { 1, 1, 1, 1, 0, 1, 0, 0, 1 };

        // Holds four bits per character plus 8 slots for the remainder. The division writes up to
        // index i+8, so the last data bit, at Length*4-1, reaches exactly the final slot.
        vals = new byte[(GetBarcodeData().Length * 4) + 8];

        // The start pattern uses the same resource as the table entry at index 11.
        AddPattern(ResourceStrings2.GetString(1460792333), patternStyle);

        for (i = 0; i < GetBarcodeData().Length; i++)
        {
            idx = validChars.IndexOf(GetBarcodeData()[i]);
            AddPattern(patterns[idx], patternStyle);
            // Index bits are stored least significant first, so index 5 becomes 1,0,1,0.
            vals[i * 4] = (byte)(idx & 1);
            vals[i * 4 + 1] = (byte)((idx >> 1) & 1);
            vals[i * 4 + 2] = (byte)((idx >> 2) & 1);
            vals[i * 4 + 3] = (byte)((idx >> 3) & 1);
        }

        // Each set bit is cleared by XORing the divisor in at that position, which leaves an 8-bit
        // remainder in the last 8 slots. A single character at index 5 leaves 1,1,0,1,0,1,1,1.
        for (i = 0; i < GetBarcodeData().Length * 4; i++)
        {
            if (vals[i] != 0)
            {
                for (loop = 0; loop < 9; loop++)
                {
                    vals[i + loop] = (byte)(vals[i + loop] ^ nb[loop]);
                }
            }
        }


        valsStr = new StringBuilder();

        // Each remainder bit becomes one of two resource strings, and the joined string is then
        // split into two 8-character halves.
        for (i = 0; i < 8; i++)
        {
            if (vals[GetBarcodeData().Length * 4 + i] == 0)
            {
                valsStr.Append(ResourceStrings2.GetString(1460771123));
            }
            else
            {
                valsStr.Append(ResourceStrings2.GetString(1460792889));
            }
        }

        string chkSumStr = valsStr.ToString();

        datastr = chkSumStr.Substring(0, 8);

        AddPattern(datastr, patternStyle);
        vSymb = chkSumStr.Substring(8, 8);
        AddPattern(vSymb, patternStyle);

        // Maps each half back to its character in validChars. A half that matches no table entry
        // stays in the tag as pattern text.
        for (chkSum = 0; chkSum < 16; chkSum++)
        {
            if (patterns[chkSum] == datastr)
            {
                datastr = validChars[chkSum].ToString();
                break;
            }
        }

        for (chkSum = 0; chkSum < 16; chkSum++)
        {
            if (patterns[chkSum] == vSymb)
            {
                vSymb = validChars[chkSum].ToString();
                break;
            }
        }

        SetTag(datastr + vSymb);
        AddPattern(ResourceStrings2.GetString(1460792249), ResourceStrings2.GetString(1460768327));

        // When the checksum is on and the label is shown and enabled, the two check characters
        // follow the data in the caption. With the checksum off, the caption is not set here.
        if (GetUseChecksum())
        {
            if (GetShowLabel() && GetEnabled())
            {
                SetCaption(GetBarcodeData() + (GetTag().ToString()));
            }
            else
            {
                SetCaption(GetBarcodeData());
            }
        }
    }
}
