/*
 * Serves as the abstract base for the barcode encoders, turning input text into the integer
 * codeword array EncodedData. EncodeEscapedText reads the text once. When escapes are enabled, it
 * turns tilde sequences into raw byte values, Kanji codes, a negative function-one marker or a
 * negative ECI marker whose value goes into SegmentLengths under the marker's position. Every
 * other character goes through TextEncoding, so SetEncodingName has to run before encoding for a
 * chosen code page to take effect. Small helpers classify values for numeric, alphanumeric and
 * Kanji handling, convert to and from binary strings and size character-count fields, and
 * PlaceFinderPattern stamps a 7x7 pattern into a row-major module grid.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal abstract class SegmentEncoder : BarcodeBase3
{
    #region Private Fields        
    protected int LastMarkerPosition = -1;
    /// <summary>
    /// Used by EncodeEscapedText as a map from a -1002 marker's index in the encoded data to the
    /// ECI number it stands for.
    /// </summary>
    protected Dictionary<int, int> SegmentLengths = new Dictionary<int, int>();
    protected int CurrentSegmentIndex = -1;

    protected List<int> Markers = new List<int>();
    #endregion //Private Fields        

    #region Each barcode impl must provide these protected fields        
    protected int[] Modules;
    protected int Version;
    protected int Mode;
    protected int[] Levels;
    protected int[] EncodedData;
    protected int Padding;

    protected bool OmitControlCodes;

    //Encodings used to create barcode's bitmaps
    protected Encoding DefaultEncoding;
    protected Encoding TextEncoding;
    /// <summary>
    /// Kept as the raw string passed to SetEncodingName, even when that string could not be
    /// resolved and a fallback encoding was used.
    /// </summary>
    protected string EncodingName = "ISO-8859-1";
    #endregion //Each barcode impl must provide these protected fields        

    #region General vars
    /// <summary>
    /// Gets the encoding used to create barcode's bitmaps        
    /// </summary>        
    public string GetEncodingName()
    {
        return EncodingName;
    }

    /// <summary>
    /// Sets the encoding to use when creating barcode's bitmaps
    /// </summary>
    /// <param name="value">e.g. 'ISO-8859-1' or 28591</param>        
    public void SetEncodingName(string value)
    {
        //set supported encoding
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        this.EncodingName = value;

        // Tried in order: as an encoding name, then as a numeric code page such as "28591", and
        // finally ISO-8859-1 when both lookups throw.
        try
        {
            var encoding = Encoding.GetEncoding(value);
            TextEncoding = encoding;
        }
        catch
        {
            try
            {
                TextEncoding = Encoding.GetEncoding(int.Parse(value));
            }
            catch
            {
                TextEncoding = Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }

    protected double Tolerance = 0.02;
    public double GetTolerance()
    {
        return Tolerance;
    }
    public void SetTolerance(double value)
    {
        Tolerance = value;
    }

    protected QrVersion Sink;
    public QrVersion GetSink()
    {
        return Sink;
    }
    public void SetSink(QrVersion value)
    {
        Sink = value;
    }

    protected EccLevel Level = EccLevel.M;
    public EccLevel GetLevel()
    {
        return Level;
    }
    public void SetLevel(EccLevel value)
    {
        Level = value;
    }

    /// <summary>
    /// Gates tilde processing in EncodeEscapedText; when false, every '~' is encoded as an ordinary
    /// character.
    /// </summary>
    protected bool EscapesEnabled;
    public bool IsEnabled()
    {
        return EscapesEnabled;
    }
    public void SetEnabled(bool value)
    {
        EscapesEnabled = value;
    }

    public override bool IsSupported()
    {
        return true;
    }
    #endregion

    #region Constructor
    public SegmentEncoder()
        : base()
    {
        //set supported encoding
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        DefaultEncoding = Encoding.GetEncoding("Windows-1252");
        TextEncoding = Encoding.GetEncoding(this.EncodingName);  //for creating barcode's bitmaps
    }
    #endregion //constructor

    #region  General methods

    protected void EncodeEscapedText(string data)
    {
        // Returns without touching EncodedData, so an earlier result stays in place for null or
        // empty input.
        if (String.IsNullOrEmpty(data))
            return;

        List<int> result = new List<int>();

        for (int length = data.Length, i = 0; i < length; i++)
        {
            // A '~' that is the last character, or that is followed by a character no branch below
            // handles, is encoded literally, and the next character is read on the next pass.
            if (EscapesEnabled && data[i] == '~')
            {
                if (i + 1 < length)
                {
                    //possible escape character
                    if (data[i + 1] == '1')
                    {
                        //will add Function 1
                        if (!OmitControlCodes)
                            result.Add(-1001);

                        // Skips the '1'; the loop's own increment then moves past it.
                        i++;
                    }
                    else if (data[i + 1] == 'd')
                    {
                        //possible decimal data, read next 3 chars
                        if (i + 4 < length && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4]))
                        {
                            try
                            {
                                // "~d065" adds 65 and skips five characters in total; byte.Parse
                                // throws above 255, so "~d300" ends in error 14002.
                                result.Add(byte.Parse(data.Substring(i + 2, 3)));
                                i += 4;
                            }
                            catch
                            {
                                throw new BarcodeException(14002, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14002]);
                            }
                        }
                        else
                        {
                            //invalid decimal data
                            throw new BarcodeException(14002, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14002]);
                        }
                    }
                    else if (data[i + 1] == 'h')
                    {
                        //possible hexadecimal data, read next 2 chars
                        if (i + 3 < length)
                        {
                            try
                            {
                                // Two hex digits are read and added as a raw value without going
                                // through TextEncoding, so "~h41" adds 65; unparseable digits fall
                                // into the catch and raise 14003.
                                var hexValue = Convert.ToInt32(data.Substring(i + 2, 2), 16);
                                if (hexValue <= 255)
                                    result.Add(hexValue);
                                else
                                    throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14003]);

                                i += 3;
                            }
                            catch
                            {
                                throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14003]);
                            }
                        }
                        else
                        {
                            //invalid hexadecimal data
                            throw new BarcodeException(14003, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14003]);
                        }
                    }
                    else if (data[i + 1] == 'k' || data[i + 1] == 'K')
                    {
                        //possible Kanji data, read next 4 chars
                        if (i + 5 < length)
                        {
                            try
                            {
                                // Four hex digits must land in one of the two Shift JIS
                                // double-byte ranges accepted by IsKanji, so "~k889F" adds 0x889F;
                                // any failure inside the try, including the range check, surfaces
                                // as 14006.
                                int kanjiValue = Convert.ToInt32(data.Substring(i + 2, 4), 16);
                                if (IsKanji(kanjiValue))
                                    result.Add(kanjiValue);
                                else
                                    throw new BarcodeException(14006, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14006]);

                                i += 5;
                            }
                            catch
                            {
                                throw new BarcodeException(14006, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14006]);
                            }
                        }
                        else
                        {
                            //invalid Kanji data
                            throw new BarcodeException(14006, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14006]);
                        }
                    }
                    else if (data[i + 1] == '~')
                    {
                        //for scenarios like ~~7??
                        //will add ascii ~
                        result.Add((byte)data[i + 1]);
                        i++;
                    }
                    else if (data[i + 1] == '7')
                    {
                        //possible ECI, read next 6 chars plus 7
                        if (i + 7 < length && IsDigit(data[i + 2]) && IsDigit(data[i + 3]) && IsDigit(data[i + 4]) && IsDigit(data[i + 5]) && IsDigit(data[i + 6]) && IsDigit(data[i + 7]))
                        {
                            try
                            {
                                if (!OmitControlCodes)
                                {
                                    // Six digits form the ECI number, so "~7000026" stores 26 and
                                    // consumes eight characters. The marker is added only when
                                    // control codes are kept, but the digits are skipped either
                                    // way.
                                    int eci = int.Parse(data.Substring(i + 2, 6));
                                    result.Add(-1002);
                                    // The key is the marker's position in result, which later lets
                                    // the marker be matched to its ECI value.
                                    SegmentLengths.Add(result.Count - 1, eci);
                                }

                                i += 7;
                            }
                            catch
                            {
                                throw new BarcodeException(14001, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14001]);
                            }
                        }
                        else
                        {
                            //invalid ECI
                            throw new BarcodeException(14001, BarcodeException.GetErrorMessages()[14000] + ": " + BarcodeException.GetErrorMessages()[14001]);
                        }
                    }
                    else
                    {
                        //will add char read from input
                        result.AddRange(UnitConverter.CopyToInts(TextEncoding.GetBytes(data.Substring(i, 1))));
                    }
                }
                else
                {
                    //will add char read from input
                    result.AddRange(UnitConverter.CopyToInts(TextEncoding.GetBytes(data.Substring(i, 1))));
                }
            }
            else
            {
                //will add char read from input
                int n = (char.IsHighSurrogate(data[i]) && i + 1 < length && char.IsLowSurrogate(data[i + 1])) ? 2 : 1;
                result.AddRange(UnitConverter.CopyToInts(TextEncoding.GetBytes(data.Substring(i, n))));
                i += n - 1;
            }
        }

        this.EncodedData = result.ToArray();
    }

    protected bool IsDigit(string value)
    {
        if (value == null || value.Length == 0)
            return false;

        // Only the first character is tested; "7abc" counts as a digit.
        return this.IsDigit(value[0]);
    }

    protected bool IsDigit(char value)
    {
        // The cast to byte keeps only the low 8 bits of the char before the range test.
        return this.IsDigit((byte)value);
    }

    protected bool IsDigit(byte value)
    {
        return (value >= 48 && value <= 57);
    }

    protected bool IsKanji(int value)
    {
        // The accepted values are the two Shift JIS double-byte ranges 0x8140–0x9FFC and
        // 0xE040–0xEBBF, inclusive at both ends.
        return (value >= 0x8140 && value <= 0x9FFC || value >= 0xE040 && value <= 0xEBBF);
    }

    protected bool IsNumeric(char value)
    {
        return IsNumeric((int)value);
    }

    protected bool IsNumeric(int value)
    {
        return (value >= 48 && value <= 57);
    }

    protected bool IsAlphanumericMode(char value)
    {
        return IsAlphanumericMode((int)value);
    }

    protected bool IsAlphanumericMode(int value)
    {
        // Accepts digits, upper-case A–Z, space and $ % * + - . / :, plus the -1001 function-one
        // sentinel.
        return value >= 48 && value <= 57 || value >= 'A' && value <= 'Z' ||
               value == 32 || value == 36 || value == 37 ||
               value == 42 || value == 43 || value == 45 ||
               value == 46 || value == 47 || value == 58 || value == -1001;
    }

    protected int GetAlphanumericIndex(char value)
    {
        return GetAlphanumericIndex((int)value);
    }

    /// <summary>
    /// Maps to the 45-entry alphanumeric table: '0'–'9' give 0–9, 'A' is 65-55=10 and 'Z' gives 35,
    /// then space and the symbols give 36–44; anything else returns -1.
    /// </summary>
    protected int GetAlphanumericIndex(int value)
    {
        if (value >= 48 && value <= 57)
            return value - 48;

        if (value >= 'A' && value <= 'Z')
            return value - 55;

        if (value == 32)
            return 36;

        if (value == 36)
            return 37;

        // The function-one sentinel shares index 38 with '%'.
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
        return (value >= 48 && value <= 57);
    }

    protected bool IsAlphanumericSymbol(int value)
    {
        // Covers the same characters as IsAlphanumericMode except digits and the sentinel; 45 to
        // 47 spans '-', '.' and '/'.
        return value == 32 || value == 36 || value == 37 || value == 42 ||
            value == 43 || (value >= 45 && value <= 47) || value == 58 || (value >= 65 && value <= 90);
    }

    protected bool IsReservedByte(int value)
    {
        // Within 0–255 this is the complement of the alphanumeric set: every byte that is not a
        // digit, upper-case letter, space or one of $ % * + - . / :.
        return (
               value >= 0 && value <= 31 ||
               value >= 33 && value <= 35 ||
               value >= 38 && value <= 41 || value == 44 ||
               value >= 59 && value <= 64 ||
               value >= 91 && value <= 255
               );
    }

    protected string ToBinaryString(int value)
    {
        return ToPaddedBinary(value, 0);
    }

    protected string ToPaddedBinary(int value, int padding)
    {
        // PadLeft only adds zeros and never truncates, so 5 with padding 8 gives "00000101", and
        // 300 with padding 8 keeps all nine bits.
        return Convert.ToString(value, 2).PadLeft(padding, '0');
    }

    protected int ParseBinary(string value)
    {
        return Convert.ToInt32(value, 2);
    }

    protected byte ParseByte(string value)
    {
        // Convert.ToByte throws an OverflowException when the binary string is worth more than
        // 255.
        return Convert.ToByte(value, 2);
    }

    protected int BitFromChar(char value)
    {
        return value == '1' ? 1 : 0;
    }

    protected bool IsKnownModeIndicator(int mode)
    {
        // Only these seven values count as known; every other value returns false.
        return mode == 3 ||
               mode == 17 ||
               mode == 1 || mode == 129 ||
               mode == 65 ||
               mode == 5 ||
               mode == 33;
    }

    protected int GetCharCountBits(int version)
    {
        // Grows linearly with version: version 3 gives 21+8=29 bits when control codes are kept,
        // and 11+4=15 when they are omitted.
        if (!OmitControlCodes)
            return 21 + 4 * (version - 1);
        else
            return 11 + 2 * (version - 1);
    }

    #endregion //General methods

    #region Specific methods for 2D barcodes

    /// <summary>
    /// Merge finder and orientation patterns onto the image
    /// </summary>
    protected void PlaceFinderPattern(ref int[] image, int xsize, int x0, int y0)
    {
        int[] patterns =
   new int[]
   {
  //7x7 Orientation pattern
  1, 1, 1, 1, 1, 1, 1,
  1, 0, 0, 0, 0, 0, 1,
  1, 0, 1, 1, 1, 0, 1,
  1, 0, 1, 1, 1, 0, 1,
  1, 0, 1, 1, 1, 0, 1,
  1, 0, 0, 0, 0, 0, 1,
  1, 1, 1, 1, 1, 1, 1,
   };

        // Cells are written at row-major index (y0+yp)*xsize + (x0+xp), and nothing checks bounds.
        // The caller must ensure that x0+6 is less than xsize and that row y0+6 exists, or writes
        // spill into the next row or throw.
        for (int yp = 0; yp < 7; yp++)
        {
            for (int xp = 0; xp < 7; xp++)
            {
                // Dark cells of the outer ring and the 3x3 core are written as 3, and light cells
                // as 2, overwriting whatever the grid held there.
                if (patterns[xp + (7 * yp)] == 1)
                {
                    image[((yp + y0) * xsize) + (xp + x0)] = 3;
                }
                else
                {
                    image[((yp + y0) * xsize) + (xp + x0)] = 2;
                }
            }
        }
    }

    #endregion //Specific methods for 2D barcodes

}
