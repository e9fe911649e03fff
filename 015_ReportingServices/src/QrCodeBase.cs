/*
 * Shared groundwork for QR-style 2D encoders: it holds encoding settings, turns input text into an
 * integer stream, and supplies character-class tests, binary-string helpers and matrix-drawing
 * routines. ParseEscapes reads EscapeSequences, Gs1Mode and Latin1Encoding, so the setters must
 * run before it. It fills EncodedSegments and EciAssignments for subclasses to read. Ordinary
 * characters become byte values, while some escapes yield negative markers that the alphanumeric
 * helpers also accept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.ReportingServices;

internal abstract class QrCodeBase : BarcodeEncoder
{
    #region Protected Members

    protected int[] Codewords;
    protected int ColumnCount;
    protected int RowCount;
    protected int[] DataBits;
    /// <summary>
    /// Output of ParseEscapes: byte values, whole Kanji values and the negative markers -1001 and
    /// -1002.
    /// </summary>
    protected int[] EncodedSegments;
    protected int MaskPattern;
    protected bool Gs1Mode;

    protected System.Text.Encoding ShiftJisEncoding;
    protected System.Text.Encoding Latin1Encoding;

    protected int SelectedMask = -1;

    /// <summary>
    /// Filled only by ParseEscapes, keyed by output position. For example, "A~7000026" stores key 1
    /// with value 26.
    /// </summary>
    protected System.Collections.Generic.Dictionary<int, int> EciAssignments = new System.Collections.Generic.Dictionary<int, int>();
    protected int EciValue = -1;

    protected System.Collections.Generic.List<int> SpecialCodes = new System.Collections.Generic.List<int>();

    protected string EncodingName = "ISO-8859-1";
    protected double MarginRatio = 0.02;

    protected QRCodeErrorCorrectionLevel ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
    protected QRCodeEncoding EncodingMode;

    protected bool EscapeSequences;

    #endregion

    #region Base Methods for 2D Barcodes

    /// <summary>
    /// GetEncoding throws when a name is unavailable, so construction itself can fail.
    /// </summary>
    public QrCodeBase()
    {
        // Initialise character encoding for Kanji.
        ShiftJisEncoding = System.Text.Encoding.GetEncoding("Shift_JIS");
        Latin1Encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
    }

    public string GetEncodingName()
    {
        return this.EncodingName;
    }
    /// <summary>
    /// Tries the argument first as an encoding name, then as a numeric code page such as "28591",
    /// and otherwise falls back to ISO-8859-1. EncodingName keeps the raw argument even when the
    /// fallback is taken.
    /// </summary>
    public void SetEncodingName(string characterSetECI)
    {
        this.EncodingName = characterSetECI;

        try
        {
            this.Latin1Encoding = System.Text.Encoding.GetEncoding(characterSetECI);
        }
        catch
        {
            try
            {
                this.Latin1Encoding = System.Text.Encoding.GetEncoding(Int32.Parse(characterSetECI));
            }
            catch
            {
                this.Latin1Encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }

    public double GetMarginRatio()
    {
        return this.MarginRatio;
    }
    public void SetMarginRatio(double quietZone)
    {
        this.MarginRatio = quietZone;
    }

    public QRCodeEncoding GetEncodingMode()
    {
        return this.EncodingMode;
    }
    public void SetEncodingMode(QRCodeEncoding encoding)
    {
        this.EncodingMode = encoding;
    }

    public QRCodeErrorCorrectionLevel GetErrorCorrectionLevel()
    {
        return this.ErrorCorrectionLevel;
    }
    public void SetErrorCorrectionLevel(QRCodeErrorCorrectionLevel errorCorrectionLevel)
    {
        this.ErrorCorrectionLevel = errorCorrectionLevel;
    }

    public bool GetEscapeSequences()
    {
        return this.EscapeSequences;
    }
    public void SetEscapeSequences(bool enableECI)
    {
        this.EscapeSequences = enableECI;
    }

    /// <summary>
    /// Always accepts; malformed escapes surface later as BarcodeException from ParseEscapes.
    /// </summary>
    public override bool HasValidInput()
    {
        return true;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Walks Data one character at a time. An escape advances i past the characters it consumed, so
    /// the loop's own increment lands on the next unread one. Null or empty input returns at once
    /// and leaves EncodedSegments unchanged.
    /// </summary>
    protected void ParseEscapes(string Data)
    {
        if (String.IsNullOrEmpty(Data))
        {
            return;
        }

        List<int> listIntData = new List<int>();

        int mDataLength = Data.Length;

        for (int i = 0; i < mDataLength; i++)
        {
            // Escapes are recognised only while EscapeSequences is set; otherwise '~' is ordinary
            // data.
            if (this.EscapeSequences && Data[i] == '~')
            {
                if (i + 1 < mDataLength)
                {
                    // ~1 yields the -1001 marker, or nothing in Gs1Mode; both cases consume two
                    // characters.
                    if (Data[i + 1] == '1')
                    {
                        if (!this.Gs1Mode)
                            listIntData.Add(-1001);
                        i++;
                    }
                    else if (Data[i + 1] == 'd')
                    {
                        // ~d needs three decimal digits, so "~d065" adds 65. Convert.ToByte
                        // rejects values above 255, such as "~d300", and that is reported as error
                        // 14002 like a short or non-digit sequence.
                        if (i + 4 < mDataLength
                             && IsDigit(Data[i + 2]) && IsDigit(Data[i + 3]) && IsDigit(Data[i + 4]))
                        {
                            try
                            {
                                listIntData.Add(System.Convert.ToByte(Data.Substring(i + 2, 3)));

                                i = i + 4;
                            }
                            catch
                            {
                                throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14002, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14002]);
                        }
                    }
                    else if (Data[i + 1] == 'h')
                    {
                        // ~h reads two hex characters, so "~h41" adds 65. Every failure, including
                        // the exception raised inside the try, is rethrown as 14003.
                        if (i + 3 < mDataLength)
                        {
                            int hexValue = 0x00;
                            try
                            {
                                hexValue = System.Convert.ToInt32(Data.Substring(i + 2, 2), 16);
                                if (hexValue > 255)
                                {
                                    throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                                }
                                
                                listIntData.Add(hexValue);
                                //move character pointer
                                i = i + 3;
                            }
                            catch
                            {
                                throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14003, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14003]);
                        }
                    }
                    else if (Data[i + 1] == 'k' || Data[i + 1] == 'K')
                    {
                        // ~k or ~K reads four hex characters that must fall in IsKanji's ranges;
                        // "~k8140" adds 0x8140 as one element above 255.
                        if (i + 5 < mDataLength)
                        {
                            int hexValue = 0x0000;

                            try
                            {
                                hexValue = System.Convert.ToInt32(Data.Substring(i + 2, 4), 16); // this is a DBCS char (represented by 4 hex chars)

                                if (IsKanji(hexValue))
                                {
                                    listIntData.Add(hexValue);
                                    //move character pointer
                                    i = i + 5;
                                }
                                else
                                {
                                    throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]); 
                                }

                            }
                            catch
                            {
                                throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14006, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14006]);
                        }
                    }
                    else if (Data[i + 1] == '~') //~~ escape sequence for tilda sign
                    {
                        // Stores the tilde's code, 126, and skips the second tilde.
                        listIntData.Add(System.Convert.ToByte(Data[i + 1]));
                        i++;
                    }
                    else if (Data[i + 1] == '7')
                    {
                        // ~7 reads six digits as an ECI number. Outside Gs1Mode it stores the
                        // -1002 marker and records the number under that marker's index; in
                        // Gs1Mode the eight characters are consumed and dropped.
                        if (i + 7 < mDataLength && 
                            IsDigit(Data[i + 2]) && IsDigit(Data[i + 3]) && IsDigit(Data[i + 4]) &&
                                        IsDigit(Data[i + 5]) && IsDigit(Data[i + 6]) && IsDigit(Data[i + 7]))
                        {
                            try
                            {
                                if (!this.Gs1Mode)
                                {
                                    int val = Int32.Parse(Data.Substring(i + 2, 6));

                                    listIntData.Add(-1002);

                                    EciAssignments.Add((listIntData.Count - 1), val);
                                }

                                i = i + 7;
                            }
                            catch
                            {
                                throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                            }
                        }
                        else
                        {
                            throw new BarcodeException(14001, BarcodeException.Errors[14000] + " " + BarcodeException.Errors[14001]);
                        }
                    }
                    else
                    {
                        // An unknown escape letter keeps the tilde as data, and the following
                        // character is read normally on the next pass.
                        listIntData.AddRange(UnitConversion.ToIntArray(this.Latin1Encoding.GetBytes(Data.Substring(i, 1))));
                    }
                }
                else
                {
                    // A tilde at the very end of the input is encoded as data.
                    listIntData.AddRange(UnitConversion.ToIntArray(this.Latin1Encoding.GetBytes(Data.Substring(i, 1))));
                }
            }
            else
            {
                // Each character is encoded on its own, so a multibyte encoding can add several
                // elements for one character.
                listIntData.AddRange(UnitConversion.ToIntArray(this.Latin1Encoding.GetBytes(Data.Substring(i, 1))));
            }     
        }
        
        this.EncodedSegments = listIntData.ToArray();

    }

    /// <summary>
    /// Tests only the first character; null or empty gives false.
    /// </summary>
    protected bool IsDigit(string i)
    {
        if (i == null || i.Length == 0)
        {
            return false;
        }
        return IsDigit(i[0]);
    }
    /// <summary>
    /// The char is narrowed to its low byte before the range test.
    /// </summary>
    protected bool IsDigit(char inputChar)
    {
        return IsDigit((byte)inputChar);
    }

    protected bool IsDigit(byte inputChar)
    {
        return (inputChar >= 48 && inputChar <= 57);
    }

    /// <summary>
    /// Checks the whole 16-bit value against the two double-byte ranges; the low byte is not tested
    /// on its own.
    /// </summary>
    protected bool IsKanji(int inputChar)
    {
        return (inputChar >= 0x8140 && inputChar <= 0x9FFC) ||
                            (inputChar >= 0xE040 && inputChar <= 0xEBBF);
    }

    
    #region Alphanumeric Chars

    protected bool IsCode39Char(char inputChar)
    {
        return IsCode39Char((int)inputChar);
    }
    /// <summary>
    /// True for digits, upper-case letters, the nine symbols space $ % * + - . / : and the -1001
    /// marker; lower-case letters are rejected.
    /// </summary>
    protected bool IsCode39Char(int inputChar)
    {
        return (inputChar >= 48 && inputChar <= 57) ||
            (inputChar >= 65 && inputChar <= 90) ||
            (inputChar == 32) ||
            (inputChar == 36) ||
            (inputChar == 37) ||
            (inputChar == 42) ||
            (inputChar == 43) ||
            (inputChar == 45) ||
            (inputChar == 46) ||
            (inputChar == 47) ||
            (inputChar == 58) || (inputChar == -1001);
    }

    protected int GetBase36Value(char c)
    {
        return GetBase36Value((int)c);
    }
    /// <summary>
    /// Maps the same set to 0–44: digits to 0–9, letters to 10–35 ('A' is 65−55=10), and the
    /// symbols to 36–44 in the order tested. The -1001 marker shares 38 with '%', and anything else
    /// gives -1.
    /// </summary>
    protected int GetBase36Value(int c)
    {
        if (c >= '0' && c <= '9')
            return (System.Convert.ToInt32(c) - 48);
        if (c >= 'A' && c <= 'Z')
            return (System.Convert.ToInt32(c) - 55);
        if (c == ' ')
            return 36;
        if (c == '$')
            return 37;
        if (c == '%' || c == -1001)
            return 38;
        if (c == '*')
            return 39;
        if (c == '+')
            return 40;
        if (c == '-')
            return 41;
        if (c == '.')
            return 42;
        if (c == '/')
            return 43;
        if (c == ':')
            return 44;
        return -1;
    }

    #endregion

    #region Byte Chars
    /// <summary>
    /// Within 0–255 this is the exact complement of digits, upper-case letters and the nine
    /// alphanumeric symbols; negative markers and Kanji values give false.
    /// </summary>
    protected bool IsControlOrSymbol(int inputChar)
    {
        return (inputChar >= 0 && inputChar <= 31 ||
            inputChar >= 33 && inputChar <= 35 ||
            inputChar >= 38 && inputChar <= 41 ||
            inputChar == 44 ||
            inputChar >= 59 && inputChar <= 64 ||
            inputChar >= 91 && inputChar <= 255);
    }

    #endregion

    #region Numeric Chars  

    protected bool IsDecimalDigit(char inputChar)
    {
        return IsDecimalDigit((int)inputChar);
    }
    protected bool IsDecimalDigit(int inputChar)
    {
        return inputChar >= 48 && inputChar <= 57; //0-9
    }

    protected bool IsDigitCode(int inputChar)
    {
        return inputChar >= 48 && inputChar <= 57; //0-9
    }

    #endregion

    #region Symbol Chars

    /// <summary>
    /// Same set as IsCode39Char, without the digits or the -1001 marker.
    /// </summary>
    protected bool IsAlphaNumericSymbol(int inputChar)
    {
        return (inputChar == 32) ||
            (inputChar == 36) ||
            (inputChar == 37) ||
            (inputChar == 42) ||
            (inputChar == 43) ||
            (inputChar == 45) ||
            (inputChar == 46) ||
            (inputChar == 47) ||
            (inputChar == 58) ||
            (inputChar >= 65 && inputChar <= 90);
    }

    #endregion

    protected string ToBinary(int decimalNum)
    {
        return ToBinaryPadded(decimalNum, 0);
    }

    /// <summary>
    /// PadLeft only lengthens: (5, 8) gives "00000101", but (300, 8) keeps all nine digits. A
    /// negative input gives 32 two's-complement bits.
    /// </summary>
    protected string ToBinaryPadded(int decimalNum, int totalLen)
    {
        return System.Convert.ToString(decimalNum, 2).PadLeft(totalLen, '0');
    }

    protected int ParseBinary(string binaryStr)
    {
        return System.Convert.ToInt32(binaryStr, 2);
    }

    /// <summary>
    /// Throws when the value exceeds 255.
    /// </summary>
    protected byte ParseBinaryByte(string binaryStr)
    {
        return System.Convert.ToByte(binaryStr, 2);        
    }

    /// <summary>
    /// Any character other than '1' counts as 0.
    /// </summary>
    protected int BinaryCharToBit(char b)
    {
        if (b == '1')
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    protected bool IsFunctionCode(int mode)
    {
        return (mode == 3 || mode == 17 || mode == 1 || mode == 5 || mode == 33 || mode == 65 || mode == 129);
    }

    /// <summary>
    /// Side length grows linearly with version, with no range check. In Gs1Mode it is 11 + 2(v−1),
    /// so v=3 gives 15; otherwise it is 21 + 4(v−1), so v=2 gives 25.
    /// </summary>
    protected int GetMatrixSize(int version)
    {
        if (this.Gs1Mode)
        {
            int mLen = 11;
            int mMv = 2;
            return mLen + (mMv * (version - 1));
        }
        else
        {
            int mLen = 21;
            int mMv = 4;
            return mLen + (mMv * (version - 1));
        }
    }
        /// <summary>
    /// Writes a 7x7 finder pattern (dark ring, light ring, dark 3x3 core) with its upper-left
    /// module at (xOff, yOff) of a row-major matrix of the given width; 3 marks a dark function
    /// module and 2 a light one. Ported from part 007's QrCodeEncoderBase.DrawFinderPattern.
    /// </summary>
    protected void SetLocator(ref int[] matrix, int width, int xOff, int yOff)
    {
        // The caller must leave seven modules right of and below the offset. Indices are not
        // checked, so a pattern placed too near the right edge wraps into the next row.
        for (int dy = 0; dy < 7; dy++)
            for (int dx = 0; dx < 7; dx++)
            {
                bool dark = dx == 0 || dx == 6 || dy == 0 || dy == 6 || (dx >= 2 && dx <= 4 && dy >= 2 && dy <= 4);
                matrix[(dy + yOff) * width + (dx + xOff)] = dark ? 3 : 2;
            }
    }

    /// <summary>
    /// Writes a 5x5 alignment pattern (dark ring, light ring, dark centre) centred on (row, col),
    /// with the finder pattern's module values.
    /// </summary>
    protected void SetAlignmentPattern(ref int[] matrix, int width, int row, int col)
    {
        // The centre must be at least two modules from every edge.
        for (int dy = -2; dy <= 2; dy++)
            for (int dx = -2; dx <= 2; dx++)
            {
                // Chebyshev distance from the centre: 0 and 2 are dark, and 1 is the light ring.
                bool dark = Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1;
                matrix[(row + dy) * width + (col + dx)] = dark ? 3 : 2;
            }
    }

    /// <summary>
    /// The 18-bit version information of QR Code versions 7 to 40 as '0'/'1' characters, most
    /// significant bit first: the 6-bit version and its 12-bit BCH(18,6) remainder (generator
    /// 0x1F25).
    /// </summary>
    protected string GetVersionInformation(int version)
    {
        // GF(2) long division: the version is shifted past 12 zero bits, and each set bit from 17
        // down to 12 is cleared by XOR with the generator aligned beneath it. For version 7,
        // 0x7000 XOR (0x1F25 << 2) leaves 0xC94, so the result is 000111110010010100.
        int remainder = version << 12;
        for (int bit = 17; bit >= 12; bit--)
            if ((remainder & (1 << bit)) != 0)
                remainder ^= 0x1F25 << (bit - 12);
        return Convert.ToString((version << 12) | remainder, 2).PadLeft(18, '0');
    }
    #endregion
    
}
