/*
 * Turns input text into a sequence of integer codes for QR symbols and gives the helpers used to
 * classify, convert and place those codes. AppendText fills BitStream from the text, and for ECI
 * escapes it also fills EciAssignments. It reads EscapesEnabled, IsMicro and TextEncoding as it
 * runs, so these must be set before it is called. The remaining members are stateless helpers:
 * character-class tests, alphanumeric value lookup, binary string conversions and a finder-pattern
 * writer that fills a flat, row-major module array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Neodynamic.Silverlight;

internal abstract class QrCodeEncoder : BarcodeBase
{
    protected int[] Matrix;
    protected int Size;
    protected int Version;
    protected int[] DataCodewords;
    /// <summary>
    /// Despite its name, this holds the integers built by AppendText: byte values 0–255,
    /// four-hex-digit kanji code points, and the marker values 1001 and 1002, which lie outside the
    /// byte range so they cannot be mistaken for data.
    /// </summary>
    protected int[] BitStream;
    protected int MaskPattern;
    protected bool IsMicro;
    protected QRCodeEncoding EncodingMode;
    protected bool EscapesEnabled;
    protected int CurrentSegment = -1;
    /// <summary>
    /// Maps the BitStream index of each 1002 marker to the six-digit number parsed from its escape.
    /// </summary>
    protected Dictionary<int, int> EciAssignments = new Dictionary<int, int>();
    protected int CurrentEci = -1;
    protected List<int> Segments = new List<int>();
    protected Encoding TextEncoding = Encoding.UTF8;
    protected double Spacing = 0.02;
    protected QRCodeErrorCorrectionLevel ErrorCorrection = QRCodeErrorCorrectionLevel.M;

    /// <summary>
    /// Gets the module spacing used by this encoder. Default value is 0.02
    /// </summary>
    public double ModuleSpacing()
    {
        return Spacing;
    }

    /// <summary>
    /// Sets the module spacing used by this encoder.
    /// </summary>
    public void ModuleSpacing(double value)
    {
        Spacing = value;
    }

    /// <summary>
    /// Gets the underlining QR Code encoding used by this encoder.
    /// </summary>
    public QRCodeEncoding GetEncodingMode()
    {
        return EncodingMode;
    }

    /// <summary>
    /// Sets the underlining QR Code encoding used by this encoder.
    /// </summary>
    public void SetEncodingMode(QRCodeEncoding value)
    {
        EncodingMode = value;
    }

    /// <summary>
    /// Gets the underlining ErrorCorrectionLevel used by this encoder. Default value is QRCodeErrorCorrectionLevel.M
    /// </summary>
    public QRCodeErrorCorrectionLevel GetErrorCorrection()
    {
        return ErrorCorrection;
    }

    /// <summary>
    /// Sets the underlining ErrorCorrectionLevel used by this encoder.
    /// </summary>
    public void SetErrorCorrection(QRCodeErrorCorrectionLevel value)
    {
        ErrorCorrection = value;
    }

    /// <summary>
    /// Gets if the tilde char escapes are processed.
    /// </summary>
    public bool GetEscapesEnabled()
    {
        return EscapesEnabled;
    }

    /// <summary>
    /// Sets if the tilde char escapes are processed.
    /// </summary>
    public void SetEscapesEnabled(bool value)
    {
        EscapesEnabled = value;
    }

    public override bool HasSupplement() { return true; }

    /// <summary>
    /// Encodes the specified string into a byte sequence.
    /// </summary>
    /// <param name="text">string text to encode.</param>
    protected void AppendText(string text)
    {
        // Null or empty input returns early and leaves BitStream as it was, rather than setting it
        // to an empty array.
        if (string.IsNullOrEmpty(text))
            return;

        List<int> byteList = new List<int>();
        int strLen = text.Length;
        for (int i = 0; i < strLen; i++)
        {
            if (EscapesEnabled && text[i] == '~')
            {
                // A tilde in the last position has no following character, so it falls through to
                // the else branch and is encoded as an ordinary character.
                if (i + 1 < strLen)
                {
                    if (text[i + 1] == ('1'))
                    {
                        // In micro mode the two-character escape is still consumed, but nothing is
                        // added for it.
                        if (!IsMicro)
                            byteList.Add(1001);
                        i++;
                    }
                    else if (text[i + 1] == ('d')) // Decimal Bytes
                    {
                        // Exactly three digits must follow "~d", for example "~d065" adds 65. A
                        // value above 255, such as "~d300", makes byte.Parse overflow, and the
                        // catch turns that into an ArgumentException.
                        if (i + 4 < strLen && IsDigitChar(text[i + 2]) && IsDigitChar(text[i + 3]) && IsDigitChar(text[i + 4]))
                        {
                            try
                            {
                                byteList.Add(byte.Parse(text.Substring(i + 2, 3)));
                                i += 4;
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.GetString(1554885233));
                            }
                        }
                        else
                            throw new ArgumentException(StringTable.GetString(1554885233));
                    }
                    else if (text[i + 1] == ('h')) // Hex Bytes
                    {
                        // Two hex characters follow "~h", for example "~h41" adds 65. Characters
                        // that are not hex make Convert.ToInt32 throw, and that is reported the
                        // same way.
                        if (i + 3 < strLen)
                        {
                            try
                            {
                                int byteVal = Convert.ToInt32(text.Substring(i + 2, 2), 16);
                                if (byteVal > 0xFF)
                                    throw new ArgumentException(StringTable.GetString(1554885233));
                                else
                                {
                                    byteList.Add(byteVal);
                                    i += 3;
                                }
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.GetString(1554885233));
                            }
                        }
                        else
                            throw new ArgumentException(StringTable.GetString(1554885233));
                    }
                    else if (text[i + 1] == 'k'  || text[i + 1] == 'K') // Hex Kanji Code Points
                    {
                        // Four hex characters follow "~k" or "~K". The value must fall in one of
                        // the IsKanji ranges: "~k8140" adds 0x8140, while "~k0041" throws. The
                        // inner throw is caught too and rethrown with the same message.
                        if (i + 5 < strLen)
                        {
                            try
                            {
                                int kanji = Convert.ToInt32(text.Substring(i + 2, 4), 16);
                                if (IsKanji(kanji))
                                {
                                    byteList.Add(kanji);
                                    i += 5;
                                }
                                else
                                    throw new ArgumentException(StringTable.GetString(1554900965));
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.GetString(1554900965));
                            }
                        }
                        else
                            throw new ArgumentException(StringTable.GetString(1554900965));
                    }
                    else if (text[i + 1] == '~') // Tilde Char
                    {
                        byteList.Add('~');
                        i++;
                    }
                    else if (text[i + 1] == ('7')) // Shift to ECI mode
                    {
                        // Six digits follow "~7", for example "~7000026" gives an assignment value
                        // of 26. The 1002 marker's position is recorded so the value can be
                        // matched back to its place in BitStream.
                        if (i + 7 < strLen &&
                            IsDigitChar(text[i + 2]) &&
                            IsDigitChar(text[i + 3]) &&
                            IsDigitChar(text[i + 4]) &&
                            IsDigitChar(text[i + 5]) &&
                            IsDigitChar(text[i + 6]) &&
                            IsDigitChar(text[i + 7]))
                        {
                            try
                            {
                                if (!IsMicro)
                                {
                                    int assignmentValue = int.Parse(text.Substring(i + 2, 6));
                                    byteList.Add(1002);
                                    EciAssignments.Add(byteList.Count - 1, assignmentValue);
                                }
                                i += 7;
                            }
                            catch
                            {
                                throw new ArgumentException(StringTable.GetString(1554885223));
                            }
                        }
                        else
                            throw new ArgumentException(StringTable.GetString(1554885223));
                    }
                    else
                    {
                        // An unknown escape such as "~x" encodes only the tilde. The loop then
                        // handles 'x' on the next pass as a normal character.
                        byteList.AddRange(Utilities.ToIntArray(TextEncoding.GetBytes(text.Substring(i, 1))));
                    }
                }
                else
                    byteList.AddRange(Utilities.ToIntArray(TextEncoding.GetBytes(text.Substring(i, 1))));
            }
            else
            {
                // A valid surrogate pair is encoded as one unit, so UTF-8 produces a single
                // four-byte sequence. Encoding each half alone would give replacement bytes
                // instead.
                int n = (char.IsHighSurrogate(text[i]) && i + 1 < strLen && char.IsLowSurrogate(text[i + 1])) ? 2 : 1;
                byteList.AddRange(Utilities.ToIntArray(TextEncoding.GetBytes(text.Substring(i, n))));
                i += n - 1;
            }
        }

        BitStream = byteList.ToArray();
    }

    protected bool StartsWithDigit(string txt)
    {
        if (txt == null || txt.Length == 0)
            return false;
        else
            return IsDigitChar(txt[0]);
    }

    /// <summary>
    /// The cast keeps only the low 8 bits of the char, so the test looks only at those bits.
    /// </summary>
    protected bool IsDigitChar(char txt)
    {
        return IsDigitByte((byte)txt);
    }

    protected bool IsDigitByte(byte data)
    {
        return (data >= 0x30 && data <= 0x39);
    }

    /// <summary>
    /// These ranges match two-byte code points, such as the values produced by the "~k" escape in
    /// AppendText.
    /// </summary>
    protected bool IsKanji(int code)
    {
        //CODE POINT is a number in the range range 0x8140 to 0x9FFC or from 0xE040 to 0xEBBF            
        return ((code >= 0x8140 && code <= 0x9FFC) || (code >= 0xE040 && code <= 0xEBBF));
    }

    protected bool IsDigit(char txt)
    {
        return IsDigit((int)txt);
    }

    protected bool IsDigit(int data)
    {
        return (data >= 0x30 && data <= 0x39);
    }

    protected bool IsAlphanumeric(char data)
    {
        return IsAlphanumeric((int)data);
    }
    /// <summary>
    /// Also accepts the 1001 marker, so it can stay inside an alphanumeric run.
    /// </summary>
    protected bool IsAlphanumeric(int data)
    {
        return ((data >= 0x30 && data <= 0x39) || (data >= 0x41 && data <= 0x5A) || data == 0x20 || data == 0x24 || data == 0x25 || data == 0x2A || data == 0x2B || data == 0x2D || data == 0x2E || data == 0x2F || data == 0x3A || data == 1001);
    }

    protected int GetAlphanumericValue(char data)
    {
        return GetAlphanumericValue((int)data);
    }

    /// <summary>
    /// Maps to the 0–44 alphanumeric index: '0'..'9' give 0–9, and 'A' (0x41 - 0x37) gives 10 up to
    /// 'Z' giving 35. The nine symbols give 36–44, and the 1001 marker shares 38 with '%'. Any
    /// other value returns -1.
    /// </summary>
    protected int GetAlphanumericValue(int data)
    {
        if (data >= 0x30 && data <= 0x39)
        {
            //0-9
            return data - 0x30;
        }
        else if (data >= 0x41 && data <= 0x5A)
        {
            //A-Z
            return data - 0x37;
        }
        else if (data == 0x20)
        {
            return 36;
        }
        else if (data == 0x24)
        {
            return 37;
        }
        else if (data == 0x25 || data == 1001)
        {
            return 38;
        }
        else if (data == 0x2A)
        {
            return 39;
        }
        else if (data == 0x2B)
        {
            return 40;
        }
        else if (data == 0x2D)
        {
            return 41;
        }
        else if (data == 0x2E)
        {
            return 42;
        }
        else if (data == 0x2F)
        {
            return 43;
        }
        else if (data == 0x3A)
        {
            return 44;
        }
        else
            return -1;

    }

    protected bool IsDigitCode(int code)
    {
        //0x30 to 0x39
        return (code >= 0x30 && code <= 0x39);
    }

    /// <summary>
    /// Unlike IsAlphanumeric, this excludes digits. Together with IsDigitCode and IsPlainByte it
    /// sorts every value from 0x00 to 0xFF into exactly one of three disjoint groups.
    /// </summary>
    protected bool IsAlphanumericChar(int code)
    {
        return (code == 0x20 || code == 0x24 || code == 0x25 || code == 0x2A || code == 0x2B || code == 0x2D || code == 0x2E || code == 0x2F || code == 0x3A || code >= 0x41 && code <= 0x5A);
    }

    protected bool IsPlainByte(int code)
    {
        //0x0 to 0x1F, 0x21 to 0x23, 0x26 to 0x29, 0x2C, 0x3B to 0x40, 0x5B to 0x7F and upper ISO 8859-1 0x80 to 0xFF (non ASCII chars)
        return (code >= 0x00 && code <= 0x1F || code >= 0x21 && code <= 0x23 || code >= 0x26 && code <= 0x29 || code == 0x2C || code >= 0x3B && code <= 0x40 || code >= 0x5B && code <= 0xFF);
    }

    protected string ToBinaryString(int num)
    {
        return ToPaddedBinary(num, 0);
    }

    /// <summary>
    /// For example, (5, 8) gives "00000101". PadLeft never truncates, so a number wider than
    /// padLeftCount keeps all its bits, and a negative number gives its full 32-bit
    /// two's-complement string.
    /// </summary>
    protected string ToPaddedBinary(int num, int padLeftCount)
    {
        string binStr = Convert.ToString(num, 2);
        return binStr.PadLeft(padLeftCount, '0');

    }

    protected int ParseBinaryInt(string binaryVal)
    {
        return Convert.ToInt32(binaryVal, 2);
    }

    /// <summary>
    /// Convert.ToByte throws OverflowException if the parsed value exceeds 255.
    /// </summary>
    protected byte ParseBinaryByte(string binaryVal)
    {
        return Convert.ToByte(binaryVal, 2);
    }

    protected int BitValue(char val)
    {
        // Any character other than '1', including an invalid one, counts as 0.
        return (val == '1' ? 1 : 0);
    }

    protected bool IsModeSupported(int encoding)
    {
        return encoding == 3 || encoding == 17 || encoding == 1 || encoding == 129 || encoding == 65 || encoding == 5 || encoding == 33;
    }

    protected int GetCharacterCountBits(int version)
    {
        // This is a linear function of version: micro version 1 gives 11 and version 4 gives 17,
        // while the other branch gives 21 for version 1 and 177 for version 40.
        if (IsMicro)
            return 11 + 2 * (version - 1);
        else
            return 21 + 4 * (version - 1);
    }

    /// <summary>
    /// Writes a 7x7 block with its top-left corner at column x and row y of a square array
    /// numModules wide. The caller must make sure the block fits, or the index goes out of range.
    /// </summary>
    protected void DrawFinderPattern(ref int[] data, int numModules, int x, int y)
    {
        int[] finderPattern = { 1, 1, 1, 1, 1, 1, 1, 
                                1, 0, 0, 0, 0, 0, 1, 
                                1, 0, 1, 1, 1, 0, 1, 
                                1, 0, 1, 1, 1, 0, 1, 
                                1, 0, 1, 1, 1, 0, 1, 
                                1, 0, 0, 0, 0, 0, 1, 
                                1, 1, 1, 1, 1, 1, 1};

        for (int row = 0; row < 7; row++)
        {
            for (int col = 0; col < 7; col++)
            {
                // The lookup swaps row and col, but the pattern is symmetric about its diagonal,
                // so the result is the same. Dark cells are written as 3 and light cells as 2, so
                // every module this method touches ends up nonzero.
                if (finderPattern[row + 7 * col] == 1)
                    data[(col + y) * numModules + (row + x)] = 3;
                else
                    data[(col + y) * numModules + (row + x)] = 2;
            }
        }

    }

}
