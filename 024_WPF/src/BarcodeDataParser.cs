using System;



using System.Collections.Generic;

using System.Linq;

using System.Text;

using Neodynamic.WPF;



/// <summary>
/// Base for QR and Micro QR encoders: holds the symbol settings and turns the text into
/// ParsedCodes, where byte values are 0-255, Kanji are Shift JIS values and negative markers stand
/// for FNC1 and ECI.
/// </summary>
internal abstract class BarcodeDataParser : BarcodeSymbology

{

    //marker code for FNC1 found in the text

    private const int Fnc1Marker = -1001;

    //marker code for an ECI instruction found in the text

    private const int EciMarker = -1002;



    /// <summary>
    /// The fields below are filled and read by derived encoders; this class only writes ParsedCodes
    /// and EmbeddedNumbers.
    /// </summary>
    protected int[] BlockSizes;

    protected int Version;

    protected int SymbolSize;

    protected int[] ErrorCodewordCounts;

    protected int[] ParsedCodes;

    protected int MaskPattern;

    protected bool MicroMode;

    protected Encoding DefaultEncoding;

    protected Encoding DataEncoding;

    protected QRCodeEncoding EncodingMode;

    protected bool EscapeEnabled;

    protected int EmbeddedIndex = -1;

    protected Dictionary<int, int> EmbeddedNumbers = new Dictionary<int, int>();

    protected int PendingIndex = -1;

    protected List<int> ExtendedCodes = new List<int>();

    protected string EncodingName = StringTable.GetCachedString(-809521293);

    protected double Ratio = 0.02;

    protected QRCodeErrorCorrectionLevel ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;



    //constructor

    public BarcodeDataParser() : base()

    {

        // Both encodings are looked up by name once here; DataEncoding can be replaced later
        // through SetEncodingName.
        DefaultEncoding = Encoding.GetEncoding(StringTable.GetCachedString(-809515415));

        DataEncoding = Encoding.GetEncoding(StringTable.GetCachedString(-809521293));

    }



    public string GetEncodingName()

    {

        return EncodingName;

    }



    /// <summary>
    /// The name is tried first as an encoding name, then as a code page number, and any failure
    /// falls back to the default encoding, so this never throws. EncodingName keeps the value as
    /// given even when the fallback is used.
    /// </summary>
    public void SetEncodingName(string value)

    {

        EncodingName = value;

        try

        {

            Encoding enc = Encoding.GetEncoding(value);

            //Use this encoding for text convertion operations into bytes

            DataEncoding = enc;

        }

        catch

        {

            try

            {

                Encoding enc = Encoding.GetEncoding(Int32.Parse(value));

                //Use this encoding for text convertion operations into bytes

                DataEncoding = enc;

            }

            catch

            {

                DataEncoding = Encoding.GetEncoding(StringTable.GetCachedString(-809521293));

            }

        }

    }



    public double GetRatio()

    {

        return Ratio;

    }



    public void SetRatio(double value)

    {

        Ratio = value;

    }



    public QRCodeEncoding GetEncodingMode()

    {

        return EncodingMode;

    }



    public void SetEncodingMode(QRCodeEncoding value)

    {

        EncodingMode = value;

    }



    public QRCodeErrorCorrectionLevel GetErrorCorrectionLevel()

    {

        return ErrorCorrectionLevel;

    }



    public void SetErrorCorrectionLevel(QRCodeErrorCorrectionLevel value)

    {

        ErrorCorrectionLevel = value;

    }



    public bool IsEscapeEnabled()

    {

        return EscapeEnabled;

    }



    public void SetEscapeEnabled(bool value)

    {

        EscapeEnabled = value;

    }



    public override bool IsExtended()

    {

        return true;

    }



    //Parses the text into codes, interpreting the ~ escape sequences when enabled

    protected void ParseData(String text)

