using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using System.Text;
using Neodynamic.WinRT;

/// <summary>
/// The base class for all QRcode implementations
/// </summary>
internal abstract class QrCodeEncoderBase : BarcodeBase
{
    protected int MaskIndex;
    protected Dictionary<int, int> KanjiSegments;
    protected int EciMode;
    protected List<int> BitSegments;

    //user params
    protected int[] FormatBits;
    protected int VersionIndex;
    protected int DataBitCount;
    protected int[] ErrorCodewords;
    protected int[] DataCodewords;
    protected int SymbolSize;
    protected bool IsMicro;
    protected double ModuleMargin = 0.02;
    protected QRCodeEncoding EncodingMode;
    protected QRCodeErrorCorrectionLevel ErrorCorrection = QRCodeErrorCorrectionLevel.M;
    protected bool EscapesEnabled;
    protected Encoding TextEncoding;

    protected QrCodeEncoderBase()
    {
        MaskIndex = -1;
        KanjiSegments = new Dictionary<int, int>();
        EciMode = -1;
        BitSegments = new List<int>();
        TextEncoding = Encoding.UTF8;
    }

    /// <summary>
    /// Gets the quiet zone margin (size) for both left and right margins. The margin is specified as portion of the module width.
    /// </summary>
    public double Caption() { return this.ModuleMargin; }

    /// <summary>
    /// Sets the quiet zone margin (size) for both left and right margins. The margin is specified as portion of the module width.
    /// </summary>
    public void Height(double value) { this.ModuleMargin = value; }

    /// <summary>
    /// Gets the input data encoding mode to use.
    /// </summary>
    public QRCodeEncoding GetEncodingMode() { return this.EncodingMode; }

    /// <summary>
    /// Sets the input data encoding mode to use.
    /// </summary>
    public void SetEncodingMode(QRCodeEncoding value) { this.EncodingMode = value; }

    /// <summary>
    /// Gets the error correction level scheme to use.
    /// </summary>
    public QRCodeErrorCorrectionLevel GetErrorCorrection() { return this.ErrorCorrection; }

    /// <summary>
    /// Sets the error correction level scheme to use.
    /// </summary>
    public void SetErrorCorrection(QRCodeErrorCorrectionLevel value) { this.ErrorCorrection = value; }

    /// <summary>
    /// Gets a value indicating whether user special sequences are enabled in the encoded data.
    /// </summary>
    public bool GetEscapesEnabled() { return this.EscapesEnabled; }

    /// <summary>
    /// Sets a value indicating whether user special sequences are enabled in the encoded data.
    /// Use this when special sequences are required within the encoded data.
    /// </summary>
    public void ShowText(bool value) { this.EscapesEnabled = value; }

    [System.Runtime.CompilerServices.SpecialName]
    public override Boolean HasChecksum()
    {
        return true;
    }

