/*
 * Holds the settings and shared helpers of a QR-style encoder derived from BarcodeBase.
 * EncodeSegments turns the input text into EncodedData, one int per entry: bytes from
 * DataEncoding, values from escapes, and the negative markers -1001 and -1002. Each -1002 has its
 * index recorded in EciPositions. The classification helpers split values 0 to 255 into three
 * disjoint sets: digits, alphanumeric non-digits and byte-only values. The helpers treat -1001 as
 * alphanumeric. IsRawMode changes escape handling and symbol size.
 */
namespace Neodynamic.SDK.Barcode;
internal abstract partial class QRCodeDataBase : BarcodeBase
{
    protected int PendingEci = -1;

    protected int[] ErrorCodewords;

    protected int Version;

    protected int MaskPattern;

    protected int[] DataCodewords;

    protected int[] EncodedData;

    protected int CharacterCount;

    protected bool IsRawMode;

    protected System.Collections.Generic.Dictionary<int, int> EciPositions = new System.Collections.Generic.Dictionary<int, int>();

    protected int ActiveMode = -1;

    protected System.Collections.Generic.List<int> Segments = new System.Collections.Generic.List<int>();

    protected System.Text.Encoding DefaultEncoding;

    protected System.Text.Encoding DataEncoding;

    /// <summary>
    /// Starts as the same resource name the constructor uses for DataEncoding, so the name and the
    /// encoding match until SetEncodingName runs.
    /// </summary>
    protected string EncodingName = ResourceStrings.bqj(-1709359776);

    protected double ModuleWidth = 0.02;

    protected Neodynamic.SDK.Barcode.QRCodeEncoding EncodingMode;

    protected Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel ErrorCorrection = Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel.M;

    protected bool EscapeSequences;

    public QRCodeDataBase()
    {
        this.DefaultEncoding = System.Text.Encoding.GetEncoding(ResourceStrings.bqj(-1709356804));
        this.DataEncoding = System.Text.Encoding.GetEncoding(ResourceStrings.bqj(-1709359776));
    }

    public string GetEncodingName()
    {
        return this.EncodingName;
    }

    /// <summary>
    /// EncodingName keeps the string as given even when a fallback encoding is chosen, so it can
    /// differ from DataEncoding.
    /// </summary>
    public void SetEncodingName(string encodingName)
    {
        this.EncodingName = encodingName;
        try
        {
            this.DataEncoding = System.Text.Encoding.GetEncoding(encodingName);
        }
        catch
        {
            // If the name lookup fails, the string is tried as a numeric code page. If that fails
            // too, DataEncoding falls back to the default resource encoding.
            try
            {
                this.DataEncoding = System.Text.Encoding.GetEncoding(int.Parse(encodingName));
            }
            catch
            {
                this.DataEncoding = System.Text.Encoding.GetEncoding(ResourceStrings.bqj(-1709359776));
            }
        }
    }

    public double GetModuleWidth()
    {
        return this.ModuleWidth;
    }

    public void SetModuleWidth(double moduleWidth)
    {
        this.ModuleWidth = moduleWidth;
    }

    public Neodynamic.SDK.Barcode.QRCodeEncoding GetEncodingMode()
    {
        return this.EncodingMode;
    }

    public void SetEncodingMode(Neodynamic.SDK.Barcode.QRCodeEncoding encodingMode)
    {
        this.EncodingMode = encodingMode;
    }

    public Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel GetErrorCorrection()
    {
        return this.ErrorCorrection;
    }

    public void SetErrorCorrection(Neodynamic.SDK.Barcode.QRCodeErrorCorrectionLevel errorCorrection)
    {
        this.ErrorCorrection = errorCorrection;
    }

    public bool GetEscapeSequences()
    {
        return this.EscapeSequences;
    }

    public void SetEscapeSequences(bool escapeSequences)
    {
        this.EscapeSequences = escapeSequences;
    }

    public override bool IsEnabled()
    {
        return true;
    }

    /// <summary>
    /// Builds the message from the general error 14000 text, a separator and the text for the given
    /// code; the code itself is kept as the exception code.
    /// </summary>
    private static Neodynamic.SDK.Barcode.BarcodeException CreateEscapeError(int code)
    {
        return new Neodynamic.SDK.Barcode.BarcodeException(code, Neodynamic.SDK.Barcode.BarcodeException.Errors[14000] + ResourceStrings.bqj(-1709360391) + Neodynamic.SDK.Barcode.BarcodeException.Errors[code]);
    }

