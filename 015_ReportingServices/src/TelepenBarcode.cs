/*
 * Draws a Telepen barcode. The text is validated against a pattern chosen by encoding mode, then
 * converted to byte values framed by start byte 95 and stop byte 122. Each byte is drawn as a
 * 16-module pattern looked up in TABLE2. SetEncodingMode must come before SetText, because numeric
 * padding is decided when the text is set.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Neodynamic.ReportingServices;

internal sealed class TelepenBarcode : BarcodeEncoder
{
    #region Private fields

    private TelepenEncoding encoding;
    private byte[] data;
    private byte[] finalData;

    #endregion

    #region Private constants

    private static int[] TABLE2;

    private static string NUMERIC;
    private static string ANY;

    #endregion

    #region Public Properties

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        // Numeric mode packs two characters per byte, so odd-length text gets a leading zero:
        // "123" is stored as "0123".
        if (this.GetEncodingMode() == TelepenEncoding.Numeric)
        {
            if (value.Length % 2 != 0)
            {
                base.SetText("0" + value);
            }
            else
            {
                base.SetText(value);
            }
        }
        else
        {
            base.SetText(value);
        }
    }

    public TelepenEncoding GetEncodingMode()
    {
        return encoding;
    }

    public void SetEncodingMode(TelepenEncoding value)
    {
        this.encoding = value;
    }

    #endregion

    #region Private Methods

    internal override void Initialize()
    {
        if (this.GetText() == null || this.GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!IsValid(this.GetText()))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();
        DrawBars();
    }

    public bool IsValid(string s)
    {
        // Any mode other than Alphanumeric is checked against the numeric pattern.
        if (this.encoding != TelepenEncoding.Alphanumeric)
        {
            return Regex.IsMatch(s, NUMERIC);
        }
        else
        {
            return Regex.IsMatch(s, ANY);
        }
    }

    protected void DrawBars()
    {
        this.ConvertToBytes();

        string binary;
        byte b;
        for (int i = 0; i < finalData.Length; i++)
        {
            b = finalData[i];

            // Bytes equal to 127 produce no modules.
            if (b != 127)
            {
                // Each pattern is left-padded to 16 bits and drawn most significant bit first,
                // with '1' as a dark module.
                binary = DecimalToRowBinaryString(TABLE2[b]);
                int len = binary.Length;
                for ( int j = 0; j < len; ++j)
                {
                    this.AddModule(binary[j] == '1', this.GetModuleWidth());
                }
            }
        }
        if (GetShowCheck())
        {
            SetResult(GetText());
        }
    }

    private string DecimalToRowBinaryString(int i)
    {
        return System.Convert.ToString(i, 2).PadLeft(16, '0');
    }

    private byte TwoDigitNumberToCharacter(char left, char right)
    {
        // Two digits become their value plus 27: '1' and '2' give 12 + 27 = 39.
        return (byte) ((((byte)left-48)* 10) + ((byte)right - 48) + 27);
    }

    private byte CheckSum(byte[] array)
    {
        int sum = 0, i;

        for (i = 0; i < array.Length; i++)
        {
            sum += array[i];
        }
        // The check value raises the byte sum to a multiple of 127. Bytes 39 and 40 sum to 79,
        // giving 127 − 79 = 48; a sum already divisible by 127 gives 0.
        int checksum = sum % 127;

        if (checksum != 0)
        {
            return (byte)(127 - sum % 127);
        }
        return 0;
    }

    private void ConvertToBytes()
    {
        int i, j;

        if (this.encoding == TelepenEncoding.Alphanumeric)
        {
            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            data = enc.GetBytes(GetText());
        }
        else
        {
            data = new byte[GetText().Length / 2];
            j=0;
            for (i = 0; i < GetText().Length; i += 2)
            {
                   // A digit followed by X or x becomes digit + 17, so "5X" gives 22.
                   if (GetText()[i + 1] == 'X' || GetText()[i + 1] == 'x')
                   {
                      //X and x are used to code End of Message
                      data[j] = (byte) (((byte)GetText()[i] - 48) + 17);
                   }
                   else
	               {
                      data [j] = TwoDigitNumberToCharacter(GetText()[i], GetText()[i + 1]);
                   }
		            j++;
            }
        }

        // When GetIsReversed is true, an extra slot before the stop byte holds the check value;
        // otherwise the frame holds only start, data and stop.
        if (GetIsReversed())
        {
            byte encodedCheckDigit = CheckSum(data);
            finalData = new byte[data.Length + 3];
            finalData[finalData.Length - 2] = encodedCheckDigit;
        }
        else
        {
            finalData = new byte[data.Length + 2];
        }
        finalData[0] = 95;
        finalData[finalData.Length - 1] = 122;

        for (i = 0; i < data.Length; i++)
        {
            finalData[i + 1] = data[i];
        }
    }

    #endregion
}
