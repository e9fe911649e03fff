/*
 * Telepen encoder that turns the content into bytes: raw UTF-8 text in Ascii mode, or one byte per
 * digit pair in Numeric mode. The bytes are framed by fixed start and stop bytes with an optional
 * modulus-127 checksum, and each byte is drawn from a 16-bit pattern in CharacterPatterns.
 * SetEncoding must be called before Content(string), because the setter pads according to the
 * current mode. Build validates the content against the mode's pattern, runs the base build and
 * then EncodeTelepen.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class TelepenBarcode : BarcodeBase
{
    /// <summary>
    /// Chosen through SetEncoding and read back by Caption(), which hides the base caption getter.
    /// </summary>
    private Neodynamic.WinRT.TelepenEncoding _code47_encoding;

    /// <summary>
    /// dataBytes holds the encoded content; symbolBytes adds the framing and checksum and is what
    /// EncodeTelepen draws.
    /// </summary>
    private byte[] dataBytes;
    private byte[] symbolBytes;

    public TelepenBarcode()
    {
    }

    /// <summary>
    /// Indexed by byte value; each entry is drawn as 16 bits, most significant first.
    /// </summary>
    private static int[] CharacterPatterns = new int[]
    {
        61166,
        48058,
        58298,
        44782,
        60346,
        47342,
        35054,
        43962,
        60986,
        47854,
        58094,
        44602,
        60142,
        41530,
        35386,
        43758,
        61114,
        48014,
        58254,
        44730,
        60302,
        47290,
        35002,
        43918,
        59534,
        47802,
        58042,
        43150,
        60090,
        41614,
        35470,
        43706,
        61154,
        48046,
        58286,
        44770,
        60334,
        47330,
        35042,
        43950,
        60974,
        47842,
        58082,
        44590,
        60130,
        41518,
        35374,
        43746,
        61102,
        47650,
        57890,
        44718,
        59938,
        47278,
        34990,
        43554,
        59554,
        47790,
        58030,
        43170,
        60078,
        41634,
        35490,
        43694,
        61162,
        48056,
        58296,
        44778,
        60344,
        47338,
        35050,
        43960,
        60984,
        47850,
        58090,
        44600,
        60138,
        41528,
        35384,
        43754,
        61112,
        48010,
        58250,
        44728,
        60298,
        47288,
        35000,
        43914,
        59530,
        47800,
        58040,
        43146,
        60088,
        41610,
        35466,
        43704,
        61064,
        48042,
        58282,
        44680,
        60330,
        47240,
        34952,
        43946,
        60970,
        47752,
        57992,
        44586,
        60040,
        41514,
        35370,
        43656,
        61098,
        47656,
        57896,
        44714,
        59944,
        47274,
        34986,
        43560,
        59560,
        47786,
        58026,
        43176,
        60074,
        41640,
        35496
    };

    private static string reForThreeBarNumeric = "^[0-9]*$";
    private static string reForThreeBarCode39 = ResourceStrings.GetString(1721517267);

    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        if (this.Caption() == Neodynamic.WinRT.TelepenEncoding.Numeric)
        {
            // Numeric mode packs digits in pairs, so an odd count gets a leading '0', e.g. "123"
            // is stored as "0123".
            if (value.Length % 2 != 0)
            {
                base.Content("0" + value);
            }
            else
            {
                base.Content(value);
            }
        }
        else
        {
            base.Content(value);
        }
    }

    public new Neodynamic.WinRT.TelepenEncoding Caption()
    {
        return this._code47_encoding;
    }

    public void SetEncoding(Neodynamic.WinRT.TelepenEncoding a)
    {
        this._code47_encoding = a;
    }

    internal override void Build()
    {
        if (this.Content() == null && this.Content().Length == 0)
        {
            throw new ArgumentException("A non-empty text value is mandatory.");
        }

        if (!this.Caption(this.Content()))
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518253));
        }

        base.Build();
        this.EncodeTelepen();
    }

    public new bool Caption(string a)
    {
        if (this._code47_encoding == Neodynamic.WinRT.TelepenEncoding.Ascii)
        {
            // Ascii mode validates with the resource pattern and Numeric mode with digits only;
            // the empty string matches the numeric pattern.
            return Regex.IsMatch(a,  reForThreeBarCode39);
        }
        else
        {
            return Regex.IsMatch(a, reForThreeBarNumeric);
        }
    }

    protected void EncodeTelepen()
    {
        this.BuildSymbolBytes();

        string b;
        int i;

        for (i = 0; i < this.symbolBytes.Length; i++)
        {
            byte a = this.symbolBytes[i];

            // A byte equal to 127 produces no bars.
            if (a != 127)
            {
                b = this.ToBinaryPattern(CharacterPatterns[a]);

                int j;
                for (j = 0; j < b.Length; j += 1)
                {
                    // Each bit becomes one narrow-width element, dark for '1' and light for '0',
                    // so wider elements come from runs of equal bits.
                    base.AppendBar(b[j] == '1', this.NarrowWidth());
                }
            }
        }

        if (this.ShowGuard())
        {
            base.Caption(this.Content());
        }
    }

    private void BuildSymbolBytes()
    {
        if (this.Caption() == Neodynamic.WinRT.TelepenEncoding.Ascii)
        {
            this.dataBytes = System.Text.Encoding.UTF8.GetBytes(this.Content());
        }
        else
        {
            // After the setter, numeric content has even length, so every pair has both digits.
            this.dataBytes = new byte[this.Content().Length / 2];

            int i = 0;
            for (int a = 0; a < this.Content().Length; a += 2)
            {
                this.dataBytes[i] = this.PackDigitPair(this.Content()[a], this.Content()[a + 1]);
                i++;
            }
        }

        if (this.Inverted())
        {
            byte checksum = this.ComputeChecksum(this.dataBytes);

            // With a checksum the layout is start, data, checksum, stop; without one it is start,
            // data, stop.
            this.symbolBytes = new byte[this.dataBytes.Length + 3];
            this.symbolBytes[this.symbolBytes.Length - 2] = checksum;
        }
        else
        {
            this.symbolBytes = new byte[this.dataBytes.Length + 2];
        }

        this.symbolBytes[0] = 95;
        this.symbolBytes[this.symbolBytes.Length - 1] = 122;

        for (int a = 0; a < this.dataBytes.Length; a++)
        {
            this.symbolBytes[a + 1] = this.dataBytes[a];
        }
    }

    private string ToBinaryPattern(int a)
    {
        return Convert.ToString(a, 2).PadLeft(16, '0');
    }

    private byte PackDigitPair(char a, char b)
    {
        // Example: '4','2' gives 4*10+2+27 = 69, so pairs 00–99 map to 27–126.
        return (byte)(((byte)a - 48) * 10 + ((byte)b - 48) + 27);
    }

    private byte ComputeChecksum(byte[] a)
    {
        int sum = 0;

        int i;
        for (i = 0; i < a.Length; i++)
        {
            sum += a[i];
        }

        // Returns the value that brings the data sum to a multiple of 127. Example: bytes 69 and
        // 30 sum to 99, and 127 - 99 = 28; a sum already divisible by 127 gives 0.
        int checksum = sum % 127;

        if (checksum != 0)
        {
            return (byte)(127 - (sum % 127));
        }

        return 0;
    }
}