    /// <summary>
    /// An empty or null string returns early and leaves EncodedData as it was. A '~' with no
    /// following character is encoded as ordinary text.
    /// </summary>
    protected void EncodeSegments(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return;
        }
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        int length = s.Length;
        for (int i = 0; i < length; i++)
        {
            if (this.EscapeSequences && s[i] == '~' && i + 1 < length)
            {
                char code = s[i + 1];
                if (code == '1')
                {
                    // In raw mode "~1" is consumed but adds nothing.
                    if (!this.IsRawMode)
                    {
                        list.Add(-1001);
                    }
                    i++;
                }
                else if (code == 'd')
                {
                    // Needs exactly three digits after "~d". byte.Parse rejects values above 255,
                    // which reach the catch and become error 14002. Example: "~d065" adds 65, and
                    // i moves past all five characters.
                    if (i + 4 < length && this.IsDigitChar(s[i + 2]) && this.IsDigitChar(s[i + 3]) && this.IsDigitChar(s[i + 4]))
                    {
                        try
                        {
                            list.Add(byte.Parse(s.Substring(i + 2, 3)));
                            i = i + 4;
                        }
                        catch
                        {
                            throw CreateEscapeError(14002);
                        }
                    }
                    else
                    {
                        throw CreateEscapeError(14002);
                    }
                }
                else if (code == 'h')
                {
                    // Takes the two characters after "~h" as hex. A non-hex pair throws inside
                    // Convert and is reported as 14003.
                    if (i + 3 < length)
                    {
                        try
                        {
                            int hex = System.Convert.ToInt32(s.Substring(i + 2, 2), 16);
                            if (hex > 255)
                            {
                                throw CreateEscapeError(14003);
                            }
                            list.Add(hex);
                            i = i + 3;
                        }
                        catch
                        {
                            throw CreateEscapeError(14003);
                        }
                    }
                    else
                    {
                        throw CreateEscapeError(14003);
                    }
                }
                else if (code == 'k' || code == 'K')
                {
                    // Four hex digits must fall in 0x8140..0x9FFC or 0xE040..0xEBBF. The value
                    // goes in as one entry, not as two bytes.
                    if (i + 5 < length)
                    {
                        try
                        {
                            int value = System.Convert.ToInt32(s.Substring(i + 2, 4), 16);
                            if (!this.IsShiftJisChar(value))
                            {
                                throw CreateEscapeError(14006);
                            }
                            list.Add(value);
                            i = i + 5;
                        }
                        catch
                        {
                            throw CreateEscapeError(14006);
                        }
                    }
                    else
                    {
                        throw CreateEscapeError(14006);
                    }
                }
                else if (code == '~')
                {
                    // "~~" yields a single 126 entry; the second '~' is skipped.
                    list.Add((byte)s[i + 1]);
                    i++;
                }
                else if (code == '7')
                {
                    // Six digits are required. In raw mode they are consumed without adding a
                    // marker.
                    if (i + 7 < length && this.IsDigitChar(s[i + 2]) && this.IsDigitChar(s[i + 3]) && this.IsDigitChar(s[i + 4]) && this.IsDigitChar(s[i + 5]) && this.IsDigitChar(s[i + 6]) && this.IsDigitChar(s[i + 7]))
                    {
                        try
                        {
                            if (!this.IsRawMode)
                            {
                                int eci = int.Parse(s.Substring(i + 2, 6));
                                list.Add(-1002);
                                // The key is the marker's index in the list, so later steps can
                                // find the ECI value for that position.
                                this.EciPositions.Add(list.Count - 1, eci);
                            }
                            i += 7;
                        }
                        catch
                        {
                            throw CreateEscapeError(14001);
                        }
                    }
                    else
                    {
                        throw CreateEscapeError(14001);
                    }
                }
                else
                {
                    // An unknown escape letter leaves the '~' as ordinary text. The letter after
                    // it is then read normally on the next pass.
                    list.AddRange(BarcodeUtils2.ToIntArray(this.DataEncoding.GetBytes(s.Substring(i, 1))));
                }
            }
            else
            {
                // A character may produce several bytes in DataEncoding, and each one becomes its
                // own entry.
                list.AddRange(BarcodeUtils2.ToIntArray(this.DataEncoding.GetBytes(s.Substring(i, 1))));
            }
        }
        this.EncodedData = list.ToArray();
    }

    protected bool IsAllDigits(string s)
    {
        if (s == null || s.Length == 0)
        {
            return false;
        }
        return this.IsDigitChar(s[0]);
    }

    protected bool IsDigitChar(char c)
    {
        return this.IsDigitByte((byte)c);
    }

    protected bool IsDigitByte(byte b)
    {
        return b >= 48 && b <= 57;
    }

    protected bool IsShiftJisChar(int c)
    {
        return (c >= 33088 && c <= 40956) || (c >= 57408 && c <= 60351);
    }

    protected bool IsDigit(char c)
    {
        return this.IsDigit((int)c);
    }

    protected bool IsDigit(int c)
    {
        return c >= 48 && c <= 57;
    }

    protected bool IsAlphanumeric(char c)
    {
        return this.IsAlphanumeric((int)c);
    }

    protected bool IsAlphanumeric(int c)
    {
        // Includes -1001 so the marker can stay inside an alphanumeric run.
        return (c >= 48 && c <= 57) || (c >= 65 && c <= 90) || c == 32 || c == 36 || c == 37 || c == 42 || c == 43 || c == 45 || c == 46 || c == 47 || c == 58 || c == -1001;
    }

    protected int GetAlphanumericValue(char c)
    {
        return this.GetAlphanumericValue((int)c);
    }

    /// <summary>
    /// Digits map to 0..9 and 'A'..'Z' to 10..35 ('A' = 65 - 55 = 10). The listed symbols take
    /// 36..44. -1001 shares 38 with '%'. Anything else gives -1.
    /// </summary>
    protected int GetAlphanumericValue(int c)
    {
        if (c >= 48 && c <= 57)
        {
            return c - 48;
        }
        if (c >= 65 && c <= 90)
        {
            return c - 55;
        }
        if (c == 32)
        {
            return 36;
        }
        if (c == 36)
        {
            return 37;
        }
        if (c == 37 || c == -1001)
        {
            return 38;
        }
        if (c == 42)
        {
            return 39;
        }
        if (c == 43)
        {
            return 40;
        }
        if (c == 45)
        {
            return 41;
        }
        if (c == 46)
        {
            return 42;
        }
        if (c == 47)
        {
            return 43;
        }
        if (c == 58)
        {
            return 44;
        }
        return -1;
    }

    protected bool IsDigitCode(int c)
    {
        return c >= 48 && c <= 57;
    }

    protected bool IsAlphanumericNonDigit(int c)
    {
        return c == 32 || c == 36 || c == 37 || c == 42 || c == 43 || (c >= 45 && c <= 47) || c == 58 || (c >= 65 && c <= 90);
    }

    /// <summary>
    /// The complement, within 0..255, of the alphanumeric set. Negative values and values above 255
    /// return false.
    /// </summary>
    protected bool IsByteModeOnly(int c)
    {
        return (c >= 0 && c <= 31) || (c >= 33 && c <= 35) || (c >= 38 && c <= 41) || c == 44 || (c >= 59 && c <= 64) || (c >= 91 && c <= 255);
    }

    protected string ToBinary(int value)
    {
        return this.ToBinary(value, 0);
    }

    /// <summary>
    /// Pads to at least length and never truncates. ToBinary(5, 8) gives "00000101", and
    /// ToBinary(300, 8) gives nine bits.
    /// </summary>
    protected string ToBinary(int value, int length)
    {
        return System.Convert.ToString(value, 2).PadLeft(length, '0');
    }

    protected int ParseBinary(string bits)
    {
        return System.Convert.ToInt32(bits, 2);
    }

    protected byte ParseBinaryByte(string bits)
    {
        return System.Convert.ToByte(bits, 2);
    }

    /// <summary>
    /// Any character other than '1' counts as 0, including characters that are not bits.
    /// </summary>
    protected int BitValue(char input)
    {
        if (input == '1')
        {
            return 1;
        }
        return 0;
    }

    protected bool IsSpecialMode(int c)
    {
        return c == 3 || c == 17 || c == 1 || c == 129 || c == 65 || c == 5 || c == 33;
    }

    /// <summary>
    /// Side length in modules. Normal mode gives 21 for version 1 and 177 for version 40. Raw mode
    /// grows by 2 per version, so version 4 gives 17.
    /// </summary>
    protected int GetSymbolSize(int version)
    {
        if (this.IsRawMode)
        {
            return 11 + 2 * (version - 1);
        }
        return 21 + 4 * (version - 1);
    }
}
