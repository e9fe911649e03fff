/*
 * Checks the barcode data against a pattern string loaded from resources, then keeps only its
 * digits. It passes the first twenty digits and the rest to CheckDigits.EncodeBarcode and adds
 * each returned character as a pattern code. When the checksum flag is set, it also builds a
 * caption from fixed-width digit groups joined by one resource string. InitializeLayout runs the
 * checks and the base layout before encoding.
 */
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class SegmentedBarcode : BarcodeSymbology2
{
    private static string dataPattern = ResourceStrings2.GetString(1460739687);

    internal override void InitializeLayout()
    {
        // Null or empty data fails with code 10000 before the pattern is tried.
        if (GetBarcodeData() == null || GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);


        if (!BarcodeSymbology2.IsMatchPattern(GetBarcodeData(), dataPattern))
            throw new BarcodeException(11000);

        base.InitializeLayout();

        EncodeData();
    }

    protected void EncodeData()
    {
        string parsedData = string.Empty;
        // Non-digit characters are dropped, so "(01)2345" becomes "012345".
        for (int i = 0; i < GetBarcodeData().Length; i++)
        {
            if (BarcodeMath.IsDigitChar(GetBarcodeData()[i]))
                parsedData += GetBarcodeData()[i];
        }

        // At least twenty digits must remain, or Substring throws.
        string strGS1 = parsedData.Substring(0, 20);
        string strHRT = parsedData.Substring(20);

        string barcodeData =
            CheckDigits.EncodeBarcode(strGS1, strHRT);

        // A null result from the encoder adds no pattern codes.
        if (barcodeData != null)
        {
            foreach (char b in barcodeData)
                AddPatternCode(b);
        }

        if (GetUseChecksum())
        {
            // Caption groups are taken from the filtered digits, so they line up with the
            // encoded data; e.g. 20 digits give groups of 2, 3, 6 and
            // 9.
            string humanReadableText =
                    parsedData.Substring(0, 2) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(2, 3) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(5, 6) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(11, 9);

            // Only 25, 29 and 31 digits extend the caption; e.g. 31 digits add groups of 5, 4 and
            // 2. Any other length keeps just the four leading groups.
            if (parsedData.Length == 25)
            {
                humanReadableText += ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(20, 5);
            }
            else if (parsedData.Length == 29)
            {
                humanReadableText += ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(20, 5) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(25, 4);
            }
            else if (parsedData.Length == 31)
            {
                humanReadableText += ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(20, 5) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(25, 4) +
                    ResourceStrings2.GetString(1460771115) +
                    parsedData.Substring(29, 2);
            }

            SetCaption(humanReadableText);
        }
    }
}
