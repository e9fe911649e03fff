/*
 * Converts lengths among inches, millimetres, centimetres, points, picas, mils, twips, printer
 * dots and pixels at 96 per inch, and escapes text into encoded forms for printer output. The
 * pixel helpers all funnel through InchToPixel, while the dot helpers multiply by a
 * caller-supplied dpi and round to an integer. Every escaping method follows the same order:
 * replace matches of a stored pattern with a line feed, encode the text with a code page or UTF-8,
 * then walk it appending whitelisted characters as-is and others as stored markers plus byte
 * values. Font helpers map a font's size to scale factors, code sizes and SkiaSharp metrics. One
 * shared Random instance feeds the random helpers.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using Neodynamic.SDK.Printing;

/// <summary>
/// Every member shown is static, so the only state is the shared random field.
/// </summary>
internal sealed class UnitConversion
{
  /// <summary>
  /// Created once for the process, so successive calls continue one sequence rather than reseeding
  /// each time.
  /// </summary>
  private static Random random = new Random();

  internal static double InchToPixel(double value)
  {
    // Dividing by 1/96 multiplies by 96, so 1 inch gives 96 pixels and 0.5 inch gives 48.
    return value / 0.010416666666666666;
  }

  internal static double MillimeterToPixel(double value)
  {
    // 0.0393700787 is 1/25.4, so 25.4 mm becomes 1 inch and then 96 pixels.
    return InchToPixel(value * 0.0393700787);
  }

  internal static double CentimeterToPixel(double value)
  {
    // The factor is ten times the millimetre one: 2.54 cm becomes 1 inch and then 96 pixels.
    return InchToPixel(value * 0.393700787);
  }

  internal static double PointToPixel(double value)
  {
    // 72 points per inch: 12 pt becomes 1/6 inch and then 16 pixels.
    return InchToPixel(value / 72.0);
  }

  internal static double MilToPixel(double value)
  {
    // A mil is a thousandth of an inch: 500 mils becomes 0.5 inch and then 48 pixels.
    return InchToPixel(value * 0.001);
  }

  internal static double PicaToPixel(double value)
  {
    // value × 12 / 72 equals value / 6, six picas per inch: 3 picas becomes 0.5 inch and then 48
    // pixels.
    return InchToPixel(value * 12.0 / 72.0);
  }

  internal static double TwipToPixel(double value)
  {
    // 1440 twips per inch: 720 twips becomes 0.5 inch and then 48 pixels.
    return InchToPixel(value / 1440.0);
  }

  internal static double FontUnitToPixel(FontUnit unit, double value)
  {
    // Starts at 0.0, so any FontUnit value not listed below returns 0 rather than the input.
    double pixels = 0.0;
    switch (unit)
    {
      case FontUnit.Inch: pixels = InchToPixel(value); break;
      case FontUnit.Millimeter: pixels = MillimeterToPixel(value); break;
      case FontUnit.Pixel: pixels = value; break;
      case FontUnit.Point: pixels = PointToPixel(value); break;
      case FontUnit.Twip: pixels = TwipToPixel(value); break;
    }
    return pixels;
  }

  internal static double UnitToPixel(double value, UnitType unit)
  {
    // Starts from the input, so any UnitType not listed, such as DotsPerInch, passes through
    // unchanged.
    double pixels = value;
    switch (unit)
    {
      case UnitType.Inch: pixels = InchToPixel(value); break;
      case UnitType.Mm: pixels = MillimeterToPixel(value); break;
      case UnitType.Cm: pixels = CentimeterToPixel(value); break;
      case UnitType.Point: pixels = PointToPixel(value); break;
      case UnitType.Pica: pixels = PicaToPixel(value); break;
      case UnitType.Mils: pixels = MilToPixel(value); break;
      case UnitType.Twip: pixels = TwipToPixel(value); break;
    }
    return pixels;
  }

  /// <summary>
  /// Goes unit to inches to dots by multiplying by dpi. Example: 10 mm at 203 dpi gives 10 × 203 ×
  /// 0.03937 ≈ 79.92, rounded to 80. Units not listed are taken as dots already.
  /// </summary>
  internal static int ToDotsRounded(double value, UnitType unit, double dpi, bool roundAwayFromZero)
  {
    // Zero returns at once, skipping the rounding step.
    if (value == 0.0)
      return 0;
    double dots = value;
    switch (unit)
    {
      case UnitType.Inch: dots = value * dpi; break;
      case UnitType.Mm: dots = value * dpi * 0.0393700787; break;
      case UnitType.Cm: dots = value * dpi * 0.393700787; break;
      case UnitType.Point: dots = value * dpi * 0.013888888888888888; break;
      case UnitType.Pica: dots = value * dpi * 0.16666666666666666; break;
      case UnitType.Mils: dots = value * dpi * 0.001; break;
      case UnitType.Twip: dots = value * dpi * 0.0006944444444444445; break;
    }
    // With roundAwayFromZero, 2.5 becomes 3 and -2.5 becomes -3; otherwise
    // MathExtensions.RoundToPositiveInt decides the integer.
    return roundAwayFromZero ? (int) Math.Round(dots, 0, MidpointRounding.AwayFromZero) : MathExtensions.RoundToPositiveInt(dots);
  }

  /// <summary>
  /// Inverse of the dot conversion, with no rounding: 80 dots at 203 dpi in Mm is 80 / 203 × 25.4 ≈
  /// 10.01. A dpi of zero yields infinity or NaN under floating-point division, and units not
  /// listed return the dots unchanged.
  /// </summary>
  internal static double DotsToUnit(double dots, UnitType unit, double dpi)
  {
    double value = dots;
    switch (unit)
    {
      case UnitType.Inch: value = dots / dpi; break;
      case UnitType.Mm: value = dots / dpi * 25.4; break;
      case UnitType.Cm: value = dots / dpi * 2.54; break;
      case UnitType.Point: value = dots / dpi * 72.0; break;
      case UnitType.Pica: value = dots / dpi * 6.0; break;
      case UnitType.Mils: value = dots / dpi * 1000.0; break;
      case UnitType.Twip: value = dots / dpi * 1440.0; break;
    }
    return value;
  }

  /// <summary>
  /// Direct table over eight units, in which DotsPerInch stands for a count of dots and dpi is used
  /// only when it is the source or target. A pair with an unlisted unit on either side returns 0.0.
  /// Example: 2 cm to Point gives 2 × 28.3464567 ≈ 56.69.
  /// </summary>
  internal static double ConvertUnits(UnitType fromUnit, double value, UnitType toUnit, double dpi)
  {
    double v = 0.0;
    switch (fromUnit)
    {
      case UnitType.Inch:
        switch (toUnit)
        {
          case UnitType.Inch: v = value; break;
          case UnitType.Mils: v = value * 1000.0; break;
          case UnitType.Cm: v = value * 2.54; break;
          case UnitType.Mm: v = value * 25.4; break;
          // 2 inches at 300 dpi gives 600 dots.
          case UnitType.DotsPerInch: v = value * dpi; break;
          case UnitType.Point: v = value * 72.0; break;
          case UnitType.Pica: v = value * 6.0; break;
          case UnitType.Twip: v = value * 1440.0; break;
        }
        break;
      case UnitType.Mils:
        switch (toUnit)
        {
          case UnitType.Inch: v = value * 0.001; break;
          case UnitType.Mils: v = value; break;
          case UnitType.Cm: v = value * 0.00254; break;
          case UnitType.Mm: v = value * 0.0254; break;
          // Scaling by dpi / 1000: 500 mils at 200 dpi gives 100 dots.
          case UnitType.DotsPerInch: v = value * (dpi / 1000.0); break;
          case UnitType.Point: v = value * 0.072; break;
          case UnitType.Pica: v = value * 0.006; break;
          case UnitType.Twip: v = value * 1.44; break;
        }
        break;
      case UnitType.Cm:
        switch (toUnit)
        {
          case UnitType.Inch: v = value * 0.393700787; break;
          case UnitType.Mils: v = value * 393.700787; break;
          case UnitType.Cm: v = value; break;
          case UnitType.Mm: v = value * 10.0; break;
          case UnitType.DotsPerInch: v = value * 0.393700787 * dpi; break;
          // 28.3464567 is 72 / 2.54, the number of points in a centimetre.
          case UnitType.Point: v = value * 28.3464567; break;
          case UnitType.Pica: v = value * 2.36220472; break;
          // Twips go through inches: 1 cm ≈ 0.3937 in × 1440 ≈ 566.9 twips.
          case UnitType.Twip: v = value * 0.393700787 * 1440.0; break;
        }
        break;
      case UnitType.Mm:
        switch (toUnit)
        {
          case UnitType.Inch: v = value * 0.0393700787; break;
          case UnitType.Mils: v = value * 39.3700787; break;
          case UnitType.Cm: v = value * 0.1; break;
          case UnitType.Mm: v = value; break;
          case UnitType.DotsPerInch: v = value * 0.0393700787 * dpi; break;
          case UnitType.Point: v = value * 2.83464567; break;
          case UnitType.Pica: v = value * 0.236220472; break;
          case UnitType.Twip: v = value * 0.0393700787 * 1440.0; break;
        }
        break;
      case UnitType.DotsPerInch:
        switch (toUnit)
        {
          // Dots are divided by dpi first: 300 dots at 300 dpi is 1 inch, and in the Mm case below
          // 25.4 mm.
          case UnitType.Inch: v = value / dpi; break;
          case UnitType.Mils: v = value / dpi * 1000.0; break;
          case UnitType.Cm: v = value / dpi * 2.54; break;
          case UnitType.Mm: v = value / dpi * 25.4; break;
          case UnitType.DotsPerInch: v = value; break;
          case UnitType.Point: v = value / dpi * 72.0; break;
          case UnitType.Pica: v = value / dpi * 6.0; break;
          case UnitType.Twip: v = value / dpi * 1440.0; break;
        }
        break;
      case UnitType.Point:
        switch (toUnit)
        {
          case UnitType.Inch: v = value / 72.0; break;
          case UnitType.Mils: v = value / 72.0 * 1000.0; break;
          case UnitType.Cm: v = value / 72.0 * 2.54; break;
          case UnitType.Mm: v = value / 72.0 * 25.4; break;
          case UnitType.DotsPerInch: v = value / 72.0 * dpi; break;
          case UnitType.Point: v = value; break;
          case UnitType.Pica: v = value / 72.0 * 6.0; break;
          case UnitType.Twip: v = value / 72.0 * 1440.0; break;
        }
        break;
      case UnitType.Pica:
        switch (toUnit)
        {
          case UnitType.Inch: v = value / 6.0; break;
          case UnitType.Mils: v = value / 6.0 * 1000.0; break;
          case UnitType.Cm: v = value / 6.0 * 2.54; break;
          case UnitType.Mm: v = value / 6.0 * 25.4; break;
          case UnitType.DotsPerInch: v = value / 6.0 * dpi; break;
          case UnitType.Point: v = value / 6.0 * 72.0; break;
          case UnitType.Pica: v = value; break;
          case UnitType.Twip: v = value / 6.0 * 1440.0; break;
        }
        break;
      case UnitType.Twip:
        switch (toUnit)
        {
          case UnitType.Inch: v = value / 1440.0; break;
          case UnitType.Mils: v = value / 1440.0 * 1000.0; break;
          case UnitType.Cm: v = value / 1440.0 * 2.54; break;
          case UnitType.Mm: v = value / 1440.0 * 25.4; break;
          // 1440 twips at 203 dpi gives 203 dots.
          case UnitType.DotsPerInch: v = value * (dpi / 1440.0); break;
          case UnitType.Point: v = value / 1440.0 * 72.0; break;
          case UnitType.Pica: v = value / 1440.0 * 6.0; break;
          case UnitType.Twip: v = value; break;
        }
        break;
    }
    return v;
  }

  internal static int RandomInt(int minValue, int maxValue)
  {
    // Random.Next treats maxValue as exclusive, so RandomInt(0, n) yields 0 to n-1, which lets
    // RandomString index its character set directly.
    return random.Next(minValue, maxValue);
  }

  internal static SKColor RandomColor()
  {
    // Red, green and blue are drawn independently, and alpha is fixed at 128 below, so every
    // colour is about half transparent.
    byte red = (byte) random.Next(0, 255);
    byte green = (byte) random.Next(0, 255);
    byte blue = (byte) random.Next(0, 255);
    return new SKColor(red, green, blue, 128);
  }

  /// <summary>
  /// Picks eight characters from a stored character set with replacement, so repeats can occur.
  /// </summary>
  internal static string RandomString()
  {
    int length = 8;
    string chars = ResourceStrings2.GetString(1461113835);
    char[] result = new char[length];
    for (int index = 0; index < length; ++index)
      result[index] = chars[RandomInt(0, chars.Length)];
    return new string(result);
  }

  internal static bool BytesEqual(byte[] first, byte[] second)
  {
    // The length check lets unequal lengths return false without scanning; two empty arrays
    // compare equal.
    if (first.Length != second.Length)
      return false;
    for (int index = 0; index < first.Length; ++index)
    {
      if (first[index] != second[index])
        return false;
    }
    return true;
  }

  internal static bool IsFormatValid(string value)
  {
    // The whole test rests on a stored regular expression, and Regex.IsMatch throws
    // ArgumentNullException for a null value.
    return Regex.IsMatch(value, ResourceStrings2.GetString(1461113822));
  }

  internal static string ColorToText(Color color)
  {
    // Only exact equality with Color.Black selects the first stored string; every other colour
    // gets the second.
    if (color == Color.Black)
      return ResourceStrings2.GetString(1460766996);
    return ResourceStrings2.GetString(1460766836);
  }

  internal static string ReverseString(string value)
  {
    // Reverses character by character: "abc" becomes "cba".
    char[] charArray = value.ToCharArray();
    Array.Reverse(charArray);
    return new string(charArray);
  }

  /// <summary>
  /// Three gates run in order: non-empty, a length that is a multiple of four (Base64 groups of
  /// four characters), and no match for a stored pattern. Only then does a real decode decide, with
  /// any exception mapped to false.
  /// </summary>
  internal static bool IsBase64String(string value)
  {
    if (string.IsNullOrEmpty(value))
      return false;
    if (value.Length % 4 != 0)
      return false;
    Regex regex = new Regex(ResourceStrings2.GetString(1461113768));
    if (regex.Match(value).Success)
      return false;
    try
    {
      Convert.FromBase64String(value);
      return true;
    }
    catch
    {
      return false;
    }
  }

  internal static bool IsSafeChar(char ch)
  {
    // The escape methods below pass characters in this stored set through unchanged and escape the
    // rest.
    return ResourceStrings2.GetString(1461113748).IndexOf(ch) >= 0;
  }

  internal static Encoding GetEncodingFor(CodePage codePage)
  {
    // Registers the code-pages provider on each call so Encoding.GetEncoding can resolve 850 and
    // the 125x pages; any CodePage not matched falls back to UTF-8.
    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    if (codePage == CodePage.CP850)
      return Encoding.GetEncoding(850);
    if (codePage == CodePage.CP1250)
      return Encoding.GetEncoding(1250);
    if (codePage == CodePage.CP1251)
      return Encoding.GetEncoding(1251);
    if (codePage == CodePage.CP1252)
      return Encoding.GetEncoding(1252);
    if (codePage == CodePage.CP1253)
      return Encoding.GetEncoding(1253);
    if (codePage == CodePage.CP1254)
      return Encoding.GetEncoding(1254);
    if (codePage == CodePage.CP1255)
      return Encoding.GetEncoding(1255);
    return Encoding.UTF8;
  }

  /// <summary>
  /// Line feeds and double quotes get stored replacements; other characters outside the set are
  /// written as a stored prefix, the decimal byte and a stored suffix. Each char is paired with the
  /// byte at the same index, which lines up when the encoding yields one byte per char.
  /// </summary>
  internal static string EscapeText(string text, CodePage codePage)
  {
    // Every match of a stored pattern becomes a single line feed (byte 10) before encoding, so the
    // loop only needs to recognise '\n'.
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    byte[] bytes = GetEncodingFor(codePage).GetBytes(input);
    StringBuilder stringBuilder = new StringBuilder();
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461136033));
      else if (ch == '"')
        stringBuilder.Append(ResourceStrings2.GetString(1461113603));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        stringBuilder.Append(ResourceStrings2.GetString(1461113630));
        stringBuilder.Append(bytes[index].ToString());
        stringBuilder.Append(ResourceStrings2.GetString(1461113568));
      }
    }
    // A final replacement of one stored string by another runs over the whole escaped result.
    return stringBuilder.ToString().Replace(ResourceStrings2.GetString(1461113590), ResourceStrings2.GetString(1460769891));
  }

  /// <summary>
  /// Characters outside the set become an underscore plus the byte formatted with a stored format
  /// string. A literal underscore is replaced first so it cannot be read as an escape, and the euro
  /// sign gets a stored replacement only under CP850.
  /// </summary>
  internal static string EscapeForCodePage(string text, CodePage codePage)
  {
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    // Encoded once for the whole string; the loop reads byte i for character i.
    byte[] bytes = GetEncodingFor(codePage).GetBytes(input);
    StringBuilder stringBuilder = new StringBuilder();
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (ch == '\u20AC' && codePage == CodePage.CP850)
        stringBuilder.Append(ResourceStrings2.GetString(1461113538));
      else if (ch == '_')
        stringBuilder.Append(ResourceStrings2.GetString(1461113544));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        // This underscore is the escape marker placed before the formatted byte.
        stringBuilder.Append("_");
        stringBuilder.Append(bytes[index].ToString(ResourceStrings2.GetString(1461113566)));
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Behaves like EscapeForCodePage fixed to code page 850, so the euro sign is always replaced.
  /// </summary>
  internal static string EscapeForCp850(string text)
  {
    StringBuilder stringBuilder = new StringBuilder();
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    // Registration must come before GetEncoding(850), or the legacy page may not resolve.
    byte[] bytes = Encoding.GetEncoding(850).GetBytes(input);
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (ch == '\u20AC')
        stringBuilder.Append(ResourceStrings2.GetString(1461113538));
      else if (ch == '_')
        stringBuilder.Append(ResourceStrings2.GetString(1461113544));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        stringBuilder.Append("_");
        stringBuilder.Append(bytes[index].ToString(ResourceStrings2.GetString(1461113566)));
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Each character outside the set is encoded on its own as UTF-8, and every resulting byte gets
  /// its own underscore prefix, so no index pairing with a whole-string byte array is needed.
  /// </summary>
  internal static string EscapeUtf8(string text)
  {
    StringBuilder stringBuilder = new StringBuilder();
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    int length = input.Length;
    for (int startIndex = 0; startIndex < length; ++startIndex)
    {
      char ch = input[startIndex];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        // For example, 'é' encodes to two bytes and so produces two underscore-prefixed groups.
        foreach (byte num in Encoding.UTF8.GetBytes(input.Substring(startIndex, 1)))
        {
          stringBuilder.Append("_");
          stringBuilder.Append(num.ToString(ResourceStrings2.GetString(1461113566)));
        }
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Works on the UTF-8 byte stream rather than on characters, so the loop runs over bytes.Length,
  /// not the text length.
  /// </summary>
  internal static string EscapeUtf8Bytes(string text)
  {
    StringBuilder stringBuilder = new StringBuilder();
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    byte[] bytes = Encoding.UTF8.GetBytes(input);
    int length = bytes.Length;
    for (int index = 0; index < length; ++index)
    {
      // Each byte is cast to char for the tests: bytes 0 to 127 can match '\n', '_' or the set,
      // and bytes of multi-byte sequences are compared as chars 128 to 255.
      char ch = (char) bytes[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (ch == '_')
        stringBuilder.Append(ResourceStrings2.GetString(1461113544));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        stringBuilder.Append("_");
        stringBuilder.Append(bytes[index].ToString(ResourceStrings2.GetString(1461113566)));
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Follows the same steps and branches as EscapeForCodePage.
  /// </summary>
  internal static string EscapeWithCodePage(string text, CodePage codePage)
  {
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    byte[] bytes = GetEncodingFor(codePage).GetBytes(input);
    StringBuilder stringBuilder = new StringBuilder();
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (ch == '\u20AC' && codePage == CodePage.CP850)
        stringBuilder.Append(ResourceStrings2.GetString(1461113538));
      else if (ch == '_')
        stringBuilder.Append(ResourceStrings2.GetString(1461113544));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        stringBuilder.Append("_");
        stringBuilder.Append(bytes[index].ToString(ResourceStrings2.GetString(1461113566)));
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Follows the same steps and branches as EscapeForCp850.
  /// </summary>
  internal static string EscapeWithCp850(string text)
  {
    StringBuilder stringBuilder = new StringBuilder();
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    byte[] bytes = Encoding.GetEncoding(850).GetBytes(input);
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      if (ch == '\n')
        stringBuilder.Append(ResourceStrings2.GetString(1461113597));
      else if (ch == '\u20AC')
        stringBuilder.Append(ResourceStrings2.GetString(1461113538));
      else if (ch == '_')
        stringBuilder.Append(ResourceStrings2.GetString(1461113544));
      else if (IsSafeChar(ch))
      {
        stringBuilder.Append(ch);
      }
      else
      {
        stringBuilder.Append("_");
        stringBuilder.Append(bytes[index].ToString(ResourceStrings2.GetString(1461113566)));
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Applies only the line-feed replacement; the loop copies each character unchanged, so the
  /// result equals the replaced input.
  /// </summary>
  internal static string NormalizeLineBreaks(string text)
  {
    string input = Regex.Replace(text, ResourceStrings2.GetString(1461113653), Encoding.ASCII.GetString(new byte[1]
    {
      10
    }));
    StringBuilder stringBuilder = new StringBuilder();
    int length = input.Length;
    for (int index = 0; index < length; ++index)
    {
      char ch = input[index];
      stringBuilder.Append(ch);
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Returns a scale for three font families identified by stored names or custom font file
  /// suffixes, and 10.0 otherwise. CustomFontFile must not be null when a name fails to match,
  /// because ToLower is called on it.
  /// </summary>
  internal static double GetFontScale(Font font)
  {
    double scale = 10.0;
    if (font.Name == ResourceStrings2.GetString(1460701791) || font.CustomFontFile.ToLower().EndsWith(ResourceStrings2.GetString(1460701674)))
      scale = 3.9;
    else if (font.Name == ResourceStrings2.GetString(1460702111) || font.CustomFontFile.ToLower().EndsWith(ResourceStrings2.GetString(1460701748)))
    {
      // Sizes are turned into points at 96 dpi, which matters only for pixel units. Example: 14 pt
      // falls in the ≤19 band, giving step 15 and scale 6.38 × 3 = 19.14.
      double points = FontSizeToPoints(font.Size, font.Unit, 96.0);
      double size;
      if (points <= 7.0)
        size = 5.0;
      else if (points <= 12.0)
        size = 10.0;
      else if (points <= 19.0)
        size = 15.0;
      else if (points <= 22.0)
        size = 20.0;
      else
        size = 25.0;
      scale = 6.38 * (size / 5.0);
    }
    else if (font.Name == ResourceStrings2.GetString(1460701766) || font.CustomFontFile.ToLower().EndsWith(ResourceStrings2.GetString(1460701705)))
    {
      // Bands here are multiples of 7: 20 pt falls in the ≤24 band, giving step 21 and scale 7.5 ×
      // 3 = 22.5.
      double points = FontSizeToPoints(font.Size, font.Unit, 96.0);
      double size;
      if (points <= 10.0)
        size = 7.0;
      else if (points <= 17.0)
        size = 14.0;
      else if (points <= 24.0)
        size = 21.0;
      else if (points <= 31.0)
        size = 28.0;
      else
        size = 35.0;
      scale = 7.5 * (size / 7.0);
    }
    return scale;
  }

  internal static int GetFontCodeSize(Font font)
  {
    // Default 9 for any other font. The same two families as in GetFontScale are checked, but
    // sizes pass through pixels and are rounded to whole points before banding.
    int codeSize = 9;
    if (font.Name == ResourceStrings2.GetString(1460702111) || font.CustomFontFile.ToLower().EndsWith(ResourceStrings2.GetString(1460701748)))
    {
      // 16 px becomes 16 / 96 × 72 = 12 pt, which is not above 12, so the code size is 18.
      double points = Math.Round(FontUnitToPixel(font.Unit, font.Size) / 96.0 * 72.0, 0);
      codeSize = points > 7.0 ? (points > 12.0 ? (points > 19.0 ? (points > 22.0 ? 45 : 36) : 27) : 18) : 9;
    }
    else if (font.Name == ResourceStrings2.GetString(1460701766) || font.CustomFontFile.ToLower().EndsWith(ResourceStrings2.GetString(1460701705)))
    {
      double points = Math.Round(FontUnitToPixel(font.Unit, font.Size) / 96.0 * 72.0, 0);
      // Bands here are multiples of 28: 25 pt is above 24 but not above 31, giving 112.
      codeSize = points > 10.0 ? (points > 17.0 ? (points > 24.0 ? (points > 31.0 ? 140 : 112) : 84) : 56) : 28;
    }
    return codeSize;
  }

  internal static int ToFontDots(double size, FontUnit unit, double dpi)
  {
    if (size == 0.0)
      return 0;
    double d = size;
    switch (unit)
    {
      case FontUnit.Inch: d = size * dpi; break;
      case FontUnit.Millimeter: d = size * dpi * 0.0393700787; break;
      case FontUnit.Point: d = size * dpi * 0.013888888888888888; break;
      case FontUnit.Pixel: d = size * dpi * 0.010416666666666666; break;
      case FontUnit.Twip: d = size * dpi * 0.0006944444444444445; break;
    }
    return MathExtensions.RoundToPositiveInt(d);
  }

  /// <summary>
  /// dpi affects only Pixel sizes: 16 px at 96 dpi is 12 pt, and 1 mm ≈ 2.83 pt.
  /// </summary>
  internal static double FontSizeToPoints(double size, FontUnit unit, double dpi)
  {
    if (size == 0.0)
      return 0.0;
    double points = size;
    switch (unit)
    {
      case FontUnit.Inch: points = size * 72.0; break;
      case FontUnit.Millimeter: points = size / 25.4 * 72.0; break;
      case FontUnit.Point: points = size; break;
      case FontUnit.Pixel: points = size / dpi * 72.0; break;
      case FontUnit.Twip: points = size / 1440.0 * 72.0; break;
    }
    return points;
  }

  internal static double ConvertPixelsToUnit(double pixels, UnitType unit)
  {
    // Pixels count at 96 per inch, so 96 px is 1 inch; the 96 passed as dpi matters only when the
    // target is DotsPerInch, which gives back the pixel count.
    return ConvertUnits(UnitType.Inch, pixels * 0.010416666666666666, unit, 96.0);
  }

  internal static double NormalizeAngle(double angle)
  {
    // C# % keeps the dividend's sign, so -90 % 360 is -90 and adding 360 gives 270, while 720
    // gives 0.
    double z = angle % 360.0;
    if (z < 0.0)
      z += 360.0;
    return z;
  }

  /// <summary>
  /// Measures how far the ascent rises above the cap height, using SkiaSharp metrics at the item's
  /// size. Native printer fonts take GetFontScale as points converted to 96-per-inch pixels. Any
  /// exception, such as a failed typeface lookup, yields 0.
  /// </summary>
  internal static double GetAscentAboveCap(TextItem textItem)
  {
    try
    {
      using (SKPaint paint = new SKPaint())
      {
        paint.Typeface = FontRegistry.GetInstance().GetFontTypeface(textItem.Font);
        if (textItem.Font.IsNativePrinterFont)
          paint.TextSize = (float) (GetFontScale(textItem.Font) / 72.0 * 96.0);
        else
          paint.TextSize = (float) FontUnitToPixel(textItem.Font.Unit, textItem.Font.Size);
        SKFontMetrics fontMetrics = paint.FontMetrics;
        // Skia reports Ascent as negative above the baseline, so taking Abs of both values gives a
        // positive gap when the ascent exceeds the cap height.
        return Math.Abs(fontMetrics.Ascent) - Math.Abs(fontMetrics.CapHeight);
      }
    }
    catch
    {
      return 0.0;
    }
  }

  internal static int GetTextLength(TextItem textItem)
  {
    int length;
    // Passes 0.0 as the second argument and keeps only the out length; the call's return value, if
    // any, is discarded.
    TextItemRenderer.MeasureTextItem(textItem, 0.0, out length);
    return length;
  }
}
