/*
 * Shared state and helpers for QR-style encoders built on BarcodeBase. It covers settings for
 * character encoding, module size, mode, error correction and escapes, plus character
 * classification, binary-string conversion and matrix pattern placement. ParseEscapedText turns a
 * message into ints in ParsedValues. Ordinary text becomes ActiveEncoding bytes and escapes become
 * values such as the sentinels -1001 and -1002, with ECI numbers kept in EciByIndex. The
 * classification helpers work on those ints and accept -1001 as alphanumeric. IsMicro must be set
 * before parsing, since it decides whether ~1 and ~7 produce output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;


#region Internal QrCodeEncoderBase class

internal abstract class QrCodeEncoderBase : BarcodeBase
{
    #region Properties and fields

    protected int[] CodewordBuffer;
    protected int Version;
    protected int MaskPattern;
    protected int[] ModuleBits;
    protected int[] ParsedValues;
    protected int CharacterCount;
    /// <summary>
    /// When true, ParseEscapedText consumes ~1 and ~7 escapes without adding anything for them.
    /// </summary>
    protected bool IsMicro;
    protected Encoding DefaultEncoding;
    /// <summary>
    /// Encoding that ParseEscapedText uses for ordinary characters. It starts as ISO-8859-1 to
    /// match EncodingName and changes only through SetEncodingName.
    /// </summary>
    protected Encoding ActiveEncoding;
    protected QRCodeEncoding EncodingMode;
    protected bool EscapeEnabled;
    protected int FirstEciIndex = -1;
    /// <summary>
    /// Maps the ParsedValues index of each -1002 entry to the six-digit number given after its ~7.
    /// </summary>
    protected Dictionary<int, int> EciByIndex = new Dictionary<int, int>();
    protected int LastEciIndex = -1;
    protected List<int> SegmentValues = new List<int>();
    protected string EncodingName = "ISO-8859-1";
    protected double ModuleSize = 0.02;
    protected QRCodeErrorCorrectionLevel ErrorCorrection = QRCodeErrorCorrectionLevel.M;

    public QrCodeEncoderBase()
    {
        DefaultEncoding = Encoding.GetEncoding(ResourceStrings.GetString(-1988583840));
        ActiveEncoding = Encoding.GetEncoding("ISO-8859-1");
    }

    /// <summary>
    /// Gets the name of the character encoding used for byte data.
    /// </summary>
    public string GetEncodingName()
    {
        return EncodingName;
    }

    /// <summary>
    /// Sets the name or code page of the character encoding used for byte data.
    /// </summary>
    public void SetEncodingName(string value)
    {
        EncodingName = value;

        // Lookup tries the text as an encoding name, then as a code page number, then falls back
        // to ISO-8859-1. EncodingName keeps the value as given even when the fallback was used, so
        // GetEncodingName may not name the active encoding.
        try
        {
            ActiveEncoding = Encoding.GetEncoding(value);
        }
        catch
        {
            try
            {
                ActiveEncoding = Encoding.GetEncoding(int.Parse(value));
            }
            catch 
            {
                ActiveEncoding = Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }
    
    /// <summary>
    /// Gets the module size.
    /// </summary>
    public double GetModuleSize()
    {
        return ModuleSize;
    }

    /// <summary>
    /// Sets the module size.
    /// </summary>
    public void SetModuleSize(double value)
    {
        ModuleSize = value;
    }

    /// <summary>
    /// Gets the QR Code Encoding option. For possible Encoding options, see <see cref="QRCodeEncoding"/>.
    /// </summary>
    public QRCodeEncoding GetEncodingMode()
    {
        return EncodingMode;
    }

    /// <summary>
    /// Sets the QR Code Encoding option. For possible Encoding options, see <see cref="QRCodeEncoding"/>.
    /// </summary>
    public void SetEncodingMode(QRCodeEncoding value)
    {
        EncodingMode = value;
    }

    /// <summary>
    /// Gets the QR Code Error Correction Level. For possible Correction options, see <see cref="QRCodeErrorCorrectionLevel"/>.
    /// </summary>
    public QRCodeErrorCorrectionLevel GetErrorCorrection()
    {
        return ErrorCorrection;
    }

    /// <summary>
    /// Sets the QR Code Error Correction Level. For possible Correction options, see <see cref="QRCodeErrorCorrectionLevel"/>.
    /// </summary>
    public void SetErrorCorrection(QRCodeErrorCorrectionLevel value)
    {
        ErrorCorrection = value;
    }

    /// <summary>
    /// Gets whether escape sequences (starting with '~') are processed in the encoded message.
    /// </summary>
    public bool GetEscapeEnabled()
    {
        return EscapeEnabled;
    }

    /// <summary>
    /// Sets whether escape sequences (starting with '~') are processed in the encoded message.
    /// </summary>
    public void SetEscapeEnabled(bool value)
    {
        EscapeEnabled = value;
    }

    public override bool IsDataValid()
    {
        // No checks happen here; malformed escape sequences surface as BarcodeException from
        // ParseEscapedText.
        return true;
    }
    #endregion




    #region Data Functions

    protected void ParseEscapedText(string s)
    {
        // A null or empty string returns early and leaves ParsedValues as it was. Otherwise the
        // list built below replaces it.
        if (string.IsNullOrEmpty(s))
            return;

        List<int> list = new List<int>();
        int length = s.Length;
        for (int num2 = 0; num2 < length; num2++)
        {
            // A '~' is an escape only when EscapeEnabled is set and another character follows; a
            // trailing '~' falls through to plain encoding. Each escape advances num2 to its last
            // character, and the loop's increment steps past it.
            if (EscapeEnabled && s[num2] == '~' && num2 + 1 < length)
            {
                // In normal mode, ~1 becomes the sentinel -1001. In micro mode, both characters
                // are consumed and nothing is added.
                if (s[num2 + 1] == '1')
                {
                    if (!IsMicro)
                    {
                        list.Add(-1001);
                    }
                    num2++;
                }
                else if (s[num2 + 1] == 'd')
                {
                    // ~d needs three digits: "~d065" adds 65. A value above 255, such as "~d300",
                    // makes byte.Parse throw, which is reported as error 14002.
                    if (num2 + 4 >= length || !IsDigit(s[num2 + 2]) || !IsDigit(s[num2 + 3]) || !IsDigit(s[num2 + 4]))
                    {
                        throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                    }
                    try
                    {
                        list.Add(byte.Parse(s.Substring(num2 + 2, 3)));
                        num2 += 4;
                    }
                    catch
                    {
                        throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                    }
                }
                else if (s[num2 + 1] == 'h')
                {
                    // ~h reads the next two characters as hexadecimal: "~h41" adds 65. Non-hex
                    // characters make the conversion throw, giving error 14003.
                    if (num2 + 3 >= length)
                    {
                        throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                    }
                    try
                    {
                        int i = Convert.ToInt32(s.Substring(num2 + 2, 2), 16);
                        if (i > 255)
                        {
                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                        }
                        list.Add(i);
                        num2 += 3;
                    }
                    catch
                    {
                        throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                    }
                }
                else if (s[num2 + 1] == 'k' || s[num2 + 1] == 'K')
                {
                    // ~k or ~K reads four hex characters as one value that must pass
                    // IsShiftJisDouble. For example, "~k8140" adds 33088 as a single entry rather
                    // than two bytes.
                    if (num2 + 5 >= length)
                    {
                        throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]);
                    }
                    try
                    {
                        int num3 = Convert.ToInt32(s.Substring(num2 + 2, 4), 16);
                        if (!IsShiftJisDouble(num3))
                        {
                            throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]);
                        }
                        list.Add(num3);
                        num2 += 5;
                    }
                    catch
                    {
                        throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]);
                    }
                }
                else if (s[num2 + 1] == '~')
                {
                    // ~~ adds one literal '~' (126) and consumes both characters.
                    list.Add((byte)s[num2 + 1]);
                    num2++;
                }
                else if (s[num2 + 1] == '7')
                {
                    // ~7 needs six digits. In normal mode it adds -1002 and records the number
                    // under that entry's index in EciByIndex, so "~7000026" maps the index to 26.
                    // In micro mode the eight characters are consumed with no output.
                    if (num2 + 7 >= length || !IsDigit(s[num2 + 2]) || !IsDigit(s[num2 + 3]) || !IsDigit(s[num2 + 4]) || !IsDigit(s[num2 + 5]) || !IsDigit(s[num2 + 6]) || !IsDigit(s[num2 + 7]))
                    {
                        throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                    }
                    try
                    {
                        if (!IsMicro)
                        {
                            int value = int.Parse(s.Substring(num2 + 2, 6));
                            list.Add(-1002);
                            EciByIndex.Add(list.Count - 1, value);
                        }
                        num2 += 7;
                    }
                    catch
                    {
                        throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                    }
                }
                else
                {
                    // Any other character after '~' is not an escape. Only the '~' is encoded
                    // here, and the next character is handled by the following iteration.
                    list.AddRange(BarcodeHelpers.ToIntArray(ActiveEncoding.GetBytes(s.Substring(num2, 1))));
                }
            }
            else
            {
                // A valid surrogate pair is encoded as one two-character unit so ActiveEncoding
                // sees the whole code point. Every other character is encoded alone, and either
                // may yield several bytes.
                int n = (char.IsHighSurrogate(s[num2]) && num2 + 1 < length && char.IsLowSurrogate(s[num2 + 1])) ? 2 : 1;
                list.AddRange(BarcodeHelpers.ToIntArray(ActiveEncoding.GetBytes(s.Substring(num2, n))));
                num2 += n - 1;
            }
        }
        ParsedValues = list.ToArray();
    }

    /// <summary>
    /// Determines whether the first character of the string is a decimal digit
    /// </summary>
    protected bool IsDigit(string value)
    {
        if (value == null || value.Length == 0)
            return false;

        return IsDigit(value[0]);
    }

    /// <summary>
    /// Determines whether char is a decimal - 48 to 57
    /// </summary>
    protected bool IsDigit(char value)
    {
        return IsDigit((byte)value);
    }

    /// <summary>
    /// Determines whether byte is a decimal - 48 to 57
    /// </summary>
    protected bool IsDigit(byte value)
    {
        return value >= 48 && value <= 57;
    }

    protected bool IsShiftJisDouble(int value)
    {
        // True for 33088–40956 (0x8140–0x9FFC) and 57408–60351 (0xE040–0xEBBF) inclusive. Values
        // between or outside these ranges are false.
        if (value >= 33088 && value <= 40956)
            return true;

        if (value < 57408)
            return false;

        return value <= 60351;
    }

    protected bool IsDigitCode(char value)
    {
        return IsDigitCode((int)value);
    }

    protected bool IsDigitCode(int value)
    {
        return value >= 48 && value <= 57;
    }

    protected bool IsAlphanumeric(char value)
    {
        return IsAlphanumeric((int)value);
    }

    protected bool IsAlphanumeric(int value)
    {
        // Accepts digits, A–Z, the nine symbols space $ % * + - . / : and the -1001 sentinel from
        // ~1. Lowercase letters are rejected.
        if (value >= 48 && value <= 57)
            return true;

        if (value >= 65 && value <= 90)
            return true;

        return value == 32 || value == 36 || value == 37 || value == 42 || value == 43 ||
               value == 45 || value == 46 || value == 47 || value == 58 || value == -1001;
    }

    protected int AlphanumericValue(char value)
    {
        return AlphanumericValue((int)value);
    }

    protected int AlphanumericValue(int value)
    {
        // Maps to positions 0–44: digits give 0–9 and letters give 10–35 ('C', 67, gives 12).
        // Space through ':' give 36–44. The -1001 sentinel shares 38 with '%'. Anything outside
        // the set returns -1, so callers must test for it.
        if (value >= 48 && value <= 57)
            return value - 48;
        if (value >= 65 && value <= 90)
            return value - 55;
        if (value == 32)
            return 36;
        if (value == 36)
            return 37;
        if (value == 37 || value == -1001)
            return 38;
        if (value == 42)
            return 39;
        if (value == 43)
            return 40;
        if (value == 45)
            return 41;
        if (value == 46)
            return 42;
        if (value == 47)
            return 43;
        if (value == 58)
            return 44;
        return -1;
    }

    protected bool IsDecimalDigit(int value)
    {
        return value >= 48 && value <= 57;
    }

    protected bool IsUpperAlphanumeric(int value)
    {
        // Same symbols and letters as IsAlphanumeric, but without digits and without the -1001
        // sentinel.
        if (value == 32 || value == 36 || value == 37 || value == 42 || value == 43)
            return true;

        if ((value >= 45 && value <= 47) || value == 58)
            return true;

        return value >= 65 && value <= 90;
    }

    protected bool IsSpecialCharacter(int value)
    {
        // True for every value from 0 to 255 that is neither a digit nor one of IsAlphanumeric's
        // characters. Negative sentinels and values above 255 return false.
        if (value >= 0 && value <= 31)
            return true;

        if (value >= 33 && value <= 35)
            return true;

        if ((value >= 38 && value <= 41) || value == 44 || (value >= 59 && value <= 64))
            return true;

        return value >= 91 && value <= 255;
    }

    protected string ToBinaryString(int value)
    {
        // Width 0 means no padding, so 5 gives "101".
        return this.ToPaddedBinary(value, 0);
    }

    protected string ToPaddedBinary(int value, int totalWidth)
    {
        // Padding only widens: ToPaddedBinary(5, 8) gives "00000101", while a value needing more
        // than totalWidth bits comes back in full. Negative values come back as 32-bit
        // two's-complement strings.
        string text = Convert.ToString(value, 2);
        return text.PadLeft(totalWidth, '0');
    }

    protected int ParseBinary(string value)
    {
        // Inverse of ToPaddedBinary: "00000101" gives 5. Characters other than 0 and 1 make
        // Convert throw.
        return Convert.ToInt32(value, 2);
    }

    protected byte ParseByteBinary(string value)
    {
        // A string whose value exceeds 255 makes Convert.ToByte throw an OverflowException.
        return Convert.ToByte(value, 2);
    }

    protected int BitValue(char value)
    {
        // Any character other than '1' counts as 0.
        return value == '1' ? 1 : 0;
    }

    /// <summary>
    /// Places a 7x7 finder pattern with its top-left module at (row, column) of a matrix whose rows
    /// are stride modules long: dark modules 3, light 2 (finder flag 2), and the one-module light
    /// separator (8) around it wherever that falls inside the matrix.
    /// </summary>
    protected void PlaceFinderPattern(ref int[] modules, int stride, int row, int column)
    {
        // The row count comes from the flat array, which is read row-major at index r * stride +
        // c.
        int rows = modules.Length / stride;
        // The loops cover a 9×9 block, one module beyond the pattern on each side, so the
        // separator gets written. Cells outside the matrix are skipped, so a pattern at (0,0) gets
        // separator only on row 7 and column 7.
        for (int r = row - 1; r <= row + 7; r++)
        {
            for (int c = column - 1; c <= column + 7; c++)
            {
                if (r < 0 || c < 0 || r >= rows || c >= stride)
                    continue;
                int dr = r - row, dc = c - column;
                if (dr < 0 || dc < 0 || dr > 6 || dc > 6)
                {
                    modules[r * stride + c] = 8;
                    continue;
                }
                // Inside the 7×7 square, the outer ring and the 3×3 centre are dark (3); the ring
                // between them is light (2).
                bool ring = dr == 0 || dr == 6 || dc == 0 || dc == 6;
                bool core = dr >= 2 && dr <= 4 && dc >= 2 && dc <= 4;
                modules[r * stride + c] = ring || core ? 3 : 2;
            }
        }
    }

    /// <summary>
    /// Places a 5x5 alignment pattern centred at (row, column): dark ring (5), light ring (4) and
    /// a dark centre.
    /// </summary>
    protected void PlaceAlignmentPattern(ref int[] modules, int stride, int row, int column)
    {
        // There are no bounds checks. The centre must be at least two modules from every edge, or
        // the index leaves the array or wraps into a neighbouring row.
        for (int dr = -2; dr <= 2; dr++)
        {
            for (int dc = -2; dc <= 2; dc++)
            {
                // Chebyshev distance from the centre picks the value: distance 0 and 2 give 5,
                // distance 1 gives 4.
                bool dark = Math.Max(Math.Abs(dr), Math.Abs(dc)) != 1;
                modules[(row + dr) * stride + column + dc] = dark ? 5 : 4;
            }
        }
    }

    protected bool IsKnownModeIndicator(int value)
    {
        // True for exactly these seven values and false for every other.
        return value == 3 || value == 17 || value == 1 || value == 129 || value == 65 || value == 5 || value == 33;
    }

    protected int GetCharacterCountBits(int version)
    {
        // Grows linearly with version. Micro gives 11 for version 1 and 15 for version 3;
        // otherwise version 1 gives 21 and version 2 gives 25.
        if (this.IsMicro)
            return 11 + 2 * (version - 1);

        return 21 + 4 * (version - 1);
    }

    #endregion
}

#endregion
