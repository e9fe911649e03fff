/*
 * Holds the settings and helpers that QR and Micro QR encoders share: charset, margin, encoding
 * mode, error correction and escape handling. ParseData turns the input text into the integer list
 * Codes. Each character becomes the bytes of its DataEncoding form, and when ProcessEscapes is on,
 * tilde sequences become raw bytes, Kanji values or negative markers. The character-class tests,
 * binary string converters, GetMatrixSize and DrawFinderPattern then work on those codes and on a
 * flat matrix. DataEncoding is read at parse time, so SetCharset must come before ParseData for
 * the charset to take effect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.SDK.Printing;

internal abstract class QrCodeEncoderBase : BarcodeSymbology2
{
  protected int[] Modules;
  protected int Version;
  protected int Mask;
  protected int[] Bits;
  protected int[] Codes;
  protected int Width;
  protected bool IsMicro;
  protected Encoding DefaultEncoding;
  protected Encoding DataEncoding;
  protected QRCodeEncoding EncodingMode;
  protected bool ProcessEscapes;
  protected int SegmentIndex = -1;
  /// <summary>
  /// Maps the position of each -1002 marker in the parsed list to its six-digit ECI number;
  /// ParseData adds entries but never clears them.
  /// </summary>
  protected Dictionary<int, int> EciAssignments = new Dictionary<int, int>();
  protected int CurrentEci = -1;
  protected List<int> Buffer = new List<int>();
  protected string Charset = "UTF-8";
  protected double Margin = 0.02;
  protected QRCodeErrorCorrectionLevel ErrorCorrection = QRCodeErrorCorrectionLevel.M;

  public QrCodeEncoderBase()
  {
    // DefaultEncoding is fixed to ISO-8859-1, while DataEncoding starts as UTF-8 and changes only
    // through SetCharset.
    this.DefaultEncoding = Encoding.GetEncoding("ISO-8859-1");
    DataEncoding = Encoding.GetEncoding("UTF-8");
  }

  public string GetCharset()
  {
    return this.Charset;
  }
  /// <summary>
  /// Tries the value first as an encoding name, then as an integer code page, and otherwise falls
  /// back to UTF-8. Charset keeps the string as given even when the fallback was used.
  /// </summary>
  public void SetCharset(string value)
  {
    this.Charset = value;
    try
    {
      this.DataEncoding = Encoding.GetEncoding(value);

    }
    catch
    {
      try
      {
        int cp = int.Parse(value);
        this.DataEncoding = Encoding.GetEncoding(cp);

      }
      catch
      {
        this.DataEncoding = Encoding.GetEncoding("UTF-8");
      }
    }

  }

  public double GetMargin()
  { 
    return this.Margin;
  }
  public void SetMargin(double value)
  {
    this.Margin = value;
  }

  public QRCodeEncoding GetEncoding()
  {
    return this.EncodingMode;
  }
  public void SetEncoding(QRCodeEncoding value)
  {
    this.EncodingMode = value;
  }

  public QRCodeErrorCorrectionLevel GetErrorCorrection()
  {
    return this.ErrorCorrection;
  }
  public void SetErrorCorrection(QRCodeErrorCorrectionLevel value)
  {
    this.ErrorCorrection = value;
  }

  public bool GetProcessEscapes()
  {
    return this.ProcessEscapes;
  }
  public void SetProcessEscapes(bool value)
  {
    this.ProcessEscapes = value;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override bool SupportsChecksum() { return true; }


  /// <summary>
  /// A null or empty input returns at once and leaves Codes as it was from the previous call.
  /// </summary>
  protected void ParseData(string data)
  {

    if (string.IsNullOrEmpty(data))
      return;
    List<int> list = new List<int>();
    int length = data.Length;
    for (int i = 0; i < length; i++)
    {
      // Escapes are only read when ProcessEscapes is set: ~1 adds the -1001 marker (dropped for
      // Micro), ~dNNN and ~hHH add one byte, ~kHHHH adds one Kanji value, ~~ adds a single tilde
      // and ~7NNNNNN adds an ECI marker.
      if (ProcessEscapes && data[i] == '~')
      {
        if (i + 1 < length)
        {
          if (data[i + 1] == '1')
          {
            if (!IsMicro)
              list.Add(-1001);
            i++;
          }
          else if (data[i + 1] == 'd')
          {
            // Needs three decimal digits after 'd'. For example "~d065" adds 65 and skips the four
            // characters after the tilde, while "~d300" fails byte.Parse and throws.
            if (i + 4 < length && IsNumericChar(data[i + 2]) && IsNumericChar(data[i + 3]) && IsNumericChar(data[i + 4]))
            {
              try
              {
                list.Add(byte.Parse(data.Substring(i + 2, 3)));
                i += 4;
              }
              catch
              {
                throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidDataException]);
              }

            }
            else
            {
              throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidDataException]);
            }
          }
          else if (data[i + 1] == 'h')
          {
            //Byte values specified in hex format (requires 2 hex-digits)
            if (i + 3 < length)
            {
              try
              {
                // Two hex digits can never exceed 0xFF, so in practice only non-hex digits cause
                // the exception here. For example "~h4A" adds 74.
                int value = Convert.ToInt32(data.Substring(i + 2, 2), 16);
                if (value > 0xff)
                  throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidHexDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidHexDataException]);
                list.Add(value);
                i += 3;
              }
              catch
              {
                throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidHexDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidHexDataException]);
              }

            }
            else
            {
              throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidHexDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidHexDataException]);
            }
          }
          else if (data[i + 1] == 'k' || data[i + 1] == 'K')
          {
            //Double byte KANJI characters specified in hex format (requires 4 hex-digits)
            if (i + 5 < length)
            {
              try
              {
                // For example "~k8140" adds the single code 0x8140 (33088) rather than two bytes.
                // A value outside the IsKanji ranges throws, and the catch rethrows it with the
                // same code.
                var shiftedValue = Convert.ToInt32(data.Substring(i + 2, 4), 16);
                int value = 0;
                if (!IsKanji(value = shiftedValue))
                  throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException]);

                list.Add(value);
                i += 5;

              }
              catch
              {
                throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException]);
              }

            }
            else
            {
              throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidKanjiDataException]);
            }

          }
          else if (data[i + 1] == '~')
          {
            // "~~" adds 126, the byte of one tilde, and consumes both characters.
            list.Add((byte)data[i + 1]);
            i++;
          }
          else if (data[i + 1] == '7')
          {
            //ECI (Extended Channel Interpretation, specified as 6 decimal digits)
            if (i + 7 < length && IsNumericChar(data[i + 2]) && IsNumericChar(data[i + 3]) && IsNumericChar(data[i + 4]) && IsNumericChar(data[i + 5]) && IsNumericChar(data[i + 6]) && IsNumericChar(data[i + 7]))
              try
              {

                // For example "~7000026" appends -1002 and records EciAssignments[index] = 26. In
                // Micro mode the seven characters are consumed but nothing is added.
                if (!IsMicro)
                {
                  int eciValue = int.Parse(data.Substring(i + 2, 6));
                  list.Add(-1002);
                  EciAssignments.Add((list.Count - 1), eciValue);
                }
                i += 7;

              }
              catch
              {
                throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidEciException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidEciException]);
              }
            else
              throw new BarcodeException(BarcodeException.Codes.QRCodeEncodingInvalidEciException, BarcodeException.Errors[BarcodeException.Codes.QRCodeException] + BarcodeException.ErrorMsgSeparator + BarcodeException.Errors[BarcodeException.Codes.QRCodeEncodingInvalidEciException]);
          }
          else
          {
            // An unknown escape encodes only the tilde as data, and the next character is handled
            // normally on the next pass.
            list.AddRange(BarcodeMath.ToIntArray(DataEncoding.GetBytes(data.Substring(i, 1))));
          }
        }
        else
        {
          // A tilde at the very end of the input is encoded as an ordinary character.
          list.AddRange(BarcodeMath.ToIntArray(DataEncoding.GetBytes(data.Substring(i, 1))));
        }
      }
      else
      {
        // Each char is encoded on its own, except that a surrogate pair is encoded together as
        // one code point.
        int n = (char.IsHighSurrogate(data[i]) && i + 1 < length && char.IsLowSurrogate(data[i + 1])) ? 2 : 1;
        // One character can yield several codes. For example 'é' under UTF-8 adds 195 and 169.
        list.AddRange(BarcodeMath.ToIntArray(DataEncoding.GetBytes(data.Substring(i, n))));
        i += n - 1;
      }

    }

    // Codes can mix byte values 0–255, Kanji values from 0x8140 upward, and the negative markers
    // -1001 and -1002.
    Codes = list.ToArray();

  }

  /// <summary>
  /// Only the first character is tested, so "1abc" counts as numeric.
  /// </summary>
  protected bool IsNumericString(string s) { return (s != null && s.Length > 0 && IsNumericChar(s[0])); }
  protected bool IsNumericChar(char c)
  {
    return IsNumericByte((byte)c);
  }
  protected bool IsNumericByte(byte c)
  {

    return (c >= '0' && c <= '9');
  }

  protected bool IsKanji(int unicode)
  {
    //Valid values range 81 40 - 9F FC, E0 40 - EB BF
    return (unicode >= 0x8140 && unicode <= 0x9ffc || unicode >= 0xe040 && unicode <= 0xebbf);
  }

  protected bool IsAsciiDigitChar(char c) { return IsAsciiDigit(c); }
  protected bool IsAsciiDigit(int c)
  {
    return (c >= '0' && c <= '9');
  }

  protected bool IsAlphanumericChar(char c) { return IsAlphanumeric(c); }
  protected bool IsAlphanumeric(int c)
  {

    // These are the 45 characters of the QR alphanumeric set, plus the -1001 marker, which also
    // counts as alphanumeric.
    return (
              (c >= '0' && c <= '9') || // 0-9
              (c >= 'A' && c <= 'Z') || // A-Z
              (c == 32) || // space
              (c == 36) || // $
              (c == 37) || // %
              (c == 42) || // *
              (c == 43) || // +
              (c == 45) || // -
              (c == 46) || // .
              (c == 47) || // /
              (c == 58) || // :
             (c == -1001) // escape char for ~1
            );
  }

  //Converts and returns the given char to its alpha numeric char value equivalence
  protected int GetAlphanumericCharValue(char c) { return GetAlphanumericValue(c); }
  protected int GetAlphanumericValue(int c)
  {

    // Digits map to 0–9 and letters to 10–35 ('A' is 65 - 55 = 10, 'Z' is 35). Space through ':'
    // map to 36–44, and -1001 shares 38 with '%'. Any other value returns -1.
    if (c >= '0' && c <= '9')
      return c - '0';
    else if (c >= 'A' && c <= 'Z')
      return c - 55;
    else if (c == ' ')
      return 36;
    else if (c == '$')
      return 37;
    else if (c == '%' || c == -1001) // escape char for ~1
      return 38;
    else if (c == '*')
      return 39;
    else if (c == '+')
      return 40;
    else if (c == '-')
      return 41;
    else if (c == '.')
      return 42;
    else if (c == '/')
      return 43;
    else if (c == ':')
      return 44;

    return -1;
  }

  protected bool IsDecimalDigit(int c)
  {
    return (c >= '0' && c <= '9');
  }
  protected bool IsUpperAlphanumeric(int c)
  {

    // This is the same set as IsAlphanumeric but without the digits and the -1001 marker.
    return (
              (c >= 'A' && c <= 'Z') || // A-Z
              (c == 32) || // space
              (c == 36) || // $
              (c == 37) || // %
              (c == 42) || // *
              (c == 43) || // +
              (c == 45) || // -
              (c == 46) || // .
              (c == 47) || // /
              (c == 58) // :
            );
  }

  protected bool IsSymbolChar(int c)
  {
    // Within 0–255 this is exactly the complement of the alphanumeric set. Negative markers and
    // Kanji values above 255 return false.
    return (
              (c >= 0 && c <= 31) || // control chars
              (c >= 33 && c <= 35) || // special chars
              (c >= 38 && c <= 41) || // special chars
              (c == 44) || // special chars
              (c >= 59 && c <= 64) || // special chars
              (c >= 91 && c <= 255) // special chars and extended chars
            );
  }

  protected string ToBinary(int value)
  {
    return ToBinaryPadded(value, 0);
  }

  /// <summary>
  /// PadLeft only widens the string and never cuts it: (5, 8) gives "00000101", but (300, 8) gives
  /// nine digits. A negative value gives its 32-bit two's complement string.
  /// </summary>
  protected string ToBinaryPadded(int value, int numBits)
  {
    return Convert.ToString(value, 2).PadLeft(numBits, '0');
  }

  protected int ParseBinaryInt(string value)
  {
    return Convert.ToInt32(value, 2);
  }

  protected byte ParseBinaryByte(string value)
  {
    // A string wider than eight bits, or one whose value is above 255, makes Convert.ToByte throw
    // an OverflowException.
    return Convert.ToByte(value, 2);
  }

  protected int BinaryCharToBit(char bit)
  {
    // Any character other than '1', including invalid ones, is read as 0.
    if (bit == '1')
      return 1;
    else return 0;
  }

  protected bool IsSpecialMarker(int value)
  {
    return (value == 3 || value == 17 || value == 1 || value == 129 || value == 65 || value == 5 || value == 33);
  }

  //Return the dimension in (modules) for the given symbol version
  protected int GetMatrixSize(int symbolType)
  {
    // Micro version n is 11 + 2(n - 1) modules wide, so M1 is 11 and M4 is 17. QR version n is 21
    // + 4(n - 1), so version 1 is 21 and version 40 is 177. The version is not range-checked.
    if (IsMicro)
    {
      const int bs = 11;
      const int b = 2;
      int n = symbolType;
      return bs + b * (n - 1);
    }
    else
    {
      const int bs = 21;
      const int b = 4;
      int n = symbolType;
      return bs + b * (n - 1);
    }
  }

  //Draw the finder pattern from an upper-left position (xOff,yOff)
  protected void DrawFinderPattern(ref int[] matrix, int x, int xOff, int yOff)
  {
    int[] finderPattern = new int[49] {1,1,1,1,1,1,1,
                                         1,0,0,0,0,0,1,
                                         1,0,1,1,1,0,1,
                                         1,0,1,1,1,0,1,
                                         1,0,1,1,1,0,1,
                                         1,0,0,0,0,0,1,
                                         1,1,1,1,1,1,1};

    // The matrix is a flat row-major array with row width x, so cell (col, row) is at row * x +
    // col. Offsets are not checked: xOff + 7 must not exceed x, or cells wrap into the next row or
    // the index goes out of range. For example, in a 21-wide matrix a pattern at xOff 14 fills
    // columns 14 to 20.
    for (int dy = 0; dy < 7; dy++)
      for (int dx = 0; dx < 7; dx++)
        if (finderPattern[dx + 7 * dy] == 1)
          matrix[(dy + yOff) * x + (dx + xOff)] = 3; //dark
        else
          matrix[(dy + yOff) * x + (dx + xOff)] = 2; //light

  }

}