    /// <summary>
    /// Parses the input into DataCodewords; null or empty input returns early and leaves
    /// DataCodewords unchanged. Each plain char is encoded on its own with TextEncoding, so a
    /// multi-byte char adds several values. Escape values above 255 (1001 for FNC1, 1002 for FLG,
    /// Kanji codes) sit in the same list as ordinary bytes.
    /// </summary>
    protected void Caption(string aTextToEncode)
    {
        if (string.IsNullOrEmpty(aTextToEncode))
        {
            return;
        }

        var aTextToEncodeCopy = new List<int>();

        for (int x = aTextToEncode.Length, i = 0; i < x; i++)
        {
            // Escapes are honoured only when EscapesEnabled is set; otherwise every tilde is
            // encoded as a plain character.
            if (this.EscapesEnabled && aTextToEncode[i] == '~') // start tilde special sequence
            {
                // A trailing tilde with nothing after it is kept as a literal tilde further down.
                if (i + 1 < x)
                {
                    //check for FNC1 sequence (escape char '~1')
                    if (aTextToEncode[i + 1] == '1')
                    {
                        // In micro symbols the FNC1 marker is dropped, but the escape is still
                        // consumed so the '1' is not encoded as data.
                        if (!IsMicro)
                        {
                            aTextToEncodeCopy.Add(1001);

                        }
                        // Skips the '1'; the loop's own increment then skips the tilde.
                        i++;
                    }
                    //check for Decimal sequence (escape char '~d')
                    else if (aTextToEncode[i + 1] == 'd')
                    {
                        //does the following 3 chars (decimal byte) exist?
                        if (i + 4 < x && AppendControl(aTextToEncode[i + 2]) && AppendControl(aTextToEncode[i + 3]) && AppendControl(aTextToEncode[i + 4]))
                        {//then encode it!
                            // byte.Parse rejects values above 255, so "~d256" throws while "~d255"
                            // yields 255.
                            try
                            {
                                aTextToEncodeCopy.Add(byte.Parse(aTextToEncode.Substring(i + 2, 3)));
                                // Skips 'd' plus three digits; the loop increment covers the
                                // tilde.
                                i += 4;
                            }
                            catch
                            {
                                throw new System.ArgumentException(ResourceStrings.GetString(1721520044));
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(ResourceStrings.GetString(1721520044)); //decimal byte specified but invalid value
                        }
                    }
                    //check for Hex sequence (escape char '~h')
                    else if (aTextToEncode[i + 1] == 'h')
                    {
                        //does the following 2 chars (hex byte) exist?
                        if (i + 3 < x)
                        {//then encode it!
                            // Convert.ToInt32 with base 16 throws on non-hex text such as "~hzz";
                            // the catch turns that into the shared invalid-byte error.
                            try
                            {
                                int int16bit = System.Convert.ToInt32(aTextToEncode.Substring(i + 2, 2), 16);
                                // Two hex digits cannot exceed 0xFF, so this check never fires in
                                // practice; the catch below would also rethrow it under the same
                                // message.
                                if (int16bit > 255)
                                {
                                    throw new System.ArgumentException(ResourceStrings.GetString(1721520044));
                                }
                                aTextToEncodeCopy.Add(int16bit);
                                // Skips 'h' plus two hex digits.
                                i += 3;
                            }
                            catch
                            {
                                throw new System.ArgumentException(ResourceStrings.GetString(1721520044));
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(ResourceStrings.GetString(1721520044)); //hex byte specified but invalid value
                        }
                    }
                    //check for Kanji sequence (escape char '~k')
                    // Kanji values are in the range from 33088 to 40956 
                    // and from 57408 to 60351 
                    else if (aTextToEncode[i + 1] == 'k' || aTextToEncode[i + 1] == 'K')
                    {
                        //does the following 4 chars (Kanji value) exist?
                        if (i + 5 < x)
                        {//then encode it!
                            try
                            {
                                // Four hex digits, e.g. "~k8140" gives 0x8140 = 33088, the lowest
                                // accepted Kanji value.
                                int codeByte = System.Convert.ToInt32(aTextToEncode.Substring(i + 2, 4), 16);
                                // A value outside both Kanji ranges throws; the throw is caught
                                // below and rethrown under the same message.
                                if (IsKanjiCode(codeByte))
                                {
                                    aTextToEncodeCopy.Add(codeByte);
                                    i += 5;
                                }
                                else
                                {
                                    throw new System.ArgumentException(ResourceStrings.GetString(1721500210));
                                }


                            }
                            catch
                            {
                                throw new System.ArgumentException(ResourceStrings.GetString(1721500210));
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(ResourceStrings.GetString(1721500210));
                        }
                    }
                    //check for tilde ('~~') sequence (escape char '~~')
                    else if (aTextToEncode[i + 1] == '~')
                    {
                        // "~~" adds one literal tilde as its byte value.
                        aTextToEncodeCopy.Add((byte)aTextToEncode[i + 1]);
                        i++;
                    }
                    //check for FLG sequence (escape char '~7')
                    else if (aTextToEncode[i + 1] == '7')
                    {
                        //does the following 6 chars (decimal digits) exist?
                        if (i + 7 < x && AppendControl(aTextToEncode[i + 2]) && AppendControl(aTextToEncode[i + 3])
                            && AppendControl(aTextToEncode[i + 4]) && AppendControl(aTextToEncode[i + 5])
                            && AppendControl(aTextToEncode[i + 6]) && AppendControl(aTextToEncode[i + 7]))
                        {//then encode it!
                            try
                            {
                                // Micro symbols skip the FLG marker but still consume the escape's
                                // seven characters.
                                if (!IsMicro)
                                {
                                    // Six digits, so flgValue ranges from 0 to 999999.
                                    int flgValue = int.Parse(aTextToEncode.Substring(i + 2, 6));

                                    //add the FLG() special sequence and remember its value by position
                                    aTextToEncodeCopy.Add(1002);
                                    // Keyed by the index of the 1002 marker just added, so later
                                    // stages can look the FLG value up by position. The keys are
                                    // always distinct because each marker gets a new index.
                                    this.KanjiSegments.Add(aTextToEncodeCopy.Count - 1, flgValue);
                                }
                                // Skips '7' plus six digits.
                                i += 7;
                            }
                            catch
                            {
                                throw new System.ArgumentException(ResourceStrings.GetString(1721520058));
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(ResourceStrings.GetString(1721520058)); //6-digit expected but invalid value
                        }
                    }
                    else
                    //just take the tilde byte as it is
                    {
                        // Any other char after a tilde leaves the tilde as a literal; the next
                        // char is then handled on the following pass.
                        aTextToEncodeCopy.AddRange(UnitConverter.CopyToIntArray(this.TextEncoding.GetBytes(aTextToEncode.Substring(i, 1))));
                    }
                }
                else //take the last tilde char
                {
                    aTextToEncodeCopy.AddRange(UnitConverter.CopyToIntArray(this.TextEncoding.GetBytes(aTextToEncode.Substring(i, 1))));
                }
            }
            else
            {
                int n = (char.IsHighSurrogate(aTextToEncode[i]) && i + 1 < x && char.IsLowSurrogate(aTextToEncode[i + 1])) ? 2 : 1;
                aTextToEncodeCopy.AddRange(UnitConverter.CopyToIntArray(this.TextEncoding.GetBytes(aTextToEncode.Substring(i, n))));
                i += n - 1;
            }
        }

        // Replaces any earlier DataCodewords only when input is non-empty.
        this.DataCodewords = aTextToEncodeCopy.ToArray();
    }

    protected bool StartsWithDigit(string s)
    {
        if (s == null || s.Length == 0) return false;
        return this.AppendControl(s[0]);
    }

    /// <summary>
    /// The cast to byte keeps only the low 8 bits, so a non-ASCII char whose low byte falls in
    /// 48..57 also passes.
    /// </summary>
    protected bool AppendControl(char ch)
    {
        return this.IsDigitByte((byte)ch);
    }

    protected bool IsDigitByte(byte abyte)
    {
        return (abyte >= 48 && abyte <= 57);
    }

    protected bool IsKanjiCode(int codeByte)
    {
        // 0x8140..0x9FFC = 33088..40956 and 0xE040..0xEBBF = 57408..60351, matching the ranges in
        // the comments above.
        return (codeByte >= 0x8140 && codeByte <= 0x9FFC)
            || (codeByte >= 0xE040 && codeByte <= 0xEBBF);
    }

    protected bool IsDigitCharacter(char ch)
    {
        return this.IsDigitValue((int)ch);
    }

    protected bool IsDigitValue(int codeByte)
    {
        return (codeByte >= 48 && codeByte <= 57);
    }

    protected bool IsAlphanumericChar(char ch)
    {
        return this.IsAlphanumericCode((int)ch);
    }

    /// <summary>
    /// Also accepts 1001, the FNC1 marker, which GetAlphanumericValue maps to the same index as
    /// '%'.
    /// </summary>
    protected bool IsAlphanumericCode(int codeByte)
    {
        return (
               (codeByte >= 48 && codeByte <= 57)
            || (codeByte >= 65 && codeByte <= 90)
            || codeByte == 32  || codeByte == 36  || codeByte == 37
            || codeByte == 42  || codeByte == 43  || codeByte == 45
            || codeByte == 46  || codeByte == 47  || codeByte == 58
            || codeByte == 1001)
            ;
    }

    protected int GetAlphanumericIndex(char ch)
    {
        return this.GetAlphanumericValue((int)ch);
    }

    /// <summary>
    /// Returns the 0..44 index: digits 0..9, 'A'..'Z' 10..35, then the nine symbols 36..44. Returns
    /// -1 for any other value, including lowercase letters.
    /// </summary>
    protected int GetAlphanumericValue(int codeByte)
    {
        if (codeByte >= 48 && codeByte <= 57)
        {
            return codeByte - 48;
        }
        else if (codeByte >= 65 && codeByte <= 90)
        {
            // 'A' (65) maps to 10 and 'Z' (90) to 35.
            return codeByte - 65 + 10;
        }
        else if (codeByte == 32)
        {
            return 36;    //space
        }
        else if (codeByte == 36)
        {
            return 37;    //$
        }
        else if (codeByte == 37 || codeByte == 1001)
        {
            return 38;    //%
        }
        else if (codeByte == 42)
        {
            return 39;    //*
        }
        else if (codeByte == 43)
        {
            return 40;    //+
        }
        else if (codeByte == 45)
        {
            return 41;    //-
        }
        else if (codeByte == 46)
        {
            return 42;    //.
        }
        else if (codeByte == 47)
        {
            return 43;    // /
        }
        else if (codeByte == 58)
        {
            return 44;    //:
        }
        else
        {
            return -1;
        }
    }

    protected bool IsDigitCode(int codeByte)
    {
        return (codeByte >= 48 && codeByte <= 57);
    }

    /// <summary>
    /// Same set as IsAlphanumericCode minus the digits and the 1001 marker; 45..47 covers '-', '.'
    /// and '/'.
    /// </summary>
    protected bool IsUpperOrSymbol(int codeByte)
    {
        return (codeByte == 32   || codeByte == 36   || codeByte == 37
            || codeByte == 42   || codeByte == 43
            || (codeByte >= 45 && codeByte <= 47)
            || codeByte == 58
            || (codeByte >= 65 && codeByte <= 90));
    }

    /// <summary>
    /// Values from 0 to 255 that are neither digits nor alphanumeric symbols; values above 255,
    /// such as escape markers, return false.
    /// </summary>
    protected bool IsUnsafeByte(int codeByte)
    {
        return ((codeByte >= 0 && codeByte <= 31)
            || (codeByte >= 33 && codeByte <= 35)
            || (codeByte >= 38 && codeByte <= 41)
            || (codeByte == 44)
            || (codeByte >= 59 && codeByte <= 64)
            || (codeByte >= 91 && codeByte <= 255));
    }

    protected string ToBinaryString(int intValue)
    {
        return this.ToPaddedBinary(intValue, 0);
    }

    /// <summary>
    /// len is a minimum width only; a longer result is never truncated. For example, 5 with len 8
    /// gives "00000101".
    /// </summary>
    protected string ToPaddedBinary(int intValue, int len)
    {
        // For a negative value this produces the 32-bit two's-complement form.
        string binString = System.Convert.ToString(intValue, 2); //2 is base
        return binString.PadLeft(len, '0');
    }

    /// <summary>
    /// Throws for strings that are not valid binary; ParseBinaryByte also throws when the value
    /// exceeds 255.
    /// </summary>
    protected int ParseBinaryInt(string b)
    {
        return System.Convert.ToInt32(b, 2);
    }

    protected byte ParseBinaryByte(string b)
    {
        return System.Convert.ToByte(b, 2);
    }

    /// <summary>
    /// Any char other than '1' counts as 0.
    /// </summary>
    protected int BinaryCharToBit(char char1)
    {
        return (char1 == '1' ? 1 : 0);
    }

    protected bool IsReservedFormat(int aVersion)
    {
        return (aVersion == 3 || aVersion == 17 || aVersion == 1 || aVersion == 129 || aVersion == 65 || aVersion == 5 || aVersion == 33);

    }

    /// <summary>
    /// Micro symbols grow by 2 modules per version starting at 11, so version 4 is 17. Regular
    /// symbols grow by 4 starting at 21, so version 40 is 177.
    /// </summary>
    protected int GetSymbolSize(int aVersion)
    {
        if (this.IsMicro)
        {
            return 11 + 2 * (aVersion - 1);
        }
        else
        {
            return 21 + 4 * (aVersion - 1);
        }
    }

    /// <summary>
    /// Writes a 7x7 finder pattern with its top-left corner at (xStart, yStart). Dark modules are
    /// written as 3 and light modules as 2. PixelPerModule is used as the row stride of Sign. The
    /// caller must make sure the whole 7x7 block fits, or the index goes out of range.
    /// </summary>
    protected void DrawFinderPattern(ref int[] Sign, int PixelPerModule, int xStart, int yStart)
    {
        // Row-major 7x7 layout: a dark outer ring, a light ring, and a dark 3x3 centre.
        int[] PositionDetectionPattern = { 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 0, 1, 1, 1, 0, 1, 1,
                    0, 1, 1, 1, 0, 1, 1, 0, 1, 1, 1, 0, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1 };

        for (int j = 0; j < 7; j++)
        {
            for (int i = 0; i < 7; i++)
            {
                if (PositionDetectionPattern[i + j * 7] == 1)
                    Sign[(j + yStart) * PixelPerModule + (i + xStart)] = 3;
                else
                    Sign[(j + yStart) * PixelPerModule + (i + xStart)] = 2;
            }
        }
    }

}
