/*
 * Turns content into a sequence of symbol bytes and draws each byte as 16 module-wide bars and
 * spaces from a static code table. An encoding mode decides both validation and byte packing. In
 * alphanumeric mode each character becomes its ASCII byte; in numeric mode digit pairs become
 * single bytes. Start byte 95 and end byte 122 wrap the data, and when GetInverted is true a
 * mod-127 check byte sits before the end byte. SetEncoding should come before SetContent, since
 * numeric padding is applied when content is set.
 */
using System;



using System.Text;



using System.Text.RegularExpressions;






internal sealed class TelepenEncoder : BarcodeBase {

    private static int[] codeTable;

    private Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding encoding;

    private byte[] dataBytes = null;

    private byte[] symbolBytes;

    private static string numericPattern;

    private static string alphanumericPattern;

    public override string GetContent() {

        return base.GetContent();

    }

    /// <summary>
    /// In numeric mode an odd-length value gets a leading '0', so "123" becomes "0123". Changing
    /// the mode later does not re-pad.
    /// </summary>
    public override void SetContent(string value) {

        if ((this.GetEncoding() 
                    == Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding.Numeric)) {

            if (((value.Length % 2) 
                        != 0)) {

                base.SetContent((("0" + value)));

                return;

            } else {

                base.SetContent(value);

                return;

            }

        } else {

            base.SetContent(value);

            return;

        }

    }

    public Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding GetEncoding() {

        return this.encoding;

    }

    public void SetEncoding(Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding value) {

        this.encoding = value;

    }

    internal override void ResetShapes() {

        if ((((this.GetContent() == null) || 
                    (this.GetContent().Length == 0)))) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY);

        }

        if (!this.IsValidData(this.GetContent())) {

            throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException(Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID);

        }

        base.ResetShapes();

        this.EncodeBars();

    }

    public bool IsValidData(string value) {

        if ((this.encoding 
                    == Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding.Alphanumeric)) {

            return Regex.IsMatch(value, alphanumericPattern);

        }

        return Regex.IsMatch(value, numericPattern);

    }

    protected void EncodeBars() {

        this.BuildSymbolBytes();

        {

            string pattern;

            byte symbol;

            int index = 0;

            for (; (index < this.symbolBytes.Length); index = (index + 1)) {

                symbol = this.symbolBytes[index];

                // A symbol byte of 127 adds no bars.
                if ((symbol != 127)) {

                    // Each '1' of the 16-digit binary pattern is a bar and each '0' a space. For
                    // example, 5 becomes "0000000000000101".
                    pattern = this.ToBinaryPattern(codeTable[symbol]);

                    for (int bit = 0; (bit < pattern.Length); bit = (bit + 1)) {

                        this.AddBar((pattern[bit] == '1'), this.GetModuleWidth());

                    }

                }

            }

        }

        if (this.GetShowGuards()) {

            this.SetLabel(this.GetContent());

        }

    }

    private void BuildSymbolBytes() {

        int position;

        int index;

        int count;

        if ((this.encoding 
                    == Neodynamic.WinControls.BarcodeProfessional.TelepenEncoding.Alphanumeric)) {

            ASCIIEncoding ascii = new ASCIIEncoding();

            this.dataBytes = ascii.GetBytes(this.GetContent());

        } else {

            // Assumes even-length content, as SetContent supplies in numeric mode.
            this.dataBytes = new byte[(this.GetContent().Length / 2)];

            count = 0;

            for (position = 0; (position < this.GetContent().Length); position = (position + 2)) {

                // A digit followed by 'X' or 'x' becomes digit + 17, so "3X" gives 20.
                if (((this.GetContent()[(position + 1)] == 'X') 
                            || (this.GetContent()[(position + 1)] == 'x'))) {

                    this.dataBytes[count] = ((byte)((((((byte)(this.GetContent()[position])) 
                                    - 48) 
                                    + 17))));

                } else {

                    this.dataBytes[count] = this.EncodeDigitPair(this.GetContent()[position], this.GetContent()[(position + 1)]);

                }

                count = (count + 1);

            }

        }

        // With the check byte the array is data + 3 long, and the check sits at Length - 2.
        // Without it the array is data + 2 long.
        if (this.GetInverted()) {

            byte checkByte = this.CalculateCheckByte(this.dataBytes);

            this.symbolBytes = new byte[(this.dataBytes.Length + 3)];

            this.symbolBytes[(this.symbolBytes.Length - 2)] = checkByte;

        } else {

            this.symbolBytes = new byte[(this.dataBytes.Length + 2)];

        }

        this.symbolBytes[0] = 95;

        this.symbolBytes[(this.symbolBytes.Length - 1)] = 122;

        for (index = 0; (index < this.dataBytes.Length); index = (index + 1)) {

            this.symbolBytes[(index + 1)] = this.dataBytes[index];

        }

    }

    private string ToBinaryPattern(int value) {

        return System.Convert.ToString(value, 2).PadLeft(16, '0');

    }

    /// <summary>
    /// Packs two digits as their value plus 27, so "42" gives 69 and "00" to "99" span 27 to 126.
    /// </summary>
    private byte EncodeDigitPair(char first, char second) {

        int tens = ((((byte)(first)) 
                    - 48) * 10);

        return ((byte)(((tens + (((byte)(second)) 
                            - 48)) 
                            + 27)));

    }

    /// <summary>
    /// Only data bytes are summed, not the start and end bytes. The result makes the sum a multiple
    /// of 127: bytes 69 and 20 sum to 89, giving 38. A sum already divisible by 127 gives 0.
    /// </summary>
    private byte CalculateCheckByte(byte[] data) {

        int sum = 0;

        {

            int index = 0;

            while ((index < data.Length)) {

                sum = (sum + data[index]);

                index = (index + 1);

            }

        }

        if (((sum % 127) 
                    != 0)) {

            return ((byte)((127 
                            - (sum % 127))));

        }

        return 0;

    }

}