    {



        // Null or empty text returns early and leaves ParsedCodes as it was, so a previous result
        // is kept.
        if (String.IsNullOrEmpty(text))

            return;



        List<int> codes = new List<int>();



        int len = text.Length;



        //let's parse any preamble instructions found into the Text

        for (int i = 0; i < len; i++)

        {

            // With escapes enabled, '~' starts a sequence; a '~' at the end of the text or before
            // an unknown letter is encoded as an ordinary character.
            if (EscapeEnabled && text[i] == '~')

            {

                if (i + 1 < len)

                {

                    if (text[i + 1] == '1')

                    {

                        // FNC1 is dropped in Micro mode but its escape is still consumed.
                        if (!MicroMode)

                            codes.Add(Fnc1Marker);

                        i += 1;

                    }

                    else if (text[i + 1] == 'd')

                    {

                        // Exactly three digits follow "~d", for example "~d065" gives 65.
                        // byte.Parse throws above 255, so "~d300" raises error 14002.
                        if (i + 4 < len && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4]))

                        {

                            try

                            {

                                codes.Add(byte.Parse(text.Substring(i + 2, 3)));

                                i += 4;

                            }

                            catch

                            {

                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14002]);

                            }

                        }

                        else

                            throw new BarcodeException(14002, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14002]);

                    }

                    else if (text[i + 1] == 'h')

                    {

                        // Two hex digits follow "~h", for example "~h1F" gives 31. Two hex digits
                        // never exceed 255, but a non-hex pair makes the conversion throw, which
                        // is reported as 14003.
                        if (i + 3 < len)

                        {

                            try

                            {

                                int newByte = System.Convert.ToInt32(text.Substring(i + 2, 2), 16);

                                if (newByte > 255)

                                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14003]);

                                else

                                    codes.Add(newByte);

                                i += 3;

                            }

                            catch

                            {

                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14003]);

                            }

                        }

                        else

                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14003]);

                    }

                    else if (text[i + 1] == 'k' || text[i + 1] == 'K')

                    {

                        // Four hex digits follow "~k" or "~K", for example "~k8140" gives 0x8140.
                        // The value must fall in a Shift JIS Kanji range; the inner exception is
                        // caught by the outer catch and reissued with the same code 14006.
                        if (i + 5 < len)

                        {

                            try

                            {

                                int newKanji = System.Convert.ToInt32(text.Substring(i + 2, 4), 16);

                                if (IsShiftJisChar(newKanji))

                                {

                                    codes.Add(newKanji);

                                    i += 5;

                                }

                                else

                                    throw new BarcodeException(14006, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14006]);

                            }

                            catch

                            {

                                // This catch also receives the 14006 thrown just above, so every
                                // failure in this branch ends with the same code.
                                throw new BarcodeException(14006, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14006]);

                            }

                        }

                        else

                            throw new BarcodeException(14006, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14006]);

                    }

                    else if (text[i + 1] == '~')

                    {

                        // "~~" yields one literal '~' as its char code, not through DataEncoding.
                        codes.Add(text[i + 1]);

                        i += 1;

                    }

                    else if (text[i + 1] == '7')

                    {

                        // Six digits follow "~7", for example "~7000026" gives ECI 26. The marker
                        // is added to the codes and the number is kept in EmbeddedNumbers, keyed
                        // by the marker's index in the codes.
                        if (i + 7 < len && IsDigit(text[i + 2]) && IsDigit(text[i + 3]) && IsDigit(text[i + 4])

                            && IsDigit(text[i + 5]) && IsDigit(text[i + 6]) && IsDigit(text[i + 7]))

                        {

                            try

                            {

                                // In Micro mode the ECI is skipped but its seven characters are
                                // still consumed.
                                if (!MicroMode)

                                {

                                    int newECI = int.Parse(text.Substring(i + 2, 6));

                                    //the ECI preamble is added into the codes

                                    codes.Add(EciMarker);

                                    //the ECI value is registered by the position of its preamble

                                    EmbeddedNumbers.Add(codes.Count - 1, newECI);

                                }

                                i += 7;

                            }

                            catch

                            {

                                throw new BarcodeException(14001, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14001]);

                            }

                        }

                        else

                            throw new BarcodeException(14001, BarcodeException.Errors[14000] + StringTable.GetCachedString(-809522966) + BarcodeException.Errors[14001]);

                    }

                    else

                    {

                        // Each character is encoded on its own, so a character can produce several
                        // byte codes, for example in a multi-byte encoding.
                        codes.AddRange(Utilities.ToIntArray(DataEncoding.GetBytes(text.Substring(i, 1))));

                    }

                }

                else

                {

                    codes.AddRange(Utilities.ToIntArray(DataEncoding.GetBytes(text.Substring(i, 1))));

                }

            }

            else

            {

                int n = (char.IsHighSurrogate(text[i]) && i + 1 < len && char.IsLowSurrogate(text[i + 1])) ? 2 : 1;
                codes.AddRange(Utilities.ToIntArray(DataEncoding.GetBytes(text.Substring(i, n))));
                i += n - 1;

            }

        }



        ParsedCodes = codes.ToArray();

    }



    //Verifies if the first char of the string is a Digit

    protected bool IsDigit(string str)

    {

        if (str == null || str.Length == 0)

            return false;



        return IsDigit(str[0]);

    }



    //Verifies is char is a Digit

    protected bool IsDigit(char ch)

    {

        // The cast keeps only the low byte, so a char outside the byte range can match by its low
        // byte, for example U+0130 is taken as the digit '0'.
        return IsDigit((byte)ch);

    }



    //Verifies is byte is a Digit

    protected bool IsDigit(byte ch)

    {

        if (ch >= 48 && ch <= 57)

            return true;

        else

            return false;

    }



    //Verifies is int is a Kanji in the Shift JIS ranges

    protected bool IsShiftJisChar(int ch)

    {

        // The two Shift JIS double-byte ranges accepted for Kanji, 0x8140-0x9FFC and
        // 0xE040-0xEBBF.
        if ((ch >= 0x8140 && ch <= 0x9FFC) ||  //SJIS

            (ch >= 0xE040 && ch <= 0xEBBF))    //SJIS

        {

            return true;

        }

        return false;

    }



    //Verifies is a character is a decimal digit

    protected bool IsDecimalDigit(char ch)

    {

        return IsDecimalDigit((int)ch);

    }



    //Verifies is a character(Int value) is a decimal digit

    protected bool IsDecimalDigit(int ch)

    {

        return (ch >= 48 && ch <= 57);     //Digit 0-9

    }



    //Verifies is a character is in ALPHA NUMERIC (includes BLANK, $, %, *, +, -, ., /, :)

    protected bool IsCode39Char(char ch)

    {

        return IsCode39Char((int)ch);

    }



    //Verifies is a characetr(Int value) is in ALPHA NUMERIC (includes BLANK, $, %, *, +, -, ., /, : and FNC1)

    protected bool IsCode39Char(int ch)

    {

        // Fnc1Marker counts as alphanumeric so FNC1 can stay inside an alphanumeric run.
        return (ch >= 48 && ch <= 57     //Digit 0-9

            || (ch >= 'A' && ch <= 'Z')     //Letter A-Z

            || ch == ' ' || ch == '$' || ch == '%' || ch == '*' || ch == '+' || ch == '-' || ch == '.' || ch == '/' || ch == ':'

            || ch == Fnc1Marker);

    }



    //Alpha numeric character to value conversion

    protected int GetCode39Index(char ch)

    {

        return (GetCode39Index((int)ch));

    }



    //Alpha numeric character to value conversion

    protected int GetCode39Index(int ch)

    {

        // Alphanumeric values: digits 0-9, letters 10-35, then the symbols 36-44 in the order
        // space $ % * + - . / :, with -1 for anything else.
        if (ch >= 48 && ch <= 57)

            return ch - 48;

        if (ch >= 'A' && ch <= 'Z')

            return ch - 'A' + 10;

        if (ch == ' ') return 36;

        if (ch == '$') return 37;

        // FNC1 takes the value of '%', 38.
        if (ch == '%' || ch == Fnc1Marker) return 38;

        if (ch == '*') return 39;

        if (ch == '+') return 40;

        if (ch == '-') return 41;

        if (ch == '.') return 42;

        if (ch == '/') return 43;

        if (ch == ':') return 44;

        return -1;

    }



    //Verifies is a character(Int value) is a digit

    protected bool IsDigitCode(int ch)

    {

        return (ch >= 48 && ch <= 57);     //Digit 0-9

    }



    //Verifies is a character(Int value) is a letter or symbol of the alpha numeric set (BLANK, $, %, *, +, -, ., /, :)

    protected bool IsCode39Symbol(int ch)

    {

        return (ch == ' '

            || ch == '$'

            || ch == '%'

            || ch == '*'

            || ch == '+'

            || (ch >= '-' && ch <= '/')

            || ch == ':'

            || (ch >= 'A' && ch <= 'Z')); //Letter A-Z

    }



    //Verifies is a character(Int value) is a byte value outside the alpha numeric set

    protected bool IsNonAlphanumericByte(int ch)

    {

        // Byte values that are not in the alphanumeric set: everything from 0 to 255 except space,
        // $, %, *, +, -, ., /, digits 0-9, : and A-Z.
        return ((ch >= 0 && ch <= 31)

            || (ch >= 33 && ch <= 35)

            || (ch >= 38 && ch <= 41)

            || ch == 44

            || (ch >= 59 && ch <= 64)

            || (ch >= 91 && ch <= 255));

    }



    //Convert an int into a bit string

    protected string ToBinaryString(int val)

    {

        return ToBinaryString(val, 0);

    }



    //Convert an int into a bit string padded with zeros to count bits

    protected string ToBinaryString(int val, int count)

    {

        // PadLeft never cuts, so a value wider than count keeps all its bits, for example (5, 2)
        // gives "101".
        return Convert.ToString(val, 2).PadLeft(count, '0');

    }



    //Convert a bit string into int

    protected int ParseBinaryInt(string bits)

    {

        return Convert.ToInt32(bits, 2);

    }



    //Convert a bit string into byte

    protected byte ParseBinaryByte(string bits)

    {

        return Convert.ToByte(bits, 2);

    }



    //digitChar to - int conversion

    protected int GetBitValue(char digitChar)

    {

        if (digitChar == '1')

            return 1;

        else

            return 0;

    }



    //verifies if mode is one of the supported ones

    protected bool IsSupportedMode(int mode)

    {

        // The mode values are all single bits or 1 plus a single bit: 1, 3, 5, 17, 33, 65, 129.
        return (mode == 3 || mode == 17 || mode == 1 || mode == 129 || mode == 65 || mode == 5 || mode == 33);

    }



    //Gets the number of modules per side for the given version

    protected int GetLengthBitCount(int version)

    {

        // Module count per side: Micro version 1 gives 11 and grows by 2 per version; a normal
        // version 1 gives 21 and grows by 4, so version 40 gives 177.
        if (MicroMode)

            return 11 + 2 * (version - 1);

        return 21 + 4 * (version - 1);

    }


    /// <summary>
    /// Writes a 7x7 finder pattern with its top-left corner at column x0, row y0 of a row-major
    /// matrix of the given width: dark modules 3, light ones 2 (ported from part 018's
    /// PlaceFinderPattern).
    /// </summary>
    protected void FillFinderPattern(ref int[] matrix, int width, int x0, int y0)

    {

        for (int y = 0; y < 7; y++)

        {

            for (int x = 0; x < 7; x++)

            {

                // The outer ring and the 3x3 centre are dark; the ring between them is light.
                bool dark = x == 0 || x == 6 || y == 0 || y == 6 || (x >= 2 && x <= 4 && y >= 2 && y <= 4);

                matrix[(y + y0) * width + (x + x0)] = dark ? 3 : 2;

            }

        }

    }

}
